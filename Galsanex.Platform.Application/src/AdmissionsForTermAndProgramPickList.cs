/*
 * Lists the admissions for one term and program as pick items, labelled by student title and
 * valued by the admission ID string. The term comes from GatherTermID. The program comes from
 * RunForProgramID, with GatherProgramID passed as its fallback.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AdmissionsForTermAndProgramPickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
            if (dict != null)
            {
                Guid? termID = dict.GetValueOr<Guid?>("GatherTermID", null);
                Guid? programID = dict.GetValueOr<Guid?>("RunForProgramID", dict.GetValueOr<Guid?>("GatherProgramID", null));
                // Null is returned, not an empty list, when either ID is missing. This includes
                // any key that is not a ParameterDictionary, since that becomes an empty
                // dictionary.
                if (termID != null && programID != null)
                {
                    List<Admission.Full> admissions = Admission.App.GetByTermAndProgram(termID ?? Guid.Empty, programID ?? Guid.Empty);
                    return admissions.Select(a => new PickListItem(a.StudentTitle, a.AdmissionID.ToString())).ToList();
                }
            }
            return null;
        }
    }
}

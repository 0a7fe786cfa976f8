/*
 * Lists every admission in the term named by GatherTermID, each shown by student title with its
 * admission ID as the value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class AdmissionsForTermPickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            // A key that is not a ParameterDictionary becomes an empty dictionary. The term lookup
            // then finds nothing, and the method returns null rather than an empty list.
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
            if (dict != null)
            {
                Guid? termID = dict.GetValueOr<Guid?>("GatherTermID", null);
                if (termID != null)
                {
                    List<Admission.Full> admissions = Admission.App.GetByTerm(termID ?? Guid.Empty);
                    return admissions.Select(a => new PickListItem(a.StudentTitle, a.AdmissionID.ToString())).ToList();
                }
            }
            return null;
        }
    }
   
}

/*
 * Lists the super terms tied to a program given by ProgramID in the key, labelled by title and
 * valued by ID, and marks the pick list as public.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class SuperTermsTiedToProgramByEnrollmentConfigurationPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var prms = key as ParameterDictionary ?? new ParameterDictionary();

            // Without ProgramID, null is returned; a key that is not a dictionary acts as an empty
            // one.
            Guid? programid = prms.GetValueOr<Guid?>("ProgramID", null);
            if (!programid.HasValue)
                return null;

            var result = SuperTerm.App.GetTiedToProgramByEnrollmentConfigurationAll(programid.Value, true);
            return result.Select(x=> new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();
        }

        /// <summary>
        /// The setter discards assignments, so IsPublic stays true.
        /// </summary>
        public override bool IsPublic { get => true; set { } }
    }
}

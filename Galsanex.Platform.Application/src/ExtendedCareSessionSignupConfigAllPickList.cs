/*
 * Lists the session signup configurations of one extended-care participant, using the participant
 * ID taken from the key, and shows each configuration's Title with its ID as the value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareSessionSignupConfigAllPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();

            List<PickListItem> results = new List<PickListItem>();

            Guid? eep = param.GetValueOr<Guid?>("ExtendedCareParticipantID", null);

            // A key without the participant ID returns null, whereas a participant with no
            // configurations returns an empty list.
            if (eep == null) return null;

            List<ExtendedCareSessionSignupConfig.Full> configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareParticipantID(eep.Value);

            foreach (ExtendedCareSessionSignupConfig.Full config in configs)
            {
                results.Add(new PickListItem(config.Title, config.ExtendedCareSessionSignupConfigID.ToString()));
            }

            return results;
        }
    }
}

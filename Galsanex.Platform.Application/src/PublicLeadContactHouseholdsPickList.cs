/*
 * Lists the addresses related to a lead given by LeadID in the key, each labelled as one formatted
 * address and valued by AddressID. A missing LeadID or a null lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    public class PublicLeadContactHouseholdsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var prms = key as ParameterDictionary ?? new ParameterDictionary();
            if (prms == null)
                return null;

            Guid? leadid = prms.GetValueOr<Guid?>("LeadID", null);
            if (!leadid.HasValue)
                return null;

            List<Address> anyonerelatedtothislead = LeadJoinPerson.App.GetAnyAddressRelatedToLead(leadid.Value);
            if (anyonerelatedtothislead == null)
                return null;

            var result = anyonerelatedtothislead.Select(x => new PickListItem(AddressHelper.MakeAddressForReportNoCrLf(x.Address1, x.Address2, x.City, x.Region, x.PostalCode, x.CountryCode), x.AddressID.ToString())).ToList();
            return result;
        }
    }
}

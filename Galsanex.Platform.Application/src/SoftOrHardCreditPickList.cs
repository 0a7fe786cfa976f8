/*
 * Offers a choice of hard credit, soft credit or both for donation reports. Callers should test
 * saved values against Both, HardCredit and SoftCredit, because the longer phrases are only
 * display labels.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class SoftOrHardCreditPickList : PickList
    {
        public const string Both = "Both";
        public const string HardCredit = "HardCredit";
        public const string SoftCredit = "SoftCredit";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("Hard and Soft Credit", Both),
                new PickListItem("Hard Credit Only", HardCredit), 
                new PickListItem("Soft Credit Only", SoftCredit),
            };
        }

    }
}

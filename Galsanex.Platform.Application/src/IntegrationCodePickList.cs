/*
 * Defines the integration codes, offers them as labelled choices, and checks whether a string is
 * one of them.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class IntegrationCodePickList : PickList
    {
        public const string CANVAS = "CANVAS";
        public const string QUICKBOOKS_ONLINE = "QUICKBOOKS_ONLINE";
        public const string QUICKBOOKS_DESKTOP = "QUICKBOOKS_DESKTOP";

        public override List<PickListItem> GetItems(object key)
        {

            return new List<PickListItem> 
            {
                new PickListItem("Canvas", CANVAS),
                new PickListItem("QuickBooks Online", QUICKBOOKS_ONLINE),
                new PickListItem("QuickBooks Desktop", QUICKBOOKS_DESKTOP)
            };
        }

        /// <summary>
        /// This list is kept separately from GetItems, so a new code must be added in both places
        /// for Validate and the pick list to agree.
        /// </summary>
        public static List<string> GetIntegrationCodes()
        {
            return new List<string> { 
                CANVAS, 
                QUICKBOOKS_ONLINE, 
                QUICKBOOKS_DESKTOP 
            };
        }

        /// <summary>
        /// The match is exact and case-sensitive, and null returns false.
        /// </summary>
        public static Boolean Validate(string Code)
        {
            return GetIntegrationCodes().Contains(Code);
        }
    }
}

/*
 * Lets the user choose whether a percentage is expressed as a whole number or as a decimal. Each
 * entry's label and stored value are the same constant string, "Whole Number" or "Decimal".
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PercentAsWholeOrDecimalPickList : PickList
    {
        public const string WHOLENUMBER = "Whole Number";
        public const string DECIMAL = "Decimal";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(WHOLENUMBER, WHOLENUMBER),
                new PickListItem(DECIMAL, DECIMAL),
            };
        }
    }
}

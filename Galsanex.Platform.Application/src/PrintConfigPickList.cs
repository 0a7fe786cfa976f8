/*
 * Offers three fixed print-sidedness options whose display labels differ from their stored values.
 * Single is an alias of SINGLE, so both names yield the same string.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PrintConfigPickList : PickList
    {
        public const string SINGLE = "Single";
        public const string DOUBLE = "Double";
        public const string DOUBLEDOUBLE = "Double Double";
        public const string Single = SINGLE;

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() {
                new PickListItem("Single Sided", SINGLE),
                new PickListItem("Double Sided", DOUBLE),
                new PickListItem("Double Double Sides", DOUBLEDOUBLE)    
            };
        }
    }
}

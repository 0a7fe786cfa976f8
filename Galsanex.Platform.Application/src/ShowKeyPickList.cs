/*
 * Returns three fixed options, Above, Below and None. Each constant serves as both label and
 * value, so a stored choice can be compared directly against these constants.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ShowKeyPickList : PickList
    {
        public const string Above = "Above";
        public const string Below = "Below";
        public const string None = "None";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>  { 
                       new PickListItem(Above, Above),
                       new PickListItem(Below, Below),   
                       new PickListItem(None, None),
                        };
        }
    }
}

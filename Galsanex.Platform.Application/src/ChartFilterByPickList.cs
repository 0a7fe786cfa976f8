/*
 * Offers three chart filter choices whose labels equal their stored values.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{

    public class ChartFilterByPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Each constant is both the text shown and the value stored, so renaming one changes saved
        /// data.
        /// </summary>
        public const string ProgramRange = "Program Range";
        public const string ProgramGroup = "Program Group";
        public const string None = "None";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // Program Group is listed before Program Range, the reverse of the constant
            // declarations, and None comes last.
            return new List<PickListItem>(){
                new PickListItem(ProgramGroup, ProgramGroup),
                new PickListItem(ProgramRange, ProgramRange),
                new PickListItem(None, None),
            };
        }
    }
}

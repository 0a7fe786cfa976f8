using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Layout forms OutsideTermView chains that lean on CrudViewBase's focus and sort helpers
    /// (static and alike for every view; OutsideTerm's closing of the generic class is used).
    /// </summary>
    public static class LayoutFocusExtensions
    {
        public static LayoutConfiguration WithFocusPropertyName(this LayoutConfiguration layout)
        {
            layout.FocusPropertyName = CrudViewBase<OutsideTerm, OutsideTerm.Full, OutsideTerm.App, tw_OutsideTerm>.FirstFocusableField(layout.Items);
            return layout;
        }

        public static LayoutConfiguration MarkFirstFocusField(this LayoutConfiguration layout)
        {
            layout.FocusPropertyName = CrudViewBase<OutsideTerm, OutsideTerm.Full, OutsideTerm.App, tw_OutsideTerm>.MarkFirstFocusField(layout.Items);
            return layout;
        }

        /// <summary>Sets the grid's initial sort when the layout has none.</summary>
        public static LayoutConfiguration AdjustGridSortMaybe(this LayoutConfiguration layout)
        {
            CrudViewBase<OutsideTerm, OutsideTerm.Full, OutsideTerm.App, tw_OutsideTerm>.AdjustGridSort(layout);
            return layout;
        }
    }
}

/*
 * Binds the view to UserJoinEmailAccount, its Full and App types, the data row and a Guid key
 * through CrudViewBaseSimple. It then relabels the Default flag on the grid, on the new form and
 * on the edit form. Two public methods each take a layout, edit it in place and return the same
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class UserJoinEmailAccountView :
        CrudViewBaseSimple<UserJoinEmailAccount, UserJoinEmailAccount.Full, UserJoinEmailAccount.App, Data.tw_UserJoinEmailAccount, Guid>
    {
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // The Default column, listed at width 63 in GridColumns, is set to 100 here and given
            // a longer title.
            return Columns
                .ChangeWidth("Default", 100)
                .ChangeTitle("Default", "Is User's Default Account");
        }
        public override LayoutConfiguration EditForm
        {
            get{
                var form = RunAdjustment(base.EditForm);
                form.Items.ChangeBy("Default", x => x.WithLabel(LabelConfiguration.TextOnly("Set as Default Email Account for User")));
                // Removes the items named EditForEmailAccountForm and EditForUserForm, the names
                // of the buttons that EditFormFields adds.
                form.Items.RemoveBy("EditForEmailAccountForm");
                form.Items.RemoveBy("EditForUserForm");
                return form;
            }
        }



        public override LayoutConfiguration NewForm
        {
            get{
                var form = RunAdjustment(base.NewForm);
                form.Items.ChangeBy("Default", x => x.WithLabel(LabelConfiguration.TextOnly("Set as Default Email Account for User")));
                return form;
            }
        }




        public LayoutConfiguration ChangeNewForUserForm(LayoutConfiguration layout)
        {
            // Expects a FieldSetConfiguration among the top-level items, such as the one
            // NewForUserForm puts in place of EmailAccountID, and relabels the first one found.
            var form = layout.Items.Where(x => x is FieldSetConfiguration)
                .FirstOrDefault();
            form.Label = LabelConfiguration.TextOnly("Find an existing Email Account..");
            return layout;
        }

        public LayoutConfiguration ChangeForEmailAccountForm(LayoutConfiguration layout)
        {
            // Drops the EditForEmailAccountForm toolbar item and sets the double-click action back
            // to Edit, reversing those two choices made in ForEmailAccountForm.
            layout.TopToolbar.RemoveBy("EditForEmailAccountForm");
            var grid = layout.Items.GetFirstGrid();
            // GetFirstGrid can return null, so the double-click action is set only when a grid is
            // found.
            if(grid != null)
            {
                grid.DoubleClickPropertyName = "Edit";
            }
            return layout;
        }



    }
}

/*
 * Builds the screens for listing, adding and removing the Email Account links of a single User, in
 * the same shape as the Email Account side. ForUser and NewForUser derive from the base Grid and
 * New states and point by LayoutCommand at FORUSERFORM and NEWFORUSERFORM, the strings that
 * ForUserForm and NewForUserForm set on their layouts. Rows come from GetByUserID on
 * UserJoinEmailAccount.App, matched through UserID. Toolbar, menu and double-click entries are
 * redirected to DeleteForUser, NewForUser and EditForUserForm, and EditForUserForm opens
 * EmailAccountView for editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application.Views
{
    public partial class UserJoinEmailAccountView
    {
        public virtual StateConfiguration ForUser
        {
            get
            {
                // This copies the Grid state through RunAdjustment. The LayoutCommand value is the
                // same string that ForUserForm sets, which ties this state to that layout.
                var state = RunAdjustment(Grid);
                state.Command = "FORUSER";
                state.LayoutCommand = "FORUSERFORM";
                // GetByUserID on UserJoinEmailAccount.App supplies the rows, and UserID is the
                // match property.
                state.Method = MethodConfiguration.MethodInvoke(typeof(UserJoinEmailAccount.App), "GetByUserID");
                state.OperatingOnTypeMatchPropertyName = "UserID";

                var types = state.OperatingOnTypes ?? new List<Type>();
                // Each type is added only when it is absent, so an existing OperatingOnTypes list
                // gets no duplicates.
                if (!types.Contains(typeof(EmailAccount))) types.Add(typeof(EmailAccount));
                if (!types.Contains(typeof(User))) types.Add(typeof(User));
                return state;
            }
        }

        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORUSERFORM";
                form.Items.ChangeBy(x => x is GridConfiguration,
                    x =>
                    {
                        var grid = x as GridConfiguration;
                        // Every row belongs to the same User, so the UserTitle column is dropped.
                        grid.ColumnSetup.RemoveBy("UserTitle");
                        // The Delete entry in the row menu is pointed at DeleteForUser and titled
                        // Remove, and the lambda returns the same entry it edits.
                        grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = nameof(UserJoinEmailAccountView.DeleteForUser); m.Title = @"Remove"; return m; });
                        grid.DoubleClickPropertyName = nameof(UserJoinEmailAccountView.EditForUserForm);
                        // The new entry is matched by the PropertyName Edit, which the retitle
                        // below leaves unchanged, so these two calls give the same menu in either
                        // order.
                        grid.ContextMenu.InsertAfter(
                              m => m.PropertyName == @"Edit",
                              new ContextMenuConfiguration { PropertyName = nameof(UserJoinEmailAccountView.EditForUserForm), Title = @"Edit EmailAccount" }
                              );
                        grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit",
                                  m =>
                                  {
                                      m.Title = @"Edit Relationship to EmailAccount";
                                      return m;
                                  });
                        return grid;
                    });
                // The New button on the toolbar now opens NewForUser.
                form.TopToolbar.ChangePropertyName(@"New", nameof(NewForUser));

                // A sort already set on the form is kept, because AdjustGridSort runs only when
                // InitialSort is null.
                if(form.InitialSort == null)
                    AdjustGridSort(form); 


                // The EditForUserForm action is placed right before the Edit item.
                form.TopToolbar.InsertBefore(x => x.PropertyName == @"Edit",
                ToolbarItemConfiguration.Action(nameof(EditForUserForm)));
                form.TopToolbar.ChangePropertyName(@"Delete", nameof(DeleteForUser));

                form.Label = LabelConfiguration.TextOnly("Using this User");
                // The null check guards forms built without a bottom toolbar.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, after all the item edits, so it names a field that is
                // still present.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        [TemplateField]
        public string NewForUserTemplate { get { 
                    // The bold name is read from UserName inside the __view block.
                    return @"<div class='tw-info-header'>Add Email Account to User <b>" + @"{{#with __view}}{{UserName}}{{/with}}" + @"</b></div>";
                } }
        public virtual StateConfiguration NewForUser 
        {
            get{
                var state = RunAdjustment(New);
                state.Command = "NEWFORUSER";
                state.LayoutCommand = "NEWFORUSERFORM";
                // The label has no text, only the add icon.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForUserForm
        {
            get{
                var form = RunAdjustment(NewForm);
                var map = new ParameterMap("Title", "EmailAccountTitle");
                form.LayoutCommand = "NEWFORUSERFORM";
                // UserID is taken off the form and EmailAccountID becomes the field to fill.
                // ChangeNewForUserForm in the main file relabels the fieldset added here.
                form.Items.RemoveBy("UserID");
                form.Label.Text = "Add Email Account to User";
                // At index 0, the template header sits above all other items.
                form.Items.InsertAt(0, (FieldConfiguration.TemplateField(nameof(NewForUserTemplate))));
                form.Items.ReplaceBy(x => x.PropertyName == "EmailAccountID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Email Account or create a new one..."),
                        Layout = FieldSetLayout.ColumnLayout,
                        Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("EmailAccountID")
                                .WithSize(SizeConfiguration.Anchor95),
                                    }
                    });

                // The save-and-continue button is renamed SaveNewAndNew and bound to the Enter
                // key.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForUser { get {
                // Built from the Delete action that carries the Removing... mask, with only the
                // command and the label text changed.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORUSER";
                action.Label.Text = "Remove";
                return action;
            } }

        public virtual ViewLinkConfiguration EditForUserForm { 
            get{
                    // Opens EmailAccountView with the EDIT command in a window, and it also serves
                    // as the double-click target of the grid in ForUserForm.
                    return new ViewLinkConfiguration
                    {
                        ViewName = typeof(  EmailAccountView),
                        Command = "EDIT",
                        Label = LabelConfiguration.TextAndIcon(@"Edit Email Account", "tw-icon-edit"),
                        Launch = LaunchConfiguration.Window,
                        Selection = SelectionConfiguration.RequiredAndEnableOn()
                    };
                } }
        public virtual ViewLinkConfiguration NewEmailAccountForUser 
        {
            get
            {
                // Opens EmailAccountView with the NEW command in a window, with a wildcard
                // IgnoreParameters entry and no selection rule.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(EmailAccountView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon(@"Create New Email Account", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }

    }
}

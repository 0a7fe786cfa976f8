/*
 * Builds the screens for listing, adding and removing the user links of a single Email Account.
 * ForEmailAccount and NewForEmailAccount are states derived from the base Grid and New states.
 * Their LayoutCommand strings, FOREMAILACCOUNTFORM and NEWFOREMAILACCOUNTFORM, equal the
 * LayoutCommand that ForEmailAccountForm and NewForEmailAccountForm set on layouts tailored from
 * GridForm and NewForm, so each state and layout pair must keep the same string. Grid rows come
 * from GetByEmailAccountID on UserJoinEmailAccount.App, matched through EmailAccountID. Menu,
 * toolbar and double-click entries are rewired by property name to DeleteForEmailAccount,
 * NewForEmailAccount and EditForEmailAccountForm.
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
        public virtual StateConfiguration ForEmailAccount
        {
            get
            {
                // Starts from the Grid state as RunAdjustment returns it and changes only the
                // commands, the data method, the match property and the type list, so the other
                // Grid settings carry over.
                var state = RunAdjustment(Grid);
                state.Command = "FOREMAILACCOUNT";
                state.LayoutCommand = "FOREMAILACCOUNTFORM";
                // Rows are loaded by calling GetByEmailAccountID on UserJoinEmailAccount.App, and
                // EmailAccountID is the property matched against the operating record.
                state.Method = MethodConfiguration.MethodInvoke(typeof(UserJoinEmailAccount.App), "GetByEmailAccountID");
                state.OperatingOnTypeMatchPropertyName = "EmailAccountID";

                var types = state.OperatingOnTypes ?? new List<Type>();
                // The Contains checks stop EmailAccount and User from being listed twice when
                // OperatingOnTypes already holds them.
                if (!types.Contains(typeof(EmailAccount))) types.Add(typeof(EmailAccount));
                if (!types.Contains(typeof(User))) types.Add(typeof(User));
                return state;
            }
        }

        public virtual LayoutConfiguration ForEmailAccountForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FOREMAILACCOUNTFORM";
                // Only grid items are changed, and the lambda returns the same grid object after
                // editing it.
                form.Items.ChangeBy(x => x is GridConfiguration,
                    x =>
                    {
                        var grid = x as GridConfiguration;
                        // All rows share one Email Account here, so its title column is dropped.
                        grid.ColumnSetup.RemoveBy("EmailAccountTitle");
                        grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = nameof(UserJoinEmailAccountView.DeleteForEmailAccount); m.Title = @"Remove"; return m; });
                        grid.DoubleClickPropertyName = nameof(UserJoinEmailAccountView.EditForEmailAccountForm);
                        // InsertAfter finds the entry by PropertyName Edit, which the retitle
                        // below leaves unchanged. The new entry's PropertyName is
                        // EditForEmailAccountForm, so the retitle does not touch it.
                        grid.ContextMenu.InsertAfter(
                              m => m.PropertyName == @"Edit",
                              new ContextMenuConfiguration { PropertyName = nameof(UserJoinEmailAccountView.EditForEmailAccountForm), Title = @"Edit EmailAccount" }
                              );
                        grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit",
                                  m =>
                                  {
                                      m.Title = @"Edit Relationship to EmailAccount";
                                      return m;
                                  });
                        return grid;
                    });
                // The toolbar New button now opens the NewForEmailAccount state instead of the
                // base New.
                form.TopToolbar.ChangePropertyName(@"New", nameof(NewForEmailAccount));

                // AdjustGridSort runs only when the form has no InitialSort, so any sort already
                // set is kept.
                if (form.InitialSort == null)
                    AdjustGridSort(form);


                // The EditForEmailAccountForm action goes just before the Edit toolbar item.
                form.TopToolbar.InsertBefore(x => x.PropertyName == @"Edit",
                ToolbarItemConfiguration.Action(nameof(EditForEmailAccountForm)));
                form.TopToolbar.ChangePropertyName(@"Delete", nameof(DeleteForEmailAccount));

                form.Label = LabelConfiguration.TextOnly("Belongs to Users");
                // BottomToolbar can be null, so the Tree item is removed only when a toolbar
                // exists.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                // Focus is worked out after all the item changes, so it names a field that is
                // still on the form.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        [TemplateField]
        public string NewForEmailAccountTemplate
        {
            get
            {
                // The bold part is filled from Title inside the __view block of the template data.
                return @"<div class='tw-info-header'>Add Email Account <b>" + @"{{#with __view}}{{Title}}{{/with}}" + @"</b> to User</div>";
            }
        }
        public virtual StateConfiguration NewForEmailAccount
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFOREMAILACCOUNT";
                state.LayoutCommand = "NEWFOREMAILACCOUNTFORM";
                // The text is null, so the button shows only the add icon.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForEmailAccountForm
        {
            get
            {
                var form = RunAdjustment(NewForm);
                var map = new ParameterMap("UserName", "UserTitle");
                form.LayoutCommand = "NEWFOREMAILACCOUNTFORM";
                // The EmailAccountID field is taken off the form, which leaves UserID as the key
                // to fill, and the header inserted below names the account instead.
                form.Items.RemoveBy("EmailAccountID");
                form.Label.Text = "Add User to Email Account";
                // Inserted at index 0, the header shows above every other item.
                form.Items.InsertAt(0, (FieldConfiguration.TemplateField(nameof(NewForEmailAccountTemplate))));
                // UserID is swapped for a column fieldset that holds the same UserID field at
                // Anchor95 size, under a prompt label.
                form.Items.ReplaceBy(x => x.PropertyName == "UserID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing User or create a new one..."),
                        Layout = FieldSetLayout.ColumnLayout,
                        Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("UserID")
                                .WithSize(SizeConfiguration.Anchor95),
                                    }
                    });

                // SaveNewAndContinue becomes SaveNewAndNew, and SetEnter makes the Enter key
                // trigger it.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForEmailAccount
        {
            get
            {
                // Built from the Delete action that carries the Removing... mask. Only the command
                // and the label text change here.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOREMAILACCOUNT";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForEmailAccountForm
        {
            get
            {
                // This link serves as the double-click target and the extra toolbar action on
                // ForEmailAccountForm, and it opens UserView with the EDIT command in a window.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(UserView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon(@"Edit User", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        public virtual ViewLinkConfiguration NewUserForEmailAccount
        {
            get
            {
                // Unlike the edit link, it sets no Selection rule and lists the wildcard "*" under
                // IgnoreParameters.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(UserView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon(@"Create New User", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }

    }
}

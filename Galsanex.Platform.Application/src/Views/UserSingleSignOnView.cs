/*
 * Defines the admin CRUD view for records that link a user to a single sign-on provider. The
 * attributed properties describe each field, and the overrides build the grid columns, the sort
 * order and the new and edit forms. A second family of states and layouts (ForUser, NewForUser,
 * EditForUser, DeleteForUser) starts from the standard Grid, New, Edit and Delete configurations
 * through RunAdjustment and reassigns their commands. This scopes the grid to one user, with rows
 * loaded by GetByUserID. The command strings and property names used by these members must match
 * one another exactly, or menu, toolbar and double-click actions will point at nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class UserSingleSignOnView : CrudViewBaseSimple<UserSingleSignOn, UserSingleSignOn.Full, UserSingleSignOn.App, tw_UserSingleSignOn, Guid>
    {

        /// <summary>
        /// Primary key, hidden and disabled in forms, with the primary-key special value as its
        /// default on new records.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.PrimaryKey)]
        [IsRequired]
        [NiceName("User Single Sign On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid UserSingleSignOnID { get; set; }

        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.AutoOneMode)]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [IsRequired]
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid UserID { get; set; }

        /// <summary>
        /// Display text for UserID, named as the second string of the ForeignKey attribute above;
        /// unlike UserID it is searchable and is not required.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("User")]
        public String UserTitle { get; set; }

        [IsRequired]
        [NiceName("Provider Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string ProviderName { get; set; }

        [IsRequired]
        [NiceName("Provider")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string ProviderID { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled; the
        /// edit form loads them, with the CreatedBy and ModifiedBy fields, through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #region Additonal Views

        public virtual StateConfiguration ForUser
        {
            get
            {
                // Takes the standard Grid state and redirects it to App.GetByUserID, with UserID
                // named as the property to match against the user being operated on.
                var state = RunAdjustment(Grid);

                state.Command = "FORUSER";
                // This must equal the LayoutCommand set in ForUserForm, which is how the state
                // finds its layout.
                state.LayoutCommand = "FORUSERFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(UserSingleSignOn.App), nameof(UserSingleSignOn.App.GetByUserID));
                state.OperatingOnTypeMatchPropertyName = nameof(UserSingleSignOn.UserID);

                return state;
            }
        }


        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);

                layout.LayoutCommand = "FORUSERFORM";


                //< make some adjustments to inner grid >
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        // The predicate passes only GridConfiguration items, so this cast does not
                        // give null.
                        var grid = a as GridConfiguration;

                        // Every row in this grid belongs to one user, so the User column is
                        // dropped.
                        grid.ColumnSetup.RemoveBy("UserTitle");
                        // The Delete menu entry is repointed to DeleteForUser and shown as Remove.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                        {
                            x.PropertyName = "DeleteForUser";
                            x.Title = "Remove";
                            return x;
                        });

                        // Double-click and a new menu entry placed after Edit both open
                        // EditForUser, while the original Edit entry stays with a new title.
                        grid.DoubleClickPropertyName = "EditForUser";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration
                        {
                            PropertyName = "EditForUser",
                            Title = "Edit ",

                        });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });


                        return grid;
                    }

                   );
                //< set up the toolbar >
                layout.TopToolbar.ChangePropertyName(nameof(New), "NewForUser");

                // The default sort is applied only when the adjusted layout has none, so a sort
                // already present wins.
                if (layout.InitialSort == null) AdjustGridSort(layout);


                // The toolbar's Delete is swapped for DeleteForUser, matching the context menu
                // change above.
                layout.TopToolbar.ChangePropertyName(nameof(Delete), "DeleteForUser");

                //< label the panel >
                layout.Label = LabelConfiguration.TextOnly("User Single Sign Ons");


                // BottomToolbar can be null, so the Tree removal is guarded.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy(nameof(Tree));
                // Focus is worked out last, after columns, menus and toolbars have been changed.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {

                // The Handlebars-style block reads UserName from the __view context object to name
                // the target user in the header.
                return @"<div class='tw-info-header'>Add User Single Sign On to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }

        }

        public virtual StateConfiguration NewForUser
        {
            get
            {
                // Builds on the standard New state; the commands must match NewForUserForm's
                // LayoutCommand.
                var state = RunAdjustment(this.New);

                state.Command = "NEWFORUSER";
                state.LayoutCommand = "NEWFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }


        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);

                var paramMap = new ParameterMap("UserSingleSignOnTitle", "UserSingleSignOnTitle");

                layout.LayoutCommand = "NEWFORUSERFORM";
                // UserID is taken off this form, so the user is not picked here.
                layout.Items.RemoveBy(nameof(UserID));
                layout.Label.Text = "Add User Single Sign On to User";
                // Inserted at index 0, so the header template appears above every other field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));

                // Any item for UserSingleSignOnID is replaced by a grid-row fieldset that holds
                // that field at Anchor95 size.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(UserSingleSignOnID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing User Single Sign On or create a new one..."),
                    Layout = FieldSetLayout.GridRow,
                    Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto(nameof(UserSingleSignOnID)).WithSize(SizeConfiguration.Anchor95),
                            }
                });

                // Save-and-continue becomes save-and-new, and Enter triggers it, so several
                // records can be added in a row.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                // Runs after the insert and replace above, so focus reflects the final item list.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);


                return layout;
            }
        }




        public virtual StateConfiguration EditForUser
        {
            get
            {
                // Builds on the standard Edit state; its LayoutCommand must match the one in
                // EditForUserForm.
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFORUSER";
                state.LayoutCommand = "EDITFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
                var layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORUSERFORM";

                layout.Items.RemoveBy(nameof(UserID));




                // This form marks focus through MarkFirstFocusField instead of setting
                // FocusPropertyName as the other per-user layouts do.
                MarkFirstFocusField(layout.Items);


                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                // Reached from both the context menu and the toolbar of ForUserForm; only the
                // command and label differ from Delete.
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORUSER";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion Additonal Views

        #region GridView

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The key columns UserSingleSignOnID and UserID are added with 0, and the three
                // text columns with 120.
                var gc = new FastColumnList();
                gc.Add(nameof(this.UserSingleSignOnID), 0);
                gc.Add(nameof(this.UserTitle), 120);
                gc.Add(nameof(this.UserID), 0);
                gc.Add(nameof(this.ProviderName), 120);
                gc.Add(nameof(this.ProviderID), 120);
                return gc;
            }
        }

        public override string GridLabelText
        {
            get { return "User Single Sign Ons"; }
        }

        public override SortBy GridInitialSort
        {
            // Rows sort ascending by user display text, and ForUserForm falls back to this through
            // AdjustGridSort.
            get { return new SortBy { PropertyName = nameof(this.UserTitle), Direction = SortDirection.Ascending }; }
        }

        #endregion GridView

        #region EditForm

        public override string EditFormTitle
        {
            get { return "Edit User Single Sign On"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
            {
            get
            {
                // Uses OverrideNewFormItems when it is non-null, otherwise the adjusted
                // NewFormFields, so new-form changes carry into edit; the ID fieldset is then
                // appended.
                var formItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
            formItems.Add(GetModifiableFieldset(nameof(UserSingleSignOnID)));
            return formItems;
        }
    }

        public override String[] EditFormAdditionalDataFields
            {
            get
            {
                // Example: with the base list [UserSingleSignOnID], the result is
                // [UserSingleSignOnID, Created, CreatedBy, Modified, ModifiedBy, UserTitle]; the
                // Contains checks keep names from repeating if the base list already has them.
                var fields = NewFormAdditionalDataFields;
                var lst = fields.ToList();

                if (!lst.Contains(nameof(this.Created))) lst.Add(nameof(this.Created));
                if (!lst.Contains(nameof(this.CreatedBy))) lst.Add(nameof(this.CreatedBy));
                if (!lst.Contains(nameof(this.Modified))) lst.Add(nameof(this.Modified));
                if (!lst.Contains(nameof(this.ModifiedBy))) lst.Add(nameof(this.ModifiedBy));
                if (!lst.Contains(nameof(this.UserTitle))) lst.Add(nameof(this.UserTitle));
                fields = lst.ToArray();
                return fields;
            }
                }

        #endregion EditForm

        #region NewForm

        public override string NewFormTitle
        {
            get { return "Add User Single Sign On"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
            {
            get
            {
                // A fresh list is built on each read, so callers can change it without touching
                // later results.
                return
                    new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto(nameof(UserID)),
                        FieldConfiguration.Auto(nameof(ProviderName)),
                        FieldConfiguration.Auto(nameof(ProviderID))
                    };
            }
        }

        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key is loaded beyond the form fields when a record is created.
                return new[] { nameof(this.UserSingleSignOnID) };
            }
        }

        #endregion NewForm
    }
}

/*
 * Builds the per-user variants of the mail merge grid, new, edit and delete screens by copying the
 * standard CRUD configurations through RunAdjustment and renaming their commands. Each state's
 * LayoutCommand is its Command plus "FORM", which is the LayoutCommand its paired form property
 * sets, so the two stay linked only while both strings agree. The grid form routes its menu and
 * toolbar items to the ForUser states and actions by property name. As a result, double-click,
 * New, Edit and Delete all open these per-user screens rather than the standard ones.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using static Galsanex.Platform.Application.Views.MailMergeView;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class MailMergeView : CrudViewBaseSimple<MailMerge, MailMerge.Full, MailMerge.App, tw_MailMerge, System.Guid>
    {

        /// <summary>
        /// We can use this view to manage the relationships between
        /// the current User and this business item
        /// </summary>
        public virtual StateConfiguration ForUser
        {
            get
            {
                // Starts from the standard Grid state, so any base adjustments carry over before
                // the per-user command and data method replace them.
                var result = RunAdjustment(Grid);
                result.Command = "FORUSER";
                result.LayoutCommand = result.Command + "FORM";
                // Rows come from MailMerge.App.GetByOwnerUserID, and OwnerUserID is named as the
                // property matched against the item the view is opened on.
                result.Method = MethodConfiguration.MethodInvoke(typeof(MailMerge.App), "GetByOwnerUserID");
                result.OperatingOnTypeMatchPropertyName = nameof(OwnerUserID);
                return result;
            }
        }

        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var c = RunAdjustment(GridForm);
                // adjust the view, hopefully this is just a simple adjustment
                c.LayoutCommand = "FORUSERFORM";
                // Only items that are GridConfiguration instances are rewritten, and the lambda
                // must return the grid so ChangeBy can put it back in place.
                c.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var g = a as GridConfiguration;
                        // The owner column is removed from this grid.
                        g.ColumnSetup.RemoveBy(nameof(OwnerUserTitle));
                        // The Delete menu item now points at DeleteForUser and reads "Remove",
                        // matching that action's own label.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForUser";
                                x.Title = "Remove";
                                return x;
                            });
                        g.DoubleClickPropertyName = "EditForUser";
                        // The new EditForUser item is inserted first and the original Edit entry
                        // is retitled afterwards; the "Edit" predicate cannot match "EditForUser",
                        // so only the original is renamed.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForUser",
                                Title = "Edit "
                            }
                            );
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                                x =>
                                {
                                    x.Title = "Edit Relationship to ";
                                    return x;
                                });
                        return g;
                    });

                // The toolbar buttons are retargeted by property name, so they open NewForUser and
                // DeleteForUser instead of the base New and Delete.
                c.TopToolbar.ChangePropertyName("New", "NewForUser");
                // A sort is only applied when the copied layout has none, which keeps any sort
                // already set.
                if (c.InitialSort == null)
                    AdjustGridSort(c);
                c.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                c.Label = LabelConfiguration.TextOnly("Mail Merges");
                // The bottom toolbar may be absent, so it is checked for null before the Tree item
                // is removed.
                if (c.BottomToolbar != null)
                    c.BottomToolbar.RemoveBy("Tree");
                c.FocusPropertyName = FirstFocusableField(c.Items);
                return c;

            }
        }

        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {
                // The header reads UserName from the __view object, so it shows the user the new
                // mail merge is being attached to.
                return "<div class='tw-info-header'>Add Mail Merge to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Since we're on the User View, we'll want to relate to the
        /// current user by default
        /// </summary>
        public virtual StateConfiguration NewForUser
        {
            get
            {
                // Copies the standard New state; only the command, the layout link and an
                // icon-only label differ.
                var c = RunAdjustment(New);
                c.Command = "NEWFORUSER";
                c.LayoutCommand = c.Command + "FORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                var c = RunAdjustment(NewForm);
                var getNewParameterMap = new ParameterMap("MailMergeTitle", "MailMergeTitle");
                c.LayoutCommand = "NEWFORUSERFORM";

                // OwnerUserID is not offered on this form.
                c.Items.RemoveBy(nameof(OwnerUserID));
                c.Label.Text = "Add Mail Merge to User";
                // Index 0 places the template header above every other field.
                c.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForUserTemplate)));
                // The MailMergeID field is wrapped in a labelled fieldset at nearly full width, so
                // the user can pick an existing mail merge or create one.
                c.Items.ReplaceBy(x => x.PropertyName == nameof(MailMergeID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Mail Merge or create a new one..."),
                        Layout = FieldSetLayout.VerticalHorizontal,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(MailMergeID)).
                            WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // Save-and-continue becomes save-and-new, and Enter is bound to it so several mail
                // merges can be added in a row.
                c.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                c.TopToolbar.SetEnter("SaveNewAndNew");
                c.FocusPropertyName = FirstFocusableField(c.Items);
                return c;
            }
        }

        public virtual StateConfiguration EditForUser
        {
            get
            {
                var c = RunAdjustment(Edit);
                c.Command = "EDITFORUSER";
                c.LayoutCommand = c.Command + "FORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return c;
            }
        }

        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
                // Same edit layout as the base, but OwnerUserID is removed.
                var c = RunAdjustment(EditForm);
                // adjust the view, hopefully this is just a simple adjustment
                c.LayoutCommand = "EDITFORUSERFORM";
                c.Items.RemoveBy(nameof(OwnerUserID));

                // Focus is set again after the removal, in case the removed field was the one that
                // had focus.
                MarkFirstFocusField(c.Items);
                return c;
            }
        }

        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                // This is the action the grid's "Remove" menu item and toolbar button call.
                var c = RunAdjustment(Delete);
                c.Command = "DELETEFORUSER";
                c.Label.Text = "Remove";
                return c;
            }
        }

    }
}

/*
 * Defines the states, forms and actions that show donation recur templates inside three contexts:
 * a meta data group, a solicitor person and a generic parent record. Each property starts from an
 * inherited base configuration (Grid, GridForm, New, NewForm, Edit, EditForm or Delete), usually
 * passed through RunAdjustment. It then gives the result its own Command and LayoutCommand and
 * removes the field or column that the context already fixes. States find their forms by matching
 * strings: ForPerson sets LayoutCommand to FORPERSONFORM, and ForPersonForm sets the same value,
 * so renaming only one side breaks the link. Toolbar and menu entries also point at sibling
 * properties by name, such as DeleteForPerson or EditDonationRecurTemplate.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
    {
        /// <summary>
        /// New-record form used when a template is added from a meta data group; it mirrors
        /// NewForPersonForm with the group key in place of the person key.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);

                var pm = new ParameterMap("RecurType", "DonationRecurTemplateTitle");

                layout.LayoutCommand = "NEWFORMETADATAGROUPFORM";

                // The group is supplied by the context, so its picker is dropped from the form.
                layout.Items.RemoveBy("MetaDataGroupID");

                layout.Label.Text = "Add Donation Recur Template to Meta Data Group";

                // Puts the header template field at position 0, above every other field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));

                // Wraps the DonationRecurTemplateID field in a side-labelled field set whose
                // caption invites the user to find or create a template; the inner field keeps the
                // same property name.
                layout.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.SideLabels,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                // The save-and-continue button is swapped for save-and-new, so several templates
                // can be added in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                // Runs after the rename so that Enter is bound to the SaveNewAndNew name, which
                // only exists once the line above has run.
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                // Computed after the insert and replace steps, so the focus reflects the final
                // item order, not the order of the base form.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Edit state for the meta data group context; its LayoutCommand must match the one set in
        /// EditForMetaDataGroupForm.
        /// </summary>
        public virtual StateConfiguration EditForMetaDataGroup
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);

                state.Command = "EDITFORMETADATAGROUP";

                state.LayoutCommand = "EDITFORMETADATAGROUPFORM";

                // A null text with an icon gives an icon-only label.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        public virtual LayoutConfiguration EditForMetaDataGroupForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORMETADATAGROUPFORM";

                layout.Items.RemoveBy("MetaDataGroupID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForMetaDataGroup
        {
            get
            {
                // Reuses the base delete action under a context-specific command, relabelled
                // "Remove".
                ActionConfiguration action = RunAdjustment(Delete);

                action.Command = "DELETEFORMETADATAGROUP";

                action.Label.Text = "Remove";

                return action;
            }
        }

        // lists the donation recur templates assigned to a solicitor person
        public virtual StateConfiguration ForPerson
        {
            get
            {
                // Starts from the standard grid state and redirects only where the data comes
                // from.
                var state = RunAdjustment(Grid);

                state.Command = "FORPERSON";

                state.LayoutCommand = "FORPERSONFORM";

                // Rows are loaded by calling GetBySolicitorPersonID on DonationRecurTemplate.App
                // instead of the default grid query.
                state.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetBySolicitorPersonID");

                // SolicitorPersonID is the property matched against the record the view is opened
                // on, which is how the person id reaches the call above.
                state.OperatingOnTypeMatchPropertyName = "SolicitorPersonID";

                return state;
            }
        }

        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORPERSONFORM";

                // Only items that are grids are changed; the lambda returns the same grid object
                // after editing it.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                                      {
                                          var grid = a as GridConfiguration;

                                          // Every row belongs to the same person, so the solicitor
                                          // column is removed.
                                          grid.ColumnSetup.RemoveBy("SolicitorPersonTitle");

                                          // The menu's Delete entry is pointed at the
                                          // DeleteForPerson action defined below and retitled
                                          // "Remove".
                                          grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                                          {
                                              x.PropertyName = "DeleteForPerson";

                                              x.Title = "Remove";

                                              return x;
                                          });

                                          grid.DoubleClickPropertyName = "EditParentDynamic";

                                          return grid;
                                      });

                // Sorting is only adjusted when the inherited form has no initial sort;
                // ForParentForm calls AdjustGridSort unconditionally.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                // The toolbar delete is renamed in the same way as the context menu, so both open
                // DeleteForPerson.
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                layout.Label = LabelConfiguration.TextOnly("Donation Recur Templates");

                // The null-conditional skips this step when the form has no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        /// <summary>
        /// Header markup that NewForPersonForm inserts by the name NewForPersonTemplate.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate { get { return "<div class='tw-info-header'>Add Donation Recur Template to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>"; } }

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);

                state.Command = "NEWFORPERSON";

                state.LayoutCommand = "NEWFORPERSONFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);

                var pm = new ParameterMap("RecurType", "DonationRecurTemplateTitle");

                layout.LayoutCommand = "NEWFORPERSONFORM";

                // The solicitor person is fixed by the context, so that field is removed from the
                // new form.
                layout.Items.RemoveBy("SolicitorPersonID");

                layout.Label.Text = "Add Donation Recur Template to Person";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                layout.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.SideLabels,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        public virtual StateConfiguration EditForPerson
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);

                state.Command = "EDITFORPERSON";

                state.LayoutCommand = "EDITFORPERSONFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                // Same pattern as the meta data group edit form, but removes the SolicitorPersonID
                // field.
                var layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORPERSONFORM";

                layout.Items.RemoveBy("SolicitorPersonID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                ActionConfiguration action = RunAdjustment(Delete);

                // DELETEFORPERSON is the command behind the DeleteForPerson name used by the
                // ForPersonForm toolbar and menu.
                action.Command = "DELETEFORPERSON";

                action.Label.Text = "Remove";

                return action;
            }
        }

        // lists the donation recur templates related to a parent record
        public virtual StateConfiguration ForParent
        {
            get
            {
                // Unlike the person and group states, the parent states read the base property
                // directly, without RunAdjustment.
                var state = Grid;

                state.Command = "FORPARENT";

                state.LayoutCommand = "FORPARENTFORM";

                // Rows come from GetByParentID on DonationRecurTemplate.App.
                state.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByParentID");

                return state;
            }
        }

        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var layout = GridForm;

                layout.LayoutCommand = "FORPARENTFORM";

                // change the columns to fit the context of the page...
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // All three parent columns are removed, because every row shares the parent.
                    grid.ColumnSetup.RemoveBy("ParentID");

                    grid.ColumnSetup.RemoveBy("ParentTitle");

                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                    // change double click gesture here...
                    grid.DoubleClickPropertyName = "EditDonationRecurTemplate";

                    // change context menu items here...
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditDonationRecurTemplate", Title = "Edit Donation Recur Template" });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Donation Recur Template";

                        return x;
                    });

                    return grid;
                });

                // Always applied here, whatever initial sort the base form already has.
                AdjustGridSort(layout);

                // The parent values are removed from the data fields as well as from the grid
                // columns.
                var dataFields = layout.DataFields;

                dataFields.Remove("ParentID");

                dataFields.Remove("ParentTitle");

                dataFields.Remove("ParentSystemClassTitle");

                // add toolbar items here
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditDonationRecurTemplate"));

                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

                // Position 0 puts NewForParent first on the toolbar.
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                layout.TopToolbar.RemoveBy("EditParentDynamic");

                layout.Label = LabelConfiguration.TextOnly("Donation Recur Templates");

                // The reworked toolbar list is passed through CleanupToolbarList, and the result
                // replaces the old list.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);

                layout.BottomToolbar?.RemoveBy("Tree");

                return layout;
            }
        }


        public virtual StateConfiguration NewForParent
        {
            get
            {
                StateConfiguration state = New;

                state.Command = "NEWFORPARENT";

                state.LayoutCommand = "NEWFORPARENTFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = NewForm;

                var pm = new ParameterMap("RecurType", "DonationRecurTemplateTitle");

                layout.LayoutCommand = "NEWFORPARENTFORM";

                // Both parent keys come from the context, so both fields are dropped.
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");

                layout.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.SideLabels,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                // Set by name rather than through FirstFocusableField, so focus goes to the
                // template picker inside the field set.
                layout.FocusPropertyName = "DonationRecurTemplateID";

                return layout;
            }
        }

        public virtual StateConfiguration EditForParent
        {
            get
            {
                var state = Edit;

                state.Command = "EDITFORPARENT";

                state.LayoutCommand = "EDITFORPARENTFORM";

                // Uses the same edit-relation icon as EditButtonLabel, because this edit changes
                // the link to the parent.
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");

                return state;
            }
        }

        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var layout = EditForm;

                layout.LayoutCommand = "EDITFORPARENTFORM";

                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// The inherited edit button is shown with the edit-relation icon only.
        /// </summary>
        public override LabelConfiguration EditButtonLabel { get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); } }

        /// <summary>
        /// Opens this same view type with the EDIT command in a window, so the template itself can
        /// be edited rather than its link to the parent.
        /// </summary>
        public virtual ViewLinkConfiguration EditDonationRecurTemplate
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(DonationRecurTemplateView);

                link.Command = "EDIT";

                link.Label = LabelConfiguration.TextAndIcon("Edit Donation Recur Template", "tw-icon-edit");

                link.Launch = LaunchConfiguration.Window;

                // The link is enabled only when a row is selected, and it needs that selection.
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return link;
            }
        }

        public virtual ViewLinkConfiguration NewDonationRecurTemplate
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(DonationRecurTemplateView);

                link.Command = "NEW";

                link.Label = LabelConfiguration.TextAndIcon("Create New DonationRecurTemplate", "tw-icon-addnew");

                link.Launch = LaunchConfiguration.Window;

                // Holds the single entry "*" in IgnoreParameters; the edit link above sets a
                // selection rule instead.
                link.IgnoreParameters = new List<string> { "*" };

                return link;
            }
        }

        public ActionConfiguration DeleteForParent
        {
            get
            {
                var action = Delete;

                action.Command = "DELETEFORPARENT";

                // Clears the label text, whereas the person and group delete actions set it to
                // "Remove".
                action.Label.Text = null;

                return  action;
            }
        }

    }
}

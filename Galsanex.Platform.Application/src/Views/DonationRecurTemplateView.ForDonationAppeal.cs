/*
 * Builds the admin screens for recurring donation templates when they are shown under a parent
 * donation appeal, donation campaign or donation template. Each property starts from a base state,
 * layout or action passed through RunAdjustment, then overrides its command, layout command,
 * label, fields and toolbar bindings. A state property picks its layout by LayoutCommand, so that
 * string must equal the LayoutCommand set by the matching layout property, for example
 * FORDONATIONAPPEALFORM. Grid layouts route their Delete buttons to the DeleteFor… action
 * properties by property name, and the New forms point their header field at the NewFor…Template
 * string properties by name.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using AdminDataControl = Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, Galsanex.Platform.Application.Data.tw_DonationRecurTemplate, System.Guid>
    {
        /// <summary>
        /// Link that opens ParentFinderView in a separate window with the FIND command, passing
        /// this record's DonationRecurTemplateID to that view as its ParentID parameter.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration() {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("DonationRecurTemplateID", "ParentID"),
                };
            }
        }

        /// <summary>
        /// Grid state scoped to one donation appeal: rows are loaded by invoking
        /// GetByDonationAppealID on DonationRecurTemplate.App, and OperatingOnTypeMatchPropertyName
        /// names DonationAppealID as the value that ties the grid to its parent.
        /// </summary>
        public virtual StateConfiguration ForDonationAppeal
        {
            get
            {
                // Starts from the standard Grid state, so only the properties set below differ
                // from it.
                var result = base.RunAdjustment(Grid);
                result.Command = "FORDONATIONAPPEAL";
                // Must equal the LayoutCommand of ForDonationAppealForm, or this state will not
                // find its layout.
                result.LayoutCommand = "FORDONATIONAPPEALFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByDonationAppealID");
                result.OperatingOnTypeMatchPropertyName = "DonationAppealID";
                return result;
            }
        }
        public virtual LayoutConfiguration ForDonationAppealForm
        {
            get
            {
                var result = base.RunAdjustment(GridForm);
                result.LayoutCommand = "FORDONATIONAPPEALFORM";
                // Only items that are GridConfiguration match the predicate, so the as-cast inside
                // never yields null.
                result.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    var gc = a as GridConfiguration;
                    // The appeal title column is dropped, since the grid is already scoped to one
                    // appeal.
                    gc.ColumnSetup.RemoveBy("DonationAppealTitle");
                    // The context menu's Delete entry is renamed to the appeal-specific action and
                    // relabelled Remove, which matches the label DeleteForDonationAppeal gives
                    // itself.
                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForDonationAppeal";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row runs EditParentDynamic instead of the base grid's
                    // double-click action.
                    gc.DoubleClickPropertyName = "EditParentDynamic";
                    return gc;
                });
                // The default grid sort is applied only when the base layout has none, so an
                // existing InitialSort is kept.
                if (result.InitialSort == null)
                    AdjustGridSort(result);
                // The toolbar Delete button is rebound the same way as the context menu, so both
                // run DeleteForDonationAppeal.
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationAppeal");
                result.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
                // BottomToolbar can be null on the base layout, so the Tree button is removed only
                // when a toolbar exists.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, from the final item list, so it reflects the removals
                // and changes made above.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Header markup shown at the top of the new-record form; the {{#with
        /// __view}}{{Title}}{{/with}} block is filled with the Title of the view's __view object.
        /// </summary>
        [AdminDataControl.TemplateField]
        public System.String NewForDonationAppealTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Donation Recur Template to Donation Appeal <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the appeal context: text is null and only the add icon is set, and
        /// it opens the NEWFORDONATIONAPPEALFORM layout.
        /// </summary>
        public virtual StateConfiguration NewForDonationAppeal
        {
            get
            {
                var result = base.RunAdjustment(base.New);
                result.Command = "NEWFORDONATIONAPPEAL";
                result.LayoutCommand = "NEWFORDONATIONAPPEALFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// Builds the new-record form for the appeal context by editing the standard NewForm
        /// layout.
        /// </summary>
        public virtual LayoutConfiguration NewForDonationAppealForm
        {
            get
            {
                var result = base.RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORDONATIONAPPEALFORM";
                // The DonationAppealID field is taken off the form, so the user does not enter the
                // parent appeal here.
                result.Items.RemoveBy("DonationAppealID");
                result.Label.Text = "Add Donation Recur Template to Donation Appeal";
                // The header template goes in at index 0, so it is the first item on the form.
                result.Items.InsertAt(0, AdminDataControl.FieldConfiguration.TemplateField("NewForDonationAppealTemplate"));
                // The single DonationRecurTemplateID field is swapped for a fieldset holding that
                // field at Anchor95 size under a find-or-create caption.
                result.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.ColumnsAndRows,
                    Items = new List<LayoutFieldConfiguration>() { AdminDataControl.FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                // SaveNewAndContinue becomes SaveNewAndNew, and the Enter key is then bound to
                // that same renamed action.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                // Computed after the template field and the fieldset are added, so it sees the
                // final order of items.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Edit state for the appeal context: it keeps the base Edit behaviour, shows only the edit
        /// icon, and opens EDITFORDONATIONAPPEALFORM.
        /// </summary>
        public virtual StateConfiguration EditForDonationAppeal
        {
            get
            {
                var result = base.RunAdjustment(Edit);
                result.Command = "EDITFORDONATIONAPPEAL";
                result.LayoutCommand = "EDITFORDONATIONAPPEALFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Edit form without the DonationAppealID field. Unlike the grid and new forms, focus is
        /// set with MarkFirstFocusField on the items, not by assigning FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForDonationAppealForm
        {
            get
            {
                var result = base.RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORDONATIONAPPEALFORM";
                result.Items.RemoveBy("DonationAppealID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Delete action renamed for the appeal context and relabelled Remove.
        /// ForDonationAppealForm reaches it through the property name DeleteForDonationAppeal, so
        /// renaming this property breaks both the context menu and the toolbar button.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonationAppeal
        {
            get
            {
                var result = base.RunAdjustment(base.Delete);
                result.Command = "DELETEFORDONATIONAPPEAL";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// Grid state scoped to one donation campaign: rows come from GetByDonationCampaignID, and
        /// DonationCampaignID ties the grid to its parent. It pairs with ForDonationCampaignForm
        /// through FORDONATIONCAMPAIGNFORM.
        /// </summary>
        public virtual StateConfiguration ForDonationCampaign
        {
            get
            {
                var result = base.RunAdjustment(Grid);
                result.Command = "FORDONATIONCAMPAIGN";
                result.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByDonationCampaignID");
                result.OperatingOnTypeMatchPropertyName = "DonationCampaignID";
                return result;
            }
        }
        public virtual LayoutConfiguration ForDonationCampaignForm
        {
            get
            {
                // Same steps as the appeal grid layout, but it drops the campaign title column and
                // routes Delete to DeleteForDonationCampaign.
                var result = base.RunAdjustment(GridForm);
                result.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    var gc = a as GridConfiguration;
                    gc.ColumnSetup.RemoveBy("DonationCampaignTitle");
                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForDonationCampaign";
                        x.Title = "Remove";
                        return x;
                    });
                    gc.DoubleClickPropertyName = "EditParentDynamic";
                    return gc;
                });
                // The default sort is applied only when no InitialSort is inherited.
                if (result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationCampaign");
                result.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                // Set after all item changes, so the focus target is taken from the final items.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Campaign header markup; the {{#with __view}} block inserts the Title of the view's
        /// __view object.
        /// </summary>
        [AdminDataControl.TemplateField]
        public System.String NewForDonationCampaignTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Donation Recur Template to Donation Campaign <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the campaign context, opening NEWFORDONATIONCAMPAIGNFORM with an
        /// icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForDonationCampaign
        {
            get
            {
                var result = base.RunAdjustment(base.New);
                result.Command = "NEWFORDONATIONCAMPAIGN";
                result.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        public virtual LayoutConfiguration NewForDonationCampaignForm
        {
            get
            {
                // Removes DonationCampaignID, puts the campaign header first, and wraps the
                // DonationRecurTemplateID lookup in a find-or-create fieldset.
                var result = base.RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
                result.Items.RemoveBy("DonationCampaignID");
                result.Label.Text = "Add Donation Recur Template to Donation Campaign";
                result.Items.InsertAt(0, AdminDataControl.FieldConfiguration.TemplateField("NewForDonationCampaignTemplate"));
                result.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.ColumnsAndRows,
                    Items = new List<LayoutFieldConfiguration>() { AdminDataControl.FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                // The toolbar action is renamed first, then Enter is bound to the same
                // SaveNewAndNew name.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Edit state for the campaign context, icon-only, opening EDITFORDONATIONCAMPAIGNFORM.
        /// </summary>
        public virtual StateConfiguration EditForDonationCampaign
        {
            get
            {
                var result = base.RunAdjustment(Edit);
                result.Command = "EDITFORDONATIONCAMPAIGN";
                result.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        public virtual LayoutConfiguration EditForDonationCampaignForm
        {
            get
            {
                // Standard edit form minus the DonationCampaignID field; the first focusable item
                // is marked after the removal.
                var result = base.RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
                result.Items.RemoveBy("DonationCampaignID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Campaign-context delete with command DELETEFORDONATIONCAMPAIGN and label Remove,
        /// referenced by name from ForDonationCampaignForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonationCampaign
        {
            get
            {
                var result = base.RunAdjustment(base.Delete);
                result.Command = "DELETEFORDONATIONCAMPAIGN";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// Grid state scoped to one donation template: rows come from GetByDonationTemplateID, with
        /// DonationTemplateID as the match property and FORDONATIONTEMPLATEFORM as the paired
        /// layout.
        /// </summary>
        public virtual StateConfiguration ForDonationTemplate
        {
            get
            {
                var result = base.RunAdjustment(Grid);
                result.Command = "FORDONATIONTEMPLATE";
                result.LayoutCommand = "FORDONATIONTEMPLATEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByDonationTemplateID");
                result.OperatingOnTypeMatchPropertyName = "DonationTemplateID";
                return result;
            }
        }
        public virtual LayoutConfiguration ForDonationTemplateForm
        {
            get
            {
                // Drops the donation template title column, routes the context menu and toolbar
                // Delete to DeleteForDonationTemplate under the label Remove, and sets row
                // double-click to EditParentDynamic.
                var result = base.RunAdjustment(GridForm);
                result.LayoutCommand = "FORDONATIONTEMPLATEFORM";
                result.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    var gc = a as GridConfiguration;
                    gc.ColumnSetup.RemoveBy("DonationTemplateTitle");
                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForDonationTemplate";
                        x.Title = "Remove";
                        return x;
                    });
                    gc.DoubleClickPropertyName = "EditParentDynamic";
                    return gc;
                });
                // An inherited InitialSort is kept; the default sort is only a fallback.
                if (result.InitialSort == null)
                    AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationTemplate");
                result.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
                // Guarded because BottomToolbar may be null on the base layout.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        /// <summary>
        /// Header markup for adding under a donation template, showing the Title of the view's
        /// __view object in bold.
        /// </summary>
        [AdminDataControl.TemplateField]
        public System.String NewForDonationTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Donation Recur Template to Donation Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the donation template context, opening NEWFORDONATIONTEMPLATEFORM
        /// with only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForDonationTemplate
        {
            get
            {
                var result = base.RunAdjustment(base.New);
                result.Command = "NEWFORDONATIONTEMPLATE";
                result.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        public virtual LayoutConfiguration NewForDonationTemplateForm
        {
            get
            {
                // Same changes as the other new forms: the parent ID field is removed, the header
                // is inserted at index 0, and the lookup field is replaced by a fieldset.
                var result = base.RunAdjustment(NewForm);
                result.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
                result.Items.RemoveBy("DonationTemplateID");
                result.Label.Text = "Add Donation Recur Template to Donation Template";
                result.Items.InsertAt(0, AdminDataControl.FieldConfiguration.TemplateField("NewForDonationTemplateTemplate"));
                result.Items.ReplaceBy(x => x.PropertyName == "DonationRecurTemplateID", new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
                    Layout = FieldSetLayout.ColumnsAndRows,
                    Items = new List<LayoutFieldConfiguration>() { AdminDataControl.FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95) }
                });

                // Renames the save action and binds Enter to the new name, so pressing Enter saves
                // and opens another blank form.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is picked from the finished item list, which has the header template at
                // position 0.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
    }
}

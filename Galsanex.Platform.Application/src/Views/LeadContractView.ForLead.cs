/*
 * Builds lead contract screen configurations shown inside a parent record: a lead, a lead contract
 * payment schedule or an invoice. Each property starts from one of the class's base configurations
 * (Grid, GridForm, New, NewForm, Edit, EditForm or Delete) and passes it through RunAdjustment. It
 * then sets new command strings and points buttons and menu items at the matching sibling
 * properties. The pieces are linked only by strings: a state's LayoutCommand must equal the
 * LayoutCommand its layout property sets, and toolbar, menu and double-click entries name sibling
 * properties such as NewForLead or DeleteForInvoice, so renaming a property means updating every
 * string that names it.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using data = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, data.tw_LeadContract, Guid>
    {

        #region Configurations

        #region ForLead---------------------------------------------------------
        /// <summary>
        /// Grid layout for lead contracts under a lead. The grid drops its LeadTitle column, and
        /// its row actions go to the lead-specific edit and delete properties instead of the
        /// generic ones.
        /// </summary>
        public virtual LayoutConfiguration ForLeadForm
        {
            get
            {
                // Each read of this property builds the configuration again from GridForm through
                // RunAdjustment, and the steps below change that result.
                var result = RunAdjustment(GridForm);
                // Must equal the LayoutCommand of the state that shows this grid. The forms below
                // pair up the same way: NEWFORLEAD with NEWFORLEADFORM, and EDITFORLEAD with
                // EDITFORLEADFORM.
                result.LayoutCommand = "FORLEADFORM";
                // Only items that are GridConfiguration are changed, and the lambda returns the
                // same grid it edits.
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("LeadTitle");
                        // Points the menu's Delete entry at DeleteForLead, so removing a row runs
                        // that action's DELETEFORLEAD command.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForLead";
                            x.Title = "Remove";
                            return x;
                        });
                        // Double-clicking a row opens the lead-specific edit state instead of the
                        // generic one.
                        grid.DoubleClickPropertyName = "EditForLead";
                        // Order matters here. The EditForLead entry is inserted after Edit first,
                        // and the original Edit entry is retitled next. The inserted entry's
                        // PropertyName is EditForLead, so the Edit predicate of the next ChangeBy
                        // skips it and it keeps its own title. The menu ends up with Edit, titled
                        // for the relationship, then EditForLead.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForLead", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                // Renames the toolbar's New button so it opens NEWFORLEAD rather than the generic
                // add state.
                result.TopToolbar.ChangePropertyName("New", "NewForLead");
                // Keeps a sort that is already set; AdjustGridSort runs only when InitialSort is
                // null.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForLead");
                result.Label = LabelConfiguration.TextOnly("Lead Contracts");
                // BottomToolbar can be null, so the Tree entry is removed only when a toolbar
                // exists.
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                // Focus is chosen last so that it reflects the item list after all the removals
                // and changes above.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Header template placed at the top of NewForLeadForm; the {{#with __view}} block renders
        /// data from the __view object.
        /// </summary>
        [TemplateField]
        public String NewForLeadTemplate { get { return "<div class='tw-info-header'>Add Lead Contract to Lead <b>{{#with __view}}{{null}}{{/with}}</b></div>"; } }

        /// <summary>
        /// State that opens the add form under a lead; its LayoutCommand must match the one
        /// NewForLeadForm sets.
        /// </summary>
        public virtual StateConfiguration NewForLead
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORLEAD";
                result.LayoutCommand = "NEWFORLEADFORM";
                // The label has no text, only the add icon.
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return result;
            }
        }

        public virtual LayoutConfiguration NewForLeadForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                var LeadContractTitle = new ParameterMap("LeadContractTitle", "LeadContractTitle");
                result.LayoutCommand = "NEWFORLEADFORM";
                // Removes the LeadID field, so the user cannot pick or change the lead in this
                // form.
                result.Items.RemoveBy("LeadID");
                result.Label.Text = "Add Lead Contract to Lead";
                // Inserting at index 0 puts the header template above every other field.
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadTemplate"));
                // Replaces the LeadContractID field with a two-column fieldset. The fieldset holds
                // a new auto field for the same property, sized Anchor95 and captioned with the
                // find-or-create hint.
                result.Items.ReplaceBy(x => x.PropertyName == "LeadContractID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract or create a new one..."),
                    Layout = FieldSetLayout.TwoColumn,
                    Items = new List<LayoutFieldConfiguration>
                               {
                                   FieldConfiguration.Auto("LeadContractID").WithSize(SizeConfiguration.Anchor95)
                               }
                });


                // The button is renamed before SetEnter, so Enter binds to the SaveNewAndNew name
                // that now exists on the toolbar.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Edit state opened by the grid's double-click and by its EditForLead menu entry; it shows
        /// EDITFORLEADFORM.
        /// </summary>
        public virtual StateConfiguration EditForLead
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORLEAD";
                result.LayoutCommand = "EDITFORLEADFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");


                return result;
            }

        }

        public virtual LayoutConfiguration EditForLeadForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORLEADFORM";
                // As in the add form, LeadID is left off the edit form.
                result.Items.RemoveBy("LeadID");
                // Sets focus by marking the items with MarkFirstFocusField instead of assigning
                // FocusPropertyName as the grid and add forms do.
                MarkFirstFocusField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Action behind the grid's Delete button and Delete menu entry under a lead, labelled
        /// Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForLead
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORLEAD";
                result.Label.Text = "Remove";
                return result;
            }
        }
        #endregion
        #region ForLeadContractPaymentSchedule---------------------------------------------------------
        /// <summary>
        /// Grid state that lists the lead contracts for one payment schedule. It loads rows by
        /// calling GetByLeadContractPaymentScheduleID on LeadContract.App and matches them on
        /// LeadContractPaymentScheduleID, and both names refer to the same key.
        /// </summary>
        public virtual StateConfiguration ForLeadContractPaymentSchedule
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORLEADCONTRACTPAYMENTSCHEDULE";
                result.LayoutCommand = "FORLEADCONTRACTPAYMENTSCHEDULEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetByLeadContractPaymentScheduleID");
                result.OperatingOnTypeMatchPropertyName = "LeadContractPaymentScheduleID";

                return result;
            }
        }
        /// <summary>
        /// Applies the same rewrite as ForLeadForm but for a payment schedule. The schedule title
        /// column is dropped, and every action points at the ForLeadContractPaymentSchedule
        /// properties; the label still reads Lead Contracts.
        /// </summary>
        public virtual LayoutConfiguration ForLeadContractPaymentScheduleForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORLEADCONTRACTPAYMENTSCHEDULEFORM";
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("LeadContractPaymentScheduleTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForLeadContractPaymentSchedule";
                            x.Title = "Remove";
                            return x;
                        });
                        grid.DoubleClickPropertyName = "EditForLeadContractPaymentSchedule";
                        // Same order as the lead grid: the new entry is inserted first, and then
                        // the original Edit entry is retitled.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForLeadContractPaymentSchedule", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                result.TopToolbar.ChangePropertyName("New", "NewForLeadContractPaymentSchedule");
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadContractPaymentSchedule");
                result.Label = LabelConfiguration.TextOnly("Lead Contracts");
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Header for the add form under a payment schedule; it renders the Title value found in
        /// __view.
        /// </summary>
        [TemplateField]
        public String NewForLeadContractPaymentScheduleTemplate { get { return "<div class='tw-info-header'>Add Lead Contract to Lead Contract Payment Schedule <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// Add state under a payment schedule; its LayoutCommand must match the string
        /// NewForLeadContractPaymentScheduleForm sets.
        /// </summary>
        public virtual StateConfiguration NewForLeadContractPaymentSchedule
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORLEADCONTRACTPAYMENTSCHEDULE";
                result.LayoutCommand = "NEWFORLEADCONTRACTPAYMENTSCHEDULEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return result;
            }
        }

        public virtual LayoutConfiguration NewForLeadContractPaymentScheduleForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                var LeadContractTitle = new ParameterMap("LeadContractTitle", "LeadContractTitle");
                result.LayoutCommand = "NEWFORLEADCONTRACTPAYMENTSCHEDULEFORM";
                // The schedule key field is removed here, as LeadID is in the lead version.
                result.Items.RemoveBy("LeadContractPaymentScheduleID");
                result.Label.Text = "Add Lead Contract to Lead Contract Payment Schedule";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadContractPaymentScheduleTemplate"));
                // Wraps LeadContractID in the same find-or-create fieldset used by the lead add
                // form.
                result.Items.ReplaceBy(x => x.PropertyName == "LeadContractID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract or create a new one..."),
                    Layout = FieldSetLayout.TwoColumn,
                    Items = new List<LayoutFieldConfiguration>
                               {
                                   FieldConfiguration.Auto("LeadContractID").WithSize(SizeConfiguration.Anchor95)
                               }
                });


                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Enter is bound after the rename, for the same reason as in the lead add form.
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Edit state opened by double-click and by the EditForLeadContractPaymentSchedule menu
        /// entry.
        /// </summary>
        public virtual StateConfiguration EditForLeadContractPaymentSchedule
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORLEADCONTRACTPAYMENTSCHEDULE";
                result.LayoutCommand = "EDITFORLEADCONTRACTPAYMENTSCHEDULEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");


                return result;
            }

        }

        public virtual LayoutConfiguration EditForLeadContractPaymentScheduleForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORLEADCONTRACTPAYMENTSCHEDULEFORM";
                // The edit form also hides the schedule key.
                result.Items.RemoveBy("LeadContractPaymentScheduleID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Delete action for the payment schedule grid, labelled Remove and carrying its own
        /// command string.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadContractPaymentSchedule
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORLEADCONTRACTPAYMENTSCHEDULE";
                result.Label.Text = "Remove";
                return result;
            }
        }
        #endregion
        #region ForInvoice---------------------------------------------------------
        /// <summary>
        /// Grid state under an invoice. Rows come from GetByInvoiceID on LeadContract.App and are
        /// matched on InvoiceID.
        /// </summary>
        public virtual StateConfiguration ForInvoice
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORINVOICE";
                result.LayoutCommand = "FORINVOICEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetByInvoiceID");
                result.OperatingOnTypeMatchPropertyName = "InvoiceID";

                return result;
            }
        }
        /// <summary>
        /// Invoice version of the grid rewrite: the InvoiceTitle column is dropped, and New,
        /// Delete, Edit and double-click point at the ForInvoice properties.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORINVOICEFORM";
                result.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("InvoiceTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForInvoice";
                            x.Title = "Remove";
                            return x;
                        });
                        grid.DoubleClickPropertyName = "EditForInvoice";
                        // The EditForInvoice entry is inserted before the original Edit entry is
                        // retitled, so only the original entry gets the relationship title.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForInvoice", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });
                result.TopToolbar.ChangePropertyName("New", "NewForInvoice");
                // As in the other grids, an existing InitialSort is kept.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoice");
                result.Label = LabelConfiguration.TextOnly("Lead Contracts");
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Header for adding a lead contract under an invoice; it renders InvoiceNumber from
        /// __view.
        /// </summary>
        [TemplateField]
        public String NewForInvoiceTemplate { get { return "<div class='tw-info-header'>Add Lead Contract to Invoice <b>{{#with __view}}{{InvoiceNumber}}{{/with}}</b></div>"; } }

        /// <summary>
        /// Add state under an invoice; its LayoutCommand NEWFORINVOICEFORM is a string that a
        /// layout property has to set to link up.
        /// </summary>
        public virtual StateConfiguration NewForInvoice
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORINVOICE";
                result.LayoutCommand = "NEWFORINVOICEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return result;
            }
        }

        #endregion


        #endregion
    }

}

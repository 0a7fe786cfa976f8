/*
 * Declares the admin view for contract line items that belong to a parent record, which is
 * identified by ParentID plus ParentSystemClassID. The view covers the grid columns, the new and
 * edit forms, the form reactions, the bulk-add flows and the parent-finder wiring. Each state or
 * action sets a Command and usually a LayoutCommand, and the layout properties set matching
 * LayoutCommand values, so these strings must change together. Most layout properties take a base
 * layout (GridForm, NewForm, EditForm) and edit it, and several stack: ForLeadForm wraps
 * ChangeForParentForm(ForParentForm), and the bulk forms wrap
 * ChangeNewForParentForm(NewForParentForm). Data work goes to LeadContractLineItem.App and related
 * App classes, and computed fields read the current row through GetFromTransformObject.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using B = Galsanex.Common.Admin.Views.BoolDisplayAttribute;
using FK = Galsanex.Common.Lib.Application.ForeignKey;
using GC = Galsanex.Common.Admin.Views.GridColumnConfiguration;
using LC = Galsanex.Common.Admin.Views.LayoutConfiguration;
using PK = Galsanex.Common.Lib.Application.PrimaryKeyAttribute;
using SC = Galsanex.Common.Admin.Views.StateConfiguration;
using T = Galsanex.Platform.Application.Views.LeadContractLineItemView;
using NF = Galsanex.Common.Admin.Views.FormConfiguration;
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Crud view keyed by Guid whose parent link is ParentID plus an integer ParentSystemClassID,
	/// so the same line item record can sit under parents of different classes.
	/// </summary>
	public class LeadContractLineItemView : 
		CrudViewBaseSimple<LeadContractLineItem, LeadContractLineItem.Full, LeadContractLineItem.App, tw_LeadContractLineItem, Guid>
	{
        /// <summary>The LeadContractLineItem records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.LeadContractLineItem.App), "GetByParentSystemClassID"));

        /// <summary>
        /// Form-only flag. AccountingReaction and the BehaviorType reaction set it, and the
        /// ExcludeFromTuitionSubtotal checkbox is enabled only while it is true.
        /// </summary>
        [DataField]
        public bool ShowExcludeFromTuitionSubtotal { get; set; }

        /// <summary>
        /// Enrollment configuration for the bulk-add-to-configuration forms. Both bulk states read
        /// it from their parameters and copy it onto the new record they return.
        /// </summary>
        [DataField]
        public Guid? LeadEnrollmentConfigurationID { get; set; }

        /// <summary>
        /// Bound to the inline Programs list of BulkAddToConfigForForm, where each entry gets an
        /// Include checkbox labelled with its Title.
        /// </summary>
        [DataField]
        public List<Program.Full> Programs { get; set; }

        [DataField]
        public string DollarAmountOrPercentageChoice
        {
            get
            {
                // Reads the value sent with the current row. A null or empty value falls back to
                // "Dollar Amount", so this field is never empty and the DollarAmount input is the
                // one enabled by default.
                var c = GetFromTransformObject<string>("DollarAmountOrPercentageChoice");
                if (!string.IsNullOrEmpty(c)) return c;
                return "Dollar Amount";
            }
        }

        [DataField]
        [PicklistField(PicklistName = typeof(LeadContractLineItemTemplate.LeadContractLineItemTemplatePickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Lead Contract Item Type Template")]
        public Guid? LeadContractItemTypeTemplateID { get; set; }

        /// <summary>
        /// Rendered by the grid template, not stored, and empty parts drop out. Example:
        /// BehaviorType "Charge", a line item type title, Percentage 10 and no DollarAmount give
        /// "Charge: &lt;title&gt;, 10%". The "(Optional, Opted IN)" or "(Optional, Opted OUT)"
        /// suffix appears only when Optional is true.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{#notEmpty BehaviorType}}{{BehaviorType}}: {{/notEmpty}}{{#notEmpty LineItemTypeTitleForView}}{{LineItemTypeTitleForView}}, {{/notEmpty}}{{#notEmpty Percentage}}{{Percentage}}%{{/notEmpty}}{{#notEmpty DollarAmount}}{{money DollarAmount}}{{/notEmpty}} {{#if Optional}}(Optional, {{#equal OptedIn true}}Opted IN{{/equal}}{{#equal OptedIn false}}Opted OUT{{/equal}}){{/if}}")]
        public string Description { get; set; }

        [DataField]
        public string LineItemTypeTitleForView
        {
            get
            {
                // Turns the stored LineItemType code into its display title through
                // LeadContractLineItemTypeBase.GetTitle. The Description template shows this
                // value.
                return LeadContractLineItemTypeBase.GetTitle(GetFromTransformObject<string>("LineItemType"));
            }
        }

        /// <summary>
        /// HTML warning built by ChangeForParent. DoNotEncode lets its markup render in the
        /// {{NoEntryMessage}} field at the top of the parent grid.
        /// </summary>
        [DataField, DoNotEncode]
        public string NoEntryMessage { get; set; }

        /// <summary>
        /// Opens the bulk form for a selection of leads. Its LayoutCommand matches
        /// BulkAddLineItemsToLeadsForm.
        /// </summary>
        public StateConfiguration BulkAddLineItemsToLeads
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BULKADDLINEITEMSTOLEADS",
                    LayoutCommand = "BULKADDLINEITEMSTOLEADSFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The selected leads arrive under the same name as this state. A missing
                        // or empty list stops the state with an exception.
                        List<Lead> leads = p.GetValueOr<List<Lead>>("BulkAddLineItemsToLeads", null);
                        if (leads == null || leads.Count == 0) throw new Exception("Please select at least one lead.");
                        
                        // Only the lead IDs are passed to GetFullForBulkAdd, which builds the
                        // record that the bulk form then edits.
                        List<Guid> leadIDs = leads.Select(x => x.LeadID).ToList();

                        return LeadContractLineItem.App.GetFullForBulkAdd(leadIDs);
                    })
                };
            }
        }

        /// <summary>
        /// Entry state for adding one line item across the programs of an enrollment configuration.
        /// The reenrollment twin below differs only in which join query fills the program list and
        /// in its command names.
        /// </summary>
        public StateConfiguration BulkAddToConfigForEnrollments
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BULKADDTOCONFIGFORENROLLMENTS",
                    LayoutCommand = "BULKADDTOCONFIGFORENROLLMENTFORM",
                    Label = LabelConfiguration.TextAndIcon("Bulk Add Contract Line Item", "tw-icon-advanced"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? LeadEnrollmentConfigurationID = p.GetValueOr<Guid?>("LeadEnrollmentConfigurationID");
                        // Without a configuration there are no programs to list, so the state
                        // throws instead of returning a record.
                        if (!LeadEnrollmentConfigurationID.HasValue) throw new Exception("A valid LeadEnrollmentConfigurationID was not provided so I cannot continue.");

                        // Starts from App.New() and presets BehaviorType "Charge" and the "Dollar
                        // Amount" choice, so the behavior radio group and the amount choice begin
                        // filled.
                        LeadContractLineItem.Full full = new LeadContractLineItem.Full(LeadContractLineItem.App.New());
                        full.BehaviorType = "Charge";
                        full.DollarAmountOrPercentageChoice = "Dollar Amount";

                        full.LeadEnrollmentConfigurationID = LeadEnrollmentConfigurationID.Value;
                        // Reads only the configuration's enrollment program joins. If PagedData is
                        // null, Programs stays unset on the returned record.
                        var leadenconprolist = LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationForEnrollmentsOnly(LeadEnrollmentConfigurationID.Value).PagedData;
                        if (leadenconprolist != null)
                        {
                            var programs = new List<Program.Full>();
                            // Sorted by ProgramOrder so the checkboxes follow the configured
                            // program order. Each entry carries only ProgramID and Title, and the
                            // Include checkbox label shows that Title.
                            foreach (var lecpjp in leadenconprolist.OrderBy(x => x.ProgramOrder))
                            {
                                programs.Add(new Program.Full  { ProgramID = lecpjp.ProgramID, Title = lecpjp.ProgramTitle });
                            }

                            full.Programs = programs;
                        }

                        return full;
                    })
                };
            }
        }

        /// <summary>
        /// Same flow as BulkAddToConfigForEnrollments, but it opens the reenrollment form.
        /// </summary>
        public StateConfiguration BulkAddToConfigForReenrollments
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BULKADDTOCONFIGFORREENROLLMENTS",
                    LayoutCommand = "BULKADDTOCONFIGFORREENROLLMENTFORM",
                    Label = LabelConfiguration.TextAndIcon("Bulk Add Contract Line Item", "tw-icon-advanced"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? LeadEnrollmentConfigurationID = p.GetValueOr<Guid?>("LeadEnrollmentConfigurationID");
                        if (!LeadEnrollmentConfigurationID.HasValue) throw new Exception("A valid LeadEnrollmentConfigurationID was not provided so I cannot continue.");

                        LeadContractLineItem.Full full = new LeadContractLineItem.Full(LeadContractLineItem.App.New());
                        full.BehaviorType = "Charge";
                        full.DollarAmountOrPercentageChoice = "Dollar Amount";

                        full.LeadEnrollmentConfigurationID = LeadEnrollmentConfigurationID.Value;
                        // This is the only data difference from the enrollment state: the program
                        // list comes from GetByLeadEnrollmentConfigurationForReenrollmentsOnly.
                        var leadenconprolist = LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationForReenrollmentsOnly(LeadEnrollmentConfigurationID.Value).PagedData;
                        if (leadenconprolist != null)
                        {
                            var programs = new List<Program.Full>();
                            foreach (var lecpjp in leadenconprolist.OrderBy(x => x.ProgramOrder))
                            {
                                programs.Add(new Program.Full { ProgramID = lecpjp.ProgramID, Title = lecpjp.ProgramTitle });
                            }

                            full.Programs = programs;
                        }

                        return full;
                    })
                };
            }
        }

        /// <summary>
        /// Save button of the leads bulk form. After it runs it clears the dirty state and closes
        /// the window.
        /// </summary>
        public ActionConfiguration DoBulkAddToLeads
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOBULKADDTOLEADS",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        string DueDateOverride = p.GetValueOr<string>("DueDateOverride");

                        // The leads that will receive the item come from the form's WillBeAddedTo
                        // list. When that list is null or empty, the action reports success
                        // without calling the App, so the window simply closes.
                        var leads = p.GetValueOr<List<Lead.Full>>("WillBeAddedTo");
                        if (leads == null || leads.Count == 0) return Common.Lib.Validation.ValidationResultCollection.Success;

                        List<Guid> leadIDs = leads.Select(x => x.LeadID).ToList();
                        // The IDs are written back into the same parameter map under LeadIDs
                        // before App.BulkAddLineItemsToLeads is invoked by name. That method
                        // therefore reads the lead list and the form values from the one map it is
                        // given.
                        p["LeadIDs"] = leadIDs;
                        var result = MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App), "BulkAddLineItemsToLeads").Invoke(p);

                        return result;
                    })
                };
            }
        }


        /// <summary>
        /// Hands the form's parameters straight to App.BulkAddToConfigJoinsForEnrollments. A
        /// selection is required, and the first row is selected automatically.
        /// </summary>
        public ActionConfiguration DoBulkAddForEnrollments
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOBULKADDFORENROLLMENTS",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    Close = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App), "BulkAddToConfigJoinsForEnrollments")
                };
            }
        }

        /// <summary>
        /// Reenrollment counterpart that hands the parameters to
        /// App.BulkAddToConfigJoinsForReenrollments.
        /// </summary>
        public ActionConfiguration DoBulkAddForReenrollments
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOBULKADDFORREENROLLMENTS",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Add", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    Close = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App), "BulkAddToConfigJoinsForReenrollments")
                };
            }
        }

        public LayoutConfiguration ForLeadForm
        {
            get
            {
                // Parent grid layout for the lead form. It shares ChangeForParentForm with the
                // contract version and differs only in its LayoutCommand and in taking Preview off
                // the toolbar.
                var l = ChangeForParentForm(ForParentForm);
                l.LayoutCommand = "FORLEADFORM";
                l.TopToolbar.RemoveBy("Preview");
                return l;
            }
        }

        public LayoutConfiguration ForLeadContractForm
        {
            get
            {
                var l = ChangeForParentForm(ForParentForm);
                l.LayoutCommand = "FORLEADCONTRACTFORM";
                // The contract version adds the Preview link, which opens LeadContractSummaryView
                // with the PREVIEWLINEITEMS command.
                l.TopToolbar.Add(ToolbarItemConfiguration.Action("Preview"));

                return l;
            }
        }

        public LayoutConfiguration BulkAddLineItemsToLeadsForm
        {
            get
            {
                // ChangeNewForParentForm puts the NewFormHeaderTemplate field first. RemoveAt(0)
                // drops that parent header, so this form depends on the header staying at index 0.
                LayoutConfiguration layout = ChangeNewForParentForm(NewForParentForm);

                var items = layout.Items;
                items.RemoveAt(0);
                // ProgramID is not offered on the leads bulk form.
                items.RemoveBy("ProgramID");
                items.AddRange(new List<LayoutFieldConfiguration>()
                {
                new FieldSetConfiguration()
                {
                    // Two read-only lists show which selected leads will and will not get the
                    // item. Each WontBeAddedTo entry also shows its ReasonForNotAdding.
                    Label = LabelConfiguration.TextOnly("Line Item will be added to:"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                                {{#empty WillBeAddedTo}}
                                    None.
                                {{/empty}}
                                {{#notEmpty WillBeAddedTo}}
                                {{#each WillBeAddedTo}}
                                    <span>{{Firstname}} {{Lastname}}, <span>
                                {{/each}}
                                {{/notEmpty}}
                            ")
                    }
                },
                new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Will NOT be added to:"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                                {{#empty WontBeAddedTo}}
                                    None.
                                {{/empty}}
                                {{#notEmpty WontBeAddedTo}}
                                {{#each WontBeAddedTo}}
                                    <span>{{Firstname}} {{Lastname}} ({{ReasonForNotAdding}}), <span>
                                {{/each}}
                                {{/notEmpty}}
                            ")
                    }
                }
                });

                // Returns a fresh FormConfiguration that keeps the adjusted items and reactions.
                // It replaces the toolbar with DoBulkAddToLeads and Close, and adds both lead
                // lists to the data fields so they travel with the form.
                return new FormConfiguration()
                {
                    LayoutCommand = "BULKADDLINEITEMSTOLEADSFORM",
                    DataFields = layout.DataFields.AddTo("WillBeAddedTo").AddTo("WontBeAddedTo"),
                    Label = LabelConfiguration.TextOnly("Bulk Add Contract Line Items to Leads"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("DoBulkAddToLeads"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = items,
                    Reactions = layout.Reactions
                };
            }
        }

        public LayoutConfiguration BulkAddToConfigForEnrollmentForm
        {
            get
            {
                // BulkAddToConfigForForm returns a new FormConfiguration with a new toolbar list
                // on each read. Changing the label, command and toolbar here therefore leaves the
                // reenrollment form untouched.
                LayoutConfiguration layout = BulkAddToConfigForForm;

                layout.Label = LabelConfiguration.TextOnly("Bulk Add Contract Line Item");
                layout.LayoutCommand = "BULKADDTOCONFIGFORENROLLMENTFORM";
                // The shared form has a placeholder DoBulkAdd button, and renaming it points the
                // save at DoBulkAddForEnrollments.
                layout.TopToolbar.ChangePropertyName("DoBulkAdd", "DoBulkAddForEnrollments");

                return layout;
            }
        }

        public LayoutConfiguration BulkAddToConfigForReenrollmentForm
        {
            get
            {
                LayoutConfiguration layout = BulkAddToConfigForForm;

                layout.LayoutCommand = "BULKADDTOCONFIGFORREENROLLMENTFORM";
                // Points the placeholder DoBulkAdd button at DoBulkAddForReenrollments. No label
                // is set on this form.
                layout.TopToolbar.ChangePropertyName("DoBulkAdd", "DoBulkAddForReenrollments");

                return layout;
            }
        }

        public LayoutConfiguration BulkAddToConfigForForm
        {
            get
            {
                LayoutConfiguration layout = ChangeNewForParentForm(NewForParentForm);

                var items = layout.Items;
                // As in the leads bulk form, RemoveAt(0) drops the parent header added by
                // ChangeNewForParentForm.
                items.RemoveAt(0);
                // The braces are written as HTML character references so the note shows a literal
                // {{ProgramName}` and it is not taken as a template placeholder.
                items.Add(FieldConfiguration.TemplateField(@"<p>NOTE: You can use &#123;&#123;ProgramName&#125;&#125; in the Title above to have the Program Names below inserted into the Line Item Titles when they are generated</p>Add this line item to these programs:"));
                // One Include checkbox per entry in Programs, labelled with the program Title
                // through the {{Title}} template.
                items.Add(new InlineListConfiguration()
                {
                    PropertyName = "Programs",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.CheckBox("Include").WithLabel(LabelConfiguration.TextOnly("{{Title}}"))
                    }
                });

                // DoBulkAdd is a placeholder that the enrollment and reenrollment forms rename.
                // Programs is added to the data fields so the checked list is sent back with the
                // save.
                return new FormConfiguration()
                {
                    LayoutCommand = "BULKADDTOCONFIGFORFORM",
                    DataFields = layout.DataFields.AddTo("Programs"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("DoBulkAdd"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = items,
                    Reactions = layout.Reactions
                };
            }
        }

        /// <summary>
        /// Link to the contract summary view. ForLeadContractForm adds it to its toolbar, and
        /// ForLeadForm removes it.
        /// </summary>
        public ViewLinkConfiguration Preview
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadContractSummaryView),
                    Command = "PREVIEWLINEITEMS",
                    Label = LabelConfiguration.TextAndIcon("Preview", "tw-icon-quick-view")
                };
            }
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(ParameterMap =>
                {
                    // A missing ID throws rather than returning a validation message.
                    var LeadContractLineItemID = ParameterMap.GetValueOr<Guid?>("LeadContractLineItemID");
                    if (!LeadContractLineItemID.HasValue) throw new Exception("Unable to find Line Item Record");

                    var lineitem = LeadContractLineItem.App.GetFull(LeadContractLineItemID.Value);

                    var result = Common.Lib.Validation.ValidationResultCollection.Success;

                    //Check if they should be messing with this.
                    if (lineitem != null && lineitem.ParentSystemClassID == new LeadContract().GetSystemClassId())
                    {
                        // The parent counts as a contract only when ParentSystemClassID equals the
                        // system class id read from a new LeadContract instance. Line items under
                        // other parents skip the invoice checks.
                        var contract = LeadContract.App.Get(lineitem.ParentID);

                        //Contract has an invoice.  I Cannot allow this to change.
                        if (contract != null)
                        {
                            // A direct InvoiceID blocks the edit first. Otherwise, invoices owned
                            // by the contract's multi-part form instance are looked up, and any
                            // that are found are listed by number in the message.
                            if (contract.InvoiceID.HasValue)
                            {
                                result.AddResult("", "This Lead Contract Already has an invoice associated with it and cannot be changed");
                            }
                            else if (contract.MultiPartFormInstanceID.HasValue)
                            {
                                var existingInvoices = Invoice.App.GetByOwnerID(contract.MultiPartFormInstanceID.Value);
                                if (existingInvoices != null && existingInvoices.Count > 0)
                                {
                                    result.AddResult("", $"his Lead Contract Already has an invoice ({String.Join(",", existingInvoices.Select(x=>x.InvoiceNumber))}) associated with it and cannot be changed");
                                }
                            }
                        }
                    }

                    // When anything blocks the edit, the validation collection is returned in
                    // place of the record, so the caller gets the messages instead of the line
                    // item.
                    if (!result.WasSuccessful)
                    {
                        return result;
                    }

                    return lineitem;
                });
            }
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The edit form reuses the new-for-parent fields, data fields and reactions. This
            // overwrites what the base edit layout supplied.
            var newLayout = ChangeNewForParentForm(NewForParentForm);

            layout.DataFields = newLayout.DataFields;
            layout.Items = newLayout.Items;
            layout.Reactions = newLayout.Reactions;

            // The template picker is not offered when editing an existing line item.
            layout.Items.RemoveBy("LeadContractItemTypeTemplateID");
            // The modifiable fieldset, keyed on the primary key name, is appended after the copied
            // items.
            layout.Items.Add(GetModifiableFieldset("LeadContractLineItemID"));
            // Replaces the reactions copied above with AccountingReaction alone. On edit, neither
            // the template reaction nor the BehaviorType reaction runs.
            layout.Reactions = new List<ReactionConfiguration>() { AccountingReaction };

            return layout;
        }

        public ReactionConfiguration AccountingReaction
        {
            get
            {
                // Triggered by a change to LineItemType, both in the new-for-parent form and in
                // the edit form, to fill the accounting fields for a type chosen by hand.
                return new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration(nameof(LineItemType)),
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("LeadContractLineItemViewReactionMethodOne", (parameters) =>
                    {
                        // A value in LeadContractItemTypeTemplateID means a template supplied the
                        // accounting fields, so the reaction returns null and changes nothing.
                        Guid? LeadContractItemTypeTemplateID = parameters.GetValueOr<Guid?>("LeadContractItemTypeTemplateID");
                        if (LeadContractItemTypeTemplateID.HasValue)
                        {
                            //If this is a template, let things be.
                            return null;
                        }

                        var LineItemType = parameters.GetValueOr<string>("LineItemType");
                        // An accounting item already on the form is never overwritten. In that
                        // case the reaction returns null.
                        Guid? AccountingItemID = parameters.GetValueOr<Guid?>("AccountingItemID");

                        if (AccountingItemID.HasValue)
                        {
                            //if this already has an Accounting Item, let Things be.
                            return null;
                        }
                        else
                        {
                            //No Accounting Item has been specified, so let's find the appropriate
                            // Accounting Item based upon the Line Item Type.  Invoice Line Items
                            //do not carry a line item type, so we're only doing this for Contract 
                            //Line Items where it matters a lot more.
                            if (!String.IsNullOrEmpty(LineItemType))
                            {
                                //Find any accounting items that are flagged as default for this LineItemType
                                var item = AccountingItem.App
                                    .GetByInvoiceLineItemType(LineItemType)
                                    .Where(x => x.Default).FirstOrDefault();

                                // If no accounting item for this type is flagged Default, item is
                                // null and both accounting IDs in the result come back null. Next,
                                // the type is checked against the tuition section types.
                                var TuitionSectionTypesDictionary = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                                bool IsTuitionSectionType = false;
                                bool ExcludeFromTuitionSubtotal = false;
                                // Only tuition section types enable the exclude checkbox, and only
                                // the default-exclude types among them tick it. Example: a type in
                                // both dictionaries gives true and true, a tuition type not in the
                                // default list gives true and false, and any other type gives
                                // false and false.
                                if (TuitionSectionTypesDictionary.Select(x => x.Key).Contains(LineItemType))
                                {
                                    IsTuitionSectionType = true;

                                    var DefaultExcludeFromTuitionSubtotalTypesDictionary = LeadContractLineItemTypeBase.GetDefaultExcludeFromTuitionSubtotalTypes();

                                    if (DefaultExcludeFromTuitionSubtotalTypesDictionary.Select(x => x.Key).Contains(LineItemType))
                                        ExcludeFromTuitionSubtotal = true;
                                }

                                // The anonymous object's property names match the form fields
                                // whose values are replaced.
                                return new 
                                {
                                    AccountingItemID = item?.AccountingItemID,
                                    AccountingClassID = item?.DefaultAccountingClassID,
                                    ShowExcludeFromTuitionSubtotal = IsTuitionSectionType,
                                    ExcludeFromTuitionSubtotal = ExcludeFromTuitionSubtotal
                                };
                            }

                            // When LineItemType is empty, the incoming parameters are returned as
                            // they came, not null.
                            return parameters;

                        }
                    })
                };
            }
        }

        /// <summary>
        /// Header of the new form, showing the parent title and class. The template reaction lists
        /// it in TemplateRefreshes so it is redrawn after a template is applied.
        /// </summary>
        [TemplateField]
        public string NewFormHeaderTemplate
        {
            get
            {
                return @"<p>Parent: {{ParentTitle}} ({{ParentSystemClassTitle}})</p>";
            }
        }
        
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                // New records come from App.NewWithParentInfo, not from the plain New.
                return MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App), nameof(LeadContractLineItem.App.NewWithParentInfo));
            }
        }

        /// <summary>
        /// Mutates the layout it is given and returns that same object, so callers see the change
        /// in the instance they passed.
        /// </summary>
        public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout)
        {
            // Adds the form-only values that the fields and reactions below depend on, so they are
            // sent along with the form.
            layout.DataFields.Add("LeadContractItemTypeTemplateID");
            layout.DataFields.Add("ParentTitle");
            layout.DataFields.Add("ParentSystemClassTitle");
            layout.DataFields.Add("DollarAmountOrPercentageChoice");
            layout.DataFields.Add("ShowExcludeFromTuitionSubtotal");

            // SaveNewAndNew goes into the second toolbar slot, after whatever item the base form
            // puts first.
            layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("SaveNewAndNew"));

            // Focus starts on Title rather than on the template picker above it.
            layout.FocusPropertyName = nameof(LeadContractLineItem.Title);

            // The header template must stay first because both bulk forms drop index 0. Inside the
            // container, the accounting IDs are disabled while LineItemType is null. DollarAmount
            // and Percentage are each enabled only for their matching
            // DollarAmountOrPercentageChoice. The exclude checkbox is enabled only while
            // ShowExcludeFromTuitionSubtotal is true, and OptedIn is disabled while Optional is
            // false.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("NewFormHeaderTemplate"),
                FieldConfiguration.Auto(nameof(LeadContractItemTypeTemplateID)),
                FieldConfiguration.Auto(nameof(LeadContractLineItem.Title)),
                FieldConfiguration.RadioGroup(nameof(LeadContractLineItem.BehaviorType), "Choose", new RadioGroupConfiguration
                {
                    Items = (new LeadContractBehaviorTypesPickList()).GetItems(null)
                }),

                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(LeadContractLineItem.LineItemType)),

                    FieldConfiguration.Auto(nameof(LeadContractLineItem.AccountingItemID))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        Type = DataAwareChangeTypeEnum.DisableOn,
                        PropertyName = nameof(LeadContractLineItem.LineItemType),
                        Value = null
                    }),

                    FieldConfiguration.Auto(nameof(LeadContractLineItem.AccountingClassID))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        Type = DataAwareChangeTypeEnum.DisableOn,
                        PropertyName = nameof(LeadContractLineItem.LineItemType),
                        Value = null
                    }),

                    //Let the user decide.
                    FieldConfiguration.RadioGroup("DollarAmountOrPercentageChoice", "Which one?", new RadioGroupConfiguration
                    {
                        Items = (new LeadContractDollarOrPercentagePickList()).GetItems(null)
                    }),

                    FieldConfiguration.MoneyField(nameof(LeadContractLineItem.DollarAmount), "Dollar Amount", new MoneyFieldConfiguration
                    {
                    })
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "DollarAmountOrPercentageChoice",
                        Value = "Dollar Amount",
                        Type = DataAwareChangeTypeEnum.EnableOn
                    }),
                    FieldConfiguration.NumberField(nameof(LeadContractLineItem.Percentage), "Percentage", new NumberFieldConfiguration
                    {
                        AllowDecimals = true,
                        DecimalPrecision = 2,
                        AllowNegatives = false
                    })
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "DollarAmountOrPercentageChoice",
                        Value = "Percentage",
                        Type = DataAwareChangeTypeEnum.EnableOn
                    }),

                    FieldConfiguration.CheckBox(nameof(LeadContractLineItem.ExcludeFromTuitionSubtotal))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "ShowExcludeFromTuitionSubtotal",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.EnableOn
                    }),

                    FieldConfiguration.CheckBox(nameof(LeadContractLineItem.Optional)),

                    FieldConfiguration.CheckBox(nameof(LeadContractLineItem.OptedIn))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        Type = DataAwareChangeTypeEnum.DisableOn,
                        PropertyName = nameof(LeadContractLineItem.Optional),
                        Value = false
                    }),

                    FieldConfiguration.CheckBox(nameof(LeadContractLineItem.PerFamily)),

                    new FH(new FFH
                    {
                        FieldConfiguration.Auto(nameof(LeadContractLineItem.BeginDate)),
                        FieldConfiguration.Auto(nameof(LeadContractLineItem.EndDate))
                    }),

                    FieldConfiguration.Auto(nameof(LeadContractLineItem.ProgramID)),
                }),
            };

            // Three reactions are registered, each with its own trigger field: the template
            // picker, BehaviorType, and LineItemType through AccountingReaction.
            layout.Reactions = new List<ReactionConfiguration>
            {
                //Template Selected?
                new ReactionConfiguration
                {
                    // Picking a template copies its values into the form and redraws the header
                    // template.
                    Trigger = new ReactionTriggerConfiguration(nameof(LeadContractItemTypeTemplateID)),

                    TemplateRefreshes = new List<string> {nameof(NewFormHeaderTemplate)},

                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("TemplateChanged", (parameters) => 
                    {
                        // Clearing the picker, or choosing a template that cannot be loaded,
                        // returns null and leaves the fields as they are.
                        Guid? LeadContractItemTypeTemplateID = parameters.GetValueOr<Guid?>("LeadContractItemTypeTemplateID");
                        if (LeadContractItemTypeTemplateID.HasValue)
                        {
                            LeadContractLineItemTemplate template = 
                                LeadContractLineItemTemplate.App.Get(LeadContractItemTypeTemplateID.Value);

                            // The amount choice follows the template. A template with DollarAmount
                            // 25 sets "Dollar Amount", and one with a null DollarAmount and
                            // Percentage 5 sets "Percentage". LeadContractItemTypeTemplateID stays
                            // set, so AccountingReaction then leaves the copied accounting values
                            // alone.
                            if (template != null)
                            {
                                //Fill all the fields
                                return new
                                {
                                    Title = template.Title,
                                    DollarAmount = template.DollarAmount,
                                    Percentage = template.Percentage,
                                    LineItemType = template.LineItemType,
                                    BehaviorType = template.BehaviorType,
                                    Optional = template.Optional,
                                    OptedIn = template.OptedIn,
                                    
                                    AllowDiscount = template.AllowDiscount,
                                    AccountingClassID = template.AccountingClassID,
                                    AccountingItemID = template.AccountingItemID,
                                    ExcludeFromTuitionSubtotal = template.ExcludeFromTuitionSubtotal,

                                    //For boosting some data.
                                    DollarAmountOrPercentageChoice = (template.DollarAmount.HasValue ? "Dollar Amount" : "Percentage")
                                };
                            }
                        }

                        return null;
                    })
                },

                //Behavior Change?
                new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration(nameof(LeadContractLineItem.BehaviorType)),

                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("BehaviorTypeChanges", (parameters) => 
                    {
                        // A changed BehaviorType keeps LineItemType only when both values are set
                        // and LineItemCanDoBehavior accepts the pair. In that case the empty
                        // object changes nothing.
                        var currentLineItemType = parameters.GetValueOr<string>("LineItemType");
                        var currentBehaviorType = parameters.GetValueOr<string>("BehaviorType");

                        if (!String.IsNullOrEmpty(currentLineItemType) && !String.IsNullOrEmpty(currentBehaviorType))
                        {
                            if (LeadContractLineItemTypeBase.LineItemCanDoBehavior(currentLineItemType, currentBehaviorType))
                            {
                                //EveryThing is cool.
                                return new { };
                            }
                        }

                        // In every other case, including when either value is still empty,
                        // LineItemType is cleared and the exclude checkbox is disabled. The
                        // LineItemType picklist is also filtered by BehaviorType through its
                        // DynamicPropertyName.
                        return new
                        {
                            LineItemType = "", //Deselect the line item type.  That thing isn't working out.
                            ShowExcludeFromTuitionSubtotal = false
                        };

                    })
                },
                AccountingReaction
            };

            return layout;
        }

        public StateConfiguration ChangeForParent(StateConfiguration state)
        {
            // Replaces the state's method so the parent grid loads one contract's sorted line
            // items, together with flags that say whether they may still be changed.
            state.Method = MethodConfiguration.LambdaMethod(p =>
            {
                // ParentID defaults to Guid.Empty. IsComplete comes from the caller's parameters,
                // not from the contract record.
                Guid ParentID = p.GetValueOr<Guid>("ParentID", Guid.Empty);
                var contract = LeadContract.App.GetFull(ParentID);
                bool contract_has_invoice = false;
                bool contract_is_official = false;
                bool contract_is_complete = p.GetValueOr<bool>("IsComplete", false);
                string no_entry_message = "";

                // Line items are read even when no contract matches ParentID. The invoice and
                // official flags then stay false and the message stays empty, while the lock flag
                // still follows IsComplete.
                var lineitems = LeadContractLineItem.App.ForParentSorted(ParentID);

                if (contract != null)
                {
                    // A contract counts as official only when its multi-part form instance has a
                    // non-empty Signature and an official document copy exists for that instance.
                    var mpfinstance = contract.MultiPartFormInstanceID.HasValue ? MultiPartFormInstance.App.Get(contract.MultiPartFormInstanceID.Value) : null;
                    var signed = mpfinstance != null ? !String.IsNullOrEmpty(mpfinstance.Signature) : false;

                    if (signed && mpfinstance != null)
                    {
                        if (Document.App.CheckIfOfficialCopyExistsByMPFInstanceID(contract.MultiPartFormInstanceID.Value))
                            contract_is_official = true;
                    }

                    // The tuition invoice flag counts only while the EnableTuitionManagement
                    // client setting is on, while HasInvoice always counts. Example: setting off,
                    // TuitionHasInvoice true and HasInvoice false gives false.
                    contract_has_invoice = ((ClientSettingBase<bool, ClientSettings.EnableTuitionManagement>.GetValue() && contract.TuitionHasInvoice.GetValueOrDefault())
                        || contract.HasInvoice.GetValueOrDefault());

                    Invoice.Full i = null;
                    string more = "";
                    string more2 = "";

                    if (contract_has_invoice)
                    {
                        // The invoice for the message is found by InvoiceID first, then as the
                        // first invoice owned by the form instance. If neither finds one, the lock
                        // still applies but the message carries no invoice details.
                        if (contract.InvoiceID != null)
                            i = Invoice.App.GetFull(contract.InvoiceID.Value);

                        if (i == null)
                        {
                            if (contract.MultiPartFormInstanceID != null)
                            {
                                i = Invoice.App.SearchWithOwner(contract.MultiPartFormInstanceID.Value).PagedData.FirstOrDefault();
                            }
                        }

                        if (i != null)
                            more += $"<br /><br /><em>Contract has an invoice:</em><br />Invoice #: {i.InvoiceNumber}, Amount: {i.Amount.ToMoneyString()}{(i.HasPayments ? ", Payments have already been made." : "")}.<br />To adjust line items, you'll need to delete this invoice (contact support@vendor.example).";
                    }
                    
                    if (contract_is_official && mpfinstance != null)
                    {
                        // The count in the message is the number of join rows with
                        // IsSignedOrVerified, worded as "1 person has" or "N people have".
                        var joinpeoplemanual = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(mpfinstance.MultiPartFormInstanceID);
                        var MPFIJPsNeedManualSigningCount = joinpeoplemanual.Where(x => x.IsSignedOrVerified).Count();

                        more2 += $"<br /><br /><em>Contract has been filled out:</em><br />The responsible person has already completed the contract.{(MPFIJPsNeedManualSigningCount > 0 ? $" Additionally, {MPFIJPsNeedManualSigningCount} {(MPFIJPsNeedManualSigningCount == 1 ? "person has" : "people have")} already signed it." : "")}<br />To adjust line items, you must remove and re-add any signatories that have already signed; contract must be re-signed.";
                    }

                    // The completion note is added only when the contract is complete but not
                    // official, so the official note and the completion note never both appear.
                    if (!contract_is_official && contract_is_complete)
                    {
                        more2 += $"<br /><br /><em>Contract has been completed:</em><br />The contract has been compeleted and signed by all required signatories.<br />To adjust line items, you must reset the contract.";
                    }

                    // One warning wraps all the notes, and it is empty when nothing blocks
                    // changes. Example: invoiced and complete but not official gives the heading,
                    // the invoice note and the completion note.
                    no_entry_message = (contract_has_invoice || contract_is_official || contract_is_complete) ? $"<p class='tw-warning-message-wrapper' style='width: 100%; text-align: left'><strong>Important: Line items cannot be adjusted</strong>{more}{more2}</p>" : "";

                    // The flags are copied onto every row because the data-aware toolbar and
                    // message field in ChangeForParentForm read them from the data.
                    lineitems.ForEach(x => x.ContractHasInvoice = contract_has_invoice);
                    lineitems.ForEach(x => x.ContractIsOfficial = contract_is_official);
                    lineitems.ForEach(x => x.ContractHasInvoiceOrIsOfficial = contract_has_invoice || contract_is_official || contract_is_complete);
                    lineitems.ForEach(x => x.NoEntryMessage = no_entry_message);
                }                    

                // With no rows there is nothing to carry the flags, so a single flag object is
                // returned in place of the list, keeping the lock state available to the form.
                if (lineitems.Count() == 0)
                {
                    return new
                    {
                        ContractHasInvoice = contract_has_invoice,
                        ContractIsOfficial = contract_is_official,
                        ContractHasInvoiceOrIsOfficial = contract_has_invoice || contract_is_official || contract_is_complete,
                        NoEntryMessage = no_entry_message
                    };
                }

                return lineitems;
            });

            return state;
        }

        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            // Adds the computed titles and the lock flags set by ChangeForParent to the data
            // fields, so the grid and the data-aware controls receive them.
            layout.DataFields.Add(nameof(Description));
            layout.DataFields.Add(nameof(LineItemTypeTitleForView));
            layout.DataFields.Add(nameof(AccountingItemTitle));
            layout.DataFields.Add(nameof(AccountingClassTitle));
            layout.DataFields.Add("ContractHasInvoice");
            layout.DataFields.Add("ContractIsOfficial");
            layout.DataFields.Add("ContractHasInvoiceOrIsOfficial");
            layout.DataFields.Add("NoEntryMessage");

            layout.TopToolbar.RemoveBy("EditLeadContractLineItem");

            // The toolbar is rebuilt from an empty list, so any buttons from ForParentForm are
            // dropped here.
            layout.TopToolbar = new List<ToolbarItemConfiguration>();
            
            // New, Edit and Delete are enabled only while ContractHasInvoiceOrIsOfficial is false.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("NewForParent").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ContractHasInvoiceOrIsOfficial", Value = false, Type = DataAwareChangeTypeEnum.EnableOn }));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Edit").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ContractHasInvoiceOrIsOfficial", Value = false, Type = DataAwareChangeTypeEnum.EnableOn }));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DeleteForParent").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ContractHasInvoiceOrIsOfficial", Value = false, Type = DataAwareChangeTypeEnum.EnableOn }));
            
            // The warning field goes first and is enabled only when the lock flag is true. Its
            // text is the NoEntryMessage HTML.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("{{NoEntryMessage}}").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ContractHasInvoiceOrIsOfficial", Value = true, Type = DataAwareChangeTypeEnum.EnableOn }));

            // Only the first grid is changed, and with no grid the column and menu changes are
            // skipped.
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GC.Simple(nameof(LeadContractLineItem.Title), 150),
                        GC.Simple(nameof(Description), 200),
                        GC.Simple(nameof(AccountingItemTitle), 100),
                        GC.Simple(nameof(AccountingClassTitle), 100),
                    };
                // Double-click opens the plain Edit, and the context menu is removed entirely.
                grid.DoubleClickPropertyName = "Edit";
                //No Grid Level Run Report on LeadContractLineItem
                grid.ContextMenu = null;
            }

            return layout;
        }

        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        [DataField]
        public Type EditorViewType
        {
            get
            {
                // Chooses the editor view for the row's parent class through TraitHelper, and
                // EditParentDynamic reads the view to open from here. The setter discards any
                // value.
                int? ParentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");

                return TraitHelper.GetEditorViewType(ParentSystemClassID);
            }
            set
            { }
        }

        [DataField]
        public string EditParentCommand
        {
            get
            {
                // Fixed command that EditParentDynamic sends to the parent's editor view.
                return "EDIT";
            }
        }

        /// <summary>
        /// This returns the name of the parent type's first primary key. EditParentDynamic uses it
        /// to pass ParentID under that name. The result is null when the class id is missing, the
        /// type is unknown, the instance is not an IGalsanexLinqObject, or it has no key names.
        /// Activator.CreateInstance needs a public parameterless constructor and throws without
        /// one.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                int? ParentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");

                if (ParentSystemClassID.HasValue)
                {
                    //Get the type for the parent system class
                    Type ParentType = SystemClass.App.GetType(ParentSystemClassID.Value);

                    if (ParentType != null)
                    {
                        if (Activator.CreateInstance(ParentType) is IGalsanexLinqObject o)
                        {
                            var _PKNames = o.PrimaryKeyNames;

                            if (_PKNames.Length > 0)
                                return _PKNames[0];
                        }
                    }
                }

                return null;
            }
            set
            { }
        }

        //Properties for an extensible controller, some of these are overridden.
        [PK]
        [NewValue((NewValue.SpecialValue)(-666666))]
        [IsRequired]
        [NiceName("Lead Contract Line Item")]
        [Sortable]
        [DataField, DoNotEncode]
        [Hidden]
        [Disabled]
        //Primary Key Property
        public virtual Guid LeadContractLineItemID { get; set; }

        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField, DoNotEncode]
        //Foreign Key Property
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Integer class id of the parent. Its FK attribute pairs SystemClass.Title with
        /// ParentSystemClassTitle for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Dynamic)]
        [FK(typeof(SystemClass), nameof(SystemClass.Title), nameof(LeadContractLineItemView.ParentSystemClassTitle), "Type of Parent")]
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField, DoNotEncode]
        //Foreign Key Property
        public virtual int ParentSystemClassID { get; set; }

        [IsRequired]
        [NiceName(nameof(LeadContractLineItemView.Title))]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [IsRequired]
        [NiceName("Behavior Type")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string BehaviorType { get; set; }

        [IsRequired]
        [NiceName(nameof(LeadContractLineItemView.Optional))]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public virtual bool Optional { get; set; }

        [IsRequired]
        [NiceName("Allow Discount")]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public virtual bool AllowDiscount { get; set; }

        [NiceName("Dollar Amount")]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual decimal? DollarAmount { get; set; }

        [NiceName(nameof(LeadContractLineItemView.Percentage))]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual decimal? Percentage { get; set; }

        /// <summary>
        /// Its picklist is filtered by the current BehaviorType, and AccountingItemID's picklist is
        /// in turn filtered by this value.
        /// </summary>
        [IsRequired]
        [NiceName("Line Item Type")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(LeadContractLineItemTypesPickList), DynamicPropertyName = nameof(BehaviorType), Mode = PicklistMode.Dynamic)]
        public virtual string LineItemType { get; set; }

        /// <summary>
        /// Required on save. AccountingReaction fills it from the type's default accounting item
        /// when the form has none.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItem.AccountingItemPickList), DynamicPropertyName = nameof(LineItemType), Mode = PicklistMode.Dynamic)]
        [FK(typeof(AccountingItem), nameof(AccountingItem.Title), nameof(AccountingItemTitle), "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField, DoNotEncode]
        //Foreign Key Property
        public virtual Guid AccountingItemID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Item")]
        public string AccountingItemTitle { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.Dynamic)]
        [FK(typeof(AccountingClass), nameof(AccountingClass.Title), nameof(AccountingClassTitle), "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField, DoNotEncode]
        //Foreign Key Property
        public virtual Guid? AccountingClassID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Class")]
        public string AccountingClassTitle { get; set; }

        [NiceName("Opted In")]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay]
        [NewValue(true)]
        public virtual bool OptedIn { get; set; }

        [IsRequired]
        [NiceName(nameof(LeadContractLineItemView.Created))]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName(nameof(LeadContractLineItemView.Modified))]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(-666665))]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        [IsRequired]
        [NiceName("Exclude From Tuition Subtotal")]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public virtual bool ExcludeFromTuitionSubtotal { get; set; }

        /// <summary>
        /// Dates are kept as strings of up to 50 characters and marked ManagedDate.
        /// </summary>
        [NiceName("Begin Date")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate()]
        public virtual string BeginDate { get; set; }

        [NiceName("End Date")]
        [Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate()]
        public virtual string EndDate { get; set; }

        [IsRequired]
        [NiceName("Per Family")]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public virtual bool PerFamily { get; set; }

        #region Trait View Integration

        public StateConfiguration ChangeForLeadContractLineItem(StateConfiguration state)
        {
            // Sets the operating types to LeadContractLineItem followed by each type TraitHelper
            // reports as operating on it. A null result leaves only LeadContractLineItem.
            List<Type> ViewType, ConfigurationType;

            ViewType = new List<Type> { typeof(LeadContractLineItem) };

            //Let's find some traits to stick in!
            ConfigurationType = TraitHelper.GetOperatingOnTypesFor<LeadContractLineItem>();

            if (ConfigurationType != null)
            {
                foreach (var type in ConfigurationType)
                    ViewType.AddTo(type);
            }

            state.OperatingOnTypes = ViewType;

            return state;
        }

        public LayoutConfiguration ChangeForLeadContractLineItemForm(LayoutConfiguration layout)
        {
            //Add a "Parent Finder" button since this is our parent type
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));

            //Remove the Top Toolbar "New" Button, since that action isn't valid for this parent finder.
            layout.TopToolbar.RemoveBy("New");

            //Change the Edit Button out for a different one.
            layout.TopToolbar.ChangePropertyName("EditForLeadContractLineItemForm", "EditParentDynamic");

            return layout;
        }

        /// <summary>
        /// Standard New State Configuration that's part of every class
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                // The view to open is read from the ViewName property rather than fixed here. Its
                // return action calls SaveParentFinderNew with every parameter ("*").
                return new ViewLinkConfiguration
                {
                    Command = "NEW",

                    GetViewNameFromPropertyName = "ViewName",

                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),

                    Launch = LaunchConfiguration.Window
                        .WithReturnAction(new ReturnActionConfiguration
                        {
                            ActionPropertyName = nameof(SaveParentFinderNew),
                            ReturnParameters = new List<string> { "*" }
                        }),
                };
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(ParameterMap =>
                    {
                        // The class id is accepted under either spelling. If it or PrimaryKeyID is
                        // missing, the action reports success and saves nothing.
                        int? SystemClassID = ParameterMap.GetValueOr<int?>("SystemClassID") ?? ParameterMap.GetValueOr<int?>("SystemClassId");
                        Guid? PrimaryKeyID = ParameterMap.GetValueOr<Guid?>("PrimaryKeyID");

                        if (!SystemClassID.HasValue) return Common.Lib.Validation.ValidationResult.Successful;
                        if (!PrimaryKeyID.HasValue) return Common.Lib.Validation.ValidationResult.Successful;

                        //Create the parental relationship on the Join Type
                        LeadContractLineItem l = LeadContractLineItem.App.New(ParameterMap);

                        // The PrimaryKeyID returned by the window becomes the new line item's
                        // ParentID.
                        l.ParentID = PrimaryKeyID.Value;
                        l.ParentSystemClassID = SystemClassID.Value;

                        return LeadContractLineItem.App.Update(l);
                    })
                };
            }
        }

        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                // Passes the selected line item's ID to the finder window as ParentID.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("LeadContractLineItemID", "ParentID")
                };
            }
        }

        /// <summary>
        /// ForParent is responsible for loading the Contextual Grid for display
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                // Reuses the base Grid state and points it at App.GetByParentID with the
                // FORPARENTFORM layout.
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App), nameof(LeadContractLineItem.App.GetByParentID));
                return state;
            }
        }

        /// <summary>
        /// ForParentForm is responsible for laying out the User Interface for the Contextual Grid
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                // Starts from the base grid form and removes the parent columns and data fields,
                // since every row shares the same parent.
                LayoutConfiguration config = GridForm;

                config.LayoutCommand = "FORPARENTFORM";

                //Special changes to the Grid Command
                config.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // The context menu gets EditLeadContractLineItem after Edit first, and only
                    // then is Edit retitled. The match is on PropertyName, which the retitle
                    // leaves as "Edit".
                    GridConfiguration grid = a as GridConfiguration;

                    grid.ColumnSetup.RemoveBy(nameof(ParentID));
                    grid.ColumnSetup.RemoveBy(nameof(ParentTitle));
                    grid.ColumnSetup.RemoveBy(nameof(ParentSystemClassTitle));

                    //Override the DoubleClick 
                    grid.DoubleClickPropertyName = nameof(EditLeadContractLineItem);

                    //In Context, we'd like the Edit Relationship Operation to be front and center
                    //"Edit" is in the Context Menu Grid already, so we'll insert this
                    //"Edit Relationship" configuration after it since we have the screen real estate.
                    grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = nameof(EditLeadContractLineItem),
                        Title = "Edit Lead Contract Line Item"
                    });

                    //Change the title of Edit to reflect that we're now editing the Parental Relationship.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Lead Contract Line Item";
                        return x;
                    });

                    return grid;
                });

                AdjustGridSort(config);

                //Special changes to the Data Fields
                var dataFields = config.DataFields;

                dataFields.Remove(nameof(ParentID));
                dataFields.Remove(nameof(ParentTitle));
                dataFields.Remove(nameof(ParentSystemClassTitle));

                //Add "Edit Item"
                config.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditLeadContractLineItem"));

                //Our parent button is "Edit Relationship To Item" in this case, so change it from Edit to EditForParent
                config.TopToolbar.ChangePropertyName($"Edit", $"EditForParent");
                //And Delete from DeleteForParent
                config.TopToolbar.ChangePropertyName($"Delete", $"DeleteForParent");

                //We may also want to "Create a New Line Item for this parent"
                config.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                //We removed EditParentDynamic in this relationship because we have to have a parent.
                config.TopToolbar.RemoveBy("EditParentDynamic");

                // The toolbar steps above depend on their order. EditLeadContractLineItem is
                // inserted before "Edit" while that name still exists, and only then are Edit and
                // Delete renamed to EditForParent and DeleteForParent. CleanupToolbarList then
                // runs on the final list.
                config.Label = LabelConfiguration.TextOnly("Lead Contract Line Items");
                config.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(config.TopToolbar);
                // BottomToolbar may be null, hence the conditional call.
                config.BottomToolbar?.RemoveBy("Tree");

                return config;
            }
        }

        public virtual StateConfiguration NewForParent
        {
            get
            {
                // Takes the base New state and gives it its own command names and an icon-only
                // label.
                var state = New;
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
                // Removes the parent fields and wraps the primary key field in a labelled
                // fieldset, which also receives focus.
                LayoutConfiguration config = NewForm;

                config.LayoutCommand = "NEWFORPARENTFORM";

                //The first thing we'll do is remove the ParentID, and ParentSystemClassID
                config.Items.RemoveBy(nameof(ParentID));
                config.Items.RemoveBy(nameof(ParentSystemClassID));

                //Replace the line item property with the more explicit Find/Add Control
                config.Items.ReplaceBy(x => x.PropertyName == nameof(LeadContractLineItemID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead Contract Line Item or create a new one..."),
                        Layout = FieldSetLayout.TopToBottom,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(LeadContractLineItemID)).WithSize(SizeConfiguration.Anchor95),
                        }
                    });

                config.FocusPropertyName = nameof(LeadContractLineItemID);

                return config;
            }
        }

        public virtual StateConfiguration EditForParent
        {
            get
            {
                // Base Edit state with its own commands and the edit-relation icon. ForParentForm
                // renames the toolbar's Edit to this action.
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                // Parentage cannot change on edit. MarkFirstFocusField then picks focus from the
                // remaining items.
                LayoutConfiguration config = EditForm;

                config.LayoutCommand = "EDITFORPARENTFORM";

                //In edit mode, we shouldn't be able to change the parentage.
                config.Items.RemoveBy(nameof(ParentID));
                config.Items.RemoveBy(nameof(ParentSystemClassID));

                MarkFirstFocusField(config.Items);

                return config;
            }
        }

        /// <summary>
        /// This icon changes in the context of "Edit Relationship" in the Contextual Grid.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        public virtual ViewLinkConfiguration EditLeadContractLineItem
        {
            get
            {

                // Opens this same view (T) with EDIT in a window, and only when a row is selected.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(T),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Lead Contract Line Item", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        public virtual ViewLinkConfiguration NewLeadContractLineItem
        {
            get
            {

                // IgnoreParameters "*" drops every incoming parameter, so the new record does not
                // pick up the current context.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(T),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New LeadContractLineItem", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>()
                {
                    "*"
                }
                };
            }
        }

        public ActionConfiguration DeleteForParent
        {
            get
            {
                // Base Delete action with its own command and no label text, leaving only the
                // icon.
                var action = Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;
                return action;
            }
        }
        #endregion Trait View Integration

        #region Overriden Properties
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns of width 0 are present in the row data without taking visible space.
                // EditorViewType, MapParentIDToOnEdit and EditParentCommand are among them so
                // EditParentDynamic can read them for each row.
                FastColumnList g = new FastColumnList();
                g.Add(nameof(Title), 240);
                g.Add(nameof(LeadContractLineItemID), 0);
                g.Add(nameof(ParentID), 0);
                g.Add(nameof(ParentTitle), 200);
                g.Add(nameof(EditorViewType), 0);
                g.Add(nameof(MapParentIDToOnEdit), 0);
                g.Add(nameof(EditParentCommand), 0);
                g.Add(nameof(ParentSystemClassID), 0);
                g.Add(nameof(ParentSystemClassTitle), 100);
                g.Add(nameof(BehaviorType), 120);
                g.Add(nameof(Optional), 72);
                g.Add(nameof(AllowDiscount), 117);
                g.Add(nameof(DollarAmount), 120);
                g.Add(nameof(Percentage), 120);
                g.Add(nameof(LineItemType), 120);
                g.Add(nameof(AccountingItemID), 120);
                g.Add(nameof(AccountingClassID), 120);
                g.Add(nameof(OptedIn), 63);
                g.Add(nameof(ExcludeFromTuitionSubtotal), 234);
                g.Add(nameof(BeginDate), 120);
                g.Add(nameof(EndDate), 120);
                g.Add(nameof(PerFamily), 81);

                return g;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Lead Contract Line Items";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = nameof(Title),
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Removes New from the base grid toolbar, then runs Cleanup on the result.
            var v = base.GridTopToolbar();
            v.RemoveBy("New").Cleanup();

            return v;
        }

        /// <summary>
        /// EditParentDynamic will, after the fact and in context, load the parent 
        /// view that owns the line item in an edit view.  It's a bit of a shortcut.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                // Builds on base.Edit rather than this class's overrides. The view comes from
                // EditorViewType and the command from EditParentCommand (EDIT). Example: for a
                // parent whose first key is LeadContractID, the row's ParentID is sent as
                // LeadContractID.
                var state = base.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = nameof(EditorViewType);
                state.GetViewNameParameterMap = new ParameterMap(nameof(LeadContractLineItemView.ParentID), nameof(MapParentIDToOnEdit));
                state.GetCommandFromPropertyName = nameof(EditParentCommand);
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// The Edit Form Title heading in the form.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Lead Contract Line Item: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields 
        { 
            get 
            {
                List<LayoutFieldConfiguration> fields;

                // OverrideNewFormItems replaces the adjusted NewFormFields when it is set. Either
                // way, the parent fields are removed and the modifiable fieldset is appended.
                fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                fields.RemoveBy(nameof(ParentID));
                fields.RemoveBy(nameof(ParentSystemClassID));

                fields.Add(GetModifiableFieldset("LeadContractLineItemID"));

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields 
        {
            get
            {
                // Starts from NewFormAdditionalDataFields and appends the audit, parent and title
                // fields, each only when it is absent, so no name is listed twice.
                string[] baseAdditionalFields = NewFormAdditionalDataFields;

                var additionalFields = baseAdditionalFields.ToList();

                if (!additionalFields.Contains(nameof(Created)))
                    additionalFields.Add(nameof(Created));

                if (!additionalFields.Contains(nameof(CreatedBy)))
                    additionalFields.Add(nameof(CreatedBy));

                if (!additionalFields.Contains(nameof(Modified)))
                    additionalFields.Add(nameof(Modified));

                if (!additionalFields.Contains(nameof(ModifiedBy)))
                    additionalFields.Add(nameof(ModifiedBy));

                if (!additionalFields.Contains(nameof(ParentID)))
                    additionalFields.Add(nameof(ParentID));

                if (!additionalFields.Contains(nameof(ParentSystemClassID)))
                    additionalFields.Add(nameof(ParentSystemClassID));

                if (!additionalFields.Contains(nameof(ParentTitle)))
                    additionalFields.Add(nameof(ParentTitle));

                if (!additionalFields.Contains(nameof(ParentSystemClassTitle)))
                    additionalFields.Add(nameof(ParentSystemClassTitle));

                if (!additionalFields.Contains(nameof(AccountingItemTitle)))
                    additionalFields.Add(nameof(AccountingItemTitle));

                if (!additionalFields.Contains(nameof(AccountingClassTitle)))
                    additionalFields.Add(nameof(AccountingClassTitle));

                baseAdditionalFields = additionalFields.ToArray();
                return baseAdditionalFields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Lead Contract Line Item";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // ParentID and ParentSystemClassID lead the list. The for-parent and edit layouts
                // remove them by name.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(ParentID)),
                    FieldConfiguration.Auto(nameof(ParentSystemClassID)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(BehaviorType)),
                    FieldConfiguration.Auto(nameof(Optional)),
                    FieldConfiguration.Auto(nameof(AllowDiscount)),
                    FieldConfiguration.Auto(nameof(DollarAmount)),
                    FieldConfiguration.Auto(nameof(Percentage)),
                    FieldConfiguration.Auto(nameof(LineItemType)),
                    FieldConfiguration.Auto(nameof(AccountingItemID)),
                    FieldConfiguration.Auto(nameof(AccountingClassID)),
                    FieldConfiguration.Auto(nameof(OptedIn)),
                    FieldConfiguration.Auto(nameof(ExcludeFromTuitionSubtotal)),
                    FieldConfiguration.Auto(nameof(BeginDate)),
                    FieldConfiguration.Auto(nameof(EndDate)),
                    FieldConfiguration.Auto(nameof(PerFamily))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields 
        {
            get
            {
                // Only the primary key is added here, and EditFormAdditionalDataFields extends
                // this list.
                return new string[] { nameof(LeadContractLineItemID) };
            }
        }
        #endregion Overriden Properties

        #region Related Classes
        /// <summary>
        /// ParentFinderView is our link to the ParentController functionality.
        /// </summary>
        public class ParentFinderView : ParentFinderView<LeadContractLineItem, LeadContractLineItem>
        {
            public override Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // Builds the record from the finder's parameters, then overwrites its parent with
                // the one picked. A missing PrimaryKeyID leaves the ID as Guid.Empty.
                LeadContractLineItem l = LeadContractLineItem.App.New(Parameters);

                l.ParentID = ParentID;
                l.ParentSystemClassID = ParentSystemClassID;

                //Determine if this is a NEW or UPDATE of Join Information
                l.LeadContractLineItemID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                return LeadContractLineItem.App.Update(l);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    //List of Operating For Types
                    return new List<Type>
                    {
                        typeof(LeadContractLineItem)
                    };
                }
            }
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        // Tells the pick-list creation base that new items are
                        // LeadContractLineItem records.
                        return typeof(LeadContractLineItem);
                    }
                }
            }
        }

        /// <summary>
        /// NiceView used by Autocomplete controls within the system
        /// These lightweight versions of the View Classes save on web 
        /// throughput that might otherwise be wasted on unused properties
        /// and values.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<LeadContractLineItem, LeadContractLineItem.Full, LeadContractLineItem.App, tw_LeadContractLineItem, Guid, LeadContractLineItem, LeadContractLineItem.Composite, Guid, NiceView>
        {
			//Properties for an extensible controller, some of these are overridden.
			[NiceName("Accounting Class")]
            [Sortable]
            [DataField, DoNotEncode]
            [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.Dynamic)]
            [FK(typeof(AccountingClass), nameof(AccountingClass.Title), nameof(AccountingClassTitle), "Accounting Class")]
            public virtual System.Guid? AccountingClassID { get; set; }

            [NiceName("Opted In")]
            [Sortable]
            [DataField, DoNotEncode]
            [BoolDisplay]
            [NewValue(true)]
            public virtual bool OptedIn { get; set; }

            [IsRequired]
            [NiceName(nameof(NiceView.Created))]
            [Sortable]
            [DataField, DoNotEncode]
            [Disabled()]
            [NewValue((global::Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField, DoNotEncode]
            [Disabled()]
            public virtual System.Guid? CreatedBy { get; set; }

            [IsRequired]
            [NiceName(nameof(NiceView.Modified))]
            [Sortable]
            [DataField, DoNotEncode]
            [Disabled()]
            [NewValue((global::Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField, DoNotEncode]
            [Disabled()]
            public virtual System.Guid? ModifiedBy { get; set; }

            [IsRequired]
            [NiceName("Exclude From Tuition Subtotal")]
            [Sortable]
            [DataField, DoNotEncode]
            [BoolDisplay]
            [NewValue(false)]
            public virtual bool ExcludeFromTuitionSubtotal { get; set; }

            [NiceName("Begin Date")]
            [Sortable]
            [DataField, DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate()]
            public virtual string BeginDate { get; set; }

            [NiceName("End Date")]
            [Sortable]
            [DataField, DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate()]
            public virtual string EndDate { get; set; }

            [IsRequired]
            [NiceName("Per Family")]
            [Sortable]
            [DataField, DoNotEncode]
            [BoolDisplay]
            [NewValue(false)]
            public virtual bool PerFamily { get; set; }

            [PK]
            [NewValue((NewValue.SpecialValue)(-666666))]
            [IsRequired]
            [NiceName("Lead Contract Line Item")]
            [Sortable]
            [DataField, DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual System.Guid LeadContractLineItemID { get; set; }


            [IsRequired]
			[NiceName(nameof(NiceView.Title))]
            [Sortable]
            [DataField, DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
			public virtual System.String Title {get;set;}

            [IsRequired]
            [NiceName("Behavior Type")]
            [Sortable]
            [DataField, DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string BehaviorType {get;set;}

            [IsRequired]
            [NiceName(nameof(NiceView.Optional))]
            [Sortable]
            [DataField, DoNotEncode]
            [BoolDisplay()]
            [NewValue(false)]
            public virtual bool Optional {get;set;}

            [IsRequired]
            [NiceName("Allow Discount")]
            [Sortable]
            [DataField, DoNotEncode]
            [BoolDisplay()]
            [NewValue(false)]
            public virtual bool AllowDiscount {get;set;}

            [NiceName("Dollar Amount")]
            [Sortable]
            [DataField, DoNotEncode]
            public virtual System.Decimal? DollarAmount {get;set;}

            [NiceName(nameof(NiceView.Percentage))]
            [Sortable]
            [DataField, DoNotEncode]
            public virtual System.Decimal? Percentage {get;set;}

            [IsRequired]
            [NiceName("Line Item Type")]
            [Sortable]
            [DataField, DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [PicklistField(PicklistName = typeof(LeadContractLineItemTypesPickList),DynamicPropertyName = nameof(BehaviorType), Mode = PicklistMode.Dynamic)]
            public virtual System.String LineItemType {get;set;}

            [IsRequired]
			[NiceName("Accounting Item")]
            [Sortable]
            [DataField, DoNotEncode]
            [PicklistField(PicklistName = typeof(AccountingItem.AccountingItemPickList), DynamicPropertyName = nameof(LineItemType), Mode = PicklistMode.Dynamic)]
            [FK(typeof(AccountingItem), nameof(AccountingItem.Title), nameof(AccountingItemTitle), "Accounting Item")]
            public virtual System.Guid AccountingItemID {get;set;}

            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }


            /// <summary>
            /// These plain properties mirror names used by the main view's forms and by
            /// ChangeForParent: the form-only flags, Programs, the two lead lists and the contract
            /// lock flags.
            /// </summary>
            public bool ShowExcludeFromTuitionSubtotal { get; set; }
            public System.Guid? LeadEnrollmentConfigurationID { get; set; }
            public String DollarAmountOrPercentageChoice { get; set; }
            public string LineItemTypeTitle { get; set; }
            public string LineItemTypeFullTitle { get; set; }
            public string AmountDisplay { get; set; }
            public decimal Total { get; set; }
            public string AccountingItemTitle { get; set; }
            public string AccountingClassTitle { get; set; }
            public bool IsComplete { get; set; }
            public Guid? FamilyID { get; set; }
            public System.Guid? SuperTermID { get; set; }
            public bool PerFamilyPaid { get; set; }
            public decimal PerFamilyAmountInvoiced { get; set; }
            public Guid? PerFamilyInvoiceID { get; set; }
            public bool ContractHasInvoice { get; set; }
            public bool ContractIsOfficial { get; set; }
            public bool ContractHasInvoiceOrIsOfficial { get; set; }
            /// <summary>
            /// DoNotEncode keeps the warning's HTML as markup, matching the main view's
            /// NoEntryMessage.
            /// </summary>
            [DoNotEncode]
            public string NoEntryMessage { get; set; }

            public List<Program.Full> Programs { get; set; }

            public List<Lead.Full> WillBeAddedTo { get; set; }

            public List<Lead.Full> WontBeAddedTo { get; set; }

            public override StateConfiguration Grid
            {
                get
                {
                    // Adds LeadContractLineItem to the base grid's operating types.
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(LeadContractLineItem));
                    return state;
                }
            }
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // OverrideGridMethodConfiguration wins when it is set. Otherwise, reflection
                    // picks the SearchComposites overload that takes a Guid and a QueryModifier,
                    // and Type.GetMethod returns null if no such overload exists.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(LeadContractLineItem.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }
            public override Type MainViewType
            {
                get
                {
                    // This and the fixed overrides below return constants, and their setters
                    // discard any assignment.
                    return typeof(LeadContractLineItemView);
                }
                set
                { }
            }
            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(LeadContractLineItemView);
                }
                set
                { }
            }
            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "LeadContractLineItemTitle";
                }
                set
                { }
            }
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a Lead Contract Line Item!";
                }
                set
                { }
            }
            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Lead Contract Line Item";
                }
                set
                { }
            }
            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Lead Contract Line Item...";
                }
                set
                { }
            }
            public override Func<Guid, int, LeadContractLineItem> MethodForNewJoinObject
            {
                get
                {
                    // The join operations bind App method groups directly: New taking a Guid and
                    // an int, Update, NewComposite taking a Guid, an int and a string, and
                    // UpdateComposite.
                    return LeadContractLineItem.App.New;
                }
                set
                { }
            }
            public override Func<LeadContractLineItem, Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return LeadContractLineItem.App.Update;
                }
                set
                { }
            }
            public override Func<Guid, int, string, LeadContractLineItem.Composite> MethodForNewComposite
            {
                get
                {
                    return LeadContractLineItem.App.NewComposite;
                }
                set
                { }
            }
            public override Func<LeadContractLineItem.Composite, Common.Lib.Validation.ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return LeadContractLineItem.App.UpdateComposite;
                }
                set
                { }
            }

		}
		#endregion Related Classes
	}
}

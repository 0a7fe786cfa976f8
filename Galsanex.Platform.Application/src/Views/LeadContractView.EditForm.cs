/*
 * Builds the contract grid and edit form and declares the data fields the view carries.
 * AdjustGridForm fills the grid toolbar with actions, grouped menus and picklist filters, then
 * sets the initial sort, paging and a notice. For the edit form, EditMethodConfiguration loads the
 * record. AdjustEditFormItems lays out fields and subviews, and AdjustEditFormDataFields adds the
 * extra properties that labels and data-aware rules read. AdjustEditForm then adds toolbar actions
 * that are enabled or disabled by the loaded MultiPartFormInstanceID. The properties at the end
 * pair each foreign-key ID with a title property named in its ForeignKey attribute.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, Data.tw_LeadContract, Guid>
    {
        /// <summary>
        /// The layout passed in is changed in place, so items the base layout already holds stay
        /// unless removed here, as New is.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The New action is removed, so contracts are never created from this grid.
            layout.TopToolbar.RemoveBy("New");

            // Indexes 0 to 3 put the form and download actions ahead of the default toolbar items,
            // in this order.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ViewMPFForGrid"));
            layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("DownloadOfficialCopy"));
            layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("DownloadZippedOfficialCopies"));
            // The two grouped entries are the multi-select grid variants of DownloadAsPdf and
            // DownloadSummary. They gather MultiPartFormInstanceID from every selected row and
            // skip rows without one, so picking three rows where one has no instance prints two.
            layout.TopToolbar.InsertAt(3, ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121;", "tw-icon-download"),
                                           "DownloadFromGrid",
                                           "DownloadSummaryFromGrid"));
            
            // Both lead actions act on one chosen row, so they stay disabled until a row is
            // selected.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewLead")
                                    .WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("EditLead")
                                    .WithSelection(SelectionConfiguration.RequiredAndEnableOn()));

            // Only the label and tooltip are set here. The tooltip points to the lead edit view
            // for contracts that have no claimed person.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchImpersonate").WithLabel(
                LabelConfiguration.TextAndIconAndQtip("Impersonate Responsible Person",
                                                      "tw-icon-impersonate",
                                                      "Impersonate the person who has claimed this contract. Note if the contract is not claimed, you can impersonate guardians via the lead edit view Related Persons")));

            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Export"));

            // The grid's Communicate menu holds three actions, including MailMerge. The edit
            // form's menu uses the ForEdit email variants and leaves MailMerge out.
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate","tw-icon-sendnewemail"),
                                                                      "LeadContractResponsibleSendEmailView",
                                                                      "LeadContractGuardiansSendEmailView",
                                                                      "MailMerge"));
            // MoveContract and ChangeLeadContract sit together under one Other Actions button.
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-database"),
                                                                      "MoveContract",
                                                                      "ChangeLeadContract"));

            // Each picklist filters the grid by the parameter name given as its second argument.
            // The first two pass GUID values; the rest pass PrimitiveType.Unknown.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList), "SuperTermID", PrimitiveType.Guid, "By Academic Year", 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), "ProgramID", PrimitiveType.Guid, "By Program", 100));
            // From here on the picklists pass two extra boolean arguments that the academic year
            // and program filters omit.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadIsReenrollmentPickList), "IsReenrollment", PrimitiveType.Unknown, "By Lead Enrollment Type", 100, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(MPFInstanceStatusPickList), "MPFInstanceStatus", PrimitiveType.Unknown, "By Multi Part Form Status", 100, false, true));
            // The system filters are keyed by the LeadContract system class id, the same value the
            // SystemClassID property returns.
            layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFilters(new LeadContract().GetSystemClassId()));
            // This filter passes false for both extra booleans, while its neighbours pass false
            // and true.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(MultiPartFormsForContractsPickList), "MultiPartFormID", PrimitiveType.Unknown, "By Multi Page Form", 100, false, false));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ResponsiblePersonPickList), "HasResponsiblePerson", PrimitiveType.Unknown, "By Responsible Person", 100, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(FilterBySplitContractPickList), "SplitContract", PrimitiveType.Unknown, "By Split Contract", 100, false, true));
            
            // Only one payment filter is offered: the invoice status filter when tuition
            // management is on, otherwise the paid-status filter, which applies to completed
            // contracts only.
            if (ClientSettings.EnableTuitionManagement.GetValue())
            {
                // TuitionInvoiceStatusFilter and PaidFilter are never both on the toolbar, because
                // only one branch of the client setting check runs.
                layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(TuitionInvoiceStatusFilterPickList), "TuitionInvoiceStatusFilter", PrimitiveType.Unknown, "By Tuition Invoice Status", 100, false, true));
            }
            else
            {
                layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(MPFInstancePaidPickList), "PaidFilter", PrimitiveType.Unknown, "By Paid Status (Completed Contracts Only)", 100, false, true));
            }
            
            // Newest contracts first.
            layout.InitialSort = new SortBy() { PropertyName = "DateOfContract", Direction = SortDirection.Desc };

            // This replaces the whole bottom toolbar. Paging is the only item left, and its page
            // size comes from a client setting.
            layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageSubmittedContractsTable.GetValue()) };

            // Index 0 puts this notice above the grid.
            layout.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("<span style='color: red;'><strong>Official copies of some applications may not be available if a user has not completed it or if a copy of it was not saved on the server when originally completed.</strong><br />'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released. They should be used as a reference only.</span>"));

            // The same layout instance that came in is returned.
            return layout;
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // The edit form loads its record through LeadContract.App.GetFull.
                return MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetFull");
            }
        }

        /// <summary>
        /// Apart from the LeadTitle placeholder, the label is fixed HTML with a contract image.
        /// </summary>
        public override LabelConfiguration EditFormLabel
        {
            get
            {
                // {{LeadTitle}} is filled from the record's LeadTitle data field.
                return LabelConfiguration.TextOnly(@"<img src=""https://assets.example/Assets/Images/contract.png"" /> Edit Contract for <b>{{LeadTitle}}</b>");
            }
        }

        /// <summary>
        /// The return value holds only two items, the column block and the first tab set, so base
        /// fields outside that tab set are left out of the edit form. In the left column,
        /// ResponsiblePersonID and LeadContractPaymentScheduleID are disabled once IsComplete is
        /// true. Each payment box shows only while its invoice ID is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var tabs = Fields.GetFirstTabs();
            // The two subviews are added only when a first tab set exists.
            if (tabs != null)
            {
                // Line items are tied to their parent by both key and class: LeadContractID is
                // passed as ParentID and SystemClassID as ParentSystemClassID.
                var parentMap = new ParameterMap("LeadContractID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");

                // Indexes 0 and 1 put Line Items first and Required Signatures second, ahead of
                // whatever the first tab set already holds.
                tabs.Items.InsertAt<LayoutFieldConfiguration>(0, SubviewConfiguration.Simple("Line Items", typeof(LeadContractLineItemView), "FORPARENT", "FORLEADCONTRACTFORM").WithMap(parentMap));
                // Required Signatures is opened in FORLEADCONTRACT mode with no parameter map
                // attached, unlike Line Items.
                tabs.Items.InsertAt<LayoutFieldConfiguration>(1, SubviewConfiguration.Simple("Required Signatures", typeof(MultiPartFormInstanceJoinPersonView), "FORLEADCONTRACT", "FORLEADCONTRACTFORM"));
            }

            // Two containers of flex 6 each split the form into equal halves side by side.
            var columns = new FFH
            {
                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.Simple("Custom Contract Fields", typeof(MetaDataGroupDynamicForm), "GRID").WithMap(new[] { "LeadContractID", "ParentID" }).WithPropertyName("MetaDatas"),
                    FieldConfiguration.Auto("ReleaseToParents"),
                    FieldConfiguration.Auto("ResponsiblePersonID").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsComplete", Type = DataAwareChangeTypeEnum.DisableOnValue, Value = true }),
                    FieldConfiguration.Auto("DateOfContract"),
                    FieldConfiguration.Auto("DueDateOverride").WithLabel(LabelConfiguration.TextOnly("Due Date Override (Default: {{DefaultDueDate}})").WithQuicktip("The due date set here will apply ONLY to this specific lead's contract and it overrides any other default contract due date set elsewhere. All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")),
                    FieldConfiguration.Auto("TuitionInsuranceDueDateOverride").WithLabel(LabelConfiguration.TextOnly("Tuition Insurance Due Date Override (Default:{{TuitionInsuranceDefaultDueDate}})")),
                    FieldConfiguration.PicklistNoFinder("LeadContractPaymentScheduleID").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsComplete", Type = DataAwareChangeTypeEnum.DisableOnValue, Value = true })
                }),
                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                {
                    new BoxFormConfiguration()
                    {
                        // This box embeds this same view in its PROGRESS mode.
                        Label = LabelConfiguration.TextOnly("Progress"),
                        Size = SizeConfiguration.HeightValue(200),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(LeadContractView), "PROGRESS")
                        }
                    },
                    new BoxFormConfiguration()
                    {
                        Size = SizeConfiguration.FlexValue(6),
                        Label = LabelConfiguration.TextOnly("Lead Contract MPF Invoice"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(PaymentStatusView), "MAIN").WithMap(new ParameterMap("TuitionDepositInvoiceID", "InvoiceID"))
                        },
                        DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "TuitionDepositInvoiceID", Type = DataAwareChangeTypeEnum.IsNotValue, Value = null }
                    },
                    new BoxFormConfiguration()
                    {
                        Size = SizeConfiguration.FlexValue(6),
                        Label = LabelConfiguration.TextOnly("Tuition Payment Status"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(PaymentStatusView), "MAIN")
                        },
                        DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "InvoiceID", Type = DataAwareChangeTypeEnum.IsNotValue, Value = null }
                    },
                    new BoxFormConfiguration()
                    {
                        Size = SizeConfiguration.FlexValue(6),
                        Label = LabelConfiguration.TextOnly("Tuition Insurance Payment Status"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(PaymentStatusView), "MAIN").WithMap(new ParameterMap("TuitionInsuranceInvoiceID", "InvoiceID"))
                        },
                        DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "TuitionInsuranceInvoiceID", Type = DataAwareChangeTypeEnum.IsNotValue, Value = null }
                    }
                })
            };

            // The two-column block is placed above the tab set.
            return new List<LayoutFieldConfiguration> { new FH(columns), tabs };
        }
        /// <summary>
        /// The names are added to the incoming list and the extended list is returned.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            // Each property named in the edit form's label templates or data-awareness rules must
            // be in this list: DefaultDueDate and TuitionInsuranceDefaultDueDate fill the due date
            // labels, IsComplete locks fields, MultiPartFormInstanceID gates the download actions,
            // and the three invoice IDs show or hide the payment boxes.
            return DataFields.AddTo("MetaDataGroupID").AddTo("SystemClassID").AddTo("DefaultDueDate").AddTo("TuitionInsuranceDefaultDueDate").AddTo("MultiPartFormInstanceID").AddTo("TuitionDepositInvoiceID").AddTo("InvoiceID").AddTo("TuitionInsuranceInvoiceID").AddTo("CompletedOn").AddTo("StartedOn").AddTo("CanceledOn").AddTo("Signature").AddTo("SignatureDate").AddTo("ResponsiblePersonName").AddTo("ProgressMode").AddTo("HasNoPayment").AddTo("IsComplete").AddTo("SupterTermID").AddTo("TuitionHasInvoice").AddTo("CompletedSignaturesStatus").AddTo("OfflineSignatureVerifiedCount").AddTo("OfflineSignatureCount").AddTo("eSignatureCount").AddTo("eSignatureCompletedCount").AddTo("OfflineRequiresVerification").AddTo("LeadID"); ;
        }

        /// <summary>
        /// Actions are appended after the default edit toolbar items, so their order here is their
        /// order on screen.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The toolbar items added below switch on MultiPartFormInstanceID of the loaded
            // record, so the layout listens for data changes and re-evaluates those rules whenever
            // the record changes.
            layout.ListenForDataChanges = true;

            // View and download actions stay unavailable while the contract has no form instance.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewMPF").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.IsNotValue }));


            // This uses the same rule as ViewMPF: it stays disabled while MultiPartFormInstanceID
            // is "null".
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DownloadOfficialCopy").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.IsNotValue }));



            // With MultiPartFormInstanceID set, DownloadAsPdf reports on that single instance. It
            // names the file Unofficial_Copy_ followed by the title of the instance's first
            // request, or a title derived from the instance when it has no requests.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DownloadAsPdf").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.IsNotValue }));
            // The summary file takes the same title without the Unofficial_Copy_ prefix and is not
            // flagged unofficial.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DownloadSummary").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.IsNotValue }));

            // In the edit form ViewLead and EditLead carry no selection rule, unlike the grid
            // versions, which need a selected row.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewLead"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("EditLead"));
            // The ForEdit email variants are used here, and MailMerge is not offered in the edit
            // form.
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-sendnewemail"),
                                                                      "LeadContractResponsibleSendEmailViewForEdit",
                                                                      "LeadContractGuardiansSendEmailViewForEdit"));

            return layout;
        }

        /// <summary>
        /// The value is computed from a new LeadContract on every read, and the setter discards
        /// whatever is assigned. The same id is passed to line items as ParentSystemClassID and
        /// keys the grid's system filters.
        /// </summary>
        [DataField]
        public int SystemClassID { get { return new LeadContract().GetSystemClassId(); } set{} }

        /// <summary>
        /// New records get a fresh GUID key. The field is hidden and disabled, so it cannot be
        /// edited in the form.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Lead Contract"), Sortable, DataField(), DoNotEncode()]
        [Hidden][Disabled]
        public virtual Guid LeadContractID { get; set; }

        /// <summary>
        /// The lead is chosen by ID from the lead picklist and shown by its LeadTitle.
        /// </summary>
        [ForeignKey(typeof(Lead), null, "LeadTitle", "Lead"), IsRequired, NiceName("Lead"), Sortable, DataField(), PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.ID), DoNotEncode()]
        public virtual Guid LeadID { get; set; }
        /// <summary>
        /// The LeadID foreign key names this as its title property. It fills the {{LeadTitle}}
        /// placeholder in the edit form label and can be searched and sorted in the grid.
        /// </summary>
        [DataField]
        [Sortable, Searchable]
        [NiceName("Lead")]
        public string LeadTitle { get; set; }

        /// <summary>
        /// InvoiceID is nullable, so a contract may have no invoice. The Tuition Payment Status box
        /// shows only while it is set, and that box passes it unmapped to PaymentStatusView.
        /// </summary>
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice"), NiceName("Invoice"), Sortable, DataField(), PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.ID), DoNotEncode()]
        public virtual Guid? InvoiceID { get; set; }
        [DataField]
        [Sortable, Searchable]
        [NiceName("Invoice")]
        public string InvoiceTitle { get; set; }

        /// <summary>
        /// This uses the same invoice picklist as InvoiceID. It is mapped to InvoiceID for the
        /// Tuition Insurance Payment Status box, which shows only while this ID is set.
        /// </summary>
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "TuitionInsuranceInvoiceTitle", "Tuition Insurance Invoice"), NiceName("Tuition Insurance Invoice"), Sortable, DataField(), PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.ID), DoNotEncode()]
        public virtual Guid? TuitionInsuranceInvoiceID { get; set; }
        [DataField]
        [Sortable, Searchable]
        [NiceName("Tuition Insurance Invoice")]
        public string TuitionInsuranceInvoiceTitle { get; set; }

        /// <summary>
        /// A null value disables ViewMPF, DownloadOfficialCopy, DownloadAsPdf and DownloadSummary
        /// in the edit form. The download actions read this ID to pick the form instance they
        /// report on.
        /// </summary>
        [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Multi Part Form Instance"), NiceName("Multi Part Form Instance"), Sortable, DataField(), PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.ID), DoNotEncode()]
        public virtual Guid? MultiPartFormInstanceID { get; set; }
        [DataField]
        [Sortable, Searchable]
        [NiceName("Multi Part Form Instance")]
        public string MultiPartFormInstanceTitle { get; set; }

        /// <summary>
        /// DateOfContract is kept as a string of up to 50 characters marked ManagedDate, and it is
        /// required. The grid's initial sort runs descending on this property.
        /// </summary>
        [IsRequired, NiceName("Contract Date"), Sortable, DataField(), DoNotEncode()] [StringLength(50), NewValue(""), ManagedDate]
        [Searchable]public virtual string DateOfContract { get; set; }
        /// <summary>
        /// Unlike DateOfContract, this override is optional. Its edit form label shows
        /// DefaultDueDate beside it, and DoBulkCreateContracts passes a DueDateOverride parameter
        /// to every contract it creates.
        /// </summary>
        [NiceName("Due Date Override"), Sortable, DataField(), DoNotEncode()] [StringLength(50), NewValue(""), ManagedDate]
        [Searchable]public virtual string DueDateOverride { get; set; }
    }
}

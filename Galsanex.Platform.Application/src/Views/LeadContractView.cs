/*
 * Defines the admin view model for lead contracts on top of the shared CRUD base. Its DataField
 * properties carry contract, invoice, due-date, split-payment and signature values to the screen.
 * A few computed properties read the row's underlying values through GetFromTransformObject,
 * combined with the logged-in person, to derive claim and edit flags and a status label. The
 * StateConfiguration properties define extra screen commands, each pairing a command with a layout
 * command and a method that loads or adjusts the data the layout receives.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Data;
    using Common.Lib;
    using Common.Lib.Validation;
    using Common.Lib.Application;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, Guid>
    {
        [DataField]
        public bool? Confirmed { get; set; }

        [DataField]
        public decimal AmountDue { get; set; }

        [DataField]
        public decimal Overdue { get; set; }

        [DataField]
        public bool HasInvoice { get; set; }

        [DataField]
        public bool PaidInFull { get; set; }

        [DataField]
        public bool TuitionHasInvoice { get; set; }

        [DataField]
        public bool TuitionPaidInFull { get; set; }

        /// <summary>
        /// The template branches on TuitionHasInvoice, then TuitionPaidInFull, then Overdue. For
        /// example, an invoiced, unpaid contract with Overdue 25 shows a red Past Due, and with
        /// Overdue 0 it shows Current. A negative Overdue matches neither branch, so the cell
        /// renders empty.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = @"{{#equal TuitionHasInvoice true}}
                                                    {{#equal TuitionPaidInFull true}}
                                                        Paid in Full
                                                    {{/equal}}
                                                    {{#equal TuitionPaidInFull false}}  
                                                        {{#gt Overdue 0}}
                                                            <font color=""red"">Past Due</font>
                                                        {{/gt}}
                                                        {{#equal Overdue 0}}
                                                            Current
                                                        {{/equal}}
                                                    {{/equal}}
                                                {{/equal}}
                                                {{#equal TuitionHasInvoice false}}
                                                    No Invoice
                                                {{/equal}}
")]
        public string InvoiceStatus { get; set; }

        [DataField]
        public Guid? TuitionDepositInvoiceID { get; set; }

        /// <summary>
        /// DoNotEncode means the value is written out without HTML encoding, so it can carry markup
        /// into the grid.
        /// </summary>
        [DataField]
        [NiceName("Due Date")]
        [DoNotEncode]
        public string DueDateOverrideDisplay { get; set; }

        [DataField]
        [NiceName("Multi Page Form")]
        [Sortable]
        public string MultiPartFormTitle { get; set; }

        [DataField]
        public Guid? MultiPartFormID { get; set; }

        [DataField]
        public List<Lead.Full> WillBeAddedTo { get; set; }

        [DataField]
        public List<Lead.Full> WontBeAddedTo { get; set; }

        [DataField]
        public bool AppButtonReadOnly { get; set; }

        [DataField]
        public bool DownloadButtonReadOnly { get; set; }

        [DataField]
        public bool SignatoryButtonReadOnly { get; set; }

        /// <summary>
        /// True only when someone is logged in and the row has no ResponsiblePersonID. With nobody
        /// logged in this is false whatever the row holds.
        /// </summary>
        [DataField]
        public bool MustClaim
        {
            get
            {
                Person person = Person.App.GetLoggedInPerson();
                if (person != null)
                {
                    // Reads the row's stored value through the transform object rather than a
                    // property of this view, so the view needs no ResponsiblePersonID field of its
                    // own.
                    if (!this.GetFromTransformObject<Guid?>("ResponsiblePersonID").HasValue) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when the row is assigned to someone other than the logged-in person. With MustClaim
        /// and AllowEdit this splits a logged-in user's rows into exactly one of three cases:
        /// unassigned, assigned to another person, or assigned to the user.
        /// </summary>
        [DataField]
        public bool AlreadyClaimed
        {
            get
            {
                Person person = Person.App.GetLoggedInPerson();
                if (person != null)
                {
                    Guid? isWhat = this.GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    if (isWhat.HasValue && isWhat.Value != person.PersonID) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True only when the row's ResponsiblePersonID equals the logged-in person's PersonID.
        /// Unassigned rows and anonymous callers both get false.
        /// </summary>
        [DataField]
        public bool AllowEdit
        {
            get
            {
                Person person = Person.App.GetLoggedInPerson();
                if (person != null)
                {
                    Guid? isWhat = this.GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    if (isWhat.HasValue && isWhat.Value == person.PersonID) return true;
                }
                return false;
            }
        }

        [DataField]
        public string LeadFirstname { get; set; }

        [DataField]
        public string LeadLastname { get; set; }

        [DataField]
        public string ProgramTitle { get; set; }

        [DataField]
        public string Gender { get; set; }

        [DataField]
        public string DateOfBirth { get; set; }

        [DataField]
        public string SuperTermTitle { get; set; }

        [DataField]
        public string SuperTermCode { get; set; }

        [DataField]
        public string TuitionInsuranceDefaultDueDate { get; set; }

        [DataField]
        public string ViewNameForAction { get; set; }

        [DataField]
        public string CommandForAction { get; set; }

        /// <summary>
        /// Not HTML-encoded, and ViewForPortal reuses this value as its button label through the
        /// {{AppButtonTitle}} template.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string AppButtonTitle { get; set; }

        [DataField]
        public string ViewNameForSignatoryAction { get; set; }

        [DataField]
        public string CommandForSignatoryAction { get; set; }

        [DataField]
        [DoNotEncode]
        public string SignatoryButtonTitle { get; set; }

        [DataField]
        public string DefaultDueDate { get; set; }

        [DataField]
        public string SingleOrSplitChoice { get; set; }

        [DataField]
        [Searchable]
        [Sortable]
        [NiceName("Lead")]
        public string GridName { get; set; }

        [DataField]
        public Guid? MetaDataGroupID { get; set; }

        /// <summary>
        /// The label is a template that pulls in this view's DefaultDueDate value, so the default
        /// is shown next to the override field. The first and second due-date fields use the same
        /// label.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Due Date Override (The default date is {{DefaultDueDate}})")]
        public string SingleDueDate { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Due Date Override (The default date is {{DefaultDueDate}})")]
        public string FirstDueDate { get; set; }

        /// <summary>
        /// A whole-number percentage for the first contract of a split, paired with
        /// SecondSplitAmount for the second. Being nullable, it can be left empty when the split is
        /// not used.
        /// </summary>
        [DataField]
        [NiceName("Percent on this Contract")]
        public int? FirstSplitAmount { get; set; }

        /// <summary>
        /// Chosen from a single-select picklist of related persons who are not yet responsible for
        /// a contract.
        /// </summary>
        [DataField]
        [NiceName("Assign To Related Person")]
        [PicklistField(PicklistName = typeof(LeadContractUnassignedResponsiblePersonsPickList), Mode = PicklistMode.Single)]
        public Guid? FirstResponsiblePersonID { get; set; }

        [DataField]
        [NiceName("Related Person Assigned to First Contract")]
        public string FirstResponsiblePersonName { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Due Date Override (The default date is {{DefaultDueDate}})")]
        public string SecondDueDate { get; set; }

        /// <summary>
        /// Percentage for the second contract of a split, entered on the same scale as
        /// FirstSplitAmount.
        /// </summary>
        [DataField]
        [NiceName("Percent on this Contract")]
        public int? SecondSplitAmount { get; set; }

        [DataField]
        [NiceName("Assign To Related Person")]
        [PicklistField(PicklistName = typeof(LeadContractUnassignedResponsiblePersonsPickList), Mode = PicklistMode.Single)]
        public Guid? SecondResponsiblePersonID { get; set; }

        [DataField]
        public bool HasNoPayment { get; set; }

        [DataField]
        public string ResponsiblePersonName { get; set; }

        [DataField]
        [Sortable]
        [ManagedDate]
        public string CompletedOn { get; set; }

        [DataField]
        [ManagedDate]
        public string StartedOn { get; set; }

        [DataField]
        [ManagedDate]
        public string CanceledOn { get; set; }

        [DataField]
        public string Signature { get; set; }

        [DataField]
        [ManagedDate]
        public string SignatureDate { get; set; }

        [DataField]
        public bool RequireSignature { get; set; }

        [DataField]
        public string SignatureChoice { get; set; }

        [DataField]
        public bool ShowSignatureChoice { get; set; }

        [DataField]
        public bool NoneShallPass { get; set; }

        [DataField]
        public string IncompleteText { get; set; }

        [DataField]
        [DoNotEncode]
        public string CompleteText { get; set; }

        /// <summary>
        /// Precedence is Completed, then Canceled, then Started, and an empty string counts as
        /// unset. For example, a row with both CompletedOn and CanceledOn filled shows Completed. A
        /// row with only StartedOn filled shows Started.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Status")]
        public string ProgressMode
        {
            get
            {
                String completedOn = this.GetFromTransformObject<string>("CompletedOn");
                String startedOn = this.GetFromTransformObject<string>("StartedOn");
                String canceledOn = this.GetFromTransformObject<string>("CanceledOn");
                if (!String.IsNullOrEmpty(completedOn)) return "Completed";
                else if (!String.IsNullOrEmpty(canceledOn)) return "Canceled";
                else if (!String.IsNullOrEmpty(startedOn)) return "Started";
                else return "None";
            }
        }

        /// <summary>
        /// Kept as a string although it holds a lead choice, filled from a single-select picklist
        /// of leads that have no contract yet.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadsWithoutContractsPicklist), Mode = PicklistMode.Single)]
        [DataField]
        [NiceName("New Lead to attach contract to")]
        public string NewLeadID { get; set; }

        [DataField]
        public Guid? SessionID { get; set; }

        [DataField]
        public bool IsComplete { get; set; }

        [DataField]
        [DoNotEncode]
        public string LabelForDownload { get; set; }

        /// <summary>
        /// Shown as Yes, No or unknown in the grid and starts as false for new records. The
        /// Progress command recomputes it from the stored document.
        /// </summary>
        [NiceName("Has Saved PDF File")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool HasSavedPDFFile { get; set; }

        [DataField]
        public List<LeadJoinPerson.Full> RelatedPersons { get; set; }

        /// <summary>
        /// One join record per person whose signature the contract's form instance requires.
        /// </summary>
        [DataField]
        public List<MultiPartFormInstanceJoinPerson.Full> RequiredSignatures { get; set; }

        [DataField]
        [DoNotEncode]
        public string SelectedRelatedPersonsFirstContract { get; set; }

        [DataField]
        [DoNotEncode]
        public string SelectedRelatedPersonsSecondContract { get; set; }

        [DataField]
        [DoNotEncode]
        public string CompletedSignaturesStatus { get; set; }

        /// <summary>
        /// Signature counters kept apart by kind, offline versus electronic, each with its own
        /// completed or verified count alongside the total.
        /// </summary>
        [DataField]
        public Int32 OfflineSignatureVerifiedCount { get; set; }

        [DataField]
        public Int32 OfflineSignatureCount { get; set; }

        [DataField]
        public Int32 eSignatureCount { get; set; }

        [DataField]
        public Int32 eSignatureCompletedCount { get; set; }

        [DataField]
        public bool OfflineRequiresVerification { get; set; }

        [DataField]
        [NiceName("I verify that the information in this form is accurate and up to date.")]
        public bool Verified { get; set; }

        [DataField]
        public bool AlreadySigned { get; set; }

        /// <summary>
        /// Marked required, so a form that includes this field cannot be submitted without a
        /// choice.
        /// </summary>
        [DataField]
        [IsRequired]
        public string BulkAddRequiredSignatoriesChoice { get; set; }

        [DataField]
        public bool HasFirstResponsiblePerson { get; set; }

        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }

        /// <summary>
        /// Uses a single-select picklist of multi-page forms for contracts. ChangeLeadContract
        /// pre-fills the same-named property on the lead it returns.
        /// </summary>
        [DataField]
        [NiceName("Contract Multi-Page Form")]
        [Sortable]
        [PicklistField(PicklistName = typeof(MultiPartFormsForContractsPickList), Mode = PicklistMode.Single)]
        [DoNotEncode]
        public virtual Guid? CurrentlySelectedLeadContractMultiPartFormID { get; set; }

        /// <summary>
        /// Opens a form for moving a contract to another lead. It needs a selected row, and both
        /// LeadContractID and LeadID must be present or the method throws before loading anything.
        /// </summary>
        public StateConfiguration MoveContract
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "MoveContract";
                config.LayoutCommand = "MoveContractForm";
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? leadContractID = p.GetValueOr<Guid?>("LeadContractID");
                    if (!leadContractID.HasValue) throw new Exception("Missing LeadContractID");
                    Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                    if (!leadID.HasValue) throw new Exception("Missing LeadID");
                    // Builds the target lead's full record and stamps it with the contract being
                    // moved, so the layout gets the lead and the contract ID in one object.
                    Lead.Full lead = new Lead.Full(Lead.App.Get(leadID.Value));
                    lead.LeadContractID = leadContractID.Value;
                    return lead;
                });
                config.Label = LabelConfiguration.TextAndIcon("Change Lead", "tw-icon-transfer");
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Starts from the Edit configuration so it keeps those settings, then overrides the
        /// command, the layout, the operating types and the method. Listing PaymentAppliedToInvoice
        /// ties this state to that type as well.
        /// </summary>
        public StateConfiguration Progress 
        { 
            get 
            {
                var config = this.Edit;
                config.Command = "PROGRESS";
                config.LayoutCommand = "PROGRESSFORM";
                config.OperatingOnTypes = new List<Type>() { typeof(PaymentAppliedToInvoice) };
                config.Method = MethodConfiguration.LambdaMethod(x =>
                {
                    // A missing ID, or an ID that matches no contract, leaves hasSavedPDFFile
                    // false.
                    Guid? id = x.GetValueOr<Guid?>("LeadContractID");
                    LeadContract lc = id.HasValue ? LeadContract.App.Get(id.Value) : null;
                    bool hasSavedPDFFile = false;
                    if (lc != null)
                    {
                        // The lookup checks for a file, and the flag is set only if a document ID
                        // is found and its file data is not null.
                        Guid? documentID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(lc.MultiPartFormInstanceID);
                        if (documentID.HasValue) hasSavedPDFFile = Document.App.GetFileDataFor(documentID.Value) != null ;
                    }
                    // Writes the flag into the incoming parameter object and returns that same
                    // object, so the progress form receives the original values plus
                    // HasSavedPDFFile.
                    x["HasSavedPDFFile"] = hasSavedPDFFile;
                    return x;
                });
                return config;
            }
        }

        public StateConfiguration BulkCreateContracts
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "BULKCREATECONTRACTS";
                config.LayoutCommand = "BULKCREATECONTRACTSFORM";
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Reads the selected leads from the parameter named after this command. A
                    // missing or empty list stops the call with a message telling the user to
                    // select at least one lead.
                    List<Lead> leads = p.GetValueOr<List<Lead>>("BulkCreateContracts", null);
                    if(leads == null || leads.Count == 0) throw new Exception("Please select at least one lead.");
                    List<Guid> leadIDs = leads.Select(x => x.LeadID).ToList();
                    // Only the lead IDs are passed on, and LeadContract.App builds the full
                    // records the bulk-create form shows.
                    return LeadContract.App.GetFullForBulkCreateContracts(leadIDs);
                });
                return config;
            }
        }

        public StateConfiguration ForLoggedIn
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "FORLOGGEDIN";
                config.LayoutCommand = "FORLOGGEDINFORM";
                // The method is named by a string here, so renaming GetForLoggedIn on
                // LeadContract.App is not caught at compile time.
                config.Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "GetForLoggedIn");
                config.OperatingOnTypes = new List<Type>()
                {
                    typeof(LeadContract),
                    typeof(MultiPartFormRequest)
                };
                return config;
            }
        }

        public StateConfiguration ChangeLeadContract
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "ChangeLeadContract";
                config.LayoutCommand = "ChangeLeadContractForm";
                // Limited to a single selected row, because the form edits one contract's form
                // choice.
                config.CanAcceptTwoRows = false;
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid leadID = p.GetValueOr<Guid?>("LeadID") ?? throw new BigException("Unable to find Lead Record");
                    var lead = Lead.App.GetFull(leadID);
                    Guid leadContractID = p.GetValueOr<Guid?>("LeadContractID") ?? throw new BigException("Unable to find Lead Contract");
                    var leadContract = LeadContract.App.GetFull(leadContractID);
                    // A contract without a form instance is looked up as Guid.Empty instead of
                    // null.
                    Guid mpfInstanceId = leadContract.MultiPartFormInstanceID ?? Guid.Empty;
                    // This lookup skips the file check, so any pressed document for the instance
                    // counts as signed and blocks the change even if no file was saved.
                    Guid? documentId = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(mpfInstanceId);
                    if (documentId.HasValue && documentId != null && documentId != Guid.Empty)
                    {
                        throw new BigException("Sorry, we cannot change the form for the Lead Contract you have selected because it has already been signed.");
                    }
                    // Pre-fills the lead's form picklist with the contract's current form, so the
                    // change form opens on the current choice.
                    lead.CurrentlySelectedLeadContractMultiPartFormID = leadContract.MultiPartFormID;
                    return lead;
                });
                config.Label = LabelConfiguration.TextAndIcon("Change Form", "tw-icon-transfer");
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        public StateConfiguration ViewForPortal
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "VIEWFORPORTAL";
                config.LayoutCommand = "VIEWFORPORTALFORM";
                // Requires a selected row, and the button label is rendered from the row's
                // AppButtonTitle.
                config.Selection = SelectionConfiguration.IsRequired();
                config.Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}");
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? leadContractId = p.GetValueOr<Guid?>("LeadContractID");
                    if (!leadContractId.HasValue) throw new Exception("A LeadContractID was not provided, sorry I can't continue.");
                    // Reconciles the contract's multi-page form before the full contract is read,
                    // so the data returned reflects the reconciled state.
                    ValidationResultCollection vrc = LeadContract.App.ReconcileMultiPartForm(leadContractId.Value, null);
                    LeadContract.Full leadContract = LeadContract.App.GetFull(leadContractId.Value);
                    // A contract with no form instance is looked up by Guid.Empty, and the null
                    // check below covers the case where no instance comes back.
                    MultiPartFormInstance instance = MultiPartFormInstance.App.Get(leadContract.MultiPartFormInstanceID ?? Guid.Empty);
                    // StartedOn is stamped only once, on the first portal view of an assigned
                    // contract whose instance has no StartedOn yet. Later views leave the stored
                    // time unchanged.
                    if (leadContract.ResponsiblePersonID.HasValue && instance != null && String.IsNullOrEmpty(instance.StartedOn))
                    {
                        instance.StartedOn = DateTime.UtcNow.ToProperString();
                        vrc += MultiPartFormInstance.App.Update(instance);
                    }
                    return leadContract;
                });
                return config;
            }
        }
    }
}

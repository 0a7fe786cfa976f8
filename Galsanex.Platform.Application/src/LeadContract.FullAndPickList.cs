/*
 * Adds to the LeadContract class a nested Full type and a pick list of contracts. Full inherits
 * every LeadContract member, implements IExtend<LeadContract, LeadContract.Full>, and adds titles,
 * names, flags, counts and related records that travel with a contract. LeadContractPickList takes
 * an optional contract ID from the key and runs a search sorted by DateOfContract through
 * App.Search. It returns one item per contract found, or a single placeholder item when the search
 * finds nothing.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract
    {
        #region XML Support Class

        public partial class Full : LeadContract, Galsanex.Common.Lib.Application.IExtend<LeadContract, LeadContract.Full>
        {
            /// <summary>
            /// Only this property and the three title properties after it carry DataField and
            /// NiceName. The NiceName text is the label attached to each of them, while the other
            /// members of Full have no attributes.
            /// </summary>
            [DataField]
            [NiceName("Lead")]
            public string LeadTitle { get; set; }

            [DataField]
            [NiceName("Lead Contract Payment Schedule")]
            public string LeadContractPaymentScheduleTitle { get; set; }

            [DataField]
            [NiceName("Invoice")]
            public string InvoiceTitle { get; set; }

            [DataField]
            [NiceName("Tuition Insurance Invoice")]
            public string TuitionInsuranceInvoiceTitle { get; set; }

            public string MultiPartFormTitle { get; set; }

            public decimal? PaymentScheduleAmount { get; set; }

            public Guid? MultiPartFormID { get; set; }

            public string ResponsiblePersonTitleForward { get; set; }

            public string TuitionInsuranceDefaultDueDate { get; set; }

            public string DefaultDueDate { get; set; }

            public string GridName { get; set; }

            public Guid? MetaDataGroupID { get; set; }

            public decimal Total { get; set; }

            public string AppButtonTitle { get; set; }

            public string SignatoryButtonTitle { get; set; }

            public bool DownloadButtonReadOnly { get; set; }

            public bool AppButtonReadOnly { get; set; }

            public bool SignatoryButtonReadOnly { get; set; }

            public string LeadFirstname { get; set; }

            public string LeadLastname { get; set; }

            public string ProgramTitle { get; set; }

            public string SuperTermTitle { get; set; }

            public string SuperTermCode { get; set; }

            public string Gender { get; set; }

            public string DateOfBirth { get; set; }

            public string ViewNameForAction { get; set; }

            public string CommandForAction { get; set; }

            public string ViewNameForSignatoryAction { get; set; }

            public string CommandForSignatoryAction { get; set; }

            public string CanceledDate { get; set; }

            public string CompletedDate { get; set; }

            public List<Lead.Full> WillBeAddedTo { get; set; }

            public List<Lead.Full> WontBeAddedTo { get; set; }

            public Guid? SuperTermID { get; set; }

            public Guid? ProgramID { get; set; }

            public bool IsReenrollment { get; set; }

            public bool HasNoPayment { get; set; }

            public string StartedOn { get; set; }

            public string CompletedOn { get; set; }

            public string CanceledOn { get; set; }

            public string Signature { get; set; }

            public string SignatureDate { get; set; }

            public bool? HasInvoice { get; set; }

            public bool? TuitionHasInvoice { get; set; }

            public bool? PaidInFull { get; set; }

            public bool? TuitionPaidInFull { get; set; }

            public double? DaysTillDue { get; set; }

            public string DueDateOverrideDisplay { get; set; }

            public string ResponsiblePersonName { get; set; }

            public string ResponsiblePersonEmailAddress { get; set; }

            /// <summary>
            /// The full payment schedule record, held beside the separate PaymentScheduleAmount and
            /// LeadContractPaymentScheduleTitle values.
            /// </summary>
            public LeadContractPaymentSchedule.Full PaymentSchedule { get; set; }

            public Guid? TuitionDepositInvoiceID { get; set; }

            /// <summary>
            /// The invoice object itself, kept alongside its ID in TuitionDepositInvoiceID.
            /// </summary>
            public Invoice TuitionDepositInvoice { get; set; }

            public bool IsOfficial { get; set; }

            public bool IsComplete { get; set; }

            public string InvoiceStatus { get; set; }

            public decimal? AmountDue { get; set; }

            public decimal? Overdue { get; set; }

            public string LabelForDownload { get; set; }

            public bool HasSavedPDFFile { get; set; }

            public string CompletedSignaturesStatus { get; set; }

            public int OfflineSignatureVerifiedCount { get; set; }

            public int OfflineSignatureCount { get; set; }

            public int eSignatureCount { get; set; }

            public int eSignatureCompletedCount { get; set; }

            public bool OfflineRequiresVerification { get; set; }

            public List<LeadJoinPerson> LeadRelatedPeople { get; set; }

            public List<MultiPartFormInstanceJoinPerson> RequiredSignatories { get; set; }

            public string SignaturesAllowed { get; set; }

            public string EnrollmentContractDueDate { get; set; }

            public string ReenrollmentContractDueDate { get; set; }

            public bool ReleaseToParentsNewLead { get; set; }

            public bool ReleaseToParentsReenrollment { get; set; }

            public string SuperTermBeginDate { get; set; }
        }

        #endregion

	    #region pick list

	    /// <summary>
	    /// Pick list whose items show a contract's date as text and carry the contract's ID as the
	    /// value.
	    /// </summary>
	    public class LeadContractPickList : PickList
	    {
		    /// <summary>
		    /// The key is expected to be a ParameterDictionary. It affects the query only through
		    /// an optional "LeadContractID" entry.
		    /// </summary>
		    public override System.Collections.Generic.List<PickListItem> GetItems(object key)
		    {
			    var items = new System.Collections.Generic.List<PickListItem>();

			    // EnsureDefaultSorting is passed null instead of an existing modifier, so this
			    // query starts with DateOfContract as its default sort and no other settings.
			    var qm = QueryModifier.EnsureDefaultSorting(null, "DateOfContract");
			    PagedResult<LeadContract.Full> itms = null;
			    bool displaypicklist = true;
			    // A key that is null or any other type becomes an empty dictionary, so the search
			    // runs with no ID filter.
			    var par = key as ParameterDictionary ?? new ParameterDictionary();
			    if (par != null && par.ContainsKey("LeadContractID"))
			    {
				    var x = par["LeadContractID"];
				    // A null entry adds no filter. Any other value is added as a string search on
				    // LeadContractID, so a Guid key is matched by its string form.
				    if (x != null) qm.AddSearch("LeadContractID", x.ToString());
			    }

			    if (displaypicklist) itms = App.Search(qm);
			    // A null result and a result with zero TotalRecords are treated the same way. Both
			    // return a one-item list whose value is null, not an empty list.
			    if (itms == null || itms.TotalRecords == 0)
			    {
				    return new System.Collections.Generic.List<PickListItem>()
				    {
					    new PickListItem("None to display", null)
				    };
			    }
			    else
			    {
				    // The display text is DateOfContract passed through Convert.ToString, and the
				    // value is the LeadContractID string. Two contracts with the same date show
				    // the same text and differ only by value.
				    foreach (var itm in itms) items.Add(new PickListItem(Convert.ToString(itm.DateOfContract), Convert.ToString(itm.LeadContractID)));
                
				    return items;
			    }
		    }

		    /// <summary>
		    /// The setter discards its value, so this property always reports typeof(LeadContract).
		    /// </summary>
		    public override Type OperatingOnType { get { return typeof(LeadContract); } set { } }
		    /// <summary>
		    /// Names LeadContractView, from the Views namespace, as the finder type for this pick
		    /// list.
		    /// </summary>
		    public override Type FinderType { get { return typeof(Views.LeadContractView); } }
	    }
	    #endregion
    }
}

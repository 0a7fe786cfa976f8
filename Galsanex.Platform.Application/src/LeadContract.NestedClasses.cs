/*
 * Adds nested classes to the partial LeadContract type: a system filter that picks contracts by a
 * Yes or No answer stored in their multi-part form instance, a validator, a delete hook and a Full
 * subclass with two extra title fields. The filter builds one LINQ query over the contract and
 * form-data tables and returns only contract IDs. The delete hook checks payments and signatures
 * inside a read-committed transaction before it lets a contract be deleted.
 */
#region Usings
using System;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Transactions;
using System.Xml.Serialization;

using Data = Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;
#endregion

namespace Galsanex.Platform.Application
{
	#region Traits
	// The trait list names the nested CascadingDelete class defined below, so the delete checks
	// are attached to this type through an attribute.
	[DocumentsTrait, NotesTrait, LeadContractLineItemsTrait, LeadContract.CascadingDelete]
	#endregion
	public partial class LeadContract : GalsanexPlatformObject<LeadContract, Data.tw_LeadContract>, IFilterable
	{
		#region Classes
        public partial class SystemFilters
        {

			/// <summary>
			/// The three parameters are ordered 1, 5 and 10; the item pick list is tied to
			/// MultiPartFormID through DynamicPickListPropertyName.
			/// </summary>
			[SystemFilter(typeof(LeadContract), Title = "Yes or No answer to Question", TitleMethodType = typeof(SystemFilters), TitleMethodName = "DescribeMPFYesOrNo")]
			[Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
			[Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFYesOrNoOnlyPickList), DynamicPickListPropertyName="MultiPartFormID", Order = 5)]
			[Parameter("Choice", "Boolean", Title = "Check for YES, leave unchecked for NO", Order = 10)]
            public static IQueryable<Guid> MPFYesOrNo(DataContext Context, ParameterDictionary Parameters)
            {
				var mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
				var item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
				var choice = Parameters.GetValueOr<Boolean>("Choice", false);
				// With no form or no item chosen the filter returns null instead of a query; a
				// missing Choice counts as false, which means the No filter.
				if (mpf_id == null || item_id == null) return null;
				// Narrows the query to contracts whose form instance belongs to the chosen form,
				// before the answer is tested.
				var Rtn = Context.GetTable<Data.tw_LeadContract>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value);
				// For each contract the subquery takes the first "Choice" row for the item. A null
				// or empty TextValue is read as "No", so a blank answer matches the No branch. A
				// contract with no such row yields null and matches neither branch.
				if (choice == true)
					Rtn = Rtn.Where(r => Context.GetTable<Data.tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID).Where(d => d.MultiPartFormPageItemID == item_id.Value).Where(d => d.PropertyName == "Choice").Select(d => d.TextValue == null || d.TextValue == "" ? "No" : d.TextValue).FirstOrDefault() == "Yes");
				else
					Rtn = Rtn.Where(r => Context.GetTable<Data.tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID).Where(d => d.MultiPartFormPageItemID == item_id.Value).Where(d => d.PropertyName == "Choice").Select(d => d.TextValue == null || d.TextValue == "" ? "No" : d.TextValue).FirstOrDefault() == "No");
				// Only IDs are projected, so the caller gets a query of Guids to combine with
				// other filters.
				return Rtn.Select(r => r.LeadContractID);
            }
		}
        public class Validates : Common.Lib.Application.Validates
        {
			override public ValidationResultCollection Validate()
			{
				var Rtn = ValidationResultCollection.Success;
				var This = base.This as LeadContract;

				// Returns the success result with no checks made.
				return Rtn;
			}
        }
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {

			override public ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var Rtn = ValidationResultCollection.Success;
				var This = to_delete as LeadContract;
				// An object that is not a LeadContract is let through with a success result.
				if (This == null) return Rtn;

				using (var trx = TransactionHelper.NewReadCommitted())
				{
					string warning = "";
					// With no form instance there are no join rows, and the count below falls to
					// 0.
					var instsjp = This.MultiPartFormInstanceID.HasValue ? MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(This.MultiPartFormInstanceID.Value).ToList() : null;
					var numverifiedorsigned = instsjp != null ? instsjp.Where(x => x.IsSignedOrVerified).Count() : 0;
					// Determine if the contract is linked to any Authorize.net payments
					var anypaid = false;
					Invoice.Full inv = null;
					if (This.InvoiceID != null) inv = Invoice.App.GetFull(This.InvoiceID.Value);
					// If the contract has no invoice ID, or GetFull found nothing, the first
					// invoice owned by the form instance is used instead.
					if (inv == null && This.MultiPartFormInstanceID != null) inv = Invoice.App.SearchWithOwner(This.MultiPartFormInstanceID, null, null).PagedData.FirstOrDefault();
					if (inv != null)
					{
						var payapply = PaymentAppliedToInvoice.App.GetByInvoiceID(inv.InvoiceID);
						var setofpayments = Payment.App.Search().PagedData;
						foreach(var pai in payapply)
							if (setofpayments.Where(x => x.PaymentID == pai.PaymentID && x.IsAuthnet).Count() > 0) anypaid = true;
					}
					// The payment check comes before the signature check, so at most one blocking
					// message is added. For example, a paid contract with two signers reports only
					// the payment.
					if (anypaid)
					{	// since payment was made via a/n, don't allow deletion
						var LeadFull = Lead.App.GetFull(This.LeadID);
						Rtn += ValidationResult.Exception("Cannot delete contract for " + LeadFull.SearchName + " because payments on the contract have already been made via Authorize.Net.");
					} else if (numverifiedorsigned > 0)
					{	// since instsjp exists, someone has already signed/verified, do not allow deletion
						var LeadFull = Lead.App.GetFull(This.LeadID);
						Rtn += ValidationResult.Exception("Cannot delete contract for " + LeadFull.SearchName + " because <b>" + numverifiedorsigned + "</b> people have already signed or been verified.");
					} else if (!string.IsNullOrEmpty(warning) && Rtn.WasSuccessful)
					{
						Rtn.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });
					}
					// The transaction is completed only when no blocking result was added.
					if (Rtn.WasSuccessful) trx.Complete();
				}
				return Rtn;

			}
      }
        [XmlType("LeadContractFull", Namespace = "https://www.schemas.example/schemas/LeadContractFull")]
		public partial class Full : LeadContract, IExtend<LeadContract, LeadContract.Full>
		{
			public Full() { }
			/// <summary>
			/// Both constructors hand their input to ApplicationCommon.Apply to fill this instance.
			/// </summary>
			public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(Object[] args) { ApplicationCommon.Apply(this, args); }
			#region Additional Fields
			/// <summary>
			/// These display titles are not part of the base LeadContract; they exist only on Full.
			/// </summary>
			[DataField, NiceName("Multi Part Form Instance")]
			public string MultiPartFormInstanceTitle { get; set; }
			[DataField, NiceName("Responsible Person")]
			public String ResponsiblePersonTitle { get; set; }
		    #endregion
		}
        #endregion
	}
}

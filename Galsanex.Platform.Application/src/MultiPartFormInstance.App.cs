/*
 * Gives static lookups and operations on multi-page form instances: the newest invoice's status,
 * paged searches narrowed by person, guardian or form, claiming a form for the signed-in person,
 * and the fee breakdown a form instance carries. Most methods open their own PlatformDataContext
 * through NewDataContext and finish their queries before it is disposed. Paged searches start from
 * search_query and are run by Apply with the same context and QueryModifier. The three claim
 * methods each require a signed-in person and throw when there is none. Each records that person
 * as responsible, saves, and only after a successful save stamps StartedOn on the instance.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Linq;


using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
	/// <summary>
    ///  Provides top-level access to multipart form instance.
    /// 
    ///  @"MultiPartFormInstance" is {<see cref="tw_MultiPartFormInstance"/> | <see cref="MultiPartFormInstance"/>} 
    /// </summary>
    /// <on_a_label_specific_page align='center' />
    public partial class MultiPartFormInstance
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, Guid, MultiPartFormInstance.App>
        {

            /// <summary>
            /// The payment status of the newest invoice the form instance owns, or null when it
            /// has none yet.
            /// </summary>
            public static InvoiceLatestStatus GetLatestInvoiceStatus(Guid MultiPartFormInstanceID)
            {
                Guid? invoiceID;
                using (var ctx = new MultiPartFormInstance().GetDataContext() as PlatformDataContext)
                {
                    // The cast to Guid? makes FirstOrDefault yield null when the instance owns no
                    // invoice, rather than an empty Guid, so HasValue below can tell the two cases
                    // apart.
                    invoiceID = ctx.tw_Invoices.Where(i => i.OwnerID == MultiPartFormInstanceID).OrderByDescending(i => i.Created).Select(i => (Guid?)i.InvoiceID).FirstOrDefault();
                }
                // The status lookup runs after the context above is disposed, through Invoice.App
                // rather than in that context.
                return invoiceID.HasValue ? Invoice.App.GetLatestStatus(invoiceID.Value) : null;
            }

            /// <summary>
            /// Returns the instances with no MultiPartFormInstanceJoinPerson row for PersonID; the
            /// inner table query is never materialized, so the whole exclusion runs as one database
            /// query.
            /// </summary>
            public static PagedResult<MultiPartFormInstance.Full> GetNotInPerson(Guid PersonID, QueryModifier modifier = null)
            {
                
                
                using (PlatformDataContext Context = NewDataContext)
                {
                    var table = MultiPartFormInstanceJoinPerson.App.table(Context);
                    var query = search_query(Context, modifier).Where(a => !table.Where(b => b.PersonID == PersonID).Select(b => b.MultiPartFormInstanceID).Contains(a.MultiPartFormInstanceID));

                    // Apply has to run inside the using block, because the query still needs the
                    // open context.
                    return query.Apply(Context, modifier);
                }
            }

            /// <summary>
            /// The forms the signed-in guardian is in (MultiPartFormInstanceJoinPerson) that are
            /// still to fill out: neither completed nor canceled. Null when nobody is signed in.
            /// </summary>
            public static PagedResult<MultiPartFormInstance.Full> GetOutstandingForLoggedInGuardian(QueryModifier modifier = null)
            {
                var person = Person.App.GetLoggedInPerson();
                // Returns null rather than an empty page, so callers must check for null.
                if (person == null) return null;

                using (PlatformDataContext Context = NewDataContext)
                {
                    var mine = MultiPartFormInstanceJoinPerson.App.table(Context).Where(b => b.PersonID == person.PersonID).Select(b => b.MultiPartFormInstanceID);
                    // The dates are stored as strings, so both null and "" mean not set; an
                    // instance with CompletedOn "" and CanceledOn null counts as outstanding.
                    var query = search_query(Context, modifier).Where(a => mine.Contains(a.MultiPartFormInstanceID)
                        && (a.CompletedOn == null || a.CompletedOn == "") && (a.CanceledOn == null || a.CanceledOn == ""));

                    return query.Apply(Context, modifier);
                }
            }

            public static PagedResult<MultiPartFormInstance.Full> GetByMultiPartFormID(Guid MultiPartFormID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the caller's modifier object itself, so a modifier reused
                // across calls keeps this filter.
                modifier.AddColumnFilter(new ColumnFilter("MultiPartFormID", "System.Guid", MultiPartFormID.ToString()));

                return Search(modifier);
            }

            public static MultiPartFormInstance NewWithMultiPartFormID(Guid MultiPartFormID)
            {
                // Presets MultiPartFormID through the parameters handed to New.
                var mpfi = New(new ParameterDictionary().AddTo("MultiPartFormID", MultiPartFormID));
                return mpfi;
            }

			/// <summary>
			/// Adds computed columns, keyed by name, to what the base search selects from each
			/// tw_MultiPartFormInstance row.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_MultiPartFormInstance, object>>> AdditionalSelections(DataContext Context)
			{
				var assignments = new Dictionary<string, Expression<Func<tw_MultiPartFormInstance, object>>>();

				// Taken from the first of the instance's tw_MultiPartFormRequests rows; no
				// ordering is given, and the value is null when there is no request.
				assignments.Add("ResponsiblePersonID", x => x.tw_MultiPartFormRequests.FirstOrDefault().ResponsiblePersonID);

				assignments.Add("MultiPartFormSystemClassID", x => x.tw_MultiPartForm.SystemClassID);
				
				return assignments;
			}
			public static MultiPartFormInstance.Full GetFullForNonRequest(Guid MultiPartFormInstanceID) 
			{
				// For instances reached through a lead application or lead contract rather than a
				// request, the responsible person is looked up below instead of through the
				// request.
				var result =  GetFull(MultiPartFormInstanceID);
				using (var Context = NewDataContext)
				{
					// Union drops duplicate IDs across the two tables; the result is the first
					// responsible person found, or null when neither table links one to this
					// instance.
					result.ResponsiblePersonID = Context.tw_LeadApplications.Where(x => x.MultiPartFormInstanceID != null && x.ResponsiblePersonID != null && x.MultiPartFormInstanceID == MultiPartFormInstanceID).Select(x => x.ResponsiblePersonID)
						.Union(Context.tw_LeadContracts.Where(x => x.MultiPartFormInstanceID != null && x.ResponsiblePersonID != null && x.MultiPartFormInstanceID == MultiPartFormInstanceID)
							.Select(x => x.ResponsiblePersonID)).ToList().FirstOrDefault();
				}
				return result;

			}

			/// <summary>
			/// Only the first request returned is checked and claimed. If that request already has
			/// a responsible person, the method returns a result holding a "Claim" message and
			/// saves nothing.
			/// </summary>
			public static ValidationResultCollection Claim(Guid MultiPartFormInstanceID) 
			{
				var result = ValidationResultCollection.Success;

				//
				// First, get the logged-in person
				//
				var logged_in_person = Person.App.GetLoggedInPerson();

				//
				// If you're not logged in, death
				//
				if (logged_in_person == null)
					throw new Exception("You must be logged-in to Claim a form!");

				//get the multi-part form request that corresponds to our multi-part form instance
				var results = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null);
				
				// A null or empty list both lead to the exception in the else branch.
				if (results != null && results.Count > 0)
				{
					//get the top result
					var mpfr = results.FirstOrDefault();

					//if the request is claimed, notify the user
					if (mpfr.ResponsiblePersonID.HasValue)
					{
						var person = Person.App.Get(mpfr.ResponsiblePersonID.Value);
						result.AddResult("Claim", $"The form has already been claimed by {person.Firstname} {person.Lastname}!");

						return result;
					}
					//
					// Otherwise, attach the logged-in person to the request
					//
					mpfr.ResponsiblePersonID = logged_in_person.PersonID;

					// Combining with + keeps every message from the update, and WasSuccessful then
					// reflects them.
					result = result + MultiPartFormRequest.App.Update(mpfr);
					if (result.WasSuccessful)
					{
						var mpfi = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);
						// Stamped only after the request saved, so an instance is not marked
						// started by a claim that failed.
						mpfi.StartedOn = DateTime.UtcNow.ToProperString();

						result = result + MultiPartFormInstance.App.Update(mpfi);
					}

				}
				else {
					throw new Exception("There was no request to claim!");
				}
				
				return result;
			}

			/// <summary>
			/// Works like Claim, but the responsible person is kept on the lead contract itself.
			/// The instance is touched only when the contract links one.
			/// </summary>
			public static ValidationResultCollection ClaimForLeadContract(Guid LeadContractID)
			{
				var result = ValidationResultCollection.Success;

				var logged_in_person = Person.App.GetLoggedInPerson();

				if (logged_in_person == null)
					throw new Exception("You must be logged-in to Claim a form!");

				//
				// Grab the lead contract
				//

				var lead_contract = LeadContract.App.Get(LeadContractID);

				//
				// If the lead contract has been claimed
				//
				if (lead_contract.ResponsiblePersonID != null)
				{
					var person = Person.App.Get(lead_contract.ResponsiblePersonID.Value);
					// An already-claimed contract returns this message and is left unchanged.
					result.AddResult("Claim", $"The form has already been claimed by {person.Firstname} {person.Lastname}.");

					return result;
				}

				//
				// Otherwise, attach the logged-in person to the request
				//
				lead_contract.ResponsiblePersonID = logged_in_person.PersonID;

				//
				// Save
				//
				result = result + LeadContract.App.Update(lead_contract);
				if (result.WasSuccessful && lead_contract.MultiPartFormInstanceID != null)
				{
					var multiPart = MultiPartFormInstance.App.Get(lead_contract.MultiPartFormInstanceID.Value);
					multiPart.StartedOn = DateTime.UtcNow.ToProperString();

					result = result + MultiPartFormInstance.App.Update(multiPart);
					// Runs whatever the instance update returned, and makes sure the claiming
					// person is tied to the instance as a signatory.
					result = result + MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(lead_contract.MultiPartFormInstanceID.Value, logged_in_person.PersonID);
				}
				return result;
			}

			/// <summary>
			/// Follows the same steps as ClaimForLeadContract, but adds no signatory
			/// reconciliation.
			/// </summary>
			public static ValidationResultCollection ClaimForLeadApplication(Guid LeadApplicationID)
			{
				var result = ValidationResultCollection.Success;

				var logged_in_person = Person.App.GetLoggedInPerson();

				if (logged_in_person == null)
					throw new Exception("You must be logged-in to Claim a form!");

				//
				// Grab the lead application
				//

				var lead_application = LeadApplication.App.Get(LeadApplicationID);

				//
				// If the lead application has been claimed
				//
				if (lead_application.ResponsiblePersonID != null)
				{
					var person = Person.App.Get(lead_application.ResponsiblePersonID.Value);
					result.AddResult("Claim", $"The form has already been claimed by {person.Firstname} {person.Lastname}.");

					return result;
				}

				//
				// Otherwise, attach the logged-in person to the request
				//
				lead_application.ResponsiblePersonID = logged_in_person.PersonID;

				//
				// Save
				//
				result = result + LeadApplication.App.Update(lead_application);
				if (result.WasSuccessful && lead_application.MultiPartFormInstanceID != null)
				{
					var multiPart = MultiPartFormInstance.App.Get(lead_application.MultiPartFormInstanceID.Value);
					multiPart.StartedOn = DateTime.UtcNow.ToProperString();

					result = result + MultiPartFormInstance.App.Update(multiPart);
				}

				return result;
			}

            /// <summary>
            /// What completing the form instance costs: each Fee / Fee with Discount item of its
            /// form (its FeeAmount, less its DiscountAmount when the discount was taken; with
            /// AgreedOnly, only the fees agreed to) as MPF details; and, when the instance is a
            /// lead contract's, the amount due with the contract (and to JalmeVo) with their line
            /// items and the contract's payment plan policy.
            /// </summary>
            public static MultiPartFormFeeStructure GetFeeStructure(Guid MultiPartFormInstanceID, bool AgreedOnly)
            {
                // All four lists start empty, so callers never see a null list; CreditDetails is
                // not filled by this method.
                var retval = new MultiPartFormFeeStructure
                {
                    MPFDetails = new List<PickListItem>(),
                    ContractDetails = new List<PickListItem>(),
                    JalmeVoDetails = new List<PickListItem>(),
                    CreditDetails = new List<PickListItem>()
                };
                // The two MPFBaseIDs identify the Fee and Fee with Discount item types, and are
                // read from fresh view objects.
                var fee_base = new Views.FeeMPFView().MPFBaseID;
                var fee_discount_base = new Views.FeeWithDiscountMPFView().MPFBaseID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var instance = ctx.tw_MultiPartFormInstances.FirstOrDefault(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID);
                    if (instance == null)
                        return null;
                    // Ordering by page order, then item order, keeps MPFDetails in the order the
                    // form shows its fees.
                    var items = (from i in ctx.tw_MultiPartFormPageItems
                                 join p in ctx.tw_MultiPartFormPages on i.MultiPartFormPageID equals p.MultiPartFormPageID
                                 where p.MultiPartFormID == instance.MultiPartFormID && (i.MPFBaseID == fee_base || i.MPFBaseID == fee_discount_base)
                                 orderby p.Order, i.Order
                                 select new { i.MultiPartFormPageItemID, i.MPFBaseID, i.Title }).ToList();
                    var item_ids = items.Select(x => x.MultiPartFormPageItemID).ToList();
                    // Design values and answers for all fee items are loaded once, then searched
                    // in memory for each item.
                    var design = ctx.tw_MultiPartFormPageItemDatas.Where(x => item_ids.Contains(x.MultiPartFormPageItemID)).ToList();
                    var answers = ctx.tw_MultiPartFormInstanceDatas.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID && item_ids.Contains(x.MultiPartFormPageItemID)).ToList();
                    foreach (var item in items)
                    {
                        // Yields the first design TextValue of the named property for the current
                        // item, or null when none exists.
                        Func<string, string> designValue = name => design.Where(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID && x.PropertyName == name).Select(x => x.TextValue).FirstOrDefault();
                        // Only an answer whose text equals "True", ignoring case, counts as
                        // agreed.
                        Func<string, bool> answered = name => answers.Any(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID && x.PropertyName == name && string.Equals(x.TextValue, "True", StringComparison.OrdinalIgnoreCase));
                        if (AgreedOnly && !answered("Agree"))
                            continue;
                        // Example: FeeAmount "150", DiscountAgree answered "True" and
                        // DiscountAmount "25" give 125. Convert.ToDecimal uses the current culture
                        // and throws on text that is not a number.
                        decimal amount = string.IsNullOrEmpty(designValue("FeeAmount")) ? 0M : Convert.ToDecimal(designValue("FeeAmount"));
                        if (item.MPFBaseID == fee_discount_base && answered("DiscountAgree") && !string.IsNullOrEmpty(designValue("DiscountAmount")))
                            amount -= Convert.ToDecimal(designValue("DiscountAmount"));
                        // Zero amounts are skipped, including a fee fully cancelled by its
                        // discount; a discount larger than the fee leaves a negative amount, which
                        // is kept.
                        if (amount == 0)
                            continue;
                        retval.MPFAmount += amount;
                        // The label falls back from the FeeTitle design value to the item's Title,
                        // then to "Fee".
                        retval.MPFDetails.Add(new PickListItem(designValue("FeeTitle") ?? item.Title ?? "Fee", string.Format("{0:C2}", amount)));
                    }
                }
                // Formatted even when no item was counted; "C2" uses the current culture's
                // currency format.
                retval.MPFAmountDisplay = string.Format("{0:C2}", retval.MPFAmount);

                // Only the first lead contract linked to the instance is used.
                var contract = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).FirstOrDefault();
                if (contract != null)
                {
                    var summary = LeadContract.App.GetLeadContractSummary(contract.LeadContractID);
                    retval.ContractAmount = summary.AmountDueWithContract;
                    // A null line item list is treated as empty.
                    foreach (var li in summary.DueWithContractLineItems ?? new List<InvoiceLineItem.Full>())
                        retval.ContractDetails.Add(new PickListItem(li.Description, string.Format("{0:C2}", li.TotalAmount)));
                    retval.JalmeVoTotalAmount = summary.AmountDueWithContractToJalmeVo;
                    foreach (var li in summary.JalmeVoDueWithContractLineItems ?? new List<InvoiceLineItem.Full>())
                        retval.JalmeVoDetails.Add(new PickListItem(li.Description, string.Format("{0:C2}", li.TotalAmount)));
                    retval.PaymentPlanPolicy = summary.PaymentPlanPolicy;
                    retval.ProcessingFeeNotePublic = summary.PaymentPlanPolicyFeeNotePublic;
                }
                // With no contract, these show whatever the two amounts hold by default.
                retval.ContractAmountDisplay = string.Format("{0:C2}", retval.ContractAmount);
                retval.JalmeVoTotalAmountDisplay = string.Format("{0:C2}", retval.JalmeVoTotalAmount);
                return retval;
            }

            /// <summary>
            /// Completes the form with its payment when tuition management is off: the same
            /// completion, invoices, donation, payment and report as CompleteWithPayment, but no
            /// family account credit is applied (the payment options offer that credit only under
            /// tuition management). postedBy is the person the donation is made for.
            /// </summary>
            public static ValidationResultCollection CompleteWithPaymentPreTM(Guid instanceID, string signature, PaymentOptionsShape payShape, bool donateExtraForFees, string givingName, decimal? amountToDonate, Guid? donorProfileID, Guid? postedBy, bool isOfflineSignature)
            {
                // Changes the caller's payShape object itself before handing it on.
                payShape.UseAccountCredit = false;
                return CompleteWithPayment(instanceID, signature, payShape, donateExtraForFees, givingName, amountToDonate, donorProfileID, postedBy, isOfflineSignature);
            }
		}
    }
}

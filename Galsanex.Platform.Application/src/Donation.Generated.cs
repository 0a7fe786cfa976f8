/*
 * Defines the Donation data object and its App class of static queries and commands over donation
 * rows, read through a LINQ to SQL PlatformDataContext. Each foreign-key column gets two helpers.
 * A GetBy method adds a column filter to a QueryModifier and runs the base Search. A NewWith
 * method seeds a new Donation with that key. Searches made for a signed-in user are narrowed to
 * donor profiles joined to that user's person. Multi-step writes, such as saving a donation form,
 * renewing a pledge or deleting a parent's donations, run in read-committed transaction scopes
 * that complete only when every ValidationResultCollection step succeeded.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
#pragma warning disable 612 


namespace Galsanex.Platform.Application
{
	public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
	{

		/// <summary>
		/// Sortable and searchable with a StringLength of 50; the two text-area fields below are
		/// searchable but not sortable.
		/// </summary>
		[NiceNameAttribute("Credit Card Last Four"), SortableAttribute, DataFieldAttribute, DoNotEncodeAttribute, SearchableAttribute, StringLength(50)]
		public string CreditCardLastFour {get; set;}

		[NiceNameAttribute("Value Received"), SortableAttribute, DataFieldAttribute, DoNotEncodeAttribute]
		public decimal? ValueReceived {get; set;}

		/// <summary>
		/// Shown as a date only; it stays null until a received value is recorded.
		/// </summary>
		[NiceNameAttribute("Value Received Date"), SortableAttribute, DataFieldAttribute, DoNotEncodeAttribute, DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly), ManagedDate]
		public DateTime? ValueReceivedDate {get; set;}

		[NiceNameAttribute("Value Received Description"), DataFieldAttribute, DoNotEncodeAttribute, SearchableAttribute, IsTextAreaAttribute, NewValue("")]
		public string ValueReceivedDescription {get; set;}

		[NiceNameAttribute("Tracking Data"), DataFieldAttribute, DoNotEncodeAttribute, SearchableAttribute, IsTextAreaAttribute, NewValue("")]
		public string TrackingData {get; set;}

		public Donation()
      : base()
		{
		}

		public Donation(tw_Donation obj)
      : base(obj)
		{
		}

		/// <summary>
		/// Builds a new context on every call, so the caller owns it and must dispose it, as the
		/// using blocks below do. LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a
		/// single command to run for ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString())
			{ CommandTimeout = 36000 };
		}

		/// <summary>
		/// GetDataContext is an instance method that reads the connection string, so a throwaway
		/// Donation is built only to reach it. Each read of this property returns a fresh context
		/// for the caller to dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new Donation().GetDataContext() as PlatformDataContext;
			}
		}

		public override Type GetEditorViewType()
		{
			return typeof(Galsanex.Platform.Application.Views.DonationView);
		}		

		#region IUserAware
		
		/// <summary>
		/// Without a signed-in user, or when no Person matches that user, the query comes back
		/// unfiltered. Otherwise only donations whose DonorProfileID is joined to the user's person
		/// are kept. The lookup is composed into the expression, so it becomes part of the same SQL
		/// query instead of running first.
		/// </summary>
		IQueryable<Donation.Full> IUserAware<Donation.Full>.ApplyUserAwareExpression(System.Data.Linq.DataContext Context, IQueryable<Donation.Full> Query)
		{
			Guid? id = PermissionHelper.CurrentUserID;
			if (id == null)
			{
				return Query;
			}

			// id is known to be non-null here, so ToString yields the Guid text that GetByUserID
			// matches.
			Person.Full p = Person.App.GetByUserID(id.ToString());
			if (p == null)
			{
				return Query;
			}

			// Copied to a local so the expression captures a plain Guid rather than the Person
			// object.
			var personid = p.PersonID;

			return Query.Where(x => Context.GetTable<tw_DonorProfileJoin>()
				.Where(j => j.ParentID == personid)
				.Select(y => y.DonorProfileID)
				.Contains(x.DonorProfileID));
		}

		#endregion //IUserAware
        
		/// <summary>
		/// Counts what Apply returns for a modifier that carries only the filter or
		/// filter-condition ID. The count runs before the context is disposed.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier _qm = new QueryModifier();
			_qm.FilterID = FilterIDOrFilterConditionID;

			using (var ctx = NewDataContext)
			{
				IQueryable<Full> q = Donation.App.search_query(ctx, _qm);
				return q.Apply(ctx, _qm).Count();
			}
		}

		/// <summary>
		/// This class id is passed with a DonationID when a payment is attached to a donation in
		/// SaveNewDonationFromShape.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 1500;
		}

		public override string SecurableName
		{
			get
			{
				return "Donation";
			}
		}
		
		#region Generated Application Class
		
		public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, System.Guid, Donation.App>
		{
			/// <summary>
			/// Every GetBy method here follows the same steps. A null modifier is replaced with a
			/// new one. The filter is then added to the caller's own modifier object, not a copy.
			/// The key goes in as text tagged with its type name.
			/// </summary>
			public static PagedResult<Donation.Full> GetByDonationAppealID(Guid DonationAppealID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonationAppealID", "System.Guid", DonationAppealID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			/// Every NewWith method hands the base New a one-entry ParameterDictionary keyed by the
			/// column name, so the new donation starts with that key set.
			/// </summary>
			public static Donation NewWithDonationAppealID(Guid DonationAppealID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonationAppealID", DonationAppealID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByDonationCampaignID(Guid DonationCampaignID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonationCampaignID", "System.Guid", DonationCampaignID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithDonationCampaignID(Guid DonationCampaignID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonationCampaignID", DonationCampaignID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByDonationTemplateID(Guid DonationTemplateID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonationTemplateID", "System.Guid", DonationTemplateID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithDonationTemplateID(Guid DonationTemplateID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonationTemplateID", DonationTemplateID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByDonationTemplateGivingLevelID(Guid DonationTemplateGivingLevelID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonationTemplateGivingLevelID", "System.Guid", DonationTemplateGivingLevelID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithDonationTemplateGivingLevelID(Guid DonationTemplateGivingLevelID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonationTemplateGivingLevelID", DonationTemplateGivingLevelID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByDonorProfileID(Guid DonorProfileID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonorProfileID", "System.Guid", DonorProfileID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithDonorProfileID(Guid DonorProfileID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonorProfileID", DonorProfileID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByFundID(Guid FundID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("FundID", "System.Guid", FundID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithFundID(Guid FundID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("FundID", FundID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithMetaDataGroupID(Guid MetaDataGroupID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetBySolicitorPersonID(Guid SolicitorPersonID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("SolicitorPersonID", "System.Guid", SolicitorPersonID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithSolicitorPersonID(Guid SolicitorPersonID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("SolicitorPersonID", SolicitorPersonID));
				return newObj;
			}

			/// <summary>
			/// The only integer key in this class, so the filter is tagged System.Int32 rather than
			/// System.Guid.
			/// </summary>
			public static PagedResult<Donation.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithParentSystemClassID(int ParentSystemClassID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByInitialThankYouID(Guid InitialThankYouID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("InitialThankYouID", "System.Guid", InitialThankYouID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithInitialThankYouID(Guid InitialThankYouID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("InitialThankYouID", InitialThankYouID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByPledgeCompleteThankYouID(Guid PledgeCompleteThankYouID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("PledgeCompleteThankYouID", "System.Guid", PledgeCompleteThankYouID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithPledgeCompleteThankYouID(Guid PledgeCompleteThankYouID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("PledgeCompleteThankYouID", PledgeCompleteThankYouID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByYearEndThankYouID(Guid YearEndThankYouID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("YearEndThankYouID", "System.Guid", YearEndThankYouID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithYearEndThankYouID(Guid YearEndThankYouID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("YearEndThankYouID", YearEndThankYouID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByRecurringGiftThankYouID(Guid RecurringGiftThankYouID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("RecurringGiftThankYouID", "System.Guid", RecurringGiftThankYouID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithRecurringGiftThankYouID(Guid RecurringGiftThankYouID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("RecurringGiftThankYouID", RecurringGiftThankYouID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByDonationRecurTemplateID(Guid DonationRecurTemplateID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("DonationRecurTemplateID", "System.Guid", DonationRecurTemplateID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithDonationRecurTemplateID(Guid DonationRecurTemplateID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("DonationRecurTemplateID", DonationRecurTemplateID));
				return newObj;
			}

			public static PagedResult<Donation.Full> GetByInvoiceID(Guid InvoiceID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("InvoiceID", "System.Guid", InvoiceID.ToString()));

				return Search(modifier);
			}

			public static Donation NewWithInvoiceID(Guid InvoiceID)
			{
				Donation newObj = New(new ParameterDictionary().AddTo("InvoiceID", InvoiceID));
				return newObj;
			}
			
			/// <summary>
			/// ParentID and ParentSystemClassID together name the owning record and its class. They
			/// are set after the base New, so they override whatever New put there.
			/// </summary>
			public static Donation New(Guid ParentID, int ParentSystemClassID)
			{
				Donation __t = New();
				__t.ParentID = ParentID;
				__t.ParentSystemClassID = ParentSystemClassID;
				return __t;
			}
			/// <summary>
			/// AddTo and DeleteByParentID both use this search with a null modifier to list a
			/// parent's donations.
			/// </summary>
			public static PagedResult<Donation.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				if (modifier == null)
				{
					modifier = new QueryModifier();
				}

				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			/// The donor's donations: those given in its name and those of every donor profile it
			/// is joined to (a person's or a company's Donations tab).
			/// </summary>
			public static PagedResult<Donation.Full> GetAllForDonor(Guid ParentID, QueryModifier modifier = null)
			{
				// Keeps a donation when it was made directly under ParentID, or when its
				// DonorProfileID appears in a join row whose ParentID matches. Apply runs inside
				// the using block, before the context is disposed.
				using (var ctx = NewDataContext)
				{
					return search_query(ctx, modifier)
						.Where(x => x.ParentID == ParentID
							|| ctx.tw_DonorProfileJoins.Where(j => j.ParentID == ParentID).Select(j => j.DonorProfileID).Contains(x.DonorProfileID))
						.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Scans the parent's donations for DonationID. On a match it returns Success and
			/// writes nothing, so a second call with the same IDs is a no-op. Otherwise it builds a
			/// donation carrying both parent fields and the given DonationID and passes it to
			/// Update.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid DonationID, Guid ParentID, int ParentSystemClassID)
			{
				bool IsAlreadyInParent = false;
				PagedResult<Donation.Full> __pr__ = GetByParentID(ParentID, null);
				if (__pr__ != null && __pr__.TotalRecords > 0)
				{
					foreach (Donation.Full existing in __pr__)
					{
						if (existing.DonationID == DonationID)
						{
							IsAlreadyInParent = true;
							break;
						}
					}
				}

				if (!IsAlreadyInParent)
				{
					Donation __t = New(ParentID, ParentSystemClassID);
					__t.DonationID = DonationID;

					return Update(__t);
				}
				else
				{
					return ValidationResultCollection.Success;
				}
			}

			/// <summary>
			/// Deletes the parent's donations one at a time inside one transaction and sums the
			/// results. The loop stops at the first failure. Example: with three donations and a
			/// failure on the second, the third is never tried, and the uncompleted scope is
			/// disposed.
			/// </summary>
			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				using (TransactionScope __trans = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection vrc_all = ValidationResultCollection.Success;

					PagedResult<Donation.Full> __pr__ = GetByParentID(ParentID, null);
					if (__pr__ != null)
					{
						foreach (Donation.Full obj in __pr__)
						{
							ValidationResultCollection vrc = Delete(obj, true);
							vrc_all += vrc;
							if (!vrc.WasSuccessful)
							{
								break;
							}
						}
					}

					if (vrc_all.WasSuccessful)
						__trans.Complete();

					return vrc_all;
				}
			}

			/// <summary>
			/// The Join is written only after the Target succeeded. The scope completes only when
			/// both writes worked.
			/// </summary>
			public static ValidationResultCollection Update(Donation.Composite comp)
			{
				ValidationResultCollection __ret__ = ValidationResultCollection.Success;

				using (TransactionScope __trans = TransactionHelper.NewReadCommitted())
				{
					__ret__ += Update(comp.Target);
					if (__ret__.WasSuccessful)
					{
            __ret__ += Update(comp.Join);
					}

					if (__ret__.WasSuccessful)
						__trans.Complete();
				}

				return __ret__;
			}

			/// <summary>
			/// The reverse of CompletePledge: a "Completed Pledge" no longer paid in full (a
			/// payment was removed) goes back to "Open Pledge".
			/// </summary>
			public static ValidationResultCollection UnCompletePledge(Guid DonationID)
			{
				// Returns Success without writing when the donation is missing, is not a Completed
				// Pledge, or is still paid in full, with a null AmountPaid counted as 0. Example:
				// Amount 100 and AmountPaid 60 becomes Open Pledge, while AmountPaid 100 is left
				// alone. GetFull supplies AmountPaid; Get supplies the object that Update saves.
				var donation = GetFull(DonationID);
				if (donation == null || donation.DonationType != "Completed Pledge" || (donation.AmountPaid ?? 0M) >= donation.Amount)
					return ValidationResultCollection.Success;
				var d = Get(DonationID);
				d.DonationType = "Open Pledge";
				return Update(d);
			}

			/// <summary>
			/// The donations already in the thank-you batch for its kind (Initial, Pledge
			/// Complete, Year-End, Recurring Gifts), narrowed by donation type as
			/// GetLackingThankYou does.
			/// </summary>
			public static PagedResult<Donation.Full> GetForThankYou(Guid ThankYouID, string ThankYouType, string DonationType, QueryModifier modifier)
			{
				// An unrecognised ThankYouType adds no batch filter. Any DonationType other than
				// the four listed, null included, adds no type filter. Apply runs before the
				// context is disposed.
				using (var dc = NewDataContext)
				{
					var query = search_query(dc, modifier);
					if (ThankYouType == "Initial")
						query = query.Where(d => d.InitialThankYouID == ThankYouID);
					else if (ThankYouType == "Pledge Complete")
						query = query.Where(d => d.PledgeCompleteThankYouID == ThankYouID);
					else if (ThankYouType == "Year-End")
						query = query.Where(d => d.YearEndThankYouID == ThankYouID);
					else if (ThankYouType == "Recurring Gifts")
						query = query.Where(d => d.RecurringGiftThankYouID == ThankYouID);
					// In this list "Pledge" means completed pledges. The parameter is reassigned
					// before the lambda below captures it, so the query compares against
					// "Completed Pledge".
					if (DonationType == "Pledge")
						DonationType = "Completed Pledge";
					if (DonationType == "Gift" || DonationType == "Open Pledge" || DonationType == "Completed Pledge" || DonationType == "Recur Gift")
						query = query.Where(d => d.DonationType == DonationType);
					return query.Apply(dc, modifier);
				}
			}

			/// <summary>
			/// The Renewable Pledges list: pledges (open or completed) marked Renewable that no
			/// donation has been renewed from yet.
			/// </summary>
			public static PagedResult<Donation.Full> SearchRenewablePledges(QueryModifier modifier)
			{
				using (var dc = NewDataContext)
				{
					// Stays an unexecuted query and becomes a NOT IN subquery. A pledge leaves the
					// list once any donation names it as RenewedFromDonationID.
					var renewed = dc.tw_Donations.Where(x => x.RenewedFromDonationID != null).Select(x => x.RenewedFromDonationID.Value);
					return search_query(dc, modifier).Where(d => d.Renewable && (d.DonationType == "Open Pledge" || d.DonationType == "Completed Pledge") && !renewed.Contains(d.DonationID)).Apply(dc, modifier);
				}
			}

			/// <summary>
			/// Renews a pledge from the Renewable Pledges list: a new open pledge for the same
			/// donor, giving name, amount, fund, campaign, appeal and payment terms, starting today
			/// and paid offline, itself renewable and renewed from the pledge (which so leaves the
			/// list).
			/// </summary>
			public static ValidationResultCollection Renew(Guid DonationID)
			{
				// Once together with PaySomeNowAndInstallmentsOffline sends the shape down the
				// pledge path of SaveNewDonationFromShape, which gives it an offline payment
				// schedule.
				var pledge = Get(DonationID);
				if (pledge == null)
					return ValidationResultCollection.CreateException("The pledge does not exist!");

				var shape = new AdminDonationShape(pledge.DonorProfileID, pledge.ParentID, pledge.ParentSystemClassID);
				shape.GiveOption = "Once";
				shape.GiveOncePaymentScheduleChoice = "PaySomeNowAndInstallmentsOffline";
				shape.OneTimeAmount = shape.Amount = pledge.Amount;
				shape.GivingName = pledge.GivingName;
				shape.DonationTemplateID = pledge.DonationTemplateID;
				shape.FundID = pledge.FundID;
				shape.DonationCampaignID = pledge.DonationCampaignID;
				shape.DonationAppealID = pledge.DonationAppealID;
				shape.SolicitorPersonID = pledge.SolicitorPersonID;
				// The payment terms are copied only when both counts are present; otherwise the
				// shape keeps its own schedule values.
				if (pledge.PledgeEveryCount.HasValue && pledge.PledgeForCount.HasValue)
				{
					shape.PledgeEveryCount = pledge.PledgeEveryCount.Value;
					shape.PledgeEveryInterval = pledge.PledgeEveryInterval;
					shape.PledgeForCount = pledge.PledgeForCount.Value;
					shape.PledgeForInterval = pledge.PledgeForInterval;
				}

				// The save and the marking of the new pledge share this scope, which completes
				// only when both succeeded.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var rtn = SaveNewDonationFromShape(shape);
					// On success, Data holds DonationID rather than DonationRecurTemplateID,
					// because GiveOption is Once. A failed save gives null, and the Update is
					// skipped.
					var renewalID = rtn.WasSuccessful ? (rtn.Data as ParameterDictionary).GetValueOr<Guid?>("DonationID", null) : null;
					if (renewalID.HasValue)
						rtn += Update(renewalID.Value, new ParameterDictionary().AddTo("Renewable", true).AddTo("RenewedFromDonationID", (Guid?)DonationID));
					if (rtn.WasSuccessful)
						scope.Complete();
					return rtn;
				}
			}

			/// <summary>
			/// Records the gift for one settled payment of an online recurring gift: a new gift on
			/// the recurring gift, paid by the settled transaction.
			/// </summary>
			public static ValidationResultCollection CreateNewPayNowGiftForRecur(Guid DonationRecurTemplateID, IDonationShape Shape, string TransactionId, string PaymentDate)
			{
				// Once together with PayNow makes the gift path of SaveNewDonationFromShape emit a
				// gift. The DonationRecurTemplateID set here then turns its type into "Recur
				// Gift". TransactionId is written into the shape's existing PaymentOptions.
				Shape.DonationRecurTemplateID = DonationRecurTemplateID;
				Shape.IsActualizedRecurGift = true;
				Shape.GiveOption = "Once";
				Shape.GiveOncePaymentScheduleChoice = "PayNow";
				Shape.PaymentOptions.TransactionId = TransactionId;
				var admin = Shape as AdminDonationShape;
				// For an admin shape, the settlement date becomes both the payment date and the
				// donated-on date.
				if (admin != null)
				{
					admin.PaymentDate = PaymentDate;
					admin.OverrideDonatedOnDate = PaymentDate;
				}
				return SaveNewDonationFromShape(Shape);
			}

			/// <summary>
			/// Saves a new donation from a donation form: donor records first, then the shape's
			/// own checks; a recurring gift becomes a recurring gift record (with its
			/// subscriptions online, or its offline schedule); a gift or pledge becomes a donation
			/// with its invoice, paid now (gift, or a pledge's initial payment) offline or online,
			/// and a pledge gets its payment schedule and, online, its subscriptions. An online
			/// charge is finalized only when everything saved, else voided. Data holds the new
			/// DonationID or DonationRecurTemplateID.
			/// </summary>
			public static ValidationResultCollection SaveNewDonationFromShape(IDonationShape Shape)
			{
				// Shape is passed by ref, so it may come back as a different object. Parent and
				// donor profile are settled before Validate runs on the shape.
				var rtn = ReconcileParentAndProfileForShape(ref Shape);
				if (!rtn.WasSuccessful)
					return rtn;
				rtn += Shape.Validate();
				if (!rtn.WasSuccessful)
					return rtn;

				var data = new ParameterDictionary();
				// A missing PaymentOptions becomes mode None. In the one-time branch, None matches
				// neither Offline nor AuthorizeNet, so nothing is paid now. In the recurring
				// branch, any mode other than Offline takes the online path.
				var payment = Shape.PaymentOptions ?? new PaymentOptionsShape { PaymentMode = "None" };
				// Only the AuthorizeNet charge in the one-time branch sets this. Near the end it
				// is finalized or voided, depending on the overall result.
				FinalizeAuthNetTransactionPayload payload = null;
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					if (Shape.GiveOption == "Recur")
					{
						var rec = new RecurringGiftShape { PaymentOptions = payment, MetaDatas = Shape.MetaDatas };
						// The ID is chosen here, so the same key goes to the Update call, to the
						// subscription or schedule step and into the returned Data.
						rec.DonationRecurTemplateID = Guid.NewGuid();
						// These .Value reads require that ReconcileParentAndProfileForShape filled
						// ParentID, ParentSystemClassID and DonorProfileID; a null would throw
						// InvalidOperationException.
						rec.ParentID = Shape.ParentID.Value;
						rec.ParentSystemClassID = Shape.ParentSystemClassID.Value;
						rec.DonorProfileID = Shape.DonorProfileID.Value;
						rec.DonationTemplateID = Shape.DonationTemplateID;
						rec.DonationCampaignID = Shape.DonationCampaignID;
						rec.DonationAppealID = Shape.DonationAppealID;
						rec.FundID = Shape.FundID;
						rec.StartDate = Shape.StartDate;
						rec.Amount = Shape.Amount ?? 0M;
						rec.RecurType = Shape.RecurType;
						rec.DaysOfMonth = Shape.DaysOfMonth;
						rec.RecurEveryInterval = Shape.RecurEveryInterval;
						rec.RecurEveryCount = Shape.RecurEveryCount;
						rec.GivingName = Shape.GivingName;
						rec.InHonorOf = Shape.InHonorOf;
						rec.InMemoryOf = Shape.InMemoryOf;
						rec.MetaDataGroupID = Shape.MetaDataGroupID;
						rec.DonateAnonymously = Shape.DonateAnonymously;
						rec.GiftMatchingName = Shape.GiftMatchingName;
						rec.TrackingData = Shape.TrackingData;
						var admin = Shape as AdminDonationShape;
						if (admin != null)
						{
							rec.Note = admin.Note;
							rec.DonorsNote = admin.DonorsNote;
							rec.PersonalizedNote = admin.PersonalizedNote;
							rec.SolicitorPersonID = admin.SolicitorPersonID;
							rec.AutomaticExternalPayments = admin.AutomaticExternalPayments;
						}
						// The returned template's OfflinePayments flag decides below whether
						// subscriptions are created or an offline schedule is reconciled.
						var template = payment.PaymentMode == "Offline" ? rec.ApplyOfflinePaymentChangesToRecur(rec) : rec.ApplyOnlinePaymentChangesToRecur(rec);
						var changes = new ParameterDictionary(template);
						changes["MetaDatas"] = Shape.MetaDatas;
						rtn += DonationRecurTemplate.App.Update(template.DonationRecurTemplateID, changes);
						if (rtn.WasSuccessful)
						{
							if (!template.OfflinePayments)
								rtn += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape(template.DonationRecurTemplateID, new DonationRecurTemplate().GetSystemClassId(), rec);
							else
								rtn += DonationRecurTemplateSchedule.App.ReconcileForRecur(template.DonationRecurTemplateID);
						}
						// Recorded whether or not the steps succeeded.
						data["DonationRecurTemplateID"] = (Guid?)template.DonationRecurTemplateID;
					}
					else
					{
						var choice = Shape.GiveOncePaymentScheduleChoice;
						// An in-kind gift is forced to PayNow, so it is emitted as a gift.
						if (Shape.GiveOption == "InKind")
							Shape.GiveOncePaymentScheduleChoice = choice = "PayNow";
						// Only PayNow and LogPastDonation emit a gift; every other choice, after
						// the rewrites below, emits a pledge.
						bool gift = choice == "PayNow" || choice == "LogPastDonation";
						bool billLater = choice == "BillMeLater";
						if (billLater)
						{
							// Billed later: an open pledge of one offline payment, nothing paid now.
							Shape.GiveOncePaymentScheduleChoice = choice = "PaySomeNowAndInstallmentsOffline";
							Shape.PledgeInitialPaymentAmount = 0;
						}
						// The schedule is one payment: every 1 MONTH for 1 MONTH. Future starts it
						// on FuturePayDate, while BillMeLater keeps the shape's existing
						// PledgeStartDate.
						if (choice == "Future" || billLater)
						{
							// A future payment (or a bill for later) is a pledge of one payment.
							Shape.PledgeScheduleType = "Periodic";
							if (choice == "Future")
								Shape.PledgeStartDate = Shape.FuturePayDate;
							Shape.PledgeEveryCount = 1;
							Shape.PledgeEveryInterval = "MONTH";
							Shape.PledgeForCount = 1;
							Shape.PledgeForInterval = "MONTH";
						}
						var donation = gift ? Shape.EmitGift() : Shape.EmitPledge();
						// A donation tied to a recurring gift is typed "Recur Gift" whether it was
						// emitted as a gift or as a pledge.
						if (Shape.DonationRecurTemplateID.HasValue)
						{
							donation.DonationRecurTemplateID = Shape.DonationRecurTemplateID;
							donation.DonationType = "Recur Gift";
						}
						// The in-kind amount comes from Shape.Amount, with null taken as 0. No
						// invoice is created below for in-kind gifts, so none of the payment steps
						// run for them.
						if (Shape.GiveOption == "InKind")
						{
							donation.InKind = true;
							donation.InKindDescription = Shape.InKindDescription;
							donation.InKindPerceivedValue = Shape.InKindPerceivedValue;
							donation.InKindFairMarketValue = Shape.InKindFairMarketValue;
							donation.Amount = Shape.Amount ?? 0M;
						}

						Invoice invoice = null;
						if (!donation.InKind)
						{
							// The invoice total, subtotal, invoice date and due date all mirror
							// the donation.
							invoice = Invoice.App.New(donation.ParentID, donation.ParentSystemClassID, donation.GivingName);
							invoice.Amount = invoice.SubTotal = donation.Amount;
							invoice.InvoiceDate = invoice.DueDate = donation.DonatedOn;
							invoice.InvoiceDescription = $"{Shape.AuthNetDescriptionGiveOption()} from {donation.GivingName}";
							invoice.Terms = "Due on Receipt";
							var items = new List<InvoiceLineItem>();
							// The line item's accounting item is chosen by the type
							// "donation.gift" or "donation.pledge". When none exists, the invoice
							// is saved with no line items.
							var accountingItem = AccountingItem.App.GetByInvoiceLineItemType(gift ? "donation.gift" : "donation.pledge").FirstOrDefault();
							if (accountingItem != null)
							{
								var li = InvoiceLineItem.App.NewWithInvoiceID(invoice.InvoiceID);
								li.Description = invoice.InvoiceDescription;
								li.Quantity = 1;
								li.Rate = li.TotalAmount = donation.Amount;
								li.AccountingItemID = accountingItem.AccountingItemID;
								li.AccountingClassID = accountingItem.DefaultAccountingClassID;
								items.Add(li);
							}
							rtn += Invoice.App.Update(invoice, items);
							donation.InvoiceID = invoice.InvoiceID;
						}
						// The donation is saved only if the invoice saved.
						if (rtn.WasSuccessful)
							rtn += UpdateWithMetaData(donation, Shape.MetaDatas, false, Shape.AllowInsertOnlyByDonationID);
						// Set even on failure, so Data always names the ID that was tried.
						data["DonationID"] = (Guid?)donation.DonationID;

						// What is paid now: the whole gift, or a pledge's initial payment.
						decimal payNow = gift ? donation.Amount : (Shape.PledgeInitialPaymentAmount ?? 0M);
						// Future is skipped here because its single payment is left to the pledge
						// schedule and subscriptions set up below.
						if (rtn.WasSuccessful && invoice != null && payNow > 0 && choice != "Future")
						{
							string description = Shape.DescriptionForAuthnet ?? GetPaymentDescriptionFromShape(Shape);
							if (payment.PaymentMode == "Offline")
							{
								// The admin's PaymentDate is used when given; otherwise DonatedOn.
								var paidOn = (Shape as AdminDonationShape)?.PaymentDate;
								rtn += ApplyOfflinePaymentToPledge(donation.DonationID, payNow, payment, string.IsNullOrEmpty(paidOn) ? donation.DonatedOn : paidOn, false, description);
							}
							else if (payment.PaymentMode == "AuthorizeNet")
							{
								// The charge is returned as payload rather than completed here, so
								// it can still be voided if a later step fails.
								rtn += Payment.App.ApplyNewPaymentToInvoice(out payload, payNow, invoice.InvoiceID, donation.DonationID, donation.GetSystemClassId(), payment.OnlinePaymentType,
									null, payment.AsPaymentTypeCreditCardFull, null, null, null, payment.AsOnlineECheck, DateTime.Now, null, description, payment.AsPaymentTypeExternalFull, null, invoice.InvoiceNumber);
								if (rtn.WasSuccessful)
									rtn += ApplyOnlinePaymentInfoToDonationAndUpdate(donation.DonationID, payment);
							}
						}
						// Pledges only. Online subscriptions are added just for OnlineInstallments
						// and Future. The last argument tells that step whether part was already
						// paid now.
						if (rtn.WasSuccessful && invoice != null && !gift)
						{
							rtn += AttachDonationPaymentScheduleForPledge(donation.DonationID, invoice.InvoiceID, Shape, false, donation.DonatedOn.ToDateTimeNullable(), false);
							if (rtn.WasSuccessful && payment.PaymentMode == "AuthorizeNet" && (choice == "OnlineInstallments" || choice == "Future"))
								rtn += ReconcileSubscriptionsToPledge(donation.DonorProfileID, invoice.InvoiceID, donation.Amount, Shape, payment, false, donation.DonatedOn.ToDateTimeNullable(), payNow > 0);
						}
					}

					// The finalize result is added to rtn, so a failed finalize also keeps the
					// scope from completing.
					if (payload != null)
					{
						if (rtn.WasSuccessful)
							rtn += Payment.App.FinalizeAuthnetTransaction(payload);
						else
							Payment.App.VoidAuthnetTransaction(payload);
					}
					if (rtn.WasSuccessful)
						scope.Complete();
				}
				// Data is set after the scope is disposed, and on failure too.
				rtn.Data = data;
				return rtn;
			}

			/// <summary>
			/// Pays a declined pledge payment offline: the declined amount goes on the pledge of the
			/// declined payment's invoice, and the declined payment is marked resolved when that works.
			/// </summary>
			public static ValidationResultCollection ApplyOfflinePaymentForPledgeMissedPayment(Guid DeclinedPaymentID, PaymentOptionsShape Payment, string PaymentDate, bool SendConfirmationEmail, string Description)
			{
				// The declined payment's ParentID is looked up as an invoice ID, and the first
				// donation on that invoice receives the declined amount. The payment is marked
				// resolved only after that payment succeeded.
				var declined = DeclinedPayment.App.Get(DeclinedPaymentID);
				if (declined == null)
					return ValidationResultCollection.CreateException("The declined payment does not exist!");
				var donation = GetByInvoiceID(declined.ParentID).PagedData.FirstOrDefault();
				if (donation == null)
					return ValidationResultCollection.CreateException("No pledge was found for the declined payment.");
				var result = ApplyOfflinePaymentToPledge(donation.DonationID, declined.Amount, Payment, PaymentDate, SendConfirmationEmail, Description);
				if (result.WasSuccessful)
					result += DeclinedPayment.App.MarkAsResolved(DeclinedPaymentID);
				return result;
			}
		}
		
		#endregion
	}
}

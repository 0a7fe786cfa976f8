/*
 * Stores recurring-payment subscriptions tied to a polymorphic parent, identified by ParentID plus
 * ParentSystemClassID, and keeps them in step with the Authorize.Net recurring billing calls made
 * through SubscriptionActions. The nested App class holds the lookup, create, cancel and complete
 * logic. It writes a local row first, then calls the gateway, then writes the returned
 * subscription id back, all inside one read-committed transaction scope. Full adds display titles,
 * and Composite pairs a target row with a join row carrying the parent. Validates and
 * CascadingDelete hook into the save and delete paths, so any delete of a real subscription also
 * cancels it remotely.
 */
namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Linq;
	using System.Linq;
	using System.Linq.Expressions;
    using System.Transactions;
	using System.Web;

	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.AuthNet.Lib;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.ClientSettings;
	using Galsanex.Platform.Application.Data;
    using Galsanex.Platform.Application.Views;

	/// <summary>
	/// Save runs the nested Validates rule and delete runs the nested CascadingDelete hook, so
	/// every App.Update and App.Delete goes through them.
	/// </summary>
	[PaymentSubscription.Validates]
    [PaymentSubscription.CascadingDelete]
	public class PaymentSubscription: GalsanexPlatformObject<PaymentSubscription, tw_PaymentSubscription>
	{
        #region Properties

        /// <summary>
        /// Gets a fresh Guid on New(); NewComposite copies it onto the join row so both halves
        /// share one key.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Donation Subscription")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid PaymentSubscriptionID
        { get; set; }

        /// <summary>
        /// The owning record's key; its meaning depends on ParentSystemClassID, which says which
        /// table it points into.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID
        { get; set; }

        /// <summary>
        /// Chooses the parent type; the code compares it against Invoice and DonationRecurTemplate
        /// class ids to decide how to describe the parent.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID
        { get; set; }

        /// <summary>
        /// Holds the gateway subscription id; CreateSubscriptionForParent saves "unknown" here
        /// until the gateway call returns, and CascadingDelete skips remote cancellation for that
        /// value.
        /// </summary>
        [IsRequired]
        [NiceName("Subscription")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string SubscriptionId
        { get; set; }

        /// <summary>
        /// CreateSubscriptionForParent sets this to "unknown"; nothing shown in this class
        /// overwrites it afterwards.
        /// </summary>
        [IsRequired]
        [NiceName("Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string CustomerProfileId
        { get; set; }

        /// <summary>
        /// Kept as a string; the days-of-month path fills it from newDate.ToProperString().
        /// </summary>
        [IsRequired]
        [NiceName("Start Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string StartDate
        { get; set; }

        /// <summary>
        /// Validates rejects any value below 1, so 0.99 fails on save.
        /// </summary>
        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal Amount
        { get; set; }

        /// <summary>
        /// CreateSubscriptionForParent writes the Units it was given here; only "Weekly", "Monthly"
        /// or "Yearly" map to a gateway unit, and any other value is sent as null.
        /// </summary>
        [IsRequired]
        [NiceName("Interval Units")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string IntervalUnits
        { get; set; }

        /// <summary>
        /// The number of IntervalUnits between charges, for example 2 with "Weekly" for every two
        /// weeks; the days-of-month path always uses 1.
        /// </summary>
        [IsRequired]
        [NiceName("Length")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int Length
        { get; set; }

        /// <summary>
        /// Stored as 0 when the caller passes no occurrence count.
        /// </summary>
        [IsRequired]
        [NiceName("Total Occurrences")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int TotalOccurrences
        { get; set; }

        /// <summary>
        /// A null or empty value means not canceled; GetActiveFor relies on this, and
        /// CancelOrCompleteSubscriptions stamps it with the client's current time as a string.
        /// </summary>
        [NiceName("Canceled Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string CanceledDate
        { get; set; }

        /// <summary>
        /// Once true, the row drops out of GetActiveFor even though CanceledDate stays empty.
        /// </summary>
        [IsRequired]
        [NiceName("Complete")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Complete
        { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created
        { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy
        { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified
        { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy
        { get; set; }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Parameterless form used by the framework's New() and by NewDataContext to reach
        /// GetDataContext.
        /// </summary>
        public PaymentSubscription()
        {
        }

        /// <summary>
        /// Hydrates from the LINQ-to-SQL row via the base class.
        /// </summary>
        public PaymentSubscription(tw_PaymentSubscription obj)
            : base(obj)
        {
        }
        #endregion Constructors

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 gives each command up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a new context on every read; callers wrap it in using so each query disposes its
        /// own.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentSubscription().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Throws on every call, so this type has no system class id of its own and cannot be used
        /// as a ParentSystemClassID value.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PaymentSubscription does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "PaymentSubscription"; }
        }

        #region App

        /// <summary>
        /// Static data access and subscription workflow; search_query, Search, New, Update and
        /// Delete come from the generic base.
        /// </summary>
        public class App: GalsanexCrudApplicationLogic<PaymentSubscription, tw_PaymentSubscription, Full, Guid, App>
        {

        /// <summary>
        /// Adds the filter to the modifier the caller passes in, so a reused modifier keeps
        /// accumulating filters.
        /// </summary>
        public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
        {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
            return Search(modifier);
        }


	        #region Override PK

	        /// <summary>
	        /// Builds a new record with ParentSystemClassID preset through the parameter
	        /// dictionary, leaving ParentID at its default.
	        /// </summary>
	        public static PaymentSubscription NewWithParentSystemClassID(
	            int ParentSystemClassID
	)
	        {
	            var result = New(new ParameterDictionary().AddTo(
	                "ParentSystemClassID", ParentSystemClassID
	                    ));

	            return result;
	        }
            #endregion Override PK

	        // Version of New inheriting parent
	        public static PaymentSubscription New(
				Guid ParentID,
	            int ParentSystemClassID
	)
	        {
	            // Takes the defaults from New(), including a new PaymentSubscriptionID, then fills
	            // in the parent link.
	            PaymentSubscription result = New();
				result.ParentID = ParentID;
	            result.ParentSystemClassID = ParentSystemClassID;
	            return result;
	        }

	/// <summary>
	/// The Guid is passed as its string form and typed "System.Guid" so the column filter can parse
	/// it back.
	/// </summary>
	public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
	{
	    modifier = modifier ?? new QueryModifier();
	    modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
	    return Search(modifier);
	}

     	// adds the specified PaymentSubscriptionID if it is not already associated to ParentID
	public static ValidationResultCollection AddTo(Guid PaymentSubscriptionID, Guid ParentID, int ParentSystemClassID)
		{
			bool alreadyExisted = false;
			// Only the records this search returns are compared, one by one, against the requested
			// id.
			var similars = GetByParentID(ParentID, null);
			if (similars != null && similars.TotalRecords > 0)
			{
				foreach (var record in similars)
				{
					if (record.PaymentSubscriptionID == PaymentSubscriptionID)
					{
						alreadyExisted = true;
						break;
					}
				}
			}

			if (alreadyExisted == false)
			{
				// The new row takes the caller's id instead of the Guid New() generated, so saving
				// it links an existing id to the parent.
				var obj = New(ParentID, ParentSystemClassID);
				obj.PaymentSubscriptionID = PaymentSubscriptionID;
				return Update(obj);
			}
			return ValidationResultCollection.Success;
		}

         	// deletes all PaymentSubscriptions associated to ParentID
		public static ValidationResultCollection DeleteByParentID(Guid ParentID)
		{
            // All deletes for the parent share one transaction, and it is committed only if every
            // delete succeeds.
            using (var trans = TransactionHelper.NewReadCommitted())
            {
                var collection = ValidationResultCollection.Success;

                var everything = GetByParentID(ParentID, null);
                if (everything != null)
                {
                    foreach (PaymentSubscription.Full record in everything)
                    {
                        // Confirmed is true, so CascadingDelete also cancels each real gateway
                        // subscription before its row goes.
                        var subresult = Delete(record, true);
                        collection += subresult;
                        if (subresult.WasSuccessful == false)
                        {
                            // Stops at the first failure; the collection then reports failure and
                            // trans.Complete is skipped.
                            break;
                        }
                    }
                }
                if (collection.WasSuccessful)
                    trans.Complete();

                return collection;

            }
		}

#region Composite

	/// <summary>
	/// Saves Target before Join, and skips Join if Target fails; both commit or neither does.
	/// </summary>
	public static ValidationResultCollection Update(Composite comp)
{
	var results = ValidationResultCollection.Success;

    using (var trans = TransactionHelper.NewReadCommitted())
    {

	    results += Update(comp.Target);

	    if (results.WasSuccessful)
	    {
	        results += Update(comp.Join);
	    }

	    if (results.WasSuccessful)
	        trans.Complete();

        return results;
    }
}


		/// <summary>
		/// The context stays open until Apply has materialised the page, which is why the using
		/// block wraps the return.
		/// </summary>
		public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
		{
			using( PlatformDataContext ctx = NewDataContext )
			{
				var query = search_query_composite(ctx, modifier).Where( s => s.ParentID == ParentID );
				return query.Apply(ctx, modifier);
			}
		}

        	/// <summary>
        	/// Projects each row into a Composite, copying every column, including the parent
        	/// titles, from obj.
        	/// </summary>
        	public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
		{
			return
				from obj in search_query(ctx, modifier)
				join t in search_query(ctx, modifier)
				on obj.PaymentSubscriptionID equals t.PaymentSubscriptionID
				select new Composite
				{
					PaymentSubscriptionID = obj.PaymentSubscriptionID,
					ParentID = obj.ParentID,
					ParentSystemClassID = obj.ParentSystemClassID,
					SubscriptionId = obj.SubscriptionId,
					CustomerProfileId = obj.CustomerProfileId,
					StartDate = obj.StartDate,
					Amount = obj.Amount,
					IntervalUnits = obj.IntervalUnits,
					Length = obj.Length,
					TotalOccurrences = obj.TotalOccurrences,
					CanceledDate = obj.CanceledDate,
					Complete = obj.Complete,
					Created = obj.Created,
					CreatedBy = obj.CreatedBy,
					Modified = obj.Modified,
					ModifiedBy = obj.ModifiedBy,
					ParentSystemClassTitle = obj.ParentSystemClassTitle,
					ParentTitle = obj.ParentTitle,
				};
		}

		/// <summary>
		/// Filters on both keys and returns the first match, or null when the pair does not exist.
		/// </summary>
		public static Composite Get(Guid PaymentSubscriptionID, Guid ParentID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
			modifier.AddColumnFilter(new ColumnFilter("PaymentSubscriptionID", "System.Guid", PaymentSubscriptionID.ToString()));
			using( PlatformDataContext ctx = NewDataContext )
			{
				var query = search_query_composite(ctx, modifier).Select( s => s );
				return query.Apply(ctx, modifier).FirstOrDefault();
			}
		}



		/// <summary>
		/// The target gets a fresh id and the join is built with the parent link, then its id is
		/// overwritten with the target's, so both halves describe the same subscription.
		/// </summary>
		public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
		{
			PaymentSubscription new_obj = New();
			PaymentSubscription new_join = New(ParentID, ParentSystemClassID);
			new_join.PaymentSubscriptionID = new_obj.PaymentSubscriptionID;
			Composite comp = new Composite(new_obj, new_join);
			return comp;
		}

		/// <summary>
		/// When the target type carries an ExpandsTrait, the values it expands from From are
		/// applied onto the new composite.
		/// </summary>
		public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
		{
			Composite comp = NewComposite(ParentID, ParentSystemClassID);

			ExpandsTrait expandTrait = TraitAttribute.CreateOn<ExpandsTrait, PaymentSubscription>(comp.Target);

			if (expandTrait != null)
				comp.ApplyDictionary( expandTrait.Expand(From) );
			return comp;
		}

		/// <summary>
		/// Splits the flat composite into two objects by copying every matching property into each.
		/// </summary>
		public static ValidationResultCollection UpdateComposite(Composite obj)
		{
            using (var trans = TransactionHelper.NewReadCommitted())
            {
                PaymentSubscription targetObj = new PaymentSubscription();
                targetObj.CopyProperties(obj);

                PaymentSubscription join = new PaymentSubscription();
                join.CopyProperties(obj);

                var results = ValidationResultCollection.Success;

                // If saving the target raises FoundSimilar, the join is pointed at the id of the
                // existing similar record instead, and results stay successful so the join is
                // still saved.
                try
                {
                    results += Update(targetObj);
                }
                catch (FoundSimilar sim)
                {
                    join.PaymentSubscriptionID = sim.SimilarObject.GetValue<Guid>("PaymentSubscriptionID");
                }

                // The join is saved only when the target save did not report failure, and the
                // scope commits only if both succeeded.
                if (results.WasSuccessful)
                    results += Update(join);

                if (results.WasSuccessful)
                    trans.Complete();

                return results;
            }

		}
		#endregion Composite

        #region Subscription Logic
        /// <summary>
        /// A null ParentID drops the parent filter and returns active rows for every parent; active
        /// means CanceledDate null or empty and Complete false.
        /// </summary>
        public static List<Full> GetActiveFor(Guid? ParentID)
        {
            using (var ctx=NewDataContext)
            {
                return search_query(ctx, null)
                        .Where(x => ParentID==null || x.ParentID == ParentID)
                        .Where(x=>x.CanceledDate==null || x.CanceledDate=="")
                        .Where(x=>x.Complete==false)
                        .ToList();
            }
        }

        /// <summary>
        /// Passes null to GetActiveFor so no parent filter is applied.
        /// </summary>
        public static List<Full> GetAllActive()
        {
            return GetActiveFor(null);
        }

		/// <summary>
		/// Groups the payment schedules for the specified ParentID by amount and recurrence interval.
		/// </summary>
		public static ValidationResultCollection CreateAllSubscriptionsForPaymentSchedule(
			Guid ParentID,
			int ParentSystemClassID,
			string EmailAddress,
			decimal TotalAmount,
			List<PaymentSchedule.Full> PaymentSchedules,
			AVSInfo avs,
			object PaymentObject)
		{
			// Refuses to proceed when any subscription row already exists for the parent.
			var res = ValidationResultCollection.Success;

			// validate that subscriptions do not already exist:
			var subs = GetByParentID(ParentID, null);
			if (subs != null && subs.Count > 0)
				res.AddResult("", "Subscription already exists.");

			if (res.WasSuccessful == false)
				return res;

			// Sorting by due date before grouping keeps each amount group in date order, so each
			// schedule is compared with the one just before it at the same amount.
			var groubedByDueamount = PaymentSchedules.OrderBy(x => x.PaymentDueDate).GroupBy(g => g.AmountDue);
			// Maps a running subscription number to the schedules that share it; schedules filed
			// under the same number belong to one recurring series.
			Dictionary<int, List<PaymentSchedule.Full>> subscriptionsToCreate = new Dictionary<int, List<PaymentSchedule.Full>>();
			// Starts at 1 and only ever increases, so numbers are never reused across amount
			// groups.
			int curSubsID = 1;
			string prevUnit = "";

			foreach (var group in groubedByDueamount)
			{
				var curAmount = group.Key;
				var list = group.ToList();
				PaymentSchedule.Full prevSchedule = null;
				foreach (var sched in group)
				{
					// The first schedule of each amount group always opens a new series under the
					// current number.
					if (prevSchedule == null)
					{
						prevSchedule = sched;
						//if the prev is null it is the first of a new payment subscription so add it. 
						subscriptionsToCreate.AddSubscription(curSubsID, sched);
						continue;
					}

					DateTime curDate = sched.PaymentDueDate.ToDateTime();
					DateTime prevDate = prevSchedule.PaymentDueDate.ToDateTime();

					// Counts as weekly only when the next due date falls on the same weekday
					// exactly seven days later, for example the 3rd then the 10th of a month.
					if (curDate.DayOfWeek == prevDate.DayOfWeek && prevDate.AddDays(7).Date == curDate.Date)
					{
						// Records the detected interval on the schedule itself.
						sched.AuthNetRecurringUnits = "Weekly";
						if (prevUnit == "Weekly" || prevUnit == "")
						{
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
						}
						else
						{
							curSubsID++;
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
							prevUnit = "Weekly";
						}
					}
					else if (curDate.Date.Day == prevDate.Date.Day && curDate == prevDate.AddMonths(1))
					{
						sched.AuthNetRecurringUnits = "Monthly";
						if (prevUnit == "Monthly" || prevUnit == "")
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
						else
						{
							curSubsID++;
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
							prevUnit = "Monthly";
						}
					}
					else if ((curDate.Date.Day == prevDate.Date.Day) && (curDate.Date.Month == prevDate.Date.Month) && prevDate.Date.AddYears(1) == curDate.Date)
					{
						sched.AuthNetRecurringUnits = "Yearly";
						if (prevUnit == "Yearly" || prevUnit == "")
						{
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
						}
						else
						{
							curSubsID++;
							subscriptionsToCreate.AddSubscription(curSubsID, sched);
							prevUnit = "Yearly";
						}
					}
					else
					{
						// A gap that fits no pattern starts a new series for this schedule.
						curSubsID++;
						subscriptionsToCreate.AddSubscription(curSubsID, sched);
						prevUnit = "";
					}
					// The next schedule is compared with this one, not with the first of the
					// series.
					prevSchedule = sched;

				}
				//IF THE ENTIRE LIST IS PROCESSED INCREMENT THE SUBSCRIPTION ID
				curSubsID++;
				prevUnit = "";
			}

			return res;
		}

        /// <summary>
        /// Like GetActiveFor but ignores CanceledDate and Complete, returning every row for the
        /// parent or for all parents when ParentID is null.
        /// </summary>
        public static List<Full> GetAllFor(Guid? ParentID)
        {
            using (var ctx = NewDataContext)
            {
                return search_query(ctx, null)
                        .Where(x => ParentID == null || x.ParentID == ParentID)
                        .ToList();
            }
        }

		/// <summary>
		/// Builds recurring subscriptions for the specified ParentID based off of the RecurringGiftShape. 
		/// </summary>
		public static ValidationResultCollection CreateAllSubscriptionsForParentFromShape(Guid ParentID, int ParentSystemClassID, RecurringGiftShape shape)
		{
			// Every gateway subscription created below shares this scope; it commits only if the
			// whole request succeeds.
			using (var trans = TransactionHelper.NewReadCommitted())
			{
				var res = ValidationResultCollection.Success;

				// Checked up front so the request fails before any gateway call; Validates
				// enforces the same limit on save.
				if (shape.Amount < 1M)
					res.AddResult("Amount", "The recurring Amount must be at least $1");

				string Email = "";
				// Missing email is recorded as an error rather than thrown, so all input errors
				// are collected before the single return below.
				Guid? EmailAddressID = shape.DeriveEmailAddressID();
				if (!EmailAddressID.HasValue)
					res.AddResult("EmailAddressID", "Please provide an Email Address");
				else
				{
					var address = EmailAddress.App.Get(EmailAddressID.Value);
					Email = address.Email;
				}

				PaymentOptionsShape options = shape.PaymentOptions;
				if (options == null)
					res.AddResult("PaymentOptions", "The Payment Options provided to CreateSubscriptionsForNew were null.");

				// Returning here matters because options is dereferenced next and may be null.
				if (!res.WasSuccessful)
					return res;

				object PaymentObject = options.GetPaymentObject();
				// Billing address and AVS level travel with every subscription the shape creates.
				var avs = new AVSInfo
				{
					AVSLevel = AuthNetConfig.AVSLevel,
					BillingAddressLine1 = options.BillingAddressLine1,
					BillingCity = options.BillingCity,
					BillingRegion = options.BillingRegion,
					BillingCountryCode = options.BillingCountryCode,
					BillingPostalCode = options.BillingPostalCode
				};

				switch (shape.RecurType)
				{
					// One subscription whose unit comes straight from RecurEveryInterval and whose
					// length comes from RecurEveryCount.
					case "Periodic":
						{
							if (string.IsNullOrEmpty(shape.RecurEveryInterval))
								res.AddResult("RecurEveryInterval", "Please indicate the Interval over which to recur.");
							// RecurEveryCount is nullable, so null and values below 1 are rejected
							// separately before the cast at the call.
							if (shape.RecurEveryCount == null)
								res.AddResult("RecurEveryCount", "Please indicate the Interval Count");
							else if (shape.RecurEveryCount < 1)
								res.AddResult("RecurEveryCount", "The Interval Count must be a positive number greater than zero.");

							if (!res.WasSuccessful)
								return res;

							string SubscriptionId = null;
							res +=
								CreateSubscriptionForParent(
									out SubscriptionId,
									ParentID,
									ParentSystemClassID,
									Email,
									shape.Amount,
									shape.StartDate,
									shape.RecurEveryInterval,
									(int)shape.RecurEveryCount,
									shape.TotalOccurrences,
									avs,
									PaymentObject);
						}
						break;
					// Creates one monthly subscription per listed day, each with length 1 and no
					// occurrence limit.
					case "DaysOfMonth":
						{
							if (string.IsNullOrEmpty(shape.DaysOfMonth))
								res.AddResult("DaysOfMonth", "Please indicate the days of the month separated by commas. (For example: 1, 15)");
							else
							{
								string Error = "";
								// A parse failure gives a message and null days; a day above 28
								// gives a message but still returns the parsed array.
								var days = ParseDaysOfMonthInput(out Error, shape.DaysOfMonth);
								if (!string.IsNullOrEmpty(Error))
									res.AddResult("DaysOfMonth", Error);
								if (days != null && days.Length == 0)
									res.AddResult("DaysOfMonth", "Please provide at least one Day of the Month.");
								// Returning on any error keeps the loop below from running with a
								// null array.
								if (!res.WasSuccessful)
									return res;

								// Each start date is later compared with the client's current time
								// as adjusted by MakeStartDate.
								DateTime now = ClientSettingsHelper.ClientNow();
								now = now.MakeStartDate();

								var subIDs = new List<string>();
								foreach (var day in days)
								{
									// Takes year and month from the shape's StartDate and replaces
									// the day with the listed one.
									var newDate = Convert.ToDateTime(shape.StartDate);
									try {
										newDate = new DateTime(newDate.Year, newDate.Month, day, 0, 0, 0);
									}
									catch
									{
										var daysInMonth = DateTime.DaysInMonth(newDate.Year, newDate.Month);
										newDate = new DateTime(newDate.Year, newDate.Month, daysInMonth);
									}
									// A start already in the past moves a month later, for example
									// day 5 when the client's date is already the 10th.
									if (newDate < now) // if we are cutting it close then push it out to the next month
										newDate = newDate.AddMonths(1);

									string SubscriptionId = null;

									res += CreateSubscriptionForParent(
										out SubscriptionId,
										ParentID,
										ParentSystemClassID,
										Email,
										shape.Amount,
										newDate.ToProperString(),
										"Monthly",
										1,
										null,
										avs,
										PaymentObject);
									// On failure, the gateway subscriptions already created in
									// this loop are canceled, ignoring any errors, and the
									// enclosing scope is left without Complete.
									if (!res.WasSuccessful)
									{
										// cancel previously created subscriptions then return:
										foreach (var subid in subIDs)
										{
											string Error2 = "";
											try
											{
												SubscriptionActions.CancelSubscription(subid, ref Error2);
											}
											catch { }
										}
										return res;
									}
									// Keeps the gateway id so a later failure in the loop can
									// cancel it.
									subIDs.Add(SubscriptionId);
								}
							}
						}
						break;
					default:
						{
							// An empty RecurType and an unrecognised one produce different
							// messages.
							if (string.IsNullOrEmpty(shape.RecurType))
								res.AddResult("RecurType", "Please select the Recurrence Type.");
							else
								res.AddResult("RecurType", string.Format("An unknown RecurType was indicated ({0})", shape.RecurType));
						}
						break;
				}

				if (res.WasSuccessful)
				{
					trans.Complete();
				}
				return res;
			}
		}

        /// <summary>
        /// Builds a readable label for the parent; an Invoice parent is described through its
        /// donation, for example "type by name (profile) for $25.00".
        /// </summary>
        public static string GetParentDescription(Guid ParentID, int ParentSystemClassID)
        {
			if (ParentSystemClassID == ((new Invoice()).GetSystemClassId()))
			{
				var donation = Donation.App.GetForInvoice(ParentID);

				if (donation != null)
					return string.Format("{0} by {1} ({2}) for {3:C2}", donation.DonationType, donation.GivingName, donation.DonorProfileTitle, donation.Amount);
				else
					return "Unable to locate donation based on Parent ID";
			}
            else if (ParentSystemClassID == ((new DonationRecurTemplate()).GetSystemClassId()))
            {
				var recur = DonationRecurTemplate.App.GetFull(ParentID);

				if (recur != null)
					return string.Format("Recurring Gift Template given by {0} ({1}) for {2:C2}", recur.GivingName, recur.DonorProfileTitle, recur.Amount);
				else
					return "Unable to locate recur based on Parent ID";
            }
            else
                return string.Format("Unknown Parent Type for donation subscriptions: {0}", ParentSystemClassID);
        }

        /// <summary>
        /// Returns the first row whose SubscriptionId matches, or null; rows still holding
        /// "unknown" all match that value.
        /// </summary>
        public static PaymentSubscription.Full GetBySubscriptionId(string SubscriptionId)
        {
            using (var ctx = NewDataContext)
            {
                var query = search_query(ctx, null).Where(x => x.SubscriptionId == SubscriptionId);
                return query.FirstOrDefault();
            }
        }

		/// <summary>
		/// Strips spaces and ordinal suffixes before splitting on commas, so "1st, 15th" becomes
		/// "1,15" and parses to [1, 15].
		/// </summary>
		public static int[] ParseDaysOfMonthInput(out string Error, string DaysOfMonth)
		{
			Error = null;
			int[] days_of_month = new int[0];
			try 
			{
				var split = DaysOfMonth.Replace(" ", "")
										.Replace("st", "")
										.Replace("th", "")
										.Replace("nd", "")
										.Replace("rd", "")
										.Split(new char[] { ',' });
				// Any part that is not an integer, including an empty part such as the one left by
				// a trailing comma, throws and sends control to the catch.
				days_of_month = split.Select(x => Convert.ToInt32(x)).ToArray();
				var validation = ValidateDaysOfMonth(days_of_month);
				if (!validation.WasSuccessful)
				{
					// Only the first validation message is reported, but the parsed array is still
					// returned with it.
					Error = validation.ExceptionsWarningsAndFatals[0].Message;
				}
				return days_of_month;
			}
			catch (Exception)
			{
				Error = "Unable to parse the Days of the Month.  Please ensure they separate by commas in the form: 1, 15, 20, etc";
			}
			// Reached only after the catch, so callers get null together with a non-empty Error.
			return null;
		}

		/// <summary>
		/// Only days above 28 are rejected, which keeps every listed day present in every month; 30
		/// in "1, 15, 30" fails.
		/// </summary>
		public static ValidationResultCollection ValidateDaysOfMonth(int[] days_of_month)
		{
			ValidationResultCollection results = ValidationResultCollection.Success;

			if (days_of_month.Where(x => x > 28).Count() > 0)
				results.Add(new Exception("Days of the Month contains a day that is greater than 28.  Days must be between 1 and 28 due to a technical limitation."));
			return results;
		}

		/// <summary>
		/// Turns a pledge schedule into gateway recurrence values; WEEK, MONTH and YEAR map to
		/// "Weekly", "Monthly" and "Yearly".
		/// </summary>
		public static void ConvertFromPledgeToSubscription(DateTime PledgeStartDate
			, string PledgeScheduleType
			, string PledgeEveryInterval
			, int PledgeEveryCount
			, string PledgeForInterval
			, int PledgeForCount
			, string DaysOfMonth
			, out string RecurUnits
			, out int RecurLength
			, out int TotalOccurrences)
		{
			// defaults
			RecurUnits = "";
			// These defaults are what callers get back when a required interval is missing and the
			// method returns early.
			RecurLength = 0;
			TotalOccurrences = 0;

			if (PledgeScheduleType == "Periodic")
			{
				if (string.IsNullOrEmpty(PledgeEveryInterval) || string.IsNullOrEmpty(PledgeForInterval))
					return;

				if (PledgeEveryInterval == "WEEK")
					RecurUnits = "Weekly";
				else if (PledgeEveryInterval == "MONTH")
					RecurUnits = "Monthly";
				else if (PledgeEveryInterval == "YEAR")
					RecurUnits = "Yearly";
				else
					throw new Exception("Unknown PledgeEveryInterval: " + PledgeEveryInterval);

				// For example, every 2 MONTH gives Monthly with length 2, and the occurrence count
				// comes from Donation.App.
				RecurLength = PledgeEveryCount;
				TotalOccurrences = Donation.App.CalculatePledgeTotalOccurrenceCount(Convert.ToDateTime( PledgeStartDate)
					, PledgeScheduleType
					, PledgeEveryInterval
					, PledgeEveryCount
					, PledgeForInterval
					, PledgeForCount
					, DaysOfMonth);
			}
			else if (PledgeScheduleType == "DaysOfMonth")
			{
				// Days-of-month pledges set only TotalOccurrences; RecurUnits stays "" and
				// RecurLength stays 0.
				if (string.IsNullOrEmpty(DaysOfMonth) || string.IsNullOrEmpty(PledgeForInterval))
					return;

				TotalOccurrences = Donation.App.CalculatePledgeTotalOccurrenceCount(Convert.ToDateTime( PledgeStartDate)
					, PledgeScheduleType
					, PledgeEveryInterval
					, PledgeEveryCount
					, PledgeForInterval
					, PledgeForCount
					, DaysOfMonth);
			}
		}

		/// <summary>
		/// Only CreditCardInfo or eCheckInfo payment objects do anything; for any other object it
		/// returns Success with a null id and saves nothing.
		/// </summary>
		private static ValidationResultCollection CreateSubscriptionForParent(out string AuthNetSubscriptionId, Guid ParentID
            , int ParentSystemClassID
            , string EmailAddress
            , decimal Amount
			, string StartDate
			, string Units
			, int Length
			, int? TotalOccurrences
			, Common.AuthNet.Lib.AVSInfo Avs
			, object PaymentObject
			)
        {
            var results = ValidationResultCollection.Success;
			// The local row and the id write-back share this scope, so the row disappears if the
			// later save fails.
			using (TransactionScope trans = TransactionHelper.NewReadCommitted())
			{
				AuthNetSubscriptionId = null;

                if (PaymentObject is Common.AuthNet.Lib.CreditCardInfo || PaymentObject is Common.AuthNet.Lib.eCheckInfo)
                {
                    // The row is saved with "unknown" ids before the gateway call, which marks it
                    // as never created remotely if later steps leave it that way.
                    var ps = PaymentSubscription.App.New();
                    ps.SubscriptionId = "unknown";
                    ps.ParentID = ParentID;
                    ps.ParentSystemClassID = ParentSystemClassID;
                    ps.CustomerProfileId = "unknown";
                    ps.IntervalUnits = Units;
                    ps.Length = Length;
                    ps.StartDate = StartDate;
                    ps.TotalOccurrences = TotalOccurrences ?? 0;
                    ps.Amount = Amount;
                    results += PaymentSubscription.App.Update(ps);

                    // A failed local save, for example an amount under 1, returns before the
                    // gateway is contacted.
                    if (!results.WasSuccessful)
                        return results;

                    // Get a descriptive string for the parent:
                    string ProductNotes = string.Format(
                        "Subscription created through {0}"
                        , RebrandingConfig.SystemName);

                    // An Invoice parent with a donation is treated as a pledge; without one, the
                    // notes are replaced by the invoice's owner description.
                    if (ParentSystemClassID == (new Invoice()).GetSystemClassId())
                    {
                        // it could be a pledge invoice or other type of invoice:
                        var don = Donation.App.GetByInvoiceID(ParentID, null).FirstOrDefault();
                        if (don != null)
                        {
                            // For example "Subscription created through X for Pledge. Donation
                            // Campaign: Y" when only a campaign is set.
                            ProductNotes = string.Format("{0} for Pledge", ProductNotes);
                            if (don.DonationCampaignID.HasValue)
                                ProductNotes = string.Format("{0}. Donation Campaign: {1}", ProductNotes, don.DonationCampaignTitle);
                            if( don.DonationAppealID.HasValue)
                                ProductNotes = string.Format("{0}. Donation Appeal: {1}", ProductNotes, don.DonationAppealTitle);
                            if( don.FundID.HasValue)
                                ProductNotes = string.Format("{0}. Donation Fund: {1}", ProductNotes, don.FundTitle);
                        }
                        else
                        {
                            var inv = Invoice.App.Get(ParentID);
                            if( inv != null )
                            {
                                ProductNotes = string.Format("{0}", inv.OwnerDescription);
                            }
                        }
                    }
                    else if (ParentSystemClassID == (new DonationRecurTemplate()).GetSystemClassId())
                    {
                        // find campaign, appeal, and fund:
                        var ids = DonationRecurTemplate.App.GetCampaignAppealFund(ParentID);
                        ProductNotes = string.Format("{0} for Recurring Gift", ProductNotes);
                        if( !string.IsNullOrEmpty(ids.Item1))
                            ProductNotes = string.Format("{0}. Donation Campaign: {1}", ProductNotes, ids.Item1);
                        if( !string.IsNullOrEmpty(ids.Item2))
                            ProductNotes = string.Format("{0}. Donation Appeal: {1}", ProductNotes, ids.Item2);
                        if( !string.IsNullOrEmpty(ids.Item3))
                            ProductNotes = string.Format("{0}. Donation Fund: {1}", ProductNotes, ids.Item3);

                    }

                    string SubscriptionId = "";
                    string CustomerProfileId = "";

                    string ret = SubscriptionActions.CreateSubscription(ref  SubscriptionId, ref CustomerProfileId, ProductNotes, EmailAddress, new RecurInfo
                    {
                        Amount = Amount,
                        Unit = (Units == "Monthly" ? "Monthly" : (Units == "Weekly" ? "Weekly" : (Units == "Yearly" ? "Yearly" : null))),
                        Length = Length,
                        StartDate = StartDate,
                        TotalOccurrences = TotalOccurrences
                    }, Avs, PaymentObject);

                    if (!string.IsNullOrEmpty(CustomerProfileId))
                    {
                        results.Add(new Exception(CustomerProfileId));
                    }
                    else
                    {
                        // The gateway id is returned to the caller and written into the local row,
                        // replacing "unknown".
                        AuthNetSubscriptionId = SubscriptionId;
                        ps.SubscriptionId = SubscriptionId;
                        results += PaymentSubscription.App.Update(ps);
                    }

                    // Commits only if the first save, the gateway result and the id write-back all
                    // succeeded.
                    if (results.WasSuccessful)
                        trans.Complete();
                }
            }
            return results;
        }

		/// <summary>
		/// Cancels all subscriptions for this ParentID
		/// </summary>
		public static ValidationResultCollection CancelAllSubscriptions(Guid ParentID)
		{
			// Cancels each active subscription remotely and stamps CanceledDate locally.
			return CancelOrCompleteSubscriptions(ParentID, false);
		}

		/// <summary>
		/// Completes all subscriptions for this Parent ID
		/// </summary>
		public static ValidationResultCollection CompleteAllSubscriptions(Guid ParentID)
		{
			// Cancels each active subscription remotely but marks it Complete locally instead of
			// canceled.
			return CancelOrCompleteSubscriptions(ParentID, true);
		}

		/// <summary>
		/// Called to intelligently handle canceling or completing the subscriptions for the specified ParentID instead
		/// of just deleting them from this app. (Cancel or Complete).
		/// </summary>
		private static ValidationResultCollection CancelOrCompleteSubscriptions(Guid ParentID, bool CompleteTheSubscriptionsInstead)
		{
			// Works through GetActiveFor, so rows already canceled or complete are not touched
			// again.
			var results = ValidationResultCollection.Success;
			
			// get all the subscriptions for the parent:
			var allActiveSubscriptions = PaymentSubscription.App.GetActiveFor(ParentID);

			// cancel each:
            if (allActiveSubscriptions != null)
            {
                // One timestamp is taken before the loop, so every row canceled in this call gets
                // the same CanceledDate.
                string now = ClientSettingsHelper.ClientNow().ToProperString();
				foreach (var subscription in allActiveSubscriptions)
				{
					var errors = "";
					// The remote cancel comes first; the local row is updated only after it
					// succeeds.
					bool success = SubscriptionActions.CancelSubscription(subscription.SubscriptionId, ref errors);
					if (!success)
					{
						// Returns at the first failure; subscriptions handled earlier in the loop
						// stay canceled, both remotely and locally.
						results.AddResult("", string.Format("Some of the subscriptions for this Recurring Gift could not be canceled.  Please contact tech support with this error message:<br/>{0}", errors));
                        return results;
					}
					// update the subscription record to indicate that it has been canceled:
					if (CompleteTheSubscriptionsInstead)
					{
						// Clearing CanceledDate keeps completion distinct from cancellation, and
						// Complete alone removes the row from the active list.
						subscription.Complete = true;
                        subscription.CanceledDate = null;
					}
					else
					{
						subscription.CanceledDate = now;
					}

					results += PaymentSubscription.App.Update(subscription);
				}
			}

			return results;
		}
        #endregion Subscription Logic
        }

#region Filters
		/// <summary>
		/// Holds no members.
		/// </summary>
		public class SystemFilters
		{
		}
		#endregion Filters
		#endregion App

	#region Full
		/// <summary>
		/// Read model: the stored columns plus the two parent titles filled by the search query.
		/// </summary>
		[System.Xml.Serialization.XmlType("PaymentSubscriptionFull", Namespace = "https://www.vendor.example/schemas/PaymentSubscriptionFull")]
		public class Full: PaymentSubscription, IExtend<PaymentSubscription, Full>
		{

			#region Constructors
			public Full()
			{
			}

			/// <summary>
			/// Intended to hydrate the main object from a linq object
			/// </summary>
			public Full( object obj )
			{
				ApplicationCommon.Apply(this, obj);
			}

			/// <summary>
			/// Intended to provide a clean method for hydrating via object array
			/// </summary>
			public Full( object[] args )
			{
				ApplicationCommon.Apply(this, args);
			}
			#endregion Constructors
			/// <summary>
			/// Filled from SystemClass through the ForeignKey on ParentSystemClassID.
			/// </summary>
			[DataField]
			[NiceName("Parent System Class")]
			public string ParentSystemClassTitle
			{ get; set; }

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle
			{ get; set; }


		}
		#endregion Full

	#region Composite
	/// <summary>
	/// Pairs a target and a join PaymentSubscription while also exposing their merged columns as
	/// flat properties.
	/// </summary>
	[System.Xml.Serialization.XmlType("PaymentSubscriptionComposite", Namespace = "https://www.vendor.example/schemas/PaymentSubscriptionComposite")]
		public class Composite: Full, IComposite<PaymentSubscription, PaymentSubscription>
		{
			#region Constructors
			public Composite()
			{
			}

			public Composite( tw_PaymentSubscription obj, tw_PaymentSubscription join )
			{
				// The flat properties are filled from both rows, then the rows are wrapped as the
				// Target and Join objects.
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = new PaymentSubscription(obj);
				this.Join = new PaymentSubscription(join);
			}

			public Composite( PaymentSubscription obj, PaymentSubscription join )
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = obj;
				this.Join = join;
			}
			#endregion Constructors

			/// <summary>
			/// The join half carries the parent link, and Update(Composite) saves it after Target.
			/// </summary>
			public PaymentSubscription Target { get; set; }
			public PaymentSubscription Join { get; set; }

			/// <summary>
			/// Hides the inherited property, so code holding a Full reference reads the base value,
			/// not this one.
			/// </summary>
			public new string ParentSystemClassTitle { get; set; }

		}
		#endregion Composite

		#region Validation
		/// <summary>
		/// Runs on save through the class attribute; it checks only that Amount is at least 1.
		/// </summary>
		public class Validates: Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				// This is cast without a type check, so the rule assumes it is attached only to
				// PaymentSubscription.
				PaymentSubscription p = this.This as PaymentSubscription;

                if ( p.Amount < 1M )
                {
                    results.AddResult("Amount", "The subscription amount must be $1 or greater.");
                }

                return results;	
			}
		}
		#endregion Validation

#region Cascading Deletes
		/// <summary>
		/// Runs before a delete; a null or non-PaymentSubscription argument passes through as
		/// success.
		/// </summary>
		public class CascadingDelete: Galsanex.Common.Lib.Application.CascadingDelete
		{
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                PaymentSubscription ps = to_delete as PaymentSubscription;
                if (ps == null)
                    return results;

                using (TransactionScope tran = TransactionHelper.NewReadCommitted())
                {

                    var message = "";
                    if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
                        results.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Message
                            , Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });

                    // The remote cancel runs only on a confirmed delete of a row with a real
                    // gateway id; empty ids and "unknown" were never created remotely.
                    if (Confirmed && !string.IsNullOrEmpty(ps.SubscriptionId) && ps.SubscriptionId != "unknown")
                    {
                        // delete the authorize.net subscription
                        string Error = "";
                        var cancelled = SubscriptionActions.CancelSubscription(ps.SubscriptionId, ref Error);
                        // Any error text throws, which stops the delete and leaves the scope
                        // without Complete.
                        if (!string.IsNullOrEmpty(Error))
                            throw new Exception("Unable to cancel subscription with AuthNet: " + Error);
                    }

                    if (results.WasSuccessful)
                        tran.Complete();

                    return results;
                }
            }
		}
        #endregion Cascading Deletes

		#region Other Classes
		/// <summary>
		/// Picklist of subscriptions, labelled by SubscriptionId with PaymentSubscriptionID as the
		/// value.
		/// </summary>
		public class PaymentSubscriptionPickList: PickList
		{
			public override Type OperatingOnType { get { return typeof(PaymentSubscription); } set { } }
			public override Type FinderType { get { return typeof(PaymentSubscriptionView); } }
			
			public override List<PickListItem> GetItems( object key )
			{
				List<PickListItem> retour = new List<PickListItem>();

				// Sorts by SubscriptionId unless the framework's default sorting supplies another
				// order.
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "SubscriptionId");
				PagedResult<Full> PropSet = null;

				bool do_pick_list_query = true;

				// A key that is not a ParameterDictionary is replaced by an empty dictionary, so
				// the list is then unfiltered.
				ParameterDictionary paramDict = key as ParameterDictionary ?? new ParameterDictionary();

				// When a PaymentSubscriptionID is passed, the search narrows to it.
				if( paramDict != null && paramDict.ContainsKey("PaymentSubscriptionID") )
				{
					var idObj = paramDict["PaymentSubscriptionID"];
					if( idObj != null )
						modifier.AddSearch("PaymentSubscriptionID", idObj.ToString());
				}

				if( do_pick_list_query)
					PropSet = PaymentSubscription.App.Search(modifier);
				// An empty result yields a single "None to display" item with a null value rather
				// than an empty list.
				if( PropSet == null || PropSet.TotalRecords == 0 )
				{
					return new List<PickListItem>{ new PickListItem("None to display", null) };
				}
				foreach( var rec_set in PropSet )
					retour.Add(new PickListItem(Convert.ToString(rec_set.SubscriptionId), Convert.ToString(rec_set.PaymentSubscriptionID)));

				return retour;
			}
		}
		#endregion Other Classes


	}
}

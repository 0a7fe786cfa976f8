/*
 * Stores log entries for external payment profiles, each with a status text, an error flag, an
 * optional transaction detail and timestamps; the property attributes set validation, defaults,
 * display and search. The nested App class writes entries through Log. Log skips a new error for a
 * transaction detail that already has a non-error entry for the profile. Resolve writes a later
 * non-error entry, so an error is no longer the profile's latest entry. Reads filter Search by
 * column or join current error entries to unpaid invoices, producing Full rows with extra invoice
 * and plan fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute names the nested CascadingDelete class declared below, which supplies the
    /// OnBeforeDelete hook for this type.
    /// </summary>
    [ExternalPaymentProfileLog.CascadingDelete]
    public class ExternalPaymentProfileLog : GalsanexPlatformObject<ExternalPaymentProfileLog, tw_ExternalPaymentProfileLog>
    {
        /// <summary>
        /// Log returns this key as NewID straight after New and before Update, so it depends on the
        /// key already being set when the object is created.
        /// </summary>
        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
        [NiceName("External Payment Profile Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ExternalPaymentProfileLogID { get; set; }

		/// <summary>
		/// GetByExternalPaymentProfileID filters on this column, and the error report uses it both
		/// to find a profile's later entries and to match profiles to payment plans.
		/// </summary>
		[ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
		[PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.Display)]
		[IsRequired]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ExternalPaymentProfileID { get; set; }

		
		/// <summary>
		/// Resolve compares this text exactly with "Insufficient Funds" to choose its follow-up
		/// status, so any other spelling or casing gets the generic "User Marked Profile Resolved"
		/// entry.
		/// </summary>
		[IsRequired]
        [NiceName("Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
		[NewValue("")]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfileLogTypePickList), Mode = PicklistMode.Display)]
        public string Status { get; set; }

		
		/// <summary>
		/// This defaults to true on New, and Log always overwrites it with IsError. An entry counts
		/// as a reportable error only when this is true and DoNotReport is false.
		/// </summary>
		[IsRequired]
        [NiceName("Error")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
        public bool Error { get; set; }

		
        /// <summary>
        /// Optional. Log's duplicate-error check and GetByTransactionDetailID both key on this
        /// value.
        /// </summary>
        [NiceName("Transaction Detail")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? TransactionDetailID { get; set; }

		
		/// <summary>
		/// The error report treats an entry as current when no entry of the same profile has a
		/// strictly later value. Two entries with an identical time both count as latest.
		/// </summary>
		[IsRequired]
        [NiceName("Log Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullDatetime)]
        [ManagedDateTime]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public DateTime LogDateTime { get; set; }

		
		/// <summary>
		/// Only hides error entries from the report. The "later entry" subquery ignores this flag,
		/// so a later entry marked DoNotReport still clears an earlier error.
		/// </summary>
		[IsRequired]
        [NiceName("Do Not Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
        public bool DoNotReport { get; set; }

		
        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(600)]
		[NewValue("")]
        public string Notes { get; set; }

		
		/// <summary>
		/// Defaults to local Now, while LogDateTime defaults to UtcNow, so the two clocks can
		/// differ by the server's UTC offset.
		/// </summary>
		[IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

		
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

		
		[IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

		
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #region Constructors

        // Default constructor
        public ExternalPaymentProfileLog()
            : base()
        {

        }

        /// <summary>
        /// Wraps an existing data row of the mapped table.
        /// </summary>
        public ExternalPaymentProfileLog(tw_ExternalPaymentProfileLog obj)
            : base(obj)
        {

        }

        #endregion Constructors
        
        
        /// <summary>
        /// DataContext.CommandTimeout is in seconds, so 36000 lets a single command run for up to
        /// ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(GetConnectionString());
            context.CommandTimeout = 36000;
			return context;
        }

        /// <summary>
        /// Each read builds a new context through a throwaway instance. The caller owns it and must
        /// dispose it, as GetErrorProfilesWithOutstandingInvoices does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new ExternalPaymentProfileLog().GetDataContext() as PlatformDataContext;
            }
        }





       
        /// <summary>
        /// Every call throws, so callers asking this type for a system class id get an exception.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ExternalPaymentProfileLog does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "ExternalPaymentProfileLog"; }
        }

        public class App : GalsanexCrudApplicationLogic<ExternalPaymentProfileLog, tw_ExternalPaymentProfileLog, Full, Guid, App>
        {

            
            /// <summary>
            /// The filter is added to the modifier object passed in, so a caller that reuses that
            /// modifier keeps this filter on later searches.
            /// </summary>
            public static PagedResult<Full> GetByExternalPaymentProfileID(Guid ExternalPaymentProfileID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ExternalPaymentProfileID", "System.Guid", ExternalPaymentProfileID.ToString()));
                return Search(modifier);

                
            }

            /// <summary>
            /// The parameter dictionary seeds ExternalPaymentProfileID at creation, and the
            /// attribute defaults fill the rest.
            /// </summary>
            public static ExternalPaymentProfileLog NewWithExternalPaymentProfileID(Guid ExternalPaymentProfileID)
            {
                ExternalPaymentProfileLog p = ExternalPaymentProfileLog.App.New(new ParameterDictionary().AddTo("ExternalPaymentProfileID", ExternalPaymentProfileID));
                return p;
            }

            /// <summary>
            /// If Resolved is false, returns a failure keyed "Resolved" and writes nothing.
            /// Otherwise it appends a non-error entry for the same profile and transaction detail,
            /// which becomes the profile's latest entry and drops it from the error report.
            /// </summary>
            public static ValidationResultCollection Resolve(Guid ExternalPaymentProfileLogID, bool Resolved)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;

                if (Resolved == false)
                {
                    res.AddResult("Resolved", "Issue not marked as resolved");
                    return res;
                }

                ExternalPaymentProfileLog log = ExternalPaymentProfileLog.App.Get(ExternalPaymentProfileLogID);
                if (log.Status == "Insufficient Funds")
                {
                    // Adds Log's validation results to the success result, so a failed save shows
                    // up in what Resolve returns.
                    res += Log(log.ExternalPaymentProfileID, log.TransactionDetailID, "Funds Added", false, "");
                }
                else
                {
                    res += Log(log.ExternalPaymentProfileID, log.TransactionDetailID, "User Marked Profile Resolved", false, "");
                }
                return res;
            }

            /// <summary>
            /// Calls the generic base class's static GetFull explicitly and returns its result
            /// unchanged.
            /// </summary>
            public static Full GetFull(Guid ExternalPaymentProfileLogID)
            {
                Full profile = GalsanexCrudApplicationLogic<ExternalPaymentProfileLog, tw_ExternalPaymentProfileLog, Full, Guid, App>.GetFull(ExternalPaymentProfileLogID);
                return profile;

                
            }





            /// <summary>
            /// Merges the three searches and keeps the first entry seen for each log ID. Example:
            /// transaction entries L1, L2 and profile entries L2, L3 give L1, L2, L3. A null
            /// argument skips its search, and all three null give an empty list.
            /// </summary>
            public static List<Full> GetRelevantLogs(Guid? TransactionDetailID, Guid? ReferenceTransactionDetailID, Guid? ExternalPaymentProfileID)
            {
                List<ExternalPaymentProfileLog.Full> logs = new List<ExternalPaymentProfileLog.Full>();
                if (TransactionDetailID.HasValue)
                {
                    List<ExternalPaymentProfileLog.Full> log1 = GetByTransactionDetailID(TransactionDetailID.Value, null).PagedData;
                    if (log1 != null && log1.Count > 0)
                        logs.AddRange(log1);
                }
                if (ReferenceTransactionDetailID.HasValue)
                {
                    List<ExternalPaymentProfileLog.Full> log2 = GetByTransactionDetailID(ReferenceTransactionDetailID.Value, null).PagedData;
                    if (log2 != null && log2.Count > 0)
                        logs.AddRange(log2);
                }
                if (ExternalPaymentProfileID.HasValue)
                {
                    List<ExternalPaymentProfileLog.Full> log3 = GetByExternalPaymentProfileID(ExternalPaymentProfileID.Value, null).PagedData;
                    if (log3 != null && log3.Count > 0)
                        logs.AddRange(log3);
                }


                return logs.DistinctBy(x => x.ExternalPaymentProfileLogID).ToList();
                
            }

            /// <summary>
            /// The payment profiles whose latest log entry is a reported error (a later entry, such
            /// as the one Resolve writes, clears it) and that an active payment plan of an
            /// outstanding invoice charges: that entry once per such invoice, with the invoice
            /// number, the plan and its owner.
            /// </summary>
            public static PagedResult<Full> GetErrorProfilesWithOutstandingInvoices(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // Translated to one database query: reportable errors with no later entry for
                    // the same profile.
                    var errors = search_query(ctx, null)
                        .Where(l => l.Error && !l.DoNotReport && !ctx.tw_ExternalPaymentProfileLogs.Any(x => x.ExternalPaymentProfileID == l.ExternalPaymentProfileID && x.LogDateTime > l.LogDateTime))
                        .ToList();
                    // This list becomes the Contains filter in the invoice query below, which LINQ
                    // to SQL turns into an IN list, one parameter per profile.
                    var profileIDs = errors.Select(l => l.ExternalPaymentProfileID).Distinct().ToList();
                    // An invoice counts as outstanding when its amount exceeds its applied
                    // payments. Example: amount 100 with payments of 40 and 60 sums to 100, which
                    // is not greater, so it is excluded. With no payments, the sum is null,
                    // becomes 0, and any positive amount is included.
                    var invoices = (from i in ctx.tw_Invoices
                                    join pp in ctx.tw_PaymentPlans on i.PaymentPlanID equals pp.PaymentPlanID
                                    where pp.Active && !i.Deleted && pp.ExternalPaymentProfileID != null && profileIDs.Contains(pp.ExternalPaymentProfileID.Value)
                                    where i.Amount > (ctx.tw_PaymentAppliedToInvoices.Where(a => a.InvoiceID == i.InvoiceID).Sum(a => (decimal?)a.Amount) ?? 0)
                                    select new
                                    {
                                        // PersonTitle is the owner's first and last name joined by
                                        // a space, or null when no person matches OwnerID.
                                        i.InvoiceID,
                                        i.InvoiceNumber,
                                        ExternalPaymentProfileID = pp.ExternalPaymentProfileID.Value,
                                        PaymentPlanTitle = pp.Title,
                                        PersonTitle = ctx.tw_Persons.Where(p => p.PersonID == i.OwnerID).Select(p => p.Firstname + " " + p.Lastname).FirstOrDefault()
                                    }).ToList();
                    // Inner join in memory. A profile with two outstanding invoices yields two
                    // rows with the same log ID, and an error profile with none yields no row.
                    var rows = from l in errors
                               join i in invoices on l.ExternalPaymentProfileID equals i.ExternalPaymentProfileID
                               select new Full(l) { InvoiceID = i.InvoiceID, InvoiceNumber = i.InvoiceNumber, PaymentPlanTitle = i.PaymentPlanTitle, PersonTitle = i.PersonTitle };
                    // Sorting and paging by the modifier run over the already-loaded list, while
                    // ctx is still open.
                    return rows.ToList().AsQueryable().Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// As with the profile search, the filter is added to the caller's modifier object
            /// itself.
            /// </summary>
            public static PagedResult<Full> GetByTransactionDetailID(Guid TransactionDetailID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("TransactionDetailID", "System.Guid", TransactionDetailID.ToString()));
                return Search(modifier);


                
                
            }



            /// <summary>
            /// Writes one entry and returns its ID through NewID, or returns success with NewID
            /// null when the error is skipped.
            /// </summary>
            public static ValidationResultCollection Log(Guid ExternalPaymentProfileID, Guid? TransactionDetailID, string Status, bool IsError, string Notes, out Guid? NewID)
            {
                ExternalPaymentProfileLog t;
                // Example: an error for transaction T on profile P is skipped if P already has any
                // non-error entry for T. Errors without a transaction detail are never skipped.
                if (TransactionDetailID.HasValue && IsError == true)
                {
                    // Loads the profile's entries through Search with a default modifier and then
                    // filters by transaction detail in memory.
                    List<ExternalPaymentProfileLog.Full> logs = App.GetByExternalPaymentProfileID(ExternalPaymentProfileID, null).PagedData.Where(x => x.TransactionDetailID == TransactionDetailID.Value).ToList();
                    if (logs.Where(x => x.Error == false).Count() > 0)
                    {
                        NewID = null;
                        return ValidationResultCollection.Success;
                    }
                }

                t = App.NewWithExternalPaymentProfileID(ExternalPaymentProfileID);
                NewID = t.ExternalPaymentProfileLogID;
                t.TransactionDetailID = TransactionDetailID;
                // Overwrites the creation default with the current time, so entries written in
                // sequence keep their order for the error report's "later entry" test.
                t.LogDateTime = DateTime.UtcNow;
                t.Status = Status;
                t.Error = IsError;
                t.Notes = Notes;

                // Update saves the new entry, and its validation result becomes Log's result.
                return App.Update(t);
            }

            /// <summary>
            /// Convenience overload that discards the new entry's ID.
            /// </summary>
            public static ValidationResultCollection Log(Guid ExternalPaymentProfileID, Guid? TransactionDetailID, string Status, bool IsError, string Notes)
            {
                Guid? NewID;
                return Log(ExternalPaymentProfileID, TransactionDetailID, Status, IsError, Notes, out NewID);
            }





        }





        public class SystemFilters
        {

        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {

            /// <summary>
            /// Returns success at once for anything that is not an ExternalPaymentProfileLog.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;
                ExternalPaymentProfileLog obj = to_delete as ExternalPaymentProfileLog;

                if (obj == null)
                    return res;

                // The scope is completed only while the result is successful. Disposing it without
                // Complete rolls back the ambient transaction.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {


                    string warning = "";
                    if (!string.IsNullOrEmpty(warning) && res.WasSuccessful)
                        res.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.QuestionYesNo, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });


                    if (res.WasSuccessful)
                        ts.Complete();
                    return res;
                }
            }
        }

        /// <summary>
        /// Extends the log entry with display fields for views and reports. The XmlType gives it
        /// its own XML name when serialized.
        /// </summary>
        [XmlType("ExternalPaymentProfileLogFull", Namespace = "https://schemas.example/ExternalPaymentProfileLogFull")]
        public class Full : ExternalPaymentProfileLog, IExtend<ExternalPaymentProfileLog, Full>
        {
            public Full() { }
            public Full(object obj) : this(new object[] { obj }) { }
            
            /// <summary>
            /// ApplicationCommon.Apply copies from args. In the error report, new Full(l) runs this
            /// first, and the object initializer then sets the invoice fields, so those values win.
            /// </summary>
            public Full(object[] args)
            { 
                ApplicationCommon.Apply(this, args);
            }

			
			
			
			
			
			
			
						/// <summary>
						/// Of the extra properties, only this one carries DataField and NiceName.
						/// </summary>
						[DataField]
						[NiceName("External Payment Profile")]
			public string ExternalPaymentProfileTitle { get; set;}
			
			/// <summary>
			/// Among the methods here, only GetErrorProfilesWithOutstandingInvoices sets this,
			/// together with InvoiceNumber, PaymentPlanTitle and PersonTitle.
			/// </summary>
			public Guid InvoiceID { get; set;}
			
			public string InvoiceNumber { get; set;}
			
			public string TypeOfPayment { get; set;}
			
			public string SubType { get; set;}
			
			public string QuickIdentifier { get; set;}
			
			public string ErrorString { get; set;}
			
			public string AppButtonTitle { get; set;}
			
			public string CommandForAction { get; set;}
			
			public string ViewNameForAction { get; set;}
			
			public string PaymentPlanTabTitle { get; set;}
			
			public bool PaymentPlanTabEnabled { get; set;}
			
			public string PaymentPlanTitle { get; set;}
			
			public string PersonTitle { get; set;}
			
			public bool Resolved { get; set;}
			
			

        }




        public class ExternalPaymentProfileLogPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary keydata = key as ParameterDictionary;
                return null;
            }

            /// <summary>
            /// The setter ignores its value, so this always reports ExternalPaymentProfileLog.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof (ExternalPaymentProfileLog); }
                set {  }
            }

            /// <summary>
            /// Names the view type used to look up entries for this picklist.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof (Galsanex.Platform.Application.Views.ExternalPaymentProfileLogView); }
            }
        }  

        









    }


}

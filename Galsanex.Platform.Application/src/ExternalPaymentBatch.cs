/*
 * Stores settled Authorize.Net batches and serves them to an accounting sync tool as deposits.
 * ReconcileAuthnetBatchs fetches the batch list for a settlement date range. For each batch,
 * payment method and amount category it builds a record through NewOrExistingWithBatchDetailsType,
 * saves it with App.Update, then reconciles every transaction in the batch. SearchApi reads the
 * records back, attaches bank account mappings and the payments behind each batch, and passes them
 * through the shared mapping filters. Most queries open a fresh context from NewDataContext in a
 * using block, and CascadingDelete refuses deletion while transaction details still point at a
 * batch.
 */
using AuthorizeNet.Api.Contracts.V1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Linq;

namespace Galsanex.Platform.Application
{
    [ExternalPaymentBatch.CascadingDelete]
    public partial class ExternalPaymentBatch : GalsanexPlatformObject<ExternalPaymentBatch, tw_ExternalPaymentBatch>
    {
        /// <summary>
        /// Key of the record, given a new Guid when a record is created; SearchApi also exposes it
        /// as MappingParentID, so the sync mappings hang off this value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("External Payment Batch")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [HiddenAttribute]
        [DisabledAttribute]
        public Guid ExternalPaymentBatchID { get; set; }

        /// <summary>
        /// Holds the processor's batchId. It is not unique alone: one processor batch can yield
        /// several records, one per amount category, told apart by PaymentMethod and AmountType.
        /// </summary>
        [IsRequired]
        [NiceName("Batch Identification")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string BatchIdentification { get; set; }

        /// <summary>
        /// Copied from the batch's settlementTimeUTC during reconciliation; every date-range filter
        /// in this class compares against it with inclusive bounds.
        /// </summary>
        [IsRequired]
        [NiceName("Settlement Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
        public DateTime SettlementDateTime { get; set; }

        /// <summary>
        /// The processor's settlement state as received, or "Settled Successfully - No Statistics"
        /// when the batch came without statistics. Reconciliation skips a batch only when a stored
        /// record holds exactly "settledSuccessfully".
        /// </summary>
        [IsRequired]
        [NiceName("Settlement Status")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string SettlementStatus { get; set; }

        /// <summary>
        /// Set to "Unknown" when the processor sends none. SearchApi picks the undeposited source
        /// account from it: "eCheck" and "creditCard" each have their own account, and any other
        /// value uses the third account.
        /// </summary>
        [NiceName("Payment Method")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Recomputed from the batch statistics on every reconciliation, positive for the Charge
        /// category and mostly negative for Refund; it stays zero for the other categories or when
        /// statistics are missing.
        /// </summary>
        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Category of this record, chosen by ReconcileAuthnetBatchs from which statistic fields
        /// are non-zero: "Charge", "Refund", "None" or "Empty Batch (No Statistics)".
        /// </summary>
        [IsRequired]
        [NiceName("Amount Type")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string AmountType { get; set; }


        /// <summary>
        /// Records which processor account the batch came from, depending on the flag passed to
        /// reconciliation.
        /// </summary>
        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string Notes { get; set; }

        /// <summary>
        /// Always set to AUTHORIZE_NET by reconciliation, and part of the lookup key in
        /// GetByBatchIDPaymentMethodAmountType.
        /// </summary>
        [IsRequired]
        [NiceName("External System Code")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string ExternalSystemCode { get; set; }

        /// <summary>
        /// The whole processor batch object serialized as JSON, statistics included, so the figures
        /// behind Amount can be inspected later.
        /// </summary>
        [NiceName("Amount And Counts")]
        [DataField]
        [DoNotEncodeAttribute]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string AmountAndCounts { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [DisabledAttribute]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [DisabledAttribute]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [DisabledAttribute]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncodeAttribute]
        [DisabledAttribute]
        public Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Parameterless form used by NewDataContext and by callers that only need instance-level
        /// answers such as GetSystemClassId.
        /// </summary>
        public ExternalPaymentBatch()
            : base()
        { }

        /// <summary>
        /// Wraps a row read from the tw_ExternalPaymentBatch table.
        /// </summary>
        public ExternalPaymentBatch(tw_ExternalPaymentBatch obj)
            : base(obj)
        { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
        /// hours; batch and payment queries over long date ranges rely on this.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a new context on every read. Callers own it and must dispose it, which each
        /// caller here does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new ExternalPaymentBatch().GetDataContext() as PlatformDataContext;
            }
        }

        public override int GetSystemClassId()
        {
            return 2301;
        }

        /// <summary>
        /// Name under which access rights for this type are checked.
        /// </summary>
        public override string SecurableName
        {
            get { return "ExternalPaymentBatch"; }
        }


        /// <summary>
        /// Row shape for the sync tool: a batch presented as a deposit, with the mapping state the
        /// integration filters read and the batch's payments as children.
        /// </summary>
        public class ApiResult : ExternalPaymentBatch, IApiResultBase
        {
            /// <summary>
            /// Starts true and stays so unless the mapping fill step sets it otherwise.
            /// </summary>
            public bool MappingAllSynced { get; set; } = true;
            /// <summary>
            /// Filled only by SearchApi, one entry per payment linked to the batch through its
            /// transaction details.
            /// </summary>
            public List<Payment.ApiResult> Children { get; set; } = new List<Payment.ApiResult>();
            public ApiResult() { }
            public ApiResult(object obj) { ApplicationCommon.Apply(this, obj); }
            public ApiResult(object[] args) { ApplicationCommon.Apply(this, args); }
            //child mapping props
            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            /// <summary>
            /// Reads and writes the batch key itself, so setting a mapping parent id changes
            /// ExternalPaymentBatchID.
            /// </summary>
            public Guid MappingParentID { get => ExternalPaymentBatchID; set => ExternalPaymentBatchID = value; }
            /// <summary>
            /// Reports the class id this type returns from GetSystemClassId, so mappings are
            /// matched against batch records and not against payments.
            /// </summary>
            public int MappingParentSystemClassID => base.GetSystemClassId();
            public string MappingParentTitle => BatchIdentification;
            /// <summary>
            /// Returns DepositMemo, which is empty until SearchApi composes it.
            /// </summary>
            public string MappingParentTitleFull => DepositMemo;
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public string MappingSyncMessage { get; set; }
            public string DepositReference { get; set; }
            public DateTime DepositDate { get; set; }
            public decimal DepositTotal { get; set; }
            public string DepositPaymentMethod { get; set; }
            public string DepositMemo { get; set; }
            public string DepositToAccountKey { get; set; }
            public string DepositToAccountValue { get; set; }
            public string DepositToAccountTitle { get; set; }
            public string DepositFromAccountKey { get; set; }
            public string DepositFromAccountValue { get; set; }
            public string DepositFromAccountTitle { get; set; }
        }

        public partial class App : GalsanexCrudApplicationLogic<ExternalPaymentBatch, tw_ExternalPaymentBatch, Full, Guid, App>
        {
            /// <summary>
            /// Stored in ExternalSystemCode by reconciliation and used as a lookup filter, so
            /// changing it would hide records saved under the old text.
            /// </summary>
            public const string AUTHORIZE_NET = "Authorize.NET";

            /// <summary>
            /// The settled batches for the sync tool as deposits: those settled between StartDate and
            /// EndDate (whole days) of the BatchAmountType asked for ("Charges and Refunds" takes both, "All"
            /// every batch); IsDepositIn true keeps charges, false refunds. Each deposit goes to the default
            /// bank account from the undeposited account of its payment method (the integration's account
            /// mappings), with the payments of the batch's transactions as children (the unknown family's
            /// only with IncludeMisc), then filtered by the synched/changed flags.
            /// </summary>
            public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged, bool? IsDepositIn, bool? IncludeMisc,
                DateTime? StartDate, DateTime? EndDate, string BatchAmountType)
            {
                // Assigned inside the using block but read after it: the mapping fill and flag
                // filtering run once the context is disposed, on objects already in memory.
                List<ApiResult> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier).PrepareQueryWithSearches(ctx, modifier);
                    // Both date bounds are inclusive; either can be omitted to leave that side
                    // open.
                    if (StartDate.HasValue)
                        query = query.Where(b => b.SettlementDateTime >= StartDate.Value);
                    if (EndDate.HasValue)
                    {
                        var end = EndDate.Value.MakeEndDate();
                        query = query.Where(b => b.SettlementDateTime <= end);
                    }
                    // NOT_GARBAGE keeps both the charge and the refund types. An empty value or
                    // ALL applies no type filter, and any other value must match AmountType
                    // exactly.
                    if (BatchAmountType == ExternalPaymentBatchAmountTypePickList.NOT_GARBAGE)
                        query = query.Where(b => b.AmountType == ExternalPaymentBatchAmountTypePickList.CHARGE || b.AmountType == ExternalPaymentBatchAmountTypePickList.REFUND);
                    else if (!string.IsNullOrEmpty(BatchAmountType) && BatchAmountType != ExternalPaymentBatchAmountTypePickList.ALL)
                        query = query.Where(b => b.AmountType == BatchAmountType);
                    // Splits on the refund type alone. With true, every type other than refund
                    // passes, including "None" and empty batches unless BatchAmountType has
                    // removed them; with false, only refunds pass.
                    if (IsDepositIn.HasValue)
                        query = query.Where(b => (b.AmountType != ExternalPaymentBatchAmountTypePickList.REFUND) == IsDepositIn.Value);
                    // Runs the filtered query and copies each row into an ApiResult through its
                    // object constructor.
                    results = query.ToList().Select(b => new ApiResult(b)).ToList();

                    // Loads the integration's account mappings once for all batches; each batch
                    // then searches this list in memory for its bank account and its source
                    // account.
                    int mappingClassID = new IntegrationMapping().GetSystemClassId();
                    var accounts = ctx.tw_IntegrationMappings.Where(m => m.ParentSystemClassID == mappingClassID && m.IntegrationCode == IntegrationCode).ToList();
                    // Family mappings and the unknown family are also fetched once, outside the
                    // per-batch loop.
                    var familyMappings = IntegrationMapping.App.GetMappingsFor(new Family().GetSystemClassId(), IntegrationCode);
                    var unknown = Family.App.GetUnknownFamily();
                    foreach (var r in results)
                    {
                        r.DepositReference = r.BatchIdentification;
                        r.DepositDate = r.SettlementDateTime;
                        r.DepositTotal = r.Amount;
                        r.DepositPaymentMethod = r.PaymentMethod;
                        // For example, a creditCard batch 12345 from the processor reads
                        // "Authorize.NET creditCard batch 12345".
                        r.DepositMemo = string.Format("{0} {1} batch {2}", r.ExternalSystemCode, r.PaymentMethod, r.BatchIdentification);
                        // The sync tool's account mappings are kept under their name in Title (CreateNewItem gives them the class's namespace).
                        var to = accounts.FirstOrDefault(m => m.Namespace == IntegrationMapping.IntegrationMappingPickList.DEFAULT_BANK_ACCOUNT || m.Title == IntegrationMapping.IntegrationMappingPickList.DEFAULT_BANK_ACCOUNT);
                        // Chooses the source account by payment method. "eCheck" and "creditCard"
                        // map to their own undeposited accounts, and everything else, including
                        // "Unknown", falls to the other-payments account.
                        var fromNamespace = r.PaymentMethod == "eCheck" ? IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_ECHECK
                            : r.PaymentMethod == "creditCard" ? IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD : IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_OTHER;
                        var from = accounts.FirstOrDefault(m => m.Namespace == fromNamespace || m.Title == fromNamespace);
                        // When no mapping matches, the account fields stay null and the deposit
                        // goes out without that side filled.
                        if (to != null) { r.DepositToAccountKey = to.Key; r.DepositToAccountValue = to.Value; r.DepositToAccountTitle = to.Title; }
                        if (from != null) { r.DepositFromAccountKey = from.Key; r.DepositFromAccountValue = from.Value; r.DepositFromAccountTitle = from.Title; }

                        // Runs one database query per batch, joining the batch's transaction
                        // details to payments on the processor transaction id; a detail with no
                        // matching payment adds nothing.
                        var payments = (from d in ctx.tw_TransactionDetails
                                        where d.ExternalPaymentBatchID == r.ExternalPaymentBatchID
                                        join p in ctx.tw_Payments on d.ExternalTransactionID equals p.TransactionId
                                        select p).ToList();
                        // IncludeMisc null and false behave alike: payments of the unknown family
                        // are dropped. When the unknown family cannot be found, nothing is
                        // dropped.
                        if (IncludeMisc != true && unknown != null)
                            payments = payments.Where(p => p.ParentID != unknown.FamilyID).ToList();
                        var familyIDs = payments.Select(p => p.ParentID).Distinct().ToList();
                        // Loads only the families that still appear after filtering, keyed by
                        // FamilyID, and maps each to its display name.
                        var families = ctx.tw_Families.Where(f => familyIDs.Contains(f.FamilyID)).ToList().ToDictionary(f => f.FamilyID, f => new Family(f).FamilyName);
                        foreach (var p in payments)
                        {
                            var child = new Payment.ApiResult(new Payment(p)) { IntegrationCode = IntegrationCode };
                            string name;
                            // A payment whose family is not found keeps FamilyName empty rather
                            // than failing.
                            if (families.TryGetValue(p.ParentID, out name))
                                child.FamilyName = name;
                            IntegrationMapping familyMapping;
                            // The family's external value is copied only when the integration has
                            // a mapping for that family.
                            if (familyMappings.TryGetValue(p.ParentID, out familyMapping))
                                child.FamilyMappingExternalValue = familyMapping.Value;
                            r.Children.Add(child);
                        }
                    }
                }
                // Fills the mapping fields of every result from the integration's stored mappings
                // for the batch class id.
                IntegrationMapping.App.FillApiMappings(results, new ExternalPaymentBatch().GetSystemClassId(), IntegrationCode);
                // Filtering by the synced and changed flags happens on the filled results, so it
                // can only narrow the list built above.
                return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
            }
            

            /// <summary>
            /// The filter value "No Empty Batches" removes records of the empty-batch type; any
            /// other value, null included, leaves the query unchanged before paging and sorting are
            /// applied.
            /// </summary>
            public static PagedResult<Full> SearchFull(QueryModifier modifier, string AmountTypeFilter)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier);

                    if (AmountTypeFilter == "No Empty Batches")
                    {
                        query = query.Where(x => x.AmountType != "Empty Batch (No Statistics)");
                    }

                    return query.Apply(ctx, modifier);
                }
            }


            /// <summary>
            /// Returns every record whose status is not exactly "settledSuccessfully", so records
            /// marked "Settled Successfully - No Statistics" are listed here too.
            /// </summary>
            public static List<Full> GetUnsettledBatches()
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query(ctx, null).Where(x => x.SettlementStatus != "settledSuccessfully");
                    return query.ToList();
                }
            }

            /// <summary>
            /// Copies a processor batch onto a record and returns it. When result is null a new
            /// record is created, and an existing one is overwritten field by field; nothing is
            /// saved here.
            /// </summary>
            public static Full NewOrExistingWithBatchDetailsType(batchDetailsType Batch, string AmountType, bool UseJalmeVoAuthnet, Full result)
            {
                if (result == null)
                    result = new Full(New());

                result.BatchIdentification = Batch.batchId;
                result.SettlementDateTime = Batch.settlementTimeUTC;
                result.SettlementStatus = Batch.settlementState;
                // An empty or null processor payment method is stored as "Unknown".
                result.PaymentMethod = (String.IsNullOrEmpty(Batch.paymentMethod) ? "Unknown" : Batch.paymentMethod);
                result.Notes = (UseJalmeVoAuthnet ? "JalmeVo Authnet" : "Merchant Authnet");
                result.ExternalSystemCode = AUTHORIZE_NET;
                result.AmountAndCounts = JsonConvert.SerializeObject(Batch);
                result.AmountType = AmountType; //calling routine concerns this
                // Amount is reset before summing, so reconciling an existing record recomputes it
                // rather than adding to the old total.
                result.Amount = decimal.Zero;
                if (Batch.statistics != null && Batch.statistics.Count() > 0)
                {
                    if (AmountType == "Charge")
                    {
                        // Charge example: statistics with chargeAmount 500, refundChargeBackAmount
                        // 10 and refundReturnedItemsAmount 0 give 500 + 10 + 0 = 510. Sums run
                        // over every statistic row, one row per card type or account type in the
                        // batch.
                        result.Amount += Batch.statistics.Sum(x => x.chargeAmount);
                        result.Amount += Batch.statistics.Sum(x => x.refundChargeBackAmount);
                        result.Amount += Batch.statistics.Sum(x => x.refundReturnedItemsAmount);
                    }
                    else if (AmountType == "Refund")
                    {
                        // Refund example: refundAmount 100, returnedItemAmount 0, chargebackAmount
                        // 20, chargeChargeBackAmount 5 and chargeReturnedItemsAmount 0 give -100 -
                        // 0 - 20 + 5 - 0 = -115.
                        result.Amount += Batch.statistics.Sum(x => x.refundAmount) * -1;
                        result.Amount += Batch.statistics.Sum(x => x.returnedItemAmount) * -1;
                        result.Amount += Batch.statistics.Sum(x => x.chargebackAmount) * -1;
                        result.Amount += Batch.statistics.Sum(x => x.chargeChargeBackAmount) * 1;
                        result.Amount += Batch.statistics.Sum(x => x.chargeReturnedItemsAmount) * -1;
                    }
                    else if (AmountType == "Empty Batch (No Statistics)" || AmountType == "None")
                        result.Amount = decimal.Zero;
                }

                return result;
            }

            /// <summary>
            /// Public entry point that runs the reconciliation with the flag set to false, with
            /// Force passed through.
            /// </summary>
            public static ValidationResultCollection ReconcileAuthnetBatchs(DateTime FirstSettlmentDate, DateTime LastSettlementDate, bool Force)
            {
                var results = ValidationResultCollection.Success;

                results += ReconcileAuthnetBatchs(Force, FirstSettlmentDate, LastSettlementDate, false);

                return results;
            }

            /// <summary>
            /// Writes a single category record for one batch. Only batches in the
            /// "settledSuccessfully" state are saved; any other state only sets the result message,
            /// so unsettled batches leave no record.
            /// </summary>
            private static ValidationResultCollection ReconcileAuthnetBatch(batchDetailsType batch, string AmountType, bool UseJalmeVoAuthnet)
            {
                var results = ValidationResultCollection.Success;
                if (batch.settlementState == "settledSuccessfully")
                {

                    // The lookup key is batch id, the processor's raw payment method, amount type
                    // and the external system code; null means a new record will be created.
                    var existing_batch = GetByBatchIDPaymentMethodAmountType(batch.batchId, batch.paymentMethod, AmountType);

                    existing_batch = NewOrExistingWithBatchDetailsType(batch, AmountType, UseJalmeVoAuthnet, existing_batch);
                    // A settled batch with no statistics is stored with its own status text. That
                    // status does not equal "settledSuccessfully", so such a record is fetched
                    // again on the next run.
                    if (batch.statistics == null || batch.statistics.Count() == 0)
                        existing_batch.SettlementStatus = "Settled Successfully - No Statistics";

                    results += ExternalPaymentBatch.App.Update(existing_batch);
                }
                else
                {
                    results.Message = String.Format("Batch Settlement Status {1}. BatchID: {0}",
                        batch.batchId, batch.settlementState);
                }

                return results;
            }

            /// <summary>
            /// Filters on the date range in the database, then on batch ids in memory after the
            /// rows are loaded. Both date bounds are inclusive, and an empty id list returns an
            /// empty list.
            /// </summary>
            public static List<Full> GetExistingBatchesByIDs(List<string> BatchIDs, DateTime FirstSettlmentDate, DateTime LastSettlementDate, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    modifier = modifier ?? new QueryModifier();
                    var query = search_query(ctx, modifier);
                    query = query.Where(x => x.SettlementDateTime >= FirstSettlmentDate);
                    query = query.Where(x => x.SettlementDateTime <= LastSettlementDate);
                    var result = query.ToList();
                    result = result.Where(x => BatchIDs.Contains(x.BatchIdentification)).ToList();
                    return result;
                }
            }

            /// <summary>
            /// Inclusive range on SettlementDateTime; the modifier supplies paging, sorting and
            /// column filters on top.
            /// </summary>
            public static PagedResult<Full> GetBatchesInDateRange(DateTime FirstSettlmentDate, DateTime LastSettlementDate, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {

                    var query = search_query(ctx, modifier);
                    query = query.Where(x => x.SettlementDateTime >= FirstSettlmentDate);
                    query = query.Where(x => x.SettlementDateTime <= LastSettlementDate);

                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Fetches the batch list for the date range from the chosen processor account. For
            /// each batch it writes one record per amount category found in the statistics, then
            /// reconciles every transaction in the batch. Errors are collected into the returned
            /// results rather than thrown.
            /// </summary>
            public static ValidationResultCollection ReconcileAuthnetBatchs(bool Force, DateTime FirstSettlmentDate, DateTime LastSettlementDate, bool UseJalmeVoAuthnet)
            {
                var results = ValidationResultCollection.Success;
                var response = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetBatchDetails(FirstSettlmentDate, LastSettlementDate, (UseJalmeVoAuthnet));

                if (response == null)
                {
                    results.AddResult("Authorize.NET BatchListResponse", "Empty response from Authorize.NET API");
                }
                else if (response.messages.resultCode == messageTypeEnum.Ok)
                {
                    if (response.batchList != null)
                    {
                        // Loaded once before the loop, so the skip check below sees only records
                        // that existed when the run started.
                        var existing_batches = GetExistingBatchesByIDs(response.batchList.Select(x => x.batchId).ToList(), FirstSettlmentDate, LastSettlementDate, null);

                        foreach (var batch in response.batchList)
                        {
                            

                            // Without Force, a batch is skipped when any stored record for its id
                            // has status "settledSuccessfully" and a type other than empty batch.
                            // The skip also bypasses the transaction reconciliation further down.
                            if (!Force)
                                if (existing_batches.Where(x => x.SettlementStatus == "settledSuccessfully" && x.AmountType != "Empty Batch (No Statistics)").Select(x => x.BatchIdentification).Contains(batch.batchId))
                                    continue;

                            //extract statistics
                            foreach (var stat in batch.statistics ?? new batchStatisticType[] { null })
                            {
                                // A batch with null statistics runs this loop once with a null
                                // item, which writes the empty-batch record. A non-null but empty
                                // statistics array runs it zero times and writes no batch record.
                                if (stat != null)
                                {
                                    // Each statistic row can produce up to three writes. Every
                                    // write looks up and saves the record for the whole batch and
                                    // category, so several rows of one batch update the same
                                    // record with the same totals.
                                    if ((stat.chargeAmount != decimal.Zero || stat.refundChargeBackAmount != decimal.Zero)
                                        || stat.refundReturnedItemsAmount != decimal.Zero)
                                    {
                                        results += ReconcileAuthnetBatch(batch, "Charge", UseJalmeVoAuthnet);
                                    }
                                    if ((stat.refundAmount != decimal.Zero
                                        || stat.returnedItemAmount != decimal.Zero
                                        || stat.chargebackAmount != decimal.Zero
                                        || stat.chargeChargeBackAmount != decimal.Zero)
                                        || stat.chargeReturnedItemsAmount != decimal.Zero)
                                    {
                                        results += ReconcileAuthnetBatch(batch, "Refund", UseJalmeVoAuthnet);
                                    }

                                    // Batches with only voids, declines, errors or correction
                                    // notices get a "None" record; its amount stays zero.
                                    if (stat.voidCount != 0 || stat.declineCount != 0 || stat.errorCount != 0
                                        || stat.correctionNoticeCount != 0)
                                    {
                                        results += ReconcileAuthnetBatch(batch, "None", UseJalmeVoAuthnet);
                                    }
                                }
                                else
                                {
                                    results += ReconcileAuthnetBatch(batch, "Empty Batch (No Statistics)", UseJalmeVoAuthnet);
                                }
                            }

                            // Transactions are fetched and reconciled even when none of the
                            // category checks above matched.
                            var response2 = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetTransactionListForBatch(batch.batchId, UseJalmeVoAuthnet);

                            if (response2 == null)
                            {

                                results.AddResult("",
                                    String.Format("Unable to retreive transactions for batch {0}. Authnet API provided no response", batch.batchId));
                            }
                            else
                            {
                                if (response2.messages.resultCode == messageTypeEnum.Ok)
                                {
                                    if (response2.transactions != null)
                                    {
                                        foreach (var transaction in response2.transactions)
                                        {
                                            // Reconciles each transaction by id only; the two null
                                            // arguments leave the other lookup inputs unset.
                                            results += TransactionDetail.App.ReconcileAuthnetTransaction(transaction.transId, null, null);
                                        }
                                    }
                                }
                                else
                                {
                                    results.AddResult("", String.Format("Error: {0} {1}",
                                        response2.messages.resultCode,
                                        response2.messages.message));
                                }
                            }
                        }
                    }
                }
                else
                {
                    results.AddResult("", String.Format("Error: {0} {1}",
                        response.messages.resultCode,
                        response.messages.message[0].text));
                }

                return results;
            }

            /// <summary>
            /// Exact-match search on the four fields that identify one category record; returns
            /// null when none matches, and the first match when several do.
            /// </summary>
            public static Full GetByBatchIDPaymentMethodAmountType(string BatchID, string PaymentMethod, string AmountType)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("BatchIdentification", typeof(string).ToString(), BatchID));
                modifier.AddColumnFilter(new ColumnFilter("PaymentMethod", typeof(string).ToString(), PaymentMethod));
                modifier.AddColumnFilter(new ColumnFilter("AmountType", typeof(string).ToString(), AmountType));
                modifier.AddColumnFilter(new ColumnFilter("ExternalSystemCode", typeof(string).ToString(), AUTHORIZE_NET));
                return Search(modifier).PagedData.FirstOrDefault();
            }

            /// <summary>
            /// Adds the filter to the caller's modifier object itself, so reusing that modifier
            /// keeps the batch-id filter.
            /// </summary>
            public static PagedResult<Full> GetByBatchID(string BatchID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("BatchIdentification", typeof(string).ToString(), BatchID));
                return Search(modifier);
            }
        }

        public partial class SystemFilters
        {

        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a batch is deleted. Objects that are not batches pass unchecked. A batch
            /// is refused while any transaction detail still references it, and the error message
            /// reports their count.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                var ExternalPaymentBatch = to_delete as ExternalPaymentBatch;
                if (ExternalPaymentBatch == null)
                    return results;

                // The check runs in a read-committed transaction scope, which is completed only
                // when no blocking result was added.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var extra_cascade_warning = "";

                    var TransactionDetails = TransactionDetail.App.GetByExternalPaymentBatchID(ExternalPaymentBatch.ExternalPaymentBatchID, null);
                    // The null-conditional yields false when the lookup returns null, so a missing
                    // result does not block the delete.
                    if (TransactionDetails?.TotalRecords > 0) results += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Transaction Details are using this External Payment Batches for External Payment Batch", TransactionDetails.TotalRecords));

                    if (!String.IsNullOrEmpty(extra_cascade_warning) && results.WasSuccessful)
                        results.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + extra_cascade_warning
                        });

                    if (results.WasSuccessful)
                        scope.Complete();

                    return results;
                }
            }
        }


        [XmlType("ExternalPaymentBatchFull", Namespace = "https://www.jalmevo.com/schemas/ExternalPaymentBatchFull")]
        public partial class Full : ExternalPaymentBatch, IExtend<ExternalPaymentBatch, Full>
        {
            /// <summary>
            /// Extends a batch with transaction-detail, payment and invoice fields. These are plain
            /// properties without DataField attributes, and the object constructors fill them with
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            public Guid TransactionDetailID { get; set; }
            public decimal AuthorizedAmount { get; set; }
            public decimal SettledAmount { get; set; }
            public Guid? PaymentID { get; set; }
            public string ExternalTransactionID { get; set; }
            public string ExternalReferenceTransactionID { get; set; }
            public string ExternalTransactionType { get; set; }
            public string TransactionType { get; set; }
            public string CurrentStatus { get; set; }
            public DateTime SubmitDateTime { get; set; }
            public string ResponseCode { get; set; }
            public string AuthCode { get; set; }
            public string AVSResponse { get; set; }
            public string CardCodeResponse { get; set; }
            public string CAVVResponse { get; set; }
            public string InvoiceNumber { get; set; }
            public string RawDetails { get; set; }
            public Guid? InvoiceID { get; set; }
            public decimal BigCharges { get; set; }
            public decimal BigRefunds { get; set; }
            public decimal BigNet { get; set; }
        }

        public class ExternalPaymentBatchPickList : PickList
        {
            /// <summary>
            /// Returns null for any key; the key is only cast.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary dict = key as ParameterDictionary;

                return null;
            }

            /// <summary>
            /// Fixed to the batch type; the setter ignores any value assigned.
            /// </summary>
            public override Type OperatingOnType { get => typeof(ExternalPaymentBatch); set { } }
            /// <summary>
            /// Points the picker at the batch view class used to find records.
            /// </summary>
            public override Type FinderType { get => typeof(Platform.Application.Views.ExternalPaymentBatchView); }
        }
    }
}

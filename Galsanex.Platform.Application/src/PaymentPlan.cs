/*
 * Defines the payment plan entity, its query and creation logic, an extended Full view and a
 * delete guard. The attributed properties map to tw_PaymentPlan columns and drive pick lists,
 * defaults and display. The nested App class runs its queries through search_query inside a fresh
 * long-timeout PlatformDataContext and applies the caller's QueryModifier. Creation goes through
 * GetOrCreateForFamily, which checks the policy's allowed payment types and saves the plan. When
 * the policy charges a collection fee, it then calls CreateInvoiceForPaymentPlan to build the fee
 * invoice and its payment schedule, and for immediate collection it takes the payment as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.AuthNet.Lib;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    [PaymentPlan.CascadingDelete]
    public partial class PaymentPlan: GalsanexPlatformObject<PaymentPlan,tw_PaymentPlan>
    {
        #region Primitive Properties
        /// <summary>
        /// The key gets a fresh Guid when a new object is built, and it is hidden and disabled in
        /// forms, so users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Payment Plan")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid PaymentPlanID
        { get; set; }

        /// <summary>
        /// Required, and chosen through the family pick list. The foreign key attribute shows the
        /// family's calculated name under FamilyTitle in Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.PrimaryKey)]
        [ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family")]
        [IsRequired]
        [NiceName("Family")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid FamilyID
        { get; set; }

        /// <summary>
        /// The pick list of profiles is driven by this plan's FamilyID and IsPaidOffline values. It
        /// may be left blank, which suits offline plans that have no stored payment method.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.PrimaryKey, DynamicPropertyName = "FamilyID,IsPaidOffline", DisableNewFinder = true, AllowBlank = true)]
        [ForeignKey(typeof(ExternalPaymentProfile), "Nickname", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<System.Guid> ExternalPaymentProfileID
        { get; set; }

        /// <summary>
        /// Free text limited to 50 characters, picked from PaymentPlanTypePickList. The value
        /// "Miscellaneous (Ad Hoc)" is special in this class: Update allows only one such plan per
        /// family, GetDefault looks it up, and CreateInvoiceForPaymentPlan skips it.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanTypePickList), Mode = PicklistMode.PrimaryKey)]
        [IsRequired]
        [NiceName("Payment Plan Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string PaymentPlanType
        { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(150)]
        [NewValue("")]
        public string Title
        { get; set; }

        [NiceName("Nickname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string Nickname
        { get; set; }
        
        /// <summary>
        /// New objects start at 15. GetOrCreateForFamily overwrites this with the client's payment
        /// reminder setting.
        /// </summary>
        [IsRequired]
        [NiceName("Notify Days Before")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(15)]
        public int NotifyDaysBefore
        { get; set; }

        [IsRequired]
        [NiceName("Hidden")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Hidden
        { get; set; }

        /// <summary>
        /// The display strings carry HTML span markup, so the Yes/No text is rendered with the
        /// tw-active or tw-inactive class. The pick list also reads this flag to tag inactive
        /// plans.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active
        { get; set; }

        [IsRequired]
        [NiceName("Is Auto Pay Plan")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsAutoPayPlan
        { get; set; }

        /// <summary>
        /// Auto pay dates are stored as strings of up to 50 characters, not as DateTime. The
        /// ManagedDate attribute marks them for the framework's date handling.
        /// </summary>
        [NiceName("Auto Pay Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string AutoPayBeginDate
        { get; set; }

        [NiceName("Auto Pay End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string AutoPayEndDate
        { get; set; }

        [NiceName("Auto Pay Frequency")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string AutoPayFrequency
        { get; set; }

        [NiceName("Auto Pay Last Payment Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string AutoPayLastPaymentDate
        { get; set; }

        [NiceName("Auto Pay Next Payment Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string AutoPayNextPaymentDate
        { get; set; }
        
        [NiceName("Payment Plan Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<System.Guid> PaymentPlanTemplateID
        { get; set; }
        
        /// <summary>
        /// Created and Modified start at the current time and are disabled in forms. CreatedBy and
        /// ModifiedBy are nullable and carry no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created
        { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy
        { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified
        { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy
        { get; set; }

        /// <summary>
        /// Unlike the primary profile, this pick list is filtered by FamilyID only and may not be
        /// left blank through AllowBlank.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.PrimaryKey, DynamicPropertyName = "FamilyID", DisableNewFinder = true)]
        [ForeignKey(typeof(ExternalPaymentProfile), "Nickname", "BackupExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("Backup External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<System.Guid> BackupExternalPaymentProfileID
        { get; set; }

        /// <summary>
        /// Nullable in the column. GetByExternalPaymentProfileIDWithPolicy inner-joins on it, and
        /// AdditionalSelections reads fee data through this relation.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList), Mode = PicklistMode.PrimaryKey)]
        [ForeignKey(typeof(PaymentPlanPolicy), "Title", "PaymentPlanPolicyTitle", "Payment Plan Policy")]
        [NiceName("Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<System.Guid> PaymentPlanPolicyID
        { get; set; }

        /// <summary>
        /// Together with ExternalPaymentProfileID, this decides whether
        /// GetByFinanciallyResponsiblePersonID lists the plan. It also skips the immediate charge
        /// in GetOrCreateForFamily and selects a separate invoice path in
        /// CreateInvoiceForPaymentPlan.
        /// </summary>
        [IsRequired]
        [NiceName("Is Paid Offline")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsPaidOffline
        { get; set; }
        #endregion

        #region Helpers
		public PaymentPlan() { }

        /// <summary>
        /// Wraps an existing data row so the base class can fill the properties from it.
        /// </summary>
        public PaymentPlan(tw_PaymentPlan obj) : base(obj) { }
        #endregion

        #region Methods
        /// <summary>
		/// Overrides GetDataContext to give it an extended CommandTimeout
		/// </summary>
        public override DataContext GetDataContext()
        {
            // Each call returns a new context that the caller owns and must dispose. Every query
            // in App does this through NewDataContext inside a using block.
            PlatformDataContext _ctx = new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString());
            _ctx.CommandTimeout = 36000; //10 hours
            return _ctx;            
        }

        /// <summary>
        /// Returns the platform data context for convenient use of DLINQ.
        /// DO NOT USE THIS UNLESS YOU KNOW A LOT ABOUT DLINQ
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway instance is created only to reach the overridden GetDataContext, so
                // static callers get the same long timeout. The as cast would yield null only if
                // that override returned another context type.
                var dc = (new PaymentPlan()).GetDataContext();
                return dc as PlatformDataContext;
            }
        }

        public override int GetSystemClassId()
        {
            // Throws on every call, so any code that needs a system class id for PaymentPlan fails
            // here.
            throw new Exception("The type PaymentPlan does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                // The name under which permissions for this type are checked.
                return "PaymentPlan";
            }
        }

        #endregion

        #region Extender Class declaration
        public partial class App : GalsanexCrudApplicationLogic<PaymentPlan, tw_PaymentPlan, PaymentPlan.Full, System.Guid, PaymentPlan.App>
        {
            /// <summary>
            /// The Full rows as search_query gives them, for the queries that build on them.
            /// </summary>
            public static IQueryable<Full> search_query_full(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                // Passes the modifier through unchanged; the other queries here build on the rows
                // it returns.
                return search_query(ctx, modifier);
            }

            #region Query fucntions
            public static PagedResult<PaymentPlan.Full> GetByExternalPaymentProfileID(System.Guid ExternalPaymentProfileID, QueryModifier modifier = null)
            {
			    // The column filter is added to the caller's own modifier object. A modifier
			    // reused across calls therefore collects one filter per call. The same holds for
			    // GetByFamilyID, GetByPaymentPlanPolicyID and GetByBackupExternalPaymentProfileID.
			    modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ExternalPaymentProfileID", typeof(System.Guid).ToString(), ExternalPaymentProfileID.ToString()));
            
                return Search(modifier);
            }
            
            public static PaymentPlan NewWithExternalPaymentProfileID(System.Guid ExternalPaymentProfileID)
            {
                // Builds an unsaved plan whose new-object defaults come from the attributes, with
                // only this foreign key preset. The caller must still save it through Update.
                PaymentPlan newobj = PaymentPlan.App.New(new ParameterDictionary().AddTo("ExternalPaymentProfileID", ExternalPaymentProfileID));
                return newobj;
            }

            public static PagedResult<PaymentPlan.Full> GetByFamilyID(System.Guid FamilyID, QueryModifier modifier = null)
            {
			    modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FamilyID", typeof(System.Guid).ToString(), FamilyID.ToString()));
            
                return Search(modifier);
            }
            
            public static PaymentPlan NewWithFamilyID(System.Guid FamilyID)
            {
                PaymentPlan newobj = PaymentPlan.App.New(new ParameterDictionary().AddTo("FamilyID", FamilyID));
                return newobj;
            }

            public static PagedResult<PaymentPlan.Full> GetByPaymentPlanPolicyID(System.Guid PaymentPlanPolicyID, QueryModifier modifier = null)
            {
			    modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PaymentPlanPolicyID", typeof(System.Guid).ToString(), PaymentPlanPolicyID.ToString()));
            
                return Search(modifier);
            }
            
            public static PaymentPlan NewWithPaymentPlanPolicyID(System.Guid PaymentPlanPolicyID)
            {
                PaymentPlan newobj = PaymentPlan.App.New(new ParameterDictionary().AddTo("PaymentPlanPolicyID", PaymentPlanPolicyID));
                return newobj;
            }
            #endregion

            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PaymentPlan, dynamic>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                // Each entry reads a field of the related policy. Casting to a nullable type lets
                // a plan with no policy yield null, which ?? then turns into false or 0. The
                // percentage entries are left nullable, so they stay null in that case.
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PaymentPlan, dynamic>>>() 
                {
                    {"AllowOffline", x => (bool?)x.tw_PaymentPlanPolicy.AllowOffline ?? false },
                    {"AllowACH", x => (bool?)x.tw_PaymentPlanPolicy.AllowACH ?? false },
                    {"AllowCreditCard", x=> (bool?)x.tw_PaymentPlanPolicy.AllowCreditCard ?? false },
                    {"OfflineFlatFee", x => (decimal?)x.tw_PaymentPlanPolicy.OfflineFlatFee ?? 0 },
                    {"OfflinePercentage", x => x.tw_PaymentPlanPolicy.OfflinePercentage },

                    {"ACHFlatFee", x => (decimal?)x.tw_PaymentPlanPolicy.ACHFlatFee ?? 0 },
                    {"ACHPercentage", x => x.tw_PaymentPlanPolicy.ACHPercentage },

                    {"CreditCardFlatFee", x => (decimal?)x.tw_PaymentPlanPolicy.CreditCardFlatFee ?? 0 },
                    {"CreditCardPercentage", x => x.tw_PaymentPlanPolicy.CreditCardPercentage },

                    {"CollectionTransactionFlatFee", x=> (decimal?)x.tw_PaymentPlanPolicy.CollectionTransactionFlatFee ?? 0 },
                    {"CollectionTransactionPercentage", x => x.tw_PaymentPlanPolicy.CollectionTransactionPercentage },

                    {"RequireImmediateFullPayment", x => (bool?)x.tw_PaymentPlanPolicy.RequireImmediateFullPayment ?? false },
                    {"RequirePaymentMethodInPlace", x => (bool?)x.tw_PaymentPlanPolicy.RequirePaymentMethodInPlace ?? false },
                    {"RequireBackupPaymentMethodInPlace", x => (bool?)x.tw_PaymentPlanPolicy.RequireBackupPaymentMethodInPlace ?? false },
                };
            }

            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                // Only changes that set PaymentPlanType are checked. An edit to FamilyID alone
                // does not re-run the one-ad-hoc-plan-per-family rule.
                if (Changes.ContainsKey("PaymentPlanType"))
                {
                    if (Changes.GetValueOr<string>("PaymentPlanType", "") == "Miscellaneous (Ad Hoc)")
                    {
                        Guid? FamilyID = null;
                        if (Changes.ContainsKey("FamilyID"))
                            FamilyID = Changes.GetValueOr<Guid?>("FamilyID", null);

                        // When the change set carries no family, the stored plan's family is used.
                        // For a new key that is not yet saved, Get finds nothing and the duplicate
                        // check is skipped.
                        if(!FamilyID.HasValue)
                        {
                            var Plan = PaymentPlan.App.Get(PrimaryKeyID);
                            if (Plan != null)
                                FamilyID = Plan.FamilyID;
                        }

                        if (FamilyID.HasValue)
                        {
                            // The plan being saved is excluded by its own key, so re-saving an
                            // existing ad hoc plan does not count as a duplicate. Example: the
                            // family already has "Misc Fees" of this type under another id, so the
                            // error lists "Misc Fees" and the base update never runs.
                            var plans = GetByFamilyID(FamilyID.Value, null).PagedData.Where(x => x.PaymentPlanID != PrimaryKeyID && x.PaymentPlanType == "Miscellaneous (Ad Hoc)");
                            if (plans != null && plans.Count() > 0)
                                results.AddResult("", string.Format("A Default Payment Plan already exists for this family, duplicates are not allowed. Other payment plans: {0}", string.Join(",", plans.Select(x => x.Title))));
                        }
                    }
                }
                
                if (Changes.ContainsKey("ExternalPaymentProfileID"))
                {
                    // The nullable Guid's ToString gives the lowercase hyphenated form, which is
                    // the form the literal is written in.
                    Guid? EPPID = Changes.GetValueOr<Guid?>("ExternalPaymentProfileID", null);

                    if (EPPID.HasValue && EPPID.ToString() == "58b8993e-a2cf-476f-a5ca-0a8a009cc14a")
                    {
                        //override this because an EPP cannot be this ID to prevent a postgres constraint refernce to a EPP that hasn't been made yet
                        Changes["ExternalPaymentProfileID"] = null;
                    }
                }

				// The base Update runs only when the ad hoc check added no error. Its results are
				// merged, so callers see both kinds of message in one collection.
				if (results.WasSuccessful)
					results += GalsanexCrudApplicationLogic<PaymentPlan, tw_PaymentPlan, PaymentPlan.Full, System.Guid, PaymentPlan.App>.Update(PrimaryKeyID, Changes);

                return results;
            }

            public static PaymentPlan.Full GetDefault(Guid FamilyID)
            {
                // The type filter is added to a new modifier together with the family filter. The
                // first match is returned when the family has more than one ad hoc plan.
                QueryModifier qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter("PaymentPlanType", typeof(System.String).ToString(), "Miscellaneous (Ad Hoc)"));
                var Plan = GetByFamilyID(FamilyID, qm).FirstOrDefault();

                // When no ad hoc plan exists, one is created on the default policy. It is marked
                // hidden and not auto pay.
                if (Plan == null)
                {
                    var PolicyDefault = PaymentPlanPolicy.App.GetDefault();
                    Plan = new PaymentPlan.Full(PaymentPlan.App.NewWithFamilyID(FamilyID));
                    Plan.PaymentPlanPolicyID = PolicyDefault.PaymentPlanPolicyID;
                    Plan.PaymentPlanType = "Miscellaneous (Ad Hoc)";
                    Plan.Title = "Miscellaneous (Ad Hoc)";
                    Plan.Hidden = true;
                    Plan.IsAutoPayPlan = false;

                    //save it first, otherwise there's no way other stuff will find it
                    var results = PaymentPlan.App.Update(Plan);
                    if(!results.WasSuccessful)
                        throw results.MakeNiceException();

                    // This copy runs after the save, so the policy's values reach only the
                    // returned Full object. This call does not write them back to the stored plan.
                    Plan.CopyProperties(PolicyDefault);
                }

                return Plan;
            }

            /// <summary>
            /// A plan appears once for each matching financially responsible family row.
            /// </summary>
            /// <summary>
            /// The plans of the families the person belongs to.
            /// </summary>
            public static PagedResult<PaymentPlan.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                using (var ctx = PaymentPlan.NewDataContext)
                {
                    // The modifier is applied twice: once inside search_query and again by Apply
                    // on the joined query.
                    var Query = from pp in search_query(ctx, modifier)
                                join fm in ctx.tw_FamilyMembers on pp.FamilyID equals fm.FamilyID
                                where fm.PersonID == PersonID
                                select pp;
                    return Query.Apply(ctx, modifier);
                }
            }

            public static PagedResult<PaymentPlan.Full> GetByFinanciallyResponsiblePersonID(Guid PersonID, QueryModifier modifier = null)
            {
                using (var ctx = PaymentPlan.NewDataContext)
                {
                    // Both the family member filter and the profile-or-offline condition must
                    // hold. Example: a plan with no profile and IsPaidOffline false is left out
                    // even for a financially responsible person.
                    var Query = search_query_full(ctx, modifier);
                    Query = from pp in Query
                            join fm in ctx.tw_FamilyMembers on pp.FamilyID equals fm.FamilyID
                            where fm.FinanciallyResponsible == true
                                && fm.PersonID == PersonID
                                && (pp.ExternalPaymentProfileID != null || pp.IsPaidOffline == true) //if there's no EPP or a valid paid offline flag, it's just a blank plan that has nothing to do with being paid off-line, don't display it
                            select pp;
                    return Query.Apply(ctx, modifier);
                }
            }

            public static PagedResult<PaymentPlan.Full> GetByBackupExternalPaymentProfileID(Guid? BackupExternalPaymentProfileID, QueryModifier modifier = null)
            {
                // Callers get null, not an empty result, when no backup id is given, so they must
                // check for null before reading PagedData.
                if (!BackupExternalPaymentProfileID.HasValue)
                    return null;

                // As in the other GetBy methods, the filter is added to the caller's modifier.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("BackupExternalPaymentProfileID", typeof(System.Guid).ToString(), BackupExternalPaymentProfileID.ToString()));

                return Search(modifier);
            }

            public static PagedResult<PaymentPlan.Full> GetByExternalPaymentProfileIDWithPolicy(Guid ExternalPaymentProfileID, QueryModifier modifier = null)
            {
                using (var ctx = PaymentPlan.NewDataContext)
                {
                    // A modifier is created here when none is passed, so search_query and Apply
                    // both receive the same non-null object.
                    modifier = modifier ?? new QueryModifier();
                    var Query = PaymentPlan.App.search_query(ctx, modifier);

                    // The inner join drops plans with no policy. Each row is rebuilt as a Full
                    // whose offline, ACH and credit card flags and fees come from the joined
                    // policy. The collection transaction fees and the requirement flags are not
                    // set by this projection.
                    Query = from p in Query
                            join ppp in ctx.tw_PaymentPlanPolicies
                            on p.PaymentPlanPolicyID equals ppp.PaymentPlanPolicyID
                            where p.ExternalPaymentProfileID == ExternalPaymentProfileID
                            select new PaymentPlan.Full(p)
                            {
                                AllowOffline = ppp.AllowOffline,
                                AllowACH = ppp.AllowACH,
                                AllowCreditCard = ppp.AllowCreditCard,
                                OfflineFlatFee = ppp.OfflineFlatFee,
                                OfflinePercentage = ppp.OfflinePercentage,

                                ACHFlatFee = ppp.ACHFlatFee,
                                ACHPercentage = ppp.ACHPercentage,

                                CreditCardFlatFee = ppp.CreditCardFlatFee,
                                CreditCardPercentage = ppp.CreditCardPercentage
                            };

                    return Query.Apply(ctx, modifier);
                }
            }

            public static PagedResult<PaymentPlan.Full> Search(QueryModifier modifier = null)
            {
                using (var ctx = PaymentPlan.NewDataContext)
                {
                    // Apply runs inside the using block, so the query runs before the context is
                    // disposed.
                    var Query = search_query_full(ctx, modifier);
                    return Query.Apply(ctx, modifier);
                }
            }

            public static PagedResult<PaymentPlan.Full> SearchFull(QueryModifier modifier = null)
            {
                using (var ctx = PaymentPlan.NewDataContext)
                {
                    // Runs the same steps as Search and returns the same rows.
                    var Query = search_query_full(ctx, modifier);
                    return Query.Apply(ctx, modifier);
                }
            }

            public static PaymentPlan.Full GetFull(Guid PrimaryKeyID)
            {
                using (var ctx = NewDataContext)
                {
                    var Query = search_query_full(ctx, null);
                    // Returns null when no plan has this key.
                    return Query.Where(x => x.PaymentPlanID == PrimaryKeyID).FirstOrDefault();
                }
            }

            public static List<InvoiceLineItem> GetProcessingFeesSeparateLineItems(PaymentPlanPolicy ppp, Guid ProcessingInvoiceID, Dictionary<string, decimal> Invoices, string TypeOfPayment)
            {
                List<InvoiceLineItem> lineitems = new List<InvoiceLineItem>();
                // Each dictionary entry maps an invoice number to the amount the percentage is
                // taken from. Example: {"1001": 200, "1002": 50} can yield one fee line per entry,
                // described "... Fee 1001" and "... Fee 1002", all attached to
                // ProcessingInvoiceID.
                foreach (var inv in Invoices)
                {
                    lineitems.AddRange(GetProcessingFees(ppp, ProcessingInvoiceID, inv.Value, TypeOfPayment, inv.Key));
                }
                return lineitems;
            }

            public static List<InvoiceLineItem> GetProcessingFees(PaymentPlanPolicy ppp, Guid InvoiceID, decimal AmountForPercentage, string TypeOfPayment, string InvoiceNumber)
            {
                List<InvoiceLineItem> lineitems = new List<InvoiceLineItem>();
                // A policy that adds no processing charge yields an empty list without looking up
                // any accounting item.
                if (ppp.AddsProcessingCharge)
                {
                    //get default processing fee - only one type I think
                    var AccountingItems = AccountingItem.App.GetByInvoiceLineItemType("processing.fee", null).ToList();
                    if (AccountingItems == null || AccountingItems.Count == 0)
                        throw new Exception("Accounting Items not set up properly. No item for Default Processing Fee");

                    // The item marked Default supplies the accounting item and class for every fee
                    // line built below.
                    var DefaultAccountingItem = AccountingItems.Where(x => x.Default).FirstOrDefault();
                    
                    // Only "Credit Card", "eCheck" and "Check" are matched, each against its own
                    // pair of flat and percentage fees from the policy. Any other payment type
                    // gets no fee line.
                    if (TypeOfPayment == "Credit Card")
                    {
                        var ProcessingCharge = PaymentPlanPolicy.App.CalculateFee(ppp.CreditCardFlatFee, ppp.CreditCardPercentage, AmountForPercentage);
                        // A computed fee of zero or less adds no line. Otherwise one line is added
                        // with quantity 1 and rate equal to the total.
                        if (ProcessingCharge > 0)
                        {
                            var li = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);
                            li.Quantity = 1;
                            li.AccountingItemID = DefaultAccountingItem.AccountingItemID;
                            li.Description = "Credit Card Payment Fee " + InvoiceNumber;
                            li.AccountingClassID = DefaultAccountingItem.DefaultAccountingClassID;
                            li.TotalAmount = ProcessingCharge;
                            li.Rate = ProcessingCharge;
                            lineitems.Add(li);
                        }
                    }
                    else if (TypeOfPayment == "eCheck")
                    {
                        var ProcessingCharge = PaymentPlanPolicy.App.CalculateFee(ppp.ACHFlatFee, ppp.ACHPercentage, AmountForPercentage);
                        if (ProcessingCharge > 0)
                        {
                            var li = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);
                            li.Quantity = 1;
                            li.AccountingItemID = DefaultAccountingItem.AccountingItemID;
                            li.Description = "ACH Payment Fee " + InvoiceNumber;
                            li.AccountingClassID = DefaultAccountingItem.DefaultAccountingClassID;
                            li.TotalAmount = ProcessingCharge;
                            li.Rate = ProcessingCharge;
                            lineitems.Add(li);
                        }
                    }
                    else if (TypeOfPayment == "Check")
                    {
                        var ProcessingCharge = PaymentPlanPolicy.App.CalculateFee(ppp.OfflineFlatFee, ppp.OfflinePercentage, AmountForPercentage);
                        if (ProcessingCharge > 0)
                        {
                            var li = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);
                            li.Quantity = 1;
                            li.AccountingItemID = DefaultAccountingItem.AccountingItemID;
                            li.Description = "Offline Payment Fee " + InvoiceNumber;
                            li.AccountingClassID = DefaultAccountingItem.DefaultAccountingClassID;
                            li.TotalAmount = ProcessingCharge;
                            li.Rate = ProcessingCharge;
                            lineitems.Add(li);
                        }                      
                    }
                }
                return lineitems;
            }

            /// <summary>
            /// Creates a new invoice that is the collection invoice for the plan. Will create a new primary payment plan or it will use the passed one
            /// </summary>
            /// <param name="epp">The external payment profile to get contact information for the invoice</param>
            public static ValidationResultCollection CreateInvoiceForPaymentPlan(out Invoice PaymentPlanInvoice, Galsanex.Platform.Application.Family.Full PaymentPlanFamily, PaymentPlanPolicy.Full ppp, PaymentPlan.Full pp, decimal AmountForPercentage, ExternalPaymentProfile.Full epp, string RelatedInvoiceNumber)
            {
                var results = ValidationResultCollection.Success;
                PaymentPlanInvoice = null;

                // Ad hoc plans never get a collection invoice. The call returns success with
                // PaymentPlanInvoice still null.
                if (pp.PaymentPlanType == "Miscellaneous (Ad Hoc)")
                    return results;

                // All saves below share this transaction. It is completed only when every step
                // succeeded.
                using (var tr = TransactionHelper.NewReadCommitted())
                {
                    //they may be the same thing, but not guaranteed
                    var ClientFamily = PaymentPlanPolicyCollectionCodePickList.IsClientPaysCollectionCode(ppp.CollectionCode) ? Family.App.GetClientFamily() : PaymentPlanFamily;

                    // In the client-pays case this fetches or creates the client family's plan on
                    // the same policy and type. Its PaymentPlanID is later stamped on the invoice.
                    // Otherwise the plan passed in is used.
                    var ClientPaymentPlanPolicy = PaymentPlanPolicyCollectionCodePickList.IsClientPaysCollectionCode(ppp.CollectionCode) ? GetForFamily(ppp.PaymentPlanPolicyID, ClientFamily.FamilyID, null, null, pp.PaymentPlanType) : pp;

                    var CollectionDate = PaymentPlanPolicy.App.GetNextCollectionDate(ppp, null);
                    
                    if (ClientFamily == null)
                    {
                        results.AddResult("Billing Account Error", "A Family Record is required to create a payment plan.");
                        return results;
                    }

                    // The family member marked Default becomes the invoice owner. Without one, the
                    // method returns an error before any invoice is saved.
                    var OwnerPerson = ClientFamily.FamilyMembers.Where(x => x.Default).FirstOrDefault();
                    if (OwnerPerson == null)
                    {
                        results.AddResult("Default Family Member", string.Format("{0} has no default Family Member", ClientFamily.FamilyName));
                        return results;
                    }

                    // The new invoice is filled first from the owner person's APE information.
                    // Fields set afterwards override it.
                    PaymentPlanInvoice = Invoice.App.NewWithFamilyID(ClientFamily.FamilyID);
                    // default - APE
                    PaymentPlanInvoice = Invoice.App.ApplyAPEInformationToInvoice(OwnerPerson.PersonID, PaymentPlanInvoice);
                    
                    //override the invoice number to match InvoiceIntent settings
                    //if we are setting up a plan for JalmeVo and we're not paying our plan, generate a JalmeVo invoice number on the plan
                    //if it's subscription-based, since it's paid offline, there will be another JalmeVo invoice for the plan
                    if (ppp.CollectionCode == "User to JalmeVo" && pp.IsPaidOffline)
                    {
                        PaymentPlanInvoice.InvoiceNumber = Invoice.App.GenerateInvoiceNumber(); //default - SIS Invoice Number Series
                        PaymentPlanInvoice.TypeCode = "Client";
                    }
                    else if (PaymentPlanPolicyCollectionCodePickList.IsJalmeVoInvoiceCollectionCode(ppp.CollectionCode))
                    {
                        PaymentPlanInvoice.InvoiceNumber = Invoice.App.GenerateInvoiceNumber("JalmeVo");
                        PaymentPlanInvoice.TypeCode = "JalmeVo";
                    }
                    else
                    {
                        //ensure client family members are always "client"
                        PaymentPlanInvoice.InvoiceNumber = Invoice.App.GenerateInvoiceNumber(); //default - SIS Invoice Number Series
                        PaymentPlanInvoice.TypeCode = "Client";
                    }
                    
                    // Example: account "Smith Family", related invoice "1042" and plan "Tuition"
                    // give "Smith Family - 1042 - Tuition".
                    PaymentPlanInvoice.InvoiceDescription = PaymentPlanFamily.AccountTitle + " - " + RelatedInvoiceNumber + " - " + pp.Title;
                    PaymentPlanInvoice.OwnerID = OwnerPerson.PersonID;
                    PaymentPlanInvoice.OwnerSystemClassID = new Person().GetSystemClassId();
                    PaymentPlanInvoice.OwnerDescription = OwnerPerson.Firstname + " " + OwnerPerson.Lastname;
                    PaymentPlanInvoice.PaymentPlanID = ClientPaymentPlanPolicy.PaymentPlanID;
                    //ensure rounding
                    PaymentPlanInvoice.SubTotal = PaymentPlanPolicy.App.CalculateAmountForJalmeVoPaymentScheduleInvoice(ppp, AmountForPercentage);
                    PaymentPlanInvoice.Amount = PaymentPlanInvoice.SubTotal;
                    PaymentPlanInvoice.Deleted = false;
                    PaymentPlanInvoice.InvoiceDate = DateTime.Now.ToProperString();
                    PaymentPlanInvoice.DueDate = CollectionDate;
                    PaymentPlanInvoice.DisplayNote = "";
                    PaymentPlanInvoice.AllowOnlinePayments = true;
                    if (epp != null) //don't overwrite the default APE information with an empty invoice contact information id
                        PaymentPlanInvoice.BillingInvoiceContactInformationID = epp.InvoiceContactInformationID;
                    PaymentPlanInvoice.Terms = "Due on Receipt";

                    // The collection line items are built against this invoice's id before it is
                    // saved.
                    var lineitems = PaymentPlanPolicy.App.GetCollectionLineItems(ppp, PaymentPlanInvoice.InvoiceID, AmountForPercentage, "Tuition Payment Plan Fee for " + PaymentPlanFamily.AccountTitle);                    

                    // Amount must equal the sum of the line items exactly. Any difference throws,
                    // which leaves the transaction uncompleted.
                    if (PaymentPlanInvoice.Amount != lineitems.Sum(x => x.TotalAmount))
                        throw new Exception("Amounts don't match. Error 3");

                    // The plan is saved again only when nothing has failed so far. The invoice
                    // update that follows runs either way, with its results merged.
                    if (results.WasSuccessful)
                        results += PaymentPlan.App.Update(pp);

                    results += Invoice.App.Update(PaymentPlanInvoice, lineitems);

                    //create payment schedule (ensures the system knows this is a payment plan)
                    if (results.WasSuccessful)
                    {
                        // A single schedule entry is added for the whole amount, due on the
                        // policy's next collection date.
                        var ps = PaymentSchedule.App.New(new ParameterDictionary(new PaymentSchedule()
                        {
                            AmountDue = PaymentPlanInvoice.Amount,
                            InvoiceID = PaymentPlanInvoice.InvoiceID,
                            NotifyDaysBefore = ClientSettings.PaymentReminderDays.GetValue(),
                            PaymentDueDate = CollectionDate,
                        }));

                        results += PaymentSchedule.App.Update(ps);
                    }

                    // This path produces a second invoice of the other type for the client
                    // family's plan on the same policy. It carries one processing fee line for the
                    // full amount.
                    if (results.WasSuccessful && ppp.CollectionCode == "User to JalmeVo" && pp.IsPaidOffline)
                    {
                        var ClientFam = Family.App.GetClientFamily();
                        var ClientPlan = GetForFamily(ppp.PaymentPlanPolicyID, ClientFam.FamilyID);
                        var NewInv = new Invoice.Full(Invoice.App.New()); //copies
                        // CopyProperties brings over the first invoice's values, so the new id and
                        // creation fields are saved here and restored afterwards to keep this a
                        // separate record.
                        var InvID = NewInv.InvoiceID;
                        var Create = NewInv.Created;
                        var CreateBy = NewInv.CreatedBy;
                        NewInv.CopyProperties(PaymentPlanInvoice);
                        NewInv.InvoiceID = InvID;
                        NewInv.Created = Create;
                        NewInv.CreatedBy = CreateBy;
                        NewInv.TypeCode = "JalmeVo";
                        NewInv.InvoiceNumber = Invoice.App.GenerateInvoiceNumber("JalmeVo");
                        NewInv.FamilyID = ClientFam.FamilyID;
                        NewInv.PaymentPlanID = ClientPlan.PaymentPlanID;
                        var FinanciallyResponsible = ClientFam.FamilyMembers.Where(x => x.Default).FirstOrDefault();
                        if (FinanciallyResponsible != null)
                        {
                            NewInv.OwnerID = FinanciallyResponsible.PersonID;
                            NewInv.OwnerSystemClassID = new Person().GetSystemClassId();
                            NewInv.OwnerDescription = FinanciallyResponsible.Firstname + " " + FinanciallyResponsible.Lastname;
                        }

                        // The line uses the default "processing.fee" accounting item and its
                        // default class.
                        var processingfeeai = AccountingItem.App.GetByInvoiceLineItemType("processing.fee", null).PagedData.Where(x => x.Default).FirstOrDefault();
                        NewInv.LineItems = new List<InvoiceLineItem>();
                        var li = InvoiceLineItem.App.New(new ParameterDictionary(new InvoiceLineItem()
                        {
                            InvoiceID = NewInv.InvoiceID,
                            AccountingClassID = processingfeeai.DefaultAccountingClassID,
                            AccountingItemID = processingfeeai.AccountingItemID,
                            Quantity = 1,
                            TotalAmount = NewInv.Amount
                        }));

                        li.Rate = NewInv.Amount;
                        li.Description = "Tuition Payment Plan Fee for " + PaymentPlanFamily.AccountTitle;
                        NewInv.LineItems.Add(li);

                        // A payment schedule is attached only after the invoice saves
                        // successfully.
                        results += Invoice.App.Update(NewInv, NewInv.LineItems);
                        if (results.WasSuccessful)
                        {
                            results += PaymentSchedule.App.AddPaymentScheduleToInvoice(NewInv);
                        }
                    }

                    //if there's a secondary policy, make the invoice
                    if (results.WasSuccessful && ppp.SecondaryPaymentPlanPolicyID != null)
                    {
                        Invoice secondary_invoice = new Invoice();
                        results += CreateInvoiceForPaymentPlan(out secondary_invoice, PaymentPlanFamily, PaymentPlanPolicy.App.GetFull(ppp.SecondaryPaymentPlanPolicyID.Value), pp, AmountForPercentage, epp, RelatedInvoiceNumber);
                    }

                    if (results.WasSuccessful)
                        tr.Complete();
                }
                return results;
            }

            public static PaymentPlan.Full GetForFamily(Guid PaymentPlanPolicyID, Guid FamilyID
                                , Guid? ExternalPaymentProfileID = null, Guid? BackupExternalPaymentProfileID = null
                                , string PaymentPlanType = "Tuition"
                                )
            {
                // The find-or-create path runs with no invoice, zero amount and online payment.
                // Failures are logged and reported to the caller as null.
                FinalizeAuthNetTransactionPayload JalmeVoAuthNetPayload = null;
                PaymentPlan.Full ThePlan = null;

                var results = GetOrCreateForFamily(out JalmeVoAuthNetPayload, out ThePlan, PaymentPlanPolicyID, FamilyID, Guid.Empty, ExternalPaymentProfileID, BackupExternalPaymentProfileID, PaymentPlanType, 0, false, false, null);
                if (!results.WasSuccessful)
                {
					SystemLog.App.LogResults(string.Format("Error when creating a payment plan for FamilyID ({0}), PaymentPlanPolicyID ({1})", FamilyID, PaymentPlanPolicyID), results);
					return null;
				}

                return ThePlan;
            }

            /// <summary>
            /// The plan is returned through ThePlan only when every step succeeded. A plan row
            /// already saved by Update stays saved even if a later step fails, but ThePlan is then
            /// null. JalmeVoAuthNetPayload is set only when an immediate payment is taken.
            /// </summary>
            public static ValidationResultCollection GetOrCreateForFamily(out FinalizeAuthNetTransactionPayload JalmeVoAuthNetPayload,
                out PaymentPlan.Full ThePlan, Guid PaymentPlanPolicyID, Guid FamilyID, Guid InvoiceID, Guid? ExternalPaymentProfileID, Guid? BackupExternalPaymentProfileID, string PaymentPlanType, decimal AmountForPercentage, bool CreateInvoice, bool IsOfflinePlan, string RelatedInvoiceNumber)
            {
                JalmeVoAuthNetPayload = null;
                ThePlan = null;
                var results = ValidationResultCollection.Success;
               
                var Plans = PaymentPlan.App.GetByFamilyID(FamilyID, null);
                // A family that already has a plan on this policy gets that plan back at once. No
                // type, profile or offline checks run, and no invoice is created, whatever the
                // arguments ask for.
                if(Plans.Where(x=>x.PaymentPlanPolicyID == PaymentPlanPolicyID).Count() > 0)
                {
                    ThePlan = Plans.Where(x => x.PaymentPlanPolicyID == PaymentPlanPolicyID).FirstOrDefault();
                    return results;
                }
                
                var FamilyObj = Family.App.GetFull(FamilyID);
                var PlanPolicyObj = PaymentPlanPolicy.App.GetFull(PaymentPlanPolicyID);

                //get EPP types
                ExternalPaymentProfile.Full ExternalPayProfile = null;
                if (ExternalPaymentProfileID.HasValue)
                    ExternalPayProfile = ExternalPaymentProfile.App.GetFull(ExternalPaymentProfileID.Value);

                ExternalPaymentProfile.Full BackupExternalPayProfile = null;
                if (BackupExternalPaymentProfileID.HasValue)
                    BackupExternalPayProfile = ExternalPaymentProfile.App.GetFull(BackupExternalPaymentProfileID.Value);

                // The primary and backup profiles are each checked against the policy's allowed
                // payment types. All failures are collected before returning, so one call can
                // report several messages.
                if (ExternalPayProfile != null)
                {
                    if (ExternalPayProfile.TypeOfPayment == "Credit Card" && PlanPolicyObj.AllowCreditCard == false)
                        results.AddResult("Payment Type", "Credit Card is not a valid payment type for this Payment Plan Policy");

                    if (ExternalPayProfile.TypeOfPayment == "eCheck" && PlanPolicyObj.AllowACH == false)
                        results.AddResult("Payment Type", "eCheck/ACH is not a valid payment type for this Payment Plan Policy");
                }

                if (BackupExternalPayProfile != null)
                {
                    if (BackupExternalPayProfile.TypeOfPayment == "Credit Card" && PlanPolicyObj.AllowCreditCard == false)
                        results.AddResult("Payment Type", "Credit Card is not a valid payment type for this Payment Plan Policy");

                    if (BackupExternalPayProfile.TypeOfPayment == "eCheck" && PlanPolicyObj.AllowACH == false)
                        results.AddResult("Payment Type", "eCheck/ACH is not a valid payment type for this Payment Plan Policy");
                }

                // An offline plan is refused when the policy does not allow offline payment.
                if (IsOfflinePlan)
                {
                    if (PlanPolicyObj.AllowOffline == false)
                        results.AddResult("Payment Type", "Offline is not a valid payment type for this Payment Plan Policy");
                }

                if (!results.WasSuccessful)
                    return results;

                //create the default payment plan
                var Plan = new PaymentPlan.Full(PaymentPlan.App.NewWithPaymentPlanPolicyID(PaymentPlanPolicyID));
                Plan.FamilyID = FamilyID;
                Plan.ExternalPaymentProfileID = ExternalPaymentProfileID;
                Plan.BackupExternalPaymentProfileID = BackupExternalPaymentProfileID;
                Plan.PaymentPlanType = PaymentPlanType;
                Plan.Title = PlanPolicyObj.Title;
                Plan.NotifyDaysBefore = ClientSettings.PaymentReminderDays.GetValue(); //we can override this later in the front end
                Plan.Hidden = false;
                Plan.Active = true;
                Plan.IsAutoPayPlan = false;
                Plan.IsPaidOffline = IsOfflinePlan;

                if (results.WasSuccessful)
                    results += PaymentPlan.App.Update(Plan);

                // An invoice is created only when the caller asked for one and the policy charges
                // a flat collection fee or a positive percentage. A null percentage counts as 0.
                if (CreateInvoice && results.WasSuccessful && (PlanPolicyObj.CollectionTransactionFlatFee > 0 || (PlanPolicyObj.CollectionTransactionPercentage??0) > 0)
                    )//this is the immediate payment, actually pay it
                {
                    Invoice CollectionInvoice = null;
                    results += CreateInvoiceForPaymentPlan(out CollectionInvoice, FamilyObj, PlanPolicyObj, Plan, AmountForPercentage, ExternalPayProfile, RelatedInvoiceNumber);

                    //create invoice and pay? DAMN IT
                    if (results.WasSuccessful && PlanPolicyObj.CollectionTimeline == "Immediate" && CollectionInvoice != null && !Plan.IsPaidOffline)
                    {
                        // Only collection codes where the user pays are charged here. The
                        // client-pays branch does nothing.
                        if(PaymentPlanPolicyCollectionCodePickList.IsUserPaysCollectionCode(PlanPolicyObj.CollectionCode))
                        {
                            //use the epp or backup epp if EPP is null
                            PaymentTypeExternal.Full AuthNetTypeInfo = null;

                            // The primary profile is charged when present, and the backup
                            // otherwise. With neither, an error is returned; the plan and invoice
                            // saved earlier are not rolled back by this method.
                            if (ExternalPayProfile != null)
                                AuthNetTypeInfo = ExternalPayProfile.AsPaymentTypeExternalJustObjectNoDB_Entry();
                            else if (BackupExternalPayProfile != null)
                                AuthNetTypeInfo = BackupExternalPayProfile.AsPaymentTypeExternalJustObjectNoDB_Entry();
                            else //this alerts the user to the problem, it's an error
                            {
                                results.AddResult("Payment Error", string.Format("Payment Plan Policy {0} requires an immediate payment and none were provided", PlanPolicyObj.Title));
                                return results;
                            }

                            if (AuthNetTypeInfo != null)
                            {
                                // The gateway choice follows the collection invoice's type code.
                                AuthNetTypeInfo.UseJalmeVoAuthnet = CollectionInvoice.TypeCode == "JalmeVo";
                                //need to track when JalmeVo Invoices were created to facilitate 
                                var desc = ClientSettings.CompanyName.GetValue() + " - Related Inv: " + RelatedInvoiceNumber + " - Acc Title: " + FamilyObj.AccountTitle + " - Payment Plan Policy: " + PlanPolicyObj.Title;
                                // The description combines the company name, the related invoice
                                // number, the account title and the policy title, so the charge
                                // can be traced back to its tuition invoice.
                                results += Payment.App.ApplyNewPaymentToInvoice(out JalmeVoAuthNetPayload, CollectionInvoice.Amount, CollectionInvoice.InvoiceID, FamilyID, FamilyObj.GetSystemClassId(), "Saved Payment Method" /*paymenttype*/, null, null, null, null, null, null, DateTime.Now, null, desc, AuthNetTypeInfo, null, CollectionInvoice.InvoiceNumber);
                            }

                            // Links the original invoice given by InvoiceID to the collection
                            // invoice for reference, but only after a successful payment.
                            if(results.WasSuccessful)
                                InformationalJoin.App.NewInformationalJoin("Payment Schedule Fee For", InvoiceID, new Invoice().GetSystemClassId(), CollectionInvoice.InvoiceID, CollectionInvoice.GetSystemClassId(), string.Format("Tuition Invoice {0} => JalmeVo Payment Plan Fee", FamilyObj.FamilyName));
                        }
                        else if (PaymentPlanPolicyCollectionCodePickList.IsClientPaysCollectionCode(PlanPolicyObj.CollectionCode))
                        {
                        }
                    }
                }

                if (results.WasSuccessful)
                    ThePlan = Plan;

                return results;
            }

            /// <summary>
            /// The plans of the families the person belongs to (GetByPersonID) as a list.
            /// </summary>
            public static List<PaymentPlan.Full> GetListByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                // Only the current page of rows is returned when the modifier applies paging.
                return GetByPersonID(PersonID, modifier).PagedData;
            }
        }
        #endregion

        #region System Filters
        public class SystemFilters
        {
        }
        #endregion

        #region Cascading Delete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Every call adds an error result, so a delete is refused whether or not it was
            /// confirmed.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(dynamic to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                results.AddResult("", "Payment Plans may not be deleted, mark as inactive or contact support");
                return results;
            }
        }
        #endregion

        #region Full Class
        /// <summary>
        /// Extends the plan with joined titles, policy fee fields and display values. The property
        /// names match those filled by AdditionalSelections and the policy join in
        /// GetByExternalPaymentProfileIDWithPolicy.
        /// </summary>
        [XmlType("PaymentPlanFull", Namespace = "https://www.vendor.example/schemas/PaymentPlanFull")]
        public class Full : PaymentPlan, IExtend<PaymentPlan, PaymentPlan.Full>
        {
            #region Extra Properties
            [DataField]
            [NiceName("External Payment Profile")]
            public string ExternalPaymentProfileTitle { get; set; }

            [DataField]
            [NiceName("Family")]
            public string FamilyTitle { get; set; }

            [DataField]
            [NiceName("Payment Plan Policy")]
            public string PaymentPlanPolicyTitle { get; set; }

            /// <summary>
            /// Named by the ForeignKey attribute on BackupExternalPaymentProfileID, but unlike the
            /// other three titles it has no DataField or NiceName attribute.
            /// </summary>
            public string BackupExternalPaymentProfileTitle { get; set; }
            #endregion

            #region Helpers
            public Full()
            { }

            public Full(object obj)
            {
                // ApplicationCommon.Apply fills this instance from the given object, so a plain
                // PaymentPlan or another Full can be wrapped, as GetDefault and
                // GetOrCreateForFamily do.
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion
            
            public List<InvoiceLineItem> LineItemsToAddFromPaymentPlanPolicy { get; set; }

            /// <summary>
            /// list of invoices using the payment plan.
            /// for display purposes only, not stashed in the database
            /// </summary>
            public List<Invoice.Full> InvoicesUsingPlan { get; set; }

            /// <summary>
            /// Legacy - this summary only shows the number of invoices
            /// </summary>
            public string InvoicesSummary { get; set; }

            /// <summary>
            /// Should replace InvoicesSummary, generates a better invoice summary with links to the related invoice
            /// </summary>
            public string InvoicesSummaryGrid { get; set; }

            /// <summary>
            /// If this payment plan is being paid for by a contract, we may need to display the contracts
            /// </summary>
            public List<LeadContract.Full> LeadContracts { get; set; }
            public string SubType { get; set; }

            public string QuickIdentifier { get; set; }
            public string ExternalPaymentProfileNickname { get; set; }
            public string TypeOfPayment { get; set; }
            public string FamilyNameCalculated { get; set; }
            public string FamilyNameOverride { get; set; }
            public string PaymentProfileID { get; set; }
            public string CustomerProfileID { get; set; }

            /// <summary>
            /// These flags and fees mirror the related policy. Flat fees fall back to 0 and flags
            /// to false when a plan has no policy, while percentages stay null.
            /// </summary>
            public bool AllowOffline { get; set; }
            public bool AllowACH { get; set; }
            public bool AllowCreditCard { get; set; }

            public decimal OfflineFlatFee { get; set; }
            public decimal? OfflinePercentage { get; set; }

            public decimal CreditCardFlatFee { get; set; }
            public decimal? CreditCardPercentage { get; set; }

            public decimal ACHFlatFee { get; set; }
            public decimal? ACHPercentage { get; set; }

            public decimal CollectionTransactionFlatFee { get; set; }
            public decimal? CollectionTransactionPercentage { get; set; }

            public string CollectionCode { get; set; }
            public string CollectionTimeline { get; set; }
            public string CollectionPer { get; set; }

            public string FeeSummary { get; set; }
            public string ACHFeeSummary { get; set; }
            public string CCFeeSummary { get; set; }
            public string CTFeeSummary { get; set; }

            public string PaymentPlanTitle { get; set; }
            public string ExisitingExternalPaymentProfileTitle { get; set; }
            public string NewFeeSummary { get; set; }
            public string SetAsPrimaryExternalPaymentProfileTitle { get; set; }

            public string PaymentPlanTabTitle { get; set; }
            public bool PaymentPlanTabEnabled { get; set; }

            public decimal? AccountTotal { get; set; }
            public decimal? AmountPaid { get; set; }
            public decimal? Balance { get; set; }

            public decimal? CurrentDue { get; set; }
            public decimal? PastDue { get; set; }
            public decimal? FutureDue { get; set; }
            public decimal? TotalDue { get; set; }

            public string NextDue { get; set; }
            public decimal? NextAmount { get; set; }

            public bool IsRedStatus { get; set; }
            
            public List<Invoice.Full> PaymentPlanInvoices { get; set; }
            
            /// <summary>
            /// The three Require flags are filled from the policy by AdditionalSelections. A
            /// missing policy reads as false.
            /// </summary>
            public bool SetupAutoPay { get; set; }
            public bool RequireImmediateFullPayment { get; set; }
            public bool RequirePaymentMethodInPlace { get; set; }
            public bool RequireBackupPaymentMethodInPlace { get; set; }
            public bool RequireSetupAutoPay { get; set; }

            public decimal PayACHTotal { get; set; }
            public decimal PayCCTotal { get; set; }
            public string SelectedPaymentType { get; set; }
            public bool ShowAlreadyOnAutoPay { get; set; }
            public bool ShowPaymentInfo { get; set; }
            public bool NoOutstandingInvoices { get; set; }

            public decimal PaySubTotal { get; set; }
            public decimal PayACHFees { get; set; }
            public decimal PayCCFees { get; set; }
            public bool HasFees { get; set; }
            public bool ShowPayPlanFees { get; set; }
        }
        #endregion
    }
}

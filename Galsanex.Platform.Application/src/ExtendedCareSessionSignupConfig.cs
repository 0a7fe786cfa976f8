/*
 * Models a signup configuration attached to an extended care session: a few fields live on the
 * entity's own row, and a larger set of billing and policy values is stored as metadata keyed by
 * the config's ID. The nested App class provides lookups by session and by participant. GetDynamic
 * and GetWithMeta merge the row with its metadata for reading. UpdateToMeta writes the metadata
 * first and then inserts or updates the row, all inside one read-committed transaction that
 * commits only if both writes succeed. CascadingDelete blocks deletion while signups still
 * reference the config, and two picklists supply signup model codes and a session's configs.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Data;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Order is kept per parent: ExtendedCareSessionID is named as the parent property and Order as
    /// the position, so configs of the same session are sequenced among themselves.
    /// </summary>
    [OrderedTrait(OrderPerParentPropertyName = "ExtendedCareSessionID", OrderPropertyName = "Order")]
    [MetaDataTrait]
    [ExtendedCareSessionSignupConfig.CascadingDelete]
    public class ExtendedCareSessionSignupConfig 
        : GalsanexPlatformObject<ExtendedCareSessionSignupConfig, tw_ExtendedCareSessionSignupConfig>
    {
        /// <summary>
        /// Delegates to App.Get. UpdateToMeta treats a null result as "no row yet" and creates one.
        /// </summary>
        public static ExtendedCareSessionSignupConfig Get(System.Guid ExtendedCareSessionSignupConfigID) { return App.Get(ExtendedCareSessionSignupConfigID); }
        /// <summary>
        /// Key shared by the row and its metadata values. A new GUID is assigned on creation, and
        /// the key is hidden and disabled in the UI.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid_StyleA)]
        [IsRequired]
        [NiceName("Extended Care Session Signup Config")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ExtendedCareSessionSignupConfigID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(2000)]
        [NewValue("")]
        [IsTextArea()]
        public string Description { get; set; }

        /// <summary>
        /// Foreign key to the owning session. The session's Title is exposed as
        /// ExtendedCareSessionTitle on Full, and this ID is the parent key for ordering.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ExtendedCareSessionID { get; set; }

        /// <summary>
        /// Limited in the UI to the three codes of ExtendedCareSessionSignupConfigPickList. The
        /// same value is also copied into the metadata shape by UpdateToMeta and GetDynamic.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSessionSignupConfigPickList), Mode = PicklistMode.DropDown)]
        [IsRequired]
        [NiceName("Signup Model Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string SignupModelCode { get; set; }

        /// <summary>
        /// Position of this config among the configs of the same session, as declared by
        /// OrderedTrait.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Set to the current time when a new instance is built, and not editable in the UI.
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

        /// <summary>
        /// Also set to the current time for a new instance, and disabled for editing like Created.
        /// </summary>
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

        public ExtendedCareSessionSignupConfig() { }
        public ExtendedCareSessionSignupConfig(tw_ExtendedCareSessionSignupConfig obj) : base(obj) {}

        public override DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 allows each command up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the instance GetDataContext, so every read
        /// returns a new context. The caller owns it and must dispose it, as
        /// GetByExtendedCareParticipantID does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new ExtendedCareSessionSignupConfig().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// UpdateToMeta passes this class id to the metadata layer along with the config ID when it
        /// writes this config's metadata.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 8002;
        }

        public override string SecurableName
        {
            get { return "ExtendedCareSessionSignupConfig"; }
        }

	    /// <summary>
	    /// CRUD logic typed on the entity, its row type, the Full projection, a Guid key and
	    /// itself. Search, New, Update and GetFull used below come from this base.
	    /// </summary>
	    public class App : GalsanexCrudApplicationLogic<ExtendedCareSessionSignupConfig, tw_ExtendedCareSessionSignupConfig, Full, Guid, App>
        {


            /// <summary>
            /// Lists a session's configs by adding an equality filter on ExtendedCareSessionID to
            /// the modifier. The filter goes onto the modifier object passed in, not a copy; a null
            /// modifier is replaced with an empty one first.
            /// </summary>
            public static PagedResult<Full> GetByExtendedCareSessionID(Guid ExtendedCareSessionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter
                (
	                new ColumnFilter("ExtendedCareSessionID", "System.Guid", ExtendedCareSessionID.ToString())
                );
                return Search(modifier);
            }


          /// <summary>
          /// Creates an instance through the base New with ExtendedCareSessionID preset.
          /// UpdateToMeta follows this with Update to store it.
          /// </summary>
          public static ExtendedCareSessionSignupConfig NewWithExtendedCareSessionID(Guid ExtendedCareSessionID)
		  {
			  ExtendedCareSessionSignupConfig obj = New(new ParameterDictionary()
				  .AddTo("ExtendedCareSessionID", ExtendedCareSessionID));

			  return obj;
		  }

           /// <summary>
           /// Flattens one config and its metadata into a single dictionary. The config must exist,
           /// because its SignupModelCode is read right away. The row's SignupModelCode is copied
           /// onto the shape before conversion, so the merged value matches the row even if
           /// metadata holds something else.
           /// </summary>
           public static ParameterDictionary GetDynamic(Guid ExtendedCareSessionSignupConfigID)
                {
                    var SignupConfig = Get(ExtendedCareSessionSignupConfigID);
                    var dict = new ParameterDictionary(SignupConfig);
                    var MetaDataShape = MetaDataValue.App.GetFilledExtendedCareShape(ExtendedCareSessionSignupConfigID);
                    MetaDataShape.SignupModelCode = SignupConfig.SignupModelCode;
                    var metaDataDict = new ParameterDictionary(MetaDataShape);
                    // Metadata entries overwrite row entries that share a key, so for any common
                    // name the metadata value wins.
                    foreach (var k in metaDataDict.Keys)
                        dict[k] = metaDataDict[k];
                    return dict;
                }

           /// <summary>
           /// Upserts a config together with its metadata. The arguments from
           /// ExtendedCareSessionSignupConfigID through SignupModelCode fill the row.
           /// SignupModelCode and the remaining arguments fill the metadata shape, and nullable
           /// arguments pass through to the shape unchanged.
           /// </summary>
           public static ValidationResultCollection UpdateToMeta(
               Guid ExtendedCareSessionSignupConfigID,
               Guid ExtendedCareSessionID,
               bool Active,
               string Description,
               int Order,
               string Title,
               string SignupModelCode,
               string DayOfWeek,
               string RatePerType,
               decimal? RatePerValue,
               int? CheckoutRoundingMinutes,
               string BillingBeginTime,
               string BillingEndTime,
               int? BillingMinimumMinutesPerSession,
               bool? AutoCheckInAtOccurrenceBeginTime,
               bool? AutoCheckOutAtOccurrenceEndTime,
               bool? AllowOnSiteSignup,
               bool? AllowEndUserSignup,
               int? MinimumOccurrencesRequired,
               decimal? OptOutFee, 
               int? OptOutCutOffMinutes,
               decimal? EarlyCancellationFee, 
               int? EarlyCancellationCutOffMinutes,
               decimal? LastMinuteCancellationFee, 
               int? LastMinuteCancellationCutOffMinutes,
               decimal? NoShowFee,
               int? SignupCutOffMinutes,
               string ByDay,
               string OvertimeRatePerType,
               decimal? OvertimeRatePerValue,
               int? OvertimeCheckoutRoundingMinutes
               )
            {
               // Both the metadata write and the row write run in this scope. If Complete is not
               // reached, disposing the scope rolls back both writes together.
               using( TransactionScope ts = TransactionHelper.NewReadCommitted() )
               {
                // The shape is built fresh from the arguments, so every metadata field is taken
                // from this call and none is merged with earlier stored values here.
                MetaDataValue.App.ExtendedCareSignupConfigShape SignupMetaDataShape = new MetaDataValue.App.ExtendedCareSignupConfigShape();
                SignupMetaDataShape.SignupModelCode = SignupModelCode;
                SignupMetaDataShape.DayOfWeek = DayOfWeek;
                SignupMetaDataShape.RatePerType = RatePerType;
                SignupMetaDataShape.RatePerValue = RatePerValue;
                SignupMetaDataShape.CheckoutRoundingMinutes = CheckoutRoundingMinutes;
                SignupMetaDataShape.BillingBeginTime = BillingBeginTime;
                SignupMetaDataShape.BillingEndTime = BillingEndTime;
                SignupMetaDataShape.BillingMinimumMinutesPerSession = BillingMinimumMinutesPerSession;
                SignupMetaDataShape.AutoCheckInAtOccurrenceBeginTime = AutoCheckInAtOccurrenceBeginTime;
                SignupMetaDataShape.AutoCheckOutAtOccurrenceEndTime = AutoCheckOutAtOccurrenceEndTime;
                SignupMetaDataShape.AllowOnSiteSignup = AllowOnSiteSignup;
                SignupMetaDataShape.AllowEndUserSignup = AllowEndUserSignup;
                SignupMetaDataShape.MinimumOccurrencesRequired = MinimumOccurrencesRequired;
                SignupMetaDataShape.OptOutFee = OptOutFee;
                SignupMetaDataShape.OptOutCutOffMinutes = OptOutCutOffMinutes;
                SignupMetaDataShape.EarlyCancellationFee = EarlyCancellationFee;
                SignupMetaDataShape.EarlyCancellationCutOffMinutes = EarlyCancellationCutOffMinutes;
                SignupMetaDataShape.LastMinuteCancellationFee = LastMinuteCancellationFee;
                SignupMetaDataShape.LastMinuteCancellationCutOffMinutes = LastMinuteCancellationCutOffMinutes;
                SignupMetaDataShape.NoShowFee = NoShowFee;
                SignupMetaDataShape.SignupCutOffMinutes = SignupCutOffMinutes;
                SignupMetaDataShape.ByDay = ByDay;
                SignupMetaDataShape.OvertimeRatePerType = OvertimeRatePerType;
                SignupMetaDataShape.OvertimeRatePerValue = OvertimeRatePerValue;
                SignupMetaDataShape.OvertimeCheckoutRoundingMinutes = OvertimeCheckoutRoundingMinutes;


                // Metadata is written first, keyed by the config ID and this class's system id.
                // The row is touched only if this step succeeds.
                var value = MetaDataValue.App.UpdateForExtendedCare(ExtendedCareSessionSignupConfigID, new ExtendedCareSessionSignupConfig().GetSystemClassId() , SignupMetaDataShape);
                if (value.WasSuccessful)
                {
                    // Insert-or-update. When no row exists, a new one is seeded with the session
                    // ID. The ID is then overwritten with the given key, so the row lands on the
                    // same ID the metadata was just stored under, whatever ID the new instance
                    // started with.
                    var SignupConfig = Get(ExtendedCareSessionSignupConfigID);
                    if (SignupConfig == null)
                        SignupConfig = NewWithExtendedCareSessionID(ExtendedCareSessionID);
                    SignupConfig.ExtendedCareSessionSignupConfigID = ExtendedCareSessionSignupConfigID;
                    SignupConfig.ExtendedCareSessionID = ExtendedCareSessionID;
                    SignupConfig.Active = Active;
                    SignupConfig.Description = Description;
                    SignupConfig.Order = Order;
                    SignupConfig.SignupModelCode = SignupModelCode;
                    SignupConfig.Title = Title;
                    // The row's validation results are appended to the metadata results, and the
                    // commit check below runs on the combined collection.
                    value += Update(SignupConfig);
                }
                // Commits only on success. Otherwise the scope's disposal discards the metadata
                // write as well as any row write.
                if (value.WasSuccessful)
                    ts.Complete();
                return value;
              }
           }

                /// <summary>
                /// Instance method on App. It returns the same result as GetByExtendedCareSessionID
                /// with the default modifier.
                /// </summary>
                public PagedResult<Full> GetConfigsForParticipantSignup(Guid ExtendedCareSessionID)
                {
                    var SignupConfigs = new List<Full>();
                    var SessionToExtend = ExtendedCareSession.App.Get(ExtendedCareSessionID);
                    return GetByExtendedCareSessionID(ExtendedCareSessionID,null);
                }


           /// <summary>
           /// Loads the Full projection, then fills its extra fields from the config's metadata
           /// dictionary using upper-case underscore keys. These keys must match what the metadata
           /// layer stores. A missing key yields null for strings, 0 for numbers and false for
           /// flags. For example, with no OPT_OUT_FEE entry OptOutFee reads 0, the same as a stored
           /// zero fee.
           /// </summary>
           public static Full GetWithMeta(Guid ExtendedCareSessionConfigID)
           {
               var signupConfig = GetFull(ExtendedCareSessionConfigID);
               var meta = MetaDataValue.App.GetByParentIDAsDictionary(ExtendedCareSessionConfigID);
               signupConfig.DayOfWeek = meta.GetValueOr<string>("DAY_OF_WEEK", null);
               signupConfig.RatePerType = meta.GetValueOr<string>("RATE_PER_TYPE", null);
               signupConfig.RatePerValue = meta.GetValueOr<decimal>("RATE_PER_VALUE", 0);
               signupConfig.CheckoutRoundingMinutes = meta.GetValueOr<int>("CHECKOUT_ROUNDING_MINUTES", 0);
               signupConfig.BillingBeginTime = meta.GetValueOr<string>("BILLING_BEGIN_TIME",null);
               signupConfig.BillingEndTime = meta.GetValueOr<string>("BILLING_END_TIME", null);
               signupConfig.BillingMinimumMinutesPerSession = meta.GetValueOr<int>("BILLING_MINIMUM_MINUTES_PER_SESSION", 0);
               signupConfig.AutoCheckInAtOccurrenceBeginTime = meta.GetValueOr<bool>("AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME", false);
               signupConfig.AutoCheckOutAtOccurrenceEndTime = meta.GetValueOr<bool>("AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME", false);
               signupConfig.AllowOnSiteSignup = meta.GetValueOr<bool>("ALLOW_ON_SITE_SIGNUP", false);
               signupConfig.AllowEndUserSignup = meta.GetValueOr<bool>("ALLOW_END_USER_SIGNUP", false);
               signupConfig.MinimumOccurrencesRequired= meta.GetValueOr<int>("MINIMUM_OCCURRENCES_REQUIRED", 0);
               signupConfig.OptOutFee = meta.GetValueOr<decimal>("OPT_OUT_FEE", 0);
               signupConfig.OptOutCutOffMinutes = meta.GetValueOr<int>("OPT_OUT_CUT_OFF_MINUTES", 0);
               signupConfig.EarlyCancellationFee = meta.GetValueOr<decimal>("EARLY_CANCELLATION_FEE", 0);
               signupConfig.EarlyCancellationCutOffMinutes = meta.GetValueOr<int>("EARLY_CANCELLATION_CUT_OFF_MINUTES", 0);
               signupConfig.LastMinuteCancellationFee = meta.GetValueOr<decimal>("LAST_MINUTE_CANCELLATION_FEE", 0);
               signupConfig.LastMinuteCancellationCutOffMinutes = meta.GetValueOr<int>("LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES", 0);
               signupConfig.NoShowFee = meta.GetValueOr<decimal>("NO_SHOW_FEE", 0);
               signupConfig.ByDay = meta.GetValueOr<string>("BY_DAY",null);
               signupConfig.OvertimeRatePerType = meta.GetValueOr<string>("OVERTIME_RATE_PER_TYPE",null);
               signupConfig.OvertimeRatePerValue = meta.GetValueOr<decimal>("OVERTIME_RATE_PER_VALUE",0);
               signupConfig.OvertimeCheckoutRoundingMinutes = meta.GetValueOr<int>("OVERTIME_CHECKOUT_ROUNDING_MINUTES",0);
               signupConfig.SignupCutOffMinutes = meta.GetValueOr<int>("SIGNUP_CUTOFF_MINUTES", 0);
               return signupConfig;
           }

            /// <summary>
            /// Configs that a participant has signed up under, projected to Full, with the caller's
            /// modifier applied.
            /// </summary>
            public static List<Full> GetByExtendedCareParticipantID(Guid ExtendedCareParticipantID, QueryModifier modifier = null)
                {
                    using (PlatformDataContext ctx = ExtendedCareSessionSignupConfig.NewDataContext)
                    {
                        // Yields one row per config that has at least one signup by the
                        // participant, so a config appears once however many signups it has.
                        var x = ctx.tw_ExtendedCareSessionSignupConfigs
                            .Where(sc => ctx.tw_ExtendedCareSignups.Any(s => s.ExtendedCareSessionSignupConfigID == sc.ExtendedCareSessionSignupConfigID && s.ExtendedCareParticipantID == ExtendedCareParticipantID))
                            .Select(sc => new Full(sc));
                        // The query is materialized with ToList inside the using block, because a
                        // deferred query enumerated after the context is disposed could not run.
                        // DistinctBy then keeps the first item per config ID.
                        return x.Apply(ctx, modifier).DistinctBy(c=>c.ExtendedCareSessionSignupConfigID).ToList();
                    }
                }
        }

        public class SystemFilters
        {

        }

        /// <summary>
        /// Delete guard for configs. Objects that are not configs pass through with success. A
        /// config referenced by any signup gets an exception result, which stops the deletion.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                var validate_for_delete = to_delete as ExtendedCareSessionSignupConfig;
                if (validate_for_delete == null) // If to_delete cannot be cast into a better object, return early. 
                    return vrc;
                // Read-committed scope around the lookups. It is completed only when validation
                // succeeds.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    string extra_message = "";
                    int records_affected = 0;

                    // Validate for Signups using this Config
                    var results = ExtendedCareSignup.App.GetByExtendedCareSessionSignupConfigID(
                        validate_for_delete.ExtendedCareSessionSignupConfigID, null);
                    // The guard tolerates a null lookup result. The count is embedded in HTML; for
                    // example, 3 signups produce "Cannot delete because there are <b>3</b> Signups
                    // using this Config."
                    if (results != null && results.TotalRecords > 0)
                        vrc += ValidationResult.Exception(
                            $"Cannot delete because there are <b>{results.TotalRecords}</b> Signups using this Config.");

                    /// Confirm deletion if there are no validation errors so far. 
                    if (!string.IsNullOrEmpty(extra_message) && vrc.WasSuccessful)
                        vrc.AddResult(
                            new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum
                                    .ConfirmationRequired,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + extra_message
                            });
                    
                    if (vrc.WasSuccessful)
                        ts.Complete();
                    return vrc;
                }
            }
        }



        /// <summary>
        /// Sets the XML type name and namespace used when Full is serialized.
        /// </summary>
        [XmlType("ExtendedCareSessionSignupConfigFull", Namespace = "https://www.vendor.example/schemas/ExtendedCareSessionSignupConfigFull")]
	    public class Full : ExtendedCareSessionSignupConfig, IExtend<ExtendedCareSessionSignupConfig, Full>
        {
            public Full()   { }

            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Marked as a data field, and filled from the session's Title named by the foreign key
            /// on ExtendedCareSessionID.
            /// </summary>
            [DataField]
            [NiceName("Extended Care Session")]
            public string ExtendedCareSessionTitle { get; set; }
            /// <summary>
            /// Edited through the extended care days-of-week picklist.
            /// </summary>
            [ExtendedCareDaysOfWeekPicklist]
            public string DayOfWeek { get; set; }
            public string RatePerType { get; set; }
            public decimal RatePerValue { get; set; }
            public int CheckoutRoundingMinutes { get; set; }
            public string BillingBeginTime { get; set; }
            public string BillingEndTime { get; set; }
            public int BillingMinimumMinutesPerSession { get; set; }
            public bool AutoCheckInAtOccurrenceBeginTime { get; set; }
            public bool AutoCheckOutAtOccurrenceEndTime { get; set; }
            public bool AllowOnSiteSignup { get; set; }
            public bool AllowEndUserSignup { get; set; }
            public int MinimumOccurrencesRequired { get; set; }
            public decimal OptOutFee { get; set; }
            public int OptOutCutOffMinutes { get; set; }
            public decimal EarlyCancellationFee { get; set; }
            public int EarlyCancellationCutOffMinutes { get; set; }
            public decimal LastMinuteCancellationFee { get; set; }
            public int LastMinuteCancellationCutOffMinutes { get; set; }
            public decimal NoShowFee { get; set; }
            public string SignupCommand { get; set; }
            public string SignupView { get; set; }
            public int SignupCutOffMinutes { get; set; }
            public string ByDay { get; set; }
            public string OvertimeRatePerType { get; set; }
            public decimal OvertimeRatePerValue { get; set; }
            public int OvertimeCheckoutRoundingMinutes { get; set; }
        }

        /// <summary>
        /// The three signup model codes. Each item uses the same text for display and value, so the
        /// stored SignupModelCode is the display text itself.
        /// </summary>
        public class ExtendedCareSessionSignupConfigPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
		        return new List<PickListItem>()
		        {
					new PickListItem(SINGLE_OCCURRENCE, SINGLE_OCCURRENCE),
					new PickListItem(SELECTED_DAYS, SELECTED_DAYS),
					new PickListItem(ALL_OCCURRENCES, ALL_OCCURRENCES)
				};
            }
            public const string SINGLE_OCCURRENCE = "Single Occurrence";
            public const string ALL_OCCURRENCES = "All Occurrences";
            public const string SELECTED_DAYS = "Selected Days";

            /// <summary>
            /// Returns true only for All Occurrences and Selected Days. Single Occurrence, null, or
            /// any other string returns false. For example, IsMulti("Selected Days") is true and
            /// IsMulti("Single Occurrence") is false.
            /// </summary>
            public static bool IsMulti(string ConfigType)
            {
                if (ConfigType == ALL_OCCURRENCES || ConfigType == SELECTED_DAYS)
                    return true;
                else
                    return false;

            }
            /// <summary>
            /// Always reports this entity type, and assignments are ignored.
            /// </summary>
            public override Type OperatingOnType { get => typeof(ExtendedCareSessionSignupConfig); set { } }
        }

        /// <summary>
        /// Lists a session's configs as picklist items, with Title as the text and the config ID
        /// string as the value.
        /// </summary>
        public class AvailableSignupConfigsBySessionIDPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {

				// A null key or one that is not a ParameterDictionary becomes an empty dictionary.
				// With no session ID present, the result is an empty list.
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				var values = new List<PickListItem>();
                var extendedCareSessionId = parameters.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                if (!extendedCareSessionId.HasValue)
                {
                    var signupId = parameters.GetValueOr<Guid?>("ExtendedCareSignupID", null);
                    if (signupId.HasValue)
                    {
                        var signup = ExtendedCareSignup.App.Get(signupId.Value);
                    }
                }
                if (extendedCareSessionId.HasValue)
                {
                    // Uses the session lookup with the default modifier, and items are added in
                    // the order the search returns them.
                    var signupConfigsForSession = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(extendedCareSessionId.Value,null);
                    foreach (var signupConfig in signupConfigsForSession)
                    {
                        values.Add(new PickListItem(signupConfig.Title, signupConfig.ExtendedCareSessionSignupConfigID.ToString()));
                    }
                }
                return values;
            }
        }


    }
}

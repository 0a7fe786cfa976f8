/*
 * Defines the extended care session record: its stored fields, its data context, its
 * create/read/update logic, the checks run before a delete, an extended Full shape and several
 * pick lists. The nested App class either builds LINQ to SQL queries over a fresh
 * PlatformDataContext per call or hands simple column filters to the inherited Search, New and
 * Update helpers. CopySession and CascadingDelete.OnBeforeDelete each run inside a read-committed
 * TransactionScope. Both add up ValidationResultCollection values with += and call Complete only
 * when every step succeeded, so an early return on failure disposes the scope and rolls the work
 * back. The pick lists turn sessions into "Title (Abbreviation)" items. Which sessions they offer
 * depends on client settings, the participant's approved joins, the Active flag and the school
 * directory super term.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Platform = Galsanex.Platform.Application;
using System.Linq.Expressions;
using System;
using System.Data.Linq;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    [
    OccurrencesTrait,
    RecursTrait,
    SystemApplicationRole("EXTENDEDCARE", "Extended Care"),
    ExtendedCareSession.CascadingDelete
    ]
    public partial class ExtendedCareSession : GalsanexPlatformObject<ExtendedCareSession,Data.tw_ExtendedCareSession>
    {
        #region Properties
        /// <summary>
        /// Primary key, hidden and disabled in forms, with NewValue set to produce a new GUID.
        /// Every lookup in this file keys on this value, including the participant and person join
        /// queries, the copy logic and the values of the pick list items.
        /// </summary>
        [
        PrimaryKey,
        NewValue(NewValue.SpecialValue.NewGuid),
        IsRequired,
        NiceName("Extended Care Session"),
        Sortable,
        DataField,
        DoNotEncode,
        Hidden,
        Disabled,
        ]
        public Guid ExtendedCareSessionID
        {
            get; set;
        }
        /// <summary>
        /// Required and at most 100 characters. CopySession appends " - Copy" (seven characters) to
        /// this value. Every pick list shows it as the first part of its "Title (Abbreviation)"
        /// label and sorts on that label.
        /// </summary>
        [
        IsRequired,
        NiceName("Title"),
        Sortable,
        DataField,
        DoNotEncode,
        Searchable,
        StringLength(100),
        NewValue("")
        ]
        public String Title
        {
            get; set;
        }
        /// <summary>
        /// At most 20 characters. Pick lists show it in parentheses after the title; a session
        /// titled "Morning Care" with abbreviation "AM" appears as "Morning Care (AM)".
        /// </summary>
        [
        IsRequired,
        NiceName("Abbreviation"),
        Sortable,
        DataField,
        DoNotEncode,
        Searchable,
        StringLength(20),
        NewValue("")
        ]
        public String Abbreviation
        {
            get; set;
        }
        /// <summary>
        /// Optional link to a Snippet. AdditionalSelections and GetOrCreateSignupSummaryForLoggedIn
        /// use it to load the snippet's Html into Full.DescriptionSnippet.
        /// </summary>
        [
        PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Finder, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID"),
        ForeignKey(typeof(Snippet), "UniqueCode", "DescriptionSnippetTitle", "Description Snippet"),
        NiceName("Description Snippet"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid? DescriptionSnippetID
        {
            get; set;
        }
        /// <summary>
        /// Held as a string rather than a DateTime, displayed as a date only. CopySession copies
        /// the string unchanged.
        /// </summary>
        [
        IsRequired,
        NiceName("Begin Date"),
        Sortable,
        DataField,
        DoNotEncode,
        DatetimeDisplay(Display = DatetimeDisplayEnum.Date),
        ManagedDate
        ]
        public string BeginDate
        {
            get; set;
        }
        /// <summary>
        /// Also a string. GenerateOccurrences converts it with ToDateTime to fill
        /// Full.UntilDateTime.
        /// </summary>
        [
        IsRequired,
        NiceName("End Date"),
        Sortable,
        DataField,
        DoNotEncode,
        DatetimeDisplay(Display = DatetimeDisplayEnum.Date),
        ManagedDate
        ]
        public string EndDate
        {
            get; set;
        }
        /// <summary>
        /// Required, although the type is nullable. Most pick lists offer only sessions whose value
        /// equals the SchoolDirectorySuperTermID client setting. GetInSuperTermOrNoSuperTerm also
        /// accepts sessions where it is null.
        /// </summary>
        [
        IsRequired,
        PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Finder),
        ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Super Term"),
        NiceName("Super Term"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid? SuperTermID
        {
            get; set;
        }
        [
        PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Finder, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID"),
        ForeignKey(typeof(Snippet), "UniqueCode", "SignupInstructionsSnippetTitle", "Signup Instructions Snippet"),
        NiceName("Signup Instructions Snippet"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid? SignupInstructionsSnippetID
        {
            get; set;
        }
        [
        PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Finder, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID"),
        ForeignKey(typeof(Snippet), "UniqueCode", "CancellationInstructionsSnippetTitle", "Cancellation Instructions Snippet"),
        NiceName("Cancellation Instructions Snippet"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid? CancellationInstructionsSnippetID
        {
            get; set;
        }
        [
        IsRequired,
        NiceName("Signups Enabled"),
        Sortable,
        DataField,
        DoNotEncode,
        BoolDisplay("Yes", "No", "unknown"),
        NewValue(true),
        ]
        public Boolean SignupsEnabled
        {
            get; set;
        }
        [
        IsRequired,
        NiceName("Allow Non Enrolled Students"),
        Sortable,
        DataField,
        DoNotEncode,
        BoolDisplay("Yes", "No", "unknown"),
        NewValue(false),
        ]
        public Boolean AllowNonEnrolledStudents
        {
            get; set;
        }
        [
        IsRequired,
        NiceName("Allow Not On List Checkouts"),
        Sortable,
        DataField,
        DoNotEncode,
        BoolDisplay("Yes", "No", "unknown"),
        NewValue(true),
        ]
        public Boolean AllowNotOnListCheckouts
        {
            get; set;
        }
        [
        PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.Finder),
        ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi Part Form"),
        NiceName("Multi Part Form"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid? MultiPartFormID
        {
            get; set;
        }
        /// <summary>
        /// New sessions start with this set to true. When the auto-approved portal setting applies,
        /// the portal pick list offers only sessions where this is true.
        /// </summary>
        [
        IsRequired,
        NiceName("Auto Approve Signups"),
        Sortable,
        DataField,
        DoNotEncode,
        BoolDisplay("Yes", "No", "unknown"),
        NewValue(true),
        ]
        public Boolean AutoApproveSignups
        {
            get; set;
        }
        /// <summary>
        /// The Yes/No display is HTML markup rather than plain text. Inactive sessions are left out
        /// of the portal and admin pick lists and out of GetActiveForParticipant.
        /// </summary>
        [
        IsRequired,
        NiceName("Active"),
        Sortable,
        DataField,
        DoNotEncode,
        BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"),
        NewValue(true)
        ]
        public Boolean Active
        {
            get; set;
        }
        /// <summary>
        /// Created, CreatedBy, Modified and ModifiedBy are not copied by CopySession, so a copy
        /// keeps whatever App.New assigns to them.
        /// </summary>
        [
        IsRequired,
        NiceName("Created"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        NewValue(NewValue.SpecialValue.NewDateTime)
        ]
        public DateTime Created
        {
            get; set;
        }
        [
        NiceName("Created By"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        ]
        public Guid? CreatedBy
        {
            get; set;
        }
        [
        IsRequired,
        NiceName("Modified"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        NewValue(NewValue.SpecialValue.NewDateTime)
        ]
        public DateTime Modified
        {
            get; set;
        }
        [
        NiceName("Modified By"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        ]
        public Guid? ModifiedBy
        {
            get; set;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Also used by NewDataContext and GetParticipantsIDs as a throwaway instance, so that
        /// static code can reach the GetDataContext override.
        /// </summary>
        public ExtendedCareSession()
        {
        }

        /// <summary>
        /// Passes a generated table row to the base class, which handles the mapping to these
        /// properties.
        /// </summary>
        public ExtendedCareSession(Data.tw_ExtendedCareSession obj)
            : base(obj)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens a new PlatformDataContext on every call. CommandTimeout on a LINQ to SQL
        /// DataContext is in seconds, so 36000 allows a single command up to ten hours. The caller
        /// owns the context; every caller in this file wraps it in a using block.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// Each read returns a new context, which the caller must dispose. Storing it and reading
        /// the property twice would give two separate contexts, whose queries cannot be mixed in
        /// one LINQ to SQL expression.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new ExtendedCareSession().GetDataContext() as Data.PlatformDataContext;
            }
        }
        public override int GetSystemClassId()
        {
            return 8001;
        }
        public override string SecurableName
        {
            get
            {
                return "ExtendedCareSession";
            }
        }
        #endregion

        public partial class App : GalsanexCrudApplicationLogic<ExtendedCareSession, Data.tw_ExtendedCareSession, Full, Guid, App>
        {
            #region CUSTOM: AdditionalSelections
            /// <summary>
            /// Returns the sessions the given participant is not joined to, using the same search
            /// shape and paging as the other App queries.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetNotInExtendedCareParticipant(Guid ExtendedCareParticipantID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    // This stays an unexecuted IQueryable on the same context. LINQ to SQL can
                    // then turn the Contains below into a subquery within the single SQL
                    // statement, instead of loading the IDs into memory first.
                    var table = ExtendedCareParticipantJoinExtendedCareSession.App.table(ctx).Where(b => b.ExtendedCareParticipantID == ExtendedCareParticipantID).Select(b => b.ExtendedCareSessionID);

                    // modifier may be null, its default. It is passed both to search_query and to
                    // Apply, so any filters and paging it carries apply after the exclusion.
                    // Everything runs before the context is disposed.
                    return search_query(ctx, modifier)
                        .Where(a => !table.Contains(a.ExtendedCareSessionID))
                        .Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Same pattern as GetNotInExtendedCareParticipant, but excludes sessions already
            /// linked to the given person through the person join table.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetNotInPerson(Guid PersonID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var table = ExtendedCareSessionJoinPerson.App.table(ctx).Where(b => b.PersonID == PersonID).Select(b => b.ExtendedCareSessionID);

                    return search_query(ctx, modifier)
                        .Where(a => !table.Contains(a.ExtendedCareSessionID))
                        .Apply(ctx, modifier);
                }
            }
            #endregion

            #region CUSTOM: ApplicationMethods
            /// <summary>
            /// Filters the standard Search by one foreign key column. The four GetBy methods below
            /// follow the same steps for other columns.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetByMultiPartFormID(Guid MultiPartFormID, QueryModifier modifier = null)
            {
                // A null modifier is replaced, so callers can pass nothing. A modifier that is
                // passed in gets the filter added to it.
                modifier = modifier ?? new QueryModifier();
                // The filter is given as a column name, a CLR type name and the value's string
                // form. Guid.ToString gives the hyphenated 32-digit form.
                modifier.AddColumnFilter(new ColumnFilter("MultiPartFormID", "System.Guid", MultiPartFormID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Creates a new session with MultiPartFormID preset through the ParameterDictionary
            /// passed to the inherited New. The other NewWith methods do the same for their own
            /// columns.
            /// </summary>
            public static ExtendedCareSession NewWithMultiPartFormID(Guid MultiPartFormID)
            {
                ExtendedCareSession results = New(new ParameterDictionary().AddTo("MultiPartFormID", MultiPartFormID));
                return results;
            }
            #endregion

            #region CUSTOM: ApplicationMethods
            /// <summary>
            /// Same filter pattern as GetByMultiPartFormID, on SignupInstructionsSnippetID.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetBySignupInstructionsSnippetID(Guid SignupInstructionsSnippetID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("SignupInstructionsSnippetID", "System.Guid", SignupInstructionsSnippetID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// New session with SignupInstructionsSnippetID preset.
            /// </summary>
            public static ExtendedCareSession NewWithSignupInstructionsSnippetID(Guid SignupInstructionsSnippetID)
            {
                ExtendedCareSession results = New(new ParameterDictionary().AddTo("SignupInstructionsSnippetID", SignupInstructionsSnippetID));
                return results;
            }
            #endregion

            #region CUSTOM: ApplicationMethods
            /// <summary>
            /// Same filter pattern, on CancellationInstructionsSnippetID.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetByCancellationInstructionsSnippetID(Guid CancellationInstructionsSnippetID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CancellationInstructionsSnippetID", "System.Guid", CancellationInstructionsSnippetID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// New session with CancellationInstructionsSnippetID preset.
            /// </summary>
            public static ExtendedCareSession NewWithCancellationInstructionsSnippetID(Guid CancellationInstructionsSnippetID)
            {
                ExtendedCareSession results = New(new ParameterDictionary().AddTo("CancellationInstructionsSnippetID", CancellationInstructionsSnippetID));
                return results;
            }
            #endregion

            #region CUSTOM: ApplicationMethods
            /// <summary>
            /// Same filter pattern, on DescriptionSnippetID.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetByDescriptionSnippetID(Guid DescriptionSnippetID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DescriptionSnippetID", "System.Guid", DescriptionSnippetID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// New session with DescriptionSnippetID preset.
            /// </summary>
            public static ExtendedCareSession NewWithDescriptionSnippetID(Guid DescriptionSnippetID)
            {
                ExtendedCareSession results = New(new ParameterDictionary().AddTo("DescriptionSnippetID", DescriptionSnippetID));
                return results;
            }
            #endregion

            #region CUSTOM: ApplicationMethods
            /// <summary>
            /// Same filter pattern, on SuperTermID.
            /// </summary>
            public static PagedResult<ExtendedCareSession.Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// New session with SuperTermID preset.
            /// </summary>
            public static ExtendedCareSession NewWithSuperTermID(Guid SuperTermID)
            {
                ExtendedCareSession results = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
                return results;
            }
            #endregion

            #region CUSTOM: AdditionalSelections
            /// <summary>
            /// Returns named expressions that bring each snippet's Html in with the session row.
            /// The keys match the three string snippet properties on Full.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_ExtendedCareSession, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var results = new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_ExtendedCareSession, object>>>();
                // Each expression is a correlated lookup on the snippet table inside the same
                // query. When the session's snippet ID is null or matches no snippet,
                // FirstOrDefault yields null for that column.
                results.Add("DescriptionSnippet", x => Context.GetTable<Data.tw_Snippet>().Where(s => s.SnippetID == (Guid?)x.DescriptionSnippetID).Select(s => s.Html).FirstOrDefault());
                results.Add("SignupInstructionsSnippet", x => Context.GetTable<Data.tw_Snippet>().Where(s => s.SnippetID == (Guid?)x.SignupInstructionsSnippetID).Select(s => s.Html).FirstOrDefault());
                results.Add("CancellationInstructionsSnippet", x => Context.GetTable<Data.tw_Snippet>().Where(s => s.SnippetID == (Guid?)x.CancellationInstructionsSnippetID).Select(s => s.Html).FirstOrDefault());
                return results;
            }
            #endregion


            /// <summary>
            /// With a null ID this returns an empty Full with default values. Otherwise it loads
            /// the full session and copies its EndDate, converted to a DateTime, into
            /// UntilDateTime.
            /// </summary>
            public static ExtendedCareSession.Full GenerateOccurrences(Guid? ExtendedCareSessionID)
            {
                Full results = new Full();
                if (ExtendedCareSessionID.HasValue)
                {
                    results = GetFull(ExtendedCareSessionID.Value);
                    results.UntilDateTime = results.EndDate.ToDateTime();
                }

                return results;
            }

            /// <summary>
            /// Saves a copy of a session together with its signup configs and each config's meta
            /// values, all in one transaction. Participant joins, person joins and session groups
            /// are not copied.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CopySession(Guid ExtendedCareSessionID)
            {
                // All saves below enlist in this scope. Leaving the using block without Complete
                // undoes the new session and any configs already written.
                using (var tr = TransactionHelper.NewReadCommitted())
                {
                    var original = ExtendedCareSession.App.Get(ExtendedCareSessionID);
                    var session = App.New();

                    session.Abbreviation = original.Abbreviation;
                    session.Active = original.Active;
                    session.AllowNonEnrolledStudents = original.AllowNonEnrolledStudents;
                    session.AllowNotOnListCheckouts = original.AllowNotOnListCheckouts;
                    session.AutoApproveSignups = original.AutoApproveSignups;
                    session.BeginDate = original.BeginDate;
                    session.CancellationInstructionsSnippetID = original.CancellationInstructionsSnippetID;
                    session.DescriptionSnippetID = original.DescriptionSnippetID;
                    session.EndDate = original.EndDate;
                    session.MultiPartFormID = original.MultiPartFormID;
                    session.SignupInstructionsSnippetID = original.SignupInstructionsSnippetID;
                    session.SignupsEnabled = original.SignupsEnabled;
                    session.SuperTermID = original.SuperTermID;
                    // A title of "Fall Care" becomes "Fall Care - Copy". Every other stored field
                    // is copied as it is.
                    session.Title = original.Title + " - Copy";
                    // Update writes the new session and starts the running validation result that
                    // each later save is added to.
                    var resultValidation = Update(session);

                    // Configs are copied only when the session saved. Otherwise the failed result
                    // falls through to the return without Complete.
                    if (resultValidation.WasSuccessful)
                    {
                        // Reads the configs of the original session, so the new configs are not
                        // among them.
                        var configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(ExtendedCareSessionID, null);
                        foreach (var config in configs)
                        {
                            // Each new config is created already bound to the new session's ID.
                            var newconfig = ExtendedCareSessionSignupConfig.App.NewWithExtendedCareSessionID(session.ExtendedCareSessionID);
                            newconfig.Description = config.Description;
                            newconfig.SignupModelCode = config.SignupModelCode;
                            newconfig.Title = config.Title;

                            resultValidation += ExtendedCareSessionSignupConfig.App.Update(newconfig); //this ID will be also used below

                            if (!resultValidation.WasSuccessful) return resultValidation;

                            // The meta values are read from the original config and then written
                            // to the new config's ID.
                            var meta = ExtendedCareSessionSignupConfig.App.GetWithMeta(config.ExtendedCareSessionSignupConfigID);

                            // Arguments are passed by position. Their order must match
                            // UpdateToMeta's parameter list exactly, or values land in the wrong
                            // fields without any compile error when the types agree.
                            resultValidation += ExtendedCareSessionSignupConfig.App.UpdateToMeta
                                (
                                    newconfig.ExtendedCareSessionSignupConfigID,
                                    session.ExtendedCareSessionID,
                                    meta.Active,
                                    meta.Description,
                                    meta.Order,
                                    meta.Title,
                                    meta.SignupModelCode,
                                    meta.DayOfWeek,
                                    meta.RatePerType,
                                    meta.RatePerValue,
                                    meta.CheckoutRoundingMinutes,
                                    meta.BillingBeginTime,
                                    meta.BillingBeginTime,
                                    meta.BillingMinimumMinutesPerSession,
                                    meta.AutoCheckInAtOccurrenceBeginTime,
                                    meta.AutoCheckOutAtOccurrenceEndTime,
                                    meta.AllowOnSiteSignup,
                                    meta.AllowEndUserSignup,
                                    meta.MinimumOccurrencesRequired,
                                    meta.OptOutFee,
                                    meta.OptOutCutOffMinutes,
                                    meta.EarlyCancellationFee,
                                    meta.EarlyCancellationCutOffMinutes,
                                    meta.LastMinuteCancellationFee,
                                    meta.LastMinuteCancellationCutOffMinutes,
                                    meta.NoShowFee,
                                    meta.SignupCutOffMinutes,
                                    meta.ByDay,
                                    meta.OvertimeRatePerType,
                                    meta.OvertimeRatePerValue,
                                    meta.OvertimeCheckoutRoundingMinutes
                                );

                            // A failure at either save ends the copy at once. The scope is
                            // disposed without Complete, so nothing from this call is kept.
                            if (!resultValidation.WasSuccessful) return resultValidation;
                        }
                    }

                    // Reached only when the session and every config and meta save succeeded.
                    if (resultValidation.WasSuccessful) tr.Complete();

                    return resultValidation;
                }
            }

            public static ExtendedCareSession.Full ReviewOccurrences(Guid? ExtendedCareSessionID, DateTime BeginDate
                                                                    , DateTime UntilDateTime, int BeginTime, int EndTime, string Frequency, int Count, int Interval, string ByDay, string ByMonth)
            {
                Full results = new Full();

                // Each argument is assigned to the RecurrenceRule property of the same name before
                // the rule is passed to Update.
                RecurrenceRule recurs = RecurrenceRule.App.New();
                recurs.ByDay = ByDay;
                recurs.ByMonth = ByMonth;
                recurs.Count = Count;
                recurs.BeginDate = BeginDate;
                recurs.UntilDateTime = UntilDateTime;
                recurs.EndTime = EndTime;
                recurs.BeginTime = BeginTime;
                recurs.Frequency = Frequency;
                recurs.Interval = Interval;

                var result = RecurrenceRule.App.Update(recurs);

                return results;
            }
            public static ExtendedCareSession.Full FinalizeOccurrences(Guid? ExtendedCareSessionID)
            {
                Full results = new Full();
                return results;
            }
            public static void GetTodaysOccurrences()
            {

            }

            /// <summary>
            /// Builds the edit shape for one participant from that participant's signups. For each
            /// signup it adds the session and then all of that session's signup configs.
            /// </summary>
            public static Platform.Application.Objects.ExtendedCare.ExtendedCareParticipantEditPortalShape GetForParticipantEditView(Guid ExtendedCareParticipantID)
            {
                var results = Platform.Application.Objects.ExtendedCare.ExtendedCareParticipantEditPortalShape.New(ExtendedCareParticipantID);
                // default(QueryModifier) is null, so this asks for the unfiltered signups of the
                // participant.
                var signups = ExtendedCareSignup.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, default(QueryModifier));
                foreach (var signup in signups)
                {
                    // There is no deduplication here. Two signups for the same session add that
                    // session, and all its configs, twice.
                    var session = ExtendedCareSession.App.Get(signup.ExtendedCareSessionID);
                    results.ExtendedCareSessions.Add(session);
                    var configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(session.ExtendedCareSessionID, default(QueryModifier));
                    foreach (var config in configs)
                    {
                        results.ExtendedCareSessionSignupConfigs.Add(config);
                    }
                }
                return results;
            }

            /// <summary>
            /// Returns the IDs of every participant joined to the session, or an empty list when
            /// there are none.
            /// </summary>
            public static List<Guid> GetParticipantsIDs(Guid ExtendedCareSessionID)
            {
                using (Data.PlatformDataContext ctx = (new ExtendedCareSession().GetDataContext()) as Data.PlatformDataContext)
                {
                    var results = new List<Guid>();
                    // Only the participant ID column is projected. The query runs as the foreach
                    // enumerates it, which is inside the using block, before the context is
                    // disposed.
                    var q = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions.Where(pjs => pjs.ExtendedCareSessionID == ExtendedCareSessionID).Select(pjs => new { pjs.ExtendedCareParticipantID });
                    foreach (var pjs in q)
                    {
                        results.Add(pjs.ExtendedCareParticipantID);
                    }
                    return results;
                }
            }

            /// <summary>
            /// Adds up DefaultCapacity over the session's groups; for example, groups of 12 and 8
            /// give 20. A session with no groups gives 0.
            /// </summary>
            public static int Capacity(Guid ExtendedCareSessionID)
            {
                int results = 0;
                var query = ExtendedCareSessionGroup.App.GetByExtendedCareSessionID(ExtendedCareSessionID, default(QueryModifier));
                foreach (var group in query)
                {
                    results += group.DefaultCapacity;
                }
                return results;
            }

            /// <summary>
            /// Returns, sorted by title, the sessions that are in the given super term or have no
            /// super term at all.
            /// </summary>
            public static List<ExtendedCareSession.Full> GetInSuperTermOrNoSuperTerm(Guid SuperTermID)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    // ToList runs the query while the context is still open.
                    return search_query(ctx, null).Where(x => x.SuperTermID == null || x.SuperTermID == SuperTermID).OrderBy(x => x.Title).ToList();
                }
            }

            /// <summary>
            /// Builds the portal signup summary for one participant and one session. The session's
            /// configs are included only when the participant has an approved join to it.
            /// </summary>
            public static ExtendedCareSignupSummary GetOrCreateSignupSummaryForLoggedIn(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID)
            {
                var results = new ExtendedCareSignupSummary();

                var participant = ExtendedCareParticipant.App.GetFull(ExtendedCareParticipantID);

                var sessions = new List<ExtendedCareSession.Full>();
                // The list always holds exactly this one session. The loop and the list-based
                // fields below work on that single entry.
                sessions.Add(ExtendedCareSession.App.GetFull(ExtendedCareSessionID));

                var allconfigs = new List<ExtendedCareSessionSignupConfig.Full>();
                foreach (var session in sessions)
                {
                    // Counts this participant's join rows for the session that are marked
                    // IsApproved. Any count above zero counts as approved.
                    var isok = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(session.ExtendedCareSessionID, null).Where(x => x.ExtendedCareParticipantID == ExtendedCareParticipantID && x.IsApproved).Count();
                    if (isok > 0)
                    {
                        // Loads the description snippet's Html only when the session has one;
                        // otherwise DescriptionSnippet keeps whatever GetFull returned.
                        if (session.DescriptionSnippetID.HasValue)
                        {
                            var snippet = Snippet.App.Get(session.DescriptionSnippetID.Value);
                            session.DescriptionSnippet = snippet.Html;
                        }
                        var configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(session.ExtendedCareSessionID, null);
                        foreach (var conf in configs)
                        {
                            // Each config is reloaded with its meta values, because
                            // AllowEndUserSignup, SignupModelCode and Order come from the meta.
                            // Configs that do not allow end-user signup are dropped.
                            var config = ExtendedCareSessionSignupConfig.App.GetWithMeta(conf.ExtendedCareSessionSignupConfigID);
                            if (!config.AllowEndUserSignup) continue;

                            // Multi signup models get the multi-signup portal command and all
                            // other models get the single one.
                            if (ExtendedCareSessionSignupConfig.ExtendedCareSessionSignupConfigPickList.IsMulti(config.SignupModelCode))
                                config.SignupCommand = "NewMultiSignupForPortal";
                            else
                                config.SignupCommand = "NewSingleSignupForPortal";
                            
                            // The view is given by its type's full name so that the portal can
                            // resolve the signup view from a string.
                            config.SignupView = Galsanex.Common.Lib.Extension.GetFullName(typeof(Platform.Application.Views.Portals.ExtendedCare.PublicExtendedCareSignupView));

                            allconfigs.Add(config);
                        }
                    }
                    else
                    {
                        // An unapproved participant gets a notice in place of the description and
                        // no configs, so the summary offers nothing to sign up for.
                        session.DescriptionSnippet = "<strong style='font-size: 14px;'><span style='color: orangered'>IMPORTANT:</span> You are not currently approved for this session, please contact the school office for further questions.</strong><br /><br />";
                    }
                }

                // Both session lists receive their own ToList copy of the same one-session list.
                results.ExtendedCareSessions = sessions.ToList();
                results.OccurrenceBasedExtendedCareSessions = sessions.ToList();
                // Configs are ordered by their meta Order value.
                results.ExtendedCareSessionSignupConfigs = allconfigs.OrderBy(x => x.Order).ToList();
                results.ExtendedCareParticipantID = ExtendedCareParticipantID;
                results.Firstname = participant.Firstname;
                results.Lastname = participant.Lastname;
                // FirstOrDefault cannot return null here, because the list was given one session
                // above.
                results.ExtendedCareSessionTitle = sessions.FirstOrDefault().Title;
                results.ExtendedCareParticipantActive = participant.Active;

                return results;
            }

            /// <summary>
            /// Returns the active sessions the participant is joined to, sorted by title. The join
            /// is on session ID across the participant join table and the standard search query.
            /// </summary>
            public static List<ExtendedCareSession.Full> GetActiveForParticipant(Guid ExtendedCareParticipantID)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    // Each join row yields one result, so a participant joined to the same session
                    // twice would see that session twice.
                    var results = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions
                        .Join
                        (
                            search_query(ctx, null),
                            j => j.ExtendedCareSessionID,
                            s => s.ExtendedCareSessionID,
                            (j, s) => new { j, s }
                        )
                        .Where(h => h.j.ExtendedCareParticipantID == ExtendedCareParticipantID && h.s.Active)
                        .OrderBy(h => h.s.Title)
                        .Select(h => h.s)
                        ;

                    // The query runs here, before the context is disposed at the end of the using
                    // block.
                    return results.ToList();
                }
            }
        }
        public class SystemFilters
        {
        }

        /// <summary>
        /// Registered on the class through the CascadingDelete attribute, this hooks the delete of
        /// a session.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Checks a session before it is deleted. Any signup blocks the delete. Otherwise, on a
            /// confirmed call the config, participant join and person join records are deleted; on
            /// an unconfirmed call they are counted into a warning message.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                ExtendedCareSession del = to_delete as ExtendedCareSession;
                // Objects that are not sessions pass through with the success result.
                if (del == null) return results;

                using (System.Transactions.TransactionScope tr = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string message = "";
                    // Signups block the delete in both confirmed and unconfirmed calls, and none
                    // of the checks or deletes below run.
                    var signups = ExtendedCareSignup.App.GetByExtendedCareSessionID(del.ExtendedCareSessionID, null);
                    if (signups != null && signups.TotalRecords > 0)
                    {
                        // For example, 3 signups produce "Cannot delete because there are <b>3</b>
                        // Signups attached."
                        results += Galsanex.Common.Lib.Validation.ValidationResult.Exception(string.Format("Cannot delete because there are <b>{0}</b> Signups attached.", signups.TotalRecords));
                    }
                    else
                    {
                        int cntSessionGroups = 0;
                        // Session groups are only counted into the message, in both confirmed and
                        // unconfirmed calls; this method issues no delete for them. A confirmed
                        // delete of a session that has groups therefore still gets the warning
                        // added at the end.
                        var sessiongroups = ExtendedCareSessionGroup.App.GetByExtendedCareSessionID(del.ExtendedCareSessionID, null);
                        if (sessiongroups != null && sessiongroups.TotalRecords > 0)
                        {
                            cntSessionGroups = sessiongroups.TotalRecords.GetValueOrDefault();
                            if (cntSessionGroups > 0) message += String.Format("<b>{0}</b> Session Groups will also be deleted.<br/>", cntSessionGroups);
                        }


                        int cntSignupConfigs = 0;
                        // Signup configs: deleted one by one when confirmed, otherwise counted
                        // into the message.
                        var configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(del.ExtendedCareSessionID, null);
                        if (configs != null && configs.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                foreach (var groupJoin in configs)
                                {
                                    results += ExtendedCareSessionSignupConfig.App.Delete(groupJoin.ExtendedCareSessionSignupConfigID, true);
                                    // A failed child delete returns at once. The scope is disposed
                                    // without Complete, which rolls back the children deleted so
                                    // far.
                                    if (!results.WasSuccessful) return results;
                                }
                            }
                            else
                            {
                                cntSignupConfigs = configs.TotalRecords.GetValueOrDefault();
                                if (cntSignupConfigs > 0) message += String.Format("<b>{0}</b> Signup Configs will also be deleted.<br/>", cntSignupConfigs);
                            }
                        }

                        int cntParticipantJoinExtendedCareSessions = 0;
                        // Participant join rows follow the same confirmed-delete or count pattern.
                        var joins = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(del.ExtendedCareSessionID, null);
                        if (joins != null && joins.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                foreach (var join in joins)
                                {
                                    results += ExtendedCareParticipantJoinExtendedCareSession.App.Delete(join.ExtendedCareParticipantJoinExtendedCareSessionID, true);
                                    if (!results.WasSuccessful) return results;
                                }
                            }
                            else
                            {
                                cntParticipantJoinExtendedCareSessions = joins.TotalRecords.GetValueOrDefault();
                                if (cntParticipantJoinExtendedCareSessions > 0) message += String.Format("<b>{0}</b> Extended Care Participant Join Extended Care Sessions will also be deleted.<br/>", cntParticipantJoinExtendedCareSessions);
                            }
                        }

                        int cntExtendedCareSessionJoinPersons = 0;
                        // Person join rows follow the same pattern.
                        var jpersonx = ExtendedCareSessionJoinPerson.App.GetByExtendedCareSessionID(del.ExtendedCareSessionID, null);
                        if (jpersonx != null && jpersonx.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                foreach (var groupJoin in jpersonx)
                                {
                                    results += ExtendedCareSessionJoinPerson.App.Delete(groupJoin.ExtendedCareSessionJoinPersonID, true);
                                    if (!results.WasSuccessful) return results;
                                }
                            }
                            else
                            {
                                cntExtendedCareSessionJoinPersons = jpersonx.TotalRecords.GetValueOrDefault();
                                if (cntExtendedCareSessionJoinPersons > 0) message += String.Format("<b>{0}</b> Extended Care Session Join People will also be deleted.<br/>", cntExtendedCareSessionJoinPersons);
                            }
                        }
                    }

                    // The warning is added only when some count produced text and nothing has
                    // failed. An unconfirmed call with 2 configs and 3 participant joins returns a
                    // Warning that asks for confirmation and lists both counts on separate lines.
                    if (!string.IsNullOrEmpty(message) && results.WasSuccessful) results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
                    // A blocking signup exception or a failed child delete leaves the scope
                    // uncompleted.
                    if (results.WasSuccessful) tr.Complete();
                    return results;
                }
            }
        }

        /// <summary>
        /// Extends the session with lookup titles, snippet Html and fields for occurrences and
        /// signup summaries. The XmlType attribute gives it a fixed name and namespace when
        /// serialized.
        /// </summary>
        [XmlType("ExtendedCareSessionFull", Namespace = "https://www.vendor.example/schemas/ExtendedCareSessionFull")]
        public class Full : ExtendedCareSession, Common.Lib.Application.IExtend<ExtendedCareSession, Full>
        {
            public Full()
            {
            }

            /// <summary>
            /// Fills the properties from another object through ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Same as the single-object constructor but takes an argument array.
            /// </summary>
            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [
            DataField,
            NiceName("Multi Part Form"),
            ]
            public String MultiPartFormTitle
            {
                get; set;
            }

            [
            DataField,
            NiceName("Signup Instructions Snippet"),
            ]
            public String SignupInstructionsSnippetTitle
            {
                get; set;
            }

            [
            DataField,
            NiceName("Cancellation Instructions Snippet"),
            ]
            public String CancellationInstructionsSnippetTitle
            {
                get; set;
            }

            [
            DataField,
            NiceName("Description Snippet"),
            ]
            public String DescriptionSnippetTitle
            {
                get; set;
            }

            [
            DataField,
            NiceName("Super Term"),
            ]
            public String SuperTermTitle
            {
                get; set;
            }
            /// <summary>
            /// Set in this file only by GenerateOccurrences, from EndDate.
            /// </summary>
            public DateTime UntilDateTime { get; set; }

            public List<ExtendedCareSessionSignupConfig.Full> SignupConfigs { get; set; }

            public string ExtendedCareSessionTitle { get; set; }
            public string Firstname { get; set; }
            public string Lastname { get; set; }

            /// <summary>
            /// These three hold snippet Html. AdditionalSelections provides them, and
            /// GetOrCreateSignupSummaryForLoggedIn sets or overwrites DescriptionSnippet.
            /// </summary>
            public string DescriptionSnippet { get; set; }
            public string SignupInstructionsSnippet { get; set; }
            public string CancellationInstructionsSnippet { get; set; }
        }

        /// <summary>
        /// Portal pick list. Which sessions it offers depends on two client settings and on whether
        /// the key is a ParameterDictionary that may carry a participant ID.
        /// </summary>
        public class ExtendedCareSessionPickList : PickList
        {
            /// <summary>
            /// The branches are checked in this order: the even-unapproved setting, the
            /// auto-approved setting, then the participant's approved joins. After them a fallback
            /// handles an empty result.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();
                if (key is ParameterDictionary)
                {
                    // Null when the dictionary has no ExtendedCareParticipantID entry.
                    var participantid = (key as ParameterDictionary).GetValueOr("ExtendedCareParticipantID", (Guid?)null);

                    // Even-unapproved mode offers every active session in the directory super
                    // term, apart from those the participant has already joined.
                    if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved>.GetValue())
                    {
                        var available = ExtendedCareSession.App.Search(null);
                        // With no sessions at all, a single item with a null value carries the
                        // message instead.
                        if (available == null || available.TotalRecords == 0)
                        {
                            return new List<PickListItem> { new PickListItem("No extended care sessions available, contact the school office to inquire about extended care.", null) };
                        }
                        foreach (var session in available)
                        {
                            if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active)
                            {
                                if (participantid.HasValue)
                                {
                                    // When a participant ID is given, sessions with any join row
                                    // for that participant are skipped, approved or not.
                                    var cnt = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(session.ExtendedCareSessionID, null).Where(x => x.ExtendedCareParticipantID == participantid).Count();
                                    if (cnt > 0) continue;
                                }
                                // The item's value is the session ID as a string, and its text is
                                // "Title (Abbreviation)".
                                results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                            }
                        }
                    }
                    else
                    if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>.GetValue())
                    {
                        // Auto-approved mode works like the branch above but also requires
                        // AutoApproveSignups on the session.
                        var available = ExtendedCareSession.App.Search(null);
                        if (available == null || available.TotalRecords == 0)
                        {
                            return new List<PickListItem> { new PickListItem("No approved sessions available, contact the school office to request extended care approval (office use: auto-approve is enabled).", null) };
                        }
                        foreach (var session in available)
                        {
                            if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active && session.AutoApproveSignups)
                            {
                                if (participantid.HasValue)
                                {
                                    var cnt = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(session.ExtendedCareSessionID, null).Where(x => x.ExtendedCareParticipantID == participantid).Count();
                                    if (cnt > 0) continue;
                                }
                                results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                            }
                        }
                    }
                    else
                    {
                        // Otherwise only the participant's approved joins are offered. With no
                        // participant ID nothing is added here, and the end of the method returns
                        // the generic message.
                        if (participantid.HasValue)
                        {
                            var available = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(participantid.Value, null);

                            // Returning from this branch skips the fallback and the sort. A
                            // participant whose joins are all unapproved, inactive or outside the
                            // super term gets an empty list, not a message.
                            if (available.Count > 0)
                            {
                                foreach (var item in available)
                                {
                                    if (item.IsApproved)
                                    {
                                        var session = ExtendedCareSession.App.Get(item.ExtendedCareSessionID);
                                        // The pre-approved sessions are offered: each is joined already, so no
                                        // check for an existing join here.
                                        if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active)
                                        {
                                            // Uses the same "Title (Abbreviation)" label and
                                            // string session ID as the other branches.
                                            results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                                        }
                                    }
                                }
                                return results;
                            }
                            else
                            {
                                // A participant with no join rows at all gets this message.
                                return new List<PickListItem> { new PickListItem("No pre-approved sessions available, contact the school office to request pre-approval for extended care.", null) };
                            }
                        }
                    }
                }
                else
                if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>.GetValue())
                {
                    // Keys that are not a ParameterDictionary carry no participant. When the
                    // auto-approved setting is on they get the active, auto-approving sessions in
                    // the directory super term, with no join check.
                    var available = ExtendedCareSession.App.Search(null);
                    if (available == null || available.TotalRecords == 0)
                    {
                        return new List<PickListItem> { new PickListItem("No approved sessions available, contact the school office to request extended care approval (office use: auto-approve is enabled).", null) };
                    }
                    foreach (var session in available)
                    {
                        if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active && session.AutoApproveSignups)
                            results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                    }
                }
                
                // Fallback for an empty result when the even-unapproved setting is on. It relists
                // every active session in the super term without the join check, including
                // sessions the even-unapproved branch skipped because the participant had already
                // joined them.
                if (results.Count == 0 && ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved>.GetValue())
                {
                    var available = ExtendedCareSession.App.Search(null);
                    if (available == null || available.TotalRecords == 0)
                    {
                        return new List<PickListItem> { new PickListItem("No extended care sessions available, contact the school office to inquire about extended care.", null) };
                    }
                    foreach (var session in available)
                    {
                        if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active)
                            results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                    }
                    // This return leaves the fallback list unsorted.
                    return results;
                }
                else
                if(results.Count == 0)
                {
                    // With no items and the even-unapproved setting off, a single message item is
                    // returned.
                    return new List<PickListItem> { new PickListItem("No extended care sessions available, contact the school office to inquire about extended care.", null) };
                }

                // The normal path returns the items sorted by their display text.
                return results.OrderBy(x => x.Text).ToList();
            }

            /// <summary>
            /// The setter ignores its value, so the type is always ExtendedCareSession.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ExtendedCareSession); } set { } }

            /// <summary>
            /// Names the view used when the pick list opens in finder mode.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.ExtendedCareSessionView); }
            }
        }
        
        /// <summary>
        /// Admin pick list. It ignores the key and offers every active session in the directory
        /// super term, sorted by label.
        /// </summary>
        public class ExtendedCareSessionForAdminPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();
                var available = ExtendedCareSession.App.Search(null);

                // Only an empty search gives the message item. When sessions exist but none pass
                // the filter, the list is simply empty.
                if (available == null || available.TotalRecords == 0)
                {
                    return new List<PickListItem>{ new PickListItem("No extended care sessions available.", null) };
                }

                foreach (var session in available)
                {
                    if (session.SuperTermID == ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue() && session.Active)
                        results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));
                }

                return results.OrderBy(x => x.Text).ToList();
            }

            public override Type OperatingOnType { get { return typeof(ExtendedCareSession); } set { } }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.ExtendedCareSessionView); }
            }
        }

        /// <summary>
        /// Admin signup pick list. It needs a ParameterDictionary with a participant ID; every
        /// other key returns an empty list.
        /// </summary>
        public class ExtendedCareSessionForSignupInAdminPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>(); 

                if (key is ParameterDictionary)
                {
                    var participantid = (key as ParameterDictionary).GetValueOr("ExtendedCareParticipantID", (Guid?)null);
                    if (participantid.HasValue)
                    {
                        // When the participant has join rows, only the approved ones are listed.
                        // Active and super term are not checked, and the list is not sorted.
                        var available = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(participantid.Value, null);

                        if (available.Count > 0)
                        {
                            foreach (var item in available)
                            {
                                if (item.IsApproved)
                                {
                                    // The item's value comes from the join row's session ID, which
                                    // is the same ID just used to load the session.
                                    var session = ExtendedCareSession.App.Get(item.ExtendedCareSessionID);
                                    results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), item.ExtendedCareSessionID.ToString()));
                                }
                            }
                            return results;
                        }
                        else
                        {
                            // A participant with no join rows is offered every session from
                            // Search, or "None to display" when there are none.
                            var available2 = ExtendedCareSession.App.Search(null);

                            if (available2 == null || available2.TotalRecords == 0)
                            {
                                return new List<PickListItem> { new PickListItem("None to display", null) };
                            }

                            foreach (var session in available2)
                                results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));

                            return results;
                        }
                    }
                }

                return results;
            }
        }

        /// <summary>
        /// Lists every session Search returns, in the order returned, with no filter on active
        /// state or super term. The key is ignored.
        /// </summary>
        public class ExtendedCareSessionNewPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();
                var available = ExtendedCareSession.App.Search(null);

                if (available == null || available.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                foreach (var session in available)
                    results.Add(new PickListItem(String.Format("{0} ({1})", session.Title, session.Abbreviation), session.ExtendedCareSessionID.ToString()));

                return results;
            }

            public override Type OperatingOnType { get { return typeof(ExtendedCareSession); } set { } }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.ExtendedCareSessionView); }
            }
        }
    }
}

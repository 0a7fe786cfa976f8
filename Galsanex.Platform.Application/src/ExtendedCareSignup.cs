/*
 * Stores extended care signups, each tying one participant to a session, a signup configuration
 * and a single occurrence, and holds the static logic that creates, reads and changes them. New
 * signups come from RunSignups, which branches on the configuration's SignupModelCode to create
 * one signup, one per session occurrence, or one per occurrence on chosen weekdays, and marks each
 * SIGNED_UP or WAITLIST by comparing current usage with the occurrence capacity. Check-in,
 * check-out, opt-out and opt-in load a signup by ID, rewrite AttendanceType and its matching
 * timestamp, then save through Update inside a read-committed TransactionScope that is completed
 * only when validation succeeds. Read methods start from search_query plus the extra columns in
 * AdditionalSelections and return Full records, occurrence summaries or calendar items. Client
 * date strings are converted from the client timezone before querying, and stored times are
 * converted back for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Ajax;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

using System.Transactions;
using System.ComponentModel;

using System.Xml;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
        #region applicationobject ExtendedCareSignup
        /// <summary>
        /// Entity for one signup row, mapped onto the tw_ExtendedCareSignup LINQ type through the
        /// generic base; the CascadingDelete attribute points at the nested class of the same name
        /// further down, whose OnBeforeDelete runs before a record is removed.
        /// </summary>
        [ExtendedCareSignup.CascadingDelete]
        public class ExtendedCareSignup : GalsanexPlatformObject<ExtendedCareSignup, tw_ExtendedCareSignup>
        {
            
            /// <summary>
            /// The parameterless constructor is also used to reach instance members from static
            /// code: NewDataContext and SearchOnSession both build a throwaway instance this way.
            /// </summary>
            public ExtendedCareSignup()
            {
            }

            /// <summary>
            /// Builds the entity from an existing LINQ row; the base class does the field mapping.
            /// </summary>
            public ExtendedCareSignup(tw_ExtendedCareSignup obj)
                :
                base(obj)
            {
            }

            /// <summary>
            /// CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 allows a single
            /// command to run for ten hours. Every call creates a new context, and the caller owns
            /// it and must dispose it.
            /// </summary>
            public override System.Data.Linq.DataContext GetDataContext()
            {
                return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
            }

            /// <summary>
            /// Static shortcut to a fresh PlatformDataContext. Each read of the property creates a
            /// new context, so the query methods below read it once inside a using block and run
            /// all their queries against that one instance.
            /// </summary>
            protected static PlatformDataContext NewDataContext
            {
                get
                {
                    return new ExtendedCareSignup().GetDataContext() as PlatformDataContext;
                }
            }



            /// <summary>
            /// Fixed class identifier returned for every instance of this type; SearchOnSession
            /// reads it through a new instance.
            /// </summary>
            public override int GetSystemClassId()
            {
                return 8000;
            }

            /// <summary>
            /// Securable name for this type, equal to the class name.
            /// </summary>
            public override string SecurableName
            {
                get
                {
                    return "ExtendedCareSignup";
                }
            }

            #region ExtendedCareSignupID

            /// <summary>
            /// Primary key, defaulted to a new Guid for new records. RunSignups still assigns
            /// Guid.NewGuid() itself before saving, so a created signup always has its key before
            /// Update.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
            [NiceName("Extended Care Signup")][Sortable][DataField][DoNotEncode][Hidden]
            [Disabled]
            /* Primitive Type: System.Guid */
            public Guid ExtendedCareSignupID { get; set; }

            #endregion ExtendedCareSignupID
            #region ExtendedCareSessionID
            /// <summary>
            /// Required session link. Its picklist names this same property as DynamicPropertyName,
            /// as do the signup-config and occurrence picklists below. RunSignups stores the
            /// caller's session ID here, while it finds occurrences and the participant-session
            /// join record through the configuration's own session ID.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = (PicklistMode.Search), DynamicPropertyName = "ExtendedCareSessionID")]
            [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Session")]
			[IsRequired]
            [NiceName("Extended Care Session")][Sortable][DataField][DoNotEncode]
            /* Foreign Key Type: System.Guid */
            public Guid ExtendedCareSessionID { get; set; }

            #endregion ExtendedCareSessionID
            #region ExtendedCareSessionGroupID
            /// <summary>
            /// Optional session group link. Every signup that RunSignups creates has this set to
            /// null.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList), Mode = (PicklistMode.Search))]
            [ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "ExtendedCareSessionGroupTitle", "Session Group")]
            [NiceName("Session Group")][Sortable][DataField][DoNotEncode]
            /* Foreign Key Type: System.Guid */
            public Guid? ExtendedCareSessionGroupID { get; set; }

            #endregion ExtendedCareSessionGroupID
            #region ExtendedCareSessionSignupConfigID
            /// <summary>
            /// Required configuration link. The configuration's SignupModelCode decides how
            /// RunSignups creates signups, and its SignupCutOffMinutes sets the deadline checked by
            /// the opt-in paths and by RunSignups.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareSessionSignupConfig.AvailableSignupConfigsBySessionIDPickList), Mode = (PicklistMode.Search), DynamicPropertyName = "ExtendedCareSessionID")]
            [ForeignKey(typeof(ExtendedCareSessionSignupConfig), "Title", "ExtendedCareSessionSignupConfigTitle", "Signup Config")]
			[IsRequired]
            [NiceName("Extended Care Session Signup Config")][Sortable][DataField][DoNotEncode]
            /* Foreign Key Type: System.Guid */
            public Guid ExtendedCareSessionSignupConfigID { get; set; }

            #endregion ExtendedCareSessionSignupConfigID
            #region ExtendedCareParticipantID
            /// <summary>
            /// Required participant link. Unlike the other foreign keys here, its display column is
            /// the ID column, not Title.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareParticipant.ExtendedCareParticipantPickList), Mode = (PicklistMode.Search))]
            [ForeignKey(typeof(ExtendedCareParticipant), "ExtendedCareParticipantID", "ExtendedCareParticipantTitle", "Extended Care Participant")]
			[IsRequired]
            [NiceName("Extended Care Participant")][Sortable][DataField][DoNotEncode]
            /* Foreign Key Type: System.Guid */
            public Guid ExtendedCareParticipantID { get; set; }

            #endregion ExtendedCareParticipantID
            #region OccurrenceID
            /// <summary>
            /// Non-nullable occurrence link with AllowNew off in the finder. Every signup created
            /// in this file gets exactly one occurrence, and the date-range and calendar queries
            /// join tw_Occurrences on this column.
            /// </summary>
            [PicklistField(PicklistName = typeof(Occurrence.OccurrencePickListWithExtendedCareSessionIDSearch), FinderEditType = typeof(Views.OccurrenceView), AllowNew = false, Mode = (PicklistMode.Search), DynamicPropertyName = "ExtendedCareSessionID")]
            [ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
            [NiceName("Occurrence (For Single Occurrence Signups)")][Sortable][DataField][DoNotEncode]
            /* Foreign Key Type: System.Guid */
            public Guid OccurrenceID { get; set; }

            #endregion OccurrenceID
            #region WaitlistOrder
            /// <summary>
            /// RunSignups copies the caller's WaitListOrder into this on every signup it creates,
            /// whether the signup ends up SIGNED_UP or WAITLIST.
            /// </summary>
            [NiceName("Waitlist Order")][Sortable][DataField][DoNotEncode]
            /* Primitive Type: System.Nullable`1[System.Int32] */
            public int? WaitlistOrder { get; set; }

            #endregion WaitlistOrder
            #region AttendanceType
            /// <summary>
            /// Status string, at most 20 characters. Values written or compared in this file are
            /// SIGNED_UP, WAITLIST, CHECKED_IN, CHECKED_OUT, OPT_OUT, NO_SHOW and NO_BILLING. Every
            /// comparison is an exact string match, so a new value also has to be added to the
            /// calendar title chain and the attending filter in
            /// GetAttendingSignupsForSessionAndOccurrence.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareAttendanceTypePicklist), Mode = (PicklistMode.Search))]
			[IsRequired]
            [NiceName("Attendance Type")][Sortable][DataField][DoNotEncode][Searchable]
            [NewValue("")][StringLength(20)]
            /* Primitive Type: System.String */
            public string AttendanceType { get; set; }

            #endregion AttendanceType
            #region CheckInDateTime
            /// <summary>
            /// Set by the check-in methods, either to DateTime.UtcNow or to the occurrence's
            /// BeginDateTime. The participant calendar converts it to client time for display.
            /// </summary>
            [NiceName("Check In Date Time")][Sortable][DataField][DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            /* Primitive Type: System.Nullable`1[System.DateTime] */
            [ManagedDateTime]
            public DateTime? CheckInDateTime { get; set; }

            #endregion CheckInDateTime
            #region CheckOutDateTime
            /// <summary>
            /// Set to the occurrence's EndDateTime by CheckOutAtOccurrenceEnd, or to the caller's
            /// value by CheckOut, which stores it without any timezone conversion.
            /// </summary>
            [NiceName("Check Out Date Time")][Sortable][DataField][DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            /* Primitive Type: System.Nullable`1[System.DateTime] */
            [ManagedDateTime]
            public DateTime? CheckOutDateTime { get; set; }

            #endregion CheckOutDateTime
            #region CheckedOutByParentID
            /// <summary>
            /// Person who picked the participant up. ActualCheckedOutName looks this ID up in both
            /// the person table and the contact table.
            /// </summary>
            [PicklistField(PicklistName = typeof(ExtendedCareCheckInOutPersonPicklist), Mode = (PicklistMode.Search))]
            [NiceName("Checked Out By")][Sortable][DataField][DoNotEncode]
            /* Primitive Type: System.Nullable`1[System.Guid] */
            public Guid? CheckedOutByParentID { get; set; }

            #endregion CheckedOutByParentID
            #region CheckedOutByParentSystemClassID
            [NiceName("Checked Out By Parent System Class")][Sortable][DataField][DoNotEncode]
            /* Primitive Type: System.Nullable`1[System.Int32] */
            public int? CheckedOutByParentSystemClassID { get; set; }

            #endregion CheckedOutByParentSystemClassID
            #region CheckedOutByName
            /// <summary>
            /// Free-text pickup name. When it is non-null and non-empty it is shown as
            /// ActualCheckedOutName in place of the lookup by CheckedOutByParentID.
            /// </summary>
            [NiceName("Checked Out By Name")][Sortable][DataField][DoNotEncode][Searchable]
            [NewValue("")][StringLength(150)]
            /* Primitive Type: System.String */
            public string CheckedOutByName { get; set; }

            #endregion CheckedOutByName
            #region OptOutDateTime
            /// <summary>
            /// Stamped with DateTime.UtcNow by OptOut and set back to null by OptIn and
            /// OptInViaOccurrence. The participant calendar shows its client-time date.
            /// </summary>
            [NiceName("Opt Out Date Time")][Sortable][DataField][DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            /* Primitive Type: System.Nullable`1[System.DateTime] */
            [ManagedDateTime]
            public DateTime? OptOutDateTime { get; set; }

            #endregion OptOutDateTime
            #region Base System Fields
            #region Created
            /// <summary>
            /// Created and Modified are required, default to the current UTC time on a new record,
            /// and are disabled for editing; CreatedBy and ModifiedBy are optional user IDs.
            /// </summary>
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.UtcNow)] /* Primitive Type: System.DateTime */
            public DateTime Created { get; set; }
            #endregion Created
            #region CreatedBy
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public Guid? CreatedBy { get; set; }
            #endregion CreatedBy
            #region Modified
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.UtcNow)] /* Primitive Type: System.DateTime */
            public DateTime Modified { get; set; }
            #endregion Modified
            #region ModifiedBy
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public Guid? ModifiedBy { get; set; }
            #endregion ModifiedBy
            #endregion Base System Fields


            #region Applicationclass App
            /// <summary>
            /// Static business logic for signups. The generic arguments give the entity, the LINQ
            /// row, the Full projection returned by searches, the Guid key type and this class
            /// itself; Search, New, Get, Update and search_query are inherited from the base and
            /// used throughout.
            /// </summary>
            public class App : GalsanexCrudApplicationLogic<ExtendedCareSignup, tw_ExtendedCareSignup, ExtendedCareSignup.Full, Guid, ExtendedCareSignup.App>
            {
	        #region GetByExtendedCareSessionGroupID
                /// <summary>
                /// Every GetBy method follows this pattern: it takes the given modifier or a new
                /// one, adds an equality ColumnFilter on one Guid column (value passed as its
                /// string form), then runs Search. The caller's modifier is changed in place, so
                /// passing the same modifier to a second call keeps the first filter as well.
                /// </summary>
                public static PagedResult<ExtendedCareSignup.Full> GetByExtendedCareSessionGroupID(Guid ExtendedCareSessionGroupID, QueryModifier modifier = null)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionGroupID", "System.Guid", ExtendedCareSessionGroupID.ToString()));
                    return Search(modifier);
                }
	        #endregion GetByExtendedCareSessionGroupID

	        #region NewWithExtendedCareSessionGroupID
                /// <summary>
                /// Every NewWith method follows this pattern: New builds an unsaved record with one
                /// property preset from the parameter dictionary. Nothing is stored until the
                /// caller passes the record to Update, as OptInViaOccurrence does.
                /// </summary>
                public static ExtendedCareSignup NewWithExtendedCareSessionGroupID(Guid ExtendedCareSessionGroupID)
                {
					var extendedcaresignup = New(new ParameterDictionary().AddTo("ExtendedCareSessionGroupID", ExtendedCareSessionGroupID));
                    return extendedcaresignup;
                }
	        #endregion NewWithExtendedCareSessionGroupID

	        #region GetByExtendedCareSessionSignupConfigID
                public static PagedResult<ExtendedCareSignup.Full> GetByExtendedCareSessionSignupConfigID(Guid ExtendedCareSessionSignupConfigID, QueryModifier modifier = null)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionSignupConfigID", "System.Guid", ExtendedCareSessionSignupConfigID.ToString()));
                    return Search(modifier);
                }
	        #endregion GetByExtendedCareSessionSignupConfigID

	        #region NewWithExtendedCareSessionSignupConfigID
                public static ExtendedCareSignup NewWithExtendedCareSessionSignupConfigID(Guid ExtendedCareSessionSignupConfigID)
                {
					var extendedcaresignup = New(new ParameterDictionary().AddTo("ExtendedCareSessionSignupConfigID", ExtendedCareSessionSignupConfigID));
                    return extendedcaresignup;
                }
	        #endregion NewWithExtendedCareSessionSignupConfigID

	        #region GetByOccurrenceID
                /// <summary>
                /// RunSignups calls this with an extra participant filter to find whether the
                /// participant already has a signup on an occurrence before creating one.
                /// </summary>
                public static PagedResult<ExtendedCareSignup.Full> GetByOccurrenceID(Guid OccurrenceID, QueryModifier modifier = null)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", OccurrenceID.ToString()));
                    return Search(modifier);
                }
	        #endregion GetByOccurrenceID

	        #region NewWithOccurrenceID
                public static ExtendedCareSignup NewWithOccurrenceID(Guid OccurrenceID)
                {
					var extendedcaresignup = New(new ParameterDictionary().AddTo("OccurrenceID", OccurrenceID));
                    return extendedcaresignup;
                }
	        #endregion NewWithOccurrenceID

	        #region GetByExtendedCareSessionID
                public static PagedResult<ExtendedCareSignup.Full> GetByExtendedCareSessionID(Guid ExtendedCareSessionID, QueryModifier modifier = null)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", ExtendedCareSessionID.ToString()));
                    return Search(modifier);
                }
	        #endregion GetByExtendedCareSessionID

	        #region NewWithExtendedCareSessionID
                public static ExtendedCareSignup NewWithExtendedCareSessionID(Guid ExtendedCareSessionID)
                {
					var extendedcaresignup = New(new ParameterDictionary().AddTo("ExtendedCareSessionID", ExtendedCareSessionID));
                    return extendedcaresignup;
                }
	        #endregion NewWithExtendedCareSessionID

	        #region GetByExtendedCareParticipantID
                public static PagedResult<ExtendedCareSignup.Full> GetByExtendedCareParticipantID(Guid ExtendedCareParticipantID, QueryModifier modifier = null)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(new ColumnFilter("ExtendedCareParticipantID", "System.Guid", ExtendedCareParticipantID.ToString()));
                    return Search(modifier);
                }
	        #endregion GetByExtendedCareParticipantID

	        #region NewWithExtendedCareParticipantID
                public static ExtendedCareSignup NewWithExtendedCareParticipantID(Guid ExtendedCareParticipantID)
                {
					var extendedcaresignup = New(new ParameterDictionary().AddTo("ExtendedCareParticipantID", ExtendedCareParticipantID));
                    return extendedcaresignup;
                }
	        #endregion NewWithExtendedCareParticipantID

	        #region GetFull

                /// <summary>
                /// Extra computed columns added to each Full row returned by search_query, keyed by
                /// the Full property they fill. Each expression uses the same Context as the main
                /// query, so the participant name lookups, joining participant to person on
                /// PersonID, are translated into SQL subqueries and yield null through
                /// FirstOrDefault when no person matches. OccuranceDate is the date part of the
                /// stored BeginDateTime without any timezone conversion, so a 23:30 begin keeps
                /// that day's date even when client time falls on the next day.
                /// </summary>
                public override System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ExtendedCareSignup,object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
                {
                    // ActualCheckedOutName uses CheckedOutByName when it is non-null and
                    // non-empty. Otherwise it takes the union of "first last" names from people
                    // and from contacts whose ID equals CheckedOutByParentID and returns the first
                    // row of that union, or null when neither table matches.
                    return new System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ExtendedCareSignup, object>>>()
                    {
                        { "BeginDateTime" , x => x.tw_Occurrence.BeginDateTime },
                        { "EndDateTime" , x => x.tw_Occurrence.EndDateTime },
                        { "ParticipantName" , s => (from p in Context.GetTable<tw_ExtendedCareParticipant>()
                                                    join e in Context.GetTable<tw_Person>() on p.PersonID equals e.PersonID
                                                    where p.ExtendedCareParticipantID == s.ExtendedCareParticipantID
                                                    select e.Firstname + " " + e.Lastname).FirstOrDefault() },
                        { "ParticipantFirstName" , s => (from p in Context.GetTable<tw_ExtendedCareParticipant>()
                                                         join e in Context.GetTable<tw_Person>() on p.PersonID equals e.PersonID
                                                         where p.ExtendedCareParticipantID == s.ExtendedCareParticipantID
                                                         select e.Firstname).FirstOrDefault() },
                        { "ParticipantLastName" , s => (from p in Context.GetTable<tw_ExtendedCareParticipant>()
                                                        join e in Context.GetTable<tw_Person>() on p.PersonID equals e.PersonID
                                                        where p.ExtendedCareParticipantID == s.ExtendedCareParticipantID
                                                        select e.Lastname).FirstOrDefault() },
                        { "ExtendedCareSessionTitle" , x => x.tw_ExtendedCareSession.Title },
                        { "ActualCheckedOutName" , x => (((x.CheckedOutByName != default(string)) && (x.CheckedOutByName != "")) ? x.CheckedOutByName :
                                                        (from p in Context.GetTable<tw_Person>()
                                                         where p.PersonID == x.CheckedOutByParentID
                                                         select p.Firstname + " " + p.Lastname)
                                                        .Union(from c in Context.GetTable<tw_Contact>()
                                                               where c.ContactID == x.CheckedOutByParentID
                                                               select c.FirstName + " " + c.LastName).FirstOrDefault()) },
                        { "ExtendedCareSignupConfigTitle" , x => x.tw_ExtendedCareSessionSignupConfig.Title },
                        { "OccuranceTitle" , x => x.tw_Occurrence.Title },
                        { "OccuranceDate" , x => x.tw_Occurrence.BeginDateTime.Date }
                    };

                }

	        #endregion GetFull

	        #region CheckIn
            /// <summary>
            /// Check-in that chooses the time from the configuration: when
            /// AutoCheckInAtOccurrenceBeginTime is set, the occurrence's begin time is stored,
            /// otherwise the current UTC time. For example, with the flag on, an occurrence
            /// beginning at 15:00 UTC checked in at 15:20 records 15:00. The status becomes
            /// CHECKED_IN and the record is saved.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CheckIn(Guid ExtendedCareSignupID,Guid ExtendedCareSessionSignupConfigID,Guid OccurrenceID)
            {

                // Read-committed transaction scope shared by the load, the rules and the save.
                // Disposing a TransactionScope without Complete rolls back, so every early return
                // and every failed Update leaves nothing committed.
                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    // Attendance types that CanCheckIn rejects end the method before anything is
                    // changed, with only the message set on the returned collection.
                    if(!ExtendedCareAttendanceTypePicklist.CanCheckIn(signup.AttendanceType))
                    { results.Message = "Participant does not have a valid signup type for mass check-in";  return results; }

                    var config = ExtendedCareSessionSignupConfig.App.GetWithMeta(ExtendedCareSessionSignupConfigID);
                    var occurrence = Occurrence.App.Get(OccurrenceID);

                    if (config.AutoCheckInAtOccurrenceBeginTime)
                        signup.CheckInDateTime = occurrence.BeginDateTime;
                    else
                        signup.CheckInDateTime = DateTime.UtcNow;

                    signup.AttendanceType = "CHECKED_IN";

                    // Update's result replaces the starting collection, so the method's outcome is
                    // exactly the outcome of the save.
                    results = Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion CheckIn

	        #region CheckInNow
            /// <summary>
            /// Check-in that always stores the current UTC time, whatever the configuration says. A
            /// rejected attendance type is reported as a result entry whose text includes the
            /// current type, such as NO_SHOW.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CheckInNow(Guid ExtendedCareSignupID,Guid ExtendedCareSessionSignupConfigID,Guid OccurrenceID)
            {

                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    if (!ExtendedCareAttendanceTypePicklist.CanCheckIn(signup.AttendanceType))
                    { results.AddResult("", string.Format("Participant does not have a valid signup type ({0}) for mass check-in", signup.AttendanceType));  return results; }


                    var config = ExtendedCareSessionSignupConfig.App.GetWithMeta(ExtendedCareSessionSignupConfigID);
                    var occurrence = Occurrence.App.Get(OccurrenceID);

                    signup.CheckInDateTime = DateTime.UtcNow;

                    signup.AttendanceType = "CHECKED_IN";

                    results = Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion CheckInNow

	        #region CheckInAtOccurrenceBegin
            /// <summary>
            /// Check-in that always stores the occurrence's BeginDateTime, so the recorded time can
            /// be earlier or later than the moment of the call.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CheckInAtOccurrenceBegin(Guid ExtendedCareSignupID,Guid ExtendedCareSessionSignupConfigID,Guid OccurrenceID)
            {

                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    if (!ExtendedCareAttendanceTypePicklist.CanCheckIn(signup.AttendanceType))
                    { results.AddResult("", string.Format("Participant does not have a valid signup type ({0}) for mass check-in", signup.AttendanceType)); return results; }

                    var config = ExtendedCareSessionSignupConfig.App.GetWithMeta(ExtendedCareSessionSignupConfigID);
                    var occurrence = Occurrence.App.Get(OccurrenceID);

                    signup.CheckInDateTime = occurrence.BeginDateTime;

                    signup.AttendanceType = "CHECKED_IN";

                    results = Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion CheckInAtOccurrenceBegin

	        #region CheckOutAtOccurrenceEnd
            /// <summary>
            /// Mass check-out: allowed only for attendance types that CanCheckOut accepts; it
            /// stores the occurrence's EndDateTime as the check-out time and sets CHECKED_OUT. Only
            /// the signup and the occurrence are loaded.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CheckOutAtOccurrenceEnd(Guid ExtendedCareSignupID,Guid ExtendedCareSessionSignupConfigID,Guid OccurrenceID)
            {

                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    if (!ExtendedCareAttendanceTypePicklist.CanCheckOut(signup.AttendanceType))
                    { results.AddResult("", string.Format("Participant does not have a valid signup type ({0}) for mass check-out", signup.AttendanceType)); return results; }

                    var occurrence = Occurrence.App.Get(OccurrenceID);

                    signup.CheckOutDateTime = occurrence.EndDateTime;

                    signup.AttendanceType = "CHECKED_OUT";

                    results = Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion CheckOutAtOccurrenceEnd

	        #region CheckOut
            /// <summary>
            /// Individual check-out with the person who collected the participant and an explicit
            /// time. The status becomes CHECKED_OUT and the record is saved inside the transaction.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CheckOut(Guid ExtendedCareSignupID,Guid ExtendedCareSessionSignupConfigID,Guid OccurrenceID, Guid? CheckedOutByParentID, string CheckedOutByName, DateTime CheckOutDateTime)
            {
                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = new ValidationResultCollection();

                    // The check rejects only the case where both are null. An empty name with no
                    // parent ID passes, and since the empty name is not stored below, the record
                    // keeps any earlier pickup details.
                    if (CheckedOutByParentID == null && CheckedOutByName == null)
                    {
                        results.AddResult(ValidationResult.Exception("Please provide a checked out by name"));
                        return results;
                    }

                    var signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    // Parent ID and name are set independently, so both can be stored; when both
                    // are present, ActualCheckedOutName shows the name.
                    if (CheckedOutByParentID != null)
                    {
                        signup.CheckedOutByParentID = CheckedOutByParentID.Value;
                    }

                    if (!string.IsNullOrEmpty(CheckedOutByName))
                    {
                        signup.CheckedOutByName = CheckedOutByName;
                    }

                    var config = ExtendedCareSessionSignupConfig.App.GetFull(ExtendedCareSessionSignupConfigID);
                    var occurrence = Occurrence.App.Get(OccurrenceID);

                    // The caller's time is stored as given, with no timezone conversion, and this
                    // method applies no CanCheckOut test on the current attendance type.
                    signup.CheckOutDateTime = CheckOutDateTime;

                    signup.AttendanceType = "CHECKED_OUT";

                    results = Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion CheckOut

	        #region SearchOnSession
            /// <summary>
            /// Returns a new, unsaved Full signup built from App.New(); a null session ID is
            /// accepted and yields the same blank record.
            /// </summary>
            public static ExtendedCareSignup.Full SearchOnSession(Guid? ExtendedCareSessionID)
            {
                ExtendedCareSignup.Full full_result = new ExtendedCareSignup.Full(ExtendedCareSignup.App.New());

                int system_class_id = new ExtendedCareSignup().GetSystemClassId();

                if (ExtendedCareSessionID != null)
                {
                    var OccurrenceResults = Occurrence.App.GetByParentID(ExtendedCareSessionID.Value, null);
                }

                return full_result;
            }
	        #endregion SearchOnSession

	        #region SearchOnSessionForAdmin
            /// <summary>
            /// Same blank record as SearchOnSession, with the session ID filled in when one is
            /// given so it starts out bound to that session.
            /// </summary>
            public static ExtendedCareSignup.Full SearchOnSessionForAdmin(Guid? ExtendedCareSessionID)
            {
                ExtendedCareSignup.Full full_result = SearchOnSession(ExtendedCareSessionID);

                if (ExtendedCareSessionID.HasValue)
                {
                    full_result.ExtendedCareSessionID = ExtendedCareSessionID.Value;
                }

                return full_result;
            }
	        #endregion SearchOnSessionForAdmin

	        #region GetSignedUpBetweenDates
            /// <summary>
            /// Returns the participant's SIGNED_UP signups whose occurrence lies wholly inside the
            /// window: it must begin at or after the start and end strictly before the end. With a
            /// window from the 1st 00:00 to the 8th 00:00, an occurrence on the 7th ending at 18:00
            /// is included, while one running from the 7th 22:00 to the 8th 01:00 is not.
            /// </summary>
            public static List<ExtendedCareSignup.Full> GetSignedUpBetweenDates(Guid ExtendedCareParticipantID, string BeginDateString, string EndDateString)
            {
                using (var context = ExtendedCareSignup.NewDataContext)
                {
                    // Both date strings are required; an empty or null one throws before any query
                    // is run. The strings are parsed, then converted from the client timezone so
                    // they compare with stored times.
                    if (string.IsNullOrEmpty(BeginDateString) || string.IsNullOrEmpty(EndDateString))
                        throw new Exception("Begin and End Dates are required");

                    var BeginDate = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateString.ToDateTime());
                    var EndDate = ClientSettingsHelper.NormalizeFromClientTimezone(EndDateString.ToDateTime());
                    var query = search_query(context, null);
                    var results = from s in query
                                join o in context.tw_Occurrences
                                        on s.OccurrenceID equals o.OccurrenceID
                                where s.ExtendedCareParticipantID == ExtendedCareParticipantID &&
                                    s.AttendanceType == "SIGNED_UP" &&
                                    o.BeginDateTime >= BeginDate && o.EndDateTime < EndDate
                                select s;

                   return results.ToList();
                }
            }
	        #endregion GetSignedUpBetweenDates

	        #region GetAvailableBetweenDates
            /// <summary>
            /// Same window rule as GetSignedUpBetweenDates, with no attendance type filter, so
            /// every signup of the participant in the window is returned, including opted-out and
            /// waitlisted ones.
            /// </summary>
            public static List<ExtendedCareSignup.Full> GetAvailableBetweenDates(Guid ExtendedCareParticipantID, string BeginDateString, string EndDateString)
            {
                using (var context = ExtendedCareSignup.NewDataContext)
                {
                    if (string.IsNullOrEmpty(BeginDateString) || string.IsNullOrEmpty(EndDateString))
                        throw new Exception("Begin and End Dates are required");

                    var BeginDate = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateString.ToDateTime());
                    var EndDate = ClientSettingsHelper.NormalizeFromClientTimezone(EndDateString.ToDateTime());
                    var query = search_query(context, null);
                    var results = from s in query
                                join o in context.tw_Occurrences
                                        on s.OccurrenceID equals o.OccurrenceID
                                where s.ExtendedCareParticipantID == ExtendedCareParticipantID &&
                                    o.BeginDateTime >= BeginDate && o.EndDateTime < EndDate
                                select s;

                   return results.ToList();
                }
            }
	        #endregion GetAvailableBetweenDates

	        #region GetOptedOutBetweenDates
            /// <summary>
            /// Same window rule as GetSignedUpBetweenDates, keeping only OPT_OUT signups.
            /// </summary>
            public static List<ExtendedCareSignup.Full> GetOptedOutBetweenDates(Guid ExtendedCareParticipantID, string BeginDateString, string EndDateString)
            {
                using (var context = ExtendedCareSignup.NewDataContext)
                {
                    if (string.IsNullOrEmpty(BeginDateString) || string.IsNullOrEmpty(EndDateString))
                        throw new Exception("Begin and End Dates are required");

                    var BeginDate = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateString.ToDateTime());
                    var EndDate = ClientSettingsHelper.NormalizeFromClientTimezone(EndDateString.ToDateTime());
                    var query = search_query(context, null);
                    var results = from s in query
                                join o in context.tw_Occurrences
                                        on s.OccurrenceID equals o.OccurrenceID
                                where s.ExtendedCareParticipantID == ExtendedCareParticipantID &&
                                    s.AttendanceType == "OPT_OUT" &&
                                    o.BeginDateTime >= BeginDate && o.EndDateTime < EndDate
                                select s;

                   return results.ToList();
                }
            }
	        #endregion GetOptedOutBetweenDates

	        #region GetSignupsForSessionAndOccurrence
            /// <summary>
            /// All signups for one session and occurrence, whatever their attendance type, loaded
            /// as a list inside the method's own context.
            /// </summary>
            public static List<ExtendedCareSignup.Full> GetSignupsForSessionAndOccurrence(Guid ExtendedCareSessionID, Guid OccurrenceID)
            {
                using (var context = ExtendedCareSignup.NewDataContext)
                {
                    var results = from s in search_query(context, null)
                                where s.OccurrenceID == OccurrenceID &&
                                        s.ExtendedCareSessionID == ExtendedCareSessionID
                                select s;

                    return results.ToList();
                }
            }

	        #endregion GetSignupsForSessionAndOccurrence

	        #region GetAttendingSignupsForSessionAndOccurrence
            /// <summary>
            /// Filters the loaded list in memory to SIGNED_UP, CHECKED_IN and CHECKED_OUT.
            /// Waitlisted, opted-out, no-show and no-billing signups are not counted as attending.
            /// </summary>
            public static List<ExtendedCareSignup.Full> GetAttendingSignupsForSessionAndOccurrence(Guid ExtendedCareSessionID, Guid OccurrenceID)
            {
                var results = GetSignupsForSessionAndOccurrence(ExtendedCareSessionID, OccurrenceID);

                results = (from s in results
                            where s.AttendanceType == "SIGNED_UP" ||
                                s.AttendanceType == "CHECKED_IN" ||
                                s.AttendanceType == "CHECKED_OUT"
                            select s).ToList();

                return results.ToList();
            }
	        #endregion GetAttendingSignupsForSessionAndOccurrence

	        #region GetOccurrenceSignupSummary
            /// <summary>
            /// Builds a capacity summary for one occurrence. SignupsCount is the attending count:
            /// with capacity 20, 12 signed up, 3 checked in and 4 waitlisted, SignupsCount is 15
            /// and Capacity stays 20.
            /// </summary>
            public static ExtendedCareSessionOccurrenceSignupSummary GetOccurrenceSignupSummary(Guid ExtendedCareSessionID, Guid OccurrenceID)
            {
                var occ = Occurrence.App.Get(OccurrenceID);
                var signups = GetAttendingSignupsForSessionAndOccurrence(ExtendedCareSessionID, OccurrenceID);
                var summary = new ExtendedCareSessionOccurrenceSignupSummary()
                {
                    ExtendedCareSessionID = ExtendedCareSessionID,
                    OccurrenceID = OccurrenceID,
                    Capacity = occ.Capacity,
                    SignupsCount = signups.Count,
                    BeginDateTime = occ.BeginDateTime,
                    EndDateTime = occ.EndDateTime
                };


                return summary;
            }
	        #endregion GetOccurrenceSignupSummary

	        #region GetSignupOccurrencesForSessionForCalendars
            /// <summary>
            /// Builds one calendar item per active occurrence of the given sessions that overlaps
            /// the date range. The title is the session title and the description counts the
            /// signups accepted by CountTowardsSignedUpOnCalendar; opening an item passes the
            /// session and occurrence IDs to the signup view.
            /// </summary>
            public static System.Collections.Generic.List<CalendarItem> GetSignupOccurrencesForSessionForCalendars(List<Guid> ExtendedCareSessionIDs, String BeginDateClientTime, String EndDate)
            {
                using (var context = NewDataContext)
                {
                    DateTime begin = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateClientTime.ToDateTime());
                    DateTime end = ClientSettingsHelper.NormalizeFromClientTimezone(EndDate.ToDateTime());

                    var signupsquery = search_query(context, null);

                    // Overlap test: an occurrence is kept if it begins on or before the range end
                    // and ends on or after the range start. A range of the 1st to the 7th
                    // therefore keeps an occurrence running from the 7th 18:00 to the 8th 09:00.
                    var results = from o in context.tw_Occurrences
                                  join s in context.tw_ExtendedCareSessions
                                        on o.ParentID equals s.ExtendedCareSessionID
                                  where ExtendedCareSessionIDs.Contains(s.ExtendedCareSessionID) &&
                                        o.BeginDateTime <= end &&
                                        o.EndDateTime >= begin &&
                                        o.Active == true
                                  orderby o.BeginDateTime

                                  select new { Occurrence = o, Session = s };


                    // Runs after the occurrence list is loaded. Each item's Signups list runs its
                    // own signup query when the sequence is materialized below, so there is one
                    // signup query per occurrence.
                    var calendarItems = from s in results.ToList()
                                        select new
                                        {
                                            Occurrence = s.Occurrence,
                                            SessionID = s.Session.ExtendedCareSessionID,
                                            SessionTitle = s.Session.Title,
                                            Signups = (from x in signupsquery
                                                       where x.OccurrenceID == s.Occurrence.OccurrenceID
                                                       select x).ToList()
                                        };



                    var doubles = calendarItems.ToList();



                    List<CalendarItem> all_items = new List<CalendarItem>();

                    foreach (var calendarItem in doubles)
                    {
                        // The session and occurrence IDs go to the signup view, which is opened
                        // with the GridForOccurrenceView state command.
                        Galsanex.Common.Lib.ParameterDictionary param = new Galsanex.Common.Lib.ParameterDictionary();
                        param["ExtendedCareSessionID"] = calendarItem.SessionID;
                        param["OccurrenceID"] = calendarItem.Occurrence.OccurrenceID;

                        CalendarItem item = new CalendarItem()
                        {
                            CalendarID = calendarItem.SessionID.ToString(),
                            StartDate = calendarItem.Occurrence.BeginDateTime,
                            EndDate = calendarItem.Occurrence.EndDateTime,
                            Parameters = param,
                            ViewName = typeof(Views.ExtendedCareSignupView),
                            StateCommand = "GridForOccurrenceView",
                            Title = calendarItem.SessionTitle,
                            Description = string.Format("Number of Partcipants: {0}",
                                            calendarItem.Signups.Where(x => ExtendedCareAttendanceTypePicklist.CountTowardsSignedUpOnCalendar(x.AttendanceType)).Count())
                        };



                        all_items.Add(item);
                    }

                    return all_items;
                }
            }

	        #endregion GetSignupOccurrencesForSessionForCalendars

	        #region GetSignupOccurrencesForParticipantSessionsForCalendars
            /// <summary>
            /// Builds one calendar item per signup of the participant in the given sessions whose
            /// active occurrence overlaps the range, using the same overlap test as the session
            /// calendar. Each item opens that signup for editing, and its title and description
            /// come from the signup's attendance type.
            /// </summary>
            public static System.Collections.Generic.List<CalendarItem> GetSignupOccurrencesForParticipantSessionsForCalendars(Guid ExtendedCareParticipantID, List<Guid> ExtendedCareSessionIDs, String BeginDateClientTime, String EndDate)
            {
                using (var context = NewDataContext)
                {
                    DateTime begin = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateClientTime.ToDateTime());
                    DateTime end = ClientSettingsHelper.NormalizeFromClientTimezone(EndDate.ToDateTime());

                    // The session filter applies to the signup's session ID, not the occurrence's
                    // parent, so only sessions the participant actually signed up for appear.
                    var results = from o in context.tw_Occurrences
                                  join g in search_query(context, null) on o.OccurrenceID equals g.OccurrenceID
                                  where ExtendedCareSessionIDs.Contains(g.ExtendedCareSessionID) &&
                                        g.ExtendedCareParticipantID == ExtendedCareParticipantID &&
                                        o.BeginDateTime <= end &&
                                        o.EndDateTime >= begin &&
                                        o.Active == true
                                  orderby o.BeginDateTime

                                  select new { Occurrence = o,  Signup = g };

                    var doubles = results.ToList();

                    List<CalendarItem> all_items = new List<CalendarItem>();

                    foreach (var calendarItem in doubles)
                    {
                        Galsanex.Common.Lib.ParameterDictionary param = new Galsanex.Common.Lib.ParameterDictionary();
                        param["ExtendedCareSignupID"] = calendarItem.Signup.ExtendedCareSignupID;

                        CalendarItem item = new CalendarItem()
                        {
                            CalendarID = calendarItem.Signup.ExtendedCareSessionID.ToString(),
                            StartDate = calendarItem.Occurrence.BeginDateTime,
                            EndDate = calendarItem.Occurrence.EndDateTime,
                            Parameters = param,
                            ViewName = typeof(Views.ExtendedCareSignupView),
                            StateCommand = "EDITFOREXTENDEDCAREPARTICIPANT"
                        };

                        // Exact string matches choose the title. Any type not listed, including an
                        // empty string, gets the title "Signup" with no description.
                        if (calendarItem.Signup.AttendanceType == "OPT_OUT")
                        {
                            item.Title = "Opted Out";
                            if (calendarItem.Signup.OptOutDateTime != null)
                            {
                                DateTime OptoutClientTime = ClientSettingsHelper.NormalizeToClientTimezone(calendarItem.Signup.OptOutDateTime.Value);
                                item.Description = string.Format("Opted out on {0:d}", OptoutClientTime);
                            }
                        }
                        else if (calendarItem.Signup.AttendanceType == "SIGNED_UP")
                        {
                            item.Title = "Signed Up";
                        }
                        else if (calendarItem.Signup.AttendanceType == "CHECKED_IN")
                        {
                            item.Title = "In Progress";
                            if (calendarItem.Signup.CheckInDateTime != null)
                            {
                                DateTime checkInClientTime = ClientSettingsHelper.NormalizeToClientTimezone(calendarItem.Signup.CheckInDateTime.Value);

                                item.Description = string.Format("Checked in {0:g}", checkInClientTime);
                            }
                        }
                        else if (calendarItem.Signup.AttendanceType == "CHECKED_OUT")
                        {
                            item.Title = "Complete";
                            // Completed signups get a description only when both times are
                            // present. For example, with a check-in at 15:05 and a check-out at
                            // 17:40 client time and no resolvable name, the text reads "Checked
                            // in" with the short date "@ 3:05 PM and out @ 5:40 PM by *Unknown*"
                            // under a US culture.
                            if (calendarItem.Signup.CheckInDateTime != null && calendarItem.Signup.CheckOutDateTime != null)
                            {
                                DateTime checkInClientTime = ClientSettingsHelper.NormalizeToClientTimezone(calendarItem.Signup.CheckInDateTime.Value);

                                DateTime checkOutClientTime = ClientSettingsHelper.NormalizeToClientTimezone(calendarItem.Signup.CheckOutDateTime.Value);
                                string by = calendarItem.Signup.ActualCheckedOutName;
                                if (string.IsNullOrEmpty(by))
                                    by = "*Unknown*";

                                item.Description = string.Format("Checked in {0:d} @ {0:t} and out @ {1:t} by {2}", checkInClientTime, checkOutClientTime, by);
                            }
                        }
                        else if (calendarItem.Signup.AttendanceType == "NO_SHOW")
                        {
                            item.Title = "No Show";
                        }
                        else if (calendarItem.Signup.AttendanceType == "WAITLIST")
                        {
                            item.Title = "Waitlisted";
                        }
                        else if (calendarItem.Signup.AttendanceType == "NO_BILLING")
                        {
                            item.Title = "No Billing";
                        }
                        else
                        {
                            item.Title = "Signup";
                        }

                        all_items.Add(item);
                    }

                    return all_items;
                }
            }

	        #endregion GetSignupOccurrencesForParticipantSessionsForCalendars

	        #region Get
            /// <summary>
            /// Finds the signup for one participant, session and occurrence, or null when there is
            /// none; when several match, the first row returned by the query is used.
            /// OptInViaOccurrence relies on the null to decide whether to create a signup.
            /// </summary>
            public static ExtendedCareSignup Get(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID, Guid OccurrenceID)
            {
                using (var context = ExtendedCareSignup.NewDataContext)
                {
                    ExtendedCareSignup ret = search_query(context, null)
                        .Where(x => x.OccurrenceID == OccurrenceID)
                        .Where(x => x.ExtendedCareParticipantID == ExtendedCareParticipantID)
                        .Where(x => x.ExtendedCareSessionID == ExtendedCareSessionID)
                        .FirstOrDefault();
                   return ret;
                }
            }

	        #endregion Get

	        #region OptOut
            /// <summary>
            /// Opt-out applies to any current attendance type: it sets OPT_OUT, stamps
            /// OptOutDateTime with the UTC time and saves. Opt-out alerts are sent only after a
            /// successful save, and before the transaction is completed.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection OptOut(Guid ExtendedCareSignupID)
            {
                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);

                    signup.AttendanceType = "OPT_OUT";
                    signup.OptOutDateTime = DateTime.UtcNow;

                    results += ExtendedCareSignup.App.Update(signup);

                    if (results.WasSuccessful)
                    {
                        // send alerts
                        ExtendedCareOptOutAlert.SendAlerts(ExtendedCareSignupID);
                        transaction.Complete();
                    }

                    return results;
                }
            }
	        #endregion OptOut

	        #region OptIn
            /// <summary>
            /// Opt-in for an existing signup: it checks the configuration's cutoff, chooses
            /// SIGNED_UP or WAITLIST from current capacity, clears OptOutDateTime and saves.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection OptIn(Guid ExtendedCareSignupID)
            {
                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareSignupID);
                    ExtendedCareSessionSignupConfig.Full sessionconfig = ExtendedCareSessionSignupConfig.App.GetWithMeta(signup.ExtendedCareSessionSignupConfigID);
                    Occurrence occurrence = Occurrence.App.Get(signup.OccurrenceID);

                    // check cutoff time
                    if (occurrence.BeginDateTime.AddMinutes((sessionconfig.SignupCutOffMinutes * -1)) < DateTime.UtcNow)
                    {
                        // Reached when the begin time minus SignupCutOffMinutes has passed; with a
                        // 15:00 begin and a 60-minute cutoff, a call at 14:10 is past the 14:00
                        // deadline. Execution continues to the capacity check and the save, and
                        // this entry stays in the returned collection.
                        results.AddResult("Cuttoff", "It is too close to the start of the occurrence to opt in.");
                    }

                    // determine if we need to waitlist or signup
                    int existing_capacity = Occurrence.App.CurrentExtendedCareCapacity(occurrence.OccurrenceID);
                    // A capacity of zero or less means no limit: capacity 0 with 40 in use gives
                    // SIGNED_UP. With capacity 10, 10 in use gives WAITLIST and 9 gives SIGNED_UP.
                    if (existing_capacity >= occurrence.Capacity && occurrence.Capacity > 0)
                    {
                        // waitlist
                        signup.AttendanceType = "WAITLIST";
                    }
                    else
                    {
                        // signedup
                        signup.AttendanceType = "SIGNED_UP";
                    }

                    signup.OptOutDateTime = null;

                    results += ExtendedCareSignup.App.Update(signup);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
                }
            }
	        #endregion OptIn

	        #region OptInViaOccurrence
            /// <summary>
            /// Opt-in from the occurrence view by participant, session and occurrence. When no
            /// signup exists, it builds one from the session's Single Occurrence configuration with
            /// the lowest Order, provided that configuration allows end-user signup. It then
            /// applies the same cutoff and capacity rules as OptIn, saves, and sends drop-in
            /// alerts.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection OptInViaOccurrence(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID, Guid OccurrenceID)
            {
                using (TransactionScope transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    ExtendedCareSignup signup = ExtendedCareSignup.App.Get(ExtendedCareParticipantID, ExtendedCareSessionID, OccurrenceID);

                    // Configurations are filtered by SignupModelCode "Single Occurrence" and
                    // ordered by Order ascending, so with two such configurations of Order 2 and
                    // 5, the one with Order 2 is used.
                    if(signup == null)
                    {
                        // This is a possibility if using occurrence view and signup window is open to allow signups via the occurrence.  We might have to fudge
                        // a bit here because they need to make a choice on signup config to make this work properly.
                        var configs = ExtendedCareSessionSignupConfig.App.GetByExtendedCareSessionID(ExtendedCareSessionID, null);

                        // Only take single occurrence signup type for this opt in
                        var single_occ_configs = configs.Where(x => x.SignupModelCode == "Single Occurrence");

                        // Within the session signup configurations, grab the ones with lower order
                        var best_sessionconfig = single_occ_configs.OrderBy(x => x.Order).FirstOrDefault();

                        if(best_sessionconfig == null)
                        {
                            results.AddResult("", "No Single Occurrence Signup Configuration Available for this Session, please use Quick Signups");
                            return results;
                        }

                        var sessionconfig = ExtendedCareSessionSignupConfig.App.GetWithMeta(best_sessionconfig.ExtendedCareSessionSignupConfigID);

                        // AllowEndUserSignup is read from the GetWithMeta copy of the chosen
                        // configuration, and a configuration without it stops the method before
                        // any record is created.
                        if(!sessionconfig.AllowEndUserSignup)
                        {
                            results.AddResult("", "Portal Signups are not permited with this signup configuration");
                            return results;
                        }


                        // The new record stays unsaved until the Update below, and its
                        // AttendanceType is set by the capacity check that follows.
                        signup = NewWithExtendedCareParticipantID(ExtendedCareParticipantID);
                        signup.ExtendedCareSessionID = ExtendedCareSessionID;
                        signup.OccurrenceID = OccurrenceID;
                        signup.ExtendedCareSessionSignupConfigID = best_sessionconfig.ExtendedCareSessionSignupConfigID;

                    }

                    // The configuration is loaded again through the signup, so existing and newly
                    // built signups go through the same cutoff rule.
                    ExtendedCareSessionSignupConfig.Full sessionconfig2 = ExtendedCareSessionSignupConfig.App.GetWithMeta(signup.ExtendedCareSessionSignupConfigID);
                    Occurrence occurrence = Occurrence.App.Get(signup.OccurrenceID);

                    // check cutoff time
                    if (occurrence.BeginDateTime.AddMinutes((sessionconfig2.SignupCutOffMinutes * -1)) < DateTime.UtcNow)
                    {
                        results.AddResult("Cuttoff", "It is too close to the start of the occurrence to opt in.");
                    }

                    // determine if we need to waitlist or signup
                    int existing_capacity = Occurrence.App.CurrentExtendedCareCapacity(occurrence.OccurrenceID);

                    // Zero current usage always signs up. Otherwise the rule matches OptIn:
                    // capacity 8 with 8 in use gives WAITLIST, and a capacity of 0 or less always
                    // gives SIGNED_UP.
                    if (existing_capacity == 0)
                    {
                        signup.AttendanceType = "SIGNED_UP";
                    }
                    else if (existing_capacity >= occurrence.Capacity && occurrence.Capacity > 0)
                    {
                        // waitlist
                        signup.AttendanceType = "WAITLIST";
                    }
                    else
                    {
                        // signedup
                        signup.AttendanceType = "SIGNED_UP";
                    }

                    signup.OptOutDateTime = null;

                    results += ExtendedCareSignup.App.Update(signup);

                    // Alerts run only after a successful save, and their results are merged, so a
                    // failed alert leaves the transaction uncompleted and the save rolled back.
                    if(results.WasSuccessful)      
                        results += Galsanex.Platform.Application.ExtendedCareDropInAlert.SendAlerts(signup.ExtendedCareSignupID);

                    if (results.WasSuccessful) transaction.Complete();

                    return results;
            }
            }

#endregion OptInViaOccurrence

    #region CreateObjects

            /// <summary>
            /// Run the signups for the portal - this will return a summary of the signups that were created by default.  The difference is that it will always return the occurrence summaries
            /// </summary>
            public static ValidationResultCollection RunSignupsForPortal(Guid ExtendedCareSessionID,
                                                                            Guid ExtendedCareSessionSignupConfigID,
                                                                            Guid ExtendedCareParticipantID,
                                                                            Guid? OccurrenceID,
                                                                            int WaitListOrder,
                                                                            bool GetOccurrencesInstead = false
                                                                            )
            {
                // Portal entry point: the same as RunSignups with DisAllowPastSignup and SendAlert
                // both on.
                return RunSignups(ExtendedCareSessionID,
                                    ExtendedCareSessionSignupConfigID,
                                    ExtendedCareParticipantID,
                                    OccurrenceID,
                                    WaitListOrder,
                                    GetOccurrencesInstead,
                                    true,
                                    true);
            }


            /// <summary>
            /// Creates signups for one participant according to the configuration's
            /// SignupModelCode, all inside one transaction. Single Occurrence creates one signup
            /// for the given occurrence; All Occurrences creates one per occurrence of the
            /// configuration's session; Selected Days creates one per occurrence falling on the
            /// configuration's weekdays. With GetOccurrencesInstead set, nothing is saved and the
            /// would-be occurrences are returned in Data.
            /// </summary>
            public static ValidationResultCollection RunSignups(Guid ExtendedCareSessionID,
                                                                Guid ExtendedCareSessionSignupConfigID, 
                                                                Guid ExtendedCareParticipantID, 
                                                                Guid? OccurrenceID,
                                                                int WaitListOrder,
                                                                bool GetOccurrencesInstead = false,
                                                                bool DisAllowPastSignup = false, 
                                                                bool SendAlert = false)
            {
                using (TransactionScope t = TransactionHelper.NewReadCommitted())
                {
                    int skippedCount = 0;
                    ValidationResultCollection results = new ValidationResultCollection();


                    var extendedCareParticipant = ExtendedCareParticipant.App.Get(ExtendedCareParticipantID);

                    // Only an inactive participant is refused; when the participant lookup returns
                    // null, processing continues.
                    if (extendedCareParticipant != null && extendedCareParticipant.Active == false)
                    {
                        results.AddResult("Active", "Extended Care Participant is Inactive and may not add new signups.");
                        return results;
                    }
                        
                    // The configuration's own session ID is used to find occurrences and the
                    // participant-session join record, while the caller's ExtendedCareSessionID is
                    // what gets stored on each signup.
                    var config = ExtendedCareSessionSignupConfig.App.Get(ExtendedCareSessionSignupConfigID);

                    Guid configSessionID = config.ExtendedCareSessionID;

                    // Each custom field value attached to the configuration is copied into a new
                    // MetaDataValue.
                    var custfields = MetaDataValue.App.GetByParentID(ExtendedCareSessionSignupConfigID, null);

                    List<MetaDataValue> meta = new List<MetaDataValue>();

                    string Notes = string.Empty;
                    if (custfields != null && custfields.Count > 0)
                    {
                        foreach (var cf in custfields)
                        {
                            var mdv = new MetaDataValue();
                            mdv.CopyProperties(cf);
                        meta.Add(mdv);
                        }
                    }



                    var occurrences = new List<Occurrence.Full>();
                    // Each SignupModelCode is matched as an exact string; an unknown code reaches
                    // the final else and adds an error.
                    if (config.SignupModelCode == "Single Occurrence")
                    {
                        if (OccurrenceID != null)
                        {
                            // Every signup on the occurrence is scanned for this participant. A
                            // match only sets the message, so the duplicate call adds no error
                            // result.
                            var existing_signups = ExtendedCareSignup.App.GetByOccurrenceID(OccurrenceID.Value, null);
                            bool signupExists = false;
                            foreach (var s in existing_signups)
                            {
                                if (s != null && s.ExtendedCareParticipantID == ExtendedCareParticipantID)
                                {
                                    signupExists = true;
                                    results.Message = "Already signed up for this occurrence";
                                }
                            }

                            if (!signupExists)
                            {

                                ExtendedCareSignup.Full signup = new ExtendedCareSignup.Full();
                                var occ = Occurrence.App.Get(OccurrenceID.Value);

                                var config_with_cutoff = ExtendedCareSessionSignupConfig.App.GetWithMeta(config.ExtendedCareSessionSignupConfigID);

                                // The cutoff applies here only when DisAllowPastSignup is on,
                                // whereas the other two modes always skip occurrences past their
                                // cutoff. With a 15:00 begin and a 30-minute cutoff, any call
                                // after 14:30 UTC returns this result.
                                if (DisAllowPastSignup && (DateTime.UtcNow > occ.BeginDateTime.AddMinutes(config_with_cutoff.SignupCutOffMinutes * -1)))
                                {
                                    results.AddResult("CutOff", "The time to signup before this occurrence has past, please select a different date.");
                                    return results;
                                }

                                if (DisAllowPastSignup && occ.BeginDateTime.AddMinutes(-1 * config_with_cutoff.SignupCutOffMinutes) < DateTime.UtcNow)
                                {
                                    results.AddResult("Cuttoff", "It is too close to the start of the occurrence to opt in.");
                                    return results;
                                }

                                // determine if we need to waitlist or signup
                                int existing_capacity = Occurrence.App.CurrentExtendedCareCapacity(OccurrenceID.Value);
                                // The same capacity rule as OptIn: capacity 0 or less never
                                // waitlists, and usage at or above a positive capacity waitlists.
                                if (existing_capacity >= occ.Capacity && occ.Capacity > 0)
                                {
                                    // waitlist
                                    signup.AttendanceType = "WAITLIST";
                                }
                                else
                                {
                                    // signedup
                                    signup.AttendanceType = "SIGNED_UP";
                                }

                                signup.OccurrenceID = OccurrenceID.Value;
                                signup.ExtendedCareParticipantID = ExtendedCareParticipantID;
                                signup.ExtendedCareSessionID = ExtendedCareSessionID;
                                signup.ExtendedCareSessionSignupConfigID = ExtendedCareSessionSignupConfigID;
                                signup.ExtendedCareSignupID = Guid.NewGuid();
                                signup.WaitlistOrder = WaitListOrder;
                                signup.ExtendedCareSessionGroupID = null;

                                // In preview mode this branch adds nothing to the occurrences
                                // list, so Data returns an empty list for Single Occurrence.
                                if (!GetOccurrencesInstead)
                                {
                                    QueryModifier queryModifier = new QueryModifier();
                                    queryModifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", configSessionID.ToString()));

                                    var sessionResults = ExtendedCareSession.App.Get(configSessionID); 


                                    // Finds the participant's join record for the configuration's
                                    // session, or builds a new one, then marks it approved and
                                    // saves it together with the signup. The join record must
                                    // exist before signups appear under that session for the
                                    // participant.
                                    var participantToSession = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, queryModifier).FirstOrDefault();

                                    if (participantToSession == null)
                                        participantToSession = new ExtendedCareParticipantJoinExtendedCareSession.Full(ExtendedCareParticipantJoinExtendedCareSession.App.NewWithExtendedCareParticipantID(ExtendedCareParticipantID));

                                    participantToSession.ExtendedCareSessionID = configSessionID;
                                    participantToSession.IsApproved = true;

                                    results += ExtendedCareParticipantJoinExtendedCareSession.App.Update(participantToSession);
                                    results += ExtendedCareSignup.App.Update(signup);


                                    // Drop-in alerts are sent only in this branch, and only when
                                    // SendAlert is on and every save so far succeeded.
                                    if (SendAlert && results.WasSuccessful)
                                        Galsanex.Platform.Application.ExtendedCareDropInAlert.SendAlerts(signup.ExtendedCareSignupID);
                                }
                            }
                        }
                        else
                        {
                            // A Single Occurrence configuration with no occurrence given adds a
                            // validation error and creates nothing.
                            results.Add(new ValidationException("Please Select an Occurrence"));
                        }
                    }
                    else if (config.SignupModelCode == "All Occurrences")
                    {
                        // All Occurrences: every occurrence of the configuration's session is
                        // visited, including ones the participant already has, which are reported
                        // rather than duplicated.
                        var exoccurrences = Occurrence.App.GetByParentID(configSessionID, null);

                        foreach (var occurrence in exoccurrences)
                        {
                            var exqueryModifier = new QueryModifier();
                            exqueryModifier.AddColumnFilter(new ColumnFilter("ExtendedCareParticipantID", "System.Guid", ExtendedCareParticipantID.ToString()));

                            // The participant filter narrows the occurrence's signups to this
                            // participant; the first match means the occurrence is already taken.
                            ExtendedCareSignup.Full exsignup = ExtendedCareSignup.App.GetByOccurrenceID(occurrence.OccurrenceID,exqueryModifier).FirstOrDefault();


                            // Ok - We need to check whether the signup exists due to objects being deleted.  We need to check the existing 
                            // signups to see if there are any duplicates.  In this case we are checking whether the signups for this
                            // occurrence exist for the current participant
                            if (exsignup == null)
                            {
                                var config_with_cutoff = ExtendedCareSessionSignupConfig.App.GetWithMeta(config.ExtendedCareSessionSignupConfigID);

                                // Occurrences past their cutoff are skipped and counted, not
                                // reported as errors. With a 60-minute cutoff, an occurrence
                                // beginning at 09:00 is skipped for any call after 08:00 UTC.
                                if (DateTime.UtcNow > occurrence.BeginDateTime.AddMinutes(config_with_cutoff.SignupCutOffMinutes * -1))
                                {
                                    skippedCount++;
                                    continue;
                                }

                                ExtendedCareSignup.Full signup = new ExtendedCareSignup.Full();
                                // determine if we need to waitlist or signup
                                int existing_capacity = Occurrence.App.CurrentExtendedCareCapacity(occurrence.OccurrenceID);
                                if (existing_capacity >= occurrence.Capacity && occurrence.Capacity > 0)
                                {
                                    // waitlist
                                    signup.AttendanceType = "WAITLIST";
                                }
                                else
                                {
                                    // signedup
                                    signup.AttendanceType = "SIGNED_UP";
                                }

                                signup.OccurrenceID = occurrence.OccurrenceID;
                                signup.ExtendedCareParticipantID = ExtendedCareParticipantID;
                                signup.ExtendedCareSessionID = ExtendedCareSessionID;
                                signup.ExtendedCareSessionSignupConfigID = ExtendedCareSessionSignupConfigID;
                                signup.ExtendedCareSignupID = Guid.NewGuid();
                                signup.WaitlistOrder = WaitListOrder;
                                signup.ExtendedCareSessionGroupID = null;

                                if (!GetOccurrencesInstead)
                                {
                                    QueryModifier queryModifier = new QueryModifier();
                                    queryModifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", configSessionID.ToString()));
                                    var sessionResults = ExtendedCareSession.App.Get(configSessionID); 

                                    var participantToSession = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, queryModifier).FirstOrDefault();

                                    if (participantToSession == null)
                                        participantToSession = new ExtendedCareParticipantJoinExtendedCareSession.Full(ExtendedCareParticipantJoinExtendedCareSession.App.NewWithExtendedCareParticipantID(ExtendedCareParticipantID));

                                    participantToSession.ExtendedCareSessionID = configSessionID;
                                    participantToSession.IsApproved = true;

                                    // The join record is saved again for every created signup;
                                    // each pass finds the record saved on the previous pass
                                    // through the session filter.
                                    results += ExtendedCareParticipantJoinExtendedCareSession.App.Update(participantToSession);
                                    results += ExtendedCareSignup.App.Update(signup);
                                }
                                else
                                {
                                    // In preview mode the occurrence itself carries the outcome:
                                    // Status "Waitlisted" for a waitlisted signup, otherwise
                                    // empty.
                                    occurrence.Status = signup.AttendanceType == "WAITLIST" ? "Waitlisted" : "";
                                    occurrences.Add(occurrence);
                                }
                            }
                            else
                            {
                                // An existing signup only sets the message and the loop goes on,
                                // so later occurrences can still be created.
                                results.Message = "Participant already signed up for an occurrence in this signup configuration";
                            }
                        } // Add Signup to Each Occurrence
                    } // All Occurrences
                    else if (config.SignupModelCode == "Selected Days")
                    {
                        // Selected Days: the configuration's ByDay JSON lists the weekdays. An
                        // empty ByDay creates nothing and returns success.
                        var config_with_cutoff = ExtendedCareSessionSignupConfig.App.GetWithMeta(ExtendedCareSessionSignupConfigID);
                        if (!string.IsNullOrEmpty(config_with_cutoff.ByDay))
                        {
                            // ByDay is expected to be a JSON object whose keys are "0" to "6"; its
                            // values are ignored. A key outside that range throws a
                            // KeyNotFoundException from the dictionary lookup.
                            var strdaysofweek = JsonSerializer.Deserialize(config_with_cutoff.ByDay) as Dictionary<string, object>;

                            var daysofweek = new List<DayOfWeek>();
                            foreach (var d in strdaysofweek.Keys)
                            {
                                daysofweek.Add(_days_of_week[d]);


                            }

                            var scpedOccurrences = Occurrence.App.GetByParentID(configSessionID, null);

                            foreach (var occurrence in scpedOccurrences)
                            {
                                // The weekday is taken in client time, not UTC. An occurrence
                                // stored at Tuesday 02:00 UTC is still Monday evening for a client
                                // five hours behind, so it matches Monday.
                                var localizedOccurrenceBeginDateTime = ClientSettingsHelper.NormalizeToClientTimezone(occurrence.BeginDateTime);
                                if (daysofweek.Contains(localizedOccurrenceBeginDateTime.DayOfWeek))
                                {
                                    var scpedQueryModifier = new QueryModifier();
                                    scpedQueryModifier.AddColumnFilter(new ColumnFilter("ExtendedCareParticipantID", "System.Guid", ExtendedCareParticipantID.ToString()));


                                    ExtendedCareSignup.Full existingsignup = ExtendedCareSignup.App.GetByOccurrenceID(occurrence.OccurrenceID, scpedQueryModifier).FirstOrDefault();

                                    if (existingsignup == null)
                                    {
                                        // Same skip rule as All Occurrences, counted in
                                        // skippedCount.
                                        if (DateTime.UtcNow > occurrence.BeginDateTime.AddMinutes(config_with_cutoff.SignupCutOffMinutes * -1))
                                        {
                                            skippedCount++;
                                            continue;
                                        }

                                        ExtendedCareSignup.Full signup = new ExtendedCareSignup.Full();
                                        // determine if we need to waitlist or signup
                                        int existing_capacity = Occurrence.App.CurrentExtendedCareCapacity(occurrence.OccurrenceID);
                                        if (existing_capacity >= occurrence.Capacity && occurrence.Capacity > 0)
                                        {
                                            // waitlist
                                            signup.AttendanceType = "WAITLIST";
                                        }
                                        else
                                        {
                                            // signedup
                                            signup.AttendanceType = "SIGNED_UP";
                                        }

                                        signup.OccurrenceID = occurrence.OccurrenceID;
                                        signup.ExtendedCareParticipantID = ExtendedCareParticipantID;
                                        signup.ExtendedCareSessionID = ExtendedCareSessionID;
                                        signup.ExtendedCareSessionSignupConfigID = ExtendedCareSessionSignupConfigID;
                                        signup.ExtendedCareSignupID = Guid.NewGuid();
                                        signup.WaitlistOrder = WaitListOrder;
                                        signup.ExtendedCareSessionGroupID = null;

                                        if (!GetOccurrencesInstead)
                                        {
                                            QueryModifier queryModifier = new QueryModifier();
                                            queryModifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", configSessionID.ToString()));
                                            var sessionResults = ExtendedCareSession.App.Get(configSessionID); 

                                            var participantToSession = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, queryModifier).FirstOrDefault();

                                            if (participantToSession == null)
                                                participantToSession = new ExtendedCareParticipantJoinExtendedCareSession.Full(ExtendedCareParticipantJoinExtendedCareSession.App.NewWithExtendedCareParticipantID(ExtendedCareParticipantID));

                                            participantToSession.ExtendedCareSessionID = configSessionID;
                                            participantToSession.IsApproved = true;

                                            results += ExtendedCareParticipantJoinExtendedCareSession.App.Update(participantToSession);

                                            results += ExtendedCareSignup.App.Update(signup);
                                        }
                                        else
                                        {
                                            occurrence.Status = signup.AttendanceType == "WAITLIST" ? "Waitlisted" : "";
                                            occurrences.Add(occurrence);
                                        }
                                    }
                                    else
                                    {
                                        results.Message = "Participant already signed up for an occurrence in this signup configuration";
                                    }
                                }
                            } // Scheduled Occurrences
                        } // ByDay Not Null
                    } // Selected Days
                    else
                    {
                        // Unknown codes add an exception result, which stops the transaction from
                        // completing.
                        results.Add(new Exception("Invalid Signup Configuration Code: " + config.SignupModelCode));
                    }


                    // On success, skipped occurrences are noted after any earlier message. With
                    // "Participant already signed up..." already set and 2 skipped, the message
                    // becomes that text followed by "<br/>Skipped 2 signups because already signed
                    // up or in the past."
                    if (results.WasSuccessful)
                    {
                        if(skippedCount > 0)
                        {
                            var message = !string.IsNullOrEmpty(results.Message) ? "<br/>" : "";
                            message = string.Format("{0}Skipped {1} signups because already signed up or in the past.", message, skippedCount);
                            results.Message = results.Message + message;
                        }


                        // Preview runs never complete the transaction, so nothing written inside
                        // the scope survives a preview.
                        if(!GetOccurrencesInstead)
                            t.Complete();
                    }

                    // Preview clears any message and returns the collected occurrences in Data.
                    if (GetOccurrencesInstead)
                    {
                        results.Message = "";
                        results.Data = occurrences;
                    }

                    return results;
                }
            }

        

        #endregion CreateObjects


            /// <summary>
            /// Returns the full session for a session ID string, or null for null or empty input. A
            /// non-empty string that is not a valid Guid makes the Guid constructor throw a
            /// FormatException.
            /// </summary>
            public static ExtendedCareSession.Full GetFullSessionForSignup(string ExtendedCareSessionID)
            {

                if (!string.IsNullOrEmpty(ExtendedCareSessionID))
                {
                    var extendedCareSession = ExtendedCareSession.App.GetFull(new Guid(ExtendedCareSessionID));
                    return extendedCareSession;
                }
                else
                    return null;
            }




            /// <summary>
            /// Maps the ByDay keys used by Selected Days to weekdays, "0" being Sunday up to "6"
            /// Saturday, the same numbering as the DayOfWeek enum.
            /// </summary>
            static readonly Dictionary<string, DayOfWeek> _days_of_week = new Dictionary<string, DayOfWeek>{
                { "0", DayOfWeek.Sunday },
                { "1", DayOfWeek.Monday },
                { "2", DayOfWeek.Tuesday },
                { "3", DayOfWeek.Wednesday },
                { "4", DayOfWeek.Thursday  },
                { "5", DayOfWeek.Friday  },
                { "6", DayOfWeek.Saturday  }
            };



        }
        #endregion Applicationclass App

        /// <summary>
        /// Holder for system filters on this type; it has no members beyond its constructor.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

            #region CascadingDelete class
        /// <summary>
        /// Pre-delete hook named by the attribute on the entity. Any object that is not an
        /// ExtendedCareSignup returns success untouched.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                ExtendedCareSignup to_delete_objectoftype = to_delete as ExtendedCareSignup;
                if (to_delete_objectoftype == null)
                    return results;


                // The confirmation warning is added only when DeleteConfirmationMessage is
                // non-empty and the results are still successful; the scope is completed only when
                // the results are successful.
                using (TransactionScope t = TransactionHelper.NewReadCommitted())
                {
                    string DeleteConfirmationMessage = "";

                    if (!string.IsNullOrEmpty(DeleteConfirmationMessage) && results.WasSuccessful)
                        results.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + DeleteConfirmationMessage
                        });

                    if (results.WasSuccessful) t.Complete();
                }





                return results;
            }
        }
            #endregion CascadingDelete class

            #region Full class
        /// <summary>
        /// Search projection of a signup: the entity's columns plus display titles and the computed
        /// columns from AdditionalSelections. It is serialized under its own XML type name.
        /// </summary>
        [System.Xml.Serialization.XmlType("ExtendedCareSignupFull", Namespace = "https://schemas.example/schemas/ExtendedCareSignupFull")]
        public class Full : ExtendedCareSignup, Galsanex.Common.Lib.Application.IExtend<ExtendedCareSignup, ExtendedCareSignup.Full>
        {
            public Full() { }

            /// <summary>
            /// Initializes a new instance of the <see cref="ExtendedCareSignup"/> class by using data from a passed in object.  (Always check security!!).
            /// </summary>
            /// <param name="obj">The object to copy the values from.</param>
            public Full(object obj)
            {
                // Copies matching property values from the given object onto this instance through
                // ApplicationCommon.Apply; CheckIn and similar code wrap fetched records this way.
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[] { obj });
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ExtendedCareSignup"/> class by using data from a set of passed in objects.  (Always check security!!).
            /// </summary>
            /// <param name="args">The argunments to initialize and apply the ExtendedCareSignup data with.(Can be any Linq entity with matching names, DO NOT PASS MIXED ARRAYS, THEY MAY NOT MAP PROPERLY).</param>
            public Full(object[] args)
            {
                // Same copy as the single-object constructor, applied in turn to each argument.
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
                return;
            }

            #region Extensions
            /// <summary>
            /// Title properties named as the third argument of the ForeignKey attributes on the
            /// entity, holding each linked record's display text.
            /// </summary>
            [DataField, NiceName("Extended Care Session Group")]
            public string ExtendedCareSessionGroupTitle { get; set; }
            [DataField, NiceName("Extended Care Session Signup Config")]
            public string ExtendedCareSessionSignupConfigTitle { get; set; }
            [DataField, NiceName("Occurrence")]
            public string OccurrenceTitle { get; set; }
            [DataField, NiceName("Extended Care Session")]
            public string ExtendedCareSessionTitle { get; set; }
            [DataField, NiceName("Extended Care Participant")]
            public string ExtendedCareParticipantTitle { get; set; }

            #endregion Extensions

            /// <summary>
            /// Filled from the AdditionalSelections entries of the same name. BeginDateTime and
            /// EndDateTime come from the linked occurrence, and ParticipantName is first and last
            /// name joined by one space.
            /// </summary>
            public DateTime BeginDateTime { get; set; }
            public DateTime EndDateTime { get; set; }
            public string ParticipantName { get; set; }
            public string ParticipantFirstName { get; set; }
            public string ParticipantLastName { get; set; }
            public string ActualCheckedOutName { get; set; }
            public string ExtendedCareSignupConfigTitle { get; set; }
            public string DayOfWeek { get; set; }
            public int DayOfWeekOrder { get; set; }
            /// <summary>
            /// This Column returns the date part of the Occurrence begin date end dates
            /// </summary>
            public DateTime OccuranceDate { get; set; }
        }
            #endregion Full class

        #region SecurableName the Pick List Class

        /// <summary>
        /// Provides a pick list of the  ExtendedCareSignup data type.
        /// </summary>
        public class ExtendedCareSignupPickList : PickList
        {
            /// <summary>
            /// Lists every signup, ignoring key; each item's label is the signup's session title
            /// and its value is the signup ID. Several signups in one session therefore show the
            /// same label, and an empty or null search returns a single "None to display" item with
            /// no value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> pli = new List<PickListItem>();

                PagedResult<ExtendedCareSignup.Full> results = ExtendedCareSignup.App.Search();

                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>{
                        new PickListItem("None to display")
                    };

                }

                foreach (ExtendedCareSignup.Full extendedcaresignup in results)
                    pli.Add(new PickListItem(string.Format("{0}",extendedcaresignup.ExtendedCareSessionTitle), extendedcaresignup.ExtendedCareSignupID.ToString()));


                return pli;
            }
            /// <summary>
            /// Always reports the signup entity type; assigning the property has no effect.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Galsanex.Platform.Application.ExtendedCareSignup); } set { } }
            /// <summary>
            /// Signup view used as the finder for this picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.ExtendedCareSignupView); } }

        }

        #endregion SecurableName the Pick List Class
    }

    #endregion applicationobject ExtendedCareSignup
        }

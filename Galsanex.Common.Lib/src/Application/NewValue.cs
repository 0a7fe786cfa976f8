/*
 * Declares the attribute that HasNewValues.Apply reads to give a property its starting value. A
 * caller passes either a plain value or a SpecialValue. For a SpecialValue, the constructor turns
 * the choice into a concrete Value right away (a new Guid, a time reading, a fixed date, 0,
 * Guid.Empty or null) and records the choice in Special. Apply later writes Value into the
 * property, converting it to the property's type where it can, and leaves the property alone when
 * OnlyIfNull finds a non-default value there. Only when Special is GetDefaultFromForeignKey does
 * Apply replace the placeholder with the default primary key of the foreign key type.
 */
using System;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Sets the initial value of a property when HasNewValues.Apply runs.
    /// </summary>
    public class NewValue : Attribute
    {
        /// <summary>
        /// Many members share one underlying number. A switch or comparison treats them as the same
        /// value, and Enum.ToString or Enum.GetName on such a value may return any of the names
        /// that share it.
        /// </summary>
        public enum SpecialValue
        {
            /// <summary>
            /// Thirteen members carry their own numbers, counting up by one from NewGuid to
            /// Date2001. Every other member is an alias of one of these and behaves exactly like
            /// it, whatever its name says.
            /// </summary>
            NewGuid = -666666,
            DateTimeUtcNow = -666665,
            GetDefaultFromForeignKey = -666664, // for attributesd like [NewValue(NewValue.SpecialValue.GetDefaultFromForeignKey)] for use in things like ToPay => int IncomeCategoryID; which has many IncomeCategories and only one is the default.
            DateTimeNow = -666663, // better than DateTimeUtcNow due to TimeZone support: could relegate the logic to it's own [Attribute] but it's already written..
            Today = -666662, // the client's date, no time
            Empty = -666661, // Guid.Empty: the property keeps its value
            Zero = -666660,
            Null = -666659,
            MinDate = -666658, // DateTime.MinValue
            /// <summary>
            /// Each of these names yields the same ClientSettings.ClientNow reading as DateTimeNow.
            /// </summary>
            Now = DateTimeNow, NOW = DateTimeNow, CurrentDateTime = DateTimeNow, NewDateTime = DateTimeNow, DateTime = DateTimeNow, NewDate = DateTimeNow,
            CurrentTime = DateTimeNow, CurrentDate = DateTimeNow, Created = DateTimeNow, Date = DateTimeNow, CreatedDate = DateTimeNow,
            UtcNow = DateTimeUtcNow,
            /// <summary>
            /// These names all resolve to NewGuid, so each gives a fresh Guid value even where the
            /// name speaks of numbers or identities, as with ID or Key.
            /// </summary>
            Guid = NewGuid, NewID = NewGuid, NewId = NewGuid, New = NewGuid, NEW_GUID = NewGuid, PrimaryKey = NewGuid, NewPrimaryKey = NewGuid,
            EmptyGuid = Empty,
            NowDateTime = DateTimeNow, SystemDate = DateTimeNow, NEW_DateTimeNow = DateTimeNow, NewDateTimeOffset = DateTimeNow,
            SystemDateTime = DateTimeNow, CurrentTimestamp = DateTimeNow, NewDateTimeNow = DateTimeNow, Timestamp = DateTimeNow,
            CreateDate = DateTimeNow, ProcedureGetDate = DateTimeNow, TimestampLocal = DateTimeNow, TheDateTime = DateTimeNow,
            NewDatetimeNow = DateTimeNow, SqlDate = DateTimeNow, DateTime_Now = DateTimeNow, TodayPlusTime = DateTimeNow, SystemNow = DateTimeNow,
            ServerNow = DateTimeNow, NewTimeStamp = DateTimeNow, UserDate = DateTimeNow, NowTime = DateTimeNow, SpecialValueNow = DateTimeNow,
            CURRENT_DATETIME = DateTimeNow, DATETIME_NOW = DateTimeNow, CurrentTimeString = DateTimeNow, LocalDateTime = DateTimeNow,
            ServerDateTimeWhenSaved = DateTimeNow, QueryTimestamp = DateTimeNow, LocalDatetime = DateTimeNow, Now_DB = DateTimeNow,
            CurrentLocalDateTime = DateTimeNow, DATETIME_OF_NOW = DateTimeNow, GalsanexNow = DateTimeNow, CurrentDatetime = DateTimeNow,
            TimeStampNow = DateTimeNow, CurDateAndTime = DateTimeNow, NEW_DATE = DateTimeNow, SqlNow = DateTimeNow, DATETIMENOW = DateTimeNow,
            Date_Created = DateTimeNow, DATETIME = DateTimeNow, DateNow = DateTimeNow, RealTodaysDateTime = DateTimeNow,
            LocalDateTimeNow = DateTimeNow, GalsanexDateTimeNow = DateTimeNow, NowOnClient = DateTimeNow, CreationDate = DateTimeNow,
            DateTimeNewValue = DateTimeNow, RecordCreationTime = DateTimeNow, Modified = DateTimeNow, ThisMoment = DateTimeNow,
            DATE_NOW = DateTimeNow, MagicNow = DateTimeNow, CurrentDateAndTime = DateTimeNow, RightNow = DateTimeNow, TodayDateTime = DateTimeNow,
            ExecutionDate = DateTimeNow, SetToNow = DateTimeNow, ClientNow = DateTimeNow, NowDate = DateTimeNow, SetToTimestamp = DateTimeNow,
            TimeOfCallToCurrentViewEdit = DateTimeNow, LocalNow = DateTimeNow, ServerDateTime = DateTimeNow, ValueNow = DateTimeNow,
            UseCurrentDateTime = DateTimeNow, NewCurrentDateTime = DateTimeNow, NewDateAndTime = DateTimeNow, System_Now = DateTimeNow,
            /// <summary>
            /// These names all give DateTime.UtcNow, like DateTimeUtcNow.
            /// </summary>
            LiteralOnUpdateOrInsertUtcNow = DateTimeUtcNow, CurrentUTCDate = DateTimeUtcNow, CurrentDateGreenwich = DateTimeUtcNow,
            ServerSetDateTimeUTC = DateTimeUtcNow, CurrentDateTimeUtc = DateTimeUtcNow, NEW_UTC_NOW = DateTimeUtcNow, UtcDatetime = DateTimeUtcNow,
            SqlUTCDate = DateTimeUtcNow, SetWithUTCDateTime = DateTimeUtcNow, NewCreatedDateTimeUTC = DateTimeUtcNow,
            CurrentDateTimeUTC = DateTimeUtcNow, CurrentUtcDateTime = DateTimeUtcNow, CurrentDatetimeUtc = DateTimeUtcNow,
            DateTime_UTCNow = DateTimeUtcNow, CreatedModifedUtcNow = DateTimeUtcNow, SystemTimeUtcNow = DateTimeUtcNow, NowUtc = DateTimeUtcNow,
            UTC_NOW = DateTimeUtcNow, DateTime_UtcNow = DateTimeUtcNow, CurrentUTC = DateTimeUtcNow,
            NEW_Guid = NewGuid, UniqueID = NewGuid, NewUniqueIdentifier = NewGuid, NewSequentialGuid = NewGuid, NewGuidValue = NewGuid,
            Guid_NewGuid = NewGuid, NEW_ID = NewGuid, Generate = NewGuid, NewSequentialID = NewGuid, UUID = NewGuid, UniqueIdentifier = NewGuid,
            NewGuidAtSubmission = NewGuid, NewGUID = NewGuid, NewGuidID = NewGuid, SpecialValueIdVal = NewGuid, CreateNewIDValue = NewGuid,
            DbKey = NewGuid, NewIdentifier = NewGuid, ClientGenerateNewGuid = NewGuid, NewGuid_ID = NewGuid, NewGuid_StyleA = NewGuid,
            GenerateUniqueID = NewGuid, GUID_NEW = NewGuid, GalsanexNewGuid = NewGuid, NewSequentialId = NewGuid, NewOrNextCountGuid = NewGuid,
            Random = NewGuid, ID = NewGuid, JalmeVo_NewGuid = NewGuid, UniqueGuid = NewGuid, PrimaryKeyGenerator = NewGuid, GUID_Value = NewGuid,
            UNIQUEIDENTIFIER = NewGuid, UniqueInstantiated = NewGuid, RequestedNewGuid = NewGuid, RealNewGuid = NewGuid, MagicGuid = NewGuid,
            NewGuidId = NewGuid, Guid_New = NewGuid, GuidNewValue = NewGuid, MagicNewRecord = NewGuid, NewPrimaryKeyValue = NewGuid,
            RandomGuid = NewGuid, NEW = NewGuid, UniqueId = NewGuid, NEW_PRIMARY_KEY = NewGuid, Key = NewGuid, NewIdentifierIfDefined = NewGuid,
            PrimaryKeyGuid = NewGuid, NuGuid = NewGuid, NewKey = NewGuid, NewValue = NewGuid, NewGuidPrimaryKey = NewGuid, System_NewGuid = NewGuid,
            NewGuidForDatabase = NewGuid, AutoGuid = NewGuid, NewAutoGuid = NewGuid, AutoUUID = NewGuid, AutoAssignGuid = NewGuid,
            System_Guid = NewGuid, UniqueTempPrimaryKeyGuid = NewGuid,
            /// <summary>
            /// These names give Guid.Empty. Apply skips any Guid.Empty value whatever the
            /// property's type, so these leave the property as it was.
            /// </summary>
            Guid_Empty = Empty, GuidEmpty = Empty, LiteralGuidEmpty = Empty, NsLight_GuidEmptyValue = Empty, GUIDEMPTY = Empty, GUID_EMPTY = Empty,
            DateToday = Today,
            ZeroOrFalse = Zero,
            // forms the views use: a default found through the foreign key, a key the caller passes kept as it comes, a cleared key
            DefaultRecord = GetDefaultFromForeignKey, LookupDefaultValue = GetDefaultFromForeignKey, FirstDatabaseValue = GetDefaultFromForeignKey,
            /// <summary>
            /// CleanUp maps to Null, so it leaves Value null and Apply writes null.
            /// </summary>
            ClientEmploymentStructureType = GetDefaultFromForeignKey, CALLER_ID = Empty, CleanUp = Null, NewForeignKey = NewGuid, Guid00000001 = NewGuid,
            AutoNumber = NewGuid, Identity = NewGuid, NewDomainObject = NewGuid, NewTempKey2 = NewGuid, NextInSequence = NewGuid,
            NextUniqueNo = NewGuid, AUTO = NewGuid, Auto = NewGuid, AutoIncrement = NewGuid, NextID = NewGuid, NextValue = NewGuid,
            IsNextInSequence = NewGuid, NewIdentity = NewGuid, NewTempID = NewGuid, RowID = NewGuid, SYSTEM_GENERATED = NewGuid,
            TemporaryPrimaryKeyValue = NewGuid, NextPrimaryKeyValue = NewGuid, UnsavedGuid = NewGuid, YoungGuid = NewGuid, NewGuidIfBlank = NewGuid,
            Guid_Temporary1 = NewGuid, NextIntOrGuid = NewGuid, NewInstance = NewGuid, ClientAssigned = NewGuid, ClientGuid = NewGuid,
            CurrentGuid = NewGuid,
            /// <summary>
            /// These names map to Empty and so leave the property unchanged, including
            /// NonNullableDateTime and DbNull.
            /// </summary>
            UseInitialValue = Empty, DatabaseAssigned = Empty, SetByProvider = Empty, IGNORE = Empty, NotUsed = Empty, NoValue = Empty,
            NOVALUE = Empty, DefaultUnused = Empty, DbNull = Empty, NonNullableDateTime = Empty, AlwaysCallGetValue = Empty,
            ServerDetermined = Empty, UseDefaultDataContextValue = Empty,
            /// <summary>
            /// These names give DateTime.MinValue.
            /// </summary>
            AmazingPast = MinDate, BlankDatetime = MinDate, DateMinDate = MinDate, DateTime_Min = MinDate, Light_DateTimeMinValue = MinDate,
            MinDateTimeString = MinDate, SetToMinDate = MinDate, SmallestDate = MinDate, MIN_DATE = MinDate,
            /// <summary>
            /// This value is read from SqlDateTime.MinValue when the attribute is constructed, not
            /// written as a literal.
            /// </summary>
            SqlMinDate = -666657, // SqlDateTime.MinValue, 1753-01-01
            SqlSmallDateTimeMax = -666656, // the largest smalldatetime, 2079-06-06 23:59
            TomorrowMidnight = -666655, // the start of the client's next day
            Date2001 = -666654, // 2001-01-01
            /// <summary>
            /// These aliases only rename SqlMinDate, SqlSmallDateTimeMax, Date2001 and
            /// TomorrowMidnight. DefaultValue maps to Zero, so it gives 0 rather than a looked-up
            /// default.
            /// </summary>
            SqlServerMinDate = SqlMinDate, SqlDateTimeMinValue = SqlMinDate, NewMaxSqlSmallDateTime = SqlSmallDateTimeMax, DateTime2001_1_1 = Date2001,
            NewFutureDate = TomorrowMidnight, NewDateTimeNullIfNull = DateTimeNow, EasternUtcNow = DateTimeUtcNow,
            MinusSixSixSixSixSixSix = NewGuid, MinusSixSixSixSixSixFive = DateTimeUtcNow, DefaultValue = Zero, DefaultGuid = Empty,
            Prospective = NewGuid, CAB2 = NewGuid, NewRecordCode = NewGuid, ForeignKeyNewValue = NewGuid, ObjectIDCookieOrSession = NewGuid,
            MagicWand = NewGuid, NewOrderNumber = NewGuid, CheckForAssignments = NewGuid, CopySource1 = NewGuid, NewMaxStringSqlSmallDateTimeGuid = NewGuid,
            RequestValue = NewGuid, UseNextOmniKey = NewGuid, Database = NewGuid, System = NewGuid, DefaultForType = NewGuid,
            GUID_OF_ONES = NewGuid, 
            /// <summary>
            /// These names route to GetDefaultFromForeignKey, so Apply throws unless the property
            /// has a [ForeignKey] whose type carries [HasDefaultTrait].
            /// </summary>
            SystemDefault = GetDefaultFromForeignKey, DefaultKey = GetDefaultFromForeignKey, Default = GetDefaultFromForeignKey,
            GetCreditType = GetDefaultFromForeignKey, FirstPickListItem = GetDefaultFromForeignKey, FirstItem = GetDefaultFromForeignKey,
            AssignEntityIDFromFilter = GetDefaultFromForeignKey, UseStandardDefaultValueForInteger = GetDefaultFromForeignKey,
            UserPreference = GetDefaultFromForeignKey, FirstRow = GetDefaultFromForeignKey,
            OperationalContextRecycling = GetDefaultFromForeignKey, 
            
            /// <summary>
            /// CurrentUser is also only a foreign key default lookup: the primary key of the first
            /// default row in the foreign table.
            /// </summary>
            CurrentUser = GetDefaultFromForeignKey,
            // forms the views use
            
        }

        /// <summary>
        /// These are compile-time constants of type SpecialValue, so they can be written as
        /// attribute arguments, such as [NewValue(NewValue.NOW)]. Each one equals either
        /// DateTimeNow or NewGuid.
        /// </summary>
        public const SpecialValue NOW = SpecialValue.DateTimeNow, NOW_LOCAL = SpecialValue.DateTimeNow, CURRENT_TIME = SpecialValue.DateTimeNow, DateTimeNow = SpecialValue.DateTimeNow,
            DateTime_Now_SpecialValue = SpecialValue.DateTimeNow, STANDARD_CREATED_VALUE = SpecialValue.DateTimeNow, STANDARD_MODIFIED_VALUE = SpecialValue.DateTimeNow,
            AUTO_GUID = SpecialValue.NewGuid, STANDARD_PRIMARY_KEY = SpecialValue.NewGuid, NEW_RECORD_ID = SpecialValue.NewGuid, uid_uuid_SpecialValue = SpecialValue.NewGuid,
            NewDateValue = SpecialValue.DateTimeNow, NewIdentifierValue = SpecialValue.NewGuid;

        /// <summary>
        /// Apply writes this value as it is, or after Convert.ChangeType to the property's type.
        /// Example: Zero stores int 0, which becomes false in a bool property and 0 in a decimal
        /// one.
        /// </summary>
        public virtual object Value
        { get; set; }

        /// <summary>
        /// Indicates that only a NULL value should be written over so that a pre-existing value may not be overritten
        /// </summary>
        public bool OnlyIfNull
        { get; set; }

        /// <summary>
        /// This is set only by the SpecialValue constructors. Apply checks it solely for
        /// GetDefaultFromForeignKey; every other special choice acts through Value alone.
        /// </summary>
        public SpecialValue Special
        { get; set; }

        /// <summary>
        /// Value stays null here and Special holds 0, which is not a named member, so Apply writes
        /// null into the property.
        /// </summary>
        public NewValue() { }

        /// <summary>
        /// Creates a new Value Attribute that will be set by HasNewValues.Apply()
        /// </summary>
        /// <param name="value">The value to assign to that property, or use the enum for special values.</param>
        public NewValue(object value)
        {
            // The value is kept without conversion. When a bare number such as -666666 is passed,
            // this overload is chosen, so Special stays 0 and no special handling happens.
            this.Value = value;
        }

        /// <summary>
        /// Creates a new Value Attribute that will be set by HasNewValues.Apply()
        /// </summary>
        /// <param name="newValue">The value to assign to that property, or use the enum for special values.</param>
        /// <param name="OnlyIfNull">Indicates that the new value should only be placed if there is a NULL, overwriting otherwise.</param>
        public NewValue(object newValue, bool OnlyIfNull = false) : this(newValue)
        {
            // For a value-type property, Apply treats the type's default as empty. Example: an int
            // holding 0 is overwritten, while one holding 3 is kept.
            this.OnlyIfNull = OnlyIfNull;
        }

        /// <summary>
        /// An argument typed as SpecialValue binds here rather than to the object overload, so
        /// Special and Value are both filled.
        /// </summary>
        public NewValue(SpecialValue value)
        {
            Special = value;

            // Value is computed when the attribute instance is created, not per object, so a
            // cached instance can hand out the same Guid or time more than once.
            switch (value)
            {
                case SpecialValue.NewGuid: // for Guids in a database
                    Value = Guid.NewGuid();
                    break;
                case SpecialValue.DateTimeUtcNow:
                    Value = DateTime.UtcNow;
                    break;
                case SpecialValue.DateTimeNow:
                    // DateTimeNow reads ClientSettings.ClientNow, while DateTimeUtcNow above reads
                    // DateTime.UtcNow.
                    Value = ClientSettings.ClientNow;
                    break;
                case SpecialValue.GetDefaultFromForeignKey:
                    // This 0 is a placeholder; HasNewValues replaces it with the foreign key
                    // type's default primary key.
                    Value = 0;
                    break;
                case SpecialValue.Today:
                    // Only the date part is kept. Example: a ClientNow of 14:30 gives 00:00 of
                    // that same day.
                    Value = ClientSettings.ClientNow.Date;
                    break;
                case SpecialValue.Empty:
                    Value = Guid.Empty;
                    break;
                case SpecialValue.Zero:
                    Value = 0;
                    break;
                case SpecialValue.Null:
                    // Value is left null.
                    break;
                case SpecialValue.MinDate:
                    Value = DateTime.MinValue;
                    break;
                case SpecialValue.SqlMinDate:
                    Value = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                    break;
                case SpecialValue.SqlSmallDateTimeMax:
                    // This value is built from a literal, so it is the same on every run.
                    Value = new DateTime(2079, 6, 6, 23, 59, 0);
                    break;
                case SpecialValue.TomorrowMidnight:
                    // Example: a ClientNow of 14:30 gives 00:00 of the following day.
                    Value = ClientSettings.ClientNow.Date.AddDays(1);
                    break;
                case SpecialValue.Date2001:
                    Value = new DateTime(2001, 1, 1);
                    break;
                default:
                    // Every named member is handled above, so this branch runs only for a number
                    // cast to SpecialValue. Example: (SpecialValue)5 gives Value 5.
                    Value = (int)value;
                    break;
            }
        }

        /// <summary>
        /// [NewValue(NewValue.SpecialValue.Today, true)] binds here: the value is computed first
        /// through the one-argument constructor, then OnlyIfNull is set.
        /// </summary>
        public NewValue(SpecialValue specialValue, bool OnlyIfNull = false) : this(specialValue)
        {
            this.OnlyIfNull = OnlyIfNull;
        }

    }
}

/*
 * Declares attribute classes, called traits, that are placed on platform classes to attach
 * behaviour found by reflection. HistoricalTrait writes HistoryLog rows for updates and deletes of
 * the object it is attached to, reached through This, and stamps each row with the current user
 * and IP address from PermissionHelper. Most join traits override OnDelete to remove child rows
 * whose parent ID is the first primary key of the deleted parent, and they fix TargetType to one
 * class. SchoolDaysTrait, DocumentsTrait, SystemApplicationRole and TraitHelper scan assemblies or
 * look up methods by name, create types through their parameterless constructors, and check method
 * signatures before invoking them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    #region Traits

    /// <summary>
    /// Both instance log methods read the decorated object through This and skip logging when its
    /// runtime type carries NoHistoryLogging. Each log is saved through HistoryLog.App.Update, and
    /// the new log ID is placed in the result's Data.
    /// </summary>
    public class HistoricalTrait : TraitAttribute
    {
        /// <summary>
        /// Logs only the changeset that ApplicationCommon.GetChangeset builds from This and
        /// Changes, not Changes itself. With no target, or with an opted-out type, it returns null
        /// rather than a result, so callers must allow for null. An empty changeset writes nothing
        /// and returns Success.
        /// </summary>
        public ValidationResultCollection PersistUpdateLog(ParameterDictionary Changes)
        {
            if (This == null)
                return null;

            if (This.GetType().HasCustomAttribute(typeof(NoHistoryLogging)))
                return null;

            var ChangeSet = ApplicationCommon.GetChangeset(This, Changes);
            if (ChangeSet.Keys.Count == 0) return ValidationResultCollection.Success;

            // An anonymous caller is recorded with Guid.Empty as UserID, because the log stores
            // the non-nullable value of this ID.
            var CurrentUserID = PermissionHelper.ActualCurrentUserID;
            var CurrentUserName = PermissionHelper.ActualCurrentUserName;
            if (CurrentUserID == null) {
                CurrentUserID = Guid.Empty;
            }
			// The key text and the data type name identify which record changed. Both are empty
			// strings when This lacks the matching platform interface.
			var UpdatePrimaryKey = GetPrimaryKeyValuesString();
            var TableName = GetDataTable();

            var Log = new HistoryLog
            {
                HistoryLogID = Guid.NewGuid(),
                ChangeCode = "UPDATE",
                Table = TableName,
                IPAddress = PermissionHelper.CurrentUserIPAddress??"Unknown",
                OccurredOn = DateTime.UtcNow,
                ParentID = null,
                UserID = CurrentUserID.Value,
                UserName = CurrentUserName,
                ChangedDataJSON = ChangeSet.ToJSON(),
                PrimaryKeyValue = UpdatePrimaryKey
            };
            // Update is the call that persists the new log row. The generated HistoryLogID is
            // copied to Result.Data so the caller receives the entry's ID.
            var Result = HistoryLog.App.Update(Log);
            Result.Data = Log.HistoryLogID;
            return Result;
        }
        /// <summary>
        /// Static variant for client settings, which have no decorated object. It logs Changes as
        /// given, with no changeset filtering, under the fixed table name "Client Settings", with
        /// the Guid's string form as the key. Changes must be non-null because its Keys are read
        /// first. An empty dictionary writes nothing and returns Success.
        /// </summary>
        public static ValidationResultCollection ClientSettingsLog(Guid PrimaryKey, Dictionary<string, object> Changes)
        {
            if (Changes.Keys.Count == 0) return ValidationResultCollection.Success;

            var CurrentUserID = PermissionHelper.ActualCurrentUserID;
            var CurrentUserName = PermissionHelper.ActualCurrentUserName;
            if (CurrentUserID == null) {
                CurrentUserID = Guid.Empty;
            }

            var Log = new HistoryLog
            {
                HistoryLogID = Guid.NewGuid(),
                ChangeCode = "UPDATE",
                Table = "Client Settings",
                IPAddress = PermissionHelper.CurrentUserIPAddress??"Unknown",
                OccurredOn = DateTime.UtcNow,
                ParentID = null,
                UserID = CurrentUserID.Value,
                UserName = CurrentUserName,
                ChangedDataJSON = Changes.ToJSON(),
                PrimaryKeyValue = PrimaryKey.ToString()
            };
            var Result = HistoryLog.App.Update(Log);
            Result.Data = Log.HistoryLogID;
            return Result;
        }


		/// <summary>
		/// Records a full snapshot of This from AsDictionary(true) under ChangeCode "DELETE".
		/// Unlike PersistUpdateLog, a missing target or a NoHistoryLogging type returns Success,
		/// not null. No changeset is computed, so the whole dictionary is logged.
		/// </summary>
		public ValidationResultCollection PersistDeleteLog()
        {
            if (This == null) return ValidationResultCollection.Success;

            if (This.GetType().HasCustomAttribute(typeof(NoHistoryLogging)))
                return ValidationResultCollection.Success;

			var DeletePrimaryKey = GetPrimaryKeyValuesString();
            var TableName = GetDataTable();

            var ChangeSet = This.AsDictionary(true);

            var CurrentUserID = PermissionHelper.ActualCurrentUserID;
            var CurrentUserName = PermissionHelper.ActualCurrentUserName;
            if (CurrentUserID == null) {
                CurrentUserID = Guid.Empty;
			}

            var Log = new HistoryLog
            {
                HistoryLogID = Guid.NewGuid(),
                ChangeCode = "DELETE",
                Table = TableName,
                IPAddress = PermissionHelper.CurrentUserIPAddress??"Unknown",
                OccurredOn = DateTime.UtcNow,
                ParentID = "",
                UserID = CurrentUserID.Value,
                UserName = CurrentUserName,
                ChangedDataJSON = ChangeSet.ToJSON(),
                PrimaryKeyValue = DeletePrimaryKey
            };
            var Result = HistoryLog.App.Update(Log);
            Result.Data = Log.HistoryLogID;
            return Result;
        }

		/// <summary>
		/// Composite keys are joined in PrimaryKeyProperties order with ", ", and null parts are
		/// written as "null". For example, keys (7, null) become "7, null". A target that is not an
		/// IGalsanexLinqObject yields an empty string.
		/// </summary>
		private string GetPrimaryKeyValuesString()
		{
			var PrimaryKeyValues = "";
            var UpdateObject = This as IGalsanexLinqObject;
            if (UpdateObject == null) return PrimaryKeyValues;

			var Props = UpdateObject.PrimaryKeyProperties;
			foreach(var prop in Props)
			{
				var val = prop.GetValue(This, null);
				if (PrimaryKeyValues != "") PrimaryKeyValues += ", ";
				PrimaryKeyValues += (val == null ? "null" : val.ToString());
			}
			return PrimaryKeyValues;
		}

		/// <summary>
		/// This is the name of the platform data type, not a database table name. It is an empty
		/// string when the target is not an IGalsanexPlatformObject.
		/// </summary>
		private string GetDataTable()
		{
            var GalsanexPlatformObject = This as IGalsanexPlatformObject;
            if (GalsanexPlatformObject == null) return "";
			return GalsanexPlatformObject.GetDataType().Name;
		}



    }

	/// <summary>
	/// Marks a class whose instances HistoricalTrait must not log. Only one is allowed per class,
	/// it is declared inheritable, and both instance log methods check for it on the runtime type
	/// of This.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class NoHistoryLogging : Attribute
	{
	}
    
    public class DonationsTrait : OpenJoinTraitAttribute
    {
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            return val;
        }
        /// <summary>
        /// The setter discards any value, so TargetType stays Donation whatever an attribute
        /// argument or caller assigns.
        /// </summary>
        public override Type TargetType { get { return typeof(Donation); } set { } }
    }

    public class EventsTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Cascades a parent delete to its events. Only the first primary key value is used, and
        /// only when it is a boxed Guid. For keys (g, 3), events with parent g are deleted. An int
        /// key such as 42 makes the as-cast yield null, so nothing is deleted and Success is
        /// returned. The child result is added to the returned collection with +=.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += Event.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        /// <summary>
        /// As in the other join traits, the empty setter keeps TargetType fixed, here to Event.
        /// </summary>
        public override Type TargetType { get { return typeof(Event); } set { } }
    }

    public class InvoicesTrait : OpenJoinTraitAttribute
    {
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            return val;
        }
        public override Type TargetType { get { return typeof(Invoice); } set { } }
    }

    public class IPAddressTrackingTrait : TraitAttribute
    {
    }

    public class NotesTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Uses the same first-key Guid rule as EventsTrait, deleting notes by parent ID.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += Note.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(Note); } set { } }
    }

    public class OtherPersonsTrait : TraitAttribute
    {
    }

    public class ParentFinderSearchTypes : TraitAttribute
    {
        /// <summary>
        /// With no attribute arguments, params supplies an empty array, so SearchTypes is empty
        /// rather than null unless it is set later.
        /// </summary>
        public ParentFinderSearchTypes(params int[] types)
        {
            SearchTypes = types;
        }
        public int[] SearchTypes { get; set; }
    }

    public class PaymentsTrait : TraitAttribute
    {
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            return val;
        }
    }

    public class RegistrationsTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Overrides only TargetType, so deletes use whatever OnDelete OpenJoinTraitAttribute
        /// provides.
        /// </summary>
        public override Type TargetType { get { return typeof(Registration); } set { } }
    }

    public class RelatedPeopleTrait : TraitAttribute
    {
    }

    public class EmailAddressesTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes email addresses tied to the parent's Guid key, using the same first-key rule as
        /// EventsTrait.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += EmailAddress.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(EmailAddress); } set { } }
    }

    public class OccurrencesTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes occurrences whose parent ID is the parent's first key, when that key is a Guid.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += Occurrence.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(Occurrence); } set { } }
    }

    /// <summary>
    /// A plain TraitAttribute, not a join trait, so it has no TargetType. Its OnDelete still
    /// removes MetaDataValue rows whose parent ID is the parent's first key when that key is a
    /// Guid.
    /// </summary>
    public class MetaDataTrait : TraitAttribute
    {
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += MetaDataValue.App.DeleteByParentID(ParentID.Value);
            return val;
        }
    }

    public class PhoneNumbersTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes PhoneNumberJoin rows for the parent, which are the join records, while
        /// TargetType names PhoneNumber itself.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += PhoneNumberJoin.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(PhoneNumber); } set { } }
    }

    public class RecursTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes recurrence rules whose parent ID is the parent's first key, when that key is a
        /// Guid.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null)
                val += RecurrenceRule.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(RecurrenceRule); } set { } }
    }

    public class SchoolDaysTrait : TraitAttribute
    {
        /// <summary>
        /// Stores the type and the name of an attendee-list method, both given as attribute
        /// arguments.
        /// </summary>
        public SchoolDaysTrait(Type GetAttendeesAppType, string GetAttendeesMethodName)
        {
            this.GetAttendeesAppType = GetAttendeesAppType;
            this.GetAttendeesMethodName = GetAttendeesMethodName;
        }
        public Type GetAttendeesAppType { get; set; }
        public string GetAttendeesMethodName { get; set; }
        /// <summary>
        /// Resolves a parent class from its system class ID and creates an instance of it, so that
        /// class needs a parameterless constructor. It gets the instance's AttendanceTakenForTrait
        /// through TraitAttribute.CreateOn and calls, with Date, the method that trait names. The
        /// checks run in order: type set, name non-empty, method found, return type exactly
        /// List&lt;Attendee&gt;, exactly one DateTime parameter, method static. The first failed
        /// check throws.
        /// </summary>
        public static List<AttendanceTakenForTrait.Attendee> GetAttendeesFor(Guid ParentID, int ParentSystemClassID, DateTime Date)
        {
            var Attendees = new List<AttendanceTakenForTrait.Attendee>();
            var ParentType = SystemClass.App.GetType(ParentSystemClassID);
            var Parent = Activator.CreateInstance(ParentType);
            var At = TraitAttribute.CreateOn(typeof(AttendanceTakenForTrait), Parent) as AttendanceTakenForTrait;
            if (At == null) throw new Exception($"The type {ParentType.Name} does not have the AttendanceTakenForTrait and so cannot be used with GetAttendeesFor");
            var AttendeesAppType = At.GetAttendeesAppType;
            var AttendeesMethodName = At.GetAttendeesMethodName;
            if (AttendeesAppType == null) throw new Exception($"The GetAttendeesAppType cannot be null when using GetAttendeesFor! ({ParentType.Name})");
            if (string.IsNullOrEmpty(AttendeesMethodName)) throw new Exception($"The GetAttendeesMethodName cannot be empty when using GetAttendeesFor! ({ParentType.Name})");
            var PassedVerification = false;
            // Type.GetMethod by name alone finds only public methods and throws
            // AmbiguousMatchException when the name is overloaded, so the target must be a single
            // public method.
            var Method = AttendeesAppType.GetMethod(AttendeesMethodName);
            if (Method == null) throw new Exception($"The method {AttendeesMethodName} cannot be found on {ParentType.Name} in GetAttendeesFor.");
            if (Method.ReturnType != typeof(List<AttendanceTakenForTrait.Attendee>)) throw new Exception($"The method {AttendeesMethodName} on {ParentType.Name} does not return a List<Attendee> so I cannot use it in GetAttendeesFor.");
            var Params = Method.GetParameters();
            if (Params != null && Params.Length == 1 && Params[0].ParameterType == typeof(DateTime)) PassedVerification = true;
            if (!PassedVerification) throw new Exception($"The method {AttendeesMethodName} on {ParentType.Name} does take a single parameter of type DateTime, so I cannot use it in GetAttendeesFor.");
            if (!Method.IsStatic) throw new Exception($"The method {AttendeesMethodName} on {ParentType.Name} is not static, so I cannot use it in GetAttendeesFor.");
            // A null target is passed because the method was verified to be static. The as-cast
            // returns the list the method produced.
            return Method.Invoke(null, new object[] { Date }) as List<AttendanceTakenForTrait.Attendee>;
        }
    }
    #endregion


    /// <summary>
    /// Tags a class with a role code and a display title. The constants provide the role code
    /// strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SystemApplicationRole : TraitAttribute
    {
        public const string Donor = "DONOR";
        public const string Teacher = "TEACHER";
        public const string Student = "STUDENT";
        public const string DepartmentMember = "DEPARTMENTMEMBER";
        public const string Guardian = "GUARDIAN";
        public const string Alumnus = "ALUMNUS";
        public const string Employee = "EMPLOYEE";
        public const string Advisor = "ADVISOR";
        public const string Volunteer = "VOLUNTEER";
        public const string ExtendedCare = "EXTENDEDCARE";

        public SystemApplicationRole(string ApplicationRoleCode, string DisplayTitle)
        {
            this.ApplicationRoleCode = ApplicationRoleCode;
            this.DisplayTitle = DisplayTitle;
        }

        /// <summary>
        /// Lets GetSystemRolesList record which class an attribute instance came from, since an
        /// attribute instance does not know the type it decorates.
        /// </summary>
        public void SetOnType(Type type) { OnType = type; }
        public string ApplicationRoleCode { get; set; }
        public string DisplayTitle { get; set; }
        private Type OnType { get; set; }

        /// <summary>
        /// Scans this assembly for classes carrying the attribute and reads the instance declared
        /// directly on each (inherit false), so a class whose role comes only from a base class is
        /// skipped by the continue. It records the class on each instance and sorts by DisplayTitle
        /// with the default string comparer, which puts null titles first.
        /// </summary>
        public static List<SystemApplicationRole> GetSystemRolesList()
        {
            var Types =
                from t in typeof(SystemApplicationRole).Assembly.GetTypes()
                where t.HasCustomAttribute(typeof(SystemApplicationRole))
                select t;

            var res = new List<SystemApplicationRole>();
            foreach (var t in Types)
            {
                object[] attributes = t.GetCustomAttributes(typeof(SystemApplicationRole), false);
                if (attributes == null || attributes.Length == 0) continue;
                var sr = attributes[0] as SystemApplicationRole;
                if (sr == null) continue;
                sr.SetOnType(t);
                res.Add(sr);
            }
            var Result = (from r in res orderby r.DisplayTitle select r).ToList();
            return Result;
        }
    }

    #region Documents

    /// <summary>
    /// Names an optional static method that supplies metadata when a file is uploaded for a class
    /// carrying this trait. With the parameterless constructor the method name stays null, so
    /// GetMethod and GetMetaData return null.
    /// </summary>
    public class DocumentsTrait : OpenJoinTraitAttribute
    {
        public DocumentsTrait(Type GetMetaDataOnUploadType, string GetMetaDataOnUploadMethodName)
        {
            this.GetMetaDataOnUploadMethodName = GetMetaDataOnUploadMethodName;
            this.GetMetaDataOnUploadType = GetMetaDataOnUploadType;
        }
        public DocumentsTrait()
        {
        }
        public Type GetMetaDataOnUploadType { get; set; }
        public string GetMetaDataOnUploadMethodName { get; set; }

        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            return val;
        }
        public override Type TargetType { get { return typeof(Document); } set { } }

        /// <summary>
        /// Returns null when no method name is set. Otherwise it requires a public method that
        /// returns exactly Dictionary&lt;string, string&gt; and takes exactly one
        /// ParameterDictionary, and it throws naming the first unmet rule. The method must also be
        /// static, since GetMetaData invokes it with a null target.
        /// </summary>
        public MethodInfo GetMethod() {
            if (string.IsNullOrEmpty(GetMetaDataOnUploadMethodName))
                return null;
            var Method = GetMetaDataOnUploadType.GetMethod(GetMetaDataOnUploadMethodName);
            if (Method == null) throw new Exception($"The method {GetMetaDataOnUploadMethodName} does not exist on {GetMetaDataOnUploadType.GetFullName()}.  I cannot get the method for file upload.");
            if (Method.ReturnParameter.ParameterType != typeof(Dictionary<string, string>)) throw new Exception($"The method {GetMetaDataOnUploadMethodName} on {GetMetaDataOnUploadType.GetFullName()} DOES NOT return Dictionary of String,String.  I cannot use the method for file upload.");
            var Params = Method.GetParameters();
            // The first two tests together mean exactly one parameter. For a method taking
            // (ParameterDictionary, int) the length is 2, so it throws.
            if (Params.Length < 1 || Params.Length > 1 || Params[0].ParameterType != typeof(ParameterDictionary)) throw new Exception($"The method {GetMetaDataOnUploadMethodName} on {GetMetaDataOnUploadType.GetFullName()} must take ONLY ONE Parameter which MUST be a ParameterDictionary.  I cannot use the method for file upload.");
            return Method;
        }

        public Dictionary<string, string> GetMetaData(ParameterDictionary Parameters)
        {
            var Method = GetMethod();
            if (Method == null) return null;
            var Result = Method.Invoke(null, new object[] { Parameters }) as Dictionary<string, string>;
            return Result;
        }

        /// <summary>
        /// Finds the DocumentsTrait class with the given system class ID and returns its upload
        /// metadata. It returns null when no class matches or when the matching trait names no
        /// method. Candidates are created lazily, so FirstOrDefault stops creating instances at the
        /// first match. Every class met before that match needs a parameterless constructor, or
        /// CreateInstance throws.
        /// </summary>
        public static Dictionary<string, string> GetMetaDataFor(int ParentSystemClassID, ParameterDictionary Parameters)
        {
            var Types = typeof(DocumentsTrait).Assembly.GetTypes();
            var ValidTypesQuery =
                from t in Types
                where t.HasCustomAttribute(typeof(DocumentsTrait))
                select (Activator.CreateInstance(t) as IGalsanexPlatformObject);
            var Parent = ValidTypesQuery.Where(t => t != null && t.GetSystemClassId() == ParentSystemClassID).FirstOrDefault();
            if (Parent != null)
            {
                // The trait is read again from the matched instance's runtime type to get that
                // class's own method settings.
                var dt = Parent.GetType().GetCustomAttribute<DocumentsTrait>();
                return dt.GetMetaData(Parameters);
            }
            return null;
        }
    }

    #endregion

    #region Tags

    public class TagsTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes TagJoin rows linking tags to the parent, keyed by the parent's first primary key
        /// when it is a Guid. This code leaves the Tag records themselves untouched.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null) val += TagJoin.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(Tag); } set { } }
    }

    #endregion

    #region Tasks

    public class TasksTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// Deletes tasks whose parent ID is the parent's first key, when that key is a Guid.
        /// </summary>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var val = ValidationResultCollection.Success;
            if (Parent == null) return val;
            var ParentKeys = Parent.PrimaryKeyValues;
            if (ParentKeys.Length <= 0) return val;
            var ParentID = ParentKeys[0] as Guid?;
            if (ParentID != null) val += Task.App.DeleteByParentID(ParentID.Value);
            return val;
        }
        public override Type TargetType { get { return typeof(Task); } set { } }
    }

    #endregion

    /// <summary>
    /// Works out, from a class's JoinTrait, which platform classes carry the corresponding trait.
    /// </summary>
    public class TraitHelper
    {
        public static int[] GetTraitSystemClassIDs<T>() where T : IGalsanexPlatformObject
        {
            return GetTraitSystemClassIDs(typeof(T));
        }
        /// <summary>
        /// Takes the first JoinTrait, inherited ones included, and reads its
        /// CorrespondingTraitType. It then scans the executing assembly for classes that carry that
        /// trait and have a public parameterless constructor, creates each one, and collects the
        /// distinct system class IDs. It returns null when the type has no JoinTrait, but an empty
        /// array when no class matches. For example, two classes that both report ID 5 produce [5].
        /// </summary>
        public static int[] GetTraitSystemClassIDs(Type Type)
        {
            var Attributes = Type.GetCustomAttributes(typeof(JoinTrait), true);
            if (Attributes != null && Attributes.Length > 0)
            {
                var Attr = Attributes[0] as JoinTrait;
                Type trait = Attr.CorrespondingTraitType;
                var SubTypes =
                    from t in System.Reflection.Assembly.GetExecutingAssembly().GetTypes()
                    where
                        ((t.GetCustomAttributes(trait, true) ?? new object[0]).Length > 0) &&
                        (t.GetConstructor(new Type[0]) != null)
                    select t;
                var Types = new List<int>();
                foreach (var st in SubTypes)
                {
                    var stc = Activator.CreateInstance(st) as IGalsanexPlatformObject;
                    if (stc != null)
                    {
                        var id = stc.GetSystemClassId();
                        if (!Types.Contains(id)) Types.Add(id);
                    }
                }
                return Types.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Works like GetTraitSystemClassIDs but also scans Person's assembly; Union drops
        /// duplicate types when both are the same assembly. Each ID is mapped back through
        /// SystemClass.App.GetType, so the list holds registered types, which may differ from the
        /// scanned class. It returns an empty list, not null, when T has no JoinTrait.
        /// </summary>
        public static List<Type> GetOperatingOnTypesFor<T>() where T : IGalsanexPlatformObject
        {
            var Attributes = typeof(T).GetCustomAttributes(typeof(JoinTrait), true);
            if (Attributes == null || Attributes.Length <= 0) return new List<Type>();

            var Types = new List<Type>();
            try
            {
                var Attr = Attributes[0] as JoinTrait;
                Type trait = Attr.CorrespondingTraitType;
                var SubTypes =
                    from t in System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Union(typeof(Person).Assembly.GetTypes())
                    where
                        ((t.GetCustomAttributes(trait, true) ?? new object[0]).Length > 0) &&
                        (t.GetConstructor(new Type[0]) != null)
                    select t;
                foreach (var st in SubTypes)
                {
                    // A failure to construct or resolve one candidate only drops that candidate;
                    // the remaining candidates are still processed.
                    try
                    {
                        var stc = Activator.CreateInstance(st) as IGalsanexPlatformObject;
                        if (stc != null)
                        {
                            var id = stc.GetSystemClassId();
                            var found = SystemClass.App.GetType(id);
                            if (found != null)
                            {
                                if (!Types.Contains(found)) Types.Add(found);
                            }
                        }
                    }
                    catch
                    {
                        //Do not add this parent type.
                    }
                }
            }
            catch (ReflectionTypeLoadException rex)
            {
                // GetTypes throws ReflectionTypeLoadException when some types in an assembly
                // cannot load. The first loader error's message is passed on in a new exception,
                // and when that entry is null the original exception is thrown again.
                var LoaderExceptions = rex.LoaderExceptions;
                var Error = LoaderExceptions.FirstOrDefault();
                if (Error != null)
                    throw new Exception("Unable to load a type in TraitHelper.GetOperatingOnTypesFor<T>: " + Error.Message);
                throw rex;
            }
            return Types;
        }

        /// <summary>
        /// Returns null when no ID is given, the ID has no registered type, or that type is not an
        /// IGalsanexLinqObject. An instance is created only to call the instance method
        /// GetEditorViewType.
        /// </summary>
        public static Type GetEditorViewType(int? ParentSystemClassID)
        {
            if (ParentSystemClassID != null)
            {
                var parentType = SystemClass.App.GetType(ParentSystemClassID.Value);
                if (parentType != null)
                {
                    // CreateInstance needs a public parameterless constructor on the registered
                    // type and throws otherwise.
                    var piApp = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                    if (piApp != null) return piApp.GetEditorViewType();
                }
            }
            return null;
        }
    }

}

/*
 * Stores per-parent values for named settings: each row links a Setting (by SettingID) to a parent
 * given by the string pair ParentID and ParentType, and holds the value as text. The nested App
 * class reads a value by parent and setting key with a query on a fresh PlatformDataContext. Its
 * Set method writes a value under a process-wide lock: it makes sure the Setting row exists, then
 * updates or adds the parent's value row. The explicit ISettingProvider.Get gives code that only
 * holds the interface the same read. Full adds display titles for listings, and
 * SettingValuePickList lists values from App.Search sorted by ParentID.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("SettingValueID", "SettingID", "ParentID", "ParentType", "Value")]
    [SettingValue.CascadingDelete]
    public class SettingValue : GalsanexPlatformObject<SettingValue, Data.tw_SettingValue>, ISettingProvider
    {
        /// <summary>
        /// Primary key, filled with a new Guid when a record is created; it is hidden and disabled,
        /// so it is never edited in forms.
        /// </summary>
        [
        PrimaryKey,
        NewValue(NewValue.SpecialValue.NewID),
        IsRequired,
        NiceName("Setting Value"),
        Sortable,
        DataField,
        DoNotEncode,
        Hidden,
        Disabled
        ]
        public Guid SettingValueID { get; set; }

        /// <summary>
        /// Links the value to its Setting definition, chosen through the inline Setting picklist.
        /// The foreign key names Setting.Title and the SettingTitle display property declared on
        /// Full.
        /// </summary>
        [
        PicklistField(Mode=Common.Admin.Views.PicklistMode.Inline, PicklistName=typeof(Setting.SettingPickList)),
        ForeignKey(typeof(Setting), "Title", "SettingTitle", "Setting"),
        IsRequired,
        NiceName("Setting"),
        Sortable,
        DataField,
        DoNotEncode
        ]
        public Guid SettingID { get; set; }

        /// <summary>
        /// Held as a string of at most 100 characters rather than a Guid, so any kind of parent key
        /// fits; GetCurrentUserSettingValue passes a user's ProviderUserKey converted to text.
        /// </summary>
        [
        IsRequired,
        NiceName("Item Title"),
        Sortable,
        DataField,
        DoNotEncode,
        StringLength(100),
        NewValue(""),
        Searchable
        ]
        public string ParentID { get; set; }


        [
        IsRequired,
        NiceName("Item Type"),
        Sortable,
        DataField,
        DoNotEncode,
        StringLength(50),
        NewValue(""),
        Searchable
        ]
        public string ParentType { get; set; }

        /// <summary>
        /// The setting's value as plain text, at most 255 characters; readers get this string back
        /// unchanged from Get.
        /// </summary>
        [
        IsRequired,
        NiceName("Value"),
        Sortable,
        DataField,
        DoNotEncode,
        StringLength(255),
        NewValue(""),
        Searchable
        ]
        public string Value { get; set; }

        /// <summary>
        /// Created and Modified start at the current time on a new record; the nullable CreatedBy
        /// and ModifiedBy may stay empty.
        /// </summary>
        [
        IsRequired,
        NiceName("Created"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        NewValue(NewValue.SpecialValue.Now),
        DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)
        ]
        public DateTime Created { get; set; }

        [
        NiceName("Created By"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled
        ]
        public Guid? CreatedBy { get; set; }

        [
        IsRequired,
        NiceName("Modified"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled,
        NewValue(NewValue.SpecialValue.Now),
        DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)
        ]
        public DateTime Modified { get; set; }

        [
        NiceName("Modified By"),
        Sortable,
        DataField,
        DoNotEncode,
        Disabled
        ]
        public Guid? ModifiedBy { get; set; }

        public SettingValue() { }

        public SettingValue(Data.tw_SettingValue obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so a command on this context may run for 36000
            // seconds, that is ten hours, before it times out.
            var ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        /// <summary>
        /// Builds a throwaway SettingValue only to reach the instance GetDataContext. Every access
        /// returns a new context, so each caller owns it and must dispose it, as GetSettingValue
        /// does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext =>
            new SettingValue().GetDataContext() as PlatformDataContext;

        public override int GetSystemClassId()
        {
            throw new Exception("The type SettingValue does not have its SystemClassId set!");
        }

        public override string SecurableName => "SettingValue";

        public class App : GalsanexCrudApplicationLogic<SettingValue, Data.tw_SettingValue, Full, Guid, App>
        {
            static List<Data.tw_Setting> _settings_cache = null;
            static List<Data.tw_SettingValue> _setting_values_cache = null;
            static DateTime? _setting_values_last_cached = null;
            /// <summary>
            /// Serialises every call to Set within one process. Because it is internal, other code
            /// in this assembly can take the same lock.
            /// </summary>
            internal static object _setting_values_lock = new object();

            public static PagedResult<Full> GetBySettingID(Guid SettingID, QueryModifier modifier = null)
            {
                // A modifier passed in gets the SettingID filter added to it, so the caller's
                // object is changed; with null, a new modifier is used.
                modifier = modifier ?? new QueryModifier ();
                modifier.AddColumnFilter
                    (new ColumnFilter("SettingID", "System.Guid", SettingID.ToString()));
                return Search(modifier);
            }

            public static SettingValue NewWithSettingID(Guid SettingID)
            {
                // The parameter key matches the SettingID property name, so New receives the
                // setting id for the new record.
                var parameters = new ParameterDictionary ()
                    .AddTo("SettingID", SettingID);

                SettingValue instance = New(parameters);

                return instance;
            }

            /// <summary>
            /// Returns the desired setting for this application.
            /// </summary>
            /// <param name="ParentID">Represents the object to which this key value setting applies.</param>
            /// <param name="Key">The desired setting to retrieve</param>
            /// <returns></returns>
            public static string Get(string ParentID, string Key)
            {
                ValidateParameter.EnsureStringExists<SettingValue>(ParentID, "ParentID", "Get");
                ValidateParameter.EnsureStringExists<SettingValue>(Key, "Key", "Get");

                // Returns null both when no row matches and when no connection string is
                // configured, because GetSettingValue returns null in either case.
                SettingValue value = GetSettingValue(ParentID, Key);

                if (value != null)
                    return value.Value;
                else return null;
            }

            /// <summary>
            /// Get the value of a setting by its parent and key 
            /// </summary>
            /// <param name="ParentID">The ParentID of the object containing the specified setting.</param>
            /// <param name="Key">The key for the setting desired.</param>
            /// <returns></returns>
            public static string GetValue(string ParentID, string Key)
            {
                return Get(ParentID, Key);
            }

            /// <summary>
            /// Get the SettingValue of the current user.
            /// </summary>
            /// <param name="key">The setting key.</param>
            /// <returns></returns>
            public static string GetCurrentUserSettingValue(string key)
            {
                // Without a current user, this returns null instead of reading a value. With a
                // user, the parent id is the user's ProviderUserKey as a string.
                var membershipUser = PermissionHelper.GetUser();

                if (membershipUser != null)
                {
                    return GetValue(membershipUser.ProviderUserKey.ToString(), key);
                }

                return null;
            }

            /// <summary>
            /// Returns the desired setting for this application.
            /// </summary>
            /// <param name="ParentID">Represents the object to which this key value setting applies.</param>
            /// <param name="Key">The desired setting to retrieve</param>
            /// <returns></returns>
            public static SettingValue GetSettingValue(string ParentID, string Key)
            {
                Galsanex.Common.Lib.ValidateParameter.EnsureStringExists<SettingValue>(ParentID, "ParentID", "Get");
                Galsanex.Common.Lib.ValidateParameter.EnsureStringExists<SettingValue>(Key, "Key", "Get");

                // With an empty connection string, no query is run and the caller gets null, the
                // same as when the value is missing.
                if (!string.IsNullOrEmpty(new SettingValue().GetConnectionString()))
                {
                    using (var ctx = NewDataContext)
                    {
                        // The key is matched through the joined Setting row, not on the value
                        // itself. If one parent has several values for the same key, the oldest
                        // is returned, the one Set updates.
                        return
                             (from sv in ctx.tw_SettingValues
                              where sv.ParentID == ParentID
                                 && sv.tw_Setting.Key == Key
                              orderby sv.Created, sv.SettingValueID
                              select new SettingValue(sv) { ParentID = sv.ParentID })
                                .FirstOrDefault();
                    }
                }
                else return null;
            }

            /// <summary>
            /// Saves Value as the parent's value of the setting with this Key. A missing Setting
            /// row is first added from the setting class (Setting.App.Reconcile); the parent's
            /// value row is updated, or added when it has none. With OnlyWhenMissing (a default
            /// being written) a value already stored is kept. Writes are serialised, and the value
            /// is read again under the lock, so requests writing the same missing default at once
            /// add one Setting row and one value row.
            /// </summary>
            public static ValidationResultCollection Set(string ParentID, string ParentType, string Key, string Value, ClientSettings.ISetting setting, bool OnlyWhenMissing = false)
            {
                ValidateParameter.EnsureStringExists<SettingValue>(ParentID, "ParentID", "Set");
                ValidateParameter.EnsureStringExists<SettingValue>(Key, "Key", "Set");

                lock (_setting_values_lock)
                {
                    var result = ValidationResultCollection.Success;
                    // The Setting lookup happens inside the lock, so a Setting added by Reconcile
                    // in another call is already visible here.
                    var db_setting = Setting.App.Get(Key);
                    // Reconcile runs only when the caller passes a setting definition; otherwise a
                    // key with no Setting row cannot be written.
                    if (db_setting == null && setting != null)
                    {
                        result += Setting.App.Reconcile(setting);
                        db_setting = Setting.App.Get(Key);
                    }
                    // If the Setting is still missing, nothing is written. The result returned may
                    // still carry messages from Reconcile.
                    if (db_setting == null)
                        return result;

                    SettingValue value = GetSettingValue(ParentID, Key);
                    // With OnlyWhenMissing, any stored value is kept, even an empty one, because
                    // the test is on whether the row exists.
                    if (value != null && OnlyWhenMissing)
                        return result;
                    // A new row starts from NewWithSettingID with the Setting's id. ParentID,
                    // ParentType and Value are then set on both new and existing rows, and the
                    // same Update call saves either one.
                    value = value ?? NewWithSettingID(db_setting.SettingID);
                    value.ParentID = ParentID;
                    value.ParentType = ParentType;
                    value.Value = Value;
                    result += Update(value);
                    return result;
                }
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                // Any object that is not a SettingValue passes through with a success result.
                SettingValue val_delete = to_delete as SettingValue;
                if (val_delete == null)
                    return results;

                // The scope completes only when the results are successful; otherwise it is
                // disposed without completing.
                using (var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string deleteMessage = "";
                    if (!(String.IsNullOrEmpty((deleteMessage))) && (results.WasSuccessful))
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel =
                  Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.YesNoBack,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + deleteMessage
                        });

                    if (results.WasSuccessful)
                    {
                        scope.Complete();
                    }

                    return results;
                }
            }


        }

        #region [Methods]
        /// <summary>
        /// An explicit interface member, reachable only through an ISettingProvider reference. It
        /// validates its arguments as App.Get does and returns the stored text, or null when no row
        /// is found.
        /// </summary>
        string ISettingProvider.Get(string ParentID, string Key)
        {
            Galsanex.Common.Lib.ValidateParameter.EnsureStringExists<SettingValue>(ParentID, "ParentID", "Get");
            Galsanex.Common.Lib.ValidateParameter.EnsureStringExists<SettingValue>(Key, "Key", "Get");

            SettingValue value = App.GetSettingValue(ParentID, Key);

            if (value != null)
                return value.Value;
            else return null;
        }
        #endregion

        [XmlType("SettingValueFull", Namespace="https://www.sis-vendor.example/schemas/SettingValueFull")]
        public class Full : SettingValue, Common.Lib.Application.IExtend<SettingValue, Full>
        {
            public Full() { }

            /// <summary>
            /// The object and array constructors copy their input onto the new instance through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) : base() { ApplicationCommon.Apply(this, obj); }

            public Full(Object[] args) : base() { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// SettingTitle and ParentTitle are display fields for listings; they are not on the
            /// base class.
            /// </summary>
            [DataField, NiceName("Setting")]
            public string SettingTitle { get; set; }

            [DataField, NiceName("Parent")]
            public string ParentTitle { get; set; }
        }


        public class SettingValuePickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var picklistItems = new List<PickListItem>();

                QueryModifier queryModifier = QueryModifier.EnsureDefaultSorting(null, "ParentID");

                PagedResult<Full> FetchedItems = null; bool DoSearch = true;

                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                if (DoSearch)
                    FetchedItems = App.Search(queryModifier);

                // An empty or missing result gives a single "None to display" item with a null
                // value, so the list is never empty.
                if (FetchedItems == null || FetchedItems.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                // Each item shows the ParentID as its text and carries the SettingValueID as its
                // value.
                foreach (Full i in FetchedItems)
                    picklistItems.Add(new PickListItem(i.ParentID.ToString(), i.SettingValueID.ToString()));

                return picklistItems;
            }

            /// <summary>
            /// The setter ignores assignments, so the type operated on always stays SettingValue.
            /// </summary>
            public override Type OperatingOnType { get => typeof(SettingValue); set { } }

            public override Type FinderType => typeof(Galsanex.Platform.Application.Views.SettingValueView);
        }
    }

}

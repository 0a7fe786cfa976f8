/*
 * Defines the SystemMessage business object over tw_SystemMessage rows. It also holds static
 * helpers that pick messages for the signed-in user, record acknowledgements as
 * tw_SystemMessageUsers rows, and keep a short-lived per-user progress string in the ASP.NET
 * cache. Acknowledgement rows hide messages from the unacknowledged queries. They also drive the
 * delete hook, which warns about them on a first delete and removes them once the delete is
 * confirmed. The helpers that query directly each open their own data context through
 * NewDataContext and dispose it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Xml.Serialization;

using System.Transactions;

using System.Data.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using Galsanex.Common.Admin.Views;

using System.Web;
using System.Web.Caching;

namespace Galsanex.Platform.Application
{
    [SystemMessage.CascadingDelete]
    public class SystemMessage : GalsanexPlatformObject<SystemMessage, Data.tw_SystemMessage>
    {
        /// <summary>
        /// Each call returns a new context with a command timeout of 36000 seconds (ten hours), so
        /// whoever calls it owns and must dispose the result.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
    
        /// <summary>
        /// A throwaway SystemMessage exists only to reach GetDataContext, so each read gets a fresh
        /// context. The as cast would yield null if an override returned a different context type.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new SystemMessage().GetDataContext() as PlatformDataContext; }
        }   
        
        /// <summary>
        /// The SystemClassId is not set for this type; always throws.
        /// </summary>
        public override int GetSystemClassId() { throw new Exception("The type SystemMessage does not have its SystemClassId set!"); } 
        
        /// <summary>
        /// Gets the name of the class as a string (e.g., SomeExampleObject).
        /// </summary>
        public override string SecurableName { get { return "SystemMessage"; } }

        /// <summary>
        /// Subclassed for custom bussiness logic goes here.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<SystemMessage,
                                                         Data.tw_SystemMessage,
                                                         SystemMessage.Full,
                                                         System.Guid,
                                                         SystemMessage.App>
        {
            #region Static convenience methods (delegation to data layer, etc.)
            /// <summary>
            /// Returns null when no user is signed in. Returns an empty dictionary when the user
            /// has acknowledged every message. Otherwise returns the SystemMessageID and Message of
            /// the unacknowledged message with the earliest ScheduledDate. No Type, schedule or
            /// expiry filter is applied here.
            /// </summary>
            public static ParameterDictionary GetLatestUnacknowledgedForCurrentUser()
            {
                Guid? id = PermissionHelper.CurrentUserID;

                if (id != null)
                {
                    ParameterDictionary rv = new ParameterDictionary();

                    using (PlatformDataContext ctx = SystemMessage.NewDataContext)
                    {
                        // The inner query lists the IDs this user has acknowledged. Ascending
                        // order then makes FirstOrDefault pick the oldest remaining message: with
                        // unacknowledged messages scheduled at 09:00 and 10:00, the 09:00 one is
                        // returned.
                        SystemMessage latest = ctx.tw_SystemMessages.Where(sm => !ctx.tw_SystemMessageUsers.Where(u => u.UserID == id.Value).Select(u => u.SystemMessageID).Contains(sm.SystemMessageID))
                                                                    .OrderBy(sm => sm.ScheduledDate)
                                                                    .Select(sm => new SystemMessage(sm))
                                                                    .FirstOrDefault();

                        if (latest != null)
                        {
                            rv["SystemMessageID"] = latest.SystemMessageID;
                            rv["Message"] = latest.Message;
                        }
                    }

                    return rv;
                }

                return null;
            }

            /// <summary>
            /// Records that the current user has seen a message. It writes at most one row per user
            /// and message, and returns Success without writing when no user is signed in or a row
            /// already exists.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection AcknowledgeMessage(System.Guid SystemMessageID)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                
                Guid? id = PermissionHelper.CurrentUserID;

                if (id == null)
                    return results;

                using (PlatformDataContext ctx = SystemMessage.NewDataContext)
                {
                    // Looking for an existing row first keeps a second acknowledgement from
                    // inserting a duplicate user/message pair.
                    var existing = ctx.tw_SystemMessageUsers.Where(x => x.SystemMessageID == SystemMessageID && x.UserID == id.Value)
                                                            .FirstOrDefault();

                    if (existing == null)
                    {
                        SystemMessageUser smu = SystemMessageUser.App.NewWithSystemMessageID(SystemMessageID);
                        smu.UserID = id.Value;
                        // The acknowledgement time is stored in UTC.
                        smu.AcknowledgedDate = DateTime.UtcNow;
                        // Results from the save are merged in, so any validation failure from
                        // SystemMessageUser.App.Update reaches the caller.
                        results += SystemMessageUser.App.Update(smu);
                    }

                    return results;
                }
            }

            /// <summary>
            /// Member names are the strings stored in the Type column, because the filter matches
            /// on Enum.GetName. Renaming a member stops it matching existing rows.
            /// </summary>
            public enum SystemMessageTypes
            {
                Dashboard,
                ImmediateAlert,
                LockAlert,
                Login,
                AfterLogin,
                BellMenu,
                Progress,
            }

            public static List<SystemMessage> GetDashboardMessagesForCurrentUser()
            {
                 return GetForCurrentUserByType(SystemMessageTypes.Dashboard,
                                                ExcludeAcknowledged: true);
            }

            /// <summary>
            /// Returns null when no user is signed in. Otherwise it keeps messages of the given
            /// Type whose ScheduledDate is no later than two days from now and which have not
            /// expired by text comparison. It can optionally drop those this user acknowledged,
            /// then sorts the rest newest scheduled first.
            /// </summary>
            private static List<SystemMessage> GetForCurrentUserByType(SystemMessageTypes Type,
                                                                       bool               ExcludeAcknowledged)
            {
                Guid? userid = PermissionHelper.CurrentUserID;

                if (userid == null)
                    return null;

                string type = Enum.GetName(typeof(SystemMessageTypes), Type);

                using (var ctx = SystemMessage.NewDataContext)
                {
                    // Despite the name, this is two days ahead of the current UTC time, so
                    // messages scheduled up to 48 hours in the future are already returned.
                    DateTime utcnow = System.DateTime.UtcNow.AddDays(2);
                    // ExpirationDate is stored as text, so expiry is a text comparison. A message
                    // stays listed while its ExpirationDate sorts after this ToProperString
                    // rendering of the current time. A null or empty ExpirationDate never expires.
                    string expires = System.DateTime.UtcNow.ToProperString();

                    var all = ctx.tw_SystemMessages.Where(x => x.Type == type && x.ScheduledDate <= utcnow)
                                                   .Where(x => x.ExpirationDate == null || x.ExpirationDate == "" || string.Compare(x.ExpirationDate, expires) > 0);

                    if (ExcludeAcknowledged)
                    {
                        // The subquery matches both message and user, so only this user's own
                        // acknowledgement hides a message.
                        all = all.Where(x => !ctx.tw_SystemMessageUsers.Where(u => u.SystemMessageID == x.SystemMessageID && u.UserID == userid.Value).Select(u => u.SystemMessageID).Contains(x.SystemMessageID));
                    }

                    // ToList runs the query while the context is still open; returning the
                    // deferred query would fail once the using block disposes ctx.
                    return all.Select(x => new SystemMessage(x) { ScheduledDate = x.ScheduledDate })
                              .OrderByDescending(x => x.ScheduledDate)
                              .ToList();
                }
            }

            /// <summary>
            /// Removes the current user's progress entry. It does nothing outside a web request or
            /// with no signed-in user, and any exception from Remove is swallowed.
            /// </summary>
            public static void DumpProgressMessage()
            {
                var userid = PermissionHelper.CurrentUserID;

                var cache = HttpContext.Current?.Cache;

                if (userid != null && cache != null)
                {
                    // All three progress helpers build the same key from the user ID, so each user
                    // has a separate entry and concurrent users do not overwrite each other.
                    string key = $"progress.message.{userid}";

                    try
                    {
                        cache.Remove(key);

                    }
                    catch { }
                }
            }
            
            /// <summary>
            /// Stores Message with an absolute expiry one minute after the write and no sliding
            /// expiry. Writing again replaces the value and restarts the minute.
            /// </summary>
            public static void WriteQuickProgressMessage(string Message)
            {
                var userid = PermissionHelper.CurrentUserID;

                var cache = HttpContext.Current?.Cache;

                if (userid != null && cache != null)
                {
                    string key = $"progress.message.{userid}";

                    cache.Insert(key, Message, null, System.DateTime.UtcNow.AddMinutes(1), TimeSpan.Zero);
                }
            }

            /// <summary>
            /// Returns null when there is no request or user, or when the entry has expired or been
            /// dumped.
            /// </summary>
            public static string GetLatestProgressMessage()
            {
                var userid = PermissionHelper.CurrentUserID;

                var cache = HttpContext.Current?.Cache;

                if (userid != null && cache != null)
                {
                    string key = $"progress.message.{userid}";

                    return cache[key] as string;
                }

                return null;
            }

            #endregion
        }
        
        #region Business/Financial Filters
        public class SystemFilters
        {
        
        }
        #endregion
        
        #region Cascading Deletes
        
        /// <summary>
        /// Runs before a SystemMessage is deleted. Without confirmation it counts the message's
        /// acknowledgement rows and adds a warning asking the user to confirm. With confirmation it
        /// deletes each of those rows first.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(System.Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                // Objects of any other type pass through as Success.
                SystemMessage to_delete_obj = to_delete as SystemMessage;

                if (to_delete_obj == null)
                    return results;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    string warning = "";
                    int count = 0;

                    // Pull all SystemMessageUsers for this object and check if we need to show a warning or delete
                    Galsanex.Common.Lib.PagedResult<SystemMessageUser.Full> smu_res = SystemMessageUser.App.GetBySystemMessageID(to_delete_obj.SystemMessageID, null);

                    if (smu_res != null && smu_res.TotalRecords > 0)
                    {
                        // Confirmed is the second pass, after the user has accepted the warning.
                        if (Confirmed) // Delete this object and all matching objects
                        {
                            // Each row is deleted through the generic CRUD Delete with Confirmed
                            // set to true. Results accumulate, so one failure keeps the
                            // transaction from completing.
                            foreach (var item in smu_res)
                                results += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<SystemMessageUser, tw_SystemMessageUser, SystemMessageUser.Full, System.Guid, SystemMessageUser.App>.Delete(item.SystemMessageUserID, true);
                        }
                        else
                        {
                            // Example: with 3 acknowledgement rows the warning reads "<b>3</b>
                            // System Message Users will also be deleted." after the confirmation
                            // question.
                            count = smu_res.TotalRecords.GetValueOrDefault();

                            if (count > 0)
                                warning += string.Format("<b>{0}</b> System Message Users will also be deleted.<br/>", count);

                        }
                    }

                    // The warning is only filled in on the unconfirmed path, so a confirmed delete
                    // never gets this prompt.
                    if (!string.IsNullOrEmpty(warning) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

                    // If Complete is skipped, disposing the scope rolls back any child deletes
                    // already made.
                    if(results.WasSuccessful)
                        ts.Complete();

                    return results;
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Full is the extended view type. Its constructors copy values from an object or an
        /// argument array through ApplicationCommon.Apply.
        /// </summary>
        [XmlType("SystemMessageFull", Namespace = "https://www.jalmevo.com/schemas/SystemMessageFull")]
        public class Full : SystemMessage, IExtend<SystemMessage, Full>
        {
            public Full() : base() { }
            public Full(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }
           
        }

        /// <summary>
        /// Primary key, given a new Guid on creation and shown as hidden and disabled in admin
        /// views.
        /// </summary>
        [NiceName("System Message"),
        PrimaryKey,
        Sortable,
        NewValue(NewValue.SpecialValue.NEW_GUID),
        IsRequired,
        DataField,
        DoNotEncode,
        Hidden,
        Common.Admin.Views.Disabled]
        public System.Guid SystemMessageID { get; set; }
        
        /// <summary>
        /// Holds a SystemMessageTypes member name; the query helpers compare it as an exact string.
        /// </summary>
        [NiceName("Type"),
        Sortable,
        SystemMessagesTypesPickList,
        Searchable,
        StringLength(100),
        NewValue(""),
        IsRequired,
        DataField,
        DoNotEncode]
        public String Type { get; set; }
        
        /// <summary>
        /// Defaults to the current UTC time. The query helpers use it both for the two-day
        /// look-ahead and for ordering.
        /// </summary>
        [NiceName("Scheduled Date"),
        Sortable,
        NewValue(NewValue.SpecialValue.NEW_UTC_NOW),
        ManagedDateTime,
        IsRequired,
        DataField,
        DoNotEncode,
        Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime ScheduledDate { get; set; }
        
        [NiceName("Title"),
        Sortable,
        Searchable,
        StringLength(100),
        NewValue(""),
        IsRequired,
        DataField,
        DoNotEncode]
        public String Title { get; set; }
        
        [NiceName("Message"),
        Searchable,
        NewValue(""),
        IsRequired,
        DataField,
        DoNotEncode,
        IsTextArea]
        public String Message { get; set; }
        
        /// <summary>
        /// Stored as text of up to 50 characters. Expiry is decided by comparing it as a string
        /// with ToProperString of the current UTC time, so values must be in a format that sorts
        /// the same way.
        /// </summary>
        [NiceName("Expiration Date"),
        Sortable,
        Searchable,
        ManagedDate,
        StringLength(50),
        NewValue(""),
        DataField,
        DoNotEncode]
        public String ExpirationDate { get; set; }
        
        [NiceName("Created"),
        Sortable,
        NewValue(NewValue.SpecialValue.NEW_UTC_NOW),
        IsRequired,
        DataField,
        DoNotEncode,
        Common.Admin.Views.Disabled]
        public DateTime Created { get; set; }
        
        [NiceName("Created By"),
        Sortable,
        DataField,
        DoNotEncode,
        Common.Admin.Views.Disabled]
        public System.Guid? CreatedBy { get; set; }
        
        [NiceName("Modified"),
        Sortable,
        NewValue(NewValue.SpecialValue.NEW_UTC_NOW),
        IsRequired,
        DataField,
        DoNotEncode,
        Common.Admin.Views.Disabled]
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By"),
        Sortable,
        DataField,
        DoNotEncode,
        Common.Admin.Views.Disabled]
        public System.Guid? ModifiedBy { get; set; }

        public SystemMessage() : base() { }
        public SystemMessage(Data.tw_SystemMessage obj) : base(obj) { }
        
        /// <summary>
        /// Offers messages as items labelled by Title with the SystemMessageID as value, sorted by
        /// Title. A SystemMessageID in the key limits the search to that message.
        /// </summary>
        public class SystemMessagePickList : PickList
        {
		    public override List<PickListItem> GetItems(object key)
		    {
			    List<PickListItem> rv = new List<PickListItem>();

				   QueryModifier qm = QueryModifier.EnsureDefaultSorting(null,  "Title");
                   PagedResult<SystemMessage.Full> objs = null;
			    bool canSeeAny = true;

			    // A key that is not a ParameterDictionary becomes an empty one, so all messages
			    // are searched.
			    ParameterDictionary p = key as ParameterDictionary ?? new ParameterDictionary();

			    if (p != null && p.ContainsKey("SystemMessageID"))
			    {
				    object primaryKey = p["SystemMessageID"];

				    if (primaryKey != null) qm.AddSearch("SystemMessageID", primaryKey.ToString());
			    }

			    // canSeeAny is set to true above and never changed, so Search always runs.
			    if (canSeeAny) objs = App.Search(qm);

			    // An empty or missing result gives a single placeholder item rather than an empty
			    // list.
			    if (objs == null || objs.TotalRecords == 0) {
				    return new List<PickListItem>() { new Galsanex.Common.Admin.Views.PickListItem("None to display") };
			    }

			    foreach (SystemMessage.Full obj in objs)
			    {
			    { rv.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.SystemMessageID))); }
			    }

			    return rv;
		    }

		    public override Type OperatingOnType
		    {
			    get { return typeof(SystemMessage); }
			    // Assignments are ignored, so the operating type stays SystemMessage.
			    set {}
		    }

		    /// <summary>
		    /// SystemMessageView is the view type reported as the finder for this pick list.
		    /// </summary>
		    public override System.Type FinderType { get { return typeof(SystemMessageView); } }

        }
    }
}

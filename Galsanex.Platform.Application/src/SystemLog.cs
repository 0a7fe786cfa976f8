/*
 * Writes application log rows of message, stack trace and user to a table, for exceptions,
 * validation outcomes and free-text notes. Each helper fills a new SystemLog and passes it to
 * Insert. Insert copies the fields into a table row and submits it outside any ambient
 * transaction, so log rows are not lost when the surrounding work rolls back. The class also
 * serves as an ISystemLogger for code that only holds that interface, and offers a pick list over
 * log messages.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using System.Web;
using System.Web.Security;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("SystemLogID", "Occurred", "Username", "Message", "StackTrace")]
    public class SystemLog : 
        GalsanexPlatformObject<SystemLog, tw_SystemLog>,
        ISystemLogger
    {
        #region Extended
        public class App : GalsanexCrudApplicationLogic<SystemLog, tw_SystemLog, SystemLog.Full, Guid, SystemLog.App>
        {

            /// <summary>
            /// Emails the message to a fixed support mailbox and then logs it with the stack trace
            /// "None". Any failure in either step is swallowed, so this never throws to the caller.
            /// </summary>
            public static void SendEmergencyEmail(string Subject, string Message)
            {
                try
                {
                    string to = "support@vendor.example";
                    EmailAccount.App.SendEndUserEmail(to, Subject, Message, true, "Send Emergency Email", true, true);
                    SystemLog.App.Quick(Message, "None");
                }
                catch { }
            }


            /// <summary>
            /// A null exception is ignored. Otherwise one row is written with the exception's
            /// message, stack trace, and the current user's name when one is signed in.
            /// </summary>
            public static void Exception(Exception ex)
            {
                if (ex == null)
                    return;

                SystemLog log = New();
                log.Message = ex.Message;
                log.StackTrace = ex.StackTrace;

                // Unlike LogResults, a failure here is not caught and reaches the caller.
                MembershipUser user = PermissionHelper.GetUser();
                if (user != null)
                    log.Username = user.UserName;

                Insert(log);
            }

            public static void LogException(Exception ex)
            {
                SystemLog.App.Exception(ex);
            }

            /// <summary>
            /// On success it writes one "Success" row. On failure it writes one row per exception,
            /// warning or fatal result, so a failed collection with none of those writes nothing.
            /// </summary>
            public static void LogResults(string DescribeWhatWasGoingOnWhenThisHappened, ValidationResultCollection results)
            {
                if (results == null)
                    return;

                MembershipUser user = null;
                // A failed user lookup is swallowed, so logging still proceeds without a username.
                try
                {
                    user = Galsanex.Common.Lib.PermissionHelper.GetUser();
                }
                catch { }

                if (results.WasSuccessful)
                {
                    SystemLog log = New();
                    // The time is set explicitly in UTC here; the other helpers keep whatever
                    // Occurred value New() gave.
                    log.Occurred = DateTime.UtcNow;
                    log.Message = String.Format("Success: {0}", DescribeWhatWasGoingOnWhenThisHappened);
                    if (user != null)
                        log.Username = user.UserName;
                    Insert(log);
                }
                else
                {
                    foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
                    {
                        SystemLog log = New();
                        log.Occurred = DateTime.UtcNow;
                        log.Message = String.Format("ERRROR: {0}: {1}", DescribeWhatWasGoingOnWhenThisHappened, r.Message);
                        if (user != null)
                            log.Username = user.UserName;
                        Insert(log);
                    }
                }
            }

            /// <summary>
            /// Each call opens its own context and commits a single row. The row's fields come from
            /// the log object by property copy.
            /// </summary>
            public static void Insert(SystemLog log)
            {
                using (PlatformDataContext ctx = SystemLog.NewDataContext)
                {
                    tw_SystemLog _sl = new tw_SystemLog();
                    _sl.CopyProperties(log);
                    // The suppressing scope means SubmitChanges does not take part in any
                    // transaction the caller has open, so the row stays written even if that
                    // transaction rolls back.
                    using (new TransactionScope(TransactionScopeOption.Suppress))
                    {
                        ctx.tw_SystemLogs.InsertOnSubmit(_sl);
                        ctx.SubmitChanges();
                    }
                }
            }

            /// <summary>
            /// Writes a bare message row. The stack trace is left null unless one is given.
            /// </summary>
            public static void Quick(string Message, string StackTrace = null)
            {
                SystemLog log = New();
                log.Message = Message;
                log.StackTrace = StackTrace;

                Insert(log);
            }

        }
        #endregion

        #region Full
        [XmlType("SystemLogFull", Namespace = "https://www.vendor.example/schemas/SystemLogFull")]
        public class Full : SystemLog, IExtend<SystemLog, SystemLog.Full>
        {
            public Full() : base() { }
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }
        }
        #endregion

        #region Support Classes
        public class SystemFilters
        {
        }
        #endregion

        #region Constructors
        public SystemLog() { }
        public SystemLog(tw_SystemLog obj) : base(obj) { }
        #endregion

        #region ISystemLogger
        /// <summary>
        /// Explicit interface member: callers holding ISystemLogger reach the same static path,
        /// which ignores null.
        /// </summary>
        void ISystemLogger.LogException(Exception ex)
        {
            SystemLog.App.LogException(ex);
        }
        #endregion

        #region Custom Code
        /// <summary>
        /// Every context built here gets a command timeout of 36000 seconds.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read creates a new context from a throwaway instance; the caller must dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new SystemLog().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Any call asking this type for its own class ID throws.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type SystemLog does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "SystemLog"; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The key is a new Guid made on the client, so rows can be built before insert without a
        /// database round trip.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("System Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid SystemLogID { get; set; }

        /// <summary>
        /// Defaults to the current time on creation. Forms show only the date part.
        /// </summary>
        [IsRequired]
        [NiceName("Occurred")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime Occurred { get; set; }

        [IsRequired]
        [NiceName("Message")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public string Message { get; set; }

        [NiceName("Stack Trace")]
        [DataField]
        [DoNotEncode]
        public string StackTrace { get; set; }

        [NiceName("Username")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public string Username { get; set; }
        #endregion

        #region Pick List
        public class SystemLogPickList : PickList
        {
            public override Type OperatingOnType
            {
                get { return typeof(SystemLog); }
                // The setter ignores assignments, so the pick list always operates on SystemLog.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.SystemLogView); }
            }

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier qm = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Message");
                PagedResult<SystemLog.Full> result = null;

                result = SystemLog.App.Search(qm);

                // An empty result gives a single placeholder item with a null value instead of an
                // empty list.
                if (result == null || result.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }


                // Each item shows the message text and carries the log's Guid as a string, in the
                // message order set by the query modifier.
                foreach (SystemLog.Full x in result)
                    items.Add(new PickListItem(x.Message.ToString(), x.SystemLogID.ToString()));
                return items;
            }
        }
        #endregion
    }
}

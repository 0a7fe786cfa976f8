/*
 * Maps one row of dbo.tw_UserAction, which records a user action: when it happened, the client and
 * user, the host, page, site type, agent, browser and IP, an action type, a view name and its
 * parameters. Each property follows the same LINQ to SQL pattern, raising PropertyChanging before
 * and PropertyChanged after a real change so a DataContext can track edits. The static Add builds
 * a record from its arguments and stamps it with a new ID, the current UTC time and the client ID
 * from a client setting. It then inserts the record and submits at once inside its own context.
 * Nothing here sets ParametersZipped, so rows from Add leave it null.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// LINQ to SQL maps the class to this table; each Column's Storage names the private field it
    /// reads and writes directly when loading rows, bypassing the setters.
    /// </summary>
    [Table(Name = "dbo.tw_UserAction")]
    public class tw_UserAction : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields named by the Storage strings below; renaming one without updating its
        /// string breaks the mapping.
        /// </summary>
        private Guid _UserActionID;

        private DateTime _OccurredAt;

        private Guid _ClientID;

        private System.Nullable<Guid> _UserID;

        private string _Username;

        private string _UserHost;

        private string _UserPage;

        private string _SiteType;

        private string _UserAgent;

        private string _UserBrowser;

        private string _UserIP;

        private string _UserActionType;

        private string _ViewName;

        private string _Parameters;

        private System.Data.Linq.Binary _ParametersZipped;

        public tw_UserAction()
        {
        }

        /// <summary>
        /// Primary key, not marked database-generated; Add fills it with Guid.NewGuid().
        /// </summary>
        [Column(Storage = "_UserActionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid UserActionID
        {
            get
            {
                return this._UserActionID;
            }
            // Raises events only when the value differs, so assigning the same Guid does nothing;
            // every setter here keeps this order: changing, assign, changed.
            set
            {
                if ((this._UserActionID != value))
                {
                    this.SendPropertyChanging();
                    this._UserActionID = value;
                    this.SendPropertyChanged("UserActionID");
                }
            }
        }

        [Column(Storage = "_OccurredAt", DbType = "DateTime NOT NULL")]
        public DateTime OccurredAt
        {
            get
            {
                return this._OccurredAt;
            }
            set
            {
                if ((this._OccurredAt != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredAt = value;
                    this.SendPropertyChanged("OccurredAt");
                }
            }
        }

        [Column(Storage = "_ClientID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ClientID
        {
            get
            {
                return this._ClientID;
            }
            set
            {
                if ((this._ClientID != value))
                {
                    this.SendPropertyChanging();
                    this._ClientID = value;
                    this.SendPropertyChanged("ClientID");
                }
            }
        }

        /// <summary>
        /// The only nullable key column; the lifted != treats null and null as equal, so setting
        /// null again raises no events.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [Column(Storage = "_Username", DbType = "NVarChar(200)")]
        public string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                if ((this._Username != value))
                {
                    this.SendPropertyChanging();
                    this._Username = value;
                    this.SendPropertyChanged("Username");
                }
            }
        }

        /// <summary>
        /// NOT NULL with CanBeNull = false, as for UserPage, UserAgent, UserBrowser and UserIP; a
        /// null value here fails when the row is submitted.
        /// </summary>
        [Column(Storage = "_UserHost", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string UserHost
        {
            get
            {
                return this._UserHost;
            }
            set
            {
                if ((this._UserHost != value))
                {
                    this.SendPropertyChanging();
                    this._UserHost = value;
                    this.SendPropertyChanged("UserHost");
                }
            }
        }

        /// <summary>
        /// The column allows 200 characters, but Add cuts values to 100 before inserting.
        /// </summary>
        [Column(Storage = "_UserPage", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
        public string UserPage
        {
            get
            {
                return this._UserPage;
            }
            set
            {
                if ((this._UserPage != value))
                {
                    this.SendPropertyChanging();
                    this._UserPage = value;
                    this.SendPropertyChanged("UserPage");
                }
            }
        }

        [Column(Storage = "_SiteType", DbType = "NVarChar(20)")]
        public string SiteType
        {
            get
            {
                return this._SiteType;
            }
            set
            {
                if ((this._SiteType != value))
                {
                    this.SendPropertyChanging();
                    this._SiteType = value;
                    this.SendPropertyChanged("SiteType");
                }
            }
        }

        [Column(Storage = "_UserAgent", DbType = "NVarChar(2000) NOT NULL", CanBeNull = false)]
        public string UserAgent
        {
            get
            {
                return this._UserAgent;
            }
            set
            {
                if ((this._UserAgent != value))
                {
                    this.SendPropertyChanging();
                    this._UserAgent = value;
                    this.SendPropertyChanged("UserAgent");
                }
            }
        }

        [Column(Storage = "_UserBrowser", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string UserBrowser
        {
            get
            {
                return this._UserBrowser;
            }
            set
            {
                if ((this._UserBrowser != value))
                {
                    this.SendPropertyChanging();
                    this._UserBrowser = value;
                    this.SendPropertyChanged("UserBrowser");
                }
            }
        }

        /// <summary>
        /// Unlike UserPage, Add passes this value through without shortening it, so it must fit
        /// NVarChar(20).
        /// </summary>
        [Column(Storage = "_UserIP", DbType = "NVarChar(20) NOT NULL", CanBeNull = false)]
        public string UserIP
        {
            get
            {
                return this._UserIP;
            }
            set
            {
                if ((this._UserIP != value))
                {
                    this.SendPropertyChanging();
                    this._UserIP = value;
                    this.SendPropertyChanged("UserIP");
                }
            }
        }

        [Column(Storage = "_UserActionType", DbType = "NVarChar(100)")]
        public string UserActionType
        {
            get
            {
                return this._UserActionType;
            }
            set
            {
                if ((this._UserActionType != value))
                {
                    this.SendPropertyChanging();
                    this._UserActionType = value;
                    this.SendPropertyChanged("UserActionType");
                }
            }
        }

        [Column(Storage = "_ViewName", DbType = "NVarChar(1000)")]
        public string ViewName
        {
            get
            {
                return this._ViewName;
            }
            set
            {
                if ((this._ViewName != value))
                {
                    this.SendPropertyChanging();
                    this._ViewName = value;
                    this.SendPropertyChanged("ViewName");
                }
            }
        }

        [Column(Storage = "_Parameters", DbType = "NVarChar(MAX)")]
        public string Parameters
        {
            get
            {
                return this._Parameters;
            }
            set
            {
                if ((this._Parameters != value))
                {
                    this.SendPropertyChanging();
                    this._Parameters = value;
                    this.SendPropertyChanged("Parameters");
                }
            }
        }

        /// <summary>
        /// UpdateCheck.Never keeps this blob out of LINQ to SQL's optimistic concurrency comparison
        /// on update.
        /// </summary>
        [Column(Storage = "_ParametersZipped", DbType = "VarBinary(MAX)", UpdateCheck = UpdateCheck.Never)]
        public System.Data.Linq.Binary ParametersZipped
        {
            get
            {
                return this._ParametersZipped;
            }
            set
            {
                if ((this._ParametersZipped != value))
                {
                    this.SendPropertyChanging();
                    this._ParametersZipped = value;
                    this.SendPropertyChanged("ParametersZipped");
                }
            }
        }

        /// <summary>
        /// A DataContext subscribes to these two events to learn which entities changed.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called by every setter before the field changes; it passes the shared empty-named args,
        /// so handlers learn that something changed but not which property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Called after the field is updated, with the property name as a string literal; renaming
        /// a property means updating its literal too.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Returns true on success; any exception from the context, the setting read or the submit
        /// escapes, since there is no catch.
        /// </summary>
        public static bool Add(DateTime occurredAt, Guid? userID, string username, string userHost, string userPage, string siteType,
            string userAgent, string userBrowser, string userIP, string userActionType
            , string viewName, string parameters)
        {
            // A fresh context per call on the shared connection string; the using block disposes
            // it after the submit or on an exception.
            using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
            {

                // The client ID comes from the JalmeVoClientID setting rather than from the
                // caller, so each row is tagged with that setting's current value.
                Guid ClientID = ClientSettingBase<Guid, global::Galsanex.Platform.Application.ClientSettings.JalmeVoClientID>.GetValue();

                // Keeps at most 100 characters: a 150-character page becomes its first 100, and a
                // 100-character one is unchanged. A null userPage throws NullReferenceException
                // here, before anything is inserted.
                if (userPage.Length > 100)
                    userPage = userPage.Substring(0,100);

                // Builds the entity with a new Guid key and OccurredAt from DateTime.UtcNow; the
                // initializer goes through the setters, whose events have no subscribers yet.
                tw_UserAction rec = new tw_UserAction()
                {
                    UserActionID = Guid.NewGuid(),
                    OccurredAt = DateTime.UtcNow,
                    ClientID = ClientID,
                    UserID = userID,
                    Username = username,
                    UserHost = userHost,
                    UserPage = userPage,
                    SiteType = siteType,
                    UserAgent = userAgent,
                    UserBrowser = userBrowser,
                    UserIP = userIP,
                    UserActionType = userActionType,
                    ViewName =  viewName,
                    Parameters = parameters
                };
                // Only queues the insert; nothing reaches the database until SubmitChanges.
                db.tw_UserActions.InsertOnSubmit(rec);
                db.SubmitChanges();
                // Reached only after a successful submit, so false is never returned.
                return true;
            }

        }

        /// <summary>
        /// One shared instance with an empty property name, reused for every PropertyChanging call
        /// instead of allocating one per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}

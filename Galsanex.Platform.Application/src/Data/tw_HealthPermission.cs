/*
 * Maps dbo.tw_HealthPermission rows to objects for LINQ to SQL, using the same pattern as the
 * other entity: per-column fields with setters that raise change events only on a real change.
 * This type is the parent side of a one-to-many link to tw_HealthPermissionJoinHealthInfo rows,
 * which carry the HealthPermissionID key. The constructor gives the child collection attach and
 * detach callbacks. As a result, adding a join row to the collection points that row back at this
 * permission, and removing one clears its reference, keeping both sides in agreement.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    [Table(Name = "dbo.tw_HealthPermission")]
    public class tw_HealthPermission : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single empty-named args instance is shared by every PropertyChanging raise, so
        /// listeners are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HealthPermissionID;
        private string _Type;
        private string _Title;
        private string _Description;
        private bool _RequiredToAnswer;
        private bool _RequiredToAgree;
        private bool _RequireSignature;
        private bool _Active;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Created once in the constructor and never replaced; the property setter only changes its
        /// contents.
        /// </summary>
        private EntitySet<tw_HealthPermissionJoinHealthInfo> _tw_HealthPermissionJoinHealthInfos;

        public tw_HealthPermission()
        {
            // The callbacks are bound here so that every Add and Remove on the set, for the life
            // of this object, updates the child's back reference.
            _tw_HealthPermissionJoinHealthInfos = new EntitySet<tw_HealthPermissionJoinHealthInfo>(new Action<tw_HealthPermissionJoinHealthInfo>(attach_tw_HealthPermissionJoinHealthInfos), new Action<tw_HealthPermissionJoinHealthInfo>(detach_tw_HealthPermissionJoinHealthInfos));
        }

        [Column(Storage = "_HealthPermissionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HealthPermissionID
        { get { return _HealthPermissionID; } set { if (_HealthPermissionID != value) { SendPropertyChanging(); _HealthPermissionID = value; SendPropertyChanged("HealthPermissionID"); } } }

        [Column(Storage = "_Type", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// NVarChar(MAX) gives Description no fixed length limit, unlike the 50- and 100-character
        /// Type and Title columns.
        /// </summary>
        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// These flag columns are Bit NOT NULL, so they map to plain bools that default to false on
        /// a new instance.
        /// </summary>
        [Column(Storage = "_RequiredToAnswer", DbType = "Bit NOT NULL")]
        public bool RequiredToAnswer
        { get { return _RequiredToAnswer; } set { if (_RequiredToAnswer != value) { SendPropertyChanging(); _RequiredToAnswer = value; SendPropertyChanged("RequiredToAnswer"); } } }

        [Column(Storage = "_RequiredToAgree", DbType = "Bit NOT NULL")]
        public bool RequiredToAgree
        { get { return _RequiredToAgree; } set { if (_RequiredToAgree != value) { SendPropertyChanging(); _RequiredToAgree = value; SendPropertyChanged("RequiredToAgree"); } } }

        [Column(Storage = "_RequireSignature", DbType = "Bit NOT NULL")]
        public bool RequireSignature
        { get { return _RequireSignature; } set { if (_RequireSignature != value) { SendPropertyChanging(); _RequireSignature = value; SendPropertyChanged("RequireSignature"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Bracketed because ORDER is a reserved word in SQL.
        /// </summary>
        [Column(Name = "[Order]", Storage = "_Order", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }
        
        /// <summary>
        /// No IsForeignKey here: HealthPermissionID on this side is matched against the same-named
        /// column on each join row.
        /// </summary>
        [Association(Name = "tw_HealthPermission_tw_HealthPermissionJoinHealthInfo", Storage = "_tw_HealthPermissionJoinHealthInfos", ThisKey = "HealthPermissionID", OtherKey = "HealthPermissionID")]
        public EntitySet<tw_HealthPermissionJoinHealthInfo> tw_HealthPermissionJoinHealthInfos
        {
            get
            {
                return _tw_HealthPermissionJoinHealthInfos;
            }
            set
            {
                // Assign replaces the items in the existing set rather than swapping in the given
                // instance, so the set and its attach and detach callbacks stay in place.
                _tw_HealthPermissionJoinHealthInfos.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanging on this parent before the child is changed, then points the
        /// child's tw_HealthPermission at this object.
        /// </summary>
        private void attach_tw_HealthPermissionJoinHealthInfos(tw_HealthPermissionJoinHealthInfo entity)
        {
            this.SendPropertyChanging();
            entity.tw_HealthPermission = this;
        }

        /// <summary>
        /// Mirrors attach: signals a pending change on this parent, then clears the child's
        /// reference; no PropertyChanged is raised here.
        /// </summary>
        private void detach_tw_HealthPermissionJoinHealthInfos(tw_HealthPermissionJoinHealthInfo entity)
        {
            this.SendPropertyChanging();
            entity.tw_HealthPermission = null;
        }
    }
}

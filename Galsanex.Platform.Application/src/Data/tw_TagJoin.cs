/*
 * Holds one row of dbo.tw_TagJoin for LINQ to SQL, linking a tw_Tag to a parent identified by
 * ParentID and a tw_SystemClass. Two references share state with two key fields: tw_Tag with
 * TagID, and tw_SystemClass with ParentSystemClassID. Assigning a reference removes this row from
 * the old parent's tw_TagJoins, adds it to the new parent's and copies that parent's key. Once a
 * reference is loaded or assigned, its key setter throws instead of changing. ParentID has no
 * reference, so it is set like any other column.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TagJoin, the row that TagJoin reads and writes; one column for each
    /// DataField property of TagJoin.
    /// </summary>
    [Table(Name = "dbo.tw_TagJoin")]
    public partial class tw_TagJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TagJoinID;
        private Guid _TagID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_SystemClass> _tw_SystemClass;
        private EntityRef<tw_Tag> _tw_Tag;

        public tw_TagJoin()
        {
            // Each EntityRef starts as the default struct, which holds no entity and reports
            // HasLoadedOrAssignedValue as false until something is assigned.
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
            _tw_Tag = default(EntityRef<tw_Tag>);
        }

        [Column(Storage = "_TagJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TagJoinID
        { get { return _TagJoinID; } set { if (_TagJoinID != value) { SendPropertyChanging(); _TagJoinID = value; SendPropertyChanged("TagJoinID"); } } }

        /// <summary>
        /// Example: after tw_Tag has been read or set, TagID = otherId throws
        /// ForeignKeyReferenceAlreadyHasValueException. Assigning tw_Tag = otherTag instead updates
        /// TagID and both tags' collections.
        /// </summary>
        [Column(Storage = "_TagID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TagID
        { get { return _TagID; } set { if (_TagID != value) { if (_tw_Tag.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TagID = value; SendPropertyChanged("TagID"); } } }

        /// <summary>
        /// ParentID carries no guard and no reference, so it can be changed at any time
        /// independently of ParentSystemClassID.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Uses the same guard as TagID, tied to the tw_SystemClass reference; the int key is
        /// compared by value, so rewriting the same number passes.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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

        [Association(Name = "tw_SystemClass_tw_TagJoin", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // When the reference was never loaded or assigned, the block runs even if value
                // equals the current entity, so the first assignment always records the reference
                // and writes the key.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_TagJoins.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // The key is written to the field, bypassing ParentSystemClassID's guard; only
                    // a tw_SystemClass notification is raised, none for ParentSystemClassID.
                    if (value != null) { value.tw_TagJoins.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        [Association(Name = "tw_Tag_tw_TagJoin", Storage = "_tw_Tag", ThisKey = "TagID", OtherKey = "TagID", IsForeignKey = true)]
        public tw_Tag tw_Tag
        {
            get { return _tw_Tag.Entity; }
            set
            {
                tw_Tag previousValue = _tw_Tag.Entity;
                if (previousValue != value || _tw_Tag.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove because tw_Tag's detach callback
                    // assigns null to this property. With the reference already null and marked
                    // assigned, that nested call sees no change and does nothing.
                    if (previousValue != null) { _tw_Tag.Entity = null; previousValue.tw_TagJoins.Remove(this); }
                    _tw_Tag.Entity = value;
                    // Example: moving a join from tag A to tag B removes it from A.tw_TagJoins,
                    // sets the reference, adds it to B.tw_TagJoins and copies B.TagID. Setting
                    // null instead leaves the join in no tag's set.
                    if (value != null) { value.tw_TagJoins.Add(this); _TagID = value.TagID; }
                    else _TagID = default(Guid);
                    SendPropertyChanged("tw_Tag");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised once per actual change, before any field or collection is touched.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Holds one row of dbo.tw_Tag for LINQ to SQL together with two child collections: the
 * tw_TagGroupJoinTag rows and the tw_TagJoin rows whose TagID matches this tag's key. Each
 * collection is an EntitySet built with attach and detach callbacks. Adding a child sets that
 * child's tw_Tag to this tag, and removing it sets the child's tw_Tag to null. The child's tw_Tag
 * setter then copies this tag's TagID into the child, which keeps both sides of the link in step.
 * Column setters raise PropertyChanging and PropertyChanged only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Tag, the row that Tag reads and writes; one column for each
    /// DataField property of Tag.
    /// </summary>
    [Table(Name = "dbo.tw_Tag")]
    public partial class tw_Tag : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TagID;
        private string _Name;
        private bool _Active;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_TagGroupJoinTag> _tw_TagGroupJoinTags;
        private EntitySet<tw_TagJoin> _tw_TagJoins;

        public tw_Tag()
        {
            // The collections are created here rather than loaded, so a new tag starts with two
            // empty sets. Binding the callbacks at construction means every child added later gets
            // its back-reference set.
            _tw_TagGroupJoinTags = new EntitySet<tw_TagGroupJoinTag>(new Action<tw_TagGroupJoinTag>(attach_tw_TagGroupJoinTags), new Action<tw_TagGroupJoinTag>(detach_tw_TagGroupJoinTags));
            _tw_TagJoins = new EntitySet<tw_TagJoin>(new Action<tw_TagJoin>(attach_tw_TagJoins), new Action<tw_TagJoin>(detach_tw_TagJoins));
        }

        /// <summary>
        /// TagID has no guard even though children copy it; changing it after children are attached
        /// leaves their copied TagID values as they were.
        /// </summary>
        [Column(Storage = "_TagID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TagID
        { get { return _TagID; } set { if (_TagID != value) { SendPropertyChanging(); _TagID = value; SendPropertyChanged("TagID"); } } }

        [Column(Storage = "_Name", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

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
        /// Assigning a new set does not replace the field: Assign moves the given items into the
        /// existing EntitySet, so the attach callback runs for each of them.
        /// </summary>
        [Association(Name = "tw_Tag_tw_TagGroupJoinTag", Storage = "_tw_TagGroupJoinTags", ThisKey = "TagID", OtherKey = "TagID")]
        public EntitySet<tw_TagGroupJoinTag> tw_TagGroupJoinTags
        { get { return _tw_TagGroupJoinTags; } set { _tw_TagGroupJoinTags.Assign(value); } }

        [Association(Name = "tw_Tag_tw_TagJoin", Storage = "_tw_TagJoins", ThisKey = "TagID", OtherKey = "TagID")]
        public EntitySet<tw_TagJoin> tw_TagJoins
        { get { return _tw_TagJoins; } set { _tw_TagJoins.Assign(value); } }

        /// <summary>
        /// PropertyChanging is raised on the tag before the child changes, so a listener sees the
        /// tag's state before the collection edit; no PropertyChanged follows for the tag.
        /// </summary>
        private void attach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity) { SendPropertyChanging(); entity.tw_Tag = this; }
        private void detach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity) { SendPropertyChanging(); entity.tw_Tag = null; }

        private void attach_tw_TagJoins(tw_TagJoin entity) { SendPropertyChanging(); entity.tw_Tag = this; }
        /// <summary>
        /// For a tw_TagJoin, this runs its tw_Tag setter, which clears the reference and resets the
        /// child's key field.
        /// </summary>
        private void detach_tw_TagJoins(tw_TagJoin entity) { SendPropertyChanging(); entity.tw_Tag = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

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

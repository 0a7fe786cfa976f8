/*
 * Carries one dbo.tw_NotDuplicate row as a LINQ to SQL entity. Each private field backs one mapped
 * column property, and every setter follows the same order: compare, raise PropertyChanging,
 * store, then raise PropertyChanged with the property's name. Assigning a value equal to the
 * stored one leaves the row untouched and raises no event. The class has no associations, so none
 * of its key setters is guarded against change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_NotDuplicate, the row that NotDuplicate reads and writes; one column for each
    /// DataField property of NotDuplicate. Also TwPersonID, which the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_NotDuplicate")]
    public partial class tw_NotDuplicate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging call on
        /// every row, so that event never says which property is about to change; only
        /// PropertyChanged names it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _NotDuplicateID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private Guid? _OtherID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private Guid? _TwPersonID;

        public tw_NotDuplicate()
        {
        }

        /// <summary>
        /// The Storage setting lets LINQ to SQL fill _NotDuplicateID directly when it materializes
        /// a row, so loading goes around this setter and raises no change events.
        /// </summary>
        [Column(Storage = "_NotDuplicateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid NotDuplicateID
        { get { return _NotDuplicateID; } set { if (_NotDuplicateID != value) { SendPropertyChanging(); _NotDuplicateID = value; SendPropertyChanged("NotDuplicateID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_OtherID", DbType = "UniqueIdentifier")]
        public Guid? OtherID
        { get { return _OtherID; } set { if (_OtherID != value) { SendPropertyChanging(); _OtherID = value; SendPropertyChanged("OtherID"); } } }

        /// <summary>
        /// DateTime equality compares ticks only, so assigning the same instant with a different
        /// Kind counts as no change and the stored Kind stays as it was.
        /// </summary>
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
        /// Guid? comparison treats two nulls as equal, so setting null over null raises nothing,
        /// while null over a value, or a value over null, counts as a change.
        /// </summary>
        [Column(Storage = "_TwPersonID", DbType = "UniqueIdentifier")]
        public Guid? TwPersonID
        { get { return _TwPersonID; } set { if (_TwPersonID != value) { SendPropertyChanging(); _TwPersonID = value; SendPropertyChanged("TwPersonID"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before the field is written, so a listener can still read the old value; with no
        /// subscriber it does nothing.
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

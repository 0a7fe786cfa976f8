/*
 * Carries one row of the mapped table as a change-tracked object with no links to other rows.
 * Every setter follows the same order: return if the new value equals the stored one, raise
 * PropertyChanging, store the field, then raise PropertyChanged naming the property.
 * PunishmentTypeID is a plain Guid column here, not tied to a reference, so it can be changed at
 * any time without the foreign-key check that the linked row classes make.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TruancyRule, the row that TruancyRule reads and writes; one column for each
    /// DataField property of TruancyRule.
    /// </summary>
    [Table(Name = "dbo.tw_TruancyRule")]
    public partial class tw_TruancyRule : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances and reused for every PropertyChanging call; its property name is
        /// empty, so listeners cannot tell which member is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TruancyRuleID;
        private Guid _PunishmentTypeID;
        private string _Title;
        private int _Count;
        private int _Order;
        private string _CountOn;
        private bool _AutoCreatePunishment;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_TruancyRule()
        {
        }

        /// <summary>
        /// Because the setters return early on an equal value, reassigning the same key, or any
        /// unchanged value, raises no events and leaves a change-tracking listener with nothing to
        /// record.
        /// </summary>
        [Column(Storage = "_TruancyRuleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TruancyRuleID
        { get { return _TruancyRuleID; } set { if (_TruancyRuleID != value) { SendPropertyChanging(); _TruancyRuleID = value; SendPropertyChanged("TruancyRuleID"); } } }

        [Column(Storage = "_PunishmentTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PunishmentTypeID
        { get { return _PunishmentTypeID; } set { if (_PunishmentTypeID != value) { SendPropertyChanging(); _PunishmentTypeID = value; SendPropertyChanged("PunishmentTypeID"); } } }

        /// <summary>
        /// CanBeNull = false tells the mapping that the column is non-nullable; the setter itself
        /// accepts null, and its != on strings compares by value.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Count", DbType = "Int NOT NULL")]
        public int Count
        { get { return _Count; } set { if (_Count != value) { SendPropertyChanging(); _Count = value; SendPropertyChanged("Count"); } } }

        /// <summary>
        /// Order is a reserved word in SQL, so the column name is bracketed to be usable as an
        /// identifier in the SQL the mapping produces.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_CountOn", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string CountOn
        { get { return _CountOn; } set { if (_CountOn != value) { SendPropertyChanging(); _CountOn = value; SendPropertyChanged("CountOn"); } } }

        [Column(Storage = "_AutoCreatePunishment", DbType = "Bit NOT NULL")]
        public bool AutoCreatePunishment
        { get { return _AutoCreatePunishment; } set { if (_AutoCreatePunishment != value) { SendPropertyChanging(); _AutoCreatePunishment = value; SendPropertyChanged("AutoCreatePunishment"); } } }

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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before the field is overwritten, so a subscriber can still read the old value; the
        /// null test skips the call when no handler is attached.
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

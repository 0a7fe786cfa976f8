/*
 * Holds one row of dbo.tw_PunishmentType through LINQ to SQL mapping attributes, together with the
 * set of tw_Punishment rows whose PunishmentTypeID matches its key. Each column setter compares
 * the new value with the stored one. Only when they differ does it raise PropertyChanging before
 * the write and PropertyChanged after it, and a DataContext relies on that pair to notice edits.
 * Adding to or removing from the child set runs attach_tw_Punishments or detach_tw_Punishments, so
 * each punishment's back-reference follows the set.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PunishmentType. No data object wraps this row; its columns are the fields its
    /// view shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_PunishmentType")]
    public partial class tw_PunishmentType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single instance is created for the type and passed with every PropertyChanging event;
        /// it names no property, so listeners learn only that this row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PunishmentTypeID;
        private string _Title;
        private bool _ClearsViolation;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_Punishment> _tw_Punishments;

        public tw_PunishmentType()
        {
            // Passing the two callbacks here is what makes tw_Punishments.Add and Remove set or
            // clear each punishment's tw_PunishmentType reference.
            _tw_Punishments = new EntitySet<tw_Punishment>(new Action<tw_Punishment>(attach_tw_Punishments), new Action<tw_Punishment>(detach_tw_Punishments));
        }

        /// <summary>
        /// Writing the key it already holds raises nothing. A different Guid raises
        /// PropertyChanging first, while the old value is still readable, and then PropertyChanged
        /// with the name PunishmentTypeID.
        /// </summary>
        [Column(Storage = "_PunishmentTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PunishmentTypeID
        { get { return _PunishmentTypeID; } set { if (_PunishmentTypeID != value) { SendPropertyChanging(); _PunishmentTypeID = value; SendPropertyChanged("PunishmentTypeID"); } } }

        /// <summary>
        /// CanBeNull = false and NOT NULL describe the column only; the setter itself accepts null.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_ClearsViolation", DbType = "Bit NOT NULL")]
        public bool ClearsViolation
        { get { return _ClearsViolation; } set { if (_ClearsViolation != value) { SendPropertyChanging(); _ClearsViolation = value; SendPropertyChanged("ClearsViolation"); } } }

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
        /// The setter copies the given items into the existing set through Assign rather than
        /// replacing the field, so the callbacks wired in the constructor keep running for each
        /// item.
        /// </summary>
        [Association(Name = "tw_PunishmentType_tw_Punishment", Storage = "_tw_Punishments", ThisKey = "PunishmentTypeID", OtherKey = "PunishmentTypeID")]
        public EntitySet<tw_Punishment> tw_Punishments
        { get { return _tw_Punishments; } set { _tw_Punishments.Assign(value); } }

        /// <summary>
        /// Raises only PropertyChanging on this row, then points the added punishment at this type;
        /// detach below does the same but clears that reference.
        /// </summary>
        private void attach_tw_Punishments(tw_Punishment entity) { SendPropertyChanging(); entity.tw_PunishmentType = this; }
        private void detach_tw_Punishments(tw_Punishment entity) { SendPropertyChanging(); entity.tw_PunishmentType = null; }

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

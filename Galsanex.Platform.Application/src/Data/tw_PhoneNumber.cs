/*
 * Holds one phone number row as a LINQ to SQL entity and tells the data context about every edit.
 * Each setter compares the new value with its backing field. Only on a real change does it raise
 * PropertyChanging before the write and PropertyChanged after it, which lets the change tracker
 * snapshot and later update the row. Two EntitySet collections expose rows that point back at this
 * number, and their attach and detach callbacks set or clear each child's reference so both sides
 * stay in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PhoneNumber, the row that PhoneNumber reads and writes; one column for each
    /// DataField property of PhoneNumber.
    /// </summary>
    [Table(Name = "dbo.tw_PhoneNumber")]
    public partial class tw_PhoneNumber : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is reused for every PropertyChanging
        /// notification. Listeners therefore learn that the entity is about to change but not which
        /// property; SendPropertyChanged, by contrast, names the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column's Storage; LINQ to SQL writes these directly when
        /// materialising rows, so loading from the database raises no change events.
        /// </summary>
        private Guid _PhoneNumberID;
        private string _Number;
        private string _Extension;
        private bool _DoNotPublish;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_DonorProfile> _tw_DonorProfiles;
        private EntitySet<tw_PhoneNumberJoin> _tw_PhoneNumberJoins;

        public tw_PhoneNumber()
        {
            // Both collections are built with callbacks, so adding a child to a set points the
            // child at this entity and removing it clears that pointer. Without them the
            // collection and the child's reference could disagree.
            _tw_DonorProfiles = new EntitySet<tw_DonorProfile>(new Action<tw_DonorProfile>(attach_tw_DonorProfiles), new Action<tw_DonorProfile>(detach_tw_DonorProfiles));
            _tw_PhoneNumberJoins = new EntitySet<tw_PhoneNumberJoin>(new Action<tw_PhoneNumberJoin>(attach_tw_PhoneNumberJoins), new Action<tw_PhoneNumberJoin>(detach_tw_PhoneNumberJoins));
        }

        [Column(Storage = "_PhoneNumberID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PhoneNumberID
        { get { return _PhoneNumberID; } set { if (_PhoneNumberID != value) { SendPropertyChanging(); _PhoneNumberID = value; SendPropertyChanged("PhoneNumberID"); } } }

        /// <summary>
        /// NOT NULL and CanBeNull = false mean Number has to be set before the row is submitted;
        /// Extension below is nullable and has no fixed length limit.
        /// </summary>
        [Column(Storage = "_Number", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Number
        { get { return _Number; } set { if (_Number != value) { SendPropertyChanging(); _Number = value; SendPropertyChanged("Number"); } } }

        [Column(Storage = "_Extension", DbType = "NVarChar(MAX)")]
        public string Extension
        { get { return _Extension; } set { if (_Extension != value) { SendPropertyChanging(); _Extension = value; SendPropertyChanged("Extension"); } } }

        [Column(Storage = "_DoNotPublish", DbType = "Bit NOT NULL")]
        public bool DoNotPublish
        { get { return _DoNotPublish; } set { if (_DoNotPublish != value) { SendPropertyChanging(); _DoNotPublish = value; SendPropertyChanged("DoNotPublish"); } } }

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

        /// <summary>
        /// Lists donor profiles whose OverridePhoneNumberID equals this PhoneNumberID. The setter
        /// passes the incoming rows to Assign instead of replacing the collection object, so the
        /// callbacks registered in the constructor stay in place.
        /// </summary>
        [Association(Name = "tw_PhoneNumber_tw_DonorProfile", Storage = "_tw_DonorProfiles", ThisKey = "PhoneNumberID", OtherKey = "OverridePhoneNumberID")]
        public EntitySet<tw_DonorProfile> tw_DonorProfiles
        { get { return _tw_DonorProfiles; } set { _tw_DonorProfiles.Assign(value); } }

        [Association(Name = "tw_PhoneNumber_tw_PhoneNumberJoin", Storage = "_tw_PhoneNumberJoins", ThisKey = "PhoneNumberID", OtherKey = "PhoneNumberID")]
        public EntitySet<tw_PhoneNumberJoin> tw_PhoneNumberJoins
        { get { return _tw_PhoneNumberJoins; } set { _tw_PhoneNumberJoins.Assign(value); } }

        /// <summary>
        /// Runs when a profile is added to tw_DonorProfiles: this entity reports a pending change
        /// first, then the profile's reference is pointed here. Detach does the same but clears the
        /// reference.
        /// </summary>
        private void attach_tw_DonorProfiles(tw_DonorProfile entity) { SendPropertyChanging(); entity.tw_PhoneNumber = this; }
        private void detach_tw_DonorProfiles(tw_DonorProfile entity) { SendPropertyChanging(); entity.tw_PhoneNumber = null; }

        /// <summary>
        /// Same pattern for join rows: raise PropertyChanging on this entity, then set or clear the
        /// join row's tw_PhoneNumber reference.
        /// </summary>
        private void attach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity) { SendPropertyChanging(); entity.tw_PhoneNumber = this; }
        private void detach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity) { SendPropertyChanging(); entity.tw_PhoneNumber = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised at the start of every real change, before the field is written, so a listener can
        /// record the entity as it was. Nothing is raised when no handler is attached.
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

/*
 * Holds one row tying a family to a person, with a role and financial-responsibility, default and
 * active flags, as a LINQ to SQL entity. Each column property raises PropertyChanging before and
 * PropertyChanged after a real change, which lets a DataContext track edits. The two EntityRef
 * fields back the tw_Family and tw_Person navigation properties. Setting either one moves this row
 * between the other side's tw_FamilyMembers collections and copies that entity's key into FamilyID
 * or PersonID. Once a reference is loaded or assigned, its raw ID can no longer be set directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FamilyMember, the row that FamilyMember reads and writes; one column for each
    /// DataField property of FamilyMember.
    /// </summary>
    [Table(Name = "dbo.tw_FamilyMember")]
    public partial class tw_FamilyMember : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging event from
        /// every row, so listeners learn only that the entity is about to change, not which
        /// property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FamilyMemberID;
        private Guid _FamilyID;
        private Guid _PersonID;
        private bool _FinanciallyResponsible;
        private string _Role;
        private bool _Default;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Family> _tw_Family;
        private EntityRef<tw_Person> _tw_Person;

        public tw_FamilyMember()
        {
            // Both references start unloaded and unassigned, which is what lets FamilyID and
            // PersonID be written directly on a new row.
            _tw_Family = default(EntityRef<tw_Family>);
            _tw_Person = default(EntityRef<tw_Person>);
        }

        /// <summary>
        /// Primary key; like every column setter here, it does nothing when the value is equal, so
        /// a repeated assignment fires no events.
        /// </summary>
        [Column(Storage = "_FamilyMemberID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FamilyMemberID
        { get { return _FamilyMemberID; } set { if (_FamilyMemberID != value) { SendPropertyChanging(); _FamilyMemberID = value; SendPropertyChanged("FamilyMemberID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Family is loaded or assigned,
        /// because the ID and the object would disagree; change the family through tw_Family
        /// instead.
        /// </summary>
        [Column(Storage = "_FamilyID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid FamilyID
        { get { return _FamilyID; } set { if (_FamilyID != value) { if (_tw_Family.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FamilyID = value; SendPropertyChanged("FamilyID"); } } }

        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        [Column(Storage = "_FinanciallyResponsible", DbType = "Bit NOT NULL")]
        public bool FinanciallyResponsible
        { get { return _FinanciallyResponsible; } set { if (_FinanciallyResponsible != value) { SendPropertyChanging(); _FinanciallyResponsible = value; SendPropertyChanged("FinanciallyResponsible"); } } }

        /// <summary>
        /// The bracketed name makes the generated SQL quote the identifier; the column holds at
        /// most 50 characters and refuses null.
        /// </summary>
        [Column(Storage = "_Role", Name = "[Role]", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Role
        { get { return _Role; } set { if (_Role != value) { SendPropertyChanging(); _Role = value; SendPropertyChanged("Role"); } } }

        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Not nullable, so it must be set before insert: an unset DateTime (0001-01-01) lies below
        /// the 1753-01-01 minimum of SQL Server's DateTime type.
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

        [Association(Name = "tw_Family_tw_FamilyMember", Storage = "_tw_Family", ThisKey = "FamilyID", OtherKey = "FamilyID", IsForeignKey = true)]
        public tw_Family tw_Family
        {
            get { return _tw_Family.Entity; }
            set
            {
                tw_Family previousValue = _tw_Family.Entity;
                // Enters on a different value, or on any value while the reference was never
                // loaded or assigned; for example, assigning null to a fresh row still runs and
                // sets FamilyID to Guid.Empty.
                if (previousValue != value || _tw_Family.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove so that if the removal leads back into this
                    // setter with null, previousValue is already null and the reference counts as
                    // assigned, and the nested call does nothing.
                    if (previousValue != null) { _tw_Family.Entity = null; previousValue.tw_FamilyMembers.Remove(this); }
                    _tw_Family.Entity = value;
                    // Writes the field rather than FamilyID, whose setter would now throw; moving
                    // from family A to B removes this row from A's tw_FamilyMembers, adds it to
                    // B's and copies B.FamilyID.
                    if (value != null) { value.tw_FamilyMembers.Add(this); _FamilyID = value.FamilyID; }
                    else _FamilyID = default(Guid);
                    SendPropertyChanged("tw_Family");
                }
            }
        }

        [Association(Name = "tw_Person_tw_FamilyMember", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Same steps as tw_Family, keeping PersonID and the person's tw_FamilyMembers
                // collection in step with the assigned tw_Person.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_FamilyMembers.Remove(this); }
                    _tw_Person.Entity = value;
                    if (value != null) { value.tw_FamilyMembers.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write, so a change tracker can record the values as they were
        /// before the edit.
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

/*
 * Holds one inquiry join row for LINQ to SQL, linking one inquiry to one person, with an optional
 * relative type and a ReceiveCommunication flag. Both links are required foreign keys, each kept
 * as a Guid key column plus an EntityRef to the parent. Assigning tw_Inquiry or tw_Person moves
 * this join between the parents' tw_InquiryJoins collections and copies the parent's id into the
 * key field. The key properties throw once the matching reference is loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_InquiryJoin, the row that InquiryJoin reads and writes; one column for each
    /// DataField property of InquiryJoin.
    /// </summary>
    [Table(Name = "dbo.tw_InquiryJoin")]
    public partial class tw_InquiryJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _InquiryJoinID;
        private Guid _InquiryID;
        private Guid _PersonID;
        private Guid? _RelativeTypeID;
        private bool _ReceiveCommunication;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Both start empty, with HasLoadedOrAssignedValue false, so PersonID and InquiryID can be
        /// set directly until a reference is loaded or assigned.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_Inquiry> _tw_Inquiry;

        public tw_InquiryJoin()
        {
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_Inquiry = default(EntityRef<tw_Inquiry>);
        }

        [Column(Storage = "_InquiryJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InquiryJoinID
        { get { return _InquiryJoinID; } set { if (_InquiryJoinID != value) { SendPropertyChanging(); _InquiryJoinID = value; SendPropertyChanged("InquiryJoinID"); } } }

        [Column(Storage = "_InquiryID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid InquiryID
        { get { return _InquiryID; } set { if (_InquiryID != value) { if (_tw_Inquiry.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _InquiryID = value; SendPropertyChanged("InquiryID"); } } }

        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// RelativeTypeID has no association here, so it can change at any time without touching a
        /// reference.
        /// </summary>
        [Column(Storage = "_RelativeTypeID", DbType = "UniqueIdentifier")]
        public Guid? RelativeTypeID
        { get { return _RelativeTypeID; } set { if (_RelativeTypeID != value) { SendPropertyChanging(); _RelativeTypeID = value; SendPropertyChanged("RelativeTypeID"); } } }

        [Column(Storage = "_ReceiveCommunication", DbType = "Bit NOT NULL")]
        public bool ReceiveCommunication
        { get { return _ReceiveCommunication; } set { if (_ReceiveCommunication != value) { SendPropertyChanging(); _ReceiveCommunication = value; SendPropertyChanged("ReceiveCommunication"); } } }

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

        [Association(Name = "tw_Person_tw_InquiryJoin", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // A first assignment runs even when the value is null; it marks the reference as
                // assigned, which from then on makes the PersonID setter throw on a new value.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove, and set before Add, so a callback from the
                    // person's collection that re-enters this setter finds nothing to change.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_InquiryJoins.Remove(this); }
                    _tw_Person.Entity = value;
                    if (value != null) { value.tw_InquiryJoins.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_Inquiry_tw_InquiryJoin", Storage = "_tw_Inquiry", ThisKey = "InquiryID", OtherKey = "InquiryID", IsForeignKey = true)]
        public tw_Inquiry tw_Inquiry
        {
            get { return _tw_Inquiry.Entity; }
            set
            {
                // Traced with tw_Inquiry, whose callback is shown. Setting join.tw_Inquiry = q
                // stores q, then q.tw_InquiryJoins.Add(join) runs q's attach callback, which
                // raises q's PropertyChanging and sets join.tw_Inquiry = q again. That nested call
                // finds previousValue equal to q on an assigned reference and returns at once, and
                // InquiryID then takes q.InquiryID. Setting null instead clears Entity, the detach
                // callback's nested null set does nothing, and InquiryID falls back to
                // default(Guid).
                tw_Inquiry previousValue = _tw_Inquiry.Entity;
                if (previousValue != value || _tw_Inquiry.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Inquiry.Entity = null; previousValue.tw_InquiryJoins.Remove(this); }
                    _tw_Inquiry.Entity = value;
                    if (value != null) { value.tw_InquiryJoins.Add(this); _InquiryID = value.InquiryID; }
                    else _InquiryID = default(Guid);
                    SendPropertyChanged("tw_Inquiry");
                }
            }
        }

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

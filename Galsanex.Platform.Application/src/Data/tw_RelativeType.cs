/*
 * Holds one row of dbo.tw_RelativeType, a titled type with optional female and male titles, a
 * counterpart type key, a sort position and a public flag, plus the tw_LeadJoinPerson rows that
 * carry its RelativeTypeID. Setters raise PropertyChanging before a real change and
 * PropertyChanged after it, and the child set's attach and detach callbacks keep each join row's
 * tw_RelativeType reference in line with set membership.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_RelativeType, the row that RelativeType reads and writes; one column for each
    /// DataField property of RelativeType.
    /// </summary>
    [Table(Name = "dbo.tw_RelativeType")]
    public partial class tw_RelativeType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging event and names no property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _RelativeTypeID;
        private string _Title;
        private string _FemaleTitle;
        private string _MaleTitle;
        /// <summary>
        /// CounterpartRelativeTypeID has no association here. It is a plain Guid without the
        /// foreign-key guard, and nothing in this class checks that it names an existing type.
        /// </summary>
        private Guid _CounterpartRelativeTypeID;
        private int _Order;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_LeadJoinPerson> _tw_LeadJoinPersons;

        public tw_RelativeType()
        {
            // Registers the callbacks that run when join rows are added to or removed from
            // tw_LeadJoinPersons.
            _tw_LeadJoinPersons = new EntitySet<tw_LeadJoinPerson>(new Action<tw_LeadJoinPerson>(attach_tw_LeadJoinPersons), new Action<tw_LeadJoinPerson>(detach_tw_LeadJoinPersons));
        }

        [Column(Storage = "_RelativeTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid RelativeTypeID
        { get { return _RelativeTypeID; } set { if (_RelativeTypeID != value) { SendPropertyChanging(); _RelativeTypeID = value; SendPropertyChanged("RelativeTypeID"); } } }

        /// <summary>
        /// Title is NOT NULL and capped at 100 characters in the table, while FemaleTitle and
        /// MaleTitle below may be null; none of the setters checks length.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_FemaleTitle", DbType = "NVarChar(100)")]
        public string FemaleTitle
        { get { return _FemaleTitle; } set { if (_FemaleTitle != value) { SendPropertyChanging(); _FemaleTitle = value; SendPropertyChanged("FemaleTitle"); } } }

        [Column(Storage = "_MaleTitle", DbType = "NVarChar(100)")]
        public string MaleTitle
        { get { return _MaleTitle; } set { if (_MaleTitle != value) { SendPropertyChanging(); _MaleTitle = value; SendPropertyChanged("MaleTitle"); } } }

        [Column(Storage = "_CounterpartRelativeTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CounterpartRelativeTypeID
        { get { return _CounterpartRelativeTypeID; } set { if (_CounterpartRelativeTypeID != value) { SendPropertyChanging(); _CounterpartRelativeTypeID = value; SendPropertyChanged("CounterpartRelativeTypeID"); } } }

        /// <summary>
        /// The column name is written as [Order] because ORDER is a reserved word in T-SQL; without
        /// the brackets the SQL built for this column would not parse.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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
        /// Assign fills the existing set rather than replacing it, so the callbacks registered in
        /// the constructor stay in force.
        /// </summary>
        [Association(Name = "tw_RelativeType_tw_LeadJoinPerson", Storage = "_tw_LeadJoinPersons", ThisKey = "RelativeTypeID", OtherKey = "RelativeTypeID")]
        public EntitySet<tw_LeadJoinPerson> tw_LeadJoinPersons
        { get { return _tw_LeadJoinPersons; } set { _tw_LeadJoinPersons.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this type, then sets the added join row's tw_RelativeType to
        /// this; detach sets it to null.
        /// </summary>
        private void attach_tw_LeadJoinPersons(tw_LeadJoinPerson entity) { SendPropertyChanging(); entity.tw_RelativeType = this; }
        private void detach_tw_LeadJoinPersons(tw_LeadJoinPerson entity) { SendPropertyChanging(); entity.tw_RelativeType = null; }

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

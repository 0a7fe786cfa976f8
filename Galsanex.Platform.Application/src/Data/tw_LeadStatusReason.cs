/*
 * Holds one lead status reason row for LINQ to SQL. Each property reads and writes the private
 * field named in its Column attribute, and each setter, only when the new value differs, raises
 * PropertyChanging before the write and PropertyChanged after it; that pair lets a DataContext
 * snapshot the original values and find the row changed at submit. LeadStatusID is held as a bare
 * Guid column, and this class declares no association for it, so no status object is loaded or
 * kept in step with it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadStatusReason, the row that LeadStatusReason reads and writes; one column for each
    /// DataField property of LeadStatusReason.
    /// </summary>
    [Table(Name = "dbo.tw_LeadStatusReason")]
    public partial class tw_LeadStatusReason : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Every instance and every setter share this one object, so a changing notice never names
        /// the property; listeners learn only that something on this row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadStatusReasonID;
        private Guid _LeadStatusID;
        private string _ReasonText;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_LeadStatusReason()
        {
        }

        /// <summary>
        /// The key is not marked as database generated, so the Guid set here is the one inserted
        /// and the one the DataContext uses to tell rows apart; assign it before the row is
        /// inserted.
        /// </summary>
        [Column(Storage = "_LeadStatusReasonID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadStatusReasonID
        { get { return _LeadStatusReasonID; } set { if (_LeadStatusReasonID != value) { SendPropertyChanging(); _LeadStatusReasonID = value; SendPropertyChanged("LeadStatusReasonID"); } } }

        [Column(Storage = "_LeadStatusID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadStatusID
        { get { return _LeadStatusID; } set { if (_LeadStatusID != value) { SendPropertyChanging(); _LeadStatusID = value; SendPropertyChanged("LeadStatusID"); } } }

        /// <summary>
        /// The setter accepts null, but the column is mapped as not nullable, so a text must be in
        /// place before the row is submitted.
        /// </summary>
        [Column(Storage = "_ReasonText", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string ReasonText
        { get { return _ReasonText; } set { if (_ReasonText != value) { SendPropertyChanging(); _ReasonText = value; SendPropertyChanged("ReasonText"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL; the property keeps
        /// the plain name.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// DateTime is a value type, so an unset Created holds DateTime.MinValue, which lies below
        /// the lowest value SQL Server's datetime type accepts; assign it before submitting.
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

/*
 * LINQ to SQL entity for a table with two columns: a Guid primary key and a required title. Each
 * setter compares the new value with the stored one first, so assigning an equal value raises no
 * event. Otherwise it raises PropertyChanging, writes the field and then raises PropertyChanged
 * with the property's name, which lets a DataContext track the edit.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AccountingPaymentMethod, which PlatformDataContext lists beside the other
    /// accounting lists. No data object wraps it and no code reads its columns yet, so it holds its key
    /// and title.
    /// </summary>
    [Table(Name = "dbo.tw_AccountingPaymentMethod")]
    public partial class tw_AccountingPaymentMethod : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance serves every setter, because the changing event carries an empty
        /// name and so only says that some column is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AccountingPaymentMethodID;
        private string _Title;

        public tw_AccountingPaymentMethod()
        {
        }

        [Column(Storage = "_AccountingPaymentMethodID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AccountingPaymentMethodID
        { get { return _AccountingPaymentMethodID; } set { if (_AccountingPaymentMethodID != value) { SendPropertyChanging(); _AccountingPaymentMethodID = value; SendPropertyChanged("AccountingPaymentMethodID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before the field is written, so a change tracker can still see the old values. It
        /// does nothing when no handler is attached.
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

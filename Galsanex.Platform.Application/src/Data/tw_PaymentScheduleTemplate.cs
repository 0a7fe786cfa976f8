/*
 * A LINQ to SQL entity whose properties are backed by private fields named in each Column
 * attribute's Storage, so rows loaded from the table fill those fields directly rather than
 * through the setters. Each setter does nothing when the value is unchanged; otherwise it raises
 * PropertyChanging, writes the field, then raises PropertyChanged with the property name, which
 * lets a DataContext track edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentScheduleTemplate, the row that PaymentScheduleTemplate reads and writes; one column for each
    /// DataField property of PaymentScheduleTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentScheduleTemplate")]
    public partial class tw_PaymentScheduleTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name, reused for every changing notification,
        /// so listeners cannot tell from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentScheduleTemplateID;
        private string _Title;
        private string _TemplateJSON;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_PaymentScheduleTemplate()
        {
        }

        /// <summary>
        /// The primary key that LINQ to SQL uses to identify the row, including in the WHERE clause
        /// of updates and deletes.
        /// </summary>
        [Column(Storage = "_PaymentScheduleTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentScheduleTemplateID
        { get { return _PaymentScheduleTemplateID; } set { if (_PaymentScheduleTemplateID != value) { SendPropertyChanging(); _PaymentScheduleTemplateID = value; SendPropertyChanged("PaymentScheduleTemplateID"); } } }

        /// <summary>
        /// The string comparison is by value, and null is accepted in memory, but the NOT NULL
        /// column means the database rejects a null Title at submit.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_TemplateJSON", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string TemplateJSON
        { get { return _TemplateJSON; } set { if (_TemplateJSON != value) { SendPropertyChanging(); _TemplateJSON = value; SendPropertyChanged("TemplateJSON"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Nullable Guid: setting null over null raises no events, because the lifted comparison
        /// treats two nulls as equal.
        /// </summary>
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
        /// Runs before the field is written, so listeners still see the old value; the null check
        /// skips the call when nobody has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Runs after the field is written, with a new args object carrying the changed property's
        /// name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Binds dbo.tw_IntegrationMapping rows to a LINQ to SQL entity with change notification. Setters
 * skip equal values; otherwise they raise PropertyChanging, store the value and raise
 * PropertyChanged with the property name. Compared with tw_IntegrationData it adds
 * IntegrationCode, DisableSync and Title, and makes Key, Value and Type nullable columns. A row is
 * tied to an owner through the ParentID and ParentSystemClassID pair. That pair has no Association
 * attribute, so no linked object is loaded or kept in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IntegrationMapping, the row that IntegrationMapping reads and writes; one column for each
    /// DataField property of IntegrationMapping.
    /// </summary>
    [Table(Name = "dbo.tw_IntegrationMapping")]
    public partial class tw_IntegrationMapping : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for each PropertyChanging call; the empty name signals a change somewhere in the
        /// object rather than in a named property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _IntegrationMappingID;
        /// <summary>
        /// IntegrationCode and Namespace are the only required strings in this class, capped at 50
        /// and 255 characters.
        /// </summary>
        private string _IntegrationCode;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _Namespace;
        /// <summary>
        /// Key, Value and Type are nullable here, so a mapping row can exist with only its code,
        /// parent and namespace set.
        /// </summary>
        private string _Key;
        private string _Value;
        /// <summary>
        /// Because _Type is int?, changing it from 5 to null raises both events, since lifted !=
        /// treats 5 and null as unequal; null to null raises none.
        /// </summary>
        private int? _Type;
        /// <summary>
        /// DisableSync is a required bit; left unassigned it stays false.
        /// </summary>
        private bool _DisableSync;
        private string _ExternalTimestamp;
        private int? _ExternalTimestampType;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private string _Title;

        public tw_IntegrationMapping()
        {
        }

        [Column(Storage = "_IntegrationMappingID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IntegrationMappingID
        { get { return _IntegrationMappingID; } set { if (_IntegrationMappingID != value) { SendPropertyChanging(); _IntegrationMappingID = value; SendPropertyChanged("IntegrationMappingID"); } } }

        [Column(Storage = "_IntegrationCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IntegrationCode
        { get { return _IntegrationCode; } set { if (_IntegrationCode != value) { SendPropertyChanging(); _IntegrationCode = value; SendPropertyChanged("IntegrationCode"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Namespace", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string Namespace
        { get { return _Namespace; } set { if (_Namespace != value) { SendPropertyChanging(); _Namespace = value; SendPropertyChanged("Namespace"); } } }

        /// <summary>
        /// Bracketed because KEY is reserved in T-SQL. Unlike the Key of tw_IntegrationData, this
        /// column allows null and has no CanBeNull = false.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(512)")]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        [Column(Storage = "_Value", DbType = "NVarChar(MAX)")]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        [Column(Storage = "_Type", DbType = "Int")]
        public int? Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        [Column(Storage = "_DisableSync", DbType = "Bit NOT NULL")]
        public bool DisableSync
        { get { return _DisableSync; } set { if (_DisableSync != value) { SendPropertyChanging(); _DisableSync = value; SendPropertyChanged("DisableSync"); } } }

        /// <summary>
        /// String != compares contents, so assigning an equal string from another source raises no
        /// events.
        /// </summary>
        [Column(Storage = "_ExternalTimestamp", DbType = "NVarChar(150)")]
        public string ExternalTimestamp
        { get { return _ExternalTimestamp; } set { if (_ExternalTimestamp != value) { SendPropertyChanging(); _ExternalTimestamp = value; SendPropertyChanged("ExternalTimestamp"); } } }

        [Column(Storage = "_ExternalTimestampType", DbType = "Int")]
        public int? ExternalTimestampType
        { get { return _ExternalTimestampType; } set { if (_ExternalTimestampType != value) { SendPropertyChanging(); _ExternalTimestampType = value; SendPropertyChanged("ExternalTimestampType"); } } }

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
        /// Title is optional text of up to 150 characters, declared after the audit columns but
        /// mapped like any other column.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(150)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A handler that throws here stops the setter before the write, leaving the old value in
        /// place.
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

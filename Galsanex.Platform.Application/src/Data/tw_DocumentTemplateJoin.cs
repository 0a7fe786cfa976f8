/*
 * Holds one row that attaches a document template to a parent, with per-attachment flags and an
 * ordering. Each setter writes its field only when the new value differs, raising PropertyChanging
 * before the write and PropertyChanged with the property's name after it. DocumentTemplateID,
 * ParentID and ParentSystemClassID are plain columns. No EntityRef or EntitySet is declared, so
 * nothing ties them to loaded objects or blocks reassigning them.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DocumentTemplateJoin, the row that DocumentTemplateJoin reads and writes; one column for each
    /// DataField property of DocumentTemplateJoin.
    /// </summary>
    [Table(Name = "dbo.tw_DocumentTemplateJoin")]
    public partial class tw_DocumentTemplateJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances, so the changing event does not identify the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DocumentTemplateJoinID;
        private Guid _DocumentTemplateID;
        /// <summary>
        /// Identifies the parent together with ParentSystemClassID. Neither is checked against any
        /// other value in this class.
        /// </summary>
        private Guid _ParentID;
        /// <summary>
        /// An int column. Any int value is accepted and stored unchanged.
        /// </summary>
        private int _ParentSystemClassID;
        private bool _Internal;
        private bool _IsRequired;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        /// <summary>
        /// Nullable like CreatedBy. Null means no value is recorded.
        /// </summary>
        private Guid? _ModifiedBy;

        /// <summary>
        /// Fields keep their defaults: Order is 0, and Internal, IsRequired and Active are all
        /// false until set.
        /// </summary>
        public tw_DocumentTemplateJoin()
        {
        }

        [Column(Storage = "_DocumentTemplateJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DocumentTemplateJoinID
        { get { return _DocumentTemplateJoinID; } set { if (_DocumentTemplateJoinID != value) { SendPropertyChanging(); _DocumentTemplateJoinID = value; SendPropertyChanged("DocumentTemplateJoinID"); } } }

        /// <summary>
        /// A plain key value with no reference object, so no
        /// ForeignKeyReferenceAlreadyHasValueException can arise here.
        /// </summary>
        [Column(Storage = "_DocumentTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DocumentTemplateID
        { get { return _DocumentTemplateID; } set { if (_DocumentTemplateID != value) { SendPropertyChanging(); _DocumentTemplateID = value; SendPropertyChanged("DocumentTemplateID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// Each bit column maps to a non-nullable bool, so a stored row always reads as true or
        /// false.
        /// </summary>
        [Column(Storage = "_Internal", DbType = "Bit NOT NULL")]
        public bool Internal
        { get { return _Internal; } set { if (_Internal != value) { SendPropertyChanging(); _Internal = value; SendPropertyChanged("Internal"); } } }

        [Column(Storage = "_IsRequired", DbType = "Bit NOT NULL")]
        public bool IsRequired
        { get { return _IsRequired; } set { if (_IsRequired != value) { SendPropertyChanging(); _IsRequired = value; SendPropertyChanged("IsRequired"); } } }

        /// <summary>
        /// Order is a SQL reserved word, so the column name is bracketed. Any int, including
        /// negatives, is accepted.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// DateTime inequality compares ticks only, so rewriting the same instant with a different
        /// Kind raises nothing.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Going from null to a Guid, or from a Guid back to null, counts as a change under lifted
        /// comparison.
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
        /// Does nothing when no handler is subscribed. SendPropertyChanged below works the same
        /// way.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Receives the literal property name from each setter. Renaming a property without
        /// changing its string would report the old name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Carries one dbo.tw_NoteType row and the set of tw_Note rows that point at it through NoteTypeID.
 * A column setter stores a value only when it differs, raising PropertyChanging before and
 * PropertyChanged after. The tw_Notes set is wired at construction to two callbacks: adding a note
 * to it sets that note's tw_NoteType to this row, and removing one clears it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_NoteType, the row that NoteType reads and writes; one column for each
    /// DataField property of NoteType.
    /// </summary>
    [Table(Name = "dbo.tw_NoteType")]
    public partial class tw_NoteType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _NoteTypeID;
        private string _Title;
        private bool _Default;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_Note> _tw_Notes;

        public tw_NoteType()
        {
            // The EntitySet has to exist before tw_Notes is used; passing attach and detach here
            // keeps each note's back-reference in step with its membership in the set.
            _tw_Notes = new EntitySet<tw_Note>(new Action<tw_Note>(attach_tw_Notes), new Action<tw_Note>(detach_tw_Notes));
        }

        [Column(Storage = "_NoteTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid NoteTypeID
        { get { return _NoteTypeID; } set { if (_NoteTypeID != value) { SendPropertyChanging(); _NoteTypeID = value; SendPropertyChanged("NoteTypeID"); } } }

        /// <summary>
        /// The mapping declares the column NOT NULL and 100 characters long, but the setter itself
        /// accepts null and checks no length.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The column name is bracketed because DEFAULT is a reserved word in SQL; the property
        /// keeps the plain name.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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
        /// The setter keeps the same EntitySet instance and replaces its contents with the given
        /// entities rather than swapping in the collection passed.
        /// </summary>
        [Association(Name = "tw_NoteType_tw_Note", Storage = "_tw_Notes", ThisKey = "NoteTypeID", OtherKey = "NoteTypeID")]
        public EntitySet<tw_Note> tw_Notes
        { get { return _tw_Notes; } set { _tw_Notes.Assign(value); } }

        /// <summary>
        /// Called by the EntitySet when a note is added. It raises PropertyChanging on this row,
        /// with no matching PropertyChanged, then points the note's tw_NoteType at this row.
        /// </summary>
        private void attach_tw_Notes(tw_Note entity) { SendPropertyChanging(); entity.tw_NoteType = this; }
        private void detach_tw_Notes(tw_Note entity) { SendPropertyChanging(); entity.tw_NoteType = null; }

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

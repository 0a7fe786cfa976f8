/*
 * Holds one free-text note on a feature as a LINQ to SQL entity. The note is tied to its feature
 * twice over, by the FeatureID column and by the tw_Feature reference. The reference setter keeps
 * both of these, and the feature's tw_FeatureNotes collection, in step. Column setters notify
 * before and after each real change so a DataContext can track edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FeatureNote, the row that FeatureNote reads and writes; one column for each
    /// DataField property of FeatureNote.
    /// </summary>
    [Table(Name = "dbo.tw_FeatureNote")]
    public partial class tw_FeatureNote : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single empty-named args object is shared across all rows for the changing event.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FeatureNoteID;
        private Guid _FeatureID;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Feature> _tw_Feature;

        public tw_FeatureNote()
        {
            // The reference begins unassigned, so FeatureID can be written directly on a new note.
            _tw_Feature = default(EntityRef<tw_Feature>);
        }

        [Column(Storage = "_FeatureNoteID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FeatureNoteID
        { get { return _FeatureNoteID; } set { if (_FeatureNoteID != value) { SendPropertyChanging(); _FeatureNoteID = value; SendPropertyChanged("FeatureNoteID"); } } }

        /// <summary>
        /// Refuses a new key with ForeignKeyReferenceAlreadyHasValueException once tw_Feature has
        /// been loaded or assigned, so the key and the object cannot disagree.
        /// </summary>
        [Column(Storage = "_FeatureID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid FeatureID
        { get { return _FeatureID; } set { if (_FeatureID != value) { if (_tw_Feature.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FeatureID = value; SendPropertyChanged("FeatureID"); } } }

        /// <summary>
        /// NVarChar(MAX) takes notes of any length, but null is refused.
        /// </summary>
        [Column(Storage = "_Note", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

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

        [Association(Name = "tw_Feature_tw_FeatureNote", Storage = "_tw_Feature", ThisKey = "FeatureID", OtherKey = "FeatureID", IsForeignKey = true)]
        public tw_Feature tw_Feature
        {
            get { return _tw_Feature.Entity; }
            set
            {
                tw_Feature previousValue = _tw_Feature.Entity;
                // With feature A loaded, assigning A again skips the block while assigning feature
                // B runs it; a note whose reference was never set enters even for null.
                if (previousValue != value || _tw_Feature.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removes this note from the old feature's tw_FeatureNotes after the reference
                    // is cleared, so both sides agree it no longer belongs there.
                    if (previousValue != null) { _tw_Feature.Entity = null; previousValue.tw_FeatureNotes.Remove(this); }
                    _tw_Feature.Entity = value;
                    // Adds the note to the new feature's collection and copies that feature's
                    // FeatureID through the field; with null the key falls back to Guid.Empty.
                    if (value != null) { value.tw_FeatureNotes.Add(this); _FeatureID = value.FeatureID; }
                    else _FeatureID = default(Guid);
                    SendPropertyChanged("tw_Feature");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fired before any field is written, so a tracker can capture the note's earlier values.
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

/*
 * Maps one row of dbo.tw_ActivityTemplateTimeSlotTemplate to a LINQ to SQL entity with twelve
 * column properties, each backed by a private storage field. Every setter compares the incoming
 * value with its field. Only when they differ does it raise PropertyChanging, store the value and
 * raise PropertyChanged with the property's name. When LINQ to SQL loads a row, it fills the
 * storage fields named in the Column attributes directly, so loading raises no events. The class
 * has no association properties, so setting ActivityTemplateID changes a key value and touches no
 * other object.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ActivityTemplateTimeSlotTemplate, the row that ActivityTemplateTimeSlotTemplate reads and writes; one column for each
    /// DataField property of ActivityTemplateTimeSlotTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_ActivityTemplateTimeSlotTemplate")]
    public partial class tw_ActivityTemplateTimeSlotTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared argument object with an empty property name goes out with every
        /// PropertyChanging event. This saves an allocation per change, but a handler cannot tell
        /// from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// The constructor does not assign a key, and the Column attribute does not mark it as
        /// database-generated, so the caller must set one before the row is inserted.
        /// </summary>
        private Guid _ActivityTemplateTimeSlotTemplateID;
        private Guid _ActivityTemplateID;
        private string _Title;
        private string _TimeDescription;
        private int _NeededBlocks;
        private int _BlockSizeInMinutes;
        private int _MinimumBlocks;
        private int _MaximumBlocks;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ActivityTemplateTimeSlotTemplate()
        {
        }

        /// <summary>
        /// Guid equality decides whether anything happens, so assigning the same key again raises
        /// no events.
        /// </summary>
        [Column(Storage = "_ActivityTemplateTimeSlotTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ActivityTemplateTimeSlotTemplateID
        { get { return _ActivityTemplateTimeSlotTemplateID; } set { if (_ActivityTemplateTimeSlotTemplateID != value) { SendPropertyChanging(); _ActivityTemplateTimeSlotTemplateID = value; SendPropertyChanged("ActivityTemplateTimeSlotTemplateID"); } } }

        [Column(Storage = "_ActivityTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ActivityTemplateID
        { get { return _ActivityTemplateID; } set { if (_ActivityTemplateID != value) { SendPropertyChanging(); _ActivityTemplateID = value; SendPropertyChanged("ActivityTemplateID"); } } }

        /// <summary>
        /// The mapping declares the column non-null and 100 characters wide, but the setter checks
        /// neither, so null or a longer string is stored in the field as given. String != compares
        /// by content, so assigning equal text held in a different string instance raises no
        /// events.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_TimeDescription", DbType = "NVarChar(1000)")]
        public string TimeDescription
        { get { return _TimeDescription; } set { if (_TimeDescription != value) { SendPropertyChanging(); _TimeDescription = value; SendPropertyChanged("TimeDescription"); } } }

        /// <summary>
        /// None of the four block counts is range-checked here. Zero, negative values, or a
        /// MinimumBlocks larger than MaximumBlocks are all accepted like any other int.
        /// </summary>
        [Column(Storage = "_NeededBlocks", DbType = "Int NOT NULL")]
        public int NeededBlocks
        { get { return _NeededBlocks; } set { if (_NeededBlocks != value) { SendPropertyChanging(); _NeededBlocks = value; SendPropertyChanged("NeededBlocks"); } } }

        [Column(Storage = "_BlockSizeInMinutes", DbType = "Int NOT NULL")]
        public int BlockSizeInMinutes
        { get { return _BlockSizeInMinutes; } set { if (_BlockSizeInMinutes != value) { SendPropertyChanging(); _BlockSizeInMinutes = value; SendPropertyChanged("BlockSizeInMinutes"); } } }

        [Column(Storage = "_MinimumBlocks", DbType = "Int NOT NULL")]
        public int MinimumBlocks
        { get { return _MinimumBlocks; } set { if (_MinimumBlocks != value) { SendPropertyChanging(); _MinimumBlocks = value; SendPropertyChanged("MinimumBlocks"); } } }

        [Column(Storage = "_MaximumBlocks", DbType = "Int NOT NULL")]
        public int MaximumBlocks
        { get { return _MaximumBlocks; } set { if (_MaximumBlocks != value) { SendPropertyChanging(); _MaximumBlocks = value; SendPropertyChanged("MaximumBlocks"); } } }

        /// <summary>
        /// Nothing in this class stamps Created or Modified; a new instance holds default(DateTime)
        /// until the caller assigns them, and CreatedBy and ModifiedBy stay null likewise.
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

        /// <summary>
        /// Raised before the field is overwritten, so a listener can still read or copy the old
        /// value.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing event, each call builds fresh arguments carrying the name. For
        /// example, after Title changes, listeners receive PropertyChanged with "Title".
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Maps one setting row for LINQ to SQL and keeps the one-to-many link to its setting values.
 * Scalar setters write only when the value differs, raising PropertyChanging before the write and
 * PropertyChanged after it so a tracking context sees the change. Setting values join on SettingID
 * and are tied back to this setting by the callbacks the constructor hands to the tw_SettingValues
 * set.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Setting, the row that Setting reads and writes; one column for each
    /// DataField property of Setting.
    /// </summary>
    [Table(Name = "dbo.tw_Setting")]
    public partial class tw_Setting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance; the changing event never names a property, so one empty-name
        /// argument serves all of them.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SettingID;
        private string _Title;
        private string _Description;
        private string _Key;
        private string _SettingCategory;
        private string _PickListType;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Built in the constructor and never replaced; it stays the same object for the life of
        /// the setting.
        /// </summary>
        private EntitySet<tw_SettingValue> _tw_SettingValues;

        public tw_Setting()
        {
            // These callbacks are the only code in this class that sets a value's tw_Setting
            // reference; Add on the set calls the first, Remove the second.
            _tw_SettingValues = new EntitySet<tw_SettingValue>(new Action<tw_SettingValue>(attach_tw_SettingValues), new Action<tw_SettingValue>(detach_tw_SettingValues));
        }

        [Column(Storage = "_SettingID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SettingID
        { get { return _SettingID; } set { if (_SettingID != value) { SendPropertyChanging(); _SettingID = value; SendPropertyChanged("SettingID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Key is required, holds at most 100 characters and is bracketed because KEY is a reserved
        /// word in SQL.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        /// <summary>
        /// NVarChar(MAX) and nullable, so a setting may have no category.
        /// </summary>
        [Column(Storage = "_SettingCategory", DbType = "NVarChar(MAX)")]
        public string SettingCategory
        { get { return _SettingCategory; } set { if (_SettingCategory != value) { SendPropertyChanging(); _SettingCategory = value; SendPropertyChanged("SettingCategory"); } } }

        [Column(Storage = "_PickListType", DbType = "NVarChar(MAX)")]
        public string PickListType
        { get { return _PickListType; } set { if (_PickListType != value) { SendPropertyChanging(); _PickListType = value; SendPropertyChanged("PickListType"); } } }

        /// <summary>
        /// Must be assigned before insert, because DateTime's default is earlier than any value SQL
        /// datetime can store.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// The nullable Guid setters compare with lifted !=, so null to null raises nothing while
        /// null to a Guid raises both events.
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

        /// <summary>
        /// Assign fills the existing set from the given collection; the set object itself is not
        /// swapped.
        /// </summary>
        [Association(Name = "tw_Setting_tw_SettingValue", Storage = "_tw_SettingValues", ThisKey = "SettingID", OtherKey = "SettingID")]
        public EntitySet<tw_SettingValue> tw_SettingValues
        { get { return _tw_SettingValues; } set { _tw_SettingValues.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this setting before pointing the value's tw_Setting here, the
        /// same order the scalar setters use.
        /// </summary>
        private void attach_tw_SettingValues(tw_SettingValue entity) { SendPropertyChanging(); entity.tw_Setting = this; }
        /// <summary>
        /// Sets the removed value's tw_Setting to null so the value no longer points at this
        /// setting.
        /// </summary>
        private void detach_tw_SettingValues(tw_SettingValue entity) { SendPropertyChanging(); entity.tw_Setting = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // PropertyChanged, by contrast, names the property, e.g. "PickListType" when that
            // setter stores a new string.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

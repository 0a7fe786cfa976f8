/*
 * Holds one lead workflow configuration row, with its text fields, the IsReenrollment and Active
 * flags, audit columns, and the set of tw_LeadEnrollmentConfigurationJoinProgram rows keyed to it.
 * Every scalar setter compares the new value with the stored one. Only on a difference does it
 * raise PropertyChanging with no property name, write the field, then raise PropertyChanged with
 * the property name. The child set is created once in the constructor with attach and detach
 * callbacks, so membership in the set and each child's back reference change together.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadWorkflowConfiguration. No data object wraps this row; its columns are the
    /// fields its view shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_LeadWorkflowConfiguration")]
    public partial class tw_LeadWorkflowConfiguration : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadWorkflowConfigurationID;
        private string _Title;
        private string _Description;
        private bool _IsReenrollment;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Owned by this instance for its whole life; the association setter below only replaces
        /// its contents, never the object.
        /// </summary>
        private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms;

        public tw_LeadWorkflowConfiguration()
        {
            // Adding a child to the set runs the attach callback and removing one runs the detach
            // callback, both bound to this instance.
            _tw_LeadEnrollmentConfigurationJoinPrograms = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(attach_tw_LeadEnrollmentConfigurationJoinPrograms), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(detach_tw_LeadEnrollmentConfigurationJoinPrograms));
        }

        /// <summary>
        /// Not database generated, so the caller supplies this Guid before insert; it is also the
        /// value that children carry in their LeadWorkflowConfigurationID, per the association
        /// below.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadWorkflowConfigurationID
        { get { return _LeadWorkflowConfigurationID; } set { if (_LeadWorkflowConfigurationID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationID = value; SendPropertyChanged("LeadWorkflowConfigurationID"); } } }

        /// <summary>
        /// Both text columns are NVarChar(MAX); Title is not nullable though its setter accepts
        /// null, while Description may be left null.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Bit NOT NULL columns map to plain bool, so a new row submits false for IsReenrollment
        /// and Active unless they are set.
        /// </summary>
        [Column(Storage = "_IsReenrollment", DbType = "Bit NOT NULL")]
        public bool IsReenrollment
        { get { return _IsReenrollment; } set { if (_IsReenrollment != value) { SendPropertyChanging(); _IsReenrollment = value; SendPropertyChanged("IsReenrollment"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        /// <summary>
        /// As with Created, Modified must be assigned before submit, because an unset DateTime
        /// holds DateTime.MinValue, below the range a SQL Server datetime column accepts.
        /// </summary>
        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        /// <summary>
        /// Joins on LeadWorkflowConfigurationID at both ends, so the set holds the join program
        /// rows whose LeadWorkflowConfigurationID matches this row's key.
        /// </summary>
        [Association(Name = "tw_LeadWorkflowConfiguration_tw_LeadEnrollmentConfigurationJoinProgram", Storage = "_tw_LeadEnrollmentConfigurationJoinPrograms", ThisKey = "LeadWorkflowConfigurationID", OtherKey = "LeadWorkflowConfigurationID")]
        public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms
        { get { return _tw_LeadEnrollmentConfigurationJoinPrograms; } set { _tw_LeadEnrollmentConfigurationJoinPrograms.Assign(value); } }

        /// <summary>
        /// Raises this row's changing notice before the child's reference is pointed here, so the
        /// tracker snapshots the parent even though none of the parent's own columns change.
        /// </summary>
        private void attach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfiguration = this; }
        private void detach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfiguration = null; }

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

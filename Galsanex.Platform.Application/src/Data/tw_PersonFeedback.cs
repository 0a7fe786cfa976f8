/*
 * Holds one feedback row whose only columns are its own key and the key of its assessment
 * narrative, and keeps that key in step with the tw_AssessmentNarrative reference. Assigning the
 * reference moves this row between narratives' tw_PersonFeedbacks collections and copies the
 * narrative's key. Once the reference has been loaded or assigned, setting AssessmentNarrativeID
 * to a different value throws.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PersonFeedback, the rows tw_AssessmentNarrative.tw_PersonFeedbacks holds. No data
    /// object wraps it.
    /// </summary>
    [Table(Name = "dbo.tw_PersonFeedback")]
    public partial class tw_PersonFeedback : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PersonFeedbackID;
        private Guid _AssessmentNarrativeID;
        private EntityRef<tw_AssessmentNarrative> _tw_AssessmentNarrative;

        public tw_PersonFeedback()
        {
            // Starts unloaded and unassigned, which keeps AssessmentNarrativeID writable and lets
            // the first reference assignment run even with null.
            _tw_AssessmentNarrative = default(EntityRef<tw_AssessmentNarrative>);
        }

        [Column(Storage = "_PersonFeedbackID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PersonFeedbackID
        { get { return _PersonFeedbackID; } set { if (_PersonFeedbackID != value) { SendPropertyChanging(); _PersonFeedbackID = value; SendPropertyChanged("PersonFeedbackID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException only when the value really differs
        /// and a narrative reference exists. Writing the current key again is silent.
        /// </summary>
        [Column(Storage = "_AssessmentNarrativeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AssessmentNarrativeID
        { get { return _AssessmentNarrativeID; } set { if (_AssessmentNarrativeID != value) { if (_tw_AssessmentNarrative.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AssessmentNarrativeID = value; SendPropertyChanged("AssessmentNarrativeID"); } } }

        [Association(Name = "tw_PersonFeedback_AssessmentNarrative", Storage = "_tw_AssessmentNarrative", ThisKey = "AssessmentNarrativeID", OtherKey = "AssessmentNarrativeID", IsForeignKey = true)]
        public tw_AssessmentNarrative tw_AssessmentNarrative
        {
            get { return _tw_AssessmentNarrative.Entity; }
            set
            {
                tw_AssessmentNarrative previousValue = _tw_AssessmentNarrative.Entity;
                // Runs when the narrative changes or the reference was never set. For example,
                // assigning null to a fresh row sets AssessmentNarrativeID to Guid.Empty and marks
                // the reference assigned.
                if (previousValue != value || _tw_AssessmentNarrative.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old narrative's collection is touched,
                    // so a callback into this setter sees nothing to detach.
                    if (previousValue != null) { _tw_AssessmentNarrative.Entity = null; previousValue.tw_PersonFeedbacks.Remove(this); }
                    _tw_AssessmentNarrative.Entity = value;
                    // Sets the key field directly to bypass the guarded setter, which would throw
                    // now that the reference is assigned. No AssessmentNarrativeID event is
                    // raised.
                    if (value != null) { value.tw_PersonFeedbacks.Add(this); _AssessmentNarrativeID = value.AssessmentNarrativeID; }
                    else _AssessmentNarrativeID = default(Guid);
                    SendPropertyChanged("tw_AssessmentNarrative");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before a write with the shared empty-named args; skipped without subscribers.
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

/*
 * Maps one row of dbo.tw_VolunteerSignup. The row ties a volunteer to an activity time slot and,
 * optionally, to a work requirement and an occurrence. It also holds block and minute counts,
 * completed, excused and withdrawn timestamps, notes and alert flags. Every scalar setter follows
 * one order: skip if equal, partial Changing hook, PropertyChanging, write, PropertyChanged,
 * partial Changed hook. Four foreign keys each have an EntityRef navigation property. Each such
 * setter moves this signup from the old parent's tw_VolunteerSignups to the new one's and copies
 * the parent's key into the key field. Work-log children live in an EntitySet whose handlers point
 * each child back at this signup.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_VolunteerSignup")]
	public partial class tw_VolunteerSignup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One nameless argument object is shared by all PropertyChanging events of every signup.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private System.Guid _VolunteerSignupID;
		private System.Guid _VolunteerID;
		/// <summary>
		/// Nullable key, so a signup can exist without a work requirement; clearing the matching
		/// reference writes null here.
		/// </summary>
		private System.Nullable<System.Guid> _VolunteerWorkRequirementID;
		private System.Guid _ActivityTimeSlotID;
		/// <summary>
		/// Nullable as well; a signup need not name an occurrence.
		/// </summary>
		private System.Nullable<System.Guid> _OccurrenceID;
		/// <summary>
		/// The two counts are independent columns. Nothing in this class derives one from the other
		/// or rejects zero or negative values.
		/// </summary>
		private int _NumberOfBlocks;
		private int _NumberOfMinutes;
		/// <summary>
		/// Three nullable timestamps where null means unset. Nothing here keeps them exclusive of
		/// one another or ordered in time.
		/// </summary>
		private System.Nullable<System.DateTime> _CompletedOn;
		private System.Nullable<System.DateTime> _ExcusedOn;
		private System.Nullable<System.DateTime> _WithdrawnOn;
		private string _Notes;
		/// <summary>
		/// The alert flags change only through their own setters; this class has no logic linking
		/// the sent flags to SendAlerts.
		/// </summary>
		private bool _SendAlerts;
		private bool _FirstAlertSent;
		private bool _SecondAlertSent;
		private System.DateTime _Created;
		private System.Nullable<System.Guid> _CreatedBy;
		private System.DateTime _Modified;
		private System.Nullable<System.Guid> _ModifiedBy;
		private EntitySet<tw_VolunteerWorkLog> _tw_VolunteerWorkLogs;
		/// <summary>
		/// Parent references, one per foreign key. While one holds a loaded or assigned value, its
		/// key setter throws on a direct change.
		/// </summary>
		private EntityRef<tw_ActivityTimeSlot> _tw_ActivityTimeSlot;
		private EntityRef<tw_Volunteer> _tw_Volunteer;
		private EntityRef<tw_VolunteerWorkRequirement> _tw_VolunteerWorkRequirement;
		private EntityRef<tw_Occurrence> _tw_Occurrence;
		#region Extensibility Method Definitions
		/// <summary>
		/// Hooks without an implementation elsewhere in this partial class are dropped by the
		/// language, so their calls do nothing.
		/// </summary>
		partial void OnCreated();
		partial void OnVolunteerSignupIDChanging(System.Guid value);
		partial void OnVolunteerSignupIDChanged();
		partial void OnVolunteerIDChanging(System.Guid value);
		partial void OnVolunteerIDChanged();
		partial void OnVolunteerWorkRequirementIDChanging(System.Nullable<System.Guid> value);
		partial void OnVolunteerWorkRequirementIDChanged();
		partial void OnActivityTimeSlotIDChanging(System.Guid value);
		partial void OnActivityTimeSlotIDChanged();
		partial void OnOccurrenceIDChanging(System.Nullable<System.Guid> value);
		partial void OnOccurrenceIDChanged();
		partial void OnNumberOfBlocksChanging(int value);
		partial void OnNumberOfBlocksChanged();
		partial void OnNumberOfMinutesChanging(int value);
		partial void OnNumberOfMinutesChanged();
		partial void OnCompletedOnChanging(System.Nullable<System.DateTime> value);
		partial void OnCompletedOnChanged();
		partial void OnExcusedOnChanging(System.Nullable<System.DateTime> value);
		partial void OnExcusedOnChanged();
		partial void OnWithdrawnOnChanging(System.Nullable<System.DateTime> value);
		partial void OnWithdrawnOnChanged();
		partial void OnNotesChanging(string value);
		partial void OnNotesChanged();
		partial void OnSendAlertsChanging(bool value);
		partial void OnSendAlertsChanged();
		partial void OnFirstAlertSentChanging(bool value);
		partial void OnFirstAlertSentChanged();
		partial void OnSecondAlertSentChanging(bool value);
		partial void OnSecondAlertSentChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		#endregion
		/// <summary>
		/// The work-log set is created with its handlers before OnCreated runs. The four references
		/// start with nothing loaded or assigned, so all key setters accept direct writes at first.
		/// </summary>
		public tw_VolunteerSignup()
		{
			this._tw_VolunteerWorkLogs = new EntitySet<tw_VolunteerWorkLog>(new Action<tw_VolunteerWorkLog>(this.attach_tw_VolunteerWorkLogs), new Action<tw_VolunteerWorkLog>(this.detach_tw_VolunteerWorkLogs));
			this._tw_ActivityTimeSlot = default(EntityRef<tw_ActivityTimeSlot>);
			this._tw_Volunteer = default(EntityRef<tw_Volunteer>);
			this._tw_VolunteerWorkRequirement = default(EntityRef<tw_VolunteerWorkRequirement>);
			this._tw_Occurrence = default(EntityRef<tw_Occurrence>);
			OnCreated();
		}

		[Column(Storage="_VolunteerSignupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VolunteerSignupID
		{
			get
			{
				return this._VolunteerSignupID;
			}
			set
			{
				// Primary key; an equal value returns early with no hook or event.
				if ((this._VolunteerSignupID != value))
				{
					this.OnVolunteerSignupIDChanging(value);
					this.SendPropertyChanging();
					this._VolunteerSignupID = value;
					this.SendPropertyChanged("VolunteerSignupID");
					this.OnVolunteerSignupIDChanged();
				}
			}
		}
		
		[Column(Storage="_VolunteerID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid VolunteerID
		{
			get
			{
				return this._VolunteerID;
			}
			set
			{
				if ((this._VolunteerID != value))
				{
					// After a volunteer is loaded or assigned, the key must change through
					// tw_Volunteer. Writing it directly throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._tw_Volunteer.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnVolunteerIDChanging(value);
					this.SendPropertyChanging();
					this._VolunteerID = value;
					this.SendPropertyChanged("VolunteerID");
					this.OnVolunteerIDChanged();
				}
			}
		}
		
		[Column(Storage="_VolunteerWorkRequirementID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> VolunteerWorkRequirementID
		{
			get
			{
				return this._VolunteerWorkRequirementID;
			}
			set
			{
				// Null over null counts as no change. Any move between null and a Guid, or between
				// two Guids, passes this check and is then blocked if a work requirement is
				// already loaded or assigned.
				if ((this._VolunteerWorkRequirementID != value))
				{
					if (this._tw_VolunteerWorkRequirement.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnVolunteerWorkRequirementIDChanging(value);
					this.SendPropertyChanging();
					this._VolunteerWorkRequirementID = value;
					this.SendPropertyChanged("VolunteerWorkRequirementID");
					this.OnVolunteerWorkRequirementIDChanged();
				}
			}
		}
		
		[Column(Storage="_ActivityTimeSlotID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ActivityTimeSlotID
		{
			get
			{
				return this._ActivityTimeSlotID;
			}
			set
			{
				if ((this._ActivityTimeSlotID != value))
				{
					// Same guard for the non-nullable time-slot key.
					if (this._tw_ActivityTimeSlot.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnActivityTimeSlotIDChanging(value);
					this.SendPropertyChanging();
					this._ActivityTimeSlotID = value;
					this.SendPropertyChanged("ActivityTimeSlotID");
					this.OnActivityTimeSlotIDChanged();
				}
			}
		}
		
		[Column(Storage="_OccurrenceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OccurrenceID
		{
			get
			{
				return this._OccurrenceID;
			}
			set
			{
				if ((this._OccurrenceID != value))
				{
					// Same guard for the nullable occurrence key.
					if (this._tw_Occurrence.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOccurrenceIDChanging(value);
					this.SendPropertyChanging();
					this._OccurrenceID = value;
					this.SendPropertyChanged("OccurrenceID");
					this.OnOccurrenceIDChanged();
				}
			}
		}
		
		[Column(Storage="_NumberOfBlocks", DbType="Int NOT NULL")]
		public int NumberOfBlocks
		{
			get
			{
				return this._NumberOfBlocks;
			}
			set
			{
				// Int comparison; a repeated count raises nothing.
				if ((this._NumberOfBlocks != value))
				{
					this.OnNumberOfBlocksChanging(value);
					this.SendPropertyChanging();
					this._NumberOfBlocks = value;
					this.SendPropertyChanged("NumberOfBlocks");
					this.OnNumberOfBlocksChanged();
				}
			}
		}
		
		[Column(Storage="_NumberOfMinutes", DbType="Int NOT NULL")]
		public int NumberOfMinutes
		{
			get
			{
				return this._NumberOfMinutes;
			}
			set
			{
				if ((this._NumberOfMinutes != value))
				{
					this.OnNumberOfMinutesChanging(value);
					this.SendPropertyChanging();
					this._NumberOfMinutes = value;
					this.SendPropertyChanged("NumberOfMinutes");
					this.OnNumberOfMinutesChanged();
				}
			}
		}
		
		[Column(Storage="_CompletedOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> CompletedOn
		{
			get
			{
				return this._CompletedOn;
			}
			set
			{
				// Nullable DateTime comparison. Re-assigning the same moment, or null over null,
				// raises nothing. DateTime equality compares ticks only, so a difference in Kind
				// alone is not a change.
				if ((this._CompletedOn != value))
				{
					this.OnCompletedOnChanging(value);
					this.SendPropertyChanging();
					this._CompletedOn = value;
					this.SendPropertyChanged("CompletedOn");
					this.OnCompletedOnChanged();
				}
			}
		}
		
		[Column(Storage="_ExcusedOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> ExcusedOn
		{
			get
			{
				return this._ExcusedOn;
			}
			set
			{
				// Same rule as CompletedOn: same instant or null over null is ignored.
				if ((this._ExcusedOn != value))
				{
					this.OnExcusedOnChanging(value);
					this.SendPropertyChanging();
					this._ExcusedOn = value;
					this.SendPropertyChanged("ExcusedOn");
					this.OnExcusedOnChanged();
				}
			}
		}
		
		[Column(Storage="_WithdrawnOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> WithdrawnOn
		{
			get
			{
				return this._WithdrawnOn;
			}
			set
			{
				if ((this._WithdrawnOn != value))
				{
					this.OnWithdrawnOnChanging(value);
					this.SendPropertyChanging();
					this._WithdrawnOn = value;
					this.SendPropertyChanged("WithdrawnOn");
					this.OnWithdrawnOnChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL, up to 1000 characters in the database. The setter checks neither null nor
		/// length; those limits apply when the row is saved.
		/// </summary>
		[Column(Storage="_Notes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.OnNotesChanging(value);
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
					this.OnNotesChanged();
				}
			}
		}
		
		[Column(Storage="_SendAlerts", DbType="Bit NOT NULL")]
		public bool SendAlerts
		{
			get
			{
				return this._SendAlerts;
			}
			set
			{
				// Flipping this flag does not touch FirstAlertSent or SecondAlertSent.
				if ((this._SendAlerts != value))
				{
					this.OnSendAlertsChanging(value);
					this.SendPropertyChanging();
					this._SendAlerts = value;
					this.SendPropertyChanged("SendAlerts");
					this.OnSendAlertsChanged();
				}
			}
		}
		
		[Column(Storage="_FirstAlertSent", DbType="Bit NOT NULL")]
		public bool FirstAlertSent
		{
			get
			{
				return this._FirstAlertSent;
			}
			set
			{
				// Set independently of SecondAlertSent; nothing here requires the first alert
				// before the second.
				if ((this._FirstAlertSent != value))
				{
					this.OnFirstAlertSentChanging(value);
					this.SendPropertyChanging();
					this._FirstAlertSent = value;
					this.SendPropertyChanged("FirstAlertSent");
					this.OnFirstAlertSentChanged();
				}
			}
		}
		
		[Column(Storage="_SecondAlertSent", DbType="Bit NOT NULL")]
		public bool SecondAlertSent
		{
			get
			{
				return this._SecondAlertSent;
			}
			set
			{
				if ((this._SecondAlertSent != value))
				{
					this.OnSecondAlertSentChanging(value);
					this.SendPropertyChanging();
					this._SecondAlertSent = value;
					this.SendPropertyChanged("SecondAlertSent");
					this.OnSecondAlertSentChanged();
				}
			}
		}
		
		[Column(Storage="_Created", DbType="DateTime NOT NULL")]
		public System.DateTime Created
		{
			get
			{
				return this._Created;
			}
			set
			{
				// The audit columns below use the same setter order as every other column; nothing
				// in this class fills them automatically.
				if ((this._Created != value))
				{
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
				}
			}
		}
		
		[Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
				}
			}
		}
		
		[Column(Storage="_Modified", DbType="DateTime NOT NULL")]
		public System.DateTime Modified
		{
			get
			{
				return this._Modified;
			}
			set
			{
				if ((this._Modified != value))
				{
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
				}
			}
		}
		
		[Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign refills the existing set instead of replacing it, so the work-log attach and
		/// detach handlers stay wired.
		/// </summary>
		[Association(Name="tw_VolunteerSignup_tw_VolunteerWorkLog", Storage="_tw_VolunteerWorkLogs", ThisKey="VolunteerSignupID", OtherKey="VolunteerSignupID")]
		public EntitySet<tw_VolunteerWorkLog> tw_VolunteerWorkLogs
		{
			get
			{
				return this._tw_VolunteerWorkLogs;
			}
			set
			{
				this._tw_VolunteerWorkLogs.Assign(value);
			}
		}
		
		[Association(Name="tw_ActivityTimeSlot_tw_VolunteerSignup", Storage="_tw_ActivityTimeSlot", ThisKey="ActivityTimeSlotID", OtherKey="ActivityTimeSlotID", IsForeignKey=true)]
		public tw_ActivityTimeSlot tw_ActivityTimeSlot
		{
			get
			{
				return this._tw_ActivityTimeSlot.Entity;
			}
			set
			{
				tw_ActivityTimeSlot previousValue = this._tw_ActivityTimeSlot.Entity;
				// Proceeds when the parent differs, or when nothing has been loaded or assigned
				// yet. A first assignment of null therefore still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_ActivityTimeSlot.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If removal re-enters this setter
						// through the old parent's collection, it already sees null and stops at
						// the entry check.
						this._tw_ActivityTimeSlot.Entity = null;
						previousValue.tw_VolunteerSignups.Remove(this);
					}
					// The new slot is stored before Add so that a re-entered call sees no change.
					// The key field is then written directly, so ActivityTimeSlotID's hooks and
					// change event do not fire.
					this._tw_ActivityTimeSlot.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerSignups.Add(this);
						this._ActivityTimeSlotID = value.ActivityTimeSlotID;
					}
					else
					{
						// The time-slot key is non-nullable, so clearing the reference leaves
						// Guid.Empty here.
						this._ActivityTimeSlotID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ActivityTimeSlot");
				}
			}
		}
		
		/// <summary>
		/// Example with volunteer V: assigning null clears the reference, then
		/// V.tw_VolunteerSignups.Remove runs V's detach handler, which assigns null here again.
		/// That inner call finds the reference already null and assigned, so it does nothing, and
		/// the outer call sets the key field to Guid.Empty.
		/// </summary>
		[Association(Name="tw_Volunteer_tw_VolunteerSignup", Storage="_tw_Volunteer", ThisKey="VolunteerID", OtherKey="VolunteerID", IsForeignKey=true)]
		public tw_Volunteer tw_Volunteer
		{
			get
			{
				return this._tw_Volunteer.Entity;
			}
			set
			{
				tw_Volunteer previousValue = this._tw_Volunteer.Entity;
				if (((previousValue != value) 
							|| (this._tw_Volunteer.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Volunteer.Entity = null;
						previousValue.tw_VolunteerSignups.Remove(this);
					}
					this._tw_Volunteer.Entity = value;
					if ((value != null))
					{
						// Adding to V's collection runs V's attach handler, which assigns V here
						// again. The reference already equals V and counts as assigned, so that
						// inner call returns at once.
						value.tw_VolunteerSignups.Add(this);
						this._VolunteerID = value.VolunteerID;
					}
					else
					{
						this._VolunteerID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Volunteer");
				}
			}
		}
		
		[Association(Name="tw_VolunteerWorkRequirement_tw_VolunteerSignup", Storage="_tw_VolunteerWorkRequirement", ThisKey="VolunteerWorkRequirementID", OtherKey="VolunteerWorkRequirementID", IsForeignKey=true)]
		public tw_VolunteerWorkRequirement tw_VolunteerWorkRequirement
		{
			get
			{
				return this._tw_VolunteerWorkRequirement.Entity;
			}
			set
			{
				tw_VolunteerWorkRequirement previousValue = this._tw_VolunteerWorkRequirement.Entity;
				if (((previousValue != value) 
							|| (this._tw_VolunteerWorkRequirement.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_VolunteerWorkRequirement.Entity = null;
						previousValue.tw_VolunteerSignups.Remove(this);
					}
					this._tw_VolunteerWorkRequirement.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerSignups.Add(this);
						// Copies the requirement's own key into the nullable field.
						this._VolunteerWorkRequirementID = value.VolunteerWorkRequirementID;
					}
					else
					{
						// For this nullable key, clearing the reference writes null, so the signup
						// is left without a requirement rather than pointing at Guid.Empty.
						this._VolunteerWorkRequirementID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_VolunteerWorkRequirement");
				}
			}
		}
		
		[Association(Name="tw_Occurrence_tw_VolunteerSignup", Storage="_tw_Occurrence", ThisKey="OccurrenceID", OtherKey="OccurrenceID", IsForeignKey=true)]
		public tw_Occurrence tw_Occurrence
		{
			get
			{
				return this._tw_Occurrence.Entity;
			}
			set
			{
				tw_Occurrence previousValue = this._tw_Occurrence.Entity;
				if (((previousValue != value) 
							|| (this._tw_Occurrence.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Occurrence.Entity = null;
						previousValue.tw_VolunteerSignups.Remove(this);
					}
					this._tw_Occurrence.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerSignups.Add(this);
						// The occurrence's key is copied directly, bypassing OccurrenceID's hooks
						// and change event.
						this._OccurrenceID = value.OccurrenceID;
					}
					else
					{
						// Clearing the occurrence writes null to its nullable key.
						this._OccurrenceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Occurrence");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Fires before every write, including those made by the work-log handlers, so a listener
		/// can capture state ahead of the change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new argument per call carrying the changed property's name; nothing is raised
		/// without subscribers.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region Attachment handlers
		/// <summary>
		/// Invoked by the EntitySet when a work log is added; it sets that log's tw_VolunteerSignup
		/// to this object so both sides of the link agree.
		/// </summary>
		private void attach_tw_VolunteerWorkLogs(tw_VolunteerWorkLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_VolunteerSignup = this;
		}
		
		/// <summary>
		/// Invoked when a work log leaves the set; it clears that log's tw_VolunteerSignup.
		/// </summary>
		private void detach_tw_VolunteerWorkLogs(tw_VolunteerWorkLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_VolunteerSignup = null;
		}
		#endregion
	}
}

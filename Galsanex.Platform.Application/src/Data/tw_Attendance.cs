/*
 * Holds one dbo.tw_Attendance row for LINQ to SQL. It has parent and attendee ids, each paired
 * with a system-class id, plus an attended-on text value, arrival and departure status ids and
 * times, an RSVP id, an optional flag, a note and audit stamps. Column setters all follow the
 * compare, hook, notify, write, notify order. tw_AttendanceStatus and tw_SystemClass are each
 * referenced twice, through separate EntityRefs and separate reverse collections on the related
 * row. The row is also the parent of tw_AttendanceJoinPunishment links, held in an EntitySet whose
 * attach and detach callbacks set each link's back reference.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_Attendance")]
	public partial class tw_Attendance : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by all instances with an empty name, so PropertyChanging never says which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AttendanceID;
		
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.Guid _AttendeeID;
		
		private int _AttendeeParentSystemClassID;
		
		private string _AttendedOn;
		
		private System.Nullable<System.Guid> _ArrivalStatusID;
		
		private System.Nullable<int> _ArrivalTime;
		
		private System.Nullable<System.Guid> _DepartureStatusID;
		
		private System.Nullable<int> _DepartureTime;
		
		private System.Nullable<System.Guid> _RSVPID;
		
		private bool _Optional;
		
		private string _Note;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Child links whose AttendanceID matches this row. The set is created once in the
		/// constructor and never replaced, because the property setter copies into it.
		/// </summary>
		private EntitySet<tw_AttendanceJoinPunishment> _tw_AttendanceJoinPunishments;
		
		/// <summary>
		/// Both fields point at tw_AttendanceStatus: this one backs ArrivalStatusID and the next
		/// backs DepartureStatusID. Each key guard checks only its own reference.
		/// </summary>
		private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus;
		
		private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus1;
		
		/// <summary>
		/// Both point at tw_SystemClass: this one backs ParentSystemClassID and the next backs
		/// AttendeeParentSystemClassID.
		/// </summary>
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass1;
		
		partial void OnCreated();
		partial void OnAttendanceIDChanging(System.Guid value);
		partial void OnAttendanceIDChanged();
		partial void OnParentIDChanging(System.Guid value);
		partial void OnParentIDChanged();
		partial void OnParentSystemClassIDChanging(int value);
		partial void OnParentSystemClassIDChanged();
		partial void OnAttendeeIDChanging(System.Guid value);
		partial void OnAttendeeIDChanged();
		partial void OnAttendeeParentSystemClassIDChanging(int value);
		partial void OnAttendeeParentSystemClassIDChanged();
		partial void OnAttendedOnChanging(string value);
		partial void OnAttendedOnChanged();
		partial void OnArrivalStatusIDChanging(System.Nullable<System.Guid> value);
		partial void OnArrivalStatusIDChanged();
		partial void OnArrivalTimeChanging(System.Nullable<int> value);
		partial void OnArrivalTimeChanged();
		partial void OnDepartureStatusIDChanging(System.Nullable<System.Guid> value);
		partial void OnDepartureStatusIDChanged();
		partial void OnDepartureTimeChanging(System.Nullable<int> value);
		partial void OnDepartureTimeChanged();
		partial void OnRSVPIDChanging(System.Nullable<System.Guid> value);
		partial void OnRSVPIDChanged();
		partial void OnOptionalChanging(bool value);
		partial void OnOptionalChanged();
		partial void OnNoteChanging(string value);
		partial void OnNoteChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		
		public tw_Attendance()
		{
			// The set receives this object's attach and detach methods, so adding a link to it
			// points the link's tw_Attendance at this row and removing it clears that reference.
			// The references start unloaded and unassigned, and OnCreated runs last.
			this._tw_AttendanceJoinPunishments = new EntitySet<tw_AttendanceJoinPunishment>(new Action<tw_AttendanceJoinPunishment>(this.attach_tw_AttendanceJoinPunishments), new Action<tw_AttendanceJoinPunishment>(this.detach_tw_AttendanceJoinPunishments));
			this._tw_AttendanceStatus = default(EntityRef<tw_AttendanceStatus>);
			this._tw_AttendanceStatus1 = default(EntityRef<tw_AttendanceStatus>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_SystemClass1 = default(EntityRef<tw_SystemClass>);
			OnCreated();
		}
		
		[Column(Storage="_AttendanceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AttendanceID
		{
			get
			{
				return this._AttendanceID;
			}
			set
			{
				if ((this._AttendanceID != value))
				{
					this.OnAttendanceIDChanging(value);
					this.SendPropertyChanging();
					this._AttendanceID = value;
					this.SendPropertyChanged("AttendanceID");
					this.OnAttendanceIDChanged();
				}
			}
		}
		
		/// <summary>
		/// ParentID has no EntityRef here, so unlike ParentSystemClassID it can change at any time.
		/// The same holds for AttendeeID and RSVPID.
		/// </summary>
		[Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					this.OnParentIDChanging(value);
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
					this.OnParentIDChanged();
				}
			}
		}
		
		[Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
		public int ParentSystemClassID
		{
			get
			{
				return this._ParentSystemClassID;
			}
			set
			{
				if ((this._ParentSystemClassID != value))
				{
					// Guarded by _tw_SystemClass. Once that entity is loaded or assigned, a
					// different id throws, and the key must instead be changed by assigning
					// tw_SystemClass.
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
					this.OnParentSystemClassIDChanged();
				}
			}
		}
		
		[Column(Storage="_AttendeeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AttendeeID
		{
			get
			{
				return this._AttendeeID;
			}
			set
			{
				if ((this._AttendeeID != value))
				{
					this.OnAttendeeIDChanging(value);
					this.SendPropertyChanging();
					this._AttendeeID = value;
					this.SendPropertyChanged("AttendeeID");
					this.OnAttendeeIDChanged();
				}
			}
		}
		
		[Column(Storage="_AttendeeParentSystemClassID", DbType="Int NOT NULL")]
		public int AttendeeParentSystemClassID
		{
			get
			{
				return this._AttendeeParentSystemClassID;
			}
			set
			{
				if ((this._AttendeeParentSystemClassID != value))
				{
					// Guarded by the second reference, _tw_SystemClass1, so a loaded parent class
					// does not block this id.
					if (this._tw_SystemClass1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAttendeeParentSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._AttendeeParentSystemClassID = value;
					this.SendPropertyChanged("AttendeeParentSystemClassID");
					this.OnAttendeeParentSystemClassIDChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells LINQ to SQL the column is NOT NULL; the setter itself does no null
		/// check.
		/// </summary>
		[Column(Storage="_AttendedOn", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string AttendedOn
		{
			get
			{
				return this._AttendedOn;
			}
			set
			{
				if ((this._AttendedOn != value))
				{
					this.OnAttendedOnChanging(value);
					this.SendPropertyChanging();
					this._AttendedOn = value;
					this.SendPropertyChanged("AttendedOn");
					this.OnAttendedOnChanged();
				}
			}
		}
		
		[Column(Storage="_ArrivalStatusID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ArrivalStatusID
		{
			get
			{
				return this._ArrivalStatusID;
			}
			set
			{
				if ((this._ArrivalStatusID != value))
				{
					// Locked by _tw_AttendanceStatus once that reference is loaded or assigned.
					// Setting null while it holds a status also counts as a change and throws, so
					// clearing must go through tw_AttendanceStatusArrival.
					if (this._tw_AttendanceStatus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnArrivalStatusIDChanging(value);
					this.SendPropertyChanging();
					this._ArrivalStatusID = value;
					this.SendPropertyChanged("ArrivalStatusID");
					this.OnArrivalStatusIDChanged();
				}
			}
		}
		
		[Column(Storage="_ArrivalTime", DbType="Int")]
		public System.Nullable<int> ArrivalTime
		{
			get
			{
				return this._ArrivalTime;
			}
			set
			{
				if ((this._ArrivalTime != value))
				{
					this.OnArrivalTimeChanging(value);
					this.SendPropertyChanging();
					this._ArrivalTime = value;
					this.SendPropertyChanged("ArrivalTime");
					this.OnArrivalTimeChanged();
				}
			}
		}
		
		[Column(Storage="_DepartureStatusID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DepartureStatusID
		{
			get
			{
				return this._DepartureStatusID;
			}
			set
			{
				if ((this._DepartureStatusID != value))
				{
					// Locked by the separate _tw_AttendanceStatus1 reference, so a loaded arrival
					// status does not block changing the departure id.
					if (this._tw_AttendanceStatus1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDepartureStatusIDChanging(value);
					this.SendPropertyChanging();
					this._DepartureStatusID = value;
					this.SendPropertyChanged("DepartureStatusID");
					this.OnDepartureStatusIDChanged();
				}
			}
		}
		
		[Column(Storage="_DepartureTime", DbType="Int")]
		public System.Nullable<int> DepartureTime
		{
			get
			{
				return this._DepartureTime;
			}
			set
			{
				if ((this._DepartureTime != value))
				{
					this.OnDepartureTimeChanging(value);
					this.SendPropertyChanging();
					this._DepartureTime = value;
					this.SendPropertyChanged("DepartureTime");
					this.OnDepartureTimeChanged();
				}
			}
		}
		
		[Column(Storage="_RSVPID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RSVPID
		{
			get
			{
				return this._RSVPID;
			}
			set
			{
				if ((this._RSVPID != value))
				{
					this.OnRSVPIDChanging(value);
					this.SendPropertyChanging();
					this._RSVPID = value;
					this.SendPropertyChanged("RSVPID");
					this.OnRSVPIDChanged();
				}
			}
		}
		
		[Column(Storage="_Optional", DbType="Bit NOT NULL")]
		public bool Optional
		{
			get
			{
				return this._Optional;
			}
			set
			{
				if ((this._Optional != value))
				{
					this.OnOptionalChanging(value);
					this.SendPropertyChanging();
					this._Optional = value;
					this.SendPropertyChanged("Optional");
					this.OnOptionalChanged();
				}
			}
		}
		
		[Column(Storage="_Note", DbType="NVarChar(MAX)")]
		public string Note
		{
			get
			{
				return this._Note;
			}
			set
			{
				if ((this._Note != value))
				{
					this.OnNoteChanging(value);
					this.SendPropertyChanging();
					this._Note = value;
					this.SendPropertyChanged("Note");
					this.OnNoteChanged();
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
		/// Parent side of the link to tw_AttendanceJoinPunishment. Without IsForeignKey, the key
		/// lives in the child's AttendanceID and this class holds only the collection.
		/// </summary>
		[Association(Name="tw_Attendance_tw_AttendanceJoinPunishment", Storage="_tw_AttendanceJoinPunishments", ThisKey="AttendanceID", OtherKey="AttendanceID")]
		public EntitySet<tw_AttendanceJoinPunishment> tw_AttendanceJoinPunishments
		{
			get
			{
				return this._tw_AttendanceJoinPunishments;
			}
			set
			{
				// Assign copies the given items into the existing set instead of replacing the
				// field, so the attach and detach callbacks stay wired for entries that come and
				// go.
				this._tw_AttendanceJoinPunishments.Assign(value);
			}
		}
		
		/// <summary>
		/// Arrival status reference, matching ArrivalStatusID to AttendanceStatusID. The status
		/// lists these rows in its tw_Attendances collection.
		/// </summary>
		[Association(Name="tw_AttendanceStatus_tw_Attendance", Storage="_tw_AttendanceStatus", ThisKey="ArrivalStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
		public tw_AttendanceStatus tw_AttendanceStatusArrival
		{
			get
			{
				return this._tw_AttendanceStatus.Entity;
			}
			set
			{
				tw_AttendanceStatus previousValue = this._tw_AttendanceStatus.Entity;
				// Runs for a different entity or on the first assignment, so assigning null to an
				// untouched reference still marks it assigned and clears ArrivalStatusID.
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Nulled before removal from the old status's collection, so a removal
						// handler that writes null back through this setter finds nothing to
						// change.
						this._tw_AttendanceStatus.Entity = null;
						previousValue.tw_Attendances.Remove(this);
					}
					this._tw_AttendanceStatus.Entity = value;
					if ((value != null))
					{
						value.tw_Attendances.Add(this);
						// Copied to the field directly because the ArrivalStatusID setter would
						// throw now that the reference is assigned. Example: moving from status A
						// to status B removes this row from A.tw_Attendances, adds it to
						// B.tw_Attendances and stores B's AttendanceStatusID.
						this._ArrivalStatusID = value.AttendanceStatusID;
					}
					else
					{
						this._ArrivalStatusID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AttendanceStatusArrival");
				}
			}
		}
		
		/// <summary>
		/// Departure status reference using the status's tw_Attendances1 collection, so one status
		/// row can list an attendance under arrival, departure or both.
		/// </summary>
		[Association(Name="tw_AttendanceStatus_tw_Attendance1", Storage="_tw_AttendanceStatus1", ThisKey="DepartureStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
		public tw_AttendanceStatus tw_AttendanceStatusDeparture
		{
			get
			{
				return this._tw_AttendanceStatus1.Entity;
			}
			set
			{
				tw_AttendanceStatus previousValue = this._tw_AttendanceStatus1.Entity;
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatus1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AttendanceStatus1.Entity = null;
						// Removes from tw_Attendances1, the departure collection, matching the Add
						// below.
						previousValue.tw_Attendances1.Remove(this);
					}
					this._tw_AttendanceStatus1.Entity = value;
					if ((value != null))
					{
						value.tw_Attendances1.Add(this);
						this._DepartureStatusID = value.AttendanceStatusID;
					}
					else
					{
						this._DepartureStatusID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AttendanceStatusDeparture");
				}
			}
		}
		
		/// <summary>
		/// Parent system-class reference keyed by ParentSystemClassID, listed in the class's
		/// tw_Attendances.
		/// </summary>
		[Association(Name="tw_SystemClass_tw_Attendance", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass.Entity = null;
						previousValue.tw_Attendances.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Attendances.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// The int key resets to 0 when the reference is cleared, since the field
						// cannot hold null.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		/// <summary>
		/// Attendee system-class reference keyed by AttendeeParentSystemClassID, listed in the
		/// class's tw_Attendances1.
		/// </summary>
		[Association(Name="tw_SystemClass_tw_Attendance1", Storage="_tw_SystemClass1", ThisKey="AttendeeParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass1
		{
			get
			{
				return this._tw_SystemClass1.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass1.Entity;
				if (((previousValue != value) 
							|| (this._tw_SystemClass1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass1.Entity = null;
						previousValue.tw_Attendances1.Remove(this);
					}
					this._tw_SystemClass1.Entity = value;
					if ((value != null))
					{
						value.tw_Attendances1.Add(this);
						this._AttendeeParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._AttendeeParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before every field write and from the join-punishment callbacks, with no property
		/// name, so a tracker can record the row's state first. It is skipped when no handler is
		/// attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the write with the property's name in a fresh args object. Association
		/// setters pass the association's name, not the key's.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the EntitySet when a link is added. It hands this row to the link's
		/// tw_Attendance setter so the child side records this row as its parent.
		/// </summary>
		private void attach_tw_AttendanceJoinPunishments(tw_AttendanceJoinPunishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Attendance = this;
		}
		
		/// <summary>
		/// Called by the EntitySet on removal. Clearing the link's tw_Attendance detaches it on the
		/// child side as well.
		/// </summary>
		private void detach_tw_AttendanceJoinPunishments(tw_AttendanceJoinPunishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Attendance = null;
		}
	}
}

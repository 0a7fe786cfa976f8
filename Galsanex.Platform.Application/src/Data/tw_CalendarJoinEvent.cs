/*
 * Maps one row of dbo.tw_CalendarJoinEvent for LINQ to SQL, linking a calendar to an event by Guid
 * keys and carrying created and modified audit columns. Each setter raises PropertyChanging before
 * and PropertyChanged after a real change, which a tracking DataContext uses to detect edits. Each
 * foreign key has a matching EntityRef association: the association setters keep the parents'
 * tw_CalendarJoinEvents collections and the key fields in step, and a loaded or assigned
 * association locks its key setter.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_CalendarJoinEvent")]
	public class tw_CalendarJoinEvent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging raise,
		/// so listeners learn a change is coming but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _CalendarJoinEventID;
		
		private System.Guid _CalendarID;
		
		private System.Guid _EventID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Both references start as default EntityRef values with HasLoadedOrAssignedValue false,
		/// so the key setters accept changes until an association is loaded or assigned.
		/// </summary>
		private EntityRef<tw_Calendar> _tw_Calendar;
		
		private EntityRef<tw_Event> _tw_Event;

		#region Constructors
		public tw_CalendarJoinEvent()
		{
			this._tw_Calendar = default(EntityRef<tw_Calendar>);
			this._tw_Event = default(EntityRef<tw_Event>);
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Storage points LINQ to SQL at the backing field, so loaded rows fill
		/// _CalendarJoinEventID directly without this setter or its events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalendarJoinEventID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CalendarJoinEventID
		{
			get
			{
				return this._CalendarJoinEventID;
			}
			set
			{
				// Assigning the value already held returns early, so no events fire and the row is
				// not marked as changed.
				if ((this._CalendarJoinEventID != value))
				{
					this.SendPropertyChanging();
					this._CalendarJoinEventID = value;
					this.SendPropertyChanged("CalendarJoinEventID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalendarID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CalendarID
		{
			get
			{
				return this._CalendarID;
			}
			set
			{
				if ((this._CalendarID != value))
				{
					// With the calendar reference loaded or assigned, the key may change only
					// through tw_Calendar; a different value here throws rather than let key and
					// entity disagree.
					if (this._tw_Calendar.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CalendarID = value;
					this.SendPropertyChanged("CalendarID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EventID
		{
			get
			{
				return this._EventID;
			}
			set
			{
				if ((this._EventID != value))
				{
					// Same lock for the event key: once tw_Event holds a value, any different
					// EventID throws.
					if (this._tw_Event.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EventID = value;
					this.SendPropertyChanged("EventID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		#endregion
		
		#region Children
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Calendar_tw_CalendarJoinEvent", Storage="_tw_Calendar", ThisKey="CalendarID", OtherKey="CalendarID", IsForeignKey=true)]
		public tw_Calendar tw_Calendar
		{
			get
			{
				return this._tw_Calendar.Entity;
			}
			set
			{
				tw_Calendar previousValue = this._tw_Calendar.Entity;
				// The body also runs when the value is unchanged but nothing was ever loaded or
				// assigned; assigning null to a new object marks the reference assigned and sets
				// _CalendarID to Guid.Empty, after which a different CalendarID throws.
				if (((previousValue != value) 
							|| (this._tw_Calendar.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is nulled before removing this row from the old calendar's
						// collection, so during that call the row no longer points at the old
						// calendar.
						this._tw_Calendar.Entity = null;
						previousValue.tw_CalendarJoinEvents.Remove(this);
					}
					this._tw_Calendar.Entity = value;
					if ((value != null))
					{
						value.tw_CalendarJoinEvents.Add(this);
						// The key field is written directly, skipping CalendarID, whose setter
						// would throw now that the reference holds a value.
						this._CalendarID = value.CalendarID;
					}
					else
					{
						this._CalendarID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Calendar");
				}
			}
		}
		
		/// <summary>
		/// Mirrors tw_Calendar for the event side: leaves the old event's tw_CalendarJoinEvents,
		/// joins the new one and copies its EventID, or resets EventID to Guid.Empty on null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Event_tw_CalendarJoinEvent", Storage="_tw_Event", ThisKey="EventID", OtherKey="EventID", IsForeignKey=true)]
		public tw_Event tw_Event
		{
			get
			{
				return this._tw_Event.Entity;
			}
			set
			{
				tw_Event previousValue = this._tw_Event.Entity;
				if (((previousValue != value) 
							|| (this._tw_Event.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Event.Entity = null;
						previousValue.tw_CalendarJoinEvents.Remove(this);
					}
					this._tw_Event.Entity = value;
					if ((value != null))
					{
						value.tw_CalendarJoinEvents.Add(this);
						this._EventID = value.EventID;
					}
					else
					{
						this._EventID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Event");
				}
			}
		}
		#endregion
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}

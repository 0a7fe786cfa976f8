/*
 * Maps one row of dbo.tw_CalendarJoinApplicationRoleType for LINQ to SQL, linking a calendar to an
 * application role type by Guid keys plus created and modified audit columns. Column setters raise
 * PropertyChanging before and PropertyChanged after a real change. The two key Guids share state
 * with the two EntityRef associations: setting an association rewrites its key field and updates
 * the parents' tw_CalendarJoinApplicationRoleTypes collections, and once an association holds a
 * value its key setter refuses changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_CalendarJoinApplicationRoleType")]
	public class tw_CalendarJoinApplicationRoleType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single shared instance with an empty property name is used for every PropertyChanging
		/// raise, avoiding an allocation per change but not naming the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _CalendarJoinApplicationRoleTypeID;
		
		private System.Guid _CalendarID;
		
		private System.Guid _ApplicationRoleTypeID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Both EntityRef fields start empty with HasLoadedOrAssignedValue false; they hold the
		/// parents that ApplicationRoleTypeID and CalendarID point to.
		/// </summary>
		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
		
		private EntityRef<tw_Calendar> _tw_Calendar;

		#region Constructors
		public tw_CalendarJoinApplicationRoleType()
		{
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_Calendar = default(EntityRef<tw_Calendar>);
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Storage names the backing field, so LINQ to SQL fills it directly when loading rows,
		/// bypassing this setter and its events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalendarJoinApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CalendarJoinApplicationRoleTypeID
		{
			get
			{
				return this._CalendarJoinApplicationRoleTypeID;
			}
			set
			{
				// Equal values return early, so reassigning the current key raises nothing.
				if ((this._CalendarJoinApplicationRoleTypeID != value))
				{
					this.SendPropertyChanging();
					this._CalendarJoinApplicationRoleTypeID = value;
					this.SendPropertyChanged("CalendarJoinApplicationRoleTypeID");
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
					// Once tw_Calendar is loaded or assigned, the key may change only through that
					// association; a different value here throws so key and entity cannot
					// disagree.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationRoleTypeID
		{
			get
			{
				return this._ApplicationRoleTypeID;
			}
			set
			{
				if ((this._ApplicationRoleTypeID != value))
				{
					if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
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
				// Nullable comparison: null against null is equal and raises nothing, while null
				// against a Guid counts as a change.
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
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CalendarJoinApplicationRoleType", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				// Also runs when the value is unchanged but nothing was loaded or assigned;
				// assigning null on a new object marks the reference assigned and sets
				// _ApplicationRoleTypeID to Guid.Empty, after which a different key throws.
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the removal call, so this row no longer points at the old
						// parent while leaving its collection.
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_CalendarJoinApplicationRoleTypes.Remove(this);
					}
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_CalendarJoinApplicationRoleTypes.Add(this);
						// Written to the field, not through ApplicationRoleTypeID, whose setter
						// would now throw.
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}
		
		/// <summary>
		/// Mirrors tw_ApplicationRoleType for the calendar: detaches from the old calendar,
		/// attaches to the new one and copies its CalendarID, or resets it to Guid.Empty on null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Calendar_tw_CalendarJoinApplicationRoleType", Storage="_tw_Calendar", ThisKey="CalendarID", OtherKey="CalendarID", IsForeignKey=true)]
		public tw_Calendar tw_Calendar
		{
			get
			{
				return this._tw_Calendar.Entity;
			}
			set
			{
				tw_Calendar previousValue = this._tw_Calendar.Entity;
				if (((previousValue != value) 
							|| (this._tw_Calendar.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Calendar.Entity = null;
						previousValue.tw_CalendarJoinApplicationRoleTypes.Remove(this);
					}
					this._tw_Calendar.Entity = value;
					if ((value != null))
					{
						value.tw_CalendarJoinApplicationRoleTypes.Add(this);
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
		
		/// <summary>
		/// Builds new args per call carrying the property name, unlike the shared empty-named
		/// changing args.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}

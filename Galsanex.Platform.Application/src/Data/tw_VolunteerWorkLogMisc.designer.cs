#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_VolunteerWorkLogMisc")]
	public class tw_VolunteerWorkLogMisc : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _VolunteerWorkLogMiscID;
		
		private System.Guid _VolunteerID;
		
		private System.Nullable<System.Guid> _ActivityTypeID;
		
		private System.Nullable<System.DateTime> _ClockedIn;
		
		private System.Nullable<System.DateTime> _ClockedOut;
		
		private int _MinutesWorked;
		
		private bool _WorkCompleted;
		
		private bool _WorkExcused;
		
		private bool _SupervisorApproved;
		
		private System.Nullable<System.Guid> _ApprovedBy;
		
		private string _Notes;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _VolunteerEventID;
		
		private EntityRef<tw_ActivityType> _tw_ActivityType;
		
		private EntityRef<tw_Volunteer> _tw_Volunteer;

		private EntityRef<tw_VolunteerEvent> _tw_VolunteerEvent;


		public tw_VolunteerWorkLogMisc()
		{
			this._tw_ActivityType = default(EntityRef<tw_ActivityType>);
			this._tw_Volunteer = default(EntityRef<tw_Volunteer>);
			this._tw_VolunteerEvent = default(EntityRef<tw_VolunteerEvent>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerWorkLogMiscID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VolunteerWorkLogMiscID
		{
			get
			{
				return this._VolunteerWorkLogMiscID;
			}
			set
			{
				if ((this._VolunteerWorkLogMiscID != value))
				{
					this.SendPropertyChanging();
					this._VolunteerWorkLogMiscID = value;
					this.SendPropertyChanged("VolunteerWorkLogMiscID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerID", DbType="UniqueIdentifier NOT NULL")]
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
					if (this._tw_Volunteer.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._VolunteerID = value;
					this.SendPropertyChanged("VolunteerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ActivityTypeID
		{
			get
			{
				return this._ActivityTypeID;
			}
			set
			{
				if ((this._ActivityTypeID != value))
				{
					if (this._tw_ActivityType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ActivityTypeID = value;
					this.SendPropertyChanged("ActivityTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClockedIn", DbType="DateTime")]
		public System.Nullable<System.DateTime> ClockedIn
		{
			get
			{
				return this._ClockedIn;
			}
			set
			{
				if ((this._ClockedIn != value))
				{
					this.SendPropertyChanging();
					this._ClockedIn = value;
					this.SendPropertyChanged("ClockedIn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClockedOut", DbType="DateTime")]
		public System.Nullable<System.DateTime> ClockedOut
		{
			get
			{
				return this._ClockedOut;
			}
			set
			{
				if ((this._ClockedOut != value))
				{
					this.SendPropertyChanging();
					this._ClockedOut = value;
					this.SendPropertyChanged("ClockedOut");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinutesWorked", DbType="Int NOT NULL")]
		public int MinutesWorked
		{
			get
			{
				return this._MinutesWorked;
			}
			set
			{
				if ((this._MinutesWorked != value))
				{
					this.SendPropertyChanging();
					this._MinutesWorked = value;
					this.SendPropertyChanged("MinutesWorked");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkCompleted", DbType="Bit NOT NULL")]
		public bool WorkCompleted
		{
			get
			{
				return this._WorkCompleted;
			}
			set
			{
				if ((this._WorkCompleted != value))
				{
					this.SendPropertyChanging();
					this._WorkCompleted = value;
					this.SendPropertyChanged("WorkCompleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkExcused", DbType="Bit NOT NULL")]
		public bool WorkExcused
		{
			get
			{
				return this._WorkExcused;
			}
			set
			{
				if ((this._WorkExcused != value))
				{
					this.SendPropertyChanging();
					this._WorkExcused = value;
					this.SendPropertyChanged("WorkExcused");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SupervisorApproved", DbType="Bit NOT NULL")]
		public bool SupervisorApproved
		{
			get
			{
				return this._SupervisorApproved;
			}
			set
			{
				if ((this._SupervisorApproved != value))
				{
					this.SendPropertyChanging();
					this._SupervisorApproved = value;
					this.SendPropertyChanged("SupervisorApproved");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApprovedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ApprovedBy
		{
			get
			{
				return this._ApprovedBy;
			}
			set
			{
				if ((this._ApprovedBy != value))
				{
					this.SendPropertyChanging();
					this._ApprovedBy = value;
					this.SendPropertyChanged("ApprovedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerEventID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> VolunteerEventID
		{
			get
			{
				return this._VolunteerEventID;
			}
			set
			{
				if ((this._VolunteerEventID != value))
				{
					if (this._tw_VolunteerEvent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._VolunteerEventID = value;
					this.SendPropertyChanged("VolunteerEventID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityType_tw_VolunteerWorkLogMisc", Storage="_tw_ActivityType", ThisKey="ActivityTypeID", OtherKey="ActivityTypeID", IsForeignKey=true)]
		public tw_ActivityType tw_ActivityType
		{
			get
			{
				return this._tw_ActivityType.Entity;
			}
			set
			{
				tw_ActivityType previousValue = this._tw_ActivityType.Entity;
				if (((previousValue != value) 
							|| (this._tw_ActivityType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ActivityType.Entity = null;
						previousValue.tw_VolunteerWorkLogMiscs.Remove(this);
					}
					this._tw_ActivityType.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerWorkLogMiscs.Add(this);
						this._ActivityTypeID = value.ActivityTypeID;
					}
					else
					{
						this._ActivityTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ActivityType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Volunteer_tw_VolunteerWorkLogMisc", Storage="_tw_Volunteer", ThisKey="VolunteerID", OtherKey="VolunteerID", IsForeignKey=true)]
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
						previousValue.tw_VolunteerWorkLogMiscs.Remove(this);
					}
					this._tw_Volunteer.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerWorkLogMiscs.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerEvent_tw_VolunteerWorkLogMisc", Storage="_tw_VolunteerEvent", ThisKey="VolunteerEventID", OtherKey="VolunteerEventID", IsForeignKey=true)]
		public tw_VolunteerEvent tw_VolunteerEvent
		{
			get
			{
				return this._tw_VolunteerEvent.Entity;
			}
			set
			{
				tw_VolunteerEvent previousValue = this._tw_VolunteerEvent.Entity;
				if (((previousValue != value) 
							|| (this._tw_VolunteerEvent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_VolunteerEvent.Entity = null;
						previousValue.tw_VolunteerWorkLogMiscs.Remove(this);
					}
					this._tw_VolunteerEvent.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerWorkLogMiscs.Add(this);
						this._VolunteerEventID = value.VolunteerEventID;
					}
					else
					{
						this._VolunteerEventID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_VolunteerEvent");
				}
			}
		}
		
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
#pragma warning restore 1591

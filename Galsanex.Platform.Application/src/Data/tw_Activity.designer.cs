#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Activity")]
	public class tw_Activity : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ActivityID;
		
		private System.Guid _ActivityTypeID;
		
		private System.Nullable<System.Guid> _ActivityTemplateID;
		
		private System.Nullable<System.Guid> _ParentID;
		
		private System.Nullable<int> _ParentSystemClassID;
		
		private string _Title;
		
		private string _Description;
		
		private string _Instructions;
		
		private System.Nullable<System.Guid> _SupervisorPersonID;

		private System.Nullable<System.Guid> _VolunteerEventID;
		
		private int _DefaultBlockSizeMinutes;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_ActivityTimeSlot> _tw_ActivityTimeSlots;
		
		private EntityRef<tw_ActivityTemplate> _tw_ActivityTemplate;
		
		private EntityRef<tw_ActivityType> _tw_ActivityType;

		private EntityRef<tw_SystemClass> _tw_SystemClass;

		private EntityRef<tw_VolunteerEvent> _tw_VolunteerEvent;

		private EntityRef<tw_Person> _tw_Person;

		public tw_Activity()
		{
			this._tw_ActivityTimeSlots = new EntitySet<tw_ActivityTimeSlot>(new Action<tw_ActivityTimeSlot>(this.attach_tw_ActivityTimeSlots), new Action<tw_ActivityTimeSlot>(this.detach_tw_ActivityTimeSlots));
			this._tw_ActivityTemplate = default(EntityRef<tw_ActivityTemplate>);
			this._tw_ActivityType = default(EntityRef<tw_ActivityType>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_VolunteerEvent = default(EntityRef<tw_VolunteerEvent>);
			this._tw_Person = default(EntityRef<tw_Person>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ActivityID
		{
			get
			{
				return this._ActivityID;
			}
			set
			{
				if ((this._ActivityID != value))
				{
                    this.SendPropertyChanging();
					this._ActivityID = value;
                    this.SendPropertyChanged("ActivityID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ActivityTypeID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ActivityTemplateID
		{
			get
			{
				return this._ActivityTemplateID;
			}
			set
			{
				if ((this._ActivityTemplateID != value))
				{
					if (this._tw_ActivityTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();

					this._ActivityTemplateID = value;
                    this.SendPropertyChanged("ActivityTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
                    this.SendPropertyChanging();

					this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int")]
		public System.Nullable<int> ParentSystemClassID
		{
			get
			{
				return this._ParentSystemClassID;
			}
			set
			{
				if ((this._ParentSystemClassID != value))
				{
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();

					this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
                    this.SendPropertyChanging();

					this._Title = value;
                    this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
                    this.SendPropertyChanging();

					this._Description = value;
                    this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Instructions", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Instructions
		{
			get
			{
				return this._Instructions;
			}
			set
			{
				if ((this._Instructions != value))
				{
                    this.SendPropertyChanging();

					this._Instructions = value;
                    this.SendPropertyChanged("Instructions");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SupervisorPersonID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SupervisorPersonID
		{
			get
			{
				return this._SupervisorPersonID;
			}
			set
			{
				if ((this._SupervisorPersonID != value))
				{					
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._SupervisorPersonID = value;
                    this.SendPropertyChanged("SupervisorPersonID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultBlockSizeMinutes", DbType="Int NOT NULL")]
		public int DefaultBlockSizeMinutes
		{
			get
			{
				return this._DefaultBlockSizeMinutes;
			}
			set
			{
				if ((this._DefaultBlockSizeMinutes != value))
				{
                    this.SendPropertyChanging();
					this._DefaultBlockSizeMinutes = value;
                    this.SendPropertyChanged("DefaultBlockSizeMinutes");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Activity_tw_ActivityTimeSlot", Storage="_tw_ActivityTimeSlots", ThisKey="ActivityID", OtherKey="ActivityID")]
		public EntitySet<tw_ActivityTimeSlot> tw_ActivityTimeSlots
		{
			get
			{
				return this._tw_ActivityTimeSlots;
			}
			set
			{
				this._tw_ActivityTimeSlots.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityTemplate_tw_Activity", Storage="_tw_ActivityTemplate", ThisKey="ActivityTemplateID", OtherKey="ActivityTemplateID", IsForeignKey=true)]
		public tw_ActivityTemplate tw_ActivityTemplate
		{
			get
			{
				return this._tw_ActivityTemplate.Entity;
			}
			set
			{
				tw_ActivityTemplate previousValue = this._tw_ActivityTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_ActivityTemplate.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ActivityTemplate.Entity = null;
						previousValue.tw_Activities.Remove(this);
					}
					this._tw_ActivityTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_Activities.Add(this);
						this._ActivityTemplateID = value.ActivityTemplateID;
					}
					else
					{
						this._ActivityTemplateID = default(Nullable<System.Guid>);
					}
                    this.SendPropertyChanged("tw_ActivityTemplate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityType_tw_Activity", Storage="_tw_ActivityType", ThisKey="ActivityTypeID", OtherKey="ActivityTypeID", IsForeignKey=true)]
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
						previousValue.tw_Activities.Remove(this);
					}
					this._tw_ActivityType.Entity = value;
					if ((value != null))
					{
						value.tw_Activities.Add(this);
						this._ActivityTypeID = value.ActivityTypeID;
					}
					else
					{
						this._ActivityTypeID = default(System.Guid);
					}
                    this.SendPropertyChanged("tw_ActivityType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Activity", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_Activities.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Activities.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._ParentSystemClassID = default(Nullable<int>);
					}
                    this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerEvent_tw_Activity", Storage="_tw_VolunteerEvent", ThisKey="VolunteerEventID", OtherKey="VolunteerEventID", IsForeignKey=true)]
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
						previousValue.tw_Activities.Remove(this);
					}
					this._tw_VolunteerEvent.Entity = value;
					if ((value != null))
					{
						value.tw_Activities.Add(this);
						this._VolunteerEventID = value.VolunteerEventID;
					}
					else
					{
						this._VolunteerEventID = default(System.Nullable<System.Guid>);
					}
                    this.SendPropertyChanged("tw_VolunteerEvent");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Activity", Storage="_tw_Person", ThisKey="SupervisorPersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_Activities.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_Activities.Add(this);
						this._SupervisorPersonID = value.PersonID;
					}
					else
					{
						this._SupervisorPersonID = default(Nullable<System.Guid>);
					}
                    this.SendPropertyChanged("tw_Person");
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
		
		private void attach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity)
		{
            this.SendPropertyChanging();
			entity.tw_Activity = this;
		}
		
		private void detach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity)
		{
            this.SendPropertyChanging();
			entity.tw_Activity = null;
		}
	}
}
#pragma warning restore 1591

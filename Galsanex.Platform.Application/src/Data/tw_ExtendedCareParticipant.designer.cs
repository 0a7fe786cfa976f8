namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Represents the ```tw_ExtendedCareParticipant``` table.
	///
	/// Each row in the table represents an instance of the Extended Care Participant entity.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareParticipant")]
	public class tw_ExtendedCareParticipant : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _ExtendedCareParticipantID;

		private System.Guid _PersonID;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private bool _Active;

		private EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> _tw_ExtendedCareParticipantJoinExtendedCareSessions;

		private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;

		private EntityRef<tw_Person> _tw_Person;

		public tw_ExtendedCareParticipant()
		{
			this._tw_ExtendedCareParticipantJoinExtendedCareSessions = new EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession>(new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.attach_tw_ExtendedCareParticipantJoinExtendedCareSessions), new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.detach_tw_ExtendedCareParticipantJoinExtendedCareSessions));
			this._tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(this.attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(this.detach_tw_ExtendedCareSignups));
			this._tw_Person = default(EntityRef<tw_Person>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareParticipantID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ExtendedCareParticipantID
		{
			get
			{
				return this._ExtendedCareParticipantID;
			}
			set
			{
				if ((this._ExtendedCareParticipantID != value))
				{
					this.SendPropertyChanging();
					this._ExtendedCareParticipantID = value;
					this.SendPropertyChanged("ExtendedCareParticipantID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				if ((this._PersonID != value))
				{
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				if ((this._Active != value))
				{
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareParticipant_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareParticipantJoinExtendedCareSessions", ThisKey="ExtendedCareParticipantID", OtherKey="ExtendedCareParticipantID")]
		public EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> tw_ExtendedCareParticipantJoinExtendedCareSessions
		{
			get
			{
				return this._tw_ExtendedCareParticipantJoinExtendedCareSessions;
			}
			set
			{
				this._tw_ExtendedCareParticipantJoinExtendedCareSessions.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareParticipant_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSignups", ThisKey="ExtendedCareParticipantID", OtherKey="ExtendedCareParticipantID")]
		public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
		{
			get
			{
				return this._tw_ExtendedCareSignups;
			}
			set
			{
				this._tw_ExtendedCareSignups.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExtendedCareParticipant", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_ExtendedCareParticipants.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareParticipants.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						this._PersonID = default(System.Guid);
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

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareParticipant = this;
		}

		private void detach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareParticipant = null;
		}

		private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareParticipant = this;
		}

		private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareParticipant = null;
		}
	}
}

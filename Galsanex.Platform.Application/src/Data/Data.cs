/*
 * LINQ to SQL entity classes, each mapped to one database table, whose objects track their own
 * changes and keep their links to related rows consistent. Every scalar setter ignores a value
 * equal to the current one. Otherwise it raises PropertyChanging, writes the field, then raises
 * PropertyChanged with the property name, so a listener sees the change before and after it
 * happens. Each foreign-key pair has a raw ID property and an association property. Once the
 * association holds an entity, the ID can only change through it. Setting the association detaches
 * this row from the old parent's collection, attaches it to the new one and copies the parent's
 * key into the ID field.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps one row of dbo.tw_LeadJoinPerson. A row links a lead to a person through a relative
	/// type and carries a guardian flag, a communication flag and audit stamps.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadJoinPerson")]
	public class tw_LeadJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared, immutable args object with an empty property name serves every changing
		/// notification from every instance. PropertyChanging therefore never says which property
		/// is about to change; only PropertyChanged carries the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LeadJoinPersonID;
		
		private System.Guid _LeadID;
		
		private System.Guid _PersonID;
		
		private System.Guid _RelativeTypeID;
		
		private bool _ReceiveCommunication;
		
		private bool _IsGuardian;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Holds the related relative-type entity once it is loaded or assigned; _RelativeTypeID
		/// mirrors its key.
		/// </summary>
		private EntityRef<tw_RelativeType> _tw_RelativeType;
		
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_Lead> _tw_Lead;

		/// <summary>
		/// Resets all three references to their default, empty state, so a newly built row has no
		/// related entity loaded or assigned and its raw ID setters are still allowed.
		/// </summary>
		public tw_LeadJoinPerson()
		{
			this._tw_RelativeType = default(EntityRef<tw_RelativeType>);
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_Lead = default(EntityRef<tw_Lead>);
		}
		
		/// <summary>
		/// Primary key; unlike the foreign-key IDs, its setter has no association guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadJoinPersonID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadJoinPersonID
		{
			get
			{
				return this._LeadJoinPersonID;
			}
			set
			{
				// Assigning the value already held is a no-op that raises no events.
				if ((this._LeadJoinPersonID != value))
				{
					this.SendPropertyChanging();
					this._LeadJoinPersonID = value;
					this.SendPropertyChanged("LeadJoinPersonID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LeadID
		{
			get
			{
				return this._LeadID;
			}
			set
			{
				if ((this._LeadID != value))
				{
					// Once tw_Lead has loaded or been assigned an entity, the association owns
					// LeadID, and changing the raw key would make the two disagree, so it throws.
					// For example, after row.tw_Lead = lead, setting row.LeadID = other throws,
					// while setting row.LeadID = lead.LeadID passes the equality check and does
					// nothing.
					if (this._tw_Lead.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// Changing is raised before the field is written, so a listener that snapshots
					// the object sees the old value.
					this.SendPropertyChanging();
					this._LeadID = value;
					this.SendPropertyChanged("LeadID");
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
					// Same guard as LeadID: change the person through the tw_Person property once
					// it is loaded or assigned.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RelativeTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid RelativeTypeID
		{
			get
			{
				return this._RelativeTypeID;
			}
			set
			{
				if ((this._RelativeTypeID != value))
				{
					// Same guard as LeadID, tied to the relative-type reference.
					if (this._tw_RelativeType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RelativeTypeID = value;
					this.SendPropertyChanged("RelativeTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceiveCommunication", DbType="Bit NOT NULL")]
		public bool ReceiveCommunication
		{
			get
			{
				return this._ReceiveCommunication;
			}
			set
			{
				if ((this._ReceiveCommunication != value))
				{
					this.SendPropertyChanging();
					this._ReceiveCommunication = value;
					this.SendPropertyChanged("ReceiveCommunication");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsGuardian", DbType="Bit NOT NULL")]
		public bool IsGuardian
		{
			get
			{
				return this._IsGuardian;
			}
			set
			{
				if ((this._IsGuardian != value))
				{
					this.SendPropertyChanging();
					this._IsGuardian = value;
					this.SendPropertyChanged("IsGuardian");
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
		
		/// <summary>
		/// Nullable column; comparing two nulls counts as equal, so setting null twice raises
		/// events only once.
		/// </summary>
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
		
		/// <summary>
		/// Foreign-key association: this row's RelativeTypeID matches RelativeTypeID on
		/// tw_RelativeType, and the parent lists this row in tw_LeadJoinPersons.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RelativeType_tw_LeadJoinPerson", Storage="_tw_RelativeType", ThisKey="RelativeTypeID", OtherKey="RelativeTypeID", IsForeignKey=true)]
		public tw_RelativeType tw_RelativeType
		{
			get
			{
				return this._tw_RelativeType.Entity;
			}
			set
			{
				tw_RelativeType previousValue = this._tw_RelativeType.Entity;
				// Proceeds when the entity differs, or when nothing has been loaded or assigned
				// yet. On a new row, assigning null therefore still runs the body and resets the
				// key to default(Guid), even though previous and new values are both null.
				if (((previousValue != value) 
							|| (this._tw_RelativeType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's collection is told to
						// remove this row, so the row no longer points at that parent while the
						// collection changes.
						this._tw_RelativeType.Entity = null;
						previousValue.tw_LeadJoinPersons.Remove(this);
					}
					this._tw_RelativeType.Entity = value;
					if ((value != null))
					{
						// Adds this row to the new parent's collection so both sides agree without
						// a separate call.
						value.tw_LeadJoinPersons.Add(this);
						// Writes the key field directly rather than through RelativeTypeID. The
						// setter would throw here, because the reference now holds an entity.
						this._RelativeTypeID = value.RelativeTypeID;
					}
					else
					{
						// The column is NOT NULL, so clearing the association sets the key to
						// default(Guid) rather than null.
						this._RelativeTypeID = default(System.Guid);
					}
					// The notification names the association only; the key field changed too, but
					// raises no event of its own.
					this.SendPropertyChanged("tw_RelativeType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadJoinPerson", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				// Same detach, attach and key-copy sequence as tw_RelativeType, keyed on PersonID.
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_LeadJoinPersons.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_LeadJoinPersons.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadJoinPerson", Storage="_tw_Lead", ThisKey="LeadID", OtherKey="LeadID", IsForeignKey=true)]
		public tw_Lead tw_Lead
		{
			get
			{
				return this._tw_Lead.Entity;
			}
			set
			{
				// Same sequence again, keyed on LeadID, so a row moved from one lead to another
				// leaves the first lead's tw_LeadJoinPersons and joins the second's.
				tw_Lead previousValue = this._tw_Lead.Entity;
				if (((previousValue != value) 
							|| (this._tw_Lead.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Lead.Entity = null;
						previousValue.tw_LeadJoinPersons.Remove(this);
					}
					this._tw_Lead.Entity = value;
					if ((value != null))
					{
						value.tw_LeadJoinPersons.Add(this);
						this._LeadID = value.LeadID;
					}
					else
					{
						this._LeadID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Lead");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Skips the call when no handler is attached. It is virtual, so a subclass may change how
		/// notifications are raised.
		/// </summary>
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
				// Unlike the changing event, each call allocates new args carrying the specific
				// property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Maps one row of dbo.tw_LeadApplication. A row is an application belonging to one lead, with
	/// an optional form instance, an optional responsible person and audit stamps.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadApplication")]
	public class tw_LeadApplication : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LeadApplicationID;
		
		private System.Guid _LeadID;
		
		/// <summary>
		/// Mapped as VarChar(50) text, not a date; this class neither parses nor validates its
		/// contents.
		/// </summary>
		private string _DateOfApplication;
		
		/// <summary>
		/// Optional foreign key to a form instance; may be null.
		/// </summary>
		private System.Nullable<System.Guid> _MultiPartFormInstanceID;
		
		/// <summary>
		/// Optional foreign key to a person, paired with the tw_Person association rather than a
		/// property of the same name.
		/// </summary>
		private System.Nullable<System.Guid> _ResponsiblePersonID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;
		
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_Lead> _tw_Lead;

		public tw_LeadApplication()
		{
			this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_Lead = default(EntityRef<tw_Lead>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadApplicationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadApplicationID
		{
			get
			{
				return this._LeadApplicationID;
			}
			set
			{
				if ((this._LeadApplicationID != value))
				{
					this.SendPropertyChanging();
					this._LeadApplicationID = value;
					this.SendPropertyChanged("LeadApplicationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LeadID
		{
			get
			{
				return this._LeadID;
			}
			set
			{
				if ((this._LeadID != value))
				{
					// Same guard as in tw_LeadJoinPerson: once tw_Lead holds an entity, LeadID is
					// changed only through it.
					if (this._tw_Lead.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadID = value;
					this.SendPropertyChanged("LeadID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfApplication", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DateOfApplication
		{
			get
			{
				return this._DateOfApplication;
			}
			set
			{
				if ((this._DateOfApplication != value))
				{
					this.SendPropertyChanging();
					this._DateOfApplication = value;
					this.SendPropertyChanged("DateOfApplication");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MultiPartFormInstanceID
		{
			get
			{
				return this._MultiPartFormInstanceID;
			}
			set
			{
				if ((this._MultiPartFormInstanceID != value))
				{
					// The guard applies even to the nullable key. After a form instance is
					// assigned, setting MultiPartFormInstanceID to null directly throws; assign
					// null to tw_MultiPartFormInstance instead.
					if (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MultiPartFormInstanceID = value;
					this.SendPropertyChanged("MultiPartFormInstanceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResponsiblePersonID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ResponsiblePersonID
		{
			get
			{
				return this._ResponsiblePersonID;
			}
			set
			{
				if ((this._ResponsiblePersonID != value))
				{
					// ResponsiblePersonID is guarded by _tw_Person, because that reference is the
					// one keyed on this column.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ResponsiblePersonID = value;
					this.SendPropertyChanged("ResponsiblePersonID");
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
		
		/// <summary>
		/// Nullable foreign-key association; this row appears in the form instance's
		/// tw_LeadApplications collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_LeadApplication", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}
			set
			{
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_LeadApplications.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						value.tw_LeadApplications.Add(this);
						// Copies the parent's key into the nullable field, bypassing the guarded
						// setter.
						this._MultiPartFormInstanceID = value.MultiPartFormInstanceID;
					}
					else
					{
						// The column allows null, so clearing the association sets the key to
						// null, not to an empty Guid as the NOT NULL keys do.
						this._MultiPartFormInstanceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartFormInstance");
				}
			}
		}
		
		/// <summary>
		/// The property is named tw_Person, but its key is ResponsiblePersonID here, matched
		/// against PersonID on the person.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_LeadApplication", Storage="_tw_Person", ThisKey="ResponsiblePersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_LeadApplications.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_LeadApplications.Add(this);
						// Takes PersonID from the assigned person and stores it as
						// ResponsiblePersonID.
						this._ResponsiblePersonID = value.PersonID;
					}
					else
					{
						// Clears the responsible person to null when the association is set to
						// null.
						this._ResponsiblePersonID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadApplication", Storage="_tw_Lead", ThisKey="LeadID", OtherKey="LeadID", IsForeignKey=true)]
		public tw_Lead tw_Lead
		{
			get
			{
				return this._tw_Lead.Entity;
			}
			set
			{
				tw_Lead previousValue = this._tw_Lead.Entity;
				// Same condition as the other associations: the body runs on a real change, or on
				// the first assignment to an untouched reference.
				if (((previousValue != value) 
							|| (this._tw_Lead.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Lead.Entity = null;
						previousValue.tw_LeadApplications.Remove(this);
					}
					this._tw_Lead.Entity = value;
					if ((value != null))
					{
						value.tw_LeadApplications.Add(this);
						// LeadID is NOT NULL, so it takes the lead's key here and default(Guid)
						// when cleared.
						this._LeadID = value.LeadID;
					}
					else
					{
						this._LeadID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Lead");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The same shared empty-name args are used here as in tw_LeadJoinPerson; each
				// class holds its own static instance.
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

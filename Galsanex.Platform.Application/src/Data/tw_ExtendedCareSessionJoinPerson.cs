/*
 * Maps one row of dbo.tw_ExtendedCareSessionJoinPerson for LINQ to SQL, linking a person to a
 * session under a role type, with an order, an active flag and an optional group ID. Column
 * setters follow one pattern: skip unchanged values, raise PropertyChanging, store, raise
 * PropertyChanged. Only PersonID and ExtendedCareSessionID are tied to EntityRef references.
 * Assigning tw_Person or tw_ExtendedCareSession copies the key across and moves this row between
 * the parents' tw_ExtendedCareSessionJoinPersons collections. The two ID setters refuse changes
 * once their reference is loaded or assigned.
 */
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareSessionJoinPerson")]
	public class tw_ExtendedCareSessionJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance for every PropertyChanging raise, so setters allocate nothing
		/// for that event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ExtendedCareSessionJoinPersonID;
		
		private System.Guid _PersonID;
		
		private System.Guid _ExtendedCareSessionID;
		
		private System.Guid _ApplicationRoleTypeID;
		
		private System.Nullable<System.Guid> _ExtendedCareSessionGroupID;
		
		private int _Order;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Whether these hold a value decides if PersonID and ExtendedCareSessionID may still be
		/// set directly.
		/// </summary>
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;
		
		/// <summary>
		/// Both references start empty, leaving PersonID and ExtendedCareSessionID settable until
		/// one is loaded or assigned.
		/// </summary>
		public tw_ExtendedCareSessionJoinPerson()
		{
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
		}
		
		/// <summary>
		/// Primary key; no reference is tied to it, so its setter has no guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionJoinPersonID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ExtendedCareSessionJoinPersonID
		{
			get
			{
				return this._ExtendedCareSessionJoinPersonID;
			}
			set
			{
				if ((this._ExtendedCareSessionJoinPersonID != value))
				{
					this.SendPropertyChanging();
					this._ExtendedCareSessionJoinPersonID = value;
					this.SendPropertyChanged("ExtendedCareSessionJoinPersonID");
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
					// Changing PersonID while tw_Person holds a value would split the two, so it
					// throws; reassign tw_Person instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExtendedCareSessionID
		{
			get
			{
				return this._ExtendedCareSessionID;
			}
			set
			{
				if ((this._ExtendedCareSessionID != value))
				{
					// Same guard, against a loaded or assigned tw_ExtendedCareSession.
					if (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ExtendedCareSessionID = value;
					this.SendPropertyChanged("ExtendedCareSessionID");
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
				// No reference is mapped for the role type here, so this ID never throws.
				if ((this._ApplicationRoleTypeID != value))
				{
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ExtendedCareSessionGroupID
		{
			get
			{
				return this._ExtendedCareSessionGroupID;
			}
			set
			{
				// Declared as a plain column with no association in this class, so any value is
				// accepted and nothing keeps it tied to a group row.
				if ((this._ExtendedCareSessionGroupID != value))
				{
					this.SendPropertyChanging();
					this._ExtendedCareSessionGroupID = value;
					this.SendPropertyChanged("ExtendedCareSessionGroupID");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a reserved word in SQL; the setter accepts
		/// any int, negatives included.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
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
				// Active is only stored here; no rows are filtered by it in this class.
				if ((this._Active != value))
				{
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExtendedCareSessionJoinPerson", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				// Runs on a real change, or on the first assignment when nothing is loaded yet, so
				// assigning null to an untouched reference still clears PersonID.
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row leaves the old person's
						// collection, so the old person is detached before the new one is stored.
						this._tw_Person.Entity = null;
						previousValue.tw_ExtendedCareSessionJoinPersons.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessionJoinPersons.Add(this);
						// Written to the field, not through PersonID, whose guard would throw now
						// that tw_Person holds a value.
						this._PersonID = value.PersonID;
					}
					else
					{
						// PersonID is NOT NULL, so a null person leaves the default Guid rather
						// than null.
						this._PersonID = default(System.Guid);
					}
					// Only tw_Person is announced; no PropertyChanged names PersonID although it
					// changed.
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionJoinPerson", Storage="_tw_ExtendedCareSession", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID", IsForeignKey=true)]
		public tw_ExtendedCareSession tw_ExtendedCareSession
		{
			get
			{
				return this._tw_ExtendedCareSession.Entity;
			}
			set
			{
				tw_ExtendedCareSession previousValue = this._tw_ExtendedCareSession.Entity;
				// Same rule as tw_Person: runs on a change or on the first assignment.
				if (((previousValue != value) 
							|| (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExtendedCareSession.Entity = null;
						previousValue.tw_ExtendedCareSessionJoinPersons.Remove(this);
					}
					this._tw_ExtendedCareSession.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessionJoinPersons.Add(this);
						// Keeps ExtendedCareSessionID equal to the session's key without passing
						// through its guarded setter.
						this._ExtendedCareSessionID = value.ExtendedCareSessionID;
					}
					else
					{
						// A null session leaves the default Guid in the NOT NULL ID column.
						this._ExtendedCareSessionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExtendedCareSession");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached; virtual, so a subclass may change how notice
		/// is sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Sends new args each time, naming the property the setter changed.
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
#pragma warning restore 1591

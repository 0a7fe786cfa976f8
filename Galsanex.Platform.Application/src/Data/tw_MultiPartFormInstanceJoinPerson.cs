/*
 * Maps one row of dbo.tw_MultiPartFormInstanceJoinPerson to an object for LINQ to SQL, linking a
 * tw_MultiPartFormInstance row to a tw_Person row and carrying title, signature, signature date
 * and offline flags. Column setters ignore equal values; otherwise they raise PropertyChanging,
 * write the field and raise PropertyChanged, so a listening change tracker sees each edit. Each
 * foreign key ID is paired with an entity reference. Assigning the reference writes the ID and
 * adds this row to the parent's collection. Once a reference is loaded or assigned, its ID setter
 * throws instead of changing the key.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormInstanceJoinPerson")]
	public class tw_MultiPartFormInstanceJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty property name serves every PropertyChanging
		/// raise, so listeners learn that something will change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _MultiPartFormInstanceJoinPersonID;
		
		private System.Guid _MultiPartFormInstanceID;
		
		private System.Guid _PersonID;
		
		private string _Title;
		
		private string _Signature;
		
		private string _SignatureDate;
		
		private System.Nullable<bool> _IsOffline;
		
		private System.Nullable<bool> _OfflineIsVerified;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Both parent references start in the default state, neither loaded nor assigned. While
		/// they stay that way, the matching ID properties can be set directly.
		/// </summary>
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;
		
		private EntityRef<tw_Person> _tw_Person;
		
		public tw_MultiPartFormInstanceJoinPerson()
		{
			this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
			this._tw_Person = default(EntityRef<tw_Person>);
		}

		/// <summary>
		/// Primary key; as with the other plain columns, assigning the current value again raises
		/// no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceJoinPersonID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MultiPartFormInstanceJoinPersonID
		{
			get
			{
				return this._MultiPartFormInstanceJoinPersonID;
			}
			set
			{
				if ((this._MultiPartFormInstanceJoinPersonID != value))
				{
					this.SendPropertyChanging();
					this._MultiPartFormInstanceJoinPersonID = value;
					this.SendPropertyChanged("MultiPartFormInstanceJoinPersonID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MultiPartFormInstanceID
		{
			get
			{
				return this._MultiPartFormInstanceID;
			}
			set
			{
				if ((this._MultiPartFormInstanceID != value))
				{
					// After tw_MultiPartFormInstance is loaded or assigned, this key may change
					// only through that reference. A direct write throws
					// ForeignKeyReferenceAlreadyHasValueException so the ID and the row cannot
					// diverge.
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
					// This is the same rule for the person key: once tw_Person is loaded or
					// assigned, PersonID is read-only here.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(255)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Signature", DbType="NVarChar(1000)")]
		public string Signature
		{
			get
			{
				return this._Signature;
			}
			set
			{
				if ((this._Signature != value))
				{
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
				}
			}
		}
		
		/// <summary>
		/// The signature date is stored as NVarChar(50) text, not as a DateTime, so this property
		/// does no parsing and its equality check compares characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SignatureDate", DbType="NVarChar(50)")]
		public string SignatureDate
		{
			get
			{
				return this._SignatureDate;
			}
			set
			{
				if ((this._SignatureDate != value))
				{
					this.SendPropertyChanging();
					this._SignatureDate = value;
					this.SendPropertyChanged("SignatureDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsOffline", DbType="Bit")]
		public System.Nullable<bool> IsOffline
		{
			get
			{
				return this._IsOffline;
			}
			set
			{
				// A nullable bool has three states (null, false and true), and any move between
				// two different states raises both events.
				if ((this._IsOffline != value))
				{
					this.SendPropertyChanging();
					this._IsOffline = value;
					this.SendPropertyChanged("IsOffline");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfflineIsVerified", DbType="Bit")]
		public System.Nullable<bool> OfflineIsVerified
		{
			get
			{
				return this._OfflineIsVerified;
			}
			set
			{
				if ((this._OfflineIsVerified != value))
				{
					this.SendPropertyChanging();
					this._OfflineIsVerified = value;
					this.SendPropertyChanged("OfflineIsVerified");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormInstanceJoinPerson", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}
			set
			{
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				// The body runs if the new instance differs or if the reference was never loaded
				// or assigned. For example, a new row given null here passes the second test,
				// becomes assigned and locks MultiPartFormInstanceID against direct writes.
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row leaves the old parent's
						// collection. If that removal re-enters this setter, it sees no current
						// parent.
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_MultiPartFormInstanceJoinPersons.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormInstanceJoinPersons.Add(this);
						// The key is written to the backing field, not through
						// MultiPartFormInstanceID, because that setter would throw now that the
						// reference is assigned.
						this._MultiPartFormInstanceID = value.MultiPartFormInstanceID;
					}
					else
					{
						// Clearing the parent sets the non-nullable key to default(Guid) rather
						// than leaving the old instance's ID.
						this._MultiPartFormInstanceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_MultiPartFormInstance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_MultiPartFormInstanceJoinPerson", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_MultiPartFormInstanceJoinPersons.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormInstanceJoinPersons.Add(this);
						// The person's ID is copied straight into the backing field for the same
						// reason: the PersonID setter refuses changes once tw_Person is assigned.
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
		
		/// <summary>
		/// This raises before the field is written, so a listening tracker can act while the old
		/// value is still readable; with no handlers it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// This allocates fresh arguments carrying the property name on each call, unlike the
		/// shared empty ones used for PropertyChanging.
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

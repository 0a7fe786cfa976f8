/*
 * Maps one row of dbo.tw_MultiPartFormRequest for LINQ to SQL. Each row ties a form instance to a
 * parent record given by ParentID and ParentSystemClassID. It also carries an optional request
 * batch, an optional responsible person, a required flag, and created and modified stamps. Column
 * setters skip equal values and otherwise wrap the write in PropertyChanging and PropertyChanged.
 * Four foreign keys each share a backing field with an association property. Setting the
 * association keeps the key and the related entities' tw_MultiPartFormRequests collections in
 * step, and it locks the plain key setter against further edits.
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
	/// The primary key is not database-generated, so MultiPartFormRequestID must be set before the
	/// row is inserted.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormRequest")]
	public class tw_MultiPartFormRequest : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by all changing notifications; the empty name tells handlers nothing about which
		/// property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _MultiPartFormRequestID;
		
		private System.Guid _MultiPartFormInstanceID;
		
		private System.Nullable<System.Guid> _MultiPartFormRequestBatchID;
		
		/// <summary>
		/// No association maps ParentID, so nothing in this class loads or checks the record it
		/// names. Only ParentSystemClassID is linked, through tw_SystemClass.
		/// </summary>
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.Nullable<System.Guid> _ResponsiblePersonID;
		
		private bool _IsRequired;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		private EntityRef<tw_MultiPartFormRequestBatch> _tw_MultiPartFormRequestBatch;
		
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;
		
		private EntityRef<tw_Person> _tw_Person;

		public tw_MultiPartFormRequest()
		{
			// All four references start with nothing loaded or assigned, which is what lets the
			// key setters accept values on a new row.
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_MultiPartFormRequestBatch = default(EntityRef<tw_MultiPartFormRequestBatch>);
			this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
			this._tw_Person = default(EntityRef<tw_Person>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormRequestID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MultiPartFormRequestID
		{
			get
			{
				return this._MultiPartFormRequestID;
			}

			set
			{
				if ((this._MultiPartFormRequestID != value))
				{
					this.SendPropertyChanging();
					this._MultiPartFormRequestID = value;
					this.SendPropertyChanged("MultiPartFormRequestID");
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
					// Throws once the instance reference has been loaded or assigned; change the
					// parent through tw_MultiPartFormInstance instead.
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
		
		/// <summary>
		/// Nullable, so a request need not belong to a batch.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormRequestBatchID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MultiPartFormRequestBatchID
		{
			get
			{
				return this._MultiPartFormRequestBatchID;
			}

			set
			{
				// null compared with null counts as equal, so clearing an already empty batch key
				// raises nothing.
				if ((this._MultiPartFormRequestBatchID != value))
				{
					if (this._tw_MultiPartFormRequestBatch.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}

					this.SendPropertyChanging();
					this._MultiPartFormRequestBatchID = value;
					this.SendPropertyChanged("MultiPartFormRequestBatchID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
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
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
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
					// The guard checks _tw_SystemClass, the reference that this int key feeds.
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
					// The guard checks _tw_Person, the association whose key is
					// ResponsiblePersonID.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRequired", DbType="Bit NOT NULL")]
		public bool IsRequired
		{
			get
			{
				return this._IsRequired;
			}

			set
			{
				if ((this._IsRequired != value))
				{
					this.SendPropertyChanging();
					this._IsRequired = value;
					this.SendPropertyChanged("IsRequired");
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
		/// This row's ParentSystemClassID is matched to SystemClassID on tw_SystemClass.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_MultiPartFormRequest", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}

			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				// Runs when the class changes or when no class has been loaded or assigned yet, so
				// a first assignment of null still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old class's link is cleared before its collection is updated, so
						// this row is already detached when it is removed.
						this._tw_SystemClass.Entity = null;
						previousValue.tw_MultiPartFormRequests.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormRequests.Add(this);
						// The key is written to the field, not through ParentSystemClassID, whose
						// setter would now throw.
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// With no class the key falls to 0.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormRequestBatch_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormRequestBatch", ThisKey="MultiPartFormRequestBatchID", OtherKey="MultiPartFormRequestBatchID", IsForeignKey=true)]
		public tw_MultiPartFormRequestBatch tw_MultiPartFormRequestBatch
		{
			get
			{
				return this._tw_MultiPartFormRequestBatch.Entity;
			}

			set
			{
				tw_MultiPartFormRequestBatch previousValue = this._tw_MultiPartFormRequestBatch.Entity;
				// Example: request in batch B, assigned null. The row is removed from B's
				// collection, _MultiPartFormRequestBatchID becomes null, and PropertyChanged
				// reports only "tw_MultiPartFormRequestBatch".
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormRequestBatch.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartFormRequestBatch.Entity = null;
						previousValue.tw_MultiPartFormRequests.Remove(this);
					}
					this._tw_MultiPartFormRequestBatch.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormRequests.Add(this);
						this._MultiPartFormRequestBatchID = value.MultiPartFormRequestBatchID;
					}
					else
					{
						// For this optional link, clearing the association leaves the key null
						// rather than an empty Guid.
						this._MultiPartFormRequestBatchID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartFormRequestBatch");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}

			set
			{
				// Same pattern as the other links, but MultiPartFormInstanceID is NOT NULL, so
				// clearing it leaves Guid.Empty.
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_MultiPartFormRequests.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormRequests.Add(this);
						this._MultiPartFormInstanceID = value.MultiPartFormInstanceID;
					}
					else
					{
						this._MultiPartFormInstanceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_MultiPartFormInstance");
				}
			}
		}
		
		/// <summary>
		/// ResponsiblePersonID is matched to PersonID on tw_Person; the property is named after the
		/// type, not the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_MultiPartFormRequest", Storage="_tw_Person", ThisKey="ResponsiblePersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_MultiPartFormRequests.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormRequests.Add(this);
						// The person's key fills the nullable field directly, bypassing the
						// ResponsiblePersonID setter that would throw once the reference is
						// assigned.
						this._ResponsiblePersonID = value.PersonID;
					}
					else
					{
						this._ResponsiblePersonID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing without subscribers; otherwise passes the shared args with an empty name.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates args per call so each handler sees the specific property name.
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

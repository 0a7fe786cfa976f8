/*
 * Maps one row of dbo.tw_MultiPartFormInstanceData for LINQ to SQL. Each row holds a named value
 * for one form instance and one page item: text, binary file content and display text, plus
 * created and modified stamps. Every column setter compares first, then raises PropertyChanging,
 * writes the field and raises PropertyChanged, so a change tracker sees the row before and after.
 * Each foreign-key ID shares its backing field with an association property. Assigning the
 * association copies the parent's key into that field and moves this row between the parents'
 * child collections. After that, the plain ID setter refuses to change.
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
	/// The key column is not marked as database-generated, so an insert sends whatever
	/// MultiPartFormInstanceDataID holds; a new row needs it set before submit.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormInstanceData")]
	public class tw_MultiPartFormInstanceData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One args instance is shared by every row and every property, and it carries an empty
		/// property name, so PropertyChanging handlers learn only that something on this row is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _MultiPartFormInstanceDataID;
		
		private System.Guid _MultiPartFormInstanceID;
		
		private System.Guid _MultiPartFormPageItemID;
		
		private string _PropertyName;
		
		private string _TextValue;
		
		private System.Data.Linq.Binary _FileValue;
		
		private string _DisplayText;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_MultiPartFormPageItem> _tw_MultiPartFormPageItem;
		
		private EntityRef<tw_MultiPartFormInstance> _tw_MultiPartFormInstance;

		public tw_MultiPartFormInstanceData()
		{
			// A default EntityRef has no loaded or assigned entity, so the two ID setters can be
			// written freely until an association is assigned or loaded.
			this._tw_MultiPartFormPageItem = default(EntityRef<tw_MultiPartFormPageItem>);
			this._tw_MultiPartFormInstance = default(EntityRef<tw_MultiPartFormInstance>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormInstanceDataID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MultiPartFormInstanceDataID
		{
			get
			{
				return this._MultiPartFormInstanceDataID;
			}

			set
			{
				// Guids compare by value, so assigning the current key again raises no events.
				if ((this._MultiPartFormInstanceDataID != value))
				{
					this.SendPropertyChanging();
					this._MultiPartFormInstanceDataID = value;
					this.SendPropertyChanged("MultiPartFormInstanceDataID");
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
					// Once the instance reference is loaded or assigned, the raw ID can no longer
					// be edited; to change the parent, assign tw_MultiPartFormInstance instead, so
					// the key and the entity cannot disagree.
					if (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}

					// Raised before the write so a listener such as a LINQ to SQL DataContext can
					// capture the original state of the row.
					this.SendPropertyChanging();
					this._MultiPartFormInstanceID = value;
					this.SendPropertyChanged("MultiPartFormInstanceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormPageItemID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MultiPartFormPageItemID
		{
			get
			{
				return this._MultiPartFormPageItemID;
			}

			set
			{
				if ((this._MultiPartFormPageItemID != value))
				{
					if (this._tw_MultiPartFormPageItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}

					this.SendPropertyChanging();
					this._MultiPartFormPageItemID = value;
					this.SendPropertyChanged("MultiPartFormPageItemID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PropertyName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string PropertyName
		{
			get
			{
				return this._PropertyName;
			}

			set
			{
				// String inequality compares contents, so an equal string, or null replacing null,
				// changes nothing and raises nothing.
				if ((this._PropertyName != value))
				{
					this.SendPropertyChanging();
					this._PropertyName = value;
					this.SendPropertyChanged("PropertyName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextValue", DbType="NVarChar(MAX)")]
		public string TextValue
		{
			get
			{
				return this._TextValue;
			}

			set
			{
				if ((this._TextValue != value))
				{
					this.SendPropertyChanging();
					this._TextValue = value;
					this.SendPropertyChanged("TextValue");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves the file bytes out of the optimistic-concurrency comparison
		/// that LINQ to SQL adds to update and delete statements.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileValue", DbType="VarBinary(MAX)", CanBeNull=true, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary FileValue
		{
			get
			{
				return this._FileValue;
			}

			set
			{
				if ((this._FileValue != value))
				{
					this.SendPropertyChanging();
					this._FileValue = value;
					this.SendPropertyChanged("FileValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisplayText", DbType="NVarChar(MAX)")]
		public string DisplayText
		{
			get
			{
				return this._DisplayText;
			}

			set
			{
				if ((this._DisplayText != value))
				{
					this.SendPropertyChanging();
					this._DisplayText = value;
					this.SendPropertyChanged("DisplayText");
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
				// Nullable comparison treats null and null as equal, but null and any Guid as
				// different, so clearing a set stamp does raise both events.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPageItem_tw_MultiPartFormInstanceData", Storage="_tw_MultiPartFormPageItem", ThisKey="MultiPartFormPageItemID", OtherKey="MultiPartFormPageItemID", IsForeignKey=true)]
		public tw_MultiPartFormPageItem tw_MultiPartFormPageItem
		{
			get
			{
				return this._tw_MultiPartFormPageItem.Entity;
			}

			set
			{
				tw_MultiPartFormPageItem previousValue = this._tw_MultiPartFormPageItem.Entity;
				// The block also runs when nothing has been loaded or assigned yet, even if the
				// new value is null. In that case the ID is reset to Guid.Empty and the reference
				// now counts as assigned.
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormPageItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old item's collection is updated, so
						// during that update this row no longer points at the old item.
						this._tw_MultiPartFormPageItem.Entity = null;
						previousValue.tw_MultiPartFormInstanceDatas.Remove(this);
					}
					this._tw_MultiPartFormPageItem.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormInstanceDatas.Add(this);
						// Writes the backing field directly: the public MultiPartFormPageItemID
						// setter would throw here, because the reference now has an assigned
						// value.
						this._MultiPartFormPageItemID = value.MultiPartFormPageItemID;
					}
					else
					{
						// With no item, the key becomes Guid.Empty rather than keeping the old
						// item's key.
						this._MultiPartFormPageItemID = default(System.Guid);
					}
					// Only the association name is reported; no separate change event is raised
					// for MultiPartFormPageItemID.
					this.SendPropertyChanged("tw_MultiPartFormPageItem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormInstance_tw_MultiPartFormInstanceData", Storage="_tw_MultiPartFormInstance", ThisKey="MultiPartFormInstanceID", OtherKey="MultiPartFormInstanceID", IsForeignKey=true)]
		public tw_MultiPartFormInstance tw_MultiPartFormInstance
		{
			get
			{
				return this._tw_MultiPartFormInstance.Entity;
			}

			set
			{
				tw_MultiPartFormInstance previousValue = this._tw_MultiPartFormInstance.Entity;
				// Example of moving the row from instance A to instance B. PropertyChanging fires,
				// then the row leaves A's collection and joins B's. Next, _MultiPartFormInstanceID
				// takes B's key, and PropertyChanged fires with "tw_MultiPartFormInstance".
				if (((previousValue != value) 
							|| (this._tw_MultiPartFormInstance.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartFormInstance.Entity = null;
						previousValue.tw_MultiPartFormInstanceDatas.Remove(this);
					}
					this._tw_MultiPartFormInstance.Entity = value;
					if ((value != null))
					{
						value.tw_MultiPartFormInstanceDatas.Add(this);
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// With no subscribers nothing happens; otherwise handlers get the shared args with an
		/// empty name.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh args on each call so handlers receive the specific property name.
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

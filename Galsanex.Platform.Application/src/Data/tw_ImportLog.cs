/*
 * Maps one row of the dbo.tw_ImportLog table to an object that LINQ to SQL can track: a Guid key,
 * the imported file's raw bytes and name, the import time and audit stamps. Every column setter
 * compares with the stored value and, only on a real change, raises PropertyChanging before
 * writing and PropertyChanged after, which is how a tracking DataContext learns the row changed.
 * Two foreign-key references, to an import type and a user, keep their Guid key columns in step
 * with the object assigned. Two child collections, of line items and column maps, call back into
 * this class so each child's back-reference points here.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportLog")]
	public class tw_ImportLog : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every SendPropertyChanging call, so the changing event never names a property;
		/// listeners learn only that some value on this row is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ImportLogID;
		
		private System.Guid _ImportTypeID;
		
		private System.Guid _UserID;
		
		private System.DateTime _ImportedOn;
		
		private System.Data.Linq.Binary _OriginalData;
		
		private string _Filename;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Holds line items whose ImportLogID equals this log's key; the constructor gives it
		/// attach and detach callbacks.
		/// </summary>
		private EntitySet<tw_ImportLogLineItem> _tw_ImportLogLineItems;
		
		private EntitySet<tw_ImportColumnMap> _tw_ImportColumnMaps;
		
		/// <summary>
		/// Once this holds a loaded or assigned object, the ImportTypeID setter refuses direct
		/// changes to the key.
		/// </summary>
		private EntityRef<tw_ImportType> _tw_ImportType;
		
		private EntityRef<tw_User> _tw_User;
		
		public tw_ImportLog()
		{
			// Wiring the callbacks here means that adding a child to either collection points the
			// child's tw_ImportLog at this log, and removing it clears that reference; the two
			// EntityRef fields start with nothing loaded or assigned.
			this._tw_ImportLogLineItems = new EntitySet<tw_ImportLogLineItem>(new Action<tw_ImportLogLineItem>(this.attach_tw_ImportLogLineItems), new Action<tw_ImportLogLineItem>(this.detach_tw_ImportLogLineItems));
			this._tw_ImportColumnMaps = new EntitySet<tw_ImportColumnMap>(new Action<tw_ImportColumnMap>(this.attach_tw_ImportColumnMaps), new Action<tw_ImportColumnMap>(this.detach_tw_ImportColumnMaps));
			this._tw_ImportType = default(EntityRef<tw_ImportType>);
			this._tw_User = default(EntityRef<tw_User>);
		}
		
		/// <summary>
		/// No IsDbGenerated flag is set, so the key must be assigned before insert; children copy
		/// this value into their own ImportLogID when linked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ImportLogID
		{
			get
			{
				return this._ImportLogID;
			}
			set
			{
				// Assigning the value already stored raises no events, so the row is not marked
				// changed.
				if ((this._ImportLogID != value))
				{
					this.SendPropertyChanging();
					this._ImportLogID = value;
					this.SendPropertyChanged("ImportLogID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ImportTypeID
		{
			get
			{
				return this._ImportTypeID;
			}
			set
			{
				if ((this._ImportTypeID != value))
				{
					// With a tw_ImportType object already present, changing the raw key throws
					// ForeignKeyReferenceAlreadyHasValueException; change the tw_ImportType
					// reference instead, which rewrites this field itself.
					if (this._tw_ImportType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ImportTypeID = value;
					this.SendPropertyChanged("ImportTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					if (this._tw_User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportedOn", DbType="DateTime NOT NULL")]
		public System.DateTime ImportedOn
		{
			get
			{
				return this._ImportedOn;
			}
			set
			{
				if ((this._ImportedOn != value))
				{
					this.SendPropertyChanging();
					this._ImportedOn = value;
					this.SendPropertyChanged("ImportedOn");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this large binary out of the concurrency check on update and
		/// delete, while the other columns keep the default check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalData", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary OriginalData
		{
			get
			{
				return this._OriginalData;
			}
			set
			{
				if ((this._OriginalData != value))
				{
					this.SendPropertyChanging();
					this._OriginalData = value;
					this.SendPropertyChanged("OriginalData");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false mirrors the NOT NULL column, but the setter itself does not check for
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filename", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Filename
		{
			get
			{
				return this._Filename;
			}
			set
			{
				if ((this._Filename != value))
				{
					this.SendPropertyChanging();
					this._Filename = value;
					this.SendPropertyChanged("Filename");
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
		/// Lifted != on Nullable&lt;Guid&gt; treats two nulls as equal, so setting null over null
		/// raises no events.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLog_tw_ImportLogLineItem", Storage="_tw_ImportLogLineItems", ThisKey="ImportLogID", OtherKey="ImportLogID")]
		public EntitySet<tw_ImportLogLineItem> tw_ImportLogLineItems
		{
			get
			{
				return this._tw_ImportLogLineItems;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet rather than the instance,
				// so the collection built in the constructor, with its callbacks, stays in place.
				this._tw_ImportLogLineItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLog_tw_ImportColumnMap", Storage="_tw_ImportColumnMaps", ThisKey="ImportLogID", OtherKey="ImportLogID")]
		public EntitySet<tw_ImportColumnMap> tw_ImportColumnMaps
		{
			get
			{
				return this._tw_ImportColumnMaps;
			}
			set
			{
				this._tw_ImportColumnMaps.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportType_tw_ImportLog", Storage="_tw_ImportType", ThisKey="ImportTypeID", OtherKey="ImportTypeID", IsForeignKey=true)]
		public tw_ImportType tw_ImportType
		{
			get
			{
				return this._tw_ImportType.Entity;
			}
			set
			{
				tw_ImportType previousValue = this._tw_ImportType.Entity;
				// Runs when the object differs, or when nothing has been loaded or assigned yet,
				// so even a first assignment of null marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_ImportType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The old type is unhooked before the new one is stored, clearing the
					// reference before removing this log from its collection.
					if ((previousValue != null))
					{
						this._tw_ImportType.Entity = null;
						previousValue.tw_ImportLogs.Remove(this);
					}
					this._tw_ImportType.Entity = value;
					if ((value != null))
					{
						value.tw_ImportLogs.Add(this);
						// The key column follows the object: a non-null type's ImportTypeID is
						// copied, and null resets the key to default(Guid).
						this._ImportTypeID = value.ImportTypeID;
					}
					else
					{
						this._ImportTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ImportType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ImportLog", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
		public tw_User tw_User
		{
			get
			{
				return this._tw_User.Entity;
			}
			set
			{
				// Same steps as tw_ImportType, keeping UserID in step with the assigned user and
				// moving this log between users' tw_ImportLogs collections.
				tw_User previousValue = this._tw_User.Entity;
				if (((previousValue != value) 
							|| (this._tw_User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_User.Entity = null;
						previousValue.tw_ImportLogs.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_ImportLogs.Add(this);
						this._UserID = value.UserID;
					}
					else
					{
						this._UserID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_User");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter calls this before writing, so a change tracker can record the original
		/// values first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// New args are built on each call, named after the property changed, including the
		/// reference properties tw_ImportType and tw_User.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the line-item collection on Add; the item's tw_ImportLog setter then links it
		/// here and copies this log's ImportLogID into the item.
		/// </summary>
		private void attach_tw_ImportLogLineItems(tw_ImportLogLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLog = this;
		}
		
		/// <summary>
		/// Called on Remove; setting the item's reference to null also resets its ImportLogID to
		/// default(Guid).
		/// </summary>
		private void detach_tw_ImportLogLineItems(tw_ImportLogLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLog = null;
		}
		
		/// <summary>
		/// Column-map counterpart of the line-item callbacks, run when a map is added to or removed
		/// from tw_ImportColumnMaps.
		/// </summary>
		private void attach_tw_ImportColumnMaps(tw_ImportColumnMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLog = this;
		}
		
		private void detach_tw_ImportColumnMaps(tw_ImportColumnMap entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLog = null;
		}
	}
}
#pragma warning restore 1591

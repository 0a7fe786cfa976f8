/*
 * Maps one row of dbo.tw_ImportLogLineItem: a single row of an import, kept as its row number and
 * text, tied to a parent import log and to a result type, with audit stamps. Setters raise
 * PropertyChanging before and PropertyChanged after a real change, so a tracking DataContext sees
 * every edit. The tw_ImportLog reference and tw_ImportLog's line-item collection drive each other:
 * assigning the reference adds this item to the log's collection, and adding to that collection
 * calls back into the reference setter. The child collection of actions is wired the same way from
 * this side.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportLogLineItem")]
	public class tw_ImportLogLineItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty name, so PropertyChanging never says which property is
		/// changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ImportLogLineItemID;
		
		private System.Guid _ImportLogID;
		
		private System.Guid _ImportResultTypeID;
		
		private int _RowNumber;
		
		private string _RowData;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Holds actions whose ImportLogLineItemID equals this item's key; the constructor gives it
		/// attach and detach callbacks.
		/// </summary>
		private EntitySet<tw_ImportLogLineItemAction> _tw_ImportLogLineItemActions;
		
		/// <summary>
		/// While this holds an object, the ImportLogID setter throws rather than let the key and
		/// the object disagree.
		/// </summary>
		private EntityRef<tw_ImportLog> _tw_ImportLog;
		
		private EntityRef<tw_ImportResultType> _tw_ImportResultType;
		
		public tw_ImportLogLineItem()
		{
			// The callbacks make adding an action set its tw_ImportLogLineItem to this item, and
			// removing it clear that reference.
			this._tw_ImportLogLineItemActions = new EntitySet<tw_ImportLogLineItemAction>(new Action<tw_ImportLogLineItemAction>(this.attach_tw_ImportLogLineItemActions), new Action<tw_ImportLogLineItemAction>(this.detach_tw_ImportLogLineItemActions));
			this._tw_ImportLog = default(EntityRef<tw_ImportLog>);
			this._tw_ImportResultType = default(EntityRef<tw_ImportResultType>);
		}
		
		/// <summary>
		/// The key is not marked as database-generated, so it must be set before the row is
		/// inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportLogLineItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ImportLogLineItemID
		{
			get
			{
				return this._ImportLogLineItemID;
			}
			set
			{
				if ((this._ImportLogLineItemID != value))
				{
					this.SendPropertyChanging();
					this._ImportLogLineItemID = value;
					this.SendPropertyChanged("ImportLogLineItemID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportLogID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ImportLogID
		{
			get
			{
				return this._ImportLogID;
			}
			set
			{
				if ((this._ImportLogID != value))
				{
					// Once a parent log is loaded or assigned, the raw key is locked; to move the
					// item, assign tw_ImportLog, which updates this field itself.
					if (this._tw_ImportLog.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ImportLogID = value;
					this.SendPropertyChanged("ImportLogID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImportResultTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ImportResultTypeID
		{
			get
			{
				return this._ImportResultTypeID;
			}
			set
			{
				if ((this._ImportResultTypeID != value))
				{
					// Same lock as ImportLogID: change tw_ImportResultType rather than this key
					// once a result type is present.
					if (this._tw_ImportResultType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ImportResultTypeID = value;
					this.SendPropertyChanged("ImportResultTypeID");
				}
			}
		}
		
		/// <summary>
		/// Plain int with no range check; nothing here stops zero, negative or duplicate row
		/// numbers within one log.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowNumber", DbType="Int NOT NULL")]
		public int RowNumber
		{
			get
			{
				return this._RowNumber;
			}
			set
			{
				if ((this._RowNumber != value))
				{
					this.SendPropertyChanging();
					this._RowNumber = value;
					this.SendPropertyChanged("RowNumber");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false mirrors the NOT NULL column, but the setter accepts null without
		/// complaint.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowData", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string RowData
		{
			get
			{
				return this._RowData;
			}
			set
			{
				if ((this._RowData != value))
				{
					this.SendPropertyChanging();
					this._RowData = value;
					this.SendPropertyChanged("RowData");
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
		/// Nullable, unlike Created; lifted != treats two nulls as equal, so setting null over null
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLogLineItem_tw_ImportLogLineItemAction", Storage="_tw_ImportLogLineItemActions", ThisKey="ImportLogLineItemID", OtherKey="ImportLogLineItemID")]
		public EntitySet<tw_ImportLogLineItemAction> tw_ImportLogLineItemActions
		{
			get
			{
				return this._tw_ImportLogLineItemActions;
			}
			set
			{
				// Assign refills the existing EntitySet, keeping the instance and its callbacks.
				this._tw_ImportLogLineItemActions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLog_tw_ImportLogLineItem", Storage="_tw_ImportLog", ThisKey="ImportLogID", OtherKey="ImportLogID", IsForeignKey=true)]
		public tw_ImportLog tw_ImportLog
		{
			get
			{
				return this._tw_ImportLog.Entity;
			}
			set
			{
				tw_ImportLog previousValue = this._tw_ImportLog.Entity;
				// Enters when the object differs or nothing has been loaded or assigned yet, so a
				// first assignment of null still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_ImportLog.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Example: the item is in log A and is assigned log B. The reference is
					// cleared first, then A's Remove runs A's detach callback, which sets this
					// property to null; the stored object is already null and marked assigned, so
					// that nested call does nothing.
					if ((previousValue != null))
					{
						this._tw_ImportLog.Entity = null;
						previousValue.tw_ImportLogLineItems.Remove(this);
					}
					this._tw_ImportLog.Entity = value;
					if ((value != null))
					{
						// B's attach callback then sets this reference to B again; the object is
						// already B and marked assigned, so the nested call stops at the test
						// above, and the key is then copied from B.
						value.tw_ImportLogLineItems.Add(this);
						this._ImportLogID = value.ImportLogID;
					}
					else
					{
						// With no log, the key resets to default(Guid).
						this._ImportLogID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ImportLog");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportResultType_tw_ImportLogLineItem", Storage="_tw_ImportResultType", ThisKey="ImportResultTypeID", OtherKey="ImportResultTypeID", IsForeignKey=true)]
		public tw_ImportResultType tw_ImportResultType
		{
			get
			{
				return this._tw_ImportResultType.Entity;
			}
			set
			{
				// Same steps as tw_ImportLog, moving this item between result types'
				// tw_ImportLogLineItems collections and keeping ImportResultTypeID in step.
				tw_ImportResultType previousValue = this._tw_ImportResultType.Entity;
				if (((previousValue != value) 
							|| (this._tw_ImportResultType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ImportResultType.Entity = null;
						previousValue.tw_ImportLogLineItems.Remove(this);
					}
					this._tw_ImportResultType.Entity = value;
					if ((value != null))
					{
						value.tw_ImportLogLineItems.Add(this);
						this._ImportResultTypeID = value.ImportResultTypeID;
					}
					else
					{
						this._ImportResultTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ImportResultType");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called by every setter before writing, so a change tracker can save the original values
		/// first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new args per call, named after the property, including the reference properties.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called when an action is added to tw_ImportLogLineItemActions; the action's own setter
		/// does the linking.
		/// </summary>
		private void attach_tw_ImportLogLineItemActions(tw_ImportLogLineItemAction entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLogLineItem = this;
		}
		
		/// <summary>
		/// Called when an action is removed; clearing the action's reference unlinks it from this
		/// item.
		/// </summary>
		private void detach_tw_ImportLogLineItemActions(tw_ImportLogLineItemAction entity)
		{
			this.SendPropertyChanging();
			entity.tw_ImportLogLineItem = null;
		}
	}
}
#pragma warning restore 1591

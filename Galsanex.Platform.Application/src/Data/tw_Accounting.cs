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

	/// <summary>
	/// Row of dbo.tw_AccountingItem, linked upward to a parent item and a default class, and
	/// downward to child items and invoice line items.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AccountingItem")]
	public class tw_AccountingItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument with an empty property name, reused for every PropertyChanging
		/// raise, so listeners learn that the entity is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AccountingItemID;
		
		private System.Nullable<System.Guid> _ParentAccountingItemID;
		
		private string _InvoiceLineItemType;
		
		private System.Nullable<System.Guid> _DefaultAccountingClassID;
		
		private string _Title;
		
		private string _Description;
		
		private System.Nullable<bool> _IsSystem;
		
		private bool _Default;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _TitleFull;
		
		private string _AccountingTitle;
		
		/// <summary>
		/// Invoice line items whose AccountingItemID equals this item's key; the constructor wires
		/// it to attach and detach callbacks.
		/// </summary>
		private EntitySet<tw_InvoiceLineItem> _tw_InvoiceLineItems;
		
		/// <summary>
		/// Child items whose ParentAccountingItemID points here, the many end of the
		/// self-reference.
		/// </summary>
		private EntitySet<tw_AccountingItem> _tw_AccountingItems;
		
		/// <summary>
		/// Parent item, the one end of the same self-reference, exposed as tw_AccountingItem1.
		/// </summary>
		private EntityRef<tw_AccountingItem> _tw_AccountingItem1;
		
		/// <summary>
		/// Default class, matched through DefaultAccountingClassID.
		/// </summary>
		private EntityRef<tw_AccountingClass> _tw_AccountingClass;

		/// <summary>
		/// Each EntitySet gets this object's attach and detach methods, so adding or removing a
		/// child also fixes the child's back-reference; both EntityRefs start with no loaded or
		/// assigned value.
		/// </summary>
		public tw_AccountingItem()
		{
			this._tw_InvoiceLineItems = new EntitySet<tw_InvoiceLineItem>(new Action<tw_InvoiceLineItem>(this.attach_tw_InvoiceLineItems), new Action<tw_InvoiceLineItem>(this.detach_tw_InvoiceLineItems));
			this._tw_AccountingItems = new EntitySet<tw_AccountingItem>(new Action<tw_AccountingItem>(this.attach_tw_AccountingItems), new Action<tw_AccountingItem>(this.detach_tw_AccountingItems));
			this._tw_AccountingItem1 = default(EntityRef<tw_AccountingItem>);
			this._tw_AccountingClass = default(EntityRef<tw_AccountingClass>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountingItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AccountingItemID
		{
			get
			{
				return this._AccountingItemID;
			}
			set
			{
				// Assigning the value already held is a no-op: no events fire, so a tracker does
				// not see the entity as changed.
				if ((this._AccountingItemID != value))
				{
					this.SendPropertyChanging();
					this._AccountingItemID = value;
					this.SendPropertyChanged("AccountingItemID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentAccountingItemID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentAccountingItemID
		{
			get
			{
				return this._ParentAccountingItemID;
			}
			set
			{
				if ((this._ParentAccountingItemID != value))
				{
					// Once the parent reference is loaded or assigned, the raw id can no longer be
					// set directly; change tw_AccountingItem1 instead, which writes the id itself.
					if (this._tw_AccountingItem1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentAccountingItemID = value;
					this.SendPropertyChanged("ParentAccountingItemID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column, so LINQ to SQL treats null here as invalid
		/// rather than as a database null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceLineItemType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string InvoiceLineItemType
		{
			get
			{
				return this._InvoiceLineItemType;
			}
			set
			{
				if ((this._InvoiceLineItemType != value))
				{
					this.SendPropertyChanging();
					this._InvoiceLineItemType = value;
					this.SendPropertyChanged("InvoiceLineItemType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultAccountingClassID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DefaultAccountingClassID
		{
			get
			{
				return this._DefaultAccountingClassID;
			}
			set
			{
				if ((this._DefaultAccountingClassID != value))
				{
					// Same guard as the parent id: after tw_AccountingClass is loaded or assigned,
					// the link must be changed through that property.
					if (this._tw_AccountingClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DefaultAccountingClassID = value;
					this.SendPropertyChanged("DefaultAccountingClassID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000)")]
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
		
		/// <summary>
		/// Nullable bool because the Bit column allows null, unlike Default and Active below.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSystem", DbType="Bit")]
		public System.Nullable<bool> IsSystem
		{
			get
			{
				return this._IsSystem;
			}
			set
			{
				if ((this._IsSystem != value))
				{
					this.SendPropertyChanging();
					this._IsSystem = value;
					this.SendPropertyChanged("IsSystem");
				}
			}
		}
		
		/// <summary>
		/// Default is a reserved word in SQL, so the column name is bracketed in Name while the
		/// property keeps the plain word.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
		public bool Default
		{
			get
			{
				return this._Default;
			}
			set
			{
				if ((this._Default != value))
				{
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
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
		
		/// <summary>
		/// A new object holds DateTime.MinValue here, which lies below the range of the SQL
		/// datetime type, so a value has to be assigned before the row is inserted.
		/// </summary>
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
		/// Limited to 500 characters and declared NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleFull", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string TitleFull
		{
			get
			{
				return this._TitleFull;
			}
			set
			{
				if ((this._TitleFull != value))
				{
					this.SendPropertyChanging();
					this._TitleFull = value;
					this.SendPropertyChanged("TitleFull");
				}
			}
		}
		
		/// <summary>
		/// Unlike TitleFull, this column accepts null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountingTitle", DbType="NVarChar(500)")]
		public string AccountingTitle
		{
			get
			{
				return this._AccountingTitle;
			}
			set
			{
				if ((this._AccountingTitle != value))
				{
					this.SendPropertyChanging();
					this._AccountingTitle = value;
					this.SendPropertyChanged("AccountingTitle");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link to line items; the setter calls Assign, which refills the existing set
		/// instead of replacing the object, so the attach and detach callbacks stay wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingItem_tw_InvoiceLineItem", Storage="_tw_InvoiceLineItems", ThisKey="AccountingItemID", OtherKey="AccountingItemID")]
		public EntitySet<tw_InvoiceLineItem> tw_InvoiceLineItems
		{
			get
			{
				return this._tw_InvoiceLineItems;
			}
			set
			{
				this._tw_InvoiceLineItems.Assign(value);
			}
		}
		
		/// <summary>
		/// Same association Name as tw_AccountingItem1, which pairs the two ends of the
		/// self-reference: this end lists the children.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingItem_tw_AccountingItem", Storage="_tw_AccountingItems", ThisKey="AccountingItemID", OtherKey="ParentAccountingItemID")]
		public EntitySet<tw_AccountingItem> tw_AccountingItems
		{
			get
			{
				return this._tw_AccountingItems;
			}
			set
			{
				this._tw_AccountingItems.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this end as the one holding ParentAccountingItemID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingItem_tw_AccountingItem", Storage="_tw_AccountingItem1", ThisKey="ParentAccountingItemID", OtherKey="AccountingItemID", IsForeignKey=true)]
		public tw_AccountingItem tw_AccountingItem1
		{
			get
			{
				return this._tw_AccountingItem1.Entity;
			}
			set
			{
				tw_AccountingItem previousValue = this._tw_AccountingItem1.Entity;
				// The second test lets the first assignment through even when the new value equals
				// the current null, so an unloaded reference can be set to null explicitly.
				if (((previousValue != value) 
							|| (this._tw_AccountingItem1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Entity is cleared before Remove because Remove fires the old parent's
					// detach_tw_AccountingItems, which sets this property to null again; with
					// Entity already null and a value now assigned, that nested call finds nothing
					// to change.
					if ((previousValue != null))
					{
						this._tw_AccountingItem1.Entity = null;
						previousValue.tw_AccountingItems.Remove(this);
					}
					// Add fires the new parent's attach_tw_AccountingItems, which assigns this
					// property again; since Entity already equals value, that nested call returns
					// at once.
					this._tw_AccountingItem1.Entity = value;
					if ((value != null))
					{
						value.tw_AccountingItems.Add(this);
						// Writes the field rather than ParentAccountingItemID, whose setter would
						// throw now that the reference holds a value. Moving item C from parent A
						// to B: Entity becomes null, A drops C, Entity becomes B, B gains C, and
						// the id takes B's key.
						this._ParentAccountingItemID = value.AccountingItemID;
					}
					else
					{
						// A null parent clears the id, making this item a root of the tree.
						this._ParentAccountingItemID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AccountingItem1");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as tw_AccountingItem1, applied to DefaultAccountingClassID and the class's
		/// tw_AccountingItems set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_AccountingItem", Storage="_tw_AccountingClass", ThisKey="DefaultAccountingClassID", OtherKey="AccountingClassID", IsForeignKey=true)]
		public tw_AccountingClass tw_AccountingClass
		{
			get
			{
				return this._tw_AccountingClass.Entity;
			}
			set
			{
				tw_AccountingClass previousValue = this._tw_AccountingClass.Entity;
				if (((previousValue != value) 
							|| (this._tw_AccountingClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AccountingClass.Entity = null;
						// Removing from the old class's set fires that class's
						// detach_tw_AccountingItems, which finds Entity already null and does
						// nothing further.
						previousValue.tw_AccountingItems.Remove(this);
					}
					this._tw_AccountingClass.Entity = value;
					if ((value != null))
					{
						value.tw_AccountingItems.Add(this);
						// Field write for the same reason as the parent id:
						// DefaultAccountingClassID's setter rejects changes once this reference
						// holds a value.
						this._DefaultAccountingClassID = value.AccountingClassID;
					}
					else
					{
						this._DefaultAccountingClassID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AccountingClass");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before each field write; with no subscriber nothing happens.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each raise builds a new argument carrying the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a line item is added to tw_InvoiceLineItems; this parent raises
		/// PropertyChanging too, then points the item back here through its own reference property.
		/// </summary>
		private void attach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingItem = this;
		}
		
		/// <summary>
		/// Runs on removal from the set and clears the line item's reference to this item.
		/// </summary>
		private void detach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingItem = null;
		}
		
		/// <summary>
		/// Runs when a child is added to tw_AccountingItems; the child's tw_AccountingItem1 setter
		/// then writes its ParentAccountingItemID and leaves any earlier parent's set.
		/// </summary>
		private void attach_tw_AccountingItems(tw_AccountingItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingItem1 = this;
		}
		
		/// <summary>
		/// Clearing the child's parent reference also sets its ParentAccountingItemID to null.
		/// </summary>
		private void detach_tw_AccountingItems(tw_AccountingItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingItem1 = null;
		}
	}

	/// <summary>
	/// Row of dbo.tw_AccountingClass: a tree of classes through ParentAccountingClassID, and the
	/// target of items' default class and of invoice line items.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AccountingClass")]
	public class tw_AccountingClass : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name argument for every PropertyChanging raise, as on tw_AccountingItem.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AccountingClassID;
		
		private System.Nullable<System.Guid> _ParentAccountingClassID;
		
		private string _Title;
		
		private string _Description;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _TitleFull;
		
		private string _AccountingTitle;
		
		/// <summary>
		/// Invoice line items whose AccountingClassID equals this class's key.
		/// </summary>
		private EntitySet<tw_InvoiceLineItem> _tw_InvoiceLineItems;
		
		/// <summary>
		/// Items whose DefaultAccountingClassID points here, the reverse end of
		/// tw_AccountingItem.tw_AccountingClass.
		/// </summary>
		private EntitySet<tw_AccountingItem> _tw_AccountingItems;
		
		/// <summary>
		/// Child classes whose ParentAccountingClassID points here.
		/// </summary>
		private EntitySet<tw_AccountingClass> _tw_AccountingClasses;
		
		/// <summary>
		/// Parent class, backing tw_AccountingClass1.
		/// </summary>
		private EntityRef<tw_AccountingClass> _tw_AccountingClass1;

		/// <summary>
		/// Three sets, each wired to its own attach and detach pair, and an empty parent reference.
		/// </summary>
		public tw_AccountingClass()
		{
			this._tw_InvoiceLineItems = new EntitySet<tw_InvoiceLineItem>(new Action<tw_InvoiceLineItem>(this.attach_tw_InvoiceLineItems), new Action<tw_InvoiceLineItem>(this.detach_tw_InvoiceLineItems));
			this._tw_AccountingItems = new EntitySet<tw_AccountingItem>(new Action<tw_AccountingItem>(this.attach_tw_AccountingItems), new Action<tw_AccountingItem>(this.detach_tw_AccountingItems));
			this._tw_AccountingClasses = new EntitySet<tw_AccountingClass>(new Action<tw_AccountingClass>(this.attach_tw_AccountingClasses), new Action<tw_AccountingClass>(this.detach_tw_AccountingClasses));
			this._tw_AccountingClass1 = default(EntityRef<tw_AccountingClass>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountingClassID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AccountingClassID
		{
			get
			{
				return this._AccountingClassID;
			}
			set
			{
				// Equal values return without events, so setting the key to itself does not mark
				// the row changed.
				if ((this._AccountingClassID != value))
				{
					this.SendPropertyChanging();
					this._AccountingClassID = value;
					this.SendPropertyChanged("AccountingClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentAccountingClassID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentAccountingClassID
		{
			get
			{
				return this._ParentAccountingClassID;
			}
			set
			{
				if ((this._ParentAccountingClassID != value))
				{
					// After the parent reference is loaded or assigned, direct writes to the id
					// throw; set tw_AccountingClass1 instead.
					if (this._tw_AccountingClass1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentAccountingClassID = value;
					this.SendPropertyChanged("ParentAccountingClassID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000)")]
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
		
		/// <summary>
		/// Unlike tw_AccountingItem, this table has no IsSystem or Default column.
		/// </summary>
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
		
		/// <summary>
		/// As on items, a value must be assigned before insert, since DateTime.MinValue lies
		/// outside the SQL datetime range.
		/// </summary>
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
		/// Here TitleFull allows 500 characters, as on tw_AccountingItem.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleFull", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
		public string TitleFull
		{
			get
			{
				return this._TitleFull;
			}
			set
			{
				if ((this._TitleFull != value))
				{
					this.SendPropertyChanging();
					this._TitleFull = value;
					this.SendPropertyChanged("TitleFull");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountingTitle", DbType="NVarChar(500)")]
		public string AccountingTitle
		{
			get
			{
				return this._AccountingTitle;
			}
			set
			{
				if ((this._AccountingTitle != value))
				{
					this.SendPropertyChanging();
					this._AccountingTitle = value;
					this.SendPropertyChanged("AccountingTitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_InvoiceLineItem", Storage="_tw_InvoiceLineItems", ThisKey="AccountingClassID", OtherKey="AccountingClassID")]
		public EntitySet<tw_InvoiceLineItem> tw_InvoiceLineItems
		{
			get
			{
				return this._tw_InvoiceLineItems;
			}
			set
			{
				this._tw_InvoiceLineItems.Assign(value);
			}
		}
		
		/// <summary>
		/// OtherKey is DefaultAccountingClassID, so this set lists items that use this class as
		/// their default, not items filed under it in some other way.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_AccountingItem", Storage="_tw_AccountingItems", ThisKey="AccountingClassID", OtherKey="DefaultAccountingClassID")]
		public EntitySet<tw_AccountingItem> tw_AccountingItems
		{
			get
			{
				return this._tw_AccountingItems;
			}
			set
			{
				this._tw_AccountingItems.Assign(value);
			}
		}
		
		/// <summary>
		/// Same association Name as tw_AccountingClass1, pairing parent and child ends of the class
		/// tree.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_AccountingClass", Storage="_tw_AccountingClasses", ThisKey="AccountingClassID", OtherKey="ParentAccountingClassID")]
		public EntitySet<tw_AccountingClass> tw_AccountingClasses
		{
			get
			{
				return this._tw_AccountingClasses;
			}
			set
			{
				this._tw_AccountingClasses.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this end as the holder of ParentAccountingClassID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_AccountingClass", Storage="_tw_AccountingClass1", ThisKey="ParentAccountingClassID", OtherKey="AccountingClassID", IsForeignKey=true)]
		public tw_AccountingClass tw_AccountingClass1
		{
			get
			{
				return this._tw_AccountingClass1.Entity;
			}
			set
			{
				tw_AccountingClass previousValue = this._tw_AccountingClass1.Entity;
				// Passing when no value is loaded or assigned yet lets a first assignment of null
				// record an explicit empty parent.
				if (((previousValue != value) 
							|| (this._tw_AccountingClass1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Entity is nulled first so the detach callback fired by Remove sees nothing
					// left to change and returns.
					if ((previousValue != null))
					{
						this._tw_AccountingClass1.Entity = null;
						previousValue.tw_AccountingClasses.Remove(this);
					}
					this._tw_AccountingClass1.Entity = value;
					if ((value != null))
					{
						// Add fires the new parent's attach_tw_AccountingClasses, which reassigns
						// this property; Entity already equals value, so that call is a no-op.
						value.tw_AccountingClasses.Add(this);
						// Field write, since ParentAccountingClassID's setter now throws; a null
						// parent below resets the id and makes this class a root.
						this._ParentAccountingClassID = value.AccountingClassID;
					}
					else
					{
						this._ParentAccountingClassID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AccountingClass1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires before any field write, with no property name.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a line item joins tw_InvoiceLineItems and points its class reference here
		/// after raising PropertyChanging on this class.
		/// </summary>
		private void attach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass = this;
		}
		
		private void detach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass = null;
		}
		
		/// <summary>
		/// Runs when an item is added to tw_AccountingItems; the item's setter then takes this
		/// class's key as DefaultAccountingClassID and leaves any earlier class's set.
		/// </summary>
		private void attach_tw_AccountingItems(tw_AccountingItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass = this;
		}
		
		/// <summary>
		/// Clearing the item's class reference also sets its DefaultAccountingClassID to null.
		/// </summary>
		private void detach_tw_AccountingItems(tw_AccountingItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass = null;
		}
		
		/// <summary>
		/// Runs when a child class is added; its tw_AccountingClass1 setter writes the parent id.
		/// </summary>
		private void attach_tw_AccountingClasses(tw_AccountingClass entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass1 = this;
		}
		
		/// <summary>
		/// Removing a child makes it a root by clearing its parent reference and id.
		/// </summary>
		private void detach_tw_AccountingClasses(tw_AccountingClass entity)
		{
			this.SendPropertyChanging();
			entity.tw_AccountingClass1 = null;
		}
	}
}
#pragma warning restore 1591

/*
 * Maps one row of table dbo.tw_GradebookStudentProgressItemEntry to an object for LINQ to SQL,
 * holding points, totals, percentage, scale item, due date, an extra-credit flag and audit fields.
 * Every scalar setter ignores a write of the value already held; otherwise it calls the partial
 * Changing hook, raises PropertyChanging, writes the field, raises PropertyChanged and calls the
 * Changed hook. Three foreign keys (category, progress item, gradebook entry) are each paired with
 * a deferred reference to the parent row. The reference setters keep the key field and the
 * parent's tw_GradebookStudentProgressItemEntries set in step, and the key setters refuse a change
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookStudentProgressItemEntry")]
	public partial class tw_GradebookStudentProgressItemEntry : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by every entity and every property. The changing event carries an
		/// empty property name, so handlers learn only that this entity is about to change, not
		/// which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the primary key. Its setter has no reference guard because no
		/// association here names it as this side's key.
		/// </summary>
		private System.Guid _GradebookStudentProgressItemEntryID;
		
		/// <summary>
		/// Key of the required parent progress item. The tw_GradebookStudentProgressItem setter
		/// writes it directly to keep it in step with that reference.
		/// </summary>
		private System.Guid _GradebookStudentProgressItemID;
		
		/// <summary>
		/// Nullable, so an entry can exist without a category; clearing the category reference sets
		/// it back to null.
		/// </summary>
		private System.Nullable<System.Guid> _GradebookStudentProgressCategoryID;
		
		private System.Guid _GradebookEntryID;
		
		private System.Nullable<int> _TotalPoints;
		
		private System.Nullable<decimal> _Points;
		
		private System.Nullable<System.Guid> _GradebookScaleItemID;
		
		private bool _IsExtraCredit;
		
		private System.Nullable<System.DateTime> _DueDate;
		
		private System.Nullable<decimal> _OutOfPoints;
		
		private System.Nullable<int> _OutOfTotalPoints;
		
		private System.Nullable<decimal> _Percentage;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Deferred references to the three parents. Once a reference's HasLoadedOrAssignedValue is
		/// true, the matching key setter throws instead of changing the key.
		/// </summary>
		private EntityRef<tw_GradebookStudentProgressCategory> _tw_GradebookStudentProgressCategory;
		
		private EntityRef<tw_GradebookStudentProgressItem> _tw_GradebookStudentProgressItem;
		
		private EntityRef<tw_GradebookEntry> _tw_GradebookEntry;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Hooks that another part of this partial class may implement; calling one that has no
    /// implementation does nothing. Each Changing hook receives the new value before the field is
    /// written, and each Changed hook runs after both events.
    /// </summary>
    partial void OnCreated();
    partial void OnGradebookStudentProgressItemEntryIDChanging(System.Guid value);
    partial void OnGradebookStudentProgressItemEntryIDChanged();
    partial void OnGradebookStudentProgressItemIDChanging(System.Guid value);
    partial void OnGradebookStudentProgressItemIDChanged();
    partial void OnGradebookStudentProgressCategoryIDChanging(System.Nullable<System.Guid> value);
    partial void OnGradebookStudentProgressCategoryIDChanged();
    partial void OnGradebookEntryIDChanging(System.Guid value);
    partial void OnGradebookEntryIDChanged();
    partial void OnTotalPointsChanging(System.Nullable<int> value);
    partial void OnTotalPointsChanged();
    partial void OnPointsChanging(System.Nullable<decimal> value);
    partial void OnPointsChanged();
    partial void OnGradebookScaleItemIDChanging(System.Nullable<System.Guid> value);
    partial void OnGradebookScaleItemIDChanged();
    partial void OnIsExtraCreditChanging(bool value);
    partial void OnIsExtraCreditChanged();
    partial void OnDueDateChanging(System.Nullable<System.DateTime> value);
    partial void OnDueDateChanged();
    partial void OnOutOfPointsChanging(System.Nullable<decimal> value);
    partial void OnOutOfPointsChanged();
    partial void OnOutOfTotalPointsChanging(System.Nullable<int> value);
    partial void OnOutOfTotalPointsChanged();
    partial void OnPercentageChanging(System.Nullable<decimal> value);
    partial void OnPercentageChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		/// <summary>
		/// Resets the three references before OnCreated runs, so the hook sees references with
		/// nothing loaded or assigned.
		/// </summary>
		public tw_GradebookStudentProgressItemEntry()
		{
			this._tw_GradebookStudentProgressCategory = default(EntityRef<tw_GradebookStudentProgressCategory>);
			this._tw_GradebookStudentProgressItem = default(EntityRef<tw_GradebookStudentProgressItem>);
			this._tw_GradebookEntry = default(EntityRef<tw_GradebookEntry>);
			OnCreated();
		}
		
		/// <summary>
		/// Storage names the field, so LINQ to SQL fills it directly when reading rows, skipping
		/// this setter, its hooks and its events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressItemEntryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GradebookStudentProgressItemEntryID
		{
			get
			{
				return this._GradebookStudentProgressItemEntryID;
			}
			set
			{
				// Writing the value already held returns early: no hooks and no events, so a
				// tracking DataContext does not mark the entity as changed.
				if ((this._GradebookStudentProgressItemEntryID != value))
				{
					this.OnGradebookStudentProgressItemEntryIDChanging(value);
					// PropertyChanging must fire before the field changes, so a tracking
					// DataContext can copy the original values first. Raising it after the
					// assignment would let the new value be recorded as the original.
					this.SendPropertyChanging();
					this._GradebookStudentProgressItemEntryID = value;
					this.SendPropertyChanged("GradebookStudentProgressItemEntryID");
					this.OnGradebookStudentProgressItemEntryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressItemID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookStudentProgressItemID
		{
			get
			{
				return this._GradebookStudentProgressItemID;
			}
			set
			{
				if ((this._GradebookStudentProgressItemID != value))
				{
					// Once the parent item is loaded or assigned, changing only the key would
					// leave key and reference disagreeing. The write therefore throws
					// ForeignKeyReferenceAlreadyHasValueException; assign
					// tw_GradebookStudentProgressItem instead.
					if (this._tw_GradebookStudentProgressItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGradebookStudentProgressItemIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookStudentProgressItemID = value;
					this.SendPropertyChanged("GradebookStudentProgressItemID");
					this.OnGradebookStudentProgressItemIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressCategoryID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GradebookStudentProgressCategoryID
		{
			get
			{
				return this._GradebookStudentProgressCategoryID;
			}
			set
			{
				// Lifted nullable comparison: null against null counts as equal and returns early,
				// while null against a value counts as a change.
				if ((this._GradebookStudentProgressCategoryID != value))
				{
					if (this._tw_GradebookStudentProgressCategory.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGradebookStudentProgressCategoryIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookStudentProgressCategoryID = value;
					this.SendPropertyChanged("GradebookStudentProgressCategoryID");
					this.OnGradebookStudentProgressCategoryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookEntryID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookEntryID
		{
			get
			{
				return this._GradebookEntryID;
			}
			set
			{
				if ((this._GradebookEntryID != value))
				{
					if (this._tw_GradebookEntry.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGradebookEntryIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookEntryID = value;
					this.SendPropertyChanged("GradebookEntryID");
					this.OnGradebookEntryIDChanged();
				}
			}
		}
		
		/// <summary>
		/// TotalPoints and OutOfTotalPoints are int columns. Points, OutOfPoints and Percentage are
		/// Decimal(10,5), holding up to five digits before the point and five after it, as in
		/// 12345.67891.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalPoints", DbType="Int")]
		public System.Nullable<int> TotalPoints
		{
			get
			{
				return this._TotalPoints;
			}
			set
			{
				if ((this._TotalPoints != value))
				{
					this.OnTotalPointsChanging(value);
					this.SendPropertyChanging();
					this._TotalPoints = value;
					this.SendPropertyChanged("TotalPoints");
					this.OnTotalPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Points", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> Points
		{
			get
			{
				return this._Points;
			}
			set
			{
				if ((this._Points != value))
				{
					this.OnPointsChanging(value);
					this.SendPropertyChanging();
					this._Points = value;
					this.SendPropertyChanged("Points");
					this.OnPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookScaleItemID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GradebookScaleItemID
		{
			get
			{
				return this._GradebookScaleItemID;
			}
			set
			{
				if ((this._GradebookScaleItemID != value))
				{
					this.OnGradebookScaleItemIDChanging(value);
					this.SendPropertyChanging();
					this._GradebookScaleItemID = value;
					this.SendPropertyChanged("GradebookScaleItemID");
					this.OnGradebookScaleItemIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL; a new entity starts at false until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsExtraCredit", DbType="Bit NOT NULL")]
		public bool IsExtraCredit
		{
			get
			{
				return this._IsExtraCredit;
			}
			set
			{
				if ((this._IsExtraCredit != value))
				{
					this.OnIsExtraCreditChanging(value);
					this.SendPropertyChanging();
					this._IsExtraCredit = value;
					this.SendPropertyChanged("IsExtraCredit");
					this.OnIsExtraCreditChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> DueDate
		{
			get
			{
				return this._DueDate;
			}
			set
			{
				if ((this._DueDate != value))
				{
					this.OnDueDateChanging(value);
					this.SendPropertyChanging();
					this._DueDate = value;
					this.SendPropertyChanged("DueDate");
					this.OnDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutOfPoints", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> OutOfPoints
		{
			get
			{
				return this._OutOfPoints;
			}
			set
			{
				if ((this._OutOfPoints != value))
				{
					this.OnOutOfPointsChanging(value);
					this.SendPropertyChanging();
					this._OutOfPoints = value;
					this.SendPropertyChanged("OutOfPoints");
					this.OnOutOfPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutOfTotalPoints", DbType="Int")]
		public System.Nullable<int> OutOfTotalPoints
		{
			get
			{
				return this._OutOfTotalPoints;
			}
			set
			{
				if ((this._OutOfTotalPoints != value))
				{
					this.OnOutOfTotalPointsChanging(value);
					this.SendPropertyChanging();
					this._OutOfTotalPoints = value;
					this.SendPropertyChanged("OutOfTotalPoints");
					this.OnOutOfTotalPointsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Percentage", DbType="Decimal(10,5)")]
		public System.Nullable<decimal> Percentage
		{
			get
			{
				return this._Percentage;
			}
			set
			{
				if ((this._Percentage != value))
				{
					this.OnPercentageChanging(value);
					this.SendPropertyChanging();
					this._Percentage = value;
					this.SendPropertyChanged("Percentage");
					this.OnPercentageChanged();
				}
			}
		}
		
		/// <summary>
		/// Created and Modified are NOT NULL, but nothing here gives them a value. A new entity
		/// holds default(DateTime), which is DateTime.MinValue, until a caller sets them.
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey join GradebookStudentProgressCategoryID on both tables, and
		/// IsForeignKey marks this class as the child side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgressCategory_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookStudentProgressCategory", ThisKey="GradebookStudentProgressCategoryID", OtherKey="GradebookStudentProgressCategoryID", IsForeignKey=true)]
		public tw_GradebookStudentProgressCategory tw_GradebookStudentProgressCategory
		{
			get
			{
				return this._tw_GradebookStudentProgressCategory.Entity;
			}
			set
			{
				tw_GradebookStudentProgressCategory previousValue = this._tw_GradebookStudentProgressCategory.Entity;
				// The body also runs when the same value is assigned to a reference that was never
				// loaded or assigned. That way the first assignment, even of null, marks the
				// reference as assigned and raises events.
				if (((previousValue != value) 
							|| (this._tw_GradebookStudentProgressCategory.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this entry is removed from the old
						// parent's collection. If that removal writes back to this property, the
						// setter then finds nothing to change and returns instead of recursing.
						this._tw_GradebookStudentProgressCategory.Entity = null;
						previousValue.tw_GradebookStudentProgressItemEntries.Remove(this);
					}
					this._tw_GradebookStudentProgressCategory.Entity = value;
					if ((value != null))
					{
						value.tw_GradebookStudentProgressItemEntries.Add(this);
						// The key field is written directly, not through
						// GradebookStudentProgressCategoryID, because that setter would now throw.
						// As a result the key raises no change event of its own, only the
						// association name does. For example, assigning a category whose ID is G
						// sets the key field to G.
						this._GradebookStudentProgressCategoryID = value.GradebookStudentProgressCategoryID;
					}
					else
					{
						// With no category, the nullable key becomes null, so the row is saved
						// without one.
						this._GradebookStudentProgressCategoryID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_GradebookStudentProgressCategory");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgressItem_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookStudentProgressItem", ThisKey="GradebookStudentProgressItemID", OtherKey="GradebookStudentProgressItemID", IsForeignKey=true)]
		public tw_GradebookStudentProgressItem tw_GradebookStudentProgressItem
		{
			get
			{
				return this._tw_GradebookStudentProgressItem.Entity;
			}
			set
			{
				tw_GradebookStudentProgressItem previousValue = this._tw_GradebookStudentProgressItem.Entity;
				if (((previousValue != value) 
							|| (this._tw_GradebookStudentProgressItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_GradebookStudentProgressItem.Entity = null;
						previousValue.tw_GradebookStudentProgressItemEntries.Remove(this);
					}
					this._tw_GradebookStudentProgressItem.Entity = value;
					if ((value != null))
					{
						value.tw_GradebookStudentProgressItemEntries.Add(this);
						// Same pattern for the required progress item, except that this key is a
						// non-nullable Guid.
						this._GradebookStudentProgressItemID = value.GradebookStudentProgressItemID;
					}
					else
					{
						// Clearing the item sets the key to default(Guid) rather than null, since
						// the column is NOT NULL.
						this._GradebookStudentProgressItemID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_GradebookStudentProgressItem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookEntry_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookEntry", ThisKey="GradebookEntryID", OtherKey="GradebookEntryID", IsForeignKey=true)]
		public tw_GradebookEntry tw_GradebookEntry
		{
			get
			{
				return this._tw_GradebookEntry.Entity;
			}
			set
			{
				tw_GradebookEntry previousValue = this._tw_GradebookEntry.Entity;
				if (((previousValue != value) 
							|| (this._tw_GradebookEntry.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_GradebookEntry.Entity = null;
						// The old gradebook entry loses this row from its
						// tw_GradebookStudentProgressItemEntries set before the new one gains it.
						// Through this setter, the row is therefore in at most one parent's set at
						// a time.
						previousValue.tw_GradebookStudentProgressItemEntries.Remove(this);
					}
					this._tw_GradebookEntry.Entity = value;
					if ((value != null))
					{
						value.tw_GradebookStudentProgressItemEntries.Add(this);
						this._GradebookEntryID = value.GradebookEntryID;
					}
					else
					{
						this._GradebookEntryID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_GradebookEntry");
				}
			}
		}
		
		/// <summary>
		/// These two events implement INotifyPropertyChanging and INotifyPropertyChanged. A
		/// DataContext tracking this entity listens to the first to know when to snapshot original
		/// values.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter raises this before writing. It checks for a subscriber first, so a write
		/// with no listener does nothing more.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new event args naming the property, so a listener can tell which member or
		/// association changed.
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

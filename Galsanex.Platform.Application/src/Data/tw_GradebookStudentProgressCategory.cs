/*
 * Maps one row of the dbo.tw_GradebookStudentProgressCategory table to an object that reports its
 * own changes. Each column setter returns early on an equal value; otherwise it raises
 * PropertyChanging, writes the backing field and raises PropertyChanged. The category sits between
 * a parent progress record and a set of item entries. The parent is held through an EntityRef and
 * mirrored in the GradebookStudentProgressID key. The entries are held in an EntitySet whose
 * attach and detach callbacks point each entry back at this category, and both sides of each link
 * stay in step through these setters and callbacks calling one another.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookStudentProgressCategory")]
	public class tw_GradebookStudentProgressCategory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging notice. Its empty property name tells listeners only
		/// that some value is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _GradebookStudentProgressCategoryID;
		
		private System.Guid _GradebookStudentProgressID;
		
		private System.Guid _GradebookCategoryID;
		
		private string _Title;
		
		private System.Nullable<int> _WeightedPercentage;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Child rows whose GradebookStudentProgressCategoryID matches this row's primary key, as
		/// stated in the association on the property that exposes them.
		/// </summary>
		private EntitySet<tw_GradebookStudentProgressItemEntry> _tw_GradebookStudentProgressItemEntries;
		
		/// <summary>
		/// Parent progress record. It starts unassigned, so HasLoadedOrAssignedValue stays false
		/// until the record is loaded or set.
		/// </summary>
		private EntityRef<tw_GradebookStudentProgress> _tw_GradebookStudentProgress;
		
		public tw_GradebookStudentProgressCategory()
		{
			// Passing these two handlers means that adding an entry to this set points the entry's
			// category at this object, and removing an entry clears it.
			this._tw_GradebookStudentProgressItemEntries = new EntitySet<tw_GradebookStudentProgressItemEntry>(new Action<tw_GradebookStudentProgressItemEntry>(this.attach_tw_GradebookStudentProgressItemEntries), new Action<tw_GradebookStudentProgressItemEntry>(this.detach_tw_GradebookStudentProgressItemEntries));
			this._tw_GradebookStudentProgress = default(EntityRef<tw_GradebookStudentProgress>);
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressCategoryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GradebookStudentProgressCategoryID
		{
			get
			{
				return this._GradebookStudentProgressCategoryID;
			}
			set
			{
				// An equal value returns early, so assigning the current key raises no
				// notifications.
				if ((this._GradebookStudentProgressCategoryID != value))
				{
					this.SendPropertyChanging();
					this._GradebookStudentProgressCategoryID = value;
					this.SendPropertyChanged("GradebookStudentProgressCategoryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookStudentProgressID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookStudentProgressID
		{
			get
			{
				return this._GradebookStudentProgressID;
			}
			set
			{
				if ((this._GradebookStudentProgressID != value))
				{
					// Once the parent object is loaded or assigned, changing the raw key would
					// leave key and object disagreeing. The exception makes callers change the
					// parent through the tw_GradebookStudentProgress property instead.
					if (this._tw_GradebookStudentProgress.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GradebookStudentProgressID = value;
					this.SendPropertyChanged("GradebookStudentProgressID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GradebookCategoryID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid GradebookCategoryID
		{
			get
			{
				return this._GradebookCategoryID;
			}
			set
			{
				if ((this._GradebookCategoryID != value))
				{
					this.SendPropertyChanging();
					this._GradebookCategoryID = value;
					this.SendPropertyChanged("GradebookCategoryID");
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
				// String != compares contents, so assigning an equal but distinct string raises no
				// events.
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WeightedPercentage", DbType="Int")]
		public System.Nullable<int> WeightedPercentage
		{
			get
			{
				return this._WeightedPercentage;
			}
			set
			{
				// This is a lifted comparison on the nullable: null against 5 counts as a change,
				// while null against null does not.
				if ((this._WeightedPercentage != value))
				{
					this.SendPropertyChanging();
					this._WeightedPercentage = value;
					this.SendPropertyChanged("WeightedPercentage");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgressCategory_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookStudentProgressItemEntries", ThisKey="GradebookStudentProgressCategoryID", OtherKey="GradebookStudentProgressCategoryID")]
		public EntitySet<tw_GradebookStudentProgressItemEntry> tw_GradebookStudentProgressItemEntries
		{
			get
			{
				return this._tw_GradebookStudentProgressItemEntries;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet rather than replacing the
				// set object, so the set built in the constructor, with its handlers, is kept.
				this._tw_GradebookStudentProgressItemEntries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgress_tw_GradebookStudentProgressCategory", Storage="_tw_GradebookStudentProgress", ThisKey="GradebookStudentProgressID", OtherKey="GradebookStudentProgressID", IsForeignKey=true)]
		public tw_GradebookStudentProgress tw_GradebookStudentProgress
		{
			get
			{
				return this._tw_GradebookStudentProgress.Entity;
			}
			set
			{
				tw_GradebookStudentProgress previousValue = this._tw_GradebookStudentProgress.Entity;
				// The second condition lets the first assignment run even when it repeats the
				// current null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._tw_GradebookStudentProgress.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old parent's
						// collection. If that removal calls back into this setter with null, the
						// check above sees no change and the calls stop.
						this._tw_GradebookStudentProgress.Entity = null;
						previousValue.tw_GradebookStudentProgressCategories.Remove(this);
					}
					this._tw_GradebookStudentProgress.Entity = value;
					if ((value != null))
					{
						// The reference already holds value here, so a call back from the parent's
						// collection finds nothing to change. The key is then copied from the
						// parent so key and object agree.
						value.tw_GradebookStudentProgressCategories.Add(this);
						this._GradebookStudentProgressID = value.GradebookStudentProgressID;
					}
					else
					{
						// With no parent, the non-nullable key falls back to Guid.Empty.
						this._GradebookStudentProgressID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_GradebookStudentProgress");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
        {
			// The subscriber check avoids invoking a null delegate when nothing listens.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
        }
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing notice, this one builds fresh event arguments that carry the
				// name of the property just written.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
		{
			// Announces a change on this category, then points the entry at it. A plain Add on the
			// collection therefore also sets the entry's side of the link.
			this.SendPropertyChanging();
			entity.tw_GradebookStudentProgressCategory = this;
		}
		
		private void detach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
		{
			this.SendPropertyChanging();
			// Clearing the entry's category on removal stops the entry from pointing at a category
			// whose collection no longer holds it.
			entity.tw_GradebookStudentProgressCategory = null;
		}
    }

}
#pragma warning restore 1591

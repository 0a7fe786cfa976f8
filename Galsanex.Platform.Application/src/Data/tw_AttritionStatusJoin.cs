/*
 * Maps one row of dbo.tw_AttritionStatusJoin, which records a status code and attrition date for a
 * student, and reports every real field change to LINQ to SQL change tracking. Each column setter
 * compares the new value with the stored one. Only when they differ does it raise
 * PropertyChanging, write the field, and then raise PropertyChanged. The StudentID column and the
 * tw_Student reference share one key, so the student should be set through the reference once it
 * has been loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AttritionStatusJoin")]
	public class tw_AttritionStatusJoin : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Primary key of the row. As with the other plain columns, assigning the value the
		/// property already holds raises no events, so the entity is not marked modified.
		/// </summary>
		private System.Guid _AttritionStatusJoinID;
		
		/// <summary>
		/// ParentID and ParentSystemClassID have no association declared in this class, so nothing
		/// here keeps them in step with another entity.
		/// </summary>
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.Guid _StudentID;

		private string _StatusCode;
		
		private string _AttritionDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifedBy;
		
		/// <summary>
		/// Holds the lazily loaded or assigned student. Its HasLoadedOrAssignedValue flag decides
		/// whether the raw StudentID setter may still be used.
		/// </summary>
		private EntityRef<tw_Student> _tw_Student;

		public tw_AttritionStatusJoin()
		{
			// A default EntityRef starts with no loaded or assigned value, so StudentID stays
			// freely settable until tw_Student is read through a context or assigned.
			this._tw_Student = default(EntityRef<tw_Student>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttritionStatusJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AttritionStatusJoinID
		{
			get
			{
				return this._AttritionStatusJoinID;
			}
			set
			{
				if ((this._AttritionStatusJoinID != value))
				{
					// PropertyChanging is raised before the write so a tracker can capture the
					// unchanged state first.
					this.SendPropertyChanging();
					this._AttritionStatusJoinID = value;
					this.SendPropertyChanged("AttritionStatusJoinID");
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
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid StudentID
		{
			get
			{
				return this._StudentID;
			}
			set
			{
				if ((this._StudentID != value))
				{
					// Once the student reference is loaded or assigned, changing the raw key would
					// make it disagree with that reference, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException. Change the student through
					// tw_Student instead.
					if (this._tw_Student.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StudentID = value;
					this.SendPropertyChanged("StudentID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells LINQ to SQL the column is non-nullable. The setter itself accepts
		/// null without complaint.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusCode", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string StatusCode
		{
			get
			{
				return this._StatusCode;
			}
			set
			{
				if ((this._StatusCode != value))
				{
					this.SendPropertyChanging();
					this._StatusCode = value;
					this.SendPropertyChanged("StatusCode");
				}
			}
		}
		
		/// <summary>
		/// The attrition date is kept as text of at most 50 characters, and this class neither
		/// parses nor checks its format.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttritionDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string AttritionDate
		{
			get
			{
				return this._AttritionDate;
			}
			set
			{
				if ((this._AttritionDate != value))
				{
					this.SendPropertyChanging();
					this._AttritionDate = value;
					this.SendPropertyChanged("AttritionDate");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ModifedBy
		{
			get
			{
				return this._ModifedBy;
			}
			set
			{
				if ((this._ModifedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifedBy = value;
					this.SendPropertyChanged("ModifedBy");
				}
			}
		}
		
		/// <summary>
		/// Links StudentID on this row to StudentID on tw_Student. The setter below also updates
		/// the student's tw_AttritionStatusJoins collection, so both sides stay consistent in
		/// memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_AttritionStatusJoin", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
		public tw_Student tw_Student
		{
			get
			{
				return this._tw_Student.Entity;
			}
			set
			{
				tw_Student previousValue = this._tw_Student.Entity;
				// The setter also runs when the value is unchanged but nothing has been loaded or
				// assigned yet, so even a first assignment of null counts as assigned.
				if (((previousValue != value) 
							|| (this._tw_Student.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this row from the old student's
						// set. Any callback that sets this property to null during that Remove
						// then finds no previous student to remove again.
						this._tw_Student.Entity = null;
						previousValue.tw_AttritionStatusJoins.Remove(this);
					}
					this._tw_Student.Entity = value;
					if ((value != null))
					{
						value.tw_AttritionStatusJoins.Add(this);
						// The key is copied from the new student so the foreign-key column matches
						// the reference that will be saved.
						this._StudentID = value.StudentID;
					}
					else
					{
						// Clearing the student resets the key to Guid.Empty, because the column is
						// a non-nullable Guid.
						this._StudentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Student");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// A single shared argument object with an empty property name is used for every
		/// PropertyChanging, so listeners cannot tell which property is about to change.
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
				// Unlike the changing event, this builds fresh arguments on each call, carrying
				// the name passed by the setter.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
#pragma warning restore 1591

/*
 * Maps one row of dbo.tw_CoreRequirementAreaJoinCourse, a link row that ties one core requirement
 * area to one course by holding both keys. Each key is paired with an EntityRef. The reference
 * setter keeps the object, the key field and the other side's collection in step, while the raw
 * key setter refuses changes once the reference is loaded or assigned. Setters raise
 * PropertyChanging and PropertyChanged only when the value actually differs. The area's
 * tw_CoreRequirementAreaJoinCourses collection calls back into this class's tw_CoreRequirementArea
 * property whenever a link is added to or removed from it.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirementAreaJoinCourse")]
	public class tw_CoreRequirementAreaJoinCourse : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance, since the changing event never names a property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CoreRequirementAreaJoinCourseID;
		
		private System.Guid _CoreRequirementAreaID;
		
		private System.Guid _CourseID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Loaded or assigned parent area, whose key is mirrored in _CoreRequirementAreaID by the
		/// association setter.
		/// </summary>
		private EntityRef<tw_CoreRequirementArea> _tw_CoreRequirementArea;
		
		private EntityRef<tw_Course> _tw_Course;

		/// <summary>
		/// Both references start empty, so the first assignment to either association property
		/// always runs the setter body, even for null.
		/// </summary>
		public tw_CoreRequirementAreaJoinCourse()
		{
			this._tw_CoreRequirementArea = default(EntityRef<tw_CoreRequirementArea>);
			this._tw_Course = default(EntityRef<tw_Course>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaJoinCourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CoreRequirementAreaJoinCourseID
		{
			get
			{
				return this._CoreRequirementAreaJoinCourseID;
			}
			set
			{
				if ((this._CoreRequirementAreaJoinCourseID != value))
				{
					this.SendPropertyChanging();
					this._CoreRequirementAreaJoinCourseID = value;
					this.SendPropertyChanged("CoreRequirementAreaJoinCourseID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CoreRequirementAreaID
		{
			get
			{
				return this._CoreRequirementAreaID;
			}
			set
			{
				if ((this._CoreRequirementAreaID != value))
				{
					// A loaded or assigned area owns this key; change it through
					// tw_CoreRequirementArea instead, or this throws.
					if (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CoreRequirementAreaID = value;
					this.SendPropertyChanged("CoreRequirementAreaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CourseID
		{
			get
			{
				return this._CourseID;
			}
			set
			{
				if ((this._CourseID != value))
				{
					// Same guard for the course key: once tw_Course is loaded or assigned, only
					// that property may move the key.
					if (this._tw_Course.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CourseID = value;
					this.SendPropertyChanged("CourseID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinCourse", Storage="_tw_CoreRequirementArea", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID", IsForeignKey=true)]
		public tw_CoreRequirementArea tw_CoreRequirementArea
		{
			get
			{
				return this._tw_CoreRequirementArea.Entity;
			}
			set
			{
				tw_CoreRequirementArea previousValue = this._tw_CoreRequirementArea.Entity;
				// Runs on a real change or on the first assignment of any value, including null.
				if (((previousValue != value) 
							|| (this._tw_CoreRequirementArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the stored area first matters: Remove on the old area's
						// collection runs that area's detach callback, which sets this property to
						// null, and with the reference already null and assigned the nested call
						// returns without work.
						this._tw_CoreRequirementArea.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinCourses.Remove(this);
					}
					this._tw_CoreRequirementArea.Entity = value;
					if ((value != null))
					{
						// Add runs the new area's attach callback, which assigns this same area
						// back; the reference already holds it, so nothing repeats. The key is
						// then copied, so an area with key A leaves _CoreRequirementAreaID equal
						// to A.
						value.tw_CoreRequirementAreaJoinCourses.Add(this);
						this._CoreRequirementAreaID = value.CoreRequirementAreaID;
					}
					else
					{
						// Setting null detaches the row and resets the key to default(Guid).
						this._CoreRequirementAreaID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CoreRequirementArea");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CoreRequirementAreaJoinCourse", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
		public tw_Course tw_Course
		{
			get
			{
				return this._tw_Course.Entity;
			}
			set
			{
				tw_Course previousValue = this._tw_Course.Entity;
				if (((previousValue != value) 
							|| (this._tw_Course.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Same order as the area side: clear, then remove from the old course's
						// tw_CoreRequirementAreaJoinCourses, so a callback that nulls this
						// property finds nothing to do.
						this._tw_Course.Entity = null;
						previousValue.tw_CoreRequirementAreaJoinCourses.Remove(this);
					}
					this._tw_Course.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementAreaJoinCourses.Add(this);
						// Written to the field directly because the CourseID setter would throw
						// now that the reference is assigned.
						this._CourseID = value.CourseID;
					}
					else
					{
						this._CourseID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Course");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
	}
}
#pragma warning restore 1591

/*
 * Maps one row of the dbo.tw_CoreRequirementArea table to an object that LINQ to SQL can query and
 * track. Each column value sits in a private field behind a property that raises PropertyChanging
 * before a real change and PropertyChanged after it, so a tracking DataContext sees edits. The
 * area owns three child collections, each an EntitySet whose add and remove callbacks point the
 * child's back reference at this area or clear it. It also has one parent reference, whose setter
 * keeps the parent's collection and the stored join key in step. The two sides call into each
 * other, and the order of steps in the reference setter is what keeps those calls from looping.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	#pragma warning disable 1591

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirementArea")]
	public class tw_CoreRequirementArea : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every SendPropertyChanging call because the changing event carries no property
		/// name, so one instance serves all properties.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CoreRequirementAreaID;
		
		/// <summary>
		/// Foreign key to the parent row; the tw_CoreRequirementJoin setter writes this field
		/// directly so it always matches an assigned parent.
		/// </summary>
		private System.Guid _CoreRequirementJoinID;
		
		private string _Title;
		
		private decimal _CreditsRequired;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Child rows whose CoreRequirementAreaID equals this area's key; the constructor builds
		/// the set with callbacks so membership changes reach each child.
		/// </summary>
		private EntitySet<tw_CoreRequirementAreaJoinCourse> _tw_CoreRequirementAreaJoinCourses;
		
		private EntitySet<tw_CoreRequirementAreaJoinCourseTemplate> _tw_CoreRequirementAreaJoinCourseTemplates;
		
		private EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> _tw_CoreRequirementAreaJoinOutsideCourses;
		
		/// <summary>
		/// Holds the parent object once it is loaded or assigned; until then
		/// HasLoadedOrAssignedValue is false and the key field alone identifies the parent.
		/// </summary>
		private EntityRef<tw_CoreRequirementJoin> _tw_CoreRequirementJoin;

		public tw_CoreRequirementArea()
		{
			// Adding an item to one of these sets runs its attach_ callback, which sets the
			// child's tw_CoreRequirementArea to this area; removing one runs detach_, which sets
			// it to null.
			this._tw_CoreRequirementAreaJoinCourses = new EntitySet<tw_CoreRequirementAreaJoinCourse>(new Action<tw_CoreRequirementAreaJoinCourse>(this.attach_tw_CoreRequirementAreaJoinCourses), new Action<tw_CoreRequirementAreaJoinCourse>(this.detach_tw_CoreRequirementAreaJoinCourses));
			this._tw_CoreRequirementAreaJoinCourseTemplates = new EntitySet<tw_CoreRequirementAreaJoinCourseTemplate>(new Action<tw_CoreRequirementAreaJoinCourseTemplate>(this.attach_tw_CoreRequirementAreaJoinCourseTemplates), new Action<tw_CoreRequirementAreaJoinCourseTemplate>(this.detach_tw_CoreRequirementAreaJoinCourseTemplates));
			this._tw_CoreRequirementAreaJoinOutsideCourses = new EntitySet<tw_CoreRequirementAreaJoinOutsideCourse>(new Action<tw_CoreRequirementAreaJoinOutsideCourse>(this.attach_tw_CoreRequirementAreaJoinOutsideCourses), new Action<tw_CoreRequirementAreaJoinOutsideCourse>(this.detach_tw_CoreRequirementAreaJoinOutsideCourses));
			this._tw_CoreRequirementJoin = default(EntityRef<tw_CoreRequirementJoin>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementAreaID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._CoreRequirementAreaID = value;
					this.SendPropertyChanged("CoreRequirementAreaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementJoinID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CoreRequirementJoinID
		{
			get
			{
				return this._CoreRequirementJoinID;
			}
			set
			{
				if ((this._CoreRequirementJoinID != value))
				{
					// Once a parent object is loaded or assigned, the key can change only through
					// the tw_CoreRequirementJoin property, so a direct key edit throws rather than
					// leaving key and object out of step.
					if (this._tw_CoreRequirementJoin.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CoreRequirementJoinID = value;
					this.SendPropertyChanged("CoreRequirementJoinID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as required, but the setter itself still accepts null.
		/// </summary>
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
		
		/// <summary>
		/// Decimal(9,4) allows at most five digits before the point and four after, for example
		/// 12345.6789.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditsRequired", DbType="Decimal(9,4) NOT NULL")]
		public decimal CreditsRequired
		{
			get
			{
				return this._CreditsRequired;
			}
			set
			{
				if ((this._CreditsRequired != value))
				{
					this.SendPropertyChanging();
					this._CreditsRequired = value;
					this.SendPropertyChanged("CreditsRequired");
				}
			}
		}
		
		/// <summary>
		/// Order is a reserved word in SQL, so the column name is bracketed as [Order] in the
		/// mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinCourse", Storage="_tw_CoreRequirementAreaJoinCourses", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID")]
		public EntitySet<tw_CoreRequirementAreaJoinCourse> tw_CoreRequirementAreaJoinCourses
		{
			get
			{
				return this._tw_CoreRequirementAreaJoinCourses;
			}
			set
			{
				// Assign refills the existing EntitySet instance from value, so the set created in
				// the constructor and its callbacks stay in place.
				this._tw_CoreRequirementAreaJoinCourses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinCourseTemplate", Storage="_tw_CoreRequirementAreaJoinCourseTemplates", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID")]
		public EntitySet<tw_CoreRequirementAreaJoinCourseTemplate> tw_CoreRequirementAreaJoinCourseTemplates
		{
			get
			{
				return this._tw_CoreRequirementAreaJoinCourseTemplates;
			}
			set
			{
				this._tw_CoreRequirementAreaJoinCourseTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementArea_tw_CoreRequirementAreaJoinOutsideCourse", Storage="_tw_CoreRequirementAreaJoinOutsideCourses", ThisKey="CoreRequirementAreaID", OtherKey="CoreRequirementAreaID")]
		public EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> tw_CoreRequirementAreaJoinOutsideCourses
		{
			get
			{
				return this._tw_CoreRequirementAreaJoinOutsideCourses;
			}
			set
			{
				this._tw_CoreRequirementAreaJoinOutsideCourses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementJoin_tw_CoreRequirementArea", Storage="_tw_CoreRequirementJoin", ThisKey="CoreRequirementJoinID", OtherKey="CoreRequirementJoinID", IsForeignKey=true)]
		public tw_CoreRequirementJoin tw_CoreRequirementJoin
		{
			get
			{
				return this._tw_CoreRequirementJoin.Entity;
			}
			set
			{
				tw_CoreRequirementJoin previousValue = this._tw_CoreRequirementJoin.Entity;
				// The body runs on a real change, and also on the first assignment even of null,
				// so an explicit null marks the reference as assigned and resets the key.
				if (((previousValue != value) 
							|| (this._tw_CoreRequirementJoin.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The stored parent is cleared before this area is removed from the old
						// parent's tw_CoreRequirementAreas; if that removal sets this property
						// back to null, the nested call sees null replacing null on an assigned
						// reference and does nothing, so the calls do not loop.
						this._tw_CoreRequirementJoin.Entity = null;
						previousValue.tw_CoreRequirementAreas.Remove(this);
					}
					// Stored before Add for the same reason: a callback that assigns this same
					// parent back finds nothing to change.
					this._tw_CoreRequirementJoin.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementAreas.Add(this);
						// The key goes straight into the field, skipping the CoreRequirementJoinID
						// setter, which would throw now that the reference has a value; only the
						// tw_CoreRequirementJoin change is announced.
						this._CoreRequirementJoinID = value.CoreRequirementJoinID;
					}
					else
					{
						// With no parent the key falls back to default(Guid).
						this._CoreRequirementJoinID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CoreRequirementJoin");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// No event is raised when nothing is subscribed; being virtual, a subclass can change how
		/// the notice goes out.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the shared changing args, a new PropertyChangedEventArgs is built on each call to
		/// carry the changed member's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity)
		{
			// Announces a change on this area, then points the new course join at it; that child's
			// setter copies this area's key into its CoreRequirementAreaID and detaches it from
			// any earlier area.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = this;
		}
		
		private void detach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity)
		{
			// When the removal starts from this collection, clearing the child's reference also
			// resets its CoreRequirementAreaID to default(Guid); when it starts from the child's
			// own setter, the child has already cleared it and the call does nothing.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = null;
		}
		
		private void attach_tw_CoreRequirementAreaJoinCourseTemplates(tw_CoreRequirementAreaJoinCourseTemplate entity)
		{
			// Same pattern for course template joins: the child's setter takes this area's key and
			// leaves any earlier area's collection.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = this;
		}
		
		private void detach_tw_CoreRequirementAreaJoinCourseTemplates(tw_CoreRequirementAreaJoinCourseTemplate entity)
		{
			// Clears the template join's back reference, which resets its CoreRequirementAreaID
			// unless the child started the removal itself.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = null;
		}
		
		private void attach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity)
		{
			// Points an added outside-course join at this area through its tw_CoreRequirementArea
			// property.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = this;
		}
		
		private void detach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity)
		{
			// Clears the outside-course join's back reference when it leaves the collection.
			this.SendPropertyChanging();
			entity.tw_CoreRequirementArea = null;
		}
	}
}
#pragma warning restore 1591

/*
 * LINQ to SQL entity classes for two tables, one object per row, with each column exposed as a
 * property over a private field. Every setter that changes a value raises PropertyChanging before
 * the write and PropertyChanged after it, which lets a change tracker snapshot the original row
 * and then mark it dirty. Parent references are held in EntityRef fields, and child collections in
 * EntitySet fields whose attach and detach callbacks set the child's back reference. Association
 * setters keep both sides in step, and the raw foreign-key ID setters refuse changes once the
 * matching reference has been loaded or assigned.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps a row of dbo.tw_CoreRequirementJoin. It ties one required core requirement to an
	/// optional program and an optional program group, with a capture type, a sort order and audit
	/// columns, and it owns a collection of requirement areas.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirementJoin")]
	public class tw_CoreRequirementJoin : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every changing
		/// notification, so no arguments object is allocated per change. Listeners cannot learn
		/// from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CoreRequirementJoinID;
		
		private System.Guid _CoreRequirementID;
		
		private string _CaptureType;
		
		private System.Nullable<System.Guid> _ProgramID;
		
		private System.Nullable<System.Guid> _ProgramGroupID;
		
		private int _Order;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		/// <summary>
		/// Child areas whose CoreRequirementJoinID equals this row's key; populated through the
		/// association declared on the tw_CoreRequirementAreas property.
		/// </summary>
		private EntitySet<tw_CoreRequirementArea> _tw_CoreRequirementAreas;
		
		/// <summary>
		/// Holds the parent entity once loaded or assigned; HasLoadedOrAssignedValue stays false
		/// until then, and the foreign-key setters check it.
		/// </summary>
		private EntityRef<tw_CoreRequirement> _tw_CoreRequirement;
		
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;
		
		public tw_CoreRequirementJoin()
		{
			// The two callbacks run when an area enters or leaves this set, so adding an area to
			// the collection also points that area back at this join.
			this._tw_CoreRequirementAreas = new EntitySet<tw_CoreRequirementArea>(new Action<tw_CoreRequirementArea>(this.attach_tw_CoreRequirementAreas), new Action<tw_CoreRequirementArea>(this.detach_tw_CoreRequirementAreas));
			// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
			// so the ID setters below may change keys freely until a parent is loaded or set.
			this._tw_CoreRequirement = default(EntityRef<tw_CoreRequirement>);
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CoreRequirementJoinID
		{
			get
			{
				return this._CoreRequirementJoinID;
			}
			set
			{
				// Assigning the value already held raises no events, so an unchanged property is
				// never reported as modified.
				if ((this._CoreRequirementJoinID != value))
				{
					// Changing must fire before the field is written so a tracker can still read
					// the old value.
					this.SendPropertyChanging();
					this._CoreRequirementJoinID = value;
					this.SendPropertyChanged("CoreRequirementJoinID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CoreRequirementID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CoreRequirementID
		{
			get
			{
				return this._CoreRequirementID;
			}
			set
			{
				if ((this._CoreRequirementID != value))
				{
					// Once the tw_CoreRequirement reference is loaded or assigned, the raw key
					// cannot be edited on its own, because it would disagree with the referenced
					// entity; this throws ForeignKeyReferenceAlreadyHasValueException. Change the
					// tw_CoreRequirement property instead, which rewrites this key itself.
					if (this._tw_CoreRequirement.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CoreRequirementID = value;
					this.SendPropertyChanged("CoreRequirementID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as required, and the column holds at most 50
		/// characters; neither limit is checked in this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CaptureType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string CaptureType
		{
			get
			{
				return this._CaptureType;
			}
			set
			{
				// String inequality compares by value, so assigning an equal string held in
				// another instance is a no-op, while null and an empty string count as different.
				if ((this._CaptureType != value))
				{
					this.SendPropertyChanging();
					this._CaptureType = value;
					this.SendPropertyChanged("CaptureType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ProgramID
		{
			get
			{
				return this._ProgramID;
			}
			set
			{
				// Nullable comparison treats two nulls as equal, and null versus any Guid as a
				// change.
				if ((this._ProgramID != value))
				{
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProgramID = value;
					this.SendPropertyChanged("ProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ProgramGroupID
		{
			get
			{
				return this._ProgramGroupID;
			}
			set
			{
				if ((this._ProgramGroupID != value))
				{
					if (this._tw_ProgramGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProgramGroupID = value;
					this.SendPropertyChanged("ProgramGroupID");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because ORDER is a reserved word in SQL.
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
		
		/// <summary>
		/// One-to-many association from this row's key to the areas' CoreRequirementJoinID. The
		/// setter does not swap the EntitySet instance; Assign replaces its contents with the given
		/// items.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirementJoin_tw_CoreRequirementArea", Storage="_tw_CoreRequirementAreas", ThisKey="CoreRequirementJoinID", OtherKey="CoreRequirementJoinID")]
		public EntitySet<tw_CoreRequirementArea> tw_CoreRequirementAreas
		{
			get
			{
				return this._tw_CoreRequirementAreas;
			}
			set
			{
				this._tw_CoreRequirementAreas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirement_tw_CoreRequirementJoin", Storage="_tw_CoreRequirement", ThisKey="CoreRequirementID", OtherKey="CoreRequirementID", IsForeignKey=true)]
		public tw_CoreRequirement tw_CoreRequirement
		{
			get
			{
				return this._tw_CoreRequirement.Entity;
			}
			set
			{
				tw_CoreRequirement previousValue = this._tw_CoreRequirement.Entity;
				// Runs on a real change or when the reference was never loaded or assigned, so
				// even a first assignment of null marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_CoreRequirement.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before leaving the old parent's collection, so
						// any set that removal triggers back on this property finds the same null
						// and the reference already assigned, and returns without repeating the
						// work.
						this._tw_CoreRequirement.Entity = null;
						previousValue.tw_CoreRequirementJoins.Remove(this);
					}
					this._tw_CoreRequirement.Entity = value;
					if ((value != null))
					{
						// After joining the new parent's collection the key is copied from it. The
						// field is written directly because the CoreRequirementID setter would now
						// throw, the reference being assigned.
						value.tw_CoreRequirementJoins.Add(this);
						this._CoreRequirementID = value.CoreRequirementID;
					}
					else
					{
						// With no parent the non-nullable key falls back to Guid.Empty, an
						// all-zero Guid rather than a database null.
						this._CoreRequirementID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CoreRequirement");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_CoreRequirementJoin", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program
		{
			get
			{
				return this._tw_Program.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Program.Entity = null;
						previousValue.tw_CoreRequirementJoins.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementJoins.Add(this);
						this._ProgramID = value.ProgramID;
					}
					else
					{
						// ProgramID is nullable, so clearing the program leaves the key null,
						// unlike CoreRequirementID.
						this._ProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as tw_Program, keyed on ProgramGroupID; a row may hold a program, a group,
		/// both or neither, since both keys accept null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_CoreRequirementJoin", Storage="_tw_ProgramGroup", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID", IsForeignKey=true)]
		public tw_ProgramGroup tw_ProgramGroup
		{
			get
			{
				return this._tw_ProgramGroup.Entity;
			}
			set
			{
				tw_ProgramGroup previousValue = this._tw_ProgramGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_ProgramGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ProgramGroup.Entity = null;
						previousValue.tw_CoreRequirementJoins.Remove(this);
					}
					this._tw_ProgramGroup.Entity = value;
					if ((value != null))
					{
						value.tw_CoreRequirementJoins.Add(this);
						this._ProgramGroupID = value.ProgramGroupID;
					}
					else
					{
						this._ProgramGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ProgramGroup");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Without subscribers no event is raised. It is virtual so a subclass can change how
		/// notifications go out.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call allocates new arguments carrying the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The join first announces a change, since its collection is altering, then sets the
		/// child's reference to this row, which ties the child to this join.
		/// </summary>
		private void attach_tw_CoreRequirementAreas(tw_CoreRequirementArea entity)
		{
			this.SendPropertyChanging();
			entity.tw_CoreRequirementJoin = this;
		}
		
		/// <summary>
		/// Setting the child's reference to null ends its link to this join; that child's own
		/// setter decides what becomes of its key.
		/// </summary>
		private void detach_tw_CoreRequirementAreas(tw_CoreRequirementArea entity)
		{
			this.SendPropertyChanging();
			entity.tw_CoreRequirementJoin = null;
		}
	}

	/// <summary>
	/// Maps a row of dbo.tw_MasterCourse: a title, an optional course number, an active flag and
	/// audit columns. It is the parent of both course templates and courses, each linked through
	/// MasterCourseID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MasterCourse")]
	public class tw_MasterCourse : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name arguments, as in tw_CoreRequirementJoin, so a listener cannot tell
		/// which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _MasterCourseID;
		
		private string _Title;
		
		private string _CourseNumber;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;
		
		private EntitySet<tw_Course> _tw_Courses;
		/// <summary>
		/// Each set gets its own attach and detach pair, so templates and courses are tied back to
		/// this course independently of each other.
		/// </summary>
		public tw_MasterCourse()
		{
			this._tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(this.attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(this.detach_tw_CourseTemplates));
			this._tw_Courses = new EntitySet<tw_Course>(new Action<tw_Course>(this.attach_tw_Courses), new Action<tw_Course>(this.detach_tw_Courses));
		}
		
		/// <summary>
		/// The primary key has no guard against change. Editing it on a tracked row sends the usual
		/// notifications like any other column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MasterCourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MasterCourseID
		{
			get
			{
				return this._MasterCourseID;
			}
			set
			{
				if ((this._MasterCourseID != value))
				{
					this.SendPropertyChanging();
					this._MasterCourseID = value;
					this.SendPropertyChanged("MasterCourseID");
				}
			}
		}
		
		/// <summary>
		/// Required, at most 100 characters; the setter checks neither null nor length.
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
		/// Unlike Title, this column allows null, so CourseNumber may be left unset.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseNumber", DbType="NVarChar(50)")]
		public string CourseNumber
		{
			get
			{
				return this._CourseNumber;
			}
			set
			{
				if ((this._CourseNumber != value))
				{
					this.SendPropertyChanging();
					this._CourseNumber = value;
					this.SendPropertyChanged("CourseNumber");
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
		/// Templates whose MasterCourseID matches this row's key; Assign replaces the set's
		/// contents rather than the set instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MasterCourse_tw_CourseTemplate", Storage="_tw_CourseTemplates", ThisKey="MasterCourseID", OtherKey="MasterCourseID")]
		public EntitySet<tw_CourseTemplate> tw_CourseTemplates
		{
			get
			{
				return this._tw_CourseTemplates;
			}
			set
			{
				this._tw_CourseTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Courses linked by the same key as the templates, kept in a separate set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MasterCourse_tw_Course", Storage="_tw_Courses", ThisKey="MasterCourseID", OtherKey="MasterCourseID")]
		public EntitySet<tw_Course> tw_Courses
		{
			get
			{
				return this._tw_Courses;
			}
			set
			{
				this._tw_Courses.Assign(value);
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

		/// <summary>
		/// Raises changing on this course, then points the template at it.
		/// </summary>
		private void attach_tw_CourseTemplates(tw_CourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_MasterCourse = this;
		}
		
		/// <summary>
		/// Clears the template's reference to this course when it leaves the set.
		/// </summary>
		private void detach_tw_CourseTemplates(tw_CourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_MasterCourse = null;
		}
		
		/// <summary>
		/// Same as for templates, applied to courses.
		/// </summary>
		private void attach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_MasterCourse = this;
		}
		
		private void detach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_MasterCourse = null;
		}
	}
}

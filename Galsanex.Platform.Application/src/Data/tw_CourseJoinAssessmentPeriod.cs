/*
 * Maps one row of dbo.tw_CourseJoinAssessmentPeriod for LINQ to SQL, linking a course to an
 * assessment period through two foreign keys and carrying per-link flags and weighting overrides.
 * Each column setter raises PropertyChanging before a real change and PropertyChanged after it,
 * which is how a DataContext tracking the object learns that the row must be saved. The two
 * reference properties keep both sides of each link in step: they move this object between the
 * parents' collections and copy the parent's key into the foreign-key field. The two child sets
 * call back into this object's attach and detach methods, which point each child's reference at
 * this object or away from it.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CourseJoinAssessmentPeriod")]
	public partial class tw_CourseJoinAssessmentPeriod : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every changing notification of every instance. Its empty property name means
		/// listeners learn only that something on the object is about to change, not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CourseJoinAssessmentPeriodID;
		
		private System.Guid _AssessmentPeriodID;
		
		private System.Guid _CourseID;
		
		private bool _ReleaseToParents;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _HideNarrative;
		
		private System.Nullable<int> _WeightPercentageOverride;
		
		private System.Nullable<bool> _ExcludeFromWeightingOverride;
		
		/// <summary>
		/// Child rows whose CourseJoinAssessmentPeriodID matches this row's key. The set is created
		/// in the constructor with callbacks that keep each child's back-reference in step.
		/// </summary>
		private EntitySet<tw_GradebookEntry> _tw_GradebookEntries;
		
		private EntitySet<tw_GradebookStudentProgress> _tw_GradebookStudentProgresses;
		
		/// <summary>
		/// Holds the loaded or assigned parent. While it has a value, setting AssessmentPeriodID
		/// directly throws, so the key and the reference cannot disagree.
		/// </summary>
		private EntityRef<tw_AssessmentPeriod> _tw_AssessmentPeriod;
		
		private EntityRef<tw_Course> _tw_Course;
		
		/// <summary>
		/// Partial hooks. Each Changing hook runs with the new value before any event fires, and
		/// each Changed hook runs after the field is stored. A hook with no implementing part is
		/// dropped together with its calls, as the language defines for partial methods.
		/// </summary>
		partial void OnCreated();
		partial void OnCourseJoinAssessmentPeriodIDChanging(System.Guid value);
		partial void OnCourseJoinAssessmentPeriodIDChanged();
		partial void OnAssessmentPeriodIDChanging(System.Guid value);
		partial void OnAssessmentPeriodIDChanged();
		partial void OnCourseIDChanging(System.Guid value);
		partial void OnCourseIDChanged();
		partial void OnReleaseToParentsChanging(bool value);
		partial void OnReleaseToParentsChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnHideNarrativeChanging(bool value);
		partial void OnHideNarrativeChanged();
		partial void OnWeightPercentageOverrideChanging(System.Nullable<int> value);
		partial void OnWeightPercentageOverrideChanged();
		partial void OnExcludeFromWeightingOverrideChanging(System.Nullable<bool> value);
		partial void OnExcludeFromWeightingOverrideChanged();
		
		/// <summary>
		/// Creates the child sets with their attach and detach callbacks and leaves both parent
		/// references empty, so HasLoadedOrAssignedValue starts false. OnCreated runs last, so a
		/// hook sees the sets ready.
		/// </summary>
		public tw_CourseJoinAssessmentPeriod()
		{
			this._tw_GradebookEntries = new EntitySet<tw_GradebookEntry>(new Action<tw_GradebookEntry>(this.attach_tw_GradebookEntries), new Action<tw_GradebookEntry>(this.detach_tw_GradebookEntries));
			this._tw_GradebookStudentProgresses = new EntitySet<tw_GradebookStudentProgress>(new Action<tw_GradebookStudentProgress>(this.attach_tw_GradebookStudentProgresses), new Action<tw_GradebookStudentProgress>(this.detach_tw_GradebookStudentProgresses));
			this._tw_AssessmentPeriod = default(EntityRef<tw_AssessmentPeriod>);
			this._tw_Course = default(EntityRef<tw_Course>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key. Like every column setter here, assigning the current value does nothing. A
		/// Changing hook that throws leaves the field unchanged, and no event is sent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseJoinAssessmentPeriodID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CourseJoinAssessmentPeriodID
		{
			get
			{
				return this._CourseJoinAssessmentPeriodID;
			}
			set
			{
				if ((this._CourseJoinAssessmentPeriodID != value))
				{
					this.OnCourseJoinAssessmentPeriodIDChanging(value);
					this.SendPropertyChanging();
					this._CourseJoinAssessmentPeriodID = value;
					this.SendPropertyChanged("CourseJoinAssessmentPeriodID");
					this.OnCourseJoinAssessmentPeriodIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentPeriodID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AssessmentPeriodID
		{
			get
			{
				return this._AssessmentPeriodID;
			}
			set
			{
				if ((this._AssessmentPeriodID != value))
				{
					// Once the parent reference has been loaded or assigned, the key can only
					// change through tw_AssessmentPeriod. Changing it here would leave the key
					// naming a different row from the loaded parent.
					if (this._tw_AssessmentPeriod.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentPeriodIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentPeriodID = value;
					this.SendPropertyChanged("AssessmentPeriodID");
					this.OnAssessmentPeriodIDChanged();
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
					// Same guard as AssessmentPeriodID: with a course loaded or assigned, set
					// tw_Course instead.
					if (this._tw_Course.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCourseIDChanging(value);
					this.SendPropertyChanging();
					this._CourseID = value;
					this.SendPropertyChanged("CourseID");
					this.OnCourseIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleaseToParents", DbType="Bit NOT NULL")]
		public bool ReleaseToParents
		{
			get
			{
				return this._ReleaseToParents;
			}
			set
			{
				if ((this._ReleaseToParents != value))
				{
					this.OnReleaseToParentsChanging(value);
					this.SendPropertyChanging();
					this._ReleaseToParents = value;
					this.SendPropertyChanged("ReleaseToParents");
					this.OnReleaseToParentsChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideNarrative", DbType="Bit NOT NULL")]
		public bool HideNarrative
		{
			get
			{
				return this._HideNarrative;
			}
			set
			{
				if ((this._HideNarrative != value))
				{
					this.OnHideNarrativeChanging(value);
					this.SendPropertyChanging();
					this._HideNarrative = value;
					this.SendPropertyChanged("HideNarrative");
					this.OnHideNarrativeChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable, so null maps to SQL NULL and is kept distinct from 0. The setter treats null
		/// and 0 as different values, so moving between them raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WeightPercentageOverride", DbType="Int")]
		public System.Nullable<int> WeightPercentageOverride
		{
			get
			{
				return this._WeightPercentageOverride;
			}
			set
			{
				if ((this._WeightPercentageOverride != value))
				{
					this.OnWeightPercentageOverrideChanging(value);
					this.SendPropertyChanging();
					this._WeightPercentageOverride = value;
					this.SendPropertyChanged("WeightPercentageOverride");
					this.OnWeightPercentageOverrideChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExcludeFromWeightingOverride", DbType="Bit")]
		public System.Nullable<bool> ExcludeFromWeightingOverride
		{
			get
			{
				return this._ExcludeFromWeightingOverride;
			}
			set
			{
				if ((this._ExcludeFromWeightingOverride != value))
				{
					this.OnExcludeFromWeightingOverrideChanging(value);
					this.SendPropertyChanging();
					this._ExcludeFromWeightingOverride = value;
					this.SendPropertyChanged("ExcludeFromWeightingOverride");
					this.OnExcludeFromWeightingOverrideChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter keeps the same EntitySet and copies the given items into it through Assign,
		/// so the callbacks wired in the constructor stay attached.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseJoinAssessmentPeriod_tw_GradebookEntry", Storage="_tw_GradebookEntries", ThisKey="CourseJoinAssessmentPeriodID", OtherKey="CourseJoinAssessmentPeriodID")]
		public EntitySet<tw_GradebookEntry> tw_GradebookEntries
		{
			get
			{
				return this._tw_GradebookEntries;
			}
			set
			{
				this._tw_GradebookEntries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseJoinAssessmentPeriod_tw_GradebookStudentProgress", Storage="_tw_GradebookStudentProgresses", ThisKey="CourseJoinAssessmentPeriodID", OtherKey="CourseJoinAssessmentPeriodID")]
		public EntitySet<tw_GradebookStudentProgress> tw_GradebookStudentProgresses
		{
			get
			{
				return this._tw_GradebookStudentProgresses;
			}
			set
			{
				this._tw_GradebookStudentProgresses.Assign(value);
			}
		}
		
		/// <summary>
		/// Reference to the parent period, matched on AssessmentPeriodID. The setter runs when the
		/// value differs or when the reference has never been loaded or assigned. For example, on a
		/// new object, assigning null still runs once, marks the reference as assigned and resets
		/// the key field to the default Guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentPeriod_tw_CourseJoinAssessmentPeriod", Storage="_tw_AssessmentPeriod", ThisKey="AssessmentPeriodID", OtherKey="AssessmentPeriodID", IsForeignKey=true)]
		public tw_AssessmentPeriod tw_AssessmentPeriod
		{
			get
			{
				return this._tw_AssessmentPeriod.Entity;
			}
			set
			{
				tw_AssessmentPeriod previousValue = this._tw_AssessmentPeriod.Entity;
				if (((previousValue != value) 
							|| (this._tw_AssessmentPeriod.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old parent's
						// collection, and the new value is stored before it is added to the new
						// one. If either collection call sets this property back, the setter sees
						// no change and returns instead of recursing.
						this._tw_AssessmentPeriod.Entity = null;
						previousValue.tw_CourseJoinAssessmentPeriods.Remove(this);
					}
					this._tw_AssessmentPeriod.Entity = value;
					if ((value != null))
					{
						value.tw_CourseJoinAssessmentPeriods.Add(this);
						// The key field is written directly because the AssessmentPeriodID setter
						// would now throw. Only tw_AssessmentPeriod is announced, not
						// AssessmentPeriodID.
						this._AssessmentPeriodID = value.AssessmentPeriodID;
					}
					else
					{
						this._AssessmentPeriodID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_AssessmentPeriod");
				}
			}
		}
		
		/// <summary>
		/// Same scheme as tw_AssessmentPeriod, applied to the course on CourseID. Both parents list
		/// this row in a collection named tw_CourseJoinAssessmentPeriods.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CourseJoinAssessmentPeriod", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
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
						this._tw_Course.Entity = null;
						previousValue.tw_CourseJoinAssessmentPeriods.Remove(this);
					}
					this._tw_Course.Entity = value;
					if ((value != null))
					{
						value.tw_CourseJoinAssessmentPeriods.Add(this);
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
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-named args. Every setter here calls it
		/// before storing, so a tracker can record the old state first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh args carrying the property name on each call, and does nothing when no
		/// handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a gradebook entry is added to tw_GradebookEntries. It announces a change on
		/// this object, then points the entry's reference at this object.
		/// </summary>
		private void attach_tw_GradebookEntries(tw_GradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseJoinAssessmentPeriod = this;
		}
		
		/// <summary>
		/// Runs when an entry is removed from the set. Setting the entry's reference to null
		/// detaches it from this object.
		/// </summary>
		private void detach_tw_GradebookEntries(tw_GradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseJoinAssessmentPeriod = null;
		}
		
		/// <summary>
		/// Same pair of callbacks, for tw_GradebookStudentProgresses.
		/// </summary>
		private void attach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseJoinAssessmentPeriod = this;
		}
		
		private void detach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseJoinAssessmentPeriod = null;
		}
	}
}

/*
 * Maps rows of dbo.tw_Term to tracked objects, each with five child collections and one optional
 * parent, the super term named by SuperTermID. Column setters share one guarded pattern: nothing
 * happens when the value is unchanged; otherwise a Changing hook runs, then PropertyChanging, the
 * field write, PropertyChanged with the name, and a Changed hook. The parent link can be changed
 * in two ways that depend on each other. The raw SuperTermID key may be set only while the
 * tw_SuperTerm reference is neither loaded nor assigned. Once it is, moving the term means
 * assigning tw_SuperTerm, which also updates the key and both parents' tw_Terms sets.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Term")]
	public partial class tw_Term : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// The same empty-name arguments are reused for every PropertyChanging event, so listeners
		/// learn only that the term is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TermID;
		
		/// <summary>
		/// This is the foreign key behind tw_SuperTerm; null means the term has no super term.
		/// </summary>
		private System.Nullable<System.Guid> _SuperTermID;
		
		private string _Title;
		
		private string _Description;
		
		private string _Code;
		
		/// <summary>
		/// Begin and end dates are held as text of up to 50 characters and may be null. Nothing
		/// here parses or orders them.
		/// </summary>
		private string _BeginDate;
		
		private string _EndDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _TranscriptAbbreviation;
		
		/// <summary>
		/// Holds child rows whose key matches this term. The set is created once in the constructor
		/// and refilled in place.
		/// </summary>
		private EntitySet<tw_TermJoinProgram> _tw_TermJoinPrograms;
		
		private EntitySet<tw_Admission> _tw_Admissions;
		
		private EntitySet<tw_Course> _tw_Courses;
		
		private EntitySet<tw_Lead> _tw_Leads;
		
		private EntitySet<tw_AssessmentPeriod> _tw_AssessmentPeriods;
		
		/// <summary>
		/// This is the lazily loaded reference to the parent super term. Its
		/// HasLoadedOrAssignedValue flag decides whether SuperTermID may still be set directly.
		/// </summary>
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;

		#region Extensibility Method Definitions
		/// <summary>
		/// When implemented, LINQ to SQL calls OnLoaded after a term is read from the database. It
		/// calls OnValidate with the pending insert, update or delete before submitting.
		/// </summary>
		partial void OnLoaded();
		partial void OnValidate(ChangeAction action);
		partial void OnCreated();
		partial void OnTermIDChanging(System.Guid value);
		partial void OnTermIDChanged();
		partial void OnSuperTermIDChanging(System.Nullable<System.Guid> value);
		partial void OnSuperTermIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnCodeChanging(string value);
		partial void OnCodeChanged();
		partial void OnBeginDateChanging(string value);
		partial void OnBeginDateChanged();
		partial void OnEndDateChanging(string value);
		partial void OnEndDateChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnTranscriptAbbreviationChanging(string value);
		partial void OnTranscriptAbbreviationChanged();
		#endregion
		
		/// <summary>
		/// The child sets get this term's attach and detach callbacks, the parent reference starts
		/// empty, and OnCreated runs last.
		/// </summary>
		public tw_Term()
		{
			this._tw_TermJoinPrograms = new EntitySet<tw_TermJoinProgram>(new Action<tw_TermJoinProgram>(this.attach_tw_TermJoinPrograms), new Action<tw_TermJoinProgram>(this.detach_tw_TermJoinPrograms));
			this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
			this._tw_Courses = new EntitySet<tw_Course>(new Action<tw_Course>(this.attach_tw_Courses), new Action<tw_Course>(this.detach_tw_Courses));
			this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
			this._tw_AssessmentPeriods = new EntitySet<tw_AssessmentPeriod>(new Action<tw_AssessmentPeriod>(this.attach_tw_AssessmentPeriods), new Action<tw_AssessmentPeriod>(this.detach_tw_AssessmentPeriods));
			// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
			// so a newly built term still accepts a direct SuperTermID assignment.
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TermID
		{
			get
			{
				return this._TermID;
			}
			set
			{
				// Setting TermID to the Guid it already holds returns without raising any events.
				if ((this._TermID != value))
				{
					this.OnTermIDChanging(value);
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
					this.OnTermIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuperTermID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SuperTermID
		{
			get
			{
				return this._SuperTermID;
			}
			set
			{
				if ((this._SuperTermID != value))
				{
					// Once the parent reference is loaded or assigned, a direct key write would
					// leave the key naming a different super term than tw_SuperTerm, so the setter
					// throws instead. For example, after tw_SuperTerm has been read and loaded,
					// setting SuperTermID to another Guid raises
					// ForeignKeyReferenceAlreadyHasValueException; assign tw_SuperTerm to move the
					// term.
					if (this._tw_SuperTerm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSuperTermIDChanging(value);
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
					this.OnSuperTermIDChanged();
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		/// <summary>
		/// The column requires a value of up to 1000 characters; the setter adds no length or null
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Code", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				if ((this._Code != value))
				{
					this.OnCodeChanging(value);
					this.SendPropertyChanging();
					this._Code = value;
					this.SendPropertyChanged("Code");
					this.OnCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="VarChar(50)")]
		public string BeginDate
		{
			get
			{
				return this._BeginDate;
			}
			set
			{
				if ((this._BeginDate != value))
				{
					this.OnBeginDateChanging(value);
					this.SendPropertyChanging();
					this._BeginDate = value;
					this.SendPropertyChanged("BeginDate");
					this.OnBeginDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDate", DbType="VarChar(50)")]
		public string EndDate
		{
			get
			{
				return this._EndDate;
			}
			set
			{
				if ((this._EndDate != value))
				{
					this.OnEndDateChanging(value);
					this.SendPropertyChanging();
					this._EndDate = value;
					this.SendPropertyChanged("EndDate");
					this.OnEndDateChanged();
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
		
		/// <summary>
		/// The column requires a value of up to 50 characters; the setter itself does no checking.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TranscriptAbbreviation", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string TranscriptAbbreviation
		{
			get
			{
				return this._TranscriptAbbreviation;
			}
			set
			{
				if ((this._TranscriptAbbreviation != value))
				{
					this.OnTranscriptAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._TranscriptAbbreviation = value;
					this.SendPropertyChanged("TranscriptAbbreviation");
					this.OnTranscriptAbbreviationChanged();
				}
			}
		}
		
		/// <summary>
		/// This association is matched on TermID at both ends. Assign refills the existing set,
		/// firing the callbacks below for each row added or removed.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_TermJoinProgram", Storage="_tw_TermJoinPrograms", ThisKey="TermID", OtherKey="TermID")]
		public EntitySet<tw_TermJoinProgram> tw_TermJoinPrograms
		{
			get
			{
				return this._tw_TermJoinPrograms;
			}
			set
			{
				this._tw_TermJoinPrograms.Assign(value);
			}
		}
		
		/// <summary>
		/// Admissions reference this term through their AdmittedTermID column, not TermID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Admission", Storage="_tw_Admissions", ThisKey="TermID", OtherKey="AdmittedTermID")]
		public EntitySet<tw_Admission> tw_Admissions
		{
			get
			{
				return this._tw_Admissions;
			}
			set
			{
				this._tw_Admissions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Course", Storage="_tw_Courses", ThisKey="TermID", OtherKey="TermID")]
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
		
		/// <summary>
		/// Leads reference this term through their StartingTermID column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Lead", Storage="_tw_Leads", ThisKey="TermID", OtherKey="StartingTermID")]
		public EntitySet<tw_Lead> tw_Leads
		{
			get
			{
				return this._tw_Leads;
			}
			set
			{
				this._tw_Leads.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_AssessmentPeriod", Storage="_tw_AssessmentPeriods", ThisKey="TermID", OtherKey="TermID")]
		public EntitySet<tw_AssessmentPeriod> tw_AssessmentPeriods
		{
			get
			{
				return this._tw_AssessmentPeriods;
			}
			set
			{
				this._tw_AssessmentPeriods.Assign(value);
			}
		}
		
		/// <summary>
		/// This is the foreign-key side of the super term relation. Setting the reference rewrites
		/// the key stored on this term and moves the term between the parents' tw_Terms sets.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_Term", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
		public tw_SuperTerm tw_SuperTerm
		{
			get
			{
				return this._tw_SuperTerm.Entity;
			}
			set
			{
				tw_SuperTerm previousValue = this._tw_SuperTerm.Entity;
				// The setter proceeds when the parent changes, or when the reference has never
				// been loaded or assigned. So assigning null to a fresh term still records null as
				// an assigned value, and from then on direct SuperTermID writes throw.
				if (((previousValue != value) 
							|| (this._tw_SuperTerm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the term is removed from the old
						// parent's set. If that removal calls back into this setter with null, the
						// guard sees no change and returns.
						this._tw_SuperTerm.Entity = null;
						previousValue.tw_Terms.Remove(this);
					}
					// For example, moving a term from super term A to B takes it out of
					// A.tw_Terms, adds it to B.tw_Terms, and sets its SuperTermID to B's key.
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						value.tw_Terms.Add(this);
						// The key field is written directly, bypassing the SuperTermID setter,
						// which would throw now that the reference holds an assigned value.
						this._SuperTermID = value.SuperTermID;
					}
					else
					{
						// With no parent, the key becomes null.
						this._SuperTermID = default(Nullable<System.Guid>);
					}
					// Only the reference's name is announced; no PropertyChanged event is raised
					// for SuperTermID even though its field changed.
					this.SendPropertyChanged("tw_SuperTerm");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// It does nothing when no handler is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh arguments carrying the property name given by the caller.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The set runs this when a row is added. The term raises PropertyChanging, then sets the
		/// child's tw_Term to itself so the child's side of the link matches.
		/// </summary>
		private void attach_tw_TermJoinPrograms(tw_TermJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = this;
		}
		
		/// <summary>
		/// The set runs this when a row is removed, clearing that child's tw_Term.
		/// </summary>
		private void detach_tw_TermJoinPrograms(tw_TermJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = null;
		}
		
		private void attach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = this;
		}
		
		private void detach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = null;
		}
		
		private void attach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = this;
		}
		
		private void detach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = null;
		}
		
		private void attach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = this;
		}
		
		private void detach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = null;
		}
		
		private void attach_tw_AssessmentPeriods(tw_AssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = this;
		}
		
		private void detach_tw_AssessmentPeriods(tw_AssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Term = null;
		}
	}
}

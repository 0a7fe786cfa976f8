/*
 * Maps one row of the dbo.tw_CourseTemplate table to an object through System.Data.Linq mapping
 * attributes and reports every change through INotifyPropertyChanging and INotifyPropertyChanged.
 * Each scalar setter does nothing when the value is equal. Otherwise it runs the same steps in
 * order: the partial Changing hook, the PropertyChanging event, the field write, the
 * PropertyChanged event and the partial Changed hook. Five foreign-key IDs are paired with
 * EntityRef references that keep the key and the parent's tw_CourseTemplates collection in step.
 * Four EntitySet collections hold child rows and use attach/detach callbacks to point each child
 * back at this template.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CourseTemplate")]
	public partial class tw_CourseTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// event, so raising it allocates nothing, but a listener cannot tell from the args which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary-key value, matched by the ThisKey of all four child associations below.
		/// </summary>
		private System.Guid _CourseTemplateID;
		
		/// <summary>
		/// Key of the row held by _tw_ProgramGroup; the tw_ProgramGroup setter writes this field
		/// directly, so it can change without the ProgramGroupID hooks or events running.
		/// </summary>
		private System.Nullable<System.Guid> _ProgramGroupID;
		
		private string _Title;
		
		private string _Description;
		
		private System.Nullable<System.Guid> _DepartmentID;
		
		private string _DefaultCourseNumber;
		
		/// <summary>
		/// Stored as Decimal(9,4), so at most five digits before the point and four after, for
		/// example 12345.6789.
		/// </summary>
		private decimal _Credits;
		
		private bool _AutoRegister;
		
		private bool _OnTranscript;
		
		private bool _InGPA;
		
		private bool _IsHonors;
		
		private bool _OnReport;
		
		/// <summary>
		/// Null means no value is recorded; the column is Decimal(9,2), so two places after the
		/// point.
		/// </summary>
		private System.Nullable<decimal> _HoursOfInstruction;
		
		private bool _HideGradebook;
		
		private bool _Active;
		
		/// <summary>
		/// Not nullable, so an unset value is DateTime.MinValue, which is earlier than the SQL
		/// datetime type can store; it must be assigned before a row is inserted.
		/// </summary>
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _InCollegeAdmissionGPA;
		
		private System.Nullable<System.Guid> _MasterCourseID;
		
		private string _AssessmentEntryType;
		
		private System.Nullable<System.Guid> _AssessmentGroupID;
		
		private bool _IsWeighted;
		
		private bool _IsCollegePrep;
		
		private System.Nullable<System.Guid> _CourseProgramOfStudyID;
		
		/// <summary>
		/// The four EntitySet fields are created once in the constructor and never replaced; the
		/// public setters only copy items into them.
		/// </summary>
		private EntitySet<tw_CurriculaJoinCourseTemplate> _tw_CurriculaJoinCourseTemplates;
		
		private EntitySet<tw_CourseTemplateJoinTeacher> _tw_CourseTemplateJoinTeachers;
		
		private EntitySet<tw_CoreRequirementAreaJoinCourseTemplate> _tw_CoreRequirementAreaJoinCourseTemplates;
		
		private EntitySet<tw_Course> _tw_Courses;
		
		/// <summary>
		/// EntityRef is a struct, so the default value holds no entity and reports
		/// HasLoadedOrAssignedValue as false until a load or an assignment happens.
		/// </summary>
		private EntityRef<tw_Department> _tw_Department;
		
		private EntityRef<tw_MasterCourse> _tw_MasterCourse;
		
		private EntityRef<tw_CourseProgramOfStudy> _tw_CourseProgramOfStudy;

		private EntityRef<tw_AssessmentGroup> _tw_AssessmentGroup;
		
		private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;
		
		/// <summary>
		/// Partial hooks: if no other part of this partial class implements one, the language
		/// removes its calls, so by default they cost nothing. An implementation can validate in a
		/// Changing hook, and throwing there stops the change before any event or field write.
		/// </summary>
		partial void OnCreated();
		partial void OnCourseTemplateIDChanging(System.Guid value);
		partial void OnCourseTemplateIDChanged();
		partial void OnProgramGroupIDChanging(System.Nullable<System.Guid> value);
		partial void OnProgramGroupIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnDepartmentIDChanging(System.Nullable<System.Guid> value);
		partial void OnDepartmentIDChanged();
		partial void OnDefaultCourseNumberChanging(string value);
		partial void OnDefaultCourseNumberChanged();
		partial void OnCreditsChanging(decimal value);
		partial void OnCreditsChanged();
		partial void OnAutoRegisterChanging(bool value);
		partial void OnAutoRegisterChanged();
		partial void OnOnTranscriptChanging(bool value);
		partial void OnOnTranscriptChanged();
		partial void OnInGPAChanging(bool value);
		partial void OnInGPAChanged();
		partial void OnIsHonorsChanging(bool value);
		partial void OnIsHonorsChanged();
		partial void OnOnReportChanging(bool value);
		partial void OnOnReportChanged();
		partial void OnHoursOfInstructionChanging(System.Nullable<decimal> value);
		partial void OnHoursOfInstructionChanged();
		partial void OnHideGradebookChanging(bool value);
		partial void OnHideGradebookChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnInCollegeAdmissionGPAChanging(bool value);
		partial void OnInCollegeAdmissionGPAChanged();
		partial void OnMasterCourseIDChanging(System.Nullable<System.Guid> value);
		partial void OnMasterCourseIDChanged();
		partial void OnAssessmentEntryTypeChanging(string value);
		partial void OnAssessmentEntryTypeChanged();
		partial void OnAssessmentGroupIDChanging(System.Nullable<System.Guid> value);
		partial void OnAssessmentGroupIDChanged();
		partial void OnIsWeightedChanging(bool value);
		partial void OnIsWeightedChanged();
		partial void OnIsCollegePrepChanging(bool value);
		partial void OnIsCollegePrepChanged();
		partial void OnCourseProgramOfStudyIDChanging(System.Nullable<System.Guid> value);
		partial void OnCourseProgramOfStudyIDChanged();
		
		/// <summary>
		/// Builds an empty entity that does not yet belong to any context; scalar fields keep their
		/// CLR defaults (Guid.Empty, false, 0, null).
		/// </summary>
		public tw_CourseTemplate()
		{
			// Each set is given callbacks that run when a child is added or removed, so adding to
			// the collection also sets the child's back-reference and removing clears it.
			this._tw_CurriculaJoinCourseTemplates = new EntitySet<tw_CurriculaJoinCourseTemplate>(new Action<tw_CurriculaJoinCourseTemplate>(this.attach_tw_CurriculaJoinCourseTemplates), new Action<tw_CurriculaJoinCourseTemplate>(this.detach_tw_CurriculaJoinCourseTemplates));
			this._tw_CourseTemplateJoinTeachers = new EntitySet<tw_CourseTemplateJoinTeacher>(new Action<tw_CourseTemplateJoinTeacher>(this.attach_tw_CourseTemplateJoinTeachers), new Action<tw_CourseTemplateJoinTeacher>(this.detach_tw_CourseTemplateJoinTeachers));
			this._tw_CoreRequirementAreaJoinCourseTemplates = new EntitySet<tw_CoreRequirementAreaJoinCourseTemplate>(new Action<tw_CoreRequirementAreaJoinCourseTemplate>(this.attach_tw_CoreRequirementAreaJoinCourseTemplates), new Action<tw_CoreRequirementAreaJoinCourseTemplate>(this.detach_tw_CoreRequirementAreaJoinCourseTemplates));
			this._tw_Courses = new EntitySet<tw_Course>(new Action<tw_Course>(this.attach_tw_Courses), new Action<tw_Course>(this.detach_tw_Courses));
			// Resetting each reference to its default leaves it unloaded, so the foreign-key ID
			// setters accept new values until a parent is loaded or assigned.
			this._tw_Department = default(EntityRef<tw_Department>);
			this._tw_MasterCourse = default(EntityRef<tw_MasterCourse>);
			this._tw_CourseProgramOfStudy = default(EntityRef<tw_CourseProgramOfStudy>);
			this._tw_AssessmentGroup = default(EntityRef<tw_AssessmentGroup>);
			this._tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
			// Called last so an OnCreated implementation sees collections and references already
			// set up.
			OnCreated();
		}
		
		/// <summary>
		/// Primary key; unlike the foreign-key IDs, its setter has no guard tied to a reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CourseTemplateID
		{
			get
			{
				return this._CourseTemplateID;
			}
			set
			{
				// Guid equality compares values, so assigning the same identifier raises no events
				// and runs no hooks.
				if ((this._CourseTemplateID != value))
				{
					this.OnCourseTemplateIDChanging(value);
					// Raised before the field is written so a listener such as a change tracker
					// can record the entity's state before the new value is stored.
					this.SendPropertyChanging();
					this._CourseTemplateID = value;
					this.SendPropertyChanged("CourseTemplateID");
					this.OnCourseTemplateIDChanged();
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
				// Lifted comparison on Nullable<Guid>: null against null counts as equal, and null
				// against any Guid counts as a change.
				if ((this._ProgramGroupID != value))
				{
					// Once the parent reference has been loaded or set, changing the raw key would
					// make it disagree with that reference, so the setter throws; to switch
					// parents, set tw_ProgramGroup instead, which updates this key itself.
					if (this._tw_ProgramGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramGroupIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramGroupID = value;
					this.SendPropertyChanged("ProgramGroupID");
					this.OnProgramGroupIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NVarChar(100) NOT NULL with CanBeNull=false; the setter itself checks neither null nor
		/// length, so values over 100 characters or null reach the database as they are.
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
				// String inequality compares contents, so writing an equal string from another
				// source raises no events.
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
		/// NVarChar(MAX) NOT NULL, so there is no length limit, but null is still not allowed by
		/// the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DepartmentID
		{
			get
			{
				return this._DepartmentID;
			}
			set
			{
				if ((this._DepartmentID != value))
				{
					if (this._tw_Department.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDepartmentIDChanging(value);
					this.SendPropertyChanging();
					this._DepartmentID = value;
					this.SendPropertyChanged("DepartmentID");
					this.OnDepartmentIDChanged();
				}
			}
		}
		
		/// <summary>
		/// VarChar(50) is a non-Unicode column, unlike Title and Description, so characters outside
		/// the column's code page may not be stored as entered.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultCourseNumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DefaultCourseNumber
		{
			get
			{
				return this._DefaultCourseNumber;
			}
			set
			{
				if ((this._DefaultCourseNumber != value))
				{
					this.OnDefaultCourseNumberChanging(value);
					this.SendPropertyChanging();
					this._DefaultCourseNumber = value;
					this.SendPropertyChanged("DefaultCourseNumber");
					this.OnDefaultCourseNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Credits", DbType="Decimal(9,4) NOT NULL")]
		public decimal Credits
		{
			get
			{
				return this._Credits;
			}
			set
			{
				// Decimal equality ignores scale: changing 3.0m to 3.00m counts as equal and
				// raises nothing, while 3.0m to 3.5m raises both events.
				if ((this._Credits != value))
				{
					this.OnCreditsChanging(value);
					this.SendPropertyChanging();
					this._Credits = value;
					this.SendPropertyChanged("Credits");
					this.OnCreditsChanged();
				}
			}
		}
		
		/// <summary>
		/// Each Bit NOT NULL column maps to a plain bool, so a new entity starts with false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoRegister", DbType="Bit NOT NULL")]
		public bool AutoRegister
		{
			get
			{
				return this._AutoRegister;
			}
			set
			{
				if ((this._AutoRegister != value))
				{
					this.OnAutoRegisterChanging(value);
					this.SendPropertyChanging();
					this._AutoRegister = value;
					this.SendPropertyChanged("AutoRegister");
					this.OnAutoRegisterChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnTranscript", DbType="Bit NOT NULL")]
		public bool OnTranscript
		{
			get
			{
				return this._OnTranscript;
			}
			set
			{
				if ((this._OnTranscript != value))
				{
					this.OnOnTranscriptChanging(value);
					this.SendPropertyChanging();
					this._OnTranscript = value;
					this.SendPropertyChanged("OnTranscript");
					this.OnOnTranscriptChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InGPA", DbType="Bit NOT NULL")]
		public bool InGPA
		{
			get
			{
				return this._InGPA;
			}
			set
			{
				if ((this._InGPA != value))
				{
					this.OnInGPAChanging(value);
					this.SendPropertyChanging();
					this._InGPA = value;
					this.SendPropertyChanged("InGPA");
					this.OnInGPAChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsHonors", DbType="Bit NOT NULL")]
		public bool IsHonors
		{
			get
			{
				return this._IsHonors;
			}
			set
			{
				if ((this._IsHonors != value))
				{
					this.OnIsHonorsChanging(value);
					this.SendPropertyChanging();
					this._IsHonors = value;
					this.SendPropertyChanged("IsHonors");
					this.OnIsHonorsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnReport", DbType="Bit NOT NULL")]
		public bool OnReport
		{
			get
			{
				return this._OnReport;
			}
			set
			{
				if ((this._OnReport != value))
				{
					this.OnOnReportChanging(value);
					this.SendPropertyChanging();
					this._OnReport = value;
					this.SendPropertyChanged("OnReport");
					this.OnOnReportChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursOfInstruction", DbType="Decimal(9,2)")]
		public System.Nullable<decimal> HoursOfInstruction
		{
			get
			{
				return this._HoursOfInstruction;
			}
			set
			{
				// Lifted decimal comparison: going from null to 0 is a change and raises events,
				// but 2.50m to 2.5m is not.
				if ((this._HoursOfInstruction != value))
				{
					this.OnHoursOfInstructionChanging(value);
					this.SendPropertyChanging();
					this._HoursOfInstruction = value;
					this.SendPropertyChanged("HoursOfInstruction");
					this.OnHoursOfInstructionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideGradebook", DbType="Bit NOT NULL")]
		public bool HideGradebook
		{
			get
			{
				return this._HideGradebook;
			}
			set
			{
				if ((this._HideGradebook != value))
				{
					this.OnHideGradebookChanging(value);
					this.SendPropertyChanging();
					this._HideGradebook = value;
					this.SendPropertyChanged("HideGradebook");
					this.OnHideGradebookChanged();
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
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
				// DateTime equality compares ticks only, so a value that differs just in Kind
				// (local versus UTC with the same ticks) does not count as a change.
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
		
		/// <summary>
		/// Only a column, with no association, so any Guid or null is accepted with no reference
		/// guard.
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
				}
			}
		}
		
		/// <summary>
		/// Same rules as Created: not nullable, and it must hold a value the SQL datetime type can
		/// store before saving.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InCollegeAdmissionGPA", DbType="Bit NOT NULL")]
		public bool InCollegeAdmissionGPA
		{
			get
			{
				return this._InCollegeAdmissionGPA;
			}
			set
			{
				if ((this._InCollegeAdmissionGPA != value))
				{
					this.OnInCollegeAdmissionGPAChanging(value);
					this.SendPropertyChanging();
					this._InCollegeAdmissionGPA = value;
					this.SendPropertyChanged("InCollegeAdmissionGPA");
					this.OnInCollegeAdmissionGPAChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MasterCourseID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MasterCourseID
		{
			get
			{
				return this._MasterCourseID;
			}
			set
			{
				if ((this._MasterCourseID != value))
				{
					// Same guard as the other foreign keys: once tw_MasterCourse is loaded or
					// assigned, setting a different ID throws; change the reference instead.
					if (this._tw_MasterCourse.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMasterCourseIDChanging(value);
					this.SendPropertyChanging();
					this._MasterCourseID = value;
					this.SendPropertyChanged("MasterCourseID");
					this.OnMasterCourseIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NVarChar(50) NOT NULL; the setter stores any string, and the accepted values are not
		/// checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentEntryType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string AssessmentEntryType
		{
			get
			{
				return this._AssessmentEntryType;
			}
			set
			{
				if ((this._AssessmentEntryType != value))
				{
					this.OnAssessmentEntryTypeChanging(value);
					this.SendPropertyChanging();
					this._AssessmentEntryType = value;
					this.SendPropertyChanged("AssessmentEntryType");
					this.OnAssessmentEntryTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AssessmentGroupID
		{
			get
			{
				return this._AssessmentGroupID;
			}
			set
			{
				if ((this._AssessmentGroupID != value))
				{
					// Guard tied to _tw_AssessmentGroup; once a group is loaded or assigned, set
					// tw_AssessmentGroup to switch groups.
					if (this._tw_AssessmentGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssessmentGroupIDChanging(value);
					this.SendPropertyChanging();
					this._AssessmentGroupID = value;
					this.SendPropertyChanged("AssessmentGroupID");
					this.OnAssessmentGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsWeighted", DbType="Bit NOT NULL")]
		public bool IsWeighted
		{
			get
			{
				return this._IsWeighted;
			}
			set
			{
				if ((this._IsWeighted != value))
				{
					this.OnIsWeightedChanging(value);
					this.SendPropertyChanging();
					this._IsWeighted = value;
					this.SendPropertyChanged("IsWeighted");
					this.OnIsWeightedChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit column like the other flags; false until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCollegePrep", DbType="Bit NOT NULL")]
		public bool IsCollegePrep
		{
			get
			{
				return this._IsCollegePrep;
			}
			set
			{
				if ((this._IsCollegePrep != value))
				{
					this.OnIsCollegePrepChanging(value);
					this.SendPropertyChanging();
					this._IsCollegePrep = value;
					this.SendPropertyChanged("IsCollegePrep");
					this.OnIsCollegePrepChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseProgramOfStudyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CourseProgramOfStudyID
		{
			get
			{
				return this._CourseProgramOfStudyID;
			}
			set
			{
				if ((this._CourseProgramOfStudyID != value))
				{
					// Guard tied to _tw_CourseProgramOfStudy; once a program of study is loaded or
					// assigned, setting a different ID throws.
					if (this._tw_CourseProgramOfStudy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCourseProgramOfStudyIDChanging(value);
					this.SendPropertyChanging();
					this._CourseProgramOfStudyID = value;
					this.SendPropertyChanged("CourseProgramOfStudyID");
					this.OnCourseProgramOfStudyIDChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many: the children are the rows whose CourseTemplateID equals this template's
		/// CourseTemplateID. IsForeignKey is not set, so this side is the parent and holds no key
		/// for the link.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_CurriculaJoinCourseTemplate", Storage="_tw_CurriculaJoinCourseTemplates", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID")]
		public EntitySet<tw_CurriculaJoinCourseTemplate> tw_CurriculaJoinCourseTemplates
		{
			get
			{
				return this._tw_CurriculaJoinCourseTemplates;
			}
			set
			{
				// Assign copies the given items into the existing set instead of replacing the
				// field, so the attach/detach callbacks from the constructor stay wired to the
				// collection.
				this._tw_CurriculaJoinCourseTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_CourseTemplateJoinTeacher", Storage="_tw_CourseTemplateJoinTeachers", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID")]
		public EntitySet<tw_CourseTemplateJoinTeacher> tw_CourseTemplateJoinTeachers
		{
			get
			{
				return this._tw_CourseTemplateJoinTeachers;
			}
			set
			{
				this._tw_CourseTemplateJoinTeachers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_CoreRequirementAreaJoinCourseTemplate", Storage="_tw_CoreRequirementAreaJoinCourseTemplates", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_Course", Storage="_tw_Courses", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID")]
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
		/// IsForeignKey=true means this row holds the key (DepartmentID) that points to the parent
		/// department.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Department_tw_CourseTemplate", Storage="_tw_Department", ThisKey="DepartmentID", OtherKey="DepartmentID", IsForeignKey=true)]
		public tw_Department tw_Department
		{
			get
			{
				return this._tw_Department.Entity;
			}
			set
			{
				tw_Department previousValue = this._tw_Department.Entity;
				// Proceeds when the entity differs or when nothing has been loaded or assigned
				// yet. For example, on a new object, setting null has previousValue null equal to
				// value, but HasLoadedOrAssignedValue is false, so it still runs and marks the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_Department.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove. If removal leads back into this setter
						// with null, previousValue is then null and the reference is already
						// assigned, so the check above stops the recursion.
						this._tw_Department.Entity = null;
						previousValue.tw_CourseTemplates.Remove(this);
					}
					// Stored before Add for the same reason: if Add comes back here with this same
					// department, previousValue equals value and the setter does nothing.
					this._tw_Department.Entity = value;
					if ((value != null))
					{
						value.tw_CourseTemplates.Add(this);
						// The key field is written directly, not through DepartmentID, whose guard
						// would now throw because the reference is assigned. So no DepartmentID
						// hooks or events run, only the tw_Department event.
						this._DepartmentID = value.DepartmentID;
					}
					else
					{
						// Clearing the reference also clears the key, so the row no longer points
						// to any department.
						this._DepartmentID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Department");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MasterCourse_tw_CourseTemplate", Storage="_tw_MasterCourse", ThisKey="MasterCourseID", OtherKey="MasterCourseID", IsForeignKey=true)]
		public tw_MasterCourse tw_MasterCourse
		{
			get
			{
				return this._tw_MasterCourse.Entity;
			}
			set
			{
				// Same steps as tw_Department: detach from the old master course's collection,
				// store the new one, add to its collection and copy MasterCourseID, or clear it on
				// null.
				tw_MasterCourse previousValue = this._tw_MasterCourse.Entity;
				if (((previousValue != value) 
							|| (this._tw_MasterCourse.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MasterCourse.Entity = null;
						previousValue.tw_CourseTemplates.Remove(this);
					}
					this._tw_MasterCourse.Entity = value;
					if ((value != null))
					{
						value.tw_CourseTemplates.Add(this);
						this._MasterCourseID = value.MasterCourseID;
					}
					else
					{
						this._MasterCourseID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MasterCourse");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseProgramOfStudy_tw_CourseTemplate", Storage="_tw_CourseProgramOfStudy", ThisKey="CourseProgramOfStudyID", OtherKey="CourseProgramOfStudyID", IsForeignKey=true)]
		public tw_CourseProgramOfStudy tw_CourseProgramOfStudy
		{
			get
			{
				return this._tw_CourseProgramOfStudy.Entity;
			}
			set
			{
				// Same steps, keeping _CourseProgramOfStudyID equal to the key of the assigned
				// program of study, or null when cleared.
				tw_CourseProgramOfStudy previousValue = this._tw_CourseProgramOfStudy.Entity;
				if (((previousValue != value) 
							|| (this._tw_CourseProgramOfStudy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_CourseProgramOfStudy.Entity = null;
						previousValue.tw_CourseTemplates.Remove(this);
					}
					this._tw_CourseProgramOfStudy.Entity = value;
					if ((value != null))
					{
						value.tw_CourseTemplates.Add(this);
						this._CourseProgramOfStudyID = value.CourseProgramOfStudyID;
					}
					else
					{
						this._CourseProgramOfStudyID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_CourseProgramOfStudy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentGroup_tw_CourseTemplate", Storage="_tw_AssessmentGroup", ThisKey="AssessmentGroupID", OtherKey="AssessmentGroupID", IsForeignKey=true)]
		public tw_AssessmentGroup tw_AssessmentGroup
		{
			get
			{
				return this._tw_AssessmentGroup.Entity;
			}
			set
			{
				// Same steps for the assessment group; assigning a group writes _AssessmentGroupID
				// directly, bypassing the guarded setter.
				tw_AssessmentGroup previousValue = this._tw_AssessmentGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_AssessmentGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AssessmentGroup.Entity = null;
						previousValue.tw_CourseTemplates.Remove(this);
					}
					this._tw_AssessmentGroup.Entity = value;
					if ((value != null))
					{
						value.tw_CourseTemplates.Add(this);
						this._AssessmentGroupID = value.AssessmentGroupID;
					}
					else
					{
						this._AssessmentGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AssessmentGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_CourseTemplate", Storage="_tw_ProgramGroup", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID", IsForeignKey=true)]
		public tw_ProgramGroup tw_ProgramGroup
		{
			get
			{
				return this._tw_ProgramGroup.Entity;
			}
			set
			{
				// Same steps for the program group; ProgramGroupID becomes the assigned group's
				// key, or null when cleared.
				tw_ProgramGroup previousValue = this._tw_ProgramGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_ProgramGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ProgramGroup.Entity = null;
						previousValue.tw_CourseTemplates.Remove(this);
					}
					this._tw_ProgramGroup.Entity = value;
					if ((value != null))
					{
						value.tw_CourseTemplates.Add(this);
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
		
		/// <summary>
		/// Raised before a value changes, always with the empty-name args, including when
		/// association collections change through the attach/detach callbacks.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a value changes, named by property; the foreign-key ID is not named when a
		/// reference setter copies it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how notification is raised. With no subscribers it
		/// does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike PropertyChanging, this builds new args on each call so listeners receive the
		/// property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Called by the EntitySet when a child is added. It raises PropertyChanging on this
		/// template, then points the child's tw_CourseTemplate reference here so both ends of the
		/// link agree.
		/// </summary>
		private void attach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = this;
		}
		
		/// <summary>
		/// Called when a child is removed from the set. It clears the child's reference so the
		/// child no longer points to this template.
		/// </summary>
		private void detach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = null;
		}
		
		/// <summary>
		/// Same pattern for teacher join rows: notify, then set the child's back-reference to this
		/// template.
		/// </summary>
		private void attach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = this;
		}
		
		private void detach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = null;
		}
		
		/// <summary>
		/// Same pattern for core-requirement-area join rows added to the set.
		/// </summary>
		private void attach_tw_CoreRequirementAreaJoinCourseTemplates(tw_CoreRequirementAreaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = this;
		}
		
		private void detach_tw_CoreRequirementAreaJoinCourseTemplates(tw_CoreRequirementAreaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = null;
		}
		
		/// <summary>
		/// Same pattern for courses: adding a tw_Course to tw_Courses makes that course refer to
		/// this template.
		/// </summary>
		private void attach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = this;
		}
		
		/// <summary>
		/// Removing a course from tw_Courses sets its reference to null, leaving the course without
		/// a template.
		/// </summary>
		private void detach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_CourseTemplate = null;
		}
	}
}
#pragma warning restore 1591

/*
 * Maps one row of dbo.tw_Registration for LINQ to SQL, tying an enrollment to a course under a
 * credit type. The row carries flags for transcript, GPA, honors, repeat, report and weighting,
 * along with an optional credit percentage. Column setters skip unchanged values; otherwise they
 * run the Changing hook, raise PropertyChanging, store the value, raise PropertyChanged and run
 * the Changed hook, which lets a tracking DataContext see each edit. Three parent references keep
 * the matching key fields and the parents' tw_Registrations collections in step. Three child sets
 * use attach and detach callbacks, so adding or removing a child also sets or clears that child's
 * tw_Registration.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Registration")]
	public partial class tw_Registration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance serves every PropertyChanging call of every registration, so handlers get
		/// an empty property name and cannot tell which member is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RegistrationID;
		
		/// <summary>
		/// Foreign-key fields for the three parents. Each is written either through its guarded
		/// property or by the matching reference setter.
		/// </summary>
		private System.Guid _CourseID;
		
		private System.Guid _EnrollmentID;
		
		private System.Guid _CreditTypeID;
		
		private System.Nullable<decimal> _PercentageOfCredit;
		
		private bool _OnTranscript;
		
		private bool _InGPA;
		
		private bool _IsHonors;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _InCollegeAdmissionGPA;
		
		private bool _IsRepeat;
		
		private bool _OnReport;
		
		private bool _IsWeighted;
		
		/// <summary>
		/// Children keyed on this row's RegistrationID. Each set is created in the constructor with
		/// callbacks that keep the child's tw_Registration pointing here.
		/// </summary>
		private EntitySet<tw_GradebookStudentProgressItem> _tw_GradebookStudentProgressItems;
		
		private EntitySet<tw_RegistrationJoinGradebookEntry> _tw_RegistrationJoinGradebookEntries;
		
		private EntitySet<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriods;
		
		/// <summary>
		/// Parent references. While an EntityRef has no loaded or assigned value, the matching ID
		/// property can be set freely; once it has one, that setter throws.
		/// </summary>
		private EntityRef<tw_Course> _tw_Course;
		
		private EntityRef<tw_CreditType> _tw_CreditType;
		
		private EntityRef<tw_Enrollment> _tw_Enrollment;
		
		/// <summary>
		/// Change hooks. A Changing hook receives the incoming value before any event and can stop
		/// the change by throwing, and a Changed hook runs after PropertyChanged. A hook with no
		/// implementing part vanishes along with its calls.
		/// </summary>
		partial void OnCreated();
		partial void OnRegistrationIDChanging(System.Guid value);
		partial void OnRegistrationIDChanged();
		partial void OnCourseIDChanging(System.Guid value);
		partial void OnCourseIDChanged();
		partial void OnEnrollmentIDChanging(System.Guid value);
		partial void OnEnrollmentIDChanged();
		partial void OnCreditTypeIDChanging(System.Guid value);
		partial void OnCreditTypeIDChanged();
		partial void OnPercentageOfCreditChanging(System.Nullable<decimal> value);
		partial void OnPercentageOfCreditChanged();
		partial void OnOnTranscriptChanging(bool value);
		partial void OnOnTranscriptChanged();
		partial void OnInGPAChanging(bool value);
		partial void OnInGPAChanged();
		partial void OnIsHonorsChanging(bool value);
		partial void OnIsHonorsChanged();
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
		partial void OnIsRepeatChanging(bool value);
		partial void OnIsRepeatChanged();
		partial void OnOnReportChanging(bool value);
		partial void OnOnReportChanged();
		partial void OnIsWeightedChanging(bool value);
		partial void OnIsWeightedChanged();
		
		/// <summary>
		/// Builds the three child sets with their callbacks and leaves the three parent references
		/// empty before OnCreated runs, so a hook sees every collection ready and no parent
		/// assigned.
		/// </summary>
		public tw_Registration()
		{
			this._tw_GradebookStudentProgressItems = new EntitySet<tw_GradebookStudentProgressItem>(new Action<tw_GradebookStudentProgressItem>(this.attach_tw_GradebookStudentProgressItems), new Action<tw_GradebookStudentProgressItem>(this.detach_tw_GradebookStudentProgressItems));
			this._tw_RegistrationJoinGradebookEntries = new EntitySet<tw_RegistrationJoinGradebookEntry>(new Action<tw_RegistrationJoinGradebookEntry>(this.attach_tw_RegistrationJoinGradebookEntries), new Action<tw_RegistrationJoinGradebookEntry>(this.detach_tw_RegistrationJoinGradebookEntries));
			this._tw_RegistrationJoinAssessmentPeriods = new EntitySet<tw_RegistrationJoinAssessmentPeriod>(new Action<tw_RegistrationJoinAssessmentPeriod>(this.attach_tw_RegistrationJoinAssessmentPeriods), new Action<tw_RegistrationJoinAssessmentPeriod>(this.detach_tw_RegistrationJoinAssessmentPeriods));
			this._tw_Course = default(EntityRef<tw_Course>);
			this._tw_CreditType = default(EntityRef<tw_CreditType>);
			this._tw_Enrollment = default(EntityRef<tw_Enrollment>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key, used as ThisKey by all three child associations. Unlike the foreign keys,
		/// it has no reference guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistrationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid RegistrationID
		{
			get
			{
				return this._RegistrationID;
			}
			set
			{
				if ((this._RegistrationID != value))
				{
					this.OnRegistrationIDChanging(value);
					this.SendPropertyChanging();
					this._RegistrationID = value;
					this.SendPropertyChanged("RegistrationID");
					this.OnRegistrationIDChanged();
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
					// With a course loaded or assigned, the key may only change by assigning
					// tw_Course, which keeps the key and the object together. A direct change here
					// throws instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnrollmentID
		{
			get
			{
				return this._EnrollmentID;
			}
			set
			{
				if ((this._EnrollmentID != value))
				{
					// Same guard, for the enrollment key.
					if (this._tw_Enrollment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEnrollmentIDChanging(value);
					this.SendPropertyChanging();
					this._EnrollmentID = value;
					this.SendPropertyChanged("EnrollmentID");
					this.OnEnrollmentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreditTypeID
		{
			get
			{
				return this._CreditTypeID;
			}
			set
			{
				if ((this._CreditTypeID != value))
				{
					// Same guard, for the credit-type key.
					if (this._tw_CreditType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCreditTypeIDChanging(value);
					this.SendPropertyChanging();
					this._CreditTypeID = value;
					this.SendPropertyChanged("CreditTypeID");
					this.OnCreditTypeIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Stored in a Decimal(9,4) column: up to nine digits with four after the point, so at most
		/// 99999.9999 in magnitude. Null maps to SQL NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentageOfCredit", DbType="Decimal(9,4)")]
		public System.Nullable<decimal> PercentageOfCredit
		{
			get
			{
				return this._PercentageOfCredit;
			}
			set
			{
				if ((this._PercentageOfCredit != value))
				{
					this.OnPercentageOfCreditChanging(value);
					this.SendPropertyChanging();
					this._PercentageOfCredit = value;
					this.SendPropertyChanged("PercentageOfCredit");
					this.OnPercentageOfCreditChanged();
				}
			}
		}
		
		/// <summary>
		/// This and the other Bit NOT NULL columns map to plain bool, so there is no unset state; a
		/// new registration holds false until assigned.
		/// </summary>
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
		
		/// <summary>
		/// Created and Modified are plain DateTime columns that nothing in this class fills in. A
		/// new object holds DateTime.MinValue until a value is assigned.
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
		
		/// <summary>
		/// CreatedBy and ModifiedBy are nullable. The setters compare null as distinct from any
		/// Guid, so clearing or setting one raises events.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRepeat", DbType="Bit NOT NULL")]
		public bool IsRepeat
		{
			get
			{
				return this._IsRepeat;
			}
			set
			{
				if ((this._IsRepeat != value))
				{
					this.OnIsRepeatChanging(value);
					this.SendPropertyChanging();
					this._IsRepeat = value;
					this.SendPropertyChanged("IsRepeat");
					this.OnIsRepeatChanged();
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
		/// Assigning replaces the contents through EntitySet.Assign rather than swapping the
		/// instance, so the attach and detach callbacks stay in force.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_GradebookStudentProgressItem", Storage="_tw_GradebookStudentProgressItems", ThisKey="RegistrationID", OtherKey="RegistrationID")]
		public EntitySet<tw_GradebookStudentProgressItem> tw_GradebookStudentProgressItems
		{
			get
			{
				return this._tw_GradebookStudentProgressItems;
			}
			set
			{
				this._tw_GradebookStudentProgressItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_RegistrationJoinGradebookEntry", Storage="_tw_RegistrationJoinGradebookEntries", ThisKey="RegistrationID", OtherKey="RegistrationID")]
		public EntitySet<tw_RegistrationJoinGradebookEntry> tw_RegistrationJoinGradebookEntries
		{
			get
			{
				return this._tw_RegistrationJoinGradebookEntries;
			}
			set
			{
				this._tw_RegistrationJoinGradebookEntries.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Registration_tw_RegistrationJoinAssessmentPeriod", Storage="_tw_RegistrationJoinAssessmentPeriods", ThisKey="RegistrationID", OtherKey="RegistrationID")]
		public EntitySet<tw_RegistrationJoinAssessmentPeriod> tw_RegistrationJoinAssessmentPeriods
		{
			get
			{
				return this._tw_RegistrationJoinAssessmentPeriods;
			}
			set
			{
				this._tw_RegistrationJoinAssessmentPeriods.Assign(value);
			}
		}
		
		/// <summary>
		/// Reference to the course on CourseID. The setter runs when the object differs or when the
		/// reference was never loaded or assigned. For example, setting course A twice does nothing
		/// the second time, while setting null on a new registration still marks the reference as
		/// assigned and resets _CourseID to the default Guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_Registration", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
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
						// The reference is cleared before the old parent's Remove, and the new
						// value is stored before the new parent's Add. A collection callback that
						// assigns this property back then finds nothing changed and returns
						// instead of looping.
						this._tw_Course.Entity = null;
						previousValue.tw_Registrations.Remove(this);
					}
					this._tw_Course.Entity = value;
					if ((value != null))
					{
						value.tw_Registrations.Add(this);
						// The key field is written directly, past the CourseID guard that would
						// now throw. Only tw_Course is announced, so CourseID listeners get no
						// PropertyChanged from this path.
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
		
		/// <summary>
		/// Same scheme, for the credit type on CreditTypeID. The credit type's tw_Registrations
		/// collection gains or loses this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Registration", Storage="_tw_CreditType", ThisKey="CreditTypeID", OtherKey="CreditTypeID", IsForeignKey=true)]
		public tw_CreditType tw_CreditType
		{
			get
			{
				return this._tw_CreditType.Entity;
			}
			set
			{
				tw_CreditType previousValue = this._tw_CreditType.Entity;
				if (((previousValue != value) 
							|| (this._tw_CreditType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_CreditType.Entity = null;
						previousValue.tw_Registrations.Remove(this);
					}
					this._tw_CreditType.Entity = value;
					if ((value != null))
					{
						value.tw_Registrations.Add(this);
						this._CreditTypeID = value.CreditTypeID;
					}
					else
					{
						this._CreditTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_CreditType");
				}
			}
		}
		
		/// <summary>
		/// Same scheme, for the enrollment on EnrollmentID, with the enrollment's tw_Registrations
		/// collection kept in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Enrollment_tw_Registration", Storage="_tw_Enrollment", ThisKey="EnrollmentID", OtherKey="EnrollmentID", IsForeignKey=true)]
		public tw_Enrollment tw_Enrollment
		{
			get
			{
				return this._tw_Enrollment.Entity;
			}
			set
			{
				tw_Enrollment previousValue = this._tw_Enrollment.Entity;
				if (((previousValue != value) 
							|| (this._tw_Enrollment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Enrollment.Entity = null;
						previousValue.tw_Registrations.Remove(this);
					}
					this._tw_Enrollment.Entity = value;
					if ((value != null))
					{
						value.tw_Registrations.Add(this);
						this._EnrollmentID = value.EnrollmentID;
					}
					else
					{
						this._EnrollmentID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Enrollment");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-named args. It is called before every
		/// store, including from the attach and detach callbacks.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args on each call so each one carries its property name; with no handlers
		/// it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an item joins tw_GradebookStudentProgressItems. It announces a change on this
		/// registration, then sets the item's tw_Registration to this object.
		/// </summary>
		private void attach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = this;
		}
		
		/// <summary>
		/// Runs when an item leaves the set, and clears its tw_Registration.
		/// </summary>
		private void detach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = null;
		}
		
		/// <summary>
		/// Same callbacks, for tw_RegistrationJoinGradebookEntries.
		/// </summary>
		private void attach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = this;
		}
		
		private void detach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = null;
		}
		
		/// <summary>
		/// Same callbacks, for tw_RegistrationJoinAssessmentPeriods.
		/// </summary>
		private void attach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = this;
		}
		
		private void detach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
		{
			this.SendPropertyChanging();
			entity.tw_Registration = null;
		}
	}
}

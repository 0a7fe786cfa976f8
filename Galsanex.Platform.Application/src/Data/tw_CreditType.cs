/*
 * Maps each row of the dbo.tw_CreditType table to an object that LINQ to SQL can load, track and
 * save, and links it to five child collections whose rows point back at it by key. Every column
 * setter follows one pattern. It does nothing when the new value equals the stored one; otherwise
 * it calls an optional partial hook, raises PropertyChanging, writes the field, raises
 * PropertyChanged with the property name, and calls a second hook. The child collections share one
 * rule through their attach and detach callbacks: adding a child to a set points that child at
 * this credit type, and removing it clears the link.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CreditType")]
	public partial class tw_CreditType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty property name is reused for every
		/// PropertyChanging event, so raising it allocates nothing. Listeners learn only that
		/// something on the object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CreditTypeID;
		
		private string _Title;
		
		private bool _EarnCredit;
		
		private bool _InGPA;
		
		private bool _Default;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _InCollegeAdmissionGPA;
		
		/// <summary>
		/// Holds child rows whose key matches this object's CreditTypeID. The set is created in the
		/// constructor and never replaced, because the public setter copies into it with Assign.
		/// </summary>
		private EntitySet<tw_CurriculaJoinCourseTemplate> _tw_CurriculaJoinCourseTemplates;
		
		private EntitySet<tw_Admission> _tw_Admissions;
		
		private EntitySet<tw_Program> _tw_Programs;
		
		private EntitySet<tw_Enrollment> _tw_Enrollments;
		
		private EntitySet<tw_Registration> _tw_Registrations;

		#region Extensibility Method Definitions
		/// <summary>
		/// Another part of this partial class may implement any of these hooks. Under C# rules, a
		/// partial method with no implementing declaration is dropped along with every call to it.
		/// Each Changing hook receives the new value while the old one is still in the field.
		/// </summary>
		partial void OnCreated();
		partial void OnCreditTypeIDChanging(System.Guid value);
		partial void OnCreditTypeIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnEarnCreditChanging(bool value);
		partial void OnEarnCreditChanged();
		partial void OnInGPAChanging(bool value);
		partial void OnInGPAChanged();
		partial void OnDefaultChanging(bool value);
		partial void OnDefaultChanged();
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
		#endregion
		
		/// <summary>
		/// Each child set is built with this object's attach and detach callbacks bound in, so
		/// later membership changes keep both ends of the relation in step. OnCreated runs last,
		/// after all sets exist, so a hook implementation can already use them.
		/// </summary>
		public tw_CreditType()
		{
			this._tw_CurriculaJoinCourseTemplates = new EntitySet<tw_CurriculaJoinCourseTemplate>(new Action<tw_CurriculaJoinCourseTemplate>(this.attach_tw_CurriculaJoinCourseTemplates), new Action<tw_CurriculaJoinCourseTemplate>(this.detach_tw_CurriculaJoinCourseTemplates));
			this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
			this._tw_Programs = new EntitySet<tw_Program>(new Action<tw_Program>(this.attach_tw_Programs), new Action<tw_Program>(this.detach_tw_Programs));
			this._tw_Enrollments = new EntitySet<tw_Enrollment>(new Action<tw_Enrollment>(this.attach_tw_Enrollments), new Action<tw_Enrollment>(this.detach_tw_Enrollments));
			this._tw_Registrations = new EntitySet<tw_Registration>(new Action<tw_Registration>(this.attach_tw_Registrations), new Action<tw_Registration>(this.detach_tw_Registrations));
			OnCreated();
		}
		
		/// <summary>
		/// This is the primary key column; changing it goes through the same notifications as any
		/// other column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CreditTypeID
		{
			get
			{
				return this._CreditTypeID;
			}
			set
			{
				// Assigning the stored value again raises no events and does not mark the object
				// as changed. For example, if the value is already true, setting it to true does
				// nothing.
				if ((this._CreditTypeID != value))
				{
					this.OnCreditTypeIDChanging(value);
					// PropertyChanging is raised before the field is written, so a subscriber such
					// as a DataContext change tracker still sees the original value.
					this.SendPropertyChanging();
					this._CreditTypeID = value;
					this.SendPropertyChanged("CreditTypeID");
					this.OnCreditTypeIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL and CanBeNull=false describe the column only; the setter itself checks neither
		/// null nor the 100-character limit.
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EarnCredit", DbType="Bit NOT NULL")]
		public bool EarnCredit
		{
			get
			{
				return this._EarnCredit;
			}
			set
			{
				if ((this._EarnCredit != value))
				{
					this.OnEarnCreditChanging(value);
					this.SendPropertyChanging();
					this._EarnCredit = value;
					this.SendPropertyChanged("EarnCredit");
					this.OnEarnCreditChanged();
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
		
		/// <summary>
		/// The column name is bracketed because DEFAULT is a reserved word in SQL Server, and an
		/// unbracketed name would not parse in the generated SQL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
		public bool Default
		{
			get
			{
				return this._Default;
			}
			set
			{
				if ((this._Default != value))
				{
					this.OnDefaultChanging(value);
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
					this.OnDefaultChanged();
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
		
		/// <summary>
		/// The lifted != on a nullable Guid treats null and a value as different, so switching
		/// between null and a Guid fires the events, while null to null does not.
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
		
		/// <summary>
		/// This association is joined on CreditTypeID at both ends and has no IsForeignKey flag, so
		/// this class is the parent side and the child rows carry the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_CurriculaJoinCourseTemplate", Storage="_tw_CurriculaJoinCourseTemplates", ThisKey="CreditTypeID", OtherKey="CreditTypeID")]
		public EntitySet<tw_CurriculaJoinCourseTemplate> tw_CurriculaJoinCourseTemplates
		{
			get
			{
				return this._tw_CurriculaJoinCourseTemplates;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than swapping the
				// EntitySet instance, so the attach and detach callbacks run for the items going
				// in and out.
				this._tw_CurriculaJoinCourseTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike the three sets joined on CreditTypeID, admissions and programs are matched
		/// through their DefaultCreditTypeID column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Admission", Storage="_tw_Admissions", ThisKey="CreditTypeID", OtherKey="DefaultCreditTypeID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Program", Storage="_tw_Programs", ThisKey="CreditTypeID", OtherKey="DefaultCreditTypeID")]
		public EntitySet<tw_Program> tw_Programs
		{
			get
			{
				return this._tw_Programs;
			}
			set
			{
				this._tw_Programs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Enrollment", Storage="_tw_Enrollments", ThisKey="CreditTypeID", OtherKey="CreditTypeID")]
		public EntitySet<tw_Enrollment> tw_Enrollments
		{
			get
			{
				return this._tw_Enrollments;
			}
			set
			{
				this._tw_Enrollments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Registration", Storage="_tw_Registrations", ThisKey="CreditTypeID", OtherKey="CreditTypeID")]
		public EntitySet<tw_Registration> tw_Registrations
		{
			get
			{
				return this._tw_Registrations;
			}
			set
			{
				this._tw_Registrations.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called from every column setter and from each attach or detach callback, always with the
		/// shared empty-name arguments. It does nothing when no handler is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new arguments on each call, carrying the exact name the setter passes, such as
		/// "InGPA".
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The set runs this when a row is added. The credit type first announces that it is
		/// changing, then points the child at itself so both sides agree.
		/// </summary>
		private void attach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = this;
		}
		
		/// <summary>
		/// The set runs this when a row is removed, clearing the child's reference so it no longer
		/// names this credit type.
		/// </summary>
		private void detach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = null;
		}
		
		private void attach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = this;
		}
		
		private void detach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = null;
		}
		
		private void attach_tw_Programs(tw_Program entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = this;
		}
		
		private void detach_tw_Programs(tw_Program entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = null;
		}
		
		private void attach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = this;
		}
		
		private void detach_tw_Enrollments(tw_Enrollment entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = null;
		}
		
		private void attach_tw_Registrations(tw_Registration entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = this;
		}
		
		private void detach_tw_Registrations(tw_Registration entity)
		{
			this.SendPropertyChanging();
			entity.tw_CreditType = null;
		}
	}
}

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Student")]
	public class tw_Student : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _StudentID;

		private System.Guid _PersonID;

		private string _StudentIdentification;

		private string _GovernmentIdentification;

		private System.Guid _ApplicationRoleTypeID;

		private System.Nullable<System.Guid> _MetaDataGroupID;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _SearchName;

		private EntitySet<tw_Alumnus> _tw_Alumnus;

		private EntitySet<tw_AttritionStatusJoin> _tw_AttritionStatusJoins;

		private EntitySet<tw_CollegeAdmissionExam> _tw_CollegeAdmissionExams;

		private EntitySet<tw_Admission> _tw_Admissions;

		private EntitySet<tw_FeedbackProvider> _tw_FeedbackProviders;

		private EntitySet<tw_OutsideSuperTerm> _tw_OutsideSuperTerms;

		private EntitySet<tw_Inquiry> _tw_Inquiries;

		private EntitySet<tw_Lead> _tw_Leads;

		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

		private EntityRef<tw_Person> _tw_Person;

		public tw_Student()
		{
			this._tw_Alumnus = new EntitySet<tw_Alumnus>(new Action<tw_Alumnus>(this.attach_tw_Alumnus), new Action<tw_Alumnus>(this.detach_tw_Alumnus));
			this._tw_AttritionStatusJoins = new EntitySet<tw_AttritionStatusJoin>(new Action<tw_AttritionStatusJoin>(this.attach_tw_AttritionStatusJoins), new Action<tw_AttritionStatusJoin>(this.detach_tw_AttritionStatusJoins));
			this._tw_CollegeAdmissionExams = new EntitySet<tw_CollegeAdmissionExam>(new Action<tw_CollegeAdmissionExam>(this.attach_tw_CollegeAdmissionExams), new Action<tw_CollegeAdmissionExam>(this.detach_tw_CollegeAdmissionExams));
			this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
			this._tw_FeedbackProviders = new EntitySet<tw_FeedbackProvider>(new Action<tw_FeedbackProvider>(this.attach_tw_FeedbackProviders), new Action<tw_FeedbackProvider>(this.detach_tw_FeedbackProviders));
			this._tw_OutsideSuperTerms = new EntitySet<tw_OutsideSuperTerm>(new Action<tw_OutsideSuperTerm>(this.attach_tw_OutsideSuperTerms), new Action<tw_OutsideSuperTerm>(this.detach_tw_OutsideSuperTerms));
			this._tw_Inquiries = new EntitySet<tw_Inquiry>(new Action<tw_Inquiry>(this.attach_tw_Inquiries), new Action<tw_Inquiry>(this.detach_tw_Inquiries));
			this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_Person = default(EntityRef<tw_Person>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._StudentID = value;
					this.SendPropertyChanged("StudentID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				if ((this._PersonID != value))
				{
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudentIdentification", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string StudentIdentification
		{
			get
			{
				return this._StudentIdentification;
			}
			set
			{
				if ((this._StudentIdentification != value))
				{
					this.SendPropertyChanging();
					this._StudentIdentification = value;
					this.SendPropertyChanged("StudentIdentification");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GovernmentIdentification", DbType="NVarChar(50)")]
		public string GovernmentIdentification
		{
			get
			{
				return this._GovernmentIdentification;
			}
			set
			{
				if ((this._GovernmentIdentification != value))
				{
					this.SendPropertyChanging();
					this._GovernmentIdentification = value;
					this.SendPropertyChanged("GovernmentIdentification");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationRoleTypeID
		{
			get
			{
				return this._ApplicationRoleTypeID;
			}
			set
			{
				if ((this._ApplicationRoleTypeID != value))
				{
					if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MetaDataGroupID
		{
			get
			{
				return this._MetaDataGroupID;
			}
			set
			{
				if ((this._MetaDataGroupID != value))
				{
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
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
		/// The student's name as searched and listed (RegistrationExtendedApp selects it as the
		/// registration title). The database computes it, so it is never written from here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SearchName", DbType="NVarChar(MAX)", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public string SearchName
		{
			get
			{
				return this._SearchName;
			}
			set
			{
				if ((this._SearchName != value))
				{
					this.SendPropertyChanging();
					this._SearchName = value;
					this.SendPropertyChanged("SearchName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Alumnus", Storage="_tw_Alumnus", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_Alumnus> tw_Alumnus
		{
			get
			{
				return this._tw_Alumnus;
			}
			set
			{
				this._tw_Alumnus.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_AttritionStatusJoin", Storage="_tw_AttritionStatusJoins", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_AttritionStatusJoin> tw_AttritionStatusJoins
		{
			get
			{
				return this._tw_AttritionStatusJoins;
			}
			set
			{
				this._tw_AttritionStatusJoins.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_CollegeAdmissionExam", Storage="_tw_CollegeAdmissionExams", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_CollegeAdmissionExam> tw_CollegeAdmissionExams
		{
			get
			{
				return this._tw_CollegeAdmissionExams;
			}
			set
			{
				this._tw_CollegeAdmissionExams.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Admission", Storage="_tw_Admissions", ThisKey="StudentID", OtherKey="StudentID")]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_FeedbackProvider", Storage="_tw_FeedbackProviders", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_FeedbackProvider> tw_FeedbackProviders
		{
			get
			{
				return this._tw_FeedbackProviders;
			}
			set
			{
				this._tw_FeedbackProviders.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_OutsideSuperTerm", Storage="_tw_OutsideSuperTerms", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_OutsideSuperTerm> tw_OutsideSuperTerms
		{
			get
			{
				return this._tw_OutsideSuperTerms;
			}
			set
			{
				this._tw_OutsideSuperTerms.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Inquiry", Storage="_tw_Inquiries", ThisKey="StudentID", OtherKey="StudentID")]
		public EntitySet<tw_Inquiry> tw_Inquiries
		{
			get
			{
				return this._tw_Inquiries;
			}
			set
			{
				this._tw_Inquiries.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Lead", Storage="_tw_Leads", ThisKey="StudentID", OtherKey="StudentID")]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Student", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_Students.Remove(this);
					}
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_Students.Add(this);
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Student", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_Students.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Students.Add(this);
						this._MetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._MetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Student", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_Students.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_Students.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						this._PersonID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Person");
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

		private void attach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_AttritionStatusJoins(tw_AttritionStatusJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_AttritionStatusJoins(tw_AttritionStatusJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_CollegeAdmissionExams(tw_CollegeAdmissionExam entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_CollegeAdmissionExams(tw_CollegeAdmissionExam entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_Admissions(tw_Admission entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_FeedbackProviders(tw_FeedbackProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_FeedbackProviders(tw_FeedbackProvider entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_Inquiries(tw_Inquiry entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}

		private void attach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = this;
		}

		private void detach_tw_Leads(tw_Lead entity)
		{
			this.SendPropertyChanging();
			entity.tw_Student = null;
		}
	}
}

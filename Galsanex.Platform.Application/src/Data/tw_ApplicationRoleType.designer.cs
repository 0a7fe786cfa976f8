#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ApplicationRoleType")]
	public class tw_ApplicationRoleType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ApplicationRoleTypeID;
		
		private string _ApplicationRoleCode;
		
		private string _Title;
		
		private string _Description;
		
		private bool _Default;
		
		private int _Order;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_Teacher> _tw_Teachers;
		
		private EntitySet<tw_DepartmentJoinPerson> _tw_DepartmentJoinPersons;
		
		private EntitySet<tw_CourseJoinTeacher> _tw_CourseJoinTeachers;
		
		private EntitySet<tw_CourseTemplateJoinTeacher> _tw_CourseTemplateJoinTeachers;
		
		private EntitySet<tw_DonorProfileJoin> _tw_DonorProfileJoins;
		
		private EntitySet<tw_Alumnus> _tw_Alumnus;
		
		private EntitySet<tw_Guardian> _tw_Guardians;
		
		private EntitySet<tw_Employee> _tw_Employees;
		
		private EntitySet<tw_CalendarJoinApplicationRoleType> _tw_CalendarJoinApplicationRoleTypes;
		
		private EntitySet<tw_CourseJoinPerson> _tw_CourseJoinPersons;
		
		private EntitySet<tw_ChartBundleJoinApplicationRoleType> _tw_ChartBundleJoinApplicationRoleTypes;

		private EntitySet<tw_Volunteer> _tw_Volunteers;

		private EntitySet<tw_TermJoinProgramJoinPerson> _tw_TermJoinProgramJoinPersons;

		private EntitySet<tw_Student> _tw_Students;

		private EntitySet<tw_SubRole> _tw_SubRoles;

		public tw_ApplicationRoleType()
		{
			this._tw_Teachers = new EntitySet<tw_Teacher>(new Action<tw_Teacher>(this.attach_tw_Teachers), new Action<tw_Teacher>(this.detach_tw_Teachers));
			this._tw_DepartmentJoinPersons = new EntitySet<tw_DepartmentJoinPerson>(new Action<tw_DepartmentJoinPerson>(this.attach_tw_DepartmentJoinPersons), new Action<tw_DepartmentJoinPerson>(this.detach_tw_DepartmentJoinPersons));
			this._tw_CourseJoinTeachers = new EntitySet<tw_CourseJoinTeacher>(new Action<tw_CourseJoinTeacher>(this.attach_tw_CourseJoinTeachers), new Action<tw_CourseJoinTeacher>(this.detach_tw_CourseJoinTeachers));
			this._tw_CourseTemplateJoinTeachers = new EntitySet<tw_CourseTemplateJoinTeacher>(new Action<tw_CourseTemplateJoinTeacher>(this.attach_tw_CourseTemplateJoinTeachers), new Action<tw_CourseTemplateJoinTeacher>(this.detach_tw_CourseTemplateJoinTeachers));
			this._tw_DonorProfileJoins = new EntitySet<tw_DonorProfileJoin>(new Action<tw_DonorProfileJoin>(this.attach_tw_DonorProfileJoins), new Action<tw_DonorProfileJoin>(this.detach_tw_DonorProfileJoins));
			this._tw_Alumnus = new EntitySet<tw_Alumnus>(new Action<tw_Alumnus>(this.attach_tw_Alumnus), new Action<tw_Alumnus>(this.detach_tw_Alumnus));
			this._tw_Guardians = new EntitySet<tw_Guardian>(new Action<tw_Guardian>(this.attach_tw_Guardians), new Action<tw_Guardian>(this.detach_tw_Guardians));
			this._tw_Employees = new EntitySet<tw_Employee>(new Action<tw_Employee>(this.attach_tw_Employees), new Action<tw_Employee>(this.detach_tw_Employees));
			this._tw_CalendarJoinApplicationRoleTypes = new EntitySet<tw_CalendarJoinApplicationRoleType>(new Action<tw_CalendarJoinApplicationRoleType>(this.attach_tw_CalendarJoinApplicationRoleTypes), new Action<tw_CalendarJoinApplicationRoleType>(this.detach_tw_CalendarJoinApplicationRoleTypes));
			this._tw_CourseJoinPersons = new EntitySet<tw_CourseJoinPerson>(new Action<tw_CourseJoinPerson>(this.attach_tw_CourseJoinPersons), new Action<tw_CourseJoinPerson>(this.detach_tw_CourseJoinPersons));
			this._tw_ChartBundleJoinApplicationRoleTypes = new EntitySet<tw_ChartBundleJoinApplicationRoleType>(new Action<tw_ChartBundleJoinApplicationRoleType>(this.attach_tw_ChartBundleJoinApplicationRoleTypes), new Action<tw_ChartBundleJoinApplicationRoleType>(this.detach_tw_ChartBundleJoinApplicationRoleTypes));
			this._tw_Volunteers = new EntitySet<tw_Volunteer>(new Action<tw_Volunteer>(this.attach_tw_Volunteers), new Action<tw_Volunteer>(this.detach_tw_Volunteers));
			this._tw_TermJoinProgramJoinPersons = new EntitySet<tw_TermJoinProgramJoinPerson>(new Action<tw_TermJoinProgramJoinPerson>(this.attach_tw_TermJoinProgramJoinPersons), new Action<tw_TermJoinProgramJoinPerson>(this.detach_tw_TermJoinProgramJoinPersons));
			this._tw_Students = new EntitySet<tw_Student>(new Action<tw_Student>(this.attach_tw_Students), new Action<tw_Student>(this.detach_tw_Students));
			this._tw_SubRoles = new EntitySet<tw_SubRole>(new Action<tw_SubRole>(this.attach_tw_SubRoles), new Action<tw_SubRole>(this.detach_tw_SubRoles));
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string ApplicationRoleCode
		{
			get
			{
				return this._ApplicationRoleCode;
			}
			set
			{
				if ((this._ApplicationRoleCode != value))
				{
					this.SendPropertyChanging();
					this._ApplicationRoleCode = value;
					this.SendPropertyChanged("ApplicationRoleCode");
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
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000)")]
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
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
				}
			}
		}
		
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Teacher", Storage="_tw_Teachers", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_Teacher> tw_Teachers
		{
			get
			{
				return this._tw_Teachers;
			}
			set
			{
				this._tw_Teachers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_DepartmentJoinPerson", Storage="_tw_DepartmentJoinPersons", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_DepartmentJoinPerson> tw_DepartmentJoinPersons
		{
			get
			{
				return this._tw_DepartmentJoinPersons;
			}
			set
			{
				this._tw_DepartmentJoinPersons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CourseJoinTeacher", Storage="_tw_CourseJoinTeachers", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_CourseJoinTeacher> tw_CourseJoinTeachers
		{
			get
			{
				return this._tw_CourseJoinTeachers;
			}
			set
			{
				this._tw_CourseJoinTeachers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CourseTemplateJoinTeacher", Storage="_tw_CourseTemplateJoinTeachers", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_DonorProfileJoin", Storage="_tw_DonorProfileJoins", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_DonorProfileJoin> tw_DonorProfileJoins
		{
			get
			{
				return this._tw_DonorProfileJoins;
			}
			set
			{
				this._tw_DonorProfileJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Alumnus", Storage="_tw_Alumnus", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Guardian", Storage="_tw_Guardians", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_Guardian> tw_Guardians
		{
			get
			{
				return this._tw_Guardians;
			}
			set
			{
				this._tw_Guardians.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Employee", Storage="_tw_Employees", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_Employee> tw_Employees
		{
			get
			{
				return this._tw_Employees;
			}
			set
			{
				this._tw_Employees.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CalendarJoinApplicationRoleType", Storage="_tw_CalendarJoinApplicationRoleTypes", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_CalendarJoinApplicationRoleType> tw_CalendarJoinApplicationRoleTypes
		{
			get
			{
				return this._tw_CalendarJoinApplicationRoleTypes;
			}
			set
			{
				this._tw_CalendarJoinApplicationRoleTypes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CourseJoinPerson", Storage="_tw_CourseJoinPersons", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_CourseJoinPerson> tw_CourseJoinPersons
		{
			get
			{
				return this._tw_CourseJoinPersons;
			}
			set
			{
				this._tw_CourseJoinPersons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_ChartBundleJoinApplicationRoleType", Storage="_tw_ChartBundleJoinApplicationRoleTypes", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_ChartBundleJoinApplicationRoleType> tw_ChartBundleJoinApplicationRoleTypes
		{
			get
			{
				return this._tw_ChartBundleJoinApplicationRoleTypes;
			}
			set
			{
				this._tw_ChartBundleJoinApplicationRoleTypes.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Volunteer", Storage="_tw_Volunteers", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_Volunteer> tw_Volunteers
		{
			get
			{
				return this._tw_Volunteers;
			}
			set
			{
				this._tw_Volunteers.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_TermJoinProgramJoinPerson", Storage="_tw_TermJoinProgramJoinPersons", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_TermJoinProgramJoinPerson> tw_TermJoinProgramJoinPersons
		{
			get
			{
				return this._tw_TermJoinProgramJoinPersons;
			}
			set
			{
				this._tw_TermJoinProgramJoinPersons.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Student", Storage="_tw_Students", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_Student> tw_Students
		{
			get
			{
				return this._tw_Students;
			}
			set
			{
				this._tw_Students.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_SubRole", Storage="_tw_SubRoles", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID")]
		public EntitySet<tw_SubRole> tw_SubRoles
		{
			get
			{
				return this._tw_SubRoles;
			}
			set
			{
				this._tw_SubRoles.Assign(value);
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
		
		private void attach_tw_Teachers(tw_Teacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_Teachers(tw_Teacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_DepartmentJoinPersons(tw_DepartmentJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_DepartmentJoinPersons(tw_DepartmentJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_Alumnus(tw_Alumnus entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_Guardians(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_Guardians(tw_Guardian entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_CourseJoinPersons(tw_CourseJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_CourseJoinPersons(tw_CourseJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
		
		private void attach_tw_ChartBundleJoinApplicationRoleTypes(tw_ChartBundleJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}
		
		private void detach_tw_ChartBundleJoinApplicationRoleTypes(tw_ChartBundleJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_Volunteers(tw_Volunteer entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}

		private void detach_tw_Volunteers(tw_Volunteer entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}

		private void detach_tw_TermJoinProgramJoinPersons(tw_TermJoinProgramJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_Students(tw_Student entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}

		private void detach_tw_Students(tw_Student entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}

		private void attach_tw_SubRoles(tw_SubRole entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = this;
		}

		private void detach_tw_SubRoles(tw_SubRole entity)
		{
			this.SendPropertyChanging();
			entity.tw_ApplicationRoleType = null;
		}
	}
}
#pragma warning restore 1591

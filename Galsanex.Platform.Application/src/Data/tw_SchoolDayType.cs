/*
 * Maps one row of dbo.tw_SchoolDayType, a titled kind of school day described by a set of bit
 * flags, and tracks it for LINQ to SQL. Scalar setters raise PropertyChanging and PropertyChanged
 * only when the value actually changes. The type owns two child collections, holiday lists and
 * school days, each created in the constructor with attach and detach callbacks. These callbacks
 * point each added child at this type and clear the pointer on each removed child. Nothing in this
 * class enforces any relation among the flags.
 */
namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SchoolDayType")]
	public class tw_SchoolDayType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Primary key. The setter has no foreign-key guard, and changing it does not rewrite the
		/// SchoolDayTypeID of children already in either collection.
		/// </summary>
		private System.Guid _SchoolDayTypeID;
		
		private string _Title;
		
		private bool _TakeDailyAttendance;
		
		private bool _TakeClassAttendance;
		
		private bool _HalfDay;
		
		private bool _DayOff;
		
		private bool _EmployeeWorkDay;
		
		private bool _Default;

		private bool _IncludeInHoursReport;

		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		/// <summary>
		/// Both collections are ready-made EntitySets rather than lazily created ones, because the
		/// getters hand out the field directly and the setters call Assign on it.
		/// </summary>
		private EntitySet<tw_HolidayList> _tw_HolidayLists;
		
		private EntitySet<tw_SchoolDay> _tw_SchoolDays;
		
		public tw_SchoolDayType()
		{
			// The Action delegates bind attach_ and detach_ to this instance. From then on, adding
			// a child to a set runs attach, and removing one runs detach.
			this._tw_HolidayLists = new EntitySet<tw_HolidayList>(new Action<tw_HolidayList>(this.attach_tw_HolidayLists), new Action<tw_HolidayList>(this.detach_tw_HolidayLists));
			this._tw_SchoolDays = new EntitySet<tw_SchoolDay>(new Action<tw_SchoolDay>(this.attach_tw_SchoolDays), new Action<tw_SchoolDay>(this.detach_tw_SchoolDays));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SchoolDayTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid SchoolDayTypeID
		{
			get
			{
				return this._SchoolDayTypeID;
			}
			set
			{
				if ((this._SchoolDayTypeID != value))
				{
					this.SendPropertyChanging();
					this._SchoolDayTypeID = value;
					this.SendPropertyChanged("SchoolDayTypeID");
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
		
		/// <summary>
		/// Each of the following flags is a non-nullable bit column. They are independent: for
		/// example, HalfDay and DayOff may both be true as far as this class is concerned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TakeDailyAttendance", DbType="Bit NOT NULL")]
		public bool TakeDailyAttendance
		{
			get
			{
				return this._TakeDailyAttendance;
			}
			set
			{
				if ((this._TakeDailyAttendance != value))
				{
					this.SendPropertyChanging();
					this._TakeDailyAttendance = value;
					this.SendPropertyChanged("TakeDailyAttendance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TakeClassAttendance", DbType="Bit NOT NULL")]
		public bool TakeClassAttendance
		{
			get
			{
				return this._TakeClassAttendance;
			}
			set
			{
				if ((this._TakeClassAttendance != value))
				{
					this.SendPropertyChanging();
					this._TakeClassAttendance = value;
					this.SendPropertyChanged("TakeClassAttendance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HalfDay", DbType="Bit NOT NULL")]
		public bool HalfDay
		{
			get
			{
				return this._HalfDay;
			}
			set
			{
				if ((this._HalfDay != value))
				{
					this.SendPropertyChanging();
					this._HalfDay = value;
					this.SendPropertyChanged("HalfDay");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DayOff", DbType="Bit NOT NULL")]
		public bool DayOff
		{
			get
			{
				return this._DayOff;
			}
			set
			{
				if ((this._DayOff != value))
				{
					this.SendPropertyChanging();
					this._DayOff = value;
					this.SendPropertyChanged("DayOff");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeWorkDay", DbType="Bit NOT NULL")]
		public bool EmployeeWorkDay
		{
			get
			{
				return this._EmployeeWorkDay;
			}
			set
			{
				if ((this._EmployeeWorkDay != value))
				{
					this.SendPropertyChanging();
					this._EmployeeWorkDay = value;
					this.SendPropertyChanged("EmployeeWorkDay");
				}
			}
		}
		
		/// <summary>
		/// Name is given as "[Default]" because DEFAULT is a reserved word in T-SQL, and the
		/// brackets make it a valid column name in generated SQL.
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
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeInHoursReport", DbType="Bit NOT NULL")]
		public bool IncludeInHoursReport
		{
			get
			{
				return this._IncludeInHoursReport;
			}
			set
			{
				if ((this._IncludeInHoursReport != value))
				{
					this.SendPropertyChanging();
					this._IncludeInHoursReport = value;
					this.SendPropertyChanged("IncludeInHoursReport");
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
		
		/// <summary>
		/// CreatedBy and ModifiedBy are nullable uniqueidentifiers, so a row may be saved without
		/// either being set.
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
		/// Children whose SchoolDayTypeID equals this row's SchoolDayTypeID. This side holds no
		/// foreign key, so the association carries no IsForeignKey flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SchoolDayType_tw_HolidayList", Storage="_tw_HolidayLists", ThisKey="SchoolDayTypeID", OtherKey="SchoolDayTypeID")]
		public EntitySet<tw_HolidayList> tw_HolidayLists
		{
			get
			{
				return this._tw_HolidayLists;
			}
			set
			{
				// Assign replaces the set's contents with the given sequence. Entities removed in
				// the process pass through detach, and entities added pass through attach.
				this._tw_HolidayLists.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SchoolDayType_tw_SchoolDay", Storage="_tw_SchoolDays", ThisKey="SchoolDayTypeID", OtherKey="SchoolDayTypeID")]
		public EntitySet<tw_SchoolDay> tw_SchoolDays
		{
			get
			{
				return this._tw_SchoolDays;
			}
			set
			{
				this._tw_SchoolDays.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The shared empty-name argument signals a change without naming the property. The
				// attach and detach callbacks also use it when a child is added or removed.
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
		/// The parent raises PropertyChanging first so it is treated as changing. It then sets the
		/// child's back-reference, which moves that child's SchoolDayTypeID to this type's key.
		/// </summary>
		private void attach_tw_HolidayLists(tw_HolidayList entity)
		{
			this.SendPropertyChanging();
			entity.tw_SchoolDayType = this;
		}
		
		/// <summary>
		/// Removing a child from the set clears its back-reference, so the child no longer points
		/// at this type.
		/// </summary>
		private void detach_tw_HolidayLists(tw_HolidayList entity)
		{
			this.SendPropertyChanging();
			entity.tw_SchoolDayType = null;
		}
		
		/// <summary>
		/// Does the same for school days as the holiday-list callbacks above: it raises changing on
		/// the parent, then sets the child's tw_SchoolDayType to this instance.
		/// </summary>
		private void attach_tw_SchoolDays(tw_SchoolDay entity)
		{
			this.SendPropertyChanging();
			entity.tw_SchoolDayType = this;
		}
		
		/// <summary>
		/// Clears the school day's back-reference when it leaves the set, mirroring
		/// detach_tw_HolidayLists.
		/// </summary>
		private void detach_tw_SchoolDays(tw_SchoolDay entity)
		{
			this.SendPropertyChanging();
			entity.tw_SchoolDayType = null;
		}
		
		/// <summary>
		/// One static instance is shared by all entities of this type. It is created once, since
		/// its empty name never varies.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
#pragma warning restore 1591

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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AttendanceStatus")]
	public partial class tw_AttendanceStatus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AttendanceStatusID;
		
		private System.Nullable<System.Guid> _AttendanceStatusGroupID;
		
		private string _Title;
		
		private string _Abbreviation;
		
		private bool _Default;
		
		private int _Order;
		
		private bool _IsExcused;
		
		private bool _MissingNote;
		
		private bool _Present;
		
		private bool _OnAttendanceReports;
		
		private bool _Active;
		
		private bool _ShowOnKey;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_AttendanceStatusGroupAutoSet> _tw_AttendanceStatusGroupAutoSets;
		
		private EntitySet<tw_AttendanceStatusGroupAutoSet> _tw_AttendanceStatusGroupAutoSets1;
		
		private EntitySet<tw_AttendanceStatusGroupAutoSet> _tw_AttendanceStatusGroupAutoSets2;
		
		private EntitySet<tw_TruancyRuleJoinAttendanceStatus> _tw_TruancyRuleJoinAttendanceStatus;
		
		private EntitySet<tw_Attendance> _tw_Attendances;
		
		private EntitySet<tw_Attendance> _tw_Attendances1;
		
		private EntityRef<tw_AttendanceStatusGroup> _tw_AttendanceStatusGroup;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnAttendanceStatusIDChanging(System.Guid value);
    partial void OnAttendanceStatusIDChanged();
    partial void OnAttendanceStatusGroupIDChanging(System.Nullable<System.Guid> value);
    partial void OnAttendanceStatusGroupIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnAbbreviationChanging(string value);
    partial void OnAbbreviationChanged();
    partial void OnDefaultChanging(bool value);
    partial void OnDefaultChanged();
    partial void OnOrderChanging(int value);
    partial void OnOrderChanged();
    partial void OnIsExcusedChanging(bool value);
    partial void OnIsExcusedChanged();
    partial void OnMissingNoteChanging(bool value);
    partial void OnMissingNoteChanged();
    partial void OnPresentChanging(bool value);
    partial void OnPresentChanged();
    partial void OnOnAttendanceReportsChanging(bool value);
    partial void OnOnAttendanceReportsChanged();
    partial void OnActiveChanging(bool value);
    partial void OnActiveChanged();
    partial void OnShowOnKeyChanging(bool value);
    partial void OnShowOnKeyChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_AttendanceStatus()
		{
			this._tw_AttendanceStatusGroupAutoSets = new EntitySet<tw_AttendanceStatusGroupAutoSet>(new Action<tw_AttendanceStatusGroupAutoSet>(this.attach_tw_AttendanceStatusGroupAutoSets), new Action<tw_AttendanceStatusGroupAutoSet>(this.detach_tw_AttendanceStatusGroupAutoSets));
			this._tw_AttendanceStatusGroupAutoSets1 = new EntitySet<tw_AttendanceStatusGroupAutoSet>(new Action<tw_AttendanceStatusGroupAutoSet>(this.attach_tw_AttendanceStatusGroupAutoSets1), new Action<tw_AttendanceStatusGroupAutoSet>(this.detach_tw_AttendanceStatusGroupAutoSets1));
			this._tw_AttendanceStatusGroupAutoSets2 = new EntitySet<tw_AttendanceStatusGroupAutoSet>(new Action<tw_AttendanceStatusGroupAutoSet>(this.attach_tw_AttendanceStatusGroupAutoSets2), new Action<tw_AttendanceStatusGroupAutoSet>(this.detach_tw_AttendanceStatusGroupAutoSets2));
			this._tw_TruancyRuleJoinAttendanceStatus = new EntitySet<tw_TruancyRuleJoinAttendanceStatus>(new Action<tw_TruancyRuleJoinAttendanceStatus>(this.attach_tw_TruancyRuleJoinAttendanceStatus), new Action<tw_TruancyRuleJoinAttendanceStatus>(this.detach_tw_TruancyRuleJoinAttendanceStatus));
			this._tw_Attendances = new EntitySet<tw_Attendance>(new Action<tw_Attendance>(this.attach_tw_Attendances), new Action<tw_Attendance>(this.detach_tw_Attendances));
			this._tw_Attendances1 = new EntitySet<tw_Attendance>(new Action<tw_Attendance>(this.attach_tw_Attendances1), new Action<tw_Attendance>(this.detach_tw_Attendances1));
			this._tw_AttendanceStatusGroup = default(EntityRef<tw_AttendanceStatusGroup>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceStatusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AttendanceStatusID
		{
			get
			{
				return this._AttendanceStatusID;
			}
			set
			{
				if ((this._AttendanceStatusID != value))
				{
					this.OnAttendanceStatusIDChanging(value);
					this.SendPropertyChanging();
					this._AttendanceStatusID = value;
					this.SendPropertyChanged("AttendanceStatusID");
					this.OnAttendanceStatusIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceStatusGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AttendanceStatusGroupID
		{
			get
			{
				return this._AttendanceStatusGroupID;
			}
			set
			{
				if ((this._AttendanceStatusGroupID != value))
				{
					if (this._tw_AttendanceStatusGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAttendanceStatusGroupIDChanging(value);
					this.SendPropertyChanging();
					this._AttendanceStatusGroupID = value;
					this.SendPropertyChanged("AttendanceStatusGroupID");
					this.OnAttendanceStatusGroupIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NVarChar(50)")]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				if ((this._Abbreviation != value))
				{
					this.OnAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
					this.OnAbbreviationChanged();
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
					this.OnDefaultChanging(value);
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
					this.OnDefaultChanged();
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
					this.OnOrderChanging(value);
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
					this.OnOrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsExcused", DbType="Bit NOT NULL")]
		public bool IsExcused
		{
			get
			{
				return this._IsExcused;
			}
			set
			{
				if ((this._IsExcused != value))
				{
					this.OnIsExcusedChanging(value);
					this.SendPropertyChanging();
					this._IsExcused = value;
					this.SendPropertyChanged("IsExcused");
					this.OnIsExcusedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MissingNote", DbType="Bit NOT NULL")]
		public bool MissingNote
		{
			get
			{
				return this._MissingNote;
			}
			set
			{
				if ((this._MissingNote != value))
				{
					this.OnMissingNoteChanging(value);
					this.SendPropertyChanging();
					this._MissingNote = value;
					this.SendPropertyChanged("MissingNote");
					this.OnMissingNoteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Present", DbType="Bit NOT NULL")]
		public bool Present
		{
			get
			{
				return this._Present;
			}
			set
			{
				if ((this._Present != value))
				{
					this.OnPresentChanging(value);
					this.SendPropertyChanging();
					this._Present = value;
					this.SendPropertyChanged("Present");
					this.OnPresentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnAttendanceReports", DbType="Bit NOT NULL")]
		public bool OnAttendanceReports
		{
			get
			{
				return this._OnAttendanceReports;
			}
			set
			{
				if ((this._OnAttendanceReports != value))
				{
					this.OnOnAttendanceReportsChanging(value);
					this.SendPropertyChanging();
					this._OnAttendanceReports = value;
					this.SendPropertyChanged("OnAttendanceReports");
					this.OnOnAttendanceReportsChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowOnKey", DbType="Bit NOT NULL")]
		public bool ShowOnKey
		{
			get
			{
				return this._ShowOnKey;
			}
			set
			{
				if ((this._ShowOnKey != value))
				{
					this.OnShowOnKeyChanging(value);
					this.SendPropertyChanging();
					this._ShowOnKey = value;
					this.SendPropertyChanged("ShowOnKey");
					this.OnShowOnKeyChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet", Storage="_tw_AttendanceStatusGroupAutoSets", ThisKey="AttendanceStatusID", OtherKey="ArrivalAttendanceStatusID")]
		public EntitySet<tw_AttendanceStatusGroupAutoSet> tw_AttendanceStatusGroupAutoSets
		{
			get
			{
				return this._tw_AttendanceStatusGroupAutoSets;
			}
			set
			{
				this._tw_AttendanceStatusGroupAutoSets.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet1", Storage="_tw_AttendanceStatusGroupAutoSets1", ThisKey="AttendanceStatusID", OtherKey="DepartureAttendanceStatusID")]
		public EntitySet<tw_AttendanceStatusGroupAutoSet> tw_AttendanceStatusGroupAutoSets1
		{
			get
			{
				return this._tw_AttendanceStatusGroupAutoSets1;
			}
			set
			{
				this._tw_AttendanceStatusGroupAutoSets1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet2", Storage="_tw_AttendanceStatusGroupAutoSets2", ThisKey="AttendanceStatusID", OtherKey="AttendanceStatusID")]
		public EntitySet<tw_AttendanceStatusGroupAutoSet> tw_AttendanceStatusGroupAutoSets2
		{
			get
			{
				return this._tw_AttendanceStatusGroupAutoSets2;
			}
			set
			{
				this._tw_AttendanceStatusGroupAutoSets2.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_TruancyRuleJoinAttendanceStatus", Storage="_tw_TruancyRuleJoinAttendanceStatus", ThisKey="AttendanceStatusID", OtherKey="AttendanceStatusID")]
		public EntitySet<tw_TruancyRuleJoinAttendanceStatus> tw_TruancyRuleJoinAttendanceStatus
		{
			get
			{
				return this._tw_TruancyRuleJoinAttendanceStatus;
			}
			set
			{
				this._tw_TruancyRuleJoinAttendanceStatus.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_Attendance", Storage="_tw_Attendances", ThisKey="AttendanceStatusID", OtherKey="ArrivalStatusID")]
		public EntitySet<tw_Attendance> tw_Attendances
		{
			get
			{
				return this._tw_Attendances;
			}
			set
			{
				this._tw_Attendances.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_Attendance1", Storage="_tw_Attendances1", ThisKey="AttendanceStatusID", OtherKey="DepartureStatusID")]
		public EntitySet<tw_Attendance> tw_Attendances1
		{
			get
			{
				return this._tw_Attendances1;
			}
			set
			{
				this._tw_Attendances1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatusGroup_tw_AttendanceStatus", Storage="_tw_AttendanceStatusGroup", ThisKey="AttendanceStatusGroupID", OtherKey="AttendanceStatusGroupID", IsForeignKey=true)]
		public tw_AttendanceStatusGroup tw_AttendanceStatusGroup
		{
			get
			{
				return this._tw_AttendanceStatusGroup.Entity;
			}
			set
			{
				tw_AttendanceStatusGroup previousValue = this._tw_AttendanceStatusGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatusGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AttendanceStatusGroup.Entity = null;
						previousValue.tw_AttendanceStatus.Remove(this);
					}
					this._tw_AttendanceStatusGroup.Entity = value;
					if ((value != null))
					{
						value.tw_AttendanceStatus.Add(this);
						this._AttendanceStatusGroupID = value.AttendanceStatusGroupID;
					}
					else
					{
						this._AttendanceStatusGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AttendanceStatusGroup");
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
		
		private void attach_tw_AttendanceStatusGroupAutoSets(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus = this;
		}
		
		private void detach_tw_AttendanceStatusGroupAutoSets(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus = null;
		}
		
		private void attach_tw_AttendanceStatusGroupAutoSets1(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus1 = this;
		}
		
		private void detach_tw_AttendanceStatusGroupAutoSets1(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus1 = null;
		}
		
		private void attach_tw_AttendanceStatusGroupAutoSets2(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus2 = this;
		}
		
		private void detach_tw_AttendanceStatusGroupAutoSets2(tw_AttendanceStatusGroupAutoSet entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus2 = null;
		}
		
		private void attach_tw_TruancyRuleJoinAttendanceStatus(tw_TruancyRuleJoinAttendanceStatus entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus = this;
		}
		
		private void detach_tw_TruancyRuleJoinAttendanceStatus(tw_TruancyRuleJoinAttendanceStatus entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatus = null;
		}
		
		private void attach_tw_Attendances(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatusArrival = this;
		}
		
		private void detach_tw_Attendances(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatusArrival = null;
		}
		
		private void attach_tw_Attendances1(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatusDeparture = this;
		}
		
		private void detach_tw_Attendances1(tw_Attendance entity)
		{
			this.SendPropertyChanging();
			entity.tw_AttendanceStatusDeparture = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Punishment")]
	public partial class tw_Punishment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _PunishmentID;
		
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.Guid _PunishmentTypeID;
		
		private string _Reason;
		
		private bool _ClearsViolation;
		
		private bool _Served;
		
		private string _ServedNote;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_AttendanceJoinPunishment> _tw_AttendanceJoinPunishments;
		
		private EntityRef<tw_PunishmentType> _tw_PunishmentType;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnPunishmentIDChanging(System.Guid value);
    partial void OnPunishmentIDChanged();
    partial void OnParentIDChanging(System.Guid value);
    partial void OnParentIDChanged();
    partial void OnParentSystemClassIDChanging(int value);
    partial void OnParentSystemClassIDChanged();
    partial void OnPunishmentTypeIDChanging(System.Guid value);
    partial void OnPunishmentTypeIDChanged();
    partial void OnReasonChanging(string value);
    partial void OnReasonChanged();
    partial void OnClearsViolationChanging(bool value);
    partial void OnClearsViolationChanged();
    partial void OnServedChanging(bool value);
    partial void OnServedChanged();
    partial void OnServedNoteChanging(string value);
    partial void OnServedNoteChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_Punishment()
		{
			this._tw_AttendanceJoinPunishments = new EntitySet<tw_AttendanceJoinPunishment>(new Action<tw_AttendanceJoinPunishment>(this.attach_tw_AttendanceJoinPunishments), new Action<tw_AttendanceJoinPunishment>(this.detach_tw_AttendanceJoinPunishments));
			this._tw_PunishmentType = default(EntityRef<tw_PunishmentType>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PunishmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid PunishmentID
		{
			get
			{
				return this._PunishmentID;
			}
			set
			{
				if ((this._PunishmentID != value))
				{
					this.OnPunishmentIDChanging(value);
					this.SendPropertyChanging();
					this._PunishmentID = value;
					this.SendPropertyChanged("PunishmentID");
					this.OnPunishmentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					this.OnParentIDChanging(value);
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
					this.OnParentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
		public int ParentSystemClassID
		{
			get
			{
				return this._ParentSystemClassID;
			}
			set
			{
				if ((this._ParentSystemClassID != value))
				{
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
					this.OnParentSystemClassIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PunishmentTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PunishmentTypeID
		{
			get
			{
				return this._PunishmentTypeID;
			}
			set
			{
				if ((this._PunishmentTypeID != value))
				{
					if (this._tw_PunishmentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPunishmentTypeIDChanging(value);
					this.SendPropertyChanging();
					this._PunishmentTypeID = value;
					this.SendPropertyChanged("PunishmentTypeID");
					this.OnPunishmentTypeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reason", DbType="NVarChar(MAX)")]
		public string Reason
		{
			get
			{
				return this._Reason;
			}
			set
			{
				if ((this._Reason != value))
				{
					this.OnReasonChanging(value);
					this.SendPropertyChanging();
					this._Reason = value;
					this.SendPropertyChanged("Reason");
					this.OnReasonChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClearsViolation", DbType="Bit NOT NULL")]
		public bool ClearsViolation
		{
			get
			{
				return this._ClearsViolation;
			}
			set
			{
				if ((this._ClearsViolation != value))
				{
					this.OnClearsViolationChanging(value);
					this.SendPropertyChanging();
					this._ClearsViolation = value;
					this.SendPropertyChanged("ClearsViolation");
					this.OnClearsViolationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Served", DbType="Bit NOT NULL")]
		public bool Served
		{
			get
			{
				return this._Served;
			}
			set
			{
				if ((this._Served != value))
				{
					this.OnServedChanging(value);
					this.SendPropertyChanging();
					this._Served = value;
					this.SendPropertyChanged("Served");
					this.OnServedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServedNote", DbType="NVarChar(MAX)")]
		public string ServedNote
		{
			get
			{
				return this._ServedNote;
			}
			set
			{
				if ((this._ServedNote != value))
				{
					this.OnServedNoteChanging(value);
					this.SendPropertyChanging();
					this._ServedNote = value;
					this.SendPropertyChanged("ServedNote");
					this.OnServedNoteChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Punishment_tw_AttendanceJoinPunishment", Storage="_tw_AttendanceJoinPunishments", ThisKey="PunishmentID", OtherKey="PunishmentID")]
		public EntitySet<tw_AttendanceJoinPunishment> tw_AttendanceJoinPunishments
		{
			get
			{
				return this._tw_AttendanceJoinPunishments;
			}
			set
			{
				this._tw_AttendanceJoinPunishments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PunishmentType_tw_Punishment", Storage="_tw_PunishmentType", ThisKey="PunishmentTypeID", OtherKey="PunishmentTypeID", IsForeignKey=true)]
		public tw_PunishmentType tw_PunishmentType
		{
			get
			{
				return this._tw_PunishmentType.Entity;
			}
			set
			{
				tw_PunishmentType previousValue = this._tw_PunishmentType.Entity;
				if (((previousValue != value) 
							|| (this._tw_PunishmentType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_PunishmentType.Entity = null;
						previousValue.tw_Punishments.Remove(this);
					}
					this._tw_PunishmentType.Entity = value;
					if ((value != null))
					{
						value.tw_Punishments.Add(this);
						this._PunishmentTypeID = value.PunishmentTypeID;
					}
					else
					{
						this._PunishmentTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_PunishmentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Punishment", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
		public tw_SystemClass tw_SystemClass
		{
			get
			{
				return this._tw_SystemClass.Entity;
			}
			set
			{
				tw_SystemClass previousValue = this._tw_SystemClass.Entity;
				if (((previousValue != value) 
							|| (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SystemClass.Entity = null;
						previousValue.tw_Punishments.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Punishments.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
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
		
		private void attach_tw_AttendanceJoinPunishments(tw_AttendanceJoinPunishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Punishment = this;
		}
		
		private void detach_tw_AttendanceJoinPunishments(tw_AttendanceJoinPunishment entity)
		{
			this.SendPropertyChanging();
			entity.tw_Punishment = null;
		}
	}
}
#pragma warning restore 1591

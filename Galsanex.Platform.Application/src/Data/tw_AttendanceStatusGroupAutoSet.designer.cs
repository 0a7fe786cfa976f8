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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AttendanceStatusGroupAutoSet")]
	public partial class tw_AttendanceStatusGroupAutoSet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AttendanceStatusGroupAutoSetID;
		
		private string _OnType;
		
		private System.Guid _AttendanceStatusID;
		
		private System.Nullable<System.Guid> _ArrivalAttendanceStatusID;
		
		private bool _CanChangeArrival;
		
		private System.Nullable<System.Guid> _DepartureAttendanceStatusID;
		
		private bool _CanChangeDeparture;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus;
		
		private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus1;
		
		private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus2;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnAttendanceStatusGroupAutoSetIDChanging(System.Guid value);
    partial void OnAttendanceStatusGroupAutoSetIDChanged();
    partial void OnOnTypeChanging(string value);
    partial void OnOnTypeChanged();
    partial void OnAttendanceStatusIDChanging(System.Guid value);
    partial void OnAttendanceStatusIDChanged();
    partial void OnArrivalAttendanceStatusIDChanging(System.Nullable<System.Guid> value);
    partial void OnArrivalAttendanceStatusIDChanged();
    partial void OnCanChangeArrivalChanging(bool value);
    partial void OnCanChangeArrivalChanged();
    partial void OnDepartureAttendanceStatusIDChanging(System.Nullable<System.Guid> value);
    partial void OnDepartureAttendanceStatusIDChanged();
    partial void OnCanChangeDepartureChanging(bool value);
    partial void OnCanChangeDepartureChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    #endregion
		
		public tw_AttendanceStatusGroupAutoSet()
		{
			this._tw_AttendanceStatus = default(EntityRef<tw_AttendanceStatus>);
			this._tw_AttendanceStatus1 = default(EntityRef<tw_AttendanceStatus>);
			this._tw_AttendanceStatus2 = default(EntityRef<tw_AttendanceStatus>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceStatusGroupAutoSetID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AttendanceStatusGroupAutoSetID
		{
			get
			{
				return this._AttendanceStatusGroupAutoSetID;
			}
			set
			{
				if ((this._AttendanceStatusGroupAutoSetID != value))
				{
					this.OnAttendanceStatusGroupAutoSetIDChanging(value);
					this.SendPropertyChanging();
					this._AttendanceStatusGroupAutoSetID = value;
					this.SendPropertyChanged("AttendanceStatusGroupAutoSetID");
					this.OnAttendanceStatusGroupAutoSetIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string OnType
		{
			get
			{
				return this._OnType;
			}
			set
			{
				if ((this._OnType != value))
				{
					this.OnOnTypeChanging(value);
					this.SendPropertyChanging();
					this._OnType = value;
					this.SendPropertyChanged("OnType");
					this.OnOnTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttendanceStatusID", DbType="UniqueIdentifier NOT NULL")]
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
					if (this._tw_AttendanceStatus2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAttendanceStatusIDChanging(value);
					this.SendPropertyChanging();
					this._AttendanceStatusID = value;
					this.SendPropertyChanged("AttendanceStatusID");
					this.OnAttendanceStatusIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArrivalAttendanceStatusID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ArrivalAttendanceStatusID
		{
			get
			{
				return this._ArrivalAttendanceStatusID;
			}
			set
			{
				if ((this._ArrivalAttendanceStatusID != value))
				{
					if (this._tw_AttendanceStatus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnArrivalAttendanceStatusIDChanging(value);
					this.SendPropertyChanging();
					this._ArrivalAttendanceStatusID = value;
					this.SendPropertyChanged("ArrivalAttendanceStatusID");
					this.OnArrivalAttendanceStatusIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanChangeArrival", DbType="Bit NOT NULL")]
		public bool CanChangeArrival
		{
			get
			{
				return this._CanChangeArrival;
			}
			set
			{
				if ((this._CanChangeArrival != value))
				{
					this.OnCanChangeArrivalChanging(value);
					this.SendPropertyChanging();
					this._CanChangeArrival = value;
					this.SendPropertyChanged("CanChangeArrival");
					this.OnCanChangeArrivalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartureAttendanceStatusID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DepartureAttendanceStatusID
		{
			get
			{
				return this._DepartureAttendanceStatusID;
			}
			set
			{
				if ((this._DepartureAttendanceStatusID != value))
				{
					if (this._tw_AttendanceStatus1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDepartureAttendanceStatusIDChanging(value);
					this.SendPropertyChanging();
					this._DepartureAttendanceStatusID = value;
					this.SendPropertyChanged("DepartureAttendanceStatusID");
					this.OnDepartureAttendanceStatusIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanChangeDeparture", DbType="Bit NOT NULL")]
		public bool CanChangeDeparture
		{
			get
			{
				return this._CanChangeDeparture;
			}
			set
			{
				if ((this._CanChangeDeparture != value))
				{
					this.OnCanChangeDepartureChanging(value);
					this.SendPropertyChanging();
					this._CanChangeDeparture = value;
					this.SendPropertyChanged("CanChangeDeparture");
					this.OnCanChangeDepartureChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet", Storage="_tw_AttendanceStatus", ThisKey="ArrivalAttendanceStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
		public tw_AttendanceStatus tw_AttendanceStatus
		{
			get
			{
				return this._tw_AttendanceStatus.Entity;
			}
			set
			{
				tw_AttendanceStatus previousValue = this._tw_AttendanceStatus.Entity;
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AttendanceStatus.Entity = null;
						previousValue.tw_AttendanceStatusGroupAutoSets.Remove(this);
					}
					this._tw_AttendanceStatus.Entity = value;
					if ((value != null))
					{
						value.tw_AttendanceStatusGroupAutoSets.Add(this);
						this._ArrivalAttendanceStatusID = value.AttendanceStatusID;
					}
					else
					{
						this._ArrivalAttendanceStatusID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AttendanceStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet1", Storage="_tw_AttendanceStatus1", ThisKey="DepartureAttendanceStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
		public tw_AttendanceStatus tw_AttendanceStatus1
		{
			get
			{
				return this._tw_AttendanceStatus1.Entity;
			}
			set
			{
				tw_AttendanceStatus previousValue = this._tw_AttendanceStatus1.Entity;
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatus1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AttendanceStatus1.Entity = null;
						previousValue.tw_AttendanceStatusGroupAutoSets1.Remove(this);
					}
					this._tw_AttendanceStatus1.Entity = value;
					if ((value != null))
					{
						value.tw_AttendanceStatusGroupAutoSets1.Add(this);
						this._DepartureAttendanceStatusID = value.AttendanceStatusID;
					}
					else
					{
						this._DepartureAttendanceStatusID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_AttendanceStatus1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_AttendanceStatusGroupAutoSet2", Storage="_tw_AttendanceStatus2", ThisKey="AttendanceStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
		public tw_AttendanceStatus tw_AttendanceStatus2
		{
			get
			{
				return this._tw_AttendanceStatus2.Entity;
			}
			set
			{
				tw_AttendanceStatus previousValue = this._tw_AttendanceStatus2.Entity;
				if (((previousValue != value) 
							|| (this._tw_AttendanceStatus2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_AttendanceStatus2.Entity = null;
						previousValue.tw_AttendanceStatusGroupAutoSets2.Remove(this);
					}
					this._tw_AttendanceStatus2.Entity = value;
					if ((value != null))
					{
						value.tw_AttendanceStatusGroupAutoSets2.Add(this);
						this._AttendanceStatusID = value.AttendanceStatusID;
					}
					else
					{
						this._AttendanceStatusID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_AttendanceStatus2");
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
	}
}
#pragma warning restore 1591

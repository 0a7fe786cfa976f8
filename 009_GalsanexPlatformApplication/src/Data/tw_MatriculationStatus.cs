using System;

namespace Galsanex.Platform.Application.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Maps to dbo.tw_MatriculationStatus, the row that MatriculationStatus reads and writes; one column for each
    /// DataField property of MatriculationStatus.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MatriculationStatus")]
    public partial class tw_MatriculationStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private System.Guid _MatriculationStatusID;

        private string _Title;

        private string _UniqueCode;

        private bool _Graduated;

        private bool _Withdrawn;

        private bool _IncludeInAttendance;

        private bool _Default;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_AdmissionDetail> _tw_AdmissionDetails;

        private EntitySet<tw_AdmissionLog> _tw_AdmissionLogs;

        private EntitySet<tw_AdmissionLog> _tw_AdmissionLogs1;

        public tw_MatriculationStatus()
        {
            this._tw_AdmissionDetails = new EntitySet<tw_AdmissionDetail>(new Action<tw_AdmissionDetail>(this.attach_tw_AdmissionDetails), new Action<tw_AdmissionDetail>(this.detach_tw_AdmissionDetails));
            this._tw_AdmissionLogs = new EntitySet<tw_AdmissionLog>(new Action<tw_AdmissionLog>(this.attach_tw_AdmissionLogs), new Action<tw_AdmissionLog>(this.detach_tw_AdmissionLogs));
            this._tw_AdmissionLogs1 = new EntitySet<tw_AdmissionLog>(new Action<tw_AdmissionLog>(this.attach_tw_AdmissionLogs1), new Action<tw_AdmissionLog>(this.detach_tw_AdmissionLogs1));
        }

        [Column(Storage="_MatriculationStatusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MatriculationStatusID
        {
            get
            {
                return this._MatriculationStatusID;
            }
            set
            {
                if ((this._MatriculationStatusID != value))
                {
                    this.SendPropertyChanging();
                    this._MatriculationStatusID = value;
                    this.SendPropertyChanged("MatriculationStatusID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_UniqueCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string UniqueCode
        {
            get
            {
                return this._UniqueCode;
            }
            set
            {
                if ((this._UniqueCode != value))
                {
                    this.SendPropertyChanging();
                    this._UniqueCode = value;
                    this.SendPropertyChanged("UniqueCode");
                }
            }
        }

        [Column(Storage="_Graduated", DbType="Bit NOT NULL")]
        public bool Graduated
        {
            get
            {
                return this._Graduated;
            }
            set
            {
                if ((this._Graduated != value))
                {
                    this.SendPropertyChanging();
                    this._Graduated = value;
                    this.SendPropertyChanged("Graduated");
                }
            }
        }

        [Column(Storage="_Withdrawn", DbType="Bit NOT NULL")]
        public bool Withdrawn
        {
            get
            {
                return this._Withdrawn;
            }
            set
            {
                if ((this._Withdrawn != value))
                {
                    this.SendPropertyChanging();
                    this._Withdrawn = value;
                    this.SendPropertyChanged("Withdrawn");
                }
            }
        }

        [Column(Storage="_IncludeInAttendance", DbType="Bit NOT NULL")]
        public bool IncludeInAttendance
        {
            get
            {
                return this._IncludeInAttendance;
            }
            set
            {
                if ((this._IncludeInAttendance != value))
                {
                    this.SendPropertyChanging();
                    this._IncludeInAttendance = value;
                    this.SendPropertyChanged("IncludeInAttendance");
                }
            }
        }

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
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

        [Column(Storage="_Order", Name="[Order]", DbType="Int NOT NULL")]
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

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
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

        [Column(Storage="_Created", DbType="DateTime NOT NULL")]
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

        [Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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

        [Column(Storage="_Modified", DbType="DateTime NOT NULL")]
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

        [Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionDetail", Storage="_tw_AdmissionDetails", ThisKey="MatriculationStatusID", OtherKey="MatriculationStatusID")]
        public EntitySet<tw_AdmissionDetail> tw_AdmissionDetails
        {
            get
            {
                return this._tw_AdmissionDetails;
            }
            set
            {
                this._tw_AdmissionDetails.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionLog", Storage="_tw_AdmissionLogs", ThisKey="MatriculationStatusID", OtherKey="MatriculationStatusID")]
        public EntitySet<tw_AdmissionLog> tw_AdmissionLogs
        {
            get
            {
                return this._tw_AdmissionLogs;
            }
            set
            {
                this._tw_AdmissionLogs.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionLog1", Storage="_tw_AdmissionLogs1", ThisKey="MatriculationStatusID", OtherKey="LeftStatusID")]
        public EntitySet<tw_AdmissionLog> tw_AdmissionLogs1
        {
            get
            {
                return this._tw_AdmissionLogs1;
            }
            set
            {
                this._tw_AdmissionLogs1.Assign(value);
            }
        }

        private void attach_tw_AdmissionDetails(tw_AdmissionDetail entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatus = this;
        }

        private void detach_tw_AdmissionDetails(tw_AdmissionDetail entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatus = null;
        }

        private void attach_tw_AdmissionLogs(tw_AdmissionLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatusStart = this;
        }

        private void detach_tw_AdmissionLogs(tw_AdmissionLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatusStart = null;
        }

        private void attach_tw_AdmissionLogs1(tw_AdmissionLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatusLeft = this;
        }

        private void detach_tw_AdmissionLogs1(tw_AdmissionLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_MatriculationStatusLeft = null;
        }
    }
}

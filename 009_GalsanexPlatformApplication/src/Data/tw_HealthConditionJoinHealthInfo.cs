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
    /// Maps to dbo.tw_HealthConditionJoinHealthInfo, the row that HealthConditionJoinHealthInfo reads and writes; one column for each
    /// DataField property of HealthConditionJoinHealthInfo.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthConditionJoinHealthInfo")]
    public partial class tw_HealthConditionJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _HealthConditionJoinHealthInfoID;

        private System.Guid _HealthConditionID;

        private System.Guid _HealthInfoID;

        private int _Severity;

        private string _Symptoms;

        private string _Treatment;

        private string _Verified;

        private string _Notes;

        private bool _ContactPhysician;

        private bool _ContactGuardian;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_HealthInfo> _tw_HealthInfo;

        private EntityRef<tw_HealthCondition> _tw_HealthCondition;

        public tw_HealthConditionJoinHealthInfo()
        {
            this._tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
            this._tw_HealthCondition = default(EntityRef<tw_HealthCondition>);
        }

        [Column(Storage="_HealthConditionJoinHealthInfoID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid HealthConditionJoinHealthInfoID
        {
            get
            {
                return this._HealthConditionJoinHealthInfoID;
            }
            set
            {
                if ((this._HealthConditionJoinHealthInfoID != value))
                {
                    this.SendPropertyChanging();
                    this._HealthConditionJoinHealthInfoID = value;
                    this.SendPropertyChanged("HealthConditionJoinHealthInfoID");
                }
            }
        }

        [Column(Storage="_HealthConditionID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid HealthConditionID
        {
            get
            {
                return this._HealthConditionID;
            }
            set
            {
                if ((this._HealthConditionID != value))
                {
                    if (this._tw_HealthCondition.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._HealthConditionID = value;
                    this.SendPropertyChanged("HealthConditionID");
                }
            }
        }

        [Column(Storage="_HealthInfoID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid HealthInfoID
        {
            get
            {
                return this._HealthInfoID;
            }
            set
            {
                if ((this._HealthInfoID != value))
                {
                    if (this._tw_HealthInfo.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._HealthInfoID = value;
                    this.SendPropertyChanged("HealthInfoID");
                }
            }
        }

        [Column(Storage="_Severity", DbType="Int NOT NULL")]
        public int Severity
        {
            get
            {
                return this._Severity;
            }
            set
            {
                if ((this._Severity != value))
                {
                    this.SendPropertyChanging();
                    this._Severity = value;
                    this.SendPropertyChanged("Severity");
                }
            }
        }

        [Column(Storage="_Symptoms", DbType="NVarChar(MAX)")]
        public string Symptoms
        {
            get
            {
                return this._Symptoms;
            }
            set
            {
                if ((this._Symptoms != value))
                {
                    this.SendPropertyChanging();
                    this._Symptoms = value;
                    this.SendPropertyChanged("Symptoms");
                }
            }
        }

        [Column(Storage="_Treatment", DbType="NVarChar(MAX)")]
        public string Treatment
        {
            get
            {
                return this._Treatment;
            }
            set
            {
                if ((this._Treatment != value))
                {
                    this.SendPropertyChanging();
                    this._Treatment = value;
                    this.SendPropertyChanged("Treatment");
                }
            }
        }

        [Column(Storage="_Verified", DbType="NVarChar(50)")]
        public string Verified
        {
            get
            {
                return this._Verified;
            }
            set
            {
                if ((this._Verified != value))
                {
                    this.SendPropertyChanging();
                    this._Verified = value;
                    this.SendPropertyChanged("Verified");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(MAX)")]
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if ((this._Notes != value))
                {
                    this.SendPropertyChanging();
                    this._Notes = value;
                    this.SendPropertyChanged("Notes");
                }
            }
        }

        [Column(Storage="_ContactPhysician", DbType="Bit NOT NULL")]
        public bool ContactPhysician
        {
            get
            {
                return this._ContactPhysician;
            }
            set
            {
                if ((this._ContactPhysician != value))
                {
                    this.SendPropertyChanging();
                    this._ContactPhysician = value;
                    this.SendPropertyChanged("ContactPhysician");
                }
            }
        }

        [Column(Storage="_ContactGuardian", DbType="Bit NOT NULL")]
        public bool ContactGuardian
        {
            get
            {
                return this._ContactGuardian;
            }
            set
            {
                if ((this._ContactGuardian != value))
                {
                    this.SendPropertyChanging();
                    this._ContactGuardian = value;
                    this.SendPropertyChanged("ContactGuardian");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthConditionJoinHealthInfo", Storage="_tw_HealthInfo", ThisKey="HealthInfoID", OtherKey="HealthInfoID", IsForeignKey=true)]
        public tw_HealthInfo tw_HealthInfo
        {
            get
            {
                return this._tw_HealthInfo.Entity;
            }
            set
            {
                tw_HealthInfo previousValue = this._tw_HealthInfo.Entity;
                if (((previousValue != value)
                            || (this._tw_HealthInfo.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_HealthInfo.Entity = null;
                        previousValue.tw_HealthConditionJoinHealthInfos.Remove(this);
                    }
                    this._tw_HealthInfo.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HealthConditionJoinHealthInfos.Add(this);
                        this._HealthInfoID = value.HealthInfoID;
                    }
                    else
                    {
                        this._HealthInfoID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_HealthInfo");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthCondition_tw_HealthConditionJoinHealthInfo", Storage="_tw_HealthCondition", ThisKey="HealthConditionID", OtherKey="HealthConditionID", IsForeignKey=true)]
        public tw_HealthCondition tw_HealthCondition
        {
            get
            {
                return this._tw_HealthCondition.Entity;
            }
            set
            {
                tw_HealthCondition previousValue = this._tw_HealthCondition.Entity;
                if (((previousValue != value)
                            || (this._tw_HealthCondition.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_HealthCondition.Entity = null;
                        previousValue.tw_HealthConditionJoinHealthInfos.Remove(this);
                    }
                    this._tw_HealthCondition.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HealthConditionJoinHealthInfos.Add(this);
                        this._HealthConditionID = value.HealthConditionID;
                    }
                    else
                    {
                        this._HealthConditionID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_HealthCondition");
                }
            }
        }
    }
}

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
    /// Maps to dbo.tw_HealthMedicationCategoryJoinHealthInfo, the row that HealthMedicationCategoryJoinHealthInfo reads and writes; one column for each
    /// DataField property of HealthMedicationCategoryJoinHealthInfo.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthMedicationCategoryJoinHealthInfo")]
    public partial class tw_HealthMedicationCategoryJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _HealthMedicationCategoryJoinHealthInfoID;

        private System.Guid _HealthMedicationCategoryID;

        private System.Guid _HealthInfoID;

        private System.Nullable<System.Guid> _HealthConditionJoinHealthInfoID;

        private string _MedicationName;

        private string _Type;

        private string _Form;

        private string _Verified;

        private string _Instructions;

        private string _Frequency;

        private string _Warnings;

        private string _SideEffects;

        private string _PrescribedDate;

        private string _ExpirationDate;

        private bool _Refridgerate;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_HealthInfo> _tw_HealthInfo;

        private EntityRef<tw_HealthMedicationCategory> _tw_HealthMedicationCategory;

        public tw_HealthMedicationCategoryJoinHealthInfo()
        {
            this._tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
            this._tw_HealthMedicationCategory = default(EntityRef<tw_HealthMedicationCategory>);
        }

        [Column(Storage="_HealthMedicationCategoryJoinHealthInfoID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid HealthMedicationCategoryJoinHealthInfoID
        {
            get
            {
                return this._HealthMedicationCategoryJoinHealthInfoID;
            }
            set
            {
                if ((this._HealthMedicationCategoryJoinHealthInfoID != value))
                {
                    this.SendPropertyChanging();
                    this._HealthMedicationCategoryJoinHealthInfoID = value;
                    this.SendPropertyChanged("HealthMedicationCategoryJoinHealthInfoID");
                }
            }
        }

        [Column(Storage="_HealthMedicationCategoryID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid HealthMedicationCategoryID
        {
            get
            {
                return this._HealthMedicationCategoryID;
            }
            set
            {
                if ((this._HealthMedicationCategoryID != value))
                {
                    if (this._tw_HealthMedicationCategory.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._HealthMedicationCategoryID = value;
                    this.SendPropertyChanged("HealthMedicationCategoryID");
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

        [Column(Storage="_HealthConditionJoinHealthInfoID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> HealthConditionJoinHealthInfoID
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

        [Column(Storage="_MedicationName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string MedicationName
        {
            get
            {
                return this._MedicationName;
            }
            set
            {
                if ((this._MedicationName != value))
                {
                    this.SendPropertyChanging();
                    this._MedicationName = value;
                    this.SendPropertyChanged("MedicationName");
                }
            }
        }

        [Column(Storage="_Type", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if ((this._Type != value))
                {
                    this.SendPropertyChanging();
                    this._Type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }

        [Column(Storage="_Form", DbType="NVarChar(50)")]
        public string Form
        {
            get
            {
                return this._Form;
            }
            set
            {
                if ((this._Form != value))
                {
                    this.SendPropertyChanging();
                    this._Form = value;
                    this.SendPropertyChanged("Form");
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

        [Column(Storage="_Instructions", DbType="NVarChar(MAX)")]
        public string Instructions
        {
            get
            {
                return this._Instructions;
            }
            set
            {
                if ((this._Instructions != value))
                {
                    this.SendPropertyChanging();
                    this._Instructions = value;
                    this.SendPropertyChanged("Instructions");
                }
            }
        }

        [Column(Storage="_Frequency", DbType="NVarChar(255)")]
        public string Frequency
        {
            get
            {
                return this._Frequency;
            }
            set
            {
                if ((this._Frequency != value))
                {
                    this.SendPropertyChanging();
                    this._Frequency = value;
                    this.SendPropertyChanged("Frequency");
                }
            }
        }

        [Column(Storage="_Warnings", DbType="NVarChar(255)")]
        public string Warnings
        {
            get
            {
                return this._Warnings;
            }
            set
            {
                if ((this._Warnings != value))
                {
                    this.SendPropertyChanging();
                    this._Warnings = value;
                    this.SendPropertyChanged("Warnings");
                }
            }
        }

        [Column(Storage="_SideEffects", DbType="NVarChar(255)")]
        public string SideEffects
        {
            get
            {
                return this._SideEffects;
            }
            set
            {
                if ((this._SideEffects != value))
                {
                    this.SendPropertyChanging();
                    this._SideEffects = value;
                    this.SendPropertyChanged("SideEffects");
                }
            }
        }

        [Column(Storage="_PrescribedDate", DbType="NVarChar(50)")]
        public string PrescribedDate
        {
            get
            {
                return this._PrescribedDate;
            }
            set
            {
                if ((this._PrescribedDate != value))
                {
                    this.SendPropertyChanging();
                    this._PrescribedDate = value;
                    this.SendPropertyChanged("PrescribedDate");
                }
            }
        }

        [Column(Storage="_ExpirationDate", DbType="NVarChar(50)")]
        public string ExpirationDate
        {
            get
            {
                return this._ExpirationDate;
            }
            set
            {
                if ((this._ExpirationDate != value))
                {
                    this.SendPropertyChanging();
                    this._ExpirationDate = value;
                    this.SendPropertyChanged("ExpirationDate");
                }
            }
        }

        [Column(Storage="_Refridgerate", DbType="Bit NOT NULL")]
        public bool Refridgerate
        {
            get
            {
                return this._Refridgerate;
            }
            set
            {
                if ((this._Refridgerate != value))
                {
                    this.SendPropertyChanging();
                    this._Refridgerate = value;
                    this.SendPropertyChanged("Refridgerate");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthInfo_tw_HealthMedicationCategoryJoinHealthInfo", Storage="_tw_HealthInfo", ThisKey="HealthInfoID", OtherKey="HealthInfoID", IsForeignKey=true)]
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
                        previousValue.tw_HealthMedicationCategoryJoinHealthInfos.Remove(this);
                    }
                    this._tw_HealthInfo.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HealthMedicationCategoryJoinHealthInfos.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthMedicationCategory_tw_HealthMedicationCategoryJoinHealthInfo", Storage="_tw_HealthMedicationCategory", ThisKey="HealthMedicationCategoryID", OtherKey="HealthMedicationCategoryID", IsForeignKey=true)]
        public tw_HealthMedicationCategory tw_HealthMedicationCategory
        {
            get
            {
                return this._tw_HealthMedicationCategory.Entity;
            }
            set
            {
                tw_HealthMedicationCategory previousValue = this._tw_HealthMedicationCategory.Entity;
                if (((previousValue != value)
                            || (this._tw_HealthMedicationCategory.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_HealthMedicationCategory.Entity = null;
                        previousValue.tw_HealthMedicationCategoryJoinHealthInfos.Remove(this);
                    }
                    this._tw_HealthMedicationCategory.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HealthMedicationCategoryJoinHealthInfos.Add(this);
                        this._HealthMedicationCategoryID = value.HealthMedicationCategoryID;
                    }
                    else
                    {
                        this._HealthMedicationCategoryID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_HealthMedicationCategory");
                }
            }
        }
    }
}

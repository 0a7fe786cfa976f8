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
    /// Maps to dbo.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, the row that EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod reads and writes; one column for each
    /// DataField property of EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod")]
    public partial class tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID;

        private System.Guid _RegistrationJoinAssessmentPeriodID;

        private System.Guid _EvaluationMatrixItemID;

        private System.Nullable<System.Guid> _EvaluationMatrixScaleItemID;

        private string _Description;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriod;

        public tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()
        {
            this._tw_RegistrationJoinAssessmentPeriod = default(EntityRef<tw_RegistrationJoinAssessmentPeriod>);
        }

        [Column(Storage="_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID
        {
            get
            {
                return this._EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID;
            }
            set
            {
                if ((this._EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID = value;
                    this.SendPropertyChanged("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID");
                }
            }
        }

        [Column(Storage="_RegistrationJoinAssessmentPeriodID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid RegistrationJoinAssessmentPeriodID
        {
            get
            {
                return this._RegistrationJoinAssessmentPeriodID;
            }
            set
            {
                if ((this._RegistrationJoinAssessmentPeriodID != value))
                {
                    if (this._tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._RegistrationJoinAssessmentPeriodID = value;
                    this.SendPropertyChanged("RegistrationJoinAssessmentPeriodID");
                }
            }
        }

        [Column(Storage="_EvaluationMatrixItemID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid EvaluationMatrixItemID
        {
            get
            {
                return this._EvaluationMatrixItemID;
            }
            set
            {
                if ((this._EvaluationMatrixItemID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixItemID = value;
                    this.SendPropertyChanged("EvaluationMatrixItemID");
                }
            }
        }

        [Column(Storage="_EvaluationMatrixScaleItemID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> EvaluationMatrixScaleItemID
        {
            get
            {
                return this._EvaluationMatrixScaleItemID;
            }
            set
            {
                if ((this._EvaluationMatrixScaleItemID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixScaleItemID = value;
                    this.SendPropertyChanged("EvaluationMatrixScaleItemID");
                }
            }
        }

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RegistrationJoinAssessmentPeriod_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod", Storage="_tw_RegistrationJoinAssessmentPeriod", ThisKey="RegistrationJoinAssessmentPeriodID", OtherKey="RegistrationJoinAssessmentPeriodID", IsForeignKey=true)]
        public tw_RegistrationJoinAssessmentPeriod tw_RegistrationJoinAssessmentPeriod
        {
            get
            {
                return this._tw_RegistrationJoinAssessmentPeriod.Entity;
            }
            set
            {
                tw_RegistrationJoinAssessmentPeriod previousValue = this._tw_RegistrationJoinAssessmentPeriod.Entity;
                if (((previousValue != value)
                            || (this._tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_RegistrationJoinAssessmentPeriod.Entity = null;
                        previousValue.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Remove(this);
                    }
                    this._tw_RegistrationJoinAssessmentPeriod.Entity = value;
                    if ((value != null))
                    {
                        value.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Add(this);
                        this._RegistrationJoinAssessmentPeriodID = value.RegistrationJoinAssessmentPeriodID;
                    }
                    else
                    {
                        this._RegistrationJoinAssessmentPeriodID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_RegistrationJoinAssessmentPeriod");
                }
            }
        }
    }
}

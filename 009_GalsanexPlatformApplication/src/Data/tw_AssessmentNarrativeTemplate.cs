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
    /// Maps to dbo.tw_AssessmentNarrativeTemplate, the row that AssessmentNarrativeTemplate reads and writes; one column for each
    /// DataField property of AssessmentNarrativeTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AssessmentNarrativeTemplate")]
    public partial class tw_AssessmentNarrativeTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AssessmentNarrativeTemplateID;

        private System.Guid _AssessmentNarrativeTypeID;

        private string _Text;

        private string _ReportKey;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_AssessmentNarrativeType> _tw_AssessmentNarrativeType;

        public tw_AssessmentNarrativeTemplate()
        {
            this._tw_AssessmentNarrativeType = default(EntityRef<tw_AssessmentNarrativeType>);
        }

        [Column(Storage="_AssessmentNarrativeTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AssessmentNarrativeTemplateID
        {
            get
            {
                return this._AssessmentNarrativeTemplateID;
            }
            set
            {
                if ((this._AssessmentNarrativeTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentNarrativeTemplateID = value;
                    this.SendPropertyChanged("AssessmentNarrativeTemplateID");
                }
            }
        }

        [Column(Storage="_AssessmentNarrativeTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AssessmentNarrativeTypeID
        {
            get
            {
                return this._AssessmentNarrativeTypeID;
            }
            set
            {
                if ((this._AssessmentNarrativeTypeID != value))
                {
                    if (this._tw_AssessmentNarrativeType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AssessmentNarrativeTypeID = value;
                    this.SendPropertyChanged("AssessmentNarrativeTypeID");
                }
            }
        }

        [Column(Storage="_Text", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                if ((this._Text != value))
                {
                    this.SendPropertyChanging();
                    this._Text = value;
                    this.SendPropertyChanged("Text");
                }
            }
        }

        [Column(Storage="_ReportKey", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string ReportKey
        {
            get
            {
                return this._ReportKey;
            }
            set
            {
                if ((this._ReportKey != value))
                {
                    this.SendPropertyChanging();
                    this._ReportKey = value;
                    this.SendPropertyChanged("ReportKey");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentNarrativeType_tw_AssessmentNarrativeTemplate", Storage="_tw_AssessmentNarrativeType", ThisKey="AssessmentNarrativeTypeID", OtherKey="AssessmentNarrativeTypeID", IsForeignKey=true)]
        public tw_AssessmentNarrativeType tw_AssessmentNarrativeType
        {
            get
            {
                return this._tw_AssessmentNarrativeType.Entity;
            }
            set
            {
                tw_AssessmentNarrativeType previousValue = this._tw_AssessmentNarrativeType.Entity;
                if (((previousValue != value)
                            || (this._tw_AssessmentNarrativeType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AssessmentNarrativeType.Entity = null;
                        previousValue.tw_AssessmentNarrativeTemplates.Remove(this);
                    }
                    this._tw_AssessmentNarrativeType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AssessmentNarrativeTemplates.Add(this);
                        this._AssessmentNarrativeTypeID = value.AssessmentNarrativeTypeID;
                    }
                    else
                    {
                        this._AssessmentNarrativeTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_AssessmentNarrativeType");
                }
            }
        }
    }
}

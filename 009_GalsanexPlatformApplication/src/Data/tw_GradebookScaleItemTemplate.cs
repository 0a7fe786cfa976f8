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
    /// Maps to dbo.tw_GradebookScaleItemTemplate, the row that GradebookScaleItemTemplate reads and writes; one column for each
    /// DataField property of GradebookScaleItemTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookScaleItemTemplate")]
    public partial class tw_GradebookScaleItemTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _GradebookScaleItemTemplateID;

        private System.Guid _GradebookScaleTemplateID;

        private string _Abbreviation;

        private decimal _AtLeast;

        private decimal _WhenEntered;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_GradebookScaleTemplate> _tw_GradebookScaleTemplate;

        public tw_GradebookScaleItemTemplate()
        {
            this._tw_GradebookScaleTemplate = default(EntityRef<tw_GradebookScaleTemplate>);
        }

        [Column(Storage="_GradebookScaleItemTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid GradebookScaleItemTemplateID
        {
            get
            {
                return this._GradebookScaleItemTemplateID;
            }
            set
            {
                if ((this._GradebookScaleItemTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._GradebookScaleItemTemplateID = value;
                    this.SendPropertyChanged("GradebookScaleItemTemplateID");
                }
            }
        }

        [Column(Storage="_GradebookScaleTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid GradebookScaleTemplateID
        {
            get
            {
                return this._GradebookScaleTemplateID;
            }
            set
            {
                if ((this._GradebookScaleTemplateID != value))
                {
                    if (this._tw_GradebookScaleTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._GradebookScaleTemplateID = value;
                    this.SendPropertyChanged("GradebookScaleTemplateID");
                }
            }
        }

        [Column(Storage="_Abbreviation", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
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
                    this.SendPropertyChanging();
                    this._Abbreviation = value;
                    this.SendPropertyChanged("Abbreviation");
                }
            }
        }

        [Column(Storage="_AtLeast", DbType="Decimal(9,4) NOT NULL")]
        public decimal AtLeast
        {
            get
            {
                return this._AtLeast;
            }
            set
            {
                if ((this._AtLeast != value))
                {
                    this.SendPropertyChanging();
                    this._AtLeast = value;
                    this.SendPropertyChanged("AtLeast");
                }
            }
        }

        [Column(Storage="_WhenEntered", DbType="Decimal(9,4) NOT NULL")]
        public decimal WhenEntered
        {
            get
            {
                return this._WhenEntered;
            }
            set
            {
                if ((this._WhenEntered != value))
                {
                    this.SendPropertyChanging();
                    this._WhenEntered = value;
                    this.SendPropertyChanged("WhenEntered");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookScaleTemplate_tw_GradebookScaleItemTemplate", Storage="_tw_GradebookScaleTemplate", ThisKey="GradebookScaleTemplateID", OtherKey="GradebookScaleTemplateID", IsForeignKey=true)]
        public tw_GradebookScaleTemplate tw_GradebookScaleTemplate
        {
            get
            {
                return this._tw_GradebookScaleTemplate.Entity;
            }
            set
            {
                tw_GradebookScaleTemplate previousValue = this._tw_GradebookScaleTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_GradebookScaleTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_GradebookScaleTemplate.Entity = null;
                        previousValue.tw_GradebookScaleItemTemplates.Remove(this);
                    }
                    this._tw_GradebookScaleTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookScaleItemTemplates.Add(this);
                        this._GradebookScaleTemplateID = value.GradebookScaleTemplateID;
                    }
                    else
                    {
                        this._GradebookScaleTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_GradebookScaleTemplate");
                }
            }
        }
    }
}

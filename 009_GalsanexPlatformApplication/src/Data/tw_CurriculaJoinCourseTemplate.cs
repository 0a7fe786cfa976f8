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
    /// Maps to dbo.tw_CurriculaJoinCourseTemplate, the row that CurriculaJoinCourseTemplate reads and writes; one column for each
    /// DataField property of CurriculaJoinCourseTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CurriculaJoinCourseTemplate")]
    public partial class tw_CurriculaJoinCourseTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CurriculaJoinCourseTemplateID;

        private System.Guid _CurriculaID;

        private System.Guid _CourseTemplateID;

        private System.Guid _CreditTypeID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;

        private EntityRef<tw_CreditType> _tw_CreditType;

        private EntityRef<tw_Curricula> _tw_Curricula;

        public tw_CurriculaJoinCourseTemplate()
        {
            this._tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
            this._tw_CreditType = default(EntityRef<tw_CreditType>);
            this._tw_Curricula = default(EntityRef<tw_Curricula>);
        }

        [Column(Storage="_CurriculaJoinCourseTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CurriculaJoinCourseTemplateID
        {
            get
            {
                return this._CurriculaJoinCourseTemplateID;
            }
            set
            {
                if ((this._CurriculaJoinCourseTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._CurriculaJoinCourseTemplateID = value;
                    this.SendPropertyChanged("CurriculaJoinCourseTemplateID");
                }
            }
        }

        [Column(Storage="_CurriculaID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CurriculaID
        {
            get
            {
                return this._CurriculaID;
            }
            set
            {
                if ((this._CurriculaID != value))
                {
                    if (this._tw_Curricula.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CurriculaID = value;
                    this.SendPropertyChanged("CurriculaID");
                }
            }
        }

        [Column(Storage="_CourseTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CourseTemplateID
        {
            get
            {
                return this._CourseTemplateID;
            }
            set
            {
                if ((this._CourseTemplateID != value))
                {
                    if (this._tw_CourseTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CourseTemplateID = value;
                    this.SendPropertyChanged("CourseTemplateID");
                }
            }
        }

        [Column(Storage="_CreditTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CreditTypeID
        {
            get
            {
                return this._CreditTypeID;
            }
            set
            {
                if ((this._CreditTypeID != value))
                {
                    if (this._tw_CreditType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CreditTypeID = value;
                    this.SendPropertyChanged("CreditTypeID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_CurriculaJoinCourseTemplate", Storage="_tw_CourseTemplate", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID", IsForeignKey=true)]
        public tw_CourseTemplate tw_CourseTemplate
        {
            get
            {
                return this._tw_CourseTemplate.Entity;
            }
            set
            {
                tw_CourseTemplate previousValue = this._tw_CourseTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_CourseTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CourseTemplate.Entity = null;
                        previousValue.tw_CurriculaJoinCourseTemplates.Remove(this);
                    }
                    this._tw_CourseTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CurriculaJoinCourseTemplates.Add(this);
                        this._CourseTemplateID = value.CourseTemplateID;
                    }
                    else
                    {
                        this._CourseTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_CourseTemplate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_CurriculaJoinCourseTemplate", Storage="_tw_CreditType", ThisKey="CreditTypeID", OtherKey="CreditTypeID", IsForeignKey=true)]
        public tw_CreditType tw_CreditType
        {
            get
            {
                return this._tw_CreditType.Entity;
            }
            set
            {
                tw_CreditType previousValue = this._tw_CreditType.Entity;
                if (((previousValue != value)
                            || (this._tw_CreditType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CreditType.Entity = null;
                        previousValue.tw_CurriculaJoinCourseTemplates.Remove(this);
                    }
                    this._tw_CreditType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CurriculaJoinCourseTemplates.Add(this);
                        this._CreditTypeID = value.CreditTypeID;
                    }
                    else
                    {
                        this._CreditTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_CreditType");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Curricula_tw_CurriculaJoinCourseTemplate", Storage="_tw_Curricula", ThisKey="CurriculaID", OtherKey="CurriculaID", IsForeignKey=true)]
        public tw_Curricula tw_Curricula
        {
            get
            {
                return this._tw_Curricula.Entity;
            }
            set
            {
                tw_Curricula previousValue = this._tw_Curricula.Entity;
                if (((previousValue != value)
                            || (this._tw_Curricula.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Curricula.Entity = null;
                        previousValue.tw_CurriculaJoinCourseTemplates.Remove(this);
                    }
                    this._tw_Curricula.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CurriculaJoinCourseTemplates.Add(this);
                        this._CurriculaID = value.CurriculaID;
                    }
                    else
                    {
                        this._CurriculaID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Curricula");
                }
            }
        }
    }
}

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
    /// Maps to dbo.tw_AssessmentGroup, the row that AssessmentGroup reads and writes; one column for each
    /// DataField property of AssessmentGroup.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AssessmentGroup")]
    public partial class tw_AssessmentGroup : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AssessmentGroupID;

        private string _Title;

        private bool _Default;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;

        private EntitySet<tw_Assessment> _tw_Assessments;

        public tw_AssessmentGroup()
        {
            this._tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(this.attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(this.detach_tw_CourseTemplates));
            this._tw_Assessments = new EntitySet<tw_Assessment>(new Action<tw_Assessment>(this.attach_tw_Assessments), new Action<tw_Assessment>(this.detach_tw_Assessments));
        }

        [Column(Storage="_AssessmentGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AssessmentGroupID
        {
            get
            {
                return this._AssessmentGroupID;
            }
            set
            {
                if ((this._AssessmentGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentGroupID = value;
                    this.SendPropertyChanged("AssessmentGroupID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentGroup_tw_CourseTemplate", Storage="_tw_CourseTemplates", ThisKey="AssessmentGroupID", OtherKey="AssessmentGroupID")]
        public EntitySet<tw_CourseTemplate> tw_CourseTemplates
        {
            get
            {
                return this._tw_CourseTemplates;
            }
            set
            {
                this._tw_CourseTemplates.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentGroup_tw_Assessment", Storage="_tw_Assessments", ThisKey="AssessmentGroupID", OtherKey="AssessmentGroupID")]
        public EntitySet<tw_Assessment> tw_Assessments
        {
            get
            {
                return this._tw_Assessments;
            }
            set
            {
                this._tw_Assessments.Assign(value);
            }
        }

        private void attach_tw_CourseTemplates(tw_CourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentGroup = this;
        }

        private void detach_tw_CourseTemplates(tw_CourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentGroup = null;
        }

        private void attach_tw_Assessments(tw_Assessment entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentGroup = this;
        }

        private void detach_tw_Assessments(tw_Assessment entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentGroup = null;
        }
    }
}

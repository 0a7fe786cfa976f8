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
    /// Maps to dbo.tw_Department, the row that Department reads and writes; one column for each
    /// DataField property of Department.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Department")]
    public partial class tw_Department : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DepartmentID;

        private string _Title;

        private string _Description;

        private bool _IsAcademic;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;

        public tw_Department()
        {
            this._tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(this.attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(this.detach_tw_CourseTemplates));
        }

        [Column(Storage="_DepartmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DepartmentID
        {
            get
            {
                return this._DepartmentID;
            }
            set
            {
                if ((this._DepartmentID != value))
                {
                    this.SendPropertyChanging();
                    this._DepartmentID = value;
                    this.SendPropertyChanged("DepartmentID");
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

        [Column(Storage="_Description", DbType="NVarChar(1000)")]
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

        [Column(Storage="_IsAcademic", DbType="Bit NOT NULL")]
        public bool IsAcademic
        {
            get
            {
                return this._IsAcademic;
            }
            set
            {
                if ((this._IsAcademic != value))
                {
                    this.SendPropertyChanging();
                    this._IsAcademic = value;
                    this.SendPropertyChanged("IsAcademic");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Department_tw_CourseTemplate", Storage="_tw_CourseTemplates", ThisKey="DepartmentID", OtherKey="DepartmentID")]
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

        private void attach_tw_CourseTemplates(tw_CourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_Department = this;
        }

        private void detach_tw_CourseTemplates(tw_CourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_Department = null;
        }
    }
}

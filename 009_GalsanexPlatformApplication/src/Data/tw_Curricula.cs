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
    /// Maps to dbo.tw_Curricula. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Curricula")]
    public partial class tw_Curricula : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CurriculaID;

        private System.Guid _ProgramID;

        private string _Title;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CurriculaJoinCourseTemplate> _tw_CurriculaJoinCourseTemplates;

        private EntityRef<tw_Program> _tw_Program;

        public tw_Curricula()
        {
            this._tw_CurriculaJoinCourseTemplates = new EntitySet<tw_CurriculaJoinCourseTemplate>(new Action<tw_CurriculaJoinCourseTemplate>(this.attach_tw_CurriculaJoinCourseTemplates), new Action<tw_CurriculaJoinCourseTemplate>(this.detach_tw_CurriculaJoinCourseTemplates));
            this._tw_Program = default(EntityRef<tw_Program>);
        }

        [Column(Storage="_CurriculaID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._CurriculaID = value;
                    this.SendPropertyChanged("CurriculaID");
                }
            }
        }

        [Column(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProgramID
        {
            get
            {
                return this._ProgramID;
            }
            set
            {
                if ((this._ProgramID != value))
                {
                    if (this._tw_Program.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ProgramID = value;
                    this.SendPropertyChanged("ProgramID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Curricula_tw_CurriculaJoinCourseTemplate", Storage="_tw_CurriculaJoinCourseTemplates", ThisKey="CurriculaID", OtherKey="CurriculaID")]
        public EntitySet<tw_CurriculaJoinCourseTemplate> tw_CurriculaJoinCourseTemplates
        {
            get
            {
                return this._tw_CurriculaJoinCourseTemplates;
            }
            set
            {
                this._tw_CurriculaJoinCourseTemplates.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Curricula", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
        public tw_Program tw_Program
        {
            get
            {
                return this._tw_Program.Entity;
            }
            set
            {
                tw_Program previousValue = this._tw_Program.Entity;
                if (((previousValue != value)
                            || (this._tw_Program.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Program.Entity = null;
                        previousValue.tw_Curriculas.Remove(this);
                    }
                    this._tw_Program.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Curriculas.Add(this);
                        this._ProgramID = value.ProgramID;
                    }
                    else
                    {
                        this._ProgramID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Program");
                }
            }
        }

        private void attach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_Curricula = this;
        }

        private void detach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_Curricula = null;
        }
    }
}

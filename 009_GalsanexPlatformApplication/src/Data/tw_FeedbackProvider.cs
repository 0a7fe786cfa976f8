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
    /// Maps to dbo.tw_FeedbackProvider, the row that FeedbackProvider reads and writes; one column for each
    /// DataField property of FeedbackProvider.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeedbackProvider")]
    public partial class tw_FeedbackProvider : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FeedbackProviderID;

        private System.Guid _FeedbackReceiverID;

        private System.Guid _StudentID;

        private string _Feedback;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_FeedbackReceiver> _tw_FeedbackReceiver;

        private EntityRef<tw_Student> _tw_Student;

        public tw_FeedbackProvider()
        {
            this._tw_FeedbackReceiver = default(EntityRef<tw_FeedbackReceiver>);
            this._tw_Student = default(EntityRef<tw_Student>);
        }

        [Column(Storage="_FeedbackProviderID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FeedbackProviderID
        {
            get
            {
                return this._FeedbackProviderID;
            }
            set
            {
                if ((this._FeedbackProviderID != value))
                {
                    this.SendPropertyChanging();
                    this._FeedbackProviderID = value;
                    this.SendPropertyChanged("FeedbackProviderID");
                }
            }
        }

        [Column(Storage="_FeedbackReceiverID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FeedbackReceiverID
        {
            get
            {
                return this._FeedbackReceiverID;
            }
            set
            {
                if ((this._FeedbackReceiverID != value))
                {
                    if (this._tw_FeedbackReceiver.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FeedbackReceiverID = value;
                    this.SendPropertyChanged("FeedbackReceiverID");
                }
            }
        }

        [Column(Storage="_StudentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid StudentID
        {
            get
            {
                return this._StudentID;
            }
            set
            {
                if ((this._StudentID != value))
                {
                    if (this._tw_Student.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._StudentID = value;
                    this.SendPropertyChanged("StudentID");
                }
            }
        }

        [Column(Storage="_Feedback", DbType="NVarChar(MAX)")]
        public string Feedback
        {
            get
            {
                return this._Feedback;
            }
            set
            {
                if ((this._Feedback != value))
                {
                    this.SendPropertyChanging();
                    this._Feedback = value;
                    this.SendPropertyChanged("Feedback");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FeedbackReceiver_tw_FeedbackProvider", Storage="_tw_FeedbackReceiver", ThisKey="FeedbackReceiverID", OtherKey="FeedbackReceiverID", IsForeignKey=true)]
        public tw_FeedbackReceiver tw_FeedbackReceiver
        {
            get
            {
                return this._tw_FeedbackReceiver.Entity;
            }
            set
            {
                tw_FeedbackReceiver previousValue = this._tw_FeedbackReceiver.Entity;
                if (((previousValue != value)
                            || (this._tw_FeedbackReceiver.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_FeedbackReceiver.Entity = null;
                        previousValue.tw_FeedbackProviders.Remove(this);
                    }
                    this._tw_FeedbackReceiver.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FeedbackProviders.Add(this);
                        this._FeedbackReceiverID = value.FeedbackReceiverID;
                    }
                    else
                    {
                        this._FeedbackReceiverID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_FeedbackReceiver");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_FeedbackProvider", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
        public tw_Student tw_Student
        {
            get
            {
                return this._tw_Student.Entity;
            }
            set
            {
                tw_Student previousValue = this._tw_Student.Entity;
                if (((previousValue != value)
                            || (this._tw_Student.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Student.Entity = null;
                        previousValue.tw_FeedbackProviders.Remove(this);
                    }
                    this._tw_Student.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FeedbackProviders.Add(this);
                        this._StudentID = value.StudentID;
                    }
                    else
                    {
                        this._StudentID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Student");
                }
            }
        }
    }
}

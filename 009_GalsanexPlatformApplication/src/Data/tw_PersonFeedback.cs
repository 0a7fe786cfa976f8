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
    /// Maps to dbo.tw_PersonFeedback. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PersonFeedback")]
    public partial class tw_PersonFeedback : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PersonFeedbackID;

        private System.Guid _AssessmentNarrativeID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_AssessmentNarrative> _tw_AssessmentNarrative;

        public tw_PersonFeedback()
        {
            this._tw_AssessmentNarrative = default(EntityRef<tw_AssessmentNarrative>);
        }

        [Column(Storage="_PersonFeedbackID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PersonFeedbackID
        {
            get
            {
                return this._PersonFeedbackID;
            }
            set
            {
                if ((this._PersonFeedbackID != value))
                {
                    this.SendPropertyChanging();
                    this._PersonFeedbackID = value;
                    this.SendPropertyChanged("PersonFeedbackID");
                }
            }
        }

        [Column(Storage="_AssessmentNarrativeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AssessmentNarrativeID
        {
            get
            {
                return this._AssessmentNarrativeID;
            }
            set
            {
                if ((this._AssessmentNarrativeID != value))
                {
                    if (this._tw_AssessmentNarrative.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AssessmentNarrativeID = value;
                    this.SendPropertyChanged("AssessmentNarrativeID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PersonFeedback_AssessmentNarrative", Storage="_tw_AssessmentNarrative", ThisKey="AssessmentNarrativeID", OtherKey="AssessmentNarrativeID", IsForeignKey=true)]
        public tw_AssessmentNarrative tw_AssessmentNarrative
        {
            get
            {
                return this._tw_AssessmentNarrative.Entity;
            }
            set
            {
                tw_AssessmentNarrative previousValue = this._tw_AssessmentNarrative.Entity;
                if (((previousValue != value)
                            || (this._tw_AssessmentNarrative.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AssessmentNarrative.Entity = null;
                        previousValue.tw_PersonFeedbacks.Remove(this);
                    }
                    this._tw_AssessmentNarrative.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PersonFeedbacks.Add(this);
                        this._AssessmentNarrativeID = value.AssessmentNarrativeID;
                    }
                    else
                    {
                        this._AssessmentNarrativeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_AssessmentNarrative");
                }
            }
        }
    }
}

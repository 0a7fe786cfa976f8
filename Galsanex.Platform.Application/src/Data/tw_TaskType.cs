/*
 * Maps dbo.tw_TaskType rows. It has the usual change-notifying column properties plus two
 * one-to-many collections, tw_Task and tw_TaskTemplate, both joined on TaskTypeID. Each collection
 * is an EntitySet built in the constructor with its own attach and detach handlers. Adding a task
 * or template to a set points that child's tw_TaskType reference at this row; removing it sets the
 * reference to null. Each handler first raises PropertyChanging on this row, so both sides of the
 * link stay in agreement.
 */
using System;

namespace Galsanex.Platform.Application.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TaskType")]
    public class tw_TaskType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        /// <summary>
        /// One shared empty-name args object, used for column changes and for every attach or
        /// detach call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            // The local copy keeps the invocation safe if the last handler unsubscribes between
            // the check and the call.
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Carries the changed property's name in fresh args each time.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// Primary key. Both collections match on it, but its setter only writes this field and
        /// leaves children already in either set as they are.
        /// </summary>
        private System.Guid _TaskTypeID;

        private string _Title;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// Tasks whose TaskTypeID equals this row's TaskTypeID.
        /// </summary>
        private EntitySet<tw_Task> _tw_Tasks;

        /// <summary>
        /// Task templates keyed the same way, through their own TaskTypeID column.
        /// </summary>
        private EntitySet<tw_TaskTemplate> _tw_TaskTemplates;


        public tw_TaskType()
        {
            // Each set gets its own pair of handlers, so a task and a template added to their sets
            // run different methods, each typed for its child class.
            this._tw_Tasks = new EntitySet<tw_Task>(this.attach_tw_Tasks, this.detach_tw_Tasks);
            this._tw_TaskTemplates = new EntitySet<tw_TaskTemplate>(this.attach_tw_TaskTemplates, this.detach_tw_TaskTemplates);
        }

        [Column(Storage="_TaskTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TaskTypeID
        {
            get
            {
                return this._TaskTypeID;
            }
            set
            {
                if ((this._TaskTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._TaskTypeID = value;
                    this.SendPropertyChanged("TaskTypeID");
                }
            }
        }

        /// <summary>
        /// Required column: a new instance holds null here until a title is set, and the row can't
        /// be inserted before that.
        /// </summary>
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

        /// <summary>
        /// Bracketed because Default is a reserved word in T-SQL.
        /// </summary>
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

        /// <summary>
        /// Not set in this class; callers must supply Created and Modified before insert, as both
        /// are NOT NULL.
        /// </summary>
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

        /// <summary>
        /// Two nulls compare equal here, so only a real change raises events.
        /// </summary>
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

        /// <summary>
        /// The non-key side: for TaskTypeID X the set holds every tw_Task row whose TaskTypeID is
        /// X.
        /// </summary>
        [Association(Name="tw_TaskType_tw_Task", Storage="_tw_Tasks", ThisKey="TaskTypeID", OtherKey="TaskTypeID")]
        public EntitySet<tw_Task> tw_Tasks
        {
            get
            {
                return this._tw_Tasks;
            }
            set
            {
                // Assign replaces the contents of the existing set instead of swapping in the
                // caller's object, so the handlers bound in the constructor stay in place.
                this._tw_Tasks.Assign(value);
            }
        }

        /// <summary>
        /// Same join column on both sides as tw_Tasks, but over tw_TaskTemplate rows.
        /// </summary>
        [Association(Name="tw_TaskType_tw_TaskTemplate", Storage="_tw_TaskTemplates", ThisKey="TaskTypeID", OtherKey="TaskTypeID")]
        public EntitySet<tw_TaskTemplate> tw_TaskTemplates
        {
            get
            {
                return this._tw_TaskTemplates;
            }
            set
            {
                // As with tw_Tasks, the set object is kept and only its contents change.
                this._tw_TaskTemplates.Assign(value);
            }
        }

        private void attach_tw_Tasks(tw_Task entity)
        {
            // Raised on this task type before the child is changed, so a tracking context records
            // it first.
            this.SendPropertyChanging();
            entity.tw_TaskType = this;
        }

        private void detach_tw_Tasks(tw_Task entity)
        {
            this.SendPropertyChanging();
            // A task removed from the set has its tw_TaskType reference set to null.
            entity.tw_TaskType = null;
        }

        private void attach_tw_TaskTemplates(tw_TaskTemplate entity)
        {
            // Points an added template at this task type, in the same way as for tasks.
            this.SendPropertyChanging();
            entity.tw_TaskType = this;
        }

        private void detach_tw_TaskTemplates(tw_TaskTemplate entity)
        {
            this.SendPropertyChanging();
            // A removed template has its reference set to null, matching its absence from the set.
            entity.tw_TaskType = null;
        }
    }
}

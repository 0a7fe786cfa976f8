/*
 * Maps dbo.tw_DegreeType rows. It has the usual change-notifying column properties plus a
 * one-to-many collection of tw_Program rows whose DefaultDegreeTypeID equals this row's
 * DegreeTypeID. The collection is an EntitySet built in the constructor with two handlers. When a
 * program is added, the attach handler points that program's tw_DegreeType reference here; when
 * one is removed, the detach handler clears it. The program, the side holding the foreign key,
 * thus follows what the collection holds.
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

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DegreeType")]
    public class tw_DegreeType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        /// <summary>
        /// A shared empty-name args object for every PropertyChanging raise, including those from
        /// the attach and detach handlers.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            // Local copy so a handler removed mid-call cannot leave a null delegate to invoke.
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
        /// <summary>
        /// Primary key, and the value each program's DefaultDegreeTypeID refers to. Its setter only
        /// writes this field and does not touch programs already in tw_Programs.
        /// </summary>
        private System.Guid _DegreeTypeID;

        private string _Title;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// The EntitySet is created in the constructor, so tw_Programs is not null on a new
        /// instance.
        /// </summary>
        private EntitySet<tw_Program> _tw_Programs;


        public tw_DegreeType()
        {
            // The handlers are bound here, once. Every add to or removal from the set then runs
            // attach_tw_Programs or detach_tw_Programs.
            this._tw_Programs = new EntitySet<tw_Program>(this.attach_tw_Programs, this.detach_tw_Programs);
        }

        [Column(Storage="_DegreeTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DegreeTypeID
        {
            get
            {
                return this._DegreeTypeID;
            }
            set
            {
                if ((this._DegreeTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._DegreeTypeID = value;
                    this.SendPropertyChanged("DegreeTypeID");
                }
            }
        }

        /// <summary>
        /// Required column: a new instance starts with null, so a title must be set before insert.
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
        /// Not filled by this class; callers set Created and Modified, since both columns are NOT
        /// NULL.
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
        /// Nullable Guid: null to null raises nothing, a change from or to null raises both events.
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
        /// The non-key side of the link. Example: if DegreeTypeID is X, the set holds the programs
        /// whose DefaultDegreeTypeID is X. Note the other side's column is DefaultDegreeTypeID, not
        /// DegreeTypeID.
        /// </summary>
        [Association(Name="tw_DegreeType_tw_Program", Storage="_tw_Programs", ThisKey="DegreeTypeID", OtherKey="DefaultDegreeTypeID")]
        public EntitySet<tw_Program> tw_Programs
        {
            get
            {
                return this._tw_Programs;
            }
            set
            {
                // Assign keeps the same EntitySet object, with its attach and detach handlers, and
                // only replaces its contents with the given items.
                this._tw_Programs.Assign(value);
            }
        }

        private void attach_tw_Programs(tw_Program entity)
        {
            // PropertyChanging is raised first so a tracking context notes this degree type before
            // the program is pointed at it.
            this.SendPropertyChanging();
            entity.tw_DegreeType = this;
        }

        private void detach_tw_Programs(tw_Program entity)
        {
            this.SendPropertyChanging();
            // The removed program's reference is set to null, so it no longer points at this
            // degree type.
            entity.tw_DegreeType = null;
        }
    }
}

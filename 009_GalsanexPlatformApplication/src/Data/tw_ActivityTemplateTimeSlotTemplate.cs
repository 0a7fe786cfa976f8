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
    /// Maps to dbo.tw_ActivityTemplateTimeSlotTemplate, the row that ActivityTemplateTimeSlotTemplate reads and writes; one column for each
    /// DataField property of ActivityTemplateTimeSlotTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ActivityTemplateTimeSlotTemplate")]
    public partial class tw_ActivityTemplateTimeSlotTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ActivityTemplateTimeSlotTemplateID;

        private System.Guid _ActivityTemplateID;

        private string _Title;

        private string _TimeDescription;

        private int _NeededBlocks;

        private int _BlockSizeInMinutes;

        private int _MinimumBlocks;

        private int _MaximumBlocks;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ActivityTemplateTimeSlotTemplate()
        {
        }

        [Column(Storage="_ActivityTemplateTimeSlotTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ActivityTemplateTimeSlotTemplateID
        {
            get
            {
                return this._ActivityTemplateTimeSlotTemplateID;
            }
            set
            {
                if ((this._ActivityTemplateTimeSlotTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityTemplateTimeSlotTemplateID = value;
                    this.SendPropertyChanged("ActivityTemplateTimeSlotTemplateID");
                }
            }
        }

        [Column(Storage="_ActivityTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ActivityTemplateID
        {
            get
            {
                return this._ActivityTemplateID;
            }
            set
            {
                if ((this._ActivityTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityTemplateID = value;
                    this.SendPropertyChanged("ActivityTemplateID");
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

        [Column(Storage="_TimeDescription", DbType="NVarChar(1000)")]
        public string TimeDescription
        {
            get
            {
                return this._TimeDescription;
            }
            set
            {
                if ((this._TimeDescription != value))
                {
                    this.SendPropertyChanging();
                    this._TimeDescription = value;
                    this.SendPropertyChanged("TimeDescription");
                }
            }
        }

        [Column(Storage="_NeededBlocks", DbType="Int NOT NULL")]
        public int NeededBlocks
        {
            get
            {
                return this._NeededBlocks;
            }
            set
            {
                if ((this._NeededBlocks != value))
                {
                    this.SendPropertyChanging();
                    this._NeededBlocks = value;
                    this.SendPropertyChanged("NeededBlocks");
                }
            }
        }

        [Column(Storage="_BlockSizeInMinutes", DbType="Int NOT NULL")]
        public int BlockSizeInMinutes
        {
            get
            {
                return this._BlockSizeInMinutes;
            }
            set
            {
                if ((this._BlockSizeInMinutes != value))
                {
                    this.SendPropertyChanging();
                    this._BlockSizeInMinutes = value;
                    this.SendPropertyChanged("BlockSizeInMinutes");
                }
            }
        }

        [Column(Storage="_MinimumBlocks", DbType="Int NOT NULL")]
        public int MinimumBlocks
        {
            get
            {
                return this._MinimumBlocks;
            }
            set
            {
                if ((this._MinimumBlocks != value))
                {
                    this.SendPropertyChanging();
                    this._MinimumBlocks = value;
                    this.SendPropertyChanged("MinimumBlocks");
                }
            }
        }

        [Column(Storage="_MaximumBlocks", DbType="Int NOT NULL")]
        public int MaximumBlocks
        {
            get
            {
                return this._MaximumBlocks;
            }
            set
            {
                if ((this._MaximumBlocks != value))
                {
                    this.SendPropertyChanging();
                    this._MaximumBlocks = value;
                    this.SendPropertyChanged("MaximumBlocks");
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
    }
}

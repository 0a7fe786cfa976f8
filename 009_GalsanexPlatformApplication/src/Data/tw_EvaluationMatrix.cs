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
    /// Maps to dbo.tw_EvaluationMatrix, the row that EvaluationMatrix reads and writes; one column for each
    /// DataField property of EvaluationMatrix.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EvaluationMatrix")]
    public partial class tw_EvaluationMatrix : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EvaluationMatrixID;

        private string _Title;

        private string _DisplayTitle;

        private string _PublicDescription;

        private System.Nullable<System.Guid> _EvaluationMatrixScaleID;

        private bool _Active;

        private bool _HideKeyOnReport;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _HideKeyOnPortal;

        private bool _DoNotShowScale;

        private bool _IsForDisplayOnly;

        private EntitySet<tw_EvaluationMatrixJoin> _tw_EvaluationMatrixJoins;

        public tw_EvaluationMatrix()
        {
            this._tw_EvaluationMatrixJoins = new EntitySet<tw_EvaluationMatrixJoin>(new Action<tw_EvaluationMatrixJoin>(this.attach_tw_EvaluationMatrixJoins), new Action<tw_EvaluationMatrixJoin>(this.detach_tw_EvaluationMatrixJoins));
        }

        [Column(Storage="_EvaluationMatrixID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EvaluationMatrixID
        {
            get
            {
                return this._EvaluationMatrixID;
            }
            set
            {
                if ((this._EvaluationMatrixID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixID = value;
                    this.SendPropertyChanged("EvaluationMatrixID");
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

        [Column(Storage="_DisplayTitle", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string DisplayTitle
        {
            get
            {
                return this._DisplayTitle;
            }
            set
            {
                if ((this._DisplayTitle != value))
                {
                    this.SendPropertyChanging();
                    this._DisplayTitle = value;
                    this.SendPropertyChanged("DisplayTitle");
                }
            }
        }

        [Column(Storage="_PublicDescription", DbType="NVarChar(MAX)")]
        public string PublicDescription
        {
            get
            {
                return this._PublicDescription;
            }
            set
            {
                if ((this._PublicDescription != value))
                {
                    this.SendPropertyChanging();
                    this._PublicDescription = value;
                    this.SendPropertyChanged("PublicDescription");
                }
            }
        }

        [Column(Storage="_EvaluationMatrixScaleID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> EvaluationMatrixScaleID
        {
            get
            {
                return this._EvaluationMatrixScaleID;
            }
            set
            {
                if ((this._EvaluationMatrixScaleID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixScaleID = value;
                    this.SendPropertyChanged("EvaluationMatrixScaleID");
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

        [Column(Storage="_HideKeyOnReport", DbType="Bit NOT NULL")]
        public bool HideKeyOnReport
        {
            get
            {
                return this._HideKeyOnReport;
            }
            set
            {
                if ((this._HideKeyOnReport != value))
                {
                    this.SendPropertyChanging();
                    this._HideKeyOnReport = value;
                    this.SendPropertyChanged("HideKeyOnReport");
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

        [Column(Storage="_HideKeyOnPortal", DbType="Bit NOT NULL")]
        public bool HideKeyOnPortal
        {
            get
            {
                return this._HideKeyOnPortal;
            }
            set
            {
                if ((this._HideKeyOnPortal != value))
                {
                    this.SendPropertyChanging();
                    this._HideKeyOnPortal = value;
                    this.SendPropertyChanged("HideKeyOnPortal");
                }
            }
        }

        [Column(Storage="_DoNotShowScale", DbType="Bit NOT NULL")]
        public bool DoNotShowScale
        {
            get
            {
                return this._DoNotShowScale;
            }
            set
            {
                if ((this._DoNotShowScale != value))
                {
                    this.SendPropertyChanging();
                    this._DoNotShowScale = value;
                    this.SendPropertyChanged("DoNotShowScale");
                }
            }
        }

        [Column(Storage="_IsForDisplayOnly", DbType="Bit NOT NULL")]
        public bool IsForDisplayOnly
        {
            get
            {
                return this._IsForDisplayOnly;
            }
            set
            {
                if ((this._IsForDisplayOnly != value))
                {
                    this.SendPropertyChanging();
                    this._IsForDisplayOnly = value;
                    this.SendPropertyChanged("IsForDisplayOnly");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EvaluationMatrix_tw_EvaluationMatrixJoin", Storage="_tw_EvaluationMatrixJoins", ThisKey="EvaluationMatrixID", OtherKey="EvaluationMatrixID")]
        public EntitySet<tw_EvaluationMatrixJoin> tw_EvaluationMatrixJoins
        {
            get
            {
                return this._tw_EvaluationMatrixJoins;
            }
            set
            {
                this._tw_EvaluationMatrixJoins.Assign(value);
            }
        }

        private void attach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_EvaluationMatrix = this;
        }

        private void detach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_EvaluationMatrix = null;
        }
    }
}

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
    /// Maps to dbo.tw_EvaluationMatrixScale, the row that EvaluationMatrixScale reads and writes; one column for each
    /// DataField property of EvaluationMatrixScale.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EvaluationMatrixScale")]
    public partial class tw_EvaluationMatrixScale : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EvaluationMatrixScaleID;

        private string _Title;

        private string _Description;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _HideKeyOnReport;

        private bool _HideTitleOnReport;

        public tw_EvaluationMatrixScale()
        {
        }

        [Column(Storage="_EvaluationMatrixScaleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EvaluationMatrixScaleID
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

        [Column(Storage="_Title", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_HideTitleOnReport", DbType="Bit NOT NULL")]
        public bool HideTitleOnReport
        {
            get
            {
                return this._HideTitleOnReport;
            }
            set
            {
                if ((this._HideTitleOnReport != value))
                {
                    this.SendPropertyChanging();
                    this._HideTitleOnReport = value;
                    this.SendPropertyChanged("HideTitleOnReport");
                }
            }
        }
    }
}

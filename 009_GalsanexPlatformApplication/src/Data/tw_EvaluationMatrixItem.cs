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
    /// Maps to dbo.tw_EvaluationMatrixItem, the row that EvaluationMatrixItem reads and writes; one column for each
    /// DataField property of EvaluationMatrixItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EvaluationMatrixItem")]
    public partial class tw_EvaluationMatrixItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EvaluationMatrixItemID;

        private System.Guid _EvaluationMatrixID;

        private System.Nullable<System.Guid> _ParentEvaluationMatrixItemID;

        private string _Title;

        private string _Description;

        private bool _UseScale;

        private bool _UseDescription;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _UseNarrative;

        public tw_EvaluationMatrixItem()
        {
        }

        [Column(Storage="_EvaluationMatrixItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EvaluationMatrixItemID
        {
            get
            {
                return this._EvaluationMatrixItemID;
            }
            set
            {
                if ((this._EvaluationMatrixItemID != value))
                {
                    this.SendPropertyChanging();
                    this._EvaluationMatrixItemID = value;
                    this.SendPropertyChanged("EvaluationMatrixItemID");
                }
            }
        }

        [Column(Storage="_EvaluationMatrixID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_ParentEvaluationMatrixItemID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ParentEvaluationMatrixItemID
        {
            get
            {
                return this._ParentEvaluationMatrixItemID;
            }
            set
            {
                if ((this._ParentEvaluationMatrixItemID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentEvaluationMatrixItemID = value;
                    this.SendPropertyChanged("ParentEvaluationMatrixItemID");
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

        [Column(Storage="_UseScale", DbType="Bit NOT NULL")]
        public bool UseScale
        {
            get
            {
                return this._UseScale;
            }
            set
            {
                if ((this._UseScale != value))
                {
                    this.SendPropertyChanging();
                    this._UseScale = value;
                    this.SendPropertyChanged("UseScale");
                }
            }
        }

        [Column(Storage="_UseDescription", DbType="Bit NOT NULL")]
        public bool UseDescription
        {
            get
            {
                return this._UseDescription;
            }
            set
            {
                if ((this._UseDescription != value))
                {
                    this.SendPropertyChanging();
                    this._UseDescription = value;
                    this.SendPropertyChanged("UseDescription");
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

        [Column(Storage="_UseNarrative", DbType="Bit NOT NULL")]
        public bool UseNarrative
        {
            get
            {
                return this._UseNarrative;
            }
            set
            {
                if ((this._UseNarrative != value))
                {
                    this.SendPropertyChanging();
                    this._UseNarrative = value;
                    this.SendPropertyChanged("UseNarrative");
                }
            }
        }
    }
}

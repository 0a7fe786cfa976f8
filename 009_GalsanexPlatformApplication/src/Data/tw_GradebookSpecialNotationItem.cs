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
    /// Maps to dbo.tw_GradebookSpecialNotationItem, the row that GradebookSpecialNotationItem reads and writes; one column for each
    /// DataField property of GradebookSpecialNotationItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookSpecialNotationItem")]
    public partial class tw_GradebookSpecialNotationItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _GradebookSpecialNotationItemID;

        private System.Nullable<System.Guid> _GradebookID;

        private string _Abbreviation;

        private string _Description;

        private string _Action;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Gradebook> _tw_Gradebook;

        public tw_GradebookSpecialNotationItem()
        {
            this._tw_Gradebook = default(EntityRef<tw_Gradebook>);
        }

        [Column(Storage="_GradebookSpecialNotationItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid GradebookSpecialNotationItemID
        {
            get
            {
                return this._GradebookSpecialNotationItemID;
            }
            set
            {
                if ((this._GradebookSpecialNotationItemID != value))
                {
                    this.SendPropertyChanging();
                    this._GradebookSpecialNotationItemID = value;
                    this.SendPropertyChanged("GradebookSpecialNotationItemID");
                }
            }
        }

        [Column(Storage="_GradebookID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> GradebookID
        {
            get
            {
                return this._GradebookID;
            }
            set
            {
                if ((this._GradebookID != value))
                {
                    if (this._tw_Gradebook.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._GradebookID = value;
                    this.SendPropertyChanged("GradebookID");
                }
            }
        }

        [Column(Storage="_Abbreviation", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
        public string Abbreviation
        {
            get
            {
                return this._Abbreviation;
            }
            set
            {
                if ((this._Abbreviation != value))
                {
                    this.SendPropertyChanging();
                    this._Abbreviation = value;
                    this.SendPropertyChanged("Abbreviation");
                }
            }
        }

        [Column(Storage="_Description", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Action", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Action
        {
            get
            {
                return this._Action;
            }
            set
            {
                if ((this._Action != value))
                {
                    this.SendPropertyChanging();
                    this._Action = value;
                    this.SendPropertyChanged("Action");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookSpecialNotationItem", Storage="_tw_Gradebook", ThisKey="GradebookID", OtherKey="GradebookID", IsForeignKey=true)]
        public tw_Gradebook tw_Gradebook
        {
            get
            {
                return this._tw_Gradebook.Entity;
            }
            set
            {
                tw_Gradebook previousValue = this._tw_Gradebook.Entity;
                if (((previousValue != value)
                            || (this._tw_Gradebook.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Gradebook.Entity = null;
                        previousValue.tw_GradebookSpecialNotationItems.Remove(this);
                    }
                    this._tw_Gradebook.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookSpecialNotationItems.Add(this);
                        this._GradebookID = value.GradebookID;
                    }
                    else
                    {
                        this._GradebookID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Gradebook");
                }
            }
        }
    }
}

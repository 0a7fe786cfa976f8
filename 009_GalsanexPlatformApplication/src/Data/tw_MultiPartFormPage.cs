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
    /// Maps to dbo.tw_MultiPartFormPage, the row that MultiPartFormPage reads and writes; one column for each
    /// DataField property of MultiPartFormPage.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormPage")]
    public partial class tw_MultiPartFormPage : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MultiPartFormPageID;

        private System.Guid _MultiPartFormID;

        private string _Title;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_MultiPartFormPageItem> _tw_MultiPartFormPageItems;

        private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;

        public tw_MultiPartFormPage()
        {
            this._tw_MultiPartFormPageItems = new EntitySet<tw_MultiPartFormPageItem>(new Action<tw_MultiPartFormPageItem>(this.attach_tw_MultiPartFormPageItems), new Action<tw_MultiPartFormPageItem>(this.detach_tw_MultiPartFormPageItems));
            this._tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
        }

        [Column(Storage="_MultiPartFormPageID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MultiPartFormPageID
        {
            get
            {
                return this._MultiPartFormPageID;
            }
            set
            {
                if ((this._MultiPartFormPageID != value))
                {
                    this.SendPropertyChanging();
                    this._MultiPartFormPageID = value;
                    this.SendPropertyChanged("MultiPartFormPageID");
                }
            }
        }

        [Column(Storage="_MultiPartFormID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MultiPartFormID
        {
            get
            {
                return this._MultiPartFormID;
            }
            set
            {
                if ((this._MultiPartFormID != value))
                {
                    if (this._tw_MultiPartForm.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MultiPartFormID = value;
                    this.SendPropertyChanged("MultiPartFormID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPage_tw_MultiPartFormPageItem", Storage="_tw_MultiPartFormPageItems", ThisKey="MultiPartFormPageID", OtherKey="MultiPartFormPageID")]
        public EntitySet<tw_MultiPartFormPageItem> tw_MultiPartFormPageItems
        {
            get
            {
                return this._tw_MultiPartFormPageItems;
            }
            set
            {
                this._tw_MultiPartFormPageItems.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_MultiPartFormPage", Storage="_tw_MultiPartForm", ThisKey="MultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
        public tw_MultiPartForm tw_MultiPartForm
        {
            get
            {
                return this._tw_MultiPartForm.Entity;
            }
            set
            {
                tw_MultiPartForm previousValue = this._tw_MultiPartForm.Entity;
                if (((previousValue != value)
                            || (this._tw_MultiPartForm.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MultiPartForm.Entity = null;
                        previousValue.tw_MultiPartFormPages.Remove(this);
                    }
                    this._tw_MultiPartForm.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MultiPartFormPages.Add(this);
                        this._MultiPartFormID = value.MultiPartFormID;
                    }
                    else
                    {
                        this._MultiPartFormID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_MultiPartForm");
                }
            }
        }

        private void attach_tw_MultiPartFormPageItems(tw_MultiPartFormPageItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPage = this;
        }

        private void detach_tw_MultiPartFormPageItems(tw_MultiPartFormPageItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPage = null;
        }
    }
}

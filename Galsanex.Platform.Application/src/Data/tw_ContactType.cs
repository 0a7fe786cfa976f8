/*
 * Maps one row of the dbo.tw_ContactType table to an object for LINQ to SQL, with one property per
 * column and no links to other tables. Every column setter compares the new value with the stored
 * one. Only when they differ does it raise PropertyChanging, write the backing field, then raise
 * PropertyChanged with the property's name. A DataContext tracking the object and any bound
 * listener therefore see each real change once, "changing" before "changed", and an assignment of
 * an equal value goes unnoticed.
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

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ContactType")]
    public class tw_ContactType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        /// <summary>
        /// One shared, static args object with an empty property name is reused for every
        /// PropertyChanging raise, so nothing is allocated per change; listeners learn only that
        /// some property of this object is about to change, not which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local first means that if the last handler unsubscribes
            // between the null test and the call, the call still goes through the non-null copy.
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike PropertyChanging, each raise allocates fresh args carrying the exact property
        /// name passed in by the setter.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// Primary key. The mapping does not mark it as generated by the database, so the value
        /// held here is what gets inserted and must be set before then.
        /// </summary>
        private System.Guid _ContactTypeID;

        private string _Title;

        private string _Description;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ContactType()
        {
        }

        [Column(Storage="_ContactTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ContactTypeID
        {
            get
            {
                return this._ContactTypeID;
            }
            set
            {
                // Guid inequality compares by value, so reassigning the same key raises no events.
                if ((this._ContactTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ContactTypeID = value;
                    this.SendPropertyChanged("ContactTypeID");
                }
            }
        }

        /// <summary>
        /// A new instance starts with _Title null, while the column is NOT NULL and CanBeNull is
        /// false, so a title must be set before the row is inserted.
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
                // String != compares contents, so assigning an equal string held in a different
                // object raises no events.
                if ((this._Title != value))
                {
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// The one text column here without NOT NULL, so null is a valid stored value.
        /// </summary>
        [Column(Storage="_Description", DbType="NVarChar(1000)")]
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

        /// <summary>
        /// The column name is bracketed because Default is a reserved word in T-SQL; only the
        /// property keeps the plain name.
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
        /// Nothing in this class fills Created or Modified, so callers set both before insert; the
        /// default DateTime value lies below the range of the SQL datetime type.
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
        /// For Nullable&lt;Guid&gt;, != treats two nulls as equal, so null to null raises nothing,
        /// while null to a Guid, or the reverse, raises both events.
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
    }
}

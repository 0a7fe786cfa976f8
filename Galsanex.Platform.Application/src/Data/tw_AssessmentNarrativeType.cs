/*
 * Maps one row of dbo.tw_AssessmentNarrativeType, a titled, coded and ordered row with a default
 * flag. It also holds the two one-to-many collections of templates and narratives that reference
 * it through AssessmentNarrativeTypeID. The constructor builds both collections as EntitySets with
 * attach and detach callbacks. Adding a child therefore points the child's
 * tw_AssessmentNarrativeType at this row, and removing it clears that back-reference. Scalar
 * setters raise PropertyChanging before a real change and PropertyChanged after it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Storage on each column lets LINQ to SQL fill the fields directly when it reads rows, without
    /// going through the setters or raising their events.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AssessmentNarrativeType")]
    public class tw_AssessmentNarrativeType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// One shared args instance serves every PropertyChanging raise, with String.Empty as the
        /// property name, so listeners are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private global::System.Guid _AssessmentNarrativeTypeID;

        private string _Title;

        private string _Code;

        private bool _Default;

        private int _Order;

        private System.DateTime _Created;

        private global::System.Nullable<global::System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private global::System.Nullable<global::System.Guid> _ModifiedBy;

        /// <summary>
        /// Children whose AssessmentNarrativeTypeID matches this row's key; the EntitySet keeps its
        /// own list and calls the matching attach or detach method for each item added or removed.
        /// </summary>
        private EntitySet<tw_AssessmentNarrativeTemplate> _tw_AssessmentNarrativeTemplates;

        private EntitySet<tw_AssessmentNarrative> _tw_AssessmentNarratives;

        public tw_AssessmentNarrativeType()
        {
            // The callbacks are handed to the EntitySet constructors here. Without them, adding a
            // template or narrative to these sets would leave the child's back-reference
            // untouched.
            this._tw_AssessmentNarrativeTemplates = new EntitySet<tw_AssessmentNarrativeTemplate>(new Action<tw_AssessmentNarrativeTemplate>(this.attach_tw_AssessmentNarrativeTemplates), new Action<tw_AssessmentNarrativeTemplate>(this.detach_tw_AssessmentNarrativeTemplates));
            this._tw_AssessmentNarratives = new EntitySet<tw_AssessmentNarrative>(new Action<tw_AssessmentNarrative>(this.attach_tw_AssessmentNarratives), new Action<tw_AssessmentNarrative>(this.detach_tw_AssessmentNarratives));
        }

        /// <summary>
        /// Primary key and the key both child collections match against; equal values are ignored,
        /// so no events are raised for a no-op set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssessmentNarrativeTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public global::System.Guid AssessmentNarrativeTypeID
        {
            get
            {
                return this._AssessmentNarrativeTypeID;
            }
            set
            {
                if ((this._AssessmentNarrativeTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentNarrativeTypeID = value;
                    this.SendPropertyChanged("AssessmentNarrativeTypeID");
                }
            }
        }

        /// <summary>
        /// Title and Code map to NOT NULL NVarChar(100) columns; the setter accepts any string,
        /// including null or longer text, so only the mapping and the database constrain it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Code", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// Default and Order are reserved words in SQL, hence the bracketed column names for these
        /// two properties.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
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
        /// The lifted comparison on this nullable Guid treats null to null as no change, and null
        /// to a Guid as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
        public global::System.Nullable<global::System.Guid> CreatedBy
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

        /// <summary>
        /// Modified and ModifiedBy are plain columns like Created; nothing in this class updates
        /// them when other properties change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
        public global::System.Nullable<global::System.Guid> ModifiedBy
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
        /// Templates that reference this type. The setter keeps the same EntitySet object and calls
        /// Assign with the given items, so the callbacks wired in the constructor stay in place.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentNarrativeType_tw_AssessmentNarrativeTemplate", Storage="_tw_AssessmentNarrativeTemplates", ThisKey="AssessmentNarrativeTypeID", OtherKey="AssessmentNarrativeTypeID")]
        public EntitySet<tw_AssessmentNarrativeTemplate> tw_AssessmentNarrativeTemplates
        {
            get
            {
                return this._tw_AssessmentNarrativeTemplates;
            }
            set
            {
                this._tw_AssessmentNarrativeTemplates.Assign(value);
            }
        }

        /// <summary>
        /// Narratives that reference this type, handled exactly like the templates set above.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AssessmentNarrativeType_tw_AssessmentNarrative", Storage="_tw_AssessmentNarratives", ThisKey="AssessmentNarrativeTypeID", OtherKey="AssessmentNarrativeTypeID")]
        public EntitySet<tw_AssessmentNarrative> tw_AssessmentNarratives
        {
            get
            {
                return this._tw_AssessmentNarratives;
            }
            set
            {
                this._tw_AssessmentNarratives.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires only when there is a subscriber; it is virtual, and both the setters and the
        /// attach and detach callbacks go through it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by the EntitySet when a template is added. It raises this row's PropertyChanging,
        /// then points the template's tw_AssessmentNarrativeType at this row so the child side
        /// agrees with the collection.
        /// </summary>
        private void attach_tw_AssessmentNarrativeTemplates(tw_AssessmentNarrativeTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentNarrativeType = this;
        }

        /// <summary>
        /// Called when a template is removed from the set; it clears the template's back-reference
        /// so that the template no longer points to this row.
        /// </summary>
        private void detach_tw_AssessmentNarrativeTemplates(tw_AssessmentNarrativeTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentNarrativeType = null;
        }

        /// <summary>
        /// Same as the template attach, for narratives added to tw_AssessmentNarratives.
        /// </summary>
        private void attach_tw_AssessmentNarratives(tw_AssessmentNarrative entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentNarrativeType = this;
        }

        /// <summary>
        /// Same as the template detach, for narratives removed from tw_AssessmentNarratives.
        /// </summary>
        private void detach_tw_AssessmentNarratives(tw_AssessmentNarrative entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentNarrativeType = null;
        }
    }
}

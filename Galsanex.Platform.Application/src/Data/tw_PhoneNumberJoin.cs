/*
 * Maps one row of dbo.tw_PhoneNumberJoin, which links a phone number to an owning record named by
 * ParentID and ParentSystemClassID. The link also carries a phone number type, a note, an
 * extension, and emergency and default flags. The three association properties and their scalar
 * keys share backing fields. Assigning an association copies the related key into its field, and
 * from then on that key's own setter throws. All effective setters raise PropertyChanging before
 * writing and PropertyChanged after. The IJoinType properties name the parent-key and joined-key
 * properties as strings.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Storage on each column lets LINQ to SQL write the fields directly when it loads a row, so
    /// loading raises none of the setter events.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PhoneNumberJoin")]
    public class tw_PhoneNumberJoin : INotifyPropertyChanging, INotifyPropertyChanged, IJoinType
    {
        
        /// <summary>
        /// A single static args object is reused for every PropertyChanging raise; its property
        /// name is String.Empty, so listeners learn only that the entity is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private global::System.Guid _PhoneNumberJoinID;

        private global::System.Guid _PhoneNumberID;

        private global::System.Guid _PhoneNumberTypeID;

        /// <summary>
        /// ParentID has no association and no guard, so it can change at any time; it is paired
        /// with ParentSystemClassID, which does reference tw_SystemClass.
        /// </summary>
        private global::System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Note;

        private bool _Emergency;

        private string _Extension;

        private bool _Default;

        private System.DateTime _Created;

        private global::System.Nullable<global::System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private global::System.Nullable<global::System.Guid> _ModifiedBy;

        /// <summary>
        /// Once any of these three references has been loaded or assigned, the matching scalar key
        /// (ParentSystemClassID, PhoneNumberTypeID or PhoneNumberID) can no longer be set directly.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        private EntityRef<tw_PhoneNumberType> _tw_PhoneNumberType;

        private EntityRef<tw_PhoneNumber> _tw_PhoneNumber;

        public tw_PhoneNumberJoin()
        {
            // Default EntityRef values hold nothing loaded or assigned, so a new instance starts
            // with all three guarded keys writable.
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
            this._tw_PhoneNumberType = default(EntityRef<tw_PhoneNumberType>);
            this._tw_PhoneNumber = default(EntityRef<tw_PhoneNumber>);
        }

        /// <summary>
        /// Primary key; setting the value it already holds returns without raising any event.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumberJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public global::System.Guid PhoneNumberJoinID
        {
            get
            {
                return this._PhoneNumberJoinID;
            }
            set
            {
                if ((this._PhoneNumberJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._PhoneNumberJoinID = value;
                    this.SendPropertyChanged("PhoneNumberJoinID");
                }
            }
        }

        /// <summary>
        /// Foreign key to tw_PhoneNumber. If _tw_PhoneNumber is already loaded or assigned, any
        /// real change throws ForeignKeyReferenceAlreadyHasValueException, because the key would
        /// stop matching the held entity. Reassigning the same Guid passes, since the equality test
        /// comes first.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumberID", DbType="UniqueIdentifier NOT NULL")]
        public global::System.Guid PhoneNumberID
        {
            get
            {
                return this._PhoneNumberID;
            }
            set
            {
                if ((this._PhoneNumberID != value))
                {
                    if (this._tw_PhoneNumber.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    // Changing precedes the write so listeners can capture the state before the
                    // change.
                    this.SendPropertyChanging();
                    this._PhoneNumberID = value;
                    this.SendPropertyChanged("PhoneNumberID");
                }
            }
        }

        /// <summary>
        /// Guarded by _tw_PhoneNumberType; to change the type after that reference is set, assign
        /// tw_PhoneNumberType instead.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumberTypeID", DbType="UniqueIdentifier NOT NULL")]
        public global::System.Guid PhoneNumberTypeID
        {
            get
            {
                return this._PhoneNumberTypeID;
            }
            set
            {
                if ((this._PhoneNumberTypeID != value))
                {
                    if (this._tw_PhoneNumberType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PhoneNumberTypeID = value;
                    this.SendPropertyChanged("PhoneNumberTypeID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public global::System.Guid ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        /// <summary>
        /// Guarded by _tw_SystemClass; for example, once tw_SystemClass holds a class with
        /// SystemClassID 3, setting this to 3 does nothing, while setting it to 4 throws.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        /// <summary>
        /// Maps to a NOT NULL NVarChar(1000) column; the setter checks neither null nor length.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Note", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                if ((this._Note != value))
                {
                    this.SendPropertyChanging();
                    this._Note = value;
                    this.SendPropertyChanged("Note");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Emergency", DbType="Bit NOT NULL")]
        public bool Emergency
        {
            get
            {
                return this._Emergency;
            }
            set
            {
                if ((this._Emergency != value))
                {
                    this.SendPropertyChanging();
                    this._Emergency = value;
                    this.SendPropertyChanged("Emergency");
                }
            }
        }

        /// <summary>
        /// Maps to a NOT NULL NVarChar(20) column. Because it sits on the join rather than on
        /// tw_PhoneNumber, two joins to the same number can hold different extensions.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Extension", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
        public string Extension
        {
            get
            {
                return this._Extension;
            }
            set
            {
                if ((this._Extension != value))
                {
                    this.SendPropertyChanging();
                    this._Extension = value;
                    this.SendPropertyChanged("Extension");
                }
            }
        }

        /// <summary>
        /// Default is a reserved word in SQL, so the mapped column name is bracketed.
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

        /// <summary>
        /// Created, CreatedBy, Modified and ModifiedBy are plain columns that no code in this class
        /// sets; the nullable pair compares null to null as equal.
        /// </summary>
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
        /// Keeps the join and the system class in step. The guard also passes for an unchanged
        /// value when the reference has never been loaded or assigned, so a first assignment of
        /// null still marks it assigned and locks ParentSystemClassID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_PhoneNumberJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value) 
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The entity is cleared before removal from the old class's collection, so
                        // a callback into this setter finds null over null on an assigned
                        // reference and returns instead of looping.
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_PhoneNumberJoins.Remove(this);
                    }
                    // Storing the new value before Add means a callback from the collection sees
                    // previousValue equal to value and does nothing.
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PhoneNumberJoins.Add(this);
                        // Written to the field directly, because the ParentSystemClassID setter
                        // would throw now that the reference is assigned; only the tw_SystemClass
                        // events are raised for this change.
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        // A null class resets the key to default(int), so the join no longer holds
                        // the previous class id.
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Same sequence for the phone number type, keeping _PhoneNumberTypeID equal to the
        /// assigned type's PhoneNumberTypeID, or to the default Guid for null.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PhoneNumberType_tw_PhoneNumberJoin", Storage="_tw_PhoneNumberType", ThisKey="PhoneNumberTypeID", OtherKey="PhoneNumberTypeID", IsForeignKey=true)]
        public tw_PhoneNumberType tw_PhoneNumberType
        {
            get
            {
                return this._tw_PhoneNumberType.Entity;
            }
            set
            {
                tw_PhoneNumberType previousValue = this._tw_PhoneNumberType.Entity;
                if (((previousValue != value) 
                            || (this._tw_PhoneNumberType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_PhoneNumberType.Entity = null;
                        previousValue.tw_PhoneNumberJoins.Remove(this);
                    }
                    this._tw_PhoneNumberType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PhoneNumberJoins.Add(this);
                        this._PhoneNumberTypeID = value.PhoneNumberTypeID;
                    }
                    else
                    {
                        this._PhoneNumberTypeID = default(global::System.Guid);
                    }
                    this.SendPropertyChanged("tw_PhoneNumberType");
                }
            }
        }

        /// <summary>
        /// Same sequence for the number itself; once _tw_PhoneNumber is set, this property is the
        /// way to repoint the join, because PhoneNumberID refuses changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PhoneNumber_tw_PhoneNumberJoin", Storage="_tw_PhoneNumber", ThisKey="PhoneNumberID", OtherKey="PhoneNumberID", IsForeignKey=true)]
        public tw_PhoneNumber tw_PhoneNumber
        {
            get
            {
                return this._tw_PhoneNumber.Entity;
            }
            set
            {
                tw_PhoneNumber previousValue = this._tw_PhoneNumber.Entity;
                if (((previousValue != value) 
                            || (this._tw_PhoneNumber.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_PhoneNumber.Entity = null;
                        previousValue.tw_PhoneNumberJoins.Remove(this);
                    }
                    this._tw_PhoneNumber.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PhoneNumberJoins.Add(this);
                        this._PhoneNumberID = value.PhoneNumberID;
                    }
                    else
                    {
                        this._PhoneNumberID = default(global::System.Guid);
                    }
                    this.SendPropertyChanged("tw_PhoneNumber");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when there is a subscriber; it is virtual, so a subclass override sees every
        /// pending change, including those made by the association setters.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Raised after each effective write with the property's name, using a new args object on
        /// every call.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns, as a literal string, the name of the property that holds the owning record's
        /// key; renaming ParentID would leave this string unchanged.
        /// </summary>
        public string JoinToPropertyName
        {
            get
            {
                return "ParentID";
            }
        }
        /// <summary>
        /// Returns PhoneNumberID as the name of the joined-item key; it differs from tw_AddressJoin
        /// only in this string.
        /// </summary>
        public string JoinTypePropertyName
        {
            get
            {
                return "PhoneNumberID";
            }
        }
    }
}

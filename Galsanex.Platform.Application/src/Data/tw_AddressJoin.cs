/*
 * Maps one row of dbo.tw_AddressJoin, which links an address to an owning record. The owner is
 * named by the pair ParentID and ParentSystemClassID, and the link also carries an address type
 * and mail, official-document and default flags. The scalar key properties and the three
 * association properties share the same backing fields. Setting an association copies the related
 * entity's key into the matching field, and from then on that key's own setter refuses to change
 * it. Every effective setter raises PropertyChanging before the write and PropertyChanged after
 * it, so LINQ to SQL change tracking sees the old state first. The two IJoinType properties give,
 * as strings, which properties hold the parent key and the joined key.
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
    /// Each ColumnAttribute below names its backing field through Storage, so LINQ to SQL fills
    /// those fields directly when it reads rows, bypassing the setters and the events they raise.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AddressJoin")]
    public class tw_AddressJoin : INotifyPropertyChanging, INotifyPropertyChanged, IJoinType
    {
        private global::System.Guid _AddressJoinID;

        private global::System.Guid _AddressID;

        /// <summary>
        /// ParentID is a plain Guid column with no association and no foreign-key guard, so it can
        /// be set at any time; it is paired with ParentSystemClassID, which does reference
        /// tw_SystemClass.
        /// </summary>
        private global::System.Guid _ParentID;

        private int _ParentSystemClassID;

        private global::System.Guid _AddressTypeID;

        private bool _ReceiveMail;

        private bool _SendOfficialDocs;

        private bool _Default;

        private bool _DefaultBilling;

        private bool _DefaultShipping;

        private System.DateTime _Created;

        private global::System.Nullable<global::System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private global::System.Nullable<global::System.Guid> _ModifiedBy;

        /// <summary>
        /// Holds the tw_SystemClass loaded or assigned for ParentSystemClassID; once this reference
        /// has HasLoadedOrAssignedValue set, the ParentSystemClassID setter is locked.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        /// <summary>
        /// _tw_AddressType and _tw_Address lock AddressTypeID and AddressID in the same way.
        /// </summary>
        private EntityRef<tw_AddressType> _tw_AddressType;
        
        private EntityRef<tw_Address> _tw_Address;
        
        public tw_AddressJoin()
        {
            // A default EntityRef has nothing loaded or assigned, so on a new instance the three
            // guarded key setters are still free to take any value.
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
            this._tw_AddressType = default(EntityRef<tw_AddressType>);
            this._tw_Address = default(EntityRef<tw_Address>);
        }

        /// <summary>
        /// Primary key; like every scalar setter here, it does nothing and raises no events when
        /// the new value equals the current one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddressJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public global::System.Guid AddressJoinID
        {
            get
            {
                return this._AddressJoinID;
            }
            set
            {
                if ((this._AddressJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._AddressJoinID = value;
                    this.SendPropertyChanged("AddressJoinID");
                }
            }
        }

        /// <summary>
        /// Foreign key to tw_Address. Once _tw_Address has been loaded or assigned, changing this
        /// key throws ForeignKeyReferenceAlreadyHasValueException, because the key and the held
        /// entity would then disagree; change the tw_Address property instead, which rewrites this
        /// field itself. Setting the current value again is still allowed because the equality test
        /// runs first.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddressID", DbType="UniqueIdentifier NOT NULL")]
        public global::System.Guid AddressID
        {
            get
            {
                return this._AddressID;
            }
            set
            {
                if ((this._AddressID != value))
                {
                    if (this._tw_Address.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    // PropertyChanging is raised before the field is written so a listener can
                    // capture the old state; swapping these lines would hand listeners the new
                    // value as the original.
                    this.SendPropertyChanging();
                    this._AddressID = value;
                    this.SendPropertyChanged("AddressID");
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
        /// Same guard as AddressID, tied to _tw_SystemClass; for example, after tw_SystemClass is
        /// set to a class whose SystemClassID is 7, setting this to 8 throws, while setting it to 7
        /// does nothing.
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
        /// Guarded by _tw_AddressType in the same way; until that reference is loaded or assigned,
        /// the key can be set freely.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddressTypeID", DbType="UniqueIdentifier NOT NULL")]
        public global::System.Guid AddressTypeID
        {
            get
            {
                return this._AddressTypeID;
            }
            set
            {
                if ((this._AddressTypeID != value))
                {
                    if (this._tw_AddressType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AddressTypeID = value;
                    this.SendPropertyChanged("AddressTypeID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceiveMail", DbType="Bit NOT NULL")]
        public bool ReceiveMail
        {
            get
            {
                return this._ReceiveMail;
            }
            set
            {
                if ((this._ReceiveMail != value))
                {
                    this.SendPropertyChanging();
                    this._ReceiveMail = value;
                    this.SendPropertyChanged("ReceiveMail");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendOfficialDocs", DbType="Bit NOT NULL")]
        public bool SendOfficialDocs
        {
            get
            {
                return this._SendOfficialDocs;
            }
            set
            {
                if ((this._SendOfficialDocs != value))
                {
                    this.SendPropertyChanging();
                    this._SendOfficialDocs = value;
                    this.SendPropertyChanged("SendOfficialDocs");
                }
            }
        }

        /// <summary>
        /// Default is a reserved word in SQL, so the column name is bracketed to keep the
        /// statements built from this mapping valid.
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultBilling", DbType="Bit NOT NULL")]
        public bool DefaultBilling
        {
            get
            {
                return this._DefaultBilling;
            }
            set
            {
                if ((this._DefaultBilling != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultBilling = value;
                    this.SendPropertyChanged("DefaultBilling");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultShipping", DbType="Bit NOT NULL")]
        public bool DefaultShipping
        {
            get
            {
                return this._DefaultShipping;
            }
            set
            {
                if ((this._DefaultShipping != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultShipping = value;
                    this.SendPropertyChanged("DefaultShipping");
                }
            }
        }

        /// <summary>
        /// Created, CreatedBy, Modified and ModifiedBy are plain audit columns; nothing in this
        /// class fills them in.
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

        /// <summary>
        /// For the nullable Guid columns, the lifted != treats a change from null to null as no
        /// change, but a change from null to a Guid as a change.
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
        /// Sets the owning system class and keeps both sides in step. The guard also passes when
        /// the value is unchanged but nothing was ever loaded or assigned, so assigning null to a
        /// fresh instance still marks the reference as assigned and locks ParentSystemClassID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_AddressJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                    // Changing is raised once, before any field or collection is touched.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the join leaves the old class's
                        // collection. If that removal calls back into this setter, the guard then
                        // sees null replaced by null on an assigned reference and stops instead of
                        // recursing.
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_AddressJoins.Remove(this);
                    }
                    // The new entity is stored before Add for the same reason: a call back from
                    // the collection finds previousValue equal to value and does nothing.
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AddressJoins.Add(this);
                        // The key is written to the field rather than through ParentSystemClassID,
                        // whose setter would now throw. Assigning a class with SystemClassID 7
                        // leaves ParentSystemClassID at 7, and only the tw_SystemClass events are
                        // raised.
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        // Assigning null resets the key to default(int), so a detached join no
                        // longer carries the old class id.
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Follows the same steps as tw_SystemClass, keeping _AddressTypeID equal to the assigned
        /// type's AddressTypeID, or to the default Guid when it is set to null.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AddressType_tw_AddressJoin", Storage="_tw_AddressType", ThisKey="AddressTypeID", OtherKey="AddressTypeID", IsForeignKey=true)]
        public tw_AddressType tw_AddressType
        {
            get
            {
                return this._tw_AddressType.Entity;
            }
            set
            {
                tw_AddressType previousValue = this._tw_AddressType.Entity;
                if (((previousValue != value) 
                            || (this._tw_AddressType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AddressType.Entity = null;
                        previousValue.tw_AddressJoins.Remove(this);
                    }
                    this._tw_AddressType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AddressJoins.Add(this);
                        this._AddressTypeID = value.AddressTypeID;
                    }
                    else
                    {
                        this._AddressTypeID = default(global::System.Guid);
                    }
                    this.SendPropertyChanged("tw_AddressType");
                }
            }
        }

        /// <summary>
        /// Same pattern for the address itself; once _tw_Address is set, this is the way to move
        /// the join to another address, because AddressID then refuses changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Address_tw_AddressJoin", Storage="_tw_Address", ThisKey="AddressID", OtherKey="AddressID", IsForeignKey=true)]
        public tw_Address tw_Address
        {
            get
            {
                return this._tw_Address.Entity;
            }
            set
            {
                tw_Address previousValue = this._tw_Address.Entity;
                if (((previousValue != value) 
                            || (this._tw_Address.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Address.Entity = null;
                        previousValue.tw_AddressJoins.Remove(this);
                    }
                    this._tw_Address.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AddressJoins.Add(this);
                        this._AddressID = value.AddressID;
                    }
                    else
                    {
                        this._AddressID = default(global::System.Guid);
                    }
                    this.SendPropertyChanged("tw_Address");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One static instance serves every PropertyChanging raise, so no object is allocated per
        /// set; it carries String.Empty as the property name, so listeners learn only that this
        /// entity is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Raises only when there is a subscriber; because every setter goes through here, an
        /// override in a subclass sees every pending change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Raised after the write with the changed property's name, using a new args object on each
        /// call.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns, as a string, the name of the property that holds the owning record's key; it is
        /// a literal, so renaming ParentID would not update it.
        /// </summary>
        public string JoinToPropertyName
        {
            get
            {
                return "ParentID";
            }
        }
        /// <summary>
        /// Likewise names AddressID, the key of the joined address, as a literal string.
        /// </summary>
        public string JoinTypePropertyName
        {
            get
            {
                return "AddressID";
            }
        }
    }
}

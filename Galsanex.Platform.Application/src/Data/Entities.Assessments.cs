/*
 * Maps the SQL Server tables dbo.tw_AssessmentPeriodType and dbo.tw_AssessmentPeriod to LINQ to
 * SQL entity classes. Every setter raises a PropertyChanging notice before it writes and a
 * PropertyChanged notice after it writes, which is how a change tracker learns that an entity
 * needs saving. A type row owns a set of periods, and each period points back to one type and one
 * term and holds sets of registration and course join rows. Both ends of each one-to-many link are
 * kept in step: setting a period's reference adds it to the parent's EntitySet or removes it, and
 * adding to or removing from an EntitySet runs attach or detach callbacks that set the child's
 * reference. Foreign key Guid fields follow the referenced entity's key, and once a reference is
 * loaded or assigned, the raw key cannot be changed directly.
 */
namespace Galsanex.Platform.Application.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// One row of dbo.tw_AssessmentPeriodType: a title, an optional abbreviation, a sort order and
    /// an active flag, plus audit columns and the periods that point to this type.
    /// </summary>
    [Table(Name = "dbo.tw_AssessmentPeriodType")]
    public class tw_AssessmentPeriodType : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// A single shared instance is passed with every PropertyChanging notice. Listeners are
        /// told only that this entity is about to change, not which property, so the same
        /// empty-named args object serves every setter without allocating a new one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Primary key. It is matched against tw_AssessmentPeriod.AssessmentPeriodTypeID by the
        /// association declared on tw_AssessmentPeriods.
        /// </summary>
        private System.Guid _AssessmentPeriodTypeID;

        private string _Title;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _Abbreviation;

        /// <summary>
        /// Child periods whose AssessmentPeriodTypeID equals this row's key. The EntitySet is
        /// created once in the constructor, and the setter below keeps that same instance.
        /// </summary>
        private EntitySet<tw_AssessmentPeriod> _tw_AssessmentPeriods;

        public tw_AssessmentPeriodType()
        {
            // Both callbacks are registered so that any Add or Remove on the set, including the
            // calls made by tw_AssessmentPeriod.tw_AssessmentPeriodType, also updates the child's
            // back-reference.
            this._tw_AssessmentPeriods = new EntitySet<tw_AssessmentPeriod>(new Action<tw_AssessmentPeriod>(this.attach_tw_AssessmentPeriods), new Action<tw_AssessmentPeriod>(this.detach_tw_AssessmentPeriods));
        }

        /// <summary>
        /// Key column on the parent side of the link. Unlike a period's foreign key setters, this
        /// setter has no guard, so it can be changed while children are attached.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssessmentPeriodTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public System.Guid AssessmentPeriodTypeID
        {
            get
            {
                return this._AssessmentPeriodTypeID;
            }
            set
            {
                // Setter pattern used throughout both classes. Nothing happens when the value is
                // unchanged, so assigning the same value does not mark the entity changed.
                // Otherwise the changing notice goes out before the write, so the old state can be
                // captured, and the changed notice goes out after it.
                if ((this._AssessmentPeriodTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentPeriodTypeID = value;
                    this.SendPropertyChanged("AssessmentPeriodTypeID");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false tells the mapping that the column is non-null, but the setter itself
        /// accepts null; the NOT NULL constraint only applies when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // object raises no notices.
                if ((this._Title != value))
                {
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "[Order]", Storage = "_Order", DbType = "Int NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Active", DbType = "Bit NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Created", DbType = "DateTime NOT NULL")]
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
        /// Nullable Guid comparison treats two nulls as equal and null against a value as unequal,
        /// so clearing an already-null CreatedBy raises no notices.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Modified", DbType = "DateTime NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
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

        /// <summary>
        /// Nullable column, unlike Title, so an abbreviation may be absent.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Abbreviation", DbType = "NVarChar(100)")]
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

        /// <summary>
        /// One-to-many link from this type's key to each period's AssessmentPeriodTypeID. It has
        /// the same Name as the IsForeignKey association on tw_AssessmentPeriod, which pairs the
        /// two ends.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_AssessmentPeriodType_tw_AssessmentPeriod", Storage = "_tw_AssessmentPeriods", ThisKey = "AssessmentPeriodTypeID", OtherKey = "AssessmentPeriodTypeID")]
        public EntitySet<tw_AssessmentPeriod> tw_AssessmentPeriods
        {
            get
            {
                return this._tw_AssessmentPeriods;
            }
            set
            {
                // Assign copies the given items into the existing set rather than replacing the
                // field, so the attach and detach callbacks wired in the constructor stay in
                // place.
                this._tw_AssessmentPeriods.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Sends the shared empty-named args. When no handler is subscribed, this does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike the changing notice, this one allocates new args carrying the property name, so
        /// listeners can tell which property changed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a period is added to tw_AssessmentPeriods. It marks this type as changing,
        /// then sets the period's reference, whose setter also copies this type's key into the
        /// period's AssessmentPeriodTypeID.
        /// </summary>
        private void attach_tw_AssessmentPeriods(tw_AssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriodType = this;
        }

        /// <summary>
        /// Runs when a period is removed from the set. Clearing the period's reference makes its
        /// setter reset the period's AssessmentPeriodTypeID to Guid.Empty.
        /// </summary>
        private void detach_tw_AssessmentPeriods(tw_AssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriodType = null;
        }
    }

    /// <summary>
    /// One row of dbo.tw_AssessmentPeriod: an assessment window inside a term, with due dates, a
    /// public message, flags for final results, release to parents and weighting, and links to its
    /// type, its term and its registration and course join rows.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.tw_AssessmentPeriod")]
    public class tw_AssessmentPeriod : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private System.Guid _AssessmentPeriodID;

        /// <summary>
        /// Foreign key to the term. While _tw_Term holds a loaded or assigned reference, this field
        /// only changes through the tw_Term setter.
        /// </summary>
        private System.Guid _TermID;

        /// <summary>
        /// Foreign key to the period type, kept in step with _tw_AssessmentPeriodType in the same
        /// way that _TermID is kept in step with _tw_Term.
        /// </summary>
        private System.Guid _AssessmentPeriodTypeID;

        private System.DateTime _AssessmentDueDate;

        /// <summary>
        /// Nullable, unlike the required AssessmentDueDate, so a period may have no associate due
        /// date.
        /// </summary>
        private System.Nullable<System.DateTime> _AssociateDueDate;

        private string _PublicMessage;

        private bool _IsFinal;

        private bool _ReleaseToParents;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// Plain int. The setter does no range check, so values such as -5 or 250 are accepted
        /// here.
        /// </summary>
        private int _WeightPercentage;

        private bool _ExcludeFromWeighting;

        private EntitySet<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriods;

        private EntitySet<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriods;

        /// <summary>
        /// Single-entity reference for the foreign key side. Its HasLoadedOrAssignedValue flag
        /// drives the guards in the key setters and the first-assignment case in the reference
        /// setter.
        /// </summary>
        private EntityRef<tw_AssessmentPeriodType> _tw_AssessmentPeriodType;

        private EntityRef<tw_Term> _tw_Term;

        /// <summary>
        /// Both child sets get attach and detach callbacks. The two references start as default
        /// structs, so no related entity is loaded or assigned yet and the key setters may change
        /// the keys freely.
        /// </summary>
        public tw_AssessmentPeriod()
        {
            this._tw_RegistrationJoinAssessmentPeriods = new EntitySet<tw_RegistrationJoinAssessmentPeriod>(new Action<tw_RegistrationJoinAssessmentPeriod>(this.attach_tw_RegistrationJoinAssessmentPeriods), new Action<tw_RegistrationJoinAssessmentPeriod>(this.detach_tw_RegistrationJoinAssessmentPeriods));
            this._tw_CourseJoinAssessmentPeriods = new EntitySet<tw_CourseJoinAssessmentPeriod>(new Action<tw_CourseJoinAssessmentPeriod>(this.attach_tw_CourseJoinAssessmentPeriods), new Action<tw_CourseJoinAssessmentPeriod>(this.detach_tw_CourseJoinAssessmentPeriods));
            this._tw_AssessmentPeriodType = default(EntityRef<tw_AssessmentPeriodType>);
            this._tw_Term = default(EntityRef<tw_Term>);
        }

        /// <summary>
        /// Primary key, matched by both child associations through their AssessmentPeriodID
        /// columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssessmentPeriodID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public System.Guid AssessmentPeriodID
        {
            get
            {
                return this._AssessmentPeriodID;
            }
            set
            {
                if ((this._AssessmentPeriodID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentPeriodID = value;
                    this.SendPropertyChanged("AssessmentPeriodID");
                }
            }
        }

        /// <summary>
        /// Foreign key to tw_Term, guarded against disagreeing with the loaded or assigned
        /// reference.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TermID", DbType = "UniqueIdentifier NOT NULL")]
        public System.Guid TermID
        {
            get
            {
                return this._TermID;
            }
            set
            {
                if ((this._TermID != value))
                {
                    // The check sits inside the inequality test, so assigning the current value
                    // never throws. Example: a period whose Term was loaded with key A throws on
                    // TermID = B, but tw_Term = termB succeeds and sets _TermID to B.
                    if (this._tw_Term.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TermID = value;
                    this.SendPropertyChanged("TermID");
                }
            }
        }

        /// <summary>
        /// Foreign key to tw_AssessmentPeriodType, guarded in the same way as TermID.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssessmentPeriodTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public System.Guid AssessmentPeriodTypeID
        {
            get
            {
                return this._AssessmentPeriodTypeID;
            }
            set
            {
                if ((this._AssessmentPeriodTypeID != value))
                {
                    // Once the type reference is loaded or assigned, the key has to be changed by
                    // assigning tw_AssessmentPeriodType, which keeps the key and the reference
                    // equal.
                    if (this._tw_AssessmentPeriodType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AssessmentPeriodTypeID = value;
                    this.SendPropertyChanged("AssessmentPeriodTypeID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssessmentDueDate", DbType = "DateTime NOT NULL")]
        public System.DateTime AssessmentDueDate
        {
            get
            {
                return this._AssessmentDueDate;
            }
            set
            {
                if ((this._AssessmentDueDate != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentDueDate = value;
                    this.SendPropertyChanged("AssessmentDueDate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssociateDueDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AssociateDueDate
        {
            get
            {
                return this._AssociateDueDate;
            }
            set
            {
                if ((this._AssociateDueDate != value))
                {
                    this.SendPropertyChanging();
                    this._AssociateDueDate = value;
                    this.SendPropertyChanged("AssociateDueDate");
                }
            }
        }

        /// <summary>
        /// Up to 1000 characters in the column. The setter does not check length, so an overlong
        /// value only fails when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PublicMessage", DbType = "NVarChar(1000)")]
        public string PublicMessage
        {
            get
            {
                return this._PublicMessage;
            }
            set
            {
                if ((this._PublicMessage != value))
                {
                    this.SendPropertyChanging();
                    this._PublicMessage = value;
                    this.SendPropertyChanged("PublicMessage");
                }
            }
        }

        /// <summary>
        /// Bit columns like this one map to bool. The setter raises notices only when the flag
        /// actually flips.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsFinal", DbType = "Bit NOT NULL")]
        public bool IsFinal
        {
            get
            {
                return this._IsFinal;
            }
            set
            {
                if ((this._IsFinal != value))
                {
                    this.SendPropertyChanging();
                    this._IsFinal = value;
                    this.SendPropertyChanged("IsFinal");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ReleaseToParents", DbType = "Bit NOT NULL")]
        public bool ReleaseToParents
        {
            get
            {
                return this._ReleaseToParents;
            }
            set
            {
                if ((this._ReleaseToParents != value))
                {
                    this.SendPropertyChanging();
                    this._ReleaseToParents = value;
                    this.SendPropertyChanged("ReleaseToParents");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Created", DbType = "DateTime NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Modified", DbType = "DateTime NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WeightPercentage", DbType = "Int NOT NULL")]
        public int WeightPercentage
        {
            get
            {
                return this._WeightPercentage;
            }
            set
            {
                if ((this._WeightPercentage != value))
                {
                    this.SendPropertyChanging();
                    this._WeightPercentage = value;
                    this.SendPropertyChanged("WeightPercentage");
                }
            }
        }

        /// <summary>
        /// Stored separately from WeightPercentage. Nothing in this class relates the two values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExcludeFromWeighting", DbType = "Bit NOT NULL")]
        public bool ExcludeFromWeighting
        {
            get
            {
                return this._ExcludeFromWeighting;
            }
            set
            {
                if ((this._ExcludeFromWeighting != value))
                {
                    this.SendPropertyChanging();
                    this._ExcludeFromWeighting = value;
                    this.SendPropertyChanged("ExcludeFromWeighting");
                }
            }
        }

        /// <summary>
        /// One-to-many link from this period's key to its registration join rows. Adding a row to
        /// this set runs attach_tw_RegistrationJoinAssessmentPeriods.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_AssessmentPeriod_tw_RegistrationJoinAssessmentPeriod", Storage = "_tw_RegistrationJoinAssessmentPeriods", ThisKey = "AssessmentPeriodID", OtherKey = "AssessmentPeriodID")]
        public EntitySet<tw_RegistrationJoinAssessmentPeriod> tw_RegistrationJoinAssessmentPeriods
        {
            get
            {
                return this._tw_RegistrationJoinAssessmentPeriods;
            }
            set
            {
                // Fills the existing set from value, keeping the callbacks wired in the
                // constructor.
                this._tw_RegistrationJoinAssessmentPeriods.Assign(value);
            }
        }

        /// <summary>
        /// One-to-many link from this period's key to its course join rows, handled by the attach
        /// and detach callbacks for course joins.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_AssessmentPeriod_tw_CourseJoinAssessmentPeriod", Storage = "_tw_CourseJoinAssessmentPeriods", ThisKey = "AssessmentPeriodID", OtherKey = "AssessmentPeriodID")]
        public EntitySet<tw_CourseJoinAssessmentPeriod> tw_CourseJoinAssessmentPeriods
        {
            get
            {
                return this._tw_CourseJoinAssessmentPeriods;
            }
            set
            {
                this._tw_CourseJoinAssessmentPeriods.Assign(value);
            }
        }

        /// <summary>
        /// Foreign key end of the type link. The setter updates the reference, both parents' sets
        /// and _AssessmentPeriodTypeID together.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_AssessmentPeriodType_tw_AssessmentPeriod", Storage = "_tw_AssessmentPeriodType", ThisKey = "AssessmentPeriodTypeID", OtherKey = "AssessmentPeriodTypeID", IsForeignKey = true)]
        public tw_AssessmentPeriodType tw_AssessmentPeriodType
        {
            get
            {
                return this._tw_AssessmentPeriodType.Entity;
            }
            set
            {
                tw_AssessmentPeriodType previousValue = this._tw_AssessmentPeriodType.Entity;
                // Proceeds when the reference really changes, or when nothing has been loaded or
                // assigned yet, so a first assignment of null still sets the reference and resets
                // the key.
                if (((previousValue != value) 
                            || (this._tw_AssessmentPeriodType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    // The old reference is cleared before the period is removed from the old
                    // parent's set. When the detach callback then sets this property to null, the
                    // previous value is already null and the reference counts as assigned, so the
                    // nested call does nothing.
                    if ((previousValue != null))
                    {
                        this._tw_AssessmentPeriodType.Entity = null;
                        previousValue.tw_AssessmentPeriods.Remove(this);
                    }
                    // The new reference is stored before Add. The attach callback then sets this
                    // property to the same value with the reference already assigned, so the
                    // nested call does nothing.
                    this._tw_AssessmentPeriodType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AssessmentPeriods.Add(this);
                        // Writes the field directly, because the public key setter would throw now
                        // that the reference is assigned.
                        this._AssessmentPeriodTypeID = value.AssessmentPeriodTypeID;
                    }
                    else
                    {
                        // Removing the type leaves the key as Guid.Empty until another type is
                        // assigned.
                        this._AssessmentPeriodTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_AssessmentPeriodType");
                }
            }
        }

        /// <summary>
        /// Foreign key end of the term link, following the same order of steps as
        /// tw_AssessmentPeriodType and adding this period to the term's tw_AssessmentPeriods set or
        /// removing it from that set.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_Term_tw_AssessmentPeriod", Storage = "_tw_Term", ThisKey = "TermID", OtherKey = "TermID", IsForeignKey = true)]
        public tw_Term tw_Term
        {
            get
            {
                return this._tw_Term.Entity;
            }
            set
            {
                tw_Term previousValue = this._tw_Term.Entity;
                // Also true when no term has been loaded or assigned yet, so assigning null on a
                // fresh period still marks the reference assigned and locks TermID.
                if (((previousValue != value) 
                            || (this._tw_Term.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Cleared first so that the detach callback's reset of this property does
                        // nothing.
                        this._tw_Term.Entity = null;
                        previousValue.tw_AssessmentPeriods.Remove(this);
                    }
                    this._tw_Term.Entity = value;
                    if ((value != null))
                    {
                        // Add runs after the reference is stored, so the attach callback finds the
                        // value already in place and changes nothing.
                        value.tw_AssessmentPeriods.Add(this);
                        // Copies the term's key directly, bypassing the TermID guard that would
                        // now throw.
                        this._TermID = value.TermID;
                    }
                    else
                    {
                        this._TermID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Term");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Same shared empty-named changing notice as in the type class. It does nothing when no
        /// handler is subscribed.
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
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a registration join row is added to this period's set. It marks this period as
        /// changing and points the row's reference at this period.
        /// </summary>
        private void attach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriod = this;
        }

        /// <summary>
        /// Runs on removal and clears the row's reference to this period.
        /// </summary>
        private void detach_tw_RegistrationJoinAssessmentPeriods(tw_RegistrationJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriod = null;
        }

        /// <summary>
        /// Course join counterpart of the registration attach callback. It sets the row's
        /// tw_AssessmentPeriod to this period.
        /// </summary>
        private void attach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriod = this;
        }

        /// <summary>
        /// Clears the course join row's reference when the row is removed from this period's set.
        /// </summary>
        private void detach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_AssessmentPeriod = null;
        }

    }
}

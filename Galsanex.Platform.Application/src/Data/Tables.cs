/*
 * Maps three LINQ to SQL tables: an email address row and two join rows that link a resource to an
 * event or to an occurrence. Every mapped property setter follows the same order. It checks that
 * the value really changed, raises PropertyChanging, stores the value and then raises
 * PropertyChanged with the property name, so a DataContext can snapshot the original before the
 * change. Scalar foreign-key setters refuse changes once their association reference holds a
 * value. Association setters keep both sides consistent by removing this row from the old parent's
 * collection, adding it to the new one and copying the parent's key into the column.
 * tw_EmailAddress also reports which child join types it accepts through IJoinParent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// Row of dbo.tw_EmailAddress keyed by EmailAddressID. ParentID is a plain column with no
	/// association here, while ParentSystemClassID is the foreign key to tw_SystemClass; employees
	/// and donor profiles point back at this row through their own keys.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_EmailAddress")]
	public class tw_EmailAddress : INotifyPropertyChanging, INotifyPropertyChanged, IJoinParent
	{
		
		/// <summary>
		/// One shared instance serves every changing notice in the class, because PropertyChanging
		/// is always raised without a property name and so never needs per-call data.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _EmailAddressID;
		
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private string _Email;
		
		private bool _Default;
		
		private System.Guid _EmailTypeID;
		
		private bool _IsEmergency;
		
		private bool _DoNotPublish;
		
		private bool _DoNotEmail;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Guid _OldEmailAddressID;
		
		private EntitySet<tw_Employee> _tw_Employees;
		
		private EntitySet<tw_DonorProfile> _tw_DonorProfiles;
		
		private EntityRef<tw_EmailType> _tw_EmailType;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
        /// <summary>
        /// Cache for GetAllowableChildJoins, null until the first call; it has no ColumnAttribute,
        /// so it is never read from or written to the table.
        /// </summary>
        private System.Type[] _allow = null;
		
		/// <summary>
		/// The child sets get attach/detach callbacks so that adding or removing a child also
		/// rewrites that child's back-reference. The references start as default, meaning nothing
		/// loaded or assigned, which is what lets the scalar foreign-key setters accept values on a
		/// new row.
		/// </summary>
		public tw_EmailAddress()
		{
			this._tw_Employees = new EntitySet<tw_Employee>(new Action<tw_Employee>(this.attach_tw_Employees), new Action<tw_Employee>(this.detach_tw_Employees));
			this._tw_DonorProfiles = new EntitySet<tw_DonorProfile>(new Action<tw_DonorProfile>(this.attach_tw_DonorProfiles), new Action<tw_DonorProfile>(this.detach_tw_DonorProfiles));
			this._tw_EmailType = default(EntityRef<tw_EmailType>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
		}
		
		/// <summary>
		/// Primary key; the setter takes the same guarded path as the other columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailAddressID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid EmailAddressID
		{
			get
			{
				return this._EmailAddressID;
			}
			set
			{
				// Assigning the value already held raises no events, so the row is not marked as
				// changed for a no-op write.
				if ((this._EmailAddressID != value))
				{
					// Changing is raised before the field is overwritten so a listener can still
					// read the old value.
					this.SendPropertyChanging();
					this._EmailAddressID = value;
					this.SendPropertyChanged("EmailAddressID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParentID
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
		/// Foreign key to tw_SystemClass.SystemClassID, also written by the tw_SystemClass setter
		/// below.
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
					// Once the tw_SystemClass reference is loaded or assigned, the key may only
					// change by assigning a different tw_SystemClass; writing the number directly
					// would leave the reference and key disagreeing, so it throws instead.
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
		/// CanBeNull=false matches the NOT NULL column; the != test on strings compares text, not
		/// references.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because DEFAULT is a reserved word in T-SQL.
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
		/// Foreign key to tw_EmailType; the same guard as ParentSystemClassID applies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EmailTypeID
		{
			get
			{
				return this._EmailTypeID;
			}
			set
			{
				if ((this._EmailTypeID != value))
				{
					// Change the type through the tw_EmailType property once that reference has a
					// value.
					if (this._tw_EmailType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EmailTypeID = value;
					this.SendPropertyChanged("EmailTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEmergency", DbType="Bit NOT NULL")]
		public bool IsEmergency
		{
			get
			{
				return this._IsEmergency;
			}
			set
			{
				if ((this._IsEmergency != value))
				{
					this.SendPropertyChanging();
					this._IsEmergency = value;
					this.SendPropertyChanged("IsEmergency");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DoNotPublish", DbType="Bit NOT NULL")]
		public bool DoNotPublish
		{
			get
			{
				return this._DoNotPublish;
			}
			set
			{
				if ((this._DoNotPublish != value))
				{
					this.SendPropertyChanging();
					this._DoNotPublish = value;
					this.SendPropertyChanged("DoNotPublish");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DoNotEmail", DbType="Bit NOT NULL")]
		public bool DoNotEmail
		{
			get
			{
				return this._DoNotEmail;
			}
			set
			{
				if ((this._DoNotEmail != value))
				{
					this.SendPropertyChanging();
					this._DoNotEmail = value;
					this.SendPropertyChanged("DoNotEmail");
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
		/// Nullable audit column; the lifted != treats two nulls as equal, so null to null raises
		/// nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
		
		/// <summary>
		/// Like CreatedBy, null is a legal value and is stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
		/// A NOT NULL Guid column with no association in this class; it is set and read only as a
		/// plain value here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OldEmailAddressID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OldEmailAddressID
		{
			get
			{
				return this._OldEmailAddressID;
			}
			set
			{
				if ((this._OldEmailAddressID != value))
				{
					this.SendPropertyChanging();
					this._OldEmailAddressID = value;
					this.SendPropertyChanged("OldEmailAddressID");
				}
			}
		}
		
		/// <summary>
		/// One-to-many on EmailAddressID; the setter copies the given items into the existing set
		/// with Assign instead of replacing the set object, so the attach/detach callbacks stay
		/// wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAddress_tw_Employee", Storage="_tw_Employees", ThisKey="EmailAddressID", OtherKey="EmailAddressID")]
		public EntitySet<tw_Employee> tw_Employees
		{
			get
			{
				return this._tw_Employees;
			}
			set
			{
				this._tw_Employees.Assign(value);
			}
		}
		
		/// <summary>
		/// Donor profiles join on their OverrideEmailAddressID column, not on an EmailAddressID
		/// column, so this set holds profiles that use this address as their override.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAddress_tw_DonorProfile", Storage="_tw_DonorProfiles", ThisKey="EmailAddressID", OtherKey="OverrideEmailAddressID")]
		public EntitySet<tw_DonorProfile> tw_DonorProfiles
		{
			get
			{
				return this._tw_DonorProfiles;
			}
			set
			{
				this._tw_DonorProfiles.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one reference to tw_EmailType through EmailTypeID; assigning it rewrites
		/// EmailTypeID as well.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailType_tw_EmailAddress", Storage="_tw_EmailType", ThisKey="EmailTypeID", OtherKey="EmailTypeID", IsForeignKey=true)]
		public tw_EmailType tw_EmailType
		{
			get
			{
				return this._tw_EmailType.Entity;
			}
			set
			{
				tw_EmailType previousValue = this._tw_EmailType.Entity;
				// The body runs when the parent differs or the reference was never set. For
				// example, on a new row, assigning null runs once, marks the reference assigned
				// and resets EmailTypeID; a second null assignment then does nothing.
				if (((previousValue != value) 
							|| (this._tw_EmailType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so any re-entrant call to this
						// setter during Remove finds previous and new value both null on an
						// assigned reference and returns at once.
						this._tw_EmailType.Entity = null;
						previousValue.tw_EmailAddresses.Remove(this);
					}
					this._tw_EmailType.Entity = value;
					if ((value != null))
					{
						value.tw_EmailAddresses.Add(this);
						// The key follows the parent's EmailTypeID; assigning null resets it to
						// the Guid default instead of null, because the column is not nullable.
						this._EmailTypeID = value.EmailTypeID;
					}
					else
					{
						this._EmailTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_EmailType");
				}
			}
		}
		
		/// <summary>
		/// Same bookkeeping as tw_EmailType, keeping tw_SystemClass.tw_EmailAddresses and
		/// ParentSystemClassID in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_EmailAddress", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						this._tw_SystemClass.Entity = null;
						previousValue.tw_EmailAddresses.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_EmailAddresses.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// With no parent, the int key drops to 0.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the changing notice only when someone subscribed, always with the shared nameless
		/// args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notice, each changed notice gets fresh args carrying the property
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// EntitySet callback run when an employee is added to tw_Employees. It raises this row's
		/// changing notice first and then points the employee's tw_EmailAddress at this row.
		/// </summary>
		private void attach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_EmailAddress = this;
		}
		
		/// <summary>
		/// Run when an employee leaves the set; it clears the employee's tw_EmailAddress reference.
		/// </summary>
		private void detach_tw_Employees(tw_Employee entity)
		{
			this.SendPropertyChanging();
			entity.tw_EmailAddress = null;
		}
		
		/// <summary>
		/// Same as for employees, but for donor profiles; the profile's tw_EmailAddress reference
		/// is the side keyed by OverrideEmailAddressID.
		/// </summary>
		private void attach_tw_DonorProfiles(tw_DonorProfile entity)
		{
			this.SendPropertyChanging();
			entity.tw_EmailAddress = this;
		}
		
		/// <summary>
		/// Clears the removed profile's tw_EmailAddress reference.
		/// </summary>
		private void detach_tw_DonorProfiles(tw_DonorProfile entity)
		{
			this.SendPropertyChanging();
			entity.tw_EmailAddress = null;
		}

        /// <summary>
        /// Builds the two-entry array of tw_Person and tw_Company on the first call, then returns
        /// that same array instance every time, so a caller that writes into it changes what later
        /// callers see.
        /// </summary>
        public Type[] GetAllowableChildJoins()
        {
            if (_allow == null) _allow = new Type[] { typeof(tw_Person), typeof(tw_Company) };
            return _allow;
        }
    }
	
	/// <summary>
	/// Join row of dbo.tw_ResourceJoinEvent linking one tw_Resource to one tw_Event under its own
	/// Guid key, plus audit columns. It has no child sets, so it needs no attach/detach callbacks.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ResourceJoinEvent")]
	public class tw_ResourceJoinEvent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared nameless changing args, as in tw_EmailAddress.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ResourceJoinEventID;
		
		private System.Guid _ResourceID;
		
		private System.Guid _EventID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Resource> _tw_Resource;
		
		private EntityRef<tw_Event> _tw_Event;
		
		/// <summary>
		/// Both references start unset, so ResourceID and EventID can be written directly until a
		/// reference is loaded or assigned.
		/// </summary>
		public tw_ResourceJoinEvent()
		{
			this._tw_Resource = default(EntityRef<tw_Resource>);
			this._tw_Event = default(EntityRef<tw_Event>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResourceJoinEventID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ResourceJoinEventID
		{
			get
			{
				return this._ResourceJoinEventID;
			}
			set
			{
				if ((this._ResourceJoinEventID != value))
				{
					this.SendPropertyChanging();
					this._ResourceJoinEventID = value;
					this.SendPropertyChanged("ResourceJoinEventID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResourceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ResourceID
		{
			get
			{
				return this._ResourceID;
			}
			set
			{
				if ((this._ResourceID != value))
				{
					// After tw_Resource holds a value, change the resource through that property;
					// a direct key write throws.
					if (this._tw_Resource.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ResourceID = value;
					this.SendPropertyChanged("ResourceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EventID
		{
			get
			{
				return this._EventID;
			}
			set
			{
				if ((this._EventID != value))
				{
					// Same rule for EventID and the tw_Event reference.
					if (this._tw_Event.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EventID = value;
					this.SendPropertyChanged("EventID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
		
		/// <summary>
		/// Nullable audit column; null is stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
		/// Many-to-one reference to tw_Resource; the setter moves this row between the resources'
		/// tw_ResourceJoinEvents collections and copies ResourceID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Resource_tw_ResourceJoinEvent", Storage="_tw_Resource", ThisKey="ResourceID", OtherKey="ResourceID", IsForeignKey=true)]
		public tw_Resource tw_Resource
		{
			get
			{
				return this._tw_Resource.Entity;
			}
			set
			{
				tw_Resource previousValue = this._tw_Resource.Entity;
				// Runs on a real change, or on the first assignment even of null, which marks the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_Resource.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove makes any re-entrant call to this
						// setter a no-op.
						this._tw_Resource.Entity = null;
						previousValue.tw_ResourceJoinEvents.Remove(this);
					}
					this._tw_Resource.Entity = value;
					if ((value != null))
					{
						value.tw_ResourceJoinEvents.Add(this);
						this._ResourceID = value.ResourceID;
					}
					else
					{
						// No resource leaves ResourceID at the Guid default, since the column is
						// NOT NULL.
						this._ResourceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Resource");
				}
			}
		}
		
		/// <summary>
		/// Many-to-one reference to tw_Event, kept in step with tw_Event.tw_ResourceJoinEvents and
		/// EventID in the same order as tw_Resource.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Event_tw_ResourceJoinEvent", Storage="_tw_Event", ThisKey="EventID", OtherKey="EventID", IsForeignKey=true)]
		public tw_Event tw_Event
		{
			get
			{
				return this._tw_Event.Entity;
			}
			set
			{
				tw_Event previousValue = this._tw_Event.Entity;
				if (((previousValue != value) 
							|| (this._tw_Event.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Event.Entity = null;
						previousValue.tw_ResourceJoinEvents.Remove(this);
					}
					this._tw_Event.Entity = value;
					if ((value != null))
					{
						value.tw_ResourceJoinEvents.Add(this);
						// The key is taken from the new event so the saved row matches the
						// reference.
						this._EventID = value.EventID;
					}
					else
					{
						this._EventID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Event");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised only when subscribed, before each field write.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Carries the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// Join row of dbo.tw_ResourceJoinOccurrence, shaped like tw_ResourceJoinEvent but linking a
	/// tw_Resource to a tw_Occurrence.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ResourceJoinOccurrence")]
	public class tw_ResourceJoinOccurrence : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ResourceJoinOccurrenceID;
		
		private System.Guid _ResourceID;
		
		private System.Guid _OccurrenceID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Resource> _tw_Resource;
		
		private EntityRef<tw_Occurrence> _tw_Occurrence;
		
		/// <summary>
		/// References start unset so the scalar keys are writable on a new row.
		/// </summary>
		public tw_ResourceJoinOccurrence()
		{
			this._tw_Resource = default(EntityRef<tw_Resource>);
			this._tw_Occurrence = default(EntityRef<tw_Occurrence>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResourceJoinOccurrenceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ResourceJoinOccurrenceID
		{
			get
			{
				return this._ResourceJoinOccurrenceID;
			}
			set
			{
				if ((this._ResourceJoinOccurrenceID != value))
				{
					this.SendPropertyChanging();
					this._ResourceJoinOccurrenceID = value;
					this.SendPropertyChanged("ResourceJoinOccurrenceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResourceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ResourceID
		{
			get
			{
				return this._ResourceID;
			}
			set
			{
				if ((this._ResourceID != value))
				{
					// Direct ResourceID writes throw once tw_Resource is loaded or assigned.
					if (this._tw_Resource.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ResourceID = value;
					this.SendPropertyChanged("ResourceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OccurrenceID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OccurrenceID
		{
			get
			{
				return this._OccurrenceID;
			}
			set
			{
				if ((this._OccurrenceID != value))
				{
					// The same applies to OccurrenceID once tw_Occurrence holds a value.
					if (this._tw_Occurrence.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OccurrenceID = value;
					this.SendPropertyChanged("OccurrenceID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
		/// Keeps tw_Resource.tw_ResourceJoinOccurrences and ResourceID in step with the reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Resource_tw_ResourceJoinOccurrence", Storage="_tw_Resource", ThisKey="ResourceID", OtherKey="ResourceID", IsForeignKey=true)]
		public tw_Resource tw_Resource
		{
			get
			{
				return this._tw_Resource.Entity;
			}
			set
			{
				tw_Resource previousValue = this._tw_Resource.Entity;
				if (((previousValue != value) 
							|| (this._tw_Resource.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove so a re-entrant set during removal returns at
						// once.
						this._tw_Resource.Entity = null;
						previousValue.tw_ResourceJoinOccurrences.Remove(this);
					}
					this._tw_Resource.Entity = value;
					if ((value != null))
					{
						value.tw_ResourceJoinOccurrences.Add(this);
						this._ResourceID = value.ResourceID;
					}
					else
					{
						// With no resource, ResourceID falls back to the Guid default.
						this._ResourceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Resource");
				}
			}
		}
		
		/// <summary>
		/// Keeps tw_Occurrence.tw_ResourceJoinOccurrences and OccurrenceID in step with the
		/// reference, in the same order as tw_Resource.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Occurrence_tw_ResourceJoinOccurrence", Storage="_tw_Occurrence", ThisKey="OccurrenceID", OtherKey="OccurrenceID", IsForeignKey=true)]
		public tw_Occurrence tw_Occurrence
		{
			get
			{
				return this._tw_Occurrence.Entity;
			}
			set
			{
				tw_Occurrence previousValue = this._tw_Occurrence.Entity;
				if (((previousValue != value) 
							|| (this._tw_Occurrence.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Occurrence.Entity = null;
						previousValue.tw_ResourceJoinOccurrences.Remove(this);
					}
					this._tw_Occurrence.Entity = value;
					if ((value != null))
					{
						value.tw_ResourceJoinOccurrences.Add(this);
						// Key copied from the new occurrence so the row saves with the matching
						// OccurrenceID.
						this._OccurrenceID = value.OccurrenceID;
					}
					else
					{
						this._OccurrenceID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Occurrence");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Skips raising when no one listens and reuses the shared nameless args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new args per call with the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591

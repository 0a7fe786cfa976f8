/*
 * Maps one row of the dbo.tw_Volunteer table to an object that LINQ to SQL can load, track and
 * save. Each scalar column sits in a private field behind a property. Each setter skips equal
 * values; otherwise it calls a partial Changing hook, raises PropertyChanging, writes the field,
 * raises PropertyChanged and calls a partial Changed hook. The PersonID and ApplicationRoleTypeID
 * keys are mirrored by EntityRef navigation properties that keep the key field and the parent's
 * collection in step. Three EntitySet collections of child rows use attach and detach handlers
 * that point each added child back at this volunteer, or clear the link on removal.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
namespace Galsanex.Platform.Application.Data
{
	[Table(Name="dbo.tw_Volunteer")]
	public partial class tw_Volunteer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared, nameless argument object serves every PropertyChanging event, so no
		/// allocation happens per change; listeners learn only that something on this object is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private System.Guid _VolunteerID;
		private System.Guid _PersonID;
		private string _Title;
		private System.Guid _ApplicationRoleTypeID;
		private bool _AlertsOptOut;
		private System.DateTime _Created;
		private System.Nullable<System.Guid> _CreatedBy;
		private System.DateTime _Modified;
		private System.Nullable<System.Guid> _ModifiedBy;
		/// <summary>
		/// Child collections are matched on VolunteerID; each is built in the constructor with
		/// handlers that fix up the child's back reference.
		/// </summary>
		private EntitySet<tw_VolunteerWorkRequirement> _tw_VolunteerWorkRequirements;
		private EntitySet<tw_VolunteerSignup> _tw_VolunteerSignups;
		private EntitySet<tw_VolunteerWorkLogMisc> _tw_VolunteerWorkLogMiscs;
		/// <summary>
		/// Parent references for the two foreign keys. While one holds a loaded or assigned value,
		/// the matching ID setter refuses direct changes.
		/// </summary>
		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
		private EntityRef<tw_Person> _tw_Person;
		#region Extensibility Method Definitions
		/// <summary>
		/// A partial hook with no implementation in another part of this partial class has its
		/// calls dropped by the language, so by default these cost nothing.
		/// </summary>
		partial void OnCreated();
		partial void OnVolunteerIDChanging(System.Guid value);
		partial void OnVolunteerIDChanged();
		partial void OnPersonIDChanging(System.Guid value);
		partial void OnPersonIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnApplicationRoleTypeIDChanging(System.Guid value);
		partial void OnApplicationRoleTypeIDChanged();
		partial void OnAlertsOptOutChanging(bool value);
		partial void OnAlertsOptOutChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		#endregion
		/// <summary>
		/// The collections exist before OnCreated runs, so a hook implementation can already use
		/// them. The EntityRef fields start with nothing loaded or assigned, so PersonID and
		/// ApplicationRoleTypeID can be written directly until a parent is set or loaded.
		/// </summary>
		public tw_Volunteer()
		{
			this._tw_VolunteerWorkRequirements = new EntitySet<tw_VolunteerWorkRequirement>(new Action<tw_VolunteerWorkRequirement>(this.attach_tw_VolunteerWorkRequirements), new Action<tw_VolunteerWorkRequirement>(this.detach_tw_VolunteerWorkRequirements));
			this._tw_VolunteerSignups = new EntitySet<tw_VolunteerSignup>(new Action<tw_VolunteerSignup>(this.attach_tw_VolunteerSignups), new Action<tw_VolunteerSignup>(this.detach_tw_VolunteerSignups));
			this._tw_VolunteerWorkLogMiscs = new EntitySet<tw_VolunteerWorkLogMisc>(new Action<tw_VolunteerWorkLogMisc>(this.attach_tw_VolunteerWorkLogMiscs), new Action<tw_VolunteerWorkLogMisc>(this.detach_tw_VolunteerWorkLogMiscs));
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_Person = default(EntityRef<tw_Person>);
			OnCreated();
		}

		[Column(Storage="_VolunteerID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VolunteerID
		{
			get
			{
				return this._VolunteerID;
			}
			set
			{
				// An equal value returns early, so no hook or event fires and a change tracker
				// sees no edit.
				if ((this._VolunteerID != value))
				{
					this.OnVolunteerIDChanging(value);
					this.SendPropertyChanging();
					this._VolunteerID = value;
					this.SendPropertyChanged("VolunteerID");
					this.OnVolunteerIDChanged();
				}
			}
		}
		
		[Column(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PersonID
		{
			get
			{
				return this._PersonID;
			}
			set
			{
				if ((this._PersonID != value))
				{
					// Once tw_Person holds a loaded or assigned entity, the key can only change
					// through that reference. A direct write throws
					// ForeignKeyReferenceAlreadyHasValueException, which keeps the key and the
					// reference from disagreeing.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPersonIDChanging(value);
					this.SendPropertyChanging();
					this._PersonID = value;
					this.SendPropertyChanged("PersonID");
					this.OnPersonIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The database column is NOT NULL and limited to 100 characters. The setter checks
		/// neither, so the column's limits apply only when the row is saved.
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
				// String != compares contents, so assigning an equal string is a no-op.
				if ((this._Title != value))
				{
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[Column(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationRoleTypeID
		{
			get
			{
				return this._ApplicationRoleTypeID;
			}
			set
			{
				if ((this._ApplicationRoleTypeID != value))
				{
					// Same guard as PersonID: with a role type loaded or assigned, change the key
					// by assigning tw_ApplicationRoleType instead.
					if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnApplicationRoleTypeIDChanging(value);
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
					this.OnApplicationRoleTypeIDChanged();
				}
			}
		}
		
		[Column(Storage="_AlertsOptOut", DbType="Bit NOT NULL")]
		public bool AlertsOptOut
		{
			get
			{
				return this._AlertsOptOut;
			}
			set
			{
				if ((this._AlertsOptOut != value))
				{
					this.OnAlertsOptOutChanging(value);
					this.SendPropertyChanging();
					this._AlertsOptOut = value;
					this.SendPropertyChanged("AlertsOptOut");
					this.OnAlertsOptOutChanged();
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
				// Nullable comparison treats two nulls as equal and treats null against any Guid
				// as different.
				if ((this._CreatedBy != value))
				{
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the contents of the existing EntitySet rather than swapping the
		/// instance, so the handlers wired in the constructor stay attached.
		/// </summary>
		[Association(Name="tw_Volunteer_tw_VolunteerWorkRequirement", Storage="_tw_VolunteerWorkRequirements", ThisKey="VolunteerID", OtherKey="VolunteerID")]
		public EntitySet<tw_VolunteerWorkRequirement> tw_VolunteerWorkRequirements
		{
			get
			{
				return this._tw_VolunteerWorkRequirements;
			}
			set
			{
				this._tw_VolunteerWorkRequirements.Assign(value);
			}
		}
		
		[Association(Name="tw_Volunteer_tw_VolunteerSignup", Storage="_tw_VolunteerSignups", ThisKey="VolunteerID", OtherKey="VolunteerID")]
		public EntitySet<tw_VolunteerSignup> tw_VolunteerSignups
		{
			get
			{
				return this._tw_VolunteerSignups;
			}
			set
			{
				this._tw_VolunteerSignups.Assign(value);
			}
		}
		
		[Association(Name="tw_Volunteer_tw_VolunteerWorkLogMisc", Storage="_tw_VolunteerWorkLogMiscs", ThisKey="VolunteerID", OtherKey="VolunteerID")]
		public EntitySet<tw_VolunteerWorkLogMisc> tw_VolunteerWorkLogMiscs
		{
			get
			{
				return this._tw_VolunteerWorkLogMiscs;
			}
			set
			{
				this._tw_VolunteerWorkLogMiscs.Assign(value);
			}
		}
		
		[Association(Name="tw_ApplicationRoleType_tw_Volunteer", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				// The setter proceeds when the parent differs, or when nothing has been loaded or
				// assigned yet. In the second case, even a first assignment of null marks the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If removal re-enters this setter
						// through the old parent's collection, it finds the change already made
						// and the entry check stops it.
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_Volunteers.Remove(this);
					}
					// The new parent is stored before Add for the same reason. The key field is
					// then written directly rather than through ApplicationRoleTypeID, so that
					// property's hooks and change event do not fire; only tw_ApplicationRoleType's
					// event does.
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_Volunteers.Add(this);
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						// Clearing the reference sets the non-nullable key to Guid.Empty.
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}
		
		/// <summary>
		/// Follows the same pattern as tw_ApplicationRoleType. Example: reassigning from person A
		/// to person B removes this volunteer from A.tw_Volunteers, adds it to B.tw_Volunteers and
		/// copies B.PersonID into the key field.
		/// </summary>
		[Association(Name="tw_Person_tw_Volunteer", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
		public tw_Person tw_Person
		{
			get
			{
				return this._tw_Person.Entity;
			}
			set
			{
				tw_Person previousValue = this._tw_Person.Entity;
				if (((previousValue != value) 
							|| (this._tw_Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Person.Entity = null;
						previousValue.tw_Volunteers.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_Volunteers.Add(this);
						this._PersonID = value.PersonID;
					}
					else
					{
						this._PersonID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raised before every write, including writes caused by the attach and detach handlers, so
		/// a listener can record state ahead of the change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call builds a fresh argument carrying the property's
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#region Attachment handlers
		/// <summary>
		/// Invoked by the EntitySet when a requirement is added; it points the child's tw_Volunteer
		/// back at this object.
		/// </summary>
		private void attach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = this;
		}
		
		/// <summary>
		/// Invoked when a requirement is removed; it clears the child's tw_Volunteer.
		/// </summary>
		private void detach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = null;
		}
		
		/// <summary>
		/// For a signup, the tw_VolunteerSignup.tw_Volunteer setter then copies this VolunteerID
		/// into the signup's own key field.
		/// </summary>
		private void attach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = this;
		}
		
		/// <summary>
		/// For a signup, setting its reference to null leaves its VolunteerID field at Guid.Empty.
		/// </summary>
		private void detach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = null;
		}
		
		/// <summary>
		/// Same back-link fix-up for miscellaneous work-log entries added to this volunteer.
		/// </summary>
		private void attach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = this;
		}
		
		/// <summary>
		/// Clears the entry's back-link when it leaves the collection.
		/// </summary>
		private void detach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
		{
			this.SendPropertyChanging();
			entity.tw_Volunteer = null;
		}
		#endregion
	}
}

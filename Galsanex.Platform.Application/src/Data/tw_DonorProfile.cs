/*
 * Maps a row of dbo.tw_DonorProfile to a LINQ to SQL entity. It holds the column values, three
 * child collections (profile joins, donations, recurring donation templates) and three optional
 * references to an address, an email address and a phone number. Each column setter does nothing
 * when the value is unchanged. Otherwise it runs the partial changing hook, a property-changing
 * event, the field write, a property-changed event and the partial changed hook, in that order.
 * The reference setters keep both ends of a link and the matching Override*ID key in step, and the
 * collection callbacks point each added or removed child at this profile or away from it.
 */
namespace Galsanex.Platform.Application.Data
{
	using Galsanex.Common.Lib;
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonorProfile")]
	public partial class tw_DonorProfile : INotifyPropertyChanging, INotifyPropertyChanged, IJoinTarget
	{
		
		/// <summary>
		/// A single instance shared by every tw_DonorProfile and passed with each PropertyChanging
		/// event. Its property name is empty, so listeners learn that the object is about to change
		/// but not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _DonorProfileID;
		
		private string _CalculatedGivingName;
		
		private string _CalculatedGreeting;
		
		/// <summary>
		/// Each of these three nullable keys backs one reference below (_tw_Address,
		/// _tw_EmailAddress, _tw_PhoneNumber). Null means no override row is linked.
		/// </summary>
		private System.Nullable<System.Guid> _OverrideAddressID;
		
		private System.Nullable<System.Guid> _OverrideEmailAddressID;
		
		private System.Nullable<System.Guid> _OverridePhoneNumberID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _GivingNameOverride;
		
		private string _GreetingOverride;
		
		private bool _DonateAnonymously;
		
		/// <summary>
		/// Child collections whose add and remove callbacks are wired in the constructor. The
		/// fields are never reassigned afterwards, because the public setters call Assign on the
		/// existing set.
		/// </summary>
		private EntitySet<tw_DonorProfileJoin> _tw_DonorProfileJoins;
		
		private EntitySet<tw_Donation> _tw_Donations;
		
		private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;
		
		/// <summary>
		/// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false until
		/// it is loaded or assigned. The Override*ID setters check that flag.
		/// </summary>
		private EntityRef<tw_Address> _tw_Address;
		
		private EntityRef<tw_EmailAddress> _tw_EmailAddress;
		
		private EntityRef<tw_PhoneNumber> _tw_PhoneNumber;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// Partial hooks: calls to a hook with no implementing part are removed by the compiler. A
		/// Changing hook receives the proposed value while the field still holds the old one.
		/// </summary>
		partial void OnCreated();
		partial void OnDonorProfileIDChanging(System.Guid value);
		partial void OnDonorProfileIDChanged();
		partial void OnCalculatedGivingNameChanging(string value);
		partial void OnCalculatedGivingNameChanged();
		partial void OnCalculatedGreetingChanging(string value);
		partial void OnCalculatedGreetingChanged();
		partial void OnOverrideAddressIDChanging(System.Nullable<System.Guid> value);
		partial void OnOverrideAddressIDChanged();
		partial void OnOverrideEmailAddressIDChanging(System.Nullable<System.Guid> value);
		partial void OnOverrideEmailAddressIDChanged();
		partial void OnOverridePhoneNumberIDChanging(System.Nullable<System.Guid> value);
		partial void OnOverridePhoneNumberIDChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnGivingNameOverrideChanging(string value);
		partial void OnGivingNameOverrideChanged();
		partial void OnGreetingOverrideChanging(string value);
		partial void OnGreetingOverrideChanged();
		partial void OnDonateAnonymouslyChanging(bool value);
		partial void OnDonateAnonymouslyChanged();
		#endregion
		
		/// <summary>
		/// Builds the three collections with this object's attach and detach callbacks and leaves
		/// the references empty. OnCreated is called last, so any hook sees fully initialized
		/// fields.
		/// </summary>
		public tw_DonorProfile()
		{
			this._tw_DonorProfileJoins = new EntitySet<tw_DonorProfileJoin>(new Action<tw_DonorProfileJoin>(this.attach_tw_DonorProfileJoins), new Action<tw_DonorProfileJoin>(this.detach_tw_DonorProfileJoins));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
			this._tw_Address = default(EntityRef<tw_Address>);
			this._tw_EmailAddress = default(EntityRef<tw_EmailAddress>);
			this._tw_PhoneNumber = default(EntityRef<tw_PhoneNumber>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key. Assigning the same Guid again raises no hooks or events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorProfileID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DonorProfileID
		{
			get
			{
				return this._DonorProfileID;
			}
			set
			{
				if ((this._DonorProfileID != value))
				{
					this.OnDonorProfileIDChanging(value);
					this.SendPropertyChanging();
					this._DonorProfileID = value;
					this.SendPropertyChanged("DonorProfileID");
					this.OnDonorProfileIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The mapping marks this column non-null and at most 255 characters, but the setter
		/// accepts any string, including null. String != compares contents, so assigning an equal
		/// string is a no-op.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedGivingName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string CalculatedGivingName
		{
			get
			{
				return this._CalculatedGivingName;
			}
			set
			{
				if ((this._CalculatedGivingName != value))
				{
					this.OnCalculatedGivingNameChanging(value);
					this.SendPropertyChanging();
					this._CalculatedGivingName = value;
					this.SendPropertyChanged("CalculatedGivingName");
					this.OnCalculatedGivingNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedGreeting", DbType="NVarChar(255)")]
		public string CalculatedGreeting
		{
			get
			{
				return this._CalculatedGreeting;
			}
			set
			{
				if ((this._CalculatedGreeting != value))
				{
					this.OnCalculatedGreetingChanging(value);
					this.SendPropertyChanging();
					this._CalculatedGreeting = value;
					this.SendPropertyChanged("CalculatedGreeting");
					this.OnCalculatedGreetingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverrideAddressID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OverrideAddressID
		{
			get
			{
				return this._OverrideAddressID;
			}
			set
			{
				if ((this._OverrideAddressID != value))
				{
					// Once the address reference has been loaded or assigned, the raw key can no
					// longer be set directly; change tw_Address instead, which writes this key
					// itself. Before that, for example on a freshly constructed object, the key
					// may be set freely.
					if (this._tw_Address.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOverrideAddressIDChanging(value);
					this.SendPropertyChanging();
					this._OverrideAddressID = value;
					this.SendPropertyChanged("OverrideAddressID");
					this.OnOverrideAddressIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverrideEmailAddressID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OverrideEmailAddressID
		{
			get
			{
				return this._OverrideEmailAddressID;
			}
			set
			{
				if ((this._OverrideEmailAddressID != value))
				{
					// Same guard as OverrideAddressID, applied to the email address reference.
					if (this._tw_EmailAddress.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOverrideEmailAddressIDChanging(value);
					this.SendPropertyChanging();
					this._OverrideEmailAddressID = value;
					this.SendPropertyChanged("OverrideEmailAddressID");
					this.OnOverrideEmailAddressIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverridePhoneNumberID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OverridePhoneNumberID
		{
			get
			{
				return this._OverridePhoneNumberID;
			}
			set
			{
				if ((this._OverridePhoneNumberID != value))
				{
					// Same guard as OverrideAddressID, applied to the phone number reference.
					if (this._tw_PhoneNumber.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOverridePhoneNumberIDChanging(value);
					this.SendPropertyChanging();
					this._OverridePhoneNumberID = value;
					this.SendPropertyChanged("OverridePhoneNumberID");
					this.OnOverridePhoneNumberIDChanged();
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
					this.OnCreatedChanging(value);
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnModifiedChanging(value);
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
					this.OnModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GivingNameOverride", DbType="NVarChar(255)")]
		public string GivingNameOverride
		{
			get
			{
				return this._GivingNameOverride;
			}
			set
			{
				if ((this._GivingNameOverride != value))
				{
					this.OnGivingNameOverrideChanging(value);
					this.SendPropertyChanging();
					this._GivingNameOverride = value;
					this.SendPropertyChanged("GivingNameOverride");
					this.OnGivingNameOverrideChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GreetingOverride", DbType="NVarChar(255)")]
		public string GreetingOverride
		{
			get
			{
				return this._GreetingOverride;
			}
			set
			{
				if ((this._GreetingOverride != value))
				{
					this.OnGreetingOverrideChanging(value);
					this.SendPropertyChanging();
					this._GreetingOverride = value;
					this.SendPropertyChanged("GreetingOverride");
					this.OnGreetingOverrideChanged();
				}
			}
		}
		
		/// <summary>
		/// Non-nullable bit column. A new object starts as false until it is set or loaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonateAnonymously", DbType="Bit NOT NULL")]
		public bool DonateAnonymously
		{
			get
			{
				return this._DonateAnonymously;
			}
			set
			{
				if ((this._DonateAnonymously != value))
				{
					this.OnDonateAnonymouslyChanging(value);
					this.SendPropertyChanging();
					this._DonateAnonymously = value;
					this.SendPropertyChanged("DonateAnonymously");
					this.OnDonateAnonymouslyChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many link from this DonorProfileID to each join row's DonorProfileID. Assign
		/// swaps the contents, so the same set object, with its callbacks, stays in place.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_DonorProfileJoin", Storage="_tw_DonorProfileJoins", ThisKey="DonorProfileID", OtherKey="DonorProfileID")]
		public EntitySet<tw_DonorProfileJoin> tw_DonorProfileJoins
		{
			get
			{
				return this._tw_DonorProfileJoins;
			}
			set
			{
				this._tw_DonorProfileJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_Donation", Storage="_tw_Donations", ThisKey="DonorProfileID", OtherKey="DonorProfileID")]
		public EntitySet<tw_Donation> tw_Donations
		{
			get
			{
				return this._tw_Donations;
			}
			set
			{
				this._tw_Donations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="DonorProfileID", OtherKey="DonorProfileID")]
		public EntitySet<tw_DonationRecurTemplate> tw_DonationRecurTemplates
		{
			get
			{
				return this._tw_DonationRecurTemplates;
			}
			set
			{
				this._tw_DonationRecurTemplates.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one link: OverrideAddressID here matches AddressID on the address. IsForeignKey
		/// marks this side as the one holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Address_tw_DonorProfile", Storage="_tw_Address", ThisKey="OverrideAddressID", OtherKey="AddressID", IsForeignKey=true)]
		public tw_Address tw_Address
		{
			get
			{
				return this._tw_Address.Entity;
			}
			set
			{
				// The test also passes when the value is unchanged but the reference was never
				// loaded or assigned. So assigning null on a new object still marks the reference
				// as assigned and sets the key to null.
				tw_Address previousValue = this._tw_Address.Entity;
				if (((previousValue != value) 
							|| (this._tw_Address.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The entity is cleared before the old address's collection is touched. If
						// that removal calls back into this setter with null, previousValue and
						// value are both null and the reference is already assigned, so the nested
						// call does nothing.
						this._tw_Address.Entity = null;
						previousValue.tw_DonorProfiles.Remove(this);
					}
					this._tw_Address.Entity = value;
					if ((value != null))
					{
						// Adding to the new address's collection may likewise call back into this
						// setter with the same value. Entity is already set by then, so that call
						// is a no-op.
						value.tw_DonorProfiles.Add(this);
						// Writes the field rather than the OverrideAddressID property, because the
						// property would throw now that the reference holds a value. Its hooks and
						// change event therefore do not run. Example: assigning an address whose
						// AddressID is G leaves OverrideAddressID equal to G; assigning null
						// leaves it null.
						this._OverrideAddressID = value.AddressID;
					}
					else
					{
						this._OverrideAddressID = default(Nullable<System.Guid>);
					}
					// Only the reference's name is reported; listeners watching OverrideAddressID
					// get no separate event.
					this.SendPropertyChanged("tw_Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAddress_tw_DonorProfile", Storage="_tw_EmailAddress", ThisKey="OverrideEmailAddressID", OtherKey="EmailAddressID", IsForeignKey=true)]
		public tw_EmailAddress tw_EmailAddress
		{
			get
			{
				return this._tw_EmailAddress.Entity;
			}
			set
			{
				// Same pattern as tw_Address: the old email address loses this profile, the new
				// one gains it, and OverrideEmailAddressID follows its EmailAddressID or becomes
				// null.
				tw_EmailAddress previousValue = this._tw_EmailAddress.Entity;
				if (((previousValue != value) 
							|| (this._tw_EmailAddress.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_EmailAddress.Entity = null;
						previousValue.tw_DonorProfiles.Remove(this);
					}
					this._tw_EmailAddress.Entity = value;
					if ((value != null))
					{
						value.tw_DonorProfiles.Add(this);
						this._OverrideEmailAddressID = value.EmailAddressID;
					}
					else
					{
						this._OverrideEmailAddressID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_EmailAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PhoneNumber_tw_DonorProfile", Storage="_tw_PhoneNumber", ThisKey="OverridePhoneNumberID", OtherKey="PhoneNumberID", IsForeignKey=true)]
		public tw_PhoneNumber tw_PhoneNumber
		{
			get
			{
				return this._tw_PhoneNumber.Entity;
			}
			set
			{
				// Same pattern as tw_Address, keeping OverridePhoneNumberID equal to the linked
				// PhoneNumberID or null.
				tw_PhoneNumber previousValue = this._tw_PhoneNumber.Entity;
				if (((previousValue != value) 
							|| (this._tw_PhoneNumber.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_PhoneNumber.Entity = null;
						previousValue.tw_DonorProfiles.Remove(this);
					}
					this._tw_PhoneNumber.Entity = value;
					if ((value != null))
					{
						value.tw_DonorProfiles.Add(this);
						this._OverridePhoneNumberID = value.PhoneNumberID;
					}
					else
					{
						this._OverridePhoneNumberID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_PhoneNumber");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before every field write, reference change and collection callback, always with
		/// the shared empty-name arguments. Nothing happens when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new arguments on each call because each one carries the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Model Specific Extensions

		/// <summary>
		/// Reports tw_DonorProfileJoin, the element type of tw_DonorProfileJoins, as the join type.
		/// </summary>
		public Type JoinType
		{
			get { return typeof(tw_DonorProfileJoin); }
		}

		#endregion
		
		/// <summary>
		/// Called by the tw_DonorProfileJoins set when a row is added. This profile is flagged as
		/// changing, then the row is pointed back at this profile so both sides agree.
		/// </summary>
		private void attach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = this;
		}
		
		/// <summary>
		/// Called when a row leaves the set; clearing the row's reference detaches it from this
		/// profile.
		/// </summary>
		private void detach_tw_DonorProfileJoins(tw_DonorProfileJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = null;
		}
		
		/// <summary>
		/// Donations and recurring templates follow the same attach and detach pattern as the join
		/// rows.
		/// </summary>
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = this;
		}
		
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = null;
		}
		
		private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = this;
		}
		
		private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonorProfile = null;
		}
	}
}
#pragma warning restore 1591

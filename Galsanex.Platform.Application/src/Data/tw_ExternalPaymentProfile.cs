/*
 * Maps the dbo.tw_ExternalPaymentProfile table to an object the LINQ to SQL change tracker can
 * follow. Each column property writes a private field and raises a changing notification before
 * the write and a changed notification after it. Four child collections (EntitySet) and two parent
 * references (EntityRef) keep both ends of each relationship in step. The collections' attach and
 * detach callbacks set each child's back-reference. The parent setters move this entity between
 * the parents' collections and copy the parent's key into the foreign-key field.
 */
#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExternalPaymentProfile")]
	public partial class tw_ExternalPaymentProfile : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance is reused for every changing notification, so no property name is
		/// reported and no arguments object is allocated per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key field; the four child associations join on it.
		/// </summary>
		private System.Guid _ExternalPaymentProfileID;
		
		/// <summary>
		/// Foreign key to the customer profile. It is written directly by the
		/// tw_ExternalCustomerProfile setter, so it always matches that reference once the
		/// reference is assigned.
		/// </summary>
		private System.Guid _ExternalCustomerProfileID;
		
		private string _PaymentProfileID;
		
		private string _JalmeVoPaymentProfileID;
		
		private string _TypeOfPayment;
		
		private string _Nickname;
		
		private string _QuickIdentifier;
		
		private bool _Default;
		
		private bool _Active;
		
		private bool _IsBusiness;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _SubType;
		
		private bool _Shared;
		
		/// <summary>
		/// Nullable foreign key; null means no invoice contact is linked. The
		/// tw_InvoiceContactInformation setter keeps it in step.
		/// </summary>
		private System.Nullable<System.Guid> _InvoiceContactInformationID;
		
		/// <summary>
		/// A plain nullable key with no association declared here, so setting it loads, links or
		/// checks nothing.
		/// </summary>
		private System.Nullable<System.Guid> _ReplacedByExternalPaymentProfileID;
		
		/// <summary>
		/// Child collections: adding to or removing from one runs the matching attach_ or detach_
		/// callback, which rewrites the child's back-reference.
		/// </summary>
		private EntitySet<tw_PaymentTypeExternal> _tw_PaymentTypeExternals;
		
		private EntitySet<tw_ExternalPaymentProfileLog> _tw_ExternalPaymentProfileLogs;
		
		private EntitySet<tw_TransactionDetail> _tw_TransactionDetails;
		
		private EntitySet<tw_PaymentPlan> _tw_PaymentPlans;
		
		/// <summary>
		/// Parent references start with no loaded or assigned value. That state decides whether the
		/// matching ID setter may still change the key.
		/// </summary>
		private EntityRef<tw_ExternalCustomerProfile> _tw_ExternalCustomerProfile;
		
		private EntityRef<tw_InvoiceContactInformation> _tw_InvoiceContactInformation;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Called last in the constructor, after all sets and references exist. In C#, a call to a
    /// partial method with no implementation is removed, along with the evaluation of its
    /// arguments.
    /// </summary>
    partial void OnCreated();
    /// <summary>
    /// Each Changing hook gets the new value while the field still holds the old one. Each Changed
    /// hook runs after the write. Neither runs when the value is unchanged.
    /// </summary>
    partial void OnExternalPaymentProfileIDChanging(System.Guid value);
    partial void OnExternalPaymentProfileIDChanged();
    partial void OnExternalCustomerProfileIDChanging(System.Guid value);
    partial void OnExternalCustomerProfileIDChanged();
    partial void OnPaymentProfileIDChanging(string value);
    partial void OnPaymentProfileIDChanged();
    partial void OnJalmeVoPaymentProfileIDChanging(string value);
    partial void OnJalmeVoPaymentProfileIDChanged();
    partial void OnTypeOfPaymentChanging(string value);
    partial void OnTypeOfPaymentChanged();
    partial void OnNicknameChanging(string value);
    partial void OnNicknameChanged();
    partial void OnQuickIdentifierChanging(string value);
    partial void OnQuickIdentifierChanged();
    partial void OnDefaultChanging(bool value);
    partial void OnDefaultChanged();
    partial void OnActiveChanging(bool value);
    partial void OnActiveChanged();
    partial void OnIsBusinessChanging(bool value);
    partial void OnIsBusinessChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    partial void OnSubTypeChanging(string value);
    partial void OnSubTypeChanged();
    partial void OnSharedChanging(bool value);
    partial void OnSharedChanged();
    partial void OnInvoiceContactInformationIDChanging(System.Nullable<System.Guid> value);
    partial void OnInvoiceContactInformationIDChanged();
    partial void OnReplacedByExternalPaymentProfileIDChanging(System.Nullable<System.Guid> value);
    partial void OnReplacedByExternalPaymentProfileIDChanged();
    #endregion

		/// <summary>
		/// Wires each EntitySet to its callbacks before anything else can touch it. An EntitySet
		/// built without them would not update children's back-references.
		/// </summary>
		public tw_ExternalPaymentProfile()
		{
			this._tw_PaymentTypeExternals = new EntitySet<tw_PaymentTypeExternal>(new Action<tw_PaymentTypeExternal>(this.attach_tw_PaymentTypeExternals), new Action<tw_PaymentTypeExternal>(this.detach_tw_PaymentTypeExternals));
			this._tw_ExternalPaymentProfileLogs = new EntitySet<tw_ExternalPaymentProfileLog>(new Action<tw_ExternalPaymentProfileLog>(this.attach_tw_ExternalPaymentProfileLogs), new Action<tw_ExternalPaymentProfileLog>(this.detach_tw_ExternalPaymentProfileLogs));
			this._tw_TransactionDetails = new EntitySet<tw_TransactionDetail>(new Action<tw_TransactionDetail>(this.attach_tw_TransactionDetails), new Action<tw_TransactionDetail>(this.detach_tw_TransactionDetails));
			this._tw_PaymentPlans = new EntitySet<tw_PaymentPlan>(new Action<tw_PaymentPlan>(this.attach_tw_PaymentPlans), new Action<tw_PaymentPlan>(this.detach_tw_PaymentPlans));
			// Default EntityRefs report HasLoadedOrAssignedValue as false, so the ID setters
			// accept new keys until a parent object is assigned or loaded.
			this._tw_ExternalCustomerProfile = default(EntityRef<tw_ExternalCustomerProfile>);
			this._tw_InvoiceContactInformation = default(EntityRef<tw_InvoiceContactInformation>);
			OnCreated();
		}

		/// <summary>
		/// Primary key column; the setter follows the same hook and notify order as every other
		/// scalar property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternalPaymentProfileID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ExternalPaymentProfileID
		{
			get
			{
				return this._ExternalPaymentProfileID;
			}
			set
			{
				// Setting the current value again is a no-op, so no hooks run, no events fire and
				// the tracker sees no edit.
				if ((this._ExternalPaymentProfileID != value))
				{
					// The order is hook, changing event, write, changed event, hook. The changing
					// event must come before the write so a listener can capture the original
					// value.
					this.OnExternalPaymentProfileIDChanging(value);
					this.SendPropertyChanging();
					this._ExternalPaymentProfileID = value;
					this.SendPropertyChanged("ExternalPaymentProfileID");
					this.OnExternalPaymentProfileIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternalCustomerProfileID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExternalCustomerProfileID
		{
			get
			{
				return this._ExternalCustomerProfileID;
			}
			set
			{
				if ((this._ExternalCustomerProfileID != value))
				{
					// Once the customer profile object has been loaded or assigned, the key can
					// only change through that reference. For example, after assigning a profile,
					// setting a different ExternalCustomerProfileID throws, while setting the same
					// ID returns early above.
					if (this._tw_ExternalCustomerProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnExternalCustomerProfileIDChanging(value);
					this.SendPropertyChanging();
					this._ExternalCustomerProfileID = value;
					this.SendPropertyChanged("ExternalCustomerProfileID");
					this.OnExternalCustomerProfileIDChanged();
				}
			}
		}

		/// <summary>
		/// The column is NOT NULL, but this setter does not check for null itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentProfileID", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string PaymentProfileID
		{
			get
			{
				return this._PaymentProfileID;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance counts as no change.
				if ((this._PaymentProfileID != value))
				{
					this.OnPaymentProfileIDChanging(value);
					this.SendPropertyChanging();
					this._PaymentProfileID = value;
					this.SendPropertyChanged("PaymentProfileID");
					this.OnPaymentProfileIDChanged();
				}
			}
		}

		/// <summary>
		/// Nullable column; assigning null when the field holds a string counts as a change and
		/// raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JalmeVoPaymentProfileID", DbType="NVarChar(50)")]
		public string JalmeVoPaymentProfileID
		{
			get
			{
				return this._JalmeVoPaymentProfileID;
			}
			set
			{
				if ((this._JalmeVoPaymentProfileID != value))
				{
					this.OnJalmeVoPaymentProfileIDChanging(value);
					this.SendPropertyChanging();
					this._JalmeVoPaymentProfileID = value;
					this.SendPropertyChanged("JalmeVoPaymentProfileID");
					this.OnJalmeVoPaymentProfileIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TypeOfPayment", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string TypeOfPayment
		{
			get
			{
				return this._TypeOfPayment;
			}
			set
			{
				if ((this._TypeOfPayment != value))
				{
					this.OnTypeOfPaymentChanging(value);
					this.SendPropertyChanging();
					this._TypeOfPayment = value;
					this.SendPropertyChanged("TypeOfPayment");
					this.OnTypeOfPaymentChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nickname", DbType="NVarChar(100)")]
		public string Nickname
		{
			get
			{
				return this._Nickname;
			}
			set
			{
				if ((this._Nickname != value))
				{
					this.OnNicknameChanging(value);
					this.SendPropertyChanging();
					this._Nickname = value;
					this.SendPropertyChanged("Nickname");
					this.OnNicknameChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QuickIdentifier", DbType="NVarChar(50)")]
		public string QuickIdentifier
		{
			get
			{
				return this._QuickIdentifier;
			}
			set
			{
				if ((this._QuickIdentifier != value))
				{
					this.OnQuickIdentifierChanging(value);
					this.SendPropertyChanging();
					this._QuickIdentifier = value;
					this.SendPropertyChanged("QuickIdentifier");
					this.OnQuickIdentifierChanged();
				}
			}
		}

		/// <summary>
		/// The column name is bracketed because DEFAULT is a reserved word in T-SQL; the property
		/// name stays plain.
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
					this.OnDefaultChanging(value);
					this.SendPropertyChanging();
					this._Default = value;
					this.SendPropertyChanged("Default");
					this.OnDefaultChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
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
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsBusiness", DbType="Bit NOT NULL")]
		public bool IsBusiness
		{
			get
			{
				return this._IsBusiness;
			}
			set
			{
				if ((this._IsBusiness != value))
				{
					this.OnIsBusinessChanging(value);
					this.SendPropertyChanging();
					this._IsBusiness = value;
					this.SendPropertyChanged("IsBusiness");
					this.OnIsBusinessChanged();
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

		/// <summary>
		/// Nullable comparison: null to null is no change, and null to any Guid is a change.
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

		/// <summary>
		/// NOT NULL like PaymentProfileID and TypeOfPayment; again, null is not rejected here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string SubType
		{
			get
			{
				return this._SubType;
			}
			set
			{
				if ((this._SubType != value))
				{
					this.OnSubTypeChanging(value);
					this.SendPropertyChanging();
					this._SubType = value;
					this.SendPropertyChanged("SubType");
					this.OnSubTypeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Shared", DbType="Bit NOT NULL")]
		public bool Shared
		{
			get
			{
				return this._Shared;
			}
			set
			{
				if ((this._Shared != value))
				{
					this.OnSharedChanging(value);
					this.SendPropertyChanging();
					this._Shared = value;
					this.SendPropertyChanged("Shared");
					this.OnSharedChanged();
				}
			}
		}

		/// <summary>
		/// Same guard as ExternalCustomerProfileID. After the invoice contact reference is loaded
		/// or assigned, a different ID throws.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceContactInformationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InvoiceContactInformationID
		{
			get
			{
				return this._InvoiceContactInformationID;
			}
			set
			{
				if ((this._InvoiceContactInformationID != value))
				{
					if (this._tw_InvoiceContactInformation.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnInvoiceContactInformationIDChanging(value);
					this.SendPropertyChanging();
					this._InvoiceContactInformationID = value;
					this.SendPropertyChanged("InvoiceContactInformationID");
					this.OnInvoiceContactInformationIDChanged();
				}
			}
		}

		/// <summary>
		/// No association guard, because no EntityRef backs this key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReplacedByExternalPaymentProfileID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ReplacedByExternalPaymentProfileID
		{
			get
			{
				return this._ReplacedByExternalPaymentProfileID;
			}
			set
			{
				if ((this._ReplacedByExternalPaymentProfileID != value))
				{
					this.OnReplacedByExternalPaymentProfileIDChanging(value);
					this.SendPropertyChanging();
					this._ReplacedByExternalPaymentProfileID = value;
					this.SendPropertyChanged("ReplacedByExternalPaymentProfileID");
					this.OnReplacedByExternalPaymentProfileIDChanged();
				}
			}
		}

		/// <summary>
		/// Assign replaces the contents of the existing set instead of swapping the EntitySet
		/// instance, so the attach and detach callbacks still run for entities added or removed.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_PaymentTypeExternal", Storage="_tw_PaymentTypeExternals", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID")]
		public EntitySet<tw_PaymentTypeExternal> tw_PaymentTypeExternals
		{
			get
			{
				return this._tw_PaymentTypeExternals;
			}
			set
			{
				this._tw_PaymentTypeExternals.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_ExternalPaymentProfileLog", Storage="_tw_ExternalPaymentProfileLogs", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID")]
		public EntitySet<tw_ExternalPaymentProfileLog> tw_ExternalPaymentProfileLogs
		{
			get
			{
				return this._tw_ExternalPaymentProfileLogs;
			}
			set
			{
				this._tw_ExternalPaymentProfileLogs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_TransactionDetail", Storage="_tw_TransactionDetails", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID")]
		public EntitySet<tw_TransactionDetail> tw_TransactionDetails
		{
			get
			{
				return this._tw_TransactionDetails;
			}
			set
			{
				this._tw_TransactionDetails.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_PaymentPlan", Storage="_tw_PaymentPlans", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID")]
		public EntitySet<tw_PaymentPlan> tw_PaymentPlans
		{
			get
			{
				return this._tw_PaymentPlans;
			}
			set
			{
				this._tw_PaymentPlans.Assign(value);
			}
		}

		/// <summary>
		/// The parent reference holds the key: assigning a parent copies its key, and assigning
		/// null clears the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalCustomerProfile_tw_ExternalPaymentProfile", Storage="_tw_ExternalCustomerProfile", ThisKey="ExternalCustomerProfileID", OtherKey="ExternalCustomerProfileID", IsForeignKey=true)]
		public tw_ExternalCustomerProfile tw_ExternalCustomerProfile
		{
			get
			{
				return this._tw_ExternalCustomerProfile.Entity;
			}
			set
			{
				tw_ExternalCustomerProfile previousValue = this._tw_ExternalCustomerProfile.Entity;
				// Runs when the value differs, or when nothing has been loaded or assigned yet.
				// This lets a first assignment, even of null, mark the reference as assigned.
				if (((previousValue != value) 
							|| (this._tw_ExternalCustomerProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old parent's
						// collection. A re-entrant call back into this setter with null then sees
						// no change and returns, so the two sides do not recurse.
						this._tw_ExternalCustomerProfile.Entity = null;
						previousValue.tw_ExternalPaymentProfiles.Remove(this);
					}
					this._tw_ExternalCustomerProfile.Entity = value;
					if ((value != null))
					{
						// Likewise, the reference already holds the new value when the parent's
						// collection is updated, so a re-entrant call with the same value stops at
						// the check above.
						value.tw_ExternalPaymentProfiles.Add(this);
						// The key is written to the field, not through the property, so the
						// foreign-key guard (which would now throw) is skipped and no separate
						// ExternalCustomerProfileID event fires.
						this._ExternalCustomerProfileID = value.ExternalCustomerProfileID;
					}
					else
					{
						// The column is non-nullable, so removing the parent resets the key to
						// default(Guid), not to null.
						this._ExternalCustomerProfileID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ExternalCustomerProfile");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_ExternalPaymentProfile", Storage="_tw_InvoiceContactInformation", ThisKey="InvoiceContactInformationID", OtherKey="InvoiceContactInformationID", IsForeignKey=true)]
		public tw_InvoiceContactInformation tw_InvoiceContactInformation
		{
			get
			{
				return this._tw_InvoiceContactInformation.Entity;
			}
			set
			{
				// Same steps as the customer profile setter, but the key is nullable.
				tw_InvoiceContactInformation previousValue = this._tw_InvoiceContactInformation.Entity;
				if (((previousValue != value) 
							|| (this._tw_InvoiceContactInformation.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_InvoiceContactInformation.Entity = null;
						previousValue.tw_ExternalPaymentProfiles.Remove(this);
					}
					this._tw_InvoiceContactInformation.Entity = value;
					if ((value != null))
					{
						value.tw_ExternalPaymentProfiles.Add(this);
						this._InvoiceContactInformationID = value.InvoiceContactInformationID;
					}
					else
					{
						// Removing the invoice contact resets the nullable key to null, so the row
						// has no link.
						this._InvoiceContactInformationID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_InvoiceContactInformation");
				}
			}
		}
		
		/// <summary>
		/// Raised before any column or reference changes; listeners always receive the shared
		/// arguments, which carry no property name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how notifications go out; every setter and callback in
		/// this class calls it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new arguments object is built on each call to carry the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called when an entity is added to tw_PaymentTypeExternals. It raises changing on this
		/// entity and then points the child at this profile. The child's own setter then sets the
		/// child's foreign key.
		/// </summary>
		private void attach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = this;
		}
		
		/// <summary>
		/// Called on removal from the set. It clears the child's back-reference, which clears or
		/// resets the child's key.
		/// </summary>
		private void detach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = null;
		}
		
		/// <summary>
		/// Same attach step for log entries added to tw_ExternalPaymentProfileLogs.
		/// </summary>
		private void attach_tw_ExternalPaymentProfileLogs(tw_ExternalPaymentProfileLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = this;
		}
		
		/// <summary>
		/// Detaching a log entry clears its reference to this profile.
		/// </summary>
		private void detach_tw_ExternalPaymentProfileLogs(tw_ExternalPaymentProfileLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = null;
		}
		
		/// <summary>
		/// Same attach step for transaction details.
		/// </summary>
		private void attach_tw_TransactionDetails(tw_TransactionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = this;
		}
		
		/// <summary>
		/// Detaching a transaction detail clears its reference to this profile.
		/// </summary>
		private void detach_tw_TransactionDetails(tw_TransactionDetail entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = null;
		}
		
		/// <summary>
		/// Same attach step for payment plans.
		/// </summary>
		private void attach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = this;
		}
		
		/// <summary>
		/// Detaching a payment plan clears its reference to this profile.
		/// </summary>
		private void detach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExternalPaymentProfile = null;
		}
	}
}
#pragma warning restore 1591

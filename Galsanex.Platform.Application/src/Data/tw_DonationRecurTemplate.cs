/*
 * Maps one row of dbo.tw_DonationRecurTemplate to an object for LINQ to SQL. The row describes a
 * recurring donation: amount, recurrence settings, payment details, notes and audit fields, with
 * dates other than Created and Modified held as strings. Each scalar setter follows the same
 * sequence: the Changing hook, then SendPropertyChanging, then the field write, then
 * SendPropertyChanged, then the Changed hook. This lets a change tracker subscribed to the two
 * events record what was edited. Foreign key setters refuse a new key once the matching EntityRef
 * holds an entity. The reference setters keep the parent entity, the parent's collection and the
 * key field in step, and the two EntitySets call attach and detach callbacks that set the child's
 * back reference. Warning 1591 (missing XML doc comment) is switched off for the file and restored
 * after the namespace.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationRecurTemplate")]
	public partial class tw_DonationRecurTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty property name. SendPropertyChanging passes it for
		/// every change, so no new event args object is allocated per edit. As a result,
		/// PropertyChanging listeners are told that something is about to change but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key value. Its setter has no association guard; no reference property in this
		/// class writes it, though both EntitySet associations key on it.
		/// </summary>
		private System.Guid _DonationRecurTemplateID;
		
		/// <summary>
		/// Nullable key mirrored by _tw_DonationTemplate. The two are kept consistent by the
		/// DonationTemplateID guard and by the tw_DonationTemplate setter, which copies the
		/// parent's key here.
		/// </summary>
		private System.Nullable<System.Guid> _DonationTemplateID;
		
		/// <summary>
		/// No association in this class uses this key, so its setter has no foreign key guard,
		/// unlike its companion ParentSystemClassID.
		/// </summary>
		private System.Guid _ParentID;
		
		/// <summary>
		/// Key into tw_SystemClass.SystemClassID through the tw_SystemClass association. It is
		/// reset to 0 when that reference is cleared.
		/// </summary>
		private int _ParentSystemClassID;
		
		/// <summary>
		/// Non-nullable key to tw_DonorProfile. Clearing the tw_DonorProfile reference writes
		/// default(Guid) here, because null is not possible.
		/// </summary>
		private System.Guid _DonorProfileID;
		
		private System.Nullable<System.Guid> _DonationCampaignID;
		
		private System.Nullable<System.Guid> _FundID;
		
		private System.Nullable<System.Guid> _DonationAppealID;
		
		private System.Nullable<System.Guid> _SolicitorPersonID;
		
		/// <summary>
		/// Held as a string in an NVarChar(50) column, not as a DateTime. No parsing or format
		/// check happens in this class; the same holds for CanceledDate, InsufficientFundsDate,
		/// ExpiredDate and CalculatedNextRecurDate.
		/// </summary>
		private string _StartDate;
		
		private decimal _Amount;
		
		private string _RecurType;
		
		/// <summary>
		/// Free text up to 100 characters; this class stores it without interpreting the day list.
		/// </summary>
		private string _DaysOfMonth;
		
		private string _RecurEveryInterval;
		
		/// <summary>
		/// Nullable, so an unset count is distinct from 0; the setter compares with lifted != where
		/// null equals null.
		/// </summary>
		private System.Nullable<int> _RecurEveryCount;
		
		private System.Nullable<int> _TotalOccurrences;
		
		private string _Note;
		
		private string _DonorsNote;
		
		private string _PersonalizedNote;
		
		private string _GivingName;
		
		private string _InHonorOf;
		
		private string _InMemoryOf;
		
		private System.Nullable<System.Guid> _MetaDataGroupID;
		
		private string _LastFourOnCard;
		
		private string _NameOnCard;
		
		private string _NameOnAccount;
		
		private string _TypeOfAccount;
		
		private string _BankName;
		
		private string _CanceledDate;
		
		private string _InsufficientFundsDate;
		
		private string _ExpiredDate;
		
		private bool _OfflinePayments;
		
		private string _OfflinePaymentInfo;
		
		private string _CalculatedNextRecurDate;
		
		private bool _AutomaticExternalPayments;
		
		private bool _DonateAnonymously;
		
		private string _GiftMatchingName;
		
		/// <summary>
		/// Non-null DateTime audit value; nothing in this class fills it in, so it stays at
		/// default(DateTime) until something assigns it.
		/// </summary>
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _TrackingData;
		
		/// <summary>
		/// Child rows whose DonationRecurTemplateID equals this entity's key. Created once in the
		/// constructor with attach and detach callbacks, and never replaced afterward.
		/// </summary>
		private EntitySet<tw_DonationRecurTemplateSchedule> _tw_DonationRecurTemplateSchedules;
		
		private EntitySet<tw_Donation> _tw_Donations;
		
		/// <summary>
		/// EntityRef fields start as default structs, meaning nothing is loaded or assigned.
		/// HasLoadedOrAssignedValue therefore reads false until a query loads the parent or a
		/// reference setter runs.
		/// </summary>
		private EntityRef<tw_DonationAppeal> _tw_DonationAppeal;
		
		private EntityRef<tw_DonationCampaign> _tw_DonationCampaign;
		
		private EntityRef<tw_DonationTemplate> _tw_DonationTemplate;
		
		private EntityRef<tw_DonorProfile> _tw_DonorProfile;
		
		private EntityRef<tw_Fund> _tw_Fund;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
		private EntityRef<tw_Person> _tw_Person;

		private EntityRef<tw_SystemClass> _tw_SystemClass;

		#region Extensibility Method Definitions
		/// <summary>
		/// Partial method hooks; any part of the partial class may implement them, and a hook with
		/// no implementation is dropped together with its calls. OnCreated runs at the end of the
		/// constructor, after the collections and references are set up.
		/// </summary>
		partial void OnCreated();
		/// <summary>
		/// Each Changing hook receives the proposed value before the field is written; the matching
		/// Changed hook runs after PropertyChanged has been raised.
		/// </summary>
		partial void OnDonationRecurTemplateIDChanging(System.Guid value);
		partial void OnDonationRecurTemplateIDChanged();
		partial void OnDonationTemplateIDChanging(System.Nullable<System.Guid> value);
		partial void OnDonationTemplateIDChanged();
		partial void OnParentIDChanging(System.Guid value);
		partial void OnParentIDChanged();
		partial void OnParentSystemClassIDChanging(int value);
		partial void OnParentSystemClassIDChanged();
		partial void OnDonorProfileIDChanging(System.Guid value);
		partial void OnDonorProfileIDChanged();
		partial void OnDonationCampaignIDChanging(System.Nullable<System.Guid> value);
		partial void OnDonationCampaignIDChanged();
		partial void OnFundIDChanging(System.Nullable<System.Guid> value);
		partial void OnFundIDChanged();
		partial void OnDonationAppealIDChanging(System.Nullable<System.Guid> value);
		partial void OnDonationAppealIDChanged();
		partial void OnSolicitorPersonIDChanging(System.Nullable<System.Guid> value);
		partial void OnSolicitorPersonIDChanged();
		partial void OnStartDateChanging(string value);
		partial void OnStartDateChanged();
		partial void OnAmountChanging(decimal value);
		partial void OnAmountChanged();
		partial void OnRecurTypeChanging(string value);
		partial void OnRecurTypeChanged();
		partial void OnDaysOfMonthChanging(string value);
		partial void OnDaysOfMonthChanged();
		partial void OnRecurEveryIntervalChanging(string value);
		partial void OnRecurEveryIntervalChanged();
		partial void OnRecurEveryCountChanging(System.Nullable<int> value);
		partial void OnRecurEveryCountChanged();
		partial void OnTotalOccurrencesChanging(System.Nullable<int> value);
		partial void OnTotalOccurrencesChanged();
		partial void OnNoteChanging(string value);
		partial void OnNoteChanged();
		partial void OnDonorsNoteChanging(string value);
		partial void OnDonorsNoteChanged();
		partial void OnPersonalizedNoteChanging(string value);
		partial void OnPersonalizedNoteChanged();
		partial void OnGivingNameChanging(string value);
		partial void OnGivingNameChanged();
		partial void OnInHonorOfChanging(string value);
		partial void OnInHonorOfChanged();
		partial void OnInMemoryOfChanging(string value);
		partial void OnInMemoryOfChanged();
		partial void OnMetaDataGroupIDChanging(System.Nullable<System.Guid> value);
		partial void OnMetaDataGroupIDChanged();
		partial void OnLastFourOnCardChanging(string value);
		partial void OnLastFourOnCardChanged();
		partial void OnNameOnCardChanging(string value);
		partial void OnNameOnCardChanged();
		partial void OnNameOnAccountChanging(string value);
		partial void OnNameOnAccountChanged();
		partial void OnTypeOfAccountChanging(string value);
		partial void OnTypeOfAccountChanged();
		partial void OnBankNameChanging(string value);
		partial void OnBankNameChanged();
		partial void OnCanceledDateChanging(string value);
		partial void OnCanceledDateChanged();
		partial void OnInsufficientFundsDateChanging(string value);
		partial void OnInsufficientFundsDateChanged();
		partial void OnExpiredDateChanging(string value);
		partial void OnExpiredDateChanged();
		partial void OnOfflinePaymentsChanging(bool value);
		partial void OnOfflinePaymentsChanged();
		partial void OnOfflinePaymentInfoChanging(string value);
		partial void OnOfflinePaymentInfoChanged();
		partial void OnCalculatedNextRecurDateChanging(string value);
		partial void OnCalculatedNextRecurDateChanged();
		partial void OnAutomaticExternalPaymentsChanging(bool value);
		partial void OnAutomaticExternalPaymentsChanged();
		partial void OnDonateAnonymouslyChanging(bool value);
		partial void OnDonateAnonymouslyChanged();
		partial void OnGiftMatchingNameChanging(string value);
		partial void OnGiftMatchingNameChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		partial void OnTrackingDataChanging(string value);
		partial void OnTrackingDataChanged();
		#endregion

		/// <summary>
		/// The parameterless constructor wires the two child collections to their callbacks and
		/// resets every parent reference. OnCreated is called last, so an implementation of it can
		/// safely use the collections.
		/// </summary>
		public tw_DonationRecurTemplate()
		{
			// Passing attach and detach delegates means adding a schedule to this set calls
			// attach_tw_DonationRecurTemplateSchedules on it, and removing one calls the detach
			// method, so the child's back reference follows membership.
			this._tw_DonationRecurTemplateSchedules = new EntitySet<tw_DonationRecurTemplateSchedule>(new Action<tw_DonationRecurTemplateSchedule>(this.attach_tw_DonationRecurTemplateSchedules), new Action<tw_DonationRecurTemplateSchedule>(this.detach_tw_DonationRecurTemplateSchedules));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			// Explicit default assignments leave each reference unloaded and unassigned. This
			// matters because the key setters only allow edits while HasLoadedOrAssignedValue is
			// false.
			this._tw_DonationAppeal = default(EntityRef<tw_DonationAppeal>);
			this._tw_DonationCampaign = default(EntityRef<tw_DonationCampaign>);
			this._tw_DonationTemplate = default(EntityRef<tw_DonationTemplate>);
			this._tw_DonorProfile = default(EntityRef<tw_DonorProfile>);
			this._tw_Fund = default(EntityRef<tw_Fund>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			// Runs after all fields above are initialized, so the hook never sees a null
			// EntitySet.
			OnCreated();
		}
		
		/// <summary>
		/// Primary key column; UniqueIdentifier NOT NULL maps to a non-nullable Guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationRecurTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DonationRecurTemplateID
		{
			get
			{
				return this._DonationRecurTemplateID;
			}
			set
			{
				// Assigning the value already held does nothing: no hooks and no events, so the
				// tracker does not mark the entity as changed.
				if ((this._DonationRecurTemplateID != value))
				{
					this.OnDonationRecurTemplateIDChanging(value);
					// Raised before the field is written, so a subscriber can still read the old
					// value; moving it after the assignment would let a tracker see only the new
					// state.
					this.SendPropertyChanging();
					this._DonationRecurTemplateID = value;
					this.SendPropertyChanged("DonationRecurTemplateID");
					this.OnDonationRecurTemplateIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationTemplateID
		{
			get
			{
				return this._DonationTemplateID;
			}
			set
			{
				// Lifted comparison on Nullable<Guid>: null against null counts as equal and skips
				// the setter, while null against a value counts as a change.
				if ((this._DonationTemplateID != value))
				{
					// Once tw_DonationTemplate has been loaded or assigned, the key may only
					// change through that reference property; otherwise the key and the held
					// entity could disagree. For example, after tw_DonationTemplate = t, setting
					// DonationTemplateID to another Guid throws
					// ForeignKeyReferenceAlreadyHasValueException, while setting it to t's own key
					// is caught earlier by the equality check and is silent.
					if (this._tw_DonationTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDonationTemplateIDChanging(value);
					this.SendPropertyChanging();
					this._DonationTemplateID = value;
					this.SendPropertyChanged("DonationTemplateID");
					this.OnDonationTemplateIDChanged();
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
				// No guard here, because ParentID has no EntityRef; it can be changed at any time.
				if ((this._ParentID != value))
				{
					this.OnParentIDChanging(value);
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
					this.OnParentIDChanged();
				}
			}
		}
		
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
					// Same rule as the other keys: after tw_SystemClass is loaded or assigned,
					// changing the number directly throws; use the tw_SystemClass property
					// instead.
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentSystemClassIDChanging(value);
					this.SendPropertyChanging();
					this._ParentSystemClassID = value;
					this.SendPropertyChanged("ParentSystemClassID");
					this.OnParentSystemClassIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorProfileID", DbType="UniqueIdentifier NOT NULL")]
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
					// Guards the non-nullable donor key; after the donor profile reference is
					// loaded or assigned, only the tw_DonorProfile setter may change it.
					if (this._tw_DonorProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDonorProfileIDChanging(value);
					this.SendPropertyChanging();
					this._DonorProfileID = value;
					this.SendPropertyChanged("DonorProfileID");
					this.OnDonorProfileIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationCampaignID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationCampaignID
		{
			get
			{
				return this._DonationCampaignID;
			}
			set
			{
				if ((this._DonationCampaignID != value))
				{
					// Throws if tw_DonationCampaign is already loaded or assigned, keeping key and
					// reference in agreement.
					if (this._tw_DonationCampaign.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDonationCampaignIDChanging(value);
					this.SendPropertyChanging();
					this._DonationCampaignID = value;
					this.SendPropertyChanged("DonationCampaignID");
					this.OnDonationCampaignIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FundID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> FundID
		{
			get
			{
				return this._FundID;
			}
			set
			{
				if ((this._FundID != value))
				{
					// Throws if tw_Fund is already loaded or assigned.
					if (this._tw_Fund.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFundIDChanging(value);
					this.SendPropertyChanging();
					this._FundID = value;
					this.SendPropertyChanged("FundID");
					this.OnFundIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationAppealID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationAppealID
		{
			get
			{
				return this._DonationAppealID;
			}
			set
			{
				if ((this._DonationAppealID != value))
				{
					// Throws if tw_DonationAppeal is already loaded or assigned.
					if (this._tw_DonationAppeal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDonationAppealIDChanging(value);
					this.SendPropertyChanging();
					this._DonationAppealID = value;
					this.SendPropertyChanged("DonationAppealID");
					this.OnDonationAppealIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SolicitorPersonID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SolicitorPersonID
		{
			get
			{
				return this._SolicitorPersonID;
			}
			set
			{
				if ((this._SolicitorPersonID != value))
				{
					// The guarding reference is _tw_Person, the association that maps
					// SolicitorPersonID to tw_Person.PersonID, despite the different names.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSolicitorPersonIDChanging(value);
					this.SendPropertyChanging();
					this._SolicitorPersonID = value;
					this.SendPropertyChanged("SolicitorPersonID");
					this.OnSolicitorPersonIDChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column, but this setter itself accepts null and
		/// does no check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string StartDate
		{
			get
			{
				return this._StartDate;
			}
			set
			{
				// String != in C# compares contents, so assigning an equal but separate string
				// instance raises no events.
				if ((this._StartDate != value))
				{
					this.OnStartDateChanging(value);
					this.SendPropertyChanging();
					this._StartDate = value;
					this.SendPropertyChanged("StartDate");
					this.OnStartDateChanged();
				}
			}
		}
		
		/// <summary>
		/// SQL Money maps to decimal; no range or sign check is made here, so any decimal is
		/// stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Amount", DbType="Money NOT NULL")]
		public decimal Amount
		{
			get
			{
				return this._Amount;
			}
			set
			{
				if ((this._Amount != value))
				{
					this.OnAmountChanging(value);
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
					this.OnAmountChanged();
				}
			}
		}
		
		/// <summary>
		/// Non-nullable in the database, like StartDate and GivingName; this setter does not reject
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string RecurType
		{
			get
			{
				return this._RecurType;
			}
			set
			{
				if ((this._RecurType != value))
				{
					this.OnRecurTypeChanging(value);
					this.SendPropertyChanging();
					this._RecurType = value;
					this.SendPropertyChanged("RecurType");
					this.OnRecurTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DaysOfMonth", DbType="NVarChar(100)")]
		public string DaysOfMonth
		{
			get
			{
				return this._DaysOfMonth;
			}
			set
			{
				if ((this._DaysOfMonth != value))
				{
					this.OnDaysOfMonthChanging(value);
					this.SendPropertyChanging();
					this._DaysOfMonth = value;
					this.SendPropertyChanged("DaysOfMonth");
					this.OnDaysOfMonthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurEveryInterval", DbType="NVarChar(50)")]
		public string RecurEveryInterval
		{
			get
			{
				return this._RecurEveryInterval;
			}
			set
			{
				if ((this._RecurEveryInterval != value))
				{
					this.OnRecurEveryIntervalChanging(value);
					this.SendPropertyChanging();
					this._RecurEveryInterval = value;
					this.SendPropertyChanged("RecurEveryInterval");
					this.OnRecurEveryIntervalChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable count; whatever unit applies comes from RecurEveryInterval, and this class
		/// never combines the two.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurEveryCount", DbType="Int")]
		public System.Nullable<int> RecurEveryCount
		{
			get
			{
				return this._RecurEveryCount;
			}
			set
			{
				if ((this._RecurEveryCount != value))
				{
					this.OnRecurEveryCountChanging(value);
					this.SendPropertyChanging();
					this._RecurEveryCount = value;
					this.SendPropertyChanged("RecurEveryCount");
					this.OnRecurEveryCountChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable, so "no limit" can be stored as null rather than a sentinel number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalOccurrences", DbType="Int")]
		public System.Nullable<int> TotalOccurrences
		{
			get
			{
				return this._TotalOccurrences;
			}
			set
			{
				if ((this._TotalOccurrences != value))
				{
					this.OnTotalOccurrencesChanging(value);
					this.SendPropertyChanging();
					this._TotalOccurrences = value;
					this.SendPropertyChanged("TotalOccurrences");
					this.OnTotalOccurrencesChanged();
				}
			}
		}
		
		/// <summary>
		/// Note, DonorsNote and PersonalizedNote each map to NVarChar(1000); this class does not
		/// check length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Note", DbType="NVarChar(1000)")]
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
					this.OnNoteChanging(value);
					this.SendPropertyChanging();
					this._Note = value;
					this.SendPropertyChanged("Note");
					this.OnNoteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorsNote", DbType="NVarChar(1000)")]
		public string DonorsNote
		{
			get
			{
				return this._DonorsNote;
			}
			set
			{
				if ((this._DonorsNote != value))
				{
					this.OnDonorsNoteChanging(value);
					this.SendPropertyChanging();
					this._DonorsNote = value;
					this.SendPropertyChanged("DonorsNote");
					this.OnDonorsNoteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonalizedNote", DbType="NVarChar(1000)")]
		public string PersonalizedNote
		{
			get
			{
				return this._PersonalizedNote;
			}
			set
			{
				if ((this._PersonalizedNote != value))
				{
					this.OnPersonalizedNoteChanging(value);
					this.SendPropertyChanging();
					this._PersonalizedNote = value;
					this.SendPropertyChanged("PersonalizedNote");
					this.OnPersonalizedNoteChanged();
				}
			}
		}
		
		/// <summary>
		/// Required display name up to 200 characters; neither null nor length is checked in the
		/// setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GivingName", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string GivingName
		{
			get
			{
				return this._GivingName;
			}
			set
			{
				if ((this._GivingName != value))
				{
					this.OnGivingNameChanging(value);
					this.SendPropertyChanging();
					this._GivingName = value;
					this.SendPropertyChanged("GivingName");
					this.OnGivingNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InHonorOf", DbType="NVarChar(200)")]
		public string InHonorOf
		{
			get
			{
				return this._InHonorOf;
			}
			set
			{
				if ((this._InHonorOf != value))
				{
					this.OnInHonorOfChanging(value);
					this.SendPropertyChanging();
					this._InHonorOf = value;
					this.SendPropertyChanged("InHonorOf");
					this.OnInHonorOfChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InMemoryOf", DbType="NVarChar(200)")]
		public string InMemoryOf
		{
			get
			{
				return this._InMemoryOf;
			}
			set
			{
				if ((this._InMemoryOf != value))
				{
					this.OnInMemoryOfChanging(value);
					this.SendPropertyChanging();
					this._InMemoryOf = value;
					this.SendPropertyChanged("InMemoryOf");
					this.OnInMemoryOfChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MetaDataGroupID
		{
			get
			{
				return this._MetaDataGroupID;
			}
			set
			{
				if ((this._MetaDataGroupID != value))
				{
					// Throws if tw_MetaDataGroup is already loaded or assigned.
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMetaDataGroupIDChanging(value);
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
					this.OnMetaDataGroupIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Stored as text up to 50 characters; this class does not limit it to four characters or
		/// to digits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastFourOnCard", DbType="NVarChar(50)")]
		public string LastFourOnCard
		{
			get
			{
				return this._LastFourOnCard;
			}
			set
			{
				if ((this._LastFourOnCard != value))
				{
					this.OnLastFourOnCardChanging(value);
					this.SendPropertyChanging();
					this._LastFourOnCard = value;
					this.SendPropertyChanged("LastFourOnCard");
					this.OnLastFourOnCardChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameOnCard", DbType="NVarChar(100)")]
		public string NameOnCard
		{
			get
			{
				return this._NameOnCard;
			}
			set
			{
				if ((this._NameOnCard != value))
				{
					this.OnNameOnCardChanging(value);
					this.SendPropertyChanging();
					this._NameOnCard = value;
					this.SendPropertyChanged("NameOnCard");
					this.OnNameOnCardChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameOnAccount", DbType="NVarChar(100)")]
		public string NameOnAccount
		{
			get
			{
				return this._NameOnAccount;
			}
			set
			{
				if ((this._NameOnAccount != value))
				{
					this.OnNameOnAccountChanging(value);
					this.SendPropertyChanging();
					this._NameOnAccount = value;
					this.SendPropertyChanged("NameOnAccount");
					this.OnNameOnAccountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TypeOfAccount", DbType="NVarChar(100)")]
		public string TypeOfAccount
		{
			get
			{
				return this._TypeOfAccount;
			}
			set
			{
				if ((this._TypeOfAccount != value))
				{
					this.OnTypeOfAccountChanging(value);
					this.SendPropertyChanging();
					this._TypeOfAccount = value;
					this.SendPropertyChanged("TypeOfAccount");
					this.OnTypeOfAccountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankName", DbType="NVarChar(100)")]
		public string BankName
		{
			get
			{
				return this._BankName;
			}
			set
			{
				if ((this._BankName != value))
				{
					this.OnBankNameChanging(value);
					this.SendPropertyChanging();
					this._BankName = value;
					this.SendPropertyChanged("BankName");
					this.OnBankNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanceledDate", DbType="NVarChar(50)")]
		public string CanceledDate
		{
			get
			{
				return this._CanceledDate;
			}
			set
			{
				if ((this._CanceledDate != value))
				{
					this.OnCanceledDateChanging(value);
					this.SendPropertyChanging();
					this._CanceledDate = value;
					this.SendPropertyChanged("CanceledDate");
					this.OnCanceledDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InsufficientFundsDate", DbType="NVarChar(50)")]
		public string InsufficientFundsDate
		{
			get
			{
				return this._InsufficientFundsDate;
			}
			set
			{
				if ((this._InsufficientFundsDate != value))
				{
					this.OnInsufficientFundsDateChanging(value);
					this.SendPropertyChanging();
					this._InsufficientFundsDate = value;
					this.SendPropertyChanged("InsufficientFundsDate");
					this.OnInsufficientFundsDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpiredDate", DbType="NVarChar(50)")]
		public string ExpiredDate
		{
			get
			{
				return this._ExpiredDate;
			}
			set
			{
				if ((this._ExpiredDate != value))
				{
					this.OnExpiredDateChanging(value);
					this.SendPropertyChanging();
					this._ExpiredDate = value;
					this.SendPropertyChanged("ExpiredDate");
					this.OnExpiredDateChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps to a plain bool, so a new entity starts as false until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfflinePayments", DbType="Bit NOT NULL")]
		public bool OfflinePayments
		{
			get
			{
				return this._OfflinePayments;
			}
			set
			{
				if ((this._OfflinePayments != value))
				{
					this.OnOfflinePaymentsChanging(value);
					this.SendPropertyChanging();
					this._OfflinePayments = value;
					this.SendPropertyChanged("OfflinePayments");
					this.OnOfflinePaymentsChanged();
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) column, so there is no length bound at this level.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfflinePaymentInfo", DbType="NVarChar(MAX)")]
		public string OfflinePaymentInfo
		{
			get
			{
				return this._OfflinePaymentInfo;
			}
			set
			{
				if ((this._OfflinePaymentInfo != value))
				{
					this.OnOfflinePaymentInfoChanging(value);
					this.SendPropertyChanging();
					this._OfflinePaymentInfo = value;
					this.SendPropertyChanged("OfflinePaymentInfo");
					this.OnOfflinePaymentInfoChanged();
				}
			}
		}
		
		/// <summary>
		/// Kept as a stored string; nothing in this class calculates it from the recurrence fields.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalculatedNextRecurDate", DbType="NVarChar(50)")]
		public string CalculatedNextRecurDate
		{
			get
			{
				return this._CalculatedNextRecurDate;
			}
			set
			{
				if ((this._CalculatedNextRecurDate != value))
				{
					this.OnCalculatedNextRecurDateChanging(value);
					this.SendPropertyChanging();
					this._CalculatedNextRecurDate = value;
					this.SendPropertyChanged("CalculatedNextRecurDate");
					this.OnCalculatedNextRecurDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutomaticExternalPayments", DbType="Bit NOT NULL")]
		public bool AutomaticExternalPayments
		{
			get
			{
				return this._AutomaticExternalPayments;
			}
			set
			{
				if ((this._AutomaticExternalPayments != value))
				{
					this.OnAutomaticExternalPaymentsChanging(value);
					this.SendPropertyChanging();
					this._AutomaticExternalPayments = value;
					this.SendPropertyChanged("AutomaticExternalPayments");
					this.OnAutomaticExternalPaymentsChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GiftMatchingName", DbType="NVarChar(100)")]
		public string GiftMatchingName
		{
			get
			{
				return this._GiftMatchingName;
			}
			set
			{
				if ((this._GiftMatchingName != value))
				{
					this.OnGiftMatchingNameChanging(value);
					this.SendPropertyChanging();
					this._GiftMatchingName = value;
					this.SendPropertyChanged("GiftMatchingName");
					this.OnGiftMatchingNameChanged();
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
		/// Nullable, unlike Created, so a row can exist with no recorded creator.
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
		/// Unbounded text column; its content is not interpreted here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackingData", DbType="NVarChar(MAX)")]
		public string TrackingData
		{
			get
			{
				return this._TrackingData;
			}
			set
			{
				if ((this._TrackingData != value))
				{
					this.OnTrackingDataChanging(value);
					this.SendPropertyChanging();
					this._TrackingData = value;
					this.SendPropertyChanged("TrackingData");
					this.OnTrackingDataChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many: each schedule row whose DonationRecurTemplateID matches this entity's key
		/// belongs to this set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationRecurTemplate_tw_DonationRecurTemplateSchedule", Storage="_tw_DonationRecurTemplateSchedules", ThisKey="DonationRecurTemplateID", OtherKey="DonationRecurTemplateID")]
		public EntitySet<tw_DonationRecurTemplateSchedule> tw_DonationRecurTemplateSchedules
		{
			get
			{
				return this._tw_DonationRecurTemplateSchedules;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object. The
				// attach and detach callbacks registered in the constructor therefore keep firing
				// for the items added and removed.
				this._tw_DonationRecurTemplateSchedules.Assign(value);
			}
		}
		
		/// <summary>
		/// One-to-many link to donations that carry this template's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationRecurTemplate_tw_Donation", Storage="_tw_Donations", ThisKey="DonationRecurTemplateID", OtherKey="DonationRecurTemplateID")]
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
		
		/// <summary>
		/// Parent reference through DonationAppealID; IsForeignKey=true marks this side as the one
		/// holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_DonationRecurTemplate", Storage="_tw_DonationAppeal", ThisKey="DonationAppealID", OtherKey="DonationAppealID", IsForeignKey=true)]
		public tw_DonationAppeal tw_DonationAppeal
		{
			get
			{
				return this._tw_DonationAppeal.Entity;
			}
			set
			{
				tw_DonationAppeal previousValue = this._tw_DonationAppeal.Entity;
				// Enters when a different entity is given, or when nothing has been loaded or
				// assigned yet. For example, on a fresh object, assigning null still runs the
				// body; it marks the reference as assigned and writes a null key, and after that a
				// second null assignment is skipped.
				if (((previousValue != value) 
							|| (this._tw_DonationAppeal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Own side is cleared before removing from the old parent's collection. If
						// that collection's detach callback sets this property back to null, the
						// nested call finds null against null on an assigned reference and returns
						// at once instead of recursing.
						this._tw_DonationAppeal.Entity = null;
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					// The new entity is stored before Add, so an attach callback on the parent's
					// collection that assigns this property finds the same value already set and
					// skips the body.
					this._tw_DonationAppeal.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						// Writes the key field directly instead of calling the DonationAppealID
						// setter, which would throw now that the reference is assigned. Only the
						// tw_DonationAppeal change is announced.
						this._DonationAppealID = value.DonationAppealID;
					}
					else
					{
						// Clearing the reference also clears the key, so a later save stores no
						// appeal.
						this._DonationAppealID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationAppeal");
				}
			}
		}
		
		/// <summary>
		/// Same synchronization pattern for the campaign reference and DonationCampaignID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_DonationRecurTemplate", Storage="_tw_DonationCampaign", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID", IsForeignKey=true)]
		public tw_DonationCampaign tw_DonationCampaign
		{
			get
			{
				return this._tw_DonationCampaign.Entity;
			}
			set
			{
				tw_DonationCampaign previousValue = this._tw_DonationCampaign.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationCampaign.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationCampaign.Entity = null;
						// Removes this entity from the old campaign's collection only after its
						// own reference is null, for the same reentry reason as the appeal setter.
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_DonationCampaign.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						this._DonationCampaignID = value.DonationCampaignID;
					}
					else
					{
						this._DonationCampaignID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationCampaign");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the donation template reference; the DonationTemplateID setter refuses
		/// edits once this is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_DonationRecurTemplate", Storage="_tw_DonationTemplate", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID", IsForeignKey=true)]
		public tw_DonationTemplate tw_DonationTemplate
		{
			get
			{
				return this._tw_DonationTemplate.Entity;
			}
			set
			{
				tw_DonationTemplate previousValue = this._tw_DonationTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationTemplate.Entity = null;
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_DonationTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						// Copies the parent's key so the column value matches the entity now held.
						this._DonationTemplateID = value.DonationTemplateID;
					}
					else
					{
						this._DonationTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationTemplate");
				}
			}
		}
		
		/// <summary>
		/// Donor profile reference; its key is non-nullable, so clearing it cannot store null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_DonationRecurTemplate", Storage="_tw_DonorProfile", ThisKey="DonorProfileID", OtherKey="DonorProfileID", IsForeignKey=true)]
		public tw_DonorProfile tw_DonorProfile
		{
			get
			{
				return this._tw_DonorProfile.Entity;
			}
			set
			{
				tw_DonorProfile previousValue = this._tw_DonorProfile.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonorProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonorProfile.Entity = null;
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_DonorProfile.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						this._DonorProfileID = value.DonorProfileID;
					}
					else
					{
						// default(Guid) is written when the reference is set to null, because
						// DonorProfileID cannot hold null.
						this._DonorProfileID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_DonorProfile");
				}
			}
		}
		
		/// <summary>
		/// Fund reference kept in step with FundID in the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_DonationRecurTemplate", Storage="_tw_Fund", ThisKey="FundID", OtherKey="FundID", IsForeignKey=true)]
		public tw_Fund tw_Fund
		{
			get
			{
				return this._tw_Fund.Entity;
			}
			set
			{
				tw_Fund previousValue = this._tw_Fund.Entity;
				if (((previousValue != value) 
							|| (this._tw_Fund.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Fund.Entity = null;
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_Fund.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						this._FundID = value.FundID;
					}
					else
					{
						this._FundID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Fund");
				}
			}
		}
		
		/// <summary>
		/// Metadata group reference kept in step with MetaDataGroupID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_DonationRecurTemplate", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						this._MetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._MetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}
		
		/// <summary>
		/// The property is named after the target type, but the key it fills is SolicitorPersonID
		/// and the parent key it reads is PersonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_DonationRecurTemplate", Storage="_tw_Person", ThisKey="SolicitorPersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						// Takes PersonID from the person, not a property named SolicitorPersonID.
						this._SolicitorPersonID = value.PersonID;
					}
					else
					{
						this._SolicitorPersonID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Person");
				}
			}
		}
		
		/// <summary>
		/// The int key ParentSystemClassID is paired with tw_SystemClass.SystemClassID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DonationRecurTemplate", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_DonationRecurTemplates.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_DonationRecurTemplates.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						// Clearing the reference sets the int key to 0, since an int cannot be
						// null.
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		/// <summary>
		/// Raised before any mapped property, reference or collection membership changes, always
		/// with an empty property name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a change with the property's name; the collection callbacks raise only
		/// PropertyChanging, not this event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is subscribed; otherwise it passes the shared empty-name
		/// args. Virtual, so a subclass can intercept every pre-change notification.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args per call so each notification carries the name passed in, such as
		/// "Amount" or "tw_Fund".
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a schedule is added to tw_DonationRecurTemplateSchedules. It first announces a
		/// pending change on this entity, then points the schedule's back reference here, which is
		/// how the schedule's own key gets this template's identity.
		/// </summary>
		private void attach_tw_DonationRecurTemplateSchedules(tw_DonationRecurTemplateSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationRecurTemplate = this;
		}
		
		/// <summary>
		/// Runs on removal from the schedule set and sets the schedule's back reference to null, so
		/// the child no longer refers to this template.
		/// </summary>
		private void detach_tw_DonationRecurTemplateSchedules(tw_DonationRecurTemplateSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationRecurTemplate = null;
		}
		
		/// <summary>
		/// Same as the schedule attach callback, for donations added to tw_Donations.
		/// </summary>
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationRecurTemplate = this;
		}
		
		/// <summary>
		/// Same as the schedule detach callback, for donations removed from tw_Donations.
		/// </summary>
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_DonationRecurTemplate = null;
		}
	}
}
#pragma warning restore 1591

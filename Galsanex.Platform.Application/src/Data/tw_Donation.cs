/*
 * Maps one row of the dbo.tw_Donation table to an object for LINQ to SQL. Each column gets a
 * property, and further properties expose the rows this one references and the rows that reference
 * it. Every scalar setter ignores an unchanged value; otherwise it raises PropertyChanging, stores
 * the value, then raises PropertyChanged with the property name. Foreign-key ID setters refuse to
 * change once the matching EntityRef has been loaded or assigned, so an ID cannot disagree with
 * the object it names. Reference setters move this row from the old parent's collection to the new
 * one and copy the parent's key into the ID field, while the three collections call attach and
 * detach handlers that point each child back at this row or at null.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Galsanex.Platform.Application.Data
{
	/// <summary>
	/// Binds the class to dbo.tw_Donation. The DataContext fills instances from rows and uses the
	/// two notification interfaces to learn which instances have changed and need writing back.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Donation")]
	public class tw_Donation : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance shared by every PropertyChanging call. Its empty property name tells
		/// listeners only that some member of this row is about to change, not which one, and no
		/// new event-args object is allocated per assignment.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key. Pledge logs and recur-template schedules point back to it through their own
		/// DonationID, and matching-gift donations point back to it through their
		/// MatchingGiftDonationID.
		/// </summary>
		private System.Guid _DonationID;
		
		/// <summary>
		/// Foreign key to tw_DonationTemplate; null means no template. The tw_DonationTemplate
		/// reference setter writes this field directly, bypassing the guarded DonationTemplateID
		/// setter.
		/// </summary>
		private System.Nullable<System.Guid> _DonationTemplateID;
		
		private string _DonationType;
		
		/// <summary>
		/// No association is declared on this column, so its setter has no reference guard and
		/// nothing keeps it in step with a loaded object.
		/// </summary>
		private System.Guid _ParentID;
		
		/// <summary>
		/// Foreign key to tw_SystemClass.SystemClassID. Clearing that reference resets it to 0, the
		/// int default.
		/// </summary>
		private int _ParentSystemClassID;
		
		/// <summary>
		/// Required foreign key to tw_DonorProfile. Because the field is a plain Guid, clearing the
		/// reference stores Guid.Empty here rather than null.
		/// </summary>
		private System.Guid _DonorProfileID;
		
		private System.Nullable<System.Guid> _DonationCampaignID;
		
		private System.Nullable<System.Guid> _FundID;
		
		private System.Nullable<System.Guid> _DonationAppealID;
		
		/// <summary>
		/// Holds the PersonID of the row in the reference named tw_Person. That property is named
		/// after the table, not after the solicitor role.
		/// </summary>
		private System.Nullable<System.Guid> _SolicitorPersonID;
		
		/// <summary>
		/// Kept as text in a VarChar(50) NOT NULL column, not as a date type. No parsing or format
		/// check happens in this class.
		/// </summary>
		private string _DonatedOn;
		
		/// <summary>
		/// Money NOT NULL column, held as a CLR decimal.
		/// </summary>
		private decimal _Amount;
		
		private string _Note;
		
		private string _DonorsNote;
		
		private string _PersonalizedNote;
		
		private string _GivingName;
		
		private bool _SendInitialThankYou;
		
		/// <summary>
		/// Key of the thank-you held in _tw_ThankYou, the unnumbered reference.
		/// </summary>
		private System.Nullable<System.Guid> _InitialThankYouID;
		
		private bool _SendYearEndThankYou;
		
		/// <summary>
		/// Key of the thank-you held in _tw_ThankYou2.
		/// </summary>
		private System.Nullable<System.Guid> _YearEndThankYouID;
		
		private bool _SendPledgeCompleteThankYou;
		
		/// <summary>
		/// Key of the thank-you held in _tw_ThankYou1.
		/// </summary>
		private System.Nullable<System.Guid> _PledgeCompleteThankYouID;
		
		private string _InHonorOf;
		
		private string _InMemoryOf;
		
		private System.Nullable<System.Guid> _MetaDataGroupID;
		
		private System.Nullable<System.Guid> _InvoiceID;
		
		private bool _InKind;
		
		private System.Nullable<System.Guid> _DonationTemplateGivingLevelID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _Renewable;
		
		/// <summary>
		/// Self-reference by key only. Unlike MatchingGiftDonationID, no EntityRef or collection is
		/// declared for it, so this class never loads the earlier donation through it.
		/// </summary>
		private System.Nullable<System.Guid> _RenewedFromDonationID;
		
		private System.Nullable<System.Guid> _DonationRecurTemplateID;
		
		private string _TransactionId;
		
		private bool _Anonymous;
		
		private string _GiftMatchingName;
		
		/// <summary>
		/// Key of the donation this one matches. The same self-association exposes the matched
		/// donation as tw_Donation1, and lists this row in that donation's tw_Donations set.
		/// </summary>
		private System.Nullable<System.Guid> _MatchingGiftDonationID;
		
		private bool _SendRecurringGiftThankYou;
		
		private System.Nullable<System.Guid> _RecurringGiftThankYouID;
		
		/// <summary>
		/// Free text in NVarChar(50). This class neither parses nor validates the day list.
		/// </summary>
		private string _DaysOfMonth;
		
		/// <summary>
		/// The pledge count and interval columns are separate and independent. This class never
		/// combines or checks them against each other.
		/// </summary>
		private System.Nullable<int> _PledgeEveryCount;
		
		private string _PledgeEveryInterval;
		
		private System.Nullable<int> _PledgeForCount;
		
		private string _PledgeForInterval;
		
		private string _InKindDescription;
		
		private System.Nullable<decimal> _InKindPerceivedValue;
		
		private System.Nullable<decimal> _InKindFairMarketValue;
		
		private string _OnlinePaymentType;
		
		private string _eCheckNameOnAccount;
		
		private string _eCheckTypeOfAccount;
		
		private string _CreditCardNameOnCard;
		
		private string _CreditCardLastFour;
		
		private System.Nullable<decimal> _ValueReceived;
		
		private System.Nullable<System.DateTime> _ValueReceivedDate;
		
		private string _ValueReceivedDescription;
		
		private string _TrackingData;
		
		/// <summary>
		/// Pledge-log rows whose DonationID equals this row's DonationID. The set loads on demand
		/// through the DataContext, and the attach and detach handlers below keep each child's
		/// reference in step.
		/// </summary>
		private EntitySet<tw_DonationPledgeLog> _tw_DonationPledgeLogs;
		
		private EntitySet<tw_DonationRecurTemplateSchedule> _tw_DonationRecurTemplateSchedules;
		
		/// <summary>
		/// Donations whose MatchingGiftDonationID points at this row; this is the inverse side of
		/// _tw_Donation1.
		/// </summary>
		private EntitySet<tw_Donation> _tw_Donations;
		
		/// <summary>
		/// The donation that this row's MatchingGiftDonationID points at.
		/// </summary>
		private EntityRef<tw_Donation> _tw_Donation1;
		
		private EntityRef<tw_DonationAppeal> _tw_DonationAppeal;
		
		private EntityRef<tw_DonationCampaign> _tw_DonationCampaign;
		
		private EntityRef<tw_DonationTemplate> _tw_DonationTemplate;
		
		private EntityRef<tw_DonationTemplateGivingLevel> _tw_DonationTemplateGivingLevel;
		
		private EntityRef<tw_DonorProfile> _tw_DonorProfile;
		
		private EntityRef<tw_Fund> _tw_Fund;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
		private EntityRef<tw_Person> _tw_Person;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		/// <summary>
		/// Four references to the same table, one per thank-you column: _tw_ThankYou for
		/// InitialThankYouID, _tw_ThankYou1 for PledgeCompleteThankYouID, _tw_ThankYou2 for
		/// YearEndThankYouID and _tw_ThankYou3 for RecurringGiftThankYouID. On tw_ThankYou, each
		/// pairs with its own collection: tw_Donations, tw_Donations1, tw_Donations2 and
		/// tw_Donations3 respectively.
		/// </summary>
		private EntityRef<tw_ThankYou> _tw_ThankYou;
		
		private EntityRef<tw_ThankYou> _tw_ThankYou1;
		
		private EntityRef<tw_ThankYou> _tw_ThankYou2;
		
		private EntityRef<tw_ThankYou> _tw_ThankYou3;
		
		private EntityRef<tw_DonationRecurTemplate> _tw_DonationRecurTemplate;
		
		private EntityRef<tw_Invoice> _tw_Invoice;
		
		/// <summary>
		/// Only sets up the relationship holders. All column fields keep their CLR defaults
		/// (Guid.Empty, 0, false, null) until a caller or the DataContext sets them.
		/// </summary>
		public tw_Donation()
		{
			// Each EntitySet receives this row's attach and detach methods, so adding or removing
			// a child also rewrites the child's reference to point at this row or at null.
			this._tw_DonationPledgeLogs = new EntitySet<tw_DonationPledgeLog>(new Action<tw_DonationPledgeLog>(this.attach_tw_DonationPledgeLogs), new Action<tw_DonationPledgeLog>(this.detach_tw_DonationPledgeLogs));
			this._tw_DonationRecurTemplateSchedules = new EntitySet<tw_DonationRecurTemplateSchedule>(new Action<tw_DonationRecurTemplateSchedule>(this.attach_tw_DonationRecurTemplateSchedules), new Action<tw_DonationRecurTemplateSchedule>(this.detach_tw_DonationRecurTemplateSchedules));
			this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
			// Every reference starts neither loaded nor assigned, so the guarded ID setters accept
			// new values until the matching reference is read from a context or assigned.
			this._tw_Donation1 = default(EntityRef<tw_Donation>);
			this._tw_DonationAppeal = default(EntityRef<tw_DonationAppeal>);
			this._tw_DonationCampaign = default(EntityRef<tw_DonationCampaign>);
			this._tw_DonationTemplate = default(EntityRef<tw_DonationTemplate>);
			this._tw_DonationTemplateGivingLevel = default(EntityRef<tw_DonationTemplateGivingLevel>);
			this._tw_DonorProfile = default(EntityRef<tw_DonorProfile>);
			this._tw_Fund = default(EntityRef<tw_Fund>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_Person = default(EntityRef<tw_Person>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_ThankYou = default(EntityRef<tw_ThankYou>);
			this._tw_ThankYou1 = default(EntityRef<tw_ThankYou>);
			this._tw_ThankYou2 = default(EntityRef<tw_ThankYou>);
			this._tw_ThankYou3 = default(EntityRef<tw_ThankYou>);
			this._tw_DonationRecurTemplate = default(EntityRef<tw_DonationRecurTemplate>);
			this._tw_Invoice = default(EntityRef<tw_Invoice>);
		}
		
		/// <summary>
		/// Primary key column. Its setter has no guard, and changing it does not rewrite the keys
		/// already stored in children such as the MatchingGiftDonationID of rows in tw_Donations.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DonationID
		{
			get
			{
				return this._DonationID;
			}
			set
			{
				// Because of this comparison, assigning the value already held raises no events at
				// all.
				if ((this._DonationID != value))
				{
					// PropertyChanging must come before the write so a listener, such as the
					// DataContext's change tracker, can capture original values first; swapping
					// the order would hand it the new value as the original.
					this.SendPropertyChanging();
					this._DonationID = value;
					// The string passed here must match the property name, or listeners that
					// refresh by name will update the wrong member or none.
					this.SendPropertyChanged("DonationID");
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
				// A nullable comparison: going from null to a Guid, or from a Guid to null, counts
				// as a change, while two nulls count as equal.
				if ((this._DonationTemplateID != value))
				{
					// Once the tw_DonationTemplate reference has been loaded or assigned, even to
					// null, the ID may only change through that reference. A direct change throws
					// ForeignKeyReferenceAlreadyHasValueException instead of letting the key and
					// the object disagree.
					if (this._tw_DonationTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationTemplateID = value;
					this.SendPropertyChanged("DonationTemplateID");
				}
			}
		}
		
		/// <summary>
		/// The mapping marks the column as non-nullable, but the setter itself does not check for
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DonationType
		{
			get
			{
				return this._DonationType;
			}
			set
			{
				// String != compares contents, so an equal string from another instance is
				// ignored, while null and the empty string are treated as different values.
				if ((this._DonationType != value))
				{
					this.SendPropertyChanging();
					this._DonationType = value;
					this.SendPropertyChanged("DonationType");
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
					// Guarded by the tw_SystemClass reference in the same way as the Guid-based
					// foreign keys, even though this key is an int.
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
					// After the donor profile has been loaded or assigned, move the donation to
					// another donor by assigning tw_DonorProfile, not this ID.
					if (this._tw_DonorProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonorProfileID = value;
					this.SendPropertyChanged("DonorProfileID");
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
					if (this._tw_DonationCampaign.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationCampaignID = value;
					this.SendPropertyChanged("DonationCampaignID");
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
					// Guarded by _tw_Fund; assign tw_Fund instead once that reference holds a
					// value.
					if (this._tw_Fund.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FundID = value;
					this.SendPropertyChanged("FundID");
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
					// Guarded by _tw_DonationAppeal; assign tw_DonationAppeal instead once that
					// reference holds a value.
					if (this._tw_DonationAppeal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationAppealID = value;
					this.SendPropertyChanged("DonationAppealID");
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
					// The guard uses _tw_Person, the reference that maps SolicitorPersonID to
					// PersonID.
					if (this._tw_Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SolicitorPersonID = value;
					this.SendPropertyChanged("SolicitorPersonID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonatedOn", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DonatedOn
		{
			get
			{
				return this._DonatedOn;
			}
			set
			{
				if ((this._DonatedOn != value))
				{
					this.SendPropertyChanging();
					this._DonatedOn = value;
					this.SendPropertyChanged("DonatedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Amount", DbType="Money NOT NULL")]
		public decimal Amount
		{
			get
			{
				return this._Amount;
			}
			set
			{
				// Decimal equality ignores scale: with 25.0m stored, assigning 25.00m compares
				// equal, so no events fire and the stored scale stays at one digit.
				if ((this._Amount != value))
				{
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(1000) in the mapping; longer text is neither cut nor rejected by this class.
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
					this.SendPropertyChanging();
					this._Note = value;
					this.SendPropertyChanged("Note");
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
					this.SendPropertyChanging();
					this._DonorsNote = value;
					this.SendPropertyChanged("DonorsNote");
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
					this.SendPropertyChanging();
					this._PersonalizedNote = value;
					this.SendPropertyChanged("PersonalizedNote");
				}
			}
		}
		
		/// <summary>
		/// Declared NOT NULL with CanBeNull=false, but, as with the other such strings, the setter
		/// accepts null.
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
					this.SendPropertyChanging();
					this._GivingName = value;
					this.SendPropertyChanged("GivingName");
				}
			}
		}
		
		/// <summary>
		/// Stored separately from InitialThankYouID. This class does not require the flag and the
		/// key to agree.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendInitialThankYou", DbType="Bit NOT NULL")]
		public bool SendInitialThankYou
		{
			get
			{
				return this._SendInitialThankYou;
			}
			set
			{
				if ((this._SendInitialThankYou != value))
				{
					this.SendPropertyChanging();
					this._SendInitialThankYou = value;
					this.SendPropertyChanged("SendInitialThankYou");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InitialThankYouID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InitialThankYouID
		{
			get
			{
				return this._InitialThankYouID;
			}
			set
			{
				if ((this._InitialThankYouID != value))
				{
					// Guarded by _tw_ThankYou, the reference mapped to InitialThankYouID.
					if (this._tw_ThankYou.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InitialThankYouID = value;
					this.SendPropertyChanged("InitialThankYouID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendYearEndThankYou", DbType="Bit NOT NULL")]
		public bool SendYearEndThankYou
		{
			get
			{
				return this._SendYearEndThankYou;
			}
			set
			{
				if ((this._SendYearEndThankYou != value))
				{
					this.SendPropertyChanging();
					this._SendYearEndThankYou = value;
					this.SendPropertyChanged("SendYearEndThankYou");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_YearEndThankYouID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> YearEndThankYouID
		{
			get
			{
				return this._YearEndThankYouID;
			}
			set
			{
				if ((this._YearEndThankYouID != value))
				{
					// The guard checks _tw_ThankYou2, the reference for YearEndThankYouID. The
					// reference numbers do not follow the order of the columns.
					if (this._tw_ThankYou2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._YearEndThankYouID = value;
					this.SendPropertyChanged("YearEndThankYouID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendPledgeCompleteThankYou", DbType="Bit NOT NULL")]
		public bool SendPledgeCompleteThankYou
		{
			get
			{
				return this._SendPledgeCompleteThankYou;
			}
			set
			{
				if ((this._SendPledgeCompleteThankYou != value))
				{
					this.SendPropertyChanging();
					this._SendPledgeCompleteThankYou = value;
					this.SendPropertyChanged("SendPledgeCompleteThankYou");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeCompleteThankYouID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PledgeCompleteThankYouID
		{
			get
			{
				return this._PledgeCompleteThankYouID;
			}
			set
			{
				if ((this._PledgeCompleteThankYouID != value))
				{
					// The guard checks _tw_ThankYou1, the reference for PledgeCompleteThankYouID.
					if (this._tw_ThankYou1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PledgeCompleteThankYouID = value;
					this.SendPropertyChanged("PledgeCompleteThankYouID");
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
					this.SendPropertyChanging();
					this._InHonorOf = value;
					this.SendPropertyChanged("InHonorOf");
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
					this.SendPropertyChanging();
					this._InMemoryOf = value;
					this.SendPropertyChanged("InMemoryOf");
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
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MetaDataGroupID = value;
					this.SendPropertyChanged("MetaDataGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InvoiceID
		{
			get
			{
				return this._InvoiceID;
			}
			set
			{
				if ((this._InvoiceID != value))
				{
					// Guarded by _tw_Invoice; assign tw_Invoice instead once that reference holds
					// a value.
					if (this._tw_Invoice.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InvoiceID = value;
					this.SendPropertyChanged("InvoiceID");
				}
			}
		}
		
		/// <summary>
		/// The in-kind description and both in-kind value columns are separate nullable fields, and
		/// this class does not tie them to this flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InKind", DbType="Bit NOT NULL")]
		public bool InKind
		{
			get
			{
				return this._InKind;
			}
			set
			{
				if ((this._InKind != value))
				{
					this.SendPropertyChanging();
					this._InKind = value;
					this.SendPropertyChanged("InKind");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationTemplateGivingLevelID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationTemplateGivingLevelID
		{
			get
			{
				return this._DonationTemplateGivingLevelID;
			}
			set
			{
				if ((this._DonationTemplateGivingLevelID != value))
				{
					// Guarded by _tw_DonationTemplateGivingLevel; assign that reference instead
					// once it holds a value.
					if (this._tw_DonationTemplateGivingLevel.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationTemplateGivingLevelID = value;
					this.SendPropertyChanged("DonationTemplateGivingLevelID");
				}
			}
		}
		
		/// <summary>
		/// Never set by this class. A new instance keeps DateTime's default until a caller assigns
		/// it.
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
		/// Plain nullable Guid with no association, so its setter has no reference guard; the same
		/// holds for ModifiedBy.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Renewable", DbType="Bit NOT NULL")]
		public bool Renewable
		{
			get
			{
				return this._Renewable;
			}
			set
			{
				if ((this._Renewable != value))
				{
					this.SendPropertyChanging();
					this._Renewable = value;
					this.SendPropertyChanged("Renewable");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RenewedFromDonationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RenewedFromDonationID
		{
			get
			{
				return this._RenewedFromDonationID;
			}
			set
			{
				// No guard here, because no EntityRef is mapped to this column.
				if ((this._RenewedFromDonationID != value))
				{
					this.SendPropertyChanging();
					this._RenewedFromDonationID = value;
					this.SendPropertyChanged("RenewedFromDonationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonationRecurTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DonationRecurTemplateID
		{
			get
			{
				return this._DonationRecurTemplateID;
			}
			set
			{
				if ((this._DonationRecurTemplateID != value))
				{
					// Guarded by _tw_DonationRecurTemplate; assign that reference instead once it
					// holds a value.
					if (this._tw_DonationRecurTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonationRecurTemplateID = value;
					this.SendPropertyChanged("DonationRecurTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionId", DbType="NVarChar(50)")]
		public string TransactionId
		{
			get
			{
				return this._TransactionId;
			}
			set
			{
				if ((this._TransactionId != value))
				{
					this.SendPropertyChanging();
					this._TransactionId = value;
					this.SendPropertyChanged("TransactionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Anonymous", DbType="Bit NOT NULL")]
		public bool Anonymous
		{
			get
			{
				return this._Anonymous;
			}
			set
			{
				if ((this._Anonymous != value))
				{
					this.SendPropertyChanging();
					this._Anonymous = value;
					this.SendPropertyChanged("Anonymous");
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
					this.SendPropertyChanging();
					this._GiftMatchingName = value;
					this.SendPropertyChanged("GiftMatchingName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MatchingGiftDonationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MatchingGiftDonationID
		{
			get
			{
				return this._MatchingGiftDonationID;
			}
			set
			{
				if ((this._MatchingGiftDonationID != value))
				{
					// Guarded by _tw_Donation1. Once the matched donation object is loaded or
					// assigned, change the match through tw_Donation1.
					if (this._tw_Donation1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MatchingGiftDonationID = value;
					this.SendPropertyChanged("MatchingGiftDonationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendRecurringGiftThankYou", DbType="Bit NOT NULL")]
		public bool SendRecurringGiftThankYou
		{
			get
			{
				return this._SendRecurringGiftThankYou;
			}
			set
			{
				if ((this._SendRecurringGiftThankYou != value))
				{
					this.SendPropertyChanging();
					this._SendRecurringGiftThankYou = value;
					this.SendPropertyChanged("SendRecurringGiftThankYou");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecurringGiftThankYouID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> RecurringGiftThankYouID
		{
			get
			{
				return this._RecurringGiftThankYouID;
			}
			set
			{
				if ((this._RecurringGiftThankYouID != value))
				{
					// Guarded by _tw_ThankYou3, the reference for RecurringGiftThankYouID.
					if (this._tw_ThankYou3.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecurringGiftThankYouID = value;
					this.SendPropertyChanged("RecurringGiftThankYouID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DaysOfMonth", DbType="NVarChar(50)")]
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
					this.SendPropertyChanging();
					this._DaysOfMonth = value;
					this.SendPropertyChanged("DaysOfMonth");
				}
			}
		}
		
		/// <summary>
		/// Nullable int: null compares unequal to every number, including 0, so switching between
		/// null and 0 raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeEveryCount", DbType="Int")]
		public System.Nullable<int> PledgeEveryCount
		{
			get
			{
				return this._PledgeEveryCount;
			}
			set
			{
				if ((this._PledgeEveryCount != value))
				{
					this.SendPropertyChanging();
					this._PledgeEveryCount = value;
					this.SendPropertyChanged("PledgeEveryCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeEveryInterval", DbType="NVarChar(50)")]
		public string PledgeEveryInterval
		{
			get
			{
				return this._PledgeEveryInterval;
			}
			set
			{
				if ((this._PledgeEveryInterval != value))
				{
					this.SendPropertyChanging();
					this._PledgeEveryInterval = value;
					this.SendPropertyChanged("PledgeEveryInterval");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeForCount", DbType="Int")]
		public System.Nullable<int> PledgeForCount
		{
			get
			{
				return this._PledgeForCount;
			}
			set
			{
				if ((this._PledgeForCount != value))
				{
					this.SendPropertyChanging();
					this._PledgeForCount = value;
					this.SendPropertyChanged("PledgeForCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PledgeForInterval", DbType="NVarChar(50)")]
		public string PledgeForInterval
		{
			get
			{
				return this._PledgeForInterval;
			}
			set
			{
				if ((this._PledgeForInterval != value))
				{
					this.SendPropertyChanging();
					this._PledgeForInterval = value;
					this.SendPropertyChanged("PledgeForInterval");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InKindDescription", DbType="NVarChar(200)")]
		public string InKindDescription
		{
			get
			{
				return this._InKindDescription;
			}
			set
			{
				if ((this._InKindDescription != value))
				{
					this.SendPropertyChanging();
					this._InKindDescription = value;
					this.SendPropertyChanged("InKindDescription");
				}
			}
		}
		
		/// <summary>
		/// Nullable Money column. A value of 0 and a null are distinct here, and switching between
		/// them raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InKindPerceivedValue", DbType="Money")]
		public System.Nullable<decimal> InKindPerceivedValue
		{
			get
			{
				return this._InKindPerceivedValue;
			}
			set
			{
				if ((this._InKindPerceivedValue != value))
				{
					this.SendPropertyChanging();
					this._InKindPerceivedValue = value;
					this.SendPropertyChanged("InKindPerceivedValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InKindFairMarketValue", DbType="Money")]
		public System.Nullable<decimal> InKindFairMarketValue
		{
			get
			{
				return this._InKindFairMarketValue;
			}
			set
			{
				if ((this._InKindFairMarketValue != value))
				{
					this.SendPropertyChanging();
					this._InKindFairMarketValue = value;
					this.SendPropertyChanged("InKindFairMarketValue");
				}
			}
		}
		
		/// <summary>
		/// The payment columns are plain text. Their only limits are the sizes declared in the
		/// mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlinePaymentType", DbType="NVarChar(50)")]
		public string OnlinePaymentType
		{
			get
			{
				return this._OnlinePaymentType;
			}
			set
			{
				if ((this._OnlinePaymentType != value))
				{
					this.SendPropertyChanging();
					this._OnlinePaymentType = value;
					this.SendPropertyChanged("OnlinePaymentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eCheckNameOnAccount", DbType="NVarChar(100)")]
		public string eCheckNameOnAccount
		{
			get
			{
				return this._eCheckNameOnAccount;
			}
			set
			{
				if ((this._eCheckNameOnAccount != value))
				{
					this.SendPropertyChanging();
					this._eCheckNameOnAccount = value;
					this.SendPropertyChanged("eCheckNameOnAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eCheckTypeOfAccount", DbType="NVarChar(50)")]
		public string eCheckTypeOfAccount
		{
			get
			{
				return this._eCheckTypeOfAccount;
			}
			set
			{
				if ((this._eCheckTypeOfAccount != value))
				{
					this.SendPropertyChanging();
					this._eCheckTypeOfAccount = value;
					this.SendPropertyChanged("eCheckTypeOfAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardNameOnCard", DbType="NVarChar(100)")]
		public string CreditCardNameOnCard
		{
			get
			{
				return this._CreditCardNameOnCard;
			}
			set
			{
				if ((this._CreditCardNameOnCard != value))
				{
					this.SendPropertyChanging();
					this._CreditCardNameOnCard = value;
					this.SendPropertyChanged("CreditCardNameOnCard");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardLastFour", DbType="NVarChar(50)")]
		public string CreditCardLastFour
		{
			get
			{
				return this._CreditCardLastFour;
			}
			set
			{
				if ((this._CreditCardLastFour != value))
				{
					this.SendPropertyChanging();
					this._CreditCardLastFour = value;
					this.SendPropertyChanged("CreditCardLastFour");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValueReceived", DbType="Money")]
		public System.Nullable<decimal> ValueReceived
		{
			get
			{
				return this._ValueReceived;
			}
			set
			{
				if ((this._ValueReceived != value))
				{
					this.SendPropertyChanging();
					this._ValueReceived = value;
					this.SendPropertyChanged("ValueReceived");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValueReceivedDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ValueReceivedDate
		{
			get
			{
				return this._ValueReceivedDate;
			}
			set
			{
				if ((this._ValueReceivedDate != value))
				{
					this.SendPropertyChanging();
					this._ValueReceivedDate = value;
					this.SendPropertyChanged("ValueReceivedDate");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX): unbounded text with no length limit in the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValueReceivedDescription", DbType="NVarChar(MAX)")]
		public string ValueReceivedDescription
		{
			get
			{
				return this._ValueReceivedDescription;
			}
			set
			{
				if ((this._ValueReceivedDescription != value))
				{
					this.SendPropertyChanging();
					this._ValueReceivedDescription = value;
					this.SendPropertyChanged("ValueReceivedDescription");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) text; this class imposes no structure on it.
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
					this.SendPropertyChanging();
					this._TrackingData = value;
					this.SendPropertyChanged("TrackingData");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link to rows in tw_DonationPledgeLog whose DonationID equals this row's
		/// DonationID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_DonationPledgeLog", Storage="_tw_DonationPledgeLogs", ThisKey="DonationID", OtherKey="DonationID")]
		public EntitySet<tw_DonationPledgeLog> tw_DonationPledgeLogs
		{
			get
			{
				return this._tw_DonationPledgeLogs;
			}
			set
			{
				// Assign replaces the set's contents with the given entities rather than storing
				// the passed collection. Removed and added items pass through the detach and
				// attach handlers.
				this._tw_DonationPledgeLogs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_DonationRecurTemplateSchedule", Storage="_tw_DonationRecurTemplateSchedules", ThisKey="DonationID", OtherKey="DonationID")]
		public EntitySet<tw_DonationRecurTemplateSchedule> tw_DonationRecurTemplateSchedules
		{
			get
			{
				return this._tw_DonationRecurTemplateSchedules;
			}
			set
			{
				this._tw_DonationRecurTemplateSchedules.Assign(value);
			}
		}
		
		/// <summary>
		/// The self-association seen from the matched side: donations whose MatchingGiftDonationID
		/// equals this DonationID. It shares its Name with tw_Donation1, and that shared Name is
		/// how the mapping pairs the two ends.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_Donation", Storage="_tw_Donations", ThisKey="DonationID", OtherKey="MatchingGiftDonationID")]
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
		/// Foreign-key end of the self-association. IsForeignKey marks MatchingGiftDonationID as
		/// the column this reference sets.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_Donation", Storage="_tw_Donation1", ThisKey="MatchingGiftDonationID", OtherKey="DonationID", IsForeignKey=true)]
		public tw_Donation tw_Donation1
		{
			get
			{
				// Reading Entity may trigger a deferred load of the referenced donation when this
				// row was fetched through a DataContext.
				return this._tw_Donation1.Entity;
			}
			set
			{
				// The old target is kept before anything changes, so it can be unlinked after the
				// field is cleared.
				tw_Donation previousValue = this._tw_Donation1.Entity;
				// The body runs when the target differs, or when the reference has never been
				// loaded or assigned. The second case lets even a first assignment of null mark
				// the reference as assigned, which then locks the MatchingGiftDonationID setter.
				if (((previousValue != value) 
							|| (this._tw_Donation1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The field is cleared before this row leaves the old parent's set,
						// because the removal runs detach_tw_Donations on that parent, which sets
						// tw_Donation1 to null again. With the field already null and marked
						// assigned, that nested call finds previousValue equal to value and
						// returns without effect.
						this._tw_Donation1.Entity = null;
						previousValue.tw_Donations.Remove(this);
					}
					// The new target is stored before this row joins its set. The Add runs
					// attach_tw_Donations on value, which assigns value back to tw_Donation1;
					// previousValue then equals value and the reference counts as assigned, so the
					// nested call does nothing.
					this._tw_Donation1.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						// The key is written to the field, not through the MatchingGiftDonationID
						// setter, whose guard would now throw. For example, assigning donation M
						// with DonationID g leaves MatchingGiftDonationID equal to g and this row
						// inside M.tw_Donations.
						this._MatchingGiftDonationID = value.DonationID;
					}
					else
					{
						// A null reference clears the key to null, which also takes this row out
						// of any matched donation.
						this._MatchingGiftDonationID = default(Nullable<System.Guid>);
					}
					// Only the reference name is announced; listeners watching
					// MatchingGiftDonationID by name receive no PropertyChanged for the key
					// written above.
					this.SendPropertyChanged("tw_Donation1");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as tw_Donation1, linking this row into the appeal's tw_Donations
		/// collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_Donation", Storage="_tw_DonationAppeal", ThisKey="DonationAppealID", OtherKey="DonationAppealID", IsForeignKey=true)]
		public tw_DonationAppeal tw_DonationAppeal
		{
			get
			{
				return this._tw_DonationAppeal.Entity;
			}
			set
			{
				tw_DonationAppeal previousValue = this._tw_DonationAppeal.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationAppeal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationAppeal.Entity = null;
						// The null written just above means that if the appeal's collection calls
						// back into this setter during Remove, the nested call exits without
						// effect.
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonationAppeal.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						// Direct field write, because the DonationAppealID setter would throw now
						// that the reference counts as assigned.
						this._DonationAppealID = value.DonationAppealID;
					}
					else
					{
						this._DonationAppealID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationAppeal");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the campaign; the key comes from the campaign's DonationCampaignID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_Donation", Storage="_tw_DonationCampaign", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonationCampaign.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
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
		/// Same pattern for the template; setting it to null clears DonationTemplateID to null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_Donation", Storage="_tw_DonationTemplate", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonationTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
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
		/// Same pattern for the giving level, keyed on DonationTemplateGivingLevelID on both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplateGivingLevel_tw_Donation", Storage="_tw_DonationTemplateGivingLevel", ThisKey="DonationTemplateGivingLevelID", OtherKey="DonationTemplateGivingLevelID", IsForeignKey=true)]
		public tw_DonationTemplateGivingLevel tw_DonationTemplateGivingLevel
		{
			get
			{
				return this._tw_DonationTemplateGivingLevel.Entity;
			}
			set
			{
				tw_DonationTemplateGivingLevel previousValue = this._tw_DonationTemplateGivingLevel.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationTemplateGivingLevel.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationTemplateGivingLevel.Entity = null;
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonationTemplateGivingLevel.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._DonationTemplateGivingLevelID = value.DonationTemplateGivingLevelID;
					}
					else
					{
						this._DonationTemplateGivingLevelID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationTemplateGivingLevel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_Donation", Storage="_tw_DonorProfile", ThisKey="DonorProfileID", OtherKey="DonorProfileID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonorProfile.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._DonorProfileID = value.DonorProfileID;
					}
					else
					{
						// The column is NOT NULL and the field is a plain Guid, so clearing the
						// profile leaves Guid.Empty, not null, as DonorProfileID.
						this._DonorProfileID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_DonorProfile");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the fund; FundID follows the assigned fund's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Fund_tw_Donation", Storage="_tw_Fund", ThisKey="FundID", OtherKey="FundID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_Fund.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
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
		/// Same pattern for the metadata group, keyed on MetaDataGroupID on both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Donation", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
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
		/// ThisKey is SolicitorPersonID and OtherKey is PersonID, so assigning a person here sets
		/// the solicitor key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Donation", Storage="_tw_Person", ThisKey="SolicitorPersonID", OtherKey="PersonID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_Person.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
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
		/// ThisKey is ParentSystemClassID and OtherKey is SystemClassID, so assigning a system
		/// class here sets the int key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Donation", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._ParentSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		/// <summary>
		/// Initial thank-you reference; it joins this row to the tw_Donations set of tw_ThankYou.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation", Storage="_tw_ThankYou", ThisKey="InitialThankYouID", OtherKey="ThankYouID", IsForeignKey=true)]
		public tw_ThankYou tw_ThankYou
		{
			get
			{
				return this._tw_ThankYou.Entity;
			}
			set
			{
				tw_ThankYou previousValue = this._tw_ThankYou.Entity;
				if (((previousValue != value) 
							|| (this._tw_ThankYou.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ThankYou.Entity = null;
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_ThankYou.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._InitialThankYouID = value.ThankYouID;
					}
					else
					{
						this._InitialThankYouID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ThankYou");
				}
			}
		}
		
		/// <summary>
		/// Pledge-complete thank-you reference. Its other side is tw_Donations1, not tw_Donations,
		/// so each of the four thank-you columns keeps its own back-collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation1", Storage="_tw_ThankYou1", ThisKey="PledgeCompleteThankYouID", OtherKey="ThankYouID", IsForeignKey=true)]
		public tw_ThankYou tw_ThankYou1
		{
			get
			{
				return this._tw_ThankYou1.Entity;
			}
			set
			{
				tw_ThankYou previousValue = this._tw_ThankYou1.Entity;
				if (((previousValue != value) 
							|| (this._tw_ThankYou1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ThankYou1.Entity = null;
						// Removing from tw_Donations1 rather than tw_Donations keeps this link
						// apart from the other three thank-you links, which may point to the same
						// tw_ThankYou row.
						previousValue.tw_Donations1.Remove(this);
					}
					this._tw_ThankYou1.Entity = value;
					if ((value != null))
					{
						value.tw_Donations1.Add(this);
						this._PledgeCompleteThankYouID = value.ThankYouID;
					}
					else
					{
						this._PledgeCompleteThankYouID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ThankYou1");
				}
			}
		}
		
		/// <summary>
		/// Year-end thank-you reference, paired with tw_Donations2 on the thank-you side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation2", Storage="_tw_ThankYou2", ThisKey="YearEndThankYouID", OtherKey="ThankYouID", IsForeignKey=true)]
		public tw_ThankYou tw_ThankYou2
		{
			get
			{
				return this._tw_ThankYou2.Entity;
			}
			set
			{
				tw_ThankYou previousValue = this._tw_ThankYou2.Entity;
				if (((previousValue != value) 
							|| (this._tw_ThankYou2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ThankYou2.Entity = null;
						previousValue.tw_Donations2.Remove(this);
					}
					this._tw_ThankYou2.Entity = value;
					if ((value != null))
					{
						value.tw_Donations2.Add(this);
						this._YearEndThankYouID = value.ThankYouID;
					}
					else
					{
						this._YearEndThankYouID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ThankYou2");
				}
			}
		}
		
		/// <summary>
		/// Recurring-gift thank-you reference, paired with tw_Donations3 on the thank-you side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation3", Storage="_tw_ThankYou3", ThisKey="RecurringGiftThankYouID", OtherKey="ThankYouID", IsForeignKey=true)]
		public tw_ThankYou tw_ThankYou3
		{
			get
			{
				return this._tw_ThankYou3.Entity;
			}
			set
			{
				tw_ThankYou previousValue = this._tw_ThankYou3.Entity;
				if (((previousValue != value) 
							|| (this._tw_ThankYou3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ThankYou3.Entity = null;
						previousValue.tw_Donations3.Remove(this);
					}
					this._tw_ThankYou3.Entity = value;
					if ((value != null))
					{
						value.tw_Donations3.Add(this);
						this._RecurringGiftThankYouID = value.ThankYouID;
					}
					else
					{
						this._RecurringGiftThankYouID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ThankYou3");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the recur template, keyed on DonationRecurTemplateID on both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationRecurTemplate_tw_Donation", Storage="_tw_DonationRecurTemplate", ThisKey="DonationRecurTemplateID", OtherKey="DonationRecurTemplateID", IsForeignKey=true)]
		public tw_DonationRecurTemplate tw_DonationRecurTemplate
		{
			get
			{
				return this._tw_DonationRecurTemplate.Entity;
			}
			set
			{
				tw_DonationRecurTemplate previousValue = this._tw_DonationRecurTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonationRecurTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonationRecurTemplate.Entity = null;
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_DonationRecurTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._DonationRecurTemplateID = value.DonationRecurTemplateID;
					}
					else
					{
						this._DonationRecurTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_DonationRecurTemplate");
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the invoice; clearing it sets InvoiceID to null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_Donation", Storage="_tw_Invoice", ThisKey="InvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
		public tw_Invoice tw_Invoice
		{
			get
			{
				return this._tw_Invoice.Entity;
			}
			set
			{
				tw_Invoice previousValue = this._tw_Invoice.Entity;
				if (((previousValue != value) 
							|| (this._tw_Invoice.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Invoice.Entity = null;
						previousValue.tw_Donations.Remove(this);
					}
					this._tw_Invoice.Entity = value;
					if ((value != null))
					{
						value.tw_Donations.Add(this);
						this._InvoiceID = value.InvoiceID;
					}
					else
					{
						this._InvoiceID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Invoice");
				}
			}
		}
		
		/// <summary>
		/// Raised before any mapped member or relationship changes, always with an empty property
		/// name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a change, carrying the name of the property that changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// A subclass may override this. The null check skips the call when nothing has subscribed,
		/// as with an instance never attached to a DataContext.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new PropertyChangedEventArgs is allocated on each call that has a subscriber.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Called by the pledge-log EntitySet when an item is added. It first announces a pending
		/// change on this row, then points the child's tw_Donation reference here.
		/// </summary>
		private void attach_tw_DonationPledgeLogs(tw_DonationPledgeLog entity)
		{
			// Fires on the parent before the child is altered, so listeners on this row hear that
			// one of its relationships is moving.
			this.SendPropertyChanging();
			entity.tw_Donation = this;
		}
		
		/// <summary>
		/// Called on removal. It clears the child's reference and leaves any key handling to the
		/// child's own setter.
		/// </summary>
		private void detach_tw_DonationPledgeLogs(tw_DonationPledgeLog entity)
		{
			this.SendPropertyChanging();
			entity.tw_Donation = null;
		}
		
		/// <summary>
		/// Same attach step for recur-template schedules.
		/// </summary>
		private void attach_tw_DonationRecurTemplateSchedules(tw_DonationRecurTemplateSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Donation = this;
		}
		
		private void detach_tw_DonationRecurTemplateSchedules(tw_DonationRecurTemplateSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Donation = null;
		}
		
		/// <summary>
		/// Called when a donation is added to tw_Donations. Setting entity.tw_Donation1 to this row
		/// writes this DonationID into the child's MatchingGiftDonationID; if the child already
		/// points here, that setter returns at once.
		/// </summary>
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Donation1 = this;
		}
		
		/// <summary>
		/// Called on removal. The child's tw_Donation1 setter then clears its
		/// MatchingGiftDonationID to null and removes nothing further, because its field is cleared
		/// before it touches this set.
		/// </summary>
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Donation1 = null;
		}
	}
}

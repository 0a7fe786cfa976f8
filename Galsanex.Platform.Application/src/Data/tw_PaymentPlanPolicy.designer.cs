#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentPlanPolicy")]
	public partial class tw_PaymentPlanPolicy : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _PaymentPlanPolicyID;
		
		private string _Title;
		
		private bool _AllowOffline;
		
		private bool _AllowACH;
		
		private bool _AllowCreditCard;
		
		private bool _RequireImmediateFullPayment;
		
		private bool _RequirePaymentMethodInPlace;
		
		private bool _RequireBackupPaymentMethodInPlace;
		
		private decimal _OfflineFlatFee;
		
		private System.Nullable<decimal> _OfflinePercentage;
		
		private decimal _CreditCardFlatFee;
		
		private System.Nullable<decimal> _CreditCardPercentage;
		
		private decimal _ACHFlatFee;
		
		private System.Nullable<decimal> _ACHPercentage;
		
		private string _FeeNotePublic;
		
		private string _FeeNoteInternal;
		
		private string _DefaultTerms;
		
		private string _DefaultInvoiceMemo;
		
		private bool _Default;
		
		private bool _Active;
		
		private bool _IsSystem;
		
		private string _CollectionCode;
		
		private string _CollectionTimeline;
		
		private string _CollectionPer;
		
		private decimal _CollectionTransactionFlatFee;
		
		private System.Nullable<decimal> _CollectionTransactionPercentage;
		
		private System.Nullable<System.Guid> _ParentPaymentPlanPolicyID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;

		private System.Nullable<System.Guid> _SecondaryPaymentPlanPolicyID;

		private EntitySet<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedules;

		private EntitySet<tw_PaymentPlan> _tw_PaymentPlans;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnPaymentPlanPolicyIDChanging(System.Guid value);
    partial void OnPaymentPlanPolicyIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnAllowOfflineChanging(bool value);
    partial void OnAllowOfflineChanged();
    partial void OnAllowACHChanging(bool value);
    partial void OnAllowACHChanged();
    partial void OnAllowCreditCardChanging(bool value);
    partial void OnAllowCreditCardChanged();
    partial void OnRequireImmediateFullPaymentChanging(bool value);
    partial void OnRequireImmediateFullPaymentChanged();
    partial void OnRequirePaymentMethodInPlaceChanging(bool value);
    partial void OnRequirePaymentMethodInPlaceChanged();
    partial void OnRequireBackupPaymentMethodInPlaceChanging(bool value);
    partial void OnRequireBackupPaymentMethodInPlaceChanged();
    partial void OnOfflineFlatFeeChanging(decimal value);
    partial void OnOfflineFlatFeeChanged();
    partial void OnOfflinePercentageChanging(System.Nullable<decimal> value);
    partial void OnOfflinePercentageChanged();
    partial void OnCreditCardFlatFeeChanging(decimal value);
    partial void OnCreditCardFlatFeeChanged();
    partial void OnCreditCardPercentageChanging(System.Nullable<decimal> value);
    partial void OnCreditCardPercentageChanged();
    partial void OnACHFlatFeeChanging(decimal value);
    partial void OnACHFlatFeeChanged();
    partial void OnACHPercentageChanging(System.Nullable<decimal> value);
    partial void OnACHPercentageChanged();
    partial void OnFeeNotePublicChanging(string value);
    partial void OnFeeNotePublicChanged();
    partial void OnFeeNoteInternalChanging(string value);
    partial void OnFeeNoteInternalChanged();
    partial void OnDefaultTermsChanging(string value);
    partial void OnDefaultTermsChanged();
    partial void OnDefaultInvoiceMemoChanging(string value);
    partial void OnDefaultInvoiceMemoChanged();
    partial void OnDefaultChanging(bool value);
    partial void OnDefaultChanged();
    partial void OnActiveChanging(bool value);
    partial void OnActiveChanged();
    partial void OnIsSystemChanging(bool value);
    partial void OnIsSystemChanged();
    partial void OnCollectionCodeChanging(string value);
    partial void OnCollectionCodeChanged();
    partial void OnCollectionTimelineChanging(string value);
    partial void OnCollectionTimelineChanged();
    partial void OnCollectionPerChanging(string value);
    partial void OnCollectionPerChanged();
    partial void OnCollectionTransactionFlatFeeChanging(decimal value);
    partial void OnCollectionTransactionFlatFeeChanged();
    partial void OnCollectionTransactionPercentageChanging(System.Nullable<decimal> value);
    partial void OnCollectionTransactionPercentageChanged();
    partial void OnParentPaymentPlanPolicyIDChanging(System.Nullable<System.Guid> value);
    partial void OnParentPaymentPlanPolicyIDChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    partial void OnSecondaryPaymentPlanPolicyIDChanging(System.Nullable<System.Guid> value);
    partial void OnSecondaryPaymentPlanPolicyIDChanged();
    #endregion
		
		public tw_PaymentPlanPolicy()
		{
			this._tw_LeadContractPaymentSchedules = new EntitySet<tw_LeadContractPaymentSchedule>(new Action<tw_LeadContractPaymentSchedule>(this.attach_tw_LeadContractPaymentSchedules), new Action<tw_LeadContractPaymentSchedule>(this.detach_tw_LeadContractPaymentSchedules));
			this._tw_PaymentPlans = new EntitySet<tw_PaymentPlan>(new Action<tw_PaymentPlan>(this.attach_tw_PaymentPlans), new Action<tw_PaymentPlan>(this.detach_tw_PaymentPlans));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanPolicyID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid PaymentPlanPolicyID
		{
			get
			{
				return this._PaymentPlanPolicyID;
			}
			set
			{
				if ((this._PaymentPlanPolicyID != value))
				{
					this.OnPaymentPlanPolicyIDChanging(value);
					this.SendPropertyChanging();
					this._PaymentPlanPolicyID = value;
					this.SendPropertyChanged("PaymentPlanPolicyID");
					this.OnPaymentPlanPolicyIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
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
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowOffline", DbType="Bit NOT NULL")]
		public bool AllowOffline
		{
			get
			{
				return this._AllowOffline;
			}
			set
			{
				if ((this._AllowOffline != value))
				{
					this.OnAllowOfflineChanging(value);
					this.SendPropertyChanging();
					this._AllowOffline = value;
					this.SendPropertyChanged("AllowOffline");
					this.OnAllowOfflineChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowACH", DbType="Bit NOT NULL")]
		public bool AllowACH
		{
			get
			{
				return this._AllowACH;
			}
			set
			{
				if ((this._AllowACH != value))
				{
					this.OnAllowACHChanging(value);
					this.SendPropertyChanging();
					this._AllowACH = value;
					this.SendPropertyChanged("AllowACH");
					this.OnAllowACHChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowCreditCard", DbType="Bit NOT NULL")]
		public bool AllowCreditCard
		{
			get
			{
				return this._AllowCreditCard;
			}
			set
			{
				if ((this._AllowCreditCard != value))
				{
					this.OnAllowCreditCardChanging(value);
					this.SendPropertyChanging();
					this._AllowCreditCard = value;
					this.SendPropertyChanged("AllowCreditCard");
					this.OnAllowCreditCardChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequireImmediateFullPayment", DbType="Bit NOT NULL")]
		public bool RequireImmediateFullPayment
		{
			get
			{
				return this._RequireImmediateFullPayment;
			}
			set
			{
				if ((this._RequireImmediateFullPayment != value))
				{
					this.OnRequireImmediateFullPaymentChanging(value);
					this.SendPropertyChanging();
					this._RequireImmediateFullPayment = value;
					this.SendPropertyChanged("RequireImmediateFullPayment");
					this.OnRequireImmediateFullPaymentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequirePaymentMethodInPlace", DbType="Bit NOT NULL")]
		public bool RequirePaymentMethodInPlace
		{
			get
			{
				return this._RequirePaymentMethodInPlace;
			}
			set
			{
				if ((this._RequirePaymentMethodInPlace != value))
				{
					this.OnRequirePaymentMethodInPlaceChanging(value);
					this.SendPropertyChanging();
					this._RequirePaymentMethodInPlace = value;
					this.SendPropertyChanged("RequirePaymentMethodInPlace");
					this.OnRequirePaymentMethodInPlaceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequireBackupPaymentMethodInPlace", DbType="Bit NOT NULL")]
		public bool RequireBackupPaymentMethodInPlace
		{
			get
			{
				return this._RequireBackupPaymentMethodInPlace;
			}
			set
			{
				if ((this._RequireBackupPaymentMethodInPlace != value))
				{
					this.OnRequireBackupPaymentMethodInPlaceChanging(value);
					this.SendPropertyChanging();
					this._RequireBackupPaymentMethodInPlace = value;
					this.SendPropertyChanged("RequireBackupPaymentMethodInPlace");
					this.OnRequireBackupPaymentMethodInPlaceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfflineFlatFee", DbType="Money NOT NULL")]
		public decimal OfflineFlatFee
		{
			get
			{
				return this._OfflineFlatFee;
			}
			set
			{
				if ((this._OfflineFlatFee != value))
				{
					this.OnOfflineFlatFeeChanging(value);
					this.SendPropertyChanging();
					this._OfflineFlatFee = value;
					this.SendPropertyChanged("OfflineFlatFee");
					this.OnOfflineFlatFeeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfflinePercentage", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> OfflinePercentage
		{
			get
			{
				return this._OfflinePercentage;
			}
			set
			{
				if ((this._OfflinePercentage != value))
				{
					this.OnOfflinePercentageChanging(value);
					this.SendPropertyChanging();
					this._OfflinePercentage = value;
					this.SendPropertyChanged("OfflinePercentage");
					this.OnOfflinePercentageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardFlatFee", DbType="Money NOT NULL")]
		public decimal CreditCardFlatFee
		{
			get
			{
				return this._CreditCardFlatFee;
			}
			set
			{
				if ((this._CreditCardFlatFee != value))
				{
					this.OnCreditCardFlatFeeChanging(value);
					this.SendPropertyChanging();
					this._CreditCardFlatFee = value;
					this.SendPropertyChanged("CreditCardFlatFee");
					this.OnCreditCardFlatFeeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardPercentage", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> CreditCardPercentage
		{
			get
			{
				return this._CreditCardPercentage;
			}
			set
			{
				if ((this._CreditCardPercentage != value))
				{
					this.OnCreditCardPercentageChanging(value);
					this.SendPropertyChanging();
					this._CreditCardPercentage = value;
					this.SendPropertyChanged("CreditCardPercentage");
					this.OnCreditCardPercentageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ACHFlatFee", DbType="Money NOT NULL")]
		public decimal ACHFlatFee
		{
			get
			{
				return this._ACHFlatFee;
			}
			set
			{
				if ((this._ACHFlatFee != value))
				{
					this.OnACHFlatFeeChanging(value);
					this.SendPropertyChanging();
					this._ACHFlatFee = value;
					this.SendPropertyChanged("ACHFlatFee");
					this.OnACHFlatFeeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ACHPercentage", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> ACHPercentage
		{
			get
			{
				return this._ACHPercentage;
			}
			set
			{
				if ((this._ACHPercentage != value))
				{
					this.OnACHPercentageChanging(value);
					this.SendPropertyChanging();
					this._ACHPercentage = value;
					this.SendPropertyChanged("ACHPercentage");
					this.OnACHPercentageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeeNotePublic", DbType="NVarChar(1000)")]
		public string FeeNotePublic
		{
			get
			{
				return this._FeeNotePublic;
			}
			set
			{
				if ((this._FeeNotePublic != value))
				{
					this.OnFeeNotePublicChanging(value);
					this.SendPropertyChanging();
					this._FeeNotePublic = value;
					this.SendPropertyChanged("FeeNotePublic");
					this.OnFeeNotePublicChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeeNoteInternal", DbType="NVarChar(1000)")]
		public string FeeNoteInternal
		{
			get
			{
				return this._FeeNoteInternal;
			}
			set
			{
				if ((this._FeeNoteInternal != value))
				{
					this.OnFeeNoteInternalChanging(value);
					this.SendPropertyChanging();
					this._FeeNoteInternal = value;
					this.SendPropertyChanged("FeeNoteInternal");
					this.OnFeeNoteInternalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultTerms", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string DefaultTerms
		{
			get
			{
				return this._DefaultTerms;
			}
			set
			{
				if ((this._DefaultTerms != value))
				{
					this.OnDefaultTermsChanging(value);
					this.SendPropertyChanging();
					this._DefaultTerms = value;
					this.SendPropertyChanged("DefaultTerms");
					this.OnDefaultTermsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultInvoiceMemo", DbType="NVarChar(1000)")]
		public string DefaultInvoiceMemo
		{
			get
			{
				return this._DefaultInvoiceMemo;
			}
			set
			{
				if ((this._DefaultInvoiceMemo != value))
				{
					this.OnDefaultInvoiceMemoChanging(value);
					this.SendPropertyChanging();
					this._DefaultInvoiceMemo = value;
					this.SendPropertyChanged("DefaultInvoiceMemo");
					this.OnDefaultInvoiceMemoChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSystem", DbType="Bit NOT NULL")]
		public bool IsSystem
		{
			get
			{
				return this._IsSystem;
			}
			set
			{
				if ((this._IsSystem != value))
				{
					this.OnIsSystemChanging(value);
					this.SendPropertyChanging();
					this._IsSystem = value;
					this.SendPropertyChanged("IsSystem");
					this.OnIsSystemChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollectionCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string CollectionCode
		{
			get
			{
				return this._CollectionCode;
			}
			set
			{
				if ((this._CollectionCode != value))
				{
					this.OnCollectionCodeChanging(value);
					this.SendPropertyChanging();
					this._CollectionCode = value;
					this.SendPropertyChanged("CollectionCode");
					this.OnCollectionCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollectionTimeline", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string CollectionTimeline
		{
			get
			{
				return this._CollectionTimeline;
			}
			set
			{
				if ((this._CollectionTimeline != value))
				{
					this.OnCollectionTimelineChanging(value);
					this.SendPropertyChanging();
					this._CollectionTimeline = value;
					this.SendPropertyChanged("CollectionTimeline");
					this.OnCollectionTimelineChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollectionPer", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string CollectionPer
		{
			get
			{
				return this._CollectionPer;
			}
			set
			{
				if ((this._CollectionPer != value))
				{
					this.OnCollectionPerChanging(value);
					this.SendPropertyChanging();
					this._CollectionPer = value;
					this.SendPropertyChanged("CollectionPer");
					this.OnCollectionPerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollectionTransactionFlatFee", DbType="Money NOT NULL")]
		public decimal CollectionTransactionFlatFee
		{
			get
			{
				return this._CollectionTransactionFlatFee;
			}
			set
			{
				if ((this._CollectionTransactionFlatFee != value))
				{
					this.OnCollectionTransactionFlatFeeChanging(value);
					this.SendPropertyChanging();
					this._CollectionTransactionFlatFee = value;
					this.SendPropertyChanged("CollectionTransactionFlatFee");
					this.OnCollectionTransactionFlatFeeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CollectionTransactionPercentage", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> CollectionTransactionPercentage
		{
			get
			{
				return this._CollectionTransactionPercentage;
			}
			set
			{
				if ((this._CollectionTransactionPercentage != value))
				{
					this.OnCollectionTransactionPercentageChanging(value);
					this.SendPropertyChanging();
					this._CollectionTransactionPercentage = value;
					this.SendPropertyChanged("CollectionTransactionPercentage");
					this.OnCollectionTransactionPercentageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentPaymentPlanPolicyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentPaymentPlanPolicyID
		{
			get
			{
				return this._ParentPaymentPlanPolicyID;
			}
			set
			{
				if ((this._ParentPaymentPlanPolicyID != value))
				{
					this.OnParentPaymentPlanPolicyIDChanging(value);
					this.SendPropertyChanging();
					this._ParentPaymentPlanPolicyID = value;
					this.SendPropertyChanged("ParentPaymentPlanPolicyID");
					this.OnParentPaymentPlanPolicyIDChanged();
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SecondaryPaymentPlanPolicyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SecondaryPaymentPlanPolicyID
		{
			get
			{
				return this._SecondaryPaymentPlanPolicyID;
			}
			set
			{
				if ((this._SecondaryPaymentPlanPolicyID != value))
				{
					this.OnSecondaryPaymentPlanPolicyIDChanging(value);
					this.SendPropertyChanging();
					this._SecondaryPaymentPlanPolicyID = value;
					this.SendPropertyChanged("SecondaryPaymentPlanPolicyID");
					this.OnSecondaryPaymentPlanPolicyIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlanPolicy_tw_LeadContractPaymentSchedule", Storage="_tw_LeadContractPaymentSchedules", ThisKey="PaymentPlanPolicyID", OtherKey="PaymentPlanPolicyID")]
		public EntitySet<tw_LeadContractPaymentSchedule> tw_LeadContractPaymentSchedules
		{
			get
			{
				return this._tw_LeadContractPaymentSchedules;
			}
			set
			{
				this._tw_LeadContractPaymentSchedules.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlanPolicy_tw_PaymentPlan", Storage="_tw_PaymentPlans", ThisKey="PaymentPlanPolicyID", OtherKey="PaymentPlanPolicyID")]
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

		private void attach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlanPolicy = this;
		}
		
		private void detach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlanPolicy = null;
		}
		
		private void attach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlanPolicy = this;
		}
		
		private void detach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlanPolicy = null;
		}
	}
}

#pragma warning restore 1591

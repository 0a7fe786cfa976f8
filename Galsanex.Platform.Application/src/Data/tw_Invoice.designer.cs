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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Invoice")]
	public class tw_Invoice : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _InvoiceID;
		
		private string _InvoiceNumber;
		
		private string _ExternalInvoiceNumber;
		
		private string _PurchaseOrderNumber;
		
		private System.Guid _OwnerID;
		
		private int _OwnerSystemClassID;
		
		private string _OwnerDescription;
		
		private string _Terms;
		
		private decimal _ShippingAmount;
		
		private decimal _TaxAmount1;
		
		private decimal _TaxAmount2;
		
		private decimal _SubTotal;
		
		private decimal _Amount;
		
		private bool _Deleted;
		
		private string _InvoiceDate;
		
		private string _DueDate;
		
		private string _LastRemindedDate;
		
		private string _DisplayNote;
		
		private string _DeliveryMethodType;
		
		private bool _ToSend;
		
		private System.Nullable<System.Guid> _InvoiceTemplateID;
		
		private System.Nullable<System.Guid> _StatementTemplateID;
		
		private bool _AllowOnlinePayments;
		
		private bool _AutoPayments;
		
		private System.Nullable<System.Guid> _AutoPaymentInformationID;

        private string _BillingFirstName;

        private string _BillingLastName;

        private string _BillingPhoneNumber;

        private string _BillingEmail;

        private string _BillingCompany;

        private string _BillingAddress1;

        private string _BillingAddress2;

        private string _BillingCity;

        private string _BillingRegion;

        private string _BillingPostalCode;

        private string _BillingCountry;

        private string _ShippingFirstName;

        private string _ShippingLastName;

        private string _ShippingPhoneNumber;

        private string _ShippingEmail;

        private string _ShippingCompany;

        private string _ShippingAddress1;

        private string _ShippingAddress2;

        private string _ShippingCity;

        private string _ShippingRegion;

        private string _ShippingPostalCode;

        private string _ShippingCountry;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _PaymentPlanID;
		
		private string _InvoiceDescription;
		
		private System.Nullable<System.Guid> _FamilyID;
		
		private System.Nullable<System.Guid> _BillingInvoiceContactInformationID;
		
		private System.Nullable<System.Guid> _ShippingInvoiceContactInformationID;
		
		private bool _IsCreditMemo;
		
		private string _TypeCode;
		
		private EntitySet<tw_PaymentAppliedToInvoice> _tw_PaymentAppliedToInvoices;
		
		private EntitySet<tw_LeadContract> _tw_LeadContracts;
		
		private EntitySet<tw_LeadContract> _tw_LeadContracts1;
		
		private EntitySet<tw_InvoiceLineItem> _tw_InvoiceLineItems;
		
		private EntitySet<tw_PaymentSchedule> _tw_PaymentSchedules;

        private EntitySet<tw_Donation> _tw_Donations;

        private EntityRef<tw_Family> _tw_Family;

        private EntityRef<tw_InvoiceContactInformation> _tw_InvoiceContactInformation;

        private EntityRef<tw_InvoiceContactInformation> _tw_InvoiceContactInformation1;

        private EntityRef<tw_PaymentPlan> _tw_PaymentPlan;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        private EntityRef<tw_Template> _tw_Template;
		
		private EntityRef<tw_Template> _tw_Template1;
		
		public tw_Invoice()
		{
			this._tw_PaymentAppliedToInvoices = new EntitySet<tw_PaymentAppliedToInvoice>(new Action<tw_PaymentAppliedToInvoice>(this.attach_tw_PaymentAppliedToInvoices), new Action<tw_PaymentAppliedToInvoice>(this.detach_tw_PaymentAppliedToInvoices));
			this._tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts), new Action<tw_LeadContract>(this.detach_tw_LeadContracts));
			this._tw_LeadContracts1 = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts1), new Action<tw_LeadContract>(this.detach_tw_LeadContracts1));
			this._tw_InvoiceLineItems = new EntitySet<tw_InvoiceLineItem>(new Action<tw_InvoiceLineItem>(this.attach_tw_InvoiceLineItems), new Action<tw_InvoiceLineItem>(this.detach_tw_InvoiceLineItems));
			this._tw_PaymentSchedules = new EntitySet<tw_PaymentSchedule>(new Action<tw_PaymentSchedule>(this.attach_tw_PaymentSchedules), new Action<tw_PaymentSchedule>(this.detach_tw_PaymentSchedules));
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
            this._tw_Family = default(EntityRef<tw_Family>);
			this._tw_InvoiceContactInformation = default(EntityRef<tw_InvoiceContactInformation>);
			this._tw_InvoiceContactInformation1 = default(EntityRef<tw_InvoiceContactInformation>);
			this._tw_PaymentPlan = default(EntityRef<tw_PaymentPlan>);
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_Template = default(EntityRef<tw_Template>);
			this._tw_Template1 = default(EntityRef<tw_Template>);
		}
		
		#region Columns
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid InvoiceID
		{
			get
			{
				return this._InvoiceID;
			}
			set
			{
				if ((this._InvoiceID != value))
				{
					this.SendPropertyChanging();
					this._InvoiceID = value;
					this.SendPropertyChanged("InvoiceID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InvoiceNumber", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
        public string InvoiceNumber
        {
            get
            {
                return this._InvoiceNumber;
            }
            set
            {
                if ((this._InvoiceNumber != value))
                {
                    this.SendPropertyChanging();
                    this._InvoiceNumber = value;
                    this.SendPropertyChanged("InvoiceNumber");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExternalInvoiceNumber", DbType = "NVarChar(100)")]
        public string ExternalInvoiceNumber
        {
            get
            {
                return this._ExternalInvoiceNumber;
            }
            set
            {
                if ((this._ExternalInvoiceNumber != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalInvoiceNumber = value;
                    this.SendPropertyChanged("ExternalInvoiceNumber");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PurchaseOrderNumber", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string PurchaseOrderNumber
		{
			get
			{
				return this._PurchaseOrderNumber;
			}
			set
			{
				if ((this._PurchaseOrderNumber != value))
				{
					this.SendPropertyChanging();
					this._PurchaseOrderNumber = value;
					this.SendPropertyChanged("PurchaseOrderNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OwnerID
		{
			get
			{
				return this._OwnerID;
			}
			set
			{
				if ((this._OwnerID != value))
				{
					this.SendPropertyChanging();
					this._OwnerID = value;
					this.SendPropertyChanged("OwnerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerSystemClassID", DbType="Int NOT NULL")]
		public int OwnerSystemClassID
		{
			get
			{
				return this._OwnerSystemClassID;
			}
			set
			{
				if ((this._OwnerSystemClassID != value))
				{
					if (this._tw_SystemClass.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OwnerSystemClassID = value;
					this.SendPropertyChanged("OwnerSystemClassID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerDescription", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string OwnerDescription
		{
			get
			{
				return this._OwnerDescription;
			}
			set
			{
				if ((this._OwnerDescription != value))
				{
					this.SendPropertyChanging();
					this._OwnerDescription = value;
					this.SendPropertyChanged("OwnerDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Terms", DbType="NVarChar(100)")]
		public string Terms
		{
			get
			{
				return this._Terms;
			}
			set
			{
				if ((this._Terms != value))
				{
					this.SendPropertyChanging();
					this._Terms = value;
					this.SendPropertyChanged("Terms");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingAmount", DbType="Money NOT NULL")]
		public decimal ShippingAmount
		{
			get
			{
				return this._ShippingAmount;
			}
			set
			{
				if ((this._ShippingAmount != value))
				{
					this.SendPropertyChanging();
					this._ShippingAmount = value;
					this.SendPropertyChanged("ShippingAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxAmount1", DbType="Money NOT NULL")]
		public decimal TaxAmount1
		{
			get
			{
				return this._TaxAmount1;
			}
			set
			{
				if ((this._TaxAmount1 != value))
				{
					this.SendPropertyChanging();
					this._TaxAmount1 = value;
					this.SendPropertyChanged("TaxAmount1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxAmount2", DbType="Money NOT NULL")]
		public decimal TaxAmount2
		{
			get
			{
				return this._TaxAmount2;
			}
			set
			{
				if ((this._TaxAmount2 != value))
				{
					this.SendPropertyChanging();
					this._TaxAmount2 = value;
					this.SendPropertyChanged("TaxAmount2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubTotal", DbType="Money NOT NULL")]
		public decimal SubTotal
		{
			get
			{
				return this._SubTotal;
			}
			set
			{
				if ((this._SubTotal != value))
				{
					this.SendPropertyChanging();
					this._SubTotal = value;
					this.SendPropertyChanged("SubTotal");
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
				if ((this._Amount != value))
				{
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deleted", DbType="Bit NOT NULL")]
		public bool Deleted
		{
			get
			{
				return this._Deleted;
			}
			set
			{
				if ((this._Deleted != value))
				{
					this.SendPropertyChanging();
					this._Deleted = value;
					this.SendPropertyChanged("Deleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string InvoiceDate
		{
			get
			{
				return this._InvoiceDate;
			}
			set
			{
				if ((this._InvoiceDate != value))
				{
					this.SendPropertyChanging();
					this._InvoiceDate = value;
					this.SendPropertyChanged("InvoiceDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DueDate
		{
			get
			{
				return this._DueDate;
			}
			set
			{
				if ((this._DueDate != value))
				{
					this.SendPropertyChanging();
					this._DueDate = value;
					this.SendPropertyChanged("DueDate");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastRemindedDate", DbType = "VarChar(50)")]
        public string LastRemindedDate
        {
            get
            {
                return this._LastRemindedDate;
            }
            set
            {
                if ((this._LastRemindedDate != value))
                {
                    this.SendPropertyChanging();
                    this._LastRemindedDate = value;
                    this.SendPropertyChanged("LastRemindedDate");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisplayNote", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string DisplayNote
		{
			get
			{
				return this._DisplayNote;
			}
			set
			{
				if ((this._DisplayNote != value))
				{
					this.SendPropertyChanging();
					this._DisplayNote = value;
					this.SendPropertyChanged("DisplayNote");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DeliveryMethodType", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string DeliveryMethodType
        {
            get
            {
                return this._DeliveryMethodType;
            }
            set
            {
                if ((this._DeliveryMethodType != value))
                {
                    this.SendPropertyChanging();
                    this._DeliveryMethodType = value;
                    this.SendPropertyChanged("DeliveryMethodType");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToSend", DbType="Bit NOT NULL")]
		public bool ToSend
		{
			get
			{
				return this._ToSend;
			}
			set
			{
				if ((this._ToSend != value))
				{
					this.SendPropertyChanging();
					this._ToSend = value;
					this.SendPropertyChanged("ToSend");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InvoiceTemplateID
		{
			get
			{
				return this._InvoiceTemplateID;
			}
			set
			{
				if ((this._InvoiceTemplateID != value))
				{
					if (this._tw_Template1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InvoiceTemplateID = value;
					this.SendPropertyChanged("InvoiceTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatementTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> StatementTemplateID
		{
			get
			{
				return this._StatementTemplateID;
			}
			set
			{
				if ((this._StatementTemplateID != value))
				{
					if (this._tw_Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StatementTemplateID = value;
					this.SendPropertyChanged("StatementTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowOnlinePayments", DbType="Bit NOT NULL")]
		public bool AllowOnlinePayments
		{
			get
			{
				return this._AllowOnlinePayments;
			}
			set
			{
				if ((this._AllowOnlinePayments != value))
				{
					this.SendPropertyChanging();
					this._AllowOnlinePayments = value;
					this.SendPropertyChanged("AllowOnlinePayments");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayments", DbType="Bit NOT NULL")]
		public bool AutoPayments
		{
			get
			{
				return this._AutoPayments;
			}
			set
			{
				if ((this._AutoPayments != value))
				{
					this.SendPropertyChanging();
					this._AutoPayments = value;
					this.SendPropertyChanged("AutoPayments");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPaymentInformationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AutoPaymentInformationID
		{
			get
			{
				return this._AutoPaymentInformationID;
			}
			set
			{
				if ((this._AutoPaymentInformationID != value))
				{
					this.SendPropertyChanging();
					this._AutoPaymentInformationID = value;
					this.SendPropertyChanged("AutoPaymentInformationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingFirstName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingFirstName
		{
			get
			{
				return this._BillingFirstName;
			}
			set
			{
				if ((this._BillingFirstName != value))
				{
					this.SendPropertyChanging();
					this._BillingFirstName = value;
					this.SendPropertyChanged("BillingFirstName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingLastName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingLastName
		{
			get
			{
				return this._BillingLastName;
			}
			set
			{
				if ((this._BillingLastName != value))
				{
					this.SendPropertyChanging();
					this._BillingLastName = value;
					this.SendPropertyChanged("BillingLastName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingPhoneNumber", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string BillingPhoneNumber
		{
			get
			{
				return this._BillingPhoneNumber;
			}
			set
			{
				if ((this._BillingPhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._BillingPhoneNumber = value;
					this.SendPropertyChanged("BillingPhoneNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingEmail", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string BillingEmail
		{
			get
			{
				return this._BillingEmail;
			}
			set
			{
				if ((this._BillingEmail != value))
				{
					this.SendPropertyChanging();
					this._BillingEmail = value;
					this.SendPropertyChanged("BillingEmail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingCompany", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingCompany
		{
			get
			{
				return this._BillingCompany;
			}
			set
			{
				if ((this._BillingCompany != value))
				{
					this.SendPropertyChanging();
					this._BillingCompany = value;
					this.SendPropertyChanged("BillingCompany");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingAddress1", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingAddress1
		{
			get
			{
				return this._BillingAddress1;
			}
			set
			{
				if ((this._BillingAddress1 != value))
				{
					this.SendPropertyChanging();
					this._BillingAddress1 = value;
					this.SendPropertyChanged("BillingAddress1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingAddress2", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingAddress2
		{
			get
			{
				return this._BillingAddress2;
			}
			set
			{
				if ((this._BillingAddress2 != value))
				{
					this.SendPropertyChanging();
					this._BillingAddress2 = value;
					this.SendPropertyChanged("BillingAddress2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingCity", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingCity
		{
			get
			{
				return this._BillingCity;
			}
			set
			{
				if ((this._BillingCity != value))
				{
					this.SendPropertyChanging();
					this._BillingCity = value;
					this.SendPropertyChanged("BillingCity");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingRegion", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingRegion
		{
			get
			{
				return this._BillingRegion;
			}
			set
			{
				if ((this._BillingRegion != value))
				{
					this.SendPropertyChanging();
					this._BillingRegion = value;
					this.SendPropertyChanged("BillingRegion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingPostalCode", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string BillingPostalCode
		{
			get
			{
				return this._BillingPostalCode;
			}
			set
			{
				if ((this._BillingPostalCode != value))
				{
					this.SendPropertyChanging();
					this._BillingPostalCode = value;
					this.SendPropertyChanged("BillingPostalCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingCountry", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string BillingCountry
		{
			get
			{
				return this._BillingCountry;
			}
			set
			{
				if ((this._BillingCountry != value))
				{
					this.SendPropertyChanging();
					this._BillingCountry = value;
					this.SendPropertyChanged("BillingCountry");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingFirstName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingFirstName
		{
			get
			{
				return this._ShippingFirstName;
			}
			set
			{
				if ((this._ShippingFirstName != value))
				{
					this.SendPropertyChanging();
					this._ShippingFirstName = value;
					this.SendPropertyChanged("ShippingFirstName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingLastName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingLastName
		{
			get
			{
				return this._ShippingLastName;
			}
			set
			{
				if ((this._ShippingLastName != value))
				{
					this.SendPropertyChanging();
					this._ShippingLastName = value;
					this.SendPropertyChanged("ShippingLastName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingPhoneNumber", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string ShippingPhoneNumber
		{
			get
			{
				return this._ShippingPhoneNumber;
			}
			set
			{
				if ((this._ShippingPhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._ShippingPhoneNumber = value;
					this.SendPropertyChanged("ShippingPhoneNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingEmail", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string ShippingEmail
		{
			get
			{
				return this._ShippingEmail;
			}
			set
			{
				if ((this._ShippingEmail != value))
				{
					this.SendPropertyChanging();
					this._ShippingEmail = value;
					this.SendPropertyChanged("ShippingEmail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingCompany", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ShippingCompany
		{
			get
			{
				return this._ShippingCompany;
			}
			set
			{
				if ((this._ShippingCompany != value))
				{
					this.SendPropertyChanging();
					this._ShippingCompany = value;
					this.SendPropertyChanged("ShippingCompany");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingAddress1", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingAddress1
		{
			get
			{
				return this._ShippingAddress1;
			}
			set
			{
				if ((this._ShippingAddress1 != value))
				{
					this.SendPropertyChanging();
					this._ShippingAddress1 = value;
					this.SendPropertyChanged("ShippingAddress1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingAddress2", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingAddress2
		{
			get
			{
				return this._ShippingAddress2;
			}
			set
			{
				if ((this._ShippingAddress2 != value))
				{
					this.SendPropertyChanging();
					this._ShippingAddress2 = value;
					this.SendPropertyChanged("ShippingAddress2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingCity", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingCity
		{
			get
			{
				return this._ShippingCity;
			}
			set
			{
				if ((this._ShippingCity != value))
				{
					this.SendPropertyChanging();
					this._ShippingCity = value;
					this.SendPropertyChanged("ShippingCity");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingRegion", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingRegion
		{
			get
			{
				return this._ShippingRegion;
			}
			set
			{
				if ((this._ShippingRegion != value))
				{
					this.SendPropertyChanging();
					this._ShippingRegion = value;
					this.SendPropertyChanged("ShippingRegion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingPostalCode", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string ShippingPostalCode
		{
			get
			{
				return this._ShippingPostalCode;
			}
			set
			{
				if ((this._ShippingPostalCode != value))
				{
					this.SendPropertyChanging();
					this._ShippingPostalCode = value;
					this.SendPropertyChanged("ShippingPostalCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingCountry", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ShippingCountry
		{
			get
			{
				return this._ShippingCountry;
			}
			set
			{
				if ((this._ShippingCountry != value))
				{
					this.SendPropertyChanging();
					this._ShippingCountry = value;
					this.SendPropertyChanged("ShippingCountry");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> PaymentPlanID
		{
			get
			{
				return this._PaymentPlanID;
			}
			set
			{
				if ((this._PaymentPlanID != value))
				{
					if (this._tw_PaymentPlan.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaymentPlanID = value;
					this.SendPropertyChanged("PaymentPlanID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceDescription", DbType="NVarChar(500)")]
		public string InvoiceDescription
		{
			get
			{
				return this._InvoiceDescription;
			}
			set
			{
				if ((this._InvoiceDescription != value))
				{
					this.SendPropertyChanging();
					this._InvoiceDescription = value;
					this.SendPropertyChanged("InvoiceDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> FamilyID
		{
			get
			{
				return this._FamilyID;
			}
			set
			{
				if ((this._FamilyID != value))
				{
					if (this._tw_Family.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FamilyID = value;
					this.SendPropertyChanged("FamilyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingInvoiceContactInformationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> BillingInvoiceContactInformationID
		{
			get
			{
				return this._BillingInvoiceContactInformationID;
			}
			set
			{
				if ((this._BillingInvoiceContactInformationID != value))
				{
					if (this._tw_InvoiceContactInformation.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._BillingInvoiceContactInformationID = value;
					this.SendPropertyChanged("BillingInvoiceContactInformationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingInvoiceContactInformationID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ShippingInvoiceContactInformationID
		{
			get
			{
				return this._ShippingInvoiceContactInformationID;
			}
			set
			{
				if ((this._ShippingInvoiceContactInformationID != value))
				{
					if (this._tw_InvoiceContactInformation1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ShippingInvoiceContactInformationID = value;
					this.SendPropertyChanged("ShippingInvoiceContactInformationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCreditMemo", DbType="Bit NOT NULL")]
		public bool IsCreditMemo
		{
			get
			{
				return this._IsCreditMemo;
			}
			set
			{
				if ((this._IsCreditMemo != value))
				{
					this.SendPropertyChanging();
					this._IsCreditMemo = value;
					this.SendPropertyChanged("IsCreditMemo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TypeCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string TypeCode
		{
			get
			{
				return this._TypeCode;
			}
			set
			{
				if ((this._TypeCode != value))
				{
					this.SendPropertyChanging();
					this._TypeCode = value;
					this.SendPropertyChanged("TypeCode");
				}
			}
		}
		#endregion
		
		#region Children
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_PaymentAppliedToInvoice", Storage="_tw_PaymentAppliedToInvoices", ThisKey="InvoiceID", OtherKey="InvoiceID")]
		public EntitySet<tw_PaymentAppliedToInvoice> tw_PaymentAppliedToInvoices
		{
			get
			{
				return this._tw_PaymentAppliedToInvoices;
			}
			set
			{
				this._tw_PaymentAppliedToInvoices.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_LeadContract", Storage="_tw_LeadContracts", ThisKey="InvoiceID", OtherKey="InvoiceID")]
		public EntitySet<tw_LeadContract> tw_LeadContracts
		{
			get
			{
				return this._tw_LeadContracts;
			}
			set
			{
				this._tw_LeadContracts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_LeadContract1", Storage="_tw_LeadContracts1", ThisKey="InvoiceID", OtherKey="TuitionInsuranceInvoiceID")]
		public EntitySet<tw_LeadContract> tw_LeadContracts1
		{
			get
			{
				return this._tw_LeadContracts1;
			}
			set
			{
				this._tw_LeadContracts1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_InvoiceLineItem", Storage="_tw_InvoiceLineItems", ThisKey="InvoiceID", OtherKey="InvoiceID")]
		public EntitySet<tw_InvoiceLineItem> tw_InvoiceLineItems
		{
			get
			{
				return this._tw_InvoiceLineItems;
			}
			set
			{
				this._tw_InvoiceLineItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_PaymentSchedule", Storage="_tw_PaymentSchedules", ThisKey="InvoiceID", OtherKey="InvoiceID")]
		public EntitySet<tw_PaymentSchedule> tw_PaymentSchedules
		{
			get
			{
				return this._tw_PaymentSchedules;
			}
			set
			{
				this._tw_PaymentSchedules.Assign(value);
			}
		}

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "tw_Invoice_tw_Donation", Storage = "_tw_Donations", ThisKey = "InvoiceID", OtherKey = "InvoiceID")]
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
		#endregion
		
		#region Parents
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_Invoice", Storage="_tw_Family", ThisKey="FamilyID", OtherKey="FamilyID", IsForeignKey=true)]
		public tw_Family tw_Family
		{
			get
			{
				return this._tw_Family.Entity;
			}
			set
			{
				tw_Family previousValue = this._tw_Family.Entity;
				if (((previousValue != value) 
							|| (this._tw_Family.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Family.Entity = null;
						previousValue.tw_Invoices.Remove(this);
					}
					this._tw_Family.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices.Add(this);
						this._FamilyID = value.FamilyID;
					}
					else
					{
						this._FamilyID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Family");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_Invoice", Storage="_tw_InvoiceContactInformation", ThisKey="BillingInvoiceContactInformationID", OtherKey="InvoiceContactInformationID", IsForeignKey=true)]
		public tw_InvoiceContactInformation tw_InvoiceContactInformation
		{
			get
			{
				return this._tw_InvoiceContactInformation.Entity;
			}
			set
			{
				tw_InvoiceContactInformation previousValue = this._tw_InvoiceContactInformation.Entity;
				if (((previousValue != value) 
							|| (this._tw_InvoiceContactInformation.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_InvoiceContactInformation.Entity = null;
						previousValue.tw_Invoices.Remove(this);
					}
					this._tw_InvoiceContactInformation.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices.Add(this);
						this._BillingInvoiceContactInformationID = value.InvoiceContactInformationID;
					}
					else
					{
						this._BillingInvoiceContactInformationID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_InvoiceContactInformation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_Invoice1", Storage="_tw_InvoiceContactInformation1", ThisKey="ShippingInvoiceContactInformationID", OtherKey="InvoiceContactInformationID", IsForeignKey=true)]
		public tw_InvoiceContactInformation tw_InvoiceContactInformation1
		{
			get
			{
				return this._tw_InvoiceContactInformation1.Entity;
			}
			set
			{
				tw_InvoiceContactInformation previousValue = this._tw_InvoiceContactInformation1.Entity;
				if (((previousValue != value) 
							|| (this._tw_InvoiceContactInformation1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_InvoiceContactInformation1.Entity = null;
						previousValue.tw_Invoices1.Remove(this);
					}
					this._tw_InvoiceContactInformation1.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices1.Add(this);
						this._ShippingInvoiceContactInformationID = value.InvoiceContactInformationID;
					}
					else
					{
						this._ShippingInvoiceContactInformationID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_InvoiceContactInformation1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlan_tw_Invoice", Storage="_tw_PaymentPlan", ThisKey="PaymentPlanID", OtherKey="PaymentPlanID", IsForeignKey=true)]
		public tw_PaymentPlan tw_PaymentPlan
		{
			get
			{
				return this._tw_PaymentPlan.Entity;
			}
			set
			{
				tw_PaymentPlan previousValue = this._tw_PaymentPlan.Entity;
				if (((previousValue != value) 
							|| (this._tw_PaymentPlan.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_PaymentPlan.Entity = null;
						previousValue.tw_Invoices.Remove(this);
					}
					this._tw_PaymentPlan.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices.Add(this);
						this._PaymentPlanID = value.PaymentPlanID;
					}
					else
					{
						this._PaymentPlanID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_PaymentPlan");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Invoice", Storage="_tw_SystemClass", ThisKey="OwnerSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_Invoices.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices.Add(this);
						this._OwnerSystemClassID = value.SystemClassID;
					}
					else
					{
						this._OwnerSystemClassID = default(int);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Invoice", Storage="_tw_Template", ThisKey="StatementTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template
		{
			get
			{
				return this._tw_Template.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template.Entity = null;
						previousValue.tw_Invoices.Remove(this);
					}
					this._tw_Template.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices.Add(this);
						this._StatementTemplateID = value.TemplateID;
					}
					else
					{
						this._StatementTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Invoice1", Storage="_tw_Template1", ThisKey="InvoiceTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
		public tw_Template tw_Template1
		{
			get
			{
				return this._tw_Template1.Entity;
			}
			set
			{
				tw_Template previousValue = this._tw_Template1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Template1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Template1.Entity = null;
						previousValue.tw_Invoices1.Remove(this);
					}
					this._tw_Template1.Entity = value;
					if ((value != null))
					{
						value.tw_Invoices1.Add(this);
						this._InvoiceTemplateID = value.TemplateID;
					}
					else
					{
						this._InvoiceTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template1");
				}
			}
		}
		#endregion
		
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

        #region Attachment handlers
        private void attach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_Invoice = this;
        }
		
		private void detach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = null;
		}
		
		private void attach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = this;
		}
		
		private void detach_tw_LeadContracts(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = null;
		}
		
		private void attach_tw_LeadContracts1(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice1 = this;
		}
		
		private void detach_tw_LeadContracts1(tw_LeadContract entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice1 = null;
		}
		
		private void attach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = this;
		}
		
		private void detach_tw_InvoiceLineItems(tw_InvoiceLineItem entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = null;
		}
		
		private void attach_tw_PaymentSchedules(tw_PaymentSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = this;
		}
		
		private void detach_tw_PaymentSchedules(tw_PaymentSchedule entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = null;
		}
		
		private void attach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = this;
		}
		
		private void detach_tw_Donations(tw_Donation entity)
		{
			this.SendPropertyChanging();
			entity.tw_Invoice = null;
		}
		#endregion
	}
}
#pragma warning restore 1591

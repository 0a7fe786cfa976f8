/*
 * Defines invoice contact information: a GUID-keyed name, phone, email, company and postal
 * address, optionally linked to a family, mapped to tw_InvoiceContactInformation through the
 * platform base class. App supplies CRUD operations, Full is the extended form it works with, and
 * the picklist names a view type. Its CascadingDelete handler does not cascade. It refuses
 * deletion while any invoice uses the record as billing or shipping contact, or any external
 * payment profile refers to it, adding one exception result per referencing group. The type has no
 * system class id, and asking for one throws.
 */
namespace Galsanex.Platform.Application
{
	using Galsanex.Platform.Application.Data;
	using System;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Web.Security;
	using System.Web.Configuration;
	using System.Transactions;
	using System.Data.Linq;
	using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Datasources;
    using System.Collections.Generic;


    [CascadingDelete]
	[Serializable]
	public class InvoiceContactInformation : GalsanexPlatformObject<InvoiceContactInformation, tw_InvoiceContactInformation>
	{

		/// <summary>
		/// New records get a fresh key, which is hidden and disabled in generated forms.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.New), IsRequired()]
		[NiceName("Invoice Contact Information"), Sortable, DataField(), DoNotEncode(), Hidden(), Disabled()]
		public System.Guid InvoiceContactInformationID { get; set; }

		/// <summary>
		/// Nullable and not required, so a contact can exist without a family.
		/// </summary>
		[NiceName("Family"), Sortable, DataField(), DoNotEncode()]
		public System.Guid? FamilyID { get; set; }

		/// <summary>
		/// The name, phone, email and address fields are all required, start as empty strings and
		/// are searchable. Their limit is 100 characters, except phone at 50, email at 255 and
		/// postal code at 10.
		/// </summary>
		[IsRequired()]
		[NiceName("First Name"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String FirstName { get; set; }

		[IsRequired()]
		[NiceName("Last Name"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String LastName { get; set; }

		[IsRequired()]
		[NiceName("Phone Number"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(50), NewValue("")]
		public String PhoneNumber { get; set; }

		[IsRequired()]
		[NiceName("Email"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(255), NewValue("")]
		public String Email { get; set; }

		/// <summary>
		/// Company has no declared length and is edited as a text area. Unlike the fields around
		/// it, it is not sortable.
		/// </summary>
		[IsRequired()]
		[NiceName("Company"), DataField(), DoNotEncode(), Searchable(), IsTextArea()]
		[NewValue("")]
		public String Company { get; set; }

		[IsRequired()]
		[NiceName("Address1"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String Address1 { get; set; }

		/// <summary>
		/// Address2 is required just like Address1, and it starts as an empty string.
		/// </summary>
		[IsRequired()]
		[NiceName("Address2"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String Address2 { get; set; }

		[IsRequired()]
		[NiceName("City"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String City { get; set; }

		[IsRequired()]
		[NiceName("Region"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String Region { get; set; }

		/// <summary>
		/// Postal code is capped at 10 characters, the shortest limit on this type.
		/// </summary>
		[IsRequired()]
		[NiceName("Postal Code"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(10), NewValue("")]
		public String PostalCode { get; set; }

		[IsRequired()]
		[NiceName("Country"), Sortable, DataField(), DoNotEncode(), Searchable()]
		[StringLength(100), NewValue("")]
		public String Country { get; set; }

		/// <summary>
		/// The audit times start at the current time and are disabled; the user ids beside them are
		/// nullable.
		/// </summary>
		[IsRequired()]
		[NiceName("Created"), Sortable, DataField(), DoNotEncode(), Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField(), DoNotEncode(), Disabled()]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified"), Sortable, DataField(), DoNotEncode(), Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField(), DoNotEncode(), Disabled()]
		public System.Guid? ModifiedBy { get; set; }


		#region Constructors
		public InvoiceContactInformation()
			: base()
		{
		}

		public InvoiceContactInformation(Data.tw_InvoiceContactInformation obj)
			: base(obj)
		{
		}
		#endregion

		#region Data Context Logic

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows ten hours per command.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout=36000};
        }

        protected static PlatformDataContext NewDataContext
        {
            // A temporary instance is built because this static property cannot call the instance
            // method directly.
            get { return new InvoiceContactInformation().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region SystemClassID

        public override int GetSystemClassId()
        {
            // There is no id to return, so any caller asking for the system class id gets this
            // exception.
            throw new Exception("The type InvoiceContactInformation does not have its SystemClassId set!");
        }

        #endregion

        #region Informational

        public override string SecurableName
        {
            get { return "InvoiceContactInformation"; }
        }

        #endregion

        #region Application Logic

        /// <summary>
        /// All CRUD behaviour comes from the generic base, with a Guid key and Full as the returned
        /// form.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<InvoiceContactInformation, tw_InvoiceContactInformation, InvoiceContactInformation.Full, System.Guid, InvoiceContactInformation.App>
        {

        }

        #endregion

        #region SystemFilters

        public class SystemFilters
        {

        }

        #endregion

        #region Cascading Deletes

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Confirmed is not consulted, so a referenced record is blocked whether or not the
            /// user confirmed.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                var obj = to_delete as InvoiceContactInformation;
                // Anything that is not an InvoiceContactInformation, null included, passes without
                // checks.
                if (obj == null) return results;

            
                // The three lookups share one read-committed scope, which is completed only if no
                // check failed.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    String warning_message = "";
            
        
                    // An invoice can point at this record as billing contact and separately as
                    // shipping contact, so both lookups are needed. An invoice using it for both
                    // is counted in each.
                    var Invoices_1 = Galsanex.Platform.Application.Invoice.App.GetByBillingInvoiceContactInformationID(obj.InvoiceContactInformationID);
        
                    if(Invoices_1 != null && Invoices_1.TotalRecords>0)
                    {
                        // Example: 2 invoices using it for billing add "Cannot delete because
                        // <b>2</b> Invoices are using this Invoice Contact Informations for
                        // Billing Invoice Contact Information".
                        results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Invoices are using this Invoice Contact Informations for {1}", Invoices_1.TotalRecords,"Billing Invoice Contact Information")); ;
                    }
        
                    var Invoices_2 = Galsanex.Platform.Application.Invoice.App.GetByShippingInvoiceContactInformationID(obj.InvoiceContactInformationID);
        
                    if(Invoices_2 != null && Invoices_2.TotalRecords>0)
                    {
                        results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Invoices are using this Invoice Contact Informations for {1}", Invoices_2.TotalRecords,"Shipping Invoice Contact Information")); ;
                    }
        
                    // External payment profiles are the third reference checked. The checks keep
                    // going after a failure, so the caller sees every blocking group at once.
                    var ExternalPaymentProfiles = Galsanex.Platform.Application.ExternalPaymentProfile.App.GetByInvoiceContactInformationID(obj.InvoiceContactInformationID);
        
                    if(ExternalPaymentProfiles != null && ExternalPaymentProfiles.TotalRecords>0)
                    {
                        results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> External Payment Profiles are using this Invoice Contact Informations for {1}", ExternalPaymentProfiles.TotalRecords,"Invoice Contact Information")); ;
                    }
        

                    if (!String.IsNullOrEmpty(warning_message) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Delete_Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning_message });

                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }

        }

		#endregion

        #region Complete Representation

        [XmlType(TypeName = "InvoiceContactInformationFull", Namespace = "https://www.jalmevo.com/schemas/InvoiceContactInformationFull")]
        [Serializable]
        public class Full : InvoiceContactInformation, IExtend<InvoiceContactInformation, InvoiceContactInformation.Full>
        {

            public Full()
            {


            }

            public Full(Object obj)
            {

                // A single object is wrapped in a one-element array, so both constructors share
                // one Apply call that targets this instance.
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new Object[] { obj });

            }

            public Full(Object[] args)
            {

                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);

            }



        }
        #endregion 


        #region PickLists

        public class InvoiceContactInformationPickList : Galsanex.Common.Admin.Views.PickList
        {

            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var d = key as ParameterDictionary;





                // Returns null for any key, so this picklist lists nothing itself.
                return null;
            }

            public override Type OperatingOnType
            {
                get { return typeof(Galsanex.Platform.Application.InvoiceContactInformation); }
                // Assignments are discarded; the getter always reports InvoiceContactInformation.
                set { }
            }

            public override Type FinderType
            {
                // The view type used when searching for records to pick.
                get { return typeof(Galsanex.Platform.Application.Views.InvoiceContactInformationView); }
            }
        }

        #endregion

	}


}

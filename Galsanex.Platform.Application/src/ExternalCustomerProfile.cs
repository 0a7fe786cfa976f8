/*
 * Ties a person to a customer profile kept at the payment gateway and stores it as a database row,
 * with App holding the queries and the gateway work. GetOrCreateWithPaymentObject calls
 * GetOrCreateAuthnetCustomerProfile, which reuses a profile row that already has a gateway id or
 * else creates one at the gateway and saves it. It then adds a card or bank account at the gateway
 * and records it as an ExternalPaymentProfile row. Both steps share the caller's
 * AuthnetCustomerProfileTransaction and report gateway errors as validation results instead of
 * throwing. Full adds person names, an address and plan and payment profile lists that callers
 * fill in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A person's customer profile at the payment gateway (Authorize.Net CIM); its saved payment
    /// methods are the ExternalPaymentProfile rows under it.
    /// </summary>
    public partial class ExternalCustomerProfile : GalsanexPlatformObject<ExternalCustomerProfile, tw_ExternalCustomerProfile>
    {
        /// <summary>
        /// Written into ExternalSystemCode as the new-row value and again on every profile that
        /// GetOrCreateAuthnetCustomerProfile creates.
        /// </summary>
        public const string AUTHORIZE_NET_SYSTEM_CODE = "AuthorizeNet";

        public class ExternalCustomerProfilePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Lists every profile from an unfiltered Search, labelled "Firstname Lastname" and
                // valued by the row key; the names come from the selections added in
                // AdditionalSelections.
                return App.Search().Select(x => new PickListItem(string.Format("{0} {1}", x.Firstname, x.Lastname), x.ExternalCustomerProfileID.ToString())).ToList();
            }

            /// <summary>
            /// The setter ignores what it is given, so the type cannot be changed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ExternalCustomerProfile); } set { } }
            public override Type FinderType { get { return typeof(Views.ExternalCustomerProfileView); } }
        }

        #region fields
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("External Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid ExternalCustomerProfileID { get; set; }

        /// <summary>
        /// The gateway's own customer profile id; GetOrCreateAuthnetCustomerProfile treats a row
        /// whose value is null or empty as having no gateway profile.
        /// </summary>
        [NiceName("Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string CustomerProfileID { get; set; }

        [NiceName("JalmeVo Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string JalmeVoCustomerProfileID { get; set; }

        /// <summary>
        /// A person may have several rows; lookups by person take the first one that has a gateway
        /// id.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Set)]
        [ForeignKey(typeof(Person), "Lastname", "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        [NiceName("External System Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(AUTHORIZE_NET_SYSTEM_CODE)]
        public string ExternalSystemCode { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }
        #endregion

        public ExternalCustomerProfile() : base() { }
        public ExternalCustomerProfile(tw_ExternalCustomerProfile obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command to run for 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// Builds a throwaway instance only to reach the instance GetDataContext; callers own the
        /// context and dispose it with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new ExternalCustomerProfile().GetDataContext() as PlatformDataContext; } }

        public override int GetSystemClassId()
        {
            // Any call throws, so nothing may depend on a class id for this type.
            throw new Exception("The type ExternalCustomerProfile does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "ExternalCustomerProfile";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<ExternalCustomerProfile, tw_ExternalCustomerProfile, Full, System.Guid, App>
        {
            /// <summary>
            /// The keys match the Full properties Firstname and Lastname, and both are read through
            /// the joined person row.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_ExternalCustomerProfile, object>>> AdditionalSelections(DataContext Context)
            {
                var ret = base.AdditionalSelections(Context);
                ret.Add("Firstname", x => x.tw_Person.Firstname);
                ret.Add("Lastname", x => x.tw_Person.Lastname);
                return ret;
            }

            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                // A null modifier is replaced; a modifier the caller passes in gets the PersonID
                // filter added to it and keeps it afterwards.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
                return Search(modifier);
            }

            public static List<Full> GetCustomerProfileForPersonIDList(List<Guid> PersonIDs)
            {
                using (var ctx = NewDataContext)
                {
                    // ToList runs inside the using block because the query is deferred and would
                    // fail once the context is disposed. Contains becomes a SQL IN over the given
                    // IDs, and an empty list gives an empty result.
                    return search_query(ctx).Where(x => PersonIDs.Contains(x.PersonID)).ToList();
                }
            }

            /// <summary>
            /// The logged-in portal person's customer profiles; none when nobody is logged in.
            /// </summary>
            public static PagedResult<Full> GetForLoggedIn(QueryModifier modifier = null)
            {
                var person = Person.App.GetLoggedInPersonIfPortal();
                // Nobody logged in as a portal person gives an empty page instead of every
                // profile.
                if (person == null)
                    return new PagedResult<Full> { PagedData = new List<Full>() };
                return GetByPersonID(person.PersonID, modifier);
            }

            /// <summary>
            /// Customer profiles, each with its saved payment profiles.
            /// </summary>
            public static PagedResult<Full> GetWithPaymentProfiles(QueryModifier modifier = null)
            {
                var ret = Search(modifier);
                // One extra query per profile on the page: ten profiles cost ten more lookups.
                foreach (var cp in ret)
                    cp.PaymentProfiles = ExternalPaymentProfile.App.GetByExternalCustomerProfileID(cp.ExternalCustomerProfileID).PagedData;
                return ret;
            }

            /// <summary>
            /// Gives the profile the payment plans that a replacement payment method may take
            /// over, when the caller has not already chosen them.
            /// </summary>
            public static Full PopulatePaymentPlansForReplace(Full CustomerProfile, List<PaymentPlan.Full> PaymentPlans)
            {
                // Only a null list is replaced, so an empty list the caller has already set is
                // kept as it is.
                if (CustomerProfile.PaymentPlans == null)
                    CustomerProfile.PaymentPlans = PaymentPlans ?? new List<PaymentPlan.Full>();
                return CustomerProfile;
            }

            /// <summary>
            /// Finds the person's gateway customer profile, or creates one at the gateway and saves
            /// it. A created profile is recorded on the transaction, so a caller that fails later
            /// can cancel it.
            /// </summary>
            public static ValidationResultCollection GetOrCreateAuthnetCustomerProfile(ref AuthnetCustomerProfileTransaction Transaction, Guid PersonID, string Email, out Full CustomerProfile)
            {
                var ret = ValidationResultCollection.Success;
                // Rows with an empty gateway id are skipped, so such a person gets a new gateway
                // profile instead of reusing the row.
                CustomerProfile = GetByPersonID(PersonID).FirstOrDefault(x => !string.IsNullOrEmpty(x.CustomerProfileID));
                if (CustomerProfile != null)
                    return ret;

                var person = Person.App.Get(PersonID);
                if (person == null)
                {
                    // The failure is returned before any gateway call, so nothing is created
                    // remotely.
                    ret.AddResult("PersonID", "No person was found");
                    return ret;
                }

                var cim = Transaction.Transaction;
                string profileID = null;
                try
                {
                    // The customer name is first and last name joined with a space, and the person
                    // key goes in as text.
                    profileID = CustomerProfileActions.CreateNewCustomer(ref cim, Email, person.Firstname + " " + person.Lastname, PersonID.ToString(), false, null);
                }
                catch (Exception ex)
                {
                    // A gateway exception becomes a result under the key "Authorize.Net", and no
                    // local row is written.
                    ret.AddResult("Authorize.Net", ex.Message);
                    return ret;
                }

                // The gateway id and system code are set before Update, which saves the row.
                var profile = App.New(new ParameterDictionary().AddTo("PersonID", PersonID));
                profile.CustomerProfileID = profileID;
                profile.ExternalSystemCode = AUTHORIZE_NET_SYSTEM_CODE;
                ret += App.Update(profile);
                // CustomerProfile is reloaded only after a successful save; on failure it stays
                // null, although the gateway profile already exists.
                if (ret.WasSuccessful)
                    CustomerProfile = App.GetFull(profile.ExternalCustomerProfileID);
                return ret;
            }

            public static ValidationResultCollection GetOrCreateWithPaymentObject(ref AuthnetCustomerProfileTransaction Transaction, Guid PersonID, PaymentOptionsShape PaymentOptions, out ExternalPaymentProfile.Full PaymentProfile)
            {
                // The two derived billing names fill the last two address arguments, and the
                // second address line is passed as null.
                var names = PaymentOptions.DeriveBillingFirstAndLast();
                var data = new TransactionData();
                data.ApplyAddress(PaymentOptions.BillingAddressLine1, null, PaymentOptions.BillingCity, PaymentOptions.BillingRegion,
                    PaymentOptions.BillingPostalCode, PaymentOptions.BillingCountryCode, names.Item1, names.Item2);
                return GetOrCreateWithPaymentObject(ref Transaction, PersonID, PaymentOptions, data, out PaymentProfile);
            }

            /// <summary>
            /// Saves the card or eCheck of the payment options as a payment profile under the
            /// person's customer profile (created when missing), at the gateway and here.
            /// </summary>
            public static ValidationResultCollection GetOrCreateWithPaymentObject(ref AuthnetCustomerProfileTransaction Transaction, Guid PersonID, PaymentOptionsShape PaymentOptions, TransactionData Data, out ExternalPaymentProfile.Full PaymentProfile)
            {
                PaymentProfile = null;
                Full customer;
                // With no TransactionData the profile is looked up or created with a null email.
                var ret = GetOrCreateAuthnetCustomerProfile(ref Transaction, PersonID, Data == null ? null : Data.EmailAddress, out customer);
                // Also stops on a successful result with no profile, so the gateway is never asked
                // to add a payment method without a customer id.
                if (!ret.WasSuccessful || customer == null)
                    return ret;

                var cim = Transaction.Transaction;
                string paymentProfileID = null;
                string quick;
                string subType;
                try
                {
                    // Only the exact, case-sensitive text "eCheck" takes the bank account path;
                    // any other type is sent as a card.
                    if (PaymentOptions.OnlinePaymentType == "eCheck")
                    {
                        paymentProfileID = CustomerProfileActions.AddeCheckToCustomer(ref cim, customer.CustomerProfileID, PaymentOptions.eCheckTypeOfAccount,
                            PaymentOptions.eCheckRoutingNumber, PaymentOptions.eCheckAccountNumber, PaymentOptions.eCheckNameOnAccount, PaymentOptions.eCheckBankName, Data, false);
                        // Account number 123456789 is stored as XXXX6789.
                        quick = LastFour(PaymentOptions.eCheckAccountNumber);
                        subType = PaymentOptions.eCheckTypeOfAccount;
                    }
                    else
                    {
                        paymentProfileID = CustomerProfileActions.AddCreditCardToCustomer(ref cim, customer.CustomerProfileID, PaymentOptions.CardNumber,
                            PaymentOptions.ExpiryMonth ?? 0, PaymentOptions.ExpiryYear ?? 0, PaymentOptions.CVV2, Data, false);
                        quick = LastFour(PaymentOptions.CardNumber);
                        subType = PaymentOptions.OnlinePaymentType;
                    }
                }
                catch (Exception ex)
                {
                    ret.AddResult("Authorize.Net", ex.Message);
                    return ret;
                }

                var epp = ExternalPaymentProfile.App.NewWithExternalCustomerProfileID(customer.ExternalCustomerProfileID);
                epp.PaymentProfileID = paymentProfileID;
                epp.TypeOfPayment = PaymentOptions.OnlinePaymentType;
                epp.SubType = subType;
                epp.QuickIdentifier = quick;
                epp.Nickname = PaymentOptions.Nickname;
                // Checked before the new row is saved, so a person's first saved payment method
                // becomes the default and later ones do not.
                epp.Default = !ExternalPaymentProfile.App.PersonHasPaymentProfiles(PersonID);
                ret += ExternalPaymentProfile.App.Update(epp);
                if (ret.WasSuccessful)
                    PaymentProfile = ExternalPaymentProfile.App.GetWithCustomerProfile(epp.ExternalPaymentProfileID);
                return ret;
            }

            /// <summary>
            /// Null or empty input comes back unchanged; a number shorter than four characters is
            /// kept whole, so "12" gives "XXXX12".
            /// </summary>
            private static string LastFour(string Number)
            {
                if (string.IsNullOrEmpty(Number)) return Number;
                return "XXXX" + (Number.Length >= 4 ? Number.Substring(Number.Length - 4) : Number);
            }
        }

        /// <summary>
        /// Fixes the XML element type name and namespace used when this shape is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlType("ExternalCustomerProfileFull", Namespace = "https://www.schemas.example/schemas/ExternalCustomerProfileFull")]
        public class Full : ExternalCustomerProfile, IExtend<ExternalCustomerProfile, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// ApplicationCommon.Apply copies the members from the given object or objects onto
            /// this instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Filled through the "PersonTitle" name given in the ForeignKey attribute on PersonID.
            /// </summary>
            [DataField]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            /// <summary>
            /// Firstname and Lastname are filled from the "Firstname" and "Lastname" selections
            /// that AdditionalSelections adds.
            /// </summary>
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string DefaultAddressTitle { get; set; }
            public Address DefaultAddress { get; set; }
            public bool UseDefaultAddress { get; set; }
            public bool DisableSavePaymentMethodForLater { get; set; }
            public Guid? ReplacedByExternalPaymentProfileID { get; set; }
            /// <summary>
            /// Set by PopulatePaymentPlansForReplace when it is still null.
            /// </summary>
            public List<PaymentPlan.Full> PaymentPlans { get; set; }
            /// <summary>
            /// Set by GetWithPaymentProfiles; it stays null on profiles loaded any other way.
            /// </summary>
            public List<ExternalPaymentProfile.Full> PaymentProfiles { get; set; }
        }
    }
}

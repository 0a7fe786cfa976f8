/*
 * Gathers a quick-entry company and writes it out as several linked records inside one
 * read-committed transaction. Save first saves the Company and copies its ID back, then hangs the
 * custom data, email, work phone, address and tag on that ID and the company's system class. Every
 * step after the company runs only while all earlier results succeeded, and the transaction is
 * completed only when everything succeeded, so a failure part way leaves nothing saved.
 */
using System;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The quick-entry company QuickCompanyView binds: a company with its custom data, email,
    /// work number, address and one tag, saved together.
    /// </summary>
    public class QuickCompany
    {
        public Guid CompanyID { get; set; }
        public string Title { get; set; }
        public bool DoNotSolicit { get; set; }
        public string Email { get; set; }
        public string PhoneNumberWork { get; set; }
        public string Website { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public Guid? TagID { get; set; }
        /// <summary>
        /// Values for the company's custom data; Save uses them only when non-null and when the
        /// client setting names a metadata group.
        /// </summary>
        public ParameterDictionary MetaDatas { get; set; }

        /// <summary>A blank form carrying a new company's defaults and CompanyID.</summary>
        public static QuickCompany GetNew()
        {
            QuickCompany qc = new QuickCompany();
            // Copies matching properties from a freshly made Company, so the form carries that
            // company's defaults and CompanyID.
            qc.CopyProperties(Company.App.New());
            return qc;
        }

        /// <summary>
        /// Saves the company under the form's CompanyID with its custom data (when the client
        /// setting names a group), then the email, work number, address and tag; nothing is kept
        /// unless all succeed.
        /// </summary>
        public ValidationResultCollection Save()
        {
            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                Company company = Company.App.New();
                // An empty form ID keeps the ID the new Company came with; any other ID is used
                // for this company.
                if (CompanyID != Guid.Empty) company.CompanyID = CompanyID;
                company.Title = Title;
                company.Website = Website;
                company.DoNotSolicit = DoNotSolicit;
                ValidationResultCollection result = Company.App.Update(company);
                // Writing the saved ID back lets every later step, and the caller, use the same
                // company ID.
                CompanyID = company.CompanyID;
                // The company's system class is paired with its ID to own the email, phone,
                // address and tag records.
                int sc = company.GetSystemClassId();

                if (result.WasSuccessful && MetaDatas != null)
                {
                    Guid? groupID = ClientSettingBase<Guid?, ClientSettings.CompanySystemMetaDataGroupID>.GetValue();
                    if (groupID.HasValue)
                        result += MetaDataValue.App.ValidateAndReconcile(CompanyID, sc, null, groupID.Value, MetaDatas, false);
                }
                // A null or empty Email skips this step; otherwise the address is trimmed before
                // saving.
                if (result.WasSuccessful && !string.IsNullOrEmpty(Email))
                {
                    EmailAddress email = EmailAddress.App.New(CompanyID, sc);
                    email.Email = Email.Trim();
                    result += EmailAddress.App.Update(email);
                }
                // The phone is reconciled under the type found by GetOrCreateByTitle with the
                // title "Work".
                if (result.WasSuccessful && !string.IsNullOrEmpty(PhoneNumberWork))
                    result += PhoneNumber.App.ReconcileNumberFor(CompanyID, sc, PhoneNumberWork, PhoneNumberType.App.GetOrCreateByTitle("Work").PhoneNumberTypeID);
                // The address is saved when any of Address1, City or PostalCode is filled;
                // Address2, Region or CountryCode alone do not create one.
                if (result.WasSuccessful && (!string.IsNullOrEmpty(Address1) || !string.IsNullOrEmpty(City) || !string.IsNullOrEmpty(PostalCode)))
                {
                    Address address = Address.App.New();
                    address.Address1 = Address1;
                    address.Address2 = Address2;
                    address.City = City;
                    address.Region = Region;
                    address.PostalCode = PostalCode;
                    address.CountryCode = CountryCode;
                    result += Address.App.Update(address);
                    if (result.WasSuccessful)
                        result += AddressJoin.App.Reconcile(CompanyID, sc, address.AddressID, true);
                }
                if (result.WasSuccessful && TagID.HasValue)
                {
                    TagJoin tag = TagJoin.App.New(CompanyID, sc);
                    tag.TagID = TagID.Value;
                    result += TagJoin.App.Update(tag);
                }

                // Without Complete, disposing the scope rolls back the company and everything
                // saved after it.
                if (result.WasSuccessful) scope.Complete();
                return result;
            }
        }
    }
}

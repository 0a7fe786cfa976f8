/*
 * Holds a quick-entry person form and saves it as a person with an optional email, up to three
 * phone numbers and an address link, all inside one read-committed transaction. GetNew fills a
 * blank form from a newly created Person. Save builds a fresh Person and writes back its key. It
 * then adds each optional part only while the combined result is still successful, so the first
 * failure skips every later step. The scope is completed only at the end.
 */
using System;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The quick-entry person QuickPersonView binds: a person with its email, home/cell/work
    /// numbers and either a new household address or an existing one, saved together.
    /// </summary>
    public class QuickPerson
    {
        /// <summary>
        /// Guid.Empty means the person is new. Save replaces it with the key the person update
        /// assigns.
        /// </summary>
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string PhoneNumberHome { get; set; }
        public string PhoneNumberCell { get; set; }
        public string PhoneNumberWork { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Only the exact string "Existing" selects ExistingAddressID. Any other value, null
        /// included, means a new address built from the fields above.
        /// </summary>
        public string AddressChoice { get; set; }
        public Guid? ExistingAddressID { get; set; }

        /// <summary>A blank form carrying a new person's defaults and PersonID.</summary>
        public static QuickPerson GetNew()
        {
            QuickPerson qp = new QuickPerson();
            qp.CopyProperties(Person.App.New());
            return qp;
        }

        /// <summary>
        /// Saves the person under the form's PersonID, then the email, phone numbers and address
        /// joins; nothing is kept unless all succeed.
        /// </summary>
        public ValidationResultCollection Save()
        {
            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                // A fresh Person is built rather than loaded, so only the name fields and gender
                // come from the form. With an empty PersonID, the key from New is kept.
                Person person = Person.App.New();
                if (PersonID != Guid.Empty) person.PersonID = PersonID;
                person.Firstname = Firstname;
                person.Lastname = Lastname;
                person.Gender = Gender;
                ValidationResultCollection result = Person.App.Update(person);
                // Written back before the child rows, so the email, phones and address join attach
                // to the saved person. A second Save call updates that person instead of creating
                // another one.
                PersonID = person.PersonID;
                // The parent's system class id is passed with PersonID to every child row below.
                int sc = person.GetSystemClassId();

                // A null or empty Email skips this step. A non-empty one is trimmed before it is
                // stored.
                if (result.WasSuccessful && !string.IsNullOrEmpty(Email))
                {
                    EmailAddress email = EmailAddress.App.New(PersonID, sc);
                    email.Email = Email.Trim();
                    result += EmailAddress.App.Update(email);
                }
                // Each number is reconciled under its type, whose row is fetched or created by
                // title, for example "Home".
                if (result.WasSuccessful && !string.IsNullOrEmpty(PhoneNumberHome))
                    result += PhoneNumber.App.ReconcileNumberFor(PersonID, sc, PhoneNumberHome, PhoneNumberType.App.GetOrCreateByTitle("Home").PhoneNumberTypeID);
                if (result.WasSuccessful && !string.IsNullOrEmpty(PhoneNumberCell))
                    result += PhoneNumber.App.ReconcileNumberFor(PersonID, sc, PhoneNumberCell, PhoneNumberType.App.GetOrCreateByTitle("Cell").PhoneNumberTypeID);
                if (result.WasSuccessful && !string.IsNullOrEmpty(PhoneNumberWork))
                    result += PhoneNumber.App.ReconcileNumberFor(PersonID, sc, PhoneNumberWork, PhoneNumberType.App.GetOrCreateByTitle("Work").PhoneNumberTypeID);

                if (result.WasSuccessful)
                {
                    if (AddressChoice == "Existing")
                    {
                        // "Existing" without an ExistingAddressID links nothing and still
                        // succeeds.
                        if (ExistingAddressID.HasValue)
                            result += AddressJoin.App.Reconcile(PersonID, sc, ExistingAddressID.Value, true);
                    }
                    else if (!string.IsNullOrEmpty(Address1) || !string.IsNullOrEmpty(City) || !string.IsNullOrEmpty(PostalCode))
                    {
                        // A new address is created only when Address1, City or PostalCode is
                        // non-empty. Address2, Region or CountryCode alone create nothing.
                        Address address = Address.App.New();
                        address.Address1 = Address1;
                        address.Address2 = Address2;
                        address.City = City;
                        address.Region = Region;
                        address.PostalCode = PostalCode;
                        address.CountryCode = CountryCode;
                        result += Address.App.Update(address);
                        // The join uses the AddressID set on the address by its successful update.
                        if (result.WasSuccessful)
                            result += AddressJoin.App.Reconcile(PersonID, sc, address.AddressID, true);
                    }
                }

                // Without Complete, disposing the scope discards everything written above.
                if (result.WasSuccessful) scope.Complete();
                return result;
            }
        }
    }
}

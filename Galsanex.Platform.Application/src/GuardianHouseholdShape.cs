/*
 * Saves a guardian entered on a form for a student: it creates or reuses a person, then links an
 * address, an email and a phone number to that person, and reports problems as a
 * ValidationResultCollection. The public properties hold the form input, and
 * SaveNewStudentGuardian reads them in one pass inside a read-committed TransactionScope. The
 * person step runs first because every later join needs guardian.PersonID. The address, email and
 * phone steps each run only while the collection is still successful. The scope is completed only
 * when all steps succeeded.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class GuardianHouseholdShape
    {
        /// <summary>
        /// Expected to be "New" or "Existing". With "New", Firstname and Lastname create a person;
        /// with "Existing", ExistingPersonID names one. Any other value passes the early checks and
        /// becomes an error result inside the transaction.
        /// </summary>
        public string PersonChoice { get; set; }
        public Guid? ExistingPersonID { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }

        public Guid? ExistingAddressID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Expected to be "New" or "Existing". With "New", an address is built from Address1
        /// through CountryCode; with "Existing", ExistingAddressID is used. Any other value becomes
        /// an error result.
        /// </summary>
        public string AddressChoice { get; set; }

        /// <summary>
        /// Required whenever a guardian is actually saved, and it must map to a known RelativeType.
        /// </summary>
        public Guid? QuickRelativeTypeID { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// When null, a newly created address link sets both ReceiveMail and SendOfficialDocs to
        /// true.
        /// </summary>
        public bool? ReceiveCommunication { get; set; }

        public string Email { get; set; }
        /// <summary>
        /// QuickEmail is used only when Email is null. QuickPhoneNumber is used only when
        /// PhoneNumber is null or empty.
        /// </summary>
        public string QuickEmail { get; set; }
        public string PhoneNumber { get; set; }
        public string QuickPhoneNumber { get; set; }
        public bool UsePrimary { get; set; }

        /// <summary>
        /// Returns Success with both out values null when the row is blank: a New person with no
        /// names, or Existing with no id. Blank guardian rows are therefore skipped, not rejected.
        /// PersonID is set as soon as a person is created or loaded, even if a later step fails.
        /// AddressID is set only when the address steps succeed.
        /// </summary>
        public ValidationResultCollection SaveNewStudentGuardian(Guid StudentPersonID, bool RequireAddress, out Guid? PersonID, out Guid? AddressID)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            PersonID = null;
            AddressID = null;
            //is this a new or existing?
            if (PersonChoice == "New" && string.IsNullOrEmpty(Firstname) && string.IsNullOrEmpty(Lastname))
            {
                //nope, don't do this
                return vrc;
            }
            else if (PersonChoice == "Existing" && !ExistingPersonID.HasValue)
            {
                //nope, don't do this
                return vrc;
            }
            // Checked before any database write, so a missing relation returns one validation
            // result and nothing is saved.
            if (!QuickRelativeTypeID.HasValue) vrc.AddResult("QuickRelativeTypeID", "Please indicate the person's Relation to this inquiry.");
            if (!vrc.WasSuccessful) return vrc;

            RelativeType rt = Galsanex.Platform.Application.RelativeType.App.Get(QuickRelativeTypeID.Value);
            // This runs outside the try below, so an unknown relation id throws to the caller
            // instead of becoming a result.
            if (rt == null) throw new Exception("The relative type GUID provided did not map to a known relation type!");

            PublicLeadContactShape plcs = new PublicLeadContactShape();

            // Exceptions inside the try are added to vrc instead of propagating. The scope is then
            // disposed without Complete.
            using (TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
                try
                {
                    //get to the person
                    Guid? DefaultAddressID = null;
                    Person guardian = null;

                    if (PersonChoice == "New")
                    {
                        guardian = Person.App.New();
                        guardian.Firstname = Firstname;
                        guardian.Lastname = Lastname;
                        guardian.Gender = Gender;
                        vrc += Person.App.Update(guardian);
                    }
                    else if (PersonChoice == "Existing")
                    {
                        guardian = Person.App.Get(ExistingPersonID.Value);
                        // An existing person's gender is filled in only when it is blank; a stored
                        // value is never overwritten.
                        if (string.IsNullOrEmpty(guardian.Gender) && !string.IsNullOrEmpty(Gender))
                        {
                            guardian.Gender = Gender;
                            vrc += Person.App.Update(guardian);
                        }

                        //grab the default address for the person so we can use it if nothing
                        //was specified with the application
                        AddressJoin.Composite comp = AddressJoin.App.GetDefaultForParent(guardian.PersonID);
                        if (comp != null) DefaultAddressID = comp.AddressID;
                    }
                    else
                        throw new Exception("An unknown PersonChoice was encountered: " + PersonChoice);

                    if (guardian != null)
                    {
                        PersonID = guardian.PersonID;
                    }

                    if (vrc.WasSuccessful)
                    {
                        Guid? LeadAddressID = null;
                        //get the address situation
                        if (AddressChoice == "New")
                        {
                            // A new address is saved when Address1 is given or an address is
                            // required. With Address1 empty and RequireAddress false, nothing is
                            // added here and LeadAddressID stays null.
                            if (!string.IsNullOrEmpty(Address1) | RequireAddress)
                            {
                                Address add = Address.App.New();
                                add.SalutationFirstname = guardian.Firstname;
                                add.SalutationLastname = guardian.Lastname;
                                // For a guardian whose Lastname is Smith, this gives "The Smith
                                // Family".
                                add.FamilySalutation = String.Format("The {0} Family", guardian.Lastname);
                                add.Address1 = Address1;
                                add.Address2 = Address2;
                                add.City = City;
                                add.Region = Region;
                                add.PostalCode = PostalCode;
                                add.CountryCode = CountryCode;
                                try
                                {
                                    // Update can throw FoundSimilar when a matching address
                                    // already exists. The catch below then links that address's
                                    // AddressID instead of saving a duplicate.
                                    var valid = Address.App.Update(add);
                                    if (!valid.WasSuccessful)
                                    {
                                        vrc += valid;
                                    }
                                    else LeadAddressID = add.AddressID;
                                }
                                catch (FoundSimilar fs)
                                {
                                    LeadAddressID = fs.SimilarObject.GetValue<Guid>("AddressID");
                                }
                            }
                        }
                        else if (AddressChoice == "Existing")
                        {
                            if (!ExistingAddressID.HasValue)
                            {
                                // A missing selection is an error only when RequireAddress is
                                // true; otherwise no address is linked.
                                if (RequireAddress) vrc.AddResult("ExistingAddressID", "Please select an Address");
                            }
                            else
                            {
                                LeadAddressID = ExistingAddressID;
                            }
                        }
                        else
                        {
                            throw new Exception("An unknown AddressChoice was encountered: " + AddressChoice);
                        }

                        // Example: an existing person with AddressChoice "Existing" but no
                        // ExistingAddressID and RequireAddress false leaves LeadAddressID null, so
                        // the person's default address from GetDefaultForParent is used.
                        if (PersonChoice == "Existing")
                        {
                            //apply the default address if the new decision came back null and we have one
                            if (!LeadAddressID.HasValue && DefaultAddressID.HasValue) LeadAddressID = DefaultAddressID;
                        }

                        if (vrc.WasSuccessful)
                        {
                            if (LeadAddressID.HasValue)
                            {
                                //is there an existing address join?
                                AddressJoin ajoin = AddressJoin.App.GetByParentIDAndAddressID(guardian.PersonID, LeadAddressID.Value);
                                // The join is created only once. An existing join for this person
                                // and address is left as it is, including its mail flags.
                                if (ajoin == null)
                                {
                                    //nope, just make it
                                    ajoin = AddressJoin.App.New(guardian.PersonID, new Person().GetSystemClassId());
                                    ajoin.AddressID = LeadAddressID.Value;
                                    ajoin.AddressTypeID = AddressType.App.GetDefaultAddressTypeID();
                                    ajoin.ReceiveMail = ReceiveCommunication ?? true;
                                    ajoin.SendOfficialDocs = ReceiveCommunication ?? true;
                                    vrc += AddressJoin.App.Update(ajoin);
                                }
                            }
                        }
                        if (vrc.WasSuccessful)
                        {
                            AddressID = LeadAddressID;
                        }
                    }

                    // Email wins whenever it is non-null, even if it is empty. In that case
                    // QuickEmail is ignored and the empty check below skips the email step.
                    string email_address = Email ?? QuickEmail;
                    if (!string.IsNullOrEmpty(email_address))
                    {
                        if (vrc.WasSuccessful)
                        {
                            vrc += EmailAddress.App.AddTo(email_address, guardian.PersonID, guardian.GetSystemClassId(), false);
                        }
                    }

                    // This writes the fallback back into the PhoneNumber property, so the shape
                    // keeps the quick number after the call.
                    if (string.IsNullOrEmpty(PhoneNumber) && !string.IsNullOrEmpty(QuickPhoneNumber)) PhoneNumber = QuickPhoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber) && vrc.WasSuccessful)
                    {
                        //see if we can retrieve first if we are editing a phone number
                        PhoneNumber lead_phone = null;
                        // A stored number that FindSimilar matches is reused, taking the first
                        // match, so one number record is shared rather than duplicated.
                        var similar_phones = Galsanex.Platform.Application.PhoneNumber.App.FindSimilar(this.PhoneNumber, null);
                        if (similar_phones != null && similar_phones.Count > 0) lead_phone = similar_phones[0];

                        if (lead_phone == null)
                        {
                            //if it doesn't exist, make it... we're assuming it does not because this is a new lead of sorts.
                            lead_phone = Galsanex.Platform.Application.PhoneNumber.App.New();
                            lead_phone.Number = this.PhoneNumber;
                            try
                            {
                                // Update can still throw FoundSimilar; the catch loads the
                                // matching record so its PhoneNumberID is linked instead.
                                vrc += Galsanex.Platform.Application.PhoneNumber.App.Update(lead_phone);
                            }
                            catch (FoundSimilar fs)
                            {
                                Guid PhoneNumberID = fs.SimilarObject.GetValue<Guid>("PhoneNumberID");
                                lead_phone = Galsanex.Platform.Application.PhoneNumber.App.Get(PhoneNumberID);
                            }
                        }
                        if (vrc.WasSuccessful)
                        {
                            // As with addresses, a join is added only when this person is not
                            // already linked to the number.
                            PhoneNumberJoin numberjoin = PhoneNumberJoin.App.GetByParentIDAndPhoneNumberID(guardian.PersonID, lead_phone.PhoneNumberID);
                            if (numberjoin == null)
                            {
                                PhoneNumberJoin number = PhoneNumberJoin.App.New(guardian.PersonID, guardian.GetSystemClassId());
                                number.PhoneNumberID = lead_phone.PhoneNumberID;
                                vrc += PhoneNumberJoin.App.Update(number);
                            }
                        }
                    }

                    // Without Complete, disposing the scope rolls back the transaction, so any
                    // failed step cancels the whole save.
                    if (vrc.WasSuccessful) { ts.Complete(); }
                }
                catch (Exception ex)
                {
                    vrc.Add(ex);
                }
            }

            return vrc;
        }
    }
}

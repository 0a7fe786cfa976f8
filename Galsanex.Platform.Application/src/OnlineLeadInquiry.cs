/*
 * Turns a visitor's online inquiry form into records. SaveNew checks the names and contact
 * details, then, inside one read-committed transaction, saves the lead, its inquiry and the custom
 * answers. It calls SaveContact for the contact person, and again for the other contact when a
 * name was given for them. SaveContact relies on SaveNew having stored LeadID on this object
 * first, since it joins each person to that lead. A failed step returns early without completing
 * the scope, so the writes made so far roll back. IP tracking runs only after a successful commit.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The public (online) inquiry form of a lead: the student's name, the contact person and an
    /// optional other contact with their address, phone and email, and the custom form answers.
    /// LeadInquiry.App.GetNewOnlineInquiry fills it; SaveNew creates the lead, its inquiry and
    /// the people tied to it. Modelled on InquiryOnline, the same form for Inquiry.
    /// </summary>
    public class OnlineLeadInquiry : LeadInquiry.Full
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }

        public string PersonChoice { get; set; }
        public Guid? PersonID { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonGender { get; set; }
        /// <summary>
        /// In self-applicant mode SaveNew fills this when it is still Guid.Empty; otherwise it goes
        /// to the contact join as given.
        /// </summary>
        public Guid RelativeTypeID { get; set; }
        public Guid? AddressID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public Guid? PhoneNumberID { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }

        public Guid? OtherPersonID { get; set; }
        public string OtherPersonFirstname { get; set; }
        public string OtherPersonLastname { get; set; }
        public string OtherPersonGender { get; set; }
        public Guid OtherRelativeTypeID { get; set; }
        public Guid? OtherAddressID { get; set; }
        public string OtherAddress1 { get; set; }
        public string OtherAddress2 { get; set; }
        public string OtherCity { get; set; }
        public string OtherRegion { get; set; }
        public string OtherPostalCode { get; set; }
        public string OtherCountryCode { get; set; }
        public Guid? OtherPhoneNumberID { get; set; }
        public string OtherPhoneNumber { get; set; }
        public string OtherEmailAddress { get; set; }
        /// <summary>
        /// When true, the other contact gets the first contact's saved address id and null address
        /// text, so SaveContact keeps that address instead of building a new one.
        /// </summary>
        public bool UseAddressForOther { get; set; }
        public bool UsePhoneNumberForOther { get; set; }

        public ParameterDictionary MetaDatas { get; set; }
        public Guid? HeardAboutID { get; set; }
        public string HeardAboutOther { get; set; }
        public string TrackingData { get; set; }
        public string IntroductionTemplate { get; set; }
        public string SuccessTemplate { get; set; }
        public bool InformationRequired { get; set; }
        /// <summary>The form is an application rather than an inquiry.</summary>
        public bool IsApplication { get; set; }
        /// <summary>The applicant fills the form for themself: they are the contact person.</summary>
        public bool SelfApplicantMode { get; set; }

        /// <summary>
        /// Creates the lead (SuperTermID and ProgramID when given), its inquiry with the custom
        /// answers, the contact person and the other contact (each with address, phone and email,
        /// reusing the records the form was filled from when unchanged), joins them to the lead,
        /// and enters the inquiry-submitted status. Fails when neither phone nor email is given.
        /// </summary>
        public ValidationResultCollection SaveNew()
        {
            var result = ValidationResultCollection.Success;
            // Self mode copies the student's names and gender into the contact fields before the
            // checks, so the parent-name checks pass when the applicant left them blank.
            if (SelfApplicantMode)
            {
                if (String.IsNullOrEmpty(PersonFirstname)) PersonFirstname = Firstname;
                if (String.IsNullOrEmpty(PersonLastname)) PersonLastname = Lastname;
                if (String.IsNullOrEmpty(PersonGender)) PersonGender = Gender;
                // This runs only when no relative type was chosen; the id returned by
                // RelativeType.App.Create for "Self" is used.
                if (RelativeTypeID == Guid.Empty) RelativeTypeID = RelativeType.App.Create("Self", "Self", "Self").RelativeTypeID;
            }
            // Either contact channel is enough, and the error is reported against the PhoneNumber
            // field even when both are missing.
            if (String.IsNullOrEmpty(EmailAddress) && String.IsNullOrEmpty(PhoneNumber))
                result += ValidationResult.InvalidField("PhoneNumber", "Please provide a Phone Number OR Email Address so we can contact you!");
            if (String.IsNullOrEmpty(Firstname)) result += ValidationResult.InvalidField("Firstname", "Please provide the student's first name.");
            if (String.IsNullOrEmpty(Lastname)) result += ValidationResult.InvalidField("Lastname", "Please provide the student's last name.");
            if (String.IsNullOrEmpty(PersonFirstname)) result += ValidationResult.InvalidField("PersonFirstname", "Please provide the parent's first name.");
            if (String.IsNullOrEmpty(PersonLastname)) result += ValidationResult.InvalidField("PersonLastname", "Please provide the parent's last name.");
            // Every field check runs first, so the caller receives all missing fields at once, and
            // nothing is written unless all of them pass.
            if (!result.WasSuccessful) return result;
            try
            {
                // Returning early inside this block disposes the scope without Complete, so the
                // lead, inquiry and contacts written so far roll back together.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    var lead = Lead.App.New();
                    // A LeadID already set on the form is kept; otherwise a new one is made. It is
                    // copied back to LeadID after the save because SaveContact and the status
                    // entry read that property.
                    lead.LeadID = LeadID == Guid.Empty ? Guid.NewGuid() : LeadID;
                    lead.Firstname = Firstname;
                    lead.Lastname = Lastname;
                    lead.Gender = Gender;
                    lead.DateOfBirth = DateOfBirth;
                    // This needs both HasValue and a non-empty Guid; a null or empty id leaves the
                    // value Lead.App.New gave the lead.
                    if (SuperTermID.HasValue && SuperTermID != Guid.Empty) lead.SuperTermID = SuperTermID.Value;
                    if (ProgramID.HasValue && ProgramID != Guid.Empty) lead.ProgramID = ProgramID.Value;
                    lead.HeardAboutID = HeardAboutID;
                    lead.HeardAboutOther = HeardAboutOther;
                    lead.TrackingData = TrackingData;
                    lead.IsSelfApplicant = SelfApplicantMode;
                    result += Lead.App.Update(lead);
                    if (!result.WasSuccessful) return result;
                    LeadID = lead.LeadID;

                    var inquiry = LeadInquiry.App.NewWithLeadID(LeadID);
                    inquiry.DateOfInquiry = DateTime.UtcNow.ToProperString();
                    // The inquiry id is stored before the save because the answers update below
                    // addresses the inquiry by LeadInquiryID.
                    LeadInquiryID = inquiry.LeadInquiryID;
                    result += LeadInquiry.App.Update(inquiry);
                    // LeadInquiry.App.Update reads the answers as a Dictionary<string, object>, as the forms send them.
                    if (result.WasSuccessful && MetaDatas != null)
                        result += LeadInquiry.App.Update(LeadInquiryID, new ParameterDictionary().AddTo("MetaDatas", new System.Collections.Generic.Dictionary<string, object>(MetaDatas)));
                    if (!result.WasSuccessful) return result;

                    Guid? addressID, phoneNumberID;
                    result += SaveContact(PersonID, PersonFirstname, PersonLastname, PersonGender, RelativeTypeID,
                        AddressID, Address1, Address2, City, Region, PostalCode, CountryCode, PhoneNumberID, PhoneNumber, EmailAddress,
                        out addressID, out phoneNumberID);
                    // The other contact is saved only when it has a first or last name; otherwise
                    // all of its other fields are ignored.
                    if (result.WasSuccessful && (!String.IsNullOrEmpty(OtherPersonFirstname) || !String.IsNullOrEmpty(OtherPersonLastname)))
                    {
                        Guid? a2, p2;
                        // Example: with UseAddressForOther set and the first contact saved at
                        // address A, SaveContact gets A with all address text null. So
                        // addressGiven is false, A is loaded and kept, and it is joined to the
                        // other person. If the first contact had no address, the other contact
                        // gets none either.
                        result += SaveContact(OtherPersonID, OtherPersonFirstname, OtherPersonLastname, OtherPersonGender, OtherRelativeTypeID,
                            UseAddressForOther ? addressID : OtherAddressID,
                            UseAddressForOther ? null : OtherAddress1, UseAddressForOther ? null : OtherAddress2, UseAddressForOther ? null : OtherCity,
                            UseAddressForOther ? null : OtherRegion, UseAddressForOther ? null : OtherPostalCode, OtherCountryCode,
                            UsePhoneNumberForOther ? phoneNumberID : OtherPhoneNumberID, UsePhoneNumberForOther ? null : OtherPhoneNumber,
                            OtherEmailAddress, out a2, out p2);
                    }
                    // The status is entered only after every record is saved and still inside the
                    // transaction, so a failure here also rolls back the lead.
                    if (result.WasSuccessful)
                        result += new InquirySubmittedLeadStatus().Enter(LeadID);
                    if (result.WasSuccessful) scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // An exception from any step is added to the result, and the scope is then
                // disposed without Complete, so nothing is committed.
                result.Add(ex);
            }
            // Tracking runs after the transaction and only inside a web request. Any exception
            // from it is ignored, so it cannot turn a saved inquiry into a failure.
            if (result.WasSuccessful && HttpContext.Current != null)
            {
                try
                {
                    IPAddressTracking.App.Create(HttpContext.Current.Request.UserHostAddress, LeadID, new Lead().GetSystemClassId(), String.Format("Online Inquiry for {0} {1}", Firstname, Lastname));
                }
                catch { }
            }
            return result;
        }

        /// <summary>
        /// Finds (same id and name) or creates the person, the address and the phone (an existing
        /// id is kept when given without new text), saves the person and joins it to the lead
        /// and to its address, phone and email.
        /// </summary>
        private ValidationResultCollection SaveContact(Guid? personID, string firstname, string lastname, string gender, Guid relativeTypeID,
            Guid? addressID, string address1, string address2, string city, string region, string postalCode, string countryCode,
            Guid? phoneID, string phoneNumber, string email, out Guid? savedAddressID, out Guid? savedPhoneID)
        {
            var result = ValidationResultCollection.Success;
            savedAddressID = null; savedPhoneID = null;
            // Anonymous visitors save addresses and phones with UpdateWithoutSimilarity. Logged-in
            // users use Update, whose FoundSimilar exception is caught below so the matching
            // record is reused.
            var ignoreConflicts = !PermissionHelper.LoggedIn;

            Person.Full person = personID.HasValue ? Person.App.GetFull(personID.Value) : null;
            // Names compare ignoring case, with null read as empty. A stored "Smith" matches
            // "smith", but "Smyth" drops the loaded person and a new one is made, so the given
            // personID is not reused.
            if (person != null && ((person.Firstname ?? "").ToLower() != (firstname ?? "").ToLower() || (person.Lastname ?? "").ToLower() != (lastname ?? "").ToLower()))
                person = null;
            if (person == null)
            {
                person = new Person.Full(Person.App.New()) { Firstname = firstname, Lastname = lastname, Email = email, Gender = gender };
                if (gender == "M") person.NamePrefix = "Mr.";
                else if (gender == "F") person.NamePrefix = "Ms.";
            }

            Address.Full address = addressID.HasValue ? Address.App.GetFull(addressID.Value) : null;
            // Country code does not count here: the address counts as given when any of the five
            // text fields has text.
            bool addressGiven = !(String.IsNullOrEmpty(address1) && String.IsNullOrEmpty(address2) && String.IsNullOrEmpty(city) && String.IsNullOrEmpty(region) && String.IsNullOrEmpty(postalCode));
            // An existing address is kept when no text was given or when all five fields match
            // ignoring case. A change in any one of them, such as a new postal code, makes a new
            // address. Country code is not compared.
            if (address != null && addressGiven &&
                ((address.Address1 ?? "").ToLower() != (address1 ?? "").ToLower() || (address.Address2 ?? "").ToLower() != (address2 ?? "").ToLower()
                 || (address.City ?? "").ToLower() != (city ?? "").ToLower() || (address.Region ?? "").ToLower() != (region ?? "").ToLower()
                 || (address.PostalCode ?? "").ToLower() != (postalCode ?? "").ToLower()))
                address = null;
            if (address == null && addressGiven)
            {
                address = new Address.Full(Address.App.New())
                {
                    Address1 = address1, Address2 = address2, City = city, Region = region, PostalCode = postalCode,
                    CountryCode = countryCode ?? "US", SalutationFirstname = person.Firstname, SalutationLastname = person.Lastname
                };
                try
                {
                    result += ignoreConflicts ? Address.App.UpdateWithoutSimilarity(address) : Address.App.Update(address);
                    if (!result.WasSuccessful) return result;
                }
                catch (FoundSimilar ex)
                {
                    // Update threw before its result was added, so the similar address it found is
                    // used in place of the new one.
                    address = Address.App.GetFull(ex.SimilarObject.GetValue<Guid>("AddressID"));
                }
            }
            // When the setting is on, a missing address fails here before the person is saved,
            // including when only an id was given and it loaded nothing.
            if (ClientSettings.OnlineInquiryRequireAddress.GetValue() && address == null)
            {
                result.AddResult("Address1", "Please provide an Address.");
                return result;
            }

            PhoneNumber phone = phoneID.HasValue ? Galsanex.Platform.Application.PhoneNumber.App.Get(phoneID.Value) : null;
            // A loaded phone is kept when no number text is given; otherwise the number must match
            // ignoring case, or a new phone is made.
            if (phone != null && !String.IsNullOrEmpty(phoneNumber) && (phone.Number ?? "").ToLower() != phoneNumber.ToLower())
                phone = null;
            if (phone == null && !String.IsNullOrEmpty(phoneNumber))
            {
                try
                {
                    phone = Galsanex.Platform.Application.PhoneNumber.App.New();
                    phone.Number = phoneNumber;
                    result += ignoreConflicts ? Galsanex.Platform.Application.PhoneNumber.App.UpdateWithoutSimilarity(phone) : Galsanex.Platform.Application.PhoneNumber.App.Update(phone);
                    if (!result.WasSuccessful) return result;
                }
                catch (FoundSimilar ex)
                {
                    phone = Galsanex.Platform.Application.PhoneNumber.App.Get(ex.SimilarObject.GetValue<Guid>("PhoneNumberID"));
                }
            }

            // Defaults are set only when the person has none, so a returning person's existing
            // defaults stay.
            if (!person.DefaultAddressID.HasValue && address != null) person.DefaultAddressID = address.AddressID;
            if (!person.DefaultPhoneNumberID.HasValue && phone != null) person.DefaultPhoneNumberID = phone.PhoneNumberID;
            // The person is saved before any join because the joins below use its PersonID. The
            // out ids are filled only once this save succeeds.
            result += Person.App.Update(person);
            if (!result.WasSuccessful) return result;
            savedAddressID = address?.AddressID;
            savedPhoneID = phone?.PhoneNumberID;

            var relative = LeadJoinPerson.App.NewWithLeadID(LeadID);
            relative.PersonID = person.PersonID;
            relative.RelativeTypeID = relativeTypeID;
            relative.ReceiveCommunication = true;
            // In self-applicant mode the contact is the applicant, so they are not marked as
            // guardian.
            relative.IsGuardian = !SelfApplicantMode;
            result += LeadJoinPerson.App.Update(relative);
            if (!result.WasSuccessful) return result;

            // A join is added only when the person has none to this address, so reusing a person
            // and an address does not duplicate it. The phone check below works the same way.
            if (address != null && AddressJoin.App.GetByParentID(person.PersonID).Where(x => x.AddressID == address.AddressID).Count() == 0)
            {
                var addressJoin = AddressJoin.App.New(person.PersonID, person.GetSystemClassId());
                addressJoin.AddressID = address.AddressID;
                addressJoin.ReceiveMail = true;
                addressJoin.SendOfficialDocs = true;
                result += AddressJoin.App.Update(addressJoin);
            }
            if (result.WasSuccessful && phone != null && PhoneNumberJoin.App.GetByParentID(person.PersonID).Where(x => x.PhoneNumberID == phone.PhoneNumberID).Count() == 0)
            {
                var phoneJoin = PhoneNumberJoin.App.New(person.PersonID, person.GetSystemClassId());
                phoneJoin.PhoneNumberID = phone.PhoneNumberID;
                phoneJoin.Note = "";
                result += PhoneNumberJoin.App.Update(phoneJoin);
            }
            // The email is attached only when one was given, and only after the address and phone
            // joins succeeded.
            if (result.WasSuccessful && !String.IsNullOrEmpty(email))
                result += Galsanex.Platform.Application.EmailAddress.App.AddTo(email, person.PersonID, person.GetSystemClassId(), true);
            return result;
        }
    }
}

using System;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// Data Class for an OnlineInquiry
    /// </summary>
	public class InquiryOnline : Inquiry.Full {
        #region Objects for Input

        /// <summary>
        /// The first name of the person filling out the Inquiry
        /// </summary>
        public string PersonFirstname { get; set; }
        /// <summary>
        /// The last name of the person filling out the Inquiry
        /// </summary>
        public string PersonLastname { get; set; }
        /// <summary>
        /// The Address1 line of the person filling out the Inquiry
        /// </summary>
        public string Address1 { get; set; }
        /// <summary>
        /// The Address2 line of the person filling out the Inquiry
        /// </summary>
        public string Address2 { get; set; }
        /// <summary>
        /// The City of the person filling out the Inquiry
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// The State/Province/Region of the person filling out the Inquiry
        /// </summary>
        public string Region { get; set; }
        /// <summary>
        /// The Postal Code of the person filling out the Inquiry
        /// </summary>
        public string PostalCode { get; set; }
        /// <summary>
        /// The Country Code of the person filling out the Inquiry
        /// </summary>
        public string CountryCode { get; set; }
        /// <summary>
        /// The E-mail Address of the person filling out the Inquiry
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// The Phone Number of the person filling out the Inquiry
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The first name of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherPersonFirstname { get; set; }
        /// <summary>
        /// The last name of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherPersonLastname { get; set; }
        /// <summary>
        /// The Address1 line of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherAddress1 { get; set; }
        /// <summary>
        /// The Address2 line of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherAddress2 { get; set; }
        /// <summary>
        /// The City of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherCity { get; set; }
        /// <summary>
        /// The State/Province/Region of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherRegion { get; set; }
        /// <summary>
        /// The Postal Code of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherPostalCode { get; set; }
        /// <summary>
        /// The Country Code of the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherCountryCode { get; set; }
        /// <summary>
        /// The E-mail Address to be associated with the 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherEmailAddress { get; set; }
        /// <summary>
        /// The Phone Number of 2nd person to be saved with the Inquiry
        /// </summary>
        public string OtherPhoneNumber { get; set; }

        /// <summary>
        /// If the 2nd person is to be associated with the address given in the first section
        /// or if the address is their own.
        /// </summary>
        public bool UseAddressForOther { get; set; }
        /// <summary>
        /// If the 2nd person is to be associated with the Phone Number given in the first section
        /// or if the Phone Number is their own.
        /// </summary>
        public bool UsePhoneNumberForOther { get; set; }

        /// <summary>
        /// The ID of the logged in Person
        /// </summary>
        public Guid? PersonID { get; set; }
        /// <summary>
        /// The ID of the Address on file for the Logged in Person
        /// </summary>
        public Guid? AddressID { get; set; }
        /// <summary>
        /// The ID of the Phone Number on file for the Logged in Person
        /// </summary>
        public Guid? PhoneNumberID { get; set; }

        /// <summary>
        /// The Relative Type ID representing what the logged in user is to the person
        /// being inquired about.
        /// </summary>
        public Guid RelativeTypeID { get; set; }
        /// <summary>
        /// The Relative Type ID representing what the 2nd person is to the person
        /// being inquired about.
        /// </summary>
        public Guid OtherRelativeTypeID { get; set; }
        /// <summary>
        /// The Logged in Person's gender if they are not a registered user and 
        /// providing this information for their self.
        /// </summary>
        public string PersonGender { get; set; }
        /// <summary>
        /// The Gender of the 2nd person if not registereed in the system.
        /// </summary>
        public string OtherPersonGender { get; set; }

        /// <summary>
        /// The Meta Datas attached to this Inquiry
        /// </summary>
        public ParameterDictionary MetaDatas { get; set; }

        /// <summary>
        /// The Template to be displayed when successful
        /// </summary>
        public string SuccessTemplate { get; set; }

        /// <summary>
        /// The Template to be displayed as an Introduction
        /// </summary>
        public string IntroductionTemplate { get; set; }

        public string InquiryType { get; set; }

        public Guid? HeardAboutID { get; set; }

        public string HeardAboutOther { get; set; }

        /// <summary>
        /// Create a new InquiryOnline object from an InquiryTemplate
        /// </summary>
        /// <param name="InquiryTemplateID">The ID of the InquiryTemplate</param>
        /// <param name="InquiryType">The type of Inquiry that has been previously submitted.</param>
        /// <param name="InquiryID">The ID of the Inquiry that was previously submitted.</param>
        /// <returns>The new InquiryOnline</returns>
        public static InquiryOnline GetNew (Guid? InquiryTemplateID, string InquiryType, Guid? InquiryID)
        {
            InquiryTemplateID = InquiryTemplateID ?? ClientSettings.DefaultOnlineInquiryTemplateID.GetValue();
            ValidateParameter.EnsureGuidIsNotEmpty<InquiryOnline>(InquiryTemplateID, "InquiryTemplateID", "GetNew", true);
            Person person = null;
            Address address = null;
            PhoneNumber phoneNumber = null;
            EmailAddress email = null;
            ParameterDictionary metaDatas = null;

            if (String.IsNullOrEmpty(InquiryType)) InquiryType = "Unknown";
            if (InquiryID != null) {
                PagedResult<InquiryJoin.Full> ijsPage = InquiryJoin.App.GetByInquiryID(InquiryID.Value);
                if (ijsPage != null && ijsPage.PagedData != null && ijsPage.PagedData.Count > 0)
                    person = Person.App.Get(ijsPage.PagedData[0].PersonID);
                if (person != null) {
                    Guid personID = person.PersonID;
                    PagedResult<AddressJoin.Full> ajsPage = AddressJoin.App.GetByParentID(personID);
                    if (ajsPage != null && ajsPage.PagedData != null && ajsPage.PagedData.Count > 0)
                        address = Address.App.Get(ajsPage.PagedData[0].AddressID);
                    PagedResult<PhoneNumberJoin.Full> pnjsPage = PhoneNumberJoin.App.GetByParentID(personID);
                    if (pnjsPage != null && pnjsPage.PagedData != null && pnjsPage.PagedData.Count > 0)
                        phoneNumber = Galsanex.Platform.Application.PhoneNumber.App.Get(pnjsPage.PagedData[0].PhoneNumberID);
                }
                metaDatas = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(InquiryID.Value));
            }

            if (person == null) person = Person.App.GetLoggedInPerson();

            if (person != null) {
                if (address == null || phoneNumber == null || email == null) {
                    Address defAddress = null;
                    EmailAddress defEmail = null;
                    PhoneNumber defPhone = null;
                    Address defFax = null;
                    Person.App.GetDefaults(person.PersonID, out defAddress, out defEmail, out defPhone, out defFax);
                    if (address == null) address = defAddress;
                    if (phoneNumber == null) phoneNumber = defPhone;
                    if (email == null) email = defEmail;
                }
            }

            string Intro = null;
            var inqTemplate = InquiryTemplate.App.Get(InquiryTemplateID.Value);
            if (inqTemplate != null && inqTemplate.IntroTemplateID != null) {
                var template = Template.App.Get(inqTemplate.IntroTemplateID.Value);
                if (template != null) Intro = template.TemplateText;
            }

            string countryCode = (address == null) ? "" : address.CountryCode;
            if (String.IsNullOrEmpty(countryCode)) countryCode = ClientSettings.CompanyCountry.GetValue() ?? "US";

            InquiryOnline Result = new InquiryOnline {
                InquiryID = Guid.NewGuid(),
                InquiryTemplateID = InquiryTemplateID,
                Firstname = "",
                Lastname = "",

                PersonFirstname = (person == null) ? "" : person.Firstname,
                PersonLastname = (person == null) ? "" : person.Lastname,
                PersonGender = (person == null) ? "" : person.Gender,
                Address1 = (address == null) ? "" : address.Address1,
                Address2 = (address == null) ? "" : address.Address2,
                City = (address == null) ? "" : address.City,
                Region = (address == null) ? "" : address.Region,
                PostalCode = (address == null) ? "" : address.PostalCode,
                CountryCode = countryCode,
                EmailAddress = (email == null) ? "" : email.Email,
                PhoneNumber = (phoneNumber == null) ? "" : phoneNumber.Number,
                AddressID = (address == null) ? (Guid?)null : address.AddressID,
                PhoneNumberID = (phoneNumber == null) ? (Guid?)null : phoneNumber.PhoneNumberID,
                PersonID = (person == null) ? (Guid?)null : person.PersonID,
                MetaDatas = metaDatas,
                InquiryType = InquiryType,
                IntroductionTemplate = Intro
            };
            return Result;
        }

        /// <summary>
        /// Save all of the information and create a new Inquiry for it and affiliate all of the
        /// data together.  This will not save anything if the new data is too similar to anything
        /// already in the system.
        /// </summary>
        /// <remarks>
        /// This will fail if no Phone Number and no Email Address are provided.
        /// </remarks>
        /// <returns>The successful validation result if successful</returns>
        public ValidationResultCollection  SaveNew ()
        {
            var result = ValidationResultCollection.Success;
            var AddressRequired = ClientSettings.OnlineInquiryRequireAddress.GetValue();
            try {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                    result += Inquiry.App.CreateFromTemplate(
                        InquiryTemplateID.Value, 
                        InquiryFor,
                        InquiryType ?? "Unknown",
                        null,
                        null, 
                        Firstname, 
                        Lastname, 
                        DateOfBirth, 
                        Gender, 
                        InquiryID, 
                        null, 
                        HeardAboutID, 
                        null, 
                        HeardAboutOther, 
                        null, 
                        MetaDatas, 
                        null, 
                        null, 
                        SuperTermID
                        );
                    // A refused inquiry has ended the transaction (its own scope was left uncompleted): nothing more is read in it.
                    if (!result.WasSuccessful) return result;
                    if (String.IsNullOrEmpty(EmailAddress) && String.IsNullOrEmpty(PhoneNumber))
                        result += ValidationResult.InvalidField("PhoneNumber", "Please provide a Phone Number OR Email Address so we can contact you!");
                    if (ClientSettings.OnlineInquiryRequireDateOfBirth.GetValue() && DateOfBirth == null)
                        result += ValidationResult.InvalidField("DateOfBirth", "Please provide the student's Date of Birth.");
                    if (String.IsNullOrEmpty(PersonFirstname)) result += ValidationResult.InvalidField("PersonFirstname", "Please provide the parent's first name.");
                    if (String.IsNullOrEmpty(PersonLastname)) result += ValidationResult.InvalidField("PersonLastname", "Please provide the parent's last name.");
                    var ignoreConflicts = !PermissionHelper.LoggedIn;
                    Guid? addressID = null;
                    Guid? phoneNumberID = null;
                    if (result.WasSuccessful) {
                        // find existing person if we have one already on file.
                        Person.Full person = null;
                        if (PersonID != null) person = Person.App.GetFull(PersonID.Value);
                        if (person != null) {
                            if ((person.Firstname ?? "").ToLower() != (PersonFirstname ?? "").ToLower()
                                || (person.Lastname ?? "").ToLower() != (PersonLastname ?? "").ToLower())
                                person = null;
                        }
                        if (person == null) {
                            person = new Person.Full(Person.App.New()) {
                                Firstname = PersonFirstname,
                                Lastname = PersonLastname,
                                Email = EmailAddress,
                                Gender = PersonGender
                            };
                            if (PersonGender == "M") person.NamePrefix = "Mr.";
                            else if (PersonGender == "F") person.NamePrefix = "Ms.";
                        } else {
                            if (String.IsNullOrEmpty(person.Email) && !String.IsNullOrEmpty(EmailAddress)) 
                                person.Email = EmailAddress;
                            if (String.IsNullOrEmpty(person.Gender) && !String.IsNullOrEmpty(PersonGender))
                                person.Gender = PersonGender;
                        }
                        // we're assuming that the phone number and the address are associated with the person right now,
                        // in the future this may need additional mechanisms for determining if that 
                        // is or is not the case.
                        if (result.WasSuccessful) {
                            // if we had an address saved for us, try to find it first
                            Address.Full address = null;
                            if (AddressID != null) {
                                address = Address.App.GetFull(AddressID.Value);
                                if (address != null) {
                                    if ((address.Address1 ?? "").ToLower() != (Address1 ?? "").ToLower() ||
                                        (address.Address2 ?? "").ToLower() != (Address2 ?? "").ToLower() ||
                                        (address.City ?? "").ToLower() != (City ?? "").ToLower() ||
                                        (address.Region ?? "").ToLower() != (Region ?? "").ToLower() ||
                                        (address.PostalCode ?? "").ToLower() != (PostalCode ?? "").ToLower())
                                        address = null;
                                }
                            }
                            // if there was no address found or provided...  create it.
                            if (address == null
                                && !(String.IsNullOrEmpty(Address1)
                                    && String.IsNullOrEmpty(Address2)
                                    && String.IsNullOrEmpty(City)
                                    && String.IsNullOrEmpty(Region)
                                    && String.IsNullOrEmpty(PostalCode)
                                    )) {
                                address = new Address.Full(Address.App.New()) {
                                    Address1 = Address1,
                                    Address2 = Address2,
                                    City = City,
                                    Region = Region,
                                    PostalCode = PostalCode,
                                    CountryCode = CountryCode ?? "US",
                                    SalutationFirstname = person.Firstname,
                                    SalutationLastname = person.Lastname
                                };
                                try {
                                    result += (ignoreConflicts) ? Address.App.UpdateWithoutSimilarity(address) : Address.App.Update(address);
                                    if (!result.WasSuccessful) return result;
                                } catch (FoundSimilar ex) {
                                    // we didn't find this earlier because profany filter had not been applied.
                                    Guid Saddress = ex.SimilarObject.GetValue<Guid>("AddressID");
                                    address = Address.App.GetFull(Saddress);
                                }
                            }
                            if (address != null) addressID = address.AddressID;
                            // if we had a phone number, try a match there now
                            PhoneNumber phone = null;
                            if (PhoneNumberID != null) {
                                phone = Galsanex.Platform.Application.PhoneNumber.App.Get(PhoneNumberID.Value);
                                if (phone != null)
                                {
                                    if ((phone.Number ?? "").ToLower() != (PhoneNumber ?? "").ToLower())
                                        phone = null;
                                }
                            }
                            // create it with what we have.
                            if (phone == null && !String.IsNullOrEmpty(PhoneNumber)) {
                                try {
                                    phone = Galsanex.Platform.Application.PhoneNumber.App.New();
                                    phone.Number = this.PhoneNumber;
                                    result += (ignoreConflicts) ? Galsanex.Platform.Application.PhoneNumber.App.UpdateWithoutSimilarity(phone) : Galsanex.Platform.Application.PhoneNumber.App.Update(phone);
                                    if (!result.WasSuccessful) return result;
                                }catch (FoundSimilar ex) {
                                    // we didn't find this earlier because profany filter had not been applied.
                                    Guid Scell = ex.SimilarObject.GetValue<Guid>("PhoneNumberID");
                                    phone = Galsanex.Platform.Application.PhoneNumber.App.Get(Scell);
                                }
                            }
                            if (phone != null) phoneNumberID = phone.PhoneNumberID;
                            if (!person.DefaultAddressID.HasValue && address != null)
                                person.DefaultAddressID = address.AddressID;
                            if (!person.DefaultPhoneNumberID.HasValue && phone != null)
                                person.DefaultPhoneNumberID = phone.PhoneNumberID;
                            if (AddressRequired && address == null) {
                                result.AddResult("Address1", "Please provide an Address.");
                                return result;
                            }
                            // now that we've got the accompanying pieces, save the person
                            result += Person.App.Update(person);

                            if (result.WasSuccessful) {
                                // associate this person to the inquiry.
                                var relative = InquiryJoin.App.NewWithInquiryID(this.InquiryID);
                                relative.PersonID = person.PersonID;
                                relative.RelativeTypeID = RelativeTypeID;
                                relative.ReceiveCommunication = true;
                                result += InquiryJoin.App.Update(relative);
                                if (result.WasSuccessful) {
                                    if (address != null) {
                                        var addresses = AddressJoin.App.GetByParentID(person.PersonID);
                                        var found = addresses.Where(x => x.AddressID == address.AddressID).Count();
                                        if (found == 0) {
                                            var addressJoin = AddressJoin.App.New(person.PersonID, person.GetSystemClassId());
                                            addressJoin.AddressID = address.AddressID;
                                            addressJoin.ReceiveMail = true;
                                            addressJoin.SendOfficialDocs = true;
                                            result += AddressJoin.App.Update(addressJoin);
                                        }
                                    }
                                    if (result.WasSuccessful) {
                                        if (phone != null) {
                                            var phones = PhoneNumberJoin.App.GetByParentID(person.PersonID);
                                            var found = phones.Where(x => x.PhoneNumberID == phone.PhoneNumberID).Count();
                                            if (found == 0) {
                                                var phoneJoin = PhoneNumberJoin.App.New(person.PersonID, person.GetSystemClassId());
                                                phoneJoin.PhoneNumberID = phone.PhoneNumberID;
                                                phoneJoin.Note = "";
                                                result += PhoneNumberJoin.App.Update(phoneJoin);
                                            }
                                        }
                                        string Email = this.EmailAddress;
                                        if (!String.IsNullOrEmpty(Email)) {
                                            result += Galsanex.Platform.Application.EmailAddress.App.AddTo(Email, person.PersonID, person.GetSystemClassId(), true);
                                        }
                                    }
                                }
                            }
                        }
                    }
#region Other Person Part
                    if (result.WasSuccessful  && (!String.IsNullOrEmpty(OtherPersonFirstname) || !String.IsNullOrEmpty(OtherPersonLastname))) 
                    {
                        Person.Full person = new Person.Full(Person.App.New()) {
                            Firstname = OtherPersonFirstname,
                            Lastname = OtherPersonLastname,
                            Email = OtherEmailAddress,
                            Gender = OtherPersonGender
                        };
                        if (OtherPersonGender == "M") person.NamePrefix = "Mr.";
                        else if (OtherPersonGender == "F") person.NamePrefix = "Ms.";
                        // we're assuming that the phone number and the address are associated with the person right now,
                        // in the future this may need additional mechanisms for determining if that 
                        // is or is not the case.
                        if (result.WasSuccessful) {
                            // if we had an address saved for us, try to find it first
                            Address.Full address = null;
                            if (UseAddressForOther) {
                                if (addressID != null) {
                                    address = Address.App.GetFull(addressID.Value);
                                }
                            }
                            else if (!(String.IsNullOrEmpty(OtherAddress1)
                                    && String.IsNullOrEmpty(OtherAddress2)
                                    && String.IsNullOrEmpty(OtherCity)
                                    && String.IsNullOrEmpty(OtherRegion)
                                    && String.IsNullOrEmpty(OtherPostalCode)
                                    )) {
                                address = new Address.Full(Address.App.New()) {
                                    Address1 = OtherAddress1,
                                    Address2 = OtherAddress2,
                                    City = OtherCity,
                                    Region = OtherRegion,
                                    PostalCode = OtherPostalCode,
                                    CountryCode = OtherCountryCode ?? "US",
                                    SalutationFirstname = person.Firstname,
                                    SalutationLastname = person.Lastname
                                };
                                try {
                                    result += (ignoreConflicts) ? Address.App.UpdateWithoutSimilarity(address) : Address.App.Update(address);
                                    if (!result.WasSuccessful) return result;
                                } catch (FoundSimilar ex) {
                                    // we didn't find this earlier because profany filter had not been applied.
                                    Guid Saddress = ex.SimilarObject.GetValue<Guid>("AddressID");
                                    address = Address.App.GetFull(Saddress);
                                }
                            }
                            // if we had a phone number, try a match there now
                            PhoneNumber phone = null;
                            if (UsePhoneNumberForOther) {
                                if (phoneNumberID != null)
                                    phone = Galsanex.Platform.Application.PhoneNumber.App.Get(phoneNumberID.Value);
                            } else if (!String.IsNullOrEmpty(OtherPhoneNumber)) {
                                try {
                                    phone = Galsanex.Platform.Application.PhoneNumber.App.New();
                                    phone.Number = this.OtherPhoneNumber;
                                    result += (ignoreConflicts) ? Galsanex.Platform.Application.PhoneNumber.App.UpdateWithoutSimilarity(phone) : Galsanex.Platform.Application.PhoneNumber.App.Update(phone);
                                    if (!result.WasSuccessful) return result;
                                } catch (FoundSimilar ex) {
                                    // we didn't find this earlier because profany filter had not been applied.
                                    Guid Scell = ex.SimilarObject.GetValue<Guid>("PhoneNumberID");
                                    phone = Galsanex.Platform.Application.PhoneNumber.App.Get(Scell);
                                }
                            }
                            if (AddressRequired && address == null) {
                                result.AddResult("OtherAddress1", "Please provide an Address.");
                                return result;
                            }
                            // now that we've got the accompanying pieces, save the person
                            result += Person.App.Update(person);

                            if (result.WasSuccessful) {
                                // associate this person to the inquiry.
                                var relative = InquiryJoin.App.NewWithInquiryID(this.InquiryID);
                                relative.PersonID = person.PersonID;
                                relative.RelativeTypeID = OtherRelativeTypeID;
                                relative.ReceiveCommunication = true;
                                result += InquiryJoin.App.Update(relative);
                                if (result.WasSuccessful) {
                                    if (address != null) {
                                        var addresses = AddressJoin.App.GetByParentID(person.PersonID);
                                        var found = addresses.Where(x => x.AddressID == address.AddressID).Count();
                                        if (found == 0) {
                                            var addressJoin = AddressJoin.App.New(person.PersonID, person.GetSystemClassId());
                                            addressJoin.AddressID = address.AddressID;
                                            addressJoin.ReceiveMail = true;
                                            addressJoin.SendOfficialDocs = true;
                                            result += AddressJoin.App.Update(addressJoin);
                                        }
                                    }
                                    if (result.WasSuccessful) {
                                        if (phone != null) {
                                            var phones = PhoneNumberJoin.App.GetByParentID(person.PersonID);
                                            var found = phones.Where(x => x.PhoneNumberID == phone.PhoneNumberID).Count();
                                            if (found == 0) {
                                                var phoneJoin = PhoneNumberJoin.App.New(person.PersonID, person.GetSystemClassId());
                                                phoneJoin.PhoneNumberID = phone.PhoneNumberID;
                                                phoneJoin.Note = "";
                                                result += PhoneNumberJoin.App.Update(phoneJoin);
                                            }
                                        }
                                        string Email = this.OtherEmailAddress;
                                        if (!String.IsNullOrEmpty(Email)) {
                                            result += Galsanex.Platform.Application.EmailAddress.App.AddTo(Email, person.PersonID, person.GetSystemClassId(), true);
                                        }
                                    }
                                }
                            }
                        }
                    }
#endregion
                    if (result.WasSuccessful) scope.Complete();
                }
                if (result.WasSuccessful && InquiryTemplateID != null) {
                    PublicInquirySubmittedAlert.SendAlerts(InquiryID, InquiryTemplateID.Value);
                }
                } catch (Exception ex) {
                result.Add(ex);
            }
            if (result.WasSuccessful && HttpContext.Current != null) 
            {
                try {
                string uhost = HttpContext.Current.Request.UserHostAddress;
                    IPAddressTracking.App.Create(uhost, InquiryID, GetSystemClassId(), String.Format("Online Inquiry for {0} {1}", Firstname, Lastname));
                    }catch { }

            }
            return result;
        }

#endregion

	}
}

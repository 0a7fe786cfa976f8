using System;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One related person from a public form row (the LeadJoinPersonView quick-add fields): the
    /// chosen existing person or a new one from Firstname/Lastname, the chosen existing address or
    /// a new one from the address fields, with e-mail and phone. Subclasses link it to a parent.
    /// </summary>
    public class RelatedPersonViewQuick
    {
        public RelatedPersonViewQuick(bool require_address) { _require_address = require_address; }

        private bool _require_address = true;
        public Guid? ExistingPersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public Guid? QuickRelativeTypeID { get; set; }
        public string AddressChoice { get; set; }
        public Guid? ExistingAddressID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public bool? ReceiveCommunication { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>The person saved (existing or new), set by SavePerson.</summary>
        public Guid? PersonIDUsedForSave { get; set; }

        /// <summary>
        /// Saves the person, its address join, e-mail and phone inside the caller's scope; AddressID
        /// is the address used (null when none was given and none is required).
        /// </summary>
        protected ValidationResultCollection SavePerson(out Guid? AddressID)
        {
            var vrc = ValidationResultCollection.Success;
            AddressID = null;
            int person_scid = new Person().GetSystemClassId();
            Person p = null;
            if (ExistingPersonID.HasValue)
                p = Person.App.Get(ExistingPersonID.Value);
            if (p == null)
            {
                p = Person.App.New();
                p.Firstname = Firstname;
                p.Lastname = Lastname;
                p.Gender = Gender;
                vrc += Person.App.Update(p);
                if (!vrc.WasSuccessful) return vrc;
            }
            PersonIDUsedForSave = p.PersonID;

            if (AddressChoice == "Existing")
                AddressID = ExistingAddressID;
            else if (!string.IsNullOrEmpty(Address1))
            {
                var address = Address.App.New();
                address.Address1 = Address1;
                address.Address2 = Address2;
                address.City = City;
                address.Region = Region;
                address.PostalCode = PostalCode;
                address.CountryCode = CountryCode;
                address.SalutationFirstname = p.Firstname;
                address.SalutationLastname = p.Lastname;
                address.FamilySalutation = string.Format("The {0} Family", p.Lastname);
                try
                {
                    vrc += Address.App.Update(address);
                    AddressID = address.AddressID;
                }
                catch (FoundSimilar fs)
                {
                    AddressID = fs.SimilarObject.GetValue<Guid>("AddressID");
                }
            }
            if (!AddressID.HasValue && _require_address)
                vrc += ValidationResult.InvalidField("AddressChoice", "Please provide an address!");
            if (!vrc.WasSuccessful) return vrc;

            if (AddressID.HasValue && AddressJoin.App.GetByParentIDAndAddressID(p.PersonID, AddressID.Value) == null)
                vrc += AddressJoin.App.AddTo(AddressID.Value, p.PersonID, person_scid, false);
            if (vrc.WasSuccessful && !string.IsNullOrEmpty(Email))
                vrc += EmailAddress.App.AddTo(Email, p.PersonID, person_scid, true);
            if (vrc.WasSuccessful && !string.IsNullOrEmpty(PhoneNumber))
            {
                var number = Galsanex.Platform.Application.PhoneNumber.App.GetOrCreate(PhoneNumber);
                if (number == null)
                    vrc += ValidationResult.InvalidField("PhoneNumber", "The phone number could not be saved.");
                else if (PhoneNumberJoin.App.GetByParentIDAndPhoneNumberID(p.PersonID, number.PhoneNumberID) == null)
                    vrc += PhoneNumberJoin.App.AddTo(number.PhoneNumberID, p.PersonID, person_scid, false);
            }
            return vrc;
        }
    }

    /// <summary>A related person of a public inquiry, joined to it through an InquiryJoin.</summary>
    public class InquiryPersonViewQuick : RelatedPersonViewQuick
    {
        public InquiryPersonViewQuick(bool require_address) : base(require_address) { }

        public Guid InquiryID { get; set; }

        /// <summary>
        /// Saves the person and links it to the inquiry in one scope; AddressID is the address used,
        /// for the next person to share.
        /// </summary>
        public ValidationResultCollection Save(out Guid? AddressID)
        {
            var vrc = ValidationResultCollection.Success;
            AddressID = null;
            // A relative left empty (no existing person chosen, no name) is not saved, as
            // GuardianHouseholdShape.SaveNewStudentGuardian skips one.
            if (!ExistingPersonID.HasValue && string.IsNullOrEmpty(Firstname) && string.IsNullOrEmpty(Lastname)) return vrc;
            using (TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
                try
                {
                    vrc += SavePerson(out AddressID);
                    if (vrc.WasSuccessful)
                    {
                        var ij = InquiryJoin.App.New();
                        ij.InquiryID = InquiryID;
                        ij.PersonID = PersonIDUsedForSave.Value;
                        ij.RelativeTypeID = QuickRelativeTypeID;
                        ij.ReceiveCommunication = ReceiveCommunication ?? true;
                        vrc += InquiryJoin.App.Update(ij);
                    }
                    if (vrc.WasSuccessful) ts.Complete();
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

/*
 * Quick-adds a person related to a parent record, where the parent is a Person or an Inquiry, and
 * writes everything inside one read-committed transaction. Save first checks its inputs and throws
 * straight to the caller on bad input. It then resolves the person from either a GUID string or a
 * typed name, and resolves an address from either a GUID string or parsed text, linking it to the
 * person. Next it creates or updates the relationship join that fits the parent's system class,
 * and finally attaches an optional email and phone number. Each step runs only while the
 * accumulated validation results are still successful. Exceptions raised inside the transaction
 * are added to the returned collection instead of propagating, and the transaction commits only on
 * full success.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Transactions;

using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application {
    public class PersonViewQuick {
        public PersonViewQuick() {
        }

        /// <summary>
        /// Passing false lets Save accept an empty QuickAddressID; the parameterless constructor
        /// keeps the field's default of true, so an address is required.
        /// </summary>
        public PersonViewQuick(bool require_address) {
            _require_address = require_address;

        }

        /// <summary>
        /// Read together with ParentSystemClassID, which decides whether this is an Inquiry ID or a
        /// Person ID.
        /// </summary>
        public Guid ParentID { get; set; }

        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Either the GUID text of an existing person or a free-text name for a new one; Save trims
        /// and rewrites it in the name case.
        /// </summary>
        public string QuickPersonID { get; set; }

        /// <summary>
        /// Either the GUID text of an existing address, which is used without a lookup, or address
        /// text to parse; it may be empty when an address is not required.
        /// </summary>
        public string QuickAddressID { get; set; }

        public Nullable<Guid> RelativeTypeID { get; set; }

        /// <summary>
        /// Applied to the quick-added person: set on a new person, or overwritten on an existing
        /// one when non-empty.
        /// </summary>
        public string Gender { get; set; }

        private bool _require_address = true;

        public Nullable<bool> ReceiveCommunication { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public bool IsGuardian { get; set; }

        /// <summary>
        /// Save compares this against the exact strings "Guardian", "Ward" and "Neither".
        /// </summary>
        public string Guardianship { get; set; }

        public bool IsEmergency { get; set; }

        public bool CanPickup { get; set; }

        /// <summary>
        /// Applied to the parent person, and only when the parent is a Person.
        /// </summary>
        public string PersonGender { get; set; }

        /// <summary>
        /// Applied to the related person, and only when the parent is a Person.
        /// </summary>
        public string OtherPersonGender { get; set; }

        /// <summary>
        /// On an existing join it is written only when it has a value; on a new join it is always
        /// written, even as null.
        /// </summary>
        public Nullable<int> GuardianOrder { get; set; }

        public ValidationResultCollection Save() {


            // These checks run before the transaction scope, so their exceptions reach the caller
            // rather than the returned collection.
            if (RelativeTypeID.HasValue == false) {

                throw new Exception("The relation type is required!");
            }

            RelativeType r = RelativeType.App.Get(RelativeTypeID.Value);

            if (r == null) {
                throw new Exception("The relative type GUID provided did not map to a known relation type!");
            }

            if (string.IsNullOrEmpty(QuickPersonID)) {

                throw new Exception("Please provide a person!");
            }

            // An empty address is allowed only when the instance was built with require_address
            // set to false.
            if (string.IsNullOrEmpty(QuickAddressID) && _require_address) {
                throw new Exception("Please provide an address!");
            }

            ValidationResultCollection vrc = ValidationResultCollection.Success;

            using (TransactionScope ts = TransactionHelper.NewReadCommitted()) {
                try {

                    Person p = null;

                    // Used later as the parent class when email and phone joins are attached to
                    // the related person.
                    int person_system_class_id = new Person().GetSystemClassId();

                    Nullable<Guid> guid = null;

                    // Text that is not a GUID makes the constructor throw; the catch leaves guid
                    // null, which marks QuickPersonID as a name to create.
                    try { guid = new Guid(QuickPersonID); } catch { }

                    if (guid.HasValue == false) {

                        p = Person.App.New();

                        QuickPersonID = QuickPersonID.Trim();

                        // The last space splits the name: "Mary Ann Smith" gives Firstname "Mary
                        // Ann" and Lastname "Smith", while "Smith" alone sets only Lastname.
                        int spaceIndex = QuickPersonID.LastIndexOf(" ");

                        if (spaceIndex == -1) {

                            p.Lastname = QuickPersonID;

                        } else {

                            p.Firstname = QuickPersonID.Substring(0, spaceIndex);
                            p.Lastname = QuickPersonID.Substring(spaceIndex + 1);
                        }

                        // From here on guid refers to the new person, and p stays non-null so the
                        // address salutation can use it without another lookup.
                        guid = p.PersonID;

                        p.Gender = this.Gender;
                        vrc += Person.App.Update(p);

                    } else {

                        // A GUID that matches no person is not rejected here; existingPerson is
                        // null and nothing changes.
                        if (!string.IsNullOrEmpty(Gender)) {
                            Person existingPerson = Person.App.Get(guid.Value);

                            if (existingPerson != null) {
                                existingPerson.Gender = this.Gender;
                                vrc += Person.App.Update(existingPerson);
                            }
                        }
                    }

                    if (vrc.WasSuccessful) {

                        Nullable<Guid> address_guid = null;

                        // A null or empty QuickAddressID also throws and is swallowed, leaving
                        // address_guid null so that no address is linked.
                        try { address_guid = new Guid(QuickAddressID); } catch { }

                        if (address_guid.HasValue == false && string.IsNullOrEmpty(QuickAddressID) == false) {
                            Address address = Address.App.ParseAddress(QuickAddressID);

                            Person salutationPerson = p ?? Person.App.Get(guid.Value);

                            if (salutationPerson != null) {

                                address.SalutationFirstname = salutationPerson.Firstname;

                                address.SalutationLastname = salutationPerson.Lastname;

                                // A Lastname of "Smith" gives "The Smith Family".
                                address.FamilySalutation = string.Format("The {0} Family", salutationPerson.Lastname);
                            }

                            try {
                                ValidationResultCollection address_vrc = Address.App.Update(address);

                                if (address_vrc.WasSuccessful == false) {

                                    // Only the first exception-level result is turned into the
                                    // message shown to the user.
                                    ValidationResult result = address_vrc.ExceptionsWarningsAndFatals[0];
                                    string error_message = null;

                                    if (result != null) {

                                        error_message = string.Format("{0}: {1}", result.PropertyCode, result.Message);

                                    }


                                    vrc += ValidationResult.Exception("The address provided was not valid.  Please provide an address in the format:  Address, City, State, Zip Code.<br/><br/>The error was: " + error_message);

                                } else {
                                    address_guid = address.AddressID;
                                }
                            } catch (FoundSimilar fs) {
                                address_guid = fs.SimilarObject.GetValue<Guid>("AddressID");
                            }
                        }

                        if (vrc.WasSuccessful) {

                            if (address_guid.HasValue) {

                                // A new join is created only when the person is not already linked
                                // to this address, so saving again adds no second link.
                                AddressJoin aj = AddressJoin.App.GetByParentIDAndAddressID(guid.Value, address_guid.Value);

                                if (aj == null) {
                                    aj = AddressJoin.App.New(guid.Value, new Person().GetSystemClassId());

                                    aj.AddressID = address_guid.Value;
                                    aj.AddressTypeID = AddressType.App.GetDefaultAddressTypeID();
                                    // A null ReceiveCommunication defaults both mail flags to
                                    // true.
                                    aj.ReceiveMail = ReceiveCommunication.HasValue ? ReceiveCommunication.Value : true;
                                    aj.SendOfficialDocs = ReceiveCommunication.HasValue ? ReceiveCommunication.Value : true;

                                    vrc += AddressJoin.App.Update(aj);
                                }
                            }

                            if (vrc.WasSuccessful) {

                                if (ParentSystemClassID == new Inquiry().GetSystemClassId()) {

                                    // A new InquiryJoin is created every time, without checking
                                    // for an existing link between the inquiry and this person.
                                    InquiryJoin ij = InquiryJoin.App.New();

                                    ij.InquiryID = ParentID;
                                    ij.PersonID = guid.Value;
                                    ij.RelativeTypeID = r.RelativeTypeID;
                                    ij.ReceiveCommunication = ReceiveCommunication.HasValue ? ReceiveCommunication.Value : true;

                                    vrc += Galsanex.Platform.Application.InquiryJoin.App.Update(ij);


                                } else if (ParentSystemClassID == new Person().GetSystemClassId()) {

                                    if (!string.IsNullOrEmpty(this.PersonGender)) {

                                        Person pd = Person.App.Get(ParentID);

                                        if (pd != null) {

                                            pd.Gender = this.PersonGender;

                                            // The results of these gender updates are not added to
                                            // vrc, so they do not decide whether the save
                                            // succeeds.
                                            Person.App.Update(pd);

                                        }
                                    }

                                    if (!string.IsNullOrEmpty(this.OtherPersonGender)) {

                                        Person po = Person.App.Get(guid.Value);

                                        if (po != null) {

                                            po.Gender = this.OtherPersonGender;

                                            Person.App.Update(po);

                                        }
                                    }

                                    // An existing join between the parent and the related person
                                    // takes the update path below; otherwise a new join is built.
                                    PersonJoin pj = PersonJoin.App.Get(ParentID, guid.Value);

                                    if (pj != null) {

                                        pj.IsEmergency = IsEmergency;
                                        pj.CanPickup = CanPickup;

                                        bool gurdian = Guardianship == "Guardian";
                                        bool Ward = Guardianship == "Ward";

                                        // Guardian direction: the related person becomes PersonID
                                        // and the parent becomes OtherPersonID. The check below is
                                        // then true only if both IDs are the same, so
                                        // RelativeTypeID normally ends as r.RelativeTypeID,
                                        // replacing the value just assigned.
                                        if (gurdian == true) {
                                            pj.OtherPersonID = ParentID;
                                            pj.PersonID = guid.Value;
                                            pj.IsGuardian = true;
                                            pj.RelativeTypeID = r.CounterpartRelativeTypeID;

                                            if (pj.PersonID == ParentID) {

                                                pj.RelativeTypeID = r.CounterpartRelativeTypeID;

                                            } else {

                                                pj.RelativeTypeID = r.RelativeTypeID;

                                            }

                                        } else if (Ward == true) {

                                            // Ward direction: the parent becomes PersonID, so the
                                            // check below always picks CounterpartRelativeTypeID.
                                            pj.IsGuardian = true;
                                            pj.PersonID = ParentID;
                                            pj.OtherPersonID = guid.Value;

                                            if (pj.PersonID == ParentID) {

                                                pj.RelativeTypeID = r.CounterpartRelativeTypeID;

                                            } else {

                                                pj.RelativeTypeID = r.RelativeTypeID;

                                            }

                                        } else {

                                            // With neither guardianship value, the stored
                                            // direction is kept and the relative type follows
                                            // whichever side the parent is on.
                                            pj.IsGuardian = false;

                                            if (pj.PersonID == ParentID) {

                                                pj.RelativeTypeID = r.CounterpartRelativeTypeID;

                                            } else {

                                                pj.RelativeTypeID = r.RelativeTypeID;

                                            }
                                        }

                                        // The change set is built from the modified join and saved
                                        // through an update keyed by PersonJoinID.
                                        ParameterDictionary changes = new ParameterDictionary(pj);

                                        if (this.GuardianOrder.HasValue)
                                            changes["GuardianOrder"] = this.GuardianOrder;


                                        vrc += PersonJoin.App.Update(pj.PersonJoinID, changes);

                                    } else {

                                        // By default the new join points from the related person
                                        // to the parent with r.RelativeTypeID; "Ward" reverses the
                                        // direction and switches to the counterpart type, as in
                                        // the update path.
                                        pj = PersonJoin.App.NewWithPersonID(guid.Value);
                                        pj.OtherPersonID = ParentID;
                                        pj.RelativeTypeID = r.RelativeTypeID;
                                        pj.CanPickup = CanPickup;
                                        pj.IsEmergency = IsEmergency;

                                        // Any other Guardianship value, null included, leaves
                                        // IsGuardian as NewWithPersonID set it.
                                        if (Guardianship == "Neither") {

                                            pj.IsGuardian = false;

                                        } else if (Guardianship == "Guardian") {

                                            pj.IsGuardian = true;

                                        } else if (Guardianship == "Ward") {

                                            pj.IsGuardian = true;
                                            pj.PersonID = ParentID;
                                            pj.OtherPersonID = guid.Value;
                                            pj.RelativeTypeID = r.CounterpartRelativeTypeID;
                                        }

                                        ParameterDictionary changes = new ParameterDictionary(pj);

                                        changes["GuardianOrder"] = this.GuardianOrder;


                                        vrc += PersonJoin.App.Update(pj.PersonJoinID, changes);


                                    }
                                } else {

                                    // This is thrown inside the try, so it ends up in vrc and the
                                    // transaction is not completed.
                                    throw new Exception("Currently, Person Editor's quick add functionality can only be used when Parent is Person or Inquiry.  The ParentSystemClassID provided did not map to either of those types (" + ParentSystemClassID.ToString() + ")");

                                }
                            }
                        }
                    }

                    // Email and phone are attached to the related person under the Person system
                    // class, and only while every earlier step has succeeded.
                    if (string.IsNullOrEmpty(this.Email) == false && vrc.WasSuccessful) {

                        vrc += EmailAddress.App.AddTo(this.Email, guid.Value, person_system_class_id, true);
                    }

                    if (string.IsNullOrEmpty(this.PhoneNumber) == false && vrc.WasSuccessful) {

                        PhoneNumber number = null;

                        // The first similar existing number is reused, so a number already on file
                        // is not created again.
                        List<PhoneNumber> numbers = Galsanex.Platform.Application.PhoneNumber.App.FindSimilar(this.PhoneNumber, null);

                        if (numbers != null && numbers.Count > 0)
                            number = numbers[0];

                        if (number == null) {

                            number = Galsanex.Platform.Application.PhoneNumber.App.New();
                            number.Number = this.PhoneNumber;

                            try {
                                vrc += Galsanex.Platform.Application.PhoneNumber.App.Update(number);

                            } catch (FoundSimilar fs) {
                                Guid similarFoundGuid = fs.SimilarObject.GetValue<Guid>("PhoneNumberID");

                                number = Galsanex.Platform.Application.PhoneNumber.App.Get(similarFoundGuid);
                            }
                        }

                        if (vrc.WasSuccessful) {
                            // The number is linked only if this person is not already joined to
                            // it.
                            PhoneNumberJoin pnj = PhoneNumberJoin.App.GetByParentIDAndPhoneNumberID(guid.Value, number.PhoneNumberID);

                            if (pnj == null) {
                                pnj = PhoneNumberJoin.App.New(guid.Value, person_system_class_id);
                                pnj.PhoneNumberID = number.PhoneNumberID;

                                vrc += PhoneNumberJoin.App.Update(pnj);

                            }
                        }

                    }

                    // Without Complete, disposing the scope rolls back every write above,
                    // including the creation of a new person.
                    if (vrc.WasSuccessful) ts.Complete();


                } catch (Exception ex) {

                    // The exception is returned as a validation entry, and because Complete was
                    // not reached the transaction rolls back.
                    vrc.Add(ex);

                }
            }

            return vrc;
        }
    }
}

/*
 * Static operations on people: merging one person record into another, setting a person's primary
 * address, email, phone and name, finding or creating a shared guest person, and listing likely
 * duplicate people. Merge fills the target's empty fields from the source, saves it, then moves
 * each kind of related record in a fixed order, running each step only while the accumulated
 * result is still successful. SetPrimaryAPE reuses an existing similar address or phone where one
 * is found, otherwise creates one, and commits its read-committed transaction only when every step
 * succeeded. The guest person's ID is kept in a client setting so that later calls reuse one
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, IFilterQualifier, ITitleExpression<tw_Person>
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, System.Guid, Person.App>
        {

            /// <summary>
            /// Combines two records into one. The from record will no longer exist after the merge, and any references to it will now point to the to record.
            /// </summary>
            /// <param name="FromPersonID"></param>
            /// <param name="ToPersonID"></param>
            /// <returns></returns>
            public static ValidationResultCollection Merge(Guid FromPersonID, Guid ToPersonID)
            {
                using (var dc = NewDataContext)
                {
                    // The system class ID of Person is passed to the move steps that key related
                    // rows by owner class as well as owner ID.
                    var person_class_id = new Person().GetSystemClassId();
                    var from_person = Person.App.Get(FromPersonID);
                    var to_person = Person.App.Get(ToPersonID);

                    // A missing source or target makes the merge a no-op that still reports
                    // success, so callers cannot tell it apart from a completed merge.
                    if (from_person == null || to_person == null) return ValidationResultCollection.Success;

                    //Combine all properties with the exception of the values that are already entered. This way we are not overwriting a value, simply supplying values that are null.
                    Extension.CopyPropertiesIfNotExist(to_person, from_person);

                    // The target is saved here, before the health-record check below, so a
                    // conflict found there does not undo this update.
                    var result = Person.App.Update(to_person);

                    var from_health_infos = HealthInfo.App.GetByPersonID(FromPersonID, null);
                    var to_health_infos = HealthInfo.App.GetByPersonID(ToPersonID, null);
                    // A merge is refused only when both people have health records; if just one
                    // side has them, they are left for the later steps.
                    if (from_health_infos.Count > 0 && to_health_infos.Count > 0)
                    {
                        // The conflict is added to result so that the WasSuccessful checks below
                        // skip the later move steps whenever it marks the result as failed.
                        result.Add(new Exception("Unable to complete merge because the person records you are attempting to merge both contain health records. You must resolve this conflict before you may proceed with the merge."));
                    }

                    //Move donations
                    if (result.WasSuccessful) result += Donation.App.ChangeDonor(FromPersonID, ToPersonID, person_class_id);

                    //Move Donor Profiles
                    if (result.WasSuccessful) result += DonorProfileJoin.App.MergeMembersIntoProfiles(FromPersonID, ToPersonID);

                    //Move MetaDatas
                    if (result.WasSuccessful) result = MetaDataValue.App.Move(FromPersonID, ToPersonID, person_class_id);

                    //Move Addresses
                    if (result.WasSuccessful) result += AddressJoin.App.Move(FromPersonID, ToPersonID, person_class_id);

                    //Move EmailAddresses
                    if (result.WasSuccessful) result += EmailAddress.App.Move(FromPersonID, ToPersonID, person_class_id);

                    //Move PhoneNumbers
                    if (result.WasSuccessful) result += PhoneNumberJoin.App.Move(FromPersonID, ToPersonID, person_class_id);

                    //Move Teachers
                    if (result.WasSuccessful) result += Teacher.App.Combine(FromPersonID, ToPersonID);

                    //Move Students
                    if (result.WasSuccessful) result += Student.App.Combine(FromPersonID, ToPersonID);

                    //Move PersonJoins
                    if (result.WasSuccessful) result += PersonJoin.App.Combine(FromPersonID, ToPersonID);

                    //Move Pictures
                    if (result.WasSuccessful) result += Picture.App.MergeIfNone(FromPersonID, ToPersonID);

                    //Move tags.
                    if (result.WasSuccessful) result += Galsanex.Common.Lib.Data.FindGuid.ReplaceGuid(FromPersonID, ToPersonID, dc, new System.Collections.Generic.List<string>() { "tw_Person" });
                    // The collected results of all steps that ran are returned; a step skipped
                    // after a failure adds nothing.
                    return result;
                }
            }

            /// <summary>
            /// Sets the Person's primary address/email/phone number
            /// </summary>
            /// <param name="PersonID"></param>
            /// <param name="AddressText"></param>
            /// <param name="PhoneNumberText"></param>
            /// <param name="EmailAddressText"></param>
            public static ValidationResultCollection SetPrimaryAPE(Guid PersonID, string AddressText, string PhoneNumberText, string EmailAddressText, string Firstname, string Lastname)
            {
                // Every save below runs inside this transaction, so when it is not completed the
                // work done through it is rolled back on dispose.
                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    using (var dc = NewDataContext)
                    {
                        // An unknown PersonID skips all work and returns Success with nothing
                        // changed.
                        var person = Get(PersonID);
                        if (person != null)
                        {
                            Address current_address = null;
                            EmailAddress current_email = null;
                            PhoneNumber current_phonenumber = null;
                            Address new_address;
                            Address similar_address = null;

                            // Of the defaults fetched, only current_address is used below, to
                            // avoid re-linking the address the person already has.
                            Person.App.GetDefaults(person.PersonID, out current_address, out current_email, out current_phonenumber, out similar_address);

                            // Address
                            if (!string.IsNullOrEmpty(AddressText))
                            {
                                new_address = Address.App.ParseAddress(AddressText);
                                var x = Galsanex.Common.Lib.TraitAttribute.CreateOn<Galsanex.Common.Lib.Application.SimilarTrait, Address>(new_address);

                                // Check if a similar or exact match exists in database
                                var similar_check = x.CheckForSimilar(dc, dc.tw_Addresses);
                                // When several stored addresses are similar, the first match is
                                // taken as the one to link.
                                if (similar_check.Matches.Count > 0)
                                {
                                    var existing_address = similar_check.Matches[0].GetValue<Guid>("AddressID");
                                    // The join is added only if the match differs from the current
                                    // address; a match equal to it leaves the data as it is.
                                    if (current_address == null || existing_address != current_address.AddressID)
                                    {
                                        result += AddressJoin.App.AddTo(existing_address, PersonID, person.GetSystemClassId(), true);
                                    }
                                }
                                else // Singular entity not found in Database
                                {
                                    // No similar address exists, so the parsed address is saved
                                    // first and gets an AddressID for the join.
                                    result += Address.App.Update(new_address);
                                    if (result.WasSuccessful)
                                    {
                                        result += AddressJoin.App.AddTo(new_address.AddressID, PersonID, person.GetSystemClassId(), true);
                                    }
                                }
                            }

                            // Email
                            if (!string.IsNullOrEmpty(EmailAddressText))
                            {
                                result += EmailAddress.App.AddTo(EmailAddressText, PersonID, person.GetSystemClassId(), true);
                            }

                            // Phone Number
                            if (!string.IsNullOrEmpty(PhoneNumberText))
                            {
                                PhoneNumber existing_phone_number = null;
                                // An existing similar number is reused, so one PhoneNumber row can
                                // be shared by several owners; otherwise a new one is created from
                                // the raw text.
                                var similar = PhoneNumber.App.FindSimilar(PhoneNumberText, null);
                                if (similar != null && similar.Count > 0)
                                {
                                    existing_phone_number = similar[0];
                                }
                                else
                                {
                                    existing_phone_number = PhoneNumber.App.New();
                                    existing_phone_number.Number = PhoneNumberText;
                                    result += PhoneNumber.App.Update(existing_phone_number);
                                }

                                // Could be a AddTo there and existing if the value is the same as primary, but used for something else.
                                if (result.WasSuccessful)
                                {
                                    result += PhoneNumberJoin.App.AddTo(existing_phone_number.PhoneNumberID, PersonID, person.GetSystemClassId(), true);
                                }
                            }

                            // Both names are assigned when either is given, so passing only
                            // Firstname "Ann" with a null Lastname also sets the stored Lastname
                            // to null.
                            if (!string.IsNullOrEmpty(Firstname) || !string.IsNullOrEmpty(Lastname))
                            {
                                person.Firstname = Firstname;
                                person.Lastname = Lastname;
                                result += Update(person);
                            }

                        }
                    }

                    // Complete is called only on full success; any failed step leaves the whole
                    // call uncommitted.
                    if (result.WasSuccessful) ts.Complete();
                    return result;
                }
            }
            /// <summary>
            /// Get the Logged in Person or guest Person.
            /// </summary>
            /// <returns></returns>
            public static Person GetLoggedInPersonOrGuestPerson()
            {
                var person = GetLoggedInPerson();
                // With no logged-in person, the shared guest record is returned, and it is created
                // on first use.
                if (person == null) person = GetOrCreateAndSetGuestPerson();
                return person;
            }
            /// <summary>
            /// Gets and sets a guest person
            /// </summary>
            /// <returns></returns>
            public static Person GetOrCreateAndSetGuestPerson()
            {
                var guest_person_id = ClientSettingBase<Guid?, ClientSettings.GuestPerson>.GetValue();
                Person person = null;
                // The stored ID may point to a record that no longer exists, in which case Get
                // returns null and a new guest is created.
                if (guest_person_id.HasValue) person = Get(guest_person_id.Value);

                if (person == null)
                {
                    person = New();
                    person.Firstname = "Guest";
                    person.Lastname = "Person";
                    person.Company = "";
                    // The guest is created inactive, with empty strings instead of nulls in its
                    // text fields.
                    person.Active = false;
                    person.BodyHTML = "";
                    person.NamePrefix = "";
                    person.NameSuffix = "";
                    person.Title = "";
                    Person.App.Update(person);

                    // The new ID is saved to the client setting only after Update, so the
                    // following calls find and reuse this record.
                    ClientSettingBase<Guid?, ClientSettings.GuestPerson>.SetValue(person.PersonID);
                }

                return person;
            }

            /// <summary>
            /// Gets the person associated to the student that is associated to the enrollment - based on enrollmentID.
            /// </summary>
            /// <param name="EnrollmentID"></param>
            /// <returns></returns>
            public static Person GetForEnrollment(Guid EnrollmentID)
            {
                using (var dc = NewDataContext)
                {
                    // The person is reached through the enrollment's admission and student; an
                    // unknown EnrollmentID gives null from FirstOrDefault.
                    var result = dc.tw_Enrollments.Where(e => e.EnrollmentID == EnrollmentID).Select(e => new Person(e.tw_Admission.tw_Student.tw_Person));
                    return result.FirstOrDefault();
                }
            }

            /// <summary>
            /// Gets a paged list of Person duplicates
            /// </summary>
            /// <param name="modifier"></param>
            /// <param name="CompareLength"></param>
            /// <returns></returns>
            public static Galsanex.Common.Lib.PagedResult<PersonJoin.Full> GetPossibleDuplicatesList(Galsanex.Common.Lib.QueryModifier modifier, int? CompareLength)
            {
                // A null, zero or negative length becomes 0, which the query below treats as 100
                // characters, in practice the whole name.
                if (CompareLength < 1 || !CompareLength.HasValue) CompareLength = 0;
                using (var dc = NewDataContext)
                {
                    // Each person gets a lower-cased comparison key from the name prefixes; with
                    // CompareLength 3, "Johnathan Smith" and "John Smithers" both give "joh smi".
                    var people = dc.tw_Persons.Select(p => new
                    {
                        PersonID = p.PersonID,
                        Firstname = p.Firstname,
                        Compare = p.Firstname.ToLower().Substring(0, CompareLength.Value == 0 ? 100 : CompareLength.Value) + " " + p.Lastname.ToLower().Substring(0, CompareLength.Value == 0 ? 100 : CompareLength.Value),
                        Lastname = p.Lastname,
                        Created = p.Created
                    }).ToList();

                    // This in-memory self-join on the key pairs every person with everyone sharing
                    // it, including themselves, and lists each pair in both orders.
                    var joins = people.Join(people, p => p.Compare, p1 => p1.Compare, (p, p1) => new { Person = p, OtherPerson = p1 });

                    var not_dups = dc.tw_NotDuplicates.ToList();
                    // Self-pairs are dropped, as are pairs recorded as not duplicates in either
                    // direction; each remaining pair still appears twice, as (A, B) and (B, A).
                    var joins2 = joins.Where(x => x.OtherPerson.PersonID != x.Person.PersonID).Where(x => not_dups.Where(nd => (nd.OtherID == x.OtherPerson.PersonID && nd.TwPersonID == x.Person.PersonID) || (nd.OtherID == x.Person.PersonID && nd.TwPersonID == x.OtherPerson.PersonID)).Count() == 0).Select(x => new PersonJoin.Full()
                    {
                        PersonID = x.Person.PersonID,
                        OtherPersonID = x.OtherPerson.PersonID,
                        PersonTitle = x.Person.Lastname + ", " + x.Person.Firstname,
                        OtherPersonTitle = x.OtherPerson.Lastname + ", " + x.OtherPerson.Firstname,
                    });

                    // All rows are already in memory, so the modifier is applied to the finished
                    // list rather than to the database query.
                    return joins2.AsQueryable().Apply(dc, modifier);
                }
            }

            /// <summary>
            /// Gets the persons title - defaults to "FirstName LastName"
            /// </summary>
            /// <param name="person"></param>
            /// <returns></returns>
            public static string GetTitle(Person person)
            {
                if (person == null) return null;
                // Only first and last name are used, joined by one space; a person with Firstname
                // "Ann" and Lastname "Lee" gives "Ann Lee".
                return string.Format("{0} {1}", person.Firstname, person.Lastname);
            }

            public static string GetTitle(Person.Full person)
            {
                // Converts the full object to Person and reuses the format above.
                return GetTitle((Person)person);
            }


            /// <summary>
            /// Do invoices exist for the logged in user?
            /// </summary>
            /// <returns></returns>
            public static bool DoesLoggedInPersonHaveInvoices()
            {
                var inv = Invoice.App.GetInvoicesForCurrentUser(null);
                // A null list is treated the same as an empty one and gives false.
                if (inv != null && inv.Count > 0) return true;
                return false;
            }
        }
    }
}

/*
 * Updates the people and household addresses attached to a lead from one submitted contact form,
 * inside a single read-committed transaction. The form describes up to two households, each with
 * an address slot and two person slots, and each slot says whether to create a record, reuse an
 * existing one by ID, or leave it empty. Addresses and people are resolved and saved first. Then
 * lead-to-person join rows and person-to-address links are written, repeated persons are rejected,
 * and finally the lead's metadata values are rewritten to record what was chosen. Errors are
 * gathered in one ValidationResultCollection that is returned to the caller, and the transaction
 * is completed only when that collection ends successful; a null shape or an unknown lead throws
 * instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;


namespace Galsanex.Platform.Application
{
	/// <summary>
	/// This class represents a Lead.
	/// </summary>
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, ITitleExpression<tw_Lead>
	{
        #region LOGIC
        #region App
        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>
        {
            #region Public Lead Contact Methods
            /// <summary>
            /// Takes the shape posted by the public lead contact form and returns the accumulated
            /// results, whose keys are either shape property names or, for person and join errors
            /// copied in through AddWithPrefix, messages prefixed with the slot name such as
            /// Household1Guardian1. The work runs in a fixed order: household 1 address, its two
            /// people, their joins; household 2 address, its two people, their joins; duplicate
            /// check; metadata. Each later stage uses the objects the earlier stages loaded or
            /// created, so reordering the blocks changes which records exist when a step runs.
            /// </summary>
            public static ValidationResultCollection UpdatePublicLeadContactShape(PublicLeadContactShape shape)
            {
                // Running accumulator for the whole method: later results are merged into it with
                // += and AddResult, and its WasSuccessful flag decides every early return and
                // whether the transaction is completed.
                var results = ValidationResultCollection.Success;

                // A null shape is a caller error, so it throws instead of returning a validation
                // result; no transaction has been opened yet at this point.
                if (shape == null) throw new Exception("A shape was not provided to UpdatePublicLeadContactShape");

                // Every read and write below runs inside this one transaction. txn.Complete is
                // called only at the very end and only when results are still successful, so each
                // early return below leaves the using block without completing it.
                using (var txn = TransactionHelper.NewReadCommitted())
                {
                    // The lead is needed for its LeadID and system class ID when the metadata
                    // values are written at the end. An unknown LeadID throws rather than adding a
                    // validation message.
                    var lead = Lead.App.Get(shape.LeadID);
                    if (lead == null) throw new Exception("The Lead indicated does not exist!  I cannot update contacts.");

                    // Country code given to any new address whose form country code is null; it
                    // falls back to US when the company setting has no value. An empty string from
                    // the form is not null, so it is kept as it is.
                    var defaultCountry = ClientSettings.CompanyCountry.GetValue() ?? "US";

                    // The join rows already linking this lead to people. They are searched by
                    // PersonID further down so that a person already on the lead has their row
                    // updated instead of getting a second row. A null page is replaced with an
                    // empty list so those searches need no null check.
                    var leadParticipants = LeadJoinPerson.App.GetByLeadID(shape.LeadID, null).PagedData ?? new List<LeadJoinPerson.Full>();

                    // These defaults are used only for the phone and email of newly created
                    // household 1 people; household 2 people get neither.
                    var defaultPhoneNumberType = PhoneNumberType.App.GetDefault();
                    var defaultEmailType = EmailType.App.GetDefault();

                    // Collects the PersonID of each person slot that ended up filled, so the
                    // duplicate check near the end can count how often one person was chosen. A
                    // person appears once for each slot they fill, so two slots pointing at the
                    // same PersonID give a count of 2.
                    var leadParticipantsHandled = new List<Guid>();

                    MetaDataValue household1ChoiceMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household1Choice");
                    MetaDataValue household1AddressIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household1AddressID");
                    MetaDataValue household1Guardian1PersonIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household1Guardian1PersonID");
                    MetaDataValue household1Guardian2PersonIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household1Guardian2PersonID");
                    MetaDataValue household2ChoiceMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household2Choice");
                    MetaDataValue household2AddressIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household2AddressID");
                    MetaDataValue household2Guardian1PersonIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household2Guardian1PersonID");
                    MetaDataValue household2Guardian2PersonIDMDV = MetaDataValue.App.GetSingle(shape.LeadID, "Household2Guardian2PersonID");

                    // Stays null when household 1 ends with no address: choice None, or choice New
                    // with both the street line and the city empty. A null address skips the
                    // address links below and makes the metadata record the household choice as
                    // None.
                    Address household1Address = null;

                    //handle hh
                    if (shape.Household1Choice == "New")
                    {
                        // A new address is created only when the first street line or the city is
                        // filled. A form that picked New but left both blank is treated like None,
                        // without an error.
                        if (!String.IsNullOrEmpty(shape.Household1Address1) || !String.IsNullOrEmpty(shape.Household1City))
                        {
                            household1Address = GalsanexCrudApplicationLogicBase<Address, tw_Address, Address.Full, Address.App>.New();
                            household1Address.Address1 = shape.Household1Address1;
                            household1Address.Address2 = shape.Household1Address2;
                            household1Address.City = shape.Household1City;
                            household1Address.Region = shape.Household1Region;
                            household1Address.PostalCode = shape.Household1PostalCode;
                            household1Address.CountryCode = shape.Household1CountryCode ?? defaultCountry;

                            // The insert result is merged into results. A failure here stops the
                            // method at the WasSuccessful check after these branches, before any
                            // person is touched.
                            results += Address.App.InsertWithoutSimilarityChecking(household1Address);
                        }
                    }
                    else if (shape.Household1Choice == "Existing")
                    {
                        // Existing needs the chosen address ID. Without one, an error is added and
                        // the check after the branches returns before the people are processed.
                        if (shape.Household1AddressID == null)
                        {
                            results.AddResult("Household1AddressID", "Please choose the existing household");
                        }
                        else
                        {
                            household1Address = Address.App.Get((Guid)shape.Household1AddressID);

                            // The address may have been removed since the form was loaded; this
                            // adds an error instead of throwing, and the method then stops at the
                            // check after the branches.
                            if (household1Address == null) results.AddResult("Household1AddressID", "The household indcated no longer exists!");
                        }
                    }
                    else 
                    {
                        // Choice strings are compared exactly and case-sensitively. For households
                        // only New, Existing and None are accepted, and any other value, including
                        // null, returns at once with an error.
                        if (shape.Household1Choice != "None")
                        {
                            results.AddResult("Household1Choice", "An invalid Household Choice was indicated: " + shape.Household1Choice);
                            return results;
                        }
                    }

                    // From here on household 1 has either a loaded or inserted address, or none at
                    // all.
                    if (!results.WasSuccessful) return results; //return errors if there are any!

                    Person household1Guardian1 = null;

                    //handle hh1 g1
                    if (shape.Household1Guardian1Choice == "New")
                    {
                        // As with the address, a new person is created only when a first or last
                        // name is given. With both empty the slot stays empty and no error is
                        // raised.
                        if (!String.IsNullOrEmpty(shape.Household1Guardian1Firstname) || !String.IsNullOrEmpty(shape.Household1Guardian1Lastname))
                        {
                            household1Guardian1 = GalsanexCrudApplicationLogicBase<Person, tw_Person, Person.Full, Person.App>.New();
                            household1Guardian1.Firstname = shape.Household1Guardian1Firstname;
                            household1Guardian1.Lastname = shape.Household1Guardian1Lastname;
                            household1Guardian1.Gender = shape.Household1Guardian1Gender;                       

                            // The person is validated before it is saved, so field errors come
                            // back under keys prefixed with Household1Guardian1 and nothing is
                            // written when validation fails.
                            var personResults = Person.App.Validate(household1Guardian1, new ParameterDictionary(household1Guardian1.AsDictionary()));
                            if (!personResults.WasSuccessful)
                            {
                                results.AddWithPrefix(personResults, "Household1Guardian1");
                                return results;
                            }

                            // A new person is saved through Update, and a failed save is added
                            // with the same prefix and ends the method. The PersonID of this
                            // object is then used as the parent for the phone number, the email
                            // and the lead join row.
                            personResults += Person.App.Update(household1Guardian1);
                            if (!personResults.WasSuccessful)
                            {
                                results.AddWithPrefix(personResults, "Household1Guardian1");
                                return results;
                            }

                            //handle phone
                            if (!String.IsNullOrEmpty(shape.Household1Guardian1Phone))
                            {
                                // The phone is attached through ReconcileNumberFor with the
                                // default phone type, keyed by the person's ID and system class. A
                                // failed result ends the method, and its messages are added
                                // without a slot prefix.
                                var phoneResults = PhoneNumber.App.ReconcileNumberFor(household1Guardian1.PersonID, household1Guardian1.GetSystemClassId(), shape.Household1Guardian1Phone, defaultPhoneNumberType.PhoneNumberTypeID);
                                if (!phoneResults.WasSuccessful)
                                {
                                    results += phoneResults;
                                    return results;
                                }
                            }

                            //handle email
                            if (!String.IsNullOrEmpty(shape.Household1Guardian1Email))
                            {
                                // The email record is built with the default email type, and the
                                // person is set as its parent by ID and system class.
                                var emailAddress = EmailAddress.App.NewWithEmailTypeID(defaultEmailType.EmailTypeID);
                                emailAddress.ParentID = household1Guardian1.PersonID;
                                emailAddress.ParentSystemClassID = household1Guardian1.GetSystemClassId();
                                emailAddress.Email = shape.Household1Guardian1Email;

                                // An email that fails validation is left out without a message:
                                // the validation result is not merged, so a bad address neither
                                // blocks the save nor reaches the caller. Only the Update result
                                // of a valid email is merged, and for this slot a failed Update
                                // does not return at once; it is caught by the later WasSuccessful
                                // checks.
                                var emailResults = EmailAddress.App.Validate(emailAddress, new ParameterDictionary(emailAddress.AsDictionary()));                            
                                if (emailResults.WasSuccessful)
                                {
                                    results += EmailAddress.App.Update(emailAddress);
                                }
                            }

                        }
                    }
                    else if (shape.Household1Guardian1Choice == "Existing")
                    {
                        // An Existing choice with no PersonID leaves the slot empty without an
                        // error, unlike household 1's Existing address choice, which requires an
                        // ID.
                        if (shape.Household1Guardian1PersonID != null)
                        {
                            household1Guardian1 = Person.App.Get((Guid)shape.Household1Guardian1PersonID);

                            if (household1Guardian1 == null) results.AddResult("Household1Guardian1PersonID", "The person indcated no longer exists!");
                        }
                    }
                    else
                    {
                        // Person slots accept only New and Existing, so None and null also land
                        // here. The error is added without returning; processing goes on, and the
                        // error keeps the join writes, the metadata and the commit from happening.
                        results.AddResult("Household1Guardian1Choice", "An unknown Person Choice was provided: " + shape.Household1Guardian1Choice);
                    }

                    // Only slots that ended with a person are recorded; a New slot with no names
                    // or an Existing slot without an ID adds nothing.
                    if(household1Guardian1 != null) leadParticipantsHandled.Add(household1Guardian1.PersonID);


                    Person household1Guardian2 = null;
                    //handle hh1 g2
                    if (shape.Household1Guardian2Choice == "New")
                    {
                        // Same flow as the first person, with different error handling: a failed
                        // validation is recorded without returning, so the save, phone and email
                        // are skipped while the method goes on to the checks below.
                        if (!String.IsNullOrEmpty(shape.Household1Guardian2Firstname) || !String.IsNullOrEmpty(shape.Household1Guardian2Lastname))
                        {
                            household1Guardian2 = GalsanexCrudApplicationLogicBase<Person, tw_Person, Person.Full, Person.App>.New();
                            household1Guardian2.Firstname = shape.Household1Guardian2Firstname;
                            household1Guardian2.Lastname = shape.Household1Guardian2Lastname;
                            household1Guardian2.Gender = shape.Household1Guardian2Gender;

                            var personResults = Person.App.Validate(household1Guardian2, new ParameterDictionary(household1Guardian2.AsDictionary()));
                            if (!personResults.WasSuccessful)
                            {
                                results.AddWithPrefix(personResults, "Household1Guardian2");
                            }
                            else
                            {
                                // Saving happens only after validation passed; a failed save ends
                                // the method with the errors prefixed by Household1Guardian2.
                                personResults += Person.App.Update(household1Guardian2);
                                if (!personResults.WasSuccessful)
                                {
                                    results.AddWithPrefix(personResults, "Household1Guardian2");
                                    return results;
                                }

                                //handle phone
                                if (!String.IsNullOrEmpty(shape.Household1Guardian2Phone))
                                {
                                    var phoneResults = PhoneNumber.App.ReconcileNumberFor(household1Guardian2.PersonID, household1Guardian2.GetSystemClassId(), shape.Household1Guardian2Phone, defaultPhoneNumberType.PhoneNumberTypeID);
                                    if (!phoneResults.WasSuccessful)
                                    {
                                        results += phoneResults;
                                        return results;
                                    }
                                }

                                //handle email
                                if (!String.IsNullOrEmpty(shape.Household1Guardian2Email))
                                {
                                    var emailAddress = EmailAddress.App.NewWithEmailTypeID(defaultEmailType.EmailTypeID);
                                    emailAddress.ParentID = household1Guardian2.PersonID;
                                    emailAddress.ParentSystemClassID = household1Guardian2.GetSystemClassId();
                                    emailAddress.Email = shape.Household1Guardian2Email;

                                    // As with the first person, an invalid email is dropped
                                    // without a message; here, though, a failed Update of a valid
                                    // email returns at once with whatever results have been
                                    // gathered so far.
                                    var emailResults = EmailAddress.App.Validate(emailAddress, new ParameterDictionary(emailAddress.AsDictionary()));                            
                                    if (emailResults.WasSuccessful)
                                    {
                                        results += EmailAddress.App.Update(emailAddress);
                                        if (!results.WasSuccessful) return results;
                                    }
                                }
                            }
                        }

                    }
                    else if (shape.Household1Guardian2Choice == "Existing")
                    {
                        // Same Existing rule as the first person: a missing PersonID leaves the
                        // slot empty, and a missing record adds an error.
                        if(shape.Household1Guardian2PersonID != null)
                        {
                            household1Guardian2 = Person.App.Get((Guid)shape.Household1Guardian2PersonID);

                            if (household1Guardian2 == null) results.AddResult("Household1Guardian2PersonID", "The person indcated no longer exists!");
                        }
                    }
                    else
                    {
                        results.AddResult("Household1Guardian2Choice", "An unknown Person Choice was provided: " + shape.Household1Guardian2Choice);
                    }

                    if (household1Guardian2 != null) leadParticipantsHandled.Add(household1Guardian2.PersonID);

                    //reconcile the primary lead people with the address
                    if (results.WasSuccessful)
                    {
                        if(household1Guardian1 != null)
                        {
                            // Reuses the lead's existing join row for this person when there is
                            // one, so a resubmitted form updates the guardian, communication and
                            // relative type values instead of adding a second row; otherwise a new
                            // row is started for this lead.
                            var lead1g1_join = leadParticipants.FirstOrDefault(x => x.PersonID == household1Guardian1.PersonID);
                            if (lead1g1_join == null)
                            {
                                lead1g1_join = new LeadJoinPerson.Full(LeadJoinPerson.App.NewWithLeadID(shape.LeadID));
                            }


                            lead1g1_join.IsGuardian                         = shape.Household1Guardian1IsGuardian;
                            lead1g1_join.ReceiveCommunication               = shape.Household1Guardian1ReceiveCommunication;
                            // A missing relative type is stored as Guid.Empty rather than left
                            // null.
                            lead1g1_join.RelativeTypeID                     = shape.Household1Guardian1RelativeTypeID ?? Guid.Empty;

                            // PersonID is set after the other values so a new row also gets the
                            // person; for a found row it is the same value it already held.
                            lead1g1_join.PersonID                           = household1Guardian1.PersonID;

                            // Update saves both found and newly started join rows; a failure ends
                            // the method with the errors prefixed by the slot name.
                            var joinResults = LeadJoinPerson.App.Update(lead1g1_join);
                            if (!joinResults.WasSuccessful)
                            {
                                results.AddWithPrefix(joinResults, "Household1Guardian1");
                                return results;
                            }


                            if (household1Address != null)
                            {
                                // Links the person to the household address through
                                // AddressJoin.Reconcile, with the person's system class as the
                                // parent type and true as the last argument for every household
                                // link in this method. The result is merged but not checked at
                                // once, so a failure shows up at the next WasSuccessful check.
                                results += AddressJoin.App.Reconcile(household1Guardian1.PersonID, household1Guardian1.GetSystemClassId(), household1Address.AddressID, true);
                            }
                        }

                        if(household1Guardian2 != null)
                        {
                            // Same steps as for the first person: find or start the join row, set
                            // its values, save it, then link the address.
                            var lead1g2_join = leadParticipants.FirstOrDefault(x => x.PersonID == household1Guardian2.PersonID);
                            if (lead1g2_join == null)
                            {
                                lead1g2_join = new LeadJoinPerson.Full(LeadJoinPerson.App.NewWithLeadID(shape.LeadID));
                            }


                            lead1g2_join.IsGuardian                         = shape.Household1Guardian2IsGuardian;
                            lead1g2_join.ReceiveCommunication               = shape.Household1Guardian2ReceiveCommunication;
                            lead1g2_join.RelativeTypeID                     = shape.Household1Guardian2RelativeTypeID ?? Guid.Empty;

                            lead1g2_join.PersonID                           = household1Guardian2.PersonID;

                            var joinResults = LeadJoinPerson.App.Update(lead1g2_join);
                            if (!joinResults.WasSuccessful)
                            {
                                results.AddWithPrefix(joinResults, "Household1Guardian2");
                                return results;
                            }

                            if (household1Address != null)
                            {
                                results += AddressJoin.App.Reconcile(household1Guardian2.PersonID, household1Guardian2.GetSystemClassId(), household1Address.AddressID, true);
                            }
                        }
                    }

                    // Household 2's address follows the household 1 rules, with one difference: an
                    // Existing choice without an address ID returns at once instead of waiting for
                    // the check after the branches.
                    Address household2Address = null;

                    if (shape.Household2Choice == "New")
                    {
                        if (!String.IsNullOrEmpty(shape.Household2Address1) || !String.IsNullOrEmpty(shape.Household2City))
                        {
                            household2Address = GalsanexCrudApplicationLogicBase<Address, tw_Address, Address.Full, Address.App>.New();
                            household2Address.Address1 = shape.Household2Address1;
                            household2Address.Address2 = shape.Household2Address2;
                            household2Address.City = shape.Household2City;
                            household2Address.Region = shape.Household2Region;
                            household2Address.PostalCode = shape.Household2PostalCode;
                            household2Address.CountryCode = shape.Household2CountryCode ?? defaultCountry;

                            results += Address.App.InsertWithoutSimilarityChecking(household2Address);
                        }
                    }
                    else if (shape.Household2Choice == "Existing")
                    {
                        // Returning here means household 2 stops before any of its people are
                        // processed.
                        if (shape.Household2AddressID == null)
                        {
                            results.AddResult("Household2AddressID", "Please choose the existing household");
                            return results;
                        }
                        else
                        {
                            household2Address = Address.App.Get((Guid)shape.Household2AddressID);

                            if (household2Address == null) results.AddResult("Household2AddressID", "The household indcated no longer exists!");
                        }
                    }
                    else
                    {
                        if (shape.Household2Choice != "None")
                        {
                            results.AddResult("Household2Choice", "An invalid Household Choice was indicated: " + shape.Household2Choice);
                            return results;
                        }
                    }

                    // This check also stops the method for errors left over from household 1's
                    // people and joins, since results still carries them. By then a new household
                    // 2 address may already have been inserted, but the transaction is not
                    // completed.
                    if (!results.WasSuccessful) return results; //return errors if there are any!

                    Person household2Guardian1 = null;

                    //handle hh2 g1
                    if (shape.Household2Guardian1Choice == "New")
                    {
                        // Household 2 people are created from names and gender only. There is no
                        // separate validation step, so errors come only from Update under keys
                        // prefixed with the slot name, and no phone or email is attached to them.
                        if (!String.IsNullOrEmpty(shape.Household2Guardian1Firstname) || !String.IsNullOrEmpty(shape.Household2Guardian1Lastname))
                        {
                            household2Guardian1 = GalsanexCrudApplicationLogicBase<Person, tw_Person, Person.Full, Person.App>.New();
                            household2Guardian1.Firstname = shape.Household2Guardian1Firstname;
                            household2Guardian1.Lastname = shape.Household2Guardian1Lastname;
                            household2Guardian1.Gender = shape.Household2Guardian1Gender;

                            var person2Results = Person.App.Update(household2Guardian1);
                            if (!person2Results.WasSuccessful)
                            {
                                results.AddWithPrefix(person2Results, "Household2Guardian1");
                                return results;
                            }
                        }
                    }
                    else if (shape.Household2Guardian1Choice == "Existing")
                    {
                        // Same Existing and unknown-choice rules as household 1: a missing ID
                        // leaves the slot empty, and any other choice, None included, adds an
                        // error without returning.
                        if (shape.Household2Guardian1PersonID != null)
                        {
                            household2Guardian1 = Person.App.Get((Guid)shape.Household2Guardian1PersonID);

                            if (household2Guardian1 == null) results.AddResult("Household2Guardian1PersonID", "The person indcated no longer exists!");
                        }
                    }
                    else
                    {
                        results.AddResult("Household2Guardian1Choice", "An unknown Person Choice was provided: " + shape.Household2Guardian1Choice);
                    }

                    Person household2Guardian2 = null;

                    //handle hh2 g2
                    if (shape.Household2Guardian2Choice == "New")
                    {
                        if (!String.IsNullOrEmpty(shape.Household2Guardian2Firstname) || !String.IsNullOrEmpty(shape.Household2Guardian2Lastname))
                        {
                            household2Guardian2 = GalsanexCrudApplicationLogicBase<Person, tw_Person, Person.Full, Person.App>.New();
                            household2Guardian2.Firstname = shape.Household2Guardian2Firstname;
                            household2Guardian2.Lastname = shape.Household2Guardian2Lastname;
                            household2Guardian2.Gender = shape.Household2Guardian2Gender;

                            var person2Results = Person.App.Update(household2Guardian2);
                            if (!person2Results.WasSuccessful)
                            {
                                results.AddWithPrefix(person2Results, "Household2Guardian2");
                                return results;
                            }
                        }
                    }
                    else if (shape.Household2Guardian2Choice == "Existing")
                    {
                        if (shape.Household2Guardian2PersonID != null)
                        {
                            household2Guardian2 = Person.App.Get((Guid)shape.Household2Guardian2PersonID);

                            if (household2Guardian2 == null) results.AddResult("Household2Guardian2PersonID", "The person indcated no longer exists!");
                        }

                    }
                    else
                    {
                        results.AddResult("Household2Guardian2Choice", "An unknown Person Choice was provided: " + shape.Household2Guardian2Choice);
                    }

                    // The second household's first person is recorded here and the second one
                    // after the joins; both are in the list before the duplicate check runs, so
                    // this order makes no difference to it.
                    if (household2Guardian1 != null) leadParticipantsHandled.Add(household2Guardian1.PersonID);

                    //reconcile the secondary lead people with the address
                    if (results.WasSuccessful)
                    {
                        // Runs only when no error has been gathered and repeats the household 1
                        // join and address-link steps for household 2's people and address.
                        if(household2Guardian1 != null)
                        {
                            var lead2g1_join = leadParticipants.FirstOrDefault(x => x.PersonID == household2Guardian1.PersonID);
                            if (lead2g1_join == null)
                            {
                                lead2g1_join = new LeadJoinPerson.Full(LeadJoinPerson.App.NewWithLeadID(shape.LeadID));
                            }


                            lead2g1_join.IsGuardian = shape.Household2Guardian1IsGuardian;
                            lead2g1_join.ReceiveCommunication = shape.Household2Guardian1ReceiveCommunication;
                            lead2g1_join.RelativeTypeID = shape.Household2Guardian1RelativeTypeID ?? Guid.Empty;

                            lead2g1_join.PersonID = household2Guardian1.PersonID;

                            var joinResults = LeadJoinPerson.App.Update(lead2g1_join);
                            if (!joinResults.WasSuccessful)
                            {
                                results.AddWithPrefix(joinResults, "Household2Guardian1");
                                return results;
                            }


                            if (household2Address != null)
                            {
                                results += AddressJoin.App.Reconcile(household2Guardian1.PersonID, household2Guardian1.GetSystemClassId(), household2Address.AddressID, true);
                            }
                        }

                        if(household2Guardian2 != null)
                        {
                            var lead2g2_join = leadParticipants.FirstOrDefault(x => x.PersonID == household2Guardian2.PersonID);
                            if (lead2g2_join == null)
                            {
                                lead2g2_join = new LeadJoinPerson.Full(LeadJoinPerson.App.NewWithLeadID(shape.LeadID));
                            }


                            lead2g2_join.IsGuardian = shape.Household2Guardian2IsGuardian;
                            lead2g2_join.ReceiveCommunication = shape.Household2Guardian2ReceiveCommunication;
                            lead2g2_join.RelativeTypeID = shape.Household2Guardian2RelativeTypeID ?? Guid.Empty;

                            lead2g2_join.PersonID = household2Guardian2.PersonID;

                            var joinResults = LeadJoinPerson.App.Update(lead2g2_join);
                            if (!joinResults.WasSuccessful)
                            {
                                results.AddWithPrefix(joinResults, "Household2Guardian2");
                                return results;
                            }


                            if (household2Address != null)
                            {
                                results += AddressJoin.App.Reconcile(household2Guardian2.PersonID, household2Guardian2.GetSystemClassId(), household2Address.AddressID, true);
                            }
                        }
                    }

                    if (household2Guardian2 != null) leadParticipantsHandled.Add(household2Guardian2.PersonID);


                    // Detects a person chosen in more than one slot. The three slots after
                    // household 1's first one are each counted against the whole handled list; the
                    // first slot needs no check of its own, because a repeat of it is counted from
                    // whichever other slot holds the same person. alreadyChecked keeps one
                    // repeated person from producing two messages: if both household 2 slots hold
                    // person P, the first check adds an error and the second is skipped. These
                    // checks run after the join rows and address links were written, and the error
                    // keys end in ID rather than PersonID.
                    var alreadyChecked = new List<Guid>();
                    if(household2Guardian2 != null && !alreadyChecked.Contains(household2Guardian2.PersonID))
                    {
                        // Example: filled slots in order household 1 first and second, household 2
                        // first and second hold A, B, C, A, so the handled list is [A, B, C, A];
                        // household 2's second person A is counted twice and the error is added.
                        var hh2g2Count = leadParticipantsHandled.Where(x => x == household2Guardian2.PersonID).Count();
                        if (hh2g2Count > 1) results.AddResult("Household2Guardian2ID", "The Secondary Household second person has already been added.  Please add each person only once.");

                        alreadyChecked.Add(household2Guardian2.PersonID);
                    }

                    if(household2Guardian1 != null && !alreadyChecked.Contains(household2Guardian1.PersonID))
                    {
                        var hh2g1Count = leadParticipantsHandled.Where(x => x == household2Guardian1.PersonID).Count();
                        if (hh2g1Count > 1) results.AddResult("Household2Guardian1ID", "The Second Household first person has already been added.  Please add each person only once.");

                        alreadyChecked.Add(household2Guardian1.PersonID);
                    }

                    // No ID is added to alreadyChecked after this last check, since nothing reads
                    // the list afterwards.
                    if(household1Guardian2 != null && !alreadyChecked.Contains(household1Guardian2.PersonID))
                    {
                        var hh1g2Count = leadParticipantsHandled.Where(x => x == household1Guardian2.PersonID).Count();
                        if (hh1g2Count > 1) results.AddResult("Household1Guardian2ID", "The Primary Household second person has already been added.  Please add each person only once.");
                    }

                    // The lead's metadata values are rewritten only when everything above
                    // succeeded. For each slot, Reconcile on a freshly built value stores the
                    // chosen ID with the choice Existing, or just the choice None. A record
                    // created during this call is stored as Existing because it now has an ID that
                    // the stored value points to.
                    if(results.WasSuccessful)
                    {

                        if (household1Address != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1AddressID", household1Address.AddressID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            // With no address only the choice is set to None; unlike the person
                            // slots, a previously stored Household1AddressID value is not deleted.
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Choice", "None", MetaDataValueType.String));
                        }

                        if (household1Guardian1 != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian1PersonID", household1Guardian1.PersonID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian1Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            // For an empty person slot the choice becomes None, and a previously
                            // stored PersonID value for that slot is deleted when one exists; when
                            // none is stored, nothing is deleted.
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian1Choice", "None", MetaDataValueType.String));

                            var mdv = MetaDataValue.App.GetSingle(lead.LeadID, "Household1Guardian1PersonID");
                            if (mdv != null)
                            {
                                results += MetaDataValue.App.Delete(mdv, true);
                            }
                        }

                        if (household1Guardian2 != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian2PersonID", household1Guardian2.PersonID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian2Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            // Same pattern for the remaining person slots: the choice is set to
                            // None and a stored PersonID value is deleted if present.
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household1Guardian2Choice", "None", MetaDataValueType.String));

                            var mdv = MetaDataValue.App.GetSingle(lead.LeadID, "Household1Guardian2PersonID");
                            if (mdv != null) results += MetaDataValue.App.Delete(mdv, true);
                        }

                        if (household2Address != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2AddressID", household2Address.AddressID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            // As for household 1, an empty household 2 address only sets the
                            // choice to None and leaves any stored Household2AddressID value
                            // alone.
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Choice", "None", MetaDataValueType.String));
                        }

                        if (household2Guardian1 != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian1PersonID", household2Guardian1.PersonID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian1Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian1Choice", "None", MetaDataValueType.String));

                            var mdv = MetaDataValue.App.GetSingle(lead.LeadID, "Household2Guardian1PersonID");
                            if (mdv != null) results += MetaDataValue.App.Delete(mdv, true);
                        }

                        if (household2Guardian2 != null)
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian2PersonID", household2Guardian2.PersonID, MetaDataValueType.Guid));
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian2Choice", "Existing", MetaDataValueType.String));
                        }
                        else
                        {
                            results += MetaDataValue.App.Reconcile(MetaDataValue.App.New(lead.LeadID, lead.GetSystemClassId(), "Household2Guardian2Choice", "None", MetaDataValueType.String));

                            var mdv = MetaDataValue.App.GetSingle(lead.LeadID, "Household2Guardian2PersonID");
                            if (mdv != null) results += MetaDataValue.App.Delete(mdv, true);
                        }


                    }

                    // Metadata errors merged in the block above also keep Complete from being
                    // called, so the transaction is completed only when every stage succeeded.
                    if (results.WasSuccessful)
                    {
                        txn.Complete();
                    }
                }

                // The same collection is returned both on success and after a metadata failure;
                // earlier failures returned it from inside the using block.
                return results;

            }
            #endregion
        }
		#endregion
		#endregion
    }
}

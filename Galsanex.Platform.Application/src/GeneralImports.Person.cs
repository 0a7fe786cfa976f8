/*
 * Imports one person row from a bulk import and brings that person's records in line with the row.
 * ReconcilePerson finds the person through up to three external ID mappings, then through a
 * confidence-ranked search, and otherwise builds a new Person. It applies the row's fields, then
 * either saves the person and records the external IDs (Commit true) or only validates. It then
 * runs the email, phone, address, tag, metadata, health and emergency contact steps in a fixed
 * order. Each step's ValidationResultCollection goes to EvaluateResultAndAddActionIfNecessary, and
 * the method returns at the first step for which that returns true, so later steps are skipped.
 * ReconcileHealthInformation is one of those steps, and both methods write ImportLogLineItemAction
 * rows so a dry run still leaves an action trail.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Galsanex.Common.Lib;
using System.Data.Linq;
using System.Transactions;
using Newtonsoft.Json;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {        
        /// <summary>
        /// This method handles one import row. It resolves the person first through the external ID
        /// map, then through a search, and otherwise creates one. It then applies the row's values
        /// and syncs the child records. Every step is logged as an action on LineItem. PersonID is
        /// null when the row is rejected or the person update fails.
        /// </summary>
        /// <summary>
        /// Stores the given (non-empty) insurance and blood type values on the person's health
        /// info (created when missing), and its custom fields from the finder's
        /// HealthInfoMetaData. Nothing is saved unless Commit is true.
        /// </summary>
        public static ValidationResultCollection ReconcileHealthInformation(Guid PersonID, string HealthInsuranceCompany, string HealthInsurancePolicyNumber, string HealthInsurancePolicyExpiration, string BloodType, ImportLogLineItem LineItem, bool Commit, Person.App.FindPerson Finder)
        {
            // Results from the later steps are added to this collection with +=, so the returned
            // value carries every failure from the update and the metadata step.
            var result = ValidationResultCollection.Success;
            // A value counts only when it is non-null and non-empty, so a row whose health columns
            // are all blank adds nothing here.
            bool hasValues = !string.IsNullOrEmpty(HealthInsuranceCompany) || !string.IsNullOrEmpty(HealthInsurancePolicyNumber) || !string.IsNullOrEmpty(HealthInsurancePolicyExpiration) || !string.IsNullOrEmpty(BloodType);
            bool hasMetaData = Finder != null && Finder.HealthInfoMetaData != null && Finder.HealthInfoMetaData.Count > 0;
            // With no values and no health metadata the method returns Success at once. No
            // HealthInfo record is created and, in a dry run, no action is logged.
            if (!hasValues && !hasMetaData)
                return result;
            if (Commit)
            {
                // The health record is fetched or created only when Commit is true, so a dry run
                // never creates one.
                HealthInfo info = HealthInfo.App.GetOrCreateForPerson(PersonID);
                if (hasValues)
                {
                    // Each field is copied only when it is non-empty, so blank columns never clear
                    // stored data. For example, a row with only a policy number changes that
                    // number and keeps the stored company, expiration and blood type.
                    if (!string.IsNullOrEmpty(HealthInsuranceCompany)) info.HealthInsuranceCompany = HealthInsuranceCompany;
                    if (!string.IsNullOrEmpty(HealthInsurancePolicyNumber)) info.HealthInsurancePolicyNumber = HealthInsurancePolicyNumber;
                    if (!string.IsNullOrEmpty(HealthInsurancePolicyExpiration)) info.HealthInsurancePolicyExpiration = HealthInsurancePolicyExpiration;
                    if (!string.IsNullOrEmpty(BloodType)) info.BloodType = BloodType;
                    // Runs only when at least one value was given. With metadata alone, result is
                    // still Success here, so the metadata step below runs by itself.
                    result += HealthInfo.App.Update(info);
                }
                // Metadata is skipped when the HealthInfo update failed. It is keyed to the
                // HealthInfo record and class, and "Health Info" takes the place that the person
                // step fills with the person's full name.
                if (result.WasSuccessful && hasMetaData)
                    result += ReconcileMetaData(Finder.HealthInfoMetaData, info.HealthInfoID, info.GetSystemClassId(), "Health Info", LineItem, Commit);
            }
            else
            {
                // In a dry run a single resolved action is logged in place of the update and
                // metadata steps, whether the row brought values, metadata or both. Neither is
                // validated here.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = "Set health information.";
                action.Resolved = true;
                ImportLogLineItemAction.App.Update(action);
            }
            return result;
        }

        /// <summary>
        /// PersonID is an out parameter and is set on every path. AllFinders, the row set this
        /// finder belongs to, is passed only to the search in FindPeople.
        /// </summary>
        public static void ReconcilePerson(Person.App.FindPerson Finder, ImportLogLineItem LineItem, bool Commit, out Guid? PersonID, List<Person.App.FindPerson> AllFinders)
        {
            // Gender is reduced by the prefix of its lowercase form, tested in order: "f…" gives
            // F, "m…" gives M, "nb…" gives NB, and anything else gives an empty string. For
            // example, "Female" becomes "F" and "other" becomes "". A null or empty value is left
            // as is.
            if (!string.IsNullOrEmpty(Finder.Gender))
                Finder.Gender = Finder.Gender.ToLower().StartsWith("f") ? "F" : Finder.Gender.ToLower().StartsWith("m") ? "M" : Finder.Gender.ToLower().StartsWith("nb") ? "NB" : "";

            // The external ID map is tried with ExternalDbID, then ExternalDbID2, then
            // ExternalDbID3, all against "tw_Person", and the first hit wins. The second and third
            // IDs use their own database name and fall back to ExternalDbName when that name is
            // blank.
            var ExistingImportLog = (ImportLogMap)null;
            if (!string.IsNullOrEmpty(Finder.ExternalDbID))
            {
                ExistingImportLog = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Person");
            }            
            if (ExistingImportLog == null && !string.IsNullOrEmpty(Finder.ExternalDbID2))
            {
                var alternateExternalDb = Finder.ExternalDbName2;
                if (string.IsNullOrEmpty(alternateExternalDb)) alternateExternalDb = Finder.ExternalDbName;

                ExistingImportLog = ImportLogMap.App.Get(Finder.ExternalDbID2, alternateExternalDb, "tw_Person");
            }

            if (ExistingImportLog == null && !string.IsNullOrEmpty(Finder.ExternalDbID3))
            {
                var alternateExternalDb = Finder.ExternalDbName3;
                if (string.IsNullOrEmpty(alternateExternalDb)) alternateExternalDb = Finder.ExternalDbName;

                ExistingImportLog = ImportLogMap.App.Get(Finder.ExternalDbID3, alternateExternalDb, "tw_Person");
            }

            // The row is rejected only when no map entry was found and both names are blank. The
            // message shows ExternalDbID even when the hit was sought through ID2 or ID3.
            if (string.IsNullOrEmpty(Finder.Firstname) && string.IsNullOrEmpty(Finder.Lastname) && ExistingImportLog == null)
            {
                var importLineItemActionError = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                importLineItemActionError.ActionTaken = string.Format("Couldn't find a record by ExternalDbID ({0}) and first or last name were not provided.", Finder.ExternalDbID);
                importLineItemActionError.Resolved = false;
                importLineItemActionError.Exception = true;
                ImportLogLineItemAction.App.Update(importLineItemActionError);

                PersonID = null;
                return;
            }

            // foundPerson gets a value on every path that continues past this point: from the map,
            // from the search, or as a new person.
            Person foundPerson = null;

            // PersonID is set to null here, before any lookup, so it is null unless a later step
            // sets it.
            PersonID = null;

            List<Person.Full> foundPeople = null;


            // The Person system class ID is read from a throwaway instance and passed to every
            // child step that attaches records to the person.
            var personSystemClassId = new Person().GetSystemClassId();

            // fullname is used in the child steps' log text. A missing part leaves a stray space,
            // for example " Smith" when only the last name is given.
            var fullname = string.Format("{0} {1}", Finder.Firstname, Finder.Lastname);
            if (ExistingImportLog != null)
            {
                // A map entry can point to a person that no longer exists. In that case the search
                // below runs, but ExistingImportLog stays set, and its OurID is applied to
                // whichever person results.
                var existingPerson = Person.App.Get(ExistingImportLog.OurID);

                if (existingPerson != null)
                {
                    foundPerson = existingPerson;
                    // PersonID is set early here. If the person update later fails, the method
                    // returns with this ID still in PersonID.
                    PersonID = existingPerson.PersonID;

                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    importLineItemAction.ActionTaken = string.Format("Found existing person {0} {1}.", Finder.Firstname, Finder.Lastname);
                    importLineItemAction.Resolved = true;
                    importLineItemAction.Exception = false;
                    ImportLogLineItemAction.App.Update(importLineItemAction);                                
                }
            }

            if (foundPerson == null)
            {
                // The search runs only when the map gave no living person. If the best candidate
                // has Confidence above 0, the list is cut to that one. For example, confidences 0,
                // 3 and 5 leave only the 5, and on a tie the first in the list wins. If all
                // candidates score 0 the list stays whole, so several zero-confidence candidates
                // count as ambiguous while a single one is still taken as a match.
                foundPeople = Person.App.FindPeople(Finder, AllFinders);
                if (foundPeople.Count > 0)
                {
                    var person = foundPeople.OrderByDescending(x => x.Confidence).FirstOrDefault();
                    if (person.Confidence > 0) foundPeople = new List<Person.Full>() { person };
                }

                
                // Only exactly one candidate is accepted. An empty list or several zero-confidence
                // candidates lead to a new person below.
                if (foundPeople.Count == 1)
                {

                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    importLineItemAction.ActionTaken = string.Format("Found existing person {0} {1}.", Finder.Firstname, Finder.Lastname);
                    importLineItemAction.Resolved = true;
                    importLineItemAction.Exception = false;

                    foundPerson = foundPeople.FirstOrDefault();

                    ImportLogLineItemAction.App.Update(importLineItemAction);                    
                }
            }

            if (foundPerson == null)
            {
                var importLineItemAction2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                // The suffix marks that a new person is being added because the search was
                // ambiguous, not because it found nothing.
                importLineItemAction2.ActionTaken = string.Format("Add new person {0} {1}{2}.", Finder.Firstname, Finder.Lastname, (foundPeople != null && foundPeople.Count > 1 ? " (Found more than one possible match)" : ""));
                importLineItemAction2.Resolved = false;
                importLineItemAction2.Exception = false;
                ImportLogLineItemAction.App.Update(importLineItemAction2);

                
                // A new Person starts with DoNotSolicit false, which the finder's values may then
                // change.
                foundPerson = Person.App.New();
                foundPerson.DoNotSolicit = false;

                var personActions = new List<string>();

                // ApplyPersonFinder returns the person with the row's values applied, plus a list
                // of changes. For a new person that list is not logged.
                foundPerson = ApplyPersonFinder(foundPerson, Finder, out personActions);

                // Reusing the mapped ID means the existing map entry keeps pointing to the same
                // person once it is saved again.
                if (ExistingImportLog != null)
                    foundPerson.PersonID = ExistingImportLog.OurID;
            }
            else
            {
                var personActions = new List<string>();

                foundPerson = ApplyPersonFinder(foundPerson, Finder, out personActions);

                // Whenever a map entry was found, the person's ID is set to the mapped ID, here
                // too after a match from the search.
                if (ExistingImportLog != null)
                    foundPerson.PersonID = ExistingImportLog.OurID;

                if (personActions.Count > 0)
                {
                    // The changes are joined with HTML line breaks for display in the import log.
                    var actions = string.Join(",<br/>", personActions);

                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    // The format places PersonID ({3}) before the list of changes ({2}).
                    importLineItemAction.ActionTaken = string.Format("Apply changes to person {0} {1}. PersonID {3}:<br/>{2}.", Finder.Firstname, Finder.Lastname, actions, foundPerson.PersonID);
                    importLineItemAction.Resolved = false;
                    importLineItemAction.Exception = false;
                    ImportLogLineItemAction.App.Update(importLineItemAction);
                }
            }

            if (Commit)
            {
                // The person is saved as a dictionary of its own properties. When the row supplies
                // Created, an ExplicitModifiables flag is added to that dictionary.
                var personDictionary = new ParameterDictionary(foundPerson.AsDictionary());
                if (Finder.Created != null)
                    personDictionary["ExplicitModifiables"] = true;

                // A failed update ends the row here, so no external ID mapping and no child record
                // is written.
                if (EvaluateResultAndAddActionIfNecessary(Person.App.Update(foundPerson.PersonID, personDictionary), LineItem, "updating person")) return;

                PersonID = foundPerson.PersonID;


                // reconcile external DB ID here
                if (!string.IsNullOrEmpty(Finder.ExternalDbID))
                {
                    // Every external ID the row supplies is written to the map, including IDs that
                    // were not used for the lookup, so a later import of any of them finds this
                    // person. The same database name fallback is used as in the lookup.
                    ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Person", foundPerson.PersonID);
                }
                                
                if (!string.IsNullOrEmpty(Finder.ExternalDbID2))
                {
                    var alternateExternalDb = Finder.ExternalDbName2;
                    if (string.IsNullOrEmpty(alternateExternalDb)) alternateExternalDb = Finder.ExternalDbName;

                    ImportLogMap.App.Force(Finder.ExternalDbID2, alternateExternalDb, "tw_Person", foundPerson.PersonID);
                }

                if (!string.IsNullOrEmpty(Finder.ExternalDbID3))
                {
                    var alternateExternalDb = Finder.ExternalDbName3;
                    if (string.IsNullOrEmpty(alternateExternalDb)) alternateExternalDb = Finder.ExternalDbName;

                    ImportLogMap.App.Force(Finder.ExternalDbID3, alternateExternalDb, "tw_Person", foundPerson.PersonID);
                }
            }
            else
            {
                // otherwise just validate
                Validate<Person, Person.App.FindPerson>(Person.App.Validate, foundPerson, Finder, LineItem, "person");
            }


            // Reached in both modes, after the save or after validation.
            RestIfNecessary();
            // foundPerson is not null by this point, so PersonID now holds the person's ID in both
            // modes.
            if (foundPerson != null)
                PersonID = foundPerson.PersonID;    // If Commit == false, we want to mislead the process into thinking we have a person.


            // The child steps take a plain Guid. Guid.Empty is used only if PersonID has no value.
            var personID = PersonID.HasValue ? PersonID.GetValueOrDefault() : Guid.Empty;


            // Only a value that ScrubValue turns into "true" enables removal. All existing emails
            // are deleted before the row's emails are added, so the row's addresses are left as
            // the only ones. Delete results are not checked, and the action is logged whenever the
            // lookup returns a collection, even an empty one.
            if (!string.IsNullOrEmpty(Finder.RemoveAllOtherEmailAddresses) && ScrubValue(Finder.RemoveAllOtherEmailAddresses) == "true")
            {
                if (Commit)
                {
                    var existingEmailAddresses = EmailAddress.App.GetByParentID(personID);
                    if (existingEmailAddresses != null)
                    {
                        foreach (var existingEmailAddress in existingEmailAddresses)
                        {
                            var emailAddressRemove = EmailAddress.App.Delete(existingEmailAddress.EmailAddressID);
                        }

                        var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        importLineItemAction.ActionTaken = string.Format("Removed other email addresses.");
                        importLineItemAction.Resolved = true;
                        importLineItemAction.Exception = false;
                        ImportLogLineItemAction.App.Update(importLineItemAction);
                    }
                }
                else
                {
                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    importLineItemAction.ActionTaken = string.Format("Try to remove other email addresses.");
                    importLineItemAction.Resolved = true;
                    importLineItemAction.Exception = false;
                    ImportLogLineItemAction.App.Update(importLineItemAction);
                }
            }

            // An empty type becomes null, so the email step receives null rather than "".
            string v1Type = Finder.EmailAddress1Type;

            if (string.IsNullOrEmpty(v1Type)) v1Type = null;

            // The DoNotPublish and DoNotEmail flags are true only when the scrubbed column equals
            // "true". A blank column means false.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmailAddress(Finder.EmailAddress1, v1Type, ScrubValue(Finder.EmailAddress1DoNotPublish) == "true", personID, personSystemClassId, fullname, LineItem, Commit, ScrubValue(Finder.EmailAddress1DoNotEmail) == "true"), LineItem, "reconciling email address 1")) return;

            string v2Type = Finder.EmailAddress2Type;

            if (string.IsNullOrEmpty(v2Type)) v2Type = null;
            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmailAddress(Finder.EmailAddress2, v2Type, ScrubValue(Finder.EmailAddress2DoNotPublish) == "true", personID, personSystemClassId, fullname, LineItem, Commit, ScrubValue(Finder.EmailAddress2DoNotEmail) == "true"), LineItem, "reconciling email address 2")) return;

            // The phone numbers for the person's join records are deleted before any phone from
            // this row is added, following the email pattern above.
            if (!string.IsNullOrEmpty(Finder.RemoveAllOtherPhoneNumbers) && ScrubValue(Finder.RemoveAllOtherPhoneNumbers) == "true")
            {
                if (Commit)
                {
                    var existingPhoneNumbers = PhoneNumberJoin.App.GetByParentID(personID);
                    if (existingPhoneNumbers != null)
                    {
                        foreach (var existingPhoneNumber in existingPhoneNumbers)
                        {
                            var phoneNumberRemove = PhoneNumberJoin.App.Delete(existingPhoneNumber.PhoneNumberJoinID);
                        }

                        var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        importLineItemAction.ActionTaken = string.Format("Removed other phone numbers.");
                        importLineItemAction.Resolved = true;
                        importLineItemAction.Exception = false;
                        ImportLogLineItemAction.App.Update(importLineItemAction);
                    }
                }
                else
                {
                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    importLineItemAction.ActionTaken = string.Format("Try to remove other phone numbers.");
                    importLineItemAction.Resolved = true;
                    importLineItemAction.Exception = false;
                    ImportLogLineItemAction.App.Update(importLineItemAction);
                }


            }
            // The general phone number is passed with no extension, no type and DoNotPublish
            // false.
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.PhoneNumber, null, false, personID, personSystemClassId, fullname, LineItem, Commit), LineItem, "reconciling phone number")) return;

            // This is a three-state flag: null when the column is blank, so the phone step can
            // tell "not given" from "false". Only the first home phone uses it, and home phones 2
            // to 4 pass false.
            bool? b = null;
            if (!string.IsNullOrEmpty(Finder.HomePhoneNumberDoNotPublish))
                b = ScrubValue(Finder.HomePhoneNumberDoNotPublish) == "true";

            var removeAllOhterPhones = false;
            if (!string.IsNullOrEmpty(Finder.RemoveAllOtherPhoneNumbers))
                removeAllOhterPhones = ScrubValue(Finder.RemoveAllOtherPhoneNumbers) == "true";

            // The "other" phone takes its type from the row, while the typed numbers below pass
            // fixed "Home", "Cell" or "Work".
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.PhoneOther, null, false, personID, personSystemClassId, fullname, LineItem, Commit, Finder.PhoneOtherType), LineItem, "reconciling other phone number")) return;
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.HomePhoneNumber, null, b, personID, personSystemClassId, fullname, LineItem, Commit, "Home"), LineItem, "reconciling home phone number")) return;
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.HomePhoneNumber2, null, false, personID, personSystemClassId, fullname, LineItem, Commit, "Home"), LineItem, "reconciling home phone number 2")) return;
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.HomePhoneNumber3, null, false, personID, personSystemClassId, fullname, LineItem, Commit, "Home"), LineItem, "reconciling home phone number 3")) return;
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.HomePhoneNumber4, null, false, personID, personSystemClassId, fullname, LineItem, Commit, "Home"), LineItem, "reconciling home phone number 4")) return;


            bool? cdnp = null;
            if (!string.IsNullOrEmpty(Finder.CellPhoneNumberDoNotPublish))
                cdnp = ScrubValue(Finder.CellPhoneNumberDoNotPublish) == "true";

            // The cell and work DoNotPublish flags follow the same three-state rule as the home
            // phone.
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.CellPhoneNumber, null, cdnp, personID, personSystemClassId, fullname, LineItem, Commit, "Cell"), LineItem, "reconciling cell phone number")) return;

            bool? wdnp = null;
            if (!string.IsNullOrEmpty(Finder.WorkPhoneNumberDoNotPublish))
                wdnp = ScrubValue(Finder.WorkPhoneNumberDoNotPublish) == "true";

            // Only the work phone passes an extension.
            if (EvaluateResultAndAddActionIfNecessary(ReconcilePhoneNumber(Finder.WorkPhoneNumber, Finder.WorkPhoneExtension, wdnp, personID, personSystemClassId, fullname, LineItem, Commit, "Work"), LineItem, "reconciling work phone number")) return;


            // A country name is turned into a code only when no code was given. A known name gives
            // its IsoCode, and an unknown name is copied as is into CountryCode. This changes the
            // finder itself.
            if (string.IsNullOrEmpty(Finder.CountryCode) && !string.IsNullOrEmpty(Finder.Country))
            {
                var country = WorldCountry.GetByName(Finder.Country);
                if (country != null)
                    Finder.CountryCode = country.IsoCode;
                else
                    Finder.CountryCode = Finder.Country;
            }


            // receiveMail and addressDoNotPublish stay null when their columns are blank, unlike
            // the boolean flags above.
            bool? receiveMail = null;
            if (!string.IsNullOrEmpty(Finder.ReceiveMail))
                receiveMail = ScrubValue(Finder.ReceiveMail) == "true";

            bool? addressDoNotPublish = null;
            if (!string.IsNullOrEmpty(Finder.AddressDoNotPublish))
                addressDoNotPublish = ScrubValue(Finder.AddressDoNotPublish) == "true";

            // This flag also goes to ReconcileAddress, besides driving the deletion below.
            var removeAllOhterAddresses = false;
            if (!string.IsNullOrEmpty(Finder.RemoveAllOtherAddresses))
                removeAllOhterAddresses = ScrubValue(Finder.RemoveAllOtherAddresses) == "true";

            // The person's address joins are deleted before the row's address is added, following
            // the email and phone pattern, and delete results are not checked.
            if (removeAllOhterAddresses)
            {
                if (Commit)
                {
                    var existingAddressJoins = AddressJoin.App.GetByParentID(personID);
                    if (existingAddressJoins != null)
                    {
                        foreach (var existingAddressJoin in existingAddressJoins)
                        {
                            var addressRemove = AddressJoin.App.Delete(existingAddressJoin.AddressJoinID);
                        }

                        var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        importLineItemAction.ActionTaken = string.Format("Removed other addresses.");
                        importLineItemAction.Resolved = true;
                        importLineItemAction.Exception = false;
                        ImportLogLineItemAction.App.Update(importLineItemAction);
                    }
                }
                else
                {
                    var importLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    importLineItemAction.ActionTaken = string.Format("Try to remove other addresses.");
                    importLineItemAction.Resolved = true;
                    importLineItemAction.Exception = false;
                    ImportLogLineItemAction.App.Update(importLineItemAction);
                }
            }

            // The address is passed with ExternalDbName and HouseholdId, a null third argument,
            // the country code resolved above and the salutation and greeting overrides.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileAddress(Finder.ExternalDbName, Finder.HouseholdId, null, Finder.Address1, Finder.Address2, Finder.City, Finder.Region, Finder.PostalCode, Finder.CountryCode, receiveMail, addressDoNotPublish, removeAllOhterAddresses, Finder.SalutationFirstnameOverride, Finder.SalutationLastnameOverride, Finder.FamilySalutationOverride, Finder.GreetingOverride, personID, personSystemClassId, fullname, LineItem, Commit), LineItem, "reconciling address")) return;

            // Tags and then metadata are attached to the person through its ID and class ID.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileTags(Finder.TagsList, personID, personSystemClassId, fullname, LineItem, Commit), LineItem, "reconciling tags")) return;
            if (EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(Finder.MetaData, personID, personSystemClassId, fullname, LineItem, Commit), LineItem, "reconciling meta data")) return;


            // Health info runs after the person's own metadata and is given the whole finder for
            // its HealthInfoMetaData.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileHealthInformation(personID, Finder.HealthInsuranceCompany, Finder.HealthInsurancePolicyNumber, Finder.HealthInsurancePolicyExpiration, Finder.BloodType, LineItem, Commit, Finder), LineItem, "reconciling health info")) return;

            // Unlike the other flags, these two default to true when the column is blank. For
            // example, blank gives true, "true" gives true, and "false" gives false.
            var canPickup = string.IsNullOrEmpty(Finder.EmergencyContact1CanPickup) || ScrubValue(Finder.EmergencyContact1CanPickup) == "true";
            var isEmergencyContact = string.IsNullOrEmpty(Finder.EmergencyContact1IsEmergencyContact) || ScrubValue(Finder.EmergencyContact1IsEmergencyContact) == "true";
            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmergencyContacts(Finder.EmergencyContact1Id, Finder.ExternalDbName, foundPerson, Finder.EmergencyContact1FirstName, Finder.EmergencyContact1LastName,
                Finder.EmergencyContact1Relationship, Finder.EmergencyContact1Email, Finder.EmergencyContact1CellPhone, Finder.EmergencyContact1HomePhone, Finder.EmergencyContact1WorkPhone,
                Finder.EmergencyContact1AddressStreet, null, Finder.EmergencyContact1AddressCity, Finder.EmergencyContact1AddressState, Finder.EmergencyContact1AddressPostalCode, null, canPickup, isEmergencyContact, LineItem, Commit, Finder), LineItem, "reconciling emergency contact 1")) return;


            // The two flags are reused and worked out again for each contact, so one contact's
            // values never carry over to the next.
            canPickup = string.IsNullOrEmpty(Finder.EmergencyContact2CanPickup) || ScrubValue(Finder.EmergencyContact2CanPickup) == "true";
            isEmergencyContact = string.IsNullOrEmpty(Finder.EmergencyContact2IsEmergencyContact) || ScrubValue(Finder.EmergencyContact2IsEmergencyContact) == "true";
            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmergencyContacts(Finder.EmergencyContact2Id, Finder.ExternalDbName, foundPerson, Finder.EmergencyContact2FirstName, Finder.EmergencyContact2LastName,
                Finder.EmergencyContact2Relationship, Finder.EmergencyContact2Email, Finder.EmergencyContact2CellPhone, Finder.EmergencyContact2HomePhone, Finder.EmergencyContact2WorkPhone,
                Finder.EmergencyContact2AddressStreet, null, Finder.EmergencyContact2AddressCity, Finder.EmergencyContact2AddressState, Finder.EmergencyContact2AddressPostalCode, null, canPickup, isEmergencyContact, LineItem, Commit, Finder), LineItem, "reconciling emergency contact 2")) return;

            canPickup = string.IsNullOrEmpty(Finder.EmergencyContact3CanPickup) || ScrubValue(Finder.EmergencyContact3CanPickup) == "true";
            isEmergencyContact = string.IsNullOrEmpty(Finder.EmergencyContact3IsEmergencyContact) || ScrubValue(Finder.EmergencyContact3IsEmergencyContact) == "true";

            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmergencyContacts(Finder.EmergencyContact3Id, Finder.ExternalDbName, foundPerson, Finder.EmergencyContact3FirstName, Finder.EmergencyContact3LastName,
                Finder.EmergencyContact3Relationship, Finder.EmergencyContact3Email, Finder.EmergencyContact3CellPhone, Finder.EmergencyContact3HomePhone, Finder.EmergencyContact3WorkPhone,
                Finder.EmergencyContact3AddressStreet, null, Finder.EmergencyContact3AddressCity, Finder.EmergencyContact3AddressState, Finder.EmergencyContact3AddressPostalCode, null, canPickup, isEmergencyContact, LineItem, Commit, Finder), LineItem, "reconciling emergency contact 3")) return;

            canPickup = string.IsNullOrEmpty(Finder.EmergencyContact4CanPickup) || ScrubValue(Finder.EmergencyContact4CanPickup) == "true";
            isEmergencyContact = string.IsNullOrEmpty(Finder.EmergencyContact4IsEmergencyContact) || ScrubValue(Finder.EmergencyContact4IsEmergencyContact) == "true";

            // The fourth contact is the last step. When it succeeds, the method ends with PersonID
            // set to the person's ID.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileEmergencyContacts(Finder.EmergencyContact4Id, Finder.ExternalDbName, foundPerson, Finder.EmergencyContact4FirstName, Finder.EmergencyContact4LastName,
                Finder.EmergencyContact4Relationship, Finder.EmergencyContact4Email, Finder.EmergencyContact4CellPhone, Finder.EmergencyContact4HomePhone, Finder.EmergencyContact4WorkPhone,
                Finder.EmergencyContact4AddressStreet, null, Finder.EmergencyContact4AddressCity, Finder.EmergencyContact4AddressState, Finder.EmergencyContact4AddressPostalCode, null, canPickup, isEmergencyContact, LineItem, Commit, Finder), LineItem, "reconciling emergency contact 4")) return;
        }
    }
}

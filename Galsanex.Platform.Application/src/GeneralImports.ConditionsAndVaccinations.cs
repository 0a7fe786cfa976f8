/*
 * Imports one health condition or one vaccination row from an outside system and attaches it to a
 * person's health info. Each method first finds the person through an ImportLogMap entry that ties
 * the outside person ID to our "tw_Person" row. It then finds the catalog record through its own
 * log map or by title, and creates that record and its map when neither matches. If the person
 * already has the record it skips; otherwise it saves the join when Commit is true, or only
 * describes the join when Commit is false. Every outcome, good or bad, is written as an
 * ImportLogLineItemAction on the given line item, with Exception set for failures.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {
        #region Health Conditions

        /// <summary>
        /// Finder carries the raw text of one import row, LineItem receives every logged action,
        /// and Commit decides whether the person-to-condition join is saved. A missing catalog
        /// HealthCondition (and its log map) is created and saved even when Commit is false, so a
        /// dry run can still add catalog rows.
        /// </summary>
        public static void ImportHealthCondition(HealthCondition.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
        {
            //Our table
            string table = "tw_HealthCondition";

            //See if this row is already known
            ImportLogMap lgmap = null;
            // Log maps are keyed by outside ID, outside system name and our table name; with no
            // outside ID, lgmap stays null and the row can only be matched by title.
            if (!String.IsNullOrEmpty(Finder.ExternalDbID))
            {
                lgmap = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, table);
            }

            //Find the Person
            Person person = null;
            ImportLogMap personLgmap = null;
            // An empty PersonsExternalDbID leaves person null, which is logged as a failure below;
            // the person is searched in the same outside system named by ExternalDbName.
            if (!String.IsNullOrEmpty(Finder.PersonsExternalDbID))
            {
                //Try finding the person belonging to this outside system
                personLgmap = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");

                //If we found one
                if (personLgmap != null)
                {
                    // OurID is our internal key for the mapped row; a map whose person no longer
                    // exists also leaves person null.
                    person = Person.App.Get(personLgmap.OurID);
                }
            }

            //No Person
            if (person == null)
            {
                // This failure branch does not return, but the else block is skipped, so the
                // method ends here with nothing created for the row.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = $"Couldn't find a person by PersonsExternalDbID ({Finder.PersonsExternalDbID}).  This is the Outside System ID of the Person to attach this Health Information to.";
                action.Resolved = false;
                action.Exception = true;
                var actionResults = ImportLogLineItemAction.App.Update(action);
            }
            else //Person found
            {
                //Contact Data
                var personStr = $"{person.Firstname} {person.Lastname}";

                //Get their Health Info
                var healthInfo = HealthInfo.App.GetOrCreateForPerson(person.PersonID);

                //Wait for judgement day
                RestIfNecessary();

                //Our row
                HealthCondition cond = null;

                //If we have a match
                if (lgmap != null)
                {
                    // A map can point to a row that no longer exists, so cond may still be null
                    // here and falls through to the title lookup.
                    cond = HealthCondition.App.Get(lgmap.OurID);
                }

                // Reached when there is no map or the mapped row is gone; the title is the only
                // other way to find or later create the condition.
                if (cond == null) //No match
                {
                    if (!String.IsNullOrEmpty(Finder.HealthConditionTitle))
                    {
                        // If a title is given but matches nothing, cond stays null and a new
                        // catalog condition with this title is created further down.
                        cond = HealthCondition.App.Get(Finder.HealthConditionTitle);
                    }
                    else
                    {
                        // Neither a live mapped row nor a title: there is nothing to match and
                        // nothing to name a new condition with, so the row is abandoned.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = $"Condition could not be attached to {personStr} because no ExternalDbId or HealthConditionTitle";
                        action.Resolved = false;
                        action.Exception = true;
                        var actionResults = ImportLogLineItemAction.App.Update(action);
                        return;
                    }
                }

                //Get existing Health Info Health Conditions
                var healthConditions = HealthConditionJoinHealthInfo.App.GetByHealthInfoID(healthInfo.HealthInfoID, null).PagedData;
                // Duplicates are found by comparing HealthConditionID against the person's
                // existing joins; with cond null no join can match, so the scan is skipped.
                var localCond = cond == null ? null : healthConditions.Where(x => x.HealthConditionID == cond.HealthConditionID).FirstOrDefault();

                //If the condition already exists
                if (localCond != null)
                {
                    // An existing join is logged with Exception false, so repeated imports of the
                    // same row show as informational skips rather than errors.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Health Condition {localCond.HealthConditionTitle} already exists for {personStr}: skipping";
                    action.Resolved = false;
                    action.Exception = false;
                    var actionResults = ImportLogLineItemAction.App.Update(action);
                }
                else //Create condition join
                {
                    //If we didn't find a matching Health Condition, and there's no log map already
                    if (cond == null)
                    {
                        // Built from the finder's title, description and type; this save happens
                        // before and regardless of the Commit check.
                        cond = HealthCondition.App.New();
                        cond.Title = Finder.HealthConditionTitle;
                        cond.Description = Finder.HealthConditionDescription;
                        cond.Type = Finder.HealthConditionType;

                        //Update it and get the results
                        var condResults = HealthCondition.App.Update(cond);

                        //If it wasn't successful
                        if (condResults.WasSuccessful == false)
                        {
                            //Build the reasons
                            var condReasons = String.Join(", ", condResults.ExceptionsWarningsAndFatals.Select(x => !String.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : x.Message));

                            //Describe
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            // Reasons read as "PropertyCode:Message" joined by commas, or just the
                            // message when no property code is set, e.g. "Title:Required,
                            // Duplicate entry"; the method returns without a join.
                            action.ActionTaken = $"Unable to create a top-level Health Condition: {condReasons}";
                            action.Resolved = false;
                            action.Exception = true;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                            return;
                        }
                        else //If it was successful
                        {
                            //Only create the log map if we didn't have one already
                            if (lgmap == null && !String.IsNullOrEmpty(Finder.ExternalDbName) && !String.IsNullOrEmpty(Finder.ExternalDbID))
                            {
                                // Records the new condition's ID under the outside ID so a later
                                // import of the same row finds it through lgmap. It runs only when
                                // both outside name and ID are present and no map existed; a map
                                // that pointed to a missing row is not replaced here.
                                ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, table, cond.HealthConditionID);
                            }
                        }
                    }

                    //If we ready to commit the data
                    if (Commit == true)
                    {
                        //Build our join
                        var join = HealthConditionJoinHealthInfo.App.NewWithHealthInfoID(healthInfo.HealthInfoID);
                        // A condition found by map or title is reused as is, so only the join
                        // carries this row's per-person details.
                        join.HealthConditionID = cond.HealthConditionID;
                        // Each flag is true only when the scrubbed value equals "true"; any other
                        // value, including empty, gives false.
                        join.Active = GeneralImports.ScrubValue(Finder.Active) == "true";
                        join.ContactGuardian = GeneralImports.ScrubValue(Finder.ContactGuardian) == "true";
                        join.ContactPhysician = GeneralImports.ScrubValue(Finder.ContactPhysician) == "true";
                        join.Notes = Finder.Notes;
                        // An empty Severity leaves the join's default severity untouched.
                        if (!String.IsNullOrEmpty(Finder.Severity))
                        {
                            int severity;
                            // Only whole integers pass, e.g. "3" gives 3, while "2.5" or "high"
                            // fails; the row is logged and abandoned, but a condition created
                            // above stays saved.
                            if (!int.TryParse(Finder.Severity, out severity))
                            {
                                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action.ActionTaken = $"Unable to add Health Condition because Severity is not a valid number.  The value was {Finder.Severity}.";
                                action.Resolved = false;
                                action.Exception = true;
                                var actionResults = ImportLogLineItemAction.App.Update(action);
                                return;
                            }
                            join.Severity = severity;
                        }
                        join.Symptoms = Finder.Symptoms;
                        join.Treatment = Finder.Treatment;

                        //If we have a verified date
                        if (!String.IsNullOrEmpty(Finder.Verified))
                        {
                            // Any exception while converting or formatting the date is treated as
                            // an invalid Verified value; an empty value skips this step and leaves
                            // Verified unset.
                            try
                            {
                                //Try parsing the verified date
                                join.Verified = Extension.ToDateTimeNullable(Finder.Verified).ToProperString();
                            }
                            catch (Exception)
                            {
                                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action.ActionTaken = $"Unable to add Health Condition because Verified is not a valid date.  The value was {Finder.Verified}.";
                                action.Resolved = false;
                                action.Exception = true;
                                var actionResults = ImportLogLineItemAction.App.Update(action);
                                return; //Should get picked back up if there's a bad date in the sheet
                            }
                        }

                        //Update the HealthConditionJoinHealthInfo
                        ValidationResultCollection vrs = HealthConditionJoinHealthInfo.App.Update(join);

                        //If it was success
                        if (vrs.WasSuccessful)
                        {
                            // Resolved is false on every action this method writes; success is
                            // told apart from failure only by the Exception flag.
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Added Health Condition {cond.Title} to {personStr}.";
                            action.Resolved = false;
                            action.Exception = false;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                        }
                        else //It was not sucessful
                        {
                            //Build the reasons
                            var condResults = String.Join(", ", vrs.ExceptionsWarningsAndFatals.Select(x => !String.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : x.Message));

                            //Describe
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            // Reasons are built the same way as for the catalog condition, from
                            // the join's validation results.
                            action.ActionTaken = $"Unable to add Health Condition {cond.Title} to {personStr}: {condResults}";
                            action.Resolved = false;
                            action.Exception = true;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                        }
                    }
                    else //Just describe what we *would* have done
                    {
                        // Dry run: logs the join that would be made, with no severity or date
                        // validation applied, so those errors only appear on a committing run.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = $"Add Health Condition {cond.Title} to {personStr}.";
                        action.Resolved = false;
                        action.Exception = false;
                        var actionResults = ImportLogLineItemAction.App.Update(action);
                    }
                }
            }
        }

        #endregion Health Conditions

        #region Health Vaccinations

        /// <summary>
        /// Mirrors ImportHealthCondition step for step, but with vaccinations: a missing catalog
        /// HealthVaccination and its log map are created even when Commit is false, and the join
        /// carries dates and a dose instead of severity and contact flags.
        /// </summary>
        public static void ImportHealthVaccination(HealthVaccination.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
        {
            //Our table
            string table = "tw_HealthVaccination";

            //See if this row is already known
            ImportLogMap lgmap = null;
            // With no outside ID the vaccination can only be matched by HealthVaccinationTitle.
            if (!String.IsNullOrEmpty(Finder.ExternalDbID))
            {
                lgmap = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, table);
            }

            //Find the Person
            Person person = null;
            ImportLogMap personLgmap = null;
            // The person must already have been imported from the same outside system, since the
            // lookup uses this row's ExternalDbName against "tw_Person".
            if (!String.IsNullOrEmpty(Finder.PersonsExternalDbID))
            {
                //Try finding the person belonging to this outside system
                personLgmap = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");

                //If we found one
                if (personLgmap != null)
                {
                    // A map whose person row no longer exists also leaves person null and is
                    // logged below.
                    person = Person.App.Get(personLgmap.OurID);
                }
            }

            //No Person
            if (person == null)
            {
                // Logged as a failure; the method then ends because the person branch is skipped.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = $"Couldn't find a person by PersonsExternalDbID ({Finder.PersonsExternalDbID}).  This is the Outside System ID of the Person to attach this Health Information to.";
                action.Resolved = false;
                action.Exception = true;
                var actionResults = ImportLogLineItemAction.App.Update(action);
            }
            else //Person found
            {
                //Contact Data
                var personStr = $"{person.Firstname} {person.Lastname}";

                //Get their Health Info
                var healthInfo = HealthInfo.App.GetOrCreateForPerson(person.PersonID);

                //Wait for judgement day
                RestIfNecessary();

                //Our row
                HealthVaccination vacc = null;

                //If we have a match
                if (lgmap != null)
                {
                    // A stale map yields null here and falls through to the title lookup.
                    vacc = HealthVaccination.App.Get(lgmap.OurID);
                }

                if (vacc == null) //No match
                {
                    if (!String.IsNullOrEmpty(Finder.HealthVaccinationTitle))
                    {
                        // A title with no match leaves vacc null, which leads to creating a new
                        // catalog vaccination with that title.
                        vacc = HealthVaccination.App.Get(Finder.HealthVaccinationTitle);
                    }
                    else
                    {
                        // Without a live mapped row or a title there is nothing to match or
                        // create, so the row is abandoned.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = $"Vaccination could not be attached to {personStr} because no ExternalDbId or HealthVaccinationTitle";
                        action.Resolved = false;
                        action.Exception = true;
                        var actionResults = ImportLogLineItemAction.App.Update(action);
                        return;
                    }
                }

                //Get existing Health Info Health Vaccinations
                var healthVaccinations = HealthVaccinationJoinHealthInfo.App.GetByHealthInfoID(healthInfo.HealthInfoID, null).PagedData;
                // Matches on HealthVaccinationID among the person's existing joins; a null vacc
                // cannot match, so the scan is skipped.
                var localVacc = vacc == null ? null : healthVaccinations.Where(x => x.HealthVaccinationID == vacc.HealthVaccinationID).FirstOrDefault();

                //If the vaccination already exists
                if (localVacc != null)
                {
                    // Already-attached vaccinations are logged as non-exception skips, so
                    // re-running an import does not add duplicates.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Vaccination {localVacc.HealthVaccinationTitle} already exists for {personStr}: skipping";
                    action.Resolved = false;
                    action.Exception = false;
                    var actionResults = ImportLogLineItemAction.App.Update(action);
                }
                else //Create vaccination join
                {
                    //If we didn't find a matching Health Vaccination, and there's no log map already
                    if (vacc == null)
                    {
                        vacc = HealthVaccination.App.New();
                        vacc.Title = Finder.HealthVaccinationTitle;
                        vacc.Description = Finder.HealthVaccinationDescription;
                        // As with the condition flags, only a scrubbed value of "true" sets these
                        // requirements; anything else leaves them false.
                        vacc.RequireExpirationDate = GeneralImports.ScrubValue(Finder.HealthVaccinationRequireExpirationDate) == "true";
                        vacc.RequireVaccinatedDate = GeneralImports.ScrubValue(Finder.HealthVaccinationRequireVaccinatedDate) == "true";

                        //Update it and get the results
                        var vaccResults = HealthVaccination.App.Update(vacc);

                        //If it wasn't successful
                        if (vaccResults.WasSuccessful == false)
                        {
                            //Build the reasons
                            var vaccReasons = String.Join(", ", vaccResults.ExceptionsWarningsAndFatals.Select(x => !String.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : x.Message));

                            //Describe
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            // Reasons are "PropertyCode:Message" pairs joined by commas; the row
                            // is abandoned without a join.
                            action.ActionTaken = $"Unable to create a top-level Health Vaccination: {vaccReasons}";
                            action.Resolved = false;
                            action.Exception = true;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                            return;
                        }
                        else //If it was successful
                        {
                            //Only create the log map if we didn't have one already
                            if (lgmap == null && !String.IsNullOrEmpty(Finder.ExternalDbName) && !String.IsNullOrEmpty(Finder.ExternalDbID))
                            {
                                // Only added when no map existed and both outside name and ID are
                                // present, so later imports of this row can match by map.
                                ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, table, vacc.HealthVaccinationID);
                            }
                        }
                    }

                    //If we ready to commit the data
                    if (Commit == true)
                    {
                        //Build our join
                        var join = HealthVaccinationJoinHealthInfo.App.NewWithHealthInfoID(healthInfo.HealthInfoID);
                        join.HealthVaccinationID = vacc.HealthVaccinationID;
                        // These three dates go through the same conversion as Verified, but only
                        // Verified below has its own logged error path.
                        join.ExemptionDate = Extension.ToDateTimeNullable(Finder.ExemptionDate).ToProperString();
                        join.ExemptionType = Finder.ExemptionType;
                        join.ExpirationDate = Extension.ToDateTimeNullable(Finder.ExpirationDate).ToProperString();
                        join.VaccinatedDate = Extension.ToDateTimeNullable(Finder.VaccinatedDate).ToProperString();
                        // Dose is copied as text without parsing, unlike the condition's Severity.
                        join.Dose = Finder.Dose;

                        //If we have a verified date
                        if (!String.IsNullOrEmpty(Finder.Verified))
                        {
                            // Any exception while converting Verified is logged as an invalid date
                            // and the join is not saved; the catalog vaccination created above
                            // remains.
                            try
                            {
                                //Try parsing the verified date
                                join.Verified = Extension.ToDateTimeNullable(Finder.Verified).ToProperString();
                            }
                            catch (Exception)
                            {
                                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action.ActionTaken = $"Unable to add Vaccination because Verified is not a valid date.  The value was {Finder.Verified}.";
                                action.Resolved = false;
                                action.Exception = true;
                                var actionResults = ImportLogLineItemAction.App.Update(action);
                                return; //Should get picked back up if there's a bad date in the sheet
                            }
                        }

                        //Update the HealthVaccinationJoinHealthInfo
                        ValidationResultCollection vrs = HealthVaccinationJoinHealthInfo.App.Update(join);

                        //If it was success
                        if (vrs.WasSuccessful)
                        {
                            // Success is logged with Exception false; Resolved stays false as on
                            // every action here.
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Added Vaccination {vacc.Title} to {personStr}.";
                            action.Resolved = false;
                            action.Exception = false;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                        }
                        else //It was not sucessful
                        {
                            //Build the reasons
                            var vaccResults = String.Join(", ", vrs.ExceptionsWarningsAndFatals.Select(x => !String.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : x.Message));

                            //Describe
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            // Joins the validation messages into one reason string for the log.
                            action.ActionTaken = $"Unable to add Vaccination {vacc.Title} to {personStr}: {vaccResults}";
                            action.Resolved = false;
                            action.Exception = true;
                            var actionResults = ImportLogLineItemAction.App.Update(action);
                        }
                    }
                    else //Just describe what we *would* have done
                    {
                        // Dry run: nothing is joined, and the date conversions above are not
                        // tried, so bad dates only surface on a committing run.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = $"Add Vaccination {vacc.Title} to {personStr}.";
                        action.Resolved = false;
                        action.Exception = false;
                        var actionResults = ImportLogLineItemAction.App.Update(action);
                    }
                }
            }
        }

        #endregion Health Vaccinations

    }

}

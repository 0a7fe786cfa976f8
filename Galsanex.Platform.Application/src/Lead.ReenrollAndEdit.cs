/*
 * Creates re-enrollment leads, saves lead edits, and builds the lead views used by the contract
 * summary and edit screens. The two creation methods follow the same path inside a read-committed
 * transaction. They build and save a new Lead, move it into its initial status, and copy the
 * student's guardian relationships onto it as LeadJoinPerson rows. The transaction is completed
 * and the new ID handed back only if every step succeeded. Update wraps the base update with an
 * enrollment-configuration check, metadata reconciliation and picture handling, and UpdateReenroll
 * feeds it. The two GetFull methods only read and derive flags, except that the contract summary
 * may also reconcile contract forms and signatories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using System.ComponentModel.DataAnnotations;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, Galsanex.Common.Lib.Application.ITitleExpression<tw_Lead>
    {
        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
        {
            /// <summary>
            /// Builds a re-enrollment lead from an existing lead, using either a given enrollment
            /// or the first one found for that lead. Gender and date of birth come from personfull
            /// when it carries them, and the other personal fields are copied from the original
            /// lead. Nothing is written if the academic year or program is missing, because
            /// validation returns before the new lead is created.
            /// </summary>
            public static ValidationResultCollection CreateReenrollmentLeadForWithResult(Guid EnrollmentID, Guid LeadID, Guid? SuperTermID, Guid? ProgramID, out Guid? NewLeadID, Person.Full personfull = null)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // An empty EnrollmentID means "find it for me". The first enrollment returned
                    // for LeadID is used, and an exception is thrown when the lead has none.
                    if (EnrollmentID == Guid.Empty)
                    {
                        Enrollment.Full enrollmentfull = Enrollment.App.GetByLeadID(LeadID).FirstOrDefault();
                        if (enrollmentfull == null)
                            throw new Exception("Lead Does Not have an enrollment");

                        EnrollmentID = enrollmentfull.EnrollmentID;
                    }

                    // NewLeadID is assigned here so it is already null if validation returns
                    // early. The throws above need no assignment.
                    NewLeadID = null;
                    Lead orig = Lead.App.Get(LeadID);
                    if (orig == null)
                    {
                        throw new Exception("The Lead indicated in CreateReenrollmentLeadFor was not found!");
                    }

                    // Both checks run before returning, so missing both values reports two
                    // results, one keyed SuperTermID and one keyed ProgramID.
                    ValidationResultCollection results = ValidationResultCollection.Success;
                    if (!SuperTermID.HasValue) results.AddResult("SuperTermID", "Please indicate an Academic Year.");
                    if (!ProgramID.HasValue) results.AddResult("ProgramID", "Please indicate a Program.");
                    if (!results.WasSuccessful) return results;

                    // The enrollment supplies AdmissionID and StudentID below. A null enrollment
                    // or a null StudentID makes the assignments there throw instead of returning a
                    // validation result.
                    Enrollment.Full enrollmentfull2 = Enrollment.App.GetFull(EnrollmentID);



                    string gender = null;
                    string dateofbirth = null;
                    if (personfull != null)
                    {
                        gender = personfull.Gender;
                        dateofbirth = personfull.DateOfBirth;
                    }

                    // An empty or null value from personfull falls back to the original lead. For
                    // example, personfull.Gender of "" keeps orig.Gender.
                    gender = string.IsNullOrEmpty(gender) ? orig.Gender : gender;
                    dateofbirth = string.IsNullOrEmpty(dateofbirth) ? orig.DateOfBirth : dateofbirth;


                    Lead newreenroll = Lead.App.New();

                    newreenroll.Firstname = orig.Firstname;
                    newreenroll.Lastname = orig.Lastname;
                    newreenroll.Gender = gender;
                    newreenroll.DateOfBirth = dateofbirth;
                    newreenroll.FamilyType = orig.FamilyType;
                    newreenroll.GovernmentIdentification = orig.GovernmentIdentification;
                    newreenroll.HeardAboutDate = orig.HeardAboutDate;
                    newreenroll.HeardAboutID = orig.HeardAboutID;
                    newreenroll.HeardAboutOther = orig.HeardAboutOther;
                    newreenroll.MiddleName = orig.MiddleName;
                    newreenroll.StudentIdentification = orig.StudentIdentification;
                    // The .Value calls cannot throw here, because the validation above already
                    // returned when either ID was missing.
                    newreenroll.ProgramID = ProgramID.Value;
                    newreenroll.SuperTermID = SuperTermID.Value;
                    // The lead date is stamped with the client's local "now" as a string, not
                    // copied from the original lead.
                    newreenroll.DateOfLead = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                    newreenroll.IsReenrollment = true;
                    // Links the new lead back to the lead it was copied from.
                    // CreateNewReenrollmentLeadForWithResult sets no such link.
                    newreenroll.ReenrollmentFromLeadID = orig.LeadID;
                    newreenroll.AdmissionID = enrollmentfull2.AdmissionID;
                    newreenroll.StudentID = enrollmentfull2.StudentID.Value;

                    // Every later step is gated on WasSuccessful, so a failed save skips status
                    // and guardian work and leaves the transaction uncompleted.
                    results += App.Update(newreenroll);


                    if (results.WasSuccessful)
                    {
                        results += LeadStatus.App.MoveIntoInitialStatus(newreenroll.LeadID);
                    }

                    if (results.WasSuccessful)
                    {
                        // The guardians' anchor person is either the student found through the
                        // enrollment or the supplied personfull. Without a person found through
                        // the enrollment, no guardians are copied, and that still counts as
                        // success.
                        if (personfull == null)
                        {
                            Person person = Person.App.GetForEnrollment(EnrollmentID);
                            if (person != null)
                            {
                                // Relationships are listed from both sides, so the anchor person
                                // may sit in either PersonID or OtherPersonID.
                                List<PersonJoin.Full> relationships = PersonJoin.App.GetListBothSides(person.PersonID, false, false, null).PagedData;
                                if (relationships != null)
                                {
                                    foreach (PersonJoin.Full relative in relationships.Where(x => x.IsGuardian))
                                    {
                                        LeadJoinPerson leadperson = LeadJoinPerson.App.NewWithLeadID(newreenroll.LeadID);
                                            // This takes whichever side is not the anchor. For
                                            // example, a join with PersonID = student and
                                            // OtherPersonID = mother attaches the mother.
                                            leadperson.PersonID = relative.PersonID == person.PersonID ? relative.OtherPersonID : relative.PersonID;
                                        // RelativeTypeID is nullable, and .Value requires every
                                        // guardian relationship to carry a relative type.
                                        leadperson.RelativeTypeID = relative.RelativeTypeID.Value;
                                        leadperson.IsGuardian = true;
                                        leadperson.ReceiveCommunication = true;
                                        // Failures accumulate, but the loop still tries the
                                        // remaining guardians. Any failure then stops the final
                                        // completion below, so nothing is committed.
                                        results += LeadJoinPerson.App.Update(leadperson);
                                    }
                                }
                            }
                        }
                        else
                        {
                            List<PersonJoin.Full> relationships = PersonJoin.App.GetListBothSides(personfull.PersonID, false, false, null).PagedData;
                            if (relationships != null)
                            {
                                foreach (PersonJoin.Full relative in relationships.Where(x => x.IsGuardian))
                                {
                                    LeadJoinPerson leadperson = LeadJoinPerson.App.NewWithLeadID(newreenroll.LeadID);
                                    leadperson.PersonID = relative.PersonID == personfull.PersonID ? relative.OtherPersonID : relative.PersonID;
                                    leadperson.RelativeTypeID = relative.RelativeTypeID.Value;
                                    leadperson.IsGuardian = true;
                                    leadperson.ReceiveCommunication = true;
                                    results += LeadJoinPerson.App.Update(leadperson);
                                }
                            }
                        }
                    }




                    // The new ID is only published and the transaction only completed when
                    // creation, status and all guardian links succeeded. Otherwise the caller gets
                    // the failures with NewLeadID null.
                    if (results.WasSuccessful)
                    {
                        NewLeadID = newreenroll.LeadID;
                        ts.Complete();
                    }


                    return results;
                }
            }

            /// <summary>
            /// Creates a re-enrollment lead from names supplied by the caller rather than by
            /// copying a lead. It does not validate the IDs, which are non-nullable here, and sets
            /// no ReenrollmentFromLeadID. Guardians are always taken from the enrollment's person.
            /// </summary>
            public static ValidationResultCollection CreateNewReenrollmentLeadForWithResult(Guid EnrollmentID, string Firstname, string Lastname, string DateOfBirth, Guid SuperTermID, Guid ProgramID, out Guid? NewLeadID, string Gender)
            {
                // NewLeadID is set before the transaction so every return path leaves it defined,
                // even when a call below throws.
                NewLeadID = null;

                using (var ts = TransactionHelper.NewReadCommitted())
                {


                    // Same precondition as the other creator: the enrollment and its StudentID
                    // must exist, or the assignments below throw.
                    Enrollment.Full enrollmentfull2 = Enrollment.App.GetFull(EnrollmentID);


                    ValidationResultCollection results = ValidationResultCollection.Success;


                    Lead newreenroll = Lead.App.New();
                    newreenroll.Firstname = Firstname;
                    newreenroll.Lastname = Lastname;
                    newreenroll.DateOfBirth = DateOfBirth;
                    newreenroll.Gender = Gender;
                    newreenroll.ProgramID = ProgramID;
                    newreenroll.SuperTermID = SuperTermID;
                    newreenroll.DateOfLead = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                    newreenroll.IsReenrollment = true;
                    newreenroll.AdmissionID = enrollmentfull2.AdmissionID;
                    newreenroll.StudentID = enrollmentfull2.StudentID.Value;

                    // The save result gates status and guardian steps exactly as in
                    // CreateReenrollmentLeadForWithResult.
                    results += App.Update(newreenroll);


                    if (results.WasSuccessful)
                    {
                        results += LeadStatus.App.MoveIntoInitialStatus(newreenroll.LeadID);
                    }

                    if (results.WasSuccessful)
                    {
                     
                        Person person = Person.App.GetForEnrollment(EnrollmentID);
                        if (person != null)
                        {
                            List<PersonJoin.Full> relationships = PersonJoin.App.GetListBothSides(person.PersonID, false, false, null).PagedData;
                            if (relationships != null)
                            {
                                foreach (PersonJoin.Full relative in relationships.Where(x => x.IsGuardian))
                                {
                                    LeadJoinPerson leadperson = LeadJoinPerson.App.NewWithLeadID(newreenroll.LeadID);
                                    // The anchor may appear on either side of the relationship, so
                                    // the other party is taken as the guardian to attach.
                                    leadperson.PersonID = relative.PersonID == person.PersonID ? relative.OtherPersonID : relative.PersonID;
                                    leadperson.RelativeTypeID = relative.RelativeTypeID.Value;
                                    leadperson.IsGuardian = true;
                                    leadperson.ReceiveCommunication = true;
                                    results += LeadJoinPerson.App.Update(leadperson);
                                }
                            }
                        }
                       
                    }




                    // The ID is only returned and the transaction only completed when all steps
                    // succeeded.
                    if (results.WasSuccessful)
                    {
                        NewLeadID = newreenroll.LeadID;
                        ts.Complete();
                    }


                    return results;
                }

            }
            /// <summary>
            /// Forces the change set to mark the lead as a re-enrollment, then reuses the static
            /// Update so the configuration lookup is keyed with IsReenrollment = true.
            /// </summary>
            public ValidationResultCollection UpdateReenroll(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // This overwrites any IsReenrollment value the caller put in Changes.
                Changes["IsReenrollment"] = true;

                return Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Applies Changes through the base CRUD update inside one transaction, then requires
            /// an enrollment configuration for the saved year, program and re-enrollment flag. It
            /// reconciles metadata and an uploaded picture only while everything so far has
            /// succeeded. Any failure leaves the transaction uncompleted, so the base update is not
            /// committed either.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // The base class is named explicitly because this static Update hides the
                    // inherited one, and calling Update here would recurse.
                    ValidationResultCollection result = GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                    if (result.WasSuccessful)
                    {
                        // The lead is reloaded after the update so the configuration lookup uses
                        // the values just applied, not the ones before the change.
                        Full lead = Lead.App.GetFull(PrimaryKeyID);

                        // MetaDatas is optional, and a missing key yields null, which skips
                        // metadata reconciliation.
                        Dictionary<string, object> metadatas = Changes.GetValueOr("MetaDatas", (Dictionary<string, object>)null);
                        LeadEnrollmentConfigurationJoinProgram config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, lead.ProgramID, lead.IsReenrollment);

                        if (config == null)
                        {

                            // A missing configuration is reported against ProgramID. Returning
                            // inside the using block without Complete discards the base update.
                            result.AddResult("ProgramID", "The Academic Year and Program combination do not have a corresponding Lead Enrollment Configuration and cannot be saved as a result.");
                            return result;

                        }


                        // Metadata is only validated when the caller sent values and the
                        // configuration defines a metadata group for them.
                        if (metadatas != null && config.LeadMetaDataGroupID.HasValue)
                        {
                            ValidationResultCollection metadatavalues = MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, lead.GetSystemClassId(),
                                lead, config.LeadMetaDataGroupID.Value, new ParameterDictionary(metadatas), false);

                            result += metadatavalues;
                        }

                   }

                    if (result.WasSuccessful)
                    {
                        // The posted file is read from Changes and is optional. Without one, the
                        // picture is left unchanged.
                        HttpPostedFile postedFile = Changes.GetPostedFile();

                        if (postedFile != null)
                        {
                            // The class id comes from a fresh Lead because the reloaded lead
                            // variable is scoped to the block above.
                            result += Picture.App.Reconcile(PrimaryKeyID, new Lead().GetSystemClassId(), postedFile);
                        }
                    }


                    // Completing only on success means a failed metadata or picture step also
                    // discards the field changes.
                    if (result.WasSuccessful) ts.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Builds the lead view for the contract summary. For each contract it fills the
            /// responsible-person title and form instance, creating the form through reconciliation
            /// when it is missing, and reconciles the responsible signatory. With only a first
            /// contract, it decides whether the contract may be split, starting from eligible and
            /// clearing it on a signature, too few guardians or an existing invoice. Returns null
            /// when the lead is not found.
            /// </summary>
            public static Lead.Full GetFullForLeadContractSummary(Guid LeadID)
            {
                using (var ctx = Lead.NewDataContext)
                {
                    Lead.Full full = GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>.GetFull(LeadID);
                    if (full == null) return null;

                    // These defaults are only changed by the checks below. A lead with no
                    // contracts keeps EligibleForContractSplit true and FirstContractSigned false.
                    full.EligibleForContractSplit = true;
                    full.FirstContractSigned = false;

                    if (full.LeadContractID != null)
                    {
                        LeadContract.Full lc = LeadContract.App.GetFull(full.LeadContractID.Value);
                        full.LeadContractResponsiblePersonTitle = lc.ResponsiblePersonTitleForward;
                        // A contract without a form instance is reconciled and reloaded to pick up
                        // the new instance ID. If reconciliation fails,
                        // FirstMultiPartFormInstanceID is not assigned here and the checks below
                        // see no form.
                        if (lc.MultiPartFormInstanceID == null)
                        {

                            var contractsrecon = LeadContract.App.ReconcileMultiPartForm(lc.LeadContractID);
                            if (contractsrecon.WasSuccessful)
                            {
                                lc = LeadContract.App.GetFull(full.LeadContractID.Value);
                                full.FirstMultiPartFormInstanceID = lc.MultiPartFormInstanceID;
                            }

                        }
                        else
                            full.FirstMultiPartFormInstanceID = lc.MultiPartFormInstanceID;

                        // The signatory is only reconciled when both the form instance and the
                        // responsible person are present and non-empty.
                        if (lc.MultiPartFormInstanceID != null && lc.MultiPartFormInstanceID != Guid.Empty && lc.ResponsiblePersonID != null && lc.ResponsiblePersonID !=  Guid.Empty)
                        {
                            MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(lc.MultiPartFormInstanceID.Value, lc.ResponsiblePersonID.Value);

                        }

                      // Split eligibility is only evaluated when there is a single contract. A
                      // second contract disables it unconditionally further down.
                      if (full.SecondLeadContractID == null)
                        {
                            List<LeadJoinPerson.Full> lps = LeadJoinPerson.App.GetFullByLeadID(full.LeadID);
                            // With no form instance, or a null lookup result, an empty result is
                            // used so the signature loop simply finds nothing.
                            PagedResult<MultiPartFormInstanceJoinPerson.Full> mpres = (lc.MultiPartFormInstanceID == null ? null : MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(lc.MultiPartFormInstanceID.Value)) ?? new PagedResult<MultiPartFormInstanceJoinPerson.Full>();

                            // The first lead person who has signed or verified on the form marks
                            // the first contract signed and stops the search.
                            foreach (LeadJoinPerson.Full lp in lps)
                            {
                                bool persongotsigned = false;
                                foreach (MultiPartFormInstanceJoinPerson.Full mp in mpres)
                                {
                                    if (mp.PersonID == lp.PersonID && mp.IsSignedOrVerified)
                                    {
                                        persongotsigned = true;
                                        break;
                                    }
                                }

                                if (persongotsigned)
                                {
                                    full.EligibleForContractSplit = false;
                                    full.FirstContractSigned = true;
                                    break;
                                }

                            }

                            // A split needs at least two guardians. For example, a lead with one
                            // guardian and no signatures becomes ineligible here.
                            if (full.EligibleForContractSplit && lps.Where(x => x.IsGuardian).Count() < 2) full.EligibleForContractSplit = false;

                            if (full.EligibleForContractSplit)
                            {

                                Invoice.Full invoice = null;
                                
                                // The invoice is looked up by the contract's InvoiceID first. Only
                                // if that yields nothing is it searched by the form instance as
                                // owner. Any invoice found blocks the split.
                                if (lc.InvoiceID != null) invoice = Invoice.App.GetFull(lc.InvoiceID.Value);

                                if (invoice == null)
                                {
                                    if (lc.MultiPartFormInstanceID != null)
                                        invoice = Invoice.App.SearchWithOwner(lc.MultiPartFormInstanceID).PagedData.FirstOrDefault();
                                }

                                if (invoice != null)
                                {
                                    full.EligibleForContractSplit = false;
                                    full.FirstContractHasInvoice = true;
                                }
                            }
                        }


                    }

                    // Having a second contract always sets HasTwoContracts and clears split
                    // eligibility. That contract's form and signatory are then handled like the
                    // first one's.
                    if (full.SecondLeadContractID != null)
                    {
                        full.HasTwoContracts = true;
                        full.EligibleForContractSplit = false;
                        LeadContract.Full lc = LeadContract.App.GetFull(full.SecondLeadContractID.Value);
                        full.SecondLeadContractResponsiblePersonTitle = lc.ResponsiblePersonTitleForward;
                        if (lc.MultiPartFormInstanceID == null)
                        {

                            var contractsrecon = LeadContract.App.ReconcileMultiPartForm(lc.LeadContractID);
                            if (contractsrecon.WasSuccessful)
                            {
                                lc = LeadContract.App.GetFull(full.SecondLeadContractID.Value);
                                full.SecondMultiPartFormInstanceID = lc.MultiPartFormInstanceID;
                            }

                        }
                        else
                            full.SecondMultiPartFormInstanceID = lc.MultiPartFormInstanceID;

                        if (lc.MultiPartFormInstanceID != null && lc.MultiPartFormInstanceID != Guid.Empty && lc.ResponsiblePersonID != null && lc.ResponsiblePersonID != Guid.Empty)
                        {
                            MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(lc.MultiPartFormInstanceID.Value, lc.ResponsiblePersonID.Value);

                        }

                    }

                    // UseContractPhase is true when any phase in the lead's workflow has the
                    // contract phase code. It is left untouched when the workflow has no phases.
                    List<LeadPhase.Full> phases = LeadWorkflowConfigurationJoinLeadPhase.App.GetLeadPhasesForLead(LeadID);
                    if (phases != null && phases.Count > 0)
                    {
                        string contract_code = new ContractLeadPhase().UniqueCode;
                        full.UseContractPhase = phases.Where(x => x.Code == contract_code).Count() > 0;
                    }


                    return full;

                }
            }

            /// <summary>
            /// Builds the lead view for the edit screen: picture, contract titles and forms (read
            /// only, with no reconciliation), the linked student's person, the metadata group,
            /// status flags and next-status choices, workflow phase flags, admit/enroll
            /// permissions, the current-enrollment flag and the task-visibility setting. Returns
            /// null when no lead matches.
            /// </summary>
            public static Lead.Full GetFullForEdit(Guid LeadID)
            {
                using (var ctx = Lead.NewDataContext)
                {
                    // The lead is loaded through search_query on this method's own context and
                    // projected into Full, so the fields that query exposes are filled before the
                    // extra lookups below.
                    IQueryable<Full> query = App.search_query(ctx)
                        .Where(l => l.LeadID == LeadID)
                        .Select(l => new Lead.Full(l));


                    Lead.Full full = query.FirstOrDefault();
                    if (full == null) return null;

                    full.PictureData = Picture.App.GetFullURIDataSrc(LeadID);


                    if (full.LeadContractID != null)
                    {
                        LeadContract.Full lc = LeadContract.App.GetFull(full.LeadContractID.Value);
                        full.LeadContractResponsiblePersonTitle = lc.ResponsiblePersonTitleForward;
                        full.FirstMultiPartFormInstanceID = lc.MultiPartFormInstanceID;
                    }

                    if (full.SecondLeadContractID != null)
                    {
                        LeadContract.Full lc = LeadContract.App.GetFull(full.SecondLeadContractID.Value);
                        full.SecondLeadContractResponsiblePersonTitle = lc.ResponsiblePersonTitleForward;
                        full.SecondMultiPartFormInstanceID = lc.MultiPartFormInstanceID;
                    }


                    // This follows StudentID to Student to Person. A null at any step leaves
                    // PersonID and PersonTitle unset, which also skips the current-enrollment
                    // check further down.
                    Student stud = (full.StudentID == null) ? null : Student.App.Get(full.StudentID.Value);
                    Person pers = (stud == null) ? null : Person.App.Get(stud.PersonID);

                    if (pers != null)
                    {
                        full.PersonID = pers.PersonID;
                        // The title is "Firstname Lastname" joined by one space.
                        full.PersonTitle = string.Format("{0} {1}", pers.Firstname, pers.Lastname);

                    }

                    // The same year, program and re-enrollment key as in Update, so the edit form
                    // shows the metadata group that Update will validate against.
                    LeadEnrollmentConfigurationJoinProgram config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(full.SuperTermID, full.ProgramID, full.IsReenrollment);
                    if (config != null && config.LeadMetaDataGroupID.HasValue)
                        full.MetaDataGroupID = config.LeadMetaDataGroupID;


                    // Status flags and choices are only computed when the lead has a last status
                    // and a status type name. Otherwise they keep their defaults.
                    if (full.LastLeadStatusID != null && !string.IsNullOrEmpty(full.LastStatusType))
                    {

                        LeadStatusType skiptypefordecision = LeadStatusType.App.GetSkippedType();
                        LeadStatus lastLeadStatus = LeadStatus.App.Get(full.LastLeadStatusID.Value);

                        List<LeadStatus.Full> allactivestatusesinworkflow = LeadWorkflowConfigurationJoinLeadStatus.App.GetForLead(LeadID);


                        var completedstatus = LeadStatusType.App.IsCompletedType(full.LastStatusType);
                        full.InCompletedStatus = completedstatus;
                        var skippedstatus = LeadStatusType.App.IsSkippedType(full.LastStatusType);
                        full.InSkippedStatus = skippedstatus;

                        var failedStatus = LeadStatusType.App.IsFailedType(full.LastStatusType);
                        full.InFailedStatus = failedStatus;


                        // Completed and skipped both count as finished for
                        // InCompletedOrSkippedStatus, while failed is tracked separately.
                        full.InCompletedOrSkippedStatus = completedstatus || skippedstatus;


                        List<LeadStatus.Full> choices = GetChoicesFor(LeadID);
                        full.HasChoices = (choices != null && choices.Count > 0);
                        // Each choice becomes a pick-list item whose text is the status image from
                        // type title and status title, and whose value is the LeadStatusID as a
                        // string.
                        full.LeadStatusChoices = choices == null ? null : choices.Select(x => new PickListItem(LeadStatusType.App.GetImageFor(x.LeadStatusTypeTitle, x.Title), x.LeadStatusID.ToString())).ToList();
                        if (full.HasChoices)
                        {
                            // ChoicePhaseTitle is taken from the phase of the first choice only.
                            LeadStatus.Full choice = choices.FirstOrDefault();
                            LeadPhase cphase = LeadPhase.App.Get(choice.LeadPhaseID);
                            full.ChoicePhaseTitle = cphase.Title;


                        }

                        // A failed status hides the choices by clearing HasChoices, but
                        // LeadStatusChoices and ChoicePhaseTitle stay filled.
                        if (failedStatus)
                        {

                            full.HasChoices = false;
                        }



                    }

                    // Each Use*Phase flag is true when the workflow contains a phase with that
                    // phase type's code. All three are left untouched when the workflow has no
                    // phases.
                    List<LeadPhase.Full> phases = LeadWorkflowConfigurationJoinLeadPhase.App.GetLeadPhasesForLead(LeadID);
                    if (phases != null && phases.Count > 0)
                    {
                        string inquiry_code = new InquiryLeadPhase().UniqueCode;
                        full.UseInquiryPhase = phases.Where(x => x.Code == inquiry_code).Count() > 0;

                        string application_code = new ApplicationLeadPhase().UniqueCode;
                        full.UseApplicationPhase = phases.Where(x => x.Code == application_code).Count() > 0;

                        string contract_code = new ContractLeadPhase().UniqueCode;
                        full.UseContractPhase = phases.Where(x => x.Code == contract_code).Count() > 0;

                    }


                    if (full.LastLeadPhaseID != null)
                    {
                        LeadPhase lastphase = LeadPhase.App.Get(full.LastLeadPhaseID.Value);

                        // Only a last phase coded "enrollment" allows admit-or-enroll, and only
                        // "contract" allows admit-only. Any other code clears both.
                        full.CanAdmitOrEnroll = (lastphase.Code == "enrollment");
                        full.CanAdmitOnly = (lastphase.Code == "contract");
                    }


                    // The readmit button is shown only when admit-or-enroll is allowed, an
                    // admission exists and its latest admission log is not open.
                    if (full.CanAdmitOrEnroll && full.AdmissionID != null)
                    {
                        AdmissionLog.Full latest = AdmissionLog.App.GetLatest(full.AdmissionID.Value);
                        bool openAdmissionLog = AdmissionLog.App.IsLogOpen(latest);

                        if (!openAdmissionLog)
                        {
                            full.CanAdmitOrEnroll = true;

                            full.ShowReadmitButton = true;
                        }
                    }

                    if (full.PersonID != null)
                    {
                      // HasCurrentEnrollment is set when the person's student has any current
                      // enrollment for the lead's academic year. It is never cleared here.
                      List<Program> ens =   Enrollment.App.GetCurrentEnrollmentsForPersonsStudent(full.PersonID.Value, full.SuperTermID);
                        if (ens != null && ens.Count > 0) full.HasCurrentEnrollment = true;
                    }

                    full.HideAllLeadTasks = ClientSettings.HideAllLeadTasks.GetValue();


              
                    return full;
                }

            }

            /// <summary>
            /// Deactivates the most recent active status log of a lead, taking the latest BeginDate
            /// and then the latest Created as the tie-breaker. It returns Success without changes
            /// when the lead has no active logs.
            /// </summary>
            public static ValidationResultCollection Reactive(Guid LeadID)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;

                List<LeadStatusLog.Full> logs = LeadStatusLog.App.GetActiveForLead(LeadID);
                if (logs != null && logs.Count > 0)
                {
                    // Ordering is newest first. For example, two logs with the same BeginDate
                    // resolve to the one created later. At least one returned log must have Active
                    // set, because FirstOrDefault yields null otherwise.
                    LeadStatusLog.Full log = logs.OrderByDescending(x => x.BeginDate).ThenByDescending(x => x.Created).Where(x => x.Active).FirstOrDefault();
                    log.Active = false;

                    // The update result is returned directly, and there is no transaction here.
                    result += LeadStatusLog.App.Update(log);
                }


                return result;
            }





        }



    }
}

/*
 * Defines the states and actions of the lead contract view. Each state pairs a command with a
 * layout command and a lambda that reads request values from the parameter dictionary and loads
 * leads, contracts, people and multi-part form records through the generic CRUD logic and App
 * helpers. The lambda returns either the dictionary itself or an anonymous object for the form.
 * The portal signature state picks what to show by tracing a contract to its form instance, its
 * official copy and its signatories, and it builds HTML status text. The actions collect problems
 * in a ValidationResultCollection, and the change-form action runs in two rounds: first a warning,
 * then the update once a Confirmed value arrives.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.LeadContract;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, System.Guid>
    {
        /// <summary>
        /// Closing marks LeadPhaseView as changed even when nothing was saved, so that screen
        /// refreshes. (The Close of the piece beside the Done state had Done's command DONE, which
        /// left the view unserved; this is the other piece's Close.)
        /// </summary>
        public override ActionConfiguration Close => base.Close.Modify(x =>
        {
            // Only these two properties are set here; every other setting comes from base.Close as
            // it stands.
            x.CausesDataChange = true;
            // The list is replaced, not added to, so any types the base close action listed are
            // dropped and only LeadPhaseView is reported.
            x.OperatingOnTypes = new List<Type> {typeof(LeadPhaseView)};
        });

        #region Actions

        /// <summary>
        /// Builds the portal signing screen for one selected contract. The lambda fills the
        /// parameter dictionary with lead names, signer names, the resolved form instance ID and
        /// layout flags. Every path that returns hands back that same dictionary wrapped in a
        /// one-item list.
        /// </summary>
        public StateConfiguration SignatureViewForPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "SIGNATUREVIEWFORPORTAL",
                    LayoutCommand = "SIGNATUREVIEWFORPORTALFORM",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("{{SignatoryButtonTitle}}"),
                    Method =
                        MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            var leadId = p.GetValueOr<Guid?>("LeadID", null);
                            // GetFull loads the lead; when it returns null the two name keys stay
                            // unset and the method carries on.
                            var lead = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.GetFull(leadId.Value);
                            if (lead != null)
                            {
                                p["LeadFirstname"] = lead.Firstname;
                                p["LeadLastname"] = lead.Lastname;
                            }
                            var multiPartformInstanceId = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                            // The instance ID counts as missing when it is null or Guid.Empty, and
                            // only then is it taken from the contract. For example, a request with
                            // MultiPartFormInstanceID = Guid.Empty and a LeadContractID whose
                            // contract has a real instance ID ends up using that contract's
                            // instance ID.
                            if ((!multiPartformInstanceId.HasValue || (multiPartformInstanceId ?? Guid.Empty) == Guid.Empty) == true)
                            {
                                var id = p.GetValueOr<Guid?>("LeadContractID", null);
                                p["LeadContractID"] = multiPartformInstanceId;
                                // A null LeadContractID yields a null contract, which goes to the
                                // else branch and throws.
                                LeadContract leadContract = id != null ? Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, LeadContract.Full, Guid, LeadContract.App>.Get(id.Value) : null;
                                if (leadContract != null)
                                {
                                    multiPartformInstanceId = leadContract.MultiPartFormInstanceID;
                                    // The contract's own instance ID must also be set and
                                    // non-empty, or the form stops here with an exception.
                                    if ((multiPartformInstanceId.HasValue && (multiPartformInstanceId ?? Guid.Empty) != Guid.Empty) == false)
                                    {
                                        throw new Exception("A MultiPartFormInstanceID or a LeadContract with a valid MultiPartFormInstanceID is required to use this form!");
                                    }
                                }
                                else
                                {
                                    throw new Exception("A MultiPartFormInstanceID is required to use this form!");
                                }

                            }
                            // Written back so later keys and lookups use the resolved ID, whether
                            // it came with the request or from the contract.
                            p["MultiPartFormInstanceID"] = multiPartformInstanceId;

                            // The result is only compared with null: a document ID for the pressed
                            // official copy must exist before anyone can reach the signing branch.
                            var hasOfficialCopy = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(multiPartformInstanceId);
                            if (hasOfficialCopy == null)
                            {

                                // This branch sets only NoneShallPass and IncompleteText and
                                // returns before any signer data is loaded.
                                p["NoneShallPass"] = true;
                                p["IncompleteText"] = "The official copy of your contract has not been created so you cannot sign it yet. Please contact the school for further assistance.";
                                return new List<object>() { p };


                            }
                            else
                            {
                                // From here the names and the join record belong to the logged-in
                                // person, not the lead, so the screen describes the current
                                // signer.
                                var person = Person.App.GetLoggedInPerson();
                                p["Firstname"] = person.Firstname;
                                p["Lastname"] = person.Lastname;

                                // The join record ties the logged-in person to this form instance.
                                // Its ID separates the current signer from the others in the
                                // roster below, and its Signature decides which branch returns.
                                var multiPartInstanceJoinPerson = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(multiPartformInstanceId.Value, person.PersonID);

                                var hasRequiredSignaturesAllCompleted =  MultiPartFormInstance.App.CheckIfHasRequiredSignaturesAndAllCompleted(multiPartformInstanceId.Value);

                                // Signatories are ordered by signature date, latest first, then by
                                // search name.
                                var everyone =  MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(multiPartformInstanceId.Value, null).OrderByDescending(x => x.SignatureDate).ThenBy(x => x.SearchName);
                                string everyoneFormatted = "";
                                // The roster text is built only when more than one person is
                                // joined to the instance; a sole signer gets an empty string.
                                if (everyone.Count() > 1)
                                {
                                    everyoneFormatted += "<br /><br /><span class='icon-exclamation-circle' style='font-size: 18px; color: red;'></span> Contract will be fully completed once all signatures are collected.<br><strong>Please Be Aware:</strong> Each person listed below may view all <strong>RESPONSES</strong> and <strong>FINANCIAL DATA</strong> on the contract. <br><em>If any of these persons should NOT have this access, please contact the school immediately.</em><br><br>";
                                    if (hasRequiredSignaturesAllCompleted == false)
                                        everyoneFormatted += "<strong>Waiting on signatures from:</strong><br />";
                                    else
                                        everyoneFormatted += "<strong>Signatories to this contract:</strong>";
                                    bool useOfflineColors = false;
                                    foreach (var et in everyone)
                                    {
                                        // Reset from each signer's IsOffline on every pass, so the
                                        // wording fits that person only; a null IsOffline counts
                                        // as online.
                                        useOfflineColors = et.IsOffline ?? false;
                                        // Other people who have signed or been verified are listed
                                        // as completed. Offline signers show the verification date
                                        // and others the e-signature date. Names are HTML-encoded
                                        // because the text is inserted as markup.
                                        if (et.IsSignedOrVerified && et.MultiPartFormInstanceJoinPersonID != multiPartInstanceJoinPerson.MultiPartFormInstanceJoinPersonID)
                                        {
                                                everyoneFormatted += string.Format("<em>{0}</em>{1}<br />",
                                                    System.Net.WebUtility.HtmlEncode(et.SearchName),
                                                    useOfflineColors ? (" (signed offline, verified " + et.VerificationDate + ") - Completed") :  (" (e-signed " + et.eSignatureDate + ")  - Completed"));
                                        }
                                        else
                                        {

                                            // Unsigned others are told how they must sign. The
                                            // current person is listed only when signing offline,
                                            // with a print-and-sign note, and is otherwise left
                                            // out.
                                            if (et.MultiPartFormInstanceJoinPersonID != multiPartInstanceJoinPerson.MultiPartFormInstanceJoinPersonID)
                                                everyoneFormatted += string.Format("<em>{0}</em>{1}<br />",
                                                    System.Net.WebUtility.HtmlEncode(et.SearchName),
                                                    useOfflineColors ? " (they must print and sign)" : " (they must log in to portal to e-sign)");
                                            else if (et.MultiPartFormInstanceJoinPersonID == multiPartInstanceJoinPerson.MultiPartFormInstanceJoinPersonID && useOfflineColors)
                                                everyoneFormatted += string.Format("<em>{0}</em> (please print and sign)<br />", System.Net.WebUtility.HtmlEncode(et.SearchName));
                                        }
                                    }
                                }


                                    // A non-empty Signature on the current person's join record
                                    // means they have already signed. The roster is appended to
                                    // the thank-you text only while required signatures are still
                                    // outstanding.
                                    if (!string.IsNullOrEmpty(multiPartInstanceJoinPerson.Signature))
                                    {
                                        p["AlreadySigned"] = true;
                                        p["CompleteText"] = string.Format(
                                            "<span style='font-weight: bold;'>Thank you for signing!<br />You signed the contract as <span style='color: green'>{0}</span> on <span style='color: green'>{1}</span>.</span>{2}",
                                            multiPartInstanceJoinPerson.Signature,
                                            Extension.ToDateTime(multiPartInstanceJoinPerson.SignatureDate).ToLongDateString(),
                                            (hasRequiredSignaturesAllCompleted == false) ? everyoneFormatted : "");
                                        return new List<object>() { p };
                                    }
                                    else
                                    {
                                        // For a person who has not signed, the form definition
                                        // behind the instance decides whether a signature is
                                        // needed and which methods may be used.
                                        var mpfInstance =  Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, Guid, MultiPartFormInstance.App>.GetFull(multiPartformInstanceId.Value);
                                        var mpfInstanceForm =  Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<MultiPartForm, tw_MultiPartForm, MultiPartForm.Full, Guid, MultiPartForm.App>.Get(mpfInstance.MultiPartFormID);

                                        if (mpfInstanceForm.RequireSignature == true)
                                        {
                                            p["RequireSignature"] = true;
                                            // A setting of Any, or an empty one, lets the signer
                                            // choose and defaults to eSignature. Any other value
                                            // becomes the fixed choice and hides the choice
                                            // control. When RequireSignature is not true, none of
                                            // these keys are set.
                                            if (mpfInstanceForm.SignaturesAllowed == "Any" || string.IsNullOrEmpty(mpfInstanceForm.SignaturesAllowed))
                                            {
                                                p["ShowSignatureChoice"] = true;
                                                p["SignatureChoice"] = "eSignature";
                                            }
                                            else
                                            {
                                                p["ShowSignatureChoice"] = false;
                                                p["SignatureChoice"] = mpfInstanceForm.SignaturesAllowed;
                                            }

                                        }
                                        return new List<object>() { p };
                                    }
                            }


                        })
                };
            }
        }
        /// <summary>
        /// Opens the create form for a new contract on a lead. It checks the lead's enrollment
        /// configuration and returns an anonymous object of defaults rather than the parameter
        /// dictionary.
        /// </summary>
        public new StateConfiguration Create
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "CREATE",
                    LayoutCommand = "CREATEFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            var id = p.GetValueOr<Guid?>("LeadID", null);
                            // LeadID is mandatory, since every lookup below is keyed on it.
                            if (id == null) throw new Exception("A LeadID was not provided but is necessary!");

                            var leadFull = GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.GetFull(id.Value);

                            var leadEnrollmentConfigJoin = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(leadFull.LeadID);
                            // A contract needs a contract multi-part form on the lead's enrollment
                            // configuration join. When the join or its ContractMultiPartFormID is
                            // missing, the message names the academic year and program, using HTML
                            // tags for layout.
                            if (leadEnrollmentConfigJoin == null || leadEnrollmentConfigJoin.ContractMultiPartFormID == null)
                            {
                                throw new Exception(string.Format("This lead cannot have a Contract created because there is no Contract Multi Page Form set in <b>Lead Enrollment Configurations</b> for this combination:<br/>Academic Year: <b>{0}</b><br/>Program: <b>{1}</b>", 
                                    leadFull.SuperTermTitle,
                                    leadFull.ProgramTitle));
                            }

                            string defaultDueDatesForContract;
                            string defaultDueDateForTuitionInvoiceDue;
                            // Both due dates come back through out parameters, but only the
                            // contract due date is used in the result.
                            LeadContract.App.GetDefaultContractDueDatesFor(id.Value, out defaultDueDatesForContract, out defaultDueDateForTuitionInvoiceDue);

                            var list = LeadJoinPerson.App.GetFullByLeadID(id.Value);
                            // ContractName starts as Single, and the deposit and minimum deposit
                            // both default to 50. RelatedPersons holds every person joined to the
                            // lead.
                            return new
                            {
                                ContractName = "Single",
                                StudentName = "",
                                TuitionTotal = "",
                                TuitionDepositAmount = 50,
                                ExternalFinancialAidTotal="",
                                MinimumDepositAmount=50,
                                DefaultDueDate = defaultDueDatesForContract,
                                LeadTitle = string.Format("{0} {1}", leadFull.Firstname, leadFull.Lastname),
                                RelatedPersons = list,
                                CopyContractFees = false
                            };
                        })
                };
            }
        }

        /// <summary>
        /// Opens the split form for the lead's existing single contract. It carries over that
        /// contract's due-date override and responsible person and offers the lead's other related
        /// persons.
        /// </summary>
        public new StateConfiguration Split
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "SPLIT",
                    LayoutCommand = "SPLITFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            var id = p.GetValueOr<Guid?>("LeadID", null);
                            if (id == null) throw new Exception("A LeadID was not provided but is necessary!");

                            var leadFull = GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.Get(id.Value);

                            // This contract is the one being split; its ResponsiblePersonID drives
                            // both the filtering and the name lookup below.
                            var currentContractFull = LeadContract.App.GetSingleForLead(id.Value);

                            var leadEnrollmentConfigJoin = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(id.Value);
                            var leadEnrollmentConfig = GalsanexCrudApplicationLogic<LeadEnrollmentConfiguration, tw_LeadEnrollmentConfiguration, LeadEnrollmentConfiguration.Full, Guid, LeadEnrollmentConfiguration.App>.Get(leadEnrollmentConfigJoin.LeadEnrollmentConfigurationID);
                            var leadEnrollmentConfigurationDueDate = leadEnrollmentConfig.EnrollmentContractDueDate;
                            // An empty configured due date is replaced with visible placeholder
                            // text, so the form gets a non-empty default.
                            if (String.IsNullOrEmpty(leadEnrollmentConfigurationDueDate)) leadEnrollmentConfigurationDueDate = "*none setup in Lead Enrollment Configuration*";

                            //remove the responsible person from needs signed list (if there)
                            List<LeadJoinPerson.Full> list = LeadJoinPerson.App.GetFullByLeadID(leadFull.LeadID);
                            // The loop runs backwards so RemoveAt does not shift entries not yet
                            // checked. Every entry matching the responsible person is removed, not
                            // just the first.
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                var leadContractPersonId = list[i].PersonID;
                                if (leadContractPersonId == currentContractFull.ResponsiblePersonID)
                                    list.RemoveAt(i);
                            }

                            //see if contract has responsiblePersonID
                            var person = currentContractFull.ResponsiblePersonID == null ? null : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>.Get((Guid)currentContractFull.ResponsiblePersonID);
                            // Stays empty when the contract has no responsible person or the
                            // person is not found.
                            string responsiblePersonName = "";
                            if (person != null)
                            {
                                responsiblePersonName = person.Firstname + " " + person.Lastname;
                                // HasFirstResponsiblePerson is a member of this view, not a local.
                                // It is set here, copied into the result, and keeps its value on
                                // the view after the call.
                                HasFirstResponsiblePerson = true;
                            }
                            else { HasFirstResponsiblePerson = false; }

                            // PageCount and MinimumDepositAmount are fixed at 50.
                            // FirstResponsiblePersonID is passed even when null, and
                            // HasFirstResponsiblePerson tells the form whether a name was found.
                            return new
                            {
                                DueDateOverride = currentContractFull.DueDateOverride,
                                PageCount = 50,
                                ExternalFinancialAidTotal = "",
                                MinimumDepositAmount = 50,
                                DefaultDueDate = leadEnrollmentConfigurationDueDate,
                                LeadTitle = string.Format("{0} {1}", leadFull.Firstname, leadFull.Lastname),
                                RelatedPersons = list,
                                FirstResponsiblePersonID = currentContractFull.ResponsiblePersonID,
                                FirstResponsiblePersonName = responsiblePersonName,
                                HasFirstResponsiblePerson = HasFirstResponsiblePerson
                            };
                        })
                };
            }
        }
        /// <summary>
        /// Requires a selected row and returns the full contract for the given LeadContractID,
        /// throwing when none is supplied.
        /// </summary>
        public new StateConfiguration FinishedContract
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FINISHEDCONTRACT",
                    LayoutCommand = "FINISHEDCONTRACTFORM",
                    Selection = SelectionConfiguration.IsRequired(),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {                            
                            var id = p.GetValueOr<System.Guid?>("LeadContractID", null);
                            if (id == null) throw new Exception("A LeadContractID was not provided, sorry I can't continue.");
                            return LeadContract.App.GetFull(id.Value);
                        })
                };
            }
        }
        /// <summary>
        /// Launches impersonation of the selected contract's responsible person. It stores who
        /// impersonates whom in the web cache under a fresh key and returns only that key.
        /// </summary>
        public new StateConfiguration LaunchImpersonate
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "LAUNCHIMPERSONATE",
                    LayoutCommand = "LAUNCHIMPERSONATEFORM",
                    Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // The current user must be known, because their ID is stored beside
                            // the impersonated one.
                            var who = PermissionHelper.CurrentUserID;
                            if (who == null) throw new Exception("You must be logged-in to use this function!");

                            // The responsible person's most recent user ID is looked up. A null
                            // result becomes Guid.Empty, so one check covers both a missing
                            // responsible person and a missing user account.
                            var impName = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>("ResponsiblePersonID", null)) ?? Guid.Empty;
                            if (impName == Guid.Empty) throw new Exception("Sorry, the contract you selected has not been claimed by a RESPONSIBLE PERSON so you cannot impersonate them! If you want to IMPERSONATE A GUARDIAN, edit the associated lead, click on the 'Related People' tab and select a guardian to impersonate. If you want to IMPERSONATE A REQUIRED SIGNATORY, edit the contract, click on the 'Required Signatures' tab and select a signatory to impersonate.");

                            var cache = System.Web.HttpContext.Current.Cache;
                            // A new GUID per launch keeps entries apart. Only the key is returned,
                            // so whoever reads the pair back needs that key.
                            Guid uje = System.Guid.NewGuid();
                            // Stored as the target user ID, two pipe characters, then the current
                            // user ID.
                            var data = string.Format("{0}||{1}", impName, who);
                            // The entry expires one day after it is added, with no sliding
                            // expiration, so reading it does not extend its life.
                            cache.Add(uje.ToString(), data, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                            return new List<object>() { new { Key = uje } };

                        })
                };
            }
        }

        /// <summary>
        /// Passes the parameter dictionary straight back, so the done form receives exactly what it
        /// was given.
        /// </summary>
        public new StateConfiguration Done
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DONE",
                    LayoutCommand = "DONEFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {                         
                            return new List<object>() { p };
                        })
                };
            }
        }

        /// <summary>
        /// Requires a selection and auto-selects the first row. MethodInvoke calls
        /// RegenerateTuitionInvoiceLineItems on LeadContract.App by a string name, which the
        /// compiler does not check.
        /// </summary>
        public ActionConfiguration RegenerateTuitionInvoiceLineItems
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "RegenerateTuitionInvoiceLineItems",
                    Label = LabelConfiguration.TextAndIcon("Regen Invoice", "tw-icon-transfer"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.LeadContract.App), "RegenerateTuitionInvoiceLineItems")
                };
            }
        }

        /// <summary>
        /// Points a contract's form instance at another multi-part form after a confirmation round.
        /// It closes, clears the dirty flag and reports a data change on LeadContract.
        /// </summary>
        public ActionConfiguration DoChangeLeadContract
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DoChangeLeadContract",
                    OperatingOnTypes = new List<Type>() { typeof(LeadContract)},
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Change Lead Contract Form", "tw-icon-saveandnext"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            ValidationResultCollection results = ValidationResultCollection.Success;

                            var multipartFormID = p.GetValueOr<Guid?>("CurrentlySelectedLeadContractMultiPartFormID", null); //from ddl in editor
                            // Both IDs are required, and a missing one throws BigException rather
                            // than adding a validation result.
                            if(multipartFormID == null) throw new BigException("Select an MPF for the Lead Contract");

                            var leadContractID = p.GetValueOr<Guid?>("LeadContractID", null); //from row clicked on
                            if (leadContractID == null) throw new BigException("Could not find LeadContractID");

                            var de = GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, LeadContract.Full, Guid, LeadContract.App>.Get(leadContractID.Value);

                            // A contract without a form instance adds a failure result, which
                            // skips the confirm-and-update block and returns that result.
                            if(de.MultiPartFormInstanceID == null)
                            {
                                results.AddResult("MPF", "No MPF exists for the lead contract yet");
                            }

                            var de3 = de.MultiPartFormInstanceID == null ? null : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, Guid, MultiPartFormInstance.App>.Get(de.MultiPartFormInstanceID.Value);

                            // Nothing is updated unless the contract has a form instance.
                            if (results.WasSuccessful == true)
                            {
                                // On the first call Confirmed is absent, so a warning is returned
                                // and nothing changes. Only null is tested, so any value supplied
                                // for Confirmed on a later call leads to the update.
                                var confirmed = p.GetValueOr<Boolean?>("Confirmed", null);
                                //if confirmed is null it hasn't been asked yet..and we need to ask, because it should be a choice
                                if (confirmed == null)
                                {
                                    results += new ValidationResult()
                                    {
                                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                                        Message = "******** WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! ******** Changing the form resets the contract. If a guardian has started filling out this contract, they must restart it from scratch. Are you sure you want to proceed?"
                                    };
                                }
                                else  //if we've asked and the user has said yes..continue
                                {
                                    // The update dictionary carries only MultiPartFormID, with the
                                    // new form chosen in the editor.
                                    var changeMultipartFormFields = new ParameterDictionary();
                                    changeMultipartFormFields["MultiPartFormID"] = multipartFormID;
                                    // The update's own validation results are merged into the
                                    // collection returned to the caller.
                                    results += GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, System.Guid, MultiPartFormInstance.App>.Update(
                                                    de3.MultiPartFormInstanceID,
                                                    changeMultipartFormFields
                                                    );
                                }
                            }
                            return results;
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Re-attaches a contract to another lead, listing both LeadContract and Lead as affected
        /// types.
        /// </summary>
        public ActionConfiguration DoMoveContract
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DoMoveContract",
                    OperatingOnTypes = new List<Type>() { typeof(LeadContract), typeof(Lead) },
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Move Contract", "tw-icon-saveandnext"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            ValidationResultCollection results = ValidationResultCollection.Success;

                            var newLeadID = p.GetValueOr<Guid?>("NewLeadID", null); //from ddl on move dialog
                            // Both missing values are collected before returning, so the caller
                            // sees every problem at once.
                            if (newLeadID == null)
                                results.AddResult("New Lead", "Select a new lead to attach application to");

                            var leadContractID = p.GetValueOr<Guid?>("LeadContractID", null); //from row clicked on
                            if (leadContractID == null)
                                results.AddResult("LeadContractID", "Could not find LeadContractID");

                            // Returning here keeps the .Value reads below from running on a null
                            // ID.
                            if (results.WasSuccessful == false) return results;

                            //update the application to the new person
                            var update = new ParameterDictionary();
                            // Only LeadID is set on the contract, and the update's validation
                            // results are added to those returned.
                            update["LeadID"] = newLeadID.Value;
                            results += LeadContract.App.Update(leadContractID.Value, update);
                            return results;
                        }
                        )
                };
            }
        }


        #endregion
    }
}

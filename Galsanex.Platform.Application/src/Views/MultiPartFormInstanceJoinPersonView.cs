using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments give the entity, its Full and App forms, the data type
    /// tw_MultiPartFormInstanceJoinPerson and a Guid key. Grid, New, NewForm, GridForm, Delete,
    /// RunAdjustment and FirstFocusableField are not declared in this class, so they come from the
    /// base class.
    /// </summary>
    public class MultiPartFormInstanceJoinPersonView : CrudViewBaseSimple<MultiPartFormInstanceJoinPerson, MultiPartFormInstanceJoinPerson.Full, MultiPartFormInstanceJoinPerson.App, tw_MultiPartFormInstanceJoinPerson, Guid>
    {
        /// <summary>
        /// Display name of the signatory. DeleteForContract reads it to name the person in its
        /// messages and falls back to 'This person' when it is blank. The edit form label
        /// interpolates it, and AdjustGridColumns shows it in place of PersonTitle.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Person")]
        public string SearchName { get; set; }

        /// <summary>
        /// Set only by the LaunchImpersonate method, which returns the cache key of the
        /// impersonation session. LaunchImpersonateForm lists it as its single data field and puts
        /// it into the portal link's SESSION query value.
        /// </summary>
        [DataField]
        public Guid? SessionID { get; set; }

        /// <summary>
        /// Flag for the edit form. When it is true, PersonID switches to view state, so a signatory
        /// who has signed or been verified cannot be swapped for another person from that form.
        /// </summary>
        [DataField]
        public bool IsSignedOrVerified { get; set; }

        /// <summary>
        /// Flag for the edit form. When it is true, the offline-signature notice is shown. The
        /// IsOffline and OfflineIsVerified checkboxes are enabled only while it is false.
        /// </summary>
        [DataField]
        public bool IsSigned { get; set; }
        
        /// <summary>
        /// Result of the NewForLeadContract state method. When it is true, the new-signatory form
        /// shows the warning that the contract is already completed and signed. AdjustNewForm adds
        /// it to the new form's data fields so that the layout receives the value.
        /// </summary>
        [DataField]
        public bool IsOfficialAndIsComplete { get; set; }

        /// <summary>
        /// Choice made on the bulk form and read by DoBulkAddRequiredSignaturesForContracts. The
        /// values 'AllRelatives' and 'GuardiansOnly' trigger a confirmation step, and the choice is
        /// passed unchanged to the App bulk method.
        /// </summary>
        [DataField, IsRequired]
        public string BulkAddRequiredSignatoriesChoice { get; set; }

        /// <summary>
        /// When this is false, DoBulkAddRequiredSignaturesForContracts never reads
        /// CompletedContracts and passes null for it instead.
        /// </summary>
        [DataField]
        public bool AddSignaturesToCompleted { get; set; }

        /// <summary>
        /// The two contract lists are the ones the bulk action applies signatures to. Both are
        /// filled by the bulk loader that the two bulk states call, and the form lists them as data
        /// fields.
        /// </summary>
        [DataField]
        public List<LeadContract.Full> CompletedContracts { get; set; }

        [DataField]
        public List<LeadContract.Full> IncompleteContracts { get; set; }

        /// <summary>
        /// Leads without contracts. Only the bulk form's template uses this list, to name leads
        /// that will be skipped; the bulk action itself does not read it.
        /// </summary>
        [DataField]
        public List<Lead.Full> HasNoContracts { get; set; }

        /// <summary>
        /// Leads with split contracts. Like HasNoContracts, the list is shown only as skipped names
        /// in the bulk form's template.
        /// </summary>
        [DataField]
        public List<Lead.Full> HasSplitContracts { get; set; }

        /// <summary>
        /// Date text shown in its own grid column. AdjustGridDataFields requests it for grid rows,
        /// and AdjustGridColumns inserts its column after Signature.
        /// </summary>
        [DataField, NiceName("eSignature Date"), Sortable]
        public string eSignatureDate { get; set; }

        /// <summary>
        /// Verification date text, handled like eSignatureDate: requested as a grid data field and
        /// shown in a column inserted after Signature.
        /// </summary>
        [DataField, NiceName("Verification Date"), Sortable]
        public string VerificationDate { get; set; }

        /// <summary>
        /// New state for adding a signatory from a lead contract; it opens NewForLeadContractForm.
        /// Its method computes only the IsOfficialAndIsComplete flag, so the form can warn before
        /// someone is added to a finished contract.
        /// </summary>
        public virtual StateConfiguration NewForLeadContract
        {
            get
            {
                var c = RunAdjustment(New);
                c.Command = "NEWFORLEADCONTRACT";
                c.LayoutCommand = "NEWFORLEADCONTRACTFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                c.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The request is expected to carry LeadContractID; its value is used directly
                    // to load the contract.
                    var lead_contract_id = p.GetValueOr<Guid?>("LeadContractID");
                    var lead_contract_full = LeadContract.App.Get(lead_contract_id.Value);
                    var LeadContractHasSigned = false;
                    var LeadContractHasRS = false;
                    // Both flags start as false, so a contract that cannot be loaded yields
                    // IsOfficialAndIsComplete = false.
                    if (lead_contract_full != null)
                    {
                        if (lead_contract_full.MultiPartFormInstanceID != null)
                        {
                            // An official copy counts only when the loaded instance also has a
                            // non-empty Signature and a non-empty CompletedOn.
                            var OfficialCopyExists = Document.App.CheckIfOfficialCopyExistsByMPFInstanceID(lead_contract_full.MultiPartFormInstanceID);

                            var mpf = MultiPartFormInstance.App.Get(lead_contract_full.MultiPartFormInstanceID.Value);

                            if (mpf != null && (!string.IsNullOrEmpty(mpf.Signature) && !string.IsNullOrEmpty(mpf.CompletedOn)))
                            {

                                if (OfficialCopyExists)
                                    LeadContractHasSigned = true;
                            }
                        }

                        // This runs even when the contract has no form instance. It asks whether
                        // the contract has required signatures and whether all of them are
                        // completed.
                        var MissionAccomplishedHasRS = LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(lead_contract_full.LeadContractID);
                        LeadContractHasRS = MissionAccomplishedHasRS;
                    }

                    // Both checks must hold. Example: an official copy exists and the instance is
                    // signed and completed, but one required signatory is still pending; that
                    // gives true && false = false, so the warning stays hidden.
                    var result = (LeadContractHasSigned && LeadContractHasRS);
                    return new
                    {
                        IsOfficialAndIsComplete = result
                    };
                });
                return c;
            }
        }

        /// <summary>
        /// Grid state that lists the signatories of one form instance. Rows come from the App
        /// method GetByMultiPartFormInstanceID and are matched through the MultiPartFormInstanceID
        /// property. The state is marked as data-changing and as operating on
        /// MultiPartFormInstanceJoinPerson.
        /// </summary>
        public virtual StateConfiguration ForLeadContract
        {
            get
            {
                var c = RunAdjustment(Grid);
                c.Command = "FORLEADCONTRACT";
                c.LayoutCommand = "FORLEADCONTRACTFORM";
                // The App method is named by a string, so renaming GetByMultiPartFormInstanceID on
                // the App class must also be done here.
                c.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceJoinPerson.App), "GetByMultiPartFormInstanceID");
                c.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";
                c.CausesDataChange = true;
                c.OperatingOnTypes = new List<Type>()
                    {
                        typeof(MultiPartFormInstanceJoinPerson),
                    };
                return c;
            }
        }

        /// <summary>
        /// Prepares an impersonation session for the person in the selected row, then opens
        /// LaunchImpersonateForm to show the link.
        /// </summary>
        public StateConfiguration LaunchImpersonate => new StateConfiguration
        {
            Command = "LAUNCHIMPERSONATE",
            LayoutCommand = "LAUNCHIMPERSONATEFORM",
            Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var currentUserId = PermissionHelper.CurrentUserID;
                // The caller must be logged in, because the caller's user id becomes the second
                // half of the stored session value.
                if (currentUserId == null) throw new Exception("You must be logged-in to use this function!");
                // For a person with no user account the lookup yields null. GetValueOrDefault
                // turns that into Guid.Empty, which the next line rejects with a message.
                var theirUserID = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>("PersonID")).GetValueOrDefault();
                if (theirUserID == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");

                // The session exists only in the System.Web cache of the running application. It
                // is keyed by a new GUID and expires one day after it is created; there is no
                // sliding expiration, so reading the entry does not extend it.
                var cache = System.Web.HttpContext.Current.Cache;
                var id = Guid.NewGuid();
                // The stored value is the target user id, two pipe characters, then the caller's
                // user id. For target A and caller B the value is 'A||B'.
                var code = string.Format("{0}||{1}", theirUserID, currentUserId);
                cache.Add(id.ToString(), code, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                
                // Returns one row whose SessionID is the cache key, and that key is the only thing
                // the form's link carries.
                return new List<object>() { new { SessionID = id } };
            })
        };

        /// <summary>
        /// Loads the bulk form from the leads selected in the calling view. At least one lead is
        /// required. Only their LeadIDs are passed to
        /// GetFullForBulkAddRequiredSignaturesForLeadContracts, whose result fills the form's data
        /// fields.
        /// </summary>
        public StateConfiguration BulkAddRequiredSignaturesForLeads => new StateConfiguration
        {
            Command = "BULKADDREQUIREDSIGNATURESFORLEADS",
            LayoutCommand = "BULKADDREQUIREDSIGNATURESFORLEADSFORM",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var selected_leads = p.GetValueOr<List<Lead>>("BulkAddRequiredSignaturesForLeads");
                if (selected_leads == null || selected_leads.Count == 0) throw new Exception("Please select at least one lead.");
                var selected_leadids = selected_leads.Select(x => x.LeadID).ToList();
                return MultiPartFormInstanceJoinPerson.App.GetFullForBulkAddRequiredSignaturesForLeadContracts(selected_leadids);
            })
        };

        /// <summary>
        /// Same flow as BulkAddRequiredSignaturesForLeads, but the selection is read under this
        /// state's own parameter name. Both states use the same LayoutCommand, so they open the
        /// same bulk form.
        /// </summary>
        public StateConfiguration ReenrollBulkAddRequiredSignaturesForLeads => new StateConfiguration
        {
            Command = "REENROLLBULKADDREQUIREDSIGNATURESFORLEADS",
            LayoutCommand = "BULKADDREQUIREDSIGNATURESFORLEADSFORM",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var selected_leads = p.GetValueOr<List<Lead>>("ReenrollBulkAddRequiredSignaturesForLeads");
                if (selected_leads == null || selected_leads.Count == 0) throw new Exception("Please select at least one lead.");
                var selected_leadids = selected_leads.Select(x => x.LeadID).ToList();
                return MultiPartFormInstanceJoinPerson.App.GetFullForBulkAddRequiredSignaturesForLeadContracts(selected_leadids);
            })
        };

        /// <summary>
        /// Runs the App method AddRelativeTypeToTitleForContract on the selected row and refreshes
        /// the view afterwards. The first row is selected automatically when none is chosen.
        /// </summary>
        public ActionConfiguration AddRelativeTypeToTitleForContract => new ActionConfiguration
        {
            Command = "AddRelativeTypeToTitleForContract",
            Refresh = true,
            Label = LabelConfiguration.TextAndIcon("Add Relative Types To Titles", "tw-icon-id-card"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceJoinPerson.App), "AddRelativeTypeToTitleForContract"),
        };

        /// <summary>
        /// Saves a signatory from the lead contract form. In order, it: normalizes the offline
        /// flags, makes sure the contract has a form instance, asks for confirmation, blocks a
        /// person who is already on the lead's other contract, reconciles and edits the join row,
        /// adjusts the instance's Signature and CompletedOn, and finally re-runs the
        /// final-signature check. All results are added into one ValidationResultCollection.
        /// </summary>
        public ActionConfiguration SaveForContract => new ActionConfiguration
        {
            Command = "SAVEFORCONTRACT",
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>()
            {
                typeof(MultiPartFormInstanceJoinPerson),
                typeof(LeadContract)
            },
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;

                var lead_contract_id = p.GetValueOr<Guid?>("LeadContractID");
                var person_id = p.GetValueOr<Guid?>("PersonID");
                var title = p.GetValueOr<string>("Title");
                // An absent or null flag becomes false.
                var isoffline = p.GetValueOr<bool?>("IsOffline", false) ?? false;
                var offlineisverified = p.GetValueOr<bool?>("OfflineIsVerified", false) ?? false;
                // Verified implies offline. A request with IsOffline false and OfflineIsVerified
                // true is saved as offline, so a verified offline signature is never stored as an
                // online one.
                if (!isoffline && offlineisverified) isoffline = true;
                // The contract id is checked before any data access, while the flags above only
                // read the request.
                if (lead_contract_id == null || lead_contract_id == Guid.Empty) throw new Exception("Missing LeadContractID");
                var multipartform_instance_id = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                // When the request has no form instance, the contract's form is reconciled first
                // with a null second argument, so the contract reloaded next may already carry an
                // instance id.
                if (multipartform_instance_id == null || multipartform_instance_id == Guid.Empty)
                {
                    result += LeadContract.App.ReconcileMultiPartForm(lead_contract_id.Value, null);
                }

                var lead_contract = LeadContract.App.Get(lead_contract_id.Value);
                if (lead_contract != null)
                {
                    // Only an absent Confirmed value returns the warning, and in that case nothing
                    // is written. Any non-null value, true or false, goes on to the save.
                    var IsConfirmed = p.GetValueOr<bool?>("Confirmed");
                    if (IsConfirmed == null)
                    {
                        result += new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RedirectMessage,
                            Message =
                                "You are about to add a new signatory or make changes to an existing one. This signatory will be able to view all RESPONSES and FINANCIAL DATA supplied by any other signatory on the contract. Are you certain you want to proceed? Click OK to confirm or Cancel to make changes."
                        };
                    }
                    else
                    {
                        // Despite its name, personid holds the contract's LeadID here; the
                        // signatory is person_id.
                        var personid = lead_contract.LeadID;
                        var lead_contracts_forperson = LeadContract.App.GetByLeadID(personid, null);
                        // Picks the lead's oldest other contract, ordered by Created. Only that
                        // one contract is checked for a duplicate signatory.
                        var my_other_contract = lead_contracts_forperson.Where(x => x.LeadContractID != lead_contract_id.Value).OrderBy(x => x.Created).FirstOrDefault();
                        if (my_other_contract != null)
                        {
                            // Looks for a join row for the chosen signatory on the other
                            // contract's instance. When that contract has no instance, it counts
                            // as no conflict.
                            var MPFIJP_Of_OtherOwner = my_other_contract.MultiPartFormInstanceID != null
                                ? MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(
                                    my_other_contract.MultiPartFormInstanceID.Value, 
                                    person_id.Value)
                                : null;
                            var lead = Lead.App.Get(personid);
                            var ownr = my_other_contract.ResponsiblePersonID != null ? Person.App.Get(my_other_contract.ResponsiblePersonID.Value) : null;
                            // Adds the responsible person's name to the error text when the other
                            // contract has one; otherwise the text adds nothing.
                            var ownrstring = ownr != null ? $", which has been assigned to {ownr.Firstname} {ownr.Lastname}" : "";
                            if (MPFIJP_Of_OtherOwner != null)
                                throw new Exception($"ERROR: The person you selected cannot be added as a signatory to the current contract because they have already been added as a signatory to {lead.Firstname} {lead.Lastname}'s other contract{ownrstring}.");
                        }

                        // The instance id comes from the reloaded contract, not from the request,
                        // so an instance created by the reconcile step above is used.
                        var incoming_mpfinstanceid = lead_contract.MultiPartFormInstanceID;
                        // Placeholder instance. The block below replaces it, and that block runs
                        // only when both the instance id and the person id are known.
                        var incoming_mpfinstance = new MultiPartFormInstance();
                        if (incoming_mpfinstanceid != null && person_id != null)
                        {
                            incoming_mpfinstance = MultiPartFormInstance.App.Get(incoming_mpfinstanceid.Value);
                            var syncdset = MultiPartForm.App.Get(incoming_mpfinstance.MultiPartFormID);
                            // Offline signatories are rejected on forms that require a signature
                            // and allow only 'eSignature'. This also catches requests where only
                            // OfflineIsVerified was set, because that case forced isoffline to
                            // true above.
                            if (syncdset != null && syncdset.RequireSignature && syncdset.SignaturesAllowed == "eSignature" && isoffline)
                            {
                                throw new Exception($"This form requires eSignatures. Offline signatures are not available. If you wish to enable offline signatures for this form, you must edit the settings for the Lead Contract Form.");
                            }

                            // Reconciliation runs before the join row is looked up again, so the
                            // lookup on the next line sees the row as it is after reconciliation.
                            result += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(incoming_mpfinstanceid.Value, person_id.Value);

                            // update the people
                            var syncd = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(incoming_mpfinstanceid.Value, person_id.Value);
                            // If no join row is found, the title and offline settings are not
                            // written, but the completion checks below still run.
                            if (syncd != null)
                            {
                                syncd.Title = title;
                                syncd.IsOffline = isoffline;
                                syncd.OfflineIsVerified = offlineisverified;
                                var signatory_person = Person.App.Get(person_id.Value);
                                // A verified offline signature fills the join row's Signature with
                                // '<first> <last> Signed Offline' and stamps SignatureDate with
                                // ClientSettingsHelper.ClientNow(). An unverified offline
                                // signatory keeps whatever Signature it had.
                                if (offlineisverified)
                                {
                                    syncd.Signature = $"{signatory_person.Firstname + " " + signatory_person.Lastname} Signed Offline";
                                    syncd.SignatureDate = ClientSettingsHelper.ClientNow().ToProperString();
                                }

                                // The instance gets a Signature only when the offline signatory is
                                // the contract's responsible person. Verified gives '<first>
                                // <last> Signed Offline (Verified)'; unverified gives '<first>
                                // <last> will Sign Offline'.
                                if (isoffline && person_id == lead_contract.ResponsiblePersonID)
                                {
                                    if (offlineisverified)
                                        incoming_mpfinstance.Signature = $"{signatory_person.Firstname + " " + signatory_person.Lastname} Signed Offline (Verified)";
                                    else 
                                        incoming_mpfinstance.Signature = $"{signatory_person.Firstname + " " + signatory_person.Lastname} will Sign Offline";
                                    result += MultiPartFormInstance.App.Update(incoming_mpfinstance);
                                }

                                result += MultiPartFormInstanceJoinPerson.App.Update(syncd);
                            }

                            // Reads the setting that requires verification of offline signatures.
                            // With it ON, only a verified offline signature meets the requirement;
                            // with it OFF, every save meets it.
                            var AllOfficialCopiesMustBeVerified = RequireVerificationForOfflineSignaturesForLeadContracts.GetValue();
                            var completegivenrequirements = ((AllOfficialCopiesMustBeVerified && offlineisverified) || !AllOfficialCopiesMustBeVerified);
                            var completable = !string.IsNullOrEmpty(incoming_mpfinstance.CompletedOn);

                            // invalidate the complete if only offline signatures exist in the group (admin zero) and Require all signatures to be verified is ON
                            if ((completable && isoffline) && !completegivenrequirements ||
                                (completable && !isoffline))
                            {
                                // Completion is cleared with an empty string, which matches the
                                // string.IsNullOrEmpty tests this file uses to read CompletedOn.
                                incoming_mpfinstance.CompletedOn = "";
                                MultiPartFormInstance.App.Update(incoming_mpfinstance);
                            }


                            // The final-signature check runs only when the contract has a
                            // responsible person. Its out flag is ignored here.
                            if (lead_contract.ResponsiblePersonID != null)
                            {
                                //trigger the signature event handler that checks all signatories and if all are qualified and complete event fires
                                var donothing = false;
                                result += MultiPartFormInstance.App.CheckIfFinalSignatureAndComplete(incoming_mpfinstanceid.Value,
                                    out donothing);
                            }
                        }
                    }
                }

                return result;
            })
        };

        /// <summary>
        /// Builds the same save from a fresh SaveForContract, since that property constructs a new
        /// object on each access, so changes here do not touch the original. This variant then
        /// closes the window and clears the dirty state.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseForContract
        {
            get
            {
                var c = RunAdjustment(SaveForContract);
                c.Command = "SAVENEWANDCLOSEFORCONTRACT";
                c.Close = true;
                c.ResetDirty = true;
                c.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                return c;
            }
        }

        /// <summary>
        /// Same save, followed by a refresh that drops the selection data and no command change on
        /// success, so the form is ready for another signatory.
        /// </summary>
        public ActionConfiguration SaveNewAndNewForContract
        {
            get
            {
                var c = RunAdjustment(SaveForContract);
                c.Command = "SAVENEWANDNEWFORCONTRACT";
                c.Refresh = true;
                c.IncludeSelectionDataOnRefresh = false;
                c.ResetDirty = true;
                c.OnSuccessChangeToCommand = null;
                c.Label = LabelConfiguration.TextAndIcon("Save and Add Another", "tw-icon-saveandnew");
                return c;
            }
        }

        /// <summary>
        /// Removes a signatory from a lead contract. Only one row may be selected: select-all and
        /// two-row selections are refused. Based on card payments, on whether the signatory signed
        /// or was verified, and on whether they are the responsible person, the action either
        /// blocks, asks for confirmation, resets the contract before deleting, or deletes directly.
        /// </summary>
        public ActionConfiguration DeleteForContract => new ActionConfiguration
        {
            Command = "DELETEFORCONTRACT",
            Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"),
            SecurityBehavior = SecurityBehaviorConfiguration.Disable(),
            CanAcceptSelectAll = false,
            CanAcceptTwoRows = false,
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            OperatingOnTypes = new List<Type>()
            {
                typeof(MultiPartFormInstanceJoinPerson),
                typeof(LeadContract)
            },
            CausesDataChange = true,
            Mask = "Removing...",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                // Confirmed holds only when some parameter named Confirmed has the string form
                // exactly 'True'. A boolean true or the string 'True' qualifies; the string 'true'
                // does not.
                var Confirmed = p.Where(x => x.Key == "Confirmed" && x.Value.ToString() == "True").Count() > 0;
                // Missing ids fall back to Guid.Empty rather than null, so the lookups that follow
                // receive an empty key.
                var id_record = p.GetValueOr<Guid?>("MultiPartFormInstanceJoinPersonID", Guid.Empty);

                var lead_contract_id = p.GetValueOr<Guid?>("LeadContractID") ?? Guid.Empty;
                var mpf_id = p.GetValueOr<Guid?>("MultiPartFormInstanceID") ?? Guid.Empty;

                var mpf = MultiPartFormInstance.App.Get(mpf_id);
                var personid = p.GetValueOr<Guid?>("PersonID");
                var rpid = p.GetValueOr<Guid?>("ResponsiblePersonID");
                var personsearch = p.GetValue<string>("SearchName");
                // Name used in messages: SearchName, or 'This person' when it is blank.
                var personname = !string.IsNullOrEmpty(personsearch) ? personsearch : "This person";
                var mpfjp_fullres = MultiPartFormInstanceJoinPerson.App.GetFull(id_record.Value);

                // A signatory counts as signed when the join row has a non-empty Signature or when
                // OfflineIsVerified is true; a null verification counts as false.
                var currentSignatoryInTheGroupHasSignedOrVerified =
                    mpfjp_fullres != null && (!string.IsNullOrEmpty(mpfjp_fullres.Signature) ||
                                              mpfjp_fullres.OfflineIsVerified.GetValueOrDefault());

                // When no join row is found, every branch below is skipped and only the
                // final-signature check can run.
                if (mpfjp_fullres != null)
                {
                    var leadcontractfull = LeadContract.App.Get(lead_contract_id);

                    // The invoice is taken from the contract's InvoiceID. Without one, the first
                    // invoice found by searching with the contract's form instance as owner is
                    // used.
                    var invfull = leadcontractfull.InvoiceID != null
                        ? Invoice.App.GetFull(leadcontractfull.InvoiceID.Value)
                        : null;
                    if (invfull == null && leadcontractfull.MultiPartFormInstanceID != null)
                        invfull = Invoice.App.SearchWithOwner(leadcontractfull.MultiPartFormInstanceID, null, null)
                            .PagedData.FirstOrDefault();
                    // Set when any payment applied to that invoice matches a payment flagged
                    // IsAuthnet in the full payment search.
                    var thereAreTransactions = false;
                    if (invfull != null)
                    {
                        var pmetsltrs = PaymentAppliedToInvoice.App.GetByInvoiceID(invfull.InvoiceID, null);
                        var paymentlist = Payment.App.Search(null).PagedData;
                        foreach (var pai in pmetsltrs)
                        {
                            if (paymentlist.Count(x => x.PaymentID == pai.PaymentID && x.IsAuthnet) > 0)
                                thereAreTransactions = true;
                        }
                    }
                    // A signed signatory on a contract with card payments cannot be removed. This
                    // branch is checked first, and no confirmation overrides it.
                    if (thereAreTransactions && currentSignatoryInTheGroupHasSignedOrVerified)
                    {
                        var leadfull = Lead.App.GetFull(leadcontractfull.LeadID);
                        result += ValidationResult.Exception($"{personname}'s signature cannot be removed because they have signed and payments on the contract have already been made via Authorize.Net.");
                    }
                    else if (personid == rpid) // if the signatory is also the owner of the contract
                    {
                        // Responsible person who has signed. The first call returns a warning. A
                        // confirmed call resets the contract, deletes the join row and clears
                        // ResponsiblePersonID, and each step runs only if the result is still
                        // successful after the previous ones.
                        if (currentSignatoryInTheGroupHasSignedOrVerified) // if the responsible person has signed 
                        {
                            if (!Confirmed)
                            {
                                result.AddResult(new ValidationResult()
                                {
                                    Message =
                                        $"Critical Warning: {personname} has already signed the official contract and is the Responsible Person for the contract. Removing this signature will reset the contract making all copies unofficial, remove the Responsible Person, and clear all Signatures and Dates so everyone has to re-sign. This action cannot be undone. Are you sure you want to proceed?",
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RedirectMessage,
                                    ReturnAnyConfirmationResult = false
                                });
                            }
                            else if (Confirmed)
                            {
                                // The reset runs before the delete, so a failed reset leaves the
                                // signatory in place.
                                result += LeadContract.App.ResetCompletedOrCanceled(lead_contract_id, Confirmed);
                                if (result.WasSuccessful)
                                    result += MultiPartFormInstanceJoinPerson.App.Delete(mpfjp_fullres, Confirmed);
                                if (result.WasSuccessful)
                                {
                                    // The contract object loaded at the start of this branch is
                                    // updated with ResponsiblePersonID cleared, so the contract no
                                    // longer has an owner until someone claims it.
                                    leadcontractfull.ResponsiblePersonID = null;
                                    result += LeadContract.App.Update(leadcontractfull);
                                }
                            }
                        }
                        else if (mpf != null && string.IsNullOrEmpty(mpf.CompletedOn))
                        {
                            // Responsible person who has not signed, on an instance that is not
                            // complete. The same sequence applies: warn, then reset, delete and
                            // clear the owner, with a message that someone must claim the contract
                            // again.
                            if (!Confirmed)
                            {
                                result.AddResult(new ValidationResult()
                                {
                                    Message =
                                        $"Critical Warning: {personname} is the Responsible Person for the contract. This action will also remove this person as the Responsible Person for the contract (someone will have to claim it again). Are you sure you want to proceed?",
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RedirectMessage,
                                    ReturnAnyConfirmationResult = false
                                });
                            }
                            else if (Confirmed)
                            {
                                result += LeadContract.App.ResetCompletedOrCanceled(lead_contract_id, Confirmed);
                                if (result.WasSuccessful)
                                    result += MultiPartFormInstanceJoinPerson.App.Delete(mpfjp_fullres, Confirmed);
                                if (result.WasSuccessful)
                                {
                                    leadcontractfull.ResponsiblePersonID = null;
                                    result += LeadContract.App.Update(leadcontractfull);
                                }
                            }
                        }
                        else
                        {
                            // Responsible person who has not signed, where the instance is
                            // complete or could not be loaded. The row is deleted at once, with
                            // confirmation passed as true.
                            result += MultiPartFormInstanceJoinPerson.App.Delete(mpfjp_fullres, true);
                            return result; // return here so we dont execute the paradox outside of this if and produce a warning
                        }
                    }
                    else if (currentSignatoryInTheGroupHasSignedOrVerified)
                    {
                        // Signed signatory who is not the responsible person. After confirmation
                        // the contract is reset and the join row deleted; ResponsiblePersonID is
                        // kept.
                        if (!Confirmed)
                        {
                            result.AddResult(new ValidationResult()
                            {
                                Message =
                                    $"Critical Warning: {personname} has already signed the official contract. Removing this signature will reset the contract making all copies unofficial and clear all Signatures and Dates so everyone must re-sign. This action cannot be undone. Are you sure you want to proceed?",
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RedirectMessage,
                                ReturnAnyConfirmationResult = false
                            });
                        }
                        else if (Confirmed)
                        {
                            result += LeadContract.App.ResetCompletedOrCanceled(lead_contract_id, Confirmed);
                            if (result.WasSuccessful)
                                result += MultiPartFormInstanceJoinPerson.App.Delete(mpfjp_fullres, Confirmed);
                        }
                    }
                    else
                    {
                        // Signatory who has not signed and is not the responsible person: the row
                        // is deleted directly, with confirmation passed as true.
                        result += MultiPartFormInstanceJoinPerson.App.Delete(mpfjp_fullres, true);
                    }
                }

                // Skipped when PersonID equals ResponsiblePersonID, which includes the case where
                // both are absent. Otherwise it runs even if no join row was found or only a
                // confirmation warning was returned.
                if (personid != rpid)
                {
                
                    //trigger the signature event handler that checks all signatories and if all are qualified and complete and completing user is the last event fires
                    var donothing = false;
                    result += MultiPartFormInstance.App.CheckIfFinalSignatureAndComplete(mpf_id, out donothing);
                }

                return result;
            }),
            Confirmation = DeleteConfirmation,
            SecureWith = GetSecureWith("DELETE")
        };

        /// <summary>
        /// Applies the chosen signature requirement to the contracts listed on the bulk form, then
        /// closes the form and clears its dirty state.
        /// </summary>
        public ActionConfiguration DoBulkAddRequiredSignaturesForContracts => new ActionConfiguration
        {
            Command = "DOBULKADDREQUIREDSIGNATURESFORCONTRACTS",
            Label = LabelConfiguration.TextAndIcon("Add Signatories to Contracts", "tw-icon-saveandclose"),
            ResetDirty = true,
            Close = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var chosenOption = p.GetValueOr<string>("BulkAddRequiredSignatoriesChoice");
                // A missing choice is an error, not an empty result. The message asks for 'None'
                // when nothing should be added.
                if (string.IsNullOrEmpty(chosenOption)) throw new Exception("Please select whose signatures are required on these contracts. If you plan to add this later, select 'None'.");
                var addCompleted = p.GetValueOr<bool>("AddSignaturesToCompleted", false);
                var selected_incomplete_contracts = p.GetValueOr<List<LeadContract.Full>>("IncompleteContracts");
                // CompletedContracts is read only when AddSignaturesToCompleted is true; otherwise
                // null is passed on.
                var selected_completed_contracts = addCompleted ? p.GetValueOr<List<LeadContract.Full>>("CompletedContracts") : null;
                // When both lists are null or empty, the action returns plain success without
                // asking for confirmation.
                if ((selected_incomplete_contracts == null || selected_incomplete_contracts.Count == 0) &&
                    (selected_completed_contracts == null || selected_completed_contracts.Count == 0)) return result; // ignore empty sets

                // get requires confirmations
                if (chosenOption == "AllRelatives" || chosenOption == "GuardiansOnly")
                {
                    // Only 'AllRelatives' and 'GuardiansOnly' ask for confirmation, and any
                    // non-null Confirmed value lets the call through. Other choices go straight to
                    // the App method.
                    var IsConfirmed = p.GetValueOr<bool?>("Confirmed");
                    if (IsConfirmed == null)
                    {
                        // Picks the noun for the message. 'AllRelatives' gives 'Relative', so the
                        // text reads 'All Relatives Must Sign'; 'GuardiansOnly' gives 'Guardian'.
                        var relgrd = chosenOption == "AllRelatives" ? "Relative" : "Guardian";
                        result += new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RedirectMessage,
                            Message =
                                $"You have selected 'All {relgrd}s Must Sign'. Each {relgrd} will be able to view all responses and financial data on the contract. Split contracts must be split manually (a) after running this tool and (b) BEFORE a {relgrd} fills out the contract. We highly recommend disabling the 'Release to Parents' option for contracts before running this tool. Are you certain you want to proceed? Click OK to confirm or Cancel to make changes."

                        };
                        // Returning here makes sure nothing is added before the user confirms.
                        return result;
                    }
                }

                // Both lists go to the App bulk method. Either one may be null or empty, as long
                // as the other is not.
                result += MultiPartFormInstanceJoinPerson.App.BulkAddRequiredSignaturesToLeadContracts(selected_incomplete_contracts, selected_completed_contracts, chosenOption);

                return result;
            })
        };

        /// <summary>
        /// Layout for NewForLeadContract. It removes the instance picker and the default signatory
        /// fields, then re-adds PersonID, Title and the offline checkboxes inside one fieldset
        /// headed by the completed-contract warning. The instance is not chosen here;
        /// SaveForContract takes it from the contract.
        /// </summary>
        public LayoutConfiguration NewForLeadContractForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORLEADCONTRACTFORM";
                // Each default field is removed so that it does not appear twice once the fieldset
                // below adds it back.
                layout.Items.RemoveBy("MultiPartFormInstanceID");
                layout.Label.Text = "Add Signatory";
                layout.Items.RemoveBy(x => x.PropertyName == "PersonID");
                layout.Items.RemoveBy(x => x.PropertyName == "Title");
                layout.Items.RemoveBy(x => x.PropertyName == "IsOffline");
                layout.Items.RemoveBy(x => x.PropertyName == "OfflineIsVerified");
                // The warning template inside this fieldset is shown only when
                // IsOfficialAndIsComplete is true, and that value comes from NewForLeadContract.
                layout.Items.InsertAt(0, new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("WARNING! This Lead Contract has already been completed and all signatories have already signed. Before adding any new signatories, please review all state and federal laws concerning this matter. Be aware that the signatures of all previous signatories may no longer reflect the most current version of the contract since they will have signed before this new signatory was added to the contract.")
                            .WithCssClass("tw-warning-message-wrapper")
                            .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsOfficialAndIsComplete", Value = true, Type = DataAwareChangeTypeEnum.Shown }),

                        FieldConfiguration.Auto("PersonID"),

                        FieldConfiguration.Auto("Title"),

                        ContainerConfiguration.Horizontal(
                            SizeConfiguration.Anchor100,
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.CheckBox("IsOffline")
                                    .WithLabel(LabelConfiguration.TextOnly("Offline Signature (See Help For More Info)"))
                                    .WithQuickTip("This option does NOT disable the signatory's ability to e-sign. It merely lets administrators know that the signatory has chosen to sign offline rather than e-sign. If you are using paper contracts, you can also set this option yourself. This will let the system know that an offline signature is forthcoming for this signatory."),
                                FieldConfiguration.CheckBox("OfflineIsVerified")
                            })
                    }
                });
                // The default save buttons are replaced by the contract saves, so saving from this
                // form runs SaveForContract's checks. InsertAt 0 and 1 place Save and Back first,
                // then Save and Add Another.
                layout.TopToolbar.RemoveBy("SaveNewAndContinue");
                layout.TopToolbar.RemoveBy("SaveNewAndClose");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndCloseForContract"));
                layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("SaveNewAndNewForContract"));
                // Focus is computed after the fields are reordered, so it lands on the first
                // focusable field of the new layout.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Grid layout for ForLeadContract. It hides the instance column, points the toolbar's New
        /// and Delete at NewForLeadContract and DeleteForContract, adds the Edit Person link before
        /// Edit, relabels Edit, and listens for data changes.
        /// </summary>
        public LayoutConfiguration ForLeadContractForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORLEADCONTRACTFORM";
                layout.ListenForDataChanges = true;
                layout.Items.ChangeBy(f => f is GridConfiguration, f =>
                {
                    var grid = f as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "Edit";
                        x.Title = "Remove";
                        return x;
                    });
                    // A double-click on a row opens the Edit command.
                    grid.DoubleClickPropertyName = "Edit";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForMultiPartFormInstanceForm", Title = "Edit Person" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Person";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForLeadContract");
                // AdjustGridSort is called only when no initial sort came through from GridForm.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForMultiPartFormInstanceForm"));
                layout.TopToolbar.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Label = LabelConfiguration.TextAndIcon("Edit Title & Verify", "tw-icon-edit");
                    return x;
                });
                // Remove on this grid goes through DeleteForContract, with its payment and
                // responsible-person checks, instead of the plain Delete.
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForContract");
                layout.Label = LabelConfiguration.TextOnly("Using this Multi Part Form Instance");
                // The Tree button is removed only when a bottom toolbar exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Shows the impersonation link built from SessionID; the link opens in a new browser tab,
        /// and Close is the only toolbar action.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm => new FormConfiguration
        {
            LayoutCommand = "LAUNCHIMPERSONATEFORM",
            Label = LabelConfiguration.TextOnly("Impersonation Session Ready"),
            DataFields = new List<string>() { "SessionID" },
            TopToolbar = new List<ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
            }
        };

        /// <summary>
        /// Form shared by both bulk states. Its data fields are those filled by the App bulk
        /// loader, and its toolbar runs DoBulkAddRequiredSignaturesForContracts. The radio items
        /// come from LeadContractRelativeAndGuardianSignaturePicklist, and the template lists
        /// skipped leads with each name followed by a comma.
        /// </summary>
        public LayoutConfiguration BulkAddRequiredSignaturesForLeadsForm => new FormConfiguration
        {
            LayoutCommand = "BULKADDREQUIREDSIGNATURESFORLEADSFORM",
            DataFields = new List<string>() { "BulkAddRequiredSignatoriesChoice", "AddSignaturesToCompleted", "CompletedContracts", "IncompleteContracts", "HasNoContracts", "HasSplitContracts" },
            Label = LabelConfiguration.TextOnly("Add Required Signatures to Lead Contracts"),
            TopToolbar = new List<ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.Action("DoBulkAddRequiredSignaturesForContracts"),
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.RadioGroup("BulkAddRequiredSignatoriesChoice", "Whose signatures would you like to ADD to contracts? (This will NOT OVERRIDE existing signatories)", new RadioGroupConfiguration(){ Items = new LeadContractRelativeAndGuardianSignaturePicklist().GetItems(null) })
                .WithQuickTip("This tool will only ADD new signature requirements to contracts. It will not delete existing signatories and it will not remove their signatures if they have already signed. This tool merely adds new requirements and nothing else.<br /><br />Note: contracts that require signatures will collect one even if you select the 'None' option below.")
                .WithRequired(),

                FieldConfiguration.CheckBox("AddSignaturesToCompleted", "Add signatures to completed contracts, too?")
                .WithQuickTip("When this option is enabled, this tool will add new signatures to completed contracts. This will make those contracts incomplete now."),
            
                new FieldSetConfiguration()
                {
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(
                            @"
                                    {{#notEmpty HasNoContracts}}
                                    <p><h3>The following Leads have NO contracts so signatures will NOT be added to them</h3>
                                    {{#each HasNoContracts}}
                                        <span>{{Firstname}} {{Lastname}}, <span>
                                    {{/each}}
                                    </p>{{/notEmpty}}
                                    
                                    {{#notEmpty HasSplitContracts}}
                                    <p><h3>The following Leads have SPLIT contracts so signatures will NOT be added to them</h3>
                                    {{#each HasSplitContracts}}
                                        <span>{{Firstname}} {{Lastname}}, <span>
                                    {{/each}}</p>
                                    {{/notEmpty}}
                                ")
                    }
                }
            }
        };

        /// <summary>
        /// Grid rows must carry these fields for the renamed and inserted columns, and for
        /// DeleteForContract, which reads PersonID and SearchName from its parameters.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("SearchName").AddTo("PersonID").AddTo("Title").AddTo("Signature").AddTo("eSignatureDate").AddTo("VerificationDate").AddTo("IsOffline").AddTo("OfflineIsVerified");
        }

        /// <summary>
        /// Shows SearchName in place of PersonTitle, drops the raw Title and SignatureDate columns,
        /// then re-adds Title after SearchName and adds both date-text columns after Signature.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            Columns
            .ChangePropertyName("PersonTitle", "SearchName")
            .RemoveBy("Title")
            .RemoveBy("PersonTitle")
            .RemoveBy("SignatureDate")
            .InsertAfter(x => x.PropertyName == "SearchName", GridColumnConfiguration.Simple("Title", 100, "Title"))
            .InsertAfter(x => x.PropertyName == "Signature", GridColumnConfiguration.Simple("eSignatureDate", 100, "eSignature Date"))
            .InsertAfter(x => x.PropertyName == "Signature", GridColumnConfiguration.Simple("VerificationDate", 100, "Verification Date"));
            
            return Columns;
        }

        /// <summary>
        /// Sets the initial sort to SearchName ascending, inserts the relative-type and impersonate
        /// actions before Delete, and tags the grid with its own CSS class.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.InitialSort = new SortBy() { PropertyName = "SearchName", Direction = SortDirection.Ascending };
            layout.TopToolbar.InsertBefore(x => x.PropertyName == "Delete", ToolbarItemConfiguration.Action("AddRelativeTypeToTitleForContract"));
            layout.TopToolbar.InsertBefore(x => x.PropertyName == "Delete", ToolbarItemConfiguration.Action("LaunchImpersonate"));

            layout.CssClass = "tw-required-signatures-subview";
            return layout;
        }

        /// <summary>
        /// Adds the flags that the data-aware rules in AdjustEditFormItems react to, plus Title and
        /// SearchName for the label.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("Title").AddTo("SearchName").AddTo("IsSignedOrVerified").AddTo("IsSigned");
        }

        /// <summary>
        /// Replaces Save and SaveAndClose with SaveNewAndCloseForContract, so edits go through
        /// SaveForContract's checks. The relative-type action is placed before Close.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Edit Signatory: {{SearchName}}";
            layout.TopToolbar.RemoveBy("Save");
            layout.TopToolbar.RemoveBy("SaveAndClose");
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndCloseForContract"));
            layout.TopToolbar.InsertBefore(x => x.PropertyName == "Close", ToolbarItemConfiguration.Action("AddRelativeTypeToTitleForContract"));
            return layout;
        }

        /// <summary>
        /// Discards the incoming field list and builds a fixed one. PersonID switches to view state
        /// once IsSignedOrVerified is true. The offline checkboxes start disabled and are enabled
        /// only while IsSigned is false, and a notice explains this when IsSigned is true.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("PersonID")
                    .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsSignedOrVerified", Value = true, Type = DataAwareChangeTypeEnum.EnterViewState }),

                FieldConfiguration.Auto("Title"),

                FieldConfiguration.TemplateField("Offline signature options are disabled because the signatory has already e-signed the contract or an admin has previously verified the signature. If this was an error, you will need to delete this signatory and re-add them.")
                    .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsSigned", Value = true, Type = DataAwareChangeTypeEnum.Shown }),
                
                ContainerConfiguration.Horizontal(
                    SizeConfiguration.Anchor100,
                    new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.CheckBox("IsOffline").WithDisabled().WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "IsSigned", Value = false, Type = DataAwareChangeTypeEnum.Enabled }),
                        FieldConfiguration.CheckBox("OfflineIsVerified").WithDisabled().WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsSigned", Value = false, Type = DataAwareChangeTypeEnum.Enabled })
                    })

            };
            return Fields;
        }

        /// <summary>
        /// Adds the flag computed by NewForLeadContract so that the warning in
        /// NewForLeadContractForm can be shown.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("IsOfficialAndIsComplete");
            return layout;
        }
        /// <summary>
        /// New signatories start without signature fields. Their signature is set later by signing
        /// or by offline verification in SaveForContract.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .RemoveBy("Signature")
                .RemoveBy("SignatureDate");
        }

        /// <summary>
        /// Relabels a new-for-instance layout and removes its info template. It is public and not
        /// an override, so it changes a layout only when something calls it.
        /// </summary>
        public LayoutConfiguration ChangeNewForMultiPartFormInstanceForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Add Required Signatory");
            layout.RemoveField("NewForMultiPartFormInstanceTemplate");
            return layout;
        }

        /// <summary>
        /// Primary key: filled with a new GUID on create, required, hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Multi Part Form Instance Join Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid MultiPartFormInstanceJoinPersonID { get; set; }

        /// <summary>
        /// Required foreign key to MultiPartFormInstance, picked from a combo-box picklist. The
        /// instance's Description is shown through MultiPartFormInstanceTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.ComboBox)]
        [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Multi Part Form Instance")]
        [IsRequired]
        [NiceName("Multi Part Form Instance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid MultiPartFormInstanceID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Multi Part Form Instance")]
        public string MultiPartFormInstanceTitle { get; set; }

        /// <summary>
        /// Required foreign key to Person, picked through a finder with type-ahead off and
        /// new-person creation disabled. PersonTitle is the display value, and finder results are
        /// titled '{{Lastname}}, {{Firstname}}'.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.Finder, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PersonID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Title, Signature and SignatureDate are strings capped at 255, 1000 and 50 characters,
        /// and all three start empty.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("eSignature")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string Signature { get; set; }

        [NiceName("eSignature Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string SignatureDate { get; set; }

        /// <summary>
        /// The offline flags are nullable and start false. SaveForContract treats null as false and
        /// sets IsOffline whenever OfflineIsVerified is set.
        /// </summary>
        [NiceName("Is Offline", "When a signature is marked as 'Is Offline' then it cannot be collected as an eSignature. It is up to your organization to collect the signature outside of JalmeVo and then verify it by checking the box 'Offline Is Verified' after receving the signature. This option is disabled if the signatory has already e-signed instead.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "No")]
        [NewValue(false)]
        public virtual bool? IsOffline { get; set; }

        [NiceName("Offline Is Verified", "Check this box after receiving and verifying the signatory's offline signature. This option is disabled if the signatory has already e-signed instead.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "No")]
        [NewValue(false)]
        public virtual bool? OfflineIsVerified { get; set; }

        /// <summary>
        /// Audit fields. Both timestamps start at the current time, and all four are disabled in
        /// forms. EditFormAdditionalDataFields adds them to the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for a form instance's people, loaded by GetByMultiPartFormInstanceID. When
        /// the grid state already has an OperatingOnTypes list, Person and MultiPartFormInstance
        /// are added to it, each only if it is not already there.
        /// </summary>
        public virtual StateConfiguration ForMultiPartFormInstance
        {
            get
            {
                var c = RunAdjustment(Grid);
                c.Command = "FORMULTIPARTFORMINSTANCE";
                c.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceJoinPerson.App), "GetByMultiPartFormInstanceID");
                c.OperatingOnTypeMatchPropertyName = "MultiPartFormInstanceID";
                var types = c.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Person))) types.Add(typeof(Person));
                if (!types.Contains(typeof(MultiPartFormInstance))) types.Add(typeof(MultiPartFormInstance));
                return c;
            }
        }

        /// <summary>
        /// Grid layout for ForMultiPartFormInstance. Remove and double-click go to the
        /// instance-specific delete and the person editor, and New and Delete on the toolbar point
        /// to the instance variants.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormInstanceForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORMULTIPARTFORMINSTANCEFORM";
                layout.Items.ChangeBy(f => f is GridConfiguration, f =>
                {
                    var grid = f as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("MultiPartFormInstanceTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForMultiPartFormInstance";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForMultiPartFormInstanceForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForMultiPartFormInstanceForm", Title = "Edit Person" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Person";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForMultiPartFormInstance");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForMultiPartFormInstanceForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormInstance");
                layout.Label = LabelConfiguration.TextOnly("Using this Multi Part Form Instance");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header template that shows the parent instance's Description taken from the __view
        /// context.
        /// </summary>
        [TemplateField]
        public string NewForMultiPartFormInstanceTemplate => "<div class='tw-info-header'>Add Person to Multi Part Form Instance <b>{{#with __view}}{{Description}}{{/with}}</b></div>";

        /// <summary>
        /// New state that opens NewForMultiPartFormInstanceForm, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForMultiPartFormInstance
        {
            get
            {
                var c = RunAdjustment(New);
                c.Command = "NEWFORMULTIPARTFORMINSTANCE";
                c.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        /// <summary>
        /// Drops the instance picker, puts the info header first, and wraps PersonID in an anchored
        /// fieldset. SaveNewAndContinue becomes SaveNewAndNew, and Enter triggers it.
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormInstanceForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORMULTIPARTFORMINSTANCEFORM";
                layout.Items.RemoveBy("MultiPartFormInstanceID");
                layout.Label.Text = "Add Person to Multi Part Form Instance";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormInstanceTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "PersonID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("PersonID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The plain Delete, which includes the Removing mask from the Delete override, under its
        /// own command. It runs none of DeleteForContract's contract checks.
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartFormInstance
        {
            get
            {
                var c = RunAdjustment(Delete);
                c.Command = "DELETEFORMULTIPARTFORMINSTANCE";
                c.Label.Text = "Remove";
                return c;
            }
        }

        /// <summary>
        /// Opens PersonView's EDIT command in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForMultiPartFormInstanceForm => new ViewLinkConfiguration
        {
            ViewName = typeof(PersonView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens MultiPartFormInstanceView with NEW and ignores every parameter ('*'), so nothing
        /// from the current selection is passed on.
        /// </summary>
        public virtual ViewLinkConfiguration NewPersonForMultiPartFormInstance => new ViewLinkConfiguration
        {
            ViewName = typeof(MultiPartFormInstanceView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };

        /// <summary>
        /// Grid state for a person's rows, loaded by GetByPersonID and matched on PersonID. The
        /// operating types are extended in the same way as in ForMultiPartFormInstance.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var c = RunAdjustment(Grid);
                c.Command = "FORPERSON";
                c.LayoutCommand = "FORPERSONFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstanceJoinPerson.App), "GetByPersonID");
                c.OperatingOnTypeMatchPropertyName = "PersonID";
                var types = c.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Person))) types.Add(typeof(Person));
                if (!types.Contains(typeof(MultiPartFormInstance))) types.Add(typeof(MultiPartFormInstance));
                return c;
            }
        }

        /// <summary>
        /// Grid layout for ForPerson. It hides the person column, routes Remove and double-click to
        /// DeleteForPerson and EditForPersonForm, and points New and Delete at the person variants.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                layout.Items.ChangeBy(f => f is GridConfiguration, f =>
                {
                    var grid = f as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("PersonTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForPerson";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForPersonForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForPersonForm", Title = "Edit Person" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Person";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Multi Part Form Instances");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header template for the new-for-person form, filled from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate => "<div class='tw-info-header'>Add Person <b>{{#with __view}}{{null}}{{/with}}</b> to Multi Part Form Instance</div>";

        /// <summary>
        /// New state that opens NewForPersonForm, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var c = RunAdjustment(New);
                c.Command = "NEWFORPERSON";
                c.LayoutCommand = "NEWFORPERSONFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        /// <summary>
        /// Mirror of NewForMultiPartFormInstanceForm. PersonID is dropped and the instance picker
        /// is wrapped in an anchored fieldset, with Enter bound to SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORPERSONFORM";
                layout.Items.RemoveBy("PersonID");
                layout.Label.Text = "Add Multi Part Form Instance to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormInstanceID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Instance or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("MultiPartFormInstanceID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The plain Delete under the DELETEFORPERSON command, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var c = RunAdjustment(Delete);
                c.Command = "DELETEFORPERSON";
                c.Label.Text = "Remove";
                return c;
            }
        }

        /// <summary>
        /// Opens MultiPartFormInstanceView's EDIT command in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForPersonForm => new ViewLinkConfiguration
        {
            ViewName = typeof(MultiPartFormInstanceView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Multi Part Form Instance", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens PersonView with NEW and ignores every parameter ('*').
        /// </summary>
        public virtual ViewLinkConfiguration NewMultiPartFormInstanceForPerson => new ViewLinkConfiguration
        {
            ViewName = typeof(PersonView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Multi Part Form Instance", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };

        /// <summary>
        /// Default grid columns. The three id columns have width zero, and AdjustGridColumns later
        /// reshapes this list for the contract grid.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("MultiPartFormInstanceJoinPersonID", 0);
                columns.Add("MultiPartFormInstanceTitle", 120);
                columns.Add("MultiPartFormInstanceID", 0);
                columns.Add("PersonTitle", 120);
                columns.Add("PersonID", 0);
                columns.Add("Signature", 120);
                columns.Add("SignatureDate", 120);
                columns.Add("IsOffline", 81);
                columns.Add("OfflineIsVerified", 153);
                return columns;
            }
        }

        public override string GridLabelText => "Multi Part Form Instance Join People";

        /// <summary>
        /// Default sort is Title ascending; AdjustGridForm replaces it with SearchName.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };

        public override string EditFormTitle => "Edit  Person to Multi Part Form Instance : {{Title}}";

        [TemplateField]
        public string HeaderForEdit => "<div style='padding: 10px;'>Person :&nbsp;&nbsp;<b>{{PersonTitle}}</b><br/><br/>Multi Part Form Instance:&nbsp;&nbsp;<b>{{MultiPartFormInstanceTitle}}</b></div>";

        /// <summary>
        /// Starts from OverrideNewFormItems, or from the adjusted NewFormFields when there is no
        /// override. The button row is inserted at 0 and then the header at 0, so the final order
        /// is header, buttons, then fields. The two key pickers are removed, and the modifiable
        /// fieldset is appended last.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.InsertAt(0, ContainerConfiguration.Horizontal(
                    SizeConfiguration.Anchor95AndHeight(70),
                    new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Button("EditForPersonForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        FieldConfiguration.Button("EditForMultiPartFormInstanceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                    }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                fields.RemoveBy("PersonID");
                fields.RemoveBy("MultiPartFormInstanceID");
                fields.Add(GetModifiableFieldset("MultiPartFormInstanceJoinPersonID"));
                return fields;
            }
        }

        /// <summary>
        /// Merges the new form's data fields with the audit and title fields, adding each name only
        /// if it is not already present.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var data_fields = NewFormAdditionalDataFields.ToList();
                if (!data_fields.Contains("Created")) data_fields.Add("Created");
                if (!data_fields.Contains("CreatedBy")) data_fields.Add("CreatedBy");
                if (!data_fields.Contains("Modified")) data_fields.Add("Modified");
                if (!data_fields.Contains("ModifiedBy")) data_fields.Add("ModifiedBy");
                if (!data_fields.Contains("MultiPartFormInstanceTitle")) data_fields.Add("MultiPartFormInstanceTitle");
                if (!data_fields.Contains("PersonTitle")) data_fields.Add("PersonTitle");
                return data_fields.ToArray();
            }
        }

        public override string NewFormTitle => "Add  Person to Multi Part Form Instance ";

        /// <summary>
        /// All seven editable fields. AdjustNewFormItems then removes Signature and SignatureDate
        /// from this list.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto("MultiPartFormInstanceID"),
            FieldConfiguration.Auto("PersonID"),
            FieldConfiguration.Auto("Title"),
            FieldConfiguration.Auto("Signature"),
            FieldConfiguration.Auto("SignatureDate"),
            FieldConfiguration.Auto("IsOffline"),
            FieldConfiguration.Auto("OfflineIsVerified")
        };

        /// <summary>
        /// The new form carries the generated key, so the saved row keeps the GUID created for it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { "MultiPartFormInstanceJoinPersonID" };

        public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

        /// <summary>
        /// Takes the base Delete and only adds the Removing mask. DeleteForMultiPartFormInstance
        /// and DeleteForPerson inherit that mask through RunAdjustment.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var c = base.Delete;
                c.Mask = "Removing...";
                return c;
            }
        }
    }
}

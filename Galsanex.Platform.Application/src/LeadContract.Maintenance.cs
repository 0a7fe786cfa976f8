/*
 * Maintenance operations for lead contracts: rebuilding an invoice's line items from the contract
 * summary, emailing the responsible person a submission confirmation, resetting the contract's
 * multi-part form, attaching a multi-part form instance when none exists, and a filtered search.
 * The action methods start from ValidationResultCollection.Success, merge in the results of each
 * call they make, and return the collection. The reset uses a three-state Confirmed flag: null
 * asks a confirmation question, false does nothing, and true applies the changes. The search
 * builds one LINQ query on a data context, adds a Where clause for each filter given, and applies
 * the modifier before the context is disposed.
 */
namespace Galsanex.Platform.Application {
    using System;
    using System.Linq;

    using Galsanex.Common;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;

    using System.Data.Linq;
    using System.Data.Common;
    using System.Linq.Expressions;
    using Galsanex.Common.Lib.Validation;
    using System.Web;
    using Galsanex.Platform.Application.ClientSettings;

    public partial class LeadContract : GalsanexPlatformObject<LeadContract, Data.tw_LeadContract>, IFilterable {


        public partial class App : GalsanexCrudApplicationLogic<LeadContract, Data.tw_LeadContract, LeadContract.Full, System.Guid, LeadContract.App> {

            /// <summary>
            /// Runs three steps in order: read the contract summary, turn it into line items for
            /// the given invoice, then replace that invoice's line items. Confirmed is passed
            /// straight to ReplaceLineItems, so any confirmation results it produces are merged
            /// into the returned collection.
            /// </summary>
            public static ValidationResultCollection RegenerateTuitionInvoiceLineItems(Guid LeadContractID, Guid InvoiceID, bool? Confirmed)
            {
                var rcSuccess = ValidationResultCollection.Success;

                var coiSummary = LeadContract.App.GetLeadContractSummary(LeadContractID);

                var coilis = LeadContract.App.GetInvoiceLineItemsFromSummary(coiSummary, InvoiceID);

                rcSuccess += Invoice.App.ReplaceLineItems(InvoiceID, coilis, Confirmed);

                return rcSuccess;
            }

            /// <summary>
            /// Builds an HTML email to the contract's responsible person and sends it from the
            /// site's end-user notification account. FeeStructureTemplate is inserted into the body
            /// markup as given.
            /// </summary>
            public static ValidationResultCollection SendConfirmationEmail(LeadContract.Full Contract, string FeeStructureTemplate)
            {
                var rc = ValidationResultCollection.Success;
                // When this client setting is true, nothing is sent and the untouched Success
                // collection is returned.
                if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.DisableLeadContractPaymentEndUserConfirmationEmail>.GetValue()) return rc;

                // Without a responsible person there is no recipient, so this returns early with a
                // result.
                if (!Contract.ResponsiblePersonID.HasValue) {
                    rc.AddResult("", "Contract Is not Claimed and we cannot send a confirmation Email");
                    return rc;
                }
                var p = Person.App.GetFull(Contract.ResponsiblePersonID.Value);

                var email = new Email.Full(Email.App.New());
                email.Subject = "Contract Successfully Submitted";
                email.IsHtml = true;
                // The email is attached to the responsible person, using that person's system
                // class ID as the parent type.
                email.ParentID = Contract.ResponsiblePersonID.Value;
                email.ParentSystemClassID = p.GetSystemClassId();
                email.ToEmailAddresses = p.DefaultEmailAddressTitle;

                // This result does not stop the body from being built; it only matters through the
                // WasSuccessful check before sending.
                if (string.IsNullOrEmpty(email.ToEmailAddresses)) rc.AddResult("No Email", "No Email address found to send confirmation.");

                // Placeholders: {0} the person's first name, {1} the lead's first name, {2}
                // program, {3} super term, {4} the fee structure template, {5} "Re-Enrolled" or
                // "Enrolled" depending on IsReenrollment, and {6} the company name setting.
                email.Body = string.Format(@"<p>Dear {0},</p>
                        <p>Congratulations, you have successfully submitted a contract for your child <strong>{1}</strong> for <strong>{2}</strong> for <strong>{3}</strong>.</p>
                        <p>Your payment details are as follows:</p>
                        <p>{4}</p>
                        <p>&nbsp;</p>
                        <p> We look forward to having your child {5} at {6}.</ p >
                    ", p.Firstname, Contract.LeadFirstname, Contract.ProgramTitle, Contract.SuperTermTitle
                    , FeeStructureTemplate
                    , Contract.IsReenrollment ? "Re-Enrolled" : "Enrolled"
                    , ClientSettings.CompanyName.GetValue()
                    );

                var eaid = Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID.GetValue();

                // A missing account adds a result here; eaid.Value is read only inside the branch
                // below.
                if (!eaid.HasValue) rc.AddResult("", "No Email Account set up for site");

                // Sends only if no earlier step left the collection in a failed state, so a
                // missing address or account stops the send.
                if (rc.WasSuccessful) {
                    var ea = Galsanex.Platform.Application.EmailAccount.App.Get(eaid.Value);

                    rc += Galsanex.Platform.Application.EmailAccount.App.SendEmailFrom(ea, email, true, false);
                }

                return rc;
            }

            /// <summary>
            /// Clears a contract's form completion, cancellation and signatures so it can be filled
            /// in again. The invoice check runs before the confirmation question, so the user is
            /// never asked to confirm a reset that would be refused.
            /// </summary>
            public static ValidationResultCollection ResetCompletedOrCanceled(Guid LeadContractID, bool? Confirmed)
            {
                var rcSuccess = ValidationResultCollection.Success;

                var coLeadContract = Get(LeadContractID);

                var multipartformInstanceID = coLeadContract.MultiPartFormInstanceID;

                Invoice.Full coInv = null;

                // An invoice is only looked for when a form instance exists: first the contract's
                // own InvoiceID, otherwise the first invoice returned by a search owned by the
                // form instance.
                if (multipartformInstanceID.HasValue) {
                    if (coLeadContract.InvoiceID.HasValue)
                        coInv = (Invoice.App.GetFull(coLeadContract.InvoiceID.Value));
                    else
                        coInv = Invoice.App.SearchWithOwner(multipartformInstanceID.Value, null, null).PagedData.FirstOrDefault();
                }

                var bInvFound = coInv != null;

                // Any invoice found blocks the reset, whatever Confirmed is.
                if (bInvFound) {
                    rcSuccess.AddResult("", @"Contract cannot be sent back to the portal because it has an invoice attached to it. Please contact support@helpdesk.example for further assistance.");
                    return rcSuccess; // can't do it because they have a saved invoice attached to contract
                }

                // A null Confirmed only adds a confirmation question and changes nothing; the
                // caller is expected to call again with true or false.
                if (!Confirmed.HasValue) {
                    rcSuccess.AddResult(new ValidationResult() {
                        Message = @"Are you sure you want to reset this Contract?  All Signature(s), Signature Date(s), Offline Signature Verification(s), Completed Date, and Canceled Date will be removed.",
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmationQuestion,
                        ReturnAnyConfirmationResult = false
                    });
                }
                else if (Confirmed == false)  {
                    //dont do anything
                }
                else if (Confirmed == true) {
                    // The form instance's dates and signature are set to null and saved first.
                    // Then every person joined to the instance has its signature and signature
                    // date set to empty strings and offline verification turned off, each saved
                    // separately with its results merged.
                    if (coLeadContract.MultiPartFormInstanceID.HasValue) {
                        var co = MultiPartFormInstance.App.Get(coLeadContract.MultiPartFormInstanceID.Value);
                        co.CanceledOn = null;
                        co.CompletedOn = null;
                        co.Signature = null;
                        co.SignatureDate = null;

                        rcSuccess += MultiPartFormInstance.App.Update(co);

                            var coPGS = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(coLeadContract.MultiPartFormInstanceID.Value, null);

                            foreach (var p in coPGS) {
                                p.Signature = "";
                                p.SignatureDate = "";
                                p.OfflineIsVerified = false;
                                rcSuccess += MultiPartFormInstanceJoinPerson.App.Update(p);
                            }

                    }
                }

                return rcSuccess;
            }

            /// <summary>
            /// Gives a contract a multi-part form instance when it has none. If the contract
            /// already has one, or the lead's enrollment configuration is missing or has no
            /// contract form, Success is returned unchanged.
            /// </summary>
            public static ValidationResultCollection ReconcileMultiPartForm(Guid LeadContractID, string signatories=null)
            {
                var rcSuccess = ValidationResultCollection.Success;

                var coLC = GetFull(LeadContractID);

                if (!coLC.MultiPartFormInstanceID.HasValue) {

                    var coConfig = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(coLC.LeadID);

                    if(coConfig != null) {
                        if (coConfig.ContractMultiPartFormID.HasValue) {

                            // The instance is created before signatories are added and before the
                            // contract is updated, and is titled "Contract for " followed by the
                            // lead title.
                            var coMPFI = MultiPartFormInstance.App.Create(coConfig.ContractMultiPartFormID.Value, string.Format("Contract for {0}", coLC.LeadTitle));

                            // An empty signatories argument is treated like null and falls back to
                            // the contract's signatories metadata value.
                            if(string.IsNullOrEmpty(signatories)) {
                                var coMD = Galsanex.Platform.Application.MetaDataValue.App.GetForLeadContractSignatories(coLC.LeadContractID);
                                signatories = coMD?.Value;
                            }

                            // If neither source yields a value, no signatories are added, but the
                            // new instance is still linked to the contract.
                            if (signatories != null)                                
                                rcSuccess += MultiPartFormInstanceJoinPerson.App.AddSignatoriesFromParameterDictionary(coMPFI.MultiPartFormInstanceID, signatories);

                            coLC.MultiPartFormInstanceID = coMPFI.MultiPartFormInstanceID;

                            // The contract is saved last, storing the new instance ID after
                            // signatories are added.
                            rcSuccess += Update(coLC);
                        }
                    }


                }

                return rcSuccess;
            }

            /// <summary>
            /// Each filter is applied only when it has a value, and all applied filters are
            /// combined with AND. A string filter whose value matches none of the listed options
            /// leaves the query unchanged.
            /// </summary>
            public static PagedResult<LeadContract.Full> FullSearch(QueryModifier modifier, Guid? ProgramID, Guid? SuperTermID, string IsReenrollment, string MPFInstanceStatus, string HasResponsiblePerson, string SplitContract, Guid? MultiPartFormID, string PaidFilter, string TuitionInvoiceStatusFilter)
            {

                // Apply is called inside the using block, so it runs while the data context is
                // still open.
                using (var ctx = LeadContract.NewDataContext) {
                    var query = search_query(ctx, modifier);

                    if (MultiPartFormID.HasValue) query = query.Where(x => x.MultiPartFormID == MultiPartFormID);

                    if (ProgramID.HasValue) query = query.Where(x => x.ProgramID == ProgramID);
                    if (SuperTermID.HasValue) query = query.Where(x => x.SuperTermID == SuperTermID);

                    if (!string.IsNullOrEmpty(IsReenrollment)) {
                        if (IsReenrollment == "Initial Enrollment Leads") query = query.Where(x => x.IsReenrollment == false);
                        else if (IsReenrollment == "Re-enrollment Leads") query = query.Where(x => x.IsReenrollment == true);
                    }

                    if (!string.IsNullOrEmpty(HasResponsiblePerson)) {
                        if (HasResponsiblePerson == "Has") query = query.Where(x => x.ResponsiblePersonID != null);
                        else if (HasResponsiblePerson == "DoesNotHave") query = query.Where(x => x.ResponsiblePersonID == null);
                    }

                    if (!string.IsNullOrEmpty(SplitContract)) {

                        if (SplitContract == "Single") {
                            // Counts contracts for the same lead across the whole table: Single
                            // matches leads with one contract, Split leads with two or more. For
                            // example, a lead with three contracts matches Split, and all three
                            // rows are returned.
                            query = query.Where(x => ctx.tw_LeadContracts.Count(lc => lc.LeadID == x.LeadID) < 2);
                        } else if (SplitContract == "Split") {
                            query = query.Where(x => ctx.tw_LeadContracts.Count(lc => lc.LeadID == x.LeadID) > 1);
                        }

                    }

                    if (!string.IsNullOrEmpty(MPFInstanceStatus)) {

                        if (MPFInstanceStatus == "Completed") {
                            // Form dates are compared as strings here, so both null and empty
                            // count as unset.
                            query = query.Where(x => x.CompletedOn != null && x.CompletedOn != "" );

                        } else if (MPFInstanceStatus == "Started") {
                            // Started means started but not yet completed.
                            query = query.Where(x => x.StartedOn != null && x.StartedOn != "" );
                            query = query.Where(x => x.CompletedOn == null || x.CompletedOn == "" );

                        } else if (MPFInstanceStatus == "Started or Completed") {
                            query = query.Where(x => (x.StartedOn != null && x.StartedOn != "") || (x.CompletedOn != null && x.CompletedOn != "") );

                        } else if (MPFInstanceStatus == "Not Completed") {

                            // Selects rows with no completion date but a start date.
                            query = query.Where(x => (x.CompletedOn == null || x.CompletedOn == "") );
                            query = query.Where(x => x.StartedOn != null && x.StartedOn != "" );

                        } else if (MPFInstanceStatus == "Not Started") {

                            // Not Started requires both dates to be unset.
                            query = query.Where(x => x.StartedOn == null || x.StartedOn == "");
                            query = query.Where(x => x.CompletedOn == null || x.CompletedOn == "");
                        }
                    }

                    if (!string.IsNullOrEmpty(PaidFilter)) {

                        if (PaidFilter == "Unpaid") {
                            // A null HasInvoice or PaidInFull is treated as false. Unpaid and Paid
                            // both need an invoice; NotRequired means no invoice;
                            // PaidOrNotRequired also matches a row marked paid in full that has no
                            // invoice.
                            query = query.Where(x => (x.HasInvoice ?? false) == true && (x.PaidInFull ?? false) == false);

                        } else if (PaidFilter == "Paid") {
                            query = query.Where(x => (x.HasInvoice ?? false) == true && (x.PaidInFull ?? false) == true );

                        } else if (PaidFilter == "NotRequired") {
                            query = query.Where(x => (x.HasInvoice ?? false) == false);

                        }else if (PaidFilter == "PaidOrNotRequired") {
                            query = query.Where(x => (x.HasInvoice ?? false) == false || (x.PaidInFull ?? false) == true );

                        }
                    }

                    if (!string.IsNullOrEmpty(TuitionInvoiceStatusFilter)) {

                        // Null values count as false, and a null Overdue counts as 0. For example,
                        // a tuition invoice that is not paid in full with Overdue 2 matches Past
                        // Due, and with Overdue 0 it matches Current.
                        if (TuitionInvoiceStatusFilter == "Paid in Full") query = query.Where(x => ((x.TuitionHasInvoice ?? false) && (x.TuitionPaidInFull ?? false) == true));
                        else if (TuitionInvoiceStatusFilter == "Current") query = query.Where(x => (x.TuitionHasInvoice ?? false) == true && (x.TuitionPaidInFull ?? false) == false && (x.Overdue ?? 0) == 0);
                        else if (TuitionInvoiceStatusFilter == "Past Due") query = query.Where(x => (x.TuitionHasInvoice ?? false) == true && (x.TuitionPaidInFull ?? false) == false && (x.Overdue ?? 0) > 0);
                        else if (TuitionInvoiceStatusFilter == "No Invoice") query = query.Where(x => (x.TuitionHasInvoice ?? false) == false);

                    }


                    // The same modifier passed to search_query is given to Apply after all
                    // filters, which produces the PagedResult.
                    return query.Apply(ctx, modifier);
                }
            }
        }
    }

}

/*
 * Decides when a multi-part form instance is fully signed, stamps it complete, and files a
 * rendered report of it into documents. CheckIfFinalSignatureAndComplete calls
 * CheckIfHasRequiredSignaturesAndAllCompleted to judge the signatures. It then finds which lead
 * contract, lead application or form request owns the instance, which picks the report branch, and
 * saves the instance last. Validates blocks completed eSignature-only forms that lack a signature
 * or signature date. CascadingDelete either deletes the instance's data rows and requests inside
 * one read-committed scope, or, before confirmation, counts them into a prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Platform.Application.Views;
using L2S = Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application {
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, L2S.tw_MultiPartFormInstance> {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, L2S.tw_MultiPartFormInstance, MultiPartFormInstance.Full, System.Guid, MultiPartFormInstance.App> {
            /// <summary>
            /// True when the instance has signatories and each one has signed, or signed offline
            /// (and is verified, where the client setting asks for that), as for lead contracts.
            /// </summary>
            public static bool CheckIfHasRequiredSignaturesAndAllCompleted(System.Guid MultiPartFormInstanceID) {
                using (var ctx = NewDataContext) {
                    // Signatories are the join-person rows for this instance, loaded into a list
                    // so the count check and the All test run on the same data.
                    var signatories = ctx.tw_MultiPartFormInstanceJoinPersons.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID).Select(x => new MultiPartFormInstanceJoinPerson(x)).ToList();
                    // Without this guard, All over an empty list would return true and an instance
                    // with no signatories would count as signed.
                    if (signatories.Count == 0) return false;
                    // Read once, outside the lambda, so every signatory is judged by the same
                    // setting.
                    bool verify = RequireVerificationForOfflineSignaturesForLeadContracts.GetValue();
                    // Example: Signature empty, IsOffline true, OfflineIsVerified null. This
                    // person passes when verify is false and fails when it is true. Any non-empty
                    // Signature passes whatever the offline flags are.
                    return signatories.All(x => !String.IsNullOrEmpty(x.Signature) || (x.IsOffline.GetValueOrDefault() && (!verify || x.OfflineIsVerified.GetValueOrDefault())));
                }
            }

            /// <summary>
            /// ContractIsDone is set before any early return, so callers always learn the signature
            /// state even when nothing is stamped or filed. The result gathers report-writing and
            /// update outcomes and stays Success on every early exit.
            /// </summary>
            public static ValidationResultCollection CheckIfFinalSignatureAndComplete(System.Guid MultiPartFormInstanceID, out bool ContractIsDone) {
                ValidationResultCollection r = ValidationResultCollection.Success;
                var insr = Get(MultiPartFormInstanceID);
                ContractIsDone = CheckIfHasRequiredSignaturesAndAllCompleted(insr.MultiPartFormInstanceID);

                // Only the first match of each kind is used. A contract outranks an application,
                // which outranks a request, when both the responsible-person check and the report
                // branch are chosen.
                var contract = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null).FirstOrDefault();
                var application = LeadApplication.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null).FirstOrDefault();
                var request = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null).FirstOrDefault();
                if (contract != null) {
                    // An owner with a null or empty ResponsiblePersonID ends the method with
                    // Success, leaving the instance unstamped and unsaved even when all have
                    // signed. If no owner is found, the code goes on.
                    if (contract.ResponsiblePersonID == null || contract.ResponsiblePersonID == System.Guid.Empty) return r;
                }
                else if (application != null) {
                    if (application.ResponsiblePersonID == null || application.ResponsiblePersonID == System.Guid.Empty) return r;
                }
                else if (request != null) {
                    if (request.ResponsiblePersonID == null || request.ResponsiblePersonID == System.Guid.Empty) return r;
                }

                if (ContractIsDone) {
                    // CompletedOn uses client time. Once it is set, the Validates check below
                    // applies to this instance.
                    insr.CompletedOn = ClientSettingsHelper.ClientNow().ToProperString();
                    if (string.IsNullOrEmpty(insr.Signature)) {
                        // This fixed text makes Signature non-empty, so the Signature check in
                        // Validates passes even when only the join persons signed.
                        insr.Signature = "Signature(s) Completed";
                        insr.SignatureDate = ClientSettingsHelper.ClientNow().ToProperString();
                    }
                    // Lead-linked instances get a lead report keyed by lead IDs. Request-owned or
                    // unowned instances take the generic branch below.
                    if (contract != null || application != null) {
                        Lead.Full l = new Lead.Full();
                        var dic = new Dictionary<string, string>();
                        var prms = new ParameterDictionary();
                        // The report class's full name serves both as the report to set up and as
                        // the ReportType parameter.
                        string Title = typeof(MultiPartFormsReport).GetFullName();
                        prms["ReportType"] = Title;

                        if (contract != null) {
                            l = Lead.App.GetFull(contract.LeadID);
                            dic["LeadID"] = contract.LeadID.ToString();
                            dic["LeadContractID"] = contract.LeadContractID.ToString();
                            dic["MultiPartFormID"] = contract.MultiPartFormID.ToString();
                            dic["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID.ToString();
                            prms["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID;
                        }
                        else {
                            l = Lead.App.GetFull(application.LeadID);
                            dic["LeadID"] = application.LeadID.ToString();
                            dic["LeadApplicationID"] = application.LeadApplicationID.ToString();
                            dic["MultiPartFormID"] = application.MultiPartFormID.ToString();
                            dic["MultiPartFormInstanceID"] = application.MultiPartFormInstanceID.ToString();
                            prms["MultiPartFormInstanceID"] = application.MultiPartFormInstanceID;
                        }

                        // Description and file name use server DateTime.Now, unlike the
                        // client-time CompletedOn above.
                        var DocDescription = $"{l.Firstname} {l.Lastname} {l.SuperTermTitle} {(contract != null ? "Enrollment Contract" : "Application")} - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
                        var FileName = $"{l.Firstname}{l.Lastname}{l.SuperTermTitle}{(contract != null ? "EnrollmentContract" : "Application")}-{DateTime.Now.ToShortDateString()}_{DateTime.Now.ToShortTimeString()}";
                        // Spaces are removed first, then the result goes through
                        // MakeValidFileName.
                        FileName = FileHelper.MakeValidFileName(FileName.Replace(" ", ""));

                        // If no report is returned, nothing is filed, but the instance is still
                        // updated below.
                        var rep = DevExpressReportHelper.SetupAndPrepareReportForRun(Title, prms);
                        if (rep != null) {
                            // The metadata type tells contract reports from application reports in
                            // stored documents.
                            rep.DocumentMetaDataReportType = (contract != null ? "LEADCONTRACTREPORT" : "LEADAPPLICATIONREPORT");
                            rep.CreateDocument();
                            r += rep.WriteReportToDocuments("LEADREPORT", DocDescription, FileName, dic);
                        }
                    }
                    else {
                        // The form may be missing, so each use of mpf below is guarded and falls
                        // back to generic text.
                        var mpf = GalsanexCrudApplicationLogic<MultiPartForm, L2S.tw_MultiPartForm, MultiPartForm.Full, System.Guid, MultiPartForm.App>.GetFull(insr.MultiPartFormID);
                        var dic = new Dictionary<string, string>();
                        var prms = new ParameterDictionary();
                        string Title = typeof(MultiPartFormsReport).GetFullName();
                        prms["ReportType"] = Title;
                        dic["MultiPartFormID"] = insr.MultiPartFormID.ToString();
                        dic["MultiPartFormInstanceID"] = insr.MultiPartFormInstanceID.ToString();
                        if (mpf != null) {
                            dic["MultiPartFormTitle"] = mpf.Title;
                            dic["SystemClassID"] = mpf.SystemClassID.ToString();
                        }
                        prms["MultiPartFormInstanceID"] = insr.MultiPartFormInstanceID;

                        var DocDescription = $"{insr.MultiPartFormInstanceID} - {(mpf != null ? mpf.Title : "MultiPageFormInstance")}{(mpf != null ? " for " + mpf.SystemClassTitle : "")} - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
                        var FileName = $"{insr.MultiPartFormInstanceID}{(mpf != null ? mpf.Title : "MultiPageFormInstance")}{(mpf != null ? "For" + mpf.SystemClassTitle : "")}-{DateTime.Now.ToShortDateString()}_{DateTime.Now.ToShortTimeString()}";
                        FileName = FileHelper.MakeValidFileName(FileName.Replace(" ", ""));

                        var rep = DevExpressReportHelper.SetupAndPrepareReportForRun(Title, prms);
                        if (rep != null) {
                            // Example: SystemClassTitle "Fee Schedule" gives
                            // "FEESCHEDULEMPFREPORT". An empty title or a missing form gives
                            // "MPFINSTANCEREPORT".
                            rep.DocumentMetaDataReportType = (mpf != null ? (string.IsNullOrEmpty(mpf.SystemClassTitle) ? "MPFINSTANCEREPORT" : mpf.SystemClassTitle.Replace(" ", "").ToUpper() + "MPFREPORT") : "MPFINSTANCEREPORT");
                            rep.CreateDocument();
                            r += rep.WriteReportToDocuments("MULTIPAGEFORMREPORT", DocDescription, FileName, dic);
                        }
                    }
                    // The update runs even when writing the report added failures. Both outcomes
                    // are merged into r.
                    r += Update(insr);
                }

                return r;
            }

            /// <summary>
            /// Built once when the App type is initialised, from the MPFBaseID of a new FeeMPFView.
            /// </summary>
            private static readonly List<System.Guid> _dont_copy_Mpfs =  new List<System.Guid>() {
            	(new FeeMPFView()).MPFBaseID
            };
        }

        public class SystemFilters {
        }

        public class Validates : Galsanex.Common.Lib.Application.Validates {
            /// <summary>
            /// Only completed instances are checked. Incomplete ones always pass.
            /// </summary>
            public override ValidationResultCollection Validate() {
                var rats = ValidationResultCollection.Success;
                var ratter = (This as MultiPartFormInstance);
                if (!string.IsNullOrEmpty(ratter.CompletedOn)) {
                    var frm = MultiPartForm.App.Get(ratter.MultiPartFormID);
                    // Applies only when the form requires a signature and SignaturesAllowed is
                    // exactly "eSignature". The string comparison is case-sensitive.
                    if (frm.RequireSignature && frm.SignaturesAllowed == "eSignature") {
                        if (string.IsNullOrEmpty(ratter.Signature))
                            rats.AddResult("Signature", "This form requires eSignatures. Offline signatures are not available. Please ensure the form is e-signed.");
                        if (string.IsNullOrEmpty(ratter.SignatureDate))
                            rats.AddResult("SignatureDate", "This form requires eSignatures. Offline signatures are not available. Please ensure the form is e-signed and there is an e-signature date.");
                    }
                }
                return rats;
            }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {
            /// <summary>
            /// Unconfirmed, this only counts children and returns a Manual warning prompt.
            /// Confirmed, it deletes them. Returning Success with no message lets the delete go
            /// ahead.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx) {
                ValidationResultCollection rats = ValidationResultCollection.Success;
                var answer = to_delete as MultiPartFormInstance;
                if (answer == null) return rats;

                // The scope is completed only when every step succeeded. An early return leaves it
                // uncompleted, so child deletes already made inside it are not committed.
                using (var scope = TransactionHelper.NewReadCommitted()) {
                    // Collects the HTML lines of the confirmation prompt. The local name shadows
                    // the String type inside this block.
                    var String = "";
                    int jj = 0;

                    var idats = MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID(answer.MultiPartFormInstanceID, null);
                    if (idats != null && idats.TotalRecords > 0) {
                        if (Confirmed) {
                            foreach (var v in idats) {
                                // Each child delete is passed true as confirmed. The first failure
                                // stops the loop and returns at once.
                                rats += MultiPartFormInstanceData.App.Delete(v.MultiPartFormInstanceDataID, true);
                                if (!rats.WasSuccessful) return rats;
                            }
                        }
                        else {
                            // The prompt count comes from TotalRecords, not from walking the rows.
                            jj = idats.TotalRecords.GetValueOrDefault();
                            if (jj > 0)
                                String += $"<b>{jj}</b> Multi-Page Form Instance Datas will also be deleted.<br/>";
                        }
                    }

                    var reqs = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(answer.MultiPartFormInstanceID, null);
                    // Reset so the request count does not carry over the data-row count.
                    jj = 0;
                    if (reqs != null && reqs.TotalRecords > 0) {
                        if (Confirmed) {
                            foreach (var v in reqs) {
                                rats += MultiPartFormRequest.App.Delete(v.MultiPartFormRequestID, true);
                                if (!rats.WasSuccessful) return rats;
                            }
                        }
                        else {
                            jj = reqs.TotalRecords.GetValueOrDefault();
                            if (jj > 0)
                                String += $"<b>{jj}</b> Multi-Page Form Requests will also be deleted.<br/>";
                        }
                    }

                    // Example: 3 data rows and 1 request, unconfirmed, yield one warning listing
                    // both counts under the "Are you sure" question.
                    if (!string.IsNullOrEmpty(String) && rats.WasSuccessful) {
                        rats.AddResult(new ValidationResult {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Manual,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + String
                        });
                    }

                    // On the unconfirmed path nothing was deleted, so completing the scope commits
                    // no change.
                    if (rats.WasSuccessful)
                        scope.Complete();
                    return rats;
                }
            }
        }
    }
}

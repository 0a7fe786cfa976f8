/*
 * Defines the actions behind the contract forms: downloading one official copy or a zip of
 * several, signing a contract, closing with a refresh, refreshing, and saving. The download and
 * sign actions find the form instance the same way. They take MultiPartFormInstanceID from the
 * parameters and fall back to the LeadContract's stored instance when the value is missing or
 * Guid.Empty. Sign checks that the logged-in person is a listed signatory and records the
 * signature inside a transaction. It then sends a completion alert and either updates the lead
 * status or writes a new contract report. Save keeps the instance's signatory rows in step with
 * the contract's ResponsiblePersonID before updating the contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Net;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, Guid>
    {
        /// <summary>
        /// Downloads the pressed PDF for one contract. Method supplies the bytes, and
        /// DownloadGetAdditionalParametersForTemplating supplies the Filename that fills
        /// DownloadFilename, so both lambdas resolve the instance ID with the same fallback.
        /// </summary>
        public ActionConfiguration DownloadOfficialCopy
        {
            get
            {
                var downloadConfig = new ActionConfiguration
                {
                    Command = "DOWNLOADOFFICIALCOPY",
                    Label = LabelConfiguration.TextAndIcon("Download Official Cop&#121;<br />(if available)", "tw-icon-clouddownload"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // An explicit instance ID wins. Guid.Empty counts as missing, the same as
                        // null.
                        var mpfi = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                        if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                        {
                            // Fallback path: the contract is loaded only to read its instance ID.
                            // A missing contract and a contract without an instance fail with
                            // different messages.
                            var contractID = p.GetValueOr<Guid?>("LeadContractID");
                            var contract = contractID.HasValue ? LeadContract.App.Get(contractID.Value) : null;
                            if (contract != null)
                            {
                                mpfi = contract.MultiPartFormInstanceID;
                                if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                                    throw new Exception("A MultiPartFormInstanceID or a LeadContract with a valid MultiPartFormInstanceID is required to use this form! Please contact support for further assistance.");
                            }
                            else
                            {
                                throw new Exception("A MultiPartFormInstanceID is required to use this button! Please contact support for further assistance.");
                            }
                        }

                        // Only a document that passes this lookup is served. Any failure here
                        // throws with advice to use the unofficial copy.
                        var documentId = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(mpfi);
                        if (!documentId.HasValue || documentId.Value == Guid.Empty) throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");
                        var document = Common.Lib.Application.GalsanexCrudApplicationLogic<Document, Data.tw_Document, Document.Full, Guid, Document.App>.GetFull(documentId.Value);
                        // The full record is loaded only as an existence check. A null record
                        // returns null instead of file data.
                        return document != null ? Document.App.GetFileDataFor(documentId.Value) : null;
                    }),
                    Mask = "Downloading",
                    GetDownloadData = result =>
                    {
                        // The Method lambda returns the raw bytes, which arrive here as
                        // result.List. Anything that is not a byte array becomes null.
                        var data = result.List as byte[];
                        return data;
                    },
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Repeats the instance resolution from Method, because this lambda
                        // receives its own parameters and cannot see the other's results.
                        var mpfi = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                        if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                        {
                            var contractID = p.GetValueOr<Guid?>("LeadContractID");
                            var contract = contractID.HasValue ? LeadContract.App.Get(contractID.Value) : null;
                            if (contract != null)
                            {
                                mpfi = contract.MultiPartFormInstanceID;
                                if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                                    throw new Exception("A MultiPartFormInstanceID or a LeadContract with a valid MultiPartFormInstanceID is required to use this form! Please contact support for further assistance.");
                            }
                            else
                            {
                                throw new Exception("A MultiPartFormInstanceID is required to use this button! Please contact support for further assistance.");
                            }
                        }

                        // Unlike Method, a missing document does not throw here. Filename is
                        // simply left unset and the parameters are returned unchanged.
                        var documentId = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(mpfi);

                        Document.Full document = null;
                        if (documentId.HasValue && documentId.Value != Guid.Empty)
                            document = Common.Lib.Application.GalsanexCrudApplicationLogic<Document, Data.tw_Document, Document.Full, Guid, Document.App>.GetFull(documentId.Value);
                        if (document != null)
                            p["Filename"] = document.Filename;

                        return p;
                    }),
                    ForceToAnchor = true,
                    AnchorTemplate = "/private/documents/{{DocumentID}}",
                    DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                    IsFileDownload = true,
                    DownloadFilename = "{{Filename}}",
                };

                return downloadConfig;
            }
        }
        
        /// <summary>
        /// Builds one zip from several selected rows. Selection allows multiple rows, and each row
        /// must carry MultiPartFormInstanceID.
        /// </summary>
        public ActionConfiguration DownloadZippedOfficialCopies
        {
            get
            {
                var zippedOfficialCopiesConfiguration = new ActionConfiguration
                {
                    Command = "DOWNLOADZIPPEDOFFICIALCOPIES",
                    Label = LabelConfiguration.TextAndIcon("Download Zipped Official Copies<br />(if available)", "tw-icon-clouddownload"),
                    IsFileDownload = true,
                    DownloadFilename = "Official_Copies_of_Contracts.zip",
                    Mask = "Downloading",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    GetDownloadData = result =>
                    {
                        var data = result.List as byte[];
                        return data;
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The selected rows arrive under the action's own command-style name, as a
                        // list of row objects.
                        var mpfis = p.GetValueOr<System.Collections.ArrayList>("DownloadZippedOfficialCopies");
                        var mpfiIds = new List<Guid?>();
                        

                        foreach (var mpfi in mpfis)
                        { 
                            var newMpfi = mpfi.AsDictionary();
                            // Guid.Parse throws on a missing or malformed ID, so one bad row stops
                            // the whole zip.
                            var mpfiId = Guid.Parse(newMpfi["MultiPartFormInstanceID"].ToString());
                            
                            mpfiIds.Add(mpfiId);
                        }
                        return Document.App.GetZipFileByMPFInstanceIDList(mpfiIds);
                    })
                };
                return zippedOfficialCopiesConfiguration;
            }
        }
            
        /// <summary>
        /// Records the logged-in person's signature on the contract's form instance. On success the
        /// view switches to the DONE command, and ResetDirty clears the form's unsaved state.
        /// </summary>
        public ActionConfiguration Sign
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SIGN",
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Complete", "tw-icon-edit"),
                    OnSuccessChangeToCommand = "DONE",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var resultCollection = ValidationResultCollection.Success;
                        var mpfi = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                        var leadContractId = p.GetValueOr<Guid?>("LeadContractID");
                        // The contract is loaded up front because later steps need its
                        // ResponsiblePersonID and LeadID, even when an instance ID was passed in.
                        var contract = leadContractId.HasValue ? LeadContract.App.GetFull(leadContractId.Value) : null;
                        if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                        {
                            if (contract != null)
                            {
                                mpfi = contract.MultiPartFormInstanceID;
                                if (!mpfi.HasValue || mpfi.Value == Guid.Empty)
                                    throw new Exception("A MultiPartFormInstanceID or a LeadContract with a valid MultiPartFormInstanceID is required to use this form!");
                            }
                            else
                            {
                                throw new Exception("A MultiPartFormInstanceID is required to use this form!");
                            }
                        }

                        var currentPerson = Person.App.GetLoggedInPerson();
                        // Signing is limited to people who have a join row for this instance.
                        // Anyone else gets a validation error before any change is made.
                        var response = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID((Guid)mpfi, currentPerson.PersonID);
                        if (response == null)
                        {
                            resultCollection.AddResult("Signature", "You are not listed as a required signatory for this form.");
                            return resultCollection;
                        }
                        var done = false;
                        using (var tn = TransactionHelper.NewReadCommitted())
                        {
                            // ShowSignatureChoice defaults to true when absent, so the eSignature
                            // checks apply unless the form explicitly hides the choice.
                            var showSignatureChoice = p.GetValueOr("ShowSignatureChoice", true);
                            var signatureChoice = p.GetValueOr<string>("SignatureChoice", null);
                            var signature = p.GetValueOr<string>("Signature", null);
                            if(showSignatureChoice && signatureChoice == "eSignature")
                            {
                                // The empty-signature error is recorded without returning. It
                                // travels back with the result and blocks the commit at the end of
                                // the block.
                                if(string.IsNullOrEmpty(signature))
                                {
                                    resultCollection.AddResult("Signature", "A signature must be provided to complete the form");
                                }
                            }
                            var multiPartFormInstance = mpfi.HasValue ? MultiPartFormInstance.App.Get(mpfi.Value) : null;
                            var multiPartForm = multiPartFormInstance != null ? MultiPartForm.App.Get(multiPartFormInstance.MultiPartFormID) : null;
                            // The comparison ignores case but not spacing. The first name and last
                            // name are joined by one space, so the same name typed in different
                            // case passes, but an added middle initial or a double space triggers
                            // the warning.
                            var fullName = currentPerson.Firstname + " " + currentPerson.Lastname;
                            var fullNameLower = fullName.ToLower();
                            var lowerCaseSig = signature != null ? signature.ToLower() : "";
                            var confirmed = p.GetValueOr<bool?>("Confirmed");
                            // The first pass has no Confirmed value, so a mismatch returns a
                            // confirm warning instead of saving. The warning applies when the form
                            // requires an eSignature or the user picked eSignature.
                            if (!confirmed.HasValue && fullNameLower != lowerCaseSig && ((multiPartForm.RequireSignature && multiPartForm.SignaturesAllowed == "eSignature") || (showSignatureChoice && signatureChoice == "eSignature")))
                            {
                                resultCollection += new ValidationResult
                                {
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm_Warning,
                                    ReturnAnyConfirmationResult = true,
                                    Message = "You're logged in as '" + fullName + "' but your eSignature reads '" + signature + "'. If you're logged in to the wrong account (e.g., your spouse's account) please have them sign instead. If you want to proceed anyway with a MISMATCHED signature, hit 'Cancel'. To make a correction instead, click 'OK'."
                                };
                                return resultCollection;
                            }
                            else if(confirmed == true)
                            {
                                resultCollection.AddResult("eSignature", "Please correct the eSignature.");
                                return resultCollection;
                            }
                            // Offline applies when the user chose it or when the form allows only
                            // offline signatures.
                            var isOffline = signatureChoice == "Offline" || multiPartForm.SignaturesAllowed == "Offline";                            
                            response.Signature = signature;
                            response.IsOffline = isOffline;
                            // SignatureDate uses the client's clock and is set only when signature
                            // text exists, so offline responses keep no date.
                            if (!string.IsNullOrEmpty(response.Signature)) response.SignatureDate = ClientSettingsHelper.ClientNow().ToProperString();
                            resultCollection += MultiPartFormInstanceJoinPerson.App.Update(response);
                            // The responsible person's signature is copied onto the instance
                            // itself. Other signatories update only their own join row.
                            if(contract != null && currentPerson.PersonID == contract.ResponsiblePersonID && !string.IsNullOrEmpty(signature))
                            {
                                multiPartFormInstance.Signature = signature;
                                multiPartFormInstance.SignatureDate = ClientSettingsHelper.ClientNow().ToProperString();
                                resultCollection += MultiPartFormInstance.App.Update(multiPartFormInstance);
                            }
                            else if(contract != null && currentPerson.PersonID == contract.ResponsiblePersonID && isOffline)
                            {
                                // For an offline responsible person, the instance records a note
                                // such as "<first> <last> will Sign Offline" in place of a
                                // signature, with no date.
                                multiPartFormInstance.Signature = string.Format("{0} will Sign Offline", (currentPerson.Firstname + " " + currentPerson.Lastname));
                                resultCollection += MultiPartFormInstance.App.Update(multiPartFormInstance);
                            }
                            // Reports through done whether this was the last needed signature,
                            // which decides the status or report branch below.
                            resultCollection += MultiPartFormInstance.App.CheckIfFinalSignatureAndComplete((Guid)mpfi, out done);
                            // Complete runs only when every result so far succeeded, and all the
                            // updates above were made inside this scope.
                            if (resultCollection.WasSuccessful)
                                tn.Complete();
                        }

                        // The alert runs after the transaction block. Failures are logged, and
                        // logging failures are swallowed, so the alert never changes the signing
                        // result.
                        if (resultCollection.WasSuccessful && mpfi.HasValue)
                        {
                            try
                            {
                                MultiPartForm.App.SendCompletionAlert((Guid)mpfi, null);
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    SystemLog.App.Quick("Unable to send alert: " + ex.Message, ex.StackTrace);
                                }
                                catch
                                {
                                }
                            }
                        }

                        // When the form is finished, the lead's status is updated. Otherwise a
                        // fresh copy of the report is written so the documents reflect the
                        // signatures collected so far.
                        if (done)
                        {
                            resultCollection += Lead.App.SetStatusIfContractCompleteFromMPFInstance((Guid)mpfi);
                        }
                        else if (!done)
                        {
                            // The lead starts empty, so without a contract the names in the
                            // document name are blank and no instance parameter is set.
                            var lead = new Lead.Full();
                            var values = new Dictionary<string, string>();

                            var parameters = new ParameterDictionary();
                            var reportType = typeof(MultiPartFormsReport).GetFullName();
                            parameters["ReportType"] = reportType;
                            if (contract != null)
                            {
                                lead = Lead.App.GetFull(contract.LeadID);
                                values["LeadID"] = contract.LeadID.ToString();
                                values["LeadContractID"] = contract.LeadContractID.ToString();
                                values["MultiPartFormID"] = contract.MultiPartFormID.ToString();
                                values["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID.ToString();
                                parameters["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID;
                            }
                            // The display name reads as the names, the term title, "Enrollment
                            // Contract", then the current date and time. The filename joins the
                            // same parts without spaces.
                            var docName = $"{lead.Firstname} {lead.Lastname} {lead.SuperTermTitle} {"Enrollment Contract"} - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
                            var filename = $"{lead.Firstname}{lead.Lastname}{lead.SuperTermTitle}{"EnrollmentContract"}-{DateTime.Now.ToShortDateString()}_{DateTime.Now.ToShortTimeString()}";
                            filename = FileHelper.MakeValidFileName(filename.Replace(" ", string.Empty));
                            var reportWrapper = DevExpressReportHelper.SetupAndPrepareReportForRun(reportType,
                                parameters);
                                
                            if (reportWrapper != null)
                            {
                                reportWrapper.DocumentMetaDataReportType = "LEADCONTRACTREPORT";
                                // The document is generated from the prepared report before it is
                                // written to documents under the LEADREPORT type, along with the
                                // ID values collected above.
                                reportWrapper.CreateDocument();
                                resultCollection += DevExpressReportHelper.WriteReportToDocuments(reportWrapper, "LEADREPORT",
                                    docName, filename, values);
                            }
                        }
                        return resultCollection;
                    })
                };
            }
        }

        /// <summary>
        /// Takes the Close configuration and overrides its command, marks it as changing data, and
        /// names LeadContract as the affected type, unlike plain Close.
        /// </summary>
        public ActionConfiguration CloseAndRefresh
        {
            get
            {
                var closeRefresh = Close;
                closeRefresh.Command = "CloseAndRefresh";
                closeRefresh.CausesDataChange = true;
                closeRefresh.OperatingOnTypes = new List<Type>() { typeof(LeadContract) };
                return closeRefresh;
            }
        }

        /// <summary>
        /// Replaces the base save so that the signatory rows on the form instance follow changes to
        /// ResponsiblePersonID.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var resultCollection = ValidationResultCollection.Success;
                    var leadContractID = p.GetValueOr<Guid?>("LeadContractID");
                    var leadContract = leadContractID.HasValue ? LeadContract.App.Get(leadContractID.Value) : null;
                    var claimedById = p.GetValueOr<Guid?>("ResponsiblePersonID");
                    Guid? mpfInstanceId = null;
                    if (leadContract != null)
                    {
                        // A contract without a form instance gets one reconciled and is reloaded.
                        // The new ID is copied into the incoming values when they lack one.
                        if (!leadContract.MultiPartFormInstanceID.HasValue || leadContract.MultiPartFormInstanceID.Value == Guid.Empty)
                        {
                            resultCollection += LeadContract.App.ReconcileMultiPartForm((Guid)leadContractID, null);
                            leadContract = LeadContract.App.Get(leadContractID.Value);
                            if (!p.GetValueOr<Guid?>("MultiPartFormInstanceID").HasValue) p["MultiPartFormInstanceID"] = leadContract.MultiPartFormInstanceID;
                        }
                        mpfInstanceId = leadContract.MultiPartFormInstanceID;
                    }
                    else throw new Exception("Critical Error: LeadContractID cannot be found. Please contact customer support for further assistance.");

                    // A non-null ResponsiblePersonID is reconciled as a signatory on the instance.
                    if(claimedById != null && mpfInstanceId != null) resultCollection += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID((Guid)mpfInstanceId, (Guid)claimedById);
                    else if(claimedById == null && mpfInstanceId != null)
                    {
                        var contractClaimedBy = leadContract.ResponsiblePersonID;
                        if(contractClaimedBy != null)
                        {
                            var mpfJoinPerson = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID((Guid)mpfInstanceId, (Guid)contractClaimedBy);
                            // An unsigned join row for the old claimant is deleted. A signed one
                            // stops the save with an exception, so existing signatures are never
                            // removed here.
                            if (mpfJoinPerson != null && string.IsNullOrEmpty(mpfJoinPerson.Signature))
                                resultCollection += MultiPartFormInstanceJoinPerson.App.Delete(mpfJoinPerson, true);
                            else if(mpfJoinPerson != null && !string.IsNullOrEmpty(mpfJoinPerson.Signature))
                                throw new Exception("Error: Cannot save changes because the 'Claimed By' person you are attempting to remove has already signed the contract. You must delete them from 'Required Signatures' before proceeding.");
                        }
                    }
                    
                    // The incoming values are applied last, after all signatory changes, and then
                    // the contract is updated.
                    leadContract.ApplyDictionary(p);
                    resultCollection += LeadContract.App.Update(leadContract);
                    return resultCollection;
                });
            }
        }

        /// <summary>
        /// A plain refresh action. It is marked as changing data and names LeadContract as the
        /// affected type.
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                var refresh = new ActionConfiguration
                {
                    Command = "REFRESH",
                    Refresh = true,
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-dashboard-refresh icon-refresh"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(LeadContract) }
                };
                return refresh;
            }
        }
    }
}

/*
 * Prepares and creates lead contracts. It covers bulk creation across many leads, a preview of
 * which leads would get one, due-date fallback chains, an enriched full view, saving line-item
 * choices into multi-part form data, turning a contract summary into invoice line items, and
 * finding the newest document for a contract. BulkAddContractToLeads calls CreateForUI once per
 * lead, and CreateForUI calls AddToLead and, for split contracts, SplitExistingForUI.
 * GetFullForBulkCreateContracts uses the same no-existing-contract test as BulkAddContractToLeads,
 * so its preview lists the leads the bulk add would touch. GetFull takes its default dates from
 * GetDefaultContractDueDatesFor, and all due dates are handled as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {

    public partial class LeadContract : GalsanexPlatformObject<LeadContract, Data.tw_LeadContract>, IFilterable {
        #region App

        public partial class App : GalsanexCrudApplicationLogic<LeadContract, Data.tw_LeadContract, LeadContract.Full, System.Guid, LeadContract.App> {

            /// <summary>
            /// Creates one single contract for each lead that has none yet and skips leads that
            /// already have one. The choice string decides which related people are marked as
            /// required signatories on that contract.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection BulkAddContractToLeads(System.Collections.Generic.List<System.Guid> LeadIDs, string DueDateOverride, string BulkAddRequiredSignatoriesChoice) {
                Galsanex.Common.Lib.Validation.ValidationResultCollection RetVal = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                // A null or empty list returns Success without opening a transaction.
                if (LeadIDs != null && LeadIDs.Count > 0) {
                    using (System.Transactions.TransactionScope Transaction = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {
                        foreach (System.Guid LeadID in LeadIDs) {
                            List<LeadContract.Full> CurrentLeadContracts = LeadContract.App.GetByLeadID(LeadID).PagedData;

                            if (CurrentLeadContracts == null || CurrentLeadContracts.Count == 0) {
                                ParameterDictionary Parameters = new ParameterDictionary();

                                // Keys are upper-cased person IDs and each value is "1". Any other
                                // choice, including null, leaves the dictionary empty, so an empty
                                // selection is passed on.
                                if (BulkAddRequiredSignatoriesChoice == "GuardiansOnly") {
                                    IEnumerable<LeadJoinPerson.Full> Guardians = LeadJoinPerson.App.GetByLeadID(LeadID).Where(x => x.IsGuardian);

                                    foreach (LeadJoinPerson.Full G in Guardians) {
                                        Parameters[G.PersonID.ToString().ToUpper()] = "1";
                                    }
                                }
                                else if (BulkAddRequiredSignatoriesChoice == "AllRelatives") {
                                    PagedResult<LeadJoinPerson.Full> LeadPeople = LeadJoinPerson.App.GetByLeadID(LeadID);

                                    foreach (LeadJoinPerson.Full LP in LeadPeople) {
                                        Parameters[LP.PersonID.ToString().ToUpper()] = "1";
                                    }
                                }

                                // The JSON object keyed by person ID is the format CreateForUI
                                // expects for its first-contract selection.
                                string SelectedRelatedPersonsFirstContract = SimpleJSON.Serialize(Parameters);

                                // Always a "Single" contract with DueDateOverride as its due date,
                                // so the split arguments stay null. Results are added with +=, so
                                // one failing lead makes RetVal unsuccessful, but the loop still
                                // goes on to the remaining leads.
                                RetVal += LeadContract.App.CreateForUI(LeadID, "Single", DueDateOverride, null, null, null, null, null, null, SelectedRelatedPersonsFirstContract);
                            }

                        }

                        // The outer scope completes only when every lead's creation succeeded.
                        if (RetVal.WasSuccessful) {
                            Transaction.Complete();
                        }
                    }
                }

                return RetVal;
            }

            /// <summary>
            /// Builds a preview that sorts the leads into will-be-added and won't-be-added lists
            /// using the same test as BulkAddContractToLeads. LeadIDs must not be null, because it
            /// is enumerated directly.
            /// </summary>
            public static Full GetFullForBulkCreateContracts(System.Collections.Generic.List<System.Guid> LeadIDs) {
                Full RetVal = new Full() {
                    WillBeAddedTo = new List<Lead.Full>(),
                    WontBeAddedTo = new List<Lead.Full>(),
                    DateOfContract = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString()
                };

                foreach (System.Guid LeadID in LeadIDs) {
                    Lead.Full L = Lead.App.GetFull(LeadID);

                    List<LeadContract.Full> CurrentLeadContracts = LeadContract.App.GetByLeadID(LeadID).PagedData;

                    if (CurrentLeadContracts == null || CurrentLeadContracts.Count == 0) {
                        RetVal.WillBeAddedTo.Add(L);
                    }
                    else {
                        // The reason is set on the loaded lead object, so the UI can show why that
                        // lead is excluded.
                        L.ReasonForNotAdding = "Already has contract";

                        RetVal.WontBeAddedTo.Add(L);
                    }
                }

                return RetVal;
            }

            /// <summary>
            /// Resolves a tuition insurance due date through a fallback chain: the contract
            /// override, then the payment schedule override, then the lead's program join override,
            /// then the lead's enrollment configuration date. A date that is not in the future is
            /// replaced with now, so a resolved "2020-01-01" comes back as the current local date.
            /// </summary>
            public static string GetTuitionInsuranceDueDateFor(System.Guid LeadContractID) {
                Galsanex.Platform.Application.LeadContract LC = Galsanex.Platform.Application.LeadContract.App.Get(LeadContractID);

                string DueDate = LC.TuitionInsuranceDueDateOverride;

                // If there's no contract override date, check the payment schedule (yep, a 3rd level of override is available)
                if (string.IsNullOrEmpty(DueDate)) {
                    // Without a payment schedule this level is skipped and DueDate stays empty for
                    // the next check.
                    if (LC.LeadContractPaymentScheduleID.HasValue) {
                        Galsanex.Platform.Application.LeadContractPaymentSchedule LCPS = Galsanex.Platform.Application.LeadContractPaymentSchedule.App.Get(LC.LeadContractPaymentScheduleID.Value);

                        DueDate = LCPS.TuitionInsuranceDueDateOverride;
                    }

                    if (string.IsNullOrEmpty(DueDate)) {
                        LeadEnrollmentConfigurationJoinProgram LECJP = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LC.LeadID);

                        if (LECJP != null) {
                            DueDate = LECJP.TuitionInsuranceDueDateOverride;
                        }

                        if (string.IsNullOrEmpty(DueDate)) {
                            LeadEnrollmentConfiguration.Full LEC = LeadEnrollmentConfiguration.App.GetForLead(LC.LeadID);

                            if (LEC != null) {
                                DueDate = LEC.TuitionInsuranceDueDate;
                            }
                        }
                    }
                }

                // Compares against local DateTime.Now, unlike GetDefaultContractDueDatesFor, which
                // falls back to the UTC date.
                if (DueDate.ToDateTime() <= DateTime.Now) DueDate = DateTime.Now.ToProperString();

                return DueDate;
            }


            /// <summary>
            /// Fills each out value on its own. It first tries the lead's program join overrides,
            /// where a re-enrolling lead takes the re-enrollment date and any other lead the
            /// enrollment date. Next it tries the first enrollment configuration for the lead's
            /// super term, and last today's UTC date. For example, if the join gives an enrollment
            /// date but no tuition date, only the tuition date is taken from the configuration.
            /// </summary>
            public static void GetDefaultContractDueDatesFor(System.Guid LeadID, out string DefaultDueDate, out string TuitionInsuranceDefaultDueDate) {
                DefaultDueDate = null;
                TuitionInsuranceDefaultDueDate = null;

                Lead L = Lead.App.Get(LeadID);

                LeadEnrollmentConfigurationJoinProgram LECJP = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);

                if (LECJP != null) {
                    DefaultDueDate = L.IsReenrollment ? LECJP.ReenrollmentContractDueDateOverride : LECJP.EnrollmentContractDueDateOverride;
                    TuitionInsuranceDefaultDueDate = LECJP.TuitionInsuranceDueDateOverride;
                }

                // The configuration is queried only when at least one value is still missing.
                if (string.IsNullOrEmpty(DefaultDueDate) || string.IsNullOrEmpty(TuitionInsuranceDefaultDueDate)) {
                    List<LeadEnrollmentConfiguration.Full> LECs = LeadEnrollmentConfiguration.App.GetBySuperTermID(L.SuperTermID).PagedData;

                    if (LECs != null) {
                        // Only the first configuration returned for the super term is used, so
                        // which one wins depends on the order GetBySuperTermID returns.
                        LeadEnrollmentConfiguration.Full LEC = LECs.FirstOrDefault();

                        if (LEC != null) {
                            if (string.IsNullOrEmpty(DefaultDueDate))
                                DefaultDueDate = L.IsReenrollment ? LEC.ReenrollmentContractDueDate : LEC.EnrollmentContractDueDate;

                            if (string.IsNullOrEmpty(TuitionInsuranceDefaultDueDate))
                                TuitionInsuranceDefaultDueDate = LEC.TuitionInsuranceDueDate;
                        }
                    }
                }

                // The "yyyy-MM-dd" UTC format here differs from the ToProperString format used by
                // the other methods.
                if (string.IsNullOrEmpty(DefaultDueDate)) DefaultDueDate = DateTime.UtcNow.ToString("yyyy-MM-dd");
                if (string.IsNullOrEmpty(TuitionInsuranceDefaultDueDate)) TuitionInsuranceDefaultDueDate = DateTime.UtcNow.ToString("yyyy-MM-dd");
            }


            /// <summary>
            /// Hides the base GetFull. It loads the record through the base class and then adds the
            /// default due dates, the tuition deposit invoice, the completion flag and the
            /// offline-verification setting. It returns null when the base returns null.
            /// </summary>
            public static new LeadContract.Full GetFull(System.Guid PrimaryKeyID) {
                LeadContract.Full RetVal = GalsanexCrudApplicationLogic<LeadContract, Data.tw_LeadContract, LeadContract.Full, System.Guid, LeadContract.App>.GetFull(PrimaryKeyID);

                if (RetVal != null) {
                    // These initial values are always overwritten by the out parameters.
                    string DefaultDueDate = "";
                    string TuitionInsuranceDefaultDueDate = "";
                    GetDefaultContractDueDatesFor(RetVal.LeadID, out DefaultDueDate, out TuitionInsuranceDefaultDueDate);

                    RetVal.DefaultDueDate = DefaultDueDate;
                    RetVal.TuitionInsuranceDefaultDueDate = TuitionInsuranceDefaultDueDate;

                    if (RetVal.MultiPartFormInstanceID.HasValue) {
                        // The first invoice owned by the contract's form instance is taken as the
                        // tuition deposit invoice.
                        Invoice Invoice = Invoice.App.GetByOwnerID(RetVal.MultiPartFormInstanceID.Value).FirstOrDefault();

                        if (Invoice != null) {
                            RetVal.TuitionDepositInvoiceID = Invoice.InvoiceID;
                            RetVal.TuitionDepositInvoice = Invoice;
                        }

                        MultiPartFormInstance MPFI = MultiPartFormInstance.App.Get(RetVal.MultiPartFormInstanceID.Value);

                        // IsComplete is true only when the instance exists and has a non-empty
                        // CompletedOn. When the contract has no form instance ID, IsComplete is
                        // left as loaded.
                        if(MPFI != null && !string.IsNullOrEmpty(MPFI.CompletedOn))
                            RetVal.IsComplete = true;
                        else
                            RetVal.IsComplete = false;
                    }

                    // A per-client setting, copied onto every full record so the UI can read it.
                    RetVal.OfflineRequiresVerification = ClientSettingBase<bool, ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts>.GetValue();
                }


                return RetVal;
            }


            /// <summary>
            /// Always adds one contract with SingleDueDate first. For "Split" it then divides that
            /// existing contract into two parts using the first and second dates, amounts and
            /// responsible people. Any choice other than "Single" or "Split" adds a validation
            /// error, so the scope is not completed even though AddToLead has already run.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection CreateForUI(System.Guid LeadID, string SingleOrSplitChoice, string SingleDueDate, string FirstDueDate, int? FirstSplitAmount, System.Guid? FirstResponsiblePersonID, string SecondDueDate, int? SecondSplitAmount, System.Guid? SecondResponsiblePersonID, string SelectedRelatedPersonsFirstContract, string SelectedRelatedPersonsSecondContract = null) {
                using (System.Transactions.TransactionScope Transaction = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {
                    Galsanex.Common.Lib.Validation.ValidationResultCollection RetVal = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    System.Guid? FirstLeadContractID = null;

                    ValidateParameter.EnsureGuidIsNotEmpty<LeadContract.App>(LeadID, "LeadID", "CreateForUI", true);


                    // FirstLeadContractID receives the new contract's ID, which is returned to the
                    // caller at the end.
                    RetVal += LeadContract.App.AddToLead(LeadID, SingleDueDate, null, null, out FirstLeadContractID, SelectedRelatedPersonsFirstContract);

                    if (SingleOrSplitChoice == "Split") {
                        // The related-person selections are passed second-then-first, unlike the
                        // date, amount and person arguments.
                        RetVal += LeadContract.App.SplitExistingForUI(LeadID, FirstDueDate, FirstSplitAmount, FirstResponsiblePersonID, SecondDueDate, SecondSplitAmount, SecondResponsiblePersonID, SelectedRelatedPersonsSecondContract, SelectedRelatedPersonsFirstContract);
                    }
                    else if (SingleOrSplitChoice != "Single") {
                        if (string.IsNullOrEmpty(SingleOrSplitChoice)) 
                            RetVal.AddResult("SingleOrSplitChoice", "Please indicate whether this is a Single or Split Contract");
                        else
                            RetVal.AddResult("SingleOrSplitChoice", "The SingleOrSplitChoice choice was not known! (" + SingleOrSplitChoice + ")");
                    }


                    if (RetVal.WasSuccessful) {
                        Transaction.Complete();

                        // The new ID is returned under both "LeadContractID" and "PrimaryKeyID",
                        // so callers can read either key.
                        ParameterDictionary ContractID = new ParameterDictionary("LeadContractID", FirstLeadContractID);
                        ContractID["PrimaryKeyID"] = FirstLeadContractID;
                        RetVal.Data = ContractID;
                    }

                    return RetVal;
                }
            }

            /// <summary>
            /// Writes each line-item opt-in choice into the contract's form data, one record per
            /// line item. A matching record is updated and a missing one is created. Existing
            /// records are looked up in the contract's own instance, but new ones are tied to the
            /// passed MultiPartFormInstanceID and page item. A contract without a form instance
            /// returns Success unchanged.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection ReconcileChoicesForMPFs(System.Guid LeadContractID, System.Guid MultiPartFormInstanceID, System.Guid MultiPartFormPageItemID, Dictionary<System.Guid, bool> Choices) {
                Galsanex.Common.Lib.Validation.ValidationResultCollection RetVal = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                LeadContract LC = LeadContract.App.Get(LeadContractID);

                if (LC.MultiPartFormInstanceID.HasValue) {
                    List<MultiPartFormInstanceData.Full> MPFDs = MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID(LC.MultiPartFormInstanceID.Value).PagedData;

                    foreach (System.Guid LeadContractLineItemID in Choices.Keys) {
                        // The property name is the lookup key, so it must match what
                        // FormPropertyName produced when the record was first written.
                        string pn = FormPropertyName(LeadContractLineItemID);

                        MultiPartFormInstanceData.Full MPFD = MPFDs.Where(x => x.PropertyName == pn).FirstOrDefault();

                        if (MPFD == null) {
                            MPFD = new MultiPartFormInstanceData.Full(MultiPartFormInstanceData.App.New());

                            MPFD.MultiPartFormInstanceID = MultiPartFormInstanceID;
                            MPFD.MultiPartFormPageItemID = MultiPartFormPageItemID;
                            MPFD.PropertyName = pn;
                        }

                        // bool.ToString stores "True" or "False".
                        MPFD.TextValue = Choices[LeadContractLineItemID].ToString();

                        RetVal += MultiPartFormInstanceData.App.Update(MPFD);
                    }
                }

                return RetVal;
            }

            /// <summary>
            /// Produces, for example, "LeadContractLineItemID=" followed by the GUID in its default
            /// hyphenated lowercase form.
            /// </summary>
            private static string FormPropertyName(System.Guid LeadContractLineItemID) {
                return string.Format("LeadContractLineItemID={0}", LeadContractLineItemID);
            }


            /// <summary>
            /// Builds invoice lines in this order: intermediate tuition, tuition, fees, then the
            /// deposit. Optional items the lead did not opt into are skipped, and lines whose total
            /// is zero are dropped. The lines are built for InvoiceID and returned, but none is
            /// saved here.
            /// </summary>
            public static List<InvoiceLineItem> GetInvoiceLineItemsFromSummary(LeadContractSummary Summary, System.Guid InvoiceID) {
                List<InvoiceLineItem> RetVal = new List<InvoiceLineItem>();
                // This instance is used only for its Code, to recognise fees that are due with the
                // deposit.
                FeeDueWithDepositLeadContractLineItemType FeeDueWithDepositLCLIT = new FeeDueWithDepositLeadContractLineItemType();

                if (Summary.TuitionIntermediateSection != null) {
                    foreach (LeadContractLineItem.Full lcli in Summary.TuitionIntermediateSection) {
                        if (lcli.Optional && !lcli.OptedIn) continue;


                        InvoiceLineItem ili = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);

                        ili.Quantity = 1;
                        ili.Rate = lcli.Total;
                        ili.TotalAmount = lcli.Total;
                        ili.AccountingItemID = lcli.AccountingItemID;
                        ili.AccountingClassID = lcli.AccountingClassID;
                        ili.Description = lcli.Title;

                        if (ili.TotalAmount != 0) RetVal.Add(ili);
                    }
                }
                if (Summary.TuitionSection != null) {
                    foreach (LeadContractLineItem.Full lcli in Summary.TuitionSection) {
                        if (lcli.Optional && !lcli.OptedIn) continue;

                        InvoiceLineItem ili = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);

                        ili.Quantity = 1;
                        ili.Rate = lcli.Total;
                        ili.TotalAmount = lcli.Total;
                        ili.AccountingItemID = lcli.AccountingItemID;
                        ili.AccountingClassID = lcli.AccountingClassID;
                        ili.Description = lcli.Title;

                        if (ili.TotalAmount != 0) RetVal.Add(ili);
                    }
                }
                if (Summary.FeesSection != null) {
                    foreach (LeadContractLineItem.Full lcli in Summary.FeesSection) {
                        // Fees due with the deposit are left out of this invoice.
                        if (lcli.LineItemType == FeeDueWithDepositLCLIT.Code) continue;
                        if (lcli.Optional && !lcli.OptedIn) continue;

                        InvoiceLineItem ili = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);

                        ili.Quantity = 1;
                        ili.Rate = lcli.Total;
                        ili.TotalAmount = lcli.Total;
                        ili.AccountingItemID = lcli.AccountingItemID;
                        ili.AccountingClassID = lcli.AccountingClassID;
                        ili.Description = lcli.Title;

                        if (ili.TotalAmount != 0) RetVal.Add(ili);
                    }
                }
                // The condition reduces to: the deposit exists and is either required or opted
                // into.
                if (Summary.ContractDeposit != null && (!Summary.ContractDeposit.Optional || (Summary.ContractDeposit.Optional && Summary.ContractDeposit.OptedIn))) {
                    InvoiceLineItem ili = InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);

                    ili.Quantity = 1;
                    // The deposit becomes a credit line. It uses Summary.ContractDepositTotal
                    // rather than the deposit item's own total, so a total of 500 yields a line of
                    // -500.
                    ili.Rate = Summary.ContractDepositTotal * -1;
                    ili.TotalAmount = Summary.ContractDepositTotal * -1;
                    ili.AccountingItemID = Summary.ContractDeposit.AccountingItemID;
                    ili.AccountingClassID = Summary.ContractDeposit.AccountingClassID;
                    ili.Description = Summary.ContractDeposit.Title;

                    if (ili.TotalAmount != 0) RetVal.Add(ili);
                }

                return RetVal;
            }


            /// <summary>
            /// Finds the newest stored document tagged with this contract ID in its metadata,
            /// ordered by Created descending.
            /// </summary>
            public static System.Guid? GetDocumentIDForPressedLeadContract(System.Guid? LeadContractID) {
                using (PlatformDataContext dc = NewDataContext) {
                    // Matches on the string form of the GUID, so stored values must use the same
                    // lowercase hyphenated format. A null ID is searched as the empty GUID.
                    List<tw_DocumentMetaData> dmds = dc.tw_DocumentMetaDatas.Where(dm => dm.Key == "LeadContractID" && dm.Value == (LeadContractID ?? System.Guid.Empty).ToString()).ToList();

                    return dmds.OrderByDescending(x => x.Created).Select(y => y.DocumentID).FirstOrDefault();
                }
            }
        } // App

        #endregion App

    } // LeadContract

} // Galsanex.Platform.Application

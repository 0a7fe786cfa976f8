/*
 * Defines the actions of the lead contract view as ActionConfiguration properties, each giving a
 * command, a label, selection rules and the method to run. Some actions call a method named by
 * string on LeadContract.App or MultiPartFormInstance.App, while others run inline lambdas against
 * the parameter dictionary p. Several actions are built from another action through Modify,
 * changing only the command, label or selection. The two download actions work in three steps: a
 * templating lambda sets PublicDisplayTitle for the file name, the Method runs a report that
 * returns a PDF, and GetDownloadData turns the result into bytes. Save is replaced with a guard
 * that makes the user confirm before the person on a split contract changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, Data.tw_LeadContract, Guid>
    {
        #region Actions

        /// <summary>
        /// Bulk-adds a contract to every lead listed under WillBeAddedTo, then reconciles the
        /// multi-part form of every contract those leads hold. The editor closes and clears its
        /// dirty state on completion.
        /// </summary>
        public ActionConfiguration DoBulkCreateContracts => new ActionConfiguration { Command = "DOBULKCREATECONTRACTS", Label = LabelConfiguration.TextAndIcon("Create Contracts", "tw-icon-saveandclose"), ResetDirty = true, Close = true, Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.LambdaMethod(p =>
        {

            var rvc = ValidationResultCollection.Success;

            var due_date_override = p.GetValueOr<string>("DueDateOverride", null);

            var required_signatories_choice = p.GetValueOr<string>("BulkAddRequiredSignatoriesChoice", null);

            // The signatories choice is required, and an empty string counts as missing. This
            // check runs before the lead list is read, so a missing choice throws even when no
            // leads were sent.
            if (string.IsNullOrEmpty(required_signatories_choice))
            {
                throw new Exception("Please select whose signatures are required on these contracts. If you plan to add this later, select 'None'.");
            }

            
            var leads = p.GetValueOr<List<Lead.Full>>("WillBeAddedTo", null);

            // With no leads, BulkAddContractToLeads is never called and a success result is
            // returned.
            if(leads == null || leads.Count == 0) { return rvc; }

            List<Guid> lead_ids = leads.Select(x => x.LeadID).ToList();

            rvc += LeadContract.App.BulkAddContractToLeads(lead_ids, due_date_override, required_signatories_choice);

            // Search runs once, after the bulk add, so the new contracts are in the results; each
            // lead's contracts are then filtered in memory. Every matching contract is reconciled,
            // not only new ones: two leads, each with one old and one new contract, give four
            // ReconcileMultiPartForm calls.
            var view = LeadContract.App.Search();

            foreach (var leadid in lead_ids)
            {
                var contracts = view.Where(x => x.LeadID == leadid);

                foreach (var lc in contracts)
                {
                    // Results are added to rvc with +=, so each reconcile result is kept in the
                    // returned collection and the loop goes on to the next contract.
                    rvc += LeadContract.App.ReconcileMultiPartForm(lc.LeadContractID);
                }
            }

            return rvc;
        })};

        /// <summary>
        /// Calls ResetCompletedOrCanceled on LeadContract.App, looked up by name. OperatingOnTypes
        /// lists the three types this call may change, and the view refreshes afterwards.
        /// </summary>
        public ActionConfiguration Reset => new ActionConfiguration {Command = "RESET", Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "ResetCompletedOrCanceled"), CausesDataChange = true, OperatingOnTypes = new List<Type> {typeof(PaymentAppliedToInvoice), typeof(MultiPartFormInstanceJoinPerson), typeof(LeadContract)}, Refresh = true };

        /// <summary>
        /// Calls CreateForUI by name, then resets dirty state and closes the editor.
        /// </summary>
        public ActionConfiguration CreateAndBack => new ActionConfiguration { Command = "CREATEANDBACK", Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "CreateForUI"), ResetDirty = true, Close = true, CausesDataChange = true, OperatingOnTypes = new List<Type>() { typeof(LeadContract) }
        };

        public ActionConfiguration CreateAndContinue => CreateAndBack.Modify(x =>
        {
            x.Command = "CREATEANDCONTINUE";
            // On success the editor switches to EDIT for the new record. It uses the
            // LeadContractID and PrimaryKeyID taken from the create result. Close must be reset
            // to false because CreateAndBack closes.
            x.OnSuccessChangeToCommand = "EDIT";
            x.Close = false;
            x.Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
            x.ApplyParametersOnReturn = new List<string>()
            {
                "LeadContractID", "PrimaryKeyID"
            };
        });


        /// <summary>
        /// Calls SplitExistingForUI by name on the selected contract, then closes the editor.
        /// </summary>
        public ActionConfiguration SplitAndBack => new ActionConfiguration
        {
            Command = "SPLITANDBACK",
            Label = LabelConfiguration.TextAndIcon("Split and Back", "tw-icon-saveandclose"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(LeadContract.App),
                "SplitExistingForUI"),
            ResetDirty = true,
            Close = true,
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>()
            {
                typeof(LeadContract)
            }
        };

        /// <summary>
        /// Adds LeadPhaseView to the base Save's operating types and replaces its method. The new
        /// method checks a change of responsible person on a split contract before it calls Update.
        /// </summary>
        public override ActionConfiguration Save => base.Save.Modify(a =>
        {
            a.OperatingOnTypes.Add(typeof(LeadPhaseView));
            a.Method = MethodConfiguration.LambdaMethod(p =>
            {
                ValidationResultCollection rvc = ValidationResultCollection.Success;

                // A missing LeadID throws before any lookup, because `?? throw` turns a null into
                // the exception.
                Guid lead_id = p.GetValueOr<Guid?>("LeadID", null) ?? throw new Exception("Unable to find Lead Record"); ;
                Guid? responsible_person_id = p.GetValueOr<Guid?>("ResponsiblePersonID", null);
                Guid? lead_contract_id = p.GetValueOr<Guid?>("LeadContractID", null);

                // The double negative means this throws when LeadContractID is null.
                if (!(lead_contract_id != null))
                {
                    throw new Exception("A LeadContractID was not provided!");
                }

                // Loads every contract on the lead. curr_lc is the one being saved, and other_lc
                // is the first contract with a different ID, which is the other half of a split.
                PagedResult<LeadContract.Full> current_leads = LeadContract.App.GetByLeadID(lead_id);

                LeadContract.Full curr_lc = current_leads.Where(x => x.LeadContractID == lead_contract_id.Value).FirstOrDefault();
                LeadContract.Full other_lc = current_leads.Where(x => x.LeadContractID != lead_contract_id.Value).FirstOrDefault();

                // The guard applies only when the lead has more than one contract and the
                // responsible person is changing. Example: contract A is held by X and contract B
                // by Y. Saving A with Y throws, while saving A with Z goes on to the confirmation
                // step.
                if (current_leads != null && current_leads.TotalRecords > 1 && curr_lc.ResponsiblePersonID != responsible_person_id)
                {
                    if (other_lc.ResponsiblePersonID == responsible_person_id)
                    {
                        throw new Exception("Unable to save new 'Claimed By' person because they are already assigned to the other half of this split contract!");
                    }

                    // A confirmation is asked for only when the contract already has a person;
                    // claiming an unassigned half skips the warning.
                    if (curr_lc.ResponsiblePersonID != null)
                    {
                        var confirm = p.GetValueOr<bool?>("Confirmed", null);

                        // On the first save Confirmed is absent, so a warning is returned and no
                        // update happens. Once the client sends Confirmed back, this branch is
                        // skipped and the save reaches Update.
                        if (!confirm.HasValue)
                        {
                            string a = "";

                            // A null new person means the current person is being removed, so the
                            // warning explains the lost access. Otherwise the warning explains
                            // what the new person will be able to see.
                            if (responsible_person_id == null)
                            {
                                a += "The PREVIOUS person assigned will lose ALL ACCESS to the contract and the responses they may have already submitted.";
                            }
                            else
                            {
                                a += "This NEW person will now have access to all RESPONSES and FINANCIAL DATA on this contract.";
                            }

                            rvc +=
                            new ValidationResult
                            {
                                ResultWarningLevel =
                                    ValidationResult.ValidateResultWarningLevelEnum.OnSaveShowUserAlert,
                                Message = "******** WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! ******** ****************************************************************************************** You are attempting to change the 'Claimed By' person on a Split Contract! " + a + " Are you sure you want to proceed?"
                            };
                            return rvc;
                        }
                    }
                    
                }

                if (rvc.WasSuccessful)
                {
                    // Update gets the whole parameter dictionary p, and its result is returned as
                    // the action's result.
                    return LeadContract.App.Update(lead_contract_id.Value, p);
                }
                else
                {
                    return rvc;
                }

            });
        });

        /// <summary>
        /// Only the operating types change here; the method stays the one from the base
        /// SaveAndClose.
        /// </summary>
        public override ActionConfiguration SaveAndClose => base.SaveAndClose.Modify(a =>
        {
            a.OperatingOnTypes.Add(typeof(LeadPhaseView));
        
        });


        /// <summary>
        /// A grid version of DownloadAsPdf that allows more than one selected row. DownloadAsPdf's
        /// Method reads the selected rows under the key DownloadFromGrid when no single
        /// MultiPartFormInstanceID is given.
        /// </summary>
        public ActionConfiguration DownloadFromGrid => DownloadAsPdf.Modify(a =>
        {
            a.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
            a.Command = "DOWNLOADFROMGRID";
        });


        /// <summary>
        /// A grid version of DownloadSummary that allows more than one selected row; its rows are
        /// read under the key DownloadSummaryFromGrid.
        /// </summary>
        public ActionConfiguration DownloadSummaryFromGrid => DownloadSummary.Modify(a =>
        {
            a.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
            a.Command = "DOWNLOADSUMMARYFROMGRID";
        });

        /// <summary>
        /// Runs MultiPartFormsReport as an unofficial PDF for one form instance or for several
        /// selected in the grid. The file name is filled from PublicDisplayTitle.
        /// </summary>
        public ActionConfiguration DownloadAsPdf => new ActionConfiguration
        {
            Command = "DOWNLOADASPDF",
            Label = LabelConfiguration.TextAndIcon("Download Unofficial Contract Cop&#121;", "tw-icon-download"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf",
            GetDownloadData = (result) =>
            {

                // The byte array returned by Method arrives in result.List; `as` gives null if it
                // holds anything else.
                var file = result.List as byte[];
                return file;
            },
            IsFileDownload = true,
            DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
            {
                // With one instance, the title comes from the first request's PublicDisplayTitle,
                // or from MPFHelper when there are no requests. Without an instance, the fixed
                // title gives the file name "Unofficial_Copy_Contracts.pdf".
                var multi_part_form_instance_id = p.GetValueOr("MultiPartFormInstanceID", (Guid?) null);
                if (multi_part_form_instance_id.HasValue)
                {
                    var responses = MultiPartFormRequest.App
                        .GetByMultiPartFormInstanceID(multi_part_form_instance_id.Value).PagedData;
                    if (responses != null && responses.Count > 0)
                    {
                        p["PublicDisplayTitle"] = responses.FirstOrDefault().PublicDisplayTitle;
                    }
                    else
                    {
                        p["PublicDisplayTitle"] = MPFHelper.DeriveTitleForDirectConnectedInstance(multi_part_form_instance_id.Value);
                    }
                }
                else
                {
                    p["PublicDisplayTitle"] = "Contracts";
                }
                return p;
            }),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var report_type =
                    typeof(Reporting.ReportNew.MultiPartForms.MultiPartFormsReport).GetFullName();
                var args = new ParameterDictionary();
                var multi_part_form_instance_id = p.GetValueOr("MultiPartFormInstanceID", (Guid?)null);
                // Without a single ID, the instance IDs are collected from the selected grid rows.
                // Rows that have none are skipped, and if no IDs are found the action throws.
                if (!multi_part_form_instance_id.HasValue)
                {
                    var list_of_contracts_to_print = p.GetValueAsListOrNull<ParameterDictionary>("DownloadFromGrid");

                    var multi_part_list_of_contracts_to_print = new List<Guid>();

                    if (list_of_contracts_to_print != null)
                    {
                        foreach (var list_of_contract_to_print in list_of_contracts_to_print)
                        {
                            var id = list_of_contract_to_print.GetValueOr("MultiPartFormInstanceID", (Guid?)null);
                            if (id.HasValue) multi_part_list_of_contracts_to_print.Add(id.Value);
                        }
                    }

                    if (multi_part_list_of_contracts_to_print.Count < 1)
                    {
                        throw new Exception("There were no Multi Page Forms for the Contracts.");
                    }

                    args["MultiPartFormInstanceIDList"] = multi_part_list_of_contracts_to_print;
                }
                else
                {
                    // A single instance is passed under MultiPartFormInstanceID, while the grid
                    // case uses MultiPartFormInstanceIDList.
                    args["MultiPartFormInstanceID"] = multi_part_form_instance_id;
                }

                args["ReportType"] = report_type;
                // IsUnofficial is set only in this action; DownloadSummary does not pass it.
                args["IsUnofficial"] = true;

                var document = DevExpressReportHelper.RunReportAndReturnPDF(report_type, args);

                return document;
            })
        };


        /// <summary>
        /// Works like DownloadAsPdf but runs LeadContractSummaryReport. The file name has no
        /// prefix, and the fallback title is "Contract Summaries".
        /// </summary>
        public ActionConfiguration DownloadSummary => new ActionConfiguration
        {
            Command = "DOWNLOADSUMMARY",
            Label = LabelConfiguration.TextAndIcon("Download Unofficial Summary Cop&#121;", "tw-icon-download"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            DownloadFilename = "{{PublicDisplayTitle}}.pdf",
            GetDownloadData = (result) =>
            {
                
                var file = result.List as byte[];
                return file;
            },
            IsFileDownload = true,
            DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
            {
                var multi_part_form_instance_id = p.GetValueOr("MultiPartFormInstanceID", (Guid?)null);
                if (multi_part_form_instance_id.HasValue)
                {
                    // The title lookup matches DownloadAsPdf: first request title, then the
                    // MPFHelper title for an instance with no requests.
                    var responses = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(multi_part_form_instance_id.Value).PagedData;
                    if (responses != null && responses.Count > 0)
                    {
                        p["PublicDisplayTitle"] = responses.FirstOrDefault().PublicDisplayTitle;
                    }
                    else
                    {
                        p["PublicDisplayTitle"] = MPFHelper.DeriveTitleForDirectConnectedInstance(multi_part_form_instance_id.Value);
                    }
                }
                else
                {
                    p["PublicDisplayTitle"] = "Contract Summaries";
                }
                return p;
            }),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var report_type = (typeof(Reporting.ReportNew.Leads.LeadContractSummaryReport)).GetFullName();
                var args = new ParameterDictionary();
                var multi_part_form_instance_id = p.GetValueOr("MultiPartFormInstanceID", (Guid?) null);
                if (!multi_part_form_instance_id.HasValue)
                {
                    // The rows are read under DownloadSummaryFromGrid, the key that matches the
                    // grid variant of this action.
                    var list_of_contracts_to_print =
                        p.GetValueAsListOrNull<ParameterDictionary>("DownloadSummaryFromGrid");

                    var multi_part_list_of_contracts_to_print = new List<Guid>();

                    if (list_of_contracts_to_print != null)
                    {
                        foreach (var list_of_contract_to_print in list_of_contracts_to_print)
                        {
                            var id = list_of_contract_to_print.GetValueOr("MultiPartFormInstanceID", (Guid?) null);
                            if (id.HasValue) multi_part_list_of_contracts_to_print.Add(id.Value);
                        }
                    }

                    if (multi_part_list_of_contracts_to_print.Count < 1)
                    {
                        throw new Exception("There were no Multi Page Forms for the Contracts.");
                    }

                    args["MultiPartFormInstanceIDList"] = multi_part_list_of_contracts_to_print;
                }
                else
                {
                    args["MultiPartFormInstanceID"] = multi_part_form_instance_id;
                }

                args["ReportType"] = report_type;
                
                var document = DevExpressReportHelper.RunReportAndReturnPDF(report_type, args);

                return document;
            })
        };



        /// <summary>
        /// Calls ClaimForLeadContract on MultiPartFormInstance.App, looked up by name. Unlike the
        /// other actions it sets no Selection, and it refreshes after the data change.
        /// </summary>
        public ActionConfiguration Claim => new ActionConfiguration
        {
            Command = "CLAIM",
            OperatingOnTypes = new List<Type> { typeof(MultiPartFormInstance) },
            CausesDataChange = true,
            Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "ClaimForLeadContract"),
            Label = LabelConfiguration.TextAndIcon("Claim", "tw-icon-saveandcontinue"),
            Refresh = true
        };


        /// <summary>
        /// Derives from DownloadOfficialCopy with its own command. The label comes from the
        /// LabelForDownload placeholder instead of fixed text.
        /// </summary>
        public ActionConfiguration DownloadInGrid => DownloadOfficialCopy.Modify(x =>
        {
            x.Command = "DOWNLOADINGRID";
            x.Label = LabelConfiguration.TextOnly("{{LabelForDownload}}");
        });

        #endregion

    }
}

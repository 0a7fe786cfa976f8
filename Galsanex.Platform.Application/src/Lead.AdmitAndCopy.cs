/*
 * Loads a lead prepared for the admit and enroll screens, and copies a lead with chosen related
 * records into another academic year and program. GetFullForAdmit and GetFullForEnroll both fetch
 * the full lead and preselect the earliest-beginning term of its super term that is linked to its
 * program and has not ended by the client's current date. Admit also sets Enroll, and enroll also
 * attaches the lead's picture as a data URI. Copy validates its two targets and reads the source
 * records it needs before opening a read-committed transaction. It then writes the new lead and
 * its children in order, accumulating results, and completes the transaction only if the final
 * result is successful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using System.Net.NetworkInformation;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, ITitleExpression<tw_Lead>
    {
        #region "Application Layer"

        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, System.Guid, Lead.App>
        {
            /// <summary>
            /// Returns null when the lead does not exist; otherwise the lead's TermID and Enroll
            /// stay as loaded unless a matching term is found.
            /// </summary>
            public static Full GetFullForAdmit(Guid LeadID)
            {
                var result = Lead.App.GetFull(LeadID);
                if (result != null)
                {
                    
                    // Candidate terms are those of the lead's super term; with none, the
                    // term-program links are never read.
                    var terms = Term.App.GetBySuperTermID(result.SuperTermID, null).PagedData;
                    if (terms != null && terms.Count > 0)
                    {
                        var tjps = TermJoinProgram.App.GetByProgramID(result.ProgramID, null).PagedData;
                        if (tjps != null && tjps.Count > 0)
                        {
                            var tjp_ids = tjps.Select(x => x.TermID);
                            // Term end dates are compared as strings against this value, so the
                            // filter depends on both sides using the same sortable text format; an
                            // EndDate equal to it still passes because of the >= 0 test.
                            var client_now = Extension.MakeStartDate(ClientSettingsHelper.ClientNow()).ToProperString();
                            // For example, with term A linked and already ended, term B linked and
                            // beginning in September, and term C beginning in March but not linked
                            // to the program, only B survives, so B becomes the selected term.
                            terms = terms.Where(x => tjp_ids.Contains(x.TermID)).Where(x => String.Compare(x.EndDate, client_now) >= 0).OrderBy(x => x.BeginDate).ToList();
                            if (terms.Count > 0)
                            {
                                var term = terms.FirstOrDefault();
                                result.TermID = term.TermID;
                                // Enroll is set to true only when a term was chosen; otherwise it
                                // keeps the value GetFull returned.
                                result.Enroll = true;
                            }
                        }
                    }
                }
                return result;
            }
            /// <summary>
            /// Uses the same term selection as GetFullForAdmit but leaves Enroll untouched, and
            /// also fills PictureData.
            /// </summary>
            public static Full GetFullForEnroll(Guid LeadID)
            {
                var result = Lead.App.GetFull(LeadID);
                if (result != null)
                {
                    var terms = Term.App.GetBySuperTermID(result.SuperTermID, null).PagedData;
                    if (terms != null && terms.Count > 0)
                    {
                        var tjps = TermJoinProgram.App.GetByProgramID(result.ProgramID, null).PagedData;
                        if (tjps != null && tjps.Count > 0)
                        {
                            var tjp_ids = tjps.Select(x => x.TermID);
                            var client_now = Extension.MakeStartDate(ClientSettingsHelper.ClientNow()).ToProperString();
                            terms = terms.Where(x => tjp_ids.Contains(x.TermID)).Where(x => String.Compare(x.EndDate, client_now) >= 0).OrderBy(x => x.BeginDate).ToList();
                            if (terms.Count > 0)
                            {
                                var term = terms.FirstOrDefault();
                                result.TermID = term.TermID;
                            }
                        }
                    }

                    // Checks only whether any picture exists for the lead; the data string itself
                    // is built by GetFullURIDataSrc from the lead ID.
                    var p = (from x in Picture.App.GetByParentID(LeadID, null)
                             select x
                                ).FirstOrDefault();
                    if (p != null)
                    {
                        result.PictureData = Picture.App.GetFullURIDataSrc(LeadID);
                    }
                }
                return result;
            }
            /// <summary>
            /// Each Copy flag turns on one group of related records; the lead itself, its metadata
            /// values, notes, status logs and person links are copied every time.
            /// </summary>
            public static ValidationResultCollection Copy(Guid LeadID, Guid? CopyToSuperTermID, Guid? CopyToProgramID, bool CopyInquiry, bool CopyApplication, bool CopyContract, bool CopyTasks, bool CopyEmails)
            {
                // Results from each step are added onto rc, and WasSuccessful then gates the later
                // steps.
                ValidationResultCollection rc = ValidationResultCollection.Success;

                // Both missing targets are reported together because there is no early return, and
                // the .Value reads below rely on both being present.
                if (CopyToSuperTermID == null) rc.AddResult("CopyToSuperTermID", "Please indicate the Academic Year for this copy");
                if (CopyToProgramID == null) rc.AddResult("CopyToProgramID", "Please indcate the program for this copy");

                if (rc.WasSuccessful)
                {
                    // cache the source 
                    var lead = Lead.App.Get(LeadID);
                    // These fetched log objects are later rewritten in place and saved as the
                    // copy's logs.
                    var status_logs = LeadStatusLog.App.GetByLeadID(LeadID, null);
                    var persons = LeadJoinPerson.App.GetByLeadID(LeadID, null).PagedData;

                    // contract_cfg is the enrollment configuration of the source year and program,
                    // and target_cfg is that of the destination; both use the source lead's
                    // IsReenrollment.
                    var contract_cfg = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, lead.ProgramID, lead.IsReenrollment);
                    var target_cfg = LeadEnrollmentConfigurationJoinProgram.App.GetFor(CopyToSuperTermID.Value, CopyToProgramID.Value, lead.IsReenrollment);

                    // When CopyTasks is false or no templates are found, an empty list is used so
                    // the ID list below is never null.
                    var task_templates = CopyTasks ? TaskTemplate.App.GetAllForLeadProgramAndSuperTerm(CopyToProgramID.Value, CopyToSuperTermID.Value, lead.IsReenrollment) : null;
                    if (task_templates == null)
                    {
                        task_templates = new List<TaskTemplate>();
                    }

                    var task_template_ids = task_templates.Select(x => x.TaskTemplateID).ToList();

                    var existing_tasks = CopyTasks ? Task.App.GetAllForParent(LeadID) : null;

                    // All source reads happen before the transaction opens, so only writes run
                    // inside it.
                    var inquiry = CopyInquiry ? LeadInquiry.App.GetSingleForLead(LeadID) : null;
                    var application = CopyApplication ? LeadApplication.App.GetSingleForLead(LeadID) : null;
                    var contracts = CopyContract ? LeadContract.App.GetByLeadID(LeadID, null).PagedData : null;
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        var new_lead = Lead.App.New();
                        // All values are copied from the source before the new ID and targets
                        // replace them.
                        new_lead.CopyProperties(lead);
                        new_lead.LeadID = Guid.NewGuid();
                        // When the copy stays in the same academic year, the first name gets a
                        // suffix, so "Ana" becomes "Ana - Copy"; a different year keeps the name
                        // unchanged.
                        if (lead.SuperTermID == CopyToSuperTermID)
                        {
                            new_lead.Firstname = new_lead.Firstname + " - Copy";
                        }
                        new_lead.ProgramID = CopyToProgramID.Value;
                        new_lead.SuperTermID = CopyToSuperTermID.Value;
                        // The new lead must be saved first because every child copy below points
                        // at new_lead.LeadID.
                        rc += Update(new_lead);
                        if (rc.WasSuccessful)
                        {
                            // Metadata values and notes are attached by parent ID and the lead's
                            // system class ID.
                            rc += MetaDataValue.App.CopyTo(LeadID, new_lead.LeadID, new_lead.GetSystemClassId());
                        }
                        if (rc.WasSuccessful)
                        {
                            rc += Note.App.CopyTo(LeadID, new_lead.LeadID, new_lead.GetSystemClassId());
                        }

                        if (rc.WasSuccessful)
                        {
                            if (status_logs != null)
                            {
                                // Each log gets a fresh ID and the new lead ID before saving, and
                                // the loop stops at the first failed save.
                                foreach (var sl in status_logs)
                                {
                                    sl.LeadID = new_lead.LeadID;
                                    sl.LeadStatusLogID = System.Guid.NewGuid();
                                    rc += LeadStatusLog.App.Update(sl);
                                    if (!rc.WasSuccessful) break;
                                }
                            }
                        }
                        if (rc.WasSuccessful)
                        {
                            if (persons != null)
                            {
                                foreach (var p in persons)
                                {
                                    // Person links are rebuilt as new objects from the fetched
                                    // ones rather than reusing them.
                                    var ljp = new LeadJoinPerson();
                                    ljp.CopyProperties(p);
                                    ljp.LeadJoinPersonID = System.Guid.NewGuid();
                                    ljp.LeadID = new_lead.LeadID;
                                    rc += LeadJoinPerson.App.Update(ljp);
                                    if (!rc.WasSuccessful) break;
                                }
                            }
                        }
                        if (rc.WasSuccessful)
                        {
                            if (CopyInquiry)
                            {
                                if (inquiry != null)
                                {
                                    var new_inquiry = LeadInquiry.App.New();
                                    new_inquiry.CopyProperties(inquiry);
                                    new_inquiry.LeadID = new_lead.LeadID;
                                    new_inquiry.LeadInquiryID = System.Guid.NewGuid();
                                    rc += LeadInquiry.App.Update(new_inquiry);
                                    // Returning here leaves the using block before ts.Complete is
                                    // called.
                                    if (!rc.WasSuccessful) return rc;

                                    // Form values are carried over only when both configurations
                                    // name the same group; for example, source group G1 and target
                                    // G1 copies them, while target G2 or a missing group on either
                                    // side skips them.
                                    if (contract_cfg.InquiryMetaDataGroupID.HasValue && 
                                        target_cfg.InquiryMetaDataGroupID.HasValue &&
                                        contract_cfg.InquiryMetaDataGroupID.Value == target_cfg.InquiryMetaDataGroupID.Value)
                                    {
                                        // Values are copied from the source inquiry ID to the new
                                        // inquiry ID.
                                        rc += MetaDataValue.App.CopyTo(inquiry.LeadInquiryID, new_inquiry.LeadInquiryID, new_inquiry.GetSystemClassId());
                                    }
                                }
                            }
                            if (CopyApplication)
                            {
                                if (application != null)
                                {
                                    var new_application = LeadApplication.App.New();
                                    new_application.CopyProperties(application);
                                    new_application.LeadID = new_lead.LeadID;
                                    new_application.LeadApplicationID = System.Guid.NewGuid();
                                    rc += LeadApplication.App.Update(new_application);
                                    // As with the inquiry, a failed save returns before the
                                    // transaction is completed.
                                    if (!rc.WasSuccessful) return rc;
                                    if (contract_cfg.ApplicationMetaDataGroupID.HasValue &&
                                        target_cfg.ApplicationMetaDataGroupID.HasValue &&
                                        contract_cfg.ApplicationMetaDataGroupID.Value == target_cfg.ApplicationMetaDataGroupID.Value)
                                    {
                                        rc += MetaDataValue.App.CopyTo(application.LeadApplicationID, new_application.LeadApplicationID, new_application.GetSystemClassId());
                                    }
                                    // The multi-part form data follows the same rule: it is copied
                                    // only when source and target configurations use the same
                                    // form.
                                    if (contract_cfg.ApplicationMultiPartFormID.HasValue &&
                                        target_cfg.ApplicationMultiPartFormID.HasValue &&
                                        contract_cfg.ApplicationMultiPartFormID.Value == target_cfg.ApplicationMultiPartFormID.Value)
                                    {
                                        rc += LeadApplication.App.CopyMPFTo(application.LeadApplicationID, new_application.LeadApplicationID);
                                    }
                                }
                            }
                            if (CopyContract)
                            {
                                if (contracts != null && contracts.Count > 0)
                                {
                                    // Each contract is saved, then its form values, multi-part
                                    // form and line items are copied onto the new contract ID.
                                    foreach (var contract in contracts)
                                    {
                                        var new_contract = LeadContract.App.New();
                                        new_contract.CopyProperties(contract);
                                        new_contract.LeadID = new_lead.LeadID;
                                        new_contract.LeadContractID = Guid.NewGuid();
                                        rc += LeadContract.App.Update(new_contract);
                                        if (!rc.WasSuccessful) return rc;

                                        // A contract's form values are the application's,
                                        // cascaded onto it (LeadContract.App), so they follow the
                                        // application group.
                                        if (contract_cfg.ApplicationMetaDataGroupID.HasValue &&
                                            target_cfg.ApplicationMetaDataGroupID.HasValue &&
                                            contract_cfg.ApplicationMetaDataGroupID.Value == target_cfg.ApplicationMetaDataGroupID.Value)
                                        {
                                            rc += MetaDataValue.App.CopyTo(contract.LeadContractID, new_contract.LeadContractID, new_contract.GetSystemClassId());
                                        }
                                        // The contract's multi-part form is compared through its
                                        // own ContractMultiPartFormID, separately from the
                                        // application's.
                                        if (contract_cfg.ContractMultiPartFormID.HasValue &&
                                            target_cfg.ContractMultiPartFormID.HasValue &&
                                            contract_cfg.ContractMultiPartFormID.Value == target_cfg.ContractMultiPartFormID.Value)
                                        {
                                            rc += LeadContract.App.CopyMPFTo(contract.LeadContractID, new_contract.LeadContractID);
                                        }
                                        // Line items are copied only if everything up to this
                                        // point succeeded.
                                        if (rc.WasSuccessful)
                                        {
                                            rc += LeadContractLineItem.App.Copy(contract.LeadContractID, new_contract.LeadContractID, new_contract.GetSystemClassId());
                                        }
                                    }
                                }
                            }
                            if (CopyEmails)
                            {
                                // Emails are copied by parent ID and the new lead's system class
                                // ID.
                                rc += Email.App.CopyTo(LeadID, new_lead.LeadID, new_lead.GetSystemClassId());
                            }

                            if (CopyTasks && existing_tasks != null)
                            {
                                // copy the tasks whose templates apply to the copy target.
                                foreach (var et in existing_tasks)
                                {
                                    // Only tasks created from a template that applies to the
                                    // target program and super term are copied; tasks with no
                                    // template ID are skipped.
                                    if (et.CreatedFromTaskTemplateID != null && task_template_ids.Contains(et.CreatedFromTaskTemplateID.Value))
                                    {
                                        var task = new Task();
                                        task.CopyProperties(et);
                                        task.TaskID = Guid.NewGuid();
                                        task.ParentID = new_lead.LeadID;
                                        // The copied task is re-parented onto the new lead by both
                                        // its ID and its system class.
                                        task.ParentSystemClassID = new_lead.GetSystemClassId();
                                        // The task is saved from its values as a dictionary with
                                        // the ExplicitModifiables entry set to true.
                                        var updateArgs = new ParameterDictionary(task.AsDictionary());
                                        updateArgs["ExplicitModifiables"] = true;
                                        rc += Task.App.Update(task.TaskID, updateArgs);
                                    }
                                }
                            }
                        }
                        // Any failed step leaves the transaction uncompleted when the using block
                        // disposes it.
                        if (rc.WasSuccessful) ts.Complete();
                    }
                }

                // The accumulated result is returned, with validation messages for the missing
                // targets or results from the failed save steps.
                return rc;
            }
        }
        #endregion

    }
}

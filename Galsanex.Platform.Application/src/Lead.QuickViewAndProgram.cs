/*
 * Builds a read-only quick view of a lead and moves a lead to another program or academic year.
 * GetQuickViewShape starts from the full lead record and adds related people with their notes,
 * newest-first notes and metadata questions for the inquiry, application and contract stages, and
 * other leads that share a person, which come from GetRelatedLeads. Both change methods first
 * check that an enrollment configuration exists for the target and then run their verification
 * step. Inside one read-committed transaction they cancel open template-created tasks that the new
 * workflow does not include, save the lead and add a note. The transaction commits only when every
 * step succeeds, and all outcomes are gathered in a ValidationResultCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Resources;


namespace Galsanex.Platform.Application
{
    #region Class Lead
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, Common.Lib.Application.ITitleExpression<tw_Lead>
    {
        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>
        {
            #region Methods and Functions

            /// <summary>
            /// A section is filled only when its source record exists, so a lead without an
            /// inquiry, application or contract leaves those properties unset on the returned
            /// shape.
            /// </summary>
            public static QuickViewShape GetQuickViewShape(Guid LeadID)
            {
                Full lead = Lead.App.GetFullForEdit(LeadID);

                QuickViewShape ret = new QuickViewShape();
                ret.CopyProperties(lead);

                List<LeadJoinPerson.Full> related_people = LeadJoinPerson.App.GetFullByLeadID(LeadID);
                if (related_people != null)
                {
                    foreach (LeadJoinPerson.Full rel_per in related_people)
                    {
                        // Notes are looked up by PersonID, so each related person carries the
                        // person's own notes, not notes on the join row; unlike the lead and stage
                        // notes, they are not reordered by Created.
                        rel_per.Notes = Note.App.FillDisplay(Note.App.GetByParentID(rel_per.PersonID, null).PagedData);
                    }
                    ret.RelatedPeople = related_people;
                }

                // The configuration is fetched once and decides which question groups (lead,
                // inquiry, application) are shown; when it is null, no questions are added at any
                // stage.
                LeadEnrollmentConfigurationJoinProgram conf = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);

                List<Note.Full> lead_notes = Note.App.GetByParentID(LeadID, null).PagedData;
                if (lead_notes != null)
                {
                    // Sorted by Created descending so the newest note comes first before
                    // FillDisplay prepares them.
                    ret.LeadNotes = Note.App.FillDisplay(lead_notes.OrderByDescending(x => x.Created).ToList());
                }

                if (conf != null && conf.LeadMetaDataGroupID != null)
                {
                    // The lead's saved metadata values go to the display call with the configured
                    // question group, so the questions are built with this lead's stored values.
                    ParameterDictionary parms = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(LeadID));
                    List<MetaDataGroupItem.Full> questions = MetaDataGroup.App.GetItemsForDisplayForParent(conf.LeadMetaDataGroupID.Value, LeadID, parms, false);
                    ret.LeadQuestions = questions;
                }

                LeadInquiry.Full inquiry = LeadInquiry.App.GetSingleForLead(LeadID);
                if (inquiry != null)
                {
                    List<Note.Full> inquiry_notes = Note.App.GetByParentID(inquiry.LeadInquiryID, null).PagedData;
                    if (inquiry_notes != null)
                    {
                        ret.InquiryNotes = Note.App.FillDisplay(inquiry_notes.OrderByDescending(x => x.Created).ToList());
                    }
                    if (conf != null && conf.InquiryMetaDataGroupID != null)
                    {
                        // Here the values are read for the inquiry record, while LeadID is still
                        // passed as the parent to the display call.
                        ParameterDictionary parms = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(inquiry.LeadInquiryID));
                        List<MetaDataGroupItem.Full> questions = MetaDataGroup.App.GetItemsForDisplayForParent(conf.InquiryMetaDataGroupID.Value, LeadID, parms, false);
                        ret.InquiryQuestions = questions;
                    }
                }

                LeadApplication.Full application = LeadApplication.App.GetSingleForLead(LeadID);
                if (application != null)
                {
                    List<Note.Full> application_notes = Note.App.GetByParentID(application.LeadApplicationID, null).PagedData;
                    if (application_notes != null)
                    {
                        ret.ApplicationNotes = Note.App.FillDisplay(application_notes.OrderByDescending(x => x.Created).ToList());
                    }
                    if (conf != null && conf.ApplicationMetaDataGroupID != null)
                    {
                        ParameterDictionary parms = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(application.LeadApplicationID));
                        List<MetaDataGroupItem.Full> questions = MetaDataGroup.App.GetItemsForDisplayForParent(conf.ApplicationMetaDataGroupID.Value, LeadID, parms, false);
                        ret.ApplicationQuestions = questions;
                    }
                    // CompletedOn is copied only when an application exists, so no application
                    // means no completion date on the shape.
                    ret.ApplicationCompletedOn = application.CompletedOn;
                }

                LeadContract.Full contract = LeadContract.App.GetSingleForLead(LeadID);
                if (contract != null)
                {
                    List<Note.Full> contract_notes = Note.App.GetByParentID(contract.LeadContractID, null).PagedData;
                    if (contract_notes != null)
                    {
                        ret.ContractNotes = Note.App.FillDisplay(contract_notes.OrderByDescending(x => x.Created).ToList());
                    }
                    ret.ContractCompletedOn = contract.CompletedOn;
                }

                // Passing null asks for related leads with no extra modifier; an empty result
                // leaves RelatedLeads unset rather than an empty list.
                PagedResult<Lead.Full> related_leads = GetRelatedLeads(LeadID, null);
                if (related_leads != null && related_leads.Count > 0)
                {
                    ret.RelatedLeads = related_leads.OrderByDescending(x => x.DateOfLead).ToList();
                }

                return ret;
            }

            /// <summary>
            /// Finds other leads that share at least one person with this lead. The inner subquery
            /// collects the PersonIDs linked to LeadID; the middle one collects LeadIDs of join
            /// rows for those people, excluding LeadID itself. For example, lead A linked to P1 and
            /// P2, B linked to P2 and C linked to P3 returns only B. Contains filters rows, so a
            /// lead sharing two people still appears once.
            /// </summary>
            public static PagedResult<Lead.Full> GetRelatedLeads(Guid LeadID, QueryModifier modifier = null)
            {

                using (PlatformDataContext ctx = Lead.NewDataContext)
                {
                    var query = from i in App.search_query(ctx, modifier)
                                where ctx.tw_LeadJoinPersons.Where(i2 => ctx.tw_LeadJoinPersons.Where(ij => ij.LeadID == LeadID).Select(ij => ij.PersonID).Contains(i2.PersonID) && i2.LeadID != LeadID).Select(i2 => i2.LeadID).Contains(i.LeadID)
                                select i;
                    // Apply runs inside the using block, while the data context is still open.
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Returns null when the lead has no configuration, the configuration has no success
            /// template, or the template is not found.
            /// </summary>
            public static String GetSuccessTextFor(Guid LeadID)
            {
                LeadEnrollmentConfigurationJoinProgram lcp = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                if (lcp == null) return null;

                if (lcp.SuccessTemplateID != null)
                {
                    Template t = Template.App.Get(lcp.SuccessTemplateID.Value);
                    if (t != null) return t.TemplateText;
                }
                return null;
            }

            /// <summary>
            /// Order matters: input check, target configuration, current configuration,
            /// verification, then the transaction. Every failure before the transaction returns
            /// without writing anything.
            /// </summary>
            public static ValidationResultCollection ChangeProgramForLead(Guid LeadID, Guid? NewProgramID)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                if (!NewProgramID.HasValue)
                {
                    ret.AddResult("NewProgramID", "Please select the new program");
                    return ret;
                }

                Program new_program = Program.App.Get(NewProgramID.Value);
                Lead lead = Lead.App.Get(LeadID);

                Program old_program = Program.App.Get(lead.ProgramID);
                // The target configuration is keyed by the lead's current academic year, the new
                // program and the reenrollment flag, so a program only counts as available if it
                // is configured for that year.
                LeadEnrollmentConfigurationJoinProgram new_config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, NewProgramID.Value, lead.IsReenrollment);
                if (new_config == null)
                {
                    ret.AddResult("NewProgramID", String.Format("The Program cannot be changed because the new Program ({0}) does not have a configuration setup for the Academic Year and Program.", new_program.Title));
                    return ret;
                }

                LeadEnrollmentConfigurationJoinProgram old_config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                // A missing current configuration is treated as a setup error and thrown rather
                // than returned as a validation result.
                if (old_config == null)
                    throw new Exception("Something is wrong in setup:  A LeadEnrollmentConfigurationJoinProgram does not exist for this Lead, I cannot continue!  Please contact support.");

                // Verification results are merged into ret; any failure stops here, before tasks
                // or the lead are touched.
                ret += VerifiyProgramCanBeChanged(LeadID, NewProgramID.Value);
                if (!ret.WasSuccessful) return ret;

                // Task cancellations, the lead update and the note share this scope; if Complete
                // is not reached, disposing the scope rolls the work back.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    PagedResult<Task.Full> tasks = Task.App.GetByParentID(LeadID, null);

                    // A null list becomes empty, so when the new workflow has no task templates,
                    // every open template-created task is canceled.
                    List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> config_tasks =
                        LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.GetForLeadWorkflowConfiguration(new_config.LeadWorkflowConfigurationID)
                        ?? new List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>();

                    int tasks_canceled = 0;

                    // Only open tasks created from a template are compared; tasks without
                    // CreatedFromTaskTemplateID are kept. Example: open T1 from template X, T2
                    // from Y and T3 without a template, with the new workflow holding X: only T2
                    // is canceled and the count is 1.
                    foreach (var old_task in tasks.Where(o => !o.IsClosed))
                    {
                        if (old_task.CreatedFromTaskTemplateID != null)
                        {
                            var new_config_task = config_tasks.Where(x => x.TaskTemplateID == old_task.CreatedFromTaskTemplateID.Value).FirstOrDefault();
                            if (new_config_task == null)
                            {
                                ret += Task.App.Cancel(old_task.TaskID);
                                // The count goes up even when Cancel reports a failure; that
                                // failure then stops the lead update and the commit.
                                tasks_canceled++;
                            }
                        }
                    }

                    if (ret.WasSuccessful)
                    {
                        // ProgramID is changed only after every cancellation succeeded.
                        lead.ProgramID = NewProgramID.Value;
                        ret += Lead.App.Update(lead);
                        if (ret.WasSuccessful)
                        {
                            // The note is attached to the lead through its system class ID and
                            // LeadID and records the old and new program titles.
                            Note n = Note.App.NewWithParentSystemClassID(lead.GetSystemClassId());
                            n.ParentID = lead.LeadID;
                            n.NoteText = String.Format("Change program from {0} to {1}.", old_program.Title, new_program.Title);
                            ret += Note.App.Update(n);
                        }
                    }

                    if (ret.WasSuccessful)
                    {
                        // Completing here commits all the work; the message adds the canceled
                        // count only when tasks were canceled.
                        ts.Complete();
                        ret.Message = "The program was changed.";
                        if (tasks_canceled > 0) ret.Message += String.Format("  {0} existing tasks were canceled because they no longer apply to the Lead after changing program.", tasks_canceled);
                    }
                }

                return ret;

            }

            /// <summary>
            /// Same sequence as the program change, but the target configuration is looked up with
            /// the new academic year and the lead's current ProgramID.
            /// </summary>
            public static ValidationResultCollection ChangeSuperTermForLead(Guid LeadID, Guid? NewSuperTermID)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                if (!NewSuperTermID.HasValue)
                {
                    ret.AddResult("NewSuperTermID", "Please select the new Academic Year");
                    return ret;
                }

                SuperTerm new_superterm = SuperTerm.App.Get(NewSuperTermID.Value);
                Lead lead = Lead.App.Get(LeadID);

                SuperTerm old_superterm = SuperTerm.App.Get(lead.SuperTermID);
                LeadEnrollmentConfigurationJoinProgram new_config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(NewSuperTermID.Value, lead.ProgramID, lead.IsReenrollment);
                if (new_config == null)
                {
                    ret.AddResult("NewSuperTermID", String.Format("The Academic Year cannot be changed because the new Academic Year ({0}) does not have a configuration setup for the Academic Year and Program.", new_superterm.Title));
                    return ret;
                }

                LeadEnrollmentConfigurationJoinProgram old_config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                if (old_config == null)
                    throw new Exception("Something is wrong in setup:  A LeadEnrollmentConfigurationJoinProgram does not exist for this Lead, I cannot continue!  Please contact support.");

                // A failed verification returns before the transaction, so no tasks are canceled
                // and the lead is unchanged.
                ret += VerifiySuperTermCanBeChanged(LeadID, NewSuperTermID.Value);
                if (!ret.WasSuccessful) return ret;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    PagedResult<Task.Full> tasks = Task.App.GetByParentID(LeadID, null);

                    List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> config_tasks =
                        LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.GetForLeadWorkflowConfiguration(new_config.LeadWorkflowConfigurationID)
                        ?? new List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>();

                    int tasks_canceled = 0;

                    // The same rule applies: open tasks whose template is missing from the new
                    // workflow are canceled, and tasks without a template are kept.
                    foreach (var old_task in tasks.Where(o => !o.IsClosed))
                    {
                        if (old_task.CreatedFromTaskTemplateID != null)
                        {
                            var new_config_task = config_tasks.Where(x => x.TaskTemplateID == old_task.CreatedFromTaskTemplateID.Value).FirstOrDefault();
                            if (new_config_task == null)
                            {
                                ret += Task.App.Cancel(old_task.TaskID);
                                tasks_canceled++;
                            }
                        }
                    }

                    if (ret.WasSuccessful)
                    {
                        // SuperTermID is changed only after all cancellations succeeded; a failed
                        // update or note save prevents the commit below.
                        lead.SuperTermID = NewSuperTermID.Value;
                        ret += Lead.App.Update(lead);
                        if (ret.WasSuccessful)
                        {
                            Note n = Note.App.NewWithParentSystemClassID(lead.GetSystemClassId());
                            n.ParentID = lead.LeadID;
                            n.NoteText = String.Format("Change Academic Year from {0} to {1}.", old_superterm.Title, new_superterm.Title);
                            ret += Note.App.Update(n);
                        }
                    }

                    if (ret.WasSuccessful)
                    {
                        // The scope commits only here; otherwise the cancellations and update roll
                        // back, and ret carries the failures.
                        ts.Complete();
                        ret.Message = "The Academic Year was changed.";
                        if (tasks_canceled > 0) ret.Message += String.Format("  {0} existing tasks were canceled because they no longer apply to the Lead after changing Academic Year.", tasks_canceled);
                    }
                }

                return ret;

            }

            #endregion
        }
    }
    #endregion
}

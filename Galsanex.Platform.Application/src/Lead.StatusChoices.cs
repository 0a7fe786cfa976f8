/*
 * Builds the workflow views for one lead: a status label for each phase, and the status choices
 * the lead can move to. Each choice method loads the lead with GetFull and returns null when it is
 * missing. Whether the lead's last status type counts as completed or skipped decides between
 * choices from the current status and the opening choices of a following phase.
 * GetChoicesForWithoutSkip filters the result of GetChoicesFor, and GetNextChoicesFor looks one
 * phase further ahead and prefixes each choice with its phase title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, Galsanex.Common.Lib.Application.ITitleExpression<tw_Lead>
    {
        public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
        {
            /// <summary>
            /// Walks the lead's phases in Order and returns a copy of each with CurrentStatusType
            /// set to "completed", the latest status type title lowercased with spaces removed,
            /// "next" or "notyet".
            /// </summary>
            public static List<LeadPhase.Full> GetPhaseSituationForDisplay(Guid LeadID)
            {
                List<LeadPhase.Full> phases = LeadWorkflowConfigurationJoinLeadPhase.App.GetLeadPhasesForLead(LeadID);
                List<LeadPhase.Full> output = new List<LeadPhase.Full>();

                Full lead = GetFull(LeadID);

                // Carries over from the previous phase: it is true only when that phase's latest
                // active log has a completed or skipped type.
                bool found_one_in_progress = false;

                //Get all status logs for this lead
                var logs = LeadStatusLog.App.GetByLeadID(LeadID, null);


                //Loop through the lead phases
                foreach (var phase in phases.OrderBy(x => x.Order))
                {
                    //Start this phase Output record
                    LeadPhase.Full phase_output = new LeadPhase.Full(phase);

                    //Get the most recent status log for this phase for this lead
                    var most_recent_log = logs.Where(x => x.LeadPhaseID.Value == phase.LeadPhaseID && x.Active).OrderByDescending(x => x.BeginDate).ThenByDescending(x => x.Created).FirstOrDefault();

                    if (most_recent_log != null)
                    {
                        //found a log
                        var phaseid = most_recent_log.LeadPhaseID;
                        // Finds the phase of the lead's latest active log overall, which cannot be
                        // null here because most_recent_log is itself active. Any other phase that
                        // has logs is shown as "completed", whatever its own status was.
                        var last_record_for_lead = logs.Where(x => x.Active).OrderByDescending(x => x.BeginDate).ThenByDescending(x => x.Created).FirstOrDefault().LeadPhaseID;

                        if (phaseid != last_record_for_lead)
                        {
                            //found log is NOT the most recent record for this Lead
                            phase_output.CurrentStatusType = "completed";
                        }
                        else
                            phase_output.CurrentStatusType = most_recent_log.LeadStatusTypeTitle.ToLower().Replace(" ", "");
                    }
                    else
                    {
                        //no status log for this phase  
                        if (found_one_in_progress)
                            phase_output.CurrentStatusType = "next"; //this is the phase right after the previous one
                        else
                            phase_output.CurrentStatusType = "notyet";
                    }

                    // Reassigned on every pass, so only the phase directly after a completed or
                    // skipped one is marked "next", and later phases without logs stay "notyet".
                    found_one_in_progress = (most_recent_log != null && LeadStatusType.App.IsCompletedOrSkippedType(most_recent_log.LeadStatusTypeTitle));

                    output.Add(phase_output);
                }

                return output;
            }
            public static List<LeadStatus.Full> GetChoicesForWithoutSkip(Guid LeadID)
            {
                List<LeadStatus.Full> output = GetChoicesFor(LeadID);
                if (output == null || output.Count == 0) return output;

                // Removes every choice of the skipped type; a null or empty list is returned
                // unchanged before this lookup.
                LeadStatusType skip_type = LeadStatusType.App.GetSkippedType();
                output = output.Where(x => x.LeadStatusTypeID != skip_type.LeadStatusTypeID).ToList();
                return output;
            }
            public static List<LeadStatus.Full> GetChoicesFor(Guid LeadID)
            {
                Full Lead = GetFull(LeadID);
                if (Lead == null) return null;

                //Determine if the lead is on the last status OR is completed/skipped already.
                bool IsLastStatus = LeadStatusType.App.IsCompletedOrSkippedType(Lead.LastStatusType); //determines if the last status is termed completed or skipped

                // A completed or skipped last status leads to the next phase's opening choices, or
                // to null when no next phase exists.
                if (IsLastStatus)
                {

                    LeadPhase NextPhase = LeadPhase.App.GetNextPhaseForLead(LeadID);

                    if (NextPhase != null)
                    {                                                //Send in the next phase to make a choice of a new path.
                        List<LeadStatus.Full> Output = LeadPhase.App.GetOpeningChoicesFor(LeadID, NextPhase.LeadPhaseID);
                        return Output;
                    }
                }
                else
                {
                    // Otherwise offers the choices that follow the last status; Value throws if
                    // the lead has no last status ID.
                    List<LeadStatus.Full> Output = LeadStatus.App.GetStatusChoicesFor(Lead.LastLeadStatusID.Value);
                    return Output;
                }

                return null;
            }
            public static List<LeadStatus.Full> GetNextChoicesFor(Guid LeadID)
            {
                Full Lead = GetFull(LeadID);
                if (Lead == null) return null;

                List<LeadStatus.Full> Output = new List<LeadStatus.Full>();

                LeadPhase NextPhase = LeadPhase.App.GetNextPhaseForLead(LeadID);

                if (NextPhase != null)
                {
                    bool IsLastStatus = LeadStatusType.App.IsCompletedOrSkippedType(Lead.LastStatusType); //determines if the last status is termed completed or skipped
                    // While the current phase is still open, the next phase's opening choices are
                    // offered; once it is completed or skipped, the phase after next is used
                    // instead.
                    if (!IsLastStatus)
                    {
                        Output = LeadPhase.App.GetOpeningChoicesFor(LeadID, NextPhase.LeadPhaseID);
                    }
                    else
                    {
                        LeadPhase NextNextPhase = LeadPhase.App.GetNextNextPhaseForLead(LeadID);
                        if (NextNextPhase != null)
                        {
                            Output = LeadPhase.App.GetOpeningChoicesFor(LeadID, NextNextPhase.LeadPhaseID);
                            // Reassigned so that the title prefix below names the phase whose
                            // choices are returned.
                            NextPhase = NextNextPhase;
                        }
                    }

                    if (Output != null)
                    {
                        foreach (var oput in Output)
                        {
                            // Changes the returned objects in place, for example phase "Intake"
                            // with status "Call" gives "Intake - Call".
                            oput.Title = string.Format("{0} - {1}", NextPhase.Title, oput.Title);
                        }
                    }

                    return Output;
                }

                // Null means there is no next phase, while an empty list means a later phase was
                // missing.
                return null;
            }
        }
    }
}

using System.Web;
using System.Web.Security;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web.Script.Serialization;


using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using System.Data.Common;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application {
    /// <summary>
    /// This was a port of the Person convert from workflow into the lead space. It takes existing workflow configurations and creates Lead Workflow Configurations from them
    /// </summary>
    public class Workflow2LeadConversion {

        /// <summary>
        /// This takes all of the existing SuperTerms and creates Enrollment Configurations based off of them if none exist.
        /// It then finds all existing Lead Workflow Configuration phase workflows and creates LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates for their task templates
        /// It then finds existing Programs and then creates LeadEnrollmentConfigurationJoinPrograms and links existing Lead Workflow Configs to each 
        /// It then finds existing Terms and their Programs and attempts to match them via SuperTerm (this is important because we are basing Configs on the SuperTerm)
        /// This is a one time administrative function but if someone does access it twice, it wont "re-update" anything, it only creates missing links.
        /// </summary>
        /// <returns></returns>
        public static ValidationResultCollection ReconcileEnrollmentConfigs() {
            // Results accumulate with +=, so a failed save does not stop later steps. There is no
            // transaction, so everything already saved stays saved.
            ValidationResultCollection ret = ValidationResultCollection.Success;

            // This list is walked again in the third step, where the configs created here are
            // looked up afresh.
            var st = SuperTerm.App.Search(null);
            foreach (var it in st) {

                var exist = LeadEnrollmentConfiguration.App.GetBySuperTermID(it.SuperTermID, null);
                // A config is only created when a super term has none. On a rerun, existing
                // configs keep their title and begin date.
                if (exist == null || exist.Count == 0) {
                    var l = LeadEnrollmentConfiguration.App.NewWithSuperTermID(it.SuperTermID);

                    // For example, a super term titled "Autumn" gives "Autumn Enrollment".
                    l.Title = it.Title + " Enrollment";
                    l.BeginDate = it.BeginDate;

                    ret += LeadEnrollmentConfiguration.App.Update(l);
                }

            }

            //once we've found or created all of the EnrollmentConfigurations we now need to find our LeadWorkflowConfigs and link to them automatically

            var ols = LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App.Search(null);
            foreach (var it in ols) {

                var tasks = WorkflowJoinTaskTemplate.App.GetByWorkflowID(it.WorkflowID, null);
                if (tasks != null && tasks.Count > 0) {
                    foreach (var t in tasks) {
                        // Keyed by phase join and task template. An existing pair is left alone,
                        // including its Order.
                        var exist = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Get(it.LeadWorkflowConfigurationJoinLeadPhaseID, t.TaskTemplateID);
                        if (exist == null) {
                            var item = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.NewWithLeadWorkflowConfigurationJoinLeadPhaseID(it.LeadWorkflowConfigurationJoinLeadPhaseID);
                            item.TaskTemplateID = t.TaskTemplateID;
                            // The order is copied from the workflow's task order.
                            item.Order = t.Order;
                            ret += LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Update(item);
                        }

                    }

                }

            }

            // Fetched once here and reused by both linking steps below.
            var existing = LeadWorkflowConfiguration.App.Search(null);
            //get top level programs
            var parentPrograms = Program.App.Search(null).PagedData.Where(x => !x.ParentProgramID.HasValue).ToList();

            foreach (var st1 in st) {
                //for the entered superterm
                var term_enrollment_config = LeadEnrollmentConfiguration.App.GetBySuperTermID(st1.SuperTermID, null);
                if (term_enrollment_config == null || term_enrollment_config.Count == 0) { continue; }
                // When a super term has several configs, only the first one is linked.
                var term_enrollment_config1 = term_enrollment_config.FirstOrDefault();

                //go through all parent programs
                foreach (var prog in parentPrograms) {
                    // Get ignores the workflow config. Once a join for this config and program is
                    // saved, the remaining iterations skip it. If there are no workflow configs,
                    // no joins are made.
                    foreach (var ex in existing) {
                        //tie them in if they don't exist
                        var join = LeadEnrollmentConfigurationJoinProgram.App.Get(term_enrollment_config1.LeadEnrollmentConfigurationID, prog.ProgramID, false);
                        if (join == null) {
                            var newjoin = LeadEnrollmentConfigurationJoinProgram.App.NewWithLeadEnrollmentConfigurationID(term_enrollment_config1.LeadEnrollmentConfigurationID);
                            newjoin.LeadWorkflowConfigurationID = ex.LeadWorkflowConfigurationID;
                            newjoin.ProgramID = prog.ProgramID; //the config level should configure to parent programs, config both majors

                            ret += LeadEnrollmentConfigurationJoinProgram.App.Update(newjoin);
                        }
                    }

                }
            }

            var tjp = TermJoinProgram.App.Search(null);
            // Grouping by SuperTermID means each enrollment config is looked up once per super
            // term.
            foreach (var it in tjp.GroupBy(x => x.SuperTermID)) {

                //for the entered superterm
                var first = it.FirstOrDefault();
                // Term rows without a SuperTermID all land in the null group and are skipped.
                // Groups are never empty, so first is never null.
                if (first.SuperTermID == null) { continue; } //for each super terms 

                var term_enrollment_config = LeadEnrollmentConfiguration.App.GetBySuperTermID(first.SuperTermID.Value, null);
                if (term_enrollment_config == null || term_enrollment_config.Count == 0) { continue; }
                var term_enrollment_config1 = term_enrollment_config.FirstOrDefault();

                //for child programs tied to a term, link to the program of the SuperTermID provided
                foreach (var prog in it) {
                    foreach (var ex in existing) {

                        var join = LeadEnrollmentConfigurationJoinProgram.App.Get(term_enrollment_config1.LeadEnrollmentConfigurationID, prog.ProgramID, false);
                        if (join == null) {
                            var newjoin = LeadEnrollmentConfigurationJoinProgram.App.NewWithLeadEnrollmentConfigurationID(term_enrollment_config1.LeadEnrollmentConfigurationID);
                            newjoin.LeadWorkflowConfigurationID = ex.LeadWorkflowConfigurationID;
                            newjoin.ProgramID = prog.ProgramID; //the config level should configure to parent programs, config both majors

                            ret += LeadEnrollmentConfigurationJoinProgram.App.Update(newjoin);
                        }
                    }
                }
            }


            return (ret);
        }

    }
}

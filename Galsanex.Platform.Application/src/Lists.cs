/*
 * Builds the option lists for lead-workflow and super-term pickers. Each PickList subclass
 * overrides GetItems, reads any filter it needs from a ParameterDictionary passed as the key,
 * queries an App accessor, and projects each row to a PickListItem of title and ID string. Pickers
 * that need an ID return null when it is absent. Some pickers keep inactive or ended records out
 * of the list, and some mark themselves public by overriding IsPublic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    #region Lead Phase Not In Workflow
    /// <summary>
    /// Offers the active lead phases that are not yet attached to a given workflow configuration,
    /// ordered by their Order field.
    /// </summary>
    public class LeadPhaseNotInWorkflowPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A key of any other type, or a null key, becomes an empty dictionary, so the ID
            // lookup below finds nothing.
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("LeadWorkflowConfigurationID", null);
            if (!id.HasValue)
            {
                // Callers get null rather than an empty list when no workflow configuration ID is
                // supplied.
                return null;
            }

            var everything = LeadPhase.App.Search().PagedData.Where(x => x.Active);
            var workflow = LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(id.Value);
            var guids = workflow.Select(x => x.LeadPhaseID);
            // For example, with active phases A, B and C and a workflow already holding B, the
            // list is A and C, sorted by Order, each valued by its LeadPhaseID.
            return everything.Where(x => !guids.Contains(x.LeadPhaseID))
                .OrderBy(x => x.Order)
                .Select(x => new PickListItem(x.Title, x.LeadPhaseID.ToString())).ToList();
        }

    }
    #endregion

    #region Programs Tied To Super Term By Enrollment Configuration
    public class ProgramsTiedToSuperTermByEnrollmentConfigurationPickList : PickList
    {
        /// <summary>
        /// The setter discards any assigned value, so IsPublic always reads true.
        /// </summary>
        public override bool IsPublic { get { return true; } set {; } } 

        public override List<PickListItem> GetItems(object key)
        {
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("SuperTermID", null);
            if (!id.HasValue)
            {
                return null;
            }

            // The App query does the super-term filtering itself; items keep the order it returns.
            var everything = Program.App.GetTiedToSuperTermByEnrollmentConfiguration(id.Value);

            return everything
                .Select(x => new PickListItem(x.Title, x.ProgramID.ToString())).ToList();
        }

    }
    #endregion

    #region Reenrollment Workflow Configurations
    public class ReenrollmentWorkflowConfigurationsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            var param = key as ParameterDictionary ?? new ParameterDictionary();
            param = param ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("LeadWorkflowConfigurationID", null);

            var all = LeadWorkflowConfiguration.App.GetReenrollment();



            // Active configurations are always listed, and the one whose ID was passed in is
            // listed even when inactive, so a form editing a record tied to a retired
            // configuration still shows its current choice.
            return all.Where(x => x.Active || id.HasValue && id.Value == x.LeadWorkflowConfigurationID).OrderBy(x => x.Title)
                .Select(x => new PickListItem(x.Title, x.LeadWorkflowConfigurationID.ToString())).ToList();
        }
   
    }
    #endregion

    #region Initial Leads Workflow Configurations
    public class InitialLeadsWorkflowConfigurationsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            param = param ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("LeadWorkflowConfigurationID", null);
            var all = LeadWorkflowConfiguration.App.GetNonReenrollment();

            // Same rule as the reenrollment picker, applied to the configurations
            // GetNonReenrollment returns.
            return all.Where(x => x.Active ||  id.HasValue && id.Value == x.LeadWorkflowConfigurationID).OrderBy(x => x.Title)
                .Select(x => new PickListItem(x.Title, x.LeadWorkflowConfigurationID.ToString())).ToList();
        }

    }
    #endregion


    #region Lead Phase Status Choices
    public class LeadStatusChoicesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("LeadID", null);
            if (!id.HasValue)
            {
                return null;
            }

            // Status choices come from the lead's current state through GetChoicesForWithoutSkip;
            // each item is valued by LeadStatusID.
            var lead = Lead.App.GetChoicesForWithoutSkip(id.Value);
    

            return lead.Select(x => new PickListItem(x.Title, x.LeadStatusID.ToString())).ToList();
        }

    }
    #endregion

    #region NextPhase Status Choices
    public class NextPhaseLeadStatusChoicePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            var id = param.GetValueOr<Guid?>("LeadID", null);
            if (!id.HasValue)
            {
                return null;
            }

            // Same shape as LeadStatusChoicesPickList, but the choices come from
            // GetNextChoicesFor.
            var lead = Lead.App.GetNextChoicesFor(id.Value);


            return lead.Select(x => new PickListItem(x.Title, x.LeadStatusID.ToString())).ToList();
        }

    }
    #endregion


    #region CurrentSuperTermsWithWorkflowConfigPickList
    public class CurrentSuperTermsWithWorkflowConfigPickList : PickList
    {
        public override bool IsPublic { get { return true; } set {; } }

        public override List<PickListItem> GetItems(object key)
        {
            var all = SuperTerm.App.GetHasLeadEnrollmentConfiguration();
            // Yesterday's UTC date is the cutoff, so a term whose EndDate is yesterday still
            // appears; for example, on the 10th the cutoff is the 9th, which keeps a term ending
            // the 9th and drops one ending the 8th.
            var today = DateTime.UtcNow.AddDays(-1).ToProperString();
            // Terms with no EndDate are open-ended and always kept; the test compares strings, so
            // it relies on EndDate sharing the ToProperString format, whose text order must match
            // date order.
            return all.Where(x => String.IsNullOrEmpty(x.EndDate) || string.Compare(x.EndDate, today) >= 0)
                .Select(x => new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();
        }
    }
    #endregion

    #region SuperTermsWithWorkflowConfigPickList
    public class SuperTermsWithWorkflowConfigPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var all =SuperTerm.App.GetHasLeadEnrollmentConfiguration();
            // Unlike the current-terms picker, this one lists every super term that has a lead
            // enrollment configuration, with no date filter.
            return all
                .Select(x => new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();
        }
    }
    #endregion
    #region LeadTaskStatusPickList
    public class LeadTaskStatusPickList: PickList
    {
        /// <summary>
        /// Each status is both the label and the stored value, so other code can compare saved
        /// values against these constants.
        /// </summary>
        public const string Completed = "Completed";
        public const string Canceled = "Canceled";
        public const string Closed = "Closed";
        public const string NotClosed = "Not Closed";
        public const string NotYetAssigned = "Not Yet Assigned";
        public override List<PickListItem> GetItems(object key)
        {
            // The list is rebuilt on each call in a fixed order and ignores the key.
            var list = new List<PickListItem>();
            list.Add(new PickListItem(Completed, Completed));
            list.Add(new PickListItem(Canceled, Canceled));
            list.Add(new PickListItem(Closed, Closed));
            list.Add(new PickListItem(NotClosed, NotClosed));
            list.Add(new PickListItem(NotYetAssigned, NotYetAssigned));

            return list;
        }
    }
    #endregion
}

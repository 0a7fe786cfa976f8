/*
 * Adapts the join-program view for first enrollments. Each override takes the base class result,
 * changes one part and returns it, so base settings not touched here still apply. The state loads
 * through a method that returns enrollment-only rows, and the form gains a bulk-add toolbar
 * action.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This is a LeadEnrollmentConfigJoinProgramForEnrollmentsView ViewModel
    /// </summary>
    public class LeadEnrollmentConfigJoinProgramForEnrollmentsView : LeadEnrollmentConfigurationJoinProgramView
    {
        /// <summary>
        /// Overridden only to point the picklist at InitialLeadsWorkflowConfigurationsPickList,
        /// still as a many-to-one choice.
        /// </summary>
        [DataField]
        [NiceName("Lead Workflow Configuration")]
        [PicklistField(PicklistName = typeof(InitialLeadsWorkflowConfigurationsPickList), Mode = PicklistMode.Many_To_One)]
        public override Guid LeadWorkflowConfigurationID { get; set; }

        public override StateConfiguration ForLeadEnrollmentConfiguration
        {
            get
            {
                var state = base.ForLeadEnrollmentConfiguration;

                // Only the method on the base state changes; other base state settings are kept.
                state.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), "GetByLeadEnrollmentConfigurationForEnrollmentsOnly");

                return state;
            }
        }

        public override LayoutConfiguration ForLeadEnrollmentConfigurationForm
        {
            get
            {
                var layout = base.ForLeadEnrollmentConfigurationForm;

                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("BulkAddLineItemEnrollments"));

                var grid = layout.Items.GetFirstGrid();

                // The re-enrollment column is dropped from the first grid in the layout only.
                grid.ColumnSetup.RemoveBy("TiedToReenrollment");

                return layout;
            }
        }
    }
}

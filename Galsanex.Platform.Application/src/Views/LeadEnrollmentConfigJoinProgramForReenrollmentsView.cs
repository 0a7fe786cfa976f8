/*
 * Reenrollment variant of the join-program view. It limits the workflow picklist to reenrollment
 * configurations, replaces the base state's data method with a reenrollment-only query, adds a
 * bulk-add toolbar action to the base form and drops the TiedToReenrollment grid column.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class LeadEnrollmentConfigJoinProgramForReenrollmentsView : LeadEnrollmentConfigurationJoinProgramView
    {

        [DataField]
        [PicklistField(PicklistName=typeof(ReenrollmentWorkflowConfigurationsPickList),Mode = PicklistMode.Required)]
        [NiceName("Lead Workflow Configuration")]
        public override Guid LeadWorkflowConfigurationID { get; set; }


        public override StateConfiguration ForLeadEnrollmentConfiguration
        {
            get
            {
                var result = base.ForLeadEnrollmentConfiguration;
                // Only Method is replaced; the command and layout names stay as the base class
                // sets them.
                result.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App),
                    "GetByLeadEnrollmentConfigurationForReenrollmentsOnly");
                return result;
            }
        }

        public override LayoutConfiguration ForLeadEnrollmentConfigurationForm
        {
            get
            {
                var result = base.ForLeadEnrollmentConfigurationForm;

                // Relies on the base form having a TopToolbar list and a grid among its items.
                result.TopToolbar.Add(ToolbarItemConfiguration.Action("BulkAddLineItemReenrollments"));
                var grid = result.Items.GetFirstGrid();
                grid.ColumnSetup.RemoveBy(nameof(TiedToReenrollment));

                return result;
            }
        }
    }
}

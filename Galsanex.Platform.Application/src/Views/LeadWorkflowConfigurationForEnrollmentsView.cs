/*
 * Narrows the general lead workflow configuration view to first-enrollment workflows. Grid search
 * and both save paths go through the enrollment-only methods on LeadWorkflowConfiguration.App. The
 * grid, new and edit layouts start from the base layouts, then drop the IsReenrollment field.
 * Users therefore cannot see or set that flag here, and which kind of row this screen handles is
 * left to the invoked methods.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This is a LeadWorkflowConfigurationForEnrollmentsView ViewModel
    /// </summary>
    public class LeadWorkflowConfigurationForEnrollmentsView : LeadWorkflowConfigurationView
    {
        /// <summary>
        /// The grid is filled through SearchEnrollmentOnly, which is invoked by name.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "SearchEnrollmentOnly");
            }
        }

        /// <summary>
        /// Saving an existing record and saving a new one both resolve to UpdateEnrollmentOnly.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "UpdateEnrollmentOnly");
            }
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "UpdateEnrollmentOnly");
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                var layout = base.GridForm;

                // The label is replaced so this screen can be told apart from the re-enrollment
                // one.
                layout.Label.Text = "Lead Workflow Configurations for First Enrollments";

                var grid = layout.Items.GetFirstGrid();

                // The column comes off the first grid only; any other grids in the layout keep it.
                grid.ColumnSetup.RemoveBy("IsReenrollment");

                return layout;
            }
        }

        public override LayoutConfiguration NewForm
        {
            get
            {
                var layout = base.NewForm;

                // The same field is removed from the new and edit forms, so neither form can set
                // it.
                layout.Items.RemoveBy("IsReenrollment");

                return layout;
            }
        }

        public override LayoutConfiguration EditForm
        {
            get
            {
                var layout = base.EditForm;

                layout.Items.RemoveBy("IsReenrollment");

                return layout;
            }
        }
    }
}

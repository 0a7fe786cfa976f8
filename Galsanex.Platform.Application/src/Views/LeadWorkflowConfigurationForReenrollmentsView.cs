/*
 * Narrows the general lead workflow configuration view to re-enrollment workflows. It works the
 * same way as the first-enrollment counterpart but invokes the re-enrollment methods on
 * LeadWorkflowConfiguration.App. Each layout override changes its base layout: it relabels the
 * grid and drops IsReenrollment from the grid, new and edit layouts. The flag is therefore never
 * entered by hand on this screen, and which kind of row this screen handles is left to the invoked
 * methods.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This is a LeadWorkflowConfigurationForReenrollmentsView ViewModel
    /// </summary>
    public class LeadWorkflowConfigurationForReenrollmentsView : LeadWorkflowConfigurationView
    {
        /// <summary>
        /// Rows for the grid come from SearchReenrollmentOnly, which is invoked by name.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "SearchReenrollmentOnly");
            }
        }

        /// <summary>
        /// Both save paths invoke "UpdateReerollmentOnly" by that exact name, so the string must
        /// match a method on LeadWorkflowConfiguration.App.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "UpdateReerollmentOnly");
            }
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfiguration.App), "UpdateReerollmentOnly");
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                var layout = base.GridForm;

                // The label tells this screen apart from the first-enrollment one.
                layout.Label.Text = "Lead Workflow Configurations for Re-Enrollments";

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

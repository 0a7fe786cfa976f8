/*
 * Declares a string-valued client setting under workflow.close.opennext, sharing the
 * workflow.close key prefix with the other workflow-closing settings.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class OpenNextWorkflowWhenTasksComplete : ClientSettingBase<string, OpenNextWorkflowWhenTasksComplete>
    {
        public override string Title => "Open Next Workflow When Tasks Complete";
        public override string Key => "workflow.close.opennext";
        public override string CategoryTitle => "Workflows";

    }
}

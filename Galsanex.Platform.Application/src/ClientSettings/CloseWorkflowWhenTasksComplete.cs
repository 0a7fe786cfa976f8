/*
 * Declares the string-valued client setting stored under workflow.close.taskscomplete, listed in
 * the Workflows category, with no database default of its own.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CloseWorkflowWhenTasksComplete : ClientSettingBase<string, CloseWorkflowWhenTasksComplete>
    {
        public override string Title => "Close Workflow When Tasks Complete";
        public override string Key => "workflow.close.taskscomplete";
        public override string CategoryTitle => "Workflows";

    }
}

/*
 * Declares a boolean client setting under workflow.close.onnext for closing workflows on next,
 * with database default "true", unlike the string-valued workflow.close settings.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class WorkflowCloseOnNext : ClientSettingBase<bool, WorkflowCloseOnNext>
    {
        public override string Title => "Close Workflows On Next";
        public override string Key => "workflow.close.onnext";
        public override string CategoryTitle => "Workflows";
        public override string DefaultValueForDatabase => "true";
    }
}

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// The command names views answer to, as the views write them ("MAIN", "DEVEXPRESS" ...).
    /// </summary>
    public static class ViewCommand
    {
        public const string COMMAND_MAIN = "MAIN";
        public const string COMMAND_CLOSE = "CLOSE";
        public const string COMMAND_STANDALONE = "STANDALONE";
        public const string COMMAND_FILTERABLE_WRAPPER = "FILTERABLEWRAPPER";
        public const string COMMAND_DEVEXPRESS = "DEVEXPRESS";
        public const string COMMAND_DEVEXPRESS_VIEWER = "DEVEXPRESSVIEWER";
    }
}

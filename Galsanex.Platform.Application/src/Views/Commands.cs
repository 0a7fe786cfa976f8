namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// The state and layout commands the donation views name through Data.Commands.
    /// </summary>
    public static class Commands
    {
        public const string MAIN = "MAIN", EDIT = "EDIT", ATTACH = "ATTACH", ATTACHFORM = "ATTACHFORM", APPLYATTACHMENT = "APPLYATTACHMENT";
    }
}

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Commands are written in upper case ("EDIT", "NEWFORPARENTFORM"); GuardianView names its
    /// commands in mixed case and brings them to that form through this.
    /// </summary>
    public static class CommandCase
    {
        public static string EnforceAllCommandCase(this string command)
        {
            return command.ToUpperInvariant();
        }
    }
}

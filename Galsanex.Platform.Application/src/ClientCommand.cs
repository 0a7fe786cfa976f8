namespace Galsanex.Platform
{
    /// <summary>
    /// The command names the client sends for the standard actions (the same strings the views
    /// write out, e.g. "SAVEANDCLOSE").
    /// </summary>
    public static class ClientCommand
    {
        public const string NEW = "NEW";
        public const string EDIT = "EDIT";
        public const string SAVEANDCLOSE = "SAVEANDCLOSE";
        public const string SAVEANDCONTINUE = "SAVEANDCONTINUE";
        public const string SAVEANDNEW = "SAVEANDNEW";
        public const string NEWFORINQUIRY = "NEWFORINQUIRY";
        public const string SAVEFORINQUIRY = "SAVEFORINQUIRY";
    }
}

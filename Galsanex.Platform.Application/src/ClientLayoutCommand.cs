namespace Galsanex.Platform
{
    /// <summary>
    /// The layout command names the client asks for with the standard states (the same strings
    /// the views write out, e.g. "NEWFORM").
    /// </summary>
    public static class ClientLayoutCommand
    {
        public const string NEWFORM = "NEWFORM";
    }
}

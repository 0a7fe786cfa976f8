namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The client (the school running the platform) as the teacher report sees it.
    /// </summary>
    public static class Client
    {
        /// <summary>
        /// The program the client's reports are set for. No setting or file names one, so it stays
        /// null and the report lists the enrollments of every program.
        /// </summary>
        public static Program Program => null;
    }
}

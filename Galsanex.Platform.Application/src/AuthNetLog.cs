using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The log of Authorize.Net findings, kept in the system log.
    /// </summary>
    public static class AuthNetLog
    {
        public static class App
        {
            /// <summary>
            /// Logs the results under the description, with the given strings (record IDs, ...)
            /// appended to it.
            /// </summary>
            public static void LogResultsAndStrings(string Description, ValidationResultCollection Results, params string[] Strings)
            {
                SystemLog.App.LogResults(Strings == null || Strings.Length == 0 ? Description : Description + " (" + string.Join(", ", Strings) + ")", Results);
            }
        }
    }
}

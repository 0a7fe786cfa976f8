using System;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Handlers
{
    /// <summary>
    /// Hands an exception on to the logger the application supplies (an ISystemLogger set in
    /// Logger); with none set nothing is logged.
    /// </summary>
    public static class SystemLogger
    {
        public static ISystemLogger Logger { get; set; }

        public static void LogException(Exception ex)
        {
            if (Logger != null)
                Logger.LogException(ex);
        }
    }
}

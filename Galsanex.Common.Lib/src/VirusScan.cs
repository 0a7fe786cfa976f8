/*
 * Decides whether an uploaded file is infected by saving it to a temporary file and running the
 * mpcmdrun.exe command-line scanner on it, skipping the scan for local requests to certain host
 * prefixes.
 */
using System;
using System.IO;
using System.Web;

namespace Galsanex.Common.Lib
{
	public class VirusScan
	{
        public static bool HasVirus(HttpPostedFile FileToScan)
        {
            // The host name is the client's to choose, so the scan is skipped only for a request
            // that also comes from this machine.
            if (HttpContext.Current != null && HttpContext.Current.Request.IsLocal)
            {
                string current_url = HttpContext.Current.Request.Url.Host.ToLower();

                if (current_url.StartsWith("localhost") || current_url.StartsWith("master.") || current_url.StartsWith("currentrelease.") || current_url.StartsWith("qa.") || current_url.StartsWith("jordan."))
                    return false;
            }

            // GetTempFileName creates an empty file with a unique name, which SaveAs then
            // overwrites.
            var TempFile = Path.GetTempFileName();

            FileToScan.SaveAs(TempFile);


            string exe_uri = "C:\\program files\\Microsoft Security Client\\mpcmdrun.exe";

            if (!File.Exists(exe_uri))
                throw new Exception("The VirusScanner file is missing! : " + exe_uri);

            string Arguments = "-scan -scantype 3 -file \"" + TempFile + "\"";

            var Result = CommandLine.RunCommandGetOutput(exe_uri, Arguments);
            File.Delete(TempFile);

            // Any other output, including an error message or empty output, counts as infected.
            if (Result.Contains("found no threats"))
                return false;

            return true;
            
        }
    }
}

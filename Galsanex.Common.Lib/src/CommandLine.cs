/*
 * Runs an external program with the given arguments, without the shell, and returns everything it
 * wrote to standard output.
 */
using System.Diagnostics;


namespace Galsanex.Common.Lib
{
    public class CommandLine
    {
        public static string RunCommandGetOutput(string Filename, string Arguments)
        {
            Process p = new Process();
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.UseShellExecute = false;

            p.StartInfo.FileName = Filename;
            p.StartInfo.Arguments = Arguments;
            p.Start();

            // Standard output is read to the end before WaitForExit, so the child cannot block on
            // a full output pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            
            return output;
                
        }
    }
}

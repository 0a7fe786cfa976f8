using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Galsanex.Common.Lib.Helpers {
    public static class FileHelper
    {

        /// <summary>
        /// Gets the random file from a folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns>System.String.</returns>
        public static FileInfo GetRandomFileFromFolder(DirectoryInfo folder)
        {
            // does not exist, return null
            if (!folder.Exists)
                return null;

            // The seed sums three small clock parts, so it ranges only over 0..1117 and calls in
            // the same millisecond get the same pick.
            Random rand = new Random(DateTime.Now.Millisecond + DateTime.Now.Second + DateTime.Now.Minute);
            var files = folder.GetFiles();
            if (files.Length > 0)
            {
                if (files.Length == 1)
                    return files[0];

                // Next's upper bound is exclusive, so any index 0..Length-1 can be chosen.
                return files[rand.Next(0, files.Length)];
            }
            else
            {
                // return null...none found here
                return null;
            }
        }

        /// <summary>
        /// Gets a random file from folder structure.  Traverses it upwards.  So the most local file will be returned
        /// if found, if not...next folder up...etc etc until all the way to stopAtPath
        /// </summary>
        /// 
        /// <param name="path">The path.</param>
        /// <param name="stopAtPath">The stop at path.</param>
        /// <returns>FileInfo.</returns>
        public static FileInfo GetRandomFileInFolderStructureTopDown(string path, string stopAtPath)
        {
            FileInfo result = null;
            // Stops before examining stopAtPath itself; the final call below covers it. stopAtPath
            // must be an ancestor written with the same trailing backslash, or the walk climbs to
            // the drive root and path becomes null.
            while (path != stopAtPath && null != path)
            {
                // attempt to get a file in the current folder
                if (Directory.Exists(path))
                {
                    FileInfo f = GetRandomFileFromFolder(new DirectoryInfo(path));
                    if (null != f)
                        return f;
                }

                // make path one folder above
                if (path.EndsWith("\\"))
                    path = path.Substring(0, path.Length - 1);

                // Example: "C:\a\b" becomes "C:\a\", then "C:\", then "C:" which has no backslash,
                // so path is set to null.
                int last = path.LastIndexOf("\\");
                if (-1 != last)
                {
                    // Keeping the trailing backslash means the next comparison with stopAtPath
                    // expects a trailing backslash form.
                    path = path.Substring(0, last + 1);
                }
                else
                    path = null;
            }
            // Reached when path equals stopAtPath, or with a null path when the walk passed the
            // root without meeting it; then no file is returned.
            result = null == path ? null : GetRandomFileFromFolder(new DirectoryInfo(path));
            return result;
        }

        /// <summary>
        /// Reads the manifest text file.
        /// </summary>
        /// <param name="ResourceName">Name of the resource.</param>
        /// <param name="assembly_contains_type">Type of the assembly_contains.</param>
        /// <returns>System.String.</returns>
        /// <remarks>2013-04-15 create</remarks>
        public static string ReadManifestTextFile(string ResourceName, Type assembly_contains_type)
        {
            Assembly assembly = Assembly.GetAssembly(assembly_contains_type);

            if (assembly != null)
            {
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    // Names are compared exactly and case-sensitively, including the namespace
                    // prefix the resource was embedded with.
                    if (resourceName == ResourceName)
                    {
                        // The stream and reader are not disposed here, so they stay open until
                        // collected.
                        Stream stream = assembly.GetManifestResourceStream(resourceName);
                        StreamReader reader = new StreamReader(stream);
                        string text = reader.ReadToEnd();
                        return text;
                    }
                }
            }

            // Null for an unknown resource name, separate from an empty resource which returns an
            // empty string.
            return null;
        }

        /// <summary>
        /// Makes the file name valid for filesystem.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static string MakeValidFileName(string name)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // The first group swallows trailing dots together with any invalid characters before
            // them, so "a<." becomes "a_" in one replacement.
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return Regex.Replace(name, invalidRegStr, "_");
        }
    }
}

/*
 * Reads the version of the assembly that defines a given type and returns it as a three-part
 * VersionNumber that formats as "Major.Minor.Revision", or null for a null type; WebsiteVersions
 * holds two such numbers.
 */
using System;
using System.Reflection;

namespace Galsanex.Common.Lib.Helpers
{
    public static class VersionHelper
    {
        public static VersionNumber GetContainingAssemblyVersion(Type type)
        {
            if (type == null)
                return null;
            Assembly ass = Assembly.GetAssembly(type);
            if (ass != null)
            {
                Version v = ass.GetName().Version;
                VersionNumber version = new VersionNumber() { Major = v.Major, Minor = v.Minor, Revision = v.Revision };
                return version;
            }
            else
                return null;
        }
    }

    public class WebsiteVersions
    {
        public VersionNumber GalsanexPlatform { get; set; }
        public VersionNumber NopCommerce { get; set; }
    }

    public class VersionNumber
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Revision);
        }
    }
}

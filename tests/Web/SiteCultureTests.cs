/*
 * Finds the web project's web.config by walking up from the test binaries, then checks that its
 * globalization culture formats 1250m with "C" as "$1,250.00".
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Galsanex.Tests.Web
{
    /// <summary>The culture Galsanex.Platform.Web's web.config gives the site: the school's, so amounts are dollars.</summary>
    public class SiteCultureTests
    {
        [Fact]
        public void TheSitesCultureWritesAmountsInDollars()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // If no ancestor has the file, dir.Parent eventually becomes null and the loop throws,
            // failing the test.
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var globalization = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")).Root.Element("system.web").Element("globalization");
            var culture = new CultureInfo((string)globalization.Attribute("culture"));
            Assert.Equal("$1,250.00", 1250m.ToString("C", culture));
        }
    }
}

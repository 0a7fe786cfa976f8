/*
 * Renders the certificate report to PDF on one in-memory row and searches the PDF bytes, read as
 * UTF-8 text, for the row's fields and the parameter values. Print sets the data source and the
 * parameters, then exports. The two tests differ only in the city-and-state flag, so together they
 * tie that flag alone to whether the location prints.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Galsanex.Platform.Application.Reporting.ReportDatasources.BasicCertificate;
using Galsanex.Platform.Application.Reporting.ReportNew.BasicCertificate;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    public class CertificateReportTests
    {
        /// <summary>Prints the certificate report on one row made here, as the site does for a single report.</summary>
        private static string Print(bool displayCityAndState)
        {
            var report = new BasicCertificateReport { SingleReportOverrideMode = true };
            report.DataSource = new List<CertificateItem>
            {
                new CertificateItem { Name = "Ada Lovelace", SchoolName = "Analytical Academy", SchoolCityAndState = "Marylebone, London", DegreeAndProgramDisplayTitle = "Certificate of Mathematics" }
            };
            report.Parameters["HeaderType"].Value = "UseSchoolName";
            report.Parameters["DisplayCityAndState"].Value = displayCityAndState;
            report.Parameters["TextForAffiliation"].Value = "In affiliation with the Engine Society";
            report.Parameters["DisplayLeftSignatureLine"].Value = true;
            report.Parameters["LeftSignatureLabel"].Value = "Head of School";
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                // The tests search this decoded text, so they pass only if the exporter leaves the
                // strings readable in the byte stream.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        [Fact]
        public void CertificatePrintsTheStudentsRowAndTheParameters()
        {
            var text = Print(true);
            Assert.Contains("Ada Lovelace", text);
            Assert.Contains("Analytical Academy", text);
            Assert.Contains("Certificate of Mathematics", text);
            Assert.Contains("In affiliation with the Engine Society", text);
            Assert.Contains("Marylebone, London", text);
            Assert.Contains("Head of School", text);
        }

        [Fact]
        public void CityAndStateAreLeftOffUnlessAskedFor()
        {
            // The name is checked as present so that an empty or failed export cannot pass the
            // negative check on the location.
            var text = Print(false);
            Assert.Contains("Ada Lovelace", text);
            Assert.DoesNotContain("Marylebone, London", text);
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Text;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    public class EndOfSemesterReportTests
    {
        /// <summary>Prints the Canadian end-of-semester report on one student's row with two courses, as the site does for a single report.</summary>
        private static string Print(bool showGrades)
        {
            var report = new EndOfSemesterCanadianReport { SingleReportOverrideMode = true };
            report.DataSource = new List<ByTermAndProgramQuery>
            {
                new ByTermAndProgramQuery
                {
                    StudentDisplayTitle = "Ada Lovelace", TermProgramDisplayShort = "F26 G5",
                    Items = new List<EndOfSemesterItem>
                    {
                        new EndOfSemesterItem { CourseTitle = "Algebra", TeacherTitle = "Mr. Babbage", AssessmentTitle = "Term 1", CourseDescription = "Equations" },
                        new EndOfSemesterItem { CourseTitle = "Botany", TeacherTitle = "Ms. Somerville", AssessmentTitle = "Term 1", CourseDescription = "Plants" }
                    }
                }
            };
            report.Parameters["ShowGrades"].Value = showGrades;
            report.Parameters["ShowNarrative"].Value = true;
            report.Parameters["NarrativeHeader"].Value = "Comments:";
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        [Fact]
        public void EachCourseOfTheStudentPrintsUnderTheStudent()
        {
            var text = Print(true);
            Assert.Contains("Ada Lovelace", text);
            Assert.True(text.IndexOf("Algebra") > text.IndexOf("F26 G5"));
            Assert.True(text.IndexOf("Botany") > text.IndexOf("Algebra"));
            Assert.Contains("Mr. Babbage", text);
            Assert.Contains("Ms. Somerville", text);
            Assert.Contains("Assessment: Term 1", text);
        }

        [Fact]
        public void GradesAreLeftOffWhenNotAskedFor()
        {
            var text = Print(false);
            Assert.Contains("Botany", text);
            Assert.DoesNotContain("Assessment:", text);
        }
    }
}

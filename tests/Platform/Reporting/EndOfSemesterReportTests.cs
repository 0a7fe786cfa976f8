/*
 * Renders the Canadian end-of-semester report to PDF for one student with two courses and checks
 * the decoded text. Print builds the nested rows of student, courses, gradebook categories and
 * entries, and ties the grade and gradebook parameters to one flag. The first test compares string
 * positions with IndexOf to prove nesting and order. The second proves by absence that the flag
 * hides those sections.
 */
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
        /// <summary>
        /// Prints the Canadian end-of-semester report on one student's row with two courses (the
        /// first with a gradebook category of two entries), as the site does for a single report.
        /// </summary>
        private static string Print(bool showGradesAndGradebooks)
        {
            var report = new EndOfSemesterCanadianReport { SingleReportOverrideMode = true };
            report.DataSource = new List<ByTermAndProgramQuery>
            {
                new ByTermAndProgramQuery
                {
                    StudentDisplayTitle = "Ada Lovelace", TermProgramDisplayShort = "F26 G5",
                    Items = new List<EndOfSemesterItem>
                    {
                        new EndOfSemesterItem { CourseTitle = "Algebra", TeacherTitle = "Mr. Babbage", AssessmentTitle = "Term 1", CourseDescription = "Equations",
                            GradebookCategories = new List<EOSGradebookCategory>
                            {
                                new EOSGradebookCategory { Title = "Homework", Entries = new List<EOSGradebookEntry> { new EOSGradebookEntry { Title = "Quiz 1" }, new EOSGradebookEntry { Title = "Quiz 2" } } }
                            } },
                        new EndOfSemesterItem { CourseTitle = "Botany", TeacherTitle = "Ms. Somerville", AssessmentTitle = "Term 1", CourseDescription = "Plants" }
                    }
                }
            };
            // Grades and gradebooks switch together under one flag, while the narrative is on in
            // both tests.
            report.Parameters["ShowGrades"].Value = showGradesAndGradebooks;
            report.Parameters["ShowGradebooks"].Value = showGradesAndGradebooks;
            report.Parameters["ShowNarrative"].Value = true;
            report.Parameters["NarrativeHeader"].Value = "Comments:";
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                // The tests search this text, so the strings must appear readably in the PDF
                // bytes.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        [Fact]
        public void EachCourseOfTheStudentPrintsUnderTheStudentWithItsOwnGradebook()
        {
            var text = Print(true);
            Assert.Contains("Ada Lovelace", text);
            // IndexOf gives the first occurrence, or -1 when a string is missing. A missing later
            // string therefore fails the comparison once the earlier one is found.
            Assert.True(text.IndexOf("Algebra") > text.IndexOf("F26 G5"));
            Assert.True(text.IndexOf("Botany") > text.IndexOf("Algebra"));
            Assert.Contains("Mr. Babbage", text);
            Assert.Contains("Ms. Somerville", text);
            Assert.Contains("Assessment: Term 1", text);
            // The gradebook prints under the course that has one; the course without one has none.
            Assert.True(text.IndexOf("Homework") > text.IndexOf("Algebra") && text.IndexOf("Quiz 2") > text.IndexOf("Quiz 1") && text.IndexOf("Quiz 2") < text.IndexOf("Botany"));
            // Exactly one category score line means only the one category printed its footer, and
            // the course without a gradebook added none.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "Overall Category Score:"));
        }

        [Fact]
        public void GradesAndGradebooksAreLeftOffWhenNotAskedFor()
        {
            var text = Print(false);
            Assert.Contains("Botany", text);
            // "Assessment:" is the grade line's label, so its absence shows grades were hidden
            // even though the course itself printed.
            Assert.DoesNotContain("Assessment:", text);
            Assert.DoesNotContain("Homework", text);
        }
    }
}

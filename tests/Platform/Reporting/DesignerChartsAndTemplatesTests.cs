/*
 * Integration tests that save records through the data objects' App accessors as an administrator,
 * then check what the report designer, the charts and the rich-text mail merge read back from the
 * database. Each test first installs a signed-in request and names its fixtures with a short
 * random suffix, so runs can share a database without colliding. Saved fails a test with every
 * validation message when a save is refused. The lead tests each build the same chain of year,
 * program, workflow, enrollment configuration and join record before adding leads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.IO;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.Employees;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// What /admin/reports/designer, /admin/reports/charts and /admin/rtf do with the database, through
    /// the data objects, on the replacement for SQL Server that .ci/run starts; the administrator is
    /// the current user, as on the site.
    /// </summary>
    public class DesignerChartsAndTemplatesTests
    {
        /// <summary>
        /// These app-domain keys are where the ASP.NET runtime looks for the physical and virtual
        /// application root, so site code finds the test output directory as its root.
        /// </summary>
        static DesignerChartsAndTemplatesTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A request of the signed-in administrator, as the pages run in.</summary>
        static void SignedInAsAdministrator()
        {
            // The context stays installed for the rest of the test, so every data call in it runs
            // as this user.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/admin/", ""), new HttpResponse(new StringWriter()))
            {
                User = new GenericPrincipal(new GenericIdentity("admin"), new string[0])
            };
        }

        /// <summary>
        /// Eight hex characters of a new GUID keep titles distinct across runs, for example "Staff
        /// list 1a2b3c4d".
        /// </summary>
        static string Unique(string title) { return title + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static void Saved(ValidationResultCollection result)
        {
            // The message joins the property code, message and additional data of each exception,
            // warning and fatal, so a refused save names what blocked it.
            Assert.True(result.WasSuccessful, string.Join("; ", result.ExceptionsWarningsAndFatals.Select(x => x.PropertyCode + " " + x.Message + " " + x.AdditionalData)));
        }

        [Fact]
        public void DesignerSaveKeepsTheLayoutAndListsTheReportForItsUser()
        {
            SignedInAsAdministrator();
            string reportName = typeof(EmployeeDirectoryReport).FullName;
            var id = Guid.NewGuid();
            bool isCustom;
            var layout = new System.IO.MemoryStream();
            // Loads the built-in report by its type name and serialises its current layout, giving
            // a valid layout to save as a custom report.
            DevExpressReportHelper.LoadReport(reportName, out isCustom).SaveLayout(layout);

            // The designer's Save (SaveReportLayout), then saved.aspx's title and public flag.
            DevExpressReportHelper.SaveReportLayout(reportName, layout.ToArray(), id.ToString());
            // The layout save created a report row under the given id. Reading it back lets the
            // title and public flag be set before the row is updated.
            var report = Report.App.Get(id);
            report.Title = Unique("Staff list");
            report.IsPublic = true;
            Saved(Report.App.Update(report));

            // The current user's custom reports must include this one, with its title and the
            // display name of the report it is based on.
            Assert.Contains(Report.App.GetCustomReportsForCurrentUser(), x => x.ReportID == id && x.Title == report.Title && x.BasedOnNiceName == "Employee Directory Report");
            // Loading by the id string rather than by a type name still yields the base report
            // type, and isCustom comes back true.
            Assert.IsType<EmployeeDirectoryReport>(DevExpressReportHelper.LoadReport(id.ToString(), out isCustom));
            Assert.True(isCustom);
        }

        [Fact]
        public void InquiryChartCountsTheLeadsThatWentIntoInquirySubmitted()
        {
            SignedInAsAdministrator();
            // The status is looked up by its code. The type, phase and status below are created
            // only when the database lacks it, so repeated runs reuse one.
            var status = LeadStatus.App.GetByCode(new InquirySubmittedLeadStatus().UniqueCode);
            if (status == null)
            {
                var type = LeadStatusType.App.New(); type.LeadStatusTypeID = Guid.NewGuid(); type.Title = "Open";
                Saved(LeadStatusType.App.Update(type));
                var phase = LeadPhase.App.New(); phase.Title = "Inquiry"; phase.Code = new InquiryLeadPhase().UniqueCode; phase.Order = 1; phase.Active = true;
                Saved(LeadPhase.App.Update(phase));
                // NewWithLeadPhaseID places the status under the phase, so the phase must be saved
                // first to have its id.
                status = LeadStatus.App.NewWithLeadPhaseID(phase.LeadPhaseID);
                status.LeadStatusTypeID = type.LeadStatusTypeID; status.Code = new InquirySubmittedLeadStatus().UniqueCode; status.Title = "Inquiry Submitted"; status.Order = 1; status.Active = true;
                Saved(LeadStatus.App.Update(status));
            }

            // Substring(10) drops the nine-character year title and its space, leaving the
            // eight-character unique suffix as the code.
            var year = SuperTerm.App.New(); year.Title = Unique("2026-2027"); year.Code = year.Title.Substring(10);
            year.BeginDate = "08/15/2026"; year.EndDate = "06/15/2027"; year.WorkBeginDate = "08/01/2026"; year.WorkEndDate = "06/30/2027";
            Saved(SuperTerm.App.Update(year));
            var grade = Program.App.New(); grade.Title = Unique("Grade 5"); grade.Abbreviation = "G5"; grade.Description = "Fifth grade"; grade.Order = 5; grade.Active = true;
            Saved(Program.App.Update(grade));
            var workflow = LeadWorkflowConfiguration.App.New(); workflow.Title = Unique("Admissions");
            Saved(LeadWorkflowConfiguration.App.Update(workflow));
            // The enrollment configuration belongs to the year, and the join record below offers
            // the program within it under the workflow.
            var enrollment = LeadEnrollmentConfiguration.App.New(); enrollment.SuperTermID = year.SuperTermID; enrollment.Title = "Admissions 2026-2027"; enrollment.ClassSizeIdeal = 18; enrollment.ClassSizeMax = 22; enrollment.BeginDate = "09/01/2026"; enrollment.Active = true;
            Saved(LeadEnrollmentConfiguration.App.Update(enrollment));
            var offered = LeadEnrollmentConfigurationJoinProgram.App.NewWithLeadEnrollmentConfigurationID(enrollment.LeadEnrollmentConfigurationID); offered.ProgramID = grade.ProgramID; offered.LeadWorkflowConfigurationID = workflow.LeadWorkflowConfigurationID; offered.Active = true;
            Saved(LeadEnrollmentConfigurationJoinProgram.App.Update(offered));
            foreach (var name in new[] { "Ada", "Charles" })
            {
                var lead = Lead.App.New(); lead.SuperTermID = year.SuperTermID; lead.ProgramID = grade.ProgramID; lead.DateOfLead = "09/10/2026"; lead.Firstname = name; lead.Lastname = "Lovelace";
                Saved(Lead.App.Update(lead));
                // Both leads enter the status on the same day, inside the chart range below, so
                // the first column should count two.
                Saved(LeadStatus.App.MoveLeadIntoStatus(lead.LeadID, status.LeadStatusID, new DateTime(2026, 9, 15)));
            }

            var chart = Chart.App.New(); chart.Title = Unique("Inquiries"); chart.Type = "Bar"; chart.Orientation = "time-x"; chart.GroupBy = "Data Columns";
            Saved(Chart.App.Update(chart));
            var range = ChartDateRange.App.New(); range.ChartID = chart.ChartID; range.Title = "September"; range.Order = 1; range.SuperTermID = year.SuperTermID;
            // The range selects leads by when they went into a status between its begin and end
            // dates.
            range.SelectionType = "Range"; range.SelectionMode = "Went Into Status"; range.BeginDate = "09/01/2026"; range.EndDate = "09/30/2026";
            Saved(ChartDateRange.App.Update(range));
            // The data column is chosen by a fixed id, and the assertions below identify it by its
            // category title.
            var column = ChartDataColumn.App.New(); column.ChartID = chart.ChartID; column.DataColumnID = "3B99F31A-865B-4074-BA86-24213A3D16B4"; column.Order = 1;
            Saved(ChartDataColumn.App.Update(column));
            // A column on a status that only the first rows hold (Application Submitted).
            var applications = ChartDataColumn.App.New(); applications.ChartID = chart.ChartID; applications.DataColumnID = "28A574A6-32D5-4E86-97A0-7B1401369423"; applications.Order = 2;
            Saved(ChartDataColumn.App.Update(applications));

            // What the charts page draws: a bar for each category of each series.
            var drawn = Chart.App.GetFullWithData(chart.ChartID);
            // Categories follow the data columns' Order. The single date range is the single
            // series, and its points line up with the categories.
            Assert.Equal(new[] { "Inquiry Submitted", "Application Submitted" }, drawn.Categories.Select(c => c.Title).ToArray());
            Assert.Equal("September", drawn.Data.Single().Title);
            // Both leads went into Inquiry Submitted, and none of this test's leads reached the
            // second column's status, so the values are two and zero.
            Assert.Equal(new[] { 2, 0 }, drawn.Data.Single().Data.Select(d => Convert.ToInt32(d.Value)).ToArray());
        }

        /// <summary>A chart's Enrollment Pending column counts the leads whose enrollment is in progress, not the completed
        /// ones (it counted Enrollment Completed again). The charts' data of a minute ago is let go before and after.</summary>
        [Fact]
        public void EnrollmentPendingCountsTheLeadsInEnrollmentInProgress()
        {
            SignedInAsAdministrator();
            // The field is found by name with non-public static binding flags. If it were renamed,
            // GetField would return null and SetValue would throw before the test starts.
            var kept = typeof(ChartDataColumnHelper).GetField("_caches_last", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            kept.SetValue(null, null);
            try
            {
                // The same year, program, workflow and enrollment chain as the inquiry test, built
                // inside try so the cache is cleared again even if a save fails.
                var year = SuperTerm.App.New(); year.Title = Unique("2026-2027"); year.Code = year.Title.Substring(10);
                year.BeginDate = "08/15/2026"; year.EndDate = "06/15/2027"; year.WorkBeginDate = "08/01/2026"; year.WorkEndDate = "06/30/2027";
                Saved(SuperTerm.App.Update(year));
                var grade = Program.App.New(); grade.Title = Unique("Grade 5"); grade.Abbreviation = "G5"; grade.Description = "Fifth grade"; grade.Order = 5; grade.Active = true;
                Saved(Program.App.Update(grade));
                var workflow = LeadWorkflowConfiguration.App.New(); workflow.Title = Unique("Admissions");
                Saved(LeadWorkflowConfiguration.App.Update(workflow));
                var enrollment = LeadEnrollmentConfiguration.App.New(); enrollment.SuperTermID = year.SuperTermID; enrollment.Title = "Admissions 2026-2027"; enrollment.ClassSizeIdeal = 18; enrollment.ClassSizeMax = 22; enrollment.BeginDate = "09/01/2026"; enrollment.Active = true;
                Saved(LeadEnrollmentConfiguration.App.Update(enrollment));
                var offered = LeadEnrollmentConfigurationJoinProgram.App.NewWithLeadEnrollmentConfigurationID(enrollment.LeadEnrollmentConfigurationID); offered.ProgramID = grade.ProgramID; offered.LeadWorkflowConfigurationID = workflow.LeadWorkflowConfigurationID; offered.Active = true;
                Saved(LeadEnrollmentConfigurationJoinProgram.App.Update(offered));
                var leads = new List<Guid>();
                // Two leads go into Enrollment In Progress and one into Enrollment Completed, so
                // only the first two ids should come back.
                foreach (var status in new LeadStatusBase[] { new EnrollmentInProgressLeadStatus(), new EnrollmentInProgressLeadStatus(), new EnrollmentCompletedLeadStatus() })
                {
                    var lead = Lead.App.New(); lead.SuperTermID = year.SuperTermID; lead.ProgramID = grade.ProgramID; lead.DateOfLead = "09/10/2026"; lead.Firstname = "Ada"; lead.Lastname = "Lovelace";
                    Saved(Lead.App.Update(lead));
                    // Statuses here are looked up by code, without the create-if-missing step of
                    // the inquiry test.
                    Saved(LeadStatus.App.MoveLeadIntoStatus(lead.LeadID, LeadStatus.App.GetByCode(status.UniqueCode).LeadStatusID, new DateTime(2026, 9, 15)));
                    leads.Add(lead.LeadID);
                }

                // An unsaved Overall range over the year is enough for the group method, which is
                // called directly rather than through a chart.
                var range = ChartDateRange.App.New(); range.SuperTermID = year.SuperTermID; range.SelectionType = "Overall";
                // Both sides are sorted, so the comparison ignores the order in which the method
                // returns leads.
                Assert.Equal(leads.Take(2).OrderBy(x => x), Galsanex.Platform.Application.Charts.DataColumnGroups.Leads.EnrollmentDataColumnGroup.EnrollmentPendingAll(range).Values.Select(v => v.LeadID).OrderBy(x => x));
            }
            finally { kept.SetValue(null, null); }
        }

        /// <summary>Each column a chart's Lead Statuses Included in Chart offers is kept by a value of its own, so the one picked is
        /// the one drawn (Enrollment Pending: New Enrollment had Enrollment Pending: All's, and drew that).</summary>
        [Fact]
        public void EveryChartColumnOfferedHasAValueOfItsOwn()
        {
            // Groups the offered items by Value and keeps only the groups with more than one item.
            var shared = new ChartDataColumnsPickList().GetItems(null).GroupBy(x => x.Value).Where(g => g.Count() > 1);
            // Asserting on the joined texts makes a failure list the columns that share a value.
            Assert.Empty(shared.Select(g => string.Join(", ", g.Select(x => x.Text))));
        }

        [Fact]
        public void YearOverYearDonationChartDrawsForACampaignBeginningOn29February()
        {
            SignedInAsAdministrator();
            // The previous campaign ends the day before the current one begins.
            var previous = DonationCampaign.App.New(); previous.Title = Unique("Annual Fund 2023"); previous.BeginDate = "2023-03-01"; previous.EndDate = "2024-02-28"; previous.GoalAmount = 1000;
            Saved(DonationCampaign.App.Update(previous));
            // The current campaign begins on a leap day, a date the previous campaign's year does
            // not have.
            var current = DonationCampaign.App.New(); current.Title = Unique("Annual Fund 2024"); current.BeginDate = "2024-02-29"; current.EndDate = "2025-02-28"; current.GoalAmount = 1000;
            Saved(DonationCampaign.App.Update(current));

            // The dashboard widget's Year Over Year chart on the charts page.
            var drawn = DonationWidget.App.GetDonationYearOverYearByCampaign(current.DonationCampaignID, previous.DonationCampaignID);
            Assert.NotNull(drawn);
            // Only the chart's existence and its two categories are checked, not its amounts.
            Assert.Equal(2, drawn.Categories.Count);
        }

        [Fact]
        public void RichTextTemplateIsSavedAndMergedWithAPersonsFields()
        {
            SignedInAsAdministrator();
            var person = Person.App.New(); person.Firstname = "Ada"; person.Lastname = Unique("Lovelace");
            Saved(Person.App.Update(person));

            var merge = new PersonMailMerge();
            // CurrentUserID is read from the installed admin request, and .Value throws if it is
            // null.
            var template = MailMerge.App.New(); template.Title = Unique("Welcome letter"); template.OwnerUserID = PermissionHelper.CurrentUserID.Value;
            // The template is tied to the person mail merge through its base id, which is stored
            // as a string.
            template.MailMergeBaseID = merge.MailMergeBaseID.ToString(); template.DocType = "rtf"; template.IsPublic = false; template.Text = @"{\rtf1\ansi Draft\par}";
            Saved(MailMerge.App.Update(template));

            // rtf/edit's Save: the editor's text into the template.
            var edited = MailMerge.App.Get(template.MailMergeID);
            // The new text holds two merge fields whose instructions name Firstname and Lastname.
            // Their shown results are placeholders that the merge replaces.
            edited.Text = @"{\rtf1\ansi {\fonttbl{\f0 Arial;}}\f0 Dear {\field{\*\fldinst MERGEFIELD Firstname }{\fldrslt <<Firstname>>}} {\field{\*\fldinst MERGEFIELD Lastname }{\fldrslt <<Lastname>>}},\par Welcome.\par}";
            Saved(MailMerge.App.Update(edited));

            // The rtf page's run: the template merged with each selected record of its datasource.
            var text = MailMerge.App.Get(template.MailMergeID).Text;
            // The datasource runs for the one person id. Single then fails if it does not return
            // exactly one row of field values.
            var rows = merge.Datasource.RunToDictionaries(new ParameterDictionary(), new List<Guid> { person.PersonID });
            // Metadata values are attached to the row before merging, and the three nulls pass no
            // further inputs.
            var merged = MailMerge.App.PerformMailMergeWithDevEx(text, MetaDataValue.App.AttachMetaDatas(rows.Single(), null, null, null));
            // The unique last name shows the merged values came from this person's row.
            Assert.Contains("Dear Ada " + person.Lastname + ",", merged);
            Assert.Contains("Welcome.", merged);
        }

        [Fact]
        public void LeadLetterFiledToDocumentsIsTiedToTheLead()
        {
            SignedInAsAdministrator();
            var year = SuperTerm.App.New(); year.Title = Unique("2026-2027"); year.Code = year.Title.Substring(10);
            year.BeginDate = "08/15/2026"; year.EndDate = "06/15/2027"; year.WorkBeginDate = "08/01/2026"; year.WorkEndDate = "06/30/2027";
            Saved(SuperTerm.App.Update(year));
            var grade = Program.App.New(); grade.Title = Unique("Grade 5"); grade.Abbreviation = "G5"; grade.Description = "Fifth grade"; grade.Order = 5; grade.Active = true;
            Saved(Program.App.Update(grade));
            var workflow = LeadWorkflowConfiguration.App.New(); workflow.Title = Unique("Admissions");
            Saved(LeadWorkflowConfiguration.App.Update(workflow));
            var enrollment = LeadEnrollmentConfiguration.App.New(); enrollment.SuperTermID = year.SuperTermID; enrollment.Title = "Admissions 2026-2027"; enrollment.ClassSizeIdeal = 18; enrollment.ClassSizeMax = 22; enrollment.BeginDate = "09/01/2026"; enrollment.Active = true;
            Saved(LeadEnrollmentConfiguration.App.Update(enrollment));
            var offered = LeadEnrollmentConfigurationJoinProgram.App.NewWithLeadEnrollmentConfigurationID(enrollment.LeadEnrollmentConfigurationID); offered.ProgramID = grade.ProgramID; offered.LeadWorkflowConfigurationID = workflow.LeadWorkflowConfigurationID; offered.Active = true;
            Saved(LeadEnrollmentConfigurationJoinProgram.App.Update(offered));
            var lead = Lead.App.New(); lead.SuperTermID = year.SuperTermID; lead.ProgramID = grade.ProgramID; lead.DateOfLead = "09/10/2026"; lead.Firstname = "Ada"; lead.Lastname = Unique("Lovelace");
            Saved(Lead.App.Update(lead));
            // The document's type is taken by the mail-merge document type code.
            var doc = Document.App.New(); doc.DocumentTypeID = DocumentType.App.GetOrCreateByCode(MailMergeBase.MailMergeDocumentType).DocumentTypeID;
            doc.Filename = "Letter.pdf"; doc.Extension = ".pdf"; doc.Title = Unique("Letter");
            Saved(Document.App.Update(doc));

            // What the rtf page's push does for each letter once it is stored: tie it to its record.
            Saved(new LeadMailMerge().TieParentsToDocument(doc.DocumentID, new ParameterDictionary { { "LeadID", lead.LeadID } }));
            // The join is read by both the document id and the lead id, and its parent class must
            // be the lead's system class id.
            Assert.Equal(lead.GetSystemClassId(), DocumentJoin.App.Get(doc.DocumentID, lead.LeadID).ParentSystemClassID);
        }
    }
}

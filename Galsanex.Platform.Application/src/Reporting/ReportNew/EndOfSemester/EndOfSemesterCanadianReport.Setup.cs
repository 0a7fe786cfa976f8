/*
 * Defines a DevExpress end-of-semester student report, registers its parameters, prints it and
 * files it as a document. The constructor builds the designer layout, registers every parameter,
 * and loads optional logo and signature images from the web application's asset folder. At print
 * time, the BeforePrint handler reads those parameters by name and uses them to show or hide bands
 * and controls and to apply a title font. When matrix keys go on a separate page, the handler also
 * builds one HTML key from the matrix scales in the data source. WriteToDisk files the rendered
 * report for one student, program and term, and AdjustReportParametersBeforeWriteToDisk forces the
 * in-house, single-print settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using ReportParameter = DevExpress.XtraReports.Parameters.Parameter;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterCanadianReport : DevExpressReportWrapper
    {

        /// <summary>
        /// Backing value for DocumentMetaDataReportType. WriteToDisk appends "_FORCOURSE" to it
        /// when a course ID is supplied, and the changed value stays on this instance.
        /// </summary>
        private string _reporttype = "END OF SEMESTER";

        private string actual_student_title = "";

        private System.ComponentModel.IContainer components = null;

        public EndOfSemesterCanadianReport()
        {
            // Runs before the image loading below, because that code assigns to designer controls
            // such as picLogo1 and picMainLogo, which must already exist.
            InitializeComponent();

            // The BeforePrint handler looks up these parameters by name, so they must be
            // registered here before any printing takes place.
            Init();
            // The empty catch swallows any failure, such as an unreadable image file. The report
            // is then still built, and any image not yet loaded keeps its designer state.
            try
            {
                Bitmap logoSmallBitmap = null;
                Bitmap logoLargeBitmap = null;
                Bitmap signatureBitmap = null;
                // HttpContext.Current is null outside a web request, and then none of the three
                // images is loaded.
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    // MapPath turns the app-relative path into a physical file path. If the file
                    // does not exist, the control is left as the designer configured it.
                    string logoFileSmall = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");
                    if (File.Exists(logoFileSmall))
                    {
                        logoSmallBitmap = new Bitmap(logoFileSmall);
                        picLogo1.Image = logoSmallBitmap;
                        // The logo is made visible only once an image has loaded. A ShowLogo value
                        // of false later hides both logos again.
                        picLogo1.Visible = true;
                    }
                    string logoFileLarge = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-lg.png");
                    if (File.Exists(logoFileLarge))
                    {
                        logoLargeBitmap = new Bitmap(logoFileLarge);
                        picMainLogo.Image = logoLargeBitmap;
                        picMainLogo.Visible = true;
                    }
                    string signatureFile = context.Server.MapPath("~/client-assets/images/reports/signature-canadian-report.png");
                    if (File.Exists(signatureFile))
                    {
                        signatureBitmap = new Bitmap(signatureFile);
                        xrPictureBox1.Image = signatureBitmap;
                        xrPictureBox1.Visible = true;
                    }
                }

            }
            catch { }

        }

        private void Init()
        {
            // Parameters marked Visible = false are hidden from the parameter prompt, and the rest
            // keep the library default. BeforePrint reads the bool parameters with "as bool?", so
            // a value of any other type reads as null and matches neither the true nor the false
            // branch.
            Parameters.AddRange(new ReportParameter[]
            {
                new ReportParameter { Name = "Style", Type = typeof(int) },
                new ReportParameter { Visible = false, Name = "TermID", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "AssessmentPeriodID", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ProgramID", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "EnrollmentID", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "CourseID", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "CoverSheet", Type = typeof(string) },
                new ReportParameter { Name = "ShowReportTitleOnCover", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowCourseAttendance", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowAttendance", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ShowAttendanceStyle", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "Inhouse", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowAbsentAndTardy", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowTeacher", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowTeacherSalutation", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowSemester", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGrades", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowCourseDescription", Type = typeof(bool) },
                new ReportParameter { Name = "CourseDescriptionHeader", Type = typeof(string) },
                new ReportParameter { Name = "ItalicizeCourseDescription", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowNarrative", Type = typeof(bool) },
                new ReportParameter { Name = "NarrativeHeader", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ShowMatrixes", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowComparisonMatrixes", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowKey", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "PrintMatrixKeysOnSeparatePage", Type = typeof(bool) },
                new ReportParameter { Name = "MatrixTitleFontSize", Type = typeof(string) },
                new ReportParameter { Name = "MatrixAbbreviationTitleFontSize", Type = typeof(string) },
                new ReportParameter { Name = "HideEmptyMatrixLineItems", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGradebooks", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGradebookOverallScore", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGradebookCategories", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGradebookCategoryAssignments", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowGradebookCategoryScores", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowLogo", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowSchoolName", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowTranscriptSemesterSummary", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "ShowTranscriptFullSummary", Type = typeof(bool) },
                new ReportParameter { Name = "TranscriptFullStartProgramID", Type = typeof(string) },
                new ReportParameter { Name = "TranscriptFullEndProgramID", Type = typeof(string) },
                new ReportParameter { Name = "ForceCourseSectionGrouping", Type = typeof(bool) },
                new ReportParameter { Name = "ForceMatrixToNewPageToFit", Type = typeof(bool) },
                new ReportParameter { Name = "ForceNewPageForEachCourse", Type = typeof(bool) },
                new ReportParameter { Name = "ReportMessageHeader", Type = typeof(string) },
                new ReportParameter { Name = "ReportMessageFooter", Type = typeof(string) },
                new ReportParameter { Name = "ShowSignatureImage", Type = typeof(bool) },
                new ReportParameter { Visible = false, Name = "BlockTitle", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ClassesTitle", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ReportTitle", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "TitleFont", Type = typeof(string) },
                new ReportParameter { Name = "ReportFileName", Type = typeof(string) },
                new ReportParameter { Visible = false, Name = "ShowGovernmentIdentification", Type = typeof(bool) },
                new ReportParameter { Name = "GovernmentIDLabel", Type = typeof(string) }
            });
        }

        /// <summary>
        /// Each flag is compared to true or false explicitly, so an unset flag changes nothing and
        /// the designer state stands. For example, a null ShowLogo keeps the logos visible, and a
        /// null ShowGradebooks leaves DetailReportGradebook as designed.
        /// </summary>
        private void EndOfSemesterStyle1Report_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The title font is applied only when TitleFont holds a non-empty string. It goes to
            // the cover texts and to the student, course, department and teacher headings.
            string startFont = Parameters["TitleFont"].Value as String;
            if (!String.IsNullOrEmpty(startFont))
            {
                SetFont(txtCoverStudentTitle, startFont);
                SetFont(txtCoverSchoolAddress, startFont);
                SetFont(txtCoverSchoolName, startFont);
                SetFont(txtCoverTermProgramDisplay, startFont);
                SetFont(txtStudentTitle, startFont);
                SetFont(txtCourseTitle, startFont);
                SetFont(txtDepartmentTitle, startFont);
                SetFont(txtTeacherTitle, startFont);
            }


            //HandleParameterVisibility
            if (this.Parameters["ShowLogo"].Value as bool? == false)
            {
                picLogo1.Visible = false;
                picMainLogo.Visible = false;
            }

            // The key band is shown only when this flag is exactly true. A null or false value
            // hides it, and the key text is not built.
            if (Parameters["PrintMatrixKeysOnSeparatePage"].Value as bool? != true)
            {
                this.bandMatrixScaleKeys.Visible = false;
            }
            else
            {
                this.bandMatrixScaleKeys.Visible = true;
                //Generate Matrix key list
                var dsObject = (sender as DevExpressReportWrapper).DataSource;
                Type objectType = dsObject.GetType();


                if(dsObject is List<ByTermAndProgramQuery> matrixList)
                {
                    StringBuilder keyText = new StringBuilder();
                    // This list records every scale already written, so each scale appears once in
                    // the key. For example, if three courses use the same scale ID, only the first
                    // matrix reached adds an entry.
                    List<Guid> usedMatrixScaleIDs = new List<Guid>();

                    foreach (var program in matrixList)
                    {
                        if (program.Items == null)
                            continue;
                        foreach (var item in program.Items)
                        {
                            // Items with neither plain nor comparison matrices add nothing to the
                            // key.
                            if (item.Matrices == null && item.ComparisonMatrices == null)
                                continue;
                            //select all the matrixes we want to include a key.
                            var matrices = new List<EvaluationMatrixJoin.Full>();
                            if (item.Matrices != null)
                                matrices.AddRange(item.Matrices);
                            if (item.ComparisonMatrices != null)
                            {
                                // Each comparison entry holds its own list of matrices. Those are
                                // flattened into the same list, so their scales are keyed
                                // alongside the plain ones.
                                foreach (var comparisonItem in item.ComparisonMatrices)
                                    matrices.AddRange(comparisonItem.Items);
                            }

                            foreach (var matrix in matrices)
                            {
                                // Matrices with no scale ID are skipped.
                                if (!matrix.EvaluationMatrixScaleID.HasValue)
                                    continue;
                                if (usedMatrixScaleIDs.Contains(matrix.EvaluationMatrixScaleID.Value))
                                    continue;

                                // A scale skipped here for having no items is not recorded as
                                // used, so a later matrix with the same scale ID and a non-empty
                                // item list can still add it.
                                if (matrix.ScaleItems == null || matrix.ScaleItems.Count == 0)
                                    continue;

                                string scaleTitle = matrix.EvaluationMatrixScaleTitle;
                                string scaleDescription = matrix.ScaleDescription;
                                string matrixDescription = matrix.EvaluationMatrixScaleDescription;
                                StringBuilder scaleItemText = new StringBuilder();
                                // Scale items are listed in ascending Order, one "Abbreviation:
                                // text" line each. The text is the item's Description, or its
                                // Title when the description is null or empty.
                                foreach (var scaleItem in matrix.ScaleItems.OrderBy(x => x.Order))
                                {
                                    scaleItemText.AppendFormat("{0}: {1}<br/>", scaleItem.Abbreviation, String.IsNullOrEmpty(scaleItem.Description) ? scaleItem.Title : scaleItem.Description);
                                }
                                // The output is HTML, so newlines in the description become <br />
                                // tags. When the description is empty, matrixDescription stays
                                // empty and the italic line is left out.
                                if (!String.IsNullOrEmpty(matrixDescription))
                                    matrixDescription = String.Format("<span style='font-style:italic;display: inline-block;margin-bottom: 2px;'>Description: {0}</span><br/>", matrixDescription.Replace("\n", "<br />"));
                                // Each scale produces one block: a bold title, the optional
                                // description, an underlined "Key" heading, and then the item
                                // lines.
                                keyText.AppendFormat("<span style='font-family: arial;font-size: 10pt;'><span style='font-size: 12pt;font-weight: bold;'>Title: {0}</span><br />{1}<span style='text-decoration: underline;'>Key</span><br />{2}<br/></span>",
                                    scaleTitle, matrixDescription, scaleItemText.ToString());
                                usedMatrixScaleIDs.Add(matrix.EvaluationMatrixScaleID.Value);
                            }

                            //Clean up memory of unused Key information
                            if (item.ComparisonMatrices != null)
                            {
                                foreach (var comparisonItem in item.ComparisonMatrices)
                                {
                                    comparisonItem.ScaleDescription = null;
                                }
                            }
                            if (item.Matrices != null)
                            {
                                foreach (var matrixItem in item.Matrices)
                                    matrixItem.ScaleDescription = null;
                            }

                        }
                    }
                    // If no matrix had a scale ID and scale items, the key is set to an empty
                    // string.
                    txtAllScaleKeys.Html = keyText.ToString();
                }
            }

            // panelAbsent is only ever turned on here, never hidden, so a false value leaves its
            // designer visibility in place.
            if (this.Parameters["ShowAbsentAndTardy"].Value as bool? == true)
            {
                panelAbsent.Visible = true;
            }

            if (this.Parameters["ShowSchoolName"].Value as bool? == false)
            {
                this.txtCoverSchoolName.Visible = false;
                this.txtCoverSchoolAddress.Visible = false;
            }


            // "No" drops the student cover header, and "Only" keeps the cover but hides the
            // detail, item and footer bands. Any other value, including null, leaves all of them
            // as designed.
            if (Parameters["CoverSheet"].Value as String == "No")
                this.headerStudent.Visible = false;
            else if (Parameters["CoverSheet"].Value as String == "Only")//Make a Blank page since the COverSheet header does not take into account whether something should actually be printed
            {
                Detail.Visible = false;
                DetailReportForItems.Visible = false;
                footerStudent.Visible = false;
            }




            // The report title on the cover is hidden only when this flag is exactly false.
            if (Parameters["ShowReportTitleOnCover"].Value as bool? == false)
                this.xrLabel23.Visible = false;

            // Only an explicit false removes the binding. A null value keeps the teacher name
            // bound.
            if (Parameters["ShowTeacher"].Value as bool? == false)
                txtTeacherTitle.DataBindings.Remove(this.txtTeacherTitle.DataBindings["Text"]);//overwrite the text binding - otherwsie wondery devexpress would nullreferenceexception

            // "End" shows the bottom attendance text and "Beginning" shows the top one. Any other
            // value turns neither on.
            string attendanceSection = Parameters["ShowAttendance"].Value as String;
            //handle parameter display
            if (attendanceSection == "End")
                txtAttendanceBottom.Visible = true;
            else if (attendanceSection == "Beginning")
                txtAttendanceTop.Visible = true;

            //Grades
            if (Parameters["ShowGrades"].Value as bool? == false)
                txtAssessment.Visible = false;

            //Course Description
            if (this.Parameters["ShowCourseDescription"].Value as bool? == false)
                pnlCourseDescription.Visible = false;

            //Gradebook
            if (this.Parameters["ShowGradebooks"].Value as bool? == true)
                DetailReportGradebook.Visible = true;

            //Matrix
            if (this.Parameters["ShowMatrixes"].Value as bool? == true)
                DetailMatrix.Visible = true;
            // Comparison matrices have their own sub-report, controlled separately from the plain
            // matrix sub-report.
            if (this.Parameters["ShowComparisonMatrixes"].Value as bool? == true)
                DetailComparisonMatrix.Visible = true;


            // When grouping is not forced, the department header is no longer printed together
            // with the band that follows, and Detail1 may split across pages.
            if (this.Parameters["ForceCourseSectionGrouping"].Value as bool? == false)
            {
                headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.None;
                Detail1.KeepTogether = false;
            }

            // With this flag set to false, the matrix group header and both matrix detail bands
            // may break across pages instead of moving whole to the next page.
            if (this.Parameters["ForceMatrixToNewPageToFit"].Value as bool? == false)
            {
                MatrixGroupHeader.KeepTogether = false;
                Detail2.KeepTogether = false;
                Detail6.KeepTogether = false;
            }
            // The next four checks hide parts of the gradebook separately: the overall score
            // header, the category bands, the assignment rows and the category score footer.
            if (this.Parameters["ShowGradebookOverallScore"].Value as bool? == false)
            {
                GradebookGroupHeader.Visible = false;
            }
            if (this.Parameters["ShowGradebookCategories"].Value as bool? == false)
            {
                Detail3.Visible = false;
                DetailReport1.Visible = false;
            }
            if (this.Parameters["ShowGradebookCategoryAssignments"].Value as bool? == false)
            {
                Detail4.Visible = false;
            }
            if (this.Parameters["ShowGradebookCategoryScores"].Value as bool? == false)
            {
                GradebookFooter.Visible = false;
            }

            if (this.Parameters["ForceNewPageForEachCourse"].Value as bool? == true)
            {
                // AfterBandExceptLastEntry breaks after each course except the last, so no blank
                // page follows the final course.
                CoursePageBreak.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            }

            // xrLabel24 is hidden only on an explicit false.
            if (this.Parameters["ShowGovernmentIdentification"].Value as bool? == false)
            {
                xrLabel24.Visible = false;
            }
        }
        /// <summary>
        /// Names the two message parameters registered in Init.
        /// </summary>
        public override List<string> TextAreas { get { return (new List<string>() { "ReportMessageHeader", "ReportMessageFooter" }); } }

        public override string NiceReportTitle
        {
            get { return "Student End of Semester Report"; }
        }

        public override ViewSecurity SecureWith
        {
            // Ties this report to the Enrollment type and the "VIEW" action.
            get { return new ViewSecurity(typeof(Enrollment), "VIEW"); }
        }

        public override string DocumentMetaDataReportType
        {
            get { return this._reporttype; }
            set { this._reporttype = value; }
        }

        /// <summary>
        /// DataObject is cast with "as", so anything other than a ByTermAndProgramQuery gives null,
        /// and the next line throws a NullReferenceException.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            var studentProgram = DataObject as ByTermAndProgramQuery;
            string termTitle = studentProgram.TermTitle;
            string programTitle = studentProgram.ProgramTitle;
            string studentTitle = studentProgram.StudentDisplayTitle;
            // base.Parameters is needed here because the method argument named Parameters hides
            // the report's own collection. Convert.ToString turns a null value into an empty
            // string, so the default prefix applies.
            string actualStudentTitle = System.Convert.ToString(base.Parameters["ReportFileName"].Value) ?? "";
            if(String.IsNullOrEmpty(actualStudentTitle))
            {
                actualStudentTitle = "End of Semester report for";
            }
            // With the default prefix, student "Student One", program "Grade 5" and term "Fall",
            // the title is "End of Semester report for Student One, Grade 5 - Fall". The file path
            // becomes "End_of_Semester_report_for_Student_One_Grade_5_Fall"; only spaces are
            // replaced, and other characters are kept.
            string title = String.Format("{3} {0}, {1} - {2}",
                studentTitle, programTitle, termTitle, actualStudentTitle);
            string filePath = String.Format("{3}_{0}_{1}_{2}", studentTitle, programTitle, termTitle, actualStudentTitle).Replace(" ", "_");

            Guid StudentID = studentProgram.StudentID;
            Guid TermID = studentProgram.TermID;
            Guid ProgramID = studentProgram.ProgramID;
            Guid AssessmentPeriodID = studentProgram.AssessmentPeriodID;

            // These IDs link the stored document to its student, term, program and assessment
            // period.
            Dictionary<string,string> entityMapping = new Dictionary<string,string>();
            entityMapping["StudentID"] = StudentID.ToString();
            entityMapping["TermID"] = TermID.ToString();
            entityMapping["ProgramID"] = ProgramID.ToString();
            entityMapping["AssessmentPeriodID"] = AssessmentPeriodID.ToString();
            // The course branch runs only when the argument dictionary yields a Guid for CourseID.
            // It then links the course, appends its title, and marks the report type as
            // course-specific.
            if (Parameters.GetValueOr<Guid?>("CourseID", null) is Guid courseID)
            {
                entityMapping["CourseID"] = courseID.ToString();
                title = String.Format("{0} - {1}", title, Course.App.Get(courseID).Title);

                DocumentMetaDataReportType = DocumentMetaDataReportType + "_FORCOURSE";
            }

            // The report is written under the "STUDENTREPORT" category using the title, path and
            // entity links built above.
            var majorResult = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", title, filePath, entityMapping);
            if (majorResult.WasSuccessful)
            {
                // On success, the helper's message is replaced with one that says whether the
                // assessment period releases reports to parents. If the period lookup returns
                // null, the helper's own message is kept.
                var assessmentPeriod = AssessmentPeriod.App.Get(AssessmentPeriodID);

                if (!(assessmentPeriod is null))
                    if (assessmentPeriod.ReleaseToParents)
                        majorResult.Message = "Reports have been published and released to portals.";
                    else
                        majorResult.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to Release to Parents.";
            }

            // Failures from the write are returned without change, and no release message is
            // added.
            return majorResult;
        }

        /// <summary>
        /// Before returning, this overwrites Inhouse with true and PrintConfig with "Single",
        /// whatever the caller passed. It changes the same dictionary it was given and returns it.
        /// </summary>
        public override ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            Parameters["Inhouse"] = true;
            Parameters["PrintConfig"] = "Single";
            return Parameters;
        }


    }//End EndOfSemesterCanadianReport
}

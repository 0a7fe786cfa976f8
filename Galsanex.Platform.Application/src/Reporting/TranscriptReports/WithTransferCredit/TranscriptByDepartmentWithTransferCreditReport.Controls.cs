/*
 * Defines the controls and behaviour of a DevExpress report that lists a student's courses grouped
 * by department. The constructor builds the controls, then tries to load a logo from the web
 * application's folder. Validate requires three ids before a run. WriteToDisk passes the report to
 * the static DoWriteFor, which looks up the gather term and admission, builds a title and
 * visibility keys, stores AdmissionID in the parameters, and then calls CalculateFileName so the
 * stored file name can include the person's name. CalculateFileName reads only the parameter
 * dictionary, so it also works on a fresh instance.
 */
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit {
    using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment;
    using System.ComponentModel;
    using DevExpress.XtraReports.UI;
    using DevExpress.DataAccess.ObjectBinding;
    using System.Collections.Generic;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Validation;
    using System;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.Data;


    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper {

        /// <summary>
        /// The bands, labels, panels and the data source below are the report's layout objects;
        /// they are only used after the constructor has called InitializeComponent.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel txtDepartmentTitle;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel txtCredits;
        private XRLabel txtCourseAssessment;
        private XRLabel txtGradeLevel;
        private XRLabel txtTermCode;
        private XRLabel txtAcademicYear;
        private XRLabel txtCourseTitle;
        private BackgroundWorker backgroundWorker1;
        private CalculatedField StudentLastCommaFirst;
        private XRLabel xrLabel33;
        /// <summary>
        /// txtSchoolCode is the only public control here, so code outside the class can reach and
        /// change it directly.
        /// </summary>
        public XRLabel txtSchoolCode;
        private XRPictureBox picMainLogo;
        private XRLabel txtGraduationDate;
        private XRLabel txtWithdrawDate;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel34;
        private XRLabel txtGuardianInfoLabel;
        private XRLabel xrLabel13;
        private XRLabel txtGuardians;
        private XRLabel txtStudentPrimaryAddress;
        private XRLabel xrLabel1;
        private ReportFooterBand ReportFooter;
        private XRPanel TransferExpPanel;
        private XRLabel txtTransferCoursesIntruction;
        private XRLabel txtTransferCoursesSchoolName;
        private XRPanel xrPanel4;
        private XRPanel pnlSignature;
        private XRPanel xrPanel2;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLabel txtSignatureDate;
        private XRLabel xrLabel55;
        private XRPanel xrPanel1;
        private XRLabel txtCumulativeCredits;
        private XRLabel txtCollegeAdmissionWeightedGPA;
        private XRLabel txtWeightedGPA;
        private XRLabel txtGPA;
        private XRLabel txtCollegeAdmissionGPA;
        private XRLabel xrLabel10;
        private XRLabel txtCommunityServiceHours;
        private XRLabel txtAcademicYearColumn1Header;
        private XRLabel txtTermColumn1Header;
        private XRLabel txtProgramAbbreviationColumn1Header;
        private XRLabel txtCourseTitleColumn1Header;
        private XRLabel txtCourseAssessmentColumn1Header;
        private XRLabel txtCreditsColumn1Header;
        private PageFooterBand PageFooter;
        private XRLabel txtCommunityServiceHours2;
        private XRPanel xrPanel3;
        private XRPanel pnlSignature2;
        private XRPanel xrPanel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel txtSignatureDate2;
        private XRLabel xrLabel7;
        private XRPanel xrPanel7;
        private XRLabel txtCumulativeCredits2;
        private XRLabel txtCollegeAdmissionWeightedGPA2;
        private XRLabel txtWeightedGPA2;
        private XRLabel txtGPA2;
        private XRLabel txtCollegeAdmissionGPA2;
        private XRLabel xrLabel17;
        private XRPanel TransferExpPanel2;
        private XRLabel xrLabel18;
        private XRLabel txtTransferCoursesSchoolName2;
        private ReportHeaderBand ReportHeader;
        private GroupFooterBand GroupFooter1;
        private XRLabel txtCommunityServiceHours3;
        private XRPanel TransferExpPanel3;
        private XRLabel txtTransferCoursesIntruction3;
        private XRLabel txtTransferCoursesSchoolName3;
        private XRLabel txtTranscriptMessage3;
        private XRLabel txtCourseAssessmentColumn2Header;
        private XRLabel txtCourseTitleColumn2Header;
        private XRLabel txtProgramAbbreviationColumn2Header;
        private XRLabel txtTermColumn2Header;
        private XRLabel txtAcademicYearColumn2Header;
        private XRLabel txtCreditsColumn2Header;
        private XRPanel xrPanel5;
        private XRLabel txtGpaExplanation3;
        private XRPanel xrPanel10;
        private XRLabel txtCumulativeCredits3;
        private XRLabel txtCollegeAdmissionWeightedGPA3;
        private XRLabel txtWeightedGPA3;
        private XRLabel txtGPA3;
        private XRLabel txtCollegeAdmissionGPA3;
        private PageHeaderBand PageHeader;
        private XRLabel duplexLabel;
        private XRPanel pnlSignature3;
        private XRPanel xrPanel9;
        private XRLabel xrLabel6;
        private XRLabel xrLabel9;
        private XRLabel txtSignatureDate3;
        private GroupFooterBand GroupFooter2;
        private XRLabel txtEnrollmentTranscriptNotes;
        private XRLabel xrLabel35;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel txtLabelWithdrawDate;
        private XRLabel txtLabelGraduationDate;
        private XRLabel xrLabel2;
        private XRPanel pnlGraduationLabelAndDate;
        private XRLabel txtAltGraduationDate;
        private XRLabel txtAltGraduationLabel;
        private XRPanel xrPanel11;

        /// <summary>
        /// Starts null.
        /// </summary>
        private IContainer components = null;


        public TranscriptByDepartmentWithTransferCreditReport() {
            InitializeComponent();
            Init();
            // This assignment runs after InitializeComponent and Init, so any list those calls put
            // in DuplexList is replaced by an empty one.
            DuplexList = new List<DuplexShape>();
            // Any exception while finding or decoding the logo is caught and ignored. Construction
            // therefore never fails because of the image, and the picture box keeps whatever image
            // it already had.
            try {
                System.Drawing.Bitmap LogoImage = null;
                // HttpContext.Current is null outside an ASP.NET request, for example on a
                // background thread, so the logo is only loaded when the report is built during a
                // web request.
                var Context = System.Web.HttpContext.Current;
                if (Context != null) {
                    // MapPath turns the app-relative "~/" path into a physical path under the site
                    // root.
                    string LogoPath = Context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    // Checking first avoids the exception that the Bitmap constructor throws for a
                    // missing file. When the file is absent, the picture box is left unchanged.
                    if (System.IO.File.Exists(LogoPath)) {
                        LogoImage = new System.Drawing.Bitmap(LogoPath);
                        picMainLogo.Image = LogoImage;
                    }
                }
            } catch {
            }
        }


        /// <summary>
        /// Each read of this property creates a new datasource object, so callers do not share one
        /// instance.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new ReportDatasources.TranscriptVersion2.WithTransferCredit.ByDepartmentWithTransferCreditReportDatasource(); }
        }


        /// <summary>
        /// Fixed help text that names the layout parameters affecting page spacing; the same string
        /// is returned on every call.
        /// </summary>
        public override string Instructions
        {
            get
            {
                return
"This report creates transcripts that are grouped by departments. Within each department, courses are ordered by academic year, " +
"then term, then program, and finally by course title. This report offers a number of options to control how much information you " +
"can display on a page. We will let you decide whether legibility or reducing the number of printed pages is the highest priority. " +
"The most important parameters that may affect the spacing on this report include: (A) Course Listing Font Size, (B) Column Snaking " +
"Style, (C) Footer Style, and (D) Force Departments To Start On Next Column If Not Enough Space. Play with those parameters if " +
"you're looking to create more space on each page.";
            }
        }


        /// <summary>
        /// Each check runs in its own block, so every missing id adds a result and a caller sees
        /// all of them at once instead of only the first. A parameter counts as missing when
        /// GetValueOr yields null for it.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary Parameters) {
            var RetVal = ValidationResultCollection.Success;

            {
                var Checker = Parameters.GetValueOr<Guid?>("GatherTermID", null);
                if (!Checker.HasValue) {
                    RetVal.AddResult("GatherTermID", "Please provide a gather term.");
                }
            }

            {
                var Checker = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
                if (!Checker.HasValue) {
                    RetVal.AddResult("RunForProgramID", "Please provide a program to run for.");
                }
            }

            {
                var Checker = Parameters.GetValueOr<Guid?>("StartProgramID", null);
                if (!Checker.HasValue) {
                    RetVal.AddResult("StartProgramID", "Please provide a program to run for.");
                }
            }

            // If no check added a result, this is still the Success collection it started from.
            return RetVal;
        }


        /// <summary>
        /// Always true for this report.
        /// </summary>
        public override bool CanPublish { get { return true; } }

        /// <summary>
        /// Fixed type string attached to the report's document metadata.
        /// </summary>
        public override string DocumentMetaDataReportType {
            get { return "TRANSCRIPTREPORT"; }
        }


        /// <summary>
        /// Static so that another report can reuse the same save logic with its own wrapper
        /// instance and title word. DataObject is expected to be a TranscriptByDepartment, and
        /// GatherTermID must hold a value; Validate requires it, and .Value throws
        /// InvalidOperationException when it is null.
        /// </summary>
        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord) {
            var dataObject = DataObject as TranscriptByDepartment;

            var GatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            var GatherTerm = GalsanexCrudApplicationLogic<Term, tw_Term, Term.Full, Guid, Term.App>.Get(GatherTermID.Value);

            var AdmissionID = dataObject.AdmissionID;
            var Admission = GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(AdmissionID);
            var StudentID = Admission.StudentID;
            // These keys tie the stored document to the student and the admission and mark it as
            // the department variant.
            var DisplayVisibility = new Dictionary<string, string> {
                ["StudentID"] = StudentID.ToString(),
                ["AdmissionID"] = AdmissionID.ToString(),
                ["Type"] = "Department"
            };
            // The placeholders are out of argument order, so the text reads TitleWord, "for",
            // first name, last name, " - ", then the term title; for example "Department
            // Transcript for <first> <last> - <term title>".
            string DocumentTitle = string.Format("{1} for {0} {3} - {2}", dataObject.StudentFirstName, TitleWord, GatherTerm.Title, dataObject.StudentLastName);

            // The caller's dictionary is changed here, so AdmissionID stays in Parameters after
            // this method returns.
            Parameters["AdmissionID"] = AdmissionID; //This is important because we need the Admission ID when we're constructing the file name.
            // Building a new instance runs the full constructor again, including the logo load,
            // only to compute the name; CalculateFileName itself uses nothing but Parameters.
            var FileName = new TranscriptByDepartmentWithTransferCreditReport().CalculateFileName(Parameters); //This is important because we might have other reports that are also named transcript, and on the Document Management Console we want to be able to see that this printing was Transcript By Department. 
            // The result of the document write is returned as is; this method adds no checks of
            // its own.
            ValidationResultCollection RetVal = DevExpressReportHelper.WriteReportToDocuments(THIS, "STUDENTREPORT", DocumentTitle, FileName, DisplayVisibility);
            return RetVal;
        }


        /// <summary>
        /// Passes itself as the report to save and "Department Transcript" as the title word.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters) {
            return DoWriteFor(DataObject, Parameters, this, "Department Transcript");
        }


        /// <summary>
        /// Every id is optional; a lookup runs only for ids that are present. The name is an
        /// optional prefix, then "DepartmentTranscript-", then the start and end term. For example,
        /// with a person and term codes A1 and B2 it gives "First_Last-DepartmentTranscript-A1-B2";
        /// with no ids at all it gives "DepartmentTranscript-".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters) {
            var AdmissionID = Parameters.GetValueOr<Guid?>("AdmissionID", null);
            var ProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            var IncludeOnTranscriptStartTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID", null);
            var IncludeOnTranscriptEndTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID", null);
            // The person is looked up by admission id, and their first and last names go into the
            // prefix.
            var Admission = AdmissionID == null ? null : Person.App.GetByAdmissionID(AdmissionID.Value);
            var Program = ProgramID == null ? null : GalsanexCrudApplicationLogic<Program, tw_Program, Program.Full, Guid, Program.App>.Get(ProgramID.Value);
            var StartTerm = IncludeOnTranscriptStartTermID == null ? null : GalsanexCrudApplicationLogic<Term, tw_Term, Term.Full, Guid, Term.App>.Get(IncludeOnTranscriptStartTermID.Value);
            var EndTerm = IncludeOnTranscriptEndTermID == null ? null : GalsanexCrudApplicationLogic<Term, tw_Term, Term.Full, Guid, Term.App>.Get(IncludeOnTranscriptEndTermID.Value);


            string RetVal = "";

            // A person takes priority over the program title; when neither exists the name starts
            // directly with "DepartmentTranscript-".
            if (Admission != null) RetVal += string.Format("{0}_{1}", Admission.Firstname, Admission.Lastname);
            else if (Program != null) RetVal += Program.Title;
            // The separator is added only when a prefix exists, so the name never begins with a
            // hyphen.
            if (!string.IsNullOrEmpty(RetVal)) RetVal += "-";
            RetVal += "DepartmentTranscript-";

            if (StartTerm != null) {
                // The term code is preferred; the title is used when the code is null or empty.
                if (!string.IsNullOrEmpty(StartTerm.Code)) RetVal += StartTerm.Code;
                else RetVal += StartTerm.Title;
            }
            if (EndTerm != null) {
                // This hyphen is skipped when the name already ends in one. That happens when
                // there is no start term, so an end term alone gives "DepartmentTranscript-B2"
                // rather than a double hyphen.
                if (!RetVal.EndsWith("-")) RetVal += "-";
                if (!string.IsNullOrEmpty(EndTerm.Code)) RetVal += EndTerm.Code;
                else RetVal += EndTerm.Title;
            }
            // No extension is added here.
            return RetVal;
        }

        /// <summary>
        /// The handler has an empty body, so printing goes ahead with no extra step from it.
        /// </summary>
        private void TranscriptByDepartmentWithTransferCreditReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
        }


    }
}

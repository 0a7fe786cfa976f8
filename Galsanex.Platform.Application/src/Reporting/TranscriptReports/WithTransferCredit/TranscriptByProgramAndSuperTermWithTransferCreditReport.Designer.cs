namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm;
    using DevExpress.XtraReports.UI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application;
    using Galsanex.Platform.Application.Reporting;

    public partial class TranscriptByProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel txtProgramAndSuperTermGroupTitle;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand CourseDetailBand;
        private DevExpress.XtraReports.UI.XRLabel txtAttemptedCredits;
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitle;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTable tableCourseTermAssessments;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.SubBand CourseHeaderSubBand;
        private DevExpress.XtraReports.UI.CalculatedField ProgramAndSuperTermGroupTitle;
        private DevExpress.XtraReports.UI.XRLabel stCGPA;
        private DevExpress.XtraReports.UI.XRLabel stGPA;
        private DevExpress.XtraReports.UI.XRLabel stWGPA;
        private DevExpress.XtraReports.UI.XRLabel stCWGPA;
        private DevExpress.XtraReports.UI.XRLabel txtCourseNumber;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel txtStudentPrimaryAddress;
        private DevExpress.XtraReports.UI.XRLabel txtGuardians;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel txtGuardianInfoLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRPictureBox picMainLogo;
        public DevExpress.XtraReports.UI.XRLabel txtSchoolCode;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel stCredits;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel duplexLabel;        
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        private DevExpress.XtraReports.UI.XRPanel pnlSignature3;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel txtSignatureDate3;
        private DevExpress.XtraReports.UI.XRPanel xrPanel3;
        private DevExpress.XtraReports.UI.XRLabel txtGpaExplanation3;
        private DevExpress.XtraReports.UI.XRPanel xrPanel10;
        private DevExpress.XtraReports.UI.XRLabel txtCumulativeCredits3;
        private DevExpress.XtraReports.UI.XRLabel txtCollegeAdmissionWeightedGPA3;
        private DevExpress.XtraReports.UI.XRLabel txtWeightedGPA3;
        private DevExpress.XtraReports.UI.XRLabel txtGPA3;
        private DevExpress.XtraReports.UI.XRLabel txtCollegeAdmissionGPA3;
        private DevExpress.XtraReports.UI.XRLabel txtCommunityServiceHours3;
        private DevExpress.XtraReports.UI.XRLabel txtAcademicYearSummaryTitle;
        private DevExpress.XtraReports.UI.XRLabel txtOverallSummaryLabel;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel txtEarnedCredits;
        private DevExpress.XtraReports.UI.XRLabel txtEarnedCreditsHeader;
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitleHeader;
        private DevExpress.XtraReports.UI.XRLabel txtAttemptedCreditsHeader;

        private DevExpress.XtraReports.UI.XRTable tableTermColumnHeaders;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private IOrderedEnumerable<TermColumn> CurrentColumnHeaders = null;
        private XRLabel txtCourseNumberHeader;
        private XRLabel txtEnrollmentTranscriptNotes;
        private XRLabel xrLabel35;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRPanel xrAdmissionNotesAndTranscriptMessage;
        private XRLabel txtTranscriptNotes;
        private XRLabel txtTranscriptMessage3;
        private XRPanel xrPanel11;
        private XRPanel pnlGraduationLabelAndDate;
        private XRLabel txtAltGraduationDate;
        private XRLabel txtAltGraduationLabel;
        private XRLabel txtLabelGraduationDate;
        private XRLabel txtGraduationDate;
        private XRLabel txtLabelWithdrawDate;
        private XRLabel txtWithdrawDate;
        private XRLabel xrLabel2;

        #region Constructors and Destructors

        public TranscriptByProgramAndSuperTermWithTransferCreditReport()
        {
            this.InitializeComponent();
            Init();
            this.DuplexList = new List<DuplexShape>();
            
            try
            {
                Bitmap bmpUpper = null;
                var context = System.Web.HttpContext.Current;
                if (context != null)
                {
                    var virtualPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if(System.IO.File.Exists(virtualPath))
                    {
                        bmpUpper = new Bitmap(virtualPath);
                        this.picMainLogo.Image = bmpUpper;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2.WithTransferCredit
                           .ByProgramAndSuperTermWithTransferCreditReportDataSource();
            }
        }

        public override ValidationResultCollection Validate(ParameterDictionary Parameters)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            Guid? gatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            if (!gatherTermID.HasValue)
            {
                vrc.AddResult("GatherTermID", "Please provide a gather term.");
            }
            Guid? runForProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            if (!runForProgramID.HasValue)
            {
                vrc.AddResult("RunForProgramID", "Please provide a program to run for.");
            }
            Guid? startProgramID = Parameters.GetValueOr<Guid?>("StartProgramID", null);
            if (!startProgramID.HasValue)
            {
                vrc.AddResult("StartProgramID", "Please provide a program to run for.");
            }
            return vrc;
        }

        public override bool CanPublish
        {
            get
            {
                return true;
            }
        }

        public override string DocumentMetaDataReportType
        {
            get 
            {
                return "TRANSCRIPTREPORT";
            }
        }

        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord)
        {
            TranscriptByProgramAndSuperTerm tranReportData = DataObject as TranscriptByProgramAndSuperTerm;
            Guid? gatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);

            var curTermToCompare = Term.App.Get(gatherTermID.Value);
            var admissionID = tranReportData.AdmissionID;
            Admission admission = Admission.App.Get(admissionID);
            var studentId = admission.StudentID;

            var dictDocumentMetaData = new Dictionary<string, string>();
            dictDocumentMetaData["StudentID"] = studentId.ToString();
            dictDocumentMetaData["AdmissionID"] = admissionID.ToString();
            dictDocumentMetaData["Type"] = "ProgramSuperTerm";

            string title = string.Format("{1} for {0} {3} - {2}",
                            tranReportData.StudentFirstName,
                            TitleWord,
                            curTermToCompare.Title,
                            tranReportData.StudentLastName
                            );
            Parameters["AdmissionID"] = admissionID;
            var fileName = new TranscriptByProgramAndSuperTermWithTransferCreditReport().CalculateFileName(Parameters);
            var vrc = DevExpressReportHelper.WriteReportToDocuments(THIS, "STUDENTREPORT", title, fileName, dictDocumentMetaData);
            return vrc;
        }

        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            return DoWriteFor(DataObject,Parameters, this, "Academic Year Transcript");
        }

        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            Guid? admissionId = Parameters.GetValueOr<Guid?>("AdmissionID", null);
            Guid? runForProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            Guid? startTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID", null);
            Guid? endTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID", null);

            Person person = admissionId == null ? null : Person.App.GetByAdmissionID(admissionId.Value);
            Program runProgram = runForProgramID == null ? null : Program.App.Get(runForProgramID.Value);
            Term startTerm = startTermID == null ? null : Term.App.Get(startTermID.Value);
            Term endTerm = endTermID == null ? null : Term.App.Get(endTermID.Value);
            string preTitle = "";
            if (person != null)
                preTitle += string.Format("{0}_{1}", person.Firstname, person.Lastname);
            else if (runProgram != null)
                preTitle += runProgram.Title;
            if(!string.IsNullOrEmpty(preTitle))
            {
                preTitle += "-";
            }
            preTitle += "Program-AcademicYear-Transcript-";
            if (startTerm != null)
            {
                if (!string.IsNullOrEmpty(startTerm.Code))
                    preTitle += startTerm.Code;
                else
                    preTitle += startTerm.Title;
            }
            if (endTerm != null)
            {
                if (!preTitle.EndsWith("-"))
                    preTitle += "-";
                if (!string.IsNullOrEmpty(endTerm.Code))
                    preTitle += endTerm.Code;
                else
                    preTitle += endTerm.Title;
            }
            return preTitle;
        }
    }
}

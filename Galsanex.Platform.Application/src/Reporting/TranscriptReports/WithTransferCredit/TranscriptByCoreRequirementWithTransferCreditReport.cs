/*
 * Defines a DevExpress report that prints student transcripts grouped by core requirement, with
 * transfer credit, and files each one into stored documents. Rows come from a new
 * ByCoreRequirementWithTransferCreditReportDatasource, and Validate requires four Guid parameters
 * before a run. WriteToDisk passes each data object to the static DoWriteFor. DoWriteFor loads the
 * gather term and the admission, builds a title and metadata, and takes the file name from the
 * department transcript report's CalculateFileName. The constructor builds the designer controls,
 * runs Init, resets DuplexList and then tries to load a logo from the web application's folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Drawing;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2.WithTransferCredit;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : Galsanex.Platform.Application.Reporting.DevExpressReportWrapper
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel txtGuardianInfoLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel txtStudentPrimaryAddress;
        private DevExpress.XtraReports.UI.XRLabel txtGuardians;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRPictureBox picMainLogo;
        /// <summary>
        /// Public, unlike the other controls, so code outside this class can read or set this
        /// label.
        /// </summary>
        public DevExpress.XtraReports.UI.XRLabel txtSchoolCode;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel46;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel txtCoreRequirementGroupTitle;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.XRLabel txtSuperTerm;
        private DevExpress.XtraReports.UI.XRLabel txtTerm;
        private DevExpress.XtraReports.UI.XRLabel txtProgram;
        private DevExpress.XtraReports.UI.XRLabel txtCourse;
        private DevExpress.XtraReports.UI.XRLabel txtAssessment;
        private DevExpress.XtraReports.UI.XRLabel txtCredits;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private GroupFooterBand GroupFooter1;
        private XRLabel txtCommunityServiceHours;
        private IContainer components = null;
        private XRPanel xrPanel3;
        private XRLabel txtGpaExplanation3;
        private XRPanel xrPanel10;
        private XRLabel txtCumulativeCredits;
        private XRLabel txtCollegeAdmissionWeightedGPA;
        private XRLabel txtWeightedGPA;
        private XRLabel txtGPA;
        private XRLabel txtCollegeAdmissionGPA;
        private XRPanel pnlSignature3;
        private XRPanel xrPanel9;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel txtSignatureDate3;
        private XRLabel txtOverallSummaryLabel;
        private XRLabel txtTranscriptMessage;
        private XRLabel txtAcademicYearColumn1Header;
        private XRLabel txtTermColumn1Header;
        private XRLabel txtProgramAbbreviationColumn1Header;
        private XRLabel txtCourseTitleColumn1Header;
        private XRLabel txtCourseAssessmentColumn1Header;
        private XRLabel txtCreditsColumn1Header;
        private XRLabel txtCreditsColumn2Header;
        private XRLabel txtAcademicYearColumn2Header;
        private XRLabel txtTermColumn2Header;
        private XRLabel txtProgramAbbreviationColumn2Header;
        private XRLabel txtCourseTitleColumn2Header;
        private XRLabel txtCourseAssessmentColumn2Header;
        private XRLabel xrLabel2;
        private GroupFooterBand GroupFooter2;
        private XRLabel CoreCreditsEarned;
        private XRLabel CoreCollegeAdmissionGPA;
        private XRLabel CoreWeightedGPA;
        private XRLabel CoreRegularGPA;
        private XRLabel CoreCollegeAdmissionWeightedGPA;
        private PageHeaderBand PageHeader;
        private XRLabel duplexLabel;
        private XRPanel CoreReqGPAPanel;
        private XRPanel xrAdmissionNotesAndTranscriptMessage;
        private XRLabel txtEnrollmentTranscriptNotes;
        private XRLabel txtTranscriptNotes;
        private XRPanel xrPanel11;
        private XRPanel pnlGraduationLabelAndDate;
        private XRLabel txtAltGraduationDate;
        private XRLabel txtAltGraduationLabel;
        private XRLabel txtLabelGraduationDate;
        private XRLabel txtGraduationDate;
        private XRLabel txtLabelWithdrawDate;
        private XRLabel txtWithdrawDate;

        /// <summary>
        /// A fresh datasource object is created every time the property is read.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new ByCoreRequirementWithTransferCreditReportDatasource(); } }

        public override string Instructions
        {
            get
            {
                return "This Report Creates transcripts that are grouped by core requirements.";
            }
        }
        /// <summary>
        /// Starts from Success and adds one result per missing parameter, so the caller gets every
        /// missing value in one pass rather than only the first.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(Galsanex.Common.Lib.ParameterDictionary Parameters)
        {
            Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            // The null default means an absent key and an explicit null are both reported as not
            // provided.
            var transcriptTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            if (transcriptTermID == null)
            {
                vrc.AddResult("GatherTermID", "Please provide a gather term.");
            }

            var transcriptProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            if (transcriptProgramID == null)
            {
                vrc.AddResult("RunForProgramID", "Please provide a program to run for.");
            }

            var startProgramID = Parameters.GetValueOr<Guid?>("StartProgramID", null);
            if (startProgramID == null)
            {
                vrc.AddResult("StartProgramID", "Please provide a program to run for.");
            }
            
            var coreRequirementID = Parameters.GetValueOr<Guid?>("CoreRequirementID", null);
            if (coreRequirementID == null)
                vrc.AddResult("CoreRequirementID", "Please provide a core requirement to run for.");
            return vrc;
        }
        public override bool CanPublish { get { return true; } }
        public override string DocumentMetaDataReportType
        {
            get
            {
                return "TRANSCRIPTREPORT";
            }
        }



        /// <summary>
        /// Static, with the report passed in as THIS and the title wording as TitleWord, so it uses
        /// no state from the instance it is declared on.
        /// </summary>
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection DoWriteFor(object DataObject, Galsanex.Common.Lib.ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord)
        {
            
            // DataObject must be a TranscriptByCoreRequirement; any other type yields null here,
            // and the AdmissionID read below then throws.
            TranscriptByCoreRequirement TranscriptObj = DataObject as TranscriptByCoreRequirement;
            
            // Validate requires GatherTermID, so root.Value below assumes that check already
            // passed.
            var root = Parameters.GetValueOr<Guid?>("GatherTermID", null);

            // The term is loaded only to use its Title in the document title.
            var tTerm = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Term, Galsanex.Platform.Application.Data.tw_Term, Term.Full, Guid, Term.App>.Get(root.Value);

            var AID = TranscriptObj.AdmissionID;
            // The admission record is needed only to get the StudentID for the metadata.
            var admission = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Admission, Galsanex.Platform.Application.Data.tw_Admission, Admission.Full, Guid, Admission.App>.Get(AID);

            var SID = admission.StudentID;

            System.Collections.Generic.Dictionary<string, string> MetaData = new System.Collections.Generic.Dictionary<string, string>();
            MetaData["StudentID"] = SID.ToString();
            MetaData["AdmissionID"] = AID.ToString();
            // The stored document is tagged with Type "Department" and keyed by student and
            // admission.
            MetaData["Type"] = "Department";
            // Arguments are placed out of order: TitleWord, first name, last name, term title.
            // WriteToDisk's wording with student First Last and term "Fall" gives "Core
            // Requirement Transcript for First Last - Fall".
            string title = String.Format("{1} for {0} {3} - {2}"
                , TranscriptObj.StudentFirstName
                , TitleWord
                , tTerm.Title
                , TranscriptObj.StudentLastName
                );

            /* It's used by the transcript by department report as well. */
            Parameters["AdmissionID"] = AID;
            // Parameters is changed in place, so the caller's dictionary keeps the added
            // AdmissionID. The name comes from the department report's CalculateFileName, not the
            // override in this class.
            string filename = new TranscriptByDepartmentWithTransferCreditReport().CalculateFileName(Parameters);
            // Files the rendered report as a "STUDENTREPORT" document and hands back its
            // validation result unchanged.
            var vrc = DevExpressReportHelper.WriteReportToDocuments(THIS, "STUDENTREPORT", title, filename, MetaData);

            return vrc;
        }

        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            return DoWriteFor(DataObject, Parameters, this, "Core Requirement Transcript");            
        }

        /// <summary>
        /// Builds a name from optional parts: a person or program prefix, a fixed marker, then the
        /// start and end term codes. With a person First Last, start code F1 and end code S2, the
        /// result is "First_Last-CoreRequirementTranscript-F1-S2". With only a program titled Math
        /// and no terms, it is "Math-CoreRequirementTranscript-".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            var AID = Parameters.GetValueOr<Guid?>("AdmissionID", null);
            var RunForProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);

            var IncludeOnTranscriptStartTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID", null);
            var IncludeOnTranscriptEndTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID", null);

            // The program is still looked up when a person is found, but a person's name takes
            // precedence over the program title.
            Person p = AID == null ? null : Person.App.GetByAdmissionID(AID.Value);
            Program prog = RunForProgramID == null ? null : Program.App.Get(RunForProgramID.Value);

            Term startTerm = IncludeOnTranscriptStartTermID == null ? null : Term.App.Get(IncludeOnTranscriptStartTermID.Value);
            Term endTerm = IncludeOnTranscriptEndTermID == null ? null : Term.App.Get(IncludeOnTranscriptEndTermID.Value);

            string filename = "";
            if (p != null)
                filename += string.Format("{0}_{1}", p.Firstname, p.Lastname);
            else if (prog != null)
                filename += prog.Title;
            // The dash is added only after a non-empty prefix, so a run with neither person nor
            // program starts directly with the marker.
            if (!string.IsNullOrEmpty(filename))
                filename += "-";
            filename += "CoreRequirementTranscript-";
            // A term's Code is preferred; an empty or null Code falls back to Title.
            if (startTerm != null)
                if (!string.IsNullOrEmpty(startTerm.Code))
                    filename += startTerm.Code;
                else
                    filename += startTerm.Title;

            if (endTerm != null)
            {
                // When no start term was written the name already ends in "-", so this check
                // avoids a double dash; with only an end term S2 the tail is
                // "CoreRequirementTranscript-S2".
                if (!filename.EndsWith("-"))
                    filename += "-";
                if (!string.IsNullOrEmpty(endTerm.Code))
                    filename += endTerm.Code;
                else
                    filename += endTerm.Title;
            }

            return filename;
        }

        public TranscriptByCoreRequirementWithTransferCreditReport() : base()
        {
            // Must run first so that Init and the logo assignment below find their controls
            // already created.
            InitializeComponent();
            Init();
            // Replaces whatever list existed after Init with an empty one.
            DuplexList = new List<DuplexShape>();
            // Any failure while loading the logo is swallowed, so the report is still built and
            // simply keeps its designed picture.
            try
            {
                Bitmap image = null;
                // HttpContext.Current is null outside an ASP.NET request, such as in a background
                // job, and then no logo is loaded.
                HttpContext current = HttpContext.Current;
                if (current != null)
                {
                    // MapPath turns the application-relative "~/" path into a physical file path
                    // on the server.
                    string filePath = current.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (System.IO.File.Exists(filePath))
                    {
                        // The picture box gets the image only when the file exists; otherwise it
                        // keeps its designed content.
                        image = new Bitmap(filePath);
                        picMainLogo.Image = image;
                    }
                }
            }
            catch
            { }
        }
    }
}

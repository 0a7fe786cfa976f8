/*
 * Builds a landscape certificate report on DevExpress XtraReports and describes its options form
 * to the DevExpressReportWrapper base. Init registers the named parameters. The overridden
 * properties then attach pick lists, radio groups, visibility rules, labels, help text and
 * starting values to those same names. When the report prints, Detail_BeforePrint runs once for
 * each CertificateItem row: it reads the parameters by name and shows, hides, resizes and restyles
 * the controls built in InitializeComponent. After the whole report has printed,
 * BasicCertificateReport_AfterPrint applies a watermark image or disposes the printing system's
 * watermark. Parameter names are plain strings shared by every one of these members, so renaming
 * one means editing all of its uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Web;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Parameters;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.BasicCertificate
{
    /// <summary>
    /// Basic Certificate Report
    /// </summary>
    public class BasicCertificateReport : DevExpressReportWrapper
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to CertificateItem in InitializeComponent, which makes the bracketed field names
        /// in the expression bindings, such as [Name] and [SchoolName], resolve against that class.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel txtCertificateAndProgramTitle;
        private DevExpress.XtraReports.UI.XRLabel txtStudentName;
        /// <summary>
        /// Header image box at the top of the page, hidden by default; Detail_BeforePrint sets its
        /// URL, size and visibility from HeaderType and URLForHeaderImage.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox picCertificateHeader;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        /// <summary>
        /// Panel covering the whole 1100 by 850 page. Its BackColor carries the background color,
        /// or is set to Transparent so that a watermark drawn behind it shows through.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel pnlFullPage;
        private DevExpress.XtraReports.UI.XRLabel txtBlock1TextForAffiliation;
        /// <summary>
        /// Inner 1050 by 650 panel at (25, 100) that sits between the header and footer areas and
        /// holds every text, logo and signature control.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel pnlDiplomaContents;
        /// <summary>
        /// Footer image box at y = 750. It is shown only when URLForFooterImage is non-empty.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox picCertificateFooter;
        private DevExpress.XtraReports.UI.XRPictureBox picSchoolLogo;
        private DevExpress.XtraReports.UI.XRLabel txtAwardedOn;
        private DevExpress.XtraReports.UI.XRLabel txtBlock4TextForBelowProgram;
        private DevExpress.XtraReports.UI.XRLabel txtBlock3LabelForDegreeOf;
        private DevExpress.XtraReports.UI.XRLabel txtBlock2LabelForConferUpon;
        /// <summary>
        /// An XRLine despite its prefix. It starts hidden and is shown, together with
        /// txtLeftSignatureLabel, only when DisplayLeftSignatureLine is true; the right-hand pair
        /// at 41 and 43 works the same way.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLine txtLeftSignatureLine;
        private DevExpress.XtraReports.UI.XRLine txtRightSignatureLine;
        private DevExpress.XtraReports.UI.XRLabel txtLeftSignatureLabel;
        private DevExpress.XtraReports.UI.XRLabel txtRightSignatureLabel;
        private DevExpress.XtraReports.UI.XRLabel txtCityAndState;
        private DevExpress.XtraReports.UI.XRLabel txtSchoolName;

        /// <summary>
        /// Each read builds a new BasicCertificateReportDatasource instance, rather than returning
        /// a cached one.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new ReportDatasources.BasicCertificate.BasicCertificateReportDatasource(); } }
        /// <summary>
        /// Designer container that owns objectDataSource1; Dispose releases it.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        public BasicCertificateReport()
        {
            // Builds the bands and controls first. Init then adds the parameters that the
            // [Parameters.X] bindings and the Parameters["X"] lookups in the print handlers need.
            // Both must finish before printing starts, because an indexer lookup on a name that
            // was never added has no parameter to return.
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Returns true unconditionally; nothing else in this class reads it.
        /// </summary>
        public override bool CanDesign
        {
            get { return true; }
        }

        /// <summary>
        /// Adds the report parameters
        /// </summary>
        private void Init()
        {
            // Registers every parameter in display order. Each name is a key that
            // Detail_BeforePrint, BasicCertificateReport_AfterPrint and the metadata dictionaries
            // below look up by string, so a rename here must be repeated there. Font sizes and RGB
            // components are typed as strings: GetFont parses the sizes with float.Parse, and
            // Detail_BeforePrint parses the colors with int.TryParse. Entries named __SEPARATOR:,
            // __INFORMATION: or begin_/end_horizontalN are never read by the print code in this
            // class.
            Parameters.AddRange(new Parameter[] {
                
                new Parameter { Name = "ChooseTermType", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "SuperTermID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "TermID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "ChooseProgramType", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "ProgramID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "ProgramGroupID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "StartProgramID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "EndProgramID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "GraduationProgramOfStudyID", Visible = false, Type = typeof(string)
            },
                new Parameter { Name = "RunOnDate", Visible = false, Type = typeof(DateTime)
            },

                new Parameter { Name = "__SEPARATOR:Select Student Types For Whom to Print Certificate", Type = typeof(string)
            },
                new Parameter
                {
                    Visible = false,
                    Name = "EnrollmentID",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StudentswhoCompletedAcademicYearandContinuedOn",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentswhoGraduatedatendofTermOrAcademicYear",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentleftafterCompletingAcademicSchoolYearDidntGraduate",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "Inmiddleofaterm",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "Attheendofatermbutnotinnextterminacademic",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentswhoCompletedTermandContinuedOn",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentswhoGraduatedatendofTerm",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentleftaftercompletingTermDidntGraduate",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "InmiddleoftheTerm",
                    Visible = false,
                    Type = typeof(bool)
                },

                new Parameter { Name = "__SEPARATOR:Header and Footer Options", Type = typeof(string)
            },
                new Parameter
                {
                    Name = "HeaderType",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "begin_horizontal9",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "SchoolNameFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "SchoolNameBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "SchoolNameItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal9",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "URLForHeaderImage",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "URLForFooterImage",
                    Type = typeof(string)
                },

                new Parameter { Name = "__SEPARATOR:Customize Text and Labels on Certificate", Type = typeof(string)
            },
                new Parameter { Name = "__INFORMATION:Custom Text 1 Styles: Text Below Header", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "TextForAffiliation",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "begin_horizontal1",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "TextForAffiliationFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "TextForAffiliationBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "TextForAffiliationItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal1",
                    Type = typeof(string)
                },

                new Parameter { Name = "__INFORMATION:Custom Text 2 Styles: Label for Confer Upon", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "LabelForConferUpon",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "begin_horizontal2",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForConferUponFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForConferUponBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "LabelForConferUponItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal2",
                    Type = typeof(string)
                },

                new Parameter { Name = "__INFORMATION:Custom Text 3 Styles: Label for Degree Of", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "LabelForDegreeOf",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "begin_horizontal3",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForDegreeOfFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForDegreeOfBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "LabelForDegreeOfItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal3",
                    Type = typeof(string)
                },

                new Parameter { Name = "__INFORMATION:Custom Text 4 Styles: Text Above Signature Lines", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "TextForBelowProgram",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "begin_horizontal4",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "TextForBelowProgramFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "TextForBelowProgramBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "TextForBelowProgramItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal4",
                    Type = typeof(string)
                },

                new Parameter { Name = "__SEPARATOR:Student Name and Program Styles", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "begin_horizontal5",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StudentNameFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StudentNameBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentNameItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal5",
                    Type = typeof(string)
                },

                new Parameter
                {
                    Name = "begin_horizontal6",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StudentProgramFontSize",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StudentProgramBold",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "StudentProgramItalics",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "end_horizontal6",
                    Type = typeof(string)
                },

                new Parameter
                {
                    Name = "begin_horizontal7",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "CertificateTitleSource",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "CustomCertificateTitle",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "end_horizontal7",
                    Type = typeof(string)
                },

                new Parameter
                {
                    Name = "begin_horizontal8",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "ProgramTitleSource",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "CustomProgramTitle",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "end_horizontal8",
                    Type = typeof(string)
                },

                new Parameter { Name = "__SEPARATOR:Signature Options", Type = typeof(string)
            },

                new Parameter
                {
                    
                    Visible = false,
                    Name = "DisplayLeftSignatureLine",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "LeftSignatureLabel",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "DisplayRightSignatureLine",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "RightSignatureLabel",
                    Type = typeof(string)
                },
                new Parameter { Name = "__SEPARATOR:Logo Options", Type = typeof(string)
            },

                new Parameter
                {
                    Visible = false,
                    Name = "DisplaySchoolLogo",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "UseSquareLogo",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "URLForAlternativeSchoolLogo",
                    Type = typeof(string)
                },
                new Parameter { Name = "__SEPARATOR:Other Options", Type = typeof(string)
            },

                new Parameter
                {
                    Visible = false,
                    Name = "UseWatermark",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "DisplayCityAndState",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "DisplayAwardDate",
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "AwardDateToUse",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "CustomAwardDate",
                    Visible = false,
                    Type = typeof(DateTime?)
                },
                new Parameter { Name = "__SEPARATOR:Background Color Values (ignored if using a watermark)", Type = typeof(string)
            },

                new Parameter
                {
                    Name = "begin_horizontal10",
                    Type = typeof(string)},
                new Parameter
                {
                    Name = "BackgroundColorRedValue",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "BackgroundColorGreenValue",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "BackgroundColorBlueValue",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "end_horizontal10",
                    Type = typeof(string)
                },
            });
        }

        /// <summary>
        /// Parameters that are edited as text areas
        /// </summary>
        public override List<string> TextAreas
        {
            // Names the four free-text parameters that are each bound to one of the multiline text
            // blocks through [Parameters.X] expressions.
            get
            {
                return new List<string> { "TextForAffiliation", "LabelForConferUpon", "LabelForDegreeOf", "TextForBelowProgram" };
            }
        }

        /// <summary>
        /// Security to determine if people can access the report.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                // Ties access to the report to the VIEW right on the Student type.
                return new ViewSecurity(typeof(Student), "VIEW");
            }
        }

        /// <summary>
        /// Instructions to show at the top of the report
        /// </summary>
        public override string Instructions
        {
            get
            {
                // Null means no instruction text is supplied for this report.
                return null;
            }
        }

        /// <summary>
        /// Set the DataSource for something that would be in the drop-down list based on its ID parameter
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                #region
                // Maps a parameter name to the pick list type that fills its drop-down. A new
                // dictionary is built on every read, so callers cannot alter a shared copy.
                Dictionary<string, Type> returnValue = new Dictionary<string, Type>();
                returnValue.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                returnValue.Add("TermID", typeof(Term.TermPickList));
                returnValue.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                returnValue.Add("ProgramID", typeof(Program.ProgramPickList));
                // The start and end of a program range share the same program list.
                returnValue.Add("StartProgramID", typeof(Program.ProgramPickList));
                returnValue.Add("EndProgramID", typeof(Program.ProgramPickList));
                returnValue.Add("GraduationProgramOfStudyID", typeof(GraduationProgramOfStudy.GraduationProgramOfStudyPickList));
                // The nested CertificateTypePickList, ProgramToDisplayPickList, HeaderTypePickList
                // and AwardDatePickList below supply the stored values that InitialValues and
                // Detail_BeforePrint compare against, such as "Custom" and "UseSchoolName".
                returnValue.Add("CertificateTitleSource", typeof(CertificateTypePickList));
                returnValue.Add("ProgramTitleSource", typeof(ProgramToDisplayPickList));
                returnValue.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                returnValue.Add("HeaderType", typeof(HeaderTypePickList));
                
                // Fills the AwardDateToUse drop-down, whose starting value is "Today", the TODAY
                // constant of AwardDatePickList.
                returnValue.Add("AwardDateToUse", typeof(AwardDatePickList));

                return returnValue;
                #endregion
            }
        }


        /// <summary>
        /// Sets the collection of radio buttons to specific options
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                // Turns the two Choose parameters into radio groups. GetItems(null) runs on every
                // read of this property, so the items are rebuilt each time.
                return new Dictionary<string, List<PickListItem>>()
                {
                    {"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)},
                    {"ChooseTermType", new TermChoiceWithDatePickList().GetItems(null)}
                };
            }
        }



        /// <summary>
        /// sets radio buttons to disable or enable pickers
        /// </summary>
        #region DataAware Buttons
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Makes each key parameter visible only while the named radio parameter holds
                // Value. Example: with ChooseTermType = "By Term", TermID and the four term-level
                // student-type flags appear, while SuperTermID and the academic-year flags stay
                // hidden. Because a dictionary key can appear only once, each parameter can depend
                // on just one radio value. The Value strings must match what the radio pick lists
                // return for their items.
                return new Dictionary<string, DataAwareChangeConfiguration>()
                {
                    {
                        "ProgramGroupID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }
                    },
                    {
                        "ProgramID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }
                    },
                    {
                        "StartProgramID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {
                        "EndProgramID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {
                        "TermID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "SuperTermID", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoCompletedAcademicYearandContinuedOn", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoGraduatedatendofTermOrAcademicYear", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "Inmiddleofaterm", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "Attheendofatermbutnotinnextterminacademic", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoCompletedTermandContinuedOn", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "StudentswhoGraduatedatendofTerm", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "StudentleftaftercompletingTermDidntGraduate", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "InmiddleoftheTerm", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "RunOnDate", new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Visible,
                            PropertyName = "ChooseTermType",
                            Value = "By Date"
                        }
                    },
                };
            }
        }
        #endregion



        /// <summary>
        /// Filter and available list of items based on the value of a selected item
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The value is a comma-separated list of the parameters that filter the
                // EnrollmentID drop-down, here both TermID and SuperTermID, so the student list
                // narrows to the chosen term or academic year.
                return new Dictionary<string, string>() { 
                    //Add a dynamic list for the picklist based on the term type.
                    {
                        "EnrollmentID", "TermID,SuperTermID"
                    }
                };
            }
        }


        /// <summary>
        /// properties mapped to help text for explaining the report (that need to be not null)
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                #region
                // Replaces raw parameter names with the captions shown on the form. The defaults
                // quoted in these captions repeat the values in InitialValues, so a changed
                // default needs both edits. BackgroundColor entries are shortened to R, G and B.
                return new Dictionary<string, string>() { 
                {"StudentswhoCompletedAcademicYearandContinuedOn", "Students who were active in the academic year and advanced (or are on path to advance) to year after"},
{"StudentswhoGraduatedatendofTermOrAcademicYear", "Students who graduated in the academic year"},
{"StudentleftafterCompletingAcademicSchoolYearDidntGraduate", "Students who withdrew/left after completing the academic year (didn't advance or graduate)"},
{"Inmiddleofaterm", "Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term"},
{"Attheendofatermbutnotinnextterminacademic", "Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)"},
{"StudentswhoCompletedTermandContinuedOn", "Students who were active in the term and advanced (or are on path to advance) to term immediately following"},
{"StudentswhoGraduatedatendofTerm", "Students who graduated in the term"},
{"StudentleftaftercompletingTermDidntGraduate", "Students who withdrew/left after completing the term (didn't advance or graduate)"},
{"InmiddleoftheTerm", "Students who withdrew/left in the middle of the term"},
                
                {"TextForAffiliation","Type Custom Text 1 Below (e.g., provide text about your affiliation)"},
                {"LabelForConferUpon", "Type Custom Text 2 Below (e.g., 'This Certifies That' or 'Confers Upon')"},
                {"LabelForDegreeOf", "Type Custom Text 3 Below (e.g., 'the Degree of' or 'has met the requirements for')"},
                {"TextForBelowProgram", "Type Custom Text 4 Below (e.g., provide information about the degree earned/program completed)"},

                {"UseSquareLogo", "Use Square Logo (uses the square version of the default logo)"},
                {"URLForAlternativeSchoolLogo","URL for Alternative School Logo to use on Student ID (optional, overrides all default logo options)"},
                {"BackgroundColorRedValue","R"},{ "BackgroundColorGreenValue","G"},{ "BackgroundColorBlueValue","B"},

                {"StudentNameFontSize","Student Name Font Size (default = 30)"},
                {"StudentProgramFontSize","Student Certificate Title and Program Font Size (default = 20)"},
                {"SchoolNameFontSize","School Name Font Size (if using Header Type: 'School Name') (default = 36)"},
                {"CertificateTitleSource","Certificate/Diploma Title to Use on Certificate"},
                {"ProgramTitleSource","Program Title to Use on Certificate"},
                {"CustomCertificateTitle","(Optional) Custom Certificate Title To Use on Certificate"},
                {"CustomProgramTitle","(Optional) Custom Program Title To Use on Certificate"},
                {"EnrollmentID","Student (optional, leave blank to run for all)"},
                {"UseWatermark","Display Watermark on Certificate (Note: must send 1100px by 850px image file to support@vendor.example)"},
                {"GraduationProgramOfStudyID","Graduation Program of Study/Academic Major"},
                {"LeftSignatureLabel","Name and/or Title"},{"RightSignatureLabel","Name and/or Title"},

                {"URLForHeaderImage","URL For Header Image (requires Header Type: 'Header Image', must be 1100px by 100px if using 'School Name', else can be 1100px x 175px)"},
                {"URLForFooterImage","URL For Footer Image (leave blank if not using footer, must be 1100px by 100px)"},

                {"TextForAffiliationFontSize", "Font Size (default = 12)"},
                {"LabelForConferUponFontSize", "Font Size (default = 14)"},
                {"LabelForDegreeOfFontSize", "Font Size (default = 14)"},
                {"TextForBelowProgramFontSize", "Font Size (default = 12)"},

                {"TextForAffiliationBold", "Bold (default = Unchecked)"},
                {"LabelForConferUponBold", "Bold (default = Checked)"},
                {"LabelForDegreeOfBold", "Bold (default = Checked)"},
                {"TextForBelowProgramBold", "Bold (default = Unchecked)"},
                {"StudentNameBold", "Bold (default = Checked)"},
                {"StudentProgramBold", "Bold (default = Checked)"},
                {"SchoolNameBold", "Bold (default = Checked)"},

                {"TextForAffiliationItalics", "Italics (default = Unchecked)"},
                {"LabelForConferUponItalics", "Italics (default = Unchecked)"},
                {"LabelForDegreeOfItalics", "Italics (default = Unchecked)"},
                {"TextForBelowProgramItalics", "Italics (default = Unchecked)"},
                {"StudentNameItalics", "Italics (default = Unchecked)"},
                {"StudentProgramItalics", "Italics (default = Unchecked)"},
                {"SchoolNameItalics", "Italics (default = Unchecked)"},
                
            };
                #endregion
            }
        }

        /// <summary>
        /// Help text for specific fields
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            // Longer help text shown for three parameters; the keys must match parameter names
            // registered in Init.
            get { return new Dictionary<string, string>()
            {
                {"UseWatermark","If you wish to add a background image to the certificate, send the desired image file (must have a resolution of (a) 1100px x 850px or (b) 3300px x 2550px in a PNG or JPG format) to JalmeVo by attaching and emailing it to support@vendor.example. JalmeVo will notify you when the image is loaded and you will then be able to display the image in the background of the certificates when this option is enabled. NOTE: When using a watermark, background color choices are ignored!"},
                {"URLForHeaderImage","If you wish to use a header image, you may supply a URL to that image here. You will need to create this image on your own and store it in a publicly accessible location on the internet (e.g., Google Drive with public sharing enabled, the JalmeVo Document center, or similar). The image you use MUST be exactly 1100px (width) by 100px (height)."},
                {"URLForFooterImage","If you wish to use a footer image, you may supply a URL to that image here. You will need to create this image on your own and store it in a publicly accessible location on the internet (e.g., Google Drive with public sharing enabled, the JalmeVo Document center, or similar). The image you use MUST be exactly 1100px (width) by 100px (height)."}
            }; }
        }

        #region Default Values
        /// <summary>
        /// Default filter values
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                DateTime nowDate = DateTime.Now;
                int year = nowDate.Year;
                DateTime julFirst = new DateTime(year, 7, 1);
                if (nowDate < julFirst)
                {
                    year -= 1;
                }

                // Starting values for the form. The font sizes are strings with a leading space,
                // which float.Parse in GetFont accepts because its default number style allows
                // leading white space, so " 12" becomes 12. Example: the three color components of
                // 255 give a white background. Watermark, italics and the mid-term student-type
                // flags start off. The default title source is "Custom" with "High School Diploma"
                // as the custom title.
                return new Dictionary<string, object>()
                {
                    {"TermID", ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue()},
                    {"SuperTermID", ClientSettingBase<Guid?, CurrentSuperTerm>.GetOtherOrValue()},
                    {"ChooseProgramType", "By Program"},
                    {"ChooseTermType", "By Term"},

                    {"StudentswhoCompletedAcademicYearandContinuedOn", true},
                    {"StudentswhoGraduatedatendofTermOrAcademicYear", true},
                    {"StudentleftafterCompletingAcademicSchoolYearDidntGraduate", true},
                    {"Inmiddleofaterm", false},
                    {"Attheendofatermbutnotinnextterminacademic", false},
                    {"StudentswhoCompletedTermandContinuedOn", true},
                    {"StudentswhoGraduatedatendofTerm", true},
                    {"StudentleftaftercompletingTermDidntGraduate", true},
                    {"InmiddleoftheTerm", false},

                    {"DisplaySchoolLogo", true},
                    {"UseSquareLogo", false},
                    {"RunOnDate", ClientSettingsHelper.ClientNow().ToShortDateString()},
                    {"BackgroundColorRedValue",   "255"},
                    {"BackgroundColorGreenValue", "255"},
                    {"BackgroundColorBlueValue",  "255"},
                   
                    {"UseWatermark", false},
                    {"HeaderType", "UseSchoolName"},
                    {"TextForAffiliation", ""},
                { "LabelForConferUpon", "This Certifies That" },
                { "LabelForDegreeOf", "is awarded" },
                    {"TextForBelowProgram", ""},
                    
                    {"DisplayAwardDate", true},
                    {"DisplayCityAndState", true},
                    {"AwardDateToUse", "Today"},

                   {"DisplayRightSignatureLine", true },
                   {"DisplayLeftSignatureLine", true},
                   {"LeftSignatureLabel", "Core Faculty"},
                   {"RightSignatureLabel", "Core Faculty"},

                   {"TextForAffiliationFontSize", " 12"},
                   {"LabelForConferUponFontSize", " 14"},
                   {"LabelForDegreeOfFontSize", " 14"},
                   {"TextForBelowProgramFontSize", " 12"},

                   { "StudentNameFontSize", " 30"},
                   { "StudentProgramFontSize", " 20"},
                   { "SchoolNameFontSize", " 36"},

                   {"TextForAffiliationBold", false},
                   {"LabelForConferUponBold", true},
                   {"LabelForDegreeOfBold",  true},
                   {"TextForBelowProgramBold", false},
                   {"StudentNameBold", true},
                   {"StudentProgramBold", true},
                   {"SchoolNameBold", true},

                   {"TextForAffiliationItalics", false},
                   {"LabelForConferUponItalics", false},
                   {"LabelForDegreeOfItalics", false},
                   {"TextForBelowProgramItalics", false},
                   {"StudentNameItalics", false},
                   {"StudentProgramItalics", false},
                   {"SchoolNameItalics", false},

                   { "CertificateTitleSource", "Custom" },
                   { "CustomCertificateTitle", "High School Diploma"},
                };
            }
        }
        #endregion

    

        /// <summary>
        /// Stuff done while the report is printing, related to each band.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            #region Print Control Layout Overrides


            #region Create and Assign Objects and Convenience Parameters
            // Only the Detail band subscribes this handler in InitializeComponent, so sender is
            // that band.
            var r = sender as DevExpress.XtraReports.UI.DetailBand;
            // Convert.ToBoolean turns a null parameter value into false, so an unset flag counts
            // as unchecked.
            bool DisplaySchoolLogo = Convert.ToBoolean(Parameters["DisplaySchoolLogo"].Value);
            // Convert.ToString turns null into an empty string, which matches none of the header
            // branches and falls into the final else, hiding both header controls.
            string HeaderType = Convert.ToString(Parameters["HeaderType"].Value);
            bool DisplayAwardDate = Convert.ToBoolean(Parameters["DisplayAwardDate"].Value);
            bool DisplayCityAndState = Convert.ToBoolean(Parameters["DisplayCityAndState"].Value);
            // The "as string" cast yields null for a missing or non-string value; the next lines
            // turn that into "".
            string URLForHeaderImage = Parameters["URLForHeaderImage"].Value as string;
            string URLForFooterImage = Parameters["URLForFooterImage"].Value as string;
            URLForHeaderImage = string.IsNullOrEmpty(URLForHeaderImage) ? "" : URLForHeaderImage.Contains("http") ? URLForHeaderImage : "http://" + URLForHeaderImage;
            URLForFooterImage = string.IsNullOrEmpty(URLForFooterImage) ? "" : URLForFooterImage.Contains("http") ? URLForFooterImage : "http://" + URLForFooterImage;
            var currentCertificate = r.Report.GetCurrentRow() as ReportDatasources.BasicCertificate.CertificateItem;
            #endregion

            #region Show SchoolName Field When Header Type Is School Name
            // Only turns the school name on. The header section below decides the final state for
            // every HeaderType value.
            if (HeaderType == "UseSchoolName")
                txtSchoolName.Visible = true;
            #endregion

            #region Set City, State, Date Awarded Based On Optional Parameters
            // These two branches only hide the labels. The labels are visible as designed, so a
            // true flag needs no action.
            if (!DisplayCityAndState)
                txtCityAndState.Visible = false;

            if (!DisplayAwardDate)
                txtAwardedOn.Visible = false;
            #endregion

            #region Set Header Section Based on HeaderType Parameter
            // HeaderType values are the constants of HeaderTypePickList, written out as literals
            // here, so both must change together.
            if (HeaderType == "UseHeaderImage")
            {
                // With no URL, the school name label shows an error text instead of the image,
                // which makes the missing URL obvious on the printed certificate.
                if (string.IsNullOrEmpty(URLForHeaderImage))
                {
                    txtSchoolName.Visible = true;
                    txtSchoolName.Text = "[Error: URL For Header Image Not Provided]";
                    picCertificateHeader.Visible = false; 
                }
                else
                {
                    txtSchoolName.Visible = false;
                    picCertificateHeader.ImageUrl = URLForHeaderImage;
                    // Passes 1100 by 175, the size that the URLForHeaderImage caption allows when
                    // the image is used without the school name.
                    picCertificateHeader.SizeF = GetPictureSize(picCertificateHeader, 1100, 175);
                    picCertificateHeader.Visible = true;
                }
            }
            else if (HeaderType == "UseSchoolName")
            {
                // School name only: the image box is hidden even if a header URL was supplied.
                picCertificateHeader.Visible = false;
                txtSchoolName.Visible = true;
            }
            else if (HeaderType == "UseSchoolNameAndHeaderImage")
            {
                // The name label and the image are both shown. The image uses the smaller 1100 by
                // 100 size, which the caption requires when the image shares the header with the
                // school name.
                txtSchoolName.Visible = true;
                picCertificateHeader.ImageUrl = URLForHeaderImage;
                picCertificateHeader.SizeF = GetPictureSize(picCertificateHeader, 1100, 100);
                picCertificateHeader.Visible = true;

                
            }
            else
            {
                // Reached for "None" and for any other unrecognized value, including an empty one;
                // the header area stays blank.
                picCertificateHeader.Visible = false;
                txtSchoolName.Visible = false;
            }
            #endregion

            #region Set Footer Section Based on URLForFooterImage Parameter
            // The footer box at y = 750 is used only when a URL is present. URLForFooterImage was
            // already normalized above.
            if (!string.IsNullOrEmpty(URLForFooterImage))
            {
                
                picCertificateFooter.ImageUrl = URLForFooterImage;
                picCertificateFooter.SizeF = GetPictureSize(picCertificateFooter, 1100, 100);
                picCertificateFooter.Visible = true;
            }
            else
                picCertificateFooter.Visible = false;
            #endregion

            #region Set School Logo Parameter
            if (DisplaySchoolLogo)
            {
                // A non-empty alternative logo URL takes precedence over the bundled logo files.
                // The label for URLForAlternativeSchoolLogo says it overrides all default logo
                // options.
                string AlternativeLogo = Parameters["URLForAlternativeSchoolLogo"].Value as string;
                if (!string.IsNullOrEmpty(AlternativeLogo))
                {

                    picSchoolLogo.ImageUrl = AlternativeLogo.Contains("http") ? AlternativeLogo : "http://" + AlternativeLogo;

                    // 200 by 115 matches the designed size of picSchoolLogo.
                    picSchoolLogo.SizeF = GetPictureSize(picSchoolLogo, 200, 115);
                    picSchoolLogo.Visible = true;
                }
                else
                {
                    #region Set Default Logo Picture Box
                    /// <remarks>
                    /// Wrapped in a try/catch in case there is no HttpContext object or the image file does not exist
                    /// </remarks>
                    try
                    {
                        Bitmap logoImage = null;
                        HttpContext context = HttpContext.Current;

                        // With no current HTTP request, Server.MapPath cannot be used, so the logo
                        // box stays in its designed state, which is hidden.
                        if (context != null)
                        {
                            // UseSquareLogo picks the square extra-large file; otherwise the wide
                            // small file is used. Both paths are resolved under the application
                            // root.
                            string SchoolLogoPath = Convert.ToBoolean(Parameters["UseSquareLogo"].Value) ? context.Server.MapPath(@"~/client-assets/images/logos/logo-admin-square-xl.png"): context.Server.MapPath(@"~/client-assets/images/logos/logo-admin-wide-sm.png");
                            
                            // When the file is missing, nothing is loaded and the logo box keeps
                            // its current visibility.
                            if (System.IO.File.Exists(SchoolLogoPath))
                            {
                                logoImage = new Bitmap(SchoolLogoPath);
                                picSchoolLogo.Image = logoImage;
                                picSchoolLogo.SizeF = GetPictureSize(picSchoolLogo, 200, 115);
                                picSchoolLogo.Visible = true;
                            }
                        }
                    }
                    catch
                    {
                        //do nothing cuz any error probably is from no http context or no logo
                    }
                    #endregion
                }
            }
            else
            {
                picSchoolLogo.Visible = false;
            }
            #endregion

            #region Set Background Color and/or Watermark
            // Each RGB component starts at 255, so a blank component leaves that channel at full
            // intensity.
            int RedValue = 255;
            int GreenValue = 255;
            int BlueValue = 255;
                
            if (!string.IsNullOrEmpty(Parameters["BackgroundColorRedValue"].Value as string))
            {
                // int.TryParse sets its out argument to 0 when parsing fails. Without the reset in
                // the else branch, "abc" would give a channel of 0 instead of 255. The same
                // pattern repeats for green and blue.
                if (int.TryParse(Parameters["BackgroundColorRedValue"].Value as string, out RedValue))
                {
                }
                else
                {
                    RedValue = 255;
                }
            }
            if (!string.IsNullOrEmpty(Parameters["BackgroundColorGreenValue"].Value as string))
            {
                if (int.TryParse(Parameters["BackgroundColorGreenValue"].Value as string, out GreenValue))
                {
                }
                else
                {
                    GreenValue = 255;
                }
            }
            if (!string.IsNullOrEmpty(Parameters["BackgroundColorBlueValue"].Value as string))
            {
                if (int.TryParse(Parameters["BackgroundColorBlueValue"].Value as string, out BlueValue))
                {
                }
                else
                {
                    BlueValue = 255;
                }
            }

            //Only print the BG color if the watermark should not print
            if (Parameters["UseWatermark"].Value as bool? == false)
            {
                // Applied only when UseWatermark is exactly false. A null value skips this line,
                // and the panel keeps its designed Transparent color. Each component must lie
                // between 0 and 255: for example "300" parses, but Color.FromArgb throws
                // ArgumentException for it.
                pnlFullPage.BackColor = Color.FromArgb(RedValue, GreenValue, BlueValue);
            }
            #endregion
            #endregion

            #region Set Control Styles

            // Each text control gets a new font built from its three parameters. The last argument
            // is the size used when the size string is blank, here 12 for the affiliation text.
            txtBlock1TextForAffiliation.Font = GetFont(Parameters["TextForAffiliationFontSize"], Parameters["TextForAffiliationBold"], Parameters["TextForAffiliationItalics"], 12);
                txtBlock2LabelForConferUpon.Font = GetFont(Parameters["LabelForConferUponFontSize"], Parameters["LabelForConferUponBold"], Parameters["LabelForConferUponItalics"], 14);
                txtBlock3LabelForDegreeOf.Font = GetFont(Parameters["LabelForDegreeOfFontSize"], Parameters["LabelForDegreeOfBold"], Parameters["LabelForDegreeOfItalics"], 14);
                // Falls back to 14 when TextForBelowProgramFontSize is blank.
                txtBlock4TextForBelowProgram.Font = GetFont(Parameters["TextForBelowProgramFontSize"], Parameters["TextForBelowProgramBold"], Parameters["TextForBelowProgramItalics"], 14);

                // Fallbacks of 30 for the student name and 20 for the title line; both only apply
                // when the size parameter is blank.
                txtStudentName.Font= GetFont(Parameters["StudentNameFontSize"], Parameters["StudentNameBold"], Parameters["StudentNameItalics"], 30);
                txtCertificateAndProgramTitle.Font = GetFont(Parameters["StudentProgramFontSize"], Parameters["StudentProgramBold"], Parameters["StudentProgramItalics"], 20);

                // The school name font is applied whatever the header type, even when the label is
                // hidden.
                txtSchoolName.Font = GetFont(Parameters["SchoolNameFontSize"], Parameters["SchoolNameBold"], Parameters["SchoolNameItalics"], 36);

            #region Signature Lines
            // Signature lines and labels are hidden as designed, so only a true value needs
            // handling. The "as bool?" cast makes a null or non-bool value count as not set.
            if ((Parameters["DisplayLeftSignatureLine"].Value as bool?) == true)
            {
                txtLeftSignatureLine.Visible = true;
                txtLeftSignatureLabel.Visible = true;
            }
            if ((Parameters["DisplayRightSignatureLine"].Value as bool?) == true)
            {
                txtRightSignatureLine.Visible = true;
                txtRightSignatureLabel.Visible = true;
            }
            #endregion
            #endregion

        }

        private void BasicCertificateReport_BeforePrint(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates watermark in the AfterPrint event since otherwise DXPrinting will consume page background color if watermark is used. This seems to be a bug in DXPrinting.
        /// </summary>
        /// <param name="sender">BasicCertificateReport is the only alowed sender</param>
        /// <param name="e"></param>
        private void BasicCertificateReport_AfterPrint(object sender, EventArgs e)
        {
            // Used only in the else branch, to reach the printing system through the wrapper type.
            var r = sender as DevExpressReportWrapper;

            #region WATER MARK
            // Runs once after the whole report has printed, so the watermark is set on the
            // report's printing system for every page rather than per row.
            if ((Parameters["UseWatermark"].Value as bool?) == true)
            {
                Bitmap logoImage = null;
                HttpContext context = HttpContext.Current;

                // Looks for the watermark under a fixed name in the reports image folder, first as
                // PNG and then as JPG.
                string SchoolLogoPath = context.Server.MapPath(@"~/client-assets/images/reports/basic_certificate_watermark.png");
                string SchoolLogoPathAlt = context.Server.MapPath(@"~/client-assets/images/reports/basic_certificate_watermark.jpg");
                if (System.IO.File.Exists(SchoolLogoPath) || System.IO.File.Exists(SchoolLogoPathAlt))
                {
                    string pathToUse = "";
                    // When both files exist, the PNG wins.
                    if (System.IO.File.Exists(SchoolLogoPath))
                        pathToUse = SchoolLogoPath;
                    else
                        pathToUse = SchoolLogoPathAlt;

                    logoImage = new Bitmap(pathToUse);

                    // A new watermark is configured and then copied into the printing system's
                    // watermark, rather than assigned in place of it.
                    DevExpress.XtraPrinting.Drawing.Watermark waterMark = new Watermark();

                    // ImageTiling is set to true, but with ImageViewMode Stretch the image is
                    // stretched to fill the page. Transparency 0 draws it fully opaque, and
                    // ShowBehind places it under the page content.
                    waterMark.Image = Image.FromFile(pathToUse);
                    waterMark.ImageAlign = ContentAlignment.TopCenter;
                    waterMark.ImageTiling = true;
                    waterMark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Stretch;
                    waterMark.ImageTransparency = 0;
                    waterMark.ShowBehind = true;

                    //set the background color back to clear so it can properly fall behind the watermark (and be seen if ShowBehind = True)
                    pnlFullPage.BackColor = Color.Transparent;

                    // CopyFrom transfers the settings above into the printing system's existing
                    // watermark.
                    PrintingSystem.Watermark.CopyFrom(waterMark);
                }
            }
            else
                r.PrintingSystem.Watermark.Dispose(); //prevents speacial interactions with other reports sharing the same DXPrintingSystem

            #endregion
        }

        /// <summary>
        /// Returns a font based on appropriate parameters
        /// </summary>
        /// <param name="FontSize"></param>
        /// <param name="FontBold"></param>
        /// <param name="FontItalics"></param>
        /// <param name="DefaultFontSize"></param>
        /// <param name="FontFamily"></param>
        /// <returns></returns>
        public static System.Drawing.Font GetFont(Parameter FontSize, Parameter FontBold, Parameter FontItalics, float DefaultFontSize, string FontFamily = "Arial")
        {
            // A non-empty string is parsed with float.Parse in the current culture, so " 20" gives
            // 20. A null, an empty string or a non-string value falls back to DefaultFontSize. A
            // non-numeric string such as "large" throws FormatException, and nothing here catches
            // it.
            float FontSizeToUse = !string.IsNullOrEmpty(FontSize.Value as string) ? float.Parse(FontSize.Value as string) : DefaultFontSize;

            // Only a boxed true counts; null or any non-bool value gives false.
            bool bold = (FontBold.Value as bool?) == true;
            bool italics = (FontItalics.Value as bool?) == true;

            // Combines the two flags: bold and italic together give Bold | Italic, either one
            // alone gives that style, and neither gives Regular.
            FontStyle style = FontStyle.Regular;
            if (bold && italics) style = FontStyle.Bold | FontStyle.Italic;
            else if (bold) style = FontStyle.Bold;
            else if (italics) style = FontStyle.Italic;

            // Returns a new Font on every call, in FontFamily (Arial unless a caller passes
            // another family).
            return new Font(FontFamily, FontSizeToUse, style);
        }

        /// <summary>
        /// Releases the component container, which holds objectDataSource1, before the base class
        /// disposes the report itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Page and detail band are both 1100 by 850 (rotated letter, zero
        /// margins), and the page breaks before each band except the first, so each data row fills
        /// one page. Inside pnlFullPage, header (0 to 100), contents panel (100 to 750) and footer
        /// (750 to 850) add up to the page height. Labels bind [SchoolName], [SchoolCityAndState],
        /// [AwardDateDisplayTitle], [DegreeAndProgramDisplayTitle] and [Name] from CertificateItem,
        /// and the four text blocks bind parameters. Only Detail_BeforePrint and AfterPrint are
        /// wired as event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicCertificateReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.pnlFullPage = new DevExpress.XtraReports.UI.XRPanel();
            this.picCertificateFooter = new DevExpress.XtraReports.UI.XRPictureBox();
            this.picCertificateHeader = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pnlDiplomaContents = new DevExpress.XtraReports.UI.XRPanel();
            this.picSchoolLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCityAndState = new DevExpress.XtraReports.UI.XRLabel();
            this.txtLeftSignatureLine = new DevExpress.XtraReports.UI.XRLine();
            this.txtRightSignatureLine = new DevExpress.XtraReports.UI.XRLine();
            this.txtLeftSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtRightSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAwardedOn = new DevExpress.XtraReports.UI.XRLabel();
            this.txtBlock4TextForBelowProgram = new DevExpress.XtraReports.UI.XRLabel();
            this.txtBlock3LabelForDegreeOf = new DevExpress.XtraReports.UI.XRLabel();
            this.txtBlock2LabelForConferUpon = new DevExpress.XtraReports.UI.XRLabel();
            this.txtBlock1TextForAffiliation = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCertificateAndProgramTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentName = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = System.Drawing.Color.DarkGray;
            this.Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlFullPage});
            this.Detail.HeightF = 850F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            this.Detail.StylePriority.UseBackColor = false;
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // pnlFullPage
            // 
            this.pnlFullPage.BackColor = System.Drawing.Color.Transparent;
            this.pnlFullPage.CanGrow = false;
            this.pnlFullPage.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picCertificateFooter,
            this.picCertificateHeader,
            this.pnlDiplomaContents});
            this.pnlFullPage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.589457E-05F);
            this.pnlFullPage.Name = "pnlFullPage";
            this.pnlFullPage.SizeF = new System.Drawing.SizeF(1100F, 850F);
            this.pnlFullPage.StylePriority.UseBackColor = false;
            // 
            // picCertificateFooter
            // 
            this.picCertificateFooter.Image = ((System.Drawing.Image)(resources.GetObject("picCertificateFooter.Image")));
            this.picCertificateFooter.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.BottomCenter;
            this.picCertificateFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 750F);
            this.picCertificateFooter.Name = "picCertificateFooter";
            this.picCertificateFooter.SizeF = new System.Drawing.SizeF(1100F, 100F);
            this.picCertificateFooter.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // picCertificateHeader
            // 
            this.picCertificateHeader.Image = ((System.Drawing.Image)(resources.GetObject("picCertificateHeader.Image")));
            this.picCertificateHeader.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopCenter;
            this.picCertificateHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picCertificateHeader.Name = "picCertificateHeader";
            this.picCertificateHeader.SizeF = new System.Drawing.SizeF(1100F, 99.99998F);
            this.picCertificateHeader.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.picCertificateHeader.Visible = false;
            // 
            // pnlDiplomaContents
            // 
            this.pnlDiplomaContents.CanGrow = false;
            this.pnlDiplomaContents.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picSchoolLogo,
            this.txtSchoolName,
            this.txtCityAndState,
            this.txtLeftSignatureLine,
            this.txtRightSignatureLine,
            this.txtLeftSignatureLabel,
            this.txtRightSignatureLabel,
            this.txtAwardedOn,
            this.txtBlock4TextForBelowProgram,
            this.txtBlock3LabelForDegreeOf,
            this.txtBlock2LabelForConferUpon,
            this.txtBlock1TextForAffiliation,
            this.txtCertificateAndProgramTitle,
            this.txtStudentName});
            this.pnlDiplomaContents.LocationFloat = new DevExpress.Utils.PointFloat(25F, 99.99998F);
            this.pnlDiplomaContents.Name = "pnlDiplomaContents";
            this.pnlDiplomaContents.SizeF = new System.Drawing.SizeF(1050F, 650F);
            // 
            // picSchoolLogo
            // 
            this.picSchoolLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopCenter;
            this.picSchoolLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 527.7083F);
            this.picSchoolLogo.Name = "picSchoolLogo";
            this.picSchoolLogo.SizeF = new System.Drawing.SizeF(200F, 115F);
            this.picSchoolLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.picSchoolLogo.Visible = false;
            // 
            // txtSchoolName
            // 
            this.txtSchoolName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolName]")});
            this.txtSchoolName.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold);
            this.txtSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtSchoolName.Name = "txtSchoolName";
            this.txtSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtSchoolName.SizeF = new System.Drawing.SizeF(1050F, 75F);
            this.txtSchoolName.StylePriority.UseFont = false;
            this.txtSchoolName.StylePriority.UsePadding = false;
            this.txtSchoolName.StylePriority.UseTextAlignment = false;
            this.txtSchoolName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCityAndState
            // 
            this.txtCityAndState.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolCityAndState]")});
            this.txtCityAndState.Font = new System.Drawing.Font("Arial", 10F);
            this.txtCityAndState.LocationFloat = new DevExpress.Utils.PointFloat(210F, 625F);
            this.txtCityAndState.Name = "txtCityAndState";
            this.txtCityAndState.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCityAndState.SizeF = new System.Drawing.SizeF(629.9998F, 17.70831F);
            this.txtCityAndState.StylePriority.UseFont = false;
            this.txtCityAndState.StylePriority.UsePadding = false;
            this.txtCityAndState.StylePriority.UseTextAlignment = false;
            this.txtCityAndState.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtLeftSignatureLine
            // 
            this.txtLeftSignatureLine.LocationFloat = new DevExpress.Utils.PointFloat(210F, 585.9999F);
            this.txtLeftSignatureLine.Name = "txtLeftSignatureLine";
            this.txtLeftSignatureLine.SizeF = new System.Drawing.SizeF(250F, 14.00006F);
            this.txtLeftSignatureLine.Visible = false;
            // 
            // txtRightSignatureLine
            // 
            this.txtRightSignatureLine.LocationFloat = new DevExpress.Utils.PointFloat(590F, 585.9999F);
            this.txtRightSignatureLine.Name = "txtRightSignatureLine";
            this.txtRightSignatureLine.SizeF = new System.Drawing.SizeF(250F, 14.00006F);
            this.txtRightSignatureLine.Visible = false;
            // 
            // txtLeftSignatureLabel
            // 
            this.txtLeftSignatureLabel.CanShrink = true;
            this.txtLeftSignatureLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtLeftSignatureLabel.LocationFloat = new DevExpress.Utils.PointFloat(210F, 600F);
            this.txtLeftSignatureLabel.Name = "txtLeftSignatureLabel";
            this.txtLeftSignatureLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtLeftSignatureLabel.SizeF = new System.Drawing.SizeF(250F, 16F);
            this.txtLeftSignatureLabel.StylePriority.UseFont = false;
            this.txtLeftSignatureLabel.StylePriority.UsePadding = false;
            this.txtLeftSignatureLabel.StylePriority.UseTextAlignment = false;
            this.txtLeftSignatureLabel.Text = "[Parameters.LeftSignatureLabel]";
            this.txtLeftSignatureLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtLeftSignatureLabel.Visible = false;
            // 
            // txtRightSignatureLabel
            // 
            this.txtRightSignatureLabel.CanShrink = true;
            this.txtRightSignatureLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtRightSignatureLabel.LocationFloat = new DevExpress.Utils.PointFloat(590F, 600F);
            this.txtRightSignatureLabel.Name = "txtRightSignatureLabel";
            this.txtRightSignatureLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtRightSignatureLabel.SizeF = new System.Drawing.SizeF(250F, 16F);
            this.txtRightSignatureLabel.StylePriority.UseFont = false;
            this.txtRightSignatureLabel.StylePriority.UsePadding = false;
            this.txtRightSignatureLabel.StylePriority.UseTextAlignment = false;
            this.txtRightSignatureLabel.Text = "[Parameters.RightSignatureLabel]";
            this.txtRightSignatureLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtRightSignatureLabel.Visible = false;
            // 
            // txtAwardedOn
            // 
            this.txtAwardedOn.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AwardDateDisplayTitle]")});
            this.txtAwardedOn.Font = new System.Drawing.Font("Arial", 10F);
            this.txtAwardedOn.LocationFloat = new DevExpress.Utils.PointFloat(0F, 499.9999F);
            this.txtAwardedOn.Multiline = true;
            this.txtAwardedOn.Name = "txtAwardedOn";
            this.txtAwardedOn.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAwardedOn.SizeF = new System.Drawing.SizeF(1050F, 25F);
            this.txtAwardedOn.StylePriority.UseFont = false;
            this.txtAwardedOn.StylePriority.UsePadding = false;
            this.txtAwardedOn.StylePriority.UseTextAlignment = false;
            this.txtAwardedOn.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtBlock4TextForBelowProgram
            // 
            this.txtBlock4TextForBelowProgram.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.TextForBelowProgram]")});
            this.txtBlock4TextForBelowProgram.Font = new System.Drawing.Font("Arial", 12F);
            this.txtBlock4TextForBelowProgram.LocationFloat = new DevExpress.Utils.PointFloat(0F, 425F);
            this.txtBlock4TextForBelowProgram.Multiline = true;
            this.txtBlock4TextForBelowProgram.Name = "txtBlock4TextForBelowProgram";
            this.txtBlock4TextForBelowProgram.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtBlock4TextForBelowProgram.SizeF = new System.Drawing.SizeF(1050F, 75F);
            this.txtBlock4TextForBelowProgram.StylePriority.UseFont = false;
            this.txtBlock4TextForBelowProgram.StylePriority.UsePadding = false;
            this.txtBlock4TextForBelowProgram.StylePriority.UseTextAlignment = false;
            this.txtBlock4TextForBelowProgram.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtBlock3LabelForDegreeOf
            // 
            this.txtBlock3LabelForDegreeOf.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.LabelForDegreeOf]")});
            this.txtBlock3LabelForDegreeOf.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtBlock3LabelForDegreeOf.LocationFloat = new DevExpress.Utils.PointFloat(0F, 300F);
            this.txtBlock3LabelForDegreeOf.Multiline = true;
            this.txtBlock3LabelForDegreeOf.Name = "txtBlock3LabelForDegreeOf";
            this.txtBlock3LabelForDegreeOf.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtBlock3LabelForDegreeOf.SizeF = new System.Drawing.SizeF(1050F, 50F);
            this.txtBlock3LabelForDegreeOf.StylePriority.UseFont = false;
            this.txtBlock3LabelForDegreeOf.StylePriority.UsePadding = false;
            this.txtBlock3LabelForDegreeOf.StylePriority.UseTextAlignment = false;
            this.txtBlock3LabelForDegreeOf.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtBlock2LabelForConferUpon
            // 
            this.txtBlock2LabelForConferUpon.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.LabelForConferUpon]")});
            this.txtBlock2LabelForConferUpon.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtBlock2LabelForConferUpon.LocationFloat = new DevExpress.Utils.PointFloat(0F, 175F);
            this.txtBlock2LabelForConferUpon.Multiline = true;
            this.txtBlock2LabelForConferUpon.Name = "txtBlock2LabelForConferUpon";
            this.txtBlock2LabelForConferUpon.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtBlock2LabelForConferUpon.SizeF = new System.Drawing.SizeF(1050F, 50F);
            this.txtBlock2LabelForConferUpon.StylePriority.UseFont = false;
            this.txtBlock2LabelForConferUpon.StylePriority.UsePadding = false;
            this.txtBlock2LabelForConferUpon.StylePriority.UseTextAlignment = false;
            this.txtBlock2LabelForConferUpon.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtBlock1TextForAffiliation
            // 
            this.txtBlock1TextForAffiliation.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.TextForAffiliation]")});
            this.txtBlock1TextForAffiliation.Font = new System.Drawing.Font("Arial", 12F);
            this.txtBlock1TextForAffiliation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75F);
            this.txtBlock1TextForAffiliation.Multiline = true;
            this.txtBlock1TextForAffiliation.Name = "txtBlock1TextForAffiliation";
            this.txtBlock1TextForAffiliation.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtBlock1TextForAffiliation.SizeF = new System.Drawing.SizeF(1050F, 100F);
            this.txtBlock1TextForAffiliation.StylePriority.UseFont = false;
            this.txtBlock1TextForAffiliation.StylePriority.UsePadding = false;
            this.txtBlock1TextForAffiliation.StylePriority.UseTextAlignment = false;
            this.txtBlock1TextForAffiliation.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCertificateAndProgramTitle
            // 
            this.txtCertificateAndProgramTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DegreeAndProgramDisplayTitle]")});
            this.txtCertificateAndProgramTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.txtCertificateAndProgramTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 350F);
            this.txtCertificateAndProgramTitle.Name = "txtCertificateAndProgramTitle";
            this.txtCertificateAndProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCertificateAndProgramTitle.SizeF = new System.Drawing.SizeF(1050F, 75F);
            this.txtCertificateAndProgramTitle.StylePriority.UseFont = false;
            this.txtCertificateAndProgramTitle.StylePriority.UseTextAlignment = false;
            this.txtCertificateAndProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // 
            // txtStudentName
            // 
            this.txtStudentName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.txtStudentName.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Bold);
            this.txtStudentName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 225F);
            this.txtStudentName.Multiline = true;
            this.txtStudentName.Name = "txtStudentName";
            this.txtStudentName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentName.SizeF = new System.Drawing.SizeF(1050F, 75F);
            this.txtStudentName.StylePriority.UseFont = false;
            this.txtStudentName.StylePriority.UseTextAlignment = false;
            this.txtStudentName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.BasicCertificate.CertificateItem);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            // 
            // BasicCertificateReport
            // 
            this.BackColor = System.Drawing.Color.DimGray;
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 850;
            this.PageWidth = 1100;
            this.PaperKind = System.Drawing.Printing.PaperKind.LetterRotated;
            this.ScriptsSource = "\r\nprivate void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEve" +
    "ntArgs e) {\r\n}\r\n";
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "17.2";
            this.AfterPrint += new System.EventHandler(this.BasicCertificateReport_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #region "Picklists"
        /// <summary>
        /// Group Headers or Colums that there may be a PickList map for
        /// </summary>
        public class MiscTextAlignmentPickList : PickList
        {

            /// <summary>
            /// Each constant's value is the same as its name written in mixed case.
            /// </summary>
            public const string TOPLEFT = "TopLeft";
            public const string TOPCENTER = "TopCenter";
            public const string TOPJUSTIFY = "TopJustify";
            public const string TOPRIGHT = "TopRight";
            public const string MIDDLELEFT = "MiddleLeft";
            public const string MIDDLECENTER = "MiddleCenter";
            public const string MIDDLEJUSTIFY = "MiddleJustify";
            public const string MIDDLERIGHT = "MiddleRight";
            public const string BOTTOMLEFT = "BottomLeft";
            public const string BOTTOMCENTER = "BottomCenter";
            public const string BOTTOMJUSTIFY = "BottomJustify";
            public const string BOTTOMRIGHT = "BottomRight";

            /// <summary>
            /// The key argument is ignored, and a new list is built on each call.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                new PickListItem(TOPLEFT, TOPLEFT), 
                new PickListItem(TOPCENTER, TOPCENTER), 
                new PickListItem(TOPJUSTIFY, TOPJUSTIFY), 
                new PickListItem(TOPRIGHT, TOPRIGHT),
                new PickListItem(TOPLEFT, MIDDLELEFT), 
                new PickListItem(TOPCENTER, MIDDLECENTER), 
                new PickListItem(TOPJUSTIFY, MIDDLEJUSTIFY), 
                new PickListItem(TOPRIGHT, MIDDLERIGHT),
                new PickListItem(BOTTOMLEFT, BOTTOMLEFT), 
                new PickListItem(BOTTOMCENTER, BOTTOMCENTER), 
                new PickListItem(BOTTOMJUSTIFY, BOTTOMJUSTIFY), 
                new PickListItem(BOTTOMRIGHT, BOTTOMRIGHT)
                };
            }
        }

        /// <summary>
        /// Group Headers or Colums that there may be a PickList map for
        /// </summary>
        public class CertificateTypePickList : PickList
        {
            /// <summary>
            /// The second PickListItem argument is the value stored in CertificateTitleSource;
            /// InitialValues stores "Custom", the CUSTOM constant.
            /// </summary>
            public const string PROGRAM = "ProgramDegreeType";
            public const string ADMISSION = "AdmissionDiplomaType";
            public const string CUSTOM = "Custom";
            public const string NONE = "None";

            /// <summary>
            /// Display text comes first and the stored value second; for NONE, both are "None".
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                new PickListItem("Use Program Degree Type", PROGRAM), 
                new PickListItem("Use Admission Diploma Type", ADMISSION),
                new PickListItem("Use Custom", CUSTOM), 
                new PickListItem(NONE, NONE)
                };
            }
        }

        /// <summary>
        /// Group Headers or Colums that there may be a PickList map for
        /// </summary>
        public class ProgramToDisplayPickList : PickList
        {
            /// <summary>
            /// These are the values stored in ProgramTitleSource. CUSTOM pairs with the
            /// CustomProgramTitle parameter registered beside it in Init.
            /// </summary>
            public const string PROGRAM = "ProgramTitle";
            public const string ADMISSION = "GraduationProgramOfStudy";
            public const string ADMITTEDPROGRAM = "AdmittedProgram";
            public const string ADMITTEDPROGRAMOVERRIDE = "AdmittedProgramTitleOverride";
            public const string CUSTOM = "Custom";
            public const string NONE = "None";

            /// <summary>
            /// Builds the six choices anew on each call; the key argument is not used.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                new PickListItem("Use Program Title", PROGRAM), 
                new PickListItem("Use Graduation Program of Study", ADMISSION), 
                new PickListItem("Use Admitted Program", ADMITTEDPROGRAM), 
                new PickListItem("Use Admitted Program Title Override (uses default if no override found)", ADMITTEDPROGRAMOVERRIDE),
                new PickListItem("Use Custom", CUSTOM),
                new PickListItem(NONE, NONE)
                };
            }
        }


        /// <summary>
        /// Group Headers or Colums that there may be a PickList map for
        /// </summary>
        public class HeaderTypePickList : PickList
        {
            /// <summary>
            /// Detail_BeforePrint compares HeaderType against these exact strings. Any value not
            /// listed here, like NONE itself, hides both header controls.
            /// </summary>
            public const string SCHOOLNAME = "UseSchoolName";
            public const string HEADERIMAGE = "UseHeaderImage";
            public const string BOTH = "UseSchoolNameAndHeaderImage";
            public const string NONE = "None";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                new PickListItem("Use School Name", SCHOOLNAME), 
                new PickListItem("Use Header Image", HEADERIMAGE), 
                new PickListItem("Use School Name and Header Image", BOTH), 
                new PickListItem(NONE, NONE)
                };
            }
        }

        /// <summary>
        /// Group Headers or Colums that there may be a PickList map for
        /// </summary>
        public class AwardDatePickList : PickList
        {
            /// <summary>
            /// Values stored in AwardDateToUse. The CUSTOM item's caption points to
            /// CustomAwardDate, the nullable date parameter that Init registers right after it.
            /// </summary>
            public const string ADMISSIONDATE = "AdmissionGraduationDate";
            public const string ALUMNIDATE = "AlumniGraduationDate";
            public const string TODAY = "Today";
            public const string CUSTOM = "Custom";

            /// <summary>
            /// Returns the four award-date choices in a new list each time, ignoring the key
            /// argument.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                new PickListItem("Use Admission Record Graudation Date", ADMISSIONDATE), 
                new PickListItem("Use Alumni Record Graudation Date", ALUMNIDATE), 
                new PickListItem("Use Today", TODAY), 
                new PickListItem("Use Custom Date (Enter Below)", CUSTOM)
                };
            }
        }
        #endregion
    }

}

/*
 * Defines an internal variant of the school directory by program report with parents, which
 * configures its base report instead of adding its own layout. It supplies a by-term-then-program
 * query as the data source and forces IncludeDoNotPublish to true through the parameter override.
 * Access requires the VIEW right on Student. Default parameter values come from the current term
 * settings and the client's date, with parent contact details shown.
 */
using System;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources;


namespace Galsanex.Platform.Application.Reporting.ReportNew.Students {
    public class SchoolDirectoryByProgramWithParentsInternalReport : SchoolDirectoryByProgramWithParentsReport {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;

        /// <summary>
        /// Each read of this property builds a new ByTermThenProgramQuery instance.
        /// </summary>
        public override IReportDatasource ReportDatasource {
            get { return new ByTermThenProgramQuery(); }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first, so the bands already exist when Init is called.
        /// </summary>
        public SchoolDirectoryByProgramWithParentsInternalReport() {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Each read builds a new dictionary whose only entry is IncludeDoNotPublish set to true.
        /// </summary>
        public override ParameterDictionary ParameterValueOverride {
            get {
                ParameterDictionary d = new ParameterDictionary();

                d.Add("IncludeDoNotPublish", true);

                return d;
            }
        }

        private void Init() {
        }

        public override ViewSecurity SecureWith {
            get {
                return new ViewSecurity(typeof(Student), "VIEW");
            }
        }

        public override string Instructions {
            get { return null; }
        }

        /// <summary>
        /// The dictionary is rebuilt on each read, so TermID and SuperTermID reflect the client
        /// settings at that moment. RunOnDate is the client's current date as a short date string.
        /// Some flags are the strings "false" and others are booleans.
        /// </summary>
        public override Dictionary<string, object> InitialValues {
            get {
                return new Dictionary<string, object>

                    {
                        { "TermID", ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue() },
                        { "SuperTermID", ClientSettingBase<Guid?, CurrentSuperTerm>.GetOtherOrValue() },
                        { "ShowAllPhones", "false" },
                        { "ShowStudentBirthday", "false" },
                        { "ReportTitle", "School Directory" },
                        { "ChooseProgramType", "By Program" },
                        { "ChooseTermType", "By Term" },
                        { "StudentswhoCompletedAcademicYearandContinuedOn", true },
                        { "StudentswhoGraduatedatendofTermOrAcademicYear", true },
                        { "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", true },
                        { "Inmiddleofaterm", false },
                        { "Attheendofatermbutnotinnextterminacademic", false },
                        { "StudentswhoCompletedTermandContinuedOn", true},
                        { "StudentswhoGraduatedatendofTerm", true},
                        { "StudentleftaftercompletingTermDidntGraduate", true},
                        { "InmiddleoftheTerm", false},
                        { "RunOnDate", ClientSettingsHelper.ClientNow().ToShortDateString() },
                        { "ShowParentAddress", true },
                        { "ShowParentPhone", true },
                        { "ShowParentEmail", true }

                    };
            }
        }

        /// <summary>
        /// The container is disposed only when disposing is true and it exists, but base disposal
        /// always runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bands are added between BeginInit and EndInit so the report takes the changes as one
        /// batch. Both margins are 100 high.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            TopMargin.Height = 100;
            BottomMargin.Height = 100;
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

    }
}

/*
 * Defines the individual volunteer hours report on DevExpressReportWrapper, whose parameters pick
 * a term or academic year, programs and an enrollment. The constructor registers the DevExpress
 * parameters by string name. The overridden properties return new dictionaries keyed by those same
 * names. The dictionaries set each parameter's pick-list type, radio choices, conditional
 * visibility, linked pick-list inputs, labels and starting values. ReportDatasource hands out a
 * new VolunteerHoursByEnrollmentReportDatasource. GetExportBuilder turns a list of those rows into
 * a spreadsheet by reflecting over the row type's properties.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using ParameterContainer = Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers.VolunteerHoursByEnrollmentReportDatasource.Parameters;
using Galsanex.Platform.Application.Reporting.ReportNew;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Volunteers
{
    /// <summary>
    /// Every dictionary key below comes from nameof on ParameterContainer or
    /// EnrollmentQueryParameterShape. Those keys only match the string names given to Parameter in
    /// Init while the property names and those literals stay identical.
    /// </summary>
    public class VolunteerHoursByEnrollmentReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Each read builds a new datasource instance; nothing is cached on the report.
        /// </summary>
        public override IReportDatasource ReportDatasource => new VolunteerHoursByEnrollmentReportDatasource();

        public override bool CanExportToExcel => true;
        public override bool HidePreviewButon => true;

        /// <summary>
        /// Builds the Excel export. It writes one header row of property names, then one row for
        /// each item in ObjectData.
        /// </summary>
        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // ObjectData must be a List of VolunteerHoursByEnrollmentReportDatasource; any other
            // object, including a list of another row type, makes the as cast yield null.
            var submissions = ObjectData as List<VolunteerHoursByEnrollmentReportDatasource>;

            LantaDexBuilder builder = new LantaDexBuilder("VolunteersHoursByEnrollments");

            #region Create Header Row
            // Properties marked DoNotExport are left out of both the header and the cells. The
            // Where is lazy and reruns on each enumeration, but always over the one array
            // GetProperties returned here. That keeps header column i and cell i on the same
            // property.
            var propertyInfos = typeof(VolunteerHoursByEnrollmentReportDatasource).GetProperties().Where(x => !x.HasCustomAttribute(typeof(DoNotExport)));

            // Headers are the raw C# property names, not the labels from PropertyNiceNameMap.
            var columnNames = propertyInfos.Select(x => x.Name);

            //Header Row
            builder.AddHeaderRow(columnNames.ToArray());

            #endregion

            #region Create Data Rows

            foreach (var vol in submissions)
            {
                // GetValue reads each kept property off the row in header order, and the value
                // goes into LantaDexCell unconverted, nulls included.
                var cells = propertyInfos.Select(x => new LantaDexCell(x.GetValue(vol)));

                builder.AddRow(cells.ToArray());

            }

            #endregion
            return builder;
        }


        #region Ctor
        public VolunteerHoursByEnrollmentReport()
        {
            Init();
        }

        /// <summary>
        /// Registers 24 parameters on the report's Parameters collection.
        /// </summary>
        private void Init()
        {
            // The first 18 are created with Visible=false. DataAwareness ties each of them, apart
            // from ChooseTermType and ChooseProgramType, to a value of one of those two choice
            // parameters. The last six leave Visible at its default. StartDate and EndDate are
            // nullable DateTime, matching their "(Optional)" labels.
            Parameters.AddRange(new Parameter[]{
                new Parameter() {Name="ChooseTermType",Visible=false,Type= typeof(string)},
                new Parameter() {Name="SuperTermID",Visible=false, Type=typeof(string)},
                new Parameter() {Name = "TermID",Visible=false,Type = typeof(string)},
                new Parameter() {Name = "RunOnDate",Visible=false,Type = typeof(DateTime)},
                new Parameter() {Name="StudentswhoCompletedAcademicYearandContinuedOn",Visible=false,Type = typeof(bool)},
                new Parameter() {Name="StudentswhoGraduatedatendofTermOrAcademicYear",Visible=false,Type = typeof(bool)},
                new Parameter() {Name="StudentleftafterCompletingAcademicSchoolYearDidntGraduate",Visible=false,Type = typeof(bool)},
                new Parameter() {Name="Inmiddleofaterm",Visible=false,Type = typeof(bool)},
                new Parameter() {Name="Attheendofatermbutnotinnextterminacademic",Visible=false,Type = typeof(bool)},
                new Parameter() {Name = "StudentswhoCompletedTermandContinuedOn",Visible=false,Type = typeof(bool)},
                new Parameter() {Name = "StudentswhoGraduatedatendofTerm",Visible=false,Type = typeof(bool)},
                new Parameter() {Name = "StudentleftaftercompletingTermDidntGraduate", Visible=false,Type = typeof(bool)},
                new Parameter() {Name = "InmiddleoftheTerm",Visible=false,Type = typeof(bool)},
                new Parameter() {Name = "ChooseProgramType",Visible=false,Type = typeof(string)},
                new Parameter() {Name = "ProgramID", Visible=false,Type = typeof(string)},
                new Parameter() {Name = "ProgramGroupID", Visible=false,Type = typeof(string)},
                new Parameter() {Name = "StartProgramID", Visible=false,Type = typeof(string)},
                new Parameter() {Name = "EndProgramID", Visible=false,Type = typeof(string)},
                new Parameter() {Name = "StartDate", Type = typeof(DateTime?)},
                new Parameter() {Name = "EndDate", Type = typeof(DateTime?)},
                new Parameter() {Name = "EnrollmentID",Type = typeof(string)},
                 new Parameter() {Name = "IncludeStudents",Type = typeof(bool)},
                  new Parameter() {Name = "IncludeGuardians",Type = typeof(bool)},
                   new Parameter() {Name = "ShowAttritionStudents",Type = typeof(bool)}
            });
        }
        #endregion Ctor

        public override string NiceReportTitle
        {
            get
            {
                return "Individual Volunteer Hours by Enrollment";
            }
        }

        /// <summary>
        /// Access is gated on the VIEW right for the Volunteer type.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Volunteer), "VIEW");
            }
        }

        public override string Instructions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Maps ID parameters to the pick-list type that fills them. ProgramID, StartProgramID and
        /// EndProgramID share Program.ProgramPickList, so both ends of a range come from the same
        /// program list. Dictionary.Add throws on a repeated key, so each parameter may appear only
        /// once.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var res = new Dictionary<string, Type>();

                res.Add(nameof(ParameterContainer.SuperTermID), typeof(SuperTerm.SuperTermPickList));
                res.Add(nameof(ParameterContainer.TermID), typeof(Term.TermPickList));
                res.Add(nameof(ParameterContainer.EnrollmentID), typeof(EnrollmentsForEnrollmentQueryReportsPickList));
                res.Add(nameof(ParameterContainer.ProgramGroupID), typeof(ProgramGroup.ProgramGroupPickList));
                res.Add(nameof(ParameterContainer.ProgramID), typeof(Program.ProgramPickList));
                res.Add(nameof(ParameterContainer.StartProgramID), typeof(Program.ProgramPickList));
                res.Add(nameof(ParameterContainer.EndProgramID), typeof(Program.ProgramPickList));
                return res;
            }
        }

        /// <summary>
        /// Supplies the options for the two choice parameters, which Init itself hides.
        /// DataAwareness and InitialValues compare against literal strings such as "By Range" and
        /// "By Academic Year". Those comparisons only match if the strings equal values returned by
        /// these GetItems calls.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>()
                {
                    { nameof(ParameterContainer.ChooseProgramType),new ProgramChoiceWithRangePickList().GetItems() },
                    { nameof(ParameterContainer.ChooseTermType),new TermChoicePickList().GetItems() },
                };
            }
        }
        /// <summary>
        /// Each entry names a parameter, the choice parameter it watches and the choice value under
        /// which its VisibilityToggle applies. With ChooseTermType at "By Term", TermID and the
        /// four term flags match. "By Academic Year" matches SuperTermID and five flags, and "By
        /// Date" matches only RunOnDate. With ChooseProgramType at "By Range", both StartProgramID
        /// and EndProgramID match. The collection initializer uses Add, so a duplicated key would
        /// throw.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new Dictionary<string, DataAwareChangeConfiguration>()
                {
                    {nameof(ParameterContainer.ProgramGroupID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseProgramType),Value = "By Program Group"} },
                                        {nameof(ParameterContainer.ProgramID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseProgramType),Value = "By Program"} },
                    {nameof(ParameterContainer.StartProgramID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseProgramType),Value = "By Range"} },
                    {nameof(ParameterContainer.EndProgramID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseProgramType),Value = "By Range"} },
                    {nameof(ParameterContainer.TermID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType),Value = "By Term"} },
                    {nameof(ParameterContainer.SuperTermID), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType),Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.StudentswhoCompletedAcademicYearandContinuedOn),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTermOrAcademicYear),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.StudentleftafterCompletingAcademicSchoolYearDidntGraduate),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.Inmiddleofaterm),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.Attheendofatermbutnotinnextterminacademic),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Academic Year"} },
                    {nameof(EnrollmentQueryParameterShape.StudentswhoCompletedTermandContinuedOn),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Term"} },
                    {nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTerm),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Term"} },
                    {nameof(EnrollmentQueryParameterShape.StudentleftaftercompletingTermDidntGraduate),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Term"} },
                    {nameof(EnrollmentQueryParameterShape.InmiddleoftheTerm),new DataAwareChangeConfiguration{Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Term"} },
                    {nameof(EnrollmentQueryParameterShape.RunOnDate), new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.VisibilityToggle, PropertyName = nameof(ParameterContainer.ChooseTermType), Value = "By Date"} },
                };
            }
        }
        /// <summary>
        /// EnrollmentID is the only key. Its value is one comma-joined string, without spaces,
        /// naming the eight term and program parameters linked to it.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    {nameof(ParameterContainer.EnrollmentID),$"{nameof(ParameterContainer.TermID)},{nameof(ParameterContainer.SuperTermID)},{nameof(ParameterContainer.ChooseTermType)},{nameof(ParameterContainer.ChooseProgramType)},{nameof(ParameterContainer.ProgramID)},{nameof(ParameterContainer.ProgramGroupID)},{nameof(ParameterContainer.StartProgramID)},{nameof(ParameterContainer.EndProgramID)}" }
                };
            }
        }

        /// <summary>
        /// EnrollmentID is labelled "Student" and SuperTermID "Academic Year". The nine flags each
        /// get a sentence describing their student group, and both date bounds are labelled
        /// optional. Parameters without an entry here have no label set by this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    {nameof(ParameterContainer.EnrollmentID),"Student"},
                    {nameof(ParameterContainer.SuperTermID),"Academic Year"},
                    {nameof(EnrollmentQueryParameterShape.StudentswhoCompletedAcademicYearandContinuedOn), "Students who were active in the academic year and advanced (or are on path to advance) to year after"},
                    {nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTermOrAcademicYear), "Students who graduated in the academic year"},
                    {nameof(EnrollmentQueryParameterShape.StudentleftafterCompletingAcademicSchoolYearDidntGraduate), "Students who withdrew/left after completing the academic year (didn't advance or graduate)"},
                    {nameof(EnrollmentQueryParameterShape.Inmiddleofaterm), "Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term"},
                    {nameof(EnrollmentQueryParameterShape.Attheendofatermbutnotinnextterminacademic), "Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)"},
                    {nameof(EnrollmentQueryParameterShape.StudentswhoCompletedTermandContinuedOn), "Students who were active in the term and advanced (or are on path to advance) to term immediately following"},
                    {nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTerm), "Students who graduated in the term"},
                    {nameof(EnrollmentQueryParameterShape.StudentleftaftercompletingTermDidntGraduate), "Students who withdrew/left after completing the term (didn't advance or graduate)"},
                    {nameof(EnrollmentQueryParameterShape.InmiddleoftheTerm), "Students who withdrew/left in the middle of the term"},
                    {nameof(ParameterContainer.StartDate),"Start Date (Optional)" },
                    {nameof(ParameterContainer.EndDate),"End Date (Optional)" }
                };
            }
        }

        /// <summary>
        /// TermID and SuperTermID start from the client's current settings, and the two choices
        /// start on "By Program" and "By Term". Of the nine flags, only Inmiddleofaterm,
        /// Attheendofatermbutnotinnextterminacademic and InmiddleoftheTerm start false. RunOnDate
        /// starts as the client's current date passed through ToShortDateString, so its value is a
        /// string. StartDate, EndDate, EnrollmentID, the program IDs and ShowAttritionStudents have
        /// no entry.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                return new Dictionary<string, object>()
                {
                    { nameof(ParameterContainer.TermID), ClientSettings.CurrentTerm.GetOtherOrValue() },
                    { nameof(ParameterContainer.SuperTermID), ClientSettings.CurrentSuperTerm.GetOtherOrValue() },
                    { nameof(ParameterContainer.ChooseProgramType), "By Program" },
                    { nameof(ParameterContainer.ChooseTermType), "By Term" },
                    { nameof(EnrollmentQueryParameterShape.StudentswhoCompletedAcademicYearandContinuedOn), true },
                    { nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTermOrAcademicYear), true },
                    { nameof(EnrollmentQueryParameterShape.StudentleftafterCompletingAcademicSchoolYearDidntGraduate), true },
                    { nameof(EnrollmentQueryParameterShape.Inmiddleofaterm), false },
                    { nameof(EnrollmentQueryParameterShape.Attheendofatermbutnotinnextterminacademic), false },
                    { nameof(EnrollmentQueryParameterShape.StudentswhoCompletedTermandContinuedOn), true },
                    { nameof(EnrollmentQueryParameterShape.StudentswhoGraduatedatendofTerm), true },
                    { nameof(EnrollmentQueryParameterShape.StudentleftaftercompletingTermDidntGraduate), true },
                    { nameof(EnrollmentQueryParameterShape.InmiddleoftheTerm), false },
                    { nameof(EnrollmentQueryParameterShape.RunOnDate), ClientSettingsHelper.ClientNow().ToShortDateString() },
                    { nameof(ParameterContainer.IncludeGuardians), true },
                    { nameof(ParameterContainer.IncludeStudents), true }

                };
            }
        }

    }




}

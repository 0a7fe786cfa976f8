/*
 * Defines a volunteer-hours-by-student report on the DevExpress report wrapper. It declares the
 * report's filter parameters, and its overridden properties tell the wrapper how to present those
 * parameters and how to export rows to Excel. Each parameter is identified by a plain string name,
 * and the pick-list, radio-group, visibility, dynamic-pick-list, label and default-value
 * dictionaries all key on that same name, so they only line up while the strings match exactly.
 * Every getter builds a new object on each read and nothing is cached. The Excel export reads the
 * public properties of VolunteerHoursByStudentReportDatasource by reflection, so changing that
 * type's properties changes the spreadsheet columns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Volunteers
{
	/// <summary>
	/// All of the report's behaviour comes from the base-class members overridden here plus the
	/// parameters registered by the constructor; the class holds no fields of its own.
	/// </summary>
	public class VolunteerHoursByStudentReport : DevExpressReportWrapper
	{
		public override IReportDatasource ReportDatasource
		{
			// A fresh data source object is returned on every read, and its type is the same one
			// GetExportBuilder reflects over to build columns.
			get { return new VolunteerHoursByStudentReportDatasource(); }
		}

		/// <summary>
		/// GetExportBuilder below must be able to handle whatever the report passes it.
		/// </summary>
		public override bool CanExportToExcel
		{
			get { return true; }
		}

		/// <summary>
		/// Returns a constant true; what the flag changes is decided by the base wrapper, not here.
		/// </summary>
		public override bool HidePreviewButon
		{
			get { return true; }
		}

		/// <summary>
		/// Builds the spreadsheet in memory and does not write it anywhere. The column set comes
		/// from the row type, not from the objects in the list, so every row has the same cells in
		/// the same order.
		/// </summary>
		public override LantaDexBuilder GetExportBuilder(object ObjectData)
		{
			// The caller has to pass a List<VolunteerHoursByStudentReportDatasource>; with any
			// other type the cast yields null and the loop below throws.
			var data = ObjectData as List<VolunteerHoursByStudentReportDatasource>;
            // The sheet name given here is separate from NiceReportTitle, so renaming the report's
            // title does not rename the exported sheet.
            var builder = new LantaDexBuilder("VolunteersHoursByStudent");
            // Header and row cells come from this one filtered property set, so a property marked
            // DoNotExport leaves both and the columns stay aligned.
            var properties = typeof(VolunteerHoursByStudentReportDatasource)
                .GetProperties()
                .Where(x => !x.HasCustomAttribute(typeof(DoNotExport)));
		    // Header names are the raw property names, not the labels in PropertyNiceNameMap.
		    var headerList = properties.Select(x => x.Name);
            // The header is added before the loop, so it is always the first row, even when the
            // list holds no items.
            builder.AddHeaderRow(headerList.ToArray());
            // Each list item becomes one row. For example, a list of 3 items yields a header plus
            // 3 data rows, and an empty list yields the header alone.
            foreach (var vol in data)
            {
                // Each cell holds the property value as read, with no formatting applied here.
                var cells = properties.Select(x => new LantaDexCell(x.GetValue(vol)));
                // Because properties is a lazy query, the GetProperties call and the DoNotExport
                // filter run again for each row and for the header rather than once.
                builder.AddRow(cells.ToArray());
            }
            // The finished builder goes back to the caller, which decides what to do with it.
            return builder;
        }

		/// <summary>
		/// The parameters are registered during construction, so they exist before any caller reads
		/// the maps below that refer to them by name.
		/// </summary>
		public VolunteerHoursByStudentReport()
		{
			Init();
		}
	    
		/// <summary>
		/// Registers 22 parameters. The first 18 are created hidden, and DataAwareness later shows
		/// some of them depending on the radio choices. StartDate, EndDate, EnrollmentID and
		/// ShowAttritionStudents leave Visible at its default. The nine attrition flags are
		/// booleans whose defaults come from InitialValues. StartDate and EndDate are nullable
		/// DateTime, which matches their "(Optional)" labels.
		/// </summary>
		void Init()
		{
			// These names are plain strings that are repeated in PropertyPickListMap, RadioGroups,
			// DataAwareness, DynamicPickList, PropertyNiceNameMap and InitialValues, so renaming a
			// parameter means changing every one of those entries.
			Parameters.AddRange(new[] { new Parameter { Name = "ChooseTermType", Visible = false, Type = typeof (string)}, 
                new Parameter { Name="SuperTermID", Visible = false, Type = typeof (String) }, 
                new Parameter { Name="TermID", Visible = false, Type = typeof (String) }, 
                new Parameter { Name="RunOnDate", Visible = false, Type = typeof (DateTime) },
                new Parameter { Name = "StudentswhoCompletedAcademicYearandContinuedOn", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "StudentswhoGraduatedatendofTermOrAcademicYear", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "Inmiddleofaterm", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "Attheendofatermbutnotinnextterminacademic", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "StudentswhoCompletedTermandContinuedOn", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "StudentswhoGraduatedatendofTerm", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "StudentleftaftercompletingTermDidntGraduate", Visible = false, Type = typeof (bool)}, 
                new Parameter { Name = "InmiddleoftheTerm", Visible = false, Type = typeof (bool)},
                new Parameter { Name ="ChooseProgramType", Visible = false, Type = typeof (String) },
                new Parameter { Name="ProgramID", Visible = false, Type = typeof (String) }, 
                new Parameter { Name="ProgramGroupID", Visible = false, Type = typeof (String) }, 
                new Parameter { Name="StartProgramID", Visible = false, Type = typeof (String) }, 
                new Parameter { Name="EndProgramID", Visible = false, Type = typeof (String) },
                new Parameter { Name="StartDate", Type = typeof (DateTime?) }, 
                new Parameter { Name="EndDate", Type = typeof (DateTime?) },
                new Parameter { Name="EnrollmentID", Type = typeof(String) },
                new Parameter { Name = "ShowAttritionStudents", Type = typeof(bool)}
            });
		}

        /// <summary>
        /// This is the human-readable title. It is distinct from the sheet name used in
        /// GetExportBuilder.
        /// </summary>
        public override string NiceReportTitle
        {
            get { return "Volunteer Hours by Student Family"; }
        }

        /// <summary>
        /// A new ViewSecurity object is created on each read.
        /// </summary>
        public override ViewSecurity SecureWith
		{
			// Viewing requires VIEW permission on Volunteer.
			get { return new ViewSecurity(typeof(Volunteer), "VIEW"); }
		}

		/// <summary>
		/// Returning null supplies no instruction text for this report.
		/// </summary>
		public override string Instructions
		{
			get { return null; }
		}

        /// <summary>
        /// Maps a parameter name to the pick-list type that supplies its choices. The two radio
        /// parameters, ChooseTermType and ChooseProgramType, are absent here because RadioGroups
        /// supplies their options instead.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Dictionary.Add throws on a duplicate key, so adding a parameter twice makes
                // every read of this property fail.
                var dict = new Dictionary<string, Type>();
                dict.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                dict.Add("TermID", typeof(Term.TermPickList));
                dict.Add("EnrollmentID", typeof(EnrollmentsForEnrollmentQueryReportsPickList));
                dict.Add("ProgramGroupID", typeof (ProgramGroup.ProgramGroupPickList));
				dict.Add("ProgramID", typeof(Program.ProgramPickList));
				// Both ends of the program range use the same program pick list.
				dict.Add("StartProgramID", typeof(Program.ProgramPickList));
				dict.Add("EndProgramID", typeof(Program.ProgramPickList));
                return dict;
            }
        }

        /// <summary>
        /// Gives the two radio parameters their option lists. The option strings these lists
        /// produce must equal the Value strings used in DataAwareness and the defaults in
        /// InitialValues.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                // GetItems is called with null on each access, so the choices are produced every
                // time the property is read.
                return new Dictionary<string, List<PickListItem>>() {
                    {"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)},
                    {"ChooseTermType", new TermChoicePickList().GetItems(null)}
                };
            }
        }

        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            // For example, with ChooseTermType set to "By Academic Year", SuperTermID and the five
            // academic-year attrition flags are shown. TermID, the four term flags and RunOnDate
            // are hidden. With "By Date", only RunOnDate is shown among the term-related fields. A
            // collection initializer calls Add, so a repeated key here throws when the property is
            // read.
            get
            {
                // Each entry makes its parameter visible only while the named radio parameter
                // holds exactly the given Value. These strings must therefore match the choices
                // the ChooseTermType and ChooseProgramType radio groups offer.
                return new Dictionary<string, DataAwareChangeConfiguration>
                {
                    {
                        "ProgramGroupID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }
                    },
                    {
                        "ProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }
                    },
                    {
                        "StartProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {
                        "EndProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {
                        "TermID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "SuperTermID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoCompletedAcademicYearandContinuedOn", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoGraduatedatendofTermOrAcademicYear", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "Inmiddleofaterm", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "Attheendofatermbutnotinnextterminacademic", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {
                        "StudentswhoCompletedTermandContinuedOn", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "StudentswhoGraduatedatendofTerm", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "StudentleftaftercompletingTermDidntGraduate", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "InmiddleoftheTerm", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {
                        "RunOnDate", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.MakeVisibleIfHaveValueElseMakeInvisible,
                            PropertyName = "ChooseTermType",
                            Value = "By Date"
                        }
                    },
                };
            }
        }

        /// <summary>
        /// Keys the dependent parameter, EnrollmentID, to the parameter names its list is filtered
        /// by, written as a single comma-separated string with no spaces.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The student pick list is rebuilt from the current values of the comma-separated
                // parameters listed here. RunOnDate, StartDate and EndDate are not in that list,
                // so they do not affect which students it offers.
                return  new Dictionary<string, string>{
                    {"EnrollmentID", "TermID,SuperTermID,ChooseTermType,ChooseProgramType,ProgramID,ProgramGroupID,StartProgramID,EndProgramID"}
                };
            }
        }
		
		/// <summary>
		/// Gives display labels for the listed parameters only. TermID, ProgramID, the radio
		/// parameters and ShowAttritionStudents have no entry here.
		/// </summary>
		public override Dictionary<string, string> PropertyNiceNameMap
		{
			get
			{
				return new Dictionary<string, string>()
				{
					{"EnrollmentID", "Student"},
					{"SuperTermID", "Academic Year"},
					{"StudentswhoCompletedAcademicYearandContinuedOn","Students who were active in the academic year and advanced (or are on path to advance) to year after"}, 
					{"StudentswhoGraduatedatendofTermOrAcademicYear", "Students who graduated in the academic year"}, 
					{"StudentleftafterCompletingAcademicSchoolYearDidntGraduate", "Students who withdrew/left after completing the academic year (didn't advance or graduate)"}, 
					{"Inmiddleofaterm", "Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term"}, 
					{"Attheendofatermbutnotinnextterminacademic", "Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)"}, 
					{"StudentswhoCompletedTermandContinuedOn", "Students who were active in the term and advanced (or are on path to advance) to term immediately following"}, 
					{"StudentswhoGraduatedatendofTerm", "Students who graduated in the term"}, 
					{"StudentleftaftercompletingTermDidntGraduate", "Students who withdrew/left after completing the term (didn't advance or graduate)"}, 
					{"InmiddleoftheTerm", "Students who withdrew/left in the middle of the term"},
					{"StartDate", "Start Date (Optional)"},
					{"EndDate", "End Date (Optional)"}
				};
			}
		}

        /// <summary>
        /// Both TermID and SuperTermID get a default, even though only one is visible at a time.
        /// This way, switching the term radio choice shows an already-filled field. ProgramID,
        /// EnrollmentID, the date range and ShowAttritionStudents get no default here. RunOnDate is
        /// recomputed from the client's current time on each read.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // These defaults select "By Term" and "By Program", so TermID and ProgramID are
                // the fields visible when the form opens. The mid-term withdrawal flags start
                // false and the other attrition flags start true.
                return new Dictionary<string, object>()
                {
                    {"TermID", CurrentTerm.GetOtherOrValue()},
                    {"SuperTermID", CurrentSuperTerm.GetOtherOrValue()},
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
                    {"RunOnDate", ClientSettingsHelper.ClientNow().ToShortDateString()}
                };
            }
        }
	}
}

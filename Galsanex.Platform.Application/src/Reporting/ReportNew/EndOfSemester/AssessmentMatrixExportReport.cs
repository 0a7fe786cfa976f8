/*
 * Builds an end-of-semester export that turns assessment-matrix query rows into a spreadsheet,
 * with six fixed columns followed by one column per assessment period. The export builder gathers
 * the distinct assessment periods across all rows and orders them by due date. It uses that one
 * ordered list for both the header titles and each row's values, so cells line up with their
 * headers. The other members describe the parameter form: nine hidden string parameters registered
 * in the constructor, plus pick lists, radio groups, initial values and visibility links keyed by
 * those parameter names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public class AssessmentMatrixExportReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new query object is created on every access of this property.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.AssessmentMatrixQuery(); }
        }

        public override bool CanExportToExcel => true;


        /// <summary>
        /// Always true, so the preview button is hidden while the Excel export above stays enabled.
        /// </summary>
        public override bool HidePreviewButon
        {
            get { return true; }
        }

        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // ObjectData must be a List of AssessmentMatrixQuery. For any other type the as cast
            // yields null, and the SelectMany on the next line throws.
            List<Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.AssessmentMatrixQuery> Data = ObjectData as List<Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.AssessmentMatrixQuery>;
            // Assessments from every row are grouped by period ID, and each group's title and due
            // date come from its first assessment. Periods are then sorted by DueDate ascending.
            // For example, a period due later than another becomes a column to its right, whatever
            // order the rows listed them in.
            var PeriodDates = Data.SelectMany(x => x.Assessments).GroupBy(x => x.AssessmentPeriodID).Select(x => new { ID = x.First().AssessmentPeriodID, Title = x.First().AssessmentPeriodTitle, Due = x.First().DueDate }).OrderBy(x => x.Due).ToList();

            LantaDexBuilder Builder = new LantaDexBuilder("AssessmentMatrixExport");

            var Headers = new List<string>()
            {
                "Term Abbreviation", 
                "Student Name", 
                "StudentPersonID",
                "Course Name", 
                "Matrix Name",
                "Matrix Item"
            };

            // Period titles are appended after the six fixed headers in PeriodDates order, which
            // the per-row loop below repeats.
            foreach (var AssessmentPeriod in PeriodDates)
            {

                Headers.Add(AssessmentPeriod.Title);

            }

            Builder.AddHeaderRow(Headers.ToArray());

            // Rows are sorted by last name, then first name, then term begin date, then course.
            // The name cell below still reads first name then last name.
            foreach (var Row in Data.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ThenBy(x => x.TermBeginDate).ThenBy(x => x.Course))
            {

                // These six cells must stay in the same order as the six fixed header strings
                // above.
                var DataValues = new List<LantaDexCell>()
                {

                   new LantaDexCell(Row.TermAbrev),
                   new LantaDexCell(Row.Firstname + " " + Row.Lastname),
                   new LantaDexCell(Row.PersonID), 
                   new LantaDexCell(Row.Course),
                   new LantaDexCell(Row.Matrix),
                   new LantaDexCell(Row.MatrixItem)
                };

                // This loop walks the same ordered PeriodDates as the header loop, so each value
                // lands under its period's title.
                foreach (var AssessmentPeriod in PeriodDates)
                {
                    // If a row has more than one assessment for this period, only the first is
                    // used. If it has none, Assess is null.
                    var Assess = Row.Assessments.Where(x => x.AssessmentPeriodID == AssessmentPeriod.ID).FirstOrDefault();
                    // A missing assessment becomes an empty cell, so every row has 6 plus the
                    // period count cells, e.g. 6 + 3 = 9 for three periods.
                    string Value = Assess == null ? "" : Assess.AssessmentValue;
                    DataValues.Add(new LantaDexCell(Value));

                }


                Builder.AddRow(DataValues.ToArray());

            }




            return Builder;
        }


        /// <summary>
        /// The constructor registers the report parameters that the maps below refer to by name.
        /// </summary>
        public AssessmentMatrixExportReport()
        {
            Init();
        }

        void Init()
        {

            // All nine parameters are strings with Visible set to false. Their names must match
            // the keys used in the pick-list, radio, initial-value and data-awareness maps.
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[]
            {
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ChooseTermType", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "SuperTermID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "TermID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ChooseProgramType", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ProgramID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ProgramGroupID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "StartProgramID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EndProgramID", Visible=false, Type=typeof(string)
                },
                
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EnrollmentID", Visible=false, Type=typeof(string)
                },
            });
        }

        public override Galsanex.Common.Admin.Views.ViewSecurity SecureWith
        {
            // Access requires the VIEW right on the Assessment type.
            get { return new Galsanex.Common.Admin.Views.ViewSecurity(typeof(Assessment), "VIEW"); }
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // StartProgramID and EndProgramID share the program pick list with ProgramID. The
                // two Choose parameters are not listed here because they are supplied through
                // RadioGroups.
                return new Dictionary<string, Type>()
                {
                    {"EnrollmentID", typeof(EnrollmentsForEnrollmentQueryReportsPickList)},
                    {"ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList)},
                    {"ProgramID", typeof(Program.ProgramPickList)},
                    {"StartProgramID", typeof(Program.ProgramPickList)},
                    {"EndProgramID", typeof(Program.ProgramPickList)},
                    {"SuperTermID", typeof(SuperTerm.SuperTermPickList)},
                    {"TermID", typeof(Term.TermPickList)},
                  
                };
            }
        }

        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // EnrollmentID is keyed to a comma-separated list of the ProgramID, TermID and
                // SuperTermID parameter names.
                return new Dictionary<string, string>()
                {
                    {"EnrollmentID", "ProgramID,TermID,SuperTermID"},

                };
            }
        }

        public override string Instructions
        {
            get
            {
                // No instruction text is supplied for this report.
                return null;
            }
        }

        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Only SuperTermID gets a display label, shown as Academic Year.
                return new Dictionary<string, string>()
                {
                    {"SuperTermID", "Academic Year"}
                };
            }
        }


        public override List<string> RequiredParameters
        {
            get
            {
                // Only the two radio choices are required. The ID parameters they select between
                // are not.
                return new List<string>() { "ChooseTermType", "ChooseProgramType" };
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // The defaults By Program and By Term match the Value strings that DataAwareness
                // pairs with ProgramID and TermID. TermID and SuperTermID start from the current
                // term and super term.
                return new Dictionary<string, object>()
                {
                    {"TermID", CurrentTerm.GetOtherOrValue()},
                    {"ChooseProgramType", "By Program"},
                    {"ChooseTermType", "By Term"},
                    {"SuperTermID", CurrentSuperTerm.GetValue()}


                };
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                // Both radio lists are built by calling GetItems with a null argument.
                return new Dictionary<string, List<PickListItem>>()
                {
                    {"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)},
                    {"ChooseTermType",new TermChoicePickList().GetItems(null)}
                };
            }
        }

        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Each entry links one parameter to a radio parameter and one of its option
                // strings with a Hidden change type. StartProgramID and EndProgramID are both
                // linked to By Range, so these strings must match the radio option values.
                return new Dictionary<string, DataAwareChangeConfiguration>()
                {
                   
                    {
                        "ProgramGroupID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseProgramType", Value="By Program Group" }
                    },
                    {
                        "ProgramID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseProgramType", Value="By Program" }
                    },
                    {
                        "StartProgramID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseProgramType", Value="By Range" }
                    },
                    {
                        "EndProgramID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseProgramType", Value="By Range" }
                    },
                    {
                        "TermID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseTermType", Value="By Term" }
                    },
                    {
                        "SuperTermID",
                        new DataAwareChangeConfiguration(){ Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "ChooseTermType", Value="By Academic Year" }
                    }
                };
            }
        }
    }



}

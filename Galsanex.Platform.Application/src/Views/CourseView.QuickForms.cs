/*
 * Declares the quick-entry forms, list form, export links and launch links for the course CRUD
 * view, plus a reshaping of its default grid columns. Every property builds its configuration
 * again on each read, so no configuration object is shared between calls. Each LayoutCommand or
 * Command string pairs a layout with the handler that serves it. Data-awareness rules show or hide
 * fields and subviews based on the current values of TermID, IsBlock and AssessmentEntryType.
 * Toolbar entries name action methods with nameof, so renaming those methods keeps these layouts
 * in step.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, Galsanex.Platform.Application.Data.tw_Course, System.Guid>
    {
        #region Layouts
        /// <summary>
        /// Layout for quickly adding a course. DataFields lists every property the form binds.
        /// "AssessmentPeriodsInfo" is written as a literal, not with nameof, and it must match the
        /// WithPropertyName string on the assessment periods subview below, or that subview loses
        /// its data.
        /// </summary>
        public LayoutConfiguration QuickNewForm
        {
            get
            {
                // The two subviews in this form exclude each other through IsBlock. The "Term and
                // Program" container is hidden when IsBlock is true, and the "Block Information"
                // container is shown only when IsBlock is true. Both subviews also depend on
                // TermID having a value. Credits rejects negatives but accepts decimals with
                // precision 4, so 3.75 passes and -1 does not.
                FormConfiguration newLiveForm = new FormConfiguration
                {
                    LayoutCommand = "QUICKNEWFORM",
                    DataFields = new List<string> {nameof(CourseID), nameof(Title), nameof(Description), nameof(DepartmentID), nameof(ProgramGroupID), nameof(Credits),
                        nameof(DefaultTeacherID), nameof(SecondaryTeacherID), nameof(TermID), nameof(IsBlock), nameof(BlockBeginDate), nameof(BlockEndDate), nameof(ProgramID), nameof(MasterCourseID), nameof(AssessmentEntryType), nameof(CourseNumber),
                        nameof(AssessmentGroupID), nameof(CourseProgramOfStudyID), nameof(AssessmentPeriodsForBlocks), "AssessmentPeriodsInfo", nameof(AssessmentPeriodsSelections) },
                    Label = LabelConfiguration.TextOnly("Quick Add New Course"),
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action(nameof(SaveQuickNewAndClose)), ToolbarItemConfiguration.Action(nameof(SaveQuickNewAndContinue)),
                        ToolbarItemConfiguration.Action(nameof(SaveQuickNewAndNew)), ToolbarItemConfiguration.Action("Close") },
                    FocusPropertyName = nameof(Title),
                    UseForceListForSubViewProperties = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto(nameof(Title)),
                                    FieldConfiguration.Auto(nameof(ProgramGroupID))
                                }),
                                FieldConfiguration.HtmlEditor(nameof(Description), nameof(Description), HtmlEditorModeEnum.Full, null, 150),
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.NumberField(nameof(Credits), nameof(Credits), new NumberFieldConfiguration
                                    {
                                        AllowNegatives = false,
                                        AllowDecimals = true,
                                        DecimalPrecision = 4
                                    }),
                                    FieldConfiguration.Auto(nameof(AssessmentEntryType))
                                }),
                                new FH(new FFH
                                {
                                    FieldConfiguration.Auto(nameof(DepartmentID)),
                                    FieldConfiguration.Auto(nameof(CourseNumber))
                                }),
                                new FH(new FFH
                                {
                                    FieldConfiguration.Auto(nameof(AssessmentGroupID)),
                                    FieldConfiguration.Auto(nameof(MasterCourseID))
                                }),
                                FieldConfiguration.Auto(nameof(CourseProgramOfStudyID)),
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Teachers"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto(nameof(DefaultTeacherID)),
                                        FieldConfiguration.Auto(nameof(SecondaryTeacherID))
                                    }
                                },
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Term and Program"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto(nameof(ProgramID)),
                                            FieldConfiguration.Auto(nameof(TermID))
                                        }),
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                            {
                                            SubviewConfiguration.Simple("null", typeof(CourseView), "ASSESSMENTPERIODS")
                                                .WithPropertyName("AssessmentPeriodsInfo")
                                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(TermID), Type = DataAwareChangeTypeEnum.HasValue })
                                            })
                                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(IsBlock), Value = true, Type = DataAwareChangeTypeEnum.Hide })
                                    }
                                },
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Block Information"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto(nameof(IsBlock)),
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                            {
                                                new FH(new FFH
                                                {
                                                    FieldConfiguration.Auto(nameof(BlockBeginDate)),
                                                    FieldConfiguration.Auto(nameof(BlockEndDate))
                                                }),
                                                FieldConfiguration.TemplateField("<h4>Include Block Course in these Assessment Periods:</h4>"),
                                                SubviewConfiguration.Simple("null", typeof(AssessmentPeriodView), "FORBLOCKCOURSE")
                                                    .WithPropertyName(nameof(AssessmentPeriodsForBlocks))
                                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(TermID), Type = DataAwareChangeTypeEnum.HasValue })
                                            })
                                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(IsBlock), Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                    }
                                }
                    }
                };

                // A new FormConfiguration is returned on every read, so changes made to one result
                // never reach the next.
                return newLiveForm;
            }
        }

        /// <summary>
        /// Layout for entering assessments in bulk. Three toolbar actions are offered: save, save
        /// and go back, and close. Each row shows an assessment period heading followed by a box
        /// for every entry in QuickAssessments.
        /// </summary>
        public LayoutConfiguration QuickAssessmentForm
        {
            get
            {
                // EmptyDatasetText is the message shown when the form has no rows.
                return new FormConfiguration
                {
                    LayoutCommand = "QUICKASSESSMENTFORM",
                    DataFields = new List<string> { nameof(AssessmentPeriodTitle), nameof(AssessmentPeriodTypeTitle), nameof(AssessmentPeriodDue), nameof(CourseJoinAssessmentPeriodID), nameof(QuickAssessments) },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(nameof(SaveQuickAssessment)),
                        ToolbarItemConfiguration.Action(nameof(SaveQuickAssessmentAndBack)),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    EmptyDatasetText = "There are no Registration Assessments for this Course.",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration
                        {
                            // Header template for each row. The {{...}} placeholders take
                            // AssessmentPeriodTypeTitle, AssessmentPeriodDue and
                            // AssessmentPeriodTitle, all listed in DataFields. The nested list
                            // binds to QuickAssessments, replaces the default styles with floated
                            // boxes 224px wide, and labels each box from its item's
                            // RegistrationTitle. AssessmentID is shown only when
                            // AssessmentEntryType equals "LetterGrade". PercentageEntered is shown
                            // only when it equals "Percentage". The two fields therefore replace
                            // each other for those two values.
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("<h2>{{AssessmentPeriodTypeTitle}}</h2><div>Due: {{date AssessmentPeriodDue \"m/d/Y\"}}</div><p>{{AssessmentPeriodTitle}}</p>"),
                                new InlineListConfiguration
                                {
                                    PropertyName = nameof(QuickAssessments),
                                    DontAttachDefaultStyles = true,
                                    ListItemStyles = new Dictionary<string, string> { { "float", "left" }, { "border", "solid 1px #567" }, { "border-radius", "2px" }, { "width", "224px" }, { "margin", "0 5px 5px 0" }, { "padding", "8px" } },
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<label>{{RegistrationTitle}}</label>"),
                                        FieldConfiguration.Auto(nameof(AssessmentID))
                                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AssessmentEntryType), Value = "LetterGrade", Type = DataAwareChangeTypeEnum.Show }),
                                        FieldConfiguration.NumberField("PercentageEntered", "Percentage", new NumberFieldConfiguration { AllowNegatives = false, AllowDecimals = true, DecimalPrecision = 4 })
                                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AssessmentEntryType), Value = "Percentage", Type = DataAwareChangeTypeEnum.Show })
                                    }
                                }
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Small 400 by 200 dialog that asks only for CourseTemplateID before editing continues.
        /// IgnoreDirty is set on this form. ENTER is bound to ContinueEditing and ESC to Close;
        /// Close is named here through nameof, and it resolves to the same "Close" action the other
        /// forms give as a literal.
        /// </summary>
        public LayoutConfiguration AddFromTemplateForm
        {
            get
            {
                // Only CourseTemplateID is bound, so no other course field is loaded into this
                // dialog.
                return new FormConfiguration
                {
                    LayoutCommand = "FROMTEMPLATEFORM",
                    Size = SizeConfiguration.Box(400,200),
                    DataFields = new List<string> {nameof(CourseTemplateID) },
                    IgnoreDirty = true,
                    Label = LabelConfiguration.TextOnly("Create Course from Template"),
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action(nameof(ContinueEditing)).WithENTER(),
                        ToolbarItemConfiguration.Action(nameof(Close)).WithESC()
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto(nameof(CourseTemplateID))
                    }
                };
            }
        }

        /// <summary>
        /// Grid listing of courses sorted by Title. ProgramID, TermID and CourseID are bound next
        /// to Title even though only the Title column is displayed.
        /// </summary>
        public LayoutConfiguration ForProgramAndTermForm
        {
            get
            {
                // The form has a single Edit toolbar action, and the grid's double-click runs that
                // same Edit.
                return new FormConfiguration
                {
                    LayoutCommand = "FORTERMANDPROGRAMFORM",
                    DataFields = new List<string> { nameof(ProgramID), nameof(TermID), nameof(CourseID), nameof(Title) },
                    InitialSort = new SortBy { PropertyName = nameof(Title) },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(nameof(Edit))
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                             // Double-clicking a row runs Edit, the same action as the toolbar
                             // button. The grid has one Title column 600 wide.
                             DoubleClickPropertyName = nameof(Edit),
                             ColumnSetup = new List<GridColumnConfiguration>
                                {
                                    GridColumnConfiguration.Simple("Title", 600)
                                },
                        }
                    }
                };
            }
        }
        #endregion

        #region View Union

        /// <summary>
        /// Export link keyed by CourseID and built by ExportMapView.CreateFor. It receives a list
        /// holding one FeedbackPerCourseQuery and, as a separate argument, a second
        /// FeedbackPerCourseQuery instance.
        /// </summary>
        public ViewLinkConfiguration ExportFeedbackCourses
        {
            get
            {
                // Two distinct query objects are created on each read: one inside the datasource
                // list and one passed on its own.
                return ExportMapView.CreateFor("ExportFeedbackCourses", nameof(CourseID), LabelConfiguration.TextAndIcon("Export Courses with Feedback", "tw-icon-export"), "ExportFeedbackCourses",
                new List<IGalsanexDatasource> { new FeedbackPerCourseQuery() }, new FeedbackPerCourseQuery());
            }
        }

        /// <summary>
        /// Same export pattern as ExportFeedbackCourses, using CourseStandardQuery in both query
        /// arguments.
        /// </summary>
        public ViewLinkConfiguration ExportCourses
        {
            get
            {
                // As above, the list entry and the standalone argument are separate
                // CourseStandardQuery instances.
                return ExportMapView.CreateFor("ExportCourses", nameof(CourseID), LabelConfiguration.TextAndIcon("Export Courses", "tw-icon-export"), "ExportCourses",
                new List<IGalsanexDatasource> { new CourseStandardQuery() }, new CourseStandardQuery());
            }
        }
        #endregion

        #region Special View Launchers
        /// <summary>
        /// Opens AttendanceView in a window with the FORPARENTLIST command and FORPARENTLISTFORM
        /// layout.
        /// </summary>
        public ViewLinkConfiguration DailyAttendance
        {
            get
            {
                // ParameterMapping pairs this view's TodayOccurrenceID with Occurrence.ParentID,
                // and OccurrenceSystemClassId with ParentSystemClassID. A selection is required,
                // and the first row is selected automatically. ProgramGroupID is listed in
                // IgnoreParameters.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "FORPARENTLIST",
                    LayoutCommand = "FORPARENTLISTFORM",
                    ParameterMapping = new ParameterMap
                    {
                        { nameof(TodayOccurrenceID), nameof(Occurrence.ParentID) },
                        { nameof(OccurrenceSystemClassId), nameof(ParentSystemClassID) },
                    },
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Daily Attendance", "tw-icon-advanced"),
                    IgnoreParameters = new List<string> { nameof(ProgramGroupID) }
                };
            }
        }
        #endregion

        /// <summary>
        /// Opens MassTagView for the selected courses, with Mass Tag and MASSTAGFORM as its command
        /// and layout.
        /// </summary>
        public ViewLinkConfiguration MassTag
        {
            get
            {
                // ParentSystemClassID is fixed to the system class id read from a freshly
                // constructed Course on each access. CanAcceptSelectAll plus
                // RequiredAndEnableOnWithMulti lets the action run on several selected rows, or on
                // a select-all.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MassTagView),
                    Command = "MASSTAG",
                    LayoutCommand = "MASSTAGFORM",
                    Parameters = new ParameterDictionary(nameof(ParentSystemClassID), new Course().GetSystemClassId()),
                    Label = LabelConfiguration.TextAndIcon("Mass Tag", "tw-icon-mass-tag"),
                    CanAcceptSelectAll = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };
            }
        }

        /// <summary>
        /// Opens StudentAssessmentView with the read-only course assessments command and layout.
        /// </summary>
        public ViewLinkConfiguration ViewReports
        {
            get
            {
                // Requires a selection and selects the first row automatically, so the preview
                // always has a course to show.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(StudentAssessmentView),
                    Command = "COURSEASSESSMENTSREADONLY",
                    LayoutCommand = "COURSEASSESSMENTSREADONLYFORM",
                    Label = LabelConfiguration.TextAndIcon("Preview Report", "tw-print-report"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Reshapes the default grid columns through a chain of list operations. Each step works on
        /// the result of the one before it, so the order matters.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Title is widened to 300. Description, DepartmentTitle, CourseNumber, TemplateTitle
            // and ProgramGroupTitle are removed. After the CourseTemplateTitle/TeacherTitle
            // property change, two columns are inserted: RegistrationCount (60) after TermTitle,
            // and ProgramTitle (120) after Title. For example, Title, Description, TermTitle
            // becomes Title(300), ProgramTitle(120), TermTitle, RegistrationCount(60).
            return Columns
            .ChangeBy(col => col.PropertyName == "Title", col => col.WithWidth(300))
            .RemoveBy("Description")
            .RemoveBy("DepartmentTitle")
            .RemoveBy("CourseNumber")
            .RemoveBy("TemplateTitle")
            .RemoveBy("ProgramGroupTitle")
            .ChangePropertyName("CourseTemplateTitle", "TeacherTitle")
            .InsertAfter(x => x.PropertyName == "TermTitle", GridColumnConfiguration.Simple("RegistrationCount", 60))
            .InsertAfter(x => x.PropertyName == "Title", GridColumnConfiguration.Simple("ProgramTitle", 120));
        }
    }
}

/*
 * Sets up a two-step screen that copies course assessments from one assessment period to another
 * within a term. The COPYASSESSMENTS command opens the COPYASSESSMENTSFORM layout with the term
 * preset. That form's subview runs COPYASSESSMENTCOURSES to list the courses that have both chosen
 * periods, and it reloads whenever the term or either period changes. The user ticks an Include
 * box on each course to copy. DOCOPYASSESSMENTS then reads those rows back from Courses and sends
 * the checked CourseIDs, with the two period IDs, to the copy routine. Commands and layouts are
 * matched only by their command strings, so renaming one string breaks the link.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using System.Collections.Generic;
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Serves both as the form's data shape and as the row shape of the course grid, which is why
    /// it holds both the period pickers and the per-course counts.
    /// </summary>
    public class CourseUtilityView : ViewConfiguration
    {
        /// <summary>
        /// The two period picklists below name this property as their DynamicPropertyName, so the
        /// periods they offer depend on the term chosen here.
        /// </summary>
        [DataField, Term.TermPickList]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Negotiated with TermID, so only periods of the selected term are offered.
        /// </summary>
        [DataField, NiceName("From Assessment Period"), PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode =PicklistMode.Negotiated, DynamicPropertyName = "TermID")]
        public Guid? FromAssessmentPeriodID { get; set; }

        [DataField, NiceName("Copy To Assessment Period"), PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.Negotiated, DynamicPropertyName = "TermID")]
        public Guid? ToAssessmentPeriodID { get; set; }

        /// <summary>
        /// Bound to the course subview through WithPropertyName, so the grid rows, including each
        /// row's Include flag, are sent back under the name "Courses" when the copy action runs.
        /// </summary>
        [DataField]
        public List<Course.Full> Courses { get; set; }

        /// <summary>
        /// This count and the two below appear only as grid columns in COPYASSESSMENTCOURSESFORM.
        /// </summary>
        [DataField, NiceName("Registered")]
        public int RegistrationCount { get; set; }

        [DataField, NiceName("Has an Assessment in From Assessment Period")]
        public int HasAssessmentCount { get; set; }

        [DataField, NiceName("Lacking an Assessment in To Assessment Period")]
        public int LackingAssessmentCount { get; set; }


        #region <Commands>

        /// <summary>
        /// Entry command that opens the copy form and supplies its starting data.
        /// </summary>
        public StateConfiguration CopyAssessments
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "COPYASSESSMENTS";
                config.LayoutCommand = "COPYASSESSMENTSFORM";
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Preloads the current-term client setting so that the period pickers, which
                    // are disabled while TermID is null, are usable when the form opens.
                    Guid? currentTerm = ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue();
                    // The form data is a one-row list holding an anonymous object whose only
                    // property is TermID.
                    return new List<object>() { new
                    {
                        TermID = currentTerm
                    } };
                });
                return config;
            }
        }

        /// <summary>
        /// Feeds the subview grid and is called again each time the form's term or period fields
        /// change.
        /// </summary>
        public StateConfiguration CopyAssessmentCourses
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "COPYASSESSMENTCOURSES";
                config.LayoutCommand = "COPYASSESSMENTCOURSESFORM";
                config.OperatingOnTypes = new List<Type>() { typeof(CourseUtilityView) };
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Any missing parameter arrives as null and is passed on unchanged to the
                    // course query.
                    Guid? fromAssessmentPeriodID = p.GetValueOr<Guid?>(nameof(FromAssessmentPeriodID), null);
                    Guid? toAssessmentPeriodID = p.GetValueOr<Guid?>(nameof(ToAssessmentPeriodID), null);
                    Guid? termID = p.GetValueOr<Guid?>(nameof(TermID), null);

                    // Passes the grid's query modifiers through to the course query.
                    var mods = p.GetQueryModifiers();

                    return Course.App.GetCoursesWithBothAssessmentPeriods(termID, fromAssessmentPeriodID, toAssessmentPeriodID, mods);
                });
                return config;
            }
        }

        public ActionConfiguration DoCopyAssessments
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "DOCOPYASSESSMENTS";
                config.CausesDataChange = true;
                config.OperatingOnTypes = new List<Type>() { typeof(CourseUtilityView) };
                config.Label = LabelConfiguration.TextAndIcon("Copy Assessments", "tw-icon-advanced");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // The submitted Courses value may arrive as an array of rows. If it is not an
                    // array, it is next tried as a single row.
                    object[] rows = p.GetValueOr<object[]>("Courses", null);
                    if ((rows == null || rows.Length == 0))
                    {
                        try
                        {
                            // If reading a lone ParameterDictionary throws, the exception is
                            // ignored and rows keeps its earlier value.
                            var lone = p.GetValueOr<ParameterDictionary>("Courses", null);
                            if (lone != null)
                                rows = new object[] { lone };
                        }
                        catch
                        {
                        }
                        // Only a null rows value stops here. An empty array falls through, adds no
                        // IDs, and then fails at the "check at least one Course" check below.
                        if (rows == null)
                            throw new Exception("Enrollments array was not found!");
                    }

                    List<Guid> courseIDs = new List<Guid>();
                    // Each row is rewrapped as a ParameterDictionary. Rows without Include, or
                    // with Include false, are skipped, as are checked rows that have no CourseID.
                    // For example, three rows with Include true, false and true, where the third
                    // has no CourseID, yield one ID.
                    foreach (object row in rows)
                    {
                        ParameterDictionary dict = new ParameterDictionary(row);
                        bool include = dict.GetValueOr<bool>("Include", false);
                        if (include)
                        {
                            Guid? courseID = dict.GetValueOr<Guid?>("CourseID", null);
                            if (courseID.HasValue)
                                courseIDs.Add(courseID.Value);
                        }
                    }
                    // Refuses to run the copy when no course is checked.
                    if (courseIDs.Count == 0)
                        throw new Exception("Please check at least one Course!");

                    Guid? fromAssessmentPeriodID = p.GetValueOr<Guid?>(nameof(FromAssessmentPeriodID), null);
                    Guid? toAssessmentPeriodID = p.GetValueOr<Guid?>(nameof(ToAssessmentPeriodID), null);

                    // The period IDs are read as nullable and passed on as they are, without a
                    // null check here.
                    return AssessmentPeriod.App.CopyAssessments(fromAssessmentPeriodID, toAssessmentPeriodID, courseIDs, true, true, true);
                });



                return config;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Opens the course editor for the selected row. The grid's double-click is mapped to this
        /// link by name.
        /// </summary>
        public ViewLinkConfiguration EditCourse
        {
            get
            {
                var configuration = new ViewLinkConfiguration();
                configuration.ViewName = typeof(CourseView);
                configuration.Command = "EDIT";
                configuration.Selection = SelectionConfiguration.RequiredAndEnableOn();
                configuration.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");
                return configuration;
            }
        }
        #endregion

        #region <Layouts>

        public LayoutConfiguration CopyAssessmentsForm
        {
            get
            {
                var config = new FormConfiguration();
                config.LayoutCommand = "COPYASSESSMENTSFORM";
                // Marks the form to ignore dirty tracking, so its edits are not treated as unsaved
                // changes.
                config.IgnoreDirty = true;
                config.DataFields = new List<string>()
                { nameof(TermID),
                nameof(FromAssessmentPeriodID), nameof(ToAssessmentPeriodID),
                nameof(Courses)
                };
                config.Label = LabelConfiguration.TextOnly("Copy Course Assessments between Assessment Periods");
                config.TopToolbar = AddHelpIf("COPYASSESSMENTSFORM",
                    FN.List
                    (
                        ToolbarItemConfiguration.Action(nameof(DoCopyAssessments)),
                        ToolbarItemConfiguration.Action(nameof(Close))
                    ));

                // Both period fields stay disabled while TermID is null, because their picklists
                // depend on the term.
                config.Items = FN.List<LayoutFieldConfiguration>
                (
                    FieldConfiguration.Auto(nameof(TermID)),
                    FieldConfiguration.Auto(nameof(FromAssessmentPeriodID))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = nameof(TermID),
                        Value = "null",
                        Type = DataAwareChangeTypeEnum.DisableIfNull
                    }),
                    FieldConfiguration.Auto(nameof(ToAssessmentPeriodID))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = nameof(TermID),
                        Value = "null",
                        Type = DataAwareChangeTypeEnum.DisableIfNull
                    }),
                    SubviewConfiguration.Simple("Courses with both Assessment Periods", typeof(CourseUtilityView), "COPYASSESSMENTCOURSES")
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = nameof(FromAssessmentPeriodID) + "," + nameof(ToAssessmentPeriodID) + "," + nameof(TermID),
                        Type = DataAwareChangeTypeEnum.Reload
                    }).WithPropertyName(nameof(Courses))
                );
                return config;
            }
        }

        /// <summary>
        /// Grid layout used by the COPYASSESSMENTCOURSES subview, sorted by course title at first.
        /// </summary>
        public LayoutConfiguration CopyAssessmentCoursesForm
        {
            get
            {
                var config = new FormConfiguration();
                config.LayoutCommand = "COPYASSESSMENTCOURSESFORM";
                config.DataFields = new List<string>()
                {
                    nameof(Course.Full.CourseID),
                    nameof(Course.Full.Title),
                    nameof(RegistrationCount),
                    nameof(HasAssessmentCount),
                    nameof(LackingAssessmentCount),
                };

                config.IgnoreDirty = true;
                // Also listens for data changes, so the list can refresh after the copy action,
                // which is marked as changing data.
                config.ListenForDataChanges = true;
                config.InitialSort = new SortBy()
                {
                    PropertyName = nameof(Course.Full.Title)
                };

                config.Items = FN.List<LayoutFieldConfiguration>(
                       new GridConfiguration()
                       {  //why choose a checkbox over multiselect?  It's the data we're after! (some selected vs. panel that's long/painful to select rows from)
                           IncludeBulkCheckAsPropertyName = "Include",
                           DoubleClickPropertyName = nameof(EditCourse),
                           ColumnSetup = FN.List
                           (
                            GridColumnConfiguration.Simple(nameof(Course.Full.Title), 200),
                            GridColumnConfiguration.Simple(nameof(RegistrationCount), 100),
                            GridColumnConfiguration.Simple(nameof(HasAssessmentCount), 100),
                            GridColumnConfiguration.Simple(nameof(LackingAssessmentCount), 100)
                            )
                       }
                   );
                return config;
            }
        }
        #endregion
    }
}

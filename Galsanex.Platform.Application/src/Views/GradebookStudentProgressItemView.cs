/*
 * Binds the gradebook student progress item entity to an admin view, with ID, progress,
 * registration, points, grade, percentage and audit fields. It also adds a bulk-entry state that
 * builds new items for a course, and the inline form that displays them. The state and the form
 * are paired by the ITEMSFORENTRYFORM layout command. The state's lambda reads the course and a
 * selection mode from the request. It then calls GetNewForEntry with only the arguments that mode
 * needs, and returns null whenever required input is missing.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;

namespace Galsanex.Platform.Application.Views
{
    public partial class GradebookStudentProgressItemView : CrudViewBaseSimple<GradebookStudentProgressItem, GradebookStudentProgressItem.Full, GradebookStudentProgressItem.App, Data.tw_GradebookStudentProgressItem, Guid>
    {
        /// <summary>
        /// On a new record the key gets a fresh Guid, and it stays hidden and disabled in forms.
        /// </summary>
        [DoNotEncode, Hidden, Disabled, PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Gradebook Student Progress Item"), Sortable, DataField]
        public virtual Guid GradebookStudentProgressItemID { get; set; }

        /// <summary>
        /// The foreign key ties this ID to GradebookStudentProgressTitle, which the grid shows and
        /// sorts on in place of the raw Guid.
        /// </summary>
        [PicklistField(Mode=PicklistMode.Hierarchy, PicklistName = typeof(GradebookStudentProgress.GradebookStudentProgressPickList)), DoNotEncode, ForeignKey(typeof(GradebookStudentProgress), "Title", "GradebookStudentProgressTitle", "Gradebook Student Progress"), NiceName("Gradebook Student Progress"), IsRequired, Sortable, DataField]
        public virtual Guid GradebookStudentProgressID { get; set; }

        [NiceName("Gradebook Student Progress"), Sortable, Searchable, DataField]
        public string GradebookStudentProgressTitle { get; set; }

        /// <summary>
        /// The registration is chosen from a hierarchy picklist, and its display text goes into
        /// RegistrationTitle.
        /// </summary>
        [PicklistField(Mode=PicklistMode.Hierarchy, PicklistName = typeof(Registration.RegistrationPickList)), DoNotEncode, ForeignKey(typeof(Registration), null, "RegistrationTitle", "Registration"), NiceName("Student"), IsRequired, Sortable, DataField]
        public virtual Guid RegistrationID { get; set; }

        [NiceName("Registration"), Sortable, Searchable, DataField]
        public string RegistrationTitle { get; set; }

        [NiceName("Total Possible Points"), DoNotEncode, IsRequired, Sortable, DataField]
        public virtual decimal TotalPossiblePoints { get; set; }
        
        [DataField, DoNotEncode, Sortable, Searchable, NiceName("Calculated Grade")]
        public virtual string CalculatedGrade { get; set; }

        [DoNotEncode, Sortable, DataField, NiceName("Calculated Points")]
        public virtual decimal? CalculatedPoints { get; set; }

        [DoNotEncode, Sortable, DataField, NiceName("Calculated Percentage")]
        public virtual decimal? CalculatedPercentage { get; set; }

        /// <summary>
        /// The override grade is picked from the items of the progress default gradebook scale
        /// template.
        /// </summary>
        [PicklistField(Mode=PicklistMode.Hierarchy, PicklistName = typeof(ProgressDefaultGradebookScaleTemplateItemsPickList)), DataField, DoNotEncode, Sortable, Searchable, NiceName("Override Grade")]
        public virtual string OverrideGrade { get; set; }

        [DoNotEncode, Sortable, DataField, NiceName("Override Points")]
        public virtual decimal? OverridePoints { get; set; }

        [NiceName("Override Percentage"), DoNotEncode, Sortable, DataField]
        public virtual decimal? OverridePercentage { get; set; }

        /// <summary>
        /// Created and Modified are set to now on a new record and are disabled for editing.
        /// </summary>
        [DoNotEncode, Disabled, IsRequired, NewValue(NewValue.SpecialValue.SetToNow), NiceName("Created"), Sortable, DataField]
        public virtual DateTime Created { get; set; }

        [DoNotEncode, Disabled, NiceName("Created By"), Sortable, DataField]
        public virtual Guid? CreatedBy { get; set; }

        [DoNotEncode, Disabled, IsRequired, NiceName("Modified"), NewValue(NewValue.SpecialValue.SetToNow), Sortable, DataField]
        public virtual DateTime Modified { get; set; }

        [DoNotEncode, Disabled, NiceName("Modified By"), Sortable, DataField]
        public virtual Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Not a grid or add-form field. It feeds the student name shown in each row of the entry
        /// form.
        /// </summary>
        [DataField]
        public string StudentTitle { get; set; }


        /// <summary>
        /// The entry form reads this flag. When it is true, the template leaves out the
        /// points-over-total text, and the override-percentage field's Disabled rule is keyed to
        /// it.
        /// </summary>
        [DataField]
        public bool Weighted { get; set; }


        /// <summary>
        /// Handles the ITEMSFORENTRY command and renders its result with the ITEMSFORENTRYFORM
        /// layout.
        /// </summary>
        public StateConfiguration ItemsForEntry
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ITEMSFORENTRY",
                    LayoutCommand = "ITEMSFORENTRYFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Without a selection mode or a course there is nothing to build, so null
                        // is returned.
                        string selectOption = p.GetValueOr<string>("SelectOption");
                        if (selectOption == null) return null;
                        var courseID = p.GetValueOr<Guid?>("CourseID");
                        if (courseID == null) return null;
                        // The mode strings are compared exactly, so any other spelling or casing
                        // falls through to the final null. Whole Term passes only the course,
                        // leaving every filter argument null.
                        if (selectOption == "Whole Term")
                        {

                            return GradebookStudentProgressItem.App.GetNewForEntry(courseID.Value, null, null, null, null);
                        }
                        else if (selectOption == "Date Range")
                        {

                            var startDate = p.GetValueOr<DateTime?>("StartDate");
                            var endDate = p.GetValueOr<DateTime?>("EndDate");
                            // Both dates are required. A range with one end missing returns null
                            // instead of an open-ended query.
                            if (startDate == null || endDate == null) return null;

                            return GradebookStudentProgressItem.App.GetNewForEntry(courseID.Value, startDate.Value, endDate.Value, null, null);
                        }
                        else if (selectOption == "Grading Period")
                        {

                            // Grading Period passes the course-assessment-period ID in the fourth
                            // argument, with the dates left null.
                            var courseJoinAssessmentPeriodID = p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID");
                            if (courseJoinAssessmentPeriodID == null) return null;

                            return GradebookStudentProgressItem.App.GetNewForEntry(courseID.Value, null, null, courseJoinAssessmentPeriodID, null);
                        }

                        // Reached for any mode other than the three handled.
                        return null;

                    })
                };
            }
        }

        /// <summary>
        /// Lays out the rows returned by ItemsForEntry. Its LayoutCommand must stay equal to the
        /// one named in that state.
        /// </summary>
        public LayoutConfiguration ItemsForEntryForm
        {
            get
            {
                // DataFields lists the values each row carries to the client, including the key
                // and registration IDs needed to save overrides.
                return new FormConfiguration
                {
                    LayoutCommand = "ITEMSFORENTRYFORM",
                    DataFields = new List<string> { "StudentTitle",  "CalculatedPoints", "CalculatedGrade", "TotalPossiblePoints", "CalculatedPercentage", "OverridePercentage", "RegistrationID","GradebookStudentProgressItemID","Weighted","PercentageDisplay" },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration
                        {
                            // Each returned item becomes one inline row: a read-only summary, an
                            // override percentage that allows only whole, non-negative numbers,
                            // and an override grade.
                            ListItemCssClass="tw-snapshot-row",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal()
                                {
                                  // Uses Handlebars-style placeholders. The student name and
                                  // calculated grade always show. The "(points/total)" part shows
                                  // only when Weighted is false.
                                  FieldConfiguration.TemplateField("<div class=\"tw-snapshot-student-title\">{{StudentTitle}}</div><div><span class=\"tw-snapshot-calculated-grade\">{{CalculatedGrade}}</span>&nbsp;&nbsp;<span class=\"tw-snapshot-calculated-points\">{{PercentageDisplay}}{{#unless Weighted}}&nbsp;({{CalculatedPoints}}/{{TotalPossiblePoints}})</span>{{/unless}}</div>"),
                                  FieldConfiguration.NumberField("OverridePercentage", "Override Percentage", new NumberFieldConfiguration{ AllowDecimals = false,AllowNegatives = false}).WithDataAwareness(new DataAwareChangeConfiguration {Type = DataAwareChangeTypeEnum.Disabled, PropertyName = "Weighted", Value = false} ),
                                  FieldConfiguration.Auto("OverrideGrade"),
                                }
                            }
                        }
                    }
                };
            }
        }
    }
}

/*
 * Configures a course gradebook screen. State properties load data for a command, layout
 * properties describe the forms that show that data, actions change data, and view links open
 * other views. Main reports whether the course hides its gradebook or has one, and MainForm uses
 * those flags to switch between a notice, a setup button and the tabs. Setup starts at SetupStep1:
 * StepOneSave creates the gradebook and moves on to SetupStep2, or DoCopyFrom copies another
 * course's gradebook. In step 2, AddCategory, RemoveCategories and RefreshWeightTotal edit the
 * posted category list, and FinishGradebookSetup reconciles it. The grade grid opens from the PRE
 * state's button into ByCourse, which pads the rows with header rows and break cells for
 * ByCourseForm, and each grade box saves itself on blur.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Explain;
using System.ComponentModel;
using static Galsanex.Platform.Application.GradebookStudentProgress.App;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Other members refer to these properties by name as strings, for example
    /// ToolbarItemConfiguration.Action("Close"), FieldConfiguration.Button("SetupStep1") and
    /// FieldConfiguration.TemplateField("SubTotalTemplate"). Renaming a property therefore means
    /// updating every string that points at it. Every state and layout getter builds a new
    /// configuration object. That is what lets the derived properties change commands on their copy
    /// without touching their base.
    /// </summary>
    public class GradingView : ViewConfiguration
    {
        /// <summary>
        /// Portal tab ID for the Assessment Snapshots tab. MainForm assigns it and MainForPastForm
        /// looks it up.
        /// </summary>
        private readonly Guid snapshot_guid = new Guid("58E32F5B-4B96-45C1-AB62-B8E5CC777A2E");

        #region DataFields
        /// <summary>
        /// Filled by the "By Category" picklist on the grid toolbar. ByCourse passes it to
        /// GetFullGradingShapeForCourse and uses whether it is present to flag header rows. The
        /// blur reaction reads it again so subtotals stay filtered after a save.
        /// </summary>
        [DataField]
        public Guid? FilterGradebookCategoryID { get; set; }

        /// <summary>
        /// Passed through to GetFullGradingShapeForCourse when the grid loads. The blur reaction
        /// reads the same parameter name to know which student's grade to save, and returns null
        /// when it is missing.
        /// </summary>
        [DataField]
        public Guid? RegistrationID { get; set; }

        /// <summary>
        /// Passed as the OnlyIfExists argument of GetFullGradingShapeForCourse. It reads as false
        /// when not posted.
        /// </summary>
        [DataField]
        public bool OnlyIfExists { get; set; }

        /// <summary>
        /// String value from the "By Left Status" picklist, handed to GetFullGradingShapeForCourse
        /// unchanged. It is null when nothing has been chosen.
        /// </summary>
        [DataField]
        public string ShowLeft { get; set; }

        /// <summary>
        /// Set only by Main, when the course record has HideGradebook on. While it is true,
        /// MainForm shows its notice and hides the container that holds the setup button and tabs.
        /// </summary>
        [DataField]
        public bool HideGradebook { get; set; }

        /// <summary>
        /// The key that most states and actions read first. The states that read it return null or
        /// a validation message when it is missing. DoCopyFrom and QuickSnapshot throw instead.
        /// </summary>
        [DataField]
        public Guid? CourseID { get; set; }

        /// <summary>
        /// Taken from the course record by Main, SetupStep1 and the stored-data branch of
        /// SetupStep2. It is shown in form labels such as "Gradebook for {{CourseTitle}}".
        /// </summary>
        [DataField]
        public string CourseTitle { get; set; }

        /// <summary>
        /// Non-nullable, so an absent value reads as Guid.Empty. ByCourse treats Guid.Empty on the
        /// loaded gradebook as missing and falls back to this parameter.
        /// </summary>
        [DataField]
        public Guid GradebookID { get; set; }

        /// <summary>
        /// Filled by the "By Assessment Period" picklist. ByCourse reads it as a nullable Guid, so
        /// when it is not posted, null is passed to GetFullGradingShapeForCourse.
        /// </summary>
        [DataField]
        public Guid CourseJoinAssessmentPeriodID { get; set; }

        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// The rows of the grade grid. After ByCourse runs, the list holds both real students and
        /// header rows with IsBreakRow set, and each student's Entries also contains break cells,
        /// so code that reads it must tell these apart. NewGradebookEntry and EditGradebook leave
        /// it out of the parameters they pass on.
        /// </summary>
        [DataField]
        public List<Registration.Full> Registrations { get; set; }

        /// <summary>
        /// The text typed into one grade cell. The blur reaction passes it to
        /// TryToUpdateFromGradebook, which writes back into the same local through an out argument.
        /// </summary>
        [DataField]
        public string GradeOrPoints { get; set; }

        /// <summary>
        /// PreForm's only data field. Pre returns its incoming parameters unchanged, so this holds
        /// whatever the caller passed.
        /// </summary>
        [DataField]
        public string Username { get; set; }

        /// <summary>
        /// The items ExplainForm renders. Each item draws either a calculation box or a plain
        /// message, chosen by its HasCalculation flag.
        /// </summary>
        [DataField]
        public List<ExplanationResult> Explanations { get; set; }

        /// <summary>
        /// Main returns false when the course has no gradebook and true when one is found. When the
        /// course hides its gradebook, Main leaves this field out entirely. MainForm hides the
        /// setup button and shows the tabs only when it is true.
        /// </summary>
        [DataField]
        public bool HasGradebook { get; set; }

        /// <summary>
        /// Step 1 checkbox. StepOneSave stores it on the new gradebook and SetupStep2 reports the
        /// stored value. In step 2 it shows the Add and Remove toolbar actions and hides the "ready
        /// to go" message.
        /// </summary>
        [DataField]
        [NiceName("Use Gradebook Categories", "Gradebook categories can be applied to your assignments. Each category will have it's own grade score comprised of the grades your student's earn on the assignments in that category.<br /><br />(Optional) You may also assign different weights to your categories so that some may be worth more than others.")]
        public virtual bool UseGradebookCategories { get; set; }

        /// <summary>
        /// Step 1's weighting checkbox, which StepOneSave reads under this exact name. Its value
        /// only takes effect when UseGradebookCategories is also ticked.
        /// </summary>
        [DataField]
        [NiceName("Use Gradebook Category Weighting", "Category weighting allows teachers to assign different levels of 'weight' to particular assignments within a course. The value of an assignment is determined by the weight of the category that it falls under. For example, an assignment under the 'Tests' category, such as a final test, may be given more 'weight' in determining a course grade than an individual homework assignment in the 'Homework' category, which may reflect only a small percentage of the final grade. If you leave this unchecked, then the final grade will be determined by the value of the assignments alone and JalmeVo will ignore category weights altogether (if there are multiple categories, they will all be worth the same).")]
        public virtual bool UseGradbookCategoryWeighting { get; set; }

        /// <summary>
        /// Stored on the new gradebook by StepOneSave. It reads as false when not posted.
        /// </summary>
        [DataField]
        [NiceName("Use Grading Periods", "Often, schools may elect to use two or more \"periods\" during a term to assess a student and generate different kinds of reports. For example, a school may use a <strong>mid term</strong> period to create progress reports and an <strong>end of term</strong> period to create final reports.<br /><br />When using grading periods in the gradebook, the main benefit is to allow teachers to generate an additional kind of gradebook snapshot. By default, teachers can generate snapshots for the entire school year or for a specific date range. If your gradebook requires grading periods, you can generate an additional kind of snapshot based on a specific grading period which shows grade totals only for the assignments designated to be in that period.")]
        public bool UseGradingPeriod { get; set; }

        /// <summary>
        /// The required scale picklist in step 1. SetupStep1 prefills it with the default
        /// template's ID when there is one. StepOneSave refuses to continue while it is null or
        /// Guid.Empty.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = PicklistMode.Search)]
        [NiceName("Gradebook Scale Template")]
        [DataField]
        [DoNotEncode]
        [Galsanex.Common.Lib.Application.IsRequired]
        public virtual Guid? GradebookScaleTemplateID { get; set; }

        /// <summary>
        /// Radio group in the copy box. DoCopyFrom requires a non-empty value and copies
        /// assignments only for the exact text "Settings AND Assignments". SetupStep1 starts it at
        /// "Settings Only".
        /// </summary>
        [DataField]
        [NiceName("Copy Gradebook Settings from one of your other courses")]
        public string CopyStyle { get; set; }

        /// <summary>
        /// The course to copy from. DoCopyFrom adds a field error against this name when it is
        /// missing.
        /// </summary>
        [DataField]
        [NiceName("Choose other Course to copy from")]
        [PicklistField(PicklistName = typeof(CopyGradebooksFromPickList), Mode = PicklistMode.Search)]
        public Guid? OtherCourseID { get; set; }

        /// <summary>
        /// Radio group at the top of step 1. The copy box shows only when the value equals "Copy
        /// From Other Course", and the settings box only when it equals "Choose Settings".
        /// SetupStep1 starts it at "Choose Settings".
        /// </summary>
        [DataField]
        [NiceName("Choose how you would like to setup this gradebook")]
        public string TopChoice { get; set; }

        /// <summary>
        /// Step 2's weighting flag. A change refreshes SetupStep2Form, and the value shows or hides
        /// the weight total, the Refresh Total button and each row's weight field. It is also
        /// copied onto every category so the per-row field can react to it.
        /// </summary>
        [DataField]
        [NiceName("Use Category Weighting")]
        public bool UseGradebookCategoryWeighting { get; set; }

        /// <summary>
        /// Sum of the categories' WeightPercentage. SetupStep2 and RefreshWeightTotal compute it
        /// from the rows, while AddCategory and RemoveCategories send a fixed 100.
        /// </summary>
        [DataField]
        public int WeightTotal { get; set; }

        /// <summary>
        /// The category rows edited in step 2. The actions receive the posted list, change it in
        /// memory and send it back. Only RemoveCategories writes to storage at once, by deleting
        /// the checked rows; everything else waits for FinishGradebookSetup.
        /// </summary>
        [DataField]
        public List<GradebookCategory.Full> Categories { get; set; }

        /// <summary>
        /// CSS class for the weight total: "green" only when the total is exactly 100, otherwise
        /// "red". AddCategory and RemoveCategories always send "green".
        /// </summary>
        [DataField]
        public string WeightTotalClass { get; set; }

        /// <summary>
        /// Per-row checkbox. RemoveCategories acts on the rows where it is true, and SetupStep2Form
        /// leaves it out of dirty tracking.
        /// </summary>
        [DataField]
        [NiceName("Remove")]
        public bool RemoveCategory { get; set; }

        #endregion


        #region States
        /// <summary>
        /// PRE backs the "Enter Grades" tab. It loads nothing of its own, and its layout PreForm
        /// shows a single button named after the ByCourse state.
        /// </summary>
        public StateConfiguration Pre
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "PRE",
                    LayoutCommand = "PREFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // The incoming parameters are returned unchanged as this state's only data
                        // item.
                        return new List<object>() { p };
                    })
                };
                return state;
            }
        }
        /// <summary>
        /// The same data as Main under the MAINFORPAST command. It renders with MainForPastForm,
        /// whose snapshot tab loads past snapshots instead of current ones.
        /// </summary>
        public StateConfiguration MainForPast
        {
            get
            {
                // Main builds a new StateConfiguration on every get. Changing the command here
                // therefore leaves Main itself untouched.
                var state = this.Main;
                state.Command = "MAINFORPAST";
                state.LayoutCommand = "MAINFORPASTFORM";
                return state;
            }
        }
        /// <summary>
        /// MAIN loads the flags MainForm needs. It returns a one-item list holding one of three
        /// shapes: HideGradebook alone, the course with HasGradebook false, or the gradebook's
        /// CourseID and GradebookID with HasGradebook true. Without a CourseID it returns null.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    OperatingOnTypes = new List<Type>() { typeof(Gradebook) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        if (!course_guid.HasValue) return null;
                        Course course = Course.App.Get(course_guid.Value);
                        // A course set by the admin to hide its gradebook returns just that flag.
                        // MainForm then shows the notice and hides the setup button and tabs.
                        if (course.HideGradebook)
                        {
                            return new List<object>() { new { HideGradebook = true } };
                        }

                        Gradebook.Full gradebook = Gradebook.App.GetByCourse(course_guid.Value);

                        // With no gradebook, HasGradebook is false, so MainForm shows the setup
                        // button instead of the tabs.
                        if (gradebook == null)
                        {
                            return new List<object>() { new { CourseID = course_guid.Value, HasGradebook = false, CourseTitle = course.Title } };
                        }
                        // When a gradebook exists, CourseID is taken from the gradebook record
                        // rather than the parameter, and GradebookID is sent along with the course
                        // title.
                        return new List<object>() { new { CourseID = gradebook.CourseID, GradebookID = gradebook.GradebookID, HasGradebook = true, CourseTitle = course.Title } };
                    })
                };
                return state;
            }
        }

        /// <summary>
        /// SETUPSTEP1 fills step 1 of the setup wizard with starting values.
        /// </summary>
        public StateConfiguration SetupStep1
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "SETUPSTEP1",
                    LayoutCommand = "SETUPSTEP1FORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        if (!course_guid.HasValue) return null;
                        Course course = Course.App.Get(course_guid.Value);
                        // A CourseID that names no course throws here instead of returning null.
                        if(course == null) throw new Exception("The course indicated by CourseID was not found.");
                        // The result is read with ?. below, so when no default comes back the
                        // scale field starts empty and StepOneSave will ask for a choice.
                        GradebookScaleTemplate def = GradebookScaleTemplate.App.GetDefault();
                        return new List<object> { new
                        {
                            // These defaults must match the values MainForm's data awareness and
                            // DoCopyFrom compare against. "Choose Settings" opens the settings
                            // box, and "Settings Only" means assignments are not copied.
                            CourseID = course_guid,
                            CourseTitle = course.Title,
                            
                            TopChoice = "Choose Settings",
                            CopyStyle = "Settings Only",
                            GradebookScaleTemplateID = def?.GradebookScaleTemplateID
                        }
                        };
                    })
                };
                return state;
            }
        }
        /// <summary>
        /// SETUPSTEP2 feeds the categories page and has two paths: a refresh that posts the form's
        /// own data under "List", and a first load from storage. On both paths each category
        /// carries the weighting flag. The weight total and its colour class are derived from the
        /// categories being shown.
        /// </summary>
        public StateConfiguration SetupStep2
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "SETUPSTEP2",
                    LayoutCommand = "SETUPSTEP2FORM",
                    Launch = LaunchConfiguration.Inline,
                    OperatingOnTypes = new List<Type>() { typeof(GradebookCategoryView) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        if (!course_guid.HasValue) return null;
                        Course course = Course.App.Get(course_guid.Value);
                        if (course == null) throw new Exception("The course indicated by CourseID was not found.");

                        Gradebook.Full gradebook = Gradebook.App.GetByCourse(course_guid.Value);

                        // A "List" parameter appears when the form refreshes with its own data,
                        // for example after the weighting checkbox changes. The posted categories
                        // are then shown instead of the stored ones, so unsaved edits survive the
                        // refresh.
                        Object[] list = p.GetValueOr<object[]>("List", null);
                        if(list != null && list.Length > 0)
                        {
                            // Only the first element of the posted List is used. It is wrapped so
                            // its properties can be read by name, the same way as the request
                            // parameters.
                            var parms = new ParameterDictionary(list[0]);

                            List<GradebookCategory.Full> list_categories = parms.GetValueOr<List<GradebookCategory.Full>>("Categories", null);
                            // Nullable, so an absent flag can be told apart from an explicit
                            // false.
                            var weight = parms.GetValueOr<bool?>("UseGradebookCategoryWeighting");
                            // total_weight is null only when no Categories were posted. Example:
                            // posted weights 50, 30 and 15 give 95, so WeightTotalClass is "red"
                            // until the weights reach 100.
                            int? total_weight = list_categories?.Sum(x => x.WeightPercentage);
                            // The ?? turns missing Categories into an empty loop. In that case the
                            // return below is skipped and the stored categories are loaded
                            // instead.
                            foreach (var cat in list_categories ?? new List<GradebookCategory.Full>())
                            {
                                // The posted weighting choice wins. The gradebook's stored setting
                                // applies only when none was posted. Each category carries the
                                // flag so its weight field can show or hide.
                                cat.UseGradebookCategoryWeighting = weight ?? gradebook.UseGradbookCategoryWeighting;
                            }

                            // With posted categories this returns the object itself, not a list.
                            // Their order and weight total are kept as posted.
                            if (list_categories != null) return new
                            {
                                UseGradebookCategoryWeighting = weight ?? gradebook.UseGradbookCategoryWeighting,
                                Categories = list_categories,
                                WeightTotal = total_weight,
                                UseGradebookCategories = gradebook.UseGradebookCategories,
                                WeightTotalClass = total_weight == 100 ? "green" : "red",
                                GradebookID = gradebook.GradebookID
                            };
                        }



                        // Reached on a first load, when List is absent or empty, or when it
                        // carries no Categories.
                        var categories = GradebookCategory.App.GetByGradebookID(gradebook.GradebookID);


                        foreach(var cat in categories)
                        {
                            // On this path only the stored flag applies, since nothing has been
                            // posted.
                            cat.UseGradebookCategoryWeighting = gradebook.UseGradbookCategoryWeighting;
                        }

                        // Example: stored weights 25, 25 and 50 give 100 and the class "green".
                        var total_weight2 = categories.Sum(x => x.WeightPercentage);

                        // Categories loaded from storage are shown sorted by title.
                        var cats2 = categories.OrderBy(x => x.Title).ToList();
                        // This path wraps the object in a list and also sends CourseID and
                        // CourseTitle, which the step 2 label uses.
                        return new List<object>() {
                            new
                            {
                                UseGradebookCategoryWeighting = gradebook.UseGradbookCategoryWeighting,
                                UseGradebookCategories = gradebook.UseGradebookCategories,
                                Categories = cats2,
                                WeightTotal = total_weight2,
                                WeightTotalClass = total_weight2 == 100 ? "green" : "red",
                                GradebookID = gradebook.GradebookID,
                                CourseID = course_guid,
                                CourseTitle = course.Title
                            }
                        };
                    })
                };
                return state;
            }
        }

        /// <summary>
        /// Because its data method is ByCourse's, it sees the same CourseID and filter parameters
        /// as the grid it is launched from.
        /// </summary>
        public StateConfiguration Explain
        {
            get
            {
                // Explain reuses the grid's data method. UseExplainForData collects the
                // calculation steps that ExplainForm lists, instead of showing the grid.
                var state = new StateConfiguration()
                {
                    Command = "EXPLAIN",
                    LayoutCommand = "EXPLAINFORM",
                    OperatingOnTypes = new List<Type>() { typeof(GradebookEntry), typeof(Gradebook) },
                    Label = LabelConfiguration.TextAndIcon("Explain Calculations", "tw-icon-calculator"),
                    UseExplainForData = true,
                    Method = ByCourse.Method
                };
                return state;
            }
        }
        /// <summary>
        /// The gradebook's "Switch to Entry View": the grades of the gradebook's course, as
        /// ByCourse shows them (the gradebook row carries its CourseID).
        /// </summary>
        public StateConfiguration ByGradebook
        {
            get
            {
                var state = this.ByCourse;
                // Only Command changes. LayoutCommand stays BYCOURSEFORM, so this entry point
                // renders with ByCourseForm like the regular grid.
                state.Command = "BYGRADEBOOK";
                return state;
            }
        }
        /// <summary>
        /// BYCOURSE loads the grade grid. It returns a validation collection instead of data when
        /// CourseID is missing or the course has no gradebook. Otherwise it returns a one-item list
        /// with the gradebook, whose rows are padded with header rows every ten students and break
        /// cells every five entries.
        /// </summary>
        public StateConfiguration ByCourse
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "BYCOURSE",
                    LayoutCommand = "BYCOURSEFORM",
                    Label = LabelConfiguration.TextAndIcon("Assign Grades", "tw-icon-edit"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        // Without a CourseID, the collection goes back with a "Course Record"
                        // message instead of data.
                        Guid? course_guid_maybe = p.GetValueOr<Guid?>("CourseID", null);
                        if (!course_guid_maybe.HasValue)
                        {
                            vrc.AddResult("Course Record", "We were unable to locate the course record. Please try again.");
                            return vrc;
                        }
                        // All five filter values come straight from the request and may be null or
                        // false. The registrations and entries this call returns are what gets
                        // reshaped below.
                        Gradebook.Full gradebook = Gradebook.App.GetFullGradingShapeForCourse (
                            course_guid_maybe.Value,
                            p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID", null),
                            p.GetValueOr<Guid?>("FilterGradebookCategoryID", null),
                            p.GetValueOr<Guid?>("RegistrationID", null),
                            p.GetValueOr<bool>("OnlyIfExists", false),
                            p.GetValueOr<string>("ShowLeft", null)
                        );
                        if (gradebook == null)
                        {
                            // A course without a gradebook gets a message instead of an empty
                            // grid.
                            vrc.AddResult("", "The course is not setup for grading yet!");
                            return vrc;
                        }

                        // Header rows record whether a category filter is active, so
                        // SubTotalTemplate can add the "(Cat %)" column header.
                        Guid? filterguid = p.GetValueOr<Guid?>("FilterGradebookCategoryID", null);
                        bool hascategoryfilter = filterguid.HasValue;

                        // The null test on gradebook always holds here, since the null case
                        // returned above. With no registrations the reshaping is skipped and the
                        // gradebook goes back as loaded.
                        if (gradebook != null && gradebook.Registrations != null && gradebook.Registrations.Count > 0)
                        {
                            // Scale items and special notations are fetched once per call, before
                            // the loop. They are turned into picklist items only when the first
                            // header row is built.
                            List<GradebookScaleItemTemplate> itemtemplates = GradebookScaleItemTemplate.App.GetForCourse(gradebook.CourseID);
                            List<GradebookSpecialNotationItem.Full> specialnotations =
                                GradebookSpecialNotationItem.App.Search(null).PagedData;

                            // These start empty and are replaced when the first header row is
                            // built. The ternaries there can set them to null when the source list
                            // is null.
                            List<PickListItem> scales = new List<PickListItem>();

                            List<PickListItem> specials = new List<PickListItem>();

                            List<GradebookEntry.Full> entries = gradebook.Registrations[0].Entries;
                            int j = 0;

                            // Collects the grid rows in display order, with each header row placed
                            // right before the student it was built from.
                            List<Registration.Full> newreg = new List<Registration.Full>();

                            foreach (Registration.Full reg in gradebook.Registrations)
                            {
                                // A registration with null Entries is skipped. Because
                                // Registrations is replaced by newreg afterwards, that
                                // registration drops out of the grid; later ones stay.
                                if (reg.Entries == null)
                                {
                                    continue;
                                }

                                // Each student row copies the gradebook's category setting so the
                                // subtotal template can decide whether to show category
                                // percentages.
                                reg.UseGradebookCategories = gradebook.UseGradebookCategories;

                                Registration.Full row = null;
                                // A header row goes in before the first registration and again
                                // after every ten. j reaches 10 after the tenth student, the
                                // header is added, and j is reset to 0 and then incremented to 1.
                                // So with 25 students, header rows sit before students 1, 11 and
                                // 21.
                                if (j == 0 || j == 10)
                                {
                                    // A header row is a new registration flagged IsBreakRow. It
                                    // carries the category setting and the filter flag, which
                                    // SubTotalTemplate reads when it draws the heading.
                                    row = new Registration.Full() { IsBreakRow = true, UseGradebookCategories = gradebook.UseGradebookCategories, HasCategoryFilter = hascategoryfilter };
                                    if (j == 0)
                                    {
                                        // This only runs for the very first header. At j == 10 the
                                        // inner test is false, so later header rows reuse the same
                                        // specials and scales lists instead of rebuilding them.
                                        specials = specialnotations == null ? null : specialnotations.OrderBy(x => x.Abbreviation).Select(x => new PickListItem(x.Abbreviation, string.Format("{0} ({1})", x.Description, x.Action))).ToList();
                                        // Scale items are listed from the highest AtLeast down, so
                                        // the key reads top grade first.
                                        scales = (itemtemplates == null) ? null : itemtemplates.OrderByDescending(x => x.AtLeast).Select(x => new PickListItem(x.Abbreviation, string.Format("At Least: {0}, When Entered: {1}", TextHelper.FormatDecimalToTwoPlaces(x.AtLeast), TextHelper.FormatDecimalToTwoPlaces(x.WhenEntered)))).ToList();
                                    }
                                    // Every header row gets the same two lists, so the scale and
                                    // notation keys appear on each header row through the
                                    // student-name template in ByCourseForm.
                                    row.Specials = specials;
                                    row.Scales = scales;
                                    // Resetting j here means the next header row comes ten
                                    // students later.
                                    j = 0;
                                }

                                j++;

                                List<GradebookEntry.Full> entries2 = new List<GradebookEntry.Full>();

                                // k counts real entries since the last break cell, so each break
                                // sits after five of them.
                                int k = 0;
                                // Entries are walked in the order they were loaded; nothing here
                                // sorts them.
                                foreach (GradebookEntry.Full entry in reg.Entries)
                                {
                                    // After every five real entries a break cell is inserted that
                                    // repeats the student's name. It has HideGrades set, so it
                                    // shows no input box. For 12 entries the row becomes 5
                                    // entries, a break, 5 entries, a break, then 2 entries. k > 0
                                    // never adds anything beyond k == 5.
                                    if (k > 0 && k == 5)
                                    {
                                        // The break cell copies the category, points and grading
                                        // type of the entry that follows it. EnrollmentTitle
                                        // carries the student name that StudentBreakTemplate
                                        // renders.
                                        entries2.Add(new GradebookEntry.Full()
                                        {
                                            EnrollmentTitle = reg.EnrollmentTitle,
                                            IsBreak = true,
                                            TotalPoints = entry.TotalPoints,
                                            HideGrades = true,
                                            GradingType = entry.GradingType,
                                            IsExtraCredit = entry.IsExtraCredit,
                                            GradebookCategoryTitle = entry.GradebookCategoryTitle
                                        });
                                        // The break goes in front of the entry that triggered it,
                                        // so entry 6 lands just after the first break and entry 11
                                        // just after the second.
                                        k = 0;
                                    }

                                    // Every real entry is kept, in its original order, whether or
                                    // not a break came before it.
                                    entries2.Add(entry);
                                    k++;
                                }

                                // The student's entries are replaced by the padded list, break
                                // cells included.
                                reg.Entries = entries2;
                                if (row != null)
                                {
                                    // Header cells are built from this student's padded entries2,
                                    // including the break cells. This keeps header columns aligned
                                    // with the row below, as long as every registration has the
                                    // same entries in the same order.
                                    List<GradebookEntry.Full> rentries = new List<GradebookEntry.Full>();
                                    // One header cell is made per padded cell, so the header row
                                    // has exactly as many cells as the student row below it.
                                    foreach (GradebookEntry.Full entry in entries2)
                                    {
                                        // Header cells are new objects, so building them does not
                                        // change the student's own entries.
                                        GradebookEntry.Full ghi = new GradebookEntry.Full();
                                        // In header cells EnrollmentTitle holds the assignment
                                        // title, not a student name. GradingDescriptionTemplate
                                        // renders it when IsRowBreak is set.
                                        ghi.EnrollmentTitle = entry.Title;
                                        // Kept so that clicking the header cell can open EditEntry
                                        // with this ID as PrimaryKeyID.
                                        ghi.GradebookEntryID = entry.GradebookEntryID;
                                        ghi.IsRowBreak = true;
                                        // Copied so that a header cell above a break column
                                        // renders only the hidden span in
                                        // GradingDescriptionTemplate.
                                        ghi.IsBreak = entry.IsBreak;
                                        // HideGrades hides the grade input box and its tail in
                                        // ByCourseForm, leaving only the description in header
                                        // cells.
                                        ghi.HideGrades = true;
                                        ghi.TotalPoints = entry.TotalPoints;
                                        ghi.GradingType = entry.GradingType;
                                        ghi.IsExtraCredit = entry.IsExtraCredit;
                                        ghi.GradebookCategoryTitle = entry.GradebookCategoryTitle;
                                        rentries.Add(ghi);
                                    }
                                    row.Entries = rentries;
                                    // The header row goes into newreg just before the student
                                    // whose entries shaped it.
                                    newreg.Add(row);
                                }

                                // Added for every registration that has entries, whether or not a
                                // header row came before it.
                                newreg.Add(reg);
                            }

                            // From here on, Registrations mixes real students with the synthetic
                            // header rows (IsBreakRow) built above.
                            gradebook.Registrations = newreg;
                        }

                        // GradebookID falls back to the parameter only when the loaded gradebook
                        // has none. CourseID is always taken from the parameters, so the toolbar
                        // and links keep the course the grid was opened for.
                        if (gradebook.GradebookID == Guid.Empty)
                        {
                            gradebook.GradebookID = p.GetValueOr<Guid>("GradebookID", Guid.Empty);
                        }
                        gradebook.CourseID = p.GetValueOr<Guid>("CourseID", Guid.Empty);
                        // The gradebook is the single data item. ByCourseForm binds its
                        // Registrations, Title, CourseTitle and IDs.
                        return new List<object>() { gradebook };


                    }),
                    OperatingOnTypes = new List<Type>() { typeof(GradebookEntry), typeof(Gradebook) }
                };
                return state;
            }
        }
        /// <summary>
        /// BYCOURSEEMBED is the embeddable grid. It pairs with ByCourseEmbedForm, which drops the
        /// Close button and the label.
        /// </summary>
        public StateConfiguration ByCourseEmbed
        {
            get
            {
                // ByCourse returns a new object on each get, so renaming its commands does not
                // affect the regular grid state.
                var state = ByCourse;
                // Both commands change, so this state renders with ByCourseEmbedForm rather than
                // the standalone grid form.
                state.Command = "BYCOURSEEMBED";
                state.LayoutCommand = "BYCOURSEEMBEDFORM";
                return state;
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Referred to by name from the toolbars of MainFormWithBack, SetupStep1Form, ExplainForm
        /// and ByCourseForm. ByCourseEmbedForm removes it again.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close();
            }
        }
        /// <summary>
        /// ENABLEGRADING names Gradebook.App.EnableGradingForCourse as a string, so renaming that
        /// method breaks this action. StepOneSave calls the same method directly and passes a scale
        /// template.
        /// </summary>
        public ActionConfiguration EnableGrading
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "ENABLEGRADING",
                    Label = LabelConfiguration.TextAndIcon("Enable Grading", "tw-icon-advanced"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Gradebook) },
                    Method = MethodConfiguration.MethodInvoke(typeof(Gradebook.App), "EnableGradingForCourse")
                };
                return action;
            }
        }

        /// <summary>
        /// STEPONESAVE saves step 1 and, on success, switches to SETUPSTEP2. It only configures a
        /// course that has no gradebook yet.
        /// </summary>
        public ActionConfiguration StepOneSave
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "STEPONESAVE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OnSuccessChangeToCommand = "SETUPSTEP2",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                         Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                         if(!course_guid.HasValue) return null;
                         Course course = Course.App.Get(course_guid.Value);
                         if(course == null) throw new Exception("The course indicated by CourseID was not found.");
                         ValidationResultCollection vrc = ValidationResultCollection.Success;
                         // This lookup picks the path: with no gradebook the code creates and
                         // configures one, and with an existing one nothing is written.
                         var gradebook = Gradebook.App.GetByCourse(course_guid.Value);
                         // Settings are applied only when the course has no gradebook yet. If one
                         // already exists, this returns success and the wizard moves on to step 2
                         // without changing it.
                         if(gradebook == null)
                         {
                            // Checked before anything is created, so a missing scale leaves the
                            // course without a gradebook.
                            Guid? scale_template_id = p.GetValueOr<Guid?>("GradebookScaleTemplateID", null);
                            // An empty GUID counts as no scale chosen.
                            if(!scale_template_id.HasValue || scale_template_id.Value == Guid.Empty) {
                                vrc.AddResult("GradebookScaleTemplateID", "Please indicate the Grading Scale to use for this Gradebook.");
                                // Returning here keeps the wizard on step 1, with the message
                                // keyed to the scale field.
                                return vrc;
                            }
                            // A gradebook record is created first. It is then reloaded because the
                            // call only returns a validation result, not the new gradebook.
                            vrc += Gradebook.App.EnableGradingForCourse(course_guid.Value, scale_template_id.Value);
                            // If enabling fails, its messages go back and the settings below are
                            // not applied.
                            if(!vrc.WasSuccessful) return vrc;
                            gradebook = Gradebook.App.GetByCourse(course_guid.Value);

                            // Checkboxes that were not posted read as false.
                            bool UseGradebookCategories = p.GetValueOr<bool>("UseGradebookCategories", false);

                            // Step 1 posts the field spelled UseGradbookCategoryWeighting, which
                            // is a separate data field from the UseGradebookCategoryWeighting used
                            // in step 2.
                            bool UseGradbookCategoryWeighting = p.GetValueOr<bool>("UseGradbookCategoryWeighting", false);

                            bool UseGradingPeriod = p.GetValueOr<bool>("UseGradingPeriod", false);

                            gradebook.UseGradebookCategories = UseGradebookCategories;

                            // Weighting is stored as on only when categories are also on. With
                            // categories off, the weighting checkbox is ignored.
                            gradebook.UseGradbookCategoryWeighting = UseGradebookCategories & UseGradbookCategoryWeighting;

                            // The scale is written again alongside the other settings in the
                            // Update below.
                            gradebook.GradebookScaleTemplateID = scale_template_id.Value;

                            gradebook.UseGradingPeriod = UseGradingPeriod;

                            // Update's messages are merged into vrc, so a failed save comes back
                            // as an unsuccessful result.
                            vrc += Gradebook.App.Update(gradebook);
                         }
                        
                        return vrc;
                            
                     
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// DOCOPYFROM sets up this course's gradebook from another course's. Its configuration
        /// closes the view afterwards and marks the data as changed.
        /// </summary>
        public ActionConfiguration DoCopyFrom
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "DOCOPYFROM",
                    Label = LabelConfiguration.TextAndIcon("Copy!", "tw-icon-copy"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Gradebook) },
                    Close = true,

                    Method = MethodConfiguration.LambdaMethod(p => {
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        // Unlike the checks below, a missing CourseID throws instead of returning
                        // a field message.
                        if(!course_guid.HasValue) throw new Exception("CourseID was not provided!!!");
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        Guid? destination_course = p.GetValueOr<Guid?>("OtherCourseID", null);
                        // Both missing-field messages are collected before returning, so the user
                        // sees every problem at once.
                        if(!destination_course.HasValue) vrc.AddResult("OtherCourseID", "Please indicate the Course to copy gradebook FROM!");
                        string copystyle = p.GetValueOr<string>("CopyStyle", null);
                        if(string.IsNullOrEmpty(copystyle)) vrc.AddResult("CopyStyle", "Please whether to copy assignments or just gradebook settings.");
                        if(!vrc.WasSuccessful) return vrc;
                        // OtherCourseID is the course copied from and goes first; the current
                        // course is the target. Assignments are copied only when CopyStyle is
                        // exactly "Settings AND Assignments". Any other non-empty value copies
                        // settings only.
                        vrc += Gradebook.App.CopyFrom(destination_course.Value, course_guid.Value, (copystyle == "Settings AND Assignments"));
                        // The success text is set only when both field checks and CopyFrom
                        // succeeded.
                        if(vrc.WasSuccessful) vrc.Message = "The gradebook was copied successfully!";
                        return vrc;
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// FINISHGRADEBOOKSETUP ends step 2. It reconciles the posted categories with the stored
        /// ones and then checks the setup; its configuration closes the form and resets its dirty
        /// state.
        /// </summary>
        public ActionConfiguration FinishGradebookSetup
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "FINISHGRADEBOOKSETUP",
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Gradebook)},
                     Label = LabelConfiguration.TextAndIcon("Finish!", "tw-icon-saveandclose"),
                     Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                     Close = true,
                     ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p => {
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        // The gradebook must already exist, so this relies on StepOneSave or
                        // DoCopyFrom having run first. Otherwise it throws.
                        Gradebook.Full gradebook = Gradebook.App.GetByCourse(course_guid.Value);
                        if(gradebook == null) throw new Exception("Gradebook not found for the course!!!");
                        bool CategoriesAreNull = false;
                        try{
                            // The posted rows are read as plain GradebookCategory here, not the
                            // Full type the other step 2 members use.
                            List<GradebookCategory> categories = p.GetValueOr<List<GradebookCategory>>("Categories", null);
                            // Posted categories are reconciled against the stored ones, using the
                            // weighting flag saved on the gradebook rather than anything posted in
                            // this step.
                            vrc += GradebookCategory.App.ReconcileCategories(gradebook.GradebookID, gradebook.UseGradbookCategoryWeighting, categories);
                            // A failed reconcile returns its messages without running the setup
                            // check.
                            if(!vrc.WasSuccessful) return vrc;
                        } catch(Exception e){
                            CategoriesAreNull = true;
                        }
                        // The setup check runs after reconciliation so it sees the categories as
                        // they now stand.
                        bool IsValid = Gradebook.App.IsCurrentSetupValid(course_guid.Value);
                        if(!IsValid) {
                            vrc.AddResult("Categories", "Please add at least one category.  This gradebook has been marked as Use Categories.");
                        }
                        return vrc;
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// QUICKSNAPSHOT saves a snapshot for the course immediately, without opening the snapshot
        /// editor that NewSnapshot uses.
        /// </summary>
        public ActionConfiguration QuickSnapshot
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "QUICKSNAPSHOT",
                    Label = LabelConfiguration.TextAndIcon("Quick Snapshot", "tw-icon-advanced"),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        Guid? course_guid = p.GetValueOr<Guid?>("CourseID", null);
                        if(!course_guid.HasValue) throw new Exception("A CourseID was not provided!");
                        // SaveQuickSnapshot's result decides the outcome, and its messages come
                        // back only when it fails.
                        ValidationResultCollection vrc = GradebookStudentProgress.App.SaveQuickSnapshot(course_guid.Value);
                        // Success is reported by throwing an exception with the confirmation text,
                        // so only an unsuccessful result is returned normally.
                        if(vrc.WasSuccessful){
                            throw new Exception("The Snapshot was created successfully.");
                        }
                        return vrc;
                    })
                };
                return action;
            }
        }

        /// <summary>
        /// ADDCATEGORY appends a category to the posted list in memory and sends Categories back.
        /// Nothing is stored until FinishGradebookSetup reconciles the list.
        /// </summary>
        public ActionConfiguration AddCategory
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "ADDCATEGORY",
                    Label = LabelConfiguration.TextAndIcon("Add Category", "tw-icon-addnew"),
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ApplyParametersOnReturn = new List<string>() { "Categories" },
                    OperatingOnTypes = new List<Type>() { typeof(GradebookCategoryView)},
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The list is the one posted by SetupStep2Form. Because of
                        // ApplyParametersOnReturn, the returned Categories replace it on the form.
                        List<GradebookCategory.Full> categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories", null);

                        // With nothing posted, the new category is the first one: nctotal = 1,
                        // weight = 100 and remainder = 0, so it gets 100.
                        if (categories == null) categories = new List<GradebookCategory.Full>();

                        int nct = 1;
                        string newtitle = "";

                        // This picks the lowest unused "New Category N" title. With "New Category
                        // 1" already present the new one is "New Category 2". The empty-string
                        // test forces at least one pass.
                        while(newtitle == "" || categories.Where(x => x.Title == newtitle).Count() > 0)
                        {
                            // Example with "New Category 1" and "New Category 3" present: the
                            // first pass tries 1, which is taken, and the second tries 2, which is
                            // free, so the title is "New Category 2".
                            newtitle = string.Format("New Category {0}", nct);
                            nct++;
                        }

                        // Adding a category resets every weight to an even split, and any custom
                        // weights are overwritten. The rounding remainder goes to the new
                        // category. With 2 existing categories: nctotal = 3, weight = 100 / 3 =
                        // 33, remainder = 1, so weights become 33, 33, 34 and the total is 100.
                        int nctotal = categories.Count() + 1;

                        int weight = (100 / nctotal);

                        int remainder = 100 - (weight * nctotal);

                        foreach(var cat in categories)
                        {
                            // Existing rows are overwritten even when weighting is off; the weight
                            // field is simply hidden in that case.
                            cat.WeightPercentage = weight;
                        }

                        // The new category gets a fresh GUID here, before anything is stored.
                        categories.Add(new GradebookCategory.Full() { GradebookCategoryID = Guid.NewGuid(), Title = newtitle, WeightPercentage = weight + remainder });

                        // The total is 100 by construction: (nctotal − 1) × weight + (weight +
                        // remainder) = nctotal × weight + remainder = 100.
                        return new
                        {
                            Categories = categories,
                            WeightTotalClass = "green",
                            WeightTotal = 100
                        };
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// REMOVECATEGORIES deletes the checked categories from storage at once. It then returns
        /// the remaining rows with their weights spread evenly again.
        /// </summary>
        public ActionConfiguration RemoveCategories
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "REMOVECATEGORIES",
                    Label = LabelConfiguration.TextAndIcon("Remove Checked Categories", "tw-icon-delete"),
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ApplyParametersOnReturn = new List<string>() { "Categories" },
                    OperatingOnTypes = new List<Type>() { typeof(GradebookCategoryView) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // As with AddCategory, the Categories returned here replace the form's
                        // list.
                        List<GradebookCategory.Full> categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories", null);
                        if(categories == null) categories = new List<GradebookCategory.Full>();
                        // vrc collects only the delete failures that are not fatal.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        // ec is a lazy query over the original list instance. Reassigning
                        // categories later does not change what it enumerates, so the ec.Count()
                        // check below still counts the checked items from the posted list.
                        IEnumerable<GradebookCategory.Full> ec = categories.Where(x => x.RemoveCategory);

                        // Each checked row is deleted by its GradebookCategoryID, one call per
                        // row.
                        foreach(GradebookCategory.Full x in ec)
                        {
                            ValidationResultCollection k = GradebookCategory.App.Delete(x.GradebookCategoryID);
                            // A failed delete is merged into vrc only when its first message is
                            // not a FatalError. A fatal failure is left out, so the remaining
                            // deletes still run, vrc can still succeed, and that row is still
                            // dropped from the returned list.
                            if(!k.WasSuccessful && k.ExceptionsWarningsAndFatals[0].ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.FatalError) vrc += k;
                        }

                        // Any merged failure returns its messages here instead of a new category
                        // list.
                        if(!vrc.WasSuccessful) return vrc;
                        // Checked categories are dropped from the returned list only after every
                        // delete has been attempted and none added a failure to vrc.
                        categories = categories.Where(x => !x.RemoveCategory).ToList();

                        // Weights are only redistributed when something was actually removed and
                        // at least one category remains. That also keeps the division from hitting
                        // zero.
                        if(ec.Count() > 0 && categories.Count > 0)
                        {
                             int nctotal = categories.Count();

                            int weight = (100 / nctotal);

                            // Example with 6 left: weight = 16 and remainder = 4, so the last row
                            // gets 20 and the total is 16 × 5 + 20 = 100.
                            int remainder = 100 - (weight * nctotal);

                            foreach(var cat in categories)
                            {
                                cat.WeightPercentage = weight;
                            }

                            // The rounding remainder goes to the last remaining category. With 3
                            // left: 33, 33, 34.
                            if(remainder > 0)
                            {
                                var lastcat = categories.Last();
                                lastcat.WeightPercentage = lastcat.WeightPercentage + remainder;
                            }
                        }
                        // The total and class go back as 100 and "green", the same shape
                        // AddCategory returns.
                        return new
                        {
                            Categories = categories,
                            WeightTotalClass = "green",
                            WeightTotal = 100
                        };
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// REFRESHWEIGHTTOTAL recomputes the total from the posted rows. It backs the Refresh Total
        /// button, which shows only when weighting is on.
        /// </summary>
        public ActionConfiguration RefreshWeightTotal
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "REFRESHWEIGHTTOTAL",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Refresh Total", "tw-icon-refresh"),
                    ApplyParametersOnReturn = new List<string>() { "WeightTotal" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The rows are read exactly as posted, including any checked for removal.
                        List<GradebookCategory.Full> categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories", null);
                        if(categories == null) categories = new List<GradebookCategory.Full>();
                        // This only sums the weights currently posted; nothing is saved here.
                        int? weighttotal = categories.Sum(x => x.WeightPercentage);
                        // Example: 50, 30 and 25 give 105 and "red". With no rows posted the sum
                        // is 0.
                        return new
                        {
                            WeightTotal = weighttotal,
                            WeightTotalClass = weighttotal == 100 ? "green" : "red"
                        };
                    })
                };
                return action;
            }
        }
        /// <summary>
        /// Opens the snapshot editor in a separate window under NEWFORCOURSEFORPORTAL, while
        /// QuickSnapshot saves without opening anything.
        /// </summary>
        public ViewLinkConfiguration NewSnapshot
        {
            get
            {
                var action = new ViewLinkConfiguration()
                {
                    ViewName = typeof(GradebookStudentProgressView.NiceView),
                    Command = "NEWFORCOURSEFORPORTAL",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label =  LabelConfiguration.TextAndIcon("New Snapshot", "tw-icon-advanced"),
                     Launch = LaunchConfiguration.Window
                };
                return action;
            }
        }
        /// <summary>
        /// Opened from a header cell, whose data-action-property-name names this link and passes
        /// the entry's ID as PrimaryKeyID.
        /// </summary>
        public ViewLinkConfiguration EditEntry
        {
            get
            {
                var action = new ViewLinkConfiguration()
                {
                    ViewName = typeof(GradebookEntryView.NiceView),
                    Command = "EDITFORCOURSE"
                };
                return action;
            }
        }
        /// <summary>
        /// Opens a new assignment for the course. Registrations is left out of the passed
        /// parameters, so the grid's rows are not sent along.
        /// </summary>
        public ViewLinkConfiguration NewGradebookEntry
        {
            get
            {
                    var action = new ViewLinkConfiguration()
                {
                    ViewName = typeof(GradebookEntryView.NiceView),
                    Command = "NEWFORCOURSE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    IgnoreParameters = new List<string>(){"Registrations"},
                    Label = LabelConfiguration.TextAndIcon("New Assignment", "tw-icon-addnew")
                };
                return action;
            }
        }
        /// <summary>
        /// Opens the gradebook's settings inline over the grid, also without Registrations.
        /// </summary>
        public ViewLinkConfiguration EditGradebook
        {
            get
            {
                var action = new ViewLinkConfiguration()
                {
                    ViewName = typeof(GradebookView.NiceView),
                    Command = "EDITFORCOURSE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Gradebook Settings", "tw-icon-edit"),
                    Launch = LaunchConfiguration.InlineSlide,
                    IgnoreParameters = new List<string>(){"Registrations"}
                };
                return action;
            }
        }

        #endregion

        #region Template Fields
        /// <summary>
        /// Rendered in every entry cell. Its placeholders, such as EnrollmentTitle, IsRowBreak and
        /// IsBreak, read from that cell's entry.
        /// </summary>
        [TemplateField]
        public string GradingDescriptionTemplate
        {
            get
            {
                // Normal cells show the grade description and any error. Header cells (IsRowBreak)
                // show the assignment title, category and points instead. Header cells that mirror
                // a break column render only a hidden span, so the column keeps its place.
                return @"{{#unless IsRowBreak}}
                                <div class=""tw-grading-description-wrapper"">
                                       {{#if GradebookScaleItemTitle}}<span class=""tw-grading-view-points tw-grading-scale-item""><span>{{GradebookScaleItemTitle}}</span></span>{{/if}}
                                       {{#if PointsDisplay}}<span class=""tw-grading-view-points tw-grading-points-item"">({{PointsDisplay}})</span>{{/if}}
                                       {{#if PercentageDisplay}}<span class=""tw-grading-view-points tw-grading-percentage-item"">{{PercentageDisplay}}</span>{{/if}}
                                </div>
                                <div class=""tw-grading-view-error-container"">
                                    {{#notEmpty ErrorMessage}}<span class=""tw-grading-view-error""><i>{{ErrorMessage}}</i><span>Error (mouse over to view)</span></span>{{/notEmpty}}
                                </div>
                        {{/unless}}
                        {{#if IsRowBreak}}
                            {{#unless IsBreak}}
                            <div class=""tw-grading-view-header-box-title tw-css-tooltip-2-container col-xs-2"" data-action-property-name=""EditEntry"" data-parameters='{ ""PrimaryKeyID"": ""{{GradebookEntryID}}""}'>
                                <div class=""tw-multiline-ellipsis-outer"">
                                    <div class=""tw-multiline-ellipsis-inner"" data-content=""{{EnrollmentTitle}}"" data-placement=""above"" data-trigger=""hover"" data-rel=""popover"">
                                        <span class='tw-css-tooltip-2-icon-wrapper'>{{EnrollmentTitle}}</span>
                                    </div>
                                </div>
                                <div class=""tw-grading-view-category-header"">({{GradebookCategoryTitle}})</div>
                                <span class=""tw-grading-view-total-points"">{{TotalPoints}} pts <span class=""tw-grading-view-grading-type"">({{GradingType}})</span></span>
                                {{#if IsExtraCredit}}
                                <span class=""tw-css-tooltip"" style=""text-transform: none!important"">
                                    <span class=""tw-css-tooltip-message"">This is an extra<br/>credit assignment</span>
                                    <i class=""icon-star""></i>
                                </span>
                                {{/if}}
                            </div>
                            {{/unless}}
                            {{#if IsBreak}}
                                <span style=""display: none"">&nbsp;</span>
                            {{/if}}
                        {{/if}}";
            }
            // The empty setter lets the property be assigned without effect; the text always comes
            // from the getter.
            set { }
        }
        /// <summary>
        /// Rendered by name once per grid row from ByCourseForm. The blur reaction refreshes it on
        /// the parent row through "__Parent__SubTotalTemplate" and supplies a new Summary for it to
        /// read.
        /// </summary>
        [TemplateField]
        public string SubTotalTemplate
        {
            get
            {
                // Rows without a Summary act as column headers and show "Overall %". The points
                // line appears only when TotalPoints is above -1, so a negative total shows the
                // percentage alone.
                return @"{{#unless Summary}}<div class=""col-xs-2"">{{Title}}</div>
                                <div class=""tw-grading-view-box-subtotal col-xs-2"">
                                    <div class=""false-tw-multiline-ellipsis-outer"">
                                        <div class=""false-tw-multiline-ellipsis-inner"">
                                            Overall %<br/>
                                            {{#if UseGradebookCategories}}{{#if HasCategoryFilter}}<span class=""tw-grading-view-category-grade"">(Cat %)</span>{{/if}}{{/if}}
                                        </div>
                                    </div>
                                </div>{{/unless}}
                                {{#with Summary}}
                                <div class=""tw-grading-view-subtotal-wrapper"">
                                    <span class=""tw-grading-view-subtotal-title"">
                                        {{Title}}{{#notEmpty Title}}<br class='br1' />{{/notEmpty}}
                                        {{#gt TotalPoints -1}}{{PointsDisplay}} of {{TotalPoints}}<br class='br3' />{{/gt}}
                                        {{PercentageDisplay}}
                                        {{#notEmpty CategoryPercentageDisplay}}
                                            <br class='br4' />
                                            <span class=""tw-grading-view-category-grade"">
                                                ({{CategoryPercentageDisplay}})
                                            </span>
                                        {{/notEmpty}}
                                    </span>
                                </div>
                                {{/with}}";
            }
            set { }
        }

        /// <summary>
        /// Rendered in every entry cell, after GradingDescriptionTemplate.
        /// </summary>
        [TemplateField]
        public string StudentBreakTemplate
        {
            get
            {
                // Only break cells render anything here. They repeat the student's name every five
                // columns.
                return @"{{#if IsBreak}}<div class=""tw-grading-view-student-name-wrapper""><span class=""tw-grading-view-student-title text-primary"">{{EnrollmentTitle}}</span></div>{{/if}}";
            }
            set { }
        }



        #endregion

        #region LayoutItems

        /// <summary>
        /// MAINFORMWITHBACK is MainForm with a Close button added to its toolbar.
        /// </summary>
        public LayoutConfiguration MainFormWithBack
        {
            get
            {
                // MainForm is rebuilt on every get, so adding a Close button here does not add one
                // to the main form.
                var layout = this.MainForm;
                layout.LayoutCommand = "MAINFORMWITHBACK";
                // MainForm sets no TopToolbar, so the ?? creates the list that Close is added to.
                layout.TopToolbar = layout.TopToolbar ?? new List<ToolbarItemConfiguration>();
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Close"));
                return layout;
            }
        }
        public LayoutConfiguration MainForPastForm
        {
            get
            {

                // This starts from a fresh MainForm. Only its snapshot tab is switched below to
                // the past-snapshot command.
                var layout = this.MainForm;

                // MAINFORPASTFORM pairs with the MainForPast state.
                layout.LayoutCommand = "MAINFORPASTFORM";

                // The tabs sit inside MainForm's container, not directly in its Items, so they are
                // looked up here.
                var tab = layout.Items.GetFirstTabs();
                // The snapshot tab is found by the same snapshot_guid that MainForm gives it.
                // Changing the field changes both places together.
                tab.Items.ChangeBy( x =>  (x as SubviewConfiguration).PortalTabID == snapshot_guid, x => {
                  SubviewConfiguration sub = x as SubviewConfiguration;
                  // Only the state command changes. The tab's view, title and portal tab ID stay
                  // as MainForm set them.
                  sub.StateCommand = "FORCOURSEFORPORTALPAST";
                  return sub;
                });

                return layout;
            }
        }

        /// <summary>
        /// MAINFORM pairs with Main, and its data awareness rules nest. HideGradebook true shows
        /// the notice and hides the whole container. Inside the container, HasGradebook true hides
        /// the setup button and shows the tabs, so with HasGradebook false only the setup button is
        /// left.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {

                // The tab order is Assignments, Enter Grades, Gradebook Categories, Assessment
                // Snapshots. Enter Grades is the only tab without a portal tab ID, and it loads
                // this view's PRE state.
                List <LayoutFieldConfiguration> tabs = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.WithPortalTab(new Guid("49B639A1-61DD-4B5B-8725-448ECC27BB95"), null, "Assignments", typeof(GradebookEntryView.NiceView), "FORCOURSE"),
                    SubviewConfiguration.Simple("Enter Grades", typeof(GradingView), "PRE"),
                    SubviewConfiguration.WithPortalTab(new Guid("CE7FC4F9-7F7E-4BF8-A2A8-02AFFE143428"),null,"Gradebook Categories", typeof(GradebookCategoryView), "FORTAB"),
                    SubviewConfiguration.WithPortalTab(snapshot_guid,null, "Assessment Snapshots", typeof(GradebookStudentProgressView.NiceView), "FORCOURSEFORPORTAL")
                };
                

               // DataFields here must match the names Main returns, because the data awareness
               // rules switch on HideGradebook and HasGradebook.
               var layout = new FormConfiguration() {

                   LayoutCommand = "MAINFORM",
                   DataFields = new List<string>() {"HasGradebook", "CourseID", "GradebookID", "CourseTitle", "HideGradebook"},
                   Label = LabelConfiguration.TextOnly("Gradebook for {{CourseTitle}}"),
                   ListenForDataChanges = true,
                   Items = new List<LayoutFieldConfiguration>(){
                       FieldConfiguration.TemplateField("<h4>This course is explicitly set to not use gradebooks from the Admin.</h4>")
                       .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "HideGradebook", Value = true,
                                Type = DataAwareChangeTypeEnum.Show}),
                       ContainerConfiguration.SimpleContainer(
                           SizeConfiguration.Anchor100,
                           new List<LayoutFieldConfiguration>() {
                               FieldConfiguration.Button("SetupStep1", LabelConfiguration.Html("Click here to setup the Gradebook for this course...."))
                                        .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "HasGradebook", Value = true, Type = DataAwareChangeTypeEnum.Hide}),
                               new TabConfiguration()
                                {
                                    DataAwareness = new DataAwareChangeConfiguration()
                                    {
                                        PropertyName = "HasGradebook",
                                        Value = true,
                                        Type = DataAwareChangeTypeEnum.Show
                                    },
                                    Items = tabs
                                }
                           }
                       ).WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "HideGradebook", Value = true, Type = DataAwareChangeTypeEnum.Hide})
                   }
               };
                return layout;
            }
        }

        /// <summary>
        /// PREFORM lists Username as data but shows only the launch button.
        /// </summary>
        public LayoutConfiguration PreForm
        {
            get
            {
                // The button is named after the ByCourse state and opens the grade grid.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "PREFORM",
                    DataFields = new List<string>(){"Username"},
                    Items = new List<LayoutFieldConfiguration>(){
                        FieldConfiguration.Button("ByCourse", LabelConfiguration.TextAndIcon("Launch Session", "tw-icon-launch"))
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// SETUPSTEP1FORM pairs with SetupStep1. Its DataFields use the step 1 spelling
        /// UseGradbookCategoryWeighting, which StepOneSave reads.
        /// </summary>
        public LayoutConfiguration SetupStep1Form
        {
            get
            {
                // With IgnoreDirty set, leaving step 1 does not warn about unsaved input. Each box
                // shows only for its own TopChoice value: the copy box ends in DoCopyFrom and the
                // settings box in StepOneSave.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "SETUPSTEP1FORM",
                    DataFields = new List<string>(){
                        "CourseID",
                        "CourseTitle",
                        "UseGradebookCategories",
                        "UseGradbookCategoryWeighting",
                        "GradebookScaleTemplateID",
                        "UseGradingPeriod",
                        "CopyStyle",
                        "OtherCourseID",
                        "TopChoice"
                    },
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close")},
                    Label = LabelConfiguration.TextOnly("Gradebook Setup for {{CourseTitle}}: Step 1: Gradebook Options"),
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.TemplateField("Explain step one here.  Please set your Gradebook settings, OR CHOOSE a method by which to copy settings from some other Course you also teach."),
                        FieldConfiguration.RadioGroup("TopChoice", null, new RadioGroupConfiguration(){
                            Items = new GradebookSetupTopChoicePickList().GetItems(null)
                        }),
                        new BoxFormConfiguration() {
                            Label = LabelConfiguration.TextOnly("Copy Gradebook Settings from Other Gradebook"),
                            DataAwareness = new DataAwareChangeConfiguration(){PropertyName = "TopChoice", Value = "Copy From Other Course", Type = DataAwareChangeTypeEnum.Show},
                            Items = new List<LayoutFieldConfiguration>(){
                                FieldConfiguration.RadioGroup("CopyStyle", null, new RadioGroupConfiguration(){
                                    Items = new GradebookSetupCopyFromPickList().GetItems(null)
                                }),
                               
                                FieldConfiguration.Auto("OtherCourseID"),
                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                    {
                                        FieldConfiguration.Button("DoCopyFrom")
                                    }
                                )
                            }
                        },
                        new BoxFormConfiguration() {
                            Label = LabelConfiguration.TextOnly("Choose your Gradebook's Settings"),
                            DataAwareness = new DataAwareChangeConfiguration(){PropertyName = "TopChoice", Value = "Choose Settings", Type = DataAwareChangeTypeEnum.Show},
                            Items = new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.Auto("GradebookScaleTemplateID"),
                                FieldConfiguration.Auto("UseGradingPeriod"),
                                FieldConfiguration.Auto("UseGradebookCategories"),
                                FieldConfiguration.Auto("UseGradbookCategoryWeighting"),
                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                        {
                                            FieldConfiguration.Button("StepOneSave", LabelConfiguration.TextAndIcon("Next Step", "tw-icon-next"))
                                        }
                                    )
                                }
                            }
                        }
                };
                return layout;
            }
        }
        /// <summary>
        /// SETUPSTEP2FORM pairs with SetupStep2.
        /// </summary>
        public LayoutConfiguration SetupStep2Form
        {
            get
            {
                string[] keyProps = { "UseGradebookCategories",
                        "UseGradbookCategoryWeighting",
                        "Categories",
                        "WeightTotal",
                        "WeightTotalClass",
                        "GradebookID",
                        "CourseID",
                        "CourseTitle"
                    };
                // Changing the weighting checkbox refreshes the form with its current data. That
                // refresh is what sends the "List" parameter SetupStep2 reads. Ticking a Remove
                // checkbox does not mark the form dirty.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "SETUPSTEP2FORM",
                    Label = LabelConfiguration.TextOnly("Gradebook Setup for {{CourseTitle}}: Step 2: Categories"),
                    ListenForDataChanges = true,
                    TakeDataWhenRefreshing = true,
                    RefreshOnPropertyNameChange = new List<string>() {"UseGradebookCategoryWeighting"},
                    IgnoreDirtyOn = new List<string>(){"RemoveCategory"},
                    DataFields = keyProps.ToList(),
                    TopToolbar = new List<ToolbarItemConfiguration>(){ToolbarItemConfiguration.Action("FinishGradebookSetup"),
                        ToolbarItemConfiguration.Action("AddCategory")
                        .WithDataAwareness(new DataAwareChangeConfiguration(){
                            PropertyName = "UseGradebookCategories",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Show
                        }),
                            ToolbarItemConfiguration.Action("RemoveCategories")
                   .WithDataAwareness(new DataAwareChangeConfiguration(){
                            PropertyName = "UseGradebookCategories",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Show
                   })
                    },
                    Items = new List<LayoutFieldConfiguration>(){
                        FieldConfiguration.TemplateField("Your gradebook is ready to go!  Click the Finish button to start grading.").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "UseGradebookCategories", Value = true, Type = DataAwareChangeTypeEnum.Hide}),
                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), 
                                        new List<LayoutFieldConfiguration>() {
                                            FieldConfiguration.Auto("WeightTotal")
                                            .WithTemplate("<h5>Weights must add up to 100%</h5><span class=\"{{WeightTotalClass}}\">Weights Total: <b>{{WeightTotal}}%</b></span>")
                                            .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "UseGradebookCategoryWeighting", Type = DataAwareChangeTypeEnum.Show, Value = true}),
                                            FieldConfiguration.Button("RefreshWeightTotal").WithDataAwareness(new DataAwareChangeConfiguration()
                                                {PropertyName = "UseGradebookCategoryWeighting", Type = DataAwareChangeTypeEnum.Show, Value = true})
                                        })
                                            .WithCssClass("tw-no-control-label")
                                }
                        ),
                        new InlineListConfiguration() {
                            PropertyName = "Categories",
                            Items = new List<LayoutFieldConfiguration>(){
                                    new Fast.Horizontal(new Fast.Fields.Horizontal()
                                        {
                                            FieldConfiguration.Auto("Title"),
                                            FieldConfiguration.NumberField("WeightPercentage", "Weight", new NumberFieldConfiguration()
                                            {
                                                AllowDecimals = false, AllowNegatives = false,
                                                DataAwareness = new DataAwareChangeConfiguration(){PropertyName = "UseGradebookCategoryWeighting", Value = true, Type = DataAwareChangeTypeEnum.Show},
                                            }),
                                            FieldConfiguration.CheckBox("RemoveCategory")
                                        }
                                    )
                            }
                        }
                    }
                };
                // FinishGradebookSetup is always on the toolbar, while AddCategory and
                // RemoveCategories appear only when categories are on. The weight field accepts
                // only whole, non-negative numbers, matching the integer weights the actions
                // compute.
                return layout;
            }
        }


        public LayoutConfiguration ExplainForm
        {
            get
            {
                // EXPLAINFORM pairs with the Explain state and lists its Explanations.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "EXPLAINFORM",
                    DataFields = new List<string>(){"Explanations"},
                    Label = LabelConfiguration.TextOnly("Gradebook Explanation"),
                    TopToolbar = new List<ToolbarItemConfiguration>(){ToolbarItemConfiguration.Action("Close")},
                    Items = new List<LayoutFieldConfiguration>(){
                        new InlineListConfiguration(){
                            // Each explanation is one list item, and its Level becomes part of the
                            // CSS class tw-explain-list-level-{{Level}}.
                            PropertyName = "Explanations",
                            Items = new List<LayoutFieldConfiguration>(){
                                FieldConfiguration.TemplateField(@"
                                    {{#if HasCalculation}}
                                        <div class=""tw-explain-list-level-{{Level}} {{CssClass}}"">
                                            <div class=""tw-explain-gradebook-calculation-box-header"">&nbsp;<i class=""icon-calculator""/> Calculating <b>{{CalculatingVariableName}}</b></div>
                                            <div><code>{{Formula}}</code></div>
                                            <div><code>{{Maths}}</code></div>
                                        </div>
                                    {{/if}}
                                    {{#unless HasCalculation}}<div class=""tw-explain-list-level-{{Level}} {{CssClass}}"">{{Message}}</div>{{/unless}}
                                ")
                            }
                        }
                    }
                };
                return layout;
            }
        }
        /// <summary>
        /// BYCOURSEEMBEDFORM pairs with ByCourseEmbed.
        /// </summary>
        public LayoutConfiguration ByCourseEmbedForm
        {
            get
            {
                // ByCourseForm is rebuilt on each get, so removing toolbar items here leaves the
                // standalone grid unchanged.
                var layout = this.ByCourseForm;
                //Remove close button for embedded
                layout.TopToolbar = layout.TopToolbar.RemoveBy("Close");
                layout.LayoutCommand = "BYCOURSEEMBEDFORM";
                // Targets the Help item that ByCourseForm appends when a feature is registered for
                // BYCOURSEFORM.
                layout.TopToolbar.RemoveBy("ViewHelp");
                // Help is re-added under the embed layout's own name, so it can point to a
                // different feature than the standalone grid.
                layout.TopToolbar = AddHelpIf("BYCOURSEEMBEDFORM", layout.TopToolbar);
                // With Label set to null, the embedded grid has no "Grades" heading.
                layout.Label = null;
                return layout;
            }
        }
        /// <summary>
        /// BYCOURSEFORM is the layout for both ByCourse and ByGradebook.
        /// </summary>
        public LayoutConfiguration ByCourseForm
        {
            get
            {
                // The Help button is added at the end only when a feature is registered for this
                // layout.
                Guid? feature = Feature.App.GetFeatureIDForViewLayout(typeof(GradingView), "BYCOURSEFORM");
                // IgnoreDirty is set because every grade is saved on blur, so there are no pending
                // edits to warn about on close. The three picklists feed
                // CourseJoinAssessmentPeriodID, FilterGradebookCategoryID and ShowLeft back into
                // ByCourse when the grid reloads.
                LayoutConfiguration layout = new FormConfiguration()
                {
                    LayoutCommand = "BYCOURSEFORM",
                    DataFields = new List<string>(){"GradebookID", "Title", "Registrations", "CourseTitle", "CourseID"},
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Grades"),                     
                    IgnoreDirty = true,
                    CssClass = "tw-grading-view-container tw-grading-view-special",
                    TopToolbar = new List<ToolbarItemConfiguration>(){
                            ToolbarItemConfiguration.Action("Close"),
                            ToolbarItemConfiguration.Action("NewGradebookEntry"),
                            ToolbarItemConfiguration.Action("EditGradebook"),
                            ToolbarItemConfiguration.Action("Explain"),
                            ToolbarItemConfiguration.Action("QuickSnapshot"),
                            ToolbarItemConfiguration.Action("NewSnapshot"),
                            ToolbarItemConfiguration.Picklist(typeof(CourseJoinAssessmentPeriodsInCoursePickList),"CourseJoinAssessmentPeriodID", PrimitiveType.Guid, "By Assessment Period"),
                            ToolbarItemConfiguration.Picklist(typeof(GradebookCategoriesForGradebookPickList), "FilterGradebookCategoryID", PrimitiveType.Guid, "By Category"),
                            ToolbarItemConfiguration.Picklist(typeof(GradebookShowLeftPickList), "ShowLeft", PrimitiveType.String, "By Left Status")
                        },
                    Items = new List<LayoutFieldConfiguration>() {
                        new InlineListConfiguration()
                        {
                            // Each registration becomes one row: a name box, the SubTotalTemplate
                            // box and a nested list of its Entries. ByCourse sets Scales and
                            // Specials on the header rows, so the Scale Key and Notation Key
                            // tooltips come with those rows.
                            PropertyName = "Registrations",
                            ListItemCssClass = "tw-grading-view-student-row",
                            CssClass = "tw-grading-view-gradebook-table-wrapper",
                            Items = new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.TemplateField(@"<div class=""tw-grading-view-student-name-wrapper"">
                                                                        <span class=""tw-grading-view-student-title text-primary"">
                                                                            {{EnrollmentTitle}}
                                                                        </span>
                                                                        <div class=""tw-css-tooltip-2-container"">
                                                                        {{#notEmpty Scales}}
                                                                            <div class=""tw-css-tooltip-2-trigger"">
                                                                                <span class=""tw-css-tooltip-2-icon-wrapper"">Scale Key <i class=""icon-external-link""></i></span>
                                                                                <div class=""tw-css-tooltip-2-message"">
                                                                                    <span>Scale:</span>
                                                                                    <ul>
                                                                                    {{#each Scales}}
                                                                                        <li>{{Text}} ({{Value}})</li>
                                                                                    {{/each}}
                                                                                    </ul>
                                                                                </div>
                                                                            </div>
                                                                        {{/notEmpty}}
                                                                        {{#notEmpty Specials}}
                                                                            <div class=""tw-css-tooltip-2-trigger"">
                                                                                <span class=""tw-css-tooltip-2-icon-wrapper"">Notation Key <i class=""icon-external-link""></i></span>
                                                                                <div class=""tw-css-tooltip-2-message"">
                                                                                    <span>Special Notations</span>
                                                                                    <ul>
                                                                                    {{#each Specials}}
                                                                                        <li>{{Text}}: {{Value}}</li>
                                                                                    {{/each}}
                                                                                    </ul>
                                                                                </div>
                                                                            </div>
                                                                        {{/notEmpty}}
                                                                        </div>                       
                                                                    </div>")
                                    .WithCssClass("tw-grading-view-title-box col-xs-2"),
                                FieldConfiguration.TemplateField("SubTotalTemplate")
                                    .WithCssClass("tw-grading-view-box col-xs-4"),
                                new InlineListConfiguration()
                                {
                                    PropertyName = "Entries",
                                    ListItemCssClass = "tw-grading-view-box col-xs-4",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        ContainerConfiguration.SimpleContainer(
                                            SizeConfiguration.AutoHeighted(),
                                            new List<LayoutFieldConfiguration>()
                                            {
                                                ContainerConfiguration.SimpleContainer(
                                                    SizeConfiguration.AutoHeighted(),
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        ContainerConfiguration.SimpleContainer(
                                                            SizeConfiguration.AutoHeighted(),
                                                            new List<LayoutFieldConfiguration>()
                                                            {
                                                                ContainerConfiguration.SimpleContainer(
                                                                    SizeConfiguration.AutoHeighted(),
                                                                    new List<LayoutFieldConfiguration>()
                                                                    {
                                                                        FieldConfiguration.Auto("GradeOrPoints", "null")
                                                                         .WithDontAddLabel()
                                                                         .WithCssClass("tw-grading-view-input-box")
                                                                         .WithTabIndexFromPropertyName("TabIndex")
                                                                    })
                                                                .WithCssClass("tw-grading-view-input-box-containter"),
                                            FieldConfiguration.TemplateField(@"{{#equal GradingType 'Out Of'}} / {{OutOfTotalPoints}}{{/equal}}
                                                                                        {{#equal GradingType 'Points'}} / {{TotalPoints}}{{/equal}}
                                                                                        {{#equal GradingType 'Percentage'}}%{{/equal}}
                                                                                        {{#equal GradingType 'Scale'}}<span class='tw-grading-input-box-scale-label'>(Scale)</span>{{/equal}}")
                                                                  .WithCssClass("tw-grading-view-total-points-tail")
                                                            })
                                                        .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "HideGrades", Value = true, Type = DataAwareChangeTypeEnum.Hide})
                                                        .WithCssClass("tw-grading-view-box-and-tail-inner-wrapper")
                                                    })
                                                .WithCssClass("tw-grading-view-input-box-and-tail-containter"),
                                                FieldConfiguration.TemplateField("GradingDescriptionTemplate")
                                                .WithCssClass("tw-grading-description-template-wrapper"),
                                                FieldConfiguration.TemplateField("StudentBreakTemplate")
                                            })
                                        .WithCssClass("tw-grading-view-input-box-and-description-wrapper")
                                    }
                                }
                            }
                        } // Entire list
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                                // Each grade box saves when it loses focus. The cell's description
                                // template and the parent row's subtotal template are then redrawn
                                // from what this method returns.
                                Trigger= new ReactionTriggerConfiguration(
                                    ReactionTriggerConfiguration.ReactionTriggerEnum.Blur, 
                                    "GradeOrPoints"
                                ),
                                TemplateRefreshes = new List<string>(){"GradingDescriptionTemplate", "__Parent__SubTotalTemplate"},
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GradeOrPoints Method", p => {
                                    // The reaction reads the blurred cell's GradebookEntryID,
                                    // RegistrationID and typed GradeOrPoints, plus
                                    // FilterGradebookCategoryID from the toolbar.
                                    Guid? gradebookentryid = p.GetValueOr<Guid?>("GradebookEntryID", null);

                                    // Without both the entry and the registration there is nothing
                                    // to save, so the blur is ignored.
                                    if(!gradebookentryid.HasValue) return null;

                                    Guid? registrationid = p.GetValueOr<Guid?>("RegistrationID", null);

                                    if(!registrationid.HasValue) return null;

                                    // This must stay the same parameter name the toolbar category
                                    // picklist fills in, or subtotals lose the filter after each
                                    // save.
                                    Guid? filterid = p.GetValueOr<Guid?>("FilterGradebookCategoryID", null);

                                
                                    // The typed text goes in and comes back through the same
                                    // variable by out, but only the display values are returned
                                    // below.
                                    string GradeOrPoints = p.GetValueOr<string>("GradeOrPoints", null);
                                    // These start null and are filled by the out arguments below.
                                    // Any that stays null is returned as null, except
                                    // PointsDisplay on the error path.
                                    string ErrorMessage = null;
                                    string PointsDisplay = null;
                                    string PercentageDisplay = null;
                                    string GradebookScaleItemTitle = null;

                                    // The grade is saved here before any summary is read. The
                                    // subtotal below therefore already includes the value just
                                    // entered.
                                    ValidationResultCollection vrc = 
                                        RegistrationJoinGradebookEntry.App.TryToUpdateFromGradebook(gradebookentryid.Value, 
                                            registrationid.Value, 
                                            GradeOrPoints,
                                            out GradeOrPoints,
                                            out GradebookScaleItemTitle, 
                                            out PointsDisplay, 
                                            out PercentageDisplay,
                                            out ErrorMessage);

                                    // On a rejected grade, only the error and points display go
                                    // back. The subtotal is left as it was. PointsDisplay falls
                                    // back to an empty string so the template shows nothing rather
                                    // than a stale value.
                                    if(!string.IsNullOrEmpty(ErrorMessage)) 
                                    {
                                        return new {ErrorMessage = ErrorMessage, PointsDisplay = PointsDisplay ?? ""};
                                    }
                                    else 
                                    {
                                        // The summary is read with the same category filter the
                                        // grid was loaded with. Without that, a filtered grid
                                        // would show unfiltered subtotals.
                                        var entry = Gradebook.App.GetSummaryFor(gradebookentryid.Value, registrationid.Value, null, filterid);
                                        
                                        //return null as display if no filter
                                        if(!filterid.HasValue){
                                            // Without a category filter the category percentage is
                                            // cleared, so SubTotalTemplate's notEmpty test hides
                                            // the "(Cat %)" line.
                                            entry.CategoryPercentageDisplay = null;
                                        }
                                        
                                        // ErrorMessage is sent as an empty string so an error left
                                        // by a previous failed entry disappears. Summary is the
                                        // object SubTotalTemplate reads through its with block.
                                        return new
                                        {
                                            PointsDisplay = PointsDisplay,
                                            PercentageDisplay = PercentageDisplay,
                                            ErrorMessage = "",
                                            GradebookScaleItemTitle = GradebookScaleItemTitle,
                                            GradebookScaleValue = "",
                                            Summary = new {
                                                TotalPoints = entry.TotalPoints,
                                                Points = entry.Points,
                                                Title = entry.Title,
                                                PointsDisplay = entry.PointsDisplay,
                                                Percentage = entry.Percentage,
                                                PercentageDisplay = entry.PercentageDisplay,
                                                CategoryPercentageDisplay = entry.CategoryPercentageDisplay
                                            }
                                        };
                                    }
                                })
                        }
                    }
                };
                // The Help button is appended after the three picklists, so it is last on the
                // toolbar.
                if(feature.HasValue) {
                    ((FormConfiguration)layout).TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", feature)));
                }
                return layout;
            }
        }
        #endregion

        #region Subclasses
        /// <summary>
        /// Holds one grade cell's values: the display strings and error that the blur reaction gets
        /// back, plus CalculatedPoints, IsSpecial, GradingType and SpecialType. It has no behaviour
        /// of its own.
        /// </summary>
        public class CellInfo
        {
            public string GradeOrPoints {get;set;}
            public string GradebookScaleItemTitle {get;set;}
            public string PointsDisplay {get;set;}
            public string PercentageDisplay {get;set;}
            public string ErrorMessage {get;set;}
            /// <summary>
            /// Nullable, so a cell can have no calculated points.
            /// </summary>
            public decimal? CalculatedPoints {get;set;}
            public bool IsSpecial {get;set;}
            public string GradingType {get;set;}
            public string SpecialType {get;set;}

            
        }
        #endregion

        
    }
}

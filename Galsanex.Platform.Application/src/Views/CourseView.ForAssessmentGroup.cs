/*
 * Declares the data-bound fields of the course view, and derives scoped variants of its grid, new,
 * edit and delete configurations so that courses can be listed and managed under one assessment
 * group or one course program of study. The field attributes set sorting, searching, display text,
 * defaults for new records and foreign-key picklists. Each variant property calls RunAdjustment on
 * a base configuration and then overrides its command and layout strings. A state's LayoutCommand
 * must equal the LayoutCommand set by its paired layout property. Toolbar and context-menu entries
 * are found by property-name strings, so renaming a variant property means updating every string
 * that refers to it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
    {
        /// <summary>
        /// Required and disabled, so new records default to the current time and the user cannot
        /// edit it on the form.
        /// </summary>
        [Sortable, DataField, DoNotEncode]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        [NiceName("Created")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled, so it is shown but not edited here.
        /// </summary>
        [Sortable, DataField, DoNotEncode]
        [Disabled]
        [NiceName("Created By")]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Set up like Created: required, defaults to now on new records, and shown with both date
        /// and time.
        /// </summary>
        [Sortable, DataField, DoNotEncode]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        [NiceName("Modified")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [Sortable, DataField, DoNotEncode]
        [Disabled]
        [NiceName("Modified By")]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Required, and new courses default to true. BoolDisplay shows true as Yes, false as No,
        /// and anything else as unknown.
        /// </summary>
        [IsRequired]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Count Toward College Admission GPA", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [NewValue(true)]
        public virtual bool InCollegeAdmissionGPA { get; set; }

        /// <summary>
        /// The ForeignKey attribute names MasterCourse.Title as the display column and
        /// MasterCourseTitle below as the property that carries that text for this row. Null means
        /// the course has no master course.
        /// </summary>
        [Sortable, DataField, DoNotEncode, ForeignKey(typeof(MasterCourse), "Title", "MasterCourseTitle", "Master Course")]
        [NiceName("Master Course", "This field is used only if you have a year-long course that is split into two or more distinct semester courses (e.g., math fall semester, math spring semester) but which you prefer to represent as one single year-long course on transcripts (e.g., Math 9th grade), with or without their grades averaged together. Master courses allow your year-long courses to be displayed under one single label on transcripts. By default, when you don't use a master course, courses are listed on transcripts one line at a time for each term they are offered, along with the respective grade earned during that term. Here's an example:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th></tr><tr><td>Math</td><td align='center'>A</td><td align='center'>&nbsp;</td></tr><tr><td>Math</td><td align='center'>&nbsp;</td><td align='center'>B</td></tr></table><br /><br />If, instead, you would like to list courses that span mutliple terms on the same line, then you must create a 'Master Course' list the relevant courses for each term under the same master course. For example, you may create a master course titled 'Math 9th Grade' (or perhaps just 'Math') and then list the Fall math course and the Spring math course under the same master course and this will yield the following on the transcript:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th><th>Average</th></tr><tr><td>Math 9th Grade</td><td align='center'>A</td><td align='center'>B</td><td align='center'>A-</td></tr></table>")]
        [PicklistField(PicklistName = typeof(MasterCourse.MasterCoursePickList), Mode = PicklistMode.AsDropdownButton)]
        public virtual Guid? MasterCourseID { get; set; }
        /// <summary>
        /// Holds the resolved master course title, so grid sorting and searching can use text
        /// instead of the Guid key.
        /// </summary>
        [Sortable, Searchable, DataField]
        [NiceName("Master Course")]
        public string MasterCourseTitle { get; set; }

        /// <summary>
        /// Capped at 50 characters, picked from AssessmentEntryTypePickList, and new courses
        /// default to "LetterGrade".
        /// </summary>
        [IsRequired]
        [Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NiceName("Assessment Entry Type"), NewValue("LetterGrade")]
        [AssessmentEntryTypePickList]
        public virtual string AssessmentEntryType { get; set; }


        /// <summary>
        /// Required flag that defaults to false. The two block dates below are separate fields, and
        /// nothing in this file links them to this flag.
        /// </summary>
        [IsRequired]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NiceName("Is Block Course?"), NewValue(false)]
        public virtual bool IsBlock { get; set; }

        /// <summary>
        /// The date is kept as a string of up to 20 characters and defaults to empty. ManagedDate
        /// marks it for the framework's date handling.
        /// </summary>
        [Sortable, DataField, DoNotEncode, Searchable, StringLength(20), NiceName("Block Begins On"), NewValue("")]
        [ManagedDate]
        public virtual string BlockBeginDate { get; set; }

        [Sortable, DataField, DoNotEncode, Searchable, StringLength(20), NiceName("Block Ends On"), NewValue("")]
        [ManagedDate]
        public virtual string BlockEndDate { get; set; }

        /// <summary>
        /// The foreign key to AssessmentGroup. ForAssessmentGroup matches rows on this property
        /// name, and the group-scoped new and edit forms drop this field.
        /// </summary>
        [Sortable, DataField, DoNotEncode, ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
        [NiceName("Assessment Group")]
        [PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.AsDropdownButton)]
        public virtual Guid? AssessmentGroupID { get; set; }
        /// <summary>
        /// Companion title for AssessmentGroupID. ForAssessmentGroupForm removes this column,
        /// because every row in that grid shares one group.
        /// </summary>
        [Sortable, Searchable, DataField]
        [NiceName("Assessment Group")]
        public string AssessmentGroupTitle { get; set; }

        /// <summary>
        /// Required, and new courses default to unweighted.
        /// </summary>
        [IsRequired]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        [NiceName("Is Weighted", "When this option is checked, the course will used the weighted value (usually on a 5.0 scale, but can vary depending on your school's custom settings) for any grades awarded to students taking this course when calculating the student's 'weighted GPA.'")]
        public virtual bool IsWeighted { get; set; }

        [IsRequired]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        [NiceName("Is College Prep", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore the 'Is College Prep' checkbox altogether. Leaving it checked or unchecked will have no effect on anything except the XAP transcript.<br /><br />NOTE: DO NOT USE this option to designate a course as an 'academic course' to distinguish it from non-academic courses like PE. Use the 'Count Toward College Admission GPA' option for purpose of designating a course as an academic course instead.")]
        public virtual bool IsCollegePrep { get; set; }

        /// <summary>
        /// Unlike AssessmentGroupID, the default for new records is the special
        /// AssignEntityIDFromFilter value rather than a constant, so it depends on the filter the
        /// form is opened under.
        /// </summary>
        [ForeignKey(typeof(CourseProgramOfStudy), "Title", "CourseProgramOfStudyTitle", "Course Program Of Study")]
        [Sortable, DataField, DoNotEncode]
        [NewValue(NewValue.SpecialValue.AssignEntityIDFromFilter)]
        [PicklistField(PicklistName = typeof(CourseProgramOfStudy.CourseProgramOfStudyPickList), Mode = PicklistMode.AsDropdownButton)]
        [NiceName("Course Program Of Study", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore this field.")]
        public virtual Guid? CourseProgramOfStudyID { get; set; }
        /// <summary>
        /// Companion title for CourseProgramOfStudyID. ForCourseProgramOfStudyForm removes this
        /// column from its grid.
        /// </summary>
        [Sortable, Searchable, DataField]
        [NiceName("Course Program Of Study")]
        public string CourseProgramOfStudyTitle { get; set; }


        /**
         * Forms and Views
         */

        /**
         * ForAssessmentGroup
         */
        public virtual StateConfiguration ForAssessmentGroup
        {
            get
            {
                // Starts from the base Grid state, so every other setting of the plain grid
                // carries over unchanged.
                var c = RunAdjustment(Grid);
                // The command names this state, and the layout command must equal the one set in
                // ForAssessmentGroupForm so the two are paired.
                c.Command = "FORASSESSMENTGROUP";
                c.LayoutCommand = "FORASSESSMENTGROUPFORM";
                // Rows are loaded by calling GetByAssessmentGroupID on Course.App, not the base
                // grid's loader.
                c.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetByAssessmentGroupID");
                // Tells the framework that the grid's filter entity is matched through the
                // AssessmentGroupID property of each course.
                c.OperatingOnTypeMatchPropertyName = "AssessmentGroupID";
                return c;
            }
        }
        public virtual LayoutConfiguration ForAssessmentGroupForm
        {
            get
            {
                // Built on the base GridForm layout, then changed so that its actions point to the
                // group-scoped variants.
                var c = RunAdjustment(GridForm);
                c.LayoutCommand = "FORASSESSMENTGROUPFORM";

                // change the grid to not contain the column AssessmentGroupTitle column and to not provide a delete action
                c.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // ChangeBy only passes items that are GridConfiguration, so this cast does not
                    // produce null.
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("AssessmentGroupTitle");

                    // Delete in the row menu becomes DeleteForAssessmentGroup with the title
                    // Remove, matching the title of that action's own label.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAssessmentGroup"; x.Title = "Remove"; return x; });
                    // Double-clicking a row opens the group-scoped edit state instead of the plain
                    // Edit.
                    g.DoubleClickPropertyName = "EditForAssessmentGroup";
                    // A new entry is inserted after Edit, and the line below retitles the original
                    // Edit. The retitle only matches PropertyName "Edit", so it never touches the
                    // inserted entry, whichever runs first.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAssessmentGroup", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });


                    // The lambda's return value is the item that takes the place of the matched
                    // item in Items.
                    return g;
                });

                // change grid top toolbar from new to new for assessment group
                c.TopToolbar.ChangePropertyName("New", "NewForAssessmentGroup");

                // change the grid sort
                if (c.InitialSort == null) AdjustGridSort(c);

                // change the delete action in the grid toolbar
                c.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessmentGroup");

                // remove the tree option from the bottom toolbar
                c.Label = LabelConfiguration.TextOnly("Courses");
                // The bottom toolbar may be null, so the Tree entry is removed only when a toolbar
                // exists.
                if (c.BottomToolbar != null) c.BottomToolbar.RemoveBy("Tree");

                // The focus target is computed last, after the grid changes, so it reflects the
                // final item list.
                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }
        [TemplateField]
        public string NewForAssessmentGroupTemplate
        {
            get
            {
                // The double-brace markup enters the __view context and prints its Title inside
                // the bold tag.
                return "<div class='tw-info-header'>Add Course to Assessment Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForAssessmentGroup
        {
            get
            {
                // The text is null and only the icon class is given, so the label is icon-only.
                var c = RunAdjustment(New);
                c.Command = "NEWFORASSESSMENTGROUP";
                c.LayoutCommand = "NEWFORASSESSMENTGROUPFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }
        public virtual LayoutConfiguration NewForAssessmentGroupForm
        {
            get
            {
                // Built on the base NewForm layout. The following steps strip the group field, add
                // a header and reshape the course field.
                var c = RunAdjustment(NewForm);
                var m = new ParameterMap("Title", "CourseTitle");
                c.LayoutCommand = "NEWFORASSESSMENTGROUPFORM";

                // remove the system assigned value of AssessmentGroupID
                c.Items.RemoveBy("AssessmentGroupID");

                // change the label to a descriptive title
                c.Label.Text = "Add Course to Assessment Group";

                // add template to topo of page
                c.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentGroupTemplate"));

                // Any item whose property name is CourseID is replaced by a field set without
                // chrome. The field set holds a single automatic CourseID field sized to Anchor95,
                // under the label that invites the user to find or create a course.
                c.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                    Layout = FieldSetLayout.WithoutChrome,
                    Items = new List<LayoutFieldConfiguration>{FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95)}
                });

                // Renames the save-and-continue action to SaveNewAndNew, and the next line binds
                // the Enter key to that same action.
                c.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                c.TopToolbar.SetEnter("SaveNewAndNew");

                // Computed after the template insert and the CourseID replacement, so focus is
                // chosen from the final list of items.
                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }
        public virtual StateConfiguration EditForAssessmentGroup
        {
            get
            {
                // Derived from the base Edit state. Only the command, layout command and icon-only
                // label change.
                var c = RunAdjustment(Edit);
                c.Command = "EDITFORASSESSMENTGROUP";
                c.LayoutCommand = "EDITFORASSESSMENTGROUPFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return c;
            }
        }
        public virtual LayoutConfiguration EditForAssessmentGroupForm
        {
            get
            {
                // Derived from EditForm. The group field is removed, because the group is fixed by
                // the scope this form is opened under.
                var c = RunAdjustment(EditForm);
                c.LayoutCommand = "EDITFORASSESSMENTGROUPFORM";
                c.Items.RemoveBy("AssessmentGroupID");
                // Unlike the grid and new forms, this form calls MarkFirstFocusField on the items
                // instead of assigning FocusPropertyName.
                MarkFirstFocusField(c.Items);

                return c;
            }
        }
        public virtual ActionConfiguration DeleteForAssessmentGroup
        {
            get
            {
                // Derived from the base Delete action. Grid menus and toolbars reach it through
                // the DeleteForAssessmentGroup property name.
                var c = RunAdjustment(Delete);
                c.Command = "DELETEFORASSESSMENTGROUP";
                c.Label.Text = "Remove";
                return c;
            }
        }

        /// <summary>
        /// Mirrors ForAssessmentGroup, but loads rows with GetByCourseProgramOfStudyID and matches
        /// them on CourseProgramOfStudyID.
        /// </summary>
        public virtual StateConfiguration ForCourseProgramOfStudy
        {
            get
            {
                var c = RunAdjustment(Grid);
                c.Command = "FORCOURSEPROGRAMOFSTUDY";
                c.LayoutCommand = "FORCOURSEPROGRAMOFSTUDYFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetByCourseProgramOfStudyID");
                c.OperatingOnTypeMatchPropertyName = "CourseProgramOfStudyID";
                return c;
            }
        }
        public virtual LayoutConfiguration ForCourseProgramOfStudyForm
        {
            get
            {
                // Mirrors ForAssessmentGroupForm. It points the row menu, double-click and toolbar
                // actions at the CourseProgramOfStudy variants.
                var c = RunAdjustment(GridForm);
                c.LayoutCommand = "FORCOURSEPROGRAMOFSTUDYFORM";

                // change the grid to not contain the column CourseProgramOfStudyTitle column and to not provide a delete action
                c.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // Safe to cast, because ChangeBy only passes GridConfiguration items here.
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("CourseProgramOfStudyTitle");

                    // Row deletion is redirected to DeleteForCourseProgramOfStudy and titled
                    // Remove.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForCourseProgramOfStudy"; x.Title = "Remove"; return x; });
                    g.DoubleClickPropertyName = "EditForCourseProgramOfStudy";
                    // Same ordering as the group grid: the retitle below only matches the original
                    // Edit entry, not the one inserted here.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCourseProgramOfStudy", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });


                    return g;
                });

                // change grid top toolbar from new to new for course program of study
                c.TopToolbar.ChangePropertyName("New", "NewForCourseProgramOfStudy");

                // change the grid sort
                if (c.InitialSort == null) AdjustGridSort(c);

                // change the delete action in the grid toolbar
                c.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseProgramOfStudy");

                // remove the tree option from the bottom toolbar
                c.Label = LabelConfiguration.TextOnly("Courses");
                // Guarded for layouts that have no bottom toolbar.
                if (c.BottomToolbar != null) c.BottomToolbar.RemoveBy("Tree");

                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }
        [TemplateField]
        public string NewForCourseProgramOfStudyTemplate
        {
            get
            {
                // Same template pattern as the group header: it prints the __view context's Title
                // in bold.
                return "<div class='tw-info-header'>Add Course to Course Program Of Study <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForCourseProgramOfStudy
        {
            get
            {
                // Icon-only label on the base New state, paired through its layout command with a
                // NEWFORCOURSEPROGRAMOFSTUDYFORM layout.
                var c = RunAdjustment(New);
                c.Command = "NEWFORCOURSEPROGRAMOFSTUDY";
                c.LayoutCommand = "NEWFORCOURSEPROGRAMOFSTUDYFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }
    }
}

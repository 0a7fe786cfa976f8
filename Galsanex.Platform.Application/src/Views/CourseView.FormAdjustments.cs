/*
 * Reshapes the course edit and new forms by post-processing the layout configuration that the base
 * CRUD view supplies. AdjustEditFormItems works through the edit field list in order: it prepends
 * a read-only template header, rebuilds fieldsets found by injection token, and may add a daily
 * attendance row. It then reorders, removes, inserts and renames subview tabs in the first tab
 * group. AdjustEditForm and AdjustEditFormDataFields then adjust the assembled layout and add the
 * data fields that the attendance row reads. New forms bind to a two-Guid overload of
 * Course.App.New and carry extra program and block fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<
                                    Course, Course.Full, Course.App,
                                    Data.tw_Course, Guid>
    {
        /// <summary>
        /// Changes the passed list in place, reassigning only the nested tab list, and returns the
        /// same list. The steps depend on their order, because later tab insertions anchor on tabs
        /// that earlier reorders and removals leave in place.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(
                                                    List<LayoutFieldConfiguration> Fields)
        {
            // Index 0 puts this header above every other field. The template prints "none" when
            // CourseTemplateTitle is empty, so the bold span after it is then blank.
            Fields.InsertAt(0,
                FieldConfiguration.Auto("CourseTemplateID")
                    .WithTemplate("{{#empty CourseTemplateTitle}}none{{/empty}}<span style=\"font-size:16px; font-weight:bold;\">{{CourseTemplateTitle}}</span>")
                    );

            // Replaces the default TermID editor with a display of TermTitle. The lambda returns
            // the same instance, so the template is set on the existing item.
            Fields.ChangeBy("TermID", x =>
            {
                (x as FieldConfiguration).WithTemplate("{{TermTitle}}");
                return x;
            });

            // Matches the fieldset by its injection token and discards whatever items it had. The
            // matched item must be a FieldSetConfiguration, because the as-cast result is
            // dereferenced without a check.
            Fields.ChangeBy(x => x.InjectionToken == "COURSEREGISTRATIONOPTIONSINFO", x =>
            {
                var fieldSet = x as FieldSetConfiguration;
                // Builds five rows: the warning note, the reconcile button with its CSS class, the
                // two GPA flags, honors and weighted, and transcript and report. String entries
                // such as "InCollegeAdmissionGPA" name fields directly, while InGPA is built
                // explicitly so that it can carry a quick tip.
                fieldSet.Items = new List<LayoutFieldConfiguration>() {
                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                        FieldConfiguration.TemplateField(
                            "<p><span style='font-weight: bold; color: red; font-size: 22px'>Important Note:</span> " +
                            "The checkboxes below will not affect any students already registered*, " +
                            "<strong>only new students for the course from here on</strong>.<br /><br />" +
                            "<span>*How to edit students already registered:<br />" +
                            "To EDIT settings for <strong>INDIVIDUAL students</strong>, SELECT the student (from Registrations tab below) and edit the student.<br />" +
                            "To EDIT settings for <strong>ALL students</strong>, use the 'Reconcile Registrations' button instead" +
                            " (<icon class='icon-warning'></icon> use with caution!).</span></p>")
                    }),
                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                        FieldConfiguration.Button("ReconcileRegistrations")
                    })
                        .WithCssClass("tw-reconcile-registrations-course-view-info"),
                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                        FieldConfiguration.Auto("InGPA")
                            .WithQuickTip("Check this box if the course should count toward the standard GPA. " +
                                "The standard GPA includes courses that are academic and non-academic. " +
                                "To mark a course for the academic GPA, check the box next to 'Count Toward College Admission GPA' as well."),
                        "InCollegeAdmissionGPA"
                    }),
                    new Fast.Horizontal(new Fast.Fields.Horizontal() { "IsHonors", "IsWeighted" }),
                    new FH(new FFH() {"OnTranscript", "OnReport"} )
                };
                return fieldSet;
            });

            Fields.ChangeBy(x => x.InjectionToken == "BLOCKINFO", x =>
            {
                var fieldSet = x as FieldSetConfiguration;
                // The handlebars block appends the bold date range only when IsBlock is true. For
                // example, a block from 2 to 20 March reads "(Block course from 03/02/… to
                // 03/20/…)" in m/d/Y form.
                fieldSet.Label.Text = "Block Information{{#if IsBlock}} (<b>Block course from {{date BlockBeginDate 'm/d/Y'}}" +
                    " to {{date BlockEndDate 'm/d/Y'}}</b>){{/if}}";
                // The IsBlock checkbox stays visible, while the container holding the two dates
                // and the assessment note renders only while IsBlock equals true.
                fieldSet.Items = new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("IsBlock"),
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>() {
                            new FH(new FFH() {
                                FieldConfiguration.Auto("BlockBeginDate"),
                                FieldConfiguration.Auto("BlockEndDate")
                            }),
                            FieldConfiguration.TemplateField("<b>Assessment Periods for this Block Course can be managed in the tabs below. (Assessment Periods in this Course)</b>")
                        }).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "IsBlock",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.RenderOnlyIfTheseValues
                        })
                };
                return fieldSet;
            });

            Fields.ChangeBy(x => x.InjectionToken == "ASSESSMENTPERIODCONTAINER", x =>
            {
                var assessmentPeriodContainer = x as FieldSetConfiguration;
                // Setting Items to null leaves the assessment period fieldset with no items on the
                // edit form.
                assessmentPeriodContainer.Items = null;
                return assessmentPeriodContainer;
            });

            // The attendance row is added only when the client setting for what attendance is
            // taken for is anything other than "SCHOOLDAYONLY".
            if (ClientSettingBase<string, ClientSettings.AttendanceTakenFor>.GetValue() != "SCHOOLDAYONLY")
            {
                // Inserting before the first TabConfiguration places the row after the ordinary
                // fields and directly above the tabs. The button and text share the row in a 2:10
                // flex ratio. The text shows only when TodayOccurrenceID is empty, and the
                // button's Never rule keys on that same value being null.
                Fields.InsertBefore(x => x is TabConfiguration,
                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                        FieldConfiguration.Button("DailyAttendance")
                            .Flex(2)
                            .WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = "TodayOccurrenceID",
                                Value = null,
                                Type = DataAwareChangeTypeEnum.Never
                            }),
                        FieldConfiguration.TemplateField("{{#empty TodayOccurrenceID}}Attendance is not taken today.{{/empty}}")
                            .Flex(10)
                    }));
            }

            // When there is no tab group, every tab change below is skipped and only the field
            // changes above apply.
            var firstTabs = Fields.GetFirstTabs();
            if (firstTabs != null)
            {
                // Orders existing subview tabs by the listed view types before the removals and
                // insertions below.
                firstTabs.Items = firstTabs.Items.GetReorderedTabs(
                    typeof(RegistrationView),
                    typeof(AttendanceView),
                    typeof(ProgramJoinCourseView),
                    typeof(CourseJoinAssessmentPeriodView),
                    typeof(CourseJoinTeacherView),
                    typeof(EvaluationMatrixJoinView),
                    typeof(OccurrenceView),
                    typeof(RecurrenceRuleView),
                    typeof(MetaDataValueView)
                    );

                // Rebinds the Attendance subview with a fresh map, course ID to ParentID and
                // system class to ParentSystemClassID, and uses a date-form layout command. Any
                // map the base had set is replaced.
                firstTabs.Items.ChangeBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(AttendanceView),
                    x =>
                    {
                        var config = (x as SubviewConfiguration);
                        config.Map = new ParameterMap("SystemClassID", "ParentSystemClassID");
                        config.Map.Add("CourseID", "ParentID");
                        config.LayoutCommand = "FORPARENTLISTWITHDATEFORM";
                        return config;
                    }
                    );

                ///Remove the Occurrence tab.
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(OccurrenceView));
                // The Occurrence, RecurrenceRule and Registration tabs are removed here and
                // re-added further down with their own titles and layout commands. The re-added
                // tabs land at fixed positions rather than where the reorder put them.
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(RecurrenceRuleView));
                ///Remove the GradebookStudentProgressView tab.
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookStudentProgressView));
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(RegistrationView));
                ///Remove BlockScheduleView.
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(BlockScheduleView));

                // Each of the four insertions goes directly after GradebookView, so the last one
                // inserted ends up first. The result after the anchor is Course Documents, Student
                // Reflection, Gradebook, Student Assessment Snapshots.
                firstTabs.Items = firstTabs.Items.InsertAfter(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookView),
                    SubviewConfiguration.SimpleAsFit("Student Assessment Snapshots",
                        typeof(GradebookStudentProgressView.NiceView), "FORCOURSEFORPORTAL"));

                firstTabs.Items = firstTabs.Items.InsertAfter(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookView),
                    SubviewConfiguration.SimpleAsFit("Gradebook",
                        typeof(GradingView), "BYCOURSEEMBED"));

                firstTabs.Items = firstTabs.Items.InsertAfter(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookView),
                    SubviewConfiguration.SimpleAsFit("Student Reflection",
                        typeof(FeedbackReceiverView), "ForCourse"));

                firstTabs.Items = firstTabs.Items.InsertAfter(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookView),
                    SubviewConfiguration.
                        SimpleAsFit("Course Documents", typeof(DocumentJoinView), "FORPARENT")
                        .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID")
                    );

                // GradebookView serves only as the anchor for the four insertions above. It is
                // removed once they are placed.
                firstTabs.Items = firstTabs.Items.RemoveBy(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(GradebookView));

                // Unlike the assigning calls around it, InsertAt changes the tab list in place,
                // putting Registrations first.
                firstTabs.Items.InsertAt(0,
                    SubviewConfiguration.SimpleAsFit("Registrations",
                        typeof(RegistrationView), "FORCOURSE"));

                // Recurrence Rules goes just before the evaluation matrix tab. The next step
                // anchors on it, so these two statements must stay in this order.
                firstTabs.Items = firstTabs.Items.InsertBefore(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(EvaluationMatrixJoinView),
                    SubviewConfiguration.
                        SimpleAsFit("Recurrence Rules", typeof(RecurrenceRuleView), "FORCOURSE")
                        .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID")
                    );

                // Inserted before Recurrence Rules, which gives the sequence Occurrences,
                // Recurrence Rules, evaluation matrix.
                firstTabs.Items = firstTabs.Items.InsertBefore(
                    x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(RecurrenceRuleView),
                    SubviewConfiguration.
                        SimpleAsFit("Occurrences", typeof(OccurrenceView), "FORCOURSEOCCURRENCES")
                        .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID")
                    );

                // Renames these two tabs by view type, after all insertions, so the new titles
                // apply to the final tab set.
                firstTabs.Items.ChangeTabTitle(typeof(CourseJoinTeacherView), "Teaching this Course");
                firstTabs.Items.ChangeTabTitle(typeof(ProgramJoinCourseView), "In Programs");
            }

            return Fields;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The Title field receives focus when the edit form opens.
            layout.FocusPropertyName = "Title";
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewReports"));
            // At layout level, the programs tab is renamed "Programs Taking This Course", and the
            // evaluation matrix and person tabs are also adjusted here.
            layout.Items.ChangeTabTitle(typeof(ProgramJoinCourseView), "Programs Taking This Course");
            layout.Items.ChangeTabTitle(typeof(EvaluationMatrixJoinView), "Evaluation Matrixes");
            layout.Items.RemoveTab(typeof(CourseJoinPersonView));
            return layout;
        }

        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            // AddTo chains, so the returned list holds the original fields plus these three.
            // TodayOccurrenceID is what the attendance row's template and button rule read.
            return DataFields.AddTo("ParentSystemClassID")
                .AddTo("TodayOccurrenceID")
                .AddTo("OccurrenceSystemClassId");
        }

        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                // Reflection selects the New overload that takes two nullable Guids. GetMethod
                // returns null if no such overload exists.
                return MethodConfiguration.MethodInvoke(
                    typeof(Course.App).GetMethod("New", new Type[] { typeof(Guid?), typeof(Guid?) }));
            }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // These fields are carried in the new form's data, along with the block assessment
            // periods, for use by the New method or the form.
            layout.DataFields.Add("ProgramID");
            layout.DataFields.Add("ProgramGroupID");
            layout.DataFields.Add("AssessmentPeriodsForBlocks");
            // Swaps both save-new toolbar actions for their NoDirty variants. ChangePropertyName
            // returns the toolbar, which lets the two calls chain.
            layout.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveNewAndCloseNoDirty").ChangePropertyName("SaveNewAndContinue", "SaveNewAndContinueNoDirty");
            return layout;
        }
    }
}

/*
 * Builds the course admin view's grid, its edit and new forms, program-group variants of the edit
 * form and delete action, and a nested NiceView for showing, editing and spell-checking a course
 * description. The edit form starts from the new form's fields and adds a panel of subview tabs;
 * its extra data fields start from the new form's list and add audit and title fields. The
 * program-group variants copy an adjusted base configuration and then change its command. In
 * NiceView, each state's LayoutCommand string matches one of the forms declared after it, and the
 * HasDescription and CourseHeader members feed the template in the description message form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Linq;
using Galsanex.Common.Lib.Serialization;

namespace Galsanex.Platform.Application.Views
{
    #region COURSE
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, Platform.Application.Data.tw_Course, Guid>
    {
        public CourseView()
        {
        }

        public virtual LayoutConfiguration EditForProgramGroupForm
        {
            get
            {
                // RunAdjustment is applied to the edit form before anything changes, so this
                // variant keeps every adjustment made to the normal edit form. The program group
                // field is then removed from the copy. MarkFirstFocusField runs last so it only
                // considers the items that are left.
                var val = RunAdjustment(EditForm);
                val.LayoutCommand = "EDITFORPROGRAMGROUPFORM";
                val.Items.RemoveBy("ProgramGroupID");
                MarkFirstFocusField(val.Items);
                return val;
            }
        }

        public virtual ActionConfiguration DeleteForProgramGroup
        {
            get
            {
                // Starts from the adjusted Delete action and keeps its method. Only the command
                // and label change, so this action behaves like Delete under the
                // DELETEFORPROGRAMGROUP command with the label "Remove".
                var val = RunAdjustment(Delete);
                val.Command = "DELETEFORPROGRAMGROUP";
                val.Label.Text = "Remove";
                return val;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each ID column gets a width of 0 and sits next to its readable title column, for
                // example TermTitle at 120 and TermID at 0. The columns appear in the order they
                // are added.
                var fastList = new FastColumnList();
                fastList.Add("Title", 240);
                fastList.Add("CourseID", 0);
                fastList.Add("TermTitle", 120);
                fastList.Add("TermID", 0);
                fastList.Add("Description", 120);
                fastList.Add("DepartmentTitle", 120);
                fastList.Add("DepartmentID", 0);
                fastList.Add("CourseNumber", 120);
                fastList.Add("Credits", 120);
                fastList.Add("CourseTemplateTitle", 120);
                fastList.Add("CourseTemplateID", 0);
                fastList.Add("ProgramGroupTitle", 120);
                fastList.Add("ProgramGroupID", 0);
                fastList.Add("AutoRegister", 108);
                fastList.Add("OnTranscript", 108);
                fastList.Add("InGPA", 45);
                fastList.Add("OnReport", 72);
                return fastList;
            }
        }

        public override string GridLabelText
        {
            get { return "Courses"; }
        }

        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }

#region EDIT FORM
        public override string EditFormTitle
        {
            get { return "Edit Course: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // If OverrideNewFormItems is set, it is used as it is. Otherwise the adjusted new
                // form fields are used. Either way, any field added to the new form also shows up
                // on the edit form, ahead of the tab panel appended below.
                var val = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // This tab list is what AdjustEditFormItems reorders, trims and inserts into.
                // Those steps anchor on the GradebookView and EvaluationMatrixJoinView tabs, so
                // both must stay in this list. Most tabs map CourseID to ParentID and
                // SystemClassID to ParentSystemClassID. Block Schedules instead maps CourseID to
                // ClassID.
                val.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Registrations", typeof(RegistrationView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Evaluation Matrix", typeof(EvaluationMatrixJoinView), "FORPARENT")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Occurrences", typeof(OccurrenceView), "FORPARENT")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Recurrence Rules", typeof(RecurrenceRuleView), "FORPARENT")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Attendance", typeof(AttendanceView), "FORPARENTLIST")
                            .WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Programs", typeof(ProgramJoinCourseView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Teachers in this Course", typeof(CourseJoinTeacherView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Block Schedules using for Class", typeof(BlockScheduleView), "FORCOURSE")
                            .WithMap("CourseID", "ClassID"),
                        SubviewConfiguration.SimpleAsFit("People in this Course", typeof(CourseJoinPersonView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Gradebooks", typeof(GradebookView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Gradebook Student Progresses", typeof(GradebookStudentProgressView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Core Requirement Areas", typeof(CoreRequirementAreaJoinCourseView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Assessment Periods in this Course", typeof(CourseJoinAssessmentPeriodView), "FORCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Registrations", typeof(RegistrationView), "FORCOURSE"),
                        GetModifiableTab("CourseID"),
                    }
                });
                // The tab panel is the last item in the list. AdjustEditFormItems puts its daily
                // attendance row in front of the first TabConfiguration, which places that row
                // directly above this panel.
                return val;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The field is added only when it is not already present, so a name supplied by
                // the new form never appears twice. With the three new-form fields shown here, the
                // result has 3 + 12 = 15 entries. CourseTemplateTitle and TermTitle are read by
                // the templates that AdjustEditFormItems puts on the edit form.
                string[] val = NewFormAdditionalDataFields;
                var list = val.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("CourseTitle")) list.Add("CourseTitle");
                if (!list.Contains("CourseTemplateTitle")) list.Add("CourseTemplateTitle");
                if (!list.Contains("TermTitle")) list.Add("TermTitle");
                if (!list.Contains("ProgramGroupTitle")) list.Add("ProgramGroupTitle");
                if (!list.Contains("DepartmentTitle")) list.Add("DepartmentTitle");
                if (!list.Contains("MasterCourseTitle")) list.Add("MasterCourseTitle");
                if (!list.Contains("AssessmentGroupTitle")) list.Add("AssessmentGroupTitle");
                if (!list.Contains("CourseProgramOfStudyTitle")) list.Add("CourseProgramOfStudyTitle");
                val = list.ToArray();
                return val;
            }
        }

#endregion

#region NEW FORM
        public override string NewFormTitle
        {
            get { return "Add Course"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The order here is the order on both the new form and the edit form, because
                // EditFormFields is built from this list. AdjustEditFormItems looks up
                // CourseTemplateID and TermID by name, so renaming either field here breaks that
                // lookup.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CourseTemplateID"),
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("ProgramGroupID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("DepartmentID"),
                    FieldConfiguration.Auto("CourseNumber"),
                    FieldConfiguration.Auto("Credits"),
                    FieldConfiguration.Auto("AutoRegister"),
                    FieldConfiguration.Auto("OnTranscript"),
                    FieldConfiguration.Auto("InGPA"),
                    FieldConfiguration.Auto("IsHonors"),
                    FieldConfiguration.Auto("OnReport"),
                    FieldConfiguration.Auto("IgnoreOnSchedules"),
                    FieldConfiguration.Auto("HideGradebook"),
                    FieldConfiguration.Auto("HoursOfInstruction"),
                    FieldConfiguration.Auto("InCollegeAdmissionGPA"),
                    FieldConfiguration.Auto("MasterCourseID"),
                    FieldConfiguration.Auto("AssessmentEntryType"),
                    FieldConfiguration.Auto("IsBlock"),
                    FieldConfiguration.Auto("BlockBeginDate"),
                    FieldConfiguration.Auto("BlockEndDate"),
                    FieldConfiguration.Auto("AssessmentGroupID"),
                    FieldConfiguration.Auto("IsWeighted"),
                    FieldConfiguration.Auto("IsCollegePrep"),
                    FieldConfiguration.Auto("CourseProgramOfStudyID")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // EditFormAdditionalDataFields starts from this array, so any name added here is also
            // sent with the edit form.
            get { return new string[] { "CourseID", "ParentView", "SystemClassID" }; }
        }

#endregion
        public partial class NiceView : CourseView
        {
            /// <summary>
            /// The same Description value is rendered by the {{Description}} templates in
            /// ShowDescriptionForm and ShowDescriptionForAssociateForm. The text area is 25 as
            /// given to IsTextArea.
            /// </summary>
            [IsTextArea(25)]
            [DataField]
            [NiceName("Description")]
            [DoNotEncode]
            public override string Description { get; set; }

            /// <summary>
            /// The red note renders unless HasDescription is truthy. HasDecriptionMessageForm shows
            /// this member as its template field and includes HasDescription in its data fields, so
            /// the condition can be evaluated there.
            /// </summary>
            [TemplateField]
            public string CourseHeader
            {
                get
                {
                    return "{{#unless HasDescription}}<span style=\"color:#900\">No description entered.  Please enter a Course Description under the Description tab below</span>{{/unless}}";
                }
            }

            [DataField]
            public bool? HasDescription
            {
                get
                {
                    // String.IsNullOrEmpty decides the result. A null or "" description gives
                    // false and shows the note. A description of a single space gives true, so the
                    // note is hidden.
                    var description = base.GetFromTransformObject<string>("Description");
                    return (!String.IsNullOrEmpty(description));
                }
            }

            /// <summary>
            /// ShowDescriptionForAssociateForm shows the EditDescription button only while this
            /// value is "true". The value travels with the form because it is listed in that form's
            /// data fields.
            /// </summary>
            [DataField]
            public bool CanEdit
            {
                get;
                set;
            }

            /// <summary>
            /// Its LayoutCommand matches HasDecriptionMessageForm. It calls GetFull on Course.App.
            /// Unlike the other states in this class, it sets no ParameterMapping.
            /// </summary>
            public StateConfiguration HasDescriptionMessage
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "HASDESCRIPTIONMESSAGE",
                        LayoutCommand = "HASDESCRIPTIONMESSAGEFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetFull"),
                        OperatingOnTypes = new List<Type>(new[] { typeof(Course) })
                    };
                }
            }

            /// <summary>
            /// Maps CourseID to PrimaryKeyID for Course.App.Get. The layout command opens
            /// ShowDescriptionForm.
            /// </summary>
            public StateConfiguration ShowDescription
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "SHOWDESCRIPTION",
                        LayoutCommand = "SHOWDESCRIPTIONFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "Get"),
                        ParameterMapping = new ParameterMap("CourseID", "PrimaryKeyID"),
                        OperatingOnTypes = new List<Type>(new[] { typeof(Course) })
                    };
                }
            }

            /// <summary>
            /// Follows the same pattern as ShowDescription but loads through GetForAssociate. It
            /// pairs with the associate form, which carries CanEdit.
            /// </summary>
            public StateConfiguration ShowDescriptionForAssociate
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "SHOWDESCRIPTIONFORASSOCIATE",
                        LayoutCommand = "SHOWDESCRIPTIONFORASSOCIATEFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetForAssociate"),
                        ParameterMapping = new ParameterMap("CourseID", "PrimaryKeyID"),
                        OperatingOnTypes = new List<Type>(new[] { typeof(Course) })
                    };
                }
            }

            /// <summary>
            /// Both description forms call this state by its property name, through a toolbar
            /// action and a button. Renaming the property therefore breaks both. A selection is
            /// required, and the first row is selected automatically.
            /// </summary>
            public StateConfiguration EditDescription
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "EDITDESCRIPTION",
                        LayoutCommand = "EDITDESCRIPTIONFORM",
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                        Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "Get"),
                        ParameterMapping = new ParameterMap("CourseID", "PrimaryKeyID")
                    };
                }
            }

            public ActionConfiguration CheckSpelling
            {
                get
                {
                    return new ActionConfiguration
                    {
                        Command = "CHECKSPELLING",
                        Label = LabelConfiguration.TextAndIcon("Check Spelling", "tw-icon-book"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                        {
                            // The result always starts as Success, and only its Message differs
                            // between the two branches. The dictionary paths are resolved through
                            // HttpContext.Current, so this lambda needs a live request. For the
                            // unknown words "teh" and "recieve", the message becomes "Some words
                            // were unknown:<ul><li>teh</li><li>recieve</li></ul>".
                            var val = ValidationResultCollection.Success;
                            var text = p.GetValueOr<string>("Description", null);
                            string dic = System.Web.HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.dic");
                            string aff = System.Web.HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.aff");
                            var unknowns = SpellCheck.CheckSpelling(text, dic, aff);
                            if (unknowns.Count > 0)
                            {
                                var errors = new StringBuilder();
                                foreach (var unknown in unknowns)
                                {
                                    errors.AppendFormat("<li>{0}</li>", unknown);
                                }
                                val.Message = String.Format("Some words were unknown:<ul>{0}</ul>", errors.ToString());
                            }
                            else
                            {
                                val.Message = "OK:  No misspelled or unknown words were found!";
                            }
                            return val;
                        })
                    };
                }
            }

            public override ActionConfiguration Save
            {
                get
                {
                    // Takes the base Save action and sets SecureWith to null. SaveAndClose below
                    // does the same, so both save actions in NiceView carry no SecureWith value.
                    var save = base.Save;
                    save.SecureWith = null;
                    return save;
                }
            }

            public override ActionConfiguration SaveAndClose
            {
                get
                {
                    var save = base.SaveAndClose;
                    save.SecureWith = null;
                    return save;
                }
            }

            /// <summary>
            /// Opens CanvasView under the Canvas command. Unlike LaunchGrading, it sets no
            /// Selection configuration.
            /// </summary>
            public ViewLinkConfiguration Canvas
            {
                get
                {
                    return new ViewLinkConfiguration
                    {
                        ViewName = typeof(CanvasView),
                        Command = "Canvas",
                        Label = LabelConfiguration.TextAndIcon("Canvas", "tw-icon-advanced"),
                    };
                }
            }

            /// <summary>
            /// Uses the same GradingView and BYCOURSEEMBED command as the Gradebook tab that
            /// AdjustEditFormItems inserts. A selection is required, and the first row is selected
            /// automatically.
            /// </summary>
            public ViewLinkConfiguration LaunchGrading
            {
                get
                {
                    return new ViewLinkConfiguration
                    {
                        ViewName = typeof(GradingView),
                        Command = "BYCOURSEEMBED",
                        Label = LabelConfiguration.TextAndIcon("Gradebook", "tw-icon-advanced"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()

                    };
                }
            }

            public LayoutConfiguration HasDecriptionMessageForm
            {
                get
                {
                    // ListenForDataChanges lets the note refresh when the data changes.
                    // HasDescription must stay in DataFields, or the template in CourseHeader has
                    // no value to test.
                    return new FormConfiguration
                    {
                        LayoutCommand = "HASDESCRIPTIONMESSAGEFORM",
                        DataFields = new List<string> { "CourseID", "HasDescription" },
                        ListenForDataChanges = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("CourseHeader")
                        }
                    };
                }
            }

            public LayoutConfiguration ShowDescriptionForm
            {
                get
                {
                    // The toolbar entry "EditDescription" must match the state's property name, or
                    // the action has nothing to resolve. The form shows only the Description
                    // template, under the label "Course Description".
                    return new FormConfiguration
                    {
                        LayoutCommand = "SHOWDESCRIPTIONFORM",
                        DataFields = new List<string> { "CourseID", "Description" },
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Course Description"),
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action("EditDescription"),
                        },
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField(@"{{Description}}")
                        }
                    };
                }
            }

            public LayoutConfiguration ShowDescriptionForAssociateForm
            {
                get
                {
                    // The edit button's visibility follows CanEdit, which is listed in this form's
                    // data fields. The description renders below the button's container.
                    return new FormConfiguration
                    {
                        LayoutCommand = "SHOWDESCRIPTIONFORASSOCIATEFORM",
                        DataFields = new List<string> { "CourseID", "Description", "CanEdit" },
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Course Description"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Button("EditDescription").WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "CanEdit",
                                    Value = "true",
                                    Type = DataAwareChangeTypeEnum.Visibility
                                }),
                            }),
                            FieldConfiguration.TemplateField(@"{{Description}}"),
                        }
                    };
                }
            }
            public StateConfiguration EditForAssociate
            {
                get
                {
                    // Copies the Edit state, so this state keeps Edit's method and selection and
                    // changes only the command and layout command.
                    var edit = Edit;
                    edit.Command = "EDITFORASSOCIATE";
                    edit.LayoutCommand = "EDITFORASSOCIATEFORM";
                    return edit;
                }
            }
        }

    }


    #endregion
}

/*
 * Defines the student portal, whose MAIN state loads the logged-in student and shows a tab strip
 * through the base portal form, gated on the STUDENT application role. The same class serves
 * further states: VIEW loads a person's most recent student record into a tabbed profile, and
 * ASSIGNMENTCALENDAR finds the student's active term within the current super term to drive a term
 * picker and calendar. STUDENTASSESSMENTSREADONLY renders an assessment report as nested read-only
 * lists. Each state's LayoutCommand matches the form property carrying that same layout name, and
 * the toolbars name the Close and AddNewContact properties.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class StudentPortalView : PortalViewBase
    {
        [DataField]
        public Guid StudentID { get; set; }
        [DataField]
        public string PersonTitle { get; set; }
        
        /// <summary>
        /// Fixed code; the setter stores on the base but this getter ignores it. The base form
        /// looks the snippet up and shows its HTML above the header only when the snippet exists
        /// and is active.
        /// </summary>
        public override string IntroSnippetCode
        {
            get { return "portal.student.intro"; }
            set { base.IntroSnippetCode = value; }
        }

        /// <summary>
        /// Makes the base MainForm set ForceLaunchTarget on the whole tab strip.
        /// </summary>
        public override bool ForceLaunchTarget
        {
            get { return true; }
        }

        [DataField]
        public string FirstName { get; set; }
        [DataField]
        public string LastName { get; set; }
        [DataField]
        public Guid PersonID { get; set; }
        [DataField]
        public string Title { get; set; }


        /// <summary>
        /// A new list is built on each read, and the base form instantiates every listed type to
        /// check roles. The first tab targets this class with ASSIGNMENTCALENDAR, the
        /// AssignmentCalendar state below; because this class secures with STUDENT, that tab
        /// appears only when the portal roles include STUDENT. Two tabs share
        /// FeedbackCourseProviderPortalView and differ only in command.
        /// </summary>
        public override List<PortalItem> TopTabs
        {
            get
            {
                return new List<PortalItem> 
                { 
                    new PortalItem(new Guid("757FB052-9A2C-4690-897C-C05F7F735F50"), "Assignments Calendar", typeof(StudentPortalView), "ASSIGNMENTCALENDAR"),
                    new PortalItem(new Guid("347A32A2-1B2B-47B1-853D-F368CF49DCFF"), "Reports", typeof(DocumentView.NiceView), "STUDENTREPORTSFORSTUDENT"),
                    new PortalItem(new Guid("AAB367F9-ADD8-471C-A99E-782E3DA7777A"), "Assessment Snapshots", typeof(GradebookStudentProgressView.NiceView), "FORSTUDENT"),
                    new PortalItem(new Guid("FCF6CD73-519A-471A-8C77-3803EA54B738"), "Your Courses", typeof(StudentView.NiceView), "MYCOURSES"),
                    new PortalItem(new Guid("48FF3E60-6E70-4DD5-A9D2-F761BCAE5A52"), "School Directory", typeof(SchoolDirectoryView), "MAIN"),
                    new PortalItem(new Guid("B5E5C00A-0545-4B48-B49E-3D70FE149288"), "Student Reflection", typeof(FeedbackCourseProviderPortalView), "Main"),
                    new PortalItem(new Guid("92B3B1ED-4ADA-4D20-A374-FF86C2E39539"), "Student Program Reflection", typeof(FeedbackCourseProviderPortalView), "MainForProgram")
                };
            }
        }

        /// <summary>
        /// Nullable so the term can be blank; AssignmentCalendar fills it, the picker offers terms
        /// from ActiveTermsForStudentPortalPickList in selection mode, and a blank value hides the
        /// calendar subview in AssignmentCalendarForm.
        /// </summary>
        [DataField]
        [NiceName("View Courses in Term")]
        [PicklistField(PicklistName=typeof(ActiveTermsForStudentPortalPickList),Mode=PicklistMode.Selection)]
        public Guid? TermID { get; set; }      

        /// <summary>
        /// AssessmentPeriods and Matrices are among the fields named by
        /// StudentAssessmentsReadOnlyForm.
        /// </summary>
        [DataField]
        public List<AssessmentPeriod> AssessmentPeriods { get; set; }
        [DataField]
        public List<EvaluationMatrixJoin.Full> Matrices { get; set; }
        [DataField]
        public List<RegistrationJoinAssessmentPeriod.Full> RegistrationJoinAssessments { get; set; }

        /// <summary>
        /// Recomputed from a fresh Person on every read; the empty setter discards any assigned
        /// value, so the field always reports the Person system class id. ViewForm lists it among
        /// its data fields.
        /// </summary>
        [DataField]
        public int ParentSystemClassID
        {
            get { return new Person().GetSystemClassId(); }
            set { }
        }


        /// <summary>
        /// Fields sent to the main form; PersonTitle must be here because TopTemplate renders it.
        /// </summary>
        public override List<string> DataFields
        {
            get { return new List<string> { "StudentID", "PersonTitle" }; }
        }

        /// <summary>
        /// The MAIN state's record is whatever Student.App.GetLoggedIn returns, supplying StudentID
        /// and PersonTitle for the main form.
        /// </summary>
        public override MethodConfiguration MainItemMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Student.App), "GetLoggedIn");
            }
        }

        /// <summary>
        /// Handlebars-style placeholder filled from the PersonTitle data field.
        /// </summary>
        public override string TopTemplate
        {
            get
            {
                return "<h4>{{PersonTitle}}</h4>";
            }
        }

        /// <summary>
        /// Checked against the portal roles both for showing this view as a tab and for swapping
        /// the header for a login prompt. MustHaveRole is null, so no membership role is required.
        /// </summary>
        public override string SecureWithApplicationRole
        {
            get { return "STUDENT"; }
        }
        public override string MustHaveRole { get { return null; } }

        public StateConfiguration View
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "VIEW",
                    LayoutCommand = "VIEWFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // PersonID comes from the state parameters and defaults to null when
                        // absent.
                        var personId = p.GetValueOr<Guid?>("PersonID", null);
                        // Fails early rather than querying with no person.
                        if (personId == null) throw new Exception("View Student requires a PersonID.");
                        // A person may have several student records; only the most recent one is
                        // loaded.
                        var student = Student.App.GetMostRecentForPerson(personId.Value);
                        // Throws when no student record is found, e.g. after the record was
                        // deleted.
                        if (student == null) throw new Exception("A Student record for this person no longer exists!");
                        return student;
                    })
                };
            }
        }

        /// <summary>
        /// VIEW, STUDENTASSESSMENTSREADONLY and ASSIGNMENTCALENDAR each pair a Command with a
        /// LayoutCommand that names its form. Here a selected record is required before
        /// StudentPortal.GetAssessmentPeriodReport is called.
        /// </summary>
        public StateConfiguration StudentAssessmentsReadOnly
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "STUDENTASSESSMENTSREADONLY",
                    LayoutCommand = "STUDENTASSESSMENTSREADONLYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Objects.Portals.Students.StudentPortal), "GetAssessmentPeriodReport"),
                    Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        public StateConfiguration AssignmentCalendar
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ASSIGNMENTCALENDAR",
                    LayoutCommand = "ASSIGNMENTCALENDARFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The current super term is a client-wide setting; a null value means it
                        // has not been configured.
                        var superTermId = ClientSettings.CurrentSuperTerm.GetValue();
                        // Without a super term there is no term to look up, so the state fails
                        // instead of showing an empty calendar.
                        if (superTermId == null) throw new Exception("The Current Super Term is not set, so I cannot display assignments.");
                        // Finds the term within that super term in which the logged-in student is
                        // active; may be null.
                        var studentTerm = Term.App.GetActiveForLoggedInStudent(superTermId.Value);

                        // Only TermID is returned; when no active term exists it is null, which
                        // keeps the calendar subview hidden until the student picks a term.
                        return new
                        {
                            TermID = studentTerm == null ? null : (Guid?)studentTerm.TermID
                        };
                    })
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Referenced by name from the toolbars of ViewForm and
                // StudentAssessmentsReadOnlyForm.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }


        /// <summary>
        /// Referenced by the ViewForm toolbar; opens ContactView with NEWFORPERSONFULLFORPORTAL,
        /// needs a selected record and picks the first one automatically.
        /// </summary>
        public ViewLinkConfiguration AddNewContact
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ContactView),
                    Command = "NEWFORPERSONFULLFORPORTAL",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("New Contact", "tw-icon-addnew")
                };
            }
        }

        public LayoutConfiguration ViewForm
        {
            get
            {                
                // Three profile tabs, each with its own fixed GUID and view command; the
                // Information tab gets an extra CSS class for its embedded quick view.
                var innerMenu = new List<LayoutFieldConfiguration>
                {    
                    SubviewConfiguration.WithPortalTab(new Guid("E57EE948-3DE5-40E3-AF4D-E86777D9751C"), null, "Information", typeof(PersonView), "QUICKVIEWFOREMBEDFORPORTAL").WithCssClass("tw-for-embed-for-portal-quickview-wrapper"),
                    SubviewConfiguration.WithPortalTab(new Guid("D63D422B-6C8E-438F-A8CD-EE9C01B6075A"), null, "Health Info", typeof(HealthInfoView.NiceView), "FORSTUDENT"),
                    SubviewConfiguration.WithPortalTab(new Guid("99D71F93-202E-4C6B-BE47-2847A79E1B88"), null, "Other Contacts", typeof(ContactView),"FORSTUDENTFORPORTAL"),
                };

                // Appended after the initializer, so Course Calendar is always the last tab.
                innerMenu.Add(SubviewConfiguration.WithPortalTab(new Guid("E6C8449E-E7E2-4713-9C4C-A973E48231D0"), null, "Course Calendar", typeof(StudentCalendar), "POPULATE"));


                // Title and header label come from PersonTitle; PersonID and ParentSystemClassID
                // travel with the form next to StudentID.
                return new FormConfiguration
                {
                    LayoutCommand = "VIEWFORM",
                    Label = LabelConfiguration.TextOnly("Student: {{PersonTitle}}"),
                    DataFields = new List<string>
                    {
                        "StudentID","PersonID","PersonTitle","ParentSystemClassID"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("AddNewContact")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new TabConfiguration
                        {
                            Items = innerMenu
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Read-only report layout nested four levels deep: the course description, then each
        /// assessment period with its title, then that period's registration assessments (or "No
        /// assessments for this period."), each showing its narratives and its evaluation matrices.
        /// Every matrix item repeats one layout for itself and for each of its SubItems.
        /// </summary>
        public LayoutConfiguration StudentAssessmentsReadOnlyForm
        {
            get
            {
                // IgnoreDirty plus disabled radio groups keep the report read-only, while
                // ListenForDataChanges lets it refresh. Narratives of type GRID render in a
                // monospaced span and all others in a plain span, because equal and notEqual make
                // exactly one branch apply. The scale key appears only when ScaleItems is
                // non-empty and lists each abbreviation with its description or a blank, plus any
                // title in parentheses. Each item's radio group lists ScaleItems by Abbreviation,
                // marks the chosen scale item and shows only when UseScale is "true"; its
                // description line shows only when UseDescription is "true".
                return new FormConfiguration
                {
                    LayoutCommand = "STUDENTASSESSMENTSREADONLYFORM",
                    DataFields = new List<string> { "CourseID", "Description", "AssessmentPeriods","Title","TermTitle", "Matrices" },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("{{Title}} ({{TermTitle}})"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<b>Class Description</b>: {{Description}}"),
                        new InlineListConfiguration
                        {
                            DontAttachDefaultStyles=true,
                            PropertyName = "AssessmentPeriods",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("<h3>{{AssessmentPeriodTypeTitle}}</h3>"),
                                new InlineListConfiguration
                                {
                                    EmptyTemplate = "No assessments for this period.",
                                    DontAttachDefaultStyles=true,
                                    PropertyName="RegistrationJoinAssessments",
                                    ListItemStyles=new Dictionary<string,string> 
                                    {
                                        {"margin-bottom","10px"},
                                        {"border-bottom", "solid 1px #666"}
                                    },
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<h5>{{StudentTitle}}: <i>{{AssessmentTitle}}</i></h5>"),                                        
                                        new InlineListConfiguration
                                        {
                                            ListItemStyles=new Dictionary<string,string>
                                            {
                                                {"margin-bottom","5px"},
                                                {"margin-left","10px"}
                                            },
                                            DontAttachDefaultStyles=true,
                                            PropertyName="AssessmentNarratives",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("{{#equal AssessmentNarrativeTypeCode 'GRID'}}<span class=\"\" style=\"font-family:courier\">{{NarrativeText}}</span>{{/equal}}{{#notEqual AssessmentNarrativeTypeCode 'GRID'}}<span>{{NarrativeText}}</span>{{/notEqual}}")
                                            }
                                        },
                                        new InlineListConfiguration
                                        {
                                           PropertyName="Matrices",
                                           Items = new List<LayoutFieldConfiguration>
                                           {
                                                FieldConfiguration.TemplateField("<h4>{{EvaluationMatrixTitle}}</h4>"),
                                                FieldConfiguration.TemplateField("{{#notEmpty ScaleItems}}Scale Key:<br/>{{#each ScaleItems}}{{Abbreviation}}{{#if Description}}: {{Description}} {{else}}&nbsp;{{/if}}{{#notEmpty Title}} ({{Title}}) {{/notEmpty}}<br/>{{/each}}{{/notEmpty}}"),
                                               new InlineListConfiguration
                                               {
                                                    PropertyName="EvaluationMatrixItems",
                                                    DontAttachDefaultStyles=true,
                                                    ListItemStyles=new Dictionary<string, string>
                                                    {
                                                        {"border", "solid 1px #555"},
                                                        {"border-radius","4px"},
                                                        {"padding", "10px"},
                                                        {"margin-bottom","10px"}
                                                    },
                                                    Items = new List<LayoutFieldConfiguration>
                                                    {
                                                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                                                            FieldConfiguration.TemplateField("<div style=\"padding-left: 5px; font-size: 1.1em\">{{Title}}</div>").Flex(6),
                                                            FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration { 
                                                                Disabled = true,
                                                                GetItemsFromPropertyName="ScaleItems",
                                                                GetItemsTextPropertyName="Abbreviation",
                                                                GetItemsValuePropertyName="EvaluationMatrixScaleItemID",
                                                                DataAwareness = new DataAwareChangeConfiguration {PropertyName="UseScale", Type=DataAwareChangeTypeEnum.Equals, Value = "true"}}).Flex(7)}),
                                                        FieldConfiguration
                                                        .TemplateField("Description: {{AnswerDescription}}")
                                                        .WithDataAwareness
                                                        (
                                                            new DataAwareChangeConfiguration {PropertyName="UseDescription", Type = DataAwareChangeTypeEnum.Equals, Value="true"}
                                                        ),
                                                       new InlineListConfiguration
                                                       {
                                                          PropertyName="SubItems",
                                                          DontAttachDefaultStyles=true,
                                                          ListItemStyles=new Dictionary<string, string>
                                                          {
                                                              {"border", "solid 1px #555"},
                                                              {"border-radius","4px"},
                                                              {"padding", "10px"},
                                                              {"margin-bottom","10px"}
                                                          },
                                                          Items = new List<LayoutFieldConfiguration>
                                                          {
                                                              ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                                                            FieldConfiguration.TemplateField("<div style=\"padding-left: 5px; font-size: 1.1em\">{{Title}}</div>").Flex(6),
                                                            FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration { 
                                                                Disabled = true,
                                                                GetItemsFromPropertyName="ScaleItems",
                                                                GetItemsTextPropertyName="Abbreviation",
                                                                GetItemsValuePropertyName="EvaluationMatrixScaleItemID",
                                                                DataAwareness = new DataAwareChangeConfiguration {PropertyName="UseScale", Type=DataAwareChangeTypeEnum.Equals, Value = "true"}}).Flex(7)}),
                                                        FieldConfiguration
                                                        .TemplateField("Description: {{AnswerDescription}}")
                                                        .WithDataAwareness
                                                        (
                                                            new DataAwareChangeConfiguration {PropertyName="UseDescription", Type = DataAwareChangeTypeEnum.Equals, Value="true"}
                                                        )

                                                          }
                                                       }
                                                    }
                                                }
                                           }
                                        }
                                    }
                                }
                            }                            
                        }
                    }
                };
            }
        }


        /// <summary>
        /// Term picker above a calendar subview; the subview stays hidden until TermID is non-blank
        /// and is then loaded with POPULATE.
        /// </summary>
        public LayoutConfiguration AssignmentCalendarForm
        {
            get
            {
                // TermID is the only data field, matching the single value returned by the
                // AssignmentCalendar state.
                return new FormConfiguration
                {
                    LayoutCommand = "ASSIGNMENTCALENDARFORM",
                    DataFields = new List<string>
                    {
                        "TermID"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("TermID"),
                        SubviewConfiguration
                        .Simple("null", typeof(StudentAssignmentCalendar), "POPULATE")
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "TermID",
                            Type = DataAwareChangeTypeEnum.IsNotBlank
                        })
                    }
                };
            }
        }
    }
}

/*
 * Defines the student portal screens for writing and reviewing reflections, where a
 * FeedbackReceiver carries a prompt attached to a course or program and a FeedbackProvider holds
 * one student's answer to it. Main and MainForProgram list the logged-in student's prompts in
 * grids. EditProviderPortal opens the selected row for writing, and SaveNewProviderFeedback and
 * CheckSpelling act on that text. AddNewProviderForReceiverEdit with SaveAndClose attaches another
 * person's student record to a prompt, and ViewProviderResponse shows a stored reflection
 * read-only. Each state names its layout through LayoutCommand, and values move between states,
 * forms and actions in the parameter bag p under keys that match the DataField property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Holds no state of its own beyond the bound field values; each state, action and layout
    /// property builds a fresh configuration object on every get.
    /// </summary>
    public class FeedbackCourseProviderPortalView : ViewConfiguration
    {

        /// <summary>
        /// Shown in the last visible grid column (width 50) of both list forms.
        /// </summary>
        [DataField]
        public string TermTitle { get; set; }

        /// <summary>
        /// Candidate people are fetched by Ajax with the current CourseID passed as the dynamic
        /// property; SaveAndClose turns the chosen person into a student record and requires this
        /// to be set.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(FeedbackNewProviderPersonIDForCoursePickList), Mode = PicklistMode.AjaxWithDynamicProperty, DynamicPropertyName = "CourseID")]
        public Guid NewProviderPersonID { get; set; }

        /// <summary>
        /// Key of the prompt a reflection answers; AddNewProviderForReceiverEdit,
        /// EditProviderPortal, SaveAndClose and SaveNewProviderFeedback each stop when it is
        /// missing.
        /// </summary>
        [DataField]
        public Guid FeedbackReceiverID { get; set; }

        [DataField]
        public FeedbackReceiver FeedbackReceiver { get; set; }

        /// <summary>
        /// Stored as an ID but displayed through the Teacher's TeacherTitle.
        /// </summary>
        [DataField, NiceName("Teacher"), ForeignKey(typeof(Teacher), DisplayPropertyName = "TeacherTitle")]
        public Guid TeacherID { get; set; }

        [DataField]
        public string TeacherTitle { get; set; } 

        /// <summary>
        /// Null means no reflection exists yet for the prompt, which decides whether
        /// SaveNewProviderFeedback creates or updates a record and whether ViewProviderResponse can
        /// show anything.
        /// </summary>
        [DataField]
        public Guid FeedbackProviderID { get; set; }

        /// <summary>
        /// Course choices come from an Ajax picklist keyed on CourseID as its own dynamic property.
        /// </summary>
        [DataField, NiceName("Course"), PicklistField(PicklistName = typeof(FeedbackCoursePickList), Mode = PicklistMode.AjaxWithDynamicProperty, DynamicPropertyName = "CourseID")]
        public Guid? CourseID { get; set; }

        [DataField, NiceName("Academic School Year"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.AjaxWithDynamicProperty)]
        public Guid? SuperTermID { get; set; }

        /// <summary>
        /// The program picklist is requested with the selected SuperTermID as its dynamic property,
        /// so the year is chosen before the program.
        /// </summary>
        [DataField, NiceName("Program"), PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.AjaxWithDynamicProperty, DynamicPropertyName = "SuperTermID")]
        public Guid? ProgramID { get; set; }


        /// <summary>
        /// Marked DoNotEncode, so the HTML written in the editor is placed as-is into the templates
        /// that show {{Inquiry}}.
        /// </summary>
        [DataField, NiceName("Student Reflection Prompt"), IsHtmlEditor, Sortable, DoNotEncode]
        public string Inquiry { get; set; }

        /// <summary>
        /// Stored as an ID but displayed through the Person's PersonTitle.
        /// </summary>
        [DataField, NiceName("Person"), ForeignKey(typeof(Person), DisplayPropertyName = "PersonTitle")]
        public Guid PersonID { get; set; }

        [DataField, NiceName("Person")]
        public string PersonTitle { get; set; }

        [DataField, NiceName("Course Name"), Sortable]
        public string CourseTitle { get; set; }

        /// <summary>
        /// Also DoNotEncode; ViewProviderResponse HTML-encodes the text itself before putting it in
        /// p, while EditProviderPortal passes the stored text to the text area unchanged.
        /// </summary>
        [DataField, NiceName("Student Reflection"), IsTextArea, DoNotEncode]
        public string Feedback { get; set; }

        [DataField, NiceName("First Name"), Sortable]
        public string FirstName { get; set; }

        [DataField, NiceName("Last Name"), Sortable]
        public string LastName { get; set; }

        /// <summary>
        /// ViewProviderResponse fills this lower-case pair, not FirstName/LastName, and its
        /// template reads {{Firstname}} and {{Lastname}}.
        /// </summary>
        [DataField, NiceName("First Name"), Sortable]
        public string Firstname { get; set; }

        [DataField, NiceName("Last Name"), Sortable]
        public string Lastname { get; set; }

        /// <summary>
        /// Read by the ViewProviderResponseForm heading only inside an #exists block, so the
        /// bracketed ID appears only when a value is present; ViewProviderResponse itself does not
        /// set it.
        /// </summary>
        [DataField, NiceName("StudentID")]
        public string StudentIdentification { get; set; }

        /// <summary>
        /// Carried in both grids as a zero-width column next to the coloured StatusBool column.
        /// </summary>
        [DataField, Sortable]
        public string Status { get; set; }

        [DataField, NiceName("Course Name")]
        public string Title { get; set; }

        [DataField, NiceName("Assessment Period"), Sortable]
        public string AssessmentPeriodTitle { get; set; }

        /// <summary>
        /// The grid shows true as green "Done" and false as red "Not Done" through the BoolDisplay
        /// HTML.
        /// </summary>
        [DataField, NiceName("Status"), BoolDisplay("<span style=\"Color:Green\">Done</span>", "<span style=\"Color:Red\">Not Done</span>", "Unknown"), Sortable]
        public bool StatusBool { get; set; }

        /// <summary>
        /// Labelled "Grade" on screen; AddNewProviderForReceiverEdit fills it when the prompt
        /// belongs to a Program.
        /// </summary>
        [DataField, NiceName("Grade")]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// Course list state: returns the provider rows for the logged-in person's student record,
        /// shaped for MainForm's grid and narrowed by the grid's query modifiers (sorting and
        /// filtering).
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "Main",
                    LayoutCommand = "MainForm",
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackProvider) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The list depends on who is signed in, so the state refuses to run
                        // without a session person.
                        Person person = Person.App.GetLoggedInPerson();
                        if (person == null)
                        {
                            throw new Exception("No Logged In Person");
                        }
                        // A person may map to several student records; only the first one returned
                        // is used.
                        Student.Full student = Student.App.GetByPersonID(person.PersonID).FirstOrDefault();
                        var shapes = FeedbackProvider.App.GetProviderShapeForPortalCourse(student.StudentID, p.GetQueryModifiers());
                        return shapes;
                    })
                };
            }
        }

        /// <summary>
        /// Prepares the form for attaching a new provider; it selects nothing and only adds a title
        /// for the prompt's parent to p.
        /// </summary>
        public StateConfiguration AddNewProviderForReceiverEdit
        {
            get
            {
                return new StateConfiguration()
                {

                    Command = "AddNewProviderForReceiverEdit",
                    LayoutCommand = "AddNewProviderForReceiverEditForm",
                    Selection = SelectionConfiguration.AbsolutelyNothing(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The receiver ID is read from p rather than from a selection, because
                        // this state's Selection is AbsolutelyNothing.
                        Guid? FeedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID", null);
                        if(FeedbackReceiverID == null)
                        {
                            throw new Exception("Student has not provided Feedback yet.");
                        }
                        FeedbackReceiver fb = FeedbackReceiver.App.Get(FeedbackReceiverID.Value);
                        // The parent type is identified by comparing system class IDs with those
                        // of blank Course and Program instances; a parent of any other type leaves
                        // both titles unset.
                        if(fb.ParentSystemClassID == new Course().GetSystemClassId())
                        {
                            Course course = Course.App.Get(fb.ParentID);
                            // Written under CourseTitle so the {{CourseTitle}} template in
                            // AddNewProviderForReceiverEditForm can show it.
                            p["CourseTitle"] = course.Title;
                        } else if (fb.ParentSystemClassID == new Program().GetSystemClassId())
                        {
                            Program course = Program.App.Get(fb.ParentID);
                            p["ProgramTitle"] = course.Title;
                        }
                        return p;
                    })

                };
            }
        }

        /// <summary>
        /// Read-only view of a stored reflection; it needs a selected row carrying
        /// FeedbackProviderID.
        /// </summary>
        public StateConfiguration ViewProviderResponse
        {
            get
            {
                return new StateConfiguration()
                {

                    Command = "ViewProviderResponse",
                    LayoutCommand = "ViewProviderResponseForm",
                    Selection = SelectionConfiguration.IsRequired(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? FeedbackProviderID = p.GetValueOr<Guid?>("FeedbackProviderID", null);

                        // A missing reflection is returned as a validation result keyed "Provider"
                        // rather than thrown, so it comes back as a field message instead of an
                        // exception.
                        if(FeedbackProviderID == null)
                        {
                            ValidationResultCollection fail = new ValidationResultCollection();
                            fail.AddResult("Provider", "Student has not provided a response");
                            return fail;
                        }

                        FeedbackProvider provider = FeedbackProvider.App.Get(FeedbackProviderID.Value);
                        // Encoded here because the Feedback field is DoNotEncode and the template
                        // inserts {{Feedback}} directly into a paragraph.
                        p["Feedback"] = System.Web.HttpUtility.HtmlEncode(provider.Feedback);
                        // The author's name comes from the provider's student record and then its
                        // person.
                        Student student = Student.App.Get(provider.StudentID);
                        Person person = Person.App.Get(student.PersonID);
                        p["Firstname"] = person.Firstname;
                        p["Lastname"] = person.Lastname;

                        return p;
                    })

                };
            }
        }

        /// <summary>
        /// Opens the selected prompt for writing; the grids wire it to both the toolbar button and
        /// double-click.
        /// </summary>
        public StateConfiguration EditProviderPortal
        {
            get
            {
                return new StateConfiguration()
                {

                    Command = "EditProviderPortal",
                    LayoutCommand = "EditProviderPortalForm",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // An existing reflection is loaded first so the text area starts with the
                        // saved text; for an unanswered prompt the Feedback key is left as it came
                        // in.
                        Guid? FeedbackProviderID = p.GetValueOr<Guid?>("FeedbackProviderID", null);
                        if (FeedbackProviderID != null)
                        {
                            FeedbackProvider provider = FeedbackProvider.App.Get(FeedbackProviderID.Value);
                            p["Feedback"] = provider.Feedback;
                        }
                        // The receiver is checked after the optional load, so a row without a
                        // receiver fails here even if a provider was found.
                        Guid? FeedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID", null);
                        if (FeedbackReceiverID == null)
                        {
                            throw new Exception("Please select a prompt to edit");
                        }
                        return p;
                    })

                };
            }
        }

        /// <summary>
        /// Program list state: same flow as Main, but rows come from GetForPortalProgram and feed
        /// MainForProgramForm.
        /// </summary>
        public StateConfiguration MainForProgram
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MainForProgram",
                    LayoutCommand = "MainForProgramForm",
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackProvider) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Person person = Person.App.GetLoggedInPerson();
                        if (person == null)
                        {
                            throw new Exception("No Logged In Person");
                        }
                        // As in Main, only the first student record for the person is used.
                        Student.Full student = Student.App.GetByPersonID(person.PersonID).FirstOrDefault();
                        var shapes = FeedbackProvider.App.GetForPortalProgram(student.StudentID, p.GetQueryModifiers());
                        return shapes;
                    })
                };
            }
        }

        /// <summary>
        /// Shared close action labelled "Cancel", offered on every form below.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Attaches the chosen person's student to the prompt as a provider, reusing an existing
        /// provider record when there is one.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveAndClose",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver), typeof(FeedbackProvider) },
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both the person and the receiver must be present; either missing stops
                        // the save with an exception.
                        Guid? NewProviderPersonID = p.GetValueOr<Guid?>("NewProviderPersonID", null);
                        if (NewProviderPersonID == null)
                        {
                            throw new Exception("No person selected");
                        }
                        // The first student record of the chosen person becomes the provider.
                        Student.Full student = Student.App.GetByPersonID(NewProviderPersonID.Value).FirstOrDefault();
                        Guid? FeedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID", null);
                        if (FeedbackReceiverID == null)
                        {
                            throw new Exception("No FeedbackReceiverID");
                        }

                        // Filters the student's providers to the current prompt; the ID is passed
                        // as a string with its type named "System.Guid".
                        QueryModifier qmod = new QueryModifier();
                        qmod.AddColumnFilter(new ColumnFilter("FeedbackReceiverID", "System.Guid", FeedbackReceiverID.Value.ToString()));

                        // Example: if the same student is added to the same prompt twice, the
                        // second save finds the first record here and only sets Active to true
                        // instead of creating a second row.
                        var currentProvider = FeedbackProvider.App.GetByStudentID(student.StudentID, qmod).FirstOrDefault();
                        if(currentProvider != null)
                        {
                            currentProvider.Active = true;
                            return FeedbackProvider.App.Update(currentProvider);
                        }
                        else
                        {
                            // No record exists yet, so a new one is built for the student and tied
                            // to the receiver before saving.
                            FeedbackProvider provider = FeedbackProvider.App.NewWithStudentID(student.StudentID);
                            provider.FeedbackReceiverID = FeedbackReceiverID.Value;
                            return FeedbackProvider.App.Update(provider);
                        }
                    })

                };
            }
        }

        /// <summary>
        /// Saves the text from EditProviderPortalForm, creating the reflection on first save and
        /// updating it later.
        /// </summary>
        public ActionConfiguration SaveNewProviderFeedback
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveNewProviderFeedback",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackProvider) },
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts as Success and is replaced by the result of Update on any path
                        // that saves.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        Guid? FeedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID", null);
                        if (FeedbackReceiverID == null)
                        {
                            throw new Exception("No FeedbackReceiverID");
                        }
                        // The student ID must arrive in p with the form data; this action does not
                        // look it up from the session.
                        Guid? StudentID = p.GetValueOr<Guid?>("StudentID", null);
                        if (StudentID == null)
                        {
                            throw new Exception("No StudentID");
                        }
                        // Only a null value is rejected with the "Reflection" message; an empty
                        // string passes on to Update.
                        string Feedback = p.GetValueOr<string>("Feedback", null);
                        if(Feedback == null)
                        {
                            vrc.AddResult("Reflection", "Please provide reflection");
                            return vrc;
                        }
                        Guid? FeedbackProviderID = p.GetValueOr<Guid?>("FeedbackProviderID", null);
                        // With no provider ID, a new record is made from the receiver and given
                        // the text and student.
                        if (FeedbackProviderID == null)
                        {
                            FeedbackProvider provider = FeedbackProvider.App.NewWithFeedbackReceiverID(FeedbackReceiverID.Value);
                            provider.Feedback = Feedback;
                            provider.StudentID = StudentID.Value;
                            vrc = FeedbackProvider.App.Update(provider);
                            return vrc;
                        }
                        else
                        {
                            // An existing record only has its text replaced; its student is not
                            // changed.
                            FeedbackProvider provider = FeedbackProvider.App.Get(FeedbackProviderID.Value);
                            provider.Feedback = Feedback;
                            vrc = FeedbackProvider.App.Update(provider);
                            return vrc;
                        }
                    })

                };
            }
        }

        /// <summary>
        /// Checks the Feedback text and reports unknown words in the result message; nothing is
        /// saved.
        /// </summary>
        public ActionConfiguration CheckSpelling
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "CHECKSPELLING",
                    Label = LabelConfiguration.TextAndIcon("Check Spelling", "tw-icon-book"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The result stays Success on both paths, so spelling problems are
                        // reported as a message and never as a failure.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;

                        string mispelled = p.GetValueOr<string>("Feedback", null);

                        // The Hunspell-style .dic and .aff files are mapped from the site root, so
                        // this needs a live HttpContext.
                        string dictPath = System.Web.HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.dic");
                        string affPath = System.Web.HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.aff");
                        var errorsList = SpellCheck.CheckSpelling(mispelled, dictPath, affPath);
                        // Example: unknown words "teh" and "recieve" give the message "Some words
                        // were unknown:<ul><li>teh</li><li>recieve</li></ul>".
                        if (errorsList.Count > 0)
                        {
                            StringBuilder liList = new StringBuilder();
                            foreach (string word in errorsList)
                            {
                                liList.AppendFormat("<li>{0}</li>", word);
                            }
                            string errors = string.Format("Some words were unknown:<ul>{0}</ul>", liList.ToString());

                            vrc.Message = errors;
                        }
                        else
                           vrc.Message = "OK:  No misspelled or unknown words were found!";

                        return vrc;
                    })

                };
            }
        }

        /// <summary>
        /// Grid layout for Main; the ID fields are listed in DataFields and as zero-width columns
        /// so the selected row gives EditProviderPortal both FeedbackReceiverID and
        /// FeedbackProviderID.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MainForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackProviderID",
                        "FeedbackReceiverID",
                        "CourseID",
                        "CourseTitle",
                        "Inquiry",
                        "AssessmentPeriodTitle",
                        "Status",
                        "StatusBool",
                        "TermTitle"
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                         ToolbarItemConfiguration.Action("EditProviderPortal"),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // The first column is the EditProviderPortal action itself, labelled
                            // "View", and the same action runs on double-click.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("EditProviderPortal", 25, "View"),
                                GridColumnConfiguration.Simple("FeedbackReceiverID",0),
                                GridColumnConfiguration.Simple("FeedbackProviderID",0),
                                GridColumnConfiguration.Simple("CourseTitle",100),
                                GridColumnConfiguration.Simple("Status",0),
                                GridColumnConfiguration.Simple("StatusBool",100),
                                GridColumnConfiguration.Simple("AssessmentPeriodTitle",100),
                                GridColumnConfiguration.Simple("TermTitle",50),
                            },
                            DoubleClickPropertyName = "EditProviderPortal",
                            HideCheckmarks = true
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Form for AddNewProviderForReceiverEdit: shows the parent title and a person picklist,
        /// and saves through SaveAndClose.
        /// </summary>
        public LayoutConfiguration AddNewProviderForReceiverEditForm
        {
            get
            {
                // Each of the two title templates is shown only when ParentSystemClassID equals
                // the matching class ID, so course and program prompts display their own title.
                return new FormConfiguration()
                {
                    LayoutCommand = "AddNewProviderForReceiverEditForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID",
                        "FeedbackProviderID",
                        "CourseID",
                        "TeacherID",
                        "CourseTitle",
                        "ProgramTitle",
                        "ParentSystemClassID"
                    },
                    IgnoreDirty = false,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("{{CourseTitle}}").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "ParentSystemClassID", 
                            Value = new Course().GetSystemClassId(),
                            Type = DataAwareChangeTypeEnum.Equals
                        }),
                        FieldConfiguration.TemplateField("{{ProgramTitle}}").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "ParentSystemClassID",
                            Value = new Program().GetSystemClassId(),
                            Type = DataAwareChangeTypeEnum.Equals
                        }),
                        FieldConfiguration.Auto("NewProviderPersonID")
                    }
                };
            }
        }

        /// <summary>
        /// Read-only layout for ViewProviderResponse; the heading, the prompt and the encoded
        /// reflection are each rendered from templates.
        /// </summary>
        public LayoutConfiguration ViewProviderResponseForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ViewProviderResponseForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID",
                        "FeedbackProviderID",
                        "CourseID",
                        "TeacherID",
                        "Inquiry",
                        "Feedback",
                        "Firstname",
                        "Lastname"
                    },
                    IgnoreDirty = false,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h1>Reflection from: {{Firstname}} {{Lastname}}{{#exists StudentIdentification}} ({{StudentIdentification}}){{/exists}}</h1><hr>"),
                        FieldConfiguration.TemplateField("<p>{{Inquiry}}</p><hr>"),
                        FieldConfiguration.TemplateField("<h3>Student Reflection:</h3><p>{{Feedback}}</p>")
                    }
                };
            }
        }

        /// <summary>
        /// Writing form opened by EditProviderPortal: the prompt as a heading and a text area bound
        /// to Feedback, with save, cancel and spelling actions.
        /// </summary>
        public LayoutConfiguration EditProviderPortalForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EditProviderPortalForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID",
                        "FeedbackProviderID",
                        "CourseID",
                        "TeacherID",
                        "Inquiry",
                        "Feedback",
                        "Provider"
                    },
                    IgnoreDirty = false,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveNewProviderFeedback"),
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("CheckSpelling")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h4>{{Inquiry}}</h4>"),
                        FieldConfiguration.Auto("Feedback")
                    }
                };
            }
        }

        /// <summary>
        /// Program version of MainForm: swaps CourseID/CourseTitle for ProgramID/ProgramTitle and
        /// adds a zero-width Inquiry column.
        /// </summary>
        public LayoutConfiguration MainForProgramForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MainForProgramForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackProviderID",
                        "FeedbackReceiverID",
                        "ProgramID",
                        "ProgramTitle",
                        "Inquiry",
                        "AssessmentPeriodTitle",
                        "Status",
                        "StatusBool",
                        "TermTitle"
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                         ToolbarItemConfiguration.Action("EditProviderPortal"),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Same column order and widths as MainForm's grid, with ProgramTitle
                            // in place of CourseTitle and Inquiry appended at width 0.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("EditProviderPortal",25,"View"),
                                GridColumnConfiguration.Simple("FeedbackReceiverID",0),
                                GridColumnConfiguration.Simple("FeedbackProviderID",0),
                                GridColumnConfiguration.Simple("ProgramTitle", 100),
                                GridColumnConfiguration.Simple("Status",0),
                                GridColumnConfiguration.Simple("StatusBool",100),
                                GridColumnConfiguration.Simple("AssessmentPeriodTitle",100),
                                GridColumnConfiguration.Simple("TermTitle",50),
                                GridColumnConfiguration.Simple("Inquiry",0)
                            },
                            DoubleClickPropertyName = "EditProviderPortal",
                            HideCheckmarks = true
                        }
                    }
                };
            }
        }

    }
}

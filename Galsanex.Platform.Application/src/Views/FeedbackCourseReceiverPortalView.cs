/*
 * Drives a teacher-facing portal for reflection prompts (feedback receivers) attached to a course.
 * Each state's Command names the form whose LayoutCommand matches it, and actions save data and
 * close windows. MAIN lists a course's receivers, adding course titles and assessment period
 * messages. NEWCOURSEFEEDBACK opens a form whose STUDENTS subview supplies the ticked students
 * that SaveNewAndClose turns into providers. EditReceiverPortal loads one receiver, its
 * ProvidersSubView lists that receiver's providers, SaveAndClose stores only the edited prompt,
 * and RemoveProvider deactivates a provider rather than deleting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Properties marked DataField form the row shape that forms and grids bind to by string name.
    /// Every configuration property builds a new object on each read of its getter, so nothing is
    /// shared between reads.
    /// </summary>
    public class FeedbackCourseReceiverPortalView : ViewConfiguration
    {

        #region Datafields 


        #region Identification 

        /// <summary>
        /// Key of the receiver row. EditReceiverPortal, ProvidersSubView and SaveAndClose read a
        /// parameter by this name and throw when it is absent.
        /// </summary>
        [DataField]
        public Guid FeedbackReceiverID { get; set; }
        #endregion

        #region From the FeedbackReceiver class 

        /// <summary>
        /// Listed in the DataFields of the new-prompt, students and providers forms.
        /// </summary>
        [DataField]
        public FeedbackReceiver FeedbackReceiver { get; set; }
        #endregion

        #region Teacher Properties

        /// <summary>
        /// The ForeignKeyViewName ties this key to TeacherTitle, which carries its display text.
        /// </summary>
        [DataField]
        [NiceName("Teacher")]
        [ForeignKey(typeof(Teacher), ForeignKeyViewName = "TeacherTitle", ForeignKeyTypeName = "Teacher")]
        public Guid TeacherID { get; set; }

        /// <summary>
        /// Paired with TeacherID through its ForeignKeyViewName; only EditReceiverPortalForm lists
        /// it.
        /// </summary>
        [DataField]
        public string TeacherTitle { get; set; } 
        #endregion

        #region Feedback Provider ( For new providers, also saved for GetPossibleFeedbackReceivers )

        /// <summary>
        /// RemoveProvider reads a parameter by this name and throws without it. It is also the
        /// first column of the providers grid.
        /// </summary>
        [DataField]
        public Guid FeedbackProviderID { get; set; }

        #endregion

        #region Course 

        #region CourseProperties 

        /// <summary>
        /// Nullable, so a form can open before a course is chosen. Main, NewCourseFeedback and
        /// SaveNewAndClose throw when it is missing. The assessment period picklist and the
        /// Students subview both depend on this value.
        /// </summary>
        [DataField]
        [NiceName("Course")]
        [PicklistField(PicklistName = typeof(FeedbackCoursePickList), Mode = PicklistMode.ForeignKeyIntKey, DynamicPropertyName = "CourseID")]
        public Guid? CourseID { get; set; }

        #endregion

        #region DependentProperties 

        /// <summary>
        /// Its value narrows the ProgramID picklist through that field's DynamicPropertyName.
        /// </summary>
        [DataField]
        [NiceName("Academic School Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.ForeignKeyIntKey)]
        public Guid? SuperTermID { get; set; }

        #endregion

        #endregion

        #region Program

        /// <summary>
        /// Options come from ProgramsInSuperTermPickList and vary with the SuperTermID currently
        /// set.
        /// </summary>
        [DataField]
        [NiceName("Program")]
        [PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.ForeignKeyIntKey, DynamicPropertyName = "SuperTermID")]
        public Guid? ProgramID { get; set; }


        #endregion

        #region Inquiry

        /// <summary>
        /// The prompt text, edited as HTML and marked not to be encoded. Both save actions take it
        /// from the parameters with "" as the default.
        /// </summary>
        [DataField]
        [NiceName("Student Reflection Prompt")]
        [Sortable]
        [IsHtmlEditor]
        [DoNotEncode]
        public string Inquiry { get; set; }


        #endregion

        #region Person

        /// <summary>
        /// The ForeignKeyViewName pairs this key with PersonTitle for display.
        /// </summary>
        [DataField]
        [NiceName("Person")]
        [ForeignKey(typeof(Person),ForeignKeyViewName="PersonTitle",ForeignKeyTypeName="Person")]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Display text for PersonID, under the same "Person" label.
        /// </summary>
        [NiceName("Person")]
        [DataField]
        public string PersonTitle { get; set; }
        #endregion

        #region Course
        /// <summary>
        /// None of the lambdas here persist this field. Main and EditReceiverPortal copy
        /// Course.Title into it, NewCourseFeedback puts it into the parameters, and forms render it
        /// through {{CourseTitle}}.
        /// </summary>
        [NiceName("Course Name")]
        [DataField]
        [Sortable]
        public string CourseTitle { get; set; }

        #endregion

        #region SystemClassID for providing flexible course or program
        /// <summary>
        /// Integer class code. Receivers compare their ParentSystemClassID with new
        /// Course().GetSystemClassId() or new Program().GetSystemClassId() to tell whether the
        /// parent is a course or a program.
        /// </summary>
        [DataField]
        public int SystemClassID { get; set; }


        #endregion

        #region Student
        /// <summary>
        /// Shown under the label "StudentID"; only the providers form lists it.
        /// </summary>
        [DataField]
        [NiceName("StudentID")]
        public String StudentIdentification { get; set; }
        #endregion

        #region Assessment Period

        /// <summary>
        /// The property is a plain Guid, but SaveNewAndClose reads the parameter as Guid?. A
        /// missing choice therefore becomes a validation result instead of an exception. The
        /// picklist options vary with CourseID.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(FeedbackAssessmentPeriodsForNewReceiver), Mode = PicklistMode.ForeignKeyIntKey, DynamicPropertyName = "CourseID")]
        [NiceName("Assessment Period")]
        public Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// The lambdas fill this from AssessmentPeriod.PublicMessage, not from a title field.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Assessment Period")]
        public string AssessmentPeriodTitle { get; set; }

        #endregion

        #region Status

        /// <summary>
        /// BoolDisplay shows true as a green "Done" and false as a red "Not Done". The providers
        /// grid shows it with a width argument of 100.
        /// </summary>
        [DataField]
        [NiceName("Status")]
        [BoolDisplay("<span style=\"Color:Green\">Done</span>", "<span style=\"Color:Red\">Not Done</span>", "Unknown")]
        [Sortable]
        public Boolean StatusBool { get; set; }

        #endregion

        #region FirstName
        /// <summary>
        /// Shown in the students grid and sortable.
        /// </summary>
        [DataField]
        [NiceName("First Name")]
        [Sortable]
        public String FirstName { get; set; }
        #endregion

        #region LastName
        /// <summary>
        /// Shown in the students grid next to FirstName.
        /// </summary>
        [DataField]
        [NiceName("Last Name")]
        [Sortable]
        public String LastName { get; set; }
        #endregion

        #region FullName
        /// <summary>
        /// Labelled "Student"; this is the name column of the providers grid.
        /// </summary>
        [DataField]
        [NiceName("Student")]
        public String FullName { get; set; }
        #endregion 

        #endregion


        #region States

        #region Main
        /// <summary>
        /// Default state. It returns the receivers of one course for the MAINFORM grid and acts on
        /// FeedbackReceiver.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            //Gather Dependencies
                 

                           

                            Person lp = Person.App.GetLoggedInPerson();
                            // A request with no logged-in person stops here, before any course or
                            // receiver is read.
                            if (lp == null)
                                throw new Exception("No Logged In Person");


                            #region Course

                            // A missing CourseID yields null, which sends control to the else
                            // branch and its exception.
                            Guid? courseID = p.GetValueOr<Guid?>("CourseID",null);
                            QueryModifier cm = new QueryModifier();

                            // A list is only produced for a given course; without one the state
                            // throws instead of listing every receiver.
                            if (courseID.HasValue)
                            {
                                cm.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("CourseID", typeof(System.Guid).ToString(), courseID.Value.ToString()));
                            }
                            else
                                throw new Exception("No CourseID");

                            #endregion

                            #region Get Feedback Receivers for Course

                            // The loop below changes the receivers inside this PagedResult, and
                            // the same object is returned. For a course with three receivers it
                            // makes three assessment period reads and three course reads, six
                            // lookups in all.
                            PagedResult<FeedbackReceiver.Full> ret = Platform.Application.FeedbackReceiver.App.GetByCourseID(courseID.Value);

                            foreach (FeedbackReceiver.Full fr in ret)
                            {
                                // The grid's assessment period column shows the period's
                                // PublicMessage.
                                AssessmentPeriod ap = GalsanexCrudApplicationLogic<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Get(fr.AssessmentPeriodID);
                                fr.AssessmentPeriodTitle = ap.PublicMessage;
                                // Each row's title is read through its own ParentID, not through
                                // the courseID filter value. It is taken as a course without
                                // checking ParentSystemClassID.
                                Course c = GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(fr.ParentID);
                                fr.CourseTitle = c.Title; 
                            }

                            // The changed page becomes the data of the MAINFORM grid.
                            return ret;

                           
                            #endregion

                           
                        }
                    ),
                    OperatingOnTypes = new List<Type>()
                        {
                            typeof(FeedbackReceiver)
                        }
                };
            }
        }
        #endregion

        #region NewCourseFeedback
        /// <summary>
        /// Prepares the window for a new prompt and saves nothing; SaveNewAndClose does the saving.
        /// It opens in a separate window from the main toolbar.
        /// </summary>
        public StateConfiguration NewCourseFeedback
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NEWCOURSEFEEDBACK",
                    LayoutCommand = "NEWCOURSEFEEDBACKFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            //Receiver Title
                            string Title = p.GetValueOr<String>("Title","");
                            //Receiver Letter
                            string inquiry = p.GetValueOr<String>("Inquiry", "");
                            //Person 
	                        Person lp
		                        = Person.App.GetLoggedInPerson();
	                        // Same login check as the main state.
	                        if (lp == null)
	                            throw new Exception("No Logged In Person");

                            //Course ID for dep

                            Guid? courseID = p.GetValueOr<Guid?>("CourseID",default(Guid?));

                            // The new-prompt form can only open with a course, since the students
                            // list and the save both need one.
                            if (!courseID.HasValue)
                                throw new Exception("No CourseID");

                            // The course is loaded only to supply its title to the form.
                            Course c = GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(courseID.Value);

                            // Writing CourseTitle into the parameters lets the form's
                            // "{{CourseTitle}}" heading show the course name.
                            p["CourseTitle"] = c.Title;
                          

                          

                            // The parameter bag itself is returned as the form data, so CourseID
                            // and the other incoming values reach the form fields and the Students
                            // subview.
                            return p;
                        }
                    ),
                    Label = LabelConfiguration.TextAndIcon("Create New Reflection Prompt", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        #endregion

        #region STUDENTS
        /// <summary>
        /// Fills the "Students in Course" subview with possible providers for the course. The
        /// method is named by a string, so renaming GetPossibleFeedbackProvidersForCourse breaks
        /// this state without a compile error.
        /// </summary>
        public StateConfiguration STUDENTS
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "STUDENTS",
                    LayoutCommand = "STUDENTSFORM",
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(FeedbackProvider)
                    },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(FeedbackProvider.App), "GetPossibleFeedbackProvidersForCourse")
                };
            }
        }
        #endregion

        #region ProvidersSubView
        /// <summary>
        /// Lists the providers of the open receiver for the Students subview of
        /// EditReceiverPortalForm. It needs no selection.
        /// </summary>
        public StateConfiguration ProvidersSubView
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ProvidersSubView",
                    LayoutCommand = "ProvidersSubViewForm",
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(FeedbackProvider)
                    },
                    Selection = SelectionConfiguration.None(),
                    Method = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        // Both the receiver key and ParentID are required; either one missing
                        // throws before the query runs.
                        Guid? feedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID",null);
                        if(!feedbackReceiverID.HasValue)
                            throw new Exception("Must provide FeedbackReceiverID");
                        // ParentID is passed as the second key of the provider query.
                        Guid? parentID = p.GetValueOr<Guid?>("ParentID",null);
                        if(!parentID.HasValue)
                            throw new Exception("Must Provide CourseID"); 
                        // The request's own query modifiers are passed through unchanged, so grid
                        // sorting and filtering reach GetDoneAndNotDoneProviders.
                        return FeedbackProvider.App.GetDoneAndNotDoneProviders(feedbackReceiverID.Value,parentID.Value , p.GetQueryModifiers());
                    })
                };
            }
        }
        #endregion

        #region EditReceiverPortal
        /// <summary>
        /// Opens one selected receiver for viewing and editing. It fills the titles that the form's
        /// two headings use.
        /// </summary>
        public StateConfiguration EditReceiverPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditReceiverPortal",
                    LayoutCommand = "EditReceiverPortalForm",
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(FeedbackReceiver)
                    },
                    
                    Label = LabelConfiguration.TextAndIcon("View","tw-icon-quick-view"),
                    Selection = SelectionConfiguration.IsRequired(),
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            // The login check comes first because the teacher lookup below needs
                            // the person's ID.
                            Person lp = Person.App.GetLoggedInPerson();
                            if (lp == null)
                                throw new Exception("No Logged In Person");

                            //Get the Teacher profile
                           Teacher.Full t  = Teacher.App.GetByPersonID(lp.PersonID).FirstOrDefault();

                           // The first Teacher record for the person is used, and its presence is
                           // the only check. A user with no teacher profile gets this exception.
                           if (t == null)
                               throw new Exception("You are not a teacher!");

                           //Get the receiver

                           Guid? receiverID = p.GetValueOr<Guid?>("FeedbackReceiverID",null);

                           // Without a selected receiver key the state throws.
                           if (!receiverID.HasValue)
                               throw new Exception("No FeedbackReceiverID Provided"); 
                           // The full record is loaded because it carries ParentSystemClassID and
                           // ParentID, which choose the branch below.
                           FeedbackReceiver.Full fr = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<FeedbackReceiver, Galsanex.Platform.Application.Data.tw_FeedbackReceiver, FeedbackReceiver.Full, Guid, FeedbackReceiver.App>.GetFull(receiverID.Value);

                            // A course parent fills CourseTitle, and a program parent fills
                            // ProgramTitle. Any other class ID leaves both unset, and neither
                            // heading in EditReceiverPortalForm shows.
                            if (fr.ParentSystemClassID == new Course().GetSystemClassId())
                            {
                               //Get the Course
                                Course co = Common.Lib.Application.GalsanexCrudApplicationLogic<Course,Galsanex.Platform.Application.Data.tw_Course,Course.Full,Guid,Course.App>.Get(fr.ParentID);
                               fr.CourseTitle = co.Title; 
                            }
                            else if( fr.ParentSystemClassID == new Program().GetSystemClassId())
                            {

                                // Program parent: its title goes into ProgramTitle for the program
                                // heading.
                                Program pr= Common.Lib.Application.GalsanexCrudApplicationLogic<Program,Galsanex.Platform.Application.Data.tw_Program,Program.Full,Guid,Program.App>.Get(fr.ParentID);
                                fr.ProgramTitle = pr.Title;
                            }
                           
                            // The assessment period is read in every case, whatever kind the
                            // parent is.
                            AssessmentPeriod ap = Common.Lib.Application.GalsanexCrudApplicationLogic<AssessmentPeriod, Galsanex.Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Get(fr.AssessmentPeriodID);
                            fr.AssessmentPeriodTitle = ap.PublicMessage; 
                            
                            // The filled receiver becomes the EditReceiverPortalForm data.
                            return fr; 
                        }
                    )
                };
            }
        }
        #endregion

        #region Close
        /// <summary>
        /// Both form toolbars refer to this action by the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        #endregion

        #region SaveNewAndClose
        /// <summary>
        /// Creates the receiver and then one provider for each ticked student. CausesDataChange
        /// lets listening grids such as the main list refresh, and Close shuts the window after the
        /// action runs.
        /// </summary>
        public ActionConfiguration SaveNewAndClose
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveNewAndClose",
                   Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close","tw-icon-saveandclose"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>()
                        {
                            typeof(FeedbackReceiver),
                            typeof(FeedbackProvider)
                        },
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(

                    p =>
                    {
                        // Starts empty, so with no assessment period the only result returned is
                        // the one added below.
                        ValidationResultCollection vrc = new ValidationResultCollection();

                        
                        string inquiry = p.GetValueOr<String>("Inquiry","");
                        // The new receiver gets its fields only in the else branch; with no
                        // assessment period it is never saved.
                        FeedbackReceiver fr = FeedbackReceiver.App.New();

                        Guid? courseID = p.GetValueOr<Guid?>("CourseID",null);

                        // A missing course is an exception, unlike a missing assessment period,
                        // which becomes a validation message.
                        if (!courseID.HasValue)
                            throw new Exception("No CourseID Provided");

                        
                        // Read as Guid? so that an empty picklist gives null rather than a default
                        // Guid.
                        Guid? assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID",null);
                        //Because there's MAY NOT BE AN ASSESSMENT PERIOD AVAILABLE
                        if(!assessmentPeriodID.HasValue)
                            vrc.AddResult("AssessmentPeriod", "No Assessment Period Selected, or none available");
                        else
                        {
                            // The parent is always set to a course here, so EditReceiverPortal
                            // later takes its course branch for receivers made by this action.
                            fr.ParentID = courseID.Value; 
                            fr.ParentSystemClassID = new Course().GetSystemClassId();
                            fr.AssessmentPeriodID = assessmentPeriodID.Value;
                            fr.Inquiry = inquiry;

                            Guid personID = Person.App.GetLoggedInPerson().PersonID;

                            fr.Inquiry = inquiry;

                            // The receiver's result replaces vrc. Providers are created only when
                            // this save succeeds, since each provider is keyed by
                            // fr.FeedbackReceiverID.
                            vrc = FeedbackReceiver.App.Update(fr);

                            // Each student ticked in Students in Course is asked for feedback on
                            // the new prompt.
                            var students = p.GetValueAsListOrNull<PossibleProviderShape>("Students");
                            // The list is null when the subview sent nothing. Only rows with
                            // Include set are used; Include is the bulk-check property name set in
                            // STUDENTSFORM. With five students listed and three ticked, three
                            // providers are created.
                            if (vrc.WasSuccessful && students != null)
                                foreach (var student in students.Where(x => x.Include))
                                {
                                    // Each provider is created already bound to the new receiver's
                                    // key, so only the student must be set.
                                    FeedbackProvider provider = FeedbackProvider.App.NewWithFeedbackReceiverID(fr.FeedbackReceiverID);
                                    provider.StudentID = student.StudentID;
                                    // The += merges each student's result into vrc. A failed
                                    // student does not stop the loop, and every result reaches the
                                    // caller.
                                    vrc += FeedbackProvider.App.Update(provider);
                                }
                        }

                        // The merged result collection is the action's outcome.
                        return vrc;
                    }
                    )
                };
            }
               
        }
        #endregion

        #region SaveAndClose
        /// <summary>
        /// Updates only the prompt of an existing receiver. ResetDirty clears the form's changed
        /// state after saving.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveAndClose",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close","tw-icon-saveandclose"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(FeedbackReceiver),
                        typeof(FeedbackProvider)
                    },
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(
                        p=>
                        {
                            // The receiver key must come with the request; without it the action
                            // throws.
                            Guid? feedbackReceiverID = p.GetValueOr<Guid?>("FeedbackReceiverID",null);
                            if(!feedbackReceiverID.HasValue)
                                throw new Exception("No FeedbackReceiverID Provided"); 
                            // Loading the stored receiver keeps every other field as it was; only
                            // Inquiry is overwritten.
                            FeedbackReceiver fr = FeedbackReceiver.App.Get(feedbackReceiverID.Value);
                            // A request with no Inquiry value saves an empty prompt, because the
                            // default is "".
                            string inquiry = p.GetValueOr<String>("Inquiry","");
                            fr.Inquiry = inquiry;
                            return Platform.Application.FeedbackReceiver.App.Update(fr);
                        })
                 
                };
            }
        }
        #endregion

        #region RemoveProvider
        /// <summary>
        /// Removes a provider from the list by deactivating it; the row itself is kept.
        /// </summary>
        public ActionConfiguration RemoveProvider
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command= "RemoveProvider",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label= LabelConfiguration.TextAndIcon("Remove","tw-icon-delete"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(FeedbackProvider)
                    },
                    Method = MethodConfiguration.LambdaMethod(
                        p=>
                        {
                            Guid? feedbackProviderID = p.GetValueOr <Guid?>("FeedbackProviderID",null);
                            if (!feedbackProviderID.HasValue)
                                throw new Exception("No FeedbackProviderID provided");


                            // The provider is loaded first so that its other fields are saved back
                            // unchanged with Active set to false.
                            FeedbackProvider fp = FeedbackProvider.App.Get(feedbackProviderID.Value);
                            fp.Active = false;

                            // The update's validation results are returned as they are.
                            Common.Lib.Validation.ValidationResultCollection vrc = FeedbackProvider.App.Update(fp);

                            return vrc;
                        }
                    )
                };
            }
        }
        #endregion

        #region AddNewProvider
        /// <summary>
        /// Opens FeedbackCourseProviderPortalView in a window at its AddNewProviderForReceiverEdit
        /// command.
        /// </summary>
        public ViewLinkConfiguration AddNewProvider
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "AddNewProviderForReceiverEdit",
                    LayoutCommand = "AddNewProviderForReceiverEditForm",
                    ViewName = typeof(FeedbackCourseProviderPortalView),
                    Label = LabelConfiguration.TextAndIcon("New Provider", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }
        #endregion

        #region ViewProviderResponse

        /// <summary>
        /// Opens the selected provider's response in FeedbackCourseProviderPortalView. A selection
        /// is required, and the providers grid runs it on double-click.
        /// </summary>
        public ViewLinkConfiguration ViewProviderResponse
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "ViewProviderResponse",
                    LayoutCommand = "ViewProviderResponseForm",
                    ViewName = typeof(FeedbackCourseProviderPortalView),
                    Label = LabelConfiguration.TextAndIcon("View Response", "tw-print-report"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequired() 
                };
            }
        }

        #endregion

        #endregion

        #region Views


        #region MainForm
        /// <summary>
        /// Main list of receivers. It listens for data changes, so saves by the actions here can
        /// refresh it. Double-clicking a row runs EditReceiverPortal.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID","TeacherID","Inquiry","CourseTitle","AssessmentPeriodTitle"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("NewCourseFeedback"),
                        ToolbarItemConfiguration.Action("EditReceiverPortal")
                        
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // FeedbackReceiverID is given a size argument of 0 against 25 and 100
                            // for the others, while staying among the row fields.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("EditReceiverPortal",25,"View"),
                                GridColumnConfiguration.Simple("FeedbackReceiverID",0),
                                GridColumnConfiguration.Simple("CourseTitle",100),
                                GridColumnConfiguration.Simple("AssessmentPeriodTitle",100)

                            },
                            DoubleClickPropertyName = "EditReceiverPortal",
                            HideCheckmarks = true
                         }
                    }
                };
            }
        }
        #endregion

        #region NewCourseFeedbackForm
        /// <summary>
        /// Form for a new prompt. It shows the course heading, the assessment period picker and the
        /// prompt editor above the list of students in the course.
        /// </summary>
        public LayoutConfiguration NewCourseFeedbackForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NEWCOURSEFEEDBACKFORM",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID","CourseID","CourseTitle", "TeacherID","TermID", "FeedbackReceiver","Inquiry"

                    },
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveNewAndClose"),
                        ToolbarItemConfiguration.Action("Close")

                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {

                            // The subview's property name "Students" must match the name
                            // SaveNewAndClose reads. Its data awareness keeps it waiting until
                            // CourseID is not null.
                            Label = LabelConfiguration.TextOnly("Select Course"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h3>{{CourseTitle}}</h3>"),
                                FieldConfiguration.Auto("AssessmentPeriodID"),
                                FieldConfiguration.Auto("Inquiry")
                            }

                        },
                        SubviewConfiguration.Simple("Students in Course",typeof(FeedbackCourseReceiverPortalView),"STUDENTS").WithPropertyName("Students").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "CourseID",
                            Type = DataAwareChangeTypeEnum.NotNullValue
                        })
                    }

                };
                        
            }
        }
        #endregion

        #region STUDENTSFORM
        /// <summary>
        /// Student list inside the new-prompt form. Visible checkmarks give each row an Include
        /// flag, which SaveNewAndClose filters on.
        /// </summary>
        public LayoutConfiguration STUDENTSFORM
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "STUDENTSFORM",
                    DataFields = new List<string>()
                    {
                        "StudentID","PersonID","FirstName","LastName",
                        "TeacherID","CourseID","FeedbackReceiverID","FeedbackReceiver","Inquiry","Active",
                        "FirstName","LastName"
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Only student ID and names are shown; the other DataFields travel
                            // with each row.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                               GridColumnConfiguration.Simple("StudentID"), 
                               GridColumnConfiguration.Simple("FirstName",100), 
                               GridColumnConfiguration.Simple("LastName",100)

                            },
                            IncludeBulkCheckAsPropertyName = "Include",
                            HideCheckmarks = false
                        }
                    }

                };
            }
        }
        #endregion

        #region ProvidersSubViewForm
        /// <summary>
        /// Providers of one receiver, with a done or not-done status. Double-clicking a row opens
        /// its response through ViewProviderResponse.
        /// </summary>
        public LayoutConfiguration ProvidersSubViewForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ProvidersSubViewForm",
                    DataFields = new List<string>()
                    {
                        "StudentID","PersonID","FirstName","LastName",
                        "TeacherID","CourseID","ParentID","FeedbackReceiverID","FeedbackProviderID","FeedbackReceiver","Inquiry","Active","StudentIdentification",
                        "Status","StatusBool","FullName"

                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ViewProviderResponse")
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // StatusBool shows through its BoolDisplay markup, and FullName is the
                            // student column.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                               GridColumnConfiguration.Simple("FeedbackProviderID"), 
                               GridColumnConfiguration.Simple("Active"), 
                               GridColumnConfiguration.Simple("FullName",100),
                               GridColumnConfiguration.Simple("Status"),
                               GridColumnConfiguration.Simple("StatusBool", 100)

                            },
                            DoubleClickPropertyName = "ViewProviderResponse",
                            HideCheckmarks= true
                        }
                    }

                };
            }
        }
        #endregion

        #region EditReceiverPortalForm
        /// <summary>
        /// Edit form for one receiver. Each heading shows only when ParentSystemClassID equals the
        /// course or the program class ID, matching the two branches of EditReceiverPortal. The
        /// Students subview lists providers through ProvidersSubView.
        /// </summary>
        public LayoutConfiguration EditReceiverPortalForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EditReceiverPortalForm",
                    DataFields = new List<string>()
                    {
                        "FeedbackReceiverID","FeedbackProviderID","TeacherTitle",
                        "TeacherID","PersonID","Inquiry","CourseID","ParentID","CourseTitle","AssessmentPeriodID","AssessmentPeriodTitle","ParentSystemClassID"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h1>Course: {{CourseTitle}} Assessment Period: {{AssessmentPeriodTitle}}</h1>").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "ParentSystemClassID", Value = new Course().GetSystemClassId(), Type = DataAwareChangeTypeEnum.Equals}),
                        FieldConfiguration.TemplateField("<h1>Program: {{ProgramTitle}} Assessment Period: {{AssessmentPeriodTitle}}</h1>").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "ParentSystemClassID", Value = new Program().GetSystemClassId(), Type = DataAwareChangeTypeEnum.Equals}),
                        FieldConfiguration.Auto("Inquiry"),
                        SubviewConfiguration.Simple("Students",typeof(FeedbackCourseReceiverPortalView),"ProvidersSubView").WithPropertyName("Students")
                    }
                };
            }
        }
        #endregion


        #endregion

    }
}

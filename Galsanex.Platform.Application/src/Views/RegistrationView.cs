/*
 * Builds the admin screens for registrations, the records that join an enrollment to a course with
 * transcript options: states load data, layouts arrange it, actions change it and view links open
 * other views. States and layouts are paired by matching Command and LayoutCommand strings, and
 * toolbar items, buttons and subviews name members of this class as strings, so a renamed member
 * must be renamed wherever it is quoted. Most members start from a base configuration such as
 * Grid, GridForm, New, NewForm, Edit or Delete and then alter it. Reads and writes go through
 * Registration.App, Course.App, AssessmentPeriod.App and RegistrationJoinAssessmentPeriod.App.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views.Emailing.Registrations;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// Doubles as the view model and the view definition: the DataField properties name the values
	/// a screen can carry, and the configuration properties below refer to them by name. The Guid
	/// type argument matches the RegistrationID primary key.
	/// </summary>
	public class RegistrationView : CrudViewBaseSimple<Registration, Registration.Full, Registration.App, tw_Registration, Guid> {

		/// <summary>
		/// Carries the person whose registrations are shown; RegistrationsForm maps it to ParentID
		/// for both of its subviews, and the Registrations state fills it from StudentID.
		/// </summary>
		[DataField]
		public Guid PersonID { get; set; }

		/// <summary>
		/// Added to the grid's data fields in AdjustGridForm so that it is sent with each row and
		/// can be searched, although it has no grid column.
		/// </summary>
		[DataField]
		[Searchable]
		public string SearchName { get; set; }

		[DataField]
		[Sortable, Searchable]
		[NiceName("Available Class")]
		public string Title { get; set; }

		[DataField]
		[NiceName("Teacher")]
		[Searchable, Sortable]
		public string TeacherTitle { get; set; }

		/// <summary>
		/// Used as the dynamic filter for the AssessmentPeriodID picklist, so the periods offered
		/// depend on the term chosen.
		/// </summary>
		[DataField]
		[Term.TermPickList]
		[NiceName("Term")]
		public Guid? TermID { get; set; }

		[DataField]
		[NiceName("Term")]
		public string TermTitle { get; set; }

		[DataField]
		[Program.ProgramPickList]
		[NiceName("Program")]
		public Guid? ProgramID { get; set; }

		[DataField]
		[ProgramGroup.ProgramGroupPickList]
		[NiceName("Program Group")]
		public Guid? ProgramGroupID { get; set; }

		[DataField]
		[Assessment.AssessmentPickList]
		[NiceName("Assessment")]
		public string AssessmentID { get; set; }

		/// <summary>
		/// Holds the assessment filter as a string; the advanced search passes it unchanged to
		/// Registration.App.AdvancedSearch, unlike AssessmentID, which the wrapper reads as a Guid.
		/// </summary>
		[DataField]
		[AssessmentsWithNonePickList]
		[NiceName("Assessment")]
		public string AssessmentString { get; set; }

		[DataField]
		[Student.StudentPickList]
		[NiceName("Student")]
		public Guid? StudentID { get; set; }

		[DataField]
		[Teacher.TeacherPickList]
		[NiceName("Teacher")]
		public Guid? TeacherID { get; set; }

		[DataField]
		[NiceName("Assessment")]
		public string AssessmentTitle { get; set; }

		[DataField]
		[NiceName("Report")]
		public string AssessmentNarrativeText { get; set; }

		[DataField]
		[NiceName("Final Assessment")]
		[Sortable, Searchable]
		public string FinalAssessment { get; set; }

		/// <summary>
		/// Gives the advanced search form its default radio choice: the getter returns "Program"
		/// and any value assigned is discarded, so a new wrapper record starts on the "By Program"
		/// option.
		/// </summary>
		[DataField]
		public string ProgramType { 
			get {
				return "Program";
			} set { }
		}

		/// <summary>
		/// Three-way filter for the advanced search: null means any, false means registrations with
		/// no narrative, true means those with one.
		/// </summary>
		[DataField]
		public bool? NarrativeType { get; set; }

		/// <summary>
		/// The picklist runs in PropertyFilter mode on TermID, so the choices are the assessment
		/// periods of the term currently set on the same record; the advanced search will not run
		/// until this is set.
		/// </summary>
		[DataField]
		[NiceName("Assessment Period")]
		[IsRequired]
		[PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.PropertyFilter, DynamicPropertyName = "TermID")]
		public Guid? AssessmentPeriodID {get;set;}


		/// <summary>
		/// Reuses the adjusted base grid state and changes only its command, its layout and its
		/// loader, which becomes Registration.App.GetByStudentID; ForStudentForm is the matching
		/// layout.
		/// </summary>
		public StateConfiguration ForStudent {
			get {
				var newState = RunAdjustment(Grid);

				newState.Command = "FORSTUDENT";
				newState.LayoutCommand = "FORSTUDENTFORM";
				newState.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), "GetByStudentID");

				return newState;
			}
		}

		/// <summary>
		/// Opens the two-pane registration screen for one student and one enrollment. The lambda
		/// does not query anything: it checks its parameters and returns the single record the form
		/// binds to.
		/// </summary>
		public StateConfiguration Registrations {
			get {
				var newState = new StateConfiguration();
				newState.Command = "REGISTRATIONS";
				newState.LayoutCommand = "REGISTRATIONSFORM";
				newState.SecureWith = GetSecureWith("EDIT");
				newState.SecurityBehavior = SecurityBehaviorConfiguration.Hide();

				// A missing or empty StudentID stops the screen with an exception instead of
				// opening an empty form. The returned object copies StudentID into PersonID
				// because RegistrationsForm passes PersonID as ParentID to its Available and Grid
				// subviews.
				newState.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
					var studentID = p.GetValueOr<Guid?>("StudentID");
					if (studentID == Guid.Empty || studentID == null)
						throw new Exception("A StudentID is required to use the Registrations Form.");

					var enrollmentID = p.GetValueOr<Guid?>("EnrollmentID");
					if(enrollmentID == null)
						throw new Exception("A EnrollmentID is required to use the Registrations Form.");


					return new {
						EnrollmentID = enrollmentID,
						StudentID = studentID,
						PersonID = studentID
					};

				});

				return newState;
			}
		}

		/// <summary>
		/// Lists the courses the parent can still register for, through
		/// Course.App.GetAvailableCoursesButNotRegisteredFor; AvailableList is its layout, and its
		/// rows feed the AddClass action.
		/// </summary>
		public StateConfiguration Available {
			get {
				var newState = new StateConfiguration();
				newState.Command = "AVAILABLE";
				newState.LayoutCommand = "AVAILABLELIST";
				newState.Mask = "Loading...";
				newState.OperatingOnTypes = new List<Type> {
					typeof(Registration)
				};
				newState.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetAvailableCoursesButNotRegisteredFor");

				return newState;
			}
		}

		/// <summary>
		/// Seeds the advanced search screen with one filter record. Selection is set to required
		/// and auto-select-first, so the form binds to the only element of the returned list.
		/// </summary>
		public StateConfiguration AdvancedSearchWrapper {
			get {
				var newState = new StateConfiguration();
				newState.Command = "ADVANCEDSEARCHWRAPPER";
				newState.LayoutCommand = "ADVANCEDSEARCHWRAPPERFORM";
				newState.OperatingOnTypes = new List<Type> {
					typeof(Registration)
				};
				newState.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				// TermID comes from the client's current term setting rather than from the
				// parameters, so the screen opens on the current term; every other filter is
				// passed through from the parameters and is null when absent.
				newState.Method = MethodConfiguration.LambdaMethod(
					(ParameterDictionary p) => {
						return new List<object>() {
							new {
								TermID = ClientSettings.CurrentTerm.GetValue(),
								ProgramID = p.GetValueOr<Guid?>("ProgramID"),
								AssessmentID = p.GetValueOr<Guid?>("AssessmentID"),
								ProgramGroupID = p.GetValueOr<Guid?>("ProgramGroupID"),
								TeacherID = p.GetValueOr<Guid?>("TeacherID"),
								StudentID = p.GetValueOr<Guid?>("StudentID"),
								AssessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID"),
								CreditTypeID = p.GetValueOr<Guid?>("CreditTypeID"),
							}
						};

					}

				);
					
				return newState;

			}
		}

		/// <summary>
		/// Runs the search behind the "Qualifying Students" subview. Term and assessment period are
		/// both required; if either is missing, the lambda returns an empty success collection, and
		/// no search is run.
		/// </summary>
		public StateConfiguration AdvancedSearch {
			get {
				var newState = new StateConfiguration();
				newState.Command = "ADVANCEDSEARCH";
				newState.LayoutCommand = "ADVANCEDSEARCHFORM";
				newState.OperatingOnTypes = new List<Type> {
					typeof(Registration),typeof(AssessmentNarrative)	
				};
				newState.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				// Example: ProgramType "ProgramGroup", ProgramID A and ProgramGroupID B searches
				// by group B only; "Program" keeps A and drops B; any other value, including null,
				// drops both, so no program filter applies.
				newState.Method = MethodConfiguration.LambdaMethod(
					(ParameterDictionary p) => {
						var results = ValidationResultCollection.Success;

						var termID = p.GetValueOr<Guid?>("TermID");

						if (!termID.HasValue)
							return results;


						var assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID");

						if (!assessmentPeriodID.HasValue)
							return results;

						var programType = p.GetValueOr<string>("ProgramType");
						var programID = p.GetValueOr<Guid?>("ProgramID");
						var programGroupID = p.GetValueOr<Guid?>("ProgramGroupID");

						if (programType == "Program")
							programGroupID = null;
						else if (programType == "ProgramGroup")
							programID = null;
						else {
							programID = null;
							programGroupID = null;
						}

						var creditTypeID = p.GetValueOr<Guid?>("CreditTypeID");

						var studentID = p.GetValueOr<Guid?>("StudentID");
						var teacherID = p.GetValueOr<Guid?>("TeacherID");
						var courseID = p.GetValueOr<Guid?>("CourseID");

						var narrativeType = p.GetValueOr<bool?>("NarrativeType");
						var assessmentString = p.GetValueOr<string>("AssessmentString");

						// Paging, sorting and search text from the grid come in as query modifiers
						// and are passed through, which is how the 25-row paging of
						// AdvancedSearchForm reaches the query.
						var queryModifier = p.GetQueryModifiers();


						return Registration.App.AdvancedSearch(termID.Value, assessmentPeriodID.Value, programID, programGroupID, assessmentString, narrativeType, studentID, teacherID, courseID, creditTypeID, queryModifier);
					}

				);

				return newState;

			}
		}

		/// <summary>
		/// Relabels the inherited delete command, since deleting a registration takes a student out
		/// of the class.
		/// </summary>
		public override LabelConfiguration DeleteLabel {
			get {
				return LabelConfiguration.TextAndIcon("Remove from Class", "tw-icon-delete");
			}
		}

		public override ConfirmationConfiguration DeleteConfirmation {
			get {
				return new ConfirmationConfiguration() {
					Message = "Are you sure you want to unregister?"
				};
			}
		}

		/// <summary>
		/// Has no Method of its own: pressing it refreshes the subview whose property name is
		/// "AdvancedForm", which is the ADVANCEDSEARCH subview in AdvancedSearchWrapperForm, and
		/// that refresh re-runs the AdvancedSearch lambda with the current filter values.
		/// </summary>
		public ActionConfiguration DoAdvancedSearch {
			get {
				var newAction = new ActionConfiguration();
				newAction.Command = "DOADVANCEDSEARCH";
				newAction.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				newAction.Label = LabelConfiguration.TextAndIcon("Search", "tw-icon-advanced");
				newAction.Mask = "Searching Registrations...";
				newAction.RefreshSubViewPropertyNames = new List<string>() { "AdvancedForm" };

				return newAction;
			}
		}

		/// <summary>
		/// Deletes one registration by RegistrationID through Registration.App.Delete, with the row
		/// selection required and multi-select enabled.
		/// </summary>
		public ActionConfiguration Remove {
			get {
				var newAction = new ActionConfiguration();
				newAction.Command = "REMOVE";

				newAction.Mask = "Removing Registration...";
				newAction.Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
				newAction.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				newAction.CausesDataChange = true;

				newAction.OperatingOnTypes = new List<Type> {
					typeof(Registration)
				};

				newAction.Method = MethodConfiguration.LambdaMethod(
					(ParameterDictionary p) => {
						// An absent RegistrationID yields Guid.Empty, and the lambda then returns
						// success without deleting anything. An absent Confirmed flag becomes
						// false through GetValueOrDefault.
						var id = p.GetValueOr("RegistrationID", Guid.Empty);
						var confirmed = p.GetValueOr<bool?>("Confirmed");
						if (id != Guid.Empty) {
							return Registration.App.Delete(id, confirmed.GetValueOrDefault());
						}
						return ValidationResultCollection.Success;
					}

				);

				return newAction;
			}
		}

		/// <summary>
		/// Registers the selected available course for the enrollment; AvailableList puts it on the
		/// toolbar and binds it to a double-click on a row.
		/// </summary>
		public ActionConfiguration AddClass {
			get {
				var newAction = new ActionConfiguration();
				newAction.Command = "ADD";

				newAction.Mask = "Adding Registration...";
				newAction.Label = LabelConfiguration.TextAndIcon("Register For Class", "tw-icon-addnew");
				newAction.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				newAction.CausesDataChange = true;

				newAction.OperatingOnTypes = new List<Type> {
					typeof(Registration)
				};

				newAction.Method = MethodConfiguration.LambdaMethod(
					(ParameterDictionary p) => {
						// Both keys must be non-empty; if either is missing, nothing is created
						// and success is returned, so a stray click with no selection does no
						// harm.
						var courseID = p.GetValueOr("CourseID", Guid.Empty);
						var enrollmentID = p.GetValueOr("EnrollmentID", Guid.Empty);
						if (courseID != Guid.Empty && enrollmentID != Guid.Empty) {
							return Course.App.CreateRegistrationFor(courseID, enrollmentID);
						}
						return ValidationResultCollection.Success;
					}

				);

				return newAction;
			}
		}

		/// <summary>
		/// Wraps the inherited SaveNewAndClose: it keeps the base method, runs it first, and then
		/// attaches the new registration to every assessment period of its course.
		/// </summary>
		public ActionConfiguration SaveNewAndCloseForCourse {
			get {
				var newAction = SaveNewAndClose;

				newAction.Command = "SAVENEWANDCLOSEFORCOURSE";

				var baseAction = newAction.Method;

				newAction.Method = MethodConfiguration.LambdaMethod(
					(ParameterDictionary p) => {
						// The base save must run before the loop, because the join rows refer to
						// RegistrationID; the linking is skipped entirely when the save reports
						// failure.
						var results = baseAction.Invoke(p) as ValidationResultCollection;
						var courseID = p.GetValueOr("CourseID", Guid.Empty);
						var apList = AssessmentPeriod.App.GetByCourseID(courseID);
						var registrationID = p.GetValueOr("RegistrationID", Guid.Empty);

						// For each period of the course, a join row is created only when none
						// exists for this registration and period, so repeated saves add no
						// duplicates. Each Update result is merged into results with +=, so one
						// returned collection carries the outcome of the save and of every link.
						if (results.WasSuccessful && apList != null) {
							foreach (var ap in apList) {
								var oldRegistrationJoinAssessmentPeriod = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(registrationID, ap.AssessmentPeriodID);
								if (oldRegistrationJoinAssessmentPeriod == null) {
									var newRegistrationJoinAssessmentPeriod = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(ap.AssessmentPeriodID);
									newRegistrationJoinAssessmentPeriod.RegistrationID = registrationID;
									results += RegistrationJoinAssessmentPeriod.App.Update(newRegistrationJoinAssessmentPeriod);
								}
							}
						}
						return results;
					}

				);

				return newAction;
			}
		}

		/// <summary>
		/// Gets the same save-and-link behaviour as SaveNewAndCloseForCourse by copying its Method
		/// onto the inherited SaveNewAndNew action; only the command and the after-save behaviour
		/// differ.
		/// </summary>
		public ActionConfiguration SaveNewandNewForCourse {
			get {
				var newAction = SaveNewAndNew;
				newAction.Command = "SaveNewandNewForCourse";
				newAction.Method = SaveNewAndCloseForCourse.Method;
				return newAction;
			}
		}

		/// <summary>
		/// Layout for the ForStudent state: the adjusted base grid form, with its search toolbar
		/// item removed.
		/// </summary>
		public LayoutConfiguration ForStudentForm {
			get {
				var newLayout = RunAdjustment(GridForm);

				newLayout.LayoutCommand = "FORSTUDENTFORM";

				newLayout.TopToolbar = newLayout.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.Search);

				return newLayout;
			}
		}

		/// <summary>
		/// The "Registration Cleanup" screen. The filter record comes from AdvancedSearchWrapper,
		/// and the results are shown by the embedded ADVANCEDSEARCH subview. IgnoreDirty lets the
		/// user leave without a prompt after changing filters, since nothing here is saved.
		/// </summary>
		public LayoutConfiguration AdvancedSearchWrapperForm {
			get {
				var newForm = new FormConfiguration {
					LayoutCommand = "ADVANCEDSEARCHWRAPPERFORM",
					Label =  Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Registration Cleanup"),
					DataFields = new List<string>() {
						"TermID","ProgramID","ProgramGroupID","StudentID","TeacherID","AssessmentPeriodID","ProgramType","CourseID","NarrativeType","AssessmentString","CreditTypeID"
					},
					IgnoreDirty = true,
					Items = new List<LayoutFieldConfiguration>() {
						new FieldSetConfiguration() {
							// TermID and AssessmentPeriodID are grouped as required because
							// AdvancedSearch returns nothing until both are set.
							Label = LabelConfiguration.TextOnly("Required Fields"),
							Items = new List<LayoutFieldConfiguration>() {
								new Fast.Horizontal(new Fast.Fields.Horizontal() {"TermID","AssessmentPeriodID"})
							}
						},
						new FieldSetConfiguration() {
							Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Filter Fields"),
							Items = new List<LayoutFieldConfiguration>() {
								new Fast.Horizontal(new Fast.Fields.Horizontal() {"AssessmentString","CourseID"}).WithCssClass("tw-not-required"),
								new Fast.Horizontal(new Fast.Fields.Horizontal() {"TeacherID","StudentID"}),
								new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
									FieldConfiguration.RadioGroup("ProgramType","Choose By Program or By Program Group", new RadioGroupConfiguration() {
										Items = new List<PickListItem>() {
											new PickListItem("By Program", "Program"),
											new PickListItem("By Program Group", "ProgramGroup")
										}
									}),
									FieldConfiguration.RadioGroup("NarrativeType","Filter by Assessment Narrative (May cause slowness!)", new RadioGroupConfiguration() {
										Items = new List<PickListItem>() {
											new PickListItem("Any", "null"),
											new PickListItem("No Narrative", "false"),
											new PickListItem("Have Narrative", "true")
										}
									})
								}),
								new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
									FieldConfiguration.Picklist("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration() {
										PropertyName = "ProgramType",
										Value = "Program",
										Type = DataAwareChangeTypeEnum.PropertyValue

									}),
									FieldConfiguration.Picklist("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration() {
										PropertyName = "ProgramType",
										Value = "ProgramGroup",
										Type = DataAwareChangeTypeEnum.PropertyValue

									}),
									FieldConfiguration.Picklist("CreditTypeID").WithRequired(false)
								}),
								new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
									FieldConfiguration.Button("DoAdvancedSearch")
								}),
								FieldConfiguration.TemplateField("<hr/>"),
								SubviewConfiguration.SimpleAsFit("Qualifying Students", typeof(RegistrationView), "ADVANCEDSEARCH").WithPropertyName("AdvancedForm")
							}
						}
					}
				};

				return newForm;
			}
		}

		/// <summary>
		/// Results grid for the advanced search. It listens for data changes and takes data on
		/// refresh so that the wrapper's DoAdvancedSearch refresh reloads it with the current
		/// filters. Double-click opens Edit, and the toolbar exports through ExportCleanup.
		/// </summary>
		public LayoutConfiguration AdvancedSearchForm {
			get {
				var newForm = new FormConfiguration {
					LayoutCommand = "ADVANCEDSEARCHFORM",
					ListenForDataChanges = true,
					TakeDataWhenRefreshing = true,
					DataFields = new List<string>() {
						"RegistrationID","CourseID","TermTitle","EnrollmentTitle","ProgramTitle","CourseTitle","TeacherTitle","AssessmentTitle","AssessmentNarrativeText","CreditTypeTitle"
					},
					ForceMask = true,
					TopToolbar = new List<ToolbarItemConfiguration>() {
						ToolbarItemConfiguration.Action("ExportCleanup")
					},
					Items = new List<LayoutFieldConfiguration>() {
						new GridConfiguration() {
							DoubleClickPropertyName = "Edit",
							ColumnSetup = new List<GridColumnConfiguration>() {
								GridColumnConfiguration.Simple("RegistrationID"),
								GridColumnConfiguration.Simple("TermTitle", 120),
								GridColumnConfiguration.Simple("EnrollmentTitle", 100, title: "Student"),
								GridColumnConfiguration.Simple("ProgramTitle", 100, title: "Program"),
								GridColumnConfiguration.Simple("CourseTitle", 100, title: "Course"),
								GridColumnConfiguration.Simple("TeacherTitle", 100, title: "Teacher"),
								GridColumnConfiguration.Simple("AssessmentTitle", 70),
								GridColumnConfiguration.Simple("AssessmentNarrativeText", 200),
								GridColumnConfiguration.Simple("CreditTypeTitle", 70),
							}
						}
					},
					BottomToolbar = new List<ToolbarItemConfiguration>() {
						PagingConfiguration.OnWithPageSize(25)
					}
				};

				return newForm;
			}
		}

		/// <summary>
		/// Two-pane layout of the Registrations state: available courses on one side, registered
		/// courses on the other. Both subviews get PersonID as their ParentID and stay inactive
		/// until EnrollmentID has a value.
		/// </summary>
		public LayoutConfiguration RegistrationsForm {
			get {
				var newForm = new FormConfiguration {
					LayoutCommand = "REGISTRATIONSFORM",
					DataFields = new List<string>() {
						"EnrollmentID", "PersonID"
					},
					LabelWidth = 180,
					IgnoreDirty = true,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("EnrollmentID"),
						ContainerConfiguration.Horizontal(
							SizeConfiguration.Anchor95AndHeight(400),
							new List<LayoutFieldConfiguration>() {
								SubviewConfiguration.SimpleAsFit("Available Courses", typeof(RegistrationView), "AVAILABLE",
									new ParameterMap("PersonID", "ParentID")).WithSize(SizeConfiguration.FlexAndHeight(5, 300)).WithDataAwareness(new DataAwareChangeConfiguration() {
										PropertyName = "EnrollmentID",
										Type = DataAwareChangeTypeEnum.PropertyHasValue
									}),
								SubviewConfiguration.SimpleAsFit("Courses Registered For", typeof(RegistrationView), "GRID",
									new ParameterMap("PersonID", "ParentID")).WithSize(SizeConfiguration.FlexAndHeight(5, 300)).WithDataAwareness(new DataAwareChangeConfiguration() {
										PropertyName = "EnrollmentID",
										Type = DataAwareChangeTypeEnum.PropertyHasValue
									})
							}
						)
					}
				};
				return newForm;
			}
		}
		/// <summary>
		/// Variant of the two-pane screen keyed on StudentID instead of PersonID. The registered
		/// pane uses the FORENROLLMENT state rather than GRID, and both panes are active whatever
		/// EnrollmentID holds.
		/// </summary>
		public LayoutConfiguration RegistrationFormForEnrollments {
			get {
				var newForm = new FormConfiguration {
					LayoutCommand = "REGISTRATIONFORMFORENROLLMENT",
					DataFields = new List<string>() {
						"EnrollmentID",
						"StudentID"
					},
					LabelWidth = 180,
					IgnoreDirty = true,
					CssClass = "tw-registration-for-enrollments-wrapper",
					Items = new List<LayoutFieldConfiguration>() {
						ContainerConfiguration.Horizontal(
							SizeConfiguration.Anchor95AndHeight(400),
							new System.Collections.Generic.List<LayoutFieldConfiguration>() {
								SubviewConfiguration.SimpleAsFit("Available Courses", typeof(RegistrationView), "AVAILABLE",
									new ParameterMap("StudentID", "ParentID")).WithSize(SizeConfiguration.FlexAndHeight(5, 400)),
								SubviewConfiguration.SimpleAsFit("Courses Registered For", typeof(RegistrationView), "FORENROLLMENT",
									new ParameterMap("StudentID", "ParentID")).WithSize(SizeConfiguration.FlexAndHeight(5, 400))
							}
						)
					}
				};
				return newForm;
			}
		}
		/// <summary>
		/// Layout of the Available state. It starts from the unadjusted GridForm and replaces the
		/// data fields, sort, toolbars and size. CourseID and EnrollmentID stay in DataFields
		/// because AddClass reads both from the selected row.
		/// </summary>
		public LayoutConfiguration AvailableList {
			get {
				var newLayout = GridForm;

				newLayout.LayoutCommand = "AVAILABLELIST";
				newLayout.DataFields = new List<string>() {"Title","TeacherTitle","CourseID","EnrollmentID"};
				newLayout.InitialSort = new Common.Lib.Linq.SortBy() {
					PropertyName = "Title",
					Direction = SortDirection.Ascending
				};

				newLayout.TopToolbar = new List<ToolbarItemConfiguration>() {
					ToolbarItemConfiguration.Action("AddClass"),
					ToolbarItemConfiguration.Action("EditClass"),
					ToolbarItemConfiguration.Picklist(
						typeof(ShowAllRegistrationPickList),
						"ShowAll",
						PrimitiveType.Int,
						"By Program(s)",
						400,
						true,
						false,
						true,
						true
					),
					ToolbarItemConfiguration.Search
				};

				newLayout.BottomToolbar = new List<ToolbarItemConfiguration>(){
					new PagingConfiguration() {
						InitialPageSize = 25,
						UsePaging = true
					}
				};


				newLayout.Size = SizeConfiguration.WidthValue(300);
				// Only the first grid item is reconfigured; if the base form had no grid, the
				// columns and the double-click action stay as they were.
				var grid = newLayout.Items.Find(item => item.Type == LayoutFieldType.Grid) as GridConfiguration;
				if (grid != null) {
					grid.ColumnSetup = new List<GridColumnConfiguration>() {
						GridColumnConfiguration.Simple("Title", 300),
						GridColumnConfiguration.Simple("TeacherTitle", 200),
					};
					// Double-clicking an available course runs AddClass, the same action as the
					// toolbar button.
					grid.DoubleClickPropertyName = "AddClass";
				}
				return newLayout;
			}
		}


		/// <summary>
		/// Each export link is keyed on RegistrationID and gets the same query type as its data
		/// source and as its second argument; ExportCleanup is the one placed on the advanced
		/// search toolbar.
		/// </summary>
		public ViewLinkConfiguration ExportGuardians {
			get {
				return ExportMapView.CreateFor("ExportGuardians", "RegistrationID", LabelConfiguration.TextAndIcon("Export Guardians", "tw-icon-export"), "RegistrationGuardians", new List<IGalsanexDatasource>() { new RegistrationGuardiansForCourseQuery() }, new RegistrationGuardiansForCourseQuery());
			}
		}

		public ViewLinkConfiguration ExportStudents {
			get {
				return ExportMapView.CreateFor("ExportStudents", "RegistrationID", LabelConfiguration.TextAndIcon("Export Students", "tw-icon-export"), "RegistrationStudents", new List<IGalsanexDatasource>() { new RegistrationStudentForCourseQuery() }, new RegistrationStudentForCourseQuery());
			}
		}

		public ViewLinkConfiguration ExportCleanup {
			get {
				return ExportMapView.CreateFor("ExportCleanup", "RegistrationID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "RegistrationCleanups", new List<IGalsanexDatasource>() { new RegistrationCleanupQuery() }, new RegistrationCleanupQuery());
			}
		}

		/// <summary>
		/// Opens CourseView's QUICKASSESSMENT screen as an inline slide; ChangeForCourseForm puts
		/// it on the course registration toolbar.
		/// </summary>
		public ViewLinkConfiguration QuickAssessment {
			get {


				var newViewLink = new ViewLinkConfiguration() {
					ViewName = typeof(CourseView),
					Command = "QUICKASSESSMENT",
					Label = LabelConfiguration.TextAndIcon("Quick Assessment", "tw-icon-quick-add"),
					Launch = LaunchConfiguration.InlineSlide
				};
				return newViewLink;
			}
		}

		public ViewLinkConfiguration LaunchAutoRegister {
			get {
				var newViewLink = new ViewLinkConfiguration() {
					ViewName = typeof(AutoRegisterView),
					Command = "FORCOURSE",
					Label = LabelConfiguration.TextAndIcon("Auto Register For Course", "tw-icon-addtobatch"),
					Launch = LaunchConfiguration.InlineSlide
				};
				return newViewLink;
			}
		}

		/// <summary>
		/// Two links to the same CourseView EDIT screen. They differ only in selection: this one
		/// needs a chosen row and is used from grids, while EditClassForEnrollment auto-selects the
		/// first record, which suits the single-record EditForm where it is a button.
		/// </summary>
		public ViewLinkConfiguration EditClass {
			get {
				var newViewLink = new ViewLinkConfiguration() {
					ViewName = typeof(CourseView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()

				};
				return newViewLink;
			}
		}

		public ViewLinkConfiguration EditClassForEnrollment {
			get {
				var newViewLink = new ViewLinkConfiguration() {
					ViewName = typeof(CourseView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()

				};
				return newViewLink;
			}
		}

		/// <summary>
		/// The email links allow several selected rows at once, so one email can be sent about many
		/// registrations.
		/// </summary>
		public ViewLinkConfiguration GuardianSendEmailView {
			get {
				var newViewLink = new ViewLinkConfiguration() {
					Command = "MAIN",
					ViewName = typeof(GuardianSendEmailView),
					Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
				};
				return newViewLink;
			}
		}

		public ViewLinkConfiguration StudentSendEmailView {
			get {
				var newViewLink = new ViewLinkConfiguration() {
					Command = "MAIN",
					ViewName = typeof(StudentSendEmailView),
					Label = LabelConfiguration.TextAndIcon("Email Students", "tw-icon-sendnewemail-alternate"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
				};
				return newViewLink;
			}
		}

		/// <summary>
		/// The four mailing label reports share one pattern: a command name, a report type, a title
		/// and an icon, with a null final argument; AdjustGridForm groups them under "Communicate".
		/// </summary>
		public ViewLinkConfiguration GuardianMailingLabelsReport {
			get {
				return ReportActionLibrary.LaunchReport("GuardianMailingLabelsReport", typeof(GuardianMailingLabelsReport), "Mailing Labels - Parents (one per Parent)", "tw-icon-mailing-labels", null);
			}
		}

		public ViewLinkConfiguration GuardianPerHouseholdMailingLabelsReport {
			get {
				return ReportActionLibrary.LaunchReport("GuardianPerHouseholdMailingLabelsReport", typeof(GuardianPerHouseholdMailingLabelsReport), "Mailing Labels - Parents (one per Household)", "tw-icon-household-mailing-labels", null);
			}
		}

		public ViewLinkConfiguration StudentMailingLabelsReport {
			get {
				return ReportActionLibrary.LaunchReport("StudentMailingLabelsReport", typeof(StudentMailingLabelsReport), "Mailing Labels - Students (one per Student)", "tw-icon-mailing-labels", null);
			}
		}

		public ViewLinkConfiguration StudentPerHouseholdMailingLabelsReport {
			get {
				return ReportActionLibrary.LaunchReport("StudentPerHouseholdMailingLabelsReport", typeof(StudentPerHouseholdMailingLabelsReport), "Mailing Labels - Students (one per Household)", "tw-icon-household-mailing-labels", null);
			}
		}

		/// <summary>
		/// In an interpolated verbatim string each "{{" emits one "{", so "{{{{CourseTitle}}}}"
		/// comes out as "{{CourseTitle}}", the placeholder syntax the client template fills from
		/// the record; a doubled quote emits one quote.
		/// </summary>
		[TemplateField]
		public string EditTemplate {
			get {
				return $@"
					<div style=""height:50px;padding:10px;font-size:1.2em"">
						Registration for: <b>{{{{CourseTitle}}}}</b><br/>
						Registered to:  <b>{{{{EnrollmentTitle}}}}</b>
					</div>
				";
			}
		}
		[TemplateField]
		public string NewForParentTemplate {
			get {
				return $@"<div style=""height:50px;padding:10px;font-size:1.2em"">
						Registering for: <b>{{{{CourseTitle}}}}</b><br/>
					</div>";
			}
		}
		/// <summary>
		/// Grid columns given by nameof, so renaming a property updates the column with it.
		/// </summary>
		public override List<GridColumnConfiguration> OverrideGridColumns {
			get {
				return new List<GridColumnConfiguration>() {
					GridColumnConfiguration.Simple(nameof(Registration.RegistrationID)),
					GridColumnConfiguration.Simple(nameof(EnrollmentTitle),300),
					GridColumnConfiguration.Simple(nameof(CourseTitle),300),
				};
			}
		}

		public override string GridInitialSortProperty {
			get {
				return nameof(CourseTitle);
			}
		}

		public override SortDirection GridInitialSortDirection {
			get {
				return SortDirection.Ascending;
			}
		}

		/// <summary>
		/// Replaces the base grid toolbar outright rather than editing it. The grouped actions name
		/// the link properties of this class with nameof. SearchName and CourseID are added to the
		/// data fields so that each row carries them without showing a column.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration grid) {

			grid.TopToolbar = new List<ToolbarItemConfiguration>(){
				ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("Edit Registration & Assessment (Grade)","tw-icon-edit")),
				ToolbarItemConfiguration.Action("EditClass"),
				ToolbarItemConfiguration.Action("Remove"),
				ToolbarItemConfiguration.GroupedActions(
					LabelConfiguration.TextAndIcon("Communicate","tw-icon-bullhorn"),
					new string[] {
						nameof(GuardianSendEmailView),
						nameof(StudentSendEmailView),
						nameof(GuardianMailingLabelsReport),
						nameof(GuardianPerHouseholdMailingLabelsReport),
						nameof(StudentMailingLabelsReport),
						nameof(StudentPerHouseholdMailingLabelsReport)
					}),
				ToolbarItemConfiguration.GroupedActions(
					LabelConfiguration.TextAndIcon("Other Actions","tw-icon-advanced"),
					new string[] {
						nameof(ExportGuardians),
						nameof(ExportStudents)
					})
			};
			grid.Size = SizeConfiguration.WidthValue(300);
			grid.DataFields.Add(nameof(SearchName));
			grid.DataFields.Add(nameof(Registration.CourseID));

			return grid;

		}

		/// <summary>
		/// Appends to the list it is given and returns that same list; the extra fields let the
		/// edit form carry the course, the parent person and the transcript flags it shows.
		/// </summary>
		public override List<string> AdjustEditFormDataFields(List<string> DataFields) {
			DataFields.AddRange(new List<string>() {
				nameof(PersonID),
				nameof(Title),
				nameof(CourseID),
				nameof(CourseTitle),
				nameof(SystemClassID),
				nameof(IsHonors),
				nameof(IsRepeat),
				nameof(IsWeighted),
				nameof(OnReport)
			});
			return DataFields;
		}

		/// <summary>
		/// Keeps the base edit form's settings but replaces its items with a header and course
		/// button, a tab strip for transcript options and related records, and a
		/// StudentAssessmentView subview below.
		/// </summary>
		public override Common.Admin.Views.LayoutConfiguration EditForm {
			get {
				Common.Admin.Views.LayoutConfiguration editForm = base.EditForm;
				editForm.Size = Common.Admin.Views.SizeConfiguration.Box(1000,1000);
				editForm.Items = new List<Common.Admin.Views.LayoutFieldConfiguration>() {
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>(){
						FieldConfiguration.TemplateField(nameof(EditTemplate)),
						FieldConfiguration.Button(nameof(EditClassForEnrollment))
					}),
					new Common.Admin.Views.TabConfiguration() {
						Size = SizeConfiguration.Anchor95AndHeight(200),
						Items = new List<Common.Admin.Views.LayoutFieldConfiguration>() {
							new Common.Admin.Views.TabItemConfiguration() {
								// The options tab cannot be closed, so the transcript flags stay
								// reachable alongside the related-record tabs.
								Closable = false,
								Padding = 20,
								Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Transcript Options"),
								Items = new List<Common.Admin.Views.LayoutFieldConfiguration>() {
									new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
										FieldConfiguration.Auto("CreditTypeID"),
										FieldConfiguration.Auto("PercentageOfCredit")
									}),
									new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
										FieldConfiguration.Auto("OnTranscript"),
										FieldConfiguration.Auto("OnReport"),
										FieldConfiguration.Auto("InGPA"),
										FieldConfiguration.Auto("InCollegeAdmissionGPA")
									}),
									new Fast.Horizontal(new List<LayoutFieldConfiguration>() {
										FieldConfiguration.Auto("IsHonors"),
										FieldConfiguration.Auto("IsWeighted"),
										FieldConfiguration.Auto("IsRepeat"),
										FieldConfiguration.TemplateField("")
									})
								}
							},
							SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap(new ParameterMap(nameof(Registration.RegistrationID),"ParentID").AddTo(nameof(SystemClassID), "ParentSystemClassID")),
							SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Items", typeof(GradebookStudentProgressItemView),"FORREGISTRATION"),
							SubviewConfiguration.SimpleAsFit("Gradebook Entries in this Registration",typeof(RegistrationJoinGradebookEntryView),"FORREGISTRATION"),
							SubviewConfiguration.SimpleAsFit("Assessment Periods in this Registration",typeof(RegistrationJoinAssessmentPeriodView), "FORREGISTRATION"),
							GetModifiableTab(nameof(RegistrationID))
						}
					},
					SubviewConfiguration.Simple("",typeof(StudentAssessmentView), "EDITFORREGISTRATION")
				};
				return editForm;

			}
		}

		/// <summary>
		/// New records are created through Registration.App.NewFull, which supplies the starting
		/// values of the new form.
		/// </summary>
		public override Common.Admin.Views.MethodConfiguration NewMethodConfiguration {
			get {
				return MethodConfiguration.MethodInvoke(typeof(Registration.App), "NewFull");
			}
		}

		/// <summary>
		/// Swaps the default save buttons for the course-aware ones. Both are inserted at index 0,
		/// so the one inserted second comes first: the toolbar starts SaveNewAndCloseForCourse,
		/// then SaveNewandNewForCourse. CourseTitle is added so the form has the course name to
		/// show.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {
			layout.DataFields.AddTo(nameof(CourseTitle));
			layout.TopToolbar.RemoveBy("SaveNewAndContinue");
			layout.TopToolbar.RemoveBy("SaveNewAndClose");
			layout.TopToolbar.InsertAt(0,ToolbarItemConfiguration.Action("SaveNewandNewForCourse"));
			layout.TopToolbar.InsertAt(0,ToolbarItemConfiguration.Action("SaveNewAndCloseForCourse"));
			return layout;
		}

		/// <summary>
		/// Ignores the list it is given and returns a fixed set of fields. CourseID has no field
		/// here, and the explanatory heading sits between the credit fields and the transcript
		/// flags it describes.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields) {
			return new List<LayoutFieldConfiguration>() {
				FieldConfiguration.Auto(nameof(Registration.EnrollmentID)),
				new Fast.Horizontal(new Fast.Fields.Horizontal() {
					nameof(Registration.CreditTypeID),
					nameof(Registration.PercentageOfCredit),
				}),
				FieldConfiguration.TemplateField("<h2>Course Registration Options for Transcripts</h2><hr /><p>The options selected below are taken from the default settings enabled in the course. You may edit these options here before registering the student. Any settings you change here will override all other settings for the student when you run a transcript. For example, while a course's default settings may have the 'Honors Course' option disabled, if you enable it for the student here, then when you run a transcript for the student, this course will be ultimately count as an honors course for this particular student regardless of what the course's default settings may be. If you need to change any of these settings later, you may do so by editing the student's registration for the course.</p>"),
				new Fast.Horizontal(new Fast.Fields.Horizontal() {
					nameof(Registration.InGPA),
					nameof(Registration.InCollegeAdmissionGPA), 
				}),
				new Fast.Horizontal(new Fast.Fields.Horizontal() {
					nameof(Registration.IsHonors),
					nameof(Registration.IsWeighted)
				}),
				new Fast.Horizontal(new Fast.Fields.Horizontal() {
					nameof(Registration.OnTranscript),
					nameof(Registration.OnReport)
				}),


			};
		}


		/// <summary>
		/// Points a state at Registration.App.GetByCourse and leaves everything else as given; the
		/// caller's state is changed in place and returned.
		/// </summary>
		public StateConfiguration ChangeForCourse(StateConfiguration state) {
			state.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), "GetByCourse");
			return state;
		}

		/// <summary>
		/// Reshapes a course registration grid: the columns become registrant, credit percentage,
		/// final assessment and narrative, and the three value fields are added to DataFields so
		/// those columns have data.
		/// </summary>
		public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration form) {
			form.DataFields.Add(nameof(Registration.PercentageOfCredit));
			form.DataFields.Add(nameof(FinalAssessment));
			form.DataFields.Add(nameof(AssessmentNarrativeText));
			var grid = form.Items.GetFirstGrid();
			grid.ColumnSetup = new List<GridColumnConfiguration>() {
				GridColumnConfiguration.Simple(nameof(Registration.RegistrationID)),
				GridColumnConfiguration.Simple(nameof(EnrollmentTitle), 200, "Registrant"),
				GridColumnConfiguration.Simple(nameof(Registration.PercentageOfCredit), 150),
				GridColumnConfiguration.Simple(nameof(FinalAssessment), 150),
				GridColumnConfiguration.Simple(nameof(AssessmentNarrativeText), 200)
			};
			// NewForCourse is inserted first and the list is cleaned up before Search is appended,
			// so Search ends up last. Both later inserts go before Remove, which leaves the order
			// LaunchAutoRegister, QuickAssessment, Remove.
			form.TopToolbar.InsertAt(0,ToolbarItemConfiguration.Action("NewForCourse"));
			form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
			form.InitialSort = new Common.Lib.Linq.SortBy() { PropertyName = nameof(EnrollmentTitle),Direction = SortDirection.Ascending};
			form.TopToolbar.Add(ToolbarItemConfiguration.Search);
			form.TopToolbar.InsertBefore(x => x.PropertyName == "Remove", ToolbarItemConfiguration.Action("LaunchAutoRegister"));
			form.TopToolbar.InsertBefore(x => x.PropertyName == "Remove", ToolbarItemConfiguration.Action("QuickAssessment"));

			form.CssClass = "tw-top-toolbar-long-buttons";
			return form;
		}

		/// <summary>
		/// Ignores its argument: it rebuilds the layout from ForCourseForm run through
		/// ChangeForCourseForm, then retargets it to enrollments. Its toolbar replaces the course
		/// toolbar entirely, and the registrant column is turned into a "Course" column, because
		/// within one enrollment the course is what differs from row to row.
		/// </summary>
		public LayoutConfiguration ChangeForEnrollmentForm(LayoutConfiguration layout) {
			layout = ChangeForCourseForm(ForCourseForm);
			layout.LayoutCommand = "FORENROLLMENTFORM";
			layout.DataFields.Add(nameof(Registration.CourseID));
			layout.DataFields.Add(nameof(FinalAssessment));
			layout.DataFields.Add(nameof(AssessmentNarrativeText));
			layout.ListenForDataChanges = true;
			layout.InitialSort = new Common.Lib.Linq.SortBy() { PropertyName = nameof(CourseTitle),Direction = SortDirection.Ascending};
			layout.TopToolbar = new List<ToolbarItemConfiguration>() {
				ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("Edit Registration","tw-icon-edit")),
				ToolbarItemConfiguration.Action("EditClass"),
				ToolbarItemConfiguration.Action("Remove")
			};
			GridConfiguration grid = layout.Items.GetFirstGrid();
			grid.ColumnSetup.ChangePropertyName(nameof(EnrollmentTitle),nameof(CourseTitle));
			grid.ColumnSetup.ChangeTitle(nameof(CourseTitle),"Course");
			return layout;
		}

		/// <summary>
		/// Read-only in practice: the getter asks a new Registration for its system class id, and
		/// the setter discards any value. NoteView receives it as ParentSystemClassID.
		/// </summary>
		[DataField]
		public int SystemClassID {
			get {
				return new Registration().GetSystemClassId();
			}set {

			}
		}

		/// <summary>
		/// Primary key, filled with a new Guid for new records and hidden and disabled on forms;
		/// both export links and the advanced search rows key on it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Registration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid RegistrationID { get; set; }

		/// <summary>
		/// Foreign key to Course whose Title fills CourseTitle; the course-scoped forms remove this
		/// field because the parent course supplies it.
		/// </summary>
		[PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.PropertyFilter)]
		[ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
		[IsRequired]
		[NiceName("Course")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CourseID { get; set; }

		[DataField]
		[Sortable, Searchable]
		[NiceName("Course")]
		public string CourseTitle { get; set; }

		/// <summary>
		/// The registrant is an enrollment. The picklist is limited by
		/// StudentsCanRegisterForPickList, and the display text comes into EnrollmentTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(StudentsCanRegisterForPickList), Mode = PicklistMode.PropertyFilter)]
		[ForeignKey(typeof(Enrollment), null, "EnrollmentTitle", "Enrollment")]
		[IsRequired]
		[NiceName("Registrant")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid EnrollmentID { get; set; }

		[DataField]
		[Sortable, Searchable]
		[NiceName("Enrollment")]
		public string EnrollmentTitle { get; set; }

		/// <summary>
		/// New records default to the default CreditType record instead of staying empty, so the
		/// required check passes without a choice.
		/// </summary>
		[NewValue(NewValue.SpecialValue.DefaultRecord)]
		[PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.PropertyFilter)]
		[ForeignKey(typeof(CreditType), "Title", "CreditTypeTitle", "CreditType")]
		[IsRequired]
		[NiceName("Credit Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CreditTypeID { get; set; }

		[DataField]
		[Sortable, Searchable]
		[NiceName("Credit Type")]
		public string CreditTypeTitle { get; set; }

		/// <summary>
		/// Required and nullable: it starts empty unless the new record supplies a value, and a
		/// required check on the form then asks for one.
		/// </summary>
		[IsRequired]
		[NiceName("Percentage Of Credit Earned", "This field will only affect a student's earned credits (not the attempted credits) for a course. <strong>Attempted Credits</strong> (also known as course credits or possible credits) are the total number of possible credits that may be earned in a course (these are assigned when a course is created). The percentage you enter here in the 'Percentage of Credit Earned' field will affect a student's <strong>Earned Credits</strong>. The student's earned credits for the course will be a percent (entered in this field) of the attempted credits; by default students earn 100% of the attempted credits if they receive a passing grade for the course, but you may change this. For example, suppose the course is assigned 4 possible credits. If you enter 50% in this field, then the attempted credits will be 4 credits but the earned credits will be reduced to 2 credits. If you leave 100% in the field, then the attempted credits and the earned credits will both be 4 credits. If you are curious about how this affects transcripts, JalmeVo offers several transcript reports and you may choose to hide the attempted credits column on many of these transcript reports. Attempted credits do not affect GPAs, only earned credits affect GPAs.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? PercentageOfCredit { get; set; }

		[NiceName("Show on Transcript")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool OnTranscript { get; set; }

		/// <summary>
		/// The help text states that this flag takes effect only when the chosen credit type has
		/// "Earn Credit" enabled.
		/// </summary>
		[NiceName("Count Toward GPA", "NOTE: This option works ONLY if the 'Earn Credit' option in the 'Credit Type' is enabled. This is ignored if 'Earn Credit' is disabled.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool InGPA { get; set; }

		[NiceName("Honors", "Courses for this Student will show up as honors on transcripts. Note that this option does not turn on Weighted Assessment Values. For that please use 'Is Weighted'")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool IsHonors { get; set; }

		/// <summary>
		/// Audit fields: disabled on forms, with the timestamps defaulting to now on new records;
		/// EditFormAdditionalDataFields adds all four so the edit form carries them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Unlike most flags here, this one and OnReport default to true on new records.
		/// </summary>
		[IsRequired]
		[NiceName("In College Admission GPA", "NOTE: This option works ONLY if the 'Earn Credit' option in the 'Credit Type' is enabled. This is ignored if 'Earn Credit' is disabled.<br /><br />Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool InCollegeAdmissionGPA { get; set; }

		[IsRequired]
		[NiceName("Is Repeat", "This will mark this registration as a repeat course for the student. That means the student is retaking this course.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool IsRepeat { get; set; }

		[IsRequired]
		[NiceName("Show On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool OnReport { get; set; }

		[IsRequired]
		[NiceName("Is Weighted", "Assessments for this Student will use the weighted values.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool IsWeighted { get; set; }

		/// <summary>
		/// Registrations of one course. OperatingOnTypeMatchPropertyName ties the state to the
		/// CourseID of the parent record, and GetByCourseID loads the rows.
		/// </summary>
		public virtual StateConfiguration ForCourse {
			get {
				var newState = RunAdjustment(Grid);
				newState.Command = "FORCOURSE";
				newState.LayoutCommand = "FORCOURSEFORM";
				newState.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), "GetByCourseID");
				newState.OperatingOnTypeMatchPropertyName = "CourseID";
				return newState;
			}
		}

		/// <summary>
		/// Tailors the base grid to a single course: the course column is dropped because every row
		/// has the same course, and delete, double-click, New and Delete are redirected to the
		/// course-scoped members.
		/// </summary>
		public virtual LayoutConfiguration ForCourseForm {
			get {
				var newLayout = RunAdjustment(GridForm);
				newLayout.LayoutCommand = "FORCOURSEFORM";
				newLayout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("CourseTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForCourse";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForCourse";
					// The new "Edit " entry is inserted before the original Edit is retitled. The
					// retitle matches the PropertyName "Edit" exactly, so it leaves the new
					// EditForCourse entry alone.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCourse", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				newLayout.TopToolbar.ChangePropertyName("New", "NewForCourse");
				// The base sort is applied only when the layout has none, so an existing initial
				// sort is kept.
				if (newLayout.InitialSort == null)
					AdjustGridSort(newLayout);
				newLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
				newLayout.Label = LabelConfiguration.TextOnly("Registrations");
				// BottomToolbar can be null on the base layout, hence the check before the Tree
				// item is removed.
				if (newLayout.BottomToolbar != null)
					newLayout.BottomToolbar.RemoveBy("Tree");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		/// <summary>
		/// The header shows the parent's Title through the template's __view context.
		/// </summary>
		[TemplateField]
		public string NewForCourseTemplate {
			get {
				return "<div class='tw-info-header'>Add Registration to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForCourse {
			get {
				var newState = RunAdjustment(New);
				newState.Command = "NEWFORCOURSE";
				newState.LayoutCommand = "NEWFORCOURSEFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return newState;
			}
		}

		/// <summary>
		/// New form for a course-scoped registration. CourseID is removed because the parent
		/// supplies it, and the RegistrationID field is wrapped in a fieldset that invites finding
		/// an existing registration. SaveNewAndContinue is renamed SaveNewAndNew and made the Enter
		/// key action.
		/// </summary>
		public virtual LayoutConfiguration NewForCourseForm {
			get {
				var newLayout = RunAdjustment(NewForm);
				newLayout.LayoutCommand = "NEWFORCOURSEFORM";
				newLayout.Items.RemoveBy("CourseID");
				newLayout.Label.Text = "Add Registration to Course";
				newLayout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));
				newLayout.Items.ReplaceBy(x => x.PropertyName == "RegistrationID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Registration or create a new one..."),
					Layout = FieldSetLayout.Fit,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("RegistrationID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				newLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				newLayout.TopToolbar.SetEnter("SaveNewAndNew");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		public virtual StateConfiguration EditForCourse {
			get {
				var newState = RunAdjustment(Edit);
				newState.Command = "EDITFORCOURSE";
				newState.LayoutCommand = "EDITFORCOURSEFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return newState;
			}
		}

		/// <summary>
		/// Edit form for a course-scoped registration, without the CourseID field and with the
		/// first field marked for focus.
		/// </summary>
		public virtual LayoutConfiguration EditForCourseForm {
			get {
				var newLayout = RunAdjustment(EditForm);
				newLayout.LayoutCommand = "EDITFORCOURSEFORM";
				newLayout.Items.RemoveBy("CourseID");
				MarkFirstFocusField(newLayout.Items);
				return newLayout;
			}
		}

		/// <summary>
		/// Same as the inherited Delete under its own command, relabelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForCourse {
			get {
				var newAction = RunAdjustment(Delete);
				newAction.Command = "DELETEFORCOURSE";
				newAction.Label.Text = "Remove";
				return newAction;
			}
		}

		/// <summary>
		/// Same pattern as ForCourse, keyed on CreditTypeID and loaded through GetByCreditTypeID.
		/// </summary>
		public virtual StateConfiguration ForCreditType {
			get {
				var newState = RunAdjustment(Grid);
				newState.Command = "FORCREDITTYPE";
				newState.LayoutCommand = "FORCREDITTYPEFORM";
				newState.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), "GetByCreditTypeID");
				newState.OperatingOnTypeMatchPropertyName = "CreditTypeID";
				return newState;
			}
		}

		/// <summary>
		/// Mirrors ForCourseForm for a credit type: the CreditTypeTitle column is dropped and the
		/// actions point at the credit-type members.
		/// </summary>
		public virtual LayoutConfiguration ForCreditTypeForm {
			get {
				var newLayout = RunAdjustment(GridForm);
				newLayout.LayoutCommand = "FORCREDITTYPEFORM";
				newLayout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("CreditTypeTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForCreditType";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForCreditType";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCreditType", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				newLayout.TopToolbar.ChangePropertyName("New", "NewForCreditType");
				if (newLayout.InitialSort == null)
					AdjustGridSort(newLayout);
				newLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForCreditType");
				newLayout.Label = LabelConfiguration.TextOnly("Registrations");
				if (newLayout.BottomToolbar != null)
					newLayout.BottomToolbar.RemoveBy("Tree");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		[TemplateField]
		public string NewForCreditTypeTemplate {
			get {
				return "<div class='tw-info-header'>Add Registration to Credit Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForCreditType {
			get {
				var newState = RunAdjustment(New);
				newState.Command = "NEWFORCREDITTYPE";
				newState.LayoutCommand = "NEWFORCREDITTYPEFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return newState;
			}
		}

		/// <summary>
		/// Mirrors NewForCourseForm, with CreditTypeID removed because the parent credit type
		/// supplies it.
		/// </summary>
		public virtual LayoutConfiguration NewForCreditTypeForm {
			get {
				var newLayout = RunAdjustment(NewForm);
				newLayout.LayoutCommand = "NEWFORCREDITTYPEFORM";
				newLayout.Items.RemoveBy("CreditTypeID");
				newLayout.Label.Text = "Add Registration to Credit Type";
				newLayout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCreditTypeTemplate"));
				newLayout.Items.ReplaceBy(x => x.PropertyName == "RegistrationID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Registration or create a new one..."),
					Layout = FieldSetLayout.Fit,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("RegistrationID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				newLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				newLayout.TopToolbar.SetEnter("SaveNewAndNew");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		public virtual StateConfiguration EditForCreditType {
			get {
				var newState = RunAdjustment(Edit);
				newState.Command = "EDITFORCREDITTYPE";
				newState.LayoutCommand = "EDITFORCREDITTYPEFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return newState;
			}
		}

		public virtual LayoutConfiguration EditForCreditTypeForm {
			get {
				var newLayout = RunAdjustment(EditForm);
				newLayout.LayoutCommand = "EDITFORCREDITTYPEFORM";
				newLayout.Items.RemoveBy("CreditTypeID");
				MarkFirstFocusField(newLayout.Items);
				return newLayout;
			}
		}

		public virtual ActionConfiguration DeleteForCreditType {
			get {
				var newAction = RunAdjustment(Delete);
				newAction.Command = "DELETEFORCREDITTYPE";
				newAction.Label.Text = "Remove";
				return newAction;
			}
		}

		/// <summary>
		/// Same pattern as ForCourse, keyed on EnrollmentID and loaded through GetByEnrollmentID;
		/// RegistrationFormForEnrollments shows it as its "Courses Registered For" pane.
		/// </summary>
		public virtual StateConfiguration ForEnrollment {
			get {
				var newState = RunAdjustment(Grid);
				newState.Command = "FORENROLLMENT";
				newState.LayoutCommand = "FORENROLLMENTFORM";
				newState.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), "GetByEnrollmentID");
				newState.OperatingOnTypeMatchPropertyName = "EnrollmentID";
				return newState;
			}
		}

		/// <summary>
		/// Mirrors ForCourseForm for an enrollment: the EnrollmentTitle column is dropped and the
		/// actions point at the enrollment-scoped members.
		/// </summary>
		public virtual LayoutConfiguration ForEnrollmentForm {
			get {
				var newLayout = RunAdjustment(GridForm);
				newLayout.LayoutCommand = "FORENROLLMENTFORM";
				newLayout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
					grid.ColumnSetup.RemoveBy("EnrollmentTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForEnrollment";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForEnrollment";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForEnrollment", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				newLayout.TopToolbar.ChangePropertyName("New", "NewForEnrollment");
				if (newLayout.InitialSort == null)
					AdjustGridSort(newLayout);
				newLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForEnrollment");
				newLayout.Label = LabelConfiguration.TextOnly("Registrations");
				if (newLayout.BottomToolbar != null)
					newLayout.BottomToolbar.RemoveBy("Tree");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		[TemplateField]
		public string NewForEnrollmentTemplate {
			get {
				return "<div class='tw-info-header'>Add Registration to Enrollment <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForEnrollment {
			get {
				var newState = RunAdjustment(New);
				newState.Command = "NEWFORENROLLMENT";
				newState.LayoutCommand = "NEWFORENROLLMENTFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return newState;
			}
		}

		/// <summary>
		/// Mirrors NewForCourseForm, with EnrollmentID removed because the parent enrollment
		/// supplies it.
		/// </summary>
		public virtual LayoutConfiguration NewForEnrollmentForm {
			get {
				var newLayout = RunAdjustment(NewForm);
				newLayout.LayoutCommand = "NEWFORENROLLMENTFORM";
				newLayout.Items.RemoveBy("EnrollmentID");
				newLayout.Label.Text = "Add Registration to Enrollment";
				newLayout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEnrollmentTemplate"));
				newLayout.Items.ReplaceBy(x => x.PropertyName == "RegistrationID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing Registration or create a new one..."),
					Layout = FieldSetLayout.Fit,
					Items = new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Auto("RegistrationID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				newLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				newLayout.TopToolbar.SetEnter("SaveNewAndNew");
				newLayout.FocusPropertyName = FirstFocusableField(newLayout.Items);
				return newLayout;
			}
		}

		public virtual StateConfiguration EditForEnrollment {
			get {
				var newState = RunAdjustment(Edit);
				newState.Command = "EDITFORENROLLMENT";
				newState.LayoutCommand = "EDITFORENROLLMENTFORM";
				newState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return newState;
			}
		}

		public virtual LayoutConfiguration EditForEnrollmentForm {
			get {
				var newLayout = RunAdjustment(EditForm);
				newLayout.LayoutCommand = "EDITFORENROLLMENTFORM";
				newLayout.Items.RemoveBy("EnrollmentID");
				MarkFirstFocusField(newLayout.Items);
				return newLayout;
			}
		}

		/// <summary>
		/// Same as the inherited Delete under its own command, relabelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForEnrollment {
			get {
				var newAction = RunAdjustment(Delete);
				newAction.Command = "DELETEFORENROLLMENT";
				newAction.Label.Text = "Remove";
				return newAction;
			}
		}

		/// <summary>
		/// Each key column is listed with width 0 beside its title column with width 120, so rows
		/// carry both the id and the readable title.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var columns = new FastColumnList();
				columns.Add("RegistrationID", 0);
				columns.Add("CourseTitle", 120);
				columns.Add("CourseID", 0);
				columns.Add("EnrollmentTitle", 120);
				columns.Add("EnrollmentID", 0);
				columns.Add("CreditTypeTitle", 120);
				columns.Add("CreditTypeID", 0);
				columns.Add("PercentageOfCredit", 120);
				columns.Add("OnTranscript", 108);
				columns.Add("InGPA", 45);
				columns.Add("IsHonors", 72);
				return columns;
			}
		}

		public override string GridLabelText {
			get {
				return "Registrations";
			}
		}

		/// <summary>
		/// Sorts by course title ascending, the same property and direction as
		/// GridInitialSortProperty and GridInitialSortDirection.
		/// </summary>
		public override SortBy GridInitialSort {
			get {
				return new SortBy() { PropertyName = "CourseTitle", Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle {
			get {
				return "Edit Registration";
			}
		}

		/// <summary>
		/// Starts from OverrideNewFormItems, or from AdjustNewFormItems when that is null, and
		/// appends a tab strip of related records. AdjustNewFormItems ignores its argument, so
		/// NewFormFields does not shape this list.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The Notes map pairs RegistrationID with ParentID and SystemClassID with
				// ParentSystemClassID, the same pairs EditForm builds with ParameterMap.
				fields.Add(new TabConfiguration() {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>() {
						SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap(new string[] { "RegistrationID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
						SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Items", typeof(GradebookStudentProgressItemView), "FORREGISTRATION"),
						SubviewConfiguration.SimpleAsFit("Gradebook Entries in this Registration", typeof(RegistrationJoinGradebookEntryView), "FORREGISTRATION"),
						SubviewConfiguration.SimpleAsFit("Assessment Periods in this Registration", typeof(RegistrationJoinAssessmentPeriodView), "FORREGISTRATION"),
						GetModifiableTab("RegistrationID")
					}
				});
				return fields;
			}
		}

		/// <summary>
		/// Starts from the three new-form fields and adds the audit and title fields only when
		/// missing, giving 3 + 7 = 10 names and no duplicates.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var fields = NewFormAdditionalDataFields.ToList();
				if (!fields.Contains("Created")) fields.Add("Created");
				if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
				if (!fields.Contains("Modified")) fields.Add("Modified");
				if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
				if (!fields.Contains("CourseTitle")) fields.Add("CourseTitle");
				if (!fields.Contains("EnrollmentTitle")) fields.Add("EnrollmentTitle");
				if (!fields.Contains("CreditTypeTitle")) fields.Add("CreditTypeTitle");
				return fields.ToArray();
			}
		}

		public override string NewFormTitle {
			get {
				return "Add Registration";
			}
		}

		/// <summary>
		/// Every transcript option is listed in one column, each as an Auto field rendered from its
		/// attributes.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get {
				return new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("CourseID"),
					FieldConfiguration.Auto("EnrollmentID"),
					FieldConfiguration.Auto("CreditTypeID"),
					FieldConfiguration.Auto("PercentageOfCredit"),
					FieldConfiguration.Auto("OnTranscript"),
					FieldConfiguration.Auto("InGPA"),
					FieldConfiguration.Auto("IsHonors"),
					FieldConfiguration.Auto("InCollegeAdmissionGPA"),
					FieldConfiguration.Auto("IsRepeat"),
					FieldConfiguration.Auto("OnReport"),
					FieldConfiguration.Auto("IsWeighted")
				};
			}
		}

		/// <summary>
		/// Extra values the new form carries without fields: the key, the parent view and
		/// SystemClassID for NoteView.
		/// </summary>
		public override string[] NewFormAdditionalDataFields {
			get {
				return new string[] { "RegistrationID", "ParentView", "SystemClassID" };
			}
		}
	}
}

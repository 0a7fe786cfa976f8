/*
 * Builds the admin screen that links a JalmeVo course to a Canvas course, from data fields,
 * states, actions, view links and form layouts. The Main state runs a fixed chain of checks: site
 * configuration, authentication, an available client, three account permissions, a stored course
 * mapping, the Canvas course itself and the teacher's enrollment. At the first stage that fails it
 * returns an anonymous object of status flags and joined messages, so later stages run only when
 * every earlier one passed. When all pass, it sorts the course's JalmeVo students by whether they
 * match a Canvas student enrollment. MainForm and AuthStatusForm show or hide sections from those
 * flags. Redirect starts the OAuth sign-in with a state cookie, Disconnect ends the session and
 * clears cached entries, and AttachCanvasCourse writes the course mapping record that Main later
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;

namespace Galsanex.Platform.Application.Views
{
	using Enrollment = JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Enrollment;
    /// <summary>
    /// View configuration whose public properties (data fields, states, actions, links and layouts)
    /// make up the screen; names such as "Main", "Redirect" or "AttachCanvasCourse" in Command
    /// strings and in Button or Action references are how the layouts and states point at each
    /// other.
    /// </summary>
    public class CanvasView : ViewConfiguration
    {
        #region Fields 

		[DataField]
		[DoNotEncode]
		public string CanvasCourseURL { get; set; }

        /// <summary>
        /// Main fills this with either the HTML-encoded Canvas course name or a red &lt;font&gt;
        /// notice, so the markup must reach the page unencoded; the encoding of the real name
        /// happens in Main instead.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CanvasCourseName { get; set; }

		[DataField]
		public string CanvasEnabled { get; set; }

		[DataField]
		public string CanvasHavePermissions { get; set; }

		[DataField]
		public string CanvasHasCourse { get; set; }

		[DataField]
		public string CanvasTeacherEnrolled { get; set; }

		/// <summary>
		/// Main builds this from validation messages joined with "&lt;br&gt;", and MainForm shows
		/// it inside an alert box, so encoding here would print the tags as text.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string ResultMessage { get; set; }

		/// <summary>
		/// Holds the anchor markup built by Redirect, which RedirectForm renders through
		/// {{Script}}; encoding would show the HTML source instead of a button.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string Script { get; set; }


		[DataField]
		public string AccessToken { get; set; }

		[DataField]
		public string RefreshToken { get; set; }

		[DataField]
		public bool CanvasAuthenticated { get; set; }

		[DataField]
		[PicklistField(PicklistName = typeof(CanvasAccountPickList), Mode = PicklistMode.PopulateOnly)]
		public string AccountChoice { get; set; }

		[DataField]
		[PicklistField(PicklistName = typeof(CanvasUserPickList), Mode = PicklistMode.PopulateOnly)]
		public string UserChoice { get; set; }

		/// <summary>
		/// Main sets this to markup with a green "Established" span; AuthStatusForm shows it in an
		/// &lt;h4&gt; heading.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string CanvasConnectionStatus { get; set; }

		/// <summary>
		/// Only StudentEnrollment entries from the Canvas course; stays null in Main when the
		/// course has no mapping or the enrollment call returns null.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public List<Enrollment> CanvasStudents { get; set; }

		/// <summary>
		/// Main returns only the JalmeVo students matched to exactly one Canvas student enrollment
		/// under this name, not every student of the course.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public List<Student.Full> JalmeVoStudents { get; set; }

		[DataField]
		[DoNotEncode]
		public string CanvasCourseStatus { get; set; }

		[DataField]
		[DoNotEncode]
		public string CanvasTeacherStatus { get; set; }

		[DataField]
		[DoNotEncode]
		public string CanvasStudentStatus { get; set; }

        /// <summary>
        /// AttachCanvasCourse reads the selected value as an Int32 Canvas course id, and treats 0
        /// as no selection.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(CanvasCourseNotInJalmeVo), Mode = PicklistMode.PopulateOnly)]
        public string AllCourses { get; set; }

		[DataField]
		public bool HideAuthButton { get; set; }


		#endregion 

		#region Actions & Views 

		/// <summary>
		/// Layout is AuthStatusForm; MainForm embeds this state as a masked subview in its
		/// "Authentication Status" box.
		/// </summary>
		public StateConfiguration AuthStatus
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "AuthStatus",
					LayoutCommand = "AuthStatusForm",
					OperatingOnTypes = new List<Type>() {typeof(Canvas)},
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
                        throw new Exception("Canvas Not Implemented Error");
					})

				};
			}
		}

		/// <summary>
		/// Each failing gate in this lambda returns at once with the flags reached so far, so the
		/// client can tell how far setup got: for example a site that is configured but not signed
		/// in returns CanvasEnabled true, CanvasAuthenticated false and every later flag false.
		/// </summary>
		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "Main",
					LayoutCommand = "MainForm",
					Label = LabelConfiguration.TextAndIcon("Canvas", "tw-icon-activate"),
					OperatingOnTypes = new List<Type>() {typeof(Canvas)},
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// These flags start false and each is set to true only after its own gate
						// passes; every early return copies them, so their order matches the order
						// of the checks below.
						JalmeVo.Integrations.SDKs.Canvas.Lib.Client canvas_client;
						var IsSiteCanvasEnabled = false;
						var IsAuthenticationSuccessful = false;
						bool HasAllPermissions = false;
						bool HaveStudentsBeenAdded = false;
						bool IsCourseAvailable = false;
						int CanvasCourseId = 0;
						string CanvasCourseURL = "";

						// Each gate adds a result on failure and then tests WasSuccessful, so the
						// returns below depend on AddResult turning the collection unsuccessful.
						ValidationResultCollection results = ValidationResultCollection.Success;
						// The same site check is used by MainForm to drop its toolbar, so the two
						// stay in step.
						if (!Canvas.App.CanvasConfiguredForSite())
						{
							results.AddResult("Canvas", "Canvas has not been configured for this JalmeVo Site.");
						}
						else
						{
							IsSiteCanvasEnabled = true;
						}

						// Joins messages with "<br>": two messages "A" and "B" give "A<br>B". A
						// message is added without a separator whenever the text so far is still
						// empty, so an empty first message leaves no leading "<br>".
						if (!results.WasSuccessful)
						{
							//write out results
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded
							};
						}



						// Reached only when the site is configured, so CanvasEnabled is already
						// true in this return.
						if (!Canvas.App.IsAuthenticated())
						{
							// The message combines the app's no-auth text and instructions with
							// one space; the empty first argument means no field name is attached.
							results.AddResult("", Canvas.App.CANVAS_NO_AUTH_MESSAGE + " " + Canvas.App.CANVAS_NO_AUTH_INSTRUCTIONS);
							IsAuthenticationSuccessful = false;
						}
						else
						{
							IsAuthenticationSuccessful = true;
						}

						if (!results.WasSuccessful)
						{
							//write out results
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded
							};
						}

						// The client can still be null after IsAuthenticated passed; that case
						// reports the same no-auth message as a failed authentication, but with
						// CanvasAuthenticated already true.
						canvas_client = Canvas.CanvasClient.Current;
						if (canvas_client is null)
						{
							results.AddResult("", Canvas.App.CANVAS_NO_AUTH_MESSAGE + " " + Canvas.App.CANVAS_NO_AUTH_INSTRUCTIONS);

							if (!results.WasSuccessful)
							{
								//write out results
								string AllMessages = "";
								foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
								{
									if (String.IsNullOrEmpty(AllMessages))
									{
										AllMessages = r.Message;
									}
									else
									{
										AllMessages = AllMessages + "<br>" + r.Message;
									}
								}
								return new
								{
									ResultMessage = AllMessages,
									ResultWasSuccessful = results.WasSuccessful,
									CanvasEnabled = IsSiteCanvasEnabled,
									CanvasAuthenticated = IsAuthenticationSuccessful,
									CanvasHavePermissions = HasAllPermissions,
									CanvasHasCourse = IsCourseAvailable,
									CanvasTeacherEnrolled = HaveStudentsBeenAdded
								};
							}
						}

						// Permissions are read for the signed-in Canvas user; the three checks
						// below each add their own message, so every missing permission is listed
						// in one response rather than only the first.
						var all_permissions = canvas_client.AccountsManager.GetPermissionsForCurrentUser();

						// A permission counts only when an entry with that exact name exists and
						// is Enabled; the Count() < 1 test runs first, so FirstOrDefault is never
						// dereferenced when the name is absent.
						if (all_permissions.Where((x) => x.Name == "manage_user_logins").Count() < 1 || !all_permissions.Where((x) => x.Name == "manage_user_logins").FirstOrDefault().Enabled)
							results.AddResult("", "Missing Permission: Users - manage login details (manage_user_logins)");

						if (all_permissions.Where((x) => x.Name == "create_courses").Count() < 1 || !all_permissions.Where((x) => x.Name == "create_courses").FirstOrDefault().Enabled)
							results.AddResult("", "Missing Permission: create_courses");

						if (all_permissions.Where((x) => x.Name == "manage_courses").Count() < 1 || !all_permissions.Where((x) => x.Name == "manage_courses").FirstOrDefault().Enabled)
							results.AddResult("", "Missing Permission: Courses - add / edit / delete (manage_courses)");


						if (!results.WasSuccessful)
						{
							//write out results
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded
							};
						}

						// Set only after all three permission checks passed, so every later return
						// reports CanvasHavePermissions true.
						HasAllPermissions = true;						

						// The JalmeVo course id comes from the request parameters; without it
						// there is nothing to look up, and the response keeps the flags reached so
						// far.
						var CourseID = p.GetValueOr<Guid?>("CourseID");
						if (!CourseID.HasValue)
						{
							results.AddResult("", "Missing JalmeVo CourseID");
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded
							};
						}

						// The course mapping is an IntegrationData child of the JalmeVo course
						// with IntegrationCode "CANVAS", Namespace set to the Canvas Course
						// model's full type name and Key "id"; its Value holds the Canvas course
						// id as text. AttachCanvasCourse writes records with this Namespace and
						// Key.
						QueryModifier course_query_modifier = new QueryModifier();
						course_query_modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("IntegrationCode", "System.String", "CANVAS"));
						course_query_modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Namespace", "System.String", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName));
						course_query_modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Key", "System.String", "id"));
						// When several records match, only the first one returned is used.
						var id_integration = IntegrationData.App.GetByParentID(CourseID.Value, course_query_modifier).FirstOrDefault();

						if (!(id_integration is null))
						{
							// Convert.ToInt32 throws on a Value that is not a whole number, and
							// that exception is not caught in this lambda.
							CanvasCourseId = Convert.ToInt32(id_integration.Value);
						}
						else
						{
							results.AddResult("", "Canvas Course has not been added to JalmeVo");
						}
						if (!results.WasSuccessful)
						{
							//write out results
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded
							};
						}

						// True here means a mapping exists; it is turned back to false if fetching
						// the Canvas course throws.
						IsCourseAvailable = true;

						//Check to see if the course exists in canvas.
						JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course canvas_course = null;
						string message = "";
						try
						{
							// Any exception from the fetch is swallowed and turned into a result
							// message, which makes WasSuccessful false for the branch below.
							canvas_course = canvas_client.CoursesManager.Get(CanvasCourseId, false);
						}
						catch { results.AddResult("", "Unable to Find canvas Course"); IsCourseAvailable = false; }


						// Three outcomes: fetch threw (results unsuccessful) gives the "removed"
						// notice, a null course gives the "no access" notice, and a found course
						// gives its encoded name and a URL.
						if (results.WasSuccessful)
						{
							if (canvas_course is null)
							{
								message = "<font color=\"red\">User does not have access to view this canvas course.</font>";
							}
							else
							{

								message = System.Web.HttpUtility.HtmlEncode(canvas_course.Name);
								// The URL joins the Domain app setting, "/courses/" and the course
								// Id; a course with Id 42 gives a path ending in /courses/42.
								CanvasCourseURL = String.Format("https://{0}/courses/{1}", ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.Domain"], canvas_course.Id);
							}
						}
						else
						{
							message = "<font color=\"red\">It appears the canvas course has been removed.</font>";
						}

						// This request asks only for teacher enrollments of the mapped course; it
						// runs even when the course fetch above failed, so both kinds of messages
						// can appear together.
						EnrollmentRequest enrollment_request = new EnrollmentRequest { CourseId = CanvasCourseId, Type = "TeacherEnrollment" };
						IEnumerable<Enrollment> enrollments = null;

						try
						{
							// When this call throws, enrollments stays null, so the branch further
							// down also adds its own message and the response carries two
							// teacher-enrollment messages.
							enrollments = canvas_client.CoursesManager.GetEnrollment(enrollment_request, 1, 500);
						}
						catch
						{
							results.AddResult("", "Teacher Enrollments: Unable to retrieve enrollment for teacher");
						}

						// A non-null but empty list means the user is not enrolled. Only a
						// null list counts as a retrieval failure.
						if (!(enrollments is null))
						{
							// Matches enrollments against the user id of the current Canvas
							// session, so the check is about the signed-in user being a teacher in
							// the course.
							var teacher_enrollment = enrollments.Where((Enrollment x) => x.UserId == canvas_client.Auth.Session.AuthUser.Id).FirstOrDefault();
							if (teacher_enrollment is null)
							{
								results.AddResult("", "Teacher Enrollments: Course Exists in JalmeVo but current user is not enrolled as a teacher.");
								// The course URL is added as a separate message, so it shows in
								// ResultMessage on its own line after the "<br>" separator.
								results.AddResult("", String.Format("https://{0}/courses/{1}", ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.Domain"], CanvasCourseId));
							}
						}
						else if (enrollments is null)
						{
							results.AddResult("", "Teacher Enrollments: Unable to retrieve teacher enrollments for this course.");
						}

						// This return also carries the course id, URL and name message, so
						// MainForm can show course details even when the teacher check failed.
						if (!results.WasSuccessful)
						{
							//write out results
							string AllMessages = "";
							foreach (ValidationResult r in results.ExceptionsWarningsAndFatals)
							{
								if (String.IsNullOrEmpty(AllMessages))
								{
									AllMessages = r.Message;
								}
								else
								{
									AllMessages = AllMessages + "<br>" + r.Message;
								}
							}
							return new
							{
								ResultMessage = AllMessages,
								ResultWasSuccessful = results.WasSuccessful,
								CanvasEnabled = IsSiteCanvasEnabled,
								CanvasAuthenticated = IsAuthenticationSuccessful,
								CanvasHavePermissions = HasAllPermissions,
								CanvasHasCourse = IsCourseAvailable,
								CanvasTeacherEnrolled = HaveStudentsBeenAdded,
								CanvasCourseID = CanvasCourseId,
								CanvasCourseURL = CanvasCourseURL,
								CanvasCourseName = message
							};
						}
						else
						{
							// Set once the teacher check passed; Main reports this value as
							// CanvasTeacherEnrolled.
							HaveStudentsBeenAdded = true;
						}
						var AuthStatus = "";
						var CourseStatus = "";
						var TeacherStatus = "";
						var StudentStatus = "";
						bool CanvasCourseFound = false;
						bool CanvasTeacherEnrolled = false;
						List<Enrollment> CanvasStudents = null;
						// Every JalmeVo student of the course; the loop below splits it into
						// matched and missing lists.
						var JalmeVoStudents = Student.App.GetListByCourseID(CourseID.Value);
						var additionStudents = new List<Student.Full>();
						var StudentsMissingCanvas = new List<Student.Full>();

						// Fixed text, since reaching this point means authentication already
						// passed.
						AuthStatus = @"Canvas OAuth Connection <font color='green'>Established</font>";

						// CourseID always has a value here, because the null case returned
						// earlier.
						if (CourseID.HasValue)
						{
							var id_query = new QueryModifier();
							id_query.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("IntegrationCode", "System.String", "CANVAS"));
							id_query.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Namespace", "System.String", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName));
							id_query.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Key", "System.String", "id"));
							var course_integration = IntegrationData.App.GetByParentID(CourseID.Value, id_query).FirstOrDefault();

							if (!(course_integration is null))
							{
								CanvasCourseId = Convert.ToInt32(course_integration.Value);
							}

							// A mapping Value of "0", like having no mapping, leads to the "No"
							// branch.
							if (CanvasCourseId != 0)
							{
								CanvasCourseFound = true;
								CourseStatus = @"Course Found in Canvas: <font color='green'> Yes </font> ";

								var enrollments_req = new EnrollmentRequest { CourseId = CanvasCourseId };
								// No Type is set on this request, so all enrollment kinds come
								// back and are split by type below; unlike the teacher check
								// above, an exception from this call is not caught here.
								var canvasEnrollments = canvas_client.CoursesManager.GetEnrollment(enrollments_req, 1, 500);
								if (canvasEnrollments == null)
								{
									TeacherStatus = "Teacher enrolled in Canvas Course: <font color='red'>No</font>";
									CanvasTeacherEnrolled = false;
								}
								else
								{

									// True when any TeacherEnrollment exists in the course, not
									// only one for the signed-in user as in the earlier check.
									var teacher_enrollment = canvasEnrollments.Where((x) => x.Type == EnrollmentType.TeacherEnrollment).ToList();
									if (teacher_enrollment.Count > 0)
									{
										TeacherStatus = "Teacher enrolled in Canvas Course: <font color='green'>Yes</font>";
										CanvasTeacherEnrolled = true;
									}
									else
									{
										TeacherStatus = "Teacher enrolled in Canvas Course: <font color='red'>No</font>";
									}

									CanvasStudents = canvasEnrollments.Where((x) => x.Type == EnrollmentType.StudentEnrollment).ToList();

									var canvas_ids = JalmeVoStudents.Where((x) => !(String.IsNullOrEmpty(x.CanvasUserId))).Select((x) => Convert.ToInt32(x.CanvasUserId)).ToList();

									// Counts come from the full JalmeVo list and from the Canvas
									// student enrollments, e.g. "Students registered for JalmeVo
									// Course: 3. Students Enrolled in Canvas Course: 2".
									StudentStatus = $"Students registered for JalmeVo Course: {JalmeVoStudents.Count}. Students Enrolled in Canvas Course: {CanvasStudents.Count}";
									// Each student ends up in one of four outcomes. For students A
									// with CanvasUserId "7" and one matching enrollment, B with no
									// CanvasUserId and C with "9" and no enrollment: A goes to
									// additionStudents, B to StudentsMissingCanvas, C to neither
									// list. Two or more matching enrollments throw and end the
									// whole lambda.
									foreach (Student.Full s in JalmeVoStudents)
									{
										if (!String.IsNullOrEmpty(s.CanvasUserId))
										{
											// Throws on a CanvasUserId that is not a whole number;
											// only empty or null ids are screened out above.
											int canvas_user_id = Convert.ToInt32(s.CanvasUserId);
											var found_student = CanvasStudents.Where((x) => x.UserId == canvas_user_id);
											if (found_student.Count() == 1)
											{
												additionStudents.Add(s);
											}
											else if (found_student.Count() > 1)
											{
												throw new Exception($"Found multiple User Records for student {s.Firstname} {s.Lastname} in canvas");
											}
											else
											{
												//Dont do anything. It is in Canvas somewhere but not this Canvas Course
											}
										}
										else
										{
											StudentsMissingCanvas.Add(s);
										}
									}
								}
							}
							else
							{
								CourseStatus = @"Course found in Canvas: <font color='red'>No</font>";
							}

						}

						// JalmeVoStudents here holds only the students matched to a Canvas
						// enrollment, not the full course list. ResultMessage uses
						// results.Message, while the earlier returns build it by joining messages.
						return new
						{
							CanvasConnectionStatus = AuthStatus,
							CanvasCourseStatus = CourseStatus,
							CanvasCourseFound = CanvasCourseFound,
							CanvasTeacherStatus = TeacherStatus,
							TeacherEnrolled = CanvasTeacherEnrolled,
							CanvasStudentStatus = StudentStatus,
							CanvasStudents = CanvasStudents,
							JalmeVoStudents = additionStudents,
							StudentsMissing = StudentsMissingCanvas,
							ResultMessage = results.Message,
							ResultWasSuccessful = results.WasSuccessful,
							CanvasEnabled = IsSiteCanvasEnabled,
							CanvasAuthenticated = IsAuthenticationSuccessful,
							CanvasHavePermissions = HasAllPermissions,
							CanvasHasCourse = IsCourseAvailable,
							CanvasTeacherEnrolled = HaveStudentsBeenAdded,
							CanvasCourseID = CanvasCourseId,
							CanvasCourseURL = CanvasCourseURL,
							CanvasCourseName = message
						};
       	 			})
				};
			}
		}

		/// <summary>
		/// Names only a command and a layout; there is no Method, so nothing runs on the server for
		/// this state.
		/// </summary>
		public StateConfiguration CreateCanvasCourse
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "CreateCanvasCourse",
					LayoutCommand = "CreateCanvasCourseForm"
				};
			}
		}

		/// <summary>
		/// Opens in a new window and yields a one-off sign-in link rather than navigating, so the
		/// user finishes the Canvas login in another tab.
		/// </summary>
		public StateConfiguration Redirect
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "Redirect",
					LayoutCommand = "RedirectForm",
					Label = LabelConfiguration.TextAndIcon("Connect to Canvas", "tw-icon-globe"),
					Launch = LaunchConfiguration.Window,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// All four values come from app settings; they are placed into the URL
						// below as they are read.
						string redirect = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.RedirectUri"];
						string domain = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.Domain"];
						string path = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.OauthPath"];
						string clientId = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.ClientID"];
						// The state is kept in this browser's cookie; the page Canvas returns to compares the two.
						string state = Guid.NewGuid().ToString("N");
						// HttpOnly keeps page script from reading the cookie. This uses
						// HttpContext.Current, so it must run inside a web request.
						System.Web.HttpContext.Current.Response.Cookies.Add(new System.Web.HttpCookie("Canvas.state", state) { HttpOnly = true });
						// Uses the authorization code flow (response_type=code) and passes the
						// state value that was just stored in the cookie.
						string url = $"https://{domain}{path}?client_id={clientId}&response_type=code&redirect_uri={redirect}&state={state}";

						// The anchor opens the URL in a new tab and hides itself when clicked, so
						// a second click cannot start another sign-in from the same form.
						string html = $"<a href =\"{url}\" onclick=\"this.style.display='none'\" data-property-name=\"RedirectScript\" class=\"btn btn-app btn-xs   btn-primary tw-icon-advanced\" target=\"_blank\" > <i class=\"icon-cog\"></i><span>Canvas</span></a>";

						// CanvasAuthenticated is always false here, since sign-in finishes outside
						// this request.
						return new
						{
							Script = html,
							CanvasAuthenticated = false
						};
					})
				};
			}
		}

		/// <summary>
		/// Layout only: AddNewUserForm shows a single line of static text and has no Method.
		/// </summary>
		public StateConfiguration AddNewUser
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "AddNewUser",
					LayoutCommand = "AddNewUserForm",
					Label = LabelConfiguration.TextAndIcon("Add Canvas User", "tw-icon-addnew")
				};
			}
		}

		public StateConfiguration CanvasActions
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "CanvasActions",
					LayoutCommand = "CanvasActionsForm",
					Label = LabelConfiguration.TextAndIcon("Canvas", "tw-icon-advanced")
				};
			}
		}


        /// <summary>
        /// The session is expired through the client first, and then the four cached Canvas entries
        /// are dropped. HttpContext.Cache is one cache for the whole application, not per user, so
        /// removing these keys affects every request that reads them.
        /// </summary>
        public ActionConfiguration Disconnect
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "Disconnect",
                    Label = LabelConfiguration.TextAndIcon("Disconnect", "tw-icon-cancellation"),
                    OperatingOnTypes = new List<Type>() { typeof(Canvas) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var client = Canvas.CanvasClient.Current;
                        client.AccountsManager.ExpireSession();
                        System.Web.HttpContext.Current.Cache.Remove("Canvas.AccessToken");
                        System.Web.HttpContext.Current.Cache.Remove("Canvas.Client");
                        System.Web.HttpContext.Current.Cache.Remove("Canvas.RefreshToken");
                        System.Web.HttpContext.Current.Cache.Remove("Canvas.AuthUser");
                        // Returns no data; CausesDataChange lets the screen reload its data after
                        // the call.
                        return null;
                    })
                };
            }
        }
		/// <summary>
		/// Stores which Canvas course belongs to the current JalmeVo course by updating the first
		/// matching IntegrationData record, or by creating a new one, with the selected id as text.
		/// </summary>
		public ActionConfiguration AttachCanvasCourse
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "AttachCanvasCourse",
					Label = LabelConfiguration.TextAndIcon("Attach Canvas Course", "tw-icon-attach"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					OperatingOnTypes = new List<Type>() { typeof(Canvas) },
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// CourseID is the JalmeVo course's Guid; both checks here throw and stop
						// before any record is written.
						var course_sis_id = p.GetValueOr<Guid?>("CourseID");
						if (!course_sis_id.HasValue)
						{
							throw new Exception("Couldn't find a JalmeVo Course ID");
						}
						var id = p.GetValueOr<Int32>("AllCourses");
						if (id == 0)
						{
							throw new Exception("Select a canvas course");
						}

						// This lookup filters only on IntegrationCode and Namespace, without the
						// Key filter that Main uses.
						QueryModifier course_query_modifier = new QueryModifier();
						course_query_modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("IntegrationCode", "System.String", "CANVAS"));
						course_query_modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Namespace", "System.String", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName));
						var id_integration = IntegrationData.App.GetByParentID(course_sis_id.Value, course_query_modifier).FirstOrDefault();
						if (!(id_integration is null))
						{
							// Overwrites the stored Canvas id in place, so re-attaching replaces
							// the old link instead of adding a second record.
							id_integration.Value = id.ToString();
							return IntegrationData.App.Update(id_integration);
						}
						else
						{

							// The new record uses Key "id" and the Course model's type name, which
							// are the values Main's lookup filters on; ParentSystemClassID is
							// taken from a new Course instance.
							var i = IntegrationData.App.New();
							i.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName;
							i.Key = "id";
							i.Value = id.ToString();
							i.ParentID = course_sis_id.Value;
							i.ParentSystemClassID = new Course().GetSystemClassId();
							i.Type = 4;
							return IntegrationData.App.Update(i);
						}

					})

				};
			}
		}

		/// <summary>
		/// Cancel closes the view; while the form has unsaved changes the button shows "Cancel"
		/// instead of "Close", and the "Refreshing..." mask shows during the call.
		/// </summary>
		public ActionConfiguration Close
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "CLOSE",
					Label = LabelConfiguration.TextAndIcon("Close", "tw-icon-close"),
					Dirty = new DirtyConfiguration()
					{
						Label = new LabelConfiguration()
						{
							Text = "Cancel",
							IconClass = "tw-icon-cancel"
						}
					},
					
					Cancel = true,
					OperatingOnTypes = new List<Type>() { typeof(Canvas) },
					CausesDataChange = true,
					Mask = "Refreshing..."
				};
			}
		}

		public ActionConfiguration Refresh
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "REFRESH",
					Refresh = true,
					Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh"),
				};
			}
		}

		/// <summary>
		/// Shown as "Reconcile Course/Students"; hands the JalmeVo course and optional teacher to
		/// Canvas.App.CreateCourseAndRegisterStudents and returns its result unchanged.
		/// </summary>
		public ActionConfiguration AddCourseAndEnrollmentsToCanvas
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "AddCourseAndEnrollmentsToCanvas",
					Label = LabelConfiguration.TextAndIcon("Reconcile Course/Students", "tw-icon-addnew"),
					OperatingOnTypes = new List<Type>() { typeof(Canvas) },
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						var CourseID = p.GetValueOr<Guid?>("CourseID");
						if (!CourseID.HasValue)
						{
							// Returns null without calling the app layer when there is no course
							// id.
							return null;
						}
						// TeacherID may be null and is passed on as it is.
						var TeacherID = p.GetValueOr<Guid?>("TeacherID");

						var result = Canvas.App.CreateCourseAndRegisterStudents(CourseID.Value, TeacherID);
						return result;
					})
				};
			}
		}

		/// <summary>
		/// Opens CanvasCourseView's RosterGrid command in a new window; MainForm puts it in the
		/// toolbar.
		/// </summary>
		public ViewLinkConfiguration Roster
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(CanvasCourseView),
					Command = "RosterGrid",
					Launch = LaunchConfiguration.Window,
					Label = LabelConfiguration.TextAndIcon("Roster", "tw-icon-checklist")
				};
			}
		}
		/// <summary>
		/// Opens CanvasCourseView's NewCourseParameters command in a new window and requires a
		/// selection, auto-selecting the first row; MainForm shows it next to AttachCanvasCourse.
		/// </summary>
		public ViewLinkConfiguration NewCanvasCourse
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(CanvasCourseView),
					Command = "NewCourseParameters",
					Launch = LaunchConfiguration.Window,
					Label = LabelConfiguration.TextAndIcon("New Canvas Course", "tw-icon-addnew"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};
			}
		}

		/// <summary>
		/// Target view and command are read at run time from the ViewNameForAction and
		/// CommandForAction properties of the data, and the label from AppButtonTitle, so one
		/// button can lead to different screens.
		/// </summary>
		public ViewLinkConfiguration CanvasDynamicButton
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					GetViewNameFromPropertyName = "ViewNameForAction",
					GetCommandFromPropertyName = "CommandForAction",
					Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					CausesDataChange = true
				};
			}
		}
		#endregion 

		#region Templates 
		/// <summary>
		/// Static instruction text that RedirectForm shows above the sign-in link.
		/// </summary>
		[TemplateField]
		public string AuthenticationMessage
		{
			get
			{
				return @"<div class=""tw-quickview-wrapper tw-strong-information-fieldset"">
							<h1>Authenticating to Canvas from Jalmevo</h1>
							<p>
                                In order to allow Jalmevo to utilize Canvas information. Please click on the 'Canvas' button below. This will open a new browser tab and prompt you to log into your insitution's canvas site. Once logged in, or if you were logged in already, you'll be asked to authorize JalmeVo to use Canvas Data. Clicking Authorize will complete the process and return you to JalmeVo.
							</p>

                        </div>";
			}
		}
		#endregion 

		#region Layouts 

		/// <summary>
		/// The Redirect and Disconnect buttons react to the same CanvasAuthenticated flag with
		/// opposite Values, so they trade places when the flag changes.
		/// </summary>
		public LayoutConfiguration AuthStatusForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "AuthStatusForm",
                    DataFields = new List<string>() {"CanvasAuthenticated", "CanvasConnectionStatus"},
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FH(new FFH()
                        {
                            FieldConfiguration.TemplateField("<h4>{{CanvasConnectionStatus}}</h4>").Flex(9),
                            FieldConfiguration.Button("Redirect").Flex(3).WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.Hide,
                                PropertyName = "CanvasAuthenticated",
                                Value = false
                            }),
                            FieldConfiguration.Button("Disconnect").Flex(3).WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.Hide,
                                PropertyName = "CanvasAuthenticated",
                                Value = true
                            }),
                            
                        })
                    }
                };
            }
        }
        /// <summary>
        /// The toolbar is built each time the layout is read and set to null when the site is not
        /// configured, so an unconfigured site gets no Refresh, Reconcile or Roster buttons.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
				var toolbar = new List<ToolbarItemConfiguration>()
				{
					ToolbarItemConfiguration.Action("Refresh"),
					ToolbarItemConfiguration.Action("AddCourseAndEnrollmentsToCanvas").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Show,
                            PropertyName = "CanvasAuthenticated",
                            Value = false
                        }),
			        ToolbarItemConfiguration.Action("Roster").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.Show,
                            PropertyName = "CanvasAuthenticated",
                            Value = false
                        }),
				};

				if (!(Canvas.App.CanvasConfiguredForSite()))
				{
					toolbar = null;
				}

				// DataFields list the names this layout reads from the data, which includes names
				// that Main returns, such as StudentsMissing and CanvasCourseFound, besides the
				// declared fields.
				return new FormConfiguration()
                {
                    LayoutCommand = "MainForm",
                    DataFields = new List<string>() { "CanvasAuthenticated", "CanvasConnectionStatus", "CanvasStudents", "JalmeVoStudents", "CanvasCourseStatus", "CanvasTeacherStatus", "CanvasStudentStatus", "StudentsMissing", "CanvasCourseFound", "ResultWasSuccessful", "ResultMessage", "CanvasEnabled", "CanvasHavePermissions", "CanvasHasCourse", "CanvasTeacherEnrolled", "PersonID", "TeacherID", "CanvasCourseName", "CanvasCourseID", "CanvasCourseURL" },
                    Label = LabelConfiguration.TextOnly("Canvas"),
					ListenForDataChanges = true,
					TopToolbar = toolbar,
                    Items = new List<LayoutFieldConfiguration>
					{
						new FH(new FFH()
						{
							ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(8), new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.TemplateField("<div class=\"alert alert-danger\" role=\"alert\">{{ResultMessage}}</div>").WithDataAwareness(new DataAwareChangeConfiguration()
				{
					PropertyName = "ResultWasSuccessful",
					Value = false,
					Type = DataAwareChangeTypeEnum.Hide
				}),
								ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
								{
									FieldConfiguration.TemplateField("<h4>Course {{#equal CanvasHasCourse true}} <span style='color: green'>Exists</span> {{/equal}} {{#equal CanvasHasCourse false}} <span style='color: red'>Does Not Exist</span> {{/equal}} in Canvas</h4>"),
									FieldConfiguration.TemplateField("<p>Canvas Course Name: {{CanvasCourseName}}</p><p>Canvas Course ID: {{CanvasCourseID}}</p><p>Canvas Course URL: <a>{{CanvasCourseURL}}</a></p>").WithDataAwareness(new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.Hide, PropertyName = "CanvasHasCourse", Value = true}),
									new FH(new FFH()
									{
										FieldConfiguration.TemplateField("<h4>Attach an existing Canvas Course?</h4>"),FieldConfiguration.Auto("AllCourses"),FieldConfiguration.Button("AttachCanvasCourse"),FieldConfiguration.Button("NewCanvasCourse")
									}).WithDataAwareness(new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.Hide, PropertyName = "CanvasHasCourse", Value = false}),
									ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField("<h4>Teacher {{#equal CanvasTeacherEnrolled true}} <span style='color: green'>Enrolled</span> {{/equal}} {{#equal CanvasTeacherEnrolled false}} <span style='color: red'>Not Enrolled</span> {{/equal}} in Canvas Course</h4>")
									}
									).WithDataAwareness(new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.Hide, PropertyName = "CanvasHasCourse", Value = true})
								}).WithDataAwareness(new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.Hide, PropertyName = "CanvasHavePermissions", Value = true})
							}),
							new BoxFormConfiguration()
							{
								Size = SizeConfiguration.FlexValue(4),
								Label = LabelConfiguration.TextOnly("Authentication Status"),
								Items = new List<LayoutFieldConfiguration>()
								{
									SubviewConfiguration.Simple("null", typeof(CanvasView), "AuthStatus").WithMasking()
								}
							}
						}).WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "CanvasEnabled", Type = DataAwareChangeTypeEnum.Hide, Value = true}), //Dispalys layout if canvas is enabled
						FieldConfiguration.TemplateField("<p>Canvas is not enabled for this JalmeVo site. In order to integrate with Canvas, please contact support.</p>").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "CanvasEnabled", Type = DataAwareChangeTypeEnum.Hide, Value = false}) //Dispalsy this banner if Canvas is not enabled
					}
                };
            }
        }

		/// <summary>
		/// Shows the instructions, a Close button and the anchor from Redirect's Script; the anchor
		/// appears only after Redirect's method has returned.
		/// </summary>
		public LayoutConfiguration RedirectForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "RedirectForm",
					Label = LabelConfiguration.TextOnly("Authenticate To Canvas"),
					DataFields = new List<string>() { "Script" },
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.TemplateField(AuthenticationMessage),
						FieldConfiguration.Button("Close"),
						FieldConfiguration.TemplateField("{{Script}}")
					}

				};
			}
		}

		/// <summary>
		/// Declares UserID as its only data field and shows static placeholder text.
		/// </summary>
		public LayoutConfiguration AddNewUserForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "AddNewUserForm",
					DataFields = new List<string>(){ "UserID" },
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.TemplateField("This is the page for new user adding to canvas"),
					}

				};
			}
		}

		#endregion 

	}
}

/*
 * Builds the screens and server calls for attendance records. Most states run a lambda or a named
 * App method over the incoming ParameterDictionary and return rows whose property names match the
 * DataFields of the layout named by their LayoutCommand. A row's values then become the parameters
 * of the next state its button opens. The daily path runs from the program-group list to the
 * program subviews, then through FORSCHOOLDAYBYPROGRAM or FORSCHOOLDAYBYPROGRAMGROUP into the list
 * built by ForParentListForm, which several other forms copy and adjust. Punishment creation goes
 * from the truancy list to CREATEARBITRARYPUNISHMENT and then SAVEARBITRARYPUNISHMENT. The only
 * state kept across reads is the cached punishment-type reaction map.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Application.NewValue;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every state and layout defined in this class builds a new configuration on each read, except
    /// ForParent, ForParentForm, NewForParent, NewForParentForm, EditForParent, EditForParentForm
    /// and EditParentDynamic, which take Grid, GridForm, New, NewForm and Edit as returned. Members
    /// that modify another member's result rely on this.
    /// </summary>
    [DoNotCacheView]
    public class AttendanceView : CrudViewBaseSimple<Attendance, Attendance.Full, Attendance.App, Data.tw_Attendance, Guid>
    {
        /// <summary>The Attendance records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Attendance.App), "GetBySystemClass"));

        // The class the nice views give their section headers.
        private const string NiceViewHeaderCss = "tw-nice-section-header";
        #region Model

        /// <summary>
        /// Carries a status message into the daily attendance forms, which print it through a
        /// {{RefreshMessage}} template field. SchoolDayAttendanceProgramGroups fills it, together
        /// with HideButtons, when the chosen school day does not take daily attendance, so the user
        /// sees why no program groups are listed.
        /// </summary>
        [DataField]
        public string RefreshMessage { get; set; }

        /// <summary>
        /// Set to true next to RefreshMessage on a non-attendance day. The program-group buttons
        /// are disabled while it is true, and both program subviews return an empty message when it
        /// reaches them, so no program rows are built for that day.
        /// </summary>
        [DataField]
        public bool HideButtons { get; set; }

        /// <summary>
        /// Display string for the arrival status. ForAttendeeForm renames the ArrivalStatusTitle
        /// column to this name and adds it to the form's DataFields, and both steps are needed for
        /// the column to show anything.
        /// </summary>
        [DataField]
        [NiceName("Arrival")]
        [Sortable]
        [Searchable]
        public string FullArrivalStatus { get; set; }

        [DataField]
        [NiceName("Departure")]
        [Sortable]
        [Searchable]
        public string FullDepartureStatus { get; set; }


        /// <summary>
        /// Searchable date string. ChangeForAttendeeForm adds it to the DataFields of the form it
        /// is given, so the value travels with each row.
        /// </summary>
        [DataField]
        [Searchable]
        public string SearchDate { get; set; }

        /// <summary>
        /// Printed in bold as the heading of each row in the attendance list, and inside the
        /// truancy form's header template. ForAttendeeForm removes its column, because that grid
        /// already lists a single attendee.
        /// </summary>
        [DataField]
        [Searchable]
        public string AttendeeTitle { get; set; }

        /// <summary>
        /// Decides which arrival status-group block is visible in a row of ForParentListForm. The
        /// group headers quick-set it to step through the groups, and a change to it fires the
        /// reaction that fills the group's default status and ShowArrivalTime.
        /// </summary>
        [DataField]
        public Guid? ArrivalAttendanceStatusGroupID { get; set; }

        /// <summary>
        /// Departure counterpart of ArrivalAttendanceStatusGroupID. An arrival group's auto-set
        /// entry can also write it, which moves the row to the departure block that holds the
        /// auto-set departure status.
        /// </summary>
        [DataField]
        public Guid? DepartureAttendanceStatusGroupID { get; set; }

        /// <summary>
        /// When this holds "true", the arrival time field appears in the row. The reaction local
        /// results write it as a string taken from the ShowTime of the chosen group or of the
        /// status's group.
        /// </summary>
        [DataField]
        public bool ShowArrivalTime { get; set; }

        /// <summary>
        /// Departure counterpart of ShowArrivalTime. It is written from a departure group's or
        /// departure status's ShowTime, and the departure time field is shown only while it holds
        /// "true".
        /// </summary>
        [DataField]
        public bool ShowDepartureTime { get; set; }

        [DataField]
        public bool CannotChangeArrival { get; set; }

        /// <summary>
        /// Departure group headers become enabled when this is "true". When an arrival group has a
        /// matching auto-set row, the arrival local results write the negation of that row's
        /// CanChangeDeparture into it.
        /// </summary>
        [DataField]
        public bool CannotChangeDeparture { get; set; }

        /// <summary>
        /// The attendance records a new punishment is made for. CreateArbitraryPunishment fills it
        /// from the checked rows, and the punishment form lists each entry's date and statuses
        /// through {{#each ViolatedOn}}.
        /// </summary>
        [DataField]
        public List<Attendance.Full> ViolatedOn { get; set; }

        /// <summary>
        /// Required on the punishment form. The picklist mode does not allow creating new types
        /// from it. Changing the value fires the form's reaction, which copies the chosen type's
        /// ClearsViolation into the checkbox.
        /// </summary>
        [DataField]
        [NiceName("Punishment Type")]
        [PicklistField(PicklistName = typeof(PunishmentType.PunishmentTypePickList), Mode = PicklistMode.CannotCreateNew)]
        [IsRequired]
        public Guid PunishmentTypeID { get; set; }

        /// <summary>
        /// Shown as Yes or No. TruancyForAttendee starts with IsCleared "false" among its
        /// parameters, and the truancy form's toolbar picklist filters on the same name.
        /// </summary>
        [DataField]
        [NiceName("Cleared?")]
        [BoolDisplay("Yes", "No", "")]
        public bool IsCleared { get; set; }

        /// <summary>
        /// Text listing the punishments tied to a truant record. It is the first and widest column
        /// of the truancy grid, and DoNotEncode is set on it.
        /// </summary>
        [DataField]
        [NiceName("Punishments Attached To")]
        [DoNotEncode]
        public string PunishmentsDescription { get; set; }

        /// <summary>
        /// One of the punishment form's fields. SaveArbitraryPunishment applies the same parameters
        /// to both the violation and the punishment, so this value reaches whichever of them has a
        /// matching property.
        /// </summary>
        [DataField]
        [NiceName("Is Served?")]
        public bool IsServed { get; set; }

        [DataField]
        [NiceName("Served Note")]
        [IsTextArea(Rows = 4)]
        public string ServedNote { get; set; }

        /// <summary>
        /// Free-text reason typed on the punishment form, shown as a four-row text area and sent
        /// back with the other fields in the form's DataFields.
        /// </summary>
        [DataField]
        [NiceName("Reason")]
        [IsTextArea(Rows = 4)]
        public string Reason { get; set; }

        /// <summary>
        /// Filled by the punishment-type reaction when a type is picked, and still editable
        /// afterwards, because the form lists it as an ordinary field.
        /// </summary>
        [DataField]
        [NiceName("Clear these Violations?")]
        public bool ClearsViolation { get; set; }

        [DataField]
        public string ArrivalParentStatusTitle { get; set; }

        [DataField]
        public string DepartureParentStatusTitle { get; set; }

        [DataField]
        public string ArrivalParentStatusColor { get; set; }

        [DataField]
        public string DepartureParentStatusColor { get; set; }

        /// <summary>
        /// Reused as the row title in several lists: the course title in DailyCourseList, the group
        /// title in the program-group list and the program title in the program subviews. The
        /// buttons print it through {{Title}}.
        /// </summary>
        [DataField]
        [NiceName("Course")]
        public string Title { get; set; }

        [DataField]
        public Guid CourseID { get; set; }

        /// <summary>
        /// When this is "false", the course list replaces the row's ForCourse button with the text
        /// "Attendance not taken". A true value leaves the button in place.
        /// </summary>
        [DataField]
        [NiceName("Take Attendance Today")]
        public bool AttendanceTakenToday { get; set; }

        /// <summary>
        /// Printed in parentheses after the bold course title in each row of DailyCourseListForm.
        /// </summary>
        [DataField]
        [NiceName("Teacher")]
        public string TeacherTitle { get; set; }

        /// <summary>
        /// Carried on each program-group row and handed to the program subviews. The "All" entry
        /// uses Guid.Empty, which is still a value, so the subviews take their lookup branch for
        /// it.
        /// </summary>
        [DataField]
        public Guid ProgramGroupID { get; set; }

        /// <summary>
        /// Carried on each program row. The "All Programs" row uses Guid.Empty, and
        /// FORSCHOOLDAYBYPROGRAM receives whichever value the clicked row holds.
        /// </summary>
        [DataField]
        public Guid ProgramID { get; set; }

        /// <summary>
        /// Kept as a string. Every row builder writes it with ToProperString, so the date moves
        /// between states as text and is parsed back by GetValueOr&lt;DateTime?&gt; when a state
        /// reads "Date".
        /// </summary>
        [DataField]
        public string Date { get; set; }

        /// <summary>
        /// Printed in the info header of the attendance list through __view, so the title a row
        /// built becomes the heading of the list opened from that row.
        /// </summary>
        [DataField]
        public string TitleFromParentView { get; set; }

        /// <summary>
        /// Has no DataField attribute. DailyCourseListForm still names OccurrenceID in its
        /// DataFields, and ForCourse reads it from the parameters to use as the parent.
        /// </summary>
        public Guid? OccurrenceID { get; set; }

        /// <summary>
        /// AdjustGridColumns swaps the raw ArrivalTime column for this one, so the standard grid
        /// shows the formatted value.
        /// </summary>
        [DataField]
        [NiceName("Arrival Time")]
        public string ArrivalTimeNice
        {
            get {
                // The time is read from the transform object as an int. A null value gives a null
                // string rather than a formatted time.
                int? time = GetFromTransformObject<int?>("ArrivalTime");
                return time.HasValue ? DateTimeHelper.MakeHumanTime(time.Value) : default(string);
            }
        }

        /// <summary>
        /// Mirrors ArrivalTimeNice for DepartureTime. A null value stays null, and any other value
        /// goes through DateTimeHelper.MakeHumanTime.
        /// </summary>
        [DataField]
        [NiceName("Departure Time")]
        public string DepartureTimeNice
        {
            get
            {
                int? time = GetFromTransformObject<int?>("DepartureTime");
                return time.HasValue ? DateTimeHelper.MakeHumanTime(time.Value) : default(string);
            }
        }

        /// <summary>
        /// Typed into the delete confirmation form. ConfirmDeleteAttendance compares it with
        /// "CONFIRM" before looking up or deleting any record.
        /// </summary>
        [DataField]
        [NiceName("Type 'CONFIRM' in all uppercase letters below if you wish to confirm. Then, click the 'Delete' button to proceed with the deletion of attendance data.")]
        public string ConfirmDeleteText { get; set; }
        #endregion

        /// <summary>
        /// The method returns its parameters unchanged. Only the layout's subviews load data.
        /// </summary>
        public StateConfiguration DailyAttendance
        {
            get
            {
                // Entry state of daily attendance. The lambda echoes its parameters, and
                // DailyAttendanceForm supplies the program-group subview unless the
                // AttendanceTakenFor setting is COURSEONLY.
                var r = new StateConfiguration()
                {
                    Command = "DAILYATTENDANCE",
                    Method = MethodConfiguration.LambdaMethod((p) => p),
                    Label = LabelConfiguration.TextOnly("Daily Attendance"),
                    LayoutCommand = "DAILYATTENDANCEFORM",
                };
                return r;
            }
        }

        /// <summary>
        /// Associate entry point. It uses the same echoing method as DailyAttendance, but its form
        /// loads the program groups that the associate-scoped query returns.
        /// </summary>
        public StateConfiguration DailyAttendanceForAssociate
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "DAILYATTENDANCEFORASSOCIATE",
                    Method = MethodConfiguration.LambdaMethod((p) => p),
                    Label = LabelConfiguration.TextOnly("Daily Attendance for Associates"),
                    LayoutCommand = "DAILYATTENDANCEFORASSOCIATEFORM",
                };
                return r;
            }
        }

        /// <summary>
        /// Builds one anonymous row per course for the chosen date and optional program. The rows
        /// fill DailyCourseListForm, whose ForCourse button opens the attendance of the row's
        /// occurrence.
        /// </summary>
        public StateConfiguration DailyCourseList
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "DAILYCOURSELIST",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // ProgramID is optional, and null is passed through to the course lookup
                        // unchanged.
                        var value = p.GetValueOr<Guid?>("ProgramID", default(Guid?));

                        // The date defaults to the current date and time. It is used both for the
                        // lookup and for each row's title and Date.
                        var date = p.GetValueOr<DateTime?>("Date", DateTime.Now);

                        // The anonymous rows' property names are the ones listed in
                        // DailyCourseListForm's DataFields, and only under those names do the
                        // values reach the form and the next state.
                        var methodInList = new List<object>();
                        // The date goes in as a nullable DateTime, and ProgramID as a nullable
                        // Guid that may still be null. What the lookup does with a null program is
                        // left to Course.App.
                        var courses = Course.App.GetCoursesForDailyAttendance(date, value);
                        // A null result gives an empty list rather than an error.
                        if (courses != null)
                        {
                            // One row per course, in the order GetCoursesForDailyAttendance
                            // returns them. The same date is stamped on every row.
                            foreach (var course in courses)
                            {
                                // Each row carries OccurrenceID so ForCourse can use it as the
                                // parent when the row's button is clicked.
                                methodInList.Add(new { 
                                    CourseID = course.CourseID,
                                    Title = course.Title,
                                    TitleFromParentView = string.Format("Attendance for {0} on {1:d}", course.Title, date),
                                    AttendanceTakenToday = course.AttendanceTakenToday,
                                    TeacherTitle = course.TeacherTitle,
                                    OccurrenceID = course.OccurrenceID,
                                    Date = date.ToProperString()
                                });
                            }
                        }

                        // Returns the possibly empty list. An empty list gives the course form no
                        // rows.
                        return methodInList;
                    }),
                    Mask = "Loading...",
                    LayoutCommand = "DAILYCOURSELISTFORM",
                };
                return r;
            }
        }
        /// <summary>
        /// Loads the current term's attendance list for today's school day. It feeds that school
        /// day's ID and class ID into the FORPARENTLIST method, so it shows the same list through a
        /// different entry.
        /// </summary>
        public StateConfiguration ForSchoolDay
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "FORSCHOOLDAY",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // The wrapper is read from a fresh ForParentList, so the not-taken message
                        // handling is the same as FORPARENTLIST.
                        var m = ForParentList.Method;
                        // TodayForTerm is given null here. A missing school day returns a message
                        // before its result is used for the parent ID and class ID.
                        var today = SchoolDay.App.TodayForTerm(null);
                        if (today == null)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "A School Day for this date does not exist."
                            };
                        }
                        // ParentID and ParentSystemClassID are the pair GetByDay uses to find the
                        // parent. FORCOURSE sets the same pair for an occurrence, FORSCHOOLDAYLIST
                        // sets it for a school day, and the program rows carry it.
                        p["ParentID"] = today.SchoolDayID;
                        p["ParentSystemClassID"] = today.GetSystemClassId();
                        // The captured wrapper is invoked, so a day without attendance comes back
                        // as a success result with a message instead of an exception, exactly as
                        // in FORPARENTLIST.
                        return m.Invoke(p);
                    }),
                    Mask = "Loading...",
                    LayoutCommand = "FORPARENTLISTFORM",
                };
                return r;
            }
        }
        /// <summary>
        /// Base attendance-list state. ForSchoolDay borrows its method, and ForCourse takes a fresh
        /// copy of the whole configuration and swaps the method for one that sets the occurrence as
        /// parent.
        /// </summary>
        public StateConfiguration ForParentList
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "FORPARENTLIST",
                    OperatingOnTypes = new List<Type>() { typeof(Occurrence) },
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // Success is created up front but only returned on the catch path. A call
                        // that does not throw returns GetByDay's own result directly.
                        var r2 = ValidationResultCollection.Success;
                        // The method is resolved by name through reflection. Renaming or
                        // overloading GetByDay on Attendance.App affects every state that names it
                        // this way.
                        var getByDay = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByDay");
                        try
                        {
                            // Parameters pass through unchanged, so the caller must already have
                            // set ParentID and ParentSystemClassID, as ForSchoolDay and ForCourse
                            // do before calling in.
                            return getByDay.Invoke(p);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions are unwrapped first, so a not-taken error raised from
                            // inside the reflective call is still recognised by type.
                            ex = ex.GetActualException();
                            if (ex is AttendanceIsNotTakenForThisDay)
                            {
                                // A day without attendance is not treated as a failure. A success
                                // result carrying the day's short date is returned, and the list
                                // renders it as a message.
                                r2.Message = string.Format("Attendance is not taken for this day ({0:d})", ((AttendanceIsNotTakenForThisDay)ex).Day);
                            }
                            else {
                                // Any other error is also turned into the message of a success
                                // result rather than being rethrown.
                                r2.Message = ex.Message;
                            }
                        }
                        // Reached only after an exception. The result is still a success, carrying
                        // whichever message the catch block set.
                        return r2; 
                    }),
                    LayoutCommand = "FORPARENTLISTFORM",
                    Mask = "Generating Attendance List...",
                };
                return r;
            }
        }


        /// <summary>
        /// Lists the existing attendance of one school day, found by its SchoolDayID, for
        /// ForSchoolDayListForm. On that form records can be cleared, pre-generated or deleted one
        /// at a time.
        /// </summary>
        public StateConfiguration ForSchoolDayList
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "FORSCHOOLDAYLIST",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Same success-with-message pattern as FORPARENTLIST. This result is
                        // returned only if GetByDay throws.
                        var r2 = ValidationResultCollection.Success;
                        var getByDay = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByDay");
                        try
                        {
                            // This flag is passed to GetByDay so the school-day list receives the
                            // existing records under the name's terms.
                            p["ReturnExistingRegardlessOfAnythingAndDontReconcile"] = true;
                            // SchoolDayID comes from the caller and is copied as is, null
                            // included. The parent class is always SchoolDay.
                            p["ParentID"] = p.GetValueOr<Guid?>("SchoolDayID");
                            // A new SchoolDay instance is created only to supply the class ID, so
                            // the school-day record itself is never loaded here.
                            p["ParentSystemClassID"] = new SchoolDay().GetSystemClassId();
                            return getByDay.Invoke(p);
                        }
                        catch (Exception ex)
                        {
                            // Unwrapped as in FORPARENTLIST, so the not-taken exception is
                            // recognised even when the reflective call wraps it.
                            ex = ex.GetActualException();
                            if (ex is AttendanceIsNotTakenForThisDay)
                            {
                                r2.Message = string.Format("Attendance is not taken for this day ({0:d})", ((AttendanceIsNotTakenForThisDay)ex).Day);
                            }
                            else
                            {
                                r2.Message = ex.Message;
                            }
                        }
                        return r2;
                    }),
                    LayoutCommand = "FORSCHOOLDAYLISTFORM",
                    Mask = "Generating Attendance List...",
                    OperatingOnTypes = new System.Collections.Generic.List<System.Type> { typeof(Attendance) }
                };
                return r;
            }
        }

        /// <summary>
        /// Echoing state whose form embeds this view's DAILYATTENDANCE state in an iframe, so the
        /// daily screen can run inside another page.
        /// </summary>
        public StateConfiguration DailyAttendanceInIFrame
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "DAILYATTENDANCEINIFRAME",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        return p;
                    }),
                    LayoutCommand = "DAILYATTENDANCEINIFRAMEFORM",
                };
                return r;
            }
        }
        /// <summary>
        /// Echoing state whose form embeds FORPARENTLIST in an iframe, built with a ticketed URL.
        /// </summary>
        public StateConfiguration AttendanceForParentInIFrame
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "ATTENDANCEFORPARENTINIFRAME",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        return p;
                    }),
                    LayoutCommand = "ATTENDANCEFORPARENTINIFRAMEFORM",
                };
                return r;
            }
        }
        

        public StateConfiguration ForAttendee
        {
            get
            {
                // This starts from the adjusted ForParent grid and replaces its command, method
                // and layout. It lists records by attendee instead of by parent.
                var r = RunAdjustment(ForParent);
                r.Command = "FORATTENDEE";
                // GetByAttendeeID takes the attendee from the parameters. FORATTENDEEFORM then
                // removes the attendee columns and sorts by AttendedOn, newest first.
                r.Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByAttendeeID");
                r.LayoutCommand = "FORATTENDEEFORM";
                return r;
            }
        }

        /// <summary>
        /// Builds the program-group rows for DailyAttendanceForm's subview. Each row carries the
        /// school day as parent, so the row's button can open that group's attendance through
        /// FORSCHOOLDAYBYPROGRAMGROUP with the values already set.
        /// </summary>
        public StateConfiguration SchoolDayAttendanceProgramGroups
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "SCHOOLDAYATTENDANCEPROGRAMGROUPS",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // A missing Date falls back to now. The same value then feeds the
                        // school-day lookup, the program-group query and every row's Date and
                        // title.
                        var date = p.GetValueOr<DateTime?>("Date", DateTime.Now);
                        var today = SchoolDay.App.TodayForTerm(date);
                        
                        // No school day for the date stops here with an error message, before any
                        // program groups are queried.
                        if (today == null)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "A School Day for this date does not exist."
                            };
                        }

                        // A non-attendance day returns HideButtons with a message instead of rows.
                        // The program-group form binds both values and disables its buttons
                        // through HideButtons.
                        if(!today.TakeDailyAttendance)
                        {
                            // A single ParameterDictionary is returned instead of a row list, so
                            // the form receives RefreshMessage and HideButtons as one data object
                            // and no group buttons are built.
                            return new ParameterDictionary {
                                { "RefreshMessage", string.Format("School day attendance is not taken on this day. " +
                                    "This date is set to a '{0}'. You can edit this under Academic Years > School Days.", today.SchoolDayTypeTitle) },
                                { "HideButtons", true }
                            };
                        }

                        // Unrestricted query for the groups taking attendance on the date. The
                        // associate variant calls GetForAttendanceOnForLoggedInAssociate instead.
                        var pgs = ProgramGroup.App.GetForAttendanceOn(date);

                        // Read once and reused in every row, the "All" entry included, since all
                        // rows share the same school day as parent.
                        var systemClassID = today.GetSystemClassId();

                        // The "All" entry uses Guid.Empty as its group ID and is always first. It
                        // is present even when pgs is null or empty.
                        var methodInList = new List<object> { new { 
                            ProgramGroupID = Guid.Empty,
                            Title = "All",
                            Date = date.ToProperString(),
                            ParentID = today.SchoolDayID,
                            ParentSystemClassID = systemClassID,
                            TitleFromParentView = string.Format("All Attendance on {0:d}", date),
                        } };
                        if (pgs != null)
                        {
                            foreach (var pg in pgs)
                            {
                                methodInList.Add(new
                                {
                                    ProgramGroupID = pg.ProgramGroupID,
                                    Title =pg.Title,
                                    Date = date.ToProperString(),
                                    ParentID = today.SchoolDayID,
                                    ParentSystemClassID = systemClassID,
                                    TitleFromParentView = string.Format("Attendance for {0} on {1:d}", pg.Title, date)
                                });
                            }
                        }
                        // The "All" entry plus one row per group. For example, two groups give
                        // three rows, with "All" first, and a null or empty group result gives
                        // just the one "All" row.
                        return methodInList;
                    }),
                    Mask = "Loading...",
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORM",
                };
                return r;
            }
        }


        /// <summary>
        /// Associate version of SchoolDayAttendanceProgramGroups. It runs the same school-day and
        /// non-attendance checks but asks for the groups of the logged-in associate only.
        /// </summary>
        public StateConfiguration SchoolDayAttendanceProgramGroupsForAssociate
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORASSOCIATE",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var date = p.GetValueOr<DateTime?>("Date", DateTime.Now);
                        var today = SchoolDay.App.TodayForTerm(date);

                        if (today == null)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "A School Day for this date does not exist."
                            };
                        }

                        if (!today.TakeDailyAttendance)
                        {
                            return new ParameterDictionary
                            {
                                { "RefreshMessage", string.Format("School day attendance is not taken on this day. " +
                                    "This date is set to a '{0}'. You can edit this under Academic Years > School Days.", today.SchoolDayTypeTitle) },
                                { "HideButtons", true }
                            };
                        }

                        // Scoped to the logged-in associate. An associate with no groups gets an
                        // empty list here.
                        var pgs = ProgramGroup.App.GetForAttendanceOnForLoggedInAssociate(date);

                        var systemClassID = today.GetSystemClassId();

                        // Unlike the unrestricted list, the associate list has no "All" entry. An
                        // associate with no groups gets an empty list, and the form shows
                        // EmptyDatasetText.
                        var methodInList = new List<object>();
                        if (pgs != null)
                        {
                            foreach (var pg in pgs)
                            {
                                methodInList.Add(new
                                {
                                    ProgramGroupID = pg.ProgramGroupID,
                                    Title = pg.Title,
                                    Date = date.ToProperString(),
                                    ParentID = today.SchoolDayID,
                                    ParentSystemClassID = systemClassID,
                                    TitleFromParentView = string.Format("Attendance for {0} on {1:d}", pg.Title, date)
                                });
                            }
                        }
                        return methodInList;
                    }),
                    Mask = "Loading...",
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORASSOCIATEFORM",
                };
                return r;
            }
        }
        /// <summary>
        /// Program subview shown inside each associate program-group row. It receives that row's
        /// parameters, including ProgramGroupID, Date and any HideButtons flag.
        /// </summary>
        public StateConfiguration SchoolDayAttendanceProgramsForAssociate
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "SCHOOLDAYATTENDANCEPROGRAMSFORASSOCIATE",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // When the program-group list has set HideButtons, the program subview
                        // returns an empty message and skips all lookups.
                        var hideButtons = p.GetValueOr("HideButtons", false);
                        if (hideButtons) return new ValidationResultCollection { Message = "" };
                        // Date and school-day checks are repeated because this subview runs as its
                        // own state and gets only the row's parameters, not the parent state's
                        // results.
                        var date = p.GetValueOr<DateTime?>("Date", DateTime.Now);
                        var today = SchoolDay.App.TodayForTerm(date);
                        if (today == null)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "A School Day for this date does not exist."
                            };
                        }
                        // Reached only when HideButtons was not set. A non-attendance day here
                        // returns a plain message rather than the HideButtons dictionary.
                        if (!today.TakeDailyAttendance)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "Daily School attendance is not taken on this day."
                            };
                        }

                        var systemClassID = today.GetSystemClassId();

                        var methodInList = new List<object>();
                        var programGroupID = p.GetValueOr<Guid?>("ProgramGroupID");
                        // Only a missing or null ProgramGroupID yields the single "All Programs"
                        // row. Guid.Empty is a value, so an "All" program-group row goes to the
                        // lookup branch.
                        if (!programGroupID.HasValue)
                        {
                            // Guid.Empty stands for all programs in the row handed to
                            // FORSCHOOLDAYBYPROGRAM. The same ParentID, class ID and Date are
                            // carried as on the specific rows.
                            methodInList.Add(new
                            {
                                ProgramID = Guid.Empty,
                                Title = "All Programs",
                                Date = date.ToProperString(),
                                ParentID = today.SchoolDayID,
                                ParentSystemClassID = systemClassID,
                                TitleFromParentView = string.Format("Attendance for All Programs on {0:d}", date)
                            });
                        }
                        else {
                            // Only the group ID is passed. The date is used for each row's Date
                            // and title, not for this lookup.
                            var programs = Program.App.GetForAttendanceOnForLoggedInAssociate(programGroupID.Value);
                            if (programs != null)
                            {
                                foreach (var program in programs)
                                {
                                    methodInList.Add(new
                                    {
                                        ProgramID = program.ProgramID,
                                        Title = program.Title,
                                        Date = date.ToProperString(),
                                        ParentID = today.SchoolDayID,
                                        ParentSystemClassID = systemClassID,
                                        TitleFromParentView = string.Format("Attendance for {0} on {1:d}", program.Title, date)
                                    });
                                }
                            }
                        }
                        
                        return methodInList;

                    }),
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMSFORASSOCIATEFORM"
                };
                return r;
            }
        }

        /// <summary>
        /// Unrestricted program subview, used inside each program-group row of
        /// SchoolDayAttendanceProgramGroupsForm.
        /// </summary>
        public StateConfiguration SchoolDayAttendancePrograms
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "SCHOOLDAYATTENDANCEPROGRAMS",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // This is the same HideButtons short-circuit as the associate variant, for
                        // the unrestricted program list.
                        var hideButtons = p.GetValueOr("HideButtons", false);
                        if (hideButtons) return new ValidationResultCollection { Message = "" };
                        // Defaults to now, as in the group list. The group row passes its own Date
                        // string, so both levels normally refer to the same day.
                        var date = p.GetValueOr<DateTime?>("Date", DateTime.Now);
                        var today = SchoolDay.App.TodayForTerm(date);
                        if(today == null)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "A School Day for this date does not exist."
                            };
                        }
                        if(!today.TakeDailyAttendance)
                        {
                            return new ValidationResultCollection()
                            {
                                Message = "Daily School attendance is not taken on this day."
                            };
                        }

                        var systemClassID = today.GetSystemClassId();

                        var methodInList = new List<object>();
                        var programGroupID = p.GetValueOr<Guid?>("ProgramGroupID");
                        // The same rule as the associate variant applies: only an absent or null
                        // ProgramGroupID gives the "All Programs" row.
                        if (!programGroupID.HasValue)
                        {
                            methodInList.Add(new
                            {
                                ProgramID = Guid.Empty,
                                Title = "All Programs",
                                Date = date.ToProperString(),
                                ParentID = today.SchoolDayID,
                                ParentSystemClassID = systemClassID,
                                TitleFromParentView = string.Format("Attendance for All Programs on {0:d}", date)
                            });
                        }
                        else
                        {
                            // Unrestricted lookup by group ID. As in the associate variant, the
                            // date only stamps the rows.
                            var programs = Program.App.GetForAttendanceOn(programGroupID.Value);
                            if (programs != null)
                            {
                                foreach (var program in programs)
                                {
                                    methodInList.Add(new
                                    {
                                        ProgramID = program.ProgramID,
                                        Title = program.Title,
                                        Date = date.ToProperString(),
                                        ParentID = today.SchoolDayID,
                                        ParentSystemClassID = systemClassID,
                                        TitleFromParentView = string.Format("Attendance for {0} on {1:d}", program.Title, date)
                                    });
                                }
                            }
                        }
                        return methodInList;

                    }),
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMSFORM"
                };
                return r;
            }
        }


        /// <summary>
        /// Also used by the buttons of both program forms. Each button opens the list in a window
        /// for the row it belongs to.
        /// </summary>
        public StateConfiguration ForSchoolDayByProgram
        {
            get
            {
                // The selected row supplies the parameters. The program rows built above carry
                // ParentID, ParentSystemClassID, Date and ProgramID for GetByDay.
                var r = new StateConfiguration()
                {
                    Command = "FORSCHOOLDAYBYPROGRAM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByDay"),
                    Mask = "Loading...",
                    LayoutCommand = "FORPARENTLISTFORM",
                    Selection = SelectionConfiguration.IsRequired(),
                    Launch = LaunchConfiguration.InlineSlide,
                };
                return r;
            }
        }

        /// <summary>
        /// Opened from the group button in both program-group forms. The "All" row's Guid.Empty
        /// group ID travels with it to GetByDay.
        /// </summary>
        public StateConfiguration ForSchoolDayByProgramGroup
        {
            get
            {
                // This works like FORSCHOOLDAYBYPROGRAM but is launched from a program-group row,
                // which carries ProgramGroupID instead of ProgramID.
                var r = new StateConfiguration()
                {
                    Command = "FORSCHOOLDAYBYPROGRAMGROUP",
                    Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByDay"),
                    Mask = "Loading...",
                    LayoutCommand = "FORPARENTLISTFORM",
                    Selection = SelectionConfiguration.IsRequired(),
                    Launch = LaunchConfiguration.InlineSlide,
                };
                return r;
            }
        }

        /// <summary>
        /// Auto-selects the first row and slides in inline. ForParentListWithDateForm adds it to
        /// its toolbar.
        /// </summary>
        public StateConfiguration DeleteAttendance
        {
            get
            {
                // This loads the same day list as the other GetByDay states. Deletion happens only
                // through CONFIRMDELETEATTENDANCE on its form.
                var r = new StateConfiguration()
                {
                    Command = "DELETEATTENDANCE",
                    Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByDay"),
                    Label = LabelConfiguration.TextAndIcon("Delete Attendance", "tw-icon-delete"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    LayoutCommand = "DELETEATTENDANCEFORM",
                    Launch = LaunchConfiguration.InlineSlide
                };
                return r;
            }
        }

        public StateConfiguration ForCourse
        {
            get
            {
                // ForParentList builds a new configuration on every read, so changing this copy
                // leaves FORPARENTLIST itself untouched.
                var r = ForParentList;
                // The original method is captured before r.Method is replaced. The new lambda then
                // calls the GetByDay wrapper, not itself.
                var method = r.Method;
                // These settings change only this copy. FORCOURSE opens in a window, needs a
                // selected course row and carries the label "Take Attendance".
                r.Label = LabelConfiguration.TextOnly("Take Attendance");
                r.Selection = SelectionConfiguration.IsRequired();
                r.Command = "FORCOURSE";
                r.Launch = LaunchConfiguration.Window;
                r.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    var occurrenceID = p.GetValueOr<Guid?>("OccurrenceID");
                    // The course row's OccurrenceID becomes the parent. A missing OccurrenceID
                    // throws before anything is loaded.
                    if (!occurrenceID.HasValue) throw new Exception("Please provide an OccurrenceID!");
                    // The occurrence becomes the parent, so the list is the attendance of that
                    // course occurrence rather than of the school day.
                    p["ParentID"] = occurrenceID;
                    p["ParentSystemClassID"] = new Occurrence().GetSystemClassId();
                    return method.Invoke(p);
                });
                return r;
            }
        }

        /// <summary>
        /// Loads the attendance list for the school day that matches ForDate within the academic
        /// year of the current term set in client settings. Each missing link in that chain throws
        /// with its own message.
        /// </summary>
        public StateConfiguration ForCurrentTerm
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "FORCURRENTTERM",
                    LayoutCommand = "FORCURRENTTERMFORM",
                    Mask = "Generating Attendance List...",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Declared outside the condition, so the assignment made inside the
                        // pattern test is still in scope after the if.
                        Term currentTerm = null;

                        // The pattern test fails when the setting is null, and the assignment in
                        // the same condition also fails when no term has that ID. Both cases end
                        // in the same exception, so the empty if-body is only a pass-through.
                        if (ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue() is Guid currentTermID &&
                            (currentTerm = Term.App.Get(currentTermID)) != null)
                        { }
                        else
                        {
                            throw new Exception("The current term is not set in client settings.  Please set the current term before using daily attendance.");
                        }

                        // A term without a SuperTermID has no academic year, and the check below
                        // stops there with the term's title in the message.
                        var supertermID = currentTerm.SuperTermID;

                        if(!supertermID.HasValue) throw new Exception("The current term does not have an Academic Year.  Please set the Academic Year before using daily attendance.  The current term is: " + currentTerm.Title);

                        // The school day is looked up under the academic year, which is why the
                        // SuperTerm class ID is paired with supertermID.
                        var currentTermSysClassId = new SuperTerm().GetSystemClassId();

                        // When ForDate is absent, the current date and time is used.
                        DateTime forDate = p.GetValueOr<DateTime>("ForDate", DateTime.Now);

                        // The school day is the one for ForDate, which also reaches GetByDay.
                        var today = SchoolDay.App.Get(supertermID.Value, currentTermSysClassId, forDate);

                        // Checked before GetByDay, so today.SchoolDayID below is always read from
                        // a found school day.
                        if (today == null) throw new Exception("A <em>school day</em> does not exist for today during the current Academic Year. Please go to the Academic Year and set up school days (Students > Other > Academic Years > School Days > Set Up School Days). Note: Also make sure you are not trying to take attendance for a day before the Academic Year begins or after it is over (see Academic Year begin and end dates to adjust this).");

                        try
                        {
                            // The final true differs from the false passed by the generate
                            // actions. Those call GetByDay only for its effect.
                            return Attendance.App.GetByDay(today.SchoolDayID, today.GetSystemClassId(), null, null, forDate, p.GetQueryModifiers(), true);
                        }
                        catch(Exception ex)
                        {
                            ex = ex.GetActualException();
                            // Only the not-taken case becomes a message. Every other exception is
                            // rethrown to the caller.
                            if (ex is AttendanceIsNotTakenForThisDay)
                            {
                                // Only the not-taken exception gets a result here. The day is
                                // formatted as a short date, the same format as the other
                                // not-taken messages.
                                var result = ValidationResultCollection.Success;
                                result.Message = string.Format("Attendance is not taken on this day. ({0:d})", ((AttendanceIsNotTakenForThisDay)ex).Day);
                                return result;
                            }
                            else throw ex;
                        }
                    }),
                };
                return r;
            }
        }


        #region Build From Attendee
        /// <summary>
        /// Lists an attendee's truant records through GetTruanciesForAttendee. It starts with the
        /// current term from client settings and IsCleared "false" as parameters, so only uncleared
        /// truancies of the current term show first.
        /// </summary>
        public StateConfiguration TruancyForAttendee
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "TRUANCYFORATTENDEE",
                    OperatingOnTypes = new List<Type>() { typeof(TruancyRuleViolation), typeof(Punishment) },
                    LayoutCommand = "TRUANCYFORATTENDEEFORM",
                    Mask = "Finding Truancies...",
                    Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetTruanciesForAttendee"),
                    Parameters = new ParameterDictionary("TermID", ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue()).AddTo("IsCleared", "false"),
                };
                return r;
            }
        }

        #endregion
        #region Other
        /// <summary>
        /// Turns the checked truant rows into an unsaved TruancyRuleViolation, which becomes the
        /// data of CreateArbitraryPunishmentForm. Nothing is stored until SaveArbitraryPunishment
        /// runs.
        /// </summary>
        public StateConfiguration CreateArbitraryPunishment
        {
            get
            {
                var r = new StateConfiguration()
                {
                    Command = "CREATEARBITRARYPUNISHMENT",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        var currentlySelected = p.GetValueOr<object[]>("CreateArbitraryPunishment");
                        // At least one selected attendance row is required, read from the
                        // "CreateArbitraryPunishment" selection key that this state's multi-select
                        // fills.
                        if(currentlySelected == null || currentlySelected.Length == 0) throw new Exception("Please check at least one Attendance record to make a Punishment from!");
                        var attendances = new List<Attendance.Full>();
                        foreach(var item in currentlySelected)
                        {
                            // Each selected item is expected to arrive as a string-to-object
                            // dictionary and is copied into a Full record for the form's
                            // ViolatedOn list.
                            var dict = item as Dictionary<string, object>;
                            // Full records are built, so that AttendedOn and the status titles the
                            // form's ViolatedOn template prints are available when ApplyDictionary
                            // fills them.
                            var at = new Attendance.Full();
                            at.ApplyDictionary(dict);
                            attendances.Add(at);
                        }
                        var punishment = new TruancyRuleViolation();
                        // The remaining parameters are applied first. StudentID and
                        // PunishmentTypeID below then overwrite anything those parameters
                        // supplied.
                        punishment.ApplyDictionary(p);
                        punishment.ViolatedOn = attendances;
                        var attendeeID = p.GetValueOr<Guid?>("AttendeeID");
                        // AttendeeID is checked only after the selection has been converted. A
                        // missing attendee still throws before anything is returned.
                        if(!attendeeID.HasValue) throw new Exception("An AttendeeID is required!");
                        punishment.StudentID = attendeeID.Value;
                        // The type is cleared so the form opens with no type chosen.
                        // PunishmentTypeID is required there.
                        punishment.PunishmentTypeID = null;
                        // The returned violation is the form's data, so StudentID, ViolatedOn and
                        // the cleared PunishmentTypeID reach the punishment form.
                        return punishment;
                    }),
                    Label = LabelConfiguration.TextOnly("Create Punishment For Checked"),
                    Mask = "Loading...",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    LayoutCommand = "CREATEARBITRARYPUNISHMENTFORM"
                };
                return r;
            }
        }
        /// <summary>
        /// Saves all rows of the attendance list in one call. The selection built with
        /// UseSelectAll("Attendances") supplies the rows under the Attendances key that the method
        /// reads.
        /// </summary>
        public ActionConfiguration SaveAttendance
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "SAVEATTENDANCE",
                    Label = LabelConfiguration.TextAndIcon("Save Attendance", "tw-icon-addperson"),
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        var attendances = p.GetValueOr<object[]>("Attendances");
                        // A missing Attendances value saves nothing and reports success. An empty
                        // array is passed on to SaveAttendance as an empty list.
                        if (attendances != null)
                        {
                            List<Attendance> attendancesList = new List<Attendance>();
                            foreach (var att in attendances)
                            {
                                var dict = att as Dictionary<string, object>;
                                // Plain Attendance objects are built rather than Full ones, so
                                // only the properties Attendance has are filled from each row's
                                // dictionary and passed on for saving.
                                var attendance = new Attendance();
                                attendance.ApplyDictionary(dict);
                                attendancesList.Add(attendance);
                            }
                            // The whole batch goes to Attendance.App.SaveAttendance, and its
                            // result is returned as is.
                            return Attendance.App.SaveAttendance(attendancesList);
                        }
                        return ValidationResultCollection.Success;
                    }),
                    Selection = SelectionConfiguration.UseSelectAll("Attendances"),
                    Mask = "Saving Attendance, Please Wait...",
                    ResetDirty = true
                };
                return r;
            }
        }
        public ActionConfiguration SaveAttendanceAndBack
        {
            get
            {
                // SaveAttendance builds a new configuration on every read, so changing this copy
                // leaves SAVEATTENDANCE untouched.
                var r = SaveAttendance;
                r.Command = "SAVEATTENDANCEANDBACK";
                r.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                // Close makes this copy close the form after saving, which SaveAttendance itself
                // does not do.
                r.Close = true;
                return r;
            }
        }
        
        
        
        /// <summary>
        /// Creates the punishment from the punishment form's data. The violation is sent to
        /// CreateFromViolation with the punishment attached to it.
        /// </summary>
        public ActionConfiguration SaveArbitraryPunishment
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "SAVEARBITRARYPUNISHMENT",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        
                        // The same parameters fill both the violation and the punishment applied
                        // to it. Fields present on both types receive the same values.
                        var punishment = new TruancyRuleViolation();
                        punishment.ApplyDictionary(p);
                        var applyPunishment = new Punishment();
                        applyPunishment.ApplyDictionary(p);
                        punishment.ApplyPunishment = applyPunishment;
                        // CreateFromViolation's validation result is returned unchanged, so any
                        // message it carries reaches the form.
                        return Punishment.App.CreateFromViolation(punishment);
                    }),
                    Selection = SelectionConfiguration.IsRequired(),
                    Mask = "Creating Punishment...",
                    Close = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(TruancyRuleViolation), typeof(Punishment) },
                    ResetDirty = true,
                };
                return r;
            }
        }
        
        /// <summary>
        /// Toolbar action of the program-group form. The action requires a row and auto-selects the
        /// first one. When rows are listed, that is the "All" entry, which carries Date, ParentID
        /// and ParentSystemClassID.
        /// </summary>
        public ActionConfiguration GenerateAttendanceRecords
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "GENERATEATTENDANCERECORDS",
                    Label = LabelConfiguration.TextAndIcon("Generate Records", "tw-icon-refresh"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Date, ParentID and ParentSystemClassID are all required and are checked
                        // in that order. The first one missing throws with its own message.
                        var date = p.GetValueOr<DateTime?>("Date");
                        if (!date.HasValue) throw new Exception("Please provide a date!");
                        var parentID = p.GetValueOr<Guid?>("ParentID");
                        var parentSystemClassID = p.GetValueOr<int?>("ParentSystemClassID");
                        if (!parentID.HasValue) throw new Exception("Please provide a ParentID");
                        if (!parentSystemClassID.HasValue) throw new Exception("Please provide a ParentSystemClassID");
                        // The return value is dropped. Success is reported whenever GetByDay does
                        // not throw.
                        Attendance.App.GetByDay(parentID.Value, parentSystemClassID.Value, null, null, date.Value, null, false);

                        // Built after GetByDay returns, so a failure in GetByDay throws before
                        // this message is set.
                        var result = ValidationResultCollection.Success;
                        result.Message = "Attendance Records were generated successfully.";
                        return result;
                    }),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return r;
            }
        }
        /// <summary>
        /// Runs ClearAllForSchoolDay with the form's parameters. CausesDataChange with Attendance
        /// among its types lets the school-day list, which listens for data changes, reload
        /// afterwards.
        /// </summary>
        public ActionConfiguration ClearAttendance
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "CLEARATTENDANCE",
                    Label = LabelConfiguration.TextAndIcon("Clear All", "tw-icon-delete"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "ClearAllForSchoolDay"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Attendance) },
                };
                return r;
            }
        }
        /// <summary>
        /// Pre-generates missing records for one school day, found by the SchoolDayID in the
        /// parameters. It returns success without a message.
        /// </summary>
        public ActionConfiguration GenerateForSchoolDay
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "GENERATEFORSCHOOLDAY",
                    Label = LabelConfiguration.TextAndIcon("Pre-generate Missing", "tw-icon-refresh"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var schoolDayID = p.GetValueOr<Guid?>("SchoolDayID");
                        if (!schoolDayID.HasValue) throw new Exception("SchoolDayID was not provided.");
                        // The school day's own Date is used, not a date from the parameters. If no
                        // school day matches the ID, d is dereferenced directly.
                        var d = SchoolDay.App.Get(schoolDayID.Value);
                        // The date comes from the stored school day, so it always matches the day
                        // whose records are generated.
                        var date = d.Date.ToDateTime();

                        // As in GenerateAttendanceRecords, this is called only for its effect, and
                        // the empty success result is returned.
                        Attendance.App.GetByDay(d.SchoolDayID, d.GetSystemClassId(), null, null, date, null, false);

                        var result = ValidationResultCollection.Success;
                        return result;
                    }),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Attendance) }
                };
                return r;
            }
        }
        #endregion
        #region Grid
        /// <summary>
        /// Deletes every attendance record under the form's ParentID after the typed confirmation,
        /// then closes the form. It reports a data change for Occurrence.
        /// </summary>
        public ActionConfiguration ConfirmDeleteAttendance
        {
            get
            {
                var r = new ActionConfiguration()
                {
                    Command = "CONFIRMDELETEATTENDANCE",
                    Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Starts as success. Each delete result is added to it, so the returned
                        // collection gathers the outcome of every delete.
                        var result = ValidationResultCollection.Success;

                        // A missing value becomes an empty string here, which then fails the
                        // comparison below.
                        var confirmText = p.GetValueOr<string>("ConfirmDeleteText", "");
                        var parentID = p.GetValueOr<Guid?>("ParentID");

                        // The match is exact and case-sensitive. "confirm" or "CONFIRM " with a
                        // trailing space is rejected. A missing value becomes an empty string and
                        // is rejected the same way. This check runs before the parent check.
                        if (confirmText != "CONFIRM") throw new Exception("Enter CONFIRM in all uppercase letters to delete.");
                        if (!parentID.HasValue) throw new Exception("Occurence ID cannot be found. Please take note of the record you are working on and contact support with that information for assistance.");
                        
                        // The set deleted is whatever GetByParentID returns for ParentID, with no
                        // date passed. An empty set returns the initial success result unchanged.
                        var attendances = Attendance.App.GetByParentID(parentID.Value);
                        foreach (var att in attendances)
                        {
                            // Each record is deleted separately and its result is added to the
                            // running result. A failing delete does not stop the remaining ones.
                            result += Attendance.App.Delete(att, true);
                        }
                        return result;
                    }),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Occurrence) },
                    Close = true,
                    ResetDirty = true
                };
                return r;
            }
        }
        #endregion
        #region Layout
        /// <summary>
        /// Top of the daily attendance screen: the refresh message plus, unless the setting is
        /// COURSEONLY, the program-group subview in a fitted panel.
        /// </summary>
        public LayoutConfiguration DailyAttendanceForm
        {
            get
            {
                // Read each time the form is built, so a change to the AttendanceTakenFor setting
                // applies from the next build.
                var atf = ClientSettingBase<string, ClientSettings.AttendanceTakenFor>.GetValue();

                var items = new List<LayoutFieldConfiguration>();
                // The refresh message is always present, so with COURSEONLY the form holds only
                // this template.
                items.Add(FieldConfiguration.TemplateField("{{RefreshMessage}}"));
                // With the COURSEONLY setting, the by-day subview is left out and the form shows
                // only the refresh message.
                if(atf != "COURSEONLY")
                    items.Add(SubviewConfiguration.SimpleAsFit("By Day", typeof(AttendanceView), "SCHOOLDAYATTENDANCEPROGRAMGROUPS")
                                .WithCssClass("tw-school-attendance-programs-groups tw-attendance-view"));


                // SchoolDayID and RefreshMessage are the only data fields, and the subview loads
                // its own rows.
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "DAILYATTENDANCEFORM",
                    FocusPropertyName = "__NONE",
                    DataFields = new List<string>() { "SchoolDayID", "RefreshMessage" },
                    CssClass = "tw-daily-attendance-form",
                    Label = LabelConfiguration.TextOnly("Attendance"),
                    Items = items
                };
                return daf;
            }
        }


        /// <summary>
        /// Associate version of DailyAttendanceForm. It has no refresh-message template and only
        /// SchoolDayID among its DataFields.
        /// </summary>
        public LayoutConfiguration DailyAttendanceForAssociateForm
        {
            get
            {
                var atf = ClientSettingBase<string, ClientSettings.AttendanceTakenFor>.GetValue();

                var items = new List<LayoutFieldConfiguration>();
                // The same COURSEONLY rule applies here as in DailyAttendanceForm, for the
                // associate subview.
                if (atf != "COURSEONLY")
                    items.Add(SubviewConfiguration.SimpleAsFit("By Day", typeof(AttendanceView), "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORASSOCIATE")
                                .WithCssClass("tw-school-attendance-programs-groups tw-attendance-view"));


                var daf = new FormConfiguration()
                {
                    LayoutCommand = "DAILYATTENDANCEFORASSOCIATEFORM",
                    FocusPropertyName = "__NONE",
                    DataFields = new List<string>() { "SchoolDayID" },
                    CssClass = "tw-daily-attendance-form",
                    Label = LabelConfiguration.TextOnly("Attendance"),
                    Items = items
                };
                return daf;
            }
        }

        /// <summary>
        /// Shared Go button. The program-group forms and the course list put it in their toolbars
        /// next to the date picker.
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                var refresh = new ActionConfiguration()
                {
                    Command = "REFRESH",
                    Label = LabelConfiguration.TextAndIcon("Go", "tw-icon-refresh"),
                    Method = MethodConfiguration.LambdaMethod((p => {
                        // The returned value is never read here. The action exists for its Refresh
                        // flag, and the Go button re-runs the current state with the toolbar
                        // values.
                        return new { Value = "a" };
                    })),
                    Refresh = true
                };
                return refresh;
            }
        }

        /// <summary>
        /// Each program-group row shows its group button, disabled while HideButtons is true,
        /// followed by the program subview, which receives that row's data.
        /// </summary>
        public LayoutConfiguration SchoolDayAttendanceProgramGroupsForm
        {
            get
            {
                // RefreshMessage and HideButtons are listed, so that the non-attendance-day result
                // reaches both the template and the buttons' data awareness.
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORM",
                    DataFields = new List<string>() { "ProgramGroupID", "Title", "ParentID", "ParentSystemClassID", "Date", "TitleFromParentView", "RefreshMessage", "HideButtons" },
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.DatePicker("Date").WithInitialValue(DateTime.Now.ToShortDateString()),
                        ToolbarItemConfiguration.Action("Refresh"),
                        ToolbarItemConfiguration.Action("GenerateAttendanceRecords")
                    },
                    AutoScroll = true,
                    CssClass = "tw-attendance-program-groups-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(
                        "Need Help").WithQuickTip("Troubleshooting<ul>" + 
                            "<strong>Problem: A student is not showing up on my attendance list</strong>" +
                                "<ul><li>Solution: Make sure the student is A) enrolled in a the current term and B) his/her <em>matriculation status</em> is 'currently active'.</li></ul>"+
                                "</li>" +
                            "<li><strong>Problem: Nothing is showing up below</strong>" +
                                "<ul><li>Solution: Make sure you have A) set up an Academic Year for the school year, B) set up the term(s) for each program (e.g., 9th grade semester, 4th grade trimester, etc.) within that academic year and C) set up your school days (Go to Student > Other > Academic Year click on the 'School Days' tab and then click the 'Set Up School Days' button).</li></ul>" +
                                "</li>"+
                            "<li><strong>Problem: A program is missing in the list below</strong>" +
                                "<ul><li>Solution: Make sure the program exists (Students > Other > Programs) and make sure it is in a program group (Students > Other > Program Groups). " +
                                "If it's still not showing up, make sure the program is part of a term during the current academic year (Go to Student > Other > Academic Year > Terms) AND the date you are trying to take attendance for is between the begin and end dates of the term.</li></ul>" +
                                "</li></ul>" +
                            ""),

                        FieldConfiguration.TemplateField("{{RefreshMessage}}"),
                        FieldConfiguration.TemplateField("<br />"),
                        new InlineListConfiguration()
                            {
                                ListItemStyles = new Dictionary<string, string>()
                                        {
                                            { "margin-bottom", "20px" },
                                            { "border-bottom", "solid 1px #CCD" },
                                            { "padding", "5px 5px 20px" },
                                        },
                                DontAttachDefaultStyles = true,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("ForSchoolDayByProgramGroup", "{{Title}}", LaunchConfiguration.Window)
                                        .WithCssClass("longtxt tw-program-group tw-attendance-button tw-float-left-button btn-success")
                                        .WithDataAwareness(
                                            new DataAwareChangeConfiguration {
                                                PropertyName = "HideButtons",
                                                Type = DataAwareChangeTypeEnum.Disable, 
                                                Value = true
                                            }),
                                    SubviewConfiguration.Simple(null, typeof(AttendanceView), "SCHOOLDAYATTENDANCEPROGRAMS")
                                        .WithCssClass("tw-school-attendance-programs tw-attendance-view")
                                }
                            }
                    }
                };
                return daf;
            }
        }
        /// <summary>
        /// Associate copy of the program-group form. It has no help tip, message template or
        /// generate action, and EmptyDatasetText covers an associate who sees no groups.
        /// </summary>
        public LayoutConfiguration SchoolDayAttendanceProgramGroupsForAssociateForm
        {
            get
            {
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMGROUPSFORASSOCIATEFORM",
                    DataFields = new List<string>() { "ProgramGroupID", "Title", "ParentID", "ParentSystemClassID", "Date", "TitleFromParentView" },
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.DatePicker("Date").WithInitialValue(DateTime.Now.ToShortDateString()),
                        ToolbarItemConfiguration.Action("Refresh"),
                    },
                    AutoScroll = true,
                    EmptyDatasetText = "There is no attendance to show for this date or you don't have access to it.",
                    CssClass = "tw-attendance-program-groups-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                            {
                                ListItemStyles = new Dictionary<string, string>()
                                        {
                                            { "margin-bottom", "20px" },
                                            { "border-bottom", "solid 1px #CCD" },
                                            { "padding", "5px 5px 20px" },
                                        },
                                DontAttachDefaultStyles = true,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("ForSchoolDayByProgramGroup", "{{Title}}", LaunchConfiguration.Window)
                                        .WithCssClass("longtxt tw-program-group tw-attendance-button tw-float-left-button btn-success")
                                        .WithDataAwareness(
                                            new DataAwareChangeConfiguration {
                                                PropertyName = "HideButtons",
                                                Type = DataAwareChangeTypeEnum.Disable,
                                                Value = true
                                            }),
                                    SubviewConfiguration.Simple(null, typeof(AttendanceView), "SCHOOLDAYATTENDANCEPROGRAMSFORASSOCIATE")
                                        .WithCssClass("tw-school-attendance-programs tw-attendance-view")
                                }
                            }
                    }
                };
                return daf;
            }
        }

        /// <summary>
        /// Lays out the program rows as floated buttons. Each opens FORSCHOOLDAYBYPROGRAM in a
        /// window with the row's ParentID, class ID, Date and ProgramID.
        /// </summary>
        public LayoutConfiguration SchoolDayAttendanceProgramsForm
        {
            get
            {
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMSFORM",
                    DataFields = new List<string>() { "ProgramID", "Title", "ParentID", "ParentSystemClassID", "Date", "TitleFromParentView", "HideButtons" },
                    CssClass = "tw-attendance-programs-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                            {
                                ListItemStyles = new Dictionary<string, string>()
                                        {
                                            { "margin-top", "10px" },
                                            { "float", "left" },
                                            { "margin-left", "10px" },
                                        },
                                DontAttachDefaultStyles = true,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("ForSchoolDayByProgram", "{{Title}}", LaunchConfiguration.Window)
                                        .WithCssClass("tw-program tw-attendance-button btn-purple longtxt")
                                }                            
                            }
                    }
                };
                return daf;
            }
        }


        /// <summary>
        /// Same layout as SchoolDayAttendanceProgramsForm, bound to the associate program state's
        /// layout command.
        /// </summary>
        public LayoutConfiguration SchoolDayAttendanceProgramsForAssociateForm
        {
            get
            {
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "SCHOOLDAYATTENDANCEPROGRAMSFORASSOCIATEFORM",
                    DataFields = new List<string>() { "ProgramID", "Title", "ParentID", "ParentSystemClassID", "Date", "TitleFromParentView", "HideButtons" },
                    CssClass = "tw-attendance-programs-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                            {
                                ListItemStyles = new Dictionary<string, string>()
                                        {
                                            { "margin-top", "10px" },
                                            { "float", "left" },
                                            { "margin-left", "10px" },
                                        },
                                DontAttachDefaultStyles = true,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("ForSchoolDayByProgram", "{{Title}}", LaunchConfiguration.Window)
                                        .WithCssClass("tw-program tw-attendance-button btn-purple longtxt")
                                }
                            }
                    }
                };
                return daf;
            }
        }

        /// <summary>
        /// The date picker, Go button and program picklist feed Date and ProgramID into
        /// DAILYCOURSELIST. Each row shows the title, the teacher and a ForCourse button.
        /// </summary>
        public LayoutConfiguration DailyCourseListForm
        {
            get
            {
                var daf = new FormConfiguration()
                {
                    LayoutCommand = "DAILYCOURSELISTFORM",
                    DataFields = new List<string>() { "CourseID", "Title", "AttendanceTakenToday", "TeacherTitle", "OccurrenceID", "TitleFromParentView", "Date" },
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.DatePicker("Date"),
                        ToolbarItemConfiguration.Action("Refresh"),
                        ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), "ProgramID", PrimitiveType.Guid, "By Program", 200, true, true, true, true),
                    },
                    CssClass = "tw-daily-course-list-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                            {
                                DontAttachDefaultStyles = false,
                                ListItemStyles = new Dictionary<string, string>()
                                        {
                                            { "margin-bottom", "10px" },
                                        },
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                                        FieldConfiguration.Auto("Title").WithTemplate("<b>{{Title}}</b> ({{TeacherTitle}})"),
                                        FieldConfiguration.Button("ForCourse")
                                            .WithDataAwareness(
                                                new DataAwareChangeConfiguration {
                                                    ReplaceWithTemplate = "Attendance not taken",
                                                    Value = "false",
                                                    PropertyName = "AttendanceTakenToday"
                                                })
                                    })
                                }
                            }
                    }
                };
                return daf;
            }
        }

        /// <summary>
        /// Embeds this view's DAILYATTENDANCE state through the framework page. The view type and
        /// the state are named in the URL's query string.
        /// </summary>
        public LayoutConfiguration DailyAttendanceInIFrameForm
        {
            get
            {
                var form = new FormConfiguration()
                {
                    LayoutCommand = "DAILYATTENDANCEINIFRAMEFORM",
                    CssClass = "tw-attendance-in-iframe-form",
                    Label = LabelConfiguration.TextOnly("Attendance"),
                    Items = new List<LayoutFieldConfiguration>() {
                        IFrameConfiguration.Simple("/GalsanexFrameworkPage.ashx?viewname=Galsanex.Platform.Application.Views.AttendanceView,%20Galsanex.Platform.Application&state=DAILYATTENDANCE&framework=jquery")
                    }
                };
                return form;
            }
        }
        /// <summary>
        /// Embeds FORPARENTLIST the same way, built with SimpleWithTicket instead of Simple.
        /// </summary>
        public LayoutConfiguration AttendanceForParentInIFrameForm
        {
            get
            {
                var form = new FormConfiguration()
                {
                    LayoutCommand = "ATTENDANCEFORPARENTINIFRAMEFORM",
                    CssClass = "tw-attendance-parent-in-iframe-form",
                    Label = LabelConfiguration.TextOnly("Attendance"),
                    Items = new List<LayoutFieldConfiguration>() {
                        IFrameConfiguration.SimpleWithTicket("/GalsanexFrameworkPage.ashx?viewname=Galsanex.Platform.Application.Views.AttendanceView,%20Galsanex.Platform.Application&state=FORPARENTLIST&framework=jquery")
                    }
                };
                return form;
            }
        }

        /// <summary>
        /// Grid of an attendee's truant records inside a viewport, newest AttendedOn first. The
        /// toolbar filters by term, cleared status and truancy rule and offers the punishment
        /// action.
        /// </summary>
        public LayoutConfiguration TruancyForAttendeeForm
        {
            get
            {
                // The current term is read from client settings each time the form is built. It is
                // passed as a string, or null when unset, as the initial value of the term
                // picklist.
                var currentTerm = ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue();

                var currentTermStr = !currentTerm.HasValue ? null : currentTerm.ToString();

                var form = new FormConfiguration()
                {
                    LayoutCommand = "TRUANCYFORATTENDEEFORM",
                    DataFields = new List<string>() {
                        "AttendanceID", "IsCleared", "PunishmentsDescription", "AttendedOn", "AttendeeID", "AttendeeTitle",
                        "ParentID", "ParentTitle", "ParentSystemClassID", "ParentSystemClassTitle", "AttendeeParentSystemClassID",
                        "ArrivalStatusTitle", "DepartureStatusTitle"
                    },
                    Size = SizeConfiguration.Box(1000, 800),
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Truant Attendance Records for Student"),
                    PanelLayout = "fit",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Picklist(typeof(TermWithWorkingAndCurrentAtTopPickList), "TermID", PrimitiveType.Guid, "By Term", 300, false, false, true, true, currentTermStr),
                        ToolbarItemConfiguration.Picklist(typeof(PunishmentClearedPickList), "IsCleared", PrimitiveType.Bool, "By Cleared Status", 80, true, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(TruancyRule.TruancyRulePickList), "TruancyRuleID", PrimitiveType.Guid, "By Truancy Rule", 180, true, true, true),
                        ToolbarItemConfiguration.Action("CreateArbitraryPunishment")
                    },
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy
                    {
                        PropertyName = "AttendedOn",
                        Direction = Galsanex.Common.Lib.Linq.SortDirection.Descending
                    },
                    CssClass = "tw-truancy-attendance-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        
                        new ViewportConfiguration {
                            // The quadruple braces escape to a literal {{AttendeeTitle}} inside
                            // the interpolated string, leaving a template placeholder.
                            North = new ViewportRegionConfiguration {
                                Height = 30,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField($"<div class=\"{NiceViewHeaderCss}\">Truancies for {{{{AttendeeTitle}}}}</div>")
                                }
                            },
                            Center = new ViewportRegionConfiguration {
                                PanelLayout = "fit",
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    new GridConfiguration {
                                        // Every column here is also named in the form's
                                        // DataFields. ParentSystemClassTitle and ParentTitle get
                                        // the display titles "Truant For Type" and "Truant For"
                                        // through the third argument.
                                        ColumnSetup = new List<GridColumnConfiguration>
                                            {
                                                GridColumnConfiguration.Simple("PunishmentsDescription", 200),
                                                GridColumnConfiguration.Simple("IsCleared", 120),
                                                GridColumnConfiguration.Simple("AttendedOn", 120),
                                                GridColumnConfiguration.Simple("ParentSystemClassTitle", 170, "Truant For Type"),
                                                GridColumnConfiguration.Simple("ParentTitle", 170, "Truant For"),
                                                GridColumnConfiguration.Simple("ArrivalStatusTitle", 200),
                                                GridColumnConfiguration.Simple("DepartureStatusTitle", 200),
                                            }
                                    }
                                }
                            }
                        }
                        
                    }
                };
                return form;
            }
        }

        /// <summary>
        /// Per-instance cache of the punishment-type reaction map. It is null until
        /// CreateArbitraryPunishmentForm is first read, and every later read on this instance
        /// reuses it.
        /// </summary>
        private List<LocalResultConfiguration> _punishment_type_locals = null;
        public LayoutConfiguration CreateArbitraryPunishmentForm
        {
            get
            {

                // The type-to-ClearsViolation map is built on first use and kept for the life of
                // this view instance. Punishment types added later are not listed until a new
                // instance builds the map again.
                if (_punishment_type_locals == null)
                {
                    _punishment_type_locals = new List<LocalResultConfiguration>();
                    // Search is called without filters, so every type it returns gets an entry in
                    // the map.
                    var typesR = PunishmentType.App.Search();
                    foreach (var ty in typesR)
                    {
                        // Each entry is keyed by a punishment type ID as a string. Picking a type
                        // copies that type's ClearsViolation into the form's checkbox.
                        _punishment_type_locals.Add(new LocalResultConfiguration("PunishmentTypeID",
                            new ReactionResultDictionary().Add(ty.PunishmentTypeID.ToString(), "ClearsViolation", ty.ClearsViolation)));

                    }
                }

                // These DataFields match the properties CreateArbitraryPunishment set on the
                // violation, and they are the values SaveArbitraryPunishment applies on save.
                var r = new FormConfiguration()
                {
                    LayoutCommand = "CREATEARBITRARYPUNISHMENTFORM",
                    Size = SizeConfiguration.Box(600, 600),
                    DataFields = new List<string> { "StudentID", "PunishmentTypeID", "ViolatedOn", 
                        "IsServed", "ClearsViolation", "ServedNote", "Reason" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveArbitraryPunishment"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Dirty = new DirtyConfiguration {
                        Confirmation = CancelConfirmation 
                    },
                    CssClass = "tw-create-punishment-form",
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField
                        (@"<div style=""margin-bottom: 20px; font-size: 14px;""><div class=""" + NiceViewHeaderCss + @""">Create Punishment for the following Truant Attendance Records:</div><br/>
							<ul>
								{{#each ViolatedOn}}
									<li>
										<b>{{date AttendedOn ""m/d/Y""}}</b> -{{#notEmpty ArrivalStatusTitle}}&nbsp;Arrival: <b>{{ArrivalStatusTitle}}</b>{{/notEmpty}}&nbsp;{{#notEmpty DepartureStatusTitle}}&nbsp;Departure:<b>{{DepartureStatusTitle}}</b>{{/notEmpty}}
									</li>
								{{/each}}
							</ul>
							</div>
						"),
                        FieldConfiguration.Auto("PunishmentTypeID"),
                        FieldConfiguration.Auto("IsServed"),
                        FieldConfiguration.Auto("ClearsViolation"),
                        FieldConfiguration.Auto("ServedNote"),
                        FieldConfiguration.Auto("Reason")
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration {
                            // If no punishment type exists, the cached list is empty and the
                            // reaction has nothing to apply.
                            Trigger = new ReactionTriggerConfiguration { PropertyNames = new List<string> { "PunishmentTypeID" } },
                            LocalResult = _punishment_type_locals,
                        }
                    }
                };
                return r;
            }
        }

        /// <summary>
        /// Builds on a fresh ForParentListForm and changes only the command, the CSS class and the
        /// toolbar.
        /// </summary>
        public LayoutConfiguration ForCurrentTermForm
        {
            get
            {
                var view = ForParentListForm;
                view.LayoutCommand = "FORCURRENTTERMFORM";
                view.CssClass = "tw-attendance-current-term-form";
                // The date picker is inserted first, and it fills the ForDate parameter that
                // ForCurrentTerm reads.
                view.TopToolbar.InsertAt(0, ToolbarItemConfiguration.DatePicker("ForDate"));
                return view;
            }
        }
        public LayoutConfiguration ForParentListWithDateForm
        {
            get
            {
                var view = ForParentListForm;
                view.LayoutCommand = "FORPARENTLISTWITHDATEFORM";
                // DeleteAttendance slides in the confirmation form for the auto-selected first
                // row.
                view.TopToolbar.Add(ToolbarItemConfiguration.Action("DeleteAttendance"));
                view.TopToolbar.Add(ToolbarItemConfiguration.DatePicker("Date").WithInitialValue(DateTime.Now.ToShortDateString()));
                // Removal is by name, so these calls do nothing if the base toolbar no longer has
                // the item.
                view.TopToolbar.RemoveBy("SaveAttendanceAndBack");
                view.TopToolbar.RemoveBy("Close");
                return view;
            }
        }

        /// <summary>
        /// The list rows of ForParentListForm are dropped. Items is replaced by the warning, the
        /// confirmation text box and the confirm button, each in its own horizontal container.
        /// </summary>
        public LayoutConfiguration DeleteAttendanceForm
        {
            get
            {
                var view = ForParentListForm;
                view.LayoutCommand = "DELETEATTENDANCEFORM";
                // DataFields are replaced outright, which adds ConfirmDeleteText, AttendedOn and
                // ParentID.
                // The typed confirmation and the date in the warning only reach the server because
                // of this list.
                view.DataFields = new List<string>() { "CourseID", "Title", "OccurrenceID", "TitleFromParentView", "AttendedOn", "ConfirmDeleteText", "ParentID" };
                // Both save actions are removed so the only server action left on this form is the
                // confirm button below.
                view.TopToolbar.RemoveBy("SaveAttendance");
                view.TopToolbar.RemoveBy("SaveAttendanceAndBack");
                view.Items = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField(
                            "<div class='tw-warning-message-wrapper' style='text-align: left;'>WARNING: You are about to DELETE ALL RECORDS for {{AttendedOn}}. " +
                            "Once you delete these records they cannot be recovered and will be lost permanently. Follow the instructions below if you " +
                            "still wish to proceed.</div>")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("ConfirmDeleteText")
                        .WithCssClass("col-xs-12 col-sm-4")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Button("ConfirmDeleteAttendance"),
                    })
                };
                return view;
            }
        }
        public LayoutConfiguration ForSchoolDayListForm
        {
            get
            {
                var view = ForParentListForm;
                // This form listens for data changes so that ClearAttendance and
                // GenerateForSchoolDay, which declare Attendance among their types, refresh it.
                view.ListenForDataChanges = true;
                view.LayoutCommand = "FORSCHOOLDAYLISTFORM";
                view.TopToolbar.RemoveBy("SaveAttendanceAndBack");
                view.TopToolbar.RemoveBy("Close");
                // With the base toolbar of SaveAttendance, SaveAttendanceAndBack, Close and
                // Search, the two removals leave SaveAttendance and Search. Clear All and
                // Pre-generate Missing follow them.
                view.TopToolbar.Add(ToolbarItemConfiguration.Action("ClearAttendance"));
                view.TopToolbar.Add(ToolbarItemConfiguration.Action("GenerateForSchoolDay"));
                // This depends on the item layout built in ForParentListForm. The last item of
                // THEMAINLIST must be a container whose first two items are taken as the name and
                // button block and the note template. Any change there must be mirrored here.
                view.Items.ChangeBy(x => x.InjectionToken == "THEMAINLIST", x => 
                {
                    InlineListConfiguration il = x as InlineListConfiguration;
                    ContainerConfiguration txtContainer = il.Items.Last() as ContainerConfiguration;
                    ContainerConfiguration nameBtnContainer = txtContainer.Items[0] as ContainerConfiguration;
                    var ldtemplate = txtContainer.Items[1];
                    // The container's items are replaced rather than appended to. The first entry
                    // pairs the existing block with a per-row Delete button at a 10:2 flex ratio,
                    // followed by the original second item and a line break.
                    txtContainer.Items = new List<LayoutFieldConfiguration>()
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal() {
                            { nameBtnContainer, 10 },
                            { FieldConfiguration.Button("Delete", LabelConfiguration.Html("<span style=\"font-size: 10px;border:solid 1 px Red;padding:2px;color:Red;\">(delete this attendance)</span>")), 2 }
                        }),
                        ldtemplate,
                            FieldConfiguration.TemplateField("<br/>")
                    };
                    return txtContainer;
                });
                return view;
            }
        }
        /// <summary>
        /// Builds the attendance-taking list. Each row shows the attendee, a stack of arrival
        /// status-group blocks, a stack of departure blocks and a note, and one reaction fills in
        /// defaults as groups and statuses change.
        /// </summary>
        public LayoutConfiguration ForParentListForm
        {
            get
            {                
                // This getter queries the auto-set rows and all status groups with their statuses
                // every time it is read. Each caller gets a new form, so ForCurrentTermForm,
                // ForParentListWithDateForm, DeleteAttendanceForm and ForSchoolDayListForm can
                // change their copy freely.
                var types = AttendanceStatusGroupAutoSet.App.Search();
                // SearchWithStatuses loads each group with its statuses. The result drives both
                // the blocks and the flattened lookup list below.
                var combs = AttendanceStatusGroup.App.SearchWithStatuses();
                var allAttendanceStatuses = new List<AttendanceStatus>();
                // The statuses of every group are flattened into one list. It is used to resolve a
                // default status and an auto-set departure status by ID regardless of which group
                // each belongs to.
                foreach (var a in combs.Select(x =>x.AttendanceStatuses))
                {
                    foreach (var aa in a)
                        allAttendanceStatuses.Add(aa);
                }

                // Collects the arrival group containers made in the loop. It is placed after the
                // "Arrival:" label in every row.
                var arrivalFA = new ContainerConfiguration
                {
                    Size = SizeConfiguration.FlexAndHeight(8, 60),
                    Items = new List<LayoutFieldConfiguration>(),
                    HideLabels = true
                };
                // Departure counterpart of arrivalFA, filled in the departure branch of the loop
                // and placed after the "Departure:" label.
                var dearrivalFA = new ContainerConfiguration
                {
                    Size = SizeConfiguration.FlexAndHeight(8, 60),
                    Items = new List<LayoutFieldConfiguration>(),
                    HideLabels = true
                };

                // Receives the combined reaction only when at least one local-result map is
                // non-empty.
                var reactions = new List<ReactionConfiguration>();
                // The four row properties whose change fires the combined reaction. Each has its
                // own local-result map below.
                var reactionProps = new List<string> {
                    "ArrivalAttendanceStatusGroupID",
                    "DepartureAttendanceStatusGroupID",
                    "ArrivalStatusID",
                    "DepartureStatusID" 
                };
                
                // Keyed by arrival group ID. It holds the default arrival status, ShowArrivalTime
                // and, where an auto-set row matches, the departure values.
                var arrivalLocals = new ReactionResultDictionary();
                // Keyed by departure group ID. It holds the default departure status and
                // ShowDepartureTime.
                var departureLocals = new ReactionResultDictionary();
                // Keyed by arrival status ID, and only ShowArrivalTime is set through it.
                var showArrivalLocals = new ReactionResultDictionary();
                // Keyed by departure status ID, and only ShowDepartureTime is set through it.
                var showDepartureLocals = new ReactionResultDictionary();

                // These are LINQ calls, and OrderBy re-sorts the whole sequence by Order. For
                // in-memory sequences OrderBy is stable, so groups with equal Order keep the
                // default-first order from the first sort. firstArrival and firstDeparture are
                // read before the Reverse below, so they hold the lowest-Order group of each kind.
                var ordered = combs
                    .OrderByDescending(x => x.Default)
                    .OrderBy(x => x.Order)
                    .ToList();
                // Null when no arrival group exists. The loop reads it only while handling an
                // arrival group, so by then at least one exists.
                var firstArrival = ordered.Where(x => x.IsArrival).FirstOrDefault();
                var firstDeparture = ordered.Where(x => !x.IsArrival).FirstOrDefault();
                // The list is reversed so that the loop below visits groups from highest Order to
                // lowest. Each header's quick-set uses the group handled just before it in that
                // loop. With groups G1, G2 and G3 in Order, G3 points to G1 (the firstArrival
                // taken above), G2 points to G3, and G1 points to G2. Clicking the visible header
                // therefore steps G1 → G2 → G3 → G1. If the Reverse call or the reassignments of
                // firstArrival and firstDeparture are moved, that cycle breaks.
                ordered.Reverse();

                foreach (var comb in ordered)
                {
                    // Groups without statuses get no container and no local results. They are also
                    // left out of the header click cycle, because the reassignments at the end of
                    // the loop are never reached.
                    if (comb.AttendanceStatuses == null || comb.AttendanceStatuses.Count == 0) continue;
                    // Holds this group's single row and becomes the Items of the group's
                    // container.
                    var orderedFieldList = new List<LayoutFieldConfiguration>();

                    // Only departure headers carry this data awareness, and it is tied to
                    // CannotChangeDeparture. Arrival headers pass null, so nothing else changes
                    // when they are clicked.
                    var arrivalAfterChange = comb.IsArrival ? null :
                        new DataAwareChangeConfiguration { PropertyName = "CannotChangeDeparture", Value = "true", Type = DataAwareChangeTypeEnum.Enable };

                    // The header shows the group in its colour, or #999 when Color is null.
                    // Clicking it writes the next group's ID into the row's group-ID property,
                    // which hides this container and shows the next one.
                    var headerTemplate = FieldConfiguration.TemplateField(string.Format(@"<div style=""background-color:{1};color:White;padding:5px; width:95%;border:solid 1px White;cursor:pointer;"">{0}</div>", comb.Display, comb.Color ?? "#999"))
                                .WithDataAwareness(arrivalAfterChange)
                                .WithQuickSet(comb.IsArrival ? "ArrivalAttendanceStatusGroupID" : "DepartureAttendanceStatusGroupID", comb.IsArrival ? firstArrival.AttendanceStatusGroupID.ToString() : firstDeparture.AttendanceStatusGroupID.ToString(), null)
                                .Flex(40);
                    // The row holds the header at flex 40, then the status blocks at flex 40, then
                    // the time field at flex 20.
                    var row = ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                    {
                        headerTemplate
                    }).WithHideLabels();

                    var orderedSubFieldList = new List<LayoutFieldConfiguration>();
                    // Same two-step sort as the groups: by Order, with Default statuses first
                    // among equal Orders.
                    var ordered2 = comb.AttendanceStatuses.OrderByDescending(x => x.Default).OrderBy(x => x.Order).ToList();
                    // Never null here, because groups with no statuses were skipped by the
                    // continue above.
                    var firstStatus = ordered2.FirstOrDefault();
                    // Statuses use the same reversed walk as the groups. Each status's quick-set
                    // writes the ID of the status handled just before it, starting from the
                    // lowest-Order one. With S1, S2 and S3, S3 sets S1, S2 sets S3 and S1 sets S2.
                    // A click on the one visible status therefore moves to the next status and
                    // wraps around at the end.
                    ordered2.Reverse();
                    foreach (var stat in ordered2)
                    {
                        // Each status is its own clickable block, shown only while the row's
                        // status ID equals this status's ID. Clicking writes the next status ID
                        // according to the cycle set up above.
                        orderedSubFieldList.Add(
                            FieldConfiguration.TemplateField(string.Format(@"<div style=""background-color:White;color:{1};padding:5px;border:solid 1px {1};cursor:pointer;"">{0}</div>", stat.Title, comb.Color ?? "#999"))
                            .WithQuickSet(comb.IsArrival ? "ArrivalStatusID" : "DepartureStatusID", firstStatus.AttendanceStatusID.ToString(), null)
                            .WithDataAwareness(new DataAwareChangeConfiguration {  
                                PropertyName = comb.IsArrival ? "ArrivalStatusID" : "DepartureStatusID",
                                Value = stat.AttendanceStatusID,
                                Type = DataAwareChangeTypeEnum.Show
                            })
                            );
                        // This must run after the quick-set above has read firstStatus. The next
                        // status in the loop then points at this one, which keeps the click cycle
                        // intact.
                        firstStatus = stat;
                        if (comb.IsArrival)
                        {
                            // This is keyed by status ID. Picking an arrival status sets
                            // ShowArrivalTime to the ShowTime of the status's group, via the
                            // ArrivalStatusID local result added near the end of this getter.
                            showArrivalLocals.Add(stat.AttendanceStatusID.ToString(), "ShowArrivalTime", comb.ShowTime.ToString());
                        }
                        else showDepartureLocals.Add(stat.AttendanceStatusID.ToString(), "ShowDepartureTime", comb.ShowTime.ToString());
                    }
                    // All status blocks sit in one container, and only the block for the row's
                    // current status ID is visible at a time.
                    var orderedFieldListSubset = ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(40), orderedSubFieldList);
                    row.Items.Add(orderedFieldListSubset);

                    // The time field appears only while the matching Show flag equals "true", the
                    // flag the ShowTime local results write.
                    var showAfterChange = new DataAwareChangeConfiguration { PropertyName = comb.IsArrival ? "ShowArrivalTime" : "ShowDepartureTime", Value = "true", Type = DataAwareChangeTypeEnum.Show };
                    row.Items.Add(FieldConfiguration.TimeField(comb.IsArrival ? "ArrivalTime" : "DepartureTime", "null", new TimeFieldConfiguration
                    {
                        JustInTimeSetToNowWhenShown = true
                    })
                            .Flex(20)
                            .WithDataAwareness(showAfterChange));
                    orderedFieldList.Add(row);
                    
                    // Only the container whose group ID matches the row's current Arrival or
                    // Departure group ID is shown. Every group's container sits in the same slot,
                    // so each row shows at most one arrival block and one departure block at a
                    // time.
                    var container = new ContainerConfiguration
                    {
                        Items = orderedFieldList,
                        HideLabels = true,
                        DataAwareness = new DataAwareChangeConfiguration
                        {
                            PropertyName = comb.IsArrival ? "ArrivalAttendanceStatusGroupID" : "DepartureAttendanceStatusGroupID",
                            Value = comb.AttendanceStatusGroupID.ToString(),
                            Type = DataAwareChangeTypeEnum.Show
                        }
                    };

                    // Holds the group's default status whether the group is for arrival or
                    // departure. Only the arrival branch below reads it.
                    AttendanceStatus def_arrival_status = null;
                    if (comb.AttendanceStatuses != null)
                    {
                        // Only the first status flagged Default counts. Choosing the group then
                        // sets the row's status ID to that default through the group-ID local
                        // results. A group with no default leaves the row's status ID as it was.
                        var def = comb.AttendanceStatuses.Where(x => x.Default).FirstOrDefault();
                        if (def != null) 
                        {
                            if(comb.IsArrival)
                                arrivalLocals.Add(comb.AttendanceStatusGroupID.ToString(), "ArrivalStatusID", def.AttendanceStatusID);
                            else departureLocals.Add(comb.AttendanceStatusGroupID.ToString(), "DepartureStatusID", def.AttendanceStatusID);
                            // the default attendance status for this group
                            def_arrival_status = allAttendanceStatuses.Where(x => x.AttendanceStatusID == def.AttendanceStatusID).FirstOrDefault();
                        }
                    }

                    if (comb.IsArrival)
                    {
                        arrivalFA.Items.Add(container);
                        // This is reassigned only after the header above has used the previous
                        // value. The next arrival group in the loop then quick-sets to this one.
                        // Groups skipped by the empty-status continue never become a target this
                        // way.
                        firstArrival = comb;
                        // This is keyed by group ID. Choosing an arrival group sets
                        // ShowArrivalTime from that group's ShowTime, in addition to the
                        // status-keyed entry above.
                        arrivalLocals.Add(comb.AttendanceStatusGroupID.ToString(), "ShowArrivalTime", comb.ShowTime.ToString());
                        // Auto-set rows are consulted only for arrival groups, and only when the
                        // group has a default status. Only rows with OnType "Self", the same
                        // arrival status and a departure status other than the default value of
                        // its type are considered.
                        if (def_arrival_status != null)
                        {
                            // attempt to find default departure status by searching for arrival status default departure key
                            AttendanceStatusGroupAutoSet.Full depart_status_autoset = types != null && types.Any() ? 
                                types.Where(x => x.OnType == "Self" && x.AttendanceStatusID == def_arrival_status.AttendanceStatusID && x.DepartureAttendanceStatusID != default).FirstOrDefault() : null;
                            // if it is found
                            if (depart_status_autoset != null)
                            {
                                // search for the attendance status matching that departure status
                                var dc = allAttendanceStatuses
                                   .Where(x => x.AttendanceStatusID == depart_status_autoset.DepartureAttendanceStatusID)
                                   .FirstOrDefault();
                                // if it is found
                                if (dc != null)
                                {
                                    // set local result for this situation based on that
                                    arrivalLocals.Add(comb.AttendanceStatusGroupID.ToString(), "CannotChangeDeparture", (!depart_status_autoset.CanChangeDeparture).ToString());
                                    // The departure group is written along with the status, so the
                                    // row switches to the block that contains the auto-set
                                    // departure status.
                                    arrivalLocals.Add(comb.AttendanceStatusGroupID.ToString(), "DepartureAttendanceStatusGroupID", dc.AttendanceStatusGroupID.ToString());
                                    arrivalLocals.Add(comb.AttendanceStatusGroupID.ToString(), "DepartureStatusID", dc.AttendanceStatusID.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // Departure groups have no auto-set lookup. Only their ShowTime is mapped,
                        // keyed by group ID.
                        departureLocals.Add(comb.AttendanceStatusGroupID.ToString(), "ShowDepartureTime", comb.ShowTime.ToString());
                        dearrivalFA.Items.Add(container);
                        // This is the departure half of the same cycle as firstArrival. It is
                        // reassigned after this group's header has captured the previous value.
                        firstDeparture = comb;
                    }
                }

                // One reaction listens to all four properties. Each LocalResultConfiguration picks
                // its map by which property changed: group IDs map to default statuses and time
                // visibility, and status IDs map to time visibility only.
                var changeOnAttendanceStatusReaction = new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration(reactionProps.ToArray()),
                    LocalResult = new List<LocalResultConfiguration>()
                };

                // Empty maps are left out, and if all four are empty the reaction itself is not
                // added. A form built with no status groups therefore has no reactions.
                if (arrivalLocals.Count > 0)
                    changeOnAttendanceStatusReaction.LocalResult.Add(
                        new LocalResultConfiguration("ArrivalAttendanceStatusGroupID", arrivalLocals));
                if (departureLocals.Count > 0)
                    changeOnAttendanceStatusReaction.LocalResult.Add(
                        new LocalResultConfiguration("DepartureAttendanceStatusGroupID", departureLocals));

                if (showArrivalLocals.Count > 0)
                    changeOnAttendanceStatusReaction.LocalResult.Add(
                        new LocalResultConfiguration("ArrivalStatusID", showArrivalLocals));
                if (showDepartureLocals.Count > 0)
                    changeOnAttendanceStatusReaction.LocalResult.Add(
                        new LocalResultConfiguration("DepartureStatusID", showDepartureLocals));
                if(changeOnAttendanceStatusReaction.LocalResult.Count > 0)
                    reactions.Add(changeOnAttendanceStatusReaction);

                // Lists every value the rows and reactions read. SaveAttendance is named as the
                // action for a dirty refresh and for page changes, and the page size comes from
                // the AttendancePageSize client setting.
                var formType = new FormConfiguration()
                {
                    LayoutCommand = "FORPARENTLISTFORM",
                    DataFields = new List<string>() {
                        "Day", "AttendeeStatus",
                        "AttendanceID",
                        "AttendeeParentSystemClassID", "ParentID", "ParentSystemClassID",
                        "AttendeeID",
                        "AttendeeTitle",
                        "ArrivalStatusID", "ArrivalTime", "ShowArrivalTime", "CannotChangeDeparture",
                        "DepartureTime", "ShowDepartureTime", "DepartureStatusID",
                        "AttendedOn", "ArrivalAttendanceStatusGroupID", "DepartureAttendanceStatusGroupID", "Note", 
                        "doEditNote"
                    },
                    IgnoreDirtyOn = new List<string> { "doEditNote" },
                    AutoScroll = true,
                    Size = SizeConfiguration.Box(600, 600),
                    Label = LabelConfiguration.TextOnly("Attendance"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("SaveAttendance"),
                        ToolbarItemConfiguration.Action("SaveAttendanceAndBack"),
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Search,
                    },
                    FireActionWhenDirtyAndRefresh = "SaveAttendance",
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.OnWithPageSize(ClientSettingBase<int, ClientSettings.AttendancePageSize>.GetValue()).WithActionOnPageChange("SaveAttendance", true),
                    },
                    EmptyDatasetText = "There is no attendance to display.",
                    CssClass = "tw-attendance-for-parent-list-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<div class=\"tw-info-header\">{{#with __view}}{{TitleFromParentView}}{{/with}}</div>"),
                        new Galsanex.Common.Admin.Views.InlineListConfiguration
                        {
                            Size = SizeConfiguration.AnchorValue(90),
                            DontAttachDefaultStyles = true,
                            ListItemCssClass = "tw-list-float-left",
                            CssClass = "tw-attendance-for-parent-list-rows",
                            InjectionToken = "THEMAINLIST",
                            Items = new List<LayoutFieldConfiguration> {
                                FieldConfiguration.TemplateField("<b>{{AttendeeTitle}}</b>"),
                                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                                    FieldConfiguration.TemplateField("Arrival:"),
                                    arrivalFA
                                }).WithHideLabels().WithCssClass("tw-attendance-arrival"),
                                Galsanex.Common.Admin.Views.ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                                    FieldConfiguration.TemplateField("Departure:"),
                                    dearrivalFA
                                }).WithHideLabels().WithCssClass("tw-attendance-departure"),
                                Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(8),
                                new List<LayoutFieldConfiguration> {
                                            Fast.Fields.Template.Clickable("doEditNote", "On",
                                                true, "Note", "{{#notEmpty Note}}Note: {{Note}}{{/notEmpty}}{{#empty Note}}<span style=\"cursor: pointer;color: #999;\">Click to Add Note..</span>{{/empty}}" + 
                                                "<br/><hr />"),
                                            FieldConfiguration.Auto("Note").WithDataAwareness(new DataAwareChangeConfiguration {
                                                Type = DataAwareChangeTypeEnum.Show,
                                                PropertyName = "doEditNote",
                                                Value = "On"
                                            })
                                })
                                    .WithCssClass("tw-attendance-for-parent-list-note")
                            }
                        }
                    }
                };
                // Attached after the form is built. The list is empty when no local results were
                // produced.
                formType.Reactions = reactions;
                return formType;
            }
        }


        /// <summary>
        /// Adjusted grid form for one attendee's records, newest first, without the New button.
        /// </summary>
        public LayoutConfiguration ForAttendeeForm
        {
            get
            {
                // The cast expects the adjusted GridForm to be a FormConfiguration, since
                // DataFields and InitialSort are set on it below.
                var view = (FormConfiguration)RunAdjustment(GridForm);
                view.TopToolbar.RemoveBy("New");
                view.LayoutCommand = "FORATTENDEEFORM";
                view.InitialSort = new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = "AttendedOn",
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Descending
                };
                view.DataFields.Add("FullArrivalStatus");
                view.DataFields.Add("FullDepartureStatus");
                // The grid is taken as the first grid in the form. Column edits refer to base
                // column names, so a renamed base column is silently left in place.
                var gr = view.Items.GetFirstGrid();
                gr.ColumnSetup.RemoveBy("AttendeeTitle");
                gr.ColumnSetup.RemoveBy("AttendeeParentSystemClassTitle");
                gr.ColumnSetup.RemoveBy("ParentTitle");
                // Moves AttendedOn to the first position among the columns that remain after the
                // removals above.
                gr.ColumnSetup.MoveTo("AttendedOn", 0);
                gr.ColumnSetup.RemoveBy("AttendeeID");
                gr.ColumnSetup.RemoveBy("Optional");
                gr.ColumnSetup.RemoveBy("RSVPID");
                // The status columns are swapped to the Full status strings. This only fills the
                // grid because those two names are added to DataFields above.
                gr.ColumnSetup.ChangePropertyName("ArrivalStatusTitle", "FullArrivalStatus");
                gr.ColumnSetup.ChangePropertyName("DepartureStatusTitle", "FullDepartureStatus");


                return view;
            }
        }
        /// <summary>
        /// Opens CourseView's EDIT state in a window and needs a selected row.
        /// </summary>
        public ViewLinkConfiguration EditCourse
        {
            get
            {
                var r = new ViewLinkConfiguration();
                r.ViewName = typeof(CourseView);
                r.Command = "EDIT";
                r.Label = LabelConfiguration.TextOnly("Edit Course");
                r.Selection = SelectionConfiguration.IsRequired();
                r.Launch = LaunchConfiguration.Window;
                return r;
            }
        }
        #endregion
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // The grid shows the formatted time strings instead of the raw integer ArrivalTime and
            // DepartureTime values.
            return Columns.ChangePropertyName("ArrivalTime", "ArrivalTimeNice").ChangePropertyName("DepartureTime", "DepartureTimeNice");
        }
        /// <summary>
        /// Edit loads through GetFull, so the edit form receives the Full record, whose title
        /// fields AdjustEditFormDataFields lists.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetFull");
            }
        }

        /// <summary>
        /// Adds the values the edit form's header sentence prints (AttendeeTitle, ParentTitle,
        /// AttendedOn) plus the AttendanceID key.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("AttendedOn").AddTo("AttendeeTitle").AddTo("AttendanceID").AddTo("ParentTitle");
        }

        /// <summary>
        /// Discards the incoming fields and builds a fixed layout: a header sentence, the arrival
        /// status and time, the departure status and time, and the note.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("<b>{{AttendeeTitle}}</b> attended <b>{{ParentTitle}}</b> on <b>{{date AttendedOn \"m/d/Y\"}}</b>."),
                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ArrivalStatusID"),
                    FieldConfiguration.TimeField("ArrivalTime", "Arrived", new TimeFieldConfiguration()),
                }),
                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("DepartureStatusID"),
                    FieldConfiguration.TimeField("DepartureTime", "Departed", new TimeFieldConfiguration()),
                }),
                FieldConfiguration.Auto("Note")
            };
            return Fields;
        }

        /// <summary>
        /// Adds SearchDate to whatever form is passed and returns that same instance.
        /// </summary>
        public LayoutConfiguration ChangeForAttendeeForm(LayoutConfiguration form)
        {
            form.DataFields.Add("SearchDate");
            return form;
        }
        #region Model
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        [DataField]
        public Type EditorViewType
        {
            get
            {
                // Each read resolves the editor type from the row's ParentSystemClassID. The empty
                // setter means incoming values are ignored.
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set
            {
            }
        }

        /// <summary>
        /// Constant command, read per row by EditParentDynamic through GetCommandFromPropertyName.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // The parent's class is turned into a type, and the first primary key name of a
                // new instance is returned. A null class ID, an unknown type, a type that is not
                // IGalsanexLinqObject or a type with no primary keys all give null.
                int? SystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (SystemClassID != null)
                {
                    Type LinqType = SystemClass.App.GetType(SystemClassID.Value);
                    if (LinqType != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // parent type.
                        IGalsanexLinqObject linqObject = Activator.CreateInstance(LinqType) as IGalsanexLinqObject;
                        if (linqObject != null)
                        {
                            var primKeys = linqObject.PrimaryKeyNames;
                            if (primKeys.Length != 0)
                                return primKeys[0];
                        }
                    }
                }
                return null;
            }
            set
            {
            }
        }
        [PrimaryKey]
        [NewValue(NewIdentifierValue)]
        [IsRequired]
        [NiceName("Attendance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AttendanceID { get; set; }

        /// <summary>
        /// Together with ParentSystemClassID, it identifies the record the attendance belongs to.
        /// The states in this view set that record to an occurrence or a school day.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Integer class ID of the parent. EditorViewType and MapParentIDToOnEdit resolve the
        /// parent's editor and key name from it.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.CanCreateNew)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        [IsRequired]
        [NiceName("Attendee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AttendeeID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.CanCreateNew)]
        [ForeignKey(typeof(SystemClass), "Title", "AttendeeParentSystemClassTitle", "Attendee Parent System Class")]
        [IsRequired]
        [NiceName("Attendee Parent System Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int AttendeeParentSystemClassID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Attendee Parent System Class")]
        public string AttendeeParentSystemClassTitle { get; set; }

        /// <summary>
        /// Stored as a string with ManagedDate. The edit header formats it with "m/d/Y".
        /// </summary>
        [IsRequired]
        [NiceName("Attended On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
        [ManagedDate]
        [Searchable]
        public virtual String AttendedOn { get; set; }

        [ForeignKey(typeof(AttendanceStatus), "Title", "ArrivalStatusTitle", "Arrival Status")]
        [PicklistField(PicklistName = typeof(ArrivalAttendanceStatusPickList), DisplayOverrideTemplate = "{{Text}}")]
        [NiceName("Arrival")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ArrivalStatusID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Arrival Status")]
        public string ArrivalStatusTitle { get; set; }

        /// <summary>
        /// Stored as an integer. ArrivalTimeNice turns it into display text, and the list form
        /// edits it with a time field.
        /// </summary>
        [NiceName("Arrival Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? ArrivalTime { get; set; }

        [ForeignKey(typeof(AttendanceStatus), "Title", "DepartureStatusTitle", "Departure Status")]
        [PicklistField(PicklistName = typeof(DepartureAttendanceStatusPickList), DisplayOverrideTemplate = "{{Text}}")]
        [NiceName("Departure Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DepartureStatusID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Departure Status")]
        public string DepartureStatusTitle { get; set; }

        /// <summary>
        /// Integer like ArrivalTime. DepartureTimeNice formats it for the grid, and the list form's
        /// time field edits it.
        /// </summary>
        [NiceName("Departure Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? DepartureTime { get; set; }

        [NiceName("RSVP")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? RSVPID { get; set; }

        /// <summary>
        /// New records default to true, and the display uses "unknown" for the third state.
        /// </summary>
        [IsRequired]
        [NiceName("Optional")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool Optional { get; set; }

        /// <summary>
        /// Capped at 4000 characters. On the list form it is edited after clicking the note
        /// template, which sets doEditNote to "On".
        /// </summary>
        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(4000)]
        public virtual string Note { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
        [NewValue(NewDateValue)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
        [NewValue(NewDateValue)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion
        /// <summary>
        /// Sets the state's OperatingOnTypes to Attendance plus the types TraitHelper returns for
        /// it, replacing any list the state had.
        /// </summary>
        public StateConfiguration ChangeForAttendance(StateConfiguration state)
        {
            var ops = new List<Type> { typeof(Attendance) };
            var others = TraitHelper.GetOperatingOnTypesFor<Attendance>();
            if (others != null)
            { foreach (var oth in others) ops.AddTo(oth); }
            state.OperatingOnTypes = ops;
            return state;
        }

        /// <summary>
        /// Puts the "Add Existing" parent finder first, removes New and points the edit entry at
        /// EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForAttendanceForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            // The edit entry opens the parent's own editor through EditParentDynamic.
            layout.TopToolbar.ChangePropertyName("EditForAttendanceForm", "EditParentDynamic");
            return layout;
        }
        #region Parent Finder
        /// <summary>
        /// Opens the NEW state of the view named by the row's ViewName property. On return, every
        /// parameter goes to SaveParentFinderNew.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                ViewLinkConfiguration add = new ViewLinkConfiguration
                {
                    Command = "NEW"
                };
                add.GetViewNameFromPropertyName = "ViewName";
                add.Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew");
                add.Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
                {
                    ActionPropertyName = "SaveParentFinderNew",
                    ReturnParameters = new List<string> { "*" }
                });

                return add;
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                ActionConfiguration add = new ActionConfiguration();
                add.Command = "PARENTFINDERSAVENEW";
                add.CausesDataChange = true;
                add.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Both spellings of the class-ID key are accepted, with SystemClassID checked
                    // first.
                    int? systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                    Guid? instanceID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                    // A missing class ID or primary key ends with success and nothing saved.
                    if (!systemClassID.HasValue) return ValidationResult.Successful;
                    if (!instanceID.HasValue) return ValidationResult.Successful;
                    // The new record comes from the parameters, and then its parent is set from
                    // the returned class ID and primary key.
                    Attendance instance = Attendance.App.New(p);
                    instance.ParentID = instanceID.Value;
                    instance.ParentSystemClassID = systemClassID.Value;
                    // Update stores the new record and returns its validation result to the
                    // caller.
                    return Attendance.App.Update(instance);
                });

                return add;
            }
        }

        /// <summary>
        /// Opens ParentFinderView's FIND state in a window, with a parameter map between
        /// AttendanceID and ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                ViewLinkConfiguration qf = new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("AttendanceID", "ParentID")
                };
                return qf;
            }
        }

        /// <summary>
        /// Finder whose selection creates an Attendance under the chosen parent and saves it.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Attendance, Attendance>
        {
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(Attendance);
                    }
                }
            }

            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, Galsanex.Common.Lib.ParameterDictionary Parameters)
            {
                // The new record starts from the finder's parameters. Its parent ID and class then
                // come from the selection.
                Attendance r = Attendance.App.New(Parameters);
                r.ParentID = ParentID;
                r.ParentSystemClassID = ParentSystemClassID;
                // A missing PrimaryKeyID leaves the attendance ID as Guid.Empty.
                r.AttendanceID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);
                return Attendance.App.Update(r);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var l = new List<Type>();
                    l.Add(typeof(Attendance));
                    return l;
                }
            }
        }

        #endregion
        #region Attendance status
        /// <summary>
        /// Lists attendances by arrival status. OperatingOnTypeMatchPropertyName ties the list to
        /// the status through ArrivalStatusID.
        /// </summary>
        public virtual StateConfiguration ForAttendanceStatus
        {
            get
            {
                var r = RunAdjustment(Grid);
                r.Command = "FORATTENDANCESTATUS";
                r.Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByArrivalStatusID");
                r.LayoutCommand = "FORATTENDANCESTATUSFORM";
                r.OperatingOnTypeMatchPropertyName = "ArrivalStatusID";
                return r;
            }
        }

        /// <summary>
        /// Status-scoped grid. The arrival status column is dropped, a double-click opens the
        /// parent's editor, and Delete becomes Remove.
        /// </summary>
        public virtual LayoutConfiguration ForAttendanceStatusForm
        {
            get
            {
                var r = RunAdjustment(GridForm);
                r.LayoutCommand = "FORATTENDANCESTATUSFORM";
                r.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ArrivalStatusTitle");
                    // The grid's Delete menu entry is redirected to the status-scoped remove
                    // action and relabelled.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAttendanceStatus"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // The default sort is applied only when the adjusted form has none.
                if (r.InitialSort == null) AdjustGridSort(r);
                r.TopToolbar.ChangePropertyName("Delete", "DeleteForAttendanceStatus");
                r.Label = LabelConfiguration.TextOnly("Attendances");
                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }

        #region Adding (for attendance status list)
        /// <summary>
        /// First item of NewForAttendanceStatusForm. __view supplies the status's Title.
        /// </summary>
        [TemplateField]
        public string NewForAttendanceStatusTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Attendance to Attendance Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForAttendanceStatus
        {
            get
            {
                var r = RunAdjustment(New);
                r.Command = "NEWFORATTENDANCESTATUS";
                r.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        public virtual LayoutConfiguration NewForAttendanceStatusForm
        {
            get
            {
                var r = RunAdjustment(NewForm);
                r.LayoutCommand = "NEWFORATTENDANCESTATUSFORM";
                // The status comes from the attendance-status context, so its field is removed
                // from the form.
                r.Items.RemoveBy("ArrivalStatusID");
                r.Label.Text = "Add Attendance to Attendance Status";
                r.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAttendanceStatusTemplate"));
                // The key field is wrapped in a fieldset labelled to find an existing attendance
                // or create a new one.
                r.Items.ReplaceBy(x => x.PropertyName == "AttendanceID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Attendance or create a new one..."),
                    Layout = FieldSetLayout.FixedSize,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("AttendanceID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // SaveNewAndNew keeps the form open for another entry, and Enter triggers the same
                // save.
                r.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                r.TopToolbar.SetEnter("SaveNewAndNew");
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }
        #endregion
        #region Editing
        public virtual StateConfiguration EditForAttendanceStatus
        {
            get
            {
                var r = RunAdjustment(Edit);
                r.Command = "EDITFORATTENDANCESTATUS";
                r.LayoutCommand = "EDITFORATTENDANCESTATUSFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return r;
            }
        }
        public virtual LayoutConfiguration EditForAttendanceStatusForm
        {
            get
            {
                var r = RunAdjustment(EditForm);
                r.LayoutCommand = "EDITFORATTENDANCESTATUSFORM";
                r.Items.RemoveBy("ArrivalStatusID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }
        #endregion
        #region Deleting
        /// <summary>
        /// Same delete behaviour as Delete, with a status-scoped command and the label "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForAttendanceStatus
        {
            get
            {
                var r = RunAdjustment(Delete);
                r.Command = "DELETEFORATTENDANCESTATUS";
                r.Label.Text = "Remove";
                return r;
            }
        }
        #endregion
        #endregion

        #region Parent
        /// <summary>
        /// Lists the attendances of one parent through GetByParentID.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var r = Grid;
                r.Command = "FORPARENT";
                r.Method = MethodConfiguration.MethodInvoke(typeof(Attendance.App), "GetByParentID");
                r.LayoutCommand = "FORPARENTFORM";
                return r;
            }
        }

        /// <summary>
        /// Removes the parent columns and data fields, since every row shares the parent, and
        /// rewires the toolbar and context menu to the parent-scoped actions.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var r = GridForm;
                r.LayoutCommand = "FORPARENTFORM";
                r.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    grid.DoubleClickPropertyName = "EditAttendance";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditAttendance", Title = "Edit Attendance" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Attendance"; return x; });
                    return grid;
                });
                // Unlike the other scoped forms, the sort is applied whether or not one is already
                // set.
                AdjustGridSort(r);

                var dataFields = r.DataFields;
                dataFields.Remove("ParentID");
                dataFields.Remove("ParentTitle");
                dataFields.Remove("ParentSystemClassTitle");

                // EditAttendance is inserted before Edit, and Edit is then renamed. Doing the
                // rename first would leave InsertBefore with no Edit entry to find.
                r.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditAttendance"));
                r.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                r.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                r.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                r.TopToolbar.RemoveBy("EditParentDynamic");
                r.Label = LabelConfiguration.TextOnly("Attendances");
                // Runs after all insertions and renames, so it works on the final list.
                r.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(r.TopToolbar);
                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");
                return r;
            }
        }

        #region Adding (for attendance parent)
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var r = New;
                r.Command = "NEWFORPARENT";
                r.LayoutCommand = "NEWFORPARENTFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                // Parent fields are removed because the parent is fixed by the context the form
                // opens in.
                var r = NewForm;
                r.LayoutCommand = "NEWFORPARENTFORM";
                r.Items.RemoveBy("ParentID");
                r.Items.RemoveBy("ParentSystemClassID");
                r.Items.ReplaceBy(x => x.PropertyName == "AttendanceID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Attendance or create a new one..."),
                    Layout = FieldSetLayout.FixedSize,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("AttendanceID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Focus goes straight to the AttendanceID picker inside the fieldset.
                r.FocusPropertyName = "AttendanceID";
                return r;
            }
        }
        #endregion
        #region Editing
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var r = Edit;
                r.Command = "EDITFORPARENT";
                r.LayoutCommand = "EDITFORPARENTFORM";
                // Icon-only label, matching EditButtonLabel.
                r.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return r;
            }
        }
        /// <summary>
        /// Replaces the base edit button's label with the edit-relation icon alone.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var r = EditForm;
                r.LayoutCommand = "EDITFORPARENTFORM";
                r.Items.RemoveBy("ParentID");
                r.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }
        #endregion

        #region Modifying

        /// <summary>
        /// Opens this view's EDIT state in a window, enabled only while a row is selected.
        /// </summary>
        public virtual ViewLinkConfiguration EditAttendance
        {
            get
            {
                ViewLinkConfiguration r = new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Attendance", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
                return r;
            }
        }

        /// <summary>
        /// Opens NEW with every incoming parameter ignored, so the form starts blank.
        /// </summary>
        public virtual ViewLinkConfiguration NewAttendance
        {
            get
            {
                ViewLinkConfiguration r = new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Attendance", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
                return r;
            }
        }

        #endregion
        #region Deleting
        /// <summary>
        /// The delete keeps its behaviour and only drops its label text. The toolbar shows the icon
        /// alone.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var r = Delete;
                r.Command = "DELETEFORPARENT";
                r.Label.Text = null;
                return r;
            }
        }


        #endregion
        #endregion
        #region Grid
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList cols = new FastColumnList();
                // Width-0 columns still carry their values in each row. EditParentDynamic reads
                // EditorViewType, MapParentIDToOnEdit and EditParentCommand from the selected row.
                cols.Add("AttendanceID", 0);
                cols.Add("ParentID", 0);
                cols.Add("ParentTitle", 200);
                cols.Add("EditorViewType", 0);
                cols.Add("MapParentIDToOnEdit", 0);
                cols.Add("EditParentCommand", 0);
                cols.Add("ParentSystemClassID", 0);
                cols.Add("ParentSystemClassTitle", 100);
                cols.Add("AttendeeID", 120);
                cols.Add("AttendeeParentSystemClassTitle", 120);
                cols.Add("AttendeeParentSystemClassID", 0);
                cols.Add("AttendedOn", 120);
                cols.Add("ArrivalStatusTitle", 120);
                cols.Add("ArrivalStatusID", 0);
                cols.Add("ArrivalTime", 120);
                cols.Add("DepartureStatusTitle", 120);
                cols.Add("DepartureStatusID", 0);
                cols.Add("DepartureTime", 120);
                cols.Add("RSVPID", 120);
                cols.Add("Optional", 72);
                cols.Add("Note", 120);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Attendances";
            }
        }

        /// <summary>
        /// Sorting by parent class ID groups rows of the same parent type together.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = "ParentSystemClassID",
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Drops New from the base grid toolbar before returning it.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var i = base.GridTopToolbar();
            i
                .RemoveBy("New").Cleanup();
            return i;
        }
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var r = Edit;
                r.Command = "EDITPARENTDYNAMIC";
                // The target view is taken from each selected row, so one grid can open editors
                // for parents of different types.
                r.GetViewNameFromPropertyName = "EditorViewType";
                // The row's ParentID is sent to the parent's editor under the key name returned by
                // MapParentIDToOnEdit.
                r.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                // The command comes from each row's EditParentCommand, which is always "EDIT".
                r.GetCommandFromPropertyName = "EditParentCommand";
                r.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return r;
            }
        }
        #endregion
        #region EditForm
        public override string EditFormTitle
        {
            get
            {
                return "Edit Attendance";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new-form fields, so fields added to NewFormFields
                // also appear here, minus the two parent fields.
                var r = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                r.RemoveBy("ParentID");
                r.RemoveBy("ParentSystemClassID");
                // Appends a tab set with the punishments tied to this attendance and the
                // modifiable tab keyed on AttendanceID.
                r.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Punishments in this Attendance", typeof(AttendanceJoinPunishmentView), "FORATTENDANCE"),
                        GetModifiableTab("AttendanceID")
                    }
                }); 
                return r;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var r = NewFormAdditionalDataFields;

                // Each name is added only if it is missing, so the new-form list may already
                // contain any of them without creating duplicates.
                var s = r.ToList();
                if (!s.Contains("Created")) s.Add("Created");
                if (!s.Contains("CreatedBy")) s.Add("CreatedBy");
                if (!s.Contains("Modified")) s.Add("Modified");
                if (!s.Contains("ModifiedBy")) s.Add("ModifiedBy");
                if (!s.Contains("ParentID")) s.Add("ParentID");
                if (!s.Contains("ParentSystemClassID")) s.Add("ParentSystemClassID");
                if (!s.Contains("ParentTitle")) s.Add("ParentTitle");
                if (!s.Contains("ParentSystemClassTitle")) s.Add("ParentSystemClassTitle");

                if (!s.Contains("AttendeeParentSystemClassTitle")) s.Add("AttendeeParentSystemClassTitle");
                if (!s.Contains("ArrivalStatusTitle")) s.Add("ArrivalStatusTitle");
                if (!s.Contains("DepartureStatusTitle")) s.Add("DepartureStatusTitle");


                r = s.ToArray();
                return r;
            }
        }

        #endregion
        #region NewForm
        public override string NewFormTitle
        {
            get
            {
                return "Add Attendance";
            }
        }

        /// <summary>
        /// Parent fields come first. NewForParentForm and EditForParentForm remove them when the
        /// parent is fixed.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("AttendeeID"),
                    FieldConfiguration.Auto("AttendeeParentSystemClassID"),
                    FieldConfiguration.Auto("AttendedOn"),
                    FieldConfiguration.Auto("ArrivalStatusID"),
                    FieldConfiguration.Auto("ArrivalTime"),
                    FieldConfiguration.Auto("DepartureStatusID"),
                    FieldConfiguration.Auto("DepartureTime"),
                    FieldConfiguration.Auto("RSVPID"),
                    FieldConfiguration.Auto("Optional"),
                    FieldConfiguration.Auto("Note")
                };
            }
        }

        /// <summary>
        /// Only the key travels as an extra data field. The edit form adds the audit and title
        /// fields to it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "AttendanceID" };
            }
        }
        #endregion

        #region Nice View
        /// <summary>
        /// Composite-based join view over attendance. It re-declares the model fields and hands the
        /// base class the App methods that create and update join objects and composites.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Attendance, Attendance.Full, Attendance.App, Data.tw_Attendance, Guid, Attendance, Attendance.Composite, Guid, AttendanceView.NiceView>
        {
            [PrimaryKey]
            [NewValue(NewIdentifierValue)]
            [IsRequired]
            [NiceName("Attendance")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid AttendanceID { get; set; }

            [IsRequired]
            [NiceName("Attendee")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid AttendeeID { get; set; }

            [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.CanCreateNew)]
            [ForeignKey(typeof(SystemClass), "Title", "AttendeeParentSystemClassTitle", "Attendee Parent System Class")]
            [IsRequired]
            [NiceName("Attendee Parent System Class")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int AttendeeParentSystemClassID { get; set; }

            [IsRequired]
            [NiceName("Attended On")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
            [ManagedDate]
            [Searchable]
            public virtual string AttendedOn { get; set; }

            [ForeignKey(typeof(AttendanceStatus), "Title", "ArrivalStatusTitle", "Arrival Status")]
            [PicklistField(PicklistName = typeof(ArrivalAttendanceStatusPickList), DisplayOverrideTemplate = "{{Text}}")]
            [NiceName("Arrival")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ArrivalStatusID { get; set; }

            [NiceName("Arrival Time")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int? ArrivalTime { get; set; }

            [ForeignKey(typeof(AttendanceStatus), "Title", "DepartureStatusTitle", "Departure Status")]
            [PicklistField(PicklistName = typeof(DepartureAttendanceStatusPickList), DisplayOverrideTemplate = "{{Text}}")]
            [NiceName("Departure Status")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? DepartureStatusID { get; set; }

            [NiceName("Departure Time")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int? DepartureTime { get; set; }

            [NiceName("RSVP")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? RSVPID { get; set; }

            [IsRequired]
            [NiceName("Optional")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool Optional { get; set; }

            [NiceName("Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(4000)]
            public virtual string Note { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
            [NewValue(NewDateValue)]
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
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeInterpolated)]
            [NewValue(NewDateValue)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            [DataField]
            [NiceName("Arrival Status")]
            public string ArrivalStatusTitle { get; set; }

            [DataField]
            [NiceName("Departure Status")]
            public string DepartureStatusTitle { get; set; }

            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Attendee Parent System Class")]
            public string AttendeeParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            public string FullArrivalStatus { get; set; }

            public string FullDepartureStatus { get; set; }

            public string SearchDate { get; set; }

            public string AttendeeTitle { get; set; }

            public Guid? ArrivalAttendanceStatusGroupID { get; set; }

            public bool ShowArrivalTime { get; set; }

            public Guid? DepartureAttendanceStatusGroupID { get; set; }

            public bool ShowDepartureTime { get; set; }

            public List<AttendanceJoinPunishment.Full> PunishmentJoins { get; set; }

            public bool IsCleared { get; set; }

            public string PunishmentsDescription { get; set; }

            public bool CannotChangeDeparture { get; set; }

            public bool CannotChangeArrival { get; set; }

            public string ArrivalParentStatusTitle { get; set; }

            public string DepartureParentStatusTitle { get; set; }

            public string ArrivalParentStatusColor { get; set; }

            public string DepartureParentStatusColor { get; set; }

            public Guid? ParentParentSystemClassID { get; set; }

            public string ParentParentTitle { get; set; }

            /// <summary>
            /// Adds Attendance to the base grid's OperatingOnTypes.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var r = base.Grid;
                    r.OperatingOnTypes.Add(typeof(Attendance));
                    return r;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // GetMethod must find an exact (Guid, QueryModifier) overload. If the
                    // signature changes, the lookup returns null, unless an override is set.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Attendance.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(Galsanex.Common.Lib.QueryModifier) }));
                }
            }

            /// <summary>
            /// Points back to AttendanceView as the main view, and the setter ignores any value.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(AttendanceView);
                }
                set
                {
                }
            }

            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(AttendanceView);
                }
                set
                {
                }
            }

            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "AttendanceTitle";
                }
                set
                {
                }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide an Attendance!";
                }
                set
                {
                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Attendance";
                }
                set
                {
                }
            }

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Attendance...";
                }
                set
                {
                }
            }

            /// <summary>
            /// Method-group conversion binds Attendance.App.New with the (Guid, int) signature. The
            /// properties below bind Update, NewComposite and UpdateComposite the same way.
            /// </summary>
            public override Func<Guid, int, Attendance> MethodForNewJoinObject
            {
                get
                {
                    return new Func<Guid, int, Attendance>(Attendance.App.New);
                }
                set
                {
                }
            }

            public override Func<Attendance, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return new Func<Attendance, ValidationResultCollection>(Attendance.App.Update);
                }
                set
                {
                }
            }

            public override Func<Guid, int, string, Attendance.Composite> MethodForNewComposite
            {
                get
                {
                    return new Func<Guid, int, string, Attendance.Composite>(Attendance.App.NewComposite);
                }
                set
                {
                }
            }

            public override Func<Attendance.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return new Func<Attendance.Composite, ValidationResultCollection>(Attendance.App.UpdateComposite);
                }
                set
                {
                }
            }
        }
        #endregion
    }
}

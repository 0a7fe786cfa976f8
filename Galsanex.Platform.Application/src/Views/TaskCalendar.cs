/*
 * Serves a task calendar for the signed-in user with two fixed calendars, listed by the static
 * GetTaskCalendarsForUser. The items method requires an HTTP context and an authenticated user. It
 * turns the selected calendar IDs into two flags by matching those fixed IDs and takes the user's
 * Guid from PermissionHelper.GetUser. It then passes the window, the user and the flags to
 * GetTasksByForUser. The two toolbar buttons open TaskView through the NewTask and
 * NewTaskFromTemplate links, which they name by string.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

#endregion

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public partial class TaskCalendar
        : CalendarViewBase
    {
        public override Type EmptyClickViewName
        {
            get
            {
                return null;
            }
            // The setter ignores assignments, so the property is always null.
            set
            {
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // The method is named by a string, so renaming GetTaskCalendarsForUser breaks this
                // only at run time.
                return MethodConfiguration
                    .MethodInvoke(typeof(TaskCalendar), "GetTaskCalendarsForUser");
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .LambdaMethod(p =>
                    {
                        // Both checks run before any parameter is read. No HTTP context throws
                        // HttpContextIsRequired, and an anonymous user gets a plain Exception.
                        if (HttpContext.Current == null)
                            throw new HttpContextIsRequired();

                        if (!HttpContext.Current.User.Identity.IsAuthenticated)
                            throw new Exception("You must be logged in to view user tasks.");

                        var calendars = p
                            .GetValueOr<object[]>("Calendars");

                        // An empty selection returns null without looking up the user.
                        if (calendars == null || calendars.Length == 0)
                            return null;

                        var calendarsToFetch = new List<string>();
                        foreach(var calendar in calendars)
                        {
                            calendarsToFetch.Add(Convert.ToString(calendar));
                        }

                        var qm = p.GetQueryModifiers();
                        // The default window uses UTC rather than local time and runs from two
                        // months back to one month ahead.
                        var start = (qm.StartDate == null) ? DateTime.UtcNow.AddMonths(-2) : qm.StartDate.Value;
                        var end = (qm.EndDate == null) ? DateTime.UtcNow.AddMonths(1) : qm.EndDate.Value;

                        var suser = PermissionHelper.GetUser();
                        // ProviderUserKey is an object, so the cast requires it to hold a Guid and
                        // throws InvalidCastException otherwise.
                        var userID = (Guid)suser.ProviderUserKey;
                        // The flags come from exact, case-sensitive matches on the fixed calendar
                        // IDs. For Calendars = ["ASSIGNEDTASKS"], wantsAssignedTasks is true and
                        // includeOtherAssignedTasks is false. Unknown IDs leave both flags false,
                        // and the call below still runs.
                        var wantsAssignedTasks = calendarsToFetch.Contains("ASSIGNEDTASKS");
                        var includeOtherAssignedTasks = 
                            calendarsToFetch.Contains("OTHERASSIGNEDTASKS");

                        return GetTasksByForUser(start, end, 
                            userID,
                            wantsAssignedTasks,
                            includeOtherAssignedTasks);
                    });
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Task Calendar";
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                var ops = new List<Type>();
                ops.Add(typeof(Task));
                return ops;
            }
        }

        public override LayoutConfiguration Calendar
        {
            get
            {
                var baseClass = base.Calendar;
                // Replaces the base toolbar. Each Action string must match the name of a
                // ViewLinkConfiguration property below.
                baseClass.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("NewTask"),
                    ToolbarItemConfiguration.Action("NewTaskFromTemplate")
                };
                return baseClass;
            }
        }

        public ViewLinkConfiguration NewTask
        {
            get
            {
                // Opens TaskView with the NEW command in an inline slide.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TaskView),
                    Command = "NEW",
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("New Task", "tw-icon-addnew")
                };
            }
        }

        public ViewLinkConfiguration NewTaskFromTemplate
        {
            get
            {
                // Opens TaskView with the ADDFROMTEMPLATE command in an inline slide.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TaskView),
                    Command = "ADDFROMTEMPLATE",
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("New Task from Template", "tw-icon-addfromtemplate")
                };
            }
        }

        public static List<CalendarUI> GetTaskCalendarsForUser(Guid? AssignedUserID)
        {
            // Returns the same two calendars on every call. Their CalendarIDs are the strings the
            // items method checks, and the other-users calendar is hidden by default.
            return new List<CalendarUI>
            {
                new CalendarUI
                {
                    CalendarID = "ASSIGNEDTASKS",
                    Title = "Assigned Tasks",
                    Color = "5"
                },
                new CalendarUI
                {
                    CalendarID = "OTHERASSIGNEDTASKS",
                    Title = "Tasks from Other Users",
                    Color = "4",
                    HideByDefault = true
                }
            };
        }
    }
}

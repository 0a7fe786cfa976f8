using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class TaskCalendar
    {
        /// <summary>
        /// Open tasks due between Start and End, as calendar items: those assigned to UserID on
        /// the ASSIGNEDTASKS calendar, and, when asked for, those assigned to other users (not the
        /// private ones) on OTHERASSIGNEDTASKS. A click opens the task for editing.
        /// </summary>
        public static List<CalendarItem> GetTasksByForUser(DateTime Start, DateTime End, Guid UserID, bool AssignedTasks, bool OtherAssignedTasks)
        {
            var items = new List<CalendarItem>();
            if (!AssignedTasks && !OtherAssignedTasks) return items;

            using (var ctx = new Task().GetDataContext() as PlatformDataContext)
            {
                var tasks = ctx.tw_Tasks
                    .Where(t => t.Active && !t.IsClosed && t.AssignedUserID != null && t.DueDateTime >= Start && t.DueDateTime <= End)
                    .Where(t => (AssignedTasks && t.AssignedUserID == UserID) || (OtherAssignedTasks && t.AssignedUserID != UserID && !t.IsPrivate))
                    .OrderBy(t => t.DueDateTime)
                    .ToList();

                foreach (var t in tasks)
                {
                    var mine = t.AssignedUserID == UserID;
                    items.Add(new CalendarItem
                    {
                        ID = t.TaskID.ToString(),
                        CalendarID = mine ? "ASSIGNEDTASKS" : "OTHERASSIGNEDTASKS",
                        CalendarTitle = mine ? "Assigned Tasks" : "Tasks from Other Users",
                        Title = t.Title,
                        Description = t.Description,
                        StartDate = t.DueDateTime,
                        EndDate = t.DueDateTime,
                        ViewName = typeof(TaskView),
                        StateCommand = "EDIT",
                        Parameters = new ParameterDictionary().AddTo("TaskID", t.TaskID)
                    });
                }
            }
            return items;
        }
    }
}

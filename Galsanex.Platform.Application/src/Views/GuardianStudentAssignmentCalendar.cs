/*
 * Lays out a guardian's calendar of wards' assignments with a read-only detail panel. The
 * calendars method delegates to Guardian.App.GetWardsOfForCalendars. The items method parses the
 * selected calendar IDs as Guids and loads gradebook entries for those persons in the query
 * window. Each entry with a due date becomes a point-in-time item carrying the DETAIL state
 * command and its GradebookEntryID, which EventDetail and the DETAILFORM layout in Detail then
 * use. Detail's Close button and its per-document Download buttons refer to the Close and Download
 * actions by property name, and the data-field properties hold what the detail form shows.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Fast = Galsanex.Common.Admin.Views.Fast;

#endregion

namespace Galsanex.Platform.Application.Views
{
    public class GuardianStudentAssignmentCalendar
        : CalendarViewBase
    {
        /// <summary>
        /// Holds the documents for the entry. Detail lists one row per element with a Download
        /// button, and its template shows the Library header only when this list is not empty.
        /// </summary>
        [DataField]
        public List<DocumentJoin.Full> Documents { get; set; }

        /// <summary>
        /// Unlike the other data fields, this one is marked DoNotEncode. The template shows it in
        /// its own Instructions section, which is hidden when the value is empty.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Instructions { get; set; }

        [DataField]
        public string CourseTitle { get; set; }

        [DataField]
        public string TeacherTitle { get; set; }

        /// <summary>
        /// Always returns true, because the setter discards any assigned value.
        /// </summary>
        public override bool HideFeeds
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override LayoutConfiguration Calendar
        {
            get
            {
                var baseClass = base.Calendar;
                baseClass.TopToolbar = null;
                return baseClass;
            }
        }

        /// <summary>
        /// Stays null whatever is assigned, because the setter ignores its value.
        /// </summary>
        public override Type EmptyClickViewName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Points at StudentAssignmentCalendar, the same view type each item carries in
        /// ItemsMethodConfiguration. The setter does nothing.
        /// </summary>
        public virtual Type EventEditViewName
        {
            get
            {
                return typeof(StudentAssignmentCalendar);
            }
            set
            {
            }
        }

        /// <summary>
        /// Matches the Command of EventDetail and the StateCommand on each item, so all three
        /// strings must change together.
        /// </summary>
        public virtual string EventEditStateCommand
        {
            get
            {
                return "DETAIL";
            }
            set
            {
            }
        }
        
        /// <summary>
        /// The DETAIL state calls GradebookEntry.App.GetDetailsForCalendar, which is named by a
        /// string, so a rename is not caught at compile time. It shows the layout whose
        /// LayoutCommand is DETAILFORM, which is Detail.
        /// </summary>
        public virtual StateConfiguration EventDetail
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DETAIL",
                    LayoutCommand = "DETAILFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(GradebookEntry.App), "GetDetailsForCalendar"),
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(GradebookEntry)
                    }
                }; ;
            }
        }

        public ActionConfiguration Download
        {
            get
            {
                // Detail's FieldConfiguration.Button("Download") reaches this action through the
                // property name Download. The action needs a selected row.
                var i = new ActionConfiguration();
                i.Command = "DOWNLOAD";
                i.Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download");
                i.Selection = SelectionConfiguration.IsRequired();

                i.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Looks up the document only to copy its Filename into the parameters, where
                    // the {{Filename}} placeholder in DownloadFilename reads it. A missing ID or
                    // an unknown document leaves Filename unset, and the same parameter object is
                    // returned either way.
                    var documentId = p.GetValueOr<Guid?>("DocumentID");
                    if (documentId.HasValue)
                    {
                        var doc = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Document, tw_Document, Document.Full, Guid, Document.App>
                            .Get(documentId.Value);

                        if (doc != null)
                        {
                            p["Filename"] = doc.Filename;
                        }
                    }

                    return p;
                });

                i.Mask = "Downloading";

                // Takes the DocumentID from the first result row and returns that document's file
                // data. It relies on the result list holding ParameterDictionary rows that carry a
                // DocumentID.
                i.GetDownloadData = result =>
                {
                    var results = result.List as IEnumerable<ParameterDictionary>;
                    var data = results.FirstOrDefault();
                    var documentId = data.GetValueOr<Guid?>("DocumentID");
                    return Document.App.GetFileDataFor(documentId.Value);
                };

                i.DownloadMimeType = null;
                i.IsFileDownload = true;
                i.DownloadFilename = "{{Filename}}";

                return i;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Gets the Close and Cancel texts from ActionLibrary. The Detail toolbar reaches
                // this action through the property name Close.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        public virtual LayoutConfiguration Detail
        {
            get
            {
                // DataFields names the values the form reads, including the GradebookEntryID
                // passed in each item's Parameters. The label renders as the course title, a
                // colon, then the entry title. The template hides the Instructions section and the
                // Library header when those values are empty.
                return new FormConfiguration
                {
                    LayoutCommand = "DETAILFORM",
                    Label = LabelConfiguration.TextOnly("{{CourseTitle}}: {{Title}}"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    DataFields = new List<string>
                    {
                        "GradebookEntryID",
                        "Title",
                        "CourseTitle",
                        "TeacherTitle",
                        "StudentTitle",
                        "Description",
                        "Instructions",
                        "Documents"
                    },
                    CssClass = "tw-assignment-detail-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
                            <h1>Teacher: {{TeacherTitle}}</h1>
                            <h4 class=""header blue lighter smaller"">Description</h4>
                            <div class=""tw-quick-view-data-container"">{{Description}}</div>
                            {{#notEmpty Instructions}}
                                <h4 class=""header blue lighter smaller"">Instructions</h4>
                                <div class=""tw-quick-view-data-container"">{{Instructions}}</div>
                            {{/notEmpty}}
                            {{#notEmpty Documents}}
                                <h4 class=""header blue lighter smaller"">Library</h4>
                            {{/notEmpty}}
                        "),
                        new InlineListConfiguration
                        {
                            PropertyName = "Documents",
                            CssClass = "tw-quick-view-data-container tw-assignment-material-list-wrapper",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                (new Fast.Horizontal(
                                    new Fast.Fields.Horizontal
                                    {
                                        FieldConfiguration.Button("Download"),
                                        FieldConfiguration.TemplateField("{{DocumentTitle}}")
                                            .WithCssClass("tw-width-auto")
                                    }
                                )).WithCssClass("tw-assignment-material-item")
                            }
                        }
                    }
                };
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // Gets the wards' calendar list from Guardian.App.GetWardsOfForCalendars, which is
                // named by a string.
                return MethodConfiguration.MethodInvoke(typeof(Guardian.App), "GetWardsOfForCalendars");
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var calendars = p.GetValueOr<object[]>("Calendars", default);
                    // An empty or missing selection returns null before any gradebook query.
                    if (calendars == null || calendars.Length == 0)
                        return null;

                    var ids = new List<Guid>();
                    foreach (var c in calendars)
                    {
                        // Each selected calendar ID must be Guid text; anything else throws
                        // FormatException.
                        ids.Add(new Guid(Convert.ToString(c)));
                    }

                    var qm = p.GetQueryModifiers();
                    // The ?? form gives the same default window as the ternaries elsewhere: one
                    // month either side of the local current time.
                    var start = qm.StartDate ?? DateTime.Now.AddMonths(-1);
                    var end = qm.EndDate ?? DateTime.Now.AddMonths(1);

                    var items = new List<CalendarItem>();
                    // Fetches entries for the given person IDs within the window. CalendarID below
                    // is the entry's PersonID text, so each item appears under the calendar with
                    // that Guid.
                    var assignments = GradebookEntry.App.GetForPersons(ids, start, end);
                    foreach (var assignment in assignments)
                    {
                        // Entries without a due date are skipped. Start and end are both the due
                        // date, so each item is a zero-length event. Its title is the course and
                        // entry titles joined by a colon, for example "Math: Quiz 2".
                        if (assignment.DueDate.HasValue)
                        {
                            items.Add(new CalendarItem()
                            {
                                ID = Guid.NewGuid().ToString(),
                                CalendarID = assignment.PersonID.Value.ToString(),
                                StartDate = assignment.DueDate.Value,
                                EndDate = assignment.DueDate.Value,
                                Title = string.Format("{0}: {1}", assignment.CourseTitle, assignment.Title),
                                Description = assignment.Description,
                                ViewName = typeof(StudentAssignmentCalendar),
                                StateCommand = "DETAIL",
                                Parameters = new ParameterDictionary()
                                    .AddTo("GradebookEntryID", assignment.GradebookEntryID)
                            });
                        }
                    }

                    return items;
                });
            }
        }

        /// <summary>
        /// Builds a new list holding Occurrence and Course on each read.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var ops = new List<Type>();
                ops.Add(typeof(Occurrence));
                ops.Add(typeof(Course));
                return ops;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Student Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}

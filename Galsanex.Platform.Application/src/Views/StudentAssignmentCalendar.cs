/*
 * Shows a logged-in student's gradebook entries by due date, one calendar per course, and a detail
 * state for one entry with downloadable documents. Calendars come from a Course.App method, and
 * the items method parses course GUIDs from "Calendars" and takes the term from the first course.
 * It fetches entries in the window and turns each one that has a due date into a zero-length item.
 * Clicking an item reopens this view with "DETAIL". That state calls
 * GradebookEntry.App.GetDetailsForCalendar and renders the "DETAILFORM" layout, whose document
 * list binds Download buttons to the "DOWNLOAD" action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class StudentAssignmentCalendar : CalendarViewBase
    {
        #region Properties
        /// <summary>
        /// Data fields shown by the detail form; Documents feeds the inline list and Download
        /// buttons.
        /// </summary>
        [DataField]
        public List<DocumentJoin.Full> Documents { get; set; }

        [DataField]
        [DoNotEncode]
        public string Instructions { get; set; }

        [DataField]
        public string CourseTitle { get; set; }

        [DataField]
        public string TeacherTitle { get; set; }
        #endregion

        #region Overrides
        /// <summary>
        /// Fixed to true; the empty setter ignores assignments.
        /// </summary>
        public override bool HideFeeds { get { return true; } set { } }

        // Remove the view selector
        public override Galsanex.Common.Admin.Views.LayoutConfiguration Calendar
        {
            get
            {
                // Takes the base layout and clears only its TopToolbar.
                var config = base.Calendar;
                config.TopToolbar = null;

                return config;
            }
        }

        /// <summary>
        /// No view opens on an empty click; edits point back to this class with "DETAIL", the
        /// command of EventDetail.
        /// </summary>
        public override Type EmptyClickViewName { get { return null; } set { } }
        public virtual Type EventEditViewName { get { return typeof(StudentAssignmentCalendar); } set { } }
        public virtual string EventEditStateCommand { get { return "DETAIL"; } set { } }
        #endregion
        #region New states
        /// <summary>
        /// Command "DETAIL" is what each calendar item's StateCommand targets, and LayoutCommand
        /// "DETAILFORM" selects the Detail form below.
        /// </summary>
        public virtual StateConfiguration EventDetail
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DETAIL",
                    LayoutCommand = "DETAILFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(GradebookEntry.App), "GetDetailsForCalendar"),
                    OperatingOnTypes = new List<Type>() { typeof(GradebookEntry) }
                };
            }
        }
        #endregion
        #region Actions
        /// <summary>
        /// A selection is required. The method runs first and may add Filename to the parameters,
        /// which fills the "{{Filename}}" download name. GetDownloadData then reads the document
        /// bytes.
        /// </summary>
        public ActionConfiguration Download
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOAD",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequired(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                            // If DocumentID is missing or no document is found, the parameters
                            // come back unchanged, without a Filename.
                            var docID = p.GetValueOr<Guid?>("DocumentID", null);
                            if (docID != null)
                            {
                                var doc = Document.App.Get(docID.Value);
                                if (doc != null) { p["Filename"] = doc.Filename; }
                            }
                            return p;
                        }),
                    Mask = "Downloading",
                    GetDownloadData = new Func<ResultConfiguration, byte[]>((result) =>
                        {
                            // Uses the first dictionary in the result list; its DocumentID must be
                            // present, since .Value is read without a check.
                            var datum = result.List as IEnumerable<ParameterDictionary>;
                            var item = datum.FirstOrDefault();
                            var documentID = item.GetValueOr<Guid?>("DocumentID", null);
                            return Document.App.GetFileDataFor(documentID.Value);
                        }),
                    DownloadMimeType = null,
                    IsFileDownload = true,
                    DownloadFilename="{{Filename}}"
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Built by the shared action library with the labels "Close" and "Cancel"; the
                // detail form's toolbar references it by the name "Close".
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        #endregion
        #region Layouts

        /// <summary>
        /// The label renders as "CourseTitle: Title". The notEmpty sections print the Instructions
        /// block and the Library heading only when those fields have content. The inline list then
        /// repeats a Download button and title for each entry in Documents.
        /// </summary>
        public virtual LayoutConfiguration Detail
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "DETAILFORM",
                    Label = LabelConfiguration.TextOnly("{{CourseTitle}}: {{Title}}"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
                    DataFields = new List<String> { "GradebookEntryID", "Title", "CourseTitle", "TeacherTitle", "StudentTitle", "Description", "Instructions", "Documents" },
                    CssClass = "tw-assignment-detail-wrapper",
                    Items = new List<LayoutFieldConfiguration>()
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
                        new InlineListConfiguration()
                        {
                            PropertyName = "Documents",
                            CssClass = "tw-quick-view-data-container tw-assignment-material-list-wrapper",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Horizontal()
                                {
                                    FieldConfiguration.Button("Download"),
                                    FieldConfiguration.TemplateField("{{DocumentTitle}}").WithCssClass("tw-width-auto")
                                }).WithCssClass("tw-assignment-material-item")
                            }
                        }
                    }

                };
            }
        }

        #endregion
        #region Date From
        public override Galsanex.Common.Admin.Views.MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // Calendars come from a Course.App method invoked by name.
                return MethodConfiguration.MethodInvoke(typeof(Course.App), "GetForLoggedInStudentByTermForCalendar");
            }
        }

        public override Galsanex.Common.Admin.Views.MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    // Each entry is turned into a string with Convert.ToString and parsed as a
                    // GUID, so any non-GUID entry throws.
                    var calendars = p.GetValueOr<object[]>("Calendars", null);

                    // No selection returns null, not an empty list.
                    if (calendars == null || calendars.Length == 0) return null;

                    List<Guid> calendarIDs = new List<Guid>();
                    foreach (var calendar in calendars)
                    {
                        calendarIDs.Add(new Guid(Convert.ToString(calendar)));
                    }


                    // Get items
                    var query = p.GetQueryModifiers();
                    // Without query dates the window runs from one month before to one month after
                    // DateTime.Now.
                    var start = query.StartDate ?? DateTime.Now.AddMonths(-1);
                    var end = query.EndDate ?? DateTime.Now.AddMonths(1);

                    if (calendarIDs.Count == 0) return null;

                    // Get the assignments
                    Guid courseID = calendarIDs[0];
                    // The term is read from the first course only and then used for every selected
                    // course; termID.Value requires that course to have a term.
                    Course course = GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(courseID);
                    Guid? termID = course.TermID;

                    List<CalendarItem> items = new List<CalendarItem>();
                    List<GradebookEntry.Full> entries = GradebookEntry.App.GetForLoggedInStudent(termID.Value, calendarIDs, start, end);
                    foreach (var g in entries)
                    {
                        // Entries without a due date are skipped; each kept one is a point item
                        // with start and end both at the due date.
                        if (g.DueDate != null)
                        {
                            // The item ID is a fresh GUID each load, so the entry itself is
                            // carried in the GradebookEntryID parameter. CalendarID is the course
                            // ID, matching a calendar, and the title reads like "Biology: Lab 3".
                            items.Add(new CalendarItem()
                            {
                                ID = Guid.NewGuid().ToString(),
                                CalendarID = Convert.ToString(g.CourseID.Value),
                                StartDate = g.DueDate.Value,
                                EndDate = g.DueDate.Value,
                                Title = string.Format("{0}: {1}", g.CourseTitle, g.Title),
                                Description = g.Description,
                                ViewName = typeof(StudentAssignmentCalendar),
                                StateCommand = "DETAIL",
                                Parameters = new ParameterDictionary().AddTo("GradebookEntryID", g.GradebookEntryID)
                            });
                        }
                    }
                    return items;
                });
            }
        }

        /// <summary>
        /// Names occurrence and course types.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var types = new List<Type>();

                types.Add(typeof(Occurrence));
                types.Add(typeof(Course)); // Calendars

                return types;
            }
        }

        /// <summary>
        /// Returns the four-letter text "null", not a null reference.
        /// </summary>
        public override string CalendarTitle { get { return "null"; } }

        // No context menu
        public override List<ContextMenuConfiguration> EventContextMenu { get { return null; } }
        #endregion
    }
}

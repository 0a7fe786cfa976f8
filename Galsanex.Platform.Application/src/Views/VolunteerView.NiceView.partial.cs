/*
 * Defines the volunteer-facing NiceView, a subclass of VolunteerView that adds states for a
 * logged-in volunteer's own summary and totals. The MYSUMMARY state loads its data through
 * Volunteer.App.GetOrCreateMySummaryForLoggedIn and renders MySummaryForm, whose inline lists and
 * templates read the OutstandingSignups, CompletedSignups, Misc and MiscRecords data fields. That
 * form embeds this same view's TOTALS state as a subview. TotalsForm shows the totals strings
 * through two template fields and reloads them through GetTotalsForLoggedIn when
 * CheckOneYearFromDate changes. Each state, link and form configuration is built anew on every
 * property read, so the summary layout follows the VolunteersUseOnlyMisc client setting as it
 * stands at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Linq;
using System.Dynamic;
using System.Runtime.InteropServices;

namespace Galsanex.Platform.Application.Views
{
    public partial class VolunteerView
    {
        /// <summary>
        /// The volunteer-facing variant. It inherits every VolunteerView state and adds the
        /// logged-in volunteer's summary, totals and work-log links.
        /// </summary>
        public class NiceView : VolunteerView
        {
            #region Custom State definitions

            #region Summary for Person Action

            /// <summary>
            /// The names of these fields must match the InlineList PropertyNames and the template
            /// placeholders below. MySummaryForm and TotalsForm list them in DataFields.
            /// </summary>
            [DataField]
            public List<VolunteerSignup.Full> OutstandingSignups { get; set; }
            /// <summary>
            /// Rendered by the completed-signups panel, whose row template reads
            /// ActivityTimeSlotTitle, Title, CompletedOn and MinutesWorkedDisplay from each item.
            /// </summary>
            [DataField]
            public List<VolunteerSignup.Full> CompletedSignups { get; set; }
            /// <summary>
            /// A single summary object rather than a list; the misc box header reaches into it with
            /// dotted paths, Misc.MiscSinceDate and Misc.MiscMinutesWorkedDisplay.
            /// </summary>
            [DataField]
            public MyVolunteerMiscSummary Misc { get; set; }
            /// <summary>
            /// Each row template reads ClockedInDisplay, ActivityTypeTitle and
            /// MinutesWorkedDisplay, and the row's VolunteerWorkLogMiscID feeds the EditMiscWorkLog
            /// and DeleteMisc buttons in that row.
            /// </summary>
            [DataField]
            public List<VolunteerWorkLogMisc.Full> MiscRecords { get; set; }
            /// <summary>
            /// Already formatted for display; VolunteerTotalsTemplate inserts it as is, under text
            /// saying it covers signups plus misc work log hours.
            /// </summary>
            [DataField]
            public string TotalOverallCompletedDisplay { get; set; }
            /// <summary>
            /// Shown in VolunteerTotalsTemplate as the signups-only figure, styled with
            /// tw-volunteer-totals-amount.
            /// </summary>
            [DataField]
            public string TotalSignupsOnlyDisplay { get; set; }
            /// <summary>
            /// Shown in VolunteerTotalsTemplate as the misc-only figure, styled the same way as the
            /// signups-only figure.
            /// </summary>
            [DataField]
            public string TotalMiscDisplay { get; set; }
            /// <summary>
            /// Loaded by TotalsForm together with the other totals strings.
            /// </summary>
            [DataField]
            public string OutstandingDisplay { get; set; }
            /// <summary>
            /// Fills the heading in VolunteerTotalsTitleTemplate, which renders as "Totals for"
            /// followed by this value.
            /// </summary>
            [DataField]
            public string VolunteerTotalsTitle { get; set; }
            /// <summary>
            /// Held as a string. When it is non-empty, the TotalsForm reaction passes it to
            /// GetTotalsForLoggedIn.
            /// </summary>
            [DataField]
            public string CheckOneYearFromDate { get; set; }

            /// <summary>
            /// Loads or creates the summary for the logged-in user. The three listed types are the
            /// records the summary shows: signups, work logs and misc logs.
            /// </summary>
            public StateConfiguration MySummary
            {
                // A new StateConfiguration is returned on each read, so changes made to one
                // returned instance never carry into the next.
                get
                {
                    // The service method is named by a string, so renaming
                    // GetOrCreateMySummaryForLoggedIn on Volunteer.App is not caught at compile
                    // time and breaks this state.
                    return new StateConfiguration()
                    {
                        Command = "MYSUMMARY",
                        LayoutCommand = "MYSUMMARYFORM",                        
                        OperatingOnTypes = new List<Type>() { typeof(VolunteerSignup),
                            typeof(VolunteerWorkLog),
                            typeof(VolunteerWorkLogMisc)},
                        Method = MethodConfiguration.MethodInvoke(typeof(Volunteer.App), "GetOrCreateMySummaryForLoggedIn")
                    };
                }
            }

            /// <summary>
            /// The state that MySummaryForm's totals panel embeds by the command string "TOTALS";
            /// its layout command pairs it with TotalsForm.
            /// </summary>
            public StateConfiguration Totals
            {
                // Built fresh on each read, like MySummary.
                get
                {
                    // The initial load and the date-driven reload in TotalsForm reach the same
                    // service method, GetTotalsForLoggedIn, so both fill the same totals fields
                    // and templates.
                    return new StateConfiguration()
                    {
                        Command = "TOTALS",
                        LayoutCommand = "TOTALSFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Volunteer.App), "GetTotalsForLoggedIn")
                    };
                }
            }

            /// <summary>
            /// Pairs with CalendarForm through the CALENDARFORM layout command.
            /// </summary>
            public StateConfiguration Calendar
            {
                // Built fresh on each read.
                get
                {
                    // Unlike MySummary and Totals, this state names no Method and no
                    // OperatingOnTypes.
                    return new StateConfiguration()
                    {
                        Command = "CALENDAR",
                        LayoutCommand = "CALENDARFORM",
                    };
                }
            }

            /// <summary>
            /// Pairs with LogForm through the LOGFORM layout command.
            /// </summary>
            public StateConfiguration Log
            {
                // Built fresh on each read.
                get
                {
                    // Names no Method, the same as Calendar.
                    return new StateConfiguration()
                    {
                        Command = "LOG",
                        LayoutCommand = "LOGFORM",
                    };
                }
            }

            /// <summary>
            /// Only the Method is taken from VolunteerWorkLogMiscView.NiceView's Delete; the rest
            /// is rebuilt. The selected row's VolunteerWorkLogMiscID goes in as PrimaryKeyID.
            /// CausesDataChange lets MySummaryForm, which listens for data changes, pick up the
            /// removal.
            /// </summary>
            public ActionConfiguration DeleteMisc
            {
                // Each read of DeleteMisc constructs a new VolunteerWorkLogMiscView.NiceView just
                // to read its Delete configuration.
                get
                {
                    // Because a new view instance is created here, whatever Delete's getter
                    // computes is rerun on every read of DeleteMisc.
                    ActionConfiguration action_configuration = (new VolunteerWorkLogMiscView.NiceView()).Delete;

                    // The DELETEMISC command is the name MySummaryForm uses for the button in each
                    // MiscRecords row. OperatingOnTypes names VolunteerWorkLogMisc, one of the
                    // three types the MySummary state lists.
                    return new ActionConfiguration()
                    {
                        Command = "DELETEMISC",
                        Selection = SelectionConfiguration.IsRequired(),
                        Label = LabelConfiguration.IconOnly("tw-icon-cancel"),
                        Method = action_configuration.Method,
                        ParameterMapping = new ParameterMap("VolunteerWorkLogMiscID", "PrimaryKeyID"),
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(VolunteerWorkLogMisc) }
                    };
                }
            }

            #endregion

            #endregion

            #region VolunteerView Subviews

            /// <summary>
            /// Needs a selected row, which in MySummaryForm is the outstanding signup the button
            /// sits in.
            /// </summary>
            public ViewLinkConfiguration NewWorkLog
            {
                // Built fresh on each read; the button appears in the right-hand container of
                // every outstanding signup row.
                get
                {
                    // Unlike NewWorkLogForComplete, it sets no IgnoreParameters, so nothing is
                    // filtered out of what the link hands to VolunteerWorkLogView.NiceView.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(VolunteerWorkLogView.NiceView),
                        Command = "LOGWORKHOURS",
                        Label = LabelConfiguration.TextAndIcon("Log Work Hours", "tw-icon-addnew"),
                        Selection = SelectionConfiguration.IsRequired(),
                    };
                }
            }

            /// <summary>
            /// For completed signups the row's VolunteerWorkLogID is not passed to the work log
            /// view.
            /// </summary>
            public ViewLinkConfiguration NewWorkLogForComplete
            {
                // Placed in each completed signup row at flex 3 beside the row text.
                get
                {
                    // The target view, label text and icon are the same as NewWorkLog. Only the
                    // command and the ignored VolunteerWorkLogID differ.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(VolunteerWorkLogView.NiceView),
                        Command = "LOGWORKHOURSFORCOMPLETE",
                        Label = LabelConfiguration.TextAndIcon("Log Work Hours", "tw-icon-addnew"),
                        Selection = SelectionConfiguration.IsRequired(),
                        IgnoreParameters = new List<string> { "VolunteerWorkLogID" }
                    };
                }
            }

            /// <summary>
            /// Uses the same command name as NewWorkLog but opens the misc work log view.
            /// </summary>
            public ViewLinkConfiguration NewMiscWorkLog
            {
                // Placed in the header row of MiscBoxForm, outside the MiscRecords inline list.
                get
                {
                    // Because both links use "LOGWORKHOURS", the command alone does not tell
                    // NewWorkLog and NewMiscWorkLog apart; ViewName is what differs.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(VolunteerWorkLogMiscView.NiceView),
                        Command = "LOGWORKHOURS",
                        Label = LabelConfiguration.TextAndIcon("Log Misc. Work", "tw-icon-addnew"),
                        Selection = SelectionConfiguration.IsRequired(),
                    };
                }
            }

            /// <summary>
            /// The misc row's key is sent as PrimaryKeyID, matching DeleteMisc.
            /// </summary>
            public ViewLinkConfiguration EditMiscWorkLog
            {
                // An icon-only button that sits beside DeleteMisc in the same container of each
                // MiscRecords row.
                get
                {
                    // Opens the same view as NewMiscWorkLog, but it passes the selected row's key,
                    // so it acts on an existing entry.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(VolunteerWorkLogMiscView.NiceView),
                        Command = "EDITLOGGEDWORKHOURS",
                        Label = LabelConfiguration.IconOnly("tw-icon-edit"),
                        Selection = SelectionConfiguration.IsRequired(),
                        ParameterMapping = new ParameterMap("VolunteerWorkLogMiscID", "PrimaryKeyID")
                    };
                }
            }

            #endregion

            #region Templates

            /// <summary>
            /// Each placeholder must be one of the TotalsForm DataFields. The TotalsForm reaction
            /// re-renders this template.
            /// </summary>
            [TemplateField]
            public string VolunteerTotalsTemplate
            {
                // Read by name through FieldConfiguration.TemplateField("VolunteerTotalsTemplate")
                // in TotalsForm.
                get
                {
                    // Inside this verbatim string, each doubled quote ("") produces one quote
                    // character in the HTML, which is how the class attributes get their quotes.
                    return @"<div>
                                <div><span style='font-size: 16px'>Total overall volunteer time completed (signups + misc. work log hours):<br/><span style='font-size: 18px'>{{TotalOverallCompletedDisplay}}</span></span></div>
                                <div style='border-top: 1px solid #e5e5e5; margin-top: 5px; padding-top: 5px;'>Total signup volunteer time completed (just signups):<br/><span class=""tw-volunteer-totals-amount"">{{TotalSignupsOnlyDisplay}}</span></div>
                                <div>Total misc. volunteer time completed (just misc. work log hours):<br/><span class=""tw-volunteer-totals-amount"">{{TotalMiscDisplay}}</span></div>
                            </div>";
                }
            }

            /// <summary>
            /// Referenced by name in TotalsForm, where it takes flex 7 of the header row beside the
            /// date box at flex 5.
            /// </summary>
            [TemplateField]
            public string VolunteerTotalsTitleTemplate
            {
                // Returns the same literal on every read; only the placeholder value changes.
                get
                {
                    // Uses a single placeholder, so it re-renders correctly as long as
                    // VolunteerTotalsTitle stays in TotalsForm's DataFields.
                    return @"<h5>Totals for {{VolunteerTotalsTitle}}</h5>";
                }
            }

            #endregion

            #region Forms

            #region Summary for Person Action Form

            /// <summary>
            /// The form rendered by the MYSUMMARY state; it is matched by the LayoutCommand
            /// "MYSUMMARYFORM".
            /// </summary>
            public LayoutConfiguration MySummaryForm
            {
                // All four boxes (misc, outstanding, completed and totals) are built as locals
                // first. Only at the end does the client setting decide which of them reach
                // alllists.
                get
                {
                    // The misc box has no edit-hours path; the note tells volunteers to delete and
                    // re-enter an entry. Each row's edit and delete buttons act on that row's
                    // record.
                    BoxFormConfiguration MiscBoxForm = new BoxFormConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Misc. Work Logs"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                            {
                                FieldConfiguration.Button("NewMiscWorkLog")
                            }),
                            FieldConfiguration.TemplateField(@"<div class='tw-signup-form-time-slot-title'><h4>Total misc. volunteer time worked since {{date Misc.MiscSinceDate ""mm-dd-Y""}}:  {{Misc.MiscMinutesWorkedDisplay}}</h4></div>
                                                               <h5>Misc. Work Logs</h5><span style='font-style: italic'>Note: if you wish to adjust your hours for a misc. activity you have logged, you must delete the respective activity below and re-enter it above from scratch with new hours.</span>"),
                            new InlineListConfiguration
                            {
                                PropertyName = "MiscRecords",
                                CssClass = "tw-tw-volunteer-work-log-misc-records-wrapper",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                                    {
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4),
                                            new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.Button("EditMiscWorkLog")
                                                    .WithCssClass("tw-volunteer-work-log-misc-edit-button"),
                                                FieldConfiguration.Button("DeleteMisc")
                                                    .WithCssClass("tw-volunteer-work-log-misc-delete-button"),
                                            }
                                        ).WithCssClass("tw-volunteer-work-log-misc-portal-buttons tw-auto-width"),
                                        FieldConfiguration.TemplateField(@"<div><span class='tw-volunteer-work-log-misc-datetime'>{{ClockedInDisplay}}</span> <span class='tw-volunteer-work-log-misc-label-wrapper'><span class='label label-primary arrowed-right'>{{ActivityTypeTitle}}</span> <span class='label label-info arrowed-in'>Worked {{MinutesWorkedDisplay}}</span><span></div>").Flex(8)
                                    }).WithCssClass("tw-volunteer-work-log-misc-log-entry-row")
                                }
                            }
                        }
                    };

                    #region Summary for Person Label Fields

                    // Outstanding signups start expanded. The title falls back to Title when
                    // ActivityTimeSlotTitle is empty, and each row's NewWorkLog button logs
                    // against that signup.
                    BoxFormConfiguration TopPanel = new BoxFormConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Your Outstanding Volunteer Signups [+/-]"),
                        Collapsible = true,
                        Collapsed = false,
                        CssClass = "tw-collapsible-widget-header",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new InlineListConfiguration { PropertyName = "OutstandingSignups", EmptyTemplate = "None to display.",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                                    {
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField(@"<h5><strong>{{#notEmpty ActivityTimeSlotTitle}}{{ActivityTimeSlotTitle}}{{/notEmpty}}{{#empty ActivityTimeSlotTitle}}{{Title}}{{/empty}}</strong></h5>
                                                                            {{#notEmpty DateTimeDisplay}}<strong>Activity Date:</strong> <i>{{DateTimeDisplay}}</i>{{/notEmpty}}
                                                                            <div><strong>Work Completed:</strong> {{MinutesWorkedDisplay}}</div>
                                                                            <div><strong>Work Remaining:</strong> {{MinutesRemainingDisplay}}</div>")
                                            }),
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h5>Work Logs</h5>{{#empty WorkLogs}}None, yet.{{/empty}}<div class='tw-outstanding-volunteer-signups-work-logs'>{{#each WorkLogs}}<div class='tw-outstanding-volunteer-signups-work-logs-entry' >In: {{date ClockedIn \"mm-dd-Y g:ia\"}}<br />Out: {{date ClockedOut  \"m-d-Y g:ia\"}}<br />({{MinutesWorked}} minutes)</div>{{/each}}</div>")
                                            }),
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Button("NewWorkLog")
                                            }).WithCssClass("tw-width-auto")
                                    }),
                                    FieldConfiguration.TemplateField("<hr/>")
                                }
                            }
                        }
                    };


                    // Completed signups start collapsed, with text at flex 9 and the log button at
                    // flex 3.
                    BoxFormConfiguration BottomPanel = new BoxFormConfiguration
                    {
                        Collapsed = true,
                        Collapsible = true,
                        Label = LabelConfiguration.TextOnly("Your Completed Volunteer Signups [+/-]"),
                        CssClass = "tw-collapsible-widget-header",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new InlineListConfiguration { PropertyName = "CompletedSignups", EmptyTemplate = "None to display.",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                                            {
                                                { FieldConfiguration.TemplateField(@"<h5><strong>{{#notEmpty ActivityTimeSlotTitle}}{{ActivityTimeSlotTitle}}{{/notEmpty}}{{#empty ActivityTimeSlotTitle}}{{Title}}{{/empty}}</strong></h5><div>Completed on {{date CompletedOn ""mm-dd-Y""}}</div><div>Worked {{MinutesWorkedDisplay}}.</div>"), 9 },
                                                { FieldConfiguration.Button("NewWorkLogForComplete"), 3 }
                                            })
                                        }
                            }
                        }
                    };
                    #endregion

                    #region Summary for Person Total Windows
                    // Embeds this same view's TOTALS state as a subview, force-loaded.
                    BoxFormConfiguration TotalsPanel = new BoxFormConfiguration
                    {
                        Collapsed = false,
                        Collapsible = true,
                        Label = LabelConfiguration.TextOnly("Your Volunteer Totals [+/-]"),
                        CssClass = "tw-collapsible-widget-header",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.Simple("null", typeof(VolunteerView.NiceView), "TOTALS")
                                .WithForceLoad()
                        }
                    };

                    // Becomes the form's Items. In either branch below it ends up holding exactly
                    // one element: the bare misc box or a single horizontal row.
                    List<LayoutFieldConfiguration> alllists = new List<LayoutFieldConfiguration>();


                    // When the client setting allows only misc work, the signup and totals panels
                    // are left out entirely. Otherwise the page splits 6/6: totals, completed and
                    // outstanding stacked on the left in that order, misc on the right.
                    bool UseOnlyMisc = VolunteersUseOnlyMisc.GetValue();
                    // The setting is read each time this getter runs, so a changed value shows the
                    // next time the layout is requested.
                    if (UseOnlyMisc)
                    {
                        // The misc box is added bare, without a flex container, so it is not held
                        // to the half width it gets in the other branch.
                        alllists.Add(MiscBoxForm); // just show misc if all they can do is misc... else give some room.
                    }
                    else
                    {
                        // { MiscBoxForm, 6 } uses the collection initializer's two-argument Add,
                        // pairing the item with its flex size. The left column instead wraps its
                        // three panels in a SimpleContainer sized with FlexValue(6).
                        alllists.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                            {
                                TotalsPanel,
                                BottomPanel,
                                TopPanel
                            }),
                            { MiscBoxForm, 6 }
                        }));
                    }

                    #endregion

                    // IgnoreDirty suits a read-only summary. Only the four listed fields are
                    // loaded, so a new inline list needs its property added here.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "MYSUMMARYFORM",
                        DataFields = new List<string>() { "OutstandingSignups", "CompletedSignups", "Misc", "MiscRecords" },
                        IgnoreDirty = true,
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Volunteer Work Summary"),
                        Items = alllists
                    };
                }
            }

            /// <summary>
            /// Changing CheckOneYearFromDate reloads the totals from that date and re-renders both
            /// totals templates. An empty value returns null instead of calling the service.
            /// </summary>
            public LayoutConfiguration TotalsForm
            {
                // Built fresh on each read. The reaction lambda below captures nothing from the
                // instance.
                get
                {
                    // CheckOneYearFromDate appears both in DataFields and as the auto field in the
                    // header row, so the value typed there is the one the reaction reads.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "TOTALSFORM",
                        DataFields = new List<string>() {"VolunteerID", "TotalOverallCompletedDisplay", "TotalSignupsOnlyDisplay", "TotalMiscDisplay", "OutstandingDisplay", "VolunteerTotalsTitle", "CheckOneYearFromDate" },
                        IgnoreDirty = true,
                        Items = new List<LayoutFieldConfiguration>() {
                            new FastHoriz { Items = new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.TemplateField("VolunteerTotalsTitleTemplate").WithSize(SizeConfiguration.FlexValue(7)),
                                FieldConfiguration.Auto("CheckOneYearFromDate").Flex(5).WithDontAddLabel()
                            }},
                            FieldConfiguration.TemplateField("VolunteerTotalsTemplate"),
                        },
                        Reactions = new List<ReactionConfiguration>() {
                            new ReactionConfiguration() { Trigger = new ReactionTriggerConfiguration("CheckOneYearFromDate"), ReactionMethod =
                                MethodConfiguration.ReactionLambdaMethod( "CheckOneYearFromDate_CHECK", (p) => {

                                    // Reads the field's current value from the reaction
                                    // parameters. It stays a string and is passed on without
                                    // parsing.
                                    string yr = p.GetValueOr<string>("CheckOneYearFromDate");

                                    // For example, a cleared box gives null or "" and returns null
                                    // without calling the service. Any other text, whether or not
                                    // it is a valid date, goes to GetTotalsForLoggedIn unchanged.
                                    if (!string.IsNullOrEmpty(yr))
                                        return Volunteer.App.GetTotalsForLoggedIn(yr);
                                    else return null;

                                }), TemplateRefreshes = new List<string>() { "VolunteerTotalsTemplate", "VolunteerTotalsTitleTemplate" }
                            }
                        }
                    };
                }
            }

            /// <summary>
            /// Matched to the Calendar state by the LayoutCommand "CALENDARFORM".
            /// </summary>
            public LayoutConfiguration CalendarForm
            {
                // Built fresh on each read, like the other forms.
                get
                {
                    // DataFields and TopToolbar are empty lists rather than null, and the label
                    // text is an empty string.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "CALENDARFORM",
                        DataFields = new List<string>(),
                        Label = LabelConfiguration.TextOnly(""),
                        TopToolbar = new List<ToolbarItemConfiguration>() { },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                        }
                    };
                }
            }

            /// <summary>
            /// Matched to the Log state by the LayoutCommand "LOGFORM".
            /// </summary>
            public LayoutConfiguration LogForm
            {
                // Built fresh on each read.
                get
                {
                    // Has the same shape as CalendarForm: empty DataFields, empty toolbar, empty
                    // items and an empty label text.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "LOGFORM",
                        DataFields = new List<string>(),
                        Label = LabelConfiguration.TextOnly(""),
                        TopToolbar = new List<ToolbarItemConfiguration>() { },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                        }
                    };
                }
            }

            #endregion

            #endregion
        }
    }
}

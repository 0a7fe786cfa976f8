/*
 * Builds a read-only report of lead phases. For each phase it lists the statuses, and for each
 * status the statuses it may and may not move to next. The Main state groups statuses under phases
 * by UniqueCode prefix and keeps out codes that belong to a longer phase code extending the
 * current one. It returns the phases sorted by title. MainForm renders that list with nested
 * inline lists: a heading for each phase, then for each status a two-column table of allowed and
 * not-allowed titles.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    public class LeadStatusSummaryView : ViewConfiguration
    {
        #region Properties

        #region Metadata Driven
        [DataField]
        public string Title { get; set; }

        [DataField]
        public List<LeadStatusItem> Statuses { get; set; }

        #endregion
        #endregion

        #region States & Layouts

        #region Main

        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var phases = LeadPhaseBase.GetPhases();

                        var statuses = LeadStatusBase.GetStatuses();

                        // Codes of every phase, used to find a longer phase code that begins with
                        // the current phase's code.
                        var phase_codes = phases.Select(x => x.UniqueCode).ToList();

                        var lead_phase_item_results = new List<LeadPhaseItem>();


                        foreach (var phase in phases)
                        {
                            // Titles come from the runtime type name passed through
                            // GetNicePropertyName, not from a stored display name.
                            var lead_phase_item = new LeadPhaseItem
                            {
                                Title = phase.GetType().Name.GetNicePropertyName()
                            };

                            // Finds another phase whose code starts with this phase's code. With
                            // codes AB and ABC, phase AB gets ABC here, so statuses starting with
                            // ABC are kept out of AB. FirstOrDefault takes one match, so only one
                            // longer code is excluded.
                            var similar = phase_codes.Where(x => x != phase.UniqueCode && x.StartsWith(phase.UniqueCode)).FirstOrDefault();

                            // A status belongs to the phase when its code starts with the phase
                            // code and not with the similar code. When there is no similar code,
                            // only the prefix test applies.
                            var phase_statuses = statuses.Where(x =>
                                (string.IsNullOrEmpty(similar) || !x.UniqueCode.StartsWith(similar))
                                && x.UniqueCode.Contains(phase.UniqueCode)
                                && x.UniqueCode.StartsWith(phase.UniqueCode))
                                .ToList();

                            var phase_item_statuses = new List<LeadStatusItem>();

                            foreach (var status in phase_statuses)
                            {
                                // A null AllowedNextStatuses counts as empty. Every status in the
                                // phase, the status itself included, then lands in NotAllowed.
                                var allowed_status = status.AllowedNextStatuses ?? new List<LeadStatusBase>();
                                // Allowed is not filtered by phase, so it can list next statuses
                                // from other phases.
                                var allowed_status_items = allowed_status.Select(x => new LeadStatusItem
                                {
                                    Title = x.GetType().Name.GetNicePropertyName()
                                }).ToList();

                                // NotAllowed is limited to statuses of the same phase whose
                                // UniqueCode is not among the allowed codes. A status that does
                                // not list itself as allowed appears in its own NotAllowed list.
                                var not_allowed_items = phase_statuses.Where(x => !allowed_status.Select(y => y.UniqueCode).Contains(x.UniqueCode))
                                    .Select(x => new LeadStatusItem{
                                    Title = x.GetType().Name.GetNicePropertyName()
                                }).ToList();


                                phase_item_statuses.Add(new LeadStatusItem
                                {
                                    Title = status.GetType().Name.GetNicePropertyName(),
                                    Allowed = allowed_status_items,
                                    NotAllowed = not_allowed_items
                                });
                            }

                            lead_phase_item.Statuses = phase_item_statuses;

                            lead_phase_item_results.Add(lead_phase_item);
                        }




                        // Phases are sorted by title. Statuses within a phase keep the order in
                        // which GetStatuses returned them.
                        return lead_phase_item_results.OrderBy(x => x.Title).ToList();
                    })
                };
            }
        }

        /// <summary>
        /// Bound to the Close toolbar item on MainForm.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }


        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",

                    DataFields = new List<string>
                    {
                        "Title",
                        "Statuses"
                    },

                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration
                        {
                            // The inner inline list binds to Statuses by name. Its templates read
                            // each status's Title, Allowed and NotAllowed, all built by the Main
                            // state.
                            Items=new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField(@"<h4>{{Title}}</h4>"),

                                    new InlineListConfiguration
                                    {
                                        PropertyName=nameof(Statuses),
                                        Items=new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.TemplateField(@"<h5>{{Title}}</h5>"),
                                            FieldConfiguration.TemplateField(@"<table>
                                                                        <tr>
                                                                        <td>
                                                                        Allowed
                                                                        <ul>
                                                                        {{#each Allowed}}
                                                                            <li>{{Title}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                        </td>
                                                                        <td>
                                                                        Not Allowed
                                                                        <ul>
                                                                        {{#each NotAllowed}}
                                                                            <li>{{Title}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                        </td>
                                                                        </tr>")
                                                                    }
                                    }
                            }
                        }
                    }
                };
            }
        }



        #endregion
        #endregion


        #region Helper Classes

        /// <summary>
        /// One phase in the report: its display title and its status entries.
        /// </summary>
        public class LeadPhaseItem
        {
            public string Title { get; set; }
            public List<LeadStatusItem> Statuses { get; set; }
        }

        /// <summary>
        /// Used for a phase's status rows and, with only Title set, for the entries in Allowed and
        /// NotAllowed.
        /// </summary>
        public class LeadStatusItem
        {
            public string Title { get; set; }
            public List<LeadStatusItem> Allowed { get; set; }
            public List<LeadStatusItem> NotAllowed { get; set; }
        }

        #endregion
    }
}

/*
 * Builds the donation report menu. Main gets the current user's saved report parameter templates
 * and the donation report categories, then, category by category in Order, attaches to each report
 * its templates sorted by title. It sets both the reports and their templates to launch the
 * DevExpressReportChooser view with the filterable wrapper command. MainForm shows one box per
 * category, with a button per report and a collapsed list of that report's templates, and every
 * button goes through LoadReport, which reads the view name and command from the clicked row.
 */
using Galsanex.Common.Lib;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Linq;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public class DonationReportSelectorView : ViewConfiguration
    {
        /// <summary>
        /// Rendered first in MainForm as a hidden alert element with no content.
        /// </summary>
        public const string DonationBetaWarning = "<div class=\"tw-import-warning alert-danger alert\" style=\"display: none\"></div>";

        [DataField]
        public string Title { get; set; }

        [DataField]
        public List<ReportTypeForCategory> Reports { get; set; }

        public StateConfiguration Main => new StateConfiguration
        {
            Command = ViewCommand.COMMAND_MAIN,
            LayoutCommand = COMMAND_MAINFORM,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // With no current user the state returns null and no categories are built.
                var userid = PermissionHelper.CurrentUserID;

                if (userid == null) return null;
                var templatePagedList = ReportParameterTemplate.App.GetByUserID(userid.Value, null);

                // A missing PagedData becomes an empty list, so each report then gets an empty
                // Templates list instead of failing in the filter below.
                var templates = (templatePagedList).PagedData ?? new List<ReportParameterTemplate.Full>();
                // The categories and their report objects are changed in place, and this same
                // collection is returned as the form's data.
                var donationReports = DonationReports.GetDonationReports();

                // Every report and template gets this same view name; they differ only in their
                // row data.
                var selectorViewName = typeof(DevExpressReportChooser).GetFullName();

                foreach (var cat in donationReports.OrderBy(x => x.Order))
                {
                    var reports = cat.Reports;

                    // A category with a null or empty report list is left unchanged, but because
                    // the whole collection is returned, it still reaches the form.
                    if (reports == null || reports.Count <= 0) continue;

                    foreach (var rpt in reports)
                    {
                        var reportType = System.Type.GetType(rpt.ReportType);


                        var viewname = selectorViewName;
                    
                        // Templates are matched by exact string equality of ReportType, so a
                        // template appears only under the report with the identical type string.
                        var templatesForReportType = templates.Where(x => x.ReportType == rpt.ReportType);
                        
                        // The Select sets the launch fields on the template objects themselves,
                        // and ToList runs it at once, so the objects in rpt.Templates are the same
                        // instances held in templates.
                        rpt.Templates = templatesForReportType.OrderBy(x => x.Title)
                            .Select(x =>
                            {
                                x.LaunchViewName = viewname;
                                x.LaunchCommand = Common.Admin.Views.ViewCommand.COMMAND_FILTERABLE_WRAPPER;
                                return x;
                            }).ToList();

                        rpt.LaunchViewName = viewname;
                        // The filterable wrapper command here differs from ReportSelectorView,
                        // which launches the same chooser with the standalone command.
                        rpt.LaunchCommand = ViewCommand.COMMAND_FILTERABLE_WRAPPER;
                    }
                }

                return donationReports;
            })
        };

        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// The target view and command come from the LaunchViewName and LaunchCommand properties of
        /// the selected row, which Main sets on both reports and templates; a row must be selected.
        /// </summary>
        public ViewLinkConfiguration LoadReport => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = "LaunchViewName",
            GetCommandFromPropertyName = "LaunchCommand",
            Selection = SelectionConfiguration.IsRequired()
        };

        /// <summary>
        /// FlexFieldset repeats the box for each category returned by Main. {{Title}} on the box is
        /// the category title, and {{Title}} on the buttons is the report or template title.
        /// </summary>
        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = COMMAND_MAINFORM,
            DataFields = new List<string> { "Title", "Reports" },
            Label = LabelConfiguration.TextOnly("Donation Reports"),
            TopToolbar = AddHelpIf(COMMAND_MAINFORM, new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            }),
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField(DonationBetaWarning),
                FlexFieldset(2).OfInlineLists(4).Containing(
                    forEachGroup: new BoxFormConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("{{Title}}"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new InlineListConfiguration
                            {
                                PropertyName = "Reports",
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("LoadReport", LabelConfiguration.Html("{{Title}}")),
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("<span class='icon-bookmark-o'></span> View saved templates"),
                                        Collapsed = true,
                                        CssClass = "tw-view-templates-fieldset-wrapper",

                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            new InlineListConfiguration
                                            {
                                                // The surrounding fieldset's DataAwareness is keyed
                                                // to the count of this same Templates property.
                                                PropertyName = "Templates",
                                                


                                                Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Button("LoadReport", LabelConfiguration.Html("<div style=\"margin-left:15px;\">{{Title}}</div>"))
                                                }
                                            }

                                        },
                                        DataAwareness = new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "Templates",
                                            Value = null,
                                            Type = DataAwareChangeTypeEnum.PropertyCountChanged
                                        }
                                    }
                                }
                            }
                        }
                    }
                )
            }
        };

    }
}

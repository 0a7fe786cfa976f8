/*
 * Builds the general report menu from pick lists. Main reads the report categories in text order,
 * asks a second pick list for the reports of each category code, and turns each report into a
 * ReportTypeForCategory that carries its saved templates and its launch target. Reports and
 * templates all open the DevExpressReportChooser view with the standalone command through the
 * LoadReport link, which reads the view name and command from the clicked row. MainForm groups the
 * result into one box per category, with a button per report and a collapsed list of its
 * templates.
 */
using Galsanex.Common.Lib;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Linq;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public class ReportSelectorView : ViewConfiguration
    {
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
                var userid = PermissionHelper.CurrentUserID;

                // No current user means a null result and no categories.
                if (userid == null) return null;

                // Unlike the donation menu, the categories are built fresh here, so only the ones
                // that have reports are added.
                var categories = new List<ReportCategory>() ;
                var templatePagedList = ReportParameterTemplate.App.GetByUserID(userid.Value, null);

                // A null PagedData becomes an empty list, so each report gets an empty Templates
                // list.
                var templates = (templatePagedList).PagedData ?? new List<ReportParameterTemplate.Full>();

                var selectorViewName = typeof(DevExpressReportChooser).GetFullName();

                // Each pick list item gives the category title in Text and its code in Value; the
                // code is the only input passed to the report pick list.
                var categoryList = new ReportCategoriesCodePickList().GetItems(null);
                foreach (var cat in categoryList.OrderBy(x => x.Text))
                {
                    var rptCategory = new ReportCategory { Title = cat.Text };

                    var inputs = new ParameterDictionary();
                    inputs[ReportsForCategoryPickList.PROPERTY_REPORT_CATEGORY_CODE] = cat.Value;
                    var reportTypeList = new ReportsForCategoryPickList().GetItems(inputs);

                    // A category whose report list is null or empty is skipped before any
                    // ReportCategory is added, so it never appears in the form; if no category has
                    // reports, Main returns an empty list.
                    if (reportTypeList == null || reportTypeList.Count <= 0) continue;

                    var reportList = new List<ReportTypeForCategory>();

                    foreach (var rpt in reportTypeList)
                    {
                        var reportType = System.Type.GetType(rpt.Value);

                        var viewname = selectorViewName;
                        // The report's Text becomes the button title, and its Value is kept as
                        // ReportType, which is also the key for matching templates.
                        var reportModel = new ReportTypeForCategory { Title = rpt.Text, ReportType = rpt.Value };

                        var templatesForReportType = templates.Where(x => x.ReportType == rpt.Value);

                        // Templates are matched by exact string equality with the report's Value.
                        // The Select changes the template objects themselves and ToList runs it at
                        // once, so each matching template is stamped with the chooser view and the
                        // standalone command.
                        reportModel.Templates = templatesForReportType.OrderBy(x => x.Title)
                            .Select(x =>
                            {
                                x.LaunchViewName = viewname;
                                x.LaunchCommand = Common.Admin.Views.ViewCommand.COMMAND_STANDALONE;
                                return x;
                            }).ToList();

                        reportModel.LaunchViewName = viewname;
                        // Set alongside the templates' values, so LoadReport finds the same view
                        // and command whether a report or one of its templates is clicked.
                        reportModel.LaunchCommand = ViewCommand.COMMAND_STANDALONE;
                        reportList.Add(reportModel);
                    }

                    rptCategory.Reports = reportList;

                    categories.Add(rptCategory);
                }
                return categories;
            })
        };

        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// A row must be selected; the view name and command come from that row's LaunchViewName
        /// and LaunchCommand.
        /// </summary>
        public ViewLinkConfiguration LoadReport => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = "LaunchViewName",
            GetCommandFromPropertyName = "LaunchCommand",
            Selection = SelectionConfiguration.IsRequired()
        };

        /// <summary>
        /// The form repeats a box per returned category, titled by the category Title, with each
        /// report's buttons inside; EmptyDatasetText is the form's message for an empty dataset,
        /// such as the empty list Main returns when no category has reports.
        /// </summary>
        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = COMMAND_MAINFORM,
            DataFields = new List<string> { "Title", "Reports" },
            Label = LabelConfiguration.TextOnly("Select Report"),
            TopToolbar = AddHelpIf(COMMAND_CHOOSERFORM, new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            }),
            EmptyDatasetText = "You do not have permissions to view reports",
            Items = new List<LayoutFieldConfiguration>
            {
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
                                                // The collapsed fieldset's DataAwareness is keyed to
                                                // the count of this Templates list.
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

/*
 * Builds two inquiry pie-chart widgets, each made of an outer state whose form holds picklists and
 * a subview that draws the chart. States and layouts are linked only by matching command strings:
 * BYSTATUS renders with BYSTATUSFORM, whose subview asks for WORKFLOWBYSTATUS, drawn with
 * WORKFLOWBYSTATUSFORM. The parent-workflow widget pairs BYPARENTWORKFLOW, BYPARENTWORKFLOWFORM,
 * CHILDWORKFLOWS and CHILDWORKFLOWSFORM in the same way. The outer states only seed default
 * picklist values. The subviews re-run when those values change and fetch chart data through
 * InquiryWidget.App.GetByInquiryTopWorkflowByStatus.
 */
namespace Galsanex.Platform.Application.Views
{
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using static Galsanex.Common.Admin.Views.Fast.Fields;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Charts;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class InquiryWidgetsView : ViewConfiguration
    {
        /// <summary>
        /// Chart slices returned by the chart states; both chart forms bind it together with
        /// Categories through FieldConfiguration.PieChart.
        /// </summary>
        [DataField]
        public List<PieChartData> Data { get; set; }

        [DataField]
        public string[] Categories { get; set; }


        /// <summary>
        /// Picked status string; every state here falls back to "Active" when it is not supplied.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(InquiryStatusPickList), DisableFinder = true)]
        public string InquiryStatus { get; set; }


        /// <summary>
        /// Nullable so that "no parent chosen" can be passed on as null to the data call.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(WorkflowsNotStatefulPickList), DisableFinder = true)]
        public Guid? ParentWorkflowID { get; set; }


        /// <summary>
        /// Outer status widget, locked behind VIEW permission on Inquiry with a hard lock. Its
        /// method ignores its parameters and returns a single row with InquiryStatus "Active", so
        /// the picklist opens on Active.
        /// </summary>
        public StateConfiguration ByStatus
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BYSTATUS",
                    LayoutCommand = "BYSTATUSFORM",
                    SecureWith = new ViewSecurity(typeof(Inquiry), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration { Type = SecurityBehaviorType.HardLock },
                    Method = MethodConfiguration.LambdaMethod(p => new List<object> { (new { InquiryStatus = "Active" }) })
                };
            }
        }

        /// <summary>
        /// Chart state that ByStatusForm's subview requests; it re-runs with the current
        /// InquiryStatus whenever that picklist changes.
        /// </summary>
        public StateConfiguration WorkflowByStatus
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "WORKFLOWBYSTATUS",
                    LayoutCommand = "WORKFLOWBYSTATUSFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Uses "Active" as the fallback, matching the value ByStatus seeds.
                            var inquiryStatus = p.GetValueOr<string>("InquiryStatus", "Active");
                            // Passes null for the parent workflow; ChildWorkflows makes the same
                            // call with the selected parent instead.
                            var data = InquiryWidget.App.GetByInquiryTopWorkflowByStatus(inquiryStatus, null);

                            // A single row with the result under Data, so WorkflowByStatusForm's
                            // Data field can bind to it.
                            return new List<object> { new { Data = data } };
                        })
                };
            }
        }

        /// <summary>
        /// Outer parent-workflow widget, secured the same way as ByStatus. It seeds both picklists,
        /// choosing a default parent workflow as well as the "Active" status.
        /// </summary>
        public StateConfiguration ByParentWorkflow
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BYPARENTWORKFLOW",
                    LayoutCommand = "BYPARENTWORKFLOWFORM",
                    SecureWith = new ViewSecurity(typeof(Inquiry), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration { Type = SecurityBehaviorType.HardLock },
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Stays null if Workflow.App.GetByParentWorkflow(null) returns null.
                            Guid? topParentWorkflowId = null;
                            var workflows = Workflow.App.GetByParentWorkflow(null);
                            if (workflows != null)
                            {
                                // Takes the workflow with the lowest Order; for example, workflows
                                // with Order 3 and 1 yield the WorkflowID of the Order 1 workflow.
                                topParentWorkflowId = workflows.OrderBy(x => x.Order).Select(x => x.WorkflowID).FirstOrDefault();
                            }

                            // One row seeding both picklists; its property names must match the
                            // DataFields of ByParentWorkflowForm.
                            return new List<object> { (new { ParentWorkflowID = topParentWorkflowId, InquiryStatus = "Active" }) };
                        })
                };
            }
        }

        /// <summary>
        /// Chart state behind ByParentWorkflowForm's subview; it re-runs when either the parent
        /// workflow or the status picklist changes.
        /// </summary>
        public StateConfiguration ChildWorkflows
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "CHILDWORKFLOWS",
                    LayoutCommand = "CHILDWORKFLOWSFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Defaults to null, so without a selection the data call gets the same
                        // arguments as in WorkflowByStatus.
                        var parentWorkflowId = p.GetValueOr<Guid?>("ParentWorkflowID", null);
                        var inquiryStatus = p.GetValueOr<string>("InquiryStatus", "Active");
                        var data = InquiryWidget.App.GetByInquiryTopWorkflowByStatus(inquiryStatus, parentWorkflowId);

                        return new List<object> { new { Data = data } };
                    })
                };
            }
        }

        /// <summary>
        /// Layout for BYSTATUS. IgnoreDirty is set, and the only field it carries is InquiryStatus,
        /// which is the value the subview listens to.
        /// </summary>
        public LayoutConfiguration ByStatusForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "BYSTATUSFORM",
                    IgnoreDirty = true,
                    DataFields = new List<string> { "InquiryStatus" },
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-piechart-inquiries-bystatus-container",
                    Items = new List<LayoutFieldConfiguration>
                {
                    new BoxFormConfiguration
                    {
                        // The first row holds two half-width containers, and both show
                        // InquiryStatus; the second carries the "hidden" class. Below them, the
                        // WORKFLOWBYSTATUS subview reloads whenever InquiryStatus changes value.
                        Label = LabelConfiguration.TextOnly("Inquiry Workflows by Status"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Horizontal
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("InquiryStatus")
                                }).WithCssClass("col-lg-6 col-md-12 col-xs-12 tw-piechart-picklist"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("InquiryStatus")
                                }).WithCssClass("col-lg-6 col-md-12 col-xs-12 tw-piechart-picklist hidden")
                            }).WithHideLabels(),
                            SubviewConfiguration.Simple("null", typeof(InquiryWidgetsView), "WORKFLOWBYSTATUS").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                Type = DataAwareChangeTypeEnum.ValueChanged,
                                PropertyName = "InquiryStatus"
                            })
                        }
                    }
                }
                };
            }
        }

        /// <summary>
        /// Chart-only layout for WORKFLOWBYSTATUS, binding the Data and Categories fields to a
        /// single pie chart.
        /// </summary>
        public LayoutConfiguration WorkflowByStatusForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "WORKFLOWBYSTATUSFORM",
                    IgnoreDirty = true,
                    DataFields = new List<string> { "Data", "Categories" },
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-piechart-inquiries-workflowbystatus-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.PieChart("Data", "Categories")
                    }
                };
            }
        }

        /// <summary>
        /// Layout for BYPARENTWORKFLOW, carrying both seeded values so the subview can read them.
        /// </summary>
        public LayoutConfiguration ByParentWorkflowForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "BYPARENTWORKFLOWFORM",
                    IgnoreDirty = true,
                    DataFields = new List<string> { "ParentWorkflowID", "InquiryStatus" },
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-piechart-inquiries-byparentworkflow-container",
                    Items = new List<LayoutFieldConfiguration>
                {
                    new BoxFormConfiguration
                    {
                        // The parent workflow and status picklists sit side by side. The
                        // CHILDWORKFLOWS subview lists both property names, comma-separated, so a
                        // change to either reloads the chart.
                        Label = LabelConfiguration.TextOnly("Inquiries by Parent Workflow"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Horizontal
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("ParentWorkflowID")
                                }).WithCssClass("col-lg-6 col-md-12 col-xs-12 tw-piechart-picklist"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("InquiryStatus")
                                }).WithCssClass("col-lg-6 col-md-12 col-xs-12 tw-piechart-picklist")
                            }).WithHideLabels(),
                            SubviewConfiguration.Simple("null", typeof(InquiryWidgetsView), "CHILDWORKFLOWS").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                Type = DataAwareChangeTypeEnum.ValueChanged,
                                PropertyName = "ParentWorkflowID,InquiryStatus"
                            })
                        }
                    }
                }
                };
            }
        }

        /// <summary>
        /// Chart-only layout for CHILDWORKFLOWS; apart from its command and CSS class, it has the
        /// same shape as WorkflowByStatusForm.
        /// </summary>
        public LayoutConfiguration ChildWorkflowsForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CHILDWORKFLOWSFORM",
                    IgnoreDirty = true,
                    DataFields = new List<string> { "Data", "Categories" },
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-piechart-inquiries-bychildworkflow-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.PieChart("Data", "Categories")
                    }
                };
            }
        }
    }
}

/*
 * Prints a checklist with a bold title header. For each row of the ForChecklistQuery data it
 * prints a bold step title, and under that a nested band prints each entry of the row's
 * TaskTemplates member, indented 20 units. The report requires VIEW permission on Workflow. It
 * takes ParentWorkflowID as its visible parameter, with ParentID and ParentSystemClassID hidden.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Workflows;

namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// The checklist of a record (ParentID, ParentSystemClassID): each step (child workflow) of the
    /// chosen workflow with its tasks listed under it.
    /// </summary>
    public class WorkflowStepsChecklistReport : DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRLabel lblTitle;
        private XRLabel lblStep;
        /// <summary>
        /// Nested report band. Its DataMember TaskTemplates makes it repeat once for each task
        /// under the current step.
        /// </summary>
        private DetailReportBand DetailTasks;
        private DetailBand DetailTask;
        private XRLabel lblTask;

        public override IReportDatasource ReportDatasource
        {
            get { return new ForChecklistQuery(); }
        }

        public override ViewSecurity SecureWith
        {
            get { return new ViewSecurity(typeof(Workflow), "VIEW"); }
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            // The key matches the ParentWorkflowID parameter added in the constructor.
            get { return new Dictionary<string, Type> { { "ParentWorkflowID", typeof(Workflow.WorkflowPickList) } }; }
        }

        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get { return new Dictionary<string, string> { { "ParentWorkflowID", "Workflow" } }; }
        }

        public WorkflowStepsChecklistReport()
        {
            InitializeComponent();
            // Hidden parameters are not prompted for, so their values come from the caller.
            Parameters.AddRange(new Parameter[]
            {
                new Parameter { Name = "ParentWorkflowID", Type = typeof(Guid) },
                new Parameter { Name = "ParentID", Type = typeof(Guid), Visible = false },
                new Parameter { Name = "ParentSystemClassID", Type = typeof(int), Visible = false }
            });
        }

        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.lblTitle = new XRLabel();
            this.lblStep = new XRLabel();
            this.DetailTasks = new DetailReportBand();
            this.DetailTask = new DetailBand();
            this.lblTask = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.lblTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.SizeF = new System.Drawing.SizeF(750F, 30F);
            this.lblTitle.Text = "Checklist";
            this.ReportHeader.Controls.AddRange(new XRControl[] { this.lblTitle });
            this.ReportHeader.HeightF = 35F;
            this.ReportHeader.Name = "ReportHeader";
            this.lblStep.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblStep.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblStep.Name = "lblStep";
            this.lblStep.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.lblStep.Text = "[Title]";
            this.Detail.Controls.AddRange(new XRControl[] { this.lblStep });
            this.Detail.HeightF = 23F;
            this.Detail.Name = "Detail";
            this.lblTask.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblTask.Name = "lblTask";
            this.lblTask.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 100F);
            this.lblTask.SizeF = new System.Drawing.SizeF(750F, 20F);
            this.lblTask.Text = "[Title]";
            this.DetailTask.Controls.AddRange(new XRControl[] { this.lblTask });
            this.DetailTask.HeightF = 20F;
            this.DetailTask.Name = "DetailTask";
            this.DetailTasks.Bands.AddRange(new Band[] { this.DetailTask });
            this.DetailTasks.DataMember = "TaskTemplates";
            this.DetailTasks.Level = 0;
            this.DetailTasks.Name = "DetailTasks";
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            this.BottomMargin.HeightF = 50F;
            this.BottomMargin.Name = "BottomMargin";
            this.Bands.AddRange(new Band[] { this.Detail, this.TopMargin, this.BottomMargin, this.ReportHeader, this.DetailTasks });
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}

/*
 * Builds the lead list screen and the lead edit form by overriding the base CRUD view's
 * configuration hooks. The grid side sets its columns, the initial newest-first sort, the toolbar
 * filters and actions, an extra context-menu entry and paging sized from a client setting. The
 * edit side names the loader method, the extra data fields and a layout of two tab strips whose
 * first strip can be reordered by a client setting. Several hooks take the base configuration and
 * change only parts of it, so whatever the base class supplies elsewhere is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {
        #region Custom Properties
        #endregion

        #region Actions

        #endregion

        #region Properties
        #endregion Properties

        #region Methods

        #region Grid
        /// <summary>
        /// The incoming Columns list is ignored and a new list is returned, so base columns never
        /// appear. Each of the first four link columns is hidden on a row when its matching ID
        /// property holds the value "null", so a lead with no inquiry shows no Inq link.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Widths are passed as the second argument. Both contract columns share the header "K"
            // and differ only by which contract ID hides them.
            List<GridColumnConfiguration> Cols = new List<GridColumnConfiguration>()
            {
                GridColumnConfiguration.Simple(nameof(OneInquiryForGrid), 30, "Inq").WithDataAwareChanges(new DataAwareChangeConfiguration() {PropertyName=nameof(LeadInquiryID), Value="null", Type=DataAwareChangeTypeEnum.HideField }),
                GridColumnConfiguration.Simple(nameof(OneApplicationForGrid), 30, "App").WithDataAwareChanges(new DataAwareChangeConfiguration() {PropertyName=nameof(LeadApplicationID), Value="null", Type=DataAwareChangeTypeEnum.HideField }),
                GridColumnConfiguration.Simple(nameof(EditFirstContractForGrid), 25, "K").WithDataAwareChanges(new DataAwareChangeConfiguration() {PropertyName=nameof(LeadContractID), Value="null", Type=DataAwareChangeTypeEnum.HideField }),
                GridColumnConfiguration.Simple(nameof(EditSecondContractForGrid), 25, "K").WithDataAwareChanges(new DataAwareChangeConfiguration() {PropertyName=nameof(SecondLeadContractID), Value="null", Type=DataAwareChangeTypeEnum.HideField }),
                GridColumnConfiguration.Simple(nameof(DateOfLead), 80),
                GridColumnConfiguration.Simple(nameof(Lastname), 200),
                GridColumnConfiguration.Simple(nameof(Firstname), 200),
                GridColumnConfiguration.Simple(nameof(CurrentStatusFull), 300),
                GridColumnConfiguration.Simple(nameof(LastStatusOrder), 70),
                GridColumnConfiguration.Simple(nameof(Milestones), 220),
                GridColumnConfiguration.Simple(nameof(ProgramTitle), 120),
                GridColumnConfiguration.Simple(nameof(SuperTermTitle), 120)
            };

            // When the client setting is on, the status column shrinks from 300 to 200. This
            // partly offsets the 240-wide Relatives column added next.
            if (Galsanex.Platform.Application.ClientSettings.ShowGuardiansOnLeadsTable.GetValue())
            {
                Cols.ChangeWidth(nameof(CurrentStatusFull), 200);
                // The Relatives column is inserted right after Firstname instead of at the end, so
                // it sits beside the name columns.
                Cols.InsertAfter(c => c.PropertyName == nameof(Firstname), GridColumnConfiguration.Simple(nameof(RelatedPeopleSearch), 240, "Relatives"));
            }

            return Cols;
        }

        /// <summary>
        /// Paired with GridInitialSortProperty below, the grid first opens with the latest
        /// DateOfLead at the top.
        /// </summary>
        public override SortDirection GridInitialSortDirection
        {
            get
            {
                return SortDirection.Descending;
            }
        }

        public override string GridInitialSortProperty
        {
            get
            {
                return nameof(DateOfLead);
            }
        }

        /// <summary>
        /// Starts from the base grid state and replaces only OperatingOnTypes. That list names Lead
        /// plus the three record kinds that the grid's link columns point to.
        /// </summary>
        public override StateConfiguration Grid
        {
            get
            {
                var g = base.Grid;
                g.OperatingOnTypes = new List<Type>() { typeof(Lead), typeof(LeadContract), typeof(LeadApplication), typeof(LeadInquiry) };
                return g;
            }
        }
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Turns on listening for data changes, so the grid form can react when related records
            // change.
            layout.ListenForDataChanges = true;

            // Unlike the other filters, this one keys on the literal "Completeness" rather than a
            // member name. It passes different flag values and comes preselected with "Active
            // (Incomplete/Non-Failed)".
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadCompleteChoicesPickList), "Completeness", PrimitiveType.String, "By Completeness", 100, false, true, true, true, "Active (Incomplete/Non-Failed)"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList), nameof(SuperTermID), PrimitiveType.Guid, "By Academic Year", 100, false, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), nameof(ProgramID), PrimitiveType.Guid, "By Program", 100, false, false, false, true));
            // The filter key is the ProgramGroupID field name taken from ProgramGroup.Full, not
            // from this view.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ProgramGroup.ProgramGroupPickList), nameof(Galsanex.Platform.Application.ProgramGroup.Full.ProgramGroupID), PrimitiveType.Guid, "By Program Group", 100, false, false, false, true));
            // The phase, status and status-type filters key on the Last* fields of Lead.Full. A
            // lead is therefore matched by its latest phase or status, not by earlier ones.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadPhase.LeadPhasePickList), nameof(Lead.Full.LastLeadPhaseID), PrimitiveType.Guid, "By Phase", 100, false, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadStatus.LeadStatusPickList), nameof(Lead.Full.LastLeadStatusID), PrimitiveType.Guid, "By Status", 100, false, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(LeadStatusType.LeadStatusTypePickList), nameof(Lead.Full.LastStatusTypeID), PrimitiveType.Guid, "By Status Type", 100, false, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(InitialLeadsWorkflowConfigurationsPickList), nameof(LeadWorkflowConfigurationID), PrimitiveType.Guid, "By Workflow Configuration", 100, false, false, false, true));
            // Export is added here on its own and again inside the "Other Actions" group below.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(Copy)));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(QuickView)).WithCtrlKey("Q"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(Export)));
            layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFilters(new Lead().GetSystemClassId()));

            // Grouped actions are referenced by member name through nameof, so renaming one of
            // those members keeps this list in step.
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), new[] { nameof(LeadSendEmailView), nameof(LeadInquiryMailingLabelsReport), nameof(LeadInquiryMailingLabelsReportPerHousehold), nameof(MailMerge), nameof(GenerateUserCodesForLeads) }));
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"), new[] { nameof(Export), nameof(BulkCreateContracts), nameof(BulkAddRequiredSignaturesForLeads), nameof(BulkAddLineItemsToLeads) }));

            // Only items that are GridConfiguration are changed. In each one a Quick View
            // context-menu entry goes right after the entry whose PropertyName is "Edit".
            layout.Items.ChangeBy(a => a is GridConfiguration,
                a =>
                {
                    GridConfiguration grid = (GridConfiguration)a;
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration { PropertyName = "QuickView", Title = "Quick View ", IconClass = "tw-icon-quick-view" });
                    return grid;
                });

            // Replaces the bottom toolbar outright, dropping anything the base put there. The page
            // size is read from a client setting each time this runs.
            layout.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(Galsanex.Platform.Application.ClientSettings.RecordsPerPageLeadsTable.GetValue()) };
            return layout;
        }
        #endregion

        #region Save
        /// <summary>
        /// Takes the base Save action and replaces its OperatingOnTypes with a list holding only
        /// Picture.
        /// </summary>
        public override ActionConfiguration Save { get { var s = base.Save; s.OperatingOnTypes = new List<Type> { typeof(Picture) }; return s; } }
        #endregion

        #region Edit

        /// <summary>
        /// The edit record is loaded by invoking Lead.App's "GetFullForEdit" by string name. A
        /// rename of that method would not be caught by the compiler.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get { return MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit"); }
        }


        /// <summary>
        /// Adds fields the edit form needs beyond the defaults. "doName" and "HasEnrollments" are
        /// plain strings, not nameof references, so they are not checked against members.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo(nameof(PersonTitle))
                              .AddTo(nameof(PersonID))
                              .AddTo(nameof(Milestones))
                              .AddTo(nameof(LastMilestone))
                              .AddTo(nameof(CurrentStatusFull))
                              .AddTo("doName")
                              .AddTo(nameof(SystemClassID))
                              .AddTo(nameof(MetaDataGroupID))
                              .AddTo("HasEnrollments")
                              .AddTo(nameof(PictureData))
                              .AddTo(nameof(ProgramTitle))
                              .AddTo(nameof(SuperTermTitle))
                              .AddTo(nameof(HideAllLeadTasks));
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Shared parameter map that passes LeadID as ParentID and SystemClassID as
            // ParentSystemClassID. It is reused by the Workflow, Documents, Notes, Emails and
            // Custom Form Fields subviews.
            var map = new ParameterMap(nameof(LeadID), "ParentID").AddTo(nameof(SystemClassID), "ParentSystemClassID");
            // Quick View on the edit form needs a selection and auto-selects the first item, so it
            // can run without a manual pick.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(QuickView)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(LeadSendEmailViewFromEdit), LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail")));
                        layout.TopToolbar.Add(ToolbarItemConfiguration.Action((nameof(Refresh)), LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh")));

            // First tab strip. Its order can be changed below, and the second strip's order is
            // fixed.
            List<LayoutFieldConfiguration> tabs = null;
            tabs = new List<LayoutFieldConfiguration>()
            {
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95,
                           new List<LayoutFieldConfiguration>()
                           {
                               new FH(
                                    new FFH
                                    {
                                        SubviewConfiguration.Simple("Status", typeof(LeadView), "SHOWSTATUS"),
                                        SubviewConfiguration.Simple("Edit/Actions", typeof(LeadView), "LEADSUMMARY")
                                    })
                           }).WithLabel(LabelConfiguration.TextOnly("Status/Edit")),
                    SubviewConfiguration.Simple("Lead Summary", typeof(LeadView), "LEADSUMMARYQUICKVIEW"),
                    SubviewConfiguration.SimpleAsFit("Workflow", typeof(LeadWorkflowConfigurationStepsView), "GRID").WithMap(map),
                    SubviewConfiguration.Simple("Custom Forms", typeof(MetaDataGroupDynamicForm), "GRID").WithMap(nameof(LeadID), "ParentID").WithPropertyName("MetaDatas").WithSize(SizeConfiguration.Anchor95).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = nameof(MetaDataGroupID), Type = DataAwareChangeTypeEnum.RenderOnChange }),
            };

            // An empty or missing DefaultLeadTab setting leaves the order as built. A label with
            // no matching tab also changes nothing.
            var lead_tabs_cs = Galsanex.Platform.Application.ClientSettings.DefaultLeadTab.GetValue();
            if (!String.IsNullOrEmpty(lead_tabs_cs))
            {
                // The first tab whose label text equals the setting is kept. Then every tab with
                // that label is removed and the kept one is put at index 0. With the setting
                // "Workflow" the order becomes Workflow, Status/Edit, Lead Summary, Custom Forms.
                var tab_sel = tabs.Where(x => x.Label.Text == lead_tabs_cs).FirstOrDefault();
                if (tab_sel != null)
                {
                    tabs.RemoveBy(x => x.Label != null && x.Label?.Text == lead_tabs_cs);
                    tabs.InsertAt(0, tab_sel);
                }
            }

            // Replaces the layout's items entirely. From top to bottom they are the phases ribbon,
            // the name and picture header, the reorderable tab strip and the fixed tab strip.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                SubviewConfiguration.Simple("null", typeof(LeadView), "PHASESRIBBON"),
                new Fast.Horizontal(new Fast.Fields.Horizontal
                {
                    FieldConfiguration.TemplateField(@"{{#notEmpty PictureData}}<div style=""float: left; margin-right: 15px; margin-bottom: 10px;""><img style=""max-width:150px;max-height:150px;"" src=""{{PictureData}}"" />{{/notEmpty}}</div><div><h2>{{Firstname}} {{Lastname}}</h2></div><h4>{{ProgramTitle}} - {{SuperTermTitle}}</h4>")
                }),
                new TabConfiguration()
                {
                    Items = tabs
                },
                new TabConfiguration()
                {
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.Simple("Inquiry & Application", typeof(LeadView), "INFOSUMMARY"),
                        SubviewConfiguration.Simple("Contracts", typeof(LeadView), "CONTRACTSUMMARY"),
                        SubviewConfiguration.Simple("Related People", typeof(LeadJoinPersonView), "FORLEAD"),
                        SubviewConfiguration.Simple("Related Leads", typeof(LeadView), "RELATEDLEADSGRID"),
                        SubviewConfiguration.Simple("Enrollment Info", typeof(LeadView), "ENROLLMENTSUMMARY"),
                        SubviewConfiguration.Simple("Documents", typeof(DocumentJoinView), "FORLEAD").WithMap(map),
                        SubviewConfiguration.Simple("Notes", typeof(NoteView), "FORLEAD").WithMap(map),
                        SubviewConfiguration.Simple("Sent Emails and Drafts", typeof(EmailView), "FORPARENT", map),
                        SubviewConfiguration.Simple("Reference Requests", typeof(ReferenceRequestView), "FORLEAD"),
                        SubviewConfiguration.Simple("Status Log", typeof(LeadStatusLogView), "FULL"),
                        SubviewConfiguration.Simple("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT").WithMap(map),
                        GetModifiableTab(nameof(LeadID))

                    }
                }
            };


            // The notice is shown only while the current local time is on or before a fixed
            // cutoff, and is skipped after that. Index 1 places it between the phases ribbon and
            // the header.
            if (DateTime.Now <= new DateTime(2020, 3, 10))
            {
                var str = @"<p style=""color: green; padding - left: 12px !important; "">Read about some <a href=""https:\/\/help.example/fframework"" target=""_blank"">changes</a> we have made to this form. We hope it will make your life easier! <a href=""https:\/\/help.example/fframework"" target=""_blank"">Learn more.</a></p>";
                layout.Items.InsertAt(1, FieldConfiguration.TemplateField(str));
            }

            return layout;
        }
        #endregion
        #endregion Methods
    }
}

/*
 * Configures the grid side of the inquiry CRUD view: a placeholder-based quick-view template, the
 * grid columns, the toolbar, the context menu and the double-click action, the extra data fields
 * loaded for grid rows and for the edit form, and the initial sort and page size. The properties
 * override members of CrudViewBaseSimple, and the two list properties build a new list on each
 * get. ChangeGridForm edits the layout it is given in place and returns that same object. Its
 * toolbar steps depend on each other's order, because later inserts find their anchor by a
 * property name that an earlier step created or renamed.
 */
using System;
using System.Collections.Generic;

using Tw = Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class InquiryView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<
         Inquiry,
         Inquiry.Full,
         Inquiry.App,
         tw_Inquiry,
         Guid>
    {
        /// <summary>
        /// Gives a fixed markup string for the quick view. Each {{#notEmpty X}} block hides its row
        /// or whole fieldset when X is empty, {{#each}} walks nested collections such as
        /// InquiryQuestions, RelatedPeople and each person's addresses, phones and emails, and
        /// {{date X "m/d/y"}} formats dates. Doubled quotes are verbatim-string escapes and come
        /// out as single quotes.
        /// </summary>
        [Tw.TemplateField]
        public string QuickViewTemplate
        {
            get
            {
                return @"<div class='tw-quickview-wrapper'>
                                <span class=""btn btn-app btn-xs btn-info"" style=""position:absolute;right:0;top:0;"" onclick=""window.print()""><i class=""icon-print""></i>Print</span>
							    <h1>{{Firstname}} {{Lastname}}</h1>

								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Inquiry Questions&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									<div>
										{{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										{{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
										{{#notEmpty TemplateTitle}}<div>Template: {{TemplateTitle}}</div>{{/notEmpty}}
										{{#notEmpty DateOfInquiry}}<div>Date of Inquiry: {{date DateOfInquiry ""m/d/y""}}</div>{{/notEmpty}}
										{{#notEmpty InquiryType}}<div>Inquiry Type: {{InquiryType}}</div>{{/notEmpty}}
										{{#notEmpty InquiryForTitle}}<div>Inquiry For: {{InquiryForTitle}}</div>{{/notEmpty}}
										{{#notEmpty InquiryMethod}}<div>Source of Inquiry: {{InquiryMethod}}</div>{{/notEmpty}}
										{{#notEmpty InquiryStatus}}<div>Status: {{InquiryStatus}}</div>{{/notEmpty}}
										{{#notEmpty ParentWorkflowTitle}}<div>Parent Workflow: {{ParentWorkflowTitle}}</div>{{/notEmpty}}
										{{#notEmpty HeardAboutTitle}}<div>Heard About: {{HeardAboutTitle}}</div>{{/notEmpty}}
										{{#notEmpty HeardAboutOther}}<div>Heard About Other: {{HeardAboutOther}}</div>{{/notEmpty}}
										{{#notEmpty HeardAboutDate}}<div>Heard About Date: {{date HeardAboutDate ""m/d/y""}}</div>{{/notEmpty}}
										{{#notEmpty ClassOfTitle}}<div>Class Of: {{ClassOfTitle}}</div>{{/notEmpty}}
										{{#notEmpty StudentTitle}}<div>Student: {{StudentTitle}}</div>{{/notEmpty}}
										{{#notEmpty SuperTermTitle}}<div>Inquirying for Academic Year: {{SuperTermTitle}}</div>{{/notEmpty}}
										{{#notEmpty AgeAtCutoff}}<div>Age at Cutoff: {{AgeAtCutoff}}</div>{{/notEmpty}}
									</div>
								</fieldset>
								<br/>

								{{#notEmpty InquiryQuestions}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Inquiry Questions&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									<div>
										{{#each InquiryQuestions}}
											{{#notEmpty Value}}
											<div>{{Title}}:&nbsp;&nbsp;{{Value}}</div>
											{{/notEmpty}}
										{{/each}}
									</div>
								</fieldset>
								<br/>
								{{/notEmpty}}
								

								{{#notEmpty RelatedPeople}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Related People&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
										{{#each RelatedPeople}}
										    <div class=""tw-quick-view-data-container col-xs-12 col-sm-6 col-md-4 col-lg-3"">
											    <h5>{{PersonTitle}} ({{RelativeTypeTitle}})</h5>
					
											    {{#each Addresses}}
											    <p>{{AddressTitle}}</p>
											    {{/each}}
											    {{#each PhoneNumbers}}
											    <p>{{PhoneNumberTitle}}</p>
											    {{/each}}
											    {{#each EmailAddresses}}
											    <p>{{EmailAddressTitle}}</p>					
											    {{/each}}
										    </div>
										{{/each}}					
								</fieldset>
								{{/notEmpty}}


								{{#notEmpty RelatedInquiry}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Related Inquiries&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									<div>
										{{#each RelatedInquiry}}
										<div>
											{{Firstname}} {{Lastname}} ({{date DateOfInquiry ""m/d/y""}})
										</div>
										{{/each}}
									</div>
								</fieldset>
								<br/>
								{{/notEmpty}}
								

								{{#notEmpty TagString}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Tags&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									<div>{{TagString}}</div>
								</fieldset>
								<br/>
								{{/notEmpty}}
							</div>";
            }
            // The setter discards any value it is given, so the getter always returns the same
            // literal.
            set { }

        }



        /// <summary>
        /// Columns appear in list order, and nameof ties each one to a property of this class so
        /// that renames stay in step. InquiryID is given 0 and the other columns get values from 70
        /// to 200.
        /// </summary>
        public override List<Tw.GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                var ret = new List<Tw.GridColumnConfiguration>();
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(InquiryID), 0));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(Lastname), 100));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(Firstname), 100));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(InquiryForTitle), 100));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(DateOfInquiry), 160));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(InquiryStatus), 100));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(SuperTermTitle), 140));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(OverdueTasks), 80));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(RelatedInquiryCount), 80));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(Gender), 70));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(InquiryType), 100));
                ret.Add(Tw.GridColumnConfiguration.Simple(nameof(MetaDataGroupTitle), 200));
                return ret;
            }
        }

        public Tw.LayoutConfiguration ChangeGridForm(Tw.LayoutConfiguration form)
        {
            // The built-in Edit item is renamed to EditNice and relabelled Quick Edit. This frees
            // the name Edit for the Advanced Edit action inserted on the next line, which uses
            // EditNice as its anchor.
            form.TopToolbar.ChangePropertyName("Edit", "EditNice");
            form.TopToolbar.ChangeBy("EditNice", x => x.WithLabel(Tw.LabelConfiguration.TextAndIcon("Quick Edit", "tw-icon-edit")));

            form.TopToolbar.InsertAfter(item => item.PropertyName == "EditNice", Tw.ToolbarItemConfiguration.Action("Edit").WithLabel(Tw.LabelConfiguration.TextAndIcon("Advanced Edit", "tw-icon-advanced")));
            // Copy is inserted after New before New is removed, so Copy takes New's place. If the
            // two lines were swapped, the predicate would find no New item to anchor on.
            form.TopToolbar.InsertAfter(item => item.PropertyName == "New", Tw.ToolbarItemConfiguration.Action("Copy"));
            form.TopToolbar.RemoveBy("New");

            // Each filter picklist goes in just before the first CompositePicklist item, so the
            // five filters end up in the order written, from workflow process to overdue tasks.
            // Each one binds a data property and its primitive type: Guid for the four lookups and
            // Boolean for OverdueTasks.
            form.TopToolbar.InsertBefore(item => item.Type == Tw.ToolbarItemType.CompositePicklist, Tw.ToolbarItemConfiguration.Picklist(typeof(WorkflowsStatefulPickList), "WorkflowID", Tw.PrimitiveType.Guid, "By Current Workflow Process", 150, true));
            form.TopToolbar.InsertBefore(item => item.Type == Tw.ToolbarItemType.CompositePicklist, Tw.ToolbarItemConfiguration.Picklist(typeof(WorkflowsNotStatefulPickList), "ParentWorkflowID", Tw.PrimitiveType.Guid, "By Workflow Group", 150, true));
            // Unlike the other filters, the status filter passes extra flags and an "Active"
            // argument.
            form.TopToolbar.InsertBefore(item => item.Type == Tw.ToolbarItemType.CompositePicklist, Tw.ToolbarItemConfiguration.Picklist(typeof(InquiryStatusPickList), "InquiryStatus", Tw.PrimitiveType.Guid, "By Inquiry Status", 150, true, true, false, true, "Active"));
            form.TopToolbar.InsertBefore(item => item.Type == Tw.ToolbarItemType.CompositePicklist, Tw.ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList), "SuperTermID", Tw.PrimitiveType.Guid, "By Academic Year", 100, true));
            form.TopToolbar.InsertBefore(item => item.Type == Tw.ToolbarItemType.CompositePicklist, Tw.ToolbarItemConfiguration.Picklist(typeof(InquiryHasOverdueTasksPickList), "OverdueTasks", Tw.PrimitiveType.Boolean, "Has Overdue Tasks", 100, true));

            // At this point Copy sits where New used to be, so QuickView follows it.
            form.TopToolbar.InsertAfter("Copy", Tw.ToolbarItemConfiguration.Action("QuickView"));

            // Both grouped menus are appended at the end of the toolbar, after every item inserted
            // above. Each one lists action names under a single labelled button.
            form.TopToolbar.Add(Tw.ToolbarItemConfiguration.GroupedActions(Tw.LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), "InquirySendEmailView", "InquiryMailingLabelsReport", "InquiryMailingLabelsReportPerHousehold"));
            form.TopToolbar.Add(Tw.ToolbarItemConfiguration.GroupedActions(Tw.LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"), "AddToBatchBulk", "Export", "SetStatus"));

            // EmailTargetList is requested with the grid data without being one of the columns
            // defined in OverrideGridColumns.
            form.DataFields.Add("EmailTargetList");

            // GetFirstGrid can give null, which is why the double-click setup below is guarded.
            Tw.GridConfiguration gridConfig = form.Items.GetFirstGrid();

            if (gridConfig != null)
            {
                // Double-click opens the quick editor by default. When the
                // UseNiceViewsOnInquiryGrid client setting is off, it switches to the full Edit
                // action instead.
                gridConfig.DoubleClickPropertyName = "EditNice";
                if (!ClientSettings.UseNiceViewsOnInquiryGrid.GetValue())
                    gridConfig.DoubleClickPropertyName = "Edit";
            }



            // The context menu titles differ from the toolbar labels: EditNice is titled "Edit"
            // and Edit is titled "Advanced Edit". This assignment replaces any menu the grid
            // already had.
            gridConfig.ContextMenu = new List<Tw.ContextMenuConfiguration>() {
            new Tw.ContextMenuConfiguration()
                {
                    PropertyName = "EditNice",
                    Title = "Edit"
                },
            new Tw.ContextMenuConfiguration()
                {
                    PropertyName = "Edit",
                    Title = "Advanced Edit"
                },
            new Tw.ContextMenuConfiguration()
                {
                    PropertyName = "Copy",
                    Title = "Copy"
                },
            new Tw.ContextMenuConfiguration()
                {
                    PropertyName = "Delete",
                    Title = "Delete"
                }
            };

            // The view title replaces whatever label the incoming layout carried.
            form.Label = Tw.LabelConfiguration.TextOnly("Inquiries (DEPRECATED)");

            return form;
        }

        /// <summary>
        /// SystemClassID is appended to whatever fields the grid asked for. The method returns the
        /// list that AddTo gives back.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("SystemClassID");
        }

        /// <summary>
        /// The grid opens sorted by DateOfInquiry in descending order, with 25 rows per page, so
        /// the newest inquiries appear first.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {
                return nameof(DateOfInquiry);
            }
        }

        public override SortDirection GridInitialSortDirection
        {
            get
            {
                return SortDirection.Descending;
            }
        }

        public override int GridInitialPageSize
        {
            get
            {
                return 25;
            }
        }

        /// <summary>
        /// Lists every field loaded for the edit form. These go beyond what the form shows: keys
        /// such as MetaDataGroupID, AdmissionID and UseExistingAdmissionID, the workflow progress
        /// and email flags, and the Created, CreatedBy, Modified and ModifiedBy audit fields.
        /// </summary>
        public override List<string> OverrideEditFormDataFields
        {
            get
            {
                return new List<string>() { "InquiryID", "MetaDataGroupID", "AdmissionID", "InquiryStatus", "DateOfInquiry", "Firstname", "Lastname", "Gender", "DateOfBirth", "MetaData",
                                            "SystemClassID", "InquiryType", "InquiryMethod", "InquiryFor", "ParentWorkflowID", "WorkflowPercentComplete", "HeardAboutID", "HeardAboutOther", "HeardAboutDate", "EmailTargetList", "CanSendEmail", "ClassOfID",
                                            "StudentID", "UseExistingAdmissionID", "AgeAtCutoff", "SuperTermID", "Created", "CreatedBy", "Modified", "ModifiedBy","LacksWorkflowTasks"
                };
            }
        }
    }
}

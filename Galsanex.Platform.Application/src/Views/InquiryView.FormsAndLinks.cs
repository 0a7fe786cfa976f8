/*
 * Builds the form layouts and toolbar links of the inquiry screen: set status, new from template,
 * quick add and a progress bar, plus links to export, edit, email, report and admission screens.
 * Each property getter builds and returns a new configuration object. QuickAddForm starts from
 * NewFromTemplateForm and adjusts the copy it gets. ProgressBarForm shows the markup from
 * ProgressBarTemplate. The link properties are the action names that ChangeGridForm puts on the
 * grid toolbar, in its groups and in its context menu.
 */
namespace Galsanex.Platform.Application.Views
{
	using Galsanex.Common.Admin;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Platform.Application.Reporting;
	using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Inquiries;
	using System;
	using System.Collections.Generic;
	using System.Dynamic;
	using System.Linq;
	using System.Web;

	public partial class InquiryView
	{
        #region Other Forms
        /// <summary>
        /// Layout for the SETSTATUSFORM command. Unlike NewFromTemplateForm, it sets no Size, Label
        /// or IsTransactional, and its only toolbar actions are DoSetStatus and Close.
        /// </summary>
        public LayoutConfiguration SetStatusForm
        {
            get
            {
                // The list shows each inquiry's current status next to its name, so the user can
                // check the old values before DoSetStatus applies the chosen one; both names must
                // stay in DataFields or the template renders empty.
                return new FormConfiguration
                {
                    LayoutCommand = "SETSTATUSFORM",
                    DataFields = new List<string>
                    {
                        "InquiryStatus",
                        "Inquiries",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action( "DoSetStatus"),
                        ToolbarItemConfiguration.Action( "Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("InquiryStatus", "Choose new status"),

                        FieldConfiguration.TemplateField(
                            "The following inquiries will be changed:<br/><ul>{{#each Inquiries}}<li>{{Firstname}} {{Lastname}} ({{InquiryStatus}})</li>{{/each}}</ul>"
                        )
                    }
                };
            }
        }

        /// <summary>
        /// Add form that takes the edit form's data fields and adds the template, question data,
        /// people and class fields. It is an 800 by 600 transactional form with the focus on the
        /// template picker, and Dirty is copied from NewForm, so both forms behave the same when
        /// leaving unsaved changes.
        /// </summary>
        public LayoutConfiguration NewFromTemplateForm
        {
            get
            {
                // A new configuration is built on every get, so QuickAddForm can change its copy
                // without touching this form.
                return new FormConfiguration
                {
                    LayoutCommand = "NEWFROMTEMPLATEFORM",
                    DataFields = base.EditForm.DataFields
                        .AddTo("InquiryTemplateID")
                        .AddTo("MetaData")
                        .AddTo("MetaDataGroupID")
                        .AddTo("People")
                        .AddTo("SystemClassID"),
                    Size = SizeConfiguration.Box(800, 600),
                    IsTransactional = true,
                    LabelWidth = 150,
                    Label = LabelConfiguration.TextOnly("New Inquiry from Template<style type='text/css'>.tw-tabs .tw-view-title .tw-inquiries-going-away{display:inline !important;} .tw-tabs .tw-view-title .tw-breadcrumbs .tw-inquiries-going-away{display:none !important;}</style><span class='tw-inquiries-going-away' style='font-size: 14px;font-weight: normal;display: none'><br /><br /><span class='alert alert-danger' style='display: inline-block;line-height: 20px'><i class='icon-warning red'></i> Advisory: This module is being retired on 03/11/2016 and will no longer be available in JalmeVo after that date. It is being replaced by the new, more powerful Leads module. If you are actively using this old inquiry module and have <strong>not</strong> converted your inquiries to leads, you will need to do so before 3/11/2016. If you have not received the Leads training to learn how to use the new Leads module, please schedule it as soon as possible. If you have questions about any of this, please contact the JalmeVo support staff.</span></span>"),
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action( "SaveFromTemplateAndClose" ),
                        ToolbarItemConfiguration.Action( "SaveFromTemplate" ),
                        ToolbarItemConfiguration.Action( "Close")
                    },
                    FocusPropertyName = "InquiryTemplateID",
                    Dirty = this.NewForm.Dirty,
                    Items = new List<LayoutFieldConfiguration>{
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Auto("InquiryTemplateID", "From Inquiry Template").WithRequired(),
                            FieldConfiguration.DatePicker("DateOfInquiry", "Date of Inquiry", new DatePickerConfiguration()),
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Auto("Firstname"),
                            FieldConfiguration.Auto("Lastname"),
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.DatePicker("DateOfBirth", "Date of Birth", new DatePickerConfiguration()),
                            FieldConfiguration.RadioGroup("Gender", "Gender", new RadioGroupConfiguration { Items = new GenderPickList().GetItems(null) })
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Auto("InquiryFor"),
                            FieldConfiguration.Auto("SuperTermID"),
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryType").Flex(5),
                            FieldConfiguration.Auto("InquiryMethod").Flex(5)
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Picklist("HeardAboutID").Flex(5),
                            FieldConfiguration.Auto("HeardAboutOther").Flex(5)
                        }),
                        SubviewConfiguration.Simple( "Inquiry Questions", typeof(MetaDataGroupDynamicForm), "GRID").WithMap("InquiryID", "ParentID").WithPropertyName("MetaData").WithSize(SizeConfiguration.Anchor95).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "InquiryTemplateID", Type = DataAwareChangeTypeEnum.AnyChange }),
                        SubviewConfiguration.Simple("Add related people", typeof(InquiryJoinView.NiceView), "QUICKADD").WithMap(new ParameterMap { { "InquiryID", "ParentID"}, {"SystemClassID", "ParentSystemClassID"}}).WithSize(SizeConfiguration.Anchor95).WithPropertyName("RelatedPersons")
                    }
                };
            }
        }

        /// <summary>
        /// Variant of NewFromTemplateForm for the QUICKADDFORM command, with renamed labels, a
        /// BatchID field and padding.
        /// </summary>
        public LayoutConfiguration QuickAddForm
        {
            get
            {
                // Starts from the template form and changes only the command, labels and the extra
                // batch field.
                var layout = NewFromTemplateForm;
                // The command has to differ from NEWFROMTEMPLATEFORM, because the command is what
                // tells the two layouts apart.
                layout.LayoutCommand = "QUICKADDFORM";
                // The cast assumes the only item named MetaData is the question subview; any other
                // item type there would make subview null.
                layout.Items.ChangeBy(item => item.PropertyName == "MetaData", item =>
                {
                    // Matching is by the PropertyName set through WithPropertyName("MetaData") on
                    // the question subview in NewFromTemplateForm.
                    var subview = item as SubviewConfiguration;
                    var dac = subview.DataAwareness;
                    // NewFromTemplateForm already uses InquiryTemplateID with AnyChange, so the
                    // question grid still reloads whenever the chosen template changes; only the
                    // property name is written here.
                    dac.PropertyName = "InquiryTemplateID";
                    // Assigning DataAwareness back keeps the change whether it is a class or a
                    // struct.
                    subview.DataAwareness = dac;
                    return subview;
                });
                // Only the label changes; the InquiryMethod field and its binding stay as built in
                // NewFromTemplateForm.
                layout.Items.ChangeBy("InquiryMethod", x =>
                {
                    x.Label = LabelConfiguration.TextOnly("Source of Inquiry");
                    return x;
                });
                // As with InquiryMethod, only the visible text of InquiryType is renamed, to
                // "Inquiry Category".
                layout.Items.ChangeBy("InquiryType", x =>
                {
                    x.Label = LabelConfiguration.TextOnly("Inquiry Category");
                    return x;
                });
                // BatchID is placed ahead of the date of inquiry and added to DataFields below, so
                // its value is loaded and saved with the rest.
                layout.Items.InsertBefore(item => item.PropertyName == "DateOfInquiry", FieldConfiguration.Auto("BatchID"));
                // Without this, the inserted BatchID field would show on the form but its value
                // would not be loaded or saved.
                layout.DataFields.AddTo("BatchID");
                // HeardAboutID and HeardAboutOther back the picklist and text field that come from
                // NewFromTemplateForm's items.
                layout.DataFields.AddTo("HeardAboutID");
                layout.DataFields.AddTo("HeardAboutOther");

                // Padding exists only on FormConfiguration; NewFromTemplateForm always builds one,
                // so this branch always runs here.
                if (layout is FormConfiguration form)
                    form.Padding = 10;

                // Set again after the edits above, so the form opens on the template picker, as
                // NewFromTemplateForm does.
                layout.FocusPropertyName = "InquiryTemplateID";

                return layout;
            }
        }

        /// <summary>
        /// Display-only bar: it follows data changes from the parent and never marks the form
        /// dirty.
        /// </summary>
        public LayoutConfiguration ProgressBarForm
        {
            get
            {
                // Only InquiryID and WorkflowPercentComplete are loaded. The single item names
                // ProgressBarTemplate, the property below that carries the TemplateField
                // attribute, and the parent refreshes it through ListenForDataChanges.
                return new FormConfiguration
                {
                    LayoutCommand = "PROGRESSBARFORM",
                    Unstyled = true,
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        "InquiryID",
                        "WorkflowPercentComplete"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("ProgressBarTemplate")
                    }
                };
            }
        }

        /// <summary>
        /// WorkflowPercentComplete is used both as a CSS width and as text; a value of 40 gives
        /// width:40% and "40% Complete".
        /// </summary>
        [TemplateField]
        public string ProgressBarTemplate
        {
            get
            {
                // The value is inserted as it is, with no rounding or limit; 0 gives an empty bar
                // labelled "0% Complete", and 75 gives a three-quarter bar.
                return
                "<div class=\"tw-progress-bar-wrapper\" >" +
                    "<div class=\"tw-progress-bar-progress-bar\" style=\"width:{{WorkflowPercentComplete}}%\">&nbsp;</div>" +
                    "<div class=\"tw-progress-bar-progress-indicator\">{{WorkflowPercentComplete}}% Complete</div>" +
                "</div>";
            }
        }

        #endregion

        #region Actions
        /// <summary>
        /// Action named Export, which ChangeGridForm puts under "Other Actions". The export is
        /// keyed by InquiryID and labelled "InquiryExport".
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                // Each call gets its own InquiryStandardQuery instance for the list and for the
                // export.
                return ExportMapView.CreateFor(
                     "Export",
                     "InquiryID",
                     LabelConfiguration.TextAndIcon("Export Inquiry Data", "tw-icon-export"),
                     "InquiryExport",
                     new List<Datasources.IGalsanexDatasource> { new Datasources.InquiryStandardQuery() },
                     new Datasources.InquiryStandardQuery()
                );
            }
        }

        /// <summary>
        /// Unlike most links here, it launches Inline rather than in a Window. Its access rule
        /// comes from GetSecureWith for the EDIT command, and it auto-selects the first row when
        /// none is chosen.
        /// </summary>
        public ViewLinkConfiguration AdvancedEdit
        {
            get
            {
                // Opens this same view in EDIT mode inline on the first selected row.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(InquiryView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Advanced Edit", "tw-icon-advanced"),
                    Launch = LaunchConfiguration.Inline,
                    SecureWith = GetSecureWith("EDIT")
                };
            }
        }
        /// <summary>
        /// Used from the list, where several selected inquiries can be emailed at once;
        /// MetaDataGroupID is not passed on to the email view.
        /// </summary>
        public ViewLinkConfiguration InquirySendEmailView
        {
            // Named in ChangeGridForm's "Communicate" group next to the two mailing-label reports.
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(InquirySendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>{ "MetaDataGroupID" },
                    Selection =  SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };
            }
        }
        /// <summary>
        /// Same email view as above, but for single-record screens: it takes the first selected
        /// inquiry only.
        /// </summary>
        public ViewLinkConfiguration EditInquirySendEmailView
        {
            get
            {
                // Same as InquirySendEmailView except for Selection: IsRequiredAndAutoSelectFirst
                // instead of RequiredAndEnableOnWithMulti.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(InquirySendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "MetaDataGroupID" },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };
            }
        }
        /// <summary>
        /// Listed under "Communicate" in ChangeGridForm. The last argument is null, so no parameter
        /// map is passed, unlike WorkflowStepsReport.
        /// </summary>
        public ViewLinkConfiguration InquiryMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("InquiryMailingLabelsReport", typeof(InquiryMailingLabelsReport), "Mailing Labels (one per person)", "tw-icon-mailing-labels", null);
            }
        }
        /// <summary>
        /// Same launch as InquiryMailingLabelsReport with the per-household report type and its own
        /// action name and icon.
        /// </summary>
        public ViewLinkConfiguration InquiryMailingLabelsReportPerHousehold
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("InquiryMailingLabelsReportPerHousehold", typeof(InquiryMailingLabelsReportPerHousehold), "Mailing Labels (one per household)", "tw-icon-household-mailing-labels", null);
            }
        }
        /// <summary>
        /// Uses LaunchReport rather than LaunchReportAllowAll and passes a parameter map, so the
        /// checklist is tied to the inquiry that is passed in.
        /// </summary>
        public ViewLinkConfiguration WorkflowStepsReport
        {
            get
            {
                // The checklist gets the inquiry as its parent, with InquiryID mapped to ParentID
                // and SystemClassID to ParentSystemClassID.
                return ReportActionLibrary.LaunchReport("WorkflowStepsReport", typeof(WorkflowStepsChecklistReport), "Print Checklist", "tw-icon-checklist", new ParameterMap().AddTo("InquiryID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"));
            }
        }
        /// <summary>
        /// This link is what the name EditNice resolves to after ChangeGridForm renames the
        /// built-in Edit button. The grid double-click and the context menu's "Edit" entry also use
        /// it, so renaming this property breaks all three.
        /// </summary>
        public ViewLinkConfiguration EditNice
        {
            get
            {
                // Opens NiceView in its EDIT command in a separate window. RequiredAndEnableOn
                // keeps the button disabled until a row is selected.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(NiceView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Use Nice Form", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens the admission in a window for the first selected inquiry, auto-selecting one when
        /// none is chosen.
        /// </summary>
        public ViewLinkConfiguration ViewAdmission
        {
            get
            {
                // Access is checked against EDIT rights on Admission, not on this view.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AdmissionView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("View Admission", "tw-icon-edit"),
                    SecureWith = new ViewSecurity(typeof(Admission), "EDIT")
                };
            }
        }
        #endregion
    }
}

/*
 * Builds the lead contract screens on a generic CRUD view. It defines three form layouts
 * (splitting a contract, reviewing a finished contract's application and launching an
 * impersonation session), the toolbar actions and links to related views, and changes to the
 * contract grid. Most members are properties that build a new configuration object each time they
 * are read, so no state is shared between them and no call order is needed. Layouts name the data
 * fields they load, then read those fields through {{...}} templates and data-aware show/hide
 * rules when rendered. The grid loads its rows through LeadContract.App.FullSearch, requests extra
 * data fields, and then reshapes the default column list, adding one column only when a client
 * setting is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, Guid>
    {
        #region Layouts

        /// <summary>
        /// Form that divides one contract into two, laid out as two side-by-side containers, one
        /// per resulting contract. Each container holds that contract's percentage, due date,
        /// responsible person and a checkbox group of required signers. Both checkbox groups take
        /// their options from RelatedPersons, showing FullNiceNameAndRelativeTypeTitle and storing
        /// PersonID. Their target properties, SelectedRelatedPersonsFirstContract and
        /// SelectedRelatedPersonsSecondContract, are not in DataFields, so their values are
        /// whatever is ticked in the form. The form is opened with the SPLITFORM command.
        /// </summary>
        public LayoutConfiguration SplitForm
        {
            // The first contract's responsible person is handled by two items tied to
            // HasFirstResponsiblePerson with opposite change types. When it is true, the
            // FirstResponsiblePersonID picker is hidden and a read-only block naming
            // FirstResponsiblePersonName is shown, so an existing assignee is displayed rather
            // than chosen again. The second contract always shows its SecondResponsiblePersonID
            // picker. The second percentage field renders through the template
            // "{{SecondSplitAmount}}%", so 70 displays as 70%. Neither number field sets a
            // minimum; the lower bound of 0 comes only from AllowNegatives being false.
            get
            {
                // Submitting runs SplitAndBack. The form warns that a split cannot be undone. The
                // two percentages are whole numbers from 0 to 100 with no negatives, and the
                // second is normally kept at 100 minus the first by the reaction.
                return new FormConfiguration
                {
                    LayoutCommand = "SPLITFORM",
                    DataFields = new List<string> { "FirstDueDate", "FirstSplitAmount", "FirstResponsiblePersonID", "FirstResponsiblePersonName", "SecondDueDate", 
                        "SecondSplitAmount", "SecondResponsiblePersonID", "DefaultDueDate", "LeadTitle", "RelatedPersons", "HasFirstResponsiblePerson" },
                    Label = LabelConfiguration.TextOnly("Split Contract for {{LeadTitle}}"),
                    Reactions = new List<ReactionConfiguration>
                    {
                        new ReactionConfiguration
                        {
                            // Both percentage fields trigger this reaction, but it only ever
                            // derives the second value from the first. Typing into
                            // SecondSplitAmount while FirstSplitAmount holds a value from 1 to 100
                            // resets the second field to 100 minus the first.
                            Trigger = new ReactionTriggerConfiguration(new[] {"FirstSplitAmount", "SecondSplitAmount" }),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Check Splits", p =>
                            {
                                // An empty or unset first field reads as null, so nothing is
                                // computed until a number is entered.
                                var first = p.GetValueOr<int?>("FirstSplitAmount", null);

                                // The second field is never cleared by this reaction. Clearing
                                // FirstSplitAmount after a value was entered leaves
                                // SecondSplitAmount at the last number computed from it.
                                if (first != null)
                                {
                                    // The try block wraps only the conversion and the range check,
                                    // so it is the only part whose failure is turned into a null
                                    // result.
                                    try
                                    {
                                        // Any conversion failure is caught below and treated the
                                        // same as an out-of-range value.
                                        var firstSplitAmount = Convert.ToInt32(first);

                                        // Only 1 to 100 inclusive produces a result. For example,
                                        // 30 gives 70 and 100 gives 0. A first value of 0 or above
                                        // 100 leaves SecondSplitAmount as it is.
                                        if (firstSplitAmount <= 100 && firstSplitAmount >= 1)
                                        {
                                            // The property name of this anonymous object must
                                            // match the form field it writes to, or the computed
                                            // value is lost.
                                            return new { SecondSplitAmount = 100 - firstSplitAmount };
                                        }
                                    }
                                    catch
                                    {
                                        // Returning null here means no field values are sent back.
                                        return null;
                                    }
                                }

                                // Reached when the first field is empty or its value is 0 or above
                                // 100. In both cases the form keeps whatever is already in
                                // SecondSplitAmount.
                                return null;
                            })
                        }
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SplitAndBack"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h2>Warning: Splitting Contracts CANNOT be undone</h2>"),
                        new Horizontal
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.NumberField("FirstSplitAmount", "Percent Allocated to the First Contract (out of 100)", new NumberFieldConfiguration()
                                {
                                    AllowNegatives = false,
                                    AllowDecimals = false,
                                    MaxValue = 100
                                }).WithCssClass("tw-contract-percent-allocated-edit-form-field tw-contract-percent-allocated-first-contract-edit-form-field"),

                                FieldConfiguration.Auto("FirstDueDate"),

                                FieldConfiguration.Auto("FirstResponsiblePersonID").WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "HasFirstResponsiblePerson",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Hide
                                }),

                                FieldConfiguration.TemplateField("<div class='form-group'>" +
                                                                  "<label class='tw-control-label control-label' data-labeltext-for='tw-id-591'>Assign To Related Person</label>" +
                                                                  "<div class='tw-unused-picklist-wrapper-no-finders'>" +
                                                                      "<div class='select2-container form-control tw-picklist tw-field-picklist-dynamic' style='border: none;padding: 1px 0;'>" +
                                                                          "<a href='javascript:void(0)' onclick='return false;' class='select2-choice select2-default' tabindex='-1'> " +
                                                                              "<span class='select2-chosen' style=' color: BLACK;'>" +
                                                                                  "<strong>{{FirstResponsiblePersonName}}</strong> is already assigned to this contract." +
                                                                              "</span>" +
                                                                          " </a>" +
                                                                      "</div>" +
                                                                  "</div>" +
                                                                "</div>").WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "HasFirstResponsiblePerson",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Show
                                }),


                                new FieldSetConfiguration()
                                {
                                    Label = LabelConfiguration.TextOnly("Required Signatures"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<div>" +
                                                                         "Select related people required to sign the first contract<br />" +
                                                                         "(Note: signatures are always required from anyone who claims a contract in the portal or is assigned as the person responsible for it whether you select them from the list below or not)" +
                                                                         "</div>"),
                                        new CheckboxGroupConfiguration()
                                        {
                                            PropertyName = "SelectedRelatedPersonsFirstContract",
                                            GetItemsFromPropertyName = "RelatedPersons",
                                            GetItemsTextPropertyName = "FullNiceNameAndRelativeTypeTitle",
                                            GetItemsValuePropertyName = "PersonID"
                                        }
                                    }
                                }
                            }),

                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.NumberField("SecondSplitAmount", "Percent Allocated to the Second Contract (out of 100)", new NumberFieldConfiguration()
                                {
                                    AllowNegatives = false,
                                    AllowDecimals = false,
                                    MaxValue = 100
                                }).WithTemplate("{{SecondSplitAmount}}%").WithCssClass("tw-contract-percent-allocated-edit-form-field tw-contract-percent-allocated-second-contract-edit-form-field"),

                                FieldConfiguration.Auto("SecondDueDate"),

                                FieldConfiguration.Auto("SecondResponsiblePersonID"),

                                new FieldSetConfiguration()
                                {
                                    Label = LabelConfiguration.TextOnly("Required Signatures"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<div>" +
                                                                         "Select related people required to sign the second contract<br />" +
                                                                         "(Note: signatures are always required from anyone who claims a contract in the portal or is assigned as the person responsible for it whether you select them from the list below or not)" +
                                                                         "</div>"),
                                        new CheckboxGroupConfiguration()
                                        {
                                            PropertyName = "SelectedRelatedPersonsSecondContract",
                                            GetItemsFromPropertyName = "RelatedPersons",
                                            GetItemsTextPropertyName = "FullNiceNameAndRelativeTypeTitle",
                                            GetItemsValuePropertyName = "PersonID"
                                        }
                                    }
                                }
                            }),
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Read-only layout showing the application behind a finished contract, opened with
        /// FINISHEDCONTRACTFORM and offering PDF download and close, without breadcrumbs. The title
        /// joins the two conditional words with no space between them. With both dates set, the
        /// title reads "CompletedCanceled Application for" followed by the lead's first and last
        /// name. With neither set, it begins with " Application for".
        /// </summary>
        public LayoutConfiguration FinishedContractForm
        {
            // The embedded viewer uses the VIEWFORLOGGEDINEMBED command of
            // MultiPartFormRequestView.NiceView. It and the "no information" message test
            // MultiPartFormInstanceID against the same string "null" with opposite change types,
            // so only one of the two is displayed at a time. Changing the value or the type on one
            // of them without the other can make both appear or neither.
            get
            {
                // The title can say Completed, Canceled, or both, depending on which of
                // CompletedDate and CanceledDate are non-empty.
                return new FormConfiguration
                {
                    LayoutCommand = "FINISHEDCONTRACTFORM",
                    DataFields = new List<string> { "LeadID", "LeadContractID", "LeadFirstname", "LeadLastname",
                                                    "MultiPartFormInstanceID", "CompletedDate","CanceledDate" },
                    NoBreadcrumbs = true,
                    Label = LabelConfiguration.TextOnly("{{#notEmpty CompletedDate}}Completed{{/notEmpty}}{{#notEmpty CanceledDate}}Canceled{{/notEmpty}} Application for {{LeadFirstname}} {{LeadLastname}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.Simple("null", typeof(MultiPartFormRequestView.NiceView), "VIEWFORLOGGEDINEMBED").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Show
                        }),

                        FieldConfiguration.TemplateField("There is no information to view for this Contract.").WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Hide
                        })
                    }
                };
            }
        }
        /// <summary>
        /// Shows a link that opens /portal in a new browser tab, passing the form's SessionID data
        /// field as the SESSION query parameter. The form creates nothing itself. The session ID
        /// has to be present in the data it is loaded with, or the link is built with an empty
        /// SESSION value. Close is the only toolbar action.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm => new FormConfiguration
        {
            LayoutCommand = "LAUNCHIMPERSONATEFORM",
            Label = LabelConfiguration.TextOnly("Impersonation Session Ready"),
            DataFields = new List<string> { "SessionID" },
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
            }
        };

        #endregion

        #region Actions

        /// <summary>
        /// Each row supplies its own target view, command and button title. The same toolbar button
        /// can therefore open different views depending on the selected contract.
        /// </summary>
        public ViewLinkConfiguration TakeAction => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = "ViewNameForAction",
            GetCommandFromPropertyName = "CommandForAction",
            Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),

            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// This works like TakeAction, but reads the signatory-specific properties on each row.
        /// </summary>
        public ViewLinkConfiguration SignatoryAction => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = "ViewNameForSignatoryAction",
            GetCommandFromPropertyName = "CommandForSignatoryAction",
            Label = LabelConfiguration.TextOnly("{{SignatoryButtonTitle}}"),

            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Built by ExportMapView.CreateForWithoutSelectAll with the action name Export and the
        /// export definition LeadContractExportUnofficial. It passes a new LeadContractQuery both
        /// as the only entry in the datasource list and as the final argument. The label pairs
        /// "Export Contracts" with the export icon.
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                // The export is keyed by LeadContractID and offers no select-all, so only
                // explicitly selected contracts are exported.
                return ExportMapView.CreateForWithoutSelectAll("Export", "LeadContractID", LabelConfiguration.TextAndIcon("Export Contracts", "tw-icon-export"), "LeadContractExportUnofficial", new List<IGalsanexDatasource> { new LeadContractQuery() }, new LeadContractQuery());
            }
        }
        /// <summary>
        /// This can only be launched for a single selected contract.
        /// </summary>
        public ViewLinkConfiguration ViewReport => ReportActionLibrary.LaunchReportSingleOnly("ViewReport", typeof(MultiPartFormsReport), "View", null, true);
        #endregion

        #region ViewLinkConfigurations

        /// <summary>
        /// The grid variant allows several contracts to be selected and emailed at once.
        /// </summary>
        public ViewLinkConfiguration LeadContractResponsibleSendEmailView
        {
            get
            {
                // Launch set to Window opens LeadContractResponsibleSendEmailView with its MAIN
                // command as a window rather than in the current view. The multi-select rule lets
                // one launch carry several selected contracts.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(LeadContractResponsibleSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// This auto-selects the first record for single-record screens. ViewMPFForGrid is the grid
        /// counterpart and requires an explicit selection.
        /// </summary>
        public ViewLinkConfiguration ViewMPF
        {
            get
            {
                // Opens the multi-part form viewer with VIEWFORLOGGEDIN. This is the full-screen
                // counterpart of the VIEWFORLOGGEDINEMBED subview that FinishedContractForm
                // embeds. The label uses a <br /> so the button text breaks over two lines.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MultiPartFormRequestView.NiceView),
                    Command = "VIEWFORLOGGEDIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search")
                };
            }
        }

        /// <summary>
        /// Grid version of ViewMPF, using the same target view, command, label and icon. Only the
        /// selection rule differs: the button is enabled once a row is selected instead of
        /// selecting the first record itself. Keep the two properties in step when changing the
        /// target, command or label.
        /// </summary>
        public ViewLinkConfiguration ViewMPFForGrid
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MultiPartFormRequestView.NiceView),
                    Command = "VIEWFORLOGGEDIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Preview<br />(With Links)", "tw-icon-search")
                };
            }
        }


        /// <summary>
        /// The edit-screen variant auto-selects the first record, which is the one being edited,
        /// instead of requiring a multi-selection.
        /// </summary>
        public ViewLinkConfiguration LeadContractResponsibleSendEmailViewForEdit
        {
            get
            {
                // Identical to LeadContractResponsibleSendEmailView except for Selection. The
                // email window opens for the record on screen without the user selecting rows, and
                // it receives only that one record.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(LeadContractResponsibleSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Person Responsible", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// The grid variant allows several contracts to be selected, as with the responsible-person
        /// email.
        /// </summary>
        public ViewLinkConfiguration LeadContractGuardiansSendEmailView
        {
            get
            {
                // Uses the same command, window launch and multi-select rule as
                // LeadContractResponsibleSendEmailView. Only the target view,
                // LeadContractGuardiansSendEmailView, and the label differ.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(LeadContractGuardiansSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// The edit-screen variant auto-selects the first record.
        /// </summary>
        public ViewLinkConfiguration LeadContractGuardiansSendEmailViewForEdit
        {
            get
            {
                // Differs from LeadContractGuardiansSendEmailView only in Selection, so on an edit
                // screen the guardians email opens for the current record directly.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(LeadContractGuardiansSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Email Guardians", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        public ViewLinkConfiguration ViewLead
        {
            get
            {
                // Targets LeadView rather than a contract view and opens it with QUICKVIEW, using
                // the first record that the auto-select rule picks. EditLead below uses the same
                // target and selection rule, changing only the command, label and icon.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "QUICKVIEW",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Lead", "tw-icon-quick-view")
                };
            }
        }

        public ViewLinkConfiguration EditLead
        {
            get
            {
                // Opens LeadView with the EDIT command for the auto-selected record. What that
                // record carries to LeadView is decided by LeadView's EDIT command, not here.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Edit Lead", "tw-icon-editperson")
                };
            }
        }

        /// <summary>
        /// The mail merge is keyed by LeadID, not LeadContractID, so selected contracts are merged
        /// per lead.
        /// </summary>
        public ViewLinkConfiguration MailMerge => new LeadMailMerge().CreateFor("MailMerge", "LeadID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
        #endregion

        #region Grid Configuration

        /// <summary>
        /// Grid rows come from LeadContract.App.FullSearch, not from the default query.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(LeadContract.App), "FullSearch");

        /// <summary>
        /// Each AddTo in the chain appends one name to the incoming list, and the chain's result is
        /// what is returned. The columns CompletedOn, ProgressMode, ReleaseToParents and
        /// MultiPartFormTitle, which AdjustGridColumns adds or moves, are not appended here. Their
        /// data therefore depends on the list passed in.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            // These fields are loaded for every grid row even though most have no column. They are
            // available to row-level logic and templates. CompletedSignaturesStatus, InvoiceStatus
            // and GridName do back columns set up in AdjustGridColumns.
            return DataFields.AddTo("GridName")
                             .AddTo("MultiPartFormID")
                             .AddTo("MultiPartFormInstanceID")
                             .AddTo("PaidInFull")
                             .AddTo("HasInvoice")
                             .AddTo("InvoiceStatus")
                             .AddTo("AmountDue")
                             .AddTo("Overdue")
                             .AddTo("TuitionPaidInFull")
                             .AddTo("TuitionHasInvoice")
                             .AddTo("CompletedSignaturesStatus")
                             .AddTo("ProgramTitle")
                             .AddTo("SuperTermCode");
        }

        /// <summary>
        /// Reshapes the default columns in order. The lead column is rebound from LeadTitle to
        /// GridName, and six columns are removed. CompletedOn goes after DateOfContract, and
        /// ReleaseToParents is reinserted after ResponsiblePersonTitle with the header Released at
        /// width 50. MultiPartFormTitle is appended last at width 200. Both ProgressMode and
        /// CompletedSignaturesStatus are anchored on CompletedOn, and the later insert lands
        /// nearer, so the result is DateOfContract, CompletedOn, Signatures, ProgressMode.
        /// ClientSettingBase&lt;bool, EnableTuitionManagement&gt;.GetValue is called each time the
        /// columns are built.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            Columns
                .ChangePropertyName("LeadTitle", "GridName")
                .RemoveBy("InvoiceTitle")
                .RemoveBy("TuitionInsuranceInvoiceTitle")
                .RemoveBy("MultiPartFormInstanceTitle")
                .RemoveBy("ReleaseToParents")
                .RemoveBy("DueDateOverride")
                .RemoveBy("TuitionInsuranceDueDateOverride")
                .InsertAfter(x => x.PropertyName == "DateOfContract", GridColumnConfiguration.Simple("CompletedOn", 100, "Completed"))
                .InsertAfter(x => x.PropertyName == "CompletedOn", GridColumnConfiguration.Simple("ProgressMode", 100))
                .InsertAfter(x => x.PropertyName == "CompletedOn", GridColumnConfiguration.Simple("CompletedSignaturesStatus", 50, "Signatures"))
                .InsertAfter(x => x.PropertyName == "ResponsiblePersonTitle", GridColumnConfiguration.Simple("ReleaseToParents", 50, "Released"))
                .AddTo(GridColumnConfiguration.Simple("MultiPartFormTitle", 200));

            // InvoiceStatus is also anchored on ResponsiblePersonTitle but is inserted after
            // Released, so when tuition management is on it sits between ResponsiblePersonTitle
            // and Released. Its data field is always requested in AdjustGridDataFields, even when
            // the column is not shown.
            if (ClientSettingBase<bool, EnableTuitionManagement>.GetValue())
                Columns.InsertAfter(x => x.PropertyName == "ResponsiblePersonTitle", GridColumnConfiguration.Simple("InvoiceStatus", 100));

            // A column anchored on a property name that is not in the list, such as
            // ResponsiblePersonTitle or DateOfContract in a trimmed default set, depends on how
            // InsertAfter handles a missing anchor. Check that helper before renaming or removing
            // an anchor column above.
            return Columns;
        }
        #endregion

    }
}

/*
 * Builds four portal form layouts for lead contracts: one for signing a contract, one confirming
 * that signatures were submitted, a grid of the logged-in user's contracts, and one for creating a
 * single or split contract. Each property getter builds a new FormConfiguration on every read.
 * Each one sets a layout command string, the data field names its templates and rules read, its
 * toolbars and a nested tree of items. Visibility is declared through DataAwareChangeConfiguration
 * rules keyed on field values rather than computed here. The getters share no state, so they can
 * be read in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, Data.tw_LeadContract, Guid>
    {
        /// <summary>
        /// Signing layout with three exclusive states. When AlreadySigned is true, only the
        /// completion panel with CompleteText shows. Otherwise, NoneShallPass set to true shows
        /// only IncompleteText. When NoneShallPass is not true, the signing panel shows the
        /// download row, the signature box and the Sign button.
        /// </summary>
        public LayoutConfiguration SignatureViewForPortalForm
        {
            get
            {
                // A fresh instance per read means changes a caller makes to the returned layout do
                // not carry into the next read.
                var layout = new FormConfiguration();

                {
                    // The four layouts here use four different command strings, so this value is
                    // what tells them apart.
                    layout.LayoutCommand = "SIGNATUREVIEWFORPORTALFORM";

                    // Every {{name}} placeholder and every PropertyName used by the rules below
                    // must appear here. For example, {{Firstname}} in the signing text needs
                    // Firstname, and the SignatureChoice rules need SignatureChoice.
                    layout.DataFields = new List<string>()
                    {
                        "RequireSignature"
                        ,"NoneShallPass"
                        ,"IncompleteText"
                        ,"CompleteText"
                        ,"SignatureChoice"
                        ,"ShowSignatureChoice"
                        ,"MultiPartFormInstanceID"
                        ,"LeadContractID"
                        ,"LeadFirstname"
                        ,"LeadLastname"
                        ,"AlreadySigned"
                        ,"Firstname"
                        ,"Lastname"
                    };

                    layout.NoBreadcrumbs = true;
                    // The label is a template, so the lead's name is filled in from LeadFirstname
                    // and LeadLastname, which are listed in DataFields above.
                    layout.Label = LabelConfiguration.TextOnly("Contract for {{LeadFirstname}} {{LeadLastname}}");

                    // The only top action is Close; nothing in this toolbar submits data.
                    layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };

                    // The signature box appears only when RequireSignature is true. Inside it,
                    // ShowSignatureChoice governs only the radio group. The current
                    // SignatureChoice value still decides the rest, so a preset choice applies
                    // even when the group is hidden. With "eSignature", the identity text, the
                    // certification text and the Signature field appear. With "Offline", only the
                    // print-and-send instruction appears. Any other value shows none of them. The
                    // Download Contract button is built identically in the unsigned and completed
                    // panels.
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("{{IncompleteText}}")
                            })
                            .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "NoneShallPass", Value = true, Type = DataAwareChangeTypeEnum.Visible })

                            ,ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                {
                                    FieldConfiguration.TemplateField("Your signature is required before this contract can be completed.").WithCssClass("tw-mpf-final-form-completion-statement")
                                    ,FieldConfiguration.TemplateField("Click the button below to download and review the contract form before signing.").WithCssClass("tw-mpf-final-form-completion-statement")
                                    ,FieldConfiguration
                                        .Button("DownloadOfficialCopy")
                                        .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                        .WithLabel(LabelConfiguration.TextAndIcon("Download Contract","tw-icon-clouddownload"))
                                })

                                ,new BoxFormConfiguration()
                                {
                                    DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "RequireSignature", Value = true, Type = DataAwareChangeTypeEnum.Visible }
                                    ,Label = LabelConfiguration.TextOnly("Signature Required")

                                    ,Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.RadioGroup("SignatureChoice", "Choose how you wish to sign", new RadioGroupConfiguration()
                                        {
                                            Items = new List<PickListItem>()
                                            {
                                                new PickListItem("eSignature","eSignature")
                                                ,new PickListItem("Offline","Offline")
                                            }
                                        })
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ShowSignatureChoice", Type = DataAwareChangeTypeEnum.Visible, Value = true })

                                        ,FieldConfiguration.TemplateField("<p style='font-size: 18px;'>You are logged in and signing as <span style='font-weight: bold; font-size: 24px'>{{Firstname}} {{Lastname}}</span>. Please enter correct signature below.<br />Other guardians must log in on their own account to sign.</p>")
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SignatureChoice", Value = "eSignature", Type = DataAwareChangeTypeEnum.Visible })
                                        ,FieldConfiguration.TemplateField("By my signature below, I certify that I have reviewed the contract (available by clicking the 'Download Contract' button above) and that the information provided on and in connection with this contract is true, accurate and complete. I also certify that I have reviewed all policies set forth in this contract and agree to them.")
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SignatureChoice", Value = "eSignature", Type = DataAwareChangeTypeEnum.Visible })
                                        ,FieldConfiguration.Auto("Signature")
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SignatureChoice", Value = "eSignature", Type = DataAwareChangeTypeEnum.Visible })

                                        ,FieldConfiguration.TemplateField("<p>AFTER clicking the 'Complete' button, please download and print the contract and send a signed copy to the school.</p>")
                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SignatureChoice", Value = "Offline", Type = DataAwareChangeTypeEnum.Visible })
                                    }
                                }

                                ,FieldConfiguration.TemplateField("<br/>")
                                ,FieldConfiguration.Button("Sign")
                            })
                            .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "NoneShallPass", Value = true, Type = DataAwareChangeTypeEnum.NotVisible })
                        })
                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AlreadySigned", Value = true, Type = DataAwareChangeTypeEnum.NotVisible })

                        ,ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                        {
                            new Fast.Horizontal(new Fast.Fields.Horizontal()
                            {
                                FieldConfiguration.TemplateField("{{CompleteText}}")
                                ,FieldConfiguration.TemplateField("Click the button below to download the official copy of the contract.").WithCssClass("tw-mpf-final-form-completion-statement")
                                ,FieldConfiguration
                                    .Button("DownloadOfficialCopy")
                                    .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                    .WithLabel(LabelConfiguration.TextAndIcon("Download Contract","tw-icon-clouddownload"))
                            })
                        })
                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "AlreadySigned", Value = true, Type = DataAwareChangeTypeEnum.Visible })
                    };
                }

                // Returns the fully populated layout; no field of it is left to be set by the
                // caller.
                return layout;

            }
        }

        
        /// <summary>
        /// Confirmation layout shown after signing, holding only a success message and a Download
        /// Contract button.
        /// </summary>
        public LayoutConfiguration DoneForm
        {
            get
            {
                // A new configuration is built per read, as in the other getters.
                var layout = new FormConfiguration();

                {
                    // Only the two identifiers are listed, because no item here uses a {{}}
                    // placeholder or a data-aware rule.
                    layout.DataFields = new List<string>()
                    {
                        "LeadContractID"
                        , "MultiPartFormInstanceID"
                    };
                    // This command string is not used by any other layout here.
                    layout.LayoutCommand = "DONEFORM";
                    // Breadcrumbs are turned off, as in the signing layout.
                    layout.NoBreadcrumbs = true;

                    // This layout uses CloseAndRefresh where the signing and create layouts use
                    // Close.
                    layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("CloseAndRefresh") };

                    // The download button repeats the configuration used in the signing layout:
                    // same command name, same IsRequiredAndAutoSelectFirst selection and same
                    // label and icon.
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Your signatures has been submitted successfully!")

                        ,new Fast.Horizontal(new Fast.Fields.Horizontal()
                        {
                            FieldConfiguration
                                .Button("DownloadOfficialCopy")
                                .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                .WithLabel(LabelConfiguration.TextAndIcon("Download Contract","tw-icon-clouddownload"))
                        })
                    };
                }

                return layout;

            }
        }

        /// <summary>
        /// Paged grid titled "My Contracts", one row per contract, with per-row action buttons
        /// whose state comes from row data.
        /// </summary>
        public LayoutConfiguration ForLoggedInForm
        {
            get
            {
                // Built fresh per read like the other layouts.
                var layout = new FormConfiguration();

                {
                    layout.LayoutCommand = "FORLOGGEDINFORM";

                    // Besides the displayed columns, this lists the titles and read-only flags
                    // that the column rules below read. These include AppButtonTitle with
                    // AppButtonReadOnly, SignatoryButtonTitle with SignatoryButtonReadOnly, and
                    // LabelForDownload with DownloadButtonReadOnly.
                    layout.DataFields = new List<string>()
                    {
                        "LeadID"
                        , "LeadContractID"
                        , "GridName"
                        , "DateOfContract"
                        , "AppButtonTitle"
                        , "CompletedDate"
                        , "CanceledDate"
                        , "ViewNameForAction"
                        , "CommandForAction"
                        , "AppButtonReadOnly"
                        , "DownloadButtonReadOnly"
                        , "DueDateOverride"
                        , "DueDateOverrideDisplay"
                        , "LabelForDownload"
                        , "MultiPartFormInstanceID"
                        , "SignatoryButtonTitle"
                        , "SignatoryButtonReadOnly"
                        , "ViewNameForSignatoryAction"
                        , "CommandForSignatoryAction"
                        , "ProgramTitle"
                        , "SuperTermCode"
                    };

                    // This is a fixed label with no placeholders, unlike the signing and create
                    // layouts.
                    layout.Label = LabelConfiguration.TextOnly("My Contracts");

                    // This is the only layout in this class that sets ListenForDataChanges.
                    layout.ListenForDataChanges = true;

                    // Set to null explicitly rather than left unassigned, so this layout carries
                    // no top actions.
                    layout.TopToolbar = null;

                    // There is a single grid item and no surrounding container.
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // HideCheckmarks is set because the row actions are buttons rather
                            // than a multi-row selection. Each of the Status, Signature and
                            // Download columns has a ReadonlyButTitled rule. When its flag is
                            // true, the column shows the title template's text read-only. For
                            // example, SignatoryButtonReadOnly true shows {{SignatoryButtonTitle}}
                            // in place of an active Signature action. DueDateOverride has width 0,
                            // while DueDateOverrideDisplay shows at width 45, and both use the
                            // heading "Due Date".
                            HideCheckmarks = true
                            , ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("GridName", 100)
                                , GridColumnConfiguration.Simple("ProgramTitle", 50, "Program")
                                , GridColumnConfiguration.Simple("SuperTermCode", 25, "Year")
                                ,GridColumnConfiguration.Simple("TakeAction", 115, "Status")
                                    .WithDataAwareChanges(new DataAwareChangeConfiguration() { PropertyName = "AppButtonReadOnly", Value = true, Type = DataAwareChangeTypeEnum.ReadonlyButTitled, TitleTemplate = "{{AppButtonTitle}}" })
                                ,GridColumnConfiguration.Simple("SignatoryAction", 115, "Signature")
                                    .WithDataAwareChanges(new DataAwareChangeConfiguration() { PropertyName = "SignatoryButtonReadOnly", Value = true, Type = DataAwareChangeTypeEnum.ReadonlyButTitled, TitleTemplate = "{{SignatoryButtonTitle}}" })
                                ,GridColumnConfiguration.Simple("DownloadInGrid", 115, "Download")
                                    .WithDataAwareChanges(new DataAwareChangeConfiguration() { PropertyName = "DownloadButtonReadOnly", Value = true, Type = DataAwareChangeTypeEnum.ReadonlyButTitled, TitleTemplate = "{{LabelForDownload}}" })
                                ,GridColumnConfiguration.Simple("DateOfContract", 45, "Date of Contract")
                                ,GridColumnConfiguration.Simple("DueDateOverride", 0, "Due Date")
                                ,GridColumnConfiguration.Simple("DueDateOverrideDisplay", 45, "Due Date")
                                ,GridColumnConfiguration.Simple("CompletedDate", 45, "Completed On")
                            }
                        }
                    };

                    // Paging is turned on in the bottom toolbar, so contracts are listed page by
                    // page.
                    layout.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn };


                }

                return layout;

            }
        }

        /// <summary>
        /// Create layout that makes one contract or splits a lead's contract into two percentage
        /// shares. Each share has its own due date, its own responsible person and its own set of
        /// required signers.
        /// </summary>
        public LayoutConfiguration CreateForm
        {
            get
            {
                // Built fresh per read, like the other layouts.
                var layout = new FormConfiguration();

                {
                    // This command string is not used by any other layout here.
                    layout.LayoutCommand = "CREATEFORM";

                    // RelatedPersons supplies the rows for every checkbox group below, and
                    // LeadTitle fills the label. SingleOrSplitChoice drives the visibility of the
                    // two branches.
                    layout.DataFields = new List<string>()
                    {
                        "SingleOrSplitChoice"
                        ,"SingleDueDate"
                        ,"FirstDueDate"
                        ,"FirstSplitAmount"
                        ,"FirstResponsiblePersonID"
                        ,"SecondDueDate"
                        ,"SecondSplitAmount"
                        ,"SecondResponsiblePersonID"
                        ,"DefaultDueDate"
                        ,"LeadTitle"
                        ,"RelatedPersons"
                        ,"LeadID"
                        ,"HasFirstResponsiblePerson"
                    };

                    // {{LeadTitle}} is filled from the LeadTitle value listed in DataFields.
                    layout.Label = LabelConfiguration.TextOnly("Create Contract for {{LeadTitle}}");

                    // There is one reaction, and it keeps the two split percentages summing to
                    // 100.
                    layout.Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                            // The trigger names both split fields, yet the lambda reads only
                            // FirstSplitAmount. So whichever field fires, SecondSplitAmount is
                            // recomputed from the first field's value.
                            Trigger = new ReactionTriggerConfiguration("FirstSplitAmount", "SecondSplitAmount")
                            ,ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Check Splits", p =>
                            {
                                // This is the FIRST SPLIT AMOUNT ... and the second is always the inverse ... so
                                // paste theme together and be sure they equal! :)
                                var firstSplitAmount = p.GetValueOr<int?>("FirstSplitAmount", null);

                                // Null means the first amount is missing or unreadable as an int,
                                // and then the method falls through to returning null.
                                if(firstSplitAmount != null)
                                {
                                    // Any exception in the conversion is swallowed by the empty
                                    // catch, and execution reaches the null return below.
                                    try
                                    {
                                        // The nullable value is converted to a plain int before
                                        // the range check.
                                        var firstSplitAmountAsInt = Convert.ToInt32(firstSplitAmount);

                                        // Only 1 to 100 inclusive are accepted. For example, 0,
                                        // 101 or any negative value skips the update.
                                        if (firstSplitAmountAsInt <= 100 && firstSplitAmountAsInt >= 1)
                                        {
                                            // This yields the complement. For example, 30 gives
                                            // 70, 100 gives 0 and 1 gives 99. The anonymous
                                            // object's property name must match the
                                            // SecondSplitAmount field.
                                            return new { SecondSplitAmount = 100 - firstSplitAmountAsInt };
                                        }
                                    }
                                    catch { }
                                }

                                // This is reached for a null amount, an out-of-range amount or a
                                // failed conversion. No new value is produced for
                                // SecondSplitAmount.
                                return null;
                            })
                        }
                    };

                    // There are two create actions and Close. CreateAndBack and CreateAndContinue
                    // differ only in their action names here.
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("CreateAndBack")
                        , ToolbarItemConfiguration.Action("CreateAndContinue")
                        , ToolbarItemConfiguration.Action("Close")
                    };

                    // Passing null gets the pick list's items with no row context. The visibility
                    // rules below compare the choice against "Single" and "Split", so those must
                    // be the values these items carry for either branch to appear.
                    var singleOrSplitList = new LeadContractSingleOrSplitPickList().GetItems(null);

                    // The Single branch and the first half of the Split branch both bind their
                    // checkbox group to SelectedRelatedPersonsFirstContract. The second half binds
                    // to SelectedRelatedPersonsSecondContract. All three groups take their rows
                    // from RelatedPersons, using FullNiceNameAndRelativeTypeTitle as text and
                    // PersonID as value. Both number fields reject negatives and decimals and cap
                    // at 100. The second one displays with a trailing percent sign through its
                    // template.
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.RadioGroup("SingleOrSplitChoice", "Single or Split Contract?", new RadioGroupConfiguration() { Items = singleOrSplitList })
                        ,ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("SingleDueDate")

                            ,new FieldSetConfiguration()
                            {
                                Label = LabelConfiguration.TextOnly("Required Signatures")
                                ,Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("<div>Select related people required to sign the contract</div>")
                                    , new CheckboxGroupConfiguration()
                                    {
                                        PropertyName = "SelectedRelatedPersonsFirstContract"
                                        , GetItemsFromPropertyName = "RelatedPersons"
                                        , GetItemsTextPropertyName = "FullNiceNameAndRelativeTypeTitle"
                                        , GetItemsValuePropertyName = "PersonID"
                                    }
                                }
                            }
                        })
                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SingleOrSplitChoice", Type = DataAwareChangeTypeEnum.Visible, Value = "Single" })

                        ,new Fast.Horizontal(new Fast.Fields.Horizontal()
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.NumberField("FirstSplitAmount", "Percent Allocated to the First Contract (out of 100)", new NumberFieldConfiguration() { AllowNegatives = false, AllowDecimals = false, MaxValue = 100 })
                                    .WithCssClass("tw-contract-percent-allocated-edit-form-field tw-contract-percent-allocated-first-contract-edit-form-field")
                                ,FieldConfiguration.Auto("FirstDueDate")
                                ,FieldConfiguration.Auto("FirstResponsiblePersonID")

                                ,new FieldSetConfiguration()
                                {
                                    Label = LabelConfiguration.TextOnly("Required Signatures")
                                    ,Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("<div>Select related people required to sign the first contract<br />(Note: signatures are always required from anyone who claims a contract in the portal or is assigned as the person responsible for it whether you select them from the list below or not)</div>")
                                        , new CheckboxGroupConfiguration()
                                        {
                                            PropertyName = "SelectedRelatedPersonsFirstContract"
                                            , GetItemsFromPropertyName = "RelatedPersons"
                                            , GetItemsTextPropertyName = "FullNiceNameAndRelativeTypeTitle"
                                            , GetItemsValuePropertyName = "PersonID"
                                        }
                                    }
                                }
                            })
                            ,ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.NumberField("SecondSplitAmount", "Percent Allocated to the Second Contract (out of 100)", new NumberFieldConfiguration() { AllowNegatives = false, AllowDecimals = false, MaxValue = 100 })
                                    .WithTemplate("{{SecondSplitAmount}}%")
                                    .WithCssClass("tw-contract-percent-allocated-edit-form-field tw-contract-percent-allocated-second-contract-edit-form-field")
                                ,FieldConfiguration.Auto("SecondDueDate")
                                ,FieldConfiguration.Auto("SecondResponsiblePersonID")

                                ,new FieldSetConfiguration()
                                {
                                    Label = LabelConfiguration.TextOnly("Required Signatures")
                                    ,Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("<div>Select related people required to sign the second contract<br />(Note: signatures are always required from anyone who claims a contract in the portal or is assigned as the person responsible for it whether you select them from the list below or not)</div>")
                                        , new CheckboxGroupConfiguration()
                                        {
                                            PropertyName = "SelectedRelatedPersonsSecondContract"
                                            , GetItemsFromPropertyName = "RelatedPersons"
                                            , GetItemsTextPropertyName = "FullNiceNameAndRelativeTypeTitle"
                                            , GetItemsValuePropertyName = "PersonID"
                                        }
                                    }
                                }
                            })
                        })
                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SingleOrSplitChoice", Type = DataAwareChangeTypeEnum.Visible, Value = "Split" })
                    };
                }

                return layout;

            }
        }
    }
}

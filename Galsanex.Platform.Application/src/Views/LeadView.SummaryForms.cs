/*
 * Builds three declarative layouts for a lead's summary tabs: enrollment, inquiry and application,
 * and contract. Each getter creates a new FormConfiguration on every call, gives it the same
 * command string as its LayoutCommand attribute, lists the data fields it reads and turns on
 * ListenForDataChanges. Nested boxes, containers, buttons and template text get their visibility
 * from DataAwareChangeConfiguration rules keyed on those fields. A Show rule and a Hide rule on
 * the same field and value make two items either/or alternatives. Buttons and toolbar actions are
 * only named commands such as "Reenroll" or "DownloadAsPdf", and no state is shared between the
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Galsanex.Platform.Application.Data.tw_Lead, Guid>
    {


        /// <summary>
        /// The attribute string and the LayoutCommand value set in the getter are the same literal,
        /// "ENROLLMENTSUMMARYFORM". Changing one without the other leaves them out of step.
        /// </summary>
        [LayoutCommand("ENROLLMENTSUMMARYFORM")]
        public LayoutConfiguration EnrollmentSummaryForm
        {
            // Builds a fresh configuration on each read, so callers never share or mutate one
            // another's layout objects.
            get
            {
                // The templates and rules below read AdmissionID, ThingName, HasProspects and
                // CanAdmitOrEnroll. All four are in this DataFields list, so any new field a rule
                // or template refers to belongs here too.
                Galsanex.Common.Admin.Views.FormConfiguration _trakk = new Galsanex.Common.Admin.Views.FormConfiguration { LayoutCommand = "ENROLLMENTSUMMARYFORM", DataFields = new List<string> { "LeadID", "CurrentStatusFull", "AdmissionID", "EnrollmentID", "CanAdmitOrEnroll", "ThingName", "ReenrollmentFromLeadID", "HasProspects" }, ListenForDataChanges = true };
                // Both boxes carry the label "Admission Information" and hinge on CanAdmitOrEnroll
                // = true: the first uses Show and the second uses Hide, so only one of them
                // appears. Inside the first box, the Reenroll button is hidden and the prospect
                // note is shown when HasProspects is true, so they swap places. For example,
                // CanAdmitOrEnroll true, AdmissionID set and HasProspects false gives the admitted
                // image, "This {ThingName} has been Admitted." and the Create Re-enrollment
                // Prospect button.
                _trakk.Items = new List<LayoutFieldConfiguration>() { new BoxFormConfiguration() { Label = LabelConfiguration.TextOnly("Admission Information"), CssClass = "tw-leads-enrollment-admit-tab",
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField(@"{{#empty AdmissionID}}{{ThingName}} is not yet admitted.{{/empty}}
                                                                   {{#notEmpty AdmissionID}}<img src=""https://assets.example/Assets/Images/admitted.png"" /> This {{ThingName}} has been Admitted.{{/notEmpty}}"),
                    ContainerConfiguration.SimpleContainer( Common.Admin.Views.SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Button("Reenroll", LabelConfiguration.TextAndIcon("<span>Create<br />Re-enrollment Prospect</span>", "tw-icon-map")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasProspects", Value = true, Type = DataAwareChangeTypeEnum.Hide}) }).WithCssClass("tw-leads-enrollment-admit-buttons-wrapper"),
                        FieldConfiguration.TemplateField(@"This Lead has a Re-enrollment Prospect created from it.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasProspects", Value = true, Type = DataAwareChangeTypeEnum.Show })
                    }, DataAwareness = new DataAwareChangeConfiguration("CanAdmitOrEnroll", true, DataAwareChangeTypeEnum.Show)
                    },
                
                new BoxFormConfiguration() { Label = LabelConfiguration.TextOnly("Admission Information"), Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("This Lead cannot be Admitted or Enrolled until it is in the <b>Enrollment</b> Phase.") }, 
                        DataAwareness = new DataAwareChangeConfiguration("CanAdmitOrEnroll", true, DataAwareChangeTypeEnum.Hide) }

                };
                // Returned as LayoutConfiguration, so callers see only the base type even though a
                // FormConfiguration was built.
                return _trakk;
            }
        }


        /// <summary>
        /// Command string for the inquiry and application summary, matched by LayoutCommand in the
        /// getter below.
        /// </summary>
        [LayoutCommand("INFOSUMMARYFORM")]
        public LayoutConfiguration InfoSummaryForm
        {
            // Each read returns a newly built FormConfiguration with one notice and two phase
            // boxes.
            get
            {
                ParameterMap map = new ParameterMap("LeadID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
                // UseInquiryPhase and UseApplicationPhase drive both the top notice and the box
                // visibility, while LeadInquiryID and LeadApplicationID choose between create and
                // edit controls inside each box.
                Galsanex.Common.Admin.Views.FormConfiguration _trakk = new Galsanex.Common.Admin.Views.FormConfiguration { LayoutCommand = "INFOSUMMARYFORM", DataFields = new List<string> { "LeadID", "CurrentStatusFull", "LeadInquiryID", "LeadApplicationID", "UseInquiryPhase", "UseApplicationPhase", "UseContractPhase", "ThingName", "SystemClassID" }, ListenForDataChanges = true };

                // The nested unless blocks print the notice only when both phase flags are falsy.
                // Each box appears only when its phase flag is true. Inside a box, the override
                // button is shown while the record's ID equals "null", and the edit button is
                // hidden in that same case. Both buttons send the same command ("OneInquiry" or
                // "OneApplication") and differ only in label. For example, UseInquiryPhase false,
                // UseApplicationPhase true and LeadApplicationID set give no notice and no inquiry
                // box. The application box then shows EDIT APPLICATION and CHANGE APPLICATION
                // FORM, because ChangeApplication is hidden only when no application exists.
                _trakk.Items = new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField(@"{{#unless UseInquiryPhase}}{{#unless UseApplicationPhase}}Inquiry and Application phases are not used on this lead.{{/unless}}{{/unless}}"),
                new BoxFormConfiguration() { Label = LabelConfiguration.TextOnly("Inquiry Information"), 
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField(
                        
                        @"{{#empty LeadInquiryID}}{{ThingName}} does not have an inquiry yet.  Move into the inquiry phase or override.{{/empty}}
                                                                   {{#notEmpty LeadInquiryID}}<img src=""https://assets.example/Assets/Images/inquiry.png"" /> This {{ThingName}} has an Inquiry attached.{{/notEmpty}}")
                    , FieldConfiguration.Button("OneInquiry", LabelConfiguration.Html("<b>Click Here to Override</b>")).WithQuickTip("Normally, an inquiry is created during the inquiry phase of a lead. However, you can manually override and create an inquiry at any time you prefer. Note: if you create an inquiry manually by using the override, the lead will NOT be moved into inquiry phase or the phase that follows automatically. You must still progress through all phases normally.)").WithDataAwareness(new DataAwareChangeConfiguration("LeadInquiryID", "null", DataAwareChangeTypeEnum.Show)),
                        FieldConfiguration.Button("OneInquiry", LabelConfiguration.Html("<span>EDIT INQUIRY...</span>")).WithDataAwareness(new DataAwareChangeConfiguration("LeadInquiryID", "null", DataAwareChangeTypeEnum.Hide))
                    }
                    ,
                    DataAwareness = new DataAwareChangeConfiguration("UseInquiryPhase", true, DataAwareChangeTypeEnum.Show)
                },
                    new BoxFormConfiguration() { Label = LabelConfiguration.TextOnly("Application Information"), 
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField(
                        
                        @"{{#empty LeadApplicationID}}{{ThingName}} does not have an Application yet.  Move into the Application phase or override.{{/empty}}
                                                                   {{#notEmpty LeadApplicationID}}<img src=""https://assets.example/Assets/Images/application.png"" /> This {{ThingName}} has an Application attached.{{/notEmpty}}")
                        , FieldConfiguration.Button("OneApplication", LabelConfiguration.Html("<b>Click Here to Send Online Application</b>")).WithQuickTip("Normally, an application is created during the application phase of a lead. However, you can manually override and create an application at any time you prefer. Note: if you create an application manually by using the override, the lead will NOT be moved into application phase or the phase that follows automatically. You must still progress through all phases normally.").WithDataAwareness(new DataAwareChangeConfiguration("LeadApplicationID", "null", DataAwareChangeTypeEnum.Show)),
                        FieldConfiguration.Button("OneApplication", LabelConfiguration.Html("<span>EDIT APPLICATION...</span>")).WithDataAwareness(new DataAwareChangeConfiguration("LeadApplicationID", "null", DataAwareChangeTypeEnum.Hide)),
                        FieldConfiguration.Button("ChangeApplication", LabelConfiguration.Html("<br><span>CHANGE APPLICATION FORM...</span>")).WithDataAwareness(new DataAwareChangeConfiguration("LeadApplicationID", "null", DataAwareChangeTypeEnum.Hide))
                    }
                    ,
                    DataAwareness = new DataAwareChangeConfiguration("UseApplicationPhase", true, DataAwareChangeTypeEnum.Show)
                    }
                 };
               // Same return pattern as the other forms: a new configuration per property read.
               return _trakk;
            } 
        }
        /// <summary>
        /// Command string for the contract summary, repeated in LayoutCommand inside the getter.
        /// </summary>
        [LayoutCommand("CONTRACTSUMMARYFORM")]
        public LayoutConfiguration ContractSummaryForm
        {
            // Builds a toolbar plus one contract box whose inner controls depend on up to two
            // contracts on the lead.
            get
            {
                // Renames LeadID to ParentID and SystemClassID to ParentSystemClassID. It is
                // handed to the LeadContractLineItemView subview below, so that view receives this
                // lead's values under parent-named keys.
                ParameterMap map = new ParameterMap("LeadID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
                // The four toolbar actions come in two pairs, one pair per contract. Each pair
                // maps FirstMultiPartFormInstanceID or SecondMultiPartFormInstanceID onto the
                // single MultiPartFormInstanceID parameter, so the same two action names serve
                // both contracts. Each item is hidden while its source ID equals "null", so a lead
                // with no second form instance shows only the first pair.
                Galsanex.Common.Admin.Views.FormConfiguration _trakk = new Galsanex.Common.Admin.Views.FormConfiguration { LayoutCommand = "CONTRACTSUMMARYFORM", DataFields = new List<string> { "LeadID", "CurrentStatusFull", "LeadInquiryID", "LeadApplicationID", "LeadContractID", "SecondLeadContractID", "UseInquiryPhase", "UseApplicationPhase", "UseContractPhase", "ThingName", "SystemClassID", "LeadContractReleasedToParents", "SecondLeadContractReleasedToParents", "LeadContractResponsiblePersonTitle", "SecondLeadContractResponsiblePersonTitle", "FirstMultiPartFormInstanceID", "SecondMultiPartFormInstanceID", "EligibleForContractSplit", "FirstContractSigned", "FirstContractHasInvoice", "HasTwoContracts" }, ListenForDataChanges = true, CssClass = "tw-lead-view-contracts-subview-wrapper", TopToolbar = new List<ToolbarItemConfiguration> {
                    ToolbarItemConfiguration.Action("DownloadOfficialCopy").WithMap(new ParameterMap("FirstMultiPartFormInstanceID", "MultiPartFormInstanceID")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "FirstMultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}).WithLabel(LabelConfiguration.TextAndIcon("Download Official Cop&#121; of First Contract", "tw-icon-clouddownload")),
                ToolbarItemConfiguration.Action("DownloadAsPdf").WithMap(new ParameterMap("FirstMultiPartFormInstanceID", "MultiPartFormInstanceID")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "FirstMultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}).WithLabel(LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121; of First Contract", "tw-icon-download")),
                ToolbarItemConfiguration.Action("DownloadOfficialCopy").WithMap(new ParameterMap("SecondMultiPartFormInstanceID", "MultiPartFormInstanceID")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "SecondMultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}).WithLabel(LabelConfiguration.TextAndIcon("Download Official Cop&#121; of Second Contract", "tw-icon-clouddownload")),
                ToolbarItemConfiguration.Action("DownloadAsPdf").WithMap(new ParameterMap("SecondMultiPartFormInstanceID", "MultiPartFormInstanceID")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "SecondMultiPartFormInstanceID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}).WithLabel(LabelConfiguration.TextAndIcon("Download Unofficial Cop&#121; of Second Contract", "tw-icon-download")) } };

                // The box appears only when UseContractPhase is true, and the trailing notice uses
                // Hide on the same rule as its alternative. When LeadContractID equals "null",
                // Create Contract shows, while the collapsed line-item fieldset and the whole
                // horizontal row hide. In the row, the second contract's column hides without a
                // SecondLeadContractID. The split container shows only when
                // EligibleForContractSplit is "true", and inside it FirstContractSigned swaps the
                // Split button for the already-signed text. The last container hides once
                // HasTwoContracts is "true". For example, one unsigned, eligible contract with no
                // invoice shows Split and neither explanation, the invoice note staying hidden
                // while FirstContractHasInvoice is "false".
                _trakk.Items = new List<LayoutFieldConfiguration>() {
                new BoxFormConfiguration() { Label = LabelConfiguration.TextOnly("Contract Information"), 
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField(
                        
                        @"{{#empty LeadContractID}}{{ThingName}} does not have a Contract yet.{{/empty}}
                                                                   {{#notEmpty LeadContractID}}<img src=""https://assets.example/Assets/Images/contract.png"" /> This {{ThingName}} has a Contract attached.{{/notEmpty}}")
                    , FieldConfiguration.Button("CreateContract", LabelConfiguration.Html("Create Contract..")).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LeadContractID", Value = "null", Type = DataAwareChangeTypeEnum.Show}),
                        new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Contract Items"), Items = new List<LayoutFieldConfiguration>() { 
                            SubviewConfiguration.Simple("null", typeof(LeadContractLineItemView), "FORPARENT", "FORLEADFORM").WithMap(map)
                            }, Collapsed = true, Collapsible = true, DataAwareness = new DataAwareChangeConfiguration { PropertyName = "LeadContractID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}},
                        new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal {
                            ContainerConfiguration.SimpleContainer(Common.Admin.Views.SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.Button("EditFirstContract", LabelConfiguration.Html("[Edit Contract]")),
                            FieldConfiguration.TemplateField(@"{{#if LeadContractReleasedToParents}}(Contract is released to parents){{/if}}
                                                                              {{#unless LeadContractReleasedToParents}}(Contract is NOT released to parents){{/unless}}
                                                                                {{#empty LeadContractResponsiblePersonTitle}}Contract has NOT been claimed yet.{{/empty}}
                                                                                {{#notEmpty LeadContractResponsiblePersonTitle}}Contract claimed by {{LeadContractResponsiblePersonTitle}}.{{/notEmpty}}
                                                                                ") }).WithCssClass("tw-lead-contract-summary-first-contract tw-width-auto"),
                            ContainerConfiguration.SimpleContainer(Common.Admin.Views.SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.Button("EditSecondContract", LabelConfiguration.Html("[Edit Second Contract]")).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "SecondLeadContractID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}),
                            FieldConfiguration.TemplateField(@"{{#if SecondLeadContractReleasedToParents}}(Contract is released to parents){{/if}}
                                                                                {{#unless SecondLeadContractReleasedToParents}}(Contract is NOT released to parents){{/unless}}
                                                                                {{#empty SecondLeadContractResponsiblePersonTitle}}Contract has NOT been claimed yet.{{/empty}}
                                                                                {{#notEmpty SecondLeadContractResponsiblePersonTitle}}Contract claimed by {{SecondLeadContractResponsiblePersonTitle}}.{{/notEmpty}}
                                                                                ").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "SecondLeadContractID", Value = "null", Type = DataAwareChangeTypeEnum.Hide}) }).WithCssClass("tw-lead-contract-summary-second-contract tw-width-auto"),
                    ContainerConfiguration.SimpleContainer(Common.Admin.Views.SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.Button("SplitContract", LabelConfiguration.Html("[Split this Contract]")).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FirstContractSigned", Value = "true", Type = DataAwareChangeTypeEnum.Hide}), 
                                FieldConfiguration.TemplateField("<em>Contract cannot be split. Contract has already been signed.").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FirstContractSigned", Value = "true", Type = DataAwareChangeTypeEnum.Show}) }).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "EligibleForContractSplit", Value = "true", Type = DataAwareChangeTypeEnum.Show}),
                    ContainerConfiguration.SimpleContainer(Common.Admin.Views.SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.TemplateField("<em>Contract cannot be split. Contracts can only be split if (a) the lead has a minimum of 2 guardians, (b) nobody has signed the contract yet, and (c) no invoice has been attached yet.").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "EligibleForContractSplit", Value = "true", Type = DataAwareChangeTypeEnum.Hide}),
                            FieldConfiguration.TemplateField(@"<br />NOTE:This contract has an invoice.").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "FirstContractHasInvoice", Value = "false", Type = DataAwareChangeTypeEnum.Hide}) }).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "HasTwoContracts", Value = "true", Type = DataAwareChangeTypeEnum.Hide})
                   }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LeadContractID", Value = "null", Type = DataAwareChangeTypeEnum.Hide})
                   
                    }, DataAwareness = new DataAwareChangeConfiguration("UseContractPhase", true, DataAwareChangeTypeEnum.Show)
                },
                FieldConfiguration.TemplateField("This Lead's workflow does not use the Contract Phase. (see the Phases Ribbon above)").WithDataAwareness(new DataAwareChangeConfiguration("UseContractPhase", true, DataAwareChangeTypeEnum.Hide))
                };
                // Returns the configuration with its toolbar and items fully attached; nothing
                // else is set after this point.
                return _trakk;
            } 
        }
    }
}

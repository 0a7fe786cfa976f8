/*
 * Declares the lead screen's status-change form, its read-only quick-summary form, and the links
 * that open other views for the selected leads. The status form reads its data-field names from
 * the lead record. Two reactions recompute flags on the server when a status is picked, and the
 * form's items read those flags to enable or disable fields. Every other property is a getter that
 * builds a new configuration on each read, naming a target view, a command, a selection rule and,
 * for most, a label. Changing an object returned by one read does not affect later reads.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using static Galsanex.Common.Admin.Views.Fast.Fields.Template;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid>
    {
        /// <summary>
        /// Status-change dialog for one lead. It works as a chain: choosing a status runs
        /// StatusChoiceChanged, whose flags decide whether CancelRemaining, Reason and
        /// NextLeadStatusID can be edited. Choosing a next status then runs
        /// NextLeadStatusIDChanged, which decides whether CancelRemainingNext can be edited.
        /// </summary>
        public LayoutConfiguration ManageStatusForm
        {
            get
            {
                // Names used in {{...}} placeholders and in data-awareness conditions must appear
                // in the data fields or come back from a reaction. Otherwise the label, templates
                // and enable/visibility switches have no value to read. The status date and note
                // are edited in two steps: clicking the template sets doEditDate or doEditNote to
                // "On", and only then is the matching input enabled. The status-date row, the
                // status radio list and SetNewStatus show while the lead is not in a failed status
                // (Lead.App gives a failed lead no choices); Reactivate is enabled only in one.
                // The current-status box takes its CSS class from LastStatusTypeClass, as
                // tw-last-status-{{LastStatusTypeClass}}.
                return new FormConfiguration()
                    .WithLayoutCommand("MANAGESTATUSFORM")
                    .WithDataFields("PrimaryKeyID",
                        "LastStatusPhaseTitle", "LastStatusTitle", "LastStatusType", "LastStatusTypeClass","StatusChoiceID", "NextLeadStatusID", "Note",
                        "IsCompletedOrSkipped", "IsCompletedOrSkippedNext",
                        "ShowNextNext", "InFailedStatus", "Firstname", "Lastname", "ChoicePhaseTitle","ChoicePhaseTitleNext", "LeadStatusChoices",
                        "Reason", "StatusDate", "doEditDate", "doEditNote", "ThingName", "CancelRemaining", "CancelRemainingNext")
                    .WithListenForDataChanges(true)
                    .WithTopToolbar(ToolbarItemConfiguration.Action("Close"))
                    .WithCssClass("tw-current-and-available-statuses-wrapper")
                    .WithLabel(LabelConfiguration.TextOnly("Change Status for {{ThingName}}: {{Firstname}} {{Lastname}}"))
                    .WithItems(
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                            FieldConfiguration.TemplateField(@"<div class=""col-xs-12 col-sm-3"">
										                            <div class=""widget-box"">
											                            <div class=""widget-header"">
												                            <h5 class=""widget-title smaller"">Current Phase</h5>
                                                                        </div>
                                                                        <div class=""widget-body"">
												                            <div class=""widget-main padding-6"">
													                            <div class=""alert tw-current-phase-alert""> {{LastStatusPhaseTitle}} </div>
												                            </div>
											                            </div>
                                                                    </div>
                                                                </div>
                                                                <div class=""col-xs-12 col-sm-3"">
										                            <div class=""widget-box widget-color-dark light-border tw-last-status-{{LastStatusTypeClass}}"">
											                            <div class=""widget-header"">
												                            <h5 class=""widget-title smaller"">Current Status</h5>
                                                                        </div>
                                                                        <div class=""widget-body"">
												                            <div class=""widget-main padding-6"">
													                            <div class=""alert tw-last-status-alert""> {{LastStatusTitle}} </div>
												                            </div>
											                            </div>
                                                                    </div>
                                                                </div>")
                            .WithCssClass("tw-current-phases")
                        ),
                        new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3),
                                Galsanex.Common.Admin.Views.Fast.Fields.Template.Clickable("doEditDate", "On", true, "StatusDate", @"{{#notEmpty StatusDate}}Status Date: {{StatusDate}}{{/notEmpty}}{{#empty StatusDate}}<span style=""cursor: pointer;color: #999;"">Click to Change Status Date..</span>{{/empty}}<br/>").WithCssClass("tw-current-status-date"),
                                FieldConfiguration.Auto("StatusDate").WithDataAwareness(DataAwareChangeTypeEnum.Enable, "doEditDate", "On")
                            )
                        }).WithDataAwareness(DataAwareChangeTypeEnum.Visibility, "InFailedStatus", false),
                        new RadioGroupConfiguration("StatusChoiceID")
                            .WithGetItemsFromPropertyName("LeadStatusChoices")
                            .WithLabel(LabelConfiguration.TextOnly("Available \"{{ChoicePhaseTitle}} Phase\" Statuses:"))
                            .WithVertical(false)
                            .WithDataAwareness(DataAwareChangeTypeEnum.Visibility,"InFailedStatus", false),
                        FieldConfiguration.Auto("Reason").WithDataAwareness(DataAwareChangeTypeEnum.Enable,"HasReasons", true),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                Galsanex.Common.Admin.Views.Fast.Fields.Template.Clickable("doEditNote", "On", true, "Note", @"{{#empty Note}}<span class=""tw-current-status-add-note"">Click to Add Note..</span>{{/empty}}").WithSize(SizeConfiguration.FlexValue(9)),
                                FieldConfiguration.Auto("Note").WithDataAwareness(DataAwareChangeTypeEnum.Enable, "doEditNote", "On")
                        ),
                        FieldConfiguration.CheckBox("CancelRemaining").WithDataAwareness(DataAwareChangeTypeEnum.Enable, "IsCompletedOrSkipped", true),
                        FieldConfiguration.Auto("NextLeadStatusID").WithDataAwareness(DataAwareChangeTypeEnum.Enable, "NextNextPhase", true).WithDontAddLabel().WithCssClass("tw-next-lead-status-wrapper"),
                        FieldConfiguration.CheckBox("CancelRemainingNext").WithDataAwareness(DataAwareChangeTypeEnum.Enable, "IsCompletedOrSkippedNext", true),
                        FieldConfiguration.Button("SetNewStatus").WithDataAwareness(DataAwareChangeTypeEnum.Visibility, "InFailedStatus", false),
                        FieldConfiguration.Button("Reactivate").WithDataAwareness(DataAwareChangeTypeEnum.Enable,"InFailedStatus", true)
                    ).WithReactions(
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration("StatusChoiceID"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("StatusChoiceChanged", p =>
                            {
                                // GetValueOr returns the null fallback when the key has no value,
                                // so a cleared radio group arrives here as null.
                                var statusChoiceID = p.GetValueOr<Guid?>("StatusChoiceID", null);
                                // The lead key is read from PrimaryKeyID first and from LeadID
                                // only when PrimaryKeyID has no value. This lets the reaction run
                                // whichever of the two names the caller supplies.
                                var pkid = p.GetValueOr<Guid?>("PrimaryKeyID", p.GetValueOr<Guid?>("LeadID", null));
                                // With no status or no lead there is nothing to look up, so the
                                // lambda returns null instead of a flags object. The flag fields
                                // then get no new values from this call.
                                if (statusChoiceID == null || pkid == null) return null;
                                // The full status record is needed here for two things: its type
                                // title, used for the finish check, and its phase ID, used for the
                                // phase comparison below.
                                var choice = LeadStatus.App.GetFull(statusChoiceID.Value);
                                // isFinish drives two outputs. It becomes IsCompletedOrSkipped,
                                // which enables the CancelRemaining checkbox, and it is also one
                                // of the two conditions for NextNextPhase.
                                var isFinish = LeadStatusType.App.IsCompletedOrSkippedType(choice.LeadStatusTypeTitle);
                                // Reasons are looked up by the chosen status ID. The second
                                // argument is passed as null.
                                var reasons = LeadStatusReason.App.GetByLeadStatusID(statusChoiceID.Value, null);
                                // Both a null result and an empty list count as "no reasons", so
                                // HasReasons is false and the Reason field stays disabled.
                                var hasReasons = reasons != null && reasons.Count > 0;

                                // Finds the phase that follows the lead's current one. This is the
                                // phase whose statuses the NextLeadStatusID field would offer.
                                var nextPhase = LeadPhase.App.GetNextPhaseForLead(pkid.Value);
                                // If the chosen status already belongs to that next phase, the
                                // lead is moving into it, so the phase after it is fetched
                                // instead. Example: the lead is in phase A and B follows. Choosing
                                // a status in B replaces nextPhase with the phase after B, or with
                                // null when B is the last phase.
                                if (nextPhase != null && choice.LeadPhaseID == nextPhase.LeadPhaseID)
                                    nextPhase = LeadPhase.App.GetNextNextPhaseForLead(pkid.Value);

                                // NextNextPhase is true only when a further phase exists and the
                                // chosen status is a completed-or-skipped type. Example: a
                                // completed status in B with phase C after it gives true, and
                                // NextLeadStatusID becomes editable. The same status with no phase
                                // after B gives false.
                                return new { IsCompletedOrSkipped = isFinish, HasReasons = hasReasons, NextNextPhase = nextPhase != null && isFinish };
                            })
                        },
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration("NextLeadStatusID"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("NextLeadStatusIDChanged", p =>
                            {
                                // Same read pattern as the first reaction, but for the second-step
                                // status picker.
                                var nextStatus = p.GetValueOr<Guid?>("NextLeadStatusID", null);
                                // The lead key goes through the same PrimaryKeyID-then-LeadID
                                // fallback. Here it is only checked for null and is not used in
                                // any lookup.
                                var pkid = p.GetValueOr<Guid?>("PrimaryKeyID", p.GetValueOr<Guid?>("LeadID", null));
                                // A cleared next status, or a missing lead, returns null, so
                                // IsCompletedOrSkippedNext is not recalculated.
                                if (nextStatus == null || pkid == null) return null;
                                // Only the status type title matters in this reaction; the phase
                                // of the next status is not checked.
                                var choice = LeadStatus.App.GetFull(nextStatus.Value);
                                // The same finish test as the first reaction, applied to the
                                // second status. A completed-or-skipped next status enables
                                // CancelRemainingNext.
                                var isFinish = LeadStatusType.App.IsCompletedOrSkippedType(choice.LeadStatusTypeTitle);

                                // Only IsCompletedOrSkippedNext is returned. IsCompletedOrSkipped,
                                // HasReasons and NextNextPhase keep whatever the first reaction
                                // last set.
                                return new { IsCompletedOrSkippedNext = isFinish };
                            })
                        }
                    );
            }
        }

        /// <summary>
        /// A compact, read-only lead summary. It has no reactions, top toolbar, label or
        /// data-awareness conditions. Its data fields hold notes, dates, the heard-about title and
        /// picture data for the template to show. The nested containers rebuild the widget-box,
        /// widget-header, widget-body and widget-main markup as CSS classes instead of an inline
        /// HTML string.
        /// </summary>
        public LayoutConfiguration LeadSummaryQuickViewForm
        {
            get
            {
                // The inner template field is given the name LeadSummaryQuickViewTemplate rather
                // than inline markup like the one in the status form. Its fields must still be
                // listed in WithDataFields so the template has values to read.
                return new FormConfiguration().WithLayoutCommand("LEADSUMMARYQUICKVIEWFORM")
                .WithDataFields("RelatedPeople", "RelatedPeopleNotes", "InquiryNotes", "ApplicationNotes", "ContractNotes", "Gender", "DateOfBirth", "DateOfLead", "HeardAboutTitle", "HtmlNote", "LeadNotes", "PictureData", "ApplicationCompletedOn", "ContractCompletedOn")
                    .WithItems(
                        new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    FieldConfiguration.TemplateField("<div>Lead Mini Summary</div>")
                                ).WithCssClass("widget-header"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                        FieldConfiguration.TemplateField("LeadSummaryQuickViewTemplate")
                                    ).WithCssClass("widget-main clearfix")
                                ).WithCssClass("widget-body")
                            ).WithCssClass("widget-box")
                        })
                    );
            }
        }

        /// <summary>
        /// Opens the user-code view in a window for one or more selected leads. The label shows it
        /// as sending a signup link.
        /// </summary>
        public ViewLinkConfiguration GenerateUserCodesForLeads {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(PersonUserCodeView),
                    Command = "GenerateUserCodesForLeads",
                    Label = LabelConfiguration.TextAndIcon("Send Signup Link", "tw-icon-sendnow"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Opens the admission view with the ADMITLEAD command and ADMITLEADFORM layout. A lead
        /// must be selected, and the first row is selected automatically.
        /// </summary>
        public ViewLinkConfiguration AdmitLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AdmissionView),
                    Command = "ADMITLEAD",
                    LayoutCommand = "ADMITLEADFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Admit Lead", "tw-icon-advanced")
                };
            }
        }

        /// <summary>
        /// Uses the same target view and selection rule as AdmitLead. Only the command, the layout
        /// command and the label differ.
        /// </summary>
        public ViewLinkConfiguration ReAdmitLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AdmissionView),
                    Command = "READMIT",
                    LayoutCommand = "READMITFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Re-Admit Lead", "tw-icon-advanced")
                };
            }
        }

        /// <summary>
        /// Passes the selected leads to the contract view under BULKCREATECONTRACTS.
        /// Multi-selection is allowed, but at least one lead is required.
        /// </summary>
        public ViewLinkConfiguration BulkCreateContracts
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadContractView),
                    Command = "BULKCREATECONTRACTS",
                    Label = LabelConfiguration.TextAndIcon("Create Contracts", "tw-icon-advanced"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Multi-selection link into the join view between form instances and people, under
        /// BULKADDREQUIREDSIGNATURESFORLEADS.
        /// </summary>
        public ViewLinkConfiguration BulkAddRequiredSignaturesForLeads {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(MultiPartFormInstanceJoinPersonView),
                    Command = "BULKADDREQUIREDSIGNATURESFORLEADS",
                    Label = LabelConfiguration.TextAndIcon("Add Required Signatures to Contracts", "tw-icon-advanced"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Multi-selection link into the contract line-item view, under BULKADDLINEITEMSTOLEADS.
        /// </summary>
        public ViewLinkConfiguration BulkAddLineItemsToLeads {
            get {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadContractLineItemView),
                    Command = "BULKADDLINEITEMSTOLEADS",
                    Label = LabelConfiguration.TextAndIcon("Add Contract Line Items", "tw-icon-advanced"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Virtual, so a derived view can swap in its own export. Rows are keyed by LeadID, and two
        /// datasources, LeadStandardQuery and LeadQuery, are offered under the "LeadExport" name. A
        /// separate new LeadStandardQuery instance is passed as the final argument.
        /// </summary>
        public virtual ViewLinkConfiguration Export
        {
            get
            {
                return ExportMapView.CreateFor("Export", "LeadID", LabelConfiguration.TextAndIcon("Export Lead Data", "tw-icon-export"), "LeadExport", new List<IGalsanexDatasource> { new LeadStandardQuery(), new LeadQuery() }, new LeadStandardQuery());
            }
        }

        /// <summary>
        /// Email link for lead lists. Several leads may be selected, and MetaDataGroupID is listed
        /// in IgnoreParameters for the opened view.
        /// </summary>
        public virtual ViewLinkConfiguration LeadSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(LeadSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "MetaDataGroupID" },
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Matches LeadSendEmailView in every setting except selection. This one auto-selects the
        /// first lead instead of allowing several, which fits a screen where a single lead is open.
        /// </summary>
        public virtual ViewLinkConfiguration LeadSendEmailViewFromEdit {
            get {
                return new ViewLinkConfiguration {
                    Command = "MAIN",
                    ViewName = typeof(LeadSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "MetaDataGroupID" },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// The export link is built by a LeadMailMerge instance instead of a static factory, keyed
        /// by LeadID.
        /// </summary>
        public ViewLinkConfiguration MailMerge
        {
            get
            {
                return new LeadMailMerge().CreateFor("MailMerge", "LeadID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        /// <summary>
        /// No label is set, so this link relies on whatever default the link type supplies. It
        /// opens the admission view in EDIT mode for the single selected lead.
        /// </summary>
        public ViewLinkConfiguration EditAdmission
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AdmissionView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Same pattern as EditAdmission, but it targets the enrollment view.
        /// </summary>
        public ViewLinkConfiguration EditEnrollment
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(EnrollmentView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Opens a single inquiry through the ONE command, with the first row selected
        /// automatically.
        /// </summary>
        public ViewLinkConfiguration OneInquiry {
            get {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadInquiryView),
                    Command = "ONE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Grid variant of OneInquiry. It requires a selection but does not auto-select, and its
        /// label is an HTML image tag, so a row shows a small 16px icon instead of text.
        /// </summary>
        public ViewLinkConfiguration OneInquiryForGrid {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(LeadInquiryView),
                    Command = "ONE",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly(@"<img title=""View Inquiry"" src=""https://s3.amazonaws.com/JalmeVo/Assets/Images/inquiry.png"" style=""width:16px"" />")
                };
            }
        }

        /// <summary>
        /// Opens a single application through the ONE command, with the first row selected
        /// automatically.
        /// </summary>
        public ViewLinkConfiguration OneApplication
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadApplicationView),
                    Command = "ONE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Targets the same application view as OneApplication but sends the ChangeApplication
        /// command.
        /// </summary>
        public ViewLinkConfiguration ChangeApplication
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadApplicationView),
                    Command = "ChangeApplication",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Grid variant of OneApplication. Like OneInquiryForGrid, it needs a selection without
        /// auto-selecting and uses a 16px image tag as its label.
        /// </summary>
        public ViewLinkConfiguration OneApplicationForGrid {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(LeadApplicationView),
                    Command = "ONE",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly(@"<img title=""View Application"" src=""https://s3.amazonaws.com/JalmeVo/Assets/Images/application.png"" style=""width:16px"" />")
                };
            }
        }

    }
}

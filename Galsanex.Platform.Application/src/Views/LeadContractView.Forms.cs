/*
 * Builds five form layouts for the lead contract view: changing a lead's contract form, moving a
 * contract to another lead, showing contract progress, creating contracts for many leads in bulk,
 * and filling out a contract in the portal. Each property getter creates a new FormConfiguration
 * on every read and sets a command string, the data fields it binds, toolbar actions and a list of
 * items. The items are mostly double-brace templates, plus automatic fields, buttons and
 * containers. Conditional helpers such as notEmpty, equal, gt, if and unless choose which markup
 * appears for the current record. The properties share no state and can be read in any order.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View class that derives from a base CRUDview
    /// Specializes on LeadContract CRUD tasks.
    /// </summary>
	public partial class LeadContractView : CrudViewBaseSimple<LeadContract, LeadContract.Full, LeadContract.App, tw_LeadContract, Guid>
	{

        /// <summary>
        /// Gets the form for changing the contract form of the lead.
        /// </summary>
        /// <value>The change lead contract form.</value>
        public LayoutConfiguration ChangeLeadContractForm
        {
            // Nothing is cached: each read returns a separate layout object, so a caller that
            // changes the result does not affect later reads.
            get
            {
                // The object is built as a FormConfiguration but returned through the
                // LayoutConfiguration type that the property declares.
                FormConfiguration layout =
                    new FormConfiguration();
                // Every form in this view carries its own command string; this one matches the
                // property name exactly, while others in the view are written in upper case.
                layout.LayoutCommand = "ChangeLeadContractForm";
                // Every name the template and fields below use appears in this list. That covers
                // CurrentlySelectedLeadContractMultiPartFormID and each placeholder, including
                // LeadNotes, whose entries the template reads FullDisplay from. A new placeholder
                // should therefore be listed here as well.
                layout.DataFields = new List<string>
                    {
                        "CurrentlySelectedLeadContractMultiPartFormID",
                        "LeadID",
                        "LeadFirstname",
                        "LeadLastname",
                        "RelatedPeople",
                        "RelatedPeopleNotes",
                        "LeadQuestions",
						"ContractQuestions",
						"ContractNotes",
                        "Firstname",
                        "Lastname",
                        "Gender",
                        "DateOfBirth",
                        "DateOfLead",
                        "SuperTermTitle",
                        "ProgramTitle",
                        "LastStatusPhaseTitle",
                        "LastStatusTitle",
                        "HtmlNote",
                        "LeadNotes",
                        "PictureData"
                    };
                // Close is the only toolbar action; the change itself runs from the
                // DoChangeLeadContract button in the items.
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                // The items run in order: a collapsible lead summary, a heading, an automatic
                // field for the chosen multi-part form, and the button that applies it. Each
                // summary line is wrapped in notEmpty, so a blank value drops its whole line
                // rather than printing a bare label. For example, an empty DateOfBirth removes the
                // "Date of Birth:" row. The Lead Notes block appears only when LeadNotes has
                // entries and prints one line per entry.
                layout.Items = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.TemplateField(@"<h1>{{Firstname}} {{Lastname}}</h1>
                                <div class=""tw-quickview-quickinfo-and-picture-wrapper"">
							    <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded "">
								    <legend>Lead Information&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
								    {{#notEmpty PictureData}}<div class=""tw-quickview-picture tw-uploaded-picture""><img src=""{{PictureData}}"" /></div>{{/notEmpty}}
                                        <div class='tw-quickview-quickinfo' style='float: left;'>
										    {{#notEmpty DateOfLead}}<div>Date of Lead: {{date DateOfLead ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty SuperTermTitle}}<div>Academic Year Inquiring About: {{SuperTermTitle}}</div>{{/notEmpty}}
										    {{#notEmpty ProgramTitle}}<div>Program Inquiring About: {{ProgramTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusPhaseTitle}}<div>Current Phase: {{LastStatusPhaseTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusTitle}}<div>Current Status: {{LastStatusTitle}}</div>{{/notEmpty}}
										    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty HtmlNote}}<div>Html Note: {{HtmlNote}}</div>{{/notEmpty}}
                                            {{#notEmpty LeadNotes}}
                                            <div>Lead Notes:</div>
                                            {{#each LeadNotes}}
                                                <div>{{FullDisplay}}</div>
                                            {{/each}}
                                            {{/notEmpty}}
									    </div>
								    </fieldset>
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->"),
                    FieldConfiguration.TemplateField(@"<h2>Change contract form for this lead.</h2>"),
                    FieldConfiguration.Auto("CurrentlySelectedLeadContractMultiPartFormID"),
                    FieldConfiguration.Button("DoChangeLeadContract")
                };
                // The layout goes back fully populated; the getter does no data lookup of its own.
                return layout;
            }
        }

		/// <summary>
		/// Gets the form for moving the contract to a different lead.
		/// </summary>
		/// <value>The move contract form.</value>
		public LayoutConfiguration MoveContractForm
		{
			// Like the other getters, this one builds a new layout on each read.
			get
			{
				// The form follows the same pattern as ChangeLeadContractForm: a summary header, a
				// prompt, one input and one action button.
				FormConfiguration layout =
					new FormConfiguration();
				// This command string, like ChangeLeadContractForm, uses the property's own name
				// and casing.
				layout.LayoutCommand = "MoveContractForm";
				// This list is wider than the change form's. It adds NewLeadID for the target lead
				// and the enquiry, application, heard-about, SEVIS, lead source and family type
				// fields that this summary shows.
				layout.DataFields = new List<string>
					{
						"LeadID",
                        "NewLeadID",
                        "LeadFirstname",
                        "LeadLastname",
                        "LeadID",
                        "RelatedPeople",
                        "RelatedPeopleNotes",
                        "LeadQuestions",
                        "RelatedLeads",
                        "InquiryQuestions",
                        "InquiryNotes",
                        "ApplicationQuestions",
                        "ApplicationNotes",
						"ContractQuestions",
						"ContractNotes",
                        "Firstname",
                        "Lastname",
                        "Gender",
                        "DateOfBirth",
                        "DateOfLead",
                        "HeardAboutTitle",
                        "HeardAboutOther",
                        "HeardAboutDate",
                        "SuperTermTitle",
                        "ProgramTitle",
                        "IsSEVIS",
                        "LeadSource",
                        "LastStatusPhaseTitle",
                        "LastStatusTitle",
                        "FamilyType",
                        "HtmlNote",
                        "LeadNotes",
                        "PictureData"
					};
				// Close is again the only toolbar action; the move is started by the
				// DoMoveContract button at the end of the items.
				layout.TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("Close")
					};
				// The summary starts with the same markup as the change form, then adds more
				// lines, so shared lines should be edited in both places. IsSEVIS uses if rather
				// than notEmpty, so the line shows only when the value is truthy and always reads
				// "Yes". The items end with an automatic field bound to NewLeadID and the
				// DoMoveContract button.
				layout.Items = new List<LayoutFieldConfiguration> {
					FieldConfiguration.TemplateField(@"<h1>{{Firstname}} {{Lastname}}</h1>
                                <div class=""tw-quickview-quickinfo-and-picture-wrapper"">
							    <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded "">
								    <legend>Lead Information&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
								    {{#notEmpty PictureData}}<div class=""tw-quickview-picture tw-uploaded-picture""><img src=""{{PictureData}}"" /></div>{{/notEmpty}}
                                        <div class='tw-quickview-quickinfo' style='float: left;'>
										    {{#notEmpty DateOfLead}}<div>Date of Lead: {{date DateOfLead ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty SuperTermTitle}}<div>Academic Year Inquiring About: {{SuperTermTitle}}</div>{{/notEmpty}}
										    {{#notEmpty ProgramTitle}}<div>Program Inquiring About: {{ProgramTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusPhaseTitle}}<div>Current Phase: {{LastStatusPhaseTitle}}</div>{{/notEmpty}}
										    {{#notEmpty LastStatusTitle}}<div>Current Status: {{LastStatusTitle}}</div>{{/notEmpty}}
										    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
										    {{#if IsSEVIS}}<div>Is SEVIS: Yes</div>{{/if}}
										    {{#notEmpty FamilyType}}<div>Family Type: {{FamilyType}}</div>{{/notEmpty}}
										    {{#notEmpty LeadSource}}<div>Lead Source: {{LeadSource}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutTitle}}<div>Heard About: {{HeardAboutTitle}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutOther}}<div>Heard About Other: {{HeardAboutOther}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutDate}}<div>Heard About Date: {{date HeardAboutDate ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty HtmlNote}}<div>Html Note: {{HtmlNote}}</div>{{/notEmpty}}
                                            {{#notEmpty LeadNotes}}
                                            <div>Lead Notes:</div>
                                            {{#each LeadNotes}}
                                                <div>{{FullDisplay}}</div>
                                            {{/each}}
                                            {{/notEmpty}}
									    </div>
								    </fieldset>
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->"),
					FieldConfiguration.TemplateField(@"<h3>Move this contract to a different lead.</h3>"),
                    FieldConfiguration.Auto("NewLeadID"),
					FieldConfiguration.Button("DoMoveContract")
				};
				// The caller gets the move layout with NewLeadID as its only editable field.
				return layout;
			}
		}

        /// <summary>
        /// Gets the form showing the progress of the contract.
        /// </summary>
        /// <value>The progress form.</value>
		public LayoutConfiguration ProgressForm
        {
            // This getter also creates a new layout per read; it has no toolbar and no label.
            get
            {
                // The whole progress display is one template driven by the flags and counts listed
                // below, with a Refresh button in front of it.
                FormConfiguration layout =
                    new FormConfiguration();
                // The command string here is written in upper case, unlike the property name.
                layout.LayoutCommand = "PROGRESSFORM";
                // Besides the progress fields, the list carries LeadContractID so the template can
                // put it into the Reset action's parameters. It also carries HasNoPayment and
                // TuitionHasInvoice, which decide whether a reset is offered.
                layout.DataFields = new List<string>
                    {
                        "LeadContractID",
                        "ResponsiblePersonName", "ProgressMode", "CompletedOn", "Signature", "SignatureDate",
                        "HasNoPayment", "CanceledOn", "StartedOn",
                        "CompletedSignaturesStatus",
                        "OfflineSignatureVerifiedCount",
                        "OfflineSignatureCount",
                        "eSignatureCount",
                        "eSignatureCompletedCount",
                        "OfflineRequiresVerification",
                        "HasSavedPDFFile",
                        "TuitionHasInvoice"
                    };
                // Of the five forms in this view, only this one sets ListenForDataChanges.
                layout.ListenForDataChanges = true;
                // The template first reports the official copy by pairing HasSavedPDFFile with
                // Signature. That gives three messages; a missing copy with an empty signature
                // prints nothing. ProgressMode then selects one line from None, Started, Completed
                // and Canceled, and any other value prints no progress line. Counts are worded by
                // singular and plural checks. For example, eSignatureCount 2 with
                // eSignatureCompletedCount 1 renders "2 are eSignatures (1 is completed)." Any
                // offline signature adds a dagger to the summary line and one of two verification
                // notes, picked by OfflineRequiresVerification. The Completed block handles each
                // HasNoPayment and TuitionHasInvoice pair; only "no payment, no invoice" shows the
                // Reset action, which carries LeadContractID.
                layout.Items = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Button("Refresh"),
                    FieldConfiguration.TemplateField(@"
                            {{#equal HasSavedPDFFile true}}{{#notEmpty Signature}}<p>Contract has been filled out, and <span style='color: green; font-weight: bold'>Has 'Official' Copy</span> for download.</p>{{/notEmpty}}{{/equal}}
                            {{#equal HasSavedPDFFile false}}{{#notEmpty Signature}}<p>Contract has been filled out, but <span style='color: red; font-weight: bold'>Has No 'Official' Copy</span> for download.</p>{{/notEmpty}}{{/equal}}
                            {{#equal HasSavedPDFFile true}}{{#empty Signature}}<p><em><span style='color: red; font-weight: bold'>ERROR: Official copy exists but instance signature is empty. Please contact support@vendor.example immediately!!!</p></span></em>{{/empty}}{{/equal}}

                            <div>
                            {{#notEmpty ResponsiblePersonName}}Claimed by {{ResponsiblePersonName}}.{{/notEmpty}}
                            {{#empty ResponsiblePersonName}}The contract has not been claimed yet.{{/empty}}
                            </div>

                            <div>
                            {{#equal ProgressMode 'None'}}Not started.{{/equal}}
                            {{#equal ProgressMode 'Started'}}Started on {{date StartedOn 'mm/dd/Y'}}.{{/equal}}
                            {{#equal ProgressMode 'Completed'}}
                                <div>
                                    <em style='color: blue'>Completed on {{date CompletedOn 'mm/dd/Y'}}</em>.
                                </div>
                                <div>
                                    Responsible Person Signature: {{#empty Signature}}None.{{/empty}}{{#notEmpty Signature}}{{Signature}}{{/notEmpty}}
                                </div>
                                <div>
                                    Responsible Person Signed Date: {{#empty SignatureDate}}See Required Signatures Tab{{/empty}}{{#notEmpty SignatureDate}}{{date SignatureDate 'mm/dd/Y'}}{{/notEmpty}}
                                </div>
                            {{/equal}}
                            {{#equal ProgressMode 'Canceled'}}Canceled on {{date CanceledOn 'mm/dd/Y'}}.{{/equal}}
                            {{#notEmpty CompletedSignaturesStatus}}<br /><div>
                                <span style='width: 145px; display: inline-block'>All Required Signatures: </span>{{CompletedSignaturesStatus}} completed.{{#gt OfflineSignatureCount 0}}<sup style='font-size: 10px;'>†</sup>{{/gt}}<br />
                                {{#gt eSignatureCount 0}}<span style='width: 15px; display: inline-block'></span>{{eSignatureCount}} {{#equal eSignatureCount '1'}}is an{{/equal}}{{#gt eSignatureCount 1}}are{{/gt}} eSignature{{#gt eSignatureCount 1}}s{{/gt}}{{#gt eSignatureCompletedCount 0}} ({{eSignatureCompletedCount}} {{#equal eSignatureCompletedCount '1'}}is{{/equal}}{{#gt eSignatureCompletedCount 1}}are{{/gt}} completed){{/gt}}.<br />{{/gt}}
                                {{#gt OfflineSignatureCount 0}}<span style='width: 15px; display: inline-block'></span>{{OfflineSignatureCount}} signature{{#gt OfflineSignatureCount 1}}s{{/gt}} {{#equal OfflineSignatureCount '1'}}is{{/equal}}{{#gt OfflineSignatureCount 1}}are{{/gt}} offline{{#gt OfflineSignatureVerifiedCount 0}} ({{OfflineSignatureVerifiedCount}} {{#equal OfflineSignatureVerifiedCount '1'}}is{{/equal}}{{#gt OfflineSignatureVerifiedCount 1}}are{{/gt}} verified){{/gt}}.<br />{{/gt}}
                                {{#gt OfflineSignatureCount 0}}{{#if OfflineRequiresVerification}}<span style='width: 15px; display: inline-block'></span><sup style='font-size: 10px;'>†</sup>Verification is required for offline signatures to be complete.<br />{{/if}}{{/gt}}
                                {{#gt OfflineSignatureCount 0}}{{#unless OfflineRequiresVerification}}<span style='width: 15px; display: inline-block'></span><sup style='font-size: 10px;'>†</sup>Verification is not required for offline signatures to be complete.<br />{{/unless}}{{/gt}}
                            </div>{{/notEmpty}}
                            {{#empty CompletedSignaturesStatus}}No signatures required.{{/empty}}

                            {{#equal ProgressMode 'Completed'}}
                                {{#equal HasNoPayment true}} 
                                    {{#equal TuitionHasInvoice false}}
                                        <br/>
                                        <br/>
                                        <div>This Contract has no payments.  You may be able to reset it for Guardians to fill out again.</div>
                                        <div data-action-property-name=""Reset"" data-parameters='{""LeadContractID"":""{{LeadContractID}}""}' style=""margin-right:30px;"" class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary"">Send Contract Back to Portal</div>
                                    {{/equal}}        
                                {{/equal}}
                                {{#equal TuitionHasInvoice true}}{{#equal HasNoPayment true}}
                                    <br /><br /><em>Contract cannot be reset or sent back to the portal because it has a Tuition Invoice. To reset contract, delete the invoice first. Contact support@vendor.example for more help.</em>
                                {{/equal}}{{/equal}}
                                {{#equal HasNoPayment false}}{{#equal TuitionHasInvoice false}}
                                    <br /><br /><em>Contract cannot be reset or sent back to the portal because it already has payments. To reset contract, delete the invoice first. Contact support@vendor.example for more help.</em>
                                {{/equal}}{{/equal}}
                                {{#equal HasNoPayment false}}{{#equal TuitionHasInvoice true}}
                                    <br /><br /><em>Contract cannot be reset or sent back to the portal because it already has payments and a tuition invoice. To reset contract, delete the invoice first. Contact support@vendor.example for more help.</em>
                                {{/equal}}{{/equal}}
                            {{/equal}}

                            </div>
                        ")
                };
                // The returned layout is read-only apart from Refresh and, when allowed, the Reset
                // action inside the template.
                return layout;
            }
        }

        /// <summary>
        /// Gets the form for creating contracts for several leads at once.
        /// </summary>
        /// <value>The bulk create contracts form.</value>
        public LayoutConfiguration BulkCreateContractsForm
		{
			// The bulk form has a label and a two-action toolbar.
			get
			{
			    // This layout combines one required choice, an optional due date and two read-only
			    // lists of leads.
			    FormConfiguration layout = new FormConfiguration();
			    // The command string is upper case, like the progress and portal forms.
			    layout.LayoutCommand = "BULKCREATECONTRACTSFORM";
			    // WillBeAddedTo and WontBeAddedTo are collections that the templates iterate. Each
			    // entry provides Firstname and Lastname, and WontBeAddedTo entries also provide
			    // ReasonForNotAdding.
			    layout.DataFields = new List<string>
			    {
			        "WillBeAddedTo",
			        "WontBeAddedTo",
                    "DueDateOverride",
                    "BulkAddRequiredSignatoriesChoice"
			    };
                // A fixed text label is used, since this form is about a group of leads rather
                // than one record.
                layout.Label = LabelConfiguration.TextOnly("Bulk Create Contracts to Leads");
			    // DoBulkCreateContracts sits on the toolbar here instead of being a button in the
			    // items, so it stays available next to Close.
			    layout.TopToolbar = new List<ToolbarItemConfiguration>
			    {
                    ToolbarItemConfiguration.Action("DoBulkCreateContracts"),
                    ToolbarItemConfiguration.Action("Close")
			    };
			    // The radio group's choices come from the relative and guardian signature
			    // picklist's GetItems called with null, and a choice is required. The quick tip
			    // states that leads which already have a contract keep their signatories
			    // untouched. The two fieldsets print "None." for an empty list. Otherwise they
			    // print one name per entry, each followed by a comma, with the reason added for
			    // leads that will not get a contract.
			    layout.Items = new List<LayoutFieldConfiguration>
			    {
			        FieldConfiguration.RadioGroup("BulkAddRequiredSignatoriesChoice", "Whose signatures would you like to require on contracts? (Ignores Leads that already have a Contract: see help)",
			                new RadioGroupConfiguration()
                                {
				                    Items = new Galsanex.Platform.Application.LeadContractRelativeAndGuardianSignaturePicklist().GetItems(null)
                                })
                            .WithQuickTip(
                                @"This option is ignored if the Lead already has a Contract. This tool cannot override existing signatories (i.e., if a lead already has signatories, this tool will not override them, it will not add to them, and it will not delete them)! If you need to adjust signatories for existing Contracts, you will need to go to the Contract itself."
                            )
                            .WithRequired(),
			        FieldConfiguration.Auto("DueDateOverride"),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Contract will be added to:"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField(
                                    @"
                                    {{#empty WillBeAddedTo}}
                                        None.
                                    {{/empty}}
                                    {{#notEmpty WillBeAddedTo}}
                                    {{#each WillBeAddedTo}}
                                        <span>{{Firstname}} {{Lastname}}, <span>
                                    {{/each}}
                                    {{/notEmpty}}
                                ")
                            },
                    },
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Will NOT be added to:"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField(
                                    @"
                                    {{#empty WontBeAddedTo}}
                                        None.
                                    {{/empty}}
                                    {{#notEmpty WontBeAddedTo}}
                                    {{#each WontBeAddedTo}}
                                        <span>{{Firstname}} {{Lastname}} ({{ReasonForNotAdding}}), <span>
                                    {{/each}}
                                    {{/notEmpty}}
                                ")
                            }
                    }
			    };
			    // The returned form reflects whatever the two lead lists hold when it is rendered.
			    return layout;
			}
		}

        /// <summary>
        /// View that shows in portal.
        /// </summary>
        /// <value>The view for portal form.</value>
        public LayoutConfiguration ViewForPortalForm
        {
            // The portal layout is also rebuilt on each read; its visible parts are switched by
            // data-aware conditions rather than by code here.
            get
            {
                // Most sections below are shown or hidden by comparing one data field to a value,
                // so several can be visible at the same time.
                FormConfiguration layout =
                    new FormConfiguration();
                // The command string is upper case, matching the progress and bulk forms.
                layout.LayoutCommand = "VIEWFORPORTALFORM";
                // MustClaim, AlreadyClaimed and AllowEdit are the boolean switches for the
                // sections. MultiPartFormInstanceID is compared with the string "null" to decide
                // whether anything remains to fill out.
                layout.DataFields = new List<string>
                    {
                        "LeadID",
                        "LeadContractID",
                        "LeadFirstname", "LeadLastname",
                        "ProgramTitle", "SuperTermTitle", "Gender", "DateOfBirth",
                        "MultiPartFormInstanceID", "ResponsiblePersonID",
                        "Description",
                        "MustClaim", "AlreadyClaimed", "AllowEdit"
                    };
                // Breadcrumbs are turned off for this portal view only; none of the other forms
                // set this.
                layout.NoBreadcrumbs = true;
                // The label is itself a template, so the lead's first and last name fill in when
                // the form renders.
                layout.Label = LabelConfiguration.TextOnly("Contract for {{LeadFirstname}} {{LeadLastname}}");
                // The Close toolbar action appears only when MultiPartFormInstanceID equals
                // "null". The claim and already-claimed sections supply their own Close buttons.
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "MultiPartFormInstanceID",
                                Value = "null",
                                Type = DataAwareChangeTypeEnum.Equals
                            })
                    };
                // The sections are: a claim prompt when MustClaim is true, a lead summary with the
                // multi-part form subview, an already-claimed notice when AlreadyClaimed is true,
                // and a closing message when MultiPartFormInstanceID equals "null". The claim row
                // sizes Claim, the relabelled Close and an empty spacer with flex 2, 2 and 8, so
                // each button takes one sixth of the width. The summary container has no condition
                // of its own. Only the subview inside it depends on AllowEdit being true, and the
                // subview carries the mask-until-all-subviews-loaded class.
                layout.Items = new List<LayoutFieldConfiguration> {
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("You must claim this form before proceeding."),
                        new Horizontal {FieldConfiguration.Button("Claim").Flex(2), FieldConfiguration.Button("Close").WithLabel(LabelConfiguration.TextAndIcon("Cancel & Leave Unclaimed", "tw-icon-close")).Flex(2), FieldConfiguration.TemplateField("<b></b>").Flex(8) }
                    }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "MustClaim",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Equals
                        }),
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField(@"
                                    <div>{{LeadFirstname}} {{LeadLastname}}</div>
                                    <div>{{ProgramTitle}} - {{SuperTermTitle}}</div>
                                    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
                                    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
                            "),
                        SubviewConfiguration.Simple("null", typeof(MPFDynamicView), "RUNTIME").WithForceLaunchTarget().WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "AllowEdit",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Equals
                            }).WithCssClass("mask-until-all-subviews-loaded")
                        }),
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.TemplateField("This form has already been claimed.  Click the Back button to return to forms."),
                            FieldConfiguration.Button("Close")
                            }).WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "AlreadyClaimed",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Equals
                            }),
                    FieldConfiguration.TemplateField("There is no further information to fill out for this Contract.").WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Equals
                    })
                };
                // The portal layout is returned with all sections present; which ones show depends
                // on the record's flags when it renders.
                return layout;
            }
        }

    }
}

/*
 * Configures the lead view's links, quick-view markup and grid data source, as one part of the
 * partial LeadView class. The contract links all open LeadContractView and vary by command (EDIT,
 * CREATE, SPLIT, ONE), by selection rule and by whether SecondLeadContractID is mapped onto
 * LeadContractID. The two report links and the reference-request link hand the current selection
 * to other views or reports. Two template properties return fixed handlebars-style markup that is
 * filled from lead fields. AdjustGridDataFields and GridMethodConfiguration together decide which
 * method loads the grid rows and which row fields reach the client; the grid links' icon
 * placeholders depend on that field list.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Leads;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {

        /// <summary>
        /// Opens the selected lead's contract for editing, with the first selected row picked
        /// automatically. Each read of the getter builds a new configuration object, so callers
        /// never share or mutate one instance.
        /// </summary>
        public ViewLinkConfiguration EditFirstContract
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Differs from EditFirstContract only in its ParameterMapping, which pairs the row's
        /// SecondLeadContractID with LeadContractID. The same view and EDIT command can then be
        /// pointed at the second contract instead of the first.
        /// </summary>
        public ViewLinkConfiguration EditSecondContract
        {
            get
            {
                // Without the ParameterMapping this would be identical to EditFirstContract and
                // would open the first contract again.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "EDIT",                   
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ParameterMapping = new ParameterMap("SecondLeadContractID", "LeadContractID")
                };
            }

        }

        /// <summary>
        /// Grid variant of EditFirstContract: the selection is required but not auto-selected,
        /// because the link is used per row. The label is an icon whose src placeholder
        /// {{LeadContractIconUrl}} is filled from the row.
        /// </summary>
        public ViewLinkConfiguration EditFirstContractForGrid
        {
            get
            {
                // The img markup relies on LeadContractIconUrl being in the list returned by
                // AdjustGridDataFields; keep the placeholder name and that field name in step.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("<img title=\"View Contract\" src=\"{{LeadContractIconUrl}}\" style=\"width:16px\" />"),
                };
            }
        }

        /// <summary>
        /// Grid counterpart of EditSecondContract: the SecondLeadContractID to LeadContractID
        /// mapping plus a per-row icon taken from SecondLeadContractIconUrl, which is also one of
        /// the listed grid fields.
        /// </summary>
        public ViewLinkConfiguration EditSecondContractForGrid
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequired(),
                    ParameterMapping = new ParameterMap("SecondLeadContractID", "LeadContractID"),
                    Label = LabelConfiguration.TextOnly("<img title=\"View Second Contract\" src=\"{{SecondLeadContractIconUrl}}\" style=\"width:16px\" />"),
                };
            }
        }

        /// <summary>
        /// Sends the CREATE command to LeadContractView for the selected lead, auto-selecting the
        /// first row the same way the non-grid edit links do.
        /// </summary>
        public ViewLinkConfiguration CreateContract
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "CREATE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Sends the SPLIT command to LeadContractView. It has the same shape as CreateContract;
        /// only the command string differs, so any new contract command can follow this pattern.
        /// </summary>
        public ViewLinkConfiguration SplitContract
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "SPLIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Sends the ONE command to LeadContractView with a required, not auto-selected, selection,
        /// matching the other ...ForGrid links.
        /// </summary>
        public ViewLinkConfiguration OneContractForGrid
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractView),
                    Command = "ONE",
                    Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        /// <summary>
        /// Launches the per-person mailing-label report. nameof ties the action name to this
        /// property's name, so renaming the property also renames the action. The arguments are the
        /// report type, menu text, icon class and a null final argument.
        /// </summary>
        public ViewLinkConfiguration LeadInquiryMailingLabelsReport =>
            ReportActionLibrary.LaunchReportAllowAll(nameof(LeadInquiryMailingLabelsReport),
                typeof(LeadInquiryMailingLabelsReport), "Mailing Labels (one per person)",
                "tw-icon-mailing-labels", null);

        /// <summary>
        /// Identical in shape to LeadInquiryMailingLabelsReport; only the report type, text and
        /// icon change, to produce one label per household instead of one per person.
        /// </summary>
        public ViewLinkConfiguration LeadInquiryMailingLabelsReportPerHousehold =>
            ReportActionLibrary.LaunchReportAllowAll(nameof(LeadInquiryMailingLabelsReportPerHousehold),
                typeof(LeadInquiryMailingLabelsReportPerHousehold), "Mailing Labels (one per household)",
                "tw-icon-household-mailing-labels", null);

        
        /// <summary>
        /// Opens ReferenceRequestSendEmailView in its own window using the MAIN command, with an
        /// icon and text label. MetaDataGroupID is listed in IgnoreParameters, so that one value is
        /// not carried into the email view while the rest of the context is.
        /// </summary>
        public ViewLinkConfiguration LeadSendReferenceRequest
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "MAIN",
                    ViewName = typeof(ReferenceRequestSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Reference Requests", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> {"MetaDataGroupID"},
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }


        /// <summary>
        /// Full lead quick view, marked with TemplateField. The getter always returns the same
        /// literal, and the empty setter discards any assigned value.
        /// </summary>
        [TemplateField]
        public string QuickViewTemplate
        {
            get
            {
                // Placeholders are resolved by name against the lead data. Inside a verbatim
                // string, doubled quotes ("") produce single quote marks in the output, so the
                // date format reaches the template engine as "m/d/y". Almost every line is wrapped
                // in {{#notEmpty X}}, so a blank field drops its whole row rather than showing an
                // empty label. IsSEVIS uses {{#if}} and shows only a Yes line. Each question list
                // prints an item only when that item's Value is not empty. The Related People
                // Notes fieldset sits inside the same {{#notEmpty RelatedPeople}} block as Related
                // People, so both appear or vanish together. The Print button simply calls
                // window.print().
                return @"<div class='tw-quickview-wrapper tw-leads-quickview-wrapper'>
                            <span class=""btn btn-app btn-xs btn-info tw-leads-quickview-print-button"" style=""position:absolute;left:90px;top:-77px;height:52px;z-index:10000000"" onclick=""window.print()""><i class=""icon-print""></i>Print</span>
                            <div class='tw-quickview-inner-wrapper'>
						        <h1>{{Firstname}} {{Lastname}}</h1>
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
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->
								<br/>

                                
                                {{#notEmpty LeadQuestions}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
								    <legend>Internal Lead Questions&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									    <div>
										    {{#each LeadQuestions}}
											    {{#notEmpty Value}}
											    <div>{{Title}}:&nbsp;&nbsp;{{Value}}</div>
											    {{/notEmpty}}
										    {{/each}}
									    </div>
                                </fieldset>
                                <br/>				
                                {{/notEmpty}}

								
								{{#notEmpty RelatedPeople}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"" style=""clear: left"">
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
											    <p>{{Email}}</p>			
											    {{/each}}
										    </div>
										{{/each}}				
								</fieldset>
                                <br/>

                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Related People Notes&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
										{{#each RelatedPeople}}
										    <div class=""tw-quick-view-data-container col-xs-12 col-sm-6 col-md-4 col-lg-3"">
											    <h5>{{PersonTitle}} ({{RelativeTypeTitle}})</h5>

                                                {{#notEmpty Notes}}
                                                {{#each Notes}}
                                                    <div>{{FullDisplay}}</div>
                                                {{/each}}
                                                {{/notEmpty}}
										    </div>
										{{/each}}				
								</fieldset>
                                <br/>
								{{/notEmpty}}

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

                                {{#notEmpty InquiryNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
								    <legend>Inquiry Notes&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
                                    <div>Inquiry Notes:</div>
									    {{#each InquiryNotes}}
										    <div>{{FullDisplay}}</div>
									    {{/each}}
								</fieldset>
                                <br/>				
                                {{/notEmpty}}						

								{{#notEmpty ApplicationQuestions}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Application Questions&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									    <div>
										    {{#each ApplicationQuestions}}
											    {{#notEmpty Value}}
											    <div>{{Title}}:&nbsp;&nbsp;{{Value}}</div>
											    {{/notEmpty}}
										    {{/each}}
									    </div>
								</fieldset>
                                <br/>
								{{/notEmpty}}	

                                {{#notEmpty ApplicationNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Application Notes&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
                                    <div>Application Notes:</div>
									    {{#each ApplicationNotes}}
										    <div>{{FullDisplay}}</div>
									    {{/each}}
								</fieldset>
                                <br/>
								{{/notEmpty}}								

								{{#notEmpty ContractQuestions}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Contract Questions&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									    <div>
										    {{#each ContractQuestions}}
											    {{#notEmpty Value}}
											    <div>{{Title}}:&nbsp;&nbsp;{{Value}}</div>
											    {{/notEmpty}}
										    {{/each}}
									    </div>
								</fieldset>
                                <br/>
                                {{/notEmpty}}

                                {{#notEmpty ContractNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Contract Notes&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
                                    <div>Contract Notes:</div>
									    {{#each ContractNotes}}
										    <div>{{FullDisplay}}</div>
									    {{/each}}
								</fieldset>
                                <br/>
								{{/notEmpty}}
								
								{{#notEmpty RelatedLeads}}
								<fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-expanded"">
									<legend>Related Leads&nbsp;[<span class=""fieldset-expander"">-</span>]</legend>
									<div>
										{{#each RelatedLeads}}
										<div>
											{{Firstname}} {{Lastname}} - {{ProgramTitle}} - {{SuperTermTitle}} - {{date DateOfLead ""m/d/y""}}
										</div>
										{{/each}}
									</div>
								</fieldset>
								<br/>
								{{/notEmpty}}
                            </div> <!-- tw-quickview-inner-wrapper -->
						</div>";
            }
            // Any value assigned here is ignored, so QuickViewTemplate always yields the literal
            // above.
            set { }
        }


        /// <summary>
        /// Condensed quick view, also marked with TemplateField. Unlike QuickViewTemplate it has no
        /// name heading, picture or question sections. Related people and a shorter list of lead
        /// facts come first, followed by four note fieldsets.
        /// </summary>
        [TemplateField]
        public string LeadSummaryQuickViewTemplate
        {
            get
            {
                // Each note fieldset starts with the fieldset-collapsed class and a "+" expander,
                // and its item divs carry display:none inline, so notes stay hidden until
                // expanded. ApplicationCompletedOn and ContractCompletedOn are printed as
                // supplied, not through the date helper, so they may not share the m/d/y format of
                // the other dates. Each section is skipped entirely when its list is empty.
                return @"<div class='tw-quickview-wrapper tw-leads-quickview-wrapper tw-leads-summary-quickview-wrapper'>
                            
                            <div class='tw-quickview-inner-wrapper'>
                                <div class=""tw-quickview-quickinfo-and-picture-wrapper"">
                                        <div class='tw-quickview-quickinfo' style='float: left; width: 100%'>
										    {{#notEmpty RelatedPeople}}
                                            <div style='width: 100%; float: left'>
										    {{#each RelatedPeople}}
											    <p class=""tw-quick-view-data-container col-xs-12 col-sm-6"">
												    <strong>{{PersonTitle}} ({{RelativeTypeTitle}})</strong>
					
												    {{#each Addresses}}
												    <br />{{AddressTitle}}
												    {{/each}}
												    {{#each PhoneNumbers}}
												    <br />{{PhoneNumberTitle}}
												    {{/each}}
												    {{#each EmailAddresses}}
												    <br />{{Email}}			
												    {{/each}}
											    </p>
										    {{/each}}
                                            </div>
									        {{/notEmpty}}
                                            {{#notEmpty HtmlNote}}<div>Html Note: {{HtmlNote}}</div>{{/notEmpty}}
										    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
										    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
                                            {{#notEmpty DateOfLead}}<div>Date of Lead: {{date DateOfLead ""m/d/y""}}</div>{{/notEmpty}}
										    {{#notEmpty HeardAboutTitle}}<div>Heard About: {{HeardAboutTitle}}</div>{{/notEmpty}}
                                            {{#notEmpty ApplicationCompletedOn}}<div>Application Completed On: {{ApplicationCompletedOn}}</div>{{/notEmpty}}
                                            {{#notEmpty ContractCompletedOn}}<div>Contract Completed On: {{ContractCompletedOn}}</div>{{/notEmpty}}
									    </div>
                                </div> <!-- tw-quickview-name-and-picture-wrapper -->
								<br/>

                                {{#notEmpty RelatedPeople}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-collapsed"" style='width: 100%;float: left; margin-top: 3px;'>
									<legend style='margin-bottom: 0; padding-bottom: 0'>Related People Notes&nbsp;[<span class=""fieldset-expander"">+</span>]</legend>
										{{#each RelatedPeople}}
										    <div class=""tw-quick-view-data-container col-xs-12"" style='display: none;'>
											    {{PersonTitle}} ({{RelativeTypeTitle}})

                                                {{#notEmpty Notes}}
                                                {{#each Notes}}
                                                    <div>{{FullDisplay}}<br /><br /></div>
                                                {{/each}}
                                                {{/notEmpty}}
										    </div>
										{{/each}}				
								</fieldset>
                                {{/notEmpty}}

                                {{#notEmpty InquiryNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-collapsed"" style='width: 100%;float: left; margin-top: 3px;'>
								    <legend style='margin-bottom: 0; padding-bottom: 0'>Inquiry Notes&nbsp;[<span class=""fieldset-expander"">+</span>]</legend>
									    {{#each InquiryNotes}}
										    <div class=""tw-quick-view-data-container col-xs-12"" style='display: none;'>{{FullDisplay}}<br /><br /></div>
									    {{/each}}
								</fieldset>		
                                {{/notEmpty}}	

                                {{#notEmpty ApplicationNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-collapsed"" style='width: 100%;float: left; margin-top: 3px;'>
									<legend style='margin-bottom: 0; padding-bottom: 0'>Application Notes&nbsp;[<span class=""fieldset-expander"">+</span>]</legend>
									    {{#each ApplicationNotes}}
										    <div class=""tw-quick-view-data-container col-xs-12"" style='display: none;'>{{FullDisplay}}<br /><br /></div>
									    {{/each}}
								</fieldset>
								{{/notEmpty}}

                                {{#notEmpty ContractNotes}}
                                <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-collapsed"" style='width: 100%;float: left; margin-top: 3px;'>
									<legend style='margin-bottom: 0; padding-bottom: 0'>Contract Notes&nbsp;[<span class=""fieldset-expander"">+</span>]</legend>
									    {{#each ContractNotes}}
										    <div class=""tw-quick-view-data-container col-xs-12"" style='display: none;'>{{FullDisplay}}<br /><br /></div>
									    {{/each}}
								</fieldset>
								{{/notEmpty}}
                            </div> <!-- tw-quickview-inner-wrapper -->
						</div>";
            }
            // As with QuickViewTemplate, assignments are discarded and the getter's literal is
            // always returned.
            set { }
        }

        /// <summary>
        /// Ignores the incoming DataFields list and returns a new fixed list of 21 field names on
        /// every call. Any field the grid, its links or its templates reference must be added here,
        /// because nothing from the default list is kept.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            // The contract IDs, the released-to-parents flags and the two icon URLs are the row
            // values that the ...ForGrid contract links read. SecondLeadContractID feeds their
            // ParameterMapping, and the icon URLs fill their img placeholders.
            return new List<string>()
            {
                "LeadID",
                "DateOfLead",
                "CurrentStatusFull",
                "LastStatusOrder",
                "Firstname",
                "Lastname",
                "SuperTermTitle",
                "ProgramTitle",
                "Milestones",
                "GridName",
                "SearchName",
                "LeadWorkflowConfigurationID",
                "RelatedPeopleSearch",
                "LeadInquiryID",
                "LeadApplicationID",
                "LeadContractID",
                "SecondLeadContractID",
                "LeadContractReleasedToParents",
                "SecondLeadContractReleasedToParents",
                "LeadContractIconUrl",
                "SecondLeadContractIconUrl"
            };
        }

        /// <summary>
        /// Sets the grid's data source to Lead.App's SearchInitialLeadsOnly. Because the method is
        /// named by a string, the compiler will not catch a rename of that method.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Lead.App), "SearchInitialLeadsOnly");
            }
        }

    }
}

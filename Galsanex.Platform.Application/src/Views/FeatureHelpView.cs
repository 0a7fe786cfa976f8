/*
 * Builds a feature's help screen from two layout states: ACCORDIAN, whose form holds an accordion
 * of tabs, and SIMPLE, whose form renders one feature's full record through an HTML template. The
 * accordion's first tab embeds this same view in its SIMPLE state. Breadcrumb links inside that
 * template emit HELPLINK signals, which is the token the accordion listens for, with tabs kept per
 * FeatureID. The ACCORDIAN method loads a feature only when the parameters carry a FeatureID,
 * while SIMPLE always calls GetFull. The list properties below are data fields that travel with
 * the SIMPLE record.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Inherits from FeatureView, the same view type that EditFeature opens in its EDIT command, so
    /// help display and editing are built on one base view.
    /// </summary>
    public class FeatureHelpView : FeatureView
    {
        /// <summary>
        /// Attachments of the feature; SimpleForm names it in DataFields, so it is carried with
        /// each SIMPLE record.
        /// </summary>
        [DataField]
        public List<FeatureContentFile> Files { get; set; }
        /// <summary>
        /// Each entry becomes a numbered collapsible panel in the SIMPLE template; its
        /// FeatureProcedureID builds the panel's element id, and its Href, when not empty, is the
        /// video id placed in the panel's player.
        /// </summary>
        [DataField]
        public List<FeatureProcedure.Full> FeatureProcedures { get; set; }
        [DataField]
        public List<Feature.Full> Features { get; set; }
        [DataField]
        public List<FeatureLink.Full> FeatureLinks { get; set; }
        /// <summary>
        /// Ancestors of the current feature in order. Both the form label and the crumb list print
        /// each Title followed by a › divider, so crumbs A and B with Title C read A › B › C. Each
        /// crumb also supplies the FeatureID sent by its HELPLINK signal.
        /// </summary>
        [DataField]
        public List<Feature> PathCrumbs { get; set; }
        [DataField]
        public List<Feature.Full> SiblingFeatures { get; set; }
        
        /// <summary>
        /// Link that opens this view in its ACCORDIAN state. Its launch signal carries the HELP and
        /// HELPLINK tokens, and HELPLINK is the token the accordion in AccordianForm listens for.
        /// </summary>
        public ViewLinkConfiguration ViewAsHelp { get { return new ViewLinkConfiguration
        {
            ViewName = typeof(FeatureHelpView),
            Command = "ACCORDIAN",
            LayoutCommand = "ACCORDIANFORM",
            Label = LabelConfiguration.TextAndIcon("View as Help", "tw-icon-help"),
            Launch = LaunchConfiguration.Signal.WithSignalToken("HELP,HELPLINK")
        }; }}

        public StateConfiguration Simple
        {
            get
            {
                // SIMPLE state: the record comes from Feature.App.GetFull, named by type and
                // method string rather than a lambda, and SIMPLEFORM lays it out.
                return new StateConfiguration
                {
                    Command = "SIMPLE",
                    LayoutCommand = "SIMPLEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Feature.App), "GetFull")
                };
            }
        }

        public StateConfiguration Accordian
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ACCORDIAN",
                    LayoutCommand = "ACCORDIANFORM",
                    Label = LabelConfiguration.TextOnly("Help"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // FeatureID is optional; a missing key yields null instead of failing, and
                        // that null chooses the fallback branch below.
                        var id = p.GetValueOr<Guid?>("FeatureID", default(Guid?));
                        if (id != null)
                        {
                            // With an id, the accordion's outer form is filled from the full
                            // feature, which supplies FeatureID, Title and PathCrumbs.
                            var feature = Feature.App.GetFull(id.Value);
                            return feature;
                        }
                        // Without an id, the incoming parameters themselves are returned as the
                        // single record, so whatever the caller passed still fills the outer form.
                        return new List<ParameterDictionary> { p };
                    })
                 };
            }
        }

        public ViewLinkConfiguration EditFeature
        {
            get
            {
                // Needs a selected record and opens FeatureView's EDIT state in a separate window.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(FeatureView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Edit this Feature", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Outer form of the ACCORDIAN state. It reads only FeatureID, Title and PathCrumbs, while
        /// the inner SIMPLE subview loads its own full record.
        /// </summary>
        public LayoutConfiguration AccordianForm { get { return new FormConfiguration
		{
			LayoutCommand = "ACCORDIANFORM",
            DataFields = new List<string>
                {
                    "FeatureID",
                    "Title",
                    "PathCrumbs"
                },
            Size = SizeConfiguration.Box(1000,1000),
            Label = LabelConfiguration.TextOnly("Help"),
            CssClass = "tw-feature-help-view",
			Items = new List<LayoutFieldConfiguration>
			{
                new AccordionConfiguration
			    {
				    // The accordion reacts to launch signals, including the outside HELPLINK token
				    // that crumb links emit. It is configured to keep one tab per signalled view,
				    // told apart by FeatureID. Its only starting item is this view in SIMPLE
				    // state.
				    Size = SizeConfiguration.Anchor95AndHeight(1000),
				    ListenForLaunchSignals = true,
				    OneTabPerSignalledView = true,
                    OneTabUsePropertyNameForUniqueness = "FeatureID",
                    ListenForOutsideLaunchSignalToken = "HELPLINK",
                    CssClass = "tw-feature-help-accordion",
				    Items = new List<LayoutFieldConfiguration>
				    {
                        SubviewConfiguration.SimpleAsFit("null", typeof(FeatureHelpView), "SIMPLE")
				    }
			    }
            }
		};}}

        /// <summary>
        /// Inner form of the SIMPLE state; its DataFields name the properties of the GetFull result
        /// that the label and template read.
        /// </summary>
        public LayoutConfiguration SimpleForm
        {
            get
            {
                // #notEmpty guards drop the crumb list, the video and the procedure section when
                // their fields are empty. plusOne on @index numbers procedures from 1, so the
                // first shows "1.". Each procedure heading links to its panel through href
                // #feature_{id}, which must match the collapse div's id, so FeatureProcedureID has
                // to be unique within the list. Crumb spans carry a launch with token HELPLINK and
                // the crumb's FeatureID as parameters, and the accordion picks that signal up.
                return new FormConfiguration
                {
                    LayoutCommand = "SIMPLEFORM",
                    Size = SizeConfiguration.Box(1200, 1200),
                    Label = LabelConfiguration.TextAndIcon(@"<span>{{#notEmpty PathCrumbs}}{{#each PathCrumbs}}{{Title}} &rsaquo; {{/each}}{{/notEmpty}}<span class=""tw-help-title-highlight"">{{Title}}</span></span>", "tw-icon-help"),
                    PanelLayout = "fit",
                    DataFields = new List<string>
                    {
                        "FeatureID",
                        "Title",
                        "Html",
                        "VideoEmbedCode",
                        "Files",
                        "FeatureProcedures",
                        "Features",
                        "FeatureLinks",
                        "PathCrumbs",
                        "SiblingFeatures",
                        "ParentFeatureTitle"
                    },
                    AutoScroll = true,
                    CssClass = "tw-feature-help-body-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
							<div class=""tw-feature-help-content"">
							    <div class=""tw-feature-help-left-content"">

                                    {{#notEmpty PathCrumbs}}
									    <ul class=""tw-feature-help-crumbs"">
										    {{#each PathCrumbs}}
	    										<li><span class=""tw-feature-help-crumbs-link"" action-property-name=""HelpLink"" launch=""\{ &quot;Type&quot;: &quot;signal&quot;, &quot;SignalToken&quot;: &quot;HELPLINK&quot; \}"" parameters=""\{ &quot;FeatureID&quot;: &quot;{{FeatureID}}&quot; \}"">{{Title}}</span><span class=""tw-feature-help-crumbs-divider""> &rsaquo; </span></li>
    										{{/each}}

                                            <li class=""tw-feature-help-title-highlight"">{{Title}}</li>
									    </ul>
                                    {{/notEmpty}}
                    

								    <div class=""tw-feature-help-content-html"">
                                        {{#notEmpty VideoEmbedCode}}
                                            <div class=""aspect-video tw-help-video-iframe-wrapper"">
                                                <iframe class=""tw-help-video-iframe"" src=""//player.vimeo.com/video/{{VideoEmbedCode}}"" frameborder=""0"" webkitallowfullscreen mozallowfullscreen allowfullscreen ></iframe>
                                            </div>
                                        {{/notEmpty}}
                                        <div class=""tw-feature-html"">
                                            {{Html}}
                                        </div>
                                    </div>
							
                                    <div class=""tw-feature-help-procedures-wrapper"">
								        {{#notEmpty FeatureProcedures}}
                                            <h2 class=""tw-help-procedures-h2"">Tutorial(s)</h2>								                                                    
                                            <div id=""accordion"" class=""accordion-style1 panel-group"">
                                                {{#each FeatureProcedures}}
                                                  <div class=""panel panel-default"">
                                                    <div class=""panel-heading"">
                                                      <h4 class=""panel-title""> <a class=""accordion-toggle collapsed"" data-toggle=""collapse"" data-parent=""#accordion"" href=""#feature_{{FeatureProcedureID}}"" aria-expanded=""true""> <i class=""bigger-110 ace-icon fa fa-angle-down"" data-icon-hide=""ace-icon fa fa-angle-down"" data-icon-show=""ace-icon fa fa-angle-right""></i> {{plusOne @index}}.&nbsp;&nbsp;{{Title}} </a> </h4>
                                                    </div>
                                                    <div class=""panel-collapse collapse"" id=""feature_{{FeatureProcedureID}}"" aria-expanded=""true"">
                                                        <div class=""panel-body"">
                                                            {{#notEmpty Href}}
                                                                <div class=""aspect-video tw-help-video-iframe-wrapper"">
                                                                    <iframe class=""tw-help-video-iframe"" src=""//player.vimeo.com/video/{{Href}}"" frameborder=""0"" webkitallowfullscreen mozallowfullscreen allowfullscreen ></iframe>
                                                                </div>
                                                            {{/notEmpty}}
                                                            {{#notEmpty Html}}
                                                            <div class=""tw-feature-procedure-html"">
                                                                {{Html}}
                                                            </div>
                                                            {{/notEmpty}}
                                                        </div>
                                                    </div>
                                                  </div>
                                                {{/each}}
                                            </div> <!-- END #accordion -->
                                        {{/notEmpty}}
                                    </div> <!-- END tw-feature-help-procedures-wrapper div class -->
                                </div> <!-- END tw-feature-help-left-content -->

							</div> <!-- END tw-feature-help-content div class -->

                            <div id=""tw-feature-help-body-footer"" style=""float: left;width: 100%;margin-top: 25px;"">
	                            <span class=""text"">&copy; Example Learning Systems, Inc. | All Rights Reserved | Springfield | support@helpdesk.example | 555-0100 </span>
                            </div>
						")
                    }
                };
            }
        }
    }
}

/*
 * Builds the shared configuration for a file-import screen with up to three steps. The UPLOAD
 * state clears the posted file and issues a new ImportLogID. DOUPLOAD hands the file to the
 * subclass's UploadFileMethod and moves to RESOLVE, which lists each row's actions from
 * ImportLog.App.GetActionsShape. ACCEPTCHANGES calls CommitChangesMethod and moves to RESULTS,
 * which reads the same log again. DOUPLOADANDRUN goes from upload straight to RESULTS. Each state,
 * action and form points at its layout or next step by command string, so those strings must match
 * exactly across members and subclasses.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    public abstract class ImportViewBase : ViewConfiguration
    {
        /// <summary>
        /// A Mustache-style section: its content renders only when the notTesting value is truthy,
        /// so the warning disappears wherever that flag is false.
        /// </summary>
        public const string ImportWarning = "  {{#notTesting}}\r\n\t\t\t\t\t\t\t                    <div class=\"tw-import-warning alert-danger alert\"><div><span style='color: red; font-weight: bold'>IMPORTANT!</span> Please ensure you have <strong>THOROUGHLY</strong> tested your import on your school's JalmeVo <strong>TESTING</strong> website <strong>BEFORE</strong> you proceed to import the data onto your school's <strong>LIVE</strong> JalmeVo site.<br /><br />Once data is on your live site, it is very difficult to clean up any mistakes. This is why you must thoroughly test your data on your testing site first! Your school's testing website can be accessed by adding testing- to the beginning of the url (e.g., http://testing-myschool.schoolportal.example).</div></div>\r\n\r\n                                                <br /><br /><div> <span style='color: red; font-size: 14px'><i class='icon-warning'></i> Additional charges will apply as a result of a bad import if the JalmeVo development staff is required to fix the import on your school's live site because of user error.</span></div>\r\n                                                <br /><br />\r\n\t\t\t\t\t\t\t                    {{/notTesting}}";
        public const string ImportInstructions = "<h1><em><a href=\"https://support.schoolportal.example/hc/en-us/articles/360003412171-Live-Site-Test-Site-Information\">How to Copy your Live Database to Your Testing Database for Testing Imports</a></em></h1>";

        /// <summary>
        /// Used in every form label, for example "{title} Reconcile" on the upload form and "Final
        /// Results of {title} Reconcile" on the results form.
        /// </summary>
        public abstract string TitleForLabels { get; }
        public abstract string StarterFilenameWithExtension { get; }

        /// <summary>
        /// The Excel starter is optional. With these defaults DownloadStarterExcel's method returns
        /// null and its download data is null, yet the toolbar still lists the button.
        /// </summary>
        public virtual Func<byte[]> GetStarterFileMethodExcel { get { return null; } }
        public virtual string StarterFilenameWithExtensionForExcel { get { return null; } }
        /// <summary>
        /// These three methods back DoUpload, DoUploadAndRun and AcceptChanges respectively. Each
        /// action's lambda calls its method with no null check, so any of them left null fails only
        /// when its action runs.
        /// </summary>
        public abstract MethodConfiguration UploadFileMethod { get; }
        public abstract MethodConfiguration UploadFileAndRunImmediatelyMethod { get; }
        /// <summary>
        /// DownloadStarter calls this and then takes the first string of the result list, passing
        /// it through WebHelper.EncodeForWeb. An empty list, or a result that is not a
        /// List&lt;string&gt;, yields null download data.
        /// </summary>
        public abstract Func<string> GetStarterFileMethod { get; }
        public abstract MethodConfiguration CommitChangesMethod { get; }
        
        [DataField]
        [NiceName("Import File")]
        public HttpPostedFile ImportFile { get; set; }
        /// <summary>
        /// Identifies the import log between steps. Resolve and Results throw if it is absent from
        /// the parameters.
        /// </summary>
        [DataField]
        public Guid ImportLogID { get; set; }
        /// <summary>
        /// Rendered row by row by the {{#each LineItems}} templates on the resolve and results
        /// forms.
        /// </summary>
        [DataField]
        public List<ImportLogLineItem.Full> LineItems { get; set; }

        /// <summary>
        /// Always reads as true, because the setter discards whatever value is posted.
        /// </summary>
        [DataField]
        public bool Confirmed { get => true; set { } }

        /// <summary>
        /// Each time the state is entered, the lambda returns one record with a null ImportFile and
        /// a fresh Guid. That way a new upload never reuses an earlier log ID.
        /// </summary>
        public StateConfiguration Upload => new StateConfiguration()
            {
                Command = "UPLOAD",
                LayoutCommand = "UPLOADFORM",
                Method = MethodConfiguration.LambdaMethod(p => new List<object>() { new { ImportFile = (HttpPostedFile)null, ImportLogID = Guid.NewGuid() } })
            };
        /// <summary>
        /// Reads ImportLogID as a nullable Guid with a null default. A missing ID throws before any
        /// lookup runs. This state differs from Results only in passing false to GetActionsShape,
        /// where Results passes true.
        /// </summary>
        public StateConfiguration Resolve => new StateConfiguration()
        {
            Command = "RESOLVE",
            LayoutCommand = "RESOLVEFORM",
            Method = MethodConfiguration.LambdaMethod(p => { Guid? id = p.GetValueOr<Guid?>("ImportLogID", null); if (!id.HasValue) throw new Exception("An ImportLogID was not provided! Please contact technical support."); return ImportLog.App.GetActionsShape(id.Value, false); })
        };

        /// <summary>
        /// Its result also backs RESULTSFORM, whose EmptyDatasetText covers the case where no rows
        /// come back.
        /// </summary>
        public StateConfiguration Results => new StateConfiguration()
            {
                Command = "RESULTS",
                LayoutCommand = "RESULTSFORM",
                Method = MethodConfiguration.LambdaMethod(p => { Guid? id = p.GetValueOr<Guid?>("ImportLogID", null); if (!id.HasValue) throw new Exception("An ImportLogID was not provided! Please contact technical support."); return ImportLog.App.GetActionsShape(id.Value, true); })
            };
        /// <summary>
        /// Polls while the upload runs. RemoveProgressMessage is reached only after
        /// UploadFileMethod returns; if that method throws, the remaining statements are skipped.
        /// Virtual, so a subclass can change where success leads.
        /// </summary>
        public virtual ActionConfiguration DoUpload => new ActionConfiguration()
        {
            Command = "DOUPLOAD",
            Label = LabelConfiguration.TextAndIcon("Load File", "tw-icon-save"),
            OnSuccessChangeToCommand = "RESOLVE",
            PollDuring = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p => { object result = UploadFileMethod.Invoke(p); ImportHelper.RemoveProgressMessage(); return result; })
        };
        /// <summary>
        /// The button label is the user's written consent to run an untested file on the live site.
        /// Success goes straight to RESULTS and bypasses the resolve review. Virtual because a
        /// subclass with no run-immediately method must redirect the call.
        /// </summary>
        public virtual ActionConfiguration DoUploadAndRun => new ActionConfiguration()
        {
            Command = "DOUPLOADANDRUN",
            Label = LabelConfiguration.TextAndIcon("<span style='font-size: 20px !important; display: inline-block !important; margin-top: 5px'>I PROMISE</span><br />that I have run and thoroughly tested this file on my testing site.<br /><span style='font-size: 14px !important;'>I UNDERSTAND</span> that I am responsible for any issues resulting from failing to thoroughly test this file before running it here on my live site.<br />Please let me Load and Run it here now.", "tw-icon-advanced"),
            OnSuccessChangeToCommand = "RESULTS",
            PollDuring = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p => { object result = UploadFileAndRunImmediatelyMethod.Invoke(p); ImportHelper.RemoveProgressMessage(); return result; })
        };
        /// <summary>
        /// Always offers a CSV file named by StarterFilenameWithExtension. See GetStarterFileMethod
        /// for how the content is pulled from the result.
        /// </summary>
        public ActionConfiguration DownloadStarter => new ActionConfiguration()
        {
            Command = "DOWNLOADSTARTER",
            IsFileDownload = true,
            DownloadFilename = StarterFilenameWithExtension,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            GetDownloadData = result => { var list = result.List as List<string>; if (list != null && list.Count > 0) return WebHelper.EncodeForWeb(list[0]); return null; },
            Method = MethodConfiguration.LambdaMethod(p => GetStarterFileMethod()),
            Label = LabelConfiguration.TextAndIcon("Download Starter File (CSV)", "tw-icon-download")
        };
        /// <summary>
        /// The download data is the result list cast to a byte array. Anything else, including the
        /// null returned when no Excel method exists, becomes null.
        /// </summary>
        public ActionConfiguration DownloadStarterExcel => new ActionConfiguration()
        {
            Command = "DOWNLOADSTARTEREXCEL",
            IsFileDownload = true,
            DownloadFilename = StarterFilenameWithExtensionForExcel,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            GetDownloadData = result => result.List as byte[],
            Method = MethodConfiguration.LambdaMethod(p => GetStarterFileMethodExcel?.Invoke()),
            Label = LabelConfiguration.TextAndIcon("Download Starter File (Excel)", "tw-icon-download")
        };
        /// <summary>
        /// Calls the subclass's CommitChangesMethod, clears the progress message after it returns,
        /// and then moves to RESULTS, which looks up the same ImportLogID with true. LineItems, the
        /// row list the resolve form displays, is named in IgnoreParameters.
        /// </summary>
        public ActionConfiguration AcceptChanges => new ActionConfiguration()
        {
            Command = "ACCEPTCHANGES",
            Label = LabelConfiguration.TextAndIcon("Import Changes", "tw-icon-save"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            OnSuccessChangeToCommand = "RESULTS",
            PollDuring = true,
            Method = MethodConfiguration.LambdaMethod(p => { object result = CommitChangesMethod.Invoke(p); ImportHelper.RemoveProgressMessage(); return result; }),
            IgnoreParameters = new List<string>() { "LineItems" }
        };
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// Opens ImportLogLineItemActionView with the IMPORTLOGEXCEPTIONS command. Only the results
        /// form's toolbar shows it.
        /// </summary>
        public ViewLinkConfiguration ViewExceptions => new ViewLinkConfiguration()
        {
            ViewName = typeof(ImportLogLineItemActionView),
            Command = "IMPORTLOGEXCEPTIONS",
            Label = LabelConfiguration.TextAndIcon("View Exceptions", "tw-icon-advanced")
        };

        /// <summary>
        /// Reads IsTestingSite each time the property is read, so the form matches the current
        /// site. On a testing site a collapsed "Testing" fieldset carrying the plain DoUpload
        /// button is appended after the live-run button. Subclasses find that block by its
        /// PropertyName "FHFFH". On other sites, DoUploadAndRun is the only upload button in the
        /// items.
        /// </summary>
        public virtual LayoutConfiguration UploadForm
        {
            get
            {
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField(ImportInstructions),
                    FieldConfiguration.TemplateField(ImportWarning),
                    FieldConfiguration.FileUpload("ImportFile"),
                    FieldConfiguration.Button("DoUploadAndRun").WithCssClass("tw-import-warning-button btn-danger")
                };

                if (IsTestingSite.GetValue())
                    items.Add(new FH(new FFH()
                    {
                        new FieldSetConfiguration()
                        {
                            Collapsed = true,
                            Collapsible = true,
                            Label = LabelConfiguration.TextOnly("Testing"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("DoUpload")
                            }
                        }
                    }) { PropertyName = "FHFFH" });
                
                // Only ImportFile and ImportLogID are bound here. These are the two values the
                // UPLOAD state resets.
                return new FormConfiguration()
                    {
                        LayoutCommand = "UPLOADFORM",
                        IgnoreDirty = true,
                        DataFields = new List<string>() { "ImportFile", "ImportLogID" },
                        Label = LabelConfiguration.TextOnly($"{TitleForLabels} Reconcile"),
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        { 
                            ToolbarItemConfiguration.Action("Close"),
                            ToolbarItemConfiguration.Action("DownloadStarter"),
                            ToolbarItemConfiguration.Action("DownloadStarterExcel")
                        },
                        Items = items
                    };
            }
        }
        /// <summary>
        /// The action list marks each action by CSS class. An unresolved action without an
        /// exception gets tw-import-action-resolved; an unresolved action with an exception gets
        /// tw-import-action-exception; a resolved action gets tw-import-action-noaction and starts
        /// hidden. The "Show only" links hide or show each class's parent element. "Actionable"
        /// shows only the first class, "Exception" only the second, and "All" shows all three.
        /// </summary>
        public virtual LayoutConfiguration ResolveForm => new FormConfiguration()
        {
            LayoutCommand = "RESOLVEFORM",
            Label = LabelConfiguration.TextOnly($"Finalize and Commit {TitleForLabels} Reconcile Changes"),
            DataFields = new List<string>() { "ImportLogID", "Confirmed", "LineItems" },
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("AcceptChanges") },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("ID: {{ImportLogID}}"),
                FieldConfiguration.TemplateField("<div class=\"col-lg-6\"><div class=\"col-lg-2\">Show only:</div><a href=\"#\" class=\"col-lg-2\" style=\"color:Red;\" onclick=\"$('.tw-import-action-resolved').parent().hide();$('.tw-import-action-noaction').parent().hide();$('.tw-import-action-exception').parent().show()\">Exception</a>  <a href=\"#\" class=\"col-lg-2\" class=\"col-lg-2\" style=\"color:Green;\" onclick=\"$('.tw-import-action-resolved').parent().show();$('.tw-import-action-noaction').parent().hide();$('.tw-import-action-exception').parent().hide()\">Actionable</a>  <a href=\"#\" onclick=\"$('.tw-import-action-resolved').parent().show();$('.tw-import-action-noaction').parent().show();$('.tw-import-action-exception').parent().show()\">All</a>"),
                FieldConfiguration.TemplateField("{{#each LineItems}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div style=\"border: solid 1px #666\"><h3>Row Number {{RowNumber}}</h3>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<ul>\r\n                                                                {{#each Actions}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#unless Resolved}}{{#unless Exception}}<li><span class=\"tw-import-action-resolved\">{{ActionTaken}}</span></li>{{/unless}}{{/unless}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#unless Resolved}}{{#if Exception}}<li><span class=\"tw-import-action-exception\">{{ActionTaken}}</span></li>{{/if}}{{/unless}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#if Resolved}}<li style=\"display:none\"><span class=\"tw-import-action-noaction\">{{ActionTaken}}</span></li>{{/if}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t</li>\r\n                                                                {{/each}}\r\n                                                            </ul>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t</div>\r\n                                                         {{/each}}")
            }
        };
        /// <summary>
        /// Uses the same class-based filter and row templates as ResolveForm. It swaps the commit
        /// button for ViewExceptions and shows EmptyDatasetText when the dataset is empty.
        /// </summary>
        public virtual LayoutConfiguration ResultsForm => new FormConfiguration()
        {
            LayoutCommand = "RESULTSFORM",
            Label = LabelConfiguration.TextOnly($"Final Results of {TitleForLabels} Reconcile"),
            DataFields = new List<string>() { "ImportLogID", "LineItems" },
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("ViewExceptions") },
            EmptyDatasetText = "There were no changes made.",
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("<b>The following changes were made:</b>"), FieldConfiguration.TemplateField("<div class=\"col-lg-6\"><div class=\"col-lg-2\">Show only:</div><a href=\"#\" class=\"col-lg-2\" style=\"color:Red;\" onclick=\"$('.tw-import-action-resolved').parent().hide();$('.tw-import-action-noaction').parent().hide();$('.tw-import-action-exception').parent().show()\">Exception</a>  <a href=\"#\" class=\"col-lg-2\" class=\"col-lg-2\" style=\"color:Green;\" onclick=\"$('.tw-import-action-resolved').parent().show();$('.tw-import-action-noaction').parent().hide();$('.tw-import-action-exception').parent().hide()\">Actionable</a>  <a href=\"#\" onclick=\"$('.tw-import-action-resolved').parent().show();$('.tw-import-action-noaction').parent().show();$('.tw-import-action-exception').parent().show()\">All</a>"),
                FieldConfiguration.TemplateField("{{#each LineItems}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div style=\"border: solid 1px #666\"><h3>Row Number {{RowNumber}}</h3>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<ul>{{#each Actions}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#unless Resolved}}{{#unless Exception}}<li><span class=\"tw-import-action-resolved\">{{ActionTaken}}</span></li>{{/unless}}{{/unless}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#unless Resolved}}{{#if Exception}}<li><span class=\"tw-import-action-exception\">{{ActionTaken}}</span></li>{{/if}}{{/unless}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t{{#if Resolved}}<li style=\"display:none\"><span class=\"tw-import-action-noaction\">{{ActionTaken}}</span></li>{{/if}}\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t</li>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    {{/each}}\r\n                                                            </ul>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t</div>{{/each}}")
            }
        };
    }

}

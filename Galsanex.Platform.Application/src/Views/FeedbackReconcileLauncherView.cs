/*
 * Launches the import and export of course reflections for a term. On entering MAIN, a lambda
 * fills TermID from the client's current term setting, and the MAINFORM layout opens. That form
 * splits four buttons into Exports and Imports field sets. Each button's name matches a
 * ViewLinkConfiguration property, which opens FeedbackReconcileView in a window with one of four
 * commands: EXPORTMAIN, EXPORTTERM, IMPORTMAIN or IMPORTTERM. Three more form layouts, each picked
 * by its own LayoutCommand, describe a term export screen and single and term import screens.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class FeedbackReconcileLauncherView : ViewConfiguration
    {
        /// <summary>
        /// The ID is nullable, so the field may hold no term. Its choices come from
        /// Term.TermPickList, and it is labelled Term.
        /// </summary>
        [DataField, NiceName("Term"), PicklistField(PicklistName = typeof(Term.TermPickList))]
        public Guid? TermID { get; set; }
        
        public StateConfiguration Main => new StateConfiguration
        {
            Command = "MAIN",
            LayoutCommand = "MAINFORM",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // The current term is read again each time MAIN runs, so the form starts on
                // whatever term the client has selected at that moment.
                var termID = ClientSettings.CurrentTerm.GetValue();
                // The anonymous object's property name must match the TermID data field for the
                // value to land in the picklist.
                return new { TermID = termID };
            })
        };

        /// <summary>
        /// MainForm's buttons reach these links by property name, so renaming a property breaks its
        /// button.
        /// </summary>
        public ViewLinkConfiguration ExportSingle => new ViewLinkConfiguration
        {
            ViewName = typeof(FeedbackReconcileView),
            Command = "EXPORTMAIN",
            Launch = LaunchConfiguration.Window,
        };

        /// <summary>
        /// Like ExportSingle, except that it sends EXPORTTERM to the target view.
        /// </summary>
        public ViewLinkConfiguration ExportTerm => new ViewLinkConfiguration
        {
            ViewName = typeof(FeedbackReconcileView),
            Command = "EXPORTTERM",
            Launch = LaunchConfiguration.Window,
        };

        /// <summary>
        /// Same target and window launch as the export links, but it sends IMPORTMAIN.
        /// </summary>
        public ViewLinkConfiguration ImportSingle => new ViewLinkConfiguration
        {
            ViewName = typeof(FeedbackReconcileView),
            Command = "IMPORTMAIN",
            Launch = LaunchConfiguration.Window,
        };

        /// <summary>
        /// Like ImportSingle, except that it sends IMPORTTERM.
        /// </summary>
        public ViewLinkConfiguration ImportTerm => new ViewLinkConfiguration
        {
            ViewName = typeof(FeedbackReconcileView),
            Command = "IMPORTTERM",
            Launch = LaunchConfiguration.Window,
        };


        /// <summary>
        /// The top toolbar of every form in this view refers to this action by the name Close.
        /// </summary>
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// MAINFORM is the layout the Main state opens, and its only data field, TermID, is the
        /// value the Main lambda returns.
        /// </summary>
        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = "MAINFORM",
            DataFields = new List<string> { "TermID" },
            Label = LabelConfiguration.TextOnly("Import/Export Reflections"),
            IgnoreDirty = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new Fast.Horizontal
                {
                    // The Exports and Imports field sets sit side by side in the outer
                    // Fast.Horizontal. Inside them, each inner Fast.Horizontal holds a single
                    // button.
                    new Galsanex.Common.Admin.Views.FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Exports"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<h4>When exporting, be sure to select an assessment period with valid assessments. Enter teacher narratives in the TeacherNarrative column. Leave other columns intact</h4>"),
                            new Fast.Horizontal
                            {
                                FieldConfiguration.Button("ExportSingle", LabelConfiguration.Html("Export Single Course Reflections"))
                            },
                            new Fast.Horizontal
                            {
                                FieldConfiguration.Button("ExportTerm", LabelConfiguration.Html("Export All Courses in Term Reflections"))
                            },
                        }
                    },
                    new Galsanex.Common.Admin.Views.FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Imports"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<h4>Do not remove or alter any colums. Enter teacher narratives in the TeacherNarrative columns before importing back into the system.</h4>"),
                            new Fast.Horizontal
                            {
                                FieldConfiguration.Button("ImportSingle", LabelConfiguration.Html("Import Single Course Reflections"))
                            },
                            new Fast.Horizontal
                            {
                                FieldConfiguration.Button("ImportTerm", LabelConfiguration.Html("Import All Courses in Term Reflections"))
                            },
                        }
                    },
                },
            }
        };

        /// <summary>
        /// ExportTermForm adds an AssessmentPeriodID field next to TermID. Both are rendered with
        /// FieldConfiguration.Auto, which leaves the choice of control to the field's own
        /// attributes.
        /// </summary>
        public LayoutConfiguration ExportTermForm => new FormConfiguration
        {
            LayoutCommand = "EXPORTTERMFORM",
            DataFields = new List<string> { "TermID", "AssessmentPeriodID" },
            Label = LabelConfiguration.TextOnly("Export Term Evaluations"),
            IgnoreDirty = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("TermID"),
                FieldConfiguration.Auto("AssessmentPeriodID"),
                FieldConfiguration.Button("ExportAll"),
            }
        };

        /// <summary>
        /// Because ResultsMessage uses AppendLine data awareness, each change appends a line to the
        /// template output instead of replacing it. A multi-step import can therefore report its
        /// progress line by line.
        /// </summary>
        public LayoutConfiguration ImportMainForm => new FormConfiguration
        {
            LayoutCommand = "IMPORTMAINFORM",
            DataFields = new List<string> { "TermID", "ImportFile", "ResultsMessage" },
            Label = LabelConfiguration.TextOnly("Import Evaluations"),
            IgnoreDirty = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.FileUpload("ImportFile"),
                new Fast.Horizontal { FieldConfiguration.Button("Import") },
                FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "ResultsMessage", Type = DataAwareChangeTypeEnum.AppendLine})
            }
        };

        /// <summary>
        /// This layout matches ImportMainForm except for its label, its LayoutCommand of
        /// IMPORTTERMFORM and its DoImportTerm button.
        /// </summary>
        public LayoutConfiguration ImportTermForm => new FormConfiguration
        {
            LayoutCommand = "IMPORTTERMFORM",
            DataFields = new List<string> { "TermID", "ImportFile", "ResultsMessage" },
            Label = LabelConfiguration.TextOnly("Import Term Evaluations"),
            IgnoreDirty = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.FileUpload("ImportFile"),
                new Fast.Horizontal { FieldConfiguration.Button("DoImportTerm") },
                FieldConfiguration.TemplateField("{{ResultsMessage}}").WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = "ResultsMessage", Type = DataAwareChangeTypeEnum.AppendLine})
            }
        };

    }
}

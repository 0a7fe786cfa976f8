/*
 * Configures a view for moving column-based evaluation matrices in and out of the system, either
 * for one course and assessment period or for a whole term. Four states (EXPORTMAIN, EXPORTTERM,
 * IMPORTMAIN, IMPORTTERM) each name a layout command that matches one of the four forms below, and
 * each seeds TermID from the CurrentTerm client setting. Form buttons name the action properties
 * defined here, and those actions call methods on EvalMatrixImportExport. Export actions stream
 * back the byte array in result.List under a filename templated from term, period and course
 * lookups. Import actions copy ResultsMessage back onto the form, where a data-aware template
 * field shows it.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Net;
using System.Web;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Properties marked DataField are the values the forms bind to; the StateConfiguration,
    /// ActionConfiguration and LayoutConfiguration properties build new configuration objects on
    /// every get.
    /// </summary>
    public class EvaluationMatrixColumnarReconcileView : ViewConfiguration
    {
        /// <summary>
        /// Root of both picklist chains: CourseID and AssessmentPeriodID are keyed to it, and every
        /// state prefills it with the current term.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        [PicklistField(PicklistName = typeof(Term.TermPickList))]
        public Guid? TermID { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to TermID in OnlyShowRelatedItemsMode, so the
        /// term has to be chosen before a course can be.
        /// </summary>
        [DataField]
        [NiceName("Course")]
        [PicklistField(PicklistName = typeof(CoursesInTermPickList), Mode = PicklistMode.OnlyShowRelatedItemsMode, DynamicPropertyName = "TermID")]
        public Guid? CourseID { get; set; }

        /// <summary>
        /// Keyed to CourseID, so it sits one step below the course in the chain; the Export
        /// template lambda reads the underlying AssessmentPeriodID from the record this ID loads.
        /// </summary>
        [DataField]
        [NiceName("Assessment Period")]
        [PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.OnlyShowRelatedItemsMode, DynamicPropertyName = "CourseID")]
        public Guid? CourseJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// Shares the "Assessment Period" label with CourseJoinAssessmentPeriodID but is keyed
        /// straight to TermID; only the term export form and the ExportAll template lambda use it.
        /// </summary>
        [DataField]
        [NiceName("Assessment Period")]
        [PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.OnlyShowRelatedItemsMode, DynamicPropertyName = "TermID")]
        public Guid? AssessmentPeriodID { get; set; }

        /// <summary>
        /// Uploaded workbook or archive; both import forms bind it through their FileUpload field.
        /// </summary>
        [DataField]
        public HttpPostedFile ImportFile { get; set; }

        /// <summary>
        /// DoNotEncode lets the import methods return formatted text that the {{ResultsMessage}}
        /// template field renders as is.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public String ResultsMessage { get; set; }

        /// <summary>
        /// Opens EXPORTMAINFORM with only TermID preset, so the user still picks the course and the
        /// course-period link before Export can template a filename.
        /// </summary>
        public StateConfiguration ExportMain
        {
            get
            {
                StateConfiguration retr = new StateConfiguration()
                {
                    Command = "EXPORTMAIN",
                    LayoutCommand = "EXPORTMAINFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p => new { TermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue() })
                };

                return retr;
            }
        }

        /// <summary>
        /// Opens EXPORTTERMFORM with TermID preset; AssessmentPeriodID is left for the user.
        /// </summary>
        public StateConfiguration ExportTerm
        {
            get
            {
                StateConfiguration retr = new StateConfiguration()
                {
                    Command = "EXPORTTERM",
                    LayoutCommand = "EXPORTTERMFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p => new { TermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue() })
                };

                return retr;
            }
        }

        /// <summary>
        /// Opens IMPORTTERMFORM; unlike ImportMain it sets no starting ResultsMessage.
        /// </summary>
        public StateConfiguration ImportTerm
        {
            get
            {
                StateConfiguration retr = new StateConfiguration()
                {
                    Command = "IMPORTTERM",
                    LayoutCommand = "IMPORTTERMFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p => new { TermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue() })
                };

                return retr;
            }
        }

        /// <summary>
        /// Opens IMPORTMAINFORM and puts a prompt into ResultsMessage, which the form's result
        /// field shows until an import replaces it.
        /// </summary>
        public StateConfiguration ImportMain
        {
            get
            {
                StateConfiguration retr = new StateConfiguration()
                {
                    Command = "IMPORTMAIN",
                    LayoutCommand = "IMPORTMAINFORM",
                    Method = MethodConfiguration.LambdaMethod(
                        p => new
                        {
                            TermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue(),
                            ResultsMessage = "Select a file and then click Import."
                        })
                };

                return retr;
            }
        }

        /// <summary>
        /// Every form's top toolbar refers to this action by the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Bound to the "Import" button on IMPORTMAINFORM.
        /// </summary>
        public ActionConfiguration Import
        {
            get
            {
                ActionConfiguration retr = new ActionConfiguration() { Command = "IMPORT" };
                retr.Label = LabelConfiguration.TextAndIcon("Import", "tw-icon-save");
                retr.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Copies the ResultsMessage returned by DoImportColumnar back onto the form, which
                // the data-aware template field then redisplays.
                retr.ApplyParametersOnReturn = new List<String>() { "ResultsMessage" };
                retr.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "DoImportColumnar");

                return retr;
            }
        }

        /// <summary>
        /// Bound to the "DoImportTerm" button on IMPORTTERMFORM; like Import it sends
        /// ResultsMessage back, but it calls DoImportTermColumnar.
        /// </summary>
        public ActionConfiguration DoImportTerm
        {
            get
            {
                ActionConfiguration retr = new ActionConfiguration() { Command = "DOIMPORTTERM" };
                retr.Label = LabelConfiguration.TextAndIcon("Import Term", "tw-icon-save");
                retr.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                retr.ApplyParametersOnReturn = new List<String>() { "ResultsMessage" };
                retr.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "DoImportTermColumnar");

                return retr;
            }
        }

        /// <summary>
        /// Single-course download: ExportSingleFileColumnar builds the file and the lambdas below
        /// name it and pull out its bytes.
        /// </summary>
        public ActionConfiguration Export
        {
            get
            {
                ActionConfiguration retr = new ActionConfiguration() { Command = "EXPORT" };

                retr.Label = LabelConfiguration.TextAndIcon("Export", "tw-icon-save");
                retr.IsFileDownload = true;
                retr.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                retr.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "ExportSingleFileColumnar");
                // Supplies the values that fill the {{...}} placeholders in DownloadFilename.
                retr.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(
                    p => 
                    {
                        Guid? TermID = p.GetValueOr<Guid?>("TermID", null);
                        Guid? CourseID = p.GetValueOr<Guid?>("CourseID", null);
                        Guid? CourseJoinAssessmentPeriodID = p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID", null);

                        // Without all three IDs no lookups run and null is returned, so no
                        // template values are supplied.
                        if (TermID == null || CourseID == null || CourseJoinAssessmentPeriodID == null) return null;

                        var term = Term.App.Get(TermID.Value);
                        // The period is reached through the course-period link record, which is
                        // why the form asks for CourseJoinAssessmentPeriodID instead of
                        // AssessmentPeriodID.
                        var courseJoinAssessmentPeriod = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
                        // GetFull is used because the period type title is needed for the
                        // filename.
                        var assessmentPeriod = AssessmentPeriod.App.GetFull(courseJoinAssessmentPeriod.AssessmentPeriodID);
                        var course = Course.App.Get(CourseID.Value);

                        // Property names here must match the placeholders in DownloadFilename;
                        // TermTitle is supplied but the filename does not use it.
                        var dict = new ParameterDictionary(
                            new
                            {
                                TermTitle = term.Title,
                                TermCode = term.Code,
                                AssessmentPeriodType = assessmentPeriod.AssessmentPeriodTypeTitle,
                                AssessmentPeriodDueDate = assessmentPeriod.AssessmentDueDate.ToProperString(),
                                CourseTitle = course.Title
                            }
                        );

                        return dict;
                    }                    
                );

                retr.GetDownloadData = 
                    result =>
                    {
                        // The export method hands back its file in result.List; the 'as' cast
                        // yields null if that value is not a byte array.
                        var data = result.List as byte[];
                        return data;
                    }
                    ;
                retr.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
                // For example, TermCode "T1", period type "Final", due date "D" and course "Math"
                // give "T1 - Final:D - Math.xlsx".
                retr.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx";

                return retr;
            }
        }

        /// <summary>
        /// Term-wide download: needs only TermID and AssessmentPeriodID, and ExportTermFileColumnar
        /// produces one file covering every course.
        /// </summary>
        public ActionConfiguration ExportAll
        {
            get
            {
                ActionConfiguration retr = new ActionConfiguration() { Command = "EXPORTALL" };

                retr.Label = LabelConfiguration.TextAndIcon("Export All", "tw-icon-save");
                retr.IsFileDownload = true;
                retr.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                retr.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "ExportTermFileColumnar");
                retr.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        Guid? TermID = p.GetValueOr<Guid?>("TermID", null);                        
                        Guid? AssessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID", null);

                        // With either ID missing the lookups are skipped and null is returned.
                        if (TermID == null || AssessmentPeriodID == null) return null;

                        var term = Term.App.Get(TermID.Value);                        
                        // AssessmentPeriodID is used directly here, with no course-period link in
                        // between.
                        var assessmentPeriod = AssessmentPeriod.App.GetFull(AssessmentPeriodID.Value);                        

                        // Same keys as the single-course export minus CourseTitle, which the
                        // filename below replaces with the literal "All Courses".
                        var dict = new ParameterDictionary(
                            new
                            {
                                TermTitle = term.Title,
                                TermCode = term.Code,
                                AssessmentPeriodType = assessmentPeriod.AssessmentPeriodTypeTitle,
                                AssessmentPeriodDueDate = assessmentPeriod.AssessmentDueDate.ToProperString()                                
                            }
                        );

                        return dict;
                    }
                );

                retr.GetDownloadData =
                    result =>
                    {
                        var data = result.List as byte[];
                        return data;
                    }
                    ;
                retr.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
                // For example, TermCode "T1", type "Final", due date "D" give "T1 - Final:D - All
                // Courses.zip".
                retr.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - All Courses.zip";

                return retr;
            }
        }

        /// <summary>
        /// Layout shown for EXPORTMAIN: the three cascading pickers, then the Export button.
        /// </summary>
        public LayoutConfiguration ExportMainForm
        {
            get
            {
                FormConfiguration retr = new FormConfiguration();
                retr.LayoutCommand = "EXPORTMAINFORM";
                // Listed in chain order: term, then course, then the course-period link.
                retr.DataFields = new List<String>() { "TermID", "CourseID", "CourseJoinAssessmentPeriodID" };
                retr.Label = LabelConfiguration.TextOnly("Export Single Course Evaluations : Column-Based");
                retr.IgnoreDirty = true;
                retr.TopToolbar = new List<ToolbarItemConfiguration>() {
                                    ToolbarItemConfiguration.Action("Close")
                                };
                retr.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("CourseID"),
                    FieldConfiguration.Auto("CourseJoinAssessmentPeriodID"),
                    FieldConfiguration.Button("Export")
                };

                return retr;
            }
        }

        /// <summary>
        /// Layout shown for EXPORTTERM: term and period pickers feeding the ExportAll button.
        /// </summary>
        public LayoutConfiguration ExportTermForm
        {
            get
            {
                FormConfiguration retr = new FormConfiguration();
                retr.LayoutCommand = "EXPORTTERMFORM";
                retr.DataFields = new List<String>() { "TermID", "AssessmentPeriodID" };
                retr.Label = LabelConfiguration.TextOnly("Export All Course Evaluations for Term : Column-Based");
                retr.IgnoreDirty = true;
                retr.TopToolbar = new List<ToolbarItemConfiguration>() {
                                    ToolbarItemConfiguration.Action("Close")
                                };
                retr.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("TermID"),                    
                    FieldConfiguration.Auto("AssessmentPeriodID"),                    
                    FieldConfiguration.Button("ExportAll")
                };

                return retr;
            }
        }

        /// <summary>
        /// Layout shown for IMPORTMAIN; it carries ResultsMessage so the message set by the state
        /// or returned by Import can be displayed.
        /// </summary>
        public LayoutConfiguration ImportMainForm
        {
            get
            {
                FormConfiguration retr = new FormConfiguration();
                retr.LayoutCommand = "IMPORTMAINFORM";
                retr.DataFields = new List<String>() { "TermID", "ImportFile", "ResultsMessage" };
                retr.Label = LabelConfiguration.TextOnly("Import Single Evaluations : Column-Based");
                retr.IgnoreDirty = true;
                retr.TopToolbar = new List<ToolbarItemConfiguration>() {
                                    ToolbarItemConfiguration.Action("Close")
                                };
                // Top to bottom: file-type prompt, upload field, Import button, then a template
                // field whose data awareness sets it whenever ResultsMessage changes.
                retr.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField(
                        @"Please provide an Excel (.xlsx) file."
                    ),
                    FieldConfiguration.FileUpload("ImportFile"),

                    new Horizontal(new FFH()
                    {
                        FieldConfiguration.Button("Import")
                    }),

                    FieldConfiguration.TemplateField(
                        @"{{ResultsMessage}}").
                        WithDataAwareness(
                            new DataAwareChangeConfiguration()
                            {
                                PropertyName = "ResultsMessage",
                                Type = DataAwareChangeTypeEnum.Set
                            }
                        )
                };

                return retr;
            }
        }

        /// <summary>
        /// Layout shown for IMPORTTERM; the same structure as the single import form, but it asks
        /// for a .zip and its button runs DoImportTerm.
        /// </summary>
        public LayoutConfiguration ImportTermForm
        {
            get
            {
                FormConfiguration retr = new FormConfiguration();
                retr.LayoutCommand = "IMPORTTERMFORM";
                retr.DataFields = new List<String>() { "TermID", "ImportFile", "ResultsMessage" };
                retr.Label = LabelConfiguration.TextOnly("Import All Course Evaluations for Term : Column-Based");
                retr.IgnoreDirty = true;
                retr.TopToolbar = new List<ToolbarItemConfiguration>() {
                                    ToolbarItemConfiguration.Action("Close")
                                };
                retr.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField(
                        @"Please provide a .zip file."
                    ),
                    FieldConfiguration.FileUpload("ImportFile"),

                    new Horizontal(new FFH()
                    {
                        FieldConfiguration.Button("DoImportTerm")
                    }),

                    FieldConfiguration.TemplateField(
                        @"{{ResultsMessage}}").
                        WithDataAwareness(
                            new DataAwareChangeConfiguration()
                            {
                                PropertyName = "ResultsMessage",
                                Type = DataAwareChangeTypeEnum.Set
                            }
                        )
                };

                return retr;
            }
        }
    }
}

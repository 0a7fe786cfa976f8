/*
 * Sets up the screens and actions for exporting and importing evaluation matrix data, either for
 * one course and assessment period or for a whole term. Each of the four states pairs a command
 * with a form layout through a shared LayoutCommand string, and seeds that form with the client's
 * current term. The forms collect picklist choices or an uploaded file. Their buttons name actions
 * that call methods on EvalMatrixImportExport by method name. Exports return bytes as a download
 * whose filename is filled from looked-up record details, and imports send ResultsMessage back so
 * the form's message area redraws.
 */
using System;
using System.Collections.Generic;

using System.Web;

using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Net;

namespace Galsanex.Platform.Application.Views
{
    public class EvaluationMatrixReconcileView : ViewConfiguration
    {
        /// <summary>
        /// Root of the linked picklists: CourseID and AssessmentPeriodID both take their option
        /// lists from this value.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Static)]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Options come from CoursesInTermPickList keyed on TermID, so the list stays empty or
        /// stale until a term is chosen.
        /// </summary>
        [DataField]
        [NiceName("Course")]
        [PicklistField(PicklistName = typeof(CoursesInTermPickList), Mode = PicklistMode.LinkedDynamic, DynamicPropertyName = "TermID")]
        public Guid? CourseID { get; set; }

        /// <summary>
        /// Third link in the Term → Course → this chain, keyed on CourseID; only the single-course
        /// export form uses it.
        /// </summary>
        [DataField]
        [NiceName("Assessment Period")]
        [PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.LinkedDynamic, DynamicPropertyName = "CourseID")]
        public Guid? CourseJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// Shares the "Assessment Period" label with CourseJoinAssessmentPeriodID but is keyed on
        /// TermID rather than CourseID; only the term export form uses it.
        /// </summary>
        [DataField]
        [NiceName("Assessment Period")]
        [PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.LinkedDynamic, DynamicPropertyName = "TermID")]
        public Guid? AssessmentPeriodID { get; set; }

        /// <summary>
        /// Upload shared by both import forms; the term import form asks for a .zip here.
        /// </summary>
        [DataField]
        public HttpPostedFile ImportFile { get; set; }

        /// <summary>
        /// Filled by the ImportMain state's prompt and by the import actions' return values, and
        /// shown through the "{{ResultsMessage}}" template field on both import forms.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string ResultsMessage { get; set; }

        public StateConfiguration ExportMain
        {
            get
            {
                // Uses the same state pattern as the other three: Command starts the state, and
                // LayoutCommand picks the form whose LayoutCommand equals it, here ExportMainForm.
                var sc = new StateConfiguration();
                sc.Command = "EXPORTMAIN";
                sc.LayoutCommand = "EXPORTMAINFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // RecordID is the client's current term and may be null when none is set.
                    Guid? currentTerm = ClientSettings.CurrentTerm.GetValue();
                    return new { RecordID = currentTerm };
                });
                return sc;
            }
        }

        public StateConfiguration ExportTerm
        {
            get
            {
                // Opens ExportTermForm, seeded with the current term just as ExportMain is.
                var sc = new StateConfiguration();
                sc.Command = "EXPORTTERM";
                sc.LayoutCommand = "EXPORTTERMFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? currentTerm = ClientSettings.CurrentTerm.GetValue();
                    return new { RecordID = currentTerm };
                });
                return sc;
            }
        }

        public StateConfiguration ImportTerm
        {
            get
            {
                // Opens ImportTermForm; unlike ImportMain it supplies no ResultsMessage, so the
                // message area starts with no prompt.
                var sc = new StateConfiguration();
                sc.Command = "IMPORTTERM";
                sc.LayoutCommand = "IMPORTTERMFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? currentTerm = ClientSettings.CurrentTerm.GetValue();
                    return new { RecordID = currentTerm };
                });
                return sc;
            }
        }

        public StateConfiguration ImportMain
        {
            get
            {
                // Opens ImportMainForm with the current term plus a starting prompt that the
                // form's ResultsMessage template shows before any import runs.
                var sc = new StateConfiguration();
                sc.Command = "IMPORTMAIN";
                sc.LayoutCommand = "IMPORTMAINFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? currentTerm = ClientSettings.CurrentTerm.GetValue();
                    return new { RecordID = currentTerm, ResultsMessage = "Select a file and then click Import." };
                });
                return sc;
            }
        }
        /// <summary>
        /// Every form's top toolbar refers to this action by its property name "Close".
        /// </summary>
        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        public ActionConfiguration Import
        {
            get {
                // Bound to the "Import" button on ImportMainForm; the work is done by
                // EvalMatrixImportExport.DoImport.
                var ac = new ActionConfiguration();
                ac.Command = "IMPORT";
                ac.Label = LabelConfiguration.TextAndIcon("Import", "tw-icon-save");
                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Copies ResultsMessage from the method's result back onto the form, where the
                // data-aware template field redraws it.
                ac.ApplyParametersOnReturn = new List<string>() { "ResultsMessage" };
                ac.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "DoImport");
                return ac;
            }
        }

        public ActionConfiguration DoImportTerm
        {
            get
            {
                // Term-level twin of Import, bound to the "DoImportTerm" button on ImportTermForm
                // and calling the method of the same name.
                var ac = new ActionConfiguration();
                ac.Command = "DOIMPORTTERM";
                ac.Label = LabelConfiguration.TextAndIcon("Import Term", "tw-icon-save");
                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                ac.ApplyParametersOnReturn = new List<string>() { "ResultsMessage" };
                ac.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "DoImportTerm");
                return ac;
            }
        }

        public ActionConfiguration Export
        {
            get
            {
                // Single-course download, bound to the "Export" button on ExportMainForm;
                // ExportSingleFile produces the content.
                var ac = new ActionConfiguration();
                ac.Command = "EXPORT";
                ac.Label = LabelConfiguration.TextAndIcon("Export", "tw-icon-save");
                ac.IsFileDownload = true;
                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                ac.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "ExportSingleFile");
                // Builds the values used in DownloadFilename. All three IDs must be set; if any is
                // missing it returns null. For example, a chosen term, course and join record
                // yield TermCode, AssessmentPeriodType, AssessmentPeriodDueDate and CourseTitle
                // for the name.
                ac.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? term = p.GetValueOr<Guid?>("TermID", null);
                    Guid? course = p.GetValueOr<Guid?>("CourseID", null);
                    Guid? cjap = p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID", null);
                    if (term != null && course != null && cjap != null)
                    {
                        Term t = GalsanexCrudApplicationLogic<Term, Platform.Application.Data.tw_Term, Term.Full, Guid, Term.App>.Get(term.Value);
                        CourseJoinAssessmentPeriod c = GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod, Platform.Application.Data.tw_CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, Guid, CourseJoinAssessmentPeriod.App>.Get(cjap.Value);
                        // The assessment period is reached through the join record's
                        // AssessmentPeriodID, because this form never collects AssessmentPeriodID
                        // directly.
                        AssessmentPeriod.Full p1 = GalsanexCrudApplicationLogic<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.GetFull(c.AssessmentPeriodID);
                        Course o = GalsanexCrudApplicationLogic<Course, Platform.Application.Data.tw_Course, Course.Full, Guid, Course.App>.Get(course.Value);
                        return new ParameterDictionary(new
                        {
                            TermTitle = t.Title,
                            TermCode = t.Code,
                            AssessmentPeriodType = p1.AssessmentPeriodTypeTitle,
                            AssessmentPeriodDueDate = p1.AssessmentDueDate.ToProperString(),
                            CourseTitle = o.Title
                        });
                    }
                    else
                    {
                        return null;
                    }
                });
                ac.GetDownloadData = result =>
                {
                    // The export method's bytes arrive in result.List; the "as" cast gives null if
                    // List holds anything other than a byte array.
                    var content = result.List as byte[];
                    return content;
                };
                ac.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
                // Each {{...}} placeholder must match a key in the templating dictionary above;
                // TermTitle is supplied but not used here.
                ac.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx";
                return ac;
            }
        }

        public ActionConfiguration ExportAll
        {
            get
            {
                // Whole-term download, bound to the "ExportAll" button on ExportTermForm;
                // ExportTermFile produces the content.
                var ac = new ActionConfiguration();
                ac.Command = "EXPORTALL";
                ac.Label = LabelConfiguration.TextAndIcon("Export All", "tw-icon-save");
                ac.IsFileDownload = true;
                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                ac.Method = MethodConfiguration.MethodInvoke(typeof(EvalMatrixImportExport), "ExportTermFile");
                ac.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                {
                    // Needs only the term and assessment period; any missing value makes the
                    // lambda return null, as in Export.
                    Guid? termID = p.GetValueOr<Guid?>("TermID", null);
                    Guid? assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID", null);
                    if (termID != null && assessmentPeriodID != null)
                    {
                        Term t = GalsanexCrudApplicationLogic<Term, Platform.Application.Data.tw_Term, Term.Full, Guid, Term.App>.Get(termID.Value);
                        // The period comes straight from AssessmentPeriodID here, since this form
                        // has no course or join record.
                        AssessmentPeriod.Full ap = GalsanexCrudApplicationLogic<AssessmentPeriod, Platform.Application.Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.GetFull(assessmentPeriodID.Value);
                        return new ParameterDictionary(new
                        {
                            TermTitle = t.Title,
                            TermCode = t.Code,
                            AssessmentPeriodType = ap.AssessmentPeriodTypeTitle,
                            AssessmentPeriodDueDate = ap.AssessmentDueDate.ToProperString()
                        });
                    }
                    else
                    {
                        return null;
                    }
                });
                ac.GetDownloadData = result =>
                {
                    // Same byte-array extraction as Export, with a null result if List is not a
                    // byte array.
                    var content = result.List as byte[];
                    return content;
                };
                ac.DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".csv");
                // No course is named, so the filename ends with fixed text and a .zip extension.
                ac.DownloadFilename = "{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - All Courses.zip";
                return ac;
            }
        }

        public LayoutConfiguration ExportMainForm
        {
            get
            {
                // Matched to the ExportMain state by the "EXPORTMAINFORM" LayoutCommand.
                var lc = new FormConfiguration();
                lc.LayoutCommand = "EXPORTMAINFORM";
                lc.DataFields = new List<string>() { "TermID", "CourseID", "CourseJoinAssessmentPeriodID" };
                lc.Label = LabelConfiguration.TextOnly("Export Single Course Evaluations : Row-Based");
                lc.IgnoreDirty = true;
                lc.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // Fields follow the picklist dependency order, and the button refers to the Export
                // action property by name.
                lc.Items = new List<LayoutFieldConfiguration>() 
                {
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("CourseID"),
                    FieldConfiguration.Auto("CourseJoinAssessmentPeriodID"),
                    FieldConfiguration.Button("Export")
                };
                return lc;
            }
        }

        public LayoutConfiguration ExportTermForm
        {
            get
            {
                // Matched to the ExportTerm state by "EXPORTTERMFORM"; it lists only the two
                // fields the ExportAll templating lambda reads.
                var lc = new FormConfiguration();
                lc.LayoutCommand = "EXPORTTERMFORM";
                lc.DataFields = new List<string>() { "TermID", "AssessmentPeriodID" };
                lc.Label = LabelConfiguration.TextOnly("Export All Course Evaluations in Term : Row-Based");
                lc.IgnoreDirty = true;
                lc.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // The ExportAll button sends TermID and AssessmentPeriodID to ExportTermFile.
                lc.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("AssessmentPeriodID"),
                    FieldConfiguration.Button("ExportAll")
                };
                return lc;
            }
        }

        public LayoutConfiguration ImportMainForm
        {
            get
            {
                // Matched to the ImportMain state; TermID is listed in DataFields but has no
                // visible control, so only the seeded value is held.
                var lc = new FormConfiguration();
                lc.LayoutCommand = "IMPORTMAINFORM";
                lc.DataFields = new List<string>() { "TermID", "ImportFile", "ResultsMessage" };
                lc.Label = LabelConfiguration.TextOnly("Import Single Course Evaluations : Row-Based");
                lc.IgnoreDirty = true;
                lc.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // The template field is data-aware on ResultsMessage, so the text returned by the
                // Import action updates the page in place.
                lc.Items = new List<LayoutFieldConfiguration>() {FieldConfiguration.FileUpload("ImportFile"),
                    new Fast.Horizontal(new FFH()
                    {
                         FieldConfiguration.Button("Import")
                    }),
                    FieldConfiguration.TemplateField("{{ResultsMessage}}")
                        .WithDataAwareness(
                            new DataAwareChangeConfiguration(){PropertyName = "ResultsMessage",
                                Type = DataAwareChangeTypeEnum.UpdateUI})};
                return lc;
            }
        }

        public LayoutConfiguration ImportTermForm
        {
            get
            {
                // Matched to the ImportTerm state; it has the same data fields as ImportMainForm
                // but calls DoImportTerm.
                var lc = new FormConfiguration();
                lc.LayoutCommand = "IMPORTTERMFORM";
                lc.DataFields = new List<string>() { "TermID", "ImportFile", "ResultsMessage" };
                lc.Label = LabelConfiguration.TextOnly("Import All Course Evaluations for Term : Row-Based");
                lc.IgnoreDirty = true;
                lc.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // Leading template text asks for a .zip, then the upload, the DoImportTerm button
                // and the data-aware results message follow.
                lc.Items = new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Please provide a .zip file."),
                    FieldConfiguration.FileUpload("ImportFile"),
                    new Fast.Horizontal(new FFH()
                    {
                         FieldConfiguration.Button("DoImportTerm")
                    }),
                    FieldConfiguration.TemplateField("{{ResultsMessage}}")
                        .WithDataAwareness(
                            new DataAwareChangeConfiguration(){PropertyName = "ResultsMessage",
                                Type = DataAwareChangeTypeEnum.UpdateUI})};
                return lc;
            }
        }
    }
}

/*
 * Turns the base import flow into a single pass: uploading goes from the upload form straight to
 * the results form and skips the resolve-and-commit step, so this class supplies neither a
 * run-immediately method nor a commit method. Its labels say "Import" rather than "Reconcile".
 */
namespace Galsanex.Platform.Application.Views
{
    using System.Collections.Generic;
    using Galsanex.Common.Admin.Views;

    public abstract class ImportOneStepViewBase : ImportViewBase
    {
        /// <summary>
        /// Both stay null because DoUpload below now lands on RESULTS rather than RESOLVE, and the
        /// resolve form is the only form that shows AcceptChanges.
        /// </summary>
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => null;
        public override MethodConfiguration CommitChangesMethod => null;

        public override LayoutConfiguration UploadForm
        {
            get
            {
                LayoutConfiguration form = base.UploadForm;
                form.Label = LabelConfiguration.TextOnly($"{TitleForLabels} Import");
                // Drops the block that the base adds under PropertyName "FHFFH" on testing sites,
                // with its DoUpload button, so DoUploadAndRun is the form's only upload button.
                form.Items.RemoveBy("FHFFH");
                return form;
            }
        }
        public override ActionConfiguration DoUpload
        {
            get
            {
                ActionConfiguration action = base.DoUpload;
                action.OnSuccessChangeToCommand = "RESULTS";
                return action;
            }
        }
        public override ActionConfiguration DoUploadAndRun
        {
            get
            {
                ActionConfiguration action = base.DoUploadAndRun;
                // The base lambda would invoke the null UploadFileAndRunImmediatelyMethod. Reusing
                // DoUpload's method calls UploadFileMethod instead, which stores the file under a
                // new log; RESULTS takes that log's ImportLogID from the answer.
                action.Method = base.DoUpload.Method;
                action.ApplyParametersOnReturn = new List<string>() { "ImportLogID" };
                return action;
            }
        }
        public override LayoutConfiguration ResultsForm
        {
            get
            {
                LayoutConfiguration form = base.ResultsForm;
                form.Label = LabelConfiguration.TextOnly($"Final Results of {TitleForLabels} Import");
                return form;
            }
        }
    }
}

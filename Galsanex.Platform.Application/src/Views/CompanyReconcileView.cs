/*
 * Configures the company reconcile screen on ImportViewBase. Upload, upload-and-run and commit
 * each point at a CompanyReconcile method named by string. The CSV and Excel starter files come
 * from CompanyReconcile delegates. The class keeps no state; the base view reads these properties
 * and invokes what they return.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class CompanyReconcileView : ImportViewBase
    {
        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // The method is named by string, so renaming CompanyReconcile.UploadFile still
                // compiles but breaks this lookup; the same holds for the other two names below.
                return MethodConfiguration.MethodInvoke(typeof(CompanyReconcile), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(CompanyReconcile), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            // Hands over the method itself, uncalled; the CSV text is built only when the base
            // view invokes the delegate.
            get { return CompanyReconcile.GetStarterFileCSV; }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return CompanyReconcile.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "CompanyReconcileStartFile.xlsx";
            }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(CompanyReconcile), "CommitChanges");
            }
        }

        public override string TitleForLabels
        {
            get { return "Company"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "CompanyReconcileStartFile.csv"; }
        }
    }
}

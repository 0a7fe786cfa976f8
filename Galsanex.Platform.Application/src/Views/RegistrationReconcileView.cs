/*
 * Configures the registration reconcile screen on ImportViewBase. Upload, upload-and-run and
 * commit each name a method on RegistrationReconcile. The CSV and Excel starter files come from
 * RegistrationReconcile delegates under matching file names. The class keeps no state.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class RegistrationReconcileView : ImportViewBase
    {
        public override string TitleForLabels
        {
            get { return "Registration"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "RegistrationReconcileStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on RegistrationReconcile, because the
                // string is not checked by the compiler; the same applies to the other two names.
                return MethodConfiguration.MethodInvoke(typeof(RegistrationReconcile), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(RegistrationReconcile), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            // The method is passed as a delegate and runs only when the base view asks for the
            // starter CSV.
            get { return RegistrationReconcile.GetStarterFileCSV; }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(RegistrationReconcile), "CommitChanges");
            }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return RegistrationReconcile.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "RegistrationReconcileStarterFile.xlsx";
            }
        }
    }
}

/*
 * Configures event import on ImportViewBase. Upload, upload-and-run and commit each name a method
 * on EventImport. The CSV and Excel starter files come from EventImport delegates and are offered
 * under the EventReconcileStarterFile names. No state is kept; the base view calls these hooks.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class EventImportView : ImportViewBase
    {
        public override string TitleForLabels
        {
            get { return "Events"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "EventReconcileStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // All three MethodInvoke targets in this class are matched by string, so each must
                // stay in step with EventImport's method names.
                return MethodConfiguration.MethodInvoke(typeof(EventImport), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(EventImport), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get
            {
                // The delegate is handed over uncalled; the base view runs it when a starter CSV
                // is requested.
                return EventImport.GetStarterFileCSV;
            }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(EventImport), "CommitChanges");
            }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return EventImport.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "EventReconcileStarterFile.xlsx";
            }
        }
    }
}

/*
 * Configures the task template import screen on ImportViewBase. Upload, upload-and-run and commit
 * each name a method on TaskTemplateImport. The CSV and Excel starter files come from
 * TaskTemplateImport delegates under the TaskTemplateStarterFile names. The class keeps no state;
 * the base view reads these hooks and invokes what they return.
 */
using System;
using System.Threading.Tasks;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class TaskTemplateImportView : ImportViewBase
    {
        public override string TitleForLabels
        {
            get { return "Task Template"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "TaskTemplateStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on TaskTemplateImport, because the string
                // is not checked by the compiler; the same holds for the other MethodInvoke names
                // here.
                return MethodConfiguration.MethodInvoke(typeof(TaskTemplateImport), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(TaskTemplateImport), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get
            {
                // The delegate is returned uncalled, so the CSV text is built only when the base
                // view invokes it.
                return TaskTemplateImport.GetStarterFileCSV;
            }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(TaskTemplateImport), "CommitChanges");
            }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return TaskTemplateImport.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "TaskTemplateStarterFile.xlsx";
            }
        }
    }
}

/*
 * Points the shared import view at EmployeeReconcile. It gives three method configurations, for
 * upload, upload-and-run and commit, and two delegates that return CSV text or Excel bytes for a
 * starter file, with matching .csv and .xlsx names under the label Employee.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class EmployeeReconcileView : ImportViewBase
    {  
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(EmployeeReconcile), nameof(EmployeeReconcile.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(EmployeeReconcile), nameof(EmployeeReconcile.UploadFileAndRun));
        public override Func<string> GetStarterFileMethod => EmployeeReconcile.GetStarterFileCSV;
        /// <summary>
        /// The Excel starter comes back as raw bytes, unlike the CSV starter's string, so the two
        /// delegates have different types.
        /// </summary>
        public override Func<byte[]> GetStarterFileMethodExcel => EmployeeReconcile.GetStarterFileExcel;
        public override string StarterFilenameWithExtensionForExcel => "EmployeeReconcileStartFile.xlsx";
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(EmployeeReconcile), nameof(EmployeeReconcile.CommitChanges));
        public override string TitleForLabels => "Employee";
        public override string StarterFilenameWithExtension => "EmployeeReconcileStartFile.csv";
    }
}

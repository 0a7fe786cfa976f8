/*
 * Maps the shared import view onto HealthPermissionImport. The base view receives that class's
 * upload, upload-and-run and commit members by name, its CSV and Excel starter builders as
 * delegates, and the HealthPermissionImportStartFile names with .csv and .xlsx extensions.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class HealthPermissionImportView : ImportViewBase
    {
        /// <summary>
        /// Each MethodConfiguration pairs the HealthPermissionImport type with a member name;
        /// MethodInvoke records the pair, and nothing is called here.
        /// </summary>
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(HealthPermissionImport), nameof(HealthPermissionImport.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(HealthPermissionImport), nameof(HealthPermissionImport.UploadFileAndRun));
        public override Func<string> GetStarterFileMethod => HealthPermissionImport.GetStarterFileCSV;
        public override Func<byte[]> GetStarterFileMethodExcel => HealthPermissionImport.GetStarterFileExcel;
        public override string StarterFilenameWithExtensionForExcel => "HealthPermissionImportStartFile.xlsx";
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(HealthPermissionImport), nameof(HealthPermissionImport.CommitChanges));
        public override string TitleForLabels => "Health Permission";
        public override string StarterFilenameWithExtension => "HealthPermissionImportStartFile.csv";
    }
}

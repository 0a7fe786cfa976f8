/*
 * Configures the shared import view for health conditions. The upload, upload-and-run and commit
 * steps are HealthConditionImport methods found by type and name, and the starter files come from
 * its CSV and Excel builders, with names sharing the HealthConditionImportStartFile base.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class HealthConditionImportView : ImportViewBase
    {
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(HealthConditionImport), nameof(HealthConditionImport.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(HealthConditionImport), nameof(HealthConditionImport.UploadFileAndRun));
        public override Func<string> GetStarterFileMethod => HealthConditionImport.GetStarterFileCSV;
        public override Func<byte[]> GetStarterFileMethodExcel => HealthConditionImport.GetStarterFileExcel;
        /// <summary>
        /// The .xlsx name pairs with GetStarterFileMethodExcel, just as the .csv name below pairs
        /// with GetStarterFileMethod; keep each extension matching its builder's format.
        /// </summary>
        public override string StarterFilenameWithExtensionForExcel => "HealthConditionImportStartFile.xlsx";
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(HealthConditionImport), nameof(HealthConditionImport.CommitChanges));
        public override string TitleForLabels => "Health Condition";
        public override string StarterFilenameWithExtension => "HealthConditionImportStartFile.csv";
    }
}

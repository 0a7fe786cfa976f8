/*
 * Adapts the shared import view to health medication categories. It returns
 * HealthMedicationCategoryImport's upload, upload-and-run and commit methods as invocation
 * configurations, and its static CSV and Excel starter builders as delegates, with the starter
 * file names and the Health Medication Category label. Every member is an expression-bodied
 * override, so each value is rebuilt on every read and the view holds no state of its own.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class HealthMedicationCategoryImportView : ImportViewBase
    {
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryImport), nameof(HealthMedicationCategoryImport.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryImport), nameof(HealthMedicationCategoryImport.UploadFileAndRun));
        public override Func<string> GetStarterFileMethod => HealthMedicationCategoryImport.GetStarterFileCSV;
        public override Func<byte[]> GetStarterFileMethodExcel => HealthMedicationCategoryImport.GetStarterFileExcel;
        public override string StarterFilenameWithExtensionForExcel => "HealthMedicationCategoryImportStartFile.xlsx";
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(HealthMedicationCategoryImport), nameof(HealthMedicationCategoryImport.CommitChanges));
        public override string TitleForLabels => "Health Medication Category";
        public override string StarterFilenameWithExtension => "HealthMedicationCategoryImportStartFile.csv";
    }
}

/*
 * Supplies the shared import view with HealthVaccinationImport's entry points, referenced by type
 * and nameof: upload, upload and run immediately, and commit. It also gives CSV text and Excel
 * byte starter builders and their matching file names under the label Health Vaccination.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class HealthVaccinationImportView : ImportViewBase
    {
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(HealthVaccinationImport), nameof(HealthVaccinationImport.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(HealthVaccinationImport), nameof(HealthVaccinationImport.UploadFileAndRun));
        public override Func<string> GetStarterFileMethod => HealthVaccinationImport.GetStarterFileCSV;
        public override Func<byte[]> GetStarterFileMethodExcel => HealthVaccinationImport.GetStarterFileExcel;
        public override string StarterFilenameWithExtensionForExcel => "HealthVaccinationImportStartFile.xlsx";
        /// <summary>
        /// CommitChangesMethod follows the same type-and-nameof pattern as the upload entries, so
        /// all three invocations target HealthVaccinationImport.
        /// </summary>
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(HealthVaccinationImport), nameof(HealthVaccinationImport.CommitChanges));
        public override string TitleForLabels => "Health Vaccination";
        public override string StarterFilenameWithExtension => "HealthVaccinationImportStartFile.csv";
    }
}

/*
 * Connects the shared import view to HealthCareProviderReconcile. It supplies the members invoked
 * to upload a file, upload and run it, and commit it, plus the delegates that build CSV and Excel
 * starter files, their file names, and the Health Care Provider label.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class HealthCareProviderReconcileView : ImportViewBase
    {
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(HealthCareProviderReconcile), nameof(EmployeeReconcile.UploadFile));
        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(HealthCareProviderReconcile), nameof(EmployeeReconcile.UploadFileAndRun));
        /// <summary>
        /// The starter file delegates bind to HealthCareProviderReconcile's static builders; this
        /// view only hands them to the base and never calls them itself.
        /// </summary>
        public override Func<string> GetStarterFileMethod => HealthCareProviderReconcile.GetStarterFileCSV;
        public override Func<byte[]> GetStarterFileMethodExcel => HealthCareProviderReconcile.GetStarterFileExcel;
        public override string StarterFilenameWithExtensionForExcel => "HealthCareProviderReconcileStartFile.xlsx";
        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(HealthCareProviderReconcile), nameof(EmployeeReconcile.CommitChanges));
        public override string TitleForLabels => "Health Care Provider";
        public override string StarterFilenameWithExtension => "HealthCareProviderReconcileStartFile.csv";
    }
}

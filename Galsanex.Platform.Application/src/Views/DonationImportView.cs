/*
 * Configures the donation import screen on ImportOneStepViewBase. Uploads are routed to
 * DonationImport.UploadFile, and CSV and Excel starter files come from DonationImport delegates.
 * Unlike the ImportViewBase views, it supplies no upload-and-run or commit method.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class DonationImportView : ImportOneStepViewBase
    {
        public override string TitleForLabels
        {
            get { return "Donation"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "DonationImportStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on DonationImport, because the compiler
                // does not check the string.
                return MethodConfiguration.MethodInvoke(typeof(DonationImport), "UploadFile");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get { return DonationImport.GetStarterFileCSV; }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                // The delegate is not invoked here; the workbook bytes are produced only when it
                // is called.
                return DonationImport.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "DonationImportStarterFile.xlsx";
            }
        }
    }
}

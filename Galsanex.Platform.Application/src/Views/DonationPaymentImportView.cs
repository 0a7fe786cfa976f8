/*
 * Configures the donation payment import screen on ImportOneStepViewBase. Uploads are routed to
 * DonationPaymentImport.UploadFile, and CSV and Excel starter files come from
 * DonationPaymentImport delegates. It supplies no upload-and-run or commit method.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class DonationPaymentImportView : ImportOneStepViewBase
    {
        public override string TitleForLabels
        {
            get { return "Donation Payment"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "DonationPaymentImportStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on DonationPaymentImport, because the
                // compiler does not check the string.
                return MethodConfiguration.MethodInvoke(typeof(DonationPaymentImport), "UploadFile");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get { return DonationPaymentImport.GetStarterFileCSV; }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                // The method group converts to Func<byte[]> and runs only when the base view calls
                // it.
                return DonationPaymentImport.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "DonationPaymentImportStarterFile.xlsx";
            }
        }
    }
}

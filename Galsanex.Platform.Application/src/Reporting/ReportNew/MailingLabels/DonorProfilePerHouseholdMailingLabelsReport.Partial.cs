/*
 * Designer setup for the household mailing-label report's print options.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using Galsanex.Common;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using System.Security.Principal;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels
{
  public partial class DonorProfilePerHouseholdMailingLabelsReport : MailingLabelsBaseReport
  {
        /// <summary>
        /// The BeginInit/EndInit pair wraps the property changes, and 30 detail rows still print
        /// when the data source is empty.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 30;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
	/// <summary>
	/// Hands the report run to DonationTaxReceiptByDonorProfileReport.
	/// </summary>
	public class DonationTaxReceiptByDonorProfileQueryVersion2 : GalsanexReportDatasourceBase<TaxReceiptReportParameters, DonationTaxReceiptByDonorProfile>
	{
		public override List<DonationTaxReceiptByDonorProfile> Run(TaxReceiptReportParameters Parameters)
		{
			return DonationTaxReceiptByDonorProfileReport.Run(Parameters);
		}

		/// <summary>
		/// Gets the list of the donor profile IDs and the (sub)folder each should be placed in the zip in.
		/// </summary>
		/// <param name="Parameters">The parameters of the report</param>
		public static List<Tuple<Guid, String>> GetDonorProfileIDsForZipping(ParameterDictionary Parameters)
		{
			// Each entry is copied into a new dictionary before the call.
			var ConvParameters = new Galsanex.Common.Lib.ParameterDictionary();
			foreach (var keyValuePair in Parameters)
			{
				ConvParameters.Add(keyValuePair.Key, keyValuePair.Value);
			}
		
			return DonationTaxReceiptByDonorProfileReport.GetDonorProfileIDsForZipping(ConvParameters);
		}
	}
}

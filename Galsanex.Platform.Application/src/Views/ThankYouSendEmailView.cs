/*
 * Configures a send-email form for donation thank-you records. Selection IDs, return-target IDs
 * and the parent ID are all read from DonationID, and the address is read from EmailAddress. Each
 * address is titled with the donor's first and last name, and the parent class id comes from
 * Donation. A successful send returns a plain success result and does nothing further with the
 * per-email results.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
	public class ThankYouSendEmailView : SendEmailViewBase<DonationThankYouNoInternalQuery>
	{
		[IsMoney]
		public decimal AmountPaid { get; set; }

		public override string FormTitle
		{
			get
			{
				return "Send Email for Donation Thank-Yous";
			}
		}

		public override string PropertyNameToGetSelectionIDsOn
		{
			get { return "DonationID"; }
		}


		public override string PropertyNameToGetEmailAddressFrom
		{
			get { return "EmailAddress"; }
		}


		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
		{
			get { return "DonationID"; }
		}

		public override Func<DonationThankYouNoInternalQuery, string> BuildEmailAddressTitleFunction
		{
			get
			{
				// The names are joined with one space, so an empty first name leaves a leading
				// space in the title.
				return d => { return $"{d.Firstname} {d.Lastname}"; };
			}
		}

		public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
		{
			return ValidationResultCollection.Success;
		}

		public override string ParentIDPropertyName
		{
			get
			{
				return "DonationID";
			}
		}

		public override int ParentSystemClassID
		{
			get
			{
				return new Donation().GetSystemClassId();
			}
		}

		public override Type ViewTypeForTemplateHints
		{
			get
			{
				return typeof(ThankYouSendEmailView);
			}
		}
	}
}

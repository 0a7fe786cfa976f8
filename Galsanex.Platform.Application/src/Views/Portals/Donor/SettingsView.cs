/*
 * Lets the user turn the payment confirmation email on or off. Main reads the current UserSettings
 * value into the form's single checkbox. Save writes the submitted value back and reports either
 * success or the exception it caught.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views.Portals.Donor
{
	public class SettingsView : ViewConfiguration
	{
		[DataField] [NiceName("Send a Confirmation Email whenever a payment is made")] public bool SendDonationPaymentConfirmationEmail { get; set; }

		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration
					   {
						   Command = "MAIN",
						   LayoutCommand = "MAINFORM",
						   Method = MethodConfiguration.LambdaMethod(p => new { SendDonationPaymentConfirmationEmail = UserSettings.SendDonationPaymentConfirmationEmail.GetValue() })
					   };
			}
		}

		public ActionConfiguration Save
		{
			get
			{
				return new ActionConfiguration
					   {
						   Command = "SAVE",
						   Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
						   Label = LabelConfiguration.TextAndIcon("Save Settings", "tw-icon-save"),
						   ResetDirty = true,
						   Method = MethodConfiguration.LambdaMethod(p =>
																	 {
																		 var results = ValidationResultCollection.Success;

																		 try
																		 {
																			 // If the parameter is absent, GetValueOr stores
																			 // true, which turns the email on.
																			 UserSettings.SendDonationPaymentConfirmationEmail.SetValue(p.GetValueOr("SendDonationPaymentConfirmationEmail", true));
																		 }
																		 catch (Exception e)
																		 {
																			 // The exception is not rethrown. It goes back inside
																			 // the result, and the success message is then set
																			 // only if WasSuccessful still holds.
																			 results.Add(e);
																		 }

																		 if (results.WasSuccessful)
																		 {
																			 results.Message = "Settings were saved successfully.";
																		 }

																		 return results;
																	 })
					   };
			}
		}

		public LayoutConfiguration MainForm
		{
			get
			{
				return new FormConfiguration
					   {
						   LayoutCommand = "MAINFORM",
						   DataFields = new List<string> {"SendDonationPaymentConfirmationEmail"},
						   TopToolbar = new List<ToolbarItemConfiguration>
										{
											ToolbarItemConfiguration.Action("Save")
										},
						   Items =
							   new List<LayoutFieldConfiguration>()
							   {
								   new FieldSetConfiguration()
								   {
									   // The checkbox is bound by name to
									   // SendDonationPaymentConfirmationEmail inside a labeled
									   // field set.
									   Label = LabelConfiguration.TextOnly("Payment Confirmation"),
									   Items = new List<LayoutFieldConfiguration>()
											   {
												   FieldConfiguration.CheckBox("SendDonationPaymentConfirmationEmail")
											   }
								   }
							   }
					   };
			}
		}
	}
}

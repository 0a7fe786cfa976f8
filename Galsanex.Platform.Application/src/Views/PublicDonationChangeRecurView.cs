/*
 * Lets a donor change an existing recurring gift in a public view that is never cached: cancel it,
 * change its amount, replace its payment details, or reschedule it with new payment details. The
 * MAIN state gets its data from App.GetChangeShape. The MAINFORM layout then shows a radio choice
 * whose value drives the rest of the form. A reaction turns that choice into ShowPayment,
 * ShowNewAmount and ShowSchedule flags that reveal fieldsets, and each action button appears only
 * for its matching choice value. The payment and reschedule actions rebuild a RecurringGiftShape
 * from the submitted parameters and hand it to App with the DonationRecurTemplateID, which they
 * require. CalculateRecurData is shared by two reactions and turns pledge fields into a payment
 * count and a per-payment amount.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Platform.Application.Views.Portals.Donor;
using Galsanex.Common.Lib.Application;
using static Galsanex.Platform.Application.DonationRecurTemplate;
using App = Galsanex.Platform.Application.DonationRecurTemplate.App;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The [DataField] properties are the values the form binds, while the action lambdas and
    /// reactions read submitted values by these same names from their ParameterDictionary.
    /// </summary>
    [PublicView]
    [DoNotCacheView]
    public class PublicDonationChangeRecurView : ViewConfiguration
    {
		/// <summary>
		/// This is the recurring gift being changed; both lambda actions throw before doing
		/// anything when the submitted parameters lack it.
		/// </summary>
		[DataField]
		public Guid DonationRecurTemplateID { get; set; }
		[DataField]
		public bool IsOffline { get; set; }
		[DataField]
		public string DonorProfileTitle { get; set; }
		[DataField]
		public decimal? NewAmount { get; set; }
		[DataField]
		public decimal Amount { get; set; }
		[DataField]
		public decimal? TotalDonated { get; set; }

		[DataField]
		[ManagedDate]
		[NiceName("Start Date (Must be today or in the future; The next recurrence date is shown to start)")]
		public string StartDate { get; set; }
		[DataField]
		public string RecurType { get; set; }
		[DataField]
		public string DaysOfMonth { get; set; }
		[DataField]
		public string PledgeScheduleType { get; set; }
		[DataField]
		public int? RecurEveryCount { get; set; }
		[DataField]
		public string RecurEveryInterval { get; set; }
		/// <summary>
		/// This drives the whole form: the values Convert, Amount, Reschedule and Cancel decide
		/// which fieldsets and which single action button appear.
		/// </summary>
		[DataField]
		public string ChangeRecurringGiftChoice { get; set; }

		[DataField]
		public PaymentOptionsShape PaymentOptions { get; set; }

		/// <summary>
		/// This is the entry state; it requires a selected record, picks the first one
		/// automatically and gets its data from App.GetChangeShape.
		/// </summary>
		public StateConfiguration Main => new StateConfiguration
		{
			Command = "MAIN",
			LayoutCommand = "MAINFORM",
			Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.GetChangeShape)),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
		};

		/// <summary>
		/// This button is shown only when the choice is Cancel; after App.Cancel runs it marks data
		/// as changed, clears the dirty flag and closes the view.
		/// </summary>
		public ActionConfiguration Cancel => new ActionConfiguration
		{
			Command = "CANCEL",
			Label = LabelConfiguration.TextAndIcon("Stop and Cancel<br/>this Recurring Gift", "tw-icon-delete"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.Cancel)),
			OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplate), typeof(Donation) },
			CausesDataChange = true,
			ResetDirty = true,
			Close = true
		};

		/// <summary>
		/// This button is shown only when the choice is Amount, which is also the choice for which
		/// the reaction reveals the NewAmount fieldset.
		/// </summary>
		public ActionConfiguration DoChangeAmount => new ActionConfiguration
		{
			Command = "DOCHANGEAMOUNT",
			Label = LabelConfiguration.TextAndIcon("Change Amount", "tw-icon-saveandclose"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.ChangeAmount)),
			OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplate), typeof(Donation) },
			CausesDataChange = true,
			Close = true,
			ResetDirty = true

		};

		public ActionConfiguration DoChangePayment => new ActionConfiguration
		{
			Command = "DOCHANGEPAYMENT",
			Label = LabelConfiguration.TextAndIcon("Change Payment Info", "tw-icon-saveandclose"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.LambdaMethod(p =>
			{
				// The template ID is read from the submitted parameters, not from the property,
				// and nothing below can run without it.
				var templateID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);

				if (templateID == null) throw new Exception("DonationRecurTemplateID was not provided to DoChangePayment, please contact tech support.");

				// This shape is built without the template ID, unlike in the reschedule action,
				// because only its PaymentOptions are used.
				var changeShape = new ChangeRecurringGiftShape();
				changeShape.ApplyDictionary(p);

				// Only PaymentOptions is set on the new shape, so ChangePayment receives no
				// schedule or amount from this form.
				var shape = new RecurringGiftShape();
				shape.PaymentOptions = changeShape.PaymentOptions;

				// Confirmed is passed on as null when the form did not send it, which leaves the
				// unconfirmed case to App.ChangePayment.
				return App.ChangePayment(templateID.Value, shape, p.GetValueOr<bool?>("Confirmed", null));
			}),
			OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplate), typeof(Donation) },
			CausesDataChange = true,
			Close = true,
			ResetDirty = true

		};

		public ActionConfiguration DoSchedAndPayment => new ActionConfiguration
		{
			Command = "DOSCHEDANDPAYMENT",
			Label = LabelConfiguration.TextAndIcon("Change Schedule and Payment", "tw-icon-saveandclose"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.LambdaMethod(p =>
			{
				var templateID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);


				// The template ID is mandatory here too, and the check runs before any shape is
				// built.
				if (templateID == null) throw new Exception("DonationRecurTemplateID was not provided to DoChangePayment, please contact tech support.");

				// The shape is seeded with the template ID first, and the submitted values are
				// then applied over it.
				var changeShape = new ChangeRecurringGiftShape(templateID.Value);
				changeShape.ApplyDictionary(p);

				var shape = new RecurringGiftShape();
				shape.DonationRecurTemplateID = changeShape.DonationRecurTemplateID;
				shape.PaymentOptions = changeShape.PaymentOptions;
				shape.RecurType = changeShape.RecurType;
				shape.RecurEveryCount = changeShape.RecurEveryCount;
				shape.RecurEveryInterval = changeShape.RecurEveryInterval;
				shape.DaysOfMonth = changeShape.DaysOfMonth;
				shape.StartDate = changeShape.StartDate;
				shape.Amount = changeShape.Amount;
				// DonorProfileID is nullable on the change shape, so reading .Value throws and
				// stops this action when no donor profile is known.
				shape.DonorProfileID = changeShape.DonorProfileID.Value;
				// IsOffline on the change shape becomes OfflinePayments on the shape that App
				// receives.
				shape.OfflinePayments = changeShape.IsOffline;

				var confirmed = p.GetValueOr<bool?>("Confirmed", null);
				// For offline gifts, confirmed is forced to true whatever the form sent; online
				// gifts pass the submitted value, which may be null.
				if (changeShape.IsOffline) confirmed = true;


				// The original template ID is passed alongside the rebuilt shape, whose own
				// DonationRecurTemplateID was also copied from the change shape.
				return App.ChangePaymentAndSchedule(templateID.Value, shape, confirmed);
			}),
			OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplate), typeof(Donation) },
			CausesDataChange = true,
			Close = true,
			ResetDirty = true
		};

		/// <summary>
		/// The MAINFORM top toolbar references this action by name.
		/// </summary>
		public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

		/// <summary>
		/// This text-only field shows the NewAmountPhrase value and is listed for refresh by the
		/// choice reaction.
		/// </summary>
		[TemplateField]
		public string NewAmountTemplate => @"{{NewAmountPhrase}}";

		public LayoutConfiguration MainForm
		{
			get
			{
				// ShowPayment, ShowSchedule and ShowNewAmount in DataFields are not properties of
				// this class; they are the flags returned by the choice reaction and read by the
				// fieldsets' ShowIf rules.
				var config = new FormConfiguration
				{
					LayoutCommand = "MAINFORM",
					DataFields = new List<string>() { "DonationRecurTemplateID", "ChangeRecurringGiftChoice", "IsOffline", "ShowPayment", "ShowSchedule", "ShowNewAmount", "NewAmount", "Amount", "TotalDonated", "RecurType", "RecurEveryCount", "RecurEveryInterval", "StartDate", "DaysOfMonth", "DonorProfileTitle", "PaymentOptions" },
					Label = LabelConfiguration.TextOnly("Change Recurring Gift"),
					TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action(nameof(Close)) },
					Items = new List<LayoutFieldConfiguration>()
					{
						new FH(new FFH()
						{
							new RadioGroupConfiguration
							{
								// The options come from ChangeRecurringGiftOptionsPickList, and
								// their values must equal the strings Convert, Amount, Reschedule
								// and Cancel tested by the buttons and the reaction, or nothing
								// appears for that option.
								Vertical = true,
								Size = SizeConfiguration.FlexValue(6),
								PropertyName = nameof(ChangeRecurringGiftChoice),
								Label = LabelConfiguration.TextOnly("Choose the type of change you would like to make to this Recurring Gift"),
								Items = new ChangeRecurringGiftOptionsPickList().GetItems(null)
							},
							new BoxFormConfiguration()
							{
								Size = SizeConfiguration.FlexValue(6),
								Label = LabelConfiguration.TextOnly("Recurring Gift Summary"),
								Items = new List<LayoutFieldConfiguration>()
								{

									SubviewConfiguration.Simple("null", typeof(DonationRecurTemplateView), "SMALLSUMMARY"),
									new FieldSetConfiguration
									{
										Collapsed = true,
										Collapsible = true,
										Label = LabelConfiguration.TextOnly(@"Donor Profile: {{DonorProfileTitle}}"),
										Items = new List<LayoutFieldConfiguration>()
										{
											SubviewConfiguration.Simple("null", typeof(Portals.Donor.ActiveDonationView), "DONORPROFILEFORRECUR")
										}
									}

								}
							}
						}),
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Change Amount of Recurring Gift"),
							Items = new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.TemplateField(nameof(NewAmountTemplate)),
								FieldConfiguration.MoneyField(nameof(NewAmount), "null", new MoneyFieldConfiguration {
									AllowNegative = false
								})
							},
							DataAwareness = new DataAwareChangeConfiguration()
							{
								PropertyName = "ShowNewAmount",
								Value = true,
								Type = DataAwareChangeTypeEnum.ShowIf

							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Recurring Gift Schedule"),
							Items = DonationRecurTemplateView.GetTheScheduleFieldSet().Items,
							DataAwareness = new DataAwareChangeConfiguration()
							{
								PropertyName = "ShowSchedule",
								Value = true,
								Type = DataAwareChangeTypeEnum.ShowIf

							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Payment Information"),
							Items = new List<LayoutFieldConfiguration>()
							{
							  SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS", "AUTHNETONLYFORM")
								.WithPropertyName(nameof(PaymentOptions))
							},
							DataAwareness = new DataAwareChangeConfiguration()
							{
								PropertyName = "ShowPayment",
								Value = true,
								Type = DataAwareChangeTypeEnum.ShowIf

							}
						},
						ContainerConfiguration.SimpleContainer(SizeConfiguration.HeightValue(500), new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Button(nameof(DoChangeAmount)).WithDataAwareness(new DataAwareChangeConfiguration()
							{
								PropertyName = nameof(ChangeRecurringGiftChoice),
								Value = nameof(Amount),
								Type = DataAwareChangeTypeEnum.ShowIf
							}),
							FieldConfiguration.Button(nameof(Cancel)).WithDataAwareness(new DataAwareChangeConfiguration()
							{
								PropertyName = nameof(ChangeRecurringGiftChoice),
								Value = nameof(Cancel),
								Type = DataAwareChangeTypeEnum.ShowIf
							}),
							FieldConfiguration.Button(nameof(DoChangePayment)).WithDataAwareness(new DataAwareChangeConfiguration()
							{
								PropertyName = nameof(ChangeRecurringGiftChoice),
								Value = "Convert",
								Type = DataAwareChangeTypeEnum.ShowIf
							}),
							FieldConfiguration.Button(nameof(DoSchedAndPayment)).WithDataAwareness(new DataAwareChangeConfiguration()
							{
								PropertyName = nameof(ChangeRecurringGiftChoice),
								Value = "Reschedule",
								Type = DataAwareChangeTypeEnum.ShowIf
							})
								})

					},
					Reactions = new List<ReactionConfiguration>()
					{
						new ReactionConfiguration()
						{
							// This reaction runs when the choice changes, returns the fieldset
							// visibility flags, and refreshes the new-amount and pledge payment
							// templates.
							Trigger = new ReactionTriggerConfiguration("ChangePledgeOfflineChoice", nameof(ChangeRecurringGiftChoice)),
							TemplateRefreshes = new List<string>() { nameof(NewAmountTemplate), "PledgePaymentTemplate" },
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MakeAdjustments", p => {
								// IsOffline defaults to false; when it is true, Reschedule hides
								// the payment fields and Convert hides the new total.
								var isOffline = p.GetValueOr<bool>("IsOffline", false);

								var choice = p.GetValueOr<string>("ChangeRecurringGiftChoice", null);

								if (string.IsNullOrEmpty(choice) == false)
								{
									if (choice == "Convert")
									{
										return new { ShowPayment = true, ShowNewAmount = false, ShowSchedule = false, ShowNewTotal = !isOffline };
									}
									else if (choice == "Amount") {
										// Amount reveals only the NewAmount fieldset and also
										// returns a Label hint telling the donor the new amount is
										// charged each time.
										return new { ShowPayment = false, ShowNewAmount = true, ShowSchedule = false, Label = "Enter the new recurring Amount.  You will be charged this amount each time.", ShowNewTotal = false };
									}
									else if (choice == "Reschedule")
									{
										// For Reschedule, the pledge calculation is merged over
										// the visibility flags so that both sets of values return
										// in one result.
										var result = CalculateRecurData(p);

										var dict = new ParameterDictionary(new { ShowPayment = !isOffline, ShowNewAmount = false, ShowSchedule = true, ShowNewTotal = false });
										dict.ApplyDictionary(result.AsDictionary());

										return dict;


									}
								}
								// This is reached for an empty choice and for any other value,
								// including Cancel, so every optional fieldset is hidden.
								return new { ShowPayment = false, ShowNewAmount = false, ShowSchedule = false, ShowNewTotal = false };
							})
						},
						new ReactionConfiguration()
						{
							Trigger = new ReactionTriggerConfiguration(){
								PropertyNames = new List<string>(){
									"OneTimeAmount",
									"PledgeEveryCount",
									"PledgeEveryInterval",
									"PledgeForCount",
									"PledgeForInterval",
									"PledgeDaysOfMonth",
									"ShowPayment",
								}
							},
							TemplateRefreshes = new List<string>() { "PledgePaymentTemplate" },
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Pledge Recur Calcs", p => {

								// The payment count and per-payment amount are recomputed whenever
								// a pledge amount, frequency, duration, days of month or
								// ShowPayment changes, and the result is returned unchanged.
								var result = CalculateRecurData(p);

								return result;
							}),
						}
					}
				};

				return config;
			}
		}

		/// <summary>
		/// Returns null, an object carrying Error, or an object whose DivisableBy is the payment
		/// count and whose DivisableByLabel is the per-payment amount with two decimals; null comes
		/// back when schedule inputs are missing or the type is neither Periodic nor DaysOfMonth.
		/// </summary>
		private static object CalculateRecurData(ParameterDictionary p)
		{
			// The schedule type defaults to Periodic when absent.
			var scheduleType = p.GetValueOr<string>(nameof(PledgeScheduleType), "Periodic");

			var oneTimeAmount = p.GetValueOr<decimal>("OneTimeAmount", 0);
			var alreadyRaised = p.GetValueOr<decimal>("AmountPaid", 0);

			// This is what is left to pay, with both inputs taken as 0 when absent: 1200 minus 200
			// gives 1000, and any result of 0 or less ends in the too-low error.
			var amount = oneTimeAmount - alreadyRaised;


			var pledgeStart = p.GetValueOr<DateTime?>("PledgeStartDate", null);

			if (amount > 0)
			{
				if (scheduleType == "Periodic")
				{
					// When fields are absent the defaults give monthly payments for two years;
					// counts below 1 are raised to 1, so the generator only ever gets positive
					// counts.
					var everyCount = p.GetValueOr<int>("PledgeEveryCount", 1);
					var everyInterval = p.GetValueOr<string>("PledgeEveryInterval", "MONTH");

					var forCount = p.GetValueOr<int>("PledgeForCount", 2);
					var forInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");

					if (everyCount < 1) everyCount = 1;
					if (forCount < 1) forCount = 1;

					decimal numberOfPayments = 0;

					// If the start date or either interval is missing, the calculation is skipped
					// and the method falls through to return null.
					if (pledgeStart != null && string.IsNullOrEmpty(everyInterval) == false && string.IsNullOrEmpty(forInterval) == false)
					{
						try
						{
							// Any exception from the occurrence generator becomes an Error result
							// with empty divisor fields instead of failing the reaction.
							var occurrences = Donation.App.GeneratePledgeOccurrences(everyInterval, everyCount, forInterval, forCount, pledgeStart.Value);
							numberOfPayments = occurrences.Count;
						}
						catch
						{
							return new { Error = "Error", DivisableBy = "", DivisableByLabel = "" };
						}

						// A count of 0 is raised to 1 so that the division below never divides by
						// zero.
						if (numberOfPayments <= 0) numberOfPayments = 1;

						// For example, 1000 over 24 occurrences gives a DivisableBy of 24 and a
						// DivisableByLabel of 41.67.
						var divAmount = amount / Convert.ToDecimal(numberOfPayments);

						return new { DivisableBy = $"{numberOfPayments:F0}", DivisableByLabel = $"{divAmount:F2}", Amount = amount, RecurTempalte = "" };
					}
				}
				else if (scheduleType == "DaysOfMonth")
				{
					var daysOfMonth = p.GetValueOr<string>("PledgeDaysOfMonth", null);
					// The duration defaults match the periodic branch: two years when absent, with
					// counts below 1 raised to 1.
					var forCount = p.GetValueOr<int>("PledgeForCount", 2);
					var forInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");

					// Without days or a start date there is nothing to count, so null is returned.
					if (string.IsNullOrEmpty(daysOfMonth) || pledgeStart == null) return null;

					if (forCount < 1) forCount = 1;

					if (pledgeStart == null || string.IsNullOrEmpty(forInterval)) return null;

					// The days are split on commas, skipping empty entries and any entry
					// Convert.ToInt16 rejects, and each day is kept once, so 1,15,15,x gives 1 and
					// 15.
					var daysArr = daysOfMonth.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					var nonDuplicateDays = new List<int>();
					foreach (var day in daysArr)
					{
						try
						{
							var i = Convert.ToInt16(day);
							if (nonDuplicateDays.Contains(i) == false)
								nonDuplicateDays.Add(i);
						}
						catch
						{

						}
					}

					double numPayments = 0;

					try
					{
						// Errors from generating the occurrences produce the same Error result as
						// in the periodic branch.
						var occ = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(nonDuplicateDays, forInterval, forCount, pledgeStart.Value);
						numPayments = occ.Count;

					}
					catch
					{
						return new { Error = "Error", DivisableBy = "", DivisableByLabel = "" };
					}

					// As in the periodic branch, a count of 0 becomes 1 before dividing.
					if (numPayments <= 0) numPayments = 1;

					var divAmount = amount / Convert.ToDecimal(numPayments);

					return new { DivisableBy = $"{numPayments:F0}", DivisableByLabel = $"{divAmount:F2}", Amount = amount, RecurTempalte = "" };
				}

			}
			else
			{
				// This covers a remaining amount of zero or below, for example when AmountPaid
				// already equals OneTimeAmount.
				return new { Error = "The amount is too low." };
			}


			return null;
		}
	}
}

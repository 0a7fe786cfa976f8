/*
 * Configures an admin screen for changing an open pledge on a Donation. The MAIN state loads the
 * stored pledge through Donation.App, and the MAINFORM layout shows or hides its sections from
 * boolean flags. The APPLY action sends the edited values to Donation.App.ChangePledge. The flags
 * ShowPayment, ShowNewAmount and ShowSchedule are not typed by the user; the MakeAdjustments
 * reaction sets them whenever an online or offline change choice is picked, and IsOffline decides
 * which of the two choice groups is enabled. Schedule inputs and the new amount feed
 * CalculateRecurData, which spreads the unpaid part of the new total over the occurrences
 * Donation.App generates and returns a count and a per-payment amount as strings.
 */
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.MailChimp.Lib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Xml.Serialization;
using System.Xml.Schema;
using Galsanex.Common.Admin.Views;
using System.Data.SqlClient;
using Galsanex.Platform.Application;
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// View configuration whose DataField properties name the values exchanged with the form; the
	/// state, action, template and layout properties build new configuration objects on each get.
	/// </summary>
	public class DonationChangePledgeView : Galsanex.Common.Admin.Views.ViewConfiguration
	{
		#region DataFields
		// Enter an Email Address to add to the default member of this Pledge's Donor Profile.
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("Enter an Email Address to add to the default member of this Pledge's Donor Profile.")]
		[Galsanex.Common.Lib.Application.IsRequired]
		public System.String EmailForGoingAutomatic { get; set; }

		/// <summary>
		/// Chooses which radio group is enabled: true enables ChangePledgeOfflineChoice and false
		/// enables ChangePledgeOnlineChoice. MakeAdjustments branches on the same flag.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean IsOffline { get; set; }

		/// <summary>
		/// Enables the Payment Installment Schedule fieldset. MakeAdjustments sets it true only for
		/// Reschedule, or for an offline Convert when RequireNewSchedule is true.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean ShowSchedule { get; set; }

		/// <summary>
		/// Enables the EmailForGoingAutomatic field and the extra sentence in the convert notice.
		/// Apply overwrites it with the stored pledge's value.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean RequireNewEmail { get; set; }

		/// <summary>
		/// Enables the Change Amount of Pledge fieldset, which holds NewAmountTemplate and
		/// OneTimeAmount.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean ShowNewAmount { get; set; }

		/// <summary>
		/// Lead-in text for NewAmountTemplate. MakeAdjustments sets it for each choice, and sets it
		/// to an empty string for an offline Convert that needs no new schedule.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.String NewAmountPhrase { get; set; }

		/// <summary>
		/// Enables the Payment Information subview and is also one of the triggers for the
		/// recurrence recalculation.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean ShowPayment { get; set; }

		/// <summary>
		/// Subtracted from OneTimeAmount in CalculateRecurData; a missing value counts as zero.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Nullable<System.Decimal> AmountPaid { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.Nullable<System.Decimal> AmountUsedInCalc { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.Nullable<System.Decimal> AmountRemaining { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.Int32 PledgeCompletePercent { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.String ChangePledgeOnlineChoice { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.String ChangePledgeOfflineChoice { get; set; }

		/// <summary>
		/// Key of the pledge being changed. Apply uses it to reload the stored shape and calls
		/// .Value on it, so a request without it throws before ChangePledge runs.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Guid DonationID { get; set; }

		/// <summary>
		/// The new total for the pledge. CalculateRecurData schedules OneTimeAmount minus
		/// AmountPaid, and the money field in the layout does not allow negatives.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Decimal OneTimeAmount { get; set; }

		[Galsanex.Common.Admin.Views.DataField]
		public System.String GiveOncePaymentScheduleChoice { get; set; }

		/// <summary>
		/// Bound to the UnifiedPaymentItemsView subview in the Payment Information fieldset.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public PaymentOptionsShape PaymentOptions { get; set; }
		#endregion

		#region Installment Payment DataFields
		// Start Payments On
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("Start Payments On")]
		[Galsanex.Common.Lib.Application.IsRequired]
		public System.Nullable<System.DateTime> PledgeStartDate { get; set; }

		// How would you like to schedule the installments?
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("How would you like to schedule the installments?")]
		[PledgeScheduleTypePickList]
		public System.String PledgeScheduleType
		{ get { return "Periodic"; } set { } }

		//Pay Monthly on these days of the month
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("Pay Monthly on these days of the month (enter separated by commas: 1, 15)")]
		public System.String PledgeDaysOfMonth { get; set; }

		//Pay every _ month/s
		[Galsanex.Common.Admin.Views.DataField]
		public System.Int32 PledgeEveryCount { get; set; }

		/// <summary>
		/// Unit for "Pay every"; CalculateRecurData uses MONTH when it is absent.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[PledgeIntervalsPickList]
		public System.String PledgeEveryInterval { get; set; }

		// For 2 years
		[Galsanex.Common.Admin.Views.DataField]
		public System.Int32 PledgeForCount { get; set; }

		/// <summary>
		/// Unit of the total duration, used by both schedule types; CalculateRecurData uses YEAR
		/// when it is absent.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[PledgeIntervalsPickList]
		public System.String PledgeForInterval { get; set; }

		//How much would you like the initial payment to be?
		[Galsanex.Common.Admin.Views.DataField]
		public System.Nullable<System.Decimal> PledgeInitialPaymentAmount { get; set; }

		//Make _ payments of _
		[Galsanex.Common.Admin.Views.DataField]
		public System.Decimal PledgeIntervalAmount { get; set; }

		/// <summary>
		/// Payment count shown in PledgePaymentTemplate, next to PledgeIntervalAmount.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Int32 PledgeTotalPayments { get; set; }
		#endregion

		/// <summary>
		/// Comes from the stored pledge. It enables the convert notice and decides, for an offline
		/// Convert, whether the amount and schedule sections open. Apply always takes it from the
		/// reloaded shape.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public System.Boolean RequireNewSchedule { get; set; }

		#region Commands
		/// <summary>
		/// Entry state: requires a Donation and auto-selects the first, checks EDIT rights on
		/// Donation, and fills the MAINFORM layout from GetExistingDonationAsChangePledgeShape.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration Main
		{
			get
			{
				return new Galsanex.Common.Admin.Views.StateConfiguration
				{
					Command = "MAIN",
					LayoutCommand = "MAINFORM",
					SecureWith = new Galsanex.Common.Admin.Views.ViewSecurity(typeof(Donation), "EDIT"),
					Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsChangePledgeShape"),
					Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				};
			}
		}

		/// <summary>
		/// Saves the change and closes the view, marking Donation data as changed and clearing the
		/// dirty flag.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration Apply
		{
			get
			{
				return new Galsanex.Common.Admin.Views.ActionConfiguration
				{
					Command = "APPLY",
					Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Apply Changes", "tw-icon-saveandclose"),
					ResetDirty = true,
					CausesDataChange = true,
					Close = true,
					OperatingOnTypes = new System.Collections.Generic.List<System.Type>() { typeof(Donation) },
					Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod(new System.Func<Galsanex.Common.Lib.ParameterDictionary, object>(p =>
					{
						// Nullable read; the .Value call below throws InvalidOperationException
						// when DonationID was not sent.
						var PledgeID = p.GetValueOr<System.Guid?>("DonationID", null);

						//Now get the shape that was originally provided to the MAIN
						var originalShape = new ChangePledgeShape(PledgeID.Value);
						// This new shape receives only the submitted values, so anything the form
						// did not send keeps the shape's defaults.
						var shape = new ChangePledgeShape();

						//apply what we have and forget the rest
						p.ApplyTo(shape);

						// Both flags are copied from the stored pledge after ApplyTo, so values
						// posted by the form cannot change the requirements ChangePledge sees.
						// Running ApplyTo after these lines would let the posted values win.
						shape.RequireNewSchedule = originalShape.RequireNewSchedule;
						shape.RequireNewEmail = originalShape.RequireNewEmail;

						// Stays null unless the caller sent Confirmed, and is passed to
						// ChangePledge unchanged.
						var Confirmed = p.GetValueOr<bool?>("Confirmed", null);

						// Whatever ChangePledge returns is handed back as the action's result.
						var r = Donation.App.ChangePledge(shape, Confirmed);
						return r;
					})),
				};
			}
		}

		public Galsanex.Common.Admin.Views.ActionConfiguration Close
		{
			get
			{
				return Galsanex.Common.Admin.Views.ActionLibrary.Close("Close", "Cancel");
			}
		}
		#endregion

		#region templates
		/// <summary>
		/// Rendered in the amount fieldset and refreshed by MakeAdjustments. For example, the
		/// phrase "Enter the new Total Amount for this pledge" with AmountPaid 200 renders that
		/// phrase, then the bold minimum note with 200 formatted as money.
		/// </summary>
		[Galsanex.Common.Admin.Views.TemplateField]
		public System.String NewAmountTemplate
		{
			get
			{
				return "{{NewAmountPhrase}}; <b>must be greater than {{money AmountPaid}} (the current amount paid toward the pledge)</b>.";
			}
		}

		/// <summary>
		/// Shows SpecialMessage when it is present; otherwise it shows the remaining amount, the
		/// payment count and the per-payment amount. MakeAdjustments and the recurrence reaction
		/// both refresh it.
		/// </summary>
		[Galsanex.Common.Admin.Views.TemplateField]
		public System.String PledgePaymentTemplate
		{
			get
			{
				return "{{#notEmpty SpecialMessage}}<div>{{SpecialMessage}}</div>{{/notEmpty}}\r\n"
					+ "                            {{#empty SpecialMessage}}\r\n"
					+ "                            <div class=\"form-group\"><div class=\"x-form-item-label\">\r\n"
					+ "                                <p class=\"darker tw-installment-schedule-description\">\r\n"
					+ "                                    <span>Scheduling the remaining {{money AmountUsedInCalcs}}</span>\r\n"
					+ "                                    <br/>\r\n"
					+ "                                    <b>{{PledgeTotalPayments}}</b> payments of <b>${{PledgeIntervalAmount}}</b></p></div></div>\r\n"
					+ "                            {{/empty}}";
			}
		}
		#endregion

		#region Layouts
		/// <summary>
		/// Every section after the top row is switched on by a DataAwareness rule that compares one
		/// property to a value. Visibility therefore follows the flags the reactions return,
		/// together with the choice and requirement values.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration MainForm
		{
			get
			{
				return new Galsanex.Common.Admin.Views.FormConfiguration
				{
					LayoutCommand = "MAINFORM",
					DataFields = new System.Collections.Generic.List<string>
				{
					"DonationID",
					"ChangePledgeOnlineChoice",
					"ChangePledgeOfflineChoice",
					"IsOffline",

					"ShowPayment",

					"ShowSchedule",

					"ShowNewAmount",
					"OneTimeAmount",

					"AmountPaid",
					"AmountRemaining",

					// Payment installment schedule
					"PaymentOptions",
					"PledgeScheduleType",
					"PledgeEveryCount",
					"PledgeEveryInterval",
					"PledgeForCount",
					"PledgeForInterval",
					"PledgeTotalPayments",
					"PledgeIntervalAmount",
					"PledgeStartDate",
					"PledgeDaysOfMonth",
					"ScheduleDescription",
					"PaymentDescription",
					"GiveOncePaymentScheduleChoice",
					"NewAmountPhrase",
					"AmountUsedInCalc",

					"RequireNewSchedule",
					"RequireNewEmail",
					"EmailForGoingAutomatic",
					"DonorProfileTitle",
				},
					Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Change Open Pledge"),
					TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>()
				{
					Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("Apply"),
					Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("Close"),
				},
					Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
				{
					new Galsanex.Common.Admin.Views.FH //horizontal flow
                        (
						new Galsanex.Common.Admin.Views.FFH //root horizontal flow
                            {
							Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer //root horizontal flow first wide box
                             (
								Galsanex.Common.Admin.Views.SizeConfiguration.FlexValue(6),
								new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
								{
									// Normal changes
									new Galsanex.Common.Admin.Views.RadioGroupConfiguration
									{
										// Both radio groups share a label and a position; only the
										// one that matches IsOffline is enabled.
										Vertical = true,
										PropertyName = "ChangePledgeOfflineChoice",
										Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Choose the type of change you would like to make to this Pledge"),
										Items = new ChangePledgeOfflineOptionsPickList().GetItems(null),
										DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
						{
											PropertyName = "IsOffline",
											Value = true,
											Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
						},
									},
									new Galsanex.Common.Admin.Views.RadioGroupConfiguration
									{
										Vertical = true,
										PropertyName = "ChangePledgeOnlineChoice",
										Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Choose the type of change you would like to make to this Pledge"),
										Items = new ChangePledgeOnlineOptionsPickList().GetItems(null),
										DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
						{
											PropertyName = "IsOffline",
											Value = false,
											Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
						},
									},
								}
							),
							// right column
							new Galsanex.Common.Admin.Views.BoxFormConfiguration //root horizontal flow second wide box 
							{
								Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Open Pledge Summary"),
								Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
								{
									Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null",  typeof(DonationAdminEditView), "SMALLSUMMARY"),
									new Galsanex.Common.Admin.Views.FieldSetConfiguration
									{
										Collapsed = true,
										Collapsible = true,
										Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Donor Profile: {{DonorProfileTitle}}"),
										Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
								{
											Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null",  typeof(DonationAdminEditView), "DONORPROFILE"),
								},
									},
								},
								Size = Galsanex.Common.Admin.Views.SizeConfiguration.FlexValue(6),
							},
						}
					),
					Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer
					(
						Galsanex.Common.Admin.Views.SizeConfiguration.Anchor100,
						new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
						{
							Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("<p><b>A new payment installment schedule is required to convert this Pledge to automatic payments.</b><br/>\r\n"
								+ "                                    The pledge's start date is in the past, or its schedule has been modified in the past in such a way that it cannot be represented in automatic payments.\r\n"
								+ "                                    {{#equal RequireNewEmail true}}<b>Additionally, this Donor Profile's default member does not have an Email Address, but one is required to use Automatic Payments.{{/equal}}                \r\n"
								+ "                                </p>").WithDataAwareness(new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
							{
								PropertyName = "RequireNewSchedule",
								Value = true,
								Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
							}),
							Galsanex.Common.Admin.Views.FieldConfiguration.Auto("EmailForGoingAutomatic").WithDataAwareness(new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
							{
								PropertyName = "RequireNewEmail",
								Value = true,
								Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
							}),
						}
					).WithDataAwareness(new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
					{
						PropertyName = "ChangePledgeOfflineChoice",
						Value = "Convert",
						Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
					}),
					new Galsanex.Common.Admin.Views.FieldSetConfiguration
						{
							Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Change Amount of Pledge"),
							Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
							{
								Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("NewAmountTemplate"),
								Galsanex.Common.Admin.Views.FieldConfiguration.MoneyField("OneTimeAmount", "null", new Galsanex.Common.Admin.Views.MoneyFieldConfiguration
					{
						AllowNegative = false,
					})
							},
							DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
								{
								PropertyName = "ShowNewAmount",
								Value = true,
								Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
								},
						},
					new Galsanex.Common.Admin.Views.FieldSetConfiguration
						{
							Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Payment Installment Schedule"),
							Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
								{
								Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer
								(
									Galsanex.Common.Admin.Views.SizeConfiguration.Anchor100,
									new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
							{
								Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeStartDate"),

								new Galsanex.Common.Admin.Views.RadioGroupConfiguration()
										{
											PropertyName = "PledgeScheduleType",
											Items = new PledgeScheduleTypePickList().GetItems(null).RemoveBy(x => x.Value == "Simple").ToList(),
										},
								new Galsanex.Common.Admin.Views.FH //horizontal flow
                                (
											new Galsanex.Common.Admin.Views.FFH
											{
												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeEveryCount").WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Pay every")).WithRequired(false), 2 },

												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeEveryInterval").WithRequired(false).WithCssClass("tw-short-picklist"), 4 },

												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("For")), 2 },

												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeForInterval").WithRequired(false).WithCssClass("tw-short-picklist"), 4 },
											}
								).WithDataAwareness(new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
								{
											PropertyName = "PledgeScheduleType",
											Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
											Value = "Periodic",
								}),
											new Galsanex.Common.Admin.Views.FH(new Galsanex.Common.Admin.Views.FFH
											{
												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeDaysOfMonth"), 6 },
												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("<br/>For")), 2 },
												{ Galsanex.Common.Admin.Views.FieldConfiguration.Auto("PledgeForInterval").WithRequired(false).WithCssClass("tw-short-picklist").WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("<br/>&nbsp;")), 4 },
											}
								).WithDataAwareness(new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
								{
											PropertyName = "PledgeScheduleType",
											Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
											Value = "DaysOfMonth",
								}),
								Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("PledgePaymentTemplate"),
							}
								),
							},
							DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
							{
								PropertyName = "ShowSchedule",
								Value = true,
								Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
							},
						},
						new Galsanex.Common.Admin.Views.FieldSetConfiguration
						{
							Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Payment Information"),
							Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
							{
								Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS", "AUTHNETONLYFORM").WithPropertyName("PaymentOptions"),
							},
							DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration
							{
								PropertyName = "ShowPayment",
								Value = true,
								Type = Common.Admin.Views.DataAwareChangeTypeEnum.Enable,
							},
						},
				},
					Reactions = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ReactionConfiguration>
					{
						new Galsanex.Common.Admin.Views.ReactionConfiguration
						{
							// Fires when the offline choice changes; its lambda ignores the
							// parameters and returns null.
							Trigger = new Galsanex.Common.Admin.Views.ReactionTriggerConfiguration("ChangePledgeOfflineChoice"),
							ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("CheckConvertToOnlineDate", new System.Func<Galsanex.Common.Lib.ParameterDictionary, object>(p => {
								return null;
							})),

						},

						new Galsanex.Common.Admin.Views.ReactionConfiguration
		{
							Trigger = new Galsanex.Common.Admin.Views.ReactionTriggerConfiguration("ChangePledgeOfflineChoice", "ChangePledgeOnlineChoice"),
							TemplateRefreshes = new System.Collections.Generic.List<string>{ "NewAmountTemplate", "PledgePaymentTemplate"},
							ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("MakeAdjustments", new System.Func<Galsanex.Common.Lib.ParameterDictionary, object>(p =>
							{
								// A missing IsOffline is treated as online.
								System.Boolean isOffline = p.GetValueOr<System.Boolean>("IsOffline", false);

								if (isOffline)
								{
									// Each branch returns an object whose property names match
									// data fields of this view and carry the flag values for the
									// chosen change.
									string offlineChanger = p.GetValueOr<System.String>("ChangePledgeOfflineChoice", null);
									if (!string.IsNullOrEmpty(offlineChanger))
									{
										// An offline Convert always collects payment details.
										// Amount and schedule open only when the stored pledge
										// requires a new schedule; otherwise the phrase is empty.
										if (offlineChanger == "Convert") //Converting this pledge to an automatic 
										{
											var RequireNewSchedule = p.GetValueOr<System.Boolean>("RequireNewSchedule", false);
											return new
											{
												ShowPayment = true,
												ShowNewAmount = RequireNewSchedule,
												ShowSchedule = RequireNewSchedule,
												NewAmountPhrase = RequireNewSchedule ? @"(Optional) Enter a new Total Amount for this pledge" : ""
											};
										}
										else if (offlineChanger == "Amount") //Changing the pledge amount
										{
											// An offline amount change needs neither payment
											// details nor a schedule.
											return new
											{
												ShowPayment = false,
												ShowNewAmount = true,
												ShowSchedule = false,
												NewAmountPhrase = "Enter the new Total Amount for this pledge"
											};
										}
										else if (offlineChanger == "Reschedule") //Rescheduling the pledge
										{
											// Recalculates at once so the schedule template has
											// figures as soon as the section opens.
											var Recalc = CalculateRecurData(p);
											var p2 = new ParameterDictionary(new
											{
												ShowPayment = false,
												ShowNewAmount = true,
												ShowSchedule = true,
												NewAmountPhrase = @"(Optional) Enter a new Total Amount for this pledge"
											});
											// Merges the recalculated values into the flag
											// dictionary, so one response carries both the
											// visibility flags and the computed figures.
											p2.ApplyDictionary(Recalc.AsDictionary());
											return p2;
										}
									}
								}
								else
								{
									// Online pledges read ChangePledgeOnlineChoice, which is
									// checked against the same three values.
									string offlineChanger = p.GetValueOr<System.String>("ChangePledgeOnlineChoice", null);
									if (!string.IsNullOrEmpty(offlineChanger))
									{
										// An online Convert hides every optional section.
										if (offlineChanger == "Convert") //Converting this pledge to an automatic 
										{
											return new
											{
												ShowPayment = false,
												ShowNewAmount = false,
												ShowSchedule = false,
											};
										}
										else if (offlineChanger == "Amount") //Changing the pledge amount
										{
											// An online amount change also opens payment details
											// next to the new amount.
											return new
											{
												ShowPayment = true,
												ShowNewAmount = true,
												ShowSchedule = false,
												NewAmountPhrase = "Enter the new Total Amount for this pledge"
											};
										}
										else if (offlineChanger == "Reschedule") //Rescheduling the pledge
										{
											// Same as the offline reschedule except that
											// ShowPayment is true.
											var Recalc = CalculateRecurData(p);
											var p2 = new ParameterDictionary(new
											{
												ShowPayment = true,
												ShowNewAmount = true,
												ShowSchedule = true,
												NewAmountPhrase = @"(Optional) Enter a new Total Amount for this pledge"
											});
											p2.ApplyDictionary(Recalc.AsDictionary());
											return p2;
										}
									}
								}
								// Reached when the choice is empty or unrecognised: all three
								// sections are hidden, and NewAmountPhrase is not included.
								return new
								{
									ShowPayment = false,
									ShowNewAmount = false,
									ShowSchedule = false
								};
							})),
						},
						
						new Galsanex.Common.Admin.Views.ReactionConfiguration
						{
Trigger = new Galsanex.Common.Admin.Views.ReactionTriggerConfiguration
{
	PropertyNames = new System.Collections.Generic.List<string>{ "OneTimeAmount", "PledgeScheduleType", "PledgeStartDate", "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeDaysOfMonth", "ShowPayment" },
},
TemplateRefreshes = new System.Collections.Generic.List<string>{ "PledgePaymentTemplate"},
ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("Pledge Recur Calcs", new System.Func<Galsanex.Common.Lib.ParameterDictionary, object>(p =>
{

	// Fires on any schedule input, the new amount or ShowPayment, and returns the recalculation as
	// it is, which can be null when inputs are incomplete.
	var response = CalculateRecurData(p);

	return response;
})),
						},
					},
				};
			}
		}
		#endregion

		/// <summary>
		/// Works out the payment count and the per-payment amount for the unpaid balance from the
		/// parameter dictionary. It returns an object with ErrorMsg when the amount does not exceed
		/// AmountPaid or occurrence generation throws. It returns null when required inputs are
		/// missing or the schedule type is unknown.
		/// </summary>
		static object CalculateRecurData(ParameterDictionary p)
		{
			// The type is read from the parameter dictionary; the view's own PledgeScheduleType
			// property always reports Periodic and discards anything assigned to it.
			var genType = p.GetValueOr<System.String>("PledgeScheduleType", "Periodic"); //two choices. default to Periodic, as DaysOfMonth is new.

			// Counts below 1 are raised to 1, so "every 0 months" is treated as every month.
			System.Int32 psEveryC = p.GetValueOr<System.Int32>("PledgeEveryCount", 1);
			if (psEveryC < 1) psEveryC = 1; //coerce up

			System.String psEveryI = p.GetValueOr<System.String>("PledgeEveryInterval", "MONTH");
			// The duration is 2 YEAR when absent, and a count below 1 becomes 1.
			System.Int32 psForC = p.GetValueOr<System.Int32>("PledgeForCount", 2);
			if (psForC < 1) psForC = 1; //coerce up

			System.String psForI = p.GetValueOr<System.String>("PledgeForInterval", "YEAR");
			System.Decimal bal = p.GetValueOr<System.Decimal>("OneTimeAmount", 0);
			System.Decimal ap = p.GetValueOr<System.Decimal>("AmountPaid", 0);
			// Only the unpaid part is scheduled: OneTimeAmount 1200 with AmountPaid 200 gives
			// 1000, while 200 with 200 gives 0, which returns the error below.
			System.Decimal obal = bal - ap;
			if (obal <= 0)
			{
				return new
				{
					ErrorMsg = "The amount is too low."
				};
			}
			// Optional at this point, but both schedule types return no figures when it is
			// missing.
			System.Nullable<System.DateTime> psStart = p.GetValueOr<System.Nullable<System.DateTime>>("PledgeStartDate", null);

			if (genType == "Periodic")
			{
				decimal sigPayments = 30;
				decimal pmtAmount = 0;
				// Without a start date or either interval unit, the Periodic branch falls through
				// to the final null.
				if (psStart.HasValue && !string.IsNullOrEmpty(psEveryI) && !string.IsNullOrEmpty(psForI))
				{
					try
					{
						// Only the number of generated occurrences is used. Any exception from
						// generation returns an error object with an empty count and an empty
						// description.
						System.Collections.Generic.List<Occurrence> Os = Donation.App.GeneratePledgeOccurrences(psEveryI, psEveryC, psForI, psForC, psStart.Value);
						sigPayments = Os.Count;
					}
					catch
					{
						//TERMS SOMEHOW COULD NOT BE SOLVED
						return new
						{
							ErrorMsg = "Error",
							TermsMsg = "",
							ScheduleDescription = ""
						};
					}
					// Keeps the division below from dividing by a zero occurrence count.
					if (sigPayments <= 0) sigPayments = 1;
					// Example: 1000 remaining over 24 occurrences gives 41.666…, which is
					// formatted below as 41.67.
					pmtAmount = obal / Convert.ToDecimal(sigPayments);
					// TermsMsg holds the count with no decimals, ScheduleDescription the
					// per-payment amount to two places, and SigPayments the unpaid balance.
					return new
					{
						TermsMsg = string.Format("{0:F0}", sigPayments),
						ScheduleDescription = string.Format("{0:F2}", pmtAmount),
						SigPayments = obal,
						ErrorMsg = "",
					};
				}
			}
			else if (genType == "DaysOfMonth")
			{
				System.String psDaysOfMonth = p.GetValueOr<System.String>("PledgeDaysOfMonth", null);

				// Both the day list and the start date are required, and the next check adds the
				// duration unit. PledgeEveryCount and PledgeEveryInterval play no part in this
				// branch.
				if (string.IsNullOrEmpty(psDaysOfMonth) || !psStart.HasValue) return null;
				if (!psStart.HasValue || string.IsNullOrEmpty(psForI)) return null;

				// "1, 15" splits into "1" and " 15"; empty pieces from doubled or trailing commas
				// are dropped.
				string[] days = psDaysOfMonth.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

				List<int> StartDaysOfMonth = new System.Collections.Generic.List<int>();
				foreach (string day in days)
				{
					try
					{
						// Convert.ToInt16 accepts surrounding spaces. Pieces that fail to parse or
						// overflow Int16 are skipped by the empty catch, and repeats are kept
						// once, so "1, 15, 1, x" yields 1 and 15.
						Int16 day2 = Convert.ToInt16(day);
						if (!StartDaysOfMonth.Contains(day2)) StartDaysOfMonth.Add(day2);
					}
					catch { }
				}


				// Holds the occurrence count as a double; generation failures return the same
				// error object as the Periodic branch.
				double x = 0.0;
				try
				{
					var Os = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(StartDaysOfMonth, psForI, psForC, psStart.Value);
					x = Os.Count;
				}
				catch
				{
					//TERMS SOMEHOW COULD NOT BE SOLVED
					return new
					{
						ErrorMsg = "Error",
						TermsMsg = "",
						ScheduleDescription = ""
					};
				}
				
				// A zero count is raised to 1, so the whole unpaid balance becomes a single
				// payment.
				if (x <= 0.0) x = 1;

				// Example: 600 remaining over 24 occurrences gives TermsMsg 24 and
				// ScheduleDescription 25.00.
				decimal pmtAmount = obal / Convert.ToDecimal(x);
				return new
				{
					TermsMsg = string.Format("{0:F0}", x),
					ScheduleDescription = string.Format("{0:F2}", pmtAmount),
					SigPayments = obal,
					ErrorMsg = "",
				};
			}
			// Reached for an unknown schedule type, or for a Periodic request that lacks a start
			// date or an interval unit.
			return null;

		}
	}
}

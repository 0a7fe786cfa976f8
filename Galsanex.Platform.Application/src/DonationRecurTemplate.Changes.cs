/*
 * Holds the recurring-gift logic for DonationRecurTemplate: creating templates from a
 * RecurringGiftShape, changing, restarting or canceling them, searching, and computing the next
 * recur date. Public change methods follow a confirmation protocol: a null Confirmed returns a
 * Confirmation-level result, false does nothing, and true runs a private worker. Workers run
 * inside a read-committed TransactionScope that completes only when every step succeeded. They
 * save the template first, then cancel and recreate payment subscriptions for online payment, or
 * reconcile DonationRecurTemplateSchedule rows for offline payment. RecalcNextRecurDate is shared
 * by Update, the restart loader and the scheduled recalculation, which store its string result in
 * CalculatedNextRecurDate.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;

using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
 public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>, IDonation, ITitleExpression<Galsanex.Platform.Application.Data.tw_DonationRecurTemplate>  
{
	public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, System.Guid, DonationRecurTemplate.App>	{
		#region Methods

		#region Full Returns

		#region No Modifier Optimizations

		/// <summary>
		/// Builds an unsaved Full for a new gift. With a donor profile ID, it prefills the parent
		/// from the profile's join marked Default, if there is one. It also fills the donor's
		/// giving name, anonymity flag and contact titles from the profile.
		/// </summary>
		public static DonationRecurTemplate.Full NewFull(System.Guid? DonorProfileID)
		{
			DonationRecurTemplate.Full full = new DonationRecurTemplate.Full(New());
			if (DonorProfileID.HasValue)
			{
				var joins = DonorProfileJoin.App.GetByDonorProfileID(DonorProfileID.Value, null).PagedData;
				if (joins != null && joins.Count > 0)
				{
					// Only a join flagged Default sets the parent; with several defaults the first
					// in returned order wins, and with none the parent fields stay as New() left
					// them.
					var def = joins.Where(x => x.Default).FirstOrDefault();
					if (def != null)
					{
						full.ParentID = def.ParentID;
						full.ParentTitle = def.ParentTitle;
						full.ParentSystemClassID = def.ParentSystemClassID;
					}
				}

				var profile = Galsanex.Platform.Application.DonorProfile.App.GetFull(DonorProfileID.Value);
				full.DonateAnonymously = profile.DonateAnonymously;
				full.DonorProfileID = DonorProfileID.Value;
				// The same ActualGivingName fills both the displayed donor title and the editable
				// GivingName.
				full.DonorProfileTitle = profile.ActualGivingName;
				full.GivingName = profile.ActualGivingName;

				full.AddressTitle = profile.ActualAddressTitle;
				full.EmailAddressTitle = profile.ActualEmailAddressTitle;
				full.PhoneNumberTitle = profile.ActualPhoneNumberTitle;
			}

			return full;
		}

		/// <summary>
		/// Loads the template for a restart form and replaces StartDate with the recomputed next
		/// recur date, so the restart is offered from the next due date rather than the original
		/// start; a null from GetFull is returned as is.
		/// </summary>
		public static DonationRecurTemplate.Full GetFullForRestart(System.Guid PrimaryKeyID)
		{
			DonationRecurTemplate.Full full = DonationRecurTemplate.App.GetFull(PrimaryKeyID);
			if (full != null)
			{
				// Recalc Next Recurring Date
				full.StartDate = RecalcNextRecurDate(full);
			}
			return full;
		}




		/// <summary>
		/// Status "OPEN" keeps templates with no canceled date and "CANCELED" keeps those with one;
		/// any other Status, including null, applies no status filter. PaymentMode "OFFLINE" or
		/// "ARB" filters on OfflinePayments, and any other value applies no payment filter.
		/// </summary>
		public static PagedResult<DonationRecurTemplate.Full> SearchFull(QueryModifier modifier, string Status, string PaymentMode)
		{
			using (PlatformDataContext db = NewDataContext)
			{
				var q = search_query(db, modifier);

				// Now can Filter by Status
				if (Status == "OPEN")
				{
					// Null and empty string both count as not canceled, matching IsClosed.
					q = q.Where(x => x.CanceledDate == "" || x.CanceledDate == null);
				}
				else if (Status == "CANCELED")
				{
					q = q.Where(x => x.CanceledDate != "" && x.CanceledDate != null);
				}
				else if (Status == "EXPIRED")
				{
					throw new NotImplementedException();
				}

				// Now can Filter by Payment Mode
				if (PaymentMode == "OFFLINE")
				{
					q = q.Where(x => x.OfflinePayments == true);
				}
				else if (PaymentMode == "ARB")
				{
					q = q.Where(x => x.OfflinePayments == false);
				}

				// Apply runs against the query while the data context is still open; the result
				// must be produced before the using block disposes db.
				return q.Apply(db, modifier);
			}
		}






		#endregion // No Modifier Optimizations

		#endregion


		/// <summary>
		/// A template counts as closed when any of the canceled, insufficient-funds or expired
		/// dates holds a non-empty string; null and empty string both mean unset.
		/// </summary>
		private static bool IsClosed(DonationRecurTemplate recur)
		{
			return ((recur.CanceledDate != null && recur.CanceledDate != "") ||
					(recur.InsufficientFundsDate != null && recur.InsufficientFundsDate != "") ||
					(recur.ExpiredDate != null && recur.ExpiredDate != ""));
		}

		#region CRUD Operations
		/// <summary>
		/// Saves the changes through the base CRUD Update, then reloads the record to keep derived
		/// fields consistent. CalculatedNextRecurDate is cleared for closed gifts or recomputed for
		/// open ones, and fields the schedule type does not use are nulled. A second save happens
		/// only if one of these changed.
		/// </summary>
		public static ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
		{
			ValidationResultCollection vrc = GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, System.Guid, DonationRecurTemplate.App>.Update(PrimaryKeyID, Changes);
			if (vrc.WasSuccessful)
			{
				// Recalc the next recur date, and reset the Recurring Schedule
				var recur = DonationRecurTemplate.App.Get(PrimaryKeyID);
				var save = false;

				if (IsClosed(recur))
				{
					// Closed gifts have no next recur date
					save = recur.CalculatedNextRecurDate != null;
					recur.CalculatedNextRecurDate = null;
				}
				else
				{
					// Calc Next Recur Date
					var NextRecurDate = RecalcNextRecurDate(recur);
					// String comparison: a null result, from an unknown recur type or interval,
					// differs from a stored date and so clears it.
					if (NextRecurDate != recur.CalculatedNextRecurDate)
					{
						recur.CalculatedNextRecurDate = NextRecurDate;
						save = true;
					}

					// For example, a template switched from DaysOfMonth to Periodic loses its
					// leftover DaysOfMonth list; the reverse switch drops RecurEveryInterval and
					// RecurEveryCount.
					if (recur.RecurType == "Periodic")
					{
						// Periodic schedules don't use Days of Month
						if (!string.IsNullOrEmpty(recur.DaysOfMonth))
						{
							recur.DaysOfMonth = null;
							save = true;
						}
					}
					// Days of Month schedules don't use the interval
					else if (recur.RecurType == "DaysOfMonth")
					{
						if (!string.IsNullOrEmpty(recur.RecurEveryInterval))
						{
							recur.RecurEveryInterval = null;
							save = true;
						}
						if (recur.RecurEveryCount.HasValue)
						{
							recur.RecurEveryCount = null;
							save = true;
						}
					}
				}

				if (save)
					vrc += DonationRecurTemplate.App.Update(recur);

				// Now handle the CustomColumns:
				ParameterDictionary MetaDataParams = (Changes.ContainsKey("MetaDatas")) ? new ParameterDictionary(Changes["MetaDatas"]) : null;
				if (vrc.WasSuccessful && MetaDataParams != null)
				{
					System.Guid? MetaDataGroupID = (Changes.ContainsKey("MetaDataGroupID")) ? Changes["MetaDataGroupID"] as System.Guid? : null;
					DonationRecurTemplate.Full full = new DonationRecurTemplate.Full();
					full.ApplyDictionary(Changes);
					if (full.MetaDataGroupID != null)
					{
						var IsPublic = Changes.GetValueOr<bool>("IsPublic", true);
						vrc = vrc + MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, full.GetSystemClassId(), full, full.MetaDataGroupID.Value, MetaDataParams, IsPublic);
					}
				}

				// On success the caller gets the template's ID in Data.
				if (vrc.WasSuccessful)
					vrc.Data = PrimaryKeyID;
			}

			return vrc;
		}

		#endregion // CRUD Operations




		public static ChangeRecurringGiftShape GetChangeShape(System.Guid DonationRecurTemplateID)
		{
			ChangeRecurringGiftShape shape = new ChangeRecurringGiftShape(DonationRecurTemplateID);
			
			return shape;
		}







		#region Scheduled Tasks
		/// <summary>
		/// Scheduled task that recomputes CalculatedNextRecurDate for every template returned by
		/// GetAllForRecalcRecurDate and saves only those whose value changed. Failures do not stop
		/// the loop: the first message of each failed update is appended to the summary with
		/// "&lt;br/&gt;" separators. The returned collection is the one started from Success, so
		/// failures appear only in its Message.
		/// </summary>
		public static Galsanex.Common.Lib.Validation.ValidationResultCollection RecalcAllNextRecurDates()
		{
			var vrr = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

			int UpdatedRecords = 0;
			int AlreadyCorrectRecords = 0;

			string errInfo = "";

			var all = DonationRecurTemplate.App.GetAllForRecalcRecurDate();
			if (all != null && all.Count > 0)
			{
				foreach (var i in all)
				{
					// Worked count: with 10 templates where 3 need a new date and 1 of those fails
					// to save, UpdatedRecords is 2, AlreadyCorrectRecords is 7 and errInfo holds
					// one message.
					string NextRecurDate = RecalcNextRecurDate(i);
					if (NextRecurDate != i.CalculatedNextRecurDate)
					{
						i.CalculatedNextRecurDate = NextRecurDate;
						var val = DonationRecurTemplate.App.Update(i);
						if (!val.WasSuccessful)
						{
							errInfo += val.ExceptionsWarningsAndFatals[0].Message + "<br/>";
						}
						else
						{
							UpdatedRecords++;
						}
					}
					else
						AlreadyCorrectRecords++;
				}
			}

			vrr.Message = string.Format("Fixed the Next Recur Date for {0} Open Recurring Gifts.  {1} Recurring Gifts already had the correct date.", UpdatedRecords, AlreadyCorrectRecords);
			if (!string.IsNullOrEmpty(errInfo))
			{
				vrr.Message += "<br/>Some dates were not updated due to errors:<br/>" + errInfo;
			}

			return vrr;
		}

		/// <summary>
		/// Returns the next due date as a ToProperString string. It returns null when recur is
		/// null, when RecurType is neither Periodic nor DaysOfMonth, when the interval is
		/// unrecognised, or when the parsed days-of-month list is empty. Periodic schedules count
		/// from StartDate against the MakeStartDate form of the client's current time; DaysOfMonth
		/// schedules look forward from the raw client time.
		/// </summary>
		public static string RecalcNextRecurDate(DonationRecurTemplate recur)
		{
			if (recur != null)
			{
				var now = ClientSettingsHelper.ClientNow().MakeStartDate();
				var start = recur.StartDate.ToDateTime();

				if (recur.RecurType == "Periodic") 
				{
					if (start >= now) return start.ToProperString(); // Since we are in Advance, if start is in the future, that's the next date!

					// Periodic schedules need RecurEveryCount set and positive: .Value throws when
					// it is null, and zero would divide by zero below.
					int every = recur.RecurEveryCount.Value;

					// The following will set the next date to the end of the current period:
					if (recur.RecurEveryInterval == "Weekly")
					{
						// The next date is the number of whole periods elapsed plus one, counted
						// in days. With every = 2, start at day 0 and now at day 19: 19 / 14 = 1,
						// plus 1 is 2, so the next date is start plus 28 days.
						return start.AddDays(((now - start).Days / (7*every) + 1) * (7 * every)).ToProperString();
					}

					if (recur.RecurEveryInterval == "Monthly")
					{
						// The whole periods elapsed by year and month give a candidate date. If it
						// is still after now it is next, otherwise one more period is added. With
						// every = 3, start on the 15th of month 1 and now the 20th of month 7, the
						// difference is 6, month 7 has passed, so month 10. AddMonths clamps a 31st
						// start to the last day of shorter months.
						int months = (((now.Year - start.Year) * 12 + (now.Month - start.Month)) / every) * every;
						if (start.AddMonths(months) > now) return start.AddMonths(months).ToProperString();
						return start.AddMonths(months + every).ToProperString();
					}

					if (recur.RecurEveryInterval == "Yearly")
					{
						// Counts calendar years only: with every = 2, start in year Y and now in
						// year Y + 3, 3 / 2 = 1, plus 1 is 2, giving the start date moved to year
						// Y + 4.
						return start.AddYears((((now.Year - start.Year)) / every + 1) * every).ToProperString();
					}
				}
				else if (recur.RecurType == "DaysOfMonth")
				{
					start = ClientSettingsHelper.ClientNow(); // Use 'now' and not start date!

					var parseRes = "";
					// Only the parsed day numbers are used here; parseRes is not consulted.
					var dom = PaymentSubscription.App.ParseDaysOfMonthInput(out parseRes, recur.DaysOfMonth);
					if (dom.Length > 0)
					{
						var start_month = start.Month;
						var start_year = start.Year;

						// Days are clamped to the current month's length and compared with the
						// current time, including its time of day. With days 5, 20 and 31, on day
						// 22 of a 30-day month, the candidates are 5, 20 and 30, and day 30 is
						// returned. A candidate on today's date at midnight passes only when now
						// is exactly midnight.
						var dates = dom.OrderBy(x => x)
										.Select(x => (System.DateTime.DaysInMonth(start_year, start_month) < x ? System.DateTime.DaysInMonth(start_year, start_month) : x))
										.Select(x => new System.DateTime(start_year, start_month, x))
										.Where(d => d >= start);

						var result = dates.FirstOrDefault();
						// FirstOrDefault yields DateTime.MinValue when no candidate remains, which
						// marks the case where every listed day has already passed this month.
						if (result == DateTime.MinValue)
						{
							// Wrap it around to the next month!
							var firstDay = dom.OrderBy(x => x).FirstOrDefault();
							var nextMonth = new System.DateTime(start_year, start_month, 1).AddMonths(1);
							// Wrap example: days 5 and 20 on day 25 give the 5th of next month.
							// The day is clamped again to the next month's length, and
							// AddMonths(1) from the 1st handles the December-to-January rollover.
							result = new System.DateTime(nextMonth.Year, nextMonth.Month, Math.Min(firstDay, System.DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month)));
						}

						return result.ToProperString();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Loads every template that search_query returns with no modifier; ToList runs the query
		/// before the context is disposed.
		/// </summary>
		private static List<Full> GetAllForRecalcRecurDate()
		{
			using (PlatformDataContext db = NewDataContext)
			{
				return search_query(db, null).ToList();
			}
		}
		#endregion // Scheduled Tasks






		/// <summary>
		/// Validates PaymentOptions and sets shape.OfflinePayments from the payment mode: Credit
		/// Card and eCheck mean false, Offline means true, and any other mode leaves it unchanged.
		/// Null PaymentOptions throws rather than returning a failure. For card or eCheck, a start
		/// date before today returns at once with a StartDate error, before OfflinePayments is set.
		/// </summary>
		private static ValidationResultCollection ValidateAndParsePaymentInfo(ref RecurringGiftShape shape)
		{
			ValidationResultCollection vrc = ValidationResultCollection.Success;

			// Check the integrity of the payment information that was received
			var paymentOps = shape.PaymentOptions;
			if (paymentOps == null) throw new System.Exception("The Payment Options provided were null.");

			vrc = vrc + paymentOps.Validate();

			if (paymentOps.PaymentMode == "Credit Card" ||
				paymentOps.PaymentMode == "eCheck")
			{
				var startdate = shape.StartDate;
				if (!string.IsNullOrEmpty(startdate))
				{
					var today = ClientSettingsHelper.ClientNow().ToProperString();

					// Dates are compared as strings, so this ordering holds only when StartDate
					// uses the same sortable format ToProperString produces; equal strings,
					// meaning today, pass.
					if (string.Compare(today, startdate) > 0)
					{
						vrc.AddResult("StartDate", "The Start Date cannot be in the past when Recur Billing with Credit Card or eCheck is used.");
						return vrc;
					}
				}
			}


			if (paymentOps.PaymentMode == "Credit Card" ||
				paymentOps.PaymentMode == "eCheck")
			{
				shape.OfflinePayments = false;
			} else if (paymentOps.PaymentMode == "Offline")
			{
				shape.OfflinePayments = true;
			}

			return vrc;
		}



		/// <summary>
		/// Only a non-empty DaysOfMonth is checked. A parse error becomes a DaysOfMonth result;
		/// otherwise the input is rewritten as the parsed days joined with commas, so the stored
		/// value is normalised.
		/// </summary>
		private static ValidationResultCollection ValidateAndParseSchedule(ref RecurringGiftShape shape)
		{
			ValidationResultCollection vrc = ValidationResultCollection.Success;

			// Check the days of the month for sanity
			if (!string.IsNullOrEmpty(shape.DaysOfMonth))
			{
				var parseRes = "";
				var res = PaymentSubscription.App.ParseDaysOfMonthInput(out parseRes, shape.DaysOfMonth);
				if (!string.IsNullOrEmpty(parseRes))
				{
					vrc.AddResult("DaysOfMonth", parseRes);
				}
				else
				{
					// Store the cleaned-up list of days
					shape.DaysOfMonth = string.Join<System.Int32>(",", res);
				}
			}

			return vrc;
		}






		/// <summary>
		/// A first call with Confirmed null returns only a Confirmation result. The caller answers
		/// by calling again with true, which cancels the gift and sends cancel alerts on success,
		/// or with false, which returns plain Success.
		/// </summary>
		public static ValidationResultCollection Cancel(System.Guid DonationRecurTemplateID, System.Boolean? Confirmed = null)
		{
			var vrc = ValidationResultCollection.Success;

			if (Confirmed == null)
			{
				var rec = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

				// OfflinePayments is nullable here; only an explicit true picks the shorter
				// message, and every other value adds the warning about re-entering payment
				// details.
				var message = (rec.OfflinePayments == true) ?
									"Are you sure you want to cancel this Recurring Gift?" :
									"Are you sure you want to cancel this Recurring Gift?  It cannot be re-started without re-entering Payment Information.";

				vrc = vrc +
						new ValidationResult()
						{
							ReturnAnyConfirmationResult = false,
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
							Message = message
						};
			}
			else if (Confirmed == false)
			{
				// Nothing to do!!!  Return the validation as is!!!
			}
			else if (Confirmed == true)
			{
				vrc = vrc + Cancel(DonationRecurTemplateID);
				if (vrc.WasSuccessful) RecurringGiftTemplateChangeAlert.SendCancelAlerts(DonationRecurTemplateID);
			}

			return vrc;

		}






		public static ValidationResultCollection ChangeAmount(System.Guid DonationRecurTemplateID, System.Decimal NewAmount, System.Boolean? Confirmed = null)
		{
			var vrc = ValidationResultCollection.Success;

			// Makes the amount change and, only if it succeeded, sends the change alerts.
			vrc = vrc + ChangeAmount(DonationRecurTemplateID, NewAmount);
			if (vrc.WasSuccessful) RecurringGiftTemplateChangeAlert.SendAlerts(DonationRecurTemplateID);

			return vrc;
		}







		/// <summary>
		/// Uses the same confirmation protocol as Cancel; with true, ChangeSchedule applies the new
		/// schedule in a transaction, and alerts go out only if it succeeded.
		/// </summary>
		public static ValidationResultCollection ChangeOfflineSchedule(System.Guid DonationRecurTemplateID, RecurringGiftShape shape, System.Boolean? Confirmed)
		{
			var vrc = ValidationResultCollection.Success;

			if (Confirmed == null)
			{
				var rec = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

				var message = "Are you sure you want to change this Recurring Gift's schedule?";

				vrc = vrc +
						new ValidationResult()
						{
							ReturnAnyConfirmationResult = false,
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
							Message = message
						};
			}
			else if (Confirmed == false)
			{
				// Nothing to do!!!  Return the validation as is!!!
			}
			else if (Confirmed == true)
			{
				vrc = vrc + ChangeSchedule(DonationRecurTemplateID, shape);
				if (vrc.WasSuccessful) RecurringGiftTemplateChangeAlert.SendAlerts(DonationRecurTemplateID);
			}

			return vrc;

		}







		/// <summary>
		/// Validates the payment options before the confirmation step, so invalid input fails on
		/// the first call without a prompt. With Confirmed null, switching a non-offline gift to
		/// Offline gets the stronger warning that automated billing will be canceled; every other
		/// change gets the generic question. With true, the private ChangePayment does the work.
		/// </summary>
		public static ValidationResultCollection ChangePayment(System.Guid DonationRecurTemplateID, RecurringGiftShape shape, System.Boolean? Confirmed = null)
		{
			var vrc = ValidationResultCollection.Success;
			vrc = vrc + ValidateAndParsePaymentInfo(ref shape);
			if (!vrc.WasSuccessful) return vrc;


			var TemplateFull = DonationRecurTemplate.App.GetFull(DonationRecurTemplateID);

			if (Confirmed == null)
			{
				if (TemplateFull.OfflinePayments != true &&
					shape.PaymentOptions.PaymentMode == "Offline")
				{
					vrc += new ValidationResult() 
							{ 
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
								Message = "You are switching the payment method for this Recurring Gift from Authorize.Net automated processing (Hands-Off method) to a method that requires you to log installments on your own into JalmeVo using the convenient 'Log Hands-On Donation Payments' tool instead (Hands-On method). Clicking 'OK' below will cancel all future Authorize.Net billing for this gift.  Are you sure you want to do this?" 
							};
				}
				else
				{
					vrc += new ValidationResult() 
							{ 
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
								Message = "Are you sure you want to change this Recurring Gift's payment information?" 
							};
				}
			}
			else if (Confirmed == false)
			{
				// Nothing to do!!!  Return the validation as is!!!
			}
			else if (Confirmed == true)
			{
				// Overload resolution picks the private two-parameter ChangePayment, since it
				// matches without using the optional parameter.
				vrc = vrc + ChangePayment(DonationRecurTemplateID, shape);
				if (vrc.WasSuccessful) RecurringGiftTemplateChangeAlert.SendAlerts(DonationRecurTemplateID);
			}

			return vrc;

		}

		/// <summary>
		/// With Confirmed null, a gift that is not offline gets a confirmation: the switch warning
		/// if the shape moves it to Offline, the generic question otherwise. An already-offline
		/// gift gets no confirmation, and the Success collection is returned as is.
		/// </summary>
		public static ValidationResultCollection ChangePaymentAndSchedule(System.Guid DonationRecurTemplateID, RecurringGiftShape shape, System.Boolean? Confirmed)
		{
			var vrc = ValidationResultCollection.Success;

			if (Confirmed == null)
			{
				var TemplateFull = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

				if (TemplateFull.OfflinePayments != true &&
					shape.PaymentOptions != null &&
					shape.PaymentOptions.PaymentMode == "Offline")
				{
					vrc += new ValidationResult()
					{
						ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
						Message = "You are switching the payment method for this Recurring Gift from Authorize.Net automated processing (Hands-Off method) to a method that requires you to log installments on your own into JalmeVo using the convenient 'Log Hands-On Donation Payments' tool instead (Hands-On method). Clicking 'OK' below will cancel all future Authorize.Net billing for this gift.  Are you sure you want to do this?"
					};
				}
				else if (TemplateFull.OfflinePayments != true)
				{
					var message = "Are you sure you want to change this Recurring Gift's payment information?";

					vrc = vrc +
							new ValidationResult()
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
								Message = message
							};
				}
				return vrc;
			}
			else if (Confirmed == false)
			{
				// Nothing to do!!!  Return the validation as is!!!
			}
			else if (Confirmed == true)
			{
				vrc = vrc + ChangePaymentAndScheduleForOnlineOrOffline(DonationRecurTemplateID, shape);
				if (vrc.WasSuccessful) RecurringGiftTemplateChangeAlert.SendAlerts(DonationRecurTemplateID);
			}

			return vrc;
		}



		/// <summary>
		/// Restarts without a confirmation step; the call resolves to the private two-parameter
		/// RestartCanceled, which validates and then restarts.
		/// </summary>
		public static ValidationResultCollection RestartCanceled(System.Guid DonationRecurTemplateID, RecurringGiftShape shape, System.Boolean? Confirmed = null)

		{
			return RestartCanceled(DonationRecurTemplateID, shape);
		}


		/// <summary>
		/// Applies the shape's schedule to the template and rebuilds its offline schedule rows.
		/// </summary>
		static ValidationResultCollection ChangeSchedule(System.Guid DonationRecurTemplateID, RecurringGiftShape shape)
		{
			// Disposing the scope without Complete rolls back the update and the schedule
			// reconciliation together, so a failed reconcile does not leave a half-changed
			// template.
			using (TransactionScope ts = TransactionHelper.NewReadCommitted())
			{
				var rec = shape.ApplyRecurChangesToRecur(Get(DonationRecurTemplateID));
				var vrc = Update(rec);
				if (vrc.WasSuccessful)
					vrc += DonationRecurTemplateSchedule.App.ReconcileForRecur(DonationRecurTemplateID);
				if (vrc.WasSuccessful) ts.Complete();
				return vrc;
			}
		}

		/// <summary>
		/// Applies the shape's schedule and payment method (online or offline) to the template,
		/// cancels its current subscriptions, then creates new ones (online) or rebuilds the
		/// offline schedule rows.
		/// </summary>
		static ValidationResultCollection ChangePaymentAndScheduleForOnlineOrOffline(System.Guid DonationRecurTemplateID, RecurringGiftShape shape)
		{
			// Order matters: the template is saved first, then all existing subscriptions are
			// canceled, and only then are new ones created (online) or offline schedule rows
			// reconciled. Any failure leaves the scope uncompleted, so the database work is rolled
			// back.
			using (TransactionScope ts = TransactionHelper.NewReadCommitted())
			{
				var rec = shape.ApplyRecurChangesToRecur(Get(DonationRecurTemplateID));
				rec = shape.PaymentOptions.PaymentMode == "Offline" ? shape.ApplyOfflinePaymentChangesToRecur(rec) : shape.ApplyOnlinePaymentChangesToRecur(rec);
				var vrc = Update(rec);
				if (vrc.WasSuccessful)
					vrc += PaymentSubscription.App.CancelAllSubscriptions(DonationRecurTemplateID);
				if (vrc.WasSuccessful)
				{
					// The branch reads OfflinePayments from the record after the payment changes
					// were applied, not from the shape.
					if (!rec.OfflinePayments)
						vrc += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape(DonationRecurTemplateID, new DonationRecurTemplate().GetSystemClassId(), shape);
					else
						vrc += DonationRecurTemplateSchedule.App.ReconcileForRecur(DonationRecurTemplateID);
				}
				if (vrc.WasSuccessful) ts.Complete();
				return vrc;
			}
		}

		/// <summary>
		/// Applies the shape's payment method (online or offline) to the template, cancels its
		/// current subscriptions, then creates new ones (online) or rebuilds the offline schedule.
		/// </summary>
		static ValidationResultCollection ChangePayment(System.Guid DonationRecurTemplateID, RecurringGiftShape shape)
		{
			// Follows the same save, cancel, then create-or-reconcile sequence as the combined
			// worker, but leaves the schedule fields untouched.
			using (TransactionScope ts = TransactionHelper.NewReadCommitted())
			{
				var rec = Get(DonationRecurTemplateID);
				rec = shape.PaymentOptions.PaymentMode == "Offline" ? shape.ApplyOfflinePaymentChangesToRecur(rec) : shape.ApplyOnlinePaymentChangesToRecur(rec);
				var vrc = Update(rec);
				if (vrc.WasSuccessful)
					vrc += PaymentSubscription.App.CancelAllSubscriptions(DonationRecurTemplateID);
				if (vrc.WasSuccessful)
				{
					if (!rec.OfflinePayments)
						vrc += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape(DonationRecurTemplateID, new DonationRecurTemplate().GetSystemClassId(), shape);
					else
						vrc += DonationRecurTemplateSchedule.App.ReconcileForRecur(DonationRecurTemplateID);
				}
				if (vrc.WasSuccessful) ts.Complete();
				return vrc;
			}
		}

		/// <summary>
		/// Reopens a canceled template (its canceled date is cleared) with the shape's schedule
		/// and payment method.
		/// </summary>
		static ValidationResultCollection RestartCanceled(System.Guid DonationRecurTemplateID, RecurringGiftShape shape)
		{
			// Validation runs before the transaction opens, and both validators' results are
			// collected so that all errors are reported together.
			var vrc = ValidateAndParsePaymentInfo(ref shape);
			vrc += ValidateAndParseSchedule(ref shape);
			if (!vrc.WasSuccessful) return vrc;
			using (TransactionScope ts = TransactionHelper.NewReadCommitted())
			{
				var rec = Get(DonationRecurTemplateID);
				// Clearing CanceledDate reopens the gift before the payment-and-schedule worker
				// runs inside the same outer scope.
				rec.CanceledDate = null;
				vrc += Update(rec);
				if (vrc.WasSuccessful)
					vrc += ChangePaymentAndScheduleForOnlineOrOffline(DonationRecurTemplateID, shape);
				if (vrc.WasSuccessful) ts.Complete();
				return vrc;
			}
		}

		/// <summary>
		/// Routes the save through the public Update(Guid, ParameterDictionary), so the next-date
		/// recalculation, schedule-field cleanup and MetaData reconciliation all run. The
		/// dictionary is built from the record's properties plus the MetaDatas entry.
		/// </summary>
		static ValidationResultCollection UpdateWithMetaData(DonationRecurTemplate rec, ParameterDictionary MetaDatas)
		{
			var changes = new ParameterDictionary(rec);
			changes["MetaDatas"] = MetaDatas;
			return Update(rec.DonationRecurTemplateID, changes);
		}

		/// <summary>
		/// Creates a template inside one transaction: it validates, copies the shape onto a New()
		/// record with a fresh GUID, applies payment fields, saves with metadata, then creates
		/// subscriptions (online) or reconciles schedule rows (offline). Early returns leave the
		/// scope uncompleted, so nothing is kept; on success Data holds the new ID.
		/// </summary>
		public static ValidationResultCollection CreateNew(RecurringGiftShape shape)
		{

			using (TransactionScope ts = TransactionHelper.NewReadCommitted())
			{

				var vrc = ValidationResultCollection.Success;
				vrc = vrc + ValidateAndParsePaymentInfo(ref shape);
				vrc = vrc + ValidateAndParseSchedule(ref shape);
				if (!vrc.WasSuccessful) return vrc;


				// Check the integrity of the payment information that was received
				var paymentOps = shape.PaymentOptions;
				System.Object paymentObject = paymentOps.GetPaymentObject();

				// Create a Recurring Template First
				DonationRecurTemplate rec = DonationRecurTemplate.App.New();
				rec.CopyProperties(shape);
				// The GUID is set after CopyProperties, so any ID copied from the shape is
				// overwritten.
				rec.DonationRecurTemplateID = System.Guid.NewGuid();

				// Apply Appropriate Payment Fields
				if (paymentOps.PaymentMode == "Offline")
				{
					rec = shape.ApplyOfflinePaymentChangesToRecur(
																rec);
				}
				else
				{
					rec = shape.ApplyOnlinePaymentChangesToRecur(
																rec);
				}
				
				// Take care of the MetaData Set as well

				vrc = vrc + UpdateWithMetaData(rec, shape.MetaDatas);
				if (!vrc.WasSuccessful) return vrc;

				// Create the Subscriptions
				if (!rec.OfflinePayments)
				{
					vrc += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape(rec.DonationRecurTemplateID, new DonationRecurTemplate().GetSystemClassId(), shape);
				} 
				else
				{
					vrc += Galsanex.Platform.Application.DonationRecurTemplateSchedule.App.ReconcileForRecur(rec.DonationRecurTemplateID);
				}


				// We are good - commit the transaction
				if (vrc.WasSuccessful)
				{
					ts.Complete();
					vrc.Data = rec.DonationRecurTemplateID;
				}

				return vrc;
			}
		}



		/// <summary>
		/// Loads a template with up to five recent donations, all its declined payments merged in
		/// as Failure entries, the next schedule date and its payment subscriptions. The merged
		/// list is sorted newest first. HasDecline is set for any decline, while
		/// LatestPaymentHasDecline is set only when the newest entry's Status contains
		/// "UNRESOLVED".
		/// </summary>
		public static DonationRecurTemplate.Full GetFullWithRecentTransactions(System.Guid DonationRecurTemplateID)
		{
			var full = DonationRecurTemplate.App.GetFull(DonationRecurTemplateID);

			if (full != null)
			{
				// Append Recent Donation Activity
				var recents = Donation.App.GetLatestForRecurTemplate(DonationRecurTemplateID, 5);
				full.LatestTransactions = recents;


				var declines = DeclinedPayment.App.GetByParentID(DonationRecurTemplateID, null).PagedData;
				if (declines != null)
				{
					if (declines.Count > 0)
						full.HasDecline = true;
					foreach (var i in declines)
					{
						full.LatestTransactions.Add(new RecentRecurDonation()
						{
							DonatedOn = i.PaymentDate,
							Amount = i.Amount,
							Status = string.Format("Declined ({0}) ", ((i.Resolved) ? "resolved" : "UNRESOLVED")),
							Failure = true
						});
					}

					// Sorting after the merge lets the newest-entry check below see declines and
					// donations in one date order.
					full.LatestTransactions = full.LatestTransactions.OrderByDescending(x => x.DonatedOn).ToList();

					if (full.LatestTransactions.FirstOrDefault() != null)
					{
						if (full.LatestTransactions.FirstOrDefault().Status != null)
						{
							if (full.LatestTransactions.FirstOrDefault().Status.Contains("UNRESOLVED"))
								full.LatestPaymentHasDecline = true;
						}
					}
				}


				var nextSchedule = DonationRecurTemplateSchedule.App.GetNext(DonationRecurTemplateID);


				// A pending schedule row takes priority; otherwise the stored calculated next
				// recur date is shown.
				if (nextSchedule != null)
					full.NextScheduleDate = nextSchedule.ScheduleDate;
				else
					full.NextScheduleDate = full.CalculatedNextRecurDate;

				full.Now = DateTime.Now.ToProperString();

				full.PaymentSubscriptions =
					Galsanex.Platform.Application.PaymentSubscription.App.GetAllFor(DonationRecurTemplateID);


			}
			return full;
		}

		#endregion // Methods
    }
}
}

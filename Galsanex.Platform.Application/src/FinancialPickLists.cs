/*
 * Supplies the option lists for invoice and payment screens: each class derives from PickList and
 * overrides GetItems to return label/value pairs, and its public constants let other code check a
 * stored value against the same strings the list emits. Which payment methods are offered depends
 * on AuthNetConfig flags, so the choices change with gateway settings. The copy-invoice list reads
 * filters from a ParameterDictionary passed as key and queries invoices that have payment
 * schedules. The rounding and schedule-type lists also expose static helpers that interpret a
 * stored choice, and every GetItems builds a new list on each call.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Offers only the gateway-backed methods, so with both AuthNetConfig flags off the list is
	/// empty.
	/// </summary>
	public class InvoicePaymentPublicTypePickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string CREDITCARD = "Credit Card";
		public const string ECHECK = "eCheck";
		public const string CHECK = "Check";
		public const string OTHER = "Other";
		public const string CASH = "Cash";
		public const string ADJUSTMENT = "Adjustment";
	
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			if (AuthNetConfig.AllowCreditCards) result.Add(new PickListItem(CREDITCARD, CREDITCARD));
			// The label adds "(ACH)" but the stored value stays ECHECK.
			if (AuthNetConfig.AllowEChecks) result.Add(new PickListItem("eCheck (ACH)", ECHECK));

			return result;
		}
	}

	public class InvoiceTypeCodePickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string CLIENT = "Client";
		public const string JALMEVO = "JalmeVo";
		public const string CLIENT_UNKNOWN = "Client Unknown";
		public const string CLIENT_ALL = "Client All";
		public const string ALL = "All";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();

			// The configured company name replaces the "Client" wording in labels only; the values
			// stay the constants, so stored codes do not depend on the setting. For example, with
			// the name "Northside" the fourth label becomes "Northside All" while its value is
			// still "Client All".
			string customCompanyName = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();

			result.Add(new PickListItem(!string.IsNullOrEmpty(customCompanyName) ? customCompanyName : CLIENT, CLIENT));
			result.Add(new PickListItem(JALMEVO, JALMEVO));
			result.Add(new PickListItem(!string.IsNullOrEmpty(customCompanyName) ? customCompanyName + " Unkowwn" : CLIENT_UNKNOWN, CLIENT_UNKNOWN));
			result.Add(new PickListItem(!string.IsNullOrEmpty(customCompanyName) ? customCompanyName + " All" : CLIENT_ALL, CLIENT_ALL));
			result.Add(new PickListItem(ALL, ALL));

			return result;
		}

		/// <summary>
		/// Exact, case-sensitive match against the five constants; null or any other spelling
		/// returns false.
		/// </summary>
		public static bool IsValidCode(string TypeCode)
		{
			if (TypeCode == CLIENT || TypeCode == JALMEVO || TypeCode == CLIENT_UNKNOWN || TypeCode == CLIENT_ALL || TypeCode == ALL)
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Fuller payment list whose values are literals equal to the constants of
	/// InvoicePaymentPublicTypePickList, plus AVAILABLE_CREDIT.
	/// </summary>
	public class InvoicePaymentTypeWithCreditPickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string AVAILABLE_CREDIT = "Available Credit";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			if (AuthNetConfig.AllowCreditCards) result.Add(new PickListItem("Credit Card", "Credit Card"));
			if (AuthNetConfig.AllowEChecks) result.Add(new PickListItem("eCheck (ACH)", "eCheck"));
			result.Add(new PickListItem("Check", "Check"));
			result.Add(new PickListItem("Cash", "Cash"));
			result.Add(new PickListItem("Adjustment", "Adjustment"));
			result.Add(new PickListItem("Other", "Other"));

			// Saved payment methods are offered only when an Authorize.Net setup exists;
			// AVAILABLE_CREDIT is always appended last.
			if (AuthNetConfig.HasAuthorizeNET) result.Add(new PickListItem("Saved Payment Method", "Saved Payment Method"));


			result.Add(new PickListItem(AVAILABLE_CREDIT, AVAILABLE_CREDIT));

			return result;
		}
	}

	public class PaymentScheduleApplyChoicePickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string APPLY_TODAY = "APPLY_TODAY";
		public const string SPREAD_OVER_SCHEDULE = "SPREAD_OVER_SCHEDULE";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			result.Add(new PickListItem("Apply Today", APPLY_TODAY));
			result.Add(new PickListItem("Spread over Remaining Schedule", SPREAD_OVER_SCHEDULE));
			return result;
		}
	}

	public class PaymentScheduleCopyInvoicePickList : Galsanex.Common.Admin.Views.PickList 
	{
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "InvoiceNumber");
			// A key that is not a ParameterDictionary becomes an empty one, so no filters are
			// added and every invoice with payment schedules is searched.
			ParameterDictionary ksi = key as ParameterDictionary ?? new ParameterDictionary();
			if (ksi != null)
			{
				if (ksi.ContainsKey("PaymentScheduleTypeChoice"))
				{
					// These literals equal PaymentScheduleTypeChoicePickList.SCHEDULE_FAMILY and
					// SCHEDULE_PERSON; a filter is added only when the matching ID is present, so
					// "Schedule (of any Invoice)" or a missing ID leaves the search unfiltered.
					if (ksi.GetValueOr<string>("PaymentScheduleTypeChoice", "") == "Schedule (of another Family Invoice)" && ksi.ContainsKey("FamilyID"))
					{
						qm.AddColumnFilter(new ColumnFilter("FamilyID", "Guid", ksi.GetValueOr<string>("FamilyID", "")));
					}
					if (ksi.GetValueOr<string>("PaymentScheduleTypeChoice", "") == "Schedule (of another Invoice owned by selected Person)" && ksi.ContainsKey("PersonID"))
					{
						qm.AddColumnFilter(new ColumnFilter("OwnerID", "Guid", ksi.GetValueOr<string>("PersonID", "")));
					}
				}
			}
			List<Invoice.Full> allInvoices = Invoice.App.SearchWithPaymentSchedules(qm);

			// The placeholder carries a null value rather than an invoice ID. It is returned only
			// when the search itself finds nothing; if every match is JalmeVo, the result is an
			// empty list.
			if (allInvoices == null || allInvoices.Count == 0) return new List<PickListItem> { new PickListItem("None to display", null) };

			//remove jalmevo invoices first
			foreach (Invoice.Full i in allInvoices.Where(x => x.TypeCode != InvoiceTypeCodePickList.JALMEVO))
			{
				// Counts unpaid schedule entries; an invoice with no schedule list reports 0.
				int remaining = i.PaymentSchedules != null ? i.PaymentSchedules.Where(x => x.Paid == false).Count() : 0;
				string description = string.IsNullOrEmpty(i.InvoiceDescription) ? "(No Description)" : i.InvoiceDescription;
				// Example: invoice 1042 for 250 with no description and three unpaid entries gives
				// "1042 $250.00, (No Description). Remaining Payments: 3" (currency symbol follows
				// the current culture); the value is the invoice ID string.
				result.Add(new PickListItem(string.Format("{0} {1:C2}, {2}. Remaining Payments: {3}", i.InvoiceNumber, i.Amount, description, remaining), i.InvoiceID.ToString()));
			}

			return result;	
		}
	}

	public class PaymentScheduleRoundingPickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string NORMAL_ROUNDING = "NORMAL_ROUNDING";
		public const string ROUND_UP = "ROUND_UP";
		public const string ROUND_DOWN = "ROUND_DOWN";

		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem>
					{
						new PickListItem("Normal Rounding", NORMAL_ROUNDING), 
						new PickListItem("Always Round Up", ROUND_UP), 
						new PickListItem("Always Round Down", ROUND_DOWN)
					};	
		}

		/// <summary>
		/// Only ROUND_UP maps to AwayFromZero; every other value, including ROUND_DOWN and null,
		/// yields ToEven.
		/// </summary>
		public static MidpointRounding GetRounding(string Choice)
		{	
			if (Choice == NORMAL_ROUNDING)
			{
				return MidpointRounding.ToEven;
			}
			if (Choice == ROUND_UP)
			{
				return MidpointRounding.AwayFromZero;
			}

			return MidpointRounding.ToEven;
		}

		/// <summary>
		/// Rounds to a multiple of MultipleOf by dividing, rounding to a whole number and
		/// multiplying back. Example with 103.20 and 5: 20.64 gives 105 for ROUND_UP, 100 for
		/// ROUND_DOWN and 105 otherwise; 102.50 gives 20.5, which Math.Round takes to 20, so 100. A
		/// MultipleOf of zero throws DivideByZeroException.
		/// </summary>
		public static decimal Round(decimal NumberToRound, decimal MultipleOf, string RoundType)
		{
			if (RoundType == ROUND_UP)
			{
				return (Math.Ceiling(NumberToRound / MultipleOf) * MultipleOf);
			}
			if (RoundType == ROUND_DOWN)
			{
				return (Math.Floor(NumberToRound / MultipleOf) * MultipleOf);
			}

			return (Math.Round(NumberToRound / MultipleOf) * MultipleOf);
		}
	}

	public class PaymentScheduleTypeChoicePickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string DUE_DATE = "Paid all on one Date";
		public const string SCHEDULE_FAMILY = "Schedule (of another Family Invoice)";
		public const string SCHEDULE_PERSON = "Schedule (of another Invoice owned by selected Person)";
		public const string SCHEDULE_ALL = "Schedule (of any Invoice)";

		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary ksi = key as ParameterDictionary ?? new ParameterDictionary();
			List<PickListItem> result = new List<PickListItem>();
			result.Add(new PickListItem(DUE_DATE, DUE_DATE));
			// The family option is offered only when the key carries a FamilyID, since the copy
			// list needs it to filter by family.
			if (ksi != null && ksi.ContainsKey("FamilyID"))
			{
				result.Add(new PickListItem(SCHEDULE_FAMILY, SCHEDULE_FAMILY));
			}

			result.Add(new PickListItem(SCHEDULE_PERSON, SCHEDULE_PERSON));
			result.Add(new PickListItem(SCHEDULE_ALL, SCHEDULE_ALL));
			
			return result;
		}
		
		public static bool IsValidChoice(string Choice)
		{
			if (Choice == DUE_DATE || Choice == SCHEDULE_FAMILY || Choice == SCHEDULE_PERSON || Choice == SCHEDULE_ALL)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// True for every valid choice except DUE_DATE; these are the choices that copy a schedule
		/// from another invoice.
		/// </summary>
		public static bool IsCopyFromAnotherInvoiceChoice(string Choice)
		{
			if (Choice == SCHEDULE_FAMILY || Choice == SCHEDULE_PERSON || Choice == SCHEDULE_ALL)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Labels equal values, so the stored value is "Saved" or "New".
	/// </summary>
	public class SavedOrNewPaymentPickList : Galsanex.Common.Admin.Views.PickList 
	{
		public const string SAVED_PAYMENT_METHOD = "Saved";
		public const string NEW_PAYMENT_METHOD = "New";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> result = new List<PickListItem>();
			result.Add(new PickListItem(SAVED_PAYMENT_METHOD, SAVED_PAYMENT_METHOD));
			result.Add(new PickListItem(NEW_PAYMENT_METHOD, NEW_PAYMENT_METHOD));
			return result;
		}
	}
}

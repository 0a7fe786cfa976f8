/*
 * Imports donation payments from an uploaded Excel sheet by storing its rows in an import log and
 * then, for each row, building a Finder, locating the existing donation through an ImportLogMap,
 * skipping duplicates and applying the amount to the donation's invoice as a check, cash, card or
 * other payment. UploadFile runs in two phases: a call with Confirmed null stores the file and
 * runs DoImport with its flag false, and a later call with true runs it again with the flag true,
 * while false deletes the log. Each row's outcome is written as an ImportLogLineItemAction, and
 * DoImport clears a row's earlier actions first, so a rerun replaces the previous messages.
 * Starter CSV and Excel templates take their headers from Finder's property names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin;
using System.Reflection;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib.Serialization;
using ImportLogApplicationLogic = Galsanex.Platform.Application.ImportLog.App;
using ImportLogLineItemActionApplicationLogic = Galsanex.Platform.Application.ImportLogLineItemAction.App;
using DonationApplicationLogic = Galsanex.Platform.Application.Donation.App;
using InvoiceApplicationLogic = Galsanex.Platform.Application.Invoice.App;

namespace Galsanex.Platform.Application
{
	#region Map1

	public partial class DonationPaymentImport
	{
		public const string OutsideSystemName = "BASIC";

		/// <summary>
		/// Maps each DonationPaymentMapEnum target to a column map; the "*" key makes DoImport
		/// apply the whole lowercased row onto the Finder at once, while any other key would copy
		/// that one column into the property named by its value.
		/// </summary>
		public static readonly Dictionary<DonationPaymentMapEnum, ParameterMap> GiftsFieldMap = new Dictionary<DonationPaymentMapEnum, ParameterMap>
		{
			{ 
				DonationPaymentMapEnum.Payment, 
				new ParameterMap
				{
					{"*", "*"}
				} 
			}
		};

		/// <summary>
		/// DoImport builds one Finder per member of this enum and looks each up in GiftsFieldMap,
		/// so a member with no map entry makes the indexer throw, and that row is logged as an
		/// exception.
		/// </summary>
		public enum DonationPaymentMapEnum
		{
            Payment
		}

		/// <summary>
		/// Holds one spreadsheet row's values; its property names also become the starter-file
		/// headers. PaymentDate stays a string until ImportPayment parses it.
		/// </summary>
		public class Finder
		{
			public string ExternalDbID { get; set; }
			public string ExternalDbName { get; set; }
			public decimal Amount { get; set; }
			public string PaymentDate { get; set; }
			public string PaymentType { get; set; }
			public string NameOnCard { get; set; }
			public string LastFourOfCard { get; set; }
			public string NameOnCheck { get; set; }
			public string CheckNumber { get; set; }
			public string CashTakenBy { get; set; }
			public string CashGivenBy { get; set; }
			public string OtherPaymentType { get; set; }
			public string OtherAccountNumber { get; set; }
			public string OtherPaymentName { get; set; }
		}
	}
	#endregion
	#region 2-Methods

	public partial class DonationPaymentImport
	{
		/// <summary>
		/// Stores the file under the given log ID and, only if that succeeds, goes straight to the
		/// committing pass of UploadFile, with no separate confirmation step.
		/// </summary>
		public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
		{
			var res = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.DonationPaymentImport, ImportLogID);
			if(!res.WasSuccessful) return res;

			return UploadFile(ImportFile, ImportLogID, true);
		}

		public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
		{
			// False means the user cancelled, so the stored log is deleted if an ID was given.
			if(Confirmed == false)
			{
				if(ImportLogID.HasValue) return ImportLogApplicationLogic.Delete(ImportLogID.Value);
				return ValidationResultCollection.Success;
			}
			// True means commit; ImportLogID must then have a value or .Value throws, and
			// ImportFile is not used.
			if(Confirmed == true)
				return DoImport(ImportLogID.Value, true);

			// Null means a first upload: the file is stored under a new import log before the
			// first pass runs.
			var res = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.DonationPaymentImport);
			if(res.WasSuccessful)
			{
				var data = res.Data as ParameterDictionary;
				// The new log's ID comes back in the result's Data under "ImportLogID"; the pass's
				// results are appended to the storage result with +=.
				var guid = data.GetValueOr<Guid?>("ImportLogID", null);
				res += DoImport(guid.Value, false);
			}

			return res;
		}

		/// <summary>
		/// Same as confirming an earlier upload; no file is needed because the rows are already
		/// stored in the log.
		/// </summary>
		public static ValidationResultCollection CommitChanges(Guid ImportLogID)
		{
			return UploadFile(null, ImportLogID, true);
		}

		private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
		{
			var res = ValidationResultCollection.Success;

			var log = ImportLogApplicationLogic.Get(ImportLogID);
			var lines = ImportLogLineItem.App.GetByImportLogID(log.ImportLogID);
			// Rows are processed in sheet order, so progress follows the file and, within one run,
			// earlier rows are handled before later ones.
			lines.PagedData = lines.PagedData.OrderBy(x => x.RowNumber).ToList();

			var RowsDone = 0;
			var start = DateTime.Now;
			var javaSer = new FrameworkJavascriptSerializer();
			foreach(var li in lines)
			{
				// Progress is reported before the counter is incremented, so the first report
				// shows zero rows done.
				ImportHelper.PutProgress(start, lines.Count, RowsDone);
				RowsDone++;

				try
				{
					// Earlier actions for this row are deleted so the second pass does not pile
					// its messages on top of the first pass's.
					var actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(li.ImportLogLineItemID);

					foreach(var action in actions)
						ImportLogLineItemActionApplicationLogic.Delete(action.ImportLogLineItemActionID);

					// RowData holds the row as JSON; the lowercased copy is what every lookup
					// below reads from.
					var data = javaSer.Deserialize<ParameterDictionary>(li.RowData);
					var dataLower = ParameterDictionary.ToLowerCase(data);

					var finders = new Dictionary<DonationPaymentMapEnum, Finder>();
					var finders2 = new Dictionary<DonationPaymentMapEnum, Finder>();
                    foreach(DonationPaymentMapEnum donationPaymentMap in Enum.GetValues(typeof(DonationPaymentMapEnum)))
					{
						var finder = new Finder();
						var map = GiftsFieldMap[donationPaymentMap];
                        var mapEnum = donationPaymentMap;

						foreach(var key in map.Keys)
						{
							if(key == "*")
							{
								finder.ApplyDictionary(dataLower);
							}
							else
							{
								var keyLower = key.ToLower();
								var value = dataLower.GetValueOr<object>(keyLower, null);
								var valueStr = Convert.ToString(value);
								// The literal "Not Entered" is treated as an empty cell.
								if(valueStr == "Not Entered") valueStr = "";

								var propName = map[key];
								finder.SetValue(propName, valueStr);
							}
						}

						finders2[mapEnum] = finder;
					}


					// Each Finder built above is imported in turn; with the single Payment member
					// that is one import per row.
					foreach(var enumm in finders2.Keys)
					{
						var mapInt = (int)enumm;
						var finder = finders2[(DonationPaymentMapEnum)mapInt];

						ImportPayment(finder, li, TheRealDeal);
					}



				}
				catch(Exception ex)
				{
					// Any exception from this row, including the one thrown for external payments,
					// is recorded as an unresolved exception and the loop moves on to the next
					// row.
					var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(li.ImportLogLineItemID);
					action.ActionTaken = string.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", ex.Message);
					action.Resolved = false;
					action.Exception = true;
					ImportLogLineItemActionApplicationLogic.Update(action);
				}
			}


			// Always Success here; per-row failures appear only in the line item actions.
			return res;
		}

		private static void ImportPayment(Finder Finder, ImportLogLineItem LineItem, bool Commit)
		{

			Donation donation = null;

			// Both ExternalDbID and ExternalDbName must be non-empty; together with the table name
			// "tw_Donation" they locate the map whose OurID is the DonationID.
			if(!string.IsNullOrEmpty(Finder.ExternalDbID) && !string.IsNullOrEmpty(Finder.ExternalDbName))
			{
				var maps = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Donation");
                if(maps == null)
                {
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = string.Format("The pledge indicated by ExternalDbID did not have an ImportLogMap.  ExternalDbID = {0} and ExternalDbName = {1}", Finder.ExternalDbID, Finder.ExternalDbName);
                    action.Resolved = false;
                    action.Exception = true;
                    ImportLogLineItemActionApplicationLogic.Update(action);
                    return;
                }

                donation = DonationApplicationLogic.Get(maps.OurID);

                // A map pointing at a missing donation is logged as unresolved but not flagged as
                // an exception.
                if (donation == null)
				{
					var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					action.ActionTaken = string.Format("The pledge indicated by ExternalDbID was not found.  ExternalDbID = {0} and ExternalDbName = {1}.  The DonationID was {2}", Finder.ExternalDbID, Finder.ExternalDbName, maps.OurID);
					action.Resolved = false;
					ImportLogLineItemActionApplicationLogic.Update(action);
					return;
				}
			}
			else
			{
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
				action.ActionTaken = "ExternalDbID AND ExternalDbName are required and should map to the Donation for this payment.";
				action.Resolved = true;
				ImportLogLineItemActionApplicationLogic.Update(action);
				return;
			}

			DateTime? paymentdate;

			// An empty date becomes null and is passed on as the payment date.
			if(!string.IsNullOrEmpty(Finder.PaymentDate)) paymentdate = Finder.PaymentDate.ToDateTimeNullable();
			else paymentdate = null;

			var payments = Payment.App.GetByParentID(donation.DonationID);
			if(payments != null)
			{
				// A payment counts as a duplicate when Amount and the formatted date both match,
				// e.g. a second row of 50.00 on the same date for the same donation is reported as
				// existing and not applied.
				var existing = payments.Where(x => x.Amount == Finder.Amount && x.PaymentDate == paymentdate.ToProperString()).FirstOrDefault();
				if(existing != null)
				{
					var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					action.ActionTaken = "The payment already exists.";
					action.Resolved = true;
					ImportLogLineItemActionApplicationLogic.Update(action);
					return;
				}
			}

			FinalizeAuthNetTransactionPayload applyResult = null;
			var result = ValidationResultCollection.Success;

			// A null PaymentType throws here and DoImport records it. Matching is by substring in
			// this order, so "Credit Card" goes to the card branch and "Cashier's Check" to the
			// check branch because "check" is tested first.
			var paymentType = Finder.PaymentType.ToLower();
			if(paymentType.Contains("check"))
			{
				var nameOC = Finder.NameOnCheck;
                if(string.IsNullOrEmpty(nameOC)) nameOC = "Unknown";
				var notes = string.Format("Imported Check payment for {0}", nameOC);
				// donation.InvoiceID.Value throws if the donation has no invoice. The payment-type
				// object goes in the positional slot for its type: check, card, cash, then other,
				// with nulls in the rest.
				result = Payment.App.ApplyNewPaymentToInvoice(out applyResult, Finder.Amount, donation.InvoiceID.Value, donation.DonationID, donation.GetSystemClassId(),
						"Check", new PaymentTypeCheck { CheckNumber = Finder.CheckNumber, NameOnCheck = nameOC }, null, null, null, null, null,
						paymentdate, null, notes, null, null, null);
			}
			else if(paymentType.Contains("cash"))
			{
				result = Payment.App.ApplyNewPaymentToInvoice(out applyResult, Finder.Amount, donation.InvoiceID.Value, donation.DonationID, donation.GetSystemClassId(),
						"Cash", null, null, new PaymentTypeCash { GivenByName = Finder.CashGivenBy, TakenByName = Finder.CashTakenBy }, null, null, null,
						paymentdate, null, null, null, null, null);
			}
			else if(paymentType.Contains("card"))
			{
				var notes = string.Format("Imported Credit Card payment for {0}", Finder.NameOnCard);
				result = Payment.App.ApplyNewPaymentToInvoice(out applyResult, Finder.Amount, donation.InvoiceID.Value, donation.DonationID, donation.GetSystemClassId(),
						"Credit Card", null, new PaymentTypeCreditCard.Full { LastFour = Finder.LastFourOfCard, NameOnCard = Finder.NameOnCard }, null, null, null, null,
						paymentdate, null, notes, null, null, null);
			}
			else if(paymentType.Contains("other"))
			{
                if(string.IsNullOrEmpty(Finder.OtherPaymentType))
                {
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = "The OtherPaymentType is required when using payment type Other.";
                    action.Resolved = false;
                    action.Exception = true;
                    ImportLogLineItemActionApplicationLogic.Update(action);
                    return;
                }
                // The ?? fallbacks only skip null values, so an empty OtherPaymentName is used as
                // it stands rather than falling back to GivingName.
                var notes = string.Format("Imported other payment for {0}", Finder.OtherPaymentName ?? donation.GivingName ?? "Unknown");
                result = Payment.App.ApplyNewPaymentToInvoice(out applyResult, Finder.Amount, donation.InvoiceID.Value, donation.DonationID, donation.GetSystemClassId(),
                        "Other", null, null, null, new PaymentTypeOther
                        {
                            OtherPaymentType = Finder.OtherPaymentType,
                            AccountNumber = Finder.OtherAccountNumber,
                            Name = Finder.OtherPaymentName ?? donation.GivingName
                        }, null, null,
                        paymentdate, null, notes, null, null, null);
			}
            else if(paymentType.Contains("external"))
            {
                // This exception is caught in DoImport and logged against the row.
                throw new Exception("External Payment Type not implemented for this donation location");
            }
            else
            {
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = string.Format("The payment type indicated was unknown.  The value was {0}", Finder.PaymentType);
                action.Resolved = false;
                ImportLogLineItemActionApplicationLogic.Update(action);
                return;
            }
            if(!result.WasSuccessful)
            {
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                // Error, warning and fatal messages are joined with <br/>, each prefixed by its
                // PropertyCode when it has one.
                var errorMsg = string.Join("<br/>", result.ExceptionsWarningsAndFatals.Select(x =>
                    !string.IsNullOrEmpty(x.PropertyCode) ? string.Format("{0}: {1}", x.PropertyCode, x.Message) : x.Message).ToList());
                action.ActionTaken = string.Format("Errors occurred attempting to save the payment:<br/>{0}", errorMsg);
                action.Resolved = false;
                action.Exception = true;
                ImportLogLineItemActionApplicationLogic.Update(action);
            }
            else
            {
                if(donation != null && donation.InvoiceID.HasValue)
                {
                    // An open pledge whose invoice this payment has paid in full is relabelled
                    // "Completed Pledge" and saved.
                    if(donation.DonationType == "Open Pledge")
                    {
                        var invoice = InvoiceApplicationLogic.GetFull(donation.InvoiceID.Value);
                        if(invoice != null && invoice.PaidInFull)
                        {
                            donation.DonationType = "Completed Pledge";
                            var apresult = DonationApplicationLogic.Update(donation);
                        }
                    }
                }


                // A successful import is logged with Resolved set to false.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = "The payment was imported.";
                action.Resolved = false;
                ImportLogLineItemActionApplicationLogic.Update(action);
            }
			
		}
	}
	#endregion
	#region 3-Transformers

	public partial class DonationPaymentImport
	{
		/// <summary>
		/// Transform a key and value from the import file into something different to satisfy the data mapping.
		/// </summary>
		public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
		{
			// Returns an empty dictionary whatever the input; Value is only normalised to
			// non-null.
			var res = new ParameterDictionary();

			Value = Value ?? "";

			return res;
		}
	}
	#endregion
	#region 4-Externals

	public partial class DonationPaymentImport
	{
		/// <summary>
		/// Builds one CSV header line from the Finder property names; none of them can start with
		/// "*", so the Transform branch is never taken.
		/// </summary>
		public static string GetStarterFileCSV()
		{
			var all = GetAllMappedColumns();
			var transformed = all.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);
			var res = CSV.MakeLine(transformed.ToArray());
			return res;
		}

		public static byte[] GetStarterFileExcel()
		{
			var all = GetAllMappedColumns();
			var transformed = all.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);
			// Returns the bytes of a workbook with the same headers as the CSV template.
			return SimpleExcelCreator.CreateWithHeaders("DonationPayment_Import.xlsx", transformed.ToArray());
		}

		public static List<string> GetAllMappedColumns()
		{
			// Type.GetProperties does not guarantee declaration order, so the template's column
			// order is not fixed by this code.
			var res = typeof(Finder).GetProperties().Select(x => x.Name).ToList();
			return res;
		}
	}
	#endregion
}

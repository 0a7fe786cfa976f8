using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Reconciles spreadsheet rows into leads, as HealthCareProviderReconcile does for providers:
	/// a lead is matched by its ImportLogMap entry, else by first and last name in the academic
	/// year, and updated; otherwise a new lead is added. RavennaLeadsImport runs the same logic.
	/// </summary>
	public static class LeadsReconcile
	{
		public const string OutsideSystemName = "BASIC";

		/// <summary>
		/// The row's columns by name: the lead's own text fields, and the titles of its academic
		/// year, program and heard-about choice.
		/// </summary>
		public class Finder
		{
			public string ExternalDbID { get; set; }
			public string ExternalDbName { get; set; }
			public string SuperTermTitle { get; set; }
			public string ProgramTitle { get; set; }
			public string HeardAboutTitle { get; set; }
			public string Firstname { get; set; }
			public string MiddleName { get; set; }
			public string Lastname { get; set; }
			public string DateOfLead { get; set; }
			public string Gender { get; set; }
			public string DateOfBirth { get; set; }
			public string FamilyType { get; set; }
			public string LeadSource { get; set; }
			public string HeardAboutOther { get; set; }
			public string HeardAboutDate { get; set; }
			public string StudentIdentification { get; set; }
			public string GovernmentIdentification { get; set; }
			public string HtmlNote { get; set; }
		}

		public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
		{
			return Run(ImportFile, ImportLogID, ImportType.App.Predefined.LeadsImport, null);
		}
		public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
		{
			return Upload(ImportFile, ImportLogID, Confirmed, ImportType.App.Predefined.LeadsImport, null);
		}
		public static ValidationResultCollection CommitChanges(Guid ImportLogID)
		{
			return UploadFile(null, ImportLogID, Confirmed: true);
		}

		/// <summary>
		/// Stores the upload under the given log id, then commits right away with no preview.
		/// </summary>
		internal static ValidationResultCollection Run(HttpPostedFile ImportFile, Guid ImportLogID, ImportType Type, Guid? SuperTermID)
		{
			var results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Type, ImportLogID);
			if (!results.WasSuccessful) return results;
			return Upload(ImportFile, ImportLogID, true, Type, SuperTermID);
		}

		/// <summary>
		/// Confirmed false deletes the log, true commits an existing log, and null stores the file
		/// and commits it, as the one-step screens' Load and Run expects (the donation importers
		/// also write on that pass). SuperTermID, when given, is the academic year every lead goes
		/// into.
		/// </summary>
		internal static ValidationResultCollection Upload(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed, ImportType Type, Guid? SuperTermID)
		{
			if (Confirmed == false)
			{
				if (ImportLogID.HasValue) return ImportLog.App.Delete(ImportLogID.Value, Confirmed: true);
				return ValidationResultCollection.Success;
			}
			if (Confirmed == true) return DoImport(ImportLogID.Value, true, SuperTermID);
			var results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Type);
			if (results.WasSuccessful)
			{
				var newdata = results.Data as ParameterDictionary;
				results += DoImport(newdata.GetValueOr<Guid?>("ImportLogID", null).Value, true, SuperTermID);
			}
			return results;
		}

		private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal, Guid? SuperTermID)
		{
			var importlog = ImportLog.App.Get(ImportLogID);
			var rows = ImportLogLineItem.App.GetByImportLogID(importlog.ImportLogID, null);
			rows.PagedData = rows.PagedData.OrderBy(x => x.RowNumber).ToList();
			int i = 0;
			var stopwatch = DateTime.Now;
			var ser = new FrameworkJavascriptSerializer();
			foreach (var rec in rows)
			{
				ImportHelper.PutProgress(stopwatch, rows.Count, i);
				i++;
				try
				{
					foreach (var act in ImportLogLineItemAction.App.GetByImportLogLineItemID(rec.ImportLogLineItemID, null)) ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID, Confirmed: true);
					// Every column is copied onto the finder by name, case aside (the "*" map of
					// the sibling importers).
					var data = ser.Deserialize<ParameterDictionary>(rec.RowData);
					// The upload's academic year is kept on the row for the commit that follows a
					// preview (the review form sends none).
					if (SuperTermID.HasValue && !TheRealDeal)
					{
						data["SuperTermID"] = SuperTermID;
						rec.RowData = ser.Serialize(data);
						ImportLogLineItem.App.Update(rec);
					}
					var finder = new Finder();
					finder.ApplyDictionary(ParameterDictionary.ToLowerCase(data));
					ReconcileLead(finder, SuperTermID ?? data.GetValueOr<Guid?>("SuperTermID", null), rec, TheRealDeal);
				}
				catch (Exception ex)
				{
					AddAction(rec, $"<h2>An EXCEPTION occurred while processing this row: {ex.Message}</h2><small>{ex.StackTrace}</small>", true);
				}
			}
			return ValidationResultCollection.Success;
		}

		/// <summary>
		/// Updates the matched lead with the row's non-empty values, or adds a new lead in its
		/// initial status. Nothing is saved unless Commit is true.
		/// </summary>
		private static void ReconcileLead(Finder Finder, Guid? SuperTermID, ImportLogLineItem LineItem, bool Commit)
		{
			if (string.IsNullOrEmpty(Finder.ExternalDbName)) Finder.ExternalDbName = OutsideSystemName;
			var map = string.IsNullOrEmpty(Finder.ExternalDbID) ? null : ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Lead");
			if (!SuperTermID.HasValue && !string.IsNullOrEmpty(Finder.SuperTermTitle)) SuperTermID = SuperTerm.App.Search(TitleFilter(Finder.SuperTermTitle)).FirstOrDefault()?.SuperTermID;
			var program = string.IsNullOrEmpty(Finder.ProgramTitle) ? null : Program.App.GetByTitle(Finder.ProgramTitle);
			var name = $"{Finder.Firstname} {Finder.Lastname}";

			Lead lead = map == null ? null : Lead.App.Get(map.OurID);
			if (lead == null && SuperTermID.HasValue && !string.IsNullOrEmpty(Finder.Firstname + Finder.Lastname))
			{
				var qm = TitleFilter(null);
				qm.AddColumnFilter(new ColumnFilter("Firstname", "System.String", Finder.Firstname ?? ""));
				qm.AddColumnFilter(new ColumnFilter("Lastname", "System.String", Finder.Lastname ?? ""));
				qm.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.Value.ToString()));
				lead = Lead.App.Search(qm).FirstOrDefault();
			}
			bool isNew = lead == null;
			if (isNew)
			{
				if (!SuperTermID.HasValue || program == null || string.IsNullOrEmpty(Finder.Firstname + Finder.Lastname))
				{
					AddAction(LineItem, $"Couldn't add lead {name}: a first or last name, an academic year (SuperTermTitle '{Finder.SuperTermTitle}') and a program (ProgramTitle '{Finder.ProgramTitle}') that exist are needed.", true);
					return;
				}
				lead = Lead.App.New();
				lead.DateOfLead = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
			}
			if (SuperTermID.HasValue) lead.SuperTermID = SuperTermID.Value;
			if (program != null) lead.ProgramID = program.ProgramID;
			if (!string.IsNullOrEmpty(Finder.HeardAboutTitle)) lead.HeardAboutID = HeardAbout.App.Search(TitleFilter(Finder.HeardAboutTitle)).FirstOrDefault()?.HeardAboutID ?? lead.HeardAboutID;
			// The lead's own text fields take the row's values of the same name; blank cells leave
			// them as they are.
			foreach (var p in typeof(Finder).GetProperties())
			{
				var value = p.GetValue(Finder) as string;
				var field = typeof(Lead).GetProperty(p.Name);
				if (!string.IsNullOrEmpty(value) && field != null) field.SetValue(lead, value);
			}

			if (!Commit)
			{
				AddAction(LineItem, isNew ? $"Lead {name} will be added." : $"Lead {name} will be updated.", false);
				return;
			}
			if (GeneralImports.EvaluateResultAndAddActionIfNecessary(Lead.App.Update(lead), LineItem, "adding or updating lead")) return;
			if (isNew && GeneralImports.EvaluateResultAndAddActionIfNecessary(LeadStatus.App.MoveIntoInitialStatus(lead.LeadID), LineItem, "moving the lead into its initial status")) return;
			AddAction(LineItem, isNew ? $"Lead {name} added." : $"Lead {name} updated.", false);
			if (map == null && !string.IsNullOrEmpty(Finder.ExternalDbID)) ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Lead", lead.LeadID);
		}

		private static QueryModifier TitleFilter(string Title)
		{
			var qm = new QueryModifier();
			if (Title != null) qm.AddColumnFilter(new ColumnFilter("Title", "System.String", Title));
			return qm;
		}

		private static void AddAction(ImportLogLineItem LineItem, string ActionTaken, bool Exception)
		{
			var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
			action.ActionTaken = ActionTaken;
			action.Resolved = false;
			action.Exception = Exception;
			ImportLogLineItemAction.App.Update(action);
		}

		/// <summary>
		/// Headers are the Finder's property names.
		/// </summary>
		public static string GetStarterFileCSV()
		{
			return ValueSeparated<CSV>.MakeLine(typeof(Finder).GetProperties().Select(x => x.Name).ToArray());
		}
		public static byte[] GetStarterFileExcel()
		{
			return SimpleExcelCreator.CreateWithHeaders("Leads_Import.xlsx", typeof(Finder).GetProperties().Select(x => x.Name).ToArray());
		}
	}
}

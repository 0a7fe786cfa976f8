using System;
using System.Web;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Leads from a Ravenna admissions export, into the academic year chosen on the upload form.
	/// Nothing here shows the export's own columns, so its rows are read by the lead field names
	/// of LeadsReconcile.Finder, with LeadsReconcile's logic, under the Ravenna import type.
	/// </summary>
	public static class RavennaLeadsImport
	{
		public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, Guid? SuperTermID)
		{
			return LeadsReconcile.Run(ImportFile, ImportLogID, ImportType.App.Predefined.RavennaImport, SuperTermID);
		}
		public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed, Guid? SuperTermID)
		{
			return LeadsReconcile.Upload(ImportFile, ImportLogID, Confirmed, ImportType.App.Predefined.RavennaImport, SuperTermID);
		}
		public static ValidationResultCollection CommitChanges(Guid ImportLogID, Guid? SuperTermID)
		{
			return UploadFile(null, ImportLogID, true, SuperTermID);
		}
		public static string GetStarterFileCSV()
		{
			return LeadsReconcile.GetStarterFileCSV();
		}
		public static byte[] GetStarterFileExcel()
		{
			return LeadsReconcile.GetStarterFileExcel();
		}
	}
}

/*
 * Binds the generic one-step import view to LeadsReconcile by returning its upload, run, commit
 * and starter-file methods plus the starter file names, with "Leads" as the label text. The method
 * names are plain strings, so the compiler does not check that they exist on LeadsReconcile.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public class LeadReconcileView : ImportOneStepViewBase
	{
		public override string TitleForLabels
		{
			get { return "Leads"; }
		}

		public override string StarterFilenameWithExtension
		{
			get { return "LeadImportStarterFile.csv"; }
		}

		public override MethodConfiguration UploadFileMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(LeadsReconcile), "UploadFile"); }
		}

		public override MethodConfiguration UploadFileAndRunImmediatelyMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(LeadsReconcile), "UploadFileAndRun"); }
		}

		public override MethodConfiguration CommitChangesMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(LeadsReconcile), "CommitChanges"); }
		}

		public override Func<string> GetStarterFileMethod
		{
			// Returned as a delegate, so the starter CSV is built only when the base view invokes
			// it.
			get { return LeadsReconcile.GetStarterFileCSV; }
		}

		public override Func<byte[]> GetStarterFileMethodExcel
		{
			get { return LeadsReconcile.GetStarterFileExcel; }
		}

		public override string StarterFilenameWithExtensionForExcel
		{
			get { return "LeadImportStarterFile.xlsx"; }
		}
	}
}

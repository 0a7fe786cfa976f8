/*
 * Binds the generic import view to OutsideCourseReconcile, supplying its upload, upload-and-run,
 * commit and starter-file methods along with CSV and Excel starter file names. Method names are
 * taken with nameof, so renaming a method on OutsideCourseReconcile breaks the build here instead
 * of failing when the view calls it.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public class OutsideCourseReconcileView : ImportViewBase
	{
		public override string TitleForLabels
		{
			get { return "Outside Course"; }
		}

		public override string StarterFilenameWithExtension
		{
			get { return "OutsideCourseReconcileStarterFile.csv"; }
		}

		public override MethodConfiguration UploadFileMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(OutsideCourseReconcile), nameof(OutsideCourseReconcile.UploadFile)); }
		}

		public override MethodConfiguration UploadFileAndRunImmediatelyMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(OutsideCourseReconcile), nameof(OutsideCourseReconcile.UploadFileAndRun)); }
		}

		public override Func<string> GetStarterFileMethod
		{
			get { return OutsideCourseReconcile.GetStarterFileCSV; }
		}

		public override MethodConfiguration CommitChangesMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(OutsideCourseReconcile), nameof(OutsideCourseReconcile.CommitChanges)); }
		}

		public override Func<byte[]> GetStarterFileMethodExcel
		{
			// The Excel starter file is produced as raw bytes, while the CSV variant returns a
			// string.
			get { return OutsideCourseReconcile.GetStarterFileExcel; }
		}

		public override string StarterFilenameWithExtensionForExcel
		{
			get { return "OutsideCourseReconcileStarterFile.xlsx"; }
		}
	}
}

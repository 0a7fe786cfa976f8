/*
 * Binds the one-step import view to RavennaLeadsImport and adds an academic-year picklist to the
 * base upload form, so the import is given the SuperTermID chosen there. The upload, run and
 * commit methods are named by string, so the compiler does not verify them against
 * RavennaLeadsImport.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	public class RavennaLeadsImportView : ImportOneStepViewBase
	{
		#region properties

		/// <summary>
		/// Carried on the upload form only through the UploadForm override below; without that the
		/// picklist would not appear.
		/// </summary>
		[DataField]
		[SuperTerm.SuperTermPickList]
		[NiceName("Choose an academic year to add leads into")]
		public Guid? SuperTermID { get; set; }


		#endregion

		public override string TitleForLabels
		{
			get { return "Ravenna Leads"; }
		}

		public override string StarterFilenameWithExtension
		{
			get { return "RavennaLeadImportStarterFile.csv"; }
		}

		public override MethodConfiguration UploadFileMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(RavennaLeadsImport), "UploadFile"); }
		}

		public override MethodConfiguration UploadFileAndRunImmediatelyMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(RavennaLeadsImport), "UploadFileAndRun"); }
		}

		public override MethodConfiguration CommitChangesMethod
		{
			get { return MethodConfiguration.MethodInvoke(typeof(RavennaLeadsImport), "CommitChanges"); }
		}

		public override Func<string> GetStarterFileMethod
		{
			get { return RavennaLeadsImport.GetStarterFileCSV; }
		}

		public override Func<byte[]> GetStarterFileMethodExcel
		{
			get { return RavennaLeadsImport.GetStarterFileExcel; }
		}

		public override string StarterFilenameWithExtensionForExcel
		{
			get { return "RavennaLeadImportStarterFile.xlsx"; }
		}


		/// <summary>
		/// The basic upload form configuration, which you can override
		/// </summary>
		public override LayoutConfiguration UploadForm
		{
			get
			{
				var form = base.UploadForm;
				// Adding the property to DataFields makes the form carry its value; inserting the
				// field alone would only draw it.
				form.DataFields.Add(nameof(this.SuperTermID));
				// Index 1 places the picklist right after the first item of the base form's item
				// list, so it shifts every later item down by one.
				form.Items.InsertAt(1, FieldConfiguration.Auto(nameof(SuperTermID)));
				return form;
			}
		}
	}
}

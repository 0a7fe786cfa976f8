/*
 * Hooks the notes import into the shared import view. It returns NotesImport's upload,
 * upload-and-run and commit members as invocation configurations, and its CSV and Excel starter
 * builders as delegates, with NotesImportStarterFile names for both formats.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class NotesImportView : ImportViewBase
    {
        public override string TitleForLabels => "Notes";
        public override string StarterFilenameWithExtension => "NotesImportStarterFile.csv";
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(NotesImport), nameof(NotesImport.UploadFile));

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(NotesImport), nameof(NotesImport.UploadFileAndRun));

        public override Func<string> GetStarterFileMethod => NotesImport.GetStarterFileCSV;

        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(NotesImport), nameof(NotesImport.CommitChanges));
        /// <summary>
        /// The Excel starter bytes and the .xlsx name below form the Excel pair; the CSV pair is
        /// defined above.
        /// </summary>
        public override Func<byte[]> GetStarterFileMethodExcel => NotesImport.GetStarterFileExcel;

        public override string StarterFilenameWithExtensionForExcel => "NotesImportStarterFile.xlsx";
    }
}

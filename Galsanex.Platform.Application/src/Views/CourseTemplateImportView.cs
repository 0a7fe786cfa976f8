/*
 * Hooks the course template import into the shared import view. It names the CourseTemplateImport
 * members that upload a file, upload and run it at once, and commit changes, and the builders that
 * produce CSV and Excel starter files.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class CourseTemplateImportView : ImportViewBase
    {
        public override string TitleForLabels => "Course Template";
        public override string StarterFilenameWithExtension => "CourseTemplateStarterFile.csv";
        /// <summary>
        /// nameof ties each invoked method name to a real CourseTemplateImport member, so renaming
        /// one fails at compile time instead of when the method is invoked.
        /// </summary>
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(CourseTemplateImport), nameof(CourseTemplateImport.UploadFile));

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(CourseTemplateImport), nameof(CourseTemplateImport.UploadFileAndRun));

        public override Func<string> GetStarterFileMethod => CourseTemplateImport.GetStarterFileCSV;

        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(CourseTemplateImport), nameof(CourseTemplateImport.CommitChanges));
        public override Func<byte[]> GetStarterFileMethodExcel => CourseTemplateImport.GetStarterFileExcel;

        public override string StarterFilenameWithExtensionForExcel => "CourseTemplateStarterFile.xlsx";
    }
}

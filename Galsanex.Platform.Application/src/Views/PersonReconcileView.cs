/*
 * Configures the people reconcile screen on ImportViewBase. Upload, upload-and-run and commit go
 * to PersonReconcile methods named by string, and CSV and Excel starter files come from
 * PersonReconcile delegates. The view adds two values of its own, an optional term and an enroll
 * flag, and extends the base upload form so both can be set before uploading.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application.Views
{
    public class PersonReconcileView : ImportViewBase
    {
        /// <summary>
        /// Nullable, so an upload can carry no term.
        /// </summary>
        [DataField]
        [Term.TermPickList]
        [NiceName("Choose a term to enroll students into")]
        public Guid? TermID { get; set; }
        [DataField]
        [NiceName("Enroll students?")]
        public bool Enroll { get; set; }
        public override string TitleForLabels
        {
            get { return "People"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "PeopleReconcileStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on PersonReconcile; the compiler does not
                // check the string.
                return MethodConfiguration.MethodInvoke(typeof(PersonReconcile), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(PersonReconcile), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get { return PersonReconcile.GetStarterFileCSV; }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return PersonReconcile.GetStarterFileExcel;
            }
        }
        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "PeopleReconcileStarterFile.xlsx";
            }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(PersonReconcile), "CommitChanges");
            }
        }

        public override LayoutConfiguration UploadForm
        {
            get
            {
                // Mutates the form returned by the base. The names added to DataFields must match
                // the Enroll and TermID properties on this class.
                LayoutConfiguration configuration = base.UploadForm;
                configuration.DataFields.Add("Enroll");
                configuration.DataFields.Add("TermID");
                configuration.Items.InsertAt(1, FieldConfiguration.Auto("Enroll")); //without this line, it is still there, but there is no way to set the value
                // Inserting Enroll first shifts the later items back, so TermID lands directly
                // after it: a base list [A, B] becomes [A, Enroll, TermID, B]. The data-awareness
                // rule ties TermID's visibility to the Enroll value, with "false" as its trigger
                // value.
                configuration.Items.InsertAt(2, FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration
                {
                    Type = DataAwareChangeTypeEnum.Visible,
                    Value = "false",
                    PropertyName = "Enroll"
                }));
                return configuration;
            }
        }
    }
}

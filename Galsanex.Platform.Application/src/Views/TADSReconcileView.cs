/*
 * Configures the TADS reconcile screen on ImportViewBase. Upload, upload-and-run and commit go to
 * TADSReconcile methods named by string, and CSV and Excel starter files come from TADSReconcile
 * delegates. The view adds three values of its own: an optional term, an enroll flag and a flag
 * for automatically relating spouses. It extends the base upload form so users can set all three
 * before uploading.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class TADSReconcileView : ImportViewBase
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
        [DataField]
        [NiceName("Automatically Relate Spouses?")]
        public bool AutoRelateSpouses { get; set; }
        public override string TitleForLabels
        {
            get { return "TADS"; }
        }

        public override string StarterFilenameWithExtension
        {
            get { return "TADSReconcileStarterFile.csv"; }
        }

        public override MethodConfiguration UploadFileMethod
        {
            get
            {
                // "UploadFile" must match a method name on TADSReconcile; the compiler does not
                // check the string.
                return MethodConfiguration.MethodInvoke(typeof(TADSReconcile), "UploadFile");
            }
        }

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(TADSReconcile), "UploadFileAndRun");
            }
        }

        public override Func<string> GetStarterFileMethod
        {
            get { return TADSReconcile.GetStarterFileCSV; }
        }

        public override Func<byte[]> GetStarterFileMethodExcel
        {
            get
            {
                return TADSReconcile.GetStarterFileExcel;
            }
        }

        public override string StarterFilenameWithExtensionForExcel
        {
            get
            {
                return "TADSReconcileStarterFile.xlsx";
            }
        }

        public override MethodConfiguration CommitChangesMethod
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(TADSReconcile), "CommitChanges"); 
            }
        }

        public override LayoutConfiguration UploadForm
        {
            get
            {
                // Mutates the form returned by the base. The three names added to DataFields must
                // match the properties on this class.
                LayoutConfiguration configuration = base.UploadForm;
                configuration.DataFields.Add("Enroll");
                configuration.DataFields.Add("TermID");
                configuration.DataFields.Add("AutoRelateSpouses");
                configuration.Items.InsertAt(1, FieldConfiguration.Auto("Enroll")); //without this line, it is still there, but there is no way to set the value
                // Enroll is inserted first and TermID right after it. The rule ties TermID's
                // visibility to the Enroll value, with "false" as its trigger value.
                configuration.Items.InsertAt(2, FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration
                {
                    Type = DataAwareChangeTypeEnum.Visible,
                    Value = "false",
                    PropertyName = "Enroll"
                }));
                // Index 3 only falls after TermID because the two earlier inserts have already
                // run; a base list [A, B] ends as [A, Enroll, TermID, AutoRelateSpouses, B].
                configuration.Items.InsertAt(3, FieldConfiguration.Auto("AutoRelateSpouses"));
                return configuration;
            }
        }
    }
}

/*
 * Extends the shared import view for .ics calendar files with three user settings: the target
 * calendar, an event cutoff date, and whether the file's times are not UTC. UploadForm adds these
 * settings to the base upload form. No CSV starter file or name is offered.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class ICSImportView : ImportViewBase
    {
        [DataField, PicklistField(PicklistName = typeof(Calendar.CalendarPickList), Mode = PicklistMode.DropDown)]
        [NiceName("Import into Calendar")]
        public Guid? CalendarID { get; set; }

        [DataField, ManagedDate]
        [NiceName("Only import events after this date")]
        public string CutoffDate { get; set; }

        [DataField, DefaultViewValue(true), NewValue(true)]
        [NiceName("Times in the file to be imported are NOT UTC (Most cases this will be un-checked)")]
        public bool DontUseUTCTime { get; set; }
        
        public override string TitleForLabels => ".ICS Calendar File";

        public override string StarterFilenameWithExtension => null;

        /// <summary>
        /// The ICSImport method names are string literals, not nameof, so renaming one of those
        /// members is not caught at compile time.
        /// </summary>
        public override MethodConfiguration UploadFileMethod => MethodConfiguration.MethodInvoke(typeof(ICSImport), "UploadFile");

        public override MethodConfiguration UploadFileAndRunImmediatelyMethod => MethodConfiguration.MethodInvoke(typeof(ICSImport), "UploadFileAndRun");

        public override Func<string> GetStarterFileMethod => null;

        public override MethodConfiguration CommitChangesMethod => MethodConfiguration.MethodInvoke(typeof(ICSImport), "CommitChanges");

        public override LayoutConfiguration UploadForm
        {
            get
            {
                // Starts from the base form, then registers the three settings as data fields and
                // inserts their controls at indexes 1, 2 and 3. They end up after the base form's
                // first item, in declared order, with the flag shown as a checkbox.
                var form = base.UploadForm;
                form.DataFields.Add(nameof(CalendarID));
                form.DataFields.Add(nameof(CutoffDate));
                form.DataFields.Add(nameof(DontUseUTCTime));
                form.Items.InsertAt(1, FieldConfiguration.Auto(nameof(CalendarID)));
                form.Items.InsertAt(2, FieldConfiguration.Auto(nameof(CutoffDate)));
                form.Items.InsertAt(3, FieldConfiguration.CheckBox(nameof(DontUseUTCTime)));
                return form;
            }
        }

    }
}

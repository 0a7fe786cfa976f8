/*
 * Collects parameters for an XAP transcript extract and returns the result as a file download. The
 * MAIN state prefills the form: the current term from client settings, the highest-ordered active
 * program, the quick-transcript begin and end programs, transfer credit on, and output "HUMANS".
 * Download first writes a FileExtension chosen from the output choice into the parameters. Its
 * download callback then takes the first record of the result and hands it to
 * XAPTranscriptExtract's GetAsCSV through MethodInvoke, web-encoding the text it returns. The
 * download filename template fills {{FileExtension}} with the value that the action's method
 * wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Data;
using DevExpress.XtraReports.Parameters;
using System.Web;
using Galsanex.Platform.Application.Datasources.ReportWrappers;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    public class XAPTranscriptView : ViewConfiguration
    {
        [DataField]
        [NiceName("Choose the output format")]
        public string OutputChoice { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Gather Term")]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Dropdown)]
        public Guid? GatherTermID { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Run for Program")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown)]
        public Guid? GatherProgramID { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to GatherTermID and GatherProgramID, so the
        /// students offered depend on those two fields; MAIN leaves it null and it is not required.
        /// </summary>
        [DataField]
        [NiceName("Run for Student")]
        [PicklistField(PicklistName = typeof(AdmissionsForTermAndProgramPickList), Mode = PicklistMode.Dropdown, DynamicPropertyName = "GatherTermID,GatherProgramID")]
        public Guid? RunForAdmissionID { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Beginning Program for Transcript")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown)]
        public Guid? BeginProgramID { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Ending Program for Transcript")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown)]
        public Guid? EndProgramID { get; set; }

        /// <summary>
        /// Neither optional term bound is set by MAIN, so both start empty.
        /// </summary>
        [DataField]
        [NiceName("Beginning Term for Transcript (optional)")]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Dropdown)]
        public Guid? BeginTermID { get; set; }

        [DataField]
        [NiceName("Ending Term for Transcript (optional)")]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Dropdown)]
        public Guid? EndTermID { get; set; }

        [DataField]
        [NiceName("Include Transfer Credit")]
        public bool ShowOutsideTranscript { get; set; }


        public StateConfiguration Main { get { var state = new StateConfiguration(); state.Command = "MAIN"; state.LayoutCommand = "MAINFORM"; state.Method = MethodConfiguration.LambdaMethod(p =>
        {
            // Search is called with no arguments and only its PagedData is used.
            var progList = Program.Search().PagedData;
            // Sorting active programs by ascending Order and taking the last picks the highest
            // Order; with active orders 1, 2, 3 it picks 3. With no active programs it yields
            // null, and the ?. below leaves GatherProgramID null.
            var latestProgram = progList.Where(x => x.Active).OrderBy(x => x.Order).LastOrDefault();
            var currentTermID = ClientSettings.CurrentTerm.GetValue();
            // The anonymous object's member names match the DataField properties, which is how
            // each value reaches its field.
            return new
            {
                GatherTermID = currentTermID,
                GatherProgramID = latestProgram?.ProgramID,
                RunForAdmissionID = (Guid?)null,
                BeginProgramID = ClientSettings.QuickTranscriptStartProgram.GetValue(),
                EndProgramID = ClientSettings.QuickTranscriptEndProgram.GetValue(),
                ShowOutsideTranscript = true,
                OutputChoice = "HUMANS",
            };
        }); return state; } }
        public ActionConfiguration Download { get { return new ActionConfiguration()
            {
                Command = "DOWNLOAD",
                Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // A missing choice falls back to "HUMANS".
                    var choice = p.GetValueOr<string>("OutputChoice", "HUMANS");
                    // Only "HUMANS" gives "csv"; any other choice, say "MACHINE", gives "txt".
                    // GetAsCSV produces the content in both cases.
                    p["FileExtension"] = choice == "HUMANS" ? "csv" : "txt";
                    return p;
                }),
                Mask = "Downloading",
                GetDownloadData = result =>
                {
                    // The loop keeps only the first item. With an empty list, or a first item that
                    // is not a ParameterDictionary, record stays null and that null is what gets
                    // passed to GetAsCSV.
                    ParameterDictionary record = null;
                    foreach (var item in result.List)
                    {
                        record = item as ParameterDictionary;
                        break;
                    }
                    // The extract method is located by type and name, so renaming GetAsCSV on
                    // XAPTranscriptExtract also means changing this string.
                    var csvString = MethodConfiguration.MethodInvoke(typeof(XAPTranscriptExtract), "GetAsCSV").Invoke(record) as string;
                    return WebHelper.EncodeForWeb(csvString);
                },
                DownloadMimeType = null,
                IsFileDownload = true,
                DownloadFilename = "XAPTranscriptExtract.{{FileExtension}}",
            }; } }
        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        public LayoutConfiguration MainForm
        {
            get
            {
                // IgnoreDirty is set, and the form's fields are used only as download parameters.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    Label = LabelConfiguration.TextOnly("XAP Transcript Extract"),
                    DataFields = new List<string>() { "GatherTermID", "GatherProgramID", "RunForAdmissionID", "BeginProgramID", "EndProgramID", "BeginTermID", "EndTermID", "ShowOutsideTranscript", "OutputChoice" },
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Download"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new BoxFormConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Transcript Parameters"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new RadioGroupConfiguration()
                                {
                                    // The radio group gets its options from
                                    // XAPTranscriptOutputPickList with a null argument; the value
                                    // chosen here is what Download compares against "HUMANS".
                                    PropertyName = "OutputChoice",
                                    Items = new XAPTranscriptOutputPickList().GetItems(null),
                                },
                                FieldConfiguration.Auto("GatherTermID"),
                                FieldConfiguration.Auto("GatherProgramID"),
                                FieldConfiguration.Auto("RunForAdmissionID"),
                                FieldConfiguration.Auto("BeginProgramID"),
                                FieldConfiguration.Auto("EndProgramID"),
                                FieldConfiguration.Auto("BeginTermID"),
                                FieldConfiguration.Auto("EndTermID"),
                                FieldConfiguration.Auto("ShowOutsideTranscript"),
                            },
                        },
                    },
                };
            }
        }
    }

}

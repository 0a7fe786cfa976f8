/*
 * Shows a single Download button that returns a zip built by
 * Student.App.GetSchoolMessengerZipFile. The MAIN state refuses to open until the client setting
 * SchoolMessengerSuperTermID has a value. Otherwise it returns one row whose Username holds the
 * current user's ID, which gives the Download action a row to auto-select.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application.Views
{
    public class SchoolMessengerView : ViewConfiguration
    {
        /// <summary>
        /// Despite its name, this holds a Guid, filled with PermissionHelper.CurrentUserID, not a
        /// login name.
        /// </summary>
        [DataField]
        public Guid? Username { get; set; }


        public StateConfiguration Main => new StateConfiguration()
        {
            Command = "MAIN",
            LayoutCommand = "MAINFORM",
            Method = MethodConfiguration.LambdaMethod(p =>
            {

                // The message mentions the current academic year, but the setting checked is
                // SchoolMessengerSuperTermID.
                if (!ClientSettings.SchoolMessengerSuperTermID.GetValue().HasValue)
                {
                    throw new Exception("You must set SchoolMessenger Current Academic Year in client settings first!");
                }
                // A list with one anonymous object gives the form exactly one row.
                var values = new List<object> { new { Username = PermissionHelper.CurrentUserID } };
                return values;
            })
        };


        #region Step Time Actions

        public ActionConfiguration Close => ActionLibrary.Close();

        public  ActionConfiguration Download
        {
            get
            {
                // The selection is required and auto-selects the first row, which is the single
                // row from Main. GetDownloadData casts result.List with "as", so a non-byte[]
                // result becomes null.
                var result = new ActionConfiguration()
                {
                    Command = "DOWNLOAD",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    IsFileDownload = true,
                    DownloadFilename = "SchoolMessengerFiles.zip",
                    Selection =  SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    GetDownloadData = result => (result.List as byte[]),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var zipToDownload =  Student.App.GetSchoolMessengerZipFile();
                        return zipToDownload;
                    })
                };
                return result;
            }
        }

        #endregion Step Time Actions


        #region Layout Configuration

        /// <summary>
        /// The button refers to the Download action by its property name.
        /// </summary>
        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = "MAINFORM",
            DataFields = new List<string> { "Username" },
            Label = LabelConfiguration.TextOnly("Download SchoolMessenger Files"),
            TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close")
                },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.Button("Download")
            }
        };


        #endregion Layout Configuration

    }
}

/*
 * Configures an admin form for producing ParentSquare files for students. The Main state first
 * checks that the ParentSquare academic-year client setting has a value. It then returns one row
 * holding the current user's ID, which MainForm binds through its single Username data field. From
 * the form a user can close it, push files through Student.App.WriteOutParentSquareFiles, or
 * download a zip built by Student.App.GetParentSquareZipFile.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class ParentSquareView : ViewConfiguration
    {
        #region data fields

        /// <summary>
        /// Filled with PermissionHelper.CurrentUserID by the Main state; it is the only field
        /// loaded into MainForm.
        /// </summary>
        [DataField]
        public Guid? Username { get; set; }

        #endregion

        #region states

        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var V = ClientSettings.ParentSquareSuperTermID.GetValue();
                        // When the setting has no value the state throws, so the form cannot open
                        // until the setting is saved.
                        if (!V.HasValue)
                            throw new Exception($"You must set ParentSquare Academic Year in client settings first");
                        // A single anonymous object whose Username member matches the data field
                        // name above.
                        return new List<object>() { new { Username = PermissionHelper.CurrentUserID } };
                    })
                };
            }
        }

        #endregion

        #region actions

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        public ActionConfiguration PushFiles
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PUSHFILES",
                    Label = LabelConfiguration.TextAndIcon("Push Files to ParentSquare", "tw-icon-cloudupload"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return Student.App.WriteOutParentSquareFiles();
                    })
                };
            }
        }

        public ActionConfiguration Download
        {
            get
            {
                // Downloads as ParentSquareFiles.zip. The data comes from GetParentSquareZipFile,
                // and GetDownloadData then reads the result's List as a byte array; the as cast
                // yields null when List holds anything else. A selection is required, and the one
                // row returned by Main can supply it.
                return new ActionConfiguration()
                {

                    Command = "DOWNLOAD",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    IsFileDownload = true,
                    DownloadFilename = "ParentSquareFiles.zip",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    GetDownloadData = (result) => result.List as byte[],
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var result = Student.App.GetParentSquareZipFile();
                        return result;
                    }),

                };
            }
        }

        #endregion

        #region layouts

        /// <summary>
        /// Layout selected by Main through the shared MAINFORM command. Close and PushFiles sit on
        /// the top toolbar by property name, while Download appears as a button in the body.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>() { "Username" },
                    Label = LabelConfiguration.TextOnly("Download ParentSquare Files"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("PushFiles")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Button("Download"),
                    },
                };
            }
        }

        #endregion
    }
}

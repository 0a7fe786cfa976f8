/*
 * Sets up an admin view for pushing Office365 files and downloading them as a zip. The MAIN state
 * first checks a client setting, then returns one row that holds the current user's ID, and shows
 * MAINFORM. MAINFORM's toolbar offers Close and PushFiles, and its body holds a Download button.
 * Both actions pass their work to Student.App and return its result unchanged.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib;
using static Galsanex.Common.Lib.Extension;

namespace Galsanex.Platform.Application.Views
{
    public class Office365View : ViewConfiguration
    {
        [DataField]
        public Guid? Username { get; set; }

        public StateConfiguration Main
        {
            get =>
                new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // When Office365SuperTermID has no value, the state's method throws before
                        // any row is built. The error message calls this setting the academic
                        // year.
                        if (ClientSettings.Office365SuperTermID.GetValue() == null)
                            throw new Exception("You must set Office365 Academic Year in client settings first");

                        // The single row carries only SessionID. Username, the form's one data
                        // field, is not filled here.
                        return new List<object>
                        {
                            new { SessionID = PermissionHelper.CurrentUserID}
                        };
                    })
                };                    
        }

        public ActionConfiguration Close
        {
            get => ActionLibrary.Close("Close", "Cancel");
        }

        public ActionConfiguration PushFiles => new ActionConfiguration
        {
            Command = "PUSHFILES",
            Label = LabelConfiguration.TextAndIcon("Push Files to Office365", "tw-icon-cloudupload"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                return Student.App.WriteOutOffice365Files();
            })
        };

        public ActionConfiguration Download => new ActionConfiguration
        {
            Command = "DOWNLOAD",
            Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
            IsFileDownload = true,
            DownloadFilename = "Office365Files.zip",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            GetDownloadData = result =>
            {
                // The download body is whatever Method returned in result.List. If that object is
                // not a byte array, the as-cast gives null.
                var data = result.List as byte[];
                return data;
            },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var output = Student.App.GetOffice365ZipFile();
                return output;
            })
        };

        public LayoutConfiguration MainForm
        {
            // The strings in the toolbar and button entries match the member names Close,
            // PushFiles and Download, so renaming any of those members breaks its entry.
            get => new FormConfiguration
            {
                LayoutCommand = "MAINFORM",
                DataFields = new List<string> { nameof(Username) },
                Label = LabelConfiguration.TextOnly("Download Office365 Files"),
                TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close"),                    
                    ToolbarItemConfiguration.Action("PushFiles"),
                },
                Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("Download")
                }
            };
        }
    }
}

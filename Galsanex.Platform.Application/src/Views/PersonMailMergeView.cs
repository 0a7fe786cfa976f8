/*
 * A mail-merge view that opens a DevExpress report viewer inline. Its "DEVEXPRESS" state returns
 * one row whose Username is the current user's id, and it hands off to the "DEVEXPRESSVIEWER"
 * layout. That layout binds Username, embeds an iframe page loaded with tickets and a loading
 * message, and offers only a Close action.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class PersonMailMergeView : ViewConfiguration
    {
        //The Username of the report viewer
        [DataField]
        public string Username { get; set; }
        //No Peeks
        //No Linked Views.
        //No Linked Action Views.

        public StateConfiguration DevExpress
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DEVEXPRESS",
                    LayoutCommand = "DEVEXPRESSVIEWER",
                    Launch = LaunchConfiguration.Inline,
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            return new List<object>
                            {
                                new
                                {
                                    // The id is read through .Value, so a current user id must be
                                    // present for this state to load. It is sent as a string in
                                    // the Username field bound by the viewer form.
                                    Username = PermissionHelper.CurrentUserID.Value.ToString()
                                }
                            };
                        })
                };
            } 
        }

        /// <summary>
        /// The viewer toolbar refers to this action by the name "Close".
        /// </summary>
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        public LayoutConfiguration DevExpressViewer
        {
            get
            {
                // LayoutCommand must match the state's "DEVEXPRESSVIEWER", and "Username" must
                // match the property of the row returned by the state's lambda.
                return new FormConfiguration
                {
                    LayoutCommand = "DEVEXPRESSVIEWER",
                    DataFields = new List<string> { "Username" },
                    Label=LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-print"),
                    TopToolbar = AddHelpIf("DEVEXPRESSVIEWER", new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") }),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        IFrameConfiguration.Simple("/admin/rtf/Default.aspx")
                                        .WithTickets()
                                        .WithLoadingHtml(@"<div>Loading Report, Please Wait.</div><img src=""https://assets.example/themes/images/loading.gif""/>")
                    }
                };
            }
        }
    }
}

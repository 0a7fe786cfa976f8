/*
 * Sets up an admin view whose MAIN state is configured to call the UnitTests method on
 * ExtendedCareParticipant.App. It then shows the outcome on a single form, which has a results
 * grid and a Close toolbar action.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class ExtendedCareUnitTests : ViewConfiguration
    {
        [DataField]
        public string Status { get; set; }
        
        /// <summary>
        /// MAIN's LayoutCommand must equal MainForm's LayoutCommand, MAINFORM, for the returned
        /// results to render in that form.
        /// </summary>
        public StateConfiguration Main => new StateConfiguration
        {
            Command = "MAIN",
            LayoutCommand = "MAINFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipant.App), "UnitTests")
        };
        /// <summary>
        /// The MainForm toolbar refers to this action by its name, Close.
        /// </summary>
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = "MAINFORM",
            Label = LabelConfiguration.TextOnly("Run ExtendedCare Billing Unit Tests"),
            IgnoreDirty = true,
            DataFields = new List<String> { "TestName", "Passed", "Message" },
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // Each column name repeats an entry in the form's DataFields, so renaming one
                    // means renaming the other.
                    ColumnSetup = new List<GridColumnConfiguration>
                    {
                        GridColumnConfiguration.Simple("TestName", 200),
                        GridColumnConfiguration.Simple("Passed", 100),
                        GridColumnConfiguration.Simple("Message", 100),
                    }
                }
            }
        };

    }
}

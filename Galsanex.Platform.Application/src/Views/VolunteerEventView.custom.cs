/*
 * Adds NiceView, a variant of the volunteer event view that takes the base edit state and edit
 * form and reshapes them into an activity signup page.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
    public partial class VolunteerEventView {
        #region Support Classes
        public class NiceView : VolunteerEventView {
            /// <summary>
            /// Sets SecureWith to null on the Edit state obtained from the base view.
            /// </summary>
            public override StateConfiguration Edit => base.Edit.IfThenApply(x => x.SecureWith = null);
            /// <summary>
            /// Replaces the base edit form's toolbar, label and items. Only Close remains on the
            /// toolbar, and the body becomes a line naming the event's title plus a tab with two
            /// ActivityView.NiceView subviews, opened with "BYACTIVITYTYPE" and "BYTIMESLOT".
            /// </summary>
            public override LayoutConfiguration EditForm => base.EditForm.IfThenApply(
                l => l.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
                l => l.Label = LabelConfiguration.TextOnly("Signup for Activities"),
                l => l.Items = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.TemplateField("Signup for Activities during {{Title}}."),
                    new TabConfiguration {
                        Items = new List<LayoutFieldConfiguration> {
                            SubviewConfiguration.Simple("Find by Activity Category", typeof(ActivityView.NiceView), "BYACTIVITYTYPE"),
                            SubviewConfiguration.Simple("Find by Time Slot", typeof(ActivityView.NiceView), "BYTIMESLOT")
                        }
                    }
                });
        }
        #endregion
    }
}

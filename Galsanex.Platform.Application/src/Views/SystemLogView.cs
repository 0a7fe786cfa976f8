/*
 * Defines the admin CRUD view for system log entries, keyed by a Guid. The edit form takes the
 * base layout, turns off dirty tracking and leaves Close as its only toolbar action.
 * AdjustEditForm adds a ClientOccurred data field and shows Occurred through a bold date template.
 * Both forms take their items from NewFormFields, passed through AdjustNewFormItems, which
 * arranges Occurred and Username side by side above Message and StackTrace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Dynamic;
using System.Web.Caching;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using DevExpress.XtraRichEdit;
using Galsanex.Common.Lib.Linq;
using Newtonsoft.Json;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class SystemLogView : CrudViewBaseSimple<SystemLog, SystemLog.Full, SystemLog.App, tw_SystemLog, Guid>
    {
        public override LayoutConfiguration EditForm
        {
            get
            {
                // Starts from the base layout and changes it in place.
                var layout = base.EditForm;
                // With IgnoreDirty set and only Close in the toolbar, the form offers no save
                // action.
                layout.IgnoreDirty = true;
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                };
                return layout;
            }
        }

        /// <summary>
        /// Returns DESC, while GridInitialSort below pairs Occurred with ASC.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortDirection GridInitialSortDirection
        {
            get { return Galsanex.Common.Lib.Linq.SortDirection.DESC; }
        }

        /// <summary>
        /// Four columns give Message the most room at 600. StackTrace is left out, unlike
        /// GridColumns below.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>()
                {
                    GridColumnConfiguration.Simple("SystemLogID"),
                    GridColumnConfiguration.Simple("Occurred", 120),
                    GridColumnConfiguration.Simple("Username", 120),
                    GridColumnConfiguration.Simple("Message", 600)
                };
            }
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Adds ClientOccurred to the data sent with the record without adding a visible layout
            // item for it.
            layout.DataFields.Add("ClientOccurred");
            // Swaps the Occurred item for one whose template prints that date in bold, in the
            // "m/d/Y h:ia" format.
            layout.Items.ChangeBy("Occurred", x => (x as FieldConfiguration).WithTemplate("<b>{{date Occurred \"m/d/Y h:ia\"}}</b>"));
            return layout;
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Hands InsertExclusiveRangeAt index 0 and a layout that puts Occurred and Username in
            // one Fast.Horizontal row, followed by Message and StackTrace.
            return Fields.InsertExclusiveRangeAt(0, 
                new List<LayoutFieldConfiguration>
                {
                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        FieldConfiguration.Auto("Occurred"),
                        FieldConfiguration.Auto("Username")
                    }),
                    FieldConfiguration.Auto("Message"),
                    FieldConfiguration.Auto("StackTrace")
                });
        }

        /// <summary>
        /// A new entry gets a fresh Guid as its key. The key is hidden and disabled on forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("System Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid SystemLogID { get; set; }

        /// <summary>
        /// Defaults to the current time on a new entry and is displayed as a date and time.
        /// </summary>
        [IsRequired]
        [NiceName("Occurred")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Occurred { get; set; }

        /// <summary>
        /// Required, shown as a text area, searchable, and starts as an empty string.
        /// </summary>
        [IsRequired]
        [NiceName("Message")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public virtual string Message { get; set; }

        [NiceName("Stack Trace")]
        [DataField]
        [DoNotEncode]
        public virtual string StackTrace { get; set; }

        [NiceName("Username")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual string Username { get; set; }

        /// <summary>
        /// Five columns, each 120 wide except the key at 0. Unlike OverrideGridColumns, StackTrace
        /// is included.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {
                    { "SystemLogID", 0 },
                    { "Occurred", 120 },
                    { "Username", 120 },
                    { "Message", 120 },
                    { "StackTrace", 120 }
                };
            }
        }

        public override string GridLabelText
        {
            get { return "System Logs"; }
        }

        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Occurred", Direction = Galsanex.Common.Lib.Linq.SortDirection.ASC }; }
        }

        public override string EditFormTitle
        {
            get { return "Edit System Log"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            // Uses the same item source as the add form and adds nothing edit-only.
            get { return OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the add form's extra fields (just "SystemLogID") into a new array on
                // every call.
                var dataFields = NewFormAdditionalDataFields.ToList();
                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get { return "Add System Log"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The order here is Occurred, Message, StackTrace, Username, before
                // AdjustNewFormItems regroups the fields.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Occurred"),
                    FieldConfiguration.Auto("Message"),
                    FieldConfiguration.Auto("StackTrace"),
                    FieldConfiguration.Auto("Username")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // Sends SystemLogID with the form data even though no layout item shows it.
            get { return new[] { "SystemLogID" }; }
        }
    }
}

/*
 * Adds extended-care display fields to the invoice line item join view, along with the screens
 * that show the joins for one invoice. ForInvoice loads rows through
 * InvoiceLineItemJoin.App.GetByInvoiceID and pairs with ForInvoiceForm by layout command. That
 * form's toolbar View action runs the View state, which loads one full record by
 * InvoiceLineItemJoinID and shows it in ViewForm. AdjustGridForm rewrites the standard grid form
 * with its own toolbar, data fields and columns.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using DatetimeDisplayEnum = Galsanex.Common.Lib.DatetimeDisplayEnum;

namespace Galsanex.Platform.Application.Views
{
	public partial class InvoiceLineItemJoinView : CrudViewBaseSimple<InvoiceLineItemJoin, InvoiceLineItemJoin.Full, InvoiceLineItemJoin.App, tw_InvoiceLineItemJoin, Guid>
	{
        /// <summary>
        /// A managed date shown as day, month and year. ForInvoiceForm sorts on it and shows it as
        /// the Date column.
        /// </summary>
        [DataField]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [DatetimeDisplay (Display = DatetimeDisplayEnum.DayAndMonthAndYearString)]
        public string OccuranceDate { get; set; }
        /// <summary>
        /// Preformatted date text, read by the ViewForm template.
        /// </summary>
        [DataField]
        public string OccurranceDateFormated { get; set; }
        [DataField]
        [NiceName ("Session")]
        public string ExtendedCareSessionTitle { get; set; }
        [DataField]
        [NiceName("Date")]
        public string OccuranceTitle { get; set; }
        /// <summary>
        /// Formatted with the money helper. AdjustGridForm shows it as "Total Charge" in place of
        /// Total.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money LineTotal}}")]
        public decimal LineTotal { get; set; }

        [DataField]
        public string AttendanceType { get; set; }
        /// <summary>
        /// The template turns each listed attendance code into a label, for example NO_BILLING
        /// becomes "Not Billed". A code not in the list renders as empty text.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = @"{{#equal AttendanceType 'SIGNED_UP'}}Signed Up{{/equal}}{{#equal AttendanceType 'CHECKED_IN'}}Checked In{{/equal}}{{#equal AttendanceType 'CHECKED_OUT'}}Checked Out{{/equal}}{{#equal AttendanceType 'NO_SHOW'}}No Show{{/equal}}{{#equal AttendanceType 'OPT_OUT'}}Opt Out{{/equal}}{{#equal AttendanceType 'WAITLIST'}}Waitlist{{/equal}}{{#equal AttendanceType 'NO_BILLING'}}Not Billed{{/equal}}{{#equal AttendanceType 'Whole Session'}}Whole Session{{/equal}}")]
        public string AttendanceTypeDisplay { get; set; }
        [DataField]
        [Galsanex.Common.Lib.Application.ManagedDateTime]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
        public DateTime CheckInDateTime { get; set; }
        [DataField]
        [Galsanex.Common.Lib.Application.ManagedDateTime]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
        public DateTime CheckOutDateTime { get; set; }

        /// <summary>
        /// Driven by the "Show Zero Amounts" Yes/No picklist in the ForInvoiceForm toolbar, whose
        /// default is "false". It is also listed in that form's data fields.
        /// </summary>
        [DataField]
        public bool ShowZeroAmountLines { get; set; }

        /// <summary>
        /// Runs only when a row is selected. Its ViewForm layout command matches the ViewForm
        /// property below.
        /// </summary>
        public StateConfiguration View
        {
            get {
                return new StateConfiguration()
                {
                    Command = "View",
                    LayoutCommand = "ViewForm",
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
                        var id = p.GetValueOr<Guid?>("InvoiceLineItemJoinID", null );
                        // A missing id throws instead of returning an empty record, so the view
                        // never opens without data.
                        if (!id.HasValue) throw new Exception("Unable to Find Record");

                        var item = InvoiceLineItemJoin.App.GetFull(id.Value);

                        return item;
                    })
                };
            }
        }

        /// <summary>
        /// Lists the joins of one invoice through App.GetByInvoiceID and shows them in
        /// ForInvoiceForm.
        /// </summary>
        public StateConfiguration ForInvoice
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ForInvoice",
                    LayoutCommand = "ForInvoiceForm",
                    Label = LabelConfiguration.TextAndIcon("Extended Care Charges", "tw-icon-chain"),
                    Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItemJoin.App), "GetByInvoiceID")
                };
            }
        }

        /// <summary>
        /// Read-only detail layout whose only toolbar action is Close. It shows the amounts through
        /// the money helper and the check-in and check-out times through the date helper with a
        /// fixed format.
        /// </summary>
        public LayoutConfiguration ViewForm
        {
            get {
                return new FormConfiguration()
                {
                    LayoutCommand = "ViewForm",
                    TopToolbar = new List<ToolbarItemConfiguration> {  ToolbarItemConfiguration.Action("Close") },
                    DataFields = new List<string>() { "InvoiceID", "InvoiceLineItemID", "ExtendedCareSignupID", "ExtendedCareSessionTitle", "CheckInDateTime", "CheckOutDateTime", "CheckedOutBy", "AttendanceTypeDisplay", "AttendanceType", "Charges", "Fees", "Overtime", "Total", "Description", "OccurranceDateFormated" },


                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FH(new FFH()
                        {
                            FieldConfiguration.TemplateField("<h4>Charges</h4><p>{{money Charges}}</p>"),
                            FieldConfiguration.TemplateField("<h4>Fees</h4><p>{{money Fees}}</p>"),
                            FieldConfiguration.TemplateField("<h4>Overtime</h4><p>{{money Overtime}}</p>"),
                            FieldConfiguration.TemplateField("<h4>Total</h4><p>{{money Total}}</p>")
                        }),



                        FieldConfiguration.TemplateField("<p>Session: {{ExtendedCareSessionTitle}}</p>"),
                        FieldConfiguration.TemplateField("<p>Date: {{OccurranceDateFormated}}</p>"),
                        FieldConfiguration.TemplateField("<p>Check In: {{date CheckInDateTime \"m/d/Y g:ia\"}}</p>"),
                        FieldConfiguration.TemplateField("<p>Check Out: {{date CheckOutDateTime \"m/d/Y g:ia\"}}</p>"),
                        FieldConfiguration.TemplateField("<p>Checked Out By: {{CheckedOutBy}}</p>"),
                        FieldConfiguration.TemplateField("<p>Additional Details: {{Description}}</p>")
                    },

                };
            }
        }

        /// <summary>
        /// Per-invoice grid layout. It is sorted by OccuranceDate ascending, has View and the
        /// zero-amount picklist in the top toolbar, and has no bottom toolbar.
        /// </summary>
        public LayoutConfiguration ForInvoiceForm
        {
            get {
                return new FormConfiguration()
                {
                    LayoutCommand = "ForInvoiceForm",

                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                            ToolbarItemConfiguration.Action("View"),
                            ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "ShowZeroAmountLines", Common.Admin.Views.PrimitiveType.Boolean, "Show Zero Amounts", 100, true,false,true,true, "false")
                    },
                    Label = LabelConfiguration.TextOnly("Extended Care Charges for this Invoice"),
                    DataFields = new List<string>() { "InvoiceID", "InvoiceLineItemID", "ExtendedCareSignupID", "ExtendedCareSessionTitle", "CheckInDateTime", "CheckOutDateTime", "CheckedOutBy", "AttendanceTypeDisplay", "AttendanceType", "Charges", "Fees", "Overtime", "Total", "Description", "OccuranceDate", "InvoiceLineItemJoinID", "ShowZeroAmountLines" },
                    InitialSort = new SortBy() { PropertyName = "OccuranceDate", Direction = SortDirection.Ascending },

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Checkmarks are hidden, so the View action relies on the row that is
                            // clicked instead of checked rows.
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("InvoiceLineItemJoinID", 0),
                                GridColumnConfiguration.Simple("View", 50),

                                GridColumnConfiguration.Simple("OccuranceDate", 100, "Date"),
                                GridColumnConfiguration.Simple("AttendanceTypeDisplay", 100, "Attendance Status"),
                                GridColumnConfiguration.Simple("AttendanceType", 0),
                                GridColumnConfiguration.Simple("Charges", 100),
                                GridColumnConfiguration.Simple("Fees", 100),
                                GridColumnConfiguration.Simple("Overtime", 100),
                                GridColumnConfiguration.Simple("Total", 100)

                            }
                        },
                    },

                    BottomToolbar = null
                };
            }
        }



        /// <summary>
        /// The top toolbar is replaced, not extended, so no toolbar item from the base grid form
        /// survives. Delete, shown as Remove, is added only when CurrentUserIsJalmeVoAdmin returns
        /// true.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar = new List<ToolbarItemConfiguration>() {
                    ToolbarItemConfiguration.Action("Edit")
                };
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Delete").WithLabel(LabelConfiguration.TextAndIcon("<em>Remove</em>", "tw-icon-delete")));
            }

            // LineTotal is added and Total removed, so the grid's "Total Charge" column has its
            // data and Total is no longer loaded.
            layout.DataFields.Add("ExtendedCareSessionTitle");
            layout.DataFields.Add("OccuranceTitle");
            layout.DataFields.Add("LineTotal");
            layout.DataFields.Remove("Total");

            var grid = layout.Items.GetFirstGrid();
            // Without a grid, the column and menu changes are skipped, but the toolbar and
            // data-field changes above still apply.
            if (grid != null)
            {
                // Setting the context menu to null removes it, so the grid offers no right-click
                // actions.
                grid.ContextMenu = null;
                grid.ColumnSetup = new List<GridColumnConfiguration>() {
                        GridColumnConfiguration.Simple("ExtendedCareSessionTitle", 100),
                        GridColumnConfiguration.Simple("OccuranceTitle", 100),
                        GridColumnConfiguration.Simple("InvoiceLineItemJoinID", 0),
                        GridColumnConfiguration.Simple("ExtendedCareSignupTitle", 120, "Status"),
                        GridColumnConfiguration.Simple("ExtendedCareSignupID", 0),
                        GridColumnConfiguration.Simple("InvoiceLineItemTitle", 120),
                        GridColumnConfiguration.Simple("InvoiceLineItemID", 0),
                        GridColumnConfiguration.Simple("Charges", 120),
                        GridColumnConfiguration.Simple("Fees", 120),
                        GridColumnConfiguration.Simple("Overtime", 120),
                        GridColumnConfiguration.Simple("LineTotal", 120, "Total Charge"),
                        GridColumnConfiguration.Simple("Description", 120)
                    };
            }

            return layout;
        }
    }
}

/*
 * Configures the admin screen for external payment batches: a grid with totals and filters, a
 * rebuilt edit form, a formatted view of the raw JSON details, a link that opens PaymentView for
 * the selected batch, and an export action. The grid's data method runs the search and writes
 * charge, refund and net totals onto the first returned row. AdjustGridForm adds those three
 * fields to the layout, along with a header that renders them. The edit form's collapsible section
 * embeds this same view through the JsonPretty state, whose method fills JsonList for the
 * JsonPrettyForm layout.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;
using System;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class ExternalPaymentBatchView : CrudViewBaseSimple<ExternalPaymentBatch, ExternalPaymentBatch.Full, ExternalPaymentBatch.App, tw_ExternalPaymentBatch, Guid>
    {

		/// <summary>
		/// Holds the HTML list built by JsonPretty; it is only read by the {{JsonList}} template in
		/// JsonPrettyForm.
		/// </summary>
		[DataField,DoNotEncode]
		public string JsonList { get; set; }
        /// <summary>
        /// Named state used as a subview inside AdjustEditForm; its LayoutCommand must match
        /// JsonPrettyForm's LayoutCommand so the returned JsonList is rendered by that form.
        /// </summary>
        public StateConfiguration JsonPretty
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "JsonPretty",
                    LayoutCommand = "JsonPrettyForm",
                    Label = LabelConfiguration.EmptyLabel(),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Reads the selected record's AmountAndCounts text, the same field shown
                        // raw next to this subview in the edit form.
                        var envelopeJson = p.GetValueOr<string>("AmountAndCounts");
                        
                        var pretty = TextHelper.FlattenJsonToHtmlList(envelopeJson);

                        // The property name must stay JsonList to match the DataFields entry and
                        // the template in JsonPrettyForm.
                        return new { JsonList = pretty };
                    }),
                };
            }
        }
        public LayoutConfiguration JsonPrettyForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "JsonPrettyForm",
                    DataFields = new List<string>() { "JsonList" },
                    Items = new List<LayoutFieldConfiguration>()
                    {                       
                      FieldConfiguration.TemplateField("{{JsonList}}"),                       
                    }
                };
            }
        }

        /// <summary>
        /// Toolbar action placed first on the grid by AdjustGridForm; it opens PaymentView in a
        /// window for the selected batch, with the same selection rule as JsonPretty.
        /// </summary>
        public ViewLinkConfiguration RunBatch
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "RunBatch",
                    ViewName = typeof(PaymentView),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Run Batches", "tw-icon-next"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

		public ViewLinkConfiguration ExportPayments
        {
            get
            {
				// Builds the Export toolbar action keyed on ExternalPaymentBatchID, passing the
				// simple batch query and the batch-to-invoice query as the datasource list and the
				// simple query again as a separate argument.
				return ExportMapView.CreateFor("ExportPayments", "ExternalPaymentBatchID", LabelConfiguration.TextAndIcon("Export",  "tw-icon-export"),"ExportPayments",
			   new List<IGalsanexDatasource>() {              
                new ExternalPaymentBatchSimpleQuery(),
                new ExternalPaymentBatchToInvoiceQuery(),                                                                          
                },
				 new ExternalPaymentBatchSimpleQuery()
                  );
            }
        }

        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    // AmountTypeFilter is not a record column; it comes from the toolbar picklist
                    // added in AdjustGridForm and is passed to SearchFull along with the grid's
                    // query modifiers.
                    var results = ExternalPaymentBatch.App.SearchFull(p.GetQueryModifiers(), p.GetValueOr<string>("AmountTypeFilter"));
                    // Totals are computed only when the search reports a positive record count;
                    // otherwise the header falls back to $0 through its empty blocks.
                    if (results.TotalRecords.HasValue && results.TotalRecords > 0)
                    {
                        // Sums run over the rows returned here and match AmountType by exact,
                        // case-sensitive string equality. Net sums every row whatever its type, so
                        // with Charge rows of 100 and 50 and a Refund row of 30, BigCharges is
                        // 150, BigRefunds is 30 and BigNet is 180.
                        var charges = results.Where(x => x.AmountType == "Charge").Sum(x => x.Amount);
                        var refunds = results.Where(x => x.AmountType == "Refund").Sum(x => x.Amount);
                        var big = results.Sum(x => x.Amount);

                        // The totals are stored on the first row only, and the header templates
                        // read them from that row through the data fields added in AdjustGridForm.
                        var first = results.First();
                        first.BigCharges = charges;
                        first.BigRefunds = refunds;
                        first.BigNet = big;
                    }

                    return results;
                });
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // These must be data fields so the Big values set in GridMethodConfiguration reach the
            // header templates.
            layout.DataFields.Add(nameof(ExternalPaymentBatch.Full.BigCharges));
            layout.DataFields.Add(nameof(ExternalPaymentBatch.Full.BigRefunds));
            layout.DataFields.Add(nameof(ExternalPaymentBatch.Full.BigNet));


            layout.Label.Text = "External Payment Batches";

            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                // Removing and then reinserting moves BatchIdentification to sit right after
                // SettlementDateTime, at width 100.
                grid.ColumnSetup.RemoveBy(nameof(ExternalPaymentBatch.Full.BatchIdentification));
                grid.ColumnSetup.InsertAfter(x => x.PropertyName == nameof(ExternalPaymentBatch.Full.SettlementDateTime), GridColumnConfiguration.Simple(nameof(ExternalPaymentBatch.Full.BatchIdentification), 100));

                // AmountAndCounts and ExternalSystemCode stay in the record but are dropped from
                // the grid; the edit form shows both.
                grid.ColumnSetup.RemoveBy(nameof(ExternalPaymentBatch.Full.AmountAndCounts));
                grid.ColumnSetup.RemoveBy(nameof(ExternalPaymentBatch.Full.ExternalSystemCode));
            }
            // Record creation is dropped from the grid toolbar, and RunBatch goes in at position
            // 0, ahead of the remaining items.
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(this.RunBatch)));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AuthNetTransactionStatusPickList), nameof(ExternalPaymentBatch.Full.SettlementStatus), label: "Status"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ExternalPaymentBatchPaymentMethodPickList), nameof(ExternalPaymentBatch.Full.PaymentMethod), label: "Payment Method"));
            // Unlike the other picklists, this one binds to the plain string AmountTypeFilter,
            // which GridMethodConfiguration reads as a search argument.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ExternalPaymentBatchTypeFilterPickList), "AmountTypeFilter", PrimitiveType.String, "Batch Type Filter"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ExternalPaymentBatchAmountTypePickList), nameof(ExternalPaymentBatch.Full.AmountType), label: "Amount Type Filter"));

			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(ExportPayments)));

            // The grid opens with the newest settlement first, replacing the layout's existing
            // initial sort.
            layout.InitialSort = new SortBy()
            {
                PropertyName = nameof(ExternalPaymentBatch.Full.SettlementDateTime),
                Direction = SortDirection.Desc
            };

            // The totals header goes in before every other item; each block shows $0 when its
            // total is empty.
            layout.Items.InsertAt(0, new FH(new FFH() {
                                    FieldConfiguration.TemplateField(@"<h4>Charges</h4><p>{{money BigCharges}}{{#empty BigCharges}}$0{{/empty}}</p>"),
                                    FieldConfiguration.TemplateField(@"<h4>Refunds</h4><p>{{money BigRefunds}}{{#empty BigRefunds}}$0{{/empty}}</p>"),
                                    FieldConfiguration.TemplateField(@"<h4>Net</h4><p>{{money BigNet}}{{#empty BigNet}}$0{{/empty}}</p>")
            }));

            return layout;
        }
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {           
            // Keeps the first tab set built by EditFormFields, which holds the transaction details
            // and the modifiable tab, before the item list is replaced.
            var main = layout.Items.GetFirstTabs();
            // All other original edit items are discarded. The batch fields appear as display
            // templates, Notes stays editable as a text area, and the kept tabs are appended last.
            layout.Items = new List<LayoutFieldConfiguration>() {
                                    new FH(new FFH(){
                                        FieldConfiguration.TemplateField(@"<h4>Batch Identification</h4>{{BatchIdentification}}"),
                                        FieldConfiguration.TemplateField(@"<h4>Batch Type</h4>{{AmountType}}"),
                                        FieldConfiguration.TemplateField(@"<h4>Settlement Date Time</h4>{{SettlementDateTime}}"),
                                        FieldConfiguration.TemplateField(@"<h4>Settlement Status</h4>{{SettlementStatus}}"),
                                        FieldConfiguration.TemplateField(@"<h4>Payment Method</h4>{{PaymentMethod}}"),
                                        FieldConfiguration.TemplateField(@"<h4>Amount</h4>{{money Amount}}") }),

                                                FieldConfiguration.TextArea(nameof(ExternalPaymentBatch.Full.Notes)),
																					new FieldSetConfiguration()
																					{																					  
																					  Collapsed = true,
																					  Collapsible = true,
																					  Label = LabelConfiguration.TextOnly("Raw Details Formated"),
																					  Items = new List<LayoutFieldConfiguration>(){										   
																				  SubviewConfiguration.SimpleAsFit("Json",typeof(ExternalPaymentBatchView),nameof(this.JsonPretty)),
                                                                                  FieldConfiguration.TemplateField(@"<h4>Raw Details</h4>{{AmountAndCounts}}")
																					  }
                                                                                },
                                                FieldConfiguration.TemplateField(@"<h4>ExternalSystemCode</h4>{{ExternalSystemCode}}"),
                                                main
												};

            
			return layout;

        }
        
    }
}

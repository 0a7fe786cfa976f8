/*
 * Declares the batch record's fields with the attributes that drive validation, sorting, searching
 * and defaults, plus the default grid columns, titles, sort and new and edit form contents for
 * ExternalPaymentBatchView. The edit form reuses the new-form items and appends one tab set, which
 * AdjustEditForm in the other half of the class pulls out and places at the end of its own layout.
 * The audit fields Created, Modified and their user IDs are carried as extra data on edit, not
 * listed among the new-form fields.
 */
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class ExternalPaymentBatchView
    {
        /// <summary>
        /// Primary key, filled with a new Guid for new records; hidden and disabled, and sent with
        /// the new form through NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("External Payment Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExternalPaymentBatchID { get; set; }

        /// <summary>
        /// This is the default grid sort key, although AdjustGridForm re-sorts by
        /// SettlementDateTime and moves this column.
        /// </summary>
        [IsRequired]
        [NiceName("Batch Identification")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string BatchIdentification { get; set; }

        /// <summary>
        /// Used for the newest-first grid sort and as the anchor for the BatchIdentification column
        /// in AdjustGridForm.
        /// </summary>
        [IsRequired]
        [NiceName("Settlement Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [ManagedDate]
        public virtual DateTime SettlementDateTime { get; set; }

        [IsRequired]
        [NiceName("Settlement Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string SettlementStatus { get; set; }

        [NiceName("Payment Method")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PaymentMethod { get; set; }

        /// <summary>
        /// Summed into BigCharges, BigRefunds and BigNet by the grid method.
        /// </summary>
        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// Compared to the exact strings Charge and Refund when the grid totals are built; rows
        /// with any other value count only toward the net.
        /// </summary>
        [IsRequired]
        [NiceName("Amount Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string AmountType { get; set; }

        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public virtual string Notes { get; set; }

        [IsRequired]
        [NiceName("External System Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ExternalSystemCode { get; set; }

        /// <summary>
        /// Raw JSON text read by JsonPretty for the formatted view. Unlike most fields it has no
        /// Sortable attribute, and AdjustGridForm removes it from the grid columns.
        /// </summary>
        [NiceName("Amount And Counts")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string AmountAndCounts { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records, and both are added to
        /// the edit form's extra data fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// The key column gets width 0. AdjustGridForm later removes or moves some of these columns
        /// by property name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                {
                    { "ExternalPaymentBatchID", 0 },
                    { "BatchIdentification", 120 },
                    { "SettlementDateTime", 120 },
                    { "SettlementStatus", 120 },
                    { "PaymentMethod", 120 },
                    { "Amount", 120 },
                    { "AmountType", 120 },
                    { "Notes", 120 },
                    { "ExternalSystemCode", 120 },
                    { "AmountAndCounts", 120 }
                };
            }
        }

        /// <summary>
        /// AdjustGridForm sets its own label text on the grid layout.
        /// </summary>
        public override string GridLabelText
        {
            get { return "External Payment Batchs"; }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = nameof(BatchIdentification),
                    Direction = SortDirection.Asc
                };
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit External Payment Batch"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems is used when set; otherwise the new-form fields go through
                // AdjustNewFormItems. The tab set is then appended to whichever list results.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Transaction Details", typeof(TransactionDetailView), "FOREXTERNALPAYMENTBATCH"),
                        GetModifiableTab(nameof(ExternalPaymentBatchID))
                    }
                });
                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and adds each audit field once, so a
                // name that is already present is not duplicated.
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get { return "Add External Payment Batch"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(BatchIdentification)),
                    FieldConfiguration.Auto(nameof(SettlementDateTime)),
                    FieldConfiguration.Auto(nameof(SettlementStatus)),
                    FieldConfiguration.Auto(nameof(PaymentMethod)),
                    FieldConfiguration.Auto(nameof(Amount)),
                    FieldConfiguration.Auto(nameof(AmountType)),
                    FieldConfiguration.Auto(nameof(Notes)),
                    FieldConfiguration.Auto(nameof(ExternalSystemCode)),
                    FieldConfiguration.Auto(nameof(AmountAndCounts))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // Carries the key with the new form even though NewFormFields does not list it as a
            // field.
            get { return new string[] { nameof(ExternalPaymentBatchID) }; }
        }

    }
}

/*
 * Sets up the admin CRUD screens for ACH payment type records: attributes on the properties
 * describe each field, and the overrides below define the grid, the new form and the edit form. A
 * second set of "ForPayment" members gives variants that work within one payment. Each variant
 * starts from the matching base configuration through RunAdjustment, then sets its own command
 * strings and points toolbar and context-menu entries at the other ForPayment members. States and
 * layouts are paired by these strings: FORPAYMENT uses FORPAYMENTFORM, NEWFORPAYMENT uses
 * NEWFORPAYMENTFORM, and EDITFORPAYMENT uses EDITFORPAYMENTFORM. The edit form takes its fields
 * and extra data fields from the new form's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    using Application = Galsanex.Common.Lib.Application;
    /// <summary>
    /// The generic arguments tie this view to the PaymentTypeAch model, its Full and App types, the
    /// tw_PaymentTypeAch data table and a Guid key.
    /// </summary>
    public class PaymentTypeAchView : CrudViewBaseSimple<PaymentTypeAch, PaymentTypeAch.Full, PaymentTypeAch.App, Data.tw_PaymentTypeAch, Guid>
    {
        [Application.PrimaryKey]
		[Application.NewValue(unchecked((Application.NewValue.SpecialValue)(-666666)))]
		[Application.IsRequired]
		[NiceName("Payment Type Ach")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid PaymentTypeAchID { get; set; }
		
		/// <summary>
		/// Picked from Payment.PaymentPickList in Smart mode, and declared as a foreign key to
		/// Payment whose display value comes through PaymentTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Smart)]
		[Application.ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
		[Application.IsRequired]
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid PaymentID { get; set; }

		/// <summary>
		/// A display-only column with no length or required rule; it is searchable and is the
		/// grid's initial sort key.
		/// </summary>
		[DataField]
        [Sortable]
        [Searchable]
        [NiceName("Payment")]
        public string PaymentTitle { get; set; }

        [NiceName("Bank Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
        [Application.StringLength(255)]
		[Application.NewValue("")]
		public virtual System.String BankName { get; set; }
		
		[NiceName("Account Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
        [Application.StringLength(50)]
		[Application.NewValue("")]
		public virtual System.String AccountType { get; set; }
		
		[NiceName("Name On Account")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
        [Application.StringLength(100)]
		[Application.NewValue("")]
		public virtual System.String NameOnAccount { get; set; }
		
		[Application.IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Application.NewValue(unchecked((Application.NewValue.SpecialValue)(-666665)))]
		public virtual System.DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		
		[Application.IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Application.NewValue(unchecked((Application.NewValue.SpecialValue)(-666665)))]
		public virtual System.DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
		

        /// <summary>
        /// Grid state for one payment: rows come from PaymentTypeAch.App.GetByPaymentID and are
        /// matched on the PaymentID property.
        /// </summary>
        public virtual StateConfiguration ForPayment
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORPAYMENT";
                config.LayoutCommand = "FORPAYMENTFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeAch.App), "GetByPaymentID");
                config.OperatingOnTypeMatchPropertyName = "PaymentID";
                return config;
            }
        }

        /// <summary>
        /// Grid layout for the ForPayment state; its LayoutCommand must stay equal to the one that
        /// ForPayment sets.
        /// </summary>
        public virtual LayoutConfiguration ForPaymentForm
        {
            get
            {
                var config = RunAdjustment(GridForm);
                config.LayoutCommand = "FORPAYMENTFORM";
                // Only GridConfiguration items are changed; other layout items pass through
                // unchanged.
                config.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The payment title column is dropped from this layout.
                    grid.ColumnSetup.RemoveBy("PaymentTitle");
                    // Delete is rerouted to DeleteForPayment and shown as "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForPayment";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForPayment";
                    // The EditForPayment entry goes directly after Edit, so the menu keeps both
                    // entries, and double-clicking opens EditForPayment.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration { PropertyName = "EditForPayment", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                // Toolbar buttons are renamed so they open NewForPayment and DeleteForPayment.
                config.TopToolbar.ChangePropertyName("New", "NewForPayment");
                // A sort that is already set is kept; AdjustGridSort runs only when InitialSort is
                // null.
                if (config.InitialSort == null) AdjustGridSort(config);
                config.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
                config.Label = LabelConfiguration.TextOnly("Payment Type Achs");
                // BottomToolbar can be null, so the Tree button is removed only when a toolbar
                // exists.
                if (config.BottomToolbar != null) config.BottomToolbar.RemoveBy("Tree");
                // Focus is worked out after the items have been changed, so it reflects the final
                // layout.
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }
        [TemplateField]
        public string NewForPaymentTemplate => "<div class='tw-info-header'>Add Payment Type Ach to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";

        /// <summary>
        /// New state opened from the ForPayment toolbar; it reuses the New state with its own
        /// command pair and an add icon.
        /// </summary>
        public virtual StateConfiguration NewForPayment
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORPAYMENT";
                config.LayoutCommand = "NEWFORPAYMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(ic: "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// The new form with PaymentID taken out, a header template from NewForPaymentTemplate
        /// inserted at position 0, and the key field wrapped in a labelled fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForPaymentForm
        {
            get
            {
                var config = RunAdjustment(NewForm);
                var pam = new ParameterMap("PaymentTypeAchTitle", "PaymentTypeAchTitle");
                config.LayoutCommand = "NEWFORPAYMENTFORM";
                config.Items.RemoveBy("PaymentID");
                config.Label.Text = "Add Payment Type Ach to Payment";
                config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
                // The PaymentTypeAchID field is swapped for a column fieldset that holds an auto
                // field for the same property at Anchor95 size.
                config.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeAchID", 
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Payment Type Ach or create a new one..."),
                        Layout = FieldSetLayout.Columns,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("PaymentTypeAchID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // Save-and-continue becomes save-and-new, which is also the Enter key action.
                config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                config.TopToolbar.SetEnter("SaveNewAndNew");
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }

        /// <summary>
        /// Edit state for the ForPayment grid, reached from the context menu and by double-click.
        /// </summary>
        public virtual StateConfiguration EditForPayment
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORPAYMENT";
                config.LayoutCommand = "EDITFORPAYMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(ic: "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// The edit form without the PaymentID field; focus is marked with MarkFirstFocusField
        /// rather than set through FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForPaymentForm
        {
            get
            {
                var config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORPAYMENTFORM";
                config.Items.RemoveBy("PaymentID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        /// <summary>
        /// The base Delete action under the DELETEFORPAYMENT command, labelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForPayment
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORPAYMENT";
                config.Label.Text = "Remove";
                return config;
            }
        }

        /// <summary>
        /// The two key columns get width 0, and the text columns get 120 each.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>  new FastColumnList { { "PaymentTypeAchID", 0 }, { "PaymentTitle", 120 }, { "PaymentID", 0 }, { "BankName", 120 }, { "AccountType", 120 }, { "NameOnAccount", 120 } };

        public override string GridLabelText => "Payment Type Achs";

        public override SortBy GridInitialSort => new SortBy { PropertyName = "PaymentTitle", Direction = SortDirection.Ascending };

        public override string EditFormTitle => "Edit Payment Type Ach";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is set, otherwise the adjusted NewFormFields,
                // then appends the modifiable fieldset for PaymentTypeAchID.
                var editFormFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                editFormFields.Add(GetModifiableFieldset("PaymentTypeAchID"));
                return editFormFields;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the audit fields and PaymentTitle only when they are missing, so the list
                // has no duplicates. From {"PaymentTypeAchID"} the result is
                // {"PaymentTypeAchID","Created","CreatedBy","Modified","ModifiedBy","PaymentTitle"}.
                var extraData = NewFormAdditionalDataFields;
                var extraFields = extraData.ToList();
                if (!extraFields.Contains("Created")) extraFields.Add("Created");
				if (!extraFields.Contains("CreatedBy")) extraFields.Add("CreatedBy");
				if (!extraFields.Contains("Modified")) extraFields.Add("Modified");
				if (!extraFields.Contains("ModifiedBy")) extraFields.Add("ModifiedBy");
                if (!extraFields.Contains("PaymentTitle")) extraFields.Add("PaymentTitle");
                extraData = extraFields.ToArray(); 
                return extraData;
            }
        }
        public override string NewFormTitle => "Add Payment Type Ach";

        /// <summary>
        /// A new list is built on each read, so callers that change it don't affect later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields =>
           new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("PaymentID"),
                FieldConfiguration.Auto("BankName"),
                FieldConfiguration.Auto("AccountType"),
                FieldConfiguration.Auto("NameOnAccount")
            };
        /// <summary>
        /// The key is sent as extra data because it is not among the new form's visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { "PaymentTypeAchID" };
	}
}

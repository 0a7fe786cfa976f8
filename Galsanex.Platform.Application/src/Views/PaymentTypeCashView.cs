using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class PaymentTypeCashView : CrudViewBaseSimple<PaymentTypeCash, PaymentTypeCash.Full, PaymentTypeCash.App, tw_PaymentTypeCash, Guid>
    {
        #region Model Properties
        /// <summary>
        /// Primary Key field for the PaymentTypeCash view.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.YoungGuid)]
        [IsRequired]
        [NiceName("Payment Type Cash")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid PaymentTypeCashID
        {
            get;
            set;
        }

        /// <summary>
        /// Paymen field for the PaymentTypeCash view.  Foreign key to the Payment PaymentTitle field.
        /// </summary>
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.Payment.PaymentPickList), Mode = PicklistMode.Auto)]
        [ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
        [IsRequired]
        [NiceName("Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PaymentID
        {
            get;
            set;
        }

        /// <summary>
        /// PaymentTitle field for the PaymentTypeCash view.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Payment")]
        public String PaymentTitle
        {
            get;
            set;
        }

        /// <summary>
        /// GivenBy field for the PaymentTypeCash view.
        /// </summary>
        [NiceName("Given By Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String GivenByName
        {
            get;
            set;
        }

        /// <summary>
        /// TakenBy field for the PaymentTypeCash view.
        /// </summary>
        [NiceName("Taken By Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String TakenByName
        {
            get;
            set;
        }

        /// <summary>
        /// Standard Created field.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.US)]
        [NewValue(NewValue.SpecialValue.SmallestDate)]
        public virtual DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// Standard CreatedBy field.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Standard Modified field.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.US)]
        [NewValue(NewValue.SpecialValue.SmallestDate)]
        public virtual DateTime Modified
        {
            get;
            set;
        }

        /// <summary>
        /// Standard ModifiedBy field.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy
        {
            get;
            set;
        }
        #endregion

        #region Custom Actions

        /// <summary>
        /// Configutation defining the ForPayment Grid page.
        /// </summary>
        public virtual StateConfiguration ForPayment
        {
            get
            {
                // Starts from the standard Grid state. The Command and LayoutCommand pair ties
                // this state to ForPaymentForm, whose LayoutCommand is the same "FORPAYMENTFORM"
                // string, so the two must change together.
                var config = RunAdjustment(Grid);
                config.Command = "FORPAYMENT";
                config.LayoutCommand = "FORPAYMENTFORM";
                // Rows come from PaymentTypeCash.App.GetByPaymentID rather than the plain grid
                // method, with PaymentID named as the property to match against.
                config.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeCash.App), "GetByPaymentID");
                config.OperatingOnTypeMatchPropertyName = "PaymentID";
                return config;
            }
        }

        /// <summary>
        /// Configutation defining the ForPayment Grid form.
        /// </summary>
        public virtual LayoutConfiguration ForPaymentForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPAYMENTFORM";
                // Only grid items are reworked. Every other layout item is left as RunAdjustment
                // returned it.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;
                        // Each row here belongs to the same payment, so its title column is
                        // dropped. The name must match the column key in GridColumns.
                        g.ColumnSetup.RemoveBy("PaymentTitle");
                        // Row deletion goes through DeleteForPayment, the same action the top
                        // toolbar is pointed at below.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                            x.PropertyName = "DeleteForPayment";
                            x.Title = "Remove";
                            return x;
                        });
                        g.DoubleClickPropertyName = "EditForPayment";
                        // The new item's PropertyName is "EditForPayment", so the ChangeBy on
                        // "Edit" that follows matches only the original item and leaves this one's
                        // title alone.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPayment", Title = "Edit " });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return g;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewForPayment");
                // AdjustGridSort runs only when no initial sort is set, so an existing sort is
                // kept.
                if(null == layout.InitialSort)
                    AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
                layout.Label = LabelConfiguration.TextOnly("Payment Type Cashs");
                // BottomToolbar may be null, so it is checked before the Tree entry is removed.
                if (null != layout.BottomToolbar)
                    layout.BottomToolbar.RemoveBy("Tree");
                // Focus is worked out after all item changes, so it points at a field that is
                // still in the final layout.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        
        [TemplateField]
        public string NewForPaymentTemplate
        {
            get
            {
                // The bold part is filled from PaymentType on the __view object when the template
                // is rendered.
                return "<div class='tw-info-header'>Add Payment Type Cash to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Configutation defining the NewForPayment New page.
        /// </summary>
        public virtual StateConfiguration NewForPayment
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORPAYMENT";
                config.LayoutCommand = "NEWFORPAYMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Configutation defining the NewForPayment New form.
        /// </summary>
        public virtual LayoutConfiguration NewForPaymentForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORPAYMENTFORM";
                // The form is opened from within a payment, so the payment picker is removed.
                layout.Items.RemoveBy("PaymentID");
                layout.Label.Text = "Add Payment Type Cash to Payment";
                // Index 0 puts the header first. ReplaceBy below matches by property name, so this
                // shift does not affect it.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
                // Wraps the PaymentTypeCashID item in a labelled horizontal fieldset at the same
                // position.
                layout.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeCashID", 
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Payment Type Cash or create a new one..."),
                        Layout = FieldSetLayout.HorizontalWithRightLabel,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("PaymentTypeCashID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // Save-and-continue becomes save-and-new, and Enter triggers it, so several
                // entries can be added in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Configutation defining the EditForPayment Edit page.
        /// </summary>
        public virtual StateConfiguration EditForPayment
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORPAYMENT";
                config.LayoutCommand = "EDITFORPAYMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// Configutation defining the EditForPayment Edit form.
        /// </summary>
        public virtual LayoutConfiguration EditForPaymentForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPAYMENTFORM";
                layout.Items.RemoveBy("PaymentID");
                // PaymentID is removed first, so the field marked for focus is one that is still
                // on the form.
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Configutation defining the DeleteForPayment Delete action.
        /// </summary>
        public virtual ActionConfiguration DeleteForPayment
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORPAYMENT";
                // Matches the "Remove" wording used for the context menu item in ForPaymentForm.
                config.Label.Text = "Remove";
                return config;
            }
        }

        #endregion

        #region Base Properties (Grid, Lookup, Add Form, Edit Form)
        /// <summary>
        /// Columns to design for the grid display in the PaymentTypeCash view.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The PaymentTitle key here is the one ForPaymentForm removes by name. A rename
                // has to be made in both places.
                return new FastColumnList()
                {
                    { "PaymentTypeCashID", 0 },
                    { "PaymentTitle", 120 },
                    { "PaymentID", 0 },
                    { "GivenByName", 120 },
                    { "TakenByName", 120 }
                };
            }
        }

        /// <summary>
        /// Text to display as the title of the PaymentTypeCash view when viewing a grid.
        /// </summary>
        public override String GridLabelText
        {
            get
            {
                return "Payment Type Cashs";
            }
        }
        
        /// <summary>
        /// Properties that control a sorted grid on a PaymentTypeCash view.
        /// </summary>
        public override SortBy GridInitialSort 
        { 
            get 
            {
                return new SortBy() { PropertyName = "PaymentTitle", Direction = SortDirection.Ascending };
            } 
        }

        /// <summary>
        /// Text to display as the title of the PaymentTypeCash view when viewing the Edit form.
        /// </summary>
        public override String EditFormTitle
        {
            get
            {
                return "Edit Payment Type Cash";
            }
        }
        
        /// <summary>
        /// The fields with which to design the Edit form for the PaymentTypeCash view.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems replaces the adjusted NewFormFields. Either way
                // the edit form is the add form plus the modifiable fieldset for the key.
                var Fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                Fields.Add(GetModifiableFieldset("PaymentTypeCashID"));
                return Fields;
            }
        }

        /// <summary>
        /// List of fields, if any, that are to be added to the data object when the form is submitted.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // ToList copies the array, so adding entries here never changes what
                // NewFormAdditionalDataFields returns.
                var additional = NewFormAdditionalDataFields;
                var fields = additional.ToList();
                // Each field is added only if missing, so nothing is duplicated if the add list
                // later includes it. With the current add list the result is PaymentTypeCashID,
                // Created, CreatedBy, Modified, ModifiedBy, PaymentTitle.
                if (!fields.Contains("Created"))
                    fields.Add("Created");
                if (!fields.Contains("CreatedBy"))
                    fields.Add("CreatedBy");
                if (!fields.Contains("Modified"))
                    fields.Add("Modified");
                if (!fields.Contains("ModifiedBy"))
                    fields.Add("ModifiedBy");
                if (!fields.Contains("PaymentTitle"))
                    fields.Add("PaymentTitle");
                additional = fields.ToArray();
                return additional;
            }
        }
        /// <summary>
        /// Text to display as the title of the PaymentTypeCash view when viewing the Add form.
        /// </summary>
        public override String NewFormTitle
        {
            get
            {
                return "Add Payment Type Cash";
            }
        }
        
        /// <summary>
        /// The fields with which to design the Add form for the PaymentTypeCash view.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("PaymentID"),
                    FieldConfiguration.Auto("GivenByName"),
                    FieldConfiguration.Auto("TakenByName")
                };
            }
        }

        /// <summary>
        /// List of fields, if any, that are to be added to the data object when the form is submitted.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // PaymentTypeCashID is not among NewFormFields, so it is sent as extra data. It is
                // also the first entry of the edit list.
                return new[] { "PaymentTypeCashID" };
            }
        }

        #endregion
    }
}

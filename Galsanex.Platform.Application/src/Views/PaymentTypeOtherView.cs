/*
 * Describes one "payment type other" record for a CRUD admin view. Attributed properties declare
 * the fields, with their keys, defaults, required flags, lengths and search and sort options, and
 * the overrides supply the grid columns, labels, initial sort and the new and edit form layouts.
 * The "ForPayment" properties each take a base configuration (Grid, GridForm, New, NewForm, Edit,
 * EditForm, Delete), pass it through RunAdjustment, and give it its own command strings. They link
 * to each other by name: the ForPayment state opens the FORPAYMENTFORM layout, and that layout's
 * grid, menu and toolbar point at EditForPayment, NewForPayment and DeleteForPayment.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Data = Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the PaymentTypeOther model types and the
    /// Data.tw_PaymentTypeOther table, and the last argument matches the Guid primary key
    /// PaymentTypeOtherID.
    /// </summary>
    public class PaymentTypeOtherView : CrudViewBaseSimple<PaymentTypeOther, PaymentTypeOther.Full, PaymentTypeOther.App, Data.tw_PaymentTypeOther, Guid>
    {        

        /// <summary>
        /// A new record gets a fresh Guid as its key, and the field is hidden and disabled, so
        /// users never type it; NewFormAdditionalDataFields still sends it with every new form.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]       
        [IsRequired]
        [NiceName("Payment Type Other")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Hidden]
        [Disabled]
        public virtual Guid PaymentTypeOtherID { get; set; }                
        
        /// <summary>
        /// A single-select picklist over payments sets this required reference to Payment; both
        /// for-payment forms remove this field from their items.
        /// </summary>
        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.SelectOne)]
        [ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
        [IsRequired]
        [NiceName("Payment")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        public virtual Guid PaymentID { get; set; }        
        
        /// <summary>
        /// Display text for the referenced payment; it is not virtual and not marked DoNotEncode,
        /// the base grid sorts on it, and EditFormAdditionalDataFields adds it to the edit data.
        /// </summary>
        [DataField]                
        [Sortable]
        [Searchable]
        [NiceName("Payment")]                                   
        public string PaymentTitle { get; set; }        
        
        /// <summary>
        /// Required, at most 100 characters, and a new record starts with an empty string rather
        /// than null.
        /// </summary>
        [IsRequired]                       
        [NiceName("Other Payment Type")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Searchable]                         
        [StringLength(100)]
        [NewValue(Value = "")]
        public virtual string OtherPaymentType { get; set; }        
        
        /// <summary>
        /// Same rules as OtherPaymentType: required, up to 100 characters, empty string on a new
        /// record.
        /// </summary>
        [IsRequired]                       
        [NiceName("Name")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Searchable]                         
        [StringLength(100)]
        [NewValue(Value = "")]
        public virtual string Name { get; set; }        
        
        /// <summary>
        /// Optional and searchable, with no length limit declared.
        /// </summary>
        [NiceName("Account Number")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Searchable]                                                    
        public virtual string AccountNumber { get; set; }        
        
        [NiceName("Note")]                     
        [DataField]                         
        [DoNotEncode]         
        [Searchable]                                                    
        public virtual string Note { get; set; }        
        
        /// <summary>
        /// Set to the current time on a new record and disabled for editing; it reaches the edit
        /// form only as additional data.
        /// </summary>
        [IsRequired]                       
        [NiceName("Created")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Disabled]         
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]        
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }        
        
        [NiceName("Created By")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Disabled]                                                   
        public virtual Guid? CreatedBy { get; set; }        
        
        /// <summary>
        /// Like Created, it starts at the current time on a new record and is sent as additional
        /// data in edits.
        /// </summary>
        [IsRequired]                       
        [NiceName("Modified")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Disabled]         
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]        
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }        
        
        [NiceName("Modified By")]       
        [Sortable]
        [DataField]                         
        [DoNotEncode]         
        [Disabled]                                                   
        public virtual Guid? ModifiedBy { get; set; }        

        /// <summary>
        /// Grid state that lists one payment's records. It loads rows through App.GetByPaymentID
        /// and names PaymentID as the property to match, and it opens the FORPAYMENTFORM layout
        /// built below.
        /// </summary>
        public virtual StateConfiguration ForPayment
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORPAYMENT";
                state.LayoutCommand = "FORPAYMENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeOther.App), "GetByPaymentID");
                state.OperatingOnTypeMatchPropertyName = "PaymentID";
                return state;

            }
        }

        /// <summary>
        /// Grid layout used by ForPayment. Every grid item is retargeted so that new, edit and
        /// delete run the for-payment commands instead of the base ones.
        /// </summary>
        public virtual LayoutConfiguration ForPaymentForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPAYMENTFORM";
                // Only items that are GridConfiguration are changed; the other form items pass
                // through untouched.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The payment column is dropped because every row in this grid belongs to the
                    // same payment.
                    grid.ColumnSetup.RemoveBy("PaymentTitle");
                    // Delete in the context menu becomes DeleteForPayment, titled "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {                        
                        x.PropertyName = "DeleteForPayment";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForPayment";
                    // The EditForPayment entry is inserted before the Edit title is changed; the
                    // ChangeBy below matches only PropertyName "Edit", so the new entry keeps its
                    // own title.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName="EditForPayment", Title="Edit "});
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;

                });
                // Renaming New here matches the NewForPayment state, so the toolbar button opens
                // the for-payment new form.
                form.TopToolbar.ChangePropertyName("New", "NewForPayment");
                // The base initial sort is on the payment title column that this grid removes, so it
                // is cleared and adjusted to the remaining columns.
                form.InitialSort = null;
                AdjustGridSort(form);
                // The toolbar Delete is retargeted the same way as the context-menu entry above.
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
                form.Label = LabelConfiguration.TextOnly("Payment Type Others");
                // BottomToolbar can be null, so the Tree item is removed only when a bottom
                // toolbar exists.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                
                // Focus is chosen after every item change, so it lands on a field that is still in
                // the layout.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;

            }
        }

        /// <summary>
        /// Header text for the for-payment new form; the template reads PaymentType from the __view
        /// context object.
        /// </summary>
        [TemplateField]
        public string NewForPaymentTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Payment Type Other to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>"; 
            }
        }


        /// <summary>
        /// New state reached from the ForPayment grid toolbar, opening NEWFORPAYMENTFORM with an
        /// add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForPayment
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORPAYMENT";
                state.LayoutCommand = "NEWFORPAYMENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return state;

            }
        }


        public virtual LayoutConfiguration NewForPaymentForm
        {
            get
            {
                // Starts from the base new form, then removes the payment picker and puts the
                // header template first.
                var form = RunAdjustment(NewForm);

                var modeMap = new ParameterMap("PaymentTypeOtherTitle", "PaymentTypeOtherTitle");

                form.LayoutCommand = "NEWFORPAYMENTFORM";
                form.Items.RemoveBy("PaymentID");
                form.Label.Text = "Add Payment Type Other to Payment";
                // Inserting at index 0 places the header above all the fields.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
               
                

                // The PaymentTypeOtherID item is replaced by a one-field fieldset that prompts to
                // find or create a record, with the field sized Anchor95.
                form.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeOtherID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Payment Type Other or create a new one..."),
                    Layout = FieldSetLayout.OneField,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("PaymentTypeOtherID").WithSize(SizeConfiguration.Anchor95)
                    }
                }

                        );

                // SaveNewAndContinue becomes SaveNewAndNew, and pressing Enter triggers it, so
                // several records can be added in a row.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;

            }
        }

        /// <summary>
        /// Edit state reached from the grid's double-click and its EditForPayment menu entry,
        /// opening EDITFORPAYMENTFORM.
        /// </summary>
        public virtual StateConfiguration EditForPayment
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPAYMENT";
                state.LayoutCommand = "EDITFORPAYMENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return state;

            }
        }


        /// <summary>
        /// Edit layout without the payment picker; unlike the other forms it marks the first focus
        /// field instead of setting FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForPaymentForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORPAYMENTFORM";
                form.Items.RemoveBy("PaymentID");
              
                MarkFirstFocusField(form.Items);
                
                return form;

            }
        }

        /// <summary>
        /// Delete action renamed to DELETEFORPAYMENT and labelled "Remove" to match the grid's
        /// context menu and toolbar.
        /// </summary>
        public virtual ActionConfiguration DeleteForPayment
        {
            get
            {
                var deleteFormat = RunAdjustment(Delete);

                deleteFormat.Command = "DELETEFORPAYMENT";
                deleteFormat.Label.Text = "Remove";
                return deleteFormat;
            }
        }
        /// <summary>
        /// The two Guid keys get width 0, and each text column gets width 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add("PaymentTypeOtherID", 0);
                cols.Add("PaymentTitle", 120);
                cols.Add("PaymentID", 0);
                cols.Add("OtherPaymentType", 120);
                cols.Add("Name", 120);
                cols.Add("AccountNumber", 120);
                cols.Add("Note", 120);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Payment Type Others";
            }
        }


        /// <summary>
        /// The base grid sorts by payment title; ForPaymentForm clears this sort because it removes
        /// that column.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "PaymentTitle" };
            }
        }


        public override string EditFormTitle
        {
            get
            {
                return "Edit Payment Type Other";
            }
        }

        /// <summary>
        /// The edit form reuses the new form's items, taken from OverrideNewFormItems or from the
        /// adjusted NewFormFields, and then appends the modifiable fieldset keyed on
        /// PaymentTypeOtherID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {

                var editFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                editFields.Add(GetModifiableFieldset("PaymentTypeOtherID"));
                return editFields;
            }
        }

        /// <summary>
        /// Adds the audit fields and PaymentTitle to the new form's data fields, each only if it is
        /// missing, so there are no duplicates. Example: ["PaymentTypeOtherID"] becomes
        /// ["PaymentTypeOtherID","Created","CreatedBy","Modified","ModifiedBy","PaymentTitle"].
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {

                var editAdditionalDataFields = NewFormAdditionalDataFields;
                var builtIn = editAdditionalDataFields.ToList();
                if (!builtIn.Contains("Created")) builtIn.Add("Created");
                if (!builtIn.Contains("CreatedBy")) builtIn.Add("CreatedBy");
                if (!builtIn.Contains("Modified")) builtIn.Add("Modified");
                if (!builtIn.Contains("ModifiedBy")) builtIn.Add("ModifiedBy");
                if (!builtIn.Contains("PaymentTitle")) builtIn.Add("PaymentTitle");
                editAdditionalDataFields = builtIn.ToArray();
                return editAdditionalDataFields;
            }
        }



        public override string NewFormTitle
        {
            get
            {
                return "Add Payment Type Other";
            }
        }

        /// <summary>
        /// Each read builds a new list, so callers that add items, such as EditFormFields, do not
        /// change later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Auto("PaymentID"),
                        FieldConfiguration.Auto("OtherPaymentType"),
                        FieldConfiguration.Auto("Name"),
                        FieldConfiguration.Auto("AccountNumber"),
                        FieldConfiguration.Auto("Note") };

            }
        }

        /// <summary>
        /// Only the key is sent along with the new form's visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[] { "PaymentTypeOtherID" };
            }
        }




        
    }
}

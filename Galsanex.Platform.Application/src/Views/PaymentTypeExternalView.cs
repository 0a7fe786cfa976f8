/*
 * Configures a CRUD admin view over PaymentTypeExternal records, each linking a payment to an
 * external payment profile with created and modified stamps. The generic base supplies the Grid,
 * New, Edit and Delete states and forms. The overridden members feed the base its grid columns,
 * titles and field lists. The region builds a second set of states and layouts for use under one
 * payment. Each of these starts from the matching base member through RunAdjustment, takes its own
 * command and layout command, and points toolbar and menu entries at the ForPayment variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Extension;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.PaymentTypeExternal;

namespace Galsanex.Platform.Application.Views
{
    public class PaymentTypeExternalView : CrudViewBaseSimple<PaymentTypeExternal, PaymentTypeExternal.Full, PaymentTypeExternal.App, tw_PaymentTypeExternal, System.Guid>
    {
        /// <summary>
        /// The key gets a new Guid when a record is created, and it stays hidden and disabled in
        /// forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Payment Type External"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid PaymentTypeExternalID { get; set; }

        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Input), ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment"), IsRequired, NiceName("Payment"), Sortable, DataField, DoNotEncode]
        public virtual System.Guid PaymentID { get; set; }

        /// <summary>
        /// The payment's display text is searchable, and it is the column the grid sorts on by
        /// default.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Payment")]
        public string PaymentTitle { get; set; }

        [IsRequired, NiceName("External Payment Profile"), Sortable, DataField, DoNotEncode]
        public virtual System.Guid ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Created and Modified are set to the current time on new records, and the user cannot
        /// edit them.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }


        #region For Payment (embedded version)

        /// <summary>
        /// adjust Grid state
        /// </summary>
        public virtual StateConfiguration ForPayment
        {
            get
            {
                // Starts from the base Grid state so that its settings carry over, then gives it
                // its own command and layout names.
                var def = RunAdjustment(Grid);
                def.Command = "FORPAYMENT";
                def.LayoutCommand = "FORPAYMENTFORM";
                // Rows come from App.GetByPaymentID, and PaymentID is named as the property to
                // match on, so the grid is filtered by payment.
                def.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeExternal.App), nameof(PaymentTypeExternal.App.GetByPaymentID));
                def.OperatingOnTypeMatchPropertyName = nameof(PaymentTypeExternal.Full.PaymentID);
                return def;
            }
        }

        /// <summary>
        /// adjust default grid form layout
        /// </summary>
        public virtual LayoutConfiguration ForPaymentForm
        {
            get
            {
                // Starts from the base grid form, then narrows it for the per-payment grid.
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPAYMENTFORM";


                // remove Payment column from grid
                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        // Only the grid item is changed. Its PaymentTitle column is dropped
                        // because every row in this grid shares the payment used in
                        // GetByPaymentID.
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy(nameof(PaymentTypeExternal.Full.PaymentTitle));

                        // change up context commands
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                // The Delete menu entry is pointed at DeleteForPayment and shown
                                // as Remove.
                                x.PropertyName = "DeleteForPayment";
                                x.Title = "Remove";
                                return x;
                            });

                        // Double-clicking a row and a new menu entry placed after Edit both open
                        // EditForPayment. The original Edit entry is kept, so the menu then has
                        // two edit entries.
                        grid.DoubleClickPropertyName = "EditForPayment";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPayment", Title = "Edit " });
                        // This relabel matches only PropertyName "Edit", so the EditForPayment
                        // entry inserted just above keeps its own title.
                        grid.ContextMenu.ChangeBy(
                           x => x.PropertyName == "Edit",
                           x =>
                           {
                               x.Title = "Edit Relationship to ";
                               return x;
                           });
                        return grid;
                    });


                // Renaming the New and Delete buttons makes them open the ForPayment states
                // instead of the base ones.
                form.TopToolbar.ChangePropertyName("New", "NewForPayment");

                // don't override if someone else already set it
                if (form.InitialSort == null) AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
                form.Label = LabelConfiguration.TextOnly("Payment Type Externals");

                // bottom toolbar, remove Tree incase it exists
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                // focus grid
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header for the new form. The {{#with __view}} block reads PaymentType from the __view
        /// object, not from the record being added.
        /// </summary>
        [TemplateField]
        public string NewForPaymentTemplate => "<div class='tw-info-header'>Add Payment Type External to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";
        public virtual StateConfiguration NewForPayment
        {
            get
            {
                // Reuses the base New state with its own command and layout names, and an
                // icon-only label with null text.
                var def = RunAdjustment(New);
                def.Command = "NEWFORPAYMENT";
                def.LayoutCommand = "NEWFORPAYMENTFORM";
                def.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return def;
            }
        }

        public virtual LayoutConfiguration NewForPaymentForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                var keep = new ParameterMap("PaymentTypeExternalTitle", "PaymentTypeExternalTitle");

                form.LayoutCommand = "NEWFORPAYMENTFORM";
                // PaymentID is dropped from this form, so the user does not enter it here.
                form.Items.RemoveBy(nameof(PaymentTypeExternal.Full.PaymentID));

                form.Label.Text = "Add Payment Type External to Payment";
                // Index 0 places the template header above all other fields.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForPaymentTemplate)));

                // Wherever the PaymentTypeExternalID field appears, it is replaced by a fieldset
                // that holds the same field, sized with Anchor95, under a find-or-create label.
                form.Items.ReplaceBy(
                    x => x.PropertyName == nameof(PaymentTypeExternal.Full.PaymentTypeExternalID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Payment Type External or create a new one..."),
                        Layout = FieldSetLayout.Standard,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(PaymentTypeExternal.Full.PaymentTypeExternalID)).WithSize(SizeConfiguration.Anchor95) }
                    });

                // Save-and-continue is swapped for save-and-new, and pressing Enter runs it.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }



        /// <summary>
        /// adjust edit state
        /// </summary>
        public virtual StateConfiguration EditForPayment
        {
            get
            {
                // Reuses the base Edit state with its own command and layout names, and an
                // icon-only label.
                var def = RunAdjustment(Edit);
                def.Command = "EDITFORPAYMENT";
                def.LayoutCommand = "EDITFORPAYMENTFORM";
                def.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return def;
            }
        }

        public virtual LayoutConfiguration EditForPaymentForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORPAYMENTFORM";
                // As in the new form, PaymentID is removed from the per-payment edit form.
                form.Items.RemoveBy(nameof(PaymentTypeExternal.Full.PaymentID));

                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForPayment
        {
            get
            {
                // Reuses the base Delete action under its own command, and sets its label text to
                // Remove.
                var def = RunAdjustment(Delete);
                def.Command = "DELETEFORPAYMENT";
                def.Label.Text = "Remove";
                return def;
            }
        }
        #endregion

        /// <summary>
        /// The ID columns are added with width 0, next to the PaymentTitle and
        /// ExternalPaymentProfileTitle columns of width 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>
            new FastColumnList()
                .Add(nameof(Full.PaymentTypeExternalID), 0)
                .Add(nameof(Full.PaymentTitle), width: 120)
                .Add(nameof(Full.PaymentID), 0)
                .Add(nameof(Full.ExternalPaymentProfileTitle), width: 120)
                .Add(nameof(Full.ExternalPaymentProfileID), 0);

        public override string GridLabelText => "Payment Type Externals";

        /// <summary>
        /// ForPaymentForm calls AdjustGridSort only when the form's InitialSort is still null, so
        /// it never overrides this sort or any other sort already set.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(Full.PaymentTitle), Direction = SortDirection.Ascending };


        public override string EditFormTitle => "Edit Payment Type External";
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Builds on the new form's items, using OverrideNewFormItems when it is set or the
                // adjusted NewFormFields otherwise, and appends the modifiable fieldset for the
                // key. With NewFormFields as defined below, the result is PaymentID,
                // ExternalPaymentProfileID, then the fieldset.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(GetModifiableFieldset(nameof(Full.PaymentTypeExternalID)));
                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds each name only when it is missing, so no name appears twice. With the array
                // defined below, the result is PaymentTypeExternalID, Created, CreatedBy,
                // Modified, ModifiedBy, PaymentTitle.
                var keep = NewFormAdditionalDataFields;
                var list = keep.ToList();

                // we will need these values for title replace 
                if (!list.Contains(nameof(Full.Created))) list.Add(nameof(Full.Created));
                if (!list.Contains(nameof(Full.CreatedBy))) list.Add(nameof(Full.CreatedBy));
                if (!list.Contains(nameof(Full.Modified))) list.Add(nameof(Full.Modified));
                if (!list.Contains(nameof(Full.ModifiedBy))) list.Add(nameof(Full.ModifiedBy));

                // we will need this value for binding after save
                if (!list.Contains(nameof(Full.PaymentTitle))) list.Add(nameof(Full.PaymentTitle));

                keep = list.ToArray();
                return keep;
            }
        }

        public override string NewFormTitle => "Add Payment Type External";
        /// <summary>
        /// The user fills only these two fields. The key, Created and Modified get their values
        /// from their NewValue attributes.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields =>
            new List<LayoutFieldConfiguration>
            {
                    FieldConfiguration.Auto(nameof(Full.PaymentID)),
                    FieldConfiguration.Auto(nameof(Full.ExternalPaymentProfileID))
            };

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key is listed as an extra data field. EditFormAdditionalDataFields
                // starts from this array.
                return new[]
                {   nameof(Full.PaymentTypeExternalID)};
            }
        }
    }
}

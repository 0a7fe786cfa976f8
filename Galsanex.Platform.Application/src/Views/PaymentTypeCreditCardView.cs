/*
 * Defines the admin CRUD view for credit card payment-type records. Attributes on the properties
 * describe each field, and the overridden members build the grid columns, the new form and the
 * edit form. A set of "for payment" states and layouts lists and edits the records of one payment.
 * Each of these starts from a base configuration (Grid, GridForm, New, NewForm, Edit, EditForm,
 * Delete) passed through RunAdjustment. It then rewrites commands, toolbar entries and menu
 * entries to point at the for-payment variants. A state's LayoutCommand must equal the
 * LayoutCommand set by its matching layout property, for example "FORPAYMENTFORM".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Data = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
  public class PaymentTypeCreditCardView : CrudViewBaseSimple<PaymentTypeCreditCard, PaymentTypeCreditCard.Full, PaymentTypeCreditCard.App, Data.tw_PaymentTypeCreditCard, Guid>
  {
    /// <summary>
    /// Groups the fields into two rows: PaymentID beside NameOnCard, then RecurCode beside
    /// CardType, while LastFour stays alone. The second call works on the result of the first.
    /// EditFormFields also goes through this method when OverrideNewFormItems is null, so the edit
    /// form gets the same rows.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
    {
      var ret1 = Fields.MoveIntoHorizontal(new Fast.Fields.Horizontal { "PaymentID", "NameOnCard" });
      return ret1.MoveIntoHorizontal(new Fast.Fields.Horizontal { "RecurCode", "CardType" });
    }
    
    #region Fields
    /// <summary>
    /// The key gets a new Guid on create and is hidden and disabled, so users never enter it; its
    /// grid column also has width 0.
    /// </summary>
    [PrimaryKey]
    [NewValue(NewValue.SpecialValue.Guid_New)]
    [IsRequired]
    [NiceName("Payment Type Credit Card")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public virtual Guid PaymentTypeCreditCardID { get; set; }

    /// <summary>
    /// The ForeignKey attribute ties this id to Payment and names PaymentTitle as the companion
    /// display property; the picklist is read-only.
    /// </summary>
    [NiceName("Payment")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [ForeignKey(typeof(Payment), nameof(Payment.PaymentType), nameof(PaymentTitle), nameof(Payment) )]
    [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.ReadOnly)]
    [IsRequired]
    public virtual Guid PaymentID { get; set; }

    /// <summary>
    /// PaymentTitle is the grid's initial sort column. It is dropped from the for-payment grid and
    /// added to the edit form's additional data fields.
    /// </summary>
    [NiceName("Payment")]
    [Sortable]
    [DataField]
    [Searchable]
    public string PaymentTitle { get; set; }

    [NiceName("Name On Card")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [NewValue("")]
    [StringLength(100)]
    [Searchable]
    public virtual string NameOnCard { get; set; }

    [NiceName("Recur Code")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [NewValue("")]
    [StringLength(50)]
    [Searchable]
    public virtual string RecurCode { get; set; }

    /// <summary>
    /// New records default CardType to "Unknown", while NameOnCard and RecurCode default to empty
    /// strings.
    /// </summary>
    [NiceName("Card Type")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [NewValue("Unknown")]
    [StringLength(50)]
    [Searchable]
    public virtual string CardType { get; set; }

    /// <summary>
    /// Unlike the other text fields, LastFour has no default value or length limit, and it has no
    /// grid column.
    /// </summary>
    [NiceName("Last Four")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Searchable]
    public virtual string LastFour { get; set; }

    /// <summary>
    /// Created and Modified both default to the current time and are disabled. They are not on the
    /// new form and reach the edit form only through EditFormAdditionalDataFields.
    /// </summary>
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    [IsRequired]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.EpochDateAppTimezone)]
        public virtual DateTime Created { get; set; }

    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? CreatedBy { get; set; }

    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    [IsRequired]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.EpochDateAppTimezone)]
        public virtual DateTime Modified { get; set; }

    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    #endregion

    #region Associated States
    /// <summary>
    /// Narrows the grid to one payment by invoking GetByPaymentID on the App type and matching rows
    /// on the PaymentID property.
    /// </summary>
    public virtual StateConfiguration ForPayment
    {
      get
      {
        var ret = RunAdjustment(this.Grid);
        ret.Command = "FORPAYMENT";
        ret.LayoutCommand = "FORPAYMENTFORM";
        ret.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeCreditCard.App), nameof(PaymentTypeCreditCard.App.GetByPaymentID));
        ret.OperatingOnTypeMatchPropertyName = nameof(PaymentID);
        return ret;
      }
    }


    public virtual LayoutConfiguration ForPaymentForm
    {
      get
      {
        var ret = RunAdjustment(this.GridForm);
        ret.LayoutCommand = "FORPAYMENTFORM";
        // Within each grid item the PaymentTitle column is dropped and Delete becomes
        // DeleteForPayment titled "Remove". Double-click opens EditForPayment, and an
        // EditForPayment entry is inserted after "Edit". The Edit entry is retitled last; matching
        // is by PropertyName, so the title change does not affect the insert.
        ret.Items.ChangeBy(a => a is GridConfiguration, a =>
        {
          var gridConfig = (a as GridConfiguration);
          gridConfig.ColumnSetup.RemoveBy(nameof(PaymentTitle));
          gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x => { x.PropertyName = nameof(DeleteForPayment); x.Title = "Remove"; return x; });
          gridConfig.DoubleClickPropertyName = nameof(EditForPayment);
          gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForPayment), Title = "Edit " });
          gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => { x.Title = $"Edit Relationship to "; return x; });
          return gridConfig;
        });
        ret.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForPayment));

        // The default sort is applied only when the base layout has no initial sort.
        if (ret.InitialSort == null)
          AdjustGridSort(ret);
        ret.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForPayment));
        ret.Label = LabelConfiguration.TextOnly("Payment Type Credit Cards");
        // The null-conditional call skips this step when the layout has no bottom toolbar.
        ret.BottomToolbar?.RemoveBy("Tree");
        ret.FocusPropertyName = FirstFocusableField(ret.Items);
        return ret;
      }
    }

    /// <summary>
    /// The {{#with __view}} block reads PaymentType from __view. NewForPaymentForm inserts this
    /// template by the name "NewForPaymentTemplate", so that string must match this property's
    /// name.
    /// </summary>
    [TemplateField]
    public string NewForPaymentTemplate => "<div class='tw-info-header'>Add Payment Type Credit Card to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";

    public virtual StateConfiguration NewForPayment
    {
      get
      {
        var ret = RunAdjustment(this.New);
        ret.Command = "NEWFORPAYMENT";
        ret.LayoutCommand = "NEWFORPAYMENTFORM";
        ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        return ret;
      }
    }

    public virtual LayoutConfiguration NewForPaymentForm
    {
      get
      {
        var ret = RunAdjustment(this.NewForm);
        var backWith = new ParameterMap("PaymentTypeCreditCardTitle", "PaymentTypeCreditCardTitle");
        ret.LayoutCommand = "NEWFORPAYMENTFORM";
        // PaymentID is removed, so this form never offers a choice of payment.
        ret.Items.RemoveBy(nameof(PaymentID));
        ret.Label.Text = "Add Payment Type Credit Card to Payment";
        ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
        // The key field is wrapped in a horizontal fieldset that holds only that field at Anchor95
        // size, under a find-or-create prompt.
        ret.Items.ReplaceBy(x => x.PropertyName == nameof(PaymentTypeCreditCardID), new FieldSetConfiguration()
        {
          Label = LabelConfiguration.TextOnly("Find an existing Payment Type Credit Card or create a new one..."),
          Layout = FieldSetLayout.Horizontal,
          Items = new List<LayoutFieldConfiguration> {
            FieldConfiguration.Auto(nameof(PaymentTypeCreditCardID)).WithSize(SizeConfiguration.Anchor95),
          }
        });
        // SaveNewAndContinue becomes SaveNewAndNew, and the Enter key triggers it as well.
        ret.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
        ret.TopToolbar.SetEnter(nameof(SaveNewAndNew));
        ret.FocusPropertyName = FirstFocusableField(ret.Items);
        return ret;
      }
    }

    public virtual StateConfiguration EditForPayment
    {
      get
      {
        var ret = RunAdjustment(this.Edit);
        ret.Command = "EDITFORPAYMENT";
        ret.LayoutCommand = "EDITFORPAYMENTFORM";
        ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
        return ret;
      }
    }

    public virtual LayoutConfiguration EditForPaymentForm
    {
      get
      {
        var ret = RunAdjustment(this.EditForm);
        ret.LayoutCommand = "EDITFORPAYMENTFORM";
        // As on the new-for-payment form, PaymentID is removed so the payment cannot be changed
        // here.
        ret.Items.RemoveBy(nameof(PaymentID));
        
        MarkFirstFocusField(ret.Items);
        return ret;
      }
    }


    /// <summary>
    /// This action is referenced by both the context menu and the top toolbar that ForPaymentForm
    /// rewrites.
    /// </summary>
    public virtual ActionConfiguration DeleteForPayment
    {
      get
      {
        var ret = RunAdjustment(this.Delete);
        ret.Command = "DELETEFORPAYMENT";
        ret.Label.Text = "Remove";
        return ret;
      }
    }
    #endregion


    #region View Configuration
    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        // The key and PaymentID columns are given width 0.
        var ret = new FastColumnList();
        ret.Add(nameof(PaymentTypeCreditCardID), 0);
        ret.Add(nameof(PaymentTitle), 120);
        ret.Add(nameof(PaymentID), 0);
        ret.Add(nameof(NameOnCard), 120);
        ret.Add(nameof(RecurCode), 120);
        ret.Add(nameof(CardType), 120);
        return ret;
      }
    }

    public override string GridLabelText => "Payment Type Credit Cards";
    /// <summary>
    /// The grid is sorted by PaymentTitle ascending.
    /// </summary>
    public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(PaymentTitle), Direction = SortDirection.Asc };

    public override string EditFormTitle => "Edit Payment Type Credit Card";
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        // A non-null OverrideNewFormItems is used as-is. Otherwise the new-form fields pass
        // through AdjustNewFormItems. Either way a modifiable fieldset for the key is appended at
        // the end.
        var ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
        ret.Add(GetModifiableFieldset(nameof(PaymentTypeCreditCardID)));
        return ret;
      }
    }
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // Each name is added only if absent, so nothing is duplicated. For example, the base
        // ["PaymentTypeCreditCardID"] grows to six names: the key, the four audit fields and
        // PaymentTitle.
        var ret = NewFormAdditionalDataFields;
        var addl = ret.ToList();
        if (!addl.Contains(nameof(Created)))
          addl.Add(nameof(Created));
        if (!addl.Contains(nameof(CreatedBy)))
          addl.Add(nameof(CreatedBy));
        if (!addl.Contains(nameof(Modified)))
          addl.Add(nameof(Modified));
        if (!addl.Contains(nameof(ModifiedBy)))
          addl.Add(nameof(ModifiedBy));
        if ( !addl.Contains(nameof(PaymentTitle)) )
            addl.Add(nameof(PaymentTitle));
        ret = addl.ToArray();
        return ret;
      }
    }

    public override string NewFormTitle => "Add Payment Type Credit Card";
    /// <summary>
    /// The expression body builds a new list on every read, so the Add in EditFormFields does not
    /// carry into later reads.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
            {
              FieldConfiguration.Auto(nameof(PaymentID)),
              FieldConfiguration.Auto(nameof(NameOnCard)),
              FieldConfiguration.Auto(nameof(RecurCode)),
              FieldConfiguration.Auto(nameof(CardType)),
              FieldConfiguration.Auto(nameof(LastFour)),
            };
    /// <summary>
    /// Only the key is listed; EditFormAdditionalDataFields starts from this array and extends it.
    /// </summary>
    public override string[] NewFormAdditionalDataFields => new[] { nameof(PaymentTypeCreditCardID) };
    #endregion
  }
}

/*
 * Describes how payments applied to invoices are listed, created, edited and un-applied in the
 * admin and portal screens. The class declares the record's data fields, and each state or action
 * property returns a configuration for the framework. Those configurations hold a Command, a
 * LayoutCommand naming a layout property such as ForInvoiceForm, and a data method on
 * PaymentAppliedToInvoice.App. The ForInvoice and ForPayment families start from the base Grid,
 * GridForm, New, NewForm, Edit, EditForm and Delete configurations via RunAdjustment, then rebind
 * them to one parent invoice or payment. The Delete action does the real work: it un-applies one
 * payment or, for a zero-amount adjustment payment, removes all of that payment's applications and
 * the payment together in one transaction.
 */
namespace Galsanex.Platform.Application.Views
{
  using Galsanex.Common.Admin.Views;
  using Galsanex.Common.Lib;
  using Galsanex.Common.Lib.Validation;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using ACLib = Galsanex.Common.Lib.Application;
  
  /*************************
   * PaymentAppliedToInvoiceView.cs
   * The view implementation class for the PaymentAppliedToInvoice object
   * This is the main object controller and GUI descriptor
   * Here both the object view and form are described (names, display order, what data is displayed etc)
   ************************/
  public class PaymentAppliedToInvoiceView : CrudViewBaseSimple<PaymentAppliedToInvoice, PaymentAppliedToInvoice.Full, PaymentAppliedToInvoice.App, Data.tw_PaymentAppliedToInvoice, Guid>
  {
    /// <summary>The names of the states and actions this view's grid menus and toolbars point at.</summary>
    static class ContextMenu
    {
      /// <summary>
      /// Each member's ToString() is matched against PropertyName on context menu and toolbar
      /// items, and the For* members equal the names of state and action properties in this class
      /// (NewForInvoice, EditForPayment, DeleteForInvoice and so on). Renaming a member changes
      /// which items match, and with it which property a menu entry reaches.
      /// </summary>
      public enum NamesForAction { New, NewForInvoice, NewForPayment, Edit, EditForInvoice, EditForPayment, Delete, DeleteForInvoice, DeleteForPayment, SaveNewAndNew, SaveNewAndContinue }
    }

    public PaymentAppliedToInvoiceView()
      : base()
    {
    }

    #region GENERATED PROPERTIES
    /// <summary>
    /// Display text for the invoice side of the row. It appears in the portal forms and the
    /// AdjustGridForm column list.
    /// </summary>
    [DataField]
    [NiceName("Invoice Description")]
    public string InvoiceDescription { get; set; }

    [DataField]
    [NiceName("Authnet Status")]
    public string AuthnetPaymentStatus { get; set; }

    /// <summary>
    /// The status shown to the user is built from three flags rather than stored. Assigned values
    /// are dropped by the empty setter.
    /// </summary>
    [DataField]
    [NiceName("Status")]
    [DoNotEncode]
    public string PaymentStatus { 
      get {
      // The three flags come from the transform object under the keys PaymentPending,
      // PaymentDeclined and PaymentResolved; their local names differ from those keys.
      bool pendingResolved = GetFromTransformObject<bool>("PaymentPending");
      bool declinedResolved = GetFromTransformObject<bool>("PaymentDeclined");
      bool settled = GetFromTransformObject<bool>("PaymentResolved");
      // Starts from the Accepted markup, so a row with none of the flags set shows green Accepted.
      string declinedUnresolvedStyle = "<span style=\"color:#090;\">Accepted</span>";
      // Declined is checked before pending in both branches, so declined wins when both flags are
      // set. For example, settled=true and declined=true gives dark red "Declined (resolved)";
      // settled=false and only pending=true gives blue "Pending"; settled=false and declined=true
      // gives bold red "Declined (unresolved)".
      if (settled)
      {
        if (declinedResolved)
          declinedUnresolvedStyle = "<span style=\"color:#900;\">Declined (resolved)</span>";
        else if (pendingResolved)
          declinedUnresolvedStyle = "<span style=\"color:#009;\">Pending (resolved)</span>";
      }
      else
      {
        if (declinedResolved)
          declinedUnresolvedStyle = "<span style=\"color:#F00;\"><b>Declined (unresolved)</b></span>";
        else if (pendingResolved)
          declinedUnresolvedStyle = "<span style=\"color:#00F;\">Pending</span>";
      }
        // The result is an HTML span with an inline colour, not plain text. The property carries
        // DoNotEncode, and grids show it as a column in ChangeForInvoiceForm.
        return declinedUnresolvedStyle; }
      // The empty setter means anything bound back to PaymentStatus is thrown away, because the
      // getter always recomputes it.
      set {}
    }

    [DataField]
    [NiceName("Description")] 
    public string PaymentDescription { get; set; }

    [DataField]
    public bool IsARB { get; set; }
  
    /// <summary>
    /// Always true and read-only. It is sent to the client through the extra data fields added in
    /// AdjustGridForm.
    /// </summary>
    [DataField]
    public bool ShowDelete
    {
      get { return true; }
    }

    [DataField]
    [NiceName("Payment Date")]
    [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
    [Sortable]
    [Common.Lib.Application.ManagedDate]
    public string PaymentDate { get; set; }

    [DataField]
    public bool PaidInFull { get; set; }

    /// <summary>
    /// Portal grid of applications for one invoice. LayoutCommand points at the
    /// ForInvoicePortalForm property below, and rows come from App.GetByInvoiceID.
    /// </summary>
    public StateConfiguration ForInvoicePortal
    {
      get
      {
        var state = new StateConfiguration();
        state.Command = "ForInvoicePortal";

        state.LayoutCommand = "ForInvoicePortalForm";
        // Selection is required for this state, matching the view links that act on the selected
        // row.
        state.Selection = SelectionConfiguration.RequiredAndEnableOn();
        state.Method = MethodConfiguration.MethodInvoke(typeof(PaymentAppliedToInvoice.App), "GetByInvoiceID");
        return state;
      }
    }

    /// <summary>
    /// Same shape as ForInvoicePortal, but rows come from App.GetByPaymentID and the layout is
    /// ForPaymentPortalForm.
    /// </summary>
    public StateConfiguration ForPaymentPortal
    {
      get
      {
        var state = new StateConfiguration();
        state.Command = "ForPaymentPortal";

        state.LayoutCommand = "ForPaymentPortalForm";
        state.Selection = SelectionConfiguration.RequiredAndEnableOn();
        state.Method = MethodConfiguration.MethodInvoke(typeof(PaymentAppliedToInvoice.App), "GetByPaymentID");
        return state;
      }
    }

    /// <summary>
    /// Extends the base delete into an un-apply action. DeleteForInvoice and DeleteForPayment both
    /// start from this property, so they inherit its method and operating types.
    /// </summary>
    public override ActionConfiguration Delete
    {
      get
      {
        ActionConfiguration act = base.Delete;
        // The list may be null on the base action, so it is created before adding; otherwise Add
        // would throw.
        act.OperatingOnTypes = act.OperatingOnTypes ?? new List<Type>();
        act.OperatingOnTypes.Add(typeof(Invoice));
        act.OperatingOnTypes.Add(typeof(Donation));
        // Marks the action as changing data. AdjustGridForm sets ListenForDataChanges on the grid
        // layout.
        act.CausesDataChange = true;
        act.Label = LabelConfiguration.TextAndIconAndQtip("Un-Apply Payment", "tw-icon-deactivate", "If they payment is tied to a Family (Account), the payment will be unapplied from the Invoice (or Credit Memo) and added as a credit (or Debit) on the Family. Use 'Un-Apply To Family', for payments not tied to a family");
        // Two-step flow for zero-amount payments: the first call, without Confirmed, returns a
        // Confirm warning, and the client calls again with Confirmed set. Any other payment goes
        // straight to the single-record delete.
        act.Method = MethodConfiguration.LambdaMethod(p =>
          {
            var result = ValidationResultCollection.Success;

            // Both values are nullable so a missing parameter can be told apart from false or an
            // empty Guid.
            var confirmed = p.GetValueOr<bool?>("Confirmed");
            var pid = p.GetValueOr<Guid?>("PaymentAppliedToInvoiceID");

            // With no PaymentAppliedToInvoiceID the lambda does nothing and returns the initial
            // Success collection.
            if (pid.HasValue)
            {
              // Loads the application record and then its payment. The payment's Amount decides
              // which branch runs.
              var currentPaymentAppliedToInvoice = PaymentAppliedToInvoice.App.Get(pid.Value);
              var currentPayment = Payment.App.Get(currentPaymentAppliedToInvoice.PaymentID);

              // A zero amount means the payment only exists to tie credit memo adjustments
              // together. Removing one of its applications therefore removes all of them and the
              // payment itself.
              if (currentPayment.Amount == 0)  //This is a $0 adjustment payment added to the credit memo
              {
                // Fetches every application of the same payment, including the current one. A null
                // second argument is passed and PagedData is read from the result.
                var appliedToInvoices = PaymentAppliedToInvoice.App.GetByPaymentID(currentPayment.PaymentID, null).PagedData;
                // The count excludes the current row. With three applications for the payment the
                // prompt says it will also un-apply from 2 other invoices.
                if (!confirmed.HasValue)
                {
                  result.AddResult(new ValidationResult()
                  {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                    Message = string.Format("Are you sure you want to un-apply this payment? Because this is a $0 adjustment payment for a credit memo, it will also un-apply from {0} other invoices", appliedToInvoices.Count - 1)
                  });
                  return result;
                }
                // An explicit false ends the action without deleting, and the collection is
                // returned with an abort message.
                if (confirmed == false)
                {
                  result.Message = "Un-Apply Aborted";
                  return result;
                }
                // All deletes in this branch share one read-committed scope. Complete is reached
                // only when every step succeeded, so a failure partway means the scope is left
                // without being completed.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                  foreach (var appliedToInvoice in appliedToInvoices)
                  {
                    // Once one delete fails the remaining rows are skipped, because each step runs
                    // only while the collection is still successful. The true argument is passed
                    // as the confirmation flag on each delete.
                    if (result.WasSuccessful)
                      result += PaymentAppliedToInvoice.App.Delete(appliedToInvoice.PaymentAppliedToInvoiceID, true);
                  }
                  // The payment is deleted only after all of its applications are gone.
                  if (result.WasSuccessful)
                    result += Payment.App.Delete(currentPayment, true);
                  if (result.WasSuccessful)
                    scope.Complete();
                }
              }
              else
              {
                // For non-zero payments a single application is deleted. An unanswered Confirmed
                // is passed as false, leaving any confirmation handling to App.Delete.
                result += PaymentAppliedToInvoice.App.Delete(currentPaymentAppliedToInvoice, confirmed ?? false);
              }
            }
            // Returns the accumulated collection; += merges each delete's results into it.
            return result;
          });
        return act;
      }
    }

    /// <summary>
    /// Layout for the ForInvoicePortal state. Each row offers a View column that opens the payment
    /// through the ViewPaymentPortal link defined below.
    /// </summary>
    public LayoutConfiguration ForInvoicePortalForm
    {
      get
      {
        var form = new FormConfiguration();
        form.LayoutCommand = "ForInvoicePortalForm";
        form.DataFields = new List<string>() { "PaymentAppliedToInvoiceID", "InvoiceID", "PaymentID", "PaymentDate", "Amount", "PaymentStatus", "Note", "PaymentDescription", "InvoiceDescription" };
        form.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("") };
        form.Label = LabelConfiguration.TextOnly("Invoice(s) for this Payment");
        // Newest payments are shown first.
        form.InitialSort = new Common.Lib.Linq.SortBy() { PropertyName = "PaymentDate", Direction = Common.Lib.Linq.SortDirection.Descending };
        form.Items = new List<LayoutFieldConfiguration>()
        {
          new GridConfiguration()
          {
            // Checkmarks are hidden, and the ID columns have width 0 so their values stay in the
            // row data.
            HideCheckmarks = true,
            ColumnSetup = new List<GridColumnConfiguration>()
            {
              GridColumnConfiguration.Simple("ViewPaymentPortal", 50, "View"),
              GridColumnConfiguration.Simple("PaymentAppliedToInvoiceID", 0),
              GridColumnConfiguration.Simple("PaymentID", 0),
              GridColumnConfiguration.Simple("InvoiceID", 0),
              GridColumnConfiguration.Simple("PaymentDate", 50),
              GridColumnConfiguration.Simple("Amount", 50),
              GridColumnConfiguration.Simple("PaymentDescription", 100, "Description")
            },
          }
        };
        return form;
      }
    }

    /// <summary>
    /// Layout for the ForPaymentPortal state, listing the invoices that one payment is applied to.
    /// </summary>
    public LayoutConfiguration ForPaymentPortalForm
    {
      get
      {
        var form = new FormConfiguration();
        form.LayoutCommand = "ForPaymentPortalForm";
                form.DataFields = new List<string>() { "PaymentAppliedToInvoiceID", "InvoiceID", "PaymentID", "PaymentDate", "Amount", "PaymentStatus", "Note", "PaymentDescription", "InvoiceDescription", "PaymentDate" };
        form.Label = LabelConfiguration.TextOnly("Invoice(s) for this Payment");
        // The toolbar button and the grid double-click both go to ViewInvoicePortal, which opens
        // the invoice in its PortalView command.
        form.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("ViewInvoicePortal") };
        form.Items = new List<LayoutFieldConfiguration>()
        {
          new GridConfiguration()
          {
            DoubleClickPropertyName = "ViewInvoicePortal",
            HideCheckmarks = true,
            ColumnSetup = new List<GridColumnConfiguration>()
            {
              GridColumnConfiguration.Simple("PaymentAppliedToInvoiceID", 0),
              GridColumnConfiguration.Simple("PaymentID", 0),
              GridColumnConfiguration.Simple("InvoiceID", 0),
              GridColumnConfiguration.Simple("ViewInvoicePortal", 50, ""),
              GridColumnConfiguration.Simple("Amount", 50),
              GridColumnConfiguration.Simple("InvoiceDescription", 100, "Invoice Description")
            },
          }
        };
        return form;
      }
    }

    /// <summary>
    /// Opens PaymentView with the View command in a window for the selected row. It is used as a
    /// column in ForInvoicePortalForm.
    /// </summary>
    public ViewLinkConfiguration ViewPaymentPortal
    {
      get
      {
        var link = new Common.Admin.Views.ViewLinkConfiguration();
        link.ViewName = typeof(PaymentView);
        link.Command = "View";
        link.Launch = LaunchConfiguration.Window;
        link.Label = LabelConfiguration.TextAndIcon("View Payment", "tw-icon-quick-view");
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    /// <summary>
    /// Opens PaymentView with the EDIT command. AdjustGridForm puts it on the grid toolbar.
    /// </summary>
    public ViewLinkConfiguration EditPayment
    {
      get
      {
        var link = new Common.Admin.Views.ViewLinkConfiguration();
        link.ViewName = typeof(PaymentView);
        link.Command = "EDIT";
        link.Launch = LaunchConfiguration.Window;
        link.Label = LabelConfiguration.TextAndIcon("View Payment", "tw-icon-edit");
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    /// <summary>
    /// Opens InvoiceView with the PortalView command. It is used by ForPaymentPortalForm.
    /// </summary>
    public ViewLinkConfiguration ViewInvoicePortal
    {
      get
      {
        var link = new Common.Admin.Views.ViewLinkConfiguration();
        link.ViewName = typeof(InvoiceView);
        link.Command = "PortalView";
        link.Launch = LaunchConfiguration.Window;
        link.Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-edit");
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    /// <summary>
    /// Opens InvoiceView with the EDIT command. The grid forms use it as the double-click target.
    /// </summary>
    public ViewLinkConfiguration ViewInvoice
    {
      get
      {
        var link = new Common.Admin.Views.ViewLinkConfiguration();
        link.ViewName = typeof(InvoiceView);
        link.Command = "EDIT";
        link.Launch = LaunchConfiguration.Window;
        link.Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-edit");
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    /// <summary>
    /// Replaces the generated column list. The three ID columns get width 0, followed by date,
    /// amount, invoice description and a wide Note column.
    /// </summary>
    public override List<GridColumnConfiguration> OverrideGridColumns
    {
      get
      {
        return new List<GridColumnConfiguration>() {
       GridColumnConfiguration.Simple("PaymentAppliedToInvoiceID", width:0),
       GridColumnConfiguration.Simple("PaymentID", width:0),
       GridColumnConfiguration.Simple("InvoiceID", width:0),
              GridColumnConfiguration.Simple("PaymentDate", width:100),
              GridColumnConfiguration.Simple("Amount", width:120),
              GridColumnConfiguration.Simple("InvoiceDescription", width:200),
              GridColumnConfiguration.Simple("Note", width:500),
        };
      }
    }

    /// <summary>
    /// Changes the grid layout it is given: extra data fields, toolbar, double-click, sort and an
    /// explanatory note.
    /// </summary>
    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
      // These values are sent with each row even though there are no columns for them.
      layout.DataFields.AddRange(new[] { "IsARB", "PaidInFull", "IsPledge", "ShowDelete", "AuthnetPaymentStatus" });

      // Lets the grid react to data changes, such as those from the Delete action with
      // CausesDataChange set.
      layout.ListenForDataChanges = true;
      // Replaces the whole toolbar with just EditPayment and the Delete action, relabelled as
      // Un-Apply.
      layout.TopToolbar = new List<ToolbarItemConfiguration>()
      {
        ToolbarItemConfiguration.Action("EditPayment"),
        ToolbarItemConfiguration.Action("Delete").WithLabel(Common.Admin.Views.LabelConfiguration.TextAndIconAndQtip("Un-Apply", "tw-icon-diamond", "Un apply this payment from the invoice. Only works if the payment is tied to a Family. It will then appear as unapplied credit for that family."))
      };

      // GetFirstGrid can return null, so the double-click is set only when the layout contains a
      // grid.
      var firstGrid = (layout.Items.GetFirstGrid());
      if (firstGrid != null)
      {
        firstGrid.DoubleClickPropertyName = "ViewInvoice";
      }
      // Overrides any earlier sort with PaymentDate descending.
      layout.InitialSort = new Common.Lib.Linq.SortBy() { PropertyName = "PaymentDate", Direction = Common.Lib.Linq.SortDirection.Descending };
      // Appends a static HTML note below the grid describing which payments can be adjusted from
      // here.
      layout.Items.Add(FieldConfiguration.TemplateField("<p class='tw-assessment-note alert alert-info'><span class='text-danger'>Important:</span> Payment adjustments on the table above can only be made on invoices associated with non-donation transactions (e.g., application fees, contract fees, etc.) that were not processed via authorize.net OR donation <strong>pledges</strong> where none of the payments have been made via authorize.net. The table above cannot be used to make adjustments to payments for one-time gifts, pledges paid via authorize.net, or recurring gift installments. If you do not see a 'View' or 'Edit' button here then that means the donation associated with this invoice cannot be adjusted from here because it is either:<br /><br />(A) a <strong>one-time gift</strong>, which is considered paid in full at the time it is logged so its payments cannot be adjusted; if you need to make adjustments to a one-time gift donation that was not processed by Authorize.net, you must DELETE the donation itself and RE-ENTER it from scratch (hint: it may help to select 'Log a past gift' when you re-enter the donation). Be very careful when deleting one-time gifts! Make sure the gift was not paid by Authorize.net, if you delete a gift paid by Authorize.net you will have sync issues between JalmeVo and Authorize.net. Contact support@helpdesk.example if you are unsure.<br />(B) a <strong>pledge</strong> where at least one of the installments was paid via Authorize.net; editing payments for these pledges may cause sync issues between JalmeVo and authorize.net so you must contact support@helpdesk.example for further assistance<br />(C) a <strong>recurring gift installment</strong>, which is considered paid in full at the time it is logged so its payments cannot be adjusted; please contact support@helpdesk.example for further assistance with adjusting recurring gift installment payments</p>"));

      return layout;
    }

    /// <summary>
    /// Invoice and amount are removed from the edit form, so only the remaining fields such as Note
    /// can be changed after creation.
    /// </summary>
    public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
    {
      layout.Items.RemoveBy("InvoiceID");
      layout.Items.RemoveBy("Amount");

      return layout;
    }

    /// <summary>
    /// Data fields sent with the new form: the ID, both foreign keys, the invoice description,
    /// amount and note.
    /// </summary>
    public override List<string> OverrideNewFormDataFields
    {
      get
      {
        return new List<string>()
        {
          "PaymentAppliedToInvoiceID",
          "InvoiceID", 
          "InvoiceDescription",
          "PaymentID", 
          "Amount", 
          "Note",
        };
      }
    }

    #endregion

    #region ADVANCED ADJUSTMENT POINTS
    /// <summary>
    /// Method for adjusting the ForPayment GridState.
    /// </summary>
    public LayoutConfiguration ChangeForPaymentForm(LayoutConfiguration layout)
    {
      // Assumes the layout contains a grid, and puts an InvoiceTitle column first in it.
      var fartGrid = layout.Items.GetFirstGrid();
      // Index 0 makes the invoice title the first column, and InvoiceTitle is also added to
      // DataFields so the column has data.
      fartGrid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("InvoiceTitle", width: 150));
      fartGrid.DoubleClickPropertyName = "ViewInvoice";
      layout.DataFields.Add("InvoiceTitle");
      return layout;
    }

    /// <summary>
    /// Method for adjusting the ForInvoice GridState.
    /// </summary>
    public LayoutConfiguration ChangeForInvoiceForm(LayoutConfiguration layout)
    {
      // Both fields are added to DataFields before their columns are added, so the new columns
      // receive values.
      layout.DataFields.Add("PaymentDescription");
      layout.DataFields.Add("PaymentStatus");
      var fart = layout.Items.GetFirstGrid();
      fart.DoubleClickPropertyName = "ViewInvoice";
      // Removes the grid's context menu entirely in this layout.
      fart.ContextMenu = null;
      fart.ColumnSetup.Add(GridColumnConfiguration.Simple("PaymentDescription", width: 200) );
      // After these steps the column order is PaymentStatus, the existing columns, then
      // PaymentDescription and AuthnetPaymentStatus.
      fart.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("PaymentStatus", width: 100));
      fart.ColumnSetup.Add(GridColumnConfiguration.Simple("AuthnetPaymentStatus", width: 100));
      return layout;
    }

    /// <summary>
    /// Method for adjusting the ForInvoice GridState.
    /// </summary>
    public StateConfiguration ChangeForInvoice(StateConfiguration state)
    {
      // Adds Payment to the state's operating types, creating the list first when it is null.
      state.OperatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
      state.OperatingOnTypes.Add(typeof(Payment));
      return state;
    }

    #endregion

    #region DATA FIELDS

    /// <summary>
    /// Primary key, filled with a new Guid when a record is created. It is hidden and disabled, so
    /// users never type it.
    /// </summary>
    [ACLib.PrimaryKey]
    [ACLib.NewValue(ACLib.NewValue.SpecialValue.NewGuid)]
    [ACLib.IsRequired]
    [NiceName("Payment Applied To Invoice")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public virtual Guid PaymentAppliedToInvoiceID { get; set; }

    /// <summary>
    /// Required link to an invoice, picked from a remotely loaded invoice picklist. The foreign key
    /// attribute names InvoiceNumber, InvoiceTitle and Invoice for the related record.
    /// </summary>
    [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Remote)]
    [ACLib.ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
    [ACLib.IsRequired]
    [NiceName("Invoice")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid InvoiceID { get; set; }

    /// <summary>
    /// Display title of the linked invoice. It is searchable and is the default grid sort column in
    /// GridInitialSort.
    /// </summary>
    [DataField]
    [Sortable]
    [Searchable]
    [NiceName("Invoice")]
    public string InvoiceTitle { get; set; }

    /// <summary>
    /// Required link to a payment through a remote payment picklist, mirroring InvoiceID.
    /// </summary>
    [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Remote)]
    [ACLib.ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
    [ACLib.IsRequired]
    [NiceName("Payment")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid PaymentID { get; set; }

    [DataField]
    [Sortable]
    [Searchable]
    [NiceName("Payment")]
    public string PaymentTitle { get; set; }

    /// <summary>
    /// Required amount, rendered in grids through the money template.
    /// </summary>
    [ACLib.IsRequired]
    [NiceName("Amount")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
    public virtual decimal Amount { get; set; }

    /// <summary>
    /// Optional note of up to 200 characters. New records start with an empty string rather than
    /// null.
    /// </summary>
    [NiceName("Note")]
    [Sortable]
    [DataField]
    [ACLib.StringLength(200)]
    [Searchable]
    [ACLib.NewValue("")]
    public virtual string Note { get; set; }

    /// <summary>
    /// Set to the current time on creation and disabled on forms. Modified below is set the same
    /// way.
    /// </summary>
    [ACLib.IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [ACLib.NewValue(ACLib.NewValue.SpecialValue.Now)]
    [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
    public virtual DateTime Created { get; set; }

    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? CreatedBy { get; set; }

    [ACLib.IsRequired]
    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [ACLib.NewValue(ACLib.NewValue.SpecialValue.Now)]
    [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
    public virtual DateTime Modified { get; set; }

    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    #endregion

    /// <summary>
    /// Builds the edit form's extra fields from the new form's extras, then adds audit and title
    /// fields.
    /// </summary>
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // NewFormAdditionalDataFields holds only PaymentAppliedToInvoiceID, so the finished array
        // has seven entries.
        var fartyDogs = NewFormAdditionalDataFields;
        List<string> list = fartyDogs.ToList();
        // Each Contains check keeps the list free of duplicates if the new-form extras already
        // hold one of these names.
        if (!list.Contains("Created"))
          list.Add("Created");
        if (!list.Contains("CreatedBy"))
          list.Add("CreatedBy");
        if (!list.Contains("Modified"))
          list.Add("Modified");
        if (!list.Contains("ModifiedBy"))
          list.Add("ModifiedBy");

        if (!list.Contains("InvoiceTitle"))
          list.Add("InvoiceTitle");
        if (!list.Contains("PaymentTitle"))
          list.Add("PaymentTitle");
        fartyDogs = list.ToArray<string>();
        return fartyDogs;
      }
    }

    public override string NewFormTitle { get { return "Add Payment Applied To Invoice"; } }


    /// <summary>
    /// The new form asks for invoice, payment, amount and note; the ID is sent as an extra data
    /// field instead.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        return new List<LayoutFieldConfiguration>()
      {
        FieldConfiguration.Auto("InvoiceID"),
        FieldConfiguration.Auto("PaymentID"),
        FieldConfiguration.Auto("Amount"),
        FieldConfiguration.Auto("Note"),
    };
      }
    }


    /// <summary>
    /// Only the primary key travels as an extra field on the new form. EditFormAdditionalDataFields
    /// builds on this list.
    /// </summary>
    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        return new string[]
      { 
          "PaymentAppliedToInvoiceID",
      };
      }
    }

    #region GRID AND FORM ADJUSTERS

    /// <summary>
    /// Grid state for the applications belonging to one invoice. It starts from the adjusted base
    /// Grid state and is then rebound.
    /// </summary>
    public virtual StateConfiguration ForInvoice
    {
      get
      {
        // RunAdjustment on the base Grid state gives the starting state, so changes here build on
        // the normal grid.
        var state = base.RunAdjustment(this.Grid);

        state.Command = "FORINVOICE";
        state.LayoutCommand = "FORINVOICEFORM";
        // Used to change the source of the grid data.
        state.Method = MethodConfiguration.MethodInvoke(typeof(PaymentAppliedToInvoice.App), "GetByInvoiceID");
        // Names the row property compared with the parent invoice, so the grid is tied to that
        // invoice through InvoiceID.
        state.OperatingOnTypeMatchPropertyName = "InvoiceID";

        return state;
      }
    }

    /// <summary>
    /// Grid layout for the ForInvoice state, derived from the base GridForm.
    /// </summary>
    public virtual LayoutConfiguration ForInvoiceForm
    {
      get
      {
        var layout = base.RunAdjustment(this.GridForm);

        layout.LayoutCommand = "FORINVOICEFORM";
        //This command will remove the 'InvoiceTitle' field, which isn't helpful if for an Invoice detail
        layout.Items.ChangeBy(
          a => a is GridConfiguration,
                 a =>
                 {
                   // Every grid item in the layout is changed this way, not only the first one.
                   var gridConfig = a as GridConfiguration;
                   gridConfig.ColumnSetup.RemoveBy("InvoiceTitle");
                   // The Delete menu item is renamed to DeleteForInvoice so it runs the
                   // invoice-scoped action, and its title becomes Remove.
                   gridConfig.ContextMenu.ChangeBy(
                     x => x.PropertyName == ContextMenu.NamesForAction.Delete.ToString(),
                     x =>
                     {
                       x.PropertyName = ContextMenu.NamesForAction.DeleteForInvoice.ToString();
                       x.Title = "Remove";
                       return x;
                     });
                   // Double-click opens the invoice-scoped edit state instead of the generic one.
                   gridConfig.DoubleClickPropertyName = ContextMenu.NamesForAction.EditForInvoice.ToString();
                   // Inserts the EditForInvoice item right after the Edit item. It has a different
                   // PropertyName, so the retitle step that follows leaves it alone.
                   gridConfig.ContextMenu.InsertAfter(
                   x => x.PropertyName == ContextMenu.NamesForAction.Edit.ToString(),
                   new ContextMenuConfiguration() { PropertyName = ContextMenu.NamesForAction.EditForInvoice.ToString(), Title = "Edit " });
                   // Only the original Edit item gets the "Edit Relationship to " title.
                   gridConfig.ContextMenu.ChangeBy(
                   x => x.PropertyName == ContextMenu.NamesForAction.Edit.ToString(),
                   x =>
                   {
                     x.Title = "Edit Relationship to ";
                     return x;
                   });

                   return gridConfig;
                 });
        // The New button is redirected to NewForInvoice, so records created here use the
        // invoice-scoped new form.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.New.ToString(), ContextMenu.NamesForAction.NewForInvoice.ToString());

        // AdjustGridSort runs only when no sort came from the base layout, so an existing sort is
        // kept.
        if (layout.InitialSort == null)
          AdjustGridSort(layout);

        // The Delete toolbar button is redirected to DeleteForInvoice, matching the menu change
        // above.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.Delete.ToString(), ContextMenu.NamesForAction.DeleteForInvoice.ToString());

        layout.Label = Common.Admin.Views.LabelConfiguration.TextOnly(GridLabelText);
        // The Tree button is removed only when a bottom toolbar exists; there is no null check
        // beyond this one.
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        // Focus is recomputed because columns and items were changed above.
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Header text for the invoice-scoped new form. The InvoiceNumber placeholder is filled from
    /// the __view context, and NewForInvoiceForm inserts it by this property's name.
    /// </summary>
    [TemplateField]
    public string NewForInvoiceTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Payment Applied To Invoice to Invoice <b>{{#with __view}}{{InvoiceNumber}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state for adding an application under one invoice. Its LayoutCommand names the
    /// NewForInvoiceForm property.
    /// </summary>
    public virtual StateConfiguration NewForInvoice
    {
      get
      {
        var state = base.RunAdjustment(this.New);

        state.Command = "NEWFORINVOICE";
        state.LayoutCommand = "NEWFORINVOICEFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

        return state;
      }
    }

    /// <summary>
    /// New form used under an invoice, derived from the base NewForm.
    /// </summary>
    public virtual LayoutConfiguration NewForInvoiceForm
    {
      get
      {
        var layout = base.RunAdjustment(this.NewForm);

        ParameterMap map = new ParameterMap("PaymentAppliedToInvoiceTitle", "PaymentAppliedToInvoiceTitle");

        layout.LayoutCommand = "NEWFORINVOICEFORM";

        //This command will remove the 'InvoiceID' field from the New popup form since it will have been set contextually.
        layout.Items.RemoveBy("InvoiceID");

        // Label.Text is assigned directly, so the base NewForm must already have a Label.
        layout.Label.Text = "Add Payment Applied To Invoice to Invoice";

        // The template header goes first, above the fieldset built next.
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForInvoiceTemplate"));
        //StateName of the Find an existing... dialog button
        layout.Items.ReplaceBy(
         x => x.PropertyName == "PaymentAppliedToInvoiceID",
     new FieldSetConfiguration()
     {
       Label = LabelConfiguration.TextOnly("Find an existing Payment Applied To Invoice or create a new one..."),
       Layout = FieldSetLayout.OneColumnStacked,
       Items = new List<LayoutFieldConfiguration>()
       {
         FieldConfiguration.Auto("PaymentAppliedToInvoiceID").WithSize(SizeConfiguration.Anchor95),
       }});
        // The save-and-continue button becomes save-and-new, and Enter triggers it, so several
        // applications can be added in a row.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.SaveNewAndContinue.ToString(), ContextMenu.NamesForAction.SaveNewAndNew.ToString());
        layout.TopToolbar.SetEnter(ContextMenu.NamesForAction.SaveNewAndNew.ToString());
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Edit state for an application under an invoice. Its LayoutCommand names EditForInvoiceForm.
    /// </summary>
    public virtual StateConfiguration EditForInvoice
    {
      get
      {
        var state = base.RunAdjustment(this.Edit);

        state.Command = "EDITFORINVOICE";
        state.LayoutCommand = "EDITFORINVOICEFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

        return state;
      }
    }

    /// <summary>
    /// Edit form under an invoice, derived from the base EditForm.
    /// </summary>
    public virtual LayoutConfiguration EditForInvoiceForm
    {
      get
      {
        var layout = base.RunAdjustment(this.EditForm);

        layout.LayoutCommand = "EDITFORINVOICEFORM";

        //This command will remove the 'InvoiceID' field from the Edit popup form since it will have been set contextually.
        layout.Items.RemoveBy("InvoiceID");

        //Since the previous Remove command may remove the focusable field auto-calculated by framework the following line makes sure
        //some acceptable field is focusable
        MarkFirstFocusField(layout.Items);

        return layout;
      }
    }

    /// <summary>
    /// Invoice-scoped delete. It starts from the overridden Delete above, so it keeps the un-apply
    /// lambda and operating types.
    /// </summary>
    public virtual ActionConfiguration DeleteForInvoice
    {
      get
      {
        var act = base.RunAdjustment(this.Delete);

        act.Command = "DELETEFORINVOICE";
        // Replaces only the label text, so the icon and tooltip set in Delete remain.
        act.Label.Text = "Remove";

        return act;
      }
    }

    /// <summary>
    /// The ForPayment shows list of items (or even full forms) when the context was this object's parent
    /// </summary>
    public virtual StateConfiguration ForPayment
    {
      get
      {
        // Grid state for applications of one payment, built like ForInvoice. Rows come from
        // App.GetByPaymentID.
        var state = base.RunAdjustment(this.Grid);

        state.Command = "FORPAYMENT";
        state.LayoutCommand = "FORPAYMENTFORM";
        // Used to change the source of the grid data.
        state.Method = MethodConfiguration.MethodInvoke(typeof(PaymentAppliedToInvoice.App), "GetByPaymentID");
        // Ties the grid to the parent payment through the row's PaymentID.
        state.OperatingOnTypeMatchPropertyName = "PaymentID";

        return state;
      }
    }

    /// <summary>
    /// In general the ForPaymentForm view of the object is the layout (fields, field positions, lengths, labels etc) of
    /// the GridState above.
    /// </summary>
    public virtual LayoutConfiguration ForPaymentForm
    {
      get
      {
        // Same changes as ForInvoiceForm with payment names: the PaymentTitle column is dropped
        // and the menu, double-click and toolbar go to the ForPayment actions.
        var layout = base.RunAdjustment(this.GridForm);

        layout.LayoutCommand = "FORPAYMENTFORM";

        //This command will remove the 'PaymentTitle' field, which isn't helpful if for an Payment detail
        layout.Items.ChangeBy(
        a => a is GridConfiguration, 
        a => { 
          var gridConfig = a as GridConfiguration; 
          // Each grid item in the layout is changed this way. Delete becomes DeleteForPayment
          // titled Remove.
          gridConfig.ColumnSetup.RemoveBy("PaymentTitle");
          gridConfig.ContextMenu.ChangeBy(
            x => x.PropertyName == ContextMenu.NamesForAction.Delete.ToString(),
            x =>
            {
              x.PropertyName = ContextMenu.NamesForAction.DeleteForPayment.ToString();
              x.Title = "Remove";
              return x;
            });
          // Double-click opens EditForPayment, which is also inserted after Edit before Edit is
          // retitled.
          gridConfig.DoubleClickPropertyName = ContextMenu.NamesForAction.EditForPayment.ToString();
          gridConfig.ContextMenu.InsertAfter(
            x => x.PropertyName == ContextMenu.NamesForAction.Edit.ToString(), 
            new ContextMenuConfiguration() { PropertyName = ContextMenu.NamesForAction.EditForPayment.ToString(), Title = "Edit " });
          gridConfig.ContextMenu.ChangeBy(
            x => x.PropertyName == ContextMenu.NamesForAction.Edit.ToString(), 
            x =>
            {
              x.Title = "Edit Relationship to ";
              return x;
            });
          return gridConfig; 
        });
        // The New button points to NewForPayment so new rows use the payment-scoped form.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.New.ToString(), ContextMenu.NamesForAction.NewForPayment.ToString());

        if (layout.InitialSort == null)
          AdjustGridSort(layout);

        // The Delete toolbar button goes to DeleteForPayment, matching the context menu.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.Delete.ToString(), ContextMenu.NamesForAction.DeleteForPayment.ToString());

        layout.Label = Common.Admin.Views.LabelConfiguration.TextOnly(GridLabelText);
        if (layout.BottomToolbar != null)
          layout.BottomToolbar.RemoveBy("Tree");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    /// <summary>
    /// Header for the payment-scoped new form. It shows PaymentType from the __view context.
    /// </summary>
    [TemplateField]
    public string NewForPaymentTemplate
    {
      get
      {
        return "<div class='tw-info-header'>Add Payment Applied To Invoice to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";
      }
    }

    /// <summary>
    /// New state under a payment. Its LayoutCommand names NewForPaymentForm.
    /// </summary>
    public virtual StateConfiguration NewForPayment
    {
      get
      {
        var state = base.RunAdjustment(this.New);

        state.Command = "NEWFORPAYMENT";
        state.LayoutCommand = "NEWFORPAYMENTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

        return state;
      }
    }

    public virtual LayoutConfiguration NewForPaymentForm
    {
      get
      {
        // Built like NewForInvoiceForm, but PaymentID is removed instead of InvoiceID.
        var layout = base.RunAdjustment(this.NewForm);

        ParameterMap map = new ParameterMap("PaymentAppliedToInvoiceTitle", "PaymentAppliedToInvoiceTitle");

        layout.LayoutCommand = "NEWFORPAYMENTFORM";

        //This command will remove the 'PaymentID' field from the New popup form since it will have been set contextually.
        layout.Items.RemoveBy("PaymentID");

        layout.Label.Text = "Add Payment Applied To Invoice to Payment";

        // The template header goes at the top, before the PaymentAppliedToInvoiceID field is
        // wrapped in its fieldset.
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
        //StateName of the Find an existing... dialog button
        layout.Items.ReplaceBy(
         x => x.PropertyName == "PaymentAppliedToInvoiceID",
     new FieldSetConfiguration()
     {
       Label = LabelConfiguration.TextOnly("Find an existing Payment Applied To Invoice or create a new one..."),
       Layout = FieldSetLayout.OneColumnStacked,
       Items = new List<LayoutFieldConfiguration>()
       {
         FieldConfiguration.Auto("PaymentAppliedToInvoiceID").WithSize(SizeConfiguration.Anchor95),
       }});
        // Save-and-new replaces save-and-continue and becomes the Enter action.
        layout.TopToolbar.ChangePropertyName(ContextMenu.NamesForAction.SaveNewAndContinue.ToString(), ContextMenu.NamesForAction.SaveNewAndNew.ToString());
        layout.TopToolbar.SetEnter(ContextMenu.NamesForAction.SaveNewAndNew.ToString());
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
      }
    }

    public virtual StateConfiguration EditForPayment
    {
      get
      {
        // Edit state under a payment, pointing at EditForPaymentForm.
        var state = base.RunAdjustment(this.Edit);

        state.Command = "EDITFORPAYMENT";
        state.LayoutCommand = "EDITFORPAYMENTFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

        return state;
      }
    }

    public virtual LayoutConfiguration EditForPaymentForm
    {
      get
      {
        // Edit form under a payment, with PaymentID removed; focus is then re-marked.
        var layout = base.RunAdjustment(this.EditForm);

        layout.LayoutCommand = "EDITFORPAYMENTFORM";

        //This command will remove the 'PaymentID' field from the Edit popup form since it will have been set contextually.
        layout.Items.RemoveBy("PaymentID");

        //Since the previous Remove command may remove the focusable field auto-calculated by framework the following line makes sure
        //some acceptable field is focusable
        MarkFirstFocusField(layout.Items);

        return layout;
      }
    }

    public virtual ActionConfiguration DeleteForPayment
    {
      get
      {
        // Payment-scoped delete built from the overridden Delete. It keeps the un-apply lambda,
        // with command DELETEFORPAYMENT and label text Remove.
        var act = base.RunAdjustment(this.Delete);

        act.Command = "DELETEFORPAYMENT";
        act.Label.Text = "Remove";

        return act;
      }
    }

    #endregion

    #region GRID PROPERTIES

    /// <summary>
    /// Default grid columns: the ID and both foreign key columns have width 0, and titles, amount
    /// and note are 120 wide.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns
    {get  { var cols = new FastColumnList();  cols.Add("PaymentAppliedToInvoiceID", 0); cols.Add("InvoiceTitle", 120); cols.Add("InvoiceID", 0); cols.Add("PaymentTitle", 120); cols.Add("PaymentID", 0); cols.Add("Amount", 120); cols.Add("Note", 120); return cols; }}
    /// <summary>
    /// Label text; ForInvoiceForm and ForPaymentForm also use it for their grid labels.
    /// </summary>
    public override string GridLabelText{ get { return "Payment Applied To Invoices";}}
    /// <summary>
    /// Default sort is invoice title ascending.
    /// </summary>
    public override Common.Lib.Linq.SortBy GridInitialSort { get { return new Common.Lib.Linq.SortBy{ PropertyName = "InvoiceTitle", Direction = Common.Lib.Linq.SortDirection.Ascending }; } }

    #endregion

    #region FORM PROPERTIES

    public override string EditFormTitle{ get { return "Edit Payment Applied To Invoice";}}
    /// <summary>
    /// The edit form reuses the new-form items and then adds a modifiable fieldset for the primary
    /// key.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      { 
        // OverrideNewFormItems is used when set; otherwise NewFormFields goes through
        // AdjustNewFormItems.
        var newFormItems = (OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields)); 
        newFormItems.Add(GetModifiableFieldset("PaymentAppliedToInvoiceID"));
        return newFormItems;
      }
    }

    #endregion
  }
}

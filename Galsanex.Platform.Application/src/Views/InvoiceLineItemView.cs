/*
 * Defines the admin view for invoice line items on a CRUD view base. Each public
 * StateConfiguration, ActionConfiguration or LayoutConfiguration property builds a fresh
 * configuration whenever it is read, pairing a command string with a layout command string that
 * names another property in this class. The informational grid lists one invoice's items through
 * GetByInvoiceID. From that grid, InformationalEdit and EditAmount load a single item by
 * InvoiceLineItemID into their forms, and those forms' toolbars call InformationalSave or
 * SaveAmount to write changes back through InvoiceLineItem.App. Several forms attach a reaction
 * that sets TotalAmount to Quantity times Rate, and the For-type region derives parent-scoped
 * grid, new, edit and delete commands from the base ones through RunAdjustment.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to the InvoiceLineItem model, its Full and App forms,
    /// the tw_InvoiceLineItem data row and a Guid key. Layouts refer to fields through nameof on
    /// this class's properties, so renaming a property also renames the field every form binds to.
    /// </summary>
    public class InvoiceLineItemView : CrudViewBaseSimple<InvoiceLineItem, InvoiceLineItem.Full, InvoiceLineItem.App, Data.tw_InvoiceLineItem, System.Guid>
    {
        /// <summary>
        /// Per-row flag read by the data-aware rules on the EditAmount and Delete toolbar items in
        /// InformationalGridForm. It is listed in that form's DataFields so the rules can see its
        /// value for the selected row.
        /// </summary>
        [DataField]
        public bool HasPayments { get; set; }
        /// <summary>
        /// Picklist-backed type that only ChangeNewForInvoiceForm places on a form, adding it both
        /// to DataFields and to the item list.
        /// </summary>
        [DataField]
        [NiceName("Line Item Type")]
        [PicklistField(PicklistName = typeof(InvoiceLineItemTypePickList), Mode = PicklistMode.E)]
        public string LineItemType { get; set; }
        /// <summary>
        /// Opens EditAmountForm for the selected row. The lambda pulls InvoiceLineItemID from the
        /// request parameters and returns the item as loaded by App.Get. When the id is absent it
        /// throws, so the form is never opened without a record id.
        /// </summary>
        public StateConfiguration EditAmount
        {
            get
            {
                StateConfiguration conf = new StateConfiguration();
                conf.Command = "EditAmount";
                conf.LayoutCommand = "EditAmountForm";
                conf.Label = LabelConfiguration.TextAndIcon("Change Amount", "tw-icon-edit-relation");
                conf.Selection = SelectionConfiguration.RequiredAndEnableOn();
                conf.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var id = p.GetValueOr<Guid?>("InvoiceLineItemID", null);
                    if (!id.HasValue) throw new Exception("Unable to find invoice line item record");

                    var result = InvoiceLineItem.App.Get(id.Value);
                    return result;
                });

                return conf;
            }
        }
        /// <summary>
        /// Uses the same selection rule as EditAmount but has no lambda. The parameter map ties the
        /// request's InvoiceLineItemID to the PrimaryKeyID parameter name, and MethodInvoke calls
        /// App.Get by name. The layout command string matches the InformationalEditFrom property
        /// below, spelled the same way, so the two must be kept in step.
        /// </summary>
        public StateConfiguration InformationalEdit
        {
            get
            {
                StateConfiguration x = new StateConfiguration();
                x.Command = "InformationalEdit";
                x.LayoutCommand = "InformationalEditFrom";
                x.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                x.Selection = SelectionConfiguration.RequiredAndEnableOn();
                x.ParameterMapping = new ParameterMap("InvoiceLineItemID", "PrimaryKeyID");
                x.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItem.App), nameof(InvoiceLineItem.App.Get));
                return x;
            }
        }
        /// <summary>
        /// Backs InformationalGridForm and sets no selection rule. It needs an InvoiceID parameter
        /// from whatever opens the grid and throws without one. The query modifiers taken from the
        /// same parameters are passed through to GetByInvoiceID, so the grid's query options reach
        /// the data call.
        /// </summary>
        public StateConfiguration InformationalGrid
        {
            get
            {
                StateConfiguration x = new StateConfiguration();
                x.Command = "InformationalGrid";
                x.LayoutCommand = "InformationalGridForm";
                x.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var id = p.GetValueOr<Guid?>("InvoiceID", null);
                    if (!id.HasValue) throw new Exception("Unable to find invoice record");
                    var qm = p.GetQueryModifiers();
                    var result = InvoiceLineItem.App.GetByInvoiceID(id.Value, qm);
                    return result;
                });
                return x;
            }
        }

        /// <summary>
        /// Lazily loads the Invoice that owns the InvoiceLineItem held in TransformObject and
        /// caches it in _transform_invoice for the life of this view instance. When TransformObject
        /// is not an InvoiceLineItem, or Get yields null, nothing is cached and the lookup runs
        /// again on the next read.
        /// </summary>
        private Invoice TransformInvoice
        {
            get
            {
                if (_transform_invoice == null)
                {
                    var o = TransformObject as Galsanex.Platform.Application.InvoiceLineItem;
                    if (o != null)
                    {
                        var ili = Invoice.App.Get(o.InvoiceID);
                        _transform_invoice = ili;
                    }
                }
                return _transform_invoice;
            }
        }

        /// <summary>
        /// Cache behind TransformInvoice. Null means the invoice has not been loaded yet or the
        /// last lookup found nothing.
        /// </summary>
        private Invoice _transform_invoice = null;


        /// <summary>
        /// Writes the Quantity, Rate and TotalAmount edited in EditAmountForm. The item is reloaded
        /// by id, and each of the three values is copied onto it only when its parameter is
        /// present. The whole object then goes to Update, so fields that are not on the form keep
        /// their stored values. TotalAmount is stored exactly as posted and is not recomputed here
        /// from Quantity and Rate; it depends on the form's reaction or on the user's entry.
        /// </summary>
        public ActionConfiguration SaveAmount
        {
            get
            {
                ActionConfiguration conf = new ActionConfiguration();
                conf.Command = "SaveAmount";
                conf.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose");
                conf.CausesDataChange = true;
                conf.Close = true;
                conf.ResetDirty = true;
                conf.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Listing Invoice marks invoice views as affected by this change, in the way the
                // Save override's summary describes.
                conf.OperatingOnTypes = new List<Type>() { typeof(Invoice) };

                conf.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var id = p.GetValueOr<Guid?>("InvoiceLineItemID", null);
                    if (!id.HasValue) throw new Exception("Could not find invoice record");

                    InvoiceLineItem invoicedetail = InvoiceLineItem.App.Get(id.Value);
                    ParameterDictionary PDF = new ParameterDictionary();

                    // Example: posting Rate 12.5 and Quantity 4 with no TotalAmount parameter sets
                    // Rate and Quantity to 12.5 and 4 and leaves the stored TotalAmount as it was.
                    var _Rate = p.GetValueOr<decimal?>("Rate", null);
                    if (_Rate.HasValue)
                    {
                        invoicedetail.Rate = _Rate.Value;
                    }

                    var _Quantity = p.GetValueOr<decimal?>("Quantity", null);
                    if (_Quantity.HasValue)
                    {
                        invoicedetail.Quantity = _Quantity.Value;
                    }

                    var _totalamount = p.GetValueOr<decimal?>("TotalAmount", null);
                    if (_totalamount.HasValue)
                    {
                        invoicedetail.TotalAmount = _totalamount.Value;
                    }
                    var result = InvoiceLineItem.App.Update(invoicedetail);
                    return result;
                });

                return conf;
            }
        }
        /// <summary>
        /// Saves only the descriptive fields from InformationalEditFrom. Unlike SaveAmount, it does
        /// not reload the item. It gathers the supplied values in a ParameterDictionary keyed by
        /// the model's property names and passes the id and that dictionary to the Update overload,
        /// so only those keys are sent.
        /// </summary>
        public ActionConfiguration InformationalSave
        {
            get
            {
                ActionConfiguration conf = new ActionConfiguration();
                conf.Command = "InformationalSave";
                conf.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose");
                conf.CausesDataChange = true;
                conf.Close = true;
                conf.ResetDirty = true;
                conf.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                conf.OperatingOnTypes = new List<Type>() { typeof(Invoice) };

                conf.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var id = p.GetValueOr<Guid?>("InvoiceLineItemID", null);
                    if (!id.HasValue) throw new Exception("Could not find invoice record");

                    ParameterDictionary PDF = new ParameterDictionary();

                    // Any non-null Description is sent. A missing one leaves the description out
                    // of the dictionary.
                    var _description = p.GetValueOr<string>("Description", null);
                    if (_description != null)
                    {
                        PDF[nameof(InvoiceLineItem.Description)] = _description;
                    }

                    // Each id is added only when it has a value, so a request without
                    // AccountingClassID does not put a null class into the update.
                    var _accountingItemID = p.GetValueOr<Guid?>("AccountingItemID", null);
                    if (_accountingItemID.HasValue)
                    {
                        PDF[nameof(InvoiceLineItem.AccountingItemID)] = _accountingItemID;
                    }

                    var _accountingClassID = p.GetValueOr<Guid?>("AccountingClassID", null);
                    if (_accountingClassID.HasValue)
                    {
                        PDF[nameof(InvoiceLineItem.AccountingClassID)] = _accountingClassID;
                    }


                    var result = InvoiceLineItem.App.Update(id.Value, PDF);
                    return result;
                });

                return conf;
            }
        }

        /// <summary>
        /// You won't need to do anything to the Save command normally. 
        /// This override is in place so that you can set the OperatingOnTypes and 
        /// CausesDataChange properties and have them affect the GridForm Grid. If 
        /// these properties aren't set then the state transition server operation doesn't 
        /// know that a given state causes data to change or that the state pertains 
        /// to a given view type (and therefore what to look for as an id etc.)
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                // For all CRUD functions you might just need the side-effect of setting one 
                // or both of the OperatingOnTypes and CausesDataChange configuration 
                // properties. Use this override technique for these "just setting a property" 
                // situations.
                var config = base.Save;
                config.CausesDataChange = true;
                // Assigns a new list rather than appending to the base one, so Invoice is the only
                // type this Save reports.
                config.OperatingOnTypes = new List<Type> { typeof(Invoice) };
                return config;
            }
        }


        /// <summary>
        /// Form opened by EditAmount. Its DataFields carry InvoiceLineItemID, which SaveAmount
        /// reads, alongside the three amount values. nameof(Invoice.InvoiceID) yields the same
        /// "InvoiceID" string as this view's own property.
        /// </summary>
        public LayoutConfiguration EditAmountForm
        {
            get
            {

                FormConfiguration layout = new FormConfiguration();
                layout.LayoutCommand = "EditAmountForm";
                layout.Label = LabelConfiguration.TextOnly("Edit Amount");
                layout.TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("SaveAmount"),
                ToolbarItemConfiguration.Action("Close")
            };
                layout.DataFields = new List<string>(){
                    nameof(Invoice.InvoiceID),
                    nameof(this.InvoiceLineItemID),
                    nameof(this.TotalAmount),
                    nameof(this.Quantity),
                    nameof(this.Rate),
                };
                layout.Items = new List<LayoutFieldConfiguration>(){
                new FFH(){
                      // Quantity and Rate accept negative values and up to 5 decimal places.
                      // TotalAmount is rendered through the money template.
                      FieldConfiguration.NumberField(nameof(this.Quantity),"Quantity" , new NumberFieldConfiguration() {AllowNegatives =true ,AllowDecimals= true,DecimalPrecision= 5 }),
                     FieldConfiguration.NumberField(nameof(this.Rate), "Rate", new NumberFieldConfiguration() {AllowNegatives= true, AllowDecimals= true,DecimalPrecision= 5}),
                     FieldConfiguration.Auto(nameof(this.TotalAmount))
                                    .WithTemplate("{{money TotalAmount}}"),
                  
                  
                 },

                };
                // Whenever Quantity or Rate changes, the reaction reads both as strings, parses
                // each with decimal.TryParse under the current culture, and returns an object
                // whose TotalAmount is their product. A value that fails to parse counts as 0. For
                // example, Quantity "3" with Rate "2.50" gives 7.50, while an empty Rate gives 0.
                // Adjustment plays no part in this sum.
                layout.Reactions = new List<ReactionConfiguration>() {
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(nameof(Quantity), nameof(Rate)),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("change new for invoice form total amount math func but this one is for just jalmevo ",(ParameterDictionary p) =>
                        {
                            var QtyStr = p.GetValueOr<string>(nameof(Quantity), null);
                            decimal QuantityDisplay;
                            QuantityDisplay=default;
                            decimal.TryParse(QtyStr, out QuantityDisplay);
                            var PriceStr = p.GetValueOr<string>(nameof(Rate), null);
                            decimal PriceDisplay;
                            PriceDisplay = default;
                            decimal.TryParse(PriceStr, out PriceDisplay);
                            
                            return new{ TotalAmount = (QuantityDisplay * PriceDisplay)};
                        })
                    }
                };

                return layout;
            }
        }

        /// <summary>
        /// Builds the informational edit form in two stages. First come the three editable fields.
        /// Then, only when PermissionHelper's admin check passes, a tab is added holding the
        /// Signups subview, the Integration Map subview and the modifiable tab. Other users see
        /// just Description, AccountingItemID and AccountingClassID.
        /// </summary>
        public LayoutConfiguration InformationalEditFrom
        {
            get
            {
                var Fields = new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto(nameof(this.Description)),
                    FieldConfiguration.Auto(nameof(this.AccountingItemID)),
                    FieldConfiguration.Auto(nameof(this.AccountingClassID))
                };

                // Admin-only modifiable tab
                if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    // The Integration Map subview is filtered by mapping this item's
                    // InvoiceLineItemID onto IntegrationMapping.ParentID. The Signups subview
                    // opens InvoiceLineItemJoinView with its FORINVOICELINEITEM command.
                    Fields.Add(new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("<em>Signups</em>", typeof(InvoiceLineItemJoinView), "FORINVOICELINEITEM"),
                        SubviewConfiguration.SimpleAsFit("<em>Integration Map</em>", typeof(IntegrationMappingView), "FORPARENT")
                                .WithMap(nameof(this.InvoiceLineItemID), nameof(IntegrationMapping.ParentID)),
                        GetModifiableTab(nameof(InvoiceLineItemID)),
                    }
                    });
                }

                FormConfiguration layout = new FormConfiguration();
                layout.LayoutCommand = "InformationalEditFrom";
                layout.Label = LabelConfiguration.TextOnly("Edit Informational Items");
                // The toolbar holds only Close and InformationalSave, and InformationalSave is the
                // action that writes these three fields back.
                layout.TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("InformationalSave")

            };
                // The two title fields travel with their ids. These are the companion titles named
                // in the ForeignKey attributes on AccountingItemID and AccountingClassID.
                layout.DataFields = new List<string>(){
                    nameof(this.InvoiceLineItemID),
                    nameof(this.Description),
                    nameof(this.AccountingItemID),
                    nameof(this.AccountingItemTitle),
                    nameof(this.AccountingClassID),
                    nameof(this.AccountingClassTitle),
                };
                layout.Items = Fields;

                return layout;
            }
        }

        /// <summary>
        /// Grid of one invoice's line items, fed by InformationalGrid. Its toolbar offers
        /// InformationalEdit, EditAmount and Delete, and double-clicking a row also opens
        /// InformationalEdit.
        /// </summary>
        public LayoutConfiguration InformationalGridForm
        {
            get
            {
                var topToolbar = new List<ToolbarItemConfiguration>() {
                    ToolbarItemConfiguration.Action("InformationalEdit"),
                };


                // EditAmount and Delete each carry a data-aware rule that checks whether the
                // selected row's HasPayments equals true, so their state follows whether the line
                // item has payments. HasPayments is in DataFields below for this reason.
                topToolbar.Add(ToolbarItemConfiguration
                    .Action("EditAmount")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = nameof(this.HasPayments),
                        Type = DataAwareChangeTypeEnum.Equals,
                        Value = true
                    })
                    .WithLabel(LabelConfiguration.TextAndIcon("Change Amount", "tw-icon-saveandchangetimes")));

                topToolbar.Add(ToolbarItemConfiguration
                    .Action("Delete")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = nameof(this.HasPayments),
                        Type = DataAwareChangeTypeEnum.Equals,
                        Value = true
                    })
                    );

                FormConfiguration layout = new FormConfiguration();
                layout.LayoutCommand = "InformationalGridForm";
                layout.Label = LabelConfiguration.TextOnly("Invoice Line Items");
                layout.TopToolbar = topToolbar;
                layout.DataFields = new List<string>(){
                    nameof(this.InvoiceID),
                    nameof(this.InvoiceLineItemID),
                    nameof(this.Description),
                    nameof(this.AccountingItemID),
                    nameof(this.AccountingItemTitle),
                    nameof(this.AccountingClassID),
                    nameof(this.AccountingClassTitle),
                    nameof(this.HasPayments),
                    nameof(this.TotalAmount),
                };
                layout.Items = new List<LayoutFieldConfiguration>(){
                     new GridConfiguration()
                     {
                         // DoubleClickPropertyName names the InformationalEdit state property, so
                         // the string must match it exactly. In the column list that follows, the
                         // three id columns get 0 while the visible columns get 100.
                         DoubleClickPropertyName = "InformationalEdit",
                         ColumnSetup = new List<GridColumnConfiguration>()
                         {
                             GridColumnConfiguration.Simple(nameof(InvoiceLineItemID), 0),
                             GridColumnConfiguration.Simple(nameof(Description), 100),
                             GridColumnConfiguration.Simple(nameof(TotalAmount), 100),
                             GridColumnConfiguration.Simple(nameof(AccountingItemID), 0),
                             GridColumnConfiguration.Simple(nameof(AccountingItemTitle), 100),
                             GridColumnConfiguration.Simple(nameof(AccountingClassID), 0),
                             GridColumnConfiguration.Simple(nameof(AccountingClassTitle), 100),
                         }
                     }
                };

                return layout;
            }
        }

        /// <summary>
        /// Unstyled inline list with no label. It borrows the DataFields list from GridForm,
        /// without copying it, and renders each row with LineItemTemplate under
        /// LineItemHeaderTemplate. Both templates use Description, Quantity, Rate and TotalAmount,
        /// and AdjustGridDataFields is where Rate, Quantity and TotalAmount are appended to the
        /// grid fields.
        /// </summary>
        public LayoutConfiguration NiceList
        {
            get
            {
                var grid = GridForm;
                var dataFields = grid.DataFields;
                var layout = new FormConfiguration();
                layout.Unstyled = true;
                layout.LayoutCommand = "NICELIST";
                layout.DataFields = dataFields;
                layout.Label = null;
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    new InlineListConfiguration()
                    {
                        DontAttachDefaultStyles = true,
                        HeaderTemplate = nameof(LineItemHeaderTemplate),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(nameof(LineItemTemplate)).WithSize(SizeConfiguration.AnchorValue(100))
                        },
                        Unstyled = true,

                    }
                };

                return layout;

            }
        }

        /// <summary>
        /// Fixed header row. Its four column classes and paddings mirror LineItemTemplate, so a
        /// change to a column's alignment or padding in one template needs the same change in the
        /// other to keep each heading over its values. The empty setter discards any assignment.
        /// </summary>
        [TemplateField]
        public string LineItemHeaderTemplate
        {
            get
            {
                return @"<section class=""tw-invoice-row"" style=""font-weight: bold;"">
                            <div class=""tw-invoice-column-one"">DESCRIPTION</div>
                            <div class=""tw-invoice-column-two""  style=""text-align: center; padding-left:70px"">QTY</div>
                            <div class=""tw-invoice-column-three"" style=""text-align: right; padding-right: 40px;"">PRICE</div>
                            <div class=""tw-invoice-column-four"" style=""text-align: right; padding-right: 45px;""> TOTAL</div>
                        </section>";
            }
            set { }
        }

        /// <summary>
        /// Row markup bound once per item. Description and Quantity are inserted as they are, while
        /// Rate and TotalAmount go through the money helper. The setter ignores writes, so the
        /// markup can only change here.
        /// </summary>
        [TemplateField]
        public string LineItemTemplate
        {
            get
            {
                return @"<section class=""tw-invoice-row"">
                            <div class=""tw-invoice-column-one tw-invoice-line-item"">{{Description}}</div>
                            <div class=""tw-invoice-column-two""  style=""text-align: center; padding-left:70px"">{{Quantity}}</div>
                            <div class=""tw-invoice-column-three"" style=""text-align: right; padding-right: 40px;"">{{money Rate}}</div>
                            <div class=""tw-invoice-column-four"" style=""text-align: right; padding-right: 45px;"">{{money TotalAmount}}</div>
                        </section>";
            }
            set { }
        }

        /// <summary>
        /// Appends Rate, Quantity and TotalAmount to the base grid's data fields through chained
        /// AddTo calls and returns the resulting list. These are values that NiceList's row
        /// template reads.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo(nameof(Rate)).AddTo(nameof(Quantity)).AddTo(nameof(TotalAmount));
        }
        /// <summary>
        /// Column set of id, Quantity, Description, Rate and TotalAmount. The id column gets 0, and
        /// Description gets 400, the largest value. It differs from GridColumns in the boiler-plate
        /// region, which also lists InvoiceTitle, InvoiceID, Adjustment and Order.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>() {
                    GridColumnConfiguration.Simple(nameof(InvoiceLineItemID), 0),
                    GridColumnConfiguration.Simple(nameof(Quantity), 100),
                    GridColumnConfiguration.Simple(nameof(Description), 400),
                    GridColumnConfiguration.Simple(nameof(Rate), 100),
                    GridColumnConfiguration.Simple(nameof(TotalAmount), 100),
                };
            }
        }
        /// <summary>
        /// Takes the base grid form, marks it unstyled and replaces its toolbar with exactly New,
        /// Edit and Delete. Because the For-type forms read GridForm through this override, their
        /// renaming of New and Delete acts on this toolbar.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var layout = base.GridForm;
                layout.Unstyled = true;
                layout.TopToolbar = new List<ToolbarItemConfiguration>() {
            ToolbarItemConfiguration.Action("New"),
            ToolbarItemConfiguration.Action("Edit"),
            ToolbarItemConfiguration.Action("Delete")
        };
                return layout;
            }
        }

        /// <summary>
        /// Replaces whatever items the base edit form had with a fixed list. Quantity, Rate and
        /// TotalAmount are grouped first, followed by Description, the two accounting ids, Order
        /// and the modifiable fieldset. Afterwards it attaches the same Quantity-times-Rate
        /// reaction that EditAmountForm uses.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Items = new List<LayoutFieldConfiguration>
            {
            new FFH(){
                  FieldConfiguration.Auto(nameof(Quantity)),
                  FieldConfiguration.Auto(nameof(Rate)),
                  FieldConfiguration.Auto(nameof(TotalAmount)).WithTemplate("{{money TotalAmount}}"),
                 },
             FieldConfiguration.Auto(nameof(Description)),
             FieldConfiguration.Auto(nameof(AccountingItemID)),
             FieldConfiguration.Auto(nameof(AccountingClassID)),
             FieldConfiguration.Auto(nameof(this.Order)),
             GetModifiableFieldset(nameof(this.InvoiceLineItemID))
         };

            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                // For admins, this looks up the first tab among the new items and inserts the
                // Integration Map subview just before that tab's last entry. The null-conditional
                // leaves the layout untouched when no tab is found.
                var firstTab = layout.Items.GetFirstTabs();
                firstTab?.Items.InsertAt(firstTab.Items.Count - 1, SubviewConfiguration
                   .SimpleAsFit("<em>Integration Map</em>", typeof(IntegrationMappingView), "FORPARENT")
                   .WithMap(nameof(this.InvoiceLineItemID), nameof(IntegrationMapping.ParentID)));
            }
            // Uses the same parsing rule as the other reactions. Quantity "2" with Rate "-5" gives
            // TotalAmount -10, and text that does not parse counts as 0.
            layout.Reactions = new List<ReactionConfiguration>() {
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(nameof(Quantity), nameof(Rate)),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("change new for invoice form total amount math func", (ParameterDictionary p) =>
                        {
                            var QtyStr = p.GetValueOr<string>(nameof(Quantity), null);
                            decimal QuantityDisplay;
                            QuantityDisplay=default;
                            decimal.TryParse(QtyStr, out QuantityDisplay);
                            var PriceStr = p.GetValueOr<string>(nameof(Rate), null);
                            decimal PriceDisplay;
                            PriceDisplay = default;
                            decimal.TryParse(PriceStr, out PriceDisplay);
                            
                            return new{ TotalAmount = (QuantityDisplay * PriceDisplay)};
                        })
                    }
                };

            return layout;
        }

        /// <summary>
        /// Rearranges the fields from NewFormFields. InvoiceID moves to position 0 and Description
        /// to position 1. Quantity with Rate and Adjustment with TotalAmount are each pulled into a
        /// horizontal group, and Order goes into a group of its own. EditFormFields starts from
        /// this same arrangement whenever OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var FieldsExInvoiceID = Fields.MoveTo(nameof(this.InvoiceID), 0)
                                        .MoveTo(nameof(this.Description), 1)
                                        .MoveIntoHorizontal(new Fast.Fields.Horizontal() { nameof(this.Quantity), nameof(this.Rate) })
                                        .MoveIntoHorizontal(new Fast.Fields.Horizontal() { nameof(this.Adjustment), nameof(this.TotalAmount) })
                                        .MoveIntoHorizontal(new Fast.Fields.Horizontal() { nameof(this.Order) });
            return FieldsExInvoiceID;
        }

        #region "Calculated properties"

        /// <summary>
        /// Changes the passed-in state directly and returns that same instance rather than a copy.
        /// </summary>
        public StateConfiguration ChangeForInvoice(StateConfiguration state)
        {
            //remove the view security
            state.SecureWith = null;
            return state;
        }

        /// <summary>
        /// Adjusts a new-for-invoice layout. LineItemType is added to DataFields so the form
        /// carries its value. The items are replaced by a fixed list with LineItemType placed
        /// before AccountingItemID and a tab holding Signups and the modifiable tab, and the
        /// TotalAmount reaction is then attached. In this form Rate allows 2 decimal places,
        /// compared with 5 in EditAmountForm.
        /// </summary>
        public LayoutConfiguration ChangeNewForInvoiceForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add(nameof(this.LineItemType));
            layout.Items.InsertBefore(c => c.PropertyName == "AccountingItemID" , FieldConfiguration.Auto(nameof(this.LineItemType)));
            layout.Items = new List<LayoutFieldConfiguration>(){
                new FFH(){
                     FieldConfiguration.Auto(nameof(this.Quantity)),
                     FieldConfiguration.NumberField(nameof(this.Rate), "Rate", new NumberFieldConfiguration() {AllowDecimals= true,AllowNegatives= true,DecimalPrecision = 2} ),
                     FieldConfiguration.Auto(nameof(this.TotalAmount))
                                        .WithTemplate("{{money TotalAmount}}"),
                 },
                FieldConfiguration.Auto("Description"),
                FieldConfiguration.Auto(nameof(this.LineItemType)),
                FieldConfiguration.Auto(nameof(this.AccountingItemID)),
                FieldConfiguration.Auto(nameof(this.AccountingClassID)),
                FieldConfiguration.Auto(nameof(this.Order)),
                new TabConfiguration(){
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>(){
                        SubviewConfiguration.SimpleAsFit("Signups",typeof(InvoiceLineItemJoinView),"FORINVOICELINEITEM"),
                        GetModifiableTab(nameof(this.InvoiceLineItemID)),
                    }
                }
            };
            // Example: Quantity "1.5" with Rate "20.00" gives TotalAmount 30.00, and a blank
            // Quantity gives 0.
            layout.Reactions = new List<ReactionConfiguration>() {
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(nameof(Quantity), nameof(Rate)),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("change new for invoice form total amount math func", (ParameterDictionary p) =>
                        {
                            var QtyStr = p.GetValueOr<string>(nameof(Quantity), null);
                            decimal QuantityDisplay;
                            QuantityDisplay=default;
                            decimal.TryParse(QtyStr, out QuantityDisplay);
                            var PriceStr = p.GetValueOr<string>(nameof(Rate), null);
                            decimal PriceDisplay;
                            PriceDisplay = default;
                            decimal.TryParse(PriceStr, out PriceDisplay);

                            return new{ TotalAmount = (QuantityDisplay * PriceDisplay)};
                            
                        })
                    }
                };
            return layout;

        }

        #endregion


        #region "Data properties"

        /// <summary>
        /// Primary key, filled with a new Guid for each new record. It is hidden and disabled, so
        /// users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Invoice Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid InvoiceLineItemID { get; set; }

        /// <summary>
        /// Required foreign key to Invoice. Its ForeignKey attribute names Invoice's InvoiceNumber
        /// and this view's InvoiceTitle as the companion field. NewForInvoiceForm and
        /// EditForInvoiceForm remove this field because there the parent invoice supplies it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.E)]
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
        [IsRequired]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid InvoiceID { get; set; }

        /// <summary>
        /// Searchable display companion of InvoiceID. ForInvoiceForm drops its grid column because
        /// every row there shares one invoice.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Invoice")]
        public string InvoiceTitle { get; set; }

        /// <summary>
        /// New records start at a quantity of 1. The default is written as the double literal 1d
        /// even though the property is a decimal.
        /// </summary>
        [NiceName("Quantity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1d)]
        public virtual decimal Quantity { get; set; }

        /// <summary>
        /// Required reference to an accounting item, chosen from AccountingItemAllPickList.
        /// AccountingItemTitle is its companion display field.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.E)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AccountingItemID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Item")]
        public string AccountingItemTitle { get; set; }

        /// <summary>
        /// Required text area, capped at 200 characters and searchable.
        /// </summary>
        [IsRequired]
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(200)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// The only optional accounting reference: it is nullable and not marked IsRequired.
        /// </summary>
        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.E)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? AccountingClassID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Class")]
        public string AccountingClassTitle { get; set; }

        /// <summary>
        /// New records start at zero, and grid cells show the value through the money template.
        /// </summary>
        [NiceName("Rate")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Rate}}")]
        [NewValue(NewValue.SpecialValue.Zero)]
        public virtual decimal Rate { get; set; }

        /// <summary>
        /// Required, but unlike Rate and Adjustment it has no NewValue default. The reactions on
        /// the amount forms fill it as Quantity times Rate.
        /// </summary>
        [IsRequired]
        [NiceName("Total Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money TotalAmount}}")]
        public virtual decimal TotalAmount { get; set; }

        /// <summary>
        /// Shown next to TotalAmount on the new form but read by no reaction, so editing it does
        /// not change TotalAmount.
        /// </summary>
        [NiceName("Adjustment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Adjustment}}")]
        [NewValue(NewValue.SpecialValue.Zero)]
        public virtual decimal Adjustment { get; set; }

        /// <summary>
        /// New records start at zero. GridInitialSort orders grids by this value ascending.
        /// </summary>
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Zero)]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Created and Modified are both stamped with the current time on new records and are
        /// disabled on forms. EditFormAdditionalDataFields adds them and their By fields to the
        /// edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion


        #region "Calculated Properties for For-Type commands"

        /// <summary>
        /// Grid state scoped to one accounting item. It starts from the base Grid state through
        /// RunAdjustment, renames the command and layout command, and switches the data call to
        /// GetByAccountingItemID. AccountingItemID is named as the property that relates rows to
        /// the parent.
        /// </summary>
        public virtual StateConfiguration ForAccountingItem
        {
            get
            {
                var state = base.RunAdjustment(Grid);
                state.Command = "FORACCOUNTINGITEM";
                state.LayoutCommand = "FORACCOUNTINGITEMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItem.App), nameof(InvoiceLineItem.App.GetByAccountingItemID));
                state.OperatingOnTypeMatchPropertyName = nameof(AccountingItemID);
                return state;
            }
        }

        /// <summary>
        /// Derives the scoped grid from this view's GridForm. Inside the grid it drops the
        /// AccountingItemTitle column, turns the Delete menu entry into DeleteForAccountingItem
        /// titled Remove, points double-click at EditForAccountingItem, inserts an
        /// EditForAccountingItem entry after Edit, and retitles Edit. After that, the toolbar's New
        /// and Delete buttons are redirected to the scoped commands.
        /// </summary>
        public virtual LayoutConfiguration ForAccountingItemForm
        {
            get
            {
                var layout = base.RunAdjustment(GridForm);
                layout.LayoutCommand = "FORACCOUNTINGITEMFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // notes how we cast the layout field confiuration to the appropriate layout type
                    // and then we can use the Galsanex.Common.Admin.Views.Extensions Helper Methods
                    var FormConfiguration = a as GridConfiguration;
                    FormConfiguration.ColumnSetup.RemoveBy(nameof(AccountingItemTitle));
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForAccountingItem);
                        x.Title = "Remove";
                        return x;
                    });
                    FormConfiguration.DoubleClickPropertyName = nameof(EditForAccountingItem);
                    // The new entry is inserted before Edit is retitled. Its PropertyName is
                    // EditForAccountingItem, so the ChangeBy on "Edit" that follows does not match
                    // it.
                    FormConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = nameof(EditForAccountingItem),
                        Title = "Edit "
                    });
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return FormConfiguration;
                });
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForAccountingItem));
                // If the grid has no initial sort, add one here
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForAccountingItem));

                layout.Label = LabelConfiguration.TextOnly("Invoice Line Items");
                // Tree is removed only when the base form has a bottom toolbar at all.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, from the final item list after all the changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header placed at the top of NewForAccountingItemForm. It shows the Title taken from the
        /// __view object.
        /// </summary>
        [TemplateField]
        public string NewForAccountingItemTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Invoice Line Item to Accounting Item <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Reuses the base New state under scoped command names, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForAccountingItem
        {
            get
            {
                var state = base.RunAdjustment(New);
                state.Command = "NEWFORACCOUNTINGITEM";
                state.LayoutCommand = "NEWFORACCOUNTINGITEMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Builds the scoped new form from NewForm. The AccountingItemID field is removed because
        /// the parent supplies it, and the header template is put first. An InvoiceLineItemID item,
        /// if there is one, is wrapped in a fieldset. Save-and-continue becomes SaveNewAndNew,
        /// which is also bound to Enter.
        /// </summary>
        public virtual LayoutConfiguration NewForAccountingItemForm
        {
            get
            {
                var layout = base.RunAdjustment(NewForm);
                var SpecialParameterizedMap = new ParameterMap("InvoiceLineItemTitle", "InvoiceLineItemTitle");

                layout.LayoutCommand = "NEWFORACCOUNTINGITEMFORM";
                layout.Items.RemoveBy(nameof(AccountingItemID));
                layout.Label.Text = "Add Invoice Line Item to Accounting Item";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForAccountingItemTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(this.InvoiceLineItemID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Invoice Line Item or create a new one..."),
                        Layout = FieldSetLayout.HorizontalWrap,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(this.InvoiceLineItemID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Edit state renamed for the accounting-item scope, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForAccountingItem
        {
            get
            {
                var state = base.RunAdjustment(Edit);
                state.Command = "EDITFORACCOUNTINGITEM";
                state.LayoutCommand = "EDITFORACCOUNTINGITEMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Base EditForm without the AccountingItemID field, with focus marked on its first usable
        /// field.
        /// </summary>
        public virtual LayoutConfiguration EditForAccountingItemForm
        {
            get
            {
                var layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORACCOUNTINGITEMFORM";
                layout.Items.RemoveBy(nameof(AccountingItemID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Delete action under a scoped command. It is labelled Remove by changing the text of
        /// the label it already has.
        /// </summary>
        public virtual ActionConfiguration DeleteForAccountingItem
        {
            get
            {
                var action = base.RunAdjustment(Delete);
                action.Command = "DELETEFORACCOUNTINGITEM";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Follows the same pattern as ForAccountingItem, keyed on AccountingClassID and loaded
        /// through GetByAccountingClassID.
        /// </summary>
        public virtual StateConfiguration ForAccountingClass
        {
            get
            {
                var state = base.RunAdjustment(Grid);
                state.Command = "FORACCOUNTINGCLASS";
                state.LayoutCommand = "FORACCOUNTINGCLASSFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItem.App), nameof(InvoiceLineItem.App.GetByAccountingClassID));
                state.OperatingOnTypeMatchPropertyName = nameof(AccountingClassID);
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForAccountingItemForm for accounting classes. The AccountingClassTitle column is
        /// removed, and the menu, double-click and toolbar entries point at the ForAccountingClass
        /// commands.
        /// </summary>
        public virtual LayoutConfiguration ForAccountingClassForm
        {
            get
            {
                var layout = base.RunAdjustment(GridForm);
                layout.LayoutCommand = "FORACCOUNTINGCLASSFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // notes how we cast the layout field confiuration to the appropriate layout type
                    // and then we can use the Galsanex.Common.Admin.Views.Extensions Helper Methods
                    var FormConfiguration = a as GridConfiguration;
                    FormConfiguration.ColumnSetup.RemoveBy(nameof(AccountingClassTitle));
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForAccountingClass);
                        x.Title = "Remove";
                        return x;
                    });
                    FormConfiguration.DoubleClickPropertyName = nameof(EditForAccountingClass);
                    FormConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = nameof(EditForAccountingClass),
                        Title = "Edit "
                    });
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return FormConfiguration;
                });
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForAccountingClass));
                // If the grid has no initial sort, add one here
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForAccountingClass));

                layout.Label = LabelConfiguration.TextOnly("Invoice Line Items");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for NewForAccountingClassForm, showing the Title taken from the __view object.
        /// </summary>
        [TemplateField]
        public string NewForAccountingClassTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Invoice Line Item to Accounting Class <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Base New state under the accounting-class command names, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForAccountingClass
        {
            get
            {
                var state = base.RunAdjustment(New);
                state.Command = "NEWFORACCOUNTINGCLASS";
                state.LayoutCommand = "NEWFORACCOUNTINGCLASSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as NewForAccountingItemForm, except that AccountingClassID is the field
        /// removed and the class header goes first.
        /// </summary>
        public virtual LayoutConfiguration NewForAccountingClassForm
        {
            get
            {
                var layout = base.RunAdjustment(NewForm);
                var SpecialParameterizedMap = new ParameterMap("InvoiceLineItemTitle", "InvoiceLineItemTitle");

                layout.LayoutCommand = "NEWFORACCOUNTINGCLASSFORM";
                layout.Items.RemoveBy(nameof(AccountingClassID));
                layout.Label.Text = "Add Invoice Line Item to Accounting Class";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForAccountingClassTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(this.InvoiceLineItemID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Invoice Line Item or create a new one..."),
                        Layout = FieldSetLayout.HorizontalWrap,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(this.InvoiceLineItemID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Edit state renamed for the accounting-class scope.
        /// </summary>
        public virtual StateConfiguration EditForAccountingClass
        {
            get
            {
                var state = base.RunAdjustment(Edit);
                state.Command = "EDITFORACCOUNTINGCLASS";
                state.LayoutCommand = "EDITFORACCOUNTINGCLASSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Base EditForm without AccountingClassID, with first focus marked.
        /// </summary>
        public virtual LayoutConfiguration EditForAccountingClassForm
        {
            get
            {
                var layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORACCOUNTINGCLASSFORM";
                layout.Items.RemoveBy(nameof(AccountingClassID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Delete action relabelled Remove for the accounting-class scope.
        /// </summary>
        public virtual ActionConfiguration DeleteForAccountingClass
        {
            get
            {
                var action = base.RunAdjustment(Delete);
                action.Command = "DELETEFORACCOUNTINGCLASS";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Invoice-scoped grid keyed on InvoiceID. It calls the same GetByInvoiceID as
        /// InformationalGrid, but through MethodInvoke rather than a lambda with its own id check.
        /// </summary>
        public virtual StateConfiguration ForInvoice
        {
            get
            {
                var state = base.RunAdjustment(Grid);
                state.Command = "FORINVOICE";
                state.LayoutCommand = "FORINVOICEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItem.App), nameof(InvoiceLineItem.App.GetByInvoiceID));
                state.OperatingOnTypeMatchPropertyName = nameof(InvoiceID);
                return state;
            }
        }

        /// <summary>
        /// Mirrors the other scoped grid forms. The InvoiceTitle column is dropped, and the menu,
        /// double-click and toolbar entries point at the ForInvoice commands.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceForm
        {
            get
            {
                var layout = base.RunAdjustment(GridForm);
                layout.LayoutCommand = "FORINVOICEFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // notes how we cast the layout field confiuration to the appropriate layout type
                    // and then we can use the Galsanex.Common.Admin.Views.Extensions Helper Methods
                    var FormConfiguration = a as GridConfiguration;
                    FormConfiguration.ColumnSetup.RemoveBy(nameof(InvoiceTitle));
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForInvoice);
                        x.Title = "Remove";
                        return x;
                    });
                    FormConfiguration.DoubleClickPropertyName = nameof(EditForInvoice);
                    FormConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = nameof(EditForInvoice),
                        Title = "Edit "
                    });
                    FormConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return FormConfiguration;
                });
                layout.TopToolbar.ChangePropertyName("New", nameof(NewForInvoice));
                // If the grid has no initial sort, add one here
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForInvoice));

                layout.Label = LabelConfiguration.TextOnly("Invoice Line Items");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Unlike the other scoped headers, this one shows the invoice's InvoiceNumber from __view
        /// rather than a Title.
        /// </summary>
        [TemplateField]
        public string NewForInvoiceTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Invoice Line Item to Invoice <b>{{#with __view}}{{InvoiceNumber}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Base New state under the invoice-scoped command names.
        /// </summary>
        public virtual StateConfiguration NewForInvoice
        {
            get
            {
                var state = base.RunAdjustment(New);
                state.Command = "NEWFORINVOICE";
                state.LayoutCommand = "NEWFORINVOICEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as the other scoped new forms, with InvoiceID removed and the invoice header
        /// placed first.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceForm
        {
            get
            {
                var layout = base.RunAdjustment(NewForm);
                var SpecialParameterizedMap = new ParameterMap("InvoiceLineItemTitle", "InvoiceLineItemTitle");

                layout.LayoutCommand = "NEWFORINVOICEFORM";
                layout.Items.RemoveBy(nameof(InvoiceID));
                layout.Label.Text = "Add Invoice Line Item to Invoice";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForInvoiceTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(this.InvoiceLineItemID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Invoice Line Item or create a new one..."),
                        Layout = FieldSetLayout.HorizontalWrap,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(this.InvoiceLineItemID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Edit state renamed for the invoice scope.
        /// </summary>
        public virtual StateConfiguration EditForInvoice
        {
            get
            {
                var state = base.RunAdjustment(Edit);
                state.Command = "EDITFORINVOICE";
                state.LayoutCommand = "EDITFORINVOICEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Base EditForm without InvoiceID, with first focus marked.
        /// </summary>
        public virtual LayoutConfiguration EditForInvoiceForm
        {
            get
            {
                var layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORINVOICEFORM";
                layout.Items.RemoveBy(nameof(InvoiceID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Delete action relabelled Remove for the invoice scope.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoice
        {
            get
            {
                var action = base.RunAdjustment(Delete);
                action.Command = "DELETEFORINVOICE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion



        #region "Boiler plate"

        /// <summary>
        /// Default grid columns. The two id columns get 0, and every other column gets 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get => new FastColumnList()
            {
                {nameof(InvoiceLineItemID), 0},
                {nameof(InvoiceTitle), 120},
                {nameof(InvoiceID), 0},
                {nameof(Description), 120},
                {nameof(Quantity), 120},
                {nameof(Rate), 120},
                {nameof(Adjustment), 120},
                {nameof(TotalAmount), 120},
                {nameof(Order), 120},
            };
        }

        /// <summary>
        /// Title shown on the default grid.
        /// </summary>
        public override string GridLabelText => "Invoice Line Items";

        /// <summary>
        /// Override this property to set an initial sort for the paged result
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort => new SortBy() { PropertyName = nameof(Order), Direction = SortDirection.Ascending };
        /// <summary>
        /// If there are additional view types that the *employee* may indirectly affect when he/she 
        /// edits an object from this view, then you should override the corresponding property here 
        /// in your view.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes
        {
            // Builds a new list on every read containing InvoiceLineItemJoin, the type behind the
            // InvoiceLineItemJoinView subviews on the edit forms.
            get
            {
                var ret = new List<Type>();
                ret.Add(typeof(InvoiceLineItemJoin));
                return ret;
            }
        }

        public override string EditFormTitle => "Edit Invoice Line Item";


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when that is set, and otherwise from
                // AdjustNewFormItems applied to NewFormFields. It then appends a tab with the join
                // subview and the modifiable tab. NewFormFields builds a new list on every read,
                // so on that path the Add does not change the new form's own list.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Using this Invoice Line Item", typeof(InvoiceLineItemJoinView), "FORINVOICELINEITEM"),
                        GetModifiableTab(nameof(this.InvoiceLineItemID)),
                    }
                });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies NewFormAdditionalDataFields into a list and appends each audit and title
                // field that is not already present, keeping their order. With the single
                // InvoiceLineItemID entry defined below, the result has 8 names:
                // InvoiceLineItemID, Created, CreatedBy, Modified, ModifiedBy, InvoiceTitle,
                // AccountingItemTitle and AccountingClassTitle.
                var ExtParams = NewFormAdditionalDataFields;
                var ExtPlusCreated = new List<string>(ExtParams);
                if (!ExtPlusCreated.Contains(nameof(Created))) ExtPlusCreated.Add(nameof(Created));
                    if (!ExtPlusCreated.Contains(nameof(CreatedBy))) ExtPlusCreated.Add(nameof(CreatedBy));
                        if (!ExtPlusCreated.Contains(nameof(Modified))) ExtPlusCreated.Add(nameof(Modified));
                            if (!ExtPlusCreated.Contains(nameof(ModifiedBy))) ExtPlusCreated.Add(nameof(ModifiedBy));
                                if (!ExtPlusCreated.Contains(nameof(this.InvoiceTitle))) ExtPlusCreated.Add(nameof(this.InvoiceTitle));
                                    if (!ExtPlusCreated.Contains(nameof(this.AccountingItemTitle))) ExtPlusCreated.Add(nameof(this.AccountingItemTitle));
                                        if (!ExtPlusCreated.Contains(nameof(this.AccountingClassTitle))) ExtPlusCreated.Add(nameof(this.AccountingClassTitle));

                ExtParams = ExtPlusCreated.ToArray();
                return ExtParams;
            }
        }

        public override string NewFormTitle { get => "Add Invoice Line Item"; }

        /// <summary>
        /// Returns a new list on every read. AdjustNewFormItems reorders it, so the order written
        /// here is not the order shown.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>(){
                FieldConfiguration.Auto(nameof(InvoiceID)),
                FieldConfiguration.Auto(nameof(Quantity)),
                FieldConfiguration.Auto(nameof(AccountingItemID)),
                FieldConfiguration.Auto(nameof(Description)),
                FieldConfiguration.Auto(nameof(AccountingClassID)),
                FieldConfiguration.Auto(nameof(Rate)),
                FieldConfiguration.Auto(nameof(TotalAmount)),
                FieldConfiguration.Auto(nameof(Adjustment)),
                FieldConfiguration.Auto(nameof(Order)),
};

        public override string[] NewFormAdditionalDataFields
        {
            // Uses the data row's property name, which yields the same "InvoiceLineItemID" string
            // as this view's key property.
            get => new string[] { nameof(Data.tw_InvoiceLineItem.InvoiceLineItemID) };
        }

        #endregion
    }
}

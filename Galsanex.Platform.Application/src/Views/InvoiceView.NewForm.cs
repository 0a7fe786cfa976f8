/*
 * Builds the entry form for a new invoice on the invoice admin view. It registers the data fields
 * the form carries and lays out the header, five line-item rows (rows 2–5 in a collapsed
 * fieldset), a total, the payment schedule section, the memo and the payment plan. It then adds
 * two reactions. The first recomputes every line total and the invoice amount from quantity and
 * rate. The second fills the first row's accounting class from the chosen accounting item. Change
 * listening is switched on before the reactions are attached.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using AdminLib = Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Views {
    public partial class InvoiceView : AdminLib.Views.CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, System.Guid>{

        #region nuevo state
        /// <summary>
        /// Works on the layout passed in and returns that same instance. Items is replaced
        /// outright, so any items set before this call are dropped. Reactions are appended, so any
        /// already present are kept.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {

            #region initialize properties
            // Data field names are registered as plain strings. Each must match a name used in
            // Items or in a reaction's trigger or result. Some names here do not appear in Items,
            // such as LineItemTotalDescription, which only the calculation reaction writes.
            layout.DataFields.Add("LineItemQuantity");
            layout.DataFields.Add("LineItemDescription");
            layout.DataFields.Add("LineItemType");
            layout.DataFields.Add("LineItemRate");
            layout.DataFields.Add("LineItemTotalAmount");
            layout.DataFields.Add("LineItemTotalDescription");
            // DefaultAccountingClassID shares its name with the AccountingItem property the second
            // reaction reads, but that reaction writes LineItemAccountingClassID, not this field.
            layout.DataFields.Add("DefaultAccountingClassID");

            // The second reaction reads LineItemAccountingItemID and fills
            // LineItemAccountingClassID.
            layout.DataFields.Add("LineItemAccountingClassID");
            layout.DataFields.Add("LineItemAccountingItemID");

            // IsCreditMemo is one of the calculation reaction's triggers, and PersonID is the
            // source that the AddressID field's data awareness depends on.
            layout.DataFields.Add("IsCreditMemo");
            layout.DataFields.Add("PersonID");
            layout.DataFields.Add("PersonTitle");

            // These payment schedule names are registered here, but this method never reads them
            // directly. They sit alongside the PaymentScheduleSelectionFieldSet and
            // PaymentScheduleCopyReaction calls further down.
            layout.DataFields.Add("PaymentScheduleToCopyInvoiceID");
            layout.DataFields.Add("PaymentScheduleCopySummary");
            layout.DataFields.Add("PaymentScheduleDateChoice");
            layout.DataFields.Add("WeightedSchedule");
            layout.DataFields.Add("RoundToNearest");
            layout.DataFields.Add("PaymentScheduleTypeChoice");

            layout.DataFields.Add("AddressID");

            layout.DataFields.Add("RoundingChoice");


            layout.DataFields.Add("OwnerID");
            layout.DataFields.Add("FamilyID");

            // Rows 2–5 repeat the first row's six fields with a numeric suffix. Adding a row means
            // adding its names here, a row in the fieldset, its quantity and rate to the trigger
            // list, and its parsing and result entries in the calculation reaction.
            layout.DataFields.Add("LineItemQuantity2");
            layout.DataFields.Add("LineItemAccountingItemID2");
            layout.DataFields.Add("LineItemAccountingClassID2");
            layout.DataFields.Add("LineItemDescription2");
            layout.DataFields.Add("LineItemRate2");
            layout.DataFields.Add("LineItemTotalAmount2");

            layout.DataFields.Add("LineItemQuantity3");
            layout.DataFields.Add("LineItemAccountingItemID3");
            layout.DataFields.Add("LineItemAccountingClassID3");
            layout.DataFields.Add("LineItemDescription3");
            layout.DataFields.Add("LineItemRate3");
            layout.DataFields.Add("LineItemTotalAmount3");

            layout.DataFields.Add("LineItemQuantity4");
            layout.DataFields.Add("LineItemAccountingItemID4");
            layout.DataFields.Add("LineItemAccountingClassID4");
            layout.DataFields.Add("LineItemDescription4");
            layout.DataFields.Add("LineItemRate4");
            layout.DataFields.Add("LineItemTotalAmount4");

            layout.DataFields.Add("LineItemQuantity5");
            layout.DataFields.Add("LineItemAccountingItemID5");
            layout.DataFields.Add("LineItemAccountingClassID5");
            layout.DataFields.Add("LineItemDescription5");
            layout.DataFields.Add("LineItemRate5");
            layout.DataFields.Add("LineItemTotalAmount5");
            #endregion

            // Set before the reactions are configured below, which depend on changes to the named
            // fields.
            layout.ListenForDataChanges = true;

            #region invoice header info
            // Each FH row holds an FFH group whose Flex widths add up to 12: 6+6 in the header,
            // 1+3+3+3+1+1 per line item, 11+1 for the total, 2+10 and 3+9 for the memo. Empty
            // TemplateField entries act as spacers that push fields such as AddressID, InvoiceDate
            // and Terms into the right half. AddressID is tied to PersonID with a Full data-aware
            // change type. Each line total field uses a money template, and the rate fields allow
            // negatives with two decimal places.
            layout.Items = new List<LayoutFieldConfiguration>{
                FieldConfiguration.CheckBox("IsCreditMemo"),
                new FH(
                    new FFH{ FieldConfiguration.TemplateField("<h4>Invoice Number</h4>{{InvoiceNumber}}</h4>").Flex(6),
                             FieldConfiguration.Auto("PersonID","Person").Flex(6)}),
                new FH(
                    new FFH{ FieldConfiguration.TemplateField("").Flex(6),
                             FieldConfiguration.Auto("AddressID").WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.Full, PropertyName = "PersonID" ,Value=null }).Flex(6)}),
                new FH(
                    new FFH{ FieldConfiguration.TemplateField("").Flex(6),
                             FieldConfiguration.Auto("InvoiceDate").Flex(6)}),
                new FH(
                    new FFH{ FieldConfiguration.TemplateField("").Flex(6),
                             FieldConfiguration.Auto("Terms").Flex(6)}),
                #endregion
                #region first line item
                new FH(
                    new FFH{ FieldConfiguration.Auto("LineItemQuantity").Flex(1),
                             FieldConfiguration.Auto("LineItemAccountingItemID").WithRequired().Flex(3),
                             FieldConfiguration.Auto("LineItemAccountingClassID").Flex(3),
                             FieldConfiguration.Auto("LineItemDescription").Flex(3).WithRequired(),
                             FieldConfiguration.NumberField("LineItemRate","Rate",new NumberFieldConfiguration{ AllowDecimals = true,AllowNegatives = true,DecimalPrecision = 2}).Flex(1),
                             FieldConfiguration.Auto("LineItemTotalAmount").WithTemplate("{{money LineItemTotalAmount}}").Flex(1)}),
                new FieldSetConfiguration{ Collapsed = true,Collapsible = true,Label = LabelConfiguration.TextOnly("Additional Line Items"),Items = new List<LayoutFieldConfiguration> {
                #region additional line items
                new FH(
                    new FFH{ FieldConfiguration.Auto("LineItemQuantity2").Flex(1),
                             FieldConfiguration.Auto("LineItemAccountingItemID2").WithRequired().Flex(3),
                             FieldConfiguration.Auto("LineItemAccountingClassID2").Flex(3),
                             FieldConfiguration.Auto("LineItemDescription2").Flex(3).WithRequired(),
                             FieldConfiguration.NumberField("LineItemRate2","Rate",new NumberFieldConfiguration{ AllowDecimals = true,AllowNegatives = true,DecimalPrecision = 2}).Flex(1),
                             FieldConfiguration.Auto("LineItemTotalAmount2").WithTemplate("{{money LineItemTotalAmount2}}").Flex(1)}),
                new FH(
                    new FFH{ FieldConfiguration.Auto("LineItemQuantity3").Flex(1),
                             FieldConfiguration.Auto("LineItemAccountingItemID3").WithRequired().Flex(3),
                             FieldConfiguration.Auto("LineItemAccountingClassID3").Flex(3),
                             FieldConfiguration.Auto("LineItemDescription3").Flex(3).WithRequired(),
                             FieldConfiguration.NumberField("LineItemRate3","Rate",new NumberFieldConfiguration{ AllowDecimals = true,AllowNegatives = true,DecimalPrecision = 2}).Flex(1),
                             FieldConfiguration.Auto("LineItemTotalAmount3").WithTemplate("{{money LineItemTotalAmount3}}").Flex(1)}),
                new FH(
                    new FFH{ FieldConfiguration.Auto("LineItemQuantity4").Flex(1),
                             FieldConfiguration.Auto("LineItemAccountingItemID4").WithRequired().Flex(3),
                             FieldConfiguration.Auto("LineItemAccountingClassID4").Flex(3),
                             FieldConfiguration.Auto("LineItemDescription4").Flex(3).WithRequired(),
                             FieldConfiguration.NumberField("LineItemRate4","Rate",new NumberFieldConfiguration{ AllowDecimals = true,AllowNegatives = true,DecimalPrecision = 2}).Flex(1),
                             FieldConfiguration.Auto("LineItemTotalAmount4").WithTemplate("{{money LineItemTotalAmount4}}").Flex(1)}),
                new FH(
                    new FFH{ FieldConfiguration.Auto("LineItemQuantity5").Flex(1),
                             FieldConfiguration.Auto("LineItemAccountingItemID5").WithRequired().Flex(3),
                             FieldConfiguration.Auto("LineItemAccountingClassID5").Flex(3),
                             FieldConfiguration.Auto("LineItemDescription5").Flex(3).WithRequired(),
                             FieldConfiguration.NumberField("LineItemRate5","Rate",new NumberFieldConfiguration{ AllowDecimals = true,AllowNegatives = true,DecimalPrecision = 2}).Flex(1),
                             FieldConfiguration.Auto("LineItemTotalAmount5").WithTemplate("{{money LineItemTotalAmount5}}").Flex(1)}),
                #endregion
                } },
                new FH(
                    new FFH{ FieldConfiguration.TemplateField("").Flex(11),FieldConfiguration.Auto("Amount").WithTemplate("Total: {{money Amount}}").Flex(1) }),

                PaymentScheduleSelectionFieldSet(),
                FieldConfiguration.TemplateField("<hr>"),
                #region memo stuff
                new FH(
                    new FFH{FieldConfiguration.Auto("DisplayNote").WithLabel(LabelConfiguration.TextOnly("Memo")).Flex(2),
                        FieldConfiguration.TemplateField("").Flex(10) }),
                new FH(
                    new FFH{ FieldConfiguration.TextArea("InvoiceDescription").Flex(3),
                        FieldConfiguration.TemplateField("").Flex(9) }),
                #endregion
                FieldConfiguration.TemplateField("<hr>"),
                new FH(
                    new FFH{ ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>{FieldConfiguration.Auto("PaymentPlanID")}) }),

                
            };
            #endregion
            #region reactions
            // The null-coalescing keeps any reactions already on the layout and creates the list
            // only when there is none.
            layout.Reactions = layout.Reactions ?? new List<ReactionConfiguration>();
            
            //calculate line items
            layout.Reactions.Add(new ReactionConfiguration {
                Trigger = new ReactionTriggerConfiguration("IsCreditMemo", "LineItemQuantity", "LineItemRate", "LineItemQuantity2", "LineItemRate2", "LineItemQuantity3", "LineItemRate3", "LineItemQuantity4", "LineItemRate4", "LineItemQuantity5", "LineItemRate5"),
                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("NewAdHocInvoiceLineItemCalculation", p=> {

                    var Qty = p.GetValueOr<string>("LineItemQuantity",null);
                    decimal lineItem1Quantity = 0; 
                    decimal.TryParse(Qty,out lineItem1Quantity);
                    var Rate = p.GetValueOr<string>("LineItemRate",null);
                    decimal lineItem1Rate = 0;
                    decimal.TryParse(Rate, out lineItem1Rate);
                    // The line amount is quantity times rate with no rounding. Because negative
                    // rates are allowed, a line can be negative; for example, quantity "3" and
                    // rate "12.50" give 37.50.
                    var lineItem1Amount = lineItem1Quantity * lineItem1Rate;

                    // Rows 2–5 follow the same parse-or-zero steps as the first row.
                    var Qty2 = p.GetValueOr<string>("LineItemQuantity2",null);
                    decimal lineItem2Quantity = 0; 
                    decimal.TryParse(Qty2,out lineItem2Quantity);
                    var Rate2 = p.GetValueOr<string>("LineItemRate2",null);
                    decimal lineItem2Rate = 0;
                    decimal.TryParse(Rate2, out lineItem2Rate);
                    var lineItem2Amount = lineItem2Quantity * lineItem2Rate;

                    var Qty3 = p.GetValueOr<string>("LineItemQuantity3",null);
                    decimal lineItem3Quantity = 0; 
                    decimal.TryParse(Qty3,out lineItem3Quantity);
                    var Rate3 = p.GetValueOr<string>("LineItemRate3",null);
                    decimal lineItem3Rate = 0;
                    decimal.TryParse(Rate3, out lineItem3Rate);
                    var lineItem3Amount = lineItem3Quantity * lineItem3Rate;

                    var Qty4 = p.GetValueOr<string>("LineItemQuantity4",null);
                    decimal lineItem4Quantity = 0; 
                    decimal.TryParse(Qty4,out lineItem4Quantity);
                    var Rate4 = p.GetValueOr<string>("LineItemRate4",null);
                    decimal lineItem4Rate = 0;
                    decimal.TryParse(Rate4, out lineItem4Rate);
                    var LineItem4Amount = lineItem4Quantity * lineItem4Rate;

                    var Qty5 = p.GetValueOr<string>("LineItemQuantity5",null);
                    decimal lineItem5Quantity = 0; 
                    decimal.TryParse(Qty5,out lineItem5Quantity);
                    var Rate5 = p.GetValueOr<string>("LineItemRate5",null);
                    decimal lineItem5Rate = 0;
                    decimal.TryParse(Rate5, out lineItem5Rate);
                    var lineItem5Amount = lineItem5Quantity * lineItem5Rate;

                    // Worked example: row 1 gives 3 × 12.50 = 37.50, row 2 gives 2 × -5 = -10, and
                    // rows 3–5 are blank and give 0, so amount = 27.50. All five rows count, even
                    // those inside the collapsed fieldset.
                    var amount = lineItem1Amount + lineItem2Amount + lineItem3Amount + LineItem4Amount + lineItem5Amount;

                    // The anonymous object's property names match registered data field names.
                    // LineItemTotalDescription receives the same decimal as Amount, not text.
                    return new { LineItemTotalAmount = lineItem1Amount,LineItemTotalAmount2 = lineItem2Amount,LineItemTotalAmount3 = lineItem3Amount
                    ,LineItemTotalAmount4 = LineItem4Amount ,LineItemTotalAmount5 = lineItem5Amount, Amount = amount,LineItemTotalDescription =amount};
                })
            });


            // The trigger covers only the first row's accounting item. Changing
            // LineItemAccountingItemID2–5 does not fill a class for those rows.
            layout.Reactions.Add(new ReactionConfiguration {
                Trigger = new ReactionTriggerConfiguration("LineItemAccountingItemID"),
                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("New Invoice Accounting item to class default method", p => {

                    // Read as a nullable Guid defaulting to null, so a cleared selection takes the
                    // empty-result branch.
                    var accountingItemId = p.GetValueOr<Guid?>("LineItemAccountingItemID", null);

                    if (accountingItemId.HasValue) {
                        // Looks up the accounting item each time the selection changes and takes
                        // its DefaultAccountingClassID as the row's class.
                        var accItem = AccountingItem.Get(accountingItemId.Value);

                        return new { LineItemAccountingClassID = accItem.DefaultAccountingClassID };
                    }
                    // With no item selected, an empty object is returned, so no field value is
                    // supplied and the current class stays as it was.
                    return new { };
                })
            });
            #endregion
            // The payment schedule copy reaction is appended last, after both line-item reactions,
            // and is labelled for the new-form state.
            layout.Reactions.Add(PaymentScheduleCopyReaction("on newform"));

            // The caller gets back the same instance it passed in, now with the data fields, Items
            // and Reactions changed.
            return layout;
        }

        #endregion
    }
}

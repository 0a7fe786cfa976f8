/*
 * Extends the invoice view with shipping, audit, payment-plan, family, contact and credit-memo
 * fields, plus screens scoped to one family or one billing contact. Each scoped property passes a
 * base configuration (Grid, GridForm, New, NewForm, Edit, EditForm or Delete) through
 * RunAdjustment and then overrides its command strings, toolbar names and layout items. A state
 * and its form are paired by name: ForFamily sets LayoutCommand to "FORFAMILYFORM", the same
 * string ForFamilyForm assigns, so the two must change together. The scoped grids rename their
 * toolbar and context-menu entries to the ...ForFamily or ...ForInvoiceContactInformation
 * properties, so New, Edit and Delete lead to the scoped screens.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Data.tw_Invoice, Guid>
    {
        /// <summary>
        /// The StringLength values cap the shipping text fields: 255 here, 100 for the address,
        /// city, region and country lines, and 10 for the postal code. NewValue("") starts a new
        /// record with an empty string.
        /// </summary>
        [NiceName("Shipping Email")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(255)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingEmail { get; set; }

        /// <summary>
        /// Unlike the other shipping fields, this one has no StringLength cap and no Sortable
        /// attribute, and it is shown as a text area.
        /// </summary>
        [NiceName("Shipping Company")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingCompany { get; set; }

        [NiceName("Shipping Address1")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingAddress1 { get; set; }

        [NiceName("Shipping Address2")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingAddress2 { get; set; }

        [NiceName("Shipping City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingCity { get; set; }

        [NiceName("Shipping Region")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingRegion { get; set; }

        [NiceName("Shipping Postal Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(10)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingPostalCode { get; set; }

        [NiceName("Shipping Country")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string ShippingCountry { get; set; }

        /// <summary>
        /// New records get the current date and time through NewValue(CurrentDate), and the field
        /// is marked Disabled; Modified below is set up the same way.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// No NewValue is given, so a new record starts with this nullable id unset; ModifiedBy is
        /// the same.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// DynamicPropertyName holds two property names, PersonID and NewFamilyID, in one
        /// comma-separated string with no space between them.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlan.PaymentPlanPickList), Mode = PicklistMode.ForeignKey, DynamicPropertyName = "PersonID,NewFamilyID")]
        [NiceName("Payment Plan")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? PaymentPlanID { get; set; }

        [NiceName("Invoice Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Common.Lib.Application.StringLength(500)]
        [NewValue("")]
        public virtual string InvoiceDescription { get; set; }

        /// <summary>
        /// The second ForeignKey argument names FamilyTitle, the property declared next, as the
        /// place for the display text, so renaming FamilyTitle means changing this string.
        /// ForFamilyForm also removes the FamilyTitle grid column by that name.
        /// </summary>
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.ForeignKey)]
        [ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family")]
        [NiceName("Family")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? FamilyID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Family")]
        public string FamilyTitle { get; set; }

        /// <summary>
        /// Billing and shipping contacts use the same picklist and both show the contact's
        /// FirstName. Each writes it to its own Title property.
        /// </summary>
        [PicklistField(PicklistName = typeof(InvoiceContactInformation.InvoiceContactInformationPickList), Mode = PicklistMode.ForeignKey)]
        [ForeignKey(typeof(InvoiceContactInformation), "FirstName", "BillingInvoiceContactInformationTitle", "Billing Invoice Contact Information")]
        [NiceName("Billing Invoice Contact Information")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? BillingInvoiceContactInformationID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Billing Invoice Contact Information")]
        public string BillingInvoiceContactInformationTitle { get; set; }

        [PicklistField(PicklistName = typeof(InvoiceContactInformation.InvoiceContactInformationPickList), Mode = PicklistMode.ForeignKey)]
        [ForeignKey(typeof(InvoiceContactInformation), "FirstName", "ShippingInvoiceContactInformationTitle", "Shipping Invoice Contact Information")]
        [NiceName("Shipping Invoice Contact Information")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ShippingInvoiceContactInformationID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Shipping Invoice Contact Information")]
        public string ShippingInvoiceContactInformationTitle { get; set; }

        /// <summary>
        /// BoolDisplay gives the texts for true, false and unknown; new records start as false.
        /// </summary>
        [IsRequired]
        [NiceName("Is Credit Memo")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual Boolean IsCreditMemo { get; set; }


        /// <summary>
        /// Lists the invoices of one family: rows come from Invoice.App.GetByFamilyID, and FamilyID
        /// is named as the matching property for the record being worked on.
        /// </summary>
        public virtual StateConfiguration ForFamily
        {
            get
            {
                // Command and LayoutCommand identify this state; LayoutCommand must stay equal to
                // the value ForFamilyForm sets.
                var result = RunAdjustment(Grid);
                result.Command = "FORFAMILY";
                result.LayoutCommand = "FORFAMILYFORM";

                result.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByFamilyID");

                result.OperatingOnTypeMatchPropertyName = "FamilyID";

                return result;
            }
        }

        /// <summary>
        /// Reshapes the standard grid form so that its actions lead to the family-scoped states and
        /// action defined below.
        /// </summary>
        public virtual LayoutConfiguration ForFamilyForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORFAMILYFORM";

                // Only items that are GridConfiguration are changed. The InsertAfter call and the
                // retitling both find Edit by PropertyName, so the inserted EditForFamily entry
                // ("Edit ") keeps its own title. Only the original Edit entry becomes "Edit
                // Relationship to ".
                result.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var grid = (a as GridConfiguration);
                    grid.ColumnSetup.RemoveBy("FamilyTitle");
                    // The Delete entry keeps its place in the menu but now calls DeleteForFamily
                    // and is labelled "Remove", the same label DeleteForFamily gives itself.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFamily"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForFamily";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForFamily", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return grid;
                });

                // Pressing New in this grid opens NewForFamily instead of the plain New state.
                result.TopToolbar.ChangePropertyName("New", "NewForFamily");

                // AdjustGridSort is called only when no InitialSort is set, so an existing sort is
                // kept.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForFamily");

                result.Label = LabelConfiguration.TextOnly("Invoices");
                // BottomToolbar can be null here, so the Tree entry is removed only when a toolbar
                // exists.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }

        /// <summary>
        /// The {{#with __view}} block reads FamilyNameCalculated from the __view context, the same
        /// Family field the FamilyID ForeignKey displays. NewForFamilyForm inserts this header by
        /// its property name.
        /// </summary>
        [TemplateField]
        public string NewForFamilyTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Invoice to Family <b>{{#with __view}}{{FamilyNameCalculated}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// The label has no text, only the tw-icon-addnew icon. LayoutCommand must match the string
        /// NewForFamilyForm sets.
        /// </summary>
        public virtual StateConfiguration NewForFamily
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORFAMILY";
                result.LayoutCommand = "NEWFORFAMILYFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return result;
            }
        }

        public virtual LayoutConfiguration NewForFamilyForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                ParameterMap p = new ParameterMap("InvoiceTitle", "InvoiceTitle");

                result.LayoutCommand = "NEWFORFAMILYFORM";

                // The FamilyID field is taken off the form, so the user does not choose a family
                // on this screen.
                result.Items.RemoveBy("FamilyID");
                result.Label.Text = "Add Invoice to Family";

                // Index 0 places the header above every other field. The string must equal the
                // template property's name.
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFamilyTemplate"));
                // The item whose PropertyName is InvoiceID is replaced by a vertical fieldset. The
                // fieldset holds the same field, sized to Anchor95, under a "find or create"
                // label.
                result.Items.ReplaceBy(x => x.PropertyName == "InvoiceID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Invoice or create a new one..."), Layout = FieldSetLayout.Vertical
                    , Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("InvoiceID").WithSize(SizeConfiguration.Anchor95)
                    }});

                // The toolbar entry is renamed to SaveNewAndNew, and the Enter action is set to
                // that same name.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }

        /// <summary>
        /// Same pattern as NewForFamily, with the edit icon; EditForFamilyForm supplies the
        /// matching EDITFORFAMILYFORM layout.
        /// </summary>
        public virtual StateConfiguration EditForFamily
        {
            get
            {
                var result = RunAdjustment(Edit);

                result.Command = "EDITFORFAMILY";
                result.LayoutCommand = "EDITFORFAMILYFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return result;
            }
        }

        public virtual LayoutConfiguration EditForFamilyForm
        {
            get
            {
                var result = RunAdjustment(EditForm);

                result.LayoutCommand = "EDITFORFAMILYFORM";
                // As in NewForFamilyForm, FamilyID is taken off the form. Focus is then set with
                // MarkFirstFocusField, not by assigning FocusPropertyName.
                result.Items.RemoveBy("FamilyID");

                MarkFirstFocusField(result.Items);

                return result;
            }
        }

        /// <summary>
        /// The target of the renamed Delete entries in ForFamilyForm's context menu and top
        /// toolbar; its label becomes "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForFamily
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORFAMILY";
                result.Label.Text = "Remove";

                return result;
            }
        }

        /// <summary>
        /// Scopes the grid by the billing contact only: rows come from
        /// GetByBillingInvoiceContactInformationID. The shipping contact id plays no part in this
        /// selection.
        /// </summary>
        public virtual StateConfiguration ForInvoiceContactInformation
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORINVOICECONTACTINFORMATION";
                result.LayoutCommand = "FORINVOICECONTACTINFORMATIONFORM";

                result.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByBillingInvoiceContactInformationID");

                result.OperatingOnTypeMatchPropertyName = "BillingInvoiceContactInformationID";

                return result;
            }
        }

        public virtual LayoutConfiguration ForInvoiceContactInformationForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORINVOICECONTACTINFORMATIONFORM";

                result.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var grid = (a as GridConfiguration);
                    // Only the billing contact column is dropped; the
                    // ShippingInvoiceContactInformationTitle column stays in the grid.
                    grid.ColumnSetup.RemoveBy("BillingInvoiceContactInformationTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForInvoiceContactInformation"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForInvoiceContactInformation";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForInvoiceContactInformation", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return grid;
                });

                result.TopToolbar.ChangePropertyName("New", "NewForInvoiceContactInformation");

                // As in ForFamilyForm, the grid sort is adjusted only when no initial sort is set,
                // and Tree is removed only when a bottom toolbar exists.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoiceContactInformation");

                result.Label = LabelConfiguration.TextOnly("Invoices");
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }

        /// <summary>
        /// FirstName matches the display field in the billing ForeignKey attribute, so the header
        /// shows the same text as the contact column.
        /// </summary>
        [TemplateField]
        public string NewForInvoiceContactInformationTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Invoice to Invoice Contact Information <b>{{#with __view}}{{FirstName}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Mirrors NewForFamily for the contact-scoped grid, which reaches this state through the
        /// renamed New toolbar entry.
        /// </summary>
        public virtual StateConfiguration NewForInvoiceContactInformation
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORINVOICECONTACTINFORMATION";
                result.LayoutCommand = "NEWFORINVOICECONTACTINFORMATIONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return result;
            }
        }
    }
}

/*
 * Configures the self-service account screens: a credit-card payment view, phone number and
 * address edit views, and a list view of a person's address links. Each class derives from the
 * matching staff view and adjusts the configuration that view builds. States and actions have
 * SecureWith cleared, and loads, saves and deletes go to the account-specific application methods.
 * Type picklists are pinned to the public lists with finders off, and edit forms are trimmed of
 * tabs and advanced sections. The address list view sends its edit links to MyAccountAddressView
 * and MyAccountAddressJoinView, so that list leads into the trimmed forms defined here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Credit-card payment view. Its security is keyed to its own class name rather than inherited
    /// from PaymentView.
    /// </summary>
    [PublicView()]
    public class MyAccountPaymentView : PaymentView
    {
        /// <summary>
        /// Evaluates to "MyAccountPaymentView". It is fixed by typeof, so a subclass would still
        /// report this name.
        /// </summary>
        public string PermissionableName { get { return typeof(MyAccountPaymentView).Name; } }

        /// <summary>
        /// Pairs this view's name with the requested permission code, so every check made through
        /// this view is scoped to "MyAccountPaymentView".
        /// </summary>
        public override ViewSecurity GetSecureWith(string PermissionCode)
        {
            return new ViewSecurity(this.PermissionableName, PermissionCode);
        }

        /// <summary>
        /// Nullable and rendered through the template's money helper, so an invoice with no figure
        /// shows nothing rather than zero.
        /// </summary>
        [DataField]
        [NiceName("Outstanding Amount")]
        [TemplateColumnDisplay(TemplateText = "{{money StillDue}}")]
        public decimal? StillDue { get; set; }

        [DataField]
        [NiceName("Paid to Date")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalPaid}}")]
        public decimal? TotalPaid { get; set; }

        /// <summary>
        /// The template formats the date as month/day/year using the "m/d/Y" pattern.
        /// </summary>
        [DataField]
        [NiceName("Invoiced On")]
        [ManagedDate()]
        [TemplateColumnDisplay(TemplateText = "{{date InvoiceDate \"m/d/Y\"}}")]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Always reports "Credit Card". The setter discards whatever is assigned, so form binding
        /// cannot change the payment type.
        /// </summary>
        [DataField]
        public override string PaymentType
        {
            get
            {
                return "Credit Card";
            }
            set
            {
            }
        }

        /// <summary>
        /// Entry state for paying online. Its LayoutCommand must match the one in
        /// MakeCreditCardPaymentForm for the form to be found. The data comes from the method named
        /// as a string on Invoice.App, so that name must match the method exactly.
        /// </summary>
        public StateConfiguration MakeCreditCardPayment
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAKECREDITCARDPAYMENT",
                    LayoutCommand = "MAKECREDITCARDPAYMENTFORM",
                    Label = LabelConfiguration.TextAndIcon("Make Online Payment", "tw-icon-payment"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetOustandingInvoicesForCurrentUser")
                };
            }
        }

        /// <summary>
        /// Adds MyAccountPaymentAppliedToInvoiceView to the types the base SaveForInvoice action
        /// operates on. A new list is created when the base has none, so Add never runs on null.
        /// </summary>
        public override ActionConfiguration SaveForInvoice
        {
            get
            {
                var action = base.SaveForInvoice;
                var list = action.OperatingOnTypes ?? new List<Type>();
                list.Add(typeof(MyAccountPaymentAppliedToInvoiceView));
                action.OperatingOnTypes = list;
                return action;
            }
        }

        /// <summary>
        /// Single form combining payment entry with a grid of outstanding invoices. DataFields
        /// lists what is loaded for it, and every field, button and grid column used below is one
        /// of those names. The cursor starts on Amount and the rows are ordered by InvoiceDate.
        /// </summary>
        public LayoutConfiguration MakeCreditCardPaymentForm
        {
            get
            {
                FormConfiguration vFormConfiguration = new FormConfiguration()
                {
                    LayoutCommand = "MAKECREDITCARDPAYMENTFORM",
                    Size = SizeConfiguration.Box(800, 400),
                    DataFields = new List<string>() { "InvoiceID", "InvoiceDate", "Amount", "PaymentType", "NameOnCard", "CardNumber", "CVV2", "ExpiryMonth", "ExpiryYear", "StillDue", "TotalPaid" },
                    FocusPropertyName = "Amount",
                    InitialSort = new SortBy()
                    {
                        PropertyName = "InvoiceDate"
                    },
                    EmptyDatasetText = "You do not have any outstanding invoices.",
                    Items = new List<LayoutFieldConfiguration>()
                       {                      
                            new FieldSetConfiguration(){
                                // Card entry section. The final button is named "SaveForInvoice",
                                // which is the action property overridden above, so submitting
                                // runs that extended action.
                                Label = LabelConfiguration.TextOnly("Payment Information"),
                                Items = new List<LayoutFieldConfiguration>(){
                                    FieldConfiguration.MoneyField("Amount","Amount of Payment", new MoneyFieldConfiguration()),
                                    FieldConfiguration.Auto("NameOnCard"),
                                    new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){ 
                                        FieldConfiguration.Auto("CardNumber"),
                                        FieldConfiguration.Auto("CVV2")
                                    }),
                                    new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){ 
                                        FieldConfiguration.Auto("ExpiryMonth"),
                                        FieldConfiguration.Auto("ExpiryYear")
                                    }),       
                                    FieldConfiguration.Button("SaveForInvoice", LabelConfiguration.TextAndIcon("Make Payment", "tw-icon-payment"))                             
                                }
                            },new GridConfiguration() {
                                ColumnSetup = new List<GridColumnConfiguration>() {
				                    GridColumnConfiguration.Simple("InvoiceDate", 300),
				                    GridColumnConfiguration.Simple("Amount", 300),
				                    GridColumnConfiguration.Simple("TotalPaid", 300),
				                    GridColumnConfiguration.Simple("StillDue", 300)
                                }
                            }

                        }
                };

                // The grid is the second item after the fieldset, so it renders below the payment
                // entry.
                return vFormConfiguration;
            }
        }
    }
}

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Phone number editor for the account area, loaded and saved through account-specific
    /// application methods.
    /// </summary>
    [PublicView()]
    public class MyAccountPhoneNumberView : PhoneNumberView
    {
        /// <summary>
        /// Always true, and the setter ignores assignments, so picklist finders stay off on this
        /// view.
        /// </summary>
        public override bool DisablePicklistFinders
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Clears the security binding the base Save action carries before returning it.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                var action = base.Save;
                action.SecureWith = null;
                return action;
            }
        }

        /// <summary>
        /// Same as Save: the base Edit state is returned with SecureWith cleared.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var state = base.Edit;
                state.SecureWith = null;
                return state;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so code that holds the object as a
        /// PhoneNumberView still reaches the base property. This one binds to the public type list,
        /// one-way and required.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicPhoneNumberTypesPickList), DisableFinder = true, Mode=PicklistMode.OneWay)]
        [NiceName("Phone Number Type")]
        [IsRequired()]
        new public Guid? PhoneNumberTypeID { get; set; }

        /// <summary>
        /// Reads PhoneNumberID from the transform object and ParentID from the transform
        /// parameters, then asks PhoneNumberJoin.App which other people share this number. The
        /// result is returned as is.
        /// </summary>
        [DataField]
        public List<AlsoUsedBy> AlsoUsedBy
        {
            get
            {
                var id = GetFromTransformObject<Guid>("PhoneNumberID");
                var parentId = GetFromTransformParameters<Guid>("ParentID");
                var list  = PhoneNumberJoin.App.GetAlsoUsedBy(parentId, id);
                return list;
            }
        }

        /// <summary>
        /// Loads a join composite rather than a bare phone number, which is what supplies
        /// PhoneNumberJoinID to the edit form.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(PhoneNumberJoin.App), "GetComposite");
            }
        }

        /// <summary>
        /// Sets the size to 800 by 500, adds the join, type and sharing fields, and drops all tabs.
        /// The two inserts run in order: the notice goes to index 0, then the type picker to index
        /// 1, so the picker sits directly under the notice.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var form = base.EditForm;
                form.Size = SizeConfiguration.Box(800, 500);
                form.DataFields.Add("PhoneNumberJoinID");
                form.DataFields.Add("PhoneNumberTypeID");
                form.DataFields.Add("AlsoUsedBy");
                form.Items.RemoveBy(x => x is TabConfiguration);

                //---> insert "Also Used By"
                form.Items.InsertAt(0, FieldConfiguration.TemplateField(TemplateLibrary.AlsoUsedByPersonIsDefault("Phone Number")));

                //---> insert "phonenumbertypeid" after "Also Used By"
                form.Items.InsertAt(1, FieldConfiguration.Auto("PhoneNumberTypeID"));

                return form;
            }
        }

        /// <summary>
        /// Saves go to PhoneNumber.App.UpdateFromMyAccount instead of the base save method.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(PhoneNumber.App), "UpdateFromMyAccount");
            }
        }
    }
}

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Address editor for the account area, built from AddressView with map coordinates,
    /// salutations and advanced sections removed.
    /// </summary>
    [PublicView()]
    public class MyAccountAddressView : AddressView
    {
        /// <summary>
        /// Always true, and the setter ignores assignments.
        /// </summary>
        public override bool DisablePicklistFinders
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                var state = base.Edit;
                state.SecureWith = null;
                return state;
            }
        }

        [DataField]
        [PicklistField(PicklistName = typeof(PublicAddressTypesPickList), DisableFinder = true, Mode = PicklistMode.OneWay)]
        [NiceName("Address Type")]
        [IsRequired()]
        new public Guid? AddressTypeID { get; set; }

        /// <summary>
        /// Same lookup as the phone view, keyed on AddressID and ParentID. A null result becomes an
        /// empty list, so the template always receives a list.
        /// </summary>
        [DataField]
        public List<AlsoUsedBy> AlsoUsedBy
        {
            get
            {
                var id = GetFromTransformObject<Guid>("AddressID");
                var parentId = GetFromTransformParameters<Guid>("ParentID");
                var list = AddressJoin.App.GetAlsoUsedBy(parentId, id);
                return list ?? new List<AlsoUsedBy>();
            }
        }

        /// <summary>
        /// Loads through AddressJoin.App.GetComposite, which provides AddressJoinID for the form.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "GetComposite");
            }
        }

        public override ActionConfiguration Save
        {
            get
            {
                var action = base.Save;
                action.SecureWith = null;
                return action;
            }
        }

        /// <summary>
        /// Sections are removed by exact label text, so renaming a label in the base form would
        /// leave that section in place here. The "RecalcSalutations" toolbar entry is removed
        /// together with the salutation fieldset.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var form = base.EditForm;
                form.Size = SizeConfiguration.Box(800, 600);
                form.DataFields.Add("AddressJoinID");
                form.DataFields.Add("AddressTypeID");
                form.TopToolbar.RemoveBy("RecalcSalutations");
                form.DataFields.Add("AlsoUsedBy");
                form.Items.RemoveBy(x => x is TabConfiguration);
                form.Items.RemoveBy("Latitude");
                form.Items.RemoveBy("Longitude");
                form.Items.RemoveBy("LocationIsNotPrecise");
                form.Items.RemoveBy(x => x is FieldSetConfiguration && x.Label != null && (x.Label.Text == "Advanced" || x.Label.Text == "Salutation, Greeting, and Company Name"));
                // In the "Address Information" fieldset the last item is replaced with
                // CountryCode. The type check in the predicate guarantees the as-cast succeeds. If
                // that fieldset had no items, RemoveAt(-1) would throw.
                form.Items.ChangeBy(x => x is FieldSetConfiguration && x.Label != null && x.Label.Text == "Address Information", x =>
                {
                    var fieldset = x as FieldSetConfiguration;
                    fieldset.Items.RemoveAt(fieldset.Items.Count - 1);
                    fieldset.Items.Add(FieldConfiguration.Auto("CountryCode"));
                    return fieldset;
                });

                // Two read-only notices, each shown when DoNotPublish compares equal to its Value:
                // false shows the "allowed" text and true shows the "NOT allowed" text. They are
                // appended at the end. The sharing notice is inserted at index 0 afterwards, so it
                // still heads the form.
                form.Items.Add(new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() {
                    FieldConfiguration.TemplateField("<div style='font-size: 15px'>This address is currently <span style='color: green; font-weight: bold'>allowed to be published</span> on school directories.</div><span class='text-warning'><i class='icon-exclamation-triangle'></i> Note: If you would like to change this setting and hide your address information from school directories for yourself or your family please contact your school administration to make this change.").WithDataAwareness(new DataAwareChangeConfiguration(){
                        PropertyName = "DoNotPublish",
                        Value = false,
                        Type = DataAwareChangeTypeEnum.ComparisonResult
                    }),    
                    FieldConfiguration.TemplateField("<div style='font-size: 15px'>This address is currently <span style='color: #DD5A43; font-weight: bold'>NOT allowed to be published</span> on school directories.</div><span class='text-warning'><i class='icon-exclamation-triangle'></i> Note: If you would like to change this setting and display your address information on school directories for yourself or your family please contact your school administration to make this change.").WithDataAwareness(new DataAwareChangeConfiguration(){
                        PropertyName = "DoNotPublish",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.ComparisonResult
                    })             
                }));

                //---> insert "Also Used By"
                form.Items.InsertAt(0, FieldConfiguration.TemplateField(TemplateLibrary.AlsoUsedByPersonIsDefault("Address")));

                return form;
            }

        }

        /// <summary>
        /// Saves go to Address.App.UpdateFromMyAccount.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Address.App), "UpdateFromMyAccount");
            }
        }
    }
}

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// List of a person's address links. Its links open the account-area editors instead of the
    /// staff views.
    /// </summary>
    [PublicView()]
    public class MyAccountAddressJoinNiceView : AddressJoinView.NiceView
    {
        /// <summary>
        /// Overrides the base property (unlike the new in the edit views) and uses the public type
        /// list. It is not marked required here.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicAddressTypesPickList), DisableFinder = true, Mode=PicklistMode.OneWay)]
        [NiceName("Address Type")]
        public override Guid AddressTypeID { get; set; }

        /// <summary>
        /// Grid, New and Edit each return the base state with SecureWith cleared.
        /// </summary>
        public override StateConfiguration Grid
        {
            get
            {
                var state = base.Grid;
                state.SecureWith = null;
                return state;
            }
        }

        public override StateConfiguration New
        {
            get
            {
                var state = base.New;
                state.SecureWith = null;
                return state;
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                var state = base.Edit;
                state.SecureWith = null;
                return state;
            }
        }


        /// <summary>
        /// Fixed to MyAccountAddressJoinView. Assignments are ignored.
        /// </summary>
        public override Type MainViewType
        {
            get
            {
                return typeof(MyAccountAddressJoinView);
            }
            set
            {
            }
        }

        public override bool DisablePicklistFinders
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Retargets the address link to MyAccountAddressView with command "EDIT", so opening an
        /// address shows the trimmed form above.
        /// </summary>
        public override ViewLinkConfiguration EditThing
        {
            get
            {
                var link = base.EditThing;
                link.ViewName = typeof(MyAccountAddressView);
                link.Command = "EDIT";
                return link;
            }
        }

        /// <summary>
        /// Points at the account join view. AdjustNiceListItems then removes the "EditJoin" item
        /// from the list items.
        /// </summary>
        public override ViewLinkConfiguration EditJoin
        {
            get
            {
                var link = base.EditJoin;
                link.ViewName = typeof(MyAccountAddressJoinView);
                return link;
            }
        }

        public override List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items)
        {
            return base.AdjustNiceListItems(Items).RemoveBy("EditJoin");
        }

        /// <summary>
        /// Deletes run AddressJoin.App.DeleteForMyAccount and need no SecureWith binding.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "DeleteForMyAccount");
                action.SecureWith = null;
                return action;
            }
        }

        /// <summary>
        /// The getter always returns UpdateCompositeFromMyAccount. The setter passes a value to the
        /// base but this getter never reads it back.
        /// </summary>
        public override Func<AddressJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
        {
            get
            {
                return global::Galsanex.Platform.Application.AddressJoin.App.UpdateCompositeFromMyAccount;
            }
            set
            {
                base.MethodForUpdateComposite = value;
            }
        }
    }
}

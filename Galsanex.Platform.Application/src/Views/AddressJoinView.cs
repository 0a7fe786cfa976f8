/*
 * Adds the address-entry side of the join view. There are properties for typing a new address or
 * picking an existing one, and formatted address text read from the transform object. There are
 * also default, OK and salutation actions and a save method that can create the address along with
 * the join. The Change... methods are layout hooks: they take a configuration built elsewhere,
 * alter it and return it. The toolbar names they look up, such as NewForParent, DeleteForParent
 * and EditAddress, come from the ForParent layout. ChangeNewForParentForm and the address
 * properties work as a pair. The AddressChoice radio value shows either the existing-address
 * picker or the new-address field set, and the save goes through UpdateWithCreateAddress.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView :
        CrudViewBaseSimple<AddressJoin, AddressJoin.Full, AddressJoin.App, tw_AddressJoin, Guid>
    {
        [DataField]
        [NiceName("Make this the Primary Address")]
        public bool MakePrimary { get; set; }

        /// <summary>
        /// Always reports "Ok". The empty setter discards posted values.
        /// </summary>
        [DataField]
        public string NiceUIMode { get { return "Ok"; } set { } }

        [DataField]
        public string Formatted
        {
            get
            {
                // Returns an empty string unless the transform object is an Address. The web
                // formatter then combines the six address parts.
                Address a = TransformObject as Address;
                if (a == null) return "";
                return AddressHelper.MakeAddressForWeb(
                    a.Address1,
                    a.Address2,
                    a.City,
                    a.Region,
                    a.PostalCode,
                    a.CountryCode);
            }
        }

        [DataField]
        [NiceName("Address")]
        public string AddressText
        {
            get
            {
                // Same as Formatted, but built with the report formatter.
                Address a = TransformObject as Address;
                if (a == null) return "";
                return AddressHelper.MakeAddressForReport(
                    a.Address1,
                    a.Address2,
                    a.City,
                    a.Region,
                    a.PostalCode,
                    a.CountryCode);
            }
        }

        /// <summary>
        /// The picker writes the chosen or newly created address into AddressID and titles it with
        /// the Address1, City, Region and PostalCode template.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName=typeof(Address.AddressPickList), 
            EmptyText="Start typing address...", 
            Mode=PicklistMode.OpenTextSelect, 
            FinderEditReturnPropertyName="AddressID", 
            FinderNewReturnPropertyName="AddressID",
            FinderEditReturnTitlePropertyName="{{Address1}} {{City}}, {{Region}} {{PostalCode}}",
            FinderNewReturnTitlePropertyName="{{Address1}} {{City}}, {{Region}} {{PostalCode}}")]
        public Guid? ExistingAddressID { get; set; }

        /// <summary>
        /// Always starts as "Existing", which matches the value of the first radio option in
        /// ChangeNewForParentForm, so the existing-address picker is shown first.
        /// </summary>
        [DataField]
        public string AddressChoice { get { return "Existing"; } set { } }

        [IsRequired]
        [NiceName("Address 1")]
        [DataField]
        [DoNotEncode]
        public virtual string Address1 { get; set; }

        [NiceName("Address 2")]
        [DataField]
        [DoNotEncode]
        public virtual string Address2 { get; set; }

        [NiceName("City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual string City { get; set; }

        [NiceName("Region / State")]
        [DataField]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.OpenText)]
        [DoNotEncode]
        public virtual string Region { get; set; }

        [NiceName("Zip / Postal Code")]
        [DataField]
        [DoNotEncode]
        public virtual string PostalCode { get; set; }

        [NiceName("Country")]
        [DataField]
        [DoNotEncode]
        [WorldCountryPickList]
        public virtual string CountryCode
        {
            get
            {
                // Uses the company country setting and falls back to "US" when it is null or
                // empty. The empty setter ignores assigned values, so this field always reports
                // that result.
                string country = ClientSettingBase<string, ClientSettings.CompanyCountry>.GetValue();
                if (string.IsNullOrEmpty(country)) country = "US";
                return country;
            }
            set { }
        }

        public ActionConfiguration SetDefault
        {
            get
            {
                // Runs AddressJoin.App.MakeDefault on the selected join and marks the data as
                // changed.
                return new ActionConfiguration()
                {
                    Command = "SETDEFAULT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Set as Default", "tw-icon-attach"),
                    Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "MakeDefault"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(AddressJoin) }
                };
            }
        }

        public ActionConfiguration Ok
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "OK",
                    RevertClickTemplate = true,
                    Label = LabelConfiguration.TextOnly("Ok")
                };
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                // Saves go through UpdateWithCreateAddress instead of the base save method.
                return MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "UpdateWithCreateAddress");
            }
        }

        public ActionConfiguration RecalcSalutations
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "RECALCSALUTATIONS",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Recalc Salutations", "tw-icon-refresh"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Address) },
                    Refresh = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing AddressID throws instead of returning a validation result.
                        var id = p.GetValueOr<Guid?>("AddressID");
                        if (id == null) throw new Exception("An AddressID was not provided!");
                        var r = Address.App.RecalcSalutations(id.Value);
                        // The message is replaced only on success, so failure messages from
                        // RecalcSalutations pass through unchanged.
                        if (r.WasSuccessful) r.Message = "Salutations were recalculated";
                        return r;
                    })
                };
            }
        }

        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            // Adds the two mail flags to the grid data fields, which GridColumns also displays.
            return DataFields.AddTo("ReceiveMail").AddTo("SendOfficialDocs");
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Widens the address title column from the 200 set in GridColumns to 400.
            return Columns.ChangeWidth("AddressTitle", 400);
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Relabel the 'Edit' toolbar button as 'Edit Bridge'
            layout.TopToolbar.ChangeBy("Edit",
                x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));

            return layout;
        }

        public ActionConfiguration ChangeFastAddSave(ActionConfiguration action)
        {
            // The previous method is captured before being replaced, so the wrapper can still call
            // it.
            var originalMethod = action.Method;

            // Change the original method to catch exceptions and apply the error to the 'FastAddress' field
            action.Method = MethodConfiguration.LambdaMethod(p =>
            {
                object result = null;
                try
                {
                    result = originalMethod.Invoke(p);
                }
                catch (Exception ex)
                {
                    // An exception becomes a failed result on FastAddress. The exception text is
                    // added to a successful collection, so the message appears as a field error.
                    result = ValidationResultCollection.Success + ValidationResult.InvalidField("FastAddress", ex.Message);
                }
                var vrc = result as ValidationResultCollection;
                // Only the first exception, warning or fatal is moved to FastAddress. For example,
                // with two errors the first gets PropertyCode FastAddress and the second keeps its
                // own.
                if (vrc != null && !vrc.WasSuccessful)
                {
                    foreach (var exception in vrc.ExceptionsWarningsAndFatals)
                    {
                        exception.PropertyCode = "FastAddress";
                        break;
                    }
                }
                return result;
            });
            return action;
        }

        public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout)
        {
            var form = layout as FormConfiguration;

            // These data fields must be present for the address inputs added below to load and
            // post their values.
            form.DataFields.Add("ExistingAddressID");
            form.DataFields.Add("AddressChoice");
            form.DataFields.Add("Address1");
            form.DataFields.Add("Address2");
            form.DataFields.Add("CountryCode");
            form.DataFields.Add("City");
            form.DataFields.Add("Region");
            form.DataFields.Add("PostalCode");
            
            form.FocusPropertyName = "ExistingAddressID";

            // The first item is dropped, and the radio group inserted at 0 takes its place.
            form.Items.RemoveAt(0);

            form.Items.InsertAt(0,
                FieldConfiguration.RadioGroup("AddressChoice",
                    "Choose new or existing household address",
                    new RadioGroupConfiguration()
                    {
                        Items = new List<PickListItem>()
                        {
                            new PickListItem("Existing Household Address", "Existing"),
                            new PickListItem("New Household Address", "New")
                        }
                    })
            );

            // Position 1 holds the existing-address picker, shown only while AddressChoice is
            // Existing.
            form.Items.InsertAt(1,
                FieldConfiguration.Auto("ExistingAddressID")
                .WithDataAwareness(new DataAwareChangeConfiguration()
                {
                    PropertyName = "AddressChoice",
                    Value = "Existing",
                    Type = DataAwareChangeTypeEnum.OnSelected
                })
            );

            // Position 2 holds the new-address field set, shown only while AddressChoice is New.
            // City, Region and PostalCode share their row in the flex ratio 30:15:15.
            form.Items.InsertAt(2, new FieldSetConfiguration()
            {
                Collapsible = false,

                Label = LabelConfiguration.TextOnly("Add New Address"),

                Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CountryCode"),
                    
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("Address1"),
                            FieldConfiguration.Auto("Address2")
                        })
                        .WithLabelWidth(100),
                        
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(30)),
                            FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(15)),
                            FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(15))
                        })
                        .WithLabelWidth(100)
                },

                DataAwareness = new DataAwareChangeConfiguration()
                {
                    PropertyName = "AddressChoice",
                    Value = "New",
                    Type = DataAwareChangeTypeEnum.OnSelected
                }
            });

            return form;
        }

        public LayoutConfiguration ChangeQuickAddForm(LayoutConfiguration layout)
        {
            var form = layout as FormConfiguration;

            form.DataFields.Add("AddressTypeID");

            // AddressTypeID is always added as a data field. The field itself goes at the front of
            // the last item only when that item is a container, with flex 30 and an empty label.
            var container = form.Items.LastOrDefault() as ContainerConfiguration;
            if (container != null)
            {
                container.Items.InsertAt(0,
                    FieldConfiguration.Auto("AddressTypeID")
                        .Flex(30)
                        .WithLabel(LabelConfiguration.TextOnly("")));
            }

            return form;
        }

        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            // Insert 'RecalcSalutations' before 'DeleteForParent'
            layout.TopToolbar.InsertBefore(x => x.PropertyName == "DeleteForParent", ToolbarItemConfiguration.Action("RecalcSalutations"));
            // Insert a 'Set as Default' after 'Recalculate Salutations'
            layout.TopToolbar.InsertAfter("RecalcSalutations", ToolbarItemConfiguration.Action("SetDefault"));
            // Move the 'DeleteForParent' button after 'NewForParent'
            layout.TopToolbar.RemoveBy("DeleteForParent");
            // DeleteForParent is removed and re-added after NewForParent. InsertAfter needs
            // NewForParent to be present already, which the ForParent layout supplies.
            layout.TopToolbar.InsertAfter("NewForParent", ToolbarItemConfiguration.Action("DeleteForParent"));
            // Make the 'EditAddress' button read 'Edit Address<br />(Note: This will move entire family)'
            layout.TopToolbar.ChangeBy("EditAddress",
                x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Address<br />(Note: This will move entire family)", "tw-icon-truck")));
            // Make the 'DeleteForParent' button read 'Remove This Person From Selected Address'
            layout.TopToolbar.ChangeBy("DeleteForParent",
                x => x.WithLabel(LabelConfiguration.TextAndIcon("Remove This Person From Selected Address", "tw-icon-user-times")));
            // Make the 'NewForParent' button read 'Add New Address For This Person'
            layout.TopToolbar.ChangeBy("NewForParent",
                x => x.WithLabel(LabelConfiguration.TextAndIcon("Add New Address For This Person", "tw-icon-address-card")));

            // The CSS class is set last, after all toolbar changes.
            layout.CssClass = "tw-addressjoin-wrapper";

            return layout;
        }

        public StateConfiguration ChangeEditParentDynamic(StateConfiguration state)
        {
            // Only the label changes. The dynamic view and command lookup of EditParentDynamic
            // stay as they are.
            state.Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-editperson");
            return state;
        }
    }
}

/*
 * Configures the admin create-and-edit screens for address types: a grid, a small new form and a
 * larger edit form. Each screen is set up by overriding base-class properties, and each data
 * property carries attributes for its display name, its default on a new record, sorting,
 * searching, and whether it is hidden or disabled. The edit form is built from the new form.
 * EditFormFields takes the new form's field list and appends a tab. EditFormAdditionalDataFields
 * takes the new form's extra data fields and adds the four audit fields. The nested NiceView
 * repeats the same data properties and refers back to this class through MainViewType and
 * MainViewObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class AddressTypeView : CrudViewBaseSimple<AddressType, AddressType.Full, AddressType.App, tw_AddressType, Guid>

    {
        /// <summary>
        /// Its property attributes match the outer class's properties one for one, so a change to a
        /// field's attributes belongs in both places.
        /// </summary>
        public class NiceView : NiceCrudViewBase<AddressType, AddressType.Full, AddressType.App, tw_AddressType, Guid, NiceView>
        {

            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Address Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid AddressTypeID { get; set; }

            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Title { get; set; }

            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Default { get; set; }

            [NiceName("Is Public")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool IsPublic { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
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
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// The getter builds a new AddressType on every read and returns its
            /// GetSystemClassId(). The empty setter discards any assigned value, so this field
            /// never depends on bound data.
            /// </summary>
            [DataField]
            public Int32 SystemClassID
            {
                get { return (new AddressType()).GetSystemClassId(); }
                set { }
            }

            /// <summary>
            /// Both the fast-string mapping and the title point at Title, the one required text
            /// field besides the key.
            /// </summary>
            public override string FastStringMapsToPropertyName { get { return "Title"; } }
            public override string TitlePropertyName { get { return "Title"; } }
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; } }
            public override string QuickSaveMask { get { return "Saving..."; } }
            public override string AddLinkText { get { return "[+] Add new Address Type"; } }

            public override Type MainViewType { get { return typeof (AddressTypeView); } }
            /// <summary>
            /// Returns the outer view's grid-form label instead of defining a separate one.
            /// </summary>
            public override LabelConfiguration GridLabel
            {
                get { return MainViewObject.GridForm.Label; }
            }
        }

        public override bool UseQuickKeysForNewForm
        {
            get { return true; }
        }

        /// <summary>
        /// The 575 height makes room for the new-form fields plus the 400-high tab that
        /// EditFormFields appends.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Size.Height = 575;

            return layout;
        }
        /// <summary>
        /// The new form only shows the three fields listed in NewFormFields, so it is kept short.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Size.Height = 125;
            return layout;
        }

        #region Properties

        /// <summary>
        /// The key is generated as a new Guid for a new record. It is hidden and disabled, so it
        /// never appears as an input.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Address Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AddressTypeID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// Created and Modified default to the current time and cannot be edited. CreatedBy and
        /// ModifiedBy have no NewValue, so they start as null.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region Column Configuration

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns appear in the order they are added, with the given widths; the key
                // column is given a width of 0.
                var list = new FastColumnList();
                list.Add("Title", 240);
                list.Add("AddressTypeID", 0);
                list.Add("Default", 63);
                list.Add("IsPublic", 72);

                return list;
            }
        }
        #endregion

        #region Grid Label Configuration

        public override string GridLabelText
        {
            get
            {
                return "Address Types";
            }
        }

        public override SortBy GridInitialSort
        {
            // The grid opens sorted by Title, A to Z.
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }


        #endregion

        #region EditForm

        public override string EditFormTitle
        {
            get { return "Edit Address Type: {{Title}}"; }
        }

        /// <summary>
        /// Configures fields for the main layout
        /// </summary>
        /// <value>The form fields.</value>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is non-null; otherwise it uses the adjusted
                // NewFormFields. Either way, the edit form begins with the new form's fields in
                // the same order.
                var l = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Appends one tab, sized by Anchor95AndHeight(400). It holds the AddressJoinView
                // subview, passed "FORADDRESSTYPE", and the modifiable tab built for
                // AddressTypeID.
                l.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Address Joins", typeof(AddressJoinView), "FORADDRESSTYPE"),

                        GetModifiableTab("AddressTypeID")
                    }
                }
                );
                return l;

            }
        }

        /// <summary>
        /// useful when you have fields in the layout that are not simple
        /// FieldConfigurationBase kind of deals and you need to specifically 
        /// tell CrudViewBase about.  This way it will automatically populate
        /// the layout with that field
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the new form's extra fields into a list so the audit fields can be
                // appended. Each audit field is added only if absent, which prevents duplicates.
                // Example: the new form supplies {"AddressTypeID"}, so the result is
                // {"AddressTypeID", "Created", "CreatedBy", "Modified", "ModifiedBy"}.
                var a = NewFormAdditionalDataFields;
                List<string> l = a.ToList();

                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");

                a = l.ToArray();

                return a;
            }
        }
        #endregion

        #region NewForm

        public override string NewFormTitle
        {
            get { return "Add Address Type"; }
        }

        /// <summary>
        /// Configures fields for the new form
        /// </summary>
        /// <value>The new form fields.</value>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is built on every read, so EditFormFields can append its tab without
                // changing what later reads of this property return.
                return new List<LayoutFieldConfiguration> { 
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("IsPublic")
                };
            }
        }

        /// <summary>
        /// If we're doing a New form, then we need these values
        /// </summary>
        /// <value></value>
        public override string[] NewFormAdditionalDataFields
        {
            // AddressTypeID is not a form field, so it is listed here to be carried with the new
            // form's data. Each read returns a new array.
            get { return new string[] { "AddressTypeID" }; }
        }
        #endregion
    }
}

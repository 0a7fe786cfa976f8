/*
 * Describes how contact type records are listed and edited on an admin CRUD screen, through
 * property attributes and overridden members that the generic base classes read. Each property
 * mirrors a record column, and its attributes set the label, sorting, search, length limits,
 * starting values for new records and whether the field is hidden or read-only. The grid shows
 * four columns sorted by Title ascending. The new form lays out Title, Description and Default and
 * carries the key as extra data, while the edit form reuses that layout, adds a fieldset for the
 * key and carries the audit fields as well. The nested NiceView repeats the same properties and
 * adds quick-add texts and a link back to this class as its main view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class ContactTypeView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<ContactType, ContactType.Full, ContactType.App, Galsanex.Platform.Application.Data.tw_ContactType, System.Guid>
    {
        /// <summary>
        /// Returns the list unchanged. EditFormFields passes NewFormFields through this method
        /// whenever OverrideNewFormItems is null, so a change made here also shapes the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields;
        }

        /// <summary>
        /// Key column: a new GUID is assigned on create, and the field is hidden and disabled on
        /// forms. It reaches posted data through NewFormAdditionalDataFields and
        /// EditFormAdditionalDataFields rather than through a visible field.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey()]
        [Galsanex.Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [Common.Lib.Application.IsRequired]
        [NiceName("Contact Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ContactTypeID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters. GridInitialSort and NiceView name this property
        /// with string literals rather than nameof, so renaming it means updating those strings by
        /// hand.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(100)]
        [Searchable]
        public virtual System.String Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Common.Lib.Application.StringLength(1000)]
        [Searchable]
        [IsTextArea]
        public virtual System.String Description { get; set; }

        /// <summary>
        /// New records start as false. The three texts are shown for true, false and the unknown
        /// case.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Common.Lib.Application.NewValue(false)]
        public virtual System.Boolean Default { get; set; }

        /// <summary>
        /// Stamped with the current time on a new record and disabled for editing. It appears in no
        /// form layout and travels only through EditFormAdditionalDataFields, which names it by a
        /// literal string.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewDatetimeNow)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable and has no NewValue attribute, so nothing in this class fills it in.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        [Common.Lib.Application.IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewDatetimeNow)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// A new list is built on every read, and columns appear in the order listed here, not the
        /// property order. Entries use nameof, so renaming a property is caught at compile time.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new Common.Admin.Views.FastColumnList
                {
                    { nameof(Title), 240 },
                    { nameof(ContactTypeID), 0 },
                    { nameof(Default), 63 },
                    { nameof(Description), 120 },
                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Contact Types";
            }
        }

        /// <summary>
        /// The property is named by a literal string, so it is not checked by the compiler.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = "Title",
                    Direction = Common.Lib.Linq.SortDirection.ASC
                };
            }
        }

        /// <summary>
        /// The braced token matches the Title property name and must be kept in step with it.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Contact Type: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is null, NewFormFields builds a fresh list on each
                // read. The Add below changes whichever list this line yields.
                var Return = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);

                // Appends the fieldset from GetModifiableFieldset for the key after the new-form
                // fields, so the edit form ends with Title, Description, Default and then this
                // fieldset.
                Return.Add(GetModifiableFieldset(nameof(ContactTypeID)));

                return Return;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and appends the four audit names only if
                // each is missing. For example, ["ContactTypeID"] becomes ["ContactTypeID",
                // "Created", "CreatedBy", "Modified", "ModifiedBy"]. The Contains checks keep a
                // name from appearing twice if the new form's list already holds it.
                var Return = this.NewFormAdditionalDataFields;

                var ReturnList = Return.ToList();

                if (!ReturnList.Contains("Created"))
                {
                    ReturnList.Add("Created");
                }
                if (!ReturnList.Contains("CreatedBy"))
                {
                    ReturnList.Add("CreatedBy");
                }
                if (!ReturnList.Contains("Modified"))
                {
                    ReturnList.Add("Modified");
                }
                if (!ReturnList.Contains("ModifiedBy"))
                {
                    ReturnList.Add("ModifiedBy");
                }

                Return = ReturnList.ToArray();

                return Return;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Contact Type";
            }
        }

        /// <summary>
        /// Fields appear in this order. A new list is returned on each read, and
        /// FieldConfiguration.Auto configures each field from its property.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>{
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Description)),
                    FieldConfiguration.Auto(nameof(Default)),
                };
            }
        }

        /// <summary>
        /// Only the key is carried as extra data on create, and its value comes from the NewGuid
        /// attribute on ContactTypeID.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                var Return = new string[] {
                    nameof(ContactTypeID)
                };
                return Return;
            }
        }

        /// <summary>
        /// The last generic argument is NiceView itself. Its properties and attributes repeat those
        /// of the outer class and have to be changed together with them.
        /// </summary>
        public class NiceView : Common.Admin.Views.NiceCrudViewBase<ContactType, ContactType.Full, ContactType.App, Galsanex.Platform.Application.Data.tw_ContactType, Guid, NiceView>
        {
            [Common.Lib.Application.PrimaryKey()]
            [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
            [Common.Lib.Application.IsRequired]
            [NiceName("Contact Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid ContactTypeID { get; set; }

            [Common.Lib.Application.IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Common.Lib.Application.StringLength(100)]
            [Searchable]
            public virtual System.String Title { get; set; }

            [NiceName("Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Common.Lib.Application.StringLength(1000)]
            [Searchable]
            [IsTextArea]
            public virtual System.String Description { get; set; }

            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [Common.Lib.Application.NewValue(false)]
            public virtual System.Boolean Default { get; set; }

            [Common.Lib.Application.IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
            [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewDatetimeNow)]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Nullable<System.Guid> CreatedBy { get; set; }

            [Common.Lib.Application.IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateAndTime)]
            [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewDatetimeNow)]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Nullable<System.Guid> ModifiedBy { get; set; }
            /// <summary>
            /// Computed on every read by building a new ContactType and calling GetSystemClassId.
            /// The setter ignores any value assigned, so reads always return the computed value.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get
                {
                    return new ContactType().GetSystemClassId();
                }
                set
                {

                }
            }

            /// <summary>
            /// Both this member and TitlePropertyName point at Title through the same literal
            /// string.
            /// </summary>
            public override string FastStringMapsToPropertyName
            {
                get
                {
                    return "Title";
                }
            }

            public override string TitlePropertyName
            {
                get
                {
                    return "Title";
                }
            }

            /// <summary>
            /// Message used when a quick add is attempted with an empty string.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a title.";
                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving...";
                }
            }

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add new Contact Type";
                }
            }

            /// <summary>
            /// Links this compact view back to ContactTypeView, whose instance MainViewObject
            /// supplies the grid label below.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(ContactTypeView);
                }
            }

            /// <summary>
            /// Reuses the label from the main view's grid form instead of defining one here.
            /// </summary>
            public override Common.Admin.Views.LabelConfiguration GridLabel
            {
                get
                {
                    return this.MainViewObject.GridForm.Label;
                }
            }
        }
    }
}

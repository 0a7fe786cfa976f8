/*
 * Declares the data fields of the join view and the default grid, new-form and edit-form shapes
 * that the scoped variants in the other parts start from. The attributes on each property drive
 * keys, default values for new records, pickers, labels and sorting. The GridColumns list includes
 * zero-width entries for keys and for the dynamic-edit values (EditorViewType,
 * MapParentIDToOnEdit, EditParentCommand) that EditParentDynamic reads by name. EditFormFields is
 * derived from the new-form items, so changes to NewFormFields also flow into the edit form. The
 * Delete override sets the mask that every Delete-derived remove action inherits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView
    {
        /// <summary>The AddressJoin records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.AddressJoin.App), "GetByParentSystemClassID"));

        /// <summary>
        /// Primary key. A new record gets a fresh GUID, and the field is hidden and disabled on
        /// forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Address Join")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AddressJoinID { get; set; }

        /// <summary>
        /// The address picker accepts typed text or a selection. Results coming back from the
        /// finder are titled with the Address1, City, Region and PostalCode template.
        /// </summary>
        [PicklistField(PicklistName = typeof(Address.AddressPickList),
            Mode = PicklistMode.OpenTextSelect,
            JITDisplayPropertyName = "AddressTitle",
            FinderEditReturnTitlePropertyName = "{{Address1}} {{City}}, {{Region}} {{PostalCode}}",
            FinderNewReturnTitlePropertyName = "{{Address1}} {{City}}, {{Region}} {{PostalCode}}")]
        [ForeignKey(typeof(Address), null, "AddressTitle", "Address")]
        [IsRequired]
        [NiceName("Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AddressID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Address")]
        public string AddressTitle { get; set; }

        /// <summary>
        /// ParentID is a bare GUID. Its class comes from ParentSystemClassID, so the two must be
        /// set together.
        /// </summary>
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// The class of the parent item is an int key into SystemClass, chosen from a normal
        /// picklist.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Normal)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// AddressTypeID is optional and starts as the empty GUID on new records.
        /// </summary>
        [NewValue(NewValue.SpecialValue.EmptyGuid)]
        [PicklistField(PicklistName = typeof(AddressType.AddressTypePickList), Mode = PicklistMode.OpenText)]
        [ForeignKey(typeof(AddressType), "Title", "AddressTypeTitle", "AddressType")]
        [NiceName("Address Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AddressTypeID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Address Type")]
        public string AddressTypeTitle { get; set; }

        /// <summary>
        /// ReceiveMail and SendOfficialDocs default to true for a new join.
        /// </summary>
        [NiceName("Receive Mail")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool ReceiveMail { get; set; }

        [NiceName("Send Official Docs")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool SendOfficialDocs { get; set; }

        /// <summary>
        /// The three default flags all start as false on new records.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        [NiceName("Default Billing")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool DefaultBilling { get; set; }

        [NiceName("Default Shipping")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool DefaultShipping { get; set; }

        /// <summary>
        /// Created and Modified start at the current time and are disabled, so the form cannot edit
        /// them.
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

        /// <summary>
        /// Widths are in the units FastColumnList takes. Entries with width 0 still list the
        /// property, so values such as EditorViewType reach the rows that EditParentDynamic reads.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("Default", 63);
                columns.Add("AddressJoinID", 0);
                columns.Add("AddressTitle", 200);
                columns.Add("AddressID", 0);
                columns.Add("ParentID", 0);
                columns.Add("ParentTitle", 200);
                columns.Add("EditorViewType", 0);
                columns.Add("MapParentIDToOnEdit", 0);
                columns.Add("EditParentCommand", 0);
                columns.Add("ParentSystemClassID", 0);
                columns.Add("ParentSystemClassTitle", 100);
                columns.Add("AddressTypeTitle", 120);
                columns.Add("AddressTypeID", 0);
                columns.Add("ReceiveMail", 99);
                columns.Add("SendOfficialDocs", 144);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Address Joins";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "AddressTitle", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// The base New button is removed from the grid toolbar. The scoped layouts supply their
        /// own new-record actions.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// EditParentDynamic picks its target view from each row's EditorViewType. It passes
        /// ParentID under the key named by MapParentIDToOnEdit and takes its command from
        /// EditParentCommand, which is EDIT.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var s = base.Edit;
                s.Command = "EDITPARENTDYNAMIC";
                s.GetViewNameFromPropertyName = "EditorViewType";
                s.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                s.GetCommandFromPropertyName = "EditParentCommand";
                s.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return s;
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit relationship with Address ";
            }
        }

        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // Shows the parent's class and title, then the address title. Those fields appear
                // in EditFormAdditionalDataFields, so they are loaded for this template.
                return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Address:&nbsp;&nbsp;<b>{{AddressTitle}}</b></div>";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
                // NewFormFields. Edit and new forms therefore share one field list.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The button container is inserted at 0, and then the header is inserted at 0. The
                // final order is header first, then the EditForAddressForm button row, then the
                // remaining fields.
                fields.InsertAt(0,
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Button("EditForAddressForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                    }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The address and parent keys are removed from the edit form, and the
                // modifiable-info field set for AddressJoinID is appended last.
                fields.RemoveBy("AddressID");
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("AddressJoinID"));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form extras (AddressJoinID) and adds each audit and title
                // field once. The Contains checks skip names already listed.
                var list = NewFormAdditionalDataFields.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("ParentID")) list.Add("ParentID");
                if (!list.Contains("ParentSystemClassID")) list.Add("ParentSystemClassID");
                if (!list.Contains("ParentTitle")) list.Add("ParentTitle");
                if (!list.Contains("ParentSystemClassTitle")) list.Add("ParentSystemClassTitle");
                if (!list.Contains("AddressTitle")) list.Add("AddressTitle");
                if (!list.Contains("AddressTypeTitle")) list.Add("AddressTypeTitle");
                return list.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add relationship with Address ";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The order here sets the default new-form layout. The scoped forms remove or
                // replace entries by property name, not by position.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("AddressID"),
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("AddressTypeID"),
                    FieldConfiguration.Auto("ReceiveMail"),
                    FieldConfiguration.Auto("SendOfficialDocs"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("DefaultBilling"),
                    FieldConfiguration.Auto("DefaultShipping")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "AddressJoinID" };
            }
        }

        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        public override ActionConfiguration Delete
        {
            get
            {
                // The base delete action gains a Removing... mask. DeleteForAddress,
                // DeleteForAddressType and DeleteForParent all start from this override.
                var a = base.Delete;
                a.Mask = "Removing...";
                return a;
            }
        }
    }
}

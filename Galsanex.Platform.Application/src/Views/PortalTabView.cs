/*
 * Configures the admin CRUD screens for portal tab records keyed by a Guid. Attributes on the
 * properties set defaults, lengths, labels and display. The grid shows Title, Code and Active
 * sorted by Title, and the toolbar adds an Active filter next to search. The new form edits only
 * Code, Title and Active. The edit form reuses those fields, adds a fieldset for PortalTabID, and
 * exposes the audit fields as extra data fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{

    public class PortalTabView
        : CrudViewBaseSimple<PortalTab, PortalTab.Full, PortalTab.App, Data.tw_PortalTab, Guid>
    {

        #region properties

        /// <summary>
        /// A new record gets a fresh Guid. The key is hidden and disabled, so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Portal Tab")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid PortalTabID { get; set; }


        /// <summary>
        /// Required, starts empty and allows up to 1000 characters. Searchable, so the grid search
        /// matches on it.
        /// </summary>
        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string Code { get; set; }


        /// <summary>
        /// Optional, limited to 100 characters. It is the grid's initial sort column and appears in
        /// the edit form title.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }


        /// <summary>
        /// New tabs start active. The BoolDisplay markup renders the value as an Active or Inactive
        /// badge.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }


        /// <summary>
        /// Created and Modified default to the current time and are disabled, so the forms show
        /// them but never let them be edited. The matching By fields are nullable and have no
        /// default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        public virtual DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }








        #endregion


        public PortalTabView()
            : base()
        {
        }


        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Checkpoint: Define columns to show automatically
                var columns = new FastColumnList();
                // Widths are listed in column order. PortalTabID is listed with width 0.
                columns.Add("Title", 240);
                columns.Add("PortalTabID", 0);
                columns.Add("Code", 120);
                columns.Add("Active", 54);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Portal Tabs";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }


        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Checkpoint: Grid toolbar for displaying column filters

            var list = base.GridTopToolbar();

            // Places the Active picklist immediately after the base toolbar's Search item,
            // filtering on the Active bool column through ActiveColumnFilter.
            list.InsertAfter(t => t.Type == ToolbarItemType.Search,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active",
                    PrimitiveType.Bool,
                    "By Active Status", 120, false, true, false, true, "true"
                ));

            return list;
        }



        public override string EditFormTitle
        {
            get
            {
                return "Edit Portal Tab: {{Title}}";
            }
        }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {

                // Uses OverrideNewFormItems when it is set, and otherwise the adjusted
                // NewFormFields. Either way, the edit form shows the new-form fields plus the
                // GetModifiableFieldset entry for PortalTabID.
                var additional = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                additional.Add(GetModifiableFieldset("PortalTabID"));





                return additional;
            }
        }


        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Extends the new form's extra fields with the four audit fields, skipping any
                // already present so none appear twice. With the current list, the result is
                // PortalTabID, Created, CreatedBy, Modified, ModifiedBy.
                var original = NewFormAdditionalDataFields;

                var list = original.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");

                original = list.ToArray();

                return original;
            }
        }


        #region new


        public override string NewFormTitle
        {
            get
            {
                return "Add Portal Tab";
            }
        }


        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {

                // Only these three fields are entered by hand. The key and audit fields take the
                // NewValue defaults declared on their properties.
                var additional = new List<LayoutFieldConfiguration>();


                additional.Add(FieldConfiguration.Auto("Code"));


                additional.Add(FieldConfiguration.Auto("Title"));




                additional.Add(FieldConfiguration.Auto("Active"));

                return additional;
            }
        }


        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Checkpoint: These fields are available as DataFields, but disabled (displayed per usual, but cannot be cannot modified) on the form when new,
                // and can be changed when editing.

                return new string[] { "PortalTabID" };
            }
        }


        #endregion



    }

}

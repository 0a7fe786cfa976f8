/*
 * Admin create, read, update and delete view for import types. Attributes on each property
 * describe the field: its key, required flag, length, default and whether it is disabled. The
 * overrides then lay out the grid, the new form and the edit form. The edit form reuses the
 * new-form fields and appends a tab of related subviews. Its extra data fields extend the new
 * form's list with the audit stamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class ImportTypeView
        : CrudViewBaseSimple<ImportType, ImportType.Full, ImportType.App, tw_ImportType, Guid>
    {
        /// <summary>
        /// The key gets a fresh GUID on creation and is hidden and disabled, so users never type or
        /// change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Import Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ImportTypeID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string Code { get; set; }

        /// <summary>
        /// Created and Modified are required and default to the time of the edit call on a new
        /// record, and users cannot edit them.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.TimeOfCallToCurrentViewEdit)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Unlike Created, CreatedBy is nullable and has no NewValue, so a new record starts with
        /// no value here.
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
        [NewValue(NewValue.SpecialValue.TimeOfCallToCurrentViewEdit)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The order of the Add calls sets the column order: Title is 240 wide, the key 0
                // and Code 120.
                var list = new FastColumnList();
                list.Add("Title", width: 240);
                list.Add("ImportTypeID", width: 0); // hide this column
                list.Add("Code", width: 120);
                return list;
            }
        }

        public override string GridLabelText
        {
            get { return "Import Types"; }
        }

        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // The grid opens sorted by Title, A to Z.
                return new Common.Lib.Linq.SortBy()
                {
                     PropertyName = "Title"
                     ,Direction = Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit Import Type: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems replaces the adjusted NewFormFields outright,
                // and the tab below is appended to whichever list is used.
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);

                fields.Add(
                    new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400)
                        ,Items = new List<LayoutFieldConfiguration>()
                        {
                             SubviewConfiguration.SimpleAsFit("Import Logs", typeof(ImportLogView), "FORIMPORTTYPE")
                            ,SubviewConfiguration.SimpleAsFit("Import Column Maps", typeof(ImportColumnMapView), "FORIMPORTTYPE")
                            ,GetModifiableTab("ImportTypeID")
                        }
                    }
                );

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's list ("ImportTypeID") and adds each audit field only
                // if it is missing, giving ImportTypeID, Created, CreatedBy, Modified and
                // ModifiedBy with no duplicates.
                var a = this.NewFormAdditionalDataFields;
                var list = a.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                a = list.ToArray();
                return a;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Import Type"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The new form asks only for Title and Code; the key and the timestamps come from
                // their NewValue defaults.
                return new List<LayoutFieldConfiguration>()
                {
                     FieldConfiguration.Auto("Title")
                    ,FieldConfiguration.Auto("Code")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The hidden key still travels with the new form as a data field even though no
                // input shows it.
                return new string[] { "ImportTypeID" };
            }
        }

    }
}

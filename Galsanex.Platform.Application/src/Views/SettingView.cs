/*
 * Defines the admin create, read, update and delete view for settings. The attributed properties
 * describe each field: its label, whether it is required, its length limit and its value on
 * creation. The overrides set up the grid, the new form and the edit form. The edit form reuses
 * the new-form layout and appends a tab holding a Setting Values subview, and its extra data
 * fields extend the new form's with the audit columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Data = Galsanex.Platform.Application.Data;
using Layouts = Galsanex.Common.Admin.Views.Fast;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
namespace Galsanex.Platform.Application.Views
{
    public class SettingView : CrudViewBaseSimple<Setting, Setting.Full, Setting.App, Data.tw_Setting, Guid>
    {
        /// <summary>
        /// Each call works on the list returned by the previous one, so the order matters. Title is
        /// placed at index 0 before Description is placed at index 1, and the horizontal groupings
        /// follow. EditFormFields calls this with NewFormFields unless OverrideNewFormItems is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .MoveTo("Title", 0)
                .MoveTo("Description", 1)
                .MoveIntoHorizontal(new Layouts.Fields.Horizontal()
                {
                    "Key", "SettingCategory"
                })
                .MoveIntoHorizontal(new Layouts.Fields.Horizontal()
                {
                    "PickListType"
                });
        }

        /// <summary>
        /// The key is generated as a new Guid when a record is created, and is hidden and disabled
        /// on forms. It is not in NewFormFields, so it reaches the form only through
        /// NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired]
        [NiceName("Setting"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid SettingID { get; set; }

        [IsRequired]
        [NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, NewValue(""), IsTextArea]
        public virtual string Description { get; set; }

        [IsRequired]
        [NiceName("Key"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Key { get; set; }

        [NiceName("Setting Category"), Sortable, DataField, DoNotEncode]
        public virtual string SettingCategory { get; set; }

        [NiceName("Custom Drop-Down List"), Sortable, DataField, DoNotEncode]
        public virtual string PickListType { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on a new record and are disabled, so
        /// the user does not edit them. They are not form fields; EditFormAdditionalDataFields adds
        /// them only for the edit form.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.FULL)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.FULL)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }






        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add("Title", 240);
                // SettingID is listed with a width of 0, unlike the other columns, which have
                // widths of 120 or 240.
                cols.Add("SettingID", 0);
                cols.Add("Description", 120);
                cols.Add("Key", 120);
                cols.Add("SettingCategory", 120);
                cols.Add("PickListType", 120);
                return cols;
            }
        }
        public override string GridLabelText { get { return "Settings"; } }
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        /// <summary>
        /// The concatenation yields the literal text "Edit Setting: {{Title}}", with the property
        /// name Title inside double braces.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Setting: {{" + "Title" + "}}"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is non-null, that list is used as is and the tab below
                // is appended to it. Otherwise a fresh list built from NewFormFields is adjusted
                // and extended.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Setting Values", typeof(SettingValueView), "FORSETTING"),
                    GetModifiableTab("SettingID")
                    }
                });
                return items;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The array is copied into a list before appending, and each Contains check keeps
                // an entry from appearing twice. For example, the base ["SettingID"] becomes
                // ["SettingID", "Created", "CreatedBy", "Modified", "ModifiedBy"].
                var fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains("Created")) list.Add("Created"); 
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy"); 
                if (!list.Contains("Modified")) list.Add("Modified"); 
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy"); 
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle { get { return "Add Setting"; } }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                FieldConfiguration.Auto("Title"),
                FieldConfiguration.Auto("Description"),
                FieldConfiguration.Auto("Key"),
                FieldConfiguration.Auto("SettingCategory"),
                FieldConfiguration.Auto("PickListType")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key is listed, so the new form carries SettingID although it is not one
                // of the fields shown.
                return new[] { "SettingID" };
            }
        }

    }
}

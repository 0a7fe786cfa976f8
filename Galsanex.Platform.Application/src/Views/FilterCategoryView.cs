/*
 * Defines the admin CRUD view for a filter category record keyed by a Guid. It declares the
 * record's data properties with attribute metadata and overrides the grid, new-form and edit-form
 * settings. The new form lays out only Title and carries the key as extra data. Unless
 * OverrideNewFormItems is set, the edit form starts from those same new-form fields, then adds a
 * tab holding a Filters subview and the modifiable tab for FilterCategoryID. Its extra data fields
 * are the new form's list plus the four audit fields, so changes to the new form carry over to the
 * edit form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{

    public class FilterCategoryView : CrudViewBaseSimple<FilterCategory, FilterCategory.Full, FilterCategory.App, Data.tw_FilterCategory, System.Guid>
    {
        /// <summary>
        /// Guid key of the record; its NewValue attribute asks for a fresh Guid through
        /// SpecialValue.NewGuid, unlike Title below, whose default is a literal empty string.
        /// </summary>
        [Common.Lib.Application.PrimaryKey]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Filter Category")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Hidden]
        [Common.Admin.Views.Disabled]
        public virtual System.Guid FilterCategoryID { get; set; }

        /// <summary>
        /// Title is the only property marked Searchable and the only one with a length limit, 100.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Title")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.Searchable]
        [Common.Lib.Application.StringLength(100)]
        [Common.Lib.Application.NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// Created and Modified are required and default to SpecialValue.Now, while CreatedBy and
        /// ModifiedBy are nullable Guids with neither IsRequired nor a NewValue, so they can stay
        /// null.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Created")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }
        [Common.Admin.Views.NiceName("Created By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Modified")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }
        [Common.Admin.Views.NiceName("Modified By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        #region Grid
        /// <summary>
        /// Lists Title and then the key, with 240 given for Title and 0 for FilterCategoryID; row
        /// order comes from GridInitialSort, not from this list.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return (new FastColumnList
    {
        {"Title", 240},
        {"FilterCategoryID", 0},
    });
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Filter Categories";
            }
        }

        /// <summary>
        /// A new SortBy is built on each read, ordering the grid by Title ascending, so a caller
        /// changing the returned object does not affect later reads.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Common.Lib.Linq.SortBy()
                {
                    PropertyName = "Title",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }


        #endregion

        #region Edit Form
        public override string EditFormTitle
        {
            get
            {
                // The {{Title}} token names the Title property declared above, so the heading can
                // show the record's own title.
                return "Edit Filter Category: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems wins. Otherwise the NewFormFields layout, which
                // holds just Title, goes through AdjustNewFormItems, so the edit form begins with
                // the same fields as the new form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);


                // The tab is appended after those fields. Its first item is a FilterView subview
                // labelled "Filters" and passed the string FORFILTERCATEGORY, and its second is
                // the modifiable tab built for FilterCategoryID.
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Filters", typeof(FilterView), "FORFILTERCATEGORY"),
                        GetModifiableTab("FilterCategoryID")
                    }
                });

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's list so the key stays included; with the list below,
                // ["FilterCategoryID"] becomes ["FilterCategoryID", "Created", "CreatedBy",
                // "Modified", "ModifiedBy"].
                var additionalFields = NewFormAdditionalDataFields;
                var additionalFieldsList = additionalFields.ToList();
                // Each Contains check skips a name already present, so an override of
                // NewFormAdditionalDataFields that already lists an audit field does not produce a
                // duplicate; new names are always appended in the order Created, CreatedBy,
                // Modified, ModifiedBy.
                if (!additionalFieldsList.Contains("Created"))
                    additionalFieldsList.Add("Created");
                if (!additionalFieldsList.Contains("CreatedBy"))
                    additionalFieldsList.Add("CreatedBy");
                if (!additionalFieldsList.Contains("Modified"))
                    additionalFieldsList.Add("Modified");
                if (!additionalFieldsList.Contains("ModifiedBy"))
                    additionalFieldsList.Add("ModifiedBy");

                additionalFields = additionalFieldsList.ToArray();

                return additionalFields;
            }
        }
        #endregion

        #region New Form
        public override string NewFormTitle
        {
            get
            {
                return "Add Filter Category";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only Title is laid out, chosen by property name through FieldConfiguration.Auto.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key travels as data without being laid out as a field, and this array is the
                // base that EditFormAdditionalDataFields extends.
                return new[] { "FilterCategoryID" };
            }
        }
        #endregion




    }
}

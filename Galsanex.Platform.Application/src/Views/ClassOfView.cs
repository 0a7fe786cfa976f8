/*
 * Configures the admin CRUD screens for ClassOf records: the grid, the new form and the edit form,
 * built on CrudViewBaseSimple with a Guid key. The attributed properties set each field's rules,
 * such as required, length, searchable and sortable. The overridden properties return the layouts
 * by field name. The edit form is built on the new form: EditFormFields takes NewFormFields after
 * AdjustNewFormItems regroups them, then appends a tab of related-record subviews.
 * EditFormAdditionalDataFields likewise extends NewFormAdditionalDataFields with the audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The five type arguments bind this view to ClassOf, its Full and App types, the tw_ClassOf
    /// data type and a Guid key; ClassOfID below carries the [PrimaryKey] attribute for that key.
    /// </summary>
    public class ClassOfView
        : Common.Admin.Views.CrudViewBaseSimple<ClassOf, ClassOf.Full, ClassOf.App, Data.tw_ClassOf, System.Guid>
    {
        /// <summary>
        /// Names GraduationDate, paired with the Descending direction below. GridInitialSort
        /// further down separately names Title ascending, so a change to the default grid order
        /// should check both overrides.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {
                return "GraduationDate";
            }
        }
        public override Galsanex.Common.Lib.Linq.SortDirection GridInitialSortDirection
        {
            get
            {
                return Common.Lib.Linq.SortDirection.Descending;
            }
        }

        #region AdjustableFieldsets
        /// <summary>
        /// Passes the edit layout to RemoveTab with AdmissionView's type. EditFormFields in this
        /// class does not call this method; it starts from AdjustNewFormItems instead.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Galsanex.Common.Admin.Views.Extensions.RemoveTab(Fields, typeof(AdmissionView));
        }
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Two chained passes: Title and GraduationDate are grouped first, with 2 and 1 given
            // for them, then Description is grouped alone. The second call must take fields, not
            // Fields, or the first grouping would be lost.
            var fields = Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(Fields
                    , new Common.Admin.Views.Fast.Fields.Horizontal { { "Title", 2 }, { "GraduationDate", 1 } }
                );
            return Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(fields
                    , new Common.Admin.Views.Fast.Fields.Horizontal { "Description" }
                );

        }
        #endregion AdjustableFieldsets


        #region ConfigurableFields
        /*  used for entity with a uniqueidentifier (guid) as the primary key */
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]   
        [DataField]
        [DoNotEncode]
        [NiceName("Class Of")]
        [Sortable]
        [Hidden]
        [Disabled]
        public virtual System.Guid ClassOfID
        { get; set; }
        
        
        /*  used for entity with a string property */
        [IsRequired]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue] 
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("Title")]
        [Sortable]
        public virtual string Title
        { get; set; }
        
        
        /*  used for entity with a string property */
        [StringLength(1000)]
        [NewValue("")]
        [IsTextArea]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("Description")]
        [Sortable]
        public virtual string Description
        { get; set; }
        
        
        /*  used for entity with a datetime property */
        [ManagedDate]
        [DataField]
        [DoNotEncode]
        [NiceName("Graduation Date")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [Searchable]
        [Sortable]
        public virtual string GraduationDate
        { get; set; }


        /* used for the created timestamp */
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [IsRequired]        
        [DataField]
        [DoNotEncode]
        [NiceName("Created")]
        [Sortable]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual System.DateTime Created
        { get; set; }
        
        
        /* used for the person who created the record */
        [DataField]
        [DoNotEncode]
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        public virtual Nullable<Guid> CreatedBy
        { get; set; }
        
        
        /* used for the modified timestamp */
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NiceName("Modified")]
        [Sortable]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual System.DateTime Modified
        { get; set; }
        
        
        /* used for the person who modified the record */
        [DataField]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        public virtual Nullable<Guid> ModifiedBy
        { get; set; }
        #endregion ConfigurableFields

        #region GridView
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // ClassOfID gets 0 as its second argument, beside its [Hidden] attribute, while
                // the other columns get 240 or 120. Columns are added in this order, with Title
                // first.
                FastColumnList cols = new FastColumnList();
                cols.Add("Title", 240); 
                cols.Add("ClassOfID", 0);
                cols.Add("GraduationDate", 120);
                cols.Add("Description", 120);
                return cols;
            }
        }
        /*
             used when you don't want to display the Singular Name of the Entity in pages like the grid.
        */
        public override string GridLabelText
        {
            get
            {
                // Plural label shown in place of the singular entity name.
                return "Class Ofs";
            }
        }
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Common.Lib.Linq.SortDirection.Ascending };
            }
        }
        #endregion GridView

        #region EditView
        public override string EditFormTitle
        {
            get
            {
                // The {{Title}} token refers to the Title field by name, so renaming that property
                // means updating this string too.
                return "Edit Class Of: {{Title}}";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems, when not null, replaces the layout; otherwise the edit
                // form starts from the new form's Title, Description and GraduationDate fields as
                // regrouped by AdjustNewFormItems.
                var items = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Appends one tab after all form fields: four related-record subviews, each given
                // the same "FORCLASSOF" argument, followed by GetModifiableTab for the ClassOfID
                // key.
                items.Add(
                    new TabConfiguration{ Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>{
                            SubviewConfiguration.SimpleAsFit("Alumni", typeof(AlumnusView),"FORCLASSOF")
                            , SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView),"FORCLASSOF")
                            , SubviewConfiguration.SimpleAsFit("Inquiries", typeof(InquiryView),"FORCLASSOF")
                            , SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView),"FORCLASSOF")
                            , GetModifiableTab("ClassOfID")

                        }
                    }
                );
                return items;
            }
        }
        
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's list, ["ClassOfID"], and appends each audit field
                // only when missing, giving ["ClassOfID", "Created", "CreatedBy", "Modified",
                // "ModifiedBy"]. The Contains checks keep a name from appearing twice if
                // NewFormAdditionalDataFields already lists it.
                var additional_data = NewFormAdditionalDataFields;
                var addtl_data = additional_data.ToList<string>();
                if (!addtl_data.Contains("Created"))
                    addtl_data.Add("Created");
                if (!addtl_data.Contains("CreatedBy"))
                    addtl_data.Add("CreatedBy");
                if (!addtl_data.Contains("Modified"))
                    addtl_data.Add("Modified");
                if (!addtl_data.Contains("ModifiedBy"))
                    addtl_data.Add("ModifiedBy");
                additional_data = addtl_data.ToArray();
                return additional_data;
            }
        }
        #endregion EditView

        #region NewView
        public override string NewFormTitle
        {
            get
            {
                return "Add Class Of";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Each name must match a property above and the names AdjustNewFormItems groups;
                // this same list also seeds the edit form through EditFormFields.
                return new List<LayoutFieldConfiguration>{
                    FieldConfiguration.Auto("Title")
                    , FieldConfiguration.Auto("Description")
                    , FieldConfiguration.Auto("GraduationDate")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Lists ClassOfID as additional data rather than as a form field, since
                // NewFormFields gives it no FieldConfiguration; new records get it from its
                // NewGuid attribute.
                return new string[] { "ClassOfID" };
            }
        }
        #endregion NewView
    }
}

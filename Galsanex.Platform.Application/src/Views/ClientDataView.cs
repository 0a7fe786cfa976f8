/*
 * Configures the admin CRUD screens for ClientData records, which link a client to a name, two
 * default alarm group references and a license key. Field rules come from the property attributes,
 * and the grid, new form and edit form come from the overridden properties. NewFormFields feeds
 * AdjustNewFormItems, which regroups the five fields in three chained passes. EditFormFields
 * reuses that result and appends a modifiable fieldset. EditFormAdditionalDataFields adds the
 * audit fields to the new form's ClientDataID.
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
    /// The type arguments bind this view to ClientData, its Full and App types, tw_ClientData and a
    /// Guid key; ClientDataID carries the [PrimaryKey] attribute for that key.
    /// </summary>
    public class ClientDataView
        : Common.Admin.Views.CrudViewBaseSimple<ClientData, ClientData.Full, ClientData.App, Data.tw_ClientData, System.Guid>
    {
        #region AdjustableFieldsets
        /// <summary>
        /// Three chained passes, each taking the previous result: ClientID with Name, then the two
        /// alarm group IDs together, then LicenseKey alone. Reassigning fields each time keeps the
        /// earlier groupings; passing Fields again would drop them.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var fields = Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(Fields
                    , new Common.Admin.Views.Fast.Fields.Horizontal { "ClientID", "Name" }
                );
            fields = Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(fields
                    , new Common.Admin.Views.Fast.Fields.Horizontal { "DefaultEventAlarmGroupID", "DefaultTaskAlarmGroupID" }
                );
            return Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(fields
                    , new Common.Admin.Views.Fast.Fields.Horizontal { "LicenseKey" }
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
        [NiceName("Client Data")]
        [Sortable]
        [Hidden]
        [Disabled]
        public virtual System.Guid ClientDataID
        { get; set; }
        
        
        /*  used for FK field */
        [IsRequired]       
        [DataField]
        [DoNotEncode]
        [NiceName("Client")]
        [Sortable]
        public virtual System.Guid ClientID
        { get; set; }
        
        
        /*  used for entity with a string property */
        [IsRequired]
        [StringLength(150)]
        [NewValue("")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("Name")]
        [Sortable]
        public virtual string Name
        { get; set; }
        
        
        /*  used for FK field */
        [IsRequired]       
        [DataField]
        [DoNotEncode]
        [NiceName("Default Event Alarm Group")]
        [Sortable]
        public virtual System.Guid DefaultEventAlarmGroupID
        { get; set; }
        
        
        /*  used for FK field */
        [IsRequired]       
        [DataField]
        [DoNotEncode]
        [NiceName("Default Task Alarm Group")]
        [Sortable]
        public virtual System.Guid DefaultTaskAlarmGroupID
        { get; set; }
        
        
        /*  used for entity with a string property */
        [IsRequired]
        [StringLength(200)]
        [NewValue("")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NiceName("License Key")]
        [Sortable]
        public virtual string LicenseKey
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
                // ClientDataID gets 0 as its second argument, beside its [Hidden] attribute, while
                // every other column gets 120. ClientID and the two alarm group IDs are Guid
                // properties listed as columns directly.
                FastColumnList cols = new FastColumnList();
                cols.Add("ClientDataID", 0); 
                cols.Add("ClientID", 120);
                cols.Add("Name", 120);
                cols.Add("DefaultEventAlarmGroupID", 120);
                cols.Add("DefaultTaskAlarmGroupID", 120);
                cols.Add("LicenseKey", 120);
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
                return "Client Datas";
            }
        }
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // Default grid order is Name ascending; unlike ClassOfView, no
                // GridInitialSortProperty or GridInitialSortDirection override is given here.
                return new Common.Lib.Linq.SortBy() { PropertyName = "Name", Direction = Common.Lib.Linq.SortDirection.Ascending };
            }
        }
        #endregion GridView

        #region EditView
        public override string EditFormTitle
        {
            get
            {
                // Fixed title with no field token, unlike ClassOfView's "{{Title}}" form.
                return "Edit Client Data";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems, when not null, replaces the layout; otherwise the edit
                // form starts from the five new-form fields as regrouped by AdjustNewFormItems.
                var items = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Adds GetModifiableFieldset for the ClientDataID key after all form fields.
                // ClassOfView adds a whole tab with subviews here; this view attaches no
                // related-record subviews.
                items.Add(
                     GetModifiableFieldset("ClientDataID")
                );
                return items;
            }
        }
        
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's list, ["ClientDataID"], and appends each audit field
                // only when missing, giving ["ClientDataID", "Created", "CreatedBy", "Modified",
                // "ModifiedBy"]. The Contains checks keep a name from appearing twice.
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
                return "Add Client Data";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The three Guid keys use FieldConfiguration.Auto like the strings do. Each name
                // must match a property above and a name grouped in AdjustNewFormItems; this list
                // also seeds the edit form.
                return new List<LayoutFieldConfiguration>{
                    FieldConfiguration.Auto("ClientID"),
                    FieldConfiguration.Auto("Name"),
                    FieldConfiguration.Auto("DefaultEventAlarmGroupID"),
                    FieldConfiguration.Auto("DefaultTaskAlarmGroupID"),
                    FieldConfiguration.Auto("LicenseKey")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Lists ClientDataID as additional data rather than as a form field, since
                // NewFormFields gives it no FieldConfiguration; new records get it from its
                // NewGuid attribute.
                return new string[] { "ClientDataID" };
            }
        }
        #endregion NewView
    }
}

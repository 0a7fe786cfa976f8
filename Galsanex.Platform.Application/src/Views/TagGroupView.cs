/*
 * Admin CRUD view for tag groups. Attribute-decorated properties describe each field's key,
 * validation, display and defaults for new records, and the overrides configure the grid, its
 * toolbar and the add and edit forms. The edit form starts from the new-form layout, using
 * OverrideNewFormItems when it is non-null. It then appends a tab holding a subview of the group's
 * tags and a modifiable tab keyed on TagGroupID. The edit form's additional data fields extend the
 * new form's with the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application.Views
{
    public class TagGroupView : CrudViewBaseSimple<TagGroup, TagGroup.Full, TagGroup.App, tw_TagGroup, Guid>
    {
        //Entity Details
        [PrimaryKey]
        [IsRequired]
        [NiceName("Tag Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [NewValue( NewValue.SpecialValue.NEW_GUID )]
        public virtual Guid TagGroupID { get; set; }		//Primary Key

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual String Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual String Description { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue( true )]
        [BoolDisplay( "<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown" )]
        public virtual Boolean Active { get; set; }

        /// <summary>
        /// Created and Modified are disabled and default to the current time on a new record, while
        /// CreatedBy and ModifiedBy are nullable and have no NewValue default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay( Display = DatetimeDisplayEnum.ALL_SHORTDATETIME )]
        [Disabled]
        [NewValue( NewValue.SpecialValue.NOW )]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ALL_SHORTDATETIME)]
        [Disabled]
        [NewValue( NewValue.SpecialValue.NOW )]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        //View Details
        public override List<GridColumnConfiguration> GridColumns 
        {
            get {
                // TagGroupID is listed with a width of 0, while Title, Description and Active get
                // 240, 120 and 54.
                FastColumnList list = new FastColumnList() {
					{"Title", 240},
					{
						"TagGroupID",
						0
					},
					{"Description", 120},
					{"Active", 54}
				};
                return list;
            }
        }

        
        public override string GridLabelText { get { return "Tag Groups"; } }
        public override SortBy GridInitialSort 
        { 
            get => new SortBy() { PropertyName = "Title" };
        }
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var retVal = base.GridTopToolbar();
            // Places a boolean picklist built from ActiveColumnFilter, labelled "By Active Status"
            // with width 120, directly after the base toolbar's text search box.
            retVal.InsertAfter(t => t.Type == ToolbarItemType.TEXT_SEARCH_BOX, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.BOOL, "By Active Status", 120 ));
            return retVal;
        }
        
        /// <summary>
        /// The {{Title}} token embeds the record's Title field in the heading.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Tag Group: {{Title}}"; } }
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // In this class OverrideNewFormItems always returns a list, so the ?? fallback to
                // AdjustNewFormItems(NewFormFields) is not taken. Each get builds a new list, so
                // adding the tab below leaves the override's own result unchanged.
                var retVal = this.OverrideNewFormItems ?? this.AdjustNewFormItems( this.NewFormFields );
                // The tab holds the TagGroupJoinTagView subview with the "FORTAGGROUP" argument
                // and the modifiable tab mapped through TagGroupID.
                retVal.Add( new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight( 400 ),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Tags in this Tag Group", typeof(TagGroupJoinTagView), "FORTAGGROUP"),
                        GetModifiableTab( MapToPrimaryKeyID: "TagGroupID" )
                    }
                } );
                return retVal;
            }
        }
        public override string[] EditFormAdditionalDataFields 
        { 
            get { 
                // Starts from the new form's fields and appends each audit field only if it is not
                // already present, so none is duplicated. Here the result is TagGroupID, Created,
                // CreatedBy, Modified, ModifiedBy.
                var retVal = this.NewFormAdditionalDataFields;
                List<string> list = retVal.ToList();
                if( !list.Contains( "Created" ) )
                    list.Add( "Created" );
                if( !list.Contains( "CreatedBy" ) )
                    list.Add( "CreatedBy" );
                if( !list.Contains( "Modified" ) )
                    list.Add( "Modified" );
                if( !list.Contains( "ModifiedBy" ) )
                    list.Add( "ModifiedBy" );
                retVal = list.ToArray();
                return retVal;
            }
        }

        /// <summary>
        /// Puts Title and Active side by side in a full-width horizontal container, with
        /// Description below them. EditFormFields uses this layout ahead of its tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get {
                return new List<LayoutFieldConfiguration> {
ContainerConfiguration.Horizontal( SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
FieldConfiguration.Auto("Title"),
FieldConfiguration.Auto("Active"),
} ),
FieldConfiguration.Auto("Description"),
};
            }
        }

        public override string NewFormTitle { get { return "Add Tag Group"; } }
        /// <summary>
        /// Lists Title, Description and Active one after another. The edit form here does not read
        /// this list, because OverrideNewFormItems is non-null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields 
        {
            get {
                return new List<LayoutFieldConfiguration> {
FieldConfiguration.Auto("Title"),
FieldConfiguration.Auto("Description"),
FieldConfiguration.Auto("Active"),
};
            }
        }
        /// <summary>
        /// The key is the only additional data field for new records, and its NewValue attribute
        /// gives it a new GUID.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get => new string[]{"TagGroupID"}; }
        
    }
}

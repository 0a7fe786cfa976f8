/*
 * Describes one import map record, which pairs an ID and name from an outside system with one of
 * our own records (a Guid plus its table name), and carries creation and modification stamps.
 * Attributes on each property set the label, whether it is required, its default for new records,
 * whether it can be sorted or searched, and its length limit. The overrides below build the grid,
 * the add form and the edit form from these properties. The edit form reuses the add form's fields
 * and data fields, then adds the key's fieldset and the four audit stamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Data = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public partial class ImportLogMapView
	{
        /// <summary>
        /// The key defaults to a new Guid for new records and is hidden and disabled, so it travels
        /// as data rather than being typed in.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Import Log Map"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid ImportLogMapID { get; set; }
        
        [IsRequired]
        [NiceName("Outside System ID"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100)]
        [NewValue("")]
        public virtual string OutsideSystemID { get; set; }
        
        [IsRequired]
        [NiceName("Outside System Name"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50)]
        [NewValue("")]
        public virtual string OutsideSystemName { get; set; }
        
        /// <summary>
        /// Together with OurTable, this names the local record that the map points to.
        /// AdjustGridColumns in the other part of the class retitles its grid column "Our System
        /// ID".
        /// </summary>
        [IsRequired]
        [NiceName("Our"), Sortable, DataField, DoNotEncode]
        public virtual Guid OurID { get; set; }
        
        [IsRequired]
        [NiceName("Our Table"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50)]
        [NewValue("")]
        public virtual string OurTable { get; set; }
        
        /// <summary>
        /// Created and Modified both default to the current time and are disabled on forms.
        /// EditFormAdditionalDataFields still sends them, and their By fields, with the edit form's
        /// data.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
        
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Nullable<Guid> CreatedBy { get; set; }
        
        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }
        
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Nullable<Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Each entry pairs a property name with a column width. The key is listed with width 0,
        /// next to four columns of width 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList { { "ImportLogMapID", 0}, { "OutsideSystemID", 120}, { "OutsideSystemName", 120}, { "OurID", 120}, { "OurTable", 120} }; } }
        public override string GridLabelText { get { return "Import Log Maps"; } }
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort { get {
                return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "OutsideSystemID", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        } 
        public override string EditFormTitle { get { return "Edit Import Log Map"; } }
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // OverrideNewFormItems, when set, is used instead of the adjusted NewFormFields.
                // Either way, the key's fieldset is appended, so the edit form has the add form's
                // fields plus the key.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                fields.Add(GetModifiableFieldset("ImportLogMapID"));

                return fields;
            }
        }
        /// <summary>
        /// Starts from the add form's data fields, which here are only ImportLogMapID, and appends
        /// each audit stamp. The Contains checks stop a name from being listed twice if the base
        /// list already has it. The result is ImportLogMapID, Created, CreatedBy, Modified,
        /// ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get {
                    var data = NewFormAdditionalDataFields;
                    var flist = data.ToList();

                    if (!flist.Contains("Created")) flist.Add("Created");
					if (!flist.Contains("CreatedBy")) flist.Add("CreatedBy");
					if (!flist.Contains("Modified")) flist.Add("Modified");
					if (!flist.Contains("ModifiedBy")) flist.Add("ModifiedBy");
                    
                    data = flist.ToArray();

                    return data;
                }
            }
        public override string NewFormTitle { get { return "Add Import Log Map"; } }
        /// <summary>
        /// A new list is built on every get, so a caller that adds to it does not change later
        /// results.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>
				{
                                        FieldConfiguration.Auto("OutsideSystemID"), 
                                        FieldConfiguration.Auto("OutsideSystemName"), 
                                        FieldConfiguration.Auto("OurID"), 
                                        FieldConfiguration.Auto("OurTable")
                                };}}
        /// <summary>
        /// The key is sent with the add form as data even though it is not one of its fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new [] { "ImportLogMapID" }; } }
    }
}

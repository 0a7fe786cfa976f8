/*
 * Defines the admin screens for HeardAbout records: grid columns and initial sort, a new-record
 * form, and an edit form built on top of it, with fields described by attributes on the
 * properties. The edit form reuses the new form's items, then adds a tab with leads and a
 * modifiable tab. Its data fields are the new form's list plus four audit fields. A nested
 * NiceView repeats the same properties on a second base class and points back to HeardAboutView
 * for its main view and grid label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class HeardAboutView : CrudViewBaseSimple<HeardAbout, HeardAbout.Full, HeardAbout.App, tw_HeardAbout, Guid>
	{
		public override bool UseQuickKeysForNewForm { get { return true; } }

        /// <summary>
        /// Moves Title to the first position, then groups Order and Default into a horizontal row;
        /// the edit form reuses this result.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.MoveTo("Title", 0).MoveIntoHorizontal(new Fields.Horizontal { "Order", "Default" });
        }

		/// <summary>
		/// Key is generated as a new Guid on create and is hidden and disabled in forms.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired
		, NiceName("Heard About"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid HeardAboutID { get; set; }
		
		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
		public virtual String Title { get; set; }
		
		/// <summary>
		/// Drives GridInitialSort, so records with lower Order values list first.
		/// </summary>
		[IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
		public virtual Int32 Order { get; set; }

		[NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(false)]
		public virtual Boolean Default { get; set; }
		
		[IsRequired, NiceName("Is Public"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(true)]
		public virtual Boolean IsPublic { get; set; }
		
		/// <summary>
		/// Created and Modified default to the current time and are disabled; the edit form
		/// receives them through EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)
		, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongAmerican)]
		public virtual DateTime Created { get; set; }
		
		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }
		
		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)
		, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongAmerican)]
		public virtual DateTime Modified { get; set; }
		
		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// HeardAboutID is listed with width 0, so the key stays among the columns without taking
        /// visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList {
			{ "Title", 240 }
			,{ "HeardAboutID", 0}
			,{ "Order", 120 }
			,{ "Default", 63 }
			,{ "IsPublic", 72 }
		};}}
        
        public override string GridLabelText { get { return "Heard Abouts"; }}
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending}; }}
        public override string EditFormTitle { get { return "Edit Heard About: {{Title}}"; }}
        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted new-form
        /// fields. It then appends a tab holding leads (LeadView in its FORHEARDABOUT state) and
        /// the modifiable tab keyed by HeardAboutID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get { var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
            items.Add( new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> { SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView), "FORHEARDABOUT"), GetModifiableTab("HeardAboutID") } });
            return items;
        }}
        
        public override string[] EditFormAdditionalDataFields { get {
            // From the new form's list this yields HeardAboutID, Created, CreatedBy, Modified,
            // ModifiedBy. The Contains checks keep an audit name from appearing twice if the
            // new-form list already holds it.
            var items = NewFormAdditionalDataFields;
            var list = items.ToList();
            if(!list.Contains("Created")) list.Add("Created");
            if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
            if(!list.Contains("Modified")) list.Add("Modified");
            if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
            items = list.ToArray();
            return items; }}

        public override string NewFormTitle { get { return "Add Heard About"; }}
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> {
			FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("Order"), FieldConfiguration.Auto("Default"), FieldConfiguration.Auto("IsPublic")
		};}}
		
		/// <summary>
		/// The key travels with the new form even though it is not one of its visible fields.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get {  return new [] { "HeardAboutID"}; }}
		
		/// <summary>
		/// Second view over the same entity, built on NiceCrudViewBase. Its properties copy the
		/// outer view's attributes, so a change to one set needs the same change in the other.
		/// </summary>
		public class NiceView : NiceCrudViewBase<HeardAbout, HeardAbout.Full, HeardAbout.App, tw_HeardAbout, Guid, NiceView>
		{
			[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired
			, NiceName("Heard About"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
			public virtual Guid HeardAboutID { get; set; }
			
			[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
			public virtual String Title { get; set; }
			
			[IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
			public virtual Int32 Order { get; set; }

			[NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(false)]
			public virtual Boolean Default { get; set; }
			
			[IsRequired, NiceName("Is Public"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(true)]
			public virtual Boolean IsPublic { get; set; }
			
			[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)
			, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongAmerican)]
			public virtual DateTime Created { get; set; }
			
			[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
			public virtual Guid? CreatedBy { get; set; }
			
			[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)
			, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongAmerican)]
			public virtual DateTime Modified { get; set; }
			
			[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
			public virtual Guid? ModifiedBy { get; set; }
            
            [DataField]
            public int SystemClassID
            {
                get
                {
                    // Computed from a fresh HeardAbout on each read; the empty setter discards any
                    // assigned value, so binding cannot change it.
                    return new HeardAbout().GetSystemClassId();
                }
                set { }
            }

			/// <summary>
			/// Both the fast-string mapping and the title point at Title, the same property the
			/// quick-add empty-string message below refers to.
			/// </summary>
			public override string FastStringMapsToPropertyName { get { return "Title"; }}
			
			public override string TitlePropertyName { get { return "Title"; }}
			
			public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; }}
			
			public override string QuickSaveMask { get { return "Saving..."; }}
			
			public override string AddLinkText { get { return "[+] Add new Heard About"; }}
			
			public override Type MainViewType { get { return typeof(HeardAboutView); }}
			
			/// <summary>
			/// Takes the label from the grid form of the main view object rather than defining one
			/// here.
			/// </summary>
			public override LabelConfiguration GridLabel { get { return base.MainViewObject.GridForm.Label; }}
			
		}
    }
}

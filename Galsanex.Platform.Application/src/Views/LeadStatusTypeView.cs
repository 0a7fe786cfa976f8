/*
 * Configures the admin create/read/update/delete view for lead status type records. The attributed
 * properties declare its data fields. The overrides supply the grid columns, the initial sort and
 * the form layouts. The edit form is built on top of the new form: its field list starts from the
 * new-form items and gains a tab, and its extra data fields extend the new-form array with the
 * four audit fields. So a change to a new-form member also changes the edit form.
 */
namespace Galsanex.Platform.Application.Views {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;
	using System.Web.UI;

	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Common.Admin;
	using Galsanex.Common.Admin.Views;

	public class LeadStatusTypeView : CrudViewBaseSimple<LeadStatusType, LeadStatusType.Full, LeadStatusType.App, Data.tw_LeadStatusType, Guid> {

		#region DataFields

		[PrimaryKey]
		[NewValue( NewValue.SpecialValue.NOVALUE )]
		[IsRequired]
		[NiceName( "Lead Status Type" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
        public virtual Guid LeadStatusTypeID { get; set; }

		[IsRequired]
		[NiceName( "Title" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength( 100 )]
		[NewValue("")]
        public virtual String Title { get; set; }

		[IsRequired]
		[NiceName( "Created" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.SpecialValue.NOW )]
        public virtual DateTime Created { get; set; }

		[NiceName( "Created By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName( "Modified" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.SpecialValue.NOW )]
        public virtual DateTime Modified { get; set; }

		[NiceName( "Modified By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#region GridViewConfiguration

		public override List<GridColumnConfiguration> GridColumns { 
			get {
				var cols = new FastColumnList();
				cols.Add( "Title", 240 );
				// The key is listed alongside Title with a width of 0.
				cols.Add( "LeadStatusTypeID", 0 );
				return cols;
			}
		}

		public override String GridLabelText { 
			get {
				return "Lead Status Types";
			}
		}

		public override SortBy GridInitialSort {
			get {
				return new SortBy {
					PropertyName = "Title",
					Direction = SortDirection.Ascending
				};
			}
		}

		#endregion

		#region EditFormConfiguration

		public override String EditFormTitle {
			get {
				return "Edit Lead Status Type: {{Title}}";
			}
		}


		public override List<LayoutFieldConfiguration> EditFormFields { 
			get {

				// When OverrideNewFormItems is non-null it is used as the starting list.
				// Otherwise, the list NewFormFields builds afresh on each read is passed through
				// AdjustNewFormItems.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// After the new-form fields comes one tab holding a LeadStatusView sub-view and
				// the tab GetModifiableTab returns for the LeadStatusTypeID key.
				fields.Add(
					new TabConfiguration {
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration> {
							SubviewConfiguration.SimpleAsFit( "Lead Statuses", typeof(LeadStatusView), "FORLEADSTATUSTYPE" ),
							GetModifiableTab( "LeadStatusTypeID" )
						}
					}
				);
				return fields;
			}
		}

		public override String[] EditFormAdditionalDataFields {
			get {

				var fields = NewFormAdditionalDataFields;

				//  Add these fields for the tab:
				var fieldList = fields.ToList();
				// The Contains checks keep an audit field from appearing twice if the new-form
				// array already names it. For example, {"LeadStatusTypeID"} becomes
				// {"LeadStatusTypeID", "Created", "CreatedBy", "Modified", "ModifiedBy"}.
				if( !fieldList.Contains( "Created" ) ) fieldList.Add( "Created" );
				if( !fieldList.Contains( "CreatedBy" ) ) fieldList.Add( "CreatedBy" );
				if( !fieldList.Contains( "Modified" ) ) fieldList.Add( "Modified" );
				if( !fieldList.Contains( "ModifiedBy" ) ) fieldList.Add( "ModifiedBy" );

				fields = fieldList.ToArray();

				return fields;
			}
		}

		#endregion

		#region NewFormConfiguration

		public override String NewFormTitle {
			get {
				return "Add Lead Status Type";
			}
		}


		public override List<LayoutFieldConfiguration> NewFormFields { 
			get {
				return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("Title")
				};
				
			}
		}
		   
		public override String[] NewFormAdditionalDataFields {
			get {
				// The key is named here although NewFormFields lays out only Title.
				// EditFormAdditionalDataFields starts from this array.
				return new[] { "LeadStatusTypeID" };
			}
		}

		#endregion


	}
}

/*
 * Defines the admin create, read, update and delete view for client type map records, with
 * attributes on each property that set labels, defaults, search, sort and edit limits. The grid
 * shows Title, the ID, UniqueCode, ClassName and ValueID, sorted by Title. The add form lists four
 * editable fields. The edit form reuses that list and appends a fieldset keyed on ClientTypeMapID.
 * The edit form's extra data fields extend the add form's with the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	public class ClientTypeMapView : CrudViewBaseSimple<ClientTypeMap, ClientTypeMap.Full, ClientTypeMap.App, tw_ClientTypeMap, Guid>
	{
		/// <summary>
		/// A new record gets a fresh Guid here. Because the field is hidden and disabled, it
		/// reaches the forms only as an additional data field.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Client Type Map")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid ClientTypeMapID { get; set; }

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
		[NiceName("Unique Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string UniqueCode { get; set; }

		[IsRequired]
		[NiceName("Class Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string ClassName { get; set; }

		/// <summary>
		/// This is the only mapped field that is neither required nor disabled, so it may be left
		/// empty.
		/// </summary>
		[NiceName("Value")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ValueID { get; set; }

		/// <summary>
		/// Both Created and Modified default to the current time on a new record and are disabled
		/// in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#region Grid View

		public override List<GridColumnConfiguration> GridColumns { get {
			var fcl = new FastColumnList();
			fcl.Add( "Title", 240 );
			fcl.Add( "ClientTypeMapID", 0 );
			fcl.Add( "UniqueCode", 120 );
			fcl.Add( "ClassName", 120 );
			fcl.Add( "ValueID", 120 );
			return fcl;
		} }

		public override string GridLabelText { get { return "Client Type Maps"; } }


		public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending, }; } }

		#endregion

		#region Edit View

		public override string EditFormTitle { get { return "Edit Client Type Map: {{Title}}"; } }

		public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields { get {
			// OverrideNewFormItems wins whenever it is non-null. Otherwise the add form's four
			// fields are adjusted and reused, so edit shows them plus the ClientTypeMapID
			// fieldset.
			var fcl = OverrideNewFormItems ?? AdjustNewFormItems( NewFormFields );
			fcl.Add( GetModifiableFieldset("ClientTypeMapID") );
			return fcl;
		} }

		/// <summary>
		/// Starting from {"ClientTypeMapID"}, the result is ClientTypeMapID, Created, CreatedBy,
		/// Modified, ModifiedBy. The Contains checks keep names unique if the base list already
		/// holds any of them.
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get {
			var flds = this.NewFormAdditionalDataFields;
			var current = flds.ToList();
			// Additional data fields for hidden fields
			if (!current.Contains("Created")) current.Add("Created");
			if (!current.Contains("CreatedBy")) current.Add("CreatedBy");
			if (!current.Contains("Modified")) current.Add("Modified");
			if (!current.Contains("ModifiedBy")) current.Add("ModifiedBy");
			flds = current.ToArray();
			return flds;
		} }

		#endregion

		#region New View

		public override string NewFormTitle { get { return "Add Client Type Map"; } }
		/// <summary>
		/// A new list is built on every read, so the Add in EditFormFields never changes later
		/// reads of this property.
		/// </summary>
		public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>() {
			FieldConfiguration.Auto("Title"),
			FieldConfiguration.Auto("UniqueCode"),
			FieldConfiguration.Auto("ClassName"),
			FieldConfiguration.Auto("ValueID"),
		}; } }
		public override string[] NewFormAdditionalDataFields { get { return new string[]{"ClientTypeMapID"}; } }
		#endregion
	}
}

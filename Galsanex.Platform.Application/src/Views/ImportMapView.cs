/*
 * Defines the admin CRUD view for import map records, each pairing an old table name and integer
 * ID with a new table name and Guid ID, plus the time the row was imported. The attributed
 * properties describe each field, and the overrides below describe the grid and the add and edit
 * forms. The edit form reuses the new-form field list after it passes through AdjustNewFormItems,
 * unless OverrideNewFormItems is set. The edit form's extra data fields are a copy of the new
 * form's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
	public class ImportMapView : CrudViewBaseSimple<ImportMap, ImportMap.Full, ImportMap.App, Data.tw_ImportMap, Guid>
	{
		/// <summary>
		/// Each MoveIntoHorizontal call works on the list returned by the one before it, so
		/// OldTable and NewTable are grouped first, then OldID and NewID, and Imported gets a
		/// horizontal container of its own.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			var horizontal = Fields.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
				{
				"OldTable",
				"NewTable"
			});
var horizontal2 = horizontal.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
				{
				"OldID",
				"NewID"
			});
return horizontal2.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
				{
				"Imported"
			});
		}

	    /// <summary>
	    /// The key is generated as a new Guid and is hidden and disabled, so it reaches the form
	    /// only through NewFormAdditionalDataFields.
	    /// </summary>
	    [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Import Map")]
		[Sortable]
		[DataField]
		[Hidden]
		[DoNotEncode]
		[Disabled]
		public virtual Guid ImportMapID { get; set; }

		[IsRequired]
		[NiceName("Old Table")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(200)]
		[Searchable]
		[NewValue("")]
		public virtual string OldTable { get; set; }

		[IsRequired]
		[NiceName("New Table")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(200)]
		[Searchable]
		[NewValue("")]
		public virtual string NewTable { get; set; }

		/// <summary>
		/// The old side's key is an int while NewID below is a Guid, so each row maps one
		/// integer-keyed record to one Guid-keyed record.
		/// </summary>
		[IsRequired]
		[NiceName("Old")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int OldID { get; set; }

		[IsRequired]
		[NiceName("New")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid NewID { get; set; }

		/// <summary>
		/// Defaults to the current time when a new record is created.
		/// </summary>
		[IsRequired]
		[NiceName("Imported")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		public virtual DateTime Imported { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Every column except the key is given a width of 120.
				return new FastColumnList
				{
					"ImportMapID",
					{ "OldTable", 120 },
					{ "NewTable", 120 },
					{ "OldID", 120 },
					{ "NewID", 120 },
					{ "Imported", 120 },
				};
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Import Maps";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy()
				{
					PropertyName = "OldTable",
					Direction = SortDirection.Ascending
				};
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return "Edit Import Map";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Editing shows the same layout as adding.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Converting to a list and back returns a new array with the same contents as
				// NewFormAdditionalDataFields, which holds only ImportMapID.
				var current = NewFormAdditionalDataFields;
				var currentAsList = current.ToList();
				current = currentAsList.ToArray();
				return current;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add Import Map";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("OldTable"),
					FieldConfiguration.Auto("NewTable"),
					FieldConfiguration.Auto("OldID"),
					FieldConfiguration.Auto("NewID"),
					FieldConfiguration.Auto("Imported"),
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// ImportMapID is not among the visible new-form fields, so it is sent as extra
				// data to keep the record's key with the form.
				return new string[]
				{
					"ImportMapID"
				};
			}
		}
	}
}

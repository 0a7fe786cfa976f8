/*
 * Defines an admin CRUD view over diploma type records. Attributes on each property set its
 * display name, validation, sorting and search flags, and the value a new record starts with. The
 * grid lists title, id, code, default flag and order, sorted ascending by Order. The edit form
 * reuses the new-form fields, appends a tab holding an Admissions subview and a modifiable tab
 * keyed by DiplomaTypeID, and extends the new-form data fields with the audit columns.
 */
namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib.Application;

	public class DiplomaTypeView : CrudViewBaseSimple<DiplomaType, DiplomaType.Full, DiplomaType.App, Data.tw_DiplomaType, Guid>
	{
		/// <summary>
		/// Key of the record: each new record gets a fresh GUID, and it is marked Hidden and
		/// Disabled so forms cannot change it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGUID)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Diploma Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden, Disabled]
		public virtual Guid DiplomaTypeID { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual System.String Title { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(10)]
		[NewValue("")]
		public virtual System.String Code { get; set; }

		/// <summary>
		/// Shown as "Yes" or "No", with "unknown" as the third label the attribute takes.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual System.Boolean Default { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual System.Int32 Order { get; set; }
		/// <summary>
		/// Created and Modified both start at the current time on a new record and are Disabled,
		/// like the two "By" fields.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }


		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new Galsanex.Common.Admin.Views.FastColumnList();
				columns.Add("Title", 240);
				// The id column is added with width zero.
				columns.Add("DiplomaTypeID", 0);
				columns.Add("Code", 120);
				columns.Add("Default", 63);
				columns.Add("Order", 120);
				return columns;
			}
		}
		public override string GridLabelText { get { return "Diploma Types"; } }

		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Order", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
			}
		}

		public override string EditFormTitle { get { return "Edit Diploma Type: {{Title}}"; } }
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Starts from OverrideNewFormItems when it is not null, else from the adjusted
				// new-form fields, so the edit form shows those fields with the tab below them.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>()
						{
							SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORDIPLOMATYPE"),
							GetModifiableTab("DiplomaTypeID")
						}
					});
				return fields;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// The Contains checks keep each audit field from appearing twice; with the base
				// array {"DiplomaTypeID"} the result is DiplomaTypeID, Created, CreatedBy,
				// Modified, ModifiedBy.
				var fields = NewFormAdditionalDataFields;
				var listOfFields = fields.ToList();

				if (!listOfFields.Contains("Created"))
					listOfFields.Add("Created");
				if (!listOfFields.Contains("CreatedBy"))
					listOfFields.Add("CreatedBy");
				if (!listOfFields.Contains("Modified"))
					listOfFields.Add("Modified");
				if (!listOfFields.Contains("ModifiedBy"))
					listOfFields.Add("ModifiedBy");
				fields = listOfFields.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle { get { return "Add Diploma Type"; } }
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Code"),
					FieldConfiguration.Auto("Default"),
					FieldConfiguration.Auto("Order")
				};
			}
		}
		/// <summary>
		/// DiplomaTypeID is listed here because the new form has no field for it, yet the record
		/// still needs its key.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new string[] { "DiplomaTypeID" }; } }
	}
}

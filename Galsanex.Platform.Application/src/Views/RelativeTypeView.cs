/*
 * Defines the admin CRUD screen for relative types. It declares the record's properties with
 * attributes, the grid's columns and initial sort, and the layouts of the new and edit forms. The
 * edit form starts from the new form's field list and adds a tab of subviews. The edit form's
 * extra data fields extend the new form's list. AdjustNewForm puts a note about the
 * self-referencing counterpart key at the top of the new form, and AdjustEditForm drops the first
 * item of whatever layout it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application.Views
{
	public class RelativeTypeView : CrudViewBaseSimple<RelativeType, RelativeType.Full, RelativeType.App, tw_RelativeType, Guid>
	{
		#region Public Methods

		/// <summary>
		/// Removes the item at index 0 of the passed layout and returns the same object, so any
		/// caller keeping a reference sees the change.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			layout.Items.RemoveAt(0);
			return layout;
		}

		/// <summary>
		/// Inserting at index 0 places the counterpart note ahead of every other item; the same
		/// layout object is changed and returned.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			layout.Items.InsertAt(0, FieldConfiguration.TemplateField(@"When inserting a new Relative Type, if it's Counterpart is itself, you must add it with some OTHER Counterpart first.  Then go back and Edit the Relative Type and set it's Counterpart to itself.  This is because of self-referencing Foreign Key."));
			return layout;
		}
		
		#endregion Public Methods

		
		#region Public Properties

		/// <summary>
		/// The key gets a new Guid on new records and is marked hidden and disabled, so users never
		/// type it. The grid and the form data fields still carry it by name.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Relative Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public virtual Guid RelativeTypeID { get; set; }

		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title { get; set; }

		[NiceName("Female Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public virtual string FemaleTitle { get; set; }

		[NiceName("Male Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public virtual string MaleTitle { get; set; }

		// SPECIAL FIELD -------------------------------------------------------------- BEGIN
		[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.WithNull)]
		[ForeignKey(typeof(RelativeType), "Title", "CounterpartRelativeTypeTitle", @"Counterpart Relative Type")]
		[NiceName("Counterpart Relative Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public virtual Guid CounterpartRelativeTypeID { get; set; }
		#region Counterpart Fields (from CounterpartRelativeTypeID)
		/// <summary>
		/// Holds the counterpart's title as its own field. The ForeignKey attribute on
		/// CounterpartRelativeTypeID names this property together with RelativeType's Title, and
		/// the grid and edit data fields list this name instead of the raw Guid.
		/// </summary>
		[DataField()]
		[Sortable()]
		[Searchable()]
		[NiceName("Counterpart Relative Type")]
		public String CounterpartRelativeTypeTitle { get; set; }
		#endregion Counterpart Fields (from CounterpartRelativeTypeID)
		// SPECIAL FIELD -------------------------------------------------------------- END

		[IsRequired()]
		[NiceName("Order")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		public virtual int Order { get; set; }

		[IsRequired()]
		[NiceName("Is Public")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool IsPublic { get; set; }

		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NowDate)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NowDate)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Columns appear in the order added. The two Guid ID columns are listed with width 0, each
		/// next to the readable title column that describes it.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var cols = new FastColumnList();
				cols.Add("Title", 240);
				cols.Add("RelativeTypeID", 0);
				cols.Add("FemaleTitle", 120);
				cols.Add("MaleTitle", 120);
				cols.Add("CounterpartRelativeTypeTitle", 120);
				cols.Add("CounterpartRelativeTypeID", 0);
				cols.Add("Order", 120);
				cols.Add("IsPublic", 72);
				return cols;
			}
		}

		public override string GridLabelText
		{
			get { return "Relative Types"; }
		}

		/// <summary>
		/// Rows first appear sorted ascending by Order, the number users set on each relative type.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy()
				{
					PropertyName = "Order",
					Direction = SortDirection.Asc,
				};
			}
		}

		public override string EditFormTitle
		{
			get { return @"Edit Relative Type: {{Title}}"; }
		}

		/// <summary>
		/// Takes the base's override of the new-form items if there is one, or else the adjusted
		/// NewFormFields. It then appends one tab holding three subviews, each passed
		/// FORRELATIVETYPE, plus the modifiable tab keyed on RelativeTypeID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var layout = base.OverrideNewFormItems ?? base.AdjustNewFormItems(this.NewFormFields);
				layout.AddRange(new[] {
					new TabConfiguration
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit(@"Lead Join People", typeof(LeadJoinPersonView), @"FORRELATIVETYPE"),
							SubviewConfiguration.SimpleAsFit(@"Person Joins", typeof(PersonJoinView), @"FORRELATIVETYPE"),
							SubviewConfiguration.SimpleAsFit(@"Inquiry Joins", typeof(InquiryJoinView), @"FORRELATIVETYPE"),
							GetModifiableTab("RelativeTypeID"),
						},
					},
				});
				return layout;
			}
		}

		/// <summary>
		/// Starts from the new form's array, so RelativeTypeID comes first. It then appends the
		/// audit fields and the counterpart title, giving six names: RelativeTypeID, Created,
		/// CreatedBy, Modified, ModifiedBy and CounterpartRelativeTypeTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var fields = this.NewFormAdditionalDataFields;
				var list = fields.ToList();
				// Each Contains check keeps a name from being added twice if the new form's array
				// already holds it.
				if (!list.Contains(@"Created")) list.Add(@"Created");
				if (!list.Contains(@"CreatedBy")) list.Add(@"CreatedBy");
				if (!list.Contains(@"Modified")) list.Add(@"Modified");
				if (!list.Contains(@"ModifiedBy")) list.Add(@"ModifiedBy");
				if (!list.Contains(@"CounterpartRelativeTypeTitle")) list.Add(@"CounterpartRelativeTypeTitle");
				fields = list.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle
		{
			get { return @"Add Relative Type"; }
		}

		/// <summary>
		/// Leaves out the ID and the audit fields. Each read builds a fresh list, so code that
		/// appends to a returned list does not change what the next read returns.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("FemaleTitle"),
					FieldConfiguration.Auto("MaleTitle"),
					FieldConfiguration.Auto("CounterpartRelativeTypeID"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("IsPublic"),
				};
			}
		}
		
		/// <summary>
		/// Only the key travels with the new form as extra data; EditFormAdditionalDataFields
		/// builds on this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get { return new[] { @"RelativeTypeID" }; }
		}

		#endregion Public Properties


	}
}

/*
 * Defines the admin CRUD view for donation pledge log records. Attributed properties describe each
 * field, and the overridden members supply the grid columns, the initial sort and the new and edit
 * form layouts. The ForDonation family of states, layouts and actions starts from the base Grid,
 * New, Edit and Delete configurations through RunAdjustment. It then gives them donation-scoped
 * command names, so a log grid shown for one donation routes its toolbar, context menu and
 * double-click to the scoped variants. The edit form builds on the new form's field list, and its
 * extra data fields extend the new form's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using D = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class DonationPledgeLogView : CrudViewBaseSimple<DonationPledgeLog, DonationPledgeLog.Full, DonationPledgeLog.App, D.tw_DonationPledgeLog, Guid>
	{
		/// <summary>
		/// Key column: a new record gets a fresh Guid, and the field is hidden and disabled in
		/// forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Donation Pledge Log")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid DonationPledgeLogID { get; set; }

		/// <summary>
		/// Chosen from a drop-down fed by Donation.DonationPickList.
		/// </summary>
		[PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(Donation), "DonationType", "DonationTitle", "Donation")]
		[IsRequired]
		[NiceName("Donation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid DonationID { get; set; }

		/// <summary>
		/// Not required or virtual. It is filled as extra data on edit, shown as a grid column and
		/// used as the initial sort.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Donation")]
		public string DonationTitle { get; set; }

		/// <summary>
		/// Held as a string of at most 50 characters rather than a DateTime.
		/// </summary>
		[IsRequired]
		[NiceName("Log Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[ManagedDate]
		public virtual string LogDate { get; set; }

		/// <summary>
		/// Required, yet new records start with an empty string, so the user must type a message
		/// before saving.
		/// </summary>
		[IsRequired]
		[NiceName("Message")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual string Message { get; set; }

		/// <summary>
		/// Both amounts are nullable, so a log entry can leave either side empty.
		/// </summary>
		[NiceName("Old Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Nullable<decimal> OldAmount { get; set; }

		[NiceName("New Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Nullable<decimal> NewAmount { get; set; }

		/// <summary>
		/// Created and Modified default to the current time on new records. All four audit fields
		/// are disabled in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Nullable<Guid> CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Nullable<Guid> ModifiedBy { get; set; }

		public virtual StateConfiguration ForDonation
		{
			get
			{
				// Starts from the base grid state and renames its commands. Rows are loaded by
				// DonationPledgeLog.App.GetByDonationID, matched on the DonationID property.
				var result = RunAdjustment(Grid);
				result.Command = "FORDONATION";
				result.LayoutCommand = "FORDONATIONFORM";
				result.Method = MethodConfiguration.MethodInvoke(typeof (DonationPledgeLog.App), "GetByDonationID");
				result.OperatingOnTypeMatchPropertyName = "DonationID";
				return result;
			}
		}

		public virtual LayoutConfiguration ForDonationForm
		{
			get
			{
				var result = RunAdjustment(GridForm);
				result.LayoutCommand = "FORDONATIONFORM";
				// Reworks every grid item in the layout. The DonationTitle column is dropped
				// because every row belongs to the one donation the grid is filtered by. Delete
				// becomes DeleteForDonation titled "Remove", and double-click opens
				// EditForDonation. The inserted entry has PropertyName EditForDonation, so the
				// later retitle, which matches only "Edit", leaves it alone.
				result.Items.ChangeBy(a => (a as GridConfiguration) != null, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("DonationTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForDonation";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForDonation";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDonation", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				result.TopToolbar.ChangePropertyName("New", "NewForDonation");
				// The base sort is applied only when the layout has no initial sort of its own.
				if (result.InitialSort == null) AdjustGridSort(result);
				result.TopToolbar.ChangePropertyName("Delete", "DeleteForDonation");
				result.Label = LabelConfiguration.TextOnly("Donation Pledge Logs");
				// The bottom toolbar may be null, so its Tree entry is removed only when the
				// toolbar exists.
				if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
				result.FocusPropertyName = FirstFocusableField(result.Items);

				return result;
			}
		}

		[TemplateField]
		public string NewForDonationTemplate
		{
			// The header shows the DonationType of the current view, read through the __view
			// context.
			get { return "<div class='tw-info-header'>Add Donation Pledge Log to Donation <b>{{#with __view}}{{DonationType}}{{/with}}</b></div>"; }
		}

		public virtual StateConfiguration NewForDonation
		{
			get
			{
				var result = RunAdjustment(New);
				result.Command = "NEWFORDONATION";
				result.LayoutCommand = "NEWFORDONATIONFORM";
				result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return result;
			}
		}

		public virtual LayoutConfiguration NewForDonationForm
		{
			get
			{
				var result = RunAdjustment(NewForm);
				var map = new ParameterMap("DonationPledgeLogTitle", "DonationPledgeLogTitle");
				result.LayoutCommand = "NEWFORDONATIONFORM";
				// DonationID is taken out of the form, and the template header becomes the first
				// item.
				result.Items.RemoveBy("DonationID");
				result.Label.Text = "Add Donation Pledge Log to Donation";
				result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationTemplate"));
				// If an item for DonationPledgeLogID is present, it is swapped for a horizontal
				// fieldset holding that field at Anchor95 size.
				result.Items.ReplaceBy(x => x.PropertyName == "DonationPledgeLogID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Pledge Log or create a new one..."),
						Layout = FieldSetLayout.Horizontal,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DonationPledgeLogID").WithSize(SizeConfiguration.Anchor95) }
					});
				// The save-and-continue button becomes save-and-new, and Enter triggers it, so
				// several logs can be added in a row.
				result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				result.TopToolbar.SetEnter("SaveNewAndNew");
				result.FocusPropertyName = FirstFocusableField(result.Items);
				return result;
			}
		}

		public virtual StateConfiguration EditForDonation
		{
			get
			{
				var result = RunAdjustment(Edit);
				result.Command = "EDITFORDONATION";
				result.LayoutCommand = "EDITFORDONATIONFORM";
				result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return result;
			}
		}

		public virtual LayoutConfiguration EditForDonationForm
		{
			get
			{
				var result = RunAdjustment(EditForm);
				result.LayoutCommand = "EDITFORDONATIONFORM";
				result.Items.RemoveBy("DonationID");
				// Here the first focusable field is marked in place instead of being assigned to
				// FocusPropertyName.
				MarkFirstFocusField(result.Items);
				return result;

			}
		}

		public virtual ActionConfiguration DeleteForDonation
		{
			get
			{
				var result = RunAdjustment(Delete);
				result.Command = "DELETEFORDONATION";
				result.Label.Text = "Remove";
				return result;
			}
		}

		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// The two key columns get width 0, and the other five get 120.
				var fast = new FastColumnList();
				fast.Add("DonationPledgeLogID", 0);
				fast.Add("DonationTitle", 120);
				fast.Add("DonationID", 0);
				fast.Add("LogDate", 120);
				fast.Add("Message", 120);
				fast.Add("OldAmount", 120);
				fast.Add("NewAmount", 120);
				return fast;
			}
		}

		public override string GridLabelText
		{
			get { return "Donation Pledge Logs"; }
		}

		public override Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Common.Lib.Linq.SortBy { PropertyName = "DonationTitle", Direction = Common.Lib.Linq.SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get { return "Edit Donation Pledge Log"; }
		}

		public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Uses OverrideNewFormItems when set, otherwise the adjusted NewFormFields, then
				// appends the modifiable fieldset for the key.
				var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				result.Add(GetModifiableFieldset("DonationPledgeLogID"));
				return result;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's list, {"DonationPledgeLogID"}, and adds each name
				// only if it is missing. The result has six entries, with no duplicates.
				var result = NewFormAdditionalDataFields;
				var list = result.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("DonationTitle")) list.Add("DonationTitle");
				result = list.ToArray();
				return result;
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Donation Pledge Log"; }
		}

		public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
		            FieldConfiguration.Auto("DonationID"),
		            FieldConfiguration.Auto("LogDate"),
		            FieldConfiguration.Auto("Message"),
		            FieldConfiguration.Auto("OldAmount"),
		            FieldConfiguration.Auto("NewAmount")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields 
		{
			// The key travels with the new form as extra data even though it is not a visible
			// field.
			get { return new[] { "DonationPledgeLogID" }; }
		}
	}
}

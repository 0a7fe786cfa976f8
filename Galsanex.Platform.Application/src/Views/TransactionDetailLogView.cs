/*
 * Defines the admin CRUD view for transaction detail log records. Attributes on the model
 * properties drive keys, defaults, picklists and display. The view also builds the standard grid
 * and forms, plus a parallel set of states and layouts for logs under one transaction detail. Each
 * scoped state or layout runs a base one through RunAdjustment, then sets its own command strings
 * and renames toolbar and menu commands to the scoped versions. A state's LayoutCommand must equal
 * the LayoutCommand of the layout it pairs with. The edit form is derived from the new form's
 * fields and data fields.
 */
namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web.UI;

	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib.Application;

	using Data;
	using Galsanex.Platform.Application;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Linq;

	public class TransactionDetailLogView : CrudViewBaseSimple<TransactionDetailLog, TransactionDetailLog.Full, TransactionDetailLog.App, tw_TransactionDetailLog, Guid>
	{
		#region "Overridables"

		#region "View Overrides"
		/// <summary>
		/// The plain grid opens newest first by log time.
		/// </summary>
		public override string GridInitialSortProperty
		{
			get
			{
				return "LogDateTime";
			}
		}

		public override Common.Lib.Linq.SortDirection GridInitialSortDirection
		{
			get
			{
				return SortDirection.Descending;
			}
		}

		/// <summary>
		/// Strips the toolbar, and the context menu and double-click action from the first grid
		/// only, leaving the standard grid as a browse-only list. A layout without a grid still
		/// loses its toolbar.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.TopToolbar = null;
			var grid = layout.Items.GetFirstGrid();
			if (grid != null)
			{
				grid.ContextMenu = null;
				grid.DoubleClickPropertyName = null;
			}
			return layout;
		}

		/// <summary>
		/// Ordinary users lose the context menu and double-click edit here; only a JalmeVo admin
		/// keeps them.
		/// </summary>
		public LayoutConfiguration ChangeForTransactionDetailForm(LayoutConfiguration form)
		{

			// The form is changed in place and the same instance is returned.
			var grid = form.Items.GetFirstGrid();
            if (grid != null && !PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                grid.ContextMenu = null;
                grid.DoubleClickPropertyName = null;
            }

			return form;
		}
		#endregion "View Overrides"

		#endregion "Overridables"


		#region Model
		/// <summary>
		/// A new GUID is generated for each new record; hidden and disabled, so users never enter
		/// or change it.
		/// </summary>
		[PrimaryKey(), NewValue(Common.Lib.Application.NewValue.SpecialValue.Guid)]
		[IsRequired()]
		[NiceName("Transaction Detail Log")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public virtual Guid TransactionDetailLogID { get; set; }

		/// <summary>
		/// Links the log to its parent TransactionDetail, chosen through an automatic picklist of
		/// TransactionDetailPickList.
		/// </summary>
		[ForeignKey(typeof(TransactionDetail), "TransactionType", "TransactionDetailTitle", "Transaction Detail")]
		[PicklistField(Mode = PicklistMode.Auto, PicklistName = typeof(TransactionDetail.TransactionDetailPickList))]
		[IsRequired()]
		[NiceName("Transaction Detail")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public virtual Guid TransactionDetailID { get; set; }

		/// <summary>
		/// Display-only text for the parent, used as a grid column and search field.
		/// </summary>
		[DataField()]
		[Sortable()]
		[NiceName("Transaction Detail")]
		[Searchable()]
		public string TransactionDetailTitle { get; set; }

		/// <summary>
		/// Starts empty on a new record but is required, so the user must fill it before saving.
		/// </summary>
		[IsRequired()]
		[NiceName("Transaction Status")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[NewValue("")]
		[StringLength(50)]
		public virtual string TransactionStatus { get; set; }
		
		[IsRequired()]
		[NiceName("Log Date Time")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[ManagedDate()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.SearchResult)]
		public virtual DateTime LogDateTime { get; set; }

		/// <summary>
		/// Created and Modified default to the current time and are disabled, so they are filled by
		/// the system rather than typed.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.DateTime_Now)]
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
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.DateTime_Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion //Model


		#region For Transaction Detail

		#region "View Methods"
		public virtual StateConfiguration ForTransactionDetail
		{
			get
			{
				// The base grid state is copied through RunAdjustment and retargeted so its rows
				// come from TransactionDetailLog.App.GetByTransactionDetailID, matched on the
				// TransactionDetailID property.
				var state = base.RunAdjustment(this.Grid);
				state.Command = "FORTRANSACTIONDETAIL";
				// Must equal the LayoutCommand set in ForTransactionDetailForm so this state opens
				// that layout.
				state.LayoutCommand = "FORTRANSACTIONDETAILFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetailLog.App), "GetByTransactionDetailID");
				state.OperatingOnTypeMatchPropertyName = "TransactionDetailID";
				return state;
			}
		}

		public virtual LayoutConfiguration ForTransactionDetailForm
		{
			get
			{
				var layout = base.RunAdjustment(this.GridForm);
				layout.LayoutCommand = "FORTRANSACTIONDETAILFORM";

				layout.Items.ChangeBy(a => a is GridConfiguration,
					a =>
					{
						GridConfiguration grid = (a as GridConfiguration);
						// The parent title column is dropped because every row in this scoped grid
						// shares the same parent.
						grid.ColumnSetup.RemoveBy("TransactionDetailTitle");

						// Delete is renamed so the menu runs the scoped DeleteForTransactionDetail
						// action, whose label is also "Remove".
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
							x => { x.PropertyName = "DeleteForTransactionDetail"; x.Title = "Remove"; return x; });

						grid.DoubleClickPropertyName = "EditForTransactionDetail";

						// Match by PropertyName, so inserting the scoped edit entry before
						// retitling the plain Edit entry does not change which entry each step
						// finds.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
							new ContextMenuConfiguration { PropertyName = "EditForTransactionDetail", Title = "Edit " });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; });

						return grid;
					});

				layout.TopToolbar.ChangePropertyName("New",
					"NewForTransactionDetail");

				// Grid sorting is applied only when the base form carries no initial sort, so an
				// existing sort is kept.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete",
					"DeleteForTransactionDetail");

				layout.Label = LabelConfiguration.TextOnly("Transaction Detail Logs");

				// The bottom toolbar may be absent; when present, its Tree entry is removed.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		[TemplateField]
		public string NewForTransactionDetailTemplate
		{
			// The template pulls TransactionType from the surrounding __view context to name the
			// parent in the header.
			get { return @"<div class='tw-info-header'>Add Transaction Detail Log to Transaction Detail <b>{{#with __view}}{{TransactionType}}{{/with}}</b></div>"; }
		}
		
		public virtual StateConfiguration NewForTransactionDetail
		{
			get
			{
				var state = base.RunAdjustment(this.New);
				state.Command = "NEWFORTRANSACTIONDETAIL";
				state.LayoutCommand = "NEWFORTRANSACTIONDETAILFORM";
				state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForTransactionDetailForm
		{
			get
			{
				var map = new ParameterMap("TransactionDetailLogTitle", "TransactionDetailLogTitle");

				// TransactionDetailID is removed from the form, so the user cannot pick a
				// different parent here.
				var layout = base.RunAdjustment(this.NewForm);
				layout.LayoutCommand = "NEWFORTRANSACTIONDETAILFORM";
				layout.Items.RemoveBy("TransactionDetailID");
				layout.Label.Text = "Add Transaction Detail Log to Transaction Detail";

				layout.Items.InsertAt(0,
					FieldConfiguration.TemplateField("NewForTransactionDetailTemplate"));

				// Any TransactionDetailLogID field is swapped for a fixed fieldset that holds the
				// same auto field at 95% anchor width, under a find-or-create label.
				layout.Items.ReplaceBy(x => x.PropertyName == "TransactionDetailLogID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Transaction Detail Log or create a new one..."),
						Layout = FieldSetLayout.Fixed,
						Items = new List<LayoutFieldConfiguration>()
						{
						FieldConfiguration.Auto("TransactionDetailLogID").WithSize(SizeConfiguration.Anchor95)
						}
					}
					);

				// The Enter key is bound to SaveNewAndNew, the command that takes the place of
				// SaveNewAndContinue on the toolbar.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue",
					"SaveNewAndNew");

				layout.TopToolbar.SetEnter("SaveNewAndNew");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual StateConfiguration EditForTransactionDetail
		{
			get
			{
				var state = base.RunAdjustment(this.Edit);
				state.Command = "EDITFORTRANSACTIONDETAIL";
				state.LayoutCommand = "EDITFORTRANSACTIONDETAILFORM";
				state.Label = LabelConfiguration.TextAndIcon(iconClass: "tw-icon-edit");
				return state;
			}
		}

		public virtual LayoutConfiguration EditForTransactionDetailForm
		{
			get
			{
				var layout = base.RunAdjustment(this.EditForm);
				layout.LayoutCommand = "EDITFORTRANSACTIONDETAILFORM";
				// As in the new form, the parent field is removed so editing cannot move a log to
				// another transaction detail.
				layout.Items.RemoveBy("TransactionDetailID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForTransactionDetail
		{
			get
			{
				// Relabels the base delete action "Remove" to match the scoped context menu entry.
				var action = base.RunAdjustment(this.Delete);
				action.Command = "DELETEFORTRANSACTIONDETAIL";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion "View Methods"

		#endregion For Transaction Detail

		//-------------------------------------
		// Grid
		//-------------------------------------

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// The ID columns get width 0 while still being listed; the three visible columns
				// are 120 wide each.
				var fastColumns = new FastColumnList();

				fastColumns.Add("TransactionDetailLogID", 0);
				fastColumns.Add("TransactionDetailTitle", 120);
				fastColumns.Add("TransactionDetailID", 0);
				fastColumns.Add("TransactionStatus", 120);
				fastColumns.Add("LogDateTime", 120);

				return ((List<GridColumnConfiguration>)fastColumns);
			}
		}

		public override string GridLabelText { get { return "Transaction Detail Logs"; } }

		/// <summary>
		/// A separate initial sort by parent title ascending sits beside the log-time-descending
		/// settings above.
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "TransactionDetailTitle", Direction = SortDirection.Ascending }; } }

		//-------------------------------------
		// Edit form
		//-------------------------------------
		public override string EditFormTitle { get { return "Edit Transaction Detail Log"; } }

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Starts from the override list when one is set, otherwise from the adjusted
				// new-form fields, then appends the modifiable fieldset for the record key.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(GetModifiableFieldset("TransactionDetailLogID"));
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Extends the new form's data fields with the audit fields and parent title,
				// skipping any already present. With ["TransactionDetailLogID"] the result is
				// ["TransactionDetailLogID", "Created", "CreatedBy", "Modified", "ModifiedBy",
				// "TransactionDetailTitle"].
				string[] additional = this.NewFormAdditionalDataFields;

				var list = additional.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("TransactionDetailTitle")) list.Add("TransactionDetailTitle");

				additional = list.ToArray();

				return additional;
			}
		}

		//---------------------------------
		//-- New Form Title
		//---------------------------------
		public override string NewFormTitle { get { return "Add Transaction Detail Log"; } }
		//-------------------------------------
		// New form
		//-------------------------------------
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Only the three user-entered values appear. Key, audit fields and title are not
				// edited on this form.
				return new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("TransactionDetailID"),
					FieldConfiguration.Auto("TransactionStatus"),
					FieldConfiguration.Auto("LogDateTime")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// The key is sent with form data though it has no visible field.
				return new string[] { "TransactionDetailLogID" };
			}
		}

	}






}

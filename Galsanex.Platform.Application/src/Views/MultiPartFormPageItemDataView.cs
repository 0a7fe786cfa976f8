/*
 * Describes how records that store a property name with a text or binary value under one
 * multi-page form page item are shown and edited through the admin CRUD view framework. The
 * attributed properties define the record's fields, and the overridden members supply the grid
 * columns, default sort and new and edit forms. The ForMultiPartFormPageItem,
 * NewForMultiPartFormPageItem, EditForMultiPartFormPageItem and DeleteForMultiPartFormPageItem
 * members each take the matching base state, form or action through RunAdjustment and rename its
 * commands. Their LayoutCommand strings pair each state with the layout of the same name, so a
 * renamed command must be changed on both sides.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
	public class MultiPartFormPageItemDataView : CrudViewBaseSimple<MultiPartFormPageItemData, MultiPartFormPageItemData.Full, MultiPartFormPageItemData.App, Galsanex.Platform.Application.Data.tw_MultiPartFormPageItemData, System.Guid>
	{
		/// <summary>
		/// Hook that takes the incoming layout, replaces its label with fixed text and hands the
		/// same instance back rather than a copy.
		/// </summary>
		public LayoutConfiguration ChangeNewForMultiPartFormPageItemForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Add Page Item Data to MPF Page Item (Widget)");
			return layout;
		}

		/// <summary>
		/// Returns a fixed header whose Handlebars-style block reads MultiPartFormPageItemID from
		/// the __view context, so the header shows the parent item the new data is being added to.
		/// </summary>
		public string ChangeNewForMultiPartFormPageItemTemplate(string tpl)
		{
			return "<div class='tw-info-header tw-changed-info-header'>Add Page Item Data to MPF Page Item <b>{{#with __view}}{{MultiPartFormPageItemID}}{{/with}}</b></div>";
		}
		
		/// <summary>
		/// Key of the record; a new Guid is supplied for each new record, and the field is hidden
		/// and disabled because users never enter it.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Multi-Page Form Page Item (Widget) Data")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid MultiPartFormPageItemDataID { get; set; }
		
		/// <summary>
		/// Link to the owning page item, chosen from a filterable picklist; the ForeignKey
		/// attribute names MultiPartFormPageItemTitle as the text shown for the key.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormPageItem.MultiPartFormPageItemPickList), Mode = PicklistMode.FilterableSelect)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(MultiPartFormPageItem),"MultiPartFormPageItemID","MultiPartFormPageItemTitle","Multi-Page Form Page Item")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Multi-Page Form Page Item (Widget)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid MultiPartFormPageItemID { get; set; }

        /// <summary>
        /// Display companion of the foreign key, used for grid searching and sorting;
        /// EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi-Page Form Page Item")]
        public string MultiPartFormPageItemTitle { get; set; }

		/// <summary>
		/// Required name of the stored property, limited to 255 characters.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Property Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[Galsanex.Common.Lib.Application.StringLength(255)]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public virtual string PropertyName { get; set; }
		
		[NiceName("Text Value")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public virtual string TextValue { get; set; }
		
		[NiceName("File Value")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Data.Linq.Binary FileValue { get; set; }
		
		/// <summary>
		/// Created and Modified both take the current time as their new value and are disabled, so
		/// only their initial value comes from this view.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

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
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

		/// <summary>
		/// Grid state scoped to one parent page item: rows are loaded by invoking
		/// GetByMultiPartFormPageItemID on the App type, and OperatingOnTypeMatchPropertyName ties
		/// the parent to this record's MultiPartFormPageItemID.
		/// </summary>
		public virtual StateConfiguration ForMultiPartFormPageItem
		{
			get
			{
				var lc = this.RunAdjustment(this.Grid);
				lc.Command = "FORMULTIPARTFORMPAGEITEM";
				lc.LayoutCommand = "FORMULTIPARTFORMPAGEITEMFORM";
				lc.Method = MethodConfiguration.MethodInvoke(
					typeof(Galsanex.Platform.Application.MultiPartFormPageItemData.App), "GetByMultiPartFormPageItemID");
				lc.OperatingOnTypeMatchPropertyName = "MultiPartFormPageItemID";
				return lc;
			}
		}

		/// <summary>
		/// Layout for the scoped grid; its LayoutCommand matches the one set in
		/// ForMultiPartFormPageItem.
		/// </summary>
		public virtual LayoutConfiguration ForMultiPartFormPageItemForm
		{
			get
			{
				var grid = this.RunAdjustment(this.GridForm);
				grid.LayoutCommand = "FORMULTIPARTFORMPAGEITEMFORM";
				// Adjusts every grid item: the title column is dropped because all rows share one
				// parent, Delete in the context menu becomes the scoped Remove action, and
				// double-click opens the scoped edit state.
				grid.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var g = a as GridConfiguration;
						g.ColumnSetup.RemoveBy("MultiPartFormPageItemTitle");
						g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
							x =>
							{
								x.PropertyName = "DeleteForMultiPartFormPageItem";
								x.Title = "Remove";
								return x;
							});
						g.DoubleClickPropertyName = "EditForMultiPartFormPageItem";
						// The new EditForMultiPartFormPageItem entry does not match the
						// PropertyName == "Edit" test below, so the retitling that follows changes
						// only the original Edit entry.
						g.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new ContextMenuConfiguration() { PropertyName = "EditForMultiPartFormPageItem", Title = "Edit " });
						g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
							x =>
							{
								x.Title = "Edit Relationship to ";
								return x;
							});
						return g;
					});
				// Toolbar New and Delete are pointed at the scoped versions defined below; the
				// sort is filled only when the base layout gave none.
				grid.TopToolbar.ChangePropertyName("New", "NewForMultiPartFormPageItem");
				if (grid.InitialSort == null) AdjustGridSort(grid);
				grid.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormPageItem");
				grid.Label = LabelConfiguration.TextOnly("Multi Part Form Page Item Datas");
				// BottomToolbar can be null, so it is checked before the Tree entry is removed.
				if (grid.BottomToolbar != null) grid.BottomToolbar.RemoveBy("Tree");
				grid.FocusPropertyName = FirstFocusableField(grid.Items);
				return grid;
			}
		}

		/// <summary>
		/// Header shown at the top of the scoped new form; NewForMultiPartFormPageItemForm inserts
		/// it by this property name.
		/// </summary>
		[TemplateField]
		public string NewForMultiPartFormPageItemTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Multi Part Form Page Item Data to Multi Part Form Page Item <b>{{#with __view}}"
					+"{{MultiPartFormPageItemID}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New state for the scoped grid, with an icon-only label; its LayoutCommand selects
		/// NewForMultiPartFormPageItemForm.
		/// </summary>
		public virtual StateConfiguration NewForMultiPartFormPageItem
		{
			get
			{
				var lc = this.RunAdjustment(this.New);
				lc.Command = "NEWFORMULTIPARTFORMPAGEITEM";
				lc.LayoutCommand = "NEWFORMULTIPARTFORMPAGEITEMFORM";
				lc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return lc;
			}
		}

		public virtual LayoutConfiguration NewForMultiPartFormPageItemForm
		{
			get
			{
				// The parent ID field is removed because the header template at index 0 displays
				// it instead.
				var form = this.RunAdjustment(this.NewForm);
				var defaultValue = new Galsanex.Common.Lib.ParameterMap(
					"MultiPartFormPageItemDataTitle", "MultiPartFormPageItemDataTitle");
				form.LayoutCommand = "NEWFORMULTIPARTFORMPAGEITEMFORM";
				form.Items.RemoveBy("MultiPartFormPageItemID");
				form.Label.Text = "Add Multi Part Form Page Item Data to Multi Part Form Page Item";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormPageItemTemplate"));
				// The MultiPartFormPageItemDataID item is swapped for a stacked fieldset holding
				// that same field, at size Anchor95.
				form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormPageItemDataID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Page Item Data or create a new one..."),
					Layout = FieldSetLayout.Stacked,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("MultiPartFormPageItemDataID")
						.WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95) }
				});
				// Save-and-continue becomes save-and-new, and Enter triggers it, so several data
				// rows can be added to one parent in a row.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Edit state used by the scoped grid's double-click and added context-menu entry; its
		/// LayoutCommand selects EditForMultiPartFormPageItemForm.
		/// </summary>
		public virtual StateConfiguration EditForMultiPartFormPageItem
		{
			get
			{
				var lc = this.RunAdjustment(this.Edit);
				lc.Command = "EDITFORMULTIPARTFORMPAGEITEM";
				lc.LayoutCommand = "EDITFORMULTIPARTFORMPAGEITEMFORM";
				lc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return lc;
			}
		}

		public virtual LayoutConfiguration EditForMultiPartFormPageItemForm
		{
			get
			{
				// As on the new form, the parent ID field is removed before the first focus field
				// is marked.
				var form = this.RunAdjustment(this.EditForm);
				form.LayoutCommand = "EDITFORMULTIPARTFORMPAGEITEMFORM";
				form.Items.RemoveBy("MultiPartFormPageItemID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Scoped delete used by the grid's toolbar and context menu; its label matches the Remove
		/// title set there.
		/// </summary>
		public virtual ActionConfiguration DeleteForMultiPartFormPageItem
		{
			get
			{
				var lc = this.RunAdjustment(this.Delete);
				lc.Command = "DELETEFORMULTIPARTFORMPAGEITEM";
				lc.Label.Text = "Remove";
				return lc;
			}
		}
		
		/// <summary>
		/// The two key columns get width 0 and the other columns 120; the scoped grid removes the
		/// title column again.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var cols = new FastColumnList();
				cols.Add("MultiPartFormPageItemDataID", 0);
				cols.Add("MultiPartFormPageItemTitle", 120);
				cols.Add("MultiPartFormPageItemID", 0);
				cols.Add("PropertyName", 120);
				cols.Add("TextValue", 120);
				cols.Add("FileValue", 120);
				return cols;
			}
		}
		 
		public override string GridLabelText
		{
			get { return "Multi Part Form Page Item Datas";  }
		}
		
		/// <summary>
		/// Default sort by parent title, ascending; ForMultiPartFormPageItemForm keeps it only when
		/// the adjusted grid has no sort of its own.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy()
				{
					PropertyName = "MultiPartFormPageItemTitle",
					Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
				};
			}
		}
		
		public override string EditFormTitle
		{
			get { return "Edit Multi Part Form Page Item Data"; }
		}
		
		/// <summary>
		/// Edit fields reuse OverrideNewFormItems when it is set, otherwise the adjusted
		/// NewFormFields, and then gain a modifiable fieldset for the record key.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
				fields.Add(GetModifiableFieldset("MultiPartFormPageItemDataID"));
				return fields;
			}
		}

		/// <summary>
		/// Builds on the new-form extra fields and adds audit and title fields, each only when
		/// absent: from ["MultiPartFormPageItemDataID"] the result has six entries with no
		/// duplicates.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var adf = this.NewFormAdditionalDataFields;
				var l = adf.ToList();
				if (!l.Contains("Created")) l.Add("Created");
				if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
				if (!l.Contains("Modified")) l.Add("Modified");
				if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
				if (!l.Contains("MultiPartFormPageItemTitle")) l.Add("MultiPartFormPageItemTitle");
				adf = l.ToArray();
				return adf;
			}
		}
		
		public override string NewFormTitle
		{
			get { return "Add Multi Part Form Page Item Data"; }
		}
		
		/// <summary>
		/// Each of the four fields is laid out by FieldConfiguration.Auto; the key is carried
		/// through NewFormAdditionalDataFields instead.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new System.Collections.Generic.List<LayoutFieldConfiguration>() {
FieldConfiguration.Auto("MultiPartFormPageItemID")
,FieldConfiguration.Auto("PropertyName")
,FieldConfiguration.Auto("TextValue")
,FieldConfiguration.Auto("FileValue")
					,};
				 
			}
		}
		
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] {"MultiPartFormPageItemDataID"
					};
				 
			}
		}
		
	}
	
}

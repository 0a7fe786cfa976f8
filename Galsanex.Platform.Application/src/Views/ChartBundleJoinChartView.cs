/*
 * Defines the admin view for the join records that link a chart bundle to a chart. Each record is
 * a Guid-keyed row holding both foreign keys, their display titles and audit stamps, built on the
 * generic CRUD view base. Besides the standard grid, new, edit and delete setup, it adds two
 * mirrored sets of states, layouts and actions: one lists the joins from a chart's side
 * (ForChart...) and one from a bundle's side (ForChartBundle...). The members are wired to each
 * other by strings: a state's LayoutCommand names its form, and menu, toolbar and field entries
 * name other properties. Renaming a member therefore means updating every string that refers to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Transactions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
		/// <summary>
		/// The generic arguments name the entity, its Full and App forms, the tw_ table type and
		/// Guid as the key type. The attributes on the properties below are read by the admin
		/// framework to build fields, columns and required checks.
		/// </summary>
		public class ChartBundleJoinChartView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<ChartBundleJoinChart, ChartBundleJoinChart.Full, ChartBundleJoinChart.App, Galsanex.Platform.Application.Data.tw_ChartBundleJoinChart, System.Guid>
		{
				/// <summary>
				/// Primary key that gets a new Guid on new records. It is hidden and disabled, so
				/// it travels as data rather than as an editable field.
				/// </summary>
				[Galsanex.Common.Lib.Application.PrimaryKey]
				[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
				[Galsanex.Common.Lib.Application.IsRequired]
				[Galsanex.Common.Admin.Views.NiceName("Chart Bundle Join Chart")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				[Galsanex.Common.Admin.Views.Hidden()]
				[Galsanex.Common.Admin.Views.Disabled()]
				public virtual System.Guid ChartBundleJoinChartID
				{
						get;
						set;
				}
				
				/// <summary>
				/// Required key to the bundle, chosen from the static ChartBundle pick list. The
				/// ForeignKey attribute ties it to ChartBundle.Title, which is shown through
				/// ChartBundleTitle below.
				/// </summary>
				[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ChartBundle.ChartBundlePickList), Mode = PicklistMode.Static)]
				[Galsanex.Common.Lib.Application.ForeignKey(typeof(ChartBundle), "Title", "ChartBundleTitle", "Chart Bundle")]
				[Galsanex.Common.Lib.Application.IsRequired]
				[Galsanex.Common.Admin.Views.NiceName("Chart Bundle")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				public virtual System.Guid ChartBundleID
				{
						get;
						set;
				}
				
				/// <summary>
				/// Display title paired with ChartBundleID. Unlike the key it is searchable, and
				/// the grid gives it width 120 while the key column gets 0.
				/// </summary>
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.Searchable()]
				[Galsanex.Common.Admin.Views.NiceName("Chart Bundle")]
				public string ChartBundleTitle
				{
					get;
					set;
				}

				/// <summary>
				/// Required key to the chart, chosen from the static Chart pick list and displayed
				/// through ChartTitle via the ForeignKey attribute.
				/// </summary>
				[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Chart.ChartPickList), Mode = PicklistMode.Static)]
				[Galsanex.Common.Lib.Application.ForeignKey(typeof(Chart), "Title", "ChartTitle", "Chart")]
				[Galsanex.Common.Lib.Application.IsRequired]
				[Galsanex.Common.Admin.Views.NiceName("Chart")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				public virtual System.Guid ChartID
				{
						get;
						set;
				}
				
				/// <summary>
				/// Searchable display title paired with ChartID, also shown at width 120 in the
				/// grid.
				/// </summary>
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.Searchable()]
				[Galsanex.Common.Admin.Views.NiceName("Chart")]
				public string ChartTitle
				{
					get;
					set;
				}

				/// <summary>
				/// Set to the current time on new records and disabled in forms. It reaches the
				/// edit form only as extra data through EditFormAdditionalDataFields.
				/// </summary>
				[Galsanex.Common.Lib.Application.IsRequired]
				[Galsanex.Common.Admin.Views.NiceName("Created")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				[Galsanex.Common.Admin.Views.Disabled()]
				[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
				public virtual System.DateTime Created
				{
						get;
						set;
				}
				
				/// <summary>
				/// Nullable and without a NewValue attribute, so this view gives it no default.
				/// </summary>
				[Galsanex.Common.Admin.Views.NiceName("Created By")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				[Galsanex.Common.Admin.Views.Disabled()]
				public virtual System.Nullable<System.Guid> CreatedBy
				{
						get;
						set;
				}
				
				[Galsanex.Common.Lib.Application.IsRequired]
				[Galsanex.Common.Admin.Views.NiceName("Modified")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				[Galsanex.Common.Admin.Views.Disabled()]
				[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
				public virtual System.DateTime Modified
				{
						get;
						set;
				}
				
				[Galsanex.Common.Admin.Views.NiceName("Modified By")]
				[Galsanex.Common.Admin.Views.Sortable()]
				[Galsanex.Common.Admin.Views.DataField()]
				[Galsanex.Common.Admin.Views.DoNotEncode()]
				[Galsanex.Common.Admin.Views.Disabled()]
				public virtual System.Nullable<System.Guid> ModifiedBy
				{
						get;
						set;
				}


			/// <summary>
			/// Grid state for listing the joins of one chart. Rows come from
			/// ChartBundleJoinChart.App.GetByChartID, matched on ChartID, and the layout command
			/// points at FORCHARTFORM, which ForChartForm supplies.
			/// </summary>
			public virtual StateConfiguration ForChart
			{
				get
				{
					StateConfiguration forChart = RunAdjustment(Grid);
					forChart.Command = "FORCHART";
					forChart.LayoutCommand = "FORCHARTFORM";
					forChart.Method = MethodConfiguration.MethodInvoke(typeof(ChartBundleJoinChart.App), "GetByChartID");
					forChart.OperatingOnTypeMatchPropertyName = "ChartID";

					// When the inherited OperatingOnTypes list is present, Chart and ChartBundle
					// are each added at most once; the Contains checks stop duplicates.
					var types = forChart.OperatingOnTypes ?? new List<Type>();
					if (!types.Contains(typeof(Chart))) types.Add(typeof(Chart));
					if (!types.Contains(typeof(ChartBundle))) types.Add(typeof(ChartBundle));

					return forChart;
				}
			}

			/// <summary>
			/// Layout for the chart-side grid. The ChartTitle column is dropped, and the New, Edit
			/// and Delete entries are redirected to the chart-specific members of this view.
			/// </summary>
			public virtual LayoutConfiguration ForChartForm
			{
				get
				{
					LayoutConfiguration forChart = RunAdjustment(GridForm);
					forChart.LayoutCommand = "FORCHARTFORM";
					// The predicate limits this rewrite to grid items in the layout.
					forChart.Items.ChangeBy(a => a is GridConfiguration, a =>
					{
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ChartTitle");

						// The Delete menu entry is pointed at DeleteForChart, which sends
						// DELETEFORCHART and is labelled Remove.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
						{
							x.PropertyName = "DeleteForChart";
							x.Title = "Remove";
							return x;
						});

						// Double-click and the new menu entry, placed right after Edit, both use
						// EditForChartForm, which opens ChartBundleView in EDIT mode.
						grid.DoubleClickPropertyName = "EditForChartForm";
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
						{
							PropertyName = "EditForChartForm",
							Title = "Edit Chart"
						});

						// The original Edit entry stays in the menu and only gets a new title.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{
							x.Title = "Edit Relationship to Chart";
							return x;
						});

						return grid;
					});

					// The toolbar New button is renamed to NewForChart, whose state opens
					// NEWFORCHARTFORM.
					forChart.TopToolbar.ChangePropertyName("New", "NewForChart");

					// The default grid sort is applied only when no initial sort is already set,
					// so an existing sort is kept.
					if (forChart.InitialSort == null) AdjustGridSort(forChart);

					// EditForChartForm goes just before Edit, and Delete is switched to the
					// chart-specific delete action.
					forChart.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForChartForm"));
					forChart.TopToolbar.ChangePropertyName("Delete", "DeleteForChart");

					forChart.Label = LabelConfiguration.TextOnly("Belongs to Chart Bundles");
					// The Tree button is removed only when a bottom toolbar exists, which avoids a
					// null access.
					if (forChart.BottomToolbar != null) forChart.BottomToolbar.RemoveBy("Tree");



					// Focus is computed last, after every item change above, so it reflects the
					// final layout.
					forChart.FocusPropertyName = FirstFocusableField(forChart.Items);

					return forChart;
				}
			}

			/// <summary>
			/// Header placed at the top of NewForChartForm. The {{#with __view}} block reads Title
			/// from the __view object in the template data.
			/// </summary>
			[TemplateField]
			public string NewForChartTemplate
			{
				get
				{
					return (@"<div class='tw-info-header'>Add Chart <b>{{#with __view}}{{Title}}{{/with}}</b> to Chart Bundle</div>");
				}
			}

			/// <summary>
			/// New-record state reached from the chart-side grid. It shows only the add icon and
			/// opens NEWFORCHARTFORM.
			/// </summary>
			public virtual StateConfiguration NewForChart
			{
				get
				{
					StateConfiguration newForChart = RunAdjustment(New);
					newForChart.Command = "NEWFORCHART";
					newForChart.LayoutCommand = "NEWFORCHARTFORM";
					newForChart.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

					return newForChart;
				}
			}

			/// <summary>
			/// Form for adding a bundle from the chart side. ChartID is taken out, leaving
			/// ChartBundleID as the only picker, wrapped in a vertical fieldset with an anchored
			/// width.
			/// </summary>
			public virtual LayoutConfiguration NewForChartForm
			{
				get
				{
					LayoutConfiguration newForChart = RunAdjustment(NewForm);
					var parameterMap = new ParameterMap("Title", "ChartBundleTitle");

					newForChart.LayoutCommand = "NEWFORCHARTFORM";
					newForChart.Items.RemoveBy("ChartID");
					newForChart.Label.Text = "Add Chart Bundle to Chart";
					// The header goes in at index 0 first. The following replacement finds
					// ChartBundleID by PropertyName, so this insert does not affect which item
					// gets replaced.
					newForChart.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForChartTemplate"));
					newForChart.Items.ReplaceBy(x => x.PropertyName == "ChartBundleID", new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Chart Bundle or create a new one..."),
						Layout = FieldSetLayout.Vertically,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("ChartBundleID").WithSize(SizeConfiguration.Anchor95
							)
						}
					});
					// SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to that same
					// action.
					newForChart.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
					newForChart.TopToolbar.SetEnter("SaveNewAndNew");

					newForChart.FocusPropertyName = FirstFocusableField(newForChart.Items);

					return newForChart;
				}
			}

			/// <summary>
			/// Chart-side delete built from this view's Delete override, so it keeps the
			/// Removing... mask while changing the command and label.
			/// </summary>
			public virtual ActionConfiguration DeleteForChart
			{
				get
				{
					var deleteForChart = RunAdjustment(Delete);
					deleteForChart.Command = "DELETEFORCHART";
					deleteForChart.Label.Text = "Remove";

					return deleteForChart;
				}
			}

			/// <summary>
			/// Opens the selected row's bundle in ChartBundleView with EDIT in a separate window. A
			/// selection is required and is what enables the link.
			/// </summary>
			public virtual ViewLinkConfiguration EditForChartForm
			{
				get
				{
					return new ViewLinkConfiguration()
					{
						ViewName = typeof(ChartBundleView),
						Command = "EDIT",
						Label = LabelConfiguration.TextAndIcon("Edit Chart Bundle", "tw-icon-edit"),
						Launch = LaunchConfiguration.Window,
						Selection = SelectionConfiguration.RequiredAndEnableOn(),
					};
				}
			}

			/// <summary>
			/// Opens ChartBundleView with NEW in a window. The wildcard entry in IgnoreParameters
			/// covers every parameter name.
			/// </summary>
			public virtual ViewLinkConfiguration NewChartBundleForChart
			{
				get
				{
					return new ViewLinkConfiguration()
					{
						ViewName = typeof(ChartBundleView),
						Command = "NEW",
						Label = LabelConfiguration.TextAndIcon("Create New Chart Bundle", "tw-icon-edit"),
						Launch = LaunchConfiguration.Window,
						IgnoreParameters = new List<string> { "*" }
					};
				}
			}


			/// <summary>
			/// Bundle-side twin of ForChart. It loads rows through GetByChartBundleID, matched on
			/// ChartBundleID, and uses FORCHARTBUNDLEFORM as its layout.
			/// </summary>
			public virtual StateConfiguration ForChartBundle
			{
				get
				{
					StateConfiguration forChartBundle = RunAdjustment(Grid);
					forChartBundle.Command = "FORCHARTBUNDLE";
					forChartBundle.LayoutCommand = "FORCHARTBUNDLEFORM";
					forChartBundle.Method = MethodConfiguration.MethodInvoke(typeof(ChartBundleJoinChart.App), "GetByChartBundleID");
					forChartBundle.OperatingOnTypeMatchPropertyName = "ChartBundleID";

					// Adds the same two types, each at most once, when the inherited list is
					// present.
					var types = forChartBundle.OperatingOnTypes ?? new List<Type>();
					if (!types.Contains(typeof(Chart))) types.Add(typeof(Chart));
					if (!types.Contains(typeof(ChartBundle))) types.Add(typeof(ChartBundle));

					return forChartBundle;
				}
			}

			/// <summary>
			/// Bundle-side grid layout. ChartBundleTitle is dropped, and double-click and the added
			/// menu entry open EditForChartBundleForm, which targets ChartView.
			/// </summary>
			public virtual LayoutConfiguration ForChartBundleForm
			{
				get
				{
					LayoutConfiguration forChartBundle = RunAdjustment(GridForm);
					forChartBundle.LayoutCommand = "FORCHARTBUNDLEFORM";
					forChartBundle.Items.ChangeBy(a => a is GridConfiguration, a =>
					{
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ChartBundleTitle");

						// The menu delete is redirected to DeleteForChartBundle, which sends
						// DELETEFORCHARTBUNDLE.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
						{
							x.PropertyName = "DeleteForChartBundle";
							x.Title = "Remove";
							return x;
						});

						grid.DoubleClickPropertyName = "EditForChartBundleForm";
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
						{
							PropertyName = "EditForChartBundleForm",
							Title = "Edit Chart"
						});

						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{
							x.Title = "Edit Relationship to Chart";
							return x;
						});

						return grid;
					});

					// New becomes NewForChartBundle, whose state opens NEWFORCHARTBUNDLEFORM.
					forChartBundle.TopToolbar.ChangePropertyName("New", "NewForChartBundle");

					// As on the chart side, the default sort applies only when none is set.
					if (forChartBundle.InitialSort == null) AdjustGridSort(forChartBundle);

					forChartBundle.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForChartBundleForm"));
					forChartBundle.TopToolbar.ChangePropertyName("Delete", "DeleteForChartBundle");

					forChartBundle.Label = LabelConfiguration.TextOnly("Using this Chart Bundle");
					// The Tree button is removed only if a bottom toolbar exists.
					if (forChartBundle.BottomToolbar != null) forChartBundle.BottomToolbar.RemoveBy("Tree");



					forChartBundle.FocusPropertyName = FirstFocusableField(forChartBundle.Items);

					return forChartBundle;
				}
			}

			/// <summary>
			/// Header for NewForChartBundleForm, filled from __view.Title like the chart-side
			/// template.
			/// </summary>
			[TemplateField]
			public string NewForChartBundleTemplate
			{
				get
				{
					return (@"<div class='tw-info-header'>Add Chart to Chart Bundle <b>{{#with __view}}{{Title}}{{/with}}</b></div>");
				}
			}

			/// <summary>
			/// New-record state reached from the bundle-side grid. It shows only the add icon and
			/// opens NEWFORCHARTBUNDLEFORM.
			/// </summary>
			public virtual StateConfiguration NewForChartBundle
			{
				get
				{
					StateConfiguration newForChartBundle = RunAdjustment(New);
					newForChartBundle.Command = "NEWFORCHARTBUNDLE";
					newForChartBundle.LayoutCommand = "NEWFORCHARTBUNDLEFORM";
					newForChartBundle.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

					return newForChartBundle;
				}
			}

			/// <summary>
			/// Form for adding a chart from the bundle side. ChartBundleID is removed, and ChartID
			/// is wrapped in a vertical fieldset with an anchored width.
			/// </summary>
			public virtual LayoutConfiguration NewForChartBundleForm
			{
				get
				{
					LayoutConfiguration newForChartBundle = RunAdjustment(NewForm);
					var parameterMap = new ParameterMap("Title", "ChartTitle");

					newForChartBundle.LayoutCommand = "NEWFORCHARTBUNDLEFORM";
					newForChartBundle.Items.RemoveBy("ChartBundleID");
					newForChartBundle.Label.Text = "Add Chart to Chart Bundle";
					newForChartBundle.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForChartBundleTemplate"));
					newForChartBundle.Items.ReplaceBy(x => x.PropertyName == "ChartID", new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Chart or create a new one..."),
						Layout = FieldSetLayout.Vertically,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("ChartID").WithSize(SizeConfiguration.Anchor95
							)
						}
					});
					// The save toolbar entry and the Enter key both become SaveNewAndNew, matching
					// the chart-side form.
					newForChartBundle.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
					newForChartBundle.TopToolbar.SetEnter("SaveNewAndNew");

					newForChartBundle.FocusPropertyName = FirstFocusableField(newForChartBundle.Items);

					return newForChartBundle;
				}
			}

			/// <summary>
			/// Bundle-side delete built from the Delete override, with its own command and the
			/// Remove label.
			/// </summary>
			public virtual ActionConfiguration DeleteForChartBundle
			{
				get
				{
					var deleteForChartBundle = RunAdjustment(Delete);
					deleteForChartBundle.Command = "DELETEFORCHARTBUNDLE";
					deleteForChartBundle.Label.Text = "Remove";

					return deleteForChartBundle;
				}
			}

			/// <summary>
			/// Opens the selected row's chart in ChartView with EDIT in a window; the link needs a
			/// selection.
			/// </summary>
			public virtual ViewLinkConfiguration EditForChartBundleForm
			{
				get
				{
					return new ViewLinkConfiguration()
					{
						ViewName = typeof(ChartView),
						Command = "EDIT",
						Label = LabelConfiguration.TextAndIcon("Edit Chart", "tw-icon-edit"),
						Launch = LaunchConfiguration.Window,
						Selection = SelectionConfiguration.RequiredAndEnableOn(),
					};
				}
			}

			/// <summary>
			/// Opens ChartView with NEW in a window, ignoring every parameter through the wildcard.
			/// </summary>
			public virtual ViewLinkConfiguration NewChartForChartBundle
			{
				get
				{
					return new ViewLinkConfiguration()
					{
						ViewName = typeof(ChartView),
						Command = "NEW",
						Label = LabelConfiguration.TextAndIcon("Create New Chart", "tw-icon-edit"),
						Launch = LaunchConfiguration.Window,
						IgnoreParameters = new List<string> { "*" }
					};
				}
			}

		/// <summary>
		/// Grid columns in display order with their widths. The three Guid keys get 0 and the two
		/// titles get 120 each.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList()
				{
					{ "ChartBundleJoinChartID", 0 },
					{ "ChartBundleTitle", 120 },
					{ "ChartBundleID", 0 },
					{ "ChartTitle", 120 },
					{ "ChartID", 0 }
				};
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Chart Bundle Join Charts";
			}
		}

		/// <summary>
		/// Default sort is ascending by bundle title. The two side-specific grids use it only when
		/// their state has no sort of its own.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy()
				{
					PropertyName = "ChartBundleTitle",
					Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending,
				};
			}
		}
    
		public override string EditFormTitle
		{
			get
			{
				return "Edit  Chart to Chart Bundle ";
			}
		}

		/// <summary>
		/// Edit-form header that shows both titles through the ChartTitle and ChartBundleTitle
		/// placeholders.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				return ("<div style='padding: 10px;'>Chart :&nbsp;&nbsp;<b>{{ChartTitle}}</b><br/><br/>Chart Bundle:&nbsp;&nbsp;<b>{{ChartBundleTitle}}</b></div>");
			}
		}

		/// <summary>
		/// Edit fields start from OverrideNewFormItems when it is set, otherwise from the adjusted
		/// NewFormFields. A row of two buttons is added that opens the chart and the bundle for the
		/// selected record.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var editFormFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				editFormFields.InsertAt<LayoutFieldConfiguration>(0,
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() {
						FieldConfiguration.Button("EditForChartForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						FieldConfiguration.Button("EditForChartBundleForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
					})
				);

				// Two inserts at index 0 put the header first and the button row second. Starting
				// from [ChartBundleID, ChartID], the result is [header, buttons, ChartBundleID,
				// ChartID]; both pickers are then removed, and the record ID's modifiable fieldset
				// is appended last.
				editFormFields.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				editFormFields.RemoveBy("ChartID");
				editFormFields.RemoveBy("ChartBundleID");
				editFormFields.Add(GetModifiableFieldset("ChartBundleJoinChartID"));

				return editFormFields;
			}
		}

		/// <summary>
		/// Starts from NewFormAdditionalDataFields, which holds only the record ID. It then adds
		/// the four audit fields and both titles, each only if missing, giving seven names; the
		/// titles are the ones HeaderForEdit's placeholders refer to.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var editFormAdditionalDataFields = NewFormAdditionalDataFields;
				var editFormAdditionalDataFieldsList = editFormAdditionalDataFields.ToList();
				if (!editFormAdditionalDataFieldsList.Contains("Created")) editFormAdditionalDataFieldsList.Add("Created");
				if (!editFormAdditionalDataFieldsList.Contains("CreatedBy")) editFormAdditionalDataFieldsList.Add("CreatedBy");
				if (!editFormAdditionalDataFieldsList.Contains("Modified")) editFormAdditionalDataFieldsList.Add("Modified");
				if (!editFormAdditionalDataFieldsList.Contains("ModifiedBy")) editFormAdditionalDataFieldsList.Add("ModifiedBy");
				if (!editFormAdditionalDataFieldsList.Contains("ChartBundleTitle")) editFormAdditionalDataFieldsList.Add("ChartBundleTitle");
				if (!editFormAdditionalDataFieldsList.Contains("ChartTitle")) editFormAdditionalDataFieldsList.Add("ChartTitle");
				editFormAdditionalDataFields = editFormAdditionalDataFieldsList.ToArray();

				return editFormAdditionalDataFields;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add  Chart to Chart Bundle ";
			}
		}

		/// <summary>
		/// Two auto fields for the key pickers. The edit form and both side-specific new forms are
		/// built from this list.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("ChartBundleID"),
					FieldConfiguration.Auto("ChartID"),
				};
			}
		}

		/// <summary>
		/// The record ID is sent as extra data on the new form.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new[] { "ChartBundleJoinChartID" };
			}
		}

		/// <summary>
		/// The delete action uses the Remove label with the remove icon.
		/// </summary>
		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}

		/// <summary>
		/// Adds a Removing... mask to the base delete action. DeleteForChart and
		/// DeleteForChartBundle both start from this property.
		/// </summary>
		public override Galsanex.Common.Admin.Views.ActionConfiguration Delete
		{
			get
			{
				var delete = base.Delete;
				delete.Mask = "Removing...";
				return delete;
			}
		}



	}
	
	
}

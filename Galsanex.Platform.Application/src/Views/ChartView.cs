/*
 * Defines the admin view for charts: the chart record's data fields with their display and
 * validation attributes, plus state and layout configurations that the admin framework pairs by
 * command name. Three read-only views (stacked bars, grouped bars and a table) each load one chart
 * by ChartID through Chart.App and show it in the form whose LayoutCommand matches the state's.
 * Override hooks adjust the base grid, edit and new forms by adding toolbar actions, the FilterBy
 * field and a filtering fieldset whose parts show or hide according to FilterBy. The ForProgram
 * and ForProgramGroup families start from the base Grid, New, Edit and Delete configurations via
 * RunAdjustment, rename their commands and drop the field that the parent record fixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Data;
using FastFields = Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The type arguments bind this view to the Chart data classes and the tw_Chart entity, with a
	/// Guid key that matches ChartID below.
	/// </summary>
	public class ChartView : CrudViewBaseSimple<Chart, Chart.Full, Chart.App, tw_Chart, Guid>
	{
        /// <summary>
        /// Placed into the AsGridForm template as {{GridDisplayHtml}}. It is marked DoNotEncode
        /// because its value is inserted as markup rather than plain text.
        /// </summary>
        [DataField]
		[DoNotEncode]
		public string GridDisplayHtml { get; set; }
		/// <summary>
		/// Series shown by the BarChart field in QuickViewForm. It is paired with Categories, which
		/// is passed as the chart's second argument.
		/// </summary>
		[DataField]
		public System.Collections.Generic.List<Galsanex.Common.Lib.Charts.PieChartData> Data { get; set; }
		/// <summary>
		/// Category labels for the bar chart, loaded together with Data by QuickViewForm.
		/// </summary>
		[DataField]
		public string[] Categories { get; set; }
		/// <summary>
		/// Set by the radio group in AdjustNewFormItems. Its value controls which filter inputs are
		/// visible, and FilterDescription builds its text from it.
		/// </summary>
		[DataField, NiceName("Filter By")]
		public string FilterBy { get; set; }

		[DataField]
		public string FilterDescription
		{
			get
			{
				// Reads FilterBy and the title fields through GetFromTransformObject, not from
				// this instance's own properties.
				string filterBy = base.GetFromTransformObject<string>("FilterBy");

				// Example: FilterBy "Program Range" with start "A" and end "B" gives "Filtered by
				// Program Range: A to B". Any other value, including "None" or null, falls through
				// to the null return.
				switch(filterBy)
				{
					case "Program Range":
						string startProgramTitle = base.GetFromTransformObject<string>("StartProgramTitle");
						string endProgramTitle = base.GetFromTransformObject<string>("EndProgramTitle");

						return string.Format("Filtered by Program Range: {0} to {1}", startProgramTitle, endProgramTitle);
					case "Program Group":
						string programGroupTitle = base.GetFromTransformObject<string>("ProgramGroupTitle");

						return string.Format("Filtered by Program Group: {0}", programGroupTitle);
				}
				// A null result makes the {{#notEmpty FilterDescription}} block in each form
				// template skip the h3 line.
				return null;
			}
		}


		/// <summary>
		/// Opens with a required selection. The lambda below reads ChartID from the call
		/// parameters, loads the chart and returns it for QuickViewForm, which is routed by
		/// LayoutCommand QUICKVIEWFORM.
		/// </summary>
		public StateConfiguration QuickView
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "QUICKVIEW",
					LayoutCommand = "QUICKVIEWFORM",
					Label = LabelConfiguration.TextAndIcon("View Stacked Bars Format", "tw-icon-export-square"),
					Selection = SelectionConfiguration.IsRequired(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// The null default turns a missing ChartID into an empty Guid?, which the
						// next line rejects with an exception.
						Guid? id = p.GetValueOr<Guid?>("ChartID", null);

						if (!id.HasValue) throw new Exception("A ChartID was not provided so I cannot continue!");

						// QuickViewWithDX uses the same loader, so these two states differ only in
						// the form that displays the result.
						Chart.Full full = Chart.App.GetFullWithData(id.Value);

						// The loaded chart is returned as a one-element list of object.
						return new System.Collections.Generic.List<object>(){
							full
						};
					})
				};
			}
		}
		/// <summary>
		/// Follows the same data path as QuickView, but its result goes to QuickViewWithDXForm,
		/// which draws the chart in an iframe page instead of a BarChart field.
		/// </summary>
		public StateConfiguration QuickViewWithDX
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "QUICKVIEWWITHDX",
					LayoutCommand = "QUICKVIEWWITHDXFORM",
					Label = LabelConfiguration.TextAndIcon("View Grouped Bars Format", "tw-icon-export-square"),
					Selection = SelectionConfiguration.IsRequired(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						Guid? id = p.GetValueOr<Guid?>("ChartID", null);

						if (!id.HasValue) throw new Exception("A ChartID was not provided so I cannot continue!");

						Chart.Full full = Chart.App.GetFullWithData(id.Value);

						return new System.Collections.Generic.List<object>(){
							full
						};
					})
				};
			}
		}

		/// <summary>
		/// Follows the same ChartID check as the quick views, but loads through a different
		/// Chart.App method whose result feeds the table form.
		/// </summary>
		public StateConfiguration AsGrid
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "ASGRID",
					LayoutCommand = "ASGRIDFORM",
					Label = LabelConfiguration.TextAndIcon("View Table Format", "tw-icon-export-square"),
					Selection = SelectionConfiguration.IsRequired(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						Guid? id = p.GetValueOr<Guid?>("ChartID", null);

						if (!id.HasValue) throw new Exception("A ChartID was not provided so I cannot continue!");

						// GetFullWithGridForDisplay is used here instead of GetFullWithData.
						// AsGridForm shows GridDisplayHtml and does not use Data or Categories.
						Chart.Full full = Chart.App.GetFullWithGridForDisplay(id.Value);

						return new System.Collections.Generic.List<object>(){
							full
						};
					})
				};
			}
		}

		/// <summary>
		/// Loads only ChartID, Title and FilterDescription. The chart body comes from the page
		/// inside the iframe, not from the Data or Categories fields.
		/// </summary>
		public LayoutConfiguration QuickViewWithDXForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "QUICKVIEWWITHDXFORM",
					DataFields = new List<string>()
					{
						"ChartID","Title","FilterDescription"
					},
					Label = LabelConfiguration.TextOnly("View Chart w/ Dev Express"),
					TopToolbar = new List<ToolbarItemConfiguration>(){
						ToolbarItemConfiguration.Action("Close")
                    
					},

					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
						IFrameConfiguration.Simple("/admin/reports/charts/Default.aspx")
                            .WithTickets()
                            .WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://assets.example/themes/images/loading.gif\"/>")
					}
				};
			}
		}

		/// <summary>
		/// Loads Data and Categories for the BarChart field. The header template is the same one
		/// used by the other two display forms.
		/// </summary>
		public LayoutConfiguration QuickViewForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "QUICKVIEWFORM",
					DataFields = new List<string>()
					{
						"Title","Data","Categories","GroupBy","FilterDescription"
					},
					Label = LabelConfiguration.TextOnly("Quick View Chart"),
					TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("Close")
                    },
					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
						FieldConfiguration.BarChart("Data","Categories")
					}
				};
			}
		}

		/// <summary>
		/// Renders the title header and then GridDisplayHtml through a bare template, so the table
		/// markup comes entirely from that field.
		/// </summary>
		public LayoutConfiguration AsGridForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "ASGRIDFORM",
					DataFields = new List<string>()
					{
						"Title","GridDisplayHtml","FilterDescription"
					},
					Label = LabelConfiguration.TextOnly("Quick View Chart"),
					TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("Close")
                    },
					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
						FieldConfiguration.TemplateField("{{GridDisplayHtml}}")
					}
				};
			}
		}



		/// <summary>
		/// Positions 2, 3 and 4 place the three actions after the first two base toolbar items.
		/// Each index accounts for the item inserted just before it, which keeps the order
		/// QuickView, QuickViewWithDX, AsGrid.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("QuickView").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
			layout.TopToolbar.InsertAt(3, ToolbarItemConfiguration.Action("QuickViewWithDX").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
			layout.TopToolbar.InsertAt(4, ToolbarItemConfiguration.Action("AsGrid").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
			
			return layout;
		}


		/// <summary>
		/// Adds FilterBy to the loaded grid fields so the FilterBy column added in
		/// AdjustGridColumns has a value to show.
		/// </summary>
		public override System.Collections.Generic.List<string> AdjustGridDataFields(System.Collections.Generic.List<string> DataFields)
		{
			return DataFields.AddTo("FilterBy");
		}

		/// <summary>
		/// Removes the three program title columns defined in GridColumns and replaces them with a
		/// single FilterBy column 100 wide.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> AdjustGridColumns(System.Collections.Generic.List<GridColumnConfiguration> Columns)
		{
			return Columns.RemoveBy("StartProgramTitle")
                .RemoveBy("EndProgramTitle")
                .RemoveBy("ProgramGroupTitle")
                .AddTo(GridColumnConfiguration.Simple("FilterBy",100));
		}

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
            // These actions are appended to the end of the edit toolbar, unlike the grid, where
            // they are inserted at fixed positions.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("QuickView").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("QuickViewWithDX").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("AsGrid").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
			// FilterBy is not among the generated form fields, so it must be added here for the
			// radio group in the shared form items to bind.
			layout.DataFields.Add("FilterBy");
			
			// The first tab set is the one EditFormFields appends, which holds the chart bundle,
			// data column and date range subviews.
			TabConfiguration tc = layout.Items.GetFirstTabs();
			// Reorders the tabs so the date range and data column tabs come in that order.
			tc.Items = tc.Items.GetReorderedTabs(new System.Type[]{typeof(ChartDateRangeView), typeof(ChartDataColumnView) });
			
			// Tabs are matched by view type, so these titles replace the ones given in
			// EditFormFields regardless of tab order.
			layout.Items.ChangeTabTitle(typeof(ChartDataColumnView), "Lead Statuses Included in Chart");
			layout.Items.ChangeTabTitle(typeof(ChartBundleJoinChartView), "Associated Chart Bundles");


            return layout;
        }

		/// <summary>
		/// Represents default method to invoke when New run
		/// </summary>
		public override MethodConfiguration NewMethodConfiguration
		{
			get
			{
				// The method is named as a string, so renaming GetNewFull on Chart.App would break
				// New at run time and not at compile time.
				return MethodConfiguration.MethodInvoke(typeof(Chart.App), "GetNewFull");
			}
		}

		/// <summary>
		/// Ignores the incoming Fields and builds its own layout: Title with Type, GroupBy with
		/// Orientation, and then a Filtering fieldset. EditFormFields calls this too, so the edit
		/// form gets the same layout when OverrideNewFormItems is null.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustNewFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Fields)
		{
			List<LayoutFieldConfiguration> l = new List<LayoutFieldConfiguration>(){
                new Horizontal(new FastFields.Horizontal(){
                    "Title",
                    "Type"
                }),
                new Horizontal(new FastFields.Horizontal(){
                    "GroupBy",
                    "Orientation"
                }),
            };

			// Each dependent part is visible only while FilterBy equals "Program Range", "Program
			// Group" or "None". These strings must match the picklist values and the cases in
			// FilterDescription.
			return l.AddTo(new FieldSetConfiguration()
			{
                Label = LabelConfiguration.TextOnly("Filtering"),
				Items = new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.RadioGroup("FilterBy", null, new RadioGroupConfiguration()
					{
						Items = new ChartFilterByPickList().GetItems(null)
					}),
					(new Horizontal((new FastFields.Horizontal(){
						"StartProgramID",
						"EndProgramID"
					})).WithDataAwareness(new DataAwareChangeConfiguration()
					{
						PropertyName = "FilterBy",
						Value = "Program Range",
						Type = DataAwareChangeTypeEnum.VisibilityTo
					})),
					FieldConfiguration.Auto("ProgramGroupID")
					.WithDataAwareness(new DataAwareChangeConfiguration()
					{
						PropertyName = "FilterBy",
						Value = "Program Group",
						Type = DataAwareChangeTypeEnum.VisibilityTo
					}),
					FieldConfiguration.TemplateField("<div style=\"margin-bottom:50px;font-size:16px;\">No filter set</div>")
					.WithDataAwareness(new DataAwareChangeConfiguration()
					{
						PropertyName = "FilterBy",
						Value = "None",
						Type = DataAwareChangeTypeEnum.VisibilityTo
					}),
				}
			});
		}

		/// <summary>
		/// FilterBy is added to the new form's data fields for the same reason as in
		/// AdjustEditForm.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			layout.DataFields.Add("FilterBy");

			return layout;
		}

		#region  GENERATED. DO NOT CHANGE.

		
		/// <summary>
		/// The primary key gets a new Guid when a record is created and is hidden and disabled on
		/// forms. The three display states read it as the ChartID parameter.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Chart")]
		[Sortable]
		[DataField]
		[DoNotEncode,Hidden,Disabled]
		public virtual Guid ChartID { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode,Searchable]
		[StringLength(100),NewValue("")]
		public virtual System.String Title { get; set; }
		
		/// <summary>
		/// Defaults to "Bar", with choices from ChartTypePickList.
		/// </summary>
		[IsRequired]
		[NiceName("Type")]
		[Sortable]
		[DataField]
		[DoNotEncode,Searchable]
		[StringLength(50),NewValue("Bar")]
		[ChartTypePickList]
		public virtual System.String Type { get; set; }
		
		/// <summary>
		/// Defaults to "time-x", with choices from ChartOrientationPickList.
		/// </summary>
		[IsRequired]
		[NiceName("Select what bars represent")]
		[Sortable]
		[DataField]
		[DoNotEncode,Searchable]
		[StringLength(50),NewValue("time-x")]
		[ChartOrientationPickList]
		public virtual System.String Orientation { get; set; }
		
		/// <summary>
		/// Defaults to "Data Columns". QuickViewForm also loads this field.
		/// </summary>
		[ChartGroupByPickList]
		[IsRequired]
		[NiceName("Group By")]
		[Sortable]
		[DataField]
		[DoNotEncode,Searchable]
		[StringLength(100),NewValue("Data Columns")]
		public virtual System.String GroupBy { get; set; }
		
		/// <summary>
		/// As a foreign key to Program, it fills StartProgramTitle from Program.Title. The program
		/// choice uses ProgramNoParentPickList with autocomplete.
		/// </summary>
		[PicklistField(PicklistName = typeof(ProgramNoParentPickList), Mode = PicklistMode.Autocomplete)]
		[ForeignKey(typeof(Program), "Title", "StartProgramTitle", "Start Program")]
		[NiceName("Start Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? StartProgramID { get; set; }
		
		/// <summary>
		/// Display companion of StartProgramID. The grid drops this column, but the edit form loads
		/// it and FilterDescription reads it.
		/// </summary>
		[DataField]
		[Sortable,Searchable]
		[NiceName("Start Program")]
		public System.String StartProgramTitle { get; set; }

		/// <summary>
		/// End of the program range, resolved to EndProgramTitle in the same way as StartProgramID.
		/// </summary>
		[PicklistField(PicklistName = typeof(ProgramNoParentPickList), Mode = PicklistMode.Autocomplete)]
		[ForeignKey(typeof(Program), "Title", "EndProgramTitle", "End Program")]
		[NiceName("End Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? EndProgramID { get; set; }
		
		[DataField]
		[Sortable,Searchable]
		[NiceName("End Program")]
		public System.String EndProgramTitle { get; set; }

		/// <summary>
		/// Used when FilterBy is "Program Group". It resolves to ProgramGroupTitle through
		/// ProgramGroup.Title.
		/// </summary>
		[PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList) , Mode= PicklistMode.Autocomplete)]
		[ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "Program Group")]
		[NiceName("Program Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ProgramGroupID { get; set; }
		
		[DataField]
		[Sortable,Searchable]
		[NiceName("Program Group")]
		public System.String ProgramGroupTitle { get; set; }
		
		/// <summary>
		/// Set to the current time on creation and disabled on forms. Modified below follows the
		/// same pattern.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode,Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode,Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode,Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode,Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Lists charts for one program through GetByStartProgramID. Matching on StartProgramID
		/// ties a chart to a program by its start program.
		/// </summary>
		public virtual StateConfiguration ForProgram
		{
			get
			{
				StateConfiguration r = RunAdjustment(Grid);
				r.Command = "FORPROGRAM";
				r.LayoutCommand = "FORPROGRAMFORM";
				r.Method = MethodConfiguration.MethodInvoke(typeof(Chart.App), "GetByStartProgramID");
				r.OperatingOnTypeMatchPropertyName = "StartProgramID";
				
				return r;
			}
		}

		public virtual LayoutConfiguration ForProgramForm
		{
			get
			{
				LayoutConfiguration layout = RunAdjustment(GridForm);
				
				layout.LayoutCommand = "FORPROGRAMFORM";
				// Inside the grid, this drops the StartProgramTitle column and retargets Delete to
				// DeleteForProgram titled "Remove". Double-click opens EditForProgram.
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					GridConfiguration g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("StartProgramTitle");
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (x) =>
					{
						x.PropertyName = "DeleteForProgram";
						x.Title = "Remove";
						return x;
					});
					g.DoubleClickPropertyName = "EditForProgram";
					// The new item is inserted after Edit before Edit is retitled. Because its
					// PropertyName is "EditForProgram", the following ChangeBy on "Edit" leaves it
					// alone.
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration()
					{
						PropertyName = "EditForProgram",
						Title = "Edit "
					});
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", (x) =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return g;
				});
				
				// Renaming New and Delete routes the toolbar to NewForProgram and DeleteForProgram
				// instead of the plain commands.
				layout.TopToolbar.ChangePropertyName("New", "NewForProgram");
                
				// The default sort is applied only when the grid form did not already carry an
				// initial sort.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
				layout.Label = LabelConfiguration.TextOnly("Charts");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				// Focus is recomputed after the items have been changed above.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		[TemplateField]
		public string NewForProgramTemplate
		{
			get
			{
				// The Title comes from the __view context inside the #with block, not from the
				// chart's own Title field.
				return "<div class='tw-info-header'>Add Chart to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForProgram
		{
			get
			{
				// Copies the adjusted New state under program-specific command names, so it opens
				// NewForProgramForm.
				StateConfiguration r = RunAdjustment(New);
				r.Command = "NEWFORPROGRAM";
				r.LayoutCommand = "NEWFORPROGRAMFORM";
				r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return r;
			}
		}

		public virtual LayoutConfiguration NewForProgramForm
		{
			get
			{
				// Removes the StartProgramID input, in line with ForProgram matching on that
				// property, and puts the program header template first.
				LayoutConfiguration layout = RunAdjustment(NewForm);
				ParameterMap ChartTitleMap = new ParameterMap("ChartTitle", "ChartTitle");
				layout.LayoutCommand = "NEWFORPROGRAMFORM";
				layout.Items.RemoveBy("StartProgramID");
				layout.Label.Text = "Add Chart to Program";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
				layout.Items.ReplaceBy(x => x.PropertyName == "ChartID",new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Chart or create a new one..."),
					Layout = FieldSetLayout.Anchor95Height400,

					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.Auto("ChartID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// SaveNewAndContinue becomes SaveNewAndNew, and Enter triggers it.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		public virtual StateConfiguration EditForProgram
		{
			get
			{
				StateConfiguration r = RunAdjustment(Edit);
				r.Command = "EDITFORPROGRAM";
				r.LayoutCommand = "EDITFORPROGRAMFORM";
				r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return r;
			}
		}

		public virtual LayoutConfiguration EditForProgramForm
		{
			get
			{
				// Removes the StartProgramID input from the adjusted edit form, like the new form
				// does, and then marks the first field for focus.
				LayoutConfiguration layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORPROGRAMFORM";
				layout.Items.RemoveBy("StartProgramID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForProgram
		{
			get
			{
				// Same action as Delete under its own command, labelled "Remove" to match the
				// context menu item.
				ActionConfiguration r = RunAdjustment(Delete);
				r.Command = "DELETEFORPROGRAM";
				r.Label.Text = "Remove";
				return r;
				
			}
		}

		/// <summary>
		/// Mirrors ForProgram, using GetByProgramGroupID and matching on ProgramGroupID.
		/// </summary>
		public virtual StateConfiguration ForProgramGroup
		{
			get
			{
				StateConfiguration r = RunAdjustment(Grid);
				r.Command = "FORPROGRAMGROUP";
				r.LayoutCommand = "FORPROGRAMGROUPFORM";
				r.Method = MethodConfiguration.MethodInvoke(typeof(Chart.App), "GetByProgramGroupID");
				r.OperatingOnTypeMatchPropertyName = "ProgramGroupID";
				
				return r;
			}
		}

		public virtual LayoutConfiguration ForProgramGroupForm
		{
			get
			{
				LayoutConfiguration layout = RunAdjustment(GridForm);
				
				layout.LayoutCommand = "FORPROGRAMGROUPFORM";
				// Same grid changes as ForProgramForm, but keyed to ProgramGroupTitle and the
				// ForProgramGroup commands.
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					GridConfiguration g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("ProgramGroupTitle");
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", (x) =>
					{
						x.PropertyName = "DeleteForProgramGroup";
						x.Title = "Remove";
						return x;
					});
					g.DoubleClickPropertyName = "EditForProgramGroup";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration()
					{
						PropertyName = "EditForProgramGroup",
						Title = "Edit "
					});
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", (x) =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return g;
				});
				
				layout.TopToolbar.ChangePropertyName("New", "NewForProgramGroup");
                
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForProgramGroup");
				layout.Label = LabelConfiguration.TextOnly("Charts");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		[TemplateField]
		public string NewForProgramGroupTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Chart to Program Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForProgramGroup
		{
			get
			{
				StateConfiguration r = RunAdjustment(New);
				r.Command = "NEWFORPROGRAMGROUP";
				r.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
				r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return r;
			}
		}

		public virtual LayoutConfiguration NewForProgramGroupForm
		{
			get
			{
				// Mirrors NewForProgramForm, removing ProgramGroupID instead of StartProgramID.
				LayoutConfiguration layout = RunAdjustment(NewForm);
				ParameterMap ChartTitleMap = new ParameterMap("ChartTitle", "ChartTitle");
				layout.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
				layout.Items.RemoveBy("ProgramGroupID");
				layout.Label.Text = "Add Chart to Program Group";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramGroupTemplate"));
				layout.Items.ReplaceBy(x => x.PropertyName == "ChartID",new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Chart or create a new one..."),
					Layout = FieldSetLayout.Anchor95Height400,

					Items = new List<LayoutFieldConfiguration>(){
						FieldConfiguration.Auto("ChartID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		public virtual StateConfiguration EditForProgramGroup
		{
			get
			{
				StateConfiguration r = RunAdjustment(Edit);
				r.Command = "EDITFORPROGRAMGROUP";
				r.LayoutCommand = "EDITFORPROGRAMGROUPFORM";
				r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return r;
			}
		}

		public virtual LayoutConfiguration EditForProgramGroupForm
		{
			get
			{
				// Mirrors EditForProgramForm, removing the ProgramGroupID input.
				LayoutConfiguration layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORPROGRAMGROUPFORM";
				layout.Items.RemoveBy("ProgramGroupID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForProgramGroup
		{
			get
			{
				// Same action as Delete under its own command, labelled "Remove".
				ActionConfiguration r = RunAdjustment(Delete);
				r.Command = "DELETEFORPROGRAMGROUP";
				r.Label.Text = "Remove";
				return r;
				
			}
		}
		
		
		/// <summary>
		/// The ID columns have width 0, so they are loaded but take no room. AdjustGridColumns
		/// later removes the three title columns.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList r = new FastColumnList();


				r.Add("Title",240);
                r.Add("ChartID",0);
                r.Add("Type", 120);
				r.Add("Orientation", 120);
				r.Add("GroupBy", 120);
                r.Add("StartProgramTitle",120);
				r.Add("StartProgramID",0);
				r.Add("EndProgramTitle",120);
				r.Add("EndProgramID",0);
				r.Add("ProgramGroupTitle",120);
				r.Add("ProgramGroupID",0);
				return r;
			}
		}
		
		public override string GridLabelText { get { return "Charts"; } }
		
		/// <summary>
		/// The grid initially sorts by Title, ascending.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy()
				{
					PropertyName = "Title",
					Direction = Galsanex.Common.Lib.Linq.SortDirection.Asc
				};
			}
		}

		public override string EditFormTitle { get { return "Edit Chart: {{Title}}"; } }
		
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems takes precedence. Otherwise the edit form reuses the new
				// form layout and appends one tab set, which AdjustEditForm finds with
				// GetFirstTabs.
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				items.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>()
					{
						SubviewConfiguration.SimpleAsFit("Belongs to Chart Bundles",typeof(ChartBundleJoinChartView),"FORCHART"),
						SubviewConfiguration.SimpleAsFit("Chart Data Columns",typeof(ChartDataColumnView),"FORCHART"),
						SubviewConfiguration.SimpleAsFit("Chart Date Ranges",typeof(ChartDateRangeView),"FORCHART"),
						GetModifiableTab("ChartID"),
					}
				});
				return items;
			}
		}
		
		public override String[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields and adds audit fields and titles. The
				// Contains checks skip duplicates. With {"ChartID"}, the result has 8 entries.
				String[] a = NewFormAdditionalDataFields;
				List<String> l = a.ToList();
				if (!l.Contains("Created")) l.Add("Created");
				if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
				if (!l.Contains("Modified")) l.Add("Modified");
				if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
				if (!l.Contains("StartProgramTitle")) l.Add("StartProgramTitle");
				if (!l.Contains("EndProgramTitle")) l.Add("EndProgramTitle");
				if (!l.Contains("ProgramGroupTitle")) l.Add("ProgramGroupTitle");
				a = l.ToArray();
				return a;
			}
		}
		
		public override string NewFormTitle { get { return "Add Chart"; } }

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>(){
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Type"),
					FieldConfiguration.Auto("Orientation"),
					FieldConfiguration.Auto("GroupBy"),
					FieldConfiguration.Auto("StartProgramID"),
					FieldConfiguration.Auto("EndProgramID"),
					FieldConfiguration.Auto("ProgramGroupID"),
				};
			}
		}
		/// <summary>
		/// ChartID is carried with the new form so the key assigned at creation is kept.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get {return new string[]{ "ChartID" }; } }
		#endregion
	}
}

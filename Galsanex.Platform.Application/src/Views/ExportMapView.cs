/*
 * Drives an export wizard. The START state opens STARTFORM, where the user either picks a saved
 * template and exports it or edits it, or picks a datasource, ticks columns in a subview and
 * exports them to CSV or .xlsx. QuickEdit builds a map through ExportMap.App.GetOrNew for
 * QUICKEDITFORM. SaveQuickAndClose saves it and maps the returned ExportMapID back into
 * ExistingExportMapID. The static CreateFor methods build view links that open START with the
 * datasource IDs, the default datasource, the filename template and the bulk-action property names
 * as parameters. The template grid is searched per current user and shows datasource titles
 * instead of IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Datasources;
using Fast = Galsanex.Common.Admin.Views.Fast;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
	public partial class ExportMapView : CrudViewBaseSimple<ExportMap, ExportMap.Full, ExportMap.App, Data.tw_ExportMap, Guid>
	{
		/// <summary>
		/// Null means no template is chosen; the STARTFORM buttons tied to this field depend on its
		/// value not being "null".
		/// </summary>
		[DataField]
		[NiceName("export template to load")]
		[PicklistField(Mode = PicklistMode.DropDown, OperatingOnType = typeof(ExportMap), PicklistName = typeof(ExistingExportMapsPickList))]
		public Guid? ExistingExportMapID { get; set; }
		/// <summary>
		/// Filled by the column subview through WithPropertyName("Columns"). The actions read it
		/// back from their parameters as ExportMapColumn.Full.
		/// </summary>
		[DataField]
		public List<ExportMapColumn> Columns { get; set; }
		[DataField]
		[NiceName("Datasource")]
		public string DatasourceTitleCalc
		{
			get
			{
				// A result is returned only when DatasourceID is not Guid.Empty and
				// DatasourceHelper finds a datasource for it; in every other case the getter gives
				// null.
				var DatasourceID = GetFromTransformObject<Guid>("DatasourceID");

				if (DatasourceID != Guid.Empty)
				{
					IGalsanexDatasource dsc = DatasourceHelper.GetDatasource(DatasourceID);
					if (dsc != null)
						return dsc.DatasourceTitle();
				}
				return null;
			}
			// Assigned values are discarded; every read recomputes the title from DatasourceID.
			set
			{

			}
		}
		/// <summary>
		/// The method returns a list whose only item is the incoming parameter set. STARTFORM's
		/// data is therefore whatever the caller passed, such as the parameters set by CreateFor.
		/// </summary>
		public StateConfiguration Start
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "START",
					LayoutCommand = "STARTFORM",
					Method =

							MethodConfiguration.LambdaMethod(p => new List<object>()
							{
								p
							})
				};
			}
		}
		/// <summary>
		/// The selection is required and auto-selects the first record. The lambda hands GetOrNew
		/// whichever IDs are present plus the ticked columns.
		/// </summary>
		public StateConfiguration QuickEdit
		{
			get
			{
				return new StateConfiguration
				{
					Command = "QUICKEDIT",
					LayoutCommand = "QUICKEDITFORM",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Save selection as template for future use", "tw-icon-save"),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Either ID may be null. From STARTFORM, the template-area button maps
						// ExistingExportMapID to ExportMapID, while the New Export button leaves
						// ExportMapID out and sends DatasourceID.
						var DatasourceID = p.GetValueOr<Guid?>("DatasourceID", null);
						var ExportMapID = p.GetValueOr<Guid?>("ExportMapID", null);

						// Starts as an empty list, so GetOrNew gets an empty list and not null
						// when no Columns parameter arrives.
						var Columns = new List<ExportMapColumn.Full>();

						var t_Columns =
						p.GetValueOr<List<ExportMapColumn.Full>>("Columns", null);

						if (t_Columns != null)
						{
							// Only ticked columns (IncludeInList == true) go to GetOrNew; unticked
							// rows and rows with a null flag are dropped.
							Columns =
								t_Columns
								.Where(x => x.IncludeInList == true)
								.ToList();
						}
						return
							ExportMap.App.GetOrNew(
								DatasourceID, ExportMapID, Columns);
					})
				};
			}
		}
		/// <summary>
		/// Downloads a CSV built from a saved template. The filename comes from the
		/// DownloadFilenameTemplate parameter, and selected rows are sent together in one call.
		/// </summary>
		public ActionConfiguration ExportUsingExisting
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "EXPORTUSINGEXISTING",
					SendBulkTogether = true,
					CanAcceptSelectAll = true,
					IsFileDownload = true,
					DownloadFilename = "{{DownloadFilenameTemplate}}.csv",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					GetDownloadData = (result => {
						// The download body is the first string of the result list, web-encoded.
						// It is null when the result is not a List<string> or is empty.
						var List = result.List as List<string>;
						if (List != null && List.Count > 0)
							return WebHelper.EncodeForWeb(List[0]);
						return null;
					}),
					Method =
							MethodConfiguration.LambdaMethod(p =>
							{
								// ExportMapID wins when present; otherwise ExistingExportMapID is
								// used, and Guid.Empty when neither is there. Example: from
								// STARTFORM only ExistingExportMapID is set, so the chosen
								// template is exported.
								var ExportMapID = p.GetValueOr<Guid>("ExportMapID", p.GetValueOr<Guid>("ExistingExportMapID", Guid.Empty));

								// The whole parameter set is passed, so GetAsCSV also gets the
								// selection and the other wizard parameters.
								var r = ExportMap.App.GetAsCSV(ExportMapID, p);

								// The CSV is wrapped in a one-item list to match the List<string>
								// shape GetDownloadData reads.
								return new List<string>() {
									r
								};
							}),
					Label = LabelConfiguration.TextAndIcon("Export With Template", "tw-icon-export")
				};
			}
		}
		/// <summary>
		/// The .xlsx counterpart of ExportArbitrary. The method returns rows as object arrays, and
		/// GetDownloadData turns them into a workbook.
		/// </summary>
		public ActionConfiguration ExportArbitraryExcel
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "EXPORTABRITRARYEXCEL",
					SendBulkTogether = true,
					CanAcceptSelectAll = true,
					IsFileDownload = true,
					DownloadFilename = "{{DownloadFilenameTemplate}}.xlsx",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					GetDownloadData = result =>
					{
						// The cast gives null when the result is not an object[][]; that value is
						// passed on unchanged.
						var l = result.List as object[][];

						return Galsanex.Common.Excel.Lib.SimpleExcelCreator.CreateFromPageOfObjectArray("", l);
					},
					Method =
							MethodConfiguration.LambdaMethod(p =>
							{
								var DatasourceID = p.GetValueOr<Guid?>("DatasourceID", null);

								// Fails before any column work when no datasource is chosen.
								if (DatasourceID == null)
									throw new Exception("Please select a Datasource first!");

								// An empty default means a missing Columns parameter falls through
								// to the count check below instead of failing on null.
								var Columns = new List<ExportMapColumn.Full>();

								var t_Columns =
								p.GetValueOr<List<ExportMapColumn.Full>>("Columns", null);

								if (t_Columns != null)
								{
									Columns =
										t_Columns
										.Where(x => x.IncludeInList == true)
										.ToList();
								}

								// The check runs after filtering. Example: three columns arrive
								// but none is ticked, so Columns.Count is 0 and the export fails.
								if (Columns.Count == 0)
									throw new Exception("Please select at least one column by checking the box next to it!");

								// The result is returned as is, for GetDownloadData's object[][]
								// cast.
								var r =
								DatasourceHelper.ExportSpecificColumnsToObjectArray(DatasourceID.Value, p, Columns);

								return r;
							}),
					Label = LabelConfiguration.TextAndIcon("Export Selected (.xlsx)", "tw-icon-export")
				};
			}
		}
		/// <summary>
		/// Same checks and column filtering as ExportArbitraryExcel, but the export goes through
		/// ExportSpecificColumnsToCSV.
		/// </summary>
		public ActionConfiguration ExportArbitrary
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "EXPORTABRITRARY",
					SendBulkTogether = true,
					CanAcceptSelectAll = true,
					IsFileDownload = true,
					DownloadFilename = "{{DownloadFilenameTemplate}}.csv",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					GetDownloadData = result => {
						// The download body is produced only when the method's result is a
						// non-empty List<string>; it then takes the first entry, web-encoded.
						var List = result.List as List<string>;
						if (List != null && List.Count > 0)
							return WebHelper.EncodeForWeb(List[0]);
						return null;
					},
					Method =
							MethodConfiguration.LambdaMethod(p =>
							{
								var DatasourceID = p.GetValueOr<Guid?>("DatasourceID", null);

								if (DatasourceID == null)
									throw new Exception("Please select a Datasource first!");

								var Columns = new List<ExportMapColumn.Full>();

								var t_Columns =
								p.GetValueOr<List<ExportMapColumn.Full>>("Columns", null);

								if (t_Columns != null)
								{
									Columns =
										t_Columns
										.Where(x => x.IncludeInList == true)
										.ToList();
								}

								if (Columns.Count == 0)
									throw new Exception("Please select at least one column by checking the box next to it!");

								var r =
								DatasourceHelper.ExportSpecificColumnsToCSV(DatasourceID.Value, p, Columns);

								// Returned without wrapping, unlike ExportUsingExisting, so the
								// result itself must be the list that GetDownloadData reads.
								return r;
							}),
					Label = LabelConfiguration.TextAndIcon("Export Selected", "tw-icon-export")
				};
			}
		}


		/// <summary>
		/// Saves the template edited on QUICKEDITFORM. It marks ExportMap data as changed,
		/// refreshes, and resets the form's dirty state.
		/// </summary>
		public ActionConfiguration SaveQuick
		{
			get
			{
				ActionConfiguration action = new ActionConfiguration()
				{
					Command = "SAVEQUICK",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Save Template", "tw-icon-save"),
					CausesDataChange = true,
					Refresh = true,
					OperatingOnTypes = new List<Type>
					{ typeof(ExportMap) },
					ResetDirty = true
				};

				action.Method =
					MethodConfiguration.LambdaMethod(p =>
					{
						// A null ExportMapID is sent to SaveForQuick as Guid.Empty.
						var ExportMapID = p.GetValueOr<Guid?>("ExportMapID", null);
						var Title = p.GetValueOr<string>("Title", null);
						var IsPublic = p.GetValueOr<bool>("IsPublic", false);
						var DatasourceID = p.GetValueOr<Guid?>("DatasourceID", null);
						// Unlike the export actions, Columns is passed unfiltered and may be null;
						// these are the rows of QUICKEDITFORM's inline list.
						var Columns = p.GetValueOr<List<ExportMapColumn.Full>>("Columns", null);

						return
							ExportMap.App.SaveForQuick(
								ExportMapID ?? Guid.Empty, Title, IsPublic, DatasourceID, Columns);
					});


				return action;
			}
		}
		public ActionConfiguration SaveQuickAndClose
		{
			get
			{
				// The SaveQuick getter builds a new object on each read, so changing it here
				// leaves SaveQuick itself unchanged.
				var action = SaveQuick;
				action.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
				action.Command = "SAVEQUICKANDCLOSE";
				action.Close = true;
				action.ApplyParametersOnReturn = new List<string>() { "ExistingExportMapID" };
				// The result's ExportMapID is mapped onto ExistingExportMapID, which is also
				// listed to be applied on return. This ties the saved map to the start form's
				// template field after the form closes.
				action.ResultsMapping = new ParameterMap("ExportMapID", "ExistingExportMapID");

				return action;

			}
		}
		/// <summary>
		/// Virtual so NiceView can reshape it. IgnoreDirty is set, and the data fields are the
		/// datasource, the chosen template and the columns.
		/// </summary>
		public virtual LayoutConfiguration StartForm
		{
			get
			{
				var form = new FormConfiguration()
				{
					LayoutCommand = "STARTFORM",

					DataFields = new List<string>()
					{
						"DatasourceID",
						"ExistingExportMapID",
						"Columns"
					},

					IgnoreDirty = true,
				};

				// The toolbar order is Grid ("Manage Export Templates") then Close; ViewHelp may
				// be inserted between them below.
				form.Label = LabelConfiguration.TextOnly("Export Wizard");
				form.TopToolbar = new List<ToolbarItemConfiguration>()
				{
					ToolbarItemConfiguration
						.Action("Grid", LabelConfiguration.TextAndIcon("Manage Export Templates", "tw-icon-wrench")),
						ToolbarItemConfiguration.Action("Close"),
				};

				form.Items = new List<LayoutFieldConfiguration> {

						new FieldSetConfiguration
						{
							// The template area starts expanded but can be collapsed.
							Collapsed = false,
							Collapsible = true,
							Label = LabelConfiguration.TextOnly("Load Existing Export Template"),
							CssClass = "tw-export-from-template-wrapper",
							Items= new List<LayoutFieldConfiguration>
							{

								new Fast.Horizontal(new Fields.Horizontal
								{
									FieldConfiguration.Auto("ExistingExportMapID",
										"(Optional) If you have previously saved an export template, you may load it here.")
									.WithCssClass("col-md-6 tw-export-template-drop-down-wrapper")
								}),

								new Fast.Horizontal(new Fields.Horizontal
								{
									FieldConfiguration.Button("ExportUsingExisting")
										.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "ExistingExportMapID",
											Value = "null",
											Type = DataAwareChangeTypeEnum.IsNotIn
										}),
									FieldConfiguration.Button("QuickEdit", LabelConfiguration.TextAndIcon("Edit Template", "tw-icon-edit"))
									.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "ExistingExportMapID",
											Value = "null",
											Type = DataAwareChangeTypeEnum.IsNotIn
										})
										.WithMap(new ParameterMap("ExistingExportMapID", "ExportMapID")),
								}).WithCssClass("tw-export-from-template-buttons-wrapper")
							}

						},


						new FieldSetConfiguration
						{
							Collapsible = true,
							Label = LabelConfiguration.TextOnly("New Export"),
							Items = new List<LayoutFieldConfiguration>
							{
								FieldConfiguration.TemplateField($"<div class='person-view-export-message' style='display: none; font-size: 14px'><span style='color: purple'><strong>Note:</strong> If you wish to export a list of households rather than individual people, select a 'Household' datasource in the field below.</span></div>"),
								FieldConfiguration.Auto("DatasourceID","Datasource<br />(Note: The Datasource determines which columns are displayed below.)"),
								SubviewConfiguration.Simple("Select Columns to Export", typeof(ExportMapColumnView), "AVAILABLEFORDATASOURCE")
									.WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.IsChanged, PropertyName = "DatasourceID" })
									.WithPropertyName("Columns"),

								new Fast.Horizontal(new Fields.Horizontal {

									FieldConfiguration.Button("ExportArbitrary")
									.WithDataAwareness(new DataAwareChangeConfiguration
									{
										PropertyName = "DatasourceID",
										Value = "null",
										Type = DataAwareChangeTypeEnum.IsNotIn
									}),
									FieldConfiguration.Button("ExportArbitraryExcel")
									.WithDataAwareness(new DataAwareChangeConfiguration
									{
										PropertyName = "DatasourceID",
										Value = "null",
										Type = DataAwareChangeTypeEnum.IsNotIn
									}),

									FieldConfiguration.Button("QuickEdit")
									.WithDataAwareness(new DataAwareChangeConfiguration
									{
										PropertyName = "DatasourceID",
										Value = "null",
										Type = DataAwareChangeTypeEnum.IsNotIn
									})
								}).WithCssClass("tw-export-wizard-buttons-wrapper")
							}
						}
				};

				// add help for this view.
				var featureID = Feature.App.GetFeatureIDForViewLayout(typeof(ExportMapView), "STARTFORM");

				if (featureID != null)
				{
					form
						.TopToolbar
						.InsertBefore(
							x => x.PropertyName == "Close",
							ToolbarItemConfiguration
								.Action("ViewHelp")
								.WithParameters(
									new ParameterDictionary("FeatureID", featureID)
									));

				}
				return form;
			}
		}
		/// <summary>
		/// Edits one template. DatasourceID is shown through the {{DatasourceTitle}} template, and
		/// each column row shows its DisplayTitle with a TargetName box and a whole, non-negative
		/// Order. Focus starts on Title.
		/// </summary>
		public LayoutConfiguration QuickEditForm
		{
			get
			{
				FormConfiguration form = new FormConfiguration()
				{
					LayoutCommand = "QUICKEDITFORM",
					DataFields = new List<string>()
					{
						"ExportMapID","Title","DatasourceID","DatasourceTitle", "Columns", "IsPublic"
					},
					Label = LabelConfiguration.TextOnly("Export Template"),
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("SaveQuickAndClose"),
						ToolbarItemConfiguration.Action("Close"),
					},
					FocusPropertyName = "Title",
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("Title"),
						new Fast.Horizontal(new Fields.Horizontal
						{
							FieldConfiguration.Auto("DatasourceID")
							.WithTemplate("{{DatasourceTitle}}")
						}),
						new Fast.Horizontal(new Fields.Horizontal
						{
							FieldConfiguration.Auto("IsPublic")
						}),
						new InlineListConfiguration
						{
							PropertyName = "Columns",
							Items= new List<LayoutFieldConfiguration>
							{
								new Fast.Horizontal(new Fields.Horizontal
								{
									FieldConfiguration.TemplateField("<h4>\"<b>{{DisplayTitle}}</b>\" map to:</h4>").Flex(4),
									FieldConfiguration.TextBox("TargetName", "Rename (or leave blank to use default)").Flex(7),
									FieldConfiguration.NumberField("Order","Order",
                                        new NumberFieldConfiguration { AllowDecimals = false, AllowNegatives = false }).Flex(1)
								})
							}
						}
					}
				};

				return form;
			}
		}

		/// <summary>
		/// Same link as CreateFor, but with select-all turned off.
		/// </summary>
		public static ViewLinkConfiguration CreateForBulkActionOnly(
			string PropertyNameOfViewLinkForBulkActionSelections,
			string PropertyNameOfTargetPrimaryKeyForBulkActions,
			LabelConfiguration Label,
			string DownloadFilenameTemplate,
			List<IGalsanexDatasource> Datasources,
			IGalsanexDatasource DefaultDatasource
			)
		{
			var config = CreateFor(PropertyNameOfViewLinkForBulkActionSelections, PropertyNameOfTargetPrimaryKeyForBulkActions, Label, DownloadFilenameTemplate, Datasources, DefaultDatasource);

			config.CanAcceptSelectAll = false;

			return config;

		}


		/// <summary>
		/// Same link as CreateFor, but it opens NiceView and so shows NiceView's reduced start
		/// form.
		/// </summary>
		public static ViewLinkConfiguration CreateForPortal(
			string PropertyNameOfViewLinkForBulkActionSelections,
			string PropertyNameOfTargetPrimaryKeyForBulkActions,
			LabelConfiguration Label,
			string DownloadFilenameTemplate,
			List<IGalsanexDatasource> Datasources,
			IGalsanexDatasource DefaultDatasource
			)
		{
			var config = CreateFor(PropertyNameOfViewLinkForBulkActionSelections, PropertyNameOfTargetPrimaryKeyForBulkActions, Label, DownloadFilenameTemplate, Datasources, DefaultDatasource);
			config.ViewName = typeof(ExportMapView.NiceView);
			

			return config;

		}

		/// <summary>
		/// Same link as CreateFor, with select-all turned off and the multi-selection rule set on
		/// the result.
		/// </summary>
		public static ViewLinkConfiguration CreateForWithoutSelectAll(
			string PropertyNameOfViewLinkForBulkActionSelections,
			string PropertyNameOfTargetPrimaryKeyForBulkActions,
			LabelConfiguration Label,
			string DownloadFilenameTemplate,
			List<IGalsanexDatasource> Datasources,
			IGalsanexDatasource DefaultDatasource
)
		{
			var config = CreateFor(PropertyNameOfViewLinkForBulkActionSelections, PropertyNameOfTargetPrimaryKeyForBulkActions, Label, DownloadFilenameTemplate, Datasources, DefaultDatasource);

			config.CanAcceptSelectAll = false;
			config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			return config;
		}

		/// <summary>
		/// CreateFor with both property names read from lambdas on the view:
		/// (x => x.ExportGuardians, x => x.EnrollmentID).
		/// </summary>
		public static ViewLinkConfiguration CreateFor<TView>(
			System.Linq.Expressions.Expression<Func<TView, object>> ViewLinkForBulkActionSelections,
			System.Linq.Expressions.Expression<Func<TView, object>> TargetPrimaryKeyForBulkActions,
			LabelConfiguration Label,
			string DownloadFilenameTemplate,
			List<IGalsanexDatasource> Datasources,
			IGalsanexDatasource DefaultDatasource
			)
		{
			// Both lambdas are reduced to property names and forwarded, so the result matches the
			// string overload exactly.
			return CreateFor(Galsanex.Common.Lib.Extension.PropertyName(ViewLinkForBulkActionSelections), Galsanex.Common.Lib.Extension.PropertyName(TargetPrimaryKeyForBulkActions), Label, DownloadFilenameTemplate, Datasources, DefaultDatasource);
		}

		public static ViewLinkConfiguration CreateFor(
			string PropertyNameOfViewLinkForBulkActionSelections,
			string PropertyNameOfTargetPrimaryKeyForBulkActions,
			LabelConfiguration Label,
			string DownloadFilenameTemplate,
			List<IGalsanexDatasource> Datasources,
			IGalsanexDatasource DefaultDatasource
			)
		{
			// A null Datasources list yields no link; an empty list yields a link with an empty ID
			// list.
			if (Datasources == null)
				return null;
			// Only the datasource IDs go into the parameters.
			var datasources =
				Datasources
				.Select(x => x.DatasourceID())
				.ToList();

			// With no DefaultDatasource, DatasourceID starts null, so the New Export buttons tied
			// to it start disabled.
			var defaultDatasource =
				DefaultDatasource != null ? (Guid?)DefaultDatasource.DatasourceID() : null;

			// The link opens the START state. The last parameter key is spelled
			// "PropertyNameOfTargetPrimaryKeyForBulkACtions", and any reader must use that exact
			// spelling.
			return
				new ViewLinkConfiguration
				{
					ViewName = typeof(ExportMapView),
					Command = "START",
					Label = Label,
					CanAcceptSelectAll = true,
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					Parameters = new ParameterDictionary
								   {
								   { "Datasources", datasources },
								   { "DatasourceID", defaultDatasource },
								   { "DownloadFilenameTemplate",DownloadFilenameTemplate },
								   { "PropertyNameOfViewLinkForBulkActionSelections",PropertyNameOfViewLinkForBulkActionSelections },
								   {"PropertyNameOfTargetPrimaryKeyForBulkACtions",PropertyNameOfTargetPrimaryKeyForBulkActions}
								   }
				};
		}

		public override MethodConfiguration GridMethodConfiguration
		{
			get
			{
				// Grid rows come from ExportMap.App.SearchForCurrentUser, not from an unfiltered
				// search.
				return MethodConfiguration.MethodInvoke(typeof(ExportMap.App), "SearchForCurrentUser");
			}
		}
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// The grid shows the computed datasource title instead of the raw Guid column.
			return
				Columns.ChangePropertyName("DatasourceID", "DatasourceTitleCalc");
		}
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Close is placed right after Delete, and New is removed from the grid toolbar.
			layout.Label = LabelConfiguration.TextOnly("Manage Export Templates");
			layout.TopToolbar.InsertAfter(item => item.PropertyName == "Delete", ToolbarItemConfiguration.Action("Close"));
			layout.TopToolbar.RemoveBy("New");
			return layout;
		}
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// DatasourceTitleCalc is added to the data so that the {{DatasourceTitleCalc}}
			// template below has a value. DatasourceID, UserID and SystemClassID are all shown
			// through their title templates.
			layout.DataFields.Add("DatasourceTitleCalc");
			layout.Items.ChangeBy("DatasourceID", x => (x as FieldConfiguration).WithTemplate("{{DatasourceTitleCalc}}"));
			layout.Items.ChangeBy("UserID", x => (x as FieldConfiguration).WithTemplate("{{UserTitle}}"));
			layout.Items.ChangeBy("SystemClassID", x => (x as FieldConfiguration).WithTemplate("{{SystemClassTitle}}"));
			return layout;
		}
	}
}

/*
 * Runs a generic merge workflow for records of type T that have a single primary key. FINDLEFT
 * runs Tapp's Search into a grid whose columns come from another view's layout. Picking a row runs
 * PREMERGE, which passes LeftID through and hands the row's PrimaryKeyID on as RightID.
 * PREMERGEFORM shows the two records side by side as LeftData and RightData. MergeKeepLeft or
 * MergeKeepRight then coerces both IDs and hands the kept record's edited fields, with the CRUD
 * Delete and Update, to MergableTrait.ChangeReferencesTo. The primary-key, display and sort
 * property names are found by creating an instance of T and are cached per view instance.
 */
using static Galsanex.Common.Admin.Views.Fast;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Admin.Views
{
	public abstract class MergeView<T, Tdata, TFull, Tapp, TPrimaryKey> : ViewConfiguration
		where T : GalsanexLinqObject<T, Tdata>, IGalsanexLinqObject
		where Tdata : class
		where TFull : class, IGalsanexLinqObject
		where Tapp : GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp>
	{
		// template properties
		public abstract Type EditorViewType { get; }
		/// <summary>
		/// FindLeftForm creates this type with Activator, so it needs a parameterless constructor
		/// and must derive from ViewConfiguration, or an exception is thrown.
		/// </summary>
		public abstract Type FinderGridViewName { get; }
		/// <summary>
		/// Must name a layout on FinderGridViewName; FindLeftForm throws if GetLayout returns null
		/// for it.
		/// </summary>
		public abstract string FinderGridLayoutCommand { get; }
		
		/// <summary>
		/// Filled from the PreMerge lambda's result and mapped to the primary key of the "Merging
		/// FROM" editor subview.
		/// </summary>
		[DataField] public TPrimaryKey LeftID { get; set; }
		/// <summary>
		/// Taken from the selected row's PrimaryKeyID and mapped to the primary key of the "Merging
		/// INTO" subview.
		/// </summary>
		[DataField] public TPrimaryKey RightID { get; set; }
		
		/// <summary>
		/// Reads the key value from TransformObject under the name given by PrimaryKeyPropertyName;
		/// FindLeftForm adds this field so each grid row carries it.
		/// </summary>
		[DataField] public TPrimaryKey PrimaryKeyID => TransformObject.GetValue<TPrimaryKey>(PrimaryKeyPropertyName);

		string _pk_property_name = null;
		public string PrimaryKeyPropertyName
		{
			get
			{
				if (_pk_property_name == null)
				{
					// Creates an instance of T only to read its key names, so T needs a
					// parameterless constructor.
					var classInstance = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
					var pkNames = classInstance.PrimaryKeyNames;
					// For ["ID"] this caches "ID"; null, [] or ["A","B"] throws. Nothing is cached
					// on failure, so each later access throws again.
					if (pkNames == null || pkNames.Length != 1)
						throw new Exception("The MergeView was instantiated on a Type (T) which has no primary key or has a compound primary key, which is not supported. T = " + typeof(T).Name);
					else
						_pk_property_name = pkNames[0];
				}
				return _pk_property_name;
			}
		}

		string _title_property_name = null;

		[DataField]
		public string Title
		{
			get
			{
				// The Title comes from the display property when the transformed object is a
				// TFull; otherwise it is a fallback message naming TFull.
				var realT = TransformObject as TFull;
				if (realT != null)
				{
					return realT.GetValue<string>(DisplayPropertyName);
				}
				else return "Unable to derive a title for " + typeof(TFull).Name;
			}
		}

		private string DisplayPropertyName
		{
			get
			{
				// The name is read from a MergableTrait created on a new T. If the trait gives
				// null, nothing is cached and the lookup repeats on each access.
				if (_title_property_name == null)
				{
					var classInstance = Activator.CreateInstance(typeof(T));
					var traitInstance = TraitAttribute.CreateOn(typeof(MergableTrait), classInstance) as MergableTrait;
					_title_property_name = traitInstance.DisplayPropertyName;
				}
				return _title_property_name;
			}
		}

		string _sort_property_name = null;

		private string SortOnPropertyName
		{
			get
			{
				// A null sort name makes FindLeftForm sort on DisplayPropertyName instead.
				if (_sort_property_name == null)
				{
					var classInstance = Activator.CreateInstance(typeof(T));
					var traitInstance = TraitAttribute.CreateOn(typeof(MergableTrait), classInstance) as MergableTrait;
					_sort_property_name = traitInstance.SortPropertyName;
				}
				return _sort_property_name;
			}
		}
		
		// states
		public StateConfiguration FindLeft
		{
			// Runs Tapp's Search method and opens the finder form in a window.
			get
			{
				return new StateConfiguration
				{
					Command = "FINDLEFT",
					LayoutCommand = "FINDLEFTFORM",
					Method = MethodConfiguration.MethodInvoke(typeof(Tapp), "Search"),
					Label = LabelConfiguration.TextOnly("Find Record to Merge"),
					Launch = LaunchConfiguration.Window
				};
			}
		}

		public StateConfiguration PreMerge
		{
			get
			{
				// Needs a selected row and opens the pre-merge form inline.
				return new StateConfiguration
				{
					Command = "PREMERGE",
					LayoutCommand = "PREMERGEFORM",
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Label = LabelConfiguration.TextAndIcon("Prepare to Merge...", "tw-icon-merge"),
					Launch = LaunchConfiguration.Inline,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// LeftID is passed through from the incoming parameters, and the selected
						// row's PrimaryKeyID is handed on as RightID.
						return new { LeftID = p["LeftID"], RightID = p["PrimaryKeyID"] };
					})
				};
			}
		}

		/// <summary>
		/// Closes the form; "Cancel" is passed to ActionLibrary.Close alongside the "Close" label.
		/// </summary>
		public ActionConfiguration Close { get => ActionLibrary.Close("Close", "Cancel"); }

		public ActionConfiguration MergeKeepLeft
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "MERGEKEEPLEFT",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("&lt;&lt; Merge, keeping this one", "tw-icon-merge"),
					Mask = "Merging, Please Wait...",
					Close = true,
					CausesDataChange = true,
					OperatingOnTypes = new List<Type> { typeof(T) },
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// Keeping the left record makes LeftID the destination and RightID the
						// source; Coerce converts each raw parameter to TPrimaryKey.
						var destinationID = (TPrimaryKey)CoerceData.Coerce(typeof(TPrimaryKey), p["LeftID"], "LeftID");
						var sourceID = (TPrimaryKey)CoerceData.Coerce(typeof(TPrimaryKey), p["RightID"], "RightID");

						// a dictionary structure with a field object in the zero index of its array
						var leftValues = p["LeftData"] as object[];
						// Element zero of the left subview's data is wrapped as the field values
						// sent with the merge, with the CRUD Delete and Update as callbacks.
						var leftValueFields = new ParameterDictionary(leftValues[0]);
						
						return MergableTrait.ChangeReferencesTo<T, TPrimaryKey>(sourceID, destinationID, leftValueFields, GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp>.Delete, GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp>.Update);
					})
				};
			}
		}
		public ActionConfiguration MergeKeepRight
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "MERGEKEEPRIGHT",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Merge, keeping this one &gt;&gt;", "tw-icon-merge"),
					Mask = "Merging, Please Wait...",
					Close = true,
					CausesDataChange = true,
					OperatingOnTypes = new List<Type> { typeof(T) },
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// This mirrors MergeKeepLeft: the right record is the destination, LeftID
						// is the source, and the field values come from RightData.
						var destinationID = (TPrimaryKey)CoerceData.Coerce(typeof(TPrimaryKey), p["RightID"], "RightID");
						var sourceID = (TPrimaryKey)CoerceData.Coerce(typeof(TPrimaryKey), p["LeftID"], "LeftID");

						// a dictionary structure with a field object in the zero index of its array
						var leftValues = p["RightData"] as object[];
						var leftValueFields = new ParameterDictionary(leftValues[0]);
						
						return MergableTrait.ChangeReferencesTo<T, TPrimaryKey>(sourceID, destinationID, leftValueFields, GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp>.Delete, GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp>.Update);
					})
				};
			}
		}

		// layouts
		public LayoutConfiguration FindLeftForm
		{
			get
			{
				// The finder view is created anew on each access to this layout.
				var viewInstance = Activator.CreateInstance(FinderGridViewName) as ViewConfiguration;
				if (viewInstance == null)
					throw new Exception("The view type specified in FindLeftForm does not extend ViewConfiguration (" + (FinderGridViewName == null ? "null" : FinderGridViewName.Name) + ")");

				var grid = viewInstance.GetLayout(FinderGridLayoutCommand);
				if (grid == null)
					throw new Exception($"The layout command ({FinderGridLayoutCommand}) specified in FindLeftForm does not exist on {(FinderGridViewName == null ? "null" : FinderGridViewName.Name)}.");

				// PrimaryKeyID is appended if absent so each row carries the value that PreMerge
				// reads as p["PrimaryKeyID"].
				var dataFields = grid.DataFields ?? new List<string>();
				if (!dataFields.Contains("PrimaryKeyID"))
					dataFields.AddTo("PrimaryKeyID");

				// The columns come from the first grid in the borrowed layout; if it has none, the
				// grid gets an empty column list.
				var innerGrid = grid.Items.GetFirstGrid();
				List<GridColumnConfiguration> columns = new List<GridColumnConfiguration>();
				if (innerGrid != null)
					columns = innerGrid.ColumnSetup;

				return new FormConfiguration
				{
					LayoutCommand = "FINDLEFTFORM",
					Size = SizeConfiguration.Box(800, 600),
					DataFields = dataFields,
					OverrideSearchFields = viewInstance.GetSearchableDataFieldsFor(FinderGridLayoutCommand),
					InitialSort = new SortBy
					{
						PropertyName = SortOnPropertyName ?? DisplayPropertyName,
						Direction = SortDirection.Forward
					},
					TopToolbar = new List<ToolbarItemConfiguration>{
						ToolbarItemConfiguration.Search,
						ToolbarItemConfiguration.Action("PreMerge").WithSelection(SelectionConfiguration.RequiredAndEnableOn()),
						ToolbarItemConfiguration.Action("Close")
					},
					PanelLayout = "fit",
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration
						{
							// A double-click runs PreMerge, just like the toolbar action.
							DoubleClickPropertyName = "PreMerge",
							ColumnSetup = columns
						}
					},
					BottomToolbar = new List<ToolbarItemConfiguration>
					{
						PagingConfiguration.OnWithPageSize(25)
					}
				};
			}
		}

		/// <summary>
		/// Shows one editor subview per ID in "EDITFIELDSONLY" layout; their data is posted as
		/// LeftData and RightData for the two merge buttons.
		/// </summary>
		public LayoutConfiguration PreMergeForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "PREMERGEFORM",
					Size = SizeConfiguration.Box(1200, 1200),
					DataFields = new List<string>
					{
						"LeftID",
						"RightID"
					},
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("PreMergeHeaderTemplate"),
						new Horizontal(
							SubviewConfiguration.Simple("Merging FROM...", EditorViewType, "EDIT", "EDITFIELDSONLY")
												.WithMap(new ParameterMap("LeftID", PrimaryKeyPropertyName))
												.WithPropertyName("LeftData"),

							SubviewConfiguration.Simple("...Merging INTO", EditorViewType, "EDIT", "EDITFIELDSONLY")
												.WithMap(new ParameterMap("RightID", PrimaryKeyPropertyName))
												.WithPropertyName("RightData")
						),
						new Horizontal(
							FieldConfiguration.Button("MergeKeepLeft").Flex(15),
							FieldConfiguration.TemplateField("&nbsp;").Flex(40),
							FieldConfiguration.Button("MergeKeepRight").Flex(10)
						)
					}
				};
			}
		}

		/// <summary>
		/// Referenced by name from the TemplateField at the top of PreMergeForm.
		/// </summary>
		[TemplateField]
		public string PreMergeHeaderTemplate
		{
			get
			{
				return "The two items you have selected for merging are displayed below.";
			}
		}
	}
}

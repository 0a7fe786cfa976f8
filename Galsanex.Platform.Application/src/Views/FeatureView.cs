/*
 * Configures the admin CRUD screens for Feature records: the grid, the add and edit forms, a tree
 * of features nested by ParentFeatureID, a help-video list, and states scoped to a parent feature
 * or a feature version. The framework finds most members by string: toolbar items, double-click
 * handlers and tree settings name properties such as "LaunchHelp" or "NewForParentFeature", and
 * each state's LayoutCommand must equal the LayoutCommand of a layout property. Renaming a
 * property or a command string therefore breaks those links without a compile error. The tree
 * loads root features first, then each node's children through the FORPARENTFEATURE state, which
 * maps the node's FeatureID to ParentFeatureID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	using Application = Galsanex.Common.Lib.Application;
	using Views = Galsanex.Common.Admin.Views;

	public class FeatureView : CrudViewBaseSimple<Feature, Feature.Full, Feature.App, tw_Feature, Guid>
	{
		#region Custom States and Layouts

		/// <summary>
		/// State that lists help videos through Feature.App.GetVideos; its LayoutCommand
		/// "VIDEOSFORM" ties it to the VideosForm layout below.
		/// </summary>
		public StateConfiguration Videos
		{
			get
			{
				var result = new StateConfiguration
				{
					Command = "VIDEOS",
					LayoutCommand = "VIDEOSFORM",
					Method = MethodConfiguration.MethodInvoke(typeof(Feature.App), "GetVideos")
				};

				return result;
			}
		}
		public StateConfiguration ForParentFeature
		{
			get
			{
				// Starts from the adjusted grid state, so paging, sorting and data fields follow
				// the normal grid; only the command, layout and data method change. The tree also
				// uses this state to load a node's children.
				var result = RunAdjustment(Grid);
				result.Command = "FORPARENTFEATURE";
				result.LayoutCommand = "FORPARENTFEATUREFORM";
				result.Method =  MethodConfiguration.MethodInvoke(typeof(Feature.App), "GetByParentFeature");
				return result;
			}
		}
		public StateConfiguration NewForParentFeature
		{
			get
			{
				// Builds on the adjusted New state but requires a selected feature, which becomes
				// the parent of the record being added.
				var result = RunAdjustment(New);
				result.Command = "NEWFORPARENTFEATURE";
				result.LayoutCommand = "NEWFORPARENTFEATUREFORM";
				result.Selection = SelectionConfiguration.IsRequired();
				result.Label = LabelConfiguration.TextAndIcon("Add Child Feature", "tw-icon-addnew");
				result.ParameterMapping = new Common.Lib.ParameterMap("FeatureID", "ParentFeatureID");//becuase in the ui this is the OperatedOn record (i.e, it's the FeatureViews PrimaryKey)
				result.IgnoreParameters = new List<string> { "Title", "Html", "Order", "ViewName", "StateCommand", "LayoutCommand" };//because IUD saves this, so we don't need to supply it
				// The parameter is copied to ParentFeatureID before FeatureID is removed;
				// reversing the two steps would lose the value. For example, with FeatureID = X
				// selected, Feature.App.New receives ParentFeatureID = X and no FeatureID.
				result.Method = MethodConfiguration.LambdaMethod(p =>
				{
					p["ParentFeatureID"] = p["FeatureID"];
					p.Remove("FeatureID");
					var r = Feature.App.New(p);
					return r;
				});
				return result;
			}
		}
		/// <summary>
		/// Toolbar action that only asks the client to refresh the tree; it has no server method.
		/// </summary>
		public ActionConfiguration Refresh
		{
			get
			{
				var result = new ActionConfiguration
				{
					Command = "REFRESH",
					Refresh = true,
					Label = LabelConfiguration.TextAndIcon("Refresh Tree", "tw-icon-refresh")
				};

				return result;
			}
		}
		/// <summary>
		/// Reuses the base SaveAndNew action under its own command and label so the child-feature
		/// form can insert it by the name "SaveAndAddNewForParent".
		/// </summary>
		public ActionConfiguration SaveAndAddNewForParent
		{
			get
			{
				var result = SaveAndNew;
				result.Command = "SAVEANDADDNEWFORPARENT";
				result.Label = LabelConfiguration.TextAndIcon("Save and Add Another", "tw-icon-saveandnew");
				return result;
			}
		}
		public ActionConfiguration SaveNewAndContinueForParent
		{
			get
			{
				var result = SaveNewAndContinue;
				// After saving a child, the new record's ParentFeatureID is used as the FeatureID
				// being operated on, so the UI stays on the parent.
				result.OperatingOnMap = new ParameterMap("ParentFeatureID", "FeatureID");
				// The command becomes the base command with "FORPARENT" appended, so it stays
				// distinct from the base action.
				result.Command += "FORPARENT";
				return result;
			}
		}
		public ActionConfiguration SaveNewAndCloseForParent
		{
			get
			{
				// Same mapping and command suffix as SaveNewAndContinueForParent, applied to the
				// save-and-close action.
				var result = SaveNewAndClose;
				result.OperatingOnMap = new ParameterMap("ParentFeatureID", "FeatureID");
				result.Command += "FORPARENT";
				return result;
			}
		}
		public override ActionConfiguration Delete
		{
			get
			{
				// DeleteForFeatureVersion is built from this property, so it gets the same
				// ParentFeatureID to FeatureID map.
				ActionConfiguration result = base.Delete;
				result.OperatingOnMap = new ParameterMap("ParentFeatureID", "FeatureID");//becuase in the ui this is the OperatedOn record (i.e, it's the FeatureViews PrimaryKey)
				return result;
			}
		}
		/// <summary>
		/// Action added to the grid toolbar by AdjustGridForm; it runs Feature.App.DumpCache and
		/// ignores its parameters.
		/// </summary>
		public ActionConfiguration DumpCache
		{
			get
			{
				var result = new ActionConfiguration();
				result.Command = "DUMPCACHE";
				result.Method = MethodConfiguration.LambdaMethod(p =>
				{
					return Feature.App.DumpCache();
				});

				return result;
			}
		}
		/// <summary>
		/// Layout for the VIDEOS state: a grid of titles sorted by Title, where a double-click or
		/// the toolbar button runs the LaunchHelp view link and paging is on.
		/// </summary>
		public LayoutConfiguration VideosForm
		{
			get
			{
				var result = new FormConfiguration
				{
					LayoutCommand = "VIDEOSFORM",
					DataFields = new List<string> { "FeatureID", "Title" },
					Label = LabelConfiguration.TextOnly("JalmeVo Help Videos").WithQuicktip("If there is a video you would like to see, don't be afraid to ask!"),
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("LaunchHelp"),
						ToolbarItemConfiguration.Search
					},
					InitialSort = new Common.Lib.Linq.SortBy { PropertyName = "Title"},
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration
						{
							DoubleClickPropertyName = "LaunchHelp",
							ColumnSetup = new List<GridColumnConfiguration>
							{

								GridColumnConfiguration.Simple("Title",500),
							}
						}
					},
					BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.DefaultOn },
				};
				return result;
			}
		}
		public LayoutConfiguration ForParentFeatureForm
		{
			get
			{
				// Child-feature grid used by the tree; it adds IconUrl to the data fields of the
				// adjusted grid form.
				var result = RunAdjustment(GridForm);
				result.LayoutCommand = "FORPARENTFEATUREFORM";
				result.DataFields.Add("IconUrl");
				return result;
			}
		}
		public LayoutConfiguration NewForParentFeatureForm
		{
			get
			{
				var result = RunAdjustment(NewForm);
				result.LayoutCommand = "NEWFORPARENTFEATUREFORM";
				// Removed because the parent comes from the selected feature through
				// NewForParentFeature's parameter map, not from user input.
				result.Items.RemoveBy("ParentFeatureID");//automatically story in the hidden field (ParentViewKey)
				result.FocusPropertyName = "Title";
				// The three toolbar changes point the form's save buttons at the ForParent actions
				// above; the new button goes first at index 0, and a button name that is missing
				// from the toolbar would not be renamed.
				result.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveAndAddNewForParent"));
				result.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveNewAndCloseForParent");
				result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndContinueForParent");
				return result;
			}
		}
		#endregion

		/// <summary>
		/// Wraps the base ViewHelp link with a selection rule and help-video label; VideosForm
		/// refers to it by the name "LaunchHelp".
		/// </summary>
		public ViewLinkConfiguration LaunchHelp
		{
			get
			{
				var result = ViewHelp;
				result.Selection = SelectionConfiguration.RequiredAndEnableOn();
				result.Label = LabelConfiguration.TextAndIcon("View Help", "tw-icon-help-video");
				return result;
			}
		}

		#region view links (to other crud forms that are subsequently loaded(!) into the modal form on a user selection of the button)
		/// <summary>
		/// Every link in this region except NewFeatureModule requires a selection, selects the
		/// first row, and skips title, HTML, href and order parameters when opening the target
		/// view.
		/// </summary>
		public ViewLinkConfiguration NewFeatureLink
		{
			get
			{
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureLinkView),
					Command = "NEWFORFEATURE",
					Label = LabelConfiguration.TextAndIcon("Add Linked Feature", "tw-icon-help-feature"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					IgnoreParameters = new List<string> { "Title", "Html", "Href", "Order" }//because IUD saves this, so we don't need to supply it
				};
				return result;
			}
		}
		public ViewLinkConfiguration NewFeatureProcedure
		{
			get
			{
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureProcedureView),
					Command = "NEWFORFEATURE",
					Label = LabelConfiguration.TextAndIcon("Add Procedure Step", "tw-icon-help-feature-procedure"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					IgnoreParameters = new List<string> { "Title", "Html", "Href", "Order" }//because IUD saves this, so we don't need to supply it
				};

				return result;
			}
		}
		public ViewLinkConfiguration NewFeatureContentFile
		{
			get
			{
				// Unlike the other links, this one opens its view with the "NEWFORPARENT" command
				// instead of "NEWFORFEATURE".
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureContentFileView),
					Command = "NEWFORPARENT",
					Label = LabelConfiguration.TextAndIcon("Add Help File", "tw-icon-help-feature-content"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					IgnoreParameters = new List<string> { "Title", "Html", "Href", "Order" }//because IUD saves this, so we don't need to supply it

				};

				return result;
			}
		}
		public ViewLinkConfiguration NewNote
		{
			get
			{
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureNoteView),
					Command = "NEWFORFEATURE",
					Label = LabelConfiguration.TextAndIcon("Add Internal Note", "tw-icon-viewnote"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					IgnoreParameters = new List<string> { "Title", "Html", "Href", "Order" }//because IUD saves this, so we don't need to supply it

				};

				return result;

			}
		}
		public ViewLinkConfiguration ViewAsHelp
		{
			get
			{
				// Opens the selected feature in FeatureHelpView's accordion layout through a
				// signal launch with the token "HELP,HELPLINK".
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureHelpView),
					Command = "ACCORDIAN",
					LayoutCommand = "ACCORDIANFORM",
					Label = LabelConfiguration.TextAndIcon("View as Help", "tw-icon-help"),
					Launch = LaunchConfiguration.Signal.WithSignalToken("HELP,HELPLINK"),
					Selection = SelectionConfiguration.IsRequired(),
				};
				return result;
			}
		}
		public ViewLinkConfiguration NewFeatureModule
		{
			get
			{
				// Requires a selection like the other links but sets no IgnoreParameters or
				// auto-select.
				var result = new ViewLinkConfiguration
				{
					ViewName = typeof(FeatureModuleView),
					Command = "NEWFORFEATURE",
					Selection = SelectionConfiguration.IsRequired(),
					Label = LabelConfiguration.TextAndIcon("Add Module Restriction", "tw-icon-help-feature-module")
				};
				return result;
			}
		}



		#endregion

		#region overriden members


		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Every grid form built through this adjustment gets the DumpCache button.
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DumpCache"));
			return layout;
		}
		public override List<string> AdjustGridDataFields(List<string> DataFields)
		{
			// Adds SystemClassID and IconUrl to the grid's data fields, so they are loaded even
			// though no grid column shows them.
			return DataFields
				.AddTo("SystemClassID")
				.AddTo("IconUrl");
		}
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// When the layout has a tab group, the reverse-direction links subview is taken out by
			// exact label and a Help Files subview is put first. The label must match the text
			// used in EditFormFields, or the removal does nothing. With no tabs, only size and
			// focus change.
			var tabs = layout.Items.GetFirstTabs();
			if (tabs != null)
			{
				tabs.Items.RemoveBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).Label != null && (x as SubviewConfiguration).Label.Text == "Feature Links using for Linked Feature");

				// The Help Files subview passes this feature's FeatureID to FeatureContentFileView
				// as ParentID.
				tabs.Items.InsertAt(0, SubviewConfiguration.SimpleAsFit("Help Files", typeof(FeatureContentFileView), "FORPARENT",new ParameterMap("FeatureID", "ParentID")));
			}
			layout.Size = SizeConfiguration.Box(800, 1200);
			layout.FocusPropertyName = "Title";
			return layout;
		}
		public override StateConfiguration Edit
		{
			get
			{
				var result = base.Edit;
			
				// The base method is copied to a local first; if the lambda read result.Method it
				// would call itself instead of the base method.
				var method = result.Method;
				result.Method = MethodConfiguration.LambdaMethod(p =>
				{
			
					// Returns whatever the base edit method returns for these parameters.
					var data = method.Invoke(p);
					return data;
				});
				return result;
			}
		}
		public override List<LayoutFieldConfiguration> OverrideNewFormItems
		{
			get
			{
				// Replaces the default new-form fields. The numbers in each Fast.Horizontal row
				// are column widths that add up to 12 (4+4+4 and 8+4). The red note warns that a
				// feature left incomplete gets no help button on its view. A new list is built on
				// each call, so callers may add to it.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField("<div style='color: red; font-weight: bold; font-size: 16px;'>NOTE: Remember to check 'Complete' or this will NOT show up in the layout for the view (i.e., there will be no help button on that view)</div>"),
					FieldConfiguration.Auto("ParentFeatureID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("FeatureVersionID"),
					FieldConfiguration.Auto("VideoEmbedCode"),
					new Fast.Horizontal(
						new Fast.Fields.Horizontal {
							{"Order",4},
							{"ShowOnHelpSite",4},
							{"Complete",4}
						}
					),
					new Fast.Horizontal(
						new Fast.Fields.Horizontal {
							{"ViewName",8},
							{"LayoutCommand",4}
						}
					),
					FieldConfiguration.HtmlEditor("Html","Help Html").WithSize(SizeConfiguration.Anchor95AndHeight(500))
				};
			}
		}
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// The add form gets a 1200 by 1200 box; AdjustEditForm sets 800 by 1200 for editing.
			layout.Size = SizeConfiguration.Box(1200, 1200);
			return layout;
		}


		#endregion

		#region Tree View Stuff

		/// <summary>
		/// Tree settings: nodes are titled by Title, empty sub-folders are hidden, roots come from
		/// Feature.App.GetRootFeatures, and children come from this view's FORPARENTFEATURE state
		/// and FORPARENTFEATUREFORM layout.
		/// </summary>
		public override string TreeNodeTitlePropertyName
		{
			get
			{
				return "Title";
			}
		}
		public override bool HideTreeSubFoldersWhenEmpty
		{
			get
			{
				return true;
			}
		}

		public override MethodConfiguration OverrideTreeRootMethod
		{
			get
			{
				return MethodConfiguration.MethodInvoke(typeof(Feature.App), "GetRootFeatures");
			}
		}

		public override Type TreeSubItemsViewName
		{
			get
			{
				return typeof(FeatureView);
			}
		}

		public override string TreeSubItemsStateCommand
		{
			get
			{
				return "FORPARENTFEATURE";
			}
		}

		public override string TreeSubItemsLayoutCommand
		{
			get
			{
				return "FORPARENTFEATUREFORM";
			}
		}

		public override ParameterMap TreeRootMethodMap
		{
			get
			{
				// The same FeatureID to ParentFeatureID map is used for roots and sub-items, so a
				// node's own FeatureID is the ParentFeatureID that its children are queried by.
				return new ParameterMap("FeatureID", "ParentFeatureID");
			}
		}

		public override ParameterMap TreeSubItemsMap
		{
			get
			{
				return new ParameterMap("FeatureID", "ParentFeatureID");
			}
		}

		public override List<TreeNode> AdjustTreeItemSubFolders(List<TreeNode> Folders, ParameterDictionary Parameters)
		{
			// Returns the sub-folders unchanged.
			return Folders;
		}
		/// <summary>
		/// Not an override: replaces the whole top toolbar with a single button that runs
		/// NewForParentFeature, labelled for adding a root-level feature.
		/// </summary>
		public LayoutConfiguration ChangeTreeForm(LayoutConfiguration layout)
		{
			layout.TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("NewForParentFeature", LabelConfiguration.TextAndIcon("New ROOT LEVEL Feature", "tw-icon-addnew"))
			};
			return layout;
		}

		public override TreeNode AdjustTreeNodeBeforeAdd(TreeNode Node, Type OriginalDataType, ParameterDictionary DataItem, Type SourceView, string StateCommand, string LayoutCommand)
		{
			// Every node added to the tree offers "expand children" in its context menu.
			Node.ShowExpandChildrenOptionInContextMenu = true;
			return Node;
		}

		#endregion

		#region Autogenerated Code

		#region Properties

		/// <summary>
		/// The NewValue special values on FeatureID, FeatureVersionID, Created and Modified are
		/// passed through to the framework as they stand. FeatureID is the required primary key,
		/// hidden and disabled in forms.
		/// </summary>
		[Application.PrimaryKey]
		[Application.NewValue((Application.NewValue.SpecialValue) (-666666))]
		[Application.IsRequired]
		[Views.NiceName("Feature")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Hidden]
		[Views.Disabled]
		public virtual System.Guid FeatureID { get; set; }

		/// <summary>
		/// Optional parent link, picked from the dynamic feature picklist; the ForeignKey attribute
		/// names ParentFeatureTitle as the field that holds the parent's Title.
		/// </summary>
		[Views.PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.Dynamic)]
		[Application.ForeignKey(typeof(Feature), "Title", "ParentFeatureTitle", "Parent Feature")]
		[Views.NiceName("Parent Feature")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		public virtual System.Nullable<System.Guid> ParentFeatureID { get; set; }
		/// <summary>
		/// Display-only companion of ParentFeatureID; EditFormAdditionalDataFields makes sure it is
		/// loaded on edit.
		/// </summary>
		[Views.DataField]
		[Views.Sortable]
		[Views.Searchable]
		[Views.NiceName("Parent Feature")]
		public string ParentFeatureTitle { get; set; }
		/// <summary>
		/// Required, at most 100 characters, and empty when a new record is created.
		/// </summary>
		[Application.IsRequired]
		[Views.NiceName("Title")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		[Application.StringLength(100)]
		[Application.NewValue("")]
		public virtual string Title { get; set; }
		/// <summary>
		/// Help text edited with the basic HTML editor and marked searchable.
		/// </summary>
		[Views.NiceName("Html")]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		[Views.IsHtmlEditor(Mode = HtmlEditorModeEnum.Basic)]
		public virtual string Html { get; set; }
		/// <summary>
		/// Required link to a feature version, picked from the dynamic FeatureVersion picklist;
		/// FeatureVersionTitle holds the version's Title.
		/// </summary>
		[Views.PicklistField(PicklistName = typeof(FeatureVersion.FeatureVersionPickList), Mode = PicklistMode.Dynamic)]
		[Application.ForeignKey(typeof(FeatureVersion), "Title", "FeatureVersionTitle", "Feature Version")]
		[Application.IsRequired]
		[Views.NiceName("Feature Version")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Application.NewValue((Application.NewValue.SpecialValue) (-666664))]
		public virtual System.Guid FeatureVersionID { get; set; }
		[Views.DataField]
		[Views.Sortable]
		[Views.Searchable]
		[Views.NiceName("Feature Version")]
		public string FeatureVersionTitle { get; set; }
		/// <summary>
		/// Required sort key; the grid sorts by it in ascending order.
		/// </summary>
		[Application.IsRequired]
		[Views.NiceName("Order")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		public virtual int Order { get; set; }
		/// <summary>
		/// New records default to shown on the help site and not complete.
		/// </summary>
		[Application.IsRequired]
		[Views.NiceName("Show On Help Site")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.BoolDisplay("Yes", "No", "unknown")]
		[Application.NewValue(true)]
		public virtual bool ShowOnHelpSite { get; set; }
		[Application.IsRequired]
		[Views.NiceName("Complete")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.BoolDisplay("Yes", "No", "unknown")]
		[Application.NewValue(false)]
		public virtual bool Complete { get; set; }
		/// <summary>
		/// Filled by autocomplete from the picklist of this assembly's views, shown in a 400-wide
		/// list.
		/// </summary>
		[Views.NiceName("View Name")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		[Views.PicklistField(PicklistName = typeof(GalsanexPlatformApplicationViewsPickList),ListWidth=400, Mode = PicklistMode.Autocomplete)]
		public virtual string ViewName { get; set; }
		[Views.NiceName("State Command")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		public virtual string StateCommand { get; set; }
		/// <summary>
		/// The layout picklist is dynamic on ViewName, so its choices depend on the view chosen in
		/// the field above.
		/// </summary>
		[Views.NiceName("Layout Command")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		[Views.PicklistField(PicklistName = typeof(ViewLayoutsPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "ViewName")]
		public virtual string LayoutCommand { get; set; }
		/// <summary>
		/// Limited to 100 characters and starts empty.
		/// </summary>
		[Views.NiceName("Video Embed Code")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Searchable]
		[Application.StringLength(100)]
		[Application.NewValue("")]
		public virtual string VideoEmbedCode { get; set; }
		/// <summary>
		/// Audit fields: disabled in forms and added to edit data by EditFormAdditionalDataFields.
		/// </summary>
		[Application.IsRequired]
		[Views.NiceName("Created")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[Application.NewValue((Application.NewValue.SpecialValue) (-666665))]
		public virtual System.DateTime Created { get; set; }
		[Views.NiceName("Created By")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		[Application.IsRequired]
		[Views.NiceName("Modified")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[Application.NewValue((Application.NewValue.SpecialValue) (-666665))]
		public virtual System.DateTime Modified { get; set; }
		[Views.NiceName("Modified By")]
		[Views.Sortable]
		[Views.DataField]
		[Views.DoNotEncode]
		[Views.Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

		#endregion
		#region States

		/// <summary>
		/// Grid state for features of one feature version; OperatingOnTypeMatchPropertyName ties
		/// the operated-on record to FeatureVersionID.
		/// </summary>
		public virtual StateConfiguration ForFeatureVersion
		{
			get
			{
				var result = RunAdjustment(Grid);
				result.Command = "FORFEATUREVERSION";
				result.LayoutCommand = "FORFEATUREVERSIONFORM";
				result.Method = MethodConfiguration.MethodInvoke(typeof(Feature.App), "GetByFeatureVersionID");
				result.OperatingOnTypeMatchPropertyName = "FeatureVersionID";
				return result;
			}
		}

		public virtual LayoutConfiguration ForFeatureVersionForm
		{
		  get
		  {
			var result = RunAdjustment(GridForm);
			result.LayoutCommand = "FORFEATUREVERSIONFORM";
			 // Applied to each grid in the layout. Delete becomes the version-scoped Remove, a
			 // version-scoped edit is inserted after Edit, and only then is Edit retitled. The
			 // retitle matches PropertyName "Edit", so the inserted "EditForFeatureVersion" item
			 // keeps its own title.
			 result.Items.ChangeBy(
				a => a is GridConfiguration,
				a => {
					var g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("FeatureVersionTitle"); //This is already on the form
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFeatureVersion"; x.Title = "Remove"; return x; });
					g.DoubleClickPropertyName = "EditForFeatureVersion";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = "EditForFeatureVersion",
						Title = "Edit "
					});
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return g;
				});

			result.TopToolbar.ChangePropertyName("New", "NewForFeatureVersion");
			// The default grid sort is applied only if the adjusted form has none, so an existing
			// sort is kept.
			if(result.InitialSort == null) AdjustGridSort(result);
			result.TopToolbar.ChangePropertyName("Delete", "DeleteForFeatureVersion");
			result.Label = LabelConfiguration.TextOnly("Features");
			// The tree toggle is dropped from the paging bar when one exists; a null bottom
			// toolbar is skipped.
			if(result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
			result.FocusPropertyName = FirstFocusableField(result.Items);

			return result;
		  }
		}

		/// <summary>
		/// Header template for the version-scoped add form; it shows the Title from the __view
		/// context and is inserted by name in NewForFeatureVersionForm.
		/// </summary>
		[TemplateField]
		public string NewForFeatureVersionTemplate
		{
		  get
		  {
				return "<div class='tw-info-header'>Add Feature to Feature Version <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForFeatureVersion
		{
		  get
		  {
			// A null label text with an icon gives an icon-only button.
			var result = RunAdjustment(New);
			result.Command = "NEWFORFEATUREVERSION";
			result.LayoutCommand = "NEWFORFEATUREVERSIONFORM";
			result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			return result;
		  }
		}

		public virtual LayoutConfiguration NewForFeatureVersionForm
		{
		  get
		  {
			var result = RunAdjustment(NewForm);

			result.LayoutCommand = "NEWFORFEATUREVERSIONFORM";
			 // FeatureVersionID is removed from the fields, and the header template goes in at
			 // position 0 before FeatureID is wrapped in a centered field set that is 95% wide.
			 result.Items.RemoveBy("FeatureVersionID");
			 result.Label.Text = "Add Feature to Feature Version";
			 result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFeatureVersionTemplate"));
			 result.Items.ReplaceBy(x=>x.PropertyName == "FeatureID", new FieldSetConfiguration
			 {
				 Label = Common.Admin.Views.LabelConfiguration.TextOnly("Find an existing Feature or create a new one..."),
				 Layout = FieldSetLayout.CenterAlign,
				 Items = new List<LayoutFieldConfiguration>
				 {
					 FieldConfiguration.Auto("FeatureID").WithSize(SizeConfiguration.Anchor95)

				 }
			 }); 
			 result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
			 result.TopToolbar.SetEnter("SaveNewAndNew");//makes sure Enter is triggers this button, not save and add another, so we don't get in edit mode

			 // Focus is computed after all field changes so it lands on the first focusable field
			 // of the final list.
			 result.FocusPropertyName = FirstFocusableField(result.Items);

			return result;
		  }
		}

		public virtual StateConfiguration EditForFeatureVersion
		{
		  get
		  {
			// Built from the overridden Edit state above, so it uses the same wrapped method under
			// a version-scoped command and icon-only label.
			var result = RunAdjustment(Edit);
			result.Command = "EDITFORFEATUREVERSION";
			result.LayoutCommand = "EDITFORFEATUREVERSIONFORM";
			result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");


			return result;
		  }
		}

		public virtual LayoutConfiguration EditForFeatureVersionForm
		{
		  get
		  {
			var result = RunAdjustment(EditForm);
			result.LayoutCommand = "EDITFORFEATUREVERSIONFORM";
			 // The version is not editable here, and focus is marked on the first focusable field
			 // left after the removal.
			 result.Items.RemoveBy("FeatureVersionID");
			 

			 MarkFirstFocusField(result.Items);

			return result;
		  }
		}
		#endregion
		//actions
		public virtual ActionConfiguration DeleteForFeatureVersion
		{
			get
			{
				// Takes the overridden Delete, including its ParentFeatureID to FeatureID map, and
				// relabels it "Remove".
				var result = RunAdjustment(Delete);
				result.Command = "DELETEFORFEATUREVERSION";
				result.Label.Text = "Remove";
				return result;
			}
		}

		#region labels and override customizations

		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
		  get
		  {
			// Key columns FeatureID, ParentFeatureID and FeatureVersionID are given width 0, each
			// next to the title column that displays it.
			var result = new FastColumnList();

			  result.Add("Title",240);
			  result.Add("FeatureID",0);
			  result.Add("ParentFeatureTitle",120); //This is a derived value from Feature.Title
			  result.Add("ParentFeatureID",0); 
			  result.Add("Html",120);
			  result.Add("FeatureVersionTitle",120); //This is a derived value from FeatureVersion.Title
			  result.Add("FeatureVersionID",0); 
			  result.Add("Order",120);
			  result.Add("ShowOnHelpSite",126);
			  result.Add("Complete",72);
			  result.Add("ViewName",120);
			  result.Add("StateCommand",120);
			  result.Add("LayoutCommand",120);
			  result.Add("VideoEmbedCode",120);

			return result;
		  }
		}
		public override string GridLabelText
		{
		  get
		  {
			return "Features";
		  }
		}
		public override Common.Lib.Linq.SortBy GridInitialSort
		{
		  get
		  {
			// Grid rows start sorted by Order, smallest first.
			return new Common.Lib.Linq.SortBy{PropertyName = "Order",Direction = Common.Lib.Linq.SortDirection.Ascending};
		  }
		}
		public override string EditFormTitle
		{
			get
			{
				return "Edit Feature: {{Title}}";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// As defined in this class OverrideNewFormItems never returns null, so the edit
				// form starts from that list. It is a fresh list on every call, so adding the tab
				// here does not change the add form.
				var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); //Use New form BEFORE we add the subviews, so if custom RenderOptions are specified, we don't repeat them on each subview.
				// The tab group that AdjustEditForm looks for; its second subview maps FeatureID
				// to LinkedFeatureID, and its label is the one AdjustEditForm removes by exact
				// match.
				result.Add(new TabConfiguration {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration> {
						SubviewConfiguration.SimpleAsFit("Feature Links",typeof(FeatureLinkView),"FORFEATURE"),
						SubviewConfiguration.SimpleAsFit("Feature Links using for Linked Feature",typeof(FeatureLinkView),"FORFEATURE").WithMap("FeatureID","LinkedFeatureID"), 
						SubviewConfiguration.SimpleAsFit("Feature Procedures",typeof(FeatureProcedureView),"FORFEATURE"),
						SubviewConfiguration.SimpleAsFit("Feature Modules",typeof(FeatureModuleView),"FORFEATURE"), 
						SubviewConfiguration.SimpleAsFit("Feature Notes", typeof(FeatureNoteView), "FORFEATURE"),
						GetModifiableTab("FeatureID")
					}
				});
				return result;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new-form extras (FeatureID) and adds the audit and title fields
				// only when missing, so nothing is duplicated. With the current base list, the
				// result has seven names: FeatureID plus the six below.
				var result = NewFormAdditionalDataFields;
				var list = result.ToList();
				if(!list.Contains("Created")) list.Add("Created");
				if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if(!list.Contains("Modified")) list.Add("Modified");
				if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if(!list.Contains("ParentFeatureTitle")) list.Add("ParentFeatureTitle");
				if(!list.Contains("FeatureVersionTitle")) list.Add("FeatureVersionTitle");
				result = list.ToArray();
				return result;
			}
		}
		public override string NewFormTitle
		{
			get
			{
				return "Add Feature";
			}
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Default field list; this class's edit form starts from OverrideNewFormItems
				// instead.
				return new List<LayoutFieldConfiguration>{
					FieldConfiguration.Auto("ParentFeatureID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Html"),
					FieldConfiguration.Auto("FeatureVersionID"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("ShowOnHelpSite"),
					FieldConfiguration.Auto("Complete"),
					FieldConfiguration.Auto("ViewName"),
					FieldConfiguration.Auto("StateCommand"),
					FieldConfiguration.Auto("LayoutCommand"),
					FieldConfiguration.Auto("VideoEmbedCode"),
				
				};
			}
		}


		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// FeatureID is loaded as data on the add form without a visible field.
				return new string[]{"FeatureID"};
			}
		}
		#endregion
		#endregion
	}
}

/*
 * Configures how TagJoin records are listed, created, edited and removed, where each record links
 * one tag to a parent item given by ParentID and ParentSystemClassID. Most members take a base
 * state, layout or action, set a Command string and adjust toolbars, columns and context menus.
 * Each state names its layout through LayoutCommand, and that layout sets the same string, as in
 * FORTAG with FORTAGFORM or NEWFORPARENT with NEWFORPARENTFORM. Grid rows carry helper fields
 * (EditorViewType, MapParentIDToOnEdit, EditParentCommand) that EditParentDynamic reads to open
 * each parent in its own editor. The nested ParentFinderView and NiceView create and save joins
 * through TagJoin.App.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The base is closed over the TagJoin record types and a Guid key type, which matches
	/// TagJoinID below, the property marked [PrimaryKey].
	/// </summary>
	public class TagJoinView: CrudViewBaseSimple<
		TagJoin
		,TagJoin.Full
		,TagJoin.App
		,Data.tw_TagJoin
		,Guid
	>
	 {
		/// <summary>The TagJoin records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.TagJoin.App), "GetByParentSystemClassID"));

		#region custom code
		#region GlobalActions
		/// <summary>
		/// The getter always returns "Ok" and the setter discards its value, so this field holds
		/// the same value whatever is posted back.
		/// </summary>
		[DataField]
		public string NiceUIMode { get { return "Ok"; } set { } }
		#endregion

		#region Picklists
		
		/// <summary>
		/// Holds either a picked tag or typed text. AllowNew lets a name be entered that is not yet
		/// in the picklist. ChangeNewForParentForm puts this field on the form in place of the
		/// TagID input.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(TagIDPickList), EmptyText = "Start typing tag name...", AllowNew = true, Mode = PicklistMode.Tree)]
		public string TagIDOrName { get; set; }
		
		#endregion

		#region Methods
			
		/// <summary>
		/// Every save from this view calls TagJoin.App.UpdateWithCreateTag instead of the base save
		/// method.
		/// </summary>
		public override MethodConfiguration SaveMethodConfiguration 
		{
			get
			{
				return MethodConfiguration.MethodInvoke(typeof(TagJoin.App), nameof(TagJoin.App.UpdateWithCreateTag));
			}
		}
		
		/// <summary>
		/// Needs a selected row, applies only to TagJoin rows, and is flagged as changing data. The
		/// work is done by TagJoin.App.InvertActiveness.
		/// </summary>
		public ActionConfiguration InvertActiveness
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "INVERTACTIVENESS",
					Method = MethodConfiguration.MethodInvoke(typeof(TagJoin.App), nameof(TagJoin.App.InvertActiveness)),
					Label = LabelConfiguration.IconAndQtip("tw-icon-activate","Active/Deactive"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					OperatingOnTypes = new List<Type>() { typeof(TagJoin) },
					CausesDataChange = true
				};
			}
		}
		#endregion

		#region Quick Key Support For Forms
		public override bool UseQuickKeysForNewForm => true;
		#endregion
		#region //////// TagJoin ///////
		 /// <summary>
		 /// The layout must be a FormConfiguration. The `as` cast gives null for any other layout,
		 /// and the next line would then throw NullReferenceException. Both TagIDOrName and TagID
		 /// are added to DataFields so both values go with the form.
		 /// </summary>
		 public LayoutConfiguration ChangeNewForParentForm(LayoutConfiguration layout)
		{
			var form = layout as FormConfiguration;
			form.DataFields.Add(nameof(TagJoinView.TagIDOrName));
			form.DataFields.Add(nameof(TagJoinView.TagID));
			
			// Only the visible TagID editor is swapped for the TagIDOrName picklist. TagID stays
			// in DataFields, so its value is still submitted.
			form.Items.ReplaceBy(nameof(TagID)
				,FieldConfiguration.PicklistNoFinder(nameof(TagIDOrName)).WithSize(SizeConfiguration.Anchor95));
				form.FocusPropertyName = nameof(TagIDOrName);
				
				// The NewTag link is dropped from this form. New names are typed into TagIDOrName
				// instead.
				form.Items.RemoveBy(nameof(NewTag));
				return form;
		 }
		#endregion
		#region //////// TagJoin.ParentFinderView ///////
		 /// <summary>
		 /// A double-click on the first grid of the layout opens the Edit state for the row.
		 /// </summary>
		 public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
		 {
		 	var grid = layout.Items.GetFirstGrid();
		 	grid.DoubleClickPropertyName = nameof(TagJoinView.Edit);
		 	return layout;
		 }

		 [DataField]
		 [Sortable]
		 [Searchable]
		 [DoNotEncode]
		[NiceName("Item Title")]
		public string ParentTitle {get;set;}
		 
		 [DataField]
		 [Sortable]
		 [Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle {get;set;}

		 /// <summary>
		 /// Found from the row's ParentSystemClassID, read through GetFromTransformObject, by
		 /// asking TraitHelper for the editor type. The setter ignores input, so the value is
		 /// always derived.
		 /// </summary>
		 [DataField]
		 public Type EditorViewType
		 {
		 	get
		 	{
				return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>(nameof(TagJoin.ParentSystemClassID)));
		 	}
		 	set {}
		 }
		 
		 /// <summary>
		 /// The command is always "EDIT". EditParentDynamic reads it through
		 /// GetCommandFromPropertyName. This property has no setter, unlike its neighbours.
		 /// </summary>
		 [DataField]
		 public string EditParentCommand
		 {
		 	get
		 	{
		 		return "EDIT";
		 	}
		 }
		 
		 [DataField]
		 public string MapParentIDToOnEdit
		 {
		 	get
		 	{
		 		// Returns the first primary key name of the parent's type, so the edit view
		 		// receives ParentID under its own key name. Null comes back when the class id is
		 		// null, the type is unknown, the instance is not an IGalsanexLinqObject, or it has
		 		// no key names.
		 		int? parentTypeId = GetFromTransformObject<int?>(nameof(ParentSystemClassID));
		 		if (parentTypeId != null) {
		 			Type parentType = SystemClass.App.GetType(parentTypeId.Value);
		 			if (parentType != null) {
		 				// Activator.CreateInstance needs a public parameterless constructor and
		 				// throws MissingMethodException when the type has none. That case is not
		 				// caught here.
		 				var obj = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
		 				if (obj != null) {
		 					string[] names = obj.PrimaryKeyNames;
		 					// Only the first key name is used. Any further key names of the parent
		 					// type are ignored.
		 					if (names.Length > 0) return names[0];
		 				}
		 			}
		 		}
		 		return null;
		 	}
		 	set {}
		 }
		#endregion
		#region //////// TagJoin.ForTag ///////
		 /// <summary>
		 /// Builds a fresh list that starts with TagJoin and adds any extra types from TraitHelper.
		 /// A null result from TraitHelper leaves TagJoin alone. The assignment replaces whatever
		 /// OperatingOnTypes the state already had.
		 /// </summary>
		 public StateConfiguration ChangeForTag(StateConfiguration state)
		 {
		 	List<Type> operatingOnTypes = new List<Type>{typeof(TagJoin)};
		 	List<Type> moreOperatingOnTypes = TraitHelper.GetOperatingOnTypesFor<TagJoin>();
	 		if (moreOperatingOnTypes != null) {
	 			foreach(var t in moreOperatingOnTypes) operatingOnTypes.AddTo(t);
	 		}
	 		state.OperatingOnTypes = operatingOnTypes;
		 	return state;
		 }
		#endregion
		#region //////// TagJoin.ForTagForm ///////
		 /// <summary>
		 /// Puts the "Add Existing" finder first, removes New, and renames the EditForTagForm entry
		 /// that ForTagForm inserts so that it opens the parent's own editor.
		 /// </summary>
		 public LayoutConfiguration ChangeForTagForm(LayoutConfiguration layout)
		 {
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(TagJoinView.ParentFinder)));
			layout.TopToolbar.RemoveBy(nameof(TagJoinView.New));
			layout.TopToolbar.ChangePropertyName(nameof(TagJoinView.EditForTagForm), nameof(TagJoinView.EditParentDynamic));
		 	return layout;
		 }
		 
		 /// <summary>
		 /// The target view is read from each row's "ViewName" property. When the window returns,
		 /// SaveParentFinderNew runs with every returned parameter ("*").
		 /// </summary>
		 public ViewLinkConfiguration ParentFinderNew
		 {
		 	get
		 	{
		 		return new ViewLinkConfiguration()
		 		{
		 			Command = "NEW",
		 			GetViewNameFromPropertyName = "ViewName",
		 			Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
		 			Launch = LaunchConfiguration.Window.WithReturnAction(
		 new ReturnActionConfiguration(){ActionPropertyName = nameof(TagJoinView.SaveParentFinderNew), ReturnParameters = new List<string>{"*"}}),						
		 		};
		 	}
		 }
		 public ActionConfiguration SaveParentFinderNew
		 {
		 	get
		 	{
		 		return new ActionConfiguration()
		 		{
					Command = "PARENTFINDERSAVENEW",
		 			CausesDataChange = true,
			 		Method = MethodConfiguration.LambdaMethod((    ParameterDictionary p) =>
			                {
			 				// The class id is accepted under either "SystemClassID" or
			 				// "SystemClassId". For example, {SystemClassId: 12, PrimaryKeyID: g}
			 				// fails the first lookup, gets 12 from the second, and saves a join
			 				// with ParentID g and ParentSystemClassID 12.
			 				int? systemClassId = p.GetValueOr<int?>("SystemClassID"); if(!systemClassId.HasValue) systemClassId = p.GetValueOr<int?>("SystemClassId");
			 				Guid? parentId = p.GetValueOr<Guid?>("PrimaryKeyID");
			 				// If the returned parameters lack a class id or a key, the action
			 				// reports success and writes nothing.
			 				if (!systemClassId.HasValue) return ValidationResult.Successful;
			 				if (!parentId.HasValue) return ValidationResult.Successful;
                        	// New receives the whole dictionary. The parent fields are then set
                        	// from the values checked above, so they take precedence.
                        	var item = TagJoin.App.New(p);
			                item.ParentID = parentId.Value;
			                item.ParentSystemClassID = systemClassId.Value;
                        	return TagJoin.App.Update(item);
		 				}),
		 		};
		 	}
		 }

		/// <summary>
		/// Opens ParentFinderView in a window, with this view's TagID mapped against the finder's
		/// ParentID parameter. The join is created in ParentFinderView.OnSelect.
		/// </summary>
		public ViewLinkConfiguration ParentFinder
		{
		 	get
		 	{
		 		return new ViewLinkConfiguration()
		 		{
		 			ViewName = typeof(ParentFinderView),
		 			Command = "FIND",
		 			Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
		 			Launch = LaunchConfiguration.Window,
		 			ParameterMapping = new ParameterMap(nameof(TagID), nameof(TagJoin.ParentID)),
		 		};
		 	}
		}
		#endregion
		#region //////// TagJoin.ForTag ///////
		 /// <summary>
		 /// Lists the joins of one tag through TagJoin.App.GetByTagID and matches operating-on
		 /// items by their TagID.
		 /// </summary>
		 public virtual StateConfiguration ForTag
		 {
		 	get
		 	{
		 			var state = RunAdjustment(Grid);
		 			state.Command = "FORTAG";
		 			state.LayoutCommand = "FORTAGFORM";
		 			state.Method = MethodConfiguration.MethodInvoke(typeof(TagJoin.App), nameof(TagJoin.App.GetByTagID));
		 			state.OperatingOnTypeMatchPropertyName = "TagID";
		 			var operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
		 			if (!operatingOnTypes.Contains(typeof(Tag))) operatingOnTypes.Add(typeof(Tag));
		 			return state;
		 	}
		}
		 /// <summary>
		 /// Adjusts the layout that ForTag names in LayoutCommand. Rows are already filtered to one
		 /// tag, so the TagTitle column is dropped. The context-menu Delete entry becomes
		 /// DeleteForTag with the title "Remove". A double-click opens the parent record through
		 /// EditParentDynamic.
		 /// </summary>
		 public virtual LayoutConfiguration ForTagForm
		 {
		 	get
		 	{
					var layout = RunAdjustment(GridForm);
					layout.LayoutCommand = "FORTAGFORM";

	                // Replace the Grid item in layout's items
	                layout.Items.ChangeBy(
	                    (LayoutFieldConfiguration a) => a is GridConfiguration ,
	                    (LayoutFieldConfiguration a) => 	
	                    {
	                        var grid = a as GridConfiguration;
					
				            grid.ColumnSetup.RemoveBy("TagTitle");
				            grid.ContextMenu.ChangeBy(
				            	(x) => x.PropertyName == "Delete",
				            	(x) => { x.PropertyName = nameof(TagJoinView.DeleteForTag); x.Title = "Remove"; return x; });
							grid.DoubleClickPropertyName = nameof(TagJoinView.EditParentDynamic);
					        
				            return grid;
				        });
				    // A sort is applied only when the layout has no initial sort yet, so one
				    // already set on the layout is kept.
				    if (layout.InitialSort == null)
				    	AdjustGridSort(layout);
					
					// top toolbar - type specific stuff
					layout.TopToolbar.InsertBefore(
						ti => ti.PropertyName == "Edit"
						,ToolbarItemConfiguration.Action(nameof(TagJoinView.EditForTagForm)));
					// The toolbar Delete is swapped for DeleteForTag, the same action the context
					// menu uses above.
					layout.TopToolbar.ChangePropertyName(nameof(TagJoinView.Delete), nameof(TagJoinView.DeleteForTag));

					// Finalize layout
					layout.Label = LabelConfiguration.TextOnly("Using this Tag");
                    // BottomToolbar may be null here, so it is checked before its Tree entry is
                    // removed.
                    if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
				
					return layout;
		 	}
		}
		 #endregion 
		#region //////// TagJoin.NewForTag ///////
		 /// <summary>
		 /// A template that shows the Name of the current view from the __view context in a header
		 /// bar. NewForTagForm places it first on its form.
		 /// </summary>
		 [TemplateField]
		 public string NewForTagTemplate
		 {
		 	get
		 	{
		 		return
		 			@"<div class='tw-info-header'> <b>{{#with __view}}{{Name}}{{/with}}</b></div>";
		 	}
		 }
		public virtual StateConfiguration NewForTag
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFORTAG";
				state.LayoutCommand = "NEWFORTAGFORM";
				
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		/// <summary>
		/// TagID is removed because the tag comes from the calling context rather than from the
		/// form. The label text is a composite format string with two placeholders.
		/// </summary>
		public virtual LayoutConfiguration NewForTagForm
		{
			get
			{
			    var layout = RunAdjustment(NewForm);

				layout.LayoutCommand = "NEWFORTAGFORM";				
				// remove what we don't want to edit
				layout.Items.RemoveBy(nameof(TagID));

				// relabel heading to standard new form heading (so to not lose that "Tag joined" title... but instead say "Add to - " heading
				layout.Label.Text = "Add {0} to {1}";

				// build in header
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForTagTemplate)));
				
				// The TagJoinID editor is wrapped in a stretched fieldset with an explanatory
				// label, keeping its place on the form.
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(TagJoinID), new FieldSetConfiguration {
								Label = LabelConfiguration.TextOnly("Find an existing Tag Join or create a new one..."),
								Layout = FieldSetLayout.StretchHorizontal,
								Items = new List<LayoutFieldConfiguration>() {
									FieldConfiguration.Auto(nameof(TagJoinID)).WithSize(SizeConfiguration.Anchor95),
								}
						});
						 
				// The save-and-continue button becomes save-and-new, and the Enter key is bound to
				// that same action.
				layout.TopToolbar.ChangePropertyName(nameof(TagJoinView.SaveNewAndContinue), nameof(TagJoinView.SaveNewAndNew));
				layout.TopToolbar.SetEnter(nameof(TagJoinView.SaveNewAndNew));

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		#endregion
		#region //////// TagJoin.DeleteForTag ///////
		/// <summary>
		/// Builds on the overridden Delete, so it keeps the "Removing..." mask. It also changes
		/// Label.Text in place, which requires Delete to return a label.
		/// </summary>
		public virtual ActionConfiguration DeleteForTag
		{
			get
			{
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORTAG";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// Opens the selected row in TagView's EDIT command. A selected row is required before the
		/// link is enabled.
		/// </summary>
		public virtual ViewLinkConfiguration EditForTagForm
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(TagView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Tag", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window, 
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
				};
			}
		}

		/// <summary>
		/// Every incoming parameter is ignored, so the new tag form opens without values from this
		/// view.
		/// </summary>
		public virtual ViewLinkConfiguration NewTagForTag
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(TagView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Tag", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window, 
					IgnoreParameters = new List<string> {"*"}, // ignoring all parameters so we can create new custom components
				};
			}
		}		
		#endregion
		#region //////// TagJoin.ForParent ///////
		 /// <summary>
		 /// Lists the joins of one parent through TagJoin.App.GetByParentID. Unlike ForTag, this
		 /// starts from Grid directly, without RunAdjustment.
		 /// </summary>
		 public virtual StateConfiguration ForParent
		 {
		 	get
		 	{
		 			var state = Grid;
		 			state.Command = "FORPARENT";
		 			state.LayoutCommand = "FORPARENTFORM";
		 			state.Method = MethodConfiguration.MethodInvoke(typeof(TagJoin.App), nameof(TagJoin.App.GetByParentID));
		 			return state;
		 	}
		}
		 /// <summary>
		 /// Rows all belong to one parent, so the three parent columns are removed, and the
		 /// matching data fields are removed further down. Double-click and a new context entry
		 /// open the tag itself, while the existing Edit entry is retitled to edit the join.
		 /// </summary>
		 public virtual LayoutConfiguration ForParentForm
		 {
		 	get
		 	{
					var layout = GridForm;
					layout.LayoutCommand = "FORPARENTFORM";

	                // Replace the Grid item in layout's items
	                layout.Items.ChangeBy(
	                    (LayoutFieldConfiguration a) => a is GridConfiguration ,
	                    (LayoutFieldConfiguration a) => 	
	                    {
	                        var grid = a as GridConfiguration;
					
				            grid.ColumnSetup.RemoveBy("ParentID");
				            grid.ColumnSetup.RemoveBy("ParentTitle");
				            grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
			
							grid.DoubleClickPropertyName = nameof(TagJoinView.EditTag);
					        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditTag", Title = "Edit Tag" });
					        grid.ContextMenu.ChangeBy(
					        	(ContextMenuConfiguration x) => x.PropertyName == "Edit",
					        	(ContextMenuConfiguration x) => { x.Title = "Edit Relationship to Tag"; return x; });
					        
				            return grid;
				        });
				    // Sorting is applied unconditionally here, whereas ForTagForm does so only
				    // when no initial sort is set.
				    AdjustGridSort(layout);
					// resort the list of configured data fields to make sure shape of view is what we want it to be: eg above remove statements left the list funny, just a little thing.
					var dataFields = layout.DataFields;
					dataFields.Remove("ParentID");
					dataFields.Remove("ParentTitle");
					dataFields.Remove("ParentSystemClassTitle");
					
					// top toolbar - type specific stuff
					layout.TopToolbar.InsertBefore(
						ti => ti.PropertyName == "Edit"
						,ToolbarItemConfiguration.Action(nameof(TagJoinView.EditTag)));
					// Edit and Delete are swapped for their ForParent variants and NewForParent is
					// put first. EditParentDynamic is removed because the parent is already the
					// context.
					layout.TopToolbar.ChangePropertyName(nameof(TagJoinView.Edit), nameof(TagJoinView.EditForParent));
					layout.TopToolbar.ChangePropertyName(nameof(TagJoinView.Delete), nameof(TagJoinView.DeleteForParent));
					layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(TagJoinView.NewForParent)));
					layout.TopToolbar.RemoveBy(nameof(TagJoinView.EditParentDynamic));
					
					// Finalize layout
					layout.Label = LabelConfiguration.TextOnly("Tag Joins");
                    // Cleanup runs after all insertions and removals, and its result replaces the
                    // top toolbar.
                    layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                    if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				
					return layout;
		}
		}
		#endregion
		#region //////// TagJoin.NewForParent ///////
		public virtual StateConfiguration NewForParent
		{
			get
			{
				var state = New;
				state.Command = "NEWFORPARENT";
				state.LayoutCommand = "NEWFORPARENTFORM";
				
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		/// <summary>
		/// The parent fields are removed because the parent comes from the context. The TagID input
		/// sits in a labelled fieldset and receives focus.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
			    var layout = NewForm;

				layout.LayoutCommand = "NEWFORPARENTFORM";				
				// remove what we don't want to edit
				layout.Items.RemoveBy(nameof(ParentID));
				layout.Items.RemoveBy(nameof(ParentSystemClassID));
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(TagID), new FieldSetConfiguration {
								Label = LabelConfiguration.TextOnly("Find an existing Tag or create a new one..."),
								Layout = FieldSetLayout.StretchHorizontal,
								Items = new List<LayoutFieldConfiguration>() {
									FieldConfiguration.Auto(nameof(TagID)).WithSize(SizeConfiguration.Anchor95),
								}
						});
				layout.FocusPropertyName = nameof(TagID);
				return layout;
			}
		}		
		#endregion
		#region //////// TagJoin.EditForParent ///////
		public virtual StateConfiguration EditForParent
		{
			get
			{
				var state = Edit;
				state.Command = "EDITFORPARENT";
				state.LayoutCommand = "EDITFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
				return state;
			}
		}
		/// <summary>
		/// The focus field is chosen again after the parent fields are removed, so focus falls on a
		/// field that is still on the form.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
			    var layout = EditForm;
			
				layout.LayoutCommand = "EDITFORPARENTFORM";				
				// remove what we don't want to edit
				layout.Items.RemoveBy(nameof(ParentID));
				layout.Items.RemoveBy(nameof(ParentSystemClassID));
				
				// reset first focus field (Active...)
				MarkFirstFocusField(layout.Items);
			
				return layout;
			}
		}
		

		/// <summary>
		/// Gives the same text and icon as the EditForParent label.
		/// </summary>
		public override LabelConfiguration EditButtonLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
			}
		}


		public virtual ViewLinkConfiguration EditTag
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(TagView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Tag", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window, 
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
				};
			}
		}

		public virtual ViewLinkConfiguration NewTag
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(TagView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Tag", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window, 
					IgnoreParameters = new List<string> {"*"}, // ignoring all parameters so we can create new custom components
				};
			}
		}
		#endregion
		#region //////// TagJoin.DeleteForParent ///////
		/// <summary>
		/// Same pattern as DeleteForTag, but built from Delete without RunAdjustment.
		/// </summary>
		public ActionConfiguration DeleteForParent
		{
			get
			{
				var action = Delete;
				action.Command = "DELETEFORPARENT";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion
		#region //////// TagJoin ///////
		/// <summary>
		/// The helper columns EditorViewType, MapParentIDToOnEdit and EditParentCommand are listed
		/// so that each row carries the values EditParentDynamic reads.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList {
					{ nameof(TagJoinID), 0 },
					{ nameof(TagTitle), 200},
					{ nameof(TagID), 0},
					{ nameof(ParentID), 0 },
					{ nameof(ParentTitle), 200 },
					{ nameof(EditorViewType), 0},
					{ nameof(MapParentIDToOnEdit), 0},
					{ nameof(EditParentCommand), 0},
					{ nameof(ParentSystemClassID), 0 },
					{ nameof(ParentSystemClassTitle), 100 },
					{ nameof(Active), 54 },
				};		
			}
		}
		public override string GridLabelText { get { return "Tag Joins"; }}
		/// <summary>
		/// Tag title, ascending. ForTagForm calls AdjustGridSort only when the layout has no
		/// initial sort.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() { PropertyName = nameof(TagTitle), Direction = SortDirection.Ascending };
			}
		}	
		/// <summary>
		/// An Active-status filter picklist is inserted after the first separator, then New is
		/// removed and the list is cleaned up.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar() 
		{
			var x = base.GridTopToolbar();
			x.InsertAfter(
				t => t.Type == ToolbarItemType.Separator,
				ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Boolean, "By Active Status"));
			x.RemoveBy(nameof(New)).Cleanup();
			return x; 
		}
		/// <summary>
		/// For each selected row, the view type comes from EditorViewType, and ParentID is passed
		/// under the key name in MapParentIDToOnEdit. The command comes from EditParentCommand. For
		/// example, a row whose parent type has the key name "ItemID" opens that type's editor with
		/// ItemID set to the row's ParentID and the command "EDIT".
		/// </summary>
		public StateConfiguration EditParentDynamic
		{
			get
			{
				var state = base.Edit;
				state.Command = "EDITPARENTDYNAMIC";
				state.GetViewNameFromPropertyName = nameof(EditorViewType);
				state.GetViewNameParameterMap = new ParameterMap(nameof(ParentID), nameof(MapParentIDToOnEdit));
				state.GetCommandFromPropertyName = nameof(EditParentCommand);
				state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
				return state;
			}
		}
		
		
		public override string EditFormTitle { get { return "Edit relationship with Tag "; } }
		
		/// <summary>
		/// Reads ParentSystemClassTitle, ParentTitle and TagTitle. EditFormAdditionalDataFields
		/// adds all three, so they are present on the edit form.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit 
		{ 
			get
			{
				return 
@"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Tag:&nbsp;&nbsp;<b>{{TagTitle}}</b></div>";
			}
		}
		
		/// <summary>
		/// Starts from the new-form items. The two InsertAt(0) calls leave the header at index 0
		/// and the Edit Tag button container at index 1. Tag and parent inputs are removed, leaving
		/// Active, and a modifiable fieldset for TagJoinID is appended last.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields 
		{ 
			get
			{
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() { 
					FieldConfiguration.Button(nameof(EditForTagForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
				}));
			
				fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
				
				fields.RemoveBy(nameof(TagID));
				fields.RemoveBy(nameof(ParentID));
				fields.RemoveBy(nameof(ParentSystemClassID));
				fields.Add(GetModifiableFieldset(nameof(TagJoinID)));
	            return fields; 
	        } 
	    }

		
		/// <summary>
		/// Extends the new-form list, which holds only TagJoinID, and each Contains check prevents
		/// a duplicate. With the shown base list the result has ten names: TagJoinID, the four
		/// audit fields, ParentID, ParentSystemClassID, ParentTitle, ParentSystemClassTitle and
		/// TagTitle.
		/// </summary>
		public override string[] EditFormAdditionalDataFields 
		{ 
			get
			{
		        var fields = NewFormAdditionalDataFields;
				var dataFields = fields.ToList();
		        if (!dataFields.Contains(nameof(Created))) dataFields.Add(nameof(Created));
		        if (!dataFields.Contains(nameof(CreatedBy))) dataFields.Add(nameof(CreatedBy));
		        if (!dataFields.Contains(nameof(Modified))) dataFields.Add(nameof(Modified));
		        if (!dataFields.Contains(nameof(ModifiedBy))) dataFields.Add(nameof(ModifiedBy));
				if (!dataFields.Contains(nameof(ParentID))) dataFields.Add(nameof(ParentID));
				if (!dataFields.Contains(nameof(ParentSystemClassID))) dataFields.Add(nameof(ParentSystemClassID));
				if (!dataFields.Contains(nameof(ParentTitle))) dataFields.Add(nameof(ParentTitle));
				if (!dataFields.Contains(nameof(ParentSystemClassTitle))) dataFields.Add(nameof(ParentSystemClassTitle));
				if (!dataFields.Contains(nameof(TagTitle))) dataFields.Add(nameof(TagTitle));
				fields = dataFields.ToArray();
		        return fields;
	        } 
	    }


		public override string NewFormTitle { get { return "Add relationship with Tag "; } }
		/// <summary>
		/// A new list is built on every call, so EditFormFields can insert into and remove from it
		/// freely.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields 
		{ 
	        get 
	        { 
				return new List<LayoutFieldConfiguration>() 
					{ 
						FieldConfiguration.Auto(nameof(TagID)),
						FieldConfiguration.Auto(nameof(ParentID)),
						FieldConfiguration.Auto(nameof(ParentSystemClassID)),
						FieldConfiguration.Auto(nameof(Active)),
					};
	        }
		}
		public override string[] NewFormAdditionalDataFields { get { return new [] {nameof(TagJoinID)}; } }
		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}
		
		/// <summary>
		/// Adds a "Removing..." mask to the base delete. DeleteForTag and DeleteForParent both
		/// build on this override.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				var delete = base.Delete;
				delete.Mask = "Removing...";
				return delete;
			}
		}
		#endregion
		#endregion //custom code

		#region bound properties
		/// <summary>
		/// Filled with a new Guid when a record is created. It is hidden and disabled, so it cannot
		/// be edited in forms.
		/// </summary>
		[DataField]
		[NiceName("Tag Join")]
		[Sortable]
		[PrimaryKey]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[DoNotEncode]
		[Disabled]
		[Hidden]
		public virtual Guid TagJoinID { get; set; }
		
		/// <summary>
		/// A foreign key to Tag, whose Name appears as TagTitle. The tree picklist shows TagTitle
		/// for the chosen value.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(Tag),"Name","TagTitle", "Tag")]
		[PicklistField(PicklistName = typeof(Tag.TagPickList), Mode=PicklistMode.Tree, JITDisplayPropertyName = nameof(TagTitle))]
		[NiceName("Tag")]
		[IsRequired]
		[DoNotEncode]
		public virtual Guid TagID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Tag")]
		public string TagTitle { get; set; }

		/// <summary>
		/// Has no foreign key attribute. The type of record it refers to is given by
		/// ParentSystemClassID.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Item Title")]
		[IsRequired]
		[DoNotEncode]
		public virtual Guid ParentID { get; set; }
		
		/// <summary>
		/// Picked from the SystemClass picklist, with its Title shown as ParentSystemClassTitle.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(SystemClass),"Title","ParentSystemClassTitle", "Item Type")]
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Default)]
		[NiceName("Item Type")]
		[IsRequired]
		[DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }
		
		/// <summary>
		/// New joins start out active. InvertActiveness and the grid filter both work on this flag.
		/// </summary>
		[DataField]
		[Sortable]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		[NiceName("Active")]
		[DoNotEncode]
		public virtual bool Active { get; set; }
		
		/// <summary>
		/// Set to the SQL date when the record is created, and disabled for editing. The same
		/// applies to Modified.
		/// </summary>
		[DataField]
		[Sortable]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.dddddddMMddyyyyhmmsst)]
		[NewValue(NewValue.SpecialValue.SqlDate)]
		[IsRequired]
		[Disabled]
		[NiceName("Created")]
		[DoNotEncode]
		public virtual DateTime Created { get; set; }

		[DataField]
		[Sortable]
		[Disabled]
		[NiceName("Created By")]
		[DoNotEncode]
		public virtual Guid? CreatedBy { get; set; }

		[DataField]
		[Sortable]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.dddddddMMddyyyyhmmsst)]
		[NewValue(NewValue.SpecialValue.SqlDate)]
		[IsRequired]
		[Disabled]
		[NiceName("Modified")]
		[DoNotEncode]
		public virtual DateTime Modified { get; set; }

		[DataField]
		[Sortable]
		[Disabled]
		[NiceName("Modified By")]
		[DoNotEncode]
		public virtual Guid? ModifiedBy { get; set; }
		#endregion

		#region nested classes
		#region ParentFinderView
		/// <summary>
		/// A finder that creates a TagJoin for a picked parent item and a Tag.
		/// </summary>
		public class ParentFinderView:
			 ParentFinderView<
				 TagJoin
				,Tag
			>
		{
			#region Custom code
			#region PickLists
			
			public class CreateByPickList : CreateByPickListBase
			{
				public override Type TargetType => typeof(TagJoin);
			}
			#endregion
			
			/// <summary>
			/// The parent values come from the selection. TagID is read from "PrimaryKeyID" and
			/// falls back to Guid.Empty when that parameter is absent. The result of Update is
			/// returned unchanged.
			/// </summary>
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID,  ParameterDictionary Parameters)
			{
	            var item = TagJoin.App.New(Parameters);
	            item.ParentID = ParentID;
	            item.ParentSystemClassID = ParentSystemClassID;
	            item.TagID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
	            return TagJoin.App.Update(item);
			}                    

			
			/// <summary>
			/// Returns a new list holding only TagJoin on every call.
			/// </summary>
			public override List<Type> OperatingOnTypes 
			{ 
				get 
				{
					var types = new List<Type>() { typeof(TagJoin) };
					return types;
				}
			}
			#endregion
		}
		#endregion
		#endregion

		#region NiceView
	    /// <summary>
	    /// A compact join list for one host record that adds tags by quick entry. Creation and
	    /// saving use the TagJoin.App delegates at the end of this class.
	    /// </summary>
	    public class NiceView : NiceOpenJoinCrudViewBase<TagJoin, TagJoin.Full, TagJoin.App, Data.tw_TagJoin, Guid, Tag, TagJoin.Composite, Guid, NiceView> 
	    {
			#region Custom code
		//Customizable version WITH picklist for quick-add too!
		[DataField]
		[NiceName("Quick Add")]
		public string FastTagWithPicklist { get; set; }
		/// <summary>
		/// Quick add reads its text from FastTagWithPicklist.
		/// </summary>
		public override string UseInsteadOfFastString { get { return nameof(FastTagWithPicklist); } }

		//((JoinInfo) customizable! for your own fast join field)		
		public override string NiceQuickAddLabelText { get { return "Tag"; } set { base.NiceQuickAddLabelText = value; } }
	
		//(external JOIN VIEW State.OperatingOnType addition - here a Person can be operated on directly as the main Quick add Host!)
		public override List<Type> SaveOperatingOnTypes { get { return base.SaveOperatingOnTypes.AddTo(typeof(Person)); } }
		
		//(HTML TEMPLATE of List)
		public override string NiceListTemplate
		{
			get
			{
				// Active entries are shown in grey (#BBB), and inactive entries use the default
				// colour.
				return @"{{#if Active}}<div class=""tw-nice-list-item"" style=""color:#BBB"">{{TagTitle}}</div>{{/if}}{{#unless Active}}<div class=""tw-nice-list-item"">{{TagTitle}}</div>{{/unless}}";
			}
		}

		/// <summary>
		/// Adds Active to the list data so the template's #if and #unless tests have a value to
		/// read.
		/// </summary>
		public override List<string> AdjustNiceListDataFields(List<string> Datafields)
		{
			return Datafields.AddTo(nameof(Active));
		}

		//(dbCLCIK to go to TagJoin Record...)
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Only the first nested inline list is changed. When the layout has none, it is
			// returned unchanged.
			var grid = layout.Items.FindNested(x => x is InlineListConfiguration) as InlineListConfiguration;
			if (grid != null) grid.DoubleClickPropertyName = nameof(EditJoin);
			return layout;
		}
        /// <summary>
        /// Opens the row's join in TagJoinView, using its EDIT command and EDITFORM layout, and
        /// requires a selected row.
        /// </summary>
        public ViewLinkConfiguration EditJoin
		{
            get
            {
                return new ViewLinkConfiguration
				{
					ViewName = typeof(TagJoinView),
					Command = "EDIT",
					LayoutCommand = "EDITFORM",
					Selection = SelectionConfiguration.IsRequired(),
					Launch = LaunchConfiguration.Window,
				};
            }
		}

        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return
@"Editing Relationship to Tag <b>{{TagTitle}}</b>";
            }
        }

		/// <summary>
		/// Supplies TagTitle, the only field HeaderForEdit uses.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
		        return new [] {nameof(TagTitle)};
			}
		}
			#endregion
			
			#region bound view of TagJoin
			[DataField]
			[NiceName("Tag Join")]
			[Sortable]
			[PrimaryKey]
			[IsRequired]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[DoNotEncode]
			[Disabled]
			[Hidden]
			public virtual Guid TagJoinID { get; set; }
			
			[DataField]
			[Sortable]
			[ForeignKey(typeof(Tag),"Name","TagTitle", "Tag")]
			[PicklistField(PicklistName = typeof(Tag.TagPickList), Mode=PicklistMode.Tree, JITDisplayPropertyName = nameof(TagTitle))]
			[NiceName("Tag")]
			[IsRequired]
			[DoNotEncode]
			public virtual Guid TagID { get; set; }
			
			[DataField]
			[Sortable]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NewValue(true)]
			[NiceName("Active")]
			[DoNotEncode]
			public virtual bool Active { get; set; }
			
			[DataField]
			[Sortable]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.dddddddMMddyyyyhmmsst)]
			[NewValue(NewValue.SpecialValue.SqlDate)]
			[IsRequired]
			[Disabled]
			[NiceName("Created")]
			[DoNotEncode]
			public virtual DateTime Created { get; set; }
	
			[DataField]
			[Sortable]
			[Disabled]
			[NiceName("Created By")]
			[DoNotEncode]
			public virtual Guid? CreatedBy { get; set; }
	
			[DataField]
			[Sortable]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.dddddddMMddyyyyhmmsst)]
			[NewValue(NewValue.SpecialValue.SqlDate)]
			[IsRequired]
			[Disabled]
			[NiceName("Modified")]
			[DoNotEncode]
			public virtual DateTime Modified { get; set; }
	
			[DataField]
			[Sortable]
			[Disabled]
			[NiceName("Modified By")]
			[DoNotEncode]
			public virtual Guid? ModifiedBy { get; set; }
			#endregion
			
			#region bound view of Tag
			[IsRequired]
			[DataField]
			[Sortable]
			[DoNotEncode]
			[StringLength(100)]
			[NiceName("Name")]
			[Searchable]
			[NewValue("")]
			[SimilarityCheck]
			[UniqueValue]
			public virtual string Name { get; set; }
			
			[DataField]
			[Sortable]
			[NiceName("Is Public")]
			[BoolDisplay("Yes", "No","unknown")]
			[NewValue(true)]
			[DoNotEncode]
			public virtual bool IsPublic { get; set; }
		
			#endregion
			

            public override StateConfiguration Grid 
            {
	            get
	            {
	                var state = base.Grid;
					// Adds Tag to the list that base.Grid returns, so that list must not be null.
					state.OperatingOnTypes.Add(typeof(Tag));
		            return state;
	            }
	        }

	        public override MethodConfiguration GridMethodConfiguration
	        {
	            get
	            {
					// Picks the SearchComposites overload that takes (Guid, QueryModifier) by
					// reflection. If no such overload exists, GetMethod returns null.
					var method = MethodConfiguration.MethodInvoke(typeof(TagJoin.App).GetMethod(nameof(TagJoin.App.SearchComposites), new Type[]{typeof(Guid), typeof(QueryModifier)}));
					// An override method, when set, takes precedence over the SearchComposites
					// lookup.
					return OverrideGridMethodConfiguration ?? method;
	            }
	        }
			
			/// <summary>
			/// This getter and the ones that follow return constants, and their setters ignore
			/// input.
			/// </summary>
			public override Type MainViewType 
			{ 
				get
				{
					return typeof(TagJoinView);
				}
				set 
				{}
			}
			
			public override Type JoinConcernViewType 
			{ 
				get
				{
					return typeof(TagView);
				}
				set 
				{}
			}
			
			public override string JoinConcernTitlePropertyName 
			{ 
				get
				{
					return nameof(TagTitle);
				}
				set 
				{}
			}

			public override string QuickAddEmptyStringErrorMessage 
			{ 
				get
				{
					return "Please provide a Tag!";
				}
				set 
				{}
			}
			
			public override string QuickSaveMask 
			{ 
				get
				{
					return "Saving Tag";
				}
				set 
				{}
			}
			
			public override string AddLinkText 
			{ 
				get
				{
					return "[+] Add Tag...";
				}
				set 
				{}
			}
			
			/// <summary>
			/// Returns the method group TagJoin.App.New as a delegate taking a Guid and an int. The
			/// base class decides when it is called.
			/// </summary>
			public override Func<Guid, int, TagJoin> MethodForNewJoinObject
			{ 
				get
				{
					return TagJoin.App.New;
				}
				set 
				{}
			}
			
			public override Func<TagJoin, ValidationResultCollection> MethodForUpdateJoinObject
			{ 
				get
				{
					return TagJoin.App.Update;
				}
				set 
				{}
			}

            /// <summary>
            /// Builds a composite from a Guid, an int and the quick-add string. UpdateComposite,
            /// below, saves it.
            /// </summary>
            public override Func<Guid, int, string, TagJoin.Composite> MethodForNewComposite
            {
                get
                {
                    return TagJoin.App.NewComposite;
                }
                set
                { }
            }

            public override Func<TagJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return TagJoin.App.UpdateComposite;
                }
                set
                { }
            }
		}
	    #endregion
	}
}

/*
 * Describes the screens for a record that links a core requirement to either a program or a
 * program group, with an order number. Attributed properties declare the data fields. Base grid
 * and form members set up the default list, new and edit screens. Three parallel action sets, for
 * core requirement, program and program group, each take a base state or layout through
 * RunAdjustment. They then rename its commands, toolbar items and context-menu entries so the grid
 * works inside that parent record's screen. Each state's LayoutCommand must equal the
 * LayoutCommand set on its matching form property (for example FORPROGRAM pairs with
 * FORPROGRAMFORM).
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments give the entity, its Full and App types, the data table type and the
	/// Guid key type used by the CRUD base.
	/// </summary>
	public class CoreRequirementJoinView : CrudViewBaseSimple
	<
		CoreRequirementJoin, 
		CoreRequirementJoin.Full, 
		CoreRequirementJoin.App, 
		Data.tw_CoreRequirementJoin,
		System.Guid
	>
	{
		#region Columns
		
		[DataField]
		public string Description {
            // Builds a label from the transform object rather than the typed properties. Example:
            // CaptureType "Program" and ProgramTitle "Intro" give "Program: Intro". Any other
            // capture type, including null, gives an empty string, because string == compares
            // exactly and is case-sensitive.
            get {
                var capType = GetFromTransformObject<string>("CaptureType");
                if(capType == "Program") return string.Format("Program: {0}", GetFromTransformObject<string>("ProgramTitle"));
                else if(capType == "Program Group") return string.Format("Program Group: {0}", GetFromTransformObject<string>("ProgramGroupTitle"));
                else return "";
            }
        }

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Replaces the fetched data fields. ProgramTitle and ProgramGroupTitle are fetched
			// even though only the ID, Description and Order become columns.
			layout.DataFields = new List<string>() {"CoreRequirementJoinID", "ProgramTitle", "ProgramGroupTitle", "Description", "Order"};
			var grid = layout.Items.GetFirstGrid();
			// With no grid in the layout, only the data field list changes.
			if(grid != null)
			{
				grid.ColumnSetup = new List<GridColumnConfiguration>()
				{
					GridColumnConfiguration.Simple("CoreRequirementJoinID"),
					GridColumnConfiguration.Simple("Description", 200),
					GridColumnConfiguration.Simple("Order", 100)
				};
			}
			
			return layout;
		}

		/// <summary>
		/// Shares the new form's items, but also keeps the layout's first tab group and adds it
		/// last.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// The tab group is read before Items is replaced, because the replacement list would
			// otherwise drop it.
			var tab = layout.Items.GetFirstTabs();
			// ProgramID shows only when the CaptureType answer equals "Program", and
			// ProgramGroupID only when it equals "Program Group". These strings must match the
			// ones Description tests.
			layout.Items = new List<LayoutFieldConfiguration>()
			{
				new RadioGroupConfiguration() { PropertyName = "CaptureType", Items = new CoreRequirementCaptureTypePickList().GetItems(null) },
				FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "CaptureType", Value = "Program", Type = DataAwareChangeTypeEnum.AnswerEqualTo}),
				FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "CaptureType", Value = "Program Group", Type = DataAwareChangeTypeEnum.AnswerEqualTo}),
				FieldConfiguration.Auto("Order"),
				tab
			};
			return layout;
		}

		/// <summary>
		/// Same items as the edit form, minus the trailing tab group.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
			layout.Items = new List<LayoutFieldConfiguration>()
			{
				new RadioGroupConfiguration() { PropertyName = "CaptureType", Items = new CoreRequirementCaptureTypePickList().GetItems(null) },
				FieldConfiguration.Auto("ProgramID").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "CaptureType", Value = "Program", Type = DataAwareChangeTypeEnum.AnswerEqualTo}),
				FieldConfiguration.Auto("ProgramGroupID").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "CaptureType", Value = "Program Group", Type = DataAwareChangeTypeEnum.AnswerEqualTo}),
				FieldConfiguration.Auto("Order"),
			};
			return layout;
        }
		#region For Core Requirement

		public LayoutConfiguration ChangeNewForCoreRequirementForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Add program or program group to Core Requirement");
			return layout;
		}
		/// <summary>
		/// Removes the toolbar item that opens the core requirement editor, and points double-click
		/// back at the plain Edit action. The grid is used without a null check, so this assumes
		/// the layout has one.
		/// </summary>
		public LayoutConfiguration ChangeForCoreRequirementForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.RemoveBy("EditForCoreRequirementForm");
			var grid = layout.Items.GetFirstGrid();
			grid.DoubleClickPropertyName = "Edit";
			return layout;
		}
		#endregion
		
		#endregion
		
		#region Fields

		/// <summary>
		/// The key gets its new value through the ForeignKeyNewValue special value. It stays hidden
		/// and disabled on forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.ForeignKeyNewValue)]
		[IsRequired(), NiceName("Core Requirement Join"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
		public virtual Guid CoreRequirementJoinID { get; set; }

		/// <summary>
		/// The ForeignKey attribute ties the CoreRequirement's Title to CoreRequirementTitle, which
		/// the grid and edit header show.
		/// </summary>
		[PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(CoreRequirement), "Title", "CoreRequirementTitle", "Core Requirement")]
		[IsRequired()]
		[NiceName("Core Requirement")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public virtual Guid CoreRequirementID { get; set; }

		[DataField()]
		[Sortable()]
		[Searchable()]
		[NiceName("Core Requirement")]
		public string CoreRequirementTitle { get; set; }

		/// <summary>
		/// Starts as "Program" on new records. The values tested elsewhere are "Program" and
		/// "Program Group", and both fit the 50-character limit.
		/// </summary>
		[IsRequired()]
		[NiceName("For Program or Program Group")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("Program")]
		public virtual string CaptureType { get; set; }

		/// <summary>
		/// Nullable, since the forms show it only when CaptureType is "Program". The group key
		/// below likewise shows only for "Program Group".
		/// </summary>
		[PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
		[NiceName("Program")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public virtual Guid? ProgramID { get; set; }

		[DataField()]
		[Sortable()]
		[Searchable()]
		[NiceName("Program")]
		public string ProgramTitle { get; set; }

		[PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "Program Group")]
		[NiceName("Program Group")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public virtual Guid? ProgramGroupID { get; set; }

		[DataField()]
		[Sortable()]
		[Searchable()]
		[NiceName("Program Group")]
		public string ProgramGroupTitle { get; set; }

		/// <summary>
		/// The grid sorts ascending on this value by default.
		/// </summary>
		[IsRequired()]
		[NiceName("Order")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		public virtual Int32 Order { get; set; }

		#endregion
		
		#region Audit Fields

		/// <summary>
		/// Created and Modified both take the Created special value, so a new record starts with
		/// the two timestamps set the same way.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Created)]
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
		[NewValue(NewValue.SpecialValue.Created)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion
		
		#region CoreRequirement Actions
		/// <summary>
		/// State for the joins of one core requirement. Rows come from App.GetByCoreRequirementID
		/// and are matched to the parent through CoreRequirementID.
		/// </summary>
		public virtual StateConfiguration ForCoreRequirement
		{
			get
			{
				var s = RunAdjustment(Grid);
				s.Command = "FORCOREREQUIREMENT";
				s.LayoutCommand = "FORCOREREQUIREMENTFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementJoin.App), "GetByCoreRequirementID");
				s.OperatingOnTypeMatchPropertyName = "CoreRequirementID";
				var list = s.OperatingOnTypes ?? new List<Type>();
				// The Contains check keeps CoreRequirement from being listed twice when the base
				// state already names it.
				if(!list.Contains(typeof(CoreRequirement))) list.Add(typeof(CoreRequirement));
				return s;
			}
		}
		/// <summary>
		/// Grid layout used with ForCoreRequirement (same LayoutCommand).
		/// </summary>
		public virtual LayoutConfiguration ForCoreRequirementForm
		{
			get
			{
				var l = RunAdjustment(GridForm);
				l.LayoutCommand = "FORCOREREQUIREMENTFORM";
				l.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					// The core requirement column is dropped, since every row shares the same
					// parent.
					grid.ColumnSetup.RemoveBy("CoreRequirementTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>	{ x.PropertyName = "DeleteForCoreRequirement"; x.Title = "Remove"; return x;} );
					grid.DoubleClickPropertyName = "EditForCoreRequirementForm";
					// The lookup goes by PropertyName, so it still finds Edit before the next line
					// retitles it.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCoreRequirementForm", Title = "Edit "});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				// Renamed to NewForCoreRequirement so the toolbar button opens the parent-aware
				// state below.
				l.TopToolbar.ChangePropertyName("New", "NewForCoreRequirement");
				// The default sort applies only when the base layout has no initial sort.
				if(l.InitialSort == null) AdjustGridSort(l);
				l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCoreRequirementForm"));
				l.TopToolbar.ChangePropertyName("Delete", "DeleteForCoreRequirement");
				l.Label = LabelConfiguration.TextOnly("Using this Core Requirement");
				if(l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
				// Focus is chosen after all item changes, so it reflects the final list.
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Header template that prints the current view's Title through the __view context.
		/// </summary>
		[TemplateField()] public string NewForCoreRequirementTemplate { get { return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
		/// <summary>
		/// Icon-only New button. Its LayoutCommand selects NewForCoreRequirementForm.
		/// </summary>
		public virtual StateConfiguration NewForCoreRequirement
		{
			get
			{
				var s = RunAdjustment(New);
				s.Command = "NEWFORCOREREQUIREMENT";
				s.LayoutCommand = "NEWFORCOREREQUIREMENTFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return s;
			}
		}
		public virtual LayoutConfiguration NewForCoreRequirementForm
		{
			get
			{
				// Starts from the base new form and removes CoreRequirementID, which this screen
				// does not ask for since it is reached from a core requirement.
				var l = RunAdjustment(NewForm);
				var map = new ParameterMap("CoreRequirementJoinTitle", "CoreRequirementJoinTitle");
				l.LayoutCommand = "NEWFORCOREREQUIREMENTFORM";
				l.Items.RemoveBy("CoreRequirementID");
				// The {0} and {1} placeholders are left for the label to be filled in later.
				l.Label.Text = "Add {0} to {1}";
				l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCoreRequirementTemplate"));
				// Wraps the join key field in a horizontal field set at 95% anchor width.
				l.Items.ReplaceBy(x => x.PropertyName == "CoreRequirementJoinID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Core Requirement Join or create a new one..."),
						Layout = FieldSetLayout.Horizontal,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("CoreRequirementJoinID").WithSize(SizeConfiguration.Anchor95),
						},
					});
				// The continue-save becomes save-and-new, and Enter triggers it, so several joins
				// can be added in a row.
				l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				l.TopToolbar.SetEnter("SaveNewAndNew");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Delete variant with its own command and a "Remove" label, referenced by the grid's
		/// context menu and toolbar.
		/// </summary>
		public virtual ActionConfiguration DeleteForCoreRequirement
		{
			get
			{
				var a = RunAdjustment(Delete);
				a.Command = "DELETEFORCOREREQUIREMENT";
				a.Label.Text = "Remove";
				return a;
			}
		}
		/// <summary>
		/// Opens the core requirement editor in a window, and is enabled only when a row is
		/// selected.
		/// </summary>
		public virtual ViewLinkConfiguration EditForCoreRequirementForm
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(CoreRequirementView);
				c.Command = "EDIT";
				c.Label = LabelConfiguration.TextAndIcon("Edit Core Requirement", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.Selection = SelectionConfiguration.RequiredAndEnableOn();
				return c;
			}
		}
		/// <summary>
		/// Opens a blank core requirement form in a window. The "*" entry in IgnoreParameters
		/// applies to every parameter, the same as on the other Create New links.
		/// </summary>
		public virtual ViewLinkConfiguration NewCoreRequirementForCoreRequirement
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(CoreRequirementView);
				c.Command = "NEW";
				c.Label = LabelConfiguration.TextAndIcon("Create New Core Requirement", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.IgnoreParameters = new List<string>() { "*" };
				return c;
			}
		}
		#endregion		
		#region Program Actions
		/// <summary>
		/// Same pattern as ForCoreRequirement, but filters through GetByProgramID and matches on
		/// ProgramID for a Program parent.
		/// </summary>
		public virtual StateConfiguration ForProgram
		{
			get
			{
				var s = RunAdjustment(Grid);
				s.Command = "FORPROGRAM";
				s.LayoutCommand = "FORPROGRAMFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementJoin.App), "GetByProgramID");
				s.OperatingOnTypeMatchPropertyName = "ProgramID";
				var list = s.OperatingOnTypes ?? new List<Type>();
				if(!list.Contains(typeof(Program))) list.Add(typeof(Program));
				return s;
			}
		}
		/// <summary>
		/// Program-side grid. It drops the program title column and sends delete, double-click and
		/// toolbar entries to the program-specific members.
		/// </summary>
		public virtual LayoutConfiguration ForProgramForm
		{
			get
			{
				var l = RunAdjustment(GridForm);
				l.LayoutCommand = "FORPROGRAMFORM";
				l.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ProgramTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>	{ x.PropertyName = "DeleteForProgram"; x.Title = "Remove"; return x;} );
					grid.DoubleClickPropertyName = "EditForProgramForm";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForProgramForm", Title = "Edit "});
					// Retitled after the InsertAfter above, which still matches Edit by
					// PropertyName.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				l.TopToolbar.ChangePropertyName("New", "NewForProgram");
				// The default sort applies only when none is already set.
				if(l.InitialSort == null) AdjustGridSort(l);
				l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForProgramForm"));
				l.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
				// Unlike the core requirement grid, this label is the plain plural name.
				l.Label = LabelConfiguration.TextOnly("Core Requirement Joins");
				if(l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Header template for the program-side new form, printing the current view's Title.
		/// </summary>
		[TemplateField()] public string NewForProgramTemplate { get { return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
		/// <summary>
		/// Icon-only New state tied to NewForProgramForm by its LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForProgram
		{
			get
			{
				var s = RunAdjustment(New);
				s.Command = "NEWFORPROGRAM";
				s.LayoutCommand = "NEWFORPROGRAMFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return s;
			}
		}
		public virtual LayoutConfiguration NewForProgramForm
		{
			get
			{
				// Removes ProgramID from the base new form, which this screen does not ask for
				// since it is reached from a program.
				var l = RunAdjustment(NewForm);
				var map = new ParameterMap("CoreRequirementJoinTitle", "CoreRequirementJoinTitle");
				l.LayoutCommand = "NEWFORPROGRAMFORM";
				l.Items.RemoveBy("ProgramID");
				l.Label.Text = "Add {0} to {1}";
				l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
				l.Items.ReplaceBy(x => x.PropertyName == "CoreRequirementJoinID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Core Requirement Join or create a new one..."),
						Layout = FieldSetLayout.Horizontal,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("CoreRequirementJoinID").WithSize(SizeConfiguration.Anchor95),
						},
					});
				// Enter triggers save-and-new here as well, for adding several joins in a row.
				l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				l.TopToolbar.SetEnter("SaveNewAndNew");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Program-side Remove action, referenced from the renamed context menu and toolbar
		/// entries.
		/// </summary>
		public virtual ActionConfiguration DeleteForProgram
		{
			get
			{
				var a = RunAdjustment(Delete);
				a.Command = "DELETEFORPROGRAM";
				a.Label.Text = "Remove";
				return a;
			}
		}
		/// <summary>
		/// Opens the selected row's program in a window, and needs a selection.
		/// </summary>
		public virtual ViewLinkConfiguration EditForProgramForm
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(ProgramView);
				c.Command = "EDIT";
				c.Label = LabelConfiguration.TextAndIcon("Edit Program", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.Selection = SelectionConfiguration.RequiredAndEnableOn();
				return c;
			}
		}
		/// <summary>
		/// Opens a blank program form in a window, with "*" listed in IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewProgramForProgram
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(ProgramView);
				c.Command = "NEW";
				c.Label = LabelConfiguration.TextAndIcon("Create New Program", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.IgnoreParameters = new List<string>() { "*" };
				return c;
			}
		}
		#endregion		
		#region Program Group Actions
		/// <summary>
		/// Program group variant: rows come from GetByProgramGroupID, matched on ProgramGroupID for
		/// a ProgramGroup parent.
		/// </summary>
		public virtual StateConfiguration ForProgramGroup
		{
			get
			{
				var s = RunAdjustment(Grid);
				s.Command = "FORPROGRAMGROUP";
				s.LayoutCommand = "FORPROGRAMGROUPFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementJoin.App), "GetByProgramGroupID");
				s.OperatingOnTypeMatchPropertyName = "ProgramGroupID";
				var list = s.OperatingOnTypes ?? new List<Type>();
				// Adds ProgramGroup only if the base state's list does not already contain it.
				if(!list.Contains(typeof(ProgramGroup))) list.Add(typeof(ProgramGroup));
				return s;
			}
		}
		/// <summary>
		/// Program group grid. It drops the group title column and rewires delete, double-click and
		/// toolbar entries to the group-specific members.
		/// </summary>
		public virtual LayoutConfiguration ForProgramGroupForm
		{
			get
			{
				var l = RunAdjustment(GridForm);
				l.LayoutCommand = "FORPROGRAMGROUPFORM";
				l.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ProgramGroupTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>	{ x.PropertyName = "DeleteForProgramGroup"; x.Title = "Remove"; return x;} );
					grid.DoubleClickPropertyName = "EditForProgramGroupForm";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForProgramGroupForm", Title = "Edit "});
					// Retitled after the InsertAfter above, which matches Edit by PropertyName.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				l.TopToolbar.ChangePropertyName("New", "NewForProgramGroup");
				// The default sort applies only when the base layout has none.
				if(l.InitialSort == null) AdjustGridSort(l);
				l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForProgramGroupForm"));
				l.TopToolbar.ChangePropertyName("Delete", "DeleteForProgramGroup");
				l.Label = LabelConfiguration.TextOnly("Core Requirement Joins");
				if(l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Header template for the group-side new form, printing the current view's Title.
		/// </summary>
		[TemplateField()] public string NewForProgramGroupTemplate { get { return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
		/// <summary>
		/// Icon-only New state tied to NewForProgramGroupForm by its LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForProgramGroup
		{
			get
			{
				var s = RunAdjustment(New);
				s.Command = "NEWFORPROGRAMGROUP";
				s.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return s;
			}
		}
		public virtual LayoutConfiguration NewForProgramGroupForm
		{
			get
			{
				// Removes ProgramGroupID from the base new form, which this screen does not ask
				// for since it is reached from a program group.
				var l = RunAdjustment(NewForm);
				var map = new ParameterMap("CoreRequirementJoinTitle", "CoreRequirementJoinTitle");
				l.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
				l.Items.RemoveBy("ProgramGroupID");
				l.Label.Text = "Add {0} to {1}";
				l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramGroupTemplate"));
				l.Items.ReplaceBy(x => x.PropertyName == "CoreRequirementJoinID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Core Requirement Join or create a new one..."),
						Layout = FieldSetLayout.Horizontal,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("CoreRequirementJoinID").WithSize(SizeConfiguration.Anchor95),
						},
					});
				// Save-and-new replaces save-and-continue and is bound to Enter.
				l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				l.TopToolbar.SetEnter("SaveNewAndNew");
				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}
		/// <summary>
		/// Group-side Remove action, referenced from the renamed context menu and toolbar entries.
		/// </summary>
		public virtual ActionConfiguration DeleteForProgramGroup
		{
			get
			{
				var a = RunAdjustment(Delete);
				a.Command = "DELETEFORPROGRAMGROUP";
				a.Label.Text = "Remove";
				return a;
			}
		}
		/// <summary>
		/// Opens the selected row's program group in a window, and needs a selection.
		/// </summary>
		public virtual ViewLinkConfiguration EditForProgramGroupForm
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(ProgramGroupView);
				c.Command = "EDIT";
				c.Label = LabelConfiguration.TextAndIcon("Edit Program Group", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.Selection = SelectionConfiguration.RequiredAndEnableOn();
				return c;
			}
		}
		/// <summary>
		/// Opens a blank program group form in a window, with "*" listed in IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewProgramGroupForProgramGroup
		{
			get
			{
				var c = new ViewLinkConfiguration();
				c.ViewName = typeof(ProgramGroupView);
				c.Command = "NEW";
				c.Label = LabelConfiguration.TextAndIcon("Create New Program Group", "tw-icon-edit");
				c.Launch = LaunchConfiguration.Window;
				c.IgnoreParameters = new List<string>() { "*" };
				return c;
			}
		}
		#endregion		
		#region Base Grid Configuration

		/// <summary>
		/// Full column set for the base grid. Key columns get no width, while titles, capture type
		/// and order get explicit widths. The parent-specific forms remove one title column from
		/// this set.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList list = new FastColumnList();
				list.Add("CoreRequirementJoinID");
				list.Add("CoreRequirementTitle", 200);
				list.Add("CoreRequirementID");
				list.Add("CaptureType", 120);
				list.Add("ProgramTitle", 120);
				list.Add("ProgramID");
				list.Add("ProgramGroupTitle", 120);
				list.Add("ProgramGroupID");
				list.Add("Order", 120);
				return list;
			}
		}
		public override string GridLabelText { get { return "Core Requirement Joins"; } }
		/// <summary>
		/// Rows sort ascending by Order unless a layout already has its own sort.
		/// </summary>
		public override Common.Lib.Linq.SortBy GridInitialSort { get { return new Common.Lib.Linq.SortBy() { PropertyName = "Order", Direction = Common.Lib.Linq.SortDirection.Ascending }; } }
		#endregion
		#region Base Form Configuration
		public override string EditFormTitle { get { return "Edit relationship with Core Requirement "; } }

		/// <summary>
		/// The placeholders are read from the record. CoreRequirementTitle is added to the edit
		/// data fields below, so it is available here.
		/// </summary>
		[TemplateField()] public string HeaderForEdit { get { return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{Title}}</b><br/><br/>Core Requirement:&nbsp;&nbsp;<b>{{CoreRequirementTitle}}</b></div>"; } }

		/// <summary>
		/// Builds the edit form from the new-form items: OverrideNewFormItems if set, otherwise the
		/// adjusted NewFormFields.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields { 
			get 
			{ 
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Both buttons require a selection and auto-select the first row.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Button("EditForForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForCoreRequirementForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));
				// Inserted at 0 after the button row, so the header comes first and the buttons
				// second.
				fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The core requirement is not editable here. It is shown in the header instead.
                fields.RemoveBy("CoreRequirementID");
				fields.Add(new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>()
						{
							SubviewConfiguration.SimpleAsFit("Core Requirement Areas", typeof(CoreRequirementAreaView), "FORCOREREQUIREMENTJOIN"),
							GetModifiableTab("CoreRequirementJoinID")
						},
					});
				return fields; 
			} 
		}

		/// <summary>
		/// Copies the new-form extra fields and appends audit fields and titles only when missing.
		/// Example: the base gives ["CoreRequirementJoinID"], which yields 8 entries.
		/// </summary>
		public override string[] EditFormAdditionalDataFields { 
			get
			{ 
				var fields = NewFormAdditionalDataFields;
				var list = fields.ToList();
				if(!list.Contains("Created")) list.Add("Created");
				if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if(!list.Contains("Modified")) list.Add("Modified");
				if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if(!list.Contains("CoreRequirementTitle")) list.Add("CoreRequirementTitle");
				if(!list.Contains("ProgramTitle")) list.Add("ProgramTitle");
				if(!list.Contains("ProgramGroupTitle")) list.Add("ProgramGroupTitle");
				fields = list.ToArray();
				return fields; 
			}
		}

		public override string NewFormTitle { get { return "Add relationship with Core Requirement "; } }

		/// <summary>
		/// Field order on the new form. The parent-specific new forms remove one of these keys.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>()
		{
			FieldConfiguration.Auto("CoreRequirementID"),
			FieldConfiguration.Auto("CaptureType"),
			FieldConfiguration.Auto("ProgramID"),
			FieldConfiguration.Auto("ProgramGroupID"),
			FieldConfiguration.Auto("Order"),
		}; } }

		/// <summary>
		/// The key is fetched on new forms even though no visible field shows it.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new string[] {
			"CoreRequirementJoinID",
		}; } }

		#endregion
		#region Base Delete Configuration

		public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }

		/// <summary>
		/// Wraps the base delete action with a "Removing..." mask. The DeleteFor actions pass this
		/// property into RunAdjustment, so they start from the masked action.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				var a = base.Delete;
				a.Mask = "Removing...";
				return a;
			}
		}

		#endregion


	}
}

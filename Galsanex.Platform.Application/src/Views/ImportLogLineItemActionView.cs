/*
 * Defines the screens and data fields for records that log an action taken against one import log
 * line item: the persisted fields with their display and default attributes, grid columns, and the
 * new and edit form contents. States and layouts are linked only by matching Command and
 * LayoutCommand strings, so each state property's LayoutCommand must equal the LayoutCommand of
 * the layout property it should open. The exceptions pair builds its grid from scratch and loads
 * rows through a method named as a string on the App type. The ForImportLogLineItem family takes
 * each base state or layout through RunAdjustment and renames its commands, toolbar entries and
 * context menu entries to the matching ForImportLogLineItem members, so a grid shown under a
 * parent line item leads to parent-scoped new, edit and remove actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Map = System.Collections.Generic.Dictionary<string, object>;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The last type argument, Guid, is the same type as the ImportLogLineItemActionID primary key
	/// declared below.
	/// </summary>
	public class ImportLogLineItemActionView : CrudViewBaseSimple<ImportLogLineItemAction, ImportLogLineItemAction.Full, ImportLogLineItemAction.App, tw_ImportLogLineItemAction, Guid>
	{


		/// <summary>
		/// RowNumber is not listed in GridColumns or in the new or edit field lists; only the
		/// exceptions form shows it and sorts by it.
		/// </summary>
		[DataField]
		[NiceName("Row Number")]
		public int RowNumber { get; set; }

		public StateConfiguration ImportLogExceptions
		{
			get
			{
				// A new configuration is built on every get; its LayoutCommand equals the one in
				// ImportLogExceptionsForm, which pairs the two.
				var grid = new StateConfiguration()
				{
					Command = "IMPORTLOGEXCEPTIONS",
					LayoutCommand = "IMPORTLOGEXCEPTIONSFORM",
					Label = LabelConfiguration.TextAndIcon("View Exceptions", "tw-icon-advanced"),
					Method = MethodConfiguration.MethodInvoke(typeof(ImportLogLineItemAction.App), "GetExceptionsForImportLog")
				};
				return grid;
			}
		}

		public LayoutConfiguration ImportLogExceptionsForm
		{
			get
			{
				var form = new FormConfiguration
				{
					LayoutCommand = "IMPORTLOGEXCEPTIONSFORM",
					Label = LabelConfiguration.TextOnly("Import Log Exceptions"),
					DataFields = new List<string> { "ImportLogLineItemActionID","RowNumber","ActionTaken" },
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("Edit"),
						ToolbarItemConfiguration.Action("Close")
					},
					InitialSort = new SortBy { PropertyName = "RowNumber" },
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration{
							// Double-clicking a row runs the same Edit action that the top toolbar
							// offers.
							DoubleClickPropertyName = "Edit",
							ColumnSetup = new List<GridColumnConfiguration>
							{
								GridColumnConfiguration.Simple("RowNumber",100),
								GridColumnConfiguration.Simple("ActionTaken",600)
							}
						}
					},
					BottomToolbar = new List<ToolbarItemConfiguration>
					{
						PagingConfiguration.DefaultOn
					}
				};
				return form;
			}
		}

					/// <summary>
					/// The key gets a new Guid when a record is created and is hidden and disabled,
					/// so users never type it.
					/// </summary>
					[PrimaryKey()] 
					[NewValue(NewValue.SpecialValue.NewGuid)] 
					[IsRequired] 
					[NiceName("Import Log Line Item Action")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[Hidden]
					[Disabled]
					public virtual System.Guid ImportLogLineItemActionID { get; set; }
			
				
					/// <summary>
					/// The foreign key names RowData and ImportLogLineItemTitle; the grid shows the
					/// sortable, searchable title text, while the raw Guid column has width 0.
					/// </summary>
					[PicklistField(PicklistName = typeof(ImportLogLineItem.ImportLogLineItemPickList), Mode = PicklistMode.Single)]
					[ForeignKey(typeof(ImportLogLineItem), "RowData", "ImportLogLineItemTitle", "Import Log Line Item")] 
					[IsRequired] 
					[NiceName("Import Log Line Item")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					public virtual System.Guid ImportLogLineItemID { get; set; }
			
			
					[DataField]
					[Sortable()]
					[Searchable()]
					[NiceName("Import Log Line Item")] 
					public string ImportLogLineItemTitle { get; set; }
			
				
					/// <summary>
					/// New records start with Exception false, while Resolved below starts true.
					/// </summary>
					[IsRequired] 
					[NiceName("Exception")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[BoolDisplay("Yes", "No", "unknown")]
					[NewValue(false)]
					public virtual System.Boolean Exception { get; set; }
			
				
					[IsRequired] 
					[NiceName("Resolved")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[BoolDisplay("Yes", "No", "unknown")]
					[NewValue(true)]
					public virtual System.Boolean Resolved { get; set; }
			
				
					[IsRequired] 
					[NiceName("Action Taken")] 
					[DataField] 
					[DoNotEncode] 
					[IsTextArea]
					[Searchable()]
					[NewValue("")]
					public virtual string ActionTaken { get; set; }
			
				
					/// <summary>
					/// Created and Modified default to the current time and are disabled;
					/// EditFormAdditionalDataFields adds them, with CreatedBy and ModifiedBy, to
					/// the edit form's data.
					/// </summary>
					[IsRequired] 
					[NiceName("Created")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[Disabled]
					[NewValue(NewValue.SpecialValue.Now)]
					public virtual System.DateTime Created { get; set; }
			
				
					[NiceName("Created By")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[Disabled]
					public virtual System.Guid? CreatedBy { get; set; }
			
				
					[IsRequired] 
					[NiceName("Modified")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[Disabled]
					[NewValue(NewValue.SpecialValue.Now)]
					public virtual System.DateTime Modified { get; set; }
			
				
					[NiceName("Modified By")] 
					[Sortable()]
					[DataField] 
					[DoNotEncode] 
					[Disabled]
					public virtual System.Guid? ModifiedBy { get; set; }
			

		public virtual StateConfiguration ForImportLogLineItem
        {
            get
            {
            	// Reuses the base Grid state and retargets it; OperatingOnTypeMatchPropertyName
            	// names the foreign key linking these rows to their parent line item.
            	var state = RunAdjustment(Grid);
                state.Command = "FORIMPORTLOGLINEITEM";
                state.LayoutCommand = "FORIMPORTLOGLINEITEMFORM";
            	state.Method = MethodConfiguration.MethodInvoke(typeof(ImportLogLineItemAction.App), "GetByImportLogLineItemID");
                state.OperatingOnTypeMatchPropertyName = "ImportLogLineItemID";
                return state;
            }
        }

		public virtual LayoutConfiguration ForImportLogLineItemForm
        {
            get
            {
            	// Starts from the base grid layout; the grid, toolbar and context menu changes
            	// below rename actions so they point at the ForImportLogLineItem members in this
            	// class.
            	var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORIMPORTLOGLINEITEMFORM";
            	//Change the grid to omit ImportLogLineItemTitle as a column, and to allow deleting the relationship rather than having a context menu to delete something you already came from
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
					var theGrid = a as GridConfiguration;
					theGrid.ColumnSetup.RemoveBy("ImportLogLineItemTitle");
					theGrid.ContextMenu.ChangeBy(
						x => x.PropertyName == "Delete",
						x => 
						{ 
							x.PropertyName = "DeleteForImportLogLineItem";
							x.Title = "Remove";
							return x; 
						});
					theGrid.DoubleClickPropertyName = "EditForImportLogLineItem";
					// The new entry is inserted after Edit before Edit is retitled; the next
					// ChangeBy matches only the exact name Edit, so it leaves the inserted entry's
					// title alone.
					theGrid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForImportLogLineItem", Title = "Edit " });
					theGrid.ContextMenu.ChangeBy(
						x => x.PropertyName == "Edit",
						x => { x.Title = "Edit Relationship to "; return x; });

					return theGrid;
                });

                // Renaming New makes the toolbar open NewForImportLogLineItem instead of the
                // generic new state.
                form.TopToolbar.ChangePropertyName("New", "NewForImportLogLineItem");
                // Only supplies a sort when the base layout has none, so an existing InitialSort
                // is kept.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForImportLogLineItem");
				form.Label = LabelConfiguration.TextOnly("Import Log Line Item Actions");
                // BottomToolbar can be null here, so the Tree entry is removed only when a toolbar
                // exists.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
			}
        }

        [TemplateField]
        public string NewForImportLogLineItemTemplate
        {
            get
            {
                // The with block reads RowData from the __view context, so the header shows the
                // parent line item's row data.
                return "<div class='tw-info-header'>Add Import Log Line Item Action to Import Log Line Item <b>{{" + "#with __view}}{{RowData}}{{/with}}" + "</b></div>"; 
            }
        }

        public virtual StateConfiguration NewForImportLogLineItem
        {
            get
            {
            	var state = RunAdjustment(New);
                state.Command = "NEWFORIMPORTLOGLINEITEM";
                state.LayoutCommand = "NEWFORIMPORTLOGLINEITEMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForImportLogLineItemForm
        {
            get
            {
            	var form = RunAdjustment(NewForm);
            	var map = new ParameterMap("ImportLogLineItemActionTitle", "ImportLogLineItemActionTitle");
                form.LayoutCommand = "NEWFORIMPORTLOGLINEITEMFORM";
                // The parent is already known in this flow, so its picker is removed from the
                // form.
                form.Items.RemoveBy("ImportLogLineItemID");
                form.Label.Text = "Add Import Log Line Item Action to Import Log Line Item";
			    form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForImportLogLineItemTemplate"));
                // Wraps the ImportLogLineItemActionID item in a fieldset labelled as
                // find-or-create, with an auto field at Anchor95 size.
                form.Items.ReplaceBy(
                    x => x.PropertyName == "ImportLogLineItemActionID",
                    new FieldSetConfiguration 
					{ 
						Label = LabelConfiguration.TextOnly("Find an existing Import Log Line Item Action or create a new one..."), 
						Layout = FieldSetLayout.ExactFill, 
						Items = new List<LayoutFieldConfiguration> 
						{ 
							FieldConfiguration.Auto("ImportLogLineItemActionID").WithSize(SizeConfiguration.Anchor95) 
						}
					}
				);

                // Renames SaveNewAndContinue to SaveNewAndNew and binds Enter to it, so pressing
                // Enter saves and opens another blank form.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
			}
        }

        public virtual StateConfiguration EditForImportLogLineItem
        {
            get
            {
            	var state = RunAdjustment(Edit);
                state.Command = "EDITFORIMPORTLOGLINEITEM";
                state.LayoutCommand = "EDITFORIMPORTLOGLINEITEMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForImportLogLineItemForm
        {
            get
            {
            	var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORIMPORTLOGLINEITEMFORM";
                // As in the new form, the parent foreign key is removed because the parent is
                // fixed.
                form.Items.RemoveBy("ImportLogLineItemID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForImportLogLineItem
        {
            get
            {
            	// Reuses the base Delete action; only its command and label change, and the label
            	// reads Remove.
            	var action = RunAdjustment(Delete);
                action.Command = "DELETEFORIMPORTLOGLINEITEM";
                action.Label.Text = "Remove";
                return action;
            }
        }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Width 0 on both Guid columns keeps them in the grid's data while displaying only
				// the title, flags and action text.
				var fast = new FastColumnList();
				
				fast.Add("ImportLogLineItemActionID",0);
				fast.Add("ImportLogLineItemTitle",120);
				fast.Add("ImportLogLineItemID",0);
				fast.Add("Exception",81);
				fast.Add("Resolved",72);
				fast.Add("ActionTaken",120);
				return fast;
			}
		}

		public override string GridLabelText { get { return "Import Log Line Item Actions"; } }
		/// <summary>
		/// Sorting by ImportLogLineItemTitle groups actions under their line item in the default
		/// grid.
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "ImportLogLineItemTitle", Direction = SortDirection.Ascending }; } }
		public override string EditFormTitle { get { return "Edit Import Log Line Item Action"; } }

		//Use this to override the auto-computed list of fields for the edit form
		public override List<LayoutFieldConfiguration> EditFormFields 
		{ 
			get 
			{ 
				// The edit form starts from the new form's items, OverrideNewFormItems when it is
				// non-null, otherwise the adjusted NewFormFields, and then appends a modifiable
				// fieldset for the record ID.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(GetModifiableFieldset("ImportLogLineItemActionID"));
				return fields; 
			} 
		}

		public override string[] EditFormAdditionalDataFields 
		{
			get
			{
				var fields = NewFormAdditionalDataFields;

				// Each Contains check keeps names unique; with the current
				// NewFormAdditionalDataFields the result is ImportLogLineItemActionID, Created,
				// CreatedBy, Modified, ModifiedBy, ImportLogLineItemTitle.
				var more = fields.ToList();
				if (!more.Contains("Created")) more.Add("Created");
				if (!more.Contains("CreatedBy")) more.Add("CreatedBy");
				if (!more.Contains("Modified")) more.Add("Modified");
				if (!more.Contains("ModifiedBy")) more.Add("ModifiedBy");
				if (!more.Contains("ImportLogLineItemTitle")) more.Add("ImportLogLineItemTitle");
				fields = more.ToArray();
				return fields;
			}
		}
	
		public override string NewFormTitle { get { return "Add Import Log Line Item Action"; } }
		
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// The ID is left off the visible new form and travels only through
				// NewFormAdditionalDataFields.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("ImportLogLineItemID"),
					FieldConfiguration.Auto("Exception"),
					FieldConfiguration.Auto("Resolved"),
					FieldConfiguration.Auto("ActionTaken"),
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// Carrying the generated key as extra data lets the new form send it without
				// displaying it.
				return new string[]
				{
					"ImportLogLineItemActionID",
				};
			}
		}
	}
}

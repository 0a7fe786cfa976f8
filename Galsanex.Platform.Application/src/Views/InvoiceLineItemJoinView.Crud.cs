/*
 * Defines the data fields and screen configurations for records that join an invoice line item to
 * a parent record of any type, where the parent is identified by ParentID together with
 * ParentSystemClassID. The properties return state, layout, action and link configurations that
 * refer to each other only by command and property name: states name the LayoutCommand of their
 * form, and toolbars, context menus and double clicks name the action to run. There are two
 * families of screens, one listing joins for a given invoice line item and one listing them for a
 * given parent, and both start from the base Grid, New, Edit and Delete configurations and then
 * edit them. New joins are saved through SaveParentFinderNew or ParentFinderView.OnSelect.
 * NiceView supplies a separate join grid whose data and save calls are bound to
 * InvoiceLineItemJoin.App methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
namespace Galsanex.Platform.Application.Views
{
	public partial class InvoiceLineItemJoinView
    {
        /// <summary>
        /// Display title of the parent record. It is listed as a visible grid column and loaded on
        /// the edit form, where the HeaderForEdit template shows it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName ("Item Title")]
        public string ParentTitle { get; set; }
        /// <summary>
        /// Display title of the parent's type. HeaderForEdit shows it next to ParentTitle, and
        /// ForParentForm drops it because it is not needed there.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName ("Item Type")]
        public string ParentSystemClassTitle { get; set; }
        /// <summary>
        /// EditParentDynamic reads this property by name to choose which editor view opens for a
        /// row.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            // The type is resolved from ParentSystemClassID in the transform object, so a null or
            // missing id is passed on to TraitHelper. The setter is empty, so any assigned value
            // is dropped and the getter always recomputes.
            get { return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID")); }
            set {}
        }
        /// <summary>
        /// EditParentDynamic reads this property by name as the command for the parent editor. It
        /// has no setter and always yields "EDIT".
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get { return "EDIT"; }
        }
        /// <summary>
        /// Returns the name of the first primary key of the parent's type, so that ParentID reaches
        /// the parent editor under the name it expects. It gives null when ParentSystemClassID is
        /// absent, when the type cannot be resolved, when the type is not an IGalsanexLinqObject, or
        /// when it has no key names. Activator.CreateInstance needs a public parameterless
        /// constructor and throws without one. Assigned values are ignored.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var id = this.GetFromTransformObject<int?>("ParentSystemClassID");
                if (id.HasValue)
                {
                    var type = SystemClass.App.GetType(id.Value);
                    if (type != null)
                    {
                        var map = Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (map != null)
                        {
                            if (map.PrimaryKeyNames.Any()) return map.PrimaryKeyNames.First();
                        }
                    }
                }
                return null;
            }
            set {}
        }
        /// <summary>
        /// Primary key of the join. New records get a fresh Guid from the NewValue attribute. The
        /// field is hidden and disabled, so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Extended Care Signup Join Invoice Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden()]
        [Disabled()]
        public virtual System.Guid InvoiceLineItemJoinID { get; set; }

        /// <summary>
        /// Together with ParentSystemClassID, this identifies the parent record. Both
        /// SaveParentFinderNew and ParentFinderView.OnSelect set the pair, and the parent-scoped
        /// screens remove it from their forms.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ParentID { get; set; }

        /// <summary>
        /// The parent's type id. MapParentIDToOnEdit and EditorViewType both resolve the parent
        /// type from this value, and GridInitialSort orders rows by it.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Int32 ParentSystemClassID { get; set; }

		/// <summary>
		/// The invoice line item side of the join, chosen from a dropdown picklist. The
		/// invoice-line-item screens drop this field because they already work on one item, and the
		/// parent screens keep it as the field the user fills.
		/// </summary>
		[PicklistField(PicklistName = typeof(InvoiceLineItem.InvoiceLineItemPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(InvoiceLineItem), @"Description", @"InvoiceLineItemTitle", @"Invoice Line Item")]
		[IsRequired]
		[NiceName("Invoice Line Item")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid InvoiceLineItemID { get; set; }


        /// <summary>
        /// Title of the linked invoice line item. ForInvoiceLineItemForm removes its column, and
        /// HeaderForEdit shows it on the edit form.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName ("Invoice Line Item")]
        public string InvoiceLineItemTitle { get; set; }

        /// <summary>
        /// Charges, Fees, Overtime and Total are required decimals. Their grid cells go through the
        /// money template helper.
        /// </summary>
        [IsRequired]
        [NiceName("Charges")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Charges}}")]
        public virtual System.Decimal Charges { get; set; }

        [IsRequired]
        [NiceName("Fees")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Fees}}")]
        public virtual System.Decimal Fees { get; set; }

        [IsRequired]
        [NiceName("Overtime")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Overtime}}")]
        public virtual System.Decimal Overtime { get; set; }

        [IsRequired]
        [NiceName("Total")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Total}}")]
        public virtual System.Decimal Total { get; set; }

        /// <summary>
        /// Free text limited to 200 characters, and searchable. NewValue gives new records an empty
        /// starting value.
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue("")]
        public virtual System.String Description { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records. These audit fields are
        /// disabled and are loaded on edit through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled()]
        public virtual System.Guid? ModifiedBy { get; set; }

        #region InvoiceLineItem methods

        /// <summary>
        /// Replaces state.OperatingOnTypes with a new list. The list holds InvoiceLineItemJoin
        /// first, followed by any types TraitHelper reports for it. A null result from TraitHelper
        /// leaves just the join type.
        /// </summary>
        public StateConfiguration ChangeForInvoiceLineItem(StateConfiguration state)
        {
			var types = new List<Type>() { typeof(InvoiceLineItemJoin) };
			var moreTypes = TraitHelper.GetOperatingOnTypesFor<InvoiceLineItemJoin>();
			// Null check needed because GetOperatingOnTypesFor may return null, and iterating null
			// would throw.
			if (moreTypes != null) foreach (var t in moreTypes) types.AddTo(t);
			state.OperatingOnTypes = types;
            return state;
        }

        /// <summary>
        /// Edits the given layout in place and returns the same instance. ParentFinder is put
        /// first, the New item is removed, and the EditForInvoiceLineItemForm entry is renamed to
        /// EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForInvoiceLineItemForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForInvoiceLineItemForm", "EditParentDynamic");
            return layout;
        }

        /// <summary>
        /// Opens, in a window, the view named by each row's ViewName property with the NEW command.
        /// When that window returns, SaveParentFinderNew runs with every returned parameter,
        /// because of the "*" in ReturnParameters.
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
                        new ReturnActionConfiguration()
                        {
                            ActionPropertyName = "SaveParentFinderNew",
                            ReturnParameters = new List<string>() { "*" }
                        }
                    ),
                };
            }
        }

        /// <summary>
        /// Saves a join for a parent that was just created in the ParentFinderNew window.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Accepts either spelling of the key, and the first non-null value wins.
                        // Example: if the return holds SystemClassId=12 and PrimaryKeyID=g, the
                        // new join gets ParentSystemClassID 12 and ParentID g.
                        var SystemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        var PrimaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        // If either value is missing, the action reports success without creating
                        // or saving anything.
                        if (!SystemClassID.HasValue) return ValidationResult.Successful;
                        if (!PrimaryKeyID.HasValue) return ValidationResult.Successful;

                        // The join is built from the same parameters, so other values passed back,
                        // such as an InvoiceLineItemID, come from p before the parent fields are
                        // overwritten.
                        var item = InvoiceLineItemJoin.App.New(p);
                        item.ParentID = PrimaryKeyID.Value;
                        item.ParentSystemClassID = SystemClassID.Value;

                        var result = InvoiceLineItemJoin.App.Update(item);

                        return result;
                    })
                };
            }
        }

		/// <summary>
		/// Opens ParentFinderView in a window. The ParameterMap pairs InvoiceLineItemID with
		/// ParentID, which is how the current line item reaches the finder.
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
					ParameterMapping = new ParameterMap("InvoiceLineItemID", "ParentID")
				};
			}
		}

        #endregion
        #region": "Code": "InvoiceLineItem


        /// <summary>
        /// Grid state for the joins of one invoice line item. Rows come from
        /// App.GetByInvoiceLineItemID, and its LayoutCommand matches the one ForInvoiceLineItemForm
        /// sets, which pairs the two.
        /// </summary>
        public virtual StateConfiguration ForInvoiceLineItem
        {
            get {
                var inheritedLayout = RunAdjustment(Grid);
                inheritedLayout.Command = "FORINVOICELINEITEM";
                inheritedLayout.LayoutCommand = "FORINVOICELINEITEMFORM";
                inheritedLayout.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItemJoin.App), "GetByInvoiceLineItemID");
                inheritedLayout.OperatingOnTypeMatchPropertyName = "InvoiceLineItemID";

                // Falls back to a new list when the inherited state has none.
                var opTypes = inheritedLayout.OperatingOnTypes ?? new List<Type>();
                
                // The Contains check keeps InvoiceLineItem from being listed twice when the
                // inherited list already holds it.
                if(!opTypes.Contains(typeof(InvoiceLineItem))) opTypes.Add(typeof(InvoiceLineItem));

                return inheritedLayout;
            }
        }

        /// <summary>
        /// Grid form for the joins of one invoice line item. The line item title column is dropped,
        /// Delete becomes DeleteForInvoiceLineItem in both the context menu and the toolbar, and a
        /// double click opens the parent editor through EditParentDynamic.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceLineItemForm
        {
            get {
                var inheritedLayout = RunAdjustment(GridForm);
                inheritedLayout.LayoutCommand = "FORINVOICELINEITEMFORM";
                inheritedLayout.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("InvoiceLineItemTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForInvoiceLineItem"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // AdjustGridSort runs only when no initial sort was inherited, so an inherited
                // sort stays in place.
                if (inheritedLayout.InitialSort == null) AdjustGridSort(inheritedLayout);
                // EditForInvoiceLineItemForm is placed just before the toolbar item whose
                // PropertyName is "Edit".
                inheritedLayout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForInvoiceLineItemForm"));
                inheritedLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoiceLineItem");
                inheritedLayout.Label = LabelConfiguration.TextOnly($"Using this Invoice Line Item");
                // The bottom toolbar may be null, so it is checked before the Tree item is
                // removed.
                if (inheritedLayout.BottomToolbar != null) inheritedLayout.BottomToolbar.RemoveBy("Tree");
                // Computed after every item change, so focus goes to the first focusable field in
                // the final layout.
                inheritedLayout.FocusPropertyName = FirstFocusableField(inheritedLayout.Items);

                return inheritedLayout;
            }
        }

        /// <summary>
        /// Header template showing the Description of __view. NewForInvoiceLineItemForm puts it at
        /// the top.
        /// </summary>
        [TemplateField]
        public string NewForInvoiceLineItemTemplate { get { return "<div class='tw-info-header'> <b>{{#with __view}}{{Description}}{{/with}}</b></div>"; } }

        /// <summary>
        /// New state for adding from an invoice line item. The label is icon-only because its text
        /// is null, and its LayoutCommand pairs it with NewForInvoiceLineItemForm.
        /// </summary>
        public virtual StateConfiguration NewForInvoiceLineItem
        {
            get {
                var inheritedLayout = RunAdjustment(New);
                inheritedLayout.Command = "NEWFORINVOICELINEITEM";
                inheritedLayout.LayoutCommand = "NEWFORINVOICELINEITEMFORM";
                inheritedLayout.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return inheritedLayout;
            }
        }

        /// <summary>
        /// New form reached from an invoice line item. The InvoiceLineItemID field is removed, the
        /// header template is put first, and the key field is wrapped in an anchored fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceLineItemForm
        {
            get {
                var inheritedLayout = RunAdjustment(NewForm);
                inheritedLayout.LayoutCommand = "NEWFORINVOICELINEITEMFORM";
				var map = new ParameterMap("InvoiceLineItemJoinTitle", "InvoiceLineItemJoinTitle");

				inheritedLayout.Items.RemoveBy("InvoiceLineItemID");

				inheritedLayout.Label.Text = "Add {0} to {1}";
                inheritedLayout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForInvoiceLineItemTemplate"));
                // Swaps the InvoiceLineItemJoinID field for a fieldset that holds the same field
                // at Anchor95 width.
                inheritedLayout.Items.ReplaceBy(x => x.PropertyName == "InvoiceLineItemJoinID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Invoice Line Item Join or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("InvoiceLineItemJoinID").WithSize(SizeConfiguration.Anchor95),
                    }
                });
                // After the rename, SaveNewAndNew is also bound to Enter. The rename has to come
                // first so the toolbar actually holds the item that Enter is set to.
                inheritedLayout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                inheritedLayout.TopToolbar.SetEnter("SaveNewAndNew");
                inheritedLayout.FocusPropertyName = FirstFocusableField(inheritedLayout.Items);

                return inheritedLayout;
            }
        }

        /// <summary>
        /// Built from Delete, which this class overrides to add the "Removing..." mask. It keeps
        /// that mask and changes only the command and the label text.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoiceLineItem
        {
            get {
                var inheritedLayout = RunAdjustment(Delete);
                inheritedLayout.Command = "DELETEFORINVOICELINEITEM";
                inheritedLayout.Label.Text = "Remove";

                return inheritedLayout;
            }
        }


		/// <summary>
		/// Opens the InvoiceLineItemView editor for the selected row, and is enabled only while a
		/// row is selected. EditFormFields also shows it as a button that auto-selects the first
		/// row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForInvoiceLineItemForm
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(InvoiceLineItemView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Invoice Line Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
				};
			}
		}

		/// <summary>
		/// Opens a blank InvoiceLineItemView with the NEW command. "*" in IgnoreParameters drops
		/// every context parameter.
		/// </summary>
		public virtual ViewLinkConfiguration NewInvoiceLineItemForInvoiceLineItem
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(InvoiceLineItemView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Invoice Line Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
			}
		}

        #endregion
        #region": "Code": "Parent



        /// <summary>
        /// Grid state for the joins of one parent, loaded through App.GetByParentID. It changes the
        /// inherited Grid directly, without the RunAdjustment call that ForInvoiceLineItem uses.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get {
                var inheritedLayout = Grid;
                inheritedLayout.Command = "FORPARENT";
                inheritedLayout.LayoutCommand = "FORPARENTFORM";
                inheritedLayout.Method = MethodConfiguration.MethodInvoke(typeof(InvoiceLineItemJoin.App), "GetByParentID");

                return inheritedLayout;
            }
        }

        /// <summary>
        /// Grid form for the joins of one parent. It drops the parent columns and data fields and
        /// makes editing the line item the main action, on double click, in the context menu and in
        /// the toolbar.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get {
                var inheritedLayout = GridForm;
                inheritedLayout.LayoutCommand = "FORPARENTFORM";
                inheritedLayout.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    grid.DoubleClickPropertyName = "EditInvoiceLineItem";
                    // The new context menu entry is placed after Edit, and the next step only
                    // retitles Edit. So the menu ends up with Edit as "Edit Relationship to
                    // Invoice Line Item" followed by "Edit Invoice Line Item".
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditInvoiceLineItem",
                        Title = "Edit Invoice Line Item"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Invoice Line Item"; return x; });
                    return grid;
                });
                // Unlike ForInvoiceLineItemForm, this sort adjustment runs even when an initial
                // sort is already set.
                AdjustGridSort(inheritedLayout);
                inheritedLayout.DataFields.Remove("ParentID");
                inheritedLayout.DataFields.Remove("ParentTitle");
                inheritedLayout.DataFields.Remove("ParentSystemClassTitle");
                // The order matters here. The insert searches for "Edit" before the next line
                // renames that item to EditForParent. If the two lines were swapped, the predicate
                // would match nothing.
                inheritedLayout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditInvoiceLineItem"));
                inheritedLayout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                inheritedLayout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                inheritedLayout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                inheritedLayout.TopToolbar.RemoveBy("EditParentDynamic");
                inheritedLayout.Label = LabelConfiguration.TextOnly("Invoice Line Item Joins");
                // Cleanup runs last so it works on the toolbar after every insert, rename and
                // removal above.
                inheritedLayout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(inheritedLayout.TopToolbar);
                // The bottom toolbar can be null, as in ForInvoiceLineItemForm.
                if (inheritedLayout.BottomToolbar != null) inheritedLayout.BottomToolbar.RemoveBy("Tree");

                return inheritedLayout;
            }
        }

        /// <summary>
        /// New state for adding from a parent. The label is icon-only, and NEWFORPARENTFORM pairs
        /// it with NewForParentForm.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get {
                var inheritedLayout = New;
                inheritedLayout.Command = "NEWFORPARENT";
                inheritedLayout.LayoutCommand = "NEWFORPARENTFORM";
                inheritedLayout.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                
                return inheritedLayout;
            }
        }


        /// <summary>
        /// The new form hides ParentID and ParentSystemClassID, so the user picks only the line
        /// item. It wraps that picker in a fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get {
                var inheritedLayout = NewForm;
                var map = new ParameterMap("Description", "InvoiceLineItemTitle");

                inheritedLayout.LayoutCommand = "NEWFORPARENTFORM";
                inheritedLayout.Items.RemoveBy("ParentID");
                inheritedLayout.Items.RemoveBy("ParentSystemClassID");
                inheritedLayout.Items.ReplaceBy(x => x.PropertyName == "InvoiceLineItemID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Invoice Line Item or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("InvoiceLineItemID").WithSize(SizeConfiguration.Anchor95),
                    }
                });
                // Focus is set by name. It still resolves because InvoiceLineItemID survives
                // inside the replacement fieldset.
                inheritedLayout.FocusPropertyName = "InvoiceLineItemID";

                return inheritedLayout;
            }
        }

        /// <summary>
        /// Edit state used from the parent screen. It pairs with EditForParentForm through
        /// EDITFORPARENTFORM.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get {
                var inheritedLayout = Edit;
                inheritedLayout.Command = "EDITFORPARENT";
                inheritedLayout.LayoutCommand = "EDITFORPARENTFORM";
                inheritedLayout.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");

                return inheritedLayout;
            }
        }

        /// <summary>
        /// The edit form hides the parent key fields. MarkFirstFocusField then picks focus from the
        /// remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get {
                var inheritedLayout = EditForm;
                inheritedLayout.LayoutCommand = "EDITFORPARENTFORM";
                inheritedLayout.Items.RemoveBy("ParentID");
                inheritedLayout.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(inheritedLayout.Items);

                return inheritedLayout;
            }
        }

        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Same configuration as EditForInvoiceLineItemForm. ForParentForm uses this name for
        /// double click, the context menu and the toolbar.
        /// </summary>
        public virtual ViewLinkConfiguration EditInvoiceLineItem
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(InvoiceLineItemView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Invoice Line Item", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        public virtual ViewLinkConfiguration NewInvoiceLineItem
        {
            get {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(InvoiceLineItemView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New InvoiceLineItem", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }

        /// <summary>
        /// Built straight from the Delete override, so it also has the "Removing..." mask. It sets
        /// its own command and the Remove label.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var inheritedLayout = Delete;
                inheritedLayout.Command = "DELETEFORPARENT";
                inheritedLayout.Label.Text = "Remove";
                return inheritedLayout;
            }
        }
#endregion

#region Common


        /// <summary>
        /// Columns with width 0 are the ids and the helper fields that EditParentDynamic reads by
        /// name. Titles and amounts get visible widths.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get {
                return new FastColumnList()
                {
                    {"InvoiceLineItemJoinID", 0},
                    {"ParentID", 0},
                    {"ParentTitle", 200},
                    {"EditorViewType", 0},
                    {"MapParentIDToOnEdit", 0},
                    {"EditParentCommand", 0},
                    {"ParentSystemClassID", 0},
                    {"ParentSystemClassTitle", 100},
                    {"InvoiceLineItemTitle", 200},
                    {"InvoiceLineItemID", 0},
                    {"Charges", 120},
                    {"Fees", 120},
                    {"Overtime", 120},
                    {"Total", 120},
                    {"Description", 120},

                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Invoice Line Item Joins";
            }
        }

        /// <summary>
        /// Sorting by ParentSystemClassID ascending keeps rows with the same parent type together.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "ParentSystemClassID", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Takes the base grid toolbar, removes New and calls Cleanup on the result.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var tlb = base.GridTopToolbar();
            tlb.RemoveBy("New").Cleanup();
            return tlb;
        }

		/// <summary>
		/// Edit state that opens the parent's own editor instead of this view. The view type comes
		/// from EditorViewType and the command from EditParentCommand. ParentID is sent under the
		/// key name that MapParentIDToOnEdit returns. For example, if the parent type's first
		/// primary key name is K, the editor receives ParentID as K.
		/// </summary>
		public StateConfiguration EditParentDynamic
		{
			get
			{
				var inheritedLayout = Edit;
				inheritedLayout.Command = "EDITPARENTDYNAMIC";
				inheritedLayout.GetViewNameFromPropertyName = "EditorViewType";
				inheritedLayout.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				inheritedLayout.GetCommandFromPropertyName = "EditParentCommand";
				inheritedLayout.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
				return inheritedLayout;
			}
		}

        #endregion
        #region Edit


        public override string EditFormTitle
        {
            get {
                return "Edit relationship with Invoice Line Item ";
            }
        }

        /// <summary>
        /// Header for the edit form. The three titles it shows are added to the edit data fields in
        /// EditFormAdditionalDataFields.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit { get { return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Invoice Line Item:&nbsp;&nbsp;<b>{{InvoiceLineItemTitle}}</b></div>"; } }

        /// <summary>
        /// Builds the edit items from the new-form items. Both inserts use index 0, so the header
        /// goes above the button container: after the first insert the list is [button, ParentID,
        /// …], and after the second it is [header, button, …]. The three key fields are then
        /// removed so they cannot be edited, and a modifiable fieldset keyed on
        /// InvoiceLineItemJoinID is appended.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get {
                var itemsToInsert = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                itemsToInsert.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                    new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("EditForInvoiceLineItemForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) }));
                itemsToInsert.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                itemsToInsert.RemoveBy("InvoiceLineItemID");
                itemsToInsert.RemoveBy("ParentID");
                itemsToInsert.RemoveBy("ParentSystemClassID");
                itemsToInsert.Add(GetModifiableFieldset("InvoiceLineItemJoinID"));

                return itemsToInsert;
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and appends each name only if it is missing, so
        /// there are no duplicates. With this class's NewFormAdditionalDataFields, the result holds
        /// InvoiceLineItemJoinID followed by the nine names below, ten in all. ParentID and
        /// ParentSystemClassID are removed from the edit items but are still carried here as data.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get {

                var vals = NewFormAdditionalDataFields;
                var all = vals.ToList();

                if (!all.Contains("Created")) all.Add("Created");
                if (!all.Contains("CreatedBy")) all.Add("CreatedBy");
                if (!all.Contains("Modified")) all.Add("Modified");
                if (!all.Contains("ModifiedBy")) all.Add("ModifiedBy");
                if (!all.Contains("ParentID")) all.Add("ParentID");
                if (!all.Contains("ParentSystemClassID")) all.Add("ParentSystemClassID");
                if (!all.Contains("ParentTitle")) all.Add("ParentTitle");
                if (!all.Contains("ParentSystemClassTitle")) all.Add("ParentSystemClassTitle");
                if (!all.Contains("InvoiceLineItemTitle")) all.Add("InvoiceLineItemTitle");

                vals = all.ToArray();

                return vals;

            }
        }

		#endregion
        #region New


        public override string NewFormTitle
        {
            get {
                return "Add relationship with Invoice Line Item ";
            }
        }
		#endregion
		#region New form fields

		/// <summary>
		/// The eight base fields in display order. EditFormFields builds on this list by adding
		/// items and removing some of them.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("InvoiceLineItemID"),
                    FieldConfiguration.Auto("Charges"),
                    FieldConfiguration.Auto("Fees"),
                    FieldConfiguration.Auto("Overtime"),
                    FieldConfiguration.Auto("Total"),
                    FieldConfiguration.Auto("Description")
                };
            }
        }

        /// <summary>
        /// Only the key travels as extra data on the new form. EditFormAdditionalDataFields extends
        /// this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get {
                return new string[]
                {
                    "InvoiceLineItemJoinID"
                };
            }
        }

        #endregion

        #region Delete Strings.

        public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }
        /// <summary>
        /// Adds the "Removing..." mask to the base Delete. DeleteForInvoiceLineItem and
        /// DeleteForParent both start from this property, so they inherit the mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var inheritedLayout = base.Delete;
                inheritedLayout.Mask = "Removing...";
                return inheritedLayout;
            }
        }

        #endregion

		#region ParentFinder

		/// <summary>
		/// Finder used by the ParentFinder link. A chosen record becomes the parent of a new join.
		/// </summary>
		public class ParentFinderView : ParentFinderView<InvoiceLineItemJoin, InvoiceLineItem>
		{
			/// <summary>
			/// Here PrimaryKeyID fills InvoiceLineItemID, whereas SaveParentFinderNew uses
			/// PrimaryKeyID as the ParentID.
			/// </summary>
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				var item = InvoiceLineItemJoin.App.New(Parameters);
				item.ParentID = ParentID;
				item.ParentSystemClassID = ParentSystemClassID;
                // If PrimaryKeyID is absent, InvoiceLineItemID falls back to Guid.Empty.
                item.InvoiceLineItemID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);

				return InvoiceLineItemJoin.App.Update(item);
			}


            /// <summary>
            /// Returns a fresh list on each read, holding only InvoiceLineItemJoin.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var types = new List<Type>();
                    types.Add(typeof(InvoiceLineItemJoin));

                    return types;
                }
            }

            /// <summary>
            /// Points the finder's picklist creation at InvoiceLineItemJoin.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(InvoiceLineItemJoin);
                    }
                }
            }
        }

		#endregion
		#region NiceView

        /// <summary>
        /// A separate join grid view that adds invoice, accounting and amount fields. Its property
        /// getters return fixed values, and their empty setters drop any assignment.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<InvoiceLineItemJoin, InvoiceLineItemJoin.Full, InvoiceLineItemJoin.App, tw_InvoiceLineItemJoin, System.Guid, InvoiceLineItem, InvoiceLineItemJoin.Composite, System.Guid, NiceView>
        {
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.Guid)]
            [IsRequired]
            [NiceName("Extended Care Signup Join Invoice Line Item")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden()]
            [Disabled()]
            public virtual System.Guid InvoiceLineItemJoinID { get; set; }

            [PicklistField(PicklistName= typeof(InvoiceLineItem.InvoiceLineItemPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(InvoiceLineItem), @"Description", @"InvoiceLineItemTitle", @"Invoice Line Item")]
            [IsRequired]
            [NiceName("Invoice Line Item")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid InvoiceLineItemID { get; set; }

            [IsRequired]
            [NiceName("Charges")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Charges}}")]
            public virtual System.Decimal Charges { get; set; }

            [IsRequired]
            [NiceName("Fees")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Fees}}")]
            public virtual System.Decimal Fees { get; set; }

            [IsRequired]
            [NiceName("Overtime")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Overtime}}")]
            public virtual System.Decimal Overtime { get; set; }

            [IsRequired]
            [NiceName("Total")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Total}}")]
            public virtual System.Decimal Total { get; set; }

            [NiceName("Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            [NewValue("")]
            public virtual System.String Description { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled()]
            [NewValue(NewValue.SpecialValue.DateTimeNow)]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled()]
            public virtual System.Guid? CreatedBy { get; set; }

            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled()]
            [NewValue(NewValue.SpecialValue.DateTimeNow)]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled()]
            public virtual System.Guid? ModifiedBy { get; set; }

            [DataField]
            [NiceName ("Accounting Item")]
            public string AccountingItemTitle { get; set; }
            [DataField]
            [NiceName("Accounting Class")]
            public string AccountingClassTitle { get; set; }
            [DataField]
            [NiceName("Invoice")]
            public string InvoiceTitle { get; set; }

            public string LineItemType { get; set; }
            public bool HasPayments { get; set; }

            [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(Invoice), @"InvoiceNumber", @"InvoiceTitle", @"Invoice")]
            [IsRequired]
            [NiceName("Invoice")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid InvoiceID { get; set; }

            /// <summary>
            /// New records start with Quantity 1. Rate, Adjustment and Order start at 0.
            /// </summary>
            [NiceName("Quantity")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(1d)]
            public virtual System.Decimal Quantity { get; set; }

            [IsRequired]
            [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(AccountingItem), @"Title", @"AccountingItemTitle", @"Accounting Item")]
            [NiceName("Accounting Item")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid AccountingItemID { get; set; }

            [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.Dropdown)]
            [ForeignKey(typeof(AccountingClass), @"Title", @"AccountingClassTitle", @"Accounting Class")]
            [NiceName("Accounting Class")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? AccountingClassID { get; set; }

            [NiceName("Rate")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Rate}}")]
            [NewValue(0)]
            public virtual System.Decimal Rate { get; set; }

            [IsRequired]
            [NiceName("Total Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money TotalAmount}}")]
            public virtual System.Decimal TotalAmount { get; set; }

            [NiceName("Adjustment")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Adjustment}}")]
            [NewValue(0)]
            public virtual System.Decimal Adjustment { get; set; }

            [NiceName("Order")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(0)]
            [Searchable]
            public virtual System.Int32 Order { get; set; }

            /// <summary>
            /// Adds InvoiceLineItem to the base grid's OperatingOnTypes list. It relies on
            /// base.Grid providing a non-null list.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var gl = base.Grid;
                    gl.OperatingOnTypes.Add(typeof(InvoiceLineItem));
                    return gl;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An OverrideGridMethodConfiguration takes priority. Otherwise reflection
                    // looks up SearchComposites(Guid, QueryModifier) on InvoiceLineItemJoin.App,
                    // and GetMethod returns null if no overload matches.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(InvoiceLineItemJoin.App).GetMethod("SearchComposites", new[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// MainViewType and JoinConcernViewType tie the view to InvoiceLineItemJoinView and
            /// InvoiceLineItemView.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(InvoiceLineItemJoinView);
                }
                set
                {
                }
            }

            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(InvoiceLineItemView);
                }
                set
                {
                }
            }

            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "InvoiceLineItemTitle";
                }
                set
                {
                }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide an Invoice Line Item!";
                }
                set
                {
                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Invoice Line Item";
                }
                set
                {
                }
            }


            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Invoice Line Item...";
                }
                set
                {
                }
            }

            /// <summary>
            /// The delegates from here on bind the base class's create and save steps to the App's
            /// New, Update, NewComposite and UpdateComposite methods.
            /// </summary>
            public override Func<Guid, int, InvoiceLineItemJoin> MethodForNewJoinObject
            {
                get
                {
                    return InvoiceLineItemJoin.App.New;
                }
                set
                {
                }
            }
            public override Func<InvoiceLineItemJoin, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return InvoiceLineItemJoin.App.Update;
                }
                set
                {
                }
            }

            public override Func<Guid, int, string, InvoiceLineItemJoin.Composite> MethodForNewComposite
            {
                get
                {
                    return InvoiceLineItemJoin.App.NewComposite;
                }
                set
                {
                }
            }

            public override Func<InvoiceLineItemJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return InvoiceLineItemJoin.App.UpdateComposite;
                }
                set
                {
                }
            }
        }

        #endregion
    }
}

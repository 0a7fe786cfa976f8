/*
 * Configures the admin screens for accounting items: a paged grid with filters, new and edit
 * forms, an import flow from QuickBooks Online items, and variants for listing items under one
 * accounting class. The import runs from the QuickBooksOnlineSynch state. That state opens a form
 * with a line item type picker and a subview fed by the QBOITEMS state, which lists online items
 * not yet mapped. The QBOCreate action reads the checked rows back under the name QBOItems. States
 * and layouts are paired by matching LayoutCommand strings, so renaming one side breaks the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.AccountingItem.App;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The first four generic arguments tie the view to AccountingItem, its Full model, its App
    /// service and its table type, and the last one is the key type, matching the Guid
    /// AccountingItemID.
    /// </summary>
    public class AccountingItemView :CrudViewBaseSimple<AccountingItem, AccountingItem.Full, AccountingItem.App, tw_AccountingItem, System.Guid>
    {
        #region SubViews
        /// <summary>
        /// Not loaded by GetFull; EditMethodConfiguration copies it from the incoming parameters,
        /// and AdjustEditForm adds it to the edit form's data fields.
        /// </summary>
        [DataField,NiceName("Item Name")]
        public string HierarchyTitle { get; set; }

        /// <summary>
        /// Readable form of the line item type. The grid shows it in place of the raw code, and the
        /// edit form shows it read-only where the editable type field used to be.
        /// </summary>
        [DataField, NiceName("Line Item Type")]
        public string InvoiceLineItemNiceName { get; set; }

        /// <summary>
        /// The QbExternal fields are view-level data fields for the import grid; QBOItemsForm binds
        /// its columns to these names.
        /// </summary>
        [DataField]
        public string QbExternalTitle { get; set; }

        [DataField]
        public string QbExternalDescription { get; set; }

        [DataField]
        public string QbExternalvalue { get; set; }

        /// <summary>
        /// Entry point of the import flow. Its LayoutCommand must equal the one in
        /// QuickBooksOnlineSynchForm, and its method always returns true, so the state itself loads
        /// no data.
        /// </summary>
        public StateConfiguration QuickBooksOnlineSynch =>
            new StateConfiguration()
            {
                Command = "QuickBooksOnlineSynch",
                LayoutCommand = "QuickBooksOnlineSynchForm",
                Label = LabelConfiguration.TextAndIcon("Synch Accounting Items", "tw-icon-refresh"),
                Method = MethodConfiguration.LambdaMethod(p=> true)
            };

        /// <summary>
        /// Feeds the subview that QuickBooksOnlineSynchForm declares with the command QBOITEMS,
        /// using the layout QBOITEMSFORM defined by QBOItemsForm.
        /// </summary>
        public StateConfiguration QBOItems =>
            new StateConfiguration()
            {
                Command = "QBOITEMS",
                LayoutCommand = "QBOITEMSFORM",
                Label = LabelConfiguration.TextAndIcon("QuickBooks Online Accounting Items", "tw-icon-money"),
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Reads every accounting item from the QuickBooks Online integration, before
                    // any filtering.
                    var items = QBOAccountingItem.GetAllAccountingItems();
                    // Accounting items already mapped to QuickBooks Online, used only for their
                    // MappingExternalValue.
                    var existing = AccountingItem.App.SearchApi(null, "QUICKBOOKS_ONLINE", true, null);

                    // The predicate matches online items whose QbExternalValue already appears as
                    // an existing item's MappingExternalValue, so items that were imported before
                    // are the ones taken out of the list.
                    var selectable = items.RemoveBy(x => existing.Select(y => y.MappingExternalValue).Contains(x.QbExternalValue));

                    return selectable;
                })
            };

        public StateConfiguration BulkEdit =>
            new StateConfiguration()
            {
                Command = "BulkEdit",
                LayoutCommand = "BulkEditForm",
                Label = LabelConfiguration.TextAndIcon("Bulk Edit Accounting Item", "tw-icon-mass-tag"),
                CanAcceptSelectAll = true,
                Launch = LaunchConfiguration.Window
            };

        /// <summary>
        /// Wired to the button inside QuickBooksOnlineSynchForm. CausesDataChange is set because it
        /// creates accounting items.
        /// </summary>
        public ActionConfiguration QBOCreate =>
			new ActionConfiguration()
			{
				Command = "QBOCREATE",
				Label = LabelConfiguration.TextAndIcon("Create Accounting Items", "tw-icon-check"),
				Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				OperatingOnTypes = new List<Type>() { typeof(AccountingItem) },
				CausesDataChange = true,
				Method = MethodConfiguration.LambdaMethod(p =>
				{
                    // Starts as success. Either the creation result is merged in with +=, or a
                    // message is added, so a single collection is always returned.
                    var validationResult = ValidationResultCollection.Success;
                    // QBOItems is the property name given to the subview in
                    // QuickBooksOnlineSynchForm, so this reads the rows of that grid. A null list
                    // and an empty list are handled the same way.
                    var selected = p.GetValueAsListOrNullNoArrayList<QBOAccountingItem>("QBOItems");
                    if (selected != null && selected.Count > 0)
                    {
                        // Include is the bulk-check column of the QBOItemsForm grid, so only the
                        // checked rows go on to creation.
                        var onlyIncluded = selected.Where(x => x.Include).ToList();
                        // The else on the next lines belongs to this inner if. If rows came back
                        // but none is checked, the user gets the same message as when nothing came
                        // back at all.
                        if (onlyIncluded.Count > 0)
                        validationResult += AccountingItem.App.CreateFromQuickBooksOnline(onlyIncluded, p.GetValueOr<string>("InvoiceLineItemType"));
                        else
	                        validationResult.AddResult("", "Please select items to map");
                    }
                    else
                    {
	                    // Reached when the subview returned no list or an empty one; nothing is
	                    // created.
	                    validationResult.AddResult("", "Please select items to map");

                    }

                    // The caller receives either the merged result of CreateFromQuickBooksOnline
                    // or the single "Please select items to map" message.
                    return validationResult;
				})
			};

        /// <summary>
        /// DataFields lists exactly the two values QBOCreate reads: the chosen InvoiceLineItemType
        /// and the QBOItems subview rows. IgnoreDirty is set because the form edits no stored
        /// record.
        /// </summary>
        public LayoutConfiguration QuickBooksOnlineSynchForm =>
            new FormConfiguration()
            {
                LayoutCommand = "QuickBooksOnlineSynchForm",
                Label = LabelConfiguration.TextOnly("Create Accounting Items from QuickBooks Online Accounting Items"),
                TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
                DataFields = new List<string>() { "InvoiceLineItemType", "QBOItems" },
                IgnoreDirty = true,
                Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("InvoiceLineItemType"),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Select QuickBooks Online Accounting Items you wish to bring into JalmeVo, then click 'Create Accounting Items' "),
                        Items =
                        	new List<LayoutFieldConfiguration>()
                        	{
                        		FieldConfiguration.Button("QBOCreate")
                        	}
                        },

                    SubviewConfiguration.Simple("Quickbook Online Accounting Items", typeof(AccountingItemView), "QBOITEMS")
	                    .WithPropertyName("QBOItems")
                }
            };

        /// <summary>
        /// Layout for the QBOITEMS subview. It carries QbExternalTitleFull and Include as data
        /// fields, although only three columns are shown.
        /// </summary>
        public LayoutConfiguration QBOItemsForm =>
            new FormConfiguration()
            {
                LayoutCommand = "QBOITEMSFORM",
                DataFields = new List<string>() { "QbExternalValue", "QbExternalTitle", "QbExternalTitleFull", "QbExternalDescription", "Include" },
                IgnoreDirty = true,
                ListenForDataChanges = true,
                Items = new List<LayoutFieldConfiguration>()
                {
	                new GridConfiguration()
                    {
                        // Three visible columns, each bound by property name; the Include check
                        // column comes from IncludeBulkCheckAsPropertyName below.
                        ColumnSetup = new List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple("QbExternalTitle",200),
                            GridColumnConfiguration.Simple("QbExternalDescription",100),
                            GridColumnConfiguration.Simple("QbExternalValue",100)
                        },
                        IncludeBulkCheckAsPropertyName = "Include"                        }
                    }
            };

        /// <summary>
        /// Grid rows come from AccountingItem.App.GetForGrid, invoked by name, so renaming that
        /// method breaks the grid without any compile error.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(AccountingItem.App), "GetForGrid");

        /// <summary>
        /// Works on the generated column list in place. A width of 0 keeps a column's data but
        /// gives it no visible width.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // The parent title keeps its data but gets zero width, so the grid never shows it as a
            // column.
            Columns.ChangeWidth("ParentAccountingItemTitle",0);
            // TitleFull is removed from its default position so that it can be placed again at the
            // front, beside Title.
            Columns.RemoveBy("TitleFull");
            // Example: with columns Title, AccountingItemID, ParentAccountingItemTitle, the result
            // starts TitleFull(200), Title(0), so the full title takes the place of the short one.
            Columns.InsertBefore(x=> x.PropertyName == "Title", GridColumnConfiguration.Simple("TitleFull", 200));
            Columns.ChangeWidth("Title", 0);
            // The nice name is placed just before the raw type code, and the code column is then
            // given zero width.
            Columns.InsertBefore(x => x.PropertyName == "InvoiceLineItemType", GridColumnConfiguration.Simple("InvoiceLineItemNiceName", 100));
            Columns.ChangeWidth("InvoiceLineItemType", 0);
            return Columns;
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The toolbar filters are bound with nameof, so they follow renames of the view
            // properties. The two boolean filters send their values as numbers.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(InvoiceLineItemTypePickList),nameof(InvoiceLineItemType), label: "Line Item Type", width: 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AccountingClassParentPickList), nameof(DefaultAccountingClassID), Common.Admin.Views.PrimitiveType.Guid, label: "Default Accounting Class", width: 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoIgnorePickList), nameof(IsSystem), Common.Admin.Views.PrimitiveType.BooleanAsNumber, label: "Is System", width: 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoIgnorePickList), nameof(Default), Common.Admin.Views.PrimitiveType.BooleanAsNumber, label: "Default", width: 100));
            // Replaces any bottom toolbar with paging only, starting at 100 rows per page.
            layout.BottomToolbar = new List<ToolbarItemConfiguration>() { new PagingConfiguration() {UsePaging = true, InitialPageSize = 100 } };
            return layout;
        }



		/// <summary>
		/// Needs AccountingItemID in the parameters: if it is missing, .Value on the null Guid?
		/// throws InvalidOperationException before GetFull runs.
		/// </summary>
		public override MethodConfiguration EditMethodConfiguration =>
			MethodConfiguration.LambdaMethod(p =>
			{
				var model = AccountingItem.App.GetFull(p.GetValueOr<Guid?>(nameof(AccountingItemID)).Value);
				// Both display fields are copied from the parameters onto the loaded model, which
				// lets the read-only nice name show in the edit form.
				model.HierarchyTitle = p.GetValueOr<string>(nameof(HierarchyTitle));
				model.InvoiceLineItemNiceName = p.GetValueOr<string>(nameof(InvoiceLineItemNiceName));
				return model;
			});

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // These two data fields are what EditMethodConfiguration fills and the read-only type
            // display reads.
            layout.DataFields.Add(nameof(HierarchyTitle));
            layout.DataFields.Add(nameof(InvoiceLineItemNiceName));
            // Uses TitleFull in the label even though the TitleFull field is removed from the form
            // below; the value still reaches the form as part of the loaded model.
            layout.Label = LabelConfiguration.TextOnly("Edit Accounting Item: {{TitleFull}}");
            // IsSystem is always removed first, then added back after Active only for Galsanex
            // admins. Other users never see it.
            layout.Items.RemoveBy("IsSystem");

            // Only users who pass this PermissionHelper admin check get the IsSystem check box
            // back.
            if(PermissionHelper.CurrentUserIsGalsanexAdmin())
                layout.Items.InsertAfter("Active",FieldConfiguration.CheckBox("IsSystem"));

            // The type is not editable on an existing item. It is shown read-only through its nice
            // name, and JalmeVo admins also see the raw code and get the Integration Map tab.
            layout.Items.RemoveBy("InvoiceLineItemType");
            // Both branches insert the same read-only nice-name field before the parent picker;
            // the admin branch also shows the raw code in italics and adds the mapping tab.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
	            layout.Items.InsertBefore(x=>x.PropertyName == "ParentAccountingItemID",FieldConfiguration.Auto(nameof(InvoiceLineItemNiceName)).WithTemplate("{{"+nameof(InvoiceLineItemNiceName)+"}} <em>({{"+ nameof(InvoiceLineItemType) + "}})</em>"));
	            // GetFirstTabs can return null, and then no mapping tab is added.
	            var tabs = layout.Items.GetFirstTabs();
	            if (tabs != null)
	            {
		            // Inserted before the last tab. With the tabs built in EditFormFields (Invoice
		            // Line Items, then the modifiable tab), Integration Map lands between them;
		            // the item's ID is passed on as ParentID.
		            tabs.Items.InsertAt(tabs.Items.Count - 1, SubviewConfiguration.SimpleAsFit("<em>Integration Map</em>", typeof(IntegrationMappingView), "FORPARENT")
			            .WithMap(nameof(AccountingItemID), "ParentID"));
	            }
            }
            else
            {
	            layout.Items.InsertBefore(x=>x.PropertyName == "ParentAccountingItemID",FieldConfiguration.Auto(nameof(InvoiceLineItemNiceName)).WithTemplate("{{" + nameof(InvoiceLineItemNiceName) + "}}"));

            }

            // Removing the field and inserting it again moves the default class to just after
            // Description.
            layout.Items.RemoveBy("DefaultAccountingClassID");
            layout.Items.InsertAfter("Description",FieldConfiguration.Auto("DefaultAccountingClassID"));
            layout.Items.RemoveBy(nameof(TitleFull));
            return layout;
        }

        /// <summary>
        /// Adjusts the add form. If its items follow NewFormFields, the final order for a non-admin
        /// is Type, Parent, Title, Description, Default class, Default, Active, Accounting title.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // After a save the user gets a fresh blank form instead of staying on the saved
            // record.
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

            // Same admin rule as the edit form: the field is removed for everyone, then added back
            // after Active only for users who pass the admin check.
            layout.Items.RemoveBy("IsSystem");
            if (PermissionHelper.CurrentUserIsGalsanexAdmin())
                layout.Items.InsertAfter("Active", FieldConfiguration.CheckBox(nameof(IsSystem)));
            
            // Both fields are removed first so the two InsertAfter calls below can place them
            // again.
            layout.Items.RemoveBy(nameof(ParentAccountingItemID));
            layout.Items.RemoveBy(nameof(DefaultAccountingClassID));
            // The parent picker filters by InvoiceLineItemType through its DynamicPropertyName, so
            // placing it right after the type keeps the choice the picker depends on above it.
            layout.Items.InsertAfter(nameof(InvoiceLineItemType), FieldConfiguration.Auto(nameof(ParentAccountingItemID)));
            layout.Items.InsertAfter("Description", FieldConfiguration.Auto(nameof(DefaultAccountingClassID)));         
            // TitleFull is required but never entered on this form.
            layout.Items.RemoveBy(nameof(TitleFull));
            return layout;
        }

        #endregion

        #region Model Properties
        /// <summary>
        /// AccountingItemID, uniqueidentifier, not null
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NextInSequence), IsRequired(), NiceName("Accounting Item"), Sortable, DataField(), DoNotEncode(), Hidden(), Disabled()]
        public virtual System.Guid AccountingItemID { get; set; }

        /// <summary>
        /// ParentAccountingItemID, uniqueidentifier, null
        /// </summary>
        [ForeignKey(typeof(AccountingItem), "Title", "ParentAccountingItemTitle", "Parent Accounting Item"), PicklistField(PicklistName = typeof(AccountingItemParentPickList), DynamicPropertyName = nameof(InvoiceLineItemType), Mode = PicklistMode.ForEdit), NiceName("Parent Accounting Item"), Sortable, DataField(), DoNotEncode()]
        public virtual System.Guid? ParentAccountingItemID { get; set; }

        /// <summary>
        /// ParentAccountingItemTitle
        /// </summary>
        [DataField(), Sortable, Searchable(), NiceName("Parent Accounting Item")]
        public string ParentAccountingItemTitle { get; set; }
        /// <summary>
        /// InvoiceLineItemType, nvarchar(50), not null
        /// </summary>
        [PicklistField(PicklistName = typeof(InvoiceLineItemTypeNoSystemPickList), Mode = PicklistMode.ForEdit), IsRequired(), NewValue(""), StringLength(50), NiceName("Invoice Line Item Type"), DataField(), DoNotEncode(), Searchable()]
        public virtual System.String InvoiceLineItemType { get; set; }

        /// <summary>
        /// DefaultAccountingClassID, uniqueidentifier, null
        /// </summary>
        [ForeignKey(typeof(AccountingClass), "Title", "DefaultAccountingClassTitle", "Default Accounting Class"), PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.ForEdit), NiceName("Default Accounting Class"), DataField(), DoNotEncode()]
        public virtual System.Guid? DefaultAccountingClassID { get; set; }

        /// <summary>
        /// DefaultAccountingClassTitle
        /// </summary>
        [DataField(), Sortable, Searchable(), NiceName("Default Accounting Class")]
        public string DefaultAccountingClassTitle { get; set; }
        /// <summary>
        /// Title, nvarchar(100), not null
        /// </summary>
        [UniqueValue, IsRequired(), NewValue(""), StringLength(100), NiceName("Title"), Sortable, DataField(), DoNotEncode(), Searchable()]
        public virtual System.String Title { get; set; }

        /// <summary>
        /// Description, nvarchar(1000), null
        /// </summary>
        [NewValue(""), IsTextArea(), StringLength(1000), NiceName("Description"), DataField(), DoNotEncode(), Searchable()]
        public virtual System.String Description { get; set; }

        /// <summary>
        /// IsSystem, bit, null
        /// </summary>
        [NewValue(false), NiceName("Is System"), DataField(), DoNotEncode(), BoolDisplay("Yes", "No", "unknown")]
        public virtual System.Boolean? IsSystem { get; set; }

        /// <summary>
        /// Default, bit, not null
        /// </summary>
        [NewValue(false), IsRequired(), NiceName("Default"), DataField(), DoNotEncode(), BoolDisplay("Yes", "No", "unknown")]
        public virtual System.Boolean Default { get; set; }

        /// <summary>
        /// Active, bit, not null
        /// </summary>
        [NewValue(true), IsRequired(), NiceName("Active"), DataField(), DoNotEncode(), BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public virtual System.Boolean Active { get; set; }

        /// <summary>
        /// Created, datetime, not null
        /// </summary>
        [NewValue(NewValue.SpecialValue.Now), IsRequired(), NiceName("Created"), Sortable, DataField(), DoNotEncode(), Disabled()]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy, uniqueidentifier, null
        /// </summary>
        [NiceName("Created By"), Sortable, DataField(), DoNotEncode(), Disabled()]
        public virtual System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modified, datetime, not null
        /// </summary>
        [NewValue(NewValue.SpecialValue.Now), IsRequired(), NiceName("Modified"), Sortable, DataField(), DoNotEncode(), Disabled()]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// ModifiedBy, uniqueidentifier, null
        /// </summary>
        [NiceName("Modified By"), Sortable, DataField(), DoNotEncode(), Disabled()]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// TitleFull, nvarchar(500), not null
        /// </summary>
        [NewValue(""), IsRequired(), StringLength(500), NiceName("Title Full"), Sortable, DataField(), DoNotEncode(), Searchable()]
        public virtual System.String TitleFull { get; set; }

        /// <summary>
        /// AccountingTitle, nvarchar(500), null
        /// </summary>
        [NewValue(""), StringLength(500), NiceName("Accounting Title"), Sortable, DataField(), DoNotEncode(), Searchable()]
        public virtual System.String AccountingTitle { get; set; }

		#endregion
		#region SubView States

        /// <summary>
        /// Reuses the base Grid state and rows come from GetByDefaultAccountingClassID. The match
        /// property ties these rows to the owning accounting class through
        /// DefaultAccountingClassID.
        /// </summary>
        public virtual StateConfiguration ForAccountingClass =>
            this.RunAdjustment(Grid)
            .AddState(c =>
            {
                c.Command = "FORACCOUNTINGCLASS";
                c.LayoutCommand = "FORACCOUNTINGCLASSFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(AccountingItem.App), "GetByDefaultAccountingClassID");
                c.OperatingOnTypeMatchPropertyName = nameof(DefaultAccountingClassID);
            });

        /// <summary>
        /// Adapts the base grid form for the accounting-class subview; its LayoutCommand must match
        /// the one set in ForAccountingClass.
        /// </summary>
        public virtual LayoutConfiguration ForAccountingClassForm =>
            this.RunAdjustment(GridForm)
                .AddLayout(c =>
                {
                    c.LayoutCommand = "FORACCOUNTINGCLASSFORM";
                    // Only grid items are changed; the lambda must return the grid, because
                    // ChangeBy uses its return value.
                    c.Items.ChangeBy(x => x is GridConfiguration,a =>
                    {
                        var gc = a as GridConfiguration;
                        // The list is fetched by default accounting class, so this column is
                        // dropped from the subview grid.
                        gc.ColumnSetup.RemoveBy("DefaultAccountingClassTitle");
                        // Delete in the context menu is redirected to the class-specific action
                        // and labelled Remove.
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForAccountingClass";
                            x.Title = "Remove";
                            return x;
                        });
                        gc.DoubleClickPropertyName = nameof(EditForAccountingClass);
                        // Adds a plain "Edit " entry for the class-specific edit. Because the
                        // ChangeBy below matches only the property name Edit, it relabels the
                        // original entry and leaves this new one alone.
                        gc.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForAccountingClass), Title = "Edit " });
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return gc;
                    });
                    c.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForAccountingClass));
                    // Falls back to the view's sort only when the inherited form brought none.
                    if (c.InitialSort == null)
                        AdjustGridSort(c);
                    
	                // The toolbar delete is redirected as well, so the context menu and the
	                // toolbar call the same DeleteForAccountingClass action.
	                c.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForAccountingClass));
                    c.Label = LabelConfiguration.TextOnly("Accounting Items");
                    // Some grid forms have no bottom toolbar, so it is checked for null before the
                    // Tree item is removed.
                    if (c.BottomToolbar != null)
                        c.BottomToolbar.RemoveBy("Tree");
                    c.FocusPropertyName = FirstFocusableField(c.Items);
                });
        /// <summary>
        /// The #with __view block reads Title from the surrounding view's data, which names the
        /// accounting class the item is being added to.
        /// </summary>
        [TemplateField()]
        public string NewForAccountingClassTemplate => "<div class='tw-info-header'>Add Accounting Item to Accounting Class <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// New state for the class subview; it keeps the base New behaviour and changes only the
        /// command names and the icon.
        /// </summary>
        public virtual StateConfiguration NewForAccountingClass =>
            this.RunAdjustment(New)
            .AddState(c =>
            {
                c.Command = "NEWFORACCOUNTINGCLASS";
                c.LayoutCommand = "NEWFORACCOUNTINGCLASSFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            });

        public virtual LayoutConfiguration NewForAccountingClassForm =>
            this.RunAdjustment(NewForm)
            .AddLayout(c =>
            {
                var m = new ParameterMap("AccountingItemTitle", "AccountingItemTitle");

                // Must match the LayoutCommand set in NewForAccountingClass.
                c.LayoutCommand = "NEWFORACCOUNTINGCLASSFORM";
                // The class is supplied by the surrounding view, so its picker is removed.
                c.Items.RemoveBy("DefaultAccountingClassID");
                c.Label.Text = "Add Accounting Item to Accounting Class";
                // Placed at index 0 so the class header appears above every field.
                c.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForAccountingClassTemplate)));
                // The bare ID field is wrapped in a labelled row-layout field set at 95% width;
                // the binding name AccountingItemID does not change.
                c.Items.ReplaceBy(x=>x.PropertyName == "AccountingItemID"
                , new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Accounting Item or create a new one..."),
                    Layout = FieldSetLayout.Row,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("AccountingItemID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                c.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                // Enter runs the same save-and-new command that replaced SaveNewAndContinue on the
                // line above.
                c.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                c.FocusPropertyName = FirstFocusableField(c.Items);
            });


        /// <summary>
        /// Opened by double-click and by the "Edit " context entry in ForAccountingClassForm.
        /// </summary>
        public virtual StateConfiguration EditForAccountingClass =>
            this.RunAdjustment(Edit)
            .AddState(c =>
            {
                c.Command = "EDITFORACCOUNTINGCLASS";
                c.LayoutCommand = "EDITFORACCOUNTINGCLASSFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
            });

        public virtual LayoutConfiguration EditForAccountingClassForm =>
            this.RunAdjustment(EditForm)
            .AddLayout(c =>
            {
                c.LayoutCommand = "EDITFORACCOUNTINGCLASSFORM";
                // Editing from inside a class should not move the item to another class, so the
                // class picker is removed; the first focusable field is then marked.
                c.Items.RemoveBy("DefaultAccountingClassID");
                MarkFirstFocusField(c.Items);
            });


        /// <summary>
        /// Keeps the base Delete behaviour under a new command name and the label Remove, which
        /// both redirected delete entries call.
        /// </summary>
        public virtual ActionConfiguration DeleteForAccountingClass =>
            this.RunAdjustment(Delete)
            .Then(a =>
            {
                a.Command = "DELETEFORACCOUNTINGCLASS";
                a.Label.Text = "Remove";
            });

        #region SubView Basics


        /// <summary>
        /// Columns with width 0 (the ID and foreign-key ID columns) carry data without showing;
        /// AdjustGridColumns then changes this list further.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new Galsanex.Common.Admin.Views.FastColumnList { { nameof(Title), 240 }, { nameof(AccountingItemID), 0 }, { nameof(ParentAccountingItemTitle), 120 }, { nameof(ParentAccountingItemID), 0 }, { nameof(InvoiceLineItemType), 120 }, { nameof(DefaultAccountingClassTitle), 120 }, { nameof(DefaultAccountingClassID), 0 }, { nameof(Description), 120 }, { nameof(IsSystem), 72 }, { nameof(Default), 63 }, { nameof(Active), 54 }, { nameof(TitleFull), 120 }, { nameof(AccountingTitle), 120 } };
        public override string GridLabelText => "Accounting Items";
        /// <summary>
        /// Rows are first sorted by Title, A to Z; ForAccountingClassForm uses this sort only when
        /// it has none of its own.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = nameof(Title), Direction = SortDirection.Ascending };
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var t = base.GridTopToolbar();
            // Places the Active status picklist right after the search box; its value is sent as a
            // number.
            t.InsertAfter((ToolbarItemConfiguration x) => x.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", Common.Admin.Views.PrimitiveType.BooleanAsNumber, "By Active Status", 120, false, true, false, true, "true"));
            return t;
        }


        public override string EditFormTitle => "Edit Accounting Item: {{" + nameof(Title) + "}}";
        /// <summary>
        /// Starts from the override items when they are set, otherwise from the adjusted new-form
        /// fields, then adds a tab strip holding the invoice line items of this item and the
        /// modifiable tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() { SubviewConfiguration.SimpleAsFit("Invoice Line Items",typeof(InvoiceLineItemView),"FORACCOUNTINGITEM"), GetModifiableTab(nameof(AccountingItemID)) } });
                return items;
            }
        }
        /// <summary>
        /// Begins with the new-form extras and adds the audit fields and the two title lookups,
        /// skipping any already there. With the current NewFormAdditionalDataFields the result is
        /// AccountingItemID, Created, CreatedBy, Modified, ModifiedBy, ParentAccountingItemTitle,
        /// DefaultAccountingClassTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var additionalItems = NewFormAdditionalDataFields;
				// Copied into a list so that entries can be appended; the result is returned as a
				// new array.
				var rtn = additionalItems.ToList();

				if (!rtn.Contains("Created"))
					rtn.Add("Created");

				if (!rtn.Contains("CreatedBy"))
					rtn.Add("CreatedBy");

                if (!rtn.Contains("Modified"))
					rtn.Add("Modified");

				if (!rtn.Contains("ModifiedBy"))
					rtn.Add("ModifiedBy");

				if (!rtn.Contains(nameof(ParentAccountingItemTitle)))
					rtn.Add(nameof(ParentAccountingItemTitle));
				if (!rtn.Contains(nameof(DefaultAccountingClassTitle)))
					rtn.Add(nameof(DefaultAccountingClassTitle));

				additionalItems = rtn.ToArray();

				return additionalItems;
			}
		}
        public override string NewFormTitle => "Add Accounting Item";
        /// <summary>
        /// Base field order for both the new and edit forms; AdjustNewForm and AdjustEditForm
        /// reorder and remove fields from it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(nameof(ParentAccountingItemID)), FieldConfiguration.Auto(nameof(InvoiceLineItemType)), FieldConfiguration.Auto(nameof(DefaultAccountingClassID)), FieldConfiguration.Auto(nameof(Title)), FieldConfiguration.Auto(nameof(Description)), FieldConfiguration.Auto(nameof(IsSystem)), FieldConfiguration.Auto(nameof(Default)), FieldConfiguration.Auto(nameof(Active)), FieldConfiguration.Auto(nameof(TitleFull)), FieldConfiguration.Auto(nameof(AccountingTitle)) };
        /// <summary>
        /// The key travels with the new form as a data field even though it has no visible field of
        /// its own.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(AccountingItemID) };

        #endregion
        #endregion

	}
}

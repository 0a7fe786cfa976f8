/*
 * Configures the admin screens for import logs on top of CrudViewBaseSimple, keyed by a Guid. The
 * attributed properties describe each field. The overrides shape the main grid, the add form and
 * the edit form, and the edit form is rebuilt to show a summary header, a line-items subview and
 * an exceptions link. Two relationship blocks repeat one pattern to show import logs under a
 * single import type or a single user. In that pattern a state and its layout are paired by equal
 * LayoutCommand strings, and toolbar buttons, context-menu entries and double-click point at
 * sibling properties by name. Renaming any of those properties means updating every string that
 * names it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    // 2020.1.11.11
	public class ImportLogView: Galsanex.Common.Admin.Views.CrudViewBaseSimple<ImportLog, ImportLog.Full, ImportLog.App, Galsanex.Platform.Application.Data.tw_ImportLog, Guid>
    {
/*CUSTOM memberdevelopment*/
        #region memberdevelopment

        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ViewExceptions
            {
            // Builds a link to ImportLogLineItemActionView under the IMPORTLOGEXCEPTIONS command.
            // A row must be selected, and the first row is selected automatically. AdjustEditForm
            // puts this link on the edit toolbar by the string "ViewExceptions", so that string
            // must follow any rename of this property.
            get
                {
                var cfg = new Galsanex.Common.Admin.Views.ViewLinkConfiguration()
                    {
                    ViewName = typeof(ImportLogLineItemActionView),
                    Command = "IMPORTLOGEXCEPTIONS",
                    Label = LabelConfiguration.TextAndIcon("View Exceptions", "tw-icon-advanced"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                    };

                return cfg;
                }
            }
        #endregion
	// memberdevelopment

/*CUSTOM gridsort*/
        #region gridsort
        public override string GridInitialSortProperty
            {
            get
                {
                // The grid opens sorted by ImportedOn, and GridInitialSortDirection below makes
                // that newest first. GridInitialSort further down names ImportTypeTitle ascending,
                // so any change to the opening order should look at both overrides.
                return "ImportedOn";
                }
            }

        public override SortDirection GridInitialSortDirection
            {
            get
                {
                return SortDirection.Descending;
                }
            }
        #endregion
	// gridsort

/*CUSTOM gridroute*/
        #region gridroute
        public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns(List<Galsanex.Common.Admin.Views.GridColumnConfiguration> Columns)
            {
            // Strips the OriginalData column from whatever column list comes in. The binary
            // payload is still listed in GridColumns with width 120, so this removal is what keeps
            // it off the grid along this path.
            return Columns.RemoveBy("OriginalData");
            }

        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustGridForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
            {
            // Takes the New button off the main grid's top toolbar. The layout is changed in place
            // and then returned.
            layout.TopToolbar.RemoveBy("New");

            return layout;
            }
        #endregion
	// gridroute

/*CUSTOM editroute*/
        #region editroute
        public override Galsanex.Common.Admin.Views.MethodConfiguration EditMethodConfiguration
            {
            get
                {
                // The edit state loads its record through ImportLog.App.GetFull. Because the
                // method is named by string, that name must stay in step with the App type.
                return Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(ImportLog.App), "GetFull");
                }
            }

        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
            {
            // Hide the cols we don't want but be able to get their data
            layout.DataFields.Add("UserTitle");
            layout.DataFields.Add("ImportTypeTitle");

            // Assigning a new list discards every item the layout arrived with, so the edit form
            // shows only the header template and the line-items subview. The {{...}} placeholders
            // read values by property name, which is why UserTitle and ImportTypeTitle are added
            // as data fields just above.
            layout.Items = new List<LayoutFieldConfiguration>()
                {
                FieldConfiguration.TemplateField("<h3>Imported: {{ImportTypeTitle}}</h3><br />Imported on {{ImportedOn}} by {{UserTitle}}<br/>Filename: {{Filename}}<br />"),
                SubviewConfiguration.Simple("Import Line Items", typeof(ImportLogLineItemView),"FORIMPORTLOG")
                };

            // The toolbar is replaced whole, so only the ViewExceptions link and Close remain and
            // the edit form offers no save or delete button.
            layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("ViewExceptions"), ToolbarItemConfiguration.Action("Close") };
            return layout;
            }
        #endregion
	// editroute

/*CUSTOM fields*/
        #region fields
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Import Log")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden, Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid ImportLogID { get; set; }

		/// <summary>
		/// Foreign key to ImportType. The attribute ties this Guid to ImportType's Title and names
		/// ImportTypeTitle as the property that holds that text. The grid columns and the edit
		/// header show that text instead of the Guid.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ImportType.ImportTypePickList), Mode = PicklistMode.Select)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ImportType), "Title", "ImportTypeTitle", "Import Type")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Import Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ImportTypeID { get; set; }

		/// <summary>
		/// Display text for the import type. Unlike the stored fields it is not virtual and not
		/// required, and it is searchable where the Guid is not.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Import Type")]
		public string ImportTypeTitle { get; set; }

		/// <summary>
		/// Foreign key to User, resolved through UserName into UserTitle, in the same way
		/// ImportTypeID resolves into ImportTypeTitle.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Select)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("User")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid UserID { get; set; }

		/// <summary>
		/// Display text for the user. The edit header prints it as "by {{UserTitle}}", and the
		/// ForUserForm grid drops it as a column.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("User")]
		public string UserTitle { get; set; }

		/// <summary>
		/// A required date shown without its time part. It drives the opening sort in
		/// GridInitialSortProperty.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Imported On")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		public virtual System.DateTime ImportedOn { get; set; }

		/// <summary>
		/// Raw imported content held as a LINQ to SQL Binary. It is required and appears on the add
		/// form, but AdjustGridColumns removes it from the grid.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Original Data")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Data.Linq.Binary OriginalData { get; set; }

		/// <summary>
		/// Capped at 255 characters and searchable. The edit header template prints it after
		/// "Filename:".
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Filename")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.StringLength(255)]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public virtual string Filename { get; set; }

		/// <summary>
		/// Set to the current time on a new record and disabled for editing; Modified below follows
		/// the same rule.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable, so a record may carry no creator. It is not on the add form but is added to
		/// the edit form's data fields by EditFormAdditionalDataFields.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }

		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }
		
		/// <summary>
		/// Nullable like CreatedBy, and likewise added only as an edit data field.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }


        #endregion
	// fields

        // relationship views
/*CUSTOM relationship_ImportTypeView*/
        #region relationship_ImportTypeView
        public virtual Galsanex.Common.Admin.Views.StateConfiguration ForImportType
            {
            // Grid state for listing import logs under one import type. Rows come from
            // ImportLog.App.GetByImportTypeID, and ImportTypeID is the property matched against
            // the type being viewed. Both this state and ForImportTypeForm carry
            // FORIMPORTTYPEFORM, and the two strings must stay equal.
            get
                {
                var tempConfig = RunAdjustment(Grid);
                tempConfig.Command = "FORIMPORTTYPE";
                tempConfig.LayoutCommand = "FORIMPORTTYPEFORM";
                tempConfig.Method = MethodConfiguration.MethodInvoke(typeof(ImportLog.App), "GetByImportTypeID");
                tempConfig.OperatingOnTypeMatchPropertyName = "ImportTypeID";
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForImportTypeForm
            {
            get
                {
                var tempConfig = RunAdjustment(GridForm);
                tempConfig.LayoutCommand = "FORIMPORTTYPEFORM";
                // Reworks each GridConfiguration item. The ImportTypeTitle column is dropped, and
                // Delete becomes DeleteForImportType titled Remove. An EditForImportType entry is
                // then inserted after Edit, and the original Edit entry is retitled. The retitle
                // matches on PropertyName "Edit" only, so the inserted entry keeps its own title.
                // For example, a menu of Edit then Delete ends as the retitled Edit, the new
                // EditForImportType entry, then Remove.
                tempConfig.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ImportTypeTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                        x.PropertyName = "DeleteForImportType";
                        x.Title = "Remove";
                        return x;
                        });
                    // Double-click opens EditForImportType. This string and the menu strings name
                    // sibling properties, so they must be renamed together with those properties.
                    grid.DoubleClickPropertyName = "EditForImportType";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForImportType", Title = "Edit "});

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                        x.Title = "Edit Relationship to ";
                        return x;
                        });

                    return grid;
                    });
                // The toolbar's New and Delete buttons are redirected by name to NewForImportType
                // and DeleteForImportType.
                tempConfig.TopToolbar.ChangePropertyName("New", "NewForImportType");
                // Only a layout that has no initial sort yet gets the view's default sort, applied
                // by AdjustGridSort.
                if (tempConfig.InitialSort == null)
                    AdjustGridSort(tempConfig);
                tempConfig.TopToolbar.ChangePropertyName("Delete", "DeleteForImportType");
                tempConfig.Label = LabelConfiguration.TextOnly("Import Logs");
                // BottomToolbar may be null, hence the check before the Tree button is removed.
                if (tempConfig.BottomToolbar != null)
                    tempConfig.BottomToolbar.RemoveBy("Tree");
                // Focus is computed last so that it reflects the item list after every change
                // above.
                tempConfig.FocusPropertyName = FirstFocusableField(tempConfig.Items);
                return tempConfig;
                }
            }

        [TemplateField]
        public string NewForImportTypeTemplate
            {
            get
                {
                // Header for the add-under-import-type form. The mustache-style block reads Title
                // from the __view object, while the user version further down reads UserName
                // instead.
                return
                    "<div class='tw-info-header'>" +
                        "Add Import Log to Import Type <b>{{#with __view}}{{Title}}{{/with}}</b>" +
                    "</div>";
                }
            }

        public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForImportType
            {
            get
                {
                // Add state under an import type. It is paired with NewForImportTypeForm by
                // NEWFORIMPORTTYPEFORM, and its label is icon-only because the text is null.
                var tempConfig = RunAdjustment(New);
                tempConfig.Command = "NEWFORIMPORTTYPE";
                tempConfig.LayoutCommand = "NEWFORIMPORTTYPEFORM";
                tempConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForImportTypeForm
            {
            get
                {
                // Adapts the standard add form for use under an import type. The ImportTypeID
                // field is removed, the header template is inserted at position 0, and the
                // ImportLogID field is wrapped in a fit-layout field set sized Anchor95.
                var tempConfig = RunAdjustment(NewForm);
                var guidMap = new ParameterMap("ImportLogTitle", "ImportLogTitle");

                tempConfig.LayoutCommand = "NEWFORIMPORTTYPEFORM";
                tempConfig.Items.RemoveBy("ImportTypeID");
                tempConfig.Label.Text = "Add Import Log to Import Type";
                tempConfig.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForImportTypeTemplate"));
                tempConfig.Items.ReplaceBy(x => x.PropertyName == nameof(ImportLogID), new FieldSetConfiguration
                    {
                    Label = LabelConfiguration.TextOnly("Find an existing Import Log or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>
                        {
                        FieldConfiguration.Auto(nameof(ImportLogID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // The save-and-continue button becomes SaveNewAndNew, and the Enter key is bound
                // to that same action.
                tempConfig.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                tempConfig.TopToolbar.SetEnter("SaveNewAndNew");
                tempConfig.FocusPropertyName = FirstFocusableField(tempConfig.Items);
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForImportType
            {
            get
                {
                // Edit state under an import type, paired with EditForImportTypeForm by
                // EDITFORIMPORTTYPEFORM.
                var tempConfig = RunAdjustment(Edit);
                tempConfig.Command = "EDITFORIMPORTTYPE";
                tempConfig.LayoutCommand = "EDITFORIMPORTTYPEFORM";
                tempConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForImportTypeForm
            {
            get
                {
                // The edit layout drops the ImportTypeID field. Here focus is set by
                // MarkFirstFocusField on the item list, not by assigning FocusPropertyName as the
                // grid and add forms do.
                var tempConfig = RunAdjustment(EditForm);
                tempConfig.LayoutCommand = "EDITFORIMPORTTYPEFORM";
                tempConfig.Items.RemoveBy("ImportTypeID");
                MarkFirstFocusField(tempConfig.Items);
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForImportType
            {
            get
                {
                // The delete action under an import type is sent as DELETEFORIMPORTTYPE and
                // labelled Remove, matching the context-menu title set in ForImportTypeForm.
                var tempConfig = RunAdjustment(Delete);
                tempConfig.Command = "DELETEFORIMPORTTYPE";
                tempConfig.Label.Text = "Remove";

                return tempConfig;
                }
            }
        #endregion
	// relationship_ImportTypeView

        // relationship views
/*CUSTOM relationship_UserView*/
        #region relationship_UserView
        public virtual Galsanex.Common.Admin.Views.StateConfiguration ForUser
            {
            get
                {
                // Same pattern as ForImportType, but keyed on UserID. Rows come from GetByUserID,
                // and FORUSERFORM pairs this state with ForUserForm.
                var tempConfig = RunAdjustment(Grid);
                tempConfig.Command = "FORUSER";
                tempConfig.LayoutCommand = "FORUSERFORM";
                tempConfig.Method = MethodConfiguration.MethodInvoke(typeof(ImportLog.App), "GetByUserID");
                tempConfig.OperatingOnTypeMatchPropertyName = "UserID";
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForUserForm
            {
            get
                {
                var tempConfig = RunAdjustment(GridForm);
                tempConfig.LayoutCommand = "FORUSERFORM";
                // Same grid rework as the import-type form, except that UserTitle is the dropped
                // column and the menu and double-click point at EditForUser and DeleteForUser.
                tempConfig.Items.ChangeBy( a => a is GridConfiguration, a =>
                    {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("UserTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                        x.PropertyName = "DeleteForUser";
                        x.Title = "Remove";
                        return x;
                        });
                    grid.DoubleClickPropertyName = "EditForUser";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForUser", Title = "Edit "});

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                        x.Title = "Edit Relationship to ";
                        return x;
                        });

                    return grid;
                    });
                // Toolbar New and Delete are redirected to NewForUser and DeleteForUser, the
                // property names of this block.
                tempConfig.TopToolbar.ChangePropertyName("New", "NewForUser");
                if (tempConfig.InitialSort == null)
                    AdjustGridSort(tempConfig);
                tempConfig.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                tempConfig.Label = LabelConfiguration.TextOnly("Import Logs");
                if (tempConfig.BottomToolbar != null)
                    tempConfig.BottomToolbar.RemoveBy("Tree");
                tempConfig.FocusPropertyName = FirstFocusableField(tempConfig.Items);
                return tempConfig;
                }
            }

        [TemplateField]
        public string NewForUserTemplate
            {
            get
                {
                // Header for adding under a user. It reads UserName from __view instead of Title.
                return
                    "<div class='tw-info-header'>" +
                        "Add Import Log to User <b>{{#with __view}}{{UserName}}{{/with}}</b>" +
                    "</div>";
                }
            }

        public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForUser
            {
            get
                {
                // Add state under a user, paired with NewForUserForm by NEWFORUSERFORM.
                var tempConfig = RunAdjustment(New);
                tempConfig.Command = "NEWFORUSER";
                tempConfig.LayoutCommand = "NEWFORUSERFORM";
                tempConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForUserForm
            {
            get
                {
                // Same form changes as NewForImportTypeForm, except that the UserID field is
                // removed instead of ImportTypeID.
                var tempConfig = RunAdjustment(NewForm);
                var guidMap = new ParameterMap("ImportLogTitle", "ImportLogTitle");

                tempConfig.LayoutCommand = "NEWFORUSERFORM";
                tempConfig.Items.RemoveBy("UserID");
                tempConfig.Label.Text = "Add Import Log to User";
                tempConfig.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
                tempConfig.Items.ReplaceBy(x => x.PropertyName == nameof(ImportLogID), new FieldSetConfiguration
                    {
                    Label = LabelConfiguration.TextOnly("Find an existing Import Log or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>
                        {
                        FieldConfiguration.Auto(nameof(ImportLogID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                tempConfig.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                tempConfig.TopToolbar.SetEnter("SaveNewAndNew");
                tempConfig.FocusPropertyName = FirstFocusableField(tempConfig.Items);
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForUser
            {
            get
                {
                // Edit state under a user, paired with EditForUserForm by EDITFORUSERFORM.
                var tempConfig = RunAdjustment(Edit);
                tempConfig.Command = "EDITFORUSER";
                tempConfig.LayoutCommand = "EDITFORUSERFORM";
                tempConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForUserForm
            {
            get
                {
                // The edit layout under a user drops the UserID field and marks its first focus
                // field.
                var tempConfig = RunAdjustment(EditForm);
                tempConfig.LayoutCommand = "EDITFORUSERFORM";
                tempConfig.Items.RemoveBy("UserID");
                MarkFirstFocusField(tempConfig.Items);
                return tempConfig;
                }
            }

        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForUser
            {
            get
                {
                // Delete under a user is sent as DELETEFORUSER and labelled Remove.
                var tempConfig = RunAdjustment(Delete);
                tempConfig.Command = "DELETEFORUSER";
                tempConfig.Label.Text = "Remove";

                return tempConfig;
                }
            }
        #endregion
	// relationship_UserView

/*CUSTOM gridcols*/
        #region gridcols
        public override List<GridColumnConfiguration> GridColumns
            {
            get
                {
                // Lists the grid columns in order with their widths. The key and the two
                // foreign-key Guids get 0, and each other column gets 120. OriginalData appears
                // here, but AdjustGridColumns takes it out.
                var fcl = new FastColumnList();
                fcl.Add("ImportLogID", 0);
				fcl.Add("ImportTypeTitle", 120);
				fcl.Add("ImportTypeID", 0);
				fcl.Add("UserTitle", 120);
				fcl.Add("UserID", 0);
				fcl.Add("ImportedOn", 120);
				fcl.Add("OriginalData", 120);
				fcl.Add("Filename", 120);
            
                return fcl;
                }
            }
        #endregion
	// gridcols

/*CUSTOM gridlabel*/
        #region gridlabel
        public override string GridLabelText
            {
            get
                {
                // Caption used for the main grid; the relationship forms set the same text on
                // their own labels.
                return "Import Logs";
                }
            }
        #endregion
	// gridlabel

/*CUSTOM gridinit*/
        #region gridinit
        public override SortBy GridInitialSort
            {
            get
                {
                // Initial sort by import type title, A to Z. It differs from the ImportedOn
                // setting in GridInitialSortProperty.
                return new SortBy
                    {
                    PropertyName = "ImportTypeTitle",
                    Direction = SortDirection.Ascending
                    };
                }
            }
        #endregion
	// gridinit

/*CUSTOM inherits*/
        #region inherits
        #endregion


/*CUSTOM editformlabel*/
        #region editformlabel
        public override string EditFormTitle
            {
            get
                {
                // Title for the edit form, paired with NewFormTitle below.
                return "Edit Import Log";
                }
            }
        #endregion
	// editformlabel

/*CUSTOM editformfields*/
        #region editformfields
        public override List<LayoutFieldConfiguration> EditFormFields
            {
            get
                {
                // Edit fields start from the add form's items. Those come from
                // OverrideNewFormItems when it is set, and otherwise from AdjustNewFormItems over
                // NewFormFields, so both forms share the same base fields. A tab holding the line
                // items, the column maps and the modifiable tab for ImportLogID is then appended.
                var items = this.OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
                items.AddRange(new List<LayoutFieldConfiguration>
                    {
                    new TabConfiguration
						{
						// Both subviews in the tab use the FORIMPORTLOG command, so their names
						// must match what ImportLogLineItemView and ImportColumnMapView accept.
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration> {
							SubviewConfiguration.SimpleAsFit("Import Log Line Items", typeof(ImportLogLineItemView), "FORIMPORTLOG"),
                            SubviewConfiguration.SimpleAsFit("Import Column Maps", typeof(ImportColumnMapView), "FORIMPORTLOG"),
							GetModifiableTab("ImportLogID")
							}
						}
					});


                return items;
                }
            }
        #endregion
	// editformfields

/*CUSTOM editformfdf*/
        #region editformfdf
        public override string[] EditFormAdditionalDataFields
            {
            get
                {
                // Extends the add form's data fields, adding each audit and title field only if it
                // is absent. For example, {"ImportLogID"} becomes ImportLogID, Created, CreatedBy,
                // Modified, ModifiedBy, ImportTypeTitle, UserTitle, which is seven entries with no
                // duplicates.
                var t = NewFormAdditionalDataFields;

                var l = t.ToList();
				if (!l.Contains("Created")) l.Add("Created");
				if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
				if (!l.Contains("Modified")) l.Add("Modified");
				if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("ImportTypeTitle")) l.Add("ImportTypeTitle");
                if (!l.Contains("UserTitle")) l.Add("UserTitle");
                
                t = l.ToArray();
                return t;
                }
            }
        #endregion
	// editformfdf

/*CUSTOM addformlabel*/
        #region addformlabel
        public override string NewFormTitle
            {
            get
                {
                // Title for the add form; the relationship add forms overwrite their label text.
                return "Add Import Log";
                }
            }
        #endregion
	// addformlabel

/*CUSTOM addformfields*/
        #region addformfields
        public override List<LayoutFieldConfiguration> NewFormFields
            {
            get
                {
                // The five editable fields of a new import log. ImportLogID is absent because it
                // gets a new Guid and travels as a data field.
                return new List<LayoutFieldConfiguration>
                    {
                    FieldConfiguration.Auto("ImportTypeID"),
				FieldConfiguration.Auto("UserID"),
				FieldConfiguration.Auto("ImportedOn"),
				FieldConfiguration.Auto("OriginalData"),
				FieldConfiguration.Auto("Filename")
                    };
                }
            }
        #endregion
	// addformfields

/*CUSTOM addformfdf*/
        #region addformfdf
        public override string[] NewFormAdditionalDataFields
            {
            get
                {
                // The key is sent as a data field instead of a visible field.
                // EditFormAdditionalDataFields builds on this array.
                return new []{"ImportLogID"};
                }
            }
        #endregion
	// addformfdf

    }
}

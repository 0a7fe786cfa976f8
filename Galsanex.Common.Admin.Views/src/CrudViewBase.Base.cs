using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// The base for a view that provides common border editing capabilities.
    /// <typeparam name="T">The data reporesentation of this object. This type must 
    /// inherit the IGalsanexLinqObject interface.</typeparam>
    /// <typeparam name="Tapplogic">The application logic type, used in states for grids 
    /// and tree as a shortcut.</typeparam>
    /// </summary>
    public abstract class CrudViewBase<T, TFull, Tapplogic, Tdata> : ViewConfiguration, ICrudViewBase
        where T : GalsanexLinqObject<T, Tdata>
        where TFull : class, IGalsanexLinqObject
        where Tapplogic : class
        where Tdata : class
    {
        //Used in tree nodes for setting when the data in refreshed...
        private const string _REFRESH_PROPERTY_NAME = "RefreshPropertyName";
        //...This one is used to mark refreshable keys
        private const string _REFRESH_PREFIX        = "REFRESH_";
        //...These view types are used for stardand buttons that can be added by 
        //...the CrudViewBase layouts (view history and object permission).
        private const string _HistoryViewTypeName          = "Galsanex.Platform.Application.Views.HistoryLogView, Galsanex.Platform.Application";
        private const string _ObjectPermissionViewTypeName = "Galsanex.Platform.Application.Views.ObjectPermissionView, Galsanex.Platform.Application";


        #region Grid Properties and methods

        /// <summary>
        /// This is the base columns for the Grid
        /// </summary>
        public abstract List<GridColumnConfiguration> GridColumns { get; }

        /// <summary>
        /// Gets the default text used in the grid layout when not overridden. The grid 
        /// label uses the OverrideGridFormTitle as it's first option.
        /// </summary>
        public abstract string GridLabelText { get; }

        /// <summary>
        /// Gets the base sort for the grid if one is needed. It can 
        /// also be changed by setting the GridInitialSortProperty when the purpose is 
        /// to change just the sort property.
        /// </summary>
        public abstract SortBy GridInitialSort { get; }

        /// <summary>
        /// Gets the base fields for the Edit Form layout
        /// </summary>
        public abstract List<LayoutFieldConfiguration> EditFormFields { get; }

        /// <summary>
        /// Gets the base title to be used on the form layout when not overridden by 
        /// OverrideEditFormTitle. 
        /// </summary>
        public abstract string EditFormTitle { get; }

        /// <summary>
        /// Gets the Method configuration used for editing data on the edit form.
        /// </summary>
        public abstract MethodConfiguration EditMethodConfiguration { get; }

        /// <summary>
        /// Gets the state configuration for editing an record.
        /// </summary>
        public abstract StateConfiguration Edit { get; }

        /// <summary>
        /// Gets the base fields for the New Form layout
        /// </summary>
        public abstract List<LayoutFieldConfiguration> NewFormFields { get; }

        /// <summary>
        /// Gets the base title to be used on the form layout when not overridden by 
        /// OverrideNewFormTitle
        /// </summary>
        public abstract string NewFormTitle { get; }

        /// <summary>
        /// Gets the Send method configuration used for saving data on the edit layout. This method 
        /// is called when a record is being updated.
        /// </summary>
        /// <returns></returns>
        public abstract MethodConfiguration SaveMethodConfiguration { get; }

        /// <summary>
        /// Gets the Send method configuration used for saving data on any new start  
        /// form layout. This method is called when a record is being created.
        /// </summary>
        /// <returns></returns>
        public abstract MethodConfiguration SaveNewMethodConfiguration { get; }

        /// <summary>
        /// Gets the standard action configuration for saving data. This action will us the SaveMethodConfiguration when the 
        /// parent form has been opened using an EDIT command.
        /// </summary>
        public abstract ActionConfiguration Save { get; }

        /// <summary>
        /// Gets the delete method configruation.
        /// </summary>
        public abstract MethodConfiguration DeleteMethodConfiguration { get; }

        /// <summary>
        /// Gets the standard button confiuration for the delete action
        /// </summary>
        public abstract ActionConfiguration Delete { get; }
        
        /// <summary>
        /// Gets a ViewLinkConfiguration for viewing modification data for this record
        /// </summary>
        public abstract ViewLinkConfiguration ViewModificationData { get; }
        #endregion

        #region Grid
        /// <summary>
        /// Setting this property allows you to completely override the columns which are used to 
        /// build the grid. This happens after the GridColumns property is injested. So this will 
        /// overload it.
        /// </summary>
        public virtual List<GridColumnConfiguration> OverrideGridColumns { get { return null; } }

        /// <summary>
        /// A convinience for just changing or augmenting the data fields that are used for the 
        /// grid form. This is useful when there is a column set that is dynamic (is based on 
        /// the data call result which has extra columns that need to be a part of the grids 
        /// data fields). You can also change them in the AdjustGridColumns method.
        /// </summary>
        public virtual List<string> OverrideGridDataFields { get { return null; } }

        /// <summary>
        /// Setting this property allows you to override the grid label used on the form.
        /// </summary>
        public virtual string OverrideGridFormTitle { get { return null; } }

        /// <summary>
        /// The method used to fetch the grid data. By default, the static Search method of the application logic type.
        /// </summary>
        public virtual MethodConfiguration GridMethodConfiguration { get { return MethodConfiguration.MethodInvoke(this.GetAppLogicMethod("Search", new Type[1] { typeof(QueryModifier) })); } }

        /// <summary>
        /// This label is placed on the top of the form. It is distinct from the 
        /// label set from the GridLabelText property.
        /// </summary>
        public virtual LabelConfiguration GridLabel { get { return LabelConfiguration.TextOnly(this.OverrideGridFormTitle ?? this.GridLabelText ?? ""); } }

        /// <summary>
        /// Return the GridStateConfiguration as the state for the grid.
        /// </summary>
        public virtual StateConfiguration Grid {
            get {
                return new StateConfiguration() {
                    PropertyName          = "Grid",
                    Command               = "GRID",
                    LayoutCommand         = "GRIDFORM",
                    Method                = GridMethodConfiguration,
                    OperatingOnTypes      = new List<Type>() { typeof(T) },
                    Mask                  = "Loading...",
                    Label                 = GridLabel,
                    SecureWith            = this.GetSecureWith("VIEW")
                };
            }
        }

        /// <summary>
        /// Change how many items are on a grid when it's first shown.
        /// </summary>
        public virtual int GridDefaultPageSize { get { return 25; } }

        /// <summary>
        /// Change the property for the property that is fired on a double-click.
        /// </summary>
        public virtual string GridDoubleClickPropertyName { get { return "Edit"; } }

        /// <summary>
        /// Allows you to set the initial sort direction that is used when no 
        /// sort is set yet. This WILL override the GridSort direction with the 
        /// supplied value.
        /// </summary>
        public virtual SortDirection GridInitialSortDirection { get { return SortDirection.NoSort; } }

        /// <summary>
        /// One way to set the starting sort is either to set the GridInitialSort propery which 
        /// will override the sort completely -or- only override the sort field itself by setting 
        /// the GridInitialSortProperty. This allows you to just change the field.
        /// </summary>
        public virtual string GridInitialSortProperty { get { return null; } }

        /// <summary>
        /// A member that allows you to adjust, add to or remove from the grid 
        /// columns list in subclasses.
        /// </summary>
        /// <param name="Columns">The of default grid columns</param>
        /// <returns></returns>
        public virtual List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) { return Columns; }

        /// <summary>
        /// A member that allows you to adjust, add to or remove from the 
        /// grid data fields set up through AdjustGridColumns method by returning a 
        /// new set
        /// </summary>
        /// <param name="DataFields"></param>
        /// <returns></returns>
        public virtual List<string> AdjustGridDataFields(List<string> DataFields) { return DataFields; }

        /// <summary>
        /// The default toolbar builder, returns a new Add,Edit,Delete, Search and Filter items. You 
        /// can override this method to build up your own toolbar for the View.
        /// </summary>
        /// <returns></returns>
        public virtual List<ToolbarItemConfiguration> GridTopToolbar()
        {
            return new List<ToolbarItemConfiguration>() { 
                    ToolbarItemConfiguration.Action("New").WithCtrlKey("I"),
                    ToolbarItemConfiguration.Action("Edit").WithCtrlKey("E"),
                    ToolbarItemConfiguration.Action("Delete").WithCtrlKey("D"),
                    ToolbarItemConfiguration.Search, 
                    ToolbarItemConfiguration.Filters(typeof(T)) 
            };
        }

        /// <summary>
        /// Sets the initial pagesize value to be used for the grid. By default, this is set to 10.
        /// </summary>
        public virtual int GridInitialPageSize { get { return 10; } }

        /// <summary>
        /// Override this to provide an anchor (href) string to a help link for this form. If this method
        /// does not return a non-null value then the system will try to connect to a help topic that matches
        /// the view name and command
        /// </summary>
        /// <returns></returns>
        public virtual string GridHelpLink { get { return null; } }

        /// <summary>
        /// The layout for the Grid. Returns a GridFormLayout.
        /// </summary>
        public virtual LayoutConfiguration GridForm {
            get {
                LayoutConfiguration Layout = this.OverrideGridForm();
                if (Layout != null) return Layout;

                // An override replaces both the columns and the adjust step. Otherwise, null base
                // columns become an empty list before adjustment.
                List<GridColumnConfiguration> _columns = (this.OverrideGridColumns ?? this.AdjustGridColumns(this.GridColumns ?? new List<GridColumnConfiguration>()));
                // Data fields are taken from all columns, including zero-width ones. Only
                // afterwards are the visible columns filtered, so hidden columns still load data.
                List<string> _dataFields      = (this.OverrideGridDataFields ?? this.AdjustGridDataFields(this.GetGridDataFields(_columns) ?? new List<string>()));
                _columns                      = this.GetGridColumns(_columns);

                List<ToolbarItemConfiguration> Bottom = new List<ToolbarItemConfiguration>() { new PagingConfiguration() { UsePaging = true, InitialPageSize = this.GridDefaultPageSize } };
                List<ToolbarItemConfiguration> Top    = this.GridTopToolbar();

                // Set up the help button
                string Url = this.GridHelpLink;
                // The automatic help action is added only when no explicit help link is set. An
                // explicit link is not added to the grid toolbar.
                if(string.IsNullOrEmpty(Url)) {
                    ToolbarItemConfiguration Help = this.MakeHelpToolbarAction("GRIDFORM");
                    if (Help != null) Top.Add(Help);
                }

                // GridInitialSortProperty and GridInitialSortDirection override parts of the base
                // sort. NoSort means the direction is left unchanged.
                SortBy Sort = this.GridInitialSort ?? new SortBy();
                if (this.GridInitialSortProperty != null) Sort.PropertyName = this.GridInitialSortProperty;
                if (this.GridInitialSortDirection != SortDirection.NoSort) Sort.Direction= this.GridInitialSortDirection;

                var ContextMenu = new List<ContextMenuConfiguration>() { 
                    new ContextMenuConfiguration() {
                        PropertyName = "Edit",
                        Title        = "Edit",
                        IconClass    = "tw-icon-edit"
                    },
                    new ContextMenuConfiguration() {
                        PropertyName = "Delete",
                        Title        = "Delete",
                        IconClass    = "tw-icon-delete"
                    }
                };
                var GridForm = new FormConfiguration {
                    PropertyName            = "GridForm",
                    DataFields              = _dataFields,
                    LayoutCommand           = "GRIDFORM",
                    ListenForDataChanges    = true,
                    IgnoreDirty       = true,
                    InitialSort             = Sort,
                    Size                    = SizeConfiguration.Box(1200, 800),
                    TopToolbar              = Top, 
                    PanelLayout             = "fit",
                    Label                   = this.GridLabel,
                    Items                   = new List<LayoutFieldConfiguration>() { new GridConfiguration() { 
                        ColumnSetup             = _columns,
                        DoubleClickPropertyName = this.GridDoubleClickPropertyName,
                        ContextMenu             = ContextMenu
                    } },
                    BottomToolbar           = Bottom
                };

                
                // AdjustGridForm sees the fully built form. OverrideGridForm bypasses it.
                return this.AdjustGridForm(GridForm);
            }
        }

        /// <summary>
        /// Override this to completely override the grid form layout
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration OverrideGridForm() { return null; }

        /// <summary>
        /// Override this property to explicitly hide the grid tree button so the 
        /// grid icon is removed from the "view tree" button on the top of the 
        /// grid form.
        /// </summary>
        public virtual bool HideGridTreeButton { get { return false; } }

        /// <summary>
        /// Override this method to make last static adjustments to the  
        /// grid form.
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        public virtual LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) { return layout; }

        #endregion

        #region Edit Form
        /// <summary>
        /// Overrides the base datafield property. If this method does not return null then the data fields from this 
        /// list of fields supercede what is so-called automatically in the base (or subclass overrides) 
        /// AdjustEditFormDataFields method.
        /// </summary>
        public virtual List<string> OverrideEditFormDataFields { get { return null; } }

        /// <summary>
        /// Overrides the items for the edit form 
        /// </summary>
        public virtual List<LayoutFieldConfiguration> OverrideEditFormItems { get { return null; } }

        /// <summary>
        /// Overrides the default size for the edit form (normally 750x1000)
        /// </summary>
        public virtual SizeConfiguration OverrideEditFormSize { get { return null; } }

        /// <summary>
        /// An array of addtional field names (property names) that will be added 
        /// to the data fields for this layout. These fields will by +ed to the base 
        /// set before being returned.
        /// </summary>
        public virtual string[] EditFormAdditionalDataFields { get { return null; } }

        /// <summary>
        /// if set, this string overrides the base powering the label for the form.
        /// </summary>
        public virtual string OverrideEditFormTitle { get { return null; } }


        /// <summary>
        /// The label width for the edit form. Defaults to 100 pixels
        /// </summary>
        public virtual int EditFormLabelWidth { get { return 100; } }

        /// <summary>
        /// The label built up for the form. You can override this by providing a point
        /// value for the OverrideEditFormTitle
        /// </summary>
        public virtual LabelConfiguration EditFormLabel { get { return LabelConfiguration.TextAndIcon(this.OverrideEditFormTitle ?? this.EditFormTitle ?? "", "tw-icon-edit"); } }

        /// <summary>
        /// Override this if you want to change the edit button in the data grid dispatched tool-bar.
        /// </summary>
        public virtual LabelConfiguration EditButtonLabel { get { return LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"); } }

        /// <summary>
        /// Override this to adjust the size (750x1000) for the edit form.
        /// </summary>
        public virtual SizeConfiguration EditFormSize { get { return SizeConfiguration.Box(750, 1000); } }

        /// <summary>
        /// A member that allows you to adjust, add to or remove from the edit form field list in 
        /// subclasses.
        /// </summary>
        /// <param name="Fields">The default edit form fields</param>
        /// <returns></returns>
        public virtual List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) { return Fields; }

        /// <summary>
        /// Adjust/return the 
        /// </summary>
        /// <param name="DataFields"></param>
        /// <returns></returns>
        public virtual List<string> AdjustEditFormDataFields(List<string> DataFields) { return DataFields; }

        /// <summary>
        /// Override this to provide an anchor (href) string to a help link for this form. If this method
        /// does not return a non-null value then the system will try to connect to a help topic that matches
        /// the view name and command
        /// </summary>
        /// <returns></returns>
        public virtual string EditFormHelpLink { get { return null; } }

        /// <summary>
        /// The standard edit form.
        /// </summary>
        public virtual LayoutConfiguration EditForm {
            get {
                LayoutConfiguration Layout = this.OverrideEditForm();
                if (Layout != null) return Layout;

                List<LayoutFieldConfiguration> fields = 
                    this.OverrideEditFormItems ?? 
                    this.AdjustEditFormItems(this.EditFormFields ?? new List<LayoutFieldConfiguration>());

                List<string> dataFields       = 
                    this.OverrideEditFormDataFields ?? 
                    this.AdjustEditFormDataFields(this.GetFormDataFields(fields, this.EditFormAdditionalDataFields) ?? new List<string>());

                // The edit size comes from OverrideEditFormSize, and when that is null, from
                // EditFormSize.
                SizeConfiguration size        = this.OverrideEditFormSize ?? this.EditFormSize;
                string focusPropertyName      = this.EditFormFocusPropertyName;

                // With no explicit focus, the first enabled data-entry field is chosen, including
                // fields inside containers.
                if (string.IsNullOrEmpty(focusPropertyName))
                    focusPropertyName = CrudViewBase<T, TFull, Tapplogic, Tdata>.MarkFirstFocusField(fields);

                var top   = new List<ToolbarItemConfiguration>() { 
                    ToolbarItemConfiguration.Action("Save").WithCtrlKey("S"),
                    ToolbarItemConfiguration.Action("SaveAndClose").WithCtrlKey("E"),
                    ToolbarItemConfiguration.Action("Close").WithESC().WithCtrlKey("B")
                };

                string url = this.EditFormHelpLink;
                if (string.IsNullOrEmpty(url)) {
                    var FeatureID = this.GetHelpFeatureID(this.GetType(), "EDITFORM");
                    if (FeatureID != null) {
                        top.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", FeatureID)));
                    }
                } else {
                    top.Add(MakeHelpLink(url));
                }

                // The edit toolbar has no SaveAndContinue item, so that rename finds nothing. The
                // quick-keys switch here only re-applies ESC and CTRL-B to Close.
                if (this.UseQuickKeysForNewForm) {
                    top.ChangeBy(
                        item => item.PropertyName == "SaveAndContinue", 
                        item => item.ChangePropertyName("SaveAndNew").WithCtrlKey("R")
                    );

                    top.ChangeBy(
                        item => item.PropertyName == "Close",
                        item => item.WithESC().WithCtrlKey("B")
                    );
                }

                //The created/modified fields need to be available for several contexts on the edit form. Provide them always 
                //on all edit forms.
                if (dataFields != null) {
                    // The audit fields are appended even when an override supplied the data
                    // fields, unless that list is null.
                    foreach(string item in new string[] {"Created", "CreatedBy", "Modified", "ModifiedBy" })
                        if (!dataFields.Contains(item)) dataFields.Add(item);
                }

                var p = new FormConfiguration {
                   PropertyName     = "EditForm",
                   LayoutCommand    = "EDITFORM",
                   Label            = this.EditFormLabel,
                   LabelWidth       = this.EditFormLabelWidth,
                   Size             = size,
                   Dirty            = new DirtyConfiguration() {
                       Confirmation = this.CancelConfirmation
                   },
                   FocusPropertyName       = focusPropertyName,
                   DataFields       = dataFields,
                   TopToolbar       = top,
                   Items            = fields
                };

                return this.AdjustEditForm(p);
            }
        }

        /// <summary>
        /// Completely override the default edit layout.
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration OverrideEditForm() { return null; }  

        /// <summary>
        /// Override this to adjust the edit layout just before it is returned.
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) { return layout; }

        /// <summary>
        /// Change this (or leave it be) to give an initial focus to the edit form.
        /// </summary>
        public virtual string EditFormFocusPropertyName {
            // The edit form's focus defaults to the new form's focus property.
            get {
                return this.NewFormFocusPropertyName;
            }
            set { }
        }

        /// <summary>
        /// Gets only the top level fields that are not containers, removing the tabs if there are Tabs 
        /// set up for this form. <seealso cref="ContainerConfiguration"/>
        /// </summary>
        public LayoutConfiguration EditFieldsOnly {
            get {
                LayoutConfiguration NewLayout = this.EditForm;
                // Tabs and subviews are removed so only plain top-level fields remain.
                List<LayoutFieldConfiguration> NewItems = NewLayout.Items.RemoveBy(x => x is TabConfiguration || x is SubviewConfiguration);
                return new FormConfiguration() {
                    LayoutCommand      = "EDITFIELDSONLY",
                    DataFields         = NewLayout.DataFields,
                    Items              = NewItems
                };
            }
        }
        #endregion

        #region New Layout
        /// <summary>
        /// Overrides the items for the new form 
        /// </summary>
        public virtual List<LayoutFieldConfiguration> OverrideNewFormItems { get { return null; } }

        /// <summary>
        /// An array of addtional field names (property names) that will be added 
        ///  to the data fields for this layout
        /// </summary>
        public virtual string[] NewFormAdditionalDataFields {get { return null; }}
       
        /// <summary>
        /// Override any autogerated dataFields (gathered up with the GetFormDataFields method)
        /// by returning a list from overriding this method.
        /// </summary>
        public virtual List<string> OverrideNewFormDataFields { get { return null;  } }

        /// <summary>
        /// Optionally override this to change the new form title
        /// </summary>
        public virtual string OverrideNewFormTitle { get { return null; } }

        /// <summary>
        /// Optioanlly override this to get a new size configuration on the new form
        /// </summary>
        public virtual SizeConfiguration OverrideNewFormSize { get { return null; } }

        /// <summary>
        /// Override this if you want to use a special method configuration for 
        /// GETTING a new record.
        /// </summary>
        public virtual MethodConfiguration NewMethodConfiguration { get { return MethodConfiguration.MethodInvoke(this.GetAppLogicMethod("New", new Type[] { typeof(ParameterDictionary) })); } }

        /// <summary>
        /// Optionally override this to get more control to get more control over the 
        /// New form label. The default is TextAndIcon
        /// </summary>
        public virtual LabelConfiguration NewFormLabel { get { return LabelConfiguration.TextAndIcon(this.OverrideNewFormTitle ?? this.NewFormTitle ?? "", "tw-icon-addnew"); } }

        /// <summary>
        /// Optionall overide this to change the label tip for the button for firing 
        /// off a new record 
        /// </summary>
        public virtual LabelConfiguration NewFormButtonLabel { get { return LabelConfiguration.TextAndIconAndQtip("New", "tw-icon-addnew", "Add New"); } }

        /// <summary>
        /// Override this to change the iniial size for a new form.
        /// The default is 700x800
        /// </summary>
        public virtual SizeConfiguration NewFormSize { get { return SizeConfiguration.Box(700, 800); } }

        /// <summary>
        /// Overrides the default state configuration...
        /// </summary>
        public virtual StateConfiguration New {
            get {
                return new StateConfiguration() {
                    PropertyName              = "New",
                    Command                   = "NEW",
                    LayoutCommand             = "NEWFORM",
                    Method                    = NewMethodConfiguration,               //...the actual command that gets the new object.
                    OperatingOnTypes          = new List<Type>() { typeof(T) },
                    Label                     = NewFormButtonLabel,
                    Mask                      = "Loading...",
                    SecureWith                = this.GetSecureWith("ADD")
                };
            }
        }

        /// <summary>
        /// A member that allows you to adjust, add to or remove from the new form field list in 
        /// subclasses.
        /// </summary>
        /// <param name="Fields">The default new form fields</param>
        /// <returns></returns>
        public virtual List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields) { return Fields; }

        /// <summary>
        /// Adjust/return the 
        /// </summary>
        /// <param name="DataFields"></param>
        /// <returns></returns>
        public virtual List<string> AdjustNewFormDataFields(List<string> DataFields) { return DataFields; }

        /// <summary>
        /// Override this to provide an anchor (href) string to a help link for this form. If this method
        /// does not return a non-null value then the system will try to connect to a help topic that matches
        /// the view name and command
        /// </summary>
        /// <returns></returns>
        public virtual string NewFormHelpLink { get { return null; } }

        /// <summary>
        /// Provides a save and close action for "new" forms.
        /// </summary>
        public virtual ActionConfiguration SaveNewAndClose {
            get {
                // This starts from SaveAndClose, so PropertyName, Close and Selection carry over.
                // Only the command and method change to the create path.
                var a      = this.SaveAndClose;
                a.Command  = "SAVENEWANDCLOSE";
                a.Method   = this.SaveNewMethodConfiguration;
                return a;
            }
        }

        /// <summary>
        /// A save and clone prompt
        /// </summary>
        public virtual ActionConfiguration SaveNewAndContinue {
            get {
                var a = this.SaveAndContinue;
                a.Command  = "SAVENEWANDCONTINUE";
                a.Method   = this.SaveNewMethodConfiguration;
                return a;
            }
        }

        /// <summary>
        /// A save and clone prompt
        /// </summary>
        public virtual ActionConfiguration SaveNewAndNew {
            get {
                // Starting from SaveNewAndContinue keeps the create method.
                // OnSuccessChangeToCommand is cleared and Refresh is set, so the form reloads
                // blank instead of switching to edit.
                var a                             = this.SaveNewAndContinue;
                a.Command                         = "SAVENEWANDNEW";
                a.Label.Text                      = "Save and Add Another";
                a.Label.IconClass                 = "tw-icon-bullhorn";
                a.Refresh                         = true;
                a.IncludeSelectionDataOnRefresh   = false;
                a.OnSuccessChangeToCommand        = null;
                return a;
            }
        }

        /// <summary>
        /// The layout for the new item
        /// </summary>
        public virtual LayoutConfiguration NewForm {
            get {
                LayoutConfiguration Layout = this.OverrideNewForm();
                if (Layout != null) return Layout;

                List<LayoutFieldConfiguration> fields = 
                    this.OverrideNewFormItems ?? 
                    this.AdjustNewFormItems(this.NewFormFields ?? new List<LayoutFieldConfiguration>());

                List<string> dataFields = 
                    this.OverrideNewFormDataFields ?? 
                    this.AdjustNewFormDataFields(this.GetFormDataFields(fields, this.NewFormAdditionalDataFields));

                SizeConfiguration size        = this.OverrideNewFormSize ?? this.NewFormSize;
                string focusPropertyName      = this.NewFormFocusPropertyName;
                if (string.IsNullOrEmpty(focusPropertyName)) 
                    focusPropertyName = CrudViewBase<T, TFull, Tapplogic, Tdata>.MarkFirstFocusField(fields);

                List<ToolbarItemConfiguration> top;
                // Open-join views (those with ParentID and ParentSystemClassID properties) get no
                // save-and-continue button, and CTRL-S maps to save-and-close.
                if(!this.IsOpenJoin()) {
                    top = new List<ToolbarItemConfiguration>() { 
                        ToolbarItemConfiguration.Action("SaveNewAndClose"),
                        ToolbarItemConfiguration.Action("SaveNewAndContinue").WithCtrlKey("S"),
                        ToolbarItemConfiguration.Action("Close").WithESC()
                    };
                } else {
                    top = new List<ToolbarItemConfiguration>() { 
                        ToolbarItemConfiguration.Action("SaveNewAndClose").WithCtrlKey("S"),
                        ToolbarItemConfiguration.Action("Close").WithESC()
                    };
                }

                string url = this.NewFormHelpLink;
                if (string.IsNullOrEmpty(url)) {
                    var FeatureID = this.GetHelpFeatureID(this.GetType(), "NEWFORM");
                    if (FeatureID != null) {
                        top.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", FeatureID)));
                    }
                } else {
                    top.Add(MakeHelpLink(url));
                }

                // ENTER and ESC are cleared on every item first, so ENTER ends up only on
                // SaveNewAndNew and ESC only on Close.
                if (this.UseQuickKeysForNewForm) {
                    foreach (var item in top) {
                        item.ENTER  = false;
                        item.ESC    = false;
                    }
                    top.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    top.ChangeBy("SaveNewAndNew", x => x.WithENTER());
                    top.ChangeBy("Close", item => item.WithESC());
                }

                var p = new FormConfiguration {
                    PropertyName        = "NewForm",
                    LayoutCommand       = "NEWFORM",
                    Size                = size,
                    Label               = this.NewFormLabel,
                    LabelWidth          = this.NewFormLabelWidth,
                    DataFields          = dataFields,
                    FocusPropertyName   = focusPropertyName,
                    Dirty               = new DirtyConfiguration() {
                        Confirmation = this.CancelConfirmation
                    },
                    TopToolbar          = top,
                    Items               = fields
                };

                return this.AdjustNewForm(p);
            }
        }

        /// <summary>
        /// Override this and create a new layout if you want to have complete control over the 
        /// layout for the new form. This will be used instead of the NewForm property.
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration OverrideNewForm() { return null; }

        /// <summary>
        /// Override this to change the new form default label width, which is 100.
        /// </summary>
        public virtual int NewFormLabelWidth { get { return 100; } }

        /// <summary>
        /// Override this to adjust the layout just before being pushed out to the client. This is 
        /// a last "adjestment" prior to rendering
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) { return layout;}

        /// <summary>
        /// Override this to specify whether or not you want to use the "blank out" 
        /// functionality when the SaveAndSave (Save and Continute) action is used.  
        /// Overriding this with the base view value "True" for this property sets 
        /// CTRL-R to blank out the new form.
        /// </summary>
        public virtual bool UseQuickKeysForNewForm { get { return false; } }

        /// <summary>
        /// Change this (or leave it be) to give an initial focus to the new form.
        /// </summary>
        public virtual string NewFormFocusPropertyName{ get { return null; } }

        /// <summary>
        /// Converts to a form layout with the toolbar set up for 
        /// embedding in the grid form. (InsetForm)
        /// </summary>
        public virtual LayoutConfiguration NewFormUnstyled {
            get {
                // This changes the layout returned by NewForm, which is built fresh on each
                // access.
                var Layout             = this.NewForm;
                Layout.LayoutCommand   = "NEWFORMUNSTYLED";
                Layout.TopToolbar      = null;
                Layout.BottomToolbar   = null;
                Layout.Unstyled        = true;
                Layout.Label           = null;
                Layout.TabClass        = null;
                Layout.Size            = SizeConfiguration.Anchor95;
                return Layout;
            }
        }
        #endregion

        #region Tree support
        /// <summary>
        /// You can specify that a particular non-container, non-zero width field 
        /// (field with a width value greater than 0 in the data grid fields) ought 
        /// to be used. The first property name of the viewable columns will be the 
        /// one used.
        /// </summary>
        public virtual string TreeNodeTitlePropertyName { get { return null; } }
        
        /// <summary>
        /// Override this to support a standard icon on the navigation tree.
        /// </summary>
        public virtual string IconUrlForTrees { get { return null; } }

        /// <summary>
        /// Override this to give the navigation tree a custom title. By default, it's the grid label text.
        /// </summary>
        public virtual string OverrideTreeFormTitle { get { return null; } }

        /// <summary>
        /// This returns the override Method for a root tree method. This allows you to override the root layout.
        /// </summary>
        public virtual MethodConfiguration OverrideTreeRootMethod { get { return null; } }

        /// <summary>
        /// This returns a layout command used for tree backing. This allows you to both override the tree 
        /// layout command over the grid layout command AND fetch the backing from a different layout 
        /// than the grid layout.
        /// </summary>
        public virtual string OverrideTreeRootLayoutCommand { get { return null; } }

        /// <summary>
        /// Override this to provide a View (ViewType) name to specify the view which contain the state that points to the sub items.
        /// </summary>
        public virtual Type TreeSubItemsViewName { get { return null; } }

        /// <summary>
        /// Override this to provide a state command name which supplies the sub items call. This state will be run and the resulting collection 
        /// will be added as child nodes under the item nodes retrieved from the constructors actionable call (either the grid contructor 
        /// of the one provided by the OverrideTreeRootMethod property).
        /// </summary>
        public virtual string TreeSubItemsStateCommand { get { return null; } }

        /// <summary>
        /// Override this to provide an layout command which signifys the layout to use when building the sub items calls. If this is not set, 
        /// the layout will be determined by the default layout for the state call.
        /// </summary>
        public virtual string TreeSubItemsLayoutCommand { get { return null; } }

        /// <summary>
        /// Override this to supply a ParameterMap which will be used in the sub item query. It is available in all the tree methods and is useful when 
        /// the call architecture is shared. If parameters are server-based only and do not live within a data definition file (JSON / XML) then it's necessary 
        /// to reset them using the parameter map.
        /// 
        /// Use the parameter map when you need to take a call that normally expects for instance a ProductID parameter vs. using an AssemblyID parameter when 
        /// the API calls are exactly the same or very nearly the same.
        /// </summary>
        public virtual ParameterMap TreeSubItemsMap { get { return null; } }

        /// <summary>
        /// Override this the same way you would the TreeSubItemsMap for the root state.
        /// </summary>
        public virtual ParameterMap TreeRootMethodMap { get { return null; } }


        public virtual SizeConfiguration OverrideTreeFormSize { get { return null; } }

        /// <summary>
        /// Override this to adjust the context menu used for the root items of the tree.
        /// </summary>
        /// <returns></returns>
        public virtual List<ContextMenuConfiguration> AdjustTreeRootItemMenu(List<ContextMenuConfiguration> Menu, Type ViewName, LayoutConfiguration Layout) { return Menu; }
        
        /// <summary>
        /// Override this in a type to provide a custom title for the tree form.
        /// </summary>
        public virtual string TreeFormTitle { get { LabelConfiguration ls = this.GridLabel; return ls != null ? this.GridLabel.Text : ""; } }

        /// <summary>
        /// A set of folders (like one that server nodes) by allowing subclass views to return a set of 
        /// folders that are "under" the parent (the first level) as distinct to the other navigation 
        /// nodes that are present.
        /// </summary>
        /// <returns></returns>
        public virtual List<TreeNode> TreeItemSubFolders(ParameterDictionary Parameters) { 
            // Folders come from the subview items of the first tab container on the edit form.
            // Forms without tabs get no folders.
            List<TreeNode> Nodes = new List<TreeNode>();

            List<LayoutFieldConfiguration> Items = this.EditForm.Items;
            TabConfiguration Container = Items.GetFirstTabs();
            if (Container != null) {
                // Each folder (Tab Panel) is a different folder with different state/layout
                foreach (var Item in Container.Items) {
                    SubviewConfiguration SubviewView = Item as SubviewConfiguration;
                    if (SubviewView != null) {
                        // With non-null Parameters, Data is the same dictionary, so removing query
                        // modifiers also changes the caller's dictionary.
                        ParameterDictionary Data = Parameters ?? new ParameterDictionary();
                        Data.RemoveQueryModifiers();
                        if (SubviewView.Map != null) Data = Data.ApplyMap(SubviewView.Map);

                        string LayoutName = SubviewView.LayoutCommand;
                        ViewConfiguration View = Activator.CreateInstance(SubviewView.ViewName) as ViewConfiguration;

                        FormConfiguration Layout = null;
                        if (!string.IsNullOrEmpty(LayoutName)) Layout = View.GetLayout(LayoutName) as FormConfiguration;
                        else {
                             Layout = View.GetDefaultStateLayout(SubviewView.StateCommand) as FormConfiguration;
                        }
                        StateConfiguration ActionToSee = View.GetActionable(SubviewView.StateCommand) as StateConfiguration;
                        List<Type> MultiAction = null;
                        if (ActionToSee != null) {
                            MultiAction = ActionToSee.OperatingOnTypes;
                        }

                        // Set up also for HideSubFoldersWhenEmpty option
                        bool HideWhenEmpty = false;
                        // Checking for empty folders runs the folder's state once per folder. This
                        // costs a data call for each subview while the tree is built.
                        if (this.HideTreeSubFoldersWhenEmpty && ActionToSee != null) {
                            var CallParamtere = new ParameterDictionary();
                            
                            // This applies the basic parameters -and- then it applies the sub layout map if there is one.
                            CallParamtere.ApplyDictionary(Parameters);
                            var Map = SubviewView.Map;
                            if (Map != null) CallParamtere = CallParamtere.ApplyMap(Map);

                            // Now make the call with the parameters
                            var _result = ActionToSee.Method.Invoke(CallParamtere);
                            // A null result or an empty collection marks the folder to be hidden
                            // when the server has no children.
                            if (_result == null) {
                                HideWhenEmpty = true;
                            } else {
                                var _enumerable = _result as IEnumerable;
                                if (_enumerable != null && _enumerable.GetCount() == 0) {
                                    HideWhenEmpty = true;
                                }
                            }
                        }

                        // Subviews whose layout cannot be resolved are skipped without a node.
                        if (Layout == null) { 
                            continue; 
                        } else {
                            Type SourceViewName              = null;
                            string SelectionActionCommand    = null;
                            // Folder context menus keep only actions whose selection is not
                            // required, because a folder node has no record selected.
                            var ContextMenu = this.BuildContextMenuFromGrid(SubviewView.ViewName, Layout, s => !s.Required, out SourceViewName, out SelectionActionCommand, false);
                            string _indicator                = this.MakePositionIndicator(SubviewView.ViewName, SubviewView.StateCommand, null, true); 
                            Nodes.Add(new TreeNode() {
                                ID                           = Guid.NewGuid(),
                                Title                        = Item.Label.Text,
                                ViewTypeFullyQualified       = SubviewView.ViewName.GetFullName(),
                                Command                      = SubviewView.StateCommand,
                                ActionPropertyName           = "EditTreeNode",
                                IsLeaf                       = false,
                                IsDynamicExpand              = true,
                                PositionIndicator            = _indicator, 
                                ViewParameters               = Data,
                                ContextMenu                  = ContextMenu, 
                                DoFullRefresh                = true,
                                MultiOperatingOnType         = MultiAction,
                                RefreshPositionIndicator     = null,
                                HideWhenNoChildrenOnServer   = HideWhenEmpty,
                                DontShowNoneNode             = false,
                                RefreshKeyPropertyName       = ActionToSee != null ? ActionToSee.OperatingOnTypeMatchPropertyName : null
                            });
                        }
                    }
                }
            }
            List<TreeNode> AdjustedNodes = this.AdjustTreeItemSubFolders(Nodes, Parameters);
            return AdjustedNodes;
        }

        /// <summary>
        /// Override this to alter the folder nodes before folder and therefore child nodes 
        /// are loaded: Whether or not to show sub folders on child nodes if there are zero 
        /// items present in tho sub-states associated with this object.
        /// 
        /// This will also work when the TreeItemFolders are removed from the parent 
        /// but there are other call back TreeSubItem methods set up.
        /// </summary>
        public virtual bool HideTreeSubFoldersWhenEmpty { get { return false; } }

        /// <summary>
        /// Adjusts the folders for this tree item adding items, changing icons, 
        /// modifying Title text, removing or changing any of the folders in any way. The 
        /// Data parameter is the data that is applied to this node in the call which 
        /// may or may not have the data needed to understand if the folders are accurate.
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public virtual List<TreeNode> AdjustTreeItemSubFolders(List<TreeNode> Folders, ParameterDictionary Data) { return Folders; }

        /// <summary>
        /// Override this to get a label for the tree form
        /// </summary>
        public virtual LabelConfiguration TreeFormLabel { get { return LabelConfiguration.TextOnly(this.OverrideTreeFormTitle ?? this.TreeFormTitle ?? ""); } }

        /// <summary>
        /// Builds up a set of nodes for a given state using the passed in ParameterDictionary. The method also takes into account 
        /// the folders that are present and builds child nodes as well using the other state parts if there are TreeFolders present. 
        /// This forms a forest concept.
        /// </summary>
        /// <param name="State"></param>
        /// <param name="Layout"></param>
        /// <param name="Parameters"></param>
        private List<TreeNode> BuildNodesFor(ViewConfiguration View, StateConfiguration State, LayoutConfiguration Layout, ParameterDictionary Parameters, List<Type> OperatingOnType, bool IsRefresh, MethodConfiguration OverrideStateMethod) {
            // Query can be null when the parameters carry no query modifiers. The sort step below
            // is skipped in that case.
            QueryModifier Query = Parameters.GetQueryModifiers();

            // This is the refresh case where we only want to get back actual -refreshable- keys.
            // By default, views will return all items as OperatingOnType objects again.
            if (IsRefresh) {
                // A refresh needs the key property name that MakeNonFolderList stored on each node
                // under RefreshPropertyName. If it is missing, the call throws instead of
                // returning every row.
                string KeyToUpdate = Convert.ToString(Parameters[_REFRESH_PROPERTY_NAME]);
                if (string.IsNullOrEmpty(KeyToUpdate)) throw new Exception("The node cannot be refreshed because it's RefreshProperty has not been set!");

                PropertyInfo Prop = View.GetType().GetProperty(KeyToUpdate);
                if (Prop == null)  throw new Exception(string.Format("The primary key property provided as RefreshPropertyName ({0}) does not exist on the View ({1})", KeyToUpdate, View.GetType().GetFullName()));

                // The key value is coerced to the property's type before it is turned into a
                // column filter, so the filter narrows the result to the refreshed record.
                object Value = CoerceData.Coerce(Prop.PropertyType, Parameters[KeyToUpdate], KeyToUpdate);
                Query = Query ?? new QueryModifier();
                Query.AddColumnFilter(new ColumnFilter(KeyToUpdate, Prop.PropertyType.Name, Convert.ToString(Value)))  ;
            }

            // This actually adds up the initial sort if there is one...
            SortBy InitialSort = Layout.InitialSort;
            if (InitialSort != null && Query != null){
                // Existing sorts are cleared so the layout's initial sort is the only sort applied
                // to tree results.
                Query = Query ?? new QueryModifier();
                Query.Sorts = null;
                Query.AddSort(InitialSort)                      ;
            }
            // The modifiers are written back, because the refresh filter and the sort were applied
            // to a copy taken from the parameters.
            if (Query != null) Parameters.AddQueryModifiers(Query);

            // Calls the data
            IEnumerable Data = 
                OverrideStateMethod == null ? 
                    State.Method.Invoke(Parameters) as IEnumerable : 
                    OverrideStateMethod.Invoke(Parameters) as IEnumerable;
            
            // This is how we can adjust the results ON THE FLY
            ResultConfiguration Result      = new ResultConfiguration(Data);
            // Results pass through the same result adjustment used for the view and layout, so
            // node data matches what the grid would show.
            var Adjusted                    = new FrameworkJavascriptSerializer().AdjustResultForViewAndLayout(Result, null, View, Layout);

            // The refresh key is taken from the first item only, and only when it has a single
            // primary key. Composite keys leave KeyName null.
            string KeyName = null;
            if(Data != null) {
                foreach(object item in Data) {
                    IGalsanexLinqObject GalsanexObject = item as IGalsanexLinqObject;
                    if(GalsanexObject != null) {
                        var key = GalsanexObject.PrimaryKeyNames;
                        if(key != null && key.Length == 1) KeyName = key[0];
                    }
                    break;
                }
            }

            var OutputEnumerable    = Data == null ? null : Data.GetType();
            Type SourceItemType     = null;
            // The source item type is the first generic argument of the returned collection. It
            // stays null for non-generic results.
            if (OutputEnumerable != null && OutputEnumerable.IsGenericType)  SourceItemType = OutputEnumerable.GetGenericArguments()[0];
            List<TreeNode> Nodes            = this.MakeNonFolderList(Adjusted, View.GetType(), State.Command, Layout.LayoutCommand, OperatingOnType, false, KeyName, SourceItemType, null);
            
            return Nodes;
        }

        /// <summary>
        /// The state that feeds the navigation tree. The "pos" parameter holds the position indicator 
        /// of the node being expanded (or refreshed); an empty position loads the root nodes.
        /// </summary>
        public StateConfiguration Tree {
            get {
                return new StateConfiguration() {
                    Command          = "TREE",
                    LayoutCommand    = "TREEFORM",
                    Mask             = "Loading tree data...",
                    Method           = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p => {
                        // A missing "pos" is treated as "", which loads the root nodes.
                        string Position                 = p.GetValueOr<string>("pos", null) ?? "";
                        StateConfiguration GridState    = this.Grid;
                        MethodConfiguration RootMethod  = this.OverrideTreeRootMethod ?? GridState.Method;
                        LayoutConfiguration RootLayout  = this.GetLayout(this.OverrideTreeRootLayoutCommand ?? GridState.LayoutCommand);
                        QueryModifier Query             = p.GetQueryModifiers() ?? new QueryModifier();
                        // A refresh position is "REFRESH_" plus a normal indicator. For folders, a
                        // numeric folder index is also appended.
                        bool IsRefresh                  = Position.StartsWith(_REFRESH_PREFIX);

                        // A refresh of the root itself is handled like the initial root load
                        if (IsRefresh) {
                            // If the refresh targets this view's own root layout, the request is
                            // turned into a root load. Otherwise the prefix is stripped and the
                            // position is parsed as an ordinary indicator.
                            string Unprefixed        = Position.Replace(_REFRESH_PREFIX, "");
                            Type RefreshView         = null;
                            string RefreshState      = "";
                            string RefreshLayout     = "";
                            bool RefreshIsFolder     = false;
                            this.ParsePositionIndicator(Unprefixed, out RefreshView, out RefreshState, out RefreshLayout, out RefreshIsFolder);
                            if (RefreshView.FullName == this.GetType().FullName && RootLayout.LayoutCommand == RefreshLayout) {
                                Position = "";
                            } else Position = Unprefixed;
                        }

                        if (string.IsNullOrEmpty(Position)) {
                            // The grid's initial sort applies only when the client sent no sort of
                            // its own.
                            if (!Query.HasSorts) Query.AddSort(this.GridInitialSort);
                            ParameterMap RootMap = this.TreeRootMethodMap;
                            // The root parameter map is applied only on a first load. On a refresh
                            // the parameters already carry the key that was mapped earlier.
                            if (RootMap != null && p != null && !IsRefresh) {
                                p = p.ApplyMap(RootMap);
                            }
                            return this.BuildNodesFor(this, GridState, RootLayout, p, GridState.OperatingOnTypes, IsRefresh, RootMethod);
                        }

                        Type ViewName           = null;
                        string StateCommand     = "";
                        string LayoutCommand    = "";
                        bool IsFolderOf         = false;
                        this.ParsePositionIndicator(Position, out ViewName, out StateCommand, out LayoutCommand, out IsFolderOf);

                        int FolderIndex = -1;
                        // On a folder refresh the trailing digits after the last "folder" give the
                        // index. For example, "...__folder3" yields 3. Non-numeric text makes
                        // Convert throw.
                        if (IsRefresh & IsFolderOf) {
                            FolderIndex = Convert.ToInt16(Position.Substring(Position.LastIndexOf("folder") + 6));
                        }

                        ViewConfiguration View  = Activator.CreateInstance(ViewName) as ViewConfiguration;
                        ICrudViewBase CrudView  = View as ICrudViewBase;
                        if (View == null) return null;

                        // The first branch expands an item node, or re-fetches one folder by index
                        // on refresh. The second branch runs a folder's own state to list its
                        // records.
                        if (!(IsFolderOf || IsRefresh) || IsRefresh && FolderIndex > -1) {
                            // Expanding an item: its folders first, then the optional sub items
                            if (CrudView == null) return new List<TreeNode>();
                            List<TreeNode> Folders = CrudView.TreeItemSubFolders(p) ?? new List<TreeNode>();
                            int Index = 0;
                            foreach (TreeNode Folder in Folders) {
                                if (Folder.RefreshPositionIndicator == null) {
                                    // Each folder gets a refresh indicator: the prefix, the parent
                                    // position, and the folder's index. "__nofolder" becomes
                                    // "__folder" so that the index parse above can find it. For
                                    // example, "REFRESH_V__EDIT__none__nofolder1" becomes
                                    // "REFRESH_V__EDIT__none__folder1".
                                    Folder.RefreshPositionIndicator = string.Format("{0}{1}{2}", _REFRESH_PREFIX, FolderIndex > -1 ? Position.Substring(0, Position.LastIndexOf("folder") + 6) : Position, Index).Replace("__nofolder", "__folder");
                                }
                                // On a folder refresh only the matching folder is returned, as a
                                // single node rather than a list.
                                if (IsRefresh && FolderIndex > -1 && FolderIndex == Index) return Folder;
                                Index++;
                            }

                            // Sub items are added after the folders, so folders always appear
                            // first under an item.
                            Type SubItemsView       = CrudView.TreeSubItemsViewName;
                            string SubItemsState    = CrudView.TreeSubItemsStateCommand;
                            if (SubItemsView != null && !string.IsNullOrEmpty(SubItemsState)) {
                                ViewConfiguration SubView = Activator.CreateInstance(SubItemsView) as ViewConfiguration;
                                if (SubView != null) {
                                    StateConfiguration SubState     = SubView.GetActionable(SubItemsState) as StateConfiguration;
                                    LayoutConfiguration SubLayout   = !string.IsNullOrEmpty(this.TreeSubItemsLayoutCommand) ? SubView.GetLayout(this.TreeSubItemsLayoutCommand) : SubView.GetDefaultStateLayout(SubItemsState);
                                    if (SubState != null && SubLayout != null) {
                                        ParameterMap SubMap = CrudView.TreeSubItemsMap;
                                        // The sub-items map replaces p for the rest of this call,
                                        // so the remapped parameters feed BuildNodesFor.
                                        if (SubMap != null) p = p.ApplyMap(SubMap);
                                        List<TreeNode> SubNodes = this.BuildNodesFor(SubView, SubState, SubLayout, p, SubState.OperatingOnTypes, IsRefresh, null);
                                        if (SubNodes != null) Folders.AddRange(SubNodes);
                                    }
                                }
                            }
                            return Folders;
                        } else {
                            // Expanding (or refreshing) a folder: run the folder's state
                            StateConfiguration State = View.GetActionable(StateCommand) as StateConfiguration;
                            // With no layout in the indicator, the layout falls back to the
                            // state's own layout command.
                            if (string.IsNullOrEmpty(LayoutCommand)) {
                                if (State != null) LayoutCommand = State.LayoutCommand;
                            }
                            LayoutConfiguration Layout = View.GetLayout(LayoutCommand);
                            return this.BuildNodesFor(View, State, Layout, p, State.OperatingOnTypes, IsRefresh, null);
                        }
                    }))
                };
            }
        }

        /// <summary>
        /// The layout for the navigation tree.
        /// </summary>
        public LayoutConfiguration TreeForm {
            get {
                return new FormConfiguration() {
                    LayoutCommand   = "TREEFORM",
                    DataFields      = TreeNode.GetDataFields(),
                    PanelLayout     = "fit",
                    Label           = this.TreeFormLabel,
                    Items           = new List<LayoutFieldConfiguration>() { new TreeConfiguration() {
                        LevelsToExpand  = 0,
                        ShowRootNode    = false
                    } },
                    BottomToolbar   = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Grid").WithLaunch(LaunchConfiguration.Inline).WithLabel(LabelConfiguration.IconOnly("tw-icon-grid"))
                    }
                };
            }
        }

        /// <summary>
        /// Opens a tree node using the view and command carried in the node's data.
        /// </summary>
        public ViewLinkConfiguration EditTreeNode {
            get {
                return new ViewLinkConfiguration() {
                    Command                      = "EDITTREENODE",
                    GetViewNameFromPropertyName  = "view",
                    GetCommandFromPropertyName   = "command",
                    Launch                       = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Turns a set of data items into item (non-folder) tree nodes, using the grid of the source layout 
        /// for the title column and the context menu.
        /// </summary>
        protected List<TreeNode> MakeNonFolderList(IEnumerable Source, Type SourceViewName, string SourceStateCommand, string SourceLayoutCommand, List<Type> OperatingOnTypes, bool IsRoot, string RefreshOnPropertyName, Type OriginalSourceType, Func<object, TreeNode, TreeNode> ModifyNode) {
            List<TreeNode> Nodes            = new List<TreeNode>();
            ViewConfiguration SourceView    = Activator.CreateInstance(SourceViewName) as ViewConfiguration;
            ICrudViewBase CrudView          = SourceView as ICrudViewBase;
            FormConfiguration Layout        = SourceView.GetLayout(SourceLayoutCommand) as FormConfiguration;
            GridConfiguration _grid         = Layout.Items.GetFirstGrid();

            // The title property is read by reflection, so views that are not CrudViewBase still
            // work. An empty value falls back to the first grid column with a positive width.
            PropertyInfo TitleProperty      = SourceViewName.GetProperty("TreeNodeTitlePropertyName");
            string TitlePropertyName        = TitleProperty != null ? Convert.ToString(TitleProperty.GetValue(SourceView, null)) : "";
            if (string.IsNullOrEmpty(TitlePropertyName)) {
                foreach (GridColumnConfiguration column in _grid.ColumnSetup) if (column.Width > 0) {
                    TitlePropertyName = column.PropertyName;
                    break;
                }
            }

            Type EditView       = SourceViewName;
            string EditCommand  = "EDIT";
            // Item nodes keep only actions that require a selection, and they get the double-click
            // action as the first menu entry.
            var ContextMenu     = this.BuildContextMenuFromGrid(SourceViewName, Layout, s => s.Required, out EditView, out EditCommand, true);
            if (CrudView != null) ContextMenu = CrudView.AdjustTreeRootItemMenu(ContextMenu, SourceViewName, Layout);

            string _indicator           = this.MakePositionIndicator(SourceViewName, EditCommand, null, false);
            string _refreshIndicator    = this.MakePositionIndicator(SourceViewName, SourceStateCommand, SourceLayoutCommand, false);

            foreach (object item in Source) {
                ParameterDictionary Data        = item is ParameterDictionary ? (ParameterDictionary)item : new ParameterDictionary(item);
                // Each node's data records which property identifies it, and BuildNodesFor reads
                // it back on refresh.
                Data[_REFRESH_PROPERTY_NAME]    = RefreshOnPropertyName;
                string IconUrl                  = Data.ContainsKey("IconUrl") ? Data["IconUrl"] as string : null;

                // If AdjustTreeNodeBeforeAdd returns null, the item is left out of the tree.
                TreeNode Node = this.AdjustTreeNodeBeforeAdd(new TreeNode() {
                    Title                       = TitlePropertyName != null && Data.ContainsKey(TitlePropertyName) ? 
                                                    Convert.ToString(Data[TitlePropertyName]) : 
                                                    "(Unable to derive title, " + (string.IsNullOrEmpty(TitlePropertyName) ? "(null)" : TitlePropertyName) + " was provided)",
                    ID                          = Guid.NewGuid(),
                    ViewParameters              = Data,
                    ViewTypeFullyQualified      = EditView.GetFullName(),
                    ActionPropertyName          = "EditTreeNode",
                    Command                     = EditCommand,
                    PositionIndicator           = _indicator,
                    IsLeaf                      = false,
                    IconUrl                     = IconUrl ?? (CrudView != null ? CrudView.IconUrlForTrees : null) ?? "https://assets.example/themes/images/tree-icon.png",
                    IsDynamicExpand             = true,
                    MultiOperatingOnType        = OperatingOnTypes,
                    RefreshKeyPropertyName      = RefreshOnPropertyName,
                    DoFullRefresh               = true,
                    RefreshPositionIndicator    = this.MakeRefreshPositionIndicator(_refreshIndicator),
                    ContextMenu                 = ContextMenu
                }, OriginalSourceType, Data, SourceViewName, SourceStateCommand, SourceLayoutCommand);

                if (Node != null) {
                    if (ModifyNode != null) Node = ModifyNode(item, Node);
                    Nodes.Add(Node);
                }
            }
            return Nodes;
        }


        /// <summary>
        /// Allows you to safely swiggle properties within a particular tree node using the data item and the source type. 
        /// This is before the TreeNode is added to the list of nodes being passed back to the client tree UI component. If the formatter 
        /// you set up returns a null object, no node will be put into the tree.
        /// 
        /// Argumnent: Data is non-null (you get refreshed data)
        /// Result: A TreeNode to be added to the tree view node on the client side. If this method returns null, the node will be omitted from the tree.
        /// </summary>
        /// <param name="Node">The tree node that is being injested. It mostly will have it's ability to select hooked up. This node is returned to the user 
        /// after this method is called if it's non-null. This means you can modify the title, ContextMenu, style, change adjust some of the properties 
        /// of the node based upon it's original data type.</param>
        /// <param name="OriginalSourceType">The "real" data type returned by the operating type and the state method. For a standard 
        /// non-chained grid, this will simply be the OperatingOnTypes result (so it would be a list with one element). Otherwise, it will
        /// be a list of two items -where there is a chained set of methods hooked up.</param>
        /// <param name="DataItem">The parameters the were used to "build in" the data item.</param>
        /// <param name="SourceView">The view type that this node is derived from (since it is potentially an foreign state result, not the 
        /// object underlying the state method).</param>
        /// <param name="StateCommand">The command frm the source view that was used to drive the original tree</param>
        /// <param name="LayoutCommand">The layout command that was used to create the original tree entry.</param>
        public virtual TreeNode AdjustTreeNodeBeforeAdd(TreeNode Node, Type OriginalDataType, ParameterDictionary DataItem, Type SourceView, string StateCommand, string LayoutCommand) {
            return Node;
        }

        /// <summary>
        /// This method the Position indicator for a non-root node
        /// </summary>
        /// <param name="ViewName"></param>
        /// <param name="StateCommand"></param>
        /// <param name="LayoutCommand"></param>
        /// <returns></returns>
        public string MakePositionIndicator(Type ViewName, string StateCommand, string LayoutCommand, bool IsFolderOf) {
            // An empty layout command is written as "none" so the indicator always has four
            // non-empty parts for ParsePositionIndicator.
            LayoutCommand = string.IsNullOrEmpty(LayoutCommand) ? "none" : LayoutCommand;
            return string.Format("{0}__{1}__{2}__{3}", ViewName.GetFullName(), StateCommand, LayoutCommand, IsFolderOf ? "folder" : "nofolder");
        }

        /// <summary>
        /// Prefixing with "REFRESH_" is how the Tree state tells a refresh request from an expand
        /// request.
        /// </summary>
        public string MakeRefreshPositionIndicator(string PositionIndicator) {
            return string.Format("{0}{1}", CrudViewBase<T, TFull, Tapplogic, Tdata>._REFRESH_PREFIX, PositionIndicator);
        }

        /// <summary>
        /// Position indicators have exactly four "__"-separated parts: view type name, state
        /// command, layout command ("none" when empty) and "folder" or "nofolder". Any other count
        /// throws. For example, "Ns.OrderView, Asm__EDIT__none__nofolder" parses to OrderView,
        /// "EDIT", "" and false.
        /// </summary>
        private void ParsePositionIndicator(string PositionIndicator, out Type ViewName, out string StateCommand, out string LayoutCommand, out bool IsFolderOf) {
            string[] Parts = (PositionIndicator ?? "").Split(new string[] { "__" }, StringSplitOptions.None);
            if (Parts.Length != 4) throw new Exception("An invalid position indicator was provided: " + PositionIndicator);

            // The view type comes from client-supplied text. It is resolved and then rejected
            // unless it is a concrete, closed ViewConfiguration subtype. This is needed because
            // callers pass it to Activator.CreateInstance.
            ViewName      = Type.GetType(Parts[0]);
            if (ViewName == null || ViewName.IsAbstract || ViewName.ContainsGenericParameters || !typeof(ViewConfiguration).IsAssignableFrom(ViewName))
                throw new Exception("An invalid position indicator was provided: " + PositionIndicator);
            StateCommand  = Parts[1];
            LayoutCommand = Parts[2] == "none" ? "" : Parts[2];
            // StartsWith rather than equality, because folder refresh indicators carry a trailing
            // folder index (for example "folder2").
            IsFolderOf    = (Parts[3] ?? "").StartsWith("folder");
        }



        /// <summary>
        /// This returns a function which given a parameter dictionary, builds a title 
        /// for the child nodes in the tree.
        /// </summary>
        /// <param name="SourceType"></param>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        private Func<ParameterDictionary, string> GetTreeNodeTitleBuilder(Type SourceType, ParameterDictionary Parameters) {
            var GalsanexObject    = Activator.CreateInstance(SourceType) as IGalsanexLinqObject;
            if (Parameters != null && GalsanexObject != null) {
            }
            return p => "(Unable to derive a title)";
        }


        /// <summary>
        /// Actually builds the context menu for this item.
        /// </summary>
        /// <param name="SourceViewName">The view that represents the return type that produced the grid is being used to 
        /// build the tree node</param>
        /// <param name="Items"></param>
        private List<ContextMenuConfiguration> BuildContextMenuFromGrid(Type SourceViewName, FormConfiguration Layout, Func<SelectionConfiguration, bool> SelectionSelector, out Type EditView, out string EditCommand, bool AddGridDoubleClick) {
            ViewConfiguration Source = Activator.CreateInstance(SourceViewName) as ViewConfiguration;

            GridConfiguration _grid           = Layout.Items.GetFirstGrid();
            EditView                          = SourceViewName;
            // The edit command starts as the grid's double-click property name. It is replaced by
            // the state's or view link's command when that property resolves.
            EditCommand                       = _grid.DoubleClickPropertyName;
            string editCommand                = "Edit";
            ParameterMap editParameterMapping = null;
            if (!string.IsNullOrEmpty(_grid.DoubleClickPropertyName)) {
                //Pull the view, command and map out for each specified type
                PropertyInfo Prop = SourceViewName.GetProperty(EditCommand);
                // This assumes the double-click property exists on the source view. A missing
                // property leaves Prop null.
                if (Prop.PropertyType == typeof(StateConfiguration)) {
                    StateConfiguration sc = Source.GetValue<StateConfiguration>(EditCommand);
                    if (sc != null) {
                        EditCommand           = sc.Command;
                        if (sc.Label != null && !string.IsNullOrEmpty(sc.Label.Text)) editCommand    = sc.Label.Text;
                        editParameterMapping  = sc.ParameterMapping;
                    }
                }
                else if (Prop.PropertyType == typeof(ViewLinkConfiguration)) {
                    ViewLinkConfiguration vc = Source.GetValue<ViewLinkConfiguration>(EditCommand);
                    if (vc != null) { 
                        EditCommand           = vc.Command;
                        EditView              = vc.ViewName;
                        editParameterMapping  = vc.ParameterMapping;
                        if (vc.Label != null && !string.IsNullOrEmpty(vc.Label.Text)) editCommand = vc.Label.Text ;
                    }
                }

                // If the resolved configuration has no command, "EDIT" is used.
                EditCommand                       = EditCommand ?? "EDIT";
            }

            //If the double-click property name is "EDIT", we need to derive this 
            //grid-with-edit form, otherwise, just use the bare bones "EDIT"
            List<ContextMenuConfiguration> ContextMenu = new List<ContextMenuConfiguration>();
            if (AddGridDoubleClick) {
                ContextMenu.Add(new ContextMenuConfiguration() {
                    Title            = editCommand,
                    IconClass        = "tw-icon-edit",
                    ViewName         = EditView,
                    StateCommand     = EditCommand,
                    Map              = editParameterMapping
                });
            }

            foreach (ToolbarItemConfiguration item in Layout.TopToolbar ?? new List<ToolbarItemConfiguration>()) {
                if (item.Type != ToolbarItemType.Button || string.IsNullOrEmpty(item.PropertyName)) continue;
                // The double-click action already heads the menu, so it is not added a second
                // time.
                if (item.PropertyName == _grid.DoubleClickPropertyName) continue;

                //Completely derive the state configuration to be used....
                Type viewType                        = SourceViewName;
                string Command                       = null;
                string LayoutCommand                 = null;
                ViewLinkConfiguration _vlc           = Source.GetViewLink(item.PropertyName);
                ActionableConfiguration _ac          = Source.GetActionableByPropertyName(item.PropertyName);
                ParameterMap ParameterMapping        = item.Map;

                LabelConfiguration LabelUsed         = item.Label;
                SelectionConfiguration _selection    = item.Selection;
                // Selection, mapping and label come from the toolbar item first, then from the
                // view link, then from the actionable. Values from the item win.
                if (_selection == null) {
                    if (_vlc != null && _vlc.Selection != null) {
                        ParameterMapping                  = ParameterMapping  ?? _vlc.ParameterMapping;
                        _selection                        = _vlc.Selection;
                        if (LabelUsed == null && _vlc.Label     != null) LabelUsed = _vlc.Label;
                    } else if (_ac != null && _ac.Selection != null) {
                        _selection                        = _ac.Selection;
                        ParameterMapping                  = ParameterMapping  ?? _ac.ParameterMapping;
                        if (LabelUsed == null && _ac.Label     != null) LabelUsed = _ac.Label;
                    }
                }

                if (_vlc != null) {
                    viewType           = _vlc.ViewName;
                    Command            = _vlc.Command;
                    LayoutCommand      = _vlc.LayoutCommand;
                    ParameterMapping   = ParameterMapping ?? _vlc.ParameterMapping;
                } else if (_ac != null) {
                    Command            = _ac.Command;
                } else { 
                    // Toolbar items that resolve to neither a view link nor an actionable are left
                    // out of the menu.
                    continue; 
                }

                LabelUsed = LabelUsed ?? new LabelConfiguration();
                // An empty label text falls back to the quick tip, then to a name derived from a
                // known icon class.
                if (string.IsNullOrEmpty(LabelUsed.Text)) {
                    if (!string.IsNullOrEmpty(LabelUsed.QuickTip)) LabelUsed.Text = LabelUsed.QuickTip;
                }
                if (string.IsNullOrEmpty(LabelUsed.Text)) {
                    switch (LabelUsed.IconClass) {
                        case "tw-icon-addnew": LabelUsed.Text = "New"; break;
                        case "tw-icon-advanced": LabelUsed.Text = "Advanced"; break;
                        case "tw-icon-edit": LabelUsed.Text = "Edit"; break;
                    }
                }

                if (_selection != null && SelectionSelector.Invoke(_selection)) {
                    ContextMenu.Add(new ContextMenuConfiguration() {
                        Title             = LabelUsed.Text,
                        IconClass         = LabelUsed.IconClass,
                        ViewName          = viewType,
                        StateCommand      = Command,
                        LayoutCommand     = LayoutCommand,
                        Map               = ParameterMapping,
                        PropertyName      = "EditTreeNode"
                    });
                }
            }
            return ContextMenu;
        }

        #endregion

        #region My Default toolbar options and form adjustments.

        /// <summary>
        /// The default confirmation when close is used shown on entry/edit 
        /// forms, so that the user knows they will lose changes if 
        /// they exit all the way. The default is "Are you sure you want to 
        /// cancel without saving? Cancel?"
        /// </summary>
        public virtual ConfirmationConfiguration CancelConfirmation {
            get {
                return new ConfirmationConfiguration() {
                    Message = "Are you sure you want to cancel without saving?",
                    Title   = "Cancel?"
                };
            }
        }

        /// <summary>
        /// Simple shortcut to provide a standard button that appears in form layouts 
        /// and does the standard save AND close.
        /// </summary>
        public virtual ActionConfiguration SaveAndClose {
            get {
                // Save is read again on each access. The changes here assume it returns a new
                // instance every time.
                var a                = this.Save;
                a.PropertyName       = "SaveAndClose";
                a.Command            = "SAVEANDCLOSE";
                a.Close              = true;
                a.Selection          = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                a.Label              = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
                return a;
             }
         }

        /// <summary>
        /// Quick shortcut for a save and continue button (save with a dirty refresh on the form)
        /// </summary>
        public virtual ActionConfiguration SaveAndContinue {
            get {
                var a                         = this.Save;
                a.Command                     = "SAVEANDCONTINUE";
                a.Selection                   = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                a.OnSuccessChangeToCommand    = "EDIT";
                a.Label                       = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
                return a;
            }
        }

        /// <summary>
        /// Provides a easy to use action to save the record and also set up a new record.
        /// </summary>
        public virtual ActionConfiguration SaveAndNew {
            get {
                var a           = this.Save;
                a.Method        = this.SaveNewMethodConfiguration;
                a.PropertyName  = "SaveAndNew";
                a.Command       = "SAVEANDNEW";
                a.Refresh       = true;
                a.Label         = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandcontinue");
                return a;
            }
        }

        /// <summary>
        /// A shortcut to a button for force closing a form.
        /// </summary>
        public virtual ActionConfiguration Close {
            get {
                return new ActionConfiguration() {
                    PropertyName    = "Close",
                    Command         = "CLOSE",
                    Close           = true,
                    Label           = LabelConfiguration.TextAndIcon("Close", "tw-icon-close"),
                    Dirty           = new DirtyConfiguration() {
                        Label = LabelConfiguration.TextAndIcon("Cancel", "tw-icon-cancel")
                    }
                };
            }
        }

        /// <summary>
        /// Override this to change the label for the default delete action button.
        /// </summary>
        public virtual LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIconAndQtip("", "tw-icon-delete", "Delete"); } }

        /// <summary>
        /// Override this to change the delete confirmation on the data grid toolbar
        /// </summary>
        public virtual ConfirmationConfiguration DeleteConfirmation {
            get {
                return new ConfirmationConfiguration() {
                    Message = "Are you sure you want to delete these records?",
                    Title   = "Bulk Delete",
                    Type    = ConfirmationType.YesNo
                };
            }
        }
        #endregion

        #region helpers

        private List<string> GetGridDataFields(List<GridColumnConfiguration> Columns) {
            if (Columns == null) return null;
            return (from c in Columns where !string.IsNullOrEmpty(c.PropertyName) select c.PropertyName).Distinct().ToList();
        }

        private List<GridColumnConfiguration> GetGridColumns(List<GridColumnConfiguration> Columns) {
            if (Columns == null) return null;
            return (from i in Columns where i.Width > 0 select i).ToList();
        }

        //Field types are special as they do not have PropertyNames.
        private readonly FieldType[] _NON_INPUT_FIELD_TYPES = 
            new FieldType[] { FieldType.Button, FieldType.Template, FieldType.PieChart, FieldType.Logout };

        /// <summary>
        /// Provides a method for subclasses to easily build up their getDataFields...
        /// </summary>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public List<string> GetFormDataFields(List<LayoutFieldConfiguration> Fields, string[] AdditionalDataFields) {
            // Null fields yield null, and callers replace it with an empty list where they guard
            // for it.
            if(Fields == null) return null;
            // Only field configurations with a property name count. Buttons, templates, charts and
            // logout fields are left out. Duplicates are removed while the first order is kept.
            var Output      = (from i in Fields 
                               where !string.IsNullOrEmpty(i.PropertyName) && 
                                   i is FieldConfiguration && 
                                   !this._NON_INPUT_FIELD_TYPES.Contains((i as FieldConfiguration).FieldType) select i.PropertyName).Distinct().ToList();

            if (AdditionalDataFields != null) {
                foreach(var item in AdditionalDataFields) if (!Output.Contains(item)) Output.Add(item);
            }

            var Containers  = (from i in Fields where i.Type == LayoutFieldType.Container select i).ToList();
            if (Containers != null && Containers.Count > 0) {
                foreach(LayoutFieldConfiguration i in Containers) {
                    // embed the data fields
                    ContainerConfiguration ConfInternal = i as ContainerConfiguration;
                    if (ConfInternal != null) {
                        // Containers are walked recursively. Additional fields are passed only at
                        // the top level.
                        var internalFields = this.GetFormDataFields(ConfInternal.Items, null);
                        if (internalFields != null && internalFields.Count > 0) {
                            foreach(var s in internalFields) if (!string.IsNullOrEmpty(s) && !Output.Contains(s)) Output.Add(s);
                        }
                    }
                }
            }

            return Output;
        }

        //This provides some tools that allows you to get the state by 
        //name, not just from the GetMethod on ApplicationLogic.
        internal MethodInfo GetAppLogicMethod(string MethodName, Type[] Signature) {
            var TappLogic      = typeof(Tapplogic);
            // The method must be public and static on Tapplogic, or on a base type through
            // FlattenHierarchy, with the exact parameter signature. Otherwise, construction throws
            // with the expected signature.
            var Method         = TappLogic.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy,  null, Signature, null);
            
            if (Method == null) {
                List<string> S  = new List<string>();
                foreach(var item in Signature) S.Add(item.Name);
                throw new Exception(string.Format("Use of CrudViewBase requires that Tapplogic ({0}) have a public method called {1} which takes {2}.", typeof(Tapplogic).FullName, MethodName, string.Join(",", S.ToArray())));
            }

            return Method;
        }

        //The supported set of field types that can get focus first.
        private static readonly FieldType[] _CAN_GET_FIRST_FOCUS = new FieldType[] {
            FieldType.Auto,         FieldType.Picklist,     FieldType.TextArea,     FieldType.TextBox,
            FieldType.HtmlEditor,   FieldType.MoneyField,   FieldType.NumberField,  FieldType.Password,
            FieldType.CheckBox,     FieldType.ComboBox,     FieldType.DatePicker,   FieldType.FileUpload, 
            FieldType.TimeField,    FieldType.TimePicker
        };

        /// <summary>
        /// Returns the first field configured in supplied array that can receive initial focus. This 
        /// is the first field that allows data entry in the TRUE sense.  objecst that are disabled 
        /// or do not support popping in data or attention to detail don't count in this regard.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public static string MarkFirstFocusField(List<LayoutFieldConfiguration> fields){
            return MarkFirstFocusField(fields, false);
        }

        /// <summary>
        /// Can be set up using the "found" paramater
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="found"></param>
        public static string MarkFirstFocusField(List<LayoutFieldConfiguration> fields, bool found)
        {
            foreach (LayoutFieldConfiguration field in fields) {
                var internalField = field as ContainerConfiguration;
                if(internalField != null)
                {
                    // Containers are searched depth-first, so a field inside an earlier container
                    // wins over a later top-level field.
                    string result = MarkFirstFocusField(internalField.Items, found);
                    if (!string.IsNullOrEmpty(result)) return result;
                } else if (!found && field.Type == LayoutFieldType.Field) {
                    var FieldSet = field as FieldConfiguration;
                    if (FieldSet != null) {
                        if (!FieldSet.Disabled && _CAN_GET_FIRST_FOCUS.Contains(FieldSet.FieldType)) {
                            if (!string.IsNullOrEmpty(FieldSet.PropertyName)) {
                                return FieldSet.PropertyName;
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the property name of the first field that can receive initial focus.
        /// </summary>
        /// <param name="fields"></param>
        public static string FirstFocusableField(List<LayoutFieldConfiguration> fields)
        {
            foreach (LayoutFieldConfiguration field in fields) {
                ContainerConfiguration internalField = field as ContainerConfiguration;
                if (internalField != null) {
                    var result = FirstFocusableField(internalField.Items);
                    if (!string.IsNullOrEmpty(result)) return result;
                } else if (field.Type == LayoutFieldType.Field) {
                    FieldConfiguration FieldSet = field as FieldConfiguration;
                    if (FieldSet != null) {
                        if (!FieldSet.Disabled && _CAN_GET_FIRST_FOCUS.Contains(FieldSet.FieldType)) {
                            if (!string.IsNullOrEmpty(FieldSet.PropertyName)) return FieldSet.PropertyName;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Gets a flag which signified that there is a focus field or not from the supplied 
        /// fields in the typed lists.
        /// </summary>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public static bool HasFocusSet(List<LayoutFieldConfiguration> Fields) {
            bool Output = false;
            foreach(LayoutFieldConfiguration field in Fields) {
                ContainerConfiguration internalField = field as ContainerConfiguration;
                if (internalField != null){
                     // Once Output is true, the remaining plain fields are skipped. Containers are
                     // still searched, but the result cannot become false again.
                     Output = Output || HasFocusSet(internalField.Items);
                }  else if (!Output && field.Type == LayoutFieldType.Field) {
                    var FieldSet = field as FieldConfiguration;
                    if (FieldSet != null) {
                        if (!FieldSet.Disabled && _CAN_GET_FIRST_FOCUS.Contains(FieldSet.FieldType)) {
                            return true;
                        }
                    }
                }
            }

            return Output;
        }

        /// <summary>
        /// Helper to set up a toolbar button for help
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static ToolbarItemConfiguration MakeHelpLink(string url) { 
            return ToolbarItemConfiguration.LabelItem(string.Format("<a class='tw-icon-help' qtip='View Help' target='_galsanex_help' href='{0}'>Help</a>", url));
        }

        /// <summary>
        /// Shortcut to set up a AdminViewSetting for the ViewSecurity
        /// object.
        /// </summary>
        /// <param name="PermissionCode"></param>
        /// <returns></returns>
        public virtual ViewSecurity GetSecureWith(string PermissionCode) {
            return new ViewSecurity(typeof(T), PermissionCode);
        }

        //Helper method used to set this...
        public static void AdjustGridSort(LayoutConfiguration form){
            if(form  == null) return;
            // A sort is added only when none is set. It prefers the Order, ParentTitle, then Title
            // columns, and otherwise the first visible column with a property, always ascending.
            if(form.InitialSort == null && form.Items.Count > 0) {
                GridConfiguration Gc = form.Items.Where(x => x is GridConfiguration).FirstOrDefault() as GridConfiguration;
                if(Gc == null) return;
                string SortProperty = null;
                if (Gc.ColumnSetup.Where(x => x.PropertyName == "Order").FirstOrDefault() != null)          SortProperty = "Order";
                else if (Gc.ColumnSetup.Where(x => x.PropertyName == "ParentTitle").FirstOrDefault() != null) SortProperty = "ParentTitle";
                else if (Gc.ColumnSetup.Where(x => x.PropertyName == "Title").FirstOrDefault() != null)       SortProperty = "Title";

                if(SortProperty == null){
                    foreach(GridColumnConfiguration item in Gc.ColumnSetup) if(item.Width > 0 && !string.IsNullOrEmpty(item.PropertyName)) {
                        SortProperty = item.PropertyName;
                        break;
                    }
                }

                if(SortProperty != null) form.InitialSort = new SortBy() { PropertyName = SortProperty, Direction = SortDirection.Forward };
            }
        }

        /// <summary>
        /// Provides a convenient way to set up a an entry fieldset for forms
        /// </summary>
        /// <returns></returns>
        public static FieldSetConfiguration GetModifiableFieldset(string MapToPrimaryKeyID) {
            return new FieldSetConfiguration() {
                Label        = LabelConfiguration.TextOnly("System"),
                CssClass     = "tw-modifiable-fieldset",
                Items        = CrudViewBase<T, TFull, Tapplogic, Tdata>.GetModifiableFields(MapToPrimaryKeyID),
                Collapsed    = true,
                Collapsible  = true,
                Layout       = FieldSetLayout.Column
            };
        }

        /// <summary>
        /// Gets fields that can be used in a FieldSetConfiguration or by any list of layouts requiring 
        /// a container field that supports layout fields.
        /// </summary>
        /// <param name="MapToPrimaryKeyID"></param>
        /// <returns></returns>
        private static List<LayoutFieldConfiguration> GetModifiableFields(string MapToPrimaryKeyID)
        {
            var fields = new List<LayoutFieldConfiguration>() { 
                FieldConfiguration.Button("ViewModificationData")
            };

            //Check to see if the history view exists...
            if (CrudViewBase<T, TFull, Tapplogic, Tdata>.IsHistorical())
            {
                // The history button is added only when T has the historical trait and the history
                // view type can be loaded at runtime.
                var intType = Type.GetType(_HistoryViewTypeName);
                if (intType != null) fields.Add(
                    FieldConfiguration.Button("ViewHistory").WithMap(new ParameterMap(MapToPrimaryKeyID, "PrimaryKeyID"))
                );
            }

            if (CrudViewBase<T, TFull, Tapplogic, Tdata>.ShowObjectPermission())
            {
            }
            return fields;
        }

        /// <summary>
        /// Helper for derived classes. The empty string will be set to label is not set.
        /// </summary>
        /// <returns></returns>
        public static TabItemConfiguration GetModifiableTab(string MapToPrimaryKeyID)
        {
            return new TabItemConfiguration {
                Label       = LabelConfiguration.TextOnly("System"),
                PanelLayout = "form",
                Padding     = 20,
                Closable    = false,
                Items       = new List<LayoutFieldConfiguration>() {
                    ContainerConfiguration.Horizontal(
                        SizeConfiguration.Anchor95,
                        CrudViewBase<T, TFull, Tapplogic, Tdata>.GetModifiableFields(MapToPrimaryKeyID)
                    ).WithCssClass("tw-modifiable-fields-tab")
                 }
            };
        }

        /// <summary>
        /// Allows you to view the history for this object.
        /// </summary>
        public ViewLinkConfiguration ViewHistory
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName                = Type.GetType(_HistoryViewTypeName),
                    Command                 = "FORPARENT",
                    Label                   = LabelConfiguration.TextAndIcon("View History", "tw-icon-edit"),
                    Selection               = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch                  = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Provides a method for linking into object permission maintenence
        /// </summary>
        public ViewLinkConfiguration ViewObjectPermissions
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName                = Type.GetType(_ObjectPermissionViewTypeName),
                    Command                 = "GRID",
                    Label                   = LabelConfiguration.TextAndIcon("View Object Permissions", "tw-icon-edit"),
                    Selection               = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch                  = LaunchConfiguration.Window
                };
            }
        }

        private static bool IsHistorical() {
            // The trait type is resolved by name. If its assembly is absent, no history is shown.
            var HT = Type.GetType("Galsanex.Platform.Application.HistoricalTrait, Galsanex.Platform.Application");
            if (HT != null) return TraitAttribute.HasTrait<T>(HT);
            return false;
        }

        private static bool ShowObjectPermission()
        {
            return Type.GetType(_ObjectPermissionViewTypeName) != null;
        }

        private bool IsOpenJoin() {
            Type _this_view_type = this.GetType();
            return _this_view_type.GetProperty("ParentID") != null && _this_view_type.GetProperty("ParentSystemClassID") != null;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    ///<summary>The configuration for an item that goes onto the toolbar of a SketchOpsView</summary>
    public class ToolbarItemConfiguration
    {
        ///<summary>The property name this item is bound to.</summary>
        public string PropertyName { get; set; }
        ///<summary>The toolbar item type to use.</summary>
        public virtual ToolbarItemType Type { get; set; }
        ///<summary>The label configuration.</summary>
        public LabelConfiguration Label { get; set; }
        ///<summary>The launch configuration.</summary>
        public LaunchConfiguration Launch { get; set; }
        ///<summary>The size configuration.</summary>
        public SizeConfiguration Size { get; set; }
        ///<summary>The selection configuration.</summary>
        public SelectionConfiguration Selection { get; set; }
        ///<summary>The dirty configuration.</summary>
        public DirtyConfiguration Dirty { get; set; }
        ///<summary>Whether or not to set ENTER on this. Not recommended for any items other than special ones.</summary>
        public bool ENTER { get; set; }
        ///<summary>Whether or not to set ESC on this. Not recommended for any items other than special ones.</summary>
        public bool ESC { get; set; }
        ///<summary>The key to bind with ctrl on.</summary>
        public string CtrlKey { get; set; }
        ///<summary>The string of property names, comma separated, that represents properties this items changes on the
        ///view state and therefore it should re-execute the dynamic actions, etc.</summary>
        ///<remarks>Only items that cause state changes should do this; if not specified, the item will not cause
        ///data aware refresh.</remarks>
        public string DataAwarenessPropertyNames { get; set; }
        ///<summary>The class id that is the system class of this filter.</summary>
        public System.Nullable<int> SystemFilterSystemClassID { get; set; }
        ///<summary>The map of filter object and filter result property that represent the values that relevant picklists
        ///take a dependency upon.</summary>
        public ParameterMap Map { get; set; }
        ///<summary>The more applicable data aware configuration, when this is used instead of property names.</summary>
        public DataAwareChangeConfiguration DataAwareness { get; set; }
        ///<summary>If configured as a picklist with static mode, the picklist items that should be displayed.</summary>
        public List<PickListItem> PickListItems { get; set; }
        /// <summary>
        /// If filters type, the type of filters to use
        /// </summary>
        public Type FilterType { get; set; }
        ///<summary>Whether or not to reload the page after logging out.</summary>
        public bool ReloadAfterLogout { get; set; }
        ///<summary>If ViewLauncher type, the view name to launch</summary>
        public Type ViewName { get; set; }
        ///<summary>If ViewLauncher type, the command to use for the launched view once loaded.</summary>
        public string Command { get; set; }
        ///<summary>If ViewLauncher type, the layout command to use when launching the view.</summary>
        public string LayoutCommand { get; set; }
        ///<summary>If ViewLauncher type, the picklist to use in combination with the view name and state command</summary>
        public Type PicklistName { get; set; }
        ///<summary>STARTTIME Picklist item in particular; should we force a value selection before running.</summary>
        public bool Required { get; set; }
        ///<summary>Don't use cascading filters with a picklist</summary>
        public bool DontUseColumnFilters { get; set; }
        /// <summary>
        /// Whether or not to show the clear button for a picklist
        /// </summary>
        public bool ShowClearButton { get; set; }
        ///<summary>The primitive type for picklists.</summary>
        public PrimitiveType PrimitiveType { get; set; }
        /// <summary>
        /// Any parameters that should be sent with the ajax call; note also, that a combination of property name, contructing
        ///object and method name can also call ajax; this is how the javascript library finds additional parameters to send to the ajax handler.
        /// </summary>
        public ParameterDictionary Parameters { get; set; }
        /// <summary>The redirect url after logging out when redirecting is chosen.</summary>
        public string RedirectToAfterLogout { get; set; }
        /// <summary>
        /// A view state object that represents a security test that must apply for this item to be configured
        /// on the toolbar.
        /// </summary>
        public ViewSecurity SecureWith { get; set; }
        /// <summary>
        /// Any picklists that don't have the column filter mode, should ALSO not refresh whenever another picklist changes.
        /// </summary>
        public bool DoNotRefreshOnPicklistChange { get; set; }
        ///<summary>Don't include the item "--None--" at the top of a picklist.</summary>
        public bool DontIncludeWhenNone
        {
            get
            {
                // The backing field starts true, so a new item omits the "--None--" entry unless
                // this is set to false.
                return _dontinclude;
            }
            set
            {
                _dontinclude = value;
            }
        }
        /// <summary>
        /// If true, then the value of this item will be included in the view params
        /// collection that is otherwise created and sent with a toolbar command action.
        /// </summary>
        public Boolean IncludeInViewParams { get; set; }
        /// <summary>
        /// The security behavior configuration.
        /// </summary>
        public SecurityBehaviorConfiguration SecurityBehavior { get; set; }
        /// <summary>May specify the initial user's current date/time selection.</summary>
        public System.Nullable<System.DateTime> InitialStart { get; set; }
        /// <summary>May specify the initial user's current date/time selection.</summary>
        public System.Nullable<System.DateTime> InitialEnd { get; set; }
        /// <summary>Require a picklist have a value.</summary>
        public bool RequireValue { get; set; }
        /// <summary>Whether to send the ctrl/alt/shift key status.</summary>
        public bool SendModifiers { get; set; }
        /// <summary>Upon load, focus the cursor on this property name</summary>
        public string FocusOnPropertyName { get; set; }
        /// <summary>Initial value to set</summary>
        public string InitialValue { get; set; }
        ///<summary>Create an actions grouping from a given set of actions.</summary>
        public static ToolbarItemConfiguration GroupedActions(LabelConfiguration label, params string[] PropertyNames)
        {
            // A null names array keeps GroupedActionPropertyNames null rather than an empty list;
            // ToList copies the array, so later changes to the caller's array do not reach the
            // item.
            return new ToolbarItemConfiguration()
            {
                Type = ToolbarItemType.GroupedActions,
                GroupedActionPropertyNames = (PropertyNames == null) ? null : System.Linq.Enumerable.ToList(PropertyNames),
                Label = label
            };
        }
        ///<summary>The fields that the grouped actions controls.</summary>
        public List<string> GroupedActionPropertyNames { get; set; }
        ///<summary>Returns a simple action item with the given property name.</summary>
        public static ToolbarItemConfiguration Action(string property_name)
        {
            // Every Action overload produces a Button; they differ only in which label, launch and
            // size settings are filled.
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name
            };
        }
        public static ToolbarItemConfiguration Action<T>(System.Linq.Expressions.Expression<Func<T, object>> property) => Action(Galsanex.Common.Lib.Extension.PropertyName(property));

        ///<summary>Whether the item is listed among the toolbar items of the window that opened this one.</summary>
        public bool InOtherWindowList { get; set; }
        ///<summary>Returns an action item, listed in the opening window's toolbar list when inOtherWindowList.</summary>
        public static ToolbarItemConfiguration Action(string property_name, bool inOtherWindowList)
        {
            ToolbarItemConfiguration itm = Action(property_name);
            itm.InOtherWindowList = inOtherWindowList;
            return itm;
        }
        ///<summary>Returns an action item with the specified layout command.</summary>
        public static ToolbarItemConfiguration Action(string property_name, string layout_command)
        {
            // Reuses the basic builder so the type and property name stay consistent with the
            // other Action overloads.
            ToolbarItemConfiguration itm = Action(property_name);
            itm.LayoutCommand = layout_command;
            return itm;
        }
        ///<summary>Returns an action item with a particular label setting.</summary>
        ///<remarks>Use for specifying the legacy button shortcut key.</remarks>
        public static ToolbarItemConfiguration Action(string property_name, LabelConfiguration label)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Label = label
            };
        }
        ///<summary>Returns an action item with a particular launch setting.</summary>
        public static ToolbarItemConfiguration Action(string property_name, LaunchConfiguration launch_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Launch = launch_override,
            };
        }
        ///<summary>Returns an action item with a particular size configuration.</summary>
        public static ToolbarItemConfiguration Action(string property_name, SizeConfiguration size_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Size = size_override
            };
        }
        ///<summary>Returns an action item with a particular launch and size configuration.</summary>
        public static ToolbarItemConfiguration Action(string property_name, LaunchConfiguration launch_override, SizeConfiguration size_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Launch = launch_override,
                Size = size_override
            };
        }
        ///<summary>Returns an action item with a particular label and launch configuration</summary>
        ///<remarks>Use for specifying the legacy button shortcut key.</remarks>
        public static ToolbarItemConfiguration Action(string property_name, LabelConfiguration label, LaunchConfiguration launch_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Label = label,
                Launch = launch_override
            };
        }
        ///<summary>Returns an action item with a particular label and size configuration</summary>
        public static ToolbarItemConfiguration Action(string property_name, LabelConfiguration label, SizeConfiguration size_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Label = label,
                Size = size_override
            };
        }
        ///<summary>Returns an action item with a particular label, launch, and size configuration</summary>
        ///<remarks>Use for specifying the legacy button shortcut key.</remarks>
        public static ToolbarItemConfiguration Action(string property_name, LabelConfiguration label, LaunchConfiguration launch_override, SizeConfiguration size_override)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Button,
                PropertyName = property_name,
                Launch = launch_override,
                Label = label,
                Size = size_override
            };
        }
        ///<summary>Returns a filters group item.</summary>
        public static ToolbarItemConfiguration Filters(Type filtertype)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Filters,
                FilterType = filtertype
            };
        }
        ///<summary>Returns a filters group item that is created by a class id the is a system class definition.</summary>
        public static ToolbarItemConfiguration SystemFilters(int SystemClassID)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.SystemFilters,
                SystemFilterSystemClassID = SystemClassID
            };
        }
        ///<summary>Returns a filters group item.</summary>
        public static ToolbarItemConfiguration FiltersInToolbar(Type filtertype)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.FiltersInToolbar,
                FilterType = filtertype
            };
        }
        ///<summary>Returns a filters group item that is created by a class id the is a system class definition.</summary>
        public static ToolbarItemConfiguration SystemFiltersCategorized(int SystemClassID)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.SystemFiltersCategorized,
                SystemFilterSystemClassID = SystemClassID
            };
        }
        ///<summary>Returns a label-only item.</summary>
        public static ToolbarItemConfiguration LabelItem(string text)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Label,
                Label = LabelConfiguration.TextOnly(text)
            };
        }
        ///<summary>Returns a view launcher.</summary>
        public static ToolbarItemConfiguration ViewLauncher(string propertyname, Type viewname, string statecommand, Type picklistname)
        {
            // PropertyName is set as well as the view type, since the launcher posts under that
            // property name like other items.
            return new ToolbarItemConfiguration
            {
                PropertyName = propertyname,
                Type = ToolbarItemType.Launcher,
                ViewName = viewname,
                Command = statecommand,
                PicklistName = picklistname
            };
        }
        ///<summary>Returns a view launcher with a label</summary>
        public static ToolbarItemConfiguration ViewLauncher(string propertyname, Type viewname, string statecommand, Type picklistname, string label)
        {
            ToolbarItemConfiguration item = ViewLauncher(propertyname, viewname, statecommand, picklistname);
            item.Label = LabelConfiguration.TextOnly(label);
            return item;
        }
        /// <summary>Returns a view launcher with parameters that requires a value</summary>
        public static ToolbarItemConfiguration ViewLauncher(string propertyname, Type viewname, string statecommand, Type picklistname, ParameterDictionary parameters)
        {
            // Supplying parameters also forces RequireValue, so this launcher will not run without
            // a picklist value.
            ToolbarItemConfiguration item = ViewLauncher(propertyname, viewname, statecommand, picklistname);
            item.Parameters = parameters;
            item.RequireValue = true;
            return item;
        }

        /// <summary>A simple sort order selector picklist</summary>
        public static ToolbarItemConfiguration Sort
        {
            get
            {
                // A new instance is returned on every read, so changes to one Sort item never leak
                // into another toolbar.
                return new ToolbarItemConfiguration
                {
                    Type = ToolbarItemType.Sort,
                };
            }
        }
        /// <summary>A simple search box -- filterable and coupled to the view filtering system.</summary>
        public static ToolbarItemConfiguration Search
        {
            get
            {
                // Like Sort, each read builds a fresh item so the fluent setters can be applied
                // safely.
                return new ToolbarItemConfiguration
                {
                    Type = ToolbarItemType.Search
                };
            }
        }
        /// <summary>A logout button.</summary>
        public static ToolbarItemConfiguration Logout()
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.Logout,
                Label = new LabelConfiguration
                {
                    Text = "Log Out",
                    IconClass = "tw-icon-logout"
                }
            };
        }
        /// <summary>A logout button redirecting after logout</summary>
        public static ToolbarItemConfiguration Logout(bool reload, string redirectto)
        {
            // Starts from the plain logout button so the label and icon stay the same as the
            // default.
            ToolbarItemConfiguration itm = Logout();
            itm.ReloadAfterLogout = reload;
            itm.RedirectToAfterLogout = redirectto;
            return itm;
        }

        ///<summary>Returns the configured picklist in ajax mode.</summary>
        public static ToolbarItemConfiguration Picklist(Type picklisttype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button, bool use_static_mode, bool dont_use_col_filters, bool dont_include_when_none, string InitialValue)
        {
            ToolbarItemConfiguration item = new ToolbarItemConfiguration
            {
                Label = LabelConfiguration.TextOnly(label),
                PropertyName = propertyname,
                Type = ToolbarItemType.Picklist,
                Size = SizeConfiguration.WidthValue(width),
                PicklistName = picklisttype,
                PrimitiveType = property_type,
                ShowClearButton = show_clear_button,
                DontUseColumnFilters = dont_use_col_filters,
                DontIncludeWhenNone = dont_include_when_none,
                InitialValue = InitialValue
            };
            //If use static mode, setup the picklist items.
            if (use_static_mode)
            {
                // The type is created through its public parameterless constructor; a type without
                // one makes this throw, while a type that is not a PickList yields null and leaves
                // PickListItems unset.
                PickList pl = Activator.CreateInstance(picklisttype) as PickList;
                if (pl != null)
                {
                    // Items are read once here, at configuration time, so a static picklist shows
                    // the list as it was when the toolbar was built.
                    item.PickListItems = pl.GetItems();
                }
            }
            //Return the item;
            return item;
        }
        ///<summary>Returns the configured picklist in ajax mode.</summary>
        public static ToolbarItemConfiguration Picklist(Type picklisttype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button, bool use_static_mode, bool dont_use_col_filters, bool dont_include_when_none)
        {
            // Passing null leaves InitialValue unset, so the picklist starts with no preselected
            // value.
            return Picklist(picklisttype, propertyname, property_type, label, width, show_clear_button, use_static_mode, dont_use_col_filters, dont_include_when_none, null);
        }
        ///<summary>Returns the configured picklist in ajax mode.</summary>
        public static ToolbarItemConfiguration Picklist(Type picklisttype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button, bool use_static_mode, bool dont_use_col_filters)
        {
            // This overload passes true for dont_include_when_none, matching the property's
            // default, so the "--None--" entry is left out.
            return Picklist(picklisttype, propertyname, property_type, label, width, show_clear_button, use_static_mode, dont_use_col_filters, true, null);
        }
        ///<summary>Returns the configured picklist in ajax mode.</summary>
        public static ToolbarItemConfiguration Picklist(Type picklisttype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button, bool use_static_mode)
        {
            // Column filters stay on (false) when the caller does not say otherwise.
            return Picklist(picklisttype, propertyname, property_type, label, width, show_clear_button, use_static_mode, false);
        }
        ///<summary>Returns the configured picklist in ajax mode.</summary>
        // The short forms callers write: no clear button, the common 100 width.
        public static ToolbarItemConfiguration Picklist(Type picklistype, string propertyname, PrimitiveType property_type = PrimitiveType.String, string label = null, int width = 100) => Picklist(picklistype, propertyname, property_type, label, width, false);

        public static ToolbarItemConfiguration Picklist(Type picklistype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button)
        {
            // Without use_static_mode the items are not loaded here, so the picklist stays in ajax
            // mode.
            return Picklist(picklistype, propertyname, property_type, label, width, show_clear_button, false);
        }
        ///<summary>Returns the configured picklist with column filter mode and won't refresh the page when changed.</summary>
        public static ToolbarItemConfiguration PicklistWithoutRefresh(Type picklistype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button)
        {
            // Defaults to ajax mode; only the static overload fills PickListItems up front.
            return PicklistWithoutRefresh(picklistype, propertyname, property_type, label, width, show_clear_button, false);
        }
        ///<summary>Returns the configured picklist with column filter mode and won't refresh the page when changed.</summary>
        public static ToolbarItemConfiguration PicklistWithoutRefresh(Type picklistype, string propertyname, PrimitiveType property_type, string label, int width, bool show_clear_button, bool use_static_mode)
        {
            //Create an item
            ToolbarItemConfiguration item = new ToolbarItemConfiguration
            {
                Label = LabelConfiguration.TextOnly(label),
                PropertyName = propertyname,
                Type = ToolbarItemType.Picklist,
                Size = SizeConfiguration.WidthValue(width),
                PicklistName = picklistype,
                PrimitiveType = property_type,
                ShowClearButton = show_clear_button,
                DoNotRefreshOnPicklistChange = true
            };
            //If use static mode, setup the picklist items.
            if (use_static_mode)
            {
                // Same rule as the other picklist builder: a type that is not a PickList is
                // skipped, one without a parameterless constructor throws.
                PickList pl = Activator.CreateInstance(picklistype) as PickList;
                if (pl != null)
                {
                    item.PickListItems = pl.GetItems();
                }
            }
            //Return the item;
            return item;
        }
        ///<summary>Returns an item that controls a start and end date selection.</summary>
        public static ToolbarItemConfiguration DateRange(System.Nullable<DateTime> InitialStart, System.Nullable<DateTime> InitialEnd)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.DateRange,
                InitialStart = InitialStart,
                InitialEnd = InitialEnd
            };
        }
        ///<summary>Returns an item that controls a single date selection.</summary>
        public static ToolbarItemConfiguration DatePicker(string PropertyName)
        {
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.DatePicker,
                PropertyName = PropertyName
            };
        }
        ///<summary>Returns an item that launches a system filter.</summary>
        public static ToolbarItemConfiguration LaunchSystemFilter(LabelConfiguration Label, string FilterName)
        {
            // Selection is set to none so launching the filter does not depend on any grid
            // selection.
            return new ToolbarItemConfiguration
            {
                Type = ToolbarItemType.LaunchSystemFilter,
                PropertyName = FilterName,
                Label = Label,
                Selection = SelectionConfiguration.None()
            };
        }
        #region Cool-Commands (fluid syntax)
        ///<summary>Specifies that this item should have a certain selection configuration.</summary>
        public ToolbarItemConfiguration WithSelection(SelectionConfiguration selection)
        {
            // Each fluent setter changes this instance and returns it, so chained calls all act on
            // one item; the shared static builders return new items so this is not shared state.
            this.Selection = selection;
            return this;
        }
        ///<summary>Specifies that this item should have a certain dirty configuration.</summary>
        public ToolbarItemConfiguration WithDirty(DirtyConfiguration dirty)
        {
            this.Dirty = dirty;
            return this;
        }
        ///<summary>Specifies that this item should have extra parameters sent with the childajax call.</summary>
        public ToolbarItemConfiguration WithParameters(ParameterDictionary dict)
        {
            this.Parameters = dict;
            return this;
        }
        ///<summary>Specifies that this item should send along a map in order to specify certain object dependencies.</summary>
        public ToolbarItemConfiguration WithMap(ParameterMap map)
        {
            Map = map;
            return this;
        }
        ///<summary>Specifies that this item should include ctrl/alt/shift data when posting the command.</summary>
        ///<remarks>Default is false because most commands should operate the same regardless of key modifiers.</remarks>
        public ToolbarItemConfiguration WithSendModifiers()
        {
            this.SendModifiers = true;
            return this;
        }
        ///<summary>Specifies that this item should include its value in view params.</summary>
        public ToolbarItemConfiguration WithIncludeInViewParams()
        {
            this.IncludeInViewParams = true;
            return this;
        }
        ///<summary>Specifies that this item should be labeled.</summary>
        public ToolbarItemConfiguration WithLabel(LabelConfiguration label)
        {
            this.Label = label;
            return this;
        }
        ///<summary>Specifies that this item should have ENTER bound to it.</summary>
        public ToolbarItemConfiguration WithENTER()
        {
            this.ENTER = true;
            return this;
        }
        ///<summary>Specifies that this item should have ESC bound to it.</summary>
        public ToolbarItemConfiguration WithESC()
        {
            this.ESC = true;
            return this;
        }
        ///<summary>Specifies that this item should have focus on this control on page load</summary>
        public ToolbarItemConfiguration WithFocusOn(string PropertyName)
        {
            this.FocusOnPropertyName = PropertyName;
            return this;
        }
        ///<summary>Specifies that this item should have this initial value</summary>
        public ToolbarItemConfiguration WithInitialValue(string Value)
        {
            this.InitialValue = Value;
            return this;
        }
        ///<summary>Specifies that this item should have this key combined with Ctrl.</summary>
        public ToolbarItemConfiguration WithCtrlKey(string key)
        {
            this.CtrlKey = key;
            return this;
        }
        ///<summary>Specifies that this item invokes a different command on the server side - bit simpler than having a justdoit handler.</summary>
        public ToolbarItemConfiguration ChangePropertyName(string new_property_name)
        {
            // Only the posted property name changes; label, launch and other settings stay as they
            // were.
            this.PropertyName = new_property_name;
            return this;
        }
        ///<summary>Specifies that this item should have a certain data awareness chain activated by the addition of property names.</summary>
        ///<remarks>The datawareness configuration is the more applicable option most of the time.</remarks>
        public ToolbarItemConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
        {
            this.DataAwareness = aware;
            return this;
        }
        ///<summary>Specifies that this item should have a particular launch config.</summary>
        public ToolbarItemConfiguration WithLaunch(LaunchConfiguration launch)
        {
            this.Launch = launch;
            return this;
        }
        ///<summary>Specifies that this item should have a particular size config.</summary>
        public ToolbarItemConfiguration WithSize(SizeConfiguration size)
        {
            this.Size = size;
            return this;
        }
        ///<summary>Specifies that a picklist item should be set before executing the SketchOps code within this view.</summary>
        public ToolbarItemConfiguration WithRequired()
        {
            this.Required = true;
            return this;
        }
        #endregion
        /// <summary>
        /// Cleans up the toolbar list removing doubled up separators.
        /// </summary>
        public static List<ToolbarItemConfiguration> CleanupToolbarList(List<ToolbarItemConfiguration> toolbar)
        {
            // A new list is always returned, empty when toolbar is null, so callers never get null
            // back and the input list is left untouched.
            List<ToolbarItemConfiguration> newlist = new List<ToolbarItemConfiguration>();
            ToolbarItemConfiguration last = null;
            if (toolbar != null)
            {
                foreach (ToolbarItemConfiguration i in toolbar)
                {
                    // A separator is kept only when the item before it in the input is not a
                    // separator, so runs like Button, Separator, Separator, Button become Button,
                    // Separator, Button.
                    if (i.Type == ToolbarItemType.Separator)
                    {
                        if (last != null)
                        {
                            if (last.Type != ToolbarItemType.Separator)
                            {
                                newlist.Add(i);
                            }
                        }
                        else
                            newlist.Add(i);
                    }
                    else
                    {
                        newlist.Add(i);
                    }
                    // last tracks the previous input item, not the previous kept item, which gives
                    // the same result here because dropped items are always separators.
                    last = i;
                }
            }
            return newlist;
        }
        //Private variables


        private bool _dontinclude = true;
    }
}

/*
 * Holds configuration objects for admin views: query settings sent by the client, row-selection
 * rules, sizing, state actions and subview panels, plus marker attributes placed on methods.
 * QueryModifierConfiguration turns its raw search, sort, filter and paging fields into a
 * QueryModifier through GetModifierTokenFrom. DeriveAndFixUpQueryModifiersForMassBulkActions reads
 * such a configuration from a parameter dictionary, adjusts its searches and strips its paging.
 * The selection, size and subview types are built through static factories and chained With
 * methods, which change and return the same instance. SubviewConfiguration looks up its security
 * settings from the target view on first read and caches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Marks a method with one property to hide from display; without AllowMultiple, a method can
    /// carry only one of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HideInDisplay : Attribute
    {
        public HideInDisplay(string property_name)
        {
            this.PropertyName = property_name;
        }

        public string PropertyName { get; set; }
    }
    /// <summary>
    /// Marks a property to leave out of reports; AllowMultiple lets one method list several
    /// properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
    public class IgnoreForReports : Attribute
    {
        public String PropertyName = null;
        public IgnoreForReports(String PropertyName)
        {
            this.PropertyName = PropertyName;
        }
    }
    /// <summary>
    /// Pairs a property with a pick-list type to use when it is displayed; a method may carry
    /// several pairs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class UsePickListInDisplay : Attribute
    {
        public UsePickListInDisplay(string property_name, Type picklist_type)
        {
            this.PickListType = picklist_type;
            this.PropertyName = property_name;
        }

        public Type PickListType { get; set; }
        public String PropertyName { get; set; }
    }

    /// <summary>
    /// Holds raw query settings from the client; GetModifierTokenFrom converts them into a
    /// QueryModifier.
    /// </summary>
    public class QueryModifierConfiguration
    {
        public Int32 Start { get; set; }
        public Int32 Limit { get; set; }

        /// <summary>
        /// Maps property names to search values; GetModifierTokenFrom casts each value to String,
        /// so a value of any other type throws an InvalidCastException there.
        /// </summary>
        public Dictionary<string, Object> Search { get; set; }
        /// <summary>
        /// Maps property names to direction strings; values that are not strings are skipped when
        /// sorts are built.
        /// </summary>
        public Dictionary<string, Object> Sort { get; set; }

        public List<ColumnFilter> ColumnFilters { get; set; }

        // User selected filter.
        public Guid? FilterID { get; set; }
        public ParameterDictionary FilterParameters { get; set; }

        // System selected filter.
        public String SystemFilterID { get; set; }
        public ParameterDictionary SystemFilterParameters { get; set; }

        // Date range.
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Builds a new QueryModifier with paging and the date range copied directly, then adds
        /// searches, sorts, filtered column filters and filter IDs only where the source fields are
        /// set. A null or empty Search or Sort leaves the matching modifier list unset.
        /// </summary>
        public QueryModifier GetModifierTokenFrom()
        {
            QueryModifier q = new QueryModifier()
            {
                Paging = new PageBy()
                {
                    Limit = this.Limit,
                    Start = this.Start,
                },
                StartDate = this.StartDate, EndDate = this.EndDate,
                ColumnFilters = this.ColumnFilters
            };

            // Each key becomes one SearchTerm, for example {"Name":"smi"} gives a single term with
            // PropertyName "Name" and Value "smi".
            if (this.Search != null && this.Search.Count > 0)
            {
                var list = new List<SearchTerm>();
                foreach (var key in this.Search.Keys)
                {
                    SearchTerm t = new SearchTerm()
                    {
                        PropertyName = key,
                        Value = (String)this.Search[key],
                    };
                    list.Add(t);
                }

                q.Searches = list;
            }

            if (this.Sort != null && this.Sort.Count > 0)
            {
                var list = new List<SortBy>();
                foreach (var key in this.Sort.Keys)
                {
                    // Only string directions are used; a null or non-string value drops that sort
                    // key.
                    string strdir = this.Sort[key] as string;
                    if (strdir != default(String))
                    {
                        // The direction is lower-cased and cut to its first three letters, so
                        // "ASCENDING" and "Asc" both become "asc". Any other text, such as "desc",
                        // "DES" or "as", gives DESCENDING.
                        strdir = strdir.ToLower();
                        if (strdir.Length > 3)
                            strdir = strdir.Substring(0, 3);
                        var dir = strdir == "asc" ? SortDirection.ASCENDING : SortDirection.DESCENDING;

                        SortBy s = new SortBy()
                        {
                            PropertyName = key,
                            Direction = dir,
                        };
                        list.Add(s);
                    }
                }

                q.Sorts = list;
            }

            // Replaces the list copied in the initializer with a filtered copy, leaving the
            // caller's list unchanged.
            if (this.ColumnFilters != null)
            {
                List<ColumnFilter> cfs = new List<ColumnFilter>();

                foreach (var f in this.ColumnFilters)
                {
                    // A filter with a null or empty value is dropped only when its Type is exactly
                    // "guid", "boolean" or "bool" (the check is case-sensitive). Other types are
                    // kept, empty value and all.
                    if (String.IsNullOrEmpty(f.Value))
                    {
                        if (f.Type != "guid" && f.Type != "boolean" && f.Type != "bool")
                        {
                            cfs.Add(f);
                        }
                    }
                    else
                    {
                        cfs.Add(f);
                    }
                }

                q.ColumnFilters = cfs;
            }

            if (FilterID.HasValue)
            {
                q.FilterID = FilterID.Value;
            }

            // Converts the user filter's parameters into one RuntimeFilterParameter per filter
            // condition ID.
            if (FilterParameters != null)
            {
                q.FilterParameters = MakeRuntimeFilterParamsFromDictionaryHoldingFilterConditionIDs(FilterParameters).ToArray();
            }

            if (!String.IsNullOrEmpty(SystemFilterID))
            {
                q.SystemFilterID = SystemFilterID;
            }
            if (SystemFilterParameters != null)
            {
                q.SystemFilterParameters = SystemFilterParameters;
            }

            return q;
        }

        /// <summary>
        /// Each key must be a filter condition Guid in string form, with a nested dictionary of
        /// changes as its value. Entries whose value is not a Dictionary&lt;string, Object&gt; are
        /// skipped before the key is parsed; a key that is not a valid Guid string makes new Guid
        /// throw a FormatException.
        /// </summary>
        public static List<RuntimeFilterParameter> MakeRuntimeFilterParamsFromDictionaryHoldingFilterConditionIDs(ParameterDictionary FilterParams)
        {
            var list = new List<RuntimeFilterParameter>();
            foreach (var key in FilterParams.Keys)
            {
                var conditions = FilterParams[key] as Dictionary<string, Object>;
                if (conditions == null)
                    continue;
                Guid fcid = new Guid(key);
                // Two key strings can parse to the same Guid, for example in upper and lower case,
                // so existing entries are looked up and their changes merged rather than
                // duplicated.
                var fp = list.Where(x => x.FilterConditionID == fcid).FirstOrDefault();
                if (fp == null)
                {
                    fp = new RuntimeFilterParameter();
                    fp.FilterConditionID = fcid;
                    list.Add(fp);
                }
                // Reuses the existing Changes dictionary when there is one, so conditions from
                // later keys are applied on top of earlier ones.
                ParameterDictionary changes = fp.Changes ?? new ParameterDictionary();
                changes.ApplyDictionary(conditions);
                fp.Changes = changes;
            }

            return list;
        }

        /// <summary>
        /// Reads a QueryModifierConfiguration stored under PropertyName and returns null when none
        /// is stored. Otherwise it builds the modifier, lets
        /// ActionRequestConfiguration.AdjustSearches rework its searches for the given view and
        /// layout, and clears Paging so the result carries no Start/Limit window.
        /// </summary>
        public static QueryModifier DeriveAndFixUpQueryModifiersForMassBulkActions(ParameterDictionary Parameters, String PropertyName,
                                                                        ViewConfiguration View, LayoutConfiguration Layout)
        {
            var q = Parameters.GetValueOr<QueryModifierConfiguration>(PropertyName, null);
            if (q == null)
                return null;

            var qt = q.GetModifierTokenFrom();
            if (qt != default(QueryModifier))
            {
                qt = ActionRequestConfiguration.AdjustSearches(q, qt, View, Layout);
                qt.Paging = null;
            }

            return qt;
        }
    }

    /// <summary>
    /// Describes how rows must or may be selected before an action applies. The static factories
    /// cover common combinations, and the With methods change and return this same instance.
    /// </summary>
    public class SelectionConfiguration 
    {
        public SelectionType Type { get; set; }
        public Boolean Required { get; set; }
        public Boolean EnableOn { get; set; }
        public Boolean DisableOn { get; set; }

        /// <summary>
        /// Set by UseSelectAll, which leaves Type at its default value.
        /// </summary>
        public string SelectAllAs { get; set; }

        public LabelConfiguration SelectedLabel { get; set; }
        public Boolean AutoSelectFirstRowIfNone { get; set; }

        public DataAwareChangeConfiguration DataAwareness { get; set; }

        public static SelectionConfiguration RequiredAndEnableOn()
        {
            return new SelectionConfiguration() { Required = true, EnableOn = true, Type = SelectionType.Single };
        }
        public static SelectionConfiguration RequiredAndEnableOnWithMulti()
        {
            return new SelectionConfiguration() { Required = true, EnableOn = true, Type = SelectionType.Multi };
        }
        public static SelectionConfiguration None()
        {
            return new SelectionConfiguration() { Type = SelectionType.None};
        }
        /// <summary>
        /// Gives the same result as None.
        /// </summary>
        public static SelectionConfiguration IsForbidden()
        {
            return None();
        }
        public static SelectionConfiguration AbsolutelyNothing()
        {
            return new SelectionConfiguration() { Type = SelectionType.AbsolutelyNothing };
        }
        public static SelectionConfiguration IsRequired()
        {
            return new SelectionConfiguration() { Required = true, Type = SelectionType.Single };
        }
        public static SelectionConfiguration IsRequiredAndAutoSelectFirst()
        {
            return new SelectionConfiguration() { Required = true, AutoSelectFirstRowIfNone = true, Type = SelectionType.Single };
        }
        public static SelectionConfiguration UseSelectAll(string propertyname)
        {
            return new SelectionConfiguration() { SelectAllAs = propertyname };
        }

        public SelectionConfiguration WithAutoSelectionFirstRow()
        {
            this.AutoSelectFirstRowIfNone = true;
            return this;
        }

        public SelectionConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
        {
            this.DataAwareness = aware;
            return this;
        }
    }

    /// <summary>
    /// Size hints for a component; every factory returns a new instance with only the named fields
    /// set.
    /// </summary>
    public class SizeConfiguration
    {
        public Int32? Width { get; set; }
        public Int32? Height { get; set; }        
        public bool AutoHeight { get; set; }

        public Int32? Anchor { get; set; }
        public Int32? Flex { get; set; }

        /// <summary>
        /// Builds a new instance on every read, so callers such as Anchor95AndHeight can change the
        /// result without affecting other users.
        /// </summary>
        public static SizeConfiguration Anchor95
        {
            get
            {
                return new SizeConfiguration() { Anchor = 95 };
            }
        }
        public static SizeConfiguration Anchor100
        {
            get
            {
                return AnchorValue(100);
            }
        }

        public static SizeConfiguration Anchor95AndHeight(int height)
        {
            var x = Anchor95;
            x.Height = height;
            return x;
        }

        public static SizeConfiguration AnchorAndHeight(int anchor, int height)
        {
            var x = SizeConfiguration.AnchorValue(anchor);
            x.Height = height;
            return x;
        }

        public static SizeConfiguration FlexValue(int flex)
        {
            return new SizeConfiguration() { Flex = flex };
        }
        public static SizeConfiguration FlexAndHeight(int flex, int height)
        {
            return new SizeConfiguration() { Flex = flex, Height = height };
        }

        public static SizeConfiguration WidthValue(int width)
        {
            return new SizeConfiguration() { Width = width };
        }
        public static SizeConfiguration AnchorValue(int anchor)
        {
            return new SizeConfiguration() { Anchor = anchor };
        }
        public static SizeConfiguration Box(int width, int height)
        {
            return new SizeConfiguration() { Width = width, Height = height };
        }
        /// <summary>
        /// Sets AutoHeight to false explicitly; this is also the default for a new instance.
        /// </summary>
        public static SizeConfiguration HeightValue(int height)
        {
            return new SizeConfiguration() { Height = height, AutoHeight = false };
        }
        public static SizeConfiguration AutoHeighted()
        {
            return new SizeConfiguration() { AutoHeight = true };
        }

        public SizeConfiguration WithAutoHeight()
        {
            this.AutoHeight = true;
            return this;
        }

    
    }

    /// <summary>
    /// An action that opens a state; by default it launches in a normal window.
    /// </summary>
    public class StateConfiguration : ActionableConfiguration
    {
        public StateConfiguration()
            : base()
        {
            // Sets the default launch to a window. Object initializers run after the constructor,
            // so they can replace it, as InModal does.
            this.Launch = new LaunchConfiguration() { Type = LaunchType.Window };
        }

        public StateConfiguration(string command) : this()
        {
            this.Command = command;
        }

        /// <summary>
        /// A state with this command that opens in a modal window.
        /// </summary>
        public static StateConfiguration InModal(string command)
        {
            return new StateConfiguration(command) { Launch = new LaunchConfiguration() { Type = LaunchType.ModalWindow } };
        }

        /// <summary>
        /// Reads and writes the inherited Command; ScriptIgnore keeps JavaScriptSerializer from
        /// writing the same value under a second name.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public string StateCommand { get { return Command; } set { Command = value; } }
        public List<Type> OperatingOnTypes {get;set;}
        public String OperatingOnTypeMatchPropertyName { get; set; }

        [ScriptIgnore]
        public MethodConfiguration EntryMethod { get; set; }

        public String LayoutCommand { get; set; }
        public Boolean IncludeQueryString {get;set;}

        /// <summary>
        /// Computed from Method; the empty setter lets deserialization assign the property without
        /// effect.
        /// </summary>
        public Boolean HasMethod { get { return this.Method != null; } set { } }
        public Boolean AppendResultAsComponents { get; set; }

        public Dictionary<String, Object> Parameters { get; set; }
        public Func<Object, System.Web.UI.Page, String> StateLinkOverride { get; set; }

        public Boolean AcceptsBatches { get; set; }

        public String OriginCode { get; set; }

        public Boolean? UseExplainForData { get; set; }

        public override String ActionType { get { return "state"; } }
    }

    /// <summary>
    /// Describes a view embedded as a layout field. It loads lazily by default, uses a "form" panel
    /// layout, and disables on insufficient security unless SecurityBehavior is replaced.
    /// </summary>
    public class SubviewConfiguration : LayoutFieldConfiguration
    {
        private Boolean _defer = true;
        private String _panellayout = "form";
        private bool? _insecure = null;
        private ViewSecurity _securewith = null;
        /// <summary>
        /// Records that the SecureWith lookup has already run, so a null result is not looked up
        /// again.
        /// </summary>
        private Boolean _securewithset = false;


        public Type ViewName { get; set; }
        public String StateCommand { get; set; }
        public String LayoutCommand { get; set; }

        public bool UseLocalData { get; set; }

        public Boolean IsTransactional { get; set; }
        public Boolean ForceLaunchTarget { get; set; }
        
        public Boolean ForceSelectParentDataAsParameters { get; set; }

        public Boolean DeferLoad { get { return this._defer; } set { this._defer = value; } }
        public Boolean DoSubviewMaskOnReload { get; set; }
        public Boolean Closable { get; set; }
        public Boolean Inactive { get; set; }
        public ParameterMap Map { get; set; }
        public SizeConfiguration Size { get; set; }

        public String GetViewNameFromPropertyName { get; set; }
        public String GetCommandFromPropertyName { get; set; }

        public DataAwareChangeConfiguration DataAwareness { get; set; }
        public Boolean ForceLoadEvenWhenHidden { get; set; }

        private SecurityBehaviorConfiguration _securitybehavior = SecurityBehaviorConfiguration.Disable();
        public String PanelLayout { get { return this._panellayout; } set { this._panellayout = value; } }
        public Boolean DataForParent { get; set; }
        public String TabClass { get; set; }

        public Boolean DoNotRefreshOnParentDataChange { get; set; }

        /// <summary>
        /// Computed once on first read and cached: true only when SecureWith is set and the current
        /// user lacks its permission. The setter overrides the cached value.
        /// </summary>
        public Boolean IsInsecure
        {
            get
            {
                if (this._insecure == null)
                    this._insecure = this.SecureWith != null && !PermissionHelper.UserHasPermission(this.SecureWith.PermissionableName, this.SecureWith.PermissionCode);
                return this._insecure.Value;
            }
            set { this._insecure = value; }
        }
        /// <summary>
        /// On the first read with a ViewName, creates that view's configuration and takes
        /// SecureWith from its actionable for StateCommand. It then marks the lookup as done, even
        /// when no actionable was found. Without a ViewName, the stored value is returned and no
        /// lookup runs.
        /// </summary>
        public ViewSecurity SecureWith 
        {
            get 
            {
                if (this._securewithset == false && this.ViewName != null)
                {
                    var vc = ViewConfiguration.CreateInstance(this.ViewName.GetFullName());
                    var ac = vc.GetActionable(this.StateCommand);
                    if (ac != null)
                        this._securewith = ac.SecureWith;                    
                    this._securewithset = true;
                }
                return this._securewith;
            }
            set
            {
                this._securewith = value;
            }
        }

        public SecurityBehaviorConfiguration SecurityBehavior
        {
            get
            {
                return this._securitybehavior;
            }
            set
            {
                this._securitybehavior = value;
            }
        }

        public Guid? PortalTabID { get; set; }

        /// <summary>
        /// Builds the portal-tab subview, sets LayoutCommand, then calls AddOrNotFunction with the
        /// finished configuration. A false result marks the subview Inactive; a subview already
        /// inactive stays inactive.
        /// </summary>
        public static SubviewConfiguration WithPortalTab(Guid PortalTabID, String ShowNote, String Label, 
                                                        Type ViewName, String StateCommand, String LayoutCommand,
                                                        Func<SubviewConfiguration, bool> AddOrNotFunction)
        {
            var c = WithPortalTab(PortalTabID, ShowNote, Label, ViewName, StateCommand);
            c.LayoutCommand = LayoutCommand;
            c.Inactive = c.Inactive || !AddOrNotFunction(c);
            return c;
        }

        public static SubviewConfiguration WithPortalTab(Guid PortalTabID, String ShowNote, String Label, Type ViewName, 
                                                    String StateCommand, Func<SubviewConfiguration, bool> AddOrNotFunction)
        {
            var c = WithPortalTab(PortalTabID, ShowNote, Label, ViewName, StateCommand);
            c.Inactive = c.Inactive || !AddOrNotFunction(c);
            return c;
        }

        public static SubviewConfiguration WithPortalTab(Guid PortalTabID, String ShowNote, String Label, Type ViewName, 
                                                        String StateCommand, String LayoutCommand)
        {
            var c = WithPortalTab(PortalTabID, ShowNote, Label, ViewName, StateCommand);
            c.LayoutCommand = LayoutCommand;
            return c;
        }

        /// <summary>
        /// Resolves the portal-tab type by name through reflection and calls its static
        /// GetFromCache with the tab ID. If the result is an IPortalTab, its non-empty Title
        /// replaces Label, and an inactive tab makes the subview Inactive. Any other result keeps
        /// Label and leaves the subview active.
        /// </summary>
        public static SubviewConfiguration WithPortalTab(Guid PortalTabID, String ShowNote, String Label, Type ViewName, String StateCommand)
        {
            // this is dirty! but switchover assembly to get around the recursive dependency problem.
            var methodInfo = System.Type.GetType("Galsanex.Platform.Application.PortalTab+App,Galsanex.Platform.Application").GetMethod("GetFromCache");
            var residuals = methodInfo.Invoke(null, new Object[] { PortalTabID });
            var gottenfromportaltab = residuals as IPortalTab;

            var labelfmbuilding = (gottenfromportaltab != null && !String.IsNullOrEmpty(gottenfromportaltab.Title)) 
                                    ? gottenfromportaltab.Title : Label;

            return new SubviewConfiguration()
            {
                ViewName = ViewName,
                StateCommand = StateCommand,
                Label = LabelConfiguration.TextOnly(labelfmbuilding),
                DeferLoad = true,
                PortalTabID = PortalTabID,
                Inactive = gottenfromportaltab != null && !gottenfromportaltab.Active
            };
        }

        /// <summary>
        /// A deferred subview with a text label, sized by Anchor95.
        /// </summary>
        public static SubviewConfiguration Simple(String label, Type viewname, String statecommand)
        {
            return new SubviewConfiguration()
            {
                ViewName = viewname,
                StateCommand = statecommand,
                Label = LabelConfiguration.TextOnly(label),
                DeferLoad = true,
                Size = SizeConfiguration.Anchor95
            };
        }

        public static SubviewConfiguration Simple(String label, Type viewname, String statecommand, String layoutcommand)
        {
            var s = SubviewConfiguration.Simple(label, viewname, statecommand);
            s.LayoutCommand = layoutcommand;
            return s;
        }

        public static SubviewConfiguration Simple(String label, Type viewname, String statecommand, ParameterMap map)
        {
            return SubviewConfiguration.Simple(label, viewname, statecommand).WithMap(map);
        }

        /// <summary>
        /// ViewName here is used for security lookups; the view actually shown is read from the
        /// GetViewNameFromPropertyName property.
        /// </summary>
        public static SubviewConfiguration SimpleWithViewNameProperty(String label, Type ViewNameForSecurity, String GetViewNameFromPropertyName, String statecommand)
        {
            return new SubviewConfiguration()
            {
                ViewName = ViewNameForSecurity,
                GetViewNameFromPropertyName = GetViewNameFromPropertyName, // property must be full name.
                StateCommand = statecommand,
                Label = LabelConfiguration.TextOnly(label),
                DeferLoad = true,
                Size = SizeConfiguration.Anchor95
            };
        }

        public static SubviewConfiguration SimpleAsFit(String label, Type viewname, String statecommand)
        {
            var s = SubviewConfiguration.Simple(label, viewname, statecommand);
            return s.AsFitLayout();
        }

        public static SubviewConfiguration SimpleAsFit(String label, Type viewname, String statecommand, String layoutcommand)
        {
            var s = SubviewConfiguration.Simple(label, viewname, statecommand);
            s.LayoutCommand = layoutcommand;
            return s.AsFitLayout();
        }

        public static SubviewConfiguration SimpleAsFit(String label, Type viewname, String statecommand, ParameterMap map)
        {
            var s = SubviewConfiguration.Simple(label, viewname, statecommand).WithMap(map);
            return s.AsFitLayout();
        }

        /// <summary>
        /// Unlike Simple, sets no Size and marks the subview transactional.
        /// </summary>
        public static SubviewConfiguration TransactionalSimple(String label, Type viewname, String statecommand)
        {
            return new SubviewConfiguration()
            {
                ViewName = viewname,
                StateCommand = statecommand,
                Label = LabelConfiguration.TextOnly(label),
                IsTransactional = true,
                DeferLoad = true
            };
        }

        public SubviewConfiguration WithForceSelectParentDataAsParameters()
        {
            this.ForceSelectParentDataAsParameters = true;
            return this;
        }
        /// <summary>
        /// Reads the arguments as from/to pairs, for example ("a","b","c","d") maps a to b and c to
        /// d. Null leaves Map unchanged, an empty array assigns an empty map, and an odd count
        /// throws before Map is touched.
        /// </summary>
        public SubviewConfiguration WithMap(params String[] fromto)
        {
            if (fromto == null)
                return this;

            if (fromto.Length % 2 != 0)
                throw new Exception("To use SubviewConfiguration.WithMap, the parameter list must be even as it is a set of From/To values.");

            var m = new ParameterMap();
            for (int i = 0; i < fromto.Length; i+=2)
            {
                m.Add(fromto[i], fromto[i + 1]);
            }
            this.Map = m;
            return this;
        }

        public SubviewConfiguration WithMap(ParameterMap map)
        {
            this.Map = map;
            return this;
        }

        public SubviewConfiguration WithClosable()
        {
            this.Closable = true;
            return this;
        }

        public SubviewConfiguration WithForceLoad()
        {
            this.ForceLoadEvenWhenHidden = true;
            return this;
        }
        public SubviewConfiguration WithForceLaunchTarget()
        {
            this.ForceLaunchTarget = true;
            return this;
        }
        public SubviewConfiguration WithParentData()
        {
            this.DataForParent = true;
            return this;
        }
        public SubviewConfiguration WithPropertyName(String propertyname)
        {
            this.PropertyName = propertyname;
            return this;
        }

        public SubviewConfiguration WithMasking()
        {
            this.DoSubviewMaskOnReload = true;
            return this;
        }

        public SubviewConfiguration WithDoNotRefreshOnParentDataChange(Boolean Value)
        {
            this.DoNotRefreshOnParentDataChange = Value;
            return this;
        }

        public SubviewConfiguration WithSize(SizeConfiguration size)
        {
            this.Size = size;
            return this;
        }

        /// <summary>
        /// Switches the panel layout from the default "form" to "fit".
        /// </summary>
        public SubviewConfiguration AsFitLayout()
        {
            this.PanelLayout = "fit";
            return this;
        }

        public SubviewConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
        {
            this.DataAwareness = aware;
            return this;
        }

        public SubviewConfiguration WithUseLocalData()
        {
            this.UseLocalData = true;
            return this;
        }

        /// <summary>
        /// Subviews always report the View field type.
        /// </summary>
        public override LayoutFieldType Type
        {
            get { return LayoutFieldType.View; }
        }
    }
}

/*
 * Turns a subclass's public properties into a client view description, using reflection to collect
 * layouts, actions, states, view links, data fields, templates and picklists. Each collected item
 * can be rewritten by an optional public Change{PropertyName} method on the subclass before it is
 * used. GetSerializationObject assembles everything into a SerializationObject and keeps it in the
 * ASP.NET cache under the subclass's full type name for twelve hours. Each call then rebuilds the
 * data fields and flags insecure ones, and ToJson checks command uniqueness before serializing.
 * Lookups such as GetActionable and GetLayout rebuild their collections on every call rather than
 * reading the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Web.Security;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Subclasses declare their view by exposing public properties of the configuration types.
    /// Because GetProperties also returns inherited public properties, the ViewHelp and HelpLink
    /// properties below are collected for every subclass.
    /// </summary>
    public abstract class ViewConfiguration
    {
        /// <summary>
        /// Read from the runtime subclass type on every access. Marking a subclass with PublicView
        /// lets TestSecurity pass without a login, and the value is copied into the serialized
        /// view.
        /// </summary>
        public bool IsPublic
        {
            get
            {
                Type t = this.GetType();
                return t.HasCustomAttribute(typeof(PublicView));
            }
        }
        /// <summary>
        /// Copied unchanged into the SerializationObject. Because the cached object keeps the value
        /// it had when it was built, later changes on another instance of the same type do not
        /// reach the output until the cache entry is dropped.
        /// </summary>
        public virtual string OriginCode { get; set; }
        /// <summary>Layout commands the selector views name without a prefix.</summary>
        public const string COMMAND_MAINFORM = "MAINFORM", COMMAND_CHOOSERFORM = "CHOOSERFORM";
        /// <summary>
        /// The placeholder receives the subclass's full type name. All instances of one view type
        /// therefore share a single cache entry, and DumpCacheOn builds the same key to remove it.
        /// </summary>
        const string _CACHE_KEY_FORMAT = "Galsanex.Common.Admin.Views.ViewConfiguration_{0}";
        /// <summary>
        /// Stays null until IsCacheable is first read, then holds the result for the lifetime of
        /// this instance.
        /// </summary>
        private bool? _is_cacheable = null;
        /// <summary>
        /// The attribute lookup runs once per instance. A subclass marked with DoNotCacheView makes
        /// SetCache and GetFromCache skip the ASP.NET cache entirely.
        /// </summary>
        public bool IsCacheable
        {
            get
            {
                if(_is_cacheable == null)
                {
                    Type t = this.GetType();
                    _is_cacheable = !t.HasCustomAttribute(typeof(DoNotCacheView));
                }
                return _is_cacheable.Value;
            }
        }
        /// <summary>
        /// Keyed by layout command. When it holds an entry for a layout's LayoutCommand, GetLayouts
        /// overrides that layout's height with the stored value.
        /// </summary>
        Dictionary<string, int> _View_Heights = new Dictionary<string,int>();


        /// <summary>
        /// Returns the runtime subclass type rather than ViewConfiguration. That type's FullName
        /// becomes the cache key.
        /// </summary>
        private Type GetViewType()
        {
            return this.GetType();
        }

        private string GetViewName()
        {
            return this.GetViewType().GetFullName();
        }

        /// <summary>
        /// Serves as the default for any layout whose own DisablePicklistFinders is null;
        /// GetLayouts copies it in before that layout's Change hook runs.
        /// </summary>
        public virtual bool DisablePicklistFinders { get; set; }

        /// <summary>
        /// Throws RequiresSecurity whenever the view type lacks PublicView and
        /// PermissionHelper.LoggedIn is false. The forms cookie is read and decrypted on that path,
        /// but the method still ends in the throw. It returns normally only for public views or
        /// logged-in users.
        /// </summary>
        public void TestSecurity()
        {
            if (!IsPublic && !PermissionHelper.LoggedIn)
            {
                HttpCookie c = HttpContext.Current.Request.Cookies[FormsAuthentication.FormsCookieName];
                if (c != null)
                {
                    FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(c.Value);
                    if (!ticket.Expired)
                    {
                    }
                }
                throw new RequiresSecurity(); 
            }
        }

        /// <summary>
        /// Copied into the SerializationObject as-is, so a null value is also serialized as null.
        /// </summary>
        public virtual List<Type> PreloadViews { get; set; }
        /// <summary>
        /// A non-null value marks the view as dynamically constructed. Both SetCache and
        /// GetFromCache then bypass the cache, so such a view is rebuilt on every call.
        /// </summary>
        public ParameterDictionary ConstructionParameters { get; set; }

        /// <summary>
        /// Finds the first configuration whose command equals the given one. Actions are searched
        /// first (by Command), then states (by Command), then view links (by ViewLinkCommand). For
        /// example, if an action and a state both used "EDIT", the action would be returned.
        /// VerifyUniqueCommands rejects that case for actions and states. Each call rebuilds all
        /// three collections through reflection and their Change hooks, and the method returns null
        /// when nothing matches.
        /// </summary>
        public ActionableConfiguration GetActionable(string command)
        {
            Dictionary<string, ActionConfiguration> actions = this.GetActions();
            foreach (string name in actions.Keys)
            {
                ActionConfiguration action = actions[name];
                if (action.Command == command)
                    return action;
            }

            // Only reached when no action carried the command.
            Dictionary<string, StateConfiguration> states = this.GetStates();
            foreach (string name in states.Keys)
            {
                StateConfiguration state = states[name];
                if (state.Command == command)
                    return state;
            }

            // GetViewLinks always returns a list, possibly empty, so the loop needs no null check.
            List<ViewLinkConfiguration> viewlinks = this.GetViewLinks();
            foreach (ViewLinkConfiguration viewlink in viewlinks)
            {
                if (viewlink.ViewLinkCommand == command)
                    return viewlink;
            }

            // The callers DeriveLayoutCommand and ParseFromView cast this result with "as
            // StateConfiguration". A null here, or a match that is not a state, leaves their state
            // null.
            return null;
        }

        /// <summary>
        /// All views get an automatic toolbar action to show the view's Feature's help documentation.
        /// This method will add the default Help toolbar item if this feature has help.
        /// </summary>
        /// <param name="ToolbarItems"></param>
        /// <returns></returns>
        public List<ToolbarItemConfiguration> AddHelpIf(string LayoutCommand, List<ToolbarItemConfiguration> ToolbarItems)
        {
            // When the feature lookup finds nothing, the list passed in is returned untouched,
            // even if it is null.
            ToolbarItemConfiguration help_item = MakeHelpToolbarAction(LayoutCommand);
            if (help_item != null)
            {
                // A list is created only when there is a help item to add, so a null input yields
                // a one-item list.
                ToolbarItems = ToolbarItems ?? new List<ToolbarItemConfiguration>();
                ToolbarItems.Add(help_item);
            }
            return ToolbarItems;
        }

        /// <summary>
        /// Produces a toolbar action named "ViewHelp", the same name as the ViewHelp view-link
        /// property below, and passes the feature id as the FeatureID parameter. Returns null when
        /// GetHelpFeatureID finds no id for this view type and layout command.
        /// </summary>
        public ToolbarItemConfiguration MakeHelpToolbarAction(string LayoutCommand)
        {
            Guid? id = GetHelpFeatureID(this.GetType(), LayoutCommand);
            if (id != null)
            {
                return ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", id));
            }
            return null;
        }


        /// <summary>
        /// Despite its name, ViewName is a Type. The feature lookup is late-bound: the platform
        /// type is resolved by its assembly-qualified name at run time. The "+App" part names a
        /// nested type in Type.GetType syntax. When the assembly cannot be loaded, or the method is
        /// not found, the result is null rather than an exception.
        /// </summary>
        public Guid? GetHelpFeatureID(Type ViewName, string LayoutCommand)
        {
            // No lookup happens without both a type and a non-empty layout command.
            if (ViewName == null || string.IsNullOrEmpty(LayoutCommand))
                return null;
            Type feature_app = System.Type.GetType("Galsanex.Platform.Application.Feature+App, Galsanex.Platform.Application");
            if (feature_app != null)
            {
                System.Reflection.MethodInfo feature_app_method = feature_app.GetMethod("GetFeatureIDForViewLayout");
                if (feature_app_method != null)
                {
                    // The target is null, so GetFeatureIDForViewLayout must be static. Any return
                    // value that is not a Guid becomes null through the "as" cast.
                    Guid? ret = feature_app_method.Invoke(null, new object[] { ViewName, LayoutCommand }) as Guid?;
                    return ret;
                }
            }                                
            return null;
        }
        

        /// <summary>
        /// The view configuration for viewing Help documentation.  This is a little odd, but it's
        /// a special case and it does in fact work.
        /// </summary>
        public ViewLinkConfiguration ViewHelp
        {
            get
            {
                // A new object is built on every read, so GetViewLinks can set PropertyName and
                // ViewName on it without touching other instances. If FeatureHelpView cannot be
                // resolved, ViewName is null here and GetViewLinks substitutes the current view
                // type. The signal tokens are "HELP" and "HELPLINK".
                return new ViewLinkConfiguration()
                {
                    ViewName = System.Type.GetType("Galsanex.Platform.Application.Views.FeatureHelpView, Galsanex.Platform.Application"),
                    Command = "ACCORDIAN",
                    LayoutCommand = "ACCORDIANFORM",
                    Label = LabelConfiguration.TextAndIconAndQtip("Help", "tw-icon-help-button", "View Help"),
                    Launch = LaunchConfiguration.Signal.WithSignalToken("HELP,HELPLINK"),
                };
            }
        }

        public ViewLinkConfiguration HelpLink
        {
            get
            {
                // This is the icon-only counterpart of ViewHelp. It opens the same help view in
                // its SIMPLE/SIMPLEFORM state, reacts only to the "HELP" signal, and requires a
                // selection before launching.
                return new ViewLinkConfiguration()
                {
                    ViewName = System.Type.GetType("Galsanex.Platform.Application.Views.FeatureHelpView, Galsanex.Platform.Application"),
                    Command = "SIMPLE",
                    LayoutCommand = "SIMPLEFORM",
                    Label = LabelConfiguration.IconOnly("tw-icon-help"),
                    Launch = LaunchConfiguration.Signal.WithSignalToken("HELP"),
                    Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        /// <summary>
        /// Matches on the declaring property's name instead of the command. Actions are searched
        /// first, then states, then view links. Actions and states are keyed by PropertyName in
        /// their dictionaries, while view links are scanned through GetViewLink.
        /// </summary>
        public ActionableConfiguration GetActionableByPropertyName(string PropertyName)
        {
            Dictionary<string, ActionConfiguration> actions = this.GetActions();
            if (actions.ContainsKey(PropertyName))
                return actions[PropertyName];

            Dictionary<string, StateConfiguration> states = this.GetStates();
            if (states.ContainsKey(PropertyName))
                return states[PropertyName];

            ViewLinkConfiguration viewlink = this.GetViewLink(PropertyName);
            if (viewlink != null)
                return viewlink;

            return null;
        }

        public ViewLinkConfiguration GetViewLink(string property_name)
        {
            List<ViewLinkConfiguration> viewlinks = this.GetViewLinks();
            if (viewlinks != null)
            {
                // The first view link whose PropertyName matches wins. PropertyName is filled in
                // by GetViewLinks, so it equals the declaring property's name unless a Change hook
                // altered it.
                return (from x in viewlinks where x.PropertyName == property_name select x).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Resolves a state command to its layout through the private
        /// GetLayout(StateConfiguration). That call throws when the matching state has no
        /// LayoutCommand. The method returns null when no state has the command or its layout
        /// command is not among the layouts.
        /// </summary>
        public LayoutConfiguration GetDefaultStateLayout(string state_command)
        {
            Dictionary<string, StateConfiguration> states = this.GetStates();

            if (states != null)
            {
                foreach (string state_name in states.Keys)
                {
                    StateConfiguration state = states[state_name];
                    if (state.Command == state_command)
                    {
                        return this.GetLayout(state);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Covers every public property carrying SecureField, not only data fields. The key is the
        /// property name, and the value is the ViewSecurity from the first SecureField found, with
        /// inherited attributes included.
        /// </summary>
        public Dictionary<string, ViewSecurity> GetFieldSecurities()
        {
            Dictionary<string, ViewSecurity> fields = new Dictionary<string, ViewSecurity>();

            foreach(var property in this.GetType().GetProperties())
            {
                if(property.HasCustomAttribute(typeof(SecureField)))
                {
                    SecureField f = property.GetCustomAttributes(typeof(SecureField), true)[0] as SecureField;
                    fields[property.Name] = f.GetSecurity();
                }
            }
            return fields;
        }

        public StateConfiguration GetDefaultState()
        {
            // Returns the raw property value. Unlike GetStates, it neither sets PropertyName nor
            // runs the Change hook. If several properties carry DefaultViewState, the winner
            // depends on the order reflection returns properties in, which .NET does not
            // guarantee.
            foreach(var property in this.GetType().GetProperties())
                if (property.PropertyType == typeof(StateConfiguration) &&
                    property.HasCustomAttribute(typeof(DefaultViewState)))
                    return property.GetValue(this, null) as StateConfiguration;
            return null;
        }

        /// <summary>
        /// Returns a list of DataFields and their associated datafield
        /// configuration.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DataFieldConfiguration> GetDataFields()
        {
            // Rebuilt on every call, which is also what gives GetSerializationObject fresh
            // DataFieldConfiguration objects to flag.
            return ConstructDataFields();
        }

        public Dictionary<string, PicklistConfiguration> GetPicklists()
        {
            // Rebuilt on every call. This includes instantiating picklists and finder views and
            // checking finder security.
            return ConstructPicklists();
        }

        /// <summary>
        /// Actions and states share one set of commands, while layouts are checked in a separate
        /// set. For example, an action property Save and a state property Saving that both use
        /// Command "SAVE" make the state loop throw "The state Saving uses a duplicate command of
        /// SAVE on view ...". Duplicates among actions are reported as an action, and a state that
        /// repeats an action's command is reported as a state.
        /// </summary>
        static void VerifyUniqueCommands(SerializationObject obj)
        {
            List<string> names = new List<string>();
            foreach (string n in obj.Actions.Keys)
            {
                string com = obj.Actions[n].Command;
                if (names.Contains(com))
                    throw new Exception(string.Format("The action {0} uses a duplicate command of {1} on view {2}. ", n, com, obj.ViewName.GetFullName()));
                names.Add(com);
            }


            foreach (string n in obj.States.Keys)
            {
                string com = obj.States[n].Command;

                if (names.Contains(com))
                    throw new Exception(string.Format("The state {0} uses a duplicate command of {1} on view {2}. ", n, com, obj.ViewName.GetFullName()));

                names.Add(com);
            }

            //Side-Job: Verify that layout commands aren't crossed paths.
            names = new List<string>();
            foreach (string n in obj.Layouts.Keys)
            {
                string com = obj.Layouts[n].LayoutCommand;
                if (names.Contains(com))
                    throw new Exception(string.Format("The layout {0} uses a duplicate layout command of {1} on view {2}. ", n, com, obj.ViewName.GetFullName()));
                names.Add(com);
            }
        }

        /// <summary>
        /// On a cache hit nothing is rebuilt except the data fields. On a miss, every collection is
        /// built once and stored (when caching applies) before use.
        /// </summary>
        public SerializationObject GetSerializationObject()
        {
            SerializationObject view = GetFromCache();
            if (view == null)
            {
                view = new SerializationObject()
                {
                    OriginCode = this.OriginCode,
                    ViewName = GetType(),
                    DataFields = this.ConstructDataFields(),
                    Layouts = this.GetLayouts(),
                    Actions = this.GetActions(),
                    States = this.GetStates(),
                    ViewLinks = this.GetViewLinks(),
                    Templates = GetTemplates(),
                    Picklists = GetPicklists(),
                    PreloadViews = this.PreloadViews,
                    IsPublic = this.IsPublic
                };
                // Stores the freshly built object. SetCache itself decides whether caching applies
                // for this instance.
                SetCache(view);
            }
            // Builds a new wrapper so that the per-call security flags never land in the cached
            // object. DataFields are constructed again because ApplyAttributeSecurity writes
            // IsInsecure into their Attributes. Every other member is the cached instance's
            // reference, so a caller that changes Layouts, Actions or Picklists also changes the
            // cached copy. The picklists keep the finder security that was in force when the cache
            // entry was built.
            view = this.ApplyAttributeSecurity(new SerializationObject()
            {
                OriginCode = view.OriginCode,
                ViewName = view.ViewName,
                DataFields = this.ConstructDataFields(),
                Layouts = view.Layouts,
                Actions = view.Actions,
                States = view.States,
                ViewLinks = view.ViewLinks,
                Templates = view.Templates,
                Maps = view.Maps,
                Picklists = view.Picklists,
                PreloadViews = view.PreloadViews,
                IsPublic = view.IsPublic
            });

            return view;
            
        }

        /// <summary>
        /// Serializes the configuration as JSON.
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // A cache hit returns the same Layouts, Actions and States objects as earlier calls,
            // apart from freshly built data fields.
            SerializationObject view = this.GetSerializationObject();
            // Runs before serialization, so a view with duplicate commands raises an exception
            // instead of emitting JSON.
            VerifyUniqueCommands(view);
            DateTime timer = DateTime.Now;
            string ret = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(view);
            double ms = (DateTime.Now - timer).TotalMilliseconds;
            int length = ret.Length;
            return ret;
        }

        public static SerializationObject GetSerializable(Type ViewType)
        {
            // Needs a public parameterless constructor. A type that is not a ViewConfiguration
            // yields null through the "as" cast, while an abstract type makes Activator throw.
            ViewConfiguration view = Activator.CreateInstance(ViewType) as ViewConfiguration;
            if (view != null)
            {
                return view.GetSerializationObject();
            }
            return null;
        }

        /// <summary>
        /// Throws when the layout command is unknown on this view. Otherwise it keeps, in the
        /// layout's own order, the data field names whose property on this view carries
        /// SearchableAttribute. Names without a matching public property are silently skipped.
        /// </summary>
        public List<string> GetSearchableDataFieldsFor(string LayoutCommand)
        {
            LayoutConfiguration layout = this.GetLayout(LayoutCommand);
            if (layout == null)
                throw new Exception(string.Format("The layout command ({0}) given to GetSearchableDataFieldsFor does not exist on {1}.", LayoutCommand, this.GetType().Name));

            List<string> ret = new List<string>();

            Type type = this.GetType();
            foreach(string datafield in layout.DataFields)
            {
                var property = type.GetProperty(datafield);
                if (property != null)
                {
                    if(property.HasCustomAttribute(typeof(SearchableAttribute)))
                        ret.AddTo(datafield);                
                }
            }
            return ret;
        }

        /// <summary>
        /// Each public property marked with DataFieldAttribute becomes one entry keyed by property
        /// name. For example, an int? Age property gets PrimitiveType.Integer and a string Name
        /// property gets PrimitiveType.String. A long property also gets String, because long is
        /// not in the conversion table. Its field attributes are then attached by ApplyAttributes.
        /// </summary>
        private Dictionary<string, DataFieldConfiguration> ConstructDataFields()
        {
            Dictionary<string, DataFieldConfiguration> ret = new Dictionary<string, DataFieldConfiguration>();
            foreach (var property in this.GetType().GetProperties())
            {
                if(property.HasCustomAttribute(typeof(DataFieldAttribute)))
                {
                    DataFieldConfiguration data_field = new DataFieldConfiguration()
                    {
                        PropertyName = property.Name,
                        Type = ViewConfiguration.DerivePrimitiveType(property.PropertyType)
                    };
                    data_field = ApplyAttributes(property, data_field);
                    ret[property.Name] = data_field;
                }
            }
            return ret;
        }

        /// <summary>
        /// Constructs the Picklists for this view by searching for
        /// any DataField properties that have an IPickList type
        /// attribute attached to it and then constructing the 
        /// PicklistConfiguration from there.  Once done, it adds
        /// the containing PropertyName->Picklist to the dictionary.
        /// Once the Picklist with the PropertyName property is
        /// complete, all the DataFields are retrieved and sent to
        /// that Picklist through its DiscoverDataFields call.  For
        /// each DataField found it will add that property to the picklist's
        /// properties collection.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, PicklistConfiguration> ConstructPicklists()
        {
            Dictionary<string, PicklistConfiguration> picklists = new Dictionary<string, PicklistConfiguration>();

            //Find all the DataFields properties that have an IPicklist assigned to it as the PropertyName in the picklist dictionary.
            foreach (var property in this.GetType().GetProperties().Where(x => x.HasCustomAttribute(typeof(DataFieldAttribute))))
            {
                //Construct the basic picklist information.
                //By default, PicklistMode is Static.
                Type picklist_name = null;
                // The locals collect the resolved values from either attribute style. Their types
                // and defaults are copied into the PicklistConfiguration further down.
                PicklistMode mode = PicklistMode.Static;
                Type operating_on_type = null;
                List<Type> operating_on_types = null;
                string empty_text = null;
                bool allow_new = false;
                FinderConfiguration finder_edit = null;
                FinderConfiguration finder_new = null;
                ParameterDictionary finder_new_data = null;
                bool disable_finder = false;
                bool disable_new_finder = false;
                string ignore_on_refresh = "";
                string launch_property_name = null;

                // First style: a PicklistField attribute that names the picklist type and may
                // override its settings.
                var picklist_prop = property.GetCustomAttributes(typeof(PicklistField), true);
                if (picklist_prop != null && picklist_prop.Length > 0)
                {
                    PicklistField list = picklist_prop[0] as PicklistField;

                    // PicklistName is a Type that gets instantiated below, so it needs a public
                    // parameterless constructor.
                    picklist_name = list.PicklistName;
                    mode = list.Mode;
                    operating_on_type = list.OperatingOnType;
                    empty_text = list.EmptyText;
                    allow_new = list.AllowNew;

                    disable_finder = list.DisableFinder;
                    disable_new_finder = list.DisableNewFinder;

                    ignore_on_refresh = list.IgnoreOnRefresh;
                    //Re-inflate the picklist just to see if any of its defaults will load.
                    PickList picklist_dude = Activator.CreateInstance(picklist_name) as PickList;
                    // A value set on the attribute wins over the instance default.
                    // operating_on_types is still null at this point, so it always comes from the
                    // picklist instance, and finder_new_data always comes from the instance too.
                    if (picklist_dude != null)
                    {
                        if (operating_on_type == null)
                            operating_on_type = picklist_dude.OperatingOnType;
                        if(operating_on_types == null)
                            operating_on_types = picklist_dude.OperatingOnTypes;
                        finder_new_data = picklist_dude.FinderNewAdditionalData;
                    }

                    // The edit finder's view is chosen as FinderEditType, else FinderType, else
                    // the instance's own FinderEdit. For example, with FinderType = X and no edit
                    // overrides, the result has ViewName X, StateCommand "EDIT" and no return
                    // title property.
                    if (!disable_finder)
                    {
                        Type edit_view_type = list.FinderEditType ?? list.FinderType;
                        if (edit_view_type != null)
                        {
                            finder_edit = new FinderConfiguration()
                            {
                                ViewName = edit_view_type,
                                StateCommand = list.FinderEditCommand ?? "EDIT",
                                ReturnValuePropertyName = list.FinderEditReturnPropertyName
                            };
                        }
                        else if (picklist_dude.FinderEdit != null)
                            finder_edit = picklist_dude.FinderEdit;

                        // Mirrors the edit finder. FinderNewType, then FinderType, then the
                        // instance's FinderNew are tried, with "NEW" as the default state command.
                        if (!disable_new_finder)
                        {
                            Type new_view_type = list.FinderNewType ?? list.FinderType;
                            if (new_view_type != null)
                            {
                                finder_new = new FinderConfiguration()
                                {
                                    ViewName = new_view_type,
                                    StateCommand = list.FinderNewCommand ?? "NEW",
                                    ReturnValuePropertyName = list.FinderNewReturnPropertyName
                                };
                            }
                            else if (picklist_dude.FinderNew != null)
                                finder_new = picklist_dude.FinderNew;
                        }

                        // This fallback finder type fills whichever finder is still null. Unlike
                        // the branches above, it also copies the return title property names.
                        Type finder_type = list.FinderType ?? picklist_dude.FinderType;
                        if (finder_type != null)
                        {

                            if (finder_edit == null)
                                finder_edit = new FinderConfiguration()
                                {
                                    ViewName = finder_type,
                                    StateCommand = list.FinderEditCommand ?? "EDIT",
                                    ReturnValuePropertyName = list.FinderEditReturnPropertyName,
                                    ReturnTitlePropertyName = list.FinderEditReturnTitlePropertyName
                                };

                            if (!disable_new_finder && finder_new == null)
                                finder_new = new FinderConfiguration()
                                {
                                    ViewName = finder_type,
                                    StateCommand = list.FinderNewCommand ?? "NEW",
                                    ReturnValuePropertyName = list.FinderNewReturnPropertyName,
                                    ReturnTitlePropertyName = list.FinderNewReturnTitlePropertyName
                                };
                        }

                        // The JSON must be an object. For example, {"A":"B"} becomes a one-entry
                        // map whose key is A and whose value is "B". Parse errors are rethrown
                        // with the raw JSON in the message and the original exception as the inner
                        // one.
                        if (finder_edit != null)
                        {
                            if (!String.IsNullOrEmpty(list.FinderEditMapJSON))
                            {
                                try
                                {
                                    object map = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(list.FinderEditMapJSON, typeof(Dictionary<string, object>));
                                    finder_edit.SendParametersMap = new ParameterDictionary(map);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Could not parse the FinderEditMapJSON: " + list.FinderEditMapJSON, ex);
                                }
                            }
                        }

                        // Same parsing for the new-record finder. It is skipped when new finders
                        // are disabled.
                        if (!disable_new_finder && finder_new != null)
                        {
                            if (!String.IsNullOrEmpty(list.FinderNewMapJSON))
                            {
                                try
                                {
                                    object map = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(list.FinderNewMapJSON, typeof(Dictionary<string, object>));
                                    finder_new.SendParametersMap = new ParameterDictionary(map);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Could not parse the FinderNewMapJSON: " + list.FinderNewMapJSON, ex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Not a PicklistField but still could be a pick list.  No defaults set at all, so it will have to
                    //take on the PickList ones with fail-throughs to [].
                    object[] pick_list = property.GetCustomAttributes(typeof(PickList), true);
                    // Second style: the property carries a PickList subclass directly as its
                    // attribute. Mode stays Static, and disable flags stay false on this path.
                    if (pick_list != null && pick_list.Length > 0)
                    {
                        PickList list_info = pick_list[0] as PickList;
                        // The attribute's own runtime type becomes the picklist name, so it is
                        // instantiated again below.
                        picklist_name = list_info.GetType();
                        operating_on_type = list_info.OperatingOnType;
                        empty_text = list_info.EmptyText;
                        allow_new = list_info.AllowNew;

                        Type finder_type = list_info.FinderType;
                        if (finder_type != null)
                        {
                            // A finder is built from FinderType only when the attribute defines no
                            // finder of that kind. Otherwise the local stays null and the
                            // instance's finder is picked up when pick_config is filled.
                            if (list_info.FinderEdit == null)
                            {
                                finder_edit = new FinderConfiguration()
                                {
                                    ViewName = finder_type,
                                    StateCommand = "EDIT"
                                };
                            }

                            if (!disable_new_finder && list_info.FinderNew == null)
                            {
                                finder_new = new FinderConfiguration()
                                {
                                    ViewName = finder_type,
                                    StateCommand = "NEW"
                                };
                            }
                        }
                    }
                }

                //At this point we have the picklist name from either the PickList attributes or
                //the IPickList type on the PicklistField.
                if (picklist_name != null)
                {
                    //if it's not a picklist, we just encountered a wild picklist field.
                    PickList picklist_dude = Activator.CreateInstance(picklist_name) as PickList;
                    // This fresh instance supplies fallbacks for anything the locals left null. A
                    // picklist_name that does not produce a PickList is skipped and adds no entry.
                    if (picklist_dude != null)
                    {
                        PicklistConfiguration pick_config = new PicklistConfiguration();


                        pick_config.PicklistName = picklist_name;
                        pick_config.Mode = mode;
                        pick_config.OperatingOnType = operating_on_type;
                        pick_config.EmptyText = empty_text;
                        pick_config.AllowNew = allow_new;
                        pick_config.OperatingOnTypes = operating_on_types;
                        pick_config.IgnoreOnRefresh = ignore_on_refresh;
                        pick_config.LaunchPropertyName = launch_property_name;
                        // Disabling all finders clears both, and disabling new finders clears only
                        // FinderNew. Otherwise locally resolved finders take precedence over the
                        // instance's own.
                        if (disable_finder)
                        {
                            pick_config.FinderEdit = null;
                            pick_config.FinderNew = null;
                        }
                        else
                        {
                            if (disable_new_finder)
                                pick_config.FinderNew = null;
                            else 
                            {
                                pick_config.FinderNew = finder_new ?? picklist_dude.FinderNew;
                                pick_config.FinderNewAdditionalData = finder_new_data ?? picklist_dude.FinderNewAdditionalData;
                            }

                            pick_config.FinderEdit = finder_edit ?? picklist_dude.FinderEdit;
                        }

                        //Static lists must be derived here at this point.
                        if (mode == PicklistMode.Static && pick_config.OperatingOnType == null)
                        {
                            // A static picklist with no OperatingOnType has its items materialized
                            // here through GetItems(null) and sent inline to the client. The check
                            // runs before SetDefaults, so it sees only the OperatingOnType
                            // resolved above.
                            List<PickListItem> items = picklist_dude.GetItems(null);
                            pick_config.Items = items;
                        }

                        //This will put in defaults where appropriate.
                        //So a 'blank' picklist, a basic picklist would derive its new
                        //default to its OperatingOnType() property, while a constructed
                        //custom picklist of having defined any of it's FinderNew,FinderEdit,
                        //OperatingOnType,etc.. will fall-through to what's defined on the picklist.
                        pick_config = picklist_dude.SetDefaults(pick_config);

                        //Secure finders that are editable.
                        if (pick_config.FinderEdit != null)
                        {
                            // After SetDefaults, the edit finder's view is instantiated and the
                            // actionable behind its StateCommand is looked up. The finder is
                            // dropped when that actionable's SecureWith check fails for the
                            // current context. A null SecureWith leaves the finder in place.
                            ViewConfiguration v = Activator.CreateInstance(pick_config.FinderEdit.ViewName) as ViewConfiguration;
                            ActionableConfiguration a = v.GetActionable(pick_config.FinderEdit.StateCommand);
                            ViewSecurity vA = a.SecureWith;
                            if (vA != null)
                            {
                                if (!vA.IsSecure())
                                    pick_config.FinderEdit = null;
                            }
                        }

                        //Secure finders that add new records.
                        if (pick_config.FinderNew != null)
                        {
                            // Same check for the new-record finder, using its own view and state
                            // command.
                            ViewConfiguration v = Activator.CreateInstance(pick_config.FinderNew.ViewName) as ViewConfiguration;
                            ActionableConfiguration a = v.GetActionable(pick_config.FinderNew.StateCommand);
                            ViewSecurity vA = a.SecureWith;
                            if (vA != null)
                            {
                                if (!vA.IsSecure())
                                    pick_config.FinderNew = null;
                            }
                        }

                        // Keyed by the picklist type's full name rather than the property name.
                        // Two data fields using the same picklist type therefore share one entry,
                        // and the later one wins.
                        picklists[picklist_name.GetFullName()] = pick_config;
                    }
                }
            }

            return picklists;
        }

        /// <summary>
        /// Gathers properties marked with TemplateFieldAttribute. Each value passes through a
        /// Change{PropertyName}(string) hook, a null becomes "", and every CRLF pair is removed.
        /// For example, "&lt;div&gt;\r\n&lt;b/&gt;" becomes "&lt;div&gt;&lt;b/&gt;", while a lone
        /// "\n" is kept.
        /// </summary>
        private Dictionary<string, string> GetTemplates()
        {
            Dictionary<string, string> templates = new Dictionary<string,string>();
            foreach(var property in this.GetType().GetProperties())
            {
                if(property.HasCustomAttribute(typeof(TemplateFieldAttribute)))
                {
                    string value = RunTemplateAdjustment(property.Name, property.GetValue(this, null) as string);
                    value = (value == null ? "" : value);
                    value = value.Replace("\r\n", ""); //Trim thine templates.
                    templates[property.Name] = value;
                }
            }
            return templates;
        }

        /// <summary>
        ///     Finds all the LayoutConfigurations and 
        ///     builds a dictionary of properties and the layout configuration.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, LayoutConfiguration> GetLayouts()
        {
            // Keyed by LayoutCommand, not by property name. GetLayout, VerifyUniqueCommands and
            // the height override all rely on that key.
            Dictionary<string, LayoutConfiguration> layouts = new Dictionary<string, LayoutConfiguration>();
            foreach (var property in this.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(LayoutConfiguration))
                {
                    try
                    {
                        // The property's object is changed in place. PropertyName must be set
                        // before RunAdjustment, which uses it to find the Change hook.
                        LayoutConfiguration layout = property.GetValue(this, null) as LayoutConfiguration;
                        layout.PropertyName = property.Name;
                        // Only a null DisablePicklistFinders takes the view-wide default. An
                        // explicit value on the layout is kept.
                        if(layout.DisablePicklistFinders == null)
                            layout.DisablePicklistFinders = this.DisablePicklistFinders;
                        layout = RunAdjustment(layout);
                        // Checked after the hook, so a Change hook can supply the command itself.
                        if (string.IsNullOrEmpty(layout.LayoutCommand))
                            throw new Exception("A layout does not have a required LayoutCommand. (" + property.Name + ")");
                        try
                        {
                            // For example, with _View_Heights["MAINFORM"] = 600, a layout without
                            // a Size gets SizeConfiguration.Box(800, 600). An existing Size keeps
                            // its width and gets height 600.
                            if (_View_Heights != null && _View_Heights.ContainsKey(layout.LayoutCommand))
                            {
                                int new_height = _View_Heights[layout.LayoutCommand];
                                SizeConfiguration size = layout.Size ?? SizeConfiguration.Box(800, new_height);
                                size.Height = new_height;
                                layout.Size = size;
                            }
                                
                        }
                        catch
                        {
                        }
                        // A later layout with the same LayoutCommand replaces an earlier one in
                        // this dictionary.
                        layouts[layout.LayoutCommand] = layout;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            return layouts;
        }

        /// <summary>
        /// Returns a list rather than a dictionary, so view links need no unique key. ViewName
        /// defaults to this view's type before the hook runs, so a hook always sees a view name.
        /// </summary>
        private List<ViewLinkConfiguration> GetViewLinks()
        {
            Type viewtype = this.GetType();
            List<ViewLinkConfiguration> viewlinks = new List<ViewLinkConfiguration>();
            foreach (var property in this.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(ViewLinkConfiguration))
                {
                    ViewLinkConfiguration viewlink = property.GetValue(this, null) as ViewLinkConfiguration;
                    viewlink.PropertyName = property.Name;
                    if (viewlink.ViewName == null)
                        viewlink.ViewName = viewtype;

                    viewlink = RunAdjustment(viewlink);
                    
                    viewlinks.Add(viewlink);
                }
            }
            return viewlinks;
        }

        /// <summary>
        /// ViewName defaults to this view's type before the hook runs. The Command must be
        /// non-empty after the hook, otherwise an exception is thrown. The result is keyed by
        /// property name.
        /// </summary>
        public Dictionary<string, ActionConfiguration> GetActions()
        {
            Type t = this.GetType();
            Dictionary<string, ActionConfiguration> actions = new Dictionary<string, ActionConfiguration>();
            foreach (var property in this.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(ActionConfiguration))
                {
                    ActionConfiguration action = property.GetValue(this, null) as ActionConfiguration;
                    action.PropertyName = property.Name;
                    if (action.ViewName == null)
                        action.ViewName = t;

                    action = RunAdjustment(action);

                    if (string.IsNullOrEmpty(action.Command))
                        throw new Exception("An action must have its Command property defined.");

                    actions[action.PropertyName] = action;
                }
            }
            return actions;
        }

        /// <summary>
        /// Unlike actions, the hook runs before ViewName is defaulted, so a Change hook may see a
        /// null ViewName. Command is not checked here; VerifyUniqueCommands only catches repeated
        /// values.
        /// </summary>
        public Dictionary<string, StateConfiguration> GetStates()
        {
            Type t = this.GetType();
            Dictionary<string, StateConfiguration> states = new Dictionary<string,StateConfiguration>();
            foreach (var property in this.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(StateConfiguration))
                {
                    StateConfiguration state = property.GetValue(this, null) as StateConfiguration;
                    state.PropertyName = property.Name;
                    state = RunAdjustment(state);

                    if (state.ViewName == null)
                        state.ViewName = t; //Defaults the state's ViewName to the current view's type.

                    states[state.PropertyName] = state;
                }
            }
            return states;
        }




        /// <summary>
        /// Throws when the state has no LayoutCommand, and returns null when that command is not
        /// among this view's layouts.
        /// </summary>
        private LayoutConfiguration GetLayout(StateConfiguration state)
        {
            string layout = state.LayoutCommand;

            if (string.IsNullOrEmpty(layout))
                throw new Exception("The state specified (" + state.Command + ") does not have a LayoutCommand set!");
            Dictionary<string, LayoutConfiguration> layouts = this.GetLayouts();
            if (layouts != null && layouts.ContainsKey(layout))
            {
                return layouts[layout];
            }
            return null;
        }

        /// <summary>
        /// Flags any datafield marked secure (Doesn't check item-level) that the
        /// client is unauthorized to access.
        /// </summary>
        private SerializationObject ApplyAttributeSecurity(SerializationObject view)
        {
            // Marks data fields instead of removing them, so the client still receives every
            // field. Each field whose own SecureField check fails gets Attributes["IsInsecure"] =
            // true.
            if (view == null || view.DataFields == null || view.DataFields.Count == 0)
                return view;
            foreach (string property_name in view.DataFields.Keys)
            {
                try
                {
                    // GetProperty throws AmbiguousMatchException when more than one public
                    // property has this name, for example one hidden with "new" in a subclass.
                    // That case is rethrown below with the property name.
                    var property = this.GetType().GetProperty(property_name);
                    if (property != null)
                    {
                        object[] attributes = property.GetCustomAttributes(true);
                        foreach (object attribute in attributes)
                        {
                            var attrib_type = attribute.GetType();
                            if (attrib_type.IsSubclassOf(typeof(FieldConfigurationAttribute)))
                            {
                                // Only an exact SecureField is tested here. A subclass of
                                // SecureField passes the outer check but is not evaluated.
                                if (attrib_type == typeof(SecureField))
                                {
                                    var secured_attribute = attribute as SecureField;
                                    if (!secured_attribute.GetSecurity().IsSecure())
                                    {
                                        DataFieldConfiguration data_field_config = view.DataFields[property_name];
                                        // Attributes is normally already set by ApplyAttributes,
                                        // so this only guards a null value.
                                        data_field_config.Attributes = data_field_config.Attributes ?? new ParameterDictionary();
                                        data_field_config.Attributes["IsInsecure"] = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Reflection.AmbiguousMatchException)
                {
                    throw new Exception("Ambiguous property detected on the view: " + property_name);
                }
            }
            return view;
        }

        /// <summary>
        /// Rebuilds every layout, including its Change hook, on each call. Dictionary.ContainsKey
        /// throws for a null LayoutCommand, and an unknown command returns null.
        /// </summary>
        public LayoutConfiguration GetLayout(string LayoutCommand)
        {
            Dictionary<string, LayoutConfiguration> layouts = this.GetLayouts();
            if (layouts != null && layouts.ContainsKey(LayoutCommand))
            {
                return layouts[LayoutCommand];
            }
            return null;
        }

        /// <summary>
        /// Replaces the data field's Attributes with a new ParameterDictionary built from
        /// attributes derived from FieldConfigurationAttribute. PickList subclasses become a
        /// PicklistConfiguration under "PickList", and every other attribute object is stored
        /// as-is. If an attribute type occurs more than once, the later one wins.
        /// </summary>
        private DataFieldConfiguration ApplyAttributes(System.Reflection.PropertyInfo property, DataFieldConfiguration datafield)
        {
            if (property == null || datafield == null)
                return datafield;
            ParameterDictionary ret = new ParameterDictionary();
            object[] attributes = property.GetCustomAttributes(true);
            foreach (object attribute in attributes)
            {
                var type = attribute.GetType();
                if (type.IsSubclassOf(typeof(FieldConfigurationAttribute)))
                {
                    //Give the client the picklist name from the PickList rather than just returning it as just any other attribute.
                    if (type.IsSubclassOf(typeof(PickList)))
                    {
                        PickList pl = attribute as PickList;
                        // Only the picklist type and Static mode are sent here. The full
                        // configuration is produced by ConstructPicklists.
                        ret["PickList"] = new PicklistConfiguration(){ Mode = PicklistMode.Static, PicklistName = type };

                    }
                    else
                    {
                        if (type == typeof(PicklistField))
                        {
                            PicklistField pick_field = attribute as PicklistField;
                            if (pick_field.OperatingOnType == null)
                            {
                                // The attribute object from GetCustomAttributes is filled in
                                // directly, so the OperatingOnType stored with it below carries
                                // the picklist's own default.
                                PickList pl = Activator.CreateInstance(pick_field.PicklistName) as PickList;
                                if(pl != null)
                                    pick_field.OperatingOnType = pl.OperatingOnType;
                            }
                        }


                        // keyed by the name callers write (NiceName for NiceNameAttribute)
                        ret[type.Name.EndsWith("Attribute") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name] = attribute;
                    }
                    

                }
            }
            datafield.Attributes = ret;
            return datafield;
        }

        /// <summary>
        /// Matches the exact type only. Anything missing from the table, such as string, long or an
        /// enum, maps to PrimitiveType.String.
        /// </summary>
        public static PrimitiveType DerivePrimitiveType(Type type)
        {
            ValidateParameter.EnsureObjectIsNotNull<ViewConfiguration>(type, "type", "DerivePrimitiveType", true);

            if (_PrimitiveConversions.ContainsKey(type))
                return _PrimitiveConversions[type];

            return PrimitiveType.String;
        }

        /// <summary>
        /// Nullable and non-nullable forms are listed separately because typeof(int?) and
        /// typeof(int) are different Type objects.
        /// </summary>
        static readonly Dictionary<Type, PrimitiveType> _PrimitiveConversions = new Dictionary<Type, PrimitiveType>()
        {
            {typeof(int), PrimitiveType.Integer},
            {typeof(int?), PrimitiveType.Integer},

            {typeof(double), PrimitiveType.Float},
            {typeof(double?), PrimitiveType.Float},

            {typeof(decimal), PrimitiveType.Float},
            {typeof(decimal?), PrimitiveType.Float},

            {typeof(float), PrimitiveType.Float},
            {typeof(float?), PrimitiveType.Float},

            {typeof(DateTime), PrimitiveType.DateTime},
            {typeof(DateTime?), PrimitiveType.DateTime},

            {typeof(bool), PrimitiveType.Boolean},
            {typeof(bool?), PrimitiveType.Boolean},

            {typeof(Guid), PrimitiveType.Guid},
            {typeof(Guid?), PrimitiveType.Guid},
        };

        public static ViewConfiguration CreateInstance(string viewname)
        {
            // Type.GetType needs an assembly-qualified name unless the type lives in the calling
            // assembly or mscorlib. An unknown name gives null and the exception below.
            Type viewConfigurationType = Type.GetType(viewname);
            if (viewConfigurationType == null)
                throw new Exception("The type " + viewname + " is not a known type so I cannot create the view.");
            // A type that is not a ViewConfiguration gives null through "as" and the exception
            // below. A type without a public parameterless constructor makes Activator throw
            // instead.
            ViewConfiguration view = Activator.CreateInstance(viewConfigurationType) as ViewConfiguration;
            if (view == null)
                throw new Exception("I cannot create a view configuration from type " + viewname + ".  Does it extend ViewConfiguration?");

            return view;
        }

        /// <summary>
        /// Given a view and state, figure out what layout is associated by that
        /// state.  Failback is to send back the LayoutCommand that was passed in
        /// for convenience.  Only if no LayoutCommand is provided should we ever
        /// get null.
        /// </summary>
        /// <param name="ViewName"></param>
        /// <param name="StateCommand"></param>
        /// <param name="LayoutCommand"></param>
        /// <returns></returns>
        public static string DeriveLayoutCommand(Type ViewName, string StateCommand, string LayoutCommand)
        {
            if (ViewName == null)
                throw new Exception("Please provide a ViewName to Derive.");
            if (string.IsNullOrEmpty(StateCommand))
                throw new Exception("Please provide a StateCommand to Derive.");

            // A supplied LayoutCommand is returned unchanged without creating the view. Otherwise
            // the view is instantiated by name and the command's actionable is looked up.
            if (string.IsNullOrEmpty(LayoutCommand))
            {
                ViewConfiguration vC = ViewConfiguration.CreateInstance(ViewName.GetFullName());
                // Only a state counts. If the command belongs to an action or view link, the cast
                // gives null and the layout stays empty.
                StateConfiguration sC = vC.GetActionable(StateCommand) as StateConfiguration;
                if (sC != null)
                {
                    LayoutCommand = sC.LayoutCommand;
                }
            }

            // When nothing is found, the method throws rather than returning null.
            if (string.IsNullOrEmpty(LayoutCommand))
                throw new Exception("Unable to Derive a LayoutCommand for " + ViewName.Name + "::" + StateCommand);

            return LayoutCommand;
        }

        /// <summary>
        /// Reports problems as a validation result instead of throwing. Change hooks run through
        /// reflection and surface as TargetInvocationException, so the loop digs to the innermost
        /// exception to report the hook's own message.
        /// </summary>
        public Galsanex.Common.Lib.Validation.ValidationResultCollection Test()
        {
            Galsanex.Common.Lib.Validation.ValidationResultCollection ret = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            try
            {
                SerializationObject obj = GetSerializationObject();
                VerifyUniqueCommands(obj);
            }
            catch(Exception _e)
            {
                Exception e = _e;
                while(e.InnerException != null)
                {
                    e = e.InnerException;
                }
                ret.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.Exception(e.Message));
            }
            return ret;
        }

        private void SetCache(SerializationObject view)
        {
            // Nothing is stored outside an HTTP request, for DoNotCacheView types, or when
            // ConstructionParameters is set.
            if (IsCacheable)
            {
                if (System.Web.HttpContext.Current != null && ConstructionParameters == null) //Cannot cache a dynamic construction.
                {
                    string key = string.Format(_CACHE_KEY_FORMAT, this.GetViewType().FullName);
                    // The entry expires twelve hours after insertion, with no sliding renewal.
                    // Cache.Add leaves any existing entry under the key in place rather than
                    // replacing it.
                    System.Web.HttpContext.Current.Cache.Add(key, view, null, DateTime.Now.AddHours(12), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                }
            }
        }

        /// <summary>
        /// Static, so it can be called with only the view type. The next GetSerializationObject on
        /// that type then rebuilds and stores a new object. Outside an HTTP request it does
        /// nothing.
        /// </summary>
        public static void DumpCacheOn(Type ViewType)
        {
            if (System.Web.HttpContext.Current != null)
            {
                string key = string.Format(_CACHE_KEY_FORMAT, ViewType.FullName);
                System.Web.HttpContext.Current.Cache.Remove(key);
            }
        }

        private SerializationObject GetFromCache()
        {
            // The same conditions as SetCache apply, so a view that is never stored is never
            // looked up. Returns null on a miss.
            if (IsCacheable)
            {
                if (System.Web.HttpContext.Current != null && ConstructionParameters == null) //Cannot cache a dynamic construction.
                {
                    string key = string.Format(_CACHE_KEY_FORMAT, this.GetViewType().FullName);
                    object value = System.Web.HttpContext.Current.Cache[key];
                    if (value != null)
                        return value as SerializationObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Provides the transform helper with the internal data mechanic.
        /// </summary>
        public object TransformObject { get; set; }

        /// <summary>
        /// Provides the transform helper with the parameter collection.
        /// </summary>
        public ParameterDictionary TransformParameters { get; set; }

        /// <summary>
        /// Helper function to get a property from the TransformObject.
        /// </summary>
        /// <typeparam name="Tresult"></typeparam>
        /// <param name="property_name"></param>
        /// <returns></returns>
        public Tresult GetFromTransformObject<Tresult>(string property_name)
        {
            // Reads a public property of TransformObject by name. The value is returned only when
            // CompareCheckNullable accepts the property type against Tresult. A null
            // TransformObject, a missing property or a rejected type all give default(Tresult).
            ValidateParameter.EnsureStringExists<ViewConfiguration>(property_name, "property_name", "GetFromTransformObject<T, TRresult>", true);

            if (TransformObject != null)
            {
                var prop = TransformObject.GetType().GetProperty(property_name);
                if (prop != null)
                {
                    Type return_type = typeof(Tresult);
                    Type prop_type = prop.PropertyType;

                    if (prop_type.CompareCheckNullable(return_type))
                    {
                        return (Tresult)prop.GetValue(TransformObject, null);
                    }
                }
            }

            return default(Tresult);
        }

        /// <summary>
        /// Helper function to get a parameter from the TransformParameters collection.
        /// </summary>
        /// <typeparam name="Tresult"></typeparam>
        /// <param name="property_name"></param>
        /// <returns></returns>
        public Tresult GetFromTransformParameters<Tresult>(string property_name)
        {
            ValidateParameter.EnsureStringExists<ViewConfiguration>(property_name, "property_name", "GetFromTransformParameters<T, TRresult>", true);

            // The parameter is converted through CoerceData.Coerce to Tresult. A missing key or a
            // null TransformParameters gives default(Tresult).
            if (TransformParameters != null && TransformParameters.ContainsKey(property_name))
            {
                return (Tresult)CoerceData.Coerce(typeof(Tresult), TransformParameters[property_name], property_name);
            }

            return default(Tresult);
        }

        protected StateConfiguration RunAdjustment(StateConfiguration state)
        {
            // The hook convention: a public method named Change{PropertyName} taking one
            // StateConfiguration and returning StateConfiguration, for example ChangeEditState for
            // a property EditState. Whatever it returns replaces the state. An exception inside it
            // arrives wrapped in TargetInvocationException.
            if (!string.IsNullOrEmpty(state.PropertyName))
            {
                System.Reflection.MethodInfo m = this.GetType().GetMethod(string.Format("Change{0}", state.PropertyName), new Type[] { typeof(StateConfiguration) });
                if (m != null && m.ReturnType == typeof(StateConfiguration))
                    return m.Invoke(this, new StateConfiguration[] { state }) as StateConfiguration;
            }
            return state;
        }

        protected LayoutConfiguration RunAdjustment(LayoutConfiguration layout)
        {
            if (!string.IsNullOrEmpty(layout.PropertyName))
            {
                // The parameter type selects the overload, so a ChangeX method taking another
                // configuration type is ignored for layouts. The return type must also be
                // LayoutConfiguration.
                System.Reflection.MethodInfo m = this.GetType().GetMethod(string.Format("Change{0}", layout.PropertyName), new Type[] { typeof(LayoutConfiguration) });
                if (m != null && m.ReturnType == typeof(LayoutConfiguration))
                    return m.Invoke(this, new LayoutConfiguration[] { layout }) as LayoutConfiguration;
            }
            return layout;
        }

        protected ActionConfiguration RunAdjustment(ActionConfiguration action)
        {
            if (!string.IsNullOrEmpty(action.PropertyName))
            {
                // Same convention for actions. GetActions validates the Command only after this
                // hook has run.
                System.Reflection.MethodInfo m = this.GetType().GetMethod(string.Format("Change{0}", action.PropertyName), new Type[] { typeof(ActionConfiguration) });
                if (m != null && m.ReturnType == typeof(ActionConfiguration))
                    return m.Invoke(this, new ActionConfiguration[] { action }) as ActionConfiguration;
            }
            return action;
        }

        protected ViewLinkConfiguration RunAdjustment(ViewLinkConfiguration viewlink)
        {
            if (!string.IsNullOrEmpty(viewlink.PropertyName))
            {
                // Same convention for view links. GetViewLinks has already defaulted ViewName
                // before this runs.
                System.Reflection.MethodInfo m = this.GetType().GetMethod(string.Format("Change{0}", viewlink.PropertyName), new Type[] { typeof(ViewLinkConfiguration) });
                if (m != null && m.ReturnType == typeof(ViewLinkConfiguration))
                    return m.Invoke(this, new ViewLinkConfiguration[] { viewlink }) as ViewLinkConfiguration;
            }
            return viewlink;
        }

        protected string RunTemplateAdjustment(string PropertyName, string Value)
        {
            if(!string.IsNullOrEmpty(PropertyName))
            {
                // Templates use a Change{PropertyName}(string) hook that returns the replacement
                // text. GetTemplates then replaces a null result with "".
                System.Reflection.MethodInfo m = this.GetType().GetMethod(string.Format("Change{0}", PropertyName), new Type[] { typeof(string) });
                if (m != null && m.ReturnType == typeof(string))
                    return m.Invoke(this, new string[] { Value }) as string;
            }
            return Value;
        }

        /// <summary>
        /// Given a FromView string, parses the components and outputs the View, State, and Layout configurations.
        /// </summary>
        /// <param name="FromView"></param>
        /// <param name="View"></param>
        /// <param name="State"></param>
        /// <param name="Layout"></param>
        public static void ParseFromView(string FromView, out ViewConfiguration View, out StateConfiguration State, out LayoutConfiguration Layout)
        {
            State = null;
            Layout = null;
            View = null;

            // RemoveEmptyEntries drops empty segments. For example, "A::::B" yields two parts and
            // is rejected, while "My.View, Asm::EDIT::MAINFORM" yields three.
            string[] parts = FromView.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length != 3)
                throw new Exception("The FromView must be in the format:  ViewName::StateCommand::LayoutCommand.  The FromView provided was: " + FromView);

            // CreateInstance throws for unknown or non-view type names, so View is never null
            // after this call.
            View = CreateInstance(parts[0]);
            if (View != null)
            {
                State = View.GetActionable(parts[1]) as StateConfiguration;
                // The literal "undefined" as the third segment means the layout is taken from the
                // state's LayoutCommand through DeriveLayoutCommand. That call throws when the
                // state has none.
                if (parts[2] == "undefined")
                {
                    //Stopped using DefaultLayout, now we need to check the States collection.
                    string layout_command = DeriveLayoutCommand(View.GetType(), parts[1], null);
                    Layout = View.GetLayout(layout_command);
                }
                else
                    Layout = View.GetLayout(parts[2]);
            }
        }

        /// <summary>
        /// The shape ToJson serializes. ViewName holds a Type, and the dictionaries keep the keys
        /// chosen when collecting: property names for data fields, actions, states and templates,
        /// layout commands for layouts, and picklist type names for picklists.
        /// </summary>
        public class SerializationObject
        {
            public Type ViewName { get; set; }

            public string OriginCode { get; set; }

            public Dictionary<string, DataFieldConfiguration> DataFields { get; set; }

            public Dictionary<string, LayoutConfiguration> Layouts { get; set; }

            public Dictionary<string, ActionConfiguration> Actions { get; set; }

            public Dictionary<string, StateConfiguration> States { get; set; }

            public List<ViewLinkConfiguration> ViewLinks { get; set; }

            public Dictionary<string, string> Templates { get; set; }

            public Dictionary<string, ParameterMap> Maps { get; set; }

            public Dictionary<string, PicklistConfiguration> Picklists { get; set; }

            public List<Type> PreloadViews { get; set; }

            public bool IsPublic { get; set; }
        }
    }
}

/*
 * Describes one form field as a settings object. Static factories create a FieldConfiguration, or
 * a subclass such as ComboBoxConfiguration, PicklistConfiguration or a chart configuration, with a
 * property name, a FieldType, an optional label and often a default size. The instance With…
 * methods each set one more option on that same object and return it, so calls can be chained.
 * Several factories take a configuration the caller built, fill in its name, label and size, and
 * return that same instance, so the caller's object is changed in place. The Type override marks
 * each instance as a field entry of a layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Adds field-specific options to the name, label, injection token and security settings
    /// inherited from LayoutFieldConfiguration; instances are normally built with the static
    /// factories below and refined with the chained With… methods, each of which mutates and
    /// returns the same object.
    /// </summary>
    public class FieldConfiguration : LayoutFieldConfiguration
    {
        /// <summary>
        /// Backing value for FieldType, so an instance created without assigning FieldType is a
        /// text box; the combo and chart factories never assign FieldType and get this value unless
        /// their subclass overrides the property.
        /// </summary>
        FieldType _type = FieldType.TextBox;
        /// <summary>
        /// Virtual so a subclass can report its own field type instead of the stored value; the
        /// factories here assign it through the setter.
        /// </summary>
        public virtual FieldType FieldType { get { return _type; } set { _type = value; } }

        public LaunchConfiguration Launch { get; set; }
        public SizeConfiguration Size { get; set; }
        public bool ENTER { get; set; }
        public bool ESC { get; set; }

        public string EmptyText { get; set; }
        public string Template { get; set; }
        /// <summary>
        /// Declared again on this class, so it is a separate property from the base CssClass:
        /// WithCssClass called on a FieldConfiguration reference writes this one, while code
        /// holding a LayoutFieldConfiguration reference reads and writes the base one.
        /// </summary>
        public string CssClass { get; set; }
        public string QuickTip { get; set; }
        public string WrapperCssClass { get; set; }
        public bool ModernTemplate { get; set; }
        /// <summary>
        /// Plain string value filled by the Login, Logout and QuickSetButton factories; it is
        /// separate from the QuickSet object that WithQuickSet builds, and neither updates the
        /// other.
        /// </summary>
        public string QuickSetValue { get; set; }
        public string QuickSetFocusOn { get; set; }
        public DirtyConfiguration Dirty { get; set; }
        public HideShowConfiguration HideShow { get; set; }
        public SelectionConfiguration Selection { get; set; }
        public string RedirectAfterLogoutUrl { get; set; }
        public string DisableUntilPropertyName { get; set; }
        public ParameterMap Map { get; set; }
        public string CustomUIType { get; set; }
        public ParameterDictionary CustomUIConfiguration { get; set; }
        public bool HighlightTextOnFocus { get; set; }
        public DataAwareChangeConfiguration DataAwareness { get; set; }
        public bool UseDataAsTemplate { get; set; }
        /// <summary>
        /// Nullable so an unset value (null) can be told apart from an explicit false; WithRequired
        /// and WithRequired(bool) always store a concrete value, and no chained call sets it back
        /// to null.
        /// </summary>
        public bool? Required { get; set; }
        public bool Disabled { get; set; }
        public bool Unstyled { get; set; }
        public bool OnlyEmitValueWhenVisible { get; set; }
        public ReturnActionConfiguration ReturnAction { get; set; }
        public HtmlEditorModeEnum HtmlMode { get; set; }
        public string AvailableMarkersPropertyName { get; set; }
        public string SetFocusToOnSuccess { get; set; }

        public bool SetViewParameter { get; set; }
        public String FireActionOnENTER { get; set; }
        public bool DoESCQuickSetAndResetLiteActionOnENTER { get; set; }
        public ParameterDictionary OnESCDoQuickSet { get; set; }
        public bool DisableOnClick { get; set; }
        public bool FormRevertOnESC { get; set; }
        public List<string> LiteActionOnENTERParameters { get; set; }
        public String TabIndexFromPropertyName { get; set; }
        /// <summary>
        /// Stays null unless WithLabelWidth is called, so an unset width is distinguishable from
        /// zero.
        /// </summary>
        public int? LabelWidth { get; set; }
        public DataAwareChangeConfiguration QuickSet { get; set; }
        public bool? DontAddLabel { get; set; }


        /// <summary>
        /// Sets only the name and type; Label and Size stay null.
        /// </summary>
        public static FieldConfiguration Captcha(string prop_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = prop_name,
                FieldType = FieldType.Captcha,
            };
        }

        /// <summary>
        /// Like Captcha, leaves Label and Size null.
        /// </summary>
        public static FieldConfiguration Hidden(string property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                FieldType = FieldType.Hidden,
            };
        }
        /// <summary>
        /// Sizes by Flex = 1 instead of the Anchor = 95 that TextBox uses; no other size setting is
        /// filled in.
        /// </summary>
        public static FieldConfiguration TextBoxInColumns(string property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                FieldType = FieldType.TextBox,
                Size = new SizeConfiguration() { Flex = 1 }
            };
        }

        /// <summary>
        /// Builds the unlabeled column text box first and then attaches a text-only label, so both
        /// overloads keep the same sizing.
        /// </summary>
        public static FieldConfiguration TextBoxInColumns(string property_name, string label)
        {
            var c = FieldConfiguration.TextBoxInColumns(property_name);
            c.Label = LabelConfiguration.TextOnly(label);
            return c;
        }
        /// <summary>
        /// Each call creates its own SizeConfiguration, so changing one field's Size does not
        /// affect another field made by this factory.
        /// </summary>
        public static FieldConfiguration TextBox(string property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                FieldType = FieldType.TextBox,
                Size = new SizeConfiguration() { Anchor = 95 },
            };
        }

        /// <summary>
        /// Same as TextBox(property_name) plus a label; a null label still creates a
        /// LabelConfiguration whose Text is null.
        /// </summary>
        public static FieldConfiguration TextBox(string property_name, string label)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                FieldType = FieldType.TextBox,
                Label = new LabelConfiguration() { Text = label },
                Size = new SizeConfiguration() { Anchor = 95 }
            };
        }

        /// <summary>
        /// Same shape as the labeled TextBox, differing only in FieldType TextArea.
        /// </summary>
        public static FieldConfiguration TextArea(string property_name, string label)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                Label = new LabelConfiguration() { Text = label },
                FieldType = FieldType.TextArea,
                Size = new SizeConfiguration() { Anchor = 95 }
            };
        }

        public static FieldConfiguration TextArea(string property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = property_name,
                FieldType = FieldType.TextArea,
                Size = new SizeConfiguration() { Anchor = 95 }
            };
        }


        /// <summary>
        /// Uses the SizeConfiguration.Anchor95 member instead of constructing a new
        /// SizeConfiguration as TextBox does.
        /// </summary>
        public static FieldConfiguration Password(string property_name)
        {
            return new FieldConfiguration()  { FieldType = FieldType.Password, PropertyName = property_name,  Size = SizeConfiguration.Anchor95 };
        }

        public static FieldConfiguration Password(string property_name, string label)
        {
            return new FieldConfiguration() { FieldType = FieldType.Password, PropertyName = property_name,  Size = SizeConfiguration.Anchor95, Label=LabelConfiguration.TextOnly(label)};
        }
        /// <summary>
        /// The same string becomes both the property name and the Template, so the template is
        /// named after the field's own property.
        /// </summary>
        public static FieldConfiguration TemplateField(string property_name)
        {
            return new FieldConfiguration() { FieldType = FieldType.Template, Template= property_name,  PropertyName = property_name, Size = SizeConfiguration.Anchor95 };
        }

        /// <summary>
        /// As above, additionally copying the flag into UseDataAsTemplate.
        /// </summary>
        public static FieldConfiguration TemplateField(string property_name, bool use_data_as_template)
        {
            return new FieldConfiguration() { FieldType = FieldType.Template, Template = property_name, PropertyName = property_name, UseDataAsTemplate = use_data_as_template, Size = SizeConfiguration.Anchor95 };
        }


        /// <summary>
        /// A call with one string argument, Logout("x"), binds to this overload, so the argument
        /// becomes the redirect URL, not a property name, and PropertyName stays null.
        /// </summary>
        public static FieldConfiguration Logout(string RedirectUrl = null)
        {
             return new FieldConfiguration()
            {
                FieldType = FieldType.Logout,
                RedirectAfterLogoutUrl = RedirectUrl
            };
        }

        /// <summary>
        /// Stores the second argument in QuickSetValue exactly as Login does; the two factories
        /// differ only in FieldType.
        /// </summary>
        public static FieldConfiguration Logout(string PropertyName, string ValueToSetOnLogin)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Logout,
                PropertyName=PropertyName,
                QuickSetValue=ValueToSetOnLogin
            };
        }

        public static FieldConfiguration Login(string PropertyName, string ValueToSetOnLogin)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Login,
                PropertyName = PropertyName,
                QuickSetValue = ValueToSetOnLogin
            };
        }

        /// <summary>
        /// The label is taken as given, so passing null leaves the button without a label.
        /// </summary>
        public static FieldConfiguration QuickSetButton(string PropertyName, string NewValue, LabelConfiguration Label)
        {
            return new FieldConfiguration()
            {
                PropertyName = PropertyName,
                FieldType = FieldType.Button,
                QuickSetValue = NewValue,
                Label = Label
            };
        }

        /// <summary>
        /// The two-argument Button overloads take a string, LabelConfiguration, LaunchConfiguration
        /// or SizeConfiguration as second argument, so a bare null there is ambiguous at compile
        /// time and must be cast to the intended type.
        /// </summary>
        public static FieldConfiguration Button(string action_or_state_property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_or_state_property_name,
                FieldType = FieldType.Button
            };
        }
        /// <summary>
        /// Same as Button(name) with DisableOnClick set to true; this is the only factory here that
        /// sets that flag.
        /// </summary>
        public static FieldConfiguration ButtonWithDisableOnClick(string action_or_state_property_name)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_or_state_property_name,
                FieldType = FieldType.Button,
                DisableOnClick=true
            };
        }

        public static FieldConfiguration Button(string action_property_name, string label)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Label = new LabelConfiguration() { Text = label}
            };
        }

        public static FieldConfiguration Button(string action_property_name, LabelConfiguration label)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Label = label
            };
        }

        /// <summary>
        /// Launch is filled only by this overload and the labeled one below; every other factory
        /// leaves it null.
        /// </summary>
        public static FieldConfiguration Button(string action_property_name, LaunchConfiguration launch_override)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Launch=launch_override,
            };
        }

        public static FieldConfiguration Button(string action_property_name, string label, LaunchConfiguration launch_override)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Launch=launch_override,
                Label = new LabelConfiguration() { Text = label}
            };
        }

        public static FieldConfiguration Button(string action_property_name, SizeConfiguration size_override)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Size = size_override
            };
        }

        public static FieldConfiguration Button(string action_property_name, string label, SizeConfiguration size_override)
        {
            return new FieldConfiguration()
            {
                PropertyName = action_property_name,
                FieldType = FieldType.Button,
                Label = new LabelConfiguration() { Text = label },
                Size = size_override
            };
        }

        /// <summary>
        /// Returns a ComboBoxConfiguration with ForceSelection on and Data set to the given
        /// dictionary; FieldType is not assigned here, so it comes from ComboBoxConfiguration.
        /// </summary>
        public static FieldConfiguration ComboBox(string property_name, Dictionary<string, string> data)
        {
            return new ComboBoxConfiguration()
            {
                PropertyName = property_name,
                ForceSelection = true,
                Data = data
            };
        }
        /// <summary>
        /// Same as the unlabeled overload, plus a label created even when the text is null.
        /// </summary>
        public static FieldConfiguration ComboBox(string property_name, string label, Dictionary<string, string> data)
        {
            return new ComboBoxConfiguration()
            {
                PropertyName = property_name,
                ForceSelection = true,
                Data = data,
                Label = new LabelConfiguration() { Text = label },
            };
        }
        /// <summary>
        /// Only a null label skips the label; an empty string still creates a LabelConfiguration
        /// with empty Text.
        /// </summary>
        public static FieldConfiguration CheckBox(string propertyname, string label)
        {
            FieldConfiguration result = new FieldConfiguration()
            {
                PropertyName = propertyname,
                FieldType = FieldType.CheckBox,
                Label = label == null ? null : new LabelConfiguration() { Text = label },
            };
            return result;
        }

        public static FieldConfiguration CheckBox(string propertyname)
        {
            return new FieldConfiguration()
            {
                PropertyName = propertyname,
                FieldType = FieldType.CheckBox,
            };
        }

        public static FieldConfiguration ReportViewer()
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.ReportViewer
            };
        }


        /// <summary>
        /// config must not be null, since it is written to without a check; the caller's object is
        /// changed and returned. A null label keeps whatever Label config already had, while any
        /// other text replaces it.
        /// </summary>
        public static FieldConfiguration DatePicker(string propertyname, string label, DatePickerConfiguration config)
        {
            config.PropertyName = propertyname;
            if (label != null)
                config.Label = new LabelConfiguration() { Text = label };
            return config;
        }

        public static FieldConfiguration Select(string propertyname)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Select,
                PropertyName = propertyname
            };
        }

        /// <summary>
        /// Typed as PicklistConfiguration rather than FieldConfiguration, so callers such as
        /// PicklistNoFinder can set picklist-only options before the value is widened.
        /// </summary>
        public static PicklistConfiguration Picklist(string propertyname)
        {
            return new PicklistConfiguration()
            {
                FieldType = FieldType.Picklist,
                PropertyName = propertyname
            };
        }
        public static FieldConfiguration PicklistNoFinder(string propertyname)
        {
            PicklistConfiguration plc = FieldConfiguration.Picklist(propertyname);
            plc.DontUseFinder = true;
            return plc;
        }

        /// <summary>
        /// Renames and returns the caller's plc itself; plc must not be null, and its FieldType,
        /// label and size are left as the caller set them.
        /// </summary>
        public static FieldConfiguration Picklist(string propertyname, PicklistConfiguration plc)
        {
            PicklistConfiguration result = plc;
            result.PropertyName = propertyname;
            return result;
        }

        /// <summary>
        /// A null or empty label leaves Label null here, whereas CheckBox creates a label for an
        /// empty string.
        /// </summary>
        public static FieldConfiguration Picklist(string propertyname, string label)
        {
            PicklistConfiguration result = new PicklistConfiguration()
            {
                FieldType = FieldType.Picklist,
                PropertyName = propertyname
            };
            if (!String.IsNullOrEmpty(label)) result.Label = LabelConfiguration.TextOnly(label);
            return result;
                
        }

        /// <summary>
        /// Returns a plain FieldConfiguration with FieldType Picklist, not a PicklistConfiguration,
        /// so picklist-only options such as DontUseFinder cannot be set on the result.
        /// </summary>
        public static FieldConfiguration PicklistInColumns(string propertyname)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Picklist,
                PropertyName = propertyname,
                Size = new SizeConfiguration()
                {
                    Flex = 1
                }
            };
        }

        public static FieldConfiguration PicklistInColumns(string propertyname, string label)
        {
            var c = FieldConfiguration.PicklistInColumns(propertyname);
            c.Label = LabelConfiguration.TextOnly(label);
            return c;
        }


        /// <summary>
        /// A null config is replaced by a new NumberFieldConfiguration. The label is always
        /// replaced, so a null label gives a LabelConfiguration with null Text; Size is filled with
        /// Anchor = 95 only when config has none, keeping a size the caller set.
        /// </summary>
        public static FieldConfiguration NumberField(string propertyname, string label, NumberFieldConfiguration config)
        {
            if (config == null) config = new NumberFieldConfiguration();
            config.PropertyName = propertyname;
            config.Label = new LabelConfiguration() { Text = label };
            if (config.Size  == null)
                config.Size  = new SizeConfiguration() { Anchor = 95 };
            return config;
        }

        /// <summary>
        /// Unlike NumberField, the label is skipped when it is null, empty or the literal text
        /// "null", so MoneyField(p, "null", c) keeps c's existing Label.
        /// </summary>
        public static FieldConfiguration MoneyField(string propertyname, string label, MoneyFieldConfiguration config)
        {
            if (config == null) config = new MoneyFieldConfiguration();
            config.PropertyName = propertyname;

            if (!String.IsNullOrEmpty(label) && label != "null")
            {
                config.Label = new LabelConfiguration() { Text = label };
            }
            if (config.Size == null)
                config.Size = new SizeConfiguration() { Anchor = 95 };
            return config;
        }

        public static FieldConfiguration Timeline(string EventsPropertyName)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Timeline,
                PropertyName = EventsPropertyName
            };
        }

        /// <summary>
        /// Follows NumberField: a new config when null, the label always replaced, and Size
        /// defaulted to Anchor = 95 only when missing.
        /// </summary>
        public static FieldConfiguration TimeField(string propertyname, string label, TimeFieldConfiguration config)
        {
            if (config == null) config = new TimeFieldConfiguration();
            config.Label = new LabelConfiguration() { Text = label };
            config.PropertyName = propertyname;
            if (config.Size  == null)
                config.Size  = new SizeConfiguration() { Anchor = 95 };
            return config;
        }


        /// <summary>
        /// The label is always replaced, even with null text, and Size is left as config has it
        /// rather than defaulted.
        /// </summary>
        public static FieldConfiguration CheckboxGroup(string propertyname, string label, CheckboxGroupConfiguration config)
        {
            if (config == null)
                config = new CheckboxGroupConfiguration();
            config.Label = new LabelConfiguration() { Text = label };
            config.PropertyName = propertyname;

            return config;
        }

        /// <summary>
        /// Like CheckboxGroup, except that a null label keeps config's existing Label.
        /// </summary>
        public static FieldConfiguration RadioGroup(string propertyname, string label, RadioGroupConfiguration config)
        {
            if (config == null)
                config = new RadioGroupConfiguration();
            if (label != null)
                config.Label = new LabelConfiguration() { Text = label };
            config.PropertyName = propertyname;

            return config;
        }

        // The short forms: the name (and label) only, with every editor tool (AllDefaults).
        public static FieldConfiguration HtmlEditor(string propertyname, string label = null) => HtmlEditor(propertyname, label, HtmlEditorModeEnum.AllDefaults);

        /// <summary>
        /// Part of a chain of overloads: the short form passes AllDefaults, this one passes no
        /// markers property, and the next one fixes the height at 200.
        /// </summary>
        public static FieldConfiguration HtmlEditor(string propertyname, string label, HtmlEditorModeEnum mode)
        {
            return HtmlEditor(propertyname, label, mode, null);
        }
        
        /// <summary>
        /// The label is always created, so HtmlEditor(name) gives a LabelConfiguration with null
        /// Text rather than no label; Size is Anchor = 95 with Height = 200.
        /// </summary>
        public static FieldConfiguration HtmlEditor(string propertyname, string label, HtmlEditorModeEnum mode,
             string AvailableMarkersPropertyName)
        {
            FieldConfiguration result = new FieldConfiguration()
            {
                Label = new LabelConfiguration() { Text = label },
                PropertyName = propertyname,
                FieldType = FieldType.HtmlEditor,
                Size = new SizeConfiguration() {Anchor=95, Height=200},
                HtmlMode = mode,
                AvailableMarkersPropertyName = AvailableMarkersPropertyName,
            };

            return result;


        }

        

        /// <summary>
        /// Same as the previous overload except that Height comes from the caller instead of being
        /// 200.
        /// </summary>
        public static FieldConfiguration HtmlEditor(string propertyname, string label, HtmlEditorModeEnum mode, 
             string AvailableMarkersPropertyName, int Height)
        {
            FieldConfiguration result = new FieldConfiguration()
            {
                Label = new LabelConfiguration() { Text = label },
                PropertyName = propertyname,
                FieldType = FieldType.HtmlEditor,
                Size = new SizeConfiguration() { Anchor = 95, Height = Height },
                HtmlMode = mode,
                AvailableMarkersPropertyName = AvailableMarkersPropertyName,
            };

            return result;


        }

        /// <summary>
        /// Leaves the choice of editor to FieldType.Auto and sizes with the Anchor95 member.
        /// </summary>
        public static FieldConfiguration Auto(string propertyname)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Auto,
                PropertyName = propertyname,
                Size = SizeConfiguration.Anchor95
            };
        }

        /// <summary>
        /// The name comes from the Lib PropertyName helper applied to the expression. A null label
        /// goes to Auto(name), which sizes with SizeConfiguration.Anchor95; any other label goes to
        /// Auto(name, label), which builds a new Anchor = 95 size.
        /// </summary>
        public static FieldConfiguration Auto<T>(System.Linq.Expressions.Expression<Func<T, object>> property, string label = null) => label == null ? Auto(Galsanex.Common.Lib.Extension.PropertyName(property)) : Auto(Galsanex.Common.Lib.Extension.PropertyName(property), label);

        /// <summary>
        /// A lambda returning a value-type property is wrapped in a conversion to object, so the
        /// body is unwrapped first: for () =&gt; m.Age with an int Age the body is Convert(m.Age),
        /// whose operand gives "Age". A body that is not a member access, such as () =&gt; m.Age +
        /// 1, fails the cast with InvalidCastException.
        /// </summary>
        public static FieldConfiguration Auto(System.Linq.Expressions.Expression<Func<object>> property) => Auto(((System.Linq.Expressions.MemberExpression)(property.Body is System.Linq.Expressions.UnaryExpression u ? u.Operand : property.Body)).Member.Name);
        /// <summary>
        /// Uses the same name extraction, then calls WithEmptyText even when emptyText is null,
        /// which just stores null.
        /// </summary>
        public static FieldConfiguration TextBox(System.Linq.Expressions.Expression<Func<object>> property, string emptyText = null) => TextBox(((System.Linq.Expressions.MemberExpression)(property.Body is System.Linq.Expressions.UnaryExpression u ? u.Operand : property.Body)).Member.Name).WithEmptyText(emptyText);
        public static FieldConfiguration Password(System.Linq.Expressions.Expression<Func<object>> property) => Password(((System.Linq.Expressions.MemberExpression)(property.Body is System.Linq.Expressions.UnaryExpression u ? u.Operand : property.Body)).Member.Name);

        /// <summary>
        /// A null label leaves Label null; any other text becomes a text-only label.
        /// </summary>
        public static FieldConfiguration Auto(string propertyname, string label)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.Auto,
                Label = label == null ? null : LabelConfiguration.TextOnly(label),
                PropertyName = propertyname,
                Size = new SizeConfiguration() { Anchor = 95 },

            };
        }

        /// <summary>
        /// No PropertyName is set; the field is described only by uitype and the options in
        /// parameters.
        /// </summary>
        public static FieldConfiguration CustomUI(string uitype, ParameterDictionary parameters)
        {
            return new FieldConfiguration()
            {
                FieldType = FieldType.UIType,
                CustomUIType = uitype,
                CustomUIConfiguration = parameters
            };
        }

        public static FieldConfiguration ColorPicker(string propertyname)
        {
            return new FieldConfiguration()
            {
                PropertyName = propertyname,
                FieldType = FieldType.ColorPicker
            };
        }
        public static FieldConfiguration ColorPicker(string propertyname, string label)
        {
            var c = ColorPicker(propertyname);
            c.Label = LabelConfiguration.TextOnly(label);
            return c;
        }

        /// <summary>
        /// The chart factories set data and category property names instead of PropertyName and
        /// never assign FieldType, leaving it to the chart configuration class.
        /// </summary>
        public static FieldConfiguration PieChart(string datapropertyname, string categorypropertyname)
        {
            return new PieChartConfiguration()
            {
                DataPropertyName = datapropertyname,
                CategoryPropertyName = categorypropertyname
            };
        }

        public static FieldConfiguration PieChart(string datapropertyname, string categorypropertyname, string EmptyMessage)
        {
            return new PieChartConfiguration()
            {
                DataPropertyName = datapropertyname,
                CategoryPropertyName = categorypropertyname,
                EmptyText = EmptyMessage
            };
        }

        public static FieldConfiguration LineChart(string datapropertyname, string categorypropertyname)
        {
            return new LineChartConfiguration()
            {
                DataPropertyName = datapropertyname,
                CategoryPropertyName = categorypropertyname
            };
        }

        public static FieldConfiguration BarChart(string datapropertyname, string categorypropertyname)
        {
            return new BarChartConfiguration()
            {
                DataPropertyName = datapropertyname,
                CategoryPropertyName = categorypropertyname
            };
        }

        /// <summary>
        /// The With… methods below each overwrite one option on this instance and return the same
        /// object, so a later call for the same option wins.
        /// </summary>
        public FieldConfiguration WithQuickTip(string QuickTip)
        {
            this.QuickTip = QuickTip;
            return this;
        }

        public FieldConfiguration WithSetViewParameter()
        {
            this.SetViewParameter = true;
            return this;
        }

        public FieldConfiguration IsModernTemplate()
        {
            this.ModernTemplate = true;
            return this;
        }
        public FieldConfiguration WithDontAddLabel()
        {
            this.DontAddLabel = true;
            return this;
        }
        public FieldConfiguration WithOnlyEmitValueWhenVisible()
        {
            this.OnlyEmitValueWhenVisible = true;
            return this;
        }
        public FieldConfiguration WithTabIndexFromPropertyName(string PropertyName)
        {
            this.TabIndexFromPropertyName = PropertyName;
            return this;
        }
        

        /// <summary>
        /// Replaces the whole Size, including any default a factory set.
        /// </summary>
        public FieldConfiguration WithSize(SizeConfiguration size)
        {
            this.Size = size;
            return this;
        }

        public FieldConfiguration WithSelection(SelectionConfiguration select)
        {
            Selection = select;
            return this;
        }

        public FieldConfiguration WithWrapperCssClass(string CssClass)
        {
            this.WrapperCssClass = CssClass;
            return this;
        }

        public FieldConfiguration WithDirty(DirtyConfiguration dirty)
        {
            this.Dirty = dirty;
            return this;
        }

        public FieldConfiguration WithSetFocusOnSuccess(String propertyname)
        {
            this.SetFocusToOnSuccess = propertyname;
            return this;
        }

        public FieldConfiguration WithDisableUntilPropertyName(string propertyname)
        {
            this.DisableUntilPropertyName = propertyname;
            return this;
        } 

        public FieldConfiguration WithUnstyled(bool unstyled)
        {
            this.Unstyled = unstyled;
            return this;
        }

        public FieldConfiguration WithCustomUIConfiguration(ParameterDictionary dict)
        {
            this.CustomUIConfiguration = dict;
            return this;
        }

        public FieldConfiguration WithMap(ParameterMap map)
        {
            this.Map = map;
            return this;
        }

        public FieldConfiguration WithTemplate(String Template)
        {
            this.Template = Template;
            return this;
        }

        public FieldConfiguration WithHideShow(HideShowConfiguration hideshow)
        {
            this.HideShow = hideshow;
            return this;
        }

        /// <summary>
        /// Writes the CssClass declared on this class, not the base one.
        /// </summary>
        public FieldConfiguration WithCssClass(string cssclass)
        {
            this.CssClass = cssclass;
            return this;
        }

        public FieldConfiguration WithENTER()
        {
            this.ENTER = true;
            return this;
        }

        public FieldConfiguration WithDisabled()
        {
            this.Disabled = true;
            return this;
        }

        public FieldConfiguration WithESC()
        {
            this.ESC = true;
            return this;
        }

        /// <summary>
        /// Replaces Size with whatever SizeConfiguration.FlexValue returns; a size set earlier by
        /// the factory is discarded, not merged.
        /// </summary>
        public FieldConfiguration Flex(int flex)
        {
            this.Size = SizeConfiguration.FlexValue(flex);
            return this;
        }

        /// <summary>
        /// Only FieldType changes; label, size and the other options stay on the object.
        /// </summary>
        public FieldConfiguration MakeHidden()
        {
            FieldType = FieldType.Hidden;
            return this;
        }
        public FieldConfiguration WithLabelWidth(int width)
        {
            this.LabelWidth = width;
            return this;
        }
        /// <summary>
        /// The argument order here differs from the DataAwareChangeConfiguration constructor, which
        /// receives PropertyName, Value and then Type.
        /// </summary>
        public FieldConfiguration WithDataAwareness(DataAwareChangeTypeEnum Type, string PropertyName, object Value) => WithDataAwareness(new DataAwareChangeConfiguration(PropertyName, Value, Type));

        public FieldConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
        {
            this.DataAwareness = aware;
            return this;
        }

        public FieldConfiguration WithRequired()
        {
            this.Required = true;
            return this;
        }
        public FieldConfiguration WithRequired(bool Required)
        {
            this.Required = Required;
            return this;
        }
        /// <summary>
        /// Stores the inverse in Disabled, so WithEnabled(false) has the same effect as
        /// WithDisabled().
        /// </summary>
        public FieldConfiguration WithEnabled(bool Enable)
        {
            this.Disabled = !Enable;
            return this;
        }

        public FieldConfiguration WithEmptyText(string text)
        {
            this.EmptyText = text;
            return this;
        }

        /// <summary>
        /// Sets the SecurityBehavior inherited from LayoutFieldConfiguration while returning the
        /// derived type to keep chaining.
        /// </summary>
        public FieldConfiguration WithSecurityBehavior(SecurityBehaviorConfiguration security)
        {
            this.SecurityBehavior = security;
            return this;
        }

        public FieldConfiguration WithReturnAction(ReturnActionConfiguration action)
        {
            this.ReturnAction = action;
            return this;
        }

        /// <summary>
        /// Hides the base WithLabel so chaining on a FieldConfiguration keeps the derived return
        /// type; both set the same inherited Label.
        /// </summary>
        public FieldConfiguration WithLabel(LabelConfiguration label)
        {
            this.Label = label;
            return this;
        }

        public FieldConfiguration WithHighlightTextOnFocus()
        {
            this.HighlightTextOnFocus = true;
            return this;
        }

        public FieldConfiguration WithFireActionOnENTER(String action_propertyname)
        {
            this.FireActionOnENTER = action_propertyname;
            return this;
        }

        public FieldConfiguration WithQuickSetFocusOn(string propertyname)
        {
            this.QuickSetFocusOn = propertyname;
            return this;
        }

        public FieldConfiguration WithOnESCDoQuickSet(ParameterDictionary dict)
        {
            this.OnESCDoQuickSet = dict;
            return this;
        }

        /// <summary>
        /// Replaces any existing QuickSet with a new one holding only PropertyName and Value, and
        /// always overwrites QuickSetFocusOn, so a null FocusPropertyName clears an earlier focus
        /// target; QuickSetValue is not touched.
        /// </summary>
        public FieldConfiguration WithQuickSet(string PropertyName, string NewValue, string FocusPropertyName)
        {
            this.QuickSet = new DataAwareChangeConfiguration()
            {
                PropertyName = PropertyName,
                Value = NewValue,
            };
            this.QuickSetFocusOn = FocusPropertyName;

            return this;

        }

        /// <summary>
        /// Fixed for FieldConfiguration and for any subclass that does not override it again,
        /// marking the object as a field entry of a layout.
        /// </summary>
        public override LayoutFieldType Type
        {
            get { return LayoutFieldType.Field;  }
        }

        /// <summary>
        /// Sets no label or size.
        /// </summary>
        public static FieldConfiguration FileUpload(string PropertyName)
        {
            return new FieldConfiguration()
            {
                PropertyName = PropertyName,
                FieldType = FieldType.FileUpload 
            };
        }
    }
}

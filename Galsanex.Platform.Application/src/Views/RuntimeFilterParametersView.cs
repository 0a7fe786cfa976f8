/*
 * Configures a runtime filter parameter dialog: a wrapper form lets the user pick a saved template
 * and edit the filter's runtime-editable conditions, then apply the filter. The WRAPPER state
 * loads the filter. The MAIN, FILTERPRIMARY and FILTERSECONDARY states load its conditions through
 * FilterCondition.App.GetAllowRuntimeForFilter. The last two first turn caller-supplied parameter
 * lists into a map keyed by FilterConditionID. WrapperForm embeds this same view in its MAIN state
 * as a subview bound to "Conditions", which is the key the Apply action later reads. Apply
 * normalizes the submitted conditions and validates them. It then inserts or updates a template if
 * asked, builds an HTML description and returns the parameters as result data; ApplyAndSaveNew
 * only sets a flag and runs Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every state, action and layout getter below builds a new object on each read, which lets
    /// MainHideEmptyForm edit what MainForm returns without touching later reads of MainForm.
    /// </summary>
    public class RuntimeFilterParametersView : ViewConfiguration
    {
        /// <summary>
        /// A map from a FilterConditionID string to that condition's earlier parameters, filled by
        /// the FILTERPRIMARY and FILTERSECONDARY states and listed in the DataFields of both forms.
        /// </summary>
        [DataField]
        public ParameterDictionary ExistingRuntimeParameters { get; set; }

        [DataField]
        public ParameterDictionary SystemFilterParameters { get; set; }

        [DataField]
        [NiceName("Update loaded template with change(s) above")]
        public bool UpdateTemplate { get; set; }

        [DataField]
        public Guid FilterID { get; set; }

        [DataField]
        public String RuntimeFilterParameterTemplateTitle { get; set; }

        /// <summary>
        /// WrapperForm makes the Conditions subview and the UpdateTemplate checkbox react to
        /// changes of this field, and Apply updates the chosen template only when this has a value
        /// and UpdateTemplate is true.
        /// </summary>
        [DataField]
        [NiceName("Template")]
        [PicklistField(PicklistName = typeof(RuntimeFilterParameterTemplate.RuntimeFilterParameterTemplatePickList),
            Mode = PicklistMode.FilterResults)]
        public Guid? RuntimeFilterParameterTemplateID { get; set; }

        [DataField]
        public Guid FilterConditionID { get; set; }

        [DataField]
        public Guid ParentFilterID { get; set; }

        [DataField]
        public string OperatingOnType { get; set; }

        [DataField]
        public string ParentFilterTitle { get; set; }

        [DataField]
        public String RuntimeParameterTitle { get; set; }

        /// <summary>
        /// The choices are filtered per row by the row's PropertyName, and new rows start at
        /// "Equal". Apply rejects a row that has a value but a blank conditional.
        /// </summary>
        [NiceName("Conditional")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(ConditionOperatorPickList),
            AllowBlank = false,
            AllowNew = false,
            Mode = PicklistMode.FilterResults,
            DynamicPropertyName = "PropertyName")]
        [NewValue("Equal")]
        public virtual String Conditional { get; set; }

        /// <summary>
        /// Always reads the shared "Value" entry and ignores assignments. Apply reads this key from
        /// string-typed rows and copies it back into "Value".
        /// </summary>
        [NiceName("Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(PropertyValuesPickList),
            AllowNew = true,
            AllowBlank = true,
            Mode = PicklistMode.FilterResults,
            EmptyText = "Enter value or select from list",
            Tooltip = "List of Values",
            DynamicPropertyName = "PropertyName")]
        public virtual String TextValue
        {
            get
            {
                String value = GetFromTransformObject<String>("Value");
                return value;
            }
            set { }
        }

        /// <summary>
        /// Shows the shared "Value" as a date. A value Convert.ToDateTime cannot parse, such as
        /// "abc", yields null because the exception is swallowed, and so does an empty value.
        /// </summary>
        [DataField]
        [NiceName("Value")]
        [ManagedDate]
        public String DateTimeValue
        {
            get
            {
                String value = GetFromTransformObject<String>("Value");
                if (!String.IsNullOrEmpty(value))
                {
                    try { return Convert.ToDateTime(value).ToProperString(); } catch { }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Parses the shared "Value" with Convert.ToDecimal under the current culture, so "12.5"
        /// gives 12.5 and "abc" gives null instead of an error. Assignments are ignored.
        /// </summary>
        [DataField]
        [NiceName("Value")]
        public Decimal? NumberValue
        {
            get
            {
                String value = GetFromTransformObject<String>("Value");
                if (!String.IsNullOrEmpty(value))
                {
                    try { return Convert.ToDecimal(value); } catch { }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Apply recognizes only "string", "datetime" and "number", which decide the value field it
        /// reads. A row with any other type keeps whatever "Value" it already had, and the form's
        /// three value fields are shown or hidden by this same field.
        /// </summary>
        [DataField]
        public String PropertyType { get; set; }

        /// <summary>
        /// The plain entry state: parameters go straight to GetAllowRuntimeForFilter with no
        /// ExistingRuntimeParameters preprocessing.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "MAIN";
                state.LayoutCommand = "MAINFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "GetAllowRuntimeForFilter");
                return state;
            }
        }

        /// <summary>
        /// Used when the view runs on PrimaryCustomFiltersForReportPickList. It seeds
        /// ExistingRuntimeParameters from "PrimaryCustomFilterParameters" before loading the
        /// conditions.
        /// </summary>
        public StateConfiguration FilterPrimary
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "FILTERPRIMARY";
                state.LayoutCommand = "MAINFORM";
                state.OperatingOnTypes = new List<Type>() { typeof(PrimaryCustomFiltersForReportPickList) };
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Stays empty when the input is missing or cannot be read, because every
                    // failure below is swallowed.
                    ParameterDictionary existingRuntimeParameters = new ParameterDictionary();
                    try
                    {
                        List<ParameterDictionary> p5 = new List<ParameterDictionary>();
                        // The input may be a list or a single dictionary, so the list form is
                        // tried first. If that read throws, p5 keeps its initial empty list and
                        // the single dictionary is added to it. If the list read returns null, p5
                        // becomes null and the loop is skipped.
                        try
                        {
                            p5 = p.GetValueOr<List<ParameterDictionary>>("PrimaryCustomFilterParameters", null);
                        }
                        catch
                        {
                            try
                            {
                                Dictionary<string, object> oneOfMany = p.GetValueOr<Dictionary<string, object>>("PrimaryCustomFilterParameters", null);
                                p5.Add(new ParameterDictionary(oneOfMany));
                            }
                            catch
                            {
                            }
                        }

                        if (p5 != null)
                        {
                            foreach (ParameterDictionary p6 in p5)
                            {
                                // Entries without a FilterConditionID are skipped. When two
                                // entries share an ID, the later one replaces the earlier one in
                                // the map.
                                Guid? key = p6.GetValueOr<Guid?>("FilterConditionID", null);
                                if (key != null)
                                {
                                    existingRuntimeParameters[key.Value.ToString()] = p6;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Always overwrites any incoming ExistingRuntimeParameters, even with an empty
                    // map when nothing could be read.
                    p["ExistingRuntimeParameters"] = existingRuntimeParameters;
                    return MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "GetAllowRuntimeForFilter").Invoke(p);
                });
                return state;
            }
        }

        /// <summary>
        /// Mirrors FilterPrimary but reads "SecondaryCustomFilterParameters" and runs on
        /// SecondaryCustomFiltersForReportPickList. A change to one of these two lambdas usually
        /// belongs in both.
        /// </summary>
        public StateConfiguration FilterSecondary
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "FILTERSECONDARY";
                state.LayoutCommand = "MAINFORM";
                state.OperatingOnTypes = new List<Type>() { typeof(SecondaryCustomFiltersForReportPickList) };
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    ParameterDictionary existingRuntimeParameters = new ParameterDictionary();
                    try
                    {
                        // Starts as an empty list so the single-dictionary fallback in the catch
                        // has something to add to if the list read throws.
                        List<ParameterDictionary> p5 = new List<ParameterDictionary>();
                        try
                        {
                            p5 = p.GetValueOr<List<ParameterDictionary>>("SecondaryCustomFilterParameters", null);
                        }
                        catch
                        {
                            try
                            {
                                Dictionary<string, object> oneOfMany = p.GetValueOr<Dictionary<string, object>>("SecondaryCustomFilterParameters", null);
                                p5.Add(new ParameterDictionary(oneOfMany));
                            }
                            catch
                            {
                            }
                        }

                        if (p5 != null)
                        {
                            foreach (ParameterDictionary p6 in p5)
                            {
                                // Entries without a FilterConditionID are dropped, and a duplicate
                                // ID keeps the last entry seen.
                                Guid? key = p6.GetValueOr<Guid?>("FilterConditionID", null);
                                if (key != null)
                                {
                                    existingRuntimeParameters[key.Value.ToString()] = p6;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Set whether or not parsing succeeded, replacing any value the caller passed.
                    p["ExistingRuntimeParameters"] = existingRuntimeParameters;
                    return MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "GetAllowRuntimeForFilter").Invoke(p);
                });
                return state;
            }
        }

        /// <summary>
        /// Loads the whole filter for the wrapper form. FilterID must be present, because calling
        /// .Value on a null Guid? throws InvalidOperationException.
        /// </summary>
        public StateConfiguration Wrapper
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "WRAPPER";
                state.LayoutCommand = "WRAPPERFORM";
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? filterID = p.GetValueOr<Guid?>("FilterID", null);
                    Filter.Full filter = Filter.App.GetFull(filterID.Value);

                    if (filter != null)
                    {
                        // The caller's map replaces the filter's own ExistingRuntimeParameters
                        // only when one was passed. Otherwise the loaded filter's value is kept.
                        ParameterDictionary existingRuntimeParameters = p.GetValueOr<ParameterDictionary>("ExistingRuntimeParameters", null);
                        if (existingRuntimeParameters != null) filter.ExistingRuntimeParameters = existingRuntimeParameters;
                    }

                    return filter;
                });

                return state;
            }
        }

        /// <summary>
        /// Marked as a cancel action, so it closes the dialog without running any method.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                var close = ActionLibrary.Close("Cancel", "Cancel");
                close.Cancel = true;
                return close;
            }
        }

        /// <summary>
        /// Shares all validation, saving and description building with Apply. It only sets
        /// SaveAsNewTemplate first, which makes Apply insert a new template instead of updating
        /// one.
        /// </summary>
        public ActionConfiguration ApplyAndSaveNew
        {
            get
            {
                ActionConfiguration applyAndSaveNew = new ActionConfiguration();
                applyAndSaveNew.Command = "APPLYANDSAVENEW";
                applyAndSaveNew.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                applyAndSaveNew.Label = LabelConfiguration.TextAndIcon("Save as New Template, Then Apply Filter", "tw-icon-save-disk");
                applyAndSaveNew.ResetDirty = true;
                applyAndSaveNew.Close = true;
                applyAndSaveNew.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    p["SaveAsNewTemplate"] = true;
                    // Apply is read fresh here, so this runs the same lambda the Apply button
                    // uses, with the same parameter dictionary.
                    return Apply.Method.Invoke(p);
                });
                return applyAndSaveNew;
            }
        }

        /// <summary>
        /// Turns the submitted conditions into a normalized list, validates them, saves the
        /// template if requested and returns the parameters as result data for the caller.
        /// </summary>
        public ActionConfiguration Apply
        {
            get
            {
                ActionConfiguration apply = new ActionConfiguration();
                apply.Command = "APPLY";
                apply.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                apply.Label = LabelConfiguration.TextAndIcon("Apply Filter", "tw-icon-check");
                apply.ResetDirty = true;
                apply.Close = true;
                apply.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Starts as success. Each validation failure below adds a field-specific
                    // message and returns at once.
                    ValidationResultCollection result = ValidationResultCollection.Success;
                    Boolean saveAsNewTemplate = p.GetValueOr<Boolean>("SaveAsNewTemplate", false);
                    String templateTitle = p.GetValueOr<String>("RuntimeFilterParameterTemplateTitle", null);
                    Boolean updateTemplate = p.GetValueOr<Boolean>("UpdateTemplate", false);
                    Guid? templateID = p.GetValueOr<Guid?>("RuntimeFilterParameterTemplateID", null);

                    // A title is required only when saving a new template. Applying or updating an
                    // existing template needs none.
                    if (saveAsNewTemplate && String.IsNullOrEmpty(templateTitle))
                    {
                        result.AddResult("RuntimeFilterParameterTemplateTitle", "Please provide a title for the new template.");
                        return result;
                    }

                    // "Conditions" arrives either as a single dictionary, when there is one row,
                    // or as an array. The dictionary read is tried first, and the array read runs
                    // only if it throws. A single dictionary with no keys leaves this null.
                    Object[] conditionsObject = null;
                    try
                    {
                        Dictionary<string, object> dictSingle = p.GetValueOr<Dictionary<string, object>>("Conditions", null);
                        if (dictSingle != null && dictSingle.Keys.Count > 0) conditionsObject = new List<object>() { dictSingle }.ToArray();
                    }
                    catch
                    {
                        conditionsObject = p.GetValueOr<Object[]>("Conditions", null);
                    }

                    // With no conditions, the success result comes back without Data or
                    // FullParametersDescription.
                    if (conditionsObject == null || conditionsObject.Count() == 0) { return result; }

                    Boolean hadMissingInfo = false;
                    if (conditionsObject != null && conditionsObject.Count() != 0)
                    {
                        List<ParameterDictionary> createdConditions = new List<ParameterDictionary>();
                        foreach (Object condition in conditionsObject)
                        {
                            // Each row is wrapped in a new ParameterDictionary. An empty
                            // "SystemFilter" marks an ordinary property condition; a non-empty one
                            // marks a system filter.
                            ParameterDictionary conditionD = new ParameterDictionary(condition);
                            String s = conditionD.GetValueOr<String>("SystemFilter", null);
                            if (String.IsNullOrEmpty(s))
                            {
                                String conditional = conditionD.GetValueOr<String>("Conditional", null);
                                String type = conditionD.GetValueOr<String>("PropertyType", null);

                                // PropertyType picks which typed field holds the user's entry, and
                                // that entry is copied into "Value". A non-empty value with a
                                // blank conditional sets hadMissingInfo, but the loop goes on so
                                // every row is still normalized.
                                if (type == "string")
                                {
                                    String val = conditionD.GetValueOr<String>("TextValue", null);
                                    if (!String.IsNullOrEmpty(val) && String.IsNullOrEmpty(conditional)) hadMissingInfo = true;
                                    conditionD["Value"] = val;
                                }
                                else if (type == "datetime")
                                {
                                    String val = conditionD.GetValueOr<String>("DateTimeValue", null);
                                    if (!String.IsNullOrEmpty(val) && String.IsNullOrEmpty(conditional)) hadMissingInfo = true;
                                    // Cuts a date-time string at its first "T", so an entry of the
                                    // form date + "T00:00:00" keeps only the date part.
                                    if (!String.IsNullOrEmpty(val) && val.Contains("T")) val = val.Substring(0, val.IndexOf("T"));
                                    conditionD["Value"] = val;
                                }
                                else if (type == "number")
                                {
                                    // A null number counts as "no value", so a blank conditional
                                    // is allowed when no number was entered.
                                    Decimal? val = conditionD.GetValueOr<Decimal?>("NumberValue", null);
                                    if (val != null && String.IsNullOrEmpty(conditional)) hadMissingInfo = true;
                                    conditionD["Value"] = val;
                                }
                                createdConditions.Add(conditionD);
                            }
                            else
                            {
                                // System filter rows are rebuilt with only FilterConditionID,
                                // SystemFilter and, when present, SystemFilterParameters. Other
                                // keys, such as RuntimeParameterTitle, are not carried into the
                                // new dictionary.
                                Guid? filterConditionID = conditionD.GetValueOr<Guid?>("FilterConditionID", null);

                                ParameterDictionary createdCondition = new ParameterDictionary();
                                createdCondition["FilterConditionID"] = filterConditionID;
                                createdCondition["SystemFilter"] = s;
                                ParameterDictionary systemFilterParameters = conditionD.GetValueOr<ParameterDictionary>("SystemFilterParameters", null);
                                if (systemFilterParameters != null)
                                {
                                    // Flattens the system filter's settings into one dictionary.
                                    // It starts from ClassicUIParameters, or an empty dictionary
                                    // if they are missing. When AdvancedUI is "ON", each entry of
                                    // AdvancedUIParameters["ParameterValues"] is laid over it by
                                    // name. For example, classic {A:1, B:2} with advanced values
                                    // {B:5} gives {A:1, B:5}.
                                    Dictionary<string, object> classicUIParameters = systemFilterParameters.GetValueOr<Dictionary<string, object>>("ClassicUIParameters", new Dictionary<string, object>());
                                    String advancedUI = systemFilterParameters.GetValueOr<String>("AdvancedUI", "OFF");
                                    if (advancedUI == "ON")
                                    {
                                        Dictionary<string, object> advancedUIParameters = systemFilterParameters.GetValueOr<Dictionary<string, object>>("AdvancedUIParameters", null);
                                        if (advancedUIParameters != null)
                                        {
                                            Dictionary<string, object> innerParameterValuesDictionary =
                                                advancedUIParameters.Keys.Contains("ParameterValues") ? advancedUIParameters["ParameterValues"] as Dictionary<string, object> : null;

                                            if (innerParameterValuesDictionary != null)
                                            {
                                                foreach (String parameterName in innerParameterValuesDictionary.Keys)
                                                {
                                                    classicUIParameters[parameterName] = innerParameterValuesDictionary[parameterName];
                                                }
                                            }
                                        }
                                    }
                                    // Only the flattened dictionary is passed on, so a condition
                                    // without SystemFilterParameters carries no such key at all.
                                    createdCondition["SystemFilterParameters"] = classicUIParameters;
                                }
                                createdConditions.Add(createdCondition);
                            }
                        }

                        // Replaces the raw input with the normalized list. The cast a few lines
                        // below depends on this assignment having happened.
                        p["Conditions"] = createdConditions;
                    }

                    // Checked only after the loop, so "Conditions" has already been replaced in p
                    // when this failure is returned.
                    if (hadMissingInfo)
                    {
                        result.AddResult("Conditional", "Please provide all information. (A conditional was missing)");
                        return result;
                    }

                    var conditionsParam = p["Conditions"] as List<ParameterDictionary>;

                    // Saving a new template takes precedence over updating one, and it requires
                    // FilterID, throwing otherwise. An update happens only when a template is
                    // selected and UpdateTemplate is checked; in every other case no template is
                    // touched. The save result is merged into result with +=.
                    if (saveAsNewTemplate)
                    {
                        Guid? filterID = p.GetValueOr<Guid?>("FilterID", null);
                        if (filterID == null) throw new Exception("A FilterID was not provided!  Please email tech support.");
                        result += RuntimeFilterParameterTemplate.App.QuickInsertFromUI(templateTitle, filterID.Value, conditionsParam);
                    }
                    else if (templateID != null)
                    {
                        if (updateTemplate)
                        {
                            result += RuntimeFilterParameterTemplate.App.QuickUpdateFromUI(templateID.Value, conditionsParam);
                        }
                    }

                    // A failed insert or update stops here, so no description is built and Data is
                    // not set.
                    if (!result.WasSuccessful) return result;
                    
                    // Builds the HTML summary one div per condition, with an HTML-encoded title.
                    // System filters use the markup from SystemFilter.RenderDescription, inserted
                    // without further encoding here. Property conditions show "property
                    // conditional value", each part encoded.
                    StringBuilder resultsText = new StringBuilder();
                    foreach (ParameterDictionary conditionParam in conditionsParam)
                    {
                        String title = conditionParam.GetValueOr<String>("RuntimeParameterTitle", null);
                        resultsText.AppendFormat(@"<div><div class=""tw-runtime-filters-description-item-title"">{0}</div>", WebUtility.HtmlEncode(title));
                        String systemFilter = conditionParam.GetValueOr<String>("SystemFilter", null);
                        if (!String.IsNullOrEmpty(systemFilter))
                        {
                            ParameterDictionary systemFilterParameters = conditionParam.GetValueOr<ParameterDictionary>("SystemFilterParameters", null);
                            String systemFilterDescription = SystemFilter.RenderDescription(systemFilter, systemFilterParameters);
                            resultsText.AppendFormat("<p>{0}</p>", systemFilterDescription);
                        }
                        else
                        {
                            String property = conditionParam.GetValueOr<String>("PropertyName", null);
                            String conditional = conditionParam.GetValueOr<String>("Conditional", null);
                            String val = conditionParam.GetValueOr<String>("Value", null);
                            // A property condition without a PropertyName contributes only its
                            // title div.
                            if (!String.IsNullOrEmpty(property))
                            {
                                resultsText.AppendFormat("<p>{0} {1} {2}</p>", WebUtility.HtmlEncode(property), WebUtility.HtmlEncode(conditional), WebUtility.HtmlEncode(val));
                            }
                        }
                        resultsText.Append(@"</div>");
                    }
                    p["FullParametersDescription"] = resultsText.ToString();

                    // The caller gets the whole parameter dictionary back, including the
                    // normalized Conditions list, the template flags and
                    // FullParametersDescription.
                    result.Data = p;

                    return result;
                });
                return apply;
            }
        }

        /// <summary>
        /// A variant of MainForm with the introductory text removed and no warning shown for an
        /// empty list.
        /// </summary>
        public LayoutConfiguration MainHideEmptyForm
        {
            get
            {
                var layout = MainForm;
                layout.LayoutCommand = "MAINHIDEEMPTYFORM";
                // Assumes the intro template field is the first item of MainForm. Reordering
                // MainForm's items would remove the wrong element here.
                layout.Items.RemoveAt(0);
                // Found by type rather than by position, because RemoveAt has already shifted the
                // indexes.
                var inlineList = layout.Items.Where(x => x is InlineListConfiguration).FirstOrDefault() as InlineListConfiguration;
                inlineList.EmptyTemplate = "";
                return layout;
            }
        }

        /// <summary>
        /// The per-condition editor shown inside the wrapper's Conditions subview. It lists the
        /// fields bound for each row, including the typed value fields Apply reads back.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "MAINFORM";
                layout.DataFields = new List<String>()
                {
                    "FilterConditionID",
                    "ParentFilterTitle",
                    "ParentFilterID",
                    "PropertyName",
                    "SystemFilter",
                    "PropertyName",
                    "Conditional",
                    "TextValue",
                    "DateTimeValue",
                    "NumberValue",
                    "PropertyType",
                    "RuntimeParameterTitle",
                    "SystemFilterParameters",
                    "ExistingRuntimeParameters"
                };
                // Listens for data changes so the data-aware rules below can re-evaluate when
                // SystemFilter or PropertyType change.
                layout.CssClass = "tw-rtp-main-form-wrapper";
                layout.ListenForDataChanges = true;
                // An intro line, then one inline list entry per condition. Each entry has its
                // title, then a row with property, conditional and value. After that comes a
                // container holding the SystemFilterParameterView subview in its WRAPPER state,
                // bound to SystemFilterParameters. The row and the container both depend on the
                // same SystemFilter "null" check, one with a hide rule and one with a show rule.
                // Inside the row, the three value inputs are each tied to one PropertyType value
                // ("string", "datetime", "number"), matching the three branches in Apply.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("You may adjust the following paramters for this filter:"),
                    new InlineListConfiguration() 
                    { 
                        EmptyTemplate = @"<h3 style='color: red; font-weight: bold'>Note: This custom filter is marked as editable at runtime but none of its conditions have actually been made editable. If you would like to fix this, you must go to the filter and make at least one its conditions editable.</h3>",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<b>{{RuntimeParameterTitle}}</b>"),
                            new Fast.Horizontal(new Fast.Fields.Horizontal() 
                            {
                                FieldConfiguration.TextBox("PropertyName").WithTemplate("{{PropertyName}}").WithSize(SizeConfiguration.FlexValue(4)),
                                (FieldConfiguration.Picklist("Conditional")).WithSize(SizeConfiguration.FlexValue(4)).WithLabel(LabelConfiguration.TextOnly("null")),
                                ContainerConfiguration.SimpleContainer(
                                    size: SizeConfiguration.FlexValue(4),
                                    items: new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.Auto("TextValue", "Value").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PropertyType", Value = "string", Type = DataAwareChangeTypeEnum.HideOnNoValueOrValue }),
                                        FieldConfiguration.Auto("DateTimeValue", "Date").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PropertyType", Value = "datetime", Type = DataAwareChangeTypeEnum.HideOnNoValueOrValue }),
                                        FieldConfiguration.NumberField("NumberValue", "Number", new NumberFieldConfiguration() {AllowDecimals = true, AllowNegatives = true, DecimalPrecision = 4 }).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PropertyType", Value = "number", Type = DataAwareChangeTypeEnum.HideOnNoValueOrValue })
                                    }
                                )
                            }).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "SystemFilter", Value = "null", Type = DataAwareChangeTypeEnum.HideOnNoValueOrValue })
                            ,
                            ContainerConfiguration.SimpleContainer(
                                size: SizeConfiguration.Anchor100,
                                items: new List<LayoutFieldConfiguration>()
                                {
                                    SubviewConfiguration.Simple("null", typeof(SystemFilterParameterView), "WRAPPER").WithPropertyName("SystemFilterParameters")
                                    .WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "SystemFilter", Type = DataAwareChangeTypeEnum.ShowOrHideOnChange }),
                                }
                            ).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "SystemFilter", Value = "null", Type = DataAwareChangeTypeEnum.ShowOnValue })
                        }
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// The top-level dialog. It contains the template picklist, and below it the Conditions
        /// subview, which embeds this view's MAIN state and refreshes when the template selection
        /// changes. Under that are the UpdateTemplate checkbox, a collapsed fieldset holding the
        /// new-template title and the ApplyAndSaveNew button, and finally the Apply and Close
        /// buttons.
        /// </summary>
        public LayoutConfiguration WrapperForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "WRAPPERFORM";
                // The {{Title}} placeholder is filled from the "Title" data field, which is listed
                // in this form's DataFields.
                layout.Label = LabelConfiguration.TextOnly("Configure and run filter:<br /> {{Title}}");
                layout.DataFields = new List<String>()
                {
                    "FilterID", "Title", "RuntimeFilterParameterTemplateID", "UpdateTemplate", "ExistingRuntimeParameters" };
                layout.CssClass = "tw-runtime-filter-params-view-wrapper";
                layout.HideLabels = true;
                // Set to ignore dirty tracking, so edits made in this form are not tracked as
                // unsaved changes; both apply actions also reset the dirty state after they run.
                layout.IgnoreDirty = true;
                layout.Items = new List<LayoutFieldConfiguration>()
                {         
                    new Fast.Horizontal(
                        new Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.TemplateField("Load saved template (optional)").WithQuickTip("Templates pre-fill saved values for the fields below. Templates may save you a little time when you need to run a filter with a particular set of values often. To create a template, select the values below and save your selection as a template."), 6 },
                            { FieldConfiguration.Auto("RuntimeFilterParameterTemplateID", "null").WithDontAddLabel(), 6 }
                        }
                    ),
                    new Fast.Horizontal(
                        new Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.TemplateField("<hr />"), 12 }
                        }
                    ),
                    SubviewConfiguration.Simple("null", typeof(RuntimeFilterParametersView), "MAIN").WithPropertyName("Conditions")
                    .WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "RuntimeFilterParameterTemplateID", Type = DataAwareChangeTypeEnum.ShowOrHideOnChange }),
                    new Fast.Horizontal(
                        new Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.TemplateField("<div style='margin-top: -10px;'><hr /></div>"), 12 },
                        }
                    ),
                    FieldConfiguration.CheckBox("UpdateTemplate")
                    .WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "RuntimeFilterParameterTemplateID", Value = "null", Type = DataAwareChangeTypeEnum.ShowOnValue }),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("<span class='icon-save'></span> Click here to save selections as a template"),
                        Collapsed = true,
                        CssClass ="tw-save-new-template-fieldset-wrapper",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new Fast.Horizontal(
                                new Fast.Fields.Horizontal()
                                {
                                    FieldConfiguration.TextBox("RuntimeFilterParameterTemplateTitle", "Title for new template")
                                    .WithCssClass("tw-new-template-title-field"),

                                    FieldConfiguration.Button("ApplyAndSaveNew").WithWrapperCssClass("tw-wide-apply-and-save-button")
                                }
                            ).WithCssClass("tw-save-new-template-wrapper")
                        }
                    },
                    new Fast.Horizontal(
                        new Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.Button("Apply"), 2 },
                            { FieldConfiguration.Button("Close"), 2 }
                        }
                    ).WithCssClass("tw-runtime-filter-buttons-wrapper")
                };
                return layout;
            }
        }

    }
}

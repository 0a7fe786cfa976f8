/*
 * Defines the admin view for filter conditions, the rows that make up a filter. It supplies grid
 * columns, new and edit forms, save logic and extra actions. Each condition takes one of four
 * forms: a built-in field comparison, an attached existing filter, a condition from another table,
 * or a system condition. The radio value FilterChoice picks which fieldset the form shows. Form
 * reactions clear the inputs that belong to the other forms whenever one is picked.
 * SaveMethodConfiguration then rewrites the posted parameters for the chosen form before handing
 * them to the base save. A set of "ForFilter" states and layouts adapt the grid and forms for use
 * inside a parent filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Views = Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie this view to the FilterCondition entity, its Full and App types,
    /// the tw_FilterCondition record and a Guid key. Many computed properties below read the
    /// currently loaded record through GetFromTransformObject or by casting TransformObject. When
    /// no record is loaded they fall back to "Unknown", null, an empty string or a fixed message.
    /// </summary>
    public class FilterConditionView : CrudViewBaseSimple<
      FilterCondition,
      FilterCondition.Full,
      FilterCondition.App,
      tw_FilterCondition,
      Guid>
    {
        /// <summary>
        /// Read-only display field used in the new-form template "{{OperatingOnTypeName}} can
        /// combine with: {{CanCombineWith}}". The setter discards assigned values, so the client
        /// cannot change it.
        /// </summary>
        [DataField]
        public string CanCombineWith
        {
            get
            {
                // The type name comes from the loaded record, not from this view's own
                // OperatingOnType property. It is passed to
                // Filter.App.GetOperatingOnTypeCanFilterDescription. A null or empty type skips
                // that call and yields "Unknown".
                var op = GetFromTransformObject<string>("OperatingOnType");
                if (!String.IsNullOrEmpty(op))
                {
                    return Filter.App.GetOperatingOnTypeCanFilterDescription(op);
                }
                return "Unknown";
            }
            set { }
        }

        /// <summary>
        /// Form proxy for the stored AllowRuntime flag, shown only in the built-in field fieldset.
        /// The getter reflects the saved value. The empty setter ignores input, and on save the
        /// posted "NormalAllowRuntime" entry is copied into AllowRuntime when FilterChoice is
        /// FIELDS.
        /// </summary>
        [DataField]
        [NiceName("Condition can be edited at runtime", "When you create a filter in BigIS, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. For example, a filter for <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' When applied, it will return a list of all people with addresses in Boulder. But, what if next time you want a list of people in Denver? Normally, to do this you'd have to build another filter just for Denver. However, if you check the box here, you can avoid this by instead simply making the <em>city</em> condition editable when you apply the filter (e.g., change the city from Boulder to Denver).<br /><br /><strong><em>Note:</em></strong> To be able to edit conditions at runtime, you need both (A) the <strong>condition</strong> <em>and</em> (B) the <strong>filter</strong> itself to be editable. This means you have to check this box as well as the box titled 'Allow filter conditions to be edited at runtime' (it's located on the previous page).<br /><br /><strong><em>Keep in mind</em></strong>, not all conditions need to be editable, some conditions should not (and don't need to be) changed at runtime.")]
        public bool NormalAllowRuntime
        {
            get
            {
                // A missing or null AllowRuntime on the record shows as unchecked rather than
                // failing the bool conversion.
                return GetFromTransformObject<bool?>("AllowRuntime") ?? false;
            }
            set { }
        }

        /// <summary>
        /// Twin of NormalAllowRuntime for the system-condition fieldset. Both read the same stored
        /// AllowRuntime. Keeping two names lets each fieldset own its own checkbox. Only the posted
        /// value matching the chosen FilterChoice is written back in SaveMethodConfiguration.
        /// </summary>
        [DataField]
        [NiceName("Condition can be edited at runtime", "When you create a filter in BigIS, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. For example, a filter for <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' When applied, it will return a list of all people with addresses in Boulder. But, what if next time you want a list of people in Denver? Normally, to do this you'd have to build another filter just for Denver. However, if you check the box here, you can avoid this by instead simply making the <em>city</em> condition editable when you apply the filter (e.g., change the city from Boulder to Denver).<br /><br /><strong><em>Note:</em></strong> To be able to edit conditions at runtime, you need both (A) the <strong>condition</strong> <em>and</em> (B) the <strong>filter</strong> itself to be editable. This means you have to check this box as well as the box titled 'Allow filter conditions to be edited at runtime' (it's located on the previous page).<br /><br /><strong><em>Keep in mind</em></strong>, not all conditions need to be editable, some conditions should not (and don't need to be) changed at runtime.")]
        public bool SystemFilterAllowRuntime
        {
            get
            {
                return GetFromTransformObject<bool?>("AllowRuntime") ?? false;
            }
            set { }
        }

        /// <summary>
        /// Proxy for RuntimeParameterTitle in the built-in field fieldset. It is marked required
        /// for the form. On save with FilterChoice FIELDS, the posted value replaces
        /// RuntimeParameterTitle.
        /// </summary>
        [DataField]
        [NiceName("Runtime Parameter Instructions", "If you make a condition editable at runtime, it's helpful to add some instructions to remind you about what you can edit and perhaps why. For example, suppose you make the built-in field condition for 'gender' editable at runtime. It might be helpful to write the instruction 'Select gender to modify the results of this filter.' ")]
        [IsRequired]
        public string NormalRuntimeParameterTitle
        {
            get
            {
                return GetFromTransformObject<string>("RuntimeParameterTitle");
            }
            set { }
        }

        /// <summary>
        /// Proxy for RuntimeParameterTitle in the system-condition fieldset. On save it is copied
        /// into RuntimeParameterTitle only when FilterChoice is SYSTEM.
        /// </summary>
        [DataField]
        [NiceName("Runtime Parameter Instructions", "If you make a condition editable at runtime, it's helpful to add some instructions to remind you about what you can edit and perhaps why. For example, suppose you make the built-in field condition for 'gender' editable at runtime. It might be helpful to write the instruction 'Select gender to modify the results of this filter.' ")]
        [IsRequired]
        public string SystemFilterRuntimeParameterTitle
        {
            get
            {
                return GetFromTransformObject<string>("RuntimeParameterTitle");
            }
            set { }
        }

        /// <summary>
        /// Change marker for the system-condition subview. The SystemFilterChanged reaction stores
        /// a fresh Guid string here each time SystemFilter gets a non-null value. The subview's
        /// Reactive data awareness watches this property, so it reloads its parameter fields even
        /// when the new system filter text repeats an earlier one.
        /// </summary>
        [DataField]
        public string SystemFilterChange { get; set; }

        /// <summary>
        /// Plain pass-through field listed in the grid data fields and shown as the "Operates On"
        /// grid column.
        /// </summary>
        [DataField]
        public string FilterOperatingOnType { get; set; }

        /// <summary>
        /// Short type name for the record's OperatingOnType string, shown in the new-form template.
        /// For example, a stored name that resolves to a type called Person shows "Person". A name
        /// that Type.GetType cannot resolve, or an empty one, shows "Unknown".
        /// </summary>
        [DataField]
        public string OperatingOnTypeName
        {
            get
            {
                var operatingOnType = GetFromTransformObject<string>("OperatingOnType");
                if (!String.IsNullOrEmpty(operatingOnType))
                {
                    // Type.GetType returns null rather than throwing for a name it cannot find. A
                    // name without an assembly part is looked up only in the calling assembly and
                    // the core library.
                    var on = Type.GetType(operatingOnType);
                    if (on != null)
                        return on.Name;
                }
                return "Unknown";
            }
            set { }
        }

        /// <summary>
        /// Works out which of the four condition forms a loaded record uses, to drive the radio
        /// group on edit. The checks run in a fixed order. IsQuickFilter true wins, then a
        /// non-empty SystemFilter, then a non-null FilterID. Otherwise the record counts as a
        /// built-in field condition. For example, a record with both SystemFilter and FilterID set
        /// reports "SYSTEM".
        /// </summary>
        [DataField]
        public string FilterChoice
        {
            get
            {
                // "FIELDS" is also returned when there is no loaded record or it is not a
                // FilterCondition.Full, so new forms start on the built-in field choice.
                string defaultValue = "FIELDS";
                var transform = TransformObject as FilterCondition.Full;
                if (transform != null)
                {
                    if (transform.IsQuickFilter == true)
                    {
                        return "QUICK";
                    }
                    else if (!String.IsNullOrEmpty(transform.SystemFilter))
                    {
                        return "SYSTEM";
                    }
                    else if (transform.FilterID != null)
                    {
                        return "EXISTING";
                    }
                }
                return defaultValue;
            }
            set { }
        }

        /// <summary>
        /// The operating-on type name used as the dynamic key by the PropertyName and SystemFilter
        /// picklists. DerivePropertyType also checks for it in the posted parameters before falling
        /// back to the parent filter.
        /// </summary>
        [DataField]
        [NiceName("Operates On")]
        public string OperatingOnType { get; set; }

        /// <summary>
        /// Date input for built-in field conditions on date properties. The condition stores every
        /// value as a string in "Value". This getter converts that string to a date for display and
        /// returns null when it is empty or cannot be parsed. On save, the posted "DateTimeValue"
        /// is written back to Value with any time part cut off.
        /// </summary>
        [DataField]
        [NiceName("Value")]
        [ManagedDate]
        public string DateTimeValue
        {
            get
            {
                string v = GetFromTransformObject<string>("Value");
                if (!String.IsNullOrEmpty(v))
                {
                    try
                    {
                        // Convert.ToDateTime parses using the current culture. Any exception is
                        // swallowed, so a non-date string stored under a string-typed property
                        // shows as an empty date instead of breaking the form.
                        return Convert.ToDateTime(v).ToProperString();
                    }
                    catch { }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Number input for built-in field conditions on numeric properties. It reads the string
        /// "Value" and converts it to a decimal. It returns null when the string is empty or is not
        /// a number.
        /// </summary>
        [DataField]
        [NiceName("Value")]
        public decimal? NumberValue
        {
            get
            {
                string v = GetFromTransformObject<string>("Value");
                if (!String.IsNullOrEmpty(v))
                {
                    try
                    {
                        // Parsing follows the current culture. For example, "12.5" gives 12.5
                        // under a culture that uses a dot separator. A failure falls through to
                        // null.
                        return Convert.ToDecimal(v);
                    }
                    catch { }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Choice for the "condition from another table" form. It is a picklist of quick filters
        /// with a finder on FilterView that can edit or create one. The finder maps QuickFilterID
        /// to the finder's FilterID and returns FilterID and Title. On save, a non-null value here
        /// is copied into FilterID.
        /// </summary>
        [DataField]
        [PicklistField(
        PicklistName = typeof(QuickFilterPickList),
        Mode = PicklistMode.Editable,
        FinderType = typeof(FilterView),
        FinderEditReturnTitlePropertyName = "Title",
        FinderNewReturnTitlePropertyName = "Title",
        FinderEditMapJSON = "{ \"QuickFilterID\": \"FilterID\" }",
        FinderEditCommand = "EDITQUICK",
        FinderNewCommand = "NEWUNPUSBLISHED",
        FinderNewReturnPropertyName = "FilterID",
        FinderEditReturnPropertyName = "FilterID"
        )]
        public Guid? QuickFilterID { get; set; }

        /// <summary>
        /// Holds "string", "number" or "datetime" as produced by DerivePropertyType. Form data
        /// awareness uses it to show exactly one of Value, NumberValue or DateTimeValue.
        /// SaveMethodConfiguration uses it to decide which of them becomes the stored Value.
        /// </summary>
        [DataField]
        public string PropertyType { get; set; }

        /// <summary>
        /// Builds the HTML snippet shown in the grid's Condition column. The operator is shown
        /// first in bold small text, followed by the condition's own text. Every piece of record
        /// data is HTML-encoded. The result has three shapes, depending on whether the record has a
        /// system filter or title, an attached filter, or a plain property comparison.
        /// </summary>
        [DataField]
        public string Description
        {
            get
            {
                var transform = TransformObject as FilterCondition.Full;
                if (transform != null)
                {
                    // A title takes priority. When there is no title, this branch only runs
                    // because SystemFilter is non-empty, so the Split below always has a string to
                    // work on.
                    if (!String.IsNullOrEmpty(transform.SystemFilter) || !String.IsNullOrEmpty(transform.Title))
                    {
                        var title = transform.Title;
                        if (String.IsNullOrEmpty(title))
                        {
                            // The title falls back to the second "|"-separated part of
                            // SystemFilter, passed through ToCapitalizeWords. For example, "A|b"
                            // gives the transformed "b". "A" or "A|b|c" leave the title empty, and
                            // only the operator and "*" are shown.
                            var sf = transform.SystemFilter.Split('|');
                            if (sf.Length == 2)
                                title = sf[1].ToCapitalizeWords();
                        }
                        // In this shape and the attached-filter shape without a value, a leading
                        // "*" marks a title-only description rather than a field comparison.
                        return String.Format("<small style=\"font-weight: bold\">{0}</small> *{1}",
                            HttpUtility.HtmlEncode(transform.Operator.ToLower()),
                            HttpUtility.HtmlEncode(title));
                    }
                    else
                    {
                        // Saved quick conditions also carry FilterID, because the QUICK save
                        // branch copies QuickFilterID into it. So both attached and quick
                        // conditions land here and show FilterTitle.
                        if (transform.FilterID != null || transform.QuickFilterID != null)
                        {
                            // With an empty Value only the filter title is shown. Otherwise the
                            // property, the readable conditional from
                            // WhereCondition.GetNiceConditional and the value follow it. For
                            // example, the operator "And" with property City, conditional Equal
                            // and value X gives "and", City, the readable form of Equal, then X.
                            if (String.IsNullOrEmpty(transform.Value))
                                return String.Format("<small style=\"font-weight: bold\">{0}</small> *{1}",
                                  HttpUtility.HtmlEncode(transform.Operator.ToLower()),
                                  HttpUtility.HtmlEncode(transform.FilterTitle));
                            else
                                return String.Format("<small style=\"font-weight: bold\">{0}</small> {1} {2} {3} {4}",
                                    HttpUtility.HtmlEncode(transform.Operator.ToLower()),
                                    HttpUtility.HtmlEncode(transform.FilterTitle),
                                    HttpUtility.HtmlEncode(transform.PropertyName),
                                    Common.Lib.Linq.WhereCondition.GetNiceConditional(transform.Conditional),
                                    HttpUtility.HtmlEncode(transform.Value));
                        }
                        else
                            return String.Format("<small style=\"font-weight: bold\">{0}</small> {1} {2} {3}",
                                        HttpUtility.HtmlEncode(transform.Operator.ToLower()),
                                        HttpUtility.HtmlEncode(transform.PropertyName),
                                        Common.Lib.Linq.WhereCondition.GetNiceConditional(transform.Conditional),
                                        HttpUtility.HtmlEncode(transform.Value));
                    }
                }
                // Returned when the view has no loaded FilterCondition.Full record.
                return "Unable to build description.";
            }
            set { }
        }

        /// <summary>
        /// Turns the record's OpeningParens count into that many "(" characters for the grid. For
        /// example, 3 gives "(((", while 0 or a negative count gives an empty string. Shown left of
        /// Description so a row reads like part of a bracketed expression.
        /// </summary>
        [DataField]
        public string OpeningString
        {
            get
            {
                var transform = TransformObject as FilterCondition;
                if (transform != null)
                {
                    string retString = "";
                    // Repeated string concatenation is fine here because paren counts come from a
                    // small picklist.
                    for (int i = 0; i < transform.OpeningParens; i++)
                        retString += "(";
                    return retString;
                }
                return "";
            }
        }

        /// <summary>
        /// Mirror of OpeningString: ClosingParens of 2 gives "))". Placed right of Description in
        /// the grid.
        /// </summary>
        [DataField]
        public string ClosingString
        {
            get
            {
                var transform = TransformObject as FilterCondition;
                if (transform != null)
                {
                    string retString = "";
                    for (int i = 0; i < transform.ClosingParens; i++)
                        retString += ")";
                    return retString;
                }
                return "";
            }
        }

        /// <summary>
        /// Picks an aggregate filter from AggregateFilterPickList. The shown view does not read
        /// this field or add it to any form.
        /// </summary>
        [DataField]
        [NiceName("Aggregate Filter")]
        [PicklistField(
        PicklistName = typeof(AggregateFilterPickList),
        Mode = PicklistMode.Editable
        )]
        public Guid AggregateFilterID { get; set; }

        /// <summary>
        /// Always reports "Equal", and the setter discards input. So the conditional picklist
        /// attached to it cannot hold any other value through this view.
        /// </summary>
        [DataField]
        [ConditionOperatorPickList]
        public string AggregateConditional
        {
            get { return "Equal"; }
            set { }
        }

        [DataField]
        public string AggregateValue { get; set; }

        /// <summary>
        /// Parameters for a system condition as edited in the SystemFilterParameterView subview.
        /// The client posts them wrapped in "AdvancedUIParameters" or "ClassicUIParameters".
        /// SaveMethodConfiguration unwraps them before the base save.
        /// </summary>
        [DataField]
        public List<Parameter> SystemFilterParameters { get; set; }

        /// <summary>
        /// Save pipeline that normalizes the posted parameters to match the chosen FilterChoice,
        /// then calls the base save with the same parameter object. Entries that belong to the
        /// other forms are set to null so a stored record carries only one kind of condition.
        /// Entries are overwritten in place through a Dictionary&lt;string, object&gt; cast. The
        /// ordering matters: AllowRuntime is forced to false first, so a branch that does not set
        /// it, or an unknown FilterChoice, always saves false.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    ((Dictionary<string, object>)p)["AllowRuntime"] = false;

                    // A missing FilterChoice counts as FIELDS, matching the FilterChoice getter's
                    // default. A value that matches none of the four branches changes nothing but
                    // AllowRuntime.
                    var filterChoice = p.GetValueOr("FilterChoice", "FIELDS");
                    if (filterChoice == "FIELDS")
                    {
                        // For a PropertyType other than the three known ones, valueProp stays ""
                        // and the condition is saved with an empty Value.
                        var valueProp = "";
                        // PropertyType defaults to "string" when absent, so the plain "Value"
                        // entry is used.
                        var propType = p.GetValueOr("PropertyType", "string");
                        if(propType == "string")
                            valueProp = p.GetValueOr<string>("Value");
                        else if (propType == "number")
                            valueProp = p.GetValueOr<string>("NumberValue");
                        else if (propType == "datetime")
                        {
                            // The date picker may post a date with a time part. Only the text
                            // before a single "T" is kept, so "dateTtime" is saved as "date". A
                            // value with no "T" or more than one is saved unchanged.
                            valueProp = p.GetValueOr<string>("DateTimeValue");
                            if (!String.IsNullOrEmpty(valueProp))
                            {
                                var parts = valueProp.Split('T');
                                if (parts.Length == 2)
                                    valueProp = parts[0];
                            }
                        }

                        ((Dictionary <string, object>)p)["Value"] = valueProp;
                        ((Dictionary<string, object>)p)["AllowRuntime"] = p.GetValueOr("NormalAllowRuntime", false);
                        ((Dictionary<string, object>)p)["RuntimeParameterTitle"] = p.GetValueOr<string>("NormalRuntimeParameterTitle");
                        ((Dictionary<string, object>)p)["SystemFilterID"] = null;
                        ((Dictionary<string, object>)p)["FilterID"] = null;
                        ((Dictionary<string, object>)p)["QuickFilterID"] = null;
                    }
                    else if (filterChoice == "QUICK")
                    {
                        // FilterID is only overwritten when a quick filter was picked. With no
                        // pick, the posted FilterID, if any, stays. PropertyName and Value are
                        // cleared because a quick condition does not compare a field itself.
                        var quickFilter = p.GetValueOr<Guid?>("QuickFilterID");
                        if (quickFilter != null)
                            ((Dictionary<string, object>)p)["FilterID"] = quickFilter.Value;
                        ((Dictionary<string, object>)p)["SystemFilterID"] = null;
                        ((Dictionary<string, object>)p)["PropertyName"] = null;
                        ((Dictionary<string, object>)p)["Value"] = null;
                        ((Dictionary<string, object>)p)["AllowRuntime"] = false;
                    }
                    else if (filterChoice == "SYSTEM")
                    {
                        ((Dictionary<string, object>)p)["FilterID"] = null;
                        ((Dictionary<string, object>)p)["QuickFilterID"] = null;
                        ((Dictionary<string, object>)p)["PropertyName"] = null;
                        ((Dictionary<string, object>)p)["Value"] = null;
                        ((Dictionary<string, object>)p)["AllowRuntime"] = p.GetValueOr("SystemFilterAllowRuntime", false);
                        ((Dictionary<string, object>)p)["RuntimeParameterTitle"] = p.GetValueOr<string>("SystemFilterRuntimeParameterTitle");

                        // Structure the SystemFilterParameters object a bit... Because we generate
                        // it differently on the client than we want to save it...
                        var sysFilter = p.GetValueOr<string>("SystemFilter");
                        // The raw parameter object from the subview. Without both a system filter
                        // name and this object, the posted SystemFilterParameters entry is left as
                        // it came.
                        var sysFilterParams = p.GetValueOr<ParameterDictionary>("SystemFilterParameters");
                        if (!String.IsNullOrEmpty(sysFilter) && sysFilterParams != null)
                        {
                            // Common.Lib.SystemFilter.IsAdvanced decides which wrapper the client
                            // used. Advanced filters keep their values under
                            // AdvancedUIParameters.ParameterValues, classic ones under
                            // ClassicUIParameters.
                            bool isAdv = Common.Lib.SystemFilter.IsAdvanced(sysFilter);
                            if (isAdv)
                            {
                                // When an advanced filter posts no AdvancedUIParameters wrapper,
                                // SystemFilterParameters is not replaced and keeps the raw posted
                                // object.
                                var advUIParams = sysFilterParams.GetValueOr<ParameterDictionary>("AdvancedUIParameters");
                                if (advUIParams != null)
                                {
                                    var pAdvUIParams = advUIParams.GetValueOr<Dictionary<string, object>>("ParameterValues");
                                    ((Dictionary<string, object>)p)["SystemFilterParameters"] = pAdvUIParams;
                                }
                            }
                            else
                            {
                                // For classic filters the wrapper's content replaces the entry
                                // even when it is absent, so a missing ClassicUIParameters saves
                                // as a null parameter set.
                                var classicUIParams = sysFilterParams.GetValueOr<Dictionary<string, object>>("ClassicUIParameters");
                                ((Dictionary<string, object>)p)["SystemFilterParameters"] = classicUIParams;
                            }
                        }
                    }
                    else if (filterChoice == "EXISTING")
                    {
                        ((Dictionary<string, object>)p)["SystemFilterID"] = null;
                        ((Dictionary<string, object>)p)["PropertyName"] = null;
                        ((Dictionary<string, object>)p)["Value"] = null;
                        ((Dictionary<string, object>)p)["AllowRuntime"] = false;
                    }
                    // The base save configuration runs last, so it sees the already rewritten
                    // dictionary.
                    return base.SaveMethodConfiguration.Invoke(p);
                });
            }
        }

        /// <summary>
        /// Grid action "COPY" that calls FilterCondition.App.Copy by name on the selected row. It
        /// needs a selection, and it is marked as changing data so the grid refreshes. GridForm
        /// adds it to the top toolbar after Edit.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "COPY",
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                    Method = MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "Copy"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    CausesDataChange = true,

                    OperatingOnTypes = new List<Type>() { typeof(FilterCondition) }
                };
            }
        }

        /// <summary>
        /// Grid action that calls FilterCondition.App.RefreshLastCount for the selected condition.
        /// It shows "Calculating..." while it runs and marks data as changed so the LastCount
        /// column reloads.
        /// </summary>
        public ActionConfiguration RefreshLastCount
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "REFRESHLASTCOUNT",
                    Label = LabelConfiguration.TextAndIcon("Refresh Last Count", "tw-icon-refresh"),
                    Method = MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "RefreshLastCount"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Mask = "Calculating...",
                    CausesDataChange = true,

                    OperatingOnTypes = new List<Type>() { typeof(FilterCondition) }
                };
            }
        }

        /// <summary>
        /// Maps the posted PropertyName to "string", "number" or "datetime" so the form can show
        /// the matching value input. It looks the property up by reflection on the operating-on
        /// type. Any missing piece, such as no property name, an unresolved type or no such
        /// property, gives "string".
        /// </summary>
        public string DerivePropertyType(ParameterDictionary p)
        {
            var propName = p.GetValueOr<string>("PropertyName");
            if (!String.IsNullOrEmpty(propName))
            {
                Type onType = null;
                // Only the presence of the OperatingOnType key matters here. When the key is
                // present, the parent filter is never consulted, even if its value does not
                // resolve to a type.
                if (p.ContainsKey("OperatingOnType"))
                {
                    onType = Type.GetType(p["OperatingOnType"] as string);
                }
                else if (p.ContainsKey("ParentFilterID"))
                {
                    // The fallback loads the parent filter through Filter.App.Get and uses that
                    // filter's OperatingOnType. This covers new conditions whose form only carries
                    // ParentFilterID.
                    var pfID = p.GetValueOr<Guid?>("ParentFilterID");
                    if (pfID != null)
                    {
                        var parentFilter = Filter.App.Get(pfID.Value);
                        if (parentFilter != null && !String.IsNullOrEmpty(parentFilter.OperatingOnType))
                        {
                            onType = Type.GetType(parentFilter.OperatingOnType);
                        }
                    }
                }

                // The property is found by exact name among public properties. A property the type
                // does not declare or inherit publicly leaves onType unused and gives "string".
                if (onType != null)
                {
                    var prop = onType.GetProperty(propName);
                    if (prop != null)
                    {
                        // A property marked ManagedDate or ManagedDateTime counts as a date even
                        // when its CLR type is not a date, for example a string column holding
                        // dates.
                        bool managedProperties =
                          prop.HasCustomAttribute(typeof(ManagedDate)) || prop.HasCustomAttribute(typeof(ManagedDateTime));
                        // ViewConfiguration.DerivePrimitiveType classifies the CLR type. Date and
                        // DateTime map to "datetime". Decimal, Int and Nil map to "number". Every
                        // other kind stays "string".
                        var propType = ViewConfiguration.DerivePrimitiveType(prop.PropertyType);
                        string retType = "string";
                        
                        // The date test runs first, so a ManagedDate property with a numeric type
                        // still yields "datetime".
                        if (
                            (
                              propType == PrimitiveType.Date ||
                              propType == PrimitiveType.DateTime
                            )
                            || managedProperties
                          )
                            retType = "datetime";
                        else
                          if (
                            propType == PrimitiveType.Decimal ||
                            propType == PrimitiveType.Int ||
                            propType == PrimitiveType.Nil
                          )
                            retType = "number";
                        return retType;
                    }
                }
            }
            return "string";
        }

        /// <summary>
        /// Link that opens FilterView in a window with the NEWUNPUSBLISHED command and form, to
        /// create a quick filter from another table. It needs a selection and selects the first row
        /// automatically. It uses the same command string as the QuickFilterID finder.
        /// </summary>
        public ViewLinkConfiguration NewQuickFilter
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(FilterView),
                    Command = "NEWUNPUSBLISHED",
                    LayoutCommand = "NEWUNPUSBLISHEDFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Use Condition From Another Table", "tw-icon-addtobatch"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Fields fetched for grid rows. They include the computed OpeningString, ClosingString and
        /// Description, which are built server-side from each loaded record.
        /// </summary>
        public override List<string> OverrideGridDataFields
        {
            get
            {
                return new List<string>()
                {
                    "FilterConditionID",
                    "Order",
                    "OpeningString",
                    "ClosingString",
                    "Description",
                    "FilterOperatingOnType",
                    "LastCount"
                };
            }
        }

        /// <summary>
        /// Grid layout that reads left to right as an expression. Order comes first, then opening
        /// parens, the condition text and closing parens, then the operating-on type and the last
        /// count.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                List<GridColumnConfiguration> columnSetup = new ColumnSetup();
                columnSetup.Add(GridColumnConfiguration.Simple("Order", 100));
                // The paren columns get "null" as their label argument. Description is relabelled
                // "Condition".
                columnSetup.Add(GridColumnConfiguration.Simple("OpeningString", 50, "null"));
                columnSetup.Add(GridColumnConfiguration.Simple("Description", 200, "Condition"));
                columnSetup.Add(GridColumnConfiguration.Simple("ClosingString", 50, "null"));
                columnSetup.Add(GridColumnConfiguration.Simple("FilterOperatingOnType", 100, "Operates On"));
                columnSetup.Add(GridColumnConfiguration.Simple("LastCount", 60, "Last Count"));
                return columnSetup;
            }
        }

        /// <summary>
        /// Adjusts the base grid layout's top toolbar. The "New" button maps the row's FilterID
        /// into ParentFilterID, so a new condition is created under that filter. Separators are
        /// then removed, the list is tidied, and Copy and RefreshLastCount are added after Edit.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var rel = base.GridForm;

                // When creating a new condition pertaining to a qfilter, create relative to the qfilter
                rel.TopToolbar.ChangeBy(
                    item => item.PropertyName == "New",
                    item =>
                    {
                        item.Map = new ParameterMap("FilterID", "ParentFilterID");
                        return item;
                    }
                );
                // Separators are removed before CleanupToolbarList, and both run before the two
                // inserts. The new buttons are therefore placed on the cleaned list and keep their
                // positions next to Edit.
                rel.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.Separator);
                rel.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(rel.TopToolbar);

                rel.TopToolbar.InsertAfter(x => x.PropertyName == "Edit",
                              ToolbarItemConfiguration.Action("Copy"));

                // Both actions are inserted after Edit, and this insert runs second. Their final
                // left-to-right order therefore depends on where InsertAfter places an item
                // relative to earlier inserts.
                rel.TopToolbar.InsertAfter(x => x.PropertyName == "Edit",
                  ToolbarItemConfiguration.Action("RefreshLastCount"));

                return rel;
            }
        }

        /// <summary>
        /// Grid starts sorted by Order, which is also the sequence in which conditions are listed.
        /// </summary>
        public override string GridInitialSortProperty { get { return "Order"; } }

        /// <summary>
        /// The edit form reuses the whole new form: its data fields, reactions and items. So
        /// FilterChoice radios, fieldsets and the clearing reactions behave the same when editing.
        /// Only the form frame, such as title and toolbars, comes from the base edit form.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                // Copy the newform
                var editForm = base.EditForm;
                // NewForm is a getter that rebuilds its configuration on each access, so the lists
                // taken here belong to a fresh instance.
                var newForm = NewForm;
                editForm.DataFields = newForm.DataFields;
                editForm.Reactions = newForm.Reactions;
                editForm.Items = newForm.Items;

                // PropertyType is needed on edit so the saved condition shows the right value
                // input before any reaction has run.
                editForm.DataFields.Add("PropertyType");

                return editForm;
            }
        }

        /// <summary>
        /// On edit, the "Title" parameter is ignored by the state.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var edit = base.Edit;
                edit.IgnoreParameters = new List<string>() { "Title" };
                return edit;
            }
        }

        /// <summary>
        /// Edit loads data through the FilterCondition.App.GetFull overload taking a Guid and a
        /// String, picked by exact signature through reflection. If that overload is renamed or its
        /// parameters change, GetMethod returns null.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(
                    typeof(FilterCondition.App).GetMethod("GetFull",
                    new Type[] { typeof(Guid), typeof(String) }));
            }
        }

        /// <summary>
        /// New forms are filled by FilterCondition.App.New with a Guid and a String, found the same
        /// way as GetFull.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(
                    typeof(FilterCondition.App).GetMethod("New",
                    new Type[] { typeof(Guid), typeof(String) }));
            }
        }

        /// <summary>
        /// The new state ignores incoming FilterID and Title parameters. This goes with the grid's
        /// New button, which passes the row's FilterID as ParentFilterID instead.
        /// </summary>
        public override StateConfiguration New
        {
            get
            {
                var newS = base.New;
                newS.IgnoreParameters = new List<string>() { "FilterID", "Title" };
                return newS;
            }
        }

        /// <summary>
        /// Builds the condition editor shared by new and edit. It adds the proxy and computed data
        /// fields, tunes the toolbar keys, defines four reactions that keep the condition forms
        /// from mixing, and lays out one fieldset per FilterChoice.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                var nform = base.NewForm;

                // The base "SaveAndContinue" button is removed from this form.
                nform.TopToolbar.RemoveBy("SaveAndContinue");

                nform.Label = LabelConfiguration.TextOnly("Add new condition to Filter");
                // The cursor starts on the property picker, the first input of the default FIELDS
                // form.
                nform.FocusPropertyName = "PropertyName";
                // ParentFilterID is fetched as data even though the layout below has no field for
                // it. DerivePropertyType can then fall back to the parent filter's type.
                nform.DataFields.Add("ParentFilterID");
                nform.DataFields.Add("PropertyType");

                // The computed and proxy fields below are not stored columns. They must be listed
                // as data fields so the client receives their values and posts them back for
                // SaveMethodConfiguration to read.
                nform.DataFields.Add("NumberValue");
                nform.DataFields.Add("DateTimeValue");
                nform.DataFields.Add("QuickFilterID");

                nform.DataFields.Add("FilterChoice");
                nform.DataFields.Add("CanCombineWith");
                nform.DataFields.Add("OperatingOnTypeName");

                // Both runtime proxies are sent, although only the one whose fieldset matches
                // FilterChoice is visible and saved.
                nform.DataFields.Add("NormalAllowRuntime");
                nform.DataFields.Add("SystemFilterAllowRuntime");
                nform.DataFields.Add("NormalRuntimeParameterTitle");
                nform.DataFields.Add("SystemFilterRuntimeParameterTitle");
                nform.DataFields.Add("SystemFilterChange");

                // Enter no longer triggers SaveAndNew or SaveAndClose, and Escape closes the form.
                nform.TopToolbar.ChangeBy(item => item.PropertyName == "SaveAndNew", item => { item.ENTER = false; return item; });
                nform.TopToolbar.ChangeBy(item => item.PropertyName == "SaveAndClose", item => { item.ENTER = false; return item; });
                nform.TopToolbar.ChangeBy(item => item.PropertyName == "Close", item => item.WithESC());

                // After changing the filter, set the [PropertyName] to nothing so we don't see mismatches on fields and impossible conditional/value combos...
                nform.Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration()
                    {
                        // First reaction: picking a property re-derives PropertyType and resets
                        // the comparison. Conditional goes back to "Equal", all value inputs are
                        // cleared, and the system, existing and quick choices are cleared. A
                        // leftover value of the wrong type therefore cannot be saved with the new
                        // property.
                        Trigger = new ReactionTriggerConfiguration()
                        {
                            PropertyNames = new List<string>() { "PropertyName" },
                            TriggerOn = default(ReactionTriggerConfiguration.ReactionTriggerEnum)
                        },

                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("UpdatePropertyType",
                        p =>
                        {
                            // An empty property name returns null, which this reaction uses for
                            // "no change". Clearing PropertyName from another reaction therefore
                            // does not reset the form again.
                            var propName = p.GetValueOr<string>("PropertyName");
                            if (!String.IsNullOrEmpty(propName))
                            {
                                // Runs DerivePropertyType on the current form parameters, so it
                                // sees OperatingOnType or ParentFilterID as posted.
                                var propType = DerivePropertyType(p);

                                return new
                                {
                                    PropertyType = propType,
                                    Conditional = "Equal",
                                    Value = (string)null,
                                    NumberValue = (float?)null,
                                    DateTimeValue = (DateTime?)null,
                                    SystemFilter = (string)null,
                                    FilterID = (Guid?)null,
                                    QuickFilterID = (Guid?)null
                                };
                            }
                            return null;
                        })
                    },
                    new ReactionConfiguration()
                    {
                        Trigger = new ReactionTriggerConfiguration()
                        {
                            PropertyNames = new List<string>() { "FilterID" },
                            TriggerOn = default(ReactionTriggerConfiguration.ReactionTriggerEnum)
                        },

                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("FilterChanged",
                        p =>
                        {
                            // Picking an existing filter clears the property, operator, numeric
                            // and date values, system filter and quick filter. When another
                            // reaction sets FilterID to null, this returns null and changes
                            // nothing.
                            var qfi = p.GetValueOr<Guid?>("FilterID");
                            if (qfi != null)
                            {
                                return new
                                {
                                    PropertyName = (string)null,
                                    Operator = (string)null,
                                    NumberValue = (float?)null,
                                    DateTimeValue = (DateTime?)null,
                                    SystemFilter = (string)null,
                                    QuickFilterID = (Guid?)null
                                };
                            }
                            return null;
                        })
                    },
                    new ReactionConfiguration()
                    {
                        Trigger = new ReactionTriggerConfiguration()
                        {
                            PropertyNames = new List<string>() { "SystemFilter" },
                            TriggerOn = default(ReactionTriggerConfiguration.ReactionTriggerEnum)
                        },

                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("SystemFilterChanged",
                        p =>
                        {
                            // A non-null system filter clears the other forms' inputs and writes a
                            // new Guid into SystemFilterChange. A Guid is unique per call, so the
                            // watched value differs every time and the parameter subview always
                            // reloads.
                            var sysf = p.GetValueOr<string>("SystemFilter");
                            if (sysf != null)
                            {
                                // Also ensure the parameter map changes...
                                return new
                                {
                                    PropertyName = (string)null,
                                    Operator = (string)null,
                                    NumberValue = (float?)null,
                                    DateTimeValue = (DateTime?)null,
                                    FilterID = (Guid?)null,
                                    QuickFilterID = (Guid?)null,
                                    SystemFilterChange = Guid.NewGuid().ToString()
                                };
                            }                            
                            return null;
                        })
                    },
                    new ReactionConfiguration()
                    {
                        Trigger = new ReactionTriggerConfiguration()
                        {
                            PropertyNames = new List<string>() { "QuickFilterID" },
                            TriggerOn = default(ReactionTriggerConfiguration.ReactionTriggerEnum)
                        },

                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("QuickFilterChanged",
                        p =>
                        {
                            // QuickFilterID is read as a string, and only its null test is used. A
                            // picked quick filter clears the property, operator, numeric and date
                            // values, FilterID and system filter.
                            var qfi = p.GetValueOr<string>("QuickFilterID");
                            if (qfi != null)
                            {
                                return new
                                {
                                    PropertyName = (string)null,
                                    Operator = (string)null,
                                    NumberValue = (float?)null,
                                    DateTimeValue = (DateTime?)null,
                                    FilterID = (Guid?)null,
                                    SystemFilter = (string)null
                                };
                            }
                            return null;
                        })
                    }
                };

                // Layout from top to bottom: operator and opening parens, the "can combine with"
                // note, the FilterChoice radio group, one fieldset per choice shown only when
                // FilterChoice matches, the runtime options for FIELDS or SYSTEM, then closing
                // parens and Order.
                nform.Items = new List<LayoutFieldConfiguration>()
                {
                    new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                    {
                        FieldConfiguration.Picklist("Operator"),                       
                        FieldConfiguration.Picklist("OpeningParens")
                    }),

                    FieldConfiguration.TemplateField("<b>{{OperatingOnTypeName}}</b> can combine with: <b>{{CanCombineWith}}</b>"),

                    FieldConfiguration.TemplateField("<legend style='margin-top: 15px; margin-bottom: 0px;'>Select the type of condition you want to add to the filter</legend>"),
                    new RadioGroupConfiguration()
                    {
                        PropertyName = "FilterChoice",
                        Items = new List<PickListItem>()
                        {
                            new PickListItem("Built-In Field", "FIELDS"),
                            new PickListItem("Attach Existing Filter", "EXISTING"),
                            new PickListItem("Condition From Another Table (formerly Quick Filter)", "QUICK"),
                            new PickListItem("System Condition", "SYSTEM")
                        },
                    },

                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                        {
                            PropertyName = "FilterChoice",
                            Value = "FIELDS",
                            Type = DataAwareChangeTypeEnum.Show
                        },
                        Label = LabelConfiguration.TextOnly("Choose field and configure this condition"),
                        Layout = FieldSetLayout.anchor,
                        LabelWidth = 60,
                        Size = SizeConfiguration.Anchor95AndHeight(60),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                              FieldConfiguration.Auto("PropertyName").WithSize(SizeConfiguration.FlexValue(4)),

                              FieldConfiguration.Picklist("Conditional")
                                .WithSize(SizeConfiguration.FlexValue(4))
                                .WithLabel(LabelConfiguration.TextOnly("null")),

                              ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4),
                                new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("Value").
                                        WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "PropertyType",
                                            Value = "string",
                                            Type = DataAwareChangeTypeEnum.Show
                                        }),

                                    FieldConfiguration.Auto("DateTimeValue")
                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "PropertyType",
                                            Value = "datetime",
                                            Type = DataAwareChangeTypeEnum.Show
                                        }),

                                    FieldConfiguration.NumberField("NumberValue", "Number",
                                    new NumberFieldConfiguration()
                                    {
                                        AllowDecimals = true,
                                        AllowNegatives = true,
                                        DecimalPrecision = 4
                                    })
                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "PropertyType",
                                            Value = "number",
                                            Type = DataAwareChangeTypeEnum.Show
                                        })
                                }
                              )
                        }
                    },

                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                        {
                            PropertyName = "FilterChoice",
                            Value = "EXISTING",
                            Type = DataAwareChangeTypeEnum.Show
                        },
                        Label = LabelConfiguration.TextOnly("Select an existing filter"),
                        Items = new List<LayoutFieldConfiguration>()
                          {
                              FieldConfiguration.Auto("FilterID")
                          }
                    },

                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                        {
                            PropertyName = "FilterChoice",
                            Value = "QUICK",
                            Type = DataAwareChangeTypeEnum.Show
                        },
                        Label = LabelConfiguration.TextOnly("Create a condition from another table"),
                        Layout = FieldSetLayout.anchor,
                        Items = new List<LayoutFieldConfiguration>()
                          {
                              FieldConfiguration.Auto("QuickFilterID")
                                .WithLabel(LabelConfiguration.TextOnly("Saved Conditions From Another Table"))                      
                          }
                    },

                    // System Filter...
                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                        {
                            PropertyName = "FilterChoice",
                            Value = "SYSTEM",
                            Type = DataAwareChangeTypeEnum.Show
                        },
                        Label = LabelConfiguration.TextOnly("Configure system condition"),
                        Items = new List<Common.Admin.Views.LayoutFieldConfiguration>()
                        {
                            // All advanced parameters will be handeled on the fly by the SubView
                            // As long as SystemFilterChange is always changed whenever the System Filter hidden Text Box changes.
                            FieldConfiguration.Auto("SystemFilter"),
                            SubviewConfiguration.Simple("System Filter Parameters",
                            typeof(SystemFilterParameterView), "WRAPPER")
                                .WithPropertyName("SystemFilterParameters")
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "SystemFilterChange",
                                    Type = DataAwareChangeTypeEnum.Reactive
                                })
                        }
                    },

                    (new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.CheckBox("NormalAllowRuntime"), 4 },
                            { FieldConfiguration.TextBox("NormalRuntimeParameterTitle"), 8 }
                        }))
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                            { 
                                PropertyName = "FilterChoice",
                                Value = "FIELDS",
                                Type = DataAwareChangeTypeEnum.Show
                            }),

                    (new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                        {
                            { FieldConfiguration.CheckBox("SystemFilterAllowRuntime"), 4 },
                            { FieldConfiguration.TextBox("SystemFilterRuntimeParameterTitle"), 8 }
                        }))
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                            { 
                                PropertyName = "FilterChoice",
                                Value = "SYSTEM",
                                Type = DataAwareChangeTypeEnum.Show
                            }),

                    new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                    {
                        FieldConfiguration.Picklist("ClosingParens"),                        
                        FieldConfiguration.Auto("Order")
                    })
                };
                // Returning the fully replaced Reactions and Items means any reactions or items
                // from base.NewForm are discarded.
                return nform;
            }
        }

        /// <summary>
        /// Adjusts a given state so it ignores the "Title" parameter, creating the ignore list if
        /// the state had none. It edits and returns the same state object.
        /// </summary>
        public StateConfiguration ChangeNewForFilter(StateConfiguration state)
        {
            List<string> ignore = state.IgnoreParameters ?? new List<string>();
            ignore.Add("Title");
            state.IgnoreParameters = ignore;
            return state;
        }

        /// <summary>
        /// Sets the given layout's focus to the property picker and returns the same layout object.
        /// </summary>
        public LayoutConfiguration ChangeNewForFilterForm(LayoutConfiguration layout)
        {
            layout.FocusPropertyName = "PropertyName";
            return layout;
        }

        #region Properties

        /// <summary>
        /// Primary key, given a new Guid on creation. It is hidden and disabled in forms but kept
        /// as a data field. EditFormFields also adds it to a modifiable fieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Filter Condition")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid FilterConditionID { get; set; }

        /// <summary>
        /// Required link to the filter this condition belongs to, with ParentFilterTitle as its
        /// display text. The grid's New button and the ForFilter state both key on it.
        /// </summary>
        [PicklistField(
        PicklistName = typeof(Filter.FilterPickList),
        Mode = PicklistMode.Editable
        )]
        [ForeignKey(typeof(Filter), "Title", "ParentFilterTitle", "ParentFilter")]
        [IsRequired]
        [NiceName("Parent Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentFilterID { get; set; }

        /// <summary>
        /// Display title for ParentFilterID. The edit form requests it as an extra data field, and
        /// ForFilterForm drops its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Parent Filter")]
        public string ParentFilterTitle { get; set; }

        /// <summary>
        /// Optional filter used by the EXISTING and QUICK forms. The picklist's finder allows
        /// editing the filter but not creating a new one from here. FilterTitle carries the display
        /// text used in Description.
        /// </summary>
        [PicklistField(
        PicklistName = typeof(FiltersForFilterConditionPickList),
        FinderNewType = null,
        FinderEditType = typeof(FilterView),
        Mode = PicklistMode.Editable
        )]
        [ForeignKey(typeof(Filter), "Title", "FilterTitle", "Filter")]
        [NiceName("Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? FilterID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Filter")]
        public string FilterTitle { get; set; }

        /// <summary>
        /// Number of "(" before this condition, rendered by OpeningString. ClosingParens below
        /// works the same way for ")".
        /// </summary>
        [NiceName("Opening Parens")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [OpenParensPickList]
        public virtual int OpeningParens { get; set; }

        [NiceName("Closing Parens")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ClosingParensPickList]
        public virtual int ClosingParens { get; set; }

        /// <summary>
        /// Required position of the condition within its parent filter. The grid sorts by it.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Property of the operating-on type that a built-in field condition compares. The picklist
        /// lists filterable properties for OperatingOnType and allows blank and new entries.
        /// Changing it fires the UpdatePropertyType reaction.
        /// </summary>
        [NiceName("Property")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(      
        PicklistName = typeof(FilterablePropertiesPickList),
        ListWidth = 300,
        Mode = PicklistMode.Editable,
        DynamicPropertyName = "OperatingOnType",
        AllowBlank = true,
        AllowNew = true
        )]
        public virtual string PropertyName { get; set; }

        /// <summary>
        /// Joins this condition to the previous one and defaults to "And". Description lower-cases
        /// it for display.
        /// </summary>
        [IsRequired]
        [NiceName("Operator")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("And")]
        [FilterOperatorPickList]
        public virtual string Operator { get; set; }

        /// <summary>
        /// Comparison applied to PropertyName. Its picklist options depend on the chosen property,
        /// and it defaults to "Equal". The UpdatePropertyType reaction resets it to "Equal".
        /// </summary>
        [NiceName("Conditional")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(ConditionOperatorPickList),
        AllowBlank = false,
        AllowNew = false,
        Mode = PicklistMode.Editable,
        DynamicPropertyName = "PropertyName")]
        [NewValue("Equal")]
        public virtual string Conditional { get; set; }

        /// <summary>
        /// The comparison value, always stored as a string whatever the property type. NumberValue
        /// and DateTimeValue are typed views of it. The picklist offers known values for the chosen
        /// property and also accepts free text.
        /// </summary>
        [NiceName("Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(PropertyValuesPickList),
        AllowNew = true,
        AllowBlank = true,
        Mode = PicklistMode.Editable,
        DynamicPropertyName = "PropertyName",
        EmptyText = "Enter value or select from list",
        Tooltip = "List of Values"
        )]
        public virtual string Value { get; set; }

        /// <summary>
        /// Title used by Description in place of the system filter name. The New and Edit states
        /// ignore it as an incoming parameter.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string Title { get; set; }

        /// <summary>
        /// Name of the system condition, chosen from a picklist keyed by OperatingOnType.
        /// Description splits it on "|" when no Title is set.
        /// </summary>
        [NiceName("System Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [PicklistField(PicklistName = typeof(SystemFilterPickList),
        Mode = PicklistMode.Editable,
        DynamicPropertyName = "OperatingOnType"
        )]
        public virtual string SystemFilter { get; set; }

        /// <summary>
        /// Result count from the last RefreshLastCount run. It is null until first counted.
        /// </summary>
        [NiceName("Last Count")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? LastCount { get; set; }

        /// <summary>
        /// Audit stamps, set to the current date on creation and disabled in forms. The edit form
        /// requests the four audit fields as extra data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Date)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Date)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Stored runtime-edit flag, defaulting to false. Forms show it through NormalAllowRuntime
        /// or SystemFilterAllowRuntime. Saving with FilterChoice QUICK or EXISTING always sets it
        /// to false.
        /// </summary>
        [NiceName("Allow filter conditions to be edited at runtime", "When you create a filter in BigIS, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. For example, a filter titled <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' When you apply this filter in the people table, it will return a list of all people with addresses in Boulder. But, what if next time you want to see a list of people in Denver? Normally, you'd have to build another filter to do this. However, if you check the box here, you can create a single filter with 'editable' conditions instead. This means you can create one filter and title it 'People who live in city X' and add an editable condition for the city. When you apply the filter to the people table, you will be able to change the city condition to any city you'd like on-the-fly (i.e., at <em>runtime</em>).<br /><br />Keep in mind, not all filters need this option checked, use this option only for filters that would be helpful to change at the moment you apply it to a table.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool AllowRuntime { get; set; }

        /// <summary>
        /// Stored instructions shown for a runtime-editable condition, up to 1000 characters. Forms
        /// show them through the Normal or SystemFilter proxy titles.
        /// </summary>
        [NiceName("Runtime Parameter Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string RuntimeParameterTitle { get; set; }

        #endregion

        #region Configuration Overrides

        /// <summary>
        /// Grid state for the conditions of one parent filter. It loads rows with
        /// FilterCondition.App.GetByParentFilterID and matches the operating-on record through
        /// ParentFilterID. Its command strings are paired with the "ForFilter" forms and actions
        /// below.
        /// </summary>
        public virtual StateConfiguration ForFilter
        {
            get
            {
                // RunAdjustment works on the base Grid state, so changes here do not touch the
                // standalone grid.
                var c = base.RunAdjustment(Grid);

                // command used with adjustment and button release
                c.Command = "FORFILTER";
                c.LayoutCommand = "FORFILTERFORM";

                c.Method = MethodConfiguration.MethodInvoke(
                    typeof(FilterCondition.App), "GetByParentFilterID");

                c.OperatingOnTypeMatchPropertyName = "ParentFilterID";

                return c;
            }
        }

        /// <summary>
        /// Layout for the embedded conditions grid. It starts from this view's GridForm, so the
        /// toolbar changes made there carry over here. It then reshapes the grid for use inside a
        /// parent filter.
        /// </summary>
        public virtual LayoutConfiguration ForFilterForm
        {

            get
            {
                var c = base.RunAdjustment(GridForm);

                c.LayoutCommand = "FORFILTERFORM"; // used with embeddedview...

                // Every grid item is adjusted. The parent filter column is dropped, since all rows
                // share it. Delete becomes "Remove" via DeleteForFilter. Double click and a new
                // context entry open EditForFilter, and the plain Edit entry is relabelled.
                c.Items.ChangeBy(a => a is GridConfiguration, a =>
                       {
                           var gc = a as GridConfiguration;

                           // remove the parent filter...
                           gc.ColumnSetup.RemoveBy("ParentFilterTitle");
                           // change the delete to delete for filter
                           gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                           {
                               x.PropertyName = "DeleteForFilter";
                               x.Title = "Remove";
                               return x;
                           });

                           // Double clicking a row opens the ForFilter edit state rather than the
                           // standalone edit.
                           gc.DoubleClickPropertyName = "EditForFilter";

                           gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                           new ContextMenuConfiguration()
                           {
                               PropertyName = "EditForFilter",
                               Title = "Edit "
                           });

                           gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                               {
                                   x.Title = "Edit Relationship to ";
                                   return x;
                               });

                           return gc;
                       });

                // Toolbar New and Delete are redirected to the ForFilter states so new rows get
                // the parent and deletes use the "Remove" action.
                c.TopToolbar.ChangePropertyName("New", "NewForFilter");

                // A default grid sort is applied only when the layout has none.
                if (c.InitialSort == null) AdjustGridSort(c);

                c.TopToolbar.ChangePropertyName("Delete", "DeleteForFilter");

                c.Label = LabelConfiguration.TextOnly("Filter Conditions");

                // The bottom toolbar may be absent, so the "Tree" item is only removed when there
                // is one.
                if (c.BottomToolbar != null) c.BottomToolbar.RemoveBy("Tree");

                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Header shown at the top of NewForFilterForm. The template reads Title from the __view
        /// context, which names the parent filter being edited.
        /// </summary>
        [TemplateField()]
        public string NewForFilterTemplate
        {
            get { return "<div class='tw-info-header'>Add Filter Condition to Filter <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        /// <summary>
        /// New state used from the embedded grid, shown as an icon-only add button. Its command
        /// pairs with NewForFilterForm.
        /// </summary>
        public virtual StateConfiguration NewForFilter
        {
            get
            {
                var c = base.RunAdjustment(New);

                // command used with adjustment and button release
                c.Command = "NEWFORFILTER";
                c.LayoutCommand = "NEWFORFILTERFORM";

                // Change label to icon only
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return c;
            }
        }

        /// <summary>
        /// New form used from the embedded grid. It drops the ParentFilterID item, because the
        /// parent is already known from context, and puts the header template first. If an item for
        /// FilterConditionID exists, it is wrapped in a labelled fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForFilterForm
        {
            get
            {
                var c = base.RunAdjustment(NewForm);

                // remove the parent filter id field
                c.LayoutCommand = "NEWFORFILTERFORM";
                c.Items.RemoveBy("ParentFilterID");
                c.Label.Text = "Add Filter Condition to Filter";

                // The header goes in at index 0, so it appears above the operator row.
                c.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFilterTemplate"));

                // Wrap the filter condition id in a fieldset
                c.Items.ReplaceBy(x => x.PropertyName == "FilterConditionID",
                      new FieldSetConfiguration()
                      {
                          Label = LabelConfiguration.TextOnly(
                              "Find an existing Filter Condition or create a new one..."),

                          Layout = FieldSetLayout.anchor,
                          Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("FilterConditionID")
                            .WithSize(SizeConfiguration.Anchor95)
                        }
                      });

                // SaveNewAndContinue is renamed SaveNewAndNew, and Enter is bound to it for fast
                // entry of several conditions.
                c.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                c.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is recomputed after the items changed, instead of keeping the PropertyName
                // focus set in NewForm.
                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Edit state used from the embedded grid, shown with the edit icon and no text. Its
        /// command pairs with EditForFilterForm.
        /// </summary>
        public virtual StateConfiguration EditForFilter
        {
            get
            {
                var c = base.RunAdjustment(Edit);

                // command used with adjustment and button release
                c.Command = "EDITFORFILTER";
                c.LayoutCommand = "EDITFORFILTERFORM";

                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return c;
            }
        }

        /// <summary>
        /// Edit form used from the embedded grid. It is the shared edit form without the
        /// ParentFilterID item, and its first field is marked for focus.
        /// </summary>
        public virtual LayoutConfiguration EditForFilterForm
        {
            get
            {
                var c = base.RunAdjustment(EditForm);

                c.LayoutCommand = "EDITFORFILTERFORM"; // used with embeddedview...

                // no need to show the parent filter id...
                c.Items.RemoveBy("ParentFilterID");

                MarkFirstFocusField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Delete action from the embedded grid with the command "DELETEFORFILTER", relabelled
        /// "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForFilter
        {
            get
            {
                var c = base.RunAdjustment(Delete);

                // command used with adjustment and button release
                c.Command = "DELETEFORFILTER";
                c.Label.Text = "Remove";

                return c;
            }
        }
        #endregion

        #region Standard Configuration Overrides

        /// <summary>
        /// Default grid columns for contexts that do not use OverrideGridColumns. The ID columns
        /// have width 0, so they are present in the data but not visible.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cs = new FastColumnList();
                cs.Add("FilterConditionID", 0);
                cs.Add("ParentFilterTitle", 120);
                cs.Add("ParentFilterID", 0);
                cs.Add("FilterTitle", 120);
                cs.Add("FilterID", 0);
                cs.Add("OpeningParens", 120);
                cs.Add("ClosingParens", 120);
                cs.Add("Order", 120);
                cs.Add("PropertyName", 120);
                cs.Add("Operator", 120);
                cs.Add("Conditional", 120);
                cs.Add("Value", 120);
                return cs;
            }
        }

        public override string GridLabelText { get { return "Filter Conditions"; } }

        /// <summary>
        /// Default sort for the standard grid, Order ascending. It matches GridInitialSortProperty.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy() { PropertyName = "Order", Direction = SortDirection.asc }; }
        }

        /// <summary>
        /// The edit title uses the template value {{Title}} from the loaded record.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Filter Condition: {{Title}}";
            }
        }

        /// <summary>
        /// Standard edit fields: the adjusted new-form fields, or OverrideNewFormItems when it is
        /// set, plus a modifiable fieldset for FilterConditionID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The new-form list is built anew on each call, so adding the fieldset does not
                // change the new form itself.
                var le = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
                le.Add(GetModifiableFieldset("FilterConditionID"));
                return le;
            }
        }

        /// <summary>
        /// Adds the audit and title fields to the new form's extra data fields. Each one is added
        /// only if not already present, so the result has no duplicates from this step.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var lw = NewFormAdditionalDataFields;
                List<string> mod = lw.ToList();
                if (!mod.Contains("Created"))
                    mod.Add("Created");
                if (!mod.Contains("CreatedBy"))
                    mod.Add("CreatedBy");
                if (!mod.Contains("Modified"))
                    mod.Add("Modified");
                if (!mod.Contains("ModifiedBy"))
                    mod.Add("ModifiedBy");
                if (!mod.Contains("ParentFilterTitle"))
                    mod.Add("ParentFilterTitle");
                if (!mod.Contains("FilterTitle"))
                    mod.Add("FilterTitle");
                lw = mod.ToArray();
                return lw;
            }
        }


        public override string NewFormTitle { get { return "Add Filter Condition"; } }

        /// <summary>
        /// Plain field list for the standard new form. NewForm itself replaces its Items with the
        /// custom layout.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("ParentFilterID"),
                        FieldConfiguration.Auto("FilterID"),
                        
                        FieldConfiguration.Auto("OpeningParens"),
                        FieldConfiguration.Auto("ClosingParens"),
                        FieldConfiguration.Auto("Order"),
                        FieldConfiguration.Auto("PropertyName"),

                        FieldConfiguration.Auto("Operator"),
                        FieldConfiguration.Auto("Conditional"),
                        FieldConfiguration.Auto("Value"),
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("SystemFilter"),
                        FieldConfiguration.Auto("LastCount"),
                        FieldConfiguration.Auto("AllowRuntime"),
                        FieldConfiguration.Auto("RuntimeParameterTitle")
                    };
            }
        }

        /// <summary>
        /// The key is the only extra data field sent with new forms, and the edit form builds on
        /// it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "FilterConditionID" };
            }
        }

        #endregion
    }
}

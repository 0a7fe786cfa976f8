/*
 * Gathers the runtime parameters of a system filter, choosing between the classic parameter grid
 * and an advanced custom UI. The WRAPPER state looks up the filter, sets AdvancedUI to "ON", "OFF"
 * or "NONE", and returns the parameter dictionary as its only row. WRAPPERFORM embeds two subviews
 * of this same class and shows GRID when AdvancedUI is "OFF" and ADVANCED when it is "ON".
 * ADVANCED pre-fills ExistingParameters, and ADVANCEDFORM loads the view and command that WRAPPER
 * stored. The Primary and Secondary subclasses copy their own dictionary entry into
 * "SystemFilterParameters" before calling the same GetFilterParameters method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Used for being able to get the parameters from a system filter.
    /// Typically used by another view.
    /// </summary>
    public class PrimarySystemFilterParameterView : SystemFilterParameterView
    {
        /// <summary>
        /// The getter builds a new lambda on each access. The empty setter discards assignments, so
        /// the method cannot be replaced.
        /// </summary>
        public override MethodConfiguration GridMethodForGettingParameters
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p => 
                {
                    // The copy is written into p itself, so the caller's dictionary keeps the
                    // "SystemFilterParameters" entry after the call.
                    var SystemFilterParameters = p.GetValueOr<Dictionary<string,object>>("PrimarySystemFilterParameters");
                    ((Dictionary<string, object>)p)["SystemFilterParameters"] = SystemFilterParameters;
                    return MethodConfiguration.MethodInvoke(typeof(SystemFilter), "GetFilterParameters").Invoke(p); 
                });
            }
            set
            {

            }
        }

        public override StateConfiguration Grid
        {
            get
            {
                // base.Grid builds a fresh configuration, so setting OperatingOnTypes here touches
                // only this result.
                var result = base.Grid;
                // Both types are resolved from assembly-qualified names at run time. Type.GetType
                // yields null for a name it cannot load.
                var Filter = System.Type.GetType("Galsanex.Platform.Application.Filter, Galsanex.Platform.Application");
                var FilterCondition = System.Type.GetType("Galsanex.Platform.Application.FilterCondition, Galsanex.Platform.Application");
                result.OperatingOnTypes = new List<Type> { Filter, FilterCondition };
                return result;
            }
        }
    }
    /// <summary>
    /// Used for being able to get the parameters from a system filter.
    /// Typically used by another view.
    /// </summary>
    public class SecondarySystemFilterParameterView : SystemFilterParameterView
    {
        /// <summary>
        /// Same as the primary view but reads "SecondarySystemFilterParameters". It does not
        /// override Grid, so OperatingOnTypes stays unset.
        /// </summary>
        public override MethodConfiguration GridMethodForGettingParameters
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var SecondarySystemFilterParameters = p.GetValueOr<Dictionary<string, object>>("SecondarySystemFilterParameters");
                    ((Dictionary<string, object>)p)["SystemFilterParameters"] = SecondarySystemFilterParameters;
                    return MethodConfiguration.MethodInvoke(typeof(SystemFilter), "GetFilterParameters").Invoke(p);
                });
            }
            set
            {

            }
        }
    }
    /// <summary>
    /// Used for being able to get the parameters from a system filter.
    /// Typically used by another view.
    /// </summary>
    public class SystemFilterParameterView : ParameterView
    {
        /// <summary>
        /// The values passed to GetFilterParameters. The primary and secondary views fill this from
        /// their own keys.
        /// </summary>
        [DataField]
        public ParameterDictionary SystemFilterParameters { get; set; }
        [DataField]
        public Guid? SystemFilterRuntimeParameterTemplateID { get; set; }
        [DataField]
        public Guid? FilterConditionID { get; set; }
        /// <summary>
        /// Holds "ON" or "OFF" as set by the Wrapper state, or "NONE" when no filter is given.
        /// WrapperForm uses it to pick which subview to show.
        /// </summary>
        [DataField]
        public string AdvancedUI { get; set; }
        [DataField]
        public string SystemFilter { get; set; }
        [DataField]
        public string AdvancedUIViewName { get; set; }
        [DataField]
        public string AdvancedUICommand { get; set; }
        /// <summary>
        /// These two are the property names that the advanced subview and the classic subview in
        /// WrapperForm write their values under.
        /// </summary>
        [DataField]
        public ParameterDictionary AdvancedUIParameters { get; set; }
        [DataField]
        public ParameterDictionary ClassicUIParameters { get; set; }
        /// <summary>
        /// Filled by the Advanced state from the values passed in, a filter condition, or a runtime
        /// parameter template.
        /// </summary>
        [DataField]
        public ParameterDictionary ExistingParameters { get; set; }

        /// <summary>
        /// The default method. The subclasses above wrap this same call after copying their own
        /// dictionary entry into place.
        /// </summary>
        public override MethodConfiguration GridMethodForGettingParameters
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(SystemFilter), "GetFilterParameters");
            }
            set
            {

            }
        }

        /*****************************************************
         * "Wrapper"
         * 
         ****************************************************/
        #region Wrapper
        public StateConfiguration Wrapper
        {
            get
            {
                return new StateConfiguration
                {
                    Command = StateEnum.WRAPPER.ToString(),
                    LayoutCommand = LayoutEnum.WRAPPERFORM.ToString(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // "SystemFilter" takes precedence, and "SystemFilterID" is used only when
                        // it is absent.
                        var SystemFilter = p.GetValueOr<string>("SystemFilter", p.GetValueOr<string>("SystemFilterID"));
                        if (SystemFilter == null)
                        {
                            // "NONE" matches neither subview's show condition in WrapperForm, so
                            // neither subview is displayed.
                            return new List<object> { new { AdvancedUI = "NONE" } };
                        }
                        // Read before p is changed below, so it reflects what the caller passed
                        // in.
                        var origParameters = p.GetValueOr<ParameterDictionary>("ExistingSystemFilterRuntimeParameters");

                        // Stores the resolved name under "SystemFilter" so that later states and
                        // the form find it there even when it arrived as "SystemFilterID".
                        p["SystemFilter"] = SystemFilter;
                        // A case-insensitive substring test. Only names containing this namespace
                        // text go on to the filter lookup.
                        bool hasFilterMetadata = SystemFilter.ToLower().Contains("galsanex.platform.application");

                        if (!hasFilterMetadata) { return "NOPE"; }

                        var SystemFilterRuntimeParameterTemplateID = p
                            .GetValueOr<Guid?>("SystemFilterRuntimeParameterTemplateID");

                        // The type is qualified with Lib. because the local variable SystemFilter
                        // hides the type name here.
                        var filter = Lib.SystemFilter.Get(SystemFilter);

                        // A filter counts as advanced when it names a view. Its command is copied
                        // as well so ADVANCEDFORM can load both.
                        bool hasAdvanced = filter.AdvancedUIViewName != null;
                        p["AdvancedUI"] = hasAdvanced ? "ON" : "OFF";
                        if (hasAdvanced)
                        {
                            p["AdvancedUIViewName"] = filter.AdvancedUIViewName;
                            p["AdvancedUICommand"] = filter.AdvancedUICommand;
                        }
                        else
                        {
                            // In classic mode a template ID is passed on as FilterConditionID.
                            if (SystemFilterRuntimeParameterTemplateID.HasValue)
                            {
                                p["FilterConditionID"] = SystemFilterRuntimeParameterTemplateID.Value;
                            }
                        }
                        // Previously entered parameters are restored only when no template ID was
                        // given, so a template wins over them.
                        if(origParameters != null  && !SystemFilterRuntimeParameterTemplateID.HasValue)
                        {
                            p["SystemFilterParameters"] = origParameters;
                        }
                        // The dictionary itself becomes the single data row that WrapperForm binds
                        // to.
                        return new List<object> { p };
                    })
                };
            }
        }
        #endregion
        /*****************************************************
         * "Advanced"
         * 
         ****************************************************/
        #region Advanced
        public StateConfiguration Advanced
        {
            get
            {
                return new StateConfiguration
                {
                    Command = StateEnum.ADVANCED.ToString(),
                    LayoutCommand = LayoutEnum.ADVANCEDFORM.ToString(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var List = p.GetValueOr<ParameterDictionary>("SystemFilterParameters");
                        if (List != null)
                        {
                            // The AdvancedUI flag is removed so it isn't treated as a parameter.
                            // For example, a dictionary holding only that flag becomes null and
                            // falls through to the stored-value lookups. This changes the
                            // dictionary held in p.
                            if (List.ContainsKey("AdvancedUI")) List.Remove("AdvancedUI");
                            if (List.Count == 0) List = null;
                        }
                        var SystemFilterRuntimeParameterTemplateID = p.GetValueOr<Guid?>("SystemFilterRuntimeParameterTemplateID");
                        var FilterConditionID = p.GetValueOr<Guid?>("FilterConditionID");

                        var SystemFilter = p.GetValueOr<string>("SystemFilter");
                        if (!String.IsNullOrEmpty(SystemFilter))
                        {
                            // The order of precedence is: values passed in, then the filter
                            // condition's stored values, then the runtime parameter template.
                            if (List != null)
                            {
                                p["ExistingParameters"] = List;
                            }
                            else
                            {
                                if (FilterConditionID.HasValue)
                                {
                                    var values = Lib.SystemFilter.GetFilterParameters
                                        (SystemFilter, FilterConditionID, null, false, 
                                        null, true);
                                    if (values != null)
                                    {
                                        ParameterDictionary dic = new ParameterDictionary();
                                        // The results are copied into a new ParameterDictionary,
                                        // and an empty result is stored as null.
                                        foreach (var item in values)
                                        {
                                            dic[item.Key] = item.Value;
                                        }

                                        if (dic.Count == 0) dic = null;

                                        p["ExistingParameters"] = dic;
                                    }
                                }
                                else if (SystemFilterRuntimeParameterTemplateID.HasValue)
                                {
                                    // The "+App" suffix names a type nested inside
                                    // SystemFilterRuntimeParameterTemplate. GetChangesDictionary
                                    // is invoked with a null target, that is, as a static method.
                                    var rtpType = System.Type.GetType("Galsanex.Platform.Application.SystemFilterRuntimeParameterTemplate+App, Galsanex.Platform.Application");
                                    var method = rtpType.GetMethod("GetChangesDictionary");
                                    var dic = method.Invoke(null, new object[] { SystemFilterRuntimeParameterTemplateID.Value }) as ParameterDictionary;
                                    p["ExistingParameters"] = dic;
                                }
                            }
                        }
                        // p is returned as the single row that AdvancedForm binds to.
                        return new List<object> { p };
                    })
                };
            }
        }
        #endregion
        /*****************************************************
         * "WRAPPERFORM"
         * 
         ****************************************************/
        #region WrapperForm
        public LayoutConfiguration WrapperForm
        {
            get
            {
                // Two subviews of this class share the form. GRID is shown when AdvancedUI is
                // "OFF" and writes to ClassicUIParameters, and ADVANCED is shown when it is "ON"
                // and writes to AdvancedUIParameters.
                return new FormConfiguration
                {
                    LayoutCommand = LayoutEnum.WRAPPERFORM.ToString(),
                    DataFields = new List<string>
                    {
                    nameof(SystemFilter), 
                    nameof(FilterConditionID), 
                    nameof(AdvancedUI), 
                    nameof(AdvancedUIViewName), 
                    nameof(AdvancedUICommand),
                    nameof(AdvancedUIParameters), 
                    nameof(ClassicUIParameters), 
                    nameof(SystemFilterRuntimeParameterTemplateID), 
                    nameof(SystemFilterParameters)
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                    SubviewConfiguration.Simple("null", typeof(SystemFilterParameterView), StateEnum.GRID.ToString())
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.Show,
                            PropertyName = "AdvancedUI",
                            Value = "OFF"
                        })
                        .WithPropertyName(nameof(ClassicUIParameters)),
                    SubviewConfiguration.Simple("null", typeof(SystemFilterParameterView), StateEnum.ADVANCED.ToString())
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.Show,
                            PropertyName = "AdvancedUI",
                            Value = "ON"
                        })
                        .WithPropertyName(nameof(AdvancedUIParameters))
                    }
                };
            }
        }
        #endregion
        /*****************************************************
         * "ADVANCEDFORM"
         * 
         ****************************************************/
        #region AdvancedForm
        public LayoutConfiguration AdvancedForm
        {
            get
            {
                // "SystemFilterID" is a string literal because neither this class nor
                // ParameterView declares a property with that name.
                return new FormConfiguration
                {
                    LayoutCommand = LayoutEnum.ADVANCEDFORM.ToString(),
                    DataFields = new List<string>
                    {
                    "SystemFilterID", 
                    nameof(AdvancedUIViewName), 
                    nameof(AdvancedUICommand), 
                    nameof(FilterConditionID), 
                    nameof(ExistingParameters), 
                    nameof(SystemFilterRuntimeParameterTemplateID)
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new SubviewConfiguration
                        {
                            // The embedded view and its command are read at run time from the
                            // values that the Wrapper state stored, and its output goes under
                            // "ParameterValues".
                            GetViewNameFromPropertyName = nameof(AdvancedUIViewName),
                            GetCommandFromPropertyName = nameof(AdvancedUICommand),
                            PropertyName = "ParameterValues"
                        }
                    }
                };
            }
        }
        #endregion
    }
}

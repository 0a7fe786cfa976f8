/*
 * Finds filter methods by reflection and describes them through the SystemFilter attribute placed
 * on them. Each filter is identified by a "type|method" string. GetSystemFilterMethod turns that
 * string back into a MethodInfo, and the other lookups start from it. Get reads the attribute and
 * stamps it with the normalized id. RenderDescription and GetFilterParameters then build the text
 * and parameter list a user sees, taking values from the supplied dictionary, the stored condition
 * or the runtime template, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Marks a static filter method, IQueryable&lt;Guid&gt; M(DataContext, ParameterDictionary), that users can
    /// pick for records of ForType; its [Parameter]s describe the values it reads. A filter's id is
    /// "declaring type full name|method name".
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SystemFilter : Attribute
    {
        public SystemFilter() { }
        public SystemFilter(Type ForType) { this.ForType = ForType; }

        public Type ForType { get; set; }
        public string SystemFilterID { get; set; }
        public string Title { get; set; }
        public string CategoryTitle { get; set; }
        /// <summary>Description with {Key} or {Key:format} standing for parameter values.</summary>
        public string DescriptionTemplate { get; set; }
        public Type AdvancedUIViewName { get; set; }
        public string AdvancedUICommand { get; set; }
        /// <summary>A static string M(ParameterDictionary) that describes the filter with its values.</summary>
        public Type TitleMethodType { get; set; }
        public string TitleMethodName { get; set; }

        public static string ConstructName(MethodInfo method)
        {
            // GetSystemFilterMethod splits this string on '|' and passes the type part to
            // Type.GetType, so the type name has to be one that Type.GetType can resolve.
            return method.DeclaringType.GetFullName() + "|" + method.Name;
        }

        public static MethodInfo GetSystemFilterMethod(string SystemFilterID)
        {
            if (string.IsNullOrEmpty(SystemFilterID)) return null;
            // pick lists may put "Category~~~" before the id
            var id = SystemFilterID.Contains("~~~") ? SystemFilterID.Substring(SystemFilterID.IndexOf("~~~") + 3) : SystemFilterID;
            var parts = id.Split('|');
            // An id with more or fewer than one '|' produces null instead of throwing.
            var type = parts.Length == 2 ? Type.GetType(parts[0]) : null;
            return type == null ? null : type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Static);
        }

        public static List<MethodInfo> GetMethodsFor(Type ForType)
        {
            if (ForType == null) return new List<MethodInfo>();
            Type[] types;
            // When some types fail to load, the types that did load are still scanned, so a single
            // bad type does not hide every filter.
            try { types = ForType.Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // Only ForType's own assembly is searched. The attribute's ForType has to equal
            // ForType exactly, so filters declared for a base or derived type do not match.
            return types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .Where(m => m.GetCustomAttributes(typeof(SystemFilter), false).Cast<SystemFilter>().Any(a => a.ForType == ForType))
                .ToList();
        }

        public static SystemFilter Get(string SystemFilterID)
        {
            var method = GetSystemFilterMethod(SystemFilterID);
            var filter = method == null ? null : method.GetCustomAttributes(typeof(SystemFilter), false).FirstOrDefault() as SystemFilter;
            // The id is rebuilt from the method, so a "~~~" prefix from the input is dropped. A
            // method without the attribute yields null.
            if (filter != null) filter.SystemFilterID = ConstructName(method);
            return filter;
        }

        public static bool IsAdvanced(string SystemFilterID)
        {
            var filter = Get(SystemFilterID);
            return filter != null && filter.AdvancedUIViewName != null;
        }

        /// <summary>
        /// The filter told in words with the given values: its title method's answer, else its
        /// template filled in, else its title, else its method name.
        /// </summary>
        public static string RenderDescription(string SystemFilterID, ParameterDictionary Parameters)
        {
            var method = GetSystemFilterMethod(SystemFilterID);
            if (method == null) return null;
            var filter = Get(SystemFilterID);
            if (filter != null && filter.TitleMethodType != null && !string.IsNullOrEmpty(filter.TitleMethodName))
            {
                var titleMethod = filter.TitleMethodType.GetMethod(filter.TitleMethodName, BindingFlags.Public | BindingFlags.Static);
                // A title method that is not found falls through to the template. One that returns
                // something other than a string gives null.
                if (titleMethod != null) return titleMethod.Invoke(null, new object[] { Parameters }) as string;
            }
            if (filter != null && !string.IsNullOrEmpty(filter.DescriptionTemplate))
                return Regex.Replace(filter.DescriptionTemplate, @"\{\{?(\w+)(?::([^}]*))?\}?\}", m =>
                {
                    object value = Parameters != null && Parameters.ContainsKey(m.Groups[1].Value) ? Parameters[m.Groups[1].Value] : null;
                    return m.Groups[2].Success ? string.Format("{0:" + m.Groups[2].Value + "}", value) : Convert.ToString(value);
                });
            if (filter != null && !string.IsNullOrEmpty(filter.Title)) return filter.Title;
            return TextHelper.ToCapitalizeWords(method.Name);
        }

        /// <summary>
        /// The filter's [Parameter]s in order, each holding its value from SystemFilterParameters, else
        /// from the stored filter condition, else from the runtime parameter template.
        /// </summary>
        public static List<Parameter> GetFilterParameters(string SystemFilter, Guid? FilterConditionID, ParameterDictionary SystemFilterParameters,
            bool AddAdvancedUI, Guid? SystemFilterRuntimeParameterTemplateID, bool OnlyWithValues)
        {
            var method = GetSystemFilterMethod(SystemFilter);
            if (method == null) return null;
            var values = SystemFilterParameters;
            // The explicit SystemFilterParameters take precedence. The stored condition is read
            // only when they are null.
            if (values == null && FilterConditionID.HasValue)
                values = FilterProviderHelper.Provider.GetSystemFilterValues(FilterConditionID.Value);
            if (values == null && SystemFilterRuntimeParameterTemplateID.HasValue)
            {
                // The runtime template type is resolved by name at run time, and its static
                // GetChangesDictionary(Guid) supplies the values.
                var rtpType = Type.GetType("Galsanex.Platform.Application.SystemFilterRuntimeParameterTemplate+App, Galsanex.Platform.Application");
                values = rtpType.GetMethod("GetChangesDictionary").Invoke(null, new object[] { SystemFilterRuntimeParameterTemplateID.Value }) as ParameterDictionary;
            }
            // Parameters are sorted by Order. Values are then written onto them.
            var parameters = method.GetCustomAttributes(typeof(Parameter), false).Cast<Parameter>().OrderBy(p => p.Order).ToList();
            foreach (var p in parameters)
                p.Value = values != null && values.ContainsKey(p.Key) ? values[p.Key] : null;
            // Runs before the AdvancedUI marker is added, so the marker is kept even with
            // OnlyWithValues.
            if (OnlyWithValues) parameters = parameters.Where(p => p.Value != null).ToList();
            if (AddAdvancedUI && IsAdvanced(SystemFilter))
                parameters.Add(new Parameter("AdvancedUI", "String") { Value = "ON" });
            return parameters;
        }
    }
}

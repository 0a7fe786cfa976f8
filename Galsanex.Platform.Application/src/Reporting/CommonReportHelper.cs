/*
 * Lets an optional report bridge, named by type in the application settings, rewrite the report
 * category and report type pick lists, and hands the lists back unchanged when no bridge is
 * configured or loadable. It also HTML-encodes values and fills a typed object from report
 * parameters by property name. Each call creates a fresh bridge, so no bridge state survives
 * between calls.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;

namespace Galsanex.Platform.Application.Reporting
{
    public class CommonReportHelper
    {
        public const string _report_bridge_key = "Galsanex.Common.Lib.Reporting.ReportBridge";

        public static Type GetReportBridgeType()
        {
            // Null when the key is absent; Type.GetType also gives null when the name cannot be
            // resolved, so a bad setting turns the bridge off instead of throwing.
            var typestr = System.Configuration.ConfigurationManager.AppSettings[_report_bridge_key];
            return typestr == null ? null : Type.GetType(typestr);
        }

        public static IReportBridge GetReportBridgeObject()
        {
            var type = GetReportBridgeType();
            // The type needs a public parameterless constructor, and as turns a type that does not
            // implement IReportBridge into null.
            return type == null ? null : Activator.CreateInstance(type) as IReportBridge;
        }

        public static List<PickListItem> AdjustReportCategoryPickListItems(List<PickListItem> Items)
        {
            var type = GetReportBridgeType();
            if (type != null)
            {
                var bridge = Activator.CreateInstance(type) as IReportBridge;
                if (bridge != null)
                {
                    Items = bridge.AdjustReportCategories(Items);
                }
            }
            return Items;
        }

        public static List<PickListItem> AdjustReportTypesPickListItems(string ReportCategoryCode, List<PickListItem> Items)
        {
            var type = GetReportBridgeType();
            if (type != null)
            {
                var bridge = Activator.CreateInstance(type) as IReportBridge;
                if (bridge != null)
                {
                    Items = bridge.AdjustReportTypes(ReportCategoryCode, Items);
                }
            }
            return Items;
        }


        public static String FormatForHTML(Object DirtyString)
        {
            return HttpUtility.HtmlEncode(DirtyString);
        }

        public static T FillFromReportParameters<T>(ParameterDictionary Parameters)
            where T : class
        {
            Type t = typeof(T);
            T obj = (T)Activator.CreateInstance(t, null);
            if (Parameters != null)
            {
                foreach (String param_name in Parameters.Keys)
                {
                    // GetProperty matches public properties by exact, case-sensitive name, and
                    // keys with no such property are skipped. A null dictionary leaves the object
                    // as its default constructor built it.
                    PropertyInfo prop = t.GetProperty(param_name);
                    if (prop != null)
                    {
                        Object value = CoerceData.Coerce(prop.PropertyType, Parameters[param_name], prop.Name);
                        prop.SetValue(obj, value, null);
                    }
                }
            }
            return obj;
        }
    }
}

/*
 * Dump starts a recursive Write at depth 0 that appends to one shared StringBuilder, indenting two
 * more spaces per level. Nulls, strings and value types each become a single line, enumerables are
 * walked item by item, and other objects are written property by property.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Writes an object's public properties as indented "Name: value" lines (nested objects and
    /// lists one level deeper), as TransactionDetailView shows gateway responses.
    /// </summary>
    public static class ObjectDumper
    {
        public static string Dump(object element)
        {
            var sb = new StringBuilder();
            Write(sb, element, 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object element, int depth)
        {
            string indent = new string(' ', depth * 2);
            if (element == null || element is string || element.GetType().IsValueType)
            {
                sb.AppendLine(indent + (element ?? "null"));
                return;
            }
            // Objects and lists deeper than 10 levels are skipped, which also ends cycles; scalars
            // are printed even at those depths.
            if (depth > 10) return;
            if (element is IEnumerable list)
            {
                foreach (var item in list) Write(sb, item, depth + 1);
                return;
            }
            // Indexers are excluded because GetValue with no index arguments cannot read them.
            foreach (var prop in element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            {
                object value = prop.GetValue(element, null);
                if (value == null || value is string || value.GetType().IsValueType)
                    sb.AppendLine(indent + prop.Name + ": " + (value ?? "null"));
                else
                {
                    sb.AppendLine(indent + prop.Name + ":");
                    Write(sb, value, depth + 1);
                }
            }
        }
    }
}

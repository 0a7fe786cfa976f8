/*
 * Turns an object graph into JSON text by reflection, appending everything to one StringBuilder.
 * Serialize picks a form by runtime type in a fixed order and recurses into dictionaries, lists
 * and public properties, while MakeProperty writes each "name": pair. The IncludeNull flag is
 * passed through every call and decides whether nulls and empty Guids are dropped or written as
 * null. Dates go through GetJavascriptTicks, converted from the client time zone. The two string
 * entry points finish by escaping raw line breaks and tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using System.Data.SqlTypes;
using System.ComponentModel.Design;

namespace Galsanex.Common.Lib.Serialization
{
	//This is one of the easiest JSON encoders of all times! It's pretty low-level and it really works.
	//
	//It takes a C# object, reflects it, produces a jQuery-friendly encapsulation that doesn't include "void" type objects.
	//
	//So all your C# can just return objects, and this will be available to your JS app and you can use jQuery to easily create KOObservables and other modifications.

	public class SimpleJSON
	{
		/// <summary>
		/// Enums of the listed types are written as their numeric value in quotes, e.g. "2",
		/// instead of by name.
		/// </summary>
		private static readonly List<Type> EnumIgnore = new List<Type>()
		{
			typeof(Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum)
		};
		/// <summary>
		/// The result is a JSON string, not a date: midnight UTC of the epoch day gives "new
		/// Date(0)".
		/// </summary>
		private const string jQueryDateFormat = "\"new Date({0})\"";
		static readonly long epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		/// <summary>this is so much easier than the other method built into MSFT's JSON provider </summary>
		private static StringBuilder WrapString(string val, StringBuilder builder)
		{
			if (val == null)
				return builder;

			// The true argument adds the surrounding double quotes; inner quotes and control
			// characters are escaped.
			val = HttpUtility.JavaScriptStringEncode(val, true);
			return builder.Append(val);
		}

        // With no client time zone set, the server's, as ClientSettings.TimeZone asks of its callers.
        private static readonly TimeZoneInfo _client_timezone = ClientSettings.TimeZone ?? TimeZoneInfo.Local;
        /// <summary>
        /// Callers already filter out nulls and empty Guids unless IncludeNull is set. When it is
        /// set, an empty Guid is written as null rather than as zeros.
        /// </summary>
        private static StringBuilder MakeProperty(string PropertyName, Object ToSerializeValue, StringBuilder Builder, bool IncludeNull)
        {
            if (ToSerializeValue == null && !IncludeNull)
                return Builder;

            bool is_null_guid = IsNullGuid(ToSerializeValue);
            if (is_null_guid && !IncludeNull)
                return Builder;

            if (is_null_guid)
                ToSerializeValue = null;

            //Properties can be serviced. Invoke their methods to get serialiazed to JSON too...
            Builder.AppendFormat("\"{0}\":", PropertyName);
            return Serialize(ToSerializeValue, Builder, IncludeNull);
        }

        /// <summary>
        /// With nulls kept, an object with an empty Guid Id and a null Name gives
        /// {"Id":null,"Name":null}, where Serialize(object) gives {}.
        /// </summary>
        public static string SerializeWithNullIntact(object obj)
        {
            //we actually want null guids, so just pass along the config setting
            StringBuilder sb = Serialize(obj, new StringBuilder(), true);
            string unadjusted = sb.ToString();
            return MakeCRLFAdjustments(unadjusted);
        }


        //These methods delegate to internal methods after creating a new string builder!!
        public static string Serialize(object obj)
        {
            StringBuilder sb = Serialize(obj, new StringBuilder(), false);
            string unadjusted = sb.ToString();

            return MakeCRLFAdjustments(unadjusted);
        }


        /// <summary>
        /// A null obj writes "null" only when IncludeNull is set, and otherwise writes nothing.
        /// </summary>
        public static StringBuilder Serialize(object obj, StringBuilder builder, bool IncludeNull)
        {
            if (obj == null)
            {
                if (IncludeNull)
                    return builder.Append("null");
                else
                    return builder;
            }

            // The substitute is serialized in place of the original and is not itself checked for
            // this interface again.
            IGetObjectForSerialization use_this_instead = obj as IGetObjectForSerialization;
            if (use_this_instead != null)
                obj = use_this_instead.GetObjectForSerialization();

            Type obj_type = obj.GetType();
            String str = obj as String;
            if (str != null)
                return WrapString(str, builder);

            Type t = obj as Type;
            if (t != null)
                return WrapString(t.GetFullName(), builder);

            // Names come from the enum's literal fields and are lowercased, so a value named
            // DarkRed gives "darkred". A value matching no field, such as combined flags, appends
            // nothing.
            Enum enum_val = obj as Enum;
            if (enum_val != null)
            {
                Type enum_type = enum_val.GetType();
                if (!EnumIgnore.Contains(enum_type))
                {
                    string name_value = System.Linq.Enumerable.FirstOrDefault(enum_type.GetFields(), f => f.IsLiteral && f.GetValue(null).Equals(enum_val))?.Name;
                    if (string.IsNullOrEmpty(name_value))
                        return builder;
                    else
                        return WrapString(name_value.ToLower(), builder);
                }
                else
                    return WrapString(((int)obj).ToString(), builder);
            }

            if (obj_type == typeof(DateTime) || obj_type == typeof(DateTime?))
            {
                DateTime str_value = obj_type == typeof(DateTime) ? (DateTime)obj : ((DateTime?)obj).Value;
                // A UTC value one day after the epoch gives "new Date(86400000)".
                return builder.AppendFormat(jQueryDateFormat, GetJavascriptTicks(str_value));
            }
            if (obj_type == typeof(bool) || obj_type == typeof(bool?))
            {
                // Booleans are written bare as true or false.
                return builder.Append(((bool)obj).ToString().ToLower());
            }

            if (obj_type == typeof(Guid) || obj_type == typeof(Guid?))
            {
                Guid str_value = obj_type == typeof(Guid) ? (Guid)obj : ((Guid?)obj).Value;
                // An empty Guid is left out unless IncludeNull is set; any other Guid is quoted in
                // hyphenated form.
                if (str_value == Guid.Empty && !IncludeNull)
                    return builder;
                else
                    return WrapString(str_value.ToString(), builder);
            }


            IDictionary dictionary = obj as IDictionary;
            if (dictionary != null)
            {
                // Entries are filtered before the separator is written, so skipped entries leave
                // no stray comma. Keys come from ToString, and entries are joined with ", ".
                bool is_first = true;
                builder.Append("{");
                foreach (var key in dictionary.Keys)
                {
                    object value = dictionary[key];
                    if (IncludeNull || (value != null && !IsNullGuid(value)))
                    {
                        if (is_first)
                            is_first = false;
                        else
                            builder.Append(", ");
                        builder = MakeProperty(key.ToString(), value, builder, IncludeNull);
                    }
                }
                builder.Append("}");
                return builder;
            }

            //NOTE: this must come after IDictionary, because IDictionary implements IEnumerable
            IList list = obj as IList;
            if (list != null)
            {
                builder.Append("[");
                bool is_first = true;
                // Elements are separated by "," and serialized with the same IncludeNull.
                foreach (var val in list)
                {
                    if (is_first)
                        is_first = false;
                    else
                        builder.Append(",");
                    builder = Serialize(val, builder, IncludeNull);
                }
                builder.Append("]");
                return builder;
            }

            if (obj_type.IsValueType)
            {
                // A TimeSpan is quoted, e.g. "01:30:00". Other value types that reach this point,
                // such as int or decimal, are written bare from ToString.
                if (obj_type == typeof(TimeSpan) || obj_type == typeof(TimeSpan?))
                    return WrapString(obj.ToString(), builder);

                return builder.Append(obj.ToString());
            }

            bool first = true;
            builder.Append("{");
            // Any object without a special case becomes a JSON object of its public instance
            // properties. Properties marked ScriptIgnore are skipped, including marks inherited
            // from base properties.
            PropertyInfo[] props = obj_type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in props)
            {
                bool script_serializable = prop.GetCustomAttributes(
                    typeof(ScriptIgnoreAttribute), true).Length == 0;
                if (script_serializable)
                {
                    try
                    {
                        // break ends the whole property loop, so a UtcOffset property and every
                        // property listed after it are left out.
                        if (prop.Name == "UtcOffset")
                        {
                            //this doesn't work-- it's a TimeSpan with no operators so it can't be
                            //serialized properly
                            break;
                        }
                        object val = prop.GetValue(obj, null);
                        if (IncludeNull || (val != null && !IsNullGuid(val)))
                        {
                            // Guid.Empty
                            if (first)
                                first = false;
                            else
                                builder.Append(",");
                            builder = MakeProperty(prop.Name, val, builder, IncludeNull);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message names the property and the declaring type. Nested failures
                        // chain as inner exceptions, so the path through the graph can be
                        // followed.
                        throw new Exception("Trouble serializing " + prop.Name + " on a " + obj_type.FullName, ex);
                    }
                }
            }
            builder.Append("}");
            return builder;
        }


        /// <summary>
        /// Returns milliseconds since the Unix epoch in UTC. Local times are relabelled
        /// Unspecified, so the wall-clock value is read as client-zone time rather than server
        /// time, and _client_timezone is fixed when the type loads. With a zone at UTC-5, an
        /// unspecified midnight of the epoch day maps to 05:00 UTC and gives 18000000.
        /// </summary>
        public static long GetJavascriptTicks(DateTime date)
        {
            if (date.Kind == DateTimeKind.Local)
                date = DateTime.SpecifyKind(date, DateTimeKind.Unspecified);

            DateTime utc_date = date;
            if (date.Kind != DateTimeKind.Utc)
            {
                try
                {
                    utc_date = TimeZoneInfo.ConvertTimeToUtc(date, _client_timezone);
                }
                catch (Exception)
                {
                    //In certain non-DST scenarios it will fail to convert to UTC 
                    //since the time is ambiguous.  Catch it and add the BaseUtcOffset 
                    //to the given time.
                    TimeSpan utcOffest = _client_timezone.BaseUtcOffset;
                    DateTime temp = date.AddHours(utcOffest.Hours);
                    utc_date = temp.AddMinutes(_client_timezone.BaseUtcOffset.Minutes);
                }
            }

            // Values already of Utc kind skip the conversion entirely.
            DateTime utc_d = date.Kind == DateTimeKind.Utc ? date : utc_date;
            long ticks = utc_d.Ticks;
            // Integer division drops sub-millisecond ticks, and times before the epoch give
            // negative values.
            return (ticks - epoch) / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Null counts as well, so one call covers both kinds of omitted value; a boxed Guid?
        /// arrives here as a Guid.
        /// </summary>
        private static bool IsNullGuid(object guid)
        {
            if (guid == null) return true;

            if ((guid is Guid || guid is Guid?))
            {
                Guid cast = (Guid)guid;
                if (cast == Guid.Empty) return true;
            }
            return false;
        }

        /// <summary>
        /// CRLF and CR become LF first, so each break ends up as exactly one two-character \n, and
        /// tabs become \t. For example, "a\r\nb" becomes a\nb with a literal backslash.
        /// </summary>
        public static string MakeCRLFAdjustments(string json)
        {
            json = json ?? "";
            json = json.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\\n").Replace("\t", "\\t");
            return json;
        }
    }
}

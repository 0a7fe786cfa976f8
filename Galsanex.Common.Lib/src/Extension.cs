using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Web.Security;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Ajax;
using System.Web;
using System.Collections;
using System.IO.Compression;
using System.Linq;
using System.Data;
using System.Transactions;

namespace Galsanex.Common.Lib
{
	public class HttpContextIsRequired : Exception
	{
		public HttpContextIsRequired() : base() { }
	}

	public static class Extension
	{
		/// <summary>
		/// Runs the action on the value and returns the same value, so a chain can go on.
		/// </summary>
		public static T Tap<T>(this T value, Action<T> action)
		{
			action(value);
			return value;
		}

		/// <summary>
		/// The name of the property a lambda reads: PropertyName((Task x) => x.Title) gives "Title".
		/// </summary>
		public static string PropertyName<T, TValue>(System.Linq.Expressions.Expression<Func<T, TValue>> Property)
		{
			var body = Property.Body is System.Linq.Expressions.UnaryExpression unary ? unary.Operand : Property.Body;
			return ((System.Linq.Expressions.MemberExpression)body).Member.Name;
		}

		/// <summary>
		/// Round a decimal value to the nearest currency value.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static decimal RoundForMoney(this decimal value) {
			// Banker's rounding applies at the midpoint: 2.345 gives 2.34 and 2.355 gives 2.36.
			return decimal.Round(value, 2, MidpointRounding.ToEven);
		}


		/// <summary>
		/// Gracefully wrap the substring function to accept strings of any length.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="start"></param>
		/// <param name="len"></param>
		/// <returns></returns>
		public static string SubstringForgiving(this string str, int start, int len) {
            // When start + len runs past the end, the rest of the string from start (from its
            // beginning for a negative start) is returned, or an empty string when start is at or
            // past the end.
            if ((object)str == null) return null;
            else if (str.Length < Math.Max(start, 0) + len) return start < str.Length ? str.Substring(Math.Max(start, 0)) : "";
            else return str.Substring(start, len);
		}

		/// <summary>
		/// Gracefully wrap the Convert.ToDateTime to accept empty strings.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static DateTime ToDateTime(this string str) {
			// An empty or null string gives DateTime.MinValue instead of an exception. Unparseable
			// text still throws a FormatException.
			if (string.IsNullOrEmpty(str)) return DateTime.MinValue;
			else return Convert.ToDateTime(str);
		}

		/// <summary>
		/// Gracefully wrap the Convert.ToDateTime to accept empty strings.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static DateTime? ToDateTimeNullable(this string str) {
			if (string.IsNullOrEmpty(str)) return null;
			else return Convert.ToDateTime(str);
		}

		/// <summary>
		/// Formats the specified DateTime in shortyear format.  If the DateTime
		/// is null, also return null
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static string ToShortDate(this DateTime? dt) {
			if (!dt.HasValue) return null;
			else return dt.Value.ToString("d");
		}
		/// <summary>
		/// This is a compatability layer for invoking methods via reflection, but providing a
		/// saner implementation for Exception Handling.  Without this technique, Exceptions thrown by
		/// invoked methods are always wrapped by TargetInvocationException, the inner exception
		/// of which must be extracted.  This eliminates that pattern, hence the term 'sensible'.
		/// </summary>
		/// <param name="Method"></param>
		/// <param name="TargetObject"></param>
		/// <param name="Parameters"></param>
		/// <returns></returns>
		public static object InvokeSensible(this MethodBase Method, object TargetObject, object[] Parameters) {
			try {
				// Rethrowing the inner exception removes the TargetInvocationException wrapper,
				// but its stack trace then begins here.
				return Method.Invoke(TargetObject, Parameters);
			} catch (TargetInvocationException ex) {
				throw ex.InnerException;
			}
		}
		/// <summary>
		/// Determines if a property has a particular attribute of a type.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="attribute_type"></param>
		/// <returns></returns>
		public static bool HasCustomAttribute(this PropertyInfo property, Type attribute_type)
		{
			// IsSubclassOf is false for System.Attribute itself, so passing typeof(Attribute)
			// throws.
			if (!attribute_type.IsSubclassOf(typeof(Attribute))) throw new Exception("The type provided must extend System.Attribute");

			var atts = System.Attribute.GetCustomAttributes(property, attribute_type, true);
			return atts.Length != 0;
		}


		/// <summary>
		/// Determines if a property has a particular attribute of a type.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="attribute_type"></param>
		/// <param name="Inherit"></param>
		/// <returns></returns>
		public static bool HasCustomAttribute(this PropertyInfo property, Type attribute_type, bool Inherit)
        {
            if (!attribute_type.IsSubclassOf(typeof(Attribute))) throw new Exception("The type provided must extend System.Attribute");

            var atts = System.Attribute.GetCustomAttributes(property, attribute_type, Inherit);
            return atts.Length!=0;
        }

		/// <summary>
		/// Determines if a type has a particular attribute type.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="attribute_type"></param>
		/// <returns></returns>
		public static bool HasCustomAttribute(this Type type, Type attribute_type) {
			if (!attribute_type.IsSubclassOf(typeof(Attribute))) throw new Exception("The type provided must extend System.Attribute");
			var attributes = type.GetCustomAttributes(attribute_type,true);
			return attributes.Length != 0;
		}
		/// <summary>
		/// Compares the type so that it may take into account Nullable<> types
		/// </summary>
		/// <param name="type"></param>
		/// <param name="other_type"></param>
		/// <returns></returns>
		public static bool CompareCheckNullable(this Type type, Type other_type) {
			// The Nullable test goes by name, so Nullable<int> matches int in either argument
			// order. A non-nullable type whose name contains "Nullable" and has no generic
			// arguments would throw at index 0.
			if (type == other_type) return true;
			else if (type.Name.Contains("Nullable") && type.GetGenericArguments()[0] == other_type) return true;
			else if (other_type.Name.Contains("Nullable") && other_type.GetGenericArguments()[0] == type) return true;
			else return false;
		}

		/// <summary>
		/// Finds all properties on a type that have a particular custom attribute.
		/// </summary>
		/// <param name="AttributeType">Must extend System.Attribute</param>
		/// <returns></returns>
		public static List<PropertyInfo> FindPropertiesWithAttribute(this Type type, Type AttributeType) {
			List<PropertyInfo> properties = new List<PropertyInfo>();

			foreach (PropertyInfo prop in type.GetProperties()) if (prop.HasCustomAttribute(AttributeType)) properties.Add(prop);

			return properties;
		}


		/// <summary>
		/// Determines if a type extends a particular interface.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="interface_type"></param>
		/// <returns></returns>
		/// <see cref="http://stackoverflow.com/questions/503263/how-to-determine-if-a-type-implements-an-interface-with-c-sharp-reflection"/>
		public static bool HasInterface(this Type type, Type interface_type)
		{
			if (type == null) return false;
			if (interface_type == null) return false;


			// The lookup is by interface name only, so an unrelated interface with the same name
			// in another namespace also counts as a match.
			var interface_ = type.GetInterface(interface_type.Name); //Only bets interface names...
			return interface_ != null;
		}

        public static string ToJSON(this Dictionary<string, object> dictionary) {
            string pair_format = @"{0}: {1}";
            bool first = true;
            string result = "";
            foreach (var key in dictionary.Keys) {
                if (first) first = false;
                else result += ", ";
                // Keys and values both pass through JsonSerializer.
                result += string.Format(pair_format, JsonSerializer.Serialize(key), JsonSerializer.Serialize(dictionary[key]));
            }
            return string.Format("{{ {0} }}", result);
        }

        public static void ApplyDictionary(this object thing, Dictionary<string, object> dict)
        {
            if (thing == null) return;
            if (dict == null) return;

            // For a ParameterDictionary target, tdict is assigned only when the type derives from
            // Dictionary<string, object>; otherwise the indexer call on tdict hits null.
            bool is_dict = (thing is Dictionary<string, object> || thing is ParameterDictionary);

            Dictionary<string, object> tdict = thing as Dictionary<string, object>;

            Type type = thing.GetType();

            foreach (string key in dict.Keys)
            {
                if (is_dict)
                {
                    tdict[key] = dict[key];
                }
                else
                {
                    // Property names are matched case-insensitively. Each value is coerced to the
                    // property's type, and read-only properties and unmatched keys are skipped.
                    PropertyInfo pi = type.GetProperties().Where(x => x.Name.ToLower() == key.ToLower()).FirstOrDefault();
                    if (pi != null)
                    {
                        if (pi.CanWrite)
                        {

                            object prop = dict[key];
                            object value = CoerceData.Coerce(pi.PropertyType, prop, key);
                            pi.SetValue(thing, value, null);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the certain keys from the dictionary that really should not
        /// be modified by applydictionary.  
        /// </summary>
        /// <param name="dict"></param>
        public static void RemoveModifiables(this Dictionary<string, object> dict) {
            // These audit fields are removed so that ApplyDictionary cannot overwrite them from
            // client input.
            if (dict.ContainsKey("Created")) dict.Remove("Created");
            if (dict.ContainsKey("CreatedBy")) dict.Remove("CreatedBy");
            if (dict.ContainsKey("Modified")) dict.Remove("Modified");
            if (dict.ContainsKey("ModifiedBy")) dict.Remove("ModifiedBy");
        }

        public static void AddSubscription<TVal>(this Dictionary<Int32, List<TVal>> Dictionary, Int32 Sub, TVal Item)
        {
            // The first item for a key creates that key's list, and later items are appended.
            if (!Dictionary.ContainsKey(Sub)) Dictionary[Sub] = new List<TVal> { Item };
            else Dictionary[Sub].Add(Item);
        }

        public static T GetValue<T>(this object the_thing, string property_name)
        {
            if (string.IsNullOrEmpty(property_name)) throw new Exception("The property name provided to GetValue is null or empty.");
			if (the_thing == null) return default(T);

            var type = the_thing.GetType();
            var property = type.GetProperty(property_name);
            if (property != null)
            {
                try
                {
                    // When the property type does not match T, the InvalidCastException is turned
                    // into a message that names both types.
                    return (T)property.GetValue(the_thing, null);
                }
                catch (Exception ex)
                {
                    if (typeof(T) != property.PropertyType) throw new Exception("GetValue was called on a property of type " + property.PropertyType.Name + " but the type expected was " + typeof(T).Name);
                    throw ex;
                }
            }
            else return default(T);
        }

        public static void SetValue<T>(this object the_thing, string property_name, T value)
        {
            if (string.IsNullOrEmpty(property_name)) throw new Exception("The property name provided to SetValue is null or empty.");
            if (the_thing == null) return;
            var type = the_thing.GetType();
            var property = type.GetProperty(property_name);
            if (property != null)
            {
                try
                {
                    // When T differs from the property type, a failed set raises a message naming
                    // both types; otherwise the original exception is rethrown.
                    property.SetValue(the_thing, value, null);
                }
                catch
                {
                    if (typeof(T) != property.PropertyType) throw new Exception("SetValue was called on property " + property.Name + " of type " + property.PropertyType.Name + " but the type expected was " + typeof(T).Name);
                    throw;
                }
            }
        }
        /// <summary>
        /// This function essentially clones an object, by making one object take on all shareable property values
        /// of the source object.
        /// </summary>
        /// <param name="thing">The thing which will take on property values of the source</param>
        /// <param name="source">The object with properties to become a part of the original thing</param>
        public static void CopyProperties(this object thing, object source)
        {
            CopyProperties(thing, source, false, true,false);
        }

        public static void CopyPropertiesIfNotExist(this object thing, object source)
        {
            CopyProperties(thing, source, false, true, true);
        }

		/// <summary>
		/// Makes the default initialized value of a Type
		/// </summary>
		/// <param name="type"></param>
		/// <returns>Null for reference types, and the primitive value for value types.</returns>
		/// <see cref="http://stackoverflow.com/questions/325933/determine-whether-a-type-is-simple-type/1159898"/>
		public static object GetDefault(this Type type)
		{
			//Value Types
			if (type.IsValueType)
			{
				// The MSDN documentation adduces that value types shall always have an empty 
				// constructor.  Therefore the following works.
				return Activator.CreateInstance(type);
			}

			// Reference Types
			return null;
		}

        /// <summary>
        /// Only properties whose type exactly matches and whose target can be written get copied,
        /// plus Guid to Guid?. Properties of LINQ-to-SQL entity or EntitySet type are skipped, so
        /// associations are never copied. A null source does nothing, and a null target throws.
        /// </summary>
        public static void CopyProperties(this object the_thing, object source, bool empty_guid_checking, bool trim_strings,bool IgnoreIfAlreadyExist)
        {
            if (source == null) return;

            var source_type = source.GetType();
            var thing_type = the_thing.GetType();

            
            //Iterate over all of the source's properties
            foreach (PropertyInfo pi in source_type.GetProperties())
            {

                //Don't ever do anything with properties that extend EntitySet.
                Type property_type = pi.PropertyType;
                if (property_type.HasCustomAttribute(typeof(TableAttribute)) ||
                    property_type.Name.Contains("EntitySet"))
                {
                    continue;
                }



                //Look in the "Thing" for a corresponding Property.
                PropertyInfo match = thing_type.GetProperty(pi.Name);
                if ((match != null) && (((match.PropertyType==pi.PropertyType) && match.CanWrite) ||
					(pi.PropertyType == typeof(Guid) && match.PropertyType == typeof(Guid?))))
                {
                    //Copy the property
                    object value= pi.GetValue(source, null);

                    if (empty_guid_checking)
                    {
                        // With empty_guid_checking on, an empty Guid into a Guid property throws,
                        // while an empty Guid into a Guid? property is stored as null.
                        if (match.PropertyType == typeof(Guid))
                        {
                            Guid v = (Guid)value;
                            if (v == Guid.Empty)
                                throw new EmptyGuidsAreNotAllowed(thing_type.Name, pi.Name);
                        }
                        else if (match.PropertyType == typeof(Guid?))
                        {
                            Guid? v = (Guid?)value;
                            if (v.HasValue)
                                if (v.Value == Guid.Empty)
                                value = null;
                        }

                    }
                    // Only non-empty strings are trimmed, so null stays null.
                    if (trim_strings)
                    {
                        var str = value as string;
                        if (value is string && !string.IsNullOrEmpty(str))
                        {
                            value = str.Trim();
                        }
                    }

                    // With IgnoreIfAlreadyExist set, a target value is kept when it is a non-empty
                    // string, a non-empty Guid, or any other non-null value. Only null,
                    // empty-string and empty-Guid targets are overwritten.
                    if (IgnoreIfAlreadyExist)
                    {
                        var existing = match.GetValue(the_thing,null);
                        if (existing != null)
                        {
                            if (existing is String)
                            {
                                if (existing.ToString() != "")
                                {
                                    continue; //don't set this one.
                                }
                            }
                            else if (existing is Guid)
                            {
                                if (new Guid(existing.ToString()) != Guid.Empty)
                                {
                                    continue; //don't set this one.
                                }
                            }
                            else
                            {
                                continue;//don't set this one since it is not even a valid type for a databinder property...
                            }
                        }
                    }

                    match.SetValue(the_thing, value, null);
                    
                }
            }
        }

        public static int GetCount(this System.Collections.IEnumerable list)
        {
            // A collection with an int Count property answers directly. IPagedResult is tried only
            // when there is no Count property at all. Anything else returns 0.
            var prop = list.GetType().GetProperty("Count");
            if (prop != null) {
                if (prop.PropertyType==typeof(int)) {
                    return (int)prop.GetValue(list, null);
                }
            } else {
                IPagedResult p = list as IPagedResult;
                if (p != null) return p.GetCount();
            }
            return 0;
        }

        /// <summary>
        /// Gets a fully-qualified name from the specified type.  Usually, the AssemblyQualifiedName is 
        /// exactly what you want, but in some cases, the data is also qualified.  This extension
        /// removes the extra crud on the end so that the type is safe for use in ReflectionHelper.GetType.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetFullName(this Type type) {
            if (type == null) return null;

            var full_name= type.AssemblyQualifiedName;
            // Everything from ", Version" on (version, culture, public key token) is cut off. This
            // leaves "Type, Assembly" so the name still resolves across assembly versions.
            var version_index = full_name.LastIndexOf(", Version");
            if (version_index > -1) full_name = full_name.Substring(0, version_index);
            return full_name;
			
        }

        /// <summary>
        /// Insert an item at the specified location in the list based on a Predicate Lambda expression.
        /// </summary>
        /// <typeparam name="T">The type of list</typeparam>
        /// <param name="list"></param>
        /// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
        /// <param name="item">The item being added</param>
        /// <returns></returns>
        public static List<T> InsertBefore<T>(this List<T> list, Func<T, bool> compare, T item) {
            if (list == null) return list;
            // Only the first match is used. When nothing matches, the list is returned unchanged.
            var index = list.GetIndexBy(compare);
            if (index.HasValue) {
                list.Insert(index.Value, item);
			};
			
            return list;
        }
		/// <summary>
		/// Insert an item at the specified location in the list based on a Predicate Lambda expression.
		/// </summary>
		/// <typeparam name="T">The type of list</typeparam>
		/// <param name="list"></param>
		/// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
		/// <param name="item">The item being added</param>
		/// <returns></returns>
		public static List<T> InsertAfter<T>(this List<T> list, Func<T, bool> compare, T item) {
			if (list == null) return list;
            var index = list.GetIndexBy(compare);
			if (index.HasValue) {
                // When the match is the last element the item is appended, and Insert at Count
                // would do the same.
                if(index == list.Count-1) list.Add(item);
                else list.Insert(index.Value + 1, item);
			};
			return list;

		}

		/// <summary>
		/// Insert an item at the specified location in the list based on an int..
		/// </summary>
		/// <typeparam name="T">The type of list</typeparam>
		/// <param name="list"></param>
		/// <param name="at">The position at which the item is inserted</param>
		/// <param name="item">The item being added</param>
		/// <returns></returns>
		public static List<T> InsertAt<T>(this List<T> list, int at, T item) {
			if (list == null) return list;
			list.Insert(at, item);
			return list;
		}

		/// <summary>The property read from obj, or the property type's default when obj is null.</summary>
		public static TResult IfNotNullGetProperty<T, TResult>(this T obj, Func<T, TResult> property) where T : class {
			return obj == null ? default(TResult) : property(obj);
		}




        /// <summary>
        /// Gets the index of the itemin a list that matches the comparison lambdaexpression.
        /// </summary>
        /// <typeparam name="T">The type of list being searched</typeparam>
        /// <param name="list"></param>
        /// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
        /// <returns></returns>
        public static int? GetIndexBy<T>(this List<T> list, Func<T, bool> compare) {
			if (list == null) return null;
			int i = 0;
			foreach (var item in list) {
				if (compare.Invoke(item)) return i;
				i++;
			}
			return null;
		}

        /// <summary>
        /// Replaces an item in the list based on a Predicate Lamba expression.
        /// </summary>
        /// <typeparam name="T">The type of list</typeparam>
        /// <param name="list"></param>
        /// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
        /// <param name="replace">The replacement item.</param>
        /// <returns></returns>
        public static List<T> ReplaceBy<T>(this List<T> list, Func<T, bool> compare, T replace) {
			if (list == null) return list;
			// The loop runs from the end, so the insertion at i and the removal at i + 1 do not
			// shift indexes not yet visited. Every match is replaced.
			for (int i = list.Count - 1; i >= 0; i--) {
				if (compare.Invoke(list[i])) {
					InsertAt(list, i, replace);
					list.RemoveAt(i + 1);
				}
			}
			return list;
		}

        /// <summary>
        /// Changes an item in the list based on a Predicate and a lambda that mutates an item.
        /// </summary>
        /// <typeparam name="T">The type of list</typeparam>
        /// <param name="list"></param>
        /// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
		/// <param name="change">the delegate that mutates the 'at' item.</param>
        /// <returns></returns>
        public static List<T> ChangeBy<T>(this List<T> list, Func<T, bool> compare, Func<T, T> change) {
			if (list == null) return list;
			foreach (var item in list) {
                // The result of change is thrown away, so this only has an effect when change
                // mutates a reference-type item in place.
                if (compare.Invoke(item)) change.Invoke(item);
			}
			return list;
		}

        /// <summary>
        /// Removes an item in the list based on a Predicate Lambda expression.
        /// </summary>
        /// <typeparam name="T">The type of list</typeparam>
        /// <param name="list"></param>
        /// <param name="compare">The Lambda expression for comparing the beginning point from.</param>
        /// <returns></returns>
        public static List<T> RemoveBy<T>(this List<T> list, Func<T, bool> compare) {
			if (list == null) return list;
			// Removal runs backwards so that indexes still to be checked stay valid.
			for (int i = list.Count - 1; i >= 0; i--) {
				if (compare.Invoke(list[i])) list.RemoveAt(i);
			}
			return list;
		}

		/// <summary>
		/// Swaps two items in the list based on Predicate Lambda expressions.
		/// </summary>
		/// <typeparam name="T">The type of list</typeparam>
		/// <param name="list"></param>
		/// <param name="first">Find one to swap with 'second'</param>
		/// <param name="second">Finds the second to be replaced by 'first'</param>
		/// <returns></returns>
		public static List<T> Swap<T>(this List<T> list, Func<T, bool> first, Func<T, bool> second) {
			if (list == null) return list;

			int? first_at = null;
			// Both searches run from the end and take the last match. When either has no match the
			// list is left unchanged; when both match the same element nothing moves.
			for (int i = list.Count - 1; i >= 0; i--) {
				if (first.Invoke(list[i])) {
					first_at = i;
					break;
				}
			}
			int? second_at = null;
			for (int i = list.Count - 1; i >= 0; i--) {
				if (second.Invoke(list[i])) {
					second_at = i;
					break;
				}
			}
			if (first_at == null || second_at == null) return list;
			var temp = list[second_at.Value];
			list[second_at.Value] = list[first_at.Value];
			list[first_at.Value] = temp;
			return list;
		}

		/// <summary>
		///  Returns this list plus the supplied item.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		public static List<T> AddTo<T>(this List<T> list, T t) {
			if (list == null) return list;
			list.Add(t);
			return list;
		}

		/// <summary>
		/// Returns this list plus the supplied list.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		public static List<T> AddTo<T>(this List<T> list, List<T> t) {
			if (list == null) return list;
			list.AddRange(t);
			return list;
		}

		/// <summary>
		/// Returns this list plus the supplied items, in order.
		/// </summary>
		public static List<T> AddTo<T>(this List<T> list, params T[] items) {
			if (list == null) return list;
			list.AddRange(items);
			return list;
		}


        public static Dictionary<String, Object> AsDictionary(this object obj)
        {
            return AsDictionary(obj, false);
        }
        public static Dictionary<String, Object> AsDictionary(this object obj, Boolean no_objects)
        {
            Dictionary<String, Object> dictionary = new Dictionary<string, object>();
            // A Dictionary<string, object> input is returned as the same instance, not a copy. A
            // null obj throws at GetType.
            if (obj is Dictionary<String, Object>) dictionary = (Dictionary<String, Object>)obj;
            else
            {

                //Use reflection to get properties
                var type = obj.GetType();

                var properties = type.GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    if (!pi.HasCustomAttribute(typeof(System.Data.Linq.Mapping.TableAttribute)) &&
                        !pi.HasCustomAttribute(typeof(XmlIgnoreAttribute)))
                    {
                        var value = pi.GetValue(obj, null);


                        //If the value is a list, copy it directly.
                        System.Collections.IList list = value as System.Collections.IList;
                        var gen_types = list != null ? list.GetType().GetGenericArguments() : null;
                        // Lists are copied only for generic lists when no_objects is false.
                        // Primitive lists are stored as the same instance, string lists are
                        // copied, and other lists are converted item by item. With no_objects set,
                        // list properties are dropped unless their type is in _more_types.
                        if (!no_objects && list != null && gen_types != null && gen_types.Length != 0)
                        {

                            if (gen_types[0].IsPrimitive)
                            {

                                dictionary[pi.Name] = list;
                            }
                            else
                            {
                                if (gen_types[0] == typeof(String))
                                {
                                    var prop_list = new List<String>();
                                    foreach (var item in list) prop_list.Add(item as String);
                                    dictionary[pi.Name] = prop_list;
                                }
                                else
                                {
                                    var prop_list = new List<Dictionary<String, Object>>();
                                    foreach (var item in list) prop_list.Add(item.AsDictionary());
                                    dictionary[pi.Name] = prop_list;
                                }

                            }

                        }
                        else
                        {
                            //Many of the items in our businessobjects are really extraneous descriptive information that cannot
                            //be inserted or updatd to a database.  As such, other types are not copied.
                            var is_nullable = pi.PropertyType.IsGenericType && pi.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
                            // Only nullable, primitive and _more_types values are stored, plus the
                            // dictionary types below. Other reference properties are left out.
                            if (is_nullable || pi.PropertyType.IsPrimitive || _more_types.Contains(pi.PropertyType))
                            {
                                //This is a value type or string, which we can copy directly.
                                dictionary[pi.Name] = value;
                            }
                            else if (pi.PropertyType == typeof(ParameterDictionary) || pi.PropertyType == typeof(Dictionary<String, Object>))
                            {
                                //This is a lookup type, we can copy directly.
                                dictionary[pi.Name] = value;
                            }
                        }
                    }
                }
            }
            return dictionary;
            
        }
        public static string ExportToCSV(this List<Dictionary<string, object>> square) {

            var squar = square.ToArray();
            int highest = 0;
            // Every row is sized to the widest dictionary. Header and values follow each
            // dictionary's own key order, so the columns line up only when all rows share the same
            // keys in the same order.
            foreach (var item in squar) if (item.Count > highest) highest = item.Count;
            string[][] array = new string[square.Count + 1][];

            int current = -1;

            foreach (var item in square) {
                string[] row2 = new string[highest];
                int j = 0;
                // The header is taken from the first row's keys alone, and that row is then also
                // written as data, so the array holds Count + 1 rows.
                if (current == -1) {
                    //Add header
                    foreach (var key in item.Keys) {
                        row2[j] = key;
                        j++;
                    }
                    array[0] = row2;
                    current = 0;
                    j = 0;
                    row2 = new string[highest];
                }

                foreach (var key in item.Keys) {
                    // Null becomes an empty cell. Other values use ToString in the current
                    // culture.
                    var thing = item[key]; row2[j] = thing == null ? "" : thing.ToString();
                    j++;
                }
                array[current + 1] = row2;
                current++;
            }
            string csv = CSV.MakePage(array);
            return csv;
            
        }


		public static Exception GetActualException(this Exception ex) { 
			var actual = ex;
			while (actual.InnerException != null) actual = actual.InnerException;
			return actual;

		}
		public static MethodInfo GetMethodFlat(this Type Type, String MethodName) { 
			var method = Type.GetMethod(MethodName);
			if (method==null) {
				// The second lookup adds public static members inherited from base types, which
				// the plain lookup misses. The plain GetMethod still throws when an overload makes
				// the name ambiguous.
				method = Type.GetMethod(MethodName,BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			}
			return method;
		}

		public static MethodInfo GetMethodFlat(this Type Type, String MethodName, Type[] Types) { 
			// Types are used only in the fallback lookup. A public method found by name alone is
			// returned even when its parameters differ from Types.
			var method = Type.GetMethod(MethodName);
			if (method==null) {
				method = Type.GetMethod(MethodName,BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy,null,Types,null);
			}
			return method;
		}
		
		/// <summary>
		///  Ensure that a date is normalized to the beginning of the day
		///  This is useful for making sure that a DateTime that is a fiter is not going to drop records by
		///  not matching
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static DateTime MakeStartDate(this DateTime dt) { 
			return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
		}
		/// <summary>
		///  Ensure that a date is normalized to the end of the day
		///  This is useful for making sure that a DateTime that is a fiter is not going to drop records by
		///  not matching
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static DateTime MakeEndDate(this DateTime dt) { 
			// The time is set to 23:59:59 with zero milliseconds, so records later in that final
			// second are not matched.
			return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);
		}
       
		/// <summary>
		/// These are the extra property types AsDictionary copies as plain values. Binary is the
		/// LINQ to SQL byte wrapper.
		/// </summary>
		private static Type[] _more_types= new Type[]{ typeof(DateTime), typeof(DateTime?), typeof(Guid), typeof(Guid?), typeof(String), typeof(Decimal), typeof(decimal?), typeof(int), typeof(int?), typeof(Binary)};
		public static string ToProperString(this DateTime dt) { 
			return string.Format("{0:yyyy-MM-dd}",dt);
		}
		public static string ToProperStringFull(this DateTime dt)
		{
			return string.Format("{0:s}", dt);
		}

		public static string ToProperString(this DateTime? dt) { 
			if (!dt.HasValue) return null;
			return string.Format("{0:yyyy-MM-dd}",dt);
		}
		public static string ToProperStringFull(this DateTime? dt)
		{
			if (!dt.HasValue) return null;
			return string.Format("{0:s}", dt);
		}
		public static string ToMoneyString(this decimal? num) { 
			if (!num.HasValue) return null;
			// The currency symbol and separators follow the current culture.
			return string.Format("{0:C2}",num);
		}
		public static string ToMoneyString(this decimal num) { 
			return string.Format("{0:C2}",num);
		}
        public static void SetOriginCode(this HttpContext Context, String OriginCode)
        {
            // HttpContext.Current is checked, but the value is stored on the Context argument, so
            // a null Context throws. An empty code is ignored.
            if (System.Web.HttpContext.Current != null && !string.IsNullOrEmpty(OriginCode)) Context.Items["OriginCode"] = OriginCode;
        }

        public static String GetOriginCode(this HttpContext Context)
        {
            // A missing item is returned as an empty string, because Convert.ToString turns null
            // into "".
            if (System.Web.HttpContext.Current != null) return Convert.ToString(Context.Items["OriginCode"]);
            else return null;
        }
    }
}

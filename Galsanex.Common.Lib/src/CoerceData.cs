/*
 * Converts a loosely typed input into a requested target type for a named property. The input may
 * be a string from a request, a DBNull from a reader, or arrays and dictionaries from deserialized
 * data. Coerce checks special cases in a fixed order: null-like inputs, values already of the
 * target type, Guid, enum, DateTime, bool?, nullable numbers, ParameterDictionary and list shapes.
 * Only then does it fall back to Convert.ChangeType. List targets recurse into Coerce for each
 * element. Failures other than overflow get one retry as a dictionary-to-object mapping before
 * being reported as UnableToCoerceData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Common.Lib
{
    public static class CoerceData
    {
        public static readonly Type[] ConvertTypes = new Type[] 
        {
           typeof(Object),typeof(DBNull),typeof(Boolean),typeof(Char),
           typeof(SByte),typeof(Byte),typeof(Int16),typeof(UInt16),
           typeof(Int32),typeof(UInt32),typeof(Int64),typeof(UInt64),
           typeof(Single),typeof(Double),typeof(Decimal),typeof(DateTime),
           typeof(String)
        };

        /// <summary>
        /// PropertyName only feeds the error report and is passed unchanged into the recursive
        /// calls for list elements.
        /// </summary>
        public static object Coerce(System.Type ToType, object from, string PropertyName)
        {
            try
            {
                // The literal text "null" and DBNull are both treated as null, so they reach the
                // default-value branch below.
                if (from is string && (string)from == "null") from = null;
                if (from is DBNull) from = null;
                // A value that already is of the target type (a ParameterDictionary for a
                // Dictionary<string, object>) goes through as it is.
                if (from != null && !(from is string) && ToType.IsInstanceOfType(from)) return from;
                // An empty string counts as null for every target but string, so "" gives 0 for
                // int and null for int?, while "" to string stays "".
                if (ToType != typeof(string) && from != null && from.GetType() == typeof(string) && (string)from == "") from = null;
                
                if (from == null)
                {
                    // Value types get their default, such as 0, false, DateTime.MinValue or
                    // Guid.Empty; Nullable targets are value types too, and come back as null
                    // because a default Nullable boxes to null.
                    if (ToType.IsPrimitive || ToType.IsValueType) return Activator.CreateInstance(ToType);

                    return null;
                }
                Type type = from.GetType();
                
                // Any input that is not a Guid is cast to string and parsed; a non-string input or
                // malformed text throws, and the catch below turns that into UnableToCoerceData.
                if (ToType == typeof(Guid) || ToType == typeof(Guid?))
                {
                    if (from.GetType() == typeof(Guid)) return from;
                    if (ToType == typeof(Guid)) return new Guid((String)from);
                    else return new Guid((string)from);
                }
                // Enum.Parse works on the text form, so both 2 and "Active" are accepted; a name
                // the enum lacks throws ArgumentException, which ends as UnableToCoerceData.
                if (ToType.IsEnum && (type == typeof(Int32) || type == typeof(string) ))
                {
                    return Enum.Parse(ToType, from.ToString());
                }
                if (ToType == typeof(DateTime) || ToType == typeof(DateTime?))
                {
                    if (type == ToType) return from;
                    if (type == typeof(DateTime) || type == typeof(DateTime?)) return from;

                    // The cast assumes a string here; any other non-DateTime input throws
                    // InvalidCastException, which is handled in the catch below.
                    string value = (string)from;
                    if (value != null)
                    {
                        // Trims a trailing "(...)" part, as in JavaScript date strings, and the
                        // ".000" of a ".000Z" suffix before parsing.
                        int index = value.IndexOf('(');
                        if (index >= 0) value = value.Substring(0, index);
                        if (value.EndsWith(".000Z")) value = value.Substring(0, value.Length - 5) + "Z";
                        try
                        {
                            // Text that DateTime.Parse cannot read yields DateTime.MinValue rather
                            // than an error, also for a DateTime? target.
                            return DateTime.Parse(value);
                        }
                        catch
                        {
                            return DateTime.MinValue;
                        }
                    }
                    
                }

                // Accepts a bool, or text that Convert.ToBoolean reads as "true" or "false" in any
                // case; text such as "1" throws FormatException and ends as UnableToCoerceData.
                if (ToType == typeof(bool?) && from != null)
                {
                    if (type == typeof(bool))
                    {
                        return (bool)from;
                    }
                    if (from is string)
                    {
                        return Convert.ToBoolean((string)from);
                    }
                    
                }

                // Nullable int, decimal, double and float targets are swapped for their underlying
                // type, so the Convert.ChangeType call at the end can produce them.
                if (ToType == typeof(Nullable<Int32>))
                {
                    ToType = typeof(Int32);
                    if (from == null || type == typeof(System.DBNull)) return null;
                }

                if (ToType == typeof(Nullable<Decimal>))
                {
                    ToType = typeof(Decimal);
                    if (from == null || type == typeof(System.DBNull)) return null;
                }

                if (ToType == typeof(Nullable<Double>))
                {
                    ToType = typeof(Double);
                    if (from == null || type == typeof(System.DBNull)) return null;
                }

                if (ToType == typeof(Nullable<float>))
                {
                    ToType = typeof(float);
                    if (from == null || type == typeof(System.DBNull)) return null;
                }

                // A plain Dictionary<string, object> is wrapped in a new ParameterDictionary.
                if (ToType == typeof(ParameterDictionary) && (from is Dictionary<String,object>))
                {
                    return new ParameterDictionary(from as Dictionary<String, object>);
                }
                // Each element of an object array becomes a ParameterDictionary; elements that are
                // not already dictionaries are first turned into one by Extension.AsDictionary.
                if (ToType == typeof(List<ParameterDictionary>) && (from is object[]))
                {
                    var items_ = from as object[];
                    var new_list = new List<ParameterDictionary>();
                    foreach (var item in items_)
                    {
                        var d = item as Dictionary<String, object>;
                        if (d == null)
                            d = Extension.AsDictionary(item);

                        new_list.Add(new ParameterDictionary(d));
                    }
                    return new_list;
                }

                // An ArrayList aimed at object[] is copied element by element into a new array.
                if (from is ArrayList && ToType == typeof(object[]))
                {
                    var result = new List<object>();
                    foreach (var item in from as ArrayList)
                        result.Add(item);
                    return result.ToArray();
                }

                // The List<T> is created by reflection and filled element by element according to
                // T. Strings are kept as they are, strings are parsed for Guid elements, and
                // primitives, decimal, DateTime, Guid and nullables recurse into Coerce. Any other
                // type is built with its parameterless constructor and filled by ApplyDictionary
                // or CopyProperties.
                if ((from is object[] || from is ArrayList) && ToType.IsGenericType && ToType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type innerType = ToType.GetGenericArguments()[0];
                    IList result = Activator.CreateInstance(ToType) as IList;
                    object[] o = (from as object[]);
                    ArrayList a = (from as ArrayList);
                    // The branch condition guarantees that exactly one of o and a is non-null.
                    IEnumerable r = o ?? (IEnumerable)a;

                    foreach (var item in r)
                    {
                        if (innerType == typeof(string) && item is string)
                        {
                            result.Add(item as String);
                        }
                        else if ((innerType == typeof(Guid) || innerType == typeof(Guid?)) && item is string)
                        {
                            result.Add(new Guid(item as String));
                        }
                        else if (innerType.IsPrimitive || innerType == typeof(Decimal) || innerType == typeof(DateTime) || innerType == typeof(Guid) || Nullable.GetUnderlyingType(innerType) != null)
                        {
                            result.Add(Coerce(innerType, item, PropertyName));
                        }
                        else
                        {
                            // An element type without a parameterless constructor throws here;
                            // because the target is generic, the catch then reports
                            // UnableToCoerceData.
                            var e = Activator.CreateInstance(innerType);
                            if (item is Dictionary<string, Object>)
                            {
                                var di = item as Dictionary<String, Object>;
                                e.ApplyDictionary(di);
                            }
                            else
                            {
                                e.CopyProperties(item);
                            }
                            result.Add(e);
                        }
                    }
                    return result;
                }
                // A type name that Type.GetType cannot resolve gives null, not an error.
                if (ToType == typeof(System.Type) && from is string)
                    return Type.GetType(from as String);
                // A time field's text ("15:00") goes to an int time as its military number (1500).
                if (ToType == typeof(Int32) && from is string && System.Text.RegularExpressions.Regex.IsMatch((string)from, @"^\d{1,2}:\d{2}$"))
                    from = ((string)from).Replace(":", "");
                // Covers the IConvertible cases: "42" to int, a double to decimal, or "1500" from
                // the time rule above to 1500; anything it cannot convert throws into the catch.
                return Convert.ChangeType(from, ToType);
            }
            catch (OverflowException)
            {
                // Overflow, such as "99999999999" to Int32, reaches the caller as a plain
                // Exception with a user-facing message instead of UnableToCoerceData.
                throw new Exception("Whoa!!  That number is too large; try a smaller one.");
            }
            catch (Exception)
            {
                // Second chance: a Dictionary<string, object> headed for a non-generic reference
                // type becomes a new instance filled by ApplyDictionary; an object[] target gets
                // an empty array, and a string target gets null.
                if (from != null)
                {
                    Type t = from.GetType();
                    Dictionary<String, object> from2 = from as Dictionary<String, object>;
                    if (from2 != null && (!ToType.IsValueType && !ToType.IsGenericType))
                    {
                        if (ToType == typeof(object[])) return new object[] { };
                        if (ToType == typeof(string)) return null;
                        var item = Activator.CreateInstance(ToType);
                        item.ApplyDictionary(from2);
                        return item;
                    }
                }

                // When the input was null, the report gives typeof(object) as the source type.
                throw new UnableToCoerceData(PropertyName,from == null ? typeof(object): from.GetType(), ToType, from);
            }
        }
    }

}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Data;
using System.Reflection;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Lib
{
	/// <summary>
	/// A simple dictionary for holding parameters.  We can create a strongly-typed object version
	/// as needed.
	/// </summary>
	public class ParameterDictionary : Dictionary<string, object>
	{
		/// <summary>
		/// The object this dictionary was based on, if any.
		/// </summary>
		[NonSerialized]
		public object BasedOn = null;

		/// <summary>
		/// Ctor
		/// </summary>
		public ParameterDictionary() : base() { }

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="key">The key of the parameter.</param>
		/// <param name="value">The value of the parameter.</param>
		public ParameterDictionary(string key, object value)
			: base()
		{
			// Uses the indexer rather than Add, so a null key throws but the value may be null.
			this[key] = value;
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="dictionary">The dictionary to create a parametrdictionary from</param>
		public ParameterDictionary(Dictionary<string, object> dictionary) 
			: base()
		{
			if (dictionary != null)
			{
				// Add is used, so this copy starts empty and duplicate keys cannot occur; a null
				// dictionary leaves it empty.
				foreach (string key in dictionary.Keys) Add(key, dictionary[key]);
			}
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="fields">Assume multiples of two strings where
		/// param1 is the name of the first property, param2 is the value
		/// of the first property, param3 is the name of the second prop,
		/// param4 is the value of the second prop, etc.</param>
		public ParameterDictionary(params string[] fields) 
			: base()
		{
			if (fields == null) return;
			// Pairs are name then value, so an odd count would leave a name with no value; for
			// example 5 strings throw while 4 give two entries.
			if (fields.Length % 2 != 0) throw new Exception("The ParameterDictionary constructor was called with an odd number of strings, please fix this!");

			for (int i = 0; i < fields.Length; i += 2)
			{
				// The indexer is used, so a repeated name keeps the value of its last pair, e.g.
				// ("a","1","a","2") stores a = "2".
				this[fields[i]] = fields[i+1];
			}
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="obj">The object to use as an asource for keys</param>
		public ParameterDictionary(object obj) : base()
		{
			if (obj == null) return;
			// A ParameterDictionary is also a Dictionary<string, object>, so it is tested first;
			// both branches copy the keys the same way.
			if (obj is ParameterDictionary)
			{
				ParameterDictionary dict = obj as ParameterDictionary;
				foreach (string key in dict.Keys) Add(key, dict[key]);
			}
			else if (obj is Dictionary<string, object>)
			{
				Dictionary<string, object> dict = obj as Dictionary<string, object>;
				foreach (string key in dict.Keys) Add(key, dict[key]);
			}
			else
			{
				// Any other object is turned into name/value pairs by Extension.AsDictionary
				// before copying.
				Dictionary<string, object> dict = Extension.AsDictionary(obj);
				foreach (string key in dict.Keys) Add(key, dict[key]);
			}
		}

		#region Commonly Known Keys

		/// <summary>
		/// Name of the parameter for query modifiers.
		/// </summary>
		public const string _query_modifier_key = "___QUERYMODIFIERS";

		public static string QueryModifiersParameterName
		{
			get { return _query_modifier_key; }
		}

		/// <summary>
		/// Adds query modifiers to this dictionary using the hard-coded name for qm'ers.
		/// </summary>
		/// <param name="qm">The data to add.</param>
		public void AddQueryModifiers(QueryModifier qm)
		{
			this[_query_modifier_key] = qm;
		}

		/// <summary>
		/// Gets the QM using the hard-coded name, or returns null.
		/// </summary>
		/// <returns>A QM or null</returns>
		public QueryModifier GetQueryModifiers()
		{
			// The cast throws if something other than a QueryModifier was stored under this key.
			return ContainsKey(_query_modifier_key) ? (QueryModifier) this[_query_modifier_key] : null;
		}

		/// <summary>
		/// Ensures that no QMs are present.
		/// </summary>
		public void RemoveQueryModifiers()
		{
			if (ContainsKey(_query_modifier_key)) Remove(_query_modifier_key);
		}

		/// <summary>
		/// Name of the parameter that holds the file that was uploaded.
		/// </summary>
		public const string FilesKey = "___POSTEDFILES";

		/// <summary>
		/// Extra data store in this dictionary when there are files uploaded.
		/// </summary>
		public bool ContainsFileUploads
		{
			// Only a single HttpPostedFile counts here; a whole HttpFileCollection stored under
			// FilesKey reports false.
			get { return this.ContainsKey(FilesKey) && this[FilesKey] is HttpPostedFile; }
		}

		#endregion Commonly Known Keys

		#region Copy/Remove

		/// <summary>
		/// Copies from the source to this dictionary.  If the property names are present, only
		/// those are copied although null values will be copied in null.
		/// </summary>
		/// <param name="Source">The things to copy from</param>
		/// <param name="PropertyNames">The names of the properties to copy</param>
		/// <returns>This dctionary after the copy</returns>
		public ParameterDictionary CopyFrom(ParameterDictionary Source, params string[] PropertyNames)
		{
			if (PropertyNames == null || PropertyNames.Length == 0)
			{
				// With no names given every key is copied, overwriting keys already present here.
				foreach (string key in Source.Keys) this[key] = Source[key];
			}
			else
			{
				// Named keys missing from the source are skipped, so this dictionary keeps its own
				// value for them.
				foreach (string s in PropertyNames) if (Source.ContainsKey(s)) this[s] = Source[s];
			}
			return this;
		}

		/// <summary>
		/// Removes a set of properties if they exist.
		/// </summary>
		/// <param name="PropertyNames">The names of the properties</param>
		/// <returns>This</returns>
		public ParameterDictionary RemoveIf(IEnumerable<string> PropertyNames)
		{
			foreach (string key in PropertyNames)
			{
				if (ContainsKey(key)) Remove(key);
			}
			return this;
		}

		#endregion Copy/Remove

		#region Upload Support

		/// <summary>
		/// Creates a FilesKey param with the first file in the array.  Note that this only returns the first
		/// element, so future calls via CA will override the 1..N elements.  this really only supports
		/// one file upload at a time.
		/// </summary>
		/// <param name="file"></param>
		public void AddPostedFiles(HttpFileCollection file)
		{
			// Only the first file is kept, and an empty or null collection leaves any earlier
			// entry untouched.
			if (file != null && file.Count > 0) this[FilesKey] = file[0];
		}

		/// <summary>
		/// Gets the posted file if present, or null.
		/// </summary>
		/// <returns>A file or NULL.</returns>
		public HttpPostedFile GetPostedFile()
		{
			if (this.ContainsKey(FilesKey))
			{
				// FilesKey may hold either a collection or a single file, so both are tried in
				// turn.
				HttpFileCollection col = this[FilesKey] as HttpFileCollection;
				if (col != null)
				{
					if (col.Count > 0)
					{
						return col[0];
					}
				}
				HttpPostedFile file = this[FilesKey] as HttpPostedFile;
				if (file != null)
				{
					return file;
				}
			}
			else
			{
				// Without FilesKey the first HttpPostedFile found under any key is returned, in
				// dictionary enumeration order.
				foreach (string key in this.Keys) if (this[key] is HttpPostedFile) return this[key] as HttpPostedFile;
			}
			return null;
		}

		#endregion Upload Support

		/// <summary>
		/// Create a new, lower-cased version of a ParameterDictionary. No deep copy is made, only
		/// the keys in the collection are changed.
		/// </summary>
		/// <param name="dict">The dictionary to use.</param>
		/// <returns>A new dictionary with all lower-cased keys.</returns>
		public static ParameterDictionary ToLowerCase(ParameterDictionary dict)
		{
			ParameterDictionary toret = new ParameterDictionary();
			// Keys that differ only in case collapse to one, and the value enumerated last wins,
			// e.g. "Id" and "ID" both become "id".
			foreach (string key in dict.Keys) toret[key.ToLower()] = dict[key];
			return toret;
		}

		/// <summary>
		/// Returns an item or return what's passed in.
		/// </summary>
		/// <typeparam name="T">The type of the item</typeparam>
		/// <param name="key">The key to a requested item.</param>
		/// <param name="or_value">The value to return if the item is not present</param>
		/// <returns>An item or a value.</returns>
		public T GetValueOr<T>(string key, T or_value = default(T))
		{
			if (ContainsKey(key))
			{
				// A stored null returns default(T), not or_value; or_value is used only when the
				// key is absent.
				if (this[key] == null) return default(T);
				else if (this[key].GetType() == typeof(T)) return (T)this[key];
				else
				{
					// Values of another type are converted with CoerceData; any exception from
					// that conversion reaches the caller.
					return (T)CoerceData.Coerce(typeof(T), this[key], key);
				}
			}
			else return or_value;
		}

		/// <summary>
		/// Treats the stored value as a list, an array, a thingie or a null thingie and returns
		/// a casted list.
		/// </summary>
		/// <typeparam name="T">The list type</typeparam>
		/// <param name="key">The key to the value. If not present.</param>
		/// <returns>A list if the key exists, null otherwise</returns>
		public List<T> GetValueAsListOrNull<T>(string key)
			where T : class
		{
			if (ContainsKey(key))
			{
				try
				{ // is it a list?
					// Each shape is tried in order: List<T>, T[], ArrayList, then a single T. A
					// failed coercion is swallowed and the next shape is tried.
					List<T> rv = this.GetValueOr<List<T>>(key, null);
					if (rv != null) return rv;
				}
				catch { } // it's not a list

				try
				{ // actually added as a list
					T[] rv = this.GetValueOr<T[]>(key, null);
					if (rv != null) return rv.ToList();
				}
				catch { } // it's not an array

				try
				{ // could it be an array list?
					ArrayList rv = this.GetValueOr<ArrayList>(key, null);
					if (rv != null)
					{
						List<T> toret = new List<T>();
						foreach (object o in rv)
						{
							// Items that are not a T become null in the list instead of throwing.
							toret.Add(o as T);
						}
						return toret;
					}
				}
				catch { } // not it.

				try
				{ // just an object, fer like, cripes sakez
					T rv = this.GetValueOr<T>(key, null);
					if (rv != null)
					{
						List<T> l = new List<T>();
						l.Add(rv);
						return l;
					}
				}
				catch { } // it's not a thingie

			}
			// Also reached when the key is absent or holds a null, since every attempt then
			// returns null.
			return null; // okay, we can't understand it
		}

		/// <summary>
		/// Treats the stored value as a list, an array, a thingie or a null thingie and returns
		/// a casted list.  This version assumes that the value was not passed as an array list.
		/// </summary>
		/// <typeparam name="T">The list type</typeparam>
		/// <param name="key">The key to the value. If not present.</param>
		/// <returns>A list if the key exists, null otherwise</returns>
		public List<T> GetValueAsListOrNullNoArrayList<T>(string key)
			where T : class
		{
			// Same order as GetValueAsListOrNull but without the ArrayList attempt.
			if (ContainsKey(key))
			{
				try
				{ // is it a list?
					List<T> rv = this.GetValueOr<List<T>>(key, null);
					if (rv != null) return rv;
				}
				catch { } // it's not a list

				try
				{ // actually added as a list
					T[] rv = this.GetValueOr<T[]>(key, null);
					if (rv != null) return rv.ToList();
				}
				catch { } // it's not an array

				
				try
				{ // just an object, fer like, cripes sakez
					T rv = this.GetValueOr<T>(key, null);
					if (rv != null)
					{
						List<T> l = new List<T>();
						l.Add(rv);
						return l;
					}
				}
				catch { } // it's not a thingie

			}
			return null; // okay, we can't understand it
		}

		/// <summary>
		/// A shame that we can't use generics to this end...
		/// </summary>
		/// <param name="array"></param>
		/// <returns></returns>
		public static List<ParameterDictionary> ListFromObjectArray(object[] array)
		{
			List<ParameterDictionary> toret = new List<ParameterDictionary>();
			// Each element goes through the object constructor, so dictionaries are copied and
			// other objects are turned into key/value pairs.
			foreach (object item in array) toret.Add(new ParameterDictionary(item));
			return toret;
		}

		/// <summary>
		/// A convenience.
		/// </summary>
		/// <param name="key">The key</param>
		/// <param name="value">The value</param>
		/// <returns>This pd</returns>
		public ParameterDictionary AddTo(string key, object value)
		{
			this[key] = value;
			return this;
		}

		/// <summary>
		/// A utility for AC to use giving us some nice output.
		/// </summary>
		/// <returns>A single row of a DataTable</returns>
		public DataTable GetDataTable() { return GetDataTable(false); }

		/// <summary>
		/// As above. Can be told to sort the columns alphabetically.
		/// </summary>
		/// <param name="OrderAlpha"></param>
		/// <returns></returns>
		public DataTable GetDataTable(bool OrderAlpha )
		{
			DataTable dt = new DataTable();
			List<string> names = Keys.ToList();
			// Sorting changes only the column order; the row is filled by key lookup, so values
			// still land in the right columns.
			if (OrderAlpha) names = names.OrderBy(x => x).ToList();
			foreach (string s in names)
			{
				DataColumn c = new DataColumn();
				c.ColumnName = s;
				c.DataType = typeof(string);
				dt.Columns.Add(c);
			}
			DataRow row = dt.NewRow();
			foreach (string compname in Keys)
			{
				// Every value is stored as text; Convert.ToString turns null into an empty string.
				row[compname] = Convert.ToString(this[compname]);
			}
			dt.Rows.Add(row);
			return dt;
		}


		/// <summary>
		/// Apply the properties stored in this dictionary to an entity.
		/// </summary>
		/// <param name="apply_to">The object to apply the properties to.</param>
		/// <returns>The object as passed</returns>
		public object ApplyTo(object apply_to)
		{
			// can't, apply, nothing
			if (apply_to == null) return null;
			else
			{
				// A target that is a Dictionary<string, object> takes every key directly;
				// otherwise only matching writable properties are set.
				Dictionary<string, object> dict = apply_to is Dictionary<string, object> ? (Dictionary<string, object>)apply_to : null;
				Type t = apply_to.GetType();

				foreach (string key in this.Keys)
				{
					if (dict != null) dict[key] = this[key];
					else
					{
						// Property lookup is by exact, case-sensitive name, and keys with no
						// matching property are ignored.
						PropertyInfo pi = t.GetProperty(key);
						if (pi != null && pi.CanWrite)
						{
							object v = this[key];
							if (v != null)
							{
								// A null is assigned without conversion, so a non-nullable
								// value-type property makes SetValue throw.
								v = CoerceData.Coerce(pi.PropertyType, v, key);
							}
							pi.SetValue(apply_to, v, null);
						}
					}
				}
				return apply_to;
			}
		}

		/// <summary>
		/// Creates an array of objects based on a method and the method parameters.  Values are drawn
		/// starting with the param names so that you don't rely on dictionary sequence/order.  Throws an exception
		/// if the map is null and the underlying types don't match.
		/// </summary>
		/// <param name="method">The method to compare the incoming data with</param>
		/// <param name="map">The map so that names can be compared indirectly</param>
		/// <param name="throw_type_mismatches">Control whether to throw an error on type mismatches.</param>
		/// <returns>An object array ok for sending to the method.</returns>
		public object[] ToMethodSafeObjectArray(MethodInfo method, ParameterMap map, bool throw_type_mismatches)
		{
			// Arguments are built in the order of the method's parameters, so dictionary order
			// does not matter.
			ValidateParameter.EnsureObjectIsNotNull<ParameterDictionary>(method, "method", "ToMethodSafeObjectArray", true);

			List<object> toret = new List<object>();

			if (map == null) map = new ParameterMap();

			ParameterInfo[] param = method.GetParameters();

			foreach (ParameterInfo p in param)
			{
				string mname = p.Name;
				Type ptype = p.ParameterType;
				bool hasmapkey = ContainsKey(mname);

				if (hasmapkey) // is the parameter in the method listed by the name as in the dict?
				{
					// necessary for any test of the value
					object val = this[mname];
					if (val != null)
					{
						// The value is coerced first, so the type check below compares the
						// converted type.
						val = CoerceData.Coerce(ptype, val, mname);
						if (val != null)
						{
							Type vtype = val.GetType();
							if (ptype != vtype && throw_type_mismatches)
							{
								// A value of type X is accepted for a Nullable<X> parameter, e.g.
								// an int for an int? parameter.
								Type nullable = typeof(Nullable<>).MakeGenericType(new Type[] { vtype });
								if (nullable != ptype)
								{
									
									ResultTypeDidNotMatchExpectedResult rt = new ResultTypeDidNotMatchExpectedResult()
									{
										MethodName = string.Format("{0}.{1}", method.DeclaringType.Name, method.Name),
										ExpectedTypeName = ptype.Name,
										ReceivedTypeName = vtype.Name,
										ParameterValue = val == null ? (object)"null" : (val is string && (string)val == "" ? (object)"(empty string)" : val),
										ParameterName = mname
									};

									throw rt;
								}
							}
						}
					}
					toret.Add(val);
				}
				else if (!hasmapkey && ptype == typeof(QueryModifier))
				{
					// A missing QueryModifier is replaced with an empty one, so the method never
					// receives null for it.
					QueryModifier qmfound = GetQueryModifiers();
					if (qmfound == null) qmfound = QueryModifier.NoModifiers;
					if (qmfound != null)
					{
						toret.Add(qmfound);
					}
				}
				else if (!hasmapkey && ptype == typeof(ParameterDictionary))
				{
					// A ParameterDictionary parameter with no same-named key receives this whole
					// dictionary.
					toret.Add(this);
				}
				else
				{
					// The map goes from source key to parameter name; the first source key that
					// maps to this parameter and is present here is used.
					bool hasmappedparamname = map.ContainsValue(mname);
					bool hasusedkey = false;
					if (hasmappedparamname)
					{
						foreach(string key in map.Keys) 
						if (map[key] == mname && ContainsKey(key)) 
						{
							// A null stored under a mapped key passes the parameter's default value.
							if (this[key] == null)
							{
								toret.Add(ptype.IsValueType ? Activator.CreateInstance(ptype) : null);
								hasusedkey = true;
								break;
							}
							Type srctype = this[key].GetType();
							if (ptype == typeof(Guid) && srctype == typeof(string))
							{ // we can convert from a string to a Guid
								try
								{
									// A successful string-to-Guid conversion is written back into
									// this dictionary; if parsing fails the string is kept.
									this[key] = new Guid((string)this[key]);
									srctype = typeof(Guid);
								}
								catch { }
							}
							if (ptype != srctype && throw_type_mismatches) throw new Exception("Type mismatch.  (" + method.Name + ", " + mname + ")");
							toret.Add(this[key]); 
							hasusedkey = true; 
							break; 
						}
					}
					if (!hasusedkey)
					{
						// Unmatched parameters get the default value: zero or empty struct for
						// value types, null for reference types.
						toret.Add(ptype.IsValueType ? Activator.CreateInstance(ptype) : null);
					}
				}
					

			}

			return toret.ToArray();
		}

		/// <summary>
		/// Given an operation and the number of params, this method will create an object array
		/// of the the length needed.  (The values will be pulled from the keys where they are mentioned in the op if present
		/// or nulls (non empty/uninitialized versions as necessary).
		/// </summary>
		/// <param name="method">The method to get the param parameters</param>
		/// <param name="enforce_types">Control whether to throw an error if the underlying types don't match</param>
		/// <returns>An safe object array</returns>
		public object[] CreateMethodParameters(MethodInfo method, bool enforce_types)
		{
			// Unlike ToMethodSafeObjectArray, no ParameterMap is consulted; parameters are matched
			// by exact key name only.
			ValidateParameter.EnsureObjectIsNotNull<ParameterDictionary>(method, "method", "ToMethodSafeObjectArray", true);

			List<object> toret = new List<object>();

			ParameterInfo[] param = method.GetParameters();

			foreach (ParameterInfo p in param)
			{
				string mname = p.Name;
				Type ptype = p.ParameterType;
				bool hasmapkey = ContainsKey(mname);

				if (hasmapkey) // is the parameter in the method listed by the name as in the dict?
				{
					// necessary for any test of the value
					object val = this[mname];
					if (val != null)
					{
						val = CoerceData.Coerce(ptype, val, mname);
						if (val != null)
						{
							Type vtype = val.GetType();
							if (ptype != vtype && enforce_types)
							{
								Type nullable = typeof(Nullable<>).MakeGenericType(new Type[] { vtype });
								if (nullable != ptype)
								{
									ResultTypeDidNotMatchExpectedResult rt = new ResultTypeDidNotMatchExpectedResult()
									{
										MethodName = string.Format("{0}.{1}", method.DeclaringType.Name, method.Name),
										ExpectedTypeName = ptype.Name,
										ReceivedTypeName = vtype.Name,
										ParameterValue = val == null ? (object)"null" : (val is string && (string)val == "" ? (object)"(empty string)" : val),
										ParameterName = mname
									};

									throw rt;
								}
							}
						}
					}
					toret.Add(val);
				}
				else if (!hasmapkey && ptype == typeof(QueryModifier))
				{
					QueryModifier qmfound = GetQueryModifiers();
					if (qmfound == null) qmfound = QueryModifier.NoModifiers;
					if (qmfound != null)
					{
						toret.Add(qmfound);
					}
				}
				else if (!hasmapkey && ptype == typeof(ParameterDictionary))
				{
					toret.Add(this);
				}
				else
				{
					// Value types need a real default because a null array entry would fail when
					// invoking a method with a value-type parameter.
					if (ptype.IsValueType) toret.Add(Activator.CreateInstance(ptype));
					else toret.Add(null);
				}
			}

			return toret.ToArray();
		}

		/// <summary>
		/// Applies a map to a parameter dictionary (for reflection, etc).
		/// </summary>
		/// <param name="map">The map</param>
		/// <returns>A new dictionary with the params in the correct positions</returns>
		public ParameterDictionary ApplyMap(ParameterMap map)
		{
			// With no map this dictionary itself is returned, not a copy, so later changes affect
			// the caller's instance.
			if (map == null || map.Count == 0) return this;
			else
			{
				ParameterDictionary toret = new ParameterDictionary();
				foreach (string key in Keys) toret[key] = this[key];

				foreach (string key in map.Keys)
				{
					if (this.ContainsKey(key))
					{
						// Original keys are kept and the value is also copied under its mapped
						// name; a mapped name that collides with an existing key is overwritten.
						toret[map[key]] = this[key];
					}
				}
				return toret;
			}
		}

		/// <summary>
		/// Adds entries to this collection from an existing collection forcing an overrite on keys.
		/// </summary>
		/// <param name="overriding">The override</param>
		/// <returns>This dictionary</returns>
		public ParameterDictionary Override(ParameterDictionary overriding)
		{
			if (overriding == null || overriding.Count == 0) return this;
			foreach (string key in overriding.Keys) this[key] = overriding[key];
			return this;
		}
	}

	/// <summary>
	/// A compound object for holding multiple parameter names and associated things.
	/// </summary>
	public class ParameterMap : Dictionary<string, string>
	{
		public ParameterMap() : base() { }
		public ParameterMap(string from, string to) : base() { this[from] = to; }

		public string ToJSON()
		{
			string toret = "{";
			bool isfirstrun = true;

			foreach (string key in Keys)
			{
				if (isfirstrun) isfirstrun = false;
				else toret += ", ";
				// Values are placed between quotes without escaping, and keys are not quoted.
				toret += string.Format("{0}:\"{1}\" ", key, this[key]);
			}

			toret += "}";
			return toret;
		}

		/// <summary>
		/// A convenience method that returns the instance so that calls can
		/// be chained.
		/// </summary>
		/// <param name="from">From key</param>
		/// <param name="to">To value</param>
		/// <returns>This map</returns>
		public ParameterMap AddTo(string from, string to)
		{
			// Add throws on a duplicate key, unlike the constructor, which uses the indexer.
			this.Add(from, to);
			return this;
		}

	}
}

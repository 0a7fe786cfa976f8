using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galsanex.Common.Lib
{
    public static class ReflectionHelper
    {
		/// <summary>
		/// Walks a dotted path such as "A.B.C" one segment per recursive call. Each segment is
		/// resolved through dictionary keys or public properties. A missing key, missing property
		/// or null value along the way returns default(T) instead of throwing.
		/// </summary>
		public static T GetDeepValue<T>(string property, object target) {
			T result = default(T);
			//Make sure all values valid
			if (!string.IsNullOrEmpty(property) && target != null) {
				//Get Dotted chain.
				var chain = property.Split(new char[] { '.' });

				//The chain must be at least 1 item.
				if (chain.Length != 0) {
					//Get first item.
					var name = chain[0];

					//Get the object's type
					var obj_type = target.GetType();

					//select value type
					Type value_type = null;

					//Dictionaries must be handled separately
					if (obj_type == typeof(ParameterDictionary) || obj_type == typeof (Dictionary<string, object>)) {
						
						// The exact type is matched, so subclasses of Dictionary<string, object>
						// go down the property path below and their keys are not found.
						object value = null;
						//Get the value as an object
						if (obj_type == typeof(ParameterDictionary)) {
							var dictionary = target as ParameterDictionary;
							if (dictionary.ContainsKey(name)) value = dictionary[name];
							else return default(T);
						} else {

							var dictionary = target as Dictionary<string, object>;
							if (dictionary.ContainsKey(name)) value = dictionary[name];
							else return default(T);
						}

						//Filter null values
						if (value == null	) {
							return default(T);
						}
						//Need the type for the last step below in order to find an appropriate convertor,
						//if required.
						value_type = value.GetType();

						//If the length of the chain is one, we've found our property, so return it.
						if (chain.Length == 1) {
							// IConvertible values are converted (for example, an int stored where
							// a string is asked for). Other values are cast directly and throw if
							// the types do not match.
							if (Extension.HasInterface(value.GetType(), typeof(IConvertible))) {
								return (T)Convert.ChangeType(value, typeof(T));
							} else return (T)value;
						}

						//Otherwise find the remaining chain.
						var last = chain.Length - 1;
						var new_chain = new string[last];
						// The first segment is dropped, and the rest is joined back into a path
						// for the recursive call on the value just found.
						Array.Copy(chain, 1, new_chain, 0, last);

						//make a property from it.
						var property2 = string.Join(".", new_chain);

						//and call this function with it.
						return GetDeepValue<T>(property2, value);
					}

					//What's the value?
					var obj_property = obj_type.GetProperty(name);
					if (obj_property != null) {
						// Only public instance properties are found, and an unknown name falls
						// through to return default(T).
						var value = obj_property.GetValue(target, null);

						//Filter null values
						if (value == null) return default(T);

						//Normal case:  We are on the last step
						if (chain.Length == 1) {
							if (Extension.HasInterface(value.GetType(), typeof(IConvertible))) {
								return (T)Convert.ChangeType(value, typeof(T));
							} else return (T)value;
						}
						
						//Otherwise find the remaining chain.
						var new_chain = new string[chain.Length - 1];
						Array.Copy(chain, 1, new_chain, 0, chain.Length - 1);
						//make a property from it.
						var property2 = string.Join(".", new_chain);
						//and call this function with it.
						return GetDeepValue<T>(property2, value);
					}

				}
				
			}
				
			return result;
		}

        public static Assembly[] GetGalsanexAssemblies()
        {
            //http://msdn.microsoft.com/en-us/library/wc3z4s20.aspx
            //http://stackoverflow.com/questions/1285779/whats-the-advantage-of-using-system-linq-vs-listt-findall

            
            return AppDomain.CurrentDomain.GetAssemblies().Where(t => t.FullName.Contains("Galsanex")).ToArray();
            
        }
        
    }
}

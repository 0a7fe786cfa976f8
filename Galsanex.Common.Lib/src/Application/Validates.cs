using System.Collections.Generic;
using System.Reflection;
using Galsanex.Common.Lib.Validation;
using System.Linq;
using System;

namespace Galsanex.Common.Lib.Application
{
	/// <summary>
    /// This class is used to prevent an object from being inserted to the database.
	/// This class is used for additional validation by the data access layer.
	/// </summary>
	public class Validates : TraitAttribute
	{
		/// <summary>
		/// Performs validation to ensure a valid insert can be done on this object.
		/// </summary>
		/// <returns>Returns a list of all fields that failed validation.</returns>
		public virtual ValidationResultCollection Validate()
		{
            return ValidationResultCollection.Success;
		}

        /// <summary>
        /// Maps each property name to its Validator attributes; properties without any are left
        /// out.
        /// </summary>
        private Dictionary<string, List<Validator>> GetAttributeBasedValidators()
        {
            var ret = new Dictionary<string, List<Validator>>();
            var type_of_the_object = GetTraitTargetType();

            foreach (PropertyInfo prop in type_of_the_object.GetProperties())
            {
                List<Validator> a = new List<Validator>();
                
               

                // IsSubclassOf excludes Validator itself, which is abstract anyway.
                foreach(var att in prop.GetCustomAttributes(true))
                    if(att.GetType().IsSubclassOf(typeof(Validator)))
                        a.Add(att as Validator);
                
                if (a.Count > 0)
                    ret[prop.Name] = a;
            }
            return ret;
        }

        /// <summary>
        /// Runs validation rules that are declared as attributes prior to reaching the Validate method which can then perform validation on the fields and additional validation rules that are not implemented as attributes
        /// </summary>
        /// <returns>A list of all validation errors</returns>
        /// <remarks>Note: This method cannot be virtual.  Similiarity and/or Uniqueness violations are executed by attributes []</remarks>
        public ValidationResultCollection RunValidators()
        {
            // Runs every attribute validator against the current property values and merges all
            // results rather than stopping at the first failure.
            var validation = ValidationResultCollection.Success;

            if (This == null)
                return validation;

           var type_of_the_object = GetTraitTargetType();

            var dict = GetAttributeBasedValidators();
             
            foreach (var property_name in dict.Keys)
            {
                PropertyInfo prop = type_of_the_object.GetProperty(property_name);
                if(prop == null)
                    continue;

                var value = prop.GetValue(This, null);
                var validators = dict[property_name];
                foreach(var v in validators)
                {
                    // Validator attributes are shared instances, so the type is set on each run
                    // before validating.
                    v.ValidationTypeOf = type_of_the_object;
                    validation += v.Validate(value, property_name);
                }


            }
			
			return validation;
		}

        /// <summary>
        /// A zero overhead way to maintain performance on your object and yet still validate parameters 
        /// passed to the update method have not been included, e.g. null values being set on required fields.
        /// </summary>
        /// <param name="Changes"></param>
        /// <returns>
        /// Any broken validation rules that were run.
        /// </returns>
        public virtual ValidationResultCollection ValidateNonNullables(ParameterDictionary Changes)
        {
            ValidationResultCollection v = ValidationResultCollection.Success;
            if (Changes == null || Changes.Count <= 0) return v;
            Type type_of_the_object = GetTraitTargetType();
            var dict = GetAttributeBasedValidators();

            foreach (var property_name in dict.Keys)
            {
                PropertyInfo prop = type_of_the_object.GetProperty(property_name);
                if (prop == null)
                    continue;
                var prop_type = prop.PropertyType;
                //we only ever perform [Required] checks on simple value types
                //the only values that are changing.
                if ((prop_type == typeof(string) || prop_type.IsValueType) && Changes.ContainsKey(property_name))
                {
                    // DateTime, Guid and string are skipped here even when required, so those rely
                    // on RunValidators instead.
                    if(prop_type == typeof(DateTime) || prop_type == typeof(Guid) || prop_type == typeof(string))
                        continue;
                    
                    if (Changes.ContainsKey(property_name))
                    {
                        var val = Changes[property_name];
                        if (val == null || string.IsNullOrEmpty(val.ToString()))
                        {
                            
                            var req_count = dict[property_name].Where(x => x is IsRequired).Count();
                            if (req_count > 0)
                            {
                                v += ValidationResult.InvalidField(property_name, "Cannot be empty.", type_of_the_object.Name);
                            }
                        }
                    }
                }
            }

            return v;
        }
    }
}

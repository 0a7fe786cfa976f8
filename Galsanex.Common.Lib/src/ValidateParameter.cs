using System;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Validates input parameters for functions
    /// </summary>
    /// <remarks></remarks>
    public static class ValidateParameter
    {
        /// <summary>
        /// makes sure that a parameter of type string has a value
        /// </summary>
        /// <param name="value">the value of the parameter</param>
        /// <param name="parameter_name">the name of the parameter</param>
        /// <param name="method_name">the method the parameter belongs to</param>
        /// <param name="throw_error">if the parameter is missing throw exception or return false?</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool EnsureStringExists<T>(string value, string parameter_name, string method_name, bool throw_error = true)
        {
            if (string.IsNullOrEmpty(value))
            {
                if (throw_error)
                    throw new Exception(string.Format("The parameter {0} was empty or null when {1} was called on {2}.", parameter_name, method_name, typeof(T).Name));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes sure that a parameter of type Guid has a value.
        /// </summary>
        /// <param name="value">the value of the parameter</param>
        /// <param name="parameter_name">the name of the parameter</param>
        /// <param name="method_name">the method the parameter belongs to</param>
        /// <param name="throw_error">if the parameter is missing throw exception or return false?</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool EnsureGuidIsNotEmpty<T>(Guid value, string parameter_name, string method_name, bool throw_error = true, bool includestack = false)
        {
            if (value == Guid.Empty)
            {
                if (throw_error)
                    throw new Exception(string.Format("The parameter {0} was an empty GUID {1} was called on {2}.", parameter_name, method_name, typeof(T).Name) + (includestack ? " " + Environment.StackTrace : ""));

                return false;
            }

            return true;
        }

        public static bool EnsureGuidIsNotEmpty<T>(Guid? value, string parameter_name, string method_name, bool throw_error = true, bool includestack = false)
        {
            return EnsureGuidIsNotEmpty<T>(value ?? Guid.Empty, parameter_name, method_name, throw_error, includestack);
        }

        public static bool EnsureObjectIsNotNull<T>(object value, string parameter_name, string method_name, bool throw_error = true, bool includestack = false)
        {
            if (value == null)
            {
                if (throw_error)
                    throw new Exception("The parameter " + parameter_name + " was a null object.  " + method_name + " was called on " + typeof(T).Name + "." + (includestack ? " " + Environment.StackTrace : ""));

                return false;
            }
            return true;
        }


        public static void CheckNull(object thing, string msg_if_null)
        {
            if (thing == null)
                throw new Exception(msg_if_null);
        }


    }
}

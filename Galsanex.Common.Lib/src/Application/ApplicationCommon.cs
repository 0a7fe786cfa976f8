/*
 * Two static reflection helpers. Apply layers several source objects onto one target through
 * CopyProperties. GetChangeset compares an object's property values with proposed changes and
 * returns the old values that differ; it never writes to the original.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Common.Lib.Application
{
    public class ApplicationCommon
    {
        /// <summary>
        /// Sources are copied from last to first, so the first argument is copied last, and its
        /// values win wherever CopyProperties overwrites. A null args array does nothing.
        /// </summary>
        public static void Apply(object target, params object[] args)
        {
            if (args == null) return;

            for (int i = args.Length - 1; i >= 0; i--)
            {
                target.CopyProperties(args[i]);
            }
        }


        /// <summary>
        /// A null original gives null, and null or empty Changes give an empty dictionary. Keys of
        /// Changes that are not properties of the original are ignored.
        /// </summary>
        public static Dictionary<string, object> GetChangeset(object original, ParameterDictionary Changes)
        {
            if (original == null) return null;

            Dictionary<string, object> ret = new Dictionary<string, object>();
            Type typ = original.GetType();
            if (original != null)
            {
                if (Changes == null || Changes.Count == 0)
                {
                    // do nothing
                }
                else
                {
                    var props = original.AsDictionary(true);
                    var args = Changes;
                    foreach (string changedKey in Changes.Keys)
                    {
                        if (!props.ContainsKey(changedKey)) continue;

                        var oldVal = props[changedKey];
                        var newVal = args.ContainsKey(changedKey) ? args[changedKey] : null;
                        // When either side is null, the test below falls to reference inequality:
                        // one null side records the key, and two nulls do not.
                        if (oldVal != null && newVal != null)
                        {
                            try
                            {
                                // A new value of another type is first converted to the old
                                // value's type. For example, "6" against an int 5 becomes 6,
                                // compares unequal, and the key maps to 5. If the conversion
                                // throws, both sides are compared as strings.
                                if (oldVal.GetType() != newVal.GetType())
                                    newVal = Convert.ChangeType(newVal, oldVal.GetType());
                            }
                            catch
                            {
                                newVal = newVal.ToString();
                                oldVal = oldVal.ToString();
                            }

                            // An old value that does not implement IComparable is always recorded
                            // as changed, even when it is equal.
                            if (oldVal is IComparable oldcomp)
                            {
                                var result = oldcomp.CompareTo(newVal);
                                if (result != 0)
                                    ret[changedKey] = oldVal;
                            }
                            else
                                ret[changedKey] = oldVal;
                        }
                        else if (oldVal != newVal)
                            ret[changedKey] = oldVal;
                    }
                }
            }
            else
            {
                if (Changes != null)
                {
                    var args = Changes;
                    foreach (string changedkey in Changes.Keys)
                    {
                        var newVal = args.ContainsKey(changedkey) ? args[changedkey] : null;
                        if (newVal != null)
                            ret[changedkey] = null;
                    }
                }
            }

            return ret;
        }
    }
}

using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Reflection;
using System.Linq;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Using an [attribute] is a very clean way to handle the ability of a user interface to
    /// let the user set a table row as a "default".
    /// 
    /// Add as a trait to a database object and if you want to enforce that only one row can 
    /// be the default then the pattern used in Galsanex Time Tracker will work for you.
    /// </summary>
    public class HasDefaultTraitAttribute : TraitAttribute
    {

        /// <summary>
        /// A bool or bool? Property in the database object
        /// </summary>
        public string DefaultPropertyName = "Default";

        /// <summary>
        /// Is only one of this Type to be default?  If so, optionally
        /// name a single FK that joins this type and the set is everything joined to that type's value.
        /// </summary>
        public string DefaultPerPropertyName = null;

        /// <summary>
        /// The list of joins used to limit the set for which only 1 may be default.  If unspecified
        /// or specified but zero length then no joining is done.
        /// </summary>
        public string[] DefaultPerPropertyNames = null;

        public HasDefaultTraitAttribute()
        { }

        /// <summary>
        /// Create the Default attribute on an object.
        /// </summary>
        /// <param name="DefaultPropertyName">The name of the bool property in the object</param>
        public HasDefaultTraitAttribute(string DefaultPropertyName)
        {
            this.DefaultPropertyName = DefaultPropertyName;
        }

        /// <summary>
        /// Create the Default attribute on an object.
        /// </summary>
        /// <param name="DefaultPerPropertyNames">The array set to be used for DefaultPerPropertyNames</param>
        public HasDefaultTraitAttribute(string[] DefaultPerPropertyNames)
        {
            this.DefaultPerPropertyNames = DefaultPerPropertyNames;
        }

        /// <summary>
        /// Creates the default attribute on an object.
        /// </summary>
        /// <param name="DefaultPropertyName">The name of the bool property in the object</param>
        /// <param name="DefaultPerPropertyName">The name of the FK int? property that identifies the "grouping". (eg: (Project) Group By ClientID)</param>
        public HasDefaultTraitAttribute(string DefaultPropertyName, string DefaultPerPropertyName) : this(DefaultPropertyName)
        {
            this.DefaultPerPropertyName = DefaultPerPropertyName;
        }
        /// <summary>
        /// Responsible for processing default logic for a database object 
        /// </summary>
        /// <param name="ctx">The dbcontext to use in case of requerying</param>
        /// <param name="IsDeletion">Is the object being deleted or updated?</param>
        /// <returns>Success</returns>
        public ValidationResultCollection Apply(DataContext ctx, bool IsDeletion)
        {
            var ret = ValidationResultCollection.Success;
            if (This == null) return ret;

            // A missing default property is ignored silently, but one of the wrong type throws.
            PropertyInfo boolprop = This.GetType().GetProperty(DefaultPropertyName);
            if (boolprop == null) return ret;

            if (boolprop.PropertyType != typeof(bool) && boolprop.PropertyType != typeof(bool?))
                throw new Exception("The [HasDefaultTrait] has been set on " + This.GetType().Name + " yet it's Default Property (" + DefaultPropertyName + ") is not a bool or bool? so I cannot use it.  Please remove [HasDefaultTrait] or adjust the Default Property to be a boolean.");
            // END BOOL CHECK


            // *** BEGIN GROUP PROPERTY NAME CHECKS
            if (DefaultPerPropertyNames == null && !string.IsNullOrEmpty(DefaultPerPropertyName))
            {
                // The single grouping name is folded into the array only when no array was given,
                // so an explicit array wins over DefaultPerPropertyName. The field keeps this
                // value after the call.
                DefaultPerPropertyNames = new string[] { DefaultPerPropertyName };
            }

            IGalsanexLinqObject Table = This as IGalsanexLinqObject;
            if (Table != null)
            {
                var tabletype = Table.GetDatabaseType();
                IQueryable query = ctx.GetTable(tabletype).AsQueryable();

                // get where clauses for DefaultPerPropertyNames
                if (DefaultPerPropertyNames != null && DefaultPerPropertyNames.Length > 0)
                {
                    foreach (var dppropname in DefaultPerPropertyNames)
                    {
                        var prop = This.GetType().GetProperty(dppropname);
                        if (prop != null)
                        {
                            var keyVal = prop.GetValue(This, null);
                            // Each grouping property narrows the set to rows sharing this object's
                            // value. Example: grouping by ClientID with ClientID 7 considers only
                            // rows with ClientID = 7.
                            query = query.Where($"{dppropname} = @0", keyVal);
                        }
                    }
                }

                // get where clause for the default property
                if (!IsDeletion)
                    query = query.Where($"{DefaultPropertyName} = true");

                // the target for a default has zero, one, or many
                var queryresults = new List<object>();
                foreach (var item in query)
                    queryresults.Add(item);

                bool? boolval = boolprop.GetValue(This, null) as bool?;
                // if nothing is the default yet, this one becomes the default
                if (queryresults.Count == 0 && !IsDeletion)
                    boolprop.SetValue(This, true, null);
                else
                {
                    // Only the first primary key column is compared. Keys are matched by their
                    // ToString form, so this object's own row is skipped.
                    object primkeyval = Table.PrimaryKeyValues[0];
                    var keyName = Table.PrimaryKeyNames;
                    var primkeyname = keyName[0];
                    // When this row is the default, every other default in the group is cleared.
                    // On deletion, only the first other row found is set to true, and the loop
                    // stops there.
                    if (boolval == true)
                    {
                        foreach (var res in queryresults)
                        {
                            var resprop = res.GetType().GetProperty(primkeyname);
                            var defaultprop = res.GetType().GetProperty(DefaultPropertyName);
                            if (resprop != null && defaultprop != null)
                            {
                                var thatprimkeyval = resprop.GetValue(res, null);
                                if (thatprimkeyval.ToString() != primkeyval.ToString())
                                {
                                    IGalsanexLinqObject tee = Table.Get(thatprimkeyval) as IGalsanexLinqObject;
                                    var teeprop = tee.GetType().GetProperty(DefaultPropertyName);

                                    if (tee != null)
                                    {
                                        ParameterDictionary change = new ParameterDictionary();
                                        if (!IsDeletion)
                                            change[DefaultPropertyName] = false;
                                        else
                                            change[DefaultPropertyName] = true;
                                        tee.RawUpdate(change);
                                        if (IsDeletion)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A non-default row that is the only default in its group is forced back
                        // to default, so the group never ends up with none.
                        if (queryresults.Count == 1)
                        {
                            var x = queryresults[0];
                            var p = x.GetType().GetProperty(primkeyname);
                            if (p.GetValue(x, null).ToString() == primkeyval.ToString())
                                boolprop.SetValue(This, true, null);
                        }
                    }
                }
            }

            return ret;
        }

        public object GetDefaultFor(Type TypeOfDefaultObject)
        {
            return GetDefaultFor(TypeOfDefaultObject, null);
        }

        /// <summary>
        /// ParentID is not used. This returns the primary key of the first row whose default
        /// property is true across the whole table, or null when no row is the default.
        /// </summary>
        public object GetDefaultFor(Type TypeOfDefaultObject, object ParentID)
        {
            IGalsanexLinqObject tee = Activator.CreateInstance(TypeOfDefaultObject) as IGalsanexLinqObject;
            if (tee == null) throw new Exception("The TypeOfDefaultObject provided to HasDefaultTrait.GetDefaultFor does NOT extend IGalsanexLinqObject!!  Please remedy this situation!");

            var ctx = tee.GetDataContext();
            var dboType = tee.GetDatabaseType();
            IQueryable query = ctx.GetTable(dboType).AsQueryable();

            query = query.Where($"{DefaultPropertyName} = true");

            object subject = null;
            foreach (var item in query)
            {
                subject = item;
                break;
            }

            if (subject != null)
            {
                tee.CopyProperties(subject);
                var primkeynames = tee.PrimaryKeyProperties;
                if (primkeynames != null && primkeynames.Length > 0)
                {
                    var prop = primkeynames[0];
                    return prop.GetValue(tee, null);
                }
            }

            return null;
        }
    }
}

/*
 * Base types for data objects that map a business type T onto a LINQ to SQL row type Tdata. The
 * non-generic class resolves the connection string, and a per-thread override takes precedence
 * over the configured entry. The generic class finds a row by primary key by chaining one dynamic
 * Where filter per key. Get copies that row into a new T, and RawUpdate applies a change
 * dictionary to it before calling SubmitChanges. Key names and key properties come from the
 * HasPrimaryKey trait attached to the object.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Linq.Dynamic;
using System.Data.Linq;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// This class is the root class that must be inherited by all data logic components
    /// </summary>
    public abstract class GalsanexLinqObject
    {
        /// <summary>
        /// This is a key into ConfigurationManager.ConnectionStrings. Because it is a public static
        /// field that is not readonly, it can be reassigned at run time.
        /// </summary>
        public static string _DEFAULT_CONNECTION_STRING_KEY = "jalmevo.com";

        /// <summary>
        /// Each thread has its own value, so setting it affects only GetConnectionString calls made
        /// on that thread.
        /// </summary>
        [ThreadStatic]
        public static string OverrideConnectionString = null;

        /// <summary>
        /// Return the connection string for this object, preferring the thread static override.
        /// </summary>
        /// <returns></returns>
        public virtual string GetConnectionString()
        {
            var key = _DEFAULT_CONNECTION_STRING_KEY;
            ConnectionStringSettings cs = System.Configuration.ConfigurationManager.ConnectionStrings[key];
            // The override wins when it is not null. The result is null when there is neither an
            // override nor a configured entry.
            var ret = OverrideConnectionString ?? (cs == null ? null : cs.ConnectionString);
            return ret;
        }

        
    }

    [Modifiable, HasPrimaryKey, Validates, HasNewValues, CascadingDelete]
    public abstract class GalsanexLinqObject<T, Tdata> : GalsanexLinqObject, IGalsanexLinqObject, ISecurable
        where T : class
        where Tdata : class
    {
        public abstract System.Data.Linq.DataContext GetDataContext();

        [System.Web.Script.Serialization.ScriptIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public abstract string SecurableName
        {
            get;
        }


        public GalsanexLinqObject() {
        }

        /// <summary>
        /// Fills this instance from obj through Extension.CopyProperties.
        /// </summary>
        public GalsanexLinqObject(object obj)
        {
            Extension.CopyProperties(this, obj);
        }

        public GalsanexLinqObject(object[] args)
        {
            ApplicationCommon.Apply(this, args);
        }

        #region IGalsanexLinqObject Members
        Type IGalsanexLinqObject.GetDatabaseType()
        {
            return typeof(Tdata);
        }

        /// <summary>
        /// Get opens its own data context and disposes it before returning, so the returned T is a
        /// detached copy of the row's properties.
        /// </summary>
        object IGalsanexLinqObject.Get(object[] PrimaryKeys)
        {

            using (var ctx = this.GetDataContext())
            {
                var db_object = ((IGalsanexLinqObject)this).GetDataObject(ctx,PrimaryKeys);
                object o = Activator.CreateInstance(typeof(T));
                Extension.CopyProperties(o, db_object);
                return o;
            }
            
        }

        object IGalsanexLinqObject.GetDataObject(System.Data.Linq.DataContext ctx, object[] PrimaryKeys)
        {
            var pk_queryable = ctx.GetTable<Tdata>().AsQueryable();
            
            var pks = ((IGalsanexLinqObject)this).PrimaryKeyNames;
            
            
            // The values must line up one-to-one with the declared key names; for example, one
            // value for a two-key type throws.
            if(PrimaryKeys.Length != pks.Length)
                throw new Exception("The primary keys provided to IGalsanexLinqObject.Get do not match the defined primary keys!");
            
            {
                int i = 0;
                foreach(var pk in pks){
                    var validate_as = PrimaryKeys[i];

                    // Each key adds a "Name = @0" filter bound to the value at the same position,
                    // and chained filters combine as AND. For example, keys {OrderID, LineNo} with
                    // values {5, 2} select OrderID = 5 AND LineNo = 2.
                    pk_queryable = pk_queryable.Where(string.Format("{0} = @0", pk), validate_as);
                    i++;
                }
                
                
            }

            // Returns null when no row matches.
            return pk_queryable.FirstOrDefault();

        }

        /// <summary>
        /// RawUpdate locates the row using this instance's current key values in a fresh context.
        /// Changes are applied only when the row exists, but SubmitChanges runs either way.
        /// </summary>
        void IGalsanexLinqObject.RawUpdate(ParameterDictionary Changes)
        {
            

            var pk_values = ((IGalsanexLinqObject)this).PrimaryKeyValues;
            

            using (var ctx = this.GetDataContext())
            {
                var the_object = ((IGalsanexLinqObject)this).GetDataObject(ctx, pk_values);
                if (the_object != null)
                    Extension.ApplyDictionary(the_object, Changes);
                ctx.SubmitChanges();
            }
        }

        object[] IGalsanexLinqObject.PrimaryKeyValues
        {
            get 
            {
                var pkn = ((IGalsanexLinqObject)this).PrimaryKeyNames;
                if(pkn.Length == 0)
                    throw new Exception("No primary key has been set on " + GetType().Name);
                var pkv = new object[pkn.Length];
                int i = 0;
                foreach (var pk in pkn)
                {
                    // Values are kept in the same order as the key names, which is the order
                    // GetDataObject expects.
                    pkv[i] = Extension.GetValue<object>(this, pk);
                    i++;
                }
                return pkv;
            }
        }

        string[] IGalsanexLinqObject.PrimaryKeyNames
        {
            get { 
                // Returns null when the object carries no HasPrimaryKey trait.
                HasPrimaryKey hpk = HasPrimaryKey.CreateOn<HasPrimaryKey, GalsanexLinqObject<T,Tdata>>(this);
                if(hpk != null)
                    return hpk.PrimaryKeyPropertyNames;
                return null;
            }
        }

        System.Reflection.PropertyInfo[] IGalsanexLinqObject.PrimaryKeyProperties
        {
            get
            {
                HasPrimaryKey hpk = HasPrimaryKey.CreateOn<HasPrimaryKey, GalsanexLinqObject<T, Tdata>>(this);
                if (hpk != null)
                    return hpk.GetPrimaryKeyProperties();
                return null;
            }
        }

        public virtual Type GetEditorViewType()
        {
            var t = this.GetType();
            // Looks up a type named after this one plus View, in the same namespace and assembly;
            // null when there is none.
            return t.Assembly.GetType(string.Format("{0}View", t.FullName));
        }

        #endregion
    }

}

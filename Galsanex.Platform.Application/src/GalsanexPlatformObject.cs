/*
 * Generic base for platform objects backed by a LINQ to SQL data class Tdata. Subclasses supply
 * their system class ID, and the Tdata constructor copies that object's properties onto the new
 * instance. Data contexts are built as PlatformDataContext from the connection string of the type.
 */
using System;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [MakesCopies]
    [CascadingDelete]
    [HistoricalTrait]
    [ExpandsTrait]
    public abstract class GalsanexPlatformObject<T, Tdata> : GalsanexLinqObject<T, Tdata>, IGalsanexPlatformObject
        where T : class, IGalsanexPlatformObject
        where Tdata : class
    {
        public abstract int GetSystemClassId();

        public GalsanexPlatformObject()
        {
        }

        public GalsanexPlatformObject(Tdata obj)
        {
            this.CopyProperties(obj);
        }

        internal virtual PlatformDataContext NewDataContext
        {
            get
            {
                // Each read builds a new context with a command timeout of 10000 seconds.
                PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
                context.CommandTimeout = 10000;
                return context;
            }
        }

        public override DataContext GetDataContext()
        {
            // A fresh T is built just to read its connection string, so T needs a parameterless
            // constructor. A null or empty string throws instead of creating a context, and the
            // context made here keeps the default timeout.
            GalsanexLinqObject<T, Tdata> instance = Activator.CreateInstance(typeof(T)) as GalsanexLinqObject<T, Tdata>;
            string connectionString = instance.GetConnectionString();
            if (string.IsNullOrEmpty(connectionString))
                throw new Exception("A connection string could not be derived for " + typeof(T).FullName + ".  Please set the default Galsanex Connection String or implement a custom one for this type.");
            return new PlatformDataContext(connectionString);
        }

        /// <summary>
        /// Explicit implementation that reports Tdata as the data type.
        /// </summary>
        Type IGalsanexPlatformObject.GetDataType()
        {
            return typeof(Tdata);
        }
    }
}

/*
 * Maps numeric class IDs to .NET types and display titles through a table of type-name rows, and
 * exposes that table as an editable platform object. The App methods read the whole table once
 * into a list and filter it in memory. During a web request the list lives in the request cache;
 * otherwise it lives in a static field. GetParent alone queries the database directly. A lookup
 * goes from ID to stored type name, rewritten to the Application namespace, then to a Type, then
 * to an instance whose own methods load a record or report its data type.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Security;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Attaches the nested CascadingDelete type declared below, whose OnBeforeDelete throws for
    /// every delete.
    /// </summary>
    [SystemClass.CascadingDelete()]
    [GenerateOrder("SystemClassID", "FullyQualifiedTypeName", "Title")]
    public class SystemClass : 
        GalsanexPlatformObject<SystemClass,tw_SystemClass>
    {
        #region Extended
        public class App : GalsanexCrudApplicationLogic<SystemClass, tw_SystemClass, SystemClass.Full, int, SystemClass.App>
        {
            /// <summary>
            /// Key of the full row list in the web cache; shared by every request in the
            /// application.
            /// </summary>
            private const string _LIST_KEY = "tw_SystemClass.FullList";
            /// <summary>
            /// Fallback cache used only when there is no HttpContext; filled once and never
            /// refreshed while the process runs.
            /// </summary>
            private static IQueryable<tw_SystemClass> _class_cache = null;

            /// <summary>
            /// Returns the SystemClassID whose stored type name matches the given type, or null
            /// when no row matches.
            /// </summary>
            public static int? GetClassID(Type type)
            {
                Galsanex.Common.Lib.ValidateParameter.EnsureObjectIsNotNull<SystemClass>(type, "type", "GetClassID", true);
                IQueryable<tw_SystemClass> sq = GetCachedSystemClasses();
                // Builds "Namespace.Type, AssemblySimpleName" with version and culture cut off.
                // For example, Foo.Bar in "Galsanex.Platform.Application, Version=…" gives
                // "Foo.Bar, Galsanex.Platform.Application". Stored names must have exactly this
                // form to match.
                string type_name = string.Format("{0}, {1}", type.FullName, type.Assembly.FullName.Substring(0, type.Assembly.FullName.IndexOf(',')));

                // Stored names may still carry the Galsanex.Platform.Lib prefix, so they are
                // rewritten to Galsanex.Platform.Application before the exact comparison. This runs
                // in memory over the cached list, not in SQL.
                sq = from c in sq
                     where c.FullyQualifiedTypeName.Replace("Galsanex.Platform.Lib", "Galsanex.Platform.Application") == type_name
                     select c;

                // If several rows match after the namespace rewrite, the first in cached list
                // order wins.
                tw_SystemClass i = sq.FirstOrDefault();

                if (i != null)
                    return i.SystemClassID;

                return null;
            }

            /// <summary>
            /// Returns the Title for an ID, or null when the ID is absent or no cached list could
            /// be obtained.
            /// </summary>
            public static string GetNiceName(int systemclass_id)
            {
                using (SystemClass.NewDataContext)
                {
                    IQueryable<tw_SystemClass> sq = GetCachedSystemClasses();

                    if (sq != null)
                    {
                        IQueryable<string> names = sq.Where(sc => sc.SystemClassID == systemclass_id).Select(sc => sc.Title);
                        return names.FirstOrDefault();
                    }

                    return null;
                }
            }

            /// <summary>
            /// Loads the parent record that a child refers to by its Guid and the parent's class
            /// ID. The parent type must have a parameterless constructor. Its own Get does the
            /// lookup.
            /// </summary>
            public static object GetParent(Guid ParentID, int ParentSystemClassID)
            {
                // An empty Guid means there is no parent, so null is returned without touching the
                // database.
                if (ParentID == Guid.Empty)
                    return null;

                using (PlatformDataContext ctx = SystemClass.NewDataContext)
                {
                    // This reads the table directly rather than the cache, so it sees rows added
                    // after the cache was filled.
                    IQueryable<tw_SystemClass> sq = ctx.tw_SystemClasses.Where(s => s.SystemClassID == ParentSystemClassID);
                    tw_SystemClass sc = sq.FirstOrDefault();

                    if (sc != null)
                    {
                        // The namespace rewrite matches the one in GetClassID, so old-prefix rows
                        // still resolve.
                        Type parent_type = Type.GetType(sc.FullyQualifiedTypeName.Replace("Galsanex.Platform.Lib", "Galsanex.Platform.Application"));

                        if (parent_type == null)
                            throw new Exception("A class has been referenced in SystemClass.GetParent (" + sc.FullyQualifiedTypeName +"), yet I cannot get its type!  Please check your references or the SystemClass's FullyQualifiedTypeName");

                        IGalsanexLinqObject tlo = Activator.CreateInstance(parent_type) as IGalsanexLinqObject;

                        object result = tlo.Get(ParentID);
                        return result;
                    }
                    else
                    {
                        throw new Exception("An attempt was made to use SystemClass where SystemClassID is " + ParentSystemClassID.ToString() + " but the class is not represented in SystemClass.");
                    }
                }
            }

            /// <summary>
            /// Resolves an ID to a loaded Type. It returns null when the ID has no row or the name
            /// cannot be resolved, and throws only when no cached list exists.
            /// </summary>
            public static Type GetType(int systemclass_id)
            {
                using (SystemClass.NewDataContext)
                {
                    IQueryable<tw_SystemClass> sq = GetCachedSystemClasses();

                    if (sq != null)
                    {
                        IQueryable<string> names = sq.Where(sc => sc.SystemClassID == systemclass_id).Select(sc => sc.FullyQualifiedTypeName);
                        string name = names.FirstOrDefault();

                        // Type.GetType returns null rather than throwing when the name cannot be
                        // resolved.
                        if (!string.IsNullOrEmpty(name))
                        {
                            Type dataType = Type.GetType(name.Replace("Galsanex.Platform.Lib","Galsanex.Platform.Application"));
                            return dataType;
                        }
                    }
                    else
                    {
                        throw new Exception("The systemclass id: " + systemclass_id.ToString() + " is unknown.");
                    }
                }

                return null;
            }

            /// <summary>
            /// Yields the data type reported by a fresh instance of the class registered under the
            /// ID, or null at any failed step.
            /// </summary>
            public static Type GetDataType(int SystemClassId)
            {
                using (SystemClass.NewDataContext)
                {
                    Type t = GetType(SystemClassId);
                    if (t != null)
                    {
                        // A null argument array selects the parameterless constructor. Types that
                        // are not IGalsanexPlatformObject give null.
                        IGalsanexPlatformObject tpo = Activator.CreateInstance(t, null) as IGalsanexPlatformObject;
                        if (tpo != null)
                        {
                            return tpo.GetDataType();
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Loads all rows once and returns them as an in-memory queryable, so later Where and
            /// Select calls run as LINQ to Objects.
            /// </summary>
            private static IQueryable<tw_SystemClass> GetCachedSystemClasses()
            {
                if (HttpContext.Current != null)
                {
                    // The check and the fill are not locked, so concurrent first requests may each
                    // load and overwrite the entry, with equal content.
                    if (HttpContext.Current.Cache[_LIST_KEY] == null)
                    {
                        using (PlatformDataContext ctx = NewDataContext)
                        {
                            IQueryable<tw_SystemClass> sq = from sc in ctx.tw_SystemClasses select sc;
                            List<tw_SystemClass> list = sq.ToList();

                            HttpContext.Current.Cache[_LIST_KEY] = list;
                        }
                    }

                    // The entry is read again instead of reusing the local list. If the cache has
                    // already dropped it, cache is null and the method falls through to return
                    // null.
                    List<tw_SystemClass> cache = (HttpContext.Current.Cache[_LIST_KEY] as List<tw_SystemClass>);

                    if (cache != null)
                    {
                        return cache.AsQueryable();
                    }
                }
                else
                {
                    // Outside a web request, a context-free caller such as a background job uses
                    // the static field instead.
                    if (_class_cache == null)
                    {
                        using (PlatformDataContext ctx = NewDataContext)
                        {
                            IQueryable<tw_SystemClass> sq = from sc in ctx.tw_SystemClasses select sc;
                            List<tw_SystemClass> list = sq.ToList();

                            _class_cache = list.AsQueryable();
                        }
                    }

                    return _class_cache;
                }

                return null;
            }

        }
        #endregion

        #region Full
        [XmlType("SystemClassFull", Namespace = "https://www.vendor.example/schemas/SystemClassFull")]
        public class Full : SystemClass, IExtend<SystemClass, SystemClass.Full>
        {
            public Full() : base() { }
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }
        }
        #endregion

        #region Support Classes
        /// <summary>
        /// Refuses every delete routed through the cascading-delete mechanism by throwing before
        /// any validation result is produced.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                throw new Exception("System Classes cannot be deleted in this manner.");
            }
        }
        public class SystemFilters
        {
        }
        #endregion

        #region Constructors
        public SystemClass() { }
        public SystemClass(tw_SystemClass obj) : base(obj) { }
        #endregion

        #region Custom Code
        public override DataContext GetDataContext()
        {
            // Every context built here gets a command timeout of 36000 seconds, so long queries
            // are not cut off by the default.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach its connection string and settings. Each read
        /// returns a new context that the caller must dispose.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new SystemClass().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Any call asking this type for its own class ID throws.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type SystemClass does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "SystemClass"; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Database-assigned key, hidden and read-only in generated forms.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NiceName("System Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public int SystemClassID { get; set; }

        /// <summary>
        /// Stored as "Namespace.Type, AssemblyName" to match the string built in GetClassID;
        /// limited to 255 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Fully Qualified Type Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable]
        [NewValue("")]
        public string FullyQualifiedTypeName { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }
        #endregion

        #region Pick List
        public class SystemClassPickList : PickList
        {
            public override Type OperatingOnType
            {
                get { return typeof(SystemClass); }
                // The setter ignores assignments, so the pick list always operates on SystemClass.
                set {}
            }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.SystemClassView); }
            }

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier qm = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<SystemClass.Full> result = null;

                result = SystemClass.App.Search(qm);

                // When there are no rows, the list holds a single placeholder whose value is null,
                // so callers never receive an empty list.
                if (result == null || result.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }


                // Each item shows the Title and carries the ID as a string, in the Title order set
                // by the query modifier.
                foreach (SystemClass.Full x in result)
                    items.Add(new PickListItem(x.Title.ToString(), x.SystemClassID.ToString()));
                return items;
            }
        }
        #endregion
    }
}

/*
 * Reflection-driven static CRUD helpers are shared by each closed combination of a LINQ object T,
 * its data row Tdata, a read model TFull and a logic class Tapp. New builds a T, fills it from a
 * dictionary, applies default-value and ordering traits, then lets Tapp adjust it. Search opens a
 * DataContext, and search_query builds one Queryable.Select that projects each Tdata row into
 * TFull with joined titles, matching properties, extra selections and foreign keys.
 * QueryModifier.Apply pages the result, then rows pass through Tapp's PostExecute and TFull's
 * AdjustSearchResult. Static fields and caches are held separately for each closed generic type.
 */
using Galsanex.Common.Lib.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    public abstract class GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp>
        where T : GalsanexLinqObject<T, Tdata>
        where Tdata : class
        where TFull : class, IGalsanexLinqObject
        where Tapp : class
    {
        /// <summary>
        /// A null modifier is passed on as is to QueryModifier.Apply, and user-aware filtering is
        /// skipped.
        /// </summary>
        public static PagedResult<TFull> Search(QueryModifier modifier = null)
        {
            return search(modifier);
        }

        /// <summary>
        /// The caller's selections are keyed by TFull property name; Tapp's AdditionalSelections
        /// replace any entry with the same key.
        /// </summary>
        public static PagedResult<TFull> SearchWithAdditionals(QueryModifier modifier, Dictionary<string, Expression<Func<Tdata, object>>> additional_selects)
        {
            return search(modifier, additional_selects);
        }

        public static T New(ParameterDictionary AdditionalValues)
        {
            // T needs a public parameterless constructor, or Activator throws
            // MissingMethodException.
            T result = Activator.CreateInstance(typeof(T)) as T;

            result.ApplyDictionary(AdditionalValues);

            HasNewValues hnv = TraitAttribute.CreateOn<HasNewValues, T>(result);
            if (hnv != null)
            {
                hnv.Apply();
            }

            OrderedTrait ot = TraitAttribute.CreateOn<OrderedTrait, T>(result);
            if (ot != null)
            {
                using (DataContext ctx = DataContext)
                {
                    Table<Tdata> table = GetTable(ctx);
                    Guid? per_parent_guid = null;
                    // The per-parent order is used only when the trait names a parent property and
                    // the caller gave values. Otherwise per_parent_guid stays null.
                    if (!string.IsNullOrEmpty(ot.OrderPerParentPropertyName) && AdditionalValues != null)
                    {
                        per_parent_guid = AdditionalValues.GetValueOr<Guid?>(ot.OrderPerParentPropertyName, null);
                    }
                    // The next order is read from the table in a short-lived context that is
                    // disposed before New returns.
                    int order = ot.GetNextOrder<Tdata>(table, per_parent_guid);
                    result.SetValue(ot.OrderPropertyName, order);
                }
            }

            // GetMethod without FlattenHierarchy finds only a public static method declared on
            // Tapp itself. It is invoked with a null target, so an instance method of that name
            // would throw.
            MethodInfo applier = typeof(Tapp).GetMethod("ApplyAdditionalNewValues");
            if (applier != null)
            {
                result = applier.Invoke(null, new T[] { result }) as T;
            }

            return result;
        }

        /// <summary>
        /// The fallback for ApplyAdditionalNewValues returns the object untouched. The lookup in
        /// New does not find this inherited static method, so a Tapp that wants to adjust new
        /// objects declares its own.
        /// </summary>
        public static T ApplyAdditionalNewValues(T t)
        {
            return t;
        }

        public static T New()
        {
            return New(null);
        }

        /// <summary>
        /// Each read builds a throwaway T only to ask it for a context, so T needs a parameterless
        /// constructor. Callers wrap the result in using and dispose it.
        /// </summary>
        protected static DataContext DataContext
        {
            get
            {
                IGalsanexLinqObject s = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
                return s.GetDataContext();
            }
        }

        public static IQueryable<TFull> search_query(DataContext ctx, QueryModifier qm = null)
        {
            return search_query(ctx, qm, null);
        }

        protected static Table<Tdata> table(DataContext ctx)
        {
            return ctx.GetTable<Tdata>();
        }

        /// <summary>
        /// This is called on a fresh Tapp instance during each search_query. Keys name TFull
        /// properties, and each expression is converted to that property's type.
        /// </summary>
        public abstract Dictionary<string, Expression<Func<Tdata, object>>> AdditionalSelections(DataContext Context);

        /// <summary>
        /// Runs on each row Search returns; a Tapp may override it to complete the row. Returns
        /// the row unchanged by default.
        /// </summary>
        public virtual TFull PostExecute(TFull result) { return result; }

        private static Dictionary<string, Expression<Func<Tdata, object>>> AdditionalSelects()
        {
            return null;
        }

        private static PagedResult<TFull> AdjustSearchResult(PagedResult<TFull> result)
        {
            return result;
        }

        /// <summary>
        /// Implementations return expressions over the whole paged result, keyed by name.
        /// </summary>
        public abstract Dictionary<string, Expression<Func<PagedResult<TFull>, object>>> BigGathers();

        // The assembly's types are scanned once, not on every query (on Mono a scan costs more
        // than the query): the type whose JoinTrait joins Tdata, and each trait's title owners.
        static readonly Lazy<Type> Joiner = new Lazy<Type>(() => Assembly.GetAssembly(typeof(Tdata)).GetTypes().Select(t => new { t, attrs = t.GetCustomAttributes(typeof(JoinTrait), false).Where(a => (a as JoinTrait).JoinDataType == typeof(Tdata)) }).Where(a => a.attrs != null && a.attrs.Count() > 0).Select(a => a.t).FirstOrDefault());
        /// <summary>
        /// This maps a corresponding trait type to the non-nested types that carry it. GetOrAdd may
        /// run the scan more than once when calls race, but all callers get one stored list.
        /// </summary>
        static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, List<Type>> TitleOwners = new System.Collections.Concurrent.ConcurrentDictionary<Type, List<Type>>();

        private static IQueryable<TFull> search_query(DataContext ctx, QueryModifier qm, Dictionary<string, Expression<Func<Tdata, object>>> additional_selects)
        {
            Type main = typeof(Tdata);
            ITable linqSet = ctx.GetTable(main);
            Type tf = typeof(TFull);
            // The projection calls new TFull(new object[] { row }), so this constructor must
            // exist.
            ConstructorInfo ctorInfo = tf.GetConstructor(new Type[] { typeof(object[]) });
            if (ctorInfo == null)
                throw new Exception("A constructor which takes (object[]) is required on " + tf.Name + " in order for it to be used by GalsanexCrudApplicationLogic!");

            // This instance is only tested for IUserAware<TFull>, so TFull also needs a
            // parameterless constructor.
            object tfullTempInstance = Activator.CreateInstance(tf);

            // Set up any additional selections from Tapp.AdditionalSelects
            GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp> createdTapp = Activator.CreateInstance(typeof(Tapp)) as GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp>;
            if (createdTapp != null)
            {
                Dictionary<string, Expression<Func<Tdata, object>>> appselects = createdTapp.AdditionalSelections(ctx);
                if (appselects != null && appselects.Count > 0)
                {
                    if (additional_selects == null)
                        additional_selects = new Dictionary<string, Expression<Func<Tdata, object>>>();
                    foreach (string attr in appselects.Keys)
                        additional_selects[attr] = appselects[attr];
                }
            }

            // These are IQueryable<Tdata> and Expression<Func<Tdata, TFull>>, used to pick the
            // matching Queryable.Select overload.
            Type queryable_type = ExpressionHelper.MakeGeneric(typeof(IQueryable<>), main);
            Type expression_type = ExpressionHelper.MakeGeneric(typeof(Expression<>), ExpressionHelper.MakeGeneric(typeof(Func<,>), main, tf));

            ParameterExpression item = Expression.Parameter(main, "item");
            List<MemberBinding> bindings = new List<MemberBinding>();

            // HAndle joins
            Type joiner = Joiner.Value;
            if (joiner != null)
            {
                // Every JoinTrait on the joiner type is processed here, not only those whose
                // JoinDataType is Tdata.
                List<JoinTrait> joins = joiner.GetCustomAttributes(typeof(JoinTrait), false).Select(jt => jt as JoinTrait).ToList();
                if (joins != null)
                {
                    foreach (JoinTrait j in joins)
                    {
                        PropertyInfo main_prop = main.GetProperty(j.ParentPropertyName);
                        PropertyInfo full_prop = tf.GetProperty(j.ParentTitlePropertyName);
                        // A join is skipped when Tdata lacks the foreign-key property or TFull
                        // lacks the title property.
                        if (main_prop != null && full_prop != null)
                        {
                            Expression title_to_use_expression = null; // Used for Title Expression

                            // These are the Trait Attributes that will have the JoinTrait.  Use the corresponding trait type to offer from that point
                            Type corresponding_trait = j.CorrespondingTraitType;
                            // Owners are non-nested types in Tdata's assembly that carry the
                            // trait, inherited attributes included.
                            List<Type> title_owners = TitleOwners.GetOrAdd(corresponding_trait, c => Assembly.GetAssembly(main).GetTypes().Select(t => new { t, attrs = t.GetCustomAttributes(c, true).FirstOrDefault() }).Where(a => a.attrs != null && !a.t.IsNested).Select(a => a.t).ToList());

                            if (title_owners != null && title_owners.Count > 0)
                            {
                                List<Type> already_samples = new List<Type>();
                                foreach (Type corresponding_data_type in title_owners)
                                {
                                    IGalsanexLinqObject corresponding_data; // This is the Linq data item which we need to look up by the Primary Key
                                    // Owners that are not IGalsanexLinqObject become null and are
                                    // skipped.
                                    corresponding_data = Activator.CreateInstance(corresponding_data_type) as IGalsanexLinqObject;
                                    if (corresponding_data != null)
                                    {
                                        // Get facts and figures from the real data type
                                        Type sub_data_type = corresponding_data.GetDatabaseType();
                                        // Several owners sharing one database type produce a
                                        // single lookup, which keeps the coalesce chain free of
                                        // repeats.
                                        if (already_samples.Contains(sub_data_type))
                                            continue;
                                        already_samples.Add(sub_data_type);

                                        ITable sub_hier_table = ctx.GetTable(sub_data_type);
                                        // Only the first primary key column is matched, so
                                        // composite keys are compared on that column alone.
                                        string subproperty = corresponding_data.PrimaryKeyNames[0];

                                        // Thi sis complex figuring out -- First I need to know if there is an Expression<Func<SubData, string>> so I can just
                                        // Invoke it with the parentProperty expression and get an expression which will calculate the title without another 
                                        // database hit
                                        Type ext_type = typeof(Enumerable);
                                        Type ititle_type = typeof(ITitleExpression<>).MakeGenericType(new Type[] { sub_data_type });
                                        MethodInfo get_title_method = ititle_type.GetMethod("GetTitleExpression");
                                        Expression title_expr = null;
                                        try
                                        {
                                            // Invoke throws when the owner does not implement
                                            // ITitleExpression for this type, or when
                                            // GetTitleExpression itself fails. The empty catch
                                            // turns both cases into the property fallback below.
                                            title_expr = get_title_method.Invoke(corresponding_data, new object[] { ctx }) as Expression;
                                        }
                                        catch { }
                                        PropertyInfo title_prop = sub_data_type.GetProperty("Title");
                                        // Get the property to use IF we don't have an Expression
                                        if (title_expr == null)
                                        {
                                            // The corresponding data type could have a method called GetTitleExpression which would give us an expression to calculate the title
                                            // without an additional database call.  If they don't have one, maybe they have a Title Property
                                            if (title_prop == null)
                                            {
                                                // Find one which thinks itsa string

                                                foreach (PropertyInfo inner in sub_data_type.GetProperties())
                                                {
                                                    // The fallback order is Title, then the first string
                                                    // property, then the first property of any type.
                                                    if (inner.PropertyType == typeof(string))
                                                    {
                                                        title_prop = inner;
                                                        break;
                                                    }
                                                }

                                                if (title_prop == null)
                                                    title_prop = sub_data_type.GetProperties()[0];
                                            }
                                        }

                                        Type property_used_to_get_title_type = corresponding_data.PrimaryKeyProperties[0].PropertyType;
                                        // Value-type keys are cast to Nullable so that a nullable
                                        // foreign key can be compared with a non-nullable primary
                                        // key. For example, Guid becomes Guid?.
                                        if (property_used_to_get_title_type.IsValueType && (!property_used_to_get_title_type.IsGenericType || property_used_to_get_title_type.GetGenericTypeDefinition() != typeof(Nullable<>)))
                                        {
                                            // Expression.TypeAs to a value type is not allowed,
                                            // which is one more reason keys are lifted to
                                            // Nullable. Reference-type keys such as string are
                                            // left as they are.
                                            property_used_to_get_title_type = typeof(Nullable<>).GetGenericTypeDefinition().MakeGenericType(new Type[] { property_used_to_get_title_type });
                                        }

                                        // FirstOrDefault()
                                        Type subPrim_type = ExpressionHelper.MakeGeneric(typeof(IQueryable<>), sub_data_type);

                                        ITable polymorph_table = ctx.GetTable(sub_data_type);

                                        MethodInfo first_or_default = DynamicLinq.GetGenericMethod(ext_type, "FirstOrDefault", new Type[] { sub_data_type }, new Type[] { subPrim_type }, BindingFlags.Public) as MethodInfo;
                                        MethodInfo where_obj = DynamicLinq.GetGenericMethod(typeof(Queryable), "Where", new Type[] { sub_data_type }, new Type[] { ExpressionHelper.MakeGeneric(typeof(IQueryable<>), sub_data_type), ExpressionHelper.MakeGeneric(typeof(Expression<>), ExpressionHelper.MakeGeneric(typeof(Func<,>), sub_data_type, typeof(bool))) }, BindingFlags.Public) as MethodInfo;

                                        ParameterExpression ge = Expression.Parameter(sub_data_type, "subitem");
                                        // The lambda is subitem => (subitem.Key as K?) ==
                                        // (item.ForeignKey as K?), which ties the sub-table lookup
                                        // to the outer row.
                                        LambdaExpression selection_item = Expression.Lambda(
                                                Expression.Equal(
                                                    Expression.TypeAs(
                                                        Expression.Property(ge, subproperty), property_used_to_get_title_type
                                                    ),
                                                    Expression.TypeAs(
                                                        Expression.Property(item, main_prop), property_used_to_get_title_type
                                                    )
                                                ), ge
                                            );

                                        // The result is table.Where(lambda).FirstOrDefault(),
                                        // nested inside the outer Select, so the provider can
                                        // translate it as a correlated subquery.
                                        Expression selection_title_impl = Expression.Call(first_or_default, Expression.Call(where_obj, polymorph_table.Expression, selection_item));
                                        Expression title_expr_for_coalesce = title_expr != null ? Expression.Invoke(title_expr, new Expression[] { selection_title_impl }) : null;
                                        if (title_expr_for_coalesce == null)
                                            title_expr_for_coalesce = Expression.Property(selection_title_impl, title_prop);
                                        if (title_to_use_expression == null)
                                            title_to_use_expression = title_expr_for_coalesce;
                                        else
                                            title_to_use_expression = Expression.Coalesce(title_expr_for_coalesce, title_to_use_expression);
                                    }
                                }
                            }

                            // Put it all together
                            if (title_to_use_expression != null)
                                bindings.Add(Expression.Bind(full_prop, title_to_use_expression));
                        }
                    }
                }
            }

            List<MemberBinding> foreign_key_bindings = ExpressionHelper.GetForeignKeyBindings(ctx, typeof(T), typeof(TFull), item) ?? new List<MemberBinding>();

            MethodInfo select_meth = DynamicLinq.GetGenericMethod(typeof(Queryable), "Select", new Type[] { main, tf }, new Type[] { queryable_type, expression_type }, BindingFlags.Public) as MethodInfo;
            // Each Tdata property with a same-named TFull property is copied. Expression.Bind
            // throws ArgumentException if the types are not assignable.
            foreach (PropertyInfo pi in main.GetProperties())
            {
                PropertyInfo outerinfo = tf.GetProperty(pi.Name);
                if (outerinfo != null)
                    bindings.Add(Expression.Bind(outerinfo, Expression.Property(item, pi.Name)));
            }

            if (additional_selects != null && additional_selects.Count > 0)
            {
                foreach (string s in additional_selects.Keys)
                {
                    PropertyInfo outerinfo = tf.GetProperty(s);
                    if (outerinfo != null)
                    {
                        // The object-typed selection is invoked with the current row and converted
                        // to the property's type. Keys with no matching TFull property are
                        // ignored.
                        bindings.Add(Expression.Bind(outerinfo, Expression.Convert(Expression.Invoke(additional_selects[s], item), outerinfo.PropertyType)));
                    }
                }
            }
            if (foreign_key_bindings != null)
                bindings.AddRange(foreign_key_bindings);
            // All bindings go into one projection: item => new TFull(new object[] { item }) {
            // titles, copies, extras, foreign keys }. Because it is a single expression tree, the
            // provider can turn it into one query.
            MethodCallExpression call = Expression.Call(select_meth, linqSet.Expression, Expression.Lambda(Expression.MemberInit(Expression.New(ctorInfo, Expression.NewArrayInit(typeof(object), new Expression[] { item })), bindings.ToArray()), item));

            IQueryable<TFull> queryable = linqSet.Provider.CreateQuery(call) as IQueryable<TFull>;

            // Filtering applies only when the modifier asks for it and TFull implements
            // IUserAware<TFull>. Otherwise the query is returned unfiltered.
            if (qm != null && qm.UserAware)
            {
                IUserAware<TFull> userAwareObj = tfullTempInstance as IUserAware<TFull>;
                if (userAwareObj != null)
                {
                    queryable = userAwareObj.ApplyUserAwareExpression(ctx, queryable);
                }
            }

            return queryable;
        }

        private static PagedResult<TFull> search(QueryModifier qm)
        {
            PagedResult<TFull> result = search(qm, null);

            return result;
        }

        private static PagedResult<TFull> search(QueryModifier qm, Dictionary<string, Expression<Func<Tdata, object>>> additional_selects)
        {
            // Paging, PostExecute and AdjustSearchResult all run before the context is disposed at
            // the end of this block.
            using (DataContext ctx = DataContext)
            {
                IQueryable<TFull> joiner = search_query(ctx, qm, additional_selects);
                Type tfulltype = typeof(TFull);
                Type t = ExpressionHelper.MakeGeneric(typeof(IQueryable<>), tfulltype);
                Type t2 = ExpressionHelper.MakeGeneric(typeof(PagedResult<>), tfulltype);

                // The generic static QueryModifier.Apply is closed over TFull and invoked with a
                // null target, with qm possibly null.
                MethodBase a = DynamicLinq.GetGenericMethod(typeof(QueryModifier), "Apply", new Type[] { tfulltype }, new Type[] { typeof(DataContext), t, typeof(QueryModifier) }, BindingFlags.Public);

                PagedResult<TFull> result = a.Invoke(null, new object[] { ctx, joiner, qm }) as PagedResult<TFull>;

                // Each row of the page then passes through Tapp's PostExecute.
                var app = Activator.CreateInstance(typeof(Tapp)) as GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp>;
                // Rows are replaced in place by index, so PagedData must allow setting elements. A
                // Tapp that is not this base type skips the step.
                if (app != null && result != null && result.PagedData != null)
                    for (int k = 0; k < result.PagedData.Count; k++)
                        result.PagedData[k] = app.PostExecute(result.PagedData[k]);

                MethodInfo adjuster = typeof(TFull).GetMethod("AdjustSearchResult", new Type[] { typeof(PagedResult<TFull>) });
                // Only a public static AdjustSearchResult on TFull that takes and returns
                // PagedResult<TFull> is used. Otherwise the result is returned unchanged.
                if (adjuster != null && adjuster.IsStatic && adjuster.ReturnType == typeof(PagedResult<TFull>))
                {
                    result = adjuster.Invoke(null, new PagedResult<TFull>[] { result }) as PagedResult<TFull>;
                }

                return result;
            }
        }

        /// <summary>
        /// The delete is only queued, and takes effect when the same context submits its changes.
        /// </summary>
        internal static void queue_for_delete(DataContext ctx, Tdata obj)
        {
            GetTable(ctx).DeleteOnSubmit(obj);
        }

        /// <summary>
        /// The insert is only queued, and takes effect when the same context submits its changes.
        /// </summary>
        internal static void queue_insert(DataContext ctx, Tdata obj)
        {
            GetTable(ctx).InsertOnSubmit(obj);
        }

        internal static Table<Tdata> GetTable(DataContext ctx)
        {
            return ctx.GetTable<Tdata>();
        }

        internal static IQueryable<Tdata> GetQueryable(DataContext ctx)
        {
            return GetTable(ctx).AsQueryable();
        }

        /// <summary>
        /// The cache is per closed generic type and filled on first use. A racing first use may
        /// look the constructor up twice, with the same result.
        /// </summary>
        private static ConstructorInfo _constructor = null;
        internal static ConstructorInfo Constructor
        {
            get
            {
                if (_constructor == null)
                {
                    // A missing T(Tdata) constructor throws on every access, because nothing is
                    // cached.
                    _constructor = typeof(T).GetConstructor(new Type[] { typeof(Tdata) });
                    if (_constructor == null)
                        throw new Exception("The type " + typeof(T).FullName + " does not have a constructor that takes " + typeof(Tdata).FullName + ".  It needs this constructor in order to use GalsanexCrudApplicationLogic");
                }

                return _constructor;
            }
        }

        private static ConstructorInfo _fullconstructor = null;
        internal static ConstructorInfo FullConstructor
        {
            get
            {
                if (_fullconstructor == null)
                {
                    // This needs a TFull constructor taking a single object; a missing one throws
                    // on every access.
                    _fullconstructor = typeof(TFull).GetConstructor(new Type[] { typeof(object) });
                    if (_fullconstructor == null)
                        throw new Exception("The TFull constructor is not intact for a TFull: " + typeof(TFull).FullName);
                }

                return _fullconstructor;
            }
        }

        /// <summary>
        /// Returns true for an empty code or when T has no securable name. Otherwise the result is
        /// PermissionHelper's check of that name and code.
        /// </summary>
        internal static bool HasPermission(string PermissionCode)
        {
            if (string.IsNullOrEmpty(PermissionCode))
                return true; // No permission every fails

            GalsanexLinqObject<T, Tdata> temp = Activator.CreateInstance(typeof(T)) as GalsanexLinqObject<T, Tdata>;

            if (temp != null)
            {
                string securable_name = temp.SecurableName;
                if (!string.IsNullOrEmpty(securable_name))
                    return PermissionHelper.UserHasPermission(securable_name, PermissionCode);
            }

            return true; // No securable name means you're not trying to do anythign special here
        }
    }
}

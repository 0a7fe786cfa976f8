using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using System.Linq.Dynamic;
using LinqKit;
using System.Data.Linq;
using System.Reflection;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Lib
{
	/// <summary>
	/// A set of criteria for applying a standard query against an IQueryable.
	/// </summary>
	public class QueryModifier
	{
		#region Common properties

		/// <summary>Used to ensure that we know that we calling into L2O</summary>
		public bool ForLinq2Objects { get; set; }

		/// <summary>The default start and end points.</summary>
		public Linq.PageBy Paging { get; set; }

		/// <summary>Paging Help</summary>
		public bool HasPaging { get { return Paging != null && Paging.Limit > 0; } }

		/// <summary>The list of sorts to apply.</summary>
		public List<SortBy> Sorts { get; set; }

		/// <summary>Help</summary>
		public bool HasSorts { get { return Sorts != null && Sorts.Count != 0; } }

		/// <summary>Adds a sort so that it hits the end.</summary>
		/// <param name="PropertyName">The property of the object in the collection</param>
		/// <param name="Direction">The sort direction</param>
		public void AddSort(string PropertyName, SortDirection Direction)
		{ AddSort(new Linq.SortBy() { PropertyName = PropertyName, Direction = Direction }); }

		/// <summary>Adds a sory object</summary>
		/// <param name="Sort">The sort to add</param>
		public void AddSort(SortBy Sort)
		{
			if (Sorts == null) Sorts = new List<SortBy>();
			// Duplicates are detected with List.Contains, which compares by SortBy's equality.
			if (!Sorts.Contains(Sort)) Sorts.Add(Sort);
		}

		/// <summary>Used to specify a start date for a report</summary>
		public DateTime? StartDate { get; set; }

		/// <summary>Used to specify a start date for a report</summary>
		public DateTime? EndDate { get; set; }

		/// <summary>Determines which records are returned.</summary>
		public List<ColumnFilter> ColumnFilters { get; set; }

		/// <summary>Add a simple column filter for queries</summary>
		/// <param name="filter">The filter to add.</param>
		public bool HasColumnFilters { get { return ColumnFilters != null && ColumnFilters.Count > 0; } }

		public void AddColumnFilter(ColumnFilter filter)
		{
			if (filter == null) return;
			if (ColumnFilters == null) ColumnFilters = new List<ColumnFilter>();
			ColumnFilters.Add(filter);
		}

		/// <summary>
		/// An id to a filter to apply.
		/// </summary>
		public Guid? FilterID { get; set; }

		/// <summary>
		/// Runtime parameters for the filter. 
		/// </summary>
		public RuntimeFilterParameter[] FilterParameters { get; set; }

		/// <summary>
		/// A system filter value.
		/// </summary>
		public string SystemFilterID { get; set; }

		/// <summary>System filter parameters</summary>
		public ParameterDictionary SystemFilterParameters { get; set; }

		/// <summary>Determines which records are returned.</summary>
		public WhereConditionGroup WhereClause { get; set; }

		/// <summary>Determines which records are returned.</summary>
		public List<SearchTerm> Searches { get; set; }

		/// <summary>Determines if there are terms that should be applied.</summary>
		public bool HasSearches { get { return Searches != null && Searches.Count > 0; } }

		/// <summary>
		/// Determines whether to ignore UserID in queries. Typically good for kiosk use or where you see a list of records for a user.
		/// </summary>
		public bool UserAware { get; set; }
		/// <summary>
		/// Excluded from script serialization, so a deserialized instance gets a new empty Map.
		/// </summary>
		[ScriptIgnore]
		/// <summary>Contains a config of the types and parameter names so that we can automatically apply the correct params to queries.</summary>
		public Dictionary<Type, Dictionary<string, string>> Map = new Dictionary<Type, Dictionary<string, string>>();
		/// <summary>
		/// An item for mapping property names on types to property names on data entities.
		/// </summary>
		/// <param name="property_name">The name of the property to get the entity property name for</param>
		/// <returns></returns>
		public QueryModifierMappingResult GetMappingFor(string property_name)
		{
			if (Map != null)
			{
				// The first type that has the property wins; the order follows dictionary
				// enumeration.
				foreach (Type ToT in Map.Keys)
				{
					if (Map[ToT].ContainsKey(property_name))
					{
						return new QueryModifierMappingResult() { Type = ToT, PropertyName = Map[ToT][property_name] };
					}
				}
			}
			return null;
		}

		#endregion Common properties

		/// <summary>
		/// Ensures that at least one sort is present, takes params.
		/// </summary>
		/// <param name="existing">The possibly preexisting qm.</param>
		/// <param name="property">The property to default sort to</param>
		/// <returns>A qm that has sorting.</returns>
		public static QueryModifier EnsureDefaultSorting(QueryModifier existing, string property, SortDirection direction)
		{
			if (existing == null) existing = new QueryModifier();
			if (!existing.HasSorts)
			{
				// Sorts already present are left unchanged; only an empty or null list is
				// replaced.
				existing.Sorts = new List<SortBy>() { new SortBy() { PropertyName = property, Direction = direction } };
			}
			return existing;
		}

		/// <summary>
		/// A convenience to add a search and return the original qm so that
		/// chaining is possible.
		/// </summary>
		/// <param name="property">The property in the prop on the source entity</param>
		/// <param name="value">The search value</param>
		/// <returns>This instance.</returns>
		public QueryModifier AddSearch(string property, string value)
		{
			// Creates the list on first use so callers can chain without initializing Searches.
			Searches = Searches ?? new List<SearchTerm>();
			Searches.Add(new SearchTerm(property, value));
			return this;
		}

		/// <summary>
		/// Goes ober all sorts and if there are matches in the map, the sort is replaced.
		/// </summary>
		/// <param name="map">Thee maap.</param>
		public void ApplyParameterMapToSorts(ParameterMap map)
		{
			if (map != null && Sorts != null && Sorts.Count > 0)
			{
				foreach (SortBy sort in Sorts)
				{
					string prop = sort.PropertyName;
					// Sort objects are changed in place, so any other holder of these SortBy
					// instances sees the new names.
					if (map.ContainsKey(prop)) sort.PropertyName = map[prop];
				}
			}
		}

		/// <summary>
		/// Ensures that at least one sort is present.
		/// </summary>
		/// <param name="existing">The possibly preexisting qm.</param>
		/// <param name="property">The property to default sort to</param>
		/// <returns>A qm that has sorting.</returns>
		public static QueryModifier EnsureDefaultSorting(QueryModifier existing, string property)
		{
			return EnsureDefaultSorting(existing, property, SortDirection.Ascending);
		}

		/// <summary>
		/// A new object that has no sorts and no slices so it pulls back everything.
		/// </summary>
		public static QueryModifier NoModifiers
		{
			get
			{
				// A new instance on every access, so callers can change it without affecting
				// others.
				return new QueryModifier();
			}
		}

		/// <summary>
		/// Assembles a great where clause as long as all used columns are in the field list
		/// that's passed in.  The actual selects in the query must be present.
		/// </summary>
		/// <returns></returns>
		public WhereConditionGroup GetConsolidatedWhereConditionGroup()
		{
			WhereConditionGroup toret = new WhereConditionGroup();
			WhereConditionGroup cfield = null;

			// ADD FIELDS
			if (ColumnFilters != null && ColumnFilters.Count > 0)
			{
				cfield = new WhereConditionGroup();

				bool isfirst = true;
				foreach (ColumnFilter cf in ColumnFilters)
				{
					// A missing type is treated as "string", which keeps the "Equals" conditional.
					string dtype = (cf.Type ?? "string").ToLower();
					string conditional = "Equals";

					// Booleans, integers and Guids use "Equal", other types use "Equals".
					if (dtype == "boolean" || dtype == "bool" || dtype == "system.boolean" || dtype == "int" || dtype == "integer" || dtype == "system.int32" || dtype == "system.int64"
						|| dtype == "guid" || dtype == "system.guid")
						conditional = "Equal";

					string val = cf.Value;
					// Only the type "guid" turns the empty Guid into null; "system.guid" keeps the
					// zero Guid text.
					if (dtype == "guid" && val == Guid.Empty.ToString()) val = null;

					// Every column filter is ANDed; isfirst is never reset, and both branches give
					// And.
					cfield.Add(new WhereCondition()
					{
						Conditional = conditional,
						Operator = isfirst ? WhereGroupOperator.And : WhereGroupOperator.And,
						PropertyName = cf.PropertyName,
						Value = val
					});

				}
			}

			// begin subgroup
			if (cfield != null) toret.Add(new WhereCondition() { Subgroup = cfield, Operator = WhereGroupOperator.And });


			// COMBINE SAVED FILTERS AND WHERE CLAUSE

			if (WhereClause != null) toret.Add(new WhereCondition() { Subgroup = WhereClause, Operator = WhereGroupOperator.And });
			else
			{
				// An explicit WhereClause replaces both the saved filter and the system filter;
				// they are applied only when WhereClause is null.
				if (FilterID.HasValue && FilterID != Guid.Empty)
				{
					IFilterProvider prov = FilterProviderHelper.Provider;

					if (prov != null)
					{
						// The saved filter is resolved with the runtime FilterParameters; if the
						// provider or the filter is missing, nothing is added.
						WhereConditionGroup savedfilter = prov.GetGroup(FilterID.Value, FilterParameters);
						if (savedfilter != null)
						{
							toret.Add(new WhereCondition()
							{
								// explicitly don't filter on userid if not asked
								AppliesTo = null,
								Subgroup = savedfilter,
								Operator = WhereGroupOperator.And
							});
						}
					}
				}

				if (!string.IsNullOrEmpty(SystemFilterID))
				{
					WhereConditionGroup syscond = new WhereConditionGroup();
					syscond.Add(new WhereCondition()
					{
						SystemFilterID = SystemFilterID,
						RuntimeSystemFilterParameters = SystemFilterParameters
					});

					toret.Add(new WhereCondition()
					{
						// explicitly don't filter on userid if not asked
						AppliesTo = null,
						Subgroup = syscond,
						Operator = WhereGroupOperator.And
					});
				}
			}

			return toret;
		}

		/// <summary>
		/// Applies the crierai aboev with all lower order elements to the query.  Returns the IQueryable.
		/// </summary>
		/// <typeparam name="T">The type of entity the query will return</typeparam>
		/// <param name="ctx">A data context</param>
		/// <param name="query">The query that hold everything</param>
		/// <param name="modifier">The modifier to apply</param>
		/// <returns>A paged result.</returns>
		public static PagedResult<T> Apply<T>(DataContext ctx, IQueryable<T> query, QueryModifier modifier)
			where T : class
		{
			// The identity converter keeps the entities as they are.
			return Apply<T, T>(ctx, query, modifier, a => a);
		}

		/// <summary>
		/// Applies the raw rows returned for this entity and converts them to type K.
		/// </summary>
		/// <typeparam name="T">The type of entity the query will return</typeparam>
		/// <typeparam name="K">The type to convert to</typeparam>
		/// <param name="ctx">A data context</param>
		/// <param name="query">The query that hold everything</param>
		/// <param name="modifier">The modifier to apply</param>
		/// <param name="converter">A method to perform the data conversion.</param>
		/// <returns>A paged result.</returns>
		public static PagedResult<K> Apply<T, K>(DataContext ctx, IQueryable<T> query, QueryModifier modifier, Func<T, K> converter) 
			where T : class
			where K : class
		{
			ValidateParameter.EnsureObjectIsNotNull<QueryModifier>(query, "query", "Apply<T,K>", true);
			ValidateParameter.EnsureObjectIsNotNull<QueryModifier>(converter, "converter", "Apply<T,K>", true);

			if (modifier == null) modifier = NoModifiers;

			PagedResult<K> toret = new PagedResult<K>();

			// The where and search steps come first so the count below covers the filtered rows,
			// not the whole table.
			query = modifier.ApplyWhere(ctx, query);		// we need the filter set
			query = modifier.ApplySearch(query);	// apply searches
			int count = 0;
			if (modifier.HasPaging)
			{
				// Counting only happens with paging; without it the list length is the total,
				// which saves a database round trip.
				count = query.Count(); // filter sets applied and search terms used
			}
			query = modifier.ApplySorts(query);
			// Paging comes after sorting, so Skip/Take pick a stable page in the sorted order.
			query = modifier.ApplyPaging(query);
			List<K> list = new List<K>();
			foreach (T t in query) list.Add(converter.Invoke(t));
			toret.PagedData = list;
			// With paging this is the full filtered count, e.g. 230 rows with Limit 25 still
			// reports 230 while PagedData holds 25.
			toret.TotalRecords = modifier.HasPaging ? count : list.Count;

			return toret;
		}

		/// <summary>
		/// An alternative to Apply<>, where this version just returns the IEnumerable data so that
		/// we don't have to load generics and can break encapsulation.  Please use Apply<> when
		/// you can.
		/// </summary>
		/// <typeparam name="T">The type of entity the query will return</typeparam>
		/// <param name="ctx">A data context</param>
		/// <param name="query">The query that hold everything</param>
		/// <param name="modifier">The modifier to apply</param>
		/// <returns>A paged result.</returns>
		public static System.Collections.IEnumerable SimpleApply<T>(DataContext ctx, IQueryable<T> query, QueryModifier modifier)
			where T : class
		{
			PagedResult<T> pr = Apply<T>(ctx, query, modifier);
			if (pr != null) return pr.GetData();
			return null;
		}

		/// <summary>
		/// Applies the where conditions and sorts.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="ctx"></param>
		/// <param name="query"></param>
		/// <param name="modifier"></param>
		/// <returns></returns>
		public static IQueryable<T> ApplyToJoin<T>(DataContext ctx, IQueryable<T> query, QueryModifier modifier)
			where T : class
		{
			ValidateParameter.EnsureObjectIsNotNull<QueryModifier>(query, "query", "ApplyToJoin<T>", true);
			// Like PrepareQuery, searches and paging are not applied here.
			if (modifier == null) modifier = NoModifiers;
			query = modifier.ApplyWhere(ctx, query);
			query = modifier.ApplySorts(query);
			return query;
		}

		/// <summary>
		/// Returns a configured queryable after the operations. The sorts and filters are applied and the IQ
		/// is returned.
		/// </summary>
		/// <typeparam name="T">Type</typeparam>
		/// <param name="ctx">Data context</param>
		/// <param name="query">The existing query</param>
		/// <param name="modifier">The </param>
		/// <returns></returns>
		public static IQueryable<T> PrepareQuery<T>(DataContext ctx, IQueryable<T> query, QueryModifier modifier)
			where T : class
		{
			ValidateParameter.EnsureObjectIsNotNull<QueryModifier>(query, "query", "PrepareQuery<T>", true);
			if (modifier == null) modifier = NoModifiers;
			query = modifier.ApplyWhere(ctx, query);
			query = modifier.ApplySorts(query);
			return query;
		}

		/// <summary>
		/// Returns a configured queryable after the operations. The sorts and filters are applied and the IQ
		/// is returned.
		/// </summary>
		/// <typeparam name="T">Type</typeparam>
		/// <param name="ctx">Data context</param>
		/// <param name="query">The existing query</param>
		/// <param name="modifier">The </param>
		/// <returns></returns>
		public static IQueryable<T> PrepareQueryWithSearches<T>(DataContext ctx, IQueryable<T> query, QueryModifier modifier)
			where T : class
		{
			ValidateParameter.EnsureObjectIsNotNull<QueryModifier>(query, "query", "PrepareQuery<T>", true);
			if (modifier == null) modifier = NoModifiers;
			query = modifier.ApplyWhere(ctx, query);
			query = modifier.ApplySearch(query);
			query = modifier.ApplySorts(query);
			return query;
		}

		/// <summary>
		/// Applies a basic search.
		/// </summary>
		/// <typeparam name="T">The type of item for the IQueryable.</typeparam>
		/// <param name="query">The query to search.</param>
		/// <returns>The modified IQueryable.</returns>
		public IQueryable<T> ApplySearch<T>(IQueryable<T> query)
		{
			Type type = typeof(T);

			if (Searches != null && Searches.Count > 0)
			{
				Expression<Func<T, bool>> criteria = null;

				foreach (SearchTerm arch in Searches)
				{
					// Terms naming a property that T lacks are skipped rather than failing.
					if (arch.PropertyName != null && type.GetProperty(arch.PropertyName) != null)
					{
						// In memory IndexOf is used; for database queries Contains is used.
						string method = ForLinq2Objects ? "IndexOf" : "Contains";
						Expression<Func<T, bool>> test =
							DynamicLinq.BuildComparisonExpression<T>(arch.PropertyName, method, arch.Value);
						if (test != null)
						{
							// Terms are ORed, so a row matching any one term is kept.
							if (criteria == null) criteria = test;
							else criteria = criteria.Or(test);
						}
					}
				}
				if (criteria == null) return query; // nop
				else return query.Where(criteria);
			}
			else return query;
		}

		/// <summary>
		/// Applies ordering expressions to the query and returns the IQueryable.
		/// </summary>
		/// <typeparam name="T">The type of the items in the query.  This is checked to
		/// ensure that the specified properties to sort against are in the type.</typeparam>
		/// <param name="query">The query to modify.</param>
		/// <returns>A modified IQueryable.</returns>
		public IQueryable<T> ApplySorts<T>(IQueryable<T> query)
		{
			List<Linq.SortBy> use = Sorts ?? new List<Linq.SortBy>();
			if ((use == null || use.Count == 0) && typeof(ISortable).IsAssignableFrom(typeof(T)))
			{
				ISortable pref = (ISortable)Activator.CreateInstance(typeof(T));
				if (pref != null)
				{
					use.Add(new Linq.SortBy() { PropertyName = pref.DefaultSortProperty, Direction = SortDirection.Ascending });
				}
			}
			// With no sorts the query's own order is left untouched.
			if (use.Count == 0) return query;

			Type type = typeof(T);
			// Applied in reverse so the first sort ends up as the primary ordering, assuming each
			// SortBy.Apply orders the query afresh.
			for (int i = use.Count - 1; i >= 0; i--)
			{
				SortBy by = use[i];
				// Sorts on properties T lacks are skipped silently.
				if (type.GetProperty(by.PropertyName) != null) query = by.Apply(query);
			}

			return query;

		}

		/// <summary>
		/// Handles the paging.
		/// </summary>
		/// <typeparam name="T">The type of the underlying entity.</typeparam>
		/// <param name="query">The query to apply to.</param>
		/// <returns>The query</returns>
		private IQueryable<T> ApplyPaging<T>(IQueryable<T> query)
		{
			if (Paging != null && Paging.Limit > 0)
			{
				// Start is the number of rows skipped, e.g. Start 50 with Limit 25 returns rows 51
				// to 75.
				query = query.Skip(Paging.Start);
				query = query.Take(Paging.Limit);
			}
			return query;
		}

		/// <summary>
		/// Applies all of the filters and combines them.
		/// </summary>
		/// <typeparam name="T">The queryable type</typeparam>
		/// <param name="ctx">The context from which the query has been generated.</param>
		/// <param name="query">The existing query.</param>
		/// <returns></returns>
		private IQueryable<T> ApplyWhere<T>(DataContext ctx, IQueryable<T> query)
			where T : class
		{
			WhereConditionGroup toret = GetConsolidatedWhereConditionGroup();

			// A null expression means no conditions, and the query is returned unfiltered.
			Expression<Func<T, bool>> e = toret.BuildWhereExpression<T>(ctx);
			if (e != null)
				return query.Where(e);

			return query;
		}

		/// <summary>Quickly produces a QM.</summary>
		/// <param name="propertyName">The property to sort against</param>
		/// <param name="direction">Ascending to keep</param>
		/// <returns>A new QM</returns>
		public static QueryModifier SingleSort(string propertyName, SortDirection direction)
		{
			return new QueryModifier() 
			{ 
				Sorts = new List<SortBy>(){
					new SortBy(){
						PropertyName = propertyName,
						Direction = direction
					}
				}
			};
		}

		/// <summary>
		/// Produces a QM with a single set of info.
		/// </summary>
		/// <param name="PropertyName">The property to get data for</param>
		/// <param name="Value">The desired value</param>
		/// <returns>A QM at the ready.</returns>
		public static QueryModifier SingleColumnFilter(string PropertyName, object Value)
		{
			string value_type = "string";
			// Only Guid, int and bool get a typed filter; every other value, including long, is
			// compared as a string.
			if (Value is Guid) value_type = "guid";
			else if (Value is int) value_type = "int";
			else if (Value is bool) value_type = "bool";
			
			return new QueryModifier(){
				ColumnFilters = new List<ColumnFilter>(){
					new ColumnFilter(){
						PropertyName = PropertyName,
						Type = value_type,
						Value = Value == null ? null : Value.ToString()
					}
				}
			};
		}

		/// <summary>
		/// Creates a single QM with a single property and value to serarch against.
		/// </summary>
		/// <param name="PropertyName">The name from the prime entity whose value is to be searched</param>
		/// <param name="value">The search term</param>
		/// <returns></returns>
		public static QueryModifier SingleSearch(string PropertyName, object value)
		{
			// The value is searched as text, so a null value gives a search term with a null
			// value.
			string value_string = value == null ? null : value.ToString();
			return new QueryModifier(){
				Searches = new List<SearchTerm>(){
					new SearchTerm(
						PropertyName, value_string
					)
				}
			};
		}
	}

	/// <summary>
	/// Contains info about the resulting field.
	/// </summary>
	public class QueryModifierMappingResult
	{
		/// <summary>ToC</summary>
		public Type Type { get; set; }

		/// <summary>ToC</summary>
		public string PropertyName { get; set; }
	}
}

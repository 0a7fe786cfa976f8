/*
 * Implements the application logic for filter conditions. A condition belongs to a parent filter
 * through ParentFilterID and can nest another filter through FilterID. Search adds per-row
 * selections and then moves unpublished nested filters into QuickFilterID. Update gives the
 * condition a readable Title, saves it and its system filter parameters, and recounts LastCount
 * through the IFilterable implementation of the filter's operating type, all inside one
 * read-committed transaction. GetAllowRuntimeForFilter walks the nested filter tree with a
 * recursive SQL query and applies runtime parameter values to the editable conditions.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class FilterCondition
    {
        public partial class App
        {
            /// <summary>
            /// Returns the conditions hanging from the specified parent filter
            /// </summary>
            public static PagedResult<Full> GetByParentFilterID(Guid ParentFilterID, QueryModifier modifier = null)
            {
                // The column filter is added to the modifier object that was passed in, so a
                // caller that reuses one modifier for several calls keeps the ParentFilterID
                // filter from earlier calls.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentFilterID", "System.Guid", ParentFilterID.ToString()));
                // This calls the Search of this class, so quick filter conditions come back with
                // QuickFilterID set and FilterID cleared.
                return Search(modifier);
            }

            /// <summary>
            /// Returns a new condition tied to the specified parent filter
            /// </summary>
            public static FilterCondition NewWithParentFilterID(Guid ParentFilterID)
            {
                // The dictionary supplies the starting value of ParentFilterID to New, and New
                // fills every other field with its defaults.
                FilterCondition condition = New(new ParameterDictionary().AddTo("ParentFilterID", ParentFilterID));
                return condition;
            }

            /// <summary>
            /// Returns the conditions which nest the specified filter
            /// </summary>
            public static PagedResult<Full> GetByFilterID(Guid FilterID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FilterID", "System.Guid", FilterID.ToString()));
                // Conditions that nest a quick filter come back from Search with FilterID cleared,
                // although they matched on FilterID here.
                return Search(modifier);
            }

            /// <summary>
            /// Returns a new condition nesting the specified filter
            /// </summary>
            public static FilterCondition NewWithFilterID(Guid FilterID)
            {
                FilterCondition condition = New(new ParameterDictionary().AddTo("FilterID", FilterID));
                return condition;
            }

            /// <summary>
            /// Adds the quick filter flag and the operating types of the related filters to the selection
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_FilterCondition, object>>> AdditionalSelections(DataContext Context)
            {
                // Each key names a Full property and each expression is evaluated per row inside
                // the same query. Search relies on the IsQuickFilter entry.
                Dictionary<string, Expression<Func<tw_FilterCondition, object>>> selections = new Dictionary<string, Expression<Func<tw_FilterCondition, object>>>();

                // A condition counts as a quick filter when the filter it nests is not published.
                selections.Add("IsQuickFilter", x => Context.GetTable<tw_Filter>()
                    .Where(f => f.FilterID == x.FilterID)
                    .FirstOrDefault().IsPublished == false);

                // This gives the display Title of the system class whose FullyQualifiedTypeName
                // equals the nested filter's OperatingOnType, not the type name itself.
                selections.Add("FilterOperatingOnType", x => Context.GetTable<tw_Filter>()
                    .Where(f => f.FilterID == x.FilterID)
                    .Join(Context.GetTable<tw_SystemClass>(), filter => filter.OperatingOnType, systemClass => systemClass.FullyQualifiedTypeName, (filter, systemClass) => systemClass.Title)
                    .FirstOrDefault());

                // This gives the raw OperatingOnType type name, and it comes from the parent
                // filter, not the nested one.
                selections.Add("OperatingOnType", x => Context.GetTable<tw_Filter>()
                    .Where(f => f.FilterID == x.ParentFilterID)
                    .Select(f => f.OperatingOnType)
                    .FirstOrDefault());

                return selections;
            }

            /// <summary>
            /// Searches the conditions, moving the filter of quick filter conditions to QuickFilterID
            /// </summary>
            public static new PagedResult<Full> Search(QueryModifier modifier = null)
            {
                // The generic base is called by name because this method hides the inherited
                // Search, and an unqualified call would call itself.
                PagedResult<Full> results = GalsanexCrudApplicationLogicBase<FilterCondition, tw_FilterCondition, Full, App>.Search(modifier);

                if (results != null)
                {
                    foreach (Full condition in results)
                    {
                        // IsQuickFilter is nullable, so a null value is treated the same as false.
                        if (condition.IsQuickFilter == true)
                        {
                            // For example, a condition that nests unpublished filter G comes back
                            // with QuickFilterID = G and FilterID = null. Only the returned
                            // objects change; nothing is saved.
                            condition.QuickFilterID = condition.FilterID;
                            condition.FilterID = null;
                        }
                    }
                }

                return results;
            }

            /// <summary>
            /// Returns the conditions of the filter which may be edited at runtime, with the runtime values applied
            /// </summary>
            public static List<Full> GetAllowRuntimeForFilter(Guid FilterID, Nullable<Guid> RuntimeFilterParameterTemplateID, ParameterDictionary ExistingRuntimeParameters)
            {
                Filter filter = Filter.App.Get(FilterID);

                // A template is loaded only when an ID is given. Its recorded changes take
                // priority over ExistingRuntimeParameters.
                RuntimeFilterParameterTemplate.Full template = RuntimeFilterParameterTemplateID.HasValue ? RuntimeFilterParameterTemplate.App.GetWithChangesIntact(RuntimeFilterParameterTemplateID.Value) : null;

                ParameterDictionary runtimeValues = template == null ? null : template.ChangesAsDictionary;

                // The caller's parameters are used only when there is no template, or when the
                // template has no change dictionary.
                if (runtimeValues == null && ExistingRuntimeParameters != null)
                    runtimeValues = ExistingRuntimeParameters;

                // The result holds the conditions of this filter and of every filter nested below
                // it, deepest level first.
                List<Full> conditions = GetAllForFilter(FilterID);

                if (conditions != null)
                {
                    // Only conditions that nest no filter and that allow runtime editing are kept.
                    conditions = conditions.Where(x => !x.FilterID.HasValue).Where(x => x.AllowRuntime).ToList();

                    foreach (Full condition in conditions)
                    {
                        // Runtime values are keyed by the condition ID in lowercase hyphenated
                        // GUID form.
                        string key = condition.FilterConditionID.ToString().ToLower();

                        // When there are no runtime values for this condition, parameters stays
                        // null and the stored values are kept.
                        ParameterDictionary parameters = runtimeValues != null && runtimeValues.ContainsKey(key) ? new ParameterDictionary(runtimeValues[key]) : null;

                        // A system filter condition receives its raw parameters and skips the
                        // property, conditional and value overlay below.
                        if (!string.IsNullOrEmpty(condition.SystemFilter))
                        {
                            condition.SystemFilterParameters = parameters;
                            continue;
                        }

                        if (condition.FilterID.HasValue)
                            continue;

                        // When parameters exist, every missing key overwrites the stored value
                        // with null. Value falls back to TextValue, so { TextValue: "x" } sets
                        // Value to "x".
                        if (parameters != null)
                        {
                            condition.PropertyName = parameters.GetValueOr<string>("PropertyName", null);
                            condition.Conditional = parameters.GetValueOr<string>("Conditional", null);
                            condition.Value = parameters.GetValueOr<string>("Value", parameters.GetValueOr<string>("TextValue", null));
                        }

                        // The property type is derived from the condition's current values,
                        // including the runtime overrides applied just above.
                        string propertyType = new FilterConditionView().DerivePropertyType(new ParameterDictionary(condition));

                        condition.PropertyType = propertyType;

                        // Only one of the typed value fields is filled. Convert.ToDecimal turns a
                        // null Value into 0 and throws on text that is not a number.
                        if (propertyType == "datetime")
                            condition.DateTimeValue = condition.Value;
                        else if (propertyType == "number")
                            condition.NumberValue = Convert.ToDecimal(condition.Value);
                        else
                            condition.TextValue = condition.Value;
                    }
                }

                return conditions;
            }

            /// <summary>
            /// Copies the condition with the specified ID, along with its meta data values, optionally to a new parent filter
            /// </summary>
            public static ValidationResultCollection Copy(Guid FilterConditionID, Nullable<Guid> NewParentFilterID)
            {
                // The copy of the condition and the copies of its meta data values are committed
                // together, and only when every save succeeds.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    // An empty GUID is rejected before any lookup.
                    ValidateParameter.EnsureGuidIsNotEmpty<App>(FilterConditionID, "FilterConditionID", "Copy", true);

                    FilterCondition existing = Get(FilterConditionID);

                    if (existing == null)
                        throw new Exception("The FilterConditionID specified in Copy does not exist!");

                    // New assigns the next Order within the target parent filter. The target is
                    // the new parent when one is given, otherwise the original parent.
                    FilterCondition copy = New(new ParameterDictionary().AddTo("ParentFilterID", NewParentFilterID ?? existing.ParentFilterID));

                    //Keep the order assigned to the new condition
                    int order = copy.Order;

                    // The copy takes every property of the existing condition, including its ID,
                    // Order and ParentFilterID. The next lines restore the ones that must differ.
                    Extension.CopyProperties(copy, existing);

                    copy.FilterConditionID = Guid.NewGuid();
                    copy.Order = order;

                    // This is needed because CopyProperties overwrote ParentFilterID with the
                    // original parent's ID.
                    if (NewParentFilterID.HasValue)
                        copy.ParentFilterID = NewParentFilterID.Value;

                    ValidationResultCollection res = ValidationResultCollection.Success;

                    // Meta data values are linked to the condition through ParentID =
                    // FilterConditionID.
                    PagedResult<MetaDataValue.Full> values = MetaDataValue.App.GetByParentID(FilterConditionID, null);

                    if (values != null && values.Count > 0)
                    {
                        foreach (MetaDataValue.Full value in values)
                        {
                            MetaDataValue newValue = new MetaDataValue();

                            Extension.CopyProperties(newValue, value);

                            newValue.MetaDataValueID = Guid.NewGuid();
                            newValue.ParentID = copy.FilterConditionID;

                            // Results are accumulated rather than checked one by one. A failed
                            // save does not stop the loop, but it stops ts.Complete, so the whole
                            // copy rolls back.
                            res += MetaDataValue.App.Update(newValue);
                        }
                    }

                    // The condition itself is saved after its meta data values, inside the same
                    // transaction.
                    res += Update(copy);

                    if (res.WasSuccessful)
                        ts.Complete();

                    return res;
                }
            }

            /// <summary>
            /// Recounts the records matched by the specified condition and stores the count in LastCount
            /// </summary>
            public static ValidationResultCollection RefreshLastCount(Guid FilterConditionID)
            {
                // All failures here are raised as exceptions, not as validation results, so
                // Update's transaction is not completed when this method throws.
                ValidateParameter.EnsureGuidIsNotEmpty<App>(FilterConditionID, "FilterConditionID", "RefreshLastCount", true);

                FilterCondition condition = Get(FilterConditionID);

                if (condition == null)
                    throw new Exception("The FilterConditionID specified in RefreshLastCount does not exist!");

                // The count runs against the nested filter when there is one, otherwise against
                // the parent filter. For example, with FilterID = null and ParentFilterID = P,
                // filter P is used.
                Guid filterID = condition.FilterID ?? condition.ParentFilterID;

                Filter filter = Filter.App.Get(filterID);

                if (filter == null)
                    throw new Exception("The filter this condition is tied to does not exist!");

                if (string.IsNullOrEmpty(filter.OperatingOnType))
                    throw new Exception("The parent filter of this condition does not have an OperatingOnType!  I cannot update the LastCount becase of this.");

                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or mscorlib.
                Type type = Type.GetType(filter.OperatingOnType);

                if (type == null)
                    throw new Exception("The operating type for the parent filter cannot be instantiated! (" + filter.OperatingOnType + ")");

                // Activator.CreateInstance needs a public parameterless constructor and throws
                // when there is none.
                IFilterable filterable = Activator.CreateInstance(type) as IFilterable;

                if (filterable == null)
                    throw new Exception("I cannot refresh the Last Count of a data type which is not IFilterable, sorry! (" + type.ToString() + ")");

                // RawUpdate is reached through the interface. It writes LastCount without going
                // through App.Update, which itself calls this method.
                IGalsanexLinqObject linqObject = condition;

                // The operating type's IFilterable implementation produces the count from the
                // condition ID.
                int count = filterable.GetFilterCount(FilterConditionID);

                linqObject.RawUpdate(new ParameterDictionary().AddTo("LastCount", count));

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Updates the condition, deriving its title from system filter parameters or a foreign key value, then refreshes its last count
            /// </summary>
            public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The title changes, the saved row, the meta data values and the LastCount update
                // all share this read-committed transaction.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    // System filter parameters are only considered when they arrive as a
                    // Dictionary<string, object>.
                    Dictionary<string, object> systemFilterParameters = Changes.GetValueOr<Dictionary<string, object>>("SystemFilterParameters", null);

                    if (systemFilterParameters != null)
                    {
                        string systemFilter = Changes.GetValueOr<string>("SystemFilter", null);

                        // When the changes do not name a system filter, the stored condition's
                        // system filter is used to render the description.
                        if (string.IsNullOrEmpty(systemFilter))
                        {
                            FilterCondition existing = Get(PrimaryKeyID);

                            if (existing != null)
                                systemFilter = existing.SystemFilter;
                        }

                        if (!string.IsNullOrEmpty(systemFilter))
                        {
                            // A non-empty rendered description replaces Title. The foreign key
                            // step below may overwrite it again.
                            string description = Galsanex.Common.Lib.SystemFilter.RenderDescription(systemFilter, new ParameterDictionary(systemFilterParameters));

                            if (!string.IsNullOrEmpty(description))
                                Changes["Title"] = description;
                        }
                    }

                    string propertyName = Changes.GetValueOr<string>("PropertyName", null);

                    // A property whose name ends in "ID" is treated as a foreign key. For example,
                    // PropertyName "CityID", Conditional "Equal" and a GUID Value produce the
                    // Title "City Equal" followed by the title of the referenced record.
                    if (!string.IsNullOrEmpty(propertyName) && propertyName.EndsWith("ID"))
                    {
                        string conditional = Changes.GetValueOr<string>("Conditional", null);
                        string value = Changes.GetValueOr<string>("Value", null);
                        Nullable<Guid> parentFilterID = Changes.GetValueOr<Nullable<Guid>>("ParentFilterID", null);

                        // ParentFilterID, Conditional and Value are read only from Changes. A
                        // partial update that leaves any of them out keeps the existing Title.
                        if (parentFilterID.HasValue && !string.IsNullOrEmpty(conditional) && !string.IsNullOrEmpty(value))
                        {
                            Filter filter = Filter.App.Get(parentFilterID.Value);

                            if (filter != null)
                            {
                                // Any exception raised during the lookup, such as a Value that is
                                // not a GUID, is swallowed.
                                try
                                {
                                    string title = GetForeignKeyTitle(filter.OperatingOnType, propertyName, value);

                                    if (!string.IsNullOrEmpty(title))
                                    {
                                        // The trailing "ID" is dropped for display. "CityID"
                                        // becomes "City".
                                        propertyName = propertyName.Substring(0, propertyName.Length - 2);

                                        Changes["Title"] = string.Format("{0} {1} {2}", propertyName, conditional, title);
                                    }
                                }
                                catch
                                {
                                    //The title stays as it is when the related record cannot be resolved
                                }
                            }
                        }
                    }

                    // The base Update saves the changes after the Title has been adjusted, and its
                    // validation decides whether anything further runs.
                    ValidationResultCollection res = GalsanexCrudApplicationLogic<FilterCondition, tw_FilterCondition, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                    if (res.WasSuccessful)
                    {
                        // Meta data values for the system parent are replaced only when the update
                        // succeeded and parameters came as a dictionary.
                        if (Changes.ContainsKey("SystemFilterParameters") && systemFilterParameters != null)
                        {
                            res += MetaDataValue.App.ReplaceForParentForSystemParents(PrimaryKeyID, new FilterCondition().GetSystemClassId(), new ParameterDictionary(systemFilterParameters));
                        }

                        // RefreshLastCount signals problems only by throwing. An exception leaves
                        // the using block without Complete, so the transaction rolls back.
                        if (res.WasSuccessful)
                            RefreshLastCount(PrimaryKeyID);

                        if (res.WasSuccessful)
                            ts.Complete();
                    }

                    return res;
                }
            }

            /// <summary>
            /// Looks up the title of the record the foreign key property of the operating type points at
            /// </summary>
            private static string GetForeignKeyTitle(string operatingOnType, string propertyName, string value)
            {
                // A missing link at any step returns null rather than throwing. Only the GUID
                // parsing and the invoked Get can throw, and Update catches those.
                Type type = Type.GetType(operatingOnType);

                if (type == null)
                    return null;

                PropertyInfo property = type.GetProperty(propertyName);

                if (property == null)
                    return null;

                // Only the first ForeignKey attribute on the property is used.
                object[] attributes = property.GetCustomAttributes(typeof(ForeignKey), false);

                if (attributes == null || attributes.Length == 0)
                    return null;

                ForeignKey foreignKey = attributes[0] as ForeignKey;

                //The App class is nested in the foreign type
                string appTypeName = Extension.GetFullName(foreignKey.ForeignKeyType);
                // The nested type name is built by inserting "+App" before the first comma of the
                // assembly-qualified name. For example, "Ns.Filter, Asm" becomes "Ns.Filter+App,
                // Asm". This expects a name that contains a comma.
                int commaIndex = appTypeName.IndexOf(",");
                appTypeName = appTypeName.Substring(0, commaIndex) + "+App" + appTypeName.Substring(commaIndex);

                Type appType = Type.GetType(appTypeName);

                if (appType == null)
                    return null;

                // FlattenHierarchy lets this find a public static Get(Guid) that is inherited from
                // the generic base rather than declared on App.
                MethodInfo getMethod = appType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                    .Where(x => x.Name == "Get")
                    .Where(x =>
                    {
                        ParameterInfo[] parameters = x.GetParameters();
                        return parameters != null && parameters.Length == 1 && parameters[0].ParameterType == typeof(Guid);
                    })
                    .FirstOrDefault();

                if (getMethod == null)
                    return null;

                // new Guid(value) throws FormatException when Value is not GUID text.
                object foreignObject = getMethod.Invoke(null, new object[] { new Guid(value) });

                if (foreignObject == null)
                    return null;

                string titlePropertyName = foreignKey.ForeignTitlePropertyName;

                if (string.IsNullOrEmpty(titlePropertyName))
                    return null;

                // The property named by the attribute is looked up on the runtime type of the
                // loaded record.
                PropertyInfo titleProperty = foreignObject.GetType().GetProperty(titlePropertyName);

                if (titleProperty == null)
                    return null;

                // Convert.ToString returns an empty string for a null value, and Update then keeps
                // the existing Title.
                return Convert.ToString(titleProperty.GetValue(foreignObject));
            }

            /// <summary>
            /// Returns an instance of a WhereCondition from the specified condition
            /// </summary>
            public static WhereCondition ToWhereCondition(FilterCondition condition, Type applies_to_type)
            {
                // A null condition gives null, so callers can map optional conditions directly.
                if (condition == null)
                    return null;

                // The stored Operator string is converted to the WhereCondition operator, and
                // AppliesTo records the type the condition is evaluated against.
                return new WhereCondition()
                {
                    PropertyName = condition.PropertyName,
                    Value = condition.Value,
                    Conditional = condition.Conditional,
                    Operator = WhereCondition.GetWhereOperator(condition.Operator),
                    AppliesTo = applies_to_type
                };
            }

            /// <summary>
            /// Returns a new condition for the specified parent filter and operating type
            /// </summary>
            public static FilterCondition New(Guid ParentFilterID, string OperatingOnType)
            {
                // An empty ParentFilterID is rejected before anything is created.
                ValidateParameter.EnsureGuidIsNotEmpty<FilterCondition>(ParentFilterID, "ParentFilterID", "GetNew", true);

                // Full copies the new condition's defaults through its object constructor. The
                // initializer then sets the operating type and defaults PropertyType to "string".
                Full condition = new Full(New(new ParameterDictionary().AddTo("ParentFilterID", ParentFilterID)))
                {
                    ParentFilterID = ParentFilterID,
                    OperatingOnType = OperatingOnType,
                    PropertyType = "string"
                };

                return condition;
            }

            /// <summary>
            /// Returns a Full class for the specified ID with its property type derived for the operating type
            /// </summary>
            public static Full GetFull(Guid FilterConditionID, string OperatingOnType)
            {
                // This calls the single-argument GetFull inherited from the base, which returns
                // null for an unknown ID.
                Full condition = GetFull(FilterConditionID);

                if (condition != null)
                {
                    condition.OperatingOnType = OperatingOnType;
                    // PropertyType must be derived after OperatingOnType is set, because it is
                    // computed from the condition's values.
                    condition.PropertyType = new FilterConditionView().DerivePropertyType(new ParameterDictionary(condition));
                }

                // The operating type is checked only for conditions that nest a filter. It must
                // resolve to a type and be registered in the SystemClass table, or the call
                // throws.
                if (condition != null && condition.FilterID.HasValue && !string.IsNullOrEmpty(OperatingOnType))
                {
                    Type type = Type.GetType(OperatingOnType);

                    if (type == null)
                        throw new Exception("The OperatingOnType in FilterCondition.GetFull is not: " + OperatingOnType);

                    if (!SystemClass.App.GetClassID(type).HasValue)
                        throw new Exception("The OperatingOnType " + OperatingOnType + " was not found in the SystemClass table.");
                }

                return condition;
            }

            /// <summary>
            /// Returns the conditions hanging from the specified filter
            /// </summary>
            public static PagedResult<Full> GetList(Guid FilterID, string OperatingOnType, QueryModifier modifier = null)
            {
                // An empty FilterID is rejected. FilterID is matched against ParentFilterID, so
                // the result holds the conditions hanging from that filter.
                ValidateParameter.EnsureGuidIsNotEmpty<FilterCondition>(FilterID, "FilterID", "GetList", true);

                // The context is disposed when the method returns, so QueryModifier.Apply must run
                // the query before then.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Full> query = from obj in ctx.tw_FilterConditions
                                             join f in ctx.tw_Filters on obj.FilterID equals (Guid?)f.FilterID into filters
                                             where obj.ParentFilterID == FilterID
                                             select new Full()
                                             {
                                                 // The same OperatingOnType value is projected onto
                                                 // every row.
                                                 OperatingOnType = OperatingOnType,
                                                 FilterConditionID = obj.FilterConditionID,
                                                 ParentFilterID = obj.ParentFilterID,
                                                 FilterID = obj.FilterID,
                                                 Order = obj.Order,
                                                 PropertyName = obj.PropertyName,
                                                 Operator = obj.Operator,
                                                 SystemFilter = obj.SystemFilter,
                                                 Conditional = obj.Conditional,
                                                 Value = obj.Value,
                                                 OpeningParens = obj.OpeningParens,
                                                 ClosingParens = obj.ClosingParens,
                                                 Created = obj.Created,
                                                 CreatedBy = obj.CreatedBy,
                                                 Modified = obj.Modified,
                                                 ModifiedBy = obj.ModifiedBy
                                             };

                    // Sorting, column filters and paging from the modifier are applied to the
                    // query here. A null modifier is passed on unchanged.
                    PagedResult<Full> results = QueryModifier.Apply<Full>(ctx, query, modifier);

                    // The operating type is checked after the query has run. An invalid type
                    // throws even when rows were found.
                    if (!string.IsNullOrEmpty(OperatingOnType))
                    {
                        Type type = Type.GetType(OperatingOnType);

                        if (type == null)
                            throw new Exception("The OperatingOnType in FilterCondition.GetFull is not: " + OperatingOnType);

                        if (!SystemClass.App.GetClassID(type).HasValue)
                            throw new Exception("The OperatingOnType " + OperatingOnType + " was not found in the SystemClass table.");
                    }

                    return results;
                }
            }

            /// <summary>
            /// Returns all conditions of the filter and of the filters nested in it, deepest level first
            /// </summary>
            private static List<Full> GetAllForFilter(Guid FilterID)
            {
                // The anchor selects the filter's own conditions at level 1. Each recursive step
                // adds the conditions of the filters nested by the previous level at level + 1.
                // For example, if condition c1 of filter A nests filter B, which holds c2, then c1
                // is level 1 and c2 is level 2. ExecuteQuery turns {0} into a SQL parameter.
                string sql = @"WITH FilterHierarchy (FilterConditionID, ParentFilterID, ParentFilterTitle, OperatingOnType, FilterID, Title, SystemFilter, AllowRuntime, PropertyName, Conditional, Value, RuntimeParameterTitle, HierarchyLevel, [Order]) AS
(
    -- Base case
    SELECT
        FC.FilterConditionID,
        FC.ParentFilterID,
        F1.Title,
        F1.OperatingOnType,
        FC.FilterID,
        FC.Title,
        FC.SystemFilter,
        FC.AllowRuntime,
        FC.PropertyName,
        FC.Conditional,
        FC.Value,
        FC.RuntimeParameterTitle,
        1 as HierarchyLevel,
        FC.[Order]
    FROM tw_FilterCondition FC
        JOIN tw_Filter F1 on FC.ParentFilterID = F1.FilterID
    WHERE ParentFilterID = {0}

    UNION ALL

    -- Recursive step
    SELECT
        f.FilterConditionID,
        f.ParentFilterID,
        F2.Title,
        F2.OperatingOnType,
        f.FilterID,
        f.Title,
        f.SystemFilter,
        f.AllowRuntime,
        f.PropertyName,
        f.Conditional,
        f.Value,
        f.RuntimeParameterTitle,
        fh.HierarchyLevel + 1 as HierarchyLevel,
        f.[Order]
    FROM tw_FilterCondition f
        JOIN tw_Filter F2 on f.ParentFilterID = F2.FilterID
        INNER JOIN FilterHierarchy fh ON
            fh.FilterID = f.ParentFilterID
)

SELECT *
FROM FilterHierarchy
order by HierarchyLevel desc";

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Columns are mapped to FilterHeirarchy by name. The rows are then re-sorted
                    // in memory by level descending and by Order within each level, and ToList
                    // runs the query before the context is disposed.
                    return ctx.ExecuteQuery<FilterHeirarchy>(sql, FilterID)
                        .Select(x => new Full(x))
                        .OrderByDescending(x => x.HierarchyLevel)
                        .ThenBy(x => x.Order)
                        .ToList();
                }
            }

            /// <summary>
            /// A row of the recursive filter condition query
            /// </summary>
            private class FilterHeirarchy
            {
                /// <summary>
                /// Every property name here must match a column of the FilterHierarchy CTE, because
                /// ExecuteQuery maps columns by name.
                /// </summary>
                public Guid FilterConditionID { get; set; }

                public Guid ParentFilterID { get; set; }

                public string ParentFilterTitle { get; set; }

                public string OperatingOnType { get; set; }

                /// <summary>
                /// This is null when the condition nests no filter. Such rows end the recursion.
                /// </summary>
                public Nullable<Guid> FilterID { get; set; }

                public string Title { get; set; }

                public string SystemFilter { get; set; }

                public bool AllowRuntime { get; set; }

                public string PropertyName { get; set; }

                public string Conditional { get; set; }

                public string Value { get; set; }

                public string RuntimeParameterTitle { get; set; }

                /// <summary>
                /// The filter's own conditions are level 1, and each level of nesting adds one.
                /// </summary>
                public int HierarchyLevel { get; set; }

                /// <summary>
                /// This is filled from the bracketed [Order] column, and it orders conditions
                /// within the same level.
                /// </summary>
                public int Order { get; set; }
            }
        }
    }
}

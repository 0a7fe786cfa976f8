/*
 * Turns a list of filter conditions into one Expression<Func<T,bool>> for a LINQ to SQL
 * DataContext, folding each condition onto the running predicate with LinqKit's PredicateBuilder
 * according to its operator. A condition is either a system filter, whose method comes from
 * FilterProviderHelper.Provider and is invoked with the context and parameters, or an ordinary
 * condition handled by BuildConditionExpression, which recurses into subgroups or calls
 * DynamicLinq for Any and comparison expressions. Building mutates the conditions: IsAnyOverride
 * is copied onto each and operators may be rewritten to Any forms, so later builds see the changed
 * state.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using System.Reflection;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using LinqKit;

namespace Galsanex.Common.Lib.Linq
{
    public class WhereConditionGroup:List<WhereCondition>
    {
        /// <summary>
        /// With no running predicate, the condition stands alone, negated for the Not operators
        /// since there is nothing yet to join it to: a first OrNot condition C yields just Not(C).
        /// A null condition leaves the running predicate unchanged. Otherwise the Like forms join
        /// exactly like their plain And/Or counterparts.
        /// </summary>
        private Expression<Func<T, bool>> ApplyWhereExpression<T>(Expression<Func<T, bool>> existing_expression, Expression<Func<T, bool>> condition_expression, WhereGroupOperator op)
        {
            if (existing_expression == null)
            {
                if (op == WhereGroupOperator.AndNot || op == WhereGroupOperator.AndAnyNotLike || op== WhereGroupOperator.OrAnyNotLike|| op == WhereGroupOperator.OrNot) return PredicateBuilder.Not(condition_expression);
                return condition_expression;
            }
            else if (condition_expression == null) return existing_expression;

            Expression<Func<T, bool>> new_expression = null;

            switch (op)
            {
                case WhereGroupOperator.And:
                case WhereGroupOperator.AndAnyLike:
                    new_expression = existing_expression.And(condition_expression);
                    break;
                case WhereGroupOperator.Or:
                case WhereGroupOperator.OrAnyLike:
                    new_expression = existing_expression.Or(condition_expression);
                    break;
                case WhereGroupOperator.AndNot:
                case WhereGroupOperator.AndAnyNotLike:
                    new_expression = existing_expression.And(condition_expression.Not());
                    break;
                case WhereGroupOperator.OrNot:
                case WhereGroupOperator.OrAnyNotLike:
                    new_expression = existing_expression.Or(condition_expression.Not());
                    break;
                default:
                    throw new Exception("An unknown WhereGroupOperator was encountered. (" + op.ToString() + ")");
            }

            return new_expression;
        }

        /// <summary>
        /// Written onto every condition at the start of each loop pass, replacing its own value;
        /// when true, every condition passes the build gate in BuildConditionExpression.
        /// </summary>
        public bool IsAnyOverride { get; set; }

        /// <summary>
        /// Returns null for an empty group. Each condition folds onto the result of those before
        /// it, so A(And), B(Or), C(AndNot) gives (A Or B) And Not C.
        /// </summary>
        public Expression<Func<T, bool>> BuildWhereExpression<T>(DataContext ctx) where T:class
        {
            Expression<Func<T, bool>> expression_body = null;
            foreach (var condition in this)
            {
                condition.IsAnyOverride = this.IsAnyOverride;
                if (condition.SystemFilterID != null)
                {
                    var sf_lambda = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);

                    // Runtime parameters win; otherwise the stored values for FilterConditionID
                    // are fetched, and with neither, parameters stays null. Override entries with
                    // the same FilterConditionID are then merged in array order.
                    var parameters = condition.RuntimeSystemFilterParameters ?? (condition.FilterConditionID.HasValue ? FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value):null);
                    if (condition.OverrideParameters != null && condition.FilterConditionID.HasValue)
                    {
                        foreach (var p in condition.OverrideParameters.Where(x=>x.FilterConditionID == condition.FilterConditionID))
                        {
                            parameters.ApplyDictionary( p.Changes.AsDictionary());
                        }
                    }

                    // The filter method is invoked statically with the context and parameters; its
                    // result is either an expression tree used directly or an IQueryable<Guid> of
                    // keys.
                    var query = sf_lambda.Invoke(null, new object[] { ctx, parameters });

                    var is_query = (query as IQueryable<Guid>);

                    var expression = query as System.Linq.Expressions.Expression;
                    Expression<Func<T, bool>> condition_lambda = null;

                    // Is an expression
                    if (expression != null)
                    {
                        // An expression of another shape casts to null, which ApplyWhereExpression
                        // ignores once a running predicate exists.
                        condition_lambda = expression as Expression<Func<T, bool>>;

                        expression_body = ApplyWhereExpression<T>(expression_body, condition_lambda, condition.Operator);
                    }
                    // Is a queryable, keep the items whose key it contains
                    else if (is_query != null)
                    {
                        // T is instantiated only to test for IGalsanexLinqObject, so it needs a
                        // public parameterless constructor.
                        var t = Activator.CreateInstance(typeof(T));
                        var linq_obj = t as IGalsanexLinqObject;

                        string primary_key_name = null;

                        // Without IGalsanexLinqObject, the first property marked as a primary key
                        // Column is used.
                        if (linq_obj == null)
                        {
                            foreach (var prop in t.GetType().GetProperties())
                            {
                                var column_atts = prop.GetCustomAttribute(typeof(ColumnAttribute)) as ColumnAttribute;
                                if (column_atts != null && column_atts.IsPrimaryKey)
                                {
                                    primary_key_name = prop.Name;
                                    break;
                                }
                            }

                            if (primary_key_name == null)
                            {
                                throw new Exception("System Filters can only be used on objects which implement IGalsanexLinqObject!  " + typeof(T).Name + " does not!");
                            }
                        }

                        // Only the first primary key name from IGalsanexLinqObject is used.
                        var key_name = primary_key_name ?? linq_obj.PrimaryKeyNames[0];
                        var tt_param = System.Linq.Expressions.Expression.Parameter(typeof(T), "t");

                        // Builds t => keys.Contains(t.Key) from Queryable.Contains<Guid>;
                        // Expression.Call throws unless the key property is a Guid.
                        var method_info = DynamicLinq.GetGenericMethod(typeof(Queryable), "Contains", new Type[] { typeof(Guid) }, new Type[] { typeof(System.Linq.IQueryable<Guid>), typeof(Guid) }, System.Reflection.BindingFlags.Public) as MethodInfo;
                        var call_expression = System.Linq.Expressions.Expression.Call(method_info, is_query.Expression, System.Linq.Expressions.Expression.Property(tt_param, key_name));
                        var and_predicate = System.Linq.Expressions.Expression.Lambda(call_expression, tt_param) as Expression<Func<T, bool>>;

                        if (and_predicate != null)
                        {
                            expression_body = ApplyWhereExpression<T>(expression_body, and_predicate, condition.Operator);
                        }
                        else
                        {
                            throw new Exception(string.Format("The method provided for the filter did not return Expression of Func of {0},bool.  The method was: {1}", typeof(T).Name,  sf_lambda.Name));
                        }
                    }
                }
                else
                {
                    // A null result, e.g. for a property missing from T, is skipped, and the next
                    // condition joins the unchanged running predicate.
                    var condition_expression = BuildConditionExpression<T>(ctx, condition);
                    if (condition_expression != null)
                    {
                        expression_body = ApplyWhereExpression<T>(expression_body, condition_expression, condition.Operator);
                    }
                }
            }

            return expression_body;
        }

        /// <summary>
        /// Returns a subgroup predicate, an Any expression over AppliesTo from DynamicLinq, or a
        /// direct comparison on T, and null when no gate passes.
        /// </summary>
        private static Expression<Func<T, bool>> BuildConditionExpression<T>(DataContext ctx, WhereCondition condition) where T:class
        {
            if (condition == null) return null;

            // Unless IgnoreAndAnyAutomaticConversion is set, a non-Any condition aimed at another
            // type with no property name is promoted in place: And to AndAnyLike, AndNot to
            // AndAnyNotLike, Or to OrAnyLike, OrNot to OrAnyNotLike. ApplyWhereExpression joins
            // each promoted operator exactly as the original.
            if(!condition.IgnoreAndAnyAutomaticConversion && condition.AppliesTo != null && string.IsNullOrEmpty(condition.PropertyName) && condition.AppliesTo != typeof(T) && condition.IsAny == false)
            {
                if (condition.Operator == WhereGroupOperator.And) condition.Operator = WhereGroupOperator.AndAnyLike;
                else if (condition.Operator == WhereGroupOperator.AndNot) condition.Operator = WhereGroupOperator.AndAnyNotLike;
                else if (condition.Operator == WhereGroupOperator.Or) condition.Operator = WhereGroupOperator.OrAnyLike;
                else if (condition.Operator == WhereGroupOperator.OrNot) condition.Operator = WhereGroupOperator.OrAnyNotLike;
            }

            // Passes when there is no target type, a subgroup without property name, a property
            // that exists on T, T itself as a non-Any target, the override flag, or any Any
            // condition, since CanBeAnyed accepts every pair.
            bool is_and_any = condition.AppliesTo == null 
                || (condition.PropertyName == null && condition.Subgroup != null)
                || (!string.IsNullOrEmpty(condition.PropertyName) && typeof(T).GetProperty(condition.PropertyName) != null)
                || (condition.AppliesTo == typeof(T) && condition.IsAny == false)
                || condition.IsAnyOverride
                || (condition.IsAny == true && CanBeAnyed(typeof(T), condition.AppliesTo));
        
            if (is_and_any)
            {
                if (condition.Subgroup != null)
                {
                    if (condition.IsAny == true)
                    {
                        // If this was created in the where clause, it's a shortcut version that defaults to the global parameters should be set to true.  When a subgroup is present and the And Any option is used, the sub-group is or'ed, this is the default behavior, however if ANY is selected, all items which fit ANY of the conditions should be included, not all that fit a particular condition. 
                        condition.Subgroup.IsAnyOverride = true;
                        // An empty subgroup is replaced by one holding a bare condition for
                        // AppliesTo; the new group's IsAnyOverride keeps its default.
                        if(condition.Subgroup == null || condition.Subgroup.Count==0)
                        {
                            condition.Subgroup = new WhereConditionGroup() { new WhereCondition() {AppliesTo = condition.AppliesTo} };
                        }

                        

                        return DynamicLinq.ConstructAnAnyExpressionFor<T>(ctx, condition.AppliesTo, condition.Subgroup);
                    }
                    else
                    {
                        // Without Any, the subgroup is built on T itself and the caller joins it
                        // with this condition's operator.
                        return condition.Subgroup.BuildWhereExpression<T>(ctx);
                    }
                }
                else if (condition.IsAny && condition.AppliesTo != typeof(T))
                {
                    // Without a WherePredicate the condition becomes the inner filter of an Any
                    // over AppliesTo; with one, DynamicLinq applies it as an aggregate condition.
                    if (condition.WherePredicate == null)
                    {
                        // To ensure that the Any condition isn't overwritten later on by re-writing code.
                        condition.IsAnyOverride = true;
                        return DynamicLinq.ConstructAnAnyExpressionFor<T>(ctx, condition.AppliesTo, new List<WhereCondition>() { condition });
                    }
                    else
                    {
                        return DynamicLinq.ApplyAggregateCondition<T>(condition);
                    }
                }

                // For another AppliesTo the property must exist on T; a null PropertyName reaching
                // GetProperty throws ArgumentNullException.
                if(condition.AppliesTo == typeof(T) || condition.AppliesTo == null || typeof(T).GetProperty(condition.PropertyName) != null)
                {
                    return DynamicLinq.BuildComparisonExpression<T>(condition.PropertyName, condition.Conditional, condition.Value);
                }
            }

            return null;
            
        }

        /// <summary>
        /// Accepts every pair, so the last gate clause depends on IsAny alone.
        /// </summary>
        private static bool CanBeAnyed(Type target, Type any_on)
        {
            return true;
        }
    }
}

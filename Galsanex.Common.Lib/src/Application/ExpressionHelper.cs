/*
 * Builds LINQ member bindings that fill string title properties on a result type with a display
 * title looked up through each foreign key declared on main_type. For each key it creates an
 * instance of the referenced object type to learn its database row type and primary key, then
 * builds a nested query of the form table.Where(subitem => subitem.Key ==
 * item.LocalColumn).FirstOrDefault(). The title is then taken either from an ITitleExpression
 * lambda supplied by the referenced type or from a named title property on that row. The bindings
 * refer to the parameter passed as reference_to_main_query_item, so they only make sense inside a
 * lambda over that same parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.UI;

namespace Galsanex.Common.Lib.Application
{
    public static class ExpressionHelper
    {

       
        public static System.Type MakeGeneric(System.Type type, params System.Type[] generic_args)
        {
            // Taking the generic definition first means a closed type works as well as an open
            // one; for example, IQueryable<> with row type X gives IQueryable<X>.
            return type.GetGenericTypeDefinition().MakeGenericType(generic_args);
        }

        public static List<MemberBinding> GetForeignKeyBindings(DataContext ctx, Type main_type, Type setting_property_on_type, ParameterExpression reference_to_main_query_item)
        {
            var foreign_keys = ForeignKey.GetForeignKeysOn(main_type);
            var keys = new Dictionary<ForeignKey, IGalsanexLinqObject>();

            foreach (var foreign_key_name in foreign_keys.Keys)
            {
                var fk = foreign_keys[foreign_key_name];
                var ft = fk.ForeignKeyType;
                var foreign_key = Activator.CreateInstance(ft) as IGalsanexLinqObject;
                // The dictionary key is the local column name, and it is written onto the
                // ForeignKey object so that the later equality expression can read it.
                fk.LocalColumnName = foreign_key_name;
                keys.Add(fk, foreign_key);
            }

           

            var me = new List<MemberBinding>();

            var system_linq = typeof(System.Linq.Enumerable);

            foreach (var i in keys.Keys)
            {
                var t_foreign_key = keys[i];
      
                var t2 = t_foreign_key.GetDatabaseType();
                // Only the first primary key name, and below only the first key property, take
                // part in the match.
                var t_pk_name = t_foreign_key.PrimaryKeyNames[0];
                var setting_property = setting_property_on_type.GetProperty(i.LocalTitlePropertyName);

                // If the result type has no property with the local title name, this key produces
                // no binding.
                if (setting_property == null)
                    continue;

                var foreign_title = i.ForeignTitlePropertyName;
                Expression foreign_title_exp = null;

                    // With no title property named, the referenced object has to supply a title
                    // lambda through ITitleExpression<row type>.GetTitleExpression(ctx). If that
                    // call throws or yields null, the key is skipped.
                    if (foreign_title == null)
                    {
                        var iface = typeof(ITitleExpression<>).MakeGenericType(new Type[] { t2 });
                        var titleMethod = iface.GetMethod("GetTitleExpression");
                        try
                        {
                            foreign_title_exp = titleMethod.Invoke(t_foreign_key, new object[] { ctx }) as System.Linq.Expressions.Expression;
                        }
                        catch { 
                        }

                        if (foreign_title_exp == null)
                        {
                            continue; 
                        }
                    }

                var pk_type = t_foreign_key.PrimaryKeyProperties[0].PropertyType;
                // For a value-type key both sides are cast to its nullable form so the equality
                // works whether the local column is nullable or not.
                if (pk_type.IsValueType && (!pk_type.IsGenericType || pk_type.GetGenericTypeDefinition() != typeof(Nullable<>)))
                {
                    // Typeof(Nullable<>) is already the generic definition. For example, an int
                    // key becomes int?.
                    pk_type = typeof(Nullable<>)
                    .GetGenericTypeDefinition()
                    .MakeGenericType(new System.Type[] { pk_type });
                }


                var q_type = MakeGeneric(typeof(IQueryable<>), new Type[] {t2 });

                var table = ctx.GetTable(t2);

                var first_method = DynamicLinq.GetGenericMethod(system_linq, "FirstOrDefault", new Type[] { t2 }, new Type[] { q_type }, System.Reflection.BindingFlags.Public) as MethodInfo;
                var where_method = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { t2 }, new Type[] { MakeGeneric(typeof(IQueryable<>), new Type[] { t2 }), MakeGeneric(typeof(System.Linq.Expressions.Expression<>), new Type[] { MakeGeneric(typeof(Func<,>), new Type[] { t2, typeof(bool) }) }) }, System.Reflection.BindingFlags.Public) as MethodInfo;
                var parameter = System.Linq.Expressions.Expression.Parameter(t2, "subitem");
                // For a Guid key the result is subitem => (subitem.Key as Guid?) ==
                // (item.LocalColumn as Guid?).
                var where_param = System.Linq.Expressions.Expression.Lambda(System.Linq.Expressions.Expression.Equal(System.Linq.Expressions.Expression.TypeAs(System.Linq.Expressions.Expression.Property(parameter, t_pk_name), pk_type), System.Linq.Expressions.Expression.TypeAs(System.Linq.Expressions.Expression.Property(reference_to_main_query_item, i.LocalColumnName), pk_type)), new ParameterExpression[] { parameter });


                MethodInfo first = first_method;


                // Where is applied to table.Expression rather than to the table object, so the
                // lookup stays part of the expression tree instead of being run while the tree is
                // built.
                Expression[] firstargs = new System.Linq.Expressions.MethodCallExpression[]
                            {
                                    System.Linq.Expressions.Expression.Call(where_method,
                                            new Expression[] {
                                            table.Expression,
                                            where_param })
                            };
                Expression invocation = System.Linq.Expressions.Expression.Call(first, firstargs);
                // The title lambda is applied to the first matching row, or to null when no row
                // matches.
                Expression foreignExpression = foreign_title_exp != null ? System.Linq.Expressions.Expression.Invoke(foreign_title_exp, new Expression[] { invocation }) : null;
                if (foreignExpression == null)
                    foreignExpression = Expression.Property(invocation, i.ForeignTitlePropertyName);


                // When a title property name is given and exists on the row type, the bound value
                // is that property's ToString(). Otherwise the expression is cast with TypeAs to
                // string, which yields null for any value that is not a string.
                var foreign_title_real = string.IsNullOrEmpty(foreign_title) ? null : t2.GetProperty(foreign_title);
                if (foreign_title_real != null)
                {
                    
                    var toStringMethod = foreign_title_real.PropertyType.GetMethod("ToString", new Type[0]);
                    me.Add(System.Linq.Expressions.Expression.Bind(setting_property, System.Linq.Expressions.Expression.Call(foreignExpression, toStringMethod)));
                }
                else 
                {
                    me.Add(System.Linq.Expressions.Expression.Bind(setting_property, System.Linq.Expressions.Expression.TypeAs(foreignExpression, typeof(string))));
                }
            }

            return me;
        }
    }
}

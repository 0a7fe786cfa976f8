/*
 * Builds LINQ expression trees at runtime for filtering. There are two kinds: a single property
 * comparison driven by an operator string, and an "any" predicate on a type T that keeps T rows
 * whose Guid key appears in a set of keys drawn from rows of another mapped type that satisfy a
 * list of WhereCondition objects. ConstructAnAnyExpressionFor inspects the two types and either
 * hands off to one of four specialised builders or builds a join-table query itself. Each builder
 * folds its conditions left to right into one lambda over ApplyToType, using
 * BuildComparisonExpression for plain conditions, saved system filter queries for filter
 * conditions and recursion for subgroups. The key sets are composed as queries on the
 * DataContext's table providers, so the returned predicate embeds those queries rather than
 * fetched results. GetGenericMethod resolves the closed generic Queryable and DataContext methods
 * that this composition needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Reflection;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Holds only static methods and no fields, so every result depends only on the arguments,
    /// reflection over the types involved and the data context passed in; the builders call each
    /// other and themselves through reflection when a type is known only at runtime.
    /// </summary>
    public class DynamicLinq
    {
        /// <summary>
        /// Passes typeof(T) to the Type-based overload and casts its result. The cast gives null
        /// when that overload returns null (unknown property, or a value its converter rejects) or
        /// when the lambda it built is not a Func&lt;T, bool&gt;.
        /// </summary>
        public static Expression<Func<T, bool>> BuildComparisonExpression<T>(string property_name, string conditional, string value)
        {
            Type type = typeof(T);
            return BuildComparisonExpression(type, property_name, conditional, value) as Expression<Func<T, bool>>;
        }

        /// <summary>
        /// Build an expression for comparing a local value to a property on a specified type
        /// </summary>
        /// <param name="type">The type to build the expression for.</param>
        /// <param name="property_name">The property name to compare the give value to</param>
        /// <param name="conditional">A string.  This expression can be prefixed with a ! to negate it as well.  Possible
        /// strings include:
        /// Equal - Tests for an equal condition. It maps to Equal.
        /// NotEqual - Tests for an inequality condition. It maps to NotEqual.
        /// GreaterThan - Tests whether the left operand is greater than the right operand. It maps to GreaterThan.
        /// GreaterThanOrEqual - Tests whether the left operand is greater than or equal to the right operand. It maps to GreaterThanOrEqual.
        /// LessThan - Tests whether the left operand is less than the right operand. It maps to LessThan.
        /// LessThanOrEqual - Test whether the left operand is less than or equal to the right operand. It maps to LessThanOrEqual.
        /// </param>
        /// <param name="value">The value to compare.</param>
        /// <returns></returns>
        public static Expression BuildComparisonExpression(Type type, string property_name, string conditional, string value)
        {
            // Empty property names and conditionals throw, whereas an unknown property name or an
            // unconvertible value returns null further down; callers in this class treat null as a
            // condition that contributes nothing.
            if (String.IsNullOrEmpty(property_name)) throw new Exception("Please provide a non-empty property_name to Where<T>");
            if (String.IsNullOrEmpty(conditional)) throw new Exception("An empty conditional was given to Where<T>!  This does not work.");


            // Get a reference to the Type's property identified by the property_name parameter.
            PropertyInfo prop = type.GetProperty(property_name);
            // GetProperty matches public properties by exact, case-sensitive name, so "name" will
            // not find a property called Name and the method returns null.
            if (prop == null)
                return null;
            object[] custom_attrs = prop.GetCustomAttributes(true) ?? new object[0];
            // True when the property carries a ManagedDate or ManagedDateTime attribute, inherited
            // ones included because GetCustomAttributes is asked with true; such a property that
            // is stored as a string is compared as a date below.
            bool isDateTimeString = custom_attrs.Where(x => x is ManagedDate || x is ManagedDateTime).Count() > 0 ? true : false;

            // An important tool used to construct the expression.  It represents the object upon which our conditional
            // operator will operate (our lambda expression's parameter).
            ParameterExpression my_arg = Expression.Parameter(type, "type");

            // An expression that represents the property that identifies the value we're filtering on.
            // This is the left side of our conditional expression.
            Expression left = Expression.Property(my_arg, property_name);
            // type_of_property_selector decides which TypeConverter parses the value and whether
            // the string-ordering branch applies; it normally equals the property type but is
            // switched for date-tagged strings.
            Type type_of_property_selector = left.Type;
            // For a date-tagged string property the left side becomes Convert.ToDateTime(property)
            // and the value is parsed by the converter for DateTime? instead of the string
            // converter, so ordering operators compare dates rather than text and the
            // string-ordering branch is skipped.
            if (isDateTimeString && type_of_property_selector == typeof(string))
            {
                type_of_property_selector = typeof(DateTime?);
                left = Expression.Call(typeof(Convert).GetMethod("ToDateTime", new Type[] { typeof(string) }), left);
            }

            // An expression that retrieves the converter for the given property on the type provided.
            TypeConverter converter = TypeDescriptor.GetConverter(type_of_property_selector);

            // An expression that represents a constant.  It is involved in our conditional and will be compared with our left expression.
            // This is the right side of our conditional expression.
            Expression right = null;
            // Parsing the value is the only step guarded by a catch; exceptions from the property
            // lookup or from building the comparison itself still propagate to the caller.
            try
            {
                // The value text is converted to the selector type by its TypeConverter: an int
                // property with value "42" yields an int constant 42, a bool property with "true"
                // yields true. Any exception from the converter, for example "abc" for an int,
                // makes the whole method return null instead of throwing.
                right = Expression.Constant(converter.ConvertFromString(value));
            }
            catch
            {
                return null;
            }
            // Expression factories for binary operators need both operands of the same type, so
            // for a Nullable<T> property the constant is converted to it: an int? property with
            // value "5" gives a right side of Convert(5, int?).
            if (left.Type.IsGenericType && left.Type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                System.Reflection.MethodInfo convert = typeof(Expression).GetMethod("Convert", new Type[] { typeof(Expression), typeof(Type) });
                right = Expression.Convert(right, left.Type);
            }


            var base_conditional = conditional;
            // A leading "!" is removed here and applied as a Not around the finished expression at
            // the end, so "!Contains" builds the Contains test and then negates it. Only one "!"
            // is stripped; "!!Equal" leaves "!Equal", which matches no branch below.
            bool isNegated = base_conditional.StartsWith("!");
            if (isNegated)
                base_conditional = base_conditional.Substring(1);

            // A csharp type for building the conditional expression.  This is contains the Equal method
            // or the Compare method on strings when comparing a string to a property.
            Type csharpType = left.Type;

            // Build the expression.
            Expression expression = null;

            // Ordering operators on strings cannot use Expression.GreaterThan and its siblings, so
            // they are rewritten as string.Compare(left.ToString(), value) compared with 0. Equal
            // and NotEqual are excluded and go through the general path. A null value and the
            // date-tagged case skip this branch too.
            if (type_of_property_selector == typeof(string) && value != null && value.GetType() == typeof(string) &&
                base_conditional != "Equal" && base_conditional != "NotEqual")
            {
                // Strings are special - comparisons of them work via the string compare method and result in integer results
                // which need to be compared to 0.
                System.Reflection.MethodInfo toString = left.Type.GetMethod("ToString", new Type[] { });
                // ToString() is looked up on the property's own type; for a string property this
                // just yields the string itself.
                MethodCallExpression toStringExpr = Expression.Call(left, toString);
                ConstantExpression zeroExpr = Expression.Constant(0);

                // string.Compare(string, string) is static, hence the null instance in the call
                // below. Example: a property holding "Bob", "LessThan" and value "M" gives
                // Compare("Bob", "M") < 0, which is true; "GreaterThanOrEqual" with "Bob" gives
                // Compare("Bob", "Bob") >= 0, also true.
                System.Reflection.MethodInfo csharpMethod = value.GetType().GetMethod("Compare", new Type[] { typeof(string), typeof(string) });
                MethodCallExpression runtimeCaller = Expression.Call(null, csharpMethod, toStringExpr, right);

                // Any operator other than the four ordering names, such as Contains or StartsWith
                // on a string, leaves expression null here and falls through to the general path
                // that follows.
                switch (base_conditional)
                {
                    case "GreaterThan":
                        expression = Expression.GreaterThan(runtimeCaller, zeroExpr);
                        break;
                    case "GreaterThanOrEqual":
                        expression = Expression.GreaterThanOrEqual(runtimeCaller, zeroExpr);
                        break;
                    case "LessThan":
                        expression = Expression.LessThan(runtimeCaller, zeroExpr);
                        break;
                    case "LessThanOrEqual":
                        expression = Expression.LessThanOrEqual(runtimeCaller, zeroExpr);
                        break;
                    default:
                        break;
                }
            }

            // Some methods cannot be directly combined in comparisons; for instance
            // Contains will return a boolean.
            if (expression == null)
            {
                // Looks for a static factory on Expression named after the operator that accepts
                // two expressions; the binder matches Expression.Equal(Expression, Expression) and
                // the other comparison names in the summary because MemberExpression and
                // ConstantExpression are assignable to Expression. The lookup uses those fixed
                // types even when left is a Convert.ToDateTime call, and the factory is then
                // invoked with the real left and right.
                System.Reflection.MethodInfo methodInfo = typeof(Expression).GetMethod(base_conditional,
                    new Type[] { typeof(MemberExpression), typeof(ConstantExpression) });
                // With a null value the converted constant is replaced by an untyped null
                // constant, so "Equal" with a null value compares the property against null rather
                // than against whatever the converter made of null.
                if (methodInfo != null)
                {
                    // This works for the conditional expression called.  Use it.
                    if (value == null)
                        // Null cannot use right.
                        expression = (Expression)methodInfo.Invoke(null, new object[] { left, Expression.Constant(null) });
                    else
                        expression = (Expression)methodInfo.Invoke(null, new object[] { left, right });
                }
                else
                {


                    // It's something that cannot go in a combined expression (like contains).  We need to call a method
                    // on the type to do the comparison.
                    if (base_conditional == "IndexOf")
                    {
                        // IndexOf resolves the property type's IndexOf(sameType, StringComparison)
                        // overload, which on strings is string.IndexOf(string, StringComparison).
                        // The result is tested against -1, giving a case-insensitive substring
                        // test under the current culture: "Hello" with value "ELL" gives 1 > -1,
                        // true. A type without that overload throws.
                        var indexOfMethodInfo = left.Type.GetMethod(base_conditional, new Type[] { left.Type, typeof(StringComparison) });
                        if (indexOfMethodInfo != null)
                        {
                            expression = Expression.Call(left, indexOfMethodInfo, right, Expression.Constant(StringComparison.CurrentCultureIgnoreCase));
                            expression = Expression.GreaterThan(expression, Expression.Constant(-1));
                        }
                        else
                        {
                            throw new Exception("Neither an expression nor value method could be found when building an expression.  The method is " + base_conditional + " and the type is " + left.Type.ToString());
                        }
                    }
                    else
                    {
                        Expression opExpr = left;
                        // Contains on a non-string property searches the text of the property's
                        // ToString() for the raw value string rather than the converted constant:
                        // an int property holding 1234 with value "23" matches because "1234"
                        // contains "23".
                        if (base_conditional == "Contains" && left.Type != typeof(string))
                        {
                            System.Reflection.MethodInfo toString = left.Type.GetMethod("ToString", new Type[] { });
                            expression = Expression.Call(opExpr, toString);
                            System.Reflection.MethodInfo callContains = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });
                            expression = Expression.Call(expression, callContains, Expression.Constant(value));
                        }
                        else if (base_conditional == "Empty")
                        {
                            System.Reflection.MethodInfo toString = typeof(object).GetMethod("ToString", new Type[] { });
                            // Empty on a string property is true for null or "", the two tests
                            // joined with a non-short-circuiting Or. For any other property type
                            // it is a comparison with a null constant typed as the property, which
                            // requires a type that can hold null.
                            if (left.Type == typeof(string))
                            {
                                expression = Expression.Equal(opExpr, Expression.Constant(null, typeof(string)));
                                expression = Expression.Or(expression, Expression.Equal(opExpr, Expression.Constant("", typeof(string))));
                            }
                            else
                            {
                                expression = Expression.Equal(opExpr, Expression.Constant(null,csharpType));
                            }
                        }
                        else if (base_conditional == "NotEmpty")
                        {
                            // NotEmpty mirrors Empty: a string must be neither null nor "", joined
                            // with a non-short-circuiting And, and any other type must simply not
                            // equal a null of its own type.
                            if (left.Type == typeof(string))
                            {
                                expression = Expression.Not(Expression.Equal(opExpr, Expression.Constant(null, typeof(string))));
                                expression = Expression.And(expression, Expression.Not(Expression.Equal(opExpr, Expression.Constant("", typeof(string)))));
                            }
                            else
                            {
                                expression = Expression.Not(Expression.Equal(opExpr, Expression.Constant(null, csharpType)));
                            }
                        }
                        else
                        {
                            // Any other name is tried as a public instance method of the property
                            // type that takes one argument of that same type, for example
                            // StartsWith, EndsWith or Contains on a string, and is called with the
                            // converted value. A name that fits neither this nor the earlier
                            // lookups throws, naming the method and the type.
                            var callMethodInfo = csharpType.GetMethod(base_conditional, new Type[] { csharpType });
                            if (callMethodInfo != null)
                            {
                                expression = Expression.Call(opExpr, callMethodInfo, right);
                                // A string Contains additionally requires the property to be
                                // non-null, joined with And to the call, so rows with a null value
                                // do not take part in the match.
                                if (base_conditional == "Contains" && left.Type == typeof(string))
                                {
                                    Expression outside = Expression.Not(Expression.Equal(opExpr, Expression.Constant(null)));
                                    expression = Expression.And(expression, outside);
                                }
                            }
                            else
                            {
                                throw new Exception("Neither an expression nor value method could be found when building an expression.  The method is " + base_conditional + " and the type is " + left.Type.ToString());
                            }
                        }
                     }
                }
            }

            // Negation is applied last, so it wraps whichever branch produced the expression,
            // including the two-part Empty and Contains tests as a whole.
            if (isNegated)
                expression = Expression.Not(expression);

            // The lambda has one parameter of the given type; Expression.Lambda infers Func<type,
            // bool> from a boolean body, which is the shape the generic overload and the Any
            // builders cast to.
            LambdaExpression retval = Expression.Lambda(expression, my_arg);
            return retval;
        }



        /// <summary>
        /// This function takes a field on a foreign (or possibly local) type (T)
        /// and returns an Expression that will compare that field to all ids of another type in the database.  The type
        /// to query is provided as a parameter.
        /// </summary>
        /// <typeparam name="T">The type to check against.  This is used to lookup the RelationshipType's ForeignKey.  This
        /// type is also the base type of the expression (i.e. the first T in Expression&lt;Func&lt;T, bool>>.
        /// </typeparam>
        /// <param name="ApplyToType">The type of the entity to check the relationship with.</param>
        /// <param name="ctx">The data context providing query access to the database.</param>
        /// <returns>An expression to use for further where conditions.</returns>
        public static Expression<Func<T, bool>> ConstructAnAnyExpressionFor<T>(DataContext ctx, Type ApplyToType, List<WhereCondition> conditions) where T : class
        {
            // Dispatch order matters: null or empty conditions and a null context return null; a
            // missing ApplyToType or a target without a primary key throws; a T without a primary
            // key returns null; then an IMetaJoin target, an explicit filter, a foreign key or
            // same-entity pair, and a join-target T are tried in turn before the join-table path
            // at the end.
            if (conditions == null || conditions.Count == 0)
                return null;

            // Create the base expression to join on the junction table...
            // Form is:   typeT.Where(a=>ctx.GetTable<JoinType>().Select(b=>b.FirstComparativeProp).Contains(a.IDProperty))
            // typeT isn't used simply for type safety - the only real value of T is in a method named Where.
            // We can 'fix' this problem by adding a Where clause first and when the true type is known overriding
            // the newly aquired type with a .Where()...

            if (ctx == null)
                return null;

            // ApplyToType's primary key (targetPropertyName) is what the join-table path matches
            // join rows against; T's primary key (childPropertyName) is what the final predicate
            // tests unless a foreign key found below replaces it.
            if (ApplyToType == null)
                throw new Exception("The AndAny operator requires that an AppliesTo type exist and it does not. (" + conditions[0].PropertyName + ")");
            // Check to make sure the target type has a primary key...  We don't do ORM type filters by key.
            string targetPropertyName = ORMHelper.GetPrimaryKeyPropertyName(ApplyToType);
            if (String.IsNullOrEmpty(targetPropertyName))
                throw new Exception("The join target type does not have a primary key so I cannot use it with Any-type filters. (" + ApplyToType.Name + ")");
            string childPropertyName = ORMHelper.GetPrimaryKeyPropertyName(typeof(T));
            if (String.IsNullOrEmpty(childPropertyName))
                return null;

            // Check to see if the join target isn't an IMetaJoin...
            IMetaJoin meta_join = Activator.CreateInstance(ApplyToType) as IMetaJoin;
            if (meta_join != null)
                return ConstructMetaAnyExpressionFor<T>(ctx, ApplyToType, conditions);

            // Check if there's an explicit relationship defined between the two.  If so we can just use it...
            bool needs_to_flip = false;
            string childPropertyNameOverride = null;
            // fks is read as a map from each referencing type to its foreign key properties: the
            // outer keys are types that are instantiated below, and each inner map goes from
            // property name to an entry exposing ForeignKeyType.
            var fks = ForeignKey.GetAllForeignKeyReferencesFor(typeof(T));
            if (fks == null || fks.Count == 0)
            {
                // When T has no foreign key references of its own, the executing assembly, plus
                // the assembly of the type named in the string below when that name resolves, is
                // searched for the first concrete type with a parameterless constructor whose
                // GetDatabaseType() is T. Each candidate that implements the interface is
                // instantiated during the search, so constructors run here.
                var a_types = Assembly.GetExecutingAssembly().GetTypes().AsQueryable();
                Type PersonType = Type.GetType("Galsanex.Platform.Application.Person, Galsanex.Platform.Application");
                if (PersonType != null)
                    a_types = a_types.Union(Assembly.GetAssembly(PersonType).GetTypes());
                Type t_type = typeof(T);
                Type subT = a_types.Where(x => !x.IsAbstract && x.GetConstructor(new Type[] { }) != null &&
                    Extension.HasInterface(x, typeof(IGalsanexLinqObject)) &&
                        (Activator.CreateInstance(x) as IGalsanexLinqObject).GetDatabaseType() == t_type).FirstOrDefault();
                if (subT != null)
                {
                    // The found type's foreign keys are taken from both directions, those against
                    // it and those it references; on a shared outer key the entry from
                    // GetAllForeignKeyReferencesFor overwrites the other one.
                    fks = ForeignKey.GetForeignKeysAgainst(subT);
                    var fks2 = ForeignKey.GetAllForeignKeyReferencesFor(subT);
                    if (fks == null)
                        fks = fks2;
                    else
                        foreach (var k in fks2.Keys)
                            fks[k] = fks2[k];
                }

            }

            // DataModelType is T itself, or the database type that T reports when it implements
            // IGalsanexLinqObject; ApplyToModelType is worked out the same way for ApplyToType.
            // Comparing both forms below lets a wrapper type and its database type count as the
            // same entity.
            Type DataModelType = typeof(T);
            var instT = Activator.CreateInstance(typeof(T));
            IGalsanexLinqObject lValue = instT as IGalsanexLinqObject;
            if (lValue != null)
                DataModelType = lValue.GetDatabaseType();

            Type ApplyToModelType = ApplyToType;
            IGalsanexLinqObject lValue2 = Activator.CreateInstance(ApplyToType) as IGalsanexLinqObject;
            if (lValue2 != null)
                ApplyToModelType = lValue2.GetDatabaseType();


            if (fks != null && fks.Count > 0)
            {
                // For each referencing type whose database type is T's model type or ApplyToType,
                // the first property whose foreign key type, or that type's database type, is
                // either of those becomes the key name, and the one-to-one builder is chosen. The
                // break leaves only the inner loop, so a later referencing type that also matches
                // overwrites the name: the last match wins.
                foreach (var ft in fks.Keys)
                {
                    IGalsanexLinqObject lValue3 = Activator.CreateInstance(ft) as IGalsanexLinqObject;
                    if (lValue3 != null)
                    {
                        Type tfytoc = lValue3.GetDatabaseType();
                        if ((tfytoc == DataModelType) || tfytoc == ApplyToType)
                        {
                            var toFk = fks[ft];
                            if (toFk.Count > 0)
                            {
                                foreach (string mV in toFk.Keys)
                                {
                                    // The foreign key type is instantiated only to read its
                                    // database type; a type that is not an IGalsanexLinqObject is
                                    // compared by itself alone.
                                    IGalsanexLinqObject fki = Activator.CreateInstance(toFk[mV].ForeignKeyType) as IGalsanexLinqObject;
                                    if (toFk[mV].ForeignKeyType == DataModelType || (fki != null && fki.GetDatabaseType() == DataModelType) ||
                                        toFk[mV].ForeignKeyType == ApplyToType || (fki != null && fki.GetDatabaseType() == ApplyToType))
                                    {
                                        childPropertyNameOverride = mV;
                                        childPropertyName = mV;
                                        needs_to_flip = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A model type with a public ExplicitFilters method is called, on a fresh instance and
            // with the context, for a dictionary from types to Guid-mapping expressions. The first
            // key equal to ApplyToModelType returns at once, overriding the one-to-one choice,
            // although childPropertyName already carries any foreign key name matched above.
            MethodInfo ef = DataModelType.GetMethod("ExplicitFilters");
            if (ef != null)
            {
                IDictionary dict = ef.Invoke(Activator.CreateInstance(DataModelType), new object[] { ctx }) as IDictionary;
                if (dict != null)
                {
                    foreach (var key in dict.Keys)
                    {
                        var eftype = key as Type;
                        if (eftype != null)
                        {
                            if (eftype == ApplyToModelType)
                            {
                                // An entry value that is not an Expression<Func<Guid,
                                // IQueryable<Guid>>> becomes null here and is passed on as such.
                                var explicitExpression = dict[key] as Expression<Func<Guid, IQueryable<Guid>>>;
                                return ConstructExplicitFilterAnyExpressionFor<T>(ctx, ApplyToType, conditions, childPropertyName, explicitExpression);
                            }
                        }
                    }
                }

            }

            bool hasOverriddenProperty = false;
            // When both sides are the same entity, directly or through their database types, T's
            // key name is used on both sides, so the predicate keeps T rows whose key is among the
            // keys of the ApplyToType rows that pass the conditions.
            if (ApplyToType == typeof(T) || ApplyToType == DataModelType || ApplyToModelType == typeof(T) || ApplyToModelType == DataModelType)
            {
                hasOverriddenProperty = true;
                childPropertyNameOverride = childPropertyName;
            }

            // In both cases the two name arguments are equal: the name is read from T as
            // TargetPropertyName and from ApplyToType as ChildPropertyName. Example: T and
            // ApplyToType both mapped to a table keyed by OrderID give p =>
            // keys.Contains(p.OrderID), where keys are the OrderID values of the filtered rows.
            if (needs_to_flip || hasOverriddenProperty)
                return ConstructOneToOneAnyExpressionFor<T>(ctx, ApplyToType, conditions, childPropertyName, childPropertyNameOverride);

            // If T, or the database type T reports, is an IJoinTarget, the join runs in the other
            // direction and ConstructReverseAnyExpressionFor builds it from the join type that T
            // names.
            bool IsToIJoinTarget = Activator.CreateInstance(typeof(T)) is IJoinTarget;
            var lType = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
            if (!IsToIJoinTarget && lType != null)
            {
                var theType = lType.GetDatabaseType();
                IsToIJoinTarget = Activator.CreateInstance(theType) is IJoinTarget;
            }

            if (IsToIJoinTarget)
                return ConstructReverseAnyExpressionFor<T>(ctx, ApplyToType, conditions);


            #region Any for Join
            // What remains is the join-table path: ApplyToType must be an IJoinTarget naming a
            // join type whose rows link ApplyToType keys to T keys, and anything else throws.
            IJoinTarget join = Activator.CreateInstance(ApplyToType) as IJoinTarget;
            if (join == null)
                throw new Exception("A join child type was supplied in a filters Any operator yet this type does not extend IJoinTarget! (" + ApplyToType.Name + ")");

            Type joinType = join.JoinType;
            if (joinType == null)
                throw new Exception("A join childs JoinType is null!  This cannot be! (" + ApplyToType.Name + ")");

            IJoinType jType = Activator.CreateInstance(joinType) as IJoinType;
            // Accommodate the static classes for Join Types created in Galsanex
            if (jType == null)
            {
                // When the join type cannot be instantiated as IJoinType, the same
                // assembly-qualified name with "tw_" put before every occurrence of the type's
                // name is tried, so a join type named Link falls back to tw_Link in the same
                // namespace and assembly.
                string tw_joinType = joinType.AssemblyQualifiedName.Replace(joinType.Name, "tw_" + joinType.Name);
                Type the_type = Type.GetType(tw_joinType);
                jType = Activator.CreateInstance(the_type) as IJoinType;
            }

            if (jType == null)
                throw new Exception("The join type provided by " + joinType.Name + " cannot be instantiated as IJoinType!");

            // Get the property name for the child on the join type and
            // the property name for the join type property on the child...
            var toPropertyName = jType.JoinToPropertyName; // Parent table property name that the join type can look up.
            // On this path toPropertyName is the join-row property projected at the end and tested
            // against T's key, and typePropertyName is the join-row property matched against
            // ApplyToType's primary key.
            if (String.IsNullOrEmpty(toPropertyName))
                throw new Exception("The join-to property name of " + joinType + " is empty!  I cannot apply Any-type filters based on the type.");

            var typePropertyName = jType.JoinTypePropertyName;
            if (String.IsNullOrEmpty(typePropertyName))
                throw new Exception("Join Type roperty name on the IJoinType " + joinType.Name + " is empty!  I cannot apply filters that use this type.");

            // Get the DataTable against our join table...
            var tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { joinType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            // GetTable<joinType>() is invoked through reflection because the join type is known
            // only at runtime; the result is used below through ITable for its provider and
            // expression.
            var tValue = tMethod.Invoke(ctx, null);
            if (tValue == null)
                throw new Exception("The join table is not part of the data context provided. (" + joinType.Name + ")");

            // Get the DataTable against our filtered item.
            tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { ApplyToType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            var tValue2 = ctx.GetTable(ApplyToType);
            if (tValue2 == null)
                throw new Exception("The child table is not part of the data context provided. (" + ApplyToType.Name + ")");


            #region Construct the related query using Expressions...
            // This is the relational expression            
            LambdaExpression conditionalExpressionForAny = null;

            // Conditions are folded into one lambda over ApplyToType. Each condition is turned
            // into its own predicate by the first branch that fits, in this order: saved system
            // filter, subgroup on another type marked IsAny, subgroup on ApplyToType itself, then
            // a plain property comparison. A condition that fits no branch, or whose builder
            // returns null, is skipped.
            foreach (var condition in conditions)
            {                
                // This bool is available for flipping the sense of the conditional (i.e. testing combining an or with an and like or for matching any or all).
                bool currentConditionTest = true;
                                
                // This is the raw expression that a condition creates to select matching types for use within the 'Any' based mechanism.
                LambdaExpression comparativeExpressionForAny = null;
                // Is it a saved filter?
                if (condition.SystemFilterID != null)
                {
                    string pName = "";
                    // The key compared with the saved filter's Guid results is the primary key of
                    // condition.AppliesTo: PrimaryKeyNames[0] for an IGalsanexLinqObject,
                    // otherwise the first public property whose first Column attribute has
                    // IsPrimaryKey set. The name is then read from ApplyToType rows, so that type
                    // must expose a property with the same name.
                    IGalsanexLinqObject target = Activator.CreateInstance(condition.AppliesTo) as IGalsanexLinqObject;
                    if (target == null)
                    {
                        foreach (var prop in condition.AppliesTo.GetProperties())
                        {
                            var attrs = prop.GetCustomAttributes(typeof(System.Data.Linq.Mapping.ColumnAttribute), true);
                            if (attrs != null && attrs.Length > 0)
                            {
                                if ((attrs[0] as System.Data.Linq.Mapping.ColumnAttribute).IsPrimaryKey)
                                {
                                    pName = prop.Name;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        pName = target.PrimaryKeyNames[0];

                    // The saved filter is resolved by SystemFilterID to a static method that is
                    // invoked with the context and a parameter set and is expected to return an
                    // IQueryable<Guid>.
                    var sFilter = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);
                    var values = condition.RuntimeSystemFilterParameters;
                    // Parameters come from the condition's runtime set when present, otherwise
                    // from the stored values of FilterConditionID; with neither, values stays null
                    // and is passed to the filter as such.
                    if (values == null)
                    {
                        if (condition.FilterConditionID != null)
                        {
                            values = FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value);
                        }
                    }
                    // Override parameters apply only to entries whose FilterConditionID equals
                    // this condition's, in list order, and they are merged into the parameter set
                    // chosen above.
                    if (condition.OverrideParameters != null && condition.FilterConditionID != null)
                    {
                        foreach (RuntimeFilterParameter o in
                            condition.OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                        {
                            values.ApplyDictionary(o.Changes.AsDictionary());
                        }
                    }
                    var idquery = sFilter.Invoke(null, new object[] { ctx, values }) as IQueryable<Guid>;
                    var param = Expression.Parameter(ApplyToType, "t");

                    var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                        new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                    // The predicate embeds the filter's query expression as t =>
                    // ids.Contains(t.key), so the id set is not fetched while the expression is
                    // being built.
                    var innerExpression = Expression.Call(containsMethod,
                        idquery.Expression,
                        Expression.Property(param, pName));
                    comparativeExpressionForAny = Expression.Lambda(innerExpression, param);
                }
                else if (condition.AppliesTo != ApplyToType && condition.IsAny == true && condition.Subgroup != null)
                {
                    // A subgroup on another type marked IsAny recurses into this method with
                    // ApplyToType as the new T and the subgroup as its conditions, so its
                    // predicate is over ApplyToType like the rest; MakeGenericMethod is needed
                    // because ApplyToType is known only at runtime.
                    MethodInfo method = typeof(DynamicLinq).GetMethod("ConstructAnAnyExpressionFor");
                    method = method.MakeGenericMethod(new Type[] { ApplyToType });
                    comparativeExpressionForAny = method.Invoke(null, new object[] { ctx, condition.AppliesTo, condition.Subgroup }) as LambdaExpression;
                }
                else if (condition.AppliesTo == ApplyToType && condition.Subgroup != null)
                {
                    // A subgroup on ApplyToType itself is compiled by the subgroup's own generic
                    // BuildWhereExpression, closed over AppliesTo and given the context.
                    MethodInfo method = condition.Subgroup.GetType().GetMethod("BuildWhereExpression");
                    method = method.MakeGenericMethod(new Type[] { condition.AppliesTo });
                    comparativeExpressionForAny = method.Invoke(condition.Subgroup, new object[] { ctx }) as LambdaExpression;
                }
                else
                    // Does this condition have any matching to it?
                    if (!String.IsNullOrEmpty(condition.PropertyName))
                        comparativeExpressionForAny = BuildComparisonExpression(ApplyToType, condition.PropertyName, condition.Conditional, condition.Value) as LambdaExpression;

                // Use the expression for the current join key.
                if (comparativeExpressionForAny != null)
                {
                    LambdaExpression localExpression = comparativeExpressionForAny;

                    // The first usable predicate becomes the seed and its Operator is ignored;
                    // each later one is combined with the accumulated expression according to its
                    // own Operator.
                    if (conditionalExpressionForAny == null)
                    {
                        conditionalExpressionForAny = localExpression;
                    }
                    else
                    {
                        // This is what expression looks like when emitting typesafe expressions for JoinTargets.
                        var parameters = new List<ParameterExpression>();
                        // Later predicates are invoked with the seed's parameters, so every piece
                        // refers to the same row while keeping its own lambda. The fold has no
                        // precedence: A, then B with Or, then C with And gives (A || B) && C.
                        foreach (var parameter in conditionalExpressionForAny.Parameters.Cast<ParameterExpression>())
                        {                            
                            parameters.Add(parameter);
                        }
                        ParameterExpression[] parameterArray = parameters.ToArray();
                        var invokeLambda = Expression.Invoke(localExpression, parameterArray);
                        switch (condition.Operator)
                        {
                            case WhereGroupOperator.And:
                            case WhereGroupOperator.AndAnyLike:
                                conditionalExpressionForAny = Expression.Lambda(Expression.AndAlso(conditionalExpressionForAny.Body,
                                    invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.Or:
                            case WhereGroupOperator.OrAnyLike:
                                conditionalExpressionForAny = Expression.Lambda(Expression.OrElse(conditionalExpressionForAny.Body,
                                    invokeLambda), parameterArray);
                                break;
                            // The Not variants negate only the predicate being added, never the
                            // accumulated expression: A followed by B with AndNot gives A && !B,
                            // and then C with OrNot gives (A && !B) || !C.
                            case WhereGroupOperator.AndNot:
                            case WhereGroupOperator.AndAnyNotLike:
                                conditionalExpressionForAny = Expression.Lambda(
                                    Expression.AndAlso(conditionalExpressionForAny.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            case WhereGroupOperator.OrNot:
                            case WhereGroupOperator.OrAnyNotLike:
                                conditionalExpressionForAny = Expression.Lambda(
                                    Expression.OrElse(conditionalExpressionForAny.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            default:
                                throw new Exception("An unknown WehereGroupOperator was encountered: " + condition.Operator.ToString());
                        }
                    }
                }
            }

            // jParam is reused at the end as the parameter of the projection that reads
            // toPropertyName from each matched join row.
            var jParam = Expression.Parameter(joinType, "j");
            var jInnerProperty = Expression.Property(jParam, toPropertyName);
            var cParam = Expression.Parameter(ApplyToType, "c");
            var cProperty = Expression.Property(cParam, typePropertyName);
            var jParam2 = Expression.Parameter(joinType, "j");
            var jOuterProperty = Expression.Property(jParam2, targetPropertyName);
            var joinExpr = Expression.Lambda(Expression.MakeBinary(ExpressionType.Equal, cProperty, jOuterProperty),
                cParam, jParam2);

            Type enumerableType = typeof(IQueryable<>);
            enumerableType = enumerableType.MakeGenericType(new Type[] { joinType });
            Type joinExprFuncType = typeof(Func<,>);
            joinExprFuncType = joinExprFuncType.MakeGenericType(new Type[] { joinType, joinType });
            Type joinExprType = typeof(Expression<>);
            joinExprType = joinExprType.MakeGenericType(new Type[] { joinExprFuncType });
            // GetGenericMethod picks the two-argument Select(IQueryable<TSource>,
            // Expression<Func<TSource, TResult>>) over the overload whose selector also takes an
            // index, by matching the argument types built just above.
            var joinCallExpr = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { joinType, joinType }, new Type[] { enumerableType, joinExprType }, BindingFlags.Public) as MethodInfo;

            // joinQuery starts as the join table passed through an identity Select, giving an
            // IQueryable of join rows created by the table's own provider so it can be composed
            // further.
            var joinQuery = (tValue as ITable).Provider.CreateQuery(
                Expression.Call(joinCallExpr,
                    (tValue as ITable).Expression,
                    Expression.Lambda(jParam, jParam)));

            Type enumerableType2 = typeof(IQueryable<>);
            enumerableType2 = enumerableType2.MakeGenericType(new Type[] { ApplyToType });
            Type joinExprFuncType2 = typeof(Func<,>);
            joinExprFuncType2 = joinExprFuncType2.MakeGenericType(new Type[] { ApplyToType, ApplyToType });
            Type joinExprType2 = typeof(Expression<>);
            joinExprType2 = joinExprType2.MakeGenericType(new Type[] { joinExprFuncType2 });
            var joinCallExpr2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, ApplyToType }, new Type[] { enumerableType2, joinExprType2 }, BindingFlags.Public) as MethodInfo;

            // Build a join to our Data Table...
            var joinTableQuery = tValue2.Provider.CreateQuery(
                Expression.Call(joinCallExpr2,
                tValue2.Expression,
                Expression.Lambda(cParam, cParam)));

            // The combined conditions become a Where on ApplyToType rows; with no usable
            // condition, every ApplyToType row takes part in the join. The Where overload is
            // chosen by Expression<> of the lambda's delegate type, Func<ApplyToType, bool>.
            if (conditionalExpressionForAny != null)
            {
                MethodBase m3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { ApplyToType }, new Type[] { enumerableType2, typeof(Expression<>).MakeGenericType(new Type[] { conditionalExpressionForAny.Type }) }, BindingFlags.Public);
                joinTableQuery = joinTableQuery.Provider.CreateQuery(Expression.Call(m3 as MethodInfo,
                    joinTableQuery.Expression, conditionalExpressionForAny));
            }

            // This is function one for Select in our join...
            Type IEnumerableSelect = typeof(IEnumerable<>);
            IEnumerableSelect = IEnumerableSelect.MakeGenericType(new Type[] { ApplyToType });
            Type enumerableType1 = typeof(IQueryable<>);
            enumerableType1 = enumerableType1.MakeGenericType(new Type[] { joinType });
            Type sFuncType1 = typeof(Func<,>);
            sFuncType1 = sFuncType1.MakeGenericType(new Type[] { ApplyToType, typeof(Guid) });
            sFuncType1 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType1 });
            Type sFuncType2 = typeof(Func<,>);
            sFuncType2 = sFuncType2.MakeGenericType(new Type[] { joinType, typeof(Guid) });
            sFuncType2 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType2 });
            Type sFuncType3 = typeof(Func<,,>);
            sFuncType3 = sFuncType3.MakeGenericType(new Type[] { joinType, ApplyToType, joinType });
            sFuncType3 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType3 });
            // Queryable.Join<joinType, ApplyToType, Guid, joinType> needs both key selectors to
            // yield Guid, so the join row's typePropertyName and ApplyToType's primary key must
            // both be plain Guid properties.
            var joinCallExpr3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Join",
                new Type[] { joinType, ApplyToType, typeof(Guid), joinType }, new Type[] { enumerableType1, IEnumerableSelect, sFuncType2, sFuncType1, sFuncType3 }, BindingFlags.Public) as MethodInfo;



            var tempParams2 = new ParameterExpression[] { Expression.Parameter(joinType, "inner"), Expression.Parameter(ApplyToType, "outer") };

            // The three lambdas are parsed by System.Linq.Dynamic from property names: the result
            // selector returns its first parameter, the join row, and the parameter names "inner"
            // and "outer" are only labels; sExpr2 reads ApplyToType's primary key and sExpr3 reads
            // typePropertyName from a join row.
            var sExpr1 = System.Linq.Dynamic.DynamicExpression.ParseLambda(tempParams2, null, "inner", new object[] { });
            var sExpr2 = System.Linq.Dynamic.DynamicExpression.ParseLambda(ApplyToType, null, targetPropertyName, null);
            var sExpr3 = System.Linq.Dynamic.DynamicExpression.ParseLambda(joinType, null, typePropertyName, new object[] { });

            // The join rows are the outer sequence, so sExpr3 fills the outer-key slot and sExpr2
            // the inner one. The result keeps join rows whose typePropertyName equals the key of
            // some filtered ApplyToType row; the lambdas are quoted because Queryable methods take
            // expression trees.
            joinQuery = (tValue as ITable).Provider.CreateQuery(Expression.Call(joinCallExpr3,
                joinQuery.Expression, joinTableQuery.Expression, Expression.Quote(sExpr3), Expression.Quote(sExpr2), Expression.Quote(sExpr1)));



            MethodInfo containsMethod2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(Guid) }, new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

            Type memberType = typeof(IQueryable<>);
            memberType = memberType.MakeGenericType(new Type[] { joinType });
            Type queryableFuncType = typeof(Func<,>);
            queryableFuncType = queryableFuncType.MakeGenericType(new Type[] { joinType, typeof(Guid) });
            queryableFuncType = typeof(Expression<>).MakeGenericType(new Type[] { queryableFuncType });
            var selectCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { joinType, typeof(Guid) }, new Type[] { memberType, queryableFuncType }, BindingFlags.Public) as System.Reflection.MethodInfo;
            // The matched join rows are projected to their toPropertyName value as Guid, giving
            // the set of T keys that the predicate tests.
            var joinResult = joinType.GetProperty(toPropertyName);
            Expression joinMemberExpr = Expression.MakeMemberAccess(jParam, joinResult);
            Expression selectExpr2 = Expression.Lambda(joinMemberExpr, jParam);
            var projection = tValue2.Provider.CreateQuery(Expression.Call(selectCallChain, joinQuery.Expression, selectExpr2)) as IQueryable<Guid>;
            #endregion

            // This now builds the expression in:
            //      return ctx.GetTable   <typeT>   ().Where(m => memberObjs.Contains(m.join_object_id));
            var pType = Expression.Parameter(typeof(T), "p");
            // The final predicate is p => keys.Contains(p.childPropertyName) over T. Example: with
            // an order type as T, a tag type as ApplyToType, and join rows holding TagID
            // (typePropertyName) and OrderID (toPropertyName), conditions on tags keep the linked
            // OrderID values, and orders whose key is among them pass.
            var pPropertyExpr = Expression.Property(pType, childPropertyName);
            var expr3 = Expression.Call(containsMethod2, projection.Expression, pPropertyExpr);

            LambdaExpression lambdaExprResult = Expression.Lambda(expr3, pType);
            // The cast succeeds because the lambda's only parameter is T and Queryable.Contains
            // returns bool, so its delegate type is Func<T, bool>.
            Expression<Func<T, bool>> expressionResult = lambdaExprResult as Expression<Func<T, bool>>;

            return expressionResult;
            #endregion
        }


        /// <summary>
        /// This function provides filtering for IMetaJoins.  It needs to do an extra
        /// step to filter by parent ids in a different manner.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ctx"></param>
        /// <param name="ApplyToType"></param>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> ConstructMetaAnyExpressionFor<T>(DataContext ctx, Type ApplyToType, List<WhereCondition> conditions) where T : class
        {
            // Null or empty conditions and a null context give null; a missing ApplyToType, a type
            // that is not an IMetaJoin, a missing primary key, an unknown KeyPropertyName or a
            // missing child table throws.
            if (conditions == null)
                return null;
            if (conditions.Count == 0)
                return null;

            if (ctx == null)
                return null;

            Type tType = ApplyToType;
            if (tType == null)
                throw new Exception("The AndAny operator requires that an AppliesTo type exist and it does not. (" + conditions[0].PropertyName + ")");

            IMetaJoin join = Activator.CreateInstance(tType) as IMetaJoin;
            if (join == null)
                throw new Exception("The AndAny operator on IMetaJoins requires that the AppliesTo type implement IMetaJoin. (" + tType.Name + ")");

            // Build the expression...
            string prop = ORMHelper.GetPrimaryKeyPropertyName(tType);
            if (String.IsNullOrEmpty(prop))
                throw new Exception("The join target type does not have a primary key so I cannot use it with Any-type filters. (" + tType.Name + ")");
            // T's primary key is the property the final predicate tests against the parent keys; a
            // T without one gives null.
            string joinChildProp = ORMHelper.GetPrimaryKeyPropertyName(typeof(T));
            if (String.IsNullOrEmpty(joinChildProp))
                return null;

            // Get the DataTable against our join table...
            var tValue = ctx.GetTable(tType);
            if (tValue == null)
                throw new Exception("The child table is not part of the data context provided. (" + tType.Name + ")");

            // Each meta row is matched as a pair: the column named by KeyPropertyName is compared
            // with the condition's PropertyName text and the column named by ValuePropertyName
            // with the condition's Value, and JoinParentOnPropertyName links the row to its
            // parent.
            var joinToName = join.KeyPropertyName;
            if (String.IsNullOrEmpty (joinToName) || tType.GetProperty(joinToName) == null)
                throw new Exception ("The key property name returned by " + tType.Name + " (" + joinToName + ") is either empty or does not exist as a public property on the type.  The IMetaJoin filter cannot be applied.");

            // Coalesce the conditions down into a single filter...
            LambdaExpression expr = null;
            foreach (var condition in conditions)
            {
                // A saved filter is tested against a property named ParentID on the meta rows, and
                // its predicate is assigned to expr directly rather than combined with earlier
                // conditions.
                if (condition.SystemFilterID != null)
                {
                    string pName = "ParentID";
                    var sFilter = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);
                    var values = condition.RuntimeSystemFilterParameters;
                    if (values == null)
                    {
                        if (condition.FilterConditionID != null)
                        {
                            values = FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value);
                        }
                    }
                    if (condition.OverrideParameters != null && condition.FilterConditionID != null)
                    {
                        foreach (RuntimeFilterParameter o in
                            condition.OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                        {
                            values.ApplyDictionary(o.Changes.AsDictionary());
                        }
                    }
                    var idquery = sFilter.Invoke(null, new object[] { ctx, values }) as IQueryable<Guid>;
                    var param = Expression.Parameter(tType, "t");
                    var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                        new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                    var innerExpression = Expression.Call(containsMethod,
                        idquery.Expression,
                        Expression.Property(param, pName));
                    expr = Expression.Lambda(innerExpression, param);
                    
                }
                else if (condition.AppliesTo == tType)
                {
                    // GetValuePropertyName receives the condition's value and must return the name
                    // of a public property of the meta type, otherwise the method throws before
                    // any comparison is built.
                    string valueProp = join.GetValuePropertyName(condition.Value);
                    if (String.IsNullOrEmpty (valueProp) || tType.GetProperty (valueProp) == null)
                        throw new Exception ("The key property name returned by " + tType.Name + " (" + valueProp + ") is either empty or does not exist as a public property on the type.  The IMetaJoin filter cannot be applied.");

                    // Each condition becomes two comparisons sharing the same Conditional: the key
                    // column against PropertyName and the value column against Value. Example:
                    // PropertyName "Colour", Value "Red" and Conditional "Equal" give key ==
                    // "Colour" && value == "Red". If either comparison cannot be built, the
                    // condition is skipped.
                    var e1 = (DynamicLinq.BuildComparisonExpression(tType, joinToName, condition.Conditional, condition.PropertyName) as LambdaExpression);
                    var e2 = (DynamicLinq.BuildComparisonExpression(tType, join.ValuePropertyName, condition.Conditional, condition.Value) as LambdaExpression);

                    if (e1 != null && e2 != null)
                    {
                        // The first usable pair seeds expr as e1 && e2 under e1's parameter; e2 is
                        // invoked with that parameter so both halves test the same row.
                        if (expr == null)
                        {
                            expr = e1;
                            var parameterList = new List<ParameterExpression>();
                            foreach (var parameter in expr.Parameters.Cast<ParameterExpression>())
                            {
                                parameterList.Add(parameter);
                            }
                            ParameterExpression[] parameterArray = parameterList.ToArray();
                            var invokeLambda = Expression.Invoke(e2, parameterArray);
                            expr = Expression.Lambda(Expression.AndAlso(expr.Body, invokeLambda), parameterArray);
                        }
                        else
                        {
                            // This is what expression looks like when emitting typesafe expressions for JoinTargets.
                            var parameters = new List<ParameterExpression>();
                            foreach (var parameter in expr.Parameters.Cast<ParameterExpression>())
                            {
                                parameters.Add(parameter);
                            }
                            ParameterExpression[] parameterArray = parameters.ToArray();
                            var invokeLambda = Expression.Invoke(e1, parameterArray);
                            var invokeLambda2 = Expression.Invoke(e2, parameterArray);
                            var invokeLambdaAnd = Expression.AndAlso(invokeLambda, invokeLambda2); 
                            // Later pairs join the accumulated expression by AndAlso or OrElse
                            // only; each Not variant shares a case with its plain form, so AndNot
                            // adds the pair exactly as And does.
                            switch (condition.Operator)
                            {
                                case WhereGroupOperator.And:
                                case WhereGroupOperator.AndAnyLike:
                                case WhereGroupOperator.AndNot:
                                case WhereGroupOperator.AndAnyNotLike:
                                    expr = Expression.Lambda(Expression.AndAlso(expr.Body,
                                        invokeLambdaAnd), parameterArray);
                                    break;
                                case WhereGroupOperator.Or:
                                case WhereGroupOperator.OrAnyLike:
                                case WhereGroupOperator.OrNot:
                                case WhereGroupOperator.OrAnyNotLike:
                                    expr = Expression.Lambda(Expression.OrElse(expr.Body,
                                        invokeLambdaAnd), parameterArray);
                                    break;
                                default:
                                    throw new Exception("An unknown WehereGroupOperator was encountered: " + condition.Operator.ToString());
                            }
                        }
                    }
                }
            }

            #region Actually Kind of Simpler than Meta...
            // The meta table passes through an identity Select and then the Where built above;
            // this step needs at least one condition to have produced expr, because its delegate
            // type selects the Where overload.
            Type selfuncType2a = typeof(Func<,>);
            selfuncType2a = selfuncType2a.MakeGenericType(new Type[] { tType, tType });
            Type exprselfuncType2a2 = typeof(Expression<>);
            exprselfuncType2a2 = exprselfuncType2a2.MakeGenericType(new Type[] { selfuncType2a });
            var queryableType = typeof(IQueryable<>);
            queryableType = queryableType.MakeGenericType(new Type[] { tType });
            // Takes us into the Select function...
            System.Reflection.MethodInfo selectTriangle = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { tType, tType },
                new Type[] { queryableType, exprselfuncType2a2 }, BindingFlags.Public) as System.Reflection.MethodInfo;

            // JoinParentOnPropertyName names the column that the matching meta rows are projected
            // to; it must be a Guid for the Select<tType, Guid> lookup below.
            string parentPropName = join.JoinParentOnPropertyName;
            var parm = Expression.Parameter(tType, "j");
            var parentProp = Expression.Property(parm, parentPropName);
            var childParm = Expression.Parameter(tType, "c");
            var childParentProp = Expression.Property(childParm, parentPropName);
            var HasMainParentExpr = Expression.Lambda(childParm, childParm);
            var basic_expression = tValue.Provider.CreateQuery(Expression.Call(selectTriangle,
                tValue.Expression, HasMainParentExpr));

            MethodBase whereMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { tType },
                new Type[] { queryableType, typeof(Expression<>).MakeGenericType(new Type[] { expr.Type }) }, BindingFlags.Public);
            basic_expression = basic_expression.Provider.CreateQuery(Expression.Call(whereMethod as MethodInfo,
                basic_expression.Expression, expr));

            Type enumerableType222 = typeof(IQueryable<>);
            enumerableType222 = enumerableType222.MakeGenericType(new Type[] { tType });
            Type joinExprFuncType222 = typeof(Func<,>);
            joinExprFuncType222 = joinExprFuncType222.MakeGenericType(new Type[] { tType, typeof(Guid) });
            Type joinExprType222 = typeof(Expression<>).MakeGenericType(new Type[] { joinExprFuncType222 });
            var joinCallExpr22 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { tType, typeof(Guid) }, new Type[] { enumerableType222, joinExprType222 }, BindingFlags.Public) as MethodInfo;

            System.Reflection.PropertyInfo join_prop = tType.GetProperty(parentPropName);
            MemberExpression join_prop_expr = Expression.MakeMemberAccess(parm, join_prop);
            LambdaExpression join_expr = Expression.Lambda(join_prop_expr, new ParameterExpression[] { parm });
            // The projection yields the parent key of every meta row that satisfies the combined
            // conditions, one entry per matching row.
            var projection2 = tValue.Provider.CreateQuery(Expression.Call(joinCallExpr22,
                basic_expression.Expression, join_expr)) as IQueryable<Guid>;

            // Finally, we want to join all these peeps we just got with the original set.
            var joinToParent2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(Guid) },
                new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

            var pfinal = Expression.Parameter(typeof(T), "p");
            var pPropertyExpr = Expression.Property(pfinal, joinChildProp);
            // Final predicate p => parentKeys.Contains(p.key) on T's primary key, so a T row
            // passes when at least one of its meta rows satisfies the conditions.
            var expr3 = Expression.Call(joinToParent2, projection2.Expression, pPropertyExpr);

            LambdaExpression lambdaExprResult = Expression.Lambda(expr3, pfinal);
            Expression<Func<T, bool>> expressionResult = lambdaExprResult as Expression<Func<T, bool>>;
            return expressionResult;
            #endregion
        }


        /// <summary>
        /// Builds the predicate for a T that is itself, or whose database type is, an IJoinTarget:
        /// join rows are matched to filtered ApplyToType rows on toPropertyName, and their
        /// typePropertyName values become the keys T is tested against. The roles of the two
        /// join-row properties are the reverse of the join-table path in
        /// ConstructAnAnyExpressionFor. Null or empty conditions or a null context give null, and a
        /// missing ApplyToType, join target, join type, key name or table throws.
        /// </summary>
        public static Expression<Func<T, bool>> ConstructReverseAnyExpressionFor<T>(DataContext ctx, Type ApplyToType, List<WhereCondition> conditions) where T : class
        {
            if (conditions == null)
                return null;
            if (conditions.Count == 0)
                return null;

            if (ctx == null)
                return null;

            Type tType = ApplyToType;
            if (tType == null)
                throw new Exception("The AndAny operator requires that an AppliesTo type exist and it does not. (" + conditions[0].PropertyName + ")");

            // Create the base expression to join on the junction table...
            // Form is:   typeT.Where(a=>ctx.GetTable<JoinType>().Select(b=>b.FirstComparativeProp).Contains(a.IDProperty))
            // typeT isn't used simply for type safety - the only real value of T is in a method named Where.
            // We can 'fix' this problem by adding a Where clause first and when the true type is known overriding
            // the newly aquired type with a .Where()...


            IJoinTarget _join = Activator.CreateInstance(typeof(T)) as IJoinTarget;
            // T is tried as an IJoinTarget first and then the database type that T reports;
            // whichever succeeds supplies the join type, and neither throws.
            if (_join == null)
            {
                var _tw_join = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
                if (_tw_join != null)
                {
                    Type theType = _tw_join.GetDatabaseType();
                    _join = Activator.CreateInstance(theType) as IJoinTarget;
                }
            }
            if (_join == null)
                throw new Exception("A join was supplied in a filters Any operator yet the type or its datatype does not extend IJoinTarget! (" + typeof(T).Name + ")");


            Type _t_type = _join.GetType();


            Type joinType = _join.JoinType;
            if (joinType == null)
                throw new Exception("A join childs JoinType is null!  This cannot be! (" + tType.Name + ")");


            // childPropertyName here is ApplyToType's primary key, which is matched against the
            // join row's toPropertyName in the join below.
            string childPropertyName = ORMHelper.GetPrimaryKeyPropertyName(tType);
            if (String.IsNullOrEmpty(childPropertyName))
                throw new Exception("The join target type does not have a primary key so I cannot use it with Any-type filters. (" + tType.Name + ")");


            IJoinType jType = Activator.CreateInstance(joinType) as IJoinType;
            // Accommodate the static classes for Join Types created in Galsanex
            if (jType == null)
            {
                // Same "tw_" fallback as on the join-table path: every occurrence of the type's
                // name in the assembly-qualified name gets the prefix.
                string tw_joinType = joinType.AssemblyQualifiedName.Replace(joinType.Name, "tw_" + joinType.Name);
                Type the_type = Type.GetType(tw_joinType);
                jType = Activator.CreateInstance(the_type) as IJoinType;
            }
            if (jType == null)
                throw new Exception("The join type provided by " + joinType.Name + " cannot be instantiated as IJoinType!");

            // Get the property name for the child on the join type and
            // the property name for the join type property on the child...
            string typePropertyName = jType.JoinTypePropertyName;
            if (String.IsNullOrEmpty(typePropertyName))
                throw new Exception("The join-to property name of " + joinType + " is empty!  I cannot apply Any-type filters based on the type.");

            var toPropertyName = jType.JoinToPropertyName;
            if (String.IsNullOrEmpty(toPropertyName))
                throw new Exception("Join Type roperty name on the IJoinType " + joinType.Name + " is empty!  I cannot apply filters that use this type.");

            // This is T's primary key, the property the final predicate reads from T; a T without
            // one gives null rather than throwing.
            string parentPropNameInJoinType = ORMHelper.GetPrimaryKeyPropertyName(typeof(T));
            if (String.IsNullOrEmpty(parentPropNameInJoinType))
                return null;

            // Get the DataTable against our join table...
            var tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { joinType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            // GetTable<joinType>() is called through reflection because the join type is known
            // only at runtime.
            var tValue = tMethod.Invoke(ctx, null);
            if (tValue == null)
                throw new Exception("The join table is not part of the data context provided. (" + joinType.Name + ")");

            // Get the DataTable against our filtered item.
            tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { ApplyToType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            var tValue2 = ctx.GetTable(ApplyToType);
            if (tValue2 == null)
                throw new Exception("The child table is not part of the data context provided. (" + ApplyToType.Name + ")");



            LambdaExpression expr = null;

            #region Construct Where from join back onto ApplyToType
            // Conditions are folded as in ConstructAnAnyExpressionFor, with two differences: a
            // subgroup on ApplyToType is checked before one on another type, and a subgroup on
            // another type recurses whether or not IsAny is set.
            foreach (var condition in conditions)
            {
                bool currentCondition = true; // Allows us to do a !
                LambdaExpression t2 = null;

                if (condition.SystemFilterID != null)
                {
                    string pName = "";
                    IGalsanexLinqObject target = Activator.CreateInstance(condition.AppliesTo) as IGalsanexLinqObject;
                    if (target == null)
                    {
                        foreach (var prop in condition.AppliesTo.GetProperties())
                        {
                            var attrs = prop.GetCustomAttributes(typeof(System.Data.Linq.Mapping.ColumnAttribute), true);
                            if (attrs != null && attrs.Length > 0)
                            {
                                if ((attrs[0] as System.Data.Linq.Mapping.ColumnAttribute).IsPrimaryKey)
                                {
                                    pName = prop.Name;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        pName = target.PrimaryKeyNames[0];

                    var sFilter = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);
                    var values = condition.RuntimeSystemFilterParameters;
                    if (values == null)
                    {
                        if (condition.FilterConditionID != null)
                        {
                            values = FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value);
                        }
                    }
                    if (condition.OverrideParameters != null && condition.FilterConditionID != null)
                    {
                        foreach (RuntimeFilterParameter o in
                            condition.OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                        {
                            values.ApplyDictionary(o.Changes.AsDictionary());
                        }
                    }
                    var idquery = sFilter.Invoke(null, new object[] { ctx, values }) as IQueryable<Guid>;
                    var param = Expression.Parameter(ApplyToType, "t");
                    var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                        new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                    var innerExpression = Expression.Call(containsMethod,
                        idquery.Expression,
                        Expression.Property(param, pName));
                    t2 = Expression.Lambda(innerExpression, param);
                }
                else if (condition.AppliesTo == ApplyToType && condition.Subgroup != null)
                {
                    MethodInfo method = condition.Subgroup.GetType().GetMethod("BuildWhereExpression");
                    method = method.MakeGenericMethod(new Type[] { condition.AppliesTo });
                    t2 = method.Invoke(condition.Subgroup, new object[] { ctx }) as LambdaExpression;
                }
                else if (condition.AppliesTo != ApplyToType && condition.Subgroup != null)
                {
                    // The recursion closes ConstructAnAnyExpressionFor over ApplyToType, so the
                    // subgroup's result is a predicate on ApplyToType rows like the other
                    // conditions.
                    MethodInfo method = typeof(DynamicLinq).GetMethod("ConstructAnAnyExpressionFor");
                    method = method.MakeGenericMethod(new Type[] { tType });
                    t2 = method.Invoke(null, new object[] { ctx, condition.AppliesTo, condition.Subgroup }) as LambdaExpression;
                }
                else if (!String.IsNullOrEmpty(condition.PropertyName))
                    t2 = DynamicLinq.BuildComparisonExpression(tType, condition.PropertyName, condition.Conditional, condition.Value) as LambdaExpression;


                if (t2 != null)
                {
                    t2 = t2;

                    if (expr == null)
                        expr = t2;
                    else
                    {
                        var parameterList = new List<ParameterExpression>();
                        foreach (var parameter in expr.Parameters.Cast<ParameterExpression>())
                        {
                            parameterList.Add(parameter);
                        }
                        ParameterExpression[] parameterArray = parameterList.ToArray();
                        var invokeLambda = Expression.Invoke(t2, parameterArray);
                        // Same left-to-right fold without precedence: A, then B with OrNot, gives
                        // A || !B, and the first condition's Operator is never read.
                        switch (condition.Operator)
                        {
                            case WhereGroupOperator.And:
                            case WhereGroupOperator.AndAnyLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.Or:
                            case WhereGroupOperator.OrAnyLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.AndNot:
                            case WhereGroupOperator.AndAnyNotLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            case WhereGroupOperator.OrNot:
                            case WhereGroupOperator.OrAnyNotLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            default:
                                throw new Exception("An unknown WehereGroupOperator was encountered: " + condition.Operator.ToString());
                        }
                    }
                }
            }
            #endregion

            #region Actual building of expressions...

            // jParam is reused at the end as the parameter of the projection that reads
            // typePropertyName from each matched join row.
            var jParam = Expression.Parameter(joinType, "j");
            var jTypeProperty = Expression.Property(jParam, typePropertyName);
            var cParam = Expression.Parameter(ApplyToType, "c");
            var cProperty = Expression.Property(cParam, childPropertyName);
            var jParam2 = Expression.Parameter(joinType, "j");
            var jToProperty = Expression.Property(jParam2, toPropertyName);
            var joinExpr = Expression.Lambda(Expression.MakeBinary(ExpressionType.Equal, cProperty, jToProperty), cParam, jParam2);

            Type enumerableType = typeof(IQueryable<>);
            enumerableType = enumerableType.MakeGenericType(new Type[] { joinType });
            Type joinExprFuncType = typeof(Func<,>);
            joinExprFuncType = joinExprFuncType.MakeGenericType(new Type[] { joinType, joinType });
            Type joinExprType = typeof(Expression<>);
            joinExprType = joinExprType.MakeGenericType(new Type[] { joinExprFuncType });
            var joinCallExpr = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { joinType, joinType }, new Type[] { enumerableType, joinExprType }, BindingFlags.Public) as MethodInfo;

            var joinQuery = (tValue as ITable).Provider.CreateQuery(
                Expression.Call(joinCallExpr,
                    (tValue as ITable).Expression,
                    Expression.Lambda(jParam, jParam)));

            Type enumerableType2 = typeof(IQueryable<>);
            enumerableType2 = enumerableType2.MakeGenericType(new Type[] { ApplyToType });
            Type joinExprFuncType2 = typeof(Func<,>);
            joinExprFuncType2 = joinExprFuncType2.MakeGenericType(new Type[] { ApplyToType, ApplyToType });
            Type joinExprType2 = typeof(Expression<>);
            joinExprType2 = joinExprType2.MakeGenericType(new Type[] { joinExprFuncType2 });
            var joinCallExpr2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, ApplyToType }, new Type[] { enumerableType2, joinExprType2 }, BindingFlags.Public) as MethodInfo;

            // Build a join to our Data Table...
            var joinTableQuery = tValue2.Provider.CreateQuery(
                Expression.Call(joinCallExpr2,
                    tValue2.Expression,
                    Expression.Lambda(cParam, cParam)));

            // With no usable condition the Where is skipped and every ApplyToType row can match a
            // join row.
            if (expr != null)
            {
                MethodBase m3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { ApplyToType }, new Type[] { enumerableType2, typeof(Expression<>).MakeGenericType(new Type[] { expr.Type }) }, BindingFlags.Public);
                joinTableQuery = joinTableQuery.Provider.CreateQuery(Expression.Call(m3 as MethodInfo,
                    joinTableQuery.Expression, expr));
            }

            // This is function one for Select in our join...
            Type IEnumerableSelect = typeof(IEnumerable<>);
            IEnumerableSelect = IEnumerableSelect.MakeGenericType(new Type[] { ApplyToType });
            Type enumerableType1 = typeof(IQueryable<>);
            enumerableType1 = enumerableType1.MakeGenericType(new Type[] { joinType });
            Type sFuncType1 = typeof(Func<,>);
            sFuncType1 = sFuncType1.MakeGenericType(new Type[] { ApplyToType, typeof(Guid) });
            sFuncType1 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType1 });
            Type sFuncType2 = typeof(Func<,>);
            sFuncType2 = sFuncType2.MakeGenericType(new Type[] { joinType, typeof(Guid) });
            sFuncType2 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType2 });
            Type sFuncType3 = typeof(Func<,,>);
            sFuncType3 = sFuncType3.MakeGenericType(new Type[] { joinType, ApplyToType, joinType });
            sFuncType3 = typeof(Expression<>).MakeGenericType(new Type[] { sFuncType3 });

            // Join keys are the join row's toPropertyName and ApplyToType's primary key, both
            // required to be Guid; the result selector keeps the join row.
            var joinCallExpr3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Join", 
                new Type[] { joinType, ApplyToType, typeof(Guid), joinType }, new Type[] { enumerableType1, IEnumerableSelect, sFuncType2, sFuncType1, sFuncType3 }, BindingFlags.Public) as MethodInfo;

            var tempParams2 = new ParameterExpression[] { Expression.Parameter(joinType, "inner"), Expression.Parameter(ApplyToType, "outer") };

            var sExpr1 = System.Linq.Dynamic.DynamicExpression.ParseLambda(tempParams2, null, "inner", new object[] { });
            var sExpr2 = System.Linq.Dynamic.DynamicExpression.ParseLambda(ApplyToType, null, childPropertyName, null);
            var sExpr3 = System.Linq.Dynamic.DynamicExpression.ParseLambda(joinType, null, toPropertyName, new object[] { });

            // The join rows are the outer sequence, so the toPropertyName selector fills the
            // outer-key slot; quoting passes the parsed lambdas as expression trees.
            joinQuery = (tValue as ITable).Provider.CreateQuery(Expression.Call(joinCallExpr3,
                joinQuery.Expression, joinTableQuery.Expression, Expression.Quote(sExpr3), Expression.Quote(sExpr2), Expression.Quote(sExpr1)));

            Type selectSourceType = typeof(IQueryable<>);
            selectSourceType = selectSourceType.MakeGenericType(new Type[] { joinType });
            Type selectFuncType = typeof(Func<,>);
            selectFuncType = selectFuncType.MakeGenericType(new Type[] { joinType, typeof(Guid) });
            Type selectExprType = typeof(Expression<>).MakeGenericType(new Type[] { selectFuncType });
            System.Reflection.MethodInfo selectCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { joinType, typeof(Guid) },
                new Type[] { selectSourceType, selectExprType }, BindingFlags.Public) as System.Reflection.MethodInfo;

            // Matched join rows are projected to typePropertyName. Example: join rows holding
            // GroupID as toPropertyName and MemberID as typePropertyName link filtered ApplyToType
            // rows keyed by GroupID to T rows keyed by MemberID.
            System.Reflection.PropertyInfo join_prop = joinType.GetProperty(typePropertyName);
            MemberExpression join_prop_expr = Expression.MakeMemberAccess(jParam, join_prop);
            LambdaExpression join_expr = Expression.Lambda(join_prop_expr, new ParameterExpression[] { jParam });
            var projection = tValue2.Provider.CreateQuery(Expression.Call(selectCallChain, joinQuery.Expression, join_expr)) as IQueryable<Guid>;
            #endregion

            MethodInfo containsMethod2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(Guid) },
                new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

            var pType = Expression.Parameter(typeof(T), "p");
            var pPropertyExpr = Expression.Property(pType, parentPropNameInJoinType);
            // Final predicate p => keys.Contains(p.key) using T's primary key; the cast to
            // Expression<Func<T, bool>> holds because the lambda's parameter is T and the body is
            // boolean.
            var expr3 = Expression.Call(containsMethod2, projection.Expression, pPropertyExpr);

            LambdaExpression lambdaExprResult = Expression.Lambda(expr3, pType);
            return lambdaExprResult as Expression<Func<T, bool>>;
        }        


        /// <summary>
        /// Builds a predicate on T that keeps rows whose TargetPropertyName value is among the
        /// ChildPropertyName values of ApplyToType rows passing the conditions, with no join table
        /// in between. Both properties are converted to Guid, so Guid and Guid? properties both
        /// work. Null or empty conditions or a null context give null, while a missing ApplyToType,
        /// primary key, table or ChildPropertyName property throws.
        /// </summary>
        public static Expression<Func<T, bool>> ConstructOneToOneAnyExpressionFor<T>(DataContext ctx, Type ApplyToType, List<WhereCondition> conditions, string TargetPropertyName, string ChildPropertyName) where T : class
        {
            if (conditions == null)
                return null;
            if (conditions.Count == 0)
                return null;

            if (ctx == null)
                return null;

            Type tType = ApplyToType;
            if (tType == null)
                throw new Exception("The AndAny operator requires that an AppliesTo type exist and it does not. (" + conditions[0].PropertyName + ")");

            // ApplyToType must have a primary key, otherwise the method throws before any
            // condition is read.
            var prop = ORMHelper.GetPrimaryKeyPropertyName(tType);
            if (String.IsNullOrEmpty(prop))
                throw new Exception("The join target type does not have a primary key so I cannot use it with Any-type filters. (" + tType.Name + ")");



            // Get the DataTable against our filtered item.
            var tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { tType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            var tValue2 = ctx.GetTable(tType);
            if (tValue2 == null)
                throw new Exception("The child table is not part of the data context provided. (" + tType.Name + ")");



            LambdaExpression expr = null;

            #region Construct Where from join back onto ApplyToType
            // The fold follows ConstructAnAnyExpressionFor with its own branch order: saved
            // filter, subgroup on ApplyToType, property-less recursion, then a property
            // comparison.
            foreach (var condition in conditions)
            {
                bool currentCondition = true; // Allows us to do a !
                LambdaExpression t2 = null;

                if (condition.SystemFilterID != null)
                {
                    string pName = "";
                    IGalsanexLinqObject target = Activator.CreateInstance(condition.AppliesTo) as IGalsanexLinqObject;
                    if (target == null)
                    {
                        foreach (var prop2 in condition.AppliesTo.GetProperties())
                        {
                            var attrs = prop2.GetCustomAttributes(typeof(System.Data.Linq.Mapping.ColumnAttribute), true);
                            if (attrs != null && attrs.Length > 0)
                            {
                                if ((attrs[0] as System.Data.Linq.Mapping.ColumnAttribute).IsPrimaryKey)
                                {
                                    pName = prop2.Name;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        pName = target.PrimaryKeyNames[0];

                    var sFilter = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);
                    var values = condition.RuntimeSystemFilterParameters;
                    if (values == null)
                    {
                        if (condition.FilterConditionID != null)
                        {
                            values = FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value);
                        }
                    }
                    if (condition.OverrideParameters != null && condition.FilterConditionID != null)
                    {
                        foreach (RuntimeFilterParameter o in
                            condition.OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                        {
                            values.ApplyDictionary(o.Changes.AsDictionary());
                        }
                    }
                    var idquery = sFilter.Invoke(null, new object[] { ctx, values }) as IQueryable<Guid>;
                    var param = Expression.Parameter(tType, "t");
                    var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                        new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                    var innerExpression = Expression.Call(containsMethod,
                        idquery.Expression,
                        Expression.Property(param, pName));
                    t2 = Expression.Lambda(innerExpression, param);
                }
                else if (condition.AppliesTo == ApplyToType && condition.Subgroup != null)
                {
                    MethodInfo method = condition.Subgroup.GetType().GetMethod("BuildWhereExpression");
                    method = method.MakeGenericMethod(new Type[] { condition.AppliesTo });
                    t2 = method.Invoke(condition.Subgroup, new object[] { ctx }) as LambdaExpression;
                }
                else if (String.IsNullOrEmpty (condition.PropertyName) && (condition.IsAny == true || condition.AppliesTo == tType || condition.Subgroup != null))
                {
                    MethodInfo method = typeof(DynamicLinq).GetMethod("ConstructAnAnyExpressionFor");
                    method = method.MakeGenericMethod(new Type[] { tType });
                    t2 = method.Invoke(null, new object[] { ctx, condition.AppliesTo, condition.Subgroup }) as LambdaExpression;
                }
                else if (!String.IsNullOrEmpty(condition.PropertyName))
                    t2 = DynamicLinq.BuildComparisonExpression(tType, condition.PropertyName, condition.Conditional, condition.Value) as LambdaExpression;


                if (t2 != null)
                {
                    t2 = t2;

                    if (expr == null)
                        expr = t2;
                    else
                    {
                        var parameterList = new List<ParameterExpression>();
                        foreach (var parameter in expr.Parameters.Cast<ParameterExpression>())
                        {
                            parameterList.Add(parameter);
                        }
                        ParameterExpression[] parameterArray = parameterList.ToArray();
                        var invokeLambda = Expression.Invoke(t2, parameterArray);
                        // Same left-to-right fold as the other builders: And and Or variants use
                        // AndAlso and OrElse, and the Not variants negate only the added
                        // predicate.
                        switch (condition.Operator)
                        {
                            case WhereGroupOperator.And:
                            case WhereGroupOperator.AndAnyLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.Or:
                            case WhereGroupOperator.OrAnyLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.AndNot:
                            case WhereGroupOperator.AndAnyNotLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            case WhereGroupOperator.OrNot:
                            case WhereGroupOperator.OrAnyNotLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            default:
                                throw new Exception("An unknown WehereGroupOperator was encountered: " + condition.Operator.ToString());
                        }
                    }
                }
            }
            #endregion

            // Get the property name for the child on the join type and
            // the property name for the join type property on the child...            
            PropertyInfo childPropInfo = ApplyToType.GetProperty(ChildPropertyName);
            // ChildPropertyName must be a public property of ApplyToType or the method throws; a
            // Guid? property is read through a conversion to Guid.
            if (childPropInfo == null)
                throw new Exception("The CHildPropertyName, " + ChildPropertyName + ", does not exist on " + ApplyToType.Name);
            var childParm = Expression.Parameter(ApplyToType, "c");
            Expression childProp = Expression.Property(childParm, ChildPropertyName);
            if (childPropInfo.PropertyType == typeof(Nullable<Guid>))
                childProp = Expression.Convert(childProp, typeof(Guid));

            #region Actual building of expressions...

            var queryableType = typeof(IQueryable<>);
            queryableType = queryableType.MakeGenericType(new Type[] { ApplyToType });
            Type selfuncType2a = typeof(Func<,>);
            selfuncType2a = selfuncType2a.MakeGenericType(new Type[] { ApplyToType, ApplyToType });
            Type exprselfuncType2a2 = typeof(Expression<>);
            exprselfuncType2a2 = exprselfuncType2a2.MakeGenericType(new Type[] { selfuncType2a });
            System.Reflection.MethodInfo selectCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, ApplyToType },
                new Type[] { queryableType, exprselfuncType2a2 }, BindingFlags.Public) as System.Reflection.MethodInfo;

            var selectExpr2 = Expression.Lambda(childParm, childParm);
            // The table goes through an identity Select so the optional Where below can be applied
            // to an IQueryable built by the table's provider.
            var projection = tValue2.Provider.CreateQuery(Expression.Call(selectCallChain, tValue2.Expression, selectExpr2));
           
            // Without any usable condition, every ApplyToType row contributes its value to the key
            // set.
            if (expr != null)
            {
                MethodBase m3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { ApplyToType }, 
                    new Type[] { queryableType, typeof(Expression<>).MakeGenericType(new Type[] { expr.Type }) }, BindingFlags.Public);
                projection = projection.Provider.CreateQuery(Expression.Call(m3 as MethodInfo,
                    projection.Expression, expr));
            }

            Type JoinEnumerableType = typeof(IQueryable<>);
            JoinEnumerableType = JoinEnumerableType.MakeGenericType(new Type[] { ApplyToType });

            Type sValueFuncType1 = typeof(Func<,>);
            sValueFuncType1 = sValueFuncType1.MakeGenericType(new Type[] { ApplyToType, typeof(Guid) });
            sValueFuncType1 = typeof(Expression<>).MakeGenericType(new Type[] { sValueFuncType1 });

            var selectValueCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, typeof(Guid) },
                    new Type[] { JoinEnumerableType, sValueFuncType1 }, BindingFlags.Public) as System.Reflection.MethodInfo;
            
            System.Reflection.PropertyInfo join_value_prop = ApplyToType.GetProperty(ChildPropertyName);
            Expression join_value_prop_expr = Expression.MakeMemberAccess(childParm, join_value_prop);
            // The projection reads ChildPropertyName from every filtered row as a Guid, converting
            // from Guid? when needed, to feed Queryable.Contains<Guid>.
            if (childPropInfo.PropertyType == typeof(Nullable<Guid>))
                join_value_prop_expr = Expression.Convert(join_value_prop_expr, typeof(Guid));
            // Expression intermediary
            LambdaExpression join_value_expr = Expression.Lambda(join_value_prop_expr, new ParameterExpression[] { childParm });
            var projection2 = tValue2.Provider.CreateQuery(Expression.Call(selectValueCallChain, projection.Expression, join_value_expr)) as IQueryable<Guid>;

            #endregion


            MethodInfo containsMethod2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(Guid) },
                new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

            var joinParm = Expression.Parameter(typeof (T), "p");
            var joinProp = Expression.Property(joinParm, TargetPropertyName);
            // T's TargetPropertyName is converted to Guid too, a plain pass-through for a Guid
            // property, so the same Contains overload works for both property types.
            var result = Expression.Call(containsMethod2, projection2.Expression, Expression.Convert(joinProp, typeof (Guid)));
            var lambda = Expression.Lambda(result, joinParm) as Expression<Func<T, bool>>;

            return lambda;
        }


        /// <summary>
        /// Filters ApplyToType rows by the conditions and projects their primary keys. Those keys
        /// are then turned by the data model's explicit filter expression into the keys of T they
        /// relate to, and the result is returned as a predicate on T.
        /// </summary>
        public static Expression<Func<T, bool>> ConstructExplicitFilterAnyExpressionFor<T>(DataContext ctx, Type ApplyToType, List<WhereCondition> conditions, string TargetPropertyName, Expression<Func<Guid, IQueryable<Guid>>> ExplicitFilter) where T : class
        {
            if (conditions == null)
                return null;
            if (conditions.Count == 0)
                return null;

            if (ctx == null)
                return null;

            Type tType = ApplyToType;
            if (tType == null)
                throw new Exception("The AndAny operator requires that an AppliesTo type exist and it does not. (" + conditions[0].PropertyName + ")");

            // ApplyToType's primary key is both required here and used later as the column whose
            // values are fed to the explicit filter.
            var prop = ORMHelper.GetPrimaryKeyPropertyName(tType);
            if (String.IsNullOrEmpty(prop))
                throw new Exception("The join target type does not have a primary key so I cannot use it with Any-type filters. (" + tType.Name + ")");



            // Get the DataTable against our filtered item.
            var tMethod = DynamicLinq.GetGenericMethod(typeof(DataContext), "GetTable", new Type[] { tType }, new Type[] { }, BindingFlags.Public) as MethodInfo;
            var tValue = ctx.GetTable(tType);
            if (tValue == null)
                throw new Exception("The child table is not part of the data context provided. (" + tType.Name + ")");



            LambdaExpression expr = null;

            #region Construct Where from join back onto ApplyToType
            // Conditions are folded exactly as in ConstructOneToOneAnyExpressionFor, with the same
            // branch order and operator handling.
            foreach (var condition in conditions)
            {
                bool currentCondition = true; // Allows us to do a !
                LambdaExpression t2 = null;

                if (condition.SystemFilterID != null)
                {
                    string pName = "";
                    IGalsanexLinqObject target = Activator.CreateInstance(condition.AppliesTo) as IGalsanexLinqObject;
                    if (target == null)
                    {
                        foreach (var pptie in condition.AppliesTo.GetProperties())
                        {
                            var attrs = pptie.GetCustomAttributes(typeof(System.Data.Linq.Mapping.ColumnAttribute), true);
                            if (attrs != null && attrs.Length > 0)
                            {
                                if ((attrs[0] as System.Data.Linq.Mapping.ColumnAttribute).IsPrimaryKey)
                                {
                                    pName = pptie.Name;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        pName = target.PrimaryKeyNames[0];

                    var sFilter = FilterProviderHelper.Provider.GetSystemFilterMethod(condition.SystemFilterID);
                    var values = condition.RuntimeSystemFilterParameters;
                    if (values == null)
                    {
                        if (condition.FilterConditionID != null)
                        {
                            values = FilterProviderHelper.Provider.GetSystemFilterValues(condition.FilterConditionID.Value);
                        }
                    }
                    if (condition.OverrideParameters != null && condition.FilterConditionID != null)
                    {
                        foreach (RuntimeFilterParameter o in
                            condition.OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                        {
                            values.ApplyDictionary(o.Changes.AsDictionary());
                        }
                    }
                    // The saved filter's result is kept as an object and its IQueryable<Guid> form
                    // provides the expression that the Contains test embeds.
                    object idquery = sFilter.Invoke(null, new object[] { ctx, values });
                    var queryableObj = idquery as IQueryable<Guid>;
                    var queryExpr = idquery as Expression;
                    if (queryExpr != null)
                    {
                        var param = Expression.Parameter(tType, "t");
                        var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                            new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                        var innerExpression = Expression.Call(containsMethod,
                            queryableObj.Expression,
                            Expression.Property(param, pName));
                        t2 = Expression.Lambda(innerExpression, param);
                    }
                    else
                    {
                        var param = Expression.Parameter(tType, "t");
                        var containsMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(System.Guid) },
                            new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;

                        var innerExpression = Expression.Call(containsMethod,
                            queryableObj.Expression,
                            Expression.Property(param, pName));
                        t2 = Expression.Lambda(innerExpression, param);
                    }
                }
                else if (condition.AppliesTo == ApplyToType && condition.Subgroup != null)
                {
                    MethodInfo method = condition.Subgroup.GetType().GetMethod("BuildWhereExpression");
                    method = method.MakeGenericMethod(new Type[] { condition.AppliesTo });
                    t2 = method.Invoke(condition.Subgroup, new object[] { ctx }) as LambdaExpression;
                }
                else if (String.IsNullOrEmpty(condition.PropertyName) && (condition.IsAny == true || condition.AppliesTo == tType || condition.Subgroup != null))
                {
                    MethodInfo method = typeof(DynamicLinq).GetMethod("ConstructAnAnyExpressionFor");
                    method = method.MakeGenericMethod(new Type[] { tType });
                    t2 = method.Invoke(null, new object[] { ctx, condition.AppliesTo, condition.Subgroup }) as LambdaExpression;
                }
                else if (!String.IsNullOrEmpty(condition.PropertyName))
                    t2 = DynamicLinq.BuildComparisonExpression(tType, condition.PropertyName, condition.Conditional, condition.Value) as LambdaExpression;


                if (t2 != null)
                {
                    t2 = t2;

                    if (expr == null)
                        expr = t2;
                    else
                    {
                        var parameterList = new List<ParameterExpression>();
                        foreach (var parameter in expr.Parameters.Cast<ParameterExpression>())
                        {
                            parameterList.Add(parameter);
                        }
                        ParameterExpression[] parameterArray = parameterList.ToArray();
                        var invokeLambda = Expression.Invoke(t2, parameterArray);
                        switch (condition.Operator)
                        {
                            case WhereGroupOperator.And:
                            case WhereGroupOperator.AndAnyLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.Or:
                            case WhereGroupOperator.OrAnyLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, invokeLambda), parameterArray);
                                break;
                            case WhereGroupOperator.AndNot:
                            case WhereGroupOperator.AndAnyNotLike:
                                expr = Expression.Lambda(Expression.AndAlso(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            case WhereGroupOperator.OrNot:
                            case WhereGroupOperator.OrAnyNotLike:
                                expr = Expression.Lambda(Expression.OrElse(expr.Body, Expression.Not(invokeLambda)), parameterArray);
                                break;
                            default:
                                throw new Exception("An unknown WehereGroupOperator was encountered: " + condition.Operator.ToString());
                        }
                    }
                }
            }
            #endregion

            // Get the property name for the child on the join type and
            // the property name for the join type property on the child...            
            var childPropertyName = prop;
            // The projected column is ApplyToType's primary key, read through a conversion to Guid
            // when it is declared as Guid?.
            PropertyInfo childPropInfo = ApplyToType.GetProperty(childPropertyName);
            if (childPropInfo == null)
                throw new Exception("The ChildPropertyName, " + childPropertyName + ", does not exist on " + ApplyToType.Name);
            var childParm = Expression.Parameter(ApplyToType, "c");
            Expression childProp = Expression.Property(childParm, childPropertyName);
            if (childPropInfo.PropertyType == typeof(Nullable<Guid>))
                childProp = Expression.Convert(childProp, typeof(Guid));

            #region Actual building of expressions...

            var queryableType = typeof(IQueryable<>);
            queryableType = queryableType.MakeGenericType(new Type[] { ApplyToType });
            Type selfuncType2a = typeof(Func<,>);
            selfuncType2a = selfuncType2a.MakeGenericType(new Type[] { ApplyToType, ApplyToType });
            Type exprselfuncType2a2 = typeof(Expression<>);
            exprselfuncType2a2 = exprselfuncType2a2.MakeGenericType(new Type[] { selfuncType2a });
            System.Reflection.MethodInfo selectCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, ApplyToType },
                new Type[] { queryableType, exprselfuncType2a2 }, BindingFlags.Public) as System.Reflection.MethodInfo;

            var selectExpr2 = Expression.Lambda(childParm, childParm);
            var projection = tValue.Provider.CreateQuery(Expression.Call(selectCallChain, tValue.Expression, selectExpr2));

            if (expr != null)
            {
                MethodBase m3 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Where", new Type[] { ApplyToType },
                    new Type[] { queryableType, typeof(Expression<>).MakeGenericType(new Type[] { expr.Type }) }, BindingFlags.Public);
                projection = projection.Provider.CreateQuery(Expression.Call(m3 as MethodInfo,
                    projection.Expression, expr));
            }

            Type JoinEnumerableType = typeof(IQueryable<>);
            JoinEnumerableType = JoinEnumerableType.MakeGenericType(new Type[] { ApplyToType });

            Type sValueFuncType1 = typeof(Func<,>);
            sValueFuncType1 = sValueFuncType1.MakeGenericType(new Type[] { ApplyToType, typeof(Guid) });
            sValueFuncType1 = typeof(Expression<>).MakeGenericType(new Type[] { sValueFuncType1 });

            var selectValueCallChain = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Select", new Type[] { ApplyToType, typeof(Guid) },
                    new Type[] { JoinEnumerableType, sValueFuncType1 }, BindingFlags.Public) as System.Reflection.MethodInfo;

            System.Reflection.PropertyInfo join_value_prop = ApplyToType.GetProperty(childPropertyName);
            Expression join_value_prop_expr = Expression.MakeMemberAccess(childParm, join_value_prop);
            if (childPropInfo.PropertyType == typeof(Nullable<Guid>))
                join_value_prop_expr = Expression.Convert(join_value_prop_expr, typeof(Guid));
            // Expression intermediary
            LambdaExpression join_value_expr = Expression.Lambda(join_value_prop_expr, new ParameterExpression[] { childParm });
            // The projection yields the primary keys of the ApplyToType rows that pass the
            // conditions, which are the inputs to the explicit filter.
            var projection2 = tValue.Provider.CreateQuery(Expression.Call(selectValueCallChain, projection.Expression, join_value_expr)) as IQueryable<Guid>;

            #endregion
            
            var joinParm = Expression.Parameter(typeof(T), "p");
            var joinProp = Expression.Property(joinParm, TargetPropertyName);

            // The explicit filter is applied as SelectMany on the projected Guid keys: each key gives
            // the keys of T that it relates to.
            MethodInfo filterMethod = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "SelectMany", new Type[] { typeof(Guid), typeof(Guid) },
                new Type[] { typeof(IQueryable<Guid>), typeof(Expression<Func<Guid, IEnumerable<Guid>>>) }, BindingFlags.Public) as MethodInfo;
            // Queryable.SelectMany expects Expression<Func<Guid, IEnumerable<Guid>>>, so the
            // explicit filter's body and parameters are rewrapped in that delegate type; an
            // IQueryable<Guid> body is assignable to IEnumerable<Guid>. Example: a filter mapping
            // a group key to its member keys makes SelectMany yield every member key of every
            // group that passed the conditions.
            var innerFilterExpression = Expression.Call(filterMethod, projection2.Expression, Expression.Lambda<Func<Guid, IEnumerable<Guid>>>(ExplicitFilter.Body, ExplicitFilter.Parameters));

            MethodInfo containsMethod2 = DynamicLinq.GetGenericMethod(typeof(System.Linq.Queryable), "Contains", new Type[] { typeof(Guid) },
                new Type[] { typeof(IQueryable<Guid>), typeof(Guid) }, BindingFlags.Public) as MethodInfo;
            // T's TargetPropertyName, converted to Guid, is tested against the flattened key set,
            // so a T row passes when any filtered ApplyToType row maps to its key.
            var result = Expression.Call(containsMethod2, innerFilterExpression, Expression.Convert(joinProp, typeof(Guid)));
            var lambda = Expression.Lambda(result, joinParm) as Expression<Func<T, bool>>;

            return lambda;
        }

        /// <summary>
        /// Used to call the correct static method when there are multiple
        /// method overloads with different argument lists.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="typeArgs"></param>
        /// <param name="argTypes"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static System.Reflection.MethodBase GetGenericMethod(System.Type type, string name, 
            System.Type[] typeArgs, System.Type[] argTypes, System.Reflection.BindingFlags flags)
        {
            // Candidates are the public methods with the given name whose number of generic
            // parameters equals typeArgs.Length; each is closed over typeArgs and the binder picks
            // the one whose parameters fit argTypes. Example: Queryable.Contains with typeArgs
            // {Guid} has a two-parameter form and a three-parameter comparer form, and argTypes
            // {IQueryable<Guid>, Guid} select the first.
            int typeArity = typeArgs.Length;
            // GetMethods() without flags returns public instance and static methods only; the
            // flags argument reaches nothing but the binder.
            var methods = type.GetMethods()
                .Where(m => m.Name == name);
            var gm = methods.ToList();

            // MakeGenericMethod throws if typeArgs break a candidate's constraints, so every
            // candidate of the right arity must accept the given type arguments.
            var hotspot2 = from m in gm
                           where m.GetGenericArguments().Length == typeArity
                           select m.MakeGenericMethod(typeArgs);
            // No method of the right name and arity gives null, and each caller casts that null
            // and then calls or invokes it.
            if (hotspot2.Count() == 0)
                return null;

            // DefaultBinder.SelectMethod returns null when no candidate's parameters fit argTypes
            // and throws AmbiguousMatchException when several fit equally well.
            return System.Type.DefaultBinder.SelectMethod(flags, hotspot2.ToArray<MethodInfo>(), argTypes, null);
        }


        /// <summary>
        /// Handles the Aggregate type of queries in condition filters
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> ApplyAggregateCondition<T>(WhereCondition condition) where T : class
        {
            return null;
        }
    }
}

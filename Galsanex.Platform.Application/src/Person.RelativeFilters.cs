/*
 * Person system filters that each turn a ParameterDictionary into an IQueryable<Guid> of person
 * IDs built against the given DataContext. They cover the state of user signup codes, the
 * guardians or relatives of people matched by another filter group, and the people behind
 * Student's enrollment query. The guardian and relative filters apply the other group's where
 * expression to Person.App.search_query and keep only the PersonID projection's expression. They
 * then assemble Where and Select calls over tw_Guardian or tw_PersonJoin by hand, using a
 * Queryable.Contains test against that subselect, so nothing runs until the caller enumerates the
 * result. EmitAdvancedEnrollmentSearchDescription is the title method that EnrollmentDeepSearch's
 * attribute names for describing its parameters.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, Galsanex.Platform.Application.Data.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IParentFinderTitleExpression<Galsanex.Platform.Application.Data.tw_Person>, IInvoiceOwner, ITaskable, ITitleExpression<Galsanex.Platform.Application.Data.tw_Person>
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// Builds an HTML summary of the enrollment query's parameters, one line per setting
            /// separated by &lt;br/&gt;. When a required choice is missing it returns a plain
            /// prompt string instead of a summary.
            /// </summary>
            public static string EmitAdvancedEnrollmentSearchDescription(ParameterDictionary Parameters)
            {
                StringBuilder description = new StringBuilder();
                String TermChoice = Parameters.GetValueOr<String>("TermChoice", null);
                Guid? SuperTermID = Parameters.GetValueOr<Guid?>("SuperTermID", null);
                Guid? TermID = Parameters.GetValueOr<Guid?>("TermID", null);
                DateTime? Date = Parameters.GetValueOr<DateTime?>("Date", null);

                // A missing or empty TermChoice stops here, before any flag, program or audience
                // parameter is read.
                if (TermChoice == null || string.IsNullOrEmpty(TermChoice))
                    return "Term Choice has not been set.";
                else
                {
                    // The key strings differ in casing from the local names, and it is the key
                    // that is looked up. Any absent flag reads as false, so it adds no line.
                    bool StudentsWhoCompletedAcademicYearandContinuedOn = Parameters.GetValueOr<Boolean>("StudentswhoCompletedAcademicYearandContinuedOn", false);
                    bool StudentsWhoGraduatedatendofTermOrAcademicYear = Parameters.GetValueOr<Boolean>("StudentswhoGraduatedatendofTermOrAcademicYear", false);
                    bool StudentLeftafterCompletingAcademicSchoolYearDidntGraduate = Parameters.GetValueOr<Boolean>("StudentleftafterCompletingAcademicSchoolYearDidntGraduate", false);
                    bool InMiddleOfATerm = Parameters.GetValueOr<Boolean>("Inmiddleofaterm", false);
                    bool AtEndOfATermButNotInNextTermInAcademicSchoolYear = Parameters.GetValueOr<Boolean>("Attheendofatermbutnotinnextterminacademic", false);
                    bool StudentsWhoCompletedTermandContinuedOn = Parameters.GetValueOr<Boolean>("StudentswhoCompletedTermandContinuedOn", false);
                    bool StudentsWhoGraduatedatendofTerm = Parameters.GetValueOr<Boolean>("StudentswhoGraduatedatendofTerm", false);
                    bool StudentLeftafterCompletingTermDidntGraduate = Parameters.GetValueOr<Boolean>("StudentleftaftercompletingTermDidntGraduate", false);
                    bool InMiddleOfTheTerm = Parameters.GetValueOr<Boolean>("InmiddleoftheTerm", false);

                    Guid? ProgramID = Parameters.GetValueOr<Guid?>("ProgramID", null);
                    Guid? ProgramGroupID = Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
                    String ProgramChoice = Parameters.GetValueOr<String>("ProgramChoice", null);
                    bool includeStudents = Parameters.GetValueOr<Boolean>("IncludeStudents", false);
                    bool includeGuardians = Parameters.GetValueOr<Boolean>("IncludeGuardians", false);

                    // This check comes before the term branches, so a valid term with no audience
                    // selected still gets this prompt.
                    if (includeStudents == false && includeGuardians == false)
                        return "Please select Students or Guardians";

                    // TermChoice is compared to exact strings. Any other value adds no term line
                    // and falls through to the program and audience lines. "By Date" does the
                    // same, because its branch is empty.
                    if (TermChoice == "By Academic Year")
                    {
                        // An Academic Year choice without a SuperTermID returns a prompt rather
                        // than a partial description.
                        if (SuperTermID == null || SuperTermID.HasValue == false)
                            return "Please choose an Academic Year.";
                                        
                        // The year is looked up by ID only to show its Title in the heading line.
                        var academicYear = SuperTerm.App.Get(SuperTermID.Value);

                        description.AppendFormat("By Academic Year: {0}<br/>", academicYear.Title);

                        // Each flag adds its own Include line independently and in this fixed
                        // order, so several can appear together. The By Term flags are not read in
                        // this branch.
                        if (StudentsWhoCompletedAcademicYearandContinuedOn)
                        {                        
                            description.Append("Include: Students who were active in the academic year and advanced (or are on path to advance) to year after<br/>");
                        }
                        if (StudentLeftafterCompletingAcademicSchoolYearDidntGraduate)
                        {
                            description.Append("Include: Students who Left after completing Academic Year and didn't Graduate<br/>");
                        }
                        if (StudentsWhoGraduatedatendofTermOrAcademicYear)
                        {                            
                            description.Append("Include: Students who Graduated after Term or Academic Year<br/>");
                        }
                        if (InMiddleOfATerm)
                        {                            
                            description.Append("Include: Students who Left in the middle of a Term<br/>");
                        }
                        if (AtEndOfATermButNotInNextTermInAcademicSchoolYear)
                        {                            
                            description.Append("Include: Students who Left after a Term and did not complete the Academic Year<br/>");
                        }                                                                        
                    }
                    else if (TermChoice == "By Term")
                    {
                        // This mirrors the Academic Year branch: a missing TermID returns a
                        // prompt, and otherwise the term's Title heads the description.
                        if (TermID == null || TermID.HasValue == false)
                            return "Please choose a Term";

                        var term = Term.App.Get(TermID.Value);

                        description.AppendFormat("By Term: {0}<br/>", term.Title);

                        // Only the four term-level flags are consulted here. Each one adds its own
                        // Include line.
                        if (StudentsWhoCompletedTermandContinuedOn)
                        {                                                        
                            description.Append("Include: Students who Completed the Term and Continued On<br/>");
                        }
                        if (StudentLeftafterCompletingTermDidntGraduate)
                        {
                            description.Append("Include: Students who Left after completing the Term but didn't Graduate<br/>");
                        }
                        if (StudentsWhoGraduatedatendofTerm)
                        {                            
                            description.Append("Include: Students who Graduated after the Term<br/>");
                        }
                        if (InMiddleOfTheTerm)
                        {                            
                            description.Append("Include: Students who Left in the middle of the Term<br/>");
                        }
                    }
                    else if (TermChoice == "By Date")
                    {
                    }

                    // A program line is added only when the matching ID is present. A
                    // ProgramChoice with no ID, or any other ProgramChoice value, leaves the
                    // program out without returning a prompt.
                    if (ProgramChoice == "By Program")
                    {
                        if (ProgramID != null && ProgramID.HasValue)
                        {
                            var program = Program.App.Get(ProgramID.Value);

                            description.AppendFormat("For Program: {0}<br/>", program.Title);
                        }
                    }
                    else if (ProgramChoice == "By Program Group")
                    {
                        if (ProgramGroupID != null && ProgramGroupID.HasValue)
                        {
                            var programGroup = ProgramGroup.App.Get(ProgramGroupID.Value);

                            description.AppendFormat("For Program Group: {0}<br/>", programGroup.Title);
                        }
                    }
                    
                    // At least one audience flag is true by this point because of the earlier
                    // return. Exactly one of the following appends fires: with both flags true,
                    // neither branch of the if/else matches, and the separate check adds "Students
                    // and Guardians".
                    description.Append("Show: ");

                    if (includeGuardians && includeStudents == false)
                        description.Append("Guardians");
                    else if (includeGuardians == false && includeStudents)
                        description.Append("Students");

                    if (includeGuardians && includeStudents)
                        description.Append("Students and Guardians");

                    description.Append("<br/>");

                    return description.ToString();
                }
            }

            /// <summary>
            /// Returns the PersonID of each tw_PersonUserCode row whose state matches Choice,
            /// judged against the current UTC time. No Distinct is applied, so a person with
            /// several matching codes yields several IDs.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Users", DescriptionTemplate = "User Signups: {{Choice}}")]
            [Parameter("Choice", "String", PickListType = typeof(PersonHasSignupChoicesPickList), IsRequired = true)]
            public static IQueryable<Guid> UserSignups(DataContext context, ParameterDictionary Parameters)
            {
                String choice = Parameters.GetValueOr<String>("Choice", null);

                // A missing Choice throws. A non-null Choice that matches none of the three names
                // falls through and returns null.
                if (choice == null)
                    throw new Exception("A Choice value (Open, Existing, etc) is required but not provided!");

                // The time is read once, when the filter is built. The Open and Expired tests
                // therefore use the same instant, not the moment the query later runs.
                DateTime now_utc = DateTime.UtcNow;

                if (choice == "Open")
                {
                    // Open means not redeemed and expiring strictly after now. A code whose
                    // Expiration equals now counts as Expired, so the two sets never overlap.
                    return from x in context.GetTable<Galsanex.Platform.Application.Data.tw_PersonUserCode>()
                           where x.Expiration > now_utc && x.RedeemedOn == null
                           select x.PersonID;
                }
                else if (choice == "Expired")
                {
                    return from x in context.GetTable<Galsanex.Platform.Application.Data.tw_PersonUserCode>()
                           where x.Expiration <= now_utc && x.RedeemedOn == null
                           select x.PersonID;
                }
                else if (choice == "Completed")
                {
                    // Completed ignores Expiration entirely, so any redeemed code counts whether
                    // or not it had expired.
                    return from x in context.GetTable<Galsanex.Platform.Application.Data.tw_PersonUserCode>()
                           where x.RedeemedOn != null
                           select x.PersonID;
                }

                return null;
            }

            /// <summary>
            /// Yields the PersonID of every tw_Guardian row whose GuardianOfPersonID is among the
            /// people matched by the chosen filter group. For example, a filter matching student S
            /// yields each guardian row's PersonID where GuardianOfPersonID is S, with no Active
            /// check.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Guardians and Relatives")]
            [Parameter("FilterID", "Guid", Order = 0, PickListType = typeof(PersonFiltersPickList), IsRequired = true)]
            public static IQueryable<Guid> GuardiansOfOtherFilter(DataContext Context, ParameterDictionary Parameters)
            {
                Guid? filterID = Parameters.GetValueOr<Guid?>("FilterID", null);

                // FilterID is required. An ID that GetGroup does not resolve gives null, and the
                // method then returns null at the end.
                if (filterID == null)
                    throw new Exception("A Filter is required but not provided!");

                var filter = FilterProviderHelper.Provider.GetGroup(filterID.Value, null);

                if (filter != null)
                {
                    // The group's conditions become a predicate on Person.Full and are applied to
                    // search_query. Only the Expression of the PersonID projection is kept, so it
                    // is embedded as a subquery rather than executed here.
                    Expression<Func<Galsanex.Platform.Application.Person.Full, bool>> where_condition = filter.BuildWhereExpression<Person.Full>(Context);
                    Expression subselect = Person.App.search_query(Context, null).Where(where_condition).Select(p => p.PersonID).Expression;

                    // Build our outer part...

                    var table = Context.GetTable<Galsanex.Platform.Application.Data.tw_Guardian>();
                    // The parameter g stands for one guardian row in the lambda g =>
                    // subselect.Contains(g.GuardianOfPersonID) that follows.
                    var guardianParm = Expression.Parameter(typeof(Galsanex.Platform.Application.Data.tw_Guardian));
                    var containsACall = Expression.Property(guardianParm, "GuardianOfPersonID");

                    // These type arrays pick the Contains overload that takes an IQueryable<Guid>
                    // source and a Guid item. The queryable overload keeps the membership test
                    // inside the one translated query.
                    Type[] containsTypes = new Type[] { typeof(System.Guid) };
                    Type[] containsParms = new Type[] { typeof(IQueryable<System.Guid>), typeof(System.Guid) };

                    var containsMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Contains", containsTypes, containsParms, BindingFlags.Public) as MethodInfo;

                    // This call tests the matched person IDs for the guardian row's
                    // GuardianOfPersonID, which is the person being guarded.
                    var containsExpr = Expression.Call(containsMethod, subselect, containsACall);

                    var left_lambda = Expression.Lambda(containsExpr, guardianParm);

                    Type[] whereTypes = new Type[] { typeof(Galsanex.Platform.Application.Data.tw_Guardian) };
                    // Where's predicate parameter type is derived from the lambda's own type,
                    // Func<tw_Guardian, bool>, wrapped in Expression<>.
                    Type[] whereParms = new Type[] { typeof(IQueryable<Galsanex.Platform.Application.Data.tw_Guardian>), typeof(Expression<>).MakeGenericType(left_lambda.Type) };

                    var whereMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Where", whereTypes, whereParms, BindingFlags.Public);

                    // These lines assemble the Select overload's parameter types:
                    // IQueryable<tw_Guardian> and Expression<Func<tw_Guardian, Guid>>.
                    Type genericIQueryable = typeof(IQueryable<>);
                    genericIQueryable = genericIQueryable.MakeGenericType(typeof(Galsanex.Platform.Application.Data.tw_Guardian));

                    Type genericFunc = typeof(Func<,>);
                    genericFunc = genericFunc.MakeGenericType(typeof(Galsanex.Platform.Application.Data.tw_Guardian), typeof(Guid));

                    Type genericExpression = typeof(Expression<>).MakeGenericType(genericFunc);

                    Type[] selectTypes = new Type[] { typeof(Galsanex.Platform.Application.Data.tw_Guardian), typeof(System.Guid) };
                    Type[] selectParms = new Type[] { genericIQueryable, genericExpression };

                    var selectMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Select", selectTypes, selectParms, BindingFlags.Public);

                    // The Where call is rooted at the table's own expression. The provider's
                    // CreateQuery wraps it as a new query without running it.
                    var whereExpr = Expression.Call(whereMethod as MethodInfo, ((IQueryable)table).Expression, left_lambda);

                    var left = ((IQueryable)table).Provider.CreateQuery(whereExpr);

                    // how get personid from left
                    var selectGuardianParm = Expression.Parameter(typeof(Galsanex.Platform.Application.Data.tw_Guardian));
                    // The projection takes the guardian's own PersonID, not the GuardianOfPersonID
                    // that was filtered on.
                    var selectLeftGuardian = Expression.Property(selectGuardianParm, "PersonID");
                    var selectGuardianLambda = Expression.Lambda(selectLeftGuardian, selectGuardianParm);

                    var selectExpr = Expression.Call(selectMethod as MethodInfo, left.Expression, selectGuardianLambda);

                    var selectLeft = left.Provider.CreateQuery(selectExpr);

                    return selectLeft as IQueryable<Guid>;
                }

                return null;
            }

            /// <summary>
            /// Finds people linked through tw_PersonJoin to anyone the chosen filter matches. It
            /// checks both directions of each join row, using the requested relative type and its
            /// counterpart.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Guardians and Relatives")]
            [Parameter("FilterID", "Guid", Order = 0, PickListType = typeof(PersonFiltersPickList), IsRequired = true)]
            [Parameter("RelativeTypeID", "Guid", Order = 0, PickListType = typeof(RelativeType.RelativeTypePickList), IsRequired = true)]
            public static IQueryable<Guid> RelativesOfOtherFilter(DataContext Context, ParameterDictionary Parameters)
            {
                Guid? filterID = Parameters.GetValueOr<Guid?>("FilterID", null);

                if (filterID == null)
                    throw new Exception("A Filter is required but was not provided!");

                // Both FilterID and RelativeTypeID must be given, and each missing one throws its
                // own exception. The relative type is fetched before the filter group is resolved.
                Guid? requestedRelativeTypeID = Parameters.GetValueOr<Guid?>("RelativeTypeID", null);

                if (requestedRelativeTypeID == null)
                    throw new Exception("A Relative Type is required but was not provided!");

                var requestedRelativeType = RelativeType.App.Get(requestedRelativeTypeID.Value);

                var filter = FilterProviderHelper.Provider.GetGroup(filterID.Value, null);

                if (filter != null)
                {
                    // Suppose A matches the filter. The row (PersonID B, OtherPersonID A, type T)
                    // yields B through q1. The row (PersonID A, OtherPersonID C, type counterpart
                    // of T) yields C through q2. Union merges the two and drops duplicate IDs.
                    var q1 = CreateRelativeQuery(filter, Context, requestedRelativeType.RelativeTypeID, true);
                    var q2 = CreateRelativeQuery(filter, Context, requestedRelativeType.CounterpartRelativeTypeID, false);

                    return q1.Union(q2);
                }

                return null;
            }

            /// <summary>
            /// Builds one direction of the relative lookup. It returns the selectProperty column of
            /// each tw_PersonJoin row whose joinProperty is among the filter's matches and whose
            /// RelativeTypeID equals the given ID.
            /// </summary>
            static private IQueryable<Guid> CreateRelativeQuery(Galsanex.Common.Lib.Linq.WhereConditionGroup FilterWhere, DataContext Context, Guid RelativeTypeID, bool IsFirst)
            {
                String relationProperty = "RelativeTypeID";
                // IsFirst swaps which column is matched and which is returned. True matches
                // OtherPersonID and returns PersonID; false does the reverse.
                String selectProperty = IsFirst ? "PersonID" : "OtherPersonID";
                String joinProperty = IsFirst ? "OtherPersonID" : "PersonID";

                Expression<Func<Galsanex.Platform.Application.Person.Full, bool>> where_condition = FilterWhere.BuildWhereExpression<Person.Full>(Context);
                // The filter subselect is rebuilt on each call, so the two calls from
                // RelativesOfOtherFilter each embed their own copy.
                Expression subselect = Person.App.search_query(Context, null).Where(where_condition).Select(p => p.PersonID).Expression;

                // Build our outer part...

                var joinTable = Context.GetTable<Galsanex.Platform.Application.Data.tw_PersonJoin>();
                var joinTableParm = Expression.Parameter(typeof(Galsanex.Platform.Application.Data.tw_PersonJoin));
                var joinCallProperty = Expression.Property(joinTableParm, joinProperty);

                Type[] containsTypes = new Type[] { typeof(System.Guid) };
                Type[] containsParms = new Type[] { typeof(IQueryable<System.Guid>), typeof(System.Guid) };

                // This is the same Contains lookup as in GuardiansOfOtherFilter, applied to the
                // join row's column chosen by joinProperty.
                var containsMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Contains", containsTypes, containsParms, BindingFlags.Public) as MethodInfo;

                var containsCallMethod = Expression.Call(containsMethod, subselect, joinCallProperty);

                var relativeCallTypeID = Expression.Constant(RelativeTypeID);

                // The RelativeTypeID column is converted to Guid so that Expression.Equal has
                // operands of matching type against the Guid constant.
                var joinCallTypeID = Expression.Convert(Expression.Property(joinTableParm, relationProperty), typeof(Guid));
                var equalsExpr = Expression.Equal(joinCallTypeID, relativeCallTypeID);

                // Expression.And on two bool operands requires both to hold: the row must touch a
                // matched person and carry the given relative type.
                var condition = Expression.And(containsCallMethod, equalsExpr);

                var joinLambda = Expression.Lambda(condition, joinTableParm);

                // The Where and Select overloads are resolved exactly as in the guardian filter,
                // but closed over tw_PersonJoin.
                Type[] whereTypes = new Type[] { typeof(Galsanex.Platform.Application.Data.tw_PersonJoin) };
                Type[] whereParms = new Type[] { typeof(IQueryable<Galsanex.Platform.Application.Data.tw_PersonJoin>), typeof(Expression<>).MakeGenericType(joinLambda.Type) };

                var whereMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Where", whereTypes, whereParms, BindingFlags.Public);

                Type genericIQueryable = typeof(IQueryable<>);
                genericIQueryable = genericIQueryable.MakeGenericType(typeof(Galsanex.Platform.Application.Data.tw_PersonJoin));

                Type genericFunc = typeof(Func<,>);
                genericFunc = genericFunc.MakeGenericType(typeof(Galsanex.Platform.Application.Data.tw_PersonJoin), typeof(Guid));

                Type genericExpression = typeof(Expression<>).MakeGenericType(genericFunc);

                Type[] selectTypes = new Type[] { typeof(Galsanex.Platform.Application.Data.tw_PersonJoin), typeof(System.Guid) };
                Type[] selectParms = new Type[] { genericIQueryable, genericExpression };

                var selectMethod = DynamicLinq.GetGenericMethod(typeof(Queryable), "Select", selectTypes, selectParms, BindingFlags.Public);

                var whereExpr = Expression.Call(whereMethod as MethodInfo, ((IQueryable)joinTable).Expression, joinLambda);

                var left = ((IQueryable)joinTable).Provider.CreateQuery(whereExpr);

                // how get personid from left
                var selectJoinTableParm = Expression.Parameter(typeof(Galsanex.Platform.Application.Data.tw_PersonJoin));
                // The projected column is selectProperty, the side of the row opposite the one
                // that was tested against the filter's matches.
                var selectLeftCallSelectProperty = Expression.Property(selectJoinTableParm, selectProperty);
                var selectGuardianLambda = Expression.Lambda(selectLeftCallSelectProperty, selectJoinTableParm);

                var selectExpr = Expression.Call(selectMethod as MethodInfo, left.Expression, selectGuardianLambda);

                var selectLeft = left.Provider.CreateQuery(selectExpr);

                return selectLeft as IQueryable<Guid>;
            }

            /// <summary>
            /// The persons of the students Student's Enrollment Query finds (IncludeStudents),
            /// and/or those students' active guardians (IncludeGuardians); with neither, none.
            /// </summary>
            [SystemFilter(typeof(Person), Title = "Enrollment Query", AdvancedUIViewName = typeof(Galsanex.Platform.Application.Views.PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCH", TitleMethodType = typeof(SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription")]
            public static IQueryable<Guid> EnrollmentDeepSearch(DataContext context, ParameterDictionary Parameters)
            {
                // The student IDs come from Student's own enrollment query, given the same
                // parameters. Each one is mapped to its PersonID through tw_Student.
                var studentIDs = Student.SystemFilters.EnrollmentDeepSearch(context, Parameters);
                var students = context.GetTable<tw_Student>().Where(s => studentIDs.Contains(s.StudentID)).Select(s => s.PersonID).Inline();
                // Only Active guardian rows count. They are matched on GuardianOfPersonID against
                // the student person IDs just built, and the guardian's own PersonID is returned.
                var guardians = context.GetTable<tw_Guardian>().Where(g => g.Active && students.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID).Inline();
                bool includeStudents = Parameters.GetValueOr<bool>("IncludeStudents", false);
                bool includeGuardians = Parameters.GetValueOr<bool>("IncludeGuardians", false);
                // With both flags set, the union removes a person who is both a matched student
                // and a guardian of one, so they appear once.
                if (includeStudents && includeGuardians) return students.Union(guardians);
                if (includeStudents) return students;
                if (includeGuardians) return guardians;
                // With neither flag set, the result is an always-false query of the same element
                // type. This gives an empty result rather than the null the other filters here
                // return.
                return students.Where(x => false);
            }
        }
    }
}

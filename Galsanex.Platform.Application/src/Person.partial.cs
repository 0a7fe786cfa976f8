/*
 * Defines three system filters for people. Each one turns an operator and a number from a
 * ParameterDictionary into a deferred LINQ to SQL query over tw_Person that yields the IDs of
 * matching people. Each filter first checks both parameters and then projects every person with a
 * count of related rows. It narrows that projection by the chosen comparison and keeps only the
 * PersonID. Nothing is enumerated here, so the returned IQueryable is turned into SQL only when it
 * is run.
 */
using System;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class Person : GalsanexPlatformObject<Person, tw_Person>, ITitleExpression<tw_Person>, IParentFinderTitleExpression<tw_Person>, IFilterQualifier,
                                ITaskable, IInvoiceOwner, IEmailable, IFilterable
	{	
        #region System Filter Classes
        
        public partial class SystemFilters
        {
            /// <summary>
            /// Selects people by how many tw_AddressJoin rows name them as ParentID. For example,
            /// Operator GreaterThan with Count 2 keeps a person with three such rows and drops one
            /// with two.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Email, Addresses, Phones", DescriptionTemplate = "Address Count")]
            [Parameter("Operator", "String", Order = 0, PickListType = typeof(BasicNumberConditionOperatorPickList))]
            [Parameter("Count", "int", Order = 1)]
            public static IQueryable<Guid> AddressCount(DataContext Context, ParameterDictionary Parameters)
            {
                var Operator = Parameters.GetValueOr<string>("Operator", null);
                var Count = Parameters.GetValueOr<int?>("Count", null);
                // Count is checked before Operator, so a call missing both reports the Count
                // error. Both checks run before any query is built.
                if (Count == null) throw new Exception("Address Count filter requires a Count value!");
                if (string.IsNullOrEmpty(Operator)) throw new Exception("Address Count filter requires an Operator value!");
                var tw_Person = Context.GetTable<tw_Person>();

                // Every person appears in this projection, including people with no address rows,
                // whose count is 0. So Equal with Count 0 finds people without addresses.
                var q = from x in tw_Person
                        select new
                        {
                            PersonID = x.PersonID,
                            Count = (int?)Context.GetTable<tw_AddressJoin>().Where(aj => aj.ParentID == x.PersonID).Count() ?? 0,
                        };

                // Matching uses exact, case-sensitive string comparison. Any string other than
                // these four, such as "greaterthan", adds no condition, and the filter then
                // returns every person's ID.
                switch (Operator)
                {
                    case "GreaterThan":
                        q = from x in q
                            where x.Count > Count
                            select x;
                        break;
                    case "LessThan":
                        q = from x in q
                            where x.Count < Count
                            select x;
                        break;
                    case "Equal":
                        q = from x in q
                            where x.Count == Count
                            select x;
                        break;
                    case "NotEqual":
                        q = from x in q
                            where x.Count != Count
                            select x;
                        break;


                }

                // Only the ID column is kept, so the result matches the declared IQueryable<Guid>
                // return type.
                return from x in q
                            select x.PersonID;
            }


            /// <summary>
            /// Same shape as AddressCount, but it counts tw_EmailAddress rows whose ParentID is the
            /// person.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Email, Addresses, Phones", DescriptionTemplate = "Email Address Count")]
            [Parameter("Operator", "String", Order = 0, PickListType = typeof(BasicNumberConditionOperatorPickList))]
            [Parameter("Count", "int", Order = 1)]
            public static IQueryable<Guid> EmailAddressCount(DataContext Context, ParameterDictionary Parameters)
            {
                var Operator = Parameters.GetValueOr<string>("Operator", null);
                var Count = Parameters.GetValueOr<int?>("Count", null);
                if (Count == null) throw new Exception("Email Address Count filter requires a Count value!");
                if (string.IsNullOrEmpty(Operator)) throw new Exception("Email Address Count filter requires an Operator value!");
                var tw_Person = Context.GetTable<tw_Person>();

                var q = from x in tw_Person
                        select new
                        {
                            PersonID = x.PersonID,
                            Count = (int?)Context.GetTable<tw_EmailAddress>().Where(aj => aj.ParentID == x.PersonID).Count() ?? 0,
                        };

                // Count is an int?, but it was checked non-null above, so each comparison is
                // against a real number. For example, LessThan with Count 1 keeps people with no
                // email addresses.
                switch (Operator)
                {
                    case "GreaterThan":
                        q = from x in q
                            where x.Count > Count
                            select x;
                        break;
                    case "LessThan":
                        q = from x in q
                            where x.Count < Count
                            select x;
                        break;
                    case "Equal":
                        q = from x in q
                            where x.Count == Count
                            select x;
                        break;
                    case "NotEqual":
                        q = from x in q
                            where x.Count != Count
                            select x;
                        break;


                }

                return from x in q
                       select x.PersonID;
            }

            /// <summary>
            /// Counts tw_Guardian rows whose GuardianOfPersonID equals the person. It reads its
            /// number from the GuardianCount key declared in its Parameter attribute, not from a
            /// Count key.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Guardians and Relatives", DescriptionTemplate = "Guardian Count")]
            [Parameter("Operator", "String", Order = 0, PickListType = typeof(BasicNumberConditionOperatorPickList))]
            [Parameter("GuardianCount", "int", Order = 1)]
            public static IQueryable<Guid> GuardiansCount(DataContext Context, ParameterDictionary Parameters)
            {
                var Operator = Parameters.GetValueOr<string>("Operator", null);
                var Count = Parameters.GetValueOr<int?>("GuardianCount", null);
                if (Count == null) throw new Exception("Guardian Count filter requires a Count value.");
                if (string.IsNullOrEmpty(Operator)) throw new Exception("Guardian Count filter requires an Operator value.");
                var tw_Person = Context.GetTable<tw_Person>();

                var q = from x in tw_Person
                        select new
                        {
                            PersonID = x.PersonID,
                            Count = (int?)Context.GetTable<tw_Guardian>().Where(g => g.GuardianOfPersonID == x.PersonID).Count() ?? 0,
                        };

                // As above, an unrecognised operator leaves the projection unfiltered, so every
                // person's ID is returned.
                switch (Operator)
                {
                    case "GreaterThan":
                        q = from x in q
                            where x.Count > Count
                            select x;
                        break;
                    case "LessThan":
                        q = from x in q
                            where x.Count < Count
                            select x;
                        break;
                    case "Equal":
                        q = from x in q
                            where x.Count == Count
                            select x;
                        break;
                    case "NotEqual":
                        q = from x in q
                            where x.Count != Count
                            select x;
                        break;


                }

                // Returning only PersonID keeps the query deferred. The guardian count is computed
                // in the database when the result is enumerated.
                return from x in q
                       select x.PersonID;
            }
        }
        #endregion
    }
}

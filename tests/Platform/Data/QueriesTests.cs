using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Xunit;

namespace Galsanex.Tests.Platform.Data
{
    /// <summary>
    /// The platform's own SQL on the jalmevo database of the replacement for SQL Server that .ci/run
    /// starts: LINQ to SQL's queries and saves, the dbo function PlatformDataContext maps, FindGuid's
    /// catalog queries, and the backup the server can't make.
    /// </summary>
    public class QueriesTests
    {
        static string ConnectionString => ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString;

        [Fact]
        public void LinqToSqlReadsAndSaves()
        {
            var id = Guid.NewGuid();
            using (var ctx = new PlatformDataContext(ConnectionString))
            {
                ctx.tw_Persons.InsertOnSubmit(new tw_Person { PersonID = id, Firstname = "Query", MiddleName = "", Lastname = "Tester", NamePrefix = "", NameSuffix = "", Title = "", BodyHTML = "", Website = "", Company = "", Active = true, Created = DateTime.Now, Modified = DateTime.Now });
                ctx.SubmitChanges();
                var person = ctx.tw_Persons.Single(p => p.PersonID == id);
                person.Nickname = "Q";
                ctx.SubmitChanges();
            }
            using (var ctx = new PlatformDataContext(ConnectionString))
            {
                // Strings compare case-insensitively, COUNT and SUM of int are int, paging by ROW_NUMBER.
                Assert.Equal(1, ctx.tw_Persons.Count(p => p.Lastname == "TESTER" && p.Nickname == "q" && p.Active));
                Assert.Equal(6, ctx.tw_Persons.Where(p => p.PersonID == id).Sum(p => p.Lastname.Length));
                Assert.Contains("Tester", ctx.tw_Persons.OrderBy(p => p.Lastname).Skip(0).Take(50).Select(p => p.Lastname).ToList());
                ctx.tw_Persons.DeleteOnSubmit(ctx.tw_Persons.Single(p => p.PersonID == id));
                ctx.SubmitChanges();
                Assert.False(ctx.tw_Persons.Any(p => p.PersonID == id));

                var months = ctx.WidgetDashboards_GetMonthRanges(new DateTime(2024, 1, 5), new DateTime(2024, 3, 1)).ToList();
                Assert.Equal(new[] { "January 2024", "February 2024", "March 2024" }, months.Select(m => m.month_name));

                var admin = ctx.tw_Users.First().PersonID;
                var found = FindGuid.Find(admin, ctx).Select(f => f.TableName + "." + f.PropertyName).ToList();
                Assert.Contains("tw_Person.PersonID", found);
            }
        }

        /// <summary>
        /// A condition on a type that a data model relates to through its ExplicitFilters: the keys of the rows the
        /// condition keeps give, through the filter, the model's rows that match (the filter was passed where a
        /// Guid-to-bool predicate goes, so building it threw every time).
        /// </summary>
        [Fact]
        public void AnExplicitFilterGivesTheRowsTheFilteredRowsRelateTo()
        {
            var person = Guid.NewGuid();
            var health = Guid.NewGuid();
            using (var ctx = new PlatformDataContext(ConnectionString))
            {
                ctx.tw_Persons.InsertOnSubmit(new tw_Person { PersonID = person, Firstname = "Filter", MiddleName = "", Lastname = "Tester", NamePrefix = "", NameSuffix = "", Title = "", BodyHTML = "", Website = "", Company = "", Active = true, Created = DateTime.Now, Modified = DateTime.Now });
                ctx.tw_HealthInfos.InsertOnSubmit(new tw_HealthInfo { HealthInfoID = health, PersonID = person, Created = DateTime.Now, Modified = DateTime.Now });
                ctx.SubmitChanges();

                var conditions = new List<WhereCondition> { new WhereCondition { PropertyName = "HealthInfoID", Conditional = "Equal", Value = health.ToString(), AppliesTo = typeof(tw_HealthInfo) } };
                Expression<Func<Guid, IQueryable<Guid>>> owner = id => ctx.tw_HealthInfos.Where(h => h.HealthInfoID == id).Select(h => h.PersonID);
                var filter = DynamicLinq.ConstructExplicitFilterAnyExpressionFor<tw_Person>(ctx, typeof(tw_HealthInfo), conditions, "PersonID", owner);
                Assert.Equal(new[] { person }, ctx.tw_Persons.Where(filter).Select(p => p.PersonID).ToArray());

                ctx.tw_HealthInfos.DeleteOnSubmit(ctx.tw_HealthInfos.Single(h => h.HealthInfoID == health));
                ctx.tw_Persons.DeleteOnSubmit(ctx.tw_Persons.Single(p => p.PersonID == person));
                ctx.SubmitChanges();
            }
        }

        /// <summary>
        /// The same with the one condition left blank, so that it builds no expression: the explicit filter still
        /// gives the rows that the related rows relate to (the missing expression's type was read, so it threw).
        /// </summary>
        [Fact]
        public void AnExplicitFilterWithABlankConditionGivesTheRowsTheRelatedRowsRelateTo()
        {
            var person = Guid.NewGuid();
            var health = Guid.NewGuid();
            using (var ctx = new PlatformDataContext(ConnectionString))
            {
                ctx.tw_Persons.InsertOnSubmit(new tw_Person { PersonID = person, Firstname = "Filter", MiddleName = "", Lastname = "Tester", NamePrefix = "", NameSuffix = "", Title = "", BodyHTML = "", Website = "", Company = "", Active = true, Created = DateTime.Now, Modified = DateTime.Now });
                ctx.tw_HealthInfos.InsertOnSubmit(new tw_HealthInfo { HealthInfoID = health, PersonID = person, Created = DateTime.Now, Modified = DateTime.Now });
                ctx.SubmitChanges();

                var conditions = new List<WhereCondition> { new WhereCondition { PropertyName = "HealthInfoID", Conditional = "Equal", Value = "", AppliesTo = typeof(tw_HealthInfo) } };
                Expression<Func<Guid, IQueryable<Guid>>> owner = id => ctx.tw_HealthInfos.Where(h => h.HealthInfoID == id).Select(h => h.PersonID);
                var filter = DynamicLinq.ConstructExplicitFilterAnyExpressionFor<tw_Person>(ctx, typeof(tw_HealthInfo), conditions, "PersonID", owner);
                Assert.Contains(person, ctx.tw_Persons.Where(filter).Select(p => p.PersonID).ToArray());

                ctx.tw_HealthInfos.DeleteOnSubmit(ctx.tw_HealthInfos.Single(h => h.HealthInfoID == health));
                ctx.tw_Persons.DeleteOnSubmit(ctx.tw_Persons.Single(p => p.PersonID == person));
                ctx.SubmitChanges();
            }
        }

        [Fact]
        public void BackupEndsInTheServersMessage()
        {
            var result = Connection.BackupProduction();
            Assert.False(result.WasSuccessful);
        }
    }
}

/*
 * Exercises the platform's CRUD application logic through Widget, a data object declared with
 * attributes. New applies the NewValue attributes, Validate applies IsRequired and StringLength,
 * and SimilarTrait matches by SimilarityCheck. Further tests cover ParameterDictionary conversion
 * and QueryModifier filtering, sorting and paging. GetDataContext throws, so every test works on
 * in-memory objects and on in-memory IQueryable rows of tw_Widget.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Xunit;

namespace Galsanex.Tests.Common
{
    public class tw_Widget
    {
        public Guid WidgetID { get; set; }
        public string Title { get; set; }
        public int Number { get; set; }
    }

    /// <summary>A data object declared as the platform declares its own.</summary>
    [SimilarTrait]
    public class Widget : GalsanexLinqObject<Widget, tw_Widget>
    {
        /// <summary>
        /// The test expects NewGuid to override a WidgetID passed to New and to give a different
        /// guid on each call.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
        public Guid WidgetID { get; set; }

        [IsRequired, StringLength(10), SimilarityCheck(SimilarityOption.ToLowerAndTrim)]
        public string Title { get; set; }

        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Today on a string property is expected to give DateTime.Today.ToProperString().
        /// </summary>
        [NewValue(NewValue.SpecialValue.Today)]
        public string InvoiceDate { get; set; }

        [NewValue(NewValue.SpecialValue.Empty)]
        public Guid ParentID { get; set; }

        /// <summary>
        /// A Rate of 5 passed to New is expected to come out as 0.
        /// </summary>
        [NewValue(NewValue.SpecialValue.Zero)]
        public decimal Rate { get; set; }

        /// <summary>
        /// Any path that reaches the database fails the test with this exception.
        /// </summary>
        public override DataContext GetDataContext() { throw new NotSupportedException("no database in these tests"); }
        public override string SecurableName { get { return "Widget"; } }

        /// <summary>
        /// Naming App as its own last type argument lets New and Validate be called as Widget.App
        /// members.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Widget, tw_Widget, Guid, App> { }
    }

    public class CrudLogicTests
    {
        [Fact]
        public void NewRecordGetsItsNewValues()
        {
            var parent = Guid.NewGuid();
            var given = Guid.NewGuid();
            var before = DateTime.Now.AddSeconds(-1);

            var w = Widget.App.New(new ParameterDictionary { { "ParentID", parent }, { "WidgetID", given }, { "Rate", 5m } });

            Assert.NotEqual(Guid.Empty, w.WidgetID);
            Assert.NotEqual(given, w.WidgetID);             // a new guid replaces what was given
            Assert.Equal(parent, w.ParentID);               // Empty leaves the given value
            Assert.Equal(0m, w.Rate);
            Assert.InRange(w.Created, before, DateTime.Now.AddSeconds(1));
            Assert.Equal(DateTime.Today.ToProperString(), w.InvoiceDate);
            Assert.NotEqual(w.WidgetID, Widget.App.New().WidgetID);
        }

        [Fact]
        public void ValidationThroughTheCrudLogic()
        {
            var w = Widget.App.New();
            w.Title = "Short";
            Assert.True(Widget.App.Validate(w, new ParameterDictionary { { "Title", "Short" } }).WasSuccessful);

            w.Title = null;
            var missing = Widget.App.Validate(w, new ParameterDictionary { { "Title", null } });
            Assert.False(missing.WasSuccessful);
            Assert.Equal("Cannot be empty.", missing.ExceptionsWarningsAndFatals.Single().Message);

            w.Title = "Far too long a title";
            // "Far too long a title" has 20 characters, over the limit of 10, so exactly one
            // message is expected and it names the limit.
            var tooLong = Widget.App.Validate(w, null);
            Assert.False(tooLong.WasSuccessful);
            Assert.Contains("10 characters or less", tooLong.ExceptionsWarningsAndFatals.Single().Message);
        }

        [Fact]
        public void PostedArrayOfNumbersBecomesAListOfThoseNumbers()
        {
            var posted = new ParameterDictionary { { "Seats", new object[] { 3, 5 } } };
            // The posted object array is expected to convert element by element into a List<int>.
            Assert.Equal(new List<int> { 3, 5 }, posted.GetValueOr<List<int>>("Seats"));
        }

        [Fact]
        public void ALowerCaseAndTrimSimilarityCheckFindsTheRecord()
        {
            var w = Widget.App.New();
            w.Title = " Anna ";
            // " Anna " lower-cased and trimmed is "anna", which matches the first row only, so
            // there is a single match.
            var rows = new[] { new tw_Widget { Title = "anna" }, new tw_Widget { Title = "bob" } }.AsQueryable();
            Assert.Single(Galsanex.Common.Lib.TraitAttribute.CreateOn<SimilarTrait, Widget>(w).CheckForSimilar(null, rows).Matches);
        }

        [Fact]
        public void PagingCountsEveryFilteredRowAndReturnsOneSortedPage()
        {
            // Numbers 3, 6 and 9 get "b"; the filter keeps 1, 2, 4, 5, 7 and 8 (total 6). Sorted
            // descending that is 8, 7, 5, 4, 2, 1. Start 2 with Limit 2 skips two rows and returns
            // 5 and 4.
            var rows = Enumerable.Range(1, 9).Select(i => new tw_Widget { Number = i, Title = i % 3 == 0 ? "b" : "a" }).AsQueryable();
            var qm = new QueryModifier { Paging = new PageBy { Start = 2, Limit = 2 } };
            qm.AddColumnFilter(new ColumnFilter("Title", "string", "a"));
            qm.AddSort("Number", SortDirection.Descending);

            var page = QueryModifier.Apply(null, rows, qm);

            Assert.Equal(6, page.GetTotal());
            Assert.Equal(new[] { 5, 4 }, page.PagedData.Select(r => r.Number).ToArray());
            Assert.Equal(2, page.GetCount());
        }
    }
}

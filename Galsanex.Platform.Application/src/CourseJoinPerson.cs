/*
 * Links a person to a course under an application role type and carries per-link permission flags
 * plus audit fields. The nested App class adds foreign-key queries and factory methods on top of
 * the generic CRUD logic. Each GetBy method adds a column filter to a QueryModifier and then runs
 * Search; each NewWith method puts a single key into a ParameterDictionary and passes it to New.
 * CascadingDelete runs before a delete, and CourseJoinPersonPickList turns search results into
 * picklist entries keyed by record ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
	[CourseJoinPerson.CascadingDelete]
	public partial class CourseJoinPerson : GalsanexPlatformObject<CourseJoinPerson, tw_CourseJoinPerson>
	{

        //Methods

        public class App : GalsanexCrudApplicationLogic<CourseJoinPerson, tw_CourseJoinPerson, CourseJoinPerson.Full, Guid, CourseJoinPerson.App>
        {


            public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {

                // A modifier passed in by the caller receives the added filter, so it still
                // carries this filter when the call returns.
                modifier = modifier ?? new QueryModifier();

                // The ID is sent as its default string form, e.g. 36 characters with hyphens, and
                // is tagged with the type name "System.Guid".
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));

                return Search(modifier);

            }

            public static CourseJoinPerson NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                // Only this one key is supplied; every other value on the new object is left to
                // New.
                var d = new ParameterDictionary();

                d.AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID);

                var n = New(d);

                return n;

            }

            
            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {

                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

                return Search(modifier);

            }

            public static CourseJoinPerson NewWithPersonID(Guid PersonID)
            {
                var d = new ParameterDictionary();

                d.AddTo("PersonID", PersonID);

                var n = New(d);

                return n;

            }

            
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
            {

                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("CourseID", "System.Guid", CourseID.ToString()));

                return Search(modifier);

            }

            public static CourseJoinPerson NewWithCourseID(Guid CourseID)
            {
                var d = new ParameterDictionary();

                d.AddTo("CourseID", CourseID);

                var n = New(d);

                return n;

            }


        }

        public class SystemFilters
        {

        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns the success result on every path shown. An object that is not a
            /// CourseJoinPerson returns before any transaction scope is opened.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var item = to_delete as CourseJoinPerson;

                if (item == null) return result;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // Complete is reached only while the result is successful; a failing result
                    // would leave the read-committed scope uncompleted when the using block
                    // disposes it.
                    if (result.WasSuccessful) scope.Complete();

                    return result;
                }
            }
        }


        //Properties

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuidIfBlank)]
        [IsRequired]
		[NiceName("Course Join Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
        public Guid CourseJoinPersonID { get; set; }


		/// <summary>
		/// Ties CourseID to Course's Title, which Full exposes as CourseTitle, and offers Course's
		/// picklist in admin mode.
		/// </summary>
		[PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.Admin)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [IsRequired]
		[NiceName("Course")]
		[Sortable]
		[DataField]
		[DoNotEncode] 
        public Guid CourseID { get; set; }



		[PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Admin)]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode] 
        public Guid PersonID { get; set; }



		[PicklistField(PicklistName = typeof(ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.Admin)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
		[NiceName("Application Role Type")]
		[Sortable]
		[DataField]
		[DoNotEncode] 
        public Guid ApplicationRoleTypeID { get; set; }



		/// <summary>
		/// New records default to active. BoolDisplay gives the markup for true, for false and for
		/// an unknown value, in that order.
		/// </summary>
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(true)]
		[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        public Boolean Active { get; set; }


		/// <summary>
		/// Like the other permission flags below, this one defaults to true on a new record, so a
		/// new link grants it unless it is cleared.
		/// </summary>
		[IsRequired]
		[NiceName("View Reports")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(true)]
		[BoolDisplay("Yes","No","unknown")]
        public Boolean ViewReports { get; set; }


		[IsRequired]
		[NiceName("Edit Reports")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(true)]
		[BoolDisplay("Yes","No","unknown")]
        public Boolean EditReports { get; set; }


		[IsRequired]
		[NiceName("Can Email Students")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(true)]
		[BoolDisplay("Yes","No","unknown")]
        public Boolean CanEmailStudents { get; set; }


		[IsRequired]
		[NiceName("Can Email Parents")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(true)]
		[BoolDisplay("Yes","No","unknown")]
        public Boolean CanEmailParents { get; set; }


		/// <summary>
		/// Created and Modified both default to the current time on creation; the Disabled
		/// attribute is set on them and on the two user IDs.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

		/// <summary>
		/// Nullable, so a record may exist without a recorded creator.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? CreatedBy { get; set; }


		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? ModifiedBy { get; set; }


        public CourseJoinPerson() { }


        public CourseJoinPerson(tw_CourseJoinPerson obj) : base(obj) { }


        /// <summary>
        /// Each call builds a new context from this object's connection string. The LINQ to SQL
        /// CommandTimeout is in seconds, so 36000 allows queries up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {

            return new PlatformDataContext(this.GetConnectionString())
            {
                CommandTimeout = 36000

            };
        }


        /// <summary>
        /// Builds a throwaway instance just to reach its connection string. Every read returns a
        /// new context, which the caller then owns.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new CourseJoinPerson().GetDataContext() as PlatformDataContext;
            }
        }


        /// <summary>
        /// Throws on every call, so any code that asks this type for its system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {

            throw new Exception("The type CourseJoinPerson does not have its SystemClassId set!");

        }


        /// <summary>
        /// Yields the plain class name "CourseJoinPerson".
        /// </summary>
        public override string SecurableName
        {
            get { return typeof(CourseJoinPerson).Name; }
        }

        #region CourseJoinPersonPickList
        public class CourseJoinPersonPickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {

                var items = new List<PickListItem>();
                

                // Sorting by ID by default keeps the picklist order stable when no other sort is
                // given.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "CourseJoinPersonID");

                PagedResult<CourseJoinPerson.Full> _other = null;


                bool show = true;

                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so the search runs with no ID filter.
                ParameterDictionary d = key as ParameterDictionary ?? new ParameterDictionary();



                if (d != null && d.ContainsKey("CourseJoinPersonID"))
                {
                    var val = d["CourseJoinPersonID"];
                    // A present but null ID value adds no search, so all records are listed.
                    if (val != null)
                        modifier.AddSearch("CourseJoinPersonID", val.ToString());
                }




                if (show) _other = App.Search(modifier);

                // An empty result still returns one placeholder item whose value is null.
                if (_other == null || _other.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }



                foreach (var curr in _other)
                {

                    // Both the display text and the value are the record ID, e.g. two identical
                    // GUID strings.
                    items.Add(new PickListItem(Convert.ToString(curr.CourseJoinPersonID), Convert.ToString(curr.CourseJoinPersonID)));
                }

                return items;



            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(CourseJoinPerson);
                }
                // Assignments are ignored, so OperatingOnType always reports CourseJoinPerson.
                set
                {

                }
            }

            /// <summary>
            /// Names the view type used when browsing for a record.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.CourseJoinPersonView);
                }
            }


        }

        #endregion
    }



}

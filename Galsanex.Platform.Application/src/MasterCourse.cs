/*
 * Defines the master course entity, with its data-bound properties and its own data context, and a
 * nested application-logic class with queries by title and by super term. It also has a pick list
 * that lists master courses sorted by title, and a cascading-delete check that refuses deletion
 * while courses or course templates still reference the record. Each query opens a fresh
 * PlatformDataContext through NewDataContext and materialises its results before the context is
 * disposed. The delete check runs inside a read-committed transaction helper that is completed
 * only when no blocking result was added.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using System.ComponentModel.DataAnnotations;
using ValidationResult = Galsanex.Common.Lib.Validation.ValidationResult;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    // TW_MasterCourses
    #region Application Extended Type

    [MasterCourse.CascadingDelete]
    public partial class MasterCourse : GalsanexPlatformObject<MasterCourse, tw_MasterCourse>
    {

        #region Properties

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Master Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid MasterCourseID { get; set; }
         

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [@StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }
         

        [NiceName("Course Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [@StringLength(50)]
        [NewValue("")]
        public string CourseNumber { get; set; }
         

        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
        public bool Active { get; set; }
         

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public System.DateTime Created { get; set; }
         

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }
         

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public System.DateTime Modified { get; set; }
         

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }
         
              
        #endregion

        #region Constructors

        public MasterCourse() : base() { }

        public MasterCourse(tw_MasterCourse obj) : base(obj) { }
        #endregion

        #region Public Methods

		public override System.Data.Linq.DataContext GetDataContext()
		{
            // LINQ to SQL reads CommandTimeout in seconds, so 36000 allows ten hours per command
            // on contexts built here.
            var x = new PlatformDataContext(base.GetConnectionString())	{
				CommandTimeout = 36000
			};
            return x;
		}

        /// <summary>
        /// Each access builds a new context from a throwaway instance, so callers own it and must
        /// dispose it, as the App methods do with using blocks.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new MasterCourse()).GetDataContext() as PlatformDataContext; } }

        public override int GetSystemClassId()
        {
            throw new Exception("The type MasterCourse does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "MasterCourse"; }
        }

        #endregion

        #region App GalsanexCrudApplicationLogic
        
        public class App : GalsanexCrudApplicationLogic<MasterCourse, tw_MasterCourse, Full, System.Guid, App>
        {

            /// <summary>
            /// Matches Title exactly and returns null when nothing matches; with duplicate titles
            /// the query has no ordering, so which row comes back is not fixed.
            /// </summary>
            public static MasterCourse GetByTitle(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    // FirstOrDefault runs the query and builds the wrapper inside the using block,
                    // so the returned object does not depend on the disposed context.
                    return ctx.tw_MasterCourses.Where(x => x.Title == Title).Select(x=> new MasterCourse(x)).FirstOrDefault();
                }           
            }
            
            /// <summary>
            /// Returns courses whose master course is MasterCourseID and whose term belongs to
            /// SuperTermID, e.g. two courses of this master in terms under that super term and one
            /// under another yield a list of two; ToList materialises before disposal.
            /// </summary>
            public static List<Course.Full> GetAllMemberCoursesBySuperTerm(Guid MasterCourseID, Guid SuperTermID)
            {
                using (var ctx = NewDataContext)
                {
                    // The condition goes through the course's tw_Term navigation, so a course
                    // whose term has no matching SuperTermID is excluded.
                    return (from c in ctx.tw_Courses
                            join m in ctx.tw_MasterCourses on c.MasterCourseID equals m.MasterCourseID
                            where m.MasterCourseID == MasterCourseID
                                  && c.tw_Term.SuperTermID == SuperTermID
                            select new Course.Full(c)).ToList();
                }                        
            }
            
        }

        #endregion

        #region Query

        public class SystemFilters
        {
        }


        #endregion

        #region Full Type
        [Serializable]
        [XmlType("MasterCourseFull", Namespace = "https://www.schemas-host.example/schemas/MasterCourseFull")]
        public partial class Full : MasterCourse, IExtend<MasterCourse, Full>
        {
            #region Constructors
            public Full() : base() { }

            /// <summary>
            /// Wraps the single source object in an array so both constructors copy values through
            /// the same ApplicationCommon.Apply path.
            /// </summary>
            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion
        }
        #endregion

        #region PickList Type
        public partial class MasterCoursePickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// The key argument is not used; every call lists all master courses that App.Search
            /// returns, sorted by Title.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {

                var picks = new List<PickListItem>();

                // Passing null asks for a fresh modifier with Title as the default sort, so items
                // appear alphabetically.
                QueryModifier m = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<MasterCourse.Full> res = null;

                res = App.Search(m);

                // A null or empty result gives one placeholder item with a null value instead of
                // an empty list, so the control always has something to show.
                if (res == null || res.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var x in res)
                {
                    // Each item shows the title and carries the GUID as its string value, which is
                    // what a selection posts back.
                    picks.Add(new PickListItem(Convert.ToString(x.Title), Convert.ToString(x.MasterCourseID)));
                }

                return picks;

            }

            #region PickList Abstract Implementation

            public override Type FinderType
            {
                get { return typeof(MasterCourseView); }
            }

            public override Type OperatingOnType
            {
                // Assignments are discarded, so the getter always reports MasterCourse.
                set { }
                get { return typeof(MasterCourse); }
            }
            #endregion
        }
        
        #endregion
    }


    public partial class MasterCourse
    {
        #region CascadingDelete Type

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            #region OnBeforeDelete
            /// <summary>
            /// Returns a collection of results instead of throwing; each dependent kind found adds
            /// one exception result carrying its count.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var returnResult = ValidationResultCollection.Success;

                // A null or non-MasterCourse argument fails the type test and passes with the
                // untouched success result.
                if (!(to_delete is MasterCourse)) return returnResult;
                var obj = (to_delete as MasterCourse);
               

                using (var x = TransactionHelper.NewReadCommitted())
                {
                    string Confirmable = "";

                    // Lookups pass null as the second argument, and only TotalRecords is read,
                    // e.g. three referencing courses add "Cannot delete because <b>3</b> Courses
                    // are using this Master Courses...".
                    var courses = Course.App.GetByMasterCourseID(obj.MasterCourseID, null);
                    if (courses != null && courses.TotalRecords > 0)
                        returnResult += ValidationResult.Exception($"Cannot delete because <b>{courses.TotalRecords}</b> Courses are using this Master Courses for Master Course");

                    // Course templates are checked separately, so a master course used by both
                    // courses and templates gets two messages.
                    var courseTemplate = CourseTemplate.App.GetByMasterCourseID(obj.MasterCourseID, null);
                    if (courseTemplate != null && courseTemplate.TotalRecords > 0)
                        returnResult += ValidationResult.Exception($"Cannot delete because <b>{courseTemplate.TotalRecords}</b> Course Templates are using this Master Courses for Master Course");

                    #region Catch Entities to Confirmed
                    if (!String.IsNullOrEmpty(Confirmable) && returnResult.WasSuccessful)
                    {
                        returnResult.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + Confirmable
                        });
                    }
                    #endregion

                    // The helper is completed only on success; when any blocking result was added
                    // it is disposed without Complete, and the result collection is still
                    // returned.
                    if (returnResult.WasSuccessful) x.Complete();

                    return returnResult;
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion
}

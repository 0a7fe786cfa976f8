using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Base class for object corresponding to the <see cref="Galsanex.Platform.Application.Data.tw_ProgramGroup"/> table.
    /// </summary>
    /// <remarks>
    /// <para><see cref="Galsanex.Platform.Application.Data.tw_ProgramGroup"/> definition:</para>
    /// <code>
    /// </code>
    /// </remarks>
    /// <para><see cref="ProgramGroup"/>有以下孩子： <see cref="ProgramGroup.App"/>, <see cref="ProgramGroup.Full"/>, <see cref="ProgramGroup.ProgramGroupPickList"/>, <see cref="ProgramGroup.CascadingDelete"/>, <see cref="ProgramGroup.SystemFilters"/>.</para>

    [OrderedTrait]
    [GenerateOrder(new string[] { "ProgramGroupID", "Title", "Description", "Abbreviation", "Order", "ReportDueDate", "ReportGracePeriod", "ReportMessage" })]
    [ProgramGroup.CascadingDelete] public partial class ProgramGroup : GalsanexPlatformObject<ProgramGroup, Galsanex.Platform.Application.Data.tw_ProgramGroup>, IFilterable
    { 
        #region properties
        #region MasterGen
        /// <summary>
        /// Property corresponding to field ProgramGroupID.
        /// </summary>
        /// <remarks>
        /// <para>ProgramGroupID has the following attributes:</para>
        /// <code>
        /// uniqueidentifier, not null, PRIMARY KEY
        /// </code>
        /// </remarks>
        [PrimaryKey] [NewValue(NewValue.SpecialValue.NewGuid)] [IsRequired][NiceName("Program Group")] [Sortable][DataField][DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ProgramGroupID { get; set; }

        /// <summary>
        /// Property corresponding to field Title.
        /// </summary>
        /// <remarks>
        /// <para>Title has the following attributes:</para>
        /// <code>
        /// nvarchar(100), not null
        /// </code>
        /// </remarks>
        /// 

        
        [NewValue("")] [IsRequired][StringLength(100)][NiceName("Title")] [Sortable][DataField][DoNotEncode][Searchable]
        public string Title { get; set; }

        /// <summary>
        /// Property corresponding to field Description.
        /// </summary>
        /// <remarks>
        /// <para>Description has the following attributes:</para>
        /// <code>
        /// nvarchar(1000), not null
        /// </code>
        /// </remarks>
        /// 

        
        [NewValue("")][StringLength(1000)][NiceName("Description")] [Sortable][DataField][DoNotEncode][Searchable]
        [IsTextArea]
        public string Description { get; set; }

        /// <summary>
        /// Property corresponding to field Abbreviation.
        /// </summary>
        /// <remarks>
        /// <para>Abbreviation has the following attributes:</para>
        /// <code>
        /// nvarchar(50), not null
        /// </code>
        /// </remarks>
        /// 


        [NewValue("")][StringLength(50)][NiceName("Abbreviation")] [Sortable][DataField][DoNotEncode][Searchable]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Property corresponding to field Order.
        /// </summary>
        /// <remarks>
        /// <para>Order has the following attributes:</para>
        /// <code>
        /// int, not null
        /// </code>
        /// </remarks>
        /// 

        
        [IsRequired][NiceName("Order")] [Sortable][DataField][DoNotEncode][Searchable]
        public int Order { get; set; }

        /// <summary>
        /// Property corresponding to field ReportDueDate.
        /// </summary>
        /// <remarks>
        /// <para>ReportDueDate has the following attributes:</para>
        /// <code>
        /// datetime, null
        /// </code>
        /// </remarks>
        /// 

        [NiceName("Report Due Date")] [Sortable][DataField] [DoNotEncode]
        public DateTime? ReportDueDate { get; set; }
        
        /// <summary>
        /// Property corresponding to field ReportGracePeriod.
        /// </summary>
        /// <remarks>
        /// <para>ReportGracePeriod has the following attributes:</para>
        /// <code>
        /// int, not null
        /// </code>
        /// </remarks>
        /// 

        
        [IsRequired][NiceName("Report Grace Period")] [Sortable][DataField][DoNotEncode]
        public int ReportGracePeriod { get; set; }

        /// <summary>
        /// Property corresponding to field ReportMessage.
        /// </summary>
        /// <remarks>
        /// <para>ReportMessage has the following attributes:</para>
        /// <code>
        /// nvarchar(1000), not null
        /// </code>
        /// </remarks>
        /// 

        
        [NewValue("")] [StringLength(1000)][NiceName("Report Message")] [Sortable][DataField][DoNotEncode][Searchable]
        [IsHtmlEditor(Height = 400, Mode = HtmlEditorModeEnum.Insert)]
        public string ReportMessage { get; set; }

        /// <summary>
        /// Property corresponding to field Created.
        /// </summary>
        /// <remarks>
        /// <para>Created has the following attributes:</para>
        /// <code>
        /// datetime, not null
        /// </code>
        /// </remarks>
        /// 

        
        [NewValue(NewValue.SpecialValue.DATETIMENOW)] [IsRequired][NiceName("Created")] [Sortable][DataField][DoNotEncode][Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FilenameDate)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Property corresponding to field CreatedBy.
        /// </summary>
        /// <remarks>
        /// <para>CreatedBy has the following attributes:</para>
        /// <code>
        /// uniqueidentifier, null
        /// </code>
        /// </remarks>
        /// 

        [NiceName("Created By")] [Sortable][DataField][DoNotEncode][Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Property corresponding to field Modified.
        /// </summary>
        /// <remarks>
        /// <para>Modified has the following attributes:</para>
        /// <code>
        /// datetime, not null
        /// </code>
        /// </remarks>
        /// 

        
        [IsRequired][NiceName("Modified")] [Sortable][DataField][DoNotEncode][Disabled]
        [NewValue(NewValue.SpecialValue.DATETIMENOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FilenameDate)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Property corresponding to field ModifiedBy.
        /// </summary>
        /// <remarks>
        /// <para>ModifiedBy has the following attributes:</para>
        /// <code>
        /// uniqueidentifier, null
        /// </code>
        /// </remarks>
        /// 

        [NiceName("Modified By")] [Sortable][DataField][DoNotEncode][Disabled]
        public Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Property corresponding to field ShowInAttendance.
        /// </summary>
        /// <remarks>
        /// <para>ShowInAttendance has the following attributes:</para>
        /// <code>
        /// </code>
        /// </remarks>
        [NiceName("Show In Attendance")]
        [Sortable][DataField][DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool? ShowInAttendance { get; set; }



        #endregion MasterGen
        #endregion properties
        /// <summary>
        /// Creates an empty <see cref="ProgramGroup"/> object.
        /// </summary>
        public ProgramGroup() : base() { }
        /// <summary>
        /// Creates an <see cref="ProgramGroup"/> object from an <see cref="Galsanex.Platform.Application.Data.tw_ProgramGroup"/> data object (table).
        /// </summary>
        /// <param name="obj"><see cref="Galsanex.Platform.Application.Data.tw_ProgramGroup"/> object used to create <see cref="ProgramGroup"/> object.</param>
        public ProgramGroup(Galsanex.Platform.Application.Data.tw_ProgramGroup obj) : base(obj) { }
        /// <summary>
        /// Creates a new database context to use with Linq To SQL queries.
        /// </summary>
        /// <returns>A new database context to use with Linq To SQL queries.</returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command to run up to 10 hours before
            // timing out.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// Returns a new <see cref="Galsanex.Platform.Application.Data.PlatformDataContext" /> specified by the <see cref="ProgramGroup" /> object
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Each access builds a new context, so every caller owns it and must dispose it,
                // as the using blocks here do.
                return new ProgramGroup().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Gets the filter count for the given filtering criteria.
        /// </summary>
        /// <param name="FilterIDOrFilterConditionID">Either a FilterID or a FilterConditionID used in filtering</param>
        /// <returns>The filter count.</returns>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            // The same field is set whether the argument is a filter ID or a filter condition ID.
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (PlatformDataContext ctx = NewDataContext)
            {
                IQueryable<Full> query = App.search_query(ctx, modifier);
                // Count is translated to SQL, so only the number of rows comes back, not the rows.
                int ret = query.Apply(ctx, modifier).Count();
                return ret;
            }
        }
        /// <summary>
        /// Gets the SystemClassId of the module that call this method. SystemClassId is used in security CheckPermission()
        /// calls to check users for read/write permission, module navigation and other security tests.
        /// </summary>
        /// <returns>SystemClassId</returns>
        public override int GetSystemClassId()
        {
            // Every call throws, so any caller that asks this type for its SystemClassId gets this
            // exception.
            throw new Exception("The type ProgramGroup does not have its SystemClassId set!");
        }
        public override string SecurableName { get { return "ProgramGroup"; } }

        /// <summary>
        /// Data container used for create/read/update/delete of objects of type <see cref="ProgramGroup"/>.
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<ProgramGroup, Galsanex.Platform.Application.Data.tw_ProgramGroup, Full, Guid, App>
        {
            #region Queries

            /// <summary>
            /// Returns groups with no join row for ProgramID. Groups joined only to other programs
            /// are still included.
            /// </summary>
            public static PagedResult<Full> GetNotInProgram(Guid ProgramID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // The join table comes from the same ctx, so the Contains subquery is
                    // translated into the same SQL statement. A table from a different context
                    // cannot be combined in one LINQ to SQL query.
                    var table = ProgramGroupJoinProgram.App.table(ctx);

                    // Apply runs inside the using block, so the query executes before ctx is
                    // disposed. Returning the unexecuted query instead would leave it bound to a
                    // disposed context.
                    return search_query(ctx, modifier)
                        .Where(a => !table.Where(b => b.ProgramID == ProgramID).Select(b => b.ProgramGroupID).Contains(a.ProgramGroupID))
                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Gets an instance of <see cref="ProgramGroup"/> by either titles or abbreviations
            /// </summary>
            /// <param name="TitleOrAbrev"></param>
            /// <returns></returns>
            public static ProgramGroup GetByTitleOrAbrev(string TitleOrAbrev)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // A title match wins over an abbreviation match. If the argument is one
                    // group's title and another group's abbreviation, the first group is returned.
                    // There is no ordering, so with duplicate titles any matching row may be
                    // returned.
                    ProgramGroup program = ctx.tw_ProgramGroups.Where(x => x.Title == TitleOrAbrev).Select(x => new ProgramGroup(x)).FirstOrDefault();
                    if (program == null)
                    {
                        // Null is returned when neither the title nor the abbreviation matches.
                        // Equality is evaluated in SQL, so case sensitivity follows the database
                        // collation.
                        program = ctx.tw_ProgramGroups.Where(x => x.Abbreviation == TitleOrAbrev).Select(x => new ProgramGroup(x)).FirstOrDefault();
                    }
                    return program;
                }
            }
            #endregion Queries

            /// <summary>
            /// The program groups, by Order, holding an active program offered in a term covering
            /// the date (today, client time, when null): the groups school-day attendance is taken
            /// by on that day.
            /// </summary>
            public static List<ProgramGroup> GetForAttendanceOn(DateTime? Date)
            {
                var day = (Date ?? ClientSettingsHelper.ClientNow()).ToProperString();
                using (var ctx = NewDataContext)
                {
                    var programIDs = from tjp in ctx.tw_TermJoinPrograms
                                     join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                                     join p in ctx.tw_Programs on tjp.ProgramID equals p.ProgramID
                                     where p.Active && string.Compare(t.BeginDate, day) <= 0 && string.Compare(t.EndDate, day) >= 0
                                     select tjp.ProgramID;
                    return ctx.tw_ProgramGroups
                        .Where(pg => ctx.tw_ProgramGroupJoinPrograms.Any(j => j.ProgramGroupID == pg.ProgramGroupID && programIDs.Contains(j.ProgramID)))
                        .OrderBy(pg => pg.Order).ThenBy(pg => pg.Title)
                        .Select(pg => new ProgramGroup(pg)).ToList();
                }
            }

            /// <summary>
            /// Of those groups, the ones with a program the signed-in associate can take attendance
            /// for (Program.App.GetForAttendanceOnForLoggedInAssociate).
            /// </summary>
            public static List<ProgramGroup> GetForAttendanceOnForLoggedInAssociate(DateTime? Date)
            {
                return GetForAttendanceOn(Date)
                    .Where(pg => (Program.App.GetForAttendanceOnForLoggedInAssociate(pg.ProgramGroupID) ?? new List<Program>()).Count > 0)
                    .ToList();
            }
        }

        /// <summary>
        /// Functions that determine what should be filtered out.
        /// Note that objects cannot be filtered by dataclasses in this library (because the POCOs
        /// are parents).
        /// </summary>
        public class SystemFilters
        {
        }


        /// <summary>
        /// Handles the deletion of <see cref="ProgramGroup"/> objects.
        /// </summary>
        /// <remarks>To use this, set the CascadingDelete attribute of POCOs that are associated with
        /// this POCO.
        /// </remarks>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Checks to see whether the <see cref="ProgramGroup"/> object can be deleted. If not,
            /// it informs the user as well as why they cannot delete this item. If so, and the
            /// action would also delete other related objects, then it informs the user of what
            /// would be deleted, asking for confirmation on their part.
            /// </summary>
            /// <param name="to_delete">An instance of <see cref="ProgramGroup"/> to delete.</param>
            /// <param name="Confirmed">Whether the user has already seen the message and has
            /// confirmed that deletion should occur.</param>
            /// <param name="ctx"></param>
            /// <returns>Returns an object of type <see cref="ValidationResultCollection"/> containing
            /// validity, success, and instructions for user.</returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection returnValue = ValidationResultCollection.Success;
                // A null argument or any object that is not a ProgramGroup passes through as a
                // success without any check.
                ProgramGroup p = to_delete as ProgramGroup;
                if (p == null)
                    return returnValue;

                // Work done inside this read-committed scope, including the join deletions below,
                // is kept only if Complete is reached. If any course, template or join deletion
                // result fails, the scope is disposed without Complete and that work is rolled
                // back.
                using (TransactionScope terra = TransactionHelper.NewReadCommitted())
                {
                    string message = "";
                    PagedResult<Course.Full> courses = Course.App.GetByProgramGroupID(p.ProgramGroupID, null);
                    // TotalRecords is nullable, so a null count compares as false and does not
                    // block. For example, 3 linked courses produce one Exception result naming 3.
                    if (courses != null && courses.TotalRecords > 0)
                        returnValue += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses are using this Program Groups", courses.TotalRecords));
                    // Templates are checked even when courses already block, so the user sees both
                    // counts at once.
                    PagedResult<CourseTemplate.Full> coursetemplates = CourseTemplate.App.GetByProgramGroupID(p.ProgramGroupID, null);
                    if (coursetemplates != null && coursetemplates.TotalRecords > 0)
                        returnValue += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Course Templates are using this Program Groups", coursetemplates.TotalRecords));

                    int join_amount = 0;
                    var joins = ProgramGroupJoinProgram.App.GetByProgramGroupID(p.ProgramGroupID, null);
                    if (joins != null && joins.TotalRecords > 0)
                    {
                        // This is a two-pass protocol. The first call only counts the join rows
                        // and asks, and the second call with Confirmed set deletes them. Courses
                        // and course templates are never cascaded; they only block.
                        if (Confirmed)
                        {
                            // Each delete result is merged into returnValue, so one failing join
                            // deletion makes the whole delete unsuccessful.
                            foreach (var join in joins)
                                returnValue +=
                                    Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<
                                        ProgramGroupJoinProgram,
                                        Galsanex.Platform.Application.Data.tw_ProgramGroupJoinProgram,
                                        ProgramGroupJoinProgram.Full, Guid,
                                        ProgramGroupJoinProgram.App>.Delete(join.ProgramGroupJoinProgramID, true);
                        }
                        else
                        {
                            // Here TotalRecords is already known to be above zero, so the default
                            // of 0 is not reached.
                            join_amount = joins.TotalRecords.GetValueOrDefault();
                            if (join_amount > 0)
                                message += $"<b>{join_amount}</b> Program Group Join Programs will also be deleted.<br/>";
                        }
                    }

                    // The confirmation question is added only when something would be cascaded and
                    // nothing blocks. On the confirmed pass the message stays empty, so no
                    // question is asked again.
                    if (!string.IsNullOrEmpty(message) && returnValue.WasSuccessful)
                        returnValue.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmQuestion,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });

                    // This is the only place the scope is completed. A blocking Exception result
                    // anywhere above leaves the join deletions uncommitted.
                    if (returnValue.WasSuccessful)
                        terra.Complete();

                    return returnValue;
                }
            }
        }

        /// <summary>
        /// A special object used to create newly made objects of type <see cref="ProgramGroup"/>.
        /// </summary>
        [XmlType("ProgramGroupFull", Namespace = "https://www.jalmevo.com/schemas/ProgramGroupFull")]
        public class Full : ProgramGroup, IExtend<ProgramGroup, Full>
        {
            /// <summary>
            /// Creates an empty <see cref="ProgramGroup.Full"/> object.
            /// </summary>
            public Full() : base() { }

            /// <summary>
            /// Creates an instance of <see cref="ProgramGroup.Full"/> from the given object.
            /// </summary>
            /// <param name="obj"></param>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Creates an instance of <see cref="ProgramGroup.Full"/> from the given argument list.
            /// </summary>
            /// <param name="args"></param>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            public List<Term.Full> Terms { get; set; }
        }

        public class ProgramGroupPickList : PickList
        {
            /// <summary>
            /// key is not used, so every caller gets the same list of all groups.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();
                // The query is sorted by Title so that the in-memory sort below has a defined
                // order for ties.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> results = null;
                bool shouldPerformQuery = true;

                if (shouldPerformQuery)
                    results = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<
                        ProgramGroup, Galsanex.Platform.Application.Data.tw_ProgramGroup,
                        ProgramGroup.Full, ProgramGroup.App>.Search(modifier);

                // An empty or null result yields one placeholder item whose Value is null, never
                // an empty list.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem() {Text = "None to display", Value = null}
                    };
                }

                // Enumerable.OrderBy is stable, so groups with the same Order keep their Title
                // order. For example, (2,"B"), (1,"Z"), (1,"A") lists as A, Z, B.
                foreach (var row in results.OrderBy(x => x.Order))
                    ret.Add(new PickListItem(row.Title.ToString(), row.ProgramGroupID.ToString()));

                return ret;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ProgramGroup);
                }
                // Assignments are ignored, so the operating type always stays ProgramGroup.
                set
                {

                }
            }

            public override Type FinderType
            {
                get { return typeof(Views.ProgramGroupView); }
            }
        }
    }
}

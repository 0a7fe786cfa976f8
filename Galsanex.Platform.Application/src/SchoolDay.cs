using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq.SqlClient;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Transactions;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A SchoolDay forms an anchor record for all days that a school holds classes.  All Parents that hold classes (SuperTerms) ultimately
    /// are attached to SchoolDays for use when gathering Attendance for classes.  For a better understanding, not each SuperTerm 
    /// generates dates for all the individual SchoolDays between the SuperTerm BeginDate and EndDate.
    /// </summary>
    [SchoolDay.Validates()]
    [AttendanceTakenForTrait(typeof(Attendance.App), "GetAttendeesForSchoolDay")]
	[JoinTrait(typeof(tw_SchoolDay), typeof(SchoolDaysTrait))]
    [SchoolDay.CascadingDelete()]
    public partial class SchoolDay : GalsanexPlatformObject<SchoolDay, tw_SchoolDay>, IFilterable, ITitleExpression<tw_SchoolDay>
    {
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("School Day")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public System.Guid SchoolDayID { get; set; }
        [IsRequired()]
        [NiceName("Parent")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public System.Guid ParentID { get; set; }
        [IsRequired()]
        [NiceName("Type of Parent")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public int ParentSystemClassID { get; set; }
        [IsRequired()]
        [NiceName("Date")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
        [ManagedDate()]
        [Searchable()]
        public string Date { get; set; }
        [PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.Read)]
        [ForeignKey(typeof(SchoolDayType), "Title", "SchoolDayTypeTitle", "School Day Type")]
        [NewValue(NewValue.SpecialValue.Empty)]
        [IsRequired()]
        [NiceName("School Day Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public System.Guid SchoolDayTypeID { get; set; }
        [NiceName("Note")]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        public string Note { get; set; }
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public System.Guid? CreatedBy { get; set; }
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public System.Guid? ModifiedBy { get; set; }
        public SchoolDay()
        {
        }
        public SchoolDay(tw_SchoolDay obj) : 
                base(obj)
        {
        }
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // seeing connection reset-related exceptions on webfarm;
            // trying this increased CommandTimeout to see if that helps
            PlatformDataContext _ctx = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours.
            _ctx.CommandTimeout = 36000;
            return _ctx;
        }
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Each read builds a new context, so callers wrap it in using to dispose it.
                return (new SchoolDay().GetDataContext()) as PlatformDataContext;
            }
        }
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier _qm = new QueryModifier();
            _qm.FilterID = FilterIDOrFilterConditionID;
            using (PlatformDataContext _ctx = NewDataContext)
            {
                // form query where result set is not limited (passing null paging modifier to select_query)
                IQueryable<SchoolDay.Full> _q = SchoolDay.App.search_query(_ctx, _qm);

                // apply filter(s) to query
                int _result = _q.Apply(_ctx, _qm).Count();
                return _result;
            }
        }
        public override int GetSystemClassId()
        {
            return 105;
        }
        Expression<Func<tw_SchoolDay, string>> ITitleExpression<tw_SchoolDay>.GetTitleExpression(DataContext ctx)
        {
            // Date is already text, so the title is the stored date string.
            return s => s.Date.ToString();
        }
        /// <summary>
        /// Common.Lib.AppliationBase implementation
        /// Gets the Secuable Name to be used in SecurityRole.ApplySecurityFilters.
        /// If null/empty, name of object is used instead in SecurityRole.ApplySecurityFilters.
        /// Derived classes should override and return value if needing to be different.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return typeof(SchoolDay).Name;
            }
        }

        #region AppliationObject
        #region class App
        public partial class App : GalsanexCrudApplicationLogic<SchoolDay, tw_SchoolDay, Full, Guid, App>
        {
            /// <summary>
            /// Search method, returns the SchoolDays having the given SchoolDayTypeID.
            /// </summary>
            /// <param name="SchoolDayTypeID">SchoolDayType to filter by.</param>
            /// <returns>PagedResult<SchoolDay.Full></returns>
            public static PagedResult<SchoolDay.Full> GetBySchoolDayTypeID(Guid SchoolDayTypeID, QueryModifier modifier = null)
            {
                // get modifier and modify with FilterID
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the modifier passed in, so a caller that reuses it keeps
                // the filter.
                modifier.AddColumnFilter(new ColumnFilter("SchoolDayTypeID", "System.Guid", SchoolDayTypeID.ToString()));

                // return search
                return App.Search(modifier);
            }
            /// <summary>
            /// Returns a new SchoolDay object with fields
            /// </summary>
            /// <returns>SchoolDay</returns>
            public static SchoolDay NewWithSchoolDayTypeID(Guid SchoolDayTypeID)
            {
                var _new = App.New(new ParameterDictionary().AddTo("SchoolDayTypeID", SchoolDayTypeID));
                return _new;
            }
            public static SchoolDay New(Guid ParentID, int ParentSystemClassID)
            {
                // App.New supplies the default field values, and the parent is set after it so the
                // defaults do not overwrite it.
                var _new = App.New();
                _new.ParentID = ParentID;
                _new.ParentSystemClassID = ParentSystemClassID;
                return _new;
            }
            /// <summary>
            /// Search method, returns PagedResult<SchoolDay.Full>.
            /// Uses default instance of QueryModifier if did not pass in.
            /// </summary>
            /// <returns>PagedResult<SchoolDay.Full></returns>
            public static PagedResult<SchoolDay.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                // get modifier and modify with FilterID
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

                // return search
                return App.Search(modifier);
            }
            public static ValidationResultCollection AddTo(Guid SchoolDayID, Guid ParentID, int ParentSystemClassID)
            {
                bool _exists = false;
                var list = GetByParentID(ParentID, null);
                // Only days already under this parent are checked by ID. A match returns success
                // with no write, so repeated calls add the day once.
                if (list != null && list.TotalRecords > 0) foreach (var _sd in list) if (_sd.SchoolDayID == SchoolDayID) { _exists = true; break; }
                if (!_exists)
                {
                    var new_join = SchoolDay.App.New(ParentID, ParentSystemClassID);
                    new_join.SchoolDayID = SchoolDayID;
                    return App.Update(new_join);
                }
                return ValidationResultCollection.Success;
            }
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // All deletes share one read-committed transaction. The first failure stops the
                // loop and leaves the scope incomplete, so deletes already made are rolled back.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // vars
                    var _result = ValidationResultCollection.Success;
                    var _list = GetByParentID(ParentID, null);

                    // loop
                    if (_list != null) foreach (var _x in _list)
                        {
                            var _r = App.Delete(_x, true);
                            _result += _r;
                            if (!_r.WasSuccessful)
                            {
                                break;
                            }
                        }

                    if (_result.WasSuccessful) scope.Complete();
                    return _result;
                }

            }
            public static ValidationResultCollection Update(Composite comp)
            {
                var _result = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    _result += App.Update(comp.Target);
                    // The join is saved only after the target succeeds, and the scope completes
                    // only if both did, so neither is kept alone.
                    if (_result.WasSuccessful)
                    {
                        _result += App.Update(comp.Join);
                    }
                    if (_result.WasSuccessful) scope.Complete();
                }
                return _result;
            }

            /// <summary>
            /// Search method, returns PagedResult<SchoolDay.Composite>.
            /// Uses default instance of QueryModifier if did not pass in.
            /// </summary>
            /// <returns>PagedResult<SchoolDay.Composite></returns>
            public static PagedResult<SchoolDay.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // per #1304 - quick attendance - do NOT order by on SchoolDay Search
                    // level due to the joins below.  We'll passing along the modifier to
                    // last query being done below which will include ordering as normal..
                    var _q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    // Apply adds the modifier's filters, ordering and paging at this last step.
                    var _result = _q.Apply(ctx, modifier);
                    return _result;
                }
            }
            public static IQueryable<SchoolDay.Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                var _join = search_query(ctx, modifier);
                var _target = search_query(ctx, modifier);
                // The search is joined to itself on SchoolDayID. Every field comes from the first
                // side and only ParentTitle comes from the second.
                return _join.Join(_target, 
                    obj => obj.SchoolDayID, 
                    t => t.SchoolDayID,
                    (obj, t) => new SchoolDay.Composite
                    {
                        SchoolDayID = obj.SchoolDayID,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        Date = obj.Date,
                        SchoolDayTypeID = obj.SchoolDayTypeID,
                        Note = obj.Note,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,
                        SchoolDayTypeTitle = obj.SchoolDayTypeTitle,
                        ParentTitle = t.ParentTitle
                    });
            }
            public static SchoolDay.Composite Get(Guid SchoolDayID, Guid ParentID)
            {
                QueryModifier _qm = new QueryModifier();
                _qm.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                _qm.AddColumnFilter(new ColumnFilter("SchoolDayID", "System.Guid", SchoolDayID.ToString()));
                using (var ctx = NewDataContext)
                {
                    // Both column filters apply, and the result is null when no day matches.
                    var _q = search_query_composite(ctx, _qm).Select(s => s);
                    var _result = _q.Apply(ctx, _qm);
                    return (from x in _result select x).FirstOrDefault();
                }
            }

            public static SchoolDay.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = New();
                var join = New(ParentID, ParentSystemClassID);
                // Target and join share one SchoolDayID. Only the join carries the parent, which
                // is how the composite ties the day to its parent.
                join.SchoolDayID = target.SchoolDayID;
                var composite = new SchoolDay.Composite(target, join);
                return composite;
            }

            public static SchoolDay.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var comp = NewComposite(ParentID, ParentSystemClassID);
                var _expands = TraitAttribute.CreateOn<ExpandsTrait, SchoolDay>(comp.Target);
                // Expand fills composite fields from From only when SchoolDay carries an
                // ExpandsTrait.
                if (_expands != null) comp.ApplyDictionary(_expands.Expand(From));
                return comp;
            }

            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                // Target and join are saved in one read-committed transaction, which completes
                // only if both succeed.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // do target
                    var _target = new SchoolDay();
                    _target.CopyProperties(obj);
                    var _join = new SchoolDay();
                    _join.CopyProperties(obj);
                    var _result = ValidationResultCollection.Success;
                    try
                    {
                        _result += App.Update(_target);
                    }
                    catch (FoundSimilar e)
                    {
                        // FoundSimilar means a matching target already exists. The join is pointed
                        // at that record's SchoolDayID instead, and since the result stays
                        // successful the join is still saved.
                        _join.SchoolDayID = e.SimilarObject.GetValue<Guid>("SchoolDayID");
                    }
                    if (_result.WasSuccessful) _result += App.Update(_join);
                    if (_result.WasSuccessful) scope.Complete();
                    return _result;
                }
            }
            /// <summary>
            /// Gets additional selections that other objects may need.  For
            /// example -- SchoolDays are used in searches for AttendanceTakenFor,
            /// which also has the SchoolDayTypeID being passed also.  AttendanceTakenFor
            /// needs to know if a SchoolDayType is supports Attendance or not.  By the
            /// way, this is only for joining searches for this entity and NOT for
            /// simply searching for objects of the same type.  The format of the
            /// dictionary should have key = front facing name of the additional (what
            /// you want to call the attribute being selected by the ...tw_Entity selection)
            /// and the value should be the lamdba expression which selects the attribute
            /// from the context's current tw_Entity record being queried.
            /// </summary>
            /// <param name="Context">Instance of DataContext being used to execute selection</param>
            /// <returns>Dictionary object</returns>
            public override Dictionary<string, Expression<Func<tw_SchoolDay, object>>> AdditionalSelections(DataContext Context)
            {
                var _result = new Dictionary<string, Expression<Func<tw_SchoolDay, object>>>();
                // These selections serve searches that join to SchoolDay. The keys share names
                // with properties on Full.
                _result.Add("TakeDailyAttendance", x => x.tw_SchoolDayType.TakeDailyAttendance);
                _result.Add("TakeClassAttendance", x => x.tw_SchoolDayType.TakeClassAttendance);
                _result.Add("SearchDate", x => x.Date);
                _result.Add("DayOff", x => x.tw_SchoolDayType.DayOff);
                return _result;
            }

            /// <summary>
            /// The school days (of any parent) on this date.
            /// </summary>
            public static PagedResult<SchoolDay.Full> GetByDate(DateTime Day)
            {
                QueryModifier _qm = new QueryModifier();
                _qm.AddColumnFilter(new ColumnFilter("Date", "System.String", Day.ToProperString()));
                return Search(_qm);
            }

            /// <summary>
            /// The first school day on or after Day whose type is not a day off, or null.
            /// </summary>
            public static SchoolDay GetNextWorkDay(DateTime Day)
            {
                var _from = Day.ToProperString();
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_SchoolDays
                        .Where(d => string.Compare(d.Date, _from) >= 0 && !d.tw_SchoolDayType.DayOff)
                        .OrderBy(d => d.Date)
                        .Select(d => new SchoolDay(d))
                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// The current term's school day on the given date (today when null), or null: school days
            /// are kept under the term's academic year (ReconcileDaysFor, Attendance.App).
            /// </summary>
            public static SchoolDay.Full TodayForTerm(DateTime? Day)
            {
                var term = Term.App.GetCurrentTermWithException();
                return Get(term.SuperTermID.GetValueOrDefault(), new SuperTerm().GetSystemClassId(), (Day ?? Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNow()).Date);
            }

            public static SchoolDay.Full Get(Guid ParentID, int ParentSystemClassID, DateTime Day)
            {
                QueryModifier _qm = new QueryModifier();
                _qm.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                _qm.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                // The date filter compares text, so Day must render through ToProperString in the
                // stored format. Null is returned when nothing matches.
                _qm.AddColumnFilter(new ColumnFilter("Date", "System.String", Day.ToProperString()));
                var _search = Search(_qm);
                if (_search != null && _search.TotalRecords > 0) return _search.PagedData.FirstOrDefault();
                return null;
            }

            /// <summary>
            /// Gets a formatted (HTML) string that presents the status of School Days for a given Academic Year
            /// </summary>
            /// <param name="SuperTermID">SuperTerm to be examined</param>
            /// <returns></returns>
            public static string GetDisplayStatusForSuperTerm(Guid SuperTermID, out bool ShowGenerateMissing)
            {
                StringBuilder _sb = new StringBuilder();
                // The button flag stays false unless a case below suggests generating the missing
                // days.
                ShowGenerateMissing = false;
                // we need to check teh validity of the Begin and End dates as related to the existing School Days
                var st = SuperTerm.App.Get(SuperTermID);
                if (st == null)
                {
                    _sb.Append("The Academic School Year indicated did not exist.");
                }
                else
                {
                    // get dates
                    var b = st.BeginDate.ToDateTimeNullable();
                    var e = st.EndDate.ToDateTimeNullable();
                    // Without both dates no comparison is made, and only this message is returned.
                    if (!b.HasValue || !e.HasValue)
                    {
                        _sb.Append("Academic Year dates are incomplete.");
                    }
                    else
                    {
                        // because we don't want to commit to existing School Days, using the query below.
                        // Doing so ensures a new context, collecting view information after having committed changes, until the
                        // changes as not seen
                        // So, as a work-around, we'll get objects from the query below and NOT use it to commit changes
                        var _list = SchoolDay.App.GetByParentID(SuperTermID, null).PagedData;
                        // TotalDays counts the gap between the dates, not the days in it. A year
                        // from day 1 to day 30 gives 29, so 29 or more records pass this check,
                        // and only fewer records show the missing-days message.
                        var diff = (e.Value - b.Value).TotalDays;
                        if (_list == null
                            || _list.Count == 0
                            || ((diff > _list.Count)))
                        {
                            _sb.Append("<p><span class=\"tw-strikeout\"></span> Some School Days have not been generated." +
                                "<p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  " +
                                "If your Academic Year Begin and End dates are correct, click the <strong>Generate Missing School Days</strong> " +
                                "button to fill in the missing days.  If Begin and/or End Date are incorrect click the " +
                                "<strong>Change Dates</strong> button above to adjust the dates.</p>");
                            ShowGenerateMissing = true;
                        }
                        else
                        {
                            // Only days whose type takes daily attendance count as first and last
                            // school days. Ordering is on the Date string, so it follows the
                            // calendar only as far as that text format sorts that way.
                            SchoolDay.Full f = _list.OrderBy(x => x.Date).Where(x => x.TakeDailyAttendance).FirstOrDefault();
                            SchoolDay.Full l = _list.OrderBy(x => x.Date).Where(x => x.TakeDailyAttendance).LastOrDefault();
                            if (f == null || l == null) return _sb.Append("<p><span class=\"tw-strikeout\"></span> No School Days take daily attendance.</p>").ToString();
                            // generate first day messaging
                            var _result = String.Compare(f.Date, b.Value.ToProperString());
                            if (_result == 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-ok-check\"></span> First School Day is on <span class=\"green\">{0:d}</span></p>", b.Value);
                            }
                            else if (_result < 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-strikeout\"></span> First School Day is on <strong class=\"red\">{0:d}</strong> but the Academic Year doesn't start until <strong class=\"red\">{1:d}</strong></p>" +
                                    "<p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  " +
                                    "If your Academic Year Begin and End dates are correct, use the <strong>School Days</strong> tab below to remove the extra School Days.  If Begin and/or End Date are incorrect click the " +
                                    "<strong>Change Dates</strong> button above to adjust the dates.</p>", f.Date.ToDateTime(), b.Value);
                            }
                            else if (_result > 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-strikeout\"></span> The Academic Year begins on <strong class=\"red\">{0:d}</strong> but the first School Day does not occur until <strong class=\"red\">{1:d}</strong></p>" +
                                    "<p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  " +
                                    "If your Academic Year Begin and End dates are correct, click the <strong>Generate Missing School Days</strong> button to fill in the " +
                                    "missing days.  If Begin and/or End Date are incorrect click the <strong>Change Dates</strong> button above to adjust the dates.</p>", b.Value, f.Date.ToDateTime());
                                ShowGenerateMissing = true;
                            }
                            // generate last day messaging
                            _result = String.Compare(l.Date, e.Value.ToProperString());
                            if (_result == 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-ok-check\"></span> Last School Day is on <span class=\"green\">{0:d}</span></p>", e.Value);
                            }
                            else if (_result > 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-strikeout\"></span> Last School Day is on <strong class=\"red\">{0:d}</strong> but the Academic Year ends before it on <strong class=\"red\">{1:d}</strong></p>" +
                                    "<p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  " +
                                    "If your Academic Year end and End dates are correct, use the <strong>School Days</strong> tab below to " +
                                    "remove the extra School Days.  If Begin and/or End Date are incorrect click the <strong>Change Dates</strong> button above to adjust the dates.</p>",
                                    l.Date.ToDateTime(), e.Value);
                            }
                            else if (_result < 0)
                            {
                                _sb.AppendFormat("<p><span class=\"tw-strikeout\"></span> The Academic Year ends on <strong class=\"red\">{0:d}</strong> but the last School Day is before it on <strong class=\"red\">{1:d}</strong></p>" +
                                    "<p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  " +
                                    "If your Academic Year end and End dates are correct, click the <strong>Generate Missing School Days</strong> button to fill in the " +
                                    "missing days.  If Begin and/or End Date are incorrect click the <strong>Change Dates</strong> button above to adjust the dates.</p>",
                                    e.Value, l.Date.ToDateTime());
                                ShowGenerateMissing = true;
                            }
                        }
                    }
                }
                return _sb.ToString();
            }

            /// <summary>
            /// Gets SchoolDay records with relevant status based on a SuperTerm instance.  This method can be used for generating UI to
            /// convey School Day information for a given Academic Year.
            /// </summary>
            /// <param name="SuperTermID"></param>
            /// <returns></returns>
            public static List<SchoolDay.Full> GetStatusesForSuperTerm(Guid SuperTermID)
            {
                // below query avoid using derived query/method in order to be apart of greater
                // linq to sql compilation
                using (var ctx = NewDataContext)
                {
                    // The query and the attendance counts run as one SQL statement, and ToList
                    // runs it before the context is disposed.
                    var _q = search_query(ctx, null).Where(sd => sd.ParentID == SuperTermID).OrderBy(sd => sd.Date);
                    // issue where alias names were not working on multiple join on single table
                    // issue documented https://stackoverflow.com/questions/12115763/incorrect-correlation-error
                    // generated query shows that tw_Attendance's alias didn't get set in Subquery, causing
                    // the aliases to be incorrect; this github suggests labmdas issues and to convert to lambda
                    // https://github.com/dotnet/efcore/issues/6540
                    var _q3 = from sd in _q
                              select new SchoolDay.Full(sd)
                              {
                                  // AttendanceCount counts the attendance rows whose ParentID is
                                  // this day, computed in the database for each day.
                                  ParentID = sd.ParentID,
                                  AttendanceCount = ctx.tw_Attendances.Where(x => x.ParentID == sd.SchoolDayID).Count()
                              };
                    return _q3.ToList();
                }
            }

            /// <summary>
            /// Reconciles the SchoolDays table to ensure that it contains records between the beginning and end dates passed into the method.  
            /// If the days already exist, no action is taken.  Otherwise inserts are performed for every day matching the conditions in the signature
            /// of the method.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <returns></returns>
            public static ValidationResultCollection ReconcileDaysFor(Guid ParentID, int ParentSystemClassID)
            {
                // Appending pooling=false makes this context open its own connection outside the
                // ADO.NET pool, and disposing the context closes that connection.
                string _cstr = new SchoolDay().GetConnectionString();
                _cstr += ";pooling=false;";
                using (var ctx = new PlatformDataContext(_cstr))
                {
                    // Get valid dates
                    var _result = ValidationResultCollection.Success;
                    DateTime? BeginDate = null;
                    DateTime? EndDate = null;
                    DateTime? WorkBeginDate = null;
                    DateTime? WorkEndDate = null;
                    var _parent = SystemClass.App.GetParent(ParentID, ParentSystemClassID);
                    if (_parent is SuperTerm)
                    {
                        var t = _parent as SuperTerm;
                        // Convert.ToDateTime throws on text it cannot parse and gives
                        // DateTime.MinValue for a null string. Parents other than SuperTerm leave
                        // every date null, which ends in the exception below.
                        BeginDate = Convert.ToDateTime(t.BeginDate);
                        EndDate = Convert.ToDateTime(t.EndDate);
                        WorkBeginDate = t.WorkBeginDate.ToDateTimeNullable();
                        WorkEndDate = t.WorkEndDate.ToDateTimeNullable();
                    }
                    // Work dates fall back to the academic dates, so the range below never reads a
                    // missing value. Only the begin and end dates must be present, or the
                    // exceptions below stop the run.
                    WorkBeginDate = WorkBeginDate ?? BeginDate;
                    WorkEndDate = WorkEndDate ?? EndDate;
                    if (!BeginDate.HasValue) throw new Exception("A StartDate was unable to be derived in Reconcile!");
                    if (!EndDate.HasValue) throw new Exception("An EndDtae was unable to be derived in Reconcile!");

                    // ensure a good date validation
                    DateTime _beginDate =
                        WorkBeginDate.Value < BeginDate.Value ? WorkBeginDate.Value.MakeStartDate() : BeginDate.Value.MakeStartDate();
                    DateTime _endDate =
                        WorkEndDate.Value > EndDate.Value ? WorkEndDate.Value.MakeStartDate() : EndDate.Value.MakeStartDate();
                    if (_endDate < _beginDate) throw new Exception("End date cannot be BEFORE the Start date.");

                    // gather day types
                    var _holidayDayType = SchoolDayType.App.GetOrCreateHolidayType();
                    var _weekendDayType = SchoolDayType.App.GetOrCreateWeekendType();
                    var _regularDayType = SchoolDayType.App.GetOrCreateRegularType();
                    var _nonSchoolDay = SchoolDayType.App.GetOrCreateNonSchoolDayWorkDayType();

                    // gather items to define default object
                    var _defaultSchoolDay = SchoolDay.App.New();

                    // see if the days exist
                    var _allexisting = SchoolDay.App.GetByParentID(ParentID, null);
                    int _deletefailedcount = 0;
                    if (_allexisting != null)
                    {
                        // Existing days outside the range are deleted one by one. A failed delete,
                        // such as one refused because attendance is attached, is counted rather
                        // than stopping the run, and that day stays in place.
                        foreach (SchoolDay _sd in _allexisting)
                        {
                            DateTime _date = _sd.Date.ToDateTime();
                            if (_date < _beginDate || _date > _endDate)
                            {
                                // date outside range, delete
                                var _del_result = SchoolDay.App.Delete(_sd.SchoolDayID, true);
                                if (!_del_result.WasSuccessful) _deletefailedcount++;
                                continue;
                            }
                        }

                        // gather all holidays between Begin and End Dates
                        // NOTE - this is naive of not display holidays that aren't associated w/ Regular School Days --
                        // such as holidays where Saturday/Sunday that the holiday falls on.  The problem with this logic
                        // is that some Clients do not want "virtual" holidaya reflect -- they only want them to render when
                        // a stiudent would've been scheduled normally on a that school day.  And, yes, this can be a linq
                        // query that does all of this in one request.  But with the nuance above wholestated, the loop
                        // below is concrete
                        var _allHolidays = HolidayList.App.Search(null);
                        var _daycount = (_endDate - _beginDate).TotalDays;
                        // The loop bound is inclusive, so both ends of the range get a day. A
                        // range from day 10 to day 12 gives a span of 2 and passes i = 0, 1 and 2,
                        // which is three days in all.
                        for (int i = 0; i <= _daycount; i++)
                        {
                            DateTime _day = _beginDate.AddDays(i);
                            // form day string
                            var __use_day_string = _day.ToProperString();
                            // Existing days are matched by their Date string and left untouched,
                            // type and note included. Only dates with no day get a new record.
                            // Days just deleted lie outside the range, so they never match here.
                            SchoolDay _className = _allexisting.Where(x => x.Date == __use_day_string).FirstOrDefault();
                            if (_className == null)
                            {
                                _className = new SchoolDay();
                                // A new day starts as a copy of the default object and then gets
                                // its own ID. If no rule below sets a type, it keeps the default
                                // SchoolDayTypeID.
                                _className.CopyProperties(_defaultSchoolDay);
                                _className.SchoolDayID = Guid.NewGuid();
                                _className.Date = _day.ToProperString();
                                _className.ParentID = ParentID;
                                _className.ParentSystemClassID = ParentSystemClassID;
                                _className.Note = "";

                                // A holiday wins over the weekend and weekday rules. The day takes
                                // the holiday's type, and the holiday's title becomes the note.
                                var _holidayResult = _allHolidays.Where(x => x.Date == __use_day_string).FirstOrDefault();
                                if (_holidayResult != null)
                                {
                                    _className.SchoolDayTypeID = _holidayResult.SchoolDayTypeID;
                                    _className.Note = _holidayResult.Title;
                                }
                                else
                                {
                                    if (_day.DayOfWeek == DayOfWeek.Saturday || _day.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        _className.SchoolDayTypeID = _weekendDayType.SchoolDayTypeID;
                                    }
                                    else
                                    {
                                        // A weekday inside the academic dates is a regular day.
                                        // Outside them it is a non-school work day only when the
                                        // matching work date differs from the academic one.
                                        // Otherwise it keeps the default type.
                                        if (_day >= BeginDate.Value && _day <= EndDate.Value)
                                        {
                                            _className.SchoolDayTypeID = _regularDayType.SchoolDayTypeID;
                                        }
                                        else if ((_day < BeginDate && WorkBeginDate.HasValue && WorkBeginDate.Value != BeginDate.Value) ||
                                            (_day > EndDate && WorkEndDate.HasValue && WorkEndDate.Value != EndDate.Value))
                                        {
                                            _className.SchoolDayTypeID = _nonSchoolDay.SchoolDayTypeID;
                                        }
                                    }
                                }

                                // update
                                if ((_result += SchoolDay.App.Update(_className)).WasSuccessful == false)
                                {
                                    // failure, bail loop
                                    break;
                                }
                            }
                        }
                        // Failed deletes never make the result unsuccessful. They only add a
                        // message, and only when every insert succeeded.
                        if (_result.WasSuccessful)
                        {
                            if (_deletefailedcount > 0)
                                _result.Message = string.Format("School Days were reconciled, but {0} existing School Days fell outside the date range and COULD NOT be deleted.  Most likely because they have attendance tied to them.", _deletefailedcount);
                        }
                    }
                    return _result;
                }
            }

            public static List<AttendanceTakenForTrait.Attendee> GetAttendees(DateTime Day)
            {
                // create qm to restrict results
                QueryModifier _qm = new QueryModifier();
                _qm.AddColumnFilter(new ColumnFilter("AttendedOn", "System.DateTime", Day.ToShortDateString()));

                // peform search
                var _search = Search(_qm);
                return null;
            }
        }
        #endregion
        public class SystemFilters
        {

        }
        #region class Composite
        /// <summary>
        /// Attempts to represent the SchoolDay within Application that it belongs to.
        /// </summary>
        [System.Xml.Serialization.XmlType("SchoolDayComposite", Namespace = "https://www.jalmevo.example/schemas/SchoolDayComposite")]
        public class Composite : SchoolDay.Full, IComposite<SchoolDay, SchoolDay>
        {
            public Composite()
                : base()
            {
            }
            public Composite(tw_SchoolDay obj, tw_SchoolDay join)
                : base()
            {
                // Apply fills the flattened fields from both records, while Target and Join keep
                // them as separate objects for saving.
                ApplicationCommon.Apply(this, obj, join);
                this.Target = new SchoolDay(obj);
                this.Join = new SchoolDay(join);
            }
            public Composite(SchoolDay obj, SchoolDay join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }
            public SchoolDay Target { get; set; }
            public SchoolDay Join { get; set; }
            public string SchoolDayTypeTitle { get; set; }
        }
        #endregion
        #region class Validates
        /// <summary>
        /// Validates for the following:
        /// 
        /// - School Day Type changes on days that already have attendance
        /// </summary>
        public class Validates : Common.Lib.Application.Validates
        {
            /// <summary>
            /// Performs validation against SchoolDay.
            /// </summary>
            /// <returns>ValidationResultCollection</returns>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection _result = ValidationResultCollection.Success;
                // get the object being validated
                var _item = (this.This as SchoolDay);

                // see if holiday exists with date supplied
                // new SchoolDays need their Type set correctly
                // edited SchoolDays can change their types, requiring no Attendance records attached
                var _test_type = SchoolDayType.App.Get(_item.SchoolDayTypeID);
                if (_test_type != null)
                {
                    // The check runs only when the chosen type does not take daily attendance. A
                    // change to a type that takes attendance is never refused here, and an unknown
                    // type ID passes.
                    if (!_test_type.TakeDailyAttendance)
                    {
                        // Only existence matters, so the attendance search asks for a page of one
                        // record.
                        QueryModifier qm = new QueryModifier() { Paging = new PageBy() { Start = 0, Limit = 1 } };
                        var _children = Attendance.App.GetByParentID(_item.SchoolDayID, qm);
                        if (_children != null && _children.Count > 0)
                        {
                            // The current type title comes from the first day that GetByDate finds
                            // for that date. 'Unknown' is shown when none is found.
                            var _ctypes = SchoolDay.App.GetByDate(_item.Date.ToDateTime()).FirstOrDefault();
                            var _ctitle = _ctypes != null ? SchoolDayType.App.Get(_ctypes.SchoolDayTypeID).Title : "Unknown";
                            string _new_msg = String.Format("Unable to change the School Day Type for {0} from '{1}' (its current type) to '{2}'.  The type '{2}' is set to 'Do Not Take Attendance' but the school day {0} already has attendance records attached.  If you still want to change the type despite this, clear out all Attendance records for {1} first and then try again.", _item.Date, _ctitle, _test_type.Title);
                            // The error is attached to SchoolDayTypeID and returned at once, so
                            // the save does not go ahead.
                            _result.AddResult("SchoolDayTypeID", _new_msg);
                            return _result;
                        }
                    }
                }
                // return
                return _result;
            }
        }
        #endregion
        #region class CascadingDelete

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var _result = ValidationResultCollection.Success;
                var _item = to_delete as SchoolDay;
                // Anything that is not a SchoolDay is let through with a successful result.
                if (_item == null) return _result;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string _msg = "";
                    // get counts of child objects
                    int _children_count = 0;
                    var _attendances = Attendance.App.GetByParentID(_item.SchoolDayID, null);
                    // Any attendance tied to the day blocks the delete with an exception result
                    // that names the count.
                    if (_attendances != null && _attendances.TotalRecords > 0)
                    {
                        _children_count = _attendances.TotalRecords ?? 0;
                        if (_children_count > 0)
                            _result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Attendance Records are tied to the School Day.", _attendances.TotalRecords));
                    }
                    if (!String.IsNullOrEmpty(_msg) && _result.WasSuccessful)
                        _result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Informational, Message = "Are you sure you want to delete this record?<br/><br/>" + _msg });
                    if (_result.WasSuccessful) scope.Complete();
                    return _result;
                }
            }
        }
        #endregion
        #region class Full

        [System.Xml.Serialization.XmlType("SchoolDayFull", Namespace = "https://www.jalmevo.example/schemas/SchoolDayFull")]
        public class Full : SchoolDay, IExtend<SchoolDay, Full>
        {
            public Full() : base() { }
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            [DataField()]
            [NiceName("School Day Type")]
            public string SchoolDayTypeTitle { get; set; }

            [DataField()]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            public bool TakeDailyAttendance { get; set; }
            public bool TakeClassAttendance { get; set; }
            public int AttendanceCount { get; set; }
            public string SearchDate { get; set; }
            public bool DayOff { get; set; }
        }
        #endregion
        #region class DescriptorsPickList
        public class SchoolDayPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> list = new List<PickListItem>();

                var qm = QueryModifier.EnsureDefaultSorting(null, "Note");

                PagedResult<SchoolDay.Full> items = null;
                bool shouldDo = true;

                // A key that is not a ParameterDictionary gives an empty one. No filter is then
                // added, and every day is listed, sorted by Note.
                ParameterDictionary d = key as ParameterDictionary ?? new ParameterDictionary();
                if (d != null)
                {
                    // SchoolDay
                    if (d != null && d.ContainsKey("SchoolDayID"))
                    {
                        object o = d["SchoolDayID"];
                        if (o != null) qm.AddSearch("SchoolDayID", o.ToString());
                    }
                }
                if (shouldDo) items = SchoolDay.App.Search(qm);
                // An empty search yields a single placeholder item with a null value.
                if (items == null || items.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };
                foreach (var x in items) list.Add(new PickListItem(Convert.ToString(x.Note), Convert.ToString(x.SchoolDayID)));

                return list;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(SchoolDay);
                }
                set
                {
                }
            }
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.SchoolDayView);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The date a school-day list opens at; the academic year's form maps its BeginDate here.
        /// </summary>
        public string StartDate { get; set; }
    }
}

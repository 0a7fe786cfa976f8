/*
 * Represents and manages the link between a term and a program: one row per pairing, with optional
 * attendance hours stored as a serialized string. Attributes on each property drive key
 * generation, defaults, pick lists, display and sorting. The nested App class reads joins through
 * a fresh PlatformDataContext per call, creates missing pairings one by one, and writes attendance
 * hours inside a transaction. The Full projection adds program, term and super term columns that
 * App fills through AdditionalSelections. CascadingDelete is consulted before a join is removed,
 * and the pick list lists joins, optionally limited to one term.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using System.Data.Linq;
using Term = Galsanex.Platform.Application.Term;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Program = Galsanex.Platform.Application.Program;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("TermJoinProgramID", "TermID", "ProgramID")]
    [TermJoinProgram.CascadingDelete]
    public partial class TermJoinProgram : GalsanexPlatformObject<TermJoinProgram, tw_TermJoinProgram>, 
        ITitleExpression<tw_TermJoinProgram>
    {
        /// <summary>
        /// Primary key, filled with a new Guid when a record is created through the NewValue
        /// default, and hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [IsRequired]

        [NewValue(NewValue.SpecialValue.NewGuid)]
        [NiceName("Term Join Program")]
        [Sortable]
        public Guid TermJoinProgramID
        {
            get;
            set;
        }      
            
        /// <summary>
        /// Foreign key to Term, shown as the term's Title under the TermTitle column and chosen
        /// through the term pick list in combo mode.
        /// </summary>
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(Galsanex.Platform.Application.Term), "Title", "TermTitle", "Term")]
        [IsRequired]   

        [NiceName("Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid TermID
        {
            get;
            set;
        }
            
        /// <summary>
        /// Foreign key to Program, shown as the program's Title under the ProgramTitle column;
        /// NewWithProgramID and NewWithTermID preset one side of the pair.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(Galsanex.Platform.Application.Program), "Title", "ProgramTitle", "Program")]
        [IsRequired]   

        [NiceName("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ProgramID
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to the current time on creation and is disabled, so users do not edit it.
        /// </summary>
        [NewValue(NewValue.SpecialValue.Now)]
        [IsRequired]     
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Created")]
        public DateTime Created
        {
            get;
            set;
        }
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Created By")]
        public Guid? CreatedBy
        {
            get;
            set;
        }
            /// <summary>
            /// Like Created, it defaults to the current time when a record is made.
            /// </summary>
            [NewValue(NewValue.SpecialValue.Now)]
            [IsRequired]     
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
            [Disabled]
            [DoNotEncode]
            [DataField]      
            [Sortable]
            [NiceName("Modified")]
        public DateTime Modified
        {
            get;
            set;
        }
            [Disabled]
            [DoNotEncode]
            [DataField]      
            [Sortable]
            [NiceName("Modified By")]
        public Guid? ModifiedBy
        {
            get;
            set;
        }
            /// <summary>
            /// New joins default to Optional = true unless the caller sets it.
            /// </summary>
            [NewValue(true)]
            [IsRequired]     
            [BoolDisplay("Yes","No", "unknown")]
            [DoNotEncode]
            [DataField]      
            [Sortable]
            [NiceName("Optional")]
        public bool Optional
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the JSON of an AttendanceHoursShape written by SetAttendanceHours;
        /// GetProgramsByTermWithAttendanceHours parses it back through the AttendanceHoursShape
        /// constructor. New records start with an empty string.
        /// </summary>
        [NewValue("")]        
        [Searchable]
        [IsTextArea]
        [DoNotEncode]
        [DataField]               
        [NiceName("Attendance Hours")]
        public string AttendanceHours
        {
            get;
            set;
        }
        
        public TermJoinProgram()
        {
        }

        /// <summary>
        /// Builds the business object from a raw tw_TermJoinProgram row, as the queries in App do.
        /// </summary>
        public TermJoinProgram(tw_TermJoinProgram obj) : base(obj)
        { 
        }
        
        /// <summary>
        /// returns a PlatformDataContext
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours. Each
            // call returns a new context that the caller must dispose.
            return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Creates a throwaway instance only to reach GetConnectionString, so every read of this
        /// property yields a separate context; App wraps each use in a using block.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext => new TermJoinProgram().GetDataContext() as Data.PlatformDataContext;

        public Expression<Func<tw_TermJoinProgram, string>> GetTitleExpression(DataContext ctx)
        {
            // Builds the title in SQL as program title followed by the term code in brackets, e.g.
            // "Biology (T1)". MakeTitle and the pick list use the term title instead of the code.
            return x => x.tw_Program.Title + " (" + x.tw_Term.Code + ")";
        }

        public override int GetSystemClassId()
        {
            return 104;
        }

        public override String SecurableName
        {
            get
            {
                return "TermJoinProgram";
            }
        }

        #region Child classes

        /// <summary>
        /// Pairs a program with its join row: Target keeps the program and Join keeps the join,
        /// while the flat properties below carry program columns next to the inherited join fields.
        /// </summary>
        public class Composite : TermJoinProgram, IComposite<Program,TermJoinProgram>
        {
            /// <summary>
            /// Wraps both raw rows in new business objects; the second constructor stores the
            /// objects it is given as they are.
            /// </summary>
            public Composite(tw_Program obj, tw_TermJoinProgram join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = new Program(obj);
                this.Join = new TermJoinProgram(join);
            }

            public Composite(Program obj, TermJoinProgram join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            public Program Target { get; set; }
            public TermJoinProgram Join { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public string Abbreviation { get; set; }
            public Guid? DefaultDegreeTypeID { get; set; }
            public Guid? DefaultCreditTypeID { get; set; }
            public Guid? ParentProgramID { get; set; }
            public int Order { get; set; }
            public Guid? UpgradeProgramID { get; set; }
        }

        /// <summary>
        /// CRUD logic for joins; queries return Full rows, so the extra columns from
        /// AdditionalSelections come back with each result.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<TermJoinProgram,
                                                    tw_TermJoinProgram,
                                                    TermJoinProgram.Full,
                                                    Guid,
                                                    TermJoinProgram.App>
        {
            /// <summary>
            /// Returns all TermJoinPrograms that the specified person is not already joined to.
            /// </summary>
            /// <param name="PersonID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<TermJoinProgram.Full> GetNotInPerson(Guid PersonID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // Person join rows are read from the same context, so the exclusion below is
                    // composed into one query rather than loaded first.
                    var table = TermJoinProgramJoinPerson.App.table(ctx);
                    var q = search_query(ctx, modifier);
                    // Keeps only joins whose ID is not among the TermJoinProgramIDs already linked
                    // to this person; modifier sorting and paging are applied afterwards by Apply.
                    q = q.Where(a => !table.Where(b => b.PersonID == PersonID).Select(b => b.TermJoinProgramID).Contains(a.TermJoinProgramID));
                    return q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Gets Term Join Programs by Program
            /// </summary>
            /// <param name="ProgramID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<TermJoinProgram.Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
            {
                // A null modifier is replaced; otherwise the ProgramID filter is added to the
                // caller's own modifier object, so reusing that modifier keeps the filter.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("ProgramID", typeof(Guid).ToString(), ProgramID.ToString()));
                return App.Search(modifier);
            }

            public static TermJoinProgram NewWithProgramID(Guid ProgramID)
            {
                // New receives ProgramID as a preset parameter, so the returned unsaved object
                // already points at the program; it is not stored until Update is called.
                var obj = New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
                return obj;
            }
            
            /// <summary>
            /// Gets Term Join Programs by Term
            /// </summary>
            /// <param name="TermID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<TermJoinProgram.Full> GetByTermID(Guid TermID, QueryModifier modifier = null)
            {
                // Same pattern as GetByProgramID: the TermID filter is added to the modifier
                // passed in.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("TermID", typeof(Guid).ToString(), TermID.ToString()));
                return App.Search(modifier);
            }

            public static TermJoinProgram NewWithTermID(Guid TermID)
            {
                var obj = New(new ParameterDictionary().AddTo("TermID", TermID));
                return obj;
            }

            public override Dictionary<String, Expression<Func<tw_TermJoinProgram, Object>>> AdditionalSelections(DataContext Context)
            {
                // Keys match Full property names (Order, SuperTermTitle, SuperTermID,
                // TermBeginDate), and each expression follows the foreign keys to the program or
                // the term's super term.
                Dictionary<String, Expression<Func<tw_TermJoinProgram, Object>>> selections = new Dictionary<string, Expression<Func<tw_TermJoinProgram, object>>>();

                selections.Add("Order", tjp => tjp.tw_Program.Order);
                selections.Add("SuperTermTitle", tjp => tjp.tw_Term.tw_SuperTerm.Title);
                selections.Add("SuperTermID", tjp => tjp.tw_Term.SuperTermID);
                selections.Add("TermBeginDate", tjp => tjp.tw_Term.BeginDate);
                return selections;
            }

            public static TermJoinProgram Get(Guid TermID, Guid ProgramID)
            {
                using (var ctx = NewDataContext)
                {
                    // A pair is expected to match at most one row; FirstOrDefault returns null
                    // when the term and program are not joined, and AddProgramToTerm relies on
                    // that null.
                    var q = from t in ctx.tw_TermJoinPrograms
                            where t.TermID == TermID
                               && t.ProgramID == ProgramID
                            select new TermJoinProgram(t);
                    return q.FirstOrDefault();
                }
            }

            public static string MakeTitle(Full join)
            {
                // Null input yields an empty string; otherwise "Program - Term", e.g. "Biology -
                // Autumn".
                if (join == null) return "";
                return string.Format("{0} - {1}", join.ProgramTitle, join.TermTitle);
            }

            #region BySuperTermID
            public static List<TermJoinProgram.Full> GetBySuperTermID(Guid SuperTermID)
            {
                using (var ctx = NewDataContext)
                {
                    // Matches joins whose term belongs to the super term through a subquery on
                    // tw_Terms; with a null modifier the whole match is returned as a plain list.
                    var q = from x in search_query(ctx, null)
                            where (from t in ctx.tw_Terms
                                   where t.SuperTermID == SuperTermID
                                   select t.TermID).Contains(x.TermID)
                            select x;
                    return q.ToList();
                }
            }
            #endregion

            #region CreateAttendanceHoursDictionary
            /// <summary>
            /// Maps day index to total minutes, Sunday = 0 through Saturday = 6, the same numbering
            /// as DayOfWeek. Example: Monday 2 hours 30 minutes gives dict[1] = 2 * 60 + 30 = 150.
            /// A null shape returns null rather than an empty dictionary.
            /// </summary>
            public static Dictionary<int, int> CreateAttendanceHoursDictionary(AttendanceHoursShape Shape)
            {
                if (Shape == null) return null;
                var dict = new Dictionary<int, int>();
                dict[0] = (Shape.SundayHours * 60) + Shape.SundayMinutes;
                dict[1] = (Shape.MondayHours * 60) + Shape.MondayMinutes;
                dict[2] = (Shape.TuesdayHours * 60) + Shape.TuesdayMinutes;
                dict[3] = (Shape.WednesdayHours * 60) + Shape.WednesdayMinutes;
                dict[4] = (Shape.ThursdayHours * 60) + Shape.ThursdayMinutes;
                dict[5] = (Shape.FridayHours * 60) + Shape.FridayMinutes;
                dict[6] = (Shape.SaturdayHours * 60) + Shape.SaturdayMinutes;
                return dict;
            }
            #endregion

            /// <summary>
            /// For each program in the group, creates a join to the term only if the term has none
            /// yet. There is no transaction, and results are summed, so the loop goes on after a
            /// failed save and the returned collection holds every outcome.
            /// </summary>
            public static ValidationResultCollection AddProgramGroupToTerm(Guid TermID, Guid ProgramGroupID)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                var rows = ProgramGroupJoinProgram.App.GetByProgramGroupID(ProgramGroupID, null);
                if (rows != null)
                {
                    // The term's joins are loaded once before the loop and are not refreshed as
                    // new joins are saved.
                    var terms = GetByTermID(TermID, null);
                    foreach (var program in rows)
                    {
                        var term = terms.Where(x => x.ProgramID == program.ProgramID).FirstOrDefault();
                        if (term == null)
                        {
                            var newJoin = NewWithTermID(TermID);
                            newJoin.ProgramID = program.ProgramID;
                            result += App.Update(newJoin);
                        }
                    }
                }
                return result;
            }

            #region SetAttendanceHours
            /// <summary>
            /// Writes the same serialized hours to each listed program's join for the term.
            /// Programs without a join are skipped silently. The loop stops at the first failed
            /// update, and the transaction completes only when every update succeeded, so a failure
            /// rolls back earlier writes. An empty list commits nothing and reports success.
            /// </summary>
            public static ValidationResultCollection SetAttendanceHours(Guid TermID, List<Guid> ProgramIDs, AttendanceHoursShape Hours)
            {
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    // Serialized once before the loop, so every join gets an identical string.
                    var str = Common.Lib.Serialization.SimpleJSON.Serialize(Hours);
                    var result = ValidationResultCollection.Success;
                    foreach (var programId in ProgramIDs)
                    {
                        var join = TermJoinProgram.App.Get(TermID, programId);
                        if (join != null)
                        {
                            join.AttendanceHours = str;
                            result += TermJoinProgram.App.Update(join);
                        }
                        if (!result.WasSuccessful) break;
                    }
                    if (result.WasSuccessful) trans.Complete();
                    return result;
                }
            }
            #endregion

            /// <summary>
            /// Idempotent: if the pair already exists nothing is saved and success is returned.
            /// </summary>
            public static ValidationResultCollection AddProgramToTerm(Guid TermID, Guid ProgramID)
            {
                var result = ValidationResultCollection.Success;
                var exists = Get(TermID, ProgramID);
                if (exists == null)
                {
                    var join = NewWithTermID(TermID);
                    join.ProgramID = ProgramID;
                    result += Update(join);
                }
                return result;
            }

            #region GetProgramsByTermWithAttendanceHours
            /// <summary>
            /// Runs the TermID search, then fills AttendanceHoursDescription on each returned row
            /// by parsing its stored AttendanceHours string; a null result is returned unchanged.
            /// </summary>
            public static PagedResult<TermJoinProgram.Full> GetProgramsByTermWithAttendanceHours(Guid TermID, QueryModifier modifier = null)
            {                
                var list = GetByTermID(TermID, modifier);
                if (list != null)
                {
                    foreach (var join in list)
                    {
                        var obj = new AttendanceHoursShape(join.AttendanceHours);
                        join.AttendanceHoursDescription = obj.CreateDescription();
                    }
                }
                return list;
            }
            #endregion
        };

        public class SystemFilters
        {

        }

        /// <summary>
        /// Runs before a join is deleted, in two passes. Unconfirmed, it counts dependent admission
        /// details and enrollments and returns a warning listing them. Confirmed, it deletes the
        /// admission details inside a read-committed transaction. Enrollments are only counted and
        /// reported, on both passes.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var joinObj = to_delete as TermJoinProgram;
                // Objects of any other type pass with success and no checks.
                if (joinObj == null) return result;
                using (var trans = Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    var warning_message = "";
                    int count = 0;

                    #region AdmissionDetail
                    // Admission details whose admitted term join program is this record.
                    var cascaded_data = AdmissionDetail.App.GetByAdmittedTermJoinProgramID(joinObj.TermJoinProgramID, null);
                    if (cascaded_data != null && cascaded_data.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var obj in cascaded_data)
                                result += AdmissionDetail.App.Delete(obj.AdmissionDetailID, true);
                        }
                        else
                        {
                            // TotalRecords is nullable; GetValueOrDefault turns a missing count
                            // into 0.
                            count = cascaded_data.TotalRecords.GetValueOrDefault();
                            if (count > 0) warning_message += string.Format("<b>{0}</b> Admission Details will also be deleted.<br/>", count);
                        }
                    }
                    #endregion

                    #region Enrollment
                    // The count is reset so the enrollment message never reuses the admission
                    // detail count.
                    count = 0;
                    var enrollment_data = Enrollment.App.GetByTermJoinProgramID(joinObj.TermJoinProgramID, null);
                    if (enrollment_data != null && enrollment_data.TotalRecords > 0)
                    {
                        count = enrollment_data.TotalRecords.GetValueOrDefault();
                        if (count > 0) warning_message += string.Format("Cannot delete because <b>{0}</b> Enrollments are using this Term Join Program.<br/>", count);
                    }
                    #endregion

                    // The warning is added only when there is something to report and no earlier
                    // delete failed, so failures are not hidden behind the prompt.
                    if (!string.IsNullOrEmpty(warning_message) && result.WasSuccessful)
                        result.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warning_message,
                        });

                    // Completing the transaction only on success makes the admission detail
                    // deletions commit or roll back together.
                    if (result.WasSuccessful) trans.Complete();
                    return result;
                }
            }
        };

		/// <summary>
		/// The XmlType gives serialized instances a stable element name and namespace.
		/// </summary>
		[XmlType("TermJoinProgramFull", Namespace="https://www.schemas.example/schemas/TermJoinProgramFull")]
		public class Full : TermJoinProgram, IExtend<TermJoinProgram, TermJoinProgram.Full 
			>
		{
			public Full() {}
			/// <summary>
			/// Both constructors fill properties through ApplicationCommon.Apply, one from a single
			/// object and one from an argument array.
			/// </summary>
			public Full(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }
            [DataField]
            [NiceName("Program")]
            public string ProgramTitle
            {
                get;
                set;
            }
            [DataField]
            [NiceName("Term")]
            public string TermTitle
            {
                get;
                set;
            }
            /// <summary>
            /// Filled from the term's super term through AdditionalSelections.
            /// </summary>
            public string SuperTermTitle
            {
                get;
                set;
            }
            public Guid? SuperTermID
            {
                get;
                set;
            }
            public DateTime? TermBeginDate
            {
                get;
                set;
            }
            /// <summary>
            /// The program's Order, not a field of the join; the pick list sorts on it.
            /// </summary>
            public Int32 Order
            {
                get;
                set;
            }
            /// <summary>
            /// Set only by GetProgramsByTermWithAttendanceHours; other queries leave it null.
            /// </summary>
            public String AttendanceHoursDescription
            {
                get;
                set;
            }
            public AttendanceHoursShape AttendanceHoursShape { get; set; }
            public Dictionary<Int32, Int32> AttendanceHourMinutesDictionary { get; set; }
        }

        #endregion
        #region Picklists
        /// <summary>
        /// Lists joins as "Program (Term)" items, limited to one term when the key supplies TermID.
        /// </summary>
        public class TermJoinProgramPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> list = new List<PickListItem>();

                // Default sorting on TermJoinProgramID is applied to the query; the items are
                // re-sorted in memory below.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "TermJoinProgramID");

                PagedResult<TermJoinProgram.Full> results = null;

                var doit = true;

                // A key that is not a ParameterDictionary becomes an empty one, so args is never
                // null and no TermID filter applies.
                var args = (key as ParameterDictionary ?? new ParameterDictionary());
                if (args != null)
                {
                    var TermID = args.GetValueOr<Guid?>("TermID", null);
                    if (TermID.HasValue)
                    {
                        modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("TermID", typeof(Guid).ToString(), TermID.Value.ToString()));
                    }
                }

                if (doit) results = TermJoinProgram.App.Search(modifier);

                // An empty search gives one placeholder item with a null value instead of an empty
                // list.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

              
                // The second OrderByDescending becomes the primary sort; LINQ sorting is stable,
                // so items are ordered by Order descending, with ties keeping TermBeginDate
                // descending.
                foreach (var result in results.OrderByDescending(x => x.TermBeginDate).OrderByDescending(x => x.Order))
                    list.Add(new PickListItem(string.Format("{0} ({1})", result.ProgramTitle, result.TermTitle), result.TermJoinProgramID.ToString()));

                return list;
            }

            /// <summary>
            /// The setter ignores assignments; the type is always TermJoinProgram.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(TermJoinProgram); }
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    // View type used as the finder for picking a join.
                    return typeof(Galsanex.Platform.Application.Views.TermJoinProgramView);
                }
            }
        }
        #endregion
    }     	
}

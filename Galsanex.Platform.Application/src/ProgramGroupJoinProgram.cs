/*
 * Defines the link row that places a program into a program group at a numbered Order position.
 * Attributes on each property describe how the field is stored, validated and shown, including
 * picklists and foreign keys to ProgramGroup and Program. The nested App class queries link rows
 * through Search, filtering by group, by program or by both. GetProgramsInGroup opens its own data
 * context and returns the group's programs sorted by Order. Full adds the joined titles, Composite
 * pairs a Program with its link row, and the picklist lists every link row by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    [OrderedTrait("ProgramGroupID")]
    [GenerateOrder("ProgramGroupJoinProgramID", "ProgramGroupID", "ProgramID", "Order")]
    [CascadingDelete]
    public class ProgramGroupJoinProgram : GalsanexPlatformObject<ProgramGroupJoinProgram, tw_ProgramGroupJoinProgram>
    {
        /// <summary>
        /// The key gets a new Guid when an object is created, and is hidden and disabled so users
        /// cannot edit it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Program Group Join Program"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid ProgramGroupJoinProgramID { get; set; }

        /// <summary>
        /// The third ForeignKey argument, ProgramGroupTitle, is the name of the property on Full
        /// that holds the joined group's title.
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Dropdown), ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup"), IsRequired]
        [NiceName("Program Group"), Sortable, DataField, DoNotEncode]
        public System.Guid ProgramGroupID { get; set; }

        /// <summary>
        /// As with the group key, ProgramTitle names the Full property that holds the joined
        /// program's title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown), ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program"), IsRequired]
        [NiceName("Program"), Sortable, DataField, DoNotEncode]
        public System.Guid ProgramID { get; set; }

        /// <summary>
        /// This is the position within the group, and GetProgramsInGroup sorts by it. For example,
        /// links with Order 2 and 1 return the Order 1 program first.
        /// </summary>
        [IsRequired]
        [NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public int Order { get; set; }

        #region Auto Managed Keys
        /// <summary>
        /// Created and Modified both start at the current date and time when a new object is made.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.CurDateAndTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongForm)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.CurDateAndTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeLongForm)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public System.Guid? ModifiedBy { get; set; }
        #endregion

        #region Constructors
        public ProgramGroupJoinProgram() { }
        public ProgramGroupJoinProgram(tw_ProgramGroupJoinProgram obj) : base(obj) {}
        #endregion

        /// <summary>
        /// Every call builds a fresh PlatformDataContext that the caller owns and must dispose.
        /// CommandTimeout is in seconds, so 36000 allows each command ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// A static member cannot call the instance method GetDataContext, so this builds a
        /// throwaway instance to reach it. The exact type is known here, so the cast yields the
        /// PlatformDataContext built above.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new ProgramGroupJoinProgram().GetDataContext() as PlatformDataContext; 
            }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type ProgramGroupJoinProgram does not have its SystemClassId set!");
        }
        public override string SecurableName
        {
            get { return "ProgramGroupJoinProgram"; }
        }
        #region App
        public class App : GalsanexCrudApplicationLogic<ProgramGroupJoinProgram, tw_ProgramGroupJoinProgram, ProgramGroupJoinProgram.Full, System.Guid, ProgramGroupJoinProgram.App>
        {
            /// <summary>
            /// A null modifier is replaced with a new one. A modifier passed in is changed by
            /// adding the filter, so reusing one across calls stacks up the filters. The Guid is
            /// passed as a string together with its type name.
            /// </summary>
            public static PagedResult<ProgramGroupJoinProgram.Full> GetByProgramID(System.Guid ProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// The new object is created with ProgramID already set, so only the group and order
            /// remain to fill in.
            /// </summary>
            public static ProgramGroupJoinProgram NewWithProgramID(System.Guid ProgramID)
            {
                var obj = New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
                return obj;
            }
            

            /// <summary>
            /// This works like GetByProgramID, including adding the filter to a modifier the caller
            /// passes in.
            /// </summary>
            public static PagedResult<ProgramGroupJoinProgram.Full> GetByProgramGroupID(System.Guid ProgramGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramGroupID", "System.Guid", ProgramGroupID.ToString()));
                return Search(modifier);
            }
            public static ProgramGroupJoinProgram NewWithProgramGroupID(System.Guid ProgramGroupID)
            {
                var obj = New(new ParameterDictionary().AddTo("ProgramGroupID", ProgramGroupID));
                return obj;
            }
            /// <summary>
            /// Both keys are filtered together. An unlinked pair gives TotalRecords 0 and returns
            /// null. If the pair is linked more than once, the first row of the first page is
            /// returned.
            /// </summary>
            public static ProgramGroupJoinProgram.Full Get(
                System.Guid ProgramGroupID, 
                System.Guid ProgramID
            ) {
                var qm = QueryModifier.SingleColumnFilter("ProgramGroupID", ProgramGroupID);
                qm.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
                var results = Search(qm);
                if (results != null && results.TotalRecords > 0) return results.PagedData[0];
                else return null;
            }

            /// <summary>
            /// A null group ID returns null rather than an empty list, so callers must check for
            /// it. Programs come from Program's own search query joined to link rows on ProgramID.
            /// A program linked twice into the same group therefore appears twice.
            /// </summary>
            public static List<Program.Full> GetProgramsInGroup(System.Guid? ProgramGroupID)
            {
                List<Program.Full> retVal = null;
                if (ProgramGroupID != null)
                {
                    using (var ctx = NewDataContext)
                    {
                        var programGroupProgramJoins = from p in 
                                                           GalsanexCrudApplicationLogicBase<Program, tw_Program, Program.Full, Program.App>.search_query(ctx) 
                                                       join pjp in ctx.tw_ProgramGroupJoinPrograms 
                                                       on p.ProgramID equals pjp.ProgramID 
                                                       where pjp.ProgramGroupID == ProgramGroupID.Value 
                                                       orderby pjp.Order 
                                                       select new { p, pjp };
                        var final = from ppgp in programGroupProgramJoins 
                                    select new Program.Full(ppgp.p)
                                    {
                                        // Order is copied from the link row, the same field the
                                        // orderby above uses.
                                        Order = ppgp.pjp.Order
                                    };
                        // ToList runs the query here, inside the using block, because the deferred
                        // query could not run after the context is disposed.
                        retVal = final.ToList();
                    }
                }
                return retVal;
            }
        }
        public class SystemFilters
        {
        }
        #endregion
        #region Composite
        public class Composite : ProgramGroupJoinProgram, IComposite<Program, ProgramGroupJoinProgram>
        {
            /// <summary>
            /// Target and Join wrap the raw rows in new entity objects. The other constructor keeps
            /// the instances it is given.
            /// </summary>
            public Composite(tw_Program obj, tw_ProgramGroupJoinProgram join) 
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = new Program(obj);
                Join = new ProgramGroupJoinProgram(join);
            }
            public Composite(Program obj, ProgramGroupJoinProgram join) 
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = obj;
                this.Join = join;
            }
            public Program Target { get; set; }
            public ProgramGroupJoinProgram Join { get; set; }
            
            public string Title { get; set; }
            public string Description { get; set; }
            public string Abbreviation { get; set; }
            public System.Guid? DefaultDegreeTypeID { get; set; }
            public System.Guid? DefaultCreditTypeID { get; set; }
            public System.Guid? ParentProgramID { get; set; }
            public System.Guid? UpgradeProgramID { get; set; }
        }
        #endregion
        #region CascadingDelete Overloads
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Objects that are not link rows pass through with the default Success result.
                var retVal = ValidationResultCollection.Success;
                var refer = to_delete as ProgramGroupJoinProgram;
                if (null == refer) return retVal;

                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var childCount = "";
                    if (!string.IsNullOrEmpty(childCount) && retVal.WasSuccessful) retVal.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + childCount
                    });

                    // Complete is called only on success. Disposing the scope without it leaves
                    // the transaction uncommitted.
                    if (retVal.WasSuccessful) trans.Complete();
                    return retVal;
                }
            }
        }
        [XmlType("ProgramGroupJoinProgramFull", Namespace = "https://www.vendor.example/schemas/ProgramGroupJoinProgramFull")]
        public class Full : ProgramGroupJoinProgram, IExtend<ProgramGroupJoinProgram, ProgramGroupJoinProgram.Full>
        {
            public Full() { }
            /// <summary>
            /// This wraps the single object in an array and passes it to Apply, the same path the
            /// object[] constructor takes.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            
            /// <summary>
            /// These names match the ForeignKey attributes' third arguments on ProgramGroupID and
            /// ProgramID.
            /// </summary>
            [DataField, NiceName("Program")] public string ProgramTitle { get; set; }
            [DataField, NiceName("Program Group")] public string ProgramGroupTitle { get; set; }
            
        }
        public class ProgramGroupJoinProgramPickList : PickList
        {
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var retVal = new List<PickListItem>();

                // Passing null asks for a fresh modifier sorted by ProgramGroupJoinProgramID.
                var qm = QueryModifier.EnsureDefaultSorting(null, "ProgramGroupJoinProgramID");
                PagedResult<ProgramGroupJoinProgram.Full> objs = null;
                if (key is ParameterDictionary || true)
                {
                    objs = ProgramGroupJoinProgram.App.Search(qm);
                }
                // A null or empty result returns a single placeholder item whose value is null, so
                // the dropdown is never blank.
                if (null == objs || objs.TotalRecords == 0) return new List<PickListItem>()
                {
                    new PickListItem("None to display", null)
                };

                // Link rows have no title, so both value and description are the row's ID string.
                foreach (var obj in objs) retVal.Add(new PickListItem(value: obj.ProgramGroupJoinProgramID.ToString(),
                    description: obj.ProgramGroupJoinProgramID.ToString()));
                return retVal;
            }

            /// <summary>
            /// The setter ignores any assignment, so the type always stays ProgramGroupJoinProgram.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ProgramGroupJoinProgram); } set { } }

            public override Type FinderType { get { return typeof(Views.ProgramGroupJoinProgramView); } }
        }
        #endregion
    }
}

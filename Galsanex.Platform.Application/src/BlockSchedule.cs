/*
 * Stores a schedule block that ties a class (ClassID, a Course foreign key) to begin and end
 * dates, plus audit fields, and the attributes on each property tell the shared object framework
 * how to key, default, validate, display, sort and search it. The nested App adds a search by
 * class and a factory for new records with the class already set. CascadingDelete runs before
 * deletion inside a read-committed transaction. Full adds a ClassTitle field, and the picklist
 * offers every schedule by ID.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography;

using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("BlockScheduleID", "ClassID", "BeginDateTime", "EndDateTime")]
    [BlockSchedule.CascadingDelete]
    public class BlockSchedule : GalsanexPlatformObject<BlockSchedule, tw_BlockSchedule>
    {
        /// <summary>
        /// New records get a fresh Guid from NewValue, and the key is hidden and disabled so users
        /// never edit it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Block Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid BlockScheduleID { get; set; }

        /// <summary>
        /// The class is chosen through Course.CoursePickList in finder mode rather than as a plain
        /// dropdown.
        /// </summary>
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Course), "Title", "ClassTitle", "Class")]
        [IsRequired]
        [NiceName("Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ClassID { get; set; }

        /// <summary>
        /// Held as a string, not a DateTime, although new records start from the current time
        /// through NewValue.Now.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date"), Sortable, DataField, DoNotEncode]
        [ManagedDate()]
        [Searchable()]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeExtended)]
        public string BeginDate { get; set; }

        [IsRequired]
        [NiceName("End Date"), Sortable, DataField, DoNotEncode]
        [ManagedDate()]
        [Searchable()]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeExtended)]
        public string EndDate { get; set; }

        /// <summary>
        /// Created and Modified are disabled in forms and default to the current time when a record
        /// is made.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeExtended)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeExtended)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        // Constructors
        public BlockSchedule() : base() { }
        public BlockSchedule(tw_BlockSchedule obj) : base(obj) { }

        // Database Methods //
        public override DataContext GetDataContext()
        {
            // The data context is built from this object's connection string.
            var ctx = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours
            // before it times out.
            ctx.CommandTimeout = 36000;
            return ctx;
        }

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway BlockSchedule is created only to reach the instance GetDataContext,
                // so static callers get the same connection string and timeout as instance code.
                return new BlockSchedule().GetDataContext() as PlatformDataContext;
            }
        }

        // SystemType Representation
        public override int GetSystemClassId()
        {
            //Returns the SystemClass Assigned to the designated type (If  there is one)
            throw new Exception("The type BlockSchedule does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "BlockSchedule"; }
        }

/* App class starts here */
        public class App : GalsanexCrudApplicationLogic<BlockSchedule, tw_BlockSchedule, Full, Guid, App>
        {
            /******************\
            | Search Functions |
            \******************/
            public static PagedResult<Full> GetByClassID(Guid ClassID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                // The filter is added to the modifier object passed in, not to a copy, so a caller
                // that reuses one modifier keeps this filter.
                modifier = modifier ?? new QueryModifier();
                // nameof gives "ClassID", matching the property name, and the Guid is passed as
                // text together with its type name.
                modifier.AddColumnFilter(new ColumnFilter(nameof(ClassID), "System.Guid", ClassID.ToString()));
                return App.Search(modifier);
            }
            public static BlockSchedule NewWithClassID(Guid ClassID)
            {
                // The parameter key "ClassID" must match the property name for the value to be
                // applied to the new object.
                var newObj = App.New(new Galsanex.Common.Lib.ParameterDictionary().AddTo("ClassID", ClassID));
                return newObj;
            }
        }
/* App class ends here */

        //---------------- Custom System Filters ---------------
        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a delete, and any object that is not a BlockSchedule passes with Success
            /// unchanged.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                var obj = to_delete as BlockSchedule;

                if (obj == null) return results;

                // The transaction is completed only when the results are successful.
                using (var outer_transaction = TransactionHelper.NewReadCommitted())
                {
                    String IsUsed = "";


                    // A Yellow result is a warning rather than an error, and it asks the user to
                    // confirm before the delete goes ahead.
                    if (!String.IsNullOrEmpty(IsUsed) && results.WasSuccessful)
                        results.AddResult(new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Yellow,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + IsUsed
                            });
                    ;
                    if (results.WasSuccessful)
                    {
                        outer_transaction.Complete();
                    }
                    return (results);
                }
            }
        }

        /* Extended Data Class */

        [XmlType("BlockScheduleFull", Namespace = "https://www.schoolrecords.example/schemas/BlockScheduleFull")]
        
        public class Full : BlockSchedule, IExtend<BlockSchedule, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both constructors fill the new Full from another object or an argument array through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// ClassTitle is the name that the ForeignKey attribute on ClassID gives beside
            /// Course's Title.
            /// </summary>
            [DataField]
            [NiceName("Class")]
            public String ClassTitle { get; set; }
        }

         /* Picklist Definition */

        public class BlockSchedulePickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                // With no modifier supplied, results are sorted by BlockScheduleID.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "BlockScheduleID");
                PagedResult<Full> data = null;
                // Because usedefault stays true, every call searches all schedules.
                Boolean usedefault = true;

                var key_dictionary = key as ParameterDictionary ?? new ParameterDictionary();

                /** Try to figure out what context we are in **/
                if (key_dictionary != null)
                {
                }

                if (usedefault)
                {
                    data = App.Search(modifier);
                }

                /***********************/
                if (data == null || data.TotalRecords == 0)
                {
                    // An empty or null result still returns one placeholder item whose value is
                    // null, so the list is never empty.
                    return new List<PickListItem>()
                    {
                      new PickListItem("None to display", null)
                    };
                }
                else
                {
                    foreach (Full obj in data)
                    {
                        // The text and the value of each item are both the ID as a string, for
                        // example two records give two entries showing their Guids.
                        items.Add(new PickListItem(obj.BlockScheduleID.ToString(), obj.BlockScheduleID.ToString()));
                    }
                    return items;
                }
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(BlockSchedule);
                }
                // The setter ignores assignments, so the type always stays BlockSchedule.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // The finder opens BlockScheduleView to pick a record.
                    return typeof (Galsanex.Platform.Application.Views.BlockScheduleView);
                }
            }
        }
/* Last Line */
    }
}

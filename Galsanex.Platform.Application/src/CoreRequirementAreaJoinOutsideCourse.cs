/*
 * Defines a data object that links one core requirement area to one outside assessment and records
 * the credits it is worth, a term abbreviation and term number, plus created and modified audit
 * fields, on a generic platform base tied to the tw_CoreRequirementAreaJoinOutsideCourse row type.
 * The nested App class adds lookups by either foreign key and a composite Get on both keys. Its
 * AddTo creates a link only when that pair is absent, filling credits and term from the outside
 * course and its first outside term. AdditionalSelections projects titles from related rows into
 * the Full variant that searches return, and GetWithAllIDs walks area to requirement join to fetch
 * their IDs. CascadingDelete hooks the delete path, and the pick list yields no items.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Marks the type with the nested CascadingDelete class defined further down, whose
    /// OnBeforeDelete runs for deletes of this type.
    /// </summary>
    [CoreRequirementAreaJoinOutsideCourse.CascadingDelete]
    public class CoreRequirementAreaJoinOutsideCourse : GalsanexPlatformObject<CoreRequirementAreaJoinOutsideCourse, tw_CoreRequirementAreaJoinOutsideCourse>
    {
        #region Database properties

        /// <summary>
        /// The key defaults to a fresh Guid through NewValue.SpecialValue.NewGuid, which is why
        /// AddTo builds new links without ever assigning it.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NiceName("Core Requirement Area Join Outside Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        public System.Guid CoreRequirementAreaJoinOutsideCourseID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names "CoreRequirementAreaTitle", the same name as the Full
        /// property and as the AdditionalSelections key that fills that title from the area's
        /// Title.
        /// </summary>
        [ForeignKey(typeof(Application.CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
        [PicklistField(PicklistName =typeof(CoreRequirementArea.CoreRequirementAreaPickList),Mode=PicklistMode.Lookup)]
        [IsRequired]
        [NiceName("Core Requirement Area")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid CoreRequirementAreaID { get; set; }

        /// <summary>
        /// The display column is AssessmentDisplay, surfaced as Full.OutsideAssessmentTitle;
        /// AdditionalSelections adds no entry for this title.
        /// </summary>
        [ForeignKey(typeof(Application.OutsideAssessment),"AssessmentDisplay", "OutsideAssessmentTitle", "Outside Assessment")]
        [PicklistField(PicklistName =typeof(OutsideAssessment.OutsideAssessmentPickList),Mode= PicklistMode.Lookup)]
        [IsRequired]
        [NiceName("Outside Assessment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid OutsideAssessmentID { get; set; }

        /// <summary>
        /// AddTo sets this from the outside course's TotalCredits, using 0 when the course is
        /// missing or its total is null.
        /// </summary>
        [IsRequired]
        [NiceName("Credits Worth")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal CreditsWorth { get; set; }

        /// <summary>
        /// Limited to 25 characters and defaulting to an empty string; AddTo copies the first
        /// outside term's Abbreviation here, or leaves it empty when no course or term is found.
        /// </summary>
        [IsRequired]
        [NiceName("Term Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(25)]
        [NewValue("")]
        public string TermAbbreviation { get; set; }

        /// <summary>
        /// AddTo always writes 1 here; no shown code derives another value.
        /// </summary>
        [IsRequired]
        [NiceName("Term Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int TermNumber { get; set; }

        /// <summary>
        /// Created and Modified both start at the current time through NewDateTime and are
        /// disabled, so they are not edited like ordinary fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        public System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record can exist with no creating user recorded; the same holds for
        /// ModifiedBy.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }

        #endregion



        public CoreRequirementAreaJoinOutsideCourse()
            : base()
        {

        }

        /// <summary>
        /// Wraps an existing database row, for example one materialised by a query, rather than
        /// starting from defaults.
        /// </summary>
        public CoreRequirementAreaJoinOutsideCourse(tw_CoreRequirementAreaJoinOutsideCourse obj)
            : base(obj)
        {
        }

        public override DataContext GetDataContext()
        {
            // LINQ to SQL CommandTimeout is in seconds, so 36000 lets a single command run for up
            // to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the virtual GetDataContext; each access opens
        /// a new context that the caller must dispose, as the using blocks in Get and GetWithAllIDs
        /// do.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new CoreRequirementAreaJoinOutsideCourse().GetDataContext() as PlatformDataContext; } }

        public override int GetSystemClassId()
        {
            // Always throws, so any code that asks this type for its system class id fails at run
            // time.
            throw new Exception("The type CoreRequirementAreaJoinOutsideCourse does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                // Fixed name under which this type is identified as a securable.
                return "CoreRequirementAreaJoinOutsideCourse";
            }
        }



        /// <summary>
        /// Magic happens here.  By subclassing the GalsanexCrudApplicationLogic&lt;ThisType,GalsanexDatabaseType,FullType> class, you get all of the common
        /// CRUD operations for this PlatformDataObject for free.  Add or change more operations here as you need, including static operations.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<CoreRequirementAreaJoinOutsideCourse, tw_CoreRequirementAreaJoinOutsideCourse, CoreRequirementAreaJoinOutsideCourse.Full, System.Guid, App>
        {
            /// <summary>
            /// The filter is added to the modifier the caller passed, so reusing one modifier
            /// across calls stacks filters and narrows later results.
            /// </summary>
            public static PagedResult<CoreRequirementAreaJoinOutsideCourse.Full> GetByCoreRequirementAreaID(Guid CoreRequirementAreaID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // The value goes in as text, with the type named "System.Guid" so the filter knows
                // how to compare it.
                modifier.AddColumnFilter(new ColumnFilter("CoreRequirementAreaID", typeof(System.Guid).ToString(), CoreRequirementAreaID.ToString()));
                return Search(modifier);
            }

            public static CoreRequirementAreaJoinOutsideCourse NewWithCoreRequirementAreaID(Guid CoreRequirementAreaID)
            {
                // Presets CoreRequirementAreaID through the parameter dictionary given to New;
                // AddTo relies on this and fills the other fields afterwards.
                var x = New(new ParameterDictionary().AddTo("CoreRequirementAreaID", CoreRequirementAreaID));
                return x;
            }
            public static PagedResult<CoreRequirementAreaJoinOutsideCourse.Full> GetByOutsideAssessmentID(Guid OutsideAssessmentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Same pattern as GetByCoreRequirementAreaID, filtering on the outside assessment
                // instead.
                modifier.AddColumnFilter(new ColumnFilter("OutsideAssessmentID", typeof(System.Guid).ToString(), OutsideAssessmentID.ToString()));
                return Search(modifier);
            }

            public static CoreRequirementAreaJoinOutsideCourse NewWithOutsideAssessmentID(Guid OutsideAssessmentID)
            {
                var x= New(new ParameterDictionary().AddTo("OutsideAssessmentID", OutsideAssessmentID));
                return x;
            }


            //This method allows you to specify additional query selections which will be automatically converted via anonymous type into properties
            //in the returned Full variant of this object when operations such as GetAll are called.
            //this is useful for if you need to pull out additional properties via joins from other tables (e.g. an object may not have a foreign key
            //to traverse, you can still get the data here)
            public override Dictionary<string, Expression<Func<tw_CoreRequirementAreaJoinOutsideCourse, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var adds = new Dictionary<string, Expression<Func<tw_CoreRequirementAreaJoinOutsideCourse, object>>>();
                // Each lambda follows navigation properties from the area up to its requirement
                // join; CoreRequirementTitle and CoreRequirementAreaTitle match properties
                // declared on Full.
                adds.Add("CoreRequirementTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_CoreRequirement.Title);
                adds.Add("CoreRequirementAreaTitle", x => x.tw_CoreRequirementArea.Title);
                adds.Add("CaptureType", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.CaptureType);
                adds.Add("ProgramTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_Program.Title);
                adds.Add("ProgramGroupTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_ProgramGroup.Title);

                return adds;
            }


            #region "Custom SPs"

            public static Full Get(System.Guid CoreRequirementAreaID, System.Guid OutsideAssessmentID)
            {
                using (var ctx = NewDataContext)
                {
                    // Starts from the shared search query with no modifier, then narrows it to the
                    // exact area and assessment pair; FirstOrDefault gives null when no link
                    // exists.
                    var q = search_query(ctx, null).Where(x => x.CoreRequirementAreaID == CoreRequirementAreaID && x.OutsideAssessmentID == OutsideAssessmentID);
                    return q.FirstOrDefault();
                }
            }

            #region AddTo 

            /// <summary>
            /// Adds the Core Requirement outside course. 
            /// </summary>
            /// <param name="CoreRequirementAreaID">The core requirement area identifier.</param>
            /// <param name="OutsideAssessmentID">The outside assessment identifier.</param>
            /// <returns></returns>
            public static ValidationResultCollection AddTo(System.Guid CoreRequirementAreaID, System.Guid OutsideAssessmentID)
            {
                // Starts as success so that, when the link already exists, the call returns
                // success without writing anything, making repeat calls harmless.
                var ret = ValidationResultCollection.Success;

                var exists = Get(CoreRequirementAreaID, OutsideAssessmentID);

                if (exists == null)
                {
                    var oc = OutsideCourse.App.Get(OutsideAssessmentID);
                    // The course lookup is skipped when the course is missing; otherwise the first
                    // term returned for its super term supplies the abbreviation, in whatever
                    // order that lookup yields.
                    var ot = oc == null ? null : OutsideTerm.App.GetByOutsideSuperTermID(oc.OutsideSuperTermID, null).FirstOrDefault();

                    var obj = NewWithCoreRequirementAreaID(CoreRequirementAreaID);

                    obj.OutsideAssessmentID = OutsideAssessmentID;
                    obj.TermAbbreviation = ot != null ? ot.Abbreviation : "";
                    // For example TotalCredits of 3.5 gives 3.5, a null total gives 0 via
                    // GetValueOrDefault, and a missing course also gives 0.
                    obj.CreditsWorth = oc != null ? oc.TotalCredits.GetValueOrDefault() : 0;
                    obj.TermNumber = 1;

                    // Merges the save's validation results into ret, so any failure reported by
                    // Update reaches the caller.
                    ret += Update(obj);
                }

                return ret;

            }

            #endregion

            #region GetWithAllIDs

            /// <summary>
            /// Gets a core requirement area join outside course object containing every id for data generation purposes.
            /// </summary>
            /// <param name="CoreRequirementAreaJoinOutsideCourse">The core requirement area join outside course identifier.</param>
            /// <returns></returns>
            public static Full GetWithAllIDs(Guid CoreRequirementAreaJoinOutsideCourse)
            {
                using (var ctx = Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.NewDataContext)
                {
                    // Inner joins, so an unknown ID, or an area whose join row is absent, yields
                    // no row and the method returns null.
                    var q = from crajoc in ctx.tw_CoreRequirementAreaJoinOutsideCourses
                            join ca in ctx.tw_CoreRequirementAreas on crajoc.CoreRequirementAreaID equals ca.CoreRequirementAreaID
                            join cj in ctx.tw_CoreRequirementJoins on ca.CoreRequirementJoinID equals cj.CoreRequirementJoinID
                            where crajoc.CoreRequirementAreaJoinOutsideCourseID == CoreRequirementAreaJoinOutsideCourse
                            select new Full
                            {
                                // Only these two IDs are filled; every other property of the
                                // returned Full keeps its default value.
                                CoreRequirementJoinID = cj.CoreRequirementJoinID,
                                CoreRequirementID = cj.CoreRequirementID

                            };

                    return q.FirstOrDefault();

                }
            }

            #endregion



            #endregion


        }

        public class SystemFilters
        {
        }



        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            #region Overrides of CascadingDelete

            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                // Objects of another type pass straight through with a success result.
                ValidationResultCollection ret = ValidationResultCollection.Success;

                CoreRequirementAreaJoinOutsideCourse r = to_delete as CoreRequirementAreaJoinOutsideCourse;
                if (r == null) return ret;

                using (var transaction = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string result = "";
                    // A confirmation prompt is added only when result holds text and nothing has
                    // failed yet; result is assigned an empty string just above.
                    if (!String.IsNullOrEmpty(result) && ret.WasSuccessful) ret.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + result });

                    // The read-committed scope is completed only while ret is still successful.
                    if (ret.WasSuccessful) transaction.Complete();

                    return ret;
                }
            }

            #endregion
        }


        /// <summary>
        /// Gives Full its own XML type name and namespace, distinct from the base class, when it is
        /// serialized.
        /// </summary>
        [System.Xml.Serialization.XmlType("CoreRequirementAreaJoinOutsideCourseFull", Namespace = "https://www.vendor.example/schemas/CoreRequirementAreaJoinOutsideCourseFull")]
        public class Full : CoreRequirementAreaJoinOutsideCourse, IExtend<CoreRequirementAreaJoinOutsideCourse, Full>
        {
            public Full()
            { }

            /// <summary>
            /// Construct from another object of a compatible type
            /// </summary>
            /// <param name="obj"></param>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #region Other properties

            /// <summary>
            /// Filled through the AdditionalSelections entry of the same name when Full objects
            /// come from searches.
            /// </summary>
            [DataField]
            [NiceName("Core Requirement Area")]
            public string CoreRequirementAreaTitle { get; set; }

            [DataField]
            [NiceName("Outside Assessment")]
            public string OutsideAssessmentTitle {get;set;}

            /// <summary>
            /// CoreRequirementJoinID and CoreRequirementID are filled by GetWithAllIDs;
            /// CoreRequirementTitle comes from AdditionalSelections.
            /// </summary>
            public System.Guid CoreRequirementJoinID { get; set; }
            public string CoreRequirementTitle { get; set; }
            public System.Guid CoreRequirementID { get; set; }

            #endregion

        }

        public class CoreRequirementAreaJoinOutsideCoursePickList : PickList
        {
            /// <summary>
            /// Gets the items.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <returns></returns>
            public override List<PickListItem> GetItems(object key)
            {
                // Returns null whatever key is passed, so this pick list offers no items.
                var dict = key as ParameterDictionary;
                return null;
            }

            /// <summary>
            /// What data type is this picklist manifesting for?  
            /// </summary>
            public override Type OperatingOnType { get { return typeof(CoreRequirementAreaJoinOutsideCourse); } set { } }

            /// <summary>
            /// Find a the correct finder type to use for QuickFind on this object.  For most objects, this will be the Finder property's type, however there
            /// are exceptions this should be overridden in.  For example, Student inherits QuickFindType from Person.
            /// </summary>
            public override Type FinderType { get { return typeof(CoreRequirementAreaJoinOutsideCourseView); } }
        }

    }

}

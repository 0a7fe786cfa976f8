/*
 * Stores a link between a core requirement and either a program or a program group, plus that
 * link's position among the links of the same core requirement (the OrderedTrait attribute names
 * CoreRequirementID as the parent and Order as the position). The nested App class offers searches
 * and prefilled new records by each foreign key, and an Update that clears whichever link
 * CaptureType does not use. It also builds a per-student summary that totals earned credits for
 * each requirement area from transcript classes and outside assessments. CascadingDelete either
 * deletes the join's areas or warns how many would go, depending on confirmation. Full adds lookup
 * titles and summary data, and the pick list shows joins by CaptureType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using System.Web.Security;
using Galsanex.Common.Admin.Views;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using System.Xml.Schema;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Represents a single Core Requirement Join
    /// </summary>
    [OrderedTrait(OrderPerParentPropertyName="CoreRequirementID", OrderPropertyName="Order")]
    [CoreRequirementJoin.CascadingDelete]
    public partial class CoreRequirementJoin : GalsanexPlatformObject<CoreRequirementJoin, Data.tw_CoreRequirementJoin>
    {
        #region Properties
        /// <summary>
        /// Filled with a new Guid when a record is created; hidden and disabled, so users never
        /// edit it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired]
        [NiceName("Core Requirement Join")]
        [Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid CoreRequirementJoinID { get; set; }

        /// <summary>
        /// Required link to the core requirement; the foreign key maps CoreRequirement.Title into
        /// Full.CoreRequirementTitle, and the pick list only accepts existing core requirements.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode=PicklistMode.OnlyPicklist), ForeignKey(typeof(CoreRequirement), "Title", "CoreRequirementTitle", "Core Requirement")]
        [IsRequired]
        [NiceName("Core Requirement")]
        [Sortable, DataField, DoNotEncode]
        public Guid CoreRequirementID { get; set; }

        /// <summary>
        /// Defaults to "Program"; Update compares it with exactly "Program" and "Program Group" to
        /// decide which of ProgramID or ProgramGroupID to clear.
        /// </summary>
        [IsRequired]
        [StringLength(50), NewValue("Program")]
        [NiceName("For Program or Program Group")]
        [Sortable, DataField, DoNotEncode, Searchable]
        public String CaptureType { get; set; }

        /// <summary>
        /// Optional; Update nulls it when a change sets CaptureType to "Program Group".
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode=PicklistMode.OnlyPicklist), ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
        [NiceName("Program")]
        [Sortable, DataField, DoNotEncode]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// Optional; Update nulls it when a change sets CaptureType to "Program".
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode=PicklistMode.OnlyPicklist), ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "Program Group")]
        [NiceName("Program Group")]
        [Sortable, DataField, DoNotEncode]
        public Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// Position among joins of the same core requirement; required, so it must be supplied or
        /// set by the ordering support.
        /// </summary>
        [IsRequired]        
        [NiceName("Order")]
        [Sortable, DataField, DoNotEncode, Searchable]
        public Int32 Order { get; set; }

        /// <summary>
        /// Set to the current time when a new record is created, as is Modified.
        /// </summary>
        [IsRequired, NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public DateTime Created { get; set; }
        
        [NiceName("Created By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }
        
        [IsRequired, NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion


        #region Constructors
        /// <summary>
        /// Create a new CoreRequirementJoin
        /// </summary>
        public CoreRequirementJoin() : base() { }

        /// <summary>
        /// Create a new CoreRequirementJoin from a CoreRequirementJoin Data object.
        /// </summary>
        /// <param name="obj">An CoreRequirementJoin data object</param>
        public CoreRequirementJoin(Data.tw_CoreRequirementJoin obj) : base(obj) { }
        #endregion


        #region Methods
        //DataContext creation
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call returns a new context that the caller must dispose.
            System.Data.Linq.DataContext retVal = new PlatformDataContext(GetConnectionString());
            // 36000 seconds is ten hours, which leaves room for long reporting queries such as the
            // student summary.
            retVal.CommandTimeout = 36000; //10 hours

            return retVal;
        }

        /// <summary>
        /// Static code has no instance, so a throwaway CoreRequirementJoin is created only to reach
        /// GetDataContext; every access yields a fresh context owned by the caller.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return (new CoreRequirementJoin().GetDataContext() as PlatformDataContext); }
        }

        /// <summary>
        /// The SystemClassId is not set for CoreRequirementJoin; always throws.
        /// </summary>
        public override Int32 GetSystemClassId()
        {
            throw new Exception("The type CoreRequirementJoin does not have its SystemClassId set!");
        }

        public override String SecurableName
        {
            get
            {
                return "CoreRequirementJoin";
            }
        }
        #endregion



        #region Application Logic
        public partial class App : GalsanexCrudApplicationLogic<CoreRequirementJoin, Data.tw_CoreRequirementJoin, CoreRequirementJoin.Full, Guid, App>
        {
            #region Methods


            /// <summary>
            /// Adds an equality filter on CoreRequirementID to the caller's modifier, which is
            /// changed in place, or to a new one when null, and runs the generic search.
            /// </summary>
            public static PagedResult<CoreRequirementJoin.Full> GetByCoreRequirementID(Guid CoreRequirementID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CoreRequirementID", typeof(Guid).ToString(), CoreRequirementID.ToString()));
                return Search(modifier);
            }
            
            /// <summary>
            /// Creates an unsaved record prefilled with the given core requirement through the base
            /// New.
            /// </summary>
            public static CoreRequirementJoin NewWithCoreRequirementID(Guid CoreRequirementID)
            {
                return New(new ParameterDictionary().AddTo("CoreRequirementID", CoreRequirementID));
            }
            
            /// <summary>
            /// Same pattern as GetByCoreRequirementID, filtering on ProgramID.
            /// </summary>
            public static PagedResult<CoreRequirementJoin.Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramID", typeof(Guid).ToString(), ProgramID.ToString()));
                return Search(modifier);
            }
            
            public static CoreRequirementJoin NewWithProgramID(Guid ProgramID)
            {
                return New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
            }
            
            /// <summary>
            /// Same pattern, filtering on ProgramGroupID.
            /// </summary>
            public static PagedResult<CoreRequirementJoin.Full> GetByProgramGroupID(Guid ProgramGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramGroupID", typeof(Guid).ToString(), ProgramGroupID.ToString()));
                return Search(modifier);
            }
            
            public static CoreRequirementJoin NewWithProgramGroupID(Guid ProgramGroupID)
            {
                return New(new ParameterDictionary().AddTo("ProgramGroupID", ProgramGroupID));
            }

            /// <summary>
            /// Extra projected columns for searches; the keys match the Full properties
            /// CoreRequirementActive, ProgramOrder and ProgramGroupOrder.
            /// </summary>
            public override Dictionary<String, System.Linq.Expressions.Expression<Func<Data.tw_CoreRequirementJoin, Object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var retVal = new Dictionary<String, System.Linq.Expressions.Expression<Func<Data.tw_CoreRequirementJoin, Object>>>();

                retVal.Add("CoreRequirementActive", x => x.tw_CoreRequirement.Active);
                retVal.Add("ProgramOrder", x => x.tw_Program.Order);
                retVal.Add("ProgramGroupOrder", x => x.tw_ProgramGroup.Order);

                return retVal;
            }

            /// <summary>
            /// Hides the base static Update. Only when Changes carries a non-empty CaptureType is
            /// the other link cleared: for example, CaptureType "Program Group" with ProgramID X in
            /// Changes saves ProgramID as null. Any other value, or a missing CaptureType, passes
            /// the changes through unchanged, and the stored CaptureType is never consulted.
            /// </summary>
            public new static ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var CaptureType = Changes.GetValueOr<String>("CaptureType", null);
                if (!String.IsNullOrEmpty(CaptureType))
                {
                    if (CaptureType == "Program")
                        Changes["ProgramGroupID"] = null;
                    else if (CaptureType == "Program Group")
                        Changes["ProgramID"] = null;            
                }

                // Calls the generic base Update explicitly; calling Update here would recurse into
                // this method.
                return GalsanexCrudApplicationLogic<CoreRequirementJoin, Galsanex.Platform.Application.Data.tw_CoreRequirementJoin, CoreRequirementJoin.Full, Guid, App>.Update(PrimaryKeyID, Changes);
            }
            #endregion

            /// <summary>
            /// The core requirement join with its areas in order, each area's Earned being the
            /// credits the admission's transcript classes in the area's courses earn (credits times
            /// the registration's percent, when both the credit type and grade earn credit) plus
            /// the transfer credit of the student's outside assessments counted toward it. Null
            /// when there is no such join.
            /// </summary>
            public static CoreRequirementJoin.Full GetFullRequirementSummaryForStudent(Guid AdmissionID, Guid CoreRequirementJoinID)
            {
                // Loads all transcript groups for the admission with no other filters, flattens
                // their items while skipping groups whose Items is null, and keeps only items
                // whose registration and class are both on the transcript. This runs before the
                // context is opened.
                var items = TranscriptsQuery.GetTranscriptItems(AdmissionID, null, null, null, null, null, null)
                    .Where(a => a.Items != null).SelectMany(a => a.Items)
                    .Where(x => x.RegOnTranscript && x.ClassOnTranscript).ToList();
                using (var ctx = NewDataContext)
                {
                    // An unknown join ID yields null rather than an empty summary.
                    var join = ctx.tw_CoreRequirementJoins.FirstOrDefault(j => j.CoreRequirementJoinID == CoreRequirementJoinID);
                    if (join == null) return null;
                    var full = new CoreRequirementJoin.Full(join);
                    // The titles are looked up by separate queries instead of through navigation
                    // properties.
                    full.CoreRequirementTitle = ctx.tw_CoreRequirements.Where(c => c.CoreRequirementID == join.CoreRequirementID).Select(c => c.Title).FirstOrDefault();
                    full.ProgramTitle = ctx.tw_Programs.Where(p => p.ProgramID == join.ProgramID).Select(p => p.Title).FirstOrDefault();
                    full.ProgramGroupTitle = ctx.tw_ProgramGroups.Where(p => p.ProgramGroupID == join.ProgramGroupID).Select(p => p.Title).FirstOrDefault();

                    var studentID = ctx.tw_Admissions.Where(a => a.AdmissionID == AdmissionID).Select(a => a.StudentID).FirstOrDefault();
                    // Collects every outside assessment of the student by walking outside super
                    // terms, then their outside courses, then those courses' assessments.
                    var outsideAssessmentIDs = (from o in ctx.tw_OutsideSuperTerms
                                                join c in ctx.tw_OutsideCourses on o.OutsideSuperTermID equals c.OutsideSuperTermID
                                                join x in ctx.tw_OutsideAssessments on c.OutsideCourseID equals x.OutsideCourseID
                                                where o.StudentID == studentID
                                                select x.OutsideAssessmentID).ToList();
                    // Areas are sorted by Order, and their course and outside-course links are
                    // each loaded in one query for all areas, then filtered per area in memory.
                    var areas = ctx.tw_CoreRequirementAreas.Where(a => a.CoreRequirementJoinID == CoreRequirementJoinID).OrderBy(a => a.Order).ToList();
                    var areaIDs = areas.Select(a => a.CoreRequirementAreaID).ToList();
                    var areaCourses = ctx.tw_CoreRequirementAreaJoinCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();
                    var areaOutside = ctx.tw_CoreRequirementAreaJoinOutsideCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();

                    // Each area summary repeats the join's titles and CaptureType so it can be
                    // shown on its own.
                    full.Areas = areas.Select(area =>
                    {
                        var courseIDs = areaCourses.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID).Select(a => a.CourseID).ToList();
                        var result = new CoreRequirementArea.Full(area);
                        result.CoreRequirementTitle = full.CoreRequirementTitle;
                        result.CaptureType = join.CaptureType;
                        result.ProgramTitle = full.ProgramTitle;
                        result.ProgramGroupTitle = full.ProgramGroupTitle;
                        // A transcript item counts when its CourseID is linked to the area, and it
                        // contributes ClassCredits × RegPercentOfCredit / 100 only if both credit
                        // flags are true: 3 credits at 50 percent gives 1.5, and either flag false
                        // gives 0. An item linked to several areas counts in each. Each
                        // outside-course link whose assessment belongs to the student adds its
                        // CreditsWorth.
                        result.Earned = items.Where(x => courseIDs.Contains(x.CourseID)).Sum(x => x.CreditTypeEarnCredit && x.AssessmentEarnsCredit ? x.ClassCredits * x.RegPercentOfCredit / 100m : 0m)
                            + areaOutside.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID && outsideAssessmentIDs.Contains(a.OutsideAssessmentID)).Sum(a => a.CreditsWorth);
                        return result;
                    }).ToList();
                    return full;
                }
            }
        }
        #endregion
                

        #region SystemFilters       
        public class SystemFilters
        {
        }
        #endregion
        
        
        #region Cascading Deletes
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Called before this join is deleted; any other object type is accepted without
            /// checks.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var retVal = ValidationResultCollection.Success;

                var item = to_delete as CoreRequirementJoin;
                if (item == null)
                    return retVal;

                // Runs under a read-committed transaction that is completed only on success, so an
                // area delete that fails rolls back the areas already removed.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var extra_records = "";
                    var count = 0;

                    // Finds the areas that belong to this join.
                    var CoreRequirementAreas = CoreRequirementArea.App.GetByCoreRequirementJoinID(item.CoreRequirementJoinID, null);
                    if (CoreRequirementAreas != null && CoreRequirementAreas.TotalRecords > 0)
                    {
                        // When confirmed, each area is deleted with confirmation set, results are
                        // accumulated, and the first failure returns at once without completing
                        // the scope.
                        if (Confirmed)
                        {
                            foreach (var area in CoreRequirementAreas)
                            {
                                retVal += CoreRequirementArea.App.Delete(area.CoreRequirementAreaID, true);
                                if (!retVal.WasSuccessful)
                                    return retVal;
                            }
                        }
                        else
                        {
                            // When unconfirmed, nothing is deleted; the count feeds the message,
                            // for example 3 areas gives "<b>3</b> Core Requirement Areas will also
                            // be deleted.".
                            count = CoreRequirementAreas.TotalRecords.GetValueOrDefault();
                            if (count > 0)
                                extra_records += String.Format("<b>{0}</b> Core Requirement Areas will also be deleted.<br/>", count);
                        }
                    }

                    // The RemoveWarning result asks the user to confirm, after which the delete is
                    // expected to be repeated with Confirmed true.
                    if (!String.IsNullOrEmpty(extra_records) && retVal.WasSuccessful)
                        retVal.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RemoveWarning, Message = "Are you sure you want to delete this record?<br/><br/>" + extra_records });


                    // Marks the transaction to commit; leaving the using block without this rolls
                    // it back.
                    if (retVal.WasSuccessful)
                        scope.Complete();
                    return retVal;
                }
            }


        }
        #endregion


        #region Full
        /// <summary>
        /// Gives the extended type its own XML name and namespace for serialization.
        /// </summary>
        [XmlType("CoreRequirementJoinFull", Namespace = "https://www.schemas.example/schemas/CoreRequirementJoinFull")]
        public class Full : CoreRequirementJoin, IExtend<CoreRequirementJoin, CoreRequirementJoin.Full>
        {
            public Full() : base() { }
            
            /// <summary>
            /// Fills this instance from the given object or argument array through
            /// ApplicationCommon.Apply, for example a data row in
            /// GetFullRequirementSummaryForStudent.
            /// </summary>
            public Full(Object obj) : base()
            {
                ApplicationCommon.Apply(this, obj);
            }
            
            public Full(Object[] args) : base()
            {
                ApplicationCommon.Apply(this, args);
            }
            
            /// <summary>
            /// Filled from the core requirement's Title, per the foreign key mapping, and set
            /// directly by the student summary.
            /// </summary>
            [DataField]
            [NiceName("Core Requirement")]
            public String CoreRequirementTitle { get; set; }
            
            [DataField]
            [NiceName("Program")]
            public String ProgramTitle { get; set; }
            
            [DataField]
            [NiceName("Program Group")]
            public String ProgramGroupTitle { get; set; }
            
            /// <summary>
            /// Filled through the AdditionalSelections entry of the same name.
            /// </summary>
            public Boolean CoreRequirementActive { get; set; }
            
            public Int32? ProgramGroupOrder { get; set; }
            
            public Int32? ProgramOrder { get; set; }

            /// <summary>
            /// Set by GetFullRequirementSummaryForStudent, one entry per area in Order sequence.
            /// </summary>
            public List<CoreRequirementArea.Full> Areas { get; set; }

            public String SummaryDescription { get; set; }

        }
        #endregion


        #region CoreRequirementJoin PickList
        /// <summary>
        /// Defines a pick list called "CoreRequirementJoinPickList".
        /// </summary>
        public class CoreRequirementJoinPickList : PickList
        {
            /// <summary>
            /// Lists joins sorted by CaptureType by default; a ParameterDictionary key holding a
            /// non-null CoreRequirementJoinID narrows the search to that ID.
            /// </summary>
            public override List<PickListItem> GetItems(Object key)
            {
                #region Prep
                List<PickListItem> retVal = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "CaptureType");

                PagedResult<CoreRequirementJoin.Full> list = null;
                bool perform_lookup = true;
                #endregion

                

                #region Process Key
                ParameterDictionary param = key as ParameterDictionary;

                if (param != null && param.ContainsKey("CoreRequirementJoinID"))
                {
                    var CoreRequirementJoinID = param["CoreRequirementJoinID"];
                    if (CoreRequirementJoinID != null)
                        modifier.AddSearch("CoreRequirementJoinID", CoreRequirementJoinID.ToString());
                }
				
                #endregion

                #region Lookup
                if (perform_lookup)
                {
                        list = App.Search(modifier);
                }
                #endregion

                #region Build return value
                // An empty or missing result becomes a single "None to display" item instead of an
                // empty list.
                if (list == null || list.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display") };

                // Each item shows CaptureType as its text and uses the join ID, as a string, as
                // its value.
                foreach (CoreRequirementJoin.Full item in list)
                    retVal.Add(new PickListItem(Convert.ToString(item.CaptureType), Convert.ToString(item.CoreRequirementJoinID)));
                #endregion


                return retVal;
            }

            /// <summary>
            /// Always reports CoreRequirementJoin; assignments are discarded.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(CoreRequirementJoin); }
                set { /* ignore */ }
            }
            
            /// <summary>
            /// Names the view used to browse for a join from this pick list.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.CoreRequirementJoinView); }
            }
        }
        #endregion
    }

}

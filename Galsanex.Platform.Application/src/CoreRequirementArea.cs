/*
 * Defines the core requirement area record: a titled credit requirement that belongs to one core
 * requirement join and has an Order position, with OrderedTrait naming CoreRequirementJoinID as
 * the parent for ordering. Field attributes describe required, searchable, hidden and
 * default-valued columns. The nested App adds queries for areas not yet linked to a given course
 * or course template, areas under one join, and new records prefilled from a join. The class is
 * marked with the CascadingDelete attribute, whose class removes linked course and course-template
 * join rows on a confirmed delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    [CoreRequirementArea.CascadingDelete]
    [OrderedTrait(OrderPerParentPropertyName = "CoreRequirementJoinID", OrderPropertyName = "Order")]
    public partial class CoreRequirementArea: GalsanexPlatformObject<CoreRequirementArea, tw_CoreRequirementArea>
    {
        #region Public Fields
        /// <summary>
        /// Primary key, hidden and disabled in edit views. The picklist returns it as each item's
        /// value, and the cascading delete uses it to find dependent join rows.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UniqueInstantiated)]
        [IsRequired()]
        [NiceName("Core Requirement Area")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid CoreRequirementAreaID { get; set; }        
        
        /// <summary>
        /// Parent join, chosen from the CoreRequirementJoin picklist. GetByCoreRequirementJoinID
        /// and NewWithCoreRequirementJoinID key on this field, and it is the parent property for
        /// ordering.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirementJoin.CoreRequirementJoinPickList), Mode = PicklistMode.Select)]
        [ForeignKey(typeof(CoreRequirementJoin), "CaptureType", "CoreRequirementJoinTitle", "Core Requirement Join")]
        [IsRequired()]
        [NiceName("Core Requirement Join")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        public Guid CoreRequirementJoinID { get; set; }
        
        [IsRequired()]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }
        
        [IsRequired()]
        [NiceName("Credits Required")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        public decimal CreditsRequired { get; set; }
        
        /// <summary>
        /// Position of the area among the areas sharing its CoreRequirementJoinID, per the
        /// class-level OrderedTrait.
        /// </summary>
        [IsRequired()]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Searchable()]
        public int Order { get; set; }
        
        /// <summary>
        /// Created and Modified default to today on a new record and are disabled in forms.
        /// CreatedBy and ModifiedBy are nullable, so records can exist without a user id.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Today)]
        public DateTime Created { get; set; }
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }
        
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Today)]
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }
        #endregion
        
        public CoreRequirementArea()
        {
        }
        
        public CoreRequirementArea(tw_CoreRequirementArea obj)
            : base(obj)
        {
        }
        
        /// <summary>
        /// Every call builds a fresh PlatformDataContext that the caller must dispose.
        /// CommandTimeout is in seconds, so 600 * 60 = 36000 seconds, or ten hours per command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
                {
                    CommandTimeout = 600 * 60
                };
        }
        
        /// <summary>
        /// GetDataContext is an instance method, so a throwaway instance is created to reach it
        /// from static code. Each read returns a new context, which is why App methods wrap it in
        /// using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new CoreRequirementArea().GetDataContext() as PlatformDataContext;
            }
        }
        
        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type CoreRequirementArea does not have its SystemClassId set!");
        }
        
        public override string SecurableName
        {
            get
            {
                return "CoreRequirementArea";
            }
        }        

        #region nested classes
        public partial class App: GalsanexCrudApplicationLogic<CoreRequirementArea, tw_CoreRequirementArea, Full, Guid, CoreRequirementArea.App>
        {
            /// <summary>
            /// Anti-join: takes the base search query filtered by the modifier and drops every area
            /// whose id appears in a course join row for CourseID. Apply then sorts and pages it.
            /// For example, if areas A and B are linked to the course, every area except A and B is
            /// returned. The as cast gives null if Apply returns another type.
            /// </summary>
            public static Common.Lib.PagedResult<CoreRequirementArea.Full> GetNotInCourse(Guid CourseID, Common.Lib.QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return (from a in search_query(ctx, modifier)
                            where !(from b in ctx.tw_CoreRequirementAreaJoinCourses
                                    where b.CourseID == CourseID
                                    select b.CoreRequirementAreaID).Contains(a.CoreRequirementAreaID)
                            select a).Apply(ctx, modifier) as Common.Lib.PagedResult<CoreRequirementArea.Full>;
                }
            }

            /// <summary>
            /// Same anti-join as GetNotInCourse, but against course-template join rows for
            /// CourseTemplateID.
            /// </summary>
            public static Common.Lib.PagedResult<CoreRequirementArea.Full> GetNotInCourseTemplate(Guid CourseTemplateID, Common.Lib.QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return (from a in search_query(ctx, modifier)
                            where !(from b in ctx.tw_CoreRequirementAreaJoinCourseTemplates
                                    where b.CourseTemplateID == CourseTemplateID
                                    select b.CoreRequirementAreaID).Contains(a.CoreRequirementAreaID)
                            select a).Apply(ctx, modifier) as Common.Lib.PagedResult<CoreRequirementArea.Full>;
                }
            }

            /// <summary>
            /// Adds a Guid column filter to the given modifier, or to a new one when null, then
            /// runs the standard Search. A caller's modifier keeps the added filter after the call.
            /// </summary>
            public static Common.Lib.PagedResult<CoreRequirementArea.Full> GetByCoreRequirementJoinID(Guid CoreRequirementJoinID, Common.Lib.QueryModifier modifier = null)
            {
                modifier = modifier ?? new Common.Lib.QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("CoreRequirementJoinID", typeof(Guid).ToString(), CoreRequirementJoinID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates a new record through the base New with CoreRequirementJoinID preset from the
            /// parameter dictionary.
            /// </summary>
            public static CoreRequirementArea NewWithCoreRequirementJoinID(Guid CoreRequirementJoinID)
            {
                var obj = New(new Common.Lib.ParameterDictionary().AddTo("CoreRequirementJoinID", CoreRequirementJoinID));

                return obj;
            }

            /// <summary>
            /// Maps the extra Full property names to expressions that follow navigation links from
            /// the area to its join, and from the join to the requirement, program and program
            /// group. Each key must match a Full property name.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CoreRequirementArea, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)             
            {
                var ret = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CoreRequirementArea, object>>>();
                ret.Add("CoreRequirementTitle", x => x.tw_CoreRequirementJoin.tw_CoreRequirement.Title);
                ret.Add("CaptureType", x => x.tw_CoreRequirementJoin.CaptureType);
                ret.Add("ProgramTitle", x => x.tw_CoreRequirementJoin.tw_Program.Title);
                ret.Add("ProgramGroupTitle", x => x.tw_CoreRequirementJoin.tw_ProgramGroup.Title);

                return ret;
            }

            /// <summary>
            /// Always builds a blank Full first. When a join id is given, it is replaced by one
            /// that has the join id set. The four display titles are then copied from that join's
            /// Full view. If the join is not found, the join id stays set and the titles stay null.
            /// </summary>
            public static CoreRequirementArea.Full NewFull(Guid? CoreRequirementJoinID)
            {
                var obj = new CoreRequirementArea.Full(New());

                if (CoreRequirementJoinID.HasValue)
                {
                    obj = new CoreRequirementArea.Full(NewWithCoreRequirementJoinID(CoreRequirementJoinID.Value));

                    var join = CoreRequirementJoin.App.GetFull(CoreRequirementJoinID.Value);
                    if (join != null)
                    {
                        obj.CaptureType = join.CaptureType;
                        obj.ProgramGroupTitle = join.ProgramGroupTitle;
                        obj.ProgramTitle = join.ProgramTitle;
                        obj.CoreRequirementTitle = join.CoreRequirementTitle;
                    }
                }

                return obj;
            }
        }
        #endregion

        #region SystemFilters
        public partial class SystemFilters
        {
            #region SystemFilters
            public SystemFilters()
            {
            }
            #endregion
        }
        #endregion
    }
}

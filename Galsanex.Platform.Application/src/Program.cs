using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using System.Web;

using System.Web.SessionState;
using System.Web.UI;
using JalmeVo;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[GenerateOrder(
		"ProgramID",
		"Title",
		"Description",
		"Abbreviation",
		"DefaultDegreeTypeID",
		"DefaultCreditTypeID",
		"ParentProgramID",
		"Order",
		"Active",
		"UpgradeProgramID"
	)]
	[Program.CascadingDelete]
	[OrderedTrait]
	public partial class Program : GalsanexPlatformObject<Program, tw_Program>, IFilterable
	{
		// This attribute is used by the CRUDASPX page to automcatically generate a modify screen
		// using Reflection.  There are many options, but the comments in the sections below will
		// explain some of them.
		
		#region Galsanex Generated Section DBColumns Don't Modify
	
		/// <summary>		
		/// This property refers to "ProgramID" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Disabled]
		[Hidden]
		[Sortable]
		[IsRequired]
		[PrimaryKey]
		[DoNotEncode]
		[NewValue((NewValue.SpecialValue)(-666666))]
		[NiceName("Program")]
		public System.Guid ProgramID
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Title" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[IsRequired]
		[Searchable]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[NiceName("Title")]
		public string Title
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Description" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[IsTextArea]
		[DoNotEncode]
		[StringLength(1000)]
		[NewValue("")]
		[NiceName("Description")]
		public string Description
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Abbreviation" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[IsRequired]
		[DoNotEncode]
		[StringLength(50)]
		[NewValue("")]
		[NiceName("Abbreviation")]
		public string Abbreviation
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "DefaultDegreeTypeID" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(DegreeType),"Title","DefaultDegreeTypeTitle","DefaultDegreeType")]
		[PicklistField(PicklistName = typeof(DegreeType.DegreeTypePickList), Mode = PicklistMode.Select)]
		[DoNotEncode]
		[NewValue((NewValue.SpecialValue)(-666664))]
		[NiceName("Default Degree Type")]
		public System.Guid? DefaultDegreeTypeID
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "DefaultCreditTypeID" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(CreditType),"Title","DefaultCreditTypeTitle","DefaultCreditType")]
		[PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.Select)]
		[DoNotEncode]
		[NewValue((NewValue.SpecialValue)(-666664))]
		[NiceName("Default Credit Type")]
		public System.Guid? DefaultCreditTypeID
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "ParentProgramID" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(Program),"Title","ParentProgramTitle","ParentProgram")]
		[PicklistField(PicklistName =typeof(Program.ProgramPickList), Mode = PicklistMode.Select)]
		[DoNotEncode]
		[NiceName("Parent Program")]
		public System.Guid? ParentProgramID
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Order" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[IsRequired]
		[DoNotEncode]
		[NiceName("Order")]
		public int Order
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "UpgradeProgramID" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[ForeignKey(typeof(Program), "Title", "UpgradeProgramTitle", "UpgradeProgram")]
		[PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Select)]
		[DoNotEncode]
		[NiceName("Upgrade Program")]
		public System.Guid? UpgradeProgramID
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Active" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[DoNotEncode]
		[NewValue(true)]
		[NiceName("Active")]
		public bool Active
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "YearsTilGraduation" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[DoNotEncode]
		[NiceName("Years Til Graduation")]
		public int? YearsTilGraduation
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "DontIncludeInNewFamilies" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[BoolDisplay("Yes","No","unknown")]
		[DoNotEncode]
		[NewValue(false)]
		[NiceName("Dont Include In New Families")]
		public bool? DontIncludeInNewFamilies
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "DontShowInPortal" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[BoolDisplay("Yes","No","unknown")]
		[DoNotEncode]
		[NewValue(false)]
		[NiceName("Dont Show In Portal")]
		public bool DontShowInPortal
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Created" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Disabled]
		[IsRequired]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.Date)]
		[DoNotEncode]
		[NewValue((NewValue.SpecialValue)(-666665))]
		[NiceName("Created")]
		public DateTime Created
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "CreatedBy" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]
		[NiceName("Created By")]
		public System.Guid? CreatedBy
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "Modified" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Disabled]
		[IsRequired]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.Date)]
		[DoNotEncode]
		[NewValue((NewValue.SpecialValue)(-666665))]
		[NiceName("Modified")]
		public DateTime Modified
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "ModifiedBy" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]
		[NiceName("Modified By")]
		public System.Guid? ModifiedBy
		{
			get;
			set;
		}
	
		/// <summary>		
		/// This property refers to "GradeLevel" column in the "tw_Program" table.
		/// </summary>
		[DataField]
		[Sortable]
		[DoNotEncode]
		[NiceName("Grade Level")]
		public int? GradeLevel
		{
			get;
			set;
		}
	    
		#endregion
		
		// Default Constructor
		public Program():base()
		{		
		}

		public Program(tw_Program obj):base(obj)
		{
		}

		/// <summary>
		/// This is the default FULL constructor class that gets generated by Galsanex, to make it easy to represent the object
		/// in XML or JSON format.
		/// </summary>
		[XmlType("ProgramFull", Namespace="https://www.schoolsuite.example/schemas/ProgramFull")]
		public class Full:Program, IExtend<Program, Full>
		{
			public Full():base()
			{

			}
			
			public Full(object obj):base()
			{
				ApplicationCommon.Apply(this, obj);
			}
			
			public Full(object[] args):base()
			{
				ApplicationCommon.Apply(this, args);
			}
		
			#region Foreign Key Objects Generated By Galsanex
			/// <summary>
			/// This property gets populated when you do a SELECT that includes a JOIN, and the
			/// title is requested to be included in the JSON for the "DefaultDegreeTypeTitle" property.
			/// </summary>
			[DataField]
			[NiceName("Default Degree Type")]
			public string DefaultDegreeTypeTitle
			{
				get;
				set;
			}
	 	
			/// <summary>
			/// This property gets populated when you do a SELECT that includes a JOIN, and the
			/// title is requested to be included in the JSON for the "ParentProgramTitle" property.
			/// </summary>
			[DataField]
			[NiceName("Parent Program")]
			public string ParentProgramTitle
			{
				get;
				set;
			}
			#endregion
			
			#region Foreign Key Objects Generated By Galsanex
			/// <summary>
			/// This property gets populated when you do a SELECT that includes a JOIN, and the
			/// title is requested to be included in the JSON for the "UpgradeProgramTitle" property.
			/// </summary>
			[DataField]
			[NiceName("Upgrade Program")]
			public string UpgradeProgramTitle
			{
				get;
				set;
			}
			#endregion
			
			#region Foreign Key Objects Generated By Galsanex
			/// <summary>
			/// This property gets populated when you do a SELECT that includes a JOIN, and the
			/// title is requested to be included in the JSON for the "DefaultCreditTypeTitle" property.
			/// </summary>
			[DataField]
			[NiceName("Default Credit Type")]
			public string DefaultCreditTypeTitle
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public bool Include
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public int? ReenrollmentCount
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public int? AllStudentsCount
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public Program UpgradeProgram
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public Program DowngradeProgram
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public string NotQualified
			{
				get;
				set;
			}
			#endregion
			
			#region Temp Fields Generated By Galsanex
			public string LeadIssues
			{
				get;
				set;
			}
			#endregion
		}
		
		public override DataContext GetDataContext()
		{
			// LINQ to SQL counts CommandTimeout in seconds, so 36000 allows a query to run for up
			// to 10 hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// Every access builds a new context, and the caller owns it and must dispose it,
				// as the using blocks here do.
				return new Program().GetDataContext() as PlatformDataContext;
			}
		}
		
		/// <summary>
		/// This method is from the IFilterable interface which allows any CRUD ASPX page to obtain Filter Counts.
		/// </summary>
		/// <param name="FilterIDOrFilterConditionID">This could be a "Filter" or a "FilterCondition" </param>
		/// <returns>The total number of results</returns>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			
			var qm = new QueryModifier();
			
			// FilterID accepts either a filter id or a filter condition id.
			qm.FilterID = FilterIDOrFilterConditionID;
			
			using (var ctx = NewDataContext)
			{
				// The count runs on the same search query the list uses, so both see the same rows
				// for a given filter.
				var query = Program.App.search_query(ctx, qm);
										
				return query.Apply(ctx, qm).Count();
			}
			
		}
		
		public static PagedResult<Full> Search() { return App.Search(null); }

		#region Galsanex Generated Section AppClass Don't Modify
		public partial class App : GalsanexCrudApplicationLogic<Program, tw_Program, Program.Full, System.Guid, Program.App>
		{

		
			/// <summary> 
			/// This method perfoms a bulk data query.
			/// </summary>
			public static PagedResult<Program.Full> GetNotInCourse(Guid CourseID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var table = ProgramJoinCourse.App.table(ctx);
		
					var query = search_query(ctx, modifier);
		
					// Programs not yet linked to the course, with the exclusion done as a subquery
					// in the same SQL statement. Paging is applied while ctx is still open.
					var paged = query.Where(a => !table.Where(b => b.CourseID == CourseID).Select(b => b.ProgramID).Contains(a.ProgramID)).Apply(ctx, modifier);
		
					return paged;
				}
				
			}
			
			/// <summary> 
			/// This method perfoms a bulk data query.
			/// </summary>
			public static PagedResult<Program.Full> GetNotInLeadEnrollmentConfiguration(Guid LeadEnrollmentConfigurationID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var table = LeadEnrollmentConfigurationJoinProgram.App.table(ctx);
		
					var query = search_query(ctx, modifier);
		
					var paged = query.Where(a => !table.Where(b => b.LeadEnrollmentConfigurationID == LeadEnrollmentConfigurationID).Select(b => b.ProgramID).Contains(a.ProgramID)).Apply(ctx, modifier);
		
					return paged;
				}
				
			}
			
			/// <summary> 
			/// This method perfoms a bulk data query.
			/// </summary>
			public static PagedResult<Program.Full> GetNotInTerm(Guid TermID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var table = TermJoinProgram.App.table(ctx);
		
					var query = search_query(ctx, modifier);
		
					var paged = query.Where(a => !table.Where(b => b.TermID == TermID).Select(b => b.ProgramID).Contains(a.ProgramID)).Apply(ctx, modifier);
		
					return paged;
				}
				
			}
			
			/// <summary> 
			/// This method perfoms a bulk data query.
			/// </summary>
			public static PagedResult<Program.Full> GetNotInProgramGroup(Guid ProgramGroupID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var table = ProgramGroupJoinProgram.App.table(ctx);
		
					var query = search_query(ctx, modifier);
		
					var paged = query.Where(a => !table.Where(b => b.ProgramGroupID == ProgramGroupID).Select(b => b.ProgramID).Contains(a.ProgramID)).Apply(ctx, modifier);
		
					return paged;
				}
				
			}
			
			/// <summary> 
			/// This method filters by the DefaultDegreeTypeID Column.
			/// </summary>
			public static PagedResult<Program.Full> GetByDefaultDegreeTypeID(Guid DefaultDegreeTypeID, QueryModifier modifier = null)
			{
				// A passed-in modifier is changed in place: the column filter is added to the
				// caller's object, so reusing it across calls keeps the earlier filters.
				modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DefaultDegreeTypeID", "System.Guid", DefaultDegreeTypeID.ToString()));
                return Search(modifier);
			}
			
			/// <summary>
			/// This method pre-populates a new model with the DefaultDegreeTypeID Column populated.
			/// </summary>
			public static Program NewWithDefaultDegreeTypeID(Guid DefaultDegreeTypeID)
			{
				return New(new ParameterDictionary().AddTo("DefaultDegreeTypeID", DefaultDegreeTypeID));
			}
			
			/// <summary> 
			/// This method filters by the DefaultCreditTypeID Column.
			/// </summary>
			public static PagedResult<Program.Full> GetByDefaultCreditTypeID(Guid DefaultCreditTypeID, QueryModifier modifier = null)
			{
				// Same rule as above: the caller's modifier gets this filter added to it.
				modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DefaultCreditTypeID", "System.Guid", DefaultCreditTypeID.ToString()));
                return Search(modifier);
			}
			
			/// <summary>
			/// This method pre-populates a new model with the DefaultCreditTypeID Column populated.
			/// </summary>
			public static Program NewWithDefaultCreditTypeID(Guid DefaultCreditTypeID)
			{
				return New(new ParameterDictionary().AddTo("DefaultCreditTypeID", DefaultCreditTypeID));
			}
		#endregion
		
		
		
		#region Program Specific App Class Extensions
	
		/// <summary>
		/// Active programs in the group, ordered by the group's join order.
		/// </summary>
		public static List<Program> GetForAttendanceOn(Guid ProgramGroupID)
		{
            using (PlatformDataContext ctx = NewDataContext)
			{
				var programs = ctx.tw_Programs;
				var pgjps = ctx.tw_ProgramGroupJoinPrograms;

				var query = from p in programs
							join pgjp in pgjps on p.ProgramID equals pgjp.ProgramID
							where pgjp.ProgramGroupID == ProgramGroupID
							where p.Active
							orderby pgjp.Order
							select new Program(p);

				List<Program> list = new List<Program>();

				// A program joined to the group more than once is kept only once, at the position
				// of its lowest-ordered join row.
				foreach (Program program in query)
				{
					if(list.Where(x=> x.ProgramID == program.ProgramID).FirstOrDefault() == null)
						list.Add(program);
				}

				return list;
			}
		}

        /// <summary>
        /// Returns null, not an empty list, when no term/program links exist for the logged-in
        /// person. Only programs where the person CanTakeAttendance are kept. Value throws if such
        /// a link has no ProgramID.
        /// </summary>
        public static List<Program> GetForAttendanceOnForLoggedInAssociate(Guid ProgramGroupID)
        {
            var tjps = TermJoinProgramJoinPerson.App.GetForLoggedIn();
            if (tjps == null)
                return null;

            var prog_ids = tjps
                .Where(x => x.CanTakeAttendance)
                .Select(x => x.ProgramID.Value)
                .Distinct()
                .ToList();

            using (PlatformDataContext ctx = NewDataContext)
            {
                var programs = ctx.tw_Programs;
                var pgjps = ctx.tw_ProgramGroupJoinPrograms;

                var query = from p in programs
                            join pgjp in pgjps on p.ProgramID equals pgjp.ProgramID
                            where pgjp.ProgramGroupID == ProgramGroupID
                            where p.Active
                            where prog_ids.Contains(p.ProgramID)
                            orderby pgjp.Order
                            select new Program(p);

                List<Program> list = new List<Program>();

                foreach (Program program in query)
                {
                    if (list.Where(x => x.ProgramID == program.ProgramID).FirstOrDefault() == null)
                        list.Add(program);
                }

                return list;
            }
        }

        /// <summary>
        /// Maps each active top-level program (no ParentProgramID) to all of its active descendants
        /// at any depth. Inactive programs are dropped before the walk, so nothing below an
        /// inactive program is reached through it. An active child of an inactive parent still has
        /// a ParentProgramID, so it is not a key either. Example: A top-level, B and D under A, C
        /// under B gives map[A] = [B, C, D].
        /// </summary>
        public static Dictionary<Guid, List<Guid>> GetProgramMapToTopLevelPrograms()
        {
            var all_programs = Program.App.Search(null).PagedData
                .Where(x => x.Active)
                .ToList();

            Dictionary<Guid, List<Guid>> map = new Dictionary<Guid, List<Guid>>();

            var top_programs = all_programs.Where(x => !x.ParentProgramID.HasValue).ToList();
            foreach (var top_level_program in top_programs)
            {
                var all_sub = GatherSubsFor(top_level_program.ProgramID, all_programs, 0);
                all_sub = all_sub ?? new List<Guid>();

                map[top_level_program.ProgramID] = all_sub;
            }

            return map;
        }

        /// <summary>
        /// Returns the descendants of ParentProgramID found in Programs, depth-first: each direct
        /// child is followed by its own descendants before the next child. The result is never null
        /// and is empty when nothing points at ParentProgramID.
        /// </summary>
        private static List<Guid> GatherSubsFor(Guid ParentProgramID, List<Program.Full> Programs, int DepthCharge)
        {
            if (DepthCharge > 10)
                throw new Exception("There appears to be an infinite loop in Programs!  I'm trying to GatherSubs for "
                    + "Top Level Programs but got deeper than 10!");

            List<Guid> traced = new List<Guid>();
            foreach (var direct_sub in Programs.Where(x => x.ParentProgramID == ParentProgramID))
            {
                traced.Add(direct_sub.ProgramID);

                var recurse = GatherSubsFor(direct_sub.ProgramID, Programs, DepthCharge++);
                if (recurse != null && recurse.Count > 0)
                {
                    traced.AddRange(recurse);
                }
            }

            return traced;
        }
        

		/// <summary>
		/// Exact title match. Titles are not constrained unique here, so with several matches any
		/// one may come back, and null comes back when there is none.
		/// </summary>
		public static Program GetByTitle(string Title)
		{
			using (PlatformDataContext ctx = NewDataContext)
			{
				var query = from p in ctx.tw_Programs where p.Title == Title select new Program(p);
				return query.FirstOrDefault();
			}
		}

		/// <summary>
		/// Abbreviations are not unique, so every match is returned, or an empty list when there is
		/// none.
		/// </summary>
		public static List<Program> GetByAbbreviation(string Abbreviation)
		{
			using (PlatformDataContext ctx = NewDataContext)
			{
				var query = from p in ctx.tw_Programs where p.Abbreviation == Abbreviation select new Program(p);
				return query.ToList();
			}
		}

		/// <summary>
		/// Active top-level programs linked, through an active join row, to a non-reenrollment
		/// enrollment configuration of the super term.
		/// </summary>
		public static List<Program> GetTiedToSuperTermByEnrollmentConfiguration(Guid SuperTermID)
		{
			using (var ctx = NewDataContext)
			{
				var programs = ctx.tw_Programs;
				var leconfigs = ctx.tw_LeadEnrollmentConfigurations;
				var leconprogs = ctx.tw_LeadEnrollmentConfigurationJoinPrograms;

				var query = from p in programs
							where (from l in leconfigs
								   join lp in leconprogs on l.LeadEnrollmentConfigurationID equals lp.LeadEnrollmentConfigurationID
								   where l.SuperTermID == SuperTermID
								   where !lp.tw_LeadWorkflowConfiguration.IsReenrollment
								   where lp.Active
								   select lp.ProgramID).Contains(p.ProgramID)
							where p.ParentProgramID == null
							where p.Active
							orderby p.Order
							select new Program(p) { Order = p.Order };

				return query.ToList();
			}
		}

		/// <summary>
		/// Unlike the method above, this also returns sub-programs and ignores whether the join row
		/// is active.
		/// </summary>
		public static List<Program> GetTiedToSuperTermByEnrollmentConfigurationAll(Guid SuperTermID)
		{
			using (PlatformDataContext ctx = NewDataContext)
			{
				var programs = ctx.tw_Programs;
				var leconfigs = ctx.tw_LeadEnrollmentConfigurations;
				var leconprogs = ctx.tw_LeadEnrollmentConfigurationJoinPrograms;

				var query = from p in programs
							where (from l in leconfigs
								   join lp in leconprogs on l.LeadEnrollmentConfigurationID equals lp.LeadEnrollmentConfigurationID
								   where l.SuperTermID == SuperTermID
								   where !lp.tw_LeadWorkflowConfiguration.IsReenrollment
								   select lp.ProgramID).Contains(p.ProgramID)
							where p.Active
							orderby p.Order
							select new Program(p) { Order = p.Order };

				return query.ToList();
			}
		}

		/// <summary>
		/// Programs linked to the term, whether active or not. A program linked by several join
		/// rows appears once per row.
		/// </summary>
		public static List<Program> GetInTerm(Guid TermID)
		{
			using (var ctx = NewDataContext)
			{
				var programs = ctx.tw_Programs;
				var tjps = ctx.tw_TermJoinPrograms;

				var query = from p in programs
							join tjp in tjps on p.ProgramID equals tjp.ProgramID
							where tjp.TermID == TermID
							select new Program(p);

				return query.ToList();
			}
		}

		/// <summary>
		/// Null only when GetProgramsBetween returns null. The rows are re-sorted by Order whatever
		/// order the ids came in.
		/// </summary>
		public static List<Program.Full> GetFullProgramsBetween(Guid? StartProgramID, Guid? EndProgramID)
		{
			var ids = GetProgramsBetween(StartProgramID, EndProgramID);

			if (ids == null)
				return null;

			using (var ctx = NewDataContext)
			{
				var programs = Program.App.search_query(ctx, null);

				var query = from p in programs
							where ids.Contains(p.ProgramID)
							orderby p.Order
							select new Program.Full(p) { Order = p.Order };

				return query.ToList();
			}	
		}

		/// <summary>
		/// Resolves a start/end pair into program ids ordered by Order. If both are null, every
		/// program is returned. If only one is given, or both are equal, only that id is returned
		/// and it is not checked against the table. If both are given, programs are walked in Order
		/// from start through end inclusive.
		/// </summary>
		public static List<Guid> GetProgramsBetween(Guid? StartProgramID, Guid? EndProgramID)
		{
			List<Guid> pIDs = new List<Guid>();

			if (EndProgramID == null || StartProgramID == null || StartProgramID == EndProgramID)
			{
				//Means start and end are the same, or only one of them is given
				if (StartProgramID != null)
					pIDs.Add(StartProgramID.Value);
				else if (EndProgramID != null)
					pIDs.Add(EndProgramID.Value);
				else
				{
					//Means everythign is null so just return everything in the order they appear..
					var programs = Program.App.Search(null);
					pIDs =
						(from pair in programs orderby pair.Order select pair.ProgramID)
							.ToList();
				}
			}
			else
			{
				var programs = Program.App.Search(null);

				bool StartReached = false;
				// Example with orders A=1, B=2, C=3, D=4: start B, end D gives [B, C, D]. Start D,
				// end B reaches B first, adds it as the end, stops, and gives [B]. If the end id
				// is never met, everything from the start to the last program is returned.
				foreach (var program in programs.OrderBy(x => x.Order))
				{
					if (program.ProgramID == StartProgramID)
						StartReached = true;

					if (StartReached)
						pIDs.Add(program.ProgramID);

					if (program.ProgramID == EndProgramID)
					{
						// The end id is added even when the start was never reached, so an end
						// that sorts before the start still yields a one-item list.
						if (!pIDs.Contains(EndProgramID.Value))
							pIDs.Add(EndProgramID.Value);

						break;
					}

				}

			}

			return pIDs;
		}

		/// <summary>
		/// Returns null when the lead does not exist. Otherwise it returns programs with at least
		/// one term in the new super term, sorted by Order.
		/// </summary>
		public static List<Program.Full> GetEligibleForLeadReenrollment(Guid LeadID, Guid NewSuperTermID)
		{
			Lead lead = Lead.App.Get(LeadID);

			if (lead == null)
				return null;

			using (var ctx = NewDataContext)
			{
				var programs = Program.App.search_query(ctx, null);

				var query = from p in programs
							where (from x in ctx.tw_TermJoinPrograms
								   join t in ctx.tw_Terms on x.TermID equals t.TermID
								   where t.SuperTermID == NewSuperTermID
								   select x.ProgramID).Contains(p.ProgramID)
							select p;


				var result = query.OrderBy(x => x.Order).ToList();

				return result;
			}
		}
		
		#endregion

		#region Reports Support

		/// <summary>
		/// The choice strings are compared exactly and are case-sensitive. Null is returned when no
		/// branch applies.
		/// </summary>
		public static List<Guid> GetListOfProgramsManagedForProgramChoice(string ProgramChoice, Guid? ProgramID, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID)
		{
			if (ProgramChoice == "By Program" && ProgramID != null)
			{
				return new List<Guid>() { ProgramID.Value };
			}
			else if (ProgramChoice == "By Program Group" && ProgramGroupID != null)
			{
				// Ids come back in the order the join rows are returned, and a program joined
				// twice appears twice.
				var program_groups_joined = ProgramGroupJoinProgram.App.GetByProgramGroupID(ProgramGroupID.Value, null);

				return program_groups_joined.Select(x => x.ProgramID).ToList();
			}
			else if (ProgramChoice == "By Range" && StartProgramID != null || EndProgramID != null)
			{
				return GetProgramsBetween(StartProgramID, EndProgramID);

			}
			else
				return null;
		}
		#endregion

			/// <summary>
			/// The programs offered in the terms of an academic year, one per term/program join (a
			/// program offered in several of its terms comes once per term).
			/// </summary>
			public static List<Program.Full> GetBySuperTermID(Guid SuperTermID)
			{
				using (var ctx = NewDataContext)
				{
					var q = from tjp in ctx.tw_TermJoinPrograms
							join t in ctx.tw_Terms on tjp.TermID equals t.TermID
							join p in search_query(ctx, null) on tjp.ProgramID equals p.ProgramID
							where t.SuperTermID == SuperTermID
							select p;
					return q.ToList();
				}
			}
		} 

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs in two passes. Without Confirmed it only counts dependent curricula and join
			/// rows and adds one Confirmation result listing them. With Confirmed it deletes those
			/// rows. Admissions always block the delete, and a non-Program argument returns success
			/// untouched.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection collection = ValidationResultCollection.Success;


				// Any other type passed in is ignored and reported as success.
				Program program = to_delete as Program;
				if (program == null)
					return collection;

				// All steps share one read-committed scope. Disposing it without Complete, after a
				// failed result or a thrown exception, rolls back the work enlisted in it.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					string AdditionalConfirm = "";


					var Admissions = Admission.App.GetByAdmittedProgramID(program.ProgramID, null);
					// Admissions are reported as an exception, not deleted. Later steps still run,
					// but WasSuccessful is then false, so the scope is not completed and no
					// confirmation is added.
					if (Admissions != null && Admissions.TotalRecords > 0)
						collection += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Programs",
							Admissions.TotalRecords));

					int CurriculaCount = 0;
					var Curriculas = Curricula.App.GetByProgramID(program.ProgramID, null);
					if (Curriculas != null && Curriculas.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (Curricula curricula in Curriculas)
								collection += Curricula.App.Delete(curricula.CurriculaID, true);
						}
						else
						{
							CurriculaCount = Curriculas.TotalRecords.Value;
							if (CurriculaCount > 0)
								AdditionalConfirm += string.Format("<b>{0}</b> Curriculas will also be deleted.<br/>", CurriculaCount);
						}
					}

					//Programs with a Parent Program set get that association removed so a Program
					//with children Programs can be deleted
					var qm_with_parents = QueryModifier.SingleColumnFilter("ParentProgramID", program.ProgramID);
					var programs_with_parents = Program.App.Search(qm_with_parents);
					foreach (Program.Full program_with_parent in programs_with_parents)
					{
						// Children are detached rather than deleted, so their ParentProgramID no
						// longer refers to the row being removed.
						program_with_parent.SetValue<Guid?>("ParentProgramID", null);
						collection += Program.App.Update(program_with_parent);
					}

					//this is very bad - make sure it doesn't exist
					if (program.ProgramID == program.UpgradeProgramID)
						throw new Exception("Cannot delete the Program because it is it's own Upgrade Program."
							+ "  Please remove the Upgrade Program then try deleting again.");

					var qm_with_upgrade = QueryModifier.SingleColumnFilter("UpgradeProgramID", program.ProgramID);
					var programs_with_upgrade = Program.App.Search(qm_with_upgrade);
					foreach (Program.Full program_with_upgrade in programs_with_upgrade)
					{
						// Other programs that named this one as their upgrade keep existing with
						// no upgrade program.
						program_with_upgrade.SetValue<Guid?>("UpgradeProgramID", null);
						collection += Program.App.Update(program_with_upgrade);
					}



					int ProgramGroupJoinProgramCount = 0;
					var ProgramGroupJoinPrograms = ProgramGroupJoinProgram.App.GetByProgramID(program.ProgramID, null);
					if (ProgramGroupJoinPrograms != null && ProgramGroupJoinPrograms.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (ProgramGroupJoinProgram pgjp in ProgramGroupJoinPrograms)
								collection += ProgramGroupJoinProgram.App.Delete(pgjp.ProgramGroupJoinProgramID, true);
						}
						else
						{
							ProgramGroupJoinProgramCount = ProgramGroupJoinPrograms.TotalRecords.Value;
							if (ProgramGroupJoinProgramCount > 0)
								AdditionalConfirm += string.Format("<b>{0}</b> Program Group Join Programs will also be deleted.<br/>", ProgramGroupJoinProgramCount);
						}
					}

					int ProgramJoinCourseCount = 0;
					var ProgramJoinCourses = ProgramJoinCourse.App.GetByProgramID(program.ProgramID, null);
					if (ProgramJoinCourses != null && ProgramJoinCourses.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (ProgramJoinCourse pjc in ProgramJoinCourses)
								collection += ProgramJoinCourse.App.Delete(pjc.ProgramJoinCourseID, true);
						}
						else
						{
							// Only the count is taken here; the rows are deleted on the confirmed
							// pass.
							ProgramJoinCourseCount = ProgramJoinCourses.TotalRecords.Value;
							if (ProgramJoinCourseCount > 0)
								AdditionalConfirm += string.Format("<b>{0}</b> Program Join Courses will also be deleted.<br/>", ProgramJoinCourseCount);
						}
					}

					int TermJoinProgramCount = 0;
					var TermJoinPrograms = TermJoinProgram.App.GetByProgramID(program.ProgramID, null);
					if (TermJoinPrograms != null && TermJoinPrograms.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (TermJoinProgram tjp in TermJoinPrograms)
								collection += TermJoinProgram.App.Delete(tjp.TermJoinProgramID, true);
						}
						else
						{
							TermJoinProgramCount = TermJoinPrograms.TotalRecords.Value;
							if (TermJoinProgramCount > 0)
								AdditionalConfirm += string.Format("<b>{0}</b> Term Join Programs will also be deleted.<br/>", TermJoinProgramCount);
						}
					}

					// On a confirmed pass AdditionalConfirm stays empty, so the confirmation
					// prompt appears only on the counting pass and only when nothing has failed.
					if (!string.IsNullOrEmpty(AdditionalConfirm)
						&& collection.WasSuccessful)
					{
						collection.AddResult(new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + AdditionalConfirm
						});
					}

					if (collection.WasSuccessful)
						scope.Complete();




					return collection;
				}
			}
		}
		
		public class SystemFilters
		{

		} 

		public override int GetSystemClassId()
		{
			return 103;
		}
		
		public override string SecurableName
		{
			get
			{
				return "Program";
			}

		}
		
		#region Galsanex Generated Partial Classes
		
		public class ProgramPickList : PickList
		{
			public override Type OperatingOnType
			{
				get { return typeof(Program); }
				set {}
			}

			public override Type FinderType
			{
				get { return typeof(ProgramView); }
			}

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                // Programs come sorted by Order and only active ones become items. When no program
                // exists at all, a single "None to display" item with a null value is returned.
                // When programs exist but all are inactive, the list is empty.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Order");

                PagedResult<Program.Full> Programs = null;
                Programs = Program.App.Search(qm);

                if (Programs == null || Programs.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                        {
                            new PickListItem("None to display", null)
                        };
                }

                // Inside this loop Program names the item, not the type.
                foreach (var Program in Programs.OrderBy(x => x.Order))
                {
                    if (Program.Active)
                        items.Add(new PickListItem(Program.Title.ToString(), Program.ProgramID.ToString()));
                }

                return items;
            }
		}
		#endregion
	}
}

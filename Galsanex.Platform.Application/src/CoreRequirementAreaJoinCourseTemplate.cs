/*
 * Stores a join record that links one core requirement area to one course template, and declares
 * its stored fields and their form behaviour through attributes. The nested App class builds
 * filtered searches, creates new records with one key already set, and looks up a record by its
 * pair of keys. AddTo and the Validates check both use App.Get on that pair, so a pair is only
 * stored once. Full adds title columns that come from the AdditionalSelections projections or from
 * NewFull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Views;
using tw = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[Validates]
	[CascadingDelete]
	public class CoreRequirementAreaJoinCourseTemplate : GalsanexPlatformObject<CoreRequirementAreaJoinCourseTemplate, tw_CoreRequirementAreaJoinCourseTemplate>
	{

		[NiceName("Core Requirement Area Join Course Template")]
		[Sortable, DataField, DoNotEncode]
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired, Hidden]
		[Disabled]
		public Guid CoreRequirementAreaJoinCourseTemplateID { get; set; }

		[NiceName("Core Requirement Area")]
		[Sortable, DataField, DoNotEncode]
		[UniqueValue(UniqueOnPropertyName = "CourseTemplateID")]
		[ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
		[IsRequired, PicklistField(PicklistName = typeof(CoreRequirementAreasForCoreRequirementJoinPickList), DynamicPropertyName = "CoreRequirementJoinID", Mode = PicklistMode.Dropdown)]
		public Guid CoreRequirementAreaID { get; set; }

		[NiceName("Course Template")]
		[Sortable, DataField, DoNotEncode]
		[ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "Course Template")]
		[IsRequired, PicklistField(PicklistName = typeof(CourseTemplate.CourseTemplatePickList), Mode = PicklistMode.Dropdown)]
		public Guid CourseTemplateID { get; set; }

		[NiceName("Created")]
		[Sortable, DataField, DoNotEncode]
		[IsRequired, NewValue(NewValue.SpecialValue.Now)]
		[Disabled]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable, DataField, DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[NiceName("Modified")]
		[Sortable, DataField, DoNotEncode]
		[IsRequired, NewValue(NewValue.SpecialValue.Now)]
		[Disabled]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable, DataField, DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }        

		public CoreRequirementAreaJoinCourseTemplate() : base() {}
		public CoreRequirementAreaJoinCourseTemplate(tw_CoreRequirementAreaJoinCourseTemplate obj) : base(obj) {}

		public override DataContext GetDataContext()
		{
			// LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a command to run for
			// ten hours.
			var ctx = new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
			return ctx;
		}

		protected static PlatformDataContext NewDataContext
		{
			// A throwaway instance is created only to reach the instance GetDataContext. Each read
			// returns a new context that the caller owns and must dispose, as Get does with a
			// using block.
			get { return new CoreRequirementAreaJoinCourseTemplate().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Any call throws, so no caller can get a class id for this type.
			throw new Exception("The type CoreRequirementAreaJoinCourseTemplate does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "CoreRequirementAreaJoinCourseTemplate";
			}
		}


		public class CoreRequirementAreaJoinCourseTemplatePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				// The ID column is used as the sort order when no other ordering is present.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "CoreRequirementAreaJoinCourseTemplateID");

				PagedResult<CoreRequirementAreaJoinCourseTemplate.Full> ret = null;
				var run_query = true;

				// Only a ParameterDictionary that holds the ID key narrows the search. A null key
				// or any other kind of key searches every record.
				var dict = key as ParameterDictionary;
				if (dict != null && dict.ContainsKey("CoreRequirementAreaJoinCourseTemplateID"))
				{
					var value = dict["CoreRequirementAreaJoinCourseTemplateID"];
					if(value != null ) modifier.AddSearch("CoreRequirementAreaJoinCourseTemplateID", value.ToString());
				}

				if( run_query ) ret = CoreRequirementAreaJoinCourseTemplate.App.Search(modifier);

				// When nothing matches, the list still holds one placeholder item whose value is
				// null.
				if (ret == null || ret.TotalRecords == 0) return new List<PickListItem>(new[] {
			                    new PickListItem("None to display", null), });

				foreach (var dt in ret)
					items.Add(new PickListItem(Convert.ToString(dt.CoreRequirementAreaJoinCourseTemplateID), Convert.ToString(dt.CoreRequirementAreaJoinCourseTemplateID)));

				return items;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(CoreRequirementAreaJoinCourseTemplate);
				}
				// Values assigned here are discarded, so the getter always reports this entity
				// type.
				set
				{
				}
			}

			public override Type FinderType
			{
				get { return typeof(CoreRequirementAreaJoinCourseTemplateView); }
			}
		}

		public class App : GalsanexCrudApplicationLogic<CoreRequirementAreaJoinCourseTemplate, tw_CoreRequirementAreaJoinCourseTemplate, Full, Guid, App>
		{
		    
			public static PagedResult<CoreRequirementAreaJoinCourseTemplate.Full> GetByCoreRequirementAreaID(Guid CoreRequirementAreaID, QueryModifier modifier = null)
            {
            	modifier = modifier ?? new QueryModifier();
				// The filter is added to the modifier the caller passed in. Reusing one modifier
				// across calls therefore adds one filter on top of another.
				modifier.AddColumnFilter(new ColumnFilter("CoreRequirementAreaID", "System.Guid", CoreRequirementAreaID.ToString()));
				return Search(modifier);
			}

			public static CoreRequirementAreaJoinCourseTemplate NewWithCoreRequirementAreaID(Guid CoreRequirementAreaID)
			{
				// The parameter dictionary presets CoreRequirementAreaID on the new, unsaved
				// record.
				CoreRequirementAreaJoinCourseTemplate ret = GalsanexCrudApplicationLogicBase<CoreRequirementAreaJoinCourseTemplate, tw_CoreRequirementAreaJoinCourseTemplate, Full, App>.New(new ParameterDictionary().AddTo("CoreRequirementAreaID", CoreRequirementAreaID));
				return ret;
			}
			public static PagedResult<CoreRequirementAreaJoinCourseTemplate.Full> GetByCourseTemplateID(Guid CourseTemplateID, QueryModifier modifier = null)
            {
            	modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("CourseTemplateID", "System.Guid", CourseTemplateID.ToString()));
				return Search(modifier);
			}

			public static CoreRequirementAreaJoinCourseTemplate NewWithCourseTemplateID(Guid CourseTemplateID)
			{
				CoreRequirementAreaJoinCourseTemplate ret = GalsanexCrudApplicationLogicBase<CoreRequirementAreaJoinCourseTemplate, tw_CoreRequirementAreaJoinCourseTemplate, Full, App>.New(new ParameterDictionary().AddTo("CourseTemplateID", CourseTemplateID));
				return ret;
			}
			public override Dictionary<string, Expression<Func<tw_CoreRequirementAreaJoinCourseTemplate, object>>> AdditionalSelections(DataContext Context)
			{
				var d = new Dictionary<string, Expression<Func<tw_CoreRequirementAreaJoinCourseTemplate, object>>>();
				// Each entry projects a value through the chain area, join, then requirement,
				// program or program group. Each key matches a property name on Full, so searches
				// can fill those properties.
				d.Add("CoreRequirementTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_CoreRequirement.Title);
				d.Add("CaptureType", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.CaptureType);
				d.Add("ProgramTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_Program.Title);
				d.Add("ProgramGroupTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_ProgramGroup.Title);
				return d;
			}

			public static CoreRequirementAreaJoinCourseTemplate.Full NewFull(Guid? CoreRequirementAreaID)
			{
				// The record starts with no key preset and is replaced only when an area ID is
				// supplied.
				CoreRequirementAreaJoinCourseTemplate.Full ret = new CoreRequirementAreaJoinCourseTemplate.Full(New());
				if(CoreRequirementAreaID.HasValue)
				{
					ret = new CoreRequirementAreaJoinCourseTemplate.Full(NewWithCoreRequirementAreaID(CoreRequirementAreaID.Value));
					// If the area is not found, the titles stay unset, but the record still
					// carries the area ID.
					var attachto1 = CoreRequirementArea.App.GetFull(CoreRequirementAreaID.Value);
					if (attachto1 != null)
					{
						ret.CoreRequirementAreaTitle = attachto1.Title;
						ret.CaptureType = attachto1.CaptureType;
						ret.ProgramGroupTitle = attachto1.ProgramGroupTitle;
						ret.ProgramTitle = attachto1.ProgramTitle;
						ret.CoreRequirementTitle = attachto1.CoreRequirementTitle;
					}
				}
				return ret;
			}
			public static CoreRequirementAreaJoinCourseTemplate.Full Get(Guid CoreRequirementAreaID, Guid CourseTemplateID)
			{
			 	using(PlatformDataContext ctx = NewDataContext)
			 	{
			 		// A null modifier means only the two ID conditions apply. FirstOrDefault runs
			 		// the query before the context is disposed, and it returns null when the pair
			 		// is absent.
			 		var q = search_query(ctx, null).Where(j => j.CoreRequirementAreaID == CoreRequirementAreaID && j.CourseTemplateID == CourseTemplateID);
					return q.FirstOrDefault();
				}
			}

			public static ValidationResultCollection AddTo(Guid CoreRequirementAreaID, Guid CourseTemplateID)
			{
				ValidationResultCollection rc = ValidationResultCollection.Success;
				var item = Get(CoreRequirementAreaID, CourseTemplateID);
				// When the pair already exists, nothing is written and Success is returned.
				// Otherwise the results of Update are merged into rc with +=.
				if (item == null)
				{
					var j = CoreRequirementAreaJoinCourseTemplate.App.NewWithCoreRequirementAreaID(CoreRequirementAreaID);
					j.CourseTemplateID = CourseTemplateID;
					rc += CoreRequirementAreaJoinCourseTemplate.App.Update(j);
				}
				return rc;
			}
		}

		public class SystemFilters
		{
		}

		public class Validates : Common.Lib.Application.Validates
		{
		    public override ValidationResultCollection Validate()
			{
		        ValidationResultCollection ret = ValidationResultCollection.Success;
                
                var obj = this.This as CoreRequirementAreaJoinCourseTemplate;
                // A match with the same ID is the record being saved, which happens on updates.
                // Only a match with a different ID counts as a duplicate. For example, saving a
                // second row for area A and template T finds the first row and fails.
                var cj = CoreRequirementAreaJoinCourseTemplate.App.Get(obj.CoreRequirementAreaID, obj.CourseTemplateID);
                if(cj != null && cj.CoreRequirementAreaJoinCourseTemplateID != obj.CoreRequirementAreaJoinCourseTemplateID)
                {
					// The error is attached to the area field so the form shows it there.
					ret.AddResult("CoreRequirementAreaID", "The course template is already part of this Core Requirement Area.");
					return ret;
                }

				return ret;
			}
		}

		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

			    CoreRequirementAreaJoinCourseTemplate delete_this = to_delete as CoreRequirementAreaJoinCourseTemplate;

				// Objects of any other type pass through without any checks.
				if (delete_this == null)
					return ret;

			    // The scope is completed only when ret reports success. Otherwise, disposing it
			    // without Complete rolls back any work done inside it.
			    using (TransactionScope scope = TransactionHelper.NewReadCommitted())
			    {

			        string cascades = "";

			        // A confirmation prompt is added only when cascades holds text; as written,
			        // cascades is empty at this point.
			        if (!string.IsNullOrEmpty(cascades) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult
			            {
			                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
			                Message = "Are you sure you want to delete this record?<br/><br/>" + cascades
			            });


			        if (ret.WasSuccessful)
			            scope.Complete();

			        return ret;
			    }
			}
		}

	    [XmlType("CoreRequirementAreaJoinCourseTemplateFull", Namespace = "https://www.schemas-host.example/schemas/CoreRequirementAreaJoinCourseTemplateFull")]
		public class Full : CoreRequirementAreaJoinCourseTemplate, IExtend<CoreRequirementAreaJoinCourseTemplate, CoreRequirementAreaJoinCourseTemplate.Full>
		{
			public Full() : base() { }
			/// <summary>
			/// Properties are filled by ApplicationCommon.Apply from the given object. NewFull uses
			/// this to wrap a plain new record.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			[DataField, NiceName("Core Requirement Area")]
			public string CoreRequirementAreaTitle { get; set; }

			[DataField, NiceName("Course Template")]
			public string CourseTemplateTitle { get; set; }

			/// <summary>
			/// Unlike the two titles above, these four have no DataField attribute. They are filled
			/// by the AdditionalSelections projections or copied from the area in NewFull.
			/// </summary>
			public string CoreRequirementTitle { get; set; }
			public string CaptureType { get; set; }
			public string ProgramTitle { get; set;}
			public string ProgramGroupTitle { get; set; }
		}
	}
}

/*
 * Holds an outside assessment record that links one outside course to one outside term, with a
 * short display text and creation and modification stamps; the property attributes mark keys,
 * required fields, picklists and foreign keys. The nested App class searches by term or by course,
 * creates new records seeded with one of those IDs, and fetches the record for a term and course
 * pair. Validates uses that pair lookup to reject a second record for the same course and term.
 * Full adds joined title fields, and the picklist lists records sorted by their display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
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
	/// The nested Validates and CascadingDelete classes declared below are attached here as
	/// attributes of the entity.
	/// </summary>
	[OutsideAssessment.Validates]
	[OutsideAssessment.CascadingDelete]
	public class OutsideAssessment : GalsanexPlatformObject<OutsideAssessment, tw_OutsideAssessment>
	{
		/// <summary>
		/// New records get a fresh Guid key through NewValue; the key is hidden and disabled, so
		/// users do not edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Outside Assessment")]
		[Sortable]
		[DataField]
		[LabelWithValue]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid OutsideAssessmentID { get; set; }

		/// <summary>
		/// The course's Title column is carried into Full as OutsideCourseTitle through this
		/// foreign key.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.OutsideCourse.OutsideCoursePickList), Mode = PicklistMode.Both)]
		[ForeignKey(typeof(Galsanex.Platform.Application.OutsideCourse), "Title", "OutsideCourseTitle", "Outside Course")]
		[IsRequired]
		[NiceName("Outside Course")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid OutsideCourseID { get; set; }

		/// <summary>
		/// The term's Abbreviation, not a title, fills Full.OutsideTermTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.OutsideTerm.OutsideTermPickList), Mode = PicklistMode.Both)]
		[ForeignKey(typeof(Galsanex.Platform.Application.OutsideTerm), "Abbreviation", "OutsideTermTitle", "Outside Term")]
		[IsRequired]
		[NiceName("Outside Term")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid OutsideTermID { get; set; }

		/// <summary>
		/// Limited to 20 characters and starting as an empty string; the picklist below shows this
		/// text and sorts by it.
		/// </summary>
		[IsRequired]
		[NiceName("Assessment Display")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(20)]
		[NewValue("")]
		public string AssessmentDisplay { get; set; }

		/// <summary>
		/// Starts at the minimum date on new records and is disabled, so users do not set it.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.MinDate)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.MinDate)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		public OutsideAssessment()
		{
		}

		public OutsideAssessment(tw_OutsideAssessment obj) : base(obj)
		{
		}

		/// <summary>
		/// Each call builds a new context from this object's connection string, so the caller owns
		/// it and must dispose it, as Get does with a using block.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			PlatformDataContext _ctx = new PlatformDataContext(this.GetConnectionString());
			// LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a command to run for
			// ten hours.
			_ctx.CommandTimeout = 36000;
			return _ctx;
		}

		/// <summary>
		/// Builds a throwaway instance only to reach GetDataContext; every read returns a new
		/// context.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new OutsideAssessment().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			throw new Exception("The type OutsideAssessment does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "OutsideAssessment";
			}
		}

		public class App : GalsanexCrudApplicationLogic<OutsideAssessment, tw_OutsideAssessment, Full, Guid, App>
		{
			/// <summary>
			/// A passed-in modifier gets the filter added to it in place, so reusing one modifier
			/// across calls piles up filters.
			/// </summary>
			public static PagedResult<Full> GetByOutsideTermID(Guid OutsideTermID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OutsideTermID", "System.Guid", OutsideTermID.ToString()));
				return Search(modifier);
			}

			public static OutsideAssessment NewWithOutsideTermID(Guid OutsideTermID)
			{
				// The term ID is passed to New as a starting value, so the new record begins bound
				// to that term.
				OutsideAssessment result = New(new ParameterDictionary().AddTo("OutsideTermID", OutsideTermID));
				return result;
			}

			public static PagedResult<Full> GetByOutsideCourseID(Guid OutsideCourseID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OutsideCourseID", "System.Guid", OutsideCourseID.ToString()));
				return Search(modifier);
			}

			public static OutsideAssessment NewWithOutsideCourseID(Guid OutsideCourseID)
			{
				OutsideAssessment result = New(new ParameterDictionary().AddTo("OutsideCourseID", OutsideCourseID));
				return result;
			}

			/// <summary>
			/// Returns the first record matching both IDs, or null if none exists; it relies on
			/// each pair having at most one record, which Validates checks on save.
			/// </summary>
			public static OutsideAssessment.Full Get (Guid OutsideTermID, Guid OutsideCourseID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					IQueryable<OutsideAssessment.Full> q = search_query(ctx,null);
					q = q.Where (oa=>oa.OutsideCourseID == OutsideCourseID && oa.OutsideTermID == OutsideTermID);
					return q.FirstOrDefault();
				}
			}
		}

		public class SystemFilters
		{
			public SystemFilters() {}
		}

		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				OutsideAssessment This = this.This as OutsideAssessment;
				// Looks up any stored record for the same term and course. Editing record A finds
				// A itself, the IDs match, and validation passes; saving a new record with a fresh
				// key while A exists finds A with a different ID and fails.
				OutsideAssessment.Full dup = App.Get(This.OutsideTermID, This.OutsideCourseID);

				if (dup != null && dup.OutsideAssessmentID != This.OutsideAssessmentID)
				{
					// The error is attached to OutsideCourseID, so it is shown on the course
					// field.
					results.AddResult("OutsideCourseID", "An assessment already exists for this Course and Term.  Please edit that record instead.");
					return results;
				}
				//return all results
				return results;
			}
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				OutsideAssessment This = to_delete as OutsideAssessment;
				// Input that is not an OutsideAssessment passes with no checks.
				if (This == null) return results;

				using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					string warning_text = "";
					if (!string.IsNullOrEmpty(warning_text) && results.WasSuccessful) results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning_text });
					// The scope is completed only while no failure was added; otherwise disposing
					// it rolls back the work enlisted in it.
					if (results.WasSuccessful) scope.Complete();
					return results;
				}
			}
		}

		/// <summary>
		/// Full is the read shape that Search and Get return, adding the joined term and course
		/// titles to the base fields.
		/// </summary>
		[XmlType("OutsideAssessmentFull", Namespace = "https://www.vendor.example/schemas/OutsideAssessmentFull")]
		public class Full : OutsideAssessment, IExtend<OutsideAssessment, Full>
		{
			public Full()
			{
			}

			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this,args);
			}

			[DataField]
			[NiceName("Outside Term")]
			public string OutsideTermTitle { get; set; }

			[DataField]
			[NiceName("Outside Course")]
			public string OutsideCourseTitle { get; set; }
			public Guid? OutsideSuperTermID { get; set; }
			public Guid? CoreRequirementAreaJoinOutsideCourseID { get; set; }
		}

		public class OutsideAssessmentPickList : PickList
		{
			/// <summary>
			/// A ParameterDictionary key that holds a non-null OutsideAssessmentID narrows the
			/// search to that ID; any other key lists all records sorted by AssessmentDisplay.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				//create a new default query modifier with sorting enabled 						
				//and set default sorting, this also creates a pagesize if one doesn't exist 						
				//we set default sorting using the default sort column name from the database 
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "AssessmentDisplay");
				PagedResult<OutsideAssessment.Full> pr = null;
				bool clearSelectedItems = true;

				ParameterDictionary dict = key as ParameterDictionary;
				if (dict != null)
				{
				}
				if (dict != null && dict.ContainsKey("OutsideAssessmentID")) { object tmpval = dict["OutsideAssessmentID"]; if (tmpval != null) modifier.AddSearch("OutsideAssessmentID", tmpval.ToString()); }

				if (clearSelectedItems) pr = GalsanexCrudApplicationLogicBase<OutsideAssessment, tw_OutsideAssessment, Full, App>.Search(modifier);
				if (pr==null || pr.TotalRecords==0)
				{
					// An empty result still returns one item, labelled "None to display" with a
					// null value, so the list is never empty.
					return new List<PickListItem> { new PickListItem("None to display",null) };
				}
				else
				{
					// Each item shows AssessmentDisplay and carries the record's Guid as a string
					// value.
					foreach (OutsideAssessment.Full rec in pr) items.Add(new PickListItem(Convert.ToString(rec.AssessmentDisplay), Convert.ToString(rec.OutsideAssessmentID)));
					return items;
				}
			}
			/// <summary>
			/// The setter ignores assigned values, so the type is fixed.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(OutsideAssessment); } set { } }
			public override Type FinderType { get { return typeof(OutsideAssessmentView); } }
		}
	}
}

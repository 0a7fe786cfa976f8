/*
 * Defines an outside term, one term within an outside super term, persisted through tw_OutsideTerm
 * with attributes driving display, search and validation. Nested App queries terms by parent,
 * creates them with the parent preset and joins in the parent's SchoolName for Full. Deleting a
 * term first runs CascadingDelete, which lists or deletes its outside assessments in one
 * transaction. OutsideTermPickList offers terms by abbreviation.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Net.Mail;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Admin;
using System.Transactions;
using System.Data.Linq.SqlClient;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Order is kept per OutsideSuperTermID, so terms are numbered within their own super term.
    /// </summary>
    [OrderedTrait(OrderPerParentPropertyName = "OutsideSuperTermID", OrderPropertyName = "Order")]
	[OutsideTerm.CascadingDelete]
	public class OutsideTerm : GalsanexPlatformObject<OutsideTerm, tw_OutsideTerm>
	{

		#region Serialized Properties

		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.PrimaryKey)]
		[IsRequired()]
		[NiceName("Outside Term")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid OutsideTermID
		{
			get;
			set;
		}

		/// <summary>
		/// Required link to the parent super term, chosen through OutsideSuperTermPickList.
		/// </summary>
		[PicklistField(PicklistName = typeof(OutsideSuperTerm.OutsideSuperTermPickList), Mode = PicklistMode.FrontAndBack)]
		[ForeignKey(typeof(OutsideSuperTerm), "SchoolName", "OutsideSuperTermTitle", "Outside Super Term")]
		[IsRequired()]
		[NiceName("Outside Super Term")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid OutsideSuperTermID
		{
			get;
			set;
		}

		/// <summary>
		/// Kept as a string of up to 50 characters and shown as a date only; an empty string is the
		/// new value.
		/// </summary>
		[NiceName("Begin Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public string BeginDate
		{
			get;
			set;
		}

		[NiceName("End Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public string EndDate
		{
			get;
			set;
		}

		/// <summary>
		/// Required, at most 10 characters; the picklist below shows it as each term's label.
		/// </summary>
		[IsRequired()]
		[NiceName("Abbreviation")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(10)]
		[NewValue("")]
		public string Abbreviation
		{
			get;
			set;
		}

		[IsRequired()]
		[NiceName("Order")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
        [Searchable()]
		public int Order
		{
			get;
			set;
		}
		#endregion

		#region Audit Properties

		/// <summary>
		/// Created and Modified default to the current date and time on new objects; the By fields
		/// are nullable and have no default.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public System.DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public System.DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? ModifiedBy
		{
			get;
			set;
		}
		#endregion

		public OutsideTerm() : base() { } //needed for xml serialization
      
       public OutsideTerm(tw_OutsideTerm obj) : base(obj) { }

       /// <summary>
       /// Each call opens a new PlatformDataContext with a command timeout of 36000 seconds.
       /// </summary>
       public override DataContext GetDataContext()
       {
		   return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
       }

	   /// <summary>
	   /// Builds a throwaway instance to reach the instance GetDataContext, so each read returns a
	   /// new context.
	   /// </summary>
	   protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new OutsideTerm().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			throw new Exception("The type OutsideTerm does not have its SystemClassId set!");
		}

        public override string SecurableName
        {
            get { return "OutsideTerm"; }
        }

		public class App : GalsanexCrudApplicationLogic<OutsideTerm, tw_OutsideTerm, Full, System.Guid, App>
		{
			/// <summary>
			/// Adds an equality filter on OutsideSuperTermID to the given modifier, or a new one
			/// when null, then searches.
			/// </summary>
			public static PagedResult<Full> GetByOutsideSuperTermID(System.Guid OutsideSuperTermID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("OutsideSuperTermID", typeof(Guid).FullName, OutsideSuperTermID.ToString()));
				return Search(modifier);
			}
			public static OutsideTerm NewWithOutsideSuperTermID(System.Guid OutsideSuperTermID)
			{
				// Creates a new term with OutsideSuperTermID already filled, so the required
				// parent link is set before saving.
				var returnValue = GalsanexCrudApplicationLogicBase<OutsideTerm, tw_OutsideTerm, Full, App>.New(new ParameterDictionary().AddTo("OutsideSuperTermID", OutsideSuperTermID));
				return returnValue;
			}
   
        override public Dictionary<string, Expression<Func<tw_OutsideTerm, Object>>> AdditionalSelections(DataContext Context)
        {
			var returnValue = new Dictionary<string, Expression<Func<tw_OutsideTerm, Object>>>();
			// Adds SchoolName read through the tw_OutsideSuperTerm association, matching the
			// SchoolName property on Full.
			returnValue.Add("SchoolName", x => x.tw_OutsideSuperTerm.SchoolName);
			return returnValue;
        }
	}

public class SystemFilters
			{
				public SystemFilters()
				{
				}
			}
	public class CascadingDelete : Common.Lib.Application.CascadingDelete
	{
		/// <summary>
		/// Runs before an OutsideTerm is deleted; objects of other types pass through with Success.
		/// </summary>
		public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
		{
			var results = ValidationResultCollection.Success;
			
			if (to_delete is OutsideTerm == false) return results;
			// Deletions of child assessments share one read-committed transaction, completed only
			// when every step succeeded.
			using (var trans = TransactionHelper.NewReadCommitted())
			{
				string return_msg = "";
			
                int count = 0;
                var tw_OutsideAssessments = OutsideAssessment.App.GetByOutsideTermID((((OutsideTerm)(to_delete)).OutsideTermID), null);
                if (tw_OutsideAssessments != null && tw_OutsideAssessments.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var rec in tw_OutsideAssessments)
                        {
                            // Stops at the first failed delete and returns before Complete, so the
                            // scope ends without being completed.
                            results += OutsideAssessment.App.Delete(rec.OutsideAssessmentID, Confirmed);
                            if (!results.WasSuccessful) return results;
                        }
                    }
                    else
                    {
                        // Nothing is deleted when unconfirmed, only counted; with 3 assessments
                        // the message says that 3 Outside Assessments will also be deleted.
                        count = tw_OutsideAssessments.TotalRecords.GetValueOrDefault();
                        if (count > 0) return_msg += string.Format("<b>{0}</b> Outside Assessments will also be deleted.<br/>", count);
                    }
                }
                // The warning asks the user to confirm and is added only when there is something
                // to report.
                if (!string.IsNullOrEmpty(return_msg) && results.WasSuccessful)
                    results.AddResult(new Common.Lib.Validation.ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + return_msg,
                    });

				if (results.WasSuccessful) trans.Complete();
				return results;
			}
		}
	}
	

	
		#region Convenience Constructors

		[XmlType("OutsideTermFull", Namespace = "https://www.schoolrecords.example/schemas/OutsideTermFull")]
		public class Full : OutsideTerm, IExtend<OutsideTerm, Full>
		{
			public Full() : base() { }

			/// <summary>
			/// These constructors fill the view's properties from a single object or an argument
			/// array through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField()]
			[NiceName("Outside Super Term")]
			public System.String OutsideSuperTermTitle
			{
				get;
				set;
			}
			public string SchoolName { get; set; }
		}
		#endregion
	public class OutsideTermPickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			var items = new List<PickListItem>();
			var q = QueryModifier.EnsureDefaultSorting(null, "Abbreviation");

			PagedResult<OutsideTerm.Full> results = null;
			bool do_search = true;
			var parms = key as ParameterDictionary;
			if (parms != null)
			{
			}
			// When the key is a ParameterDictionary with a non-null OutsideTermID, the list
			// narrows to that term; any other key lists all terms.
			if (parms != null && parms.ContainsKey("OutsideTermID"))
			{
				var q_OutsideTermID = parms["OutsideTermID"];
				if (q_OutsideTermID != null) q.AddSearch("OutsideTermID", q_OutsideTermID.ToString());
			}

			if (do_search) results = OutsideTerm.App.Search(q);
			// With no match, the list holds one "None to display" item whose value is null.
			if (results == null || results.TotalRecords == 0)
			{
				items.Add(new PickListItem("None to display", null));
				return items;
			}
			foreach (var rec in results)
			{
				// Each item shows the abbreviation and carries the term id as a string.
				items.Add(new PickListItem(Convert.ToString(rec.Abbreviation), Convert.ToString(rec.OutsideTermID)));
			}
			return items;

		}
		public override Type OperatingOnType { get { return typeof(OutsideTerm); } set { } }
		public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.OutsideTermView); } }


	}

	}
}

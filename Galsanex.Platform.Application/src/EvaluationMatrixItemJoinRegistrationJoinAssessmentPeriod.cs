/*
 * Defines the stored row that links an evaluation matrix item to a
 * registration-join-assessment-period, with an optional scale item, a description and audit
 * fields. It is backed by the tw_ table type. The nested App class adds foreign-key searches and
 * factories that preset one key. Its Get and Update pair treats the matrix item and period IDs
 * together as a lookup key, so Update either inserts a row or changes the matching one. Get and
 * GetFilterCount open a context from NewDataContext and dispose it when done. CascadingDelete and
 * IFilterable connect the type to the base framework's delete and filter-count handling.
 */
using System;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Transactions;
using System.Web.Security;
using System.Xml.Serialization;
using System.Xml.XPath;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    [EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.CascadingDelete]
    public partial class EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod : GalsanexPlatformObject<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>, IFilterable {

        #region Constructors
        public EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod() : base() { }
        public EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod(tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod obj):base(obj) { }
        #endregion

        #region Data Context
        public override DataContext GetDataContext() {
            // Each call creates a new PlatformDataContext. CommandTimeout is in seconds, so 36000
            // lets a query run up to ten hours before it times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext {
            get {
                // GetDataContext is an instance method, so a throwaway entity is built only to
                // reach it. Callers own the returned context and must dispose it.
                return new EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod().GetDataContext() as PlatformDataContext;
            }
        }
        #endregion

        #region Public Properties

	/// <summary>
	/// The NewValue attribute asks for a fresh Guid on new objects, and Hidden and Disabled keep
	/// the key out of editing.
	/// </summary>
	[PrimaryKey]
[NewValue(NewValue.SpecialValue.NewGuid)]
[IsRequired]
[NiceName("Evaluation Matrix Item Join Registration Join Assessment Period")]
[Sortable]
[DataField]
[DoNotEncode]
[Hidden]
[Disabled]
public Guid EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID { 
get; 
set; 
}
/// <summary>
/// Together with EvaluationMatrixItemID, this key is what Get and Update use to find an existing
/// row.
/// </summary>
[PicklistField(PicklistName=typeof(Registration.RegistrationPickList),Mode=PicklistMode.SearchOnFull)]
[ForeignKey(typeof(Registration), "RegistrationID", "RegistrationJoinAssessmentPeriodTitle", "Registration Join Assessment Period")]
[IsRequired]
[NiceName("Registration Join Assessment Period")] [Sortable] [DataField] [DoNotEncode] 
public Guid RegistrationJoinAssessmentPeriodID { 
get; 
set; 
}
[PicklistField(PicklistName=typeof(EvaluationMatrixItem.EvaluationMatrixItemPickList),Mode=PicklistMode.SearchOnFull)]
[ForeignKey(typeof(EvaluationMatrixItem), "Title", "EvaluationMatrixItemTitle", "Evaluation Matrix Item")]
[IsRequired]
[NiceName("Evaluation Matrix Item")] [Sortable] [DataField] [DoNotEncode] 
public Guid EvaluationMatrixItemID { 
get; 
set; 
}
/// <summary>
/// Nullable and not required, so a row may exist without a scale item.
/// </summary>
[PicklistField(PicklistName=typeof(EvaluationMatrixScaleItem.EvaluationMatrixScaleItemPickList),Mode=PicklistMode.SearchOnFull)]
[ForeignKey(typeof(EvaluationMatrixScaleItem), "Title", "EvaluationMatrixScaleItemTitle", "Evaluation Matrix Scale Item")]
[NiceName("Evaluation Matrix Scale Item")] [Sortable] [DataField] [DoNotEncode] 
public Guid? EvaluationMatrixScaleItemID { 
get; 
set; 
}
[NiceName("Description")] [Sortable] [DataField] [DoNotEncode] [Searchable] [IsTextArea]
public string Description { 
get; 
set; 
}
/// <summary>
/// Created and Modified both default to the current date and time on new objects and cannot be
/// edited.
/// </summary>
[IsRequired]
[NiceName("Created")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled]
[DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateTime)]
[NewValue(NewValue.SpecialValue.CurrentDateTime)]
 public DateTime Created { 
get; 
set; 
}
[NiceName("Created By")] [Sortable] [DataField] [DoNotEncode] [Disabled] 
public Guid? CreatedBy { 
get; 
set; 
}
[IsRequired]
[NiceName("Modified")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled]
[DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateTime)]
[NewValue(NewValue.SpecialValue.CurrentDateTime)]
 public DateTime Modified { 
get; 
set; 
}
[NiceName("Modified By")] [Sortable] [DataField] [DoNotEncode] [Disabled] 
public Guid? ModifiedBy { 
get; 
set; 
}
        #endregion

        #region CRUD
        
        public class App : GalsanexCrudApplicationLogic<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, Full, Guid, App> {
            
/// <summary>
/// Adds an equality filter on this column to the given modifier, or to a new one when null, then
/// runs the shared Search. The caller's modifier object is changed in place, so reusing it carries
/// the filter along. The other GetBy methods follow the same steps for their own columns.
/// </summary>
public static PagedResult<Full> GetByEvaluationMatrixScaleItemID(Guid EvaluationMatrixScaleItemID, QueryModifier modifier = null) {
    modifier = modifier ?? new QueryModifier();
    modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixScaleItemID", "System.Guid", EvaluationMatrixScaleItemID.ToString()));
    return Search(modifier);
}
public static EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod NewWithEvaluationMatrixScaleItemID(Guid EvaluationMatrixScaleItemID) {
    // New receives a parameter dictionary, so the returned object starts with this foreign key
    // already set.
    var item = New(new ParameterDictionary().AddTo("EvaluationMatrixScaleItemID", EvaluationMatrixScaleItemID));
return item;
}public static PagedResult<Full> GetByRegistrationJoinAssessmentPeriodID(Guid RegistrationJoinAssessmentPeriodID, QueryModifier modifier = null) {
    modifier = modifier ?? new QueryModifier();
    modifier.AddColumnFilter(new ColumnFilter("RegistrationJoinAssessmentPeriodID", "System.Guid", RegistrationJoinAssessmentPeriodID.ToString()));
    return Search(modifier);
}
public static EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod NewWithRegistrationJoinAssessmentPeriodID(Guid RegistrationJoinAssessmentPeriodID) {
    var item = New(new ParameterDictionary().AddTo("RegistrationJoinAssessmentPeriodID", RegistrationJoinAssessmentPeriodID));
return item;
}public static PagedResult<Full> GetByEvaluationMatrixItemID(Guid EvaluationMatrixItemID, QueryModifier modifier = null) {
    modifier = modifier ?? new QueryModifier();
    modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixItemID", "System.Guid", EvaluationMatrixItemID.ToString()));
    return Search(modifier);
}
public static EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod NewWithEvaluationMatrixItemID(Guid EvaluationMatrixItemID) {
    var item = New(new ParameterDictionary().AddTo("EvaluationMatrixItemID", EvaluationMatrixItemID));
return item;
}
			
            /// <summary>
            /// Looks up a row by both IDs. FirstOrDefault returns null when nothing matches. When
            /// several rows match, which one is returned is not fixed, because the query has no
            /// ordering.
            /// </summary>
            public static EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod Get(Guid EvaluationMatrixItemID, Guid RegistrationJoinAssessmentID) {
                using (var ctx = NewDataContext) {
                    var result = (from e in ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
                                  where
                                      e.EvaluationMatrixItemID == EvaluationMatrixItemID && 
                                      e.RegistrationJoinAssessmentPeriodID == RegistrationJoinAssessmentID
                                  select new EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod(e));
                   return result.FirstOrDefault();
                }
            }



            public static ValidationResultCollection Update(
                 Guid EvaluationMatrixItemID
                , Guid RegistrationJoinAssessmentID
                , string Description
                , Guid? EvaluationMatrixScaleItemID
            )
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                // When no row matches the pair, a new object gets both keys filled in; otherwise
                // the found row is changed.
                var item = Get(EvaluationMatrixItemID, RegistrationJoinAssessmentID);

                if (item == null)
                {
                    item = New();
                    item.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentID;
                    item.EvaluationMatrixItemID = EvaluationMatrixItemID;
                }

                // Description and scale item are always overwritten, so passing null clears a
                // previous value. Example: Update(m, p, "x", null) on an existing row keeps its
                // keys, sets Description to x and removes its scale item.
                item.Description = Description;
                item.EvaluationMatrixScaleItemID = EvaluationMatrixScaleItemID;

                // Saving goes through the single-object Update inherited from the base logic, and
                // its validation result is returned as is.
                return EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item);
            }
        }
        #endregion

        #region Static System Filters

        public class SystemFilters
        {
            
        }
        #endregion

        #region Cascading Delete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Any object that is not this entity passes with success. For this entity the
            /// read-committed scope touches no related rows and is completed, because the result is
            /// still successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                var item = to_delete as EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod;
                if (item == null) return result;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }
        }
        #endregion

        #region IFilterable
        /// <summary>
        /// Gets the number of rows which would match the specified filter.
        /// </summary>
        /// <param name="FilterIDOrFilterConditionID">A filter ID or filter condition ID, the object does not care!</param>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // The Guid is used as FilterID whether it names a filter or a single condition. The
            // count comes from App's own search query with the filter applied, so it matches what
            // a search would return.
            QueryModifier modifier = new QueryModifier { FilterID = FilterIDOrFilterConditionID };

            using (var ctx = NewDataContext)
            {
                var query =
                        App.search_query(ctx, modifier)
                        .Apply(ctx, modifier)
                        .Count();

                return query;
            }

        }
        #endregion

		public override int GetSystemClassId() {
            // Every call throws, so any code that asks this type for a system class id fails.
            throw new Exception("The type EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod does not have its SystemClassId set!");
        }
		
		public override string SecurableName {
			get {
				// Fixed securable name, identical to the class name.
				return "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod";
			}
		}
    }
};

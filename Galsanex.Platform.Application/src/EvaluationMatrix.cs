/*
 * Defines the evaluation matrix record, whose attributed properties map onto tw_EvaluationMatrix
 * rows, together with the nested logic that reads, copies, validates and deletes it. App holds
 * queries over the matrix's items and the values entered against them; Copy duplicates a matrix
 * with its items inside one transaction. CascadingDelete and Validates use the App counts to
 * refuse a delete, or a scale change, once values exist for the matrix's items.
 * EvaluationMatrixPickList feeds title/ID pairs for active matrices to a picker, optionally
 * leaving out matrices already joined to a parent. Every query opens its own PlatformDataContext
 * through NewDataContext and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using SpecialValue = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application
{
    [EvaluationMatrix.Validates]
    [EvaluationMatrix.CascadingDelete]
    public partial class EvaluationMatrix : GalsanexPlatformObject<EvaluationMatrix, tw_EvaluationMatrix>
	{
		/// <summary>
		/// Primary key; Copy reads the ID that New() places here and writes it back after copying,
		/// so a copy never reuses the source's key.
		/// </summary>
		[PrimaryKey]
        [NewValue(SpecialValue.Guid)]
		[IsRequired]
        [NiceName("Evaluation Matrix")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Hidden]
        [Disabled]
		public Guid EvaluationMatrixID { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NiceName("Internal Matrix Title", "This title is displayed only in the Admin. This title is not shown in the Portal, nor is it shown on the printed report.")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [NewValue("")]
		public string Title { get; set; }
        
                
        [IsRequired]
        [StringLength(100)]
        [NiceName("Printed Matrix Title", "This title is shown to teachers in the Portal as well as on the printed report that may be released to (viewed by) parents and students.")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string DisplayTitle { get; set; }

        [NiceName("Public Description")]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string PublicDescription { get; set; }

        /// <summary>
        /// Optional link to the scale; Full.EvaluationMatrixScaleTitle carries the matching scale
        /// title named by the ForeignKey attribute.
        /// </summary>
        [PicklistField(PicklistName = typeof(EvaluationMatrixScale.EvaluationMatrixScalePickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(EvaluationMatrixScale), "Title", "EvaluationMatrixScaleTitle", "Evaluation Matrix Scale")]
        [NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public Guid? EvaluationMatrixScaleID { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Hide Key On Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public bool HideKeyOnReport { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(SpecialValue.Date)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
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
        [NewValue(SpecialValue.Date)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
		public Guid? ModifiedBy { get; set; }

        [IsRequired]
        [NiceName("Hide Key On Portal")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public bool HideKeyOnPortal { get; set; }

        [IsRequired]
        [NiceName("Do Not Show Scale")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public bool DoNotShowScale { get; set; }

        [IsRequired]
        [NiceName("Is For Display Only")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay]
        [NewValue(false)]
        public bool IsForDisplayOnly { get; set; }


		public EvaluationMatrix() : base() {}
		/// <summary>
		/// Wraps an existing tw_EvaluationMatrix data row.
		/// </summary>
		public EvaluationMatrix(tw_EvaluationMatrix obj) : base(obj) {}

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 allows each
			// command up to ten hours.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 }; 
		}

		protected static new PlatformDataContext NewDataContext
		{
			get
			{
				// Builds a throwaway instance only to reach GetDataContext and its connection
				// string; each read returns a new context that the caller must dispose, as the
				// using blocks below do.
				return new EvaluationMatrix().GetDataContext() as PlatformDataContext; 
			}
		}

		public override int GetSystemClassId()
		{
            // Any call throws, so nothing may depend on a system class id for this type.
            throw new Exception("The type EvaluationMatrix does not have its SystemClassId set!");
		}

        public override String SecurableName
        {
            get
            {
                return "EvaluationMatrix";
            }
        }

		#region Search and CRUD methods
		public partial class App : GalsanexCrudApplicationLogic<EvaluationMatrix, tw_EvaluationMatrix, EvaluationMatrix.Full, Guid, App>
		{
            /// <summary>
            /// The registrations that have values entered for items of the matrix.
            /// </summary>
            public static List<Registration.Full> GetCountOfAssessmentsAgainstMatrix(Guid EvaluationMatrixID)
            {
                // Despite its name this returns registrations, not a count; callers use its Count.
                // The registrationIDs query is not run on its own but is composed into the outer
                // query as a subquery, so the whole lookup is one database round trip.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var registrationIDs = from v in ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
                                          join i in ctx.tw_EvaluationMatrixItems on v.EvaluationMatrixItemID equals i.EvaluationMatrixItemID
                                          join r in ctx.tw_RegistrationJoinAssessmentPeriods on v.RegistrationJoinAssessmentPeriodID equals r.RegistrationJoinAssessmentPeriodID
                                          where i.EvaluationMatrixID == EvaluationMatrixID
                                          select r.RegistrationID;
                    // Filtering registration rows by membership means each registration appears
                    // once, even if it has values on several items of the matrix.
                    return GalsanexCrudApplicationLogicBase<Registration, tw_Registration, Registration.Full, Registration.App>.search_query(ctx)
                        .Where(x => registrationIDs.Contains(x.RegistrationID)).ToList();
                }
            }

            /// <summary>
            /// How many values are entered for items of the matrix.
            /// </summary>
            public static int GetCountOfAssessmentsUsingMatrix(Guid EvaluationMatrixID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Counts value rows, not registrations: one registration with values on three
                    // items of this matrix adds 3.
                    return (from v in ctx.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
                            join i in ctx.tw_EvaluationMatrixItems on v.EvaluationMatrixItemID equals i.EvaluationMatrixItemID
                            where i.EvaluationMatrixID == EvaluationMatrixID
                            select v).Count();
                }
            }

            /// <summary>
            /// Returns the matrices not yet linked to ParentID through tw_EvaluationMatrixJoin, so
            /// a picker can offer only matrices that can still be added.
            /// </summary>
            public static PagedResult<EvaluationMatrix.Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    Table<tw_EvaluationMatrixJoin> table = EvaluationMatrixJoin.App.table(ctx);

                    IQueryable<EvaluationMatrix.Full> query =
                       EvaluationMatrix.App.search_query(ctx, modifier)
                           .Where(a =>
                            table
                            .Where(b => b.ParentID == ParentID)
                            .Select(b => b.EvaluationMatrixID)
                            .Contains(a.EvaluationMatrixID) == false);

                       // The same modifier shapes both search_query and the final Apply, which
                       // produces the paged result while ctx is still open.
                       return query.Apply<EvaluationMatrix.Full>(ctx, modifier);
                }
            }



			#region Auto generated methods

			public static PagedResult<EvaluationMatrix.Full> GetByEvaluationMatrixScaleID(Guid EvaluationMatrixScaleID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// The caller's modifier object, when one is passed, is changed in place by this
				// added filter.
				modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixScaleID", "System.Guid", EvaluationMatrixScaleID.ToString()));
				
				return EvaluationMatrix.App.Search(modifier);
			}

			public static EvaluationMatrix NewWithEvaluationMatrixScaleID(Guid EvaluationMatrixScaleID)
			{
				return EvaluationMatrix.App.New(new ParameterDictionary()
					.AddTo("EvaluationMatrixScaleID", EvaluationMatrixScaleID)
					);
			}

			#endregion

			public static ValidationResultCollection Copy(Guid EvaluationMatrixID)
			{
                // The source is read before the transaction opens; an unknown ID throws instead of
                // returning a failed result.
                EvaluationMatrix item = EvaluationMatrix.App.Get(EvaluationMatrixID);
                if (item == null) throw new Exception("The EvaluationMatrixID provided does not match an evaluation matrix! (" + EvaluationMatrixID.ToString() + ")");

                ValidationResultCollection results = ValidationResultCollection.Success;
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    // New() supplies a fresh EvaluationMatrixID; CopyProperties would overwrite it
                    // with the source's ID, so it is kept in guid and restored.
                    EvaluationMatrix new_item = EvaluationMatrix.App.New();
                    Guid guid = new_item.EvaluationMatrixID;
                    new_item.CopyProperties(item);
                    new_item.EvaluationMatrixID = guid;
                    // Only Title is marked, so a matrix titled "Reading" is saved as "Reading
                    // (Copy)" while DisplayTitle stays the same.
                    new_item.Title += " (Copy)";
                    results += EvaluationMatrix.App.Update(new_item);
                    if (results.WasSuccessful)
                    {
                        // Lists the source's items; only those without a parent are copied
                        // directly, and their children are copied beneath them through
                        // GetChildren.
                        PagedResult<EvaluationMatrixItem.Full> parents = EvaluationMatrixItem.App.GetByEvaluationMatrixID(item.EvaluationMatrixID, null);
                        foreach (EvaluationMatrixItem.Full parent in parents)
                        {
                            // Child items are skipped here because each is copied under its new
                            // parent further down.
                            if (parent.ParentEvaluationMatrixItemID.HasValue)
                            {
                                continue;
                            }
                            EvaluationMatrixItem parent_new = EvaluationMatrixItem.App.New();
                            Guid parent_guid = parent_new.EvaluationMatrixItemID;
                            parent_new.CopyProperties(parent);
                            parent_new.EvaluationMatrixItemID = parent_guid;
                            // Reattaches the copied item to the new matrix rather than the source.
                            parent_new.EvaluationMatrixID = new_item.EvaluationMatrixID;

                            results += EvaluationMatrixItem.App.Update(parent_new);
                            if (!results.WasSuccessful)
                            {
                                break;
                            }
                            List<EvaluationMatrixItem> children = EvaluationMatrixItem.App.GetChildren(parent.EvaluationMatrixItemID);
                            if (children != null && children.Count > 0)
                            {
                                foreach (EvaluationMatrixItem child in children)
                                {
                                    EvaluationMatrixItem child_new = EvaluationMatrixItem.App.New();
                                    Guid child_guid = child_new.EvaluationMatrixItemID;
                                    child_new.CopyProperties(child);
                                    child_new.EvaluationMatrixItemID = child_guid;
                                    child_new.EvaluationMatrixID = new_item.EvaluationMatrixID;
                                    // Points the child at the new parent's ID so the copied tree
                                    // mirrors the source's parent/child links.
                                    child_new.ParentEvaluationMatrixItemID = parent_new.EvaluationMatrixItemID;

                                    results += EvaluationMatrixItem.App.Update(child_new);
                                    if (!results.WasSuccessful)
                                    {
                                        // This break leaves only the child loop; the check after
                                        // it stops the outer loop too.
                                        break;
                                    }
                                }
                            }
                            if (!results.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    // The scope completes only when every save succeeded; otherwise disposing it
                    // leaves the saves uncommitted, and the failed results are still returned.
                    if (results.WasSuccessful) scope.Complete();
                }
                return results;
			}


		}
		#endregion

        #region System defined filters
        public class SystemFilters
        {
        }
        #endregion

		#region Models
		/// <summary>
		/// Fixes the XML type name and namespace used when a Full is serialized.
		/// </summary>
		[System.Xml.Serialization.XmlType("EvaluationMatrixFull", Namespace = "https://www.schemas.example/schemas/EvaluationMatrixFull")]
		public class Full : EvaluationMatrix, IExtend<EvaluationMatrix, Full>
		{
			public Full() : base() {}
			/// <summary>
			/// Fills the properties from another object via ApplicationCommon.Apply; the array
			/// overload below does the same from an argument list.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Evaluation Matrix Scale")]
            public String EvaluationMatrixScaleTitle { get; set; }

            /// <summary>
            /// Items and ScaleItems are not marked DataField and nothing in this file fills them.
            /// </summary>
            public List<EvaluationMatrixItem.Full> Items { get; set; }
            public List<EvaluationMatrixScaleItem> ScaleItems { get; set; }
		}
		#endregion

        #region CascadingDelete
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
                ValidationResultCollection results = ValidationResultCollection.Success;
                EvaluationMatrix item = to_delete as EvaluationMatrix;
                // Anything that is not an EvaluationMatrix passes through with a success result.
                if (item == null) return results;
                
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    String messages = "";
                    List<Registration.Full> registrations;
                    // Registrations with values entered against this matrix's items block the
                    // delete.
                    registrations = EvaluationMatrix.App.GetCountOfAssessmentsAgainstMatrix(item.EvaluationMatrixID);
                    if (registrations != null && registrations.Count > 0)
                    {
                        // At most five lines are listed, each "SearchName in CourseTitle
                        // (TermTitle)", while the count is the full total: 12 registrations gives
                        // "12" followed by five names.
                        String list = String.Join("<br/>",
                                registrations
                                .Take(5)
                                .Select(x => String.Format("{0} in {1} ({2})", x.SearchName, x.CourseTitle, x.TermTitle))
                                );
                        results += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses have Registrations using the Evaluation Matrix:<br/>(showing top 5)<br/>{1}", registrations.Count, list));
                    }

                    

					// Confirmed deletes run even after the blocking error was added above, but
					// since scope.Complete is then skipped, work that enlisted in this scope is
					// not committed.
					if (Confirmed)
					{
                        #region EvaluationMatrixJoin
                        // Join rows linking this matrix to parents are removed before the items,
                        // each Delete called with its confirmation flag set.
                        PagedResult<EvaluationMatrixJoin.Full> joins = EvaluationMatrixJoin.App.GetByEvaluationMatrixID(item.EvaluationMatrixID, null);
						foreach( EvaluationMatrixJoin.Full child in joins )
						{
                            results += EvaluationMatrixJoin.App.Delete(child.EvaluationMatrixJoinID, true);
                        }
                        #endregion
                        #region EvaluationMatrixItem
                        PagedResult<EvaluationMatrixItem.Full> EvaluationMatrixItems = EvaluationMatrixItem.App.GetByEvaluationMatrixID(item.EvaluationMatrixID, null);
                        if (EvaluationMatrixItems != null && EvaluationMatrixItems.TotalRecords > 0)
                        {
						    foreach( EvaluationMatrixItem.Full child in EvaluationMatrixItems )
						    {
                                results += EvaluationMatrixItem.App.Delete(child.EvaluationMatrixItemID, true);
                            }
                        }
						#endregion
					}
					else
					{
                        #region EvaluationMatrixItem
                        // Unconfirmed, nothing is deleted; the number of items that would go is
                        // reported instead.
                        int deleteCount = 0;
                        PagedResult<EvaluationMatrixItem.Full> EvaluationMatrixItems = EvaluationMatrixItem.App.GetByEvaluationMatrixID(item.EvaluationMatrixID, null);
                        if (EvaluationMatrixItems != null && EvaluationMatrixItems.TotalRecords > 0)
                        {
                            // TotalRecords is nullable, so a missing total counts as 0 and adds no
                            // message.
                            deleteCount = EvaluationMatrixItems.TotalRecords ?? 0;

                            if (deleteCount > 0) { 
                                messages += String.Format("<b>{0}</b> Evaluation Matrix Items will also be deleted.<br/>", deleteCount);
                                
                            }
                        }
                        #endregion
                    }
					

					// The confirmation prompt is added only when a message exists and no error was
					// raised: with 8 items it reads "Are you sure…" followed by "<b>8</b>
					// Evaluation Matrix Items will also be deleted.". Only the unconfirmed branch
					// writes messages.
					if (!String.IsNullOrEmpty(messages) && results.WasSuccessful) results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + messages });
					if (results.WasSuccessful) scope.Complete();
                    return results;
                }
            }
        }
        #endregion

        #region Validates
        public class Validates : Common.Lib.Application.Validates
		{
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                // The record being validated; the stored copy is loaded next to compare against.
                EvaluationMatrix item = this.This as EvaluationMatrix;

                EvaluationMatrix old_item = EvaluationMatrix.App.Get(item.EvaluationMatrixID);
                // A record not yet saved has no stored copy, so a new matrix may take any scale.
                if (old_item != null)
                {
                    // Only setting a different, non-null scale is checked; clearing the scale to
                    // null passes without a count.
                    if (item.EvaluationMatrixScaleID.HasValue && (old_item.EvaluationMatrixScaleID != item.EvaluationMatrixScaleID))
                    {
                        // grab the count of assessments that use this evaluation matrix and make sure its still 0
                        int count = EvaluationMatrix.App.GetCountOfAssessmentsUsingMatrix(item.EvaluationMatrixID);
                        // Any value entered against the matrix's items, even one, blocks the
                        // change, since those values were given on the old scale.
                        if (count > 0)
                        {
                            results += ValidationResult.InvalidField("EvaluationScaleID", "The Scale cannot be changed on this Evaluation Matrix because it used by courses.");
                        }
                    }
                }
                return results;

            }
        }
        #endregion

        #region PickList
        public class EvaluationMatrixPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

                // Items are sorted by Title unless the query modifier says otherwise.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<EvaluationMatrix.Full> pageresult = null;
                bool use_search_with_options = true;

                // The key is treated as a ParameterDictionary; any other key falls back to an
                // empty dictionary, so the filters below find nothing.
                ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (dict != null)
                {
                    if (use_search_with_options)
                    {
                        // A ParentID in the key switches to GetNotInParent, which lists only
                        // matrices not yet joined to that parent, and the general Search below is
                        // skipped.
                        Guid ParentID = dict.GetValueOr("ParentID", default(Guid));
                        if ( ParentID != default(Guid))
                        {
                            pageresult = EvaluationMatrix.App.GetNotInParent(ParentID, qm);
                            use_search_with_options = false;
                        }
                    }
                       
                }

                if (dict != null && dict.ContainsKey("EvaluationMatrixID"))
                {
                    var ParentIDValue = dict["EvaluationMatrixID"];
                    if (ParentIDValue != null)
                    {
                        // The search term is added to qm after the ParentID branch has already run
                        // its query, so it reaches the result only through the Search call below.
                        qm.AddSearch("EvaluationMatrixID", ParentIDValue.ToString());
                    }
                }

                if (use_search_with_options)
                {
                    pageresult = EvaluationMatrix.App.Search(qm);
                }
                // An empty result gives a single placeholder entry whose value is null.
                if(pageresult == null || pageresult.TotalRecords == 0 )
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    // Inactive matrices are dropped after the fetch, so a result in which every
                    // matrix is inactive yields an empty list rather than the placeholder.
                    foreach (var en in pageresult.Where(x => x.Active == true))
                    {
                        // Each entry shows the internal Title and carries the matrix ID as a
                        // string.
                        items.Add(new PickListItem(Convert.ToString(en.Title), Convert.ToString(en.EvaluationMatrixID)));
                    }
                }
				return items;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(EvaluationMatrix);
				}

				// The operating type is fixed; assigned values are ignored.
				set
				{
					//Do nothing
				}
			}

			public override Type FinderType
			{
				get
				{
                    // Names the view type used by the finder for this picklist.
                    return typeof(Views.EvaluationMatrixView);
				}
			}
		}
        #endregion
    }
}

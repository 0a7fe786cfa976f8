/*
 * Links an invoice line item to a parent record of any type, where the parent is named by a GUID
 * plus a system class number, and provides the queries and saves built around that link. The
 * nested App class runs filtered searches over the joins, creates joins, removes all joins of one
 * parent, and loads Full rows. When the parent is an extended-care signup or session participant,
 * GetFull adds attendance details to those rows. Composite pairs a join with its InvoiceLineItem.
 * The composite search joins both tables, and the composite updates save the line item first and
 * the join second inside one read-committed transaction, so a failed line-item save also discards
 * the join.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Security;
using System.Data.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Transactions;
using System.Dynamic;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Attaches the nested CascadingDelete class below to this type, so its OnBeforeDelete hook
    /// belongs to every join.
    /// </summary>
    [InvoiceLineItemJoin.CascadingDelete]
    public class InvoiceLineItemJoin : GalsanexPlatformObject<InvoiceLineItemJoin, tw_InvoiceLineItemJoin>
    {
        /// <summary>
        /// The key is given a fresh GUID when a new join is created, and it stays hidden and
        /// disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Extended Care Signup Join Invoice Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid InvoiceLineItemJoinID { get; set; }

        /// <summary>
        /// The parent's ID alone is ambiguous: it is read together with ParentSystemClassID, which
        /// says which table it points into.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        /// <summary>
        /// GetFull compares this number with the system class IDs of ExtendedCareSignup and
        /// ExtendedCareParticipantJoinExtendedCareSession to decide which details to load.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Points at the InvoiceLineItem this join belongs to. It is picked from that type's
        /// dropdown pick list and displayed by its InvoiceLineItemTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(InvoiceLineItem.InvoiceLineItemPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(InvoiceLineItem), "Description", "InvoiceLineItemTitle", "Invoice Line Item")]
        [IsRequired]
        [NiceName("Invoice Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid InvoiceLineItemID { get; set; }

        /// <summary>
        /// Charges, Fees, Overtime and Total are stored as given; nothing in this class adds the
        /// first three together to get Total.
        /// </summary>
        [IsRequired]
        [NiceName("Charges")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Charges}}")]
        public decimal Charges { get; set; }

        [IsRequired]
        [NiceName("Fees")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Fees}}")]
        public decimal Fees { get; set; }

        [IsRequired]
        [NiceName("Overtime")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Overtime}}")]
        public decimal Overtime { get; set; }

        /// <summary>
        /// Total drives two behaviours: GetByInvoiceID drops rows where it is zero unless asked not
        /// to, and LineTotal is a copy of it.
        /// </summary>
        [IsRequired]
        [NiceName("Total")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Total}}")]
        public decimal Total { get; set; }

        /// <summary>
        /// Optional, up to 200 characters, starts as an empty string, and is included in searches.
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Created and Modified both start at the current time on a new object and cannot be edited
        /// in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, because no user may be recorded.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public InvoiceLineItemJoin() { }
        /// <summary>
        /// Wraps an existing LINQ-to-SQL row in the business object.
        /// </summary>
        public InvoiceLineItemJoin(tw_InvoiceLineItemJoin obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext() 
        {
             // DataContext.CommandTimeout is in seconds, so each command on this context may run
             // for up to ten hours.
             return new PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000}; 
        }
        /// <summary>
        /// Builds a throwaway instance only to reach the instance method GetDataContext; each
        /// caller owns the new context and disposes it in a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext 
        {
            get
            {
                return new InvoiceLineItemJoin().GetDataContext() as PlatformDataContext;
            }
        }                    
        public override int GetSystemClassId()
        { 
            // A join has no system class ID of its own, so every call on this type throws.
            throw new Exception("The type InvoiceLineItemJoin does not have its SystemClassId set!");
        }
        
        public override string SecurableName { get { return "InvoiceLineItemJoin"; } }

        /// <summary>
        /// Static query and save helpers over joins; searches return Full rows keyed by the join's
        /// GUID.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<InvoiceLineItemJoin, tw_InvoiceLineItemJoin, Full, Guid, App>
        {
           public static PagedResult<Full> GetByInvoiceLineItemID(Guid InvoiceLineItemID, Galsanex.Common.Lib.QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the caller's modifier object itself, so a modifier reused
                // afterwards still carries this line-item filter.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter() { FilterColumn = "InvoiceLineItemID", FilterType = typeof(Guid).ToString(), FilterValue = InvoiceLineItemID.ToString() });
                return InvoiceLineItemJoin.App.Search(modifier);
            }

            /// <summary>
            /// Returns an unsaved join with InvoiceLineItemID prefilled through the parameter
            /// dictionary; nothing is written until Update is called.
            /// </summary>
            public static InvoiceLineItemJoin NewWithInvoiceLineItemID(Guid InvoiceLineItemID)
            {
                var obj = InvoiceLineItemJoin.App.New(new ParameterDictionary().AddTo("InvoiceLineItemID", InvoiceLineItemID));
                return obj;
            }

            /// <summary>
            /// The join is still unsaved and still has no InvoiceLineItemID; callers set that and
            /// then call Update.
            /// </summary>
            public static InvoiceLineItemJoin New(Guid ParentID, int ParentSystemClassID)
            {
                var obj = InvoiceLineItemJoin.App.New();
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                return obj;
            } 
            
            /// <summary>
            /// Same pattern as GetByInvoiceLineItemID: the caller's modifier gets a ParentID
            /// equality filter, then the standard search runs.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, Galsanex.Common.Lib.QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter() { FilterColumn = "ParentID", FilterType = typeof(Guid).ToString(), FilterValue = ParentID.ToString() });
                return InvoiceLineItemJoin.App.Search(modifier);
            }

            /// <summary>
            /// The joins of the invoice's line items, each filled as GetFull fills it, so the
            /// modifier sorts and pages them by what GetFull sets (the occurrence's date); a join
            /// whose Total is zero is left out unless ShowZeroAmountLines.
            /// </summary>
            public static PagedResult<Full> GetByInvoiceID(Guid InvoiceID, bool ShowZeroAmountLines, Galsanex.Common.Lib.QueryModifier modifier = null )
            {
                // Disposing this context at the end is why the result is materialized before
                // leaving the block.
                using (var ctx = NewDataContext)
                {
                    // Stays a deferred query, so the Contains in the next step becomes a subquery
                    // in SQL instead of a list of IDs sent over.
                    var lineItems = ctx.tw_InvoiceLineItems.Where(li => li.InvoiceID == InvoiceID).Select(li => li.InvoiceLineItemID);
                    // Only the join keys are fetched here; ToList runs this one query before the
                    // rows are loaded one by one.
                    var joinIDs = ctx.tw_InvoiceLineItemJoins.Where(j => lineItems.Contains(j.InvoiceLineItemID)).Select(j => j.InvoiceLineItemJoinID).ToList();
                    // Each ID goes through GetFull, which opens its own context and may fetch the
                    // parent too, so an invoice with 3 joins costs at least 3 extra loads. The
                    // zero filter and the modifier's sort and paging then run in memory: totals
                    // 10, 0 and 5 give 2 rows when zeros are hidden.
                    return joinIDs.Select(GetFull).Where(j => ShowZeroAmountLines || j.Total != 0).AsQueryable().Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Creates the join only if this parent has none for the line item yet; a repeated call
            /// returns Success without writing anything.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid InvoiceLineItemID, Guid ParentID, int ParentSystemClassID)
            {
                bool foundMatch = false;
                // A null modifier means GetByParentID creates a fresh one, so the search is
                // filtered by ParentID alone.
                var list = InvoiceLineItemJoin.App.GetByParentID(ParentID, null);
                if (list != null && list.TotalRecords > 0)
                {
                    foreach (var item in list)
                    {
                        // Matching compares the line item ID only; ParentSystemClassID is not
                        // checked, so one ParentID never gets two joins to the same line item.
                        if (item.InvoiceLineItemID == InvoiceLineItemID)
                        {
                            foundMatch = true;
                            break;
                        }
                    }
                }
                if (!foundMatch)
                {
                    var obj = InvoiceLineItemJoin.App.New(ParentID, ParentSystemClassID);
                    obj.InvoiceLineItemID = InvoiceLineItemID;
                    // The new join is persisted here, and the save's validation result is returned
                    // to the caller.
                    return InvoiceLineItemJoin.App.Update(obj);
                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every join of one parent as a single unit: either all of them go or, after a
            /// failure, none do.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // Everything below runs in a read-committed transaction, so deletes already made
                // are rolled back unless Complete is reached.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var list = InvoiceLineItemJoin.App.GetByParentID(ParentID, null);
                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            // Passing true marks each delete as confirmed, and the results are
                            // merged into one collection so any messages reach the caller.
                            var _result = InvoiceLineItemJoin.App.Delete(item, true);
                            result += _result;
                            // The first failing delete stops the loop, and the transaction is then
                            // left uncommitted.
                            if (!_result.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    // Without Complete, disposing the scope rolls back the deletes made earlier in
                    // the loop.
                    if (result.WasSuccessful)
                            scope.Complete();
                    return result;
                }

            }

            /// <summary>
            /// Lists the other parents that share this line item, so a caller can see who else uses
            /// it before changing it.
            /// </summary>
            public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid InvoiceLineItemID)
            {
                var ret = new List<AlsoUsedBy>();
                var queryModifier = new QueryModifier();
                

               // A fresh, unfiltered modifier is used, so the only filter is the line item ID.
               var list =  InvoiceLineItemJoin.App.GetByInvoiceLineItemID(InvoiceLineItemID, queryModifier);
                foreach (var item in list)
                {
                    // Joins of the given parent are skipped. A different parent with two joins to
                    // this line item is added twice.
                    if (item.ParentID != ParentID)
                        ret.Add(new AlsoUsedBy() {ParentID = item.ParentID, ParentSystemClassID = item.ParentSystemClassID, ParentTitle = item.ParentTitle, ParentSystemClassTitle = item.ParentSystemClassTitle });
                }

                return ret;
            }

            /// <summary>
            /// Saves a composite's line item and join together: the join is written only if the
            /// line item saved, and neither commits unless both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                var result = ValidationResultCollection.Success;
                using (var TransactionScope = TransactionHelper.NewReadCommitted())
                {
                    // The line item is saved first, so the join is never saved against a line item
                    // that failed validation.
                    result += InvoiceLineItem.App.Update(comp.Target);
                    if (result.WasSuccessful)
                    {
                        result += InvoiceLineItemJoin.App.Update(comp.Join);
                    }

                    // If the scope is not completed, disposing it rolls back a line item that did
                    // save when the join then failed.
                    if (result.WasSuccessful)
                        TransactionScope.Complete();
                }

                return result;

            }


            /// <summary>
            /// The ParentID filter is applied before the modifier's own filters, sort and paging,
            /// inside one context.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    return search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Inner-joins the join query with the InvoiceLineItem query on InvoiceLineItemID, so a
            /// join whose line item is not returned drops out of the result.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {

                // The same modifier is handed to both sub-queries, so each side may apply its own
                // handling of it.
                var queryPart_Join = search_query(ctx, modifier);
                var queryPart_Target = InvoiceLineItem.App.search_query(ctx, modifier);
                // Join-side columns come from obj and line-item columns from t; the casts turn the
                // line item's nullable columns into the composite's non-nullable properties, while
                // AccountingClassID stays nullable.
                var result = queryPart_Join.Join(
                    queryPart_Target,
                    obj => obj.InvoiceLineItemID,
                    t => t.InvoiceLineItemID,
                    (obj, t) => new Composite()
                    {
                        InvoiceLineItemJoinID = obj.InvoiceLineItemJoinID,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        InvoiceLineItemID = obj.InvoiceLineItemID,
                        Charges = obj.Charges,
                        Fees = obj.Fees,
                        Overtime = obj.Overtime,
                        Total = obj.Total,
                        Description = obj.Description,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,
                        InvoiceID = (Guid)t.InvoiceID,
                        Quantity = (decimal)t.Quantity,
                        AccountingItemID = (Guid)t.AccountingItemID,
                        AccountingClassID = t.AccountingClassID,
                        Rate = (decimal)t.Rate,
                        TotalAmount = (decimal)t.TotalAmount,
                        Adjustment = (decimal)t.Adjustment,
                        Order = (int)t.Order,
                        InvoiceLineItemTitle = obj.InvoiceLineItemTitle,
                        AccountingItemTitle = t.AccountingItemTitle,
                        AccountingClassTitle = t.AccountingClassTitle,
                        InvoiceTitle = t.InvoiceTitle,
                        ParentTitle = obj.ParentTitle
                    });


                return result;
            }

            /// <summary>
            /// Returns the single composite for this parent and line item pair, or null when there
            /// is none.
            /// </summary>
            public static Composite Get(Guid InvoiceLineItemID, Guid ParentID)
            {
                QueryModifier qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter() { FilterColumn = "ParentID", FilterType = typeof(Guid).ToString(), FilterValue = ParentID.ToString() });
                // Both filters sit on the modifier, which is passed to the composite query and
                // then applied again by Apply.
                qm.AddColumnFilter(new ColumnFilter() { FilterColumn = "InvoiceLineItemID", FilterType = typeof(Guid).ToString(), FilterValue = InvoiceLineItemID.ToString() });
                using (var ctx = NewDataContext)
                {
                    // The identity Select leaves the query unchanged.
                    var queryPart_Join = search_query_composite(ctx, qm).Select(s => s);
                    // FirstOrDefault yields null when no pair matches.
                    return queryPart_Join.Apply(ctx, qm).FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds a new, unsaved line item and a join pointing at it, wrapped in a composite;
            /// nothing is written yet.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = InvoiceLineItem.App.New();
                var join = InvoiceLineItemJoin.App.New(ParentID, ParentSystemClassID);
                // The join takes the new line item's ID here, so the ID must already be set on the
                // new object when the composite is built.
                join.InvoiceLineItemID = target.InvoiceLineItemID;
                Composite obj = new Composite(target, join);
                return obj;
            }


            /// <summary>
            /// The same as the overload above, plus prefilled values taken from the From text.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, String From)
            {
                Composite obj = NewComposite(ParentID, ParentSystemClassID);
                // Values are applied only when InvoiceLineItem carries an ExpandsTrait; otherwise
                // the composite is returned unchanged.
                var trait = TraitAttribute.CreateOn<ExpandsTrait, InvoiceLineItem>(obj.Target);
                if (trait != null)
                    obj.ApplyDictionary(trait.Expand(From));
                return obj;
            }

            /// <summary>
            /// Splits a composite into a line item and a join by copying properties, then saves
            /// both in one transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // Fresh objects receive the composite's matching properties, so the composite
                    // itself is never the object being saved.
                    var target = new InvoiceLineItem();
                    target.CopyProperties(obj);
                    var join = new InvoiceLineItemJoin();
                    join.CopyProperties(obj);
                    ValidationResultCollection result = ValidationResultCollection.Success;
                    try
                    {
                        // A FoundSimilar thrown by the line-item save is caught below instead of
                        // failing the whole call.
                        result += InvoiceLineItem.App.Update(target);
                    }
                    catch (FoundSimilar fs)
                    {
                        // The join is pointed at the existing similar line item instead of a new
                        // one. The result stays successful, so the join is still saved.
                        join.InvoiceLineItemID = fs.SimilarObject.GetValue<Guid>("InvoiceLineItemID");
                    }
                    // The join is saved only when the line item saved or was replaced by a similar
                    // one.
                    if (result.WasSuccessful)
                        result += InvoiceLineItemJoin.App.Update(join);
                    if (result.WasSuccessful)
                        scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Adds an extra LineTotal column to the selection, projected from Total.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_InvoiceLineItemJoin, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var ret = new Dictionary<string, Expression<Func<tw_InvoiceLineItemJoin, object>>>();
                ret.Add("LineTotal", x => x.Total);
                return ret;
            }

            /// <summary>
            /// Loads one Full row through the base GetFull, then fills the display fields that
            /// depend on the parent's type.
            /// </summary>
            public static Full GetFull(Guid InvoiceLineItemJoinID)
            {
                using (var ctx = NewDataContext)
                {
                    // The base class does the actual load; the context opened above is not passed
                    // to it.
                    var result = GalsanexCrudApplicationLogic<InvoiceLineItemJoin, tw_InvoiceLineItemJoin, Full, Guid, App>.GetFull(InvoiceLineItemJoinID);
                    if (result != null)
                    {
                        // LineTotal is filled for every row, whatever the parent type.
                        result.LineTotal = result.Total;

                        var SystemClass = new Galsanex.Platform.Application.ExtendedCareSignup();

                        // The class ID comes from a throwaway ExtendedCareSignup instance. A
                        // matching parent supplies session, occurrence, check-in/out times, who
                        // checked out, the occurrence date and the attendance type.
                        if (result.ParentSystemClassID == SystemClass.GetSystemClassId())
                        {
                            ExtendedCareSignup.Full obj = ExtendedCareSignup.App.GetFull(result.ParentID);
                            result.ExtendedCareSessionTitle = obj.ExtendedCareSessionTitle;
                            result.OccuranceTitle = obj.OccurrenceTitle;
                            result.CheckInDateTime = obj.CheckInDateTime;
                            result.CheckOutDateTime = obj.CheckOutDateTime;
                            result.CheckedOutBy = obj.ActualCheckedOutName;
                            result.OccurranceDateFormated = obj.OccuranceDate.ToShortDateString();
                            result.OccuranceDate = obj.OccuranceDate;
                            result.AttendanceType = obj.AttendanceType;                      
                        } 
                        
                        // A session-participant parent has no single occurrence, so the occurrence
                        // title is fixed to Whole Session and the checker to N/A. For other parent
                        // types, only LineTotal is set.
                        if (result.ParentSystemClassID == new Galsanex.Platform.Application.ExtendedCareParticipantJoinExtendedCareSession().GetSystemClassId())
                        {
                            ExtendedCareParticipantJoinExtendedCareSession.Full obj = ExtendedCareParticipantJoinExtendedCareSession.App.GetFull(result.ParentID);
                            result.ExtendedCareSessionTitle = obj.ExtendedCareSessionTitle;
                            result.OccuranceTitle = "Whole Session";
                            result.CheckedOutBy = "N/A";
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Holds no filters; the constructor is its only member.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters() { }
        }

        /// <summary>
        /// A join and its line item seen as one record: Full's join fields plus the line item's own
        /// columns, with the two source objects kept in Target and Join.
        /// </summary>
        [XmlType("InvoiceLineItemComposite", Namespace = "https://www.schemas.example/schemas/InvoiceLineItemComposite")]
        public class Composite : Full, IComposite<InvoiceLineItem, InvoiceLineItemJoin>
        {
            public Composite() { }

            /// <summary>
            /// Copies the fields of both rows onto this object, then also wraps each row in its
            /// business object.
            /// </summary>
            public Composite(tw_InvoiceLineItem obj, tw_InvoiceLineItemJoin join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new InvoiceLineItem(obj);
                Join = new InvoiceLineItemJoin(join);
            }

            /// <summary>
            /// Keeps the given objects themselves as Target and Join, after copying their fields
            /// onto this object.
            /// </summary>
            public Composite(InvoiceLineItem obj, InvoiceLineItemJoin join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            /// <summary>
            /// The line-item half of the composite; Update(Composite) saves this object.
            /// </summary>
            public InvoiceLineItem Target { get; set; }

            public InvoiceLineItemJoin Join { get; set; }

            /// <summary>
            /// These properties mirror InvoiceLineItem columns; search_query_composite fills them
            /// from the line-item query.
            /// </summary>
            public Guid InvoiceID { get; set; }
            public decimal Quantity { get; set; }
            public Guid AccountingItemID { get; set; }
            public Guid? AccountingClassID { get; set; }
            public decimal Rate { get; set; }
            public decimal TotalAmount { get; set; }
            public decimal Adjustment { get; set; }
            public int Order { get; set; }
            
            public string AccountingItemTitle { get; set; }
            public string AccountingClassTitle { get; set; }
            public string InvoiceTitle { get; set; }
            }

        /// <summary>
        /// Delete hook for joins, attached to the class by the attribute at its top.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed,
                System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;

                // Objects that are not joins are let through with an unchanged Success result.
                var obj = to_delete as InvoiceLineItemJoin;
                
                if (obj == null) return result;
                
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string stuffAffected = "";

                    // A soft warning asking for confirmation is added only when stuffAffected
                    // holds text and the result is still successful.
                    if (!string.IsNullOrEmpty(stuffAffected) && result.WasSuccessful) result.AddResult(
                        new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.SOFT_WARNING,
                            Message =
                                "Are you sure you want to delete this record?<br/><br/>" +
                                stuffAffected
                        });
                    // The scope commits only when the result is successful.
                    if (result.WasSuccessful)
                        scope.Complete();
                    return result;
                }
            }
        }

        /// <summary>
        /// This defines the class wrapper for the MetaData-Context-Table InvoiceLineItemJoin (tw_InvoiceLineItemJoin)
        /// </summary>
        [XmlType("InvoiceLineItemJoinFull", Namespace = "https://www.schemas.example/schemas/InvoiceLineItemJoinFull")]
        public class Full : InvoiceLineItemJoin, IExtend<InvoiceLineItemJoin, Full>
        {
            /// <summary>
            /// Initializes an empty instance of the Full class.
            /// </summary>
            public Full() { }

            /// <summary>
            /// This gets the linq object for the particular class
            /// </summary>
            /// <param name="obj">An tw_InvoiceLineItemJoin</param>
            public Full(object obj)
            {
                // Copies matching values from the given object onto this one.
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// This gets the linq object for the particular class
            /// </summary>
            /// <param name="args">An array of objects</param>
            public Full(object[] args)
            {
                // Fills this object from an array of values.
                ApplicationCommon.Apply(this, args);
            }
            
            [DataField]
            [NiceName("Invoice Line Item")]
            public string InvoiceLineItemTitle { get; set; }
            
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
            
            public string ExtendedCareSessionTitle { get; set; }

            public string OccuranceTitle { get; set; }

            /// <summary>
            /// Copied from Total by GetFull, and also named as an additional selection by App.
            /// </summary>
            public decimal LineTotal { get; set; }

            public string AttendanceType { get; set; }

            public DateTime? CheckInDateTime { get; set; }

            public DateTime? CheckOutDateTime { get; set; }

            public string CheckedOutBy { get; set; }

            /// <summary>
            /// Set only for ExtendedCareSignup parents; for other parents it keeps the default
            /// DateTime value.
            /// </summary>
            public DateTime OccuranceDate {get; set;}

            /// <summary>
            /// ToShortDateString output for OccuranceDate, so its format follows the current
            /// culture.
            /// </summary>
            public string OccurranceDateFormated {get; set;}

        }

        /// <summary>
        /// Pick list for joins; FinderType names InvoiceLineItemJoinView as its finder.
        /// </summary>
        public class InvoiceLineItemJoinPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary kvp = key as ParameterDictionary;
                return null;
            }
            /// <summary>
            /// The setter ignores the value, so this always reports InvoiceLineItemJoin.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(InvoiceLineItemJoin); } set { } }
            public override Type FinderType { get { return typeof(InvoiceLineItemJoinView); } }
        }
    }

}

namespace Galsanex.Platform.Application.Data
{
}

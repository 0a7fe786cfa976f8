/*
 * Maps one row of tw_PaymentTypeAdjustment onto a GalsanexPlatformObject whose property attributes
 * drive keys, new-object defaults, required checks, display names and foreign-key lookups. The
 * nested App class adds searches and pre-filled constructors keyed on PaymentID or
 * ApprovedByPersonID, each feeding a QueryModifier into the inherited Search or a
 * ParameterDictionary into New. Full extends the entity with the looked-up titles that searches
 * return. The picklist turns a search into text/value items, and CascadingDelete, attached by the
 * class attribute, runs before a delete inside a read-committed transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Points the base at the nested CascadingDelete class below, whose OnBeforeDelete returns the
    /// validation results for deleting an object of this type.
    /// </summary>
    [PaymentTypeAdjustment.CascadingDelete]
    public class PaymentTypeAdjustment : GalsanexPlatformObject<PaymentTypeAdjustment, Galsanex.Platform.Application.Data.tw_PaymentTypeAdjustment>
    {
        /// <summary>
        /// Filled with a new Guid on new objects and marked hidden and disabled, so forms show no
        /// editable key.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Payment Type Adjustment"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid PaymentTypeAdjustmentID  { get; set; }

        /// <summary>
        /// Required link to Payment; the third ForeignKey argument names Full.PaymentTitle, which
        /// carries the looked-up text next to this raw Guid.
        /// </summary>
        [PicklistField(PicklistName=typeof(Payment.PaymentPickList), Mode=PicklistMode.LookupOnly),
         ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment"), IsRequired]
        [NiceName("Payment"), Sortable, DataField, DoNotEncode]
        public System.Guid PaymentID  { get; set; }

        [IsRequired]
        [NiceName("Adjustment Amount"), Sortable, DataField, DoNotEncode]
        public System.Decimal AdjustmentAmount  { get; set; }

        /// <summary>
        /// Optional approver link, nullable unlike PaymentID; its lookup text goes to
        /// Full.ApprovedByPersonTitle, the name given as the third ForeignKey argument.
        /// </summary>
        [PicklistField(PicklistName=typeof(Person.PersonPickList), Mode=PicklistMode.LookupOnly),
         ForeignKey(typeof(Person), "Title", "ApprovedByPersonTitle", "Approved By Person")]
        [NiceName("Approved By Person"), Sortable, DataField, DoNotEncode]
        public System.Guid? ApprovedByPersonID  { get; set; }

        [NiceName("Approved By Other"), Sortable, DataField, DoNotEncode, Searchable]
        public string ApprovedByOther  { get; set; }

        [NiceName("Reason"), Sortable, DataField, DoNotEncode, Searchable]
        public string Reason  { get; set; }

        [NiceName("Comments"), DataField, DoNotEncode, Searchable]
        public string Comments  { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on new objects, while CreatedBy
        /// and ModifiedBy have no default and stay null unless set.
        /// </summary>
        [IsRequired, NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Created  { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public System.Guid? CreatedBy  { get; set; }

        [IsRequired, NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Modified  { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public System.Guid? ModifiedBy  { get; set; }

        public PaymentTypeAdjustment() : base() 
        {
        }

        public PaymentTypeAdjustment(Galsanex.Platform.Application.Data.tw_PaymentTypeAdjustment obj) : base(obj)
        {
        }

        /// <summary>
        /// Each call builds a new context that the caller must dispose; LINQ to SQL reads
        /// CommandTimeout in seconds, so 36000 lets one command run for ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        { 
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000     /* 600 minutes */
            };
        }

        /// <summary>
        /// Creates a throwaway instance only to reach the instance GetDataContext from static code;
        /// every read returns a separate context that the caller has to dispose.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentTypeAdjustment().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Throws on every call; SecurableName below is the identity this type does supply.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PaymentTypeAdjustment does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "PaymentTypeAdjustment";
            }
        }


        /// <summary>
        /// Static CRUD logic bound to this entity, its data row, the Full read model and a Guid
        /// key; Search and New come from the generic base.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<PaymentTypeAdjustment, Galsanex.Platform.Application.Data.tw_PaymentTypeAdjustment, Full, System.Guid, App>
        {
            
            
            
    /// <summary>
    /// A null modifier becomes a fresh one, but a supplied modifier gets the filter added in place,
    /// so reusing one modifier across calls stacks filters. The Guid goes in as text such as
    /// 3f2504e0-4f89-11d3-9a0c-0305e82c3301, together with its type name.
    /// </summary>
    public static PagedResult<PaymentTypeAdjustment.Full> GetByApprovedByPersonID(System.Guid ApprovedByPersonID, QueryModifier modifier = null)
    {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("ApprovedByPersonID", "System.Guid", ApprovedByPersonID.ToString()));

        return Search(modifier);
    }

    /// <summary>
    /// The dictionary key is the exact property name, which lets the base New preset
    /// ApprovedByPersonID on the created object.
    /// </summary>
    public static PaymentTypeAdjustment NewWithApprovedByPersonID(System.Guid ApprovedByPersonID)
    {
        PaymentTypeAdjustment obj = New(new ParameterDictionary()
            .AddTo("ApprovedByPersonID", ApprovedByPersonID)
        
        );

        return obj;
    }

    /// <summary>
    /// Same pattern as GetByApprovedByPersonID, filtering on the required Payment link instead; the
    /// caller's modifier is likewise mutated.
    /// </summary>
    public static PagedResult<PaymentTypeAdjustment.Full> GetByPaymentID(System.Guid PaymentID, QueryModifier modifier = null)
    {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));

        return Search(modifier);
    }

    public static PaymentTypeAdjustment NewWithPaymentID(System.Guid PaymentID)
    {
        PaymentTypeAdjustment obj = New(new ParameterDictionary()
            .AddTo("PaymentID", PaymentID)
        
        );

        return obj;
    }

        }


        public class SystemFilters
        {
        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects of any other type get the shared Success result back unchanged; for this
            /// type the checks run inside a read-committed transaction.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                PaymentTypeAdjustment master = to_delete as PaymentTypeAdjustment;
                if (master == null) return results;

                using (var transaction = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {
                    var confirmRecordsExistContinue = "";
                    if (!string.IsNullOrEmpty(confirmRecordsExistContinue) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult{ ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmRecordsExistContinue });
                    
                    // When the results report a failure, the transaction is disposed without being
                    // completed.
                    if (results.WasSuccessful) transaction.Complete();
                    return results;
                }
            }            
        }


        /// <summary>
        /// Gives the serialized form its own type name and namespace, separate from the base
        /// entity.
        /// </summary>
        [System.Xml.Serialization.XmlType(TypeName="PaymentTypeAdjustmentFull", Namespace="https://schemas.example/PaymentTypeAdjustmentFull")]
        public class Full : PaymentTypeAdjustment, Galsanex.Common.Lib.Application.IExtend<PaymentTypeAdjustment, Full>
        {
            public Full() : base() {}

            /// <summary>
            /// ApplicationCommon.Apply fills this instance from the given object; wrapping it in an
            /// array lets both constructors share one path.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [NiceName("Approved By Person"), DataField]
            public string ApprovedByPersonTitle { get; set; }

            [NiceName("Payment"), DataField]
            public string PaymentTitle { get; set; }
        }


            /// <summary>
            /// Lists adjustments sorted by ID, narrowed to one ID when the key is a
            /// ParameterDictionary holding PaymentTypeAdjustmentID.
            /// </summary>
            public class PaymentTypeAdjustmentPickList : PickList            {
            public override List<PickListItem> GetItems(object key)
            {
                var retVal = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "PaymentTypeAdjustmentID");

                PagedResult<PaymentTypeAdjustment.Full> results = null;

                bool enabled = true;
                // Any key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so no filter is added and all adjustments are searched.
                ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

                if (parms != null && parms.ContainsKey("PaymentTypeAdjustmentID")) {
                    var pk = parms["PaymentTypeAdjustmentID"];
                    // An ID entry whose value is null is skipped rather than searched for.
                    if (pk != null) modifier.AddSearch("PaymentTypeAdjustmentID", pk.ToString());
                }

                if (enabled)
                    results = PaymentTypeAdjustment.App.Search(modifier);

                // No hits yield a single placeholder item with a null value instead of an empty
                // list, so callers always get at least one entry.
                if (results == null || results.TotalRecords == 0) {
                    return new List<PickListItem>() { new PickListItem("None to display", null) }; 
                }
                else {
                    // Both text and value are the ID string, so each row shows its Guid as its own
                    // label.
                    foreach (var item in results)
                        retVal.Add(new PickListItem(Convert.ToString(item.PaymentTypeAdjustmentID), Convert.ToString(item.PaymentTypeAdjustmentID)));
                }

                return retVal;      
            }

            /// <summary>
            /// The setter discards assignments, so the operated-on type stays fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(PaymentTypeAdjustment); } set { } }

            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.PaymentTypeAdjustmentView); } }
        }
    }
}

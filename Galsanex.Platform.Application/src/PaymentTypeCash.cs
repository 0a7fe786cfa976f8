/*
 * Maps one row of tw_PaymentTypeCash, recording who gave and who took a cash payment, onto a
 * GalsanexPlatformObject driven by attributes on its properties. The nested App class filters by
 * PaymentID, presets PaymentID on new objects and lists distinct taker names straight from the
 * data context. Full adds the looked-up payment title, and the picklist labels rows by giver name.
 * CascadingDelete, attached by the class attribute, runs before a delete inside a read-committed
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// Links the base to the nested CascadingDelete class, whose OnBeforeDelete returns the
    /// validation results for deleting an object of this type.
    /// </summary>
    [PaymentTypeCash.CascadingDelete]
    public class PaymentTypeCash : GalsanexPlatformObject<PaymentTypeCash, Galsanex.Platform.Application.Data.tw_PaymentTypeCash>
    {
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Payment Type Cash"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid PaymentTypeCashID  { get; set; }

        /// <summary>
        /// Required link to Payment; its lookup text lands in Full.PaymentTitle, the name given as
        /// the third ForeignKey argument.
        /// </summary>
        [PicklistField(PicklistName=typeof(Payment.PaymentPickList), Mode=PicklistMode.LookupOnly),
         ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment"), IsRequired]
        [NiceName("Payment"), Sortable, DataField, DoNotEncode]
        public System.Guid PaymentID  { get; set; }

        /// <summary>
        /// Capped at 100 characters and defaulting to an empty string on new objects; the picklist
        /// shows this value and sorts by it.
        /// </summary>
        [NiceName("Given By Name"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string GivenByName  { get; set; }

        /// <summary>
        /// Same limit and default as GivenByName; GetUniqueTakenByNames reads this column.
        /// </summary>
        [NiceName("Taken By Name"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string TakenByName  { get; set; }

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

        public PaymentTypeCash() : base() 
        {
        }

        public PaymentTypeCash(Galsanex.Platform.Application.Data.tw_PaymentTypeCash obj) : base(obj)
        {
        }

        /// <summary>
        /// Each call makes a new context for the caller to dispose; the timeout is in seconds, so
        /// 36000 allows a ten-hour command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        { 
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000     /* 600 minutes */
            };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext from static code;
        /// GetUniqueTakenByNames disposes the context it gets here through a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentTypeCash().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Throws on every call; SecurableName is the identity this type supplies.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PaymentTypeCash does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "PaymentTypeCash";
            }
        }


        public class App : GalsanexCrudApplicationLogic<PaymentTypeCash, Galsanex.Platform.Application.Data.tw_PaymentTypeCash, Full, System.Guid, App>
        {
            
            
            
    /// <summary>
    /// A null modifier is replaced, but a supplied one gets the PaymentID filter added in place, so
    /// reusing it stacks filters.
    /// </summary>
    public static PagedResult<PaymentTypeCash.Full> GetByPaymentID(System.Guid PaymentID, QueryModifier modifier = null)
    {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));

        return Search(modifier);
    }

    /// <summary>
    /// The base New presets PaymentID through a dictionary keyed by the property name.
    /// </summary>
    public static PaymentTypeCash NewWithPaymentID(System.Guid PaymentID)
    {
        PaymentTypeCash obj = New(new ParameterDictionary()
            .AddTo("PaymentID", PaymentID)
        
        );

        return obj;
    }
            /// <summary>
            /// Runs one query for the distinct taker names, sorted, so "Bob", "Ann", "Bob" comes
            /// back as "Ann", "Bob". ToList runs the query before the using block disposes the
            /// context, which a lazy result could not survive.
            /// </summary>
            public static List<string> GetUniqueTakenByNames()
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return ctx.tw_PaymentTypeCashes.Select(x => x.TakenByName).Distinct().OrderBy(x => x).ToList();
                }
            }

        }


        public class SystemFilters
        {
        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects of any other type get the shared Success result back unchanged; otherwise
            /// the checks run in a read-committed transaction.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                PaymentTypeCash master = to_delete as PaymentTypeCash;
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


        [System.Xml.Serialization.XmlType(TypeName="PaymentTypeCashFull", Namespace="https://schemas.example/PaymentTypeCashFull")]
        public class Full : PaymentTypeCash, Galsanex.Common.Lib.Application.IExtend<PaymentTypeCash, Full>
        {
            public Full() : base() {}

            /// <summary>
            /// ApplicationCommon.Apply copies values from the given object into this instance; the
            /// single-object form wraps it in an array so both constructors share one path.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [NiceName("Payment"), DataField]
            public string PaymentTitle { get; set; }
        }


            /// <summary>
            /// Lists cash records sorted by GivenByName, narrowed to one ID when the key is a
            /// ParameterDictionary holding PaymentTypeCashID.
            /// </summary>
            public class PaymentTypeCashPickList : PickList            {
            public override List<PickListItem> GetItems(object key)
            {
                var retVal = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "GivenByName");

                PagedResult<PaymentTypeCash.Full> results = null;

                bool enabled = true;
                // Any key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so all records are searched.
                ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

                if (parms != null && parms.ContainsKey("PaymentTypeCashID")) {
                    var pk = parms["PaymentTypeCashID"];
                    if (pk != null) modifier.AddSearch("PaymentTypeCashID", pk.ToString());
                }

                if (enabled)
                    results = PaymentTypeCash.App.Search(modifier);

                // No hits yield one placeholder item with a null value rather than an empty list.
                if (results == null || results.TotalRecords == 0) {
                    return new List<PickListItem>() { new PickListItem("None to display", null) }; 
                }
                else {
                    // The giver name is the label and the ID is the value, so two records with the
                    // same giver show identical text but keep distinct values.
                    foreach (var item in results)
                        retVal.Add(new PickListItem(Convert.ToString(item.GivenByName), Convert.ToString(item.PaymentTypeCashID)));
                }

                return retVal;      
            }

            /// <summary>
            /// The setter ignores assignments, so the operated-on type stays fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(PaymentTypeCash); } set { } }

            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.PaymentTypeCashView); } }
        }
    }
}

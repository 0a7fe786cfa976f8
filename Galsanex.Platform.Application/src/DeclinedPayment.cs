/*
 * Defines the DeclinedPayment record, whose attribute-marked properties map onto a
 * tw_DeclinedPayment row, and its nested App class of static operations on these records. A
 * declined payment belongs to a parent record of any type through the ParentID and
 * ParentSystemClassID pair. DoReturnedECheck creates one under an invoice for a returned eCheck,
 * and the ParentID helpers search, add and delete records under one parent. Composite helpers
 * build, load and save a paired view in which two DeclinedPayment objects share one
 * DeclinedPaymentID. Writes with more than one step run in a read-committed transaction that is
 * completed only when every step reports success.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using System.Web.Security;
using System.ComponentModel;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using AuthorizeNet;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;
using AuthorizeNet.Api.Controllers.Bases;

/// <summary>
/// This class represents the application logic surrouding a DeclinedPayment.
/// It is a one-to-one mapping to the tw_DeclinedPayments table.
/// </summary>

namespace Galsanex.Platform.Application
{
    public partial class DeclinedPayment : GalsanexPlatformObject<DeclinedPayment, tw_DeclinedPayment>
    {
        #region properties
        /// <summary>
        /// Key of the record; a new object gets a fresh Guid. AddTo and NewComposite overwrite it
        /// so that a chosen or shared id is kept.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Declined Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid DeclinedPaymentID { get; set; }

         /// <summary>
         /// Together with ParentSystemClassID this identifies the owning record, so a parent can be
         /// of any class. GetByParentID, AddTo and DeleteByParentID filter on this column alone.
         /// </summary>
         [IsRequired]
         [NiceName("Parent")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         public Guid ParentID { get; set; }

         /// <summary>
         /// Class id of the parent's type; DoReturnedECheck fills it from an Invoice instance's
         /// GetSystemClassId.
         /// </summary>
         [IsRequired]
         [NiceName("Type of Parent")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         public Int32 ParentSystemClassID { get; set; }

         [IsRequired]
         [NiceName("Amount")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         public Decimal Amount { get; set; }

         /// <summary>
         /// Kept as text of at most 50 characters; DoReturnedECheck stores DateTime.Now formatted
         /// by ToProperString.
         /// </summary>
         [IsRequired]
         [NiceName("Payment Date")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [Searchable]
         [StringLength(50)]
         [NewValue("")]
         public String PaymentDate { get; set; }

         [IsRequired]
         [NiceName("Payment Type")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [Searchable]
         [StringLength(50)]
         [NewValue("")]
         public String PaymentType { get; set; }

         [IsRequired]
         [NiceName("Payment Description")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [Searchable]
         [StringLength(1000)]
         [NewValue("")]
         public String PaymentDescription { get; set; }

         [IsRequired]
         [NiceName("Declined Notes")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [Searchable]
         [StringLength(1000)]
         [NewValue("")]
         public String DeclinedNotes { get; set; }

         [IsRequired]
         [NiceName("Resolved")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [BoolDisplay("Yes", "No", "unknown")]
         [NewValue(false)]
         public Boolean Resolved { get; set; }

         /// <summary>
         /// Gateway transaction id; DoReturnedECheck looks records up by it first, so a second
         /// report of the same transaction adds no new record.
         /// </summary>
         [IsRequired]
         [NiceName("Transaction")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         [Searchable]
         [StringLength(50)]
         [NewValue("")]
         public String TransactionId { get; set; }

         /// <summary>
         /// Optional link to a payment; DoReturnedECheck leaves it unset.
         /// </summary>
         [NiceName("Payment")]
         [Sortable]
         [DataField]
         [DoNotEncode]
         public Guid? PaymentID { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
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
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion

        #region constructors
        //obligatory CRUD constructors
        public DeclinedPayment()
            : base() { }

        public DeclinedPayment(tw_DeclinedPayment obj)
            : base(obj)
        {
        }

        #endregion

        #region data
        /// <summary>
        /// Every query made through this context may run for up to 36000 seconds, that is ten
        /// hours, before it times out.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        #endregion

        #region authorization

        /// <summary>
        /// Builds a throwaway DeclinedPayment only to reach its context factory; each caller owns
        /// the new context and disposes it with a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new DeclinedPayment().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Always throws, so any code that asks this type for its class id fails at run time.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type DeclinedPayment does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "DeclinedPayment";
            }
        }


        #endregion

        #region app logic
        public partial class App : GalsanexCrudApplicationLogic<DeclinedPayment, tw_DeclinedPayment, Full, Guid, App>
        {

            /// <summary>
            /// Records a returned eCheck as a declined payment under the invoice whose number the
            /// gateway reported.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection DoReturnedECheck(string TransactionId, string InvoiceNumber, decimal Amount, string Description){
                // A missing transaction id is the only case that throws; the other bad inputs come
                // back as validation results.
                if (string.IsNullOrEmpty(TransactionId)) throw new Exception("A TransactionId was not provided to DoReturnedECheck but is required to process the decline.");

                DeclinedPayment obj;
                // An empty invoice number is reported as a result with an empty key, with the
                // transaction id and amount in the message.
                if(string.IsNullOrEmpty(InvoiceNumber)){
                    Galsanex.Common.Lib.Validation.ValidationResultCollection result = new Galsanex.Common.Lib.Validation.ValidationResultCollection();
                    result.AddResult("", String.Format("No InvoiceNumber was included for TransactionID {0}. Unable to process a returned ECheck without an invoice. Amount of the ECheck is {1}", TransactionId, Amount));
                    return result;
                }
                else
                    obj = DeclinedPayment.App.GetByTransactionId(TransactionId);
                // Only a transaction id with no record yet leads to a new record; a known one
                // falls through to Success without changes.
                if (obj == null)
                {
                // Only the first invoice number in a comma-separated list is used, so "1001,1002"
                // becomes "1001".
                if (InvoiceNumber.Contains(","))
                    InvoiceNumber = InvoiceNumber.Substring(0, InvoiceNumber.IndexOf(","));
                // assumes the payment is associated with an invoice
                Invoice inv = Invoice.App.GetByInvoiceNumber(InvoiceNumber);
                // An unknown invoice number is returned as a "Missing Invoice" result and nothing
                // is saved.
                if (inv == null){
                    Galsanex.Common.Lib.Validation.ValidationResultCollection result = new Galsanex.Common.Lib.Validation.ValidationResultCollection();
                    result.AddResult("Missing Invoice", String.Format("Invoice number {0} in Authorize Net was not found in JalmeVo",InvoiceNumber));
                    return result;
                }
                    
                    // Starts from App.New, so the key, Created, Modified and Resolved=false come
                    // from the NewValue defaults before the fields below are set.
                    obj = App.New();
                    obj.ParentSystemClassID = (new Invoice()).GetSystemClassId();
                    obj.ParentID = inv.InvoiceID;
                    obj.PaymentType = "eCheck";
                    obj.TransactionId = TransactionId;
                    // The decline date is the time this method runs, not a date supplied by the
                    // gateway.
                    obj.PaymentDate = DateTime.Now.ToProperString();
                    obj.PaymentDescription = Description;
                    obj.DeclinedNotes = "returnedItem";
                    obj.Amount = Amount;

                    // The result of saving the new record is returned as is, so a failed save
                    // reaches the caller.
                    return Update(obj);
                }
                return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            }

            /// <summary>
            /// Creates an unsaved record with its parent fields set; the other fields keep their
            /// NewValue defaults.
            /// </summary>
            public static DeclinedPayment New(Guid ParentID, int ParentSystemClassID)
            {
                DeclinedPayment obj = New();
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                return obj;
            }

            /// <summary>
            /// A caller's modifier gets the ParentID filter added to it, so the modifier passed in
            /// is changed by this call.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

              return Search(modifier) ;
            }

            /// <summary>
            /// Adds a record with the given id under a parent unless one with that id is already
            /// listed for that parent. Calling it twice with the same arguments saves once and then
            /// returns Success.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid DeclinedPaymentID, Guid ParentID, int ParentSystemClassID)
            { 
            bool found = false;

                 PagedResult<Full> items = GetByParentID(ParentID, null);

                 if (items != null && items.TotalRecords > 0)
                 {
                     foreach (var item in items)
                     {
                         if (item.DeclinedPaymentID == DeclinedPaymentID)
                         {
                             found = true;
                             break;
                         }
                     }
                 }

                 // The new record keeps the caller's DeclinedPaymentID rather than the Guid that
                 // New generated.
                 if (!found)
                 {
                     DeclinedPayment obj = New(ParentID, ParentSystemClassID);
                     obj.DeclinedPaymentID = DeclinedPaymentID;
                     return Update(obj);
                 }
                 else
                 {
                     return Common.Lib.Validation.ValidationResultCollection.Success;
                 }
            }

            //for when a parent is being deleted
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // Deletes every record under the parent as one unit and stops at the first failed
                // delete. The scope is completed only if all deletes succeeded, and the combined
                // result, including the failure, is returned.
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection overAllResult = ValidationResultCollection.Success;

                    PagedResult<Full> children = GetByParentID(ParentID, null);

                    if (children != null)
                    {
                        foreach (Full item in children)
                        {
                            ValidationResultCollection thisResult = Delete(item, true);

                            overAllResult = overAllResult + thisResult;

                            if(!thisResult.WasSuccessful)
                                break;
                        }
                    }

                    if (overAllResult.WasSuccessful)
                        tx.Complete();

                    return overAllResult;
                }
            }

            /// <summary>
            /// Saves the Target half first and the Join half only if that worked; the transaction
            /// is completed only when both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection overAllResult = ValidationResultCollection.Success;
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    overAllResult = overAllResult + Update(comp.Target); //perform the subclass update

                    if (overAllResult.WasSuccessful)
                    {
                        overAllResult = overAllResult + Update(comp.Join); //perform the update of this object's join, if the subclass creation didn't fail
                    }

                    if (overAllResult.WasSuccessful)
                        tx.Complete();
                }
                return overAllResult;
            }

        /// <summary>
        /// The ParentID condition is added to the composite query before the modifier's paging and
        /// filters are applied by Apply.
        /// </summary>
        public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
        {
            using (var ctx = NewDataContext)
            {
                var q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);

                        return q.Apply(ctx, modifier);
            }
        }

        /// <summary>
        /// Joins two copies of the base search query on DeclinedPaymentID and copies each field,
        /// ParentTitle included, into a Composite. Both copies get the same modifier.
        /// </summary>
        public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
        {
            var left = search_query(ctx, modifier);
            var right = search_query(ctx, modifier);
            var q2 = left.Join(right,
                        obj => obj.DeclinedPaymentID,
                        t => t.DeclinedPaymentID,
                        (obj, t) => new Composite()
               {
                    DeclinedPaymentID = obj.DeclinedPaymentID,
                    ParentID = obj.ParentID,
                    ParentSystemClassID = obj.ParentSystemClassID,
                    Amount = obj.Amount,
                    PaymentDate = obj.PaymentDate,
                    PaymentType = obj.PaymentType,
                    PaymentDescription = obj.PaymentDescription,
                    DeclinedNotes = obj.DeclinedNotes,
                    Resolved = obj.Resolved,
                    TransactionId = obj.TransactionId,
                    PaymentID = obj.PaymentID,
                    Created = obj.Created,
                    CreatedBy = obj.CreatedBy,
                    Modified = obj.Modified,
                    ModifiedBy = obj.ModifiedBy,
                    ParentTitle = obj.ParentTitle
               }
            );
            return q2;

        }

        /// <summary>
        /// Finds the composite by both its id and its parent through column filters; FirstOrDefault
        /// gives null when nothing matches.
        /// </summary>
        public static Composite Get(Guid DeclinedPaymentID, Guid ParentID)
        {
            QueryModifier modifier = new QueryModifier();
            
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                
                modifier.AddColumnFilter(new ColumnFilter("DeclinedPaymentID", "System.Guid", DeclinedPaymentID.ToString()));

            using (var ctx = NewDataContext)
            {
                var q = search_query_composite(ctx, modifier).Select(s =>s);

                return q.Apply(ctx, modifier).FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds two unsaved records, the second with the parent fields, and gives both the first
        /// one's DeclinedPaymentID so the two halves share a key.
        /// </summary>
        public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
        {
            var ps = New();
            var joined = New(ParentID, ParentSystemClassID);
            joined.DeclinedPaymentID = ps.DeclinedPaymentID;
            return new Composite(ps, joined);
        }

        /// <summary>
        /// If the type has an ExpandsTrait, the values it expands from From are copied onto the
        /// composite; if not, the plain composite is returned.
        /// </summary>
        public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
        {
            Composite comp = NewComposite(ParentID, ParentSystemClassID);
            var expanda = TraitAttribute.CreateOn<ExpandsTrait, DeclinedPayment>(comp.Target);

            if (expanda != null)
            {
                comp.ApplyDictionary(expanda.Expand(From));
            }

            return comp;
        }

        /// <summary>
        /// Copies the composite into two separate records and saves them in order inside one
        /// transaction.
        /// </summary>
        public static ValidationResultCollection UpdateComposite(Composite obj)
        {
            using (var tx = TransactionHelper.NewReadCommitted())
            {
                DeclinedPayment leftPart = new DeclinedPayment();
                leftPart.CopyProperties(obj);

                DeclinedPayment rightPart = new DeclinedPayment();
                rightPart.CopyProperties(obj);

                ValidationResultCollection overAllResult = ValidationResultCollection.Success;

                // When the first save raises FoundSimilar, the second record takes the id of the
                // existing similar record and the result stays as it was. So the second save still
                // runs and writes against that existing id.
                try
                {
                    overAllResult += Update(leftPart); //left
                }
                catch (FoundSimilar fs)
                {
                    rightPart.DeclinedPaymentID = fs.SimilarObject.GetValue<Guid>("DeclinedPaymentID");
                }

                // The second half is saved only if the first did not return a failure.
                if (overAllResult.WasSuccessful)
                    overAllResult += Update(rightPart); //right

                if (overAllResult.WasSuccessful)
                    tx.Complete();

                return overAllResult;
            }
        }

        /// <summary>
        /// Loads the record, sets Resolved and saves it; the result of the save is returned to the
        /// caller.
        /// </summary>
        public static ValidationResultCollection MarkAsResolved(Guid DeclinedPaymentID)
        {
            DeclinedPayment obj = Get(DeclinedPaymentID);

            obj.Resolved = true;

            return App.Update(obj);
        }
        }


        #endregion

    }

    

}

/*
 * Defines the nested types of the partial Payment class: application logic, result shapes, a
 * composite and an extended view, delete and validation hooks, and a pick list. SaveWithAdjustment
 * writes a payment and its adjustment record inside one read-committed transaction, so neither is
 * kept if the other fails. CascadingDelete runs before a payment is deleted. When confirmed, it
 * deletes each kind of child record; when not, it asks the user to confirm and reports how many
 * applied-to-invoice rows would go. Full adds display and detail fields to Payment, and Composite
 * and PaymentPickList build on Full and on App.Search.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Transactions;
using NHunspell;
using System.Xml.Serialization;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    [JoinTrait(typeof(tw_Payment), typeof(PaymentsTrait))]
    [Payment.Validates]
    [GenerateOrder(new string[] { nameof(PaymentID), nameof(ParentID), nameof(ParentSystemClassID), nameof(PaymentType), nameof(PaymentDate), nameof(Amount) })]
    [Payment.CascadingDelete]
    public partial class Payment : GalsanexPlatformObject<Payment, tw_Payment>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, Payment.App>
        {
            /// <summary>
            /// Saves a payment and then its adjustment as one unit and returns the combined
            /// validation results. The null checks throw before the try block, so those exceptions
            /// reach the caller rather than becoming a result.
            /// </summary>
            public static ValidationResultCollection SaveWithAdjustment(Payment payment, PaymentTypeAdjustment adjustment)
            {
                if(payment == null)
                    throw new Exception("Cannot save a payment when the payment is NULL!");
                if(adjustment == null)
                    throw new Exception("Cannot save a payment with Adjustment when the adjustment is NULL!");

                // Starts from Success so that the += calls below only add outcomes from the two
                // saves.
                ValidationResultCollection lvr = ValidationResultCollection.Success;
                try 
                {
                    // Both updates share this scope. If Complete is not reached, disposing the
                    // scope rolls back the payment update along with the adjustment.
                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        lvr += Payment.App.Update(payment);
                        // The adjustment is saved only when the payment update succeeded, so a
                        // failed payment never leaves an adjustment written on its own.
                        if (lvr.WasSuccessful)
                        {
                            // The ID is copied after the payment's Update, so the adjustment is
                            // linked to the payment record that was just saved.
                            adjustment.PaymentID = payment.PaymentID;
                            lvr += PaymentTypeAdjustment.App.Update(adjustment);
                        }

                        // Complete is called only when both results succeeded. A validation
                        // failure from either update therefore undoes both.
                        if (lvr.WasSuccessful)
                            ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception inside the block, including one raised when the scope is
                    // disposed, replaces all gathered results with a single exception result built
                    // from its message.
                    lvr = ValidationResultCollection.CreateException(ex.Message);
                }

                return lvr;
            }


            #region ConsolidatedShape
            /// <summary>
            /// Holds result data for one payment's transaction and its log rows. The date is kept
            /// as a string, and Rows stays null until a caller assigns a list.
            /// </summary>
            public class ConsolidatedShape
            {
                public Guid PaymentID { get; set; }
                public Guid? TransactionDetailID { get; set; }
                public List<ConsolidatedShapeRow> Rows { get; set; }
                public string SubmittedOn { get; set; }
                public string TransactionId { get; set; }
                public string ExternalTransactionID { get; set; }
                public string ErrorMessage { get; set; }
            }
            /// <summary>
            /// Holds one row of a ConsolidatedShape. Every property is a plain settable value with
            /// no logic or defaults beyond the C# ones.
            /// </summary>
            public class ConsolidatedShapeRow
            {
                public Guid TransactionDetailLogID { get; set; }
                public string OccurredOn { get; set; }
                public string BarColor { get; set; }
                public string TransationStatus { get; set; }
                public bool Placeholder { get; set; }
                public Guid AdmissionID { get; set; }
                public Guid AdmissionLogID { get; set; }
                public string Color { get; set; }
                public string Title { get; set; }
                public string TermTitle { get; set; }
                public string ProgramTitle { get; set; }
                public bool IsWithdrawn { get; set; }
                public bool IsGraduated { get; set; }
            }
            #endregion

        }

        
        public class SystemFilters
        {
        }

        // Pairs a target payment with a joined payment. It derives from Full, so it carries all of
        // Full's fields as well as the two Payment references.
        [XmlType("PaymentComposite", Namespace = "https://www.jalmevo.example/schemas/PaymentComposite")]
        public class Composite : Full, IComposite<Payment, Payment>
        {
            public Composite() : base() { }
            /// <summary>
            /// Gives both raw tw_Payment rows to ApplicationCommon.Apply first, then wraps each row
            /// in a new Payment for Target and Join.
            /// </summary>
            public Composite(tw_Payment obj, tw_Payment join)
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = new Payment(obj);
				Join = new Payment(join);
			}
            /// <summary>
            /// Takes Payment objects that are already built and stores them as they are, without
            /// wrapping them.
            /// </summary>
            public Composite(Payment obj, Payment join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }

			
			public Payment Target { get; set; }
			public Payment Join { get; set; }

            public string ParentSystemClassTitle { get; set; }
        }

        // Runs before a Payment is deleted. Without confirmation it prepares a question; with
        // confirmation it deletes the child records first.
        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Inputs that are not a Payment, including null, return Success at once without
            /// touching any data. All child lookups and deletes run inside one read-committed
            /// scope, so a failed child delete rolls back the deletes made before it.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection r = ValidationResultCollection.Success;

                Payment obj = to_delete as Payment;
                if (obj == null) return r;
                
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    string message = "";
                    int cnt = 0;

                    //Find PaymentAppliedToInvoices
                    var children_PaymentAppliedToInvoices = PaymentAppliedToInvoice.App.GetByPaymentID(obj.PaymentID, null);
                    // A null result, or a null TotalRecords, fails this test, so that child type
                    // is skipped.
                    if (children_PaymentAppliedToInvoices != null && children_PaymentAppliedToInvoices.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentAppliedToInvoices)
                            {
                                // Each child delete is passed true, and its result is added to r.
                                // The loop does not stop after a failure, but a failed result
                                // keeps the scope from completing below.
                                r += PaymentAppliedToInvoice.App.Delete(child.PaymentAppliedToInvoiceID, true);
                            }
                        }
                        else
                        {
                            // Only this child type adds to the message when the delete is not
                            // confirmed. For example, a TotalRecords of 3 appends "<b>3</b>
                            // Payment Applied To Invoices will also be deleted.<br/>".
                            cnt = children_PaymentAppliedToInvoices.TotalRecords.GetValueOrDefault();
                            if (cnt > 0) message += string.Format("<b>{0}</b> Payment Applied To Invoices will also be deleted.<br/>", cnt);
                        }
                    }
                    
                    //Find PaymentTypeChecks
                    cnt = 0;
                    // Check child records follow the same pattern as the block above, but only in
                    // the confirmed branch. When the delete is not confirmed, they are neither
                    // deleted nor counted in the message.
                    var children_PaymentTypeChecks = PaymentTypeCheck.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeChecks != null && children_PaymentTypeChecks.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeChecks)
                            {
                                r += PaymentTypeCheck.App.Delete(child.PaymentTypeCheckID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeCreditCards
                    cnt = 0;
                    // Credit card child records are deleted only when the delete is confirmed,
                    // each through its own App.Delete with true.
                    var children_PaymentTypeCreditCards = PaymentTypeCreditCard.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeCreditCards != null && children_PaymentTypeCreditCards.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeCreditCards)
                            {
                                r += PaymentTypeCreditCard.App.Delete(child.PaymentTypeCreditCardID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeAchs
                    cnt = 0;
                    // ACH child records follow the same confirmed-only delete pattern.
                    var children_PaymentTypeAchs = PaymentTypeAch.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeAchs != null && children_PaymentTypeAchs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeAchs)
                            {
                                r += PaymentTypeAch.App.Delete(child.PaymentTypeAchID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeOthers
                    cnt = 0;
                    // Other-type child records follow the same confirmed-only delete pattern.
                    var children_PaymentTypeOthers = PaymentTypeOther.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeOthers != null && children_PaymentTypeOthers.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeOthers)
                            {
                                r += PaymentTypeOther.App.Delete(child.PaymentTypeOtherID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeAdjustments
                    cnt = 0;
                    // Adjustment child records follow the same pattern, so an adjustment saved
                    // through SaveWithAdjustment is removed here when the delete is confirmed.
                    var children_PaymentTypeAdjustments = PaymentTypeAdjustment.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeAdjustments != null && children_PaymentTypeAdjustments.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeAdjustments)
                            {
                                r += PaymentTypeAdjustment.App.Delete(child.PaymentTypeAdjustmentID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeExternals
                    cnt = 0;
                    // External-type child records follow the same confirmed-only delete pattern.
                    var children_PaymentTypeExternals = PaymentTypeExternal.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeExternals != null && children_PaymentTypeExternals.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeExternals)
                            {
                                r += PaymentTypeExternal.App.Delete(child.PaymentTypeExternalID, true);
                            }
                        }
                    }
                    
                    //Find PaymentTypeCashs
                    cnt = 0;
                    // Cash child records are the last child type checked before the result is
                    // finished.
                    var children_PaymentTypeCashs = PaymentTypeCash.App.GetByPaymentID(obj.PaymentID, null);
                    if (children_PaymentTypeCashs != null && children_PaymentTypeCashs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            //Do cascading deletes.
                            foreach (var child in children_PaymentTypeCashs)
                            {
                                r += PaymentTypeCash.App.Delete(child.PaymentTypeCashID, true);
                            }
                        }
                    }
                    
                
                    // A Question-level result is added only when there is a message and nothing
                    // failed, so an unconfirmed delete with applied-to-invoice rows comes back as
                    // a confirmation prompt that lists the count.
                    if (!string.IsNullOrEmpty(message) && r.WasSuccessful)
                        r.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
                            Message = string.Format("Are you sure you want to delete this record?<br/><br/>{0}", message)
                        });

                    // Completes the scope only on success. An unconfirmed call with no message
                    // deleted nothing, so completing it commits no changes.
                    if (r.WasSuccessful) ts.Complete();
                    return r;
                }
            }
        }

        // Validation hook named by the Payment.Validates attribute on the class.
        public class Validates : global::Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Returns Success without checking any Payment fields, so this hook never blocks a
            /// save.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection r = ValidationResultCollection.Success;

                Payment obj = this.This as Payment;

                return r;
            }
        }

        

        // Extended form of Payment, used as the result type of App searches and as the base of
        // Composite.
        [XmlType("PaymentFull", Namespace = "https://www.jalmevo.example/schemas/PaymentFull")]
        public class Full : Payment, IExtend<Payment, Payment.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Gives the source object to ApplicationCommon.Apply to fill this instance.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            /// <summary>
            /// Same as the object constructor, but gives an argument array to
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            /// <summary>
            /// This property and ParentTitle carry DataField and NiceName attributes; the other
            /// properties declared in Full carry none.
            /// </summary>
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
            
            /// <summary>
            /// The properties from here down are plain auto-properties with no attributes, defaults
            /// or checks, so they start at their C# defaults.
            /// </summary>
            public Guid? InvoiceID { get; set; }
            public Guid? PrimaryKeyID { get; set; }
            public string Type { get; set; }
            public string InvoiceDescription { get; set; }
            public string EditCommand { get; set; }
            public string EditViewName { get; set; }
            public Guid? ThingID { get; set; }
            public int? ThingSystemClassID { get; set; }


            public string PaymentDescription { get; set; }
            public string LastFourOnCreditCard { get; set; }
            public string CheckNumber { get; set; }
            public string NameOnCheck { get; set; }
            public string NameOnCard { get; set; }
            public string OtherType { get; set; }
            public string OtherName { get; set; }
            public string AccountNumber { get; set; }
            public string OtherNote { get; set; }
            public bool AutoPayment { get; set; }
            public string GivenByName { get; set; }
            public string TakenByName { get; set; }

            public decimal? AdjustmentAmount { get; set; }

            public string Bank { get; set; }
            public string AccountType { get; set; }

            public Guid DeclinedPaymentID { get; set; }
            public string InvoiceNumber { get; set; }
            public string otid { get; set; }

            public string ConfirmationText { get; set; }
            public string ProcessingFeeAmount { get; set; }
            public bool IsAuthnet { get; set; }
            public string AuthnetCurrentStatus { get; set; }

            public string TransactionErrorMessage { get; set; }
            public Guid? TransactionDetailID { get; set; }
            public string ExternalTransactionID { get; set; }
            public string ExternalReferenceTransactionID { get; set; }


            /// <summary>
            /// Stays null until assigned, because no constructor here creates the list.
            /// </summary>
            public List<Invoice.Full> FamilyInvoices {get;set;}
            public Guid? FamilyID { get; set; }
            public string BillingAddressText { get; set; }
            public string AmountDisplay { get; set; }

            public decimal AvailableCredit { get; set; }
            public string ScheduleChoice { get; set; }
            public string ApplySummary { get; set; }
            public decimal AmountApplied { get; set; }
            public decimal AmountUnapplied { get; set; }
        }

        // Builds pick list items from every payment that App.Search returns, sorted by
        // PaymentType.
        public class PaymentPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> picklist = new List<PickListItem>();

                // Passing null asks EnsureDefaultSorting for a modifier that sorts by PaymentType.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "PaymentType");

                PagedResult<Full> search_results = null;
                bool ok = true;
                var param = key as ParameterDictionary ?? new ParameterDictionary();
                if (ok) search_results = App.Search(qm);
                // A null result or a TotalRecords of zero returns one "None to display" item with
                // a null value. A null TotalRecords is not equal to zero, so that case goes on to
                // the loop.
                if (search_results == null || search_results.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", (string)null) };
                }
                // Each item shows the payment type's text and uses the payment's ID as its value.
                foreach (var result in search_results)
                    picklist.Add(new PickListItem(result.PaymentType.ToString(), result.PaymentID.ToString()));

                return picklist;
            }

            /// <summary>
            /// The setter ignores any value it is given, so this property always reports Payment.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Payment); } set { } }
            /// <summary>
            /// Returns PaymentView as the type used to look up payments.
            /// </summary>
            public override Type FinderType { get { return typeof(PaymentView); } }
        }

    }

}

using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Inquiry
    {
        /// <summary>A class that provides properties and methods for customized or implementation specific
        /// cascading delete execution.</summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {

            /// <summary>Deletes other data related to or notifies the validation collection regarding data for the indicated deletion.</summary>
            /// <returns>The validation results, which will indicate success if there are no data errors.</returns>
            /// <param name="to_delete">The BusinessObject related to the delete operation.</param>
            /// <param name="Confirmed">If set to true, indicates that the user has confirmed the operation and all related data. Performs actual delete of related data.
            /// If set to false, no data is changed, but related data is analyzed and a warning message is returned with a breakdown of related data.</param>
            /// <param name="ctx">The System.Data.Linq.DataContext this call is running under.</param>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                // Anything that is not an Inquiry passes with no checks.
                var i = to_delete as Inquiry;

                if (i == null) return result;

                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    string DependanciesText = "";
                    int dependancies;

                    var inquiryjoins = InquiryJoin.App.GetByInquiryID(i.InquiryID, null);

                    if (inquiryjoins != null && inquiryjoins.TotalRecords > 0)
                    {
                        // When confirmed, each join is deleted and the method returns at the first
                        // failure, leaving the using block without completing the transaction.
                        // When unconfirmed, the joins are only counted for the prompt.
                        if (Confirmed)
                        {
                            foreach (var inquiryjoin in inquiryjoins)
                            {
                                result += InquiryJoin.App.Delete(inquiryjoin.InquiryJoinID, Confirmed);

                                if (!result.WasSuccessful)
                                    return result;
                            }
                        }
                        else
                        {
                            dependancies = inquiryjoins.TotalRecords.GetValueOrDefault();

                            if (dependancies > 0)
                                DependanciesText += string.Format("<b>{0}</b> Inquiry Joins will also be deleted.<br/>", dependancies);
                        }
                    }

                    var admissions = Admission.App.GetByInquiryID(i.InquiryID, null);

                    // Linked admissions block the delete in both modes. When confirmed, the joins
                    // have already been deleted at this point, and the failed result then keeps
                    // the transaction from completing.
                    if (admissions != null && admissions.TotalRecords > 0)
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Inquiries for Inquiry", admissions.TotalRecords)); 

                    // The confirmation prompt is added only before confirmation, when joins exist
                    // and nothing blocks the delete.
                    if (!string.IsNullOrEmpty(DependanciesText) && result.WasSuccessful)
                        result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + DependanciesText });

                    if (result.WasSuccessful)
                        transaction.Complete();

                    return result;
                }
            }

        }
    }
}

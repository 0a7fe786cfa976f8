/*
 * Defines nested helpers for MultiPartFormRequest: a system filter that selects request IDs by the
 * stored Yes/No answer to one form item, Full and Composite view models that add display fields to
 * the base record, and a cascading-delete hook. The filter builds a LINQ to SQL query over
 * tw_MultiPartFormRequest and its instance data and returns a deferred IQueryable of IDs.
 * Composite extends Full and pairs a target request with a joined one. The delete hook runs its
 * check inside a read-committed transaction scope and completes the scope only while the result is
 * still successful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using System.Xml.Serialization;


namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, tw_MultiPartFormRequest>, IFilterable
    {
        #region GalsanexComponents

        #region filters

        public partial class SystemFilters
        {
            /// <summary>
            /// Filter parameters are ordered 1, 5, 10, and DynamicPickListPropertyName ties the
            /// page-item pick list to MultiPartFormID, so its choices follow the selected form. The
            /// method returns a query of request IDs, not loaded rows.
            /// </summary>
            [SystemFilter(typeof(MultiPartFormRequest), Title = "Yes or No answer to Question", TitleMethodType = typeof(SystemFilters), TitleMethodName = "DescribeMPFYesOrNo")]
            [Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
            [Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFYesOrNoOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
            [Parameter("Choice", "Boolean", Title = "Check for YES, leave unchecked for NO", Order = 10)]
            public static IQueryable<Guid> MPFYesOrNo(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                // Missing keys fall back to null, and Choice falls back to false, so an absent
                // Choice means filtering for NO.
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                bool promote = Parameters.GetValueOr<bool>("Choice", false);
                if (mpf_id == null || item_id == null)
                {
                    // Without both a form and an item no query is built, and callers get null
                    // rather than an empty query.
                    return null;
                }

                // Narrows to requests whose instance belongs to the chosen form; the branches
                // below add conditions to this same deferred query.
                var selection = Context.GetTable<tw_MultiPartFormRequest>().Where(r=>r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value);

                if (promote)
                {
                    // For each request, takes the first Choice row for the item in its instance,
                    // maps a null or empty TextValue to "No", and keeps the request only when the
                    // result equals "Yes". A request with no such row gets null from
                    // FirstOrDefault and is excluded here and in the NO branch alike.
                    selection = selection.Where(r => Context.GetTable<tw_MultiPartFormInstanceData>()
                        .Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                        .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                        .Where(d => d.PropertyName == "Choice")
                        .Select(d => (d.TextValue == null || d.TextValue == "" ? "No" : d.TextValue))
                        .FirstOrDefault() == "Yes");
                }
                else
                {
                    // Same subquery as above, so a row whose TextValue is "" or null counts as NO
                    // and matches, while any text other than Yes, No or blank matches neither
                    // branch.
                    selection = selection.Where(r => Context.GetTable<tw_MultiPartFormInstanceData>()
                        .Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                        .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                        .Where(d => d.PropertyName == "Choice")
                        .Select(d => (d.TextValue == null || d.TextValue == "" ? "No" : d.TextValue))
                        .FirstOrDefault() == "No");
                }

                // Projects to IDs only; the query runs when the caller enumerates it.
                return selection.Select(r => r.MultiPartFormRequestID);
            }
        }

        #endregion

        #endregion

        #region Extensions

        #region Join
        /// <summary>
        /// Pairs a target request with a joined request while inheriting Full's display fields.
        /// </summary>
        [XmlType("MultiPartFormRequestComposite", Namespace = "https://www.jalmevo.com/schemas/MultiPartFormRequestComposite")]
        public class Composite : Full, IComposite<MultiPartFormRequest, MultiPartFormRequest>
        {
            public Composite() : base() { }

            /// <summary>
            /// Passes this object and both raw rows to ApplicationCommon.Apply, then wraps each row
            /// in a new MultiPartFormRequest for Target and Join.
            /// </summary>
            public Composite(tw_MultiPartFormRequest obj, tw_MultiPartFormRequest join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new MultiPartFormRequest(obj);
                Join = new MultiPartFormRequest(join);
            }

            /// <summary>
            /// Keeps the given objects as Target and Join by reference instead of wrapping them.
            /// </summary>
            public Composite(MultiPartFormRequest obj, MultiPartFormRequest join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }

            public MultiPartFormRequest Target { get; set; }

            public MultiPartFormRequest Join { get; set; }

            /// <summary>
            /// These new properties hide Full's members of the same name and carry none of its
            /// DataField or NiceName attributes; code holding a Full reference reads Full's
            /// versions.
            /// </summary>
            public new string ParentSystemClassTitle { get; set; }

            public new string MultiPartFormRequestBatchTitle { get; set; }

            public new string MultiPartFormInstanceTitle { get; set; }

            public new string ResponsiblePersonTitle { get; set; }

            public new string ParentTitle { get; set; }
        }
        #endregion

        #region Full
        [XmlType("MultiPartFormRequestFull", Namespace = "https://www.jalmevo.com/schemas/MultiPartFormRequestFull")]
        public partial class Full : MultiPartFormRequest, IExtend<MultiPartFormRequest, MultiPartFormRequest.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Each non-default constructor hands its input to ApplicationCommon.Apply after the
            /// base constructor runs; the object and array overloads differ only in what they pass.
            /// </summary>
            public Full(object obj) : base()
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args) : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Multi-Page Form Request Batch")]
            public string MultiPartFormRequestBatchTitle { get; set; }

            [DataField]
            [NiceName("Multi-Page Form Instance")]
            public string MultiPartFormInstanceTitle { get; set; }

            [DataField]
            [NiceName("Responsible Person")]
            public string ResponsiblePersonTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            [DataField]
            public Guid? InvoiceID { get; set; }

            [DataField]
            public Guid? MultiPartFormID { get; set; }

            /// <summary>
            /// Unlike the fields around them, this and StartedOn have no DataField attribute.
            /// </summary>
            public string BatchPublicDisplayTitle { get; set; }

            public string StartedOn { get; set; }

            [DataField]
            public string ViewStatusDisplay { get; set; }

            [DataField]
            public string LabelForDownload { get; set; }

            [DataField]
            public bool HasSavedPDFFile { get; set; }

            [DataField]
            [Sortable]
            [NiceName("Completed On")]
            public string CompletedOn { get; set; }

            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Applies To")]
            public string Description { get; set; }

            /// <summary>
            /// Held as a string; DatetimeDisplay asks for a date-only display.
            /// </summary>
            [DataField]
            [NiceName("Due Date")]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [Sortable]
            public string DueDate { get; set; }

            /// <summary>
            /// Nested page view models of type MultiPartFormPage.Full.
            /// </summary>
            [DataField]
            public List<MultiPartFormPage.Full> Pages { get; set; }
        }
        #endregion

        #region CascadingDelete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns success at once when the object is not a MultiPartFormRequest, without
            /// opening a transaction.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;

                MultiPartFormRequest mpfr = to_delete as MultiPartFormRequest;
                if (mpfr == null)
                    return result;

                // The read-committed scope is disposed when the method returns from inside the
                // using block; if Complete was not called, disposal rolls the ambient transaction
                // back.
                using (TransactionScope Transaction = TransactionHelper.NewReadCommitted())
                {
                    string requireFullCheck = "";

                    if (!String.IsNullOrEmpty(requireFullCheck) && result.WasSuccessful)
                        result.AddResult(
                            new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + requireFullCheck
                            });


                    // Completing only when WasSuccessful holds ties the commit to the validation
                    // outcome.
                    if (result.WasSuccessful)
                        Transaction.Complete();

                    return result;
                }//end of using transsaction
            }//END OF METHOD onBeforeDelete
        }
        #endregion

        #endregion

    }//END OF CLASS     Multipartformrequest

}//END OF NAMESPACE Galsanex.Platform.Application

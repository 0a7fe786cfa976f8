/*
 * Serves submitted multi-part form requests to grids and filters. GetAllWithDateRange narrows the
 * shared search query by completion time and then applies paging. AdditionalSelections adds
 * columns read from each request's form instance, its batch and the instance's invoices. The
 * SystemFilters methods reuse generic metadata filters to pick form-data rows, then map those rows
 * back to request IDs through the form instance they share.
 */
using System;
using System.Linq;
using System.Data.Linq;




using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using System.Dynamic;
using System.Reflection.Emit;
using Newtonsoft.Json.Linq;




using Galsanex.Common.MailChimp.Lib;


using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    #region App

    public partial class MultiPartFormRequest :
        GalsanexPlatformObject<MultiPartFormRequest, tw_MultiPartFormRequest>, IFilterable
    {
        public partial class App :
            GalsanexCrudApplicationLogic<
                MultiPartFormRequest,
                tw_MultiPartFormRequest,
                Full,
                Guid,
                App
            >

        {
            public static PagedResult<Full> GetAllWithDateRange(string BeginDateTime, string EndDateTime, QueryModifier Modifier)
            {
                // Apply runs inside the using block, so the query executes while the context is
                // still open.
                using (var ctx = NewDataContext)
                {
                    // Both bounds are inclusive: a row counts when CompletedOn compares at or
                    // after BeginDateTime and at or before EndDateTime. The base query gets a null
                    // modifier, and paging comes only from Modifier through Apply.
                    return search_query(ctx, qm: null).Where(l => l.CompletedOn.CompareTo(BeginDateTime) >= 0 && (l.CompletedOn.CompareTo(EndDateTime) <= 0)).Apply(ctx, Modifier);
                }

            }

            /// <summary>
            /// CompletedOn, StartedOn, Description and the form are the form instance's, the titles the batch's, the invoice the one
            /// the instance owns, so the Submitted Forms grids' columns, sorts, searches and Status, Form and Paid filters can read them.
            /// </summary>
            public override System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<Func<tw_MultiPartFormRequest, object>>> AdditionalSelections(DataContext Context)
            {
                // Each key names a column, and each expression is the path from the request row to
                // that column's value.
                var Selections = new System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<Func<tw_MultiPartFormRequest, object>>>();
                Selections.Add("CompletedOn", x => x.tw_MultiPartFormInstance.CompletedOn);
                Selections.Add("StartedOn", x => x.tw_MultiPartFormInstance.StartedOn);
                Selections.Add("Description", x => x.tw_MultiPartFormInstance.Description);
                Selections.Add("MultiPartFormID", x => x.tw_MultiPartFormInstance.MultiPartFormID);
                Selections.Add("MultiPartFormTitle", x => x.tw_MultiPartFormInstance.tw_MultiPartForm.Title);
                Selections.Add("PublicDisplayTitle", x => x.tw_MultiPartFormRequestBatch.PublicDisplayTitle);
                Selections.Add("MultiPartFormRequestBatchTitle", x => x.tw_MultiPartFormRequestBatch.Title);
                // The expressions capture the Context passed in, so they belong to queries run on
                // that same context. An instance owns an invoice when the invoice's OwnerID equals
                // the instance ID.
                Selections.Add("HasInvoice", x => Context.GetTable<tw_Invoice>().Count(i => i.OwnerID == x.MultiPartFormInstanceID) > 0);
                // Only one invoice is tested, the first one the query returns. Payments are cast
                // to decimal? so that an invoice with no payments sums to null, which ?? turns
                // into 0. For example, Amount 100 with payments 40 and 60 gives 100 >= 100, which
                // is true. The same invoice with no payments gives 0 >= 100, which is false.
                Selections.Add("PaidInFull", x => Context.GetTable<tw_Invoice>().Where(i => i.OwnerID == x.MultiPartFormInstanceID).Select(i => (i.tw_PaymentAppliedToInvoices.Select(p => (decimal?)p.Amount).Sum() ?? 0) >= i.Amount).FirstOrDefault());
                return Selections;
            }

        }

        /// <summary>
        /// This Class contains system filters that are custom to the Custom Forms/Multi Part Form block. This is the location for all filter methods that filter custom forms.
        /// Class is entirely static. Future filters must also be staticly defined.
        /// </summary>
        public partial class SystemFilters
        {
            /// <summary>
            /// The parameter attributes describe the inputs the filter reads from Parameters. The
            /// MetaDataKey pick list limits keys to those used by form request data.
            /// </summary>
            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)")]
            [Parameter("MetaDataKey", "string", PickListType = typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field that should be filled in")]
            public static IQueryable<Guid> CustomFormHasKey(DataContext Context, ParameterDictionary Parameters)
            {
                // The generic filter returns IDs that are matched against
                // MultiPartFormInstanceDataID below, so it yields form-data row IDs rather than
                // request IDs.
                IQueryable<Guid> ids = MetaDataValue.SystemFilters.HasKey(Context, Parameters);

                var _formRequests = Context.GetTable<tw_MultiPartFormRequest>();
                var _formData = Context.GetTable<tw_MultiPartFormInstanceData>();

                // Joining on the instance ID links each request to every data row of its form. No
                // Distinct is applied, so a request ID appears once for each of its data rows that
                // match.
                return from r in _formRequests
                       join id in _formData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                       where ids.Contains(id.MultiPartFormInstanceDataID)
                       select r.MultiPartFormRequestID;
            }
            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter by Checkbox Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Value", "Boolean", Order = 3, Title = "Check this box if field should be Checked, uncheck if the field should be Unchecked")]
            public static IQueryable<Guid> CustomFormFilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters)
            {
                // The Boolean Value parameter selects whether the field must be checked or
                // unchecked. Matching is left to the generic checkbox filter, and its row IDs are
                // mapped to requests the same way as in CustomFormHasKey.
                IQueryable<Guid> ids = MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);

                var _formRequests = Context.GetTable<tw_MultiPartFormRequest>();
                var _formData = Context.GetTable<tw_MultiPartFormInstanceData>();

                return from r in _formRequests
                       join id in _formData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                       where ids.Contains(id.MultiPartFormInstanceDataID)
                       select r.MultiPartFormRequestID;
            }

            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "String", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterTextValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Operator comes from the string-condition pick list and is compared against Value
                // by the generic text filter. Only the mapping back to request IDs happens here.
                IQueryable<Guid> ids = MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);

                var _formRequests = Context.GetTable<tw_MultiPartFormRequest>();
                var _formData = Context.GetTable<tw_MultiPartFormInstanceData>();

                return from r in _formRequests
                       join id in _formData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                       where ids.Contains(id.MultiPartFormInstanceDataID)
                       select r.MultiPartFormRequestID;
            }

            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter by Whole Number Input Box Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "int", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterIntegerValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Operator comes from the number-condition pick list, and Value is declared as
                // int. The generic integer filter does the comparison, and the join below maps its
                // rows to requests.
                IQueryable<Guid> ids = MetaDataValue.SystemFilters.FilterIntegerValues(Context, Parameters);

                var _formRequests = Context.GetTable<tw_MultiPartFormRequest>();
                var _formData = Context.GetTable<tw_MultiPartFormInstanceData>();

                return from r in _formRequests
                       join id in _formData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                       where ids.Contains(id.MultiPartFormInstanceDataID)
                       select r.MultiPartFormRequestID;
            }
        }

    }
    #endregion
 
}

/*
 * Returns, as a filter, the IDs of multi-part form requests for one chosen form, split by whether
 * a chosen file-upload item has an uploaded document. The method reads three parameters, starts
 * from the requests whose instance belongs to that form, then keeps or drops each one according to
 * a nested lookup through instance data and document joins.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.Linq;

using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    [Galsanex.Common.Lib.Application.JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_MultiPartFormRequest), typeof(MultiPartFormRequestsTrait))]
    [MultiPartFormRequest.CascadingDelete()]
    public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, Data.tw_MultiPartFormRequest> , IFilterable
    {
        public partial class SystemFilters
        {
            [SystemFilter(typeof(MultiPartFormRequest), TitleMethodType = typeof(MultiPartFormRequest.SystemFilters), TitleMethodName =  "DescribeMPFForFileUpload", Title = "Specific File Uploaded")]
            [Parameter("MultiPartFormID", "System.Guid", typeof(Galsanex.Platform.Application.MultiPartForm.MultiPartFormPickList), Order =1)]
            [Parameter("MultiPartFormPageItemID", "System.Guid", typeof(Galsanex.Platform.Application.MultiPartFormPageItemsForMPFFileUploadOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
            [Parameter("Choice", "Boolean", Title = "Check for uploaded, leave unchecked for NOT uploaded", Order = 10)]
            public static IQueryable<Guid> MPFFileUploaded(DataContext Context, ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                // A missing Choice defaults to false, which selects requests with no upload.
                bool uploaded = Parameters.GetValueOr<bool>("Choice", false);

                // Without both a form and an item there is nothing to test, so the method returns
                // null rather than a query.
                if (!mpf_id.HasValue || !item_id.HasValue) return null;

                var qry = Context.GetTable<Data.tw_MultiPartFormRequest>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value);

                if (uploaded)
                {
                    // For each request, this takes the first "UploadedFile" data row for the item
                    // and that row's first joined document filename. The request is kept only when
                    // such a filename exists.
                    qry = qry.Where(r => (from d in Context.GetTable<Data.tw_MultiPartFormInstanceData>()
                                                    where d.MultiPartFormInstanceID == r.MultiPartFormInstanceID
                                                    && d.MultiPartFormPageItemID == item_id.Value
                                                    && d.PropertyName == "UploadedFile"
                                                    select (from dj in Context.GetTable<Data.tw_DocumentJoin>()
                                                            where dj.ParentID == d.MultiPartFormInstanceDataID
                                                            select dj.tw_Document.Filename).FirstOrDefault()).FirstOrDefault() != null);
                }
                else
                {
                    // This is the inverse test, so requests with no data row for the item, no
                    // joined document or a null filename all count as not uploaded.
                    qry = qry.Where(r => (from d in Context.GetTable<Data.tw_MultiPartFormInstanceData>()
                                          where d.MultiPartFormInstanceID == r.MultiPartFormInstanceID
                                          && d.MultiPartFormPageItemID == item_id.Value
                                          && d.PropertyName == "UploadedFile"
                                          select (from dj in Context.GetTable<Data.tw_DocumentJoin>()
                                                  where dj.ParentID == d.MultiPartFormInstanceDataID
                                                  select dj.tw_Document.Filename).FirstOrDefault()).FirstOrDefault() == null);
                }

                // Only IDs are projected, and the query stays deferred until it is enumerated.
                return qry.Select(r => r.MultiPartFormRequestID);
            }
        }
    }
}

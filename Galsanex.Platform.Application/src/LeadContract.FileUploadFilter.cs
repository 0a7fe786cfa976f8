/*
 * Builds a filter that selects lead contracts by whether a chosen file-upload item on their
 * multi-part form instance has a document attached. The filter reads three parameters and returns
 * a deferred query of contract IDs over contracts, instance data and document joins, or null when
 * either ID is missing.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Platform;
using Galsanex.Platform.Application.Data;

using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract : GalsanexPlatformObject<LeadContract, tw_LeadContract>, IFilterable
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// The item pick list takes the selected form ID through DynamicPickListPropertyName,
            /// so its choices depend on the form parameter.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Specific File Uploaded", TitleMethodType = typeof(LeadContract.SystemFilters), TitleMethodName = "DescribeMPFForFileUpload")]
                [Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
                [Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFFileUploadOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
                [Parameter("Choice", "Boolean", Order = 10, Title = "Check for uploaded, leave unchecked for NOT uploaded")]
                public static IQueryable<Guid> MPFFileUploaded(DataContext Context,
            ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                // An unset Choice reads as false, which selects contracts whose item has no
                // uploaded file.
                bool yesNo = Parameters.GetValueOr<bool>("Choice", false);
                // Both IDs are needed to build the query, so null is returned rather than an empty
                // query.
                if (mpf_id != null && item_id != null)
                {
                    // An upload counts only if the first UploadedFile row for the item has a first
                    // joined document with a non-null filename. Comparing that result with yesNo
                    // inverts the match: with Choice false, a contract with no data row is
                    // returned, and so is one with a row but no joined document.
                    return from r in Context.GetTable<tw_LeadContract>()
                           where r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value
                           && ((from d in Context.GetTable<tw_MultiPartFormInstanceData>()
                                where
                                d.MultiPartFormInstanceID == r.MultiPartFormInstanceID
                                &&
                                d.MultiPartFormPageItemID == item_id.Value
                                &&
                                d.PropertyName == "UploadedFile"
                                select

                                (from dj in Context.GetTable<tw_DocumentJoin>()
                                 where dj.ParentID == d.MultiPartFormInstanceDataID
                                 select dj.tw_Document.Filename).FirstOrDefault()).FirstOrDefault() != null) == yesNo
                           select r.LeadContractID;
                }

                else return null;
            }
        }
    }
}

/*
 * Finds the page a user should resume on for a multi-part form instance, and creates and saves new
 * instances. GetFirstPage opens its own data context and joins the instance to its form's pages in
 * Order. It returns the first page whose items are not all marked complete in the instance data.
 * If no page qualifies, it falls back to the highest-ordered page. Create builds an instance,
 * saves it through Update and throws if validation fails.
 */
using System;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application
{    
    [PaymentsTrait]
    [MultiPartFormInstance.Validates]   
    [MultiPartFormInstance.CascadingDelete]
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            public static MultiPartFormPage GetFirstPage(Guid MultiPartFormInstanceID)
            {  
                using (PlatformDataContext ctx = NewDataContext)
                {                    
                    // A page is incomplete when it has more items than items with an instance-data
                    // row whose PropertyName is "____PAGE_IS_COMPLETE" and whose TextValue is
                    // true.ToString(); for example, with 3 items of which 2 are marked complete, 3
                    // > 2, so the page is chosen.
                    MultiPartFormPage page = (ctx.tw_MultiPartFormInstances.Join(ctx.tw_MultiPartFormPages, i => i.MultiPartFormID, p => p.MultiPartFormID, (i, p) => new { i, p }))
                        .OrderBy(h => h.p.Order)
                        .Where(h => h.i.MultiPartFormInstanceID == MultiPartFormInstanceID && h.p.tw_MultiPartFormPageItems.Count() > h.p.tw_MultiPartFormPageItems.Where(i2 => ctx.tw_MultiPartFormInstanceDatas.Where(id => id.MultiPartFormInstanceID == MultiPartFormInstanceID).Where(id => id.MultiPartFormPageItemID == i2.MultiPartFormPageItemID).Where(id => id.PropertyName == "____PAGE_IS_COMPLETE").Where(id => id.TextValue == true.ToString()).Count() > 0).Count())
                        .Select(h => new MultiPartFormPage(h.p) { Order = h.p.Order })
                        .FirstOrDefault();

                    // Null here means every page is complete or nothing matched; the fallback is
                    // still null when the instance or its pages don't exist.
                    if (page == null)
                        page = ctx.tw_MultiPartFormInstances.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID)
                            .Select(x => x.tw_MultiPartForm.tw_MultiPartFormPages.OrderByDescending(p => p.Order).Select(p => new MultiPartFormPage(p)).FirstOrDefault()).FirstOrDefault();

                    return page;
                }
            }

            public static MultiPartFormInstance Create(Guid MultiPartFormID, string Description)
            {
                MultiPartFormInstance mpfInstance = NewWithMultiPartFormID(MultiPartFormID);

                mpfInstance.Description = Description;

                ValidationResultCollection vrc = Update(mpfInstance);

                if (!vrc.WasSuccessful)
                {
                    // Only the first message in the collection is surfaced; the rest are lost.
                    throw new Exception(vrc.ExceptionsWarningsAndFatals[0].Message);
                }

                return mpfInstance;
            }
        }
    }
}

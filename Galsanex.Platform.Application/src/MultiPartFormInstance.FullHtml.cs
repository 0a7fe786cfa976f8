/*
 * Loads one multi-part form instance with its form's pages and page items, in their Order
 * sequence, from a single LINQ query. Each item also carries that instance's saved data rows, its
 * item data rows and a Verified flag. GetFullWithHtmlIntact wraps the load and passes a non-null
 * result through FillInHtml, while GetFullWithOutHtmlIntact returns the loaded object as it comes.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// Returns null when no instance has this ID. Otherwise it returns whatever FillInHtml
            /// gives back for the loaded object.
            /// </summary>
            public static Full GetFullWithHtmlIntact(Guid MultiPartFormInstanceID)
            {
                var result = GetFullWithOutHtmlIntact(MultiPartFormInstanceID);
                // The null check keeps FillInHtml from ever receiving null for an unknown ID.
                return result == null ? null : FillInHtml(result);
            }

            /// <summary>
            /// As GetFullWithHtmlIntact, without filling in the page HTML.
            /// </summary>
            public static Full GetFullWithOutHtmlIntact(Guid MultiPartFormInstanceID)
            {
                // The query runs through FirstOrDefault inside this block, so all nested lists are
                // materialized before the context is disposed.
                using (var ctx = NewDataContext)
                {
                    // Pages and items come from the form definition via MultiPartFormID, so each
                    // page and item of the form appears even when the instance has no data for it.
                    // The instance ID is copied onto each page and item. Verified takes a data row
                    // named "Verified" or "Agree" for this item and instance, and converts its
                    // TextValue to bool. The nullable cast makes a missing row yield null, which
                    // becomes false; a row holding "True" gives true. Datas and PageItemDatas are
                    // per-item lists, and they are empty when no rows match.
                    var query = ctx.tw_MultiPartFormInstances.Where(mpfi => mpfi.MultiPartFormInstanceID == MultiPartFormInstanceID)
                            .Select(mpfi => new Full(mpfi)
                            {
                                Pages = ctx.tw_MultiPartFormPages
                                            .Where(p => p.MultiPartFormID == mpfi.MultiPartFormID)
                                            .OrderBy(p => p.Order)
                                            .Select(p => new MultiPartFormPage.Full(p)
                                            {
                                                MultiPartFormInstanceID = MultiPartFormInstanceID,
                                                Order = p.Order,
                                                PageItems = ctx.tw_MultiPartFormPageItems
                                                        .Where(pi => pi.MultiPartFormPageID == p.MultiPartFormPageID)
                                                        .OrderBy(pi => pi.Order)
                                                        .Select(pi => new MultiPartFormPageItem.Full(pi)
                                                        {
                                                            MultiPartFormInstanceID = MultiPartFormInstanceID,
                                                            Order = pi.Order,
                                                            Verified = ctx.tw_MultiPartFormInstanceDatas
                                                                .Where(data => data.MultiPartFormPageItemID == pi.MultiPartFormPageItemID
                                                                                && data.MultiPartFormInstanceID == MultiPartFormInstanceID
                                                                                && (data.PropertyName == "Verified" || data.PropertyName == "Agree"))
                                                                .Select(data => (bool?)Convert.ToBoolean(data.TextValue))
                                                                .FirstOrDefault() ?? false,
                                                            Datas = ctx.tw_MultiPartFormInstanceDatas
                                                                .Where(data => data.MultiPartFormPageItemID == pi.MultiPartFormPageItemID
                                                                                && data.MultiPartFormInstanceID == MultiPartFormInstanceID)
                                                                .Select(data => new MultiPartFormInstanceData(data)).ToList(),
                                                            PageItemDatas = ctx.tw_MultiPartFormPageItemDatas
                                                                .Where(pid => pid.MultiPartFormPageItemID == pi.MultiPartFormPageItemID)
                                                                .Select(pid => new MultiPartFormPageItemData(pid)).ToList()
                                                        })
                                                        .ToList()
                                            })
                                            .ToList()
                                

                            }); //end query object


                    // Executes the whole projection and yields null when no row matches the ID.
                    return query.FirstOrDefault();
                }


            }
        }
    }
}

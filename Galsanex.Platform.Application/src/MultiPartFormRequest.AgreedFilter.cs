/*
 * Provides a system filter on multi-part form requests and methods that turn its parameters into a
 * readable title. The filter selects request IDs by whether the "Agree" answer on a chosen page
 * item matches a Yes/No choice. The filter attribute on MPFAgreed names DescribeMPFForAgree as its
 * title method, so both read the same three parameters: form ID, page item ID and Choice. The page
 * item pick list is driven by the selected form ID. When either ID is missing, the filter and the
 * title methods return null.
 */
using System;
using System.Linq;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using System.Web;
using JalmeVo.Common;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, Data.tw_MultiPartFormRequest>, IFilterable
    {

        #region System Filters
        public partial class SystemFilters
        {
            /// <summary>
            /// Loads the form and page item by ID and formats a title such as "Form A - Terms :
            /// Agreed to: Yes". A missing Choice defaults to false and prints NO.
            /// </summary>
            public static string DescribeMPFForAgree(ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);

                bool choice = Parameters.GetValueOr<bool>("Choice", false);

                // Both IDs are needed for the title lookups, so without them no title is produced.
                if (!mpf_id.HasValue || !item_id.HasValue)
                    return null;

                var mpf = MultiPartForm.App.Get(mpf_id.Value);
                var item = MultiPartFormPageItem.App.Get(item_id.Value);

                return $"{mpf.Title} - {item.Title} : Agreed to: {(choice ? "Yes" : "NO")}";
            }
            

            /// <summary>
            /// Order values 1, 5 and 10 set the order of the parameters, so the form is picked
            /// before the item that depends on it.
            /// </summary>
            [SystemFilter(typeof(MultiPartFormRequest), Title = "Agreed to Condition", 
                TitleMethodType = typeof(MultiPartFormRequest.SystemFilters),
                TitleMethodName = "DescribeMPFForAgree")]
            [Parameter("MultiPartFormID", "System.Guid",
                typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
            [Parameter("MultiPartFormPageItemID", "System.Guid",
                typeof(MultiPartFormPageItemsForMPFAgreedOnlyPickList), 
                DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
            [Parameter("Choice", "Boolean", Title = "Check for Agreed, leave unchecked for NOT Agreed", Order = 10)]
            public static IQueryable<Guid> MPFAgreed(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                
                bool choice = Parameters.GetValueOr<bool>("Choice", false);

                if (!mpf_id.HasValue || !item_id.HasValue)
                    return null;

                // Keeps only requests whose instance belongs to the chosen form. The query is
                // deferred and runs only when the caller enumerates it.
                var requests = Context.GetTable<Data.tw_MultiPartFormRequest>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value);

                // For each request, takes the first data row of its instance for the chosen item
                // with property "Agree". A null or empty TextValue counts as false, and other text
                // is converted to a boolean. The two branches differ only in whether that value
                // must equal true or false.
                if(choice)
                    return requests.Where(r => Context.GetTable<Data.tw_MultiPartFormInstanceData>()
                            .Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                            .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                            .Where(d => d.PropertyName == "Agree")
                            .Select(d => d.TextValue == null || d.TextValue == "" ? false : Convert.ToBoolean(d.TextValue))
                            .FirstOrDefault() == true)
                        .Select(r => r.MultiPartFormRequestID);
                else return requests.Where(r => Context.GetTable<Data.tw_MultiPartFormInstanceData>()
                            .Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                            .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                            .Where(d => d.PropertyName == "Agree")
                            .Select(d => d.TextValue == null || d.TextValue == "" ? false : Convert.ToBoolean(d.TextValue))
                            .FirstOrDefault() == false)
                        .Select(r => r.MultiPartFormRequestID);
            }

            /// <summary>
            /// Builds the same title text as DescribeMPFForAgree from the same parameters.
            /// </summary>
            public static string DescribeMPFYesOrNo(ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);

                bool choice = Parameters.GetValueOr<bool>("Choice", false);

                if (!mpf_id.HasValue || !item_id.HasValue)
                    return null;

                var mpf = MultiPartForm.App.Get(mpf_id.Value);
                var item = MultiPartFormPageItem.App.Get(item_id.Value);

                return $"{mpf.Title} - {item.Title} : Agreed to: {(choice ? "Yes" : "NO")}";
            }
        }
        #endregion

    }
}

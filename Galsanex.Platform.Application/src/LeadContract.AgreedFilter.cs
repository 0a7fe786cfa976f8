/*
 * Provides a "Agreed to Condition" system filter for lead contracts, driven by three named
 * parameters: a multi-part form ID, a page item ID and a Choice flag. MPFAgreed turns them into a
 * query of LeadContractIDs by reading the stored "Agree" answer from each contract's form instance
 * data. DescribeMPFForAgree, named in the filter attribute, turns the same parameters into a
 * display title. Both the describe methods and the filter return null when either ID is missing.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using System.Transactions;
using System.Data.Linq.SqlClient;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract
    {
        #region Normal Subclass Definition

        public partial class SystemFilters
        {

            /// <summary>
            /// Builds the filter's display title from the form title, the page item title and the
            /// Choice flag; with Choice true it ends in "Agreed to: Yes", otherwise "Agreed to:
            /// NO".
            /// </summary>
            public static string DescribeMPFForAgree(ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                bool Choice = Parameters.GetValueOr<bool>("Choice", false);

                if (mpf_id == null || item_id == null)
                    return null;

                var mpf = MultiPartForm.App.Get(mpf_id.Value);
                var item = MultiPartFormPageItem.App.Get(item_id.Value);

                return $"{mpf.Title} - {item.Title} : Agreed to: {(Choice == true ? "Yes" : "NO")}";
            }

            /// <summary>
            /// An example of a more complex system filter.  Checking Agree/DONOTAgree requires
            /// checking a form instance data and converting that text value to boolean.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Agreed to Condition", TitleMethodType = typeof(LeadContract.SystemFilters), TitleMethodName = nameof(DescribeMPFForAgree))]
            [Parameter("MultiPartFormID", "System.Guid", typeof(MultiPartForm.MultiPartFormPickList), Order = 1)]
            [Parameter("MultiPartFormPageItemID", "System.Guid", typeof(MultiPartFormPageItemsForMPFAgreedOnlyPickList), DynamicPickListPropertyName = "MultiPartFormID", Order = 5)]
            [Parameter("Choice", "Boolean", Title = "Check for Agreed, leave unchecked for NOT Agreed", Order = 10)]
            public static IQueryable<Guid> MPFAgreed(DataContext Context, ParameterDictionary Parameters)
            {
                // These keys match the names in the Parameter attributes; an absent Choice reads
                // as false, so the filter then selects contracts that did NOT agree.
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                bool Choice = Parameters.GetValueOr<bool>("Choice", false);

                // With either ID missing there is no query to build, so null is returned instead
                // of a query.
                if (mpf_id == null || item_id == null)
                    return null;

                // Keeps contracts whose form instance belongs to the chosen form; the branch below
                // then looks up that instance's data row for the page item with PropertyName
                // "Agree". Null or empty TextValue counts as false, and other text goes through
                // Convert.ToBoolean, so "True" matches Choice true while a blank answer matches
                // Choice false.
                var query = Context.GetTable<tw_LeadContract>().Where(r => r.tw_MultiPartFormInstance.MultiPartFormID == mpf_id.Value);

                //Invert if they are chooseing 'NOT agreed'
                if (Choice == true)
                    query = query.Where(r => Context.GetTable<tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                                                                                             .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                                                                                             .Where(d => d.PropertyName == "Agree") //<! this MPFPItem is the holder of the agreed
                                                                                             .Select(d => (d.TextValue == null || d.TextValue == "") ? false : Convert.ToBoolean(d.TextValue))
                                                                                             .FirstOrDefault() == true);
                else
                    query = query.Where(r => Context.GetTable<tw_MultiPartFormInstanceData>().Where(d => d.MultiPartFormInstanceID == r.MultiPartFormInstanceID)
                                                                                             .Where(d => d.MultiPartFormPageItemID == item_id.Value)
                                                                                             .Where(d => d.PropertyName == "Agree") //<! this MPFPItem is the holder of the agreed
                                                                                             .Select(d => (d.TextValue == null || d.TextValue == "") ? false : Convert.ToBoolean(d.TextValue))
                                                                                             .FirstOrDefault() == false);
                // Projects the filtered contracts to their IDs; the query stays deferred, so the
                // caller can compose it further and nothing runs until it is enumerated.
                return query.Select(r => r.LeadContractID);
            }

            /// <summary>
            /// Reads the same three parameters and builds the same "Agreed to" text as
            /// DescribeMPFForAgree, returning null when either ID is missing.
            /// </summary>
            public static string DescribeMPFYesOrNo(ParameterDictionary Parameters)
            {
                Guid? mpf_id = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? item_id = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                bool Choice = Parameters.GetValueOr<bool>("Choice", false);

                if (mpf_id == null || item_id == null)
                    return null;

                var mpf = MultiPartForm.App.Get(mpf_id.Value);
                var item = MultiPartFormPageItem.App.Get(item_id.Value);

                return $"{mpf.Title} - {item.Title} : Agreed to: {(Choice == true ? "Yes" : "NO")}";
            }
        }
        #endregion
    }
}

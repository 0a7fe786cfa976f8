/*
 * Defines static system filters for leads. Each filter takes a DataContext and a
 * ParameterDictionary and returns a query of lead IDs. ByStatus and ByPhase narrow the shared lead
 * search query by the lead's last status or phase, and GetPhaseOrStatusDescription builds their
 * display title from the same parameter keys. The two custom-form filters take IDs matched by
 * MetaDataValue.SystemFilters and map them back to lead IDs, because metadata can belong to the
 * lead itself or to its inquiry, application or contract records.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, Data.tw_Lead>, IFilterable,
        ITitleExpression<Data.tw_Lead>
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// The SystemFilter attribute names the title method only by type and string, so the
            /// string must be kept in step if GetPhaseOrStatusDescription is renamed.
            /// </summary>
            [SystemFilter(typeof(Lead), Title = "By Status", TitleMethodType = typeof(Lead.SystemFilters), TitleMethodName = "GetPhaseOrStatusDescription")]
            [Parameter("LeadStatusID", "System.Guid", PickListType = typeof(LeadStatus.LeadStatusPickList), IsRequired = true, Order = 10)]
            public static IQueryable<Guid> ByStatus(DataContext context, ParameterDictionary Parameters)
            {
                // An absent or null LeadStatusID makes the filter return null instead of a query,
                // even though the attribute marks the parameter as required.
                Guid? status_id = Parameters.GetValueOr<Guid?>("LeadStatusID", null);
                if (!status_id.HasValue)
                    return null;

                // Starts from the lead search query with no modifier, keeps leads whose last
                // recorded status equals the chosen one, and projects each to its LeadID.
                return GalsanexCrudApplicationLogicBase<Lead, Data.tw_Lead, Lead.Full, Lead.App>
                    .search_query(context, (QueryModifier)null)
                    .Where(l => l.LastLeadStatusID == status_id)
                    .Select(l => l.LeadID);
            }

            [SystemFilter(typeof(Lead), Title = "By Phase", TitleMethodType = typeof(Lead.SystemFilters), TitleMethodName = "GetPhaseOrStatusDescription")]
            [Parameter("LeadPhaseID", "System.Guid", PickListType = typeof(LeadPhase.LeadPhasePickList), IsRequired = true, Order = 10)]
            public static IQueryable<Guid> ByPhase(DataContext context, ParameterDictionary Parameters)
            {
                // This uses the same null-on-missing rule as ByStatus, here for LeadPhaseID.
                Guid? phase_id = Parameters.GetValueOr<Guid?>("LeadPhaseID", null);
                if (!phase_id.HasValue)
                    return null;

                // This matches on the lead's last recorded phase instead of its status.
                return GalsanexCrudApplicationLogicBase<Lead, Data.tw_Lead, Lead.Full, Lead.App>
                    .search_query(context, (QueryModifier)null)
                    .Where(l => l.LastLeadPhaseID == phase_id)
                    .Select(l => l.LeadID);
            }

            /// <summary>
            /// Shared by both filters above. It picks the description from whichever key is present
            /// and returns null when neither is set.
            /// </summary>
            public static string GetPhaseOrStatusDescription(ParameterDictionary Parameters)
            {
                Guid? phase_id = Parameters.GetValueOr<Guid?>("LeadPhaseID", null);
                Guid? status_id = Parameters.GetValueOr<Guid?>("LeadStatusID", null);

                // Status is checked first, so when both keys are present the title describes the
                // status alone.
                if (status_id.HasValue)
                {
                    LeadStatus.Full status = LeadStatus.App.GetFull(status_id.Value);
                    // The phase title comes from the status record itself. For example, phase
                    // "Applied" and status "Pending" give "By Status: Applied - Pending".
                    return string.Format("By Status: {0} - {1}", status.LeadPhaseTitle, status.Title);
                }
                if (phase_id.HasValue)
                {
                    LeadPhase.Full phase = LeadPhase.App.GetFull(phase_id.Value);
                    return string.Format("By Phase: {0}", phase.Title);
                }
                return null;
            }

            [SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)")]
            [Parameter("MetaDataKey", "string", PickListType = typeof(MetaDataUniqueKeysForLeadPickList), Order = 0, Title = "'Key' for the field that should be filled in")]
            public static IQueryable<Guid> CustomFormHasKey(DataContext Context, ParameterDictionary Parameters)
            {
                // The returned IDs may belong to leads, inquiries, applications or contracts, so
                // each table is searched for its own primary key.
                IQueryable<Guid> matching = MetaDataValue.SystemFilters.HasKey(Context, Parameters);

                // Union is a set union, so a lead matched through several related records appears
                // only once.
                return Context.GetTable<Data.tw_Lead>()
                    .Select(x => x.LeadID)
                    .Where(x => matching.Contains(x))
                    .Union(Context.GetTable<Data.tw_LeadInquiry>()
                        .Where(x => matching.Contains(x.LeadInquiryID))
                        .Select(x => x.LeadID))
                    .Union(Context.GetTable<Data.tw_LeadApplication>()
                        .Where(x => matching.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                    .Union(Context.GetTable<Data.tw_LeadContract>()
                        .Where(x => matching.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }

            [SystemFilter(typeof(Lead), Title = "Custom Form Data: Filter by Checkbox Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Value", "Boolean", Order = 3, Title = "Check this box if field should be Checked, uncheck if the field should be Unchecked")]
            public static IQueryable<Guid> CustomFormFilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters)
            {
                // This follows the same mapping as CustomFormHasKey, but matching comes from
                // records whose checkbox under MetaDataKey equals the Value parameter.
                IQueryable<Guid> matching = MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);

                return Context.GetTable<Data.tw_Lead>()
                    .Select(x => x.LeadID)
                    .Where(x => matching.Contains(x))
                    .Union(Context.GetTable<Data.tw_LeadInquiry>()
                        .Where(x => matching.Contains(x.LeadInquiryID))
                        .Select(x => x.LeadID))
                    .Union(Context.GetTable<Data.tw_LeadApplication>()
                        .Where(x => matching.Contains(x.LeadApplicationID))
                        .Select(x => x.LeadID))
                    .Union(Context.GetTable<Data.tw_LeadContract>()
                        .Where(x => matching.Contains(x.LeadContractID))
                        .Select(x => x.LeadID));
            }
        }
    }
}

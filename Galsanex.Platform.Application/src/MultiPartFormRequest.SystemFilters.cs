/*
 * Supplies filters that select multi-part form request IDs by the values stored in their custom
 * form data, plus a text description for a file-upload filter. The two filter methods pass the
 * parameter dictionary to matching MetaDataValue filters, which yield matching instance-data IDs.
 * They then join requests to their form instance data to map those IDs back to request IDs. The
 * results are queries built over the given DataContext, so nothing runs until the caller
 * enumerates them.
 */
using System;
using System.Data.Linq;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, tw_MultiPartFormRequest>, IFilterable
    {
        public partial class SystemFilters
        {
            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter by Decimal Input Box Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "decimal", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters)
            {
                var Requests = Context.GetTable<tw_MultiPartFormRequest>();
                var FormData = Context.GetTable<tw_MultiPartFormInstanceData>();
                // This method reads none of the parameters itself; they are passed whole to the
                // metadata filter.
                var MatchingFormIds = MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);

                // Requests link to data rows through the shared form instance ID, and a request is
                // returned once per data row whose ID is in the matching set, so a request with
                // several matching rows appears more than once.
                var q = from r in Requests
                        join id in FormData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                        where MatchingFormIds.Contains(id.MultiPartFormInstanceDataID)
                        select r.MultiPartFormRequestID;

                return q;

            }

            [SystemFilter(typeof(MultiPartFormRequest), Title = "Custom Form Data: Filter by Date Input Box Values")]
            [Parameter("MetaDataKey", "String", PickListType = typeof(MetaDataUniqueKeysForMultiPartFormRequestPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "DateTime", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterDateTimeValues(DataContext Context, ParameterDictionary Parameters)
            {
                var Requests = Context.GetTable<tw_MultiPartFormRequest>();
                var FormData = Context.GetTable<tw_MultiPartFormInstanceData>();
                // Same join as the decimal filter; only the metadata filter that picks the
                // matching data IDs differs.
                var MatchingFormIds = MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);

                var q = from r in Requests
                        join id in FormData on r.MultiPartFormInstanceID equals id.MultiPartFormInstanceID
                        where MatchingFormIds.Contains(id.MultiPartFormInstanceDataID)
                        select r.MultiPartFormRequestID;

                return q;
            }

            public static string DescribeMPFForFileUpload(ParameterDictionary Parameters)
            {
                var mpfID = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                var mpfItemID = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                var Choice = Parameters.GetValueOr<bool>("Choice",false);
                // Both IDs are needed to look up titles, so if either is missing, null is returned
                // and no description is produced.
                if (mpfID == null || mpfItemID == null) return null;

                var form = MultiPartForm.App.Get(mpfID.Value);
                var formItem = MultiPartFormPageItem.App.Get(mpfItemID.Value);
                // Choice defaults to false, so with form title "Intake", item title "Resume" and
                // no Choice given, this yields "Intake - Resume : File NOT Uploaded".
                return $"{form.Title} - {formItem.Title} : {(Choice == true ? "File Uploaded" : "File NOT Uploaded")}";
            }
        }
    }
}

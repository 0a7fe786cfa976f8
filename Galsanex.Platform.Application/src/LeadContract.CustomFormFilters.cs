/*
 * Registers lead-contract filters over custom form data and builds a description for a file-upload
 * choice. Each filter method takes a data context and a parameter dictionary. Each passes both,
 * unchanged, to the matching method on MetaDataValue.SystemFilters and returns the resulting query
 * of Guids. The attributes give each filter its display title and declare its named parameters: a
 * field key picked from the lead-contract key list, and where present an operator and a typed
 * value. DescribeMPFForFileUpload turns a form, form item and choice into one readable line of
 * text.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Web;
using System.IO.Compression;
using System.IO;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract :
        GalsanexPlatformObject<LeadContract, Data.tw_LeadContract>,
        IFilterable
    {
        public partial class SystemFilters
        {

            /// <summary>
            /// Matches lead contracts where the chosen field has any value, so it takes only the
            /// key parameter and no operator or value.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)")]
            [Parameter("MetaDataKey", "string", PickListType = typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field that should be filled in")]
            public static IQueryable<Guid> CustomFormHasKey(DataContext Context, ParameterDictionary Parameters)
            {
                // The parameter dictionary is forwarded as is, so the parameter names declared
                // above are exactly what the shared filter receives.
                var ret = MetaDataValue.SystemFilters.HasKey(Context, Parameters);
                return ret;
            }
            /// <summary>
            /// The Boolean value picks checked versus unchecked. No operator is declared, so this
            /// filter only compares the value for equality.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter by Checkbox Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Value", "Boolean", Order = 3, Title = "Check this box if field should be Checked, uncheck if the field should be Unchecked")]
            public static IQueryable<Guid> CustomFormFilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters)
            {
                var ret = MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);
                return ret;
            }

            /// <summary>
            /// Text, radio and drop-down answers share this one filter. Their operators come from
            /// the string operator list and are compared against a string value.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "String", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterTextValues(DataContext Context, ParameterDictionary Parameters)
            {
                var ret = MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);
                return ret;
            }
            /// <summary>
            /// The value is declared as int and the operator comes from the number operator list.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter by Whole Number Input Box Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "int", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterIntegerValues(DataContext Context, ParameterDictionary Parameters)
            {
                var ret = MetaDataValue.SystemFilters.FilterIntegerValues(Context, Parameters);
                return ret;
            }
            /// <summary>
            /// Same shape as the whole-number filter, but the value is declared as decimal.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter by Decimal Input Box Values")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "decimal", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters)
            {
                var ret = MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);
                return ret;
            }
            /// <summary>
            /// The value is declared as DateTime. The operator is drawn from the number operator
            /// list.
            /// </summary>
            [SystemFilter(typeof(LeadContract), Title = "Custom Form Data: Filter by Date Input Box Values")]
            [Parameter("MetaDataKey", "String", PickListType = typeof(MetaDataUniqueKeysForLeadContractPickList), Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "DateTime", Order = 3)]
            public static IQueryable<Guid> CustomFormFilterDateTimeValues(DataContext Context, ParameterDictionary Parameters)
            {
                var ret = MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);
                return ret;
            }

            /// <summary>
            /// Returns null, not a partial text, when the form or the item is unknown.
            /// </summary>
            public static string DescribeMPFForFileUpload(ParameterDictionary Parameters)
            {
                // Both IDs default to null when absent, which lets the check below detect a
                // missing parameter.
                Guid? mpfi = Parameters.GetValueOr<Guid?>("MultiPartFormID", null);
                Guid? mpfic = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                // A missing Choice counts as false, which produces the "File NOT Uploaded"
                // wording.
                bool val = Parameters.GetValueOr<bool>("Choice", false);

                if (!mpfi.HasValue || !mpfic.HasValue)
                    return null;

                // Titles are loaded only after both IDs are confirmed present.
                MultiPartForm mpf = MultiPartForm.App.Get((Guid)mpfi);
                MultiPartFormPageItem mpfic1 = MultiPartFormPageItem.App.Get((Guid)mpfic);

                // Example: a form titled "Intake", an item titled "Resume" and Choice true give
                // "Intake - Resume : File Uploaded".
                return $"{mpf.Title} - {mpfic1.Title} : {(val ? "File Uploaded" : "File NOT Uploaded")}";
            }
        }
    }
}

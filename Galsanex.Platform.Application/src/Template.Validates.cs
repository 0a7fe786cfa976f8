/*
 * Rejects a Template whose TemplateSystemClassID is null or for which SystemClass.App.GetDataType
 * returns null, adding one invalid-field result on TemplateSystemClassID; otherwise returns
 * success.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Template
    {
        public class Validates : Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection rtn = ValidationResultCollection.Success;

                Template t = This as Template;

                if (t.TemplateSystemClassID == null || SystemClass.App.GetDataType(t.TemplateSystemClassID.Value) == null)
                    rtn += ValidationResult.InvalidField("TemplateSystemClassID", "Please provide the Template System Class");

                return rtn;
            }
        }
    }
}

/*
 * Returns a new empty pick list on every call. The key is read as a ParameterDictionary, and an
 * empty dictionary is used when the key is null or of another type.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class PortalTeacherAssessmentReportPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();
            parameters = parameters ?? new ParameterDictionary();

            List<PickListItem> items = new List<PickListItem>();
            
            return items;
        }
    }
}

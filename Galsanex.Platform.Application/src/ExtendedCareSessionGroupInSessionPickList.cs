/*
 * Lists the session groups of one extended-care session, using the ExtendedCareSessionID taken
 * from the key, and shows each group's Title with its ID as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareSessionGroupInSessionPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            Galsanex.Common.Lib.ParameterDictionary param = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (param == null) return null;

            Guid? ecsid = param.GetValueOr<Guid?>("ExtendedCareSessionID", null);

            // Without a session ID the method returns null rather than an empty list, so callers
            // must handle a null result.
            if (ecsid == null) return null;

            PagedResult<ExtendedCareSessionGroup.Full> ecsgs = ExtendedCareSessionGroup.App.GetByExtendedCareSessionID(ecsid.Value);


            return ecsgs.Select(x => new PickListItem(x.Title, x.ExtendedCareSessionGroupID.ToString())).ToList();
        }
    }
}

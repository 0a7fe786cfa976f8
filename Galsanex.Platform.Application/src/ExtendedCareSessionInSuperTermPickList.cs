/*
 * Lists the extended-care sessions for a super term, using the SuperTermID taken from the key. The
 * lookup also includes sessions with no super term, and each item shows the Title with the session
 * ID as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareSessionInSuperTermPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            Galsanex.Common.Lib.ParameterDictionary param = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (param == null) return null;

            Guid? superterm = param.GetValueOr<Guid?>("SuperTermID", null);

            // A missing SuperTermID yields null, not an empty list.
            if (superterm == null) return null;

            List<ExtendedCareSession.Full> ecss = ExtendedCareSession.App.GetInSuperTermOrNoSuperTerm(superterm.Value);


            return ecss.Select(x => new PickListItem(x.Title, x.ExtendedCareSessionID.ToString())).ToList();
        }
    }
}

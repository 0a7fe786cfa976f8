/*
 * Lists the form element types that may go on a page of a given multi-part form, as items of title
 * and MPFBaseID, sorted by title. The page ID comes from the key's parameters and leads to the
 * page's form. The form's SystemClassID keeps only types whose CanOperateOnSystemClasses contains
 * it. The signature summary type is always excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class MPFBasePickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();

            Guid? mpfPageID = pd.GetValueOr<Guid?>("MultiPartFormPageID", null);
            // When the page ID is missing, or the page or form cannot be loaded, the method
            // returns null rather than an empty list.
            if (!mpfPageID.HasValue)
                return null;

            MultiPartFormPage page = MultiPartFormPage.App.Get(mpfPageID.Value);
            if (page == null)
                return null;

            MultiPartForm mpf = MultiPartForm.App.Get(page.MultiPartFormID);
            if (mpf == null)
                return null;
            int pscid = mpf.SystemClassID;
            var system_types = new List<Guid>();
            
            system_types.Add(new Views.SignatureSummaryMPFView().MPFBaseID);
            
            var types = MPFHelper.GetAllTypes();

            return types.Where(x=>!system_types.Contains(x.MPFBaseID))
                        .Where(x=>x.CanOperateOnSystemClasses.Contains(pscid))
                        .Select(x => new Common.Admin.Views.PickListItem(x.Title, x.MPFBaseID.ToString())).OrderBy(x=>x.Text).ToList();
        }
    }
}

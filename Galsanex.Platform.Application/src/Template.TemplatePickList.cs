/*
 * Supplies the picklist of templates: active templates sorted by Title, each item showing the
 * title and carrying the TemplateID as its value. When the key is a ParameterDictionary with a
 * TemplateSystemClassID entry, only templates of that system class are listed.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Template
    {
        public class TemplatePickList : PickList
        {
            override public List<PickListItem> GetItems(object key)
            {
                List<PickListItem> rtn = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Full> items = null;
                bool usecustomkey = true;
                
                // Any key that is not a ParameterDictionary, null included, is treated as an empty
                // parameter set, so no system-class filter is applied.
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                Int32? sysclassID = parameters.GetValueOr<Int32?>("TemplateSystemClassID", null);

                if (sysclassID.HasValue)
                {
                    modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("TemplateSystemClassID", typeof(Int32).FullName, sysclassID.Value.ToString()));
                }

                if (usecustomkey)
                    items = App.Search(modifier);

                // The Active check runs in memory on the rows returned by Search, after sorting
                // and filtering have already been done there.
                foreach (var item in items.Where(x => x.Active == true))
                    rtn.Add(new PickListItem(item.Title.ToString(), item.TemplateID.ToString()));

                return rtn;
            }

            override public Type OperatingOnType
            {
                get
                {
                    return typeof(Template);
                }
                // Assignments are ignored; the getter always returns Template.
                set
                {

                }
            }

            override public Type FinderType
            {
                get
                {
                    return typeof(Views.TemplateView);
                }
            }
        }
    }
}

/*
 * Serves email addresses as a datasource whose rows are EmailAddress.Full. Besides the identity
 * overrides, it supplies GetRawData, which loads only the selected addresses through the entity's
 * search query and the given modifier. Its metadata is keyed by the record that owns each address
 * rather than by the address itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class EmailAddressStandardQuery : GalsanexDatasourceBase<EmailAddress, EmailAddress.Full, EmailAddressStandardQuery>
    {

        /// <summary>
        /// Returns null, not an empty list, when Selected is null, and with an empty list the
        /// Contains filter matches no rows. Otherwise the search query is narrowed to the selected
        /// EmailAddressID values, Apply adds the modifier's settings, and PagedData is read while
        /// the data context is still open inside the using block.
        /// </summary>
        public override List<EmailAddress.Full> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (var dc = new PlatformDataContext(Connection.GetConnectionString()))
            {
                return Selected == null ? null : EmailAddress.App.search_query(dc, modifier)
                                                                .Where(x => Selected.Contains(x.EmailAddressID))
                                                                .Apply(dc, modifier)
                                                                .PagedData;
            }
        }

        public override Type ViewName()
        {
            return typeof(Views.EmailAddressView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("68781941-B77B-4876-BA1D-335BE318BC1E");
        }

        public override string DatasourceTitle()
        {
            return "Email Address Basic";
        }


        public override string MetaDataParentPropertyName()
        {
            // Keyed by ParentID, so metadata attaches to the owning record rather than to
            // EmailAddressID.
            return "ParentID";
        }


        public Guid EmailAddressID { get; set; }
        public int ParentSystemClassID { get; set; }
        public string ParentSystemClassTitle { get; set; }
        public string EmailTypeTitle { get; set; }
        public string Email { get; set; }
        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public bool Default { get; set; }
    }
}

/*
 * Passes the successful donation query's datasource ID to the confirmation email template pick
 * list, both as a filter and as data for new records made through the finder.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    public class DonationConfirmationEmailsPickList : Galsanex.Platform.Application.ConfirmationEmailTemplate.ConfirmationEmailTemplatePickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The caller's key is ignored. The base always receives a fresh dictionary whose
            // FilterByDatasourceId is the SuccessfulDonationQuery datasource ID.
            return base.GetItems(new ParameterDictionary().AddTo("FilterByDatasourceId", new SuccessfulDonationQuery().DatasourceID()));
        }

        public override ParameterDictionary FinderNewAdditionalData
        {
            get
            {
                // Every read builds a new dictionary that carries the same datasource ID under
                // "DatasourceId".
                return new ParameterDictionary("DatasourceId", new SuccessfulDonationQuery().DatasourceID());
            }
        }

        public override Type FinderType { get { return typeof(ConfirmationEmailTemplateView); } }
    }
}

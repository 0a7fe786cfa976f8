/*
 * Points the confirmation email template pick list at the payment plan reminder query's
 * datasource, both for filtering and for new records made through the finder.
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
    public class PaymentPlanReminderEmailsPickList : Galsanex.Platform.Application.ConfirmationEmailTemplate.ConfirmationEmailTemplatePickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The incoming key is discarded. The base receives only FilterByDatasourceId, set to
            // the PaymentPlanEndUserReminderByPersonQuery datasource ID.
            return base.GetItems(new ParameterDictionary().AddTo("FilterByDatasourceId", new PaymentPlanEndUserReminderByPersonQuery().DatasourceID()));
        }

        public override ParameterDictionary FinderNewAdditionalData
        {
            get
            {
                return new ParameterDictionary("DatasourceId", new PaymentPlanEndUserReminderByPersonQuery().DatasourceID());
            }
        }

        /// <summary>
        /// Finder lookups use ConfirmationEmailTemplateView, the same view the donation email list
        /// uses.
        /// </summary>
        public override Type FinderType { get { return typeof(ConfirmationEmailTemplateView); } }
    }
}

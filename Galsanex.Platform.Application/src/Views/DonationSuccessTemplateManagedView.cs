/*
 * Binds the managed template editor to donations: its templates get the Donation system class id
 * and the datasource id of the successful-donation query, and its new and edit forms get donation
 * labels.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using Common.Lib.Linq;
    using System;

    public class DonationSuccessTemplateManagedView : TemplateManagedViewBase
    {
        public override int? TemplateSystemClassID => new Donation().GetSystemClassId();
        public override Guid? DatasourceID => new Datasources.SuccessfulDonationQuery().DatasourceID();
        public override string EditFormLabelText => "Edit html template for Donations";
        public override string NewFormLabelText => "New html template for Donations";
    }
}

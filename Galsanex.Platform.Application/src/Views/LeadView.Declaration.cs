namespace Galsanex.Platform.Application.Views
{
    using System;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Data = Galsanex.Platform.Application.Data;

    //========================================================
    // <summary>
    //      This class represents the Lead view object, which is used to view/edit Lead objects.</summary>
    //========================================================
    public partial class LeadView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid>
    {
    }
}

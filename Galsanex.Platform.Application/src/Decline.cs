/*
 * Holds the identifier, giving name, decline date and donation type of one declined donation as
 * plain settable properties.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class Decline
    {
        public Guid DeclineID { get; set; }
        public string GivingName { get; set; }
        public string DateDeclined { get; set; }
        public string TypeOfDonation { get; set; }
    }
}

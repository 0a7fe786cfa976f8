/*
 * Holds rendered output as an HTML string plus a list of XtraReports controls, which the
 * constructor starts as an empty list.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application
{
    public class MPFOutput
    {
        public MPFOutput()
        {
            this.Controls = new List<XRControl>();
        }

        public string Html { get; set; }
        public List<XRControl> Controls { get; set; }
    }
}

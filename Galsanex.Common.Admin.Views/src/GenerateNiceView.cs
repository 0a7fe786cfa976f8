/*
 * Marker attribute with no data; its presence alone is what counts.
 */
using System;
using System.Web;

namespace Galsanex.Common.Admin.Views
{
    public class GenerateNiceView : Attribute
    {
        public GenerateNiceView()
        {
        }
    }
}

/*
 * Holds the title, message, icon class and type of a confirmation prompt, as used by
 * DirtyConfiguration.
 */
using System;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class ConfirmationConfiguration
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string IconCls { get; set; }

        public ConfirmationType Type { get; set; }
    }
}

/*
 * Holds one property name with a value and a format string as plain settable strings; the
 * constructor sets only the name, so Value and StringFormat start out null.
 */
using System.Data.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application {
    public class SimpleExportMap
    {
        public SimpleExportMap(string pn)
        {
            PropertyName = pn;
        }

        public string PropertyName { get; set; }
        public string Value { get; set; }
        public string StringFormat { get; set; }
    }
}

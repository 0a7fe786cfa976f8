using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This will go on any trait property this does not want to show up in filterable properties list.  This is useful when
    /// somewhere else in the application you would like to gather local filterable properties that don't make sense
    /// to bring in traits (for the CRUD anyways).
    /// </summary>
    public class IgnoreForFilterableProperties : Attribute { }
}

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The data layer a view method hands on to the logic it calls (p.DataLayer()).
    /// </summary>
    public static class ParameterDictionaryDataLayer
    {
        /// <summary>
        /// Each call makes a new context on the platform's database, which the caller must dispose.
        /// </summary>
        public static PlatformDataContext DataLayer(this ParameterDictionary p)
        {
            return new Student().GetDataContext() as PlatformDataContext;
        }
    }
}

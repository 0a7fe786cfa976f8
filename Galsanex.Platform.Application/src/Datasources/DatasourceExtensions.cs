using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The extension forms the datasources and report datasources call: null and empty checks,
    /// a GUID from its text, a role selection from its JSON map, and a row object filled from a
    /// dictionary.
    /// </summary>
    public static class DatasourceExtensions
    {
        public static bool NotNull(this object value)
        {
            return value != null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static Guid AsGuid(this string value)
        {
            return new Guid(value);
        }

        /// <summary>
        /// The same reading as S02SummaryQueryVersion2.AsSelected.
        /// </summary>
        public static List<Guid> AsSelected(this string Json)
        {
            return S02SummaryQueryVersion2.AsSelected(Json);
        }

        /// <summary>
        /// Fills the given instance from the dictionary's entries and returns it.
        /// </summary>
        public static T ObjectInstance<T>(this ParameterDictionary dict, T instance)
        {
            instance.ApplyDictionary(dict);
            return instance;
        }

        public static T ObjectInstance<T>(this ParameterDictionary dict) where T : new()
        {
            return dict.ObjectInstance(new T());
        }
    }
}

using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public static partial class ClientSettingsHelper
    {
        /// <summary>
        /// Puts the modifier's date column filters in the text form dates are stored in
        /// (ToProperString), so they compare with the stored date strings.
        /// </summary>
        public static void ProcessDateFilter(QueryModifier modifier)
        {
            if (modifier == null || !modifier.HasColumnFilters)
                return;
            foreach (var filter in modifier.ColumnFilters)
            {
                DateTime date;
                if (filter.Type != null && filter.Type.Contains("DateTime") && DateTime.TryParse(filter.Value, out date))
                    filter.Value = date.ToProperString();
            }
        }
    }
}

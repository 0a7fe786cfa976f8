/*
 * Declares the fiscal year start as a string setting, not a DateTime, keyed
 * financial.fiscal-year-start.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class FiscalYearStart : ClientSettingBase<string, FiscalYearStart>
    {
        public override string Title => "Start of Fiscal Year";
        public override string Key => "financial.fiscal-year-start";
        public override string CategoryTitle => "Financial";
        /// <summary>
        /// Recomputed on each read, so the default is January 1 of whatever year the clock shows at
        /// that moment.
        /// </summary>
        public override string DefaultValueForDatabase => new DateTime(DateTime.Now.Year, 1, 1).ToProperString();

    }
}

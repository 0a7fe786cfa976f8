/*
 * Describes one term of an outside transcript: its abbreviation, row number, and begin and end
 * dates kept as strings.
 */
using NHunspell;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class NewOutsideTerm
    {
        public string Abbreviation { get; set; }
        public int RowNumber { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
    }
}

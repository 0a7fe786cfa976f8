/*
 * Wraps the list of values that a column produces.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application {
    public class ChartDataColumnValueResult {
        public List<ChartDataColumnValue> Values { get; set; }
    }
}

using System;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    /// <summary>Shared steps of the transcripts with transfer credit.</summary>
    public static class TransferCreditReportHelper
    {
        /// <summary>
        /// Adds one row to the table with a cell per item (in the items' order), each cell holding
        /// the item's text with the given alignment. No items gives an empty row.
        /// </summary>
        public static void PopulateSingleRow<T>(XRTable Table, IEnumerable<T> Items, Func<T, string> TextOf, TextAlignment Alignment)
        {
            var row = new XRTableRow();
            if (Items != null)
                foreach (var item in Items)
                    row.Cells.Add(new XRTableCell { Text = TextOf(item), TextAlignment = Alignment });
            Table.Rows.Add(row);
        }
    }
}

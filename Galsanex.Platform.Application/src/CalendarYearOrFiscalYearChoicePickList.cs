/*
 * Supplies a two-entry choice between fiscal-year and calendar-year reporting. The stored value of
 * each entry is its public constant, so code that reads a saved choice should test against
 * FiscalYear or CalendarYear, not the display text.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CalendarYearOrFiscalYearChoicePickList : PickList
    {
        public const string FiscalYear = "FiscalYear";
        public const string CalendarYear = "CalendarYear";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("Fiscal Year", FiscalYear), 
                new PickListItem("Calendar Year", CalendarYear),
            };
        }
    }
}

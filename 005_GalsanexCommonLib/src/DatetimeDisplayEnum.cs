namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Names the formats a date and time value can be displayed in.
    /// </summary>
    public enum DatetimeDisplayEnum
    {
        ShortDateTime,
        ISO8601Long,
        ISO8601Short,
        FullDateTime,
        LongDate,
        ShortDate,
        ShortTime,
        SortableDateTime,
        DateAndTime = ShortDateTime, DateTime = ShortDateTime, Datetime = ShortDateTime, ShortDateAndTime = ShortDateTime, Both = ShortDateTime, Default = ShortDateTime, ShortDateShortTime = ShortDateTime,
        Date = ShortDate, DateOnly = ShortDate, DATE = ShortDate, Time = ShortTime,
        Full = FullDateTime, LongDateTime = FullDateTime, LongDateShortTime = FullDateTime
    }
}

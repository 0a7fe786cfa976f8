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
        SortableDateTime
    }
}

/*
 * A time entry field whose settings bound the shown and allowed time ranges and the step between
 * choices, with its field type fixed to TimeField.
 */
namespace Galsanex.Common.Admin.Views
{
    // A Field on a View Layout that is a Time

    public class TimeFieldConfiguration : FieldConfiguration
    {
        public bool ForceSelection { get; set; }
        public int StartTimeShown { get; set; }
        public int EndTimeShown { get; set; }
        public int StartTimeAllowed { get; set; }
        public int EndTimeAllowed { get; set; }
        public int Increment { get; set; }
        public bool UseMilitary { get; set; }
        public bool JustInTimeSetToNowWhenShown { get; set; }

        /// <summary>
        /// The setter discards values, so the type cannot change.
        /// </summary>
        public override FieldType FieldType { get { return FieldType.TimeField; } set { } }
    }
}

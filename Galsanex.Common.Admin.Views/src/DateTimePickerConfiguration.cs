/*
 * Configures a date-time picker field with an Increment step. Each end of its range can be given
 * as a fixed date, an integer offset or the name of a data property.
 */
using System;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class DateTimePickerConfiguration : FieldConfiguration
    {
        public DateTimePickerConfiguration()
        {
            // FieldType is assigned here in the constructor.
            this.FieldType = FieldType.DateTimePicker;
        }
        [JsonProperty(PropertyName="beginTime")]public DateTime? BeginDate { get; set; }
        [JsonProperty(PropertyName = "beginDateOffset")] public int? BeginDateOffset { get; set; }
        [JsonProperty(PropertyName="beginDatePropertyName")]public string BeginDatePropertyName { get; set; }

        [JsonProperty(PropertyName="endTime")]public DateTime? EndDate { get; set; }
        /// <summary>
        /// The JSON key is endtimeOffset, so readers must use that exact spelling.
        /// </summary>
        [JsonProperty(PropertyName = "endtimeOffset")] public int? EndDateOffset { get; set; }
        [JsonProperty(PropertyName = "endDatePropertyName")] public string EndDatePropertyName { get; set; }

        /// <summary>
        /// Written as startTime, a separate key from the beginTime range bound.
        /// </summary>
        [JsonProperty(PropertyName = "startTime")] public DateTime? StartDate {get;set; }
        [JsonProperty(PropertyName="increment")]public int Increment { get; set; }
    }
}

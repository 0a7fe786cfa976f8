/*
 * Field configuration attribute carrying one DatetimeDisplayEnum setting, given in the constructor
 * or through the Display property.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Lib
{
    public class DatetimeDisplay : FieldConfigurationAttribute
    {
        
        public DatetimeDisplayEnum Display { get; set; }
  
        public DatetimeDisplay() { }
        public DatetimeDisplay(DatetimeDisplayEnum display) { Display = display; }
    }
}

/*
 * Declares an empty SystemFilters class nested inside Attendance.
 */
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Attendance
    {
        public class SystemFilters
        {
        }
    }
}

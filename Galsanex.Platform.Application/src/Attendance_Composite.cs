/*
 * Composite shape of an Attendance that pairs a target record with a joined record, on top of
 * every field of the full shape. Each non-empty constructor first copies values from both sources
 * onto itself through ApplicationCommon.Apply, then stores the two records. The tw_Attendance
 * overload wraps each data row in a new Attendance, while the Attendance overload keeps the
 * instances it is given.
 */
using System.Data.Linq;
using System.Data.Sql;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class Attendance : Galsanex.Platform.Application.GalsanexPlatformObject<Galsanex.Platform.Application.Attendance, Galsanex.Platform.Application.Data.tw_Attendance>
    {
        /// <summary>
        /// This partial class is used to house "shaping" methods and fields
        /// that are used only in the composite shape.
        /// </summary>
        [XmlType("AttendanceComposite", Namespace = "https://www.vendor.example/schemas/AttendanceComposite")]
        public class Composite : Attendance.Full, Galsanex.Common.Lib.Application.IComposite<Attendance, Attendance>
        {
            public Composite()
            {
            }
            /// <summary>
            /// The sources are passed to Apply with obj first and join second; Target and Join are
            /// assigned afterwards, so they are set regardless of what Apply copies.
            /// </summary>
            public Composite(tw_Attendance obj, tw_Attendance join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = new Attendance(obj);
                this.Join = new Attendance(join);
            }
            public Composite(Attendance obj, Attendance join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = obj;
                this.Join = join;
            }
            public Attendance Target { get; set; }
            public Attendance Join { get; set; }
            /// <summary>
            /// These four properties share names with properties declared in Full, so in this class
            /// they hide the inherited ones.
            /// </summary>
            public string ArrivalStatusTitle { get; set; }
            public string DepartureStatusTitle { get; set; }
            public string ParentSystemClassTitle { get; set; }
            public string AttendeeParentSystemClassTitle { get; set; }
        }
    }
}

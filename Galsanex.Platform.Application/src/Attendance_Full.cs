/*
 * Full shape of an Attendance record, which adds display titles, status details, punishment data
 * and flags to the base object. The constructors hand either one object or an array of objects to
 * ApplicationCommon.Apply, which populates this instance; the parameterless constructor leaves
 * every added property at its default. Five properties carry DataField and NiceName attributes,
 * and the rest are plain settable properties.
 */
using System;
using System.Data.Linq;
using System.Data.Sql;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Attendance : Galsanex.Platform.Application.GalsanexPlatformObject<Galsanex.Platform.Application.Attendance, Galsanex.Platform.Application.Data.tw_Attendance>
    {
        /// <summary>
        /// This partial class is used to house "shaping" methods and fields
        /// that are used only in the full shape.
        /// </summary>
        [XmlType("AttendanceFull", Namespace = "https://www.vendor.example/schemas/AttendanceFull")]
        public class Full : Attendance, IExtend<Attendance, Full>
        {
            #region "CONSTRUCTORS"
            public Full() { }
            /// <summary>
            /// Wraps the single source in a one-element array, so it takes the same Apply path as
            /// the array constructor below.
            /// </summary>
            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, new Object[] { obj });
            }
            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion
            #region PROPERTIES

            #region DATA FIELDS

            [DataField]
            [NiceName("Arrival Status")]
            public String ArrivalStatusTitle { get; set; }

            [DataField]
            [NiceName("Departure Status")]
            public String DepartureStatusTitle { get; set; }

            [DataField]
            [NiceName("Parent System Class")]
            public String ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Attendee Parent System Class")]
            public String AttendeeParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// FullArrivalStatus and FullDepartureStatus have no attributes and no logic here;
            /// their values come only from Apply or from callers.
            /// </summary>
            public String FullArrivalStatus { get; set; }


            public String FullDepartureStatus { get; set; }


            public string SearchDate { get; set; }


            public string AttendeeTitle { get; set; }
            
            /// <summary>
            /// The group IDs are nullable, so a record may carry no arrival or departure status
            /// group.
            /// </summary>
            public Guid? ArrivalAttendanceStatusGroupID { get; set; }
            public bool ShowArrivalTime { get; set; }

            public Guid? DepartureAttendanceStatusGroupID { get; set; }
            public bool ShowDepartureTime { get; set; }

            /// <summary>
            /// The list has no initializer, so it stays null until a caller or Apply assigns it.
            /// </summary>
            public List<AttendanceJoinPunishment.Full> PunishmentJoins
            {
                get;
                set;
            }

            /// <summary>
            /// These flags default to false when they are not set.
            /// </summary>
            public bool IsCleared { get; set; }
            public string PunishmentsDescription { get; set; }
            public bool CannotChangeDeparture { get; set; }
            public bool CannotChangeArrival { get; set; }

            public String ArrivalParentStatusTitle { get; set; }
            public String DepartureParentStatusTitle { get; set; }
            public String ArrivalParentStatusColor { get; set; }
            public String DepartureParentStatusColor { get; set; }

            public Guid? ParentParentSystemClassID { get; set; }
            public string ParentParentTitle { get; set; }
            #endregion

            #endregion
        }
    }
}

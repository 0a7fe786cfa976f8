/*
 * Defines two view models for extended-care portal screens. Each is built through a static New
 * factory rather than set up field by field by the caller.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Data.Linq;

using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Objects.ExtendedCare
{
    public class ExtendedCareOccurrencePortalShape
    {
        /// <summary>
        /// Copies only OccurrenceID from the occurrence. The signup and participant IDs, names,
        /// date text and session title stay at their defaults (an empty Guid or null) until the
        /// caller assigns them.
        /// </summary>
        public static ExtendedCareOccurrencePortalShape New(Occurrence FromOccurrence)
        {
            ExtendedCareOccurrencePortalShape NewObj = new ExtendedCareOccurrencePortalShape();
            NewObj.OccurrenceID = FromOccurrence.OccurrenceID;
            return NewObj;
        }
        public Guid ExtendedCareSignupID { get; set; }
        public Guid OccurrenceID { get; set; }
        public Guid? ExtendedCareParticipantID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// Held as a string, so any date formatting happens before the value is assigned.
        /// </summary>
        public string OccurrenceDateTime { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
    }

    public class ExtendedCareParticipantEditPortalShape
    {
        /// <summary>
        /// Starts both lists empty, so callers can add sessions and signup configs directly. It
        /// then loads the participant through ExtendedCareParticipant.App.GetFull and copies only
        /// the first and last name. The ID passed in is not kept on the shape.
        /// </summary>
        public static ExtendedCareParticipantEditPortalShape New(Guid ExtendedCareParticipantID)
        {
            ExtendedCareParticipantEditPortalShape NewObj = new ExtendedCareParticipantEditPortalShape();
            NewObj.ExtendedCareSessions = new List<ExtendedCareSession>();
            NewObj.ExtendedCareSessionSignupConfigs = new List<ExtendedCareSessionSignupConfig>();

            ExtendedCareParticipant.Full ecp = ExtendedCareParticipant.App.GetFull(ExtendedCareParticipantID);
            NewObj.Firstname = ecp.Firstname;
            NewObj.Lastname = ecp.Lastname;
            return NewObj;
        }
        public List<ExtendedCareSession> ExtendedCareSessions { get; set; }
        public List<ExtendedCareSessionSignupConfig> ExtendedCareSessionSignupConfigs { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
    }
}

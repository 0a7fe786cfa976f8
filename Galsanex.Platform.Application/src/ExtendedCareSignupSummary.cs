/*
 * One extended-care participant's name and active flag, with the signup configs and sessions tied
 * to them and a second session list for occurrence-based sessions.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{

    public class ExtendedCareSignupSummary
    {
        /// <summary>
        /// The three lists start null until a caller assigns them.
        /// </summary>
        public List<ExtendedCareSessionSignupConfig.Full> ExtendedCareSessionSignupConfigs { get; set; }
        public List<ExtendedCareSession.Full> ExtendedCareSessions { get; set; }
        public List<ExtendedCareSession.Full> OccurrenceBasedExtendedCareSessions { get; set; }
        public Guid ExtendedCareParticipantID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        public bool ExtendedCareParticipantActive { get; set; }
    }
}

/*
 * Holds one person's row for an extended-care participant portal view. It pairs identity and
 * session fields with up to two action buttons, each described by a view name, a command and a
 * title.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Objects
{
    public class ExtendedCareParticipantPortalShape
    {
        /// <summary>
        /// Copies only the person's ID and names. Participant, session, relation and action fields
        /// stay null and both flags stay false for the caller to fill.
        /// </summary>
        public static ExtendedCareParticipantPortalShape New(Person FromPerson)
        {
            ExtendedCareParticipantPortalShape NewObj = new ExtendedCareParticipantPortalShape();
            NewObj.PersonID = FromPerson.PersonID;
            NewObj.Firstname = FromPerson.Firstname;
            NewObj.Lastname = FromPerson.Lastname;
            return NewObj;
        }

        public Guid PersonID { get; set; }
        public Guid? ExtendedCareParticipantID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// The first button's view name, command and title are independent of the Second-suffixed
        /// trio; a row may set either, both or neither.
        /// </summary>
        public string ViewNameForAction { get; set; }
        public string CommandForAction { get; set; }
        public string AppButtonTitle { get; set; }
        public string ViewNameForSecondAction { get; set; }
        public string CommandForSecondAction { get; set; }
        public string AppSecondButtonTitle { get; set; }
        public string Relation { get; set; }
        public Guid? ExtendedCareSessionID { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        public bool Active { get; set; }
        public bool HasSignups { get; set; }
    }
}

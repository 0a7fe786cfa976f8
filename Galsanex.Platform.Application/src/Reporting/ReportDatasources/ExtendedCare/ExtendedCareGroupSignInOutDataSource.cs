/*
 * Builds sign-in/out sheets for an extended-care session within today or a date range. It makes
 * one sheet per non-cancelled occurrence of each of the session's groups, or of just one group
 * when a group ID is given. A single query finds the group–occurrence pairs with their titles,
 * times and the group's first active staff member. After the query is materialized, each row gets
 * its own lookup of that occurrence's signups, filtered to the row's group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Group Sign In Out Data Source
    /// </summary>
    public class ExtendedCareGroupSignInOutDataSource : GalsanexReportDatasourceBase<ExtendedCareGroupSignInOutDataSource.Parameters, ExtendedCareGroupSignInOutDataSource>
    {
        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The paraeters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            // A session is always required because the query filters groups by it. The group ID is
            // optional.
            if (!Parameters.ExtendedCareSessionID.HasValue) { 
                result.AddResult("ExtendedCareSessionID", "Please provide a Session"); 
            }
            // When JustTodaysOccurrences is true the range dates are not checked, and Run ignores
            // them.
            if (!Parameters.JustTodaysOccurrences)
            {
                if (!Parameters.DateRangeStart.HasValue) result.AddResult("DateRangeStart", "Date range must be specified when not generating for just today.");
                if (!Parameters.DateRangeEnd.HasValue) result.AddResult("DateRangeEnd", "Date range must be specified when not generating for just today.");
            }

            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            public Guid? ExtendedCareSessionID { get; set; }
            public Guid? ExtendedCareSessionGroupID { get; set; }
            public bool JustTodaysOccurrences { get; set; }
            public DateTime? DateRangeStart { get; set; }
            public DateTime? DateRangeEnd { get; set; }
        }
        /// <summary>
        /// One sheet per occurrence of the session's groups (or of ExtendedCareSessionGroupID)
        /// today or in the date range, with the group's first staff member and the occurrence's
        /// signups for that group.
        /// </summary>
        public override List<ExtendedCareGroupSignInOutDataSource> Run(Parameters Parameters)
        {
            var today = ClientSettings.ClientSettingsHelper.ClientNow().Date;
            // Reading .Value throws without a start date, so this relies on validation when the
            // range is used.
            var begin = Parameters.JustTodaysOccurrences ? today : Parameters.DateRangeStart.Value.Date;
            // The end is exclusive and set one day after the last day, so occurrences starting any
            // time on the last day are included.
            var end = (Parameters.JustTodaysOccurrences ? today : Parameters.DateRangeEnd.Value.Date).AddDays(1);
            using (var ctx = (PlatformDataContext)new ExtendedCareSignup().GetDataContext())
            {
                // Starts from the table linking groups to occurrences, so a group only gets sheets
                // for occurrences linked to it. A null ExtendedCareSessionGroupID switches the
                // group filter off. The staff member is the group's active session-person link
                // with the lowest Order. Rows sort by start time, then group title.
                var rows = (from gjo in ctx.tw_ExtendedCareSessionGroupJoinOccurrences
                            join g in ctx.tw_ExtendedCareSessionGroups on gjo.ExtendedCareSessionGroupID equals g.ExtendedCareSessionGroupID
                            join o in ctx.tw_Occurrences on gjo.OccurrenceID equals o.OccurrenceID
                            where g.ExtendedCareSessionID == Parameters.ExtendedCareSessionID && (Parameters.ExtendedCareSessionGroupID == null || g.ExtendedCareSessionGroupID == Parameters.ExtendedCareSessionGroupID)
                                && o.BeginDateTime >= begin && o.BeginDateTime < end && !o.Cancelled
                            let staff = ctx.tw_ExtendedCareSessionJoinPersons.Where(x => x.ExtendedCareSessionGroupID == g.ExtendedCareSessionGroupID && x.Active).OrderBy(x => x.Order).Select(x => x.tw_Person).FirstOrDefault()
                            orderby o.BeginDateTime, g.Title
                            select new { Session = g.tw_ExtendedCareSession.Title, Group = g.Title, g.ExtendedCareSessionGroupID, o.OccurrenceID, o.BeginDateTime, o.EndDateTime, staff.Firstname, staff.Lastname }).ToList();
                // This runs in memory after ToList and calls GetByOccurrenceID once per row. The
                // occurrence's signups are then narrowed to the row's group, so two groups sharing
                // an occurrence each see only their own signups.
                return rows.Select(x => new ExtendedCareGroupSignInOutDataSource
                {
                    ExtendedCareSessionTitle = x.Session,
                    ExtendedCareSessionGroupTitle = x.Group,
                    BeginDateTime = x.BeginDateTime.ToString("t"),
                    EndDateTime = x.EndDateTime.ToString("t"),
                    Date = x.BeginDateTime.ToShortDateString(),
                    FirstName = x.Firstname,
                    LastName = x.Lastname,
                    OccurrenceID = x.OccurrenceID,
                    Signups = ExtendedCareSignup.App.GetByOccurrenceID(x.OccurrenceID).PagedData.Where(s => s.ExtendedCareSessionGroupID == x.ExtendedCareSessionGroupID).ToList()
                }).ToList();
            }
        }

        public string ExtendedCareSessionTitle { get; set; }
        public string ExtendedCareSessionGroupTitle { get; set; }
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// First and last name of the group's first active staff member, not of a participant.
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Guid OccurrenceID { get; set; }
        /// <summary>
        /// Every signup of the occurrence in this group, whether or not it has checked in.
        /// </summary>
        public List<ExtendedCareSignup.Full> Signups { get; set; }
    }
}

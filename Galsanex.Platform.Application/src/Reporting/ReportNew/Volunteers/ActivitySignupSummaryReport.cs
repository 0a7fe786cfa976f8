/*
 * Builds the volunteer activity signup summary report, with rows from
 * ActivitySignupSummaryReportDatasource and its layout generated by PlainDetailLayout.Build. It
 * maps each parameter to a pick list type and chains the lists so that choosing an event or
 * activity scopes the lists after it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Volunteers
{
    /// <summary>
    /// Summary of volunteer activity signups. Rows come from ActivitySignupSummaryReportDatasource:
    /// the event, its activities, their time slots, its activity types and the supervisor from their lists.
    /// </summary>
    public class ActivitySignupSummaryReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new datasource is returned on each read; Build reads its type for the row type.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new ActivitySignupSummaryReportDatasource(); } }

        public ActivitySignupSummaryReport()
        {
            // There is no designer layout, so the bands are generated from the datasource's row
            // type.
            PlainDetailLayout.Build(this);
        }

        /// <summary>
        /// Only these five parameters get pick lists; the form's handling of other parameters is
        /// not decided here.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>
                {
                    { "VolunteerEventID", typeof(VolunteerEvent.VolunteerEventPickList) },
                    { "ActivityID", typeof(ActivitiesForVolunteerEventPickList) },
                    { "ActivityTimeSlotID", typeof(ActivityTimeSlotsForActivityPickList) },
                    { "ActivityTypeID", typeof(ActivityTypesOfVolunteerEventPickList) },
                    { "SupervisorPersonID", typeof(Person.PersonPickListWithPersonIDSearch) }
                };
            }
        }

        public override Dictionary<string, string> DynamicPickList
        {
            // The chain runs event to activity to time slot, with activity types also keyed on the
            // event, so ActivityTimeSlotID depends on VolunteerEventID through ActivityID.
            get { return new Dictionary<string, string> { { "ActivityID", "VolunteerEventID" }, { "ActivityTimeSlotID", "ActivityID" }, { "ActivityTypeID", "VolunteerEventID" } }; }
        }
    }
}

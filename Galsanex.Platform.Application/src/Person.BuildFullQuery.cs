/*
 * Builds a deferred LINQ to SQL query of people, narrowed by the search modifier, by whether a
 * user row exists, and by an application role given as a role type ID or a role code. A role type
 * ID that resolves to a record supplies the role code; one that resolves to nothing is dropped. An
 * "Active" column filter is read from the modifier and, when a role is requested, removed so that
 * it applies to the role table instead of the person row. Nothing runs against the database until
 * the caller enumerates the result.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Data.Linq.SqlClient;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.ClientSettings;
    using Galsanex.Platform.Application.Data;

    public partial class Person : GalsanexPlatformObject<Person, tw_Person>
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Full, Guid, Person.App>
        {
            public static IQueryable<Person.Full> BuildFullQuery(PlatformDataContext ctx, QueryModifier modifier, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser)
            {
                // The lookup only happens when an ID is given.
                var ApplicationRoleType = ApplicationRoleTypeID != null ? GalsanexCrudApplicationLogic<Application.ApplicationRoleType, tw_ApplicationRoleType, Application.ApplicationRoleType.Full, Guid, Application.ApplicationRoleType.App>.Get(ApplicationRoleTypeID.Value) : null;

                // An ID with no matching record is cleared, so the role filtering later falls back
                // to the role code argument.
                if (ApplicationRoleType == null)
                    ApplicationRoleTypeID = default(Guid?);

                // A resolved role type's own code overrides whatever code the caller passed.
                ApplicationRoleCode = ApplicationRoleType != null ? ApplicationRoleType.ApplicationRoleCode : ApplicationRoleCode;

                // The admissions subquery compares its date columns with this value through
                // String.Compare.
                var today_str = ClientSettingsHelper.ClientNow().ToProperString();
                // Only the first "Active" filter is used.
                var column_filter_active = modifier != null && modifier.ColumnFilters != null ? modifier.ColumnFilters.Where(x => x.PropertyName == "Active").FirstOrDefault() : null;
                // Without an "Active" filter this stays true, so role tables that carry an Active
                // flag still match only active rows.
                var active = true;
                var set_searches = false;
                if (column_filter_active != null)
                {
                    active = Convert.ToBoolean(column_filter_active.Value);
                    if (ApplicationRoleTypeID != null || !String.IsNullOrEmpty(ApplicationRoleCode))
                    {
                        // This removes the filter from the caller's modifier object, so
                        // PrepareQueryWithSearches does not apply it to the person row.
                        modifier.ColumnFilters.Remove(column_filter_active);
                        set_searches = true;
                    }
                }

                var query = search_query(ctx).PrepareQueryWithSearches(ctx, modifier);

                // For example, Active=false without a role keeps inactive people. With a role, it
                // keeps people whose role row is inactive, whatever the person's own flag.
                if(!set_searches && column_filter_active != null)
                    query = query.Where(x => x.Active == active);

                // A null HasUser adds no condition.
                if (HasUser != null && HasUser == true)
                {
                    query = query.Where(x => ctx.GetTable<tw_User>().Where(u => u.PersonID == x.PersonID).Count() > 0);
                }
                else if (HasUser != null && HasUser == false)
                {
                    query = query.Where(x => ctx.GetTable<tw_User>().Where(u => u.PersonID == x.PersonID).Count() == 0);
                }

                // For each admission, take the latest log whose BeginDate is on or before today.
                // The student counts as active when that log has no LeftStatusID, or has a
                // non-empty LeftDate after today. For example, with a LeftDate of tomorrow the
                // student is active, and with a LeftDate of yesterday the student is not.
                var active_students_query = ctx.tw_Admissions.Select(a => new {
                    a,
                    log = a.tw_AdmissionLogs.Where(al => String.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).FirstOrDefault()
                }).Where(h => h.log != null && (h.log.LeftStatusID == null || (h.log.LeftDate != null && h.log.LeftDate != "" && String.Compare(h.log.LeftDate, today_str) > 0))).Select(h => h.a.tw_Student.PersonID);

                // With a resolved role type, filtering goes by its ID and not by the code.
                if (ApplicationRoleTypeID != null)
                    ApplicationRoleCode = null;

                if (ApplicationRoleTypeID != null && ApplicationRoleType != null)
                {
                    // Each case keeps only the people who have a row of that type in the role's
                    // table. A code matching no case adds no role filter.
                    switch (ApplicationRoleType.ApplicationRoleCode)
                    {
                        case "ADVISOR":
                            query = query.Where(p => ctx.tw_TermJoinProgramJoinPersons.Where(x => x.Active == active && x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "ALUMNUS":
                            query = query.Where(p => ctx.tw_Alumnus.Where(x => x.Active == active && x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "VOLUNTEER":
                            // Volunteer and donor rows are not filtered on the active flag.
                            query = query.Where(p => ctx.tw_Volunteers.Where(x => x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "DONOR":
                            // Donor joins link to the person through ParentID.
                            query = query.Where(p => ctx.tw_DonorProfileJoins.Where(x => x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.ParentID).Contains(p.PersonID));
                            break;
                        case "EMPLOYEE":
                            query = query.Where(p => ctx.tw_Employees.Where(x => x.Active == active && x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "TEACHER":
                            query = query.Where(p => ctx.tw_Teachers.Where(x => x.Active == active && x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "STUDENT":
                            // Students are filtered by the admissions subquery instead of an
                            // Active column.
                            query = query.Where(p => ctx.tw_Students.Where(x => x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Select(x => x.PersonID).Contains(p.PersonID) && active_students_query.Contains(p.PersonID));
                            break;
                        case "GUARDIAN":
                            // A guardian matches when a guardian row links them to an active
                            // student. This path does not check the guardian row's Active flag.
                            query = query.Where(p => ctx.tw_Guardians.Where(x => x.ApplicationRoleTypeID == ApplicationRoleTypeID.Value).Where(x => active_students_query.Contains(x.GuardianOfPersonID)).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                    }
                }
                else if (!String.IsNullOrEmpty(ApplicationRoleCode))
                {
                    // These cases mirror the ones above but match every role type within the role
                    // table.
                    switch (ApplicationRoleCode)
                    {
                        case "ADVISOR":
                            query = query.Where(p => ctx.tw_TermJoinProgramJoinPersons.Where(x => x.Active == active).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "ALUMNUS":
                            query = query.Where(p => ctx.tw_Alumnus.Where(x => x.Active == active).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "VOLUNTEER":
                            query = query.Where(p => ctx.tw_Volunteers.Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "DONOR":
                            query = query.Where(p => ctx.tw_DonorProfileJoins.Select(x => x.ParentID).Contains(p.PersonID));
                            break;
                        case "EMPLOYEE":
                            query = query.Where(p => ctx.tw_Employees.Where(x => x.Active == active).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "TEACHER":
                            query = query.Where(p => ctx.tw_Teachers.Where(x => x.Active == active).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                        case "STUDENT":
                            query = query.Where(p => ctx.tw_Students.Select(x => x.PersonID).Contains(p.PersonID) && active_students_query.Contains(p.PersonID));
                            break;
                        case "GUARDIAN":
                            // Unlike the type-ID path, guardian rows here must also match the
                            // active flag.
                            query = query.Where(p => ctx.tw_Guardians.Where(x => x.Active == active).Where(x => active_students_query.Contains(x.GuardianOfPersonID)).Select(x => x.PersonID).Contains(p.PersonID));
                            break;
                    }
                }

                // The query is returned unexecuted, so callers can add paging or ordering before
                // it runs.
                return query;
            }
        }
    }
}

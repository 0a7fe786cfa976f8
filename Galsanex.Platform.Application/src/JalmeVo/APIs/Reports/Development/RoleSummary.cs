/*
 * Works out which roles and sub-roles each person holds and how many people hold each.
 * RoleMembership reads person and role-type pairs from the student, alumnus, employee, guardian
 * and teacher tables. GetDonorRoles matches roles by role code and GetDonorSubRoles matches
 * sub-roles by role type ID; each ranks a person's matches with a priorities object and can keep
 * only the top one. The count methods then tally people per role or sub-role from those maps. Each
 * loader opens and disposes its own data context, so every call reads the database afresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace JalmeVo.APIs.Reports.Development
{
    /// <summary>
    /// The role side of the donation role summaries (R01-R04): which roles there are, which roles
    /// each person holds (through the ApplicationRoleType of their student, alumnus, employee,
    /// guardian and teacher records), and how many people hold each role.
    /// </summary>
    public class RoleSummary
    {
        /// <summary>The filters of a role summary run.</summary>
        public class Parameters
        {
            public string DonatedOnBeginDate { get; set; }
            public string DonatedOnEndDate { get; set; }
            public Guid SuperTermID { get; set; }
            public Guid? FundID { get; set; }
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public string DonationType { get; set; }
            public string CreditType { get; set; }
            public bool LoadAdditionalData { get; set; }
            public bool HighestRoleOnly { get; set; }
            public Guid? CustomFilter1 { get; set; }
            public Guid? CustomFilter2 { get; set; }
            public Guid? CustomFilter3 { get; set; }
            /// <summary>When not empty, only these roles are counted.</summary>
            public List<Guid> RunForTheseRolesOnly { get; set; }
        }

        /// <summary>
        /// Rows are read with ToList before Role wraps them, so the Role constructor runs in memory
        /// and not inside the query. The list follows the roles' Priority.
        /// </summary>
        public static List<Role> GetAllRoles()
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                return ctx.tw_Roles.OrderBy(x => x.Priority).ToList().Select(x => new Role(x)).ToList();
            }
        }

        /// <summary>The roles the parameters restrict the run to (none when it runs for all).</summary>
        public static List<Role> GetRolesFromParameters(Parameters Parameters, List<Role> AllRoles)
        {
            // Null and empty both return an empty list, which callers read as running for all
            // roles.
            if (Parameters.RunForTheseRolesOnly == null || Parameters.RunForTheseRolesOnly.Count == 0) return new List<Role>();
            // IDs not found among AllRoles are dropped without notice, and the result keeps
            // AllRoles' order.
            return AllRoles.Where(x => Parameters.RunForTheseRolesOnly.Contains(x.RoleID)).ToList();
        }

        /// <summary>
        /// Each person and the roles they hold, in priority order; with HighestOnly, only the first
        /// of them.
        /// </summary>
        public static Dictionary<Guid, List<Role>> GetDonorRoles(Parameters Parameters, bool HighestOnly, RolePriorities Priorities, List<Role> AllRoles)
        {
            var roles = AllRoles;
            var selected = GetRolesFromParameters(Parameters, AllRoles);
            // If none of the requested IDs matches a known role, selected is empty and the run
            // falls back to all roles.
            if (selected.Count > 0) roles = selected;
            var result = new Dictionary<Guid, List<Role>>();
            // Roles are matched to people by ApplicationRoleCode, so a role whose code no person's
            // role type carries is never held.
            foreach (var pair in RoleMembership.GetPersonRoleCodes())
            {
                var held = Priorities.InOrder(roles.Where(x => pair.Value.Contains(x.ApplicationRoleCode)).ToList());
                // People who hold none of the roles in play are left out of the map entirely
                // rather than kept with an empty list.
                if (held.Count == 0) continue;
                // With HighestOnly, each person keeps only the first role of the ranked list.
                result[pair.Key] = HighestOnly ? held.Take(1).ToList() : held;
            }
            return result;
        }

        /// <summary>The number of people holding each role (0 for a role nobody holds).</summary>
        public static Dictionary<Guid, int> GetRoleCounts(Dictionary<Guid, List<Role>> DonorRoles, List<Role> AllRoles)
        {
            // A person is counted once for each role they hold, so without HighestOnly one person
            // adds to several counts. With it, a person holding X and Y, with X ranked first,
            // counts only under X. AllRoles must not repeat a RoleID, or ToDictionary throws.
            return AllRoles.ToDictionary(r => r.RoleID, r => DonorRoles.Count(x => x.Value.Any(y => y.RoleID == r.RoleID)));
        }
    }

    /// <summary>The order in which a donor's roles rank (the first is the highest).</summary>
    public class RolePriorities
    {
        public List<Guid> RoleIDs { get; set; }

        /// <summary>The roles ranked by their own Priority.</summary>
        public static RolePriorities DefaultRoles
        {
            // Built anew, with a database read, on every get. Because GetAllRoles sorts by
            // Priority, InOrder with these defaults ranks roles by Priority.
            get { return new RolePriorities { RoleIDs = RoleSummary.GetAllRoles().Select(x => x.RoleID).ToList() }; }
        }

        public List<Role> InOrder(List<Role> Roles)
        {
            // Roles missing from RoleIDs get int.MaxValue and go last, and ties are broken by
            // Priority. For RoleIDs [B, A] and roles A, B, C the order is B, A, C.
            return Roles.OrderBy(x => { var i = RoleIDs.IndexOf(x.RoleID); return i < 0 ? int.MaxValue : i; }).ThenBy(x => x.Priority).ToList();
        }
    }

    /// <summary>The sub-role side of the sub-role summaries (S01-S04).</summary>
    public class SubRoleSummary
    {
        /// <summary>The filters of a sub-role summary run; each Include list holds sub-role IDs.</summary>
        public class Parameters
        {
            public string DonatedOnBeginDate { get; set; }
            public string DonatedOnEndDate { get; set; }
            public Guid SuperTermID { get; set; }
            public Guid? FundID { get; set; }
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public string DonationType { get; set; }
            public string CreditType { get; set; }
            public bool LoadAdditionalData { get; set; }
            public bool HighestRoleOnly { get; set; }
            public bool IncludeCompanies { get; set; }
            public bool IncludeCurrentGrandparents { get; set; }
            public bool IncludeCurrentGuardians { get; set; }
            public bool IncludeOtherFamily { get; set; }
            public bool IncludePeopleNotInAnyRole { get; set; }
            public List<Guid> IncludeAlumni { get; set; }
            public List<Guid> IncludeAdvisor { get; set; }
            public List<Guid> IncludeEmployees { get; set; }
            public List<Guid> IncludeGrandparentOfAlumni { get; set; }
            public List<Guid> IncludeGuardianOfAlumni { get; set; }
            public List<Guid> IncludeOtherFamilyOfAlumni { get; set; }
            public List<Guid> IncludeStudents { get; set; }
            public List<Guid> IncludeTeachers { get; set; }
            public Guid? CustomFilter1 { get; set; }
            public Guid? CustomFilter2 { get; set; }
            public Guid? CustomFilter3 { get; set; }
            /// <summary>When not empty, only these sub-roles are counted.</summary>
            public List<Guid> RunForTheseSubRolesOnly { get; set; }

            /// <summary>
            /// Unions every Include list with RunForTheseSubRolesOnly, skipping null lists and
            /// duplicate IDs; the boolean Include flags take no part in it.
            /// </summary>
            internal List<Guid> SelectedSubRoleIDs()
            {
                var all = new[] { IncludeAlumni, IncludeAdvisor, IncludeEmployees, IncludeGrandparentOfAlumni, IncludeGuardianOfAlumni, IncludeOtherFamilyOfAlumni, IncludeStudents, IncludeTeachers, RunForTheseSubRolesOnly };
                return all.Where(x => x != null).SelectMany(x => x).Distinct().ToList();
            }
        }

        public static List<SubRole> GetAllSubRoles()
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var roles = ctx.tw_Roles.ToList();
                // Each row becomes a SubRole.Full carrying its parent role's title (null when that
                // role is missing) and is stored typed as SubRole. AsFull later gets the same
                // object back, so the title is kept.
                return ctx.tw_SubRoles.OrderBy(x => x.Priority).ToList()
                    .Select(x => (SubRole)new SubRole.Full(new SubRole(x)) { RoleTitle = roles.Where(r => r.RoleID == x.RoleID).Select(r => r.Title).FirstOrDefault() })
                    .ToList();
            }
        }

        /// <summary>The sub-roles the parameters select (none when it runs for all).</summary>
        public static List<SubRole.Full> GetSubRolesFromParameters(Parameters Parameters, List<SubRole> AllSubRoles)
        {
            var ids = Parameters.SelectedSubRoleIDs();
            // Keeps AllSubRoles' order; IDs with no matching sub-role are dropped.
            return AllSubRoles.Where(x => ids.Contains(x.SubRoleID)).Select(AsFull).ToList();
        }

        /// <summary>Each person and the sub-roles they hold, in priority order (with HighestOnly, the first).</summary>
        public static Dictionary<Guid, List<SubRole.Full>> GetDonorSubRoles(Parameters Parameters, bool HighestOnly, SubRolePriorities Priorities, List<SubRole> AllSubRoles)
        {
            var subroles = GetSubRolesFromParameters(Parameters, AllSubRoles);
            // Falls back to all sub-roles when nothing is selected or when none of the selected
            // IDs exists.
            if (subroles.Count == 0) subroles = AllSubRoles.Select(AsFull).ToList();
            var result = new Dictionary<Guid, List<SubRole.Full>>();
            foreach (var pair in RoleMembership.GetPersonRoleTypes())
            {
                // Sub-roles are matched by role type ID, so a sub-role without an
                // ApplicationRoleTypeID is never held by anyone.
                var held = Priorities.InOrder(subroles.Where(x => x.ApplicationRoleTypeID.HasValue && pair.Value.Contains(x.ApplicationRoleTypeID.Value)).ToList());
                if (held.Count == 0) continue;
                result[pair.Key] = HighestOnly ? held.Take(1).ToList() : held;
            }
            return result;
        }

        public static Dictionary<Guid, int> GetSubRoleCounts(Dictionary<Guid, List<SubRole.Full>> DonorSubRoles, List<SubRole> AllSubRoles)
        {
            // Tallies the same way as GetRoleCounts: one count per person per sub-role held, with
            // a key for every sub-role ID, including those nobody holds.
            return AllSubRoles.ToDictionary(r => r.SubRoleID, r => DonorSubRoles.Count(x => x.Value.Any(y => y.SubRoleID == r.SubRoleID)));
        }

        internal static SubRole.Full AsFull(SubRole x)
        {
            // A Full passes through as the same object; only a plain SubRole is wrapped in a new
            // Full.
            return x as SubRole.Full ?? new SubRole.Full(x);
        }
    }

    /// <summary>The order in which a donor's sub-roles rank (the first is the highest).</summary>
    public class SubRolePriorities
    {
        public List<Guid> SubRoleIDs { get; set; }

        public static SubRolePriorities DefaultSubRoles
        {
            // Like DefaultRoles, rebuilt from the database on every get, in sub-role Priority
            // order.
            get { return new SubRolePriorities { SubRoleIDs = SubRoleSummary.GetAllSubRoles().Select(x => x.SubRoleID).ToList() }; }
        }

        public List<SubRole.Full> InOrder(List<SubRole.Full> SubRoles)
        {
            // Ranks the same way as RolePriorities.InOrder: listed sub-roles first in list order,
            // unlisted ones last, ties by Priority.
            return SubRoles.OrderBy(x => { var i = SubRoleIDs.IndexOf(x.SubRoleID); return i < 0 ? int.MaxValue : i; }).ThenBy(x => x.Priority).ToList();
        }
    }

    /// <summary>Who holds which application role type, read from the role records of each person.</summary>
    internal static class RoleMembership
    {
        public static Dictionary<Guid, List<Guid>> GetPersonRoleTypes()
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Each of the five tables is read in its own query and materialized before
                // concatenation, so the union happens in memory.
                var pairs = ctx.tw_Students.Select(x => new { x.PersonID, x.ApplicationRoleTypeID }).ToList()
                    .Concat(ctx.tw_Alumnus.Select(x => new { x.PersonID, x.ApplicationRoleTypeID }).ToList())
                    .Concat(ctx.tw_Employees.Select(x => new { x.PersonID, x.ApplicationRoleTypeID }).ToList())
                    .Concat(ctx.tw_Guardians.Select(x => new { x.PersonID, x.ApplicationRoleTypeID }).ToList())
                    .Concat(ctx.tw_Teachers.Select(x => new { x.PersonID, x.ApplicationRoleTypeID }).ToList());
                // One entry per person found in any table; a role type repeated across a person's
                // records is listed once.
                return pairs.GroupBy(x => x.PersonID).ToDictionary(g => g.Key, g => g.Select(x => x.ApplicationRoleTypeID).Distinct().ToList());
            }
        }

        public static Dictionary<Guid, List<string>> GetPersonRoleCodes()
        {
            Dictionary<Guid, string> codes;
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // The type-to-code map is read in its own context, which is disposed before
                // GetPersonRoleTypes opens another.
                codes = ctx.tw_ApplicationRoleTypes.ToList().ToDictionary(x => x.ApplicationRoleTypeID, x => x.ApplicationRoleCode);
            }
            // Type IDs missing from the map are dropped, so a person whose types are all unknown
            // keeps an empty code list and matches no role.
            return GetPersonRoleTypes().ToDictionary(x => x.Key, x => x.Value.Where(codes.ContainsKey).Select(y => codes[y]).Distinct().ToList());
        }
    }
}

/*
 * Builds a donation report grouped by application role type. For each role type it gathers the
 * people linked to it through guardian, student, alumnus, teacher, employee or donor profile join
 * records, then lists each person's donations dated within the requested range. Run first turns
 * the parameters into a set of role type IDs. It then loads the involved tables into memory
 * through one data context and builds a deferred per-role-type projection. That projection is
 * narrowed to the chosen types and enumerated into ByAppRoleQuery groups holding one
 * DonationPerson row per donation. Each row also carries the amount paid toward the donation's
 * invoice and the scheduled amounts due in the same range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
   
    /// <summary>
    /// Each instance is one report group: a role type's heading plus its donation rows. Run returns
    /// one instance per role type that ends up with at least one row.
    /// </summary>
    public class ByAppRoleQuery : GalsanexReportDatasourceBase<ByAppRoleQuery.Parameters, ByAppRoleQuery>
    {
        /// <summary>
        /// Heading for the group, built from the matching system role's display title, a dash, and
        /// the role type's own title.
        /// </summary>
        public string AppRoleTitle { get; set; }
        /// <summary>
        /// Holds one entry per donation, not per person, so a person with three donations in range
        /// contributes three entries.
        /// </summary>
        public List<DonationPerson> People { get; set; }
        public class Parameters
        {
            
            public Guid? TagID { get; set; }
            public Guid? TagGroupID { get; set; }
            public string ChooseTagType { get; set; }
            /// <summary>
            /// Compared case-sensitively against "BYCODE" and "BYTYPE", so a value in any other
            /// case counts as neither.
            /// </summary>
            public string ChooseAppRoleType { get; set; }
            /// <summary>
            /// Inclusive lower bound, applied after conversion to a string both to DonatedOn and to
            /// payment schedule due dates.
            /// </summary>
            public DateTime? BeginDate { get; set; }
            public DateTime? EndDate { get; set; }
            public Guid? FilterID { get; set; }
            /// <summary>
            /// A code can select several role types, since every type returned for it is included
            /// in the filter.
            /// </summary>
            public string ApplicationRoleCode { get; set; }
            public Guid? ApplicationRoleTypeID { get; set; }
        }
        /// <summary>
        /// Both dates are required because Run compares against endDate whenever beginDate is set,
        /// and a null endDate there would throw.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // Each missing date adds its own result keyed by the property name, so a request
            // lacking both dates reports two messages.
            if (!Parameters.BeginDate.HasValue)
            {
                results.AddResult("BeginDate", "Please indicate the begin date.");
            }
            if (!Parameters.EndDate.HasValue)
            {
                results.AddResult("EndDate", "Please indicate the end date.");
            }

            return results;
        }
    
        public override List<ByAppRoleQuery> Run(ByAppRoleQuery.Parameters parameters)
        {
            string beginDate = null;
            string endDate = null;
            List<Guid> approletypeids = null;

            // Copied into locals so that clearing one of them below leaves the caller's Parameters
            // object unchanged.
            string applicationRoleCode = parameters.ApplicationRoleCode;
            Guid? applicationRoleTypeID = parameters.ApplicationRoleTypeID;
            // ChooseAppRoleType decides which filter applies. For any other value both stay set,
            // and the role code takes precedence over the type ID.
            if (parameters.ChooseAppRoleType == "BYCODE")
                applicationRoleTypeID = null;
            else if (parameters.ChooseAppRoleType == "BYTYPE")
                applicationRoleCode = null;

            approletypeids = new List<Guid>();
            // A null list means every role type. An empty list, from a code matching no types, is
            // treated the same way at the filter below.
            if (applicationRoleCode != null)
            {
                var types = ApplicationRoleType.App.GetListByApplicationRoleCode(applicationRoleCode);
                // A null return leaves the list empty, which the later filter handles like no
                // restriction.
                if (types != null)
                    approletypeids = types.Select(x => x.ApplicationRoleTypeID).ToList();
            }
            else if (applicationRoleTypeID != null)
            {
                //single AppRoleType
                approletypeids.Add(applicationRoleTypeID.Value);
            }
            else
            {
                //all AppRoleTypes
                approletypeids = null;
            }

            // The bounds are compared as strings against DonatedOn and PaymentDueDate, so they
            // must be formatted the same way those columns are stored.
            beginDate = parameters.BeginDate.ToProperString();
            endDate = parameters.EndDate.ToProperString();
           // The return sits inside this using, but every row is fully built before it runs, so
           // nothing reads from ctx after disposal.
           using (PlatformDataContext ctx = new PlatformDataContext(new Term().GetConnectionString()))
            {
                // Whole tables are loaded into lists, so the matching below runs in memory rather
                // than in SQL.
                List<tw_ApplicationRoleType> allappR = ctx.tw_ApplicationRoleTypes.ToList();

                var tw_Persons = ctx.tw_Persons.ToList();
                var tw_Guardians = ctx.tw_Guardians.ToList();
                var tw_DonorProfileJoins = ctx.tw_DonorProfileJoins.ToList();
                // A person belongs to a role type when a guardian, student, alumnus, teacher or
                // employee record, or a donor profile join through ParentID, carries that type;
                // Union drops duplicate IDs, so someone listed in two tables appears once.
                var tw_Students = ctx.tw_Students.ToList();
                var tw_Alumnus = ctx.tw_Alumnus.ToList();
                var tw_Teachers = ctx.tw_Teachers.ToList();
                var tw_Employees = ctx.tw_Employees.ToList();

                // A donation is kept for a person only when its DonorProfileID appears in
                // DonorProfile.App.search_query(ctx, null) and a donor profile join ties that
                // profile to the person through ParentID; that search is requested again for each
                // person.
                var tw_Donations = ctx.tw_Donations.ToList();
                var tw_DonationCampaigns = ctx.tw_DonationCampaigns.ToList();
                var tw_DonorProfiles = ctx.tw_DonorProfiles.ToList();

                var tw_PaymentAppliedToInvoices = ctx.tw_PaymentAppliedToInvoices.ToList();
                // Paid and due amounts are summed as decimal? after DefaultIfEmpty; on these
                // in-memory lists an invoice with no matching entries yields one null, which Sum
                // skips, giving 0 rather than null.
                var tw_PaymentSchedules = ctx.tw_PaymentSchedules.ToList();

                // This query is deferred. The per-person work runs when the foreach below
                // enumerates it, which must happen while ctx is still open.
                var appr = allappR
                    .OrderBy(art => art.ApplicationRoleCode)
                    .ThenBy(art => art.Title)
                    .Select(art => new {
                        ApplicationRoleType = art,
                        Persons = tw_Persons.Where(p => 
                                 
                                    tw_Guardians.Where(g => g.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(g => g.PersonID)
                                    .Union(tw_DonorProfileJoins.Where(dpj => dpj.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(dpj => dpj.ParentID))
                                    .Union(tw_Students.Where(s => s.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(s => s.PersonID))
                                    .Union(tw_Alumnus.Where(al => al.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(al => al.PersonID))
                                    .Union(tw_Teachers.Where(t => t.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(t => t.PersonID))
                                    .Union((tw_Employees.Where(t => t.ApplicationRoleTypeID == art.ApplicationRoleTypeID).Select(t => t.PersonID)))
                                    .Contains(p.PersonID)
                                )
                                .Select(p => new
                                {
                                    Person = p,
                                    Donations = tw_Donations
                                        .Join(DonorProfile.App.search_query(ctx, null),
                                            d => d.DonorProfileID,
                                            dp => dp.DonorProfileID,
                                            (d, dp) => new { d, dp }
                                        )
                                        .Where(
                                            a => tw_DonorProfileJoins.Count(dpj => dpj.ParentID == p.PersonID && dpj.DonorProfileID == a.d.DonorProfileID) > 0 &&
                                                    (
                                                        (beginDate == null) ||
                                                        (
                                                            beginDate.CompareTo(a.d.DonatedOn) <= 0
                                                            && endDate.CompareTo(a.d.DonatedOn) >= 0
                                                        )
                                                    )
                                        )
                                        .OrderBy(a => a.d.DonatedOn)
                                        .Select(a => new 
                                        {
                                            d = a.d,
                                            DonorProfileTitle = a.dp.ActualGivingName,
                                            AmountPaid = tw_PaymentAppliedToInvoices
                                                            .Where(pai => pai.InvoiceID == a.d.InvoiceID)
                                                            .Select(pai => (decimal?)pai.Amount).DefaultIfEmpty().Sum(),
                                            DueBetweenDates = tw_PaymentSchedules
                                                            .Where(ps2 => ps2.InvoiceID == a.d.InvoiceID
                                                            && (beginDate == null
                                                               || (beginDate.CompareTo(ps2.PaymentDueDate) <= 0
                                                               && endDate.CompareTo(ps2.PaymentDueDate) >= 0)))
                                                            .Select(ps2 => (decimal?)ps2.AmountDue).DefaultIfEmpty().Sum(),
                                            Campaign = a.d.tw_DonationCampaign
                                        }).ToList()
                                }).ToList()
                    });


                // Because this Where follows the Select, each role type's people and donations are
                // computed before the ID check drops unwanted types; a single ID from BYTYPE keeps
                // just that group.
                if ((approletypeids != null) && (approletypeids.Count > 0))
                    appr = appr.Where(x => approletypeids.Contains(x.ApplicationRoleType.ApplicationRoleTypeID));


                // Role types are matched to these by ApplicationRoleCode, and if several system
                // roles share a code, the first in this list supplies the heading.
                var systemAppRoles = SystemApplicationRole.GetSystemRolesList();
       

                List<ByAppRoleQuery> rows = new List<ByAppRoleQuery>();
                // Enumerating appr here runs the deferred projection one role type at a time, in
                // ApplicationRoleCode then Title order, which becomes the group order of the
                // result.
                foreach (var item in appr)
                {
                    ByAppRoleQuery row = new ByAppRoleQuery();
                    string code = item.ApplicationRoleType.ApplicationRoleCode;
                    // Role types whose code has no matching system role are skipped entirely.
                    SystemApplicationRole sysApp = systemAppRoles.Where(x => x.ApplicationRoleCode == code).FirstOrDefault();
                    if (sysApp == null)
                        continue;
            
                    // For example, display title "Parent" and role type title "Guardian" give the
                    // heading "Parent - Guardian".
                    row.AppRoleTitle = string.Format("{0} - {1}", sysApp.DisplayTitle, item.ApplicationRoleType.Title);
                    row.People = new List<DonationPerson>();
                    if (item.Persons != null)
                    {
                        // OrderBy is stable, so people who share a last name keep their relative
                        // order from tw_Persons.
                        foreach (var p in item.Persons.OrderBy(x => x.Person.Lastname))
                        {
                            // People with no donations in range get no rows.
                            if (p.Donations == null || p.Donations.Count == 0)
                                continue;

                            // Donations were sorted by the DonatedOn string, so each person's rows
                            // follow that order, and a donation dated exactly on either bound is
                            // included.
                            foreach (var don in p.Donations)
                            {
                                DonationPerson newRow = new DonationPerson();
                                newRow.PersonFirstName = p.Person.Firstname;
                                newRow.PersonLastName = p.Person.Lastname;
                                newRow.PersonTitle = string.Format("{0} {1}", p.Person.Firstname, p.Person.Lastname);
                                newRow.DonationType = don.d.DonationType;
                                newRow.DonationAmount = don.d.Amount;
                                // DonatedOn is stored as a string and is converted here for the
                                // report output.
                                newRow.DonatedOnDate = don.d.DonatedOn.ToDateTimeNullable();
                                newRow.DonorProfileTitle = don.DonorProfileTitle;
                                newRow.AmountPaid = don.AmountPaid ?? 0;
                                newRow.CampaignTitle = don.Campaign != null ? don.Campaign.Title : null;
                                // Covers only schedule entries on this donation's invoice whose
                                // due date lies in the same inclusive range used for the
                                // donations.
                                newRow.DueDuringDates = don.DueBetweenDates ?? 0;
                                newRow.AmountPaid = don.AmountPaid ?? 0;
                                // The ?? applies to the whole difference. For example, 500 - 200
                                // gives 300, and a null amount gives 0.
                                newRow.Balance = newRow.DonationAmount - newRow.AmountPaid ?? 0;
                                newRow.DonatedOnDate = don.d.DonatedOn.ToDateTimeNullable();
                                row.People.Add(newRow);
                            }
                        }
                    }
                    // Groups where nobody had donations are left out of the result.
                    if (row.People.Count > 0)
                        rows.Add(row);
                }

                // Groups appear in role code then title order, and role types without a system
                // role or without any donations in range are absent.
                return rows;
            }
        }

    }
}

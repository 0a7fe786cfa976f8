/*
 * Builds role and sub-role donation summaries under four counting rules. Each rule is a subclass
 * that sets two flags: whether only a person's highest role counts, and whether a donation is
 * credited to its hard-credit donor alone or to every member of its donor profile. Each public run
 * reloads the filtered donations through Gift.Load and fetches a map from person to counted roles,
 * then crosses the two. The by-role, by-donation and by-profile views share that pairing through
 * CreditRoles or CreditSubRoles, while the by-donor views rebuild it directly. Gift then fills the
 * output rows with names and profile details through further database reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using JalmeVo.Modules.Development.Donations;

namespace JalmeVo.APIs.Reports.Development
{
    /// <summary>R01/S01: each hard-credit donor's donation counts toward that donor's highest role only.</summary>
    public class RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted : RoleCountingRun<RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted>
    {
        internal override bool HighestOnly { get { return true; } }
        internal override bool HardCreditOnly { get { return true; } }
    }

    /// <summary>R02/S02: each hard-credit donor's donation counts toward every role the donor holds.</summary>
    public class RoleSummaryAllRolesOfHardCreditDonorsCounted : RoleCountingRun<RoleSummaryAllRolesOfHardCreditDonorsCounted>
    {
        internal override bool HighestOnly { get { return false; } }
        internal override bool HardCreditOnly { get { return true; } }
    }

    /// <summary>R03/S03: a donation counts toward the highest role of each member of its donor profile.</summary>
    public class RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted : RoleCountingRun<RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted>
    {
        internal override bool HighestOnly { get { return true; } }
        internal override bool HardCreditOnly { get { return false; } }
    }

    /// <summary>R04/S04: a donation counts toward every role of each member of its donor profile.</summary>
    public class RoleSummaryAllRolesOfEachMemberInDonorProfileCounted : RoleCountingRun<RoleSummaryAllRolesOfEachMemberInDonorProfileCounted>
    {
        internal override bool HighestOnly { get { return false; } }
        internal override bool HardCreditOnly { get { return false; } }
    }

    /// <summary>
    /// The runs the four counting rules share: the donations in the filters, the people each one
    /// is credited to (its hard-credit donor, or every member of its donor profile), and the roles
    /// (or sub-roles) of those people it counts toward.
    /// </summary>
    public abstract class RoleCountingRun<TSelf> where TSelf : RoleCountingRun<TSelf>, new()
    {
        /// <summary>
        /// Passed to GetDonorRoles or GetDonorSubRoles when the person-to-role map is built. The
        /// runs are static, so they read it from a fresh TSelf instance.
        /// </summary>
        internal abstract bool HighestOnly { get; }
        /// <summary>
        /// Chooses who a donation is credited to. True gives only the donation's ParentID; false
        /// gives its donor profile's members (see Gift.CreditedTo).
        /// </summary>
        internal abstract bool HardCreditOnly { get; }

        #region Roles
        /// <summary>
        /// One row per role in priority order, each listing the donations whose credited roles
        /// include that role, so a donation credited to several roles appears under each. With
        /// roles A and B credited to donation D1 and only B to D2, row A lists D1 and row B lists
        /// D1 and D2.
        /// </summary>
        public static List<RoleSummaryByRole> RunRoleSummary(RoleSummary.Parameters Parameters, RolePriorities Priorities)
        {
            var credited = CreditRoles(Parameters, Priorities);
            var roles = RoleSummary.GetRolesFromParameters(Parameters, RoleSummary.GetAllRoles());
            // When the parameters pick no role, every role gets a row, and roles no donation
            // counted toward get an empty list.
            if (roles.Count == 0) roles = RoleSummary.GetAllRoles();
            return Priorities.InOrder(roles).Select(r => new RoleSummaryByRole
            {
                Role = r,
                Donations = credited.Where(x => x.Value.Any(y => y.RoleID == r.RoleID)).Select(x => x.Key.Counted).ToList()
            }).ToList();
        }

        /// <summary>
        /// Keeps only donations credited to at least one role. CreditRoles also returns donations
        /// whose credited people hold no mapped role, with an empty list, and those are dropped
        /// here.
        /// </summary>
        public static List<RoleSummaryByDonation> RunByDonations(RoleSummary.Parameters Parameters, RolePriorities Priorities)
        {
            return CreditRoles(Parameters, Priorities).Where(x => x.Value.Count > 0)
                .Select(x => x.Key.Fill(new RoleSummaryByDonation { RolesCredited = x.Value }, Parameters.LoadAdditionalData)).ToList();
        }

        /// <summary>
        /// Builds the person pairing itself instead of using CreditRoles. Every person any loaded
        /// donation is credited to appears once, provided the role map has them. Their row carries
        /// their whole entry in the map, not only roles tied to one donation, and FillDonor gets
        /// all loaded gifts to find the profiles the person gave through.
        /// </summary>
        public static List<RoleSummaryByDonor> RunForDonors(RoleSummary.Parameters Parameters, RolePriorities Priorities)
        {
            var run = new TSelf();
            var donorRoles = RoleSummary.GetDonorRoles(Parameters, run.HighestOnly, Priorities, RoleSummary.GetAllRoles());
            var gifts = Gift.Load(Parameters.DonatedOnBeginDate.ToDateTimeNullable(), Parameters.DonatedOnEndDate.ToDateTimeNullable(), Parameters.FundID, Parameters.CampaignID, Parameters.AppealID, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            return gifts.SelectMany(g => g.CreditedTo(run.HardCreditOnly)).Distinct().Where(donorRoles.ContainsKey)
                .Select(p => Gift.FillDonor(new RoleSummaryByDonor { DonorID = p, RolesCountedToward = donorRoles[p] }, gifts)).ToList();
        }

        /// <summary>
        /// Groups credited donations by donor profile, so a profile appears only if one of its
        /// donations counted toward some role. Its roles are the union over those donations, one
        /// per RoleID with the first occurrence kept: the first donation's priority order comes
        /// first, followed by roles new in later donations.
        /// </summary>
        public static List<RoleSummaryByDonorProfile> RunForDonorProfiles(RoleSummary.Parameters Parameters, RolePriorities Priorities)
        {
            var credited = CreditRoles(Parameters, Priorities).Where(x => x.Value.Count > 0).ToList();
            return credited.GroupBy(x => x.Key.Donation.DonorProfileID).Select(g => Gift.FillProfile(new RoleSummaryByDonorProfile
            {
                DonorProfileID = g.Key,
                RolesCountedToward = g.SelectMany(x => x.Value).GroupBy(x => x.RoleID).Select(x => x.First()).ToList(),
                DonationsInDateRange = g.Select(x => x.Key.ForCounting()).ToList()
            })).ToList();
        }

        /// <summary>
        /// Pairs each loaded donation with the roles it counts toward. The people it is credited to
        /// who are in the role map contribute their roles, which are deduplicated by RoleID and put
        /// in priority order. Profile members A (roles X, Y) and B (role X) give X and Y once each.
        /// Donations crediting nobody in the map stay in the result with an empty list.
        /// </summary>
        private static List<KeyValuePair<Gift, List<Role>>> CreditRoles(RoleSummary.Parameters Parameters, RolePriorities Priorities)
        {
            var run = new TSelf();
            var donorRoles = RoleSummary.GetDonorRoles(Parameters, run.HighestOnly, Priorities, RoleSummary.GetAllRoles());
            var gifts = Gift.Load(Parameters.DonatedOnBeginDate.ToDateTimeNullable(), Parameters.DonatedOnEndDate.ToDateTimeNullable(), Parameters.FundID, Parameters.CampaignID, Parameters.AppealID, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            return gifts.Select(g => new KeyValuePair<Gift, List<Role>>(g, Priorities.InOrder(g.CreditedTo(run.HardCreditOnly)
                .Where(donorRoles.ContainsKey).SelectMany(p => donorRoles[p]).GroupBy(r => r.RoleID).Select(r => r.First()).ToList()))).ToList();
        }
        #endregion

        #region Sub-roles
        /// <summary>
        /// Sub-role counterpart of RunRoleSummary; donations are matched to rows by SubRoleID.
        /// </summary>
        public static List<SubRoleSummaryBySubRole> RunSubRoleSummary(SubRoleSummary.Parameters Parameters, SubRolePriorities Priorities)
        {
            var credited = CreditSubRoles(Parameters, Priorities);
            var all = SubRoleSummary.GetAllSubRoles();
            var subroles = SubRoleSummary.GetSubRolesFromParameters(Parameters, all);
            // With no sub-role picked, every sub-role is converted with SubRoleSummary.AsFull to
            // match the list type GetSubRolesFromParameters returns.
            if (subroles.Count == 0) subroles = all.Select(SubRoleSummary.AsFull).ToList();
            return Priorities.InOrder(subroles).Select(r => new SubRoleSummaryBySubRole
            {
                SubRole = r,
                Donations = credited.Where(x => x.Value.Any(y => y.SubRoleID == r.SubRoleID)).Select(x => x.Key.Counted).ToList()
            }).ToList();
        }

        /// <summary>
        /// Keeps only donations credited to at least one sub-role, as the role version does.
        /// </summary>
        public static List<SubRoleSummaryByDonation> RunByDonations(SubRoleSummary.Parameters Parameters, SubRolePriorities Priorities)
        {
            return CreditSubRoles(Parameters, Priorities).Where(x => x.Value.Count > 0)
                .Select(x => x.Key.Fill(new SubRoleSummaryByDonation { SubRolesCredited = x.Value }, Parameters.LoadAdditionalData)).ToList();
        }

        /// <summary>
        /// Same as the role RunForDonors: each credited person found in the sub-role map appears
        /// once, with their whole counted sub-role list.
        /// </summary>
        public static List<SubRoleSummaryByDonor> RunForDonors(SubRoleSummary.Parameters Parameters, SubRolePriorities Priorities)
        {
            var run = new TSelf();
            var donorRoles = SubRoleSummary.GetDonorSubRoles(Parameters, run.HighestOnly, Priorities, SubRoleSummary.GetAllSubRoles());
            var gifts = Gift.Load(Parameters.DonatedOnBeginDate.ToDateTimeNullable(), Parameters.DonatedOnEndDate.ToDateTimeNullable(), Parameters.FundID, Parameters.CampaignID, Parameters.AppealID, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            return gifts.SelectMany(g => g.CreditedTo(run.HardCreditOnly)).Distinct().Where(donorRoles.ContainsKey)
                .Select(p => Gift.FillDonor(new SubRoleSummaryByDonor { DonorID = p, SubRolesCountedToward = donorRoles[p] }, gifts)).ToList();
        }

        /// <summary>
        /// Same profile grouping as the role version, with sub-roles deduplicated by SubRoleID,
        /// first occurrence kept.
        /// </summary>
        public static List<SubRoleSummaryByDonorProfile> RunForDonorProfiles(SubRoleSummary.Parameters Parameters, SubRolePriorities Priorities)
        {
            var credited = CreditSubRoles(Parameters, Priorities).Where(x => x.Value.Count > 0).ToList();
            return credited.GroupBy(x => x.Key.Donation.DonorProfileID).Select(g => Gift.FillProfile(new SubRoleSummaryByDonorProfile
            {
                DonorProfileID = g.Key,
                SubRolesCountedToward = g.SelectMany(x => x.Value).GroupBy(x => x.SubRoleID).Select(x => x.First()).ToList(),
                DonationsInDateRange = g.Select(x => x.Key.ForCounting()).ToList()
            })).ToList();
        }

        /// <summary>
        /// Same pairing as CreditRoles over sub-roles. Credited people in the map contribute their
        /// sub-roles, deduplicated by SubRoleID and put in priority order; donations that match no
        /// one keep an empty list.
        /// </summary>
        private static List<KeyValuePair<Gift, List<SubRole.Full>>> CreditSubRoles(SubRoleSummary.Parameters Parameters, SubRolePriorities Priorities)
        {
            var run = new TSelf();
            var donorRoles = SubRoleSummary.GetDonorSubRoles(Parameters, run.HighestOnly, Priorities, SubRoleSummary.GetAllSubRoles());
            var gifts = Gift.Load(Parameters.DonatedOnBeginDate.ToDateTimeNullable(), Parameters.DonatedOnEndDate.ToDateTimeNullable(), Parameters.FundID, Parameters.CampaignID, Parameters.AppealID, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            return gifts.Select(g => new KeyValuePair<Gift, List<SubRole.Full>>(g, Priorities.InOrder(g.CreditedTo(run.HardCreditOnly)
                .Where(donorRoles.ContainsKey).SelectMany(p => donorRoles[p]).GroupBy(r => r.SubRoleID).Select(r => r.First()).ToList()))).ToList();
        }
        #endregion
    }

    /// <summary>A donation in the filters, with its payments, matched amount and donor profile members.</summary>
    internal class Gift
    {
        /// <summary>
        /// The donation row as loaded; its ParentID is the hard-credit donor that CreditedTo
        /// returns.
        /// </summary>
        public tw_Donation Donation;
        /// <summary>
        /// Distinct ParentIDs joined to the donation's donor profile; empty when the profile has no
        /// joins.
        /// </summary>
        public List<Guid> ProfileMembers;
        /// <summary>
        /// Built once in Load; every summary row listing this donation refers to this same object.
        /// </summary>
        public CountedDonation Counted;

        /// <summary>
        /// With HardCreditOnly false, only profile members get credit. A donor who is not in their
        /// own profile gets none, and a profile with no members credits nobody.
        /// </summary>
        public IEnumerable<Guid> CreditedTo(bool HardCreditOnly)
        {
            return HardCreditOnly ? new List<Guid> { Donation.ParentID } : ProfileMembers;
        }

        /// <summary>
        /// Reduced copy of Counted for profile rows: payments keep only their amounts, and
        /// DonationID and DonorID are left out.
        /// </summary>
        public ForCounting ForCounting()
        {
            return new ForCounting
            {
                Amount = Counted.Amount,
                MatchedAmount = Counted.MatchedAmount,
                Type = Counted.Type,
                DonatedOn = Counted.DonatedOn,
                PaymentsAgainst = Counted.AppliedPayments.Select(x => new ForCounting.PaymentAgainst { Amount = x.Amount }).ToList()
            };
        }

        /// <summary>
        /// Applies the column filters in the database, then the date range in memory, because
        /// DonatedOn has to be converted with ToDateTimeNullable. It then loads profile joins,
        /// payments against the donations' invoices and matching gifts for the whole batch at once,
        /// and assembles one Gift per donation.
        /// </summary>
        public static List<Gift> Load(DateTime? begin, DateTime? end, Guid? FundID, Guid? CampaignID, Guid? AppealID, string InKindChoice, string AnonymousDonationChoice, decimal? MinimumAmount = null, decimal? MaximumAmount = null, Guid? DonorProfileID = null)
        {
            // DateTime.MinValue counts as no bound, the same as null.
            if (begin == DateTime.MinValue) begin = null;
            if (end == DateTime.MinValue) end = null;
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var q = ctx.tw_Donations.AsQueryable();
                if (DonorProfileID.HasValue) q = q.Where(x => x.DonorProfileID == DonorProfileID.Value);
                if (FundID.HasValue) q = q.Where(x => x.FundID == FundID);
                if (CampaignID.HasValue) q = q.Where(x => x.DonationCampaignID == CampaignID);
                if (AppealID.HasValue) q = q.Where(x => x.DonationAppealID == AppealID);
                // Any choice other than "Exclude" or "Only", null included, leaves in-kind and
                // anonymous donations unfiltered.
                if (InKindChoice == "Exclude") q = q.Where(x => !x.InKind);
                if (InKindChoice == "Only") q = q.Where(x => x.InKind);
                if (AnonymousDonationChoice == "Exclude") q = q.Where(x => !x.Anonymous);
                if (AnonymousDonationChoice == "Only") q = q.Where(x => x.Anonymous);
                if (MinimumAmount.HasValue) q = q.Where(x => x.Amount >= MinimumAmount.Value);
                if (MaximumAmount.HasValue) q = q.Where(x => x.Amount <= MaximumAmount.Value);
                // Both bounds are inclusive. Once either bound is set, a donation whose DonatedOn
                // converts to no date is excluded.
                var donations = q.ToList().Where(x =>
                {
                    var on = x.DonatedOn.ToDateTimeNullable();
                    return (!begin.HasValue || (on.HasValue && on.Value >= begin.Value)) && (!end.HasValue || (on.HasValue && on.Value <= end.Value));
                }).ToList();

                var profileIDs = donations.Select(x => x.DonorProfileID).Distinct().ToList();
                var members = ctx.tw_DonorProfileJoins.Where(x => profileIDs.Contains(x.DonorProfileID)).ToList();
                // Donations without an invoice get no applied payments.
                var invoiceIDs = donations.Where(x => x.InvoiceID.HasValue).Select(x => x.InvoiceID.Value).Distinct().ToList();
                var applied = (from a in ctx.tw_PaymentAppliedToInvoices
                               join p in ctx.tw_Payments on a.PaymentID equals p.PaymentID
                               where invoiceIDs.Contains(a.InvoiceID)
                               select new { a.InvoiceID, a.Amount, p.PaymentDate, p.PaymentType }).ToList();
                var donationIDs = donations.Select(x => (Guid?)x.DonationID).ToList();
                // Matching gifts are the donations whose MatchingGiftDonationID names a loaded
                // donation. They are fetched without the fund, campaign, appeal, date or other
                // filters.
                var matches = ctx.tw_Donations.Where(x => donationIDs.Contains(x.MatchingGiftDonationID)).ToList();

                // MatchedAmount sums the gifts matching this donation and is 0 when there are
                // none: gifts of 50 and 25 matching a 100 donation give 75, while Amount stays
                // 100. Applied payments take their date and type from the joined payment row.
                return donations.Select(d => new Gift
                {
                    Donation = d,
                    ProfileMembers = members.Where(m => m.DonorProfileID == d.DonorProfileID).Select(m => m.ParentID).Distinct().ToList(),
                    Counted = new CountedDonation
                    {
                        DonationID = d.DonationID,
                        DonorID = d.ParentID,
                        Amount = d.Amount,
                        MatchedAmount = matches.Where(m => m.MatchingGiftDonationID == d.DonationID).Sum(m => m.Amount),
                        Type = d.DonationType,
                        DonatedOn = d.DonatedOn,
                        AppliedPayments = applied.Where(a => d.InvoiceID.HasValue && a.InvoiceID == d.InvoiceID.Value)
                            .Select(a => new AppliedPayment { Date = a.PaymentDate, Amount = a.Amount, Type = a.PaymentType }).ToList()
                    }
                }).ToList();
            }
        }

        /// <summary>The donation's own fields and its donor's names.</summary>
        public T Fill<T>(T row, bool LoadAdditionalData) where T : DonationDetails
        {
            // Copies the donation's own fields; DonorID and ParentID both receive the hard-credit
            // donor.
            var d = Donation;
            row.DonationID = d.DonationID;
            row.DonorID = d.ParentID;
            row.ParentID = d.ParentID;
            row.ParentSystemClassID = d.ParentSystemClassID;
            row.DonorProfileID = d.DonorProfileID;
            row.Amount = d.Amount;
            row.DonationType = d.DonationType;
            row.DonatedOn = d.DonatedOn;
            row.GivingName = d.GivingName;
            row.InHonorOf = d.InHonorOf;
            row.InMemoryOf = d.InMemoryOf;
            row.PersonalizedNote = d.PersonalizedNote;
            row.InKindDescription = d.InKindDescription;
            row.InKindFairMarketValue = d.InKindFairMarketValue;
            row.InKindPerceivedValue = d.InKindPerceivedValue;
            row.NameOnCard = d.CreditCardNameOnCard;
            row.LastFourOnCard = d.CreditCardLastFour;
            row.ECheckAccountType = d.eCheckTypeOfAccount;
            row.ECheckNameOnAccount = d.eCheckNameOnAccount;
            row.AppliedPayments = Counted.AppliedPayments;
            // Payment dates are stored as text, so they are converted for ordering. OrderBy puts
            // undated payments first, so the latest dated one is taken. With no payments, the
            // last-payment fields keep their defaults.
            var last = Counted.AppliedPayments.OrderBy(x => x.Date.ToDateTimeNullable()).LastOrDefault();
            if (last != null)
            {
                row.LastPaymentAmount = last.Amount;
                row.LastPaymentDate = last.Date;
                row.LastPaymentType = last.Type;
            }
            // Each call opens its own context and runs several lookups, so the queries grow with
            // the number of donation rows.
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var person = ctx.tw_Persons.FirstOrDefault(x => x.PersonID == d.ParentID);
                if (person != null)
                {
                    row.DonorFirstname = row.ParentFirstname = person.Firstname;
                    row.DonorLastname = row.ParentLastname = person.Lastname;
                    row.DonorCompany = person.Company;
                }
                else
                {
                    // When ParentID is not a person, it is looked up as a company and its title
                    // goes into DonorCompany, leaving the name fields empty.
                    row.DonorCompany = ctx.tw_Companies.Where(x => x.CompanyID == d.ParentID).Select(x => x.Title).FirstOrDefault();
                }
                var profile = ctx.tw_DonorProfiles.FirstOrDefault(x => x.DonorProfileID == d.DonorProfileID);
                // A non-empty override wins over the calculated giving name; profile names and
                // greetings use the same rule elsewhere in Gift.
                if (profile != null) row.DonorProfileGivingName = string.IsNullOrEmpty(profile.GivingNameOverride) ? profile.CalculatedGivingName : profile.GivingNameOverride;
            }
            return row;
        }

        /// <summary>A donor's names and the donor profiles they gave through.</summary>
        public static T FillDonor<T>(T row, List<Gift> Gifts) where T : DonorDetails
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Only people are looked up here, so a company donor keeps empty name fields.
                var person = ctx.tw_Persons.FirstOrDefault(x => x.PersonID == row.DonorID);
                if (person != null)
                {
                    row.Firstname = person.Firstname;
                    row.Lastname = person.Lastname;
                    row.Company = person.Company;
                }
                // Profiles come from loaded gifts where the donor is a member or the hard-credit
                // donor, including gifts that counted toward no role.
                var profileIDs = Gifts.Where(g => g.ProfileMembers.Contains(row.DonorID) || g.Donation.ParentID == row.DonorID).Select(g => g.Donation.DonorProfileID).Distinct().ToList();
                row.DonorProfiles = ctx.tw_DonorProfiles.Where(x => profileIDs.Contains(x.DonorProfileID)).ToList()
                    .Select(x => string.IsNullOrEmpty(x.GivingNameOverride) ? x.CalculatedGivingName : x.GivingNameOverride).ToList();
            }
            return row;
        }

        /// <summary>A donor profile's names, members and lifetime donations.</summary>
        public static T FillProfile<T>(T row) where T : DonorProfileDetails
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var profile = ctx.tw_DonorProfiles.FirstOrDefault(x => x.DonorProfileID == row.DonorProfileID);
                if (profile != null)
                {
                    row.DonorProfileGivingName = string.IsNullOrEmpty(profile.GivingNameOverride) ? profile.CalculatedGivingName : profile.GivingNameOverride;
                    row.DonorProfileGreeting = string.IsNullOrEmpty(profile.GreetingOverride) ? profile.CalculatedGreeting : profile.GreetingOverride;
                }
                // Members are listed only when the joined ID is a person; other joined IDs are
                // skipped.
                var memberIDs = ctx.tw_DonorProfileJoins.Where(x => x.DonorProfileID == row.DonorProfileID).Select(x => x.ParentID).ToList();
                row.Members = ctx.tw_Persons.Where(x => memberIDs.Contains(x.PersonID)).ToList()
                    .Select(x => new ProfileMember { Firstname = x.Firstname, Lastname = x.Lastname, Company = x.Company }).ToList();
            }
            // Lifetime donations are reloaded with only the profile filter: no date range, fund,
            // campaign, appeal, in-kind or anonymous limit. This is a separate full load for each
            // profile row.
            row.DonationsLifetime = Load(null, null, null, null, null, null, null, null, null, row.DonorProfileID).Select(g => g.ForCounting()).ToList();
            return row;
        }
    }
}

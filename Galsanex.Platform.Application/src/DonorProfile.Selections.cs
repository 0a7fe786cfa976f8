/*
 * Builds named LINQ expressions that derive extra values for each tw_DonorProfile row: fiscal-year
 * giving totals, effective name and greeting, effective contact IDs with display text, and a
 * do-not-solicit count. The method first turns a client fiscal-year setting into boundary strings,
 * and the giving expressions compare date fields against those strings. Every expression captures
 * the supplied DataContext to reach related tables. Contact selections use an override on the
 * profile when one is set and otherwise fall back to the default contact of the profile's default
 * join rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, Data.tw_DonorProfile>, IEmailable, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<DonorProfile, Data.tw_DonorProfile, DonorProfile.Full, Guid, DonorProfile.App>
        {
            /// <summary>
            /// Returns expression trees rather than delegates, so callers can compose them into
            /// queries over tw_DonorProfile by name.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_DonorProfile, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                // The boundary strings below are computed once here and captured by the lambdas,
                // so a returned dictionary keeps the fiscal years of the moment it was built.
                string startstring = ClientSettings.FiscalYearStart.GetValue();
                // With no setting, today's month and day become the fiscal-year start; a value
                // Convert.ToDateTime cannot parse throws FormatException.
                var tempDate = String.IsNullOrEmpty(startstring) ? DateTime.Now : Convert.ToDateTime(startstring);
                var start = new DateTime(DateTime.Now.Year, tempDate.Month, tempDate.Day);
                // Keeps the start on or before now; for a start of month 7 day 1 when today is in
                // month 3, the current-year candidate lies ahead and is moved back one year.
                if (start > DateTime.Now) start = start.AddYears(-1);
                // Totals compare DonatedOn and PaymentDueDate with string CompareTo, so they hold
                // only if those strings and this format sort in date order.
                var start_string = start.ToProperString();
                // Inclusive end: the day before the next fiscal year begins.
                var enddate = start.AddYears(1).AddDays(-1).ToProperString();
                var lastyear_start = start.AddYears(-1).ToProperString();
                var lastyear_end = start.AddDays(-1).ToProperString();
                // Covers the three fiscal years before last year: from four years before start
                // through the day before last year's start.
                var previousthree_start = start.AddYears(-4).ToProperString();
                var previousthree_end = start.AddYears(-1).AddDays(-1).ToProperString();
                var dict = new Dictionary<string, Expression<Func<tw_DonorProfile, object>>>();
                // Adds two parts: donations whose invoice has no payment schedules, counted by
                // DonatedOn, plus AmountDue of schedules on the donor's donation invoices, counted
                // by due date; each Sum is nullable and an empty set becomes 0.
                dict.Add("DonatedYearToDate", (tw_DonorProfile dp) => (
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Where(d => d.tw_Invoice.tw_PaymentSchedules.Count == 0).Where(d => d.DonatedOn.CompareTo(start_string) >= 0 && d.DonatedOn.CompareTo(enddate) <= 0).Select(d => (decimal?)d.Amount).Sum() ?? 0m) +
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Join(Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(start_string) >= 0 && ps.PaymentDueDate.CompareTo(enddate) <= 0), d => d.InvoiceID, ps => ps.InvoiceID, (d1, ps1) => ps1.AmountDue).Sum(x => (decimal?)x) ?? 0m)
                    )
                );
                // Same two-part total as DonatedYearToDate, bounded by the previous fiscal year.
                dict.Add("DonatedLastYear", (tw_DonorProfile dp) => (
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Where(d => d.tw_Invoice.tw_PaymentSchedules.Count == 0).Where(d => d.DonatedOn.CompareTo(lastyear_start) >= 0 && d.DonatedOn.CompareTo(lastyear_end) <= 0).Select(d => (decimal?)d.Amount).Sum() ?? 0m) +
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Join(Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(lastyear_start) >= 0 && ps.PaymentDueDate.CompareTo(lastyear_end) <= 0), d => d.InvoiceID, ps => ps.InvoiceID, (d1, ps1) => ps1.AmountDue).Sum(x => (decimal?)x) ?? 0m)
                    )
                );
                // Same two-part total, bounded by the three-year window computed above.
                dict.Add("DonatedPreviousThreeYears", (tw_DonorProfile dp) => (
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Where(d => d.tw_Invoice.tw_PaymentSchedules.Count == 0).Where(d => d.DonatedOn.CompareTo(previousthree_start) >= 0 && d.DonatedOn.CompareTo(previousthree_end) <= 0).Select(d => (decimal?)d.Amount).Sum() ?? 0m) +
                    (Context.GetTable<tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID).Join(Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.PaymentDueDate.CompareTo(previousthree_start) >= 0 && ps.PaymentDueDate.CompareTo(previousthree_end) <= 0), d => d.InvoiceID, ps => ps.InvoiceID, (d1, ps1) => ps1.AmountDue).Sum(x => (decimal?)x) ?? 0m)
                    )
                );
                // A null or empty override falls back to the calculated name.
                dict.Add("ActualGivingName", (tw_DonorProfile dp) => (dp.GivingNameOverride != null && dp.GivingNameOverride != "" ? dp.GivingNameOverride : dp.CalculatedGivingName));
                // Identical to ActualGivingName under a second key.
                dict.Add("DonorProfileTitle", (tw_DonorProfile dp) => (dp.GivingNameOverride != null && dp.GivingNameOverride != "" ? dp.GivingNameOverride : dp.CalculatedGivingName));
                dict.Add("ActualGreeting", (tw_DonorProfile dp) => (dp.GreetingOverride != null && dp.GreetingOverride != "" ? dp.GreetingOverride : dp.CalculatedGreeting));
                // Fallback: take ParentIDs of this profile's default join rows, then the first
                // default address join among those parents.
                dict.Add("ActualAddressID", (tw_DonorProfile dp) => (dp.OverrideAddressID ?? (
                    Context.GetTable<tw_AddressJoin>().Where(aj => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(aj.ParentID)).Where(aj => aj.Default).Select(aj => aj.AddressID).FirstOrDefault()
                )));
                // Same override-then-default lookup as addresses, through phone number joins.
                dict.Add("ActualPhoneNumberID", (tw_DonorProfile dp) => (dp.OverridePhoneNumberID ?? (
                    Context.GetTable<tw_PhoneNumberJoin>().Where(pj => pj.Default).Where(pj => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(pj.ParentID)).Select(pj => pj.PhoneNumberID).FirstOrDefault()
                )));
                // Email rows carry their own ParentID and Default flag, so no separate join table
                // is read.
                dict.Add("ActualEmailAddressID", (tw_DonorProfile dp) => (dp.OverrideEmailAddressID ?? (
                    Context.GetTable<tw_EmailAddress>().Where(e => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(e.ParentID)).Where(e => e.Default).Select(e => e.EmailAddressID).FirstOrDefault()
                )));
                // Produces "Address1 Address2, City, Region PostalCode (First Last)", dropping an
                // empty Address2, blanking null city, region and postal code, and preferring
                // salutation overrides.
                dict.Add("ActualAddressTitle", (tw_DonorProfile dp) => (
                    dp.OverrideAddressID != null ? (
                        Context.GetTable<tw_Address>().Where(a => a.AddressID == dp.OverrideAddressID).Select(a => a.Address1 + (a.Address2 == null || a.Address2 == "" ? "" : " " + a.Address2) + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "") + " (" + (a.SalutationFirstnameOverride ?? a.SalutationFirstname) + " " + (a.SalutationLastnameOverride ?? a.SalutationLastname) + ")")
                    ).FirstOrDefault() : (
                        Context.GetTable<tw_AddressJoin>().Where(aj => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(aj.ParentID)).Where(aj => aj.Default).Select(aj => aj.tw_Address).Select(a => a.Address1 + (a.Address2 == null || a.Address2 == "" ? "" : " " + a.Address2) + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "") + " (" + (a.SalutationFirstnameOverride ?? a.SalutationFirstname) + " " + (a.SalutationLastnameOverride ?? a.SalutationLastname) + ")")
                    ).FirstOrDefault()
                ));
                // Override number when OverridePhoneNumberID is set, otherwise the default phone
                // of a default-joined parent.
                dict.Add("ActualPhoneNumberTitle", (tw_DonorProfile dp) => (
                    dp.OverridePhoneNumberID != null ? (
                        Context.GetTable<tw_PhoneNumber>().Where(ph => ph.PhoneNumberID == dp.OverridePhoneNumberID).Select(ph => ph.Number)
                    ).FirstOrDefault() : (
                        Context.GetTable<tw_PhoneNumberJoin>().Where(pj => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(pj.ParentID)).Where(pj => pj.Default).Select(pj => pj.tw_PhoneNumber.Number)
                    ).FirstOrDefault()
                ));
                // Mirrors ActualEmailAddressID but returns the Email text.
                dict.Add("ActualEmailAddressTitle", (tw_DonorProfile dp) => (
                    dp.OverrideEmailAddressID != null ? (
                        Context.GetTable<tw_EmailAddress>().Where(e => e.EmailAddressID == dp.OverrideEmailAddressID).Select(e => e.Email)
                    ).FirstOrDefault() : (
                        Context.GetTable<tw_EmailAddress>().Where(e => Context.GetTable<tw_DonorProfileJoin>().Where(j => j.DonorProfileID == dp.DonorProfileID).Where(j => j.Default).Select(j => j.ParentID).Contains(e.ParentID)).Where(e => e.Default).Select(e => e.Email)
                    ).FirstOrDefault()
                ));
                // Each join row's ParentID is matched against both people and companies, and
                // members flagged DoNotSolicit in either table are summed.
                dict.Add("CountMembersDoNotSolicit", (tw_DonorProfile x) => (
                    x.tw_DonorProfileJoins.Join(Context.GetTable<tw_Person>(), a => a.ParentID, a => a.PersonID, (a, b) => b).Count(p => p.DoNotSolicit) +
                    x.tw_DonorProfileJoins.Join(Context.GetTable<tw_Company>(), a => a.ParentID, a => a.CompanyID, (a, b) => b).Count(p => p.DoNotSolicit)
                ));
                // Each call builds a new dictionary, so callers get fresh boundaries by calling
                // again.
                return dict;
            }
        }

    }
}

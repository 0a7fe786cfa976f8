/*
 * Turns pledge schedule settings into dated Occurrence records and into a readable HTML
 * description of the schedule, and runs a paged donation search. Periodic schedules step forward
 * from the start date by a fixed interval. The number of steps comes from
 * CalculatePledgeTotalOccurrenceCount. Days-of-month schedules instead walk month by month over a
 * date window and emit one occurrence per listed day. Occurrences get ParentID and
 * ParentSystemClassID only when both are supplied.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, Data.tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Donation.Full, System.Guid, Donation.App>
        {
            /// <summary>
            /// Builds one Occurrence per period, starting at StartOn itself, because the date is
            /// advanced only after each item is created.
            /// </summary>
            public static List<Occurrence> GeneratePledgeOccurrences(string EveryInterval, int EveryCount, string ForInterval, int ForCount, DateTime StartOn, Guid? ParentID = null, int? ParentSystemClassID = null)
            {
                var ret = new List<Occurrence>();

                // The start is normalized before its day is captured, so the captured day and the
                // first occurrence both come from the normalized value.
                StartOn = StartOn.MakeStartDate();

                // The requested day of month is kept so later month steps can return to it after a
                // short month has pulled the date back.
                var originalDaySelection = StartOn.Day;

                // The loop below runs exactly this many times. An unknown EveryInterval only
                // throws if the count is above zero.
                var occurrenceCount = CalculatePledgeTotalOccurrenceCount(StartOn, "Periodic", EveryInterval, EveryCount, ForInterval, ForCount, null);

                var currentStart = StartOn;

                for (var i = 0; i < occurrenceCount; i++)
                {
                    var item = Occurrence.App.New();
                    item.BeginDateTime = currentStart.MakeStartDate();
                    item.EndDateTime = currentStart.MakeEndDate();
                    if (ParentID.HasValue && ParentSystemClassID.HasValue)
                    {
                        item.ParentID = ParentID.Value;
                        item.ParentSystemClassID = ParentSystemClassID.Value;
                    }
                    switch (EveryInterval)
                    {
                        case "DAY":
                            currentStart = currentStart.AddDays(EveryCount);
                            break;
                        case "WEEK":
                            currentStart = currentStart.AddDays(EveryCount * 7);
                            break;
                        case "MONTH":
                            currentStart = currentStart.AddMonths(EveryCount);
                            // Example of the month clamp: a start of Jan 31 with EveryCount 1 goes
                            // through AddMonths to Feb 28, and the clamp gives 28. The next step
                            // from Feb 28 lands on Mar 28, which differs from 31, so the date is
                            // reset to Mar 31.
                            if (currentStart.Day != originalDaySelection)
                            {
                                var daysInMonth = DateTime.DaysInMonth(currentStart.Year, currentStart.Month);
                                var dayOfMonth = (originalDaySelection < daysInMonth ? originalDaySelection : daysInMonth);
                                currentStart = new DateTime(currentStart.Year, currentStart.Month, dayOfMonth);
                            }
                            break;
                        case "YEAR":
                            currentStart = currentStart.AddYears(EveryCount);
                            break;
                        default:
                            throw new Exception("Unknown EveryInterval provided to GeneratePledgeOccurrences: " + EveryInterval);
                    }

                    ret.Add(item);
                }

                return ret;
            }

            /// <summary>
            /// Covers the window from StartOn to an end date set by ForInterval and ForCount. For
            /// each month it emits one occurrence per entry in DaysOfMonth that falls inside the
            /// window.
            /// </summary>
            public static List<Occurrence> GeneratePledgeOccurrencesForDaysOfMonth(List<int> DaysOfMonth, string ForInterval, int ForCount, DateTime StartOn, Guid? ParentID = null, int? ParentSystemClassID = null)
            {
                // A null or empty day list is rejected before any dates are computed.
                if (DaysOfMonth == null || DaysOfMonth.Count == 0)
                    throw new Exception("Please provide the Days of the Month to GeneratePledgeOccurrencesForDaysOfMonth");

                var ret = new List<Occurrence>();

                StartOn = StartOn.MakeStartDate();
                var EndOn = StartOn.MakeEndDate();

                var originalDaySelection = StartOn.Day;


                // This sets the window end; an unrecognized ForInterval throws here.
                switch (ForInterval)
                {
                    case "DAY":
                        EndOn = StartOn.AddDays(ForCount);
                        break;
                    case "WEEK":
                        EndOn = StartOn.AddDays(ForCount * 7);
                        break;
                    case "MONTH":
                        EndOn = StartOn.AddMonths(ForCount);
                        break;
                    case "YEAR":
                        EndOn = StartOn.AddYears(ForCount);
                        break;
                    default:
                        throw new Exception("Unknown ForInterval provided to GeneratePledgeOccurrences: " + ForInterval);
                }

                var ts = StartOn;
                ts = ts.MakeStartDate();

                // When the start day is a listed day but the computed end day is not, the end is
                // moved back one day and passed through MakeEndDate. This narrows the exclusive
                // window end check below.
                if (DaysOfMonth.Contains(StartOn.Day) && !DaysOfMonth.Contains(EndOn.Day))
                    EndOn = EndOn.AddDays(-1).MakeEndDate();

                // ts steps one month per pass, so every listed day is tried in every month the
                // window touches.
                while (ts <= EndOn)
                {
                    foreach (var dayOfMonth in DaysOfMonth)
                    {
                        var day = dayOfMonth;
                        var daysInMonth = DateTime.DaysInMonth(ts.Year, ts.Month);
                        // A listed day past the month's length is clamped to the last day, so 31
                        // becomes 28 or 29 in February.
                        if (day > daysInMonth)
                            day = daysInMonth;
                        var date = new DateTime(ts.Year, ts.Month, day);
                        // The window is inclusive at StartOn and exclusive at EndOn, so dates
                        // before the start in the first month are skipped.
                        if (date >= StartOn && date < EndOn)
                        {
                            var item = Occurrence.App.New();
                            item.BeginDateTime = date.MakeStartDate();
                            item.EndDateTime = date.MakeEndDate();
                            if (ParentID.HasValue && ParentSystemClassID.HasValue)
                            {
                                item.ParentID = ParentID.Value;
                                item.ParentSystemClassID = ParentSystemClassID.Value;
                            }
                            ret.Add(item);
                        }
                    }

                    ts = ts.AddMonths(1);
                    // This is the same clamp the periodic generator uses, so ts keeps returning to
                    // the original start day after short months.
                    if (ts.Day != originalDaySelection)
                    {
                        var daysInMonth = DateTime.DaysInMonth(ts.Year, ts.Month);
                        var dayOfMonth = (originalDaySelection < daysInMonth ? originalDaySelection : daysInMonth);
                        ts = new DateTime(ts.Year, ts.Month, dayOfMonth);
                    }

                }

                return ret;
            }

            /// <summary>
            /// Convenience overload that always includes the "Payments began/will begin" lead-in.
            /// </summary>
            public static string GetPledgeDescription(DateTime StartOn, string PledgeScheduleType, string EveryInterval, int EveryCount, string ForInterval, int ForCount, string DaysOfMonth)
            {
                return GetPledgeDescription(StartOn, PledgeScheduleType, EveryInterval, EveryCount, ForInterval, ForCount, DaysOfMonth, false);
            }

            public static string GetPledgeDescription(DateTime StartOn, string PledgeScheduleType, string EveryInterval, int EveryCount, string ForInterval, int ForCount, string DaysOfMonth, bool ScheduleOnly)
            {
                // The client's current date decides the tense of the lead-in. A StartOn still in
                // the future reads "will begin", and anything else reads "began".
                var plannedDate = ClientSettings.ClientSettingsHelper.ClientNow().MakeStartDate();

                var description = (ScheduleOnly ? "" : string.Format("Payments {1} on {0:d}<br/>Installments are due ", StartOn, plannedDate < StartOn ? "will begin" : "began"));

                // With every schedule field empty there is no schedule to describe. The lead-in is
                // still shown, with a note pointing to the payment schedule, unless only the
                // schedule was asked for.
                if (string.IsNullOrEmpty(EveryInterval) &&
                    EveryCount == 0 &&
                    string.IsNullOrEmpty(ForInterval) &&
                    ForCount == 0 &&
                    string.IsNullOrEmpty(DaysOfMonth))
                {
                    if (ScheduleOnly)
                        return "";

                    try
                    {
                        // Keeps the text before the first "<br/>" and appends the note. Any
                        // failure there yields an empty string instead of an exception.
                        return description.SubstringForgiving(0, description.IndexOf("<br/>")) + "<br/><small>(this is an older pledge, please see Payment Schedule below for schedule info)</small>";
                    }
                    catch
                    {
                        return "";
                    }
                }

                if (PledgeScheduleType == "Periodic")
                {
                    if (EveryInterval == "WEEK")
                    {
                        // EveryCount 1 gives "Weekly on Monday" and EveryCount 2 gives "Every 2
                        // Weeks on Monday", using StartOn's weekday name.
                        description += string.Format("{0}Week{1} on {2}", EveryCount == 1 ? "" : string.Format("Every {0} ", EveryCount), EveryCount == 1 ? "ly" : "s", Enum.GetName(typeof(DayOfWeek), StartOn.DayOfWeek));
                    }
                    else if (EveryInterval == "MONTH")
                    {
                        // EveryCount 1 yields "Monthly on the …" and EveryCount 3 yields "every 3
                        // Months on the …", with the day text coming from GetDayth.
                        var countInEnglish = EveryCount == 1 ? "" : "every " + EveryCount.ToString() + " ";
                        var suffixSentence = EveryCount == 1 ? "ly" : "s";
                        var dayth = Common.Lib.DateTimeHelper.GetDayth(StartOn.Day);
                        description += string.Format("{0}Month{1} on the {2}", countInEnglish, suffixSentence, dayth);
                    }
                    else if (EveryInterval == "YEAR")
                    {
                        var countInEnglish = EveryCount == 1 ? "" : "every " + EveryCount.ToString() + " ";
                        var suffixSentence = EveryCount == 1 ? "ly" : "s";
                        description += string.Format("{0}Year{1} on {2:m}", countInEnglish, suffixSentence, StartOn);
                    }
                }
                else if (PledgeScheduleType == "DaysOfMonth")
                {
                    string _msg = "";
                    // The parse message is discarded; if parsing returns null, no day text is
                    // appended.
                    var days = PaymentSubscription.App.ParseDaysOfMonthInput(out _msg, DaysOfMonth);
                    if (days != null)
                    {
                        var daysText = "";
                        var c = 0;
                        foreach (var day in days.OrderBy(x => x))
                        {
                            var dayth = Common.Lib.DateTimeHelper.GetDayth(day);
                            // Sorted days are joined with commas, except before the last, which
                            // gets " and ". For three days, c=0 adds ", ", c=1 (Length-2) adds "
                            // and ", and c=2 adds nothing.
                            daysText += string.Format("{0}{1}", dayth, (c == days.Length - 2 ? " and " : c < days.Length - 2 ? ", " : ""));
                            c++;
                        }
                        description += string.Format("Monthly on the {0}", daysText);
                    }
                }

                var forSuffix = ForInterval == "WEEK" ? "week" : ForInterval == "MONTH" ? "month" : ForInterval == "YEAR" ? "year" : null;


                // The duration is appended for periodic schedules, or for day lists that have a
                // nonzero ForCount. ForCount 3 with MONTH appends " for 3 months", and a count of
                // 1 stays singular.
                if (string.IsNullOrEmpty(DaysOfMonth) || ForCount != 0)
                {
                    description = string.Format("{0} for {1} {2}{3}", description, ForCount, forSuffix, ForCount > 1 ? "s" : "");
                }
                return description;
            }

            /// <summary>
            /// Builds the filtered query with BuildQuery and applies the modifier's paging within
            /// one data context. It then decorates anonymous donations in place before returning
            /// the page.
            /// </summary>
            public static Common.Lib.PagedResult<Full> SearchFull(Common.Lib.QueryModifier modifier, string DonationFilterType, string GiftMatchingFilter, string AnonymousFilter)
            {
                using (var dc = Donation.NewDataContext)
                {
                    var q = BuildQuery(dc, modifier, DonationFilterType, GiftMatchingFilter, AnonymousFilter);

                    var result = q.Apply(dc, modifier);

                    foreach (var item in result)
                    {
                        // Only anonymous items have an icon image tag prepended to ParentTitle;
                        // all other titles are left as returned.
                        if (item.Anonymous)
                        {
                            item.ParentTitle = string.Format("<img title=\"Anonymous Donation\" src=\"https://s3.amazonaws.com/JalmeVo/Assets/Images/mask.png\" style=\"width:28px;\" /> {0}", item.ParentTitle);
                        }
                    }

                    return result;
                }
            }

        }
    }
}

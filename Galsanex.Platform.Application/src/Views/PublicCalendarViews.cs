/*
 * Defines calendar views: two public all-events calendars and two calendars of pledge payments
 * due, grouped by donation campaign. AllEventsEditableCalendarView chooses the calendar and event
 * sources and opens events in EventView with "EDIT". AllEventsNotEditableCalendarView inherits
 * those sources but rewrites every returned item to open in PublicEventCalendarView with "DETAIL".
 * The two pledge calendars share one flow. Their calendars method lists active campaigns plus a
 * "No Campaign Set" entry. Their items method turns the selected calendar IDs and the query's date
 * range into CalendarItem entries that open the donation in DonationAdminEditView. They differ in
 * which argument slots of the pledge query receive the campaign IDs and the no-campaign flag, and
 * in their titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class AllEventsNotEditableCalendarView : AllEventsEditableCalendarView
    {
        /// <summary>
        /// The empty setter discards any assigned value, so this property always yields
        /// PublicEventCalendarView; EventEditStateCommand below is fixed to "DETAIL" the same way.
        /// </summary>
        public override Type EventEditViewName
        {
            get
            {
                return typeof(PublicEventCalendarView);
            }
            set
            {
            }
        }

        public override string EventEditStateCommand
        {
            get
            {
                return "DETAIL";
            }
            set
            {
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "All Events Calendar";
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                // Captures the inherited configuration, which AllEventsEditableCalendarView sets
                // to invoke CalendarUIHelper.GetAllEventsWithEditForAdmin, so the wrapper below
                // runs it first.
                var method = base.ItemsMethodConfiguration;

                return MethodConfiguration.LambdaMethod(p =>
                {
                    // The wrapped result is cast with as, and every item is then redirected to
                    // PublicEventCalendarView in the "DETAIL" state. The events come from the same
                    // source as the editable calendar but open differently.
                    List<CalendarItem> res = (method.Invoke(p) as List<CalendarItem>);

                    foreach(var e in res)
                    {
                        e.ViewName = typeof(PublicEventCalendarView);
                        e.StateCommand = "DETAIL";
                    }

                    return res;
                });
            }
        }
    }

    [PublicView]
    public class AllEventsEditableCalendarView : PublicEventCalendarView
    {
        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // Both sources are named by type and method name: calendars from
                // Calendar.App.GetActiveWithoutRegardToPermissions and events from
                // CalendarUIHelper.GetAllEventsWithEditForAdmin.
                return MethodConfiguration.MethodInvoke(typeof(Calendar.App), nameof(Application.Calendar.App.GetActiveWithoutRegardToPermissions));
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(CalendarUIHelper), nameof(CalendarUIHelper.GetAllEventsWithEditForAdmin));
            }
        }

        public override Type EventEditViewName
        {
            get
            {
                return typeof(EventView);
            }
            set
            {
            }
        }

        public override string EventEditStateCommand
        {
            get
            {
                return "EDIT";
            }
            set
            {
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Editable All Events Calendar";
            }
        }
    }



    /// <summary>
    /// Shows pledge payments due, with one calendar entry per active donation campaign. It mirrors
    /// PledgePaidPaymentDueCalendar except for the arguments of its pledge query and its title.
    /// </summary>
    public class PledgeUnpaidPaymentDueCalendar : CalendarViewBase
    {
        public override LayoutConfiguration Calendar
        {
            get
            {
                var lc = base.Calendar;
                // Sets TopToolbar to null on the layout obtained from base.Calendar and returns
                // that same layout.
                lc.TopToolbar = null;
                return lc;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration => 
            MethodConfiguration.LambdaMethod(p => 
            {
                var campaigns = DonationCampaign.App.Search();                
                // The seed is the current millisecond plus the current second, so it falls between
                // 0 and 1058; for example, 300 ms and 5 s give 305. Colours therefore usually
                // change between loads and are not tied to a campaign.
                var rand = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);              
                var res = campaigns.Where(c => c.Active).OrderBy(x => x.Title).Select(c => new CalendarUI
                {
                    CalendarID = c.DonationCampaignID.ToString(),
                    Color = Common.Lib.Charts.ChartColors.GenerateRandomRGBColor(rand),
                    Title = c.Title
                }).ToList();
                // The "No Campaign Set" entry goes first with the ID string "null". The items
                // method reads that string as the request for payments without a campaign, and
                // such payments get it as their CalendarID, so they land in this entry.
                res.InsertAt(0, new CalendarUI { CalendarID = "null", Color = Common.Lib.Charts.ChartColors.GenerateRandomRGBColor(rand), Title = "No Campaign Set" });

                return res;
            });

        public override MethodConfiguration ItemsMethodConfiguration => 
            MethodConfiguration.LambdaMethod(p =>
            {
                // "Calendars" carries the selected calendar IDs. With none selected, the method
                // returns null instead of an empty list.
                var lso = p.GetValueOr<object[]>("Calendars", null);
                if (lso == null || lso.Length == 0)
                    return null;

                var userIncluded = false;

                var campaignsIDs = new List<Guid>();

                foreach (var eguid in lso)
                {
                    var egs = Convert.ToString(eguid);
                    // The "null" ID only sets the no-campaign flag. Every other entry must be a
                    // valid Guid string, or the Guid constructor throws a FormatException.
                    if (egs == "null")
                    {
                        userIncluded = true;
                        continue;
                    }

                    var guid = new Guid(egs);
                    campaignsIDs.Add(guid);
                }

                var qm = p.GetQueryModifiers();
                // A missing start or end in the query modifiers falls back to one month before or
                // after the current time, giving a two-month window centred on now when both are
                // missing.
                var from = qm.StartDate ?? DateTime.Now.AddMonths(-1);
                var to = qm.EndDate ?? DateTime.Now.AddMonths(1);

                // Here the campaign IDs take the second argument and the no-campaign flag the
                // sixth. PledgePaidPaymentDueCalendar passes them in the first and fifth, which is
                // what separates the two calendars.
                var allPledges = DonationPayment.GetPledgePaymentsDueByCampaign(null,campaignsIDs, from, to, false, userIncluded, null);

                return allPledges.Select(x => 
                    {
                        // Formats the amount as currency with two decimals and the donation date
                        // as a short date, both using the current culture.
                        var s = $"Donated {x.DonationAmount:C2} on {x.DonatedOn:d}.";

                        // Each item gets a fresh Guid per call, so item IDs differ on every load.
                        // Start and end are the same payment date normalized from the client time
                        // zone, and opening the item passes DonationID to DonationAdminEditView in
                        // the "MAIN" state.
                        var ci = new CalendarItem
                        {
                            ID = Guid.NewGuid().ToString(),
                            CalendarID = (!x.DonationCampaignID.HasValue ? "null" : x.DonationCampaignID.ToString()),
                            StartDate = ClientSettingsHelper.NormalizeFromClientTimezone(Convert.ToDateTime(x.PaymentDate)),
                            EndDate = ClientSettingsHelper.NormalizeFromClientTimezone(Convert.ToDateTime(x.PaymentDate)),
                            Title = x.DonorTitle,
                            Description = s,
                            ViewName = typeof(DonationAdminEditView),
                            StateCommand = "MAIN",
                            Parameters = new ParameterDictionary() { { "DonationID", x.DonationID } }
                        };

                        return ci;
                    }).ToList(); ;
            });

        /// <summary>
        /// A new list is built on each read, naming PaymentSchedule and Donation.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var res = new List<Type>();
                res.Add(typeof(PaymentSchedule));
                res.Add(typeof(Donation));

                return res;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Unpaid Pledge Payments Due Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Shares its layout, calendars method and item mapping with PledgeUnpaidPaymentDueCalendar;
    /// only the pledge query arguments and the title differ.
    /// </summary>
    public class PledgePaidPaymentDueCalendar : CalendarViewBase
    {
        public override LayoutConfiguration Calendar
        {
            get
            {
                var lc = base.Calendar;
                lc.TopToolbar = null;
                return lc;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration =>
            MethodConfiguration.LambdaMethod(p =>
            {
                var campaigns = DonationCampaign.App.Search();
                var rand = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);
                var res = campaigns.Where(c => c.Active).OrderBy(x => x.Title).Select(c => new CalendarUI
                {
                    CalendarID = c.DonationCampaignID.ToString(),
                    Color = Common.Lib.Charts.ChartColors.GenerateRandomRGBColor(rand),
                    Title = c.Title
                }).ToList();
                res.InsertAt(0, new CalendarUI { CalendarID = "null", Color = Common.Lib.Charts.ChartColors.GenerateRandomRGBColor(rand), Title = "No Campaign Set" });

                return res;
            });

        public override MethodConfiguration ItemsMethodConfiguration =>
            MethodConfiguration.LambdaMethod(p =>
            {
                var lso = p.GetValueOr<object[]>("Calendars", null);
                if (lso == null || lso.Length == 0)
                    return null;

                var userIncluded = false;

                var campaignsIDs = new List<Guid>();

                foreach (var eguid in lso)
                {
                    var egs = Convert.ToString(eguid);
                    if (egs == "null")
                    {
                        userIncluded = true;
                        continue;
                    }

                    var guid = new Guid(egs);
                    campaignsIDs.Add(guid);
                }

                var qm = p.GetQueryModifiers();
                var from = qm.StartDate ?? DateTime.Now.AddMonths(-1);
                var to = qm.EndDate ?? DateTime.Now.AddMonths(1);

                // The campaign IDs and the no-campaign flag take the first and fifth arguments
                // here, the mirror of the unpaid calendar's call.
                var allPledges = DonationPayment.GetPledgePaymentsDueByCampaign(campaignsIDs,null, from, to, userIncluded, false, null);

                return allPledges.Select(x =>
                {
                    var s = $"Donated {x.DonationAmount:C2} on {x.DonatedOn:d}.";

                    var ci = new CalendarItem
                    {
                        ID = Guid.NewGuid().ToString(),
                        CalendarID = (!x.DonationCampaignID.HasValue ? "null" : x.DonationCampaignID.ToString()),
                        StartDate = ClientSettingsHelper.NormalizeFromClientTimezone(Convert.ToDateTime(x.PaymentDate)),
                        EndDate = ClientSettingsHelper.NormalizeFromClientTimezone(Convert.ToDateTime(x.PaymentDate)),
                        Title = x.DonorTitle,
                        Description = s,
                        ViewName = typeof(DonationAdminEditView),
                        StateCommand = "MAIN",
                        Parameters = new ParameterDictionary() { { "DonationID", x.DonationID } }
                    };

                    return ci;
                }).ToList(); ;
            });

        public override List<Type> OperatingOnTypes
        {
            get
            {
                var res = new List<Type>();
                res.Add(typeof(PaymentSchedule));
                res.Add(typeof(Donation));

                return res;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Pledge Payments Paid Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get { return null; }
        }
    }
}

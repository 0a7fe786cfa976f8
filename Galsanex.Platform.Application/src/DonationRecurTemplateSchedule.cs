/*
 * Represents one dated entry in the schedule of a recurring gift template; its DonationID stays
 * null until a donation is recorded for that date. The nested App class finds entries by template
 * or donation, returns the next unpaid entry, and lists or counts unpaid offline entries. When it
 * lists them, it flags the oldest unpaid entry per template. ReconcileForRecur rebuilds a
 * template's schedule inside one transaction: it deletes unpaid entries, keeps paid ones, and
 * saves fresh dates that GenerateAll computes for seven years from the start date. ScheduleDate is
 * a string, and every date filter, ordering and duplicate check here works on its text, compared
 * against values built with ToProperString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;

//Framework includes
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;

//Customized base types within this library (looking for tw_Controller or tw_DataContext)
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application //cannot be changed
{
        /// <sourceTable>tw_DonationRecurTemplateSchedule</sourceTable>
        [DonationRecurTemplateSchedule.CascadingDelete]
        public partial class DonationRecurTemplateSchedule
        : GalsanexPlatformObject<DonationRecurTemplateSchedule, Data.tw_DonationRecurTemplateSchedule>
        {

        //Primary Key : tw_DonationRecurTemplateSchedule

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Donation Recur Template Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid DonationRecurTemplateScheduleID { get; set; }


        /// <summary>
        /// Required link to the owning recurring gift template; the search methods join on it, and
        /// the oldest-unpaid flagging groups entries by it.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(Mode = Galsanex.Common.Admin.Views.PicklistMode.SearchViewOnly, PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList))]  //OfDonationRecurTemplate
        [ForeignKey(typeof(DonationRecurTemplate), null, "DonationRecurTemplateTitle", "Recurring Gift")]
        [IsRequired]
        [NiceName("Donation Recur Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid DonationRecurTemplateID { get; set; }

        
        
        
        
        
        /// <summary>
        /// Stored as text of at most 50 characters, not as a DateTime. The "&lt;=" and "&gt;=" date
        /// filters use string.Compare, so they order entries as text. GenerateAll matches existing
        /// dates by exact string equality.
        /// </summary>
        [IsRequired]
        [NiceName("Schedule Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [ManagedDate]
        public System.String ScheduleDate { get; set; }



        /// <summary>
        /// Null means no donation has been recorded for this date yet. Every unpaid query filters
        /// on null here, and ReconcileForRecur keeps only the entries where it is set.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(Mode = Galsanex.Common.Admin.Views.PicklistMode.SearchViewOnly, PicklistName = typeof(Donation.DonationPickList))]  //OfDonation
        [ForeignKey(typeof(Donation), "DonationType", "DonationTitle", "Donation")]
        [NiceName("Donation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? DonationID { get; set; }

        
        
        
        
        /// <summary>
        /// Filled with the current time when a new instance is created, as with Modified below.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }


        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }




        
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }
    
            


    
    //Constructors

    public DonationRecurTemplateSchedule() : base() { }

    /// <summary>
    /// Builds the business object from a data-layer row by handing the row to the base class.
    /// </summary>
    public DonationRecurTemplateSchedule(Data.tw_DonationRecurTemplateSchedule obj)
        : base(obj)
    {
    }

    //Methods


    public override System.Data.Linq.DataContext GetDataContext() {
        // LINQ to SQL reads CommandTimeout in seconds, so 36000 lets a single command run for up
        // to ten hours.
        return new Data.PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
    }

    /// <summary>
    /// Creates a throwaway instance only to reach GetDataContext. Each call returns a new context
    /// that the caller must dispose, as every using block in App does.
    /// </summary>
    protected static Data.PlatformDataContext NewDataContext {
        get {
            return (new DonationRecurTemplateSchedule()).GetDataContext() as Data.PlatformDataContext;
        }
    }

    public override int GetSystemClassId()
    {
        // Always throws, so any caller that asks this type for its system class id gets an
        // exception instead of a number.
        throw new Exception("The type DonationRecurTemplateSchedule does not have its SystemClassId set!");
    }

    public override string SecurableName
    {
        get
        {
            // Fixed name this type is registered under for permission checks.
            return "DonationRecurTemplateSchedule";
        }
    }

    #region Application Logic Class
    /// <summary>
    /// Application Logic Class to manipulate or obtain data.
    /// </summary>
    public class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<DonationRecurTemplateSchedule, Data.tw_DonationRecurTemplateSchedule, DonationRecurTemplateSchedule.Full, System.Guid, DonationRecurTemplateSchedule.App>
    {
    
        /// <summary>
        /// Adds the DonationID column filter to the modifier that was passed in. A caller that
        /// reuses its modifier therefore keeps the filter on later searches. A null modifier is
        /// replaced by a new, empty one.
        /// </summary>
        public static PagedResult<DonationRecurTemplateSchedule.Full> GetByDonationID(System.Guid DonationID, QueryModifier modifier = null)
        {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("DonationID","System.Guid",DonationID.ToString()));
            return Search(modifier);
        }

        /// <summary>
        /// Creates a new, unsaved entry with DonationID preset through the generic New parameter
        /// dictionary.
        /// </summary>
        public static DonationRecurTemplateSchedule NewWithDonationID(System.Guid DonationID)
        {
            var item = New(new ParameterDictionary().AddTo("DonationID", DonationID));
            return item;
        }

        /// <summary>
        /// Same pattern as GetByDonationID, filtered on the template. ReconcileForRecur calls it
        /// with a null modifier to load the template's existing entries.
        /// </summary>
        public static PagedResult<DonationRecurTemplateSchedule.Full> GetByDonationRecurTemplateID(System.Guid DonationRecurTemplateID, QueryModifier modifier = null)
        {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("DonationRecurTemplateID","System.Guid",DonationRecurTemplateID.ToString()));
            return Search(modifier);
        }

        /// <summary>
        /// Creates an unsaved entry already tied to a template. GenerateAll then sets ScheduleDate
        /// and ReconcileForRecur saves it.
        /// </summary>
        public static DonationRecurTemplateSchedule NewWithDonationRecurTemplateID(System.Guid DonationRecurTemplateID)
        {
            var item = New(new ParameterDictionary().AddTo("DonationRecurTemplateID", DonationRecurTemplateID));
            return item;
        }



        /// <summary>
        /// Pulls the appeal, fund and campaign ids and titles from the parent template into the
        /// same-named properties of Full. The optional appeal, fund and campaign filters in the
        /// search methods below rely on these names.
        /// </summary>
        public override Dictionary<string, Expression<Func<Data.tw_DonationRecurTemplateSchedule, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
        {
            return new Dictionary<string, Expression<Func<Data.tw_DonationRecurTemplateSchedule, object>>>
            {
                { "DonationAppealID", (x) => x.tw_DonationRecurTemplate.DonationAppealID},
                { "FundID", (x) => x.tw_DonationRecurTemplate.FundID},
                { "DonationCampaignID", (x) => x.tw_DonationRecurTemplate.DonationCampaignID},
                { "DonationAppealTitle", (x) => x.tw_DonationRecurTemplate.tw_DonationAppeal.Title},
                { "FundTitle", (x) => x.tw_DonationRecurTemplate.tw_Fund.Title},
                { "DonationCampaignTitle", (x) => x.tw_DonationRecurTemplate.tw_DonationCampaign.Title}
            };
        }
    

        /// <summary>
        /// Get "Next" Schedule entry for this Recur
        /// </summary>
        /// <param name="DonationRecurTemplateID"></param>
        public static Full GetNext(System.Guid DonationRecurTemplateID)
        {
            // Among this template's unpaid entries, takes the first by text order of ScheduleDate.
            // Returns null when every entry has a donation or none exist.
            using (PlatformDataContext ctx = NewDataContext)
                return
                    (from s in search_query(ctx, null).Where(s => s.DonationRecurTemplateID == DonationRecurTemplateID && s.DonationID == null)
                     orderby s.ScheduleDate
                     select new Full(s)).FirstOrDefault();
        }

        /// <summary>
        /// Lists unpaid entries that are due, meaning scheduled on or before today plus a reminder
        /// window. It covers only templates that are not canceled and use offline payments with
        /// automatic external payments.
        /// </summary>
        public static PagedResult<DonationRecurTemplateSchedule.Full> SearchUnpaidOfflinePayments(QueryModifier modifier = null, System.Guid? DonationAppealID = null, System.Guid? FundID = null, System.Guid? DonationCampaignID = null, double? AddToNowDays = null)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                // When the caller gives no window, the client's PaymentReminderDays setting is
                // used.
                if (!AddToNowDays.HasValue)
                    AddToNowDays = ClientSettings.PaymentReminderDays.GetValue();
                // The cutoff is the client's current time plus the window. For example, with a
                // window of 3, entries due up to three days ahead are included, and so are all
                // overdue ones, since there is no lower bound.
                var now = ClientSettings.ClientSettingsHelper.ClientNow().AddDays(AddToNowDays.Value).ToProperString();
                // The join exists only to test the template's canceled, offline and automatic
                // flags; the select still returns the schedule rows.
                var rawQuery = from s in search_query(ctx, modifier)
                               join drt in ctx.tw_DonationRecurTemplates  on s.DonationRecurTemplateID equals drt.DonationRecurTemplateID
                               where
                                    s.DonationID == null &&
                                    string.Compare(s.ScheduleDate, now) <= 0 &&
                                    drt.CanceledDate == null &&
                                    drt.OfflinePayments == true &&
                                    drt.AutomaticExternalPayments == true
                               select s;

                // Each optional filter is added only when a value is given, so passing no ids
                // leaves all appeals, funds and campaigns in the result.
                if (DonationAppealID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationAppealID == DonationAppealID);
                }
                if (FundID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.FundID == FundID);
                }
                if (DonationCampaignID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationCampaignID == DonationCampaignID);
                }

                // Collects one schedule id per template: the entry with the smallest ScheduleDate
                // text among the filtered rows.
                var ids = new List<System.Guid>();
                // Scans each group for the minimum. For example, with dates in the order second,
                // first, third, the winner moves to the first date and stays there. Because the
                // test is a strict ">", a tie keeps the entry met first.
                foreach (var group in rawQuery.GroupBy(x => x.DonationRecurTemplateID))
                {
                    var winnerId = group.First().DonationRecurTemplateScheduleID;
                    var winnerDate = group.First().ScheduleDate;
                    foreach (var item in group)
                    {
                        if (string.Compare(winnerDate, item.ScheduleDate) > 0)
                        {
                            winnerId = item.DonationRecurTemplateScheduleID;
                            winnerDate = item.ScheduleDate;
                        }
                    }
                    ids.Add(winnerId);
                }

                // Runs the query again and loads it into memory so the flag can be set on the
                // loaded objects. The modifier is then applied to this list in memory, not in SQL.
                var result = rawQuery.ToList();
                foreach (var item in result)
                {
                    if (ids.Contains(item.DonationRecurTemplateScheduleID))
                        item.IsOldestOutstandingPayment = true;
                }

                return result.AsQueryable().Apply(ctx, modifier);
            }
        }

        /// <summary>
        /// Counts unpaid entries in the same kind of templates as SearchUnpaidOfflinePayments, but
        /// only between now and now plus Days, both ends included. A negative Days puts the end
        /// before the start, so nothing matches.
        /// </summary>
        public static int UpcomingOfflinePayments(int Days, QueryModifier modifier = null, System.Guid? DonationAppealID = null, System.Guid? FundID = null, System.Guid? DonationCampaignID = null)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                // Both bounds are converted to strings with ToProperString so that they compare
                // against ScheduleDate as text.
                var now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                var future_date = ClientSettings.ClientSettingsHelper.ClientNow().AddDays(Days).ToProperString();
                var rawQuery = (from s in search_query(ctx, modifier)
                               join drt in ctx.tw_DonationRecurTemplates  on s.DonationRecurTemplateID equals drt.DonationRecurTemplateID
                               where
                                    s.DonationID == null &&
                                    string.Compare(s.ScheduleDate, now) >= 0 &&
                                    string.Compare(s.ScheduleDate, future_date) <= 0 &&
                                    drt.CanceledDate == null &&
                                    drt.OfflinePayments == true &&
                                    drt.AutomaticExternalPayments == true
                               select s);

                if (DonationAppealID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationAppealID == DonationAppealID);
                }
                if (FundID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.FundID == FundID);
                }
                if (DonationCampaignID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationCampaignID == DonationCampaignID);
                }

                // The count is taken after the caller's modifier has been applied, so any filters
                // it carries narrow the number.
                int count = rawQuery.Apply(ctx, modifier).Count();

                return count;
            }
        }

        /// <summary>
        /// Manual counterpart of SearchUnpaidOfflinePayments: the same cutoff, filters and
        /// oldest-entry flagging, but for offline templates whose AutomaticExternalPayments is
        /// false.
        /// </summary>
        public static PagedResult<DonationRecurTemplateSchedule.Full> SearchUnpaidManualOfflinePayments(QueryModifier modifier = null, System.Guid? DonationAppealID = null, System.Guid? FundID = null, System.Guid? DonationCampaignID = null, double? AddToDays = null)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                if (!AddToDays.HasValue)
                    AddToDays = ClientSettings.PaymentReminderDays.GetValue();
                var now = ClientSettings.ClientSettingsHelper.ClientNow().AddDays(AddToDays.Value).ToProperString();
                var rawQuery = from s in search_query(ctx, modifier)
                               join drt in ctx.tw_DonationRecurTemplates on s.DonationRecurTemplateID equals drt.DonationRecurTemplateID
                               where
                                    s.DonationID == null &&
                                    string.Compare(s.ScheduleDate, now) <= 0 &&
                                    drt.CanceledDate == null &&
                                    drt.OfflinePayments == true &&
                                    drt.AutomaticExternalPayments == false
                               select s;

                if (DonationAppealID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationAppealID == DonationAppealID);
                }
                if (FundID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.FundID == FundID);
                }
                if (DonationCampaignID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationCampaignID == DonationCampaignID);
                }
                // Same per-template minimum search as in SearchUnpaidOfflinePayments; only entries
                // whose ids land here get IsOldestOutstandingPayment set.
                var ids = new List<System.Guid>();
                foreach (var group in rawQuery.GroupBy(x => x.DonationRecurTemplateID))
                {
                    var winnerId = group.First().DonationRecurTemplateScheduleID;
                    var winnerDate = group.First().ScheduleDate;
                    foreach (var item in group)
                    {
                        if (string.Compare(winnerDate, item.ScheduleDate) > 0)
                        {
                            winnerId = item.DonationRecurTemplateScheduleID;
                            winnerDate = item.ScheduleDate;
                        }
                    }
                    ids.Add(winnerId);
                }

                var result = rawQuery.ToList();
                foreach (var item in result)
                {
                    if (ids.Contains(item.DonationRecurTemplateScheduleID))
                        item.IsOldestOutstandingPayment = true;
                }

                return result.AsQueryable().Apply(ctx, modifier);
            }
        }

        /// <summary>
        /// Manual counterpart of UpcomingOfflinePayments, counting only offline templates whose
        /// AutomaticExternalPayments is false.
        /// </summary>
        public static int UpcomingManualOfflinePayments(int Days, QueryModifier modifier = null, System.Guid? DonationAppealID = null, System.Guid? FundID = null, System.Guid? DonationCampaignID = null)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                var now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                var future_date = ClientSettings.ClientSettingsHelper.ClientNow().AddDays(Days).ToProperString();
                var rawQuery = (from s in search_query(ctx, modifier)
                                join drt in ctx.tw_DonationRecurTemplates on s.DonationRecurTemplateID equals drt.DonationRecurTemplateID
                                where
                                     s.DonationID == null &&
                                     string.Compare(s.ScheduleDate, now) >= 0 &&
                                     string.Compare(s.ScheduleDate, future_date) <= 0 &&
                                     drt.CanceledDate == null &&
                                     drt.OfflinePayments == true &&
                                     drt.AutomaticExternalPayments == false
                                select s);

                if (DonationAppealID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationAppealID == DonationAppealID);
                }
                if (FundID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.FundID == FundID);
                }
                if (DonationCampaignID.HasValue)
                {
                    rawQuery = rawQuery.Where(x => x.DonationCampaignID == DonationCampaignID);
                }

                int count = rawQuery.Apply(ctx, modifier).Count();

                return count;
            }
        }


        /// <summary>
        /// Delegates to DonationRecurTemplate.App.ActualizeDonationForSchedule with true and no
        /// appeal, campaign or fund overrides.
        /// </summary>
        public static ValidationResultCollection ActualizeWithConfirmation(System.Guid DonationRecurTemplateScheduleID)
        {
            return DonationRecurTemplate.App.ActualizeDonationForSchedule(DonationRecurTemplateScheduleID, true, null, null, null);
        }

        /// <summary>
        /// Delegates with false and passes the optional appeal, campaign and fund ids on, in the
        /// order that call expects.
        /// </summary>
        public static ValidationResultCollection Actualize(System.Guid DonationRecurTemplateScheduleID, System.Guid? DonationAppealID=null, System.Guid? DonationCampaignID=null, System.Guid? FundID=null)
        {
            return DonationRecurTemplate.App.ActualizeDonationForSchedule(DonationRecurTemplateScheduleID, false, DonationAppealID, DonationCampaignID, FundID);
        }

        /// <summary>
        /// Rebuilds a template's schedule from its current recurrence settings: unpaid entries are
        /// deleted and regenerated, and paid ones are kept as they are.
        /// </summary>
        public static ValidationResultCollection ReconcileForRecur(System.Guid DonationRecurTemplateID)
        {
            // The deletes and inserts share one read-committed scope, which is completed only if
            // every result succeeded. Otherwise disposing the scope rolls all of them back.
            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                var vrc = ValidationResultCollection.Success;
                var donation_recur_template = DonationRecurTemplate.App.Get(DonationRecurTemplateID);
                var recurType = donation_recur_template.RecurType;
                var recurInterval = donation_recur_template.RecurEveryInterval;
                var recurCount = donation_recur_template.RecurEveryCount;
                var recurDaysOfMonth = donation_recur_template.DaysOfMonth;
                var startDate = donation_recur_template.StartDate;
                // today_date is computed here, but nothing in this method reads it.
                var today_date = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                // Loads the template's entries through the same search used elsewhere, with no
                // extra filter; PagedData is checked for null before use.
                var existingSchedules = GetByDonationRecurTemplateID(DonationRecurTemplateID, null).PagedData;

                var alreadyHasDonation = new List<Full>();
                if (existingSchedules != null)
                {
                    foreach (var existingSchedule in existingSchedules)
                    {
                        // Entries with a donation are kept and passed to GenerateAll, so their
                        // dates are not created twice. Every other entry is deleted, with true as
                        // the delete's second argument.
                        if (existingSchedule.DonationID != null)
                        {
                            alreadyHasDonation.Add(existingSchedule);
                        }
                        else
                        {
                            vrc += App.Delete(existingSchedule.DonationRecurTemplateScheduleID, true);
                        }
                    }
                }
                // GenerateAll only builds unsaved objects. Each one is saved through App.Update,
                // and the results are added into vrc.
                var needsGenerating = GenerateAll(DonationRecurTemplateID, startDate, recurType, recurInterval, recurCount, recurDaysOfMonth, alreadyHasDonation);
                if (needsGenerating != null)
                {
                    foreach (var generatedSchedule in needsGenerating)
                    {
                        vrc += App.Update(generatedSchedule);
                    }
                }

                if (vrc.WasSuccessful)
                {
                    scope.Complete();
                }
                return vrc;
            }
        }

        /// <summary>
        /// Returns new, unsaved entries for every recurrence date from StartDate through seven
        /// years later whose text does not match an entry in AlreadyExists. A RecurType other than
        /// "Periodic" or "DaysOfMonth" yields an empty list.
        /// </summary>
        private static List<DonationRecurTemplateSchedule> GenerateAll(System.Guid DonationRecurTemplateID, string StartDate, string RecurType, string Interval, int? Count, string DaysOfMonth, List<Full> AlreadyExists)
        {
            // Convert.ToDateTime parses the stored start text using the current culture, and
            // throws if the text is not a date.
            DateTime startDateTime = Convert.ToDateTime(StartDate);
            // Fixed horizon; dates up to and including exactly seven years after the start are
            // generated.
            DateTime endDateTime = startDateTime.AddYears(7);
            var newSchedules = new List<DonationRecurTemplateSchedule>();
            if (RecurType == "Periodic")
            {
                // The periodic loop starts at the start date itself and steps by Count units of
                // Interval. For example, Monthly with Count 3 gives the start, then +3 months, +6
                // months, and so on, while within the horizon.
                for (var nextDate = startDateTime; nextDate <= endDateTime; )
                {
                    var datestr = nextDate.ToProperString();
                    // Periodic dates never repeat within one run, so only the kept paid entries
                    // need checking.
                    var count = AlreadyExists.Where(x => x.ScheduleDate == datestr).Count();
                    if (count == 0)
                    {
                        var newSchedule = NewWithDonationRecurTemplateID(DonationRecurTemplateID);
                        newSchedule.ScheduleDate = datestr;
                        newSchedules.Add(newSchedule);
                    }

                    if (Interval == "Weekly")
                        nextDate = nextDate.AddDays(7 * Count.Value);
                    else if (Interval == "Monthly")
                        nextDate = nextDate.AddMonths(Count.Value);
                    else if (Interval == "Yearly")
                        nextDate = nextDate.AddYears(Count.Value);
                }
            }
            else if (RecurType == "DaysOfMonth")
            {
                // DaysOfMonth mode walks month by month from the start month and tries each
                // requested day in every month.
                int month = startDateTime.Month;
                int year = startDateTime.Year;

                string verbage = "";
                // ParseDaysOfMonthInput turns the DaysOfMonth text into day numbers; the
                // descriptive text it returns through verbage is not used here.
                var days = PaymentSubscription.App.ParseDaysOfMonthInput(out verbage, DaysOfMonth);
                int cntInProgress = 0;
                // cntInProgress counts how many requested days fell after the horizon in the
                // current month. The loop ends in the first month where all of them do. An empty
                // day list ends it at once with no entries.
                while (cntInProgress < days.Length)
                {
                    var daysInMonth = DateTime.DaysInMonth(year, month);
                    cntInProgress = 0;
                    foreach (var day in days)
                    {
                        var actualDay = day;
                        // Days past the month's end are clamped to its last day. For example, 31
                        // in a 30-day month becomes the 30th.
                        if (actualDay > daysInMonth) actualDay = daysInMonth;
                        var nextDate = new DateTime(year, month, actualDay);
                        // Days before the start are skipped without being counted, so months
                        // before the start cannot end the loop.
                        if (nextDate < startDateTime)
                        {
                            continue;
                        }
                        else if (endDateTime < nextDate)
                        {
                            cntInProgress++;
                        }
                        else
                        {
                            var datestr = nextDate.ToProperString();
                            // New entries are checked as well as kept ones, because clamping can
                            // turn two requested days into the same date. For example, days 30 and
                            // 31 both give the 30th in a 30-day month, and only one entry is made.
                            var alreadyCreatedCount = AlreadyExists.Where(x => x.ScheduleDate == datestr).Count() + newSchedules.Where(x => x.ScheduleDate == datestr).Count();
                            if (alreadyCreatedCount == 0)
                            {
                                var newSchedule = NewWithDonationRecurTemplateID(DonationRecurTemplateID);
                                newSchedule.ScheduleDate = datestr;
                                newSchedules.Add(newSchedule);
                            }
                        }
                    }
                    // Advances to the next month and rolls over to January of the next year after
                    // December.
                    month++;
                    if (month == 13)
                    {
                        month = 1;
                        year++;
                    }
                }
            }
            return newSchedules;
        }
    }
    #endregion

    #region Cascading Delete
    /// <summary>
    /// This class is used prior to deleting this object to prompt the user.
    /// </summary>
    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
        /// <summary>
        /// Validates whether the object may be deleted.
        /// </summary>
        /// <param name="to_delete">This is the object which we are validating for deletion</param>
        /// <param name="Confirmed">false = we are validating whether or not the item can be deleted, true = the user has confirmed deletion.</param>
        /// <returns>ValidationResultCollection.Success if we are allowing deletion.</returns>
        public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
        {
            var vrc = ValidationResultCollection.Success;
            DonationRecurTemplateSchedule delete_object = to_delete as DonationRecurTemplateSchedule;
            // Objects of any other type are not checked and are reported as deletable.
            if (delete_object == null) return vrc;

            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                string sMsg = "";
                // sMsg stays empty here, so no confirmation prompt is added and the result stays
                // successful.
                if (!string.IsNullOrEmpty(sMsg) && vrc.WasSuccessful)
                    vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.PromptUser, Message = "Are you sure you want to delete this record?<br/><br/>" + sMsg });

                if (vrc.WasSuccessful)
                    scope.Complete();
                return vrc;
            }
        }
    }
    #endregion

    #region filtering logic - summaries, mins, and maxes only
    /// <summary>
    /// This class is for system use only.
    /// </summary>
    public class SystemFilters
    {
    }

    #endregion

    #region Full Classes

    /// <summary>
    /// A full object that has it's reference objects expanded in the query and makes them available to use in select fields and determine which
    /// select actions are available.
    /// </summary>
    [XmlType("DonationRecurTemplateScheduleFull", Namespace = "https://www.vendor.example/schemas/DonationRecurTemplateScheduleFull")]
    public class Full : DonationRecurTemplateSchedule, IExtend<DonationRecurTemplateSchedule, DonationRecurTemplateSchedule.Full>
    {
        /// <summary>
        /// Default constructor so we can automatically map a Data.vw_DonationRecurTemplateSchedule to a DonationRecurTemplateScheduleFull
        /// </summary>
        public Full() { }

        /// <summary>
        /// One-way Cast/copy of Data.vw_DonationRecurTemplateSchedule to a DonationRecurTemplateScheduleFull
        /// </summary>
        /// <param name="obj">Data.vw_DonationRecurTemplateSchedule object from classic Linq access.</param>
        public Full(object obj)
        {
            // Fills this instance's properties from the given object through
            // ApplicationCommon.Apply, for example a query row in GetNext.
            ApplicationCommon.Apply(this, obj);
        }

        /// <summary>
        /// One-way Cast/copy of Data.vw_DonationRecurTemplateSchedule to a DonationRecurTemplateScheduleFull
        /// </summary>
        /// <param name="args">Data.vw_DonationRecurTemplateSchedule object from classic Linq access.</param>
        public Full(object[] args)
        {
            ApplicationCommon.Apply(this, args);
        }

        /// <summary>
        /// Property Donation Title DataField
        /// </summary>
        [DataField]
        [NiceName("Donation")]
        public System.String DonationTitle { get; set; }

        /// <summary>
        /// Property Donation Recur Template Title DataField
        /// </summary>
        [DataField]
        [NiceName("Donation Recur Template")]
        public System.String DonationRecurTemplateTitle { get; set; }
        /// <summary>
        /// This property and the five below are filled from the parent template through the
        /// AdditionalSelections keys of the same names.
        /// </summary>
        public System.Guid? DonationAppealID { get; set; }

        public System.Guid? FundID { get; set; }

        public System.Guid? DonationCampaignID { get; set; }

        public System.String DonationAppealTitle { get; set; }

        public System.String FundTitle { get; set; }

        public System.String DonationCampaignTitle { get; set; }
    
        /// <summary>
        /// Set to true only by the two SearchUnpaid methods, on the earliest unpaid entry of each
        /// template; it stays false everywhere else.
        /// </summary>
        public bool IsOldestOutstandingPayment { get; set; }
    }
    #endregion

    #region Pick List
    /// <summary>
    /// This class is used to provide picklist items
    /// </summary>
    public class DonationRecurTemplateSchedulePickList : PickList
    {
        /// <summary>
        /// Builds picklist entries that show ScheduleDate as the text and the schedule id as the
        /// value, sorted by ScheduleDate by default. When the key is a ParameterDictionary holding
        /// a DonationRecurTemplateScheduleID, the search is narrowed to that id.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            var modifier = QueryModifier.EnsureDefaultSorting(null, "ScheduleDate");
            PagedResult<DonationRecurTemplateSchedule.Full> TheResults = null;
            bool executeQuery = true;

            ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();
            if (parameters != null)
            {
            }

            //If key contains one of these columns, we are going to assume that a FK exists.
            if (parameters != null && parameters.ContainsKey("DonationRecurTemplateScheduleID"))
            {
                object raw_guid = parameters["DonationRecurTemplateScheduleID"];
                if (raw_guid != null)
                    modifier.AddSearch("DonationRecurTemplateScheduleID", raw_guid.ToString()); //Do not use AddColumnFilter on text comparisons.
            }

            if (executeQuery) //Perform the query
                TheResults = App.Search(modifier);
            if (TheResults == null || TheResults.TotalRecords == 0) //None found.
            {
                // When nothing matches, a single placeholder item with a null value is returned
                // instead of an empty list.
                return new List<PickListItem>() { new PickListItem("None to display", null) };
            }
            else
            {
                foreach (var o in TheResults)
                    items.Add(new PickListItem(Convert.ToString(o.ScheduleDate), Convert.ToString(o.DonationRecurTemplateScheduleID)));
                return items;
            }
        }

        /// <summary>
        /// Gets/Sets the type of object we are operating on.
        /// </summary>
        public override Type OperatingOnType { get { return typeof(DonationRecurTemplateSchedule); } set { } }

        /// <summary>
        /// Names the view type used as the finder when picking a schedule entry from this list.
        /// </summary>
        public override Type FinderType
        {
            get
            {
                return typeof(Views.DonationRecurTemplateScheduleView);
            }
        }
    }
    #endregion
}
}

/*
 * Builds the rows of a volunteer activity signup summary report, one row per activity that matches
 * the optional filters. Run sends a single LINQ query through the platform data context and
 * projects activities into Activity.Full, with nested slot, occurrence and signup projections. It
 * then walks the materialized results to build time text and "taken" counts. GenerateSignups turns
 * each signup list into numbered lines, padded with blank lines when asked. Slots with no display
 * entry are dropped, and so are activities left with no slots.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;

using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers.Objects;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers
{
  /// <summary>
  /// Each instance is one report row: Run creates the rows, and the members at the end hold an
  /// activity's fields and its formatted slots.
  /// </summary>
  public class ActivitySignupSummaryReportDatasource : GalsanexReportDatasourceBase<ActivitySignupSummaryReportDatasource.Parameters, ActivitySignupSummaryReportDatasource>
  {
    #region Parameters

    /// <summary>
    /// A null filter means no filtering on that field. ActivityTimeSlotID narrows the slots within
    /// an activity, not the activities themselves. The dates filter occurrences and also decide
    /// whether slots without occurrences are shown.
    /// </summary>
    public class Parameters
    {
      public Guid? VolunteerEventID {get;set;}
      public Guid? ActivityID {get;set;}
      public Guid? ActivityTimeSlotID {get;set;}
      public Guid? ActivityTypeID {get;set;}
      public Guid? SupervisorPersonID {get;set;}
      public DateTime? BeginDate {get;set;}
      public DateTime? EndDate {get;set;}
      public bool ShowUnfilledLines {get;set;}
    }

    #endregion

		#region Validation

		/// <summary>
		/// Every parameter combination is reported valid, including all-null filters, which select
		/// every activity that has at least one time slot.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			ValidationResultCollection r = ValidationResultCollection.Success;

			return r;
		}

		#endregion
			
		#region Run

		public override List<ActivitySignupSummaryReportDatasource> Run(Parameters Parameters)
		{
      // The query only runs at the ToList below, which must stay inside this using block because
      // the context is disposed at its end.
      using (PlatformDataContext ctx = new Activity().NewDataContext)
      {
        var begin_utc = Parameters.BeginDate.HasValue ? ClientSettingsHelper.NormalizeFromClientTimezone(Parameters.BeginDate.Value.MakeStartDate()) : (DateTime?)null;
        // The end bound is taken at the start of the day after the end date, so the whole end date
        // is included. Both bounds are midnight in the client's timezone, converted to UTC.
        var end_utc = Parameters.EndDate.HasValue ? ClientSettingsHelper.NormalizeFromClientTimezone(Parameters.EndDate.Value.MakeStartDate().AddDays(1)) : (DateTime?)null;
        // Each activity filter uses the "parameter is null or field equals it" pattern so that
        // null skips that condition. Activities with no time slots at all are excluded here.
        var Query = from a in ctx.tw_Activities

                      // implicit joins
                      where (Parameters.ActivityID == null || a.ActivityID == Parameters.ActivityID) &&
                            (Parameters.VolunteerEventID == null || a.VolunteerEventID == Parameters.VolunteerEventID) &&
                            (Parameters.ActivityTypeID == null || a.ActivityTypeID == Parameters.ActivityTypeID) &&
                            (Parameters.SupervisorPersonID == null || a.SupervisorPersonID == Parameters.SupervisorPersonID) &&
                            (a.tw_ActivityTimeSlots.Count() > 0)

                      // fields
                      select new Activity.Full
                      {
                        Title = a.Title,
                        ActivityTypeTitle = a.tw_ActivityType.Title,
                        Description = a.Description,
                        VolunteerEventTitle = a.tw_VolunteerEvent.Title,
                        Instructions = a.Instructions,
                        Slots = (from ts in ctx.tw_ActivityTimeSlots
                                 where (ts.ActivityID == a.ActivityID &&
                                        (Parameters.ActivityTimeSlotID == null || ts.ActivityTimeSlotID == Parameters.ActivityTimeSlotID)) &&
                                       (ts.UseOccurrences == false || ctx.tw_Occurrences.Where(o=>o.ParentID == ts.ActivityTimeSlotID).Count() > 0)
                                select new ActivityTimeSlot.Full
                                {
                                  // A slot that uses occurrences is kept only if it has at least
                                  // one occurrence of any date, so its date-filtered Occurrences
                                  // list can still be empty. Occurrences are kept by window: with
                                  // both bounds, any occurrence that overlaps the window; with
                                  // only an end, those that begin before it and end by it; with
                                  // only a begin, those that begin at or after it. For example,
                                  // with both dates set to one day, an occurrence from 23:00 the
                                  // evening before to 01:00 that day is kept. With only BeginDate
                                  // set, that same occurrence is excluded. Signup contact fields
                                  // take the first default, publishable email, or phone of type
                                  // "home" or "cell" (compared case-insensitively), and are null
                                  // when none exists.
                                  Title = ts.Title,
                                  ActivityID = ts.ActivityID,
                                  ActivityTimeSlotID = ts.ActivityTimeSlotID,
                                  UseOccurrences = ts.UseOccurrences,
                                  BeginDate = ts.BeginDate,
                                  EndDate = ts.EndDate,
                                  TimeDescription = ts.TimeDescription,
                                  BlockSizeInMinutes = ts.BlockSizeInMinutes,
                                  MinimumBlocks = ts.MinimumBlocks,
                                  MaximumBlocks = ts.MaximumBlocks,
                                  NeededBlocks = ts.NeededBlocks,
                                  Occurrences = ctx.tw_Occurrences.Where(o=>
                                                   (o.ParentID == ts.ActivityTimeSlotID) &&
                                                   ((begin_utc == null && end_utc == null) ||
                                                     ((begin_utc == null) && (end_utc != null) && o.BeginDateTime < end_utc && o.EndDateTime <= end_utc) ||
                                                     ((begin_utc != null) && (end_utc == null) && o.BeginDateTime >= begin_utc && o.EndDateTime >= begin_utc) ||
                                                     ((begin_utc != null) && (end_utc != null) && o.BeginDateTime < end_utc && o.EndDateTime >= begin_utc)))
                                                 .Select(o => new Occurrence(o)).ToList(),
                                  Signups = ctx.tw_VolunteerSignups.Where(vs=>vs.ActivityTimeSlotID == ts.ActivityTimeSlotID).Select(vs=>new VolunteerSignup.Full(vs)
                                  {
                                    VolunteerTitle = ctx.tw_Persons.Where(p=>p.PersonID == vs.tw_Volunteer.PersonID).Select(p=>p.Lastname + ", " + p.Firstname).FirstOrDefault(),
                                    EmailAddress = ctx.tw_EmailAddresses.Where(e=>e.Default && (e.ParentID == vs.tw_Volunteer.PersonID) && !e.DoNotPublish).Select(e=>e.Email).FirstOrDefault(),
                                    HomePhone = ctx.tw_PhoneNumbers.Join(ctx.tw_PhoneNumberJoins, ph=>ph.PhoneNumberID, phj=>phj.PhoneNumberID, (ph,phj)=>new {ph=ph, phj=phj})
                                                 .Where(pair=>pair.phj.Default && 
                                                              (pair.phj.ParentID == vs.tw_Volunteer.PersonID) && 
                                                              !pair.ph.DoNotPublish && 
                                                              (pair.phj.tw_PhoneNumberType.Title.ToLower() == "home"))
                                                 .Select(pair=>pair.ph.Number)
                                                 .FirstOrDefault(),
                                     CellPhone = ctx.tw_PhoneNumbers.Join(ctx.tw_PhoneNumberJoins, ph=>ph.PhoneNumberID, phj=>phj.PhoneNumberID, (ph,phj)=>new {ph=ph, phj=phj})
                                                  .Where(pair=>pair.phj.Default && 
                                                               (pair.phj.ParentID == vs.tw_Volunteer.PersonID) && 
                                                               !pair.ph.DoNotPublish && 
                                                               (pair.phj.tw_PhoneNumberType.Title.ToLower() == "cell"))
                                                  .Select(pair=>pair.ph.Number)
                                                  .FirstOrDefault(),
                                  }).ToList()
                                }).ToList(),
                      };

        var Result = new List<ActivitySignupSummaryReportDatasource>();

        
        // Executes the whole query, nested lists included, and brings the results into memory.
        var ToReturn = Query.ToList();

				foreach (var v in ToReturn)
        {
          var item = new ActivitySignupSummaryReportDatasource();
          Extension.CopyProperties(item, v);
          // Slots gets a fresh list after the copy, so the row holds formatted TimeSlot entries
          // rather than the query's slot objects.
          item.Slots = new List<TimeSlot>();
          if (v.Slots != null)
            foreach (var ts in v.Slots)
            {

              var slotData = new TimeSlot()
              {
                Title = ts.Title,
                Occurrences = new List<TimeSlotOccurrence>(),
              };

              // A slot that uses occurrences yields one entry per date-filtered occurrence,
              // ordered by start time.
              if (ts.UseOccurrences)
              {
                if (ts.Occurrences != null)
                {
                  // Null signups are treated as none, so each occurrence still gets an entry and a
                  // "0 of N taken" count.
                  var signups = ts.Signups ?? new List<VolunteerSignup.Full>();
                  foreach (var occur in ts.Occurrences.OrderBy(x=>x.BeginDateTime))
                  {
                    // Occurrence times are stored in UTC and converted back to the client timezone
                    // for display.
                    var occurrenceTimeDescription = DateTimeHelper.MakeOccurrenceSpanDisplay(
                      ClientSettingsHelper.NormalizeToClientTimezone(occur.BeginDateTime),
                      ClientSettingsHelper.NormalizeToClientTimezone(occur.EndDateTime));

                    // Only signups whose OccurrenceID matches this occurrence are counted. Signups
                    // for occurrences outside the date window therefore appear nowhere.
                    var occurrenceSignups = signups.Where(s => s.OccurrenceID == occur.OccurrenceID);
                    var signupCount = occurrenceSignups.Count();
                    // For example, 3 matching signups and NeededBlocks 5 give "3 of 5 taken". The
                    // count is not capped, so 6 signups give "6 of 5 taken".
                    var outOfDescription = String.Format("{0} of {1} taken", signupCount, ts.NeededBlocks);

                    var occurrence = new TimeSlotOccurrence()
                    {
                      TimeDescription = occurrenceTimeDescription,
                      OutOfDescription = outOfDescription,
                      Signups = GenerateSignups(occurrenceSignups.ToList(), ts.NeededBlocks, Parameters.ShowUnfilledLines)
                    };

                    slotData.Occurrences.Add(occurrence);
                  }

                }
              }
              else
              {
                // A slot without occurrences is shown only when neither date is given. With any
                // date bound it gets no entry and is dropped below.
                if ((Parameters.BeginDate == null) && (Parameters.EndDate == null))
                {
                  // no occurrences
                  var timeDescription = ts.TimeDescription;
                  // The time text falls back to the slot's BeginDate and EndDate strings, which
                  // are parsed, converted to the client timezone and shown as short dates. If
                  // there is no BeginDate, an empty or null description is kept.
                  if (String.IsNullOrEmpty(timeDescription) && (!String.IsNullOrEmpty(ts.BeginDate)))
                  {
                    if (!String.IsNullOrEmpty(ts.EndDate))
                      timeDescription = String.Format("{0:d} - {1:d}", ClientSettingsHelper.NormalizeToClientTimezone(Convert.ToDateTime(ts.BeginDate)), ClientSettingsHelper.NormalizeToClientTimezone(Convert.ToDateTime(ts.EndDate)));
                    else
                      timeDescription = String.Format("{0:d}", ClientSettingsHelper.NormalizeToClientTimezone(Convert.ToDateTime(ts.BeginDate)));
                  }

                  // Every signup of the slot counts here, because there are no occurrences to
                  // split them by.
                  var signupCount = ts.Signups == null ? 0 : ts.Signups.Count();
                  var outOfDescription = String.Format("{0} of {1} taken", signupCount, ts.NeededBlocks);

                  var occurrence = new TimeSlotOccurrence()
                  {
                      TimeDescription = timeDescription,
                      OutOfDescription = outOfDescription,
                      Signups = GenerateSignups(ts.Signups, ts.NeededBlocks, Parameters.ShowUnfilledLines)
                  };

                  slotData.Occurrences.Add(occurrence);
                }
              }

              // Slots with no entry are dropped. This covers a slot whose occurrences all fall
              // outside the window, and a slot without occurrences when dates are given.
              if (slotData.Occurrences.Count > 0)
                item.Slots.Add(slotData);
            }
          // Activities whose slots were all dropped give no row.
          if (item.Slots.Count > 0)
            Result.Add(item);
        }

        return Result;
      }
    }

    #endregion

    private List<TimeSlotOccurrenceSignup> GenerateSignups(List<VolunteerSignup.Full> Actual, int Needed, bool ShowExtra)
    {
      var result = new List<TimeSlotOccurrenceSignup>();
      var actualCount = 0;

      if ((Actual != null) && (Actual.Count > 0))
      {
        foreach (var a in Actual)
        {
          result.Add(new TimeSlotOccurrenceSignup()
            {
               Name = a.VolunteerTitle,
               EmailAddress = a.EmailAddress,
               CellPhone = a.CellPhone,
               HomePhone = a.HomePhone,
               Number = actualCount + 1
            });
          actualCount = actualCount + 1;
        }
      }
      
      // When actual signups exceed Needed this goes negative, so no blanks are added and every
      // actual signup is still listed.
      var extraNeeded = Needed - actualCount;

      if (ShowExtra && (extraNeeded > 0))
      {
        for (var i = 0; i < extraNeeded; i++)
        {
          result.Add(new TimeSlotOccurrenceSignup()
          {
            Name="",
            EmailAddress = "",
            CellPhone = "",
            HomePhone = "",
            Number = actualCount + 1
          });
          actualCount = actualCount + 1;

        }
      }

      return result;
    }

    #region Members

    public Guid ActivityID {get;set;}
    public string Title {get;set;}
    public string Description {get;set;}
    public string Instructions {get;set;}
    public string ActivityTypeTitle {get;set;}
    public string VolunteerEventTitle {get;set;}
    /// <summary>
    /// Each slot listed here has at least one occurrence entry, as Run drops the others.
    /// </summary>
    public List<TimeSlot> Slots {get;set;}

    #endregion
  }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A new event with its one occurrence, as entered on the short "Add Event" form or read by the
    /// event import. Save creates both.
    /// </summary>
    public class QuickEvent
    {
        public Guid EventID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Guid? TemplateID { get; set; }
        public bool AllDay { get; set; }
        /// <summary>
        /// Set when the event comes from an import rather than the form.
        /// </summary>
        public bool ForImport { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// The form's parts of the times: the day and the time of day of the beginning and of the end,
        /// each setting its part of BeginDateTime or EndDateTime (a time as the time field's HHmm
        /// number, 900 for 9:00); with Choice "ALLDAY" the event is the whole of AllDayDate.
        /// </summary>
        public string Choice { get; set; }
        public DateTime? AllDayDate { get; set; }
        public DateTime? BeginDate { get { return BeginDateTime.Date; } set { if (value.HasValue) BeginDateTime = value.Value.Date + BeginDateTime.TimeOfDay; } }
        public int? BeginTime { get { return BeginDateTime.ExtractTime(); } set { if (value.HasValue) BeginDateTime = BeginDateTime.Combine(value.Value); } }
        public DateTime? EndDate { get { return EndDateTime.Date; } set { if (value.HasValue) EndDateTime = value.Value.Date + EndDateTime.TimeOfDay; } }
        public int? EndTime { get { return EndDateTime.ExtractTime(); } set { if (value.HasValue) EndDateTime = EndDateTime.Combine(value.Value); } }

        /// <summary>
        /// The calendars the form offers (as Event.App.GetFull lists them) and the ticked ones, the
        /// checkbox group's JSON object keyed by calendar ID; Save puts the event on those.
        /// </summary>
        public List<Calendar.Full> Calendars { get { return Calendar.App.Search(null).PagedData.OrderBy(x => x.Order).ToList(); } }
        public string IncludeCalendars { get; set; }

        /// <summary>
        /// A new quick event for the given times; without them, the coming hour.
        /// </summary>
        public static QuickEvent GetNew(DateTime? BeginDateTime, DateTime? EndDateTime)
        {
            var begin = BeginDateTime ?? DateTime.Now.Date.AddHours(DateTime.Now.Hour + 1);
            return new QuickEvent { EventID = Guid.NewGuid(), BeginDateTime = begin, EndDateTime = EndDateTime ?? begin.AddHours(1) };
        }

        /// <summary>
        /// Saves the event and its occurrence; nothing is kept unless both are saved.
        /// </summary>
        public ValidationResultCollection Save()
        {
            if (Choice == "ALLDAY" && AllDayDate.HasValue)
            {
                AllDay = true;
                BeginDateTime = EndDateTime = AllDayDate.Value.Date;
            }
            using (var ts = TransactionHelper.NewReadCommitted())
            {
                var ev = Event.App.New();
                if (EventID != Guid.Empty) ev.EventID = EventID;
                ev.Title = Title;
                ev.Description = Description;
                ev.TemplateID = TemplateID;
                var results = Event.App.Update(ev);
                EventID = ev.EventID;
                if (results.WasSuccessful && !string.IsNullOrEmpty(IncludeCalendars))
                    results += CalendarJoinEvent.App.ReconcileForEvent(ev.EventID, new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>(IncludeCalendars).Keys.Select(x => new Guid(x)).ToList());

                if (results.WasSuccessful)
                {
                    var occurrence = Occurrence.App.New(ev.EventID, ev.GetSystemClassId());
                    occurrence.Title = Title;
                    occurrence.Description = Description;
                    occurrence.TemplateID = TemplateID;
                    occurrence.AllDay = AllDay;
                    occurrence.BeginDateTime = BeginDateTime;
                    occurrence.EndDateTime = EndDateTime;
                    results += Occurrence.App.Update(occurrence);
                }

                if (results.WasSuccessful)
                {
                    results.Data = ev.EventID;
                    ts.Complete();
                }
                return results;
            }
        }
    }
}

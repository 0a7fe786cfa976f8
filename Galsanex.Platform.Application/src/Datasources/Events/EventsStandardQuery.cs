/*
 * Returns event occurrences joined to their parent events for a set of selected event IDs, one row
 * per occurrence. An occurrence's own title or description is used when set, and the event's is
 * used otherwise. After the query runs, each row's begin and end times are converted to the client
 * timezone and formatted as display strings. The remaining overrides give the datasource its fixed
 * ID, view type and title, and name EventID as the property that links rows to parent metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Datasources.Events
{
    public class EventsStandardQuery : GalsanexDatasourceBase<Event, EventsStandardQuery, EventsStandardQuery>
    {
        public override List<EventsStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (var context = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var occurrences = context.tw_Occurrences;
                var events = context.tw_Events;
                // Rows are filtered only by Selected, and Parameters and modifier do not affect
                // the result; an empty Selected list yields an empty list.
                var list = (from o in occurrences
                            join e in events on o.ParentID equals e.EventID
                            where Selected.Contains(o.ParentID)
                            select new EventsStandardQuery
                            {
                                OccurrenceID = o.OccurrenceID,
                                EventID = e.EventID,
                                Title = o.Title ?? e.Title,
                                Description = o.Description ?? e.Description,
                                BeginDateTime = o.BeginDateTime,
                                EndDateTime = o.EndDateTime
                            }).ToList();
                // This loop runs over the already materialized list, so the timezone conversion
                // and formatting happen in memory for each row.
                foreach (var item in list)
                {
                    // The same converted value fills both placeholders: short date, then " @ ",
                    // then short time, both using the current culture's patterns.
                    item.Begins = string.Format("{0:d} @ {0:t}", ClientSettingsHelper.NormalizeToClientTimezone(item.BeginDateTime));
                    item.Ends = string.Format("{0:d} @ {0:t}", ClientSettingsHelper.NormalizeToClientTimezone(item.EndDateTime));
                }
                return list;
            }
        }

        public override Guid DatasourceID()
        {
            return new Guid("519DB54B-A72E-4F34-9723-B91D8E43EE45");
        }
        
        public override Type ViewName()
        {
            return typeof(EventView);
        }
        
        public override string DatasourceTitle()
        {
            return "Event Query - Basic";
        }
        
        public override string MetaDataParentPropertyName()
        {
            // This must match the EventID property name below, which each row takes from the
            // joined event.
            return "EventID";
        }
        
        /// <summary>
        /// OccurrenceID is kept out of exports, but it is still populated for mapping.
        /// </summary>
        [DoNotExport]
        [ForcePopulateForMapping]
        public Guid OccurrenceID { set; get; }

        public Guid EventID { set; get; }
        
        public string Title { set; get; }
        
        public string Description { set; get; }
        
        /// <summary>
        /// The raw DateTime values are not exported; the formatted Begins and Ends strings carry
        /// the times instead.
        /// </summary>
        [DoNotExport]
        public DateTime BeginDateTime { set; get; }
        
        [DoNotExport]
        public DateTime EndDateTime { set; get; }
        public string Begins { set; get; }
        public string Ends { set; get; }
    }
}

using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  public partial class CalendarUIHelper
  {
    /// <summary>
    /// The occurrence as an event for its detail view: the occurrence's own title and description
    /// where it has them, else the event's, with the event's link, its template and its metadata;
    /// null when there is no such occurrence.
    /// </summary>
    public static CalendarEvent GetEventDetails(Guid OccurrenceID)
    {
      using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
      {
        var found = (from o in ctx.tw_Occurrences
                     join e in ctx.tw_Events on o.ParentID equals e.EventID
                     where o.OccurrenceID == OccurrenceID
                     select new { o, e }).FirstOrDefault();
        if (found == null)
          return null;
        var metadatas = ctx.tw_MetaDataValues.Where(m => m.ParentID == found.e.EventID).ToList().Select(m => new MetaDataValue(m)).ToList();
        return new CalendarEvent
        {
          OccurrenceID = found.o.OccurrenceID,
          Occurrence = found.o,
          Title = !string.IsNullOrEmpty(found.o.Title) ? found.o.Title : found.e.Title,
          Description = !string.IsNullOrEmpty(found.o.Description) ? found.o.Description : found.e.Description,
          Link = found.e.Link,
          ParentID = found.e.EventID,
          ParentSystemClassID = found.o.ParentSystemClassID,
          StartDate = found.o.BeginDateTime,
          EndDate = found.o.EndDateTime,
          AllDay = found.o.AllDay,
          Template = found.e.TemplateID == null ? null : ctx.tw_Templates.FirstOrDefault(t => t.TemplateID == found.e.TemplateID),
          MetaData = MetaDataValue.App.ConvertToDictionary(metadatas)
        };
      }
    }
  }
}

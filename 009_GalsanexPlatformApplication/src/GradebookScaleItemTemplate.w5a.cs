using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class GradebookScaleItemTemplate
    {
        public partial class App
        {
            /// <summary>
            /// The scale items of the gradebook the entry belongs to, highest minimum first (as
            /// GetForCourse orders them).
            /// </summary>
            public static List<GradebookScaleItemTemplate> GetForEntry(Guid GradebookEntryID)
            {
                using (var ctx = NewDataContext)
                {
                    var scales = ctx.tw_GradebookEntries.Where(e => e.GradebookEntryID == GradebookEntryID).Select(e => e.tw_Gradebook.GradebookScaleTemplateID);
                    return ctx.tw_GradebookScaleItemTemplates.Where(i => scales.Contains(i.GradebookScaleTemplateID)).OrderByDescending(i => i.AtLeast)
                        .Select(i => new GradebookScaleItemTemplate(i) { AtLeast = i.AtLeast }).ToList();
                }
            }
        }
    }
}

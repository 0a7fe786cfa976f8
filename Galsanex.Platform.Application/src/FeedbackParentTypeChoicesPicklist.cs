/*
 * Offers two parent types, Course and Teacher. Each is valued by the system class id of a newly
 * created instance, written as a string, and the static fields double as the labels.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FeedbackParentTypeChoicesPicklist : PickList
    {
        public static string COURSE = "Course";
        public static string TEACHER = "Teacher";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() 
            { 
                new PickListItem(COURSE, new Course().GetSystemClassId().ToString()),
                new PickListItem(TEACHER, new Teacher().GetSystemClassId().ToString())
            };
        }
    }
}

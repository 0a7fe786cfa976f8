/*
 * Offers three fixed ways of taking attendance: by school day, by course, or both. Each value is
 * one of the public code constants, so callers compare a selected value against those constants
 * rather than against the display text.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class AttendanceTakenForPickList : PickList
    {
        public const string BySchoolDayOnly = "SCHOOLDAYONLY";
        public const string ByCourseOnly = "COURSEONLY";
        public const string BySchoolDayAndCouse = "SCHOOLDAYANDCOURSE";

        public override List<PickListItem> GetItems(object key)
        {

            return new List<PickListItem>() 
            { 
                 new PickListItem("By School Day Only", BySchoolDayOnly),
                 new PickListItem("By Course Only", ByCourseOnly),
                 new PickListItem("By School Day AND Course", BySchoolDayAndCouse)
            };
        }
    }
}

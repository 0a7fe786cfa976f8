/*
 * Offers a fixed list of five course default-view choices. Each has a readable label and is valued
 * by one of the public string constants, so callers can compare a stored selection against those
 * constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CanvasCourseDefaultViewPickList : PickList
    {
        /// <summary>
        /// These strings are the values a selection stores. The list shows Assignments before
        /// Syllabus, the reverse of the order these constants are declared in.
        /// </summary>
        public const string FEED = "feed";
        public const string WIKI = "wiki";
        public const string MODULES = "modules";
        public const string SYLLABUS = "syllabus";
        public const string ASSIGNMENTS = "assignments";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> toReturn = new List<PickListItem>();

            toReturn.Add(new PickListItem("Recent Activity Dashboard", FEED));
            toReturn.Add(new PickListItem("Course Wiki", WIKI));
            toReturn.Add(new PickListItem("Course Modules/Sections Page", MODULES));
            toReturn.Add(new PickListItem("Course Assignments List", ASSIGNMENTS));
            toReturn.Add(new PickListItem("Course Syllabus Page", SYLLABUS));

            return toReturn;
        }
    }
}

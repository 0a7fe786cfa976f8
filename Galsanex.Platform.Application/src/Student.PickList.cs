/*
 * Supplies a pick list of students for selection controls. GetItems runs a student search sorted
 * by person title and turns each result into an item labelled "title (identification)", with the
 * student ID string as its value. The list reports Student as its operating type and StudentView
 * as its finder. The file also declares plain data holders for a student's timeline and its dated
 * events.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, tw_Student>, IFilterable, ITitleExpression<tw_Student>
    {
        public class StudentPickList : PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> results = new List<PickListItem>();
                // No filter is built here; starting from a null modifier, only a default sort on
                // PersonTitle is applied.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, nameof(Student.Full.PersonTitle));
                var payload = Student.App.Search(qm);

                if (payload == null || payload.TotalRecords == 0)
                {
                    // A null or empty result gives one placeholder item with a null value instead
                    // of an empty list.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (Student.Full s in payload)
                {
                    results.Add(new PickListItem(string.Format("{0} ({1})", s.PersonTitle, s.StudentIdentification),s.StudentID.ToString()));
                }

                return results;
            }

            public override Type OperatingOnType
            {
                get { return typeof(Student); }
                // Assignments are ignored, so the type always stays Student.
                set { }
            }


            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.StudentView);
                }
            }
        }
        
    }
    public class StudentTimeLine
    {
        public Guid StudentID { get; set; }
        public Guid? PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<StudentTimeLineEvent> Events { get; set; }
    }
    public class StudentTimeLineEvent
    {
        public DateTime Occurred { get; set; }
        public string Label { get; set; }
        public string IconUrl { get; set; }
        public string Color { get; set; }
    }
}

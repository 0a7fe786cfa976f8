/*
 * Builds a picklist of every student returned by an unfiltered Student search, sorted by name, and
 * reports Student as the type it works on and StudentView as its finder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a picklist of all of the students in the system
    /// </summary>
    public class AllStudentsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
           
            List<PickListItem> list = new List<PickListItem>();

            var result = Student.App.Search();
            // A null result or zero TotalRecords yields a single placeholder item rather than an
            // empty list, so the list shown is never blank.
            if (result == null || result.TotalRecords == 0)
            {
                return new List<PickListItem>() { new PickListItem("None to display") };
            }            

            foreach (var item in result.OrderBy(x => x.PersonTitle))
            {
                // Text is PersonTitle followed by StudentIdentification in parentheses, e.g. A and
                // S1 give "A (S1)"; the value is the StudentID as a string.
                list.Add(new PickListItem(string.Format("{0} ({1})", item.PersonTitle, item.StudentIdentification), item.StudentID.ToString()));
            }

            return list;
        }

        public override Type OperatingOnType
        {
            get
            {
                return typeof(Student);
            }
            // Assignments are ignored, so the type always stays Student.
            set
            {
            }
        }
               
        public override Type FinderType
        {
            get
            {
                return typeof(StudentView);

            }
        }
    }
}

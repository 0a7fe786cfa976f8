/*
 * Turns the rows of an enrollment query into one choice per student, labelled with
 * AdmissionPersonTitle and valued with an EnrollmentID. A key that is not a ParameterDictionary
 * yields null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class StudentsForEnrollmentQueryReportsPickList : Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            Galsanex.Common.Lib.ParameterDictionary args = key as Galsanex.Common.Lib.ParameterDictionary;
            if (args != null)
            {
                List<Enrollment.Full> rows = Enrollment.App.RunEnrollmentQueryforPicklist(args);
                // GroupBy keeps the first row for each StudentID, in query order.
                return rows.GroupBy(x => x.StudentID).Select(x => x.FirstOrDefault()).Select(x => new Common.Admin.Views.PickListItem(x.AdmissionPersonTitle, x.EnrollmentID.ToString())).ToList();
            }
            else
                return null;
        }
    }
}

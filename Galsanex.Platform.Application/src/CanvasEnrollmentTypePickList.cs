/*
 * Fixed two-entry list of Canvas enrollment kinds, each shown with a short label and stored as the
 * matching constant.
 */
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    #region CanvasEnrollmentTypePickList

    public class CanvasEnrollmentTypePickList : PickList
    {
        /// <summary>
        /// These constants are the stored values, and GetItems shows them as Student and Teacher.
        /// </summary>
        public const string StudentEnrollment = "StudentEnrollment";
        public const string TeacherEnrollment = "TeacherEnrollment";
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> dl = new List<PickListItem>();

            dl.Add(new PickListItem("Student", StudentEnrollment));
            dl.Add(new PickListItem("Teacher", TeacherEnrollment));

            return dl;
        }
    }
    #endregion
}

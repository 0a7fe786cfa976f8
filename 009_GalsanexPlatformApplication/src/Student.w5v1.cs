using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App
        {
            /// <summary>
            /// The course's current students (those who have left are hidden).
            /// </summary>
            public static PagedResult<Full> GetListByCourseID(Guid CourseID)
            {
                return GetListByCourseID(CourseID, null, CourseShowLeftPickList.HideAttrition, null);
            }
        }
    }
}

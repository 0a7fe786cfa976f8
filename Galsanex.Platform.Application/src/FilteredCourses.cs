namespace Galsanex.Platform.Application.Course_Service
{
    /// <summary>
    /// The filters of the filtered course list; the course pick list reads its parameters under
    /// these names.
    /// </summary>
    public class FilteredCourses
    {
        public class Selector
        {
            public class filters
            {
                public System.Guid? TeacherID { get; set; }
                public System.Guid? ProgramID { get; set; }
            }
        }
    }
}

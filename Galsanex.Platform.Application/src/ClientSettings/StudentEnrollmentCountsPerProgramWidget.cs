/*
 * Defines a boolean Enrollments setting for showing the student enrollment counts per program
 * widget, under the key dashboard.program.enrollments. Its database default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentEnrollmentCountsPerProgramWidget : ClientSettingBase<bool, StudentEnrollmentCountsPerProgramWidget>
    {
        public override string Title => "Show Student Enrollment Counts Per Program Widget";
        public override string Key => "dashboard.program.enrollments";
        public override string CategoryTitle => "Enrollments";
        public override string DefaultValueForDatabase => "false";
    }
}

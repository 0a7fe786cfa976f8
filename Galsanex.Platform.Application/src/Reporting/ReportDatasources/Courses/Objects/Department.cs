/*
 * Declares an empty internal Department class.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Courses.Objects
{
    class Department
    {
    }
}

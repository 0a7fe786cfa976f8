/*
 * One display line used as an email or phone entry in DirectoryByLastNameParent's lists.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class DirectoryByLastNameEmailOrPhone
    {
        public string Display { get; set; }
    }
}

namespace Galsanex.Platform.Application
{
    public partial class ReportsForCategoryPickList
    {
        /// <summary>The key GetItems reads the category code from.</summary>
        public const string PROPERTY_REPORT_CATEGORY_CODE = "ReportCategoryCode";
    }
}

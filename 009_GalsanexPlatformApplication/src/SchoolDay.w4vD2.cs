namespace Galsanex.Platform.Application
{
    public partial class SchoolDay
    {
        /// <summary>
        /// The date a school-day list opens at; the academic year's form maps its BeginDate here.
        /// </summary>
        public string StartDate { get; set; }
    }
}

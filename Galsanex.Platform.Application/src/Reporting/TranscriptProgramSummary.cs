/*
 * Holds credit and GPA figures for one scope; GetProgramSummary fills every field per term, while
 * the overall and term summaries set only the totals.
 */
namespace Galsanex.Platform.Application.Reporting
{
    public class TranscriptProgramSummary
    {
        public decimal CreditsEarned { get; set; }
        public decimal GPA { get; set; }
        public decimal WeightedGPA { get; set; }

        public string ProgramTitle { get; set; }
        public string TermTitle { get; set; }
        public decimal OverallGPA { get; set; }
        public decimal WeightedOverallGPA { get; set; }
    }
}

namespace Galsanex.Common.EvaluationMatrix
{
    /// <summary>
    /// How an individual enrollment's evaluation matrices are shown on a report; the end of
    /// semester report with student feedback starts its Style parameter at Full.
    /// </summary>
    public class EvaluationMatrixIndividualEnrollmentReportState
    {
        public enum PreferredEvaluationView
        {
            Full
        }
    }
}

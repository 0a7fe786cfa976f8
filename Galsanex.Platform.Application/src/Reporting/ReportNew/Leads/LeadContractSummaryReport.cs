namespace Galsanex.Platform.Application.Reporting.ReportNew.Leads
{
    /// <summary>
    /// The summary of the selected lead contracts: the contracts' multi-part form instances
    /// (MultiPartFormInstanceID or MultiPartFormInstanceIDList) printed with the multi-part form
    /// layout, without the unofficial-copy flag the contract download sets.
    /// </summary>
    public class LeadContractSummaryReport : MultiPartForms.MultiPartFormsReport
    {
    }
}

/*
 * Produces the per-sub-role donation summary that counts only the highest role of each member in a
 * donor profile. ValidateParameters insists on a school year before Run is called. Run maps the
 * shared S01 parameters onto a SubRoleSummary.Parameters object, turns each role checkbox JSON
 * into sub-role IDs through AsSelected, and fills the custom filters from client settings when
 * their flags allow. RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted computes the figures,
 * and SubRoleSummaryBySubRoles.Create turns them into report rows using the same priorities.
 */
using JalmeVo.APIs.Reports.Development;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// Uses the S01 parameter type, so the same input form drives this datasource as the other role
    /// summaries.
    /// </summary>
    public class S03SummaryQueryVersion2 : GalsanexReportDatasourceBase<S01SummaryQueryVersion2.Parameters, SubRoleSummaryBySubRoles>
    {
        /// <summary>
        /// Rejects only an empty SuperTermID, reported against that field; other values pass
        /// unchecked.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(S01SummaryQueryVersion2.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            if (Parameters.SuperTermID == System.Guid.Empty)
                Results.AddResult("SuperTermID", "Please provide a School Year.");

            return Results;
        }

        /// <summary>
        /// Returns the sub-role IDs selected in a JSON object of GUID keys. Null or empty input
        /// gives an empty list. Example: {"A":"1","B":"0"} selects A; if role type A has sub-roles
        /// X and Y the result is [X, Y], else it stays [A].
        /// </summary>
        public static List<System.Guid> AsSelected(string Json)
        {
            List<System.Guid> result = null;

            try
            {
                result = new List<System.Guid>();

                if (!string.IsNullOrEmpty(Json))
                {
                    JavaScriptSerializer json_serializer = new JavaScriptSerializer();
                    var Dictionary = json_serializer.Deserialize<ParameterDictionary>(Json);
                    foreach (var key in Dictionary.Keys)
                    {
                        // Matching is on the string form, so only a value that converts to exactly
                        // "1" counts as selected.
                        if (System.Convert.ToString(Dictionary[key]) == "1")
                            result.Add(new System.Guid(key));
                    }
                    // Selected keys are looked up as application role type IDs; a null or empty
                    // lookup leaves the role type IDs themselves in the result.
                    var SubRoles = SubRole.App.GetListForApplicationRoleTypeIDs(result);
                    if ((SubRoles != null) && (SubRoles.Count > 0))
                        result = SubRoles.Select(x => x.SubRoleID).ToList();
                }
            }
            catch (System.Exception ex)
            {
                // Failures from deserialising, GUID parsing or the sub-role lookup all surface as
                // one Exception whose text carries the inner message.
                throw new System.Exception("There was a problem converting the Json Dictionary to a list of selected GUIDs:  " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Builds query parameters from the form and returns the sub-role rows, using the default
        /// priorities for both the highest-role summary and row creation.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> Run(S01SummaryQueryVersion2.Parameters parameters)
        {
            SubRolePriorities Priorities = SubRolePriorities.DefaultSubRoles; 

            var p = new SubRoleSummary.Parameters();
            // The copy runs first; the assignments below replace the role selections with parsed
            // lists.
            p.CopyProperties(parameters);
            
            p.IncludeAlumni = AsSelected(parameters.IncludeAlumniJson);
            p.IncludeAdvisor = AsSelected(parameters.IncludeAdvisorJson);
            // Current guardians are passed through directly instead of being parsed from JSON.
            p.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            p.IncludeEmployees = AsSelected(parameters.IncludeEmployeesJson);
            p.IncludeGrandparentOfAlumni = AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            p.IncludeGuardianOfAlumni = AsSelected(parameters.IncludeGuardianOfAlumniJson);
            p.IncludeOtherFamilyOfAlumni = AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            p.IncludeStudents = AsSelected(parameters.IncludeStudentsJson);
            p.IncludeTeachers = AsSelected(parameters.IncludeTeachersJson);
                       
            // A false Include flag leaves the custom filter null; otherwise its ID is read from
            // client settings.
            p.CustomFilter1 = parameters.IncludeCustomFilter1 == false ? null : ClientSettings.CustomRole1FilterID.GetValue();
            p.CustomFilter2 = parameters.IncludeCustomFilter2 == false ? null : ClientSettings.CustomRole2FilterID.GetValue();
            p.CustomFilter3 = parameters.IncludeCustomFilter3 == false ? null : ClientSettings.CustomRole3FilterID.GetValue();

            // Counts only each profile member's highest role, ranked by the priorities passed in.
            var results = RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted.RunSubRoleSummary(p, Priorities);

            // Unlike S02, the dates come from the copied object p, which holds whatever
            // CopyProperties moved across.
            return SubRoleSummaryBySubRoles.Create(p, results, p.DonatedOnBeginDate, p.DonatedOnEndDate, Priorities, SelectedIDs);
        }

        /// <summary>
        /// Per-sub-role figures held as settable properties, with decimal and Formatted string
        /// pairs for each percentage; Run does not fill them.
        /// </summary>
        public System.Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }
        public int TotalNumberInSubRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInSubRole { get; set; }
        public int TotalNumberOfDonationsBySubRole { get; set; }
        public decimal TotalAmountDonatedBySubRole { get; set; }
        public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }
        public decimal AverageDonatedAmountPerDonation { get; set; }
        public decimal PledgeAmountPaid { get; set; }
        public decimal PledgeRemainingAmount { get; set; }
        public decimal AmountMatched { get; set; }
        public decimal AmountResponsible { get; set; }
        public decimal PercentOfSubRoleThatGave { get; set; }
        public decimal PercentOfAllSubRolesByQuantity { get; set; }
        public decimal PercentOfAllSubRolesByAmountDonated { get; set; }
        public decimal PercentOfAllSubRolesByAmountResponsible { get; set; }
        public string PercentOfSubRoleThatGaveFormatted { get; set; }
        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }
        public string FilterDescription { get; set; }
    }
}

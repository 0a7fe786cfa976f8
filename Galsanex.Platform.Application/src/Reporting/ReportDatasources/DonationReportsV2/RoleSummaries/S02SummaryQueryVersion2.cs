/*
 * Builds a donation report of giving summarised per sub-role, counting every role of hard-credit
 * donors. The reporting framework calls ValidateParameters to require a school year, then Run. Run
 * copies the shared S01SummaryQueryVersion2 parameters into a SubRoleSummary.Parameters object,
 * converts each role checkbox JSON into a list of sub-role IDs through AsSelected, and resolves
 * the three custom filters from client settings. It passes the result to
 * RoleSummaryAllRolesOfHardCreditDonorsCounted and shapes the rows with
 * SubRoleSummaryBySubRoles.Create. No state is kept between calls apart from the settable
 * properties at the end of the class.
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
    /// Datasource that takes the S01 parameter type and yields SubRoleSummaryBySubRoles rows, so it
    /// is driven by the same parameter form as the other summary queries.
    /// </summary>
    public class S02SummaryQueryVersion2 : GalsanexReportDatasourceBase<S01SummaryQueryVersion2.Parameters, SubRoleSummaryBySubRoles>
    {
        /// <summary>
        /// Only SuperTermID is checked, and an empty GUID is reported against that field name;
        /// every other parameter is accepted as given.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(S01SummaryQueryVersion2.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            if (Parameters.SuperTermID == System.Guid.Empty)
                Results.AddResult("SuperTermID", "Please provide a School Year.");

            return Results;
        }

        /// <summary>
        /// Turns a checkbox JSON object into GUIDs. A null or empty string returns an empty list,
        /// not null. Example: {"A":1,"B":0} keeps only key A. Sub-roles for role type A are then
        /// looked up, so [A] becomes, say, [X, Y], or stays [A] if the lookup finds none.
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
                    // Keys must be GUID strings, because each selected key is passed to the Guid
                    // constructor; a malformed key throws and ends up in the catch below.
                    var Dictionary = json_serializer.Deserialize<ParameterDictionary>(Json);
                    foreach (var key in Dictionary.Keys)
                    {
                        // The value is compared as text, so a number 1 or a string "1" selects a
                        // key, but true or 2 does not.
                        if (System.Convert.ToString(Dictionary[key]) == "1")
                            result.Add(new System.Guid(key));
                    }
                    // The selected IDs are treated as application role type IDs here and are
                    // swapped for their sub-role IDs, so callers get sub-role IDs whenever the
                    // lookup returns any.
                    var SubRoles = SubRole.App.GetListForApplicationRoleTypeIDs(result);
                    if ((SubRoles != null) && (SubRoles.Count > 0))
                        result = SubRoles.Select(x => x.SubRoleID).ToList();
                }
            }
            catch (System.Exception ex)
            {
                // Any parse, GUID or lookup failure is rethrown as a plain Exception, and only the
                // inner exception's message is kept in the new text.
                throw new System.Exception("There was a problem converting the Json Dictionary to a list of selected GUIDs:  " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Builds the summary query parameters from the form values and returns one list of
        /// sub-role rows. The default sub-role priorities are used both for running the summary and
        /// for shaping the rows.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> Run(S01SummaryQueryVersion2.Parameters parameters)
        {
            SubRolePriorities Priorities = SubRolePriorities.DefaultSubRoles; 

            var p = new SubRoleSummary.Parameters();
            // Matching values are copied first, so the Include assignments that follow overwrite
            // whatever the copy put into those properties.
            p.CopyProperties(parameters);
            
            p.IncludeAlumni = AsSelected(parameters.IncludeAlumniJson);
            p.IncludeAdvisor = AsSelected(parameters.IncludeAdvisorJson);
            // Current guardians arrive as a ready value rather than JSON, so they skip AsSelected.
            p.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            p.IncludeEmployees = AsSelected(parameters.IncludeEmployeesJson);
            p.IncludeGrandparentOfAlumni = AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            p.IncludeGuardianOfAlumni = AsSelected(parameters.IncludeGuardianOfAlumniJson);
            p.IncludeOtherFamilyOfAlumni = AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            p.IncludeStudents = AsSelected(parameters.IncludeStudentsJson);
            p.IncludeTeachers = AsSelected(parameters.IncludeTeachersJson);
                       
            // Each custom filter is null when its Include flag is false; otherwise the ID comes
            // from the matching client setting.
            p.CustomFilter1 = parameters.IncludeCustomFilter1 == false ? null : ClientSettings.CustomRole1FilterID.GetValue();
            p.CustomFilter2 = parameters.IncludeCustomFilter2 == false ? null : ClientSettings.CustomRole2FilterID.GetValue();
            p.CustomFilter3 = parameters.IncludeCustomFilter3 == false ? null : ClientSettings.CustomRole3FilterID.GetValue();

            // This summary counts all roles of hard-credit donors; the sibling queries differ
            // mainly in this call.
            var results = RoleSummaryAllRolesOfHardCreditDonorsCounted.RunSubRoleSummary(p, Priorities);

            // The date range is read from the incoming parameters, not from the copied object p.
            return SubRoleSummaryBySubRoles.Create(p, results, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, Priorities, SelectedIDs);            
        }

        /// <summary>
        /// Settable properties for one sub-role's figures, each percentage held both as a decimal
        /// and as a Formatted string; nothing in this class computes or assigns them.
        /// </summary>
        public System.Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }
        public string RoleTitle { get; set; }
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

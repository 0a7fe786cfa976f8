/*
 * Produces the per-sub-role donation summary that counts every role of each member in a donor
 * profile. The framework validates that a school year is given, then calls Run. Run copies the
 * shared S01 parameters into a SubRoleSummary.Parameters object, replaces each role selection with
 * the sub-role IDs that AsSelected derives from checkbox JSON, and sets the three custom filters
 * from client settings when enabled. RoleSummaryAllRolesOfEachMemberInDonorProfileCounted produces
 * the figures and SubRoleSummaryBySubRoles.Create formats them, both with the default priorities.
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
    /// Shares the S01 parameter type with the sibling role summaries, so one form drives them all.
    /// </summary>
    public class S04SummaryQueryVersion2 : GalsanexReportDatasourceBase<S01SummaryQueryVersion2.Parameters, SubRoleSummaryBySubRoles>
    {
        /// <summary>
        /// The school year, SuperTermID, is the only required value; an empty GUID adds a result
        /// under that field.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(S01SummaryQueryVersion2.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            if (Parameters.SuperTermID == System.Guid.Empty)
                Results.AddResult("SuperTermID", "Please provide a School Year.");

            return Results;
        }

        /// <summary>
        /// Parses checkbox JSON into sub-role IDs. Null or empty input yields an empty list.
        /// Example: {"A":1,"B":1} gives [A, B]; these role type IDs are then replaced by all their
        /// sub-role IDs if the lookup finds any, and kept as is if it finds none.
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
                        // Values are compared as strings, so only values that convert to "1" are
                        // selected, and each selected key must parse as a GUID.
                        if (System.Convert.ToString(Dictionary[key]) == "1")
                            result.Add(new System.Guid(key));
                    }
                    // Expands role type IDs into sub-role IDs, so a selection of one role type can
                    // become several IDs.
                    var SubRoles = SubRole.App.GetListForApplicationRoleTypeIDs(result);
                    if ((SubRoles != null) && (SubRoles.Count > 0))
                        result = SubRoles.Select(x => x.SubRoleID).ToList();
                }
            }
            catch (System.Exception ex)
            {
                // Every failure is rewrapped into a plain Exception that repeats only the inner
                // message.
                throw new System.Exception("There was a problem converting the Json Dictionary to a list of selected GUIDs:  " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Maps the form onto summary parameters and returns the rows for every role of each
        /// profile member, with default priorities used in both steps.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> Run(S01SummaryQueryVersion2.Parameters parameters)
        {
            SubRolePriorities Priorities = SubRolePriorities.DefaultSubRoles;

            var p = new SubRoleSummary.Parameters();
            // Copied first so that the parsed selections below take precedence over copied values.
            p.CopyProperties(parameters);

            p.IncludeAlumni = AsSelected(parameters.IncludeAlumniJson);
            p.IncludeAdvisor = AsSelected(parameters.IncludeAdvisorJson);
            // Current guardians need no JSON parsing and are assigned directly.
            p.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            p.IncludeEmployees = AsSelected(parameters.IncludeEmployeesJson);
            p.IncludeGrandparentOfAlumni = AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            p.IncludeGuardianOfAlumni = AsSelected(parameters.IncludeGuardianOfAlumniJson);
            p.IncludeOtherFamilyOfAlumni = AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            p.IncludeStudents = AsSelected(parameters.IncludeStudentsJson);
            p.IncludeTeachers = AsSelected(parameters.IncludeTeachersJson);

            // Custom filters stay null while their flags are false; otherwise their IDs come from
            // client settings.
            p.CustomFilter1 = parameters.IncludeCustomFilter1 == false ? null : ClientSettings.CustomRole1FilterID.GetValue();
            p.CustomFilter2 = parameters.IncludeCustomFilter2 == false ? null : ClientSettings.CustomRole2FilterID.GetValue();
            p.CustomFilter3 = parameters.IncludeCustomFilter3 == false ? null : ClientSettings.CustomRole3FilterID.GetValue();

            // Each member can add to several sub-roles here, because all of their roles are
            // counted.
            var results = RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunSubRoleSummary(p, Priorities);

            // Dates are taken from p after the copy, as in S03.
            return SubRoleSummaryBySubRoles.Create(p, results, p.DonatedOnBeginDate, p.DonatedOnEndDate, Priorities, SelectedIDs);
        }

        /// <summary>
        /// Settable per-sub-role figures, with each percentage kept both as a decimal and as a
        /// Formatted string; nothing here computes them.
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

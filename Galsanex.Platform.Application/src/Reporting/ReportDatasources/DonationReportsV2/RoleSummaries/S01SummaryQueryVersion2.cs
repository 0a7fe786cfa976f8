/*
 * Report datasource that turns the report form's parameters into a sub-role donation summary. The
 * form sends several role selections as JSON dictionaries, which AsSelected turns into lists of
 * sub-role IDs. Run copies the form values into the sub-role summary parameters, replaces each
 * selection with its ID list and sets the custom filters from client settings. It then runs the
 * summary query with the default sub-role priorities and passes the result to
 * SubRoleSummaryBySubRoles.Create. The class also declares per-sub-role result properties.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Script.Serialization;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Validation;

    public class S01SummaryQueryVersion2 : GalsanexReportDatasourceBase<S01SummaryQueryVersion2.Parameters, SubRoleSummaryBySubRoles>
    {
        /// <summary>
        /// Form values as received; the Json-suffixed members hold dictionaries that are parsed
        /// before the query runs, and the bool flags are passed on unchanged or used to pick custom
        /// filters.
        /// </summary>
        public class Parameters
        {
            public string AnonymousDonationChoice { get; set; }
            public Guid? AppealID { get; set; }
            public Guid? CampaignID { get; set; }
            public string CreditType { get; set; }
            public Guid? CustomFilter1 { get; set; }
            public Guid? CustomFilter2 { get; set; }
            public Guid? CustomFilter3 { get; set; }
            public string DonatedOnBeginDate { get; set; }
            public string DonatedOnEndDate { get; set; }
            public string DonationType { get; set; }
            public Guid? FundID { get; set; }
            public bool HighestRoleOnly { get; set; }
            public string IncludeAdvisorJson { get; set; }
            public string IncludeAlumniJson { get; set; }
            public bool IncludeCompanies { get; set; }
            public bool IncludeCurrentGrandparents { get; set; }
            public bool IncludeCurrentGuardians { get; set; }
            public string IncludeEmployeesJson { get; set; }
            public string IncludeGrandparentOfAlumniJson { get; set; }
            public string IncludeGuardianOfAlumniJson { get; set; }
            public bool IncludeOtherFamily { get; set; }
            public string IncludeOtherFamilyOfAlumniJson { get; set; }
            public bool IncludePeopleNotInAnyRole { get; set; }
            public string IncludeStudentsJson { get; set; }
            public string IncludeTeachersJson { get; set; }
            public bool IncludeCustomFilter1 { get; set; }
            public bool IncludeCustomFilter2 { get; set; }
            public bool IncludeCustomFilter3 { get; set; }
            public string InKindChoice { get; set; }
            public Guid SuperTermID { get; set; }
        }

        #region Validation
        /// <summary>
        /// Checks one rule: a school year must be chosen; the error is keyed by the SuperTermID
        /// property name.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var response = ValidationResultCollection.Success;
            if (Parameters.SuperTermID == Guid.Empty)
                response.AddResult(nameof(Parameters.SuperTermID), "Please provide a School Year.");

            return response;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Keeps the keys whose value converts to the string "1" and parses each as a Guid; null or
        /// empty input gives an empty list without any lookup. Example: a dictionary with keys A
        /// set to "1" and B set to "0" selects only A.
        /// </summary>
        public static List<Guid> AsSelected(string Json)
        {
            try
            {
                var response = new List<Guid>();
                if (!string.IsNullOrEmpty(Json))
                {
                    var serializer = new JavaScriptSerializer();
                    var dict = serializer.Deserialize<ParameterDictionary>(Json);
                    foreach (var key in dict.Keys)
                        if (Convert.ToString(dict[key]) == "1")
                            response.Add(new Guid(key));

                    // The keys are treated as application role type IDs, and when matching
                    // sub-roles exist the list is replaced by their SubRoleIDs; with no match, the
                    // parsed key GUIDs are returned unchanged.
                    var roles = SubRole.App.GetListForApplicationRoleTypeIDs(response);
                    if (roles != null && roles.Count > 0)
                        response = roles.Select(x => x.SubRoleID).ToList();
                }

                return response;
            }
            catch (Exception ex)
            {
                // Any failure, including a key that is not a valid GUID, is rethrown as a plain
                // Exception carrying only the original message.
                throw new Exception("There was a problem converting the Json Dictionary to a list of selected GUIDs:  " + ex.Message);
            }
        }
        #endregion

        #region Overrides of GalsanexReportDatasourceBase<Parameters,SubRoleSummaryBySubRoles>
        /// <summary>
        /// The order matters: the bulk property copy runs first, and the explicit assignments after
        /// it take precedence over whatever it copied.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> Run(Parameters parameters)
        {
            var Priorities = JalmeVo.APIs.Reports.Development.SubRolePriorities.DefaultSubRoles;
            var NewParameters = new JalmeVo.APIs.Reports.Development.SubRoleSummary.Parameters();
            NewParameters.CopyProperties(parameters);
            // Each selection list is rebuilt from its JSON so the query receives GUID lists
            // instead of raw strings.
            NewParameters.IncludeAlumni = AsSelected(parameters.IncludeAlumniJson);
            NewParameters.IncludeAdvisor = AsSelected(parameters.IncludeAdvisorJson);
            NewParameters.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            NewParameters.IncludeEmployees = AsSelected(parameters.IncludeEmployeesJson);
            NewParameters.IncludeGrandparentOfAlumni = AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            NewParameters.IncludeGuardianOfAlumni = AsSelected(parameters.IncludeGuardianOfAlumniJson);
            NewParameters.IncludeOtherFamilyOfAlumni = AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            NewParameters.IncludeStudents = AsSelected(parameters.IncludeStudentsJson);
            NewParameters.IncludeTeachers = AsSelected(parameters.IncludeTeachersJson);
            // A custom filter is set to the client's configured ID only when its Include flag is
            // on; otherwise it is null, which replaces any copied value.
            NewParameters.CustomFilter1 = parameters.IncludeCustomFilter1 ? Galsanex.Platform.Application.ClientSettings.CustomRole1FilterID.GetValue() : null;
            NewParameters.CustomFilter2 = parameters.IncludeCustomFilter2 ? Galsanex.Platform.Application.ClientSettings.CustomRole2FilterID.GetValue() : null;
            NewParameters.CustomFilter3 = parameters.IncludeCustomFilter3 ? Galsanex.Platform.Application.ClientSettings.CustomRole3FilterID.GetValue() : null;
            var RoleSummaries = JalmeVo.APIs.Reports.Development.RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunSubRoleSummary(NewParameters, Priorities);
            // The original date strings are passed alongside the converted parameters for use in
            // Create's pledge payment filtering.
            var response = SubRoleSummaryBySubRoles.Create(
                NewParameters,
                RoleSummaries,
                parameters.DonatedOnBeginDate,
                parameters.DonatedOnEndDate,
                Priorities,
                SelectedIDs);

            return response;
        }
        #endregion

        /// <summary>
        /// Per-sub-role result values, each one paired with its role-level counterpart in
        /// RoleSummaryByRoles.
        /// </summary>
        public Guid SubRoleID { get; set; }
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

        /// <summary>
        /// Unlike the role-level class, these formatted strings are plain properties and hold only
        /// what the code that builds the row assigns to them.
        /// </summary>
        public string PercentOfSubRoleThatGaveFormatted { get; set; }

        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }

        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }

        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }

        public string FilterDescription { get; set; }
    }
}

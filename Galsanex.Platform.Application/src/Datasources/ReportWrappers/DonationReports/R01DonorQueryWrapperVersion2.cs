/*
 * Builds donor-level R01 rows from one merged Parameters object, in the same way as the donation
 * source. GetRawData applies the outer dictionary and then the nested "ReportParameters"
 * dictionary, and pins the role limit to Selected. It sets each of the three custom role filters
 * from a client setting when IncludeFilter finds its flag. It then runs RunForDonors with the
 * default role priorities and wraps the result with RoleSummaryByDonors.Create. The remaining
 * overrides supply the view type, a fixed ID and the title.
 */
using System;
using System.Collections.Generic;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Donor-level counterpart of the donation source. It handles parameters the same way, but rows
    /// come from RunForDonors.
    /// </summary>
    public class R01DonorQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByDonors, R01DonorQueryWrapperVersion2>
    {
        #region "Methods"

        /// <summary>
        /// Order matters as in the donation source. Both dictionaries are applied first, so the
        /// Selected role limit and the custom filters assigned afterwards are the values used.
        /// </summary>
        public override List<RoleSummaryByDonors> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            Parameters rolePriorities = new Parameters();
            rolePriorities.ApplyDictionary(Parameters);
            rolePriorities.LoadAdditionalData = true;
            Dictionary<string, object> parameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);

            // The nested dictionary is applied after the outer one, so for a key present in both,
            // the nested value is the one read last.
            if (parameters != null) rolePriorities.ApplyDictionary(parameters);

            rolePriorities.RunForTheseRolesOnly = Selected;

            // arguments refers to the same object as rolePriorities, so the filters set through it
            // reach both RunForDonors and Create.
            Parameters arguments = rolePriorities;

            // Only a boxed true turns the filter on; anything else leaves it null.
            arguments.CustomFilter1 = IncludeFilter(parameters, "IncludeCustomFilter1") ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter2 = IncludeFilter(parameters, "IncludeCustomFilter2") ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter3 = IncludeFilter(parameters, "IncludeCustomFilter3") ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : default(Guid?);

            // The same priorities instance goes to the run and to Create, so both use one role
            // ordering.
            RolePriorities priorities = RolePriorities.DefaultRoles;

            List<RoleSummaryByDonor> summaries = RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunForDonors(rolePriorities, priorities);

            // The date range is read back from rolePriorities, so it reflects both applied
            // dictionaries.
            return RoleSummaryByDonors.Create(rolePriorities, summaries, rolePriorities.DonatedOnBeginDate, rolePriorities.DonatedOnEndDate, priorities);
        }

        /// <summary>
        /// Returns true only when the key exists and holds a boxed true. For example, true gives
        /// true, while false, null, the string "true" or a missing key gives false, because as
        /// bool? yields null for a non-bool and null == true is false. A null dictionary also gives
        /// false.
        /// </summary>
        private static bool IncludeFilter(Dictionary<string, object> parameters, string key)
        {
            object value;
            return parameters != null && parameters.TryGetValue(key, out value) && value as bool? == true;
        }

        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // Fixed identifier, distinct from the donation and role summary sources.
            return new Guid("FD1A75D8-4F1B-4103-8EEB-1C3DD2BC8BE5");
        }

        public override string DatasourceTitle()
        {
            return "R01: Donors Summary";
        }

       
        /// <summary>
        /// There is no metadata parent property. Unlike the donation source, there is no explicit
        /// metadata list property override.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// Fields of one donor row. Unlike the donation source, there are no formatted money
        /// properties and no metadata list here.
        /// </summary>
        public Guid DonorID{ get; set; }
        public string DonorType { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        public string RolesCounted { get; set; }
        public string MemberOfDonorProfiles { get; set; }
        public string AddressGreeting { get; set; }
        public string FullAddress { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressCity { get; set; }
        public string AddressRegion { get; set; }
        public string AddressPostalCode { get; set; }
        public string AddressCountry { get; set; }
        public string EmailAddress { get; set; }
        public string Phone { get; set; }
        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        public string FilterDescription { get; set; }


        #endregion



    }
}

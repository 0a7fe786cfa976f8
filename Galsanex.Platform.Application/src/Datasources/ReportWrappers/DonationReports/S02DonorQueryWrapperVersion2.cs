/*
 * Exposes the S02 donor-level report as a datasource. GetRawData builds its parameters exactly as
 * the donation wrapper does: it merges the top-level dictionary, then any nested
 * "ReportParameters" dictionary, then maps the result onto sub-role parameters with the default
 * sub-role list. It then calls RunForDonors instead of RunByDonations and shapes the result with
 * SubRoleSummaryByDonors.Create. The caller's Selected list restricts both steps. The remaining
 * overrides return a PersonView view type, a fixed identifier and title, and a null metadata
 * parent name. The public properties declare one donor's contact, school-record and role fields.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    #region S02DonorQueryWrapperVersion2

    public class S02DonorQueryWrapperVersion2
                : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonors, S02DonorQueryWrapperVersion2>
    {
        /// <summary>
        /// The modifier argument is not used. Any change to parameter mapping here has to be
        /// mirrored in the donation wrapper, which repeats the same steps.
        /// </summary>
        public override List<SubRoleSummaryByDonors> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {

            var parameters = new S01SummaryQueryVersion2.Parameters();

            // The order matters: nested "ReportParameters" entries are applied after the top-level
            // ones.
            parameters.ApplyDictionary(Parameters);
            var reportParameters = Parameters.GetValueOr("ReportParameters", (Dictionary<string, object>)null);
            if (reportParameters != null) parameters.ApplyDictionary(reportParameters);

            var SubRolesToUse = JalmeVo.APIs.Reports.Development.SubRolePriorities.DefaultSubRoles;

            var subRoleParameters = new SubRoleSummary.Parameters();
            // Explicit assignments follow CopyProperties so that they replace the copied values
            // for those members.
            subRoleParameters.CopyProperties(parameters);
            subRoleParameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeAlumniJson);
            subRoleParameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(parameters.IncludeAdvisorJson);
            subRoleParameters.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            subRoleParameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(parameters.IncludeEmployeesJson);
            subRoleParameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            subRoleParameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeGuardianOfAlumniJson);
            subRoleParameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            subRoleParameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(parameters.IncludeStudentsJson);
            subRoleParameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(parameters.IncludeTeachersJson);
            // A custom filter is only populated from client settings when its include flag is
            // true. Otherwise it stays null.
            subRoleParameters.CustomFilter1 = parameters.IncludeCustomFilter1 ? ClientSettingBase<Guid?, ClientSettings.CustomRole1FilterID>.GetValue() : (Guid?)null;
            subRoleParameters.CustomFilter2 = parameters.IncludeCustomFilter2 ? ClientSettingBase<Guid?, ClientSettings.CustomRole2FilterID>.GetValue() : (Guid?)null;
            subRoleParameters.CustomFilter3 = parameters.IncludeCustomFilter3 ? ClientSettingBase<Guid?, ClientSettings.CustomRole3FilterID>.GetValue() : (Guid?)null;
            subRoleParameters.RunForTheseSubRolesOnly = Selected;
            // Additional data is always requested, regardless of input.
            subRoleParameters.LoadAdditionalData = true;
            // The donor run uses the same parameters and sub-role list as the donation wrapper and
            // differs only in the method called.
            var parentData = RoleSummaryAllRolesOfHardCreditDonorsCounted.RunForDonors(subRoleParameters, SubRolesToUse);
            // The dates come from subRoleParameters after copying. Selected is passed again so row
            // shaping matches the run's restriction.
            return SubRoleSummaryByDonors.Create(subRoleParameters, parentData, subRoleParameters.DonatedOnBeginDate, subRoleParameters.DonatedOnEndDate, SubRolesToUse, Selected);


        }

        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // A constant identifier, distinct from the donation and sub-role wrappers'
            // identifiers.
            return "BC6EE10B-A24B-42A7-9FF9-45341CB5F8E5".AsGuid();
        }

        public override string DatasourceTitle()
        {
            return "S02: Donors Summary";
        }

        /// <summary>
        /// Always null, so no parent property is named for metadata.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// The properties from here on describe one donor row.
        /// </summary>
        public Guid DonorID { get; set; }
        public string DonorType { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        public string SubRolesCounted { get; set; }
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
    }

    #endregion
}

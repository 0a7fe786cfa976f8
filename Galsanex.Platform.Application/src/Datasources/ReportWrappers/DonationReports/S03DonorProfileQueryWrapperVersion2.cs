/*
 * Builds the donor-profile level of the S03 summary. GetRawData assembles query parameters exactly
 * as the donation wrapper does, from the top-level dictionary and then the optional nested
 * "ReportParameters" dictionary. It then runs RunForDonorProfiles and wraps the results with
 * SubRoleSummaryByDonorProfiles.Create. The other overrides return fixed values, and the public
 * properties describe donor-profile fields that GetRawData does not set on this class.
 */
using System;
using System.Web.UI;

using DevExpress.XtraReports.UI;
using System.Data.Linq;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Common.Admin.Views;

using System.Collections.Generic;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// The type arguments pair DonorProfile with the SubRoleSummaryByDonorProfiles rows that
    /// GetRawData returns.
    /// </summary>
    public class S03DonorProfileQueryWrapperVersion2
        : GalsanexDatasourceBase<DonorProfile, SubRoleSummaryByDonorProfiles, S03DonorProfileQueryWrapperVersion2>
    {


        public override List<SubRoleSummaryByDonorProfiles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {

            S01SummaryQueryVersion2.Parameters CallParams = new S01SummaryQueryVersion2.Parameters();
            CallParams.ApplyDictionary(Parameters);

            // The nested dictionary is applied after the top-level one and is skipped entirely
            // when GetValueOr yields null.
            var reportParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if ( reportParams != null ) {
                CallParams.ApplyDictionary(reportParams);
            }

            var priorities = SubRolePriorities.DefaultSubRoles;

            var parameters = new SubRoleSummary.Parameters();
            parameters.CopyProperties(CallParams);
            parameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeAlumniJson);
            parameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeAdvisorJson);
            // Every inclusion except this one goes through AsSelected; IncludeCurrentGuardians is
            // copied across unchanged.
            parameters.IncludeCurrentGuardians = CallParams.IncludeCurrentGuardians;
            parameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeEmployeesJson);
            parameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeGrandparentOfAlumniJson);
            parameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeGuardianOfAlumniJson);
            parameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeOtherFamilyOfAlumniJson);
            parameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeStudentsJson);
            parameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeTeachersJson);

            // Each custom filter stays null unless its Include flag is set, so a configured client
            // setting on its own does not filter.
            parameters.CustomFilter1 = CallParams.IncludeCustomFilter1 ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : null;
            parameters.CustomFilter2 = CallParams.IncludeCustomFilter2 ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : null;
            parameters.CustomFilter3 = CallParams.IncludeCustomFilter3 ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : null;

            parameters.RunForTheseSubRolesOnly = Selected;

            // Because this is set after CopyProperties, it stays true whatever the incoming
            // parameters held.
            parameters.LoadAdditionalData = true;

            // Takes the same parameters and priorities as RunByDonations in the donation wrapper;
            // only this query call and the Create call differ between the two files.
            List<SubRoleSummaryByDonorProfile> results =
            RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted.RunForDonorProfiles(parameters, priorities);

            return SubRoleSummaryByDonorProfiles.Create(parameters, results, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, priorities, Selected);
        }

        public override Type ViewName() {
            return typeof(PersonView);
        }

        /// <summary>
        /// A constant identifier, distinct from those of the donation and sub-role wrappers.
        /// </summary>
        public override Guid DatasourceID() { return new Guid("E9CB5450-4F73-4606-AAF5-60EECDC081AB"); }
        public override string DatasourceTitle() { return "S03: Donor Profile Summary"; }

        public override string MetaDataParentPropertyName() { return null; }

        /// <summary>
        /// The getter always returns "MetaDatas", naming the list declared just below; an assigned
        /// value is passed to the base and is not read back here.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get => "MetaDatas"; set => base.ExplicitMetaDataListPropertyName = value; }


        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        // DonorProfile
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }
        /// <summary>
        /// The address fields here use the DonorProfileDefault prefix, while the donation wrapper
        /// names its matching fields DonorProfileAddress, so the two classes do not share property
        /// names for these columns.
        /// </summary>
        public string DonorProfileDefaultAddress { get; set; }

        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }

        public string DonorProfileDefaultEmailAddress { get; set; }

        public string DonorProfileDefaultPhoneNumber { get; set; }
        public string DonorProfileNotes { get; set; }

        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        public string FilterDescription { get; set; }
    }
}

/*
 * Exposes the S02 donation-level report as a datasource. GetRawData merges the caller's parameter
 * dictionary and any nested "ReportParameters" dictionary into one summary-query parameter object.
 * It then maps that object onto sub-role parameters, runs the hard-credit donor role summary by
 * donation, and reshapes the output into SubRoleSummaryByDonations rows. The caller's Selected
 * list restricts both the run and the reshaping step. The other overrides return a fixed view
 * type, identifier, title and metadata property names, and the public properties declare the
 * donation, donor, donor profile, fund, appeal, campaign and payment fields.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// The third generic argument is this class itself, which also carries the field list through
    /// its public properties.
    /// </summary>
    public class S02DonationQueryWrapperVersion2
                : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonations, S02DonationQueryWrapperVersion2>
    {
        /// <summary>
        /// The modifier argument is never read, so the result depends only on Parameters and
        /// Selected.
        /// </summary>
        public override List<SubRoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            var parameters = new S01SummaryQueryVersion2.Parameters();

            // The top-level dictionary is applied first and the nested one second, so where both
            // set the same value, the nested entry is applied last.
            parameters.ApplyDictionary(Parameters);
            // GetValueOr falls back to null when the key is absent, and the second merge is then
            // skipped.
            var reportParameters = Parameters.GetValueOr("ReportParameters", (Dictionary<string, object>)null);
            if (reportParameters != null) parameters.ApplyDictionary(reportParameters);

            // The same default sub-role list goes to both the run and Create, so both steps work
            // over identical sub roles.
            var SubRolesToUse = JalmeVo.APIs.Reports.Development.SubRolePriorities.DefaultSubRoles;

            var subRoleParameters = new SubRoleSummary.Parameters();
            // CopyProperties runs before the explicit assignments below, so each of those
            // assignments replaces whatever was copied for that member.
            subRoleParameters.CopyProperties(parameters);
            // Most audience flags arrive as JSON strings and are converted with AsSelected.
            // IncludeCurrentGuardians is the exception: it is copied as-is.
            subRoleParameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeAlumniJson);
            subRoleParameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(parameters.IncludeAdvisorJson);
            subRoleParameters.IncludeCurrentGuardians = parameters.IncludeCurrentGuardians;
            subRoleParameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(parameters.IncludeEmployeesJson);
            subRoleParameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeGrandparentOfAlumniJson);
            subRoleParameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeGuardianOfAlumniJson);
            subRoleParameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(parameters.IncludeOtherFamilyOfAlumniJson);
            subRoleParameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(parameters.IncludeStudentsJson);
            subRoleParameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(parameters.IncludeTeachersJson);
            // When the include flag is false the filter is null. When it is true, the filter takes
            // the client setting's value, which is itself a Guid? and can also be null.
            subRoleParameters.CustomFilter1 = parameters.IncludeCustomFilter1 ? ClientSettingBase<Guid?, ClientSettings.CustomRole1FilterID>.GetValue() : (Guid?)null;
            subRoleParameters.CustomFilter2 = parameters.IncludeCustomFilter2 ? ClientSettingBase<Guid?, ClientSettings.CustomRole2FilterID>.GetValue() : (Guid?)null;
            subRoleParameters.CustomFilter3 = parameters.IncludeCustomFilter3 ? ClientSettingBase<Guid?, ClientSettings.CustomRole3FilterID>.GetValue() : (Guid?)null;
            // Selected is stored here and is also passed to Create, so row building sees the same
            // restriction as the run.
            subRoleParameters.RunForTheseSubRolesOnly = Selected;
            // This is always true here, whatever the incoming parameters held.
            subRoleParameters.LoadAdditionalData = true;
            // RunByDonations produces donation-level data. The donor wrapper calls RunForDonors on
            // the same type with the same parameter setup.
            var parentData = RoleSummaryAllRolesOfHardCreditDonorsCounted.RunByDonations(subRoleParameters, SubRolesToUse);
            // The date range is read from subRoleParameters after CopyProperties, not from the
            // merged parameters object directly.
            return SubRoleSummaryByDonations.Create(subRoleParameters, parentData, subRoleParameters.DonatedOnBeginDate, subRoleParameters.DonatedOnEndDate, SubRolesToUse, Selected);

        }

        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // A fixed identifier parsed with AsGuid on every call. It differs from the donor and
            // sub-role wrappers' constants, so the three datasources stay distinct.
            return "B39AC585-948C-49E0-B689-E4960FA550B2".AsGuid();
        }

        public override string DatasourceTitle()
        {
            return "S02: Donations Summary";
        }

        /// <summary>
        /// The getter returns the name of the MetaDatas property declared below no matter what was
        /// assigned. Assignments are only passed to the base class.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get { return "MetaDatas"; } set { base.ExplicitMetaDataListPropertyName = value; } }
        /// <summary>
        /// Returns null for every call, so no parent property name is supplied for metadata.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }

        public decimal Amount { get; set; }
        /// <summary>
        /// This is computed on every read from Amount; there is no backing field, so it cannot
        /// drift from the decimal. The same holds for the other Formatted properties.
        /// </summary>
        public string AmountFormatted => Amount.ToMoneyString();

        public decimal AmountPaid { get; set; }
        public string AmountPaidFormatted => AmountPaid.ToMoneyString();

        public decimal AmountRemaining { get; set; }
        public string AmountRemainingFormatted => AmountRemaining.ToMoneyString();
        public string GivingName { get; set; }
        public string DonatedOn { get; set; }
        public string SubRolesCounted { get; set; }
        public Guid PersonID { get; set; }
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }
        public string DonorAddressGreeting { get; set; }
        public string DonorFullAddress { get; set; }
        public string DonorAddressLine1 { get; set; }
        public string DonorAddressLine2 { get; set; }
        public string DonorAddressCity { get; set; }
        public string DonorAddressRegion { get; set; }
        public string DonorAddressPostalCode { get; set; }
        public string DonorAddressCountry { get; set; }
        public string DonorEmailAddress { get; set; }
        public string DonorPhone { get; set; }
        public Guid DonorProfileID { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileAddressGreeting { get; set; }
        public string DonorProfileFullAddress { get; set; }
        public string DonorProfileAddressLine1 { get; set; }
        public string DonorProfileAddressLine2 { get; set; }
        public string DonorProfileAddressCity { get; set; }
        public string DonorProfileAddressRegion { get; set; }
        public string DonorProfileAddressPostalCode { get; set; }
        public string DonorProfileAddressCountry { get; set; }
        public string DonorProfileEmailAddress { get; set; }
        public string DonorProfilePhone { get; set; }
        public string InKindDescription { get; set; }

        public decimal? InKindPerceivedValue { get; set; }
        /// <summary>
        /// The nullable value is handed straight to ToMoneyString, so the null case is left to that
        /// extension. The same applies to InKindFairMarketValueFormatted.
        /// </summary>
        public string InKindPerceivedValueFormatted => InKindPerceivedValue.ToMoneyString();

        public decimal? InKindFairMarketValue { get; set; }
        public string InKindFairMarketValueFormatted => InKindFairMarketValue.ToMoneyString();
        public string DonationTemplate { get; set; }
        public string PersonalizedNote { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }


        public string FundTitle { get; set; }
        public string FundCode { get; set; }

        public decimal FundAmount { get; set; }

        public decimal FundRaised { get; set; }
        public string AppealTitle { get; set; }
        public string AppealCode { get; set; }

        public decimal AppealAmount { get; set; }
        public decimal AppealRaised { get; set; }

        public string CampaignTitle { get; set; }
        public string CampaignCode { get; set; }

        public decimal CampaignAmount { get; set; }
        public decimal CampaignRaised { get; set; }

        public string LastPaymentDate { get; set; }

        public decimal LastPaymentAmount { get; set; }
        public string LastPaymentType { get; set; }

        public string LastFourOnCard { get; set; }
        public string NameOnCard { get; set; }

        public string NameOnCheck { get; set; }
        public string CheckNumber { get; set; }

        public string AdjustmentReasons { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }

        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }

        public string CashTakenByName { get; set; }
        public string CashGivenByName { get; set; }

        public string ECheckNameOnAccount { get; set; }
        public string ECheckAccountType { get; set; }
        public string ECheckBankName { get; set; }

        public string Notes { get; set; }

        public string ClassOf { get; set; }

        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }

        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        public string FilterDescription { get; set; }

        /// <summary>
        /// This is the list named by ExplicitMetaDataListPropertyName. It is excluded from export
        /// by the attribute.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
    }
}

/*
 * Builds a donation-level summary data source for the report layer. GetRawData first merges the
 * incoming parameter dictionary with an optional nested "ReportParameters" dictionary into one
 * S01SummaryQueryVersion2.Parameters object. It then translates that object into
 * SubRoleSummary.Parameters and runs the donation query with the default sub-role priorities.
 * Finally it wraps the results with SubRoleSummaryByDonations.Create. The other overrides return
 * fixed values: a view type, a constant GUID, a title and metadata property names. The public
 * properties after them describe donation, donor, donor-profile, payment and fund fields, and
 * GetRawData sets none of them on this class.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;

using DevExpress.XtraReports.UI;
using System.Data.Linq;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports {
    /// <summary>
    /// The three type arguments pair Donation with the SubRoleSummaryByDonations rows that
    /// GetRawData returns and with this class itself.
    /// </summary>
    public class S03DonationQueryWrapperVersion2
        : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonations, S03DonationQueryWrapperVersion2> {


        /// <summary>
        /// Selected is the caller's list of sub-role IDs; it restricts the query through
        /// RunForTheseSubRolesOnly and is also handed to Create for shaping the result.
        /// </summary>
        public override List<SubRoleSummaryByDonations> GetRawData(Galsanex.Common.Lib.ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            S01SummaryQueryVersion2.Parameters CallParams = new S01SummaryQueryVersion2.Parameters();
            // The top-level dictionary is applied first, so anything in the nested report
            // dictionary is applied on top of it afterwards.
            CallParams.ApplyDictionary(Parameters);

            // When GetValueOr yields null the nested step is skipped and only the top-level values
            // reach CallParams.
            var reportParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParams != null) {
                CallParams.ApplyDictionary(reportParams);
            }

            // One priorities object goes to both the query and Create, so counting and result
            // shaping use the same ranking.
            var priorities = SubRolePriorities.DefaultSubRoles;

            var parameters = new SubRoleSummary.Parameters();
            // Nothing below sets DonatedOnBeginDate or DonatedOnEndDate, so the dates later passed
            // to Create are whatever this copy and the constructor leave in place.
            parameters.CopyProperties(CallParams);
            // Each role-group inclusion arrives as a JSON string on CallParams and is converted by
            // S02SummaryQueryVersion2.AsSelected; IncludeCurrentGuardians, two lines down, is the
            // one flag copied unchanged.
            parameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeAlumniJson);
            parameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeAdvisorJson);
            parameters.IncludeCurrentGuardians = CallParams.IncludeCurrentGuardians;
            parameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeEmployeesJson);
            parameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeGrandparentOfAlumniJson);
            parameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeGuardianOfAlumniJson);
            parameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeOtherFamilyOfAlumniJson);
            parameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeStudentsJson);
            parameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(CallParams.IncludeTeachersJson);

            // A custom filter ID is read from its client setting only when the matching Include
            // flag is true. For example, IncludeCustomFilter2 false leaves CustomFilter2 null even
            // if CustomRole2FilterID holds a value.
            parameters.CustomFilter1 = CallParams.IncludeCustomFilter1 ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : null;
            parameters.CustomFilter2 = CallParams.IncludeCustomFilter2 ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : null;
            parameters.CustomFilter3 = CallParams.IncludeCustomFilter3 ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : null;

            // The list is assigned by reference, so the query and Create receive the very same
            // list object.
            parameters.RunForTheseSubRolesOnly = Selected;

            // Because this line runs after CopyProperties, LoadAdditionalData ends up true
            // whatever the incoming parameters held.
            parameters.LoadAdditionalData = true;

            // The query returns singular SubRoleSummaryByDonation items; Create gathers them with
            // the date range, priorities and selection into the SubRoleSummaryByDonations list
            // returned to the caller.
            List<SubRoleSummaryByDonation> results =
            RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted.RunByDonations(parameters, priorities);

            return SubRoleSummaryByDonations.Create(parameters, results, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, priorities, Selected);
        }

        /// <summary>
        /// Returns PersonView rather than a donation view; the donor-profile wrapper returns the
        /// same type.
        /// </summary>
        public override Type ViewName() {
            return typeof(PersonView);
        }

        /// <summary>
        /// A literal GUID, so every call returns the same identifier; each S03 wrapper in this
        /// folder uses a different one.
        /// </summary>
        public override Guid DatasourceID() { return new Guid("24CF06EF-1E1E-4EE1-934D-10760A89D6D0"); }
        public override string DatasourceTitle() { return "S03: Donations Summary"; }

        /// <summary>
        /// The getter always returns "MetaDatas", the list property at the end of this class; an
        /// assigned value goes to the base property and is not read back by this getter.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get => "MetaDatas"; set => base.ExplicitMetaDataListPropertyName = value; }
        public override string MetaDataParentPropertyName() { return null; }

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }

        public decimal Amount { get; set; }
        /// <summary>
        /// Computed from Amount with ToMoneyString on every read; the formatted text is never
        /// stored, and the paid and remaining pairs below work the same way.
        /// </summary>
        public string AmountFormatted { get { return Amount.ToMoneyString(); } }

        public decimal AmountPaid { get; set; }
        public string AmountPaidFormatted { get { return AmountPaid.ToMoneyString(); } }

        public decimal AmountRemaining { get; set; }
        public string AmountRemainingFormatted { get { return AmountRemaining.ToMoneyString(); } }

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

        // DonorProfile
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
        /// InKindPerceivedValue is nullable, so ToMoneyString is called here on a decimal? rather
        /// than a decimal, as it also is for the fair market value below.
        /// </summary>
        public string InKindPerceivedValueFormatted { get { return InKindPerceivedValue.ToMoneyString(); } }

        public decimal? InKindFairMarketValue { get; set; }
        public string InKindFairMarketValueFormatted { get { return InKindFairMarketValue.ToMoneyString(); } }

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
        /// This is the list whose name the ExplicitMetaDataListPropertyName getter returns, and it
        /// is the only property in the class carrying DoNotExport.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
    }

}

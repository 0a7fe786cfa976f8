/*
 * Builds the R03 donation-level report. GetRawData fills a role-summary Parameters object in a
 * fixed order: first from the top-level dictionary, then from the nested ReportParameters
 * dictionary, then from the custom-filter flags and the caller's role selection. It then runs the
 * role summary by donations with the default role priorities and shapes the output into
 * RoleSummaryByDonations rows. The base overrides give the framework the PersonView view type, a
 * fixed ID and title, and point metadata flattening at MetaDatas. The long property list declares
 * the donation, donor, donor-profile, fund, payment and enrollment columns.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Datasource whose generic arguments pair the Donation model with RoleSummaryByDonations
    /// result rows, with this class itself as the last argument.
    /// </summary>
    public class R03DonationQueryWrapperVersion2
        :
            GalsanexDatasourceBase<
                Donation, //Model -- Can be any type of object you have a rule for serializing
                RoleSummaryByDonations,
                R03DonationQueryWrapperVersion2>
    {
        public override List<RoleSummaryByDonations> GetRawData(
            ParameterDictionary Parameters,
            Galsanex.Common.Lib.QueryModifier modifier,
            List<Guid> Selected)
        {
            // A new Parameters object is built on each call and filled only from the sources
            // below.
            var parameters = new Parameters();
            parameters.ApplyDictionary(Parameters);
            // This is assigned after the first ApplyDictionary call, so it is forced on whatever
            // the top-level dictionary held.
            parameters.LoadAdditionalData = true;

            // ReportParameters is an optional nested dictionary, and null stands for its absence.
            // When it is present, its values are applied after the top-level ones.
            var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParameters != null)
                parameters.ApplyDictionary(reportParameters);

            // A custom filter is taken from its client setting only when the nested dictionary
            // holds the flag as a boxed bool true. For example, the string "true" fails the as
            // bool? cast, gives null, compares unequal to true, and leaves the filter null. These
            // three assignments come after both ApplyDictionary calls, so they replace any filter
            // value either dictionary set.
            parameters.CustomFilter1 = (reportParameters != null && reportParameters["IncludeCustomFilter1"] as bool? == true)
                ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue()
                : null;
            parameters.CustomFilter2 = (reportParameters != null && reportParameters["IncludeCustomFilter2"] as bool? == true)
                ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue()
                : null;
            parameters.CustomFilter3 = (reportParameters != null && reportParameters["IncludeCustomFilter3"] as bool? == true)
                ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue()
                : null;

            // Assigned after both dictionaries are applied, so the caller's selected role IDs
            // replace whatever role list either dictionary may have set.
            parameters.RunForTheseRolesOnly = Selected;

            // The same DefaultRoles priorities go to both the run and Create, so rows are shaped
            // with the priorities used for counting.
            var rolePriorities = RolePriorities.DefaultRoles;
            var dataToShow = RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted.RunByDonations(
                parameters,
                rolePriorities);

            // The donated-on begin and end dates passed here are the values the dictionaries left
            // in parameters, not separate inputs.
            return RoleSummaryByDonations.Create(parameters, dataToShow, parameters.DonatedOnBeginDate,
                parameters.DonatedOnEndDate, rolePriorities);
        }

        #region base overrides

        public override Type ViewName()
        {
            return typeof (PersonView);
        }

        /// <summary>
        /// Returns the same fixed GUID on every call, so this datasource keeps one identity across
        /// runs.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("795BB948-14D7-4A5E-94F1-32DFA1C19796");
        }
        
        public override string DatasourceTitle()
        {
            return "R03: Donations Summary";
        }

        // This is how we flatten the meta data elements into columns
        public override string ExplicitMetaDataListPropertyName { get { return "MetaDatas"; } set { base.ExplicitMetaDataListPropertyName = value; } }
        /// <summary>
        /// Null gives no parent property for metadata.
        /// </summary>
        public override string MetaDataParentPropertyName() { return null; }

        #endregion

        #region member properties

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Each Formatted property has no setter and is recomputed from its decimal through
        /// ToMoneyString on every read.
        /// </summary>
        public string AmountFormatted { get { return Amount.ToMoneyString(); } }
        public decimal AmountPaid { get; set; }
        public string AmountPaidFormatted { get { return AmountPaid.ToMoneyString(); } }
        public decimal AmountRemaining { get; set; }
        public string AmountRemainingFormatted { get { return AmountRemaining.ToMoneyString(); } }
        public string GivingName { get; set; } // alias for DisplayName
        public string DonatedOn { get; set; }
        public string RolesCounted { get; set; }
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
        /// <summary>
        /// The DonorProfile columns mirror the Donor columns above but describe the whole profile
        /// the donation belongs to, alongside the list of its members.
        /// </summary>
        public Guid DonorProfileID { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGivingName { get; set; } // alias for DisplayName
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
        /// <summary>
        /// The in-kind values are nullable, unlike Amount, so their formatted getters pass a
        /// decimal? to ToMoneyString.
        /// </summary>
        public decimal? InKindPerceivedValue { get; set; }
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
        /// ExplicitMetaDataListPropertyName returns this property's name as a literal, so renaming
        /// the property means changing that string too. Its setter stores to the base, but the
        /// getter never reads the stored value back.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        #endregion


    }
}

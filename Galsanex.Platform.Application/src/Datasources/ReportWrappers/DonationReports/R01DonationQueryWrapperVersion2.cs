/*
 * Backs the "R01: Donations Summary" report. GetRawData folds the incoming parameter dictionary
 * into one role-summary Parameters object, runs
 * RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunByDonations with the default role
 * priorities, and packages the result with RoleSummaryByDonations.Create. The other overrides give
 * the base datasource fixed settings: the PersonView type, a constant ID and title, and the name
 * of the MetaDatas list property. The public properties hold donation, donor, donor-profile, fund,
 * appeal, campaign and payment values. Read-only Formatted companions render money amounts through
 * ToMoneyString.
 */
using System;
using System.Collections.Generic;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Passes itself as the third type argument of GalsanexDatasourceBase, alongside Donation and
    /// the RoleSummaryByDonations row type that GetRawData returns.
    /// </summary>
    public class R01DonationQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByDonations, R01DonationQueryWrapperVersion2>
    {
        #region "Methods"

        /// <summary>
        /// Builds the query arguments in layers and then runs the donation-level summary; modifier
        /// is never read here, and Selected reaches the query only through RunForTheseRolesOnly.
        /// </summary>
        public override List<RoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            Parameters rolePriorities = new Parameters();
            // The outer dictionary is applied first, and the nested ReportParameters dictionary is
            // applied afterwards onto the same object, so this order decides which source is
            // written last.
            rolePriorities.ApplyDictionary(Parameters);
            rolePriorities.LoadAdditionalData = true;
            // When ReportParameters is missing this yields null, which skips the second
            // ApplyDictionary and leaves all three custom filters null below.
            Dictionary<string, object> parameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);

            if (parameters != null) rolePriorities.ApplyDictionary(parameters);

            // Selected is assigned as given, so a null or empty list reaches the summary query
            // unchanged.
            rolePriorities.RunForTheseRolesOnly = Selected;

            Parameters arguments = rolePriorities;

            // A filter is switched on only when the nested dictionary holds the key with a boxed
            // bool true; the client-setting Guid is then read, and otherwise the filter is set to
            // null. For example, the string "true" fails the as bool? cast, compares unequal to
            // true and leaves CustomFilter1 null.
            arguments.CustomFilter1 = parameters != null && parameters.ContainsKey("IncludeCustomFilter1") && parameters["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter2 = parameters != null && parameters.ContainsKey("IncludeCustomFilter2") && parameters["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter3 = parameters != null && parameters.ContainsKey("IncludeCustomFilter3") && parameters["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : default(Guid?);

            // The same RolePriorities value is passed to both RunByDonations and Create, so both
            // steps use the same role priorities.
            RolePriorities priorities = RolePriorities.DefaultRoles;

            List<RoleSummaryByDonation> summaries = RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunByDonations(rolePriorities, priorities);

            // Create receives the donation date range read back from the same arguments object
            // that the run used, together with the per-donation summaries.
            return RoleSummaryByDonations.Create(rolePriorities, summaries, rolePriorities.DonatedOnBeginDate, rolePriorities.DonatedOnEndDate, priorities);
        }

        public override Type ViewName()
        {
            // The base datasource receives PersonView as its view type.
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // The Guid is parsed from a constant on each call, so every call returns the same
            // identifier.
            return new Guid("327F38D6-B63F-4CB0-8DDC-EB539D3A4899");
        }

        public override string DatasourceTitle()
        {
            return "R01: Donations Summary";
        }

        /// <summary>
        /// The getter ignores whatever the setter stores in the base property and always returns
        /// "MetaDatas", the name of the list property declared at the end of this class.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName
        {
            get
            {
                return "MetaDatas";
            }
            set
            {
                base.ExplicitMetaDataListPropertyName = value;
            }
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        #endregion

        #region "Properties"
        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Computed from Amount on each read and has no setter, so it always reflects the current
        /// amount.
        /// </summary>
        public string AmountFormatted {
            get {
                return Amount.ToMoneyString();
            }
        }
        public decimal AmountPaid { get; set; }
        public string AmountPaidFormatted
        {
            get
            {
                return AmountPaid.ToMoneyString();
            }
        }
        public decimal AmountRemaining { get; set; }
        public string AmountRemainingFormatted
        {
            get
            {
                return AmountRemaining.ToMoneyString();
            }
        }
        public string GivingName { get; set; }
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
        /// InKindPerceivedValue is nullable, so this uses the decimal? form of ToMoneyString; the
        /// text shown for a null value depends on that extension.
        /// </summary>
        public string InKindPerceivedValueFormatted {
            get {
                return this.InKindPerceivedValue.ToMoneyString();
            }
        }
        public decimal? InKindFairMarketValue { get; set; }
        public string InKindFairMarketValueFormatted
        {
            get
            {
                return this.InKindFairMarketValue.ToMoneyString();
            }
        }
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
        /// This is the list that ExplicitMetaDataListPropertyName names, and it is marked
        /// DoNotExport.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        #endregion



    }
    }

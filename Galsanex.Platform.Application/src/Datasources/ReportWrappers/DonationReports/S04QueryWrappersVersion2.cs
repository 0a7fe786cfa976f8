/*
 * Three report datasources feed the S04 reports. Each one rebuilds an
 * S01SummaryQueryVersion2.Parameters from the incoming ParameterDictionary and then from its
 * nested "ReportParameters" dictionary. The donation and donor-profile wrappers convert those into
 * SubRoleSummary.Parameters and run the role-summary API. They then shape the result through
 * SubRoleSummaryByDonations.Create or SubRoleSummaryByDonorProfiles.Create. The sub-role wrapper
 * instead hands the parameters and the selected IDs to S04SummaryQueryVersion2, which also
 * validates them. Each class declares a flat set of public properties and overrides that return
 * its view type, fixed datasource GUID and title.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;
using JalmeVo.APIs.Reports.Development;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Donation-level datasource whose GetRawData yields one SubRoleSummaryByDonations list, built
    /// from a donation-based run of the role-summary API.
    /// </summary>
    public class S04DonationQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonations, S04DonationQueryWrapperVersion2>
    {
        public Guid DonationID { get; set; }

        public string DonationType { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Read-only and recomputed on every read from Amount, so it can never disagree with the
        /// stored decimal; the same pattern applies to AmountPaidFormatted and
        /// AmountRemainingFormatted below.
        /// </summary>
        public string AmountFormatted
        {
            get
            {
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


        /// <summary>
        /// Unlike Amount, the in-kind values are nullable, so a donation may carry none; the
        /// formatted property passes the nullable value straight to ToMoneyString.
        /// </summary>
        public decimal? InKindPerceivedValue { get; set; }

        public string InKindPerceivedValueFormatted
        {
            get
            {
                return InKindPerceivedValue.ToMoneyString();
            }
        }


        public decimal? InKindFairMarketValue { get; set; }

        public string InKindFairMarketValueFormatted
        {
            get
            {
                return InKindFairMarketValue.ToMoneyString();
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
        /// The getter always returns "MetaDatas", the name of the list property below, whatever was
        /// last assigned through the setter.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get => "MetaDatas"; set => base.ExplicitMetaDataListPropertyName = value; }

        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }


        /// <summary>
        /// Builds the summary in three steps: merge the parameter sources, translate them into
        /// SubRoleSummary.Parameters, then run the API by donations and reshape its output with
        /// Create. The modifier argument is not used here.
        /// </summary>
        public override List<SubRoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            S01SummaryQueryVersion2.Parameters passedInParameters = new S01SummaryQueryVersion2.Parameters();
            // The top-level dictionary is applied first and the nested "ReportParameters"
            // dictionary second. Where both hold a value for the same property, the nested one is
            // applied last. When the nested entry is absent, GetValueOr yields null and only the
            // top-level values are used.
            passedInParameters.ApplyDictionary(Parameters);
            var other = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (other != null) passedInParameters.ApplyDictionary(other);

            // The same default priority list is passed both to the API run and to Create, so raw
            // counting and row building use one ordering of sub-roles.
            var priorities = SubRolePriorities.DefaultSubRoles;

            SubRoleSummary.Parameters parameters = new SubRoleSummary.Parameters();
            // CopyProperties carries over the matching fields, including the DonatedOn dates used
            // in Create. The role switches below are then set explicitly, because the source holds
            // most of them as JSON strings that AsSelected converts. IncludeCurrentGuardians is
            // the exception and is copied as-is.
            parameters.CopyProperties(passedInParameters);
            parameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeAlumniJson);
            parameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeAdvisorJson);
            parameters.IncludeCurrentGuardians = passedInParameters.IncludeCurrentGuardians;
            parameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeEmployeesJson);
            parameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeGrandparentOfAlumniJson);
            parameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeGuardianOfAlumniJson);
            parameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeOtherFamilyOfAlumniJson);
            parameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeStudentsJson);
            parameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeTeachersJson);
            // Each custom filter is set to the configured role-filter ID only when its include
            // flag is true; otherwise it stays null. For example, IncludeCustomFilter2 false with
            // the other two true leaves only CustomFilter2 null.
            parameters.CustomFilter1 = passedInParameters.IncludeCustomFilter1 ? CustomRole1FilterID.GetValue() : (Guid?)null;
            parameters.CustomFilter2 = passedInParameters.IncludeCustomFilter2 ? CustomRole2FilterID.GetValue() : (Guid?)null;
            parameters.CustomFilter3 = passedInParameters.IncludeCustomFilter3 ? CustomRole3FilterID.GetValue() : (Guid?)null;

            // The caller's selected sub-role IDs limit the run, and the same list is handed to
            // Create afterwards. LoadAdditionalData is forced on for this datasource regardless of
            // the incoming parameters.
            parameters.RunForTheseSubRolesOnly = Selected;
            parameters.LoadAdditionalData = true;

            // Donation-based variant of the role-summary API; the donor-profile wrapper calls
            // RunForDonorProfiles with identical inputs.
            var rawAccounting = JalmeVo.APIs.Reports.Development.RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunByDonations(parameters, priorities);

            // The date range comes from the already-filled parameters, so it reflects whatever the
            // merge and CopyProperties produced.
            var reportData = SubRoleSummaryByDonations.Create(parameters, rawAccounting, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, priorities, Selected);


            return reportData;
        }

        /// <summary>
        /// This wrapper and the donor-profile wrapper report PersonView; the sub-role wrapper
        /// reports DonorProfileView.
        /// </summary>
        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // A constant GUID built on each call, so every instance reports the same identifier;
            // each of the three wrappers has its own.
            return new Guid("53301697-11EA-4E32-8252-6ACC76DB0636");
        }

        public override string DatasourceTitle()
        {
            return "S04: Donations Summary";
        }

        /// <summary>
        /// Null here means no parent property name is supplied for metadata lookup.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
    }

    /// <summary>
    /// Donor-profile datasource. It follows the same parameter merge and translation as the
    /// donation wrapper but runs the API per donor profile and returns
    /// SubRoleSummaryByDonorProfiles rows.
    /// </summary>
    public class S04DonorProfileQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, SubRoleSummaryByDonorProfiles, S04DonorProfileQueryWrapperVersion2>
    {
        /// <summary>
        /// Fixed to the name of this class's own MetaDatas list, as in the donation wrapper.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get => "MetaDatas"; set => base.ExplicitMetaDataListPropertyName = value; }

        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGreeting { get; set; }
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

        /// <summary>
        /// Builds its parameters with the same steps as the donation wrapper's GetRawData. A change
        /// to one of the two copies has to be mirrored in the other to keep both reports filtering
        /// alike.
        /// </summary>
        public override List<SubRoleSummaryByDonorProfiles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            S01SummaryQueryVersion2.Parameters passedInParameters = new S01SummaryQueryVersion2.Parameters();
            passedInParameters.ApplyDictionary(Parameters);
            var other = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            // Nested "ReportParameters" values are applied after the top-level ones, and only when
            // that entry exists.
            if (other != null) passedInParameters.ApplyDictionary(other);

            var priorities = SubRolePriorities.DefaultSubRoles;
            SubRoleSummary.Parameters parameters = new SubRoleSummary.Parameters();
            // As in the donation wrapper, the copy is followed by explicit role switches decoded
            // through AsSelected, except IncludeCurrentGuardians, which is copied directly.
            parameters.CopyProperties(passedInParameters);
            parameters.IncludeAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeAlumniJson);
            parameters.IncludeAdvisor = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeAdvisorJson);
            parameters.IncludeCurrentGuardians = passedInParameters.IncludeCurrentGuardians;
            parameters.IncludeEmployees = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeEmployeesJson);
            parameters.IncludeGrandparentOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeGrandparentOfAlumniJson);
            parameters.IncludeGuardianOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeGuardianOfAlumniJson);
            parameters.IncludeOtherFamilyOfAlumni = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeOtherFamilyOfAlumniJson);
            parameters.IncludeStudents = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeStudentsJson);
            parameters.IncludeTeachers = S02SummaryQueryVersion2.AsSelected(passedInParameters.IncludeTeachersJson);
            // Each custom role filter is passed only when its include flag is set; otherwise it is
            // null.
            parameters.CustomFilter1 = passedInParameters.IncludeCustomFilter1 ? CustomRole1FilterID.GetValue() : (Guid?)null;
            parameters.CustomFilter2 = passedInParameters.IncludeCustomFilter2 ? CustomRole2FilterID.GetValue() : (Guid?)null;
            parameters.CustomFilter3 = passedInParameters.IncludeCustomFilter3 ? CustomRole3FilterID.GetValue() : (Guid?)null;

            // Restricts the run to the chosen sub-roles and asks for the additional data.
            parameters.RunForTheseSubRolesOnly = Selected;
            parameters.LoadAdditionalData = true;

            // Profile-based variant of the role-summary call; the rest of the pipeline matches the
            // donation wrapper.
            var rawAccounting = JalmeVo.APIs.Reports.Development.RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunForDonorProfiles(parameters, priorities);

            // Same priorities, date range and selection as the run, so grouping stays aligned with
            // the raw results.
            var reportData = SubRoleSummaryByDonorProfiles.Create(parameters, rawAccounting, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, priorities, Selected);


            return reportData;
        }

        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
        {
            // Distinct constant ID for the donor-profile datasource.
            return new Guid("01D224A5-8171-4C4A-B4DB-49EDC3129719");
        }

        public override string DatasourceTitle()
        {
            return "S04: Donor Profile Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }
    }

    /// <summary>
    /// Sub-role-level datasource returning SubRoleSummaryBySubRoles rows. Unlike the other two
    /// wrappers, it leaves parameter translation and validation to S04SummaryQueryVersion2 and
    /// declares no metadata list.
    /// </summary>
    public class S04SummaryQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, SubRoleSummaryBySubRoles, S04SummaryQueryWrapperVersion2>
    {
        public Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }

        public int TotalNumberInSubRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInSubRole { get; set; }
        public int TotalNumberOfDonationsBySubRole { get; set; }
        /// <summary>
        /// The IsMoney and IsPercentage attributes tag the kind of each value. Each percentage
        /// appears twice: as a decimal and as a separate preformatted string property.
        /// </summary>
        [IsMoney] public decimal TotalAmountDonatedBySubRole { get; set; }
        [IsMoney] public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }
        [IsMoney] public decimal AverageDonatedAmountPerDonation { get; set; }
        [IsMoney] public decimal PledgeAmountPaid { get; set; }
        [IsMoney] public decimal PledgeRemainingAmount { get; set; }
        [IsMoney] public decimal AmountMatched { get; set; }
        [IsMoney] public decimal AmountResponsible { get; set; }
        [IsPercentage] public decimal PercentOfSubRoleThatGave { get; set; }
        [IsPercentage] public decimal PercentOfAllSubRolesByQuantity { get; set; }
        [IsPercentage] public decimal PercentOfAllSubRolesByAmountDonated { get; set; }
        [IsPercentage] public decimal PercentOfAllSubRolesByAmountResponsible { get; set; }

        [IsPercentage] public string PercentOfSubRoleThatGaveFormatted { get; set; }
        [IsPercentage] public string PercentOfAllSubRolesByQuantityFormatted { get; set; }
        [IsPercentage] public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }
        [IsPercentage] public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }

        public string FilterDescription { get; set; }

        /// <summary>
        /// Validation runs on a fresh S04SummaryQueryVersion2 instance, and its result collection
        /// is returned unchanged.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            var colls = new S04SummaryQueryVersion2().ValidateParameters(parameters);
            return colls;
        }

        /// <summary>
        /// Only merges the two parameter sources, then lets S04SummaryQueryVersion2 do the rest.
        /// SelectedIDs is set before Run so the query sees the caller's selection. The modifier
        /// argument is not used.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            S01SummaryQueryVersion2.Parameters passedInParameters = new S01SummaryQueryVersion2.Parameters();
            passedInParameters.ApplyDictionary(Parameters);
            var other = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            // Same merge order as the other wrappers: nested "ReportParameters" values are applied
            // after the top-level ones when present.
            if (other != null) passedInParameters.ApplyDictionary(other);

            S04SummaryQueryVersion2 query = new S04SummaryQueryVersion2()
            {
                SelectedIDs = Selected
            };
            var data = query.Run(passedInParameters);

            return data;

        }

        /// <summary>
        /// Unlike the two other wrappers, this one reports DonorProfileView.
        /// </summary>
        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // Distinct constant ID for the sub-role summary datasource.
            return new Guid("BD736A67-7F8B-4880-BAC8-8F1C03D15C81");
        }

        public override string DatasourceTitle()
        {
            return "S04: SubRole Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// Returns true, which matches this class declaring no MetaDatas list and no
        /// ExplicitMetaDataListPropertyName override.
        /// </summary>
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }
    }
}

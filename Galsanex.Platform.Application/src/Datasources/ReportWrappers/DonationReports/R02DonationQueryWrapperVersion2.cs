namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Platform.Application;
using Galsanex.Common.Admin.Views;

/// <summary>
/// Datasource for the R02 donation summary. Its rows come from GetRawData, it is tied to
/// PersonView, and its custom field values are kept in MetaDatas.
/// </summary>
public class R02DonationQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries.RoleSummaryByDonations, R02DonationQueryWrapperVersion2>
{
    #region Abstract Classes

    /// <summary>
    /// Builds the report rows. It turns the incoming parameters into a RoleSummary query, runs it
    /// by donation, and wraps the results as RoleSummaryByDonations rows.
    /// </summary>
    public override List<Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries.RoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
    {
        // Order matters. The top-level parameters are applied first, then the nested
        // ReportParameters, then the explicit overrides below. Each later step can replace what an
        // earlier one set.
        JalmeVo.APIs.Reports.Development.RoleSummary.Parameters p = new JalmeVo.APIs.Reports.Development.RoleSummary.Parameters();
        p.ApplyDictionary(Parameters);

        // Set before ReportParameters are applied, so that dictionary can still change it if it
        // carries this key.
        p.LoadAdditionalData = true;

        // Additional Report Parameters
        Dictionary<string, object> reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
        // Without a ReportParameters entry, only the top-level parameters are used and every
        // IsIncluded check below is false.
        if (reportParameters != null) p.ApplyDictionary(reportParameters);

        // True only when ReportParameters exists, holds the key, and the value is a boxed bool
        // equal to true. A missing key, a null value, the string "true" or a boxed int all give
        // false, since `as bool?` yields null for anything that is not a bool.
        bool IsIncluded(string key) => reportParameters != null && reportParameters.TryGetValue(key, out object value) && value as bool? == true;

        // These three assignments run after both dictionaries are applied, so they always
        // overwrite any CustomFilter value the dictionaries set. A filter is the client setting's
        // ID when its flag is on, and null otherwise.
        p.CustomFilter1 = (IsIncluded("IncludeCustomFilter1") ? Galsanex.Platform.Application.ClientSettings.CustomRole1FilterID.GetValue() : null);
        p.CustomFilter2 = (IsIncluded("IncludeCustomFilter2") ? Galsanex.Platform.Application.ClientSettings.CustomRole2FilterID.GetValue() : null);
        p.CustomFilter3 = (IsIncluded("IncludeCustomFilter3") ? Galsanex.Platform.Application.ClientSettings.CustomRole3FilterID.GetValue() : null);

        // Assigned last and unconditionally, so the caller's selection replaces any role list that
        // came in through the parameter dictionaries. A null Selected is passed through as null.
        p.RunForTheseRolesOnly = Selected;

        // The same role list goes to both the query and Create, so the rows are built with the
        // same role priorities the query ran with. Change both together or neither.
        var r = JalmeVo.APIs.Reports.Development.RolePriorities.DefaultRoles;

        // Runs by donations and counts every role of hard-credit donors. The name of the variant
        // chosen here is what gives this report its role counting.
        var q = JalmeVo.APIs.Reports.Development.RoleSummaryAllRolesOfHardCreditDonorsCounted.RunByDonations(p, r);

        // The date range is read from p after all dictionaries have been applied, so it reflects
        // whichever source set those dates last.
        return Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries.RoleSummaryByDonations.Create(p, q, p.DonatedOnBeginDate, p.DonatedOnEndDate, r, null);
    }

    public override Type ViewName()
    {
        return typeof(Galsanex.Platform.Application.Views.PersonView);
    }

    /// <summary>
    /// A fixed literal, so every call returns the same ID. Generating a new Guid here would give
    /// the datasource a different identity on each call.
    /// </summary>
    public override Guid DatasourceID()
    {
        return new Guid("48F9DDBD-29C8-497A-B77C-11B7DA2AFAB1");
    }

    public override string DatasourceTitle()
    {
        return "R02: Donations Summary";
    }

    /// <summary>
    /// The getter ignores anything stored through the setter and always returns "MetaDatas". This
    /// string must match the list property's name below, so renaming that property means changing
    /// this literal too.
    /// </summary>
    public override string ExplicitMetaDataListPropertyName
    {
        get => "MetaDatas";
        set => base.ExplicitMetaDataListPropertyName = value;
    }

    /// <summary>
    /// Null means this datasource names no parent property for its metadata.
    /// </summary>
    public override string MetaDataParentPropertyName()
    {
        return null;
    }

    #endregion

    #region Editable Properties

    // init=component, share=custom field share name, metatype=custom field datatype, metadatafields=meta data fieldset name(if any) or null, support=is complex datatype

    /// <lead init="default" share="NO" metatype="TYPE:NONE";/>
    public Guid DonationID { get; set; }

    /// <lead init="default" share="DonationType" metatype="3:NONE";/>
    public string DonationType { get; set; }

    /// <lead init="default" share="DonationAmount" metatype="4:NONE";/>
    public decimal Amount { get; set; }
    /// <summary>
    /// Computed on every read from Amount, so it can never go stale relative to the stored decimal.
    /// </summary>
    public string AmountFormatted => Amount.ToMoneyString();

    /// <lead init="default" share="DonationAmountPaid" metatype="4:NONE";/>
    public decimal AmountPaid { get; set; }
    public string AmountPaidFormatted => AmountPaid.ToMoneyString();

    /// <lead init="default" share="DonationAmountRemaining" metatype="4:NONE";/>
    public decimal AmountRemaining { get; set; }
    public string AmountRemainingFormatted => AmountRemaining.ToMoneyString();

    /// <lead init="NO" share="DonationGivingName" metatype="4:NONE";/>
    public string GivingName { get; set; }

    /// <lead init="NO" share="GivenDate" metatype="4:NONE";/>
    public string DonatedOn { get; set; }

    /// <lead init="NO" share="DonationRolesCounted" metatype="4:NONE";/>
    public string RolesCounted { get; set; }

    /// <lead init="default" share="PersonID" metatype="4:NONE";/>
    public Guid PersonID { get; set; }

    /// <lead init="default" share="DonorFirstName" metatype="4:NONE";/>
    public string DonorFirstname { get; set; }

    /// <lead init="default" share="DonorLastName" metatype="4:NONE";/>
    public string DonorLastname { get; set; }

    /// <lead init="default" share="DonorCompany" metatype="4:NONE";/>
    public string DonorCompany { get; set; }

    /// <lead init="default" share="DonorGreeting" metatype="4:NONE";/>
    public string DonorAddressGreeting { get; set; }

    /// <lead init="default" share="DonorAddress" metatype="4:NONE";/>
    public string DonorFullAddress { get; set; }

    /// <lead init="default" share="DonorAddressLine1" metatype="4:NONE";/>
    public string DonorAddressLine1 { get; set; }

    /// <lead init="default" share="DonorAddressLine2" metatype="4:NONE";/>
    public string DonorAddressLine2 { get; set; }

    /// <lead init="default" share="DonorAddressCity" metatype="4:NONE";/>
    public string DonorAddressCity { get; set; }

    /// <lead init="default" share="DonorAddressState" metatype="4:NONE";/>
    public string DonorAddressRegion { get; set; }

    /// <lead init="default" share="DonorAddressPostalCode" metatype="4:NONE";/>
    public string DonorAddressPostalCode { get; set; }

    /// <lead init="default" share="DonorAddressCountry" metatype="4:NONE";/>
    public string DonorAddressCountry { get; set; }

    /// <lead init="default" share="DonorEmailAddress" metatype="4:NONE";/>
    public string DonorEmailAddress { get; set; }

    /// <lead init="default" share="DonorPhone" metatype="4:NONE";/>
    public string DonorPhone { get; set; }

    /// <lead init="default" share="DonorProfileID" metatype="4:NONE";/>
    public Guid DonorProfileID { get; set; }

    /// <lead init="default" share="MembersInDonorProfile" metatype="4:NONE";/>
    public string MembersInDonorProfile { get; set; }

    /// <lead init="default" share="DonorType" metatype="6:NONE";/>
    public string DonorType { get; set; }

    /// <lead init="default" share="DonorProfileGivingName" metatype="4:NONE";/>
    public string DonorProfileGivingName { get; set; }

    /// <lead init="default" share="DonorProfileGreeting" metatype="4:NONE";/>
    public string DonorProfileAddressGreeting { get; set; }

    /// <lead init="default" share="DonorProfileAddress" metatype="4:NONE";/>
    public string DonorProfileFullAddress { get; set; }

    /// <lead init="default" share="DonorProfileAddressLine1" metatype="4:NONE";/>
    public string DonorProfileAddressLine1 { get; set; }

    /// <lead init="default" share="DonorProfileAddressLine2" metatype="4:NONE";/>
    public string DonorProfileAddressLine2 { get; set; }

    /// <lead init="default" share="DonorProfileAddressCity" metatype="4:NONE";/>
    public string DonorProfileAddressCity { get; set; }

    /// <lead init="default" share="DonorProfileAddressState" metatype="4:NONE";/>
    public string DonorProfileAddressRegion { get; set; }

    /// <lead init="default" share="DonorProfileAddressPostalCode" metatype="4:NONE";/>
    public string DonorProfileAddressPostalCode { get; set; }

    /// <lead init="default" share="DonorProfileAddressCountry" metatype="4:NONE";/>
    public string DonorProfileAddressCountry { get; set; }

    /// <lead init="default" share="DonorProfileEmailAddress" metatype="4:NONE";/>
    public string DonorProfileEmailAddress { get; set; }

    /// <lead init="default" share="DonorProfilePhone" metatype="4:NONE";/>
    public string DonorProfilePhone { get; set; }

    /// <lead init="default" share="InKindDescription" metatype="4:NONE";/>
    public string InKindDescription { get; set; }

    /// <lead init="default" share="InKindPerceivedValue" metatype="4:NONE";/>
    public decimal? InKindPerceivedValue { get; set; }
    /// <summary>
    /// Built from a nullable value, so a donation with no perceived value still reaches
    /// ToMoneyString as null rather than as zero.
    /// </summary>
    public string InKindPerceivedValueFormatted => InKindPerceivedValue.ToMoneyString();

    /// <lead init="default" share="InKindFairMarketValue" metatype="4:NONE";/>
    public decimal? InKindFairMarketValue { get; set; }
    public string InKindFairMarketValueFormatted => InKindFairMarketValue.ToMoneyString();

    /// <lead init="NONE" share="DonationTemplate" metatype="4:NONE";/>
    public string DonationTemplate { get; set; }

    /// <lead init="NONE" share="DonationPersonalizedNote" metatype="4:NONE";/>
    public string PersonalizedNote { get; set; }

    /// <lead init="NONE" share="DonationInHonorOf" metatype="4:NONE";/>
    public string InHonorOf { get; set; }

    /// <lead init="NONE" share="DonationInMemoryOf" metatype="4:NONE";/>
    public string InMemoryOf { get; set; }

    /// <lead init="NONE" share="FundTitle" metatype="4:NONE";/>
    public string FundTitle { get; set; }

    /// <lead init="NONE" share="FundCode" metatype="4:NONE";/>
    public string FundCode { get; set; }

    /// <lead init="NONE" share="FundAmount" metatype="4:NONE";/>
    public decimal FundAmount { get; set; }

    /// <lead init="NONE" share="FundRaised" metatype="4:NONE";/>
    public decimal FundRaised { get; set; }

    /// <lead init="NONE" share="AppealTitle" metatype="4:NONE";/>
    public string AppealTitle { get; set; }

    /// <lead init="NONE" share="AppealCode" metatype="4:NONE";/>
    public string AppealCode { get; set; }

    /// <lead init="NONE" share="AppealAmount" metatype="4:NONE";/>
    public decimal AppealAmount { get; set; }

    /// <lead init="NONE" share="AppealRaised" metatype="4:NONE";/>
    public decimal AppealRaised { get; set; }

    /// <lead init="NONE" share="CampaignTitle" metatype="4:NONE";/>
    public string CampaignTitle { get; set; }

    /// <lead init="NONE" share="CampaignCode" metatype="4:NONE";/>
    public string CampaignCode { get; set; }

    /// <lead init="NONE" share="CampaignAmount" metatype="4:NONE";/>
    public decimal CampaignAmount { get; set; }

    /// <lead init="NONE" share="CampaignRaised" metatype="4:NONE";/>
    public decimal CampaignRaised { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentDate" metatype="4:NONE";/>
    public string LastPaymentDate { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentAmount" metatype="4:NONE";/>
    public decimal LastPaymentAmount { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentType" metatype="4:NONE";/>
    public string LastPaymentType { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentCardLast4" metatype="4:NONE";/>
    public string LastFourOnCard { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentCardName" metatype="4:NONE";/>
    public string NameOnCard { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentCheckName" metatype="4:NONE";/>
    public string NameOnCheck { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentCheckNumber" metatype="4:NONE";/>
    public string CheckNumber { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentAdjustmentReasons" metatype="4:NONE";/>
    public string AdjustmentReasons { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentAdjustmentApprovedBy" metatype="4:NONE";/>
    public string AdjustmentApprovedByOther { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentAdjustmentComments" metatype="4:NONE";/>
    public string AdjustmentComments { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentOtherType" metatype="4:NONE";/>
    public string OtherPaymentType { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentOtherName" metatype="4:NONE";/>
    public string OtherPaymentName { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentOtherAccountNumber" metatype="4:NONE";/>
    public string OtherPaymentAccountNumber { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentOtherNote" metatype="4:NONE";/>
    public string OtherPaymentNote { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentTakenByName" metatype="4:NONE";/>
    public string CashTakenByName { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentGivenByName" metatype="4:NONE";/>
    public string CashGivenByName { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentEcheckName" metatype="4:NONE";/>
    public string ECheckNameOnAccount { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentEcheckAccountType" metatype="4:NONE";/>
    public string ECheckAccountType { get; set; }

    /// <lead init="NONE" share="DonationLastPaymentEcheckBankName" metatype="4:NONE";/>
    public string ECheckBankName { get; set; }

    /// <lead init="NONE" share="DonationNotes" metatype="4:NONE";/>
    public string Notes { get; set; }


    /// <lead init="NONE" share="ProspectStudyAddmissionProspectStudyGradDate" metatype="8:NONE";/>
    public string ClassOf { get; set; }

    /// <lead init="NONE" share="ProspectStudyAddmissionProspectStudyGradDate" metatype="4:NONE";/>
    public string AdmissionRecordGraduationDate { get; set; }

    /// <lead init="NONE" share="ProspectStudyAlumniRecordProspectStudyGradDate" metatype="4:NONE";/>
    public string AlumnusRecordGraduationDate { get; set; }


    /// <lead init="NONE" share="DonationRoles" metatype="4:NONE";/>
    public string DonorRoles { get; set; }

    /// <lead init="NONE" share="DonationSubRoles" metatype="4:NONE";/>
    public string DonorSubRoles { get; set; }

    /// <lead init="NONE" share="DonationTags" metatype="4:NONE";/>
    public string DonorTags { get; set; }

    /// <lead init="NONE" share="DonationWardCurrentPrograms" metatype="4:NONE";/>
    public string CurrentProgramsOfWards { get; set; }

    /// <lead init="NONE" share="DonationCurrentlyEnrolledPrograms" metatype="4:NONE";/>
    public string CurrentlyEnrolledPrograms { get; set; }

    /// <lead init="NONE" share="DonationTermsAndProgramsEnrolled" metatype="4:NONE";/>
    public string TermsAndProgramsEnrolled { get; set; }

    /// <lead init="NONE" share="DonationFilterDescription" metatype="4:NONE";/>
    public string FilterDescription { get; set; }

    /// <summary>
    /// Marked DoNotExport. The custom field values are reached through the property named by
    /// ExplicitMetaDataListPropertyName, which returns this list's name.
    /// </summary>
    [DoNotExport]
    public List<MetaDataValue> MetaDatas { get; set; }

    #endregion

}

/*
 * Turns donation report rows into flat export rows, one per row returned by
 * DonationsByPersonReport. Run copies its Parameters into that report's own parameters, adds the
 * primary custom filter and any selected IDs, and runs it. It then maps each row to an instance of
 * this class and works out paid and remaining amounts. When LoadAdditionalData is set, it also
 * fills donor and donor profile contact details, notes, members, roles, tags and programs. A
 * filter description is built once and stamped on every row, and the list is sorted by donor last
 * name, first name, then DonatedOn descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// Serves both as the datasource and as its own row type, so Run returns a list of this class
    /// with one instance per report row.
    /// </summary>
    public class DonationsByPersonQueryVersion2 : GalsanexReportDatasourceBase<DonationsByPersonQueryVersion2.Parameters, DonationsByPersonQueryVersion2>
    {
        public class Parameters
        {
            //Primary Filters
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public Guid? FundID { get; set; }
            public string DonationType { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public DateTime? DonatedOnBeginDate { get; set; }
            public DateTime? DonatedOnEndDate { get; set; }
            public decimal? MaximumDonationAmount { get; set; }
            public decimal? MinimumDonationAmount { get; set; }
            public string CreditType { get; set; }
            public Guid? PersonID { get; set; }
            /// <summary>
            /// Non-nullable, so it is Guid.Empty when the caller never sets it.
            /// </summary>
            public Guid SuperTermID { get; set; }

            /// <summary>
            /// Gates the whole contact, profile, notes, membership and program block in Run; when
            /// false, all of those columns stay null.
            /// </summary>
            public bool LoadAdditionalData { get; set; }
            public Galsanex.Common.Lib.QueryModifier Modifier { get; set; }
        }

        /// <summary>
        /// Returns Success without reading any parameter, so every combination reaches Run.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            Galsanex.Common.Lib.Validation.ValidationResultCollection x = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

            return x;
        }

        public override List<DonationsByPersonQueryVersion2> Run(Parameters parameters)
        {


            // The report's parameters are filled from this datasource's parameters first, and then
            // the two properties below are set, so those two values replace anything the copy put
            // there.
            var bparams = new DonationsByPersonReport.Parameters();
            bparams.CopyProperties(parameters);
            bparams.DonationFilter = this.BuildCustomFilterForPrimary();
            bparams.RunForTheseDonationIDsInstead = this.SelectedIDs;
            var rowsresult = DonationsByPersonReport.Run(bparams);

            // If the begin date is DateTime.MinValue, the assignment inside the conditional sets
            // parameters.DonatedOnBeginDate to null, and d1 is null either way. This runs after
            // the report call, so the report still sees MinValue, but the filter description below
            // sees null. For example, begin = MinValue and end = 2020-01-31 lead to a description
            // with no begin date.
            var d1 = parameters.DonatedOnBeginDate == DateTime.MinValue ? parameters.DonatedOnBeginDate = null : null;
            var textBegin = parameters.DonatedOnBeginDate.ToProperString();
            // Same MinValue-to-null step for the end date, on the same parameters object.
            var d1a = parameters.DonatedOnEndDate == DateTime.MinValue ? parameters.DonatedOnEndDate = null : null;
            var textEnd = parameters.DonatedOnEndDate.ToProperString();


            // Built after the date normalization above and only once; the same string is assigned
            // to every row's FilterDescription.
            var filterDesc = this.BuildFilterDescription(parameters);


            // These system class IDs decide how DonatedByName is composed for each row.
            int person_pscid = new Person().GetSystemClassId();
            int company_pscid = new Company().GetSystemClassId();
            var result = new List<DonationsByPersonQueryVersion2>();
            foreach (DonationsByPersonReport x in rowsresult)
            {
                // DonatedByName uses the parent's "First Last" when the parent's system class
                // matches the person class, and DonorCompany otherwise. PersonID is taken from
                // DonorID. AmountPaid and AmountRemaining start at zero here. MetaDatas stays null
                // when the source is null; otherwise each entry is mapped with TextValue as its
                // Value.
                var toAdd = new DonationsByPersonQueryVersion2
                {
                    DonationID = x.DonationID,
                    Amount = x.Amount,
                    DonationType = x.DonationType,
                    DonatedOn = x.DonatedOn,
                    GivingName = x.GivingName,
                    CreditType = x.CreditType,
                    DonatedByName = x.ParentSystemClassID == person_pscid ? $"{x.ParentFirstname} {x.ParentLastname}" : x.DonorCompany,
                    PersonID = x.DonorID,
                    DonorFirstname = x.DonorFirstname,
                    DonorLastname = x.DonorLastname,
                    DonorCompany = x.DonorCompany,
                    AmountPaid = 0,
                    AmountRemaining = 0,
                    FundCode = x.FundCode,
                    FundTitle = x.FundTitle,
                    FundAmount = x.FundAmount,
                    FundRaised = x.FundRaised,
                    AppealCode = x.AppealCode,
                    AppealTitle = x.AppealTitle,
                    AppealAmount = x.AppealAmount,
                    AppealRaised = x.AppealRaised,
                    CampaignCode = x.CampaignCode,
                    CampaignTitle = x.CampaignTitle,
                    CampaignAmount = x.CampaignAmount,
                    CampaignRaised = x.CampaignRaised,
                    DonorProfileID = x.DonorProfileID,
                    DonorProfileGivingName = x.DonorProfileGivingName,
                    LastPaymentAmount = x.LastPaymentAmount,
                    LastPaymentDate = x.LastPaymentDate,
                    LastPaymentType = x.LastPaymentType,
                    FilterDescription = filterDesc,
                    InKindDescription = x.InKindDescription,
                    InKindFairMarketValue = x.InKindFairMarketValue,
                    InKindPerceivedValue = x.InKindPerceivedValue,
                    InHonorOf = x.InHonorOf,
                    InMemoryOf = x.InMemoryOf,
                    PersonalizedNote = x.PersonalizedNote,
                    DonationTemplate = x.DonationTemplate,
                    AdjustmentReasons = x.AdjustmentReasons,
                    AdjustmentComments = x.AdjustmentComments,
                    AdjustmentApprovedByOther = x.AdjustmentApprovedByOther,
                    CashGivenByName = x.CashGivenByName,
                    CashTakenByName = x.CashTakenByName,
                    CheckNumber = x.CheckNumber,
                    NameOnCheck = x.NameOnCheck,
                    NameOnCard = x.NameOnCard,
                    LastFourOnCard = x.LastFourOnCard,
                    ECheckAccountType = x.ECheckAccountType,
                    ECheckBankName = x.ECheckBankName,
                    ECheckNameOnAccount = x.ECheckNameOnAccount,
                    OtherPaymentAccountNumber = x.OtherPaymentAccountNumber,
                    OtherPaymentName = x.OtherPaymentName,
                    OtherPaymentNote = x.OtherPaymentNote,
                    OtherPaymentType = x.OtherPaymentType
                    ,MetaDatas = x.MetaDatas == null ? null : x.MetaDatas.Select(x_ => new MetaDataValue { Key = x_.Key, Value = x_.TextValue, Type = x_.Type}).ToList()
                };

                // When AppliedPayments is null, both AmountPaid and AmountRemaining stay 0, so the
                // remainder is 0 and not the full Amount.
                if (x.AppliedPayments != null)
                {
                    // Summing as decimal? skips null amounts, and GetValueOrDefault turns a
                    // missing total into 0. For example, Amount 100 with payments of 30 and 20
                    // gives AmountPaid 50 and AmountRemaining 50; an empty list gives paid 0 and
                    // remaining 100.
                    toAdd.AmountPaid = x.AppliedPayments.Sum(x_ => (decimal?)x_.Amount).GetValueOrDefault();
                    toAdd.AmountRemaining = toAdd.Amount - toAdd.AmountPaid;
                }

                if (parameters.LoadAdditionalData)
                {
                    // The address is copied only when AddressLine1 has text; otherwise every
                    // DonorAddress column, including the full address, stays null.
                    if (x.Address != null && !string.IsNullOrEmpty(x.Address.AddressLine1))
                    {
                        var adr = x.Address;
                        toAdd.DonorAddressGreeting = adr.Greeting;
                        toAdd.DonorAddressLine1 = adr.AddressLine1;
                        toAdd.DonorAddressLine2 = adr.AddressLine2;
                        toAdd.DonorAddressCity = adr.City;
                        toAdd.DonorAddressRegion = adr.Region;
                        toAdd.DonorAddressPostalCode = adr.PostalCode;
                        toAdd.DonorAddressCountry = adr.CountryCode;
                        toAdd.DonorFullAddress = adr.ToSingleLine();
                    }

                    if (x.EmailAddress != null && !string.IsNullOrEmpty(x.EmailAddress.EmailAddress))
                        toAdd.DonorEmailAddress = x.EmailAddress.EmailAddress;

                    // The check reads the raw PhoneNumber, but the stored value is the formatted
                    // single line.
                    if (x.PhoneNumber != null && !string.IsNullOrEmpty(x.PhoneNumber.PhoneNumber))
                        toAdd.DonorPhone = x.PhoneNumber.ToSingleLine();

                    // Same rule as the donor address, applied to the donor profile's address.
                    if (x.DonorProfileAddress != null && !string.IsNullOrEmpty(x.DonorProfileAddress.AddressLine1))
                    {
                        var adr = x.DonorProfileAddress;
                        toAdd.DonorProfileAddressGreeting = adr.Greeting;
                        toAdd.DonorProfileAddressLine1 = adr.AddressLine1;
                        toAdd.DonorProfileAddressLine2 = adr.AddressLine2;
                        toAdd.DonorProfileAddressCity = adr.City;
                        toAdd.DonorProfileAddressRegion = adr.Region;
                        toAdd.DonorProfileAddressPostalCode = adr.PostalCode;
                        toAdd.DonorProfileAddressCountry = adr.CountryCode;
                        toAdd.DonorProfileFullAddress = adr.ToSingleLine();
                    }

                    if (x.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(x.DonorProfileEmailAddress.EmailAddress))
                        toAdd.DonorProfileEmailAddress = x.DonorProfileEmailAddress.EmailAddress;

                    if (x.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(x.DonorProfilePhoneNumber.PhoneNumber))
                        toAdd.DonorProfilePhone = x.DonorProfilePhoneNumber.ToSingleLine();

                    // Notes are listed newest first. Each note reads "date:type:text", with the
                    // UTC date converted to the client's timezone and printed in short date form,
                    // and the notes are joined with "; ".
                    if (x.Notes != null && x.Notes.Count > 0)
                        toAdd.Notes = string.Join("; ", x.Notes.OrderByDescending(x_ => x_.DateUtc).Select(x_ => $"{Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(x_.DateUtc):d}:{x_.NoteType}:{x_.NoteText}"));

                    // Members are ordered by Lastname then Firstname; a company member shows its
                    // company name, and anyone else shows "First Last". DonorType is set only
                    // inside this branch, so a row without members keeps DonorType null.
                    if (x.Members != null && x.Members.Count > 0)
                    {
                        // Looked up again for every row that has members; it is the same class ID
                        // as company_pscid.
                        int comp_pscid = new Company().GetSystemClassId();
                        toAdd.MembersInDonorProfile = string.Join(", ", x.Members.OrderBy(x_ => x_.Lastname).ThenBy(x_ => x_.Firstname)
                            .Select(x_ => x_.DonorSystemClassID == comp_pscid ? x_.Company : $"{x_.Firstname} {x_.Lastname}"));
                        toAdd.DonorType = x.DonorType;
                    }

                    // The three program lists keep their source order and are joined with a comma
                    // and no space; an empty list gives an empty string, not null.
                    if (x.CurrentlyEnrolledPrograms != null)
                        toAdd.CurrentlyEnrolledPrograms = string.Join(",", x.CurrentlyEnrolledPrograms);

                    if (x.CurrentProgramsOfWards != null)
                        toAdd.CurrentProgramsOfWards = string.Join(",", x.CurrentProgramsOfWards);

                    if (x.TermsAndProgramsEnrolled != null)
                        toAdd.TermsAndProgramsEnrolled = string.Join(",", x.TermsAndProgramsEnrolled);

                    // Tags, roles and sub-roles are sorted alphabetically and joined with ";";
                    // empty or null lists leave the column null.
                    if (x.Tags != null && x.Tags.Count > 0)
                        toAdd.DonorTags = string.Join(";", x.Tags.OrderBy(x_ => x_));

                    if (x.Roles != null && x.Roles.Count > 0)
                        toAdd.DonorRoles = string.Join(";", x.Roles.OrderBy(x_ => x_));

                    if (x.SubRoles != null && x.SubRoles.Count > 0)
                        toAdd.DonorSubRoles = string.Join(";", x.SubRoles.OrderBy(x_ => x_));

                    // These three are copied whenever LoadAdditionalData is true, whatever their
                    // value.
                    toAdd.ClassOf = x.ClassOf;
                    toAdd.AdmissionRecordGraduationDate = x.AdmissionRecordGraduationDate;
                    toAdd.AlumnusRecordGraduationDate = x.AlumnusRecordGraduationDate;
                }

                result.Add(toAdd);
            }

            // DonatedOn is a string, so the descending tie-break compares text rather than parsed
            // dates.
            var filteredResults = result
                .OrderBy(x_ => x_.DonorLastname).ThenBy(x_ => x_.DonorFirstname).ThenByDescending(x_ => x_.DonatedOn)
                .ToList();

            return filteredResults;
        }
       

        /// <summary>
        /// Passes the filters to FilterDescriptionHelper.GetAllParts in its positional order: the
        /// entity name "Donation", the primary custom and system filters, three null slots, and
        /// then the minimum and maximum amounts. The returned parts are joined with ", ".
        /// </summary>
        private String BuildFilterDescription(Parameters parameters)
        {
            var list = FilterDescriptionHelper.GetAllParts
                    (parameters.FundID
                    , parameters.CampaignID
                    , parameters.AppealID
                    , parameters.InKindChoice
                    , parameters.AnonymousDonationChoice
                    , parameters.DonationType
                    , parameters.CreditType
                    , parameters.DonatedOnBeginDate
                    , parameters.DonatedOnEndDate
                    , nameof(Donation)
                    , this.PrimaryCustomFilter
                    , this.PrimarySystemFilter
                    , null
                    , null
                    , null
                    , parameters.MinimumDonationAmount
                    , parameters.MaximumDonationAmount
                    );
            var result = string.Join(", ", list);

            return result;
        }

        //Fields from donation query

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Computed on each read from Amount, so it follows any later change to Amount.
        /// </summary>
        public string AmountFormatted => this.Amount.ToMoneyString();
        public string GivingName { get; set; }
        public string DonatedOn { get; set; }
        /// <summary>
        /// DonatedOn is kept as text; this parses it to a nullable DateTime and formats it as a
        /// short date.
        /// </summary>
        public string DonatedOnFormatted => this.DonatedOn.ToDateTimeNullable().ToShortDate();
        /// <summary>
        /// Both come from AppliedPayments in Run and stay 0 when the report row has none.
        /// </summary>
        public decimal AmountPaid { get; set; }
        public decimal AmountRemaining { get; set; }
        public string CreditType { get; set; }
        /// <summary>
        /// Holds the donor's ID, copied from DonorID.
        /// </summary>
        public Guid PersonID { get; set; }

        //Parent
        public string DonatedByName { get; set; }

        //Donor
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }

        public string DonorAddressGreeting { get; set; }
        /// <summary>
        /// Produced by the address's ToSingleLine, and set only when AddressLine1 has text.
        /// </summary>
        public string DonorFullAddress { get; set; }
        public string DonorAddressLine1 { get; set; }
        public string DonorAddressLine2 { get; set; }
        public string DonorAddressCity { get; set; }
        public string DonorAddressRegion { get; set; }
        public string DonorAddressPostalCode { get; set; }
        public string DonorAddressCountry { get; set; }

        public string DonorEmailAddress { get; set; }
        /// <summary>
        /// Holds the phone's single-line form, not the bare number.
        /// </summary>
        public string DonorPhone { get; set; }

        public Guid DonorProfileID { get; set; }
        /// <summary>
        /// A comma-separated list of member names in last name, then first name order, filled only
        /// when LoadAdditionalData is set.
        /// </summary>
        public string MembersInDonorProfile { get; set; }
        /// <summary>
        /// Filled only when the donor profile has at least one member.
        /// </summary>
        public string DonorType { get; set; }
        public string DonorProfileGivingName { get; set; }

        public string DonorProfileAddressGreeting { get; set; }
        /// <summary>
        /// Produced by ToSingleLine from the donor profile address, under the same AddressLine1
        /// rule as the donor address.
        /// </summary>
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
        public decimal? InKindFairMarketValue { get; set; }
        public string DonationTemplate { get; set; }
        public string PersonalizedNote { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }

        //Fund
        public string FundTitle { get; set; }
        public string FundCode { get; set; }
        public decimal FundAmount { get; set; }
        public decimal FundRaised { get; set; }

        //Appeal
        public string AppealTitle { get; set; }
        public string AppealCode { get; set; }
        public decimal AppealAmount { get; set; }
        public decimal AppealRaised { get; set; }

        //Campaign
        public string CampaignTitle { get; set; }
        public string CampaignCode { get; set; }
        public decimal CampaignAmount { get; set; }
        public decimal CampaignRaised { get; set; }

        //The last payment to this donation
        public string LastPaymentDate { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public string LastPaymentType { get; set; }

        //Card
        public string LastFourOnCard { get; set; }
        public string NameOnCard { get; set; }

        //Check
        public string NameOnCheck { get; set; }
        public string CheckNumber { get; set; }

        //Adjustment
        public string AdjustmentReasons { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }

        //Other
        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }

        //Cash
        public string CashTakenByName { get; set; }
        public string CashGivenByName { get; set; }

        //ECheck
        public string ECheckNameOnAccount { get; set; }
        public string ECheckAccountType { get; set; }
        public string ECheckBankName { get; set; }

        /// <summary>
        /// Notes are newest first and separated by "; ", and each one carries its client-timezone
        /// date.
        /// </summary>
        public string Notes { get; set; }

        //Metadata
        [Galsanex.Common.Admin.Views.DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        /// <summary>
        /// Holds the same text on every row of one run, built from the parameters after the
        /// MinValue dates were set to null.
        /// </summary>
        public string FilterDescription { get; set; }
    }
}

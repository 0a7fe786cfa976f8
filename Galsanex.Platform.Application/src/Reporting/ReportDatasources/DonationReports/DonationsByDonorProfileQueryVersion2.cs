/*
 * Builds the rows of a donations-by-donor-profile report by running the development donations
 * report and reshaping each record it returns into this class's flat properties. Run copies the
 * incoming parameters onto that report's parameter object, adds the base class's primary custom
 * filter and selected donation IDs, and runs it. It then builds one filter description that every
 * row shares. Each row gets donation, fund, appeal, campaign, payment and custom-field values,
 * plus paid and remaining totals. Address, contact, notes, members, programs, tags and roles are
 * added only when LoadAdditionalData is set. Rows come back ordered by donor profile giving name,
 * then by DonatedOn text descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// A datasource version 2 for DonationsByDonorProfileReport.
    /// Extracts data out of each donation.
    /// </summary>
    public class DonationsByDonorProfileQueryVersion2 : GalsanexReportDatasourceBase<DonationsByDonorProfileQueryVersion2.Parameters, DonationsByDonorProfileQueryVersion2>
    {

        #region Properties

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Worked out from Amount through ToMoneyString on every read; it has no setter, so Run
        /// sets only Amount.
        /// </summary>
        public string AmountFormatted { get { return Amount.ToMoneyString(); } }
        public string GivingName { get; set; }
        public string DonatedOn { get; set; }
        /// <summary>
        /// DonatedOn is stored as text. This property parses it to a nullable date and formats it
        /// as a short date on each read.
        /// </summary>
        public string DonatedOnFormatted { get { return DonatedOn.ToDateTimeNullable().ToShortDate(); } }

        /// <summary>
        /// Run starts both totals at zero, and they stay zero when the source record has no applied
        /// payments list.
        /// </summary>
        public decimal AmountPaid { get; set; }
        public decimal AmountRemaining { get; set; }

        //Donor Profile
        public Guid ParentID { get; set; }
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }
        public Guid DonorProfileID { get; set; }
        /// <summary>
        /// Filled only when LoadAdditionalData is set and the source record lists at least one
        /// member.
        /// </summary>
        public string MembersInDonorProfile { get; set; }
        /// <summary>
        /// Set from the source record when the row is created, and set again to the same value
        /// inside the members branch.
        /// </summary>
        public string DonorType { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileAddressGreeting { get; set; }
        /// <summary>
        /// Holds the address's single-line form, filled only in the same case as the separate
        /// address parts below.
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

        //InKind
        public string InKindDescription { get; set; }
        public decimal? InKindPerceivedValue { get; set; }
        public decimal? InKindFairMarketValue { get; set; }

        //Donation details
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

        //LastPayment
        public string LastPaymentDate { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public string LastPaymentType { get; set; }

        //Payment Details
        public string LastFourOnCard { get; set; }
        public string NameOnCard { get; set; }
        public string NameOnCheck { get; set; }
        public string CheckNumber { get; set; }

        //Adjustment
        public string AdjustmentReasons { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }

        //Other Payment
        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }

        //Cash Donation
        public string CashTakenByName { get; set; }
        public string CashGivenByName { get; set; }

        //E-Check
        public string ECheckNameOnAccount { get; set; }
        public string ECheckAccountType { get; set; }
        public string ECheckBankName { get; set; }

        //Custom Fields (Meta Data)
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        //Additional - notes, roles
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

        /// <summary>
        /// Every row from one Run call holds the same text, built once from the parameters before
        /// the rows are made.
        /// </summary>
        public string FilterDescription { get; set; }

        #endregion

        /// <summary>
        /// Filter inputs for Run. They are passed to CopyProperties on the development report's
        /// parameter object, and they also feed BuildFilterDescription.
        /// </summary>
        public class Parameters
        {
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
            public Guid? DonorProfileID { get; set; }
            /// <summary>
            /// Unlike the other ID filters this one is not nullable, so it always holds a value,
            /// even if that value is the empty Guid.
            /// </summary>
            public Guid SuperTermID { get; set; }

            #region Universal Parameters and Properties (may not actually be used by this report)

            public QueryModifier Modifier { get; set; }

            /// <summary>
            /// Gates the whole second block in Run. When false, the address, email, phone, notes,
            /// members, programs, tags, roles and graduation fields stay null.
            /// </summary>
            public bool LoadAdditionalData { get; set; }

            #endregion
        }

        /// <summary>
        /// No check is made, so every parameter combination passes and Run receives it as given.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }

        //VERSION 2 - RUNS ON A FILTER

        public override List<DonationsByDonorProfileQueryVersion2> Run(Parameters parameters)
		{
            // The development report has its own parameter type, so the values are carried across
            // onto a new instance before the call.
            JalmeVo.APIs.Reports.Development.DonationsByDonorProfileReport.Parameters p = new JalmeVo.APIs.Reports.Development.DonationsByDonorProfileReport.Parameters();

            p.CopyProperties(parameters);

            // Filter and selection come from the base datasource rather than from Parameters. Any
            // selected donation IDs are passed so the report can run for those donations.
            p.DonationFilter = BuildCustomFilterForPrimary();
            p.RunForTheseDonationIDsInstead = SelectedIDs;

            // Each returned record becomes exactly one output row, so the row count equals the
            // count this call returns.
            var v1list = DonationsByDonorProfileReport.Run(p);

            // This runs after the report call, so it only changes what the filter description
            // shows: a date left at DateTime.MinValue is shown as no date. It also changes the
            // caller's Parameters object.
            if (parameters.DonatedOnBeginDate == DateTime.MinValue)
                parameters.DonatedOnBeginDate = null;
            if (parameters.DonatedOnEndDate == DateTime.MinValue)
                parameters.DonatedOnEndDate = null;

            var filterDescription = BuildFilterDescription(parameters);
            // Joining a one-element array returns that element unchanged, so the shared
            // description equals filterDescription.
            var filterDescriber = string.Join
					(", ", new string[] {
							filterDescription										
					});

            var list = new List<DonationsByDonorProfileQueryVersion2>();

            foreach (var x in v1list)
            {
                // Most fields are copied one to one. MetaDatas is rebuilt as new MetaDataValue
                // items that take Value from each source TextValue, and it stays null when the
                // source list is null.
                var y = new DonationsByDonorProfileQueryVersion2()
                {
                    DonationID = x.DonationID,
                    Amount = x.Amount,
                    DonationType = x.DonationType,
                    DonatedOn = x.DonatedOn,
                    GivingName = x.GivingName,
                    DonorType = x.DonorType,
                    ParentID = x.ParentID,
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

                    FilterDescription = filterDescriber,

                    InKindDescription = x.InKindDescription,
                    InKindFairMarketValue = x.InKindFairMarketValue,
                    InKindPerceivedValue = x.InKindPerceivedValue,

                    InHonorOf = x.InHonorOf,
                    InMemoryOf = x.InMemoryOf,
                    PersonalizedNote = x.PersonalizedNote,
                    DonationTemplate =  x.DonationTemplate,

                    AdjustmentReasons = x.AdjustmentReasons,
                    AdjustmentComments = x.AdjustmentComments,
                    AdjustmentApprovedByOther = x.AdjustmentApprovedByOther,

                    CashGivenByName = x.CashGivenByName,
                    CashTakenByName = x.CashTakenByName,

                    CheckNumber = x.CheckNumber ,
                    NameOnCheck = x.NameOnCheck,

                    NameOnCard = x.NameOnCard,
                    LastFourOnCard = x.LastFourOnCard,

                    ECheckAccountType = x.ECheckAccountType,
                    ECheckBankName = x.ECheckBankName,
                    ECheckNameOnAccount = x.ECheckNameOnAccount,

                    OtherPaymentAccountNumber = x.OtherPaymentAccountNumber,
                    OtherPaymentName = x.OtherPaymentName,
                    OtherPaymentNote = x.OtherPaymentNote,
                    OtherPaymentType = x.OtherPaymentType,

                    MetaDatas = x.MetaDatas == null ? null : x.MetaDatas.Select(md => new MetaDataValue
                    {
                        Key = md.Key,
                        Value = md.TextValue,
                        Type = md.Type
                    }).ToList(),
                };
                

                // Example: with Amount 100 and applied payments of 40 and 25, AmountPaid becomes
                // 65 and AmountRemaining 35. Nothing clamps the result, so payments above Amount
                // give a negative remainder.
                if (x.AppliedPayments != null)
                {
                    y.AmountPaid = x.AppliedPayments.Select(ap => (decimal?)ap.Amount).Sum() ?? 0.0M;
                    y.AmountRemaining = y.Amount - y.AmountPaid;
                }


                if (parameters.LoadAdditionalData)
                {
                    // The address is copied only when AddressLine1 has text. Otherwise every
                    // address field, including the full single-line form, stays null.
                    if (x.DonorProfileAddress != null && !string.IsNullOrEmpty(x.DonorProfileAddress.AddressLine1))
                    {
                        var add = x.DonorProfileAddress;
                        y.DonorProfileAddressGreeting = add.Greeting;
                        y.DonorProfileAddressLine1 = add.AddressLine1;
                        y.DonorProfileAddressLine2 = add.AddressLine2;
                        y.DonorProfileAddressCity = add.City;
                        y.DonorProfileAddressRegion = add.Region;
                        y.DonorProfileAddressPostalCode = add.PostalCode;

                        y.DonorProfileFullAddress = add.ToSingleLine();
                    }

                    // The email is copied only when the contact object exists and its address is
                    // not empty.
                    if (x.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(x.DonorProfileEmailAddress.EmailAddress))
                        y.DonorProfileEmailAddress = x.DonorProfileEmailAddress.EmailAddress;
                    // The phone check looks at the raw PhoneNumber, but the stored value is the
                    // phone object's single-line form.
                    if (x.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(x.DonorProfilePhoneNumber.PhoneNumber))
                        y.DonorProfilePhone = x.DonorProfilePhoneNumber.ToSingleLine();

                    // Notes are sorted newest first by their UTC date. Each one is written as a
                    // short date in the client time zone, then the note type and text separated by
                    // colons, and the notes are joined with "; ".
                    if (x.Notes != null && x.Notes.Count > 0) y.Notes = String.Join("; ", x.Notes
                                                                               .OrderByDescending(note => note.DateUtc)
                                                                               .Select(note => String.Format("{0:d}:{1}:{2}", note.DateUtc.NormalizeToClientTimezone(), note.NoteType, note.NoteText)));
                    if (x.Members != null && x.Members.Count > 0)
                    {
                        // The company system class ID tells company members apart from people.
                        Company cm = new Company();
                        int comp_pscid = cm.GetSystemClassId();
                        // Members are ordered by last name, then first name. A company member is
                        // shown by its company name and any other member as "Firstname Lastname",
                        // and the names are joined with ", ".
                        y.MembersInDonorProfile = string.Join(", ", x.Members.OrderBy(mem => mem.Lastname).ThenBy(mem => mem.Firstname).Select(mem => mem.DonorSystemClassID == comp_pscid ? mem.Company : $"{mem.Firstname} {mem.Lastname}")).ToString();
                        y.DonorType = x.DonorType;
                    }
                    // Program lists are joined with a bare comma, while tags, roles and sub-roles
                    // below use a semicolon.
                    if (x.CurrentlyEnrolledPrograms != null) y.CurrentlyEnrolledPrograms = string.Join(",", x.CurrentlyEnrolledPrograms);
                    if (x.CurrentProgramsOfWards != null) y.CurrentProgramsOfWards = string.Join(",", x.CurrentProgramsOfWards);
                    if (x.TermsAndProgramsEnrolled != null) y.TermsAndProgramsEnrolled = string.Join(",", x.TermsAndProgramsEnrolled);
					// Tags, roles and sub-roles are each sorted in ascending order before joining,
					// so a donor's values always appear in the same order.
					if (x.Tags != null && x.Tags.Count > 0) y.DonorTags = string.Join(";", x.Tags.OrderBy(t => t));
					if (x.Roles != null && x.Roles.Count > 0) y.DonorRoles = string.Join(";", x.Roles.OrderBy(r => r));
					if (x.SubRoles != null && x.SubRoles.Count > 0) y.DonorSubRoles = string.Join(";", x.SubRoles.OrderBy(sr => sr));
                    // These three are copied as given, even when null, but only when additional
                    // data is requested.
                    y.ClassOf = x.ClassOf;
                    y.AdmissionRecordGraduationDate = x.AdmissionRecordGraduationDate;
                    y.AlumnusRecordGraduationDate = x.AlumnusRecordGraduationDate;

                }

                list.Add(y);

            }

            // DonatedOn is text, so the secondary order follows string comparison of that text,
            // not date order.
            var finalList = list.OrderBy(x => x.DonorProfileGivingName).ThenByDescending(x => x.DonatedOn).ToList();

            return finalList;
        }
        
        /// <summary>
        /// Combines the report parameters with the base class's primary custom and system filters,
        /// labelled "Donation" and with no secondary filter, into one description. The parts are
        /// joined with ", ".
        /// </summary>
        private string BuildFilterDescription(Parameters parameters)
        {
            //build the filter parts
            var parts = FilterDescriptionHelper.GetAllParts(
                    FundID: parameters.FundID,
                    CampaignID: parameters.CampaignID,
                    AppealID: parameters.AppealID,
                    InKindChoice: parameters.InKindChoice,
                    AnonymousDonationChoice: parameters.AnonymousDonationChoice,
                    DonationType: parameters.DonationType,
                    CreditType: parameters.CreditType,
                    DonatedOnBeginDate: parameters.DonatedOnBeginDate,
                    DonatedOnEndDate: parameters.DonatedOnEndDate,
                    PrimaryName: "Donation",

                    PrimaryCustomFilter: PrimaryCustomFilter,
                    PrimarySystemFilter: PrimarySystemFilter,
                    SecondaryName: null,
                    SecondaryCustomFilter: null,
                    SecondarySystemFilter: null,
                    MinimumDonationAmount: parameters.MinimumDonationAmount,
                    MaximumDonationAmount: parameters.MaximumDonationAmount
            );
            var filterDescription = string.Join(", ", parts);

            return filterDescription;
        }
    }
}

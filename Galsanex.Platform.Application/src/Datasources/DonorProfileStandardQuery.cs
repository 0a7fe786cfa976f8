/*
 * Defines a donor-profile datasource whose public properties form one flat row: names,
 * salutations, address, contact details, ten years of giving totals with matching fiscal-year
 * labels, campaign, fund and appeal text, and notes. Several properties carry MapFrom names that
 * differ from the property name, and Finish fills some of those source members on
 * DonorProfile.Full. Finish reads the fiscal-year start once and turns it into ten date-range
 * labels. It then returns a function that completes each record, so every record handled by one
 * returned function gets the same labels.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Datasources
{
    public class DonorProfileStandardQuery : GalsanexDatasourceBase<DonorProfile, DonorProfile.Full, DonorProfileStandardQuery>
    {
        public override Type ViewName() { return typeof(Views.DonorProfileView); }
        public override Guid DatasourceID() { return new Guid("53AE757C-2AF7-475F-A63A-F4E31D6C8E1C"); }

        public override string DatasourceTitle()
        {
            return "Donor Profile Standard";
        }
        /// <summary>
        /// The returned name matches the DonorProfileID property, which Finish also uses as the key
        /// for the metadata lookup.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }


        [MapFrom("ActualGivingName")]
        public string GivingName { get; set; }
        [MapFrom("ActualGreeting")]
        public string Greeting { get; set; }

        [MapFrom("SalutationFirstname")]
        public string AddressSalutationFirstname { get; set; }
        [MapFrom("SalutationLastname")]
        public string AddressSalutationLastname { get; set; }
        /// <summary>
        /// FamilySalutation and the two Salutation* source members are the ones Finish copies from
        /// the record's actual address, so these three columns stay unset when a record has no
        /// address.
        /// </summary>
        [MapFrom("FamilySalutation")]
        public string AddressFamilySalutation { get; set; }

        [MapFrom("AddressTitle")]
        public string Address { get; set; }
        [MapFrom("Address1")]
        public string AddressLine1 { get; set; }
        [MapFrom("Address2")]
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        [MapFrom("Region")]
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }

        [MapFrom("ActualEmailAddressTitle")]
        public string EmailAddress { get; set; }

        [MapFrom("ActualPhoneNumberTitle")]
        public string PhoneNumber { get; set; }

        
        /// <summary>
        /// DonatedYearToDate through DonatedNineYearsAgo line up one-to-one with FiscalYearToDate
        /// through FiscalNineYearsAgo, which give each amount its date range.
        /// </summary>
        public Decimal? DonatedPreviousThreeYears { get; set; }
        public Decimal? DonatedYearToDate { get; set; }
        public Decimal? DonatedLastYear { get; set; }
        public Decimal? DonatedTwoYearsAgo { get; set; }
        public Decimal? DonatedThreeYearsAgo { get; set; }
        public Decimal? DonatedFourYearsAgo { get; set; }
        public Decimal? DonatedFiveYearsAgo { get; set; }
        public Decimal? DonatedSixYearsAgo { get; set; }
        public Decimal? DonatedSevenYearsAgo { get; set; }
        public Decimal? DonatedEightYearsAgo { get; set; }
        public Decimal? DonatedNineYearsAgo { get; set; }

        /// <summary>
        /// Each label is a "start - end" pair of short dates. Finish assigns them, so they are the
        /// same for every record handled by one returned function.
        /// </summary>
        public string FiscalYearToDate { get; set; }
        public string FiscalLastYear { get; set; }
        public string FiscalTwoYearsAgo { get; set; }
        public string FiscalThreeYearsAgo { get; set; }
        public string FiscalFourYearsAgo { get; set; }
        public string FiscalFiveYearsAgo { get; set; }
        public string FiscalSixYearsAgo { get; set; }
        public string FiscalSevenYearsAgo { get; set; }
        public string FiscalEightYearsAgo { get; set; }
        public string FiscalNineYearsAgo { get; set; }

        public string Campaigns { get; set; }
        public string Funds { get; set; }
        public string Appeals { get; set; }

        public string Notes { get; set; }

        [DoNotExport]
        public ParameterDictionary MetaDatas { get; set; }

        /// <summary>
        /// The fiscal-year setting is read and the ten labels are built once, when Finish is
        /// called. The returned function reuses those strings for each record, mutates the record
        /// it is given and returns that same instance.
        /// </summary>
        private static Func<DonorProfile.Full, DonorProfile.Full> Finish()
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var fiscal = FiscalYearStart.GetValue();

                // Each pair is an offset of 12·n (0 through 108) with a length of 12, one per year
                // back. The code treats entry n of the result as the start of the window n years
                // back.
                var fiscalSequence = new[] { new Tuple<int, int>(0,12), new Tuple<int, int>(12, 12),new Tuple<int, int>(24, 12),
                    new Tuple<int, int>(36, 12), new Tuple<int, int>(48, 12), new Tuple<int, int>(60, 12),
                    new Tuple<int, int>(72, 12), new Tuple<int, int>(84, 12), new Tuple<int, int>(96, 12),
                    new Tuple<int, int>(108, 12)};

                var fiscalDates = Helper.NthDatesFrom(fiscal, fiscalSequence);
                var start_string = fiscalDates[0].ToShortDateString();
                // Subtracting one second before formatting makes the label end on the day before
                // the next window starts. For example, a start of 7/1/2023 gives an end of
                // 6/30/2024. The output follows the current culture's short date format.
                var enddate = fiscalDates[0].AddYears(1).AddSeconds(-1).ToShortDateString();
                var one_start = fiscalDates[1].ToShortDateString();
                var one_end = fiscalDates[1].AddYears(1).AddSeconds(-1).ToShortDateString();
                var two_start = fiscalDates[2].ToShortDateString();
                var two_end = fiscalDates[2].AddYears(1).AddSeconds(-1).ToShortDateString();
                var three_start = fiscalDates[3].ToShortDateString();
                var three_end = fiscalDates[3].AddYears(1).AddSeconds(-1).ToShortDateString();
                var four_start = fiscalDates[4].ToShortDateString();
                var four_end = fiscalDates[4].AddYears(1).AddSeconds(-1).ToShortDateString();
                var five_start = fiscalDates[5].ToShortDateString();
                var five_end = fiscalDates[5].AddYears(1).AddSeconds(-1).ToShortDateString();
                var six_start = fiscalDates[6].ToShortDateString();
                var six_end = fiscalDates[6].AddYears(1).AddSeconds(-1).ToShortDateString();
                var seven_start = fiscalDates[7].ToShortDateString();
                var seven_end = fiscalDates[7].AddYears(1).AddSeconds(-1).ToShortDateString();
                var eight_start = fiscalDates[8].ToShortDateString();
                var eight_end = fiscalDates[8].AddYears(1).AddSeconds(-1).ToShortDateString();
                var nine_start = fiscalDates[9].ToShortDateString();
                var nine_end = fiscalDates[9].AddYears(1).AddSeconds(-1).ToShortDateString();

                return x => {
                    var address = x.ActualAddress;
                    // A null address is skipped, so the salutation members keep whatever values
                    // they already had.
                    if (address != null)
                    {
                        x.FamilySalutation = address.ActualFamilySalutation;
                        x.SalutationFirstname = address.ActualSalutationFirstname;
                        x.SalutationLastname = address.ActualSalutationLastname;
                    }



                    // This runs one metadata lookup for each record processed, keyed by that
                    // record's DonorProfileID.
                    x.MetaDatas = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(x.DonorProfileID));

                    x.FiscalYearToDate = start_string + " - " + enddate;
                    x.FiscalLastYear = one_start + " - " + one_end;
                    x.FiscalTwoYearsAgo = two_start + " - " + two_end;
                    x.FiscalThreeYearsAgo = three_start + " - " + three_end;
                    x.FiscalFourYearsAgo = four_start + " - " + four_end;
                    x.FiscalFiveYearsAgo = five_start + " - " + five_end;
                    x.FiscalSixYearsAgo = six_start + " - " + six_end;
                    x.FiscalSevenYearsAgo = seven_start + " - " + seven_end;
                    x.FiscalEightYearsAgo = eight_start + " - " + eight_end;
                    x.FiscalNineYearsAgo = nine_start + " - " + nine_end;

                    // When NoteRecords is null, Notes is left unchanged. An empty collection sets
                    // it to an empty string.
                    if(x.NoteRecords != null)
                    {
                        // Each note becomes "text (user, date)", and notes are separated by ", ".
                        // The creation time is converted to the client time zone first and then
                        // shown as a short date. For example, a note "Called" by Ann gives "Called
                        // (Ann, 3/4/2024)".
                        x.Notes = string.Join(", ", x.NoteRecords.Select(n => $"{n.NoteText} ({n.UserTitle}, {ClientSettingsHelper.NormalizeToClientTimezone(n.Created):d})"));
                    }

                    return x;
                };
            }
        }
    }
}

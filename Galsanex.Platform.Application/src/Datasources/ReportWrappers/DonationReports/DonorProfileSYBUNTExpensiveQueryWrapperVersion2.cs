/*
 * Builds the full donor-profile SYBUNT datasource on top of the simple SYBUNT wrapper. GetRawData
 * writes LoadAdditionalData = true into the incoming parameters and lets
 * DonorProfileSYBUNTQueryWrapperVersion2 do the parsing, selection, filtering and query run. It
 * then copies each returned row's properties onto a new object of this class. Beyond the simple
 * wrapper's fields, this class declares default address, contact, note, role, tag and program
 * fields, next to date-range and lifetime giving figures whose Formatted forms come from
 * ToMoneyString.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// The second and third type arguments are both this class, which is why GetRawData must return
    /// wrapper objects rather than the query rows it receives.
    /// </summary>
    public class DonorProfileSYBUNTExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileSYBUNTExpensiveQueryWrapperVersion2, DonorProfileSYBUNTExpensiveQueryWrapperVersion2>
    {
        #region IDatasource Members

        public override List<DonorProfileSYBUNTExpensiveQueryWrapperVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            //GetRawData is over-riden because we need to ensure that the flag that loads additional data
            //is set

            Parameters["LoadAdditionalData"] = true;

            // Parameter parsing, ReportParameters, the modifier, selected IDs and filters are all
            // handled inside the simple wrapper, so a change to those rules there applies to both
            // SYBUNT datasources.
            DonorProfileSYBUNTQueryWrapperVersion2 d = new DonorProfileSYBUNTQueryWrapperVersion2();

            List<DonorProfileSYBUNTQueryVersion2> dqs = d.GetRawData(Parameters, modifier, Selected);

            List<DonorProfileSYBUNTExpensiveQueryWrapperVersion2> wrapperresults = new List<DonorProfileSYBUNTExpensiveQueryWrapperVersion2>();

            // One wrapper is made per query row, in the same order, so the result holds exactly as
            // many entries as dqs; an empty query result gives an empty list.
            foreach (DonorProfileSYBUNTQueryVersion2 dq in dqs)
            {
                DonorProfileSYBUNTExpensiveQueryWrapperVersion2 w = new DonorProfileSYBUNTExpensiveQueryWrapperVersion2();

                w.CopyProperties(dq);       //copy the properties of the regular one to the one we're going
                //to return. Since the property names look the same, all is well.

                wrapperresults.Add(w);

            }

            return wrapperresults;
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // This identifier differs from the simple SYBUNT wrapper's, so the two datasources
            // have distinct identities.
            return new Guid("B93E8792-4FB2-470C-B41F-CC73F228270E");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile SYBUNT: Full";
        }

        /// <summary>
        /// Metadata is linked to each row through the DonorProfileID property declared just below.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "DonorProfileID";
        }



        public Guid DonorProfileID { get; set; }

        public string DonorProfileGivingName { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        public string LastDonatedDate { get; set; }
        /// <summary>
        /// The stored text goes through ToDateTimeNullable and is printed with {0:d}, the current
        /// culture's short date pattern. If the conversion yields null, string.Format writes an
        /// empty string.
        /// </summary>
        public string LastDonatedDateFormatted { get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); } }

        public string LastDonationType { get; set; }


        public string MembersInDonorProfile { get; set; }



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



        public string DonorRoles { get; set; }



        public string DonorSubRoles { get; set; }



        public string DonorTags { get; set; }



        public string CurrentProgramsOfWards { get; set; }



        public string CurrentlyEnrolledPrograms { get; set; }



        public string TermsAndProgramsEnrolled { get; set; }

        #endregion


        #region Calculated Values
        /// <summary>
        /// Both dates are read from ClientSettingsHelper on every access rather than stored, so two
        /// reads can differ. They have no setter, so CopyProperties cannot fill them.
        /// </summary>
        public string CurrentDate { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); } }
        public string CurrentDateLong { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); } }
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// The EachYear fields are plain strings next to the numeric totals. This class neither
        /// builds nor parses them; their text arrives with the copied row.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }

        [IsMoney()]
        public decimal AmountDonatedInDateRange { get; set; }
        public string AmountDonatedEachYearInDateRange { get; set; }
        [IsMoney()]
        public decimal AverageDonationInDateRange { get; set; }
        [IsMoney()]
        public decimal AmountPaidInDateRange { get; set; }
        [IsMoney()]
        public decimal PledgeAmountPaidInDateRange { get; set; }
        [IsMoney()]
        public decimal PledgeAmountRemainingInDateRange { get; set; }
        [IsMoney()]
        public decimal AmountMatchedInDateRange { get; set; }
        [IsMoney()]
        public decimal AmountResponsibleInDateRange { get; set; }
        public int NumberOfDonationsLifetime { get; set; }
        [IsMoney()]
        public decimal AmountDonatedLifetime { get; set; }
        [IsMoney()]
        public decimal AverageDonationLifetime { get; set; }
        [IsMoney()]
        public decimal AmountPaidLifetime { get; set; }
        [IsMoney()]
        public decimal PledgeAmountPaidLifetime { get; set; }
        [IsMoney()]
        public decimal PledgeAmountRemainingLifetime { get; set; }
        [IsMoney()]
        public decimal AmountMatchedLifetime { get; set; }
        [IsMoney()]
        public decimal AmountResponsibleLifetime { get; set; }

        /// <summary>
        /// Each in-range decimal has a Formatted string computed on read through ToMoneyString.
        /// </summary>
        public string AmountDonatedInDateRangeFormatted { get { return this.AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return this.AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return this.AmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountPaidInDateRangeFormatted { get { return this.PledgeAmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountRemainingInDateRangeFormatted { get { return this.PledgeAmountRemainingInDateRange.ToMoneyString(); } }
        public string AmountMatchedInDateRangeFormatted { get { return this.AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return this.AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// The Total-named Formatted properties read the Lifetime values, and there is no separate
        /// Total field. Renaming a Lifetime property means updating its Total getter too.
        /// </summary>
        public string AmountDonatedTotalFormatted { get { return this.AmountDonatedLifetime.ToMoneyString(); } }
        public string AverageDonationTotalFormatted { get { return this.AverageDonationLifetime.ToMoneyString(); } }
        public string AmountPaidTotalFormatted { get { return this.AmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountPaidTotalFormatted { get { return this.PledgeAmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountRemainingTotalFormatted { get { return this.PledgeAmountRemainingLifetime.ToMoneyString(); } }
        public string AmountMatchedTotalFormatted { get { return this.AmountMatchedLifetime.ToMoneyString(); } }
        public string AmountResponsibleTotalFormatted { get { return this.AmountResponsibleLifetime.ToMoneyString(); } }

        /// <summary>
        /// Largest, last and first gift amounts are IsMoney decimals with Formatted forms, while
        /// their dates stay as strings with no formatting.
        /// </summary>
        [IsMoney()]
        public decimal LargestDonationInDateRange { get; set; }
        public string LargestDonationInDateRangeFormatted { get { return this.LargestDonationInDateRange.ToMoneyString(); } }

        public string DateOfLargestDonationInDateRange { get; set; }

        [IsMoney()]
        public decimal LargestDonationLifetime { get; set; }
        public string LargestDonationLifetimeFormatted { get { return this.LargestDonationLifetime.ToMoneyString(); } }
        public string DateOfLargestDonationLifetime { get; set; }
        [IsMoney()]
        public decimal LastGiftAmount { get; set; }
        public string LastGiftAmountFormatted { get { return this.LastGiftAmount.ToMoneyString(); } }
        public string LastGiftDate { get; set; }
        [IsMoney()]
        public decimal FirstGiftAmount { get; set; }

        public string FirstGiftAmountFormatted { get { return this.FirstGiftAmount.ToMoneyString(); } }
        public string FirstGiftDate { get; set; }
        #endregion
        [DoNotExport()]
        public List<MetaDataValue> MetaDatas { get; set; }

        /// <summary>
        /// Like every settable field here, these are filled only by the CopyProperties call in
        /// GetRawData; nothing in this class assigns them directly.
        /// </summary>
        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }
    }
}

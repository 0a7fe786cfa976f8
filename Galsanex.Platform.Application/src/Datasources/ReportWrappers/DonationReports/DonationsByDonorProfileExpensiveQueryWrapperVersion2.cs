/*
 * Supplies donation rows tied to donor profiles, with donor, address, fund, appeal, campaign and
 * payment detail. GetRawData turns the incoming ParameterDictionary into the query's typed
 * parameters and always asks for additional data. It then picks which donation IDs to pass from
 * the SelectAllDonations flag, copies up to four report filters onto the query, and returns what
 * the query's Run produces. The remaining members give the datasource's identity, view and
 * metadata list property, and the row fields, several with a money-formatted text form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// GetRawData returns the type given as the second type argument, so the rows handed back are
    /// DonationsByDonorProfileQueryVersion2 objects, not instances of this wrapper.
    /// </summary>
    public class DonationsByDonorProfileExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, DonationsByDonorProfileQueryVersion2, DonationsByDonorProfileExpensiveQueryWrapperVersion2>
    {
        /// <summary>
        /// Validation is delegated to a new DonationSummaryByDonorProfileQueryVersion2, and its
        /// result is returned unchanged with no checks added here.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(ParameterDictionary p)
        {
            DonationSummaryByDonorProfileQueryVersion2 q = new DonationSummaryByDonorProfileQueryVersion2();
            return q.ValidateParameters(p);
        }

        #region IDatasource Members

        public override List<DonationsByDonorProfileQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {

            DonationsByDonorProfileQueryVersion2.Parameters p = new DonationsByDonorProfileQueryVersion2.Parameters();

            // The outer dictionary is applied first and LoadAdditionalData is forced to true
            // afterwards, so a false value there cannot switch it off for this full datasource.
            p.ApplyDictionary(Parameters);

            p.LoadAdditionalData = true;

            // The nested dictionary is optional: a missing key yields null and the second
            // ApplyDictionary is skipped. When present, it is applied last, after the forced flag.
            var ReportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);

            //if the report parameters are set, we need to push them up into this thing so we can use them.
            if (ReportParameters != null) p.ApplyDictionary(ReportParameters);

            DonationsByDonorProfileQueryVersion2 q = new DonationsByDonorProfileQueryVersion2();


            
            //try to leverage the flag that the Donors: Single Details sends to tell us if we should 
            //select every donation for each person or just reference the selected donations

            object[] selectall = Parameters.GetValueOr<object[]>("SelectAllDonations", null);
           
            // When both lists exist, SelectedIDs is set only if their counts differ. With 5
            // flagged and 5 selected, it stays at the query's default; with 5 flagged and 3
            // selected, it gets those 3 IDs. If either list is null, Selected is assigned as is,
            // and it may itself be null.
            if( selectall != null && Selected != null )
            {
                if( selectall.Count() != Selected.Count())
                q.SelectedIDs = Selected;
            }
            else
                q.SelectedIDs = Selected;

            
            // Only the four filter keys below are read from the dictionary AttachFilters builds,
            // and other keys are ignored. Each value is cast with as, so a value of another type
            // leaves that filter null instead of throwing.
            ParameterDictionary fs = DevExpressReportChooser.AttachFilters(Parameters);

            foreach (var key in fs.Keys)
            {
                //Filters
                if (key == "PrimarySystemFilter")
                {
                    q.PrimarySystemFilter = fs[key] as ReportSystemFilterConfig;
                }
                else if (key == "PrimaryCustomFilter")
                {
                    q.PrimaryCustomFilter = fs[key] as ReportCustomFilterConfig;
                }
                else if (key == "SecondarySystemFilter")
                {
                    q.SecondarySystemFilter = fs[key] as ReportSystemFilterConfig;
                }
                else if (key == "SecondaryCustomFilter")
                {
                    q.SecondaryCustomFilter = fs[key] as ReportCustomFilterConfig;
                }

            }

            // Selection and filters travel on the query instance while everything else is on p, so
            // all of it must be set before this call.
            var results = q.Run(p);

            return results;

        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        /// <summary>
        /// The same literal is parsed on each call, so every call returns an equal identifier.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("137DFA8D-B9E2-47B7-A20F-5C87F24DBCA9");
        }

        public override string DatasourceTitle()
        {
            return "Donations by Donor Profile: Full";
        }



        #region IDatasource Members
        /// <summary>
        /// The getter always returns "MetaDatas", the list property declared at the end of the
        /// class. A value given to the setter is handed to the base property and is not what this
        /// getter returns.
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



        /// <summary>
        /// Null here, whereas both SYBUNT wrappers name DonorProfileID as their metadata parent
        /// property.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }



        /// <summary>
        /// Each Formatted companion below has no setter and is computed on every read by passing
        /// its decimal to ToMoneyString, so it always follows the current value.
        /// </summary>
        public Guid DonationID { get; set; }


        public string DonationType { get; set; }


        public decimal Amount { get; set; }

        public string AmountFormatted { get { return this.Amount.ToMoneyString(); } }


        public decimal AmountPaid { get; set; }

        public string AmountPaidFormatted { get { return this.AmountPaid.ToMoneyString(); } }


        public decimal AmountRemaining { get; set; }

        public string AmountRemainingFormatted { get { return this.AmountRemaining.ToMoneyString(); } }


        public string GivingName { get; set; }


        public string DonatedOn { get; set; }


        public Guid ParentID { get; set; }


        public string DonorFirstname { get; set; }


        public string DonorLastname { get; set; }


        public string DonorCompany { get; set; }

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


        public string DonorProfileNotes { get; set; }


        public string InKindDescription { get; set; }


        /// <summary>
        /// Both in-kind values are nullable, and their Formatted forms pass the nullable decimal
        /// straight to ToMoneyString.
        /// </summary>
        public decimal? InKindPerceivedValue { get; set; }
        public string InKindPerceivedValueFormatted { get { return this.InKindPerceivedValue.ToMoneyString(); } }

        public decimal? InKindFairMarketValue { get; set; }
        public string InKindFairMarketValueFormatted { get { return this.InKindFairMarketValue.ToMoneyString(); } }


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
        public string LastPaymentAmountFormatted { get { return this.LastPaymentAmount.ToMoneyString(); } }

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

        #endregion

        public string FilterDescription { get; set; }

        [DoNotExport()]
        public List<MetaDataValue> MetaDatas { get; set; }



        #endregion

    }
}

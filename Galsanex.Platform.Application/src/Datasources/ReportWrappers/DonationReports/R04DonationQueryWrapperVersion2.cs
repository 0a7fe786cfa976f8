/*
 * Supplies the per-donation rows of the R04 donations summary as a report datasource. GetRawData
 * turns the incoming parameter dictionary, plus an optional nested "ReportParameters" dictionary,
 * into a RoleSummary.Parameters object. It then adds client-configured custom role filters and the
 * caller's selected IDs, runs the role summary by donation, and converts the result into
 * RoleSummaryByDonations rows. The other overrides give the datasource its fixed ID, title, view
 * type and metadata settings. The properties declare the donation, donor, donor profile, fund,
 * appeal, campaign, payment and enrollment columns; the money columns have formatted companions,
 * and the metadata list is kept out of export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using System.Web;
using Galsanex.Common.Excel.Lib;
using Newtonsoft.Json.Linq;
using System.Net.Mail;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using JalmeVo.APIs.Reports.Development;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{   
    /// <summary>
    /// Passes itself as the last generic argument of GalsanexDatasourceBase, next to Donation and
    /// RoleSummaryByDonations, which is the row type GetRawData returns.
    /// </summary>
    public class R04DonationQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByDonations, R04DonationQueryWrapperVersion2>
    {
		
		#region Templated Public Methods

		public override List<RoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			
			// A new parameters object is built on every call, so no settings carry over from one
			// report run to the next.
			var arguments = new JalmeVo.APIs.Reports.Development.RoleSummary.Parameters();
			arguments.ApplyDictionary( Parameters );
			// Set to true after the top-level dictionary has been applied; the ReportParameters
			// dictionary is applied only after this line.
			arguments.LoadAdditionalData = true;
			// When reportParams is null, only the top-level dictionary shapes the arguments, and
			// all three custom filters below end up null.
			var reportParams = Parameters.GetValueOr( "ReportParameters", (Dictionary<string, object>)null );
			// The nested report settings are applied after the top-level ones, so they are applied
			// last.
			if( reportParams != null )
				arguments.ApplyDictionary( reportParams );
            // A custom filter takes its client setting only when ReportParameters holds the
            // boolean true under the matching key. False, a non-bool value (the as bool? cast
            // yields null) or a null reportParams gives null. Once reportParams exists, all three
            // IncludeCustomFilter keys must be present, because the Dictionary indexer throws
            // KeyNotFoundException for a missing key. Example: {"IncludeCustomFilter1": true,
            // "IncludeCustomFilter2": "true", "IncludeCustomFilter3": false} sets only
            // CustomFilter1. These lines run after ApplyDictionary, so they replace any
            // CustomFilter values the dictionaries held.
            arguments.CustomFilter1 = reportParams != null && reportParams["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : null;
            arguments.CustomFilter2 = reportParams != null && reportParams["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : null;
            arguments.CustomFilter3 = reportParams != null && reportParams["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : null;
            // Assigned after both dictionaries have been applied, so the caller's selection is
            // what restricts the roles in the run.
            arguments.RunForTheseRolesOnly = Selected;
            // The same priorities instance goes to both the summary run and row creation, so both
            // steps rank roles the same way.
            RolePriorities rolePriorities = RolePriorities.DefaultRoles;
            // The by-donation run; the donor profile wrapper calls RunForDonorProfiles on the same
            // class with the same kind of inputs.
            var roleSummaries = RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunByDonations(arguments, rolePriorities);

			// Rows are built with the date range read from arguments after both dictionaries were
			// applied; the last argument is passed as null.
			var list = RoleSummaryByDonations.Create( arguments, roleSummaries, arguments.DonatedOnBeginDate, arguments.DonatedOnEndDate, rolePriorities, null );
				
			return list;
		}
		/// <summary>
		/// Rows here are tied to PersonView, while the role summary wrapper uses DonorProfileView.
		/// </summary>
		public override Type ViewName() { return typeof( Galsanex.Platform.Application.Views.PersonView ); }
		/// <summary>
		/// Parsed anew on each call but always the same value; each of the other R04 wrappers
		/// returns its own constant.
		/// </summary>
		public override Guid DatasourceID() { return new Guid( "780C623B-0B18-4895-9CDA-AC8D340E625E" ); }
		public override string DatasourceTitle() { return "R04: Donations Summary"; }

        /// <summary>
        /// The getter always returns "MetaDatas", the name of the list property at the end of this
        /// class, so renaming that property means changing this string too. A value given to the
        /// setter goes to the base class but never changes what this getter returns.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get { return "MetaDatas"; } set { base.ExplicitMetaDataListPropertyName = value; } }
        /// <summary>
        /// Returning null names no parent property for metadata.
        /// </summary>
        public override string MetaDataParentPropertyName() { return null; }
    #endregion
        #region Properties
        public Guid DonationID
        {
            get;
            set;
        }

        public String DonationType
        {
            get;
            set;
        }

        public Decimal Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter and is computed from Amount on every read, so it always matches the
        /// current Amount. AmountPaidFormatted and AmountRemainingFormatted follow the same
        /// pattern.
        /// </summary>
        public string AmountFormatted
        {
            get { return Amount.ToMoneyString(); }
        }

        public Decimal AmountPaid
        {
            get;
            set;
        }

        public string AmountPaidFormatted
        {
            get { return AmountPaid.ToMoneyString(); }
        }

        public Decimal AmountRemaining
        {
            get;
            set;
        }

        public string AmountRemainingFormatted
        {
            get { return AmountRemaining.ToMoneyString(); }
        }

        public String GivingName
        {
            get;
            set;
        }

        /// <summary>
        /// Held as text rather than a date, as are LastPaymentDate and the two graduation date
        /// fields.
        /// </summary>
        public String DonatedOn
        {
            get;
            set;
        }

        public String RolesCounted
        {
            get;
            set;
        }

        public Guid PersonID
        {
            get;
            set;
        }

        public String DonorFirstname
        {
            get;
            set;
        }

        public String DonorLastname
        {
            get;
            set;
        }

        public String DonorCompany
        {
            get;
            set;
        }

        public String DonorAddressGreeting
        {
            get;
            set;
        }

        public String DonorFullAddress
        {
            get;
            set;
        }

        public String DonorAddressLine1
        {
            get;
            set;
        }

        public String DonorAddressLine2
        {
            get;
            set;
        }

        public String DonorAddressCity
        {
            get;
            set;
        }

        public String DonorAddressRegion
        {
            get;
            set;
        }

        public String DonorAddressPostalCode
        {
            get;
            set;
        }

        public String DonorAddressCountry
        {
            get;
            set;
        }

        public String DonorEmailAddress
        {
            get;
            set;
        }

        public String DonorPhone
        {
            get;
            set;
        }

        /// <summary>
        /// The DonorProfile* address and contact fields below repeat the Donor* fields above at the
        /// donor-profile level, so a row carries both sets.
        /// </summary>
        public Guid DonorProfileID
        {
            get;
            set;
        }

        public String MembersInDonorProfile
        {
            get;
            set;
        }

        public String DonorType
        {
            get;
            set;
        }

        public String DonorProfileGivingName
        {
            get;
            set;
        }

        public String DonorProfileAddressGreeting
        {
            get;
            set;
        }

        public String DonorProfileFullAddress
        {
            get;
            set;
        }

        public String DonorProfileAddressLine1
        {
            get;
            set;
        }

        public String DonorProfileAddressLine2
        {
            get;
            set;
        }

        public String DonorProfileAddressCity
        {
            get;
            set;
        }

        public String DonorProfileAddressRegion
        {
            get;
            set;
        }

        public String DonorProfileAddressPostalCode
        {
            get;
            set;
        }

        public String DonorProfileAddressCountry
        {
            get;
            set;
        }

        public String DonorProfileEmailAddress
        {
            get;
            set;
        }

        public String DonorProfilePhone
        {
            get;
            set;
        }

        public String InKindDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, unlike Amount, so a row can have no in-kind value;
        /// InKindPerceivedValueFormatted passes that null straight to ToMoneyString.
        /// </summary>
        public Decimal? InKindPerceivedValue
        {
            get;
            set;
        }

        public string InKindPerceivedValueFormatted
        {
            get { return InKindPerceivedValue.ToMoneyString(); }
        }

        public Decimal? InKindFairMarketValue
        {
            get;
            set;
        }

        public string InKindFairMarketValueFormatted
        {
            get { return InKindFairMarketValue.ToMoneyString(); }
        }

        public String DonationTemplate
        {
            get;
            set;
        }

        public String PersonalizedNote
        {
            get;
            set;
        }

        public String InHonorOf
        {
            get;
            set;
        }

        public String InMemoryOf
        {
            get;
            set;
        }

        public String FundTitle
        {
            get;
            set;
        }

        public String FundCode
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so this and the other fund, appeal and campaign amount fields read 0 when
        /// never set.
        /// </summary>
        public Decimal FundAmount
        {
            get;
            set;
        }

        public Decimal FundRaised
        {
            get;
            set;
        }

        public String AppealTitle
        {
            get;
            set;
        }

        public String AppealCode
        {
            get;
            set;
        }

        public Decimal AppealAmount
        {
            get;
            set;
        }

        public Decimal AppealRaised
        {
            get;
            set;
        }

        public String CampaignTitle
        {
            get;
            set;
        }

        public String CampaignCode
        {
            get;
            set;
        }

        public Decimal CampaignAmount
        {
            get;
            set;
        }

        public Decimal CampaignRaised
        {
            get;
            set;
        }

        public String LastPaymentDate
        {
            get;
            set;
        }

        public Decimal LastPaymentAmount
        {
            get;
            set;
        }

        public String LastPaymentType
        {
            get;
            set;
        }

        public String LastFourOnCard
        {
            get;
            set;
        }

        public String NameOnCard
        {
            get;
            set;
        }

        public String NameOnCheck
        {
            get;
            set;
        }

        public String CheckNumber
        {
            get;
            set;
        }

        public String AdjustmentReasons
        {
            get;
            set;
        }

        public String AdjustmentApprovedByOther
        {
            get;
            set;
        }

        public String AdjustmentComments
        {
            get;
            set;
        }

        public String OtherPaymentType
        {
            get;
            set;
        }

        public String OtherPaymentName
        {
            get;
            set;
        }

        public String OtherPaymentAccountNumber
        {
            get;
            set;
        }

        public String OtherPaymentNote
        {
            get;
            set;
        }

        public String CashTakenByName
        {
            get;
            set;
        }

        public String CashGivenByName
        {
            get;
            set;
        }

        public String ECheckNameOnAccount
        {
            get;
            set;
        }

        public String ECheckAccountType
        {
            get;
            set;
        }

        public String ECheckBankName
        {
            get;
            set;
        }

        public String Notes
        {
            get;
            set;
        }

        public String ClassOf
        {
            get;
            set;
        }

        public String AdmissionRecordGraduationDate
        {
            get;
            set;
        }

        public String AlumnusRecordGraduationDate
        {
            get;
            set;
        }

        public String DonorRoles
        {
            get;
            set;
        }

        public String DonorSubRoles
        {
            get;
            set;
        }

        public String DonorTags
        {
            get;
            set;
        }

        public String CurrentProgramsOfWards
        {
            get;
            set;
        }

        public String CurrentlyEnrolledPrograms
        {
            get;
            set;
        }

        public String TermsAndProgramsEnrolled
        {
            get;
            set;
        }

        public String FilterDescription
        {
            get;
            set;
        }

        /// <summary>
        /// DoNotExport keeps this list out of export; it is found by its exact name through
        /// ExplicitMetaDataListPropertyName.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas
	    {
		    get;
		    set;
	    }
	#endregion
}
}

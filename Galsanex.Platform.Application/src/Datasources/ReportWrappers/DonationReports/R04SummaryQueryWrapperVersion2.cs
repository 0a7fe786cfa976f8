/*
 * Supplies the per-role totals of the R04 donations summary as a report datasource. Validate and
 * GetRawData each create their own R04SummaryQueryVersion2, so no state passes from validating to
 * running. GetRawData assembles the role summary parameters from the top-level dictionary, an
 * optional "ReportParameters" dictionary and client-configured custom role filters. It then hands
 * the selected IDs to the query and returns the query's rows unchanged. The properties declare
 * per-role counts, money totals and averages, and percentage shares with text forms.
 */
using System;
using System.Collections.Generic;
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

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{   
    public class R04SummaryQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByRoles, R04SummaryQueryWrapperVersion2>
	{
        #region Templated Public Methods
		
		/// <summary>
		/// Validation is delegated entirely to a new R04SummaryQueryVersion2 instance.
		/// </summary>
		public override ValidationResultCollection Validate( ParameterDictionary parameters )
		{
			return new R04SummaryQueryVersion2().ValidateParameters( parameters );
		}

		/// <summary>
		/// Unlike the other two R04 wrappers, this one does not set LoadAdditionalData, and
		/// Selected goes to the query's SelectedIDs rather than to RunForTheseRolesOnly.
		/// </summary>
		public override List<RoleSummaryByRoles> GetRawData( ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected )
		{	
			JalmeVo.APIs.Reports.Development.RoleSummary.Parameters arguments = new JalmeVo.APIs.Reports.Development.RoleSummary.Parameters();
			arguments.ApplyDictionary( Parameters );
			var otherParams = Parameters.GetValueOr( "ReportParameters", (Dictionary<string, object>)null );
			if( otherParams != null )
				arguments.ApplyDictionary( otherParams );
            // A filter takes its client setting only for a boolean true under its key; anything
            // else gives null. Once otherParams exists, all three keys must be present, because
            // the indexer throws KeyNotFoundException for a missing key.
            arguments.CustomFilter1 = otherParams != null && otherParams["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : null;
            arguments.CustomFilter2 = otherParams != null && otherParams["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : null;
            arguments.CustomFilter3 = otherParams != null && otherParams["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : null;
            // SelectedIDs is set before Run, so the selection is in place when the query executes.
            R04SummaryQueryVersion2 q = new R04SummaryQueryVersion2();
			q.SelectedIDs = Selected;
			var list = q.Run( arguments );

			return list;
		}

		/// <summary>
		/// Uses DonorProfileView, whereas the donation and donor profile wrappers use PersonView.
		/// </summary>
		public override Type ViewName() { return typeof( Galsanex.Platform.Application.Views.DonorProfileView ); }
		public override Guid DatasourceID() { return new Guid( "66C68714-070D-42D9-AE6B-D80A379119D3" ); }
		public override string DatasourceTitle() { return "R04: Role Summary"; }

        public override string MetaDataParentPropertyName() { return null; }
        /// <summary>
        /// Returns true, and unlike the other R04 wrappers this class has no metadata list property
        /// and no ExplicitMetaDataListPropertyName override.
        /// </summary>
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }
		#endregion

		#region Properties

        public Guid RoleID
        {
            get;
            set;
        }

        public String RoleTitle
        {
            get;
            set;
        }

        public int RolePriority
        {
            get;
            set;
        }

        public int TotalNumberInRoleThatDonated
        {
            get;
            set;
        }

        public int TotalNumberOfPeopleInRole
        {
            get;
            set;
        }

        public int TotalNumberOfDonationsByRole
        {
            get;
            set;
        }

        /// <summary>
        /// The decimal totals and averages carry IsMoney, whereas the per-donation wrapper adds
        /// separate ...Formatted string properties instead.
        /// </summary>
        [IsMoney]
        public decimal TotalAmountDonatedByRole
        {
            get;
            set;
        }
        [IsMoney]
        public decimal AverageDonatedAmountPerIndividualInRole
        {
            get;
            set;
        }
        [IsMoney]
        public decimal AverageDonatedAmountPerDonation
        {
            get;
            set;
        }
        [IsMoney]
        public decimal PledgeAmountPaid
        {
            get;
            set;
        }
        [IsMoney]
        public decimal PledgeRemainingAmount
        {
            get;
            set;
        }
        [IsMoney]
        public decimal AmountMatched
        {
            get;
            set;
        }
        [IsMoney]
        public decimal AmountResponsible
        {
            get;
            set;
        }

        /// <summary>
        /// Each share appears twice under IsPercentage, once as a decimal and once as a string
        /// ...Formatted form; both are settable, so the code that fills them must keep each pair in
        /// step.
        /// </summary>
        [IsPercentage]
        public decimal PercentOfRoleThatGave { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByQuantity { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByAmountDonated { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByAmountResponsible { get; set; }
        [IsPercentage]
        public string PercentOfRoleThatGaveFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByQuantityFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }



        public String FilterDescription
        {
            get;
            set;
        }
	#endregion
}
}

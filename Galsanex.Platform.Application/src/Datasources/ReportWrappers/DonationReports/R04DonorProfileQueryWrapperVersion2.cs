/*
 * Supplies the donor-profile-level rows of the R04 donations summary as a report datasource.
 * GetRawData builds the role summary parameters from three sources: the top-level dictionary, an
 * optional nested "ReportParameters" dictionary and client-configured custom role filters. It then
 * runs the role summary for donor profiles and turns the result into RoleSummaryByDonorProfiles
 * rows. The other overrides fix its ID, title, view type and metadata settings. The properties
 * declare the donor profile, default address, roles, tags, enrollment and filter columns.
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
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using JalmeVo.APIs.Reports.Development;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{   
    public class R04DonorProfileQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, RoleSummaryByDonorProfiles, R04DonorProfileQueryWrapperVersion2>
	{
		#region Templated Public Methods
		
		public override List<RoleSummaryByDonorProfiles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			var arguments = new JalmeVo.APIs.Reports.Development.RoleSummary.Parameters();
			arguments.ApplyDictionary( Parameters );
			arguments.LoadAdditionalData = true;
			// Set from Selected between the two ApplyDictionary calls, whereas the per-donation
			// wrapper sets it after both.
			arguments.RunForTheseRolesOnly = Selected;
			var reportParams = Parameters.GetValueOr( "ReportParameters", (Dictionary<string, object>)null );
			if( reportParams != null )
				arguments.ApplyDictionary( reportParams );

            // A filter takes its client setting only for a boolean true under its key in
            // ReportParameters; any other value gives null. With ReportParameters present, all
            // three keys must exist, or the indexer throws KeyNotFoundException. These lines run
            // after ApplyDictionary, so they replace any CustomFilter values set there.
            arguments.CustomFilter1 = reportParams != null && reportParams["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : null;
            arguments.CustomFilter2 = reportParams != null && reportParams["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : null;
            arguments.CustomFilter3 = reportParams != null && reportParams["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : null;

            // One priorities instance is shared by the summary run and row creation, so both rank
            // roles the same way.
            RolePriorities rolePriorities = RolePriorities.DefaultRoles;
            // Uses RunForDonorProfiles where the per-donation wrapper uses RunByDonations; the
            // other inputs are built the same way.
            var roleSummaries = RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunForDonorProfiles(arguments, rolePriorities);

			// The date range is read from arguments after both dictionaries have been applied; the
			// last argument is null.
			var list = RoleSummaryByDonorProfiles.Create( arguments, roleSummaries, arguments.DonatedOnBeginDate, arguments.DonatedOnEndDate, rolePriorities, null );
				
			return list;
        }
        /// <summary>
        /// Uses PersonView, the same view as the per-donation wrapper.
        /// </summary>
        public override Type ViewName() { return typeof( Galsanex.Platform.Application.Views.PersonView ); }
		public override Guid DatasourceID() { return new Guid( "1F250941-E1DA-438C-85FA-C805D6B351A7" ); }
		public override string DatasourceTitle() { return "R04: Donor Profile Summary"; }

        public override string MetaDataParentPropertyName() { return null; }
        /// <summary>
        /// Always returns "MetaDatas", the name of the property below, so the two must change
        /// together; a value given to the setter reaches only the base class.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get { return "MetaDatas"; } set { base.ExplicitMetaDataListPropertyName = value; } }
	#endregion

		#region Properties

        /// <summary>
        /// DoNotExport keeps this list out of export; it is located by name through
        /// ExplicitMetaDataListPropertyName.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas
	    {
		    get;
		    set;
	    }

        public Guid DonorProfileID
        {
            get;
            set;
        }

        public String DonorProfileGivingName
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

        /// <summary>
        /// Named DonorProfileGreeting and DonorProfileDefault*, where the per-donation wrapper uses
        /// DonorProfileAddressGreeting and DonorProfile*, so the two classes' column names differ.
        /// </summary>
        public String DonorProfileGreeting
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddress
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressLine1
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressLine2
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressCity
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressRegion
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressPostalCode
        {
            get;
            set;
        }

        public String DonorProfileDefaultAddressCountry
        {
            get;
            set;
        }

        public String DonorProfileDefaultEmailAddress
        {
            get;
            set;
        }

        public String DonorProfileDefaultPhoneNumber
        {
            get;
            set;
        }

        public String DonorProfileNotes
        {
            get;
            set;
        }

        public String DonorRoles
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

    #endregion
}

}

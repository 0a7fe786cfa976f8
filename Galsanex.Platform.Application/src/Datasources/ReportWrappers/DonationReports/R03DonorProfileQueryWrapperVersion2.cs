/*
 * Builds the R03 donor-profile report. GetRawData fills a role-summary Parameters object from the
 * top-level dictionary and then the nested ReportParameters dictionary. It runs the role summary
 * for donor profiles with the default role priorities and wraps the result as
 * RoleSummaryByDonorProfiles rows. IsFlagSet decides which client-setting custom filters are
 * added. The overrides supply the PersonView view, a fixed ID and title, and point metadata
 * flattening at MetaDatas; the properties are the profile-level columns.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Datasource pairing the DonorProfile model with RoleSummaryByDonorProfiles result rows.
    /// </summary>
    public class R03DonorProfileQueryWrapperVersion2
        :
            GalsanexDatasourceBase<
                DonorProfile, //Model -- Can be any type of object you have a rule for serializing
                RoleSummaryByDonorProfiles,
                R03DonorProfileQueryWrapperVersion2>
    {
        public override List<RoleSummaryByDonorProfiles> GetRawData(
            ParameterDictionary Parameters,
            Galsanex.Common.Lib.QueryModifier modifier,
            List<Guid> Selected)
        {
            var parameters = new Parameters();
            parameters.ApplyDictionary(Parameters);
            parameters.LoadAdditionalData = true;
            // The role selection is assigned before the nested ReportParameters are applied, and
            // LoadAdditionalData is forced on after the top-level dictionary.
            parameters.RunForTheseRolesOnly = Selected;

            var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParameters != null)
                parameters.ApplyDictionary(reportParameters);

            // Filters are set after both ApplyDictionary calls, so they replace any filter value
            // those dictionaries gave. A filter stays null unless its flag is a boxed true.
            parameters.CustomFilter1 = IsFlagSet(reportParameters, "IncludeCustomFilter1")
                ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue()
                : null;
            parameters.CustomFilter2 = IsFlagSet(reportParameters, "IncludeCustomFilter2")
                ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue()
                : null;
            parameters.CustomFilter3 = IsFlagSet(reportParameters, "IncludeCustomFilter3")
                ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue()
                : null;

            // The same priorities go to RunForDonorProfiles and to Create.
            var rolePriorities = RolePriorities.DefaultRoles;

            var dataToShow = RoleSummaryHighestRoleOfEachMemberInDonorProfileCounted.RunForDonorProfiles(
                parameters,
                rolePriorities);

            return RoleSummaryByDonorProfiles.Create(parameters, dataToShow, parameters.DonatedOnBeginDate,
                parameters.DonatedOnEndDate, rolePriorities);
        }

        /// <summary>
        /// Returns true only for a key that is present with a boxed bool true. A null dictionary, a
        /// missing key, false, or a non-bool value such as the string "true" all give false.
        /// TryGetValue keeps a missing key from throwing.
        /// </summary>
        private static bool IsFlagSet(Dictionary<string, object> values, string key)
        {
            object value;
            return values != null && values.TryGetValue(key, out value) && value as bool? == true;
        }

        #region base overrides

        public override Type ViewName()
        {
            return typeof (PersonView);
        }

        public override Guid DatasourceID()
        {
            // The same fixed GUID is returned on every call, giving this datasource a stable
            // identity.
            return new Guid("6C46CC20-653C-4EB0-9D97-F5B5FE35367A");
        }
        
        public override string DatasourceTitle()
        {
            return "R03: Donor Profile Summary";
        }
        
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        

        // This is how we flatten the meta data elements into columns
        public override string ExplicitMetaDataListPropertyName
        {
            get { return "MetaDatas"; }
            // The getter ignores what the setter stores on the base and always returns the literal
            // name of the MetaDatas property below.
            set { base.ExplicitMetaDataListPropertyName = value; }
        }

        #endregion

        #region member properties

        /// <summary>
        /// This name must match the string returned by ExplicitMetaDataListPropertyName.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        
/// <summary>
/// These profile-level columns use DefaultAddress and DefaultPhoneNumber names and hold no
/// per-donation fields.
/// </summary>
public Guid DonorProfileID { get; set; }
public string DonorProfileGivingName { get; set; } // alias for DisplayName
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
public string DonorRoles { get; set; }
public string DonorTags { get; set; }
public string CurrentProgramsOfWards { get; set; }
public string CurrentlyEnrolledPrograms { get; set; }
public string TermsAndProgramsEnrolled { get; set; }
public string FilterDescription { get; set; }


        #endregion


    }
}

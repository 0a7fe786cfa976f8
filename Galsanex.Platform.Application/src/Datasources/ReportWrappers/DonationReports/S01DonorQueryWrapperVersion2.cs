/*
 * Supplies the donor-level rows of the S01 donor summary report. GetRawData builds an
 * S01SummaryQueryVersion2.Parameters object from the incoming parameter dictionary and from any
 * nested "ReportParameters" dictionary. It translates that object into a SubRoleSummary.Parameters
 * for the API layer, runs the hard-credit donor query with the default sub-role priorities, and
 * wraps the resulting rows with SubRoleSummaryByDonors.Create. The remaining overrides return
 * fixed metadata: the PersonView type, a constant GUID and a title. The public properties in the
 * mapper region hold per-donor fields such as name, address, contact and role details.
 */
using JalmeVo.APIs.Reports.Development;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;
using static Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries.S01SummaryQueryVersion2;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class S01DonorQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonors, S01DonorQueryWrapperVersion2>
    {
        #region QueryWrapper Specifics
        public override List<SubRoleSummaryByDonors> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            S01SummaryQueryVersion2.Parameters baseValues = new S01SummaryQueryVersion2.Parameters();         
            baseValues.ApplyDictionary(Parameters);
            // Values from a nested "ReportParameters" dictionary are applied after the top-level
            // ones, so for a key present in both the nested entry is applied last. A missing entry
            // yields null and this step is skipped.
            Dictionary<string, object> reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParameters != null)
                baseValues.ApplyDictionary(reportParameters);

            // The same SubRolePriorities instance is passed to RunForDonors and to Create, so both
            // steps receive one priority ordering.
            SubRolePriorities SubRolePriorities = SubRolePriorities.DefaultSubRoles;
      
            SubRoleSummary.Parameters apiLayerparameters = new SubRoleSummary.Parameters();
            apiLayerparameters.CopyProperties(baseValues);
            // After CopyProperties, most Include flags are set explicitly from the JSON-valued
            // settings through AsSelected.
            apiLayerparameters.IncludeAlumni = AsSelected(baseValues.IncludeAlumniJson);
            apiLayerparameters.IncludeAdvisor = AsSelected(baseValues.IncludeAdvisorJson);
            // IncludeCurrentGuardians is copied as-is rather than passed through AsSelected.
            apiLayerparameters.IncludeCurrentGuardians = baseValues.IncludeCurrentGuardians;
            apiLayerparameters.IncludeEmployees = AsSelected(baseValues.IncludeEmployeesJson);
            apiLayerparameters.IncludeGrandparentOfAlumni = AsSelected(baseValues.IncludeGrandparentOfAlumniJson);
            apiLayerparameters.IncludeGuardianOfAlumni = AsSelected(baseValues.IncludeGuardianOfAlumniJson);
            apiLayerparameters.IncludeOtherFamilyOfAlumni = AsSelected(baseValues.IncludeOtherFamilyOfAlumniJson);
            apiLayerparameters.IncludeStudents = AsSelected(baseValues.IncludeStudentsJson);
            apiLayerparameters.IncludeTeachers = AsSelected(baseValues.IncludeTeachersJson);
            // Each custom filter gets its configured ID only when the matching Include flag is
            // true; otherwise it is set to null.
            apiLayerparameters.CustomFilter1 = baseValues.IncludeCustomFilter1 ? CustomRole1FilterID.GetValue() : null;
            apiLayerparameters.CustomFilter2 = baseValues.IncludeCustomFilter2 ? CustomRole2FilterID.GetValue() : null;
            apiLayerparameters.CustomFilter3 = baseValues.IncludeCustomFilter3 ? CustomRole3FilterID.GetValue() : null;

            // Selected is passed through unchanged here to limit the run to those sub roles, and
            // it is handed to Create as well.
            apiLayerparameters.RunForTheseSubRolesOnly = Selected;
            apiLayerparameters.LoadAdditionalData = true;

            // RunForDonors takes the assembled parameters and the priority set and returns
            // SubRoleSummaryByDonor entries, which Create then turns into the rows this datasource
            // returns.
            List < SubRoleSummaryByDonor > rawdata = RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunForDonors(apiLayerparameters, SubRolePriorities);
           
            // The begin and end dates are read back from apiLayerparameters, so they hold whatever
            // values CopyProperties placed there.
            return SubRoleSummaryByDonors.Create(apiLayerparameters, rawdata, apiLayerparameters.DonatedOnBeginDate, apiLayerparameters.DonatedOnEndDate, SubRolePriorities, Selected);
        }


        public override Type ViewName()
        {
            return typeof(PersonView);
        }


        public override Guid DatasourceID()
        {
            // The same GUID literal is parsed on every call, so this datasource always reports one
            // identifier.
            return new Guid("e997fd4b-48da-415c-b137-1a77695f76d6");
        }
             
        public override string DatasourceTitle() 
        {            
            return "S01: Donors Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            // Null means no parent property name is supplied for metadata.
            return null;
        }


        
        #endregion

        #region Mapper Specifics

        // Basic Person Info
        public Guid DonorID { get; set; }
        public string DonorType { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        public string SubRolesCounted { get; set; }
        public string MemberOfDonorProfiles { get; set; }

        // Address Info
        public string AddressGreeting { get; set; }
        public string FullAddress { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressCity { get; set; }
        public string AddressRegion { get; set; }
        public string AddressPostalCode { get; set; }
        public string AddressCountry { get; set; }

        // Email/Phone Info
        public string EmailAddress { get; set; }
        public string Phone { get; set; }

        // Role Specific Info
        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        public string FilterDescription { get; set; }


        #endregion
    }
}

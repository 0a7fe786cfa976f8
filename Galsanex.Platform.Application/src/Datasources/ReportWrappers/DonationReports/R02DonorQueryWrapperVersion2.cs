/*
 * Builds the donor-level R02 summary rows. GetRawData merges the caller's parameter dictionary and
 * its nested "ReportParameters" dictionary into one role-summary Parameters object, and switches
 * on any of the three client-configured custom role filters that are asked for. It then limits the
 * run to the selected role IDs, passes the result of
 * RoleSummaryAllRolesOfHardCreditDonorsCounted.RunForDonors to RoleSummaryByDonors.Create, and
 * returns what Create produces. The other overrides supply the view type, a fixed identifier and
 * the title.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{	    
     public class R02DonorQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByDonors, R02DonorQueryWrapperVersion2>
     {
         /// <summary>
         /// Selected becomes the role restriction for the run. The same RolePriorities instance is
         /// passed to both RunForDonors and Create, so both steps work from one set of role
         /// priorities.
         /// </summary>
         public override List<RoleSummaryByDonors> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
         {
             Parameters p = new Parameters();
             p.ApplyDictionary(Parameters);
             p.LoadAdditionalData = true;

             // The nested dictionary is applied after the top-level one, so it is the later write
             // for any parameter that both contain. When it is absent, d is null and all three
             // custom filters stay null.
             Dictionary<string, object> d = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
             if (d.NotNull())
             {
                 p.ApplyDictionary(d);
             }

             // A filter ID is read from client settings only when its Include flag is a boxed
             // true. A value of false or null, or any value that is not a bool, leaves that filter
             // null.
             p.CustomFilter1 = (d.NotNull() && d["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole1FilterID>.GetValue() : null);
             p.CustomFilter2 = (d.NotNull() && d["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole2FilterID>.GetValue() : null);
             p.CustomFilter3 = (d.NotNull() && d["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole3FilterID>.GetValue() : null);
             p.RunForTheseRolesOnly = Selected;

             RolePriorities r = RolePriorities.DefaultRoles;
             var v = RoleSummaryAllRolesOfHardCreditDonorsCounted.RunForDonors(p, r);
             // The begin and end dates are read from p after both dictionaries have been applied,
             // and the last argument is passed as null.
             return RoleSummaryByDonors.Create(p, v, p.DonatedOnBeginDate, p.DonatedOnEndDate, r, null);
         }

         public override Type ViewName()
         {
             return typeof(Views.PersonView);
         }

         public override Guid DatasourceID()
         {
             return new Guid("AD943DE8-00D6-47E8-B657-EADB2FA803C8");
         }

         public override string DatasourceTitle()
         {
             return "R02: Donors Summary";
         }

         public override string MetaDataParentPropertyName()
         {
             return null;
         }

         /// <summary>
         /// GetRawData neither reads nor sets any of these properties.
         /// </summary>
         public Guid DonorID { get; set; }
         public String DonorType { get; set; }
         public String Firstname { get; set; }
         public String Lastname { get; set; }
         public String Company { get; set; }
         public String RolesCounted { get; set; }
         public string MemberOfDonorProfiles { get; set; }
         public String AddressGreeting { get; set; }
         public String FullAddress { get; set; }
         public String AddressLine1 { get; set; }
         public String AddressLine2 { get; set; }
         public String AddressCity { get; set; }
         public String AddressRegion { get; set; }
         public String AddressPostalCode { get; set; }
         public String AddressCountry { get; set; }
         public String EmailAddress { get; set; }
         public String Phone { get; set; }
         public String ClassOf { get; set; }
         public string AdmissionRecordGraduationDate { get; set; }
         public string AlumnusRecordGraduationDate { get; set; }
         public String DonorRoles { get; set; }
         public String DonorTags { get; set; }
         public String CurrentProgramsOfWards { get; set; }
         public String CurrentlyEnrolledPrograms { get; set; }
         public String TermsAndProgramsEnrolled { get; set; }
         public string FilterDescription { get; set; }
     }
}

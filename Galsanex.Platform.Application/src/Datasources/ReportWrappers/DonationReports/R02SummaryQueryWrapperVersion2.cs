/*
 * Builds the role-level R02 summary rows. Validate and GetRawData each create their own
 * R02SummaryQueryVersion2, so the parameters are checked by the same query type that runs them.
 * GetRawData merges the top-level and nested "ReportParameters" dictionaries into a role-summary
 * Parameters object and sets the three optional custom role filters. It then hands the selected
 * IDs to the query and returns the query's rows unchanged. The class also declares the row
 * properties, and many of them carry money or percentage attributes.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{		        
     public class R02SummaryQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByRoles, R02SummaryQueryWrapperVersion2>
     {
         /// <summary>
         /// Validation is delegated to a new query instance, separate from the one that GetRawData
         /// creates.
         /// </summary>
         public override ValidationResultCollection Validate(ParameterDictionary parameters)
         {
             return new R02SummaryQueryVersion2().ValidateParameters(parameters);
         }

         /// <summary>
         /// Unlike the donor wrapper, this method passes Selected to the query's SelectedIDs
         /// instead of storing it in the Parameters object. It also leaves LoadAdditionalData
         /// unset.
         /// </summary>
         public override List<RoleSummaryByRoles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
         {
             Parameters p = new Parameters();
             p.ApplyDictionary(Parameters);

             // As in the donor wrapper, the nested dictionary is applied second. A null d leaves
             // all three custom filters null.
             Dictionary<string, object> d = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
             if (d.NotNull())
             {
                 p.ApplyDictionary(d);
             }

             // Each Include flag must be a boxed true for the matching client-setting role filter
             // ID to be used. Any other value leaves that filter null.
             p.CustomFilter1 = (d.NotNull() && d["IncludeCustomFilter1"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole1FilterID>.GetValue() : null);
             p.CustomFilter2 = (d.NotNull() && d["IncludeCustomFilter2"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole2FilterID>.GetValue() : null);
             p.CustomFilter3 = (d.NotNull() && d["IncludeCustomFilter3"] as bool? == true ? ClientSettingBase<Guid?, ClientSettings.CustomRole3FilterID>.GetValue() : null);
             
             var r = new R02SummaryQueryVersion2();
             r.SelectedIDs = Selected;
             
             //submit the query
             var v = r.Run(p);
                          
             // The query's list is returned as it is, with no further shaping here.
             return v;
         }

         public override Type ViewName()
         {
             return typeof(Views.DonorProfileView);
         }

         public Guid RoleID { get; set; }

         public override Guid DatasourceID()
         {
             return new Guid("71F94E11-B782-4A72-AF97-532CDB924DA9");
         }

         public override string DatasourceTitle()
         {
             return "R02: Role Summary";
         }

         public override string MetaDataParentPropertyName()
         {
             return null;
         }

         /// <summary>
         /// The donor wrapper does not override this member, but this wrapper returns true.
         /// </summary>
         public override bool DontGetMetaDataForMe()
         {
             return true;
         }

         public string RoleTitle { get; set; }
         public int RolePriority { get; set; }
         public int TotalNumberInRoleThatDonated { get; set; }
         public int TotalNumberOfPeopleInRole { get; set; }
         public int TotalNumberOfDonationsByRole { get; set; }

         public decimal TotalAmountDonatedByRole { get; set; }

         [IsMoney()]
         public decimal AverageDonatedAmountPerIndividualInRole { get; set; }

         [IsMoney()]
         public decimal AverageDonatedAmountPerDonation { get; set; }

         [IsMoney()]
         public decimal PledgeAmountPaid { get; set; }

         [IsMoney()]
         public decimal PledgeRemainingAmount { get; set; }

         [IsMoney()]
         public decimal AmountMatched { get; set; }
         
         [IsMoney()]
         public decimal AmountResponsible { get; set; }
         
         [IsPercentage()]
         public decimal PercentOfRoleThatGave { get; set; }

         [IsPercentage()]
         public decimal PercentOfAllRolesByQuantity { get; set; }        
         
         [IsPercentage()]
         public decimal PercentOfAllRolesByAmountDonated { get; set; }
         
         [IsPercentage()]
         public decimal PercentOfAllRolesByAmountResponsible { get; set; }

         /// <summary>
         /// These string properties carry the percentage attribute, just like their decimal
         /// counterparts above. Nothing in this class fills in either form.
         /// </summary>
         [IsPercentage()]
         public string PercentOfRoleThatGaveFormatted { get; set; }

         [IsPercentage()]
         public string PercentOfAllRolesByQuantityFormatted { get; set; }

         [IsPercentage()]
         public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }
         
         [IsPercentage()]
         public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }
                  
         public string FilterDescription { get; set; }
     }
}

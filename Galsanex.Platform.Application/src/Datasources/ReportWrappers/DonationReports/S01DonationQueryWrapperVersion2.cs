/*
 * Builds the rows for the "S01: Donations Summary" report datasource. GetRawData reads report
 * parameters from the top-level dictionary and then from an optional nested "ReportParameters"
 * dictionary. It maps them onto SubRoleSummary parameters and runs the donation query with the
 * default sub-role priorities. It then turns the query result into SubRoleSummaryByDonations rows.
 * The remaining overrides give the datasource its fixed ID, title, view type and metadata property
 * name. The public properties describe one donation with its donor, donor profile, fund, appeal,
 * campaign, payment and role details.
 */
using JalmeVo.APIs.Reports.Development;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
	public class S01DonationQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, SubRoleSummaryByDonations, S01DonationQueryWrapperVersion2>
	{

		/// <summary>
		/// Selected is passed on unchanged as RunForTheseSubRolesOnly. The shared aparameters
		/// object feeds both the query and the row builder, so the dates and filters the rows
		/// report are the ones the query used.
		/// </summary>
		public override List<SubRoleSummaryByDonations> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			S01SummaryQueryVersion2.Parameters xparameters = new S01SummaryQueryVersion2.Parameters();
			// The top-level dictionary is applied first. This gives a baseline that the nested
			// dictionary below can build on.
			xparameters.ApplyDictionary(Parameters);

			// GetValueOr falls back to null when the key is absent. In that case only the
			// top-level values apply.
			var dict = Parameters.GetValueOr("ReportParameters", (Dictionary<string,object>)null);
			// The nested dictionary is applied after the top-level pass. Where both supply the
			// same key, the nested value is the one applied last.
			if (dict != null)
				xparameters.ApplyDictionary(dict);

			// The same priorities object is given to both the query run and Create. This keeps the
			// query and the row builder working from one ranking.
			SubRolePriorities priorities = SubRolePriorities.DefaultSubRoles;

			var aparameters = new SubRoleSummary.Parameters();
			// CopyProperties runs before the explicit assignments below. Any property it fills
			// that is also assigned afterwards ends up with the explicit value.
			aparameters.CopyProperties(xparameters);

			// The Json-suffixed source properties differ in name from their targets. Each is
			// converted with AsSelected and assigned by hand. IncludeCurrentGuardians is the one
			// copied directly.
			aparameters.IncludeAlumni = xparameters.IncludeAlumniJson.AsSelected();
			aparameters.IncludeAdvisor = xparameters.IncludeAdvisorJson.AsSelected();
			aparameters.IncludeCurrentGuardians = xparameters.IncludeCurrentGuardians;
			aparameters.IncludeEmployees = xparameters.IncludeEmployeesJson.AsSelected();
			aparameters.IncludeGrandparentOfAlumni = xparameters.IncludeGrandparentOfAlumniJson.AsSelected();
			aparameters.IncludeGuardianOfAlumni = xparameters.IncludeGuardianOfAlumniJson.AsSelected();
			aparameters.IncludeOtherFamilyOfAlumni = xparameters.IncludeOtherFamilyOfAlumniJson.AsSelected();
			aparameters.IncludeStudents = xparameters.IncludeStudentsJson.AsSelected();
			aparameters.IncludeTeachers= xparameters.IncludeTeachersJson.AsSelected();
			// Each custom filter is null unless its Include flag is set. When the flag is set, the
			// ID comes from the matching CustomRoleNFilterID.GetValue().
			aparameters.CustomFilter1 = xparameters.IncludeCustomFilter1 ? CustomRole1FilterID.GetValue() : (Guid?)null;
			aparameters.CustomFilter2 = xparameters.IncludeCustomFilter2 ? CustomRole2FilterID.GetValue() : (Guid?)null;
			aparameters.CustomFilter3 = xparameters.IncludeCustomFilter3 ? CustomRole3FilterID.GetValue() : (Guid?)null;
			aparameters.RunForTheseSubRolesOnly = Selected;
			// LoadAdditionalData is forced to true whatever the incoming parameters say.
			aparameters.LoadAdditionalData = true;

			// The query result is passed straight to Create along with the begin and end donation
			// dates taken from aparameters.
			var result = RoleSummaryOnlyHighestRoleOfHardCreditDonorsCounted.RunByDonations(aparameters, priorities);

			// The last argument to Create is always null here.
			return SubRoleSummaryByDonations.Create(aparameters,
				result,
				aparameters.DonatedOnBeginDate,
				aparameters.DonatedOnEndDate,
				priorities,
				null);
		}

        public override Type ViewName()
        {
            // The view type reported for this datasource is PersonView, although the row
            // properties describe donations.
            return typeof(PersonView);
        }

        public override Guid DatasourceID()
		{
			// The GUID string is constant and parsed on every call. Changing it changes the
			// identity this datasource reports.
			return Guid.Parse("C3D702F7-A351-49D2-AF81-BE06F11A6A7D");
		}

		public override string DatasourceTitle()
		{
			return "S01: Donations Summary";
		}

		/// <summary>
		/// The getter always returns "MetaDatas", which names the list property at the end of this
		/// class. The setter stores a value on the base, but this getter never reads it back.
		/// </summary>
		public override string ExplicitMetaDataListPropertyName { get { return "MetaDatas"; } set { base.ExplicitMetaDataListPropertyName = value; } }
		public override string MetaDataParentPropertyName()
		{
			// Returns null, so no parent property name is supplied for metadata.
			return null;
		}


		
		public Guid DonationID { get; set; }
		public string DonationType { get; set; }
		public decimal Amount { get; set; }


		/// <summary>
		/// The formatted money properties are computed on each read from the backing decimal. They
		/// hold no state of their own.
		/// </summary>
		public string AmountFormatted => Amount.ToMoneyString();

		public decimal AmountPaid { get; set; }

		public string AmountPaidFormatted => AmountPaid.ToMoneyString();
		public decimal AmountRemaining { get; set; }

		public string AmountRemainingFormatted => AmountRemaining.ToMoneyString();

		public string GivingName { get; set; }
		public string DonatedOn { get; set; }

		public string SubRolesCounted { get; set; }

		public Guid PersonID { get; set; }

		public string DonorFirstname { get; set; }
		public string DonorLastname { get; set; }
		public string DonorCompany { get; set; }
		public string DonorAddressGreeting { get; set; }
		public string DonorFullAddress { get; set; }
		public string DonorAddressLine1 { get; set; }
		public string DonorAddressLine2 { get; set; }
		public string DonorAddressCity { get; set; }
		public string DonorAddressRegion { get; set; }
		public string DonorAddressPostalCode { get; set; }
		public string DonorAddressCountry { get; set; }
		public string DonorEmailAddress { get; set; }
		public string DonorPhone { get; set; }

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




		public string InKindDescription { get; set; }
		public decimal? InKindPerceivedValue { get; set; }
		/// <summary>
		/// The in-kind values are nullable decimals and are formatted through the same
		/// ToMoneyString call as the non-null amounts.
		/// </summary>
		public string InKindPerceivedValueFormatted => InKindPerceivedValue.ToMoneyString();
		public decimal? InKindFairMarketValue { get; set; }
		public string InKindFairMarketValueFormatted => InKindFairMarketValue.ToMoneyString();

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

		public string LastPaymentType { get; set; }
		public string LastFourOnCard { get; set; }

		public string NameOnCard { get; set; }
		public string NameOnCheck { get; set; }
		public string CheckNumber { get; set; }
		public string AdjustmentReasons {get;set;}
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

		/// <summary>
		/// Roles, sub-roles, tags and program details are each held as a single string per row.
		/// </summary>
		public string DonorRoles { get; set; }
		public string DonorSubRoles { get; set; }
		public string DonorTags { get; set; }
		public string CurrentProgramsOfWards { get; set; }
		public string CurrentlyEnrolledPrograms { get; set; }
		public string TermsAndProgramsEnrolled { get; set; }
		public string FilterDescription { get; set; }

		/// <summary>
		/// This is the list that ExplicitMetaDataListPropertyName points to by name. It is marked
		/// DoNotExport.
		/// </summary>
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
	}
}

/*
 * Entity for a health care provider tied to one health info record, mapped to the
 * tw_HealthCareProvider data row. Attributes on each property give its display name, length limit,
 * default for new records, required flag and pick list, and the class attributes attach the
 * Validates and CascadingDelete classes and the OrderedTrait attribute. The methods build the
 * platform data context and name the securable.
 */
using System;
using System.Data.Linq;
using System.Transactions;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    [HealthCareProvider.Validates]
    [OrderedTrait]
    [HealthCareProvider.CascadingDelete]
	public partial class HealthCareProvider : GalsanexPlatformObject<HealthCareProvider, tw_HealthCareProvider>
	{
		#region DB Fields

		/// <summary>
		/// Primary key, given a new GUID for each new record and marked Hidden and Disabled.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Health Care Provider")]
		[Sortable]
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[Hidden]
		[Disabled]
		public Guid HealthCareProviderID { get; set; }

		/// <summary>
		/// Required link to the owning HealthInfo; the ForeignKey attribute names HealthInfoTitle,
		/// which Full exposes, and its pick list is served in server mode.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Health Info")]
		[Sortable]
		[ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
		[IsRequired]
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Server)]
		public Guid HealthInfoID { get; set; }

		/// <summary>
		/// Type is required and drawn from the provider type pick list; the provider pick list
		/// sorts and labels its items by it.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Type")]
		[Sortable]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
        [HealthCareProviderTypePickList]
		[IsRequired]
        public string Type { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Name")]
		[Sortable]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		[IsRequired]
        public string Name { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Company")]
		[Sortable]
		[StringLength(255)]
		[Searchable]
		[NewValue("")]
		public string Company { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Work Phone Number")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[IsRequired]
		public string WorkPhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Cell Phone Number")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string CellPhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Home Phone Number")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string HomePhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Address Line1")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string AddressLine1 { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Address Line2")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string AddressLine2 { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("City")]
		[Sortable]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public string City { get; set; }

		/// <summary>
		/// The region pick list follows CountryCode through DynamicPropertyName and accepts values
		/// not in the list.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Region")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.Server)]
		public string Region { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Postal Code")]
		[Sortable]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string PostalCode { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Country Code")]
		[Sortable]
		[StringLength(10)]
		[Searchable]
		[NewValue("")]
		[WorldCountryPickList]
		public string CountryCode { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Email Address")]
		[Sortable]
		[StringLength(255)]
		[Searchable]
		[NewValue("")]
		public string EmailAddress { get; set; }

		/// <summary>
		/// Defaults to true for new records and is shown as Yes or No.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Contact")]
		[Sortable]
		[NewValue(true)]
		[IsRequired]
		[BoolDisplay("Yes", "No", "unknown")]
		public bool ContactInEmergency { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Notes")]
		[Sortable]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		[IsTextArea]
		public string Notes { get; set; }

		/// <summary>
		/// Unlike the other required fields apart from HealthInfoID, Order has no NewValue
		/// attribute.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Order")]
		[Sortable]
		[IsRequired]
		[Searchable]
		public int Order { get; set; }

		/// <summary>
		/// Created and Modified start at the minimum date on new records and are marked Disabled;
		/// the user ids beside them are nullable.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[NiceName("Created")]
		[Sortable]
		[NewValue(NewValue.SpecialValue.DateMinDate)]
		[IsRequired]
		[Disabled]
		public DateTime Created { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Created By")]
		[Sortable]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Modified")]
		[Sortable]
		[NewValue(NewValue.SpecialValue.DateMinDate)]
		[IsRequired]
		[Disabled]
		public DateTime Modified { get; set; }

		[DoNotEncode]
		[DataField]
		[NiceName("Modified By")]
		[Sortable]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion


		#region Constructors

        public HealthCareProvider() : base() {}
        /// <summary>
        /// Wraps an existing data row through the base constructor.
        /// </summary>
        public HealthCareProvider(tw_HealthCareProvider obj) : base(obj) { }

		#endregion


		#region Methods

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call returns a new context on the connection string with a 36000-second command
			// timeout, which is ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is made only to reach the instance GetDataContext; each
				// access yields a new context that the caller owns.
				return new HealthCareProvider().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
            // Every call throws, naming this type in the message.
            throw new Exception("The type HealthCareProvider does not have its SystemClassId set!");
		}
		
        public override string SecurableName
        {
            // Fixed securable name, matching the class name.
            get { return "HealthCareProvider"; }
        }

		#endregion


        #region Custom Methods

        #endregion

	}
}

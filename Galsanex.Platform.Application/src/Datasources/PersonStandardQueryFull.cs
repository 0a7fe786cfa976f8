/*
 * Defines a wide person row shape and the datasource members that fill it. GetRawData reads
 * optional role and user filters from the parameter dictionary and passes them, with the selected
 * IDs and the query modifier, to Person.App.SearchExport. Only the PagedData of that search is
 * returned. The class passes Person as the entity, Person.Full as the row type and itself as the
 * last type argument of GalsanexDatasourceBase, and its public properties list the columns. The
 * other overrides return fixed values: an identifier, a view type, a title, a default sort and the
 * metadata parent key.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// Large Person.Full dataset.
	/// </summary>
	public class PersonStandardQueryFull : GalsanexDatasourceBase<Person, Person.Full, PersonStandardQueryFull>
	{
		/// <summary>
		/// Key column. MetaDataParentPropertyName returns this property's name as a string, so keep
		/// the two in step if either is renamed.
		/// </summary>
		public Guid PersonID { get; set; }

		public string Firstname { get; set; }
		public string MiddleName { get; set; }
		public string Lastname { get; set; }
		public string Nickname { get; set; }
		public string NamePrefix { get; set; }
		public string NameSuffix { get; set; }
		public string ImportLogMaps { get; set; }
		/// <summary>
		/// NiceName gives a display label that differs from the property name. The email, phone,
		/// program and heard-about title columns below use the same pattern.
		/// </summary>
		[NiceName("Default Address")]
		public string DefaultAddressTitle { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string City { get; set; }
		public string Region { get; set; }
		public string PostalCode { get; set; }
		public string CountryCode { get; set; }
		[NiceName("Default Email Address")]
		public string DefaultEmailAddressTitle { get; set; }
		[NiceName("Default Phone Number")]
		public string DefaultPhoneNumberTitle { get; set; }
		public string Greeting { get; set; }
		public string FamilySalutation { get; set; }
		public string AddressSalutation { get; set; }
		public string SalutationFirstname { get; set; }
		public string SalutationLastname { get; set; }
		public string Title { get; set; }
		public string Website { get; set; }
		public string Company { get; set; }
		public string Gender { get; set; }
		public string DateOfBirth { get; set; }
		public string Ethnicity { get; set; }
		[NiceName("Last Enrollment Program")]
		public string CurrentProgramTitle { get; set; }
		public string CurrentlyEnrolledProgram { get; set; }
		[NiceName("Heard About")]
		public string HeardAboutTitle { get; set; }
		public string HeardAboutOther { get; set; }
		public string HeardAboutDate { get; set; }
		/// <summary>
		/// MapFrom points this column at MetaDataGroupTitle rather than at a member named
		/// CustomFormTitle.
		/// </summary>
		[MapFrom("MetaDataGroupTitle")]
		public string CustomFormTitle { get; set; }
		public bool Deceased { get; set; }
		public string MaritalStatus { get; set; }
		public bool DoNotSolicit { get; set; }
		public bool Active { get; set; }
		public string CellPhoneNumber { get; set; }
		public string WorkPhoneNumber { get; set; }
		public string HomePhoneNumber { get; set; }
		public string AllEmailAddressesWithType { get; set; }
		public string AllEmailAddresses { get; set; }
		public string TagStringList { get; set; }
		public DateTime Created { get; set; }
		public Guid? CreatedBy { get; set; }
		public DateTime Modified { get; set; }
		public Guid? ModifiedBy { get; set; }
		public string Notes { get; set; }
		public string CurrentDonorRole { get; set; }
		public string CurrentDonorSubRole { get; set; }
		public string PersonalPronounSubject { get; set; }
		public string PersonalPronounVerb { get; set; }
		public string PersonalPronounObject { get; set; }
		public string PossessivePronoun { get; set; }
		public string PossessiveAdjective { get; set; }

		public override List<Person.Full> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			// Each filter is looked up by key and typed as it is read. The nullable Guid and bool
			// types leave room for an absent filter. Only PagedData is taken from the search
			// result, so anything else SearchExport returns is dropped here.
			return Person.App.SearchExport(Selected, modifier,
				Parameters.GetValueOr<string>("ApplicationRoleCode"),
				Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID"),
				Parameters.GetValueOr<bool?>("HasUser")).PagedData;
		}
		/// <summary>
		/// A fixed literal, so every call on every instance yields the same identifier. Each
		/// datasource in this set uses a different value.
		/// </summary>
		public override Guid DatasourceID()
		{
			return new Guid("94C005E0-6D47-42D4-819C-FD18DB9D5C6F");
		}

		public override Type ViewName()
		{
			return typeof(Views.PersonView);
		}

		public override string DatasourceTitle()
		{
			return "Person Query - Full";
		}

		/// <summary>
		/// Sort used when the caller supplies none: a SortBy that names the property "Name" and
		/// sets no other members.
		/// </summary>
		public override SortBy SortIfNone()
		{
			return new SortBy() { PropertyName = "Name" };
		}

		/// <summary>
		/// Names PersonID, which links metadata rows to the person key of each row.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "PersonID";
		}
	}
}

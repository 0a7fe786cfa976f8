/*
 * Looks up existing people and user accounts for a person read from an import row.
 * GetMostRecentUserIDByPersonID reads the User table for one person and returns the ID of the
 * newest account. FindPeople takes a FindPerson and turns its empty text fields into nulls. It
 * passes the names, address, first email and a single phone number to FuzzySearch, then keeps only
 * the hits whose first and last names equal the finder's, ignoring case. FindPerson has only
 * auto-properties: two nullable Guids, plain text columns and meta data dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	public partial class Person
	{
		public partial class App
		{
			/// <summary>
			/// The person's most recently created user account, or null (also for a null or empty
			/// person ID).
			/// </summary>
			public static Guid? GetMostRecentUserIDByPersonID(Guid? PersonID)
			{
				// Guid.Empty counts as no person, so the method returns before any data context is
				// opened.
				if (PersonID == null || PersonID == Guid.Empty) return null;
				// FirstOrDefault runs the query inside the using block, so the result is already
				// read when the context is disposed.
				using (var ctx = NewDataContext)
				{
					// The cast to Guid? makes FirstOrDefault return null rather than Guid.Empty
					// when the person has no user rows. With two accounts created on different
					// days, the later one's UserID is returned.
					return ctx.tw_Users.Where(u => u.PersonID == PersonID).OrderByDescending(u => u.Created).Select(u => (Guid?)u.UserID).FirstOrDefault();
				}
			}

			/// <summary>
			/// Persons on file with the finder's first and last name (case ignored), scored by
			/// FuzzySearch on the finder's email, phone and address. AllFinders (the other people
			/// of the same import row) may be null. A row without a phone gives "" (LINQ to SQL
			/// cannot make a LIKE pattern of the null FuzzySearch's phone test would take).
			/// </summary>
			public static List<Full> FindPeople(FindPerson Finder, List<FindPerson> AllFinders = null)
			{
				// Both names are required because the final filter compares them. A missing name
				// returns an empty list, not null, and runs no query.
				if (string.IsNullOrEmpty(Finder.Firstname) || string.IsNullOrEmpty(Finder.Lastname))
					return new List<Full>();
				// Empty spreadsheet cells are passed on as null, the same as cells that were never
				// mapped.
				Func<string, string> v = x => string.IsNullOrEmpty(x) ? null : x;
				// Only one phone is searched, tried in this order: PhoneNumber, then
				// HomePhoneNumber, then CellPhoneNumber. For example, PhoneNumber "" and
				// HomePhoneNumber "123" search on "123". A null PagedData becomes an empty list,
				// so the filter below never sees null.
				var found = FuzzySearch(Finder.Firstname, Finder.Lastname, v(Finder.Address1), v(Finder.City), v(Finder.Region), v(Finder.PostalCode),
					v(Finder.EmailAddress1), v(Finder.PhoneNumber) ?? v(Finder.HomePhoneNumber) ?? v(Finder.CellPhoneNumber) ?? "").PagedData ?? new List<Full>();
				// The name test runs in memory on the search results, so hits found by email,
				// phone or address alone are dropped unless the names match. "ann lee" keeps "Ann
				// Lee" but not "Anne Lee", and no whitespace is trimmed, so " Ann" would not
				// match.
				return found.Where(x => string.Equals(x.Firstname, Finder.Firstname, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(x.Lastname, Finder.Lastname, StringComparison.OrdinalIgnoreCase)).ToList();
			}

			/// <summary>
			/// One person as read from an import row (person, TADS and registration reconciles):
			/// the spreadsheet's text values under the property names the field maps give, the
			/// meta data columns by kind, and the PersonID once the person is found or created.
			/// </summary>
			public class FindPerson
			{
				public Guid? PersonID { get; set; }
				public Guid? MetaDataGroupID { get; set; }
				/// <summary>
				/// This is the first phone FindPeople tries when searching.
				/// </summary>
				public string PhoneNumber { get; set; }
				public string CountryCode { get; set; }
				public string HeardAboutDate { get; set; }
				/// <summary>
				/// Flags, dates and counts such as Active, Deceased and DateOfBirth hold the cell
				/// text unparsed, so whoever reads them must convert them.
				/// </summary>
				public string Active { get; set; }
				/// <summary>
				/// Address1, City, Region and PostalCode are the address fields FindPeople searches
				/// on; Address2 and Country are not used for matching.
				/// </summary>
				public string Address1 { get; set; }
				public string Address2 { get; set; }
				public string AddressDoNotPublish { get; set; }
				public string AdmissionTranscriptNotes { get; set; }
				public string AdmittedDate { get; set; }
				public string AdmittedProgramAbbreviation { get; set; }
				public string AdmittedTerm { get; set; }
				public string AlumnusClassOf { get; set; }
				public string AlumnusType { get; set; }
				public string BloodType { get; set; }
				public string CanPickup { get; set; }
				/// <summary>
				/// This is the last phone fallback in FindPeople, used only when PhoneNumber and
				/// HomePhoneNumber are empty.
				/// </summary>
				public string CellPhoneNumber { get; set; }
				public string CellPhoneNumberDoNotPublish { get; set; }
				public string City { get; set; }
				public string ClassOf { get; set; }
				public string Company { get; set; }
				public string Country { get; set; }
				public string CreateDonorProfile { get; set; }
				public string CreateStudent { get; set; }
				public string Created { get; set; }
				public string CreatedBy { get; set; }
				public string DateOfBirth { get; set; }
				public string Deceased { get; set; }
				public string DoNotSolicit { get; set; }
				public string DonorProfileExternalID { get; set; }
				public string DonorProfileGivingName { get; set; }
				public string DonorProfileGreeting { get; set; }
				public string DonorProfileNotes { get; set; }
				public string DonorProfileTagsList { get; set; }
				/// <summary>
				/// This is the only email FindPeople passes to the search; EmailAddress2 plays no
				/// part in matching.
				/// </summary>
				public string EmailAddress1 { get; set; }
				public string EmailAddress1DoNotEmail { get; set; }
				public string EmailAddress1DoNotPublish { get; set; }
				public string EmailAddress1Type { get; set; }
				public string EmailAddress2 { get; set; }
				public string EmailAddress2DoNotEmail { get; set; }
				public string EmailAddress2DoNotPublish { get; set; }
				public string EmailAddress2Type { get; set; }
				public string EmergencyContact { get; set; }
				public string EmergencyContact1AddressCity { get; set; }
				public string EmergencyContact1AddressPostalCode { get; set; }
				public string EmergencyContact1AddressState { get; set; }
				public string EmergencyContact1AddressStreet { get; set; }
				public string EmergencyContact1CanPickup { get; set; }
				public string EmergencyContact1CellPhone { get; set; }
				public string EmergencyContact1Email { get; set; }
				public string EmergencyContact1FirstName { get; set; }
				public string EmergencyContact1HomePhone { get; set; }
				public string EmergencyContact1Id { get; set; }
				public string EmergencyContact1IsEmergencyContact { get; set; }
				public string EmergencyContact1LastName { get; set; }
				public string EmergencyContact1Relationship { get; set; }
				public string EmergencyContact1WorkPhone { get; set; }
				public string EmergencyContact2AddressCity { get; set; }
				public string EmergencyContact2AddressPostalCode { get; set; }
				public string EmergencyContact2AddressState { get; set; }
				public string EmergencyContact2AddressStreet { get; set; }
				public string EmergencyContact2CanPickup { get; set; }
				public string EmergencyContact2CellPhone { get; set; }
				public string EmergencyContact2Email { get; set; }
				public string EmergencyContact2FirstName { get; set; }
				public string EmergencyContact2HomePhone { get; set; }
				public string EmergencyContact2Id { get; set; }
				public string EmergencyContact2IsEmergencyContact { get; set; }
				public string EmergencyContact2LastName { get; set; }
				public string EmergencyContact2Relationship { get; set; }
				public string EmergencyContact2WorkPhone { get; set; }
				public string EmergencyContact3AddressCity { get; set; }
				public string EmergencyContact3AddressPostalCode { get; set; }
				public string EmergencyContact3AddressState { get; set; }
				public string EmergencyContact3AddressStreet { get; set; }
				public string EmergencyContact3CanPickup { get; set; }
				public string EmergencyContact3CellPhone { get; set; }
				public string EmergencyContact3Email { get; set; }
				public string EmergencyContact3FirstName { get; set; }
				public string EmergencyContact3HomePhone { get; set; }
				public string EmergencyContact3Id { get; set; }
				public string EmergencyContact3IsEmergencyContact { get; set; }
				public string EmergencyContact3LastName { get; set; }
				public string EmergencyContact3Relationship { get; set; }
				public string EmergencyContact3WorkPhone { get; set; }
				public string EmergencyContact4AddressCity { get; set; }
				public string EmergencyContact4AddressPostalCode { get; set; }
				public string EmergencyContact4AddressState { get; set; }
				public string EmergencyContact4AddressStreet { get; set; }
				public string EmergencyContact4CanPickup { get; set; }
				public string EmergencyContact4CellPhone { get; set; }
				public string EmergencyContact4Email { get; set; }
				public string EmergencyContact4FirstName { get; set; }
				public string EmergencyContact4HomePhone { get; set; }
				public string EmergencyContact4Id { get; set; }
				public string EmergencyContact4IsEmergencyContact { get; set; }
				public string EmergencyContact4LastName { get; set; }
				public string EmergencyContact4Relationship { get; set; }
				public string EmergencyContact4WorkPhone { get; set; }
				public string EnrollmentDate { get; set; }
				public string EnrollmentStatusName { get; set; }
				public string Ethnicity { get; set; }
				public string ExternalDbID { get; set; }
				public string ExternalDbID2 { get; set; }
				public string ExternalDbID3 { get; set; }
				public string ExternalDbName { get; set; }
				public string ExternalDbName2 { get; set; }
				public string ExternalDbName3 { get; set; }
				public string FamilySalutationOverride { get; set; }
				/// <summary>
				/// Firstname and Lastname must both be non-empty for FindPeople to search at all,
				/// and results must equal them, ignoring case.
				/// </summary>
				public string Firstname { get; set; }
				public string Gender { get; set; }
				public string GovernmentIdentificationNumber { get; set; }
				public string GradeAbbreviation { get; set; }
				public string GraduatedDate { get; set; }
				public string GreetingOverride { get; set; }
				public string HealthInsuranceCompany { get; set; }
				public string HealthInsurancePolicyExpiration { get; set; }
				public string HealthInsurancePolicyNumber { get; set; }
				public string HeardAbout { get; set; }
				public string HeardAboutOther { get; set; }
				/// <summary>
				/// This is the second phone FindPeople tries. HomePhoneNumber2 to HomePhoneNumber4
				/// are never consulted when searching.
				/// </summary>
				public string HomePhoneNumber { get; set; }
				public string HomePhoneNumber2 { get; set; }
				public string HomePhoneNumber3 { get; set; }
				public string HomePhoneNumber4 { get; set; }
				public string HomePhoneNumberDoNotPublish { get; set; }
				public string HouseholdId { get; set; }
				public string IsGuardian { get; set; }
				public string Lastname { get; set; }
				public string MaritalStatus { get; set; }
				public string MatriculationStatus { get; set; }
				public string MiddleName { get; set; }
				public string Modified { get; set; }
				public string ModifiedBy { get; set; }
				public string NamePrefix { get; set; }
				public string NameSuffix { get; set; }
				/// <summary>
				/// NickName and Nickname are two separate properties, since C# names are
				/// case-sensitive. A value set under one spelling is not seen under the other.
				/// </summary>
				public string NickName { get; set; }
				public string Nickname { get; set; }
				public string PhoneOther { get; set; }
				public string PhoneOtherType { get; set; }
				public string PostalCode { get; set; }
				public string ProgramTitle { get; set; }
				public string ReceiveMail { get; set; }
				public string Region { get; set; }
				public string RelationType { get; set; }
				public string RemoveAllOtherAddresses { get; set; }
				public string RemoveAllOtherEmailAddresses { get; set; }
				public string RemoveAllOtherPhoneNumbers { get; set; }
				public string SalutationFirstnameOverride { get; set; }
				public string SalutationLastnameOverride { get; set; }
				public string SchoolDistrict { get; set; }
				public string StudentIdentificationNumber { get; set; }
				public string StudentType { get; set; }
				public string TagsList { get; set; }
				public string TeacherRole { get; set; }
				public string Title { get; set; }
				public string WithdrawnDate { get; set; }
				public string WithdrawnReason { get; set; }
				public string WorkPhoneExtension { get; set; }
				public string WorkPhoneNumber { get; set; }
				public string WorkPhoneNumberDoNotPublish { get; set; }
				/// <summary>
				/// None of the dictionaries is initialized here, so each stays null until the
				/// import code assigns it.
				/// </summary>
				public Dictionary<string, string> MetaData { get; set; }
				public Dictionary<string, string> StudentMetaData { get; set; }
				public Dictionary<string, string> EnrollmentMetaData { get; set; }
				public Dictionary<string, string> AlumnusMetaData { get; set; }
				public Dictionary<string, string> HealthInfoMetaData { get; set; }
				public Dictionary<string, string> DonorProfileMetaData { get; set; }
				public Dictionary<string, string> RelationMetaData { get; set; }
			}
		}
	}
}

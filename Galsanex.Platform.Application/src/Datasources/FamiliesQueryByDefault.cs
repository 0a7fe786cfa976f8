/*
 * Defines the row shape for a query over Person records by inheriting the shared datasource base,
 * closed over Person and over this class twice. Its overrides each return a fixed value:
 * identifier, view type, title, fallback sort and parent property name. The public properties form
 * one flat row: person details, then two household blocks with the same layout, each holding
 * address fields and two guardian sub-blocks of ids, names, relation, gender, emails and phones.
 */
using System;
using System.Transactions;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using TData = Galsanex.Platform.Application.Data;

// Query that matches the specified table schema(s) and creates new data transport class
namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The class fills both of the base's second and third type arguments, so the overrides and the
    /// result columns live on one type.
    /// </summary>
    public class FamiliesQueryByDefault 
        : GalsanexDatasourceBase<Person, FamiliesQueryByDefault, FamiliesQueryByDefault>
    {
		/// <summary>
		/// A new Guid is parsed from the same fixed string on each call, so every call yields an
		/// equal value; editing the string changes this datasource's identifier.
		/// </summary>
		public override Guid DatasourceID() { return new Guid("d37d827a-1aef-4979-a4f5-b9fcb272b896"); }
		/// <summary>
		/// Returns the PersonView type itself, not a text name.
		/// </summary>
		public override Type ViewName() { return typeof(Views.PersonView); }
		public override string DatasourceTitle() { return "Person Family Query - Ordered By Default Address First"; }
		/// <summary>
		/// A fresh SortBy is built on each call, naming the Lastname property declared below;
		/// renaming that property without changing this string would leave the sort naming no
		/// property of this class.
		/// </summary>
		public override SortBy SortIfNone() { return new SortBy() { PropertyName = "Lastname" }; }
        /// <summary>
        /// The returned text matches the PersonID property below, so the two must be renamed
        /// together.
        /// </summary>
        public override string MetaDataParentPropertyName() { return "PersonID"; }



        /// <summary>
        /// PersonID and every household and guardian id are nullable Guids, so a row can leave any
        /// of them unset.
        /// </summary>
        public Guid? PersonID { get; set; }
        public String Firstname { get; set; }
        public System.String MiddleName { get; set; }
        public String Lastname { get; set; }
        public String Nickname { get; set; }
        public String NamePrefix { get; set; }
        public String NameSuffix { get; set; }
		public String ImportLogMaps { get; set; }
        /// <summary>
        /// NiceName attaches a display label that differs from the property name; four properties
        /// in this class carry one.
        /// </summary>
        [NiceName("Default Address")]
        public String DefaultAddressTitle { get; set; }
        [NiceName("Default Email Address")]
        public String DefaultEmailAddressTitle { get; set; }
        [NiceName("Default Phone Number")]
        public String DefaultPhoneNumberTitle { get; set; }
        public String Gender { get; set; }
        /// <summary>
        /// Date of birth is held as text, not as a date type.
        /// </summary>
        public String DateOfBirth { get; set; }
        public String Ethnicity { get; set; }
        /// <summary>
        /// The label reads Last Enrollment Program, while CurrentlyEnrolledProgram below is a
        /// separate text field.
        /// </summary>
        [NiceName("Last Enrollment Program")]
        public String CurrentProgramTitle { get; set; }
        public String CurrentlyEnrolledProgram { get; set; }
        public String ClassTeacher { get; set; }
        /// <summary>
        /// Deceased is the only non-nullable value-type property here, so it holds false unless
        /// set.
        /// </summary>
        public bool Deceased { get; set; }
        public String CellPhoneNumber { get; set; }
        public String WorkPhoneNumber { get; set; }
        public String HomePhoneNumber { get; set; }
        public String TagStringList { get; set; }
        /// <summary>
        /// Each household block has an id, six address fields, then two guardians of ten fields
        /// each.
        /// </summary>
        public Guid? Household1ID { get; set; }
        public String Household1AddressLine1 { get; set; }
        public String Household1AddressLine2 { get; set; }
        public String Household1City { get; set; }
        public String Household1Region { get; set; }
        public String Household1PostalCode { get; set; }
        public String Household1CountryCode { get; set; }
        /// <summary>
        /// Each guardian carries an id, names, relation, gender, two email fields and three phone
        /// fields.
        /// </summary>
        public Guid? Household1Guardian1ID { get; set; }
        public String Household1Guardian1FirstName { get; set; }
        public String Household1Guardian1LastName { get; set; }
        public String Household1Guardian1Relation { get; set; }
        public String Household1Guardian1Gender { get; set; }
        public String Household1Guardian1EmailAddress { get; set; }
        public String Household1Guardian1EmailAddress2 { get; set; }
        public String Household1Guardian1HomePhone { get; set; }
        public String Household1Guardian1CellPhone { get; set; }
        public String Household1Guardian1WorkPhone { get; set; }
        public Guid? Household1Guardian2ID { get; set; }
        public String Household1Guardian2FirstName { get; set; }
        public String Household1Guardian2LastName { get; set; }
        public String Household1Guardian2Relation { get; set; }
        public String Household1Guardian2Gender { get; set; }
        public String Household1Guardian2EmailAddress { get; set; }
        public String Household1Guardian2EmailAddress2 { get; set; }
        public String Household1Guardian2HomePhone { get; set; }
        public String Household1Guardian2CellPhone { get; set; }
        public String Household1Guardian2WorkPhone { get; set; }
        /// <summary>
        /// Household2 repeats Household1 field for field; a column added to one block needs a
        /// matching one in the other to keep them aligned.
        /// </summary>
        public Guid? Household2ID { get; set; }
        public String Household2AddressLine1 { get; set; }
        public String Household2AddressLine2 { get; set; }
        public String Household2City { get; set; }
        public String Household2Region { get; set; }
        public String Household2PostalCode { get; set; }
        public String Household2CountryCode { get; set; }
        public Guid? Household2Guardian1ID { get; set; }
        public String Household2Guardian1FirstName { get; set; }
        public String Household2Guardian1LastName { get; set; }
        public String Household2Guardian1Relation { get; set; }
        public String Household2Guardian1Gender { get; set; }
        public String Household2Guardian1EmailAddress { get; set; }
        public String Household2Guardian1EmailAddress2 { get; set; }
        public String Household2Guardian1HomePhone { get; set; }
        public String Household2Guardian1CellPhone { get; set; }
        public String Household2Guardian1WorkPhone { get; set; }
        public Guid? Household2Guardian2ID { get; set; }
        public String Household2Guardian2FirstName { get; set; }
        public String Household2Guardian2LastName { get; set; }
        public String Household2Guardian2Relation { get; set; }
        public String Household2Guardian2Gender { get; set; }
        public String Household2Guardian2EmailAddress { get; set; }
        public String Household2Guardian2EmailAddress2 { get; set; }
        public String Household2Guardian2HomePhone { get; set; }
        public String Household2Guardian2CellPhone { get; set; }
        public String Household2Guardian2WorkPhone { get; set; }
    }
}

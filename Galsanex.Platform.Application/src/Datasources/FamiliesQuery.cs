/*
 * Describes a Person datasource that the base class drives through its overrides: a fixed ID,
 * PersonView as its view, the title "Person Family Query", a default sort by last name, and
 * PersonID as the metadata parent. Its public properties are the row's columns. Each row holds the
 * person's name, contact and enrollment details, and up to two households flattened into numbered
 * columns, each with an address and up to two guardians.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Unlike PersonStandardQueryBasic, this class is its own row type and does not override
    /// GetRawData or LayoutCommand. Rows and layout come from GalsanexDatasourceBase.
    /// </summary>
    public class FamiliesQuery : GalsanexDatasourceBase<Person, FamiliesQuery, FamiliesQuery>
    {
        /// <summary>
        /// A literal GUID gives the same ID on every call. It differs from
        /// PersonStandardQueryBasic's ID, so the two datasources stay distinct even though both
        /// show PersonView.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("{212A76D7-17A0-4E9A-821C-AA252AE642A7}");
        }

        public override Type ViewName()
        {
            return typeof(Views.PersonView);
        }

        public override String DatasourceTitle()
        {
            return "Person Family Query";
        }

        /// <summary>
        /// The base class uses this when no sort is given. A new SortBy is built on each call, so
        /// callers can't share or change one instance. "Lastname" is a plain string with no
        /// compile-time link, so renaming the Lastname property would not update it.
        /// </summary>
        public override SortBy SortIfNone()
        {
            return new SortBy()
            {
                PropertyName = "Lastname"
            };
        }

        /// <summary>
        /// Returns "PersonID", the name of the nullable PersonID property below.
        /// PersonStandardQueryBasic instead returns null and opts out with DontGetMetaDataForMe.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "PersonID";
        }

        /// <summary>
        /// This is nullable here, unlike the non-nullable PersonID in PersonStandardQueryBasic, so
        /// a row can carry no person ID.
        /// </summary>
        public Guid? PersonID { get; set; }

        public String Firstname { get; set; }
        public String MiddleName { get; set; }
        public String Lastname { get; set; }
        public String Nickname { get; set; }
        public String NamePrefix { get; set; }
        public String NameSuffix { get; set; }
        public string ImportLogMaps { get; set; }


        /// <summary>
        /// NiceName sets the display label; the property name stays the member name that mapping
        /// uses.
        /// </summary>
        [NiceName("Default Address")]
        public String DefaultAddressTitle { get; set; }

        [NiceName("Default Email Address")]
        public String DefaultEmailAddressTitle { get; set; }
        [NiceName("Default Phone Number")]
        public String DefaultPhoneNumberTitle { get; set; }

        public String Gender { get; set; }
        public String DateOfBirth { get; set; }
        public String Ethnicity { get; set; }

        /// <summary>
        /// The label says "Last Enrollment Program", while CurrentlyEnrolledProgram below is a
        /// separate string column.
        /// </summary>
        [NiceName("Last Enrollment Program")]
        public String CurrentProgramTitle { get; set; }
        public string CurrentlyEnrolledProgram { get; set; }
        public string ClassTeacher { get; set; }


        /// <summary>
        /// A non-nullable Boolean, so an unset value reads as false and can't be told apart from a
        /// real false.
        /// </summary>
        public Boolean Deceased { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string HomePhoneNumber { get; set; }
        public string TagStringList { get; set; }
        #region Household Stuff

        /// <summary>
        /// Household 1 and Household 2 use the same column layout: a nullable household ID, six
        /// address columns, then two guardian blocks. A person with one household leaves every
        /// Household2 column null.
        /// </summary>
        public Guid? Household1ID { get; set; }
        public String Household1AddressLine1 { get; set; }
        public String Household1AddressLine2 { get; set; }
        public String Household1City { get; set; }
        public String Household1Region { get; set; }
        public String Household1PostalCode { get; set; }
        public String Household1CountryCode { get; set; }
        /// <summary>
        /// Each guardian block has a nullable ID, names, relation, gender, two email addresses and
        /// home, cell and work phones. A missing second guardian leaves the whole Guardian2 block
        /// null.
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
        /// This block mirrors Household1 column for column. A column added to one household and not
        /// the other breaks that symmetry.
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

        #endregion
    }
}

/*
 * Defines an exportable person datasource whose rows come from Person.App.SearchExport as
 * Person.Full records, filtered by the caller's selection, query modifier and three optional
 * parameters. The remaining overrides return fixed metadata: an identifying GUID, the PersonView
 * view type, a display title, a default sort and the name of the parent-key property. The public
 * properties below list the columns the datasource exposes, keyed by PersonID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Objects.Shapes;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {
    /// <summary>
    /// The second generic argument, Person.Full, is the type GetRawData returns, while the third is
    /// this class itself, whose properties describe the columns.
    /// </summary>
    public class PersonGuardiansStandardQueryFull : GalsanexDatasourceBase<Person, Person.Full, PersonGuardiansStandardQueryFull> {

        /// <summary>
        /// Reads ApplicationRoleCode, ApplicationRoleTypeID and HasUser with GetValueOr, so each
        /// filter keeps its own nullable type (string, Guid?, bool?). It forwards them with
        /// Selected and modifier to SearchExport and returns only the PagedData list of the result.
        /// </summary>
        public override List<Person.Full> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {

            return Person.App.SearchExport(Selected, modifier,
                Parameters.GetValueOr<string>("ApplicationRoleCode"),
                Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID"),
                Parameters.GetValueOr<bool?>("HasUser")
                ).PagedData;
        }
        public override Guid DatasourceID() {
            // This is a fixed identifier, and each datasource class in this set returns a
            // different GUID, so copying one into a new class would make two datasources share an
            // ID.
            return new Guid("499AC1BA-DA31-42DC-AB96-B430E8C7BB21");
        }

        public override Type ViewName() {
            return typeof(PersonView);
        }

        public override string DatasourceTitle() {
            return "Guardians of Person Query - Full";
        }

        public override SortBy SortIfNone() {
            // Names the sort property as a plain string, so renaming a property does not update
            // it.
            return new SortBy { PropertyName = "Name" };
        }

        public override string MetaDataParentPropertyName() {
            // Names PersonID, the Guid key property declared below; this string must be changed
            // along with that property if it is renamed.
            return "PersonID";
        }

        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string MiddleName { get; set; }
        public string Lastname { get; set; }
        public string NamePrefix { get; set; }
        public string NameSuffix { get; set; }
        public string ImportLogMaps { get; set; }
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
        public string Title { get; set; }
        public string Website { get; set; }
        public string Company { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        public string Ethnicity { get; set; }
        public string CurrentProgramTitle { get; set; }
        [NiceName("Heard About")]
        public string HeardAboutTitle { get; set; }
        public string HeardAboutOther { get; set; }
        public string HeardAboutDate { get; set; }
        /// <summary>
        /// MapFrom names MetaDataGroupTitle, so this column's source member is given explicitly
        /// rather than matched by the name CustomFormTitle.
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
        public string TagStringList { get; set; }
        public string PersonalPronounSubject { get; set; }
        public string PersonalPronounVerb { get; set; }
        public string PersonalPronounObject { get; set; }
        public string PossessivePronoun { get; set; }
        public string PossessiveAdjective { get; set; }
        public DateTime Created { get; set; }
        public Guid? CreatedBy { get; set; }
        public DateTime Modified { get; set; }
        public Guid? ModifiedBy { get; set; }
    }
}

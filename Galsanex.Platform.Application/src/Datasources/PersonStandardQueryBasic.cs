/*
 * Describes a Person datasource whose rows are Person.Full records from Person.App.SearchExport.
 * It is shown with PersonView in the "GRIDFORM" layout and sorted by last name when no sort is
 * given. It has no metadata parent and opts out of metadata. The public properties are the
 * exported columns.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources
{
    public class PersonStandardQueryBasic : GalsanexDatasourceBase<Person, Person.Full, PersonStandardQueryBasic>
    {
        /// <summary>
        /// Each optional parameter is read with GetValueOr and falls back to null when absent. For
        /// example, Parameters holding only HasUser=true call SearchExport with null, null, true,
        /// plus Selected and modifier. Only PagedData is returned, so the rest of the search result
        /// is dropped.
        /// </summary>
        public override List<Person.Full> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            return Person.App.SearchExport(Selected, modifier, Parameters.GetValueOr<string>("ApplicationRoleCode", null), Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID", null), Parameters.GetValueOr<bool?>("HasUser", null))
                .PagedData;
        }

        public override Guid DatasourceID()
        {
            return new Guid("{41DF191A-5EA7-4828-88A8-9890669638F0}");
        }

        public override Type ViewName()
        {
            return typeof (Views.PersonView);
        }

        /// <summary>
        /// Sets the layout explicitly, where FamiliesQuery leaves it to the base class.
        /// </summary>
        public override string LayoutCommand()
        {
            return "GRIDFORM";
        }

        public override String DatasourceTitle()
        {
            return "Person Query - Basic";
        }

        public override SortBy SortIfNone()
        {
            return new SortBy()
                   {
                       PropertyName = "Lastname"
                   };
        }

        /// <summary>
        /// Null means no property links metadata rows to a parent. DontGetMetaDataForMe below
        /// returning true keeps the two overrides consistent.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        public override bool DontGetMetaDataForMe()
        {
            return true;
        }

        /// <summary>
        /// The ID is left out of export but still populated for mapping. It is a non-nullable Guid,
        /// unlike FamiliesQuery's PersonID.
        /// </summary>
        [DoNotExport]
        [ForcePopulateForMapping]
        public Guid PersonID { get; set; }

        public String Firstname { get; set; }
        public String MiddleName { get; set; }
        public String Lastname { get; set; }
        public String Nickname { get; set; }
        public String NamePrefix { get; set; }
        public String NameSuffix { get; set; }


        [NiceName("Default Address")]
        public String DefaultAddressTitle { get; set; }
        public String AddressLine1 { get; set; }
        public String AddressLine2 { get; set; }
        public String City { get; set; }
        public String Region { get; set; }
        public String PostalCode { get; set; }
        public String CountryCode { get; set; }

        [NiceName("Default Email Address")]
        public String DefaultEmailAddressTitle { get; set; }
        [NiceName("Default Phone Number")]
        public String DefaultPhoneNumberTitle { get; set; }
        public String Greeting { get; set; }

        public string FamilySalutation { get; set; }

        public String SalutationFirstname { get; set; }
        public String SalutationLastname { get; set; }
        public String Title { get; set; }
        public String Website { get; set; }
        public String Company { get; set; }
        public String Gender { get; set; }
        public string PersonalPronounSubject { get; set; }
        public string PersonalPronounVerb { get; set; }
        public string PersonalPronounObject { get; set; }
        public string PossessivePronoun { get; set; }
        public string PossessiveAdjective { get; set; }
        public String DateOfBirth { get; set; }
        public String Ethnicity { get; set; }

        [NiceName("Last Enrollment Program")]
        public String CurrentProgramTitle { get; set; }
        public string CurrentlyEnrolledProgram { get; set; }

        [NiceName("Heard About")]
        public String HeardAboutTitle { get; set; }
        public string HeardAboutOther { get; set; }
        public String HeardAboutDate { get; set; }

        /// <summary>
        /// Gets its value from a source member named MetaDataGroupTitle, not from CustomFormTitle.
        /// </summary>
        [MapFrom("MetaDataGroupTitle")]
        public String CustomFormTitle { get; set; }

        
        /// <summary>
        /// Deceased, DoNotSolicit and Active are non-nullable Booleans, so an unset value reads as
        /// false.
        /// </summary>
        public Boolean Deceased { get; set; }
        public String MaritalStatus { get; set; }
        public Boolean DoNotSolicit { get; set; }
        public Boolean Active { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string HomePhoneNumber { get; set; }
        public string TagStringList { get; set; }

        public String Notes { get; set; }
    }
}

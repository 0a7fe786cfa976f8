/*
 * Imports a spreadsheet in which each row describes one student, up to four guardians in two
 * households and up to four grandparents, and reconciles every one of them against existing
 * people. UploadFile either stores a new file in an import log and runs DoImport as a preview,
 * commits an existing log, or cancels and deletes it. DoImport uses TADSPersonsFieldMap to turn
 * each row into nine FindPerson objects and reconciles each one. It then relates each person to
 * the student, copies guardian addresses to the student and can link spouses, logging every step
 * as a line-item action. Transform, GetAllMappedColumns and the starter-file builders use the same
 * constants and maps, so the template headers and the importer agree on column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class TADSReconcile
    {
        /// <summary>
        /// Written into a person's ExternalDbName during DoImport whenever that person's own
        /// ExternalDbName column is empty, so every reconciled person carries a source system name.
        /// </summary>
        public const string OutsideSystemName = "TADS";
        /// <summary>
        /// The star-prefixed names are pseudo-column keys rather than real headers: Transform turns
        /// them into underscore prefixes, GetAllMappedColumns lists them ahead of the mapped
        /// columns, and both starter-file builders drop every header that begins with "*".
        /// </summary>
        public const string StudentPersonMetaData = "* Student Person Meta Data";
        public const string StudentMetaData = "* Student Meta Data";
        public const string StudentAlumnusMetaData = "* Student Alumnus Meta Data";
        public const string EnrollmentMetaData = "* Enrollment Meta Data";
        public const string HealthInfoMetaData = "* Health Info Meta Data";
        public const string Parent1MetaData = "* Parent 1 Meta Data";
        public const string Parent2MetaData = "* Parent 2 Meta Data";
        public const string Parent3MetaData = "* Parent 3 Meta Data";
        public const string Parent4MetaData = "* Parent 4 Meta Data";
        public const string Grandparent1MetaData = "* Grand Parent 1 Meta Data";
        public const string Grandparent2MetaData = "* Grand Parent 2 Meta Data";
        public const string Grandparent3MetaData = "* Grand Parent 3 Meta Data";
        public const string Grandparent4MetaData = "* Grand Parent 4 Meta Data";
        /// <summary>
        /// Used only by Transform, which glues the mapped prefix onto the spreadsheet's own column
        /// name. For example, key "* Student Person Meta Data" with original column "FavoriteColor"
        /// becomes "StudentPersonMetaData_FavoriteColor", and DoImport later picks that up through
        /// the "StudentPerson" + "MetaData_" prefix.
        /// </summary>
        public static readonly Dictionary<string, string> TransformColumnMap = new Dictionary<string, string>
        {
            {TADSReconcile.StudentMetaData, "StudentMetaData_"},
            {TADSReconcile.StudentPersonMetaData, "StudentPersonMetaData_"},
            {TADSReconcile.StudentAlumnusMetaData, "StudentAlumnusMetaData_"},
            {TADSReconcile.EnrollmentMetaData, "EnrollmentMetaData_"},
            {TADSReconcile.HealthInfoMetaData, "HealthInfoMetaData_"},
            {TADSReconcile.Parent1MetaData, "Parent1MetaData_"},
            {TADSReconcile.Parent2MetaData, "Parent2MetaData_"},
            {TADSReconcile.Parent3MetaData, "Parent3MetaData_"},
            {TADSReconcile.Parent4MetaData, "Parent4MetaData_"},
            {TADSReconcile.Grandparent1MetaData, "Grandparent1MetaData_"},
            {TADSReconcile.Grandparent2MetaData, "Grandparent2MetaData_"},
            {TADSReconcile.Grandparent3MetaData, "Grandparent3MetaData_"},
            {TADSReconcile.Grandparent4MetaData, "Grandparent4MetaData_"},
        };
        /// <summary>
        /// The order of the members matters. Enum.GetValues returns them in value order, Student
        /// first, then Parent1 to Parent4, then Grandparent1 to Grandparent4, so the student's
        /// FindPerson is built and reconciled before the others. The int casts in DoImport compare
        /// against these values.
        /// </summary>
        public enum TADSPersonMapEnum
        {
            Student,
            Parent1,
            Parent2,
            Parent3,
            Parent4,
            Grandparent1,
            Grandparent2,
            Grandparent3,
            Grandparent4,
        }
        /// <summary>
        /// For each person type, maps a spreadsheet column name (key, looked up in lowercase, so
        /// header case does not matter) to the FindPerson property it fills (value). Several
        /// columns feed more than one map. The Household1Address* and Household1Phone columns fill
        /// both Parent1 and Parent2, so both guardians of a household get the same address and home
        /// phone. ExternalDbName and the RemoveAllOther* columns are read from the same column for
        /// every person. All nine enum members have an entry, so the indexer in DoImport always
        /// finds one.
        /// </summary>
        public static readonly Dictionary<TADSPersonMapEnum, ParameterMap> TADSPersonsFieldMap = new Dictionary<TADSPersonMapEnum, ParameterMap>
        {
            { 
                TADSPersonMapEnum.Student,
                new ParameterMap
                {
                    { "TadsInternalDependentId", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "FirstName", "Firstname" },
                    { "MiddleName", "MiddleName" },
                    { "LastName", "Lastname" },
                    { "NickName", "Nickname" },
                    { "BirthDate", "DateOfBirth" },
                    { "EthnicityName", "Ethnicity" },
                    { "Gender", "Gender" },
                    { "Deceased", "Deceased" },
                    { "AlumnusClassOf", "AlumnusClassOf" },
                    { "AlumnusType", "AlumnusType" },
                    { "NamePrefix", "NamePrefix" },
                    { "NameSuffix", "NameSuffix" },
                    { "StudentTagList", "TagsList" },
 
                    { "GradeName", "ProgramTitle" },
                    { "GradeAbbreviation", "GradeAbbreviation" },
                    { "StudentEmailAddress", "EmailAddress1" },
                    { "StudentCellPhone", "CellPhoneNumber" },
                    { "StudentHomePhone", "HomePhoneNumber" },
                    { "StudentHomePhone2", "HomePhoneNumber2" },
                    { "Household1Phone", "HomePhoneNumber3" },
                    { "Household2Phone", "HomePhoneNumber4" },
                    { "ClassOf", "ClassOf" },
                    { "CreateStudent", "CreateStudent" },
                    { "EnrollmentStatusName", "EnrollmentStatusName" },
                    { "EnrollmentDate", "EnrollmentDate" },
                    { "MatriculationStatus", "MatriculationStatus" },
                    { "AdmittedTerm", "AdmittedTerm" },
                    { "AdmittedProgramAbbreviation", "AdmittedProgramAbbreviation" },
                    { "AdmittedDate", "AdmittedDate" },
                    { "GraduatedDate", "GraduatedDate" },
                    { "WithdrawnDate", "WithdrawnDate" },
                    { "WithdrawnReason", "WithdrawnReason" },
                    { "AdmissionTranscriptNotes", "AdmissionTranscriptNotes" },
                    { "Household1SchoolDistrict", "SchoolDistrict" },
                    { "EmergencyContact1Id", "EmergencyContact1Id" },
                    { "EmergencyContact1CellPhone", "EmergencyContact1CellPhone" },
                    { "EmergencyContact1HomePhone", "EmergencyContact1HomePhone" },
                    { "EmergencyContact1FirstName", "EmergencyContact1FirstName" },
                    { "EmergencyContact1LastName", "EmergencyContact1LastName" },
                    { "EmergencyContact1Relationship", "EmergencyContact1Relationship" },
                    { "EmergencyContact1WorkPhone", "EmergencyContact1WorkPhone" },
                    { "EmergencyContact1AddressStreet", "EmergencyContact1AddressStreet" },
                    { "EmergencyContact1AddressCity", "EmergencyContact1AddressCity" },
                    { "EmergencyContact1AddressState", "EmergencyContact1AddressState" },
                    { "EmergencyContact1AddressPostalCode", "EmergencyContact1AddressPostalCode" },
                    { "EmergencyContact1Email", "EmergencyContact1Email" },
                    { "EmergencyContact1IsEmergencyContact", "EmergencyContact1IsEmergencyContact" },
                    { "EmergencyContact1CanPickup", "EmergencyContact1CanPickup" },

                    { "EmergencyContact2Id", "EmergencyContact2Id" },
                    { "EmergencyContact2CellPhone", "EmergencyContact2CellPhone" },
                    { "EmergencyContact2HomePhone", "EmergencyContact2HomePhone" },
                    { "EmergencyContact2FirstName", "EmergencyContact2FirstName" },
                    { "EmergencyContact2LastName", "EmergencyContact2LastName" },
                    { "EmergencyContact2Relationship", "EmergencyContact2Relationship" },
                    { "EmergencyContact2WorkPhone", "EmergencyContact2WorkPhone" },
                    { "EmergencyContact2AddressStreet", "EmergencyContact2AddressStreet" },
                    { "EmergencyContact2AddressCity", "EmergencyContact2AddressCity" },
                    { "EmergencyContact2AddressState", "EmergencyContact2AddressState" },
                    { "EmergencyContact2AddressPostalCode", "EmergencyContact2AddressPostalCode" },
                    { "EmergencyContact2Email", "EmergencyContact2Email" },
                    { "EmergencyContact2IsEmergencyContact", "EmergencyContact2IsEmergencyContact" },
                    { "EmergencyContact2CanPickup", "EmergencyContact2CanPickup" },

                    { "EmergencyContact3Id", "EmergencyContact3Id" },
                    { "EmergencyContact3CellPhone", "EmergencyContact3CellPhone" },
                    { "EmergencyContact3HomePhone", "EmergencyContact3HomePhone" },
                    { "EmergencyContact3FirstName", "EmergencyContact3FirstName" },
                    { "EmergencyContact3LastName", "EmergencyContact3LastName" },
                    { "EmergencyContact3Relationship", "EmergencyContact3Relationship" },
                    { "EmergencyContact3WorkPhone", "EmergencyContact3WorkPhone" },
                    { "EmergencyContact3AddressStreet", "EmergencyContact3AddressStreet" },
                    { "EmergencyContact3AddressCity", "EmergencyContact3AddressCity" },
                    { "EmergencyContact3AddressState", "EmergencyContact3AddressState" },
                    { "EmergencyContact3AddressPostalCode", "EmergencyContact3AddressPostalCode" },
                    { "EmergencyContact3Email", "EmergencyContact3Email" },
                    { "EmergencyContact3IsEmergencyContact", "EmergencyContact3IsEmergencyContact" },
                    { "EmergencyContact3CanPickup", "EmergencyContact3CanPickup" },

                    { "EmergencyContact4Id", "EmergencyContact4Id" },
                    { "EmergencyContact4CellPhone", "EmergencyContact4CellPhone" },
                    { "EmergencyContact4HomePhone", "EmergencyContact4HomePhone" },
                    { "EmergencyContact4FirstName", "EmergencyContact4FirstName" },
                    { "EmergencyContact4LastName", "EmergencyContact4LastName" },
                    { "EmergencyContact4Relationship", "EmergencyContact4Relationship" },
                    { "EmergencyContact4WorkPhone", "EmergencyContact4WorkPhone" },
                    { "EmergencyContact4AddressStreet", "EmergencyContact4AddressStreet" },
                    { "EmergencyContact4AddressCity", "EmergencyContact4AddressCity" },
                    { "EmergencyContact4AddressState", "EmergencyContact4AddressState" },
                    { "EmergencyContact4AddressPostalCode", "EmergencyContact4AddressPostalCode" },
                    { "EmergencyContact4Email", "EmergencyContact4Email" },
                    { "EmergencyContact4IsEmergencyContact", "EmergencyContact4IsEmergencyContact" },
                    { "EmergencyContact4CanPickup", "EmergencyContact4CanPickup" },

                    { "ReceiveMail", "ReceiveMail" },
                    { "DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "StudentIdentificationNumber", "StudentIdentificationNumber" },
                    { "GovernmentIdentificationNumber", "GovernmentIdentificationNumber" },
                    { "StudentHealthInsuranceCompany", "HealthInsuranceCompany" },
                    { "StudentHealthInsurancePolicyNumber", "HealthInsurancePolicyNumber" },
                    { "StudentHealthInsurancePolicyExpiration", "HealthInsurancePolicyExpiration" },
                    { "StudentBloodType", "BloodType" },
                }
            },
            {
                TADSPersonMapEnum.Grandparent1,
                new ParameterMap
                {
                    { "Grandparent1AddressCity", "City" },
                    { "Grandparent1AddressCountry", "Country" },
                    { "Grandparent1AddressPostalCode", "PostalCode" },
                    { "Grandparent1AddressState", "Region" },
                    { "Grandparent1AddressStreet", "Address1" },
                    { "Grandparent1Address2Street", "Address2" },
                    { "Grandparent1Email", "EmailAddress1" },
                    { "Grandparent1FirstName", "Firstname" },
                    { "Grandparent1GrandparentRelationshipName", "RelationType" },
                    { "Grandparent1LastName", "Lastname" },
                    { "Grandparent1Phone", "HomePhoneNumber" },
                    { "Grandparent1TagList", "TagsList" },
                    { "TadsInternalGrandparent1Id", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "Grandparent1ReceiveMail", "ReceiveMail" },
                    { "Grandparent1DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                }
            },
            { 
                TADSPersonMapEnum.Grandparent2, 
                new ParameterMap
                {
                    { "Grandparent2AddressCity", "City" },
                    { "Grandparent2AddressCountry", "Country" },
                    { "Grandparent2AddressPostalCode", "PostalCode" },
                    { "Grandparent2AddressState", "Region" },
                    { "Grandparent2AddressStreet", "Address1" },
                    { "Grandparent2Address2Street", "Address2" },
                    { "Grandparent2Email", "EmailAddress1" },
                    { "Grandparent2FirstName", "Firstname" },
                    { "Grandparent2GrandparentRelationshipName", "RelationType" },
                    { "Grandparent2LastName", "Lastname" },
                    { "Grandparent2Phone", "HomePhoneNumber" },
                    { "Grandparent2TagList", "TagsList" },
                    { "TadsInternalGrandparent2Id", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "Grandparent2ReceiveMail", "ReceiveMail" },
                    { "Grandparent2DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                }
            },
            { 
                TADSPersonMapEnum.Grandparent3,
                new ParameterMap
                {
                    { "Grandparent3AddressCity", "City" },
                    { "Grandparent3AddressCountry", "Country" },
                    { "Grandparent3AddressPostalCode", "PostalCode" },
                    { "Grandparent3AddressState", "Region" },
                    { "Grandparent3AddressStreet", "Address1" },
                    { "Grandparent3Address2Street", "Address2" },
                    { "Grandparent3Email", "EmailAddress1" },
                    { "Grandparent3FirstName", "Firstname" },
                    { "Grandparent3GrandparentRelationshipName", "RelationType" },
                    { "Grandparent3LastName", "Lastname" },
                    { "Grandparent3Phone", "HomePhoneNumber" },
                    { "Grandparent3TagList", "TagsList" },
                    { "TadsInternalGrandparent3Id", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "Grandparent3ReceiveMail", "ReceiveMail" },
                    { "Grandparent3DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                }
            },
            {
                TADSPersonMapEnum.Grandparent4,
                new ParameterMap
                {
                    { "Grandparent4AddressCity", "City" },
                    { "Grandparent4AddressCountry", "Country" },
                    { "Grandparent4AddressPostalCode", "PostalCode" },
                    { "Grandparent4AddressState", "Region" },
                    { "Grandparent4AddressStreet", "Address1" },
                    { "Grandparent4Address2Street", "Address2" },
                    { "Grandparent4Email", "EmailAddress1" },
                    { "Grandparent4FirstName", "Firstname" },
                    { "Grandparent4GrandparentRelationshipName", "RelationType" },
                    { "Grandparent4LastName", "Lastname" },
                    { "Grandparent4Phone", "HomePhoneNumber" },
                    { "Grandparent4TagList", "TagsList" },
                    { "TadsInternalGrandparent4Id", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "Grandparent4ReceiveMail", "ReceiveMail" },
                    { "Grandparent4DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                }
            },
            {
                TADSPersonMapEnum.Parent1,
                new ParameterMap
                {
                    {"ExternalDbName", "ExternalDbName" },
                    {"Household1AddressCity", "City"},
                    {"Household1AddressCountry", "Country"},
                    {"Household1AddressPostalCode", "PostalCode" },
                    {"Household1AddressState", "Region" },
                    {"Household1AddressStreet", "Address1" },
                    {"Household1Address2Street", "Address2" },
                    {"Household1Guardian1Email", "EmailAddress1" },
                    {"Household1Guardian1FirstName", "Firstname" },
                    {"Household1Guardian1MiddleName", "MiddleName" },
                    {"Household1Guardian1LastName", "Lastname" },
                    {"Household1Guardian1NamePrefix", "NamePrefix" },
                    {"Household1Guardian1NameSuffix", "NameSuffix" },
                    {"Household1Guardian1WorkPhone", "WorkPhoneNumber" },
                    {"Household1Guardian1WorkExtension", "WorkPhoneExtension" },
                    {"Household1Guardian1CellPhone", "CellPhoneNumber" },
                    {"Household1Phone", "HomePhoneNumber" },
                    {"Household1Guardian1RelationshipName", "RelationType" },
                    {"Household1Guardian1EmergencyContact", "EmergencyContact" },
                    {"Household1Guardian1TagList", "TagsList" },
                    {"TadsInternalHousehold1Guardian1Id", "ExternalDbID" },
                    {"TadsInternalHousehold1Id", "HouseholdId" },
                    {"Household1Guardian1ReceivesCorrespondence", "ReceiveMail" },
                    {"Household1Guardian1Occupation", "Title" },
                    {"Household1Guardian1Employer", "Company" },
                    {"Household1Guardian1DoNotSolicit", "DoNotSolicit" },
                    {"Household1AddressDoNotPublish", "AddressDoNotPublish" }, 
                    {"Household1HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" }, 
                    {"Household1Guardian1Deceased", "Deceased" },
                    {"Household1Guardian1Gender", "Gender" },
                    {"Household1Guardian1MaritalStatus", "MaritalStatus" },
                    {"Household1Guardian1NickName", "NickName" },
                    {"Household1Guardian1EmailDoNotPublish", "EmailAddress1DoNotPublish" },
                    {"Household1Guardian1EmailDoNotEmail", "EmailAddress1DoNotEmail" },
                    {"Household1Guardian1Email2", "EmailAddress2" },
                    {"Household1Guardian1Email2DoNotPublish", "EmailAddress2DoNotPublish" },
                    {"Household1Guardian1Email2DoNotEmail", "EmailAddress2DoNotEmail" },
                    {"Household1Guardian1CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    {"Household1Guardian1AlumnusClassOf", "AlumnusClassOf" },
                    {"Household1Guardian1AlumnusType", "AlumnusType" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "Household1Guardian1HeardAbout", "HeardAbout" },
                    { "Household1Guardian1HeardAboutOther", "HeardAboutOther" },
                }
            },
            {
                TADSPersonMapEnum.Parent2,
                new ParameterMap
                {
                    {"ExternalDbName", "ExternalDbName" },
                    {"Household1AddressCity", "City"},
                    {"Household1AddressCountry", "Country"},
                    {"Household1AddressPostalCode", "PostalCode" },
                    {"Household1AddressState", "Region" },
                    {"Household1AddressStreet", "Address1" },
                    {"Household1Address2Street", "Address2" },
                    {"Household1Guardian2Email", "EmailAddress1" },
                    {"Household1Guardian2FirstName", "Firstname" },
                    {"Household1Guardian2MiddleName", "MiddleName" },
                    {"Household1Guardian2LastName", "Lastname" },
                    {"Household1Guardian2NamePrefix", "NamePrefix" },
                    {"Household1Guardian2NameSuffix", "NameSuffix" },
                    {"Household1Guardian2WorkPhone", "WorkPhoneNumber" },
                    {"Household1Guardian2WorkExtension", "WorkPhoneExtension" },
                    {"Household1Guardian2CellPhone", "CellPhoneNumber" },
                    {"Household1Phone", "HomePhoneNumber" },
                    {"Household1Guardian2RelationshipName", "RelationType" },
                    {"Household1Guardian2EmergencyContact", "EmergencyContact" },
                    {"Household1Guardian2TagList", "TagsList" },
                    {"TadsInternalHousehold1Guardian2Id", "ExternalDbID" },
                    {"TadsInternalHousehold1Id", "HouseholdId" },
                    {"Household1Guardian2ReceivesCorrespondence", "ReceiveMail" },
                    {"Household1Guardian2Occupation", "Title" },
                    {"Household1Guardian2Employer", "Company" },
                    {"Household1Guardian2DoNotSolicit", "DoNotSolicit" },
                    {"Household1AddressDoNotPublish", "AddressDoNotPublish" }, 
                    {"Household1HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" }, 
                    {"Household1Guardian2Deceased", "Deceased" },
                    {"Household1Guardian2Gender", "Gender" },
                    {"Household1Guardian2MaritalStatus", "MaritalStatus" },
                    {"Household1Guardian2NickName", "NickName" },
                    {"Household1Guardian2EmailDoNotPublish", "EmailAddress1DoNotPublish" },
                    {"Household1Guardian2EmailDoNotEmail", "EmailAddress1DoNotEmail" },
                    {"Household1Guardian2Email2", "EmailAddress2" },
                    {"Household1Guardian2Email2DoNotPublish", "EmailAddress2DoNotPublish" },
                    {"Household1Guardian2Email2DoNotEmail", "EmailAddress2DoNotEmail" },
                    {"Household1Guardian2CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    {"Household1Guardian2AlumnusClassOf", "AlumnusClassOf" },
                    {"Household1Guardian2AlumnusType", "AlumnusType" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "Household1Guardian2HeardAbout", "HeardAbout" },
                    { "Household1Guardian2HeardAboutOther", "HeardAboutOther" },
                }
            },
            {
                TADSPersonMapEnum.Parent3,
                new ParameterMap
                {
                    {"ExternalDbName", "ExternalDbName" },
                    {"Household2AddressCity", "City"},
                    {"Household2AddressCountry", "Country"},
                    {"Household2AddressPostalCode", "PostalCode" },
                    {"Household2AddressState", "Region" },
                    {"Household2AddressStreet", "Address1" },
                    {"Household2Address2Street", "Address2" },
                    {"Household2Guardian1Email", "EmailAddress1" },
                    {"Household2Guardian1FirstName", "Firstname" },
                    {"Household2Guardian1MiddleName", "MiddleName" },
                    {"Household2Guardian1LastName", "Lastname" },
                    {"Household2Guardian1NamePrefix", "NamePrefix" },
                    {"Household2Guardian1NameSuffix", "NameSuffix" },
                    {"Household2Phone", "HomePhoneNumber" },
                    {"Household2Guardian1WorkPhone", "WorkPhoneNumber" },
                    {"Household2Guardian1WorkExtension", "WorkPhoneExtension" },
                    {"Household2Guardian1CellPhone", "CellPhoneNumber" },
                    {"Household2Guardian1RelationshipName", "RelationType" },
                    {"Household2Guardian1EmergencyContact", "EmergencyContact" },
                    {"Household2Guardian1TagList", "TagsList" },
                    {"TadsInternalHousehold2Guardian1Id", "ExternalDbID" },
                    {"TadsInternalHousehold2Id", "HouseholdId" },
                    {"Household2Guardian1ReceivesCorrespondence", "ReceiveMail" },
                    {"Household2Guardian1Occupation", "Title" },
                    {"Household2Guardian1Employer", "Company" },
                    {"Household2Guardian1DoNotSolicit", "DoNotSolicit" },
                    {"Household2AddressDoNotPublish", "AddressDoNotPublish" }, 
                    {"Household2HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" }, 
                    {"Household2Guardian1Deceased", "Deceased" },
                    {"Household2Guardian1Gender", "Gender" },
                    {"Household2Guardian1MaritalStatus", "MaritalStatus" },
                    {"Household2Guardian1NickName", "NickName" },
                    {"Household2Guardian1EmailDoNotPublish", "EmailAddress1DoNotPublish" },
                    {"Household2Guardian1EmailDoNotEmail", "EmailAddress1DoNotEmail" },
                    {"Household2Guardian1Email2", "EmailAddress2" },
                    {"Household2Guardian1Email2DoNotPublish", "EmailAddress2DoNotPublish" },
                    {"Household2Guardian1Email2DoNotEmail", "EmailAddress2DoNotEmail" },
                    {"Household2Guardian1CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    {"Household2Guardian1AlumnusClassOf", "AlumnusClassOf" },
                    {"Household2Guardian1AlumnusType", "AlumnusType" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "Household2Guardian1HeardAbout", "HeardAbout" },
                    { "Household2Guardian1HeardAboutOther", "HeardAboutOther" },
                }
            },
            {
                TADSPersonMapEnum.Parent4,
                new ParameterMap
                {
                    {"ExternalDbName", "ExternalDbName" },
                    {"Household2AddressCity", "City"},
                    {"Household2AddressCountry", "Country"},
                    {"Household2AddressPostalCode", "PostalCode" },
                    {"Household2AddressState", "Region" },
                    {"Household2AddressStreet", "Address1" },
                    {"Household2Address2Street", "Address2" },
                    {"Household2Guardian2Email", "EmailAddress1" },
                    {"Household2Guardian2FirstName", "Firstname" },
                    {"Household2Guardian2MiddleName", "MiddleName" },
                    {"Household2Guardian2LastName", "Lastname" },
                    {"Household2Guardian2NamePrefix", "NamePrefix" },
                    {"Household2Guardian2NameSuffix", "NameSuffix" },
                    {"Household2Phone", "HomePhoneNumber" },
                    {"Household2Guardian2WorkPhone", "WorkPhoneNumber" },
                    {"Household2Guardian2WorkExtension", "WorkPhoneExtension" },
                    {"Household2Guardian2CellPhone", "CellPhoneNumber" },
                    {"Household2Guardian2RelationshipName", "RelationType" },
                    {"Household2Guardian2EmergencyContact", "EmergencyContact" },
                    {"Household2Guardian2TagList", "TagsList" },
                    {"TadsInternalHousehold2Guardian2Id", "ExternalDbID" },
                    {"TadsInternalHousehold2Id", "HouseholdId" },
                    {"Household2Guardian2ReceivesCorrespondence", "ReceiveMail" },
                    {"Household2Guardian2Occupation", "Title" },
                    {"Household2Guardian2Employer", "Company" },
                    {"Household2Guardian2DoNotSolicit", "DoNotSolicit" },
                    {"Household2AddressDoNotPublish", "AddressDoNotPublish" }, 
                    {"Household2HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" }, 
                    {"Household2Guardian2Deceased", "Deceased" },
                    {"Household2Guardian2Gender", "Gender" },
                    {"Household2Guardian2MaritalStatus", "MaritalStatus" },
                    {"Household2Guardian2NickName", "NickName" },
                    {"Household2Guardian2EmailDoNotPublish", "EmailAddress1DoNotPublish" },
                    {"Household2Guardian2EmailDoNotEmail", "EmailAddress1DoNotEmail" },
                    {"Household2Guardian2Email2", "EmailAddress2" },
                    {"Household2Guardian2Email2DoNotPublish", "EmailAddress2DoNotPublish" },
                    {"Household2Guardian2Email2DoNotEmail", "EmailAddress2DoNotEmail" },
                    {"Household2Guardian2CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    {"Household2Guardian2AlumnusClassOf", "AlumnusClassOf" },
                    {"Household2Guardian2AlumnusType", "AlumnusType" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "Household2Guardian2HeardAbout", "HeardAbout" },
                    { "Household2Guardian2HeardAboutOther", "HeardAboutOther" },
                }
            },
        };

        /// <summary>
        /// Commits in one step. The file is first stored under the caller's ImportLogID, and then
        /// UploadFile is called with Confirmed true, so the import runs for real with no separate
        /// preview run. If storing the file fails, its result is returned and nothing is imported.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID, bool? AutoRelateSpouses)
        {
            // The explicit ImportLogID makes the stored rows land under the log that DoImport then
            // reads; the overload at 512 instead creates a log and reports its ID in result.Data.
            ValidationResultCollection result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.TADSReconcile, ImportLogID);
            if (!result.WasSuccessful) return result;
            return UploadFile(ImportFile, ImportLogID, true, Enroll, TermID, AutoRelateSpouses);
        }

        /// <summary>
        /// Confirmed picks one of three modes. False cancels and deletes the log. True commits the
        /// rows already stored under ImportLogID. Null uploads ImportFile into a new log and runs a
        /// preview. A typical flow is a call with null, a review of the logged actions, then
        /// CommitChanges or a call with Confirmed false.
        /// </summary>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed, bool? Enroll, Guid? TermID, bool? AutoRelateSpouses)
        {
            if (Confirmed == false)
            {
                // Without an ImportLogID there is nothing to remove, so a cancel still reports
                // success.
                if (ImportLogID.HasValue) return ImportLog.App.Delete(ImportLogID.Value, true); // Cancel -> Delete old uploaded import file
                return ValidationResultCollection.Success;
            }
            if (Confirmed == true)
            {
                // On commit, TermID is stored only when the log has no metadata values at all. If
                // the preview already saved a TermID, that value wins over the one passed here.
                // ImportLogID must have a value in this branch, because .Value is read
                // unconditionally.
                if (Enroll == true)
                {
                    var meta = MetaDataValue.App.GetByParentID(ImportLogID.Value);
                    if (meta == null || meta.Count == 0)
                    {
                        MetaDataValue.App.QuickAddTextValue(ImportLogID.Value, new ImportLog().GetSystemClassId(), "TermID", TermID.Value.ToString());
                    }
                }
                // TheRealDeal is true here, so DoImport writes people, students, relations and
                // addresses instead of only logging them.
                return DoImport(ImportLogID.Value, true, AutoRelateSpouses);
            }
            // The preview path reads the uploaded file into a new import log, one line item per
            // row; the new log's ID comes back inside result.Data.
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.TADSReconcile);
            if (result.WasSuccessful)
            {
                // Fails before any metadata is written or any row is examined, so an enrollment
                // request without a term leaves only the freshly stored log behind.
                if (Enroll == true && !TermID.HasValue) throw new Exception("Please indicate the Term to Enroll these students into!");
                var data = result.Data as ParameterDictionary;
                // The ID of the log just created; .Value below assumes the upload put it into the
                // result data whenever WasSuccessful is true.
                Guid? _ImportLogID = data.GetValueOr<Guid?>("ImportLogID", null);
                ParameterDictionary meta = new ParameterDictionary();
                // TermID is the only metadata key DoImport reads back (through GetSingle on
                // "TermID"), and it is added here only when enrolling.
                if (Enroll == true && TermID.HasValue) meta["TermID"] = TermID.Value.ToString();
                // The metadata write and the preview run fold their validation results into the
                // upload result with +=, so the caller gets one combined collection.
                result += MetaDataValue.App.ReplaceForParentForSystemParents(_ImportLogID.Value, new ImportLog().GetSystemClassId(), meta);
                // TheRealDeal false makes this a dry run: each row still gets its action log
                // rebuilt, so the user can review what a commit would do.
                result += DoImport(_ImportLogID.Value, false, AutoRelateSpouses);
            }

            return result;
        }

        /// <summary>
        /// Commits a previewed log without re-uploading. Passing null for Enroll skips the TermID
        /// handling in UploadFile, so any term saved during the preview is the one used.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return TADSReconcile.UploadFile(null, ImportLogID, true, null, null, null);
        }

        /// <summary>
        /// Processes every line item of the log in RowNumber order. When TheRealDeal is false, most
        /// database changes are skipped and only actions are logged; when true, they are applied.
        /// Errors are caught per row and recorded as exception actions, so one bad row does not
        /// stop the rest. The returned collection starts as Success and no later line changes it,
        /// so row failures show only in the line-item actions.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal, bool? AutoRelateSpouses)
        {
            ValidationResultCollection result = ValidationResultCollection.Success;

            var import = ImportLog.App.Get(ImportLogID);
            // Loads all line items for the log; each carries the row's serialized column data in
            // RowData and its spreadsheet RowNumber.
            var lines = ImportLogLineItem.App.GetByImportLogID(import.ImportLogID);

            lines.PagedData = lines.PagedData.OrderBy(x => x.RowNumber).ToList(); // Guarantee this. If we have spouses or other dependencies, we need them to be processed in the correct order
            // Reads the term stored by UploadFile; when no TermID was saved, CommonTermID stays
            // null and is still passed to ReconcileStudent.
            var _MetaData = MetaDataValue.App.GetSingle(ImportLogID, "TermID");
            // The stored text is parsed with the Guid constructor, which expects a GUID string.
            Guid? CommonTermID = _MetaData == null ? (Guid?)null : new Guid(_MetaData.Value);
            // Starts true and is cleared at 591 as soon as any row's student has an
            // EnrollmentStatusName.
            bool _webEnroll = true;
            // All person-level metadata keys found in the file are registered as items of this
            // group so they get a title and a type. The item list is loaded once, before the row
            // loop.
            var gp = MetaDataGroup.App.GetOrCreateByTitle("People Custom Form Fields");
            var gip = MetaDataGroupItem.App.GetByMetaDataGroupID(gp.MetaDataGroupID).ToList();
            var __RowCount = 0;
            // One start time for the whole run, passed with the total line count and the number of
            // rows done so far so that PutProgress can report progress.
            var __MaxStartDateTime = DateTime.Now;
            var ___FrameworkSerializer = new FrameworkJavascriptSerializer();

            foreach (var _row in lines)
            {
                // Progress is reported before the counter is incremented, so the first row reports
                // 0 of lines.Count and the last reports lines.Count - 1.
                ImportHelper.PutProgress(__MaxStartDateTime, lines.Count, __RowCount);
                ++__RowCount;

                try
                {
                    // Clears the actions left by any earlier run on this row, such as the preview,
                    // so a commit rebuilds the row's action log from scratch instead of adding to
                    // it.
                    var reasons = ImportLogLineItemAction.App.GetByImportLogLineItemID(_row.ImportLogLineItemID);
                    foreach (var reason in reasons) ImportLogLineItemAction.App.Delete(reason.ImportLogLineItemActionID, true);

                    // RowData is parsed into a dictionary keyed by column name. The lowercase copy
                    // is used for lookups, while data keeps the original header casing so metadata
                    // keys can be recovered in their original capitalization.
                    var data = ___FrameworkSerializer.Deserialize<ParameterDictionary>(_row.RowData);
                    var datalower = ParameterDictionary.ToLowerCase(data);

                    // TadsPersonList gets all nine FindPerson objects, even empty ones.
                    // TadsPersonByType gets only those that pass the identity check at 719 and are
                    // reconciled, and the relating and spouse steps work from that smaller set.
                    var TadsPersonByType = new Dictionary<TADSPersonMapEnum, Person.App.FindPerson>();
                    var TadsPersonList = new Dictionary<TADSPersonMapEnum, Person.App.FindPerson>();

                    // Builds one FindPerson per enum member from this row's columns, in enum
                    // order, before anyone is reconciled. This lets ReconcilePerson see the whole
                    // household at once.
                    foreach (TADSPersonMapEnum type in Enum.GetValues(typeof(TADSPersonMapEnum)))
                    {
                        // Five buckets, one per target. Only the Student pass fills the last four;
                        // every other type fills only TadsPersonMetadata.
                        Dictionary<string, string> TadsPersonMetadata = new Dictionary<string, string>();
                        Dictionary<string, string> TadsAlumnusMetadata = new Dictionary<string, string>();
                        Dictionary<string, string> JalmeVoEnrollMetadata = new Dictionary<string, string>();
                        Dictionary<string, string> StudentPersonMetaData = new Dictionary<string, string>();
                        Dictionary<string, string> HealthInfoMetaData = new Dictionary<string, string>();

                        Person.App.FindPerson _fp = new Person.App.FindPerson();
                        var _pm = TADSPersonsFieldMap[type];
                        foreach (string key in _pm.Keys)
                        {
                            string _lower = key.ToLower();
                            // A missing column yields null, which goes through ScrubValue like any
                            // other value, so every mapped property is assigned on every row.
                            object _value = datalower.GetValueOr<object>(_lower, null);
                            string _scrubValue = GeneralImports.ScrubValue(_value);
                            string _peristentKey = _pm[key];
                            // A map value starting with "METADATA:" routes the column into person
                            // metadata under the rest of the value. Every other value is treated
                            // as a FindPerson property name.
                            if (_peristentKey.StartsWith("METADATA:"))
                            {
                                string _metadataKey = _peristentKey.Replace("METADATA:", "");
                                TadsPersonMetadata[_metadataKey] = _scrubValue;
                            }
                            else
                            {
                                // For example, for Parent1 the column "Household1Guardian1Email"
                                // sets _fp.EmailAddress1, and "TadsInternalHousehold1Id" sets
                                // _fp.HouseholdId.
                                Extension.SetValue<string>(_fp, _peristentKey, _scrubValue); // Use this to bypass the fact the SetValue method is of the type Person rather than object.
                            }
                        }
                        // Any non-empty status counts here, not only "Enrolled"; the stricter test
                        // for creating a student record is at 734.
                        if (type == TADSPersonMapEnum.Student && !String.IsNullOrEmpty(_fp.EnrollmentStatusName)) _webEnroll = false;

                        // Now handle metadata
                        string _baseKey = ""; // dependent on type
                        // The base key is the column prefix for this person's free-form metadata.
                        // For example, Parent3 reads columns named
                        // "Household2Guardian1MetaData_<key>", and Student reads
                        // "StudentPersonMetaData_<key>".
                        switch (type)
                        {
                            case TADSPersonMapEnum.Student: _baseKey = "StudentPerson"; break;
                            case TADSPersonMapEnum.Grandparent1: _baseKey = "Grandparent1"; break;
                            case TADSPersonMapEnum.Grandparent2: _baseKey = "Grandparent2"; break;
                            case TADSPersonMapEnum.Grandparent3: _baseKey = "Grandparent3"; break;
                            case TADSPersonMapEnum.Grandparent4: _baseKey = "Grandparent4"; break;
                            case TADSPersonMapEnum.Parent1: _baseKey = "Household1Guardian1"; break;
                            case TADSPersonMapEnum.Parent2: _baseKey = "Household1Guardian2"; break;
                            case TADSPersonMapEnum.Parent3: _baseKey = "Household2Guardian1"; break;
                            case TADSPersonMapEnum.Parent4: _baseKey = "Household2Guardian2"; break;
                        }
                        // Every enum member gets a base key above, so this block runs for all nine
                        // types.
                        if (!String.IsNullOrEmpty(_baseKey))
                        {
                            // Scans every column of the row once for each person type, so a row
                            // with many columns is scanned nine times.
                            foreach (var key in datalower.Keys)
                            {
                                // First look for Metadata_KEY - we don't need to append student id or anything it's all in whatever doc we are processing
                                string METADATA_ = "MetaData_";
                                // Lowercased so the match ignores header case, because keys here
                                // come from the lowercase copy of the row.
                                string dbf = (_baseKey + METADATA_).ToLower();
                                if (key.ToLower().StartsWith(dbf))
                                {
                                    // Finds the original-case header and cuts off the prefix. For
                                    // "StudentPersonMetaData_FavoriteColor", the prefix is
                                    // "StudentPerson" (13) plus "MetaData_" (9), so Substring(22)
                                    // gives "FavoriteColor".
                                    string _key = data.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(_baseKey.Length + METADATA_.Length);
                                    string _val = Convert.ToString(datalower[key]);
                                    // Blank cells and headers with nothing after the prefix add no
                                    // metadata entry, but the key still goes through the
                                    // group-item step below.
                                    if (!String.IsNullOrEmpty(_key) && !String.IsNullOrEmpty(_val))
                                    {
                                        TadsPersonMetadata[_key] = _val;
                                    }
                                    // Create metadata group item if it does not exist. We need to know what we are dealing with to make these pretty and capitalized.
                                    if (gip.Where(x => x.Key == _key).Count() == 0)
                                    {
                                        // Runs only when the raw key matches no item loaded at
                                        // 544. A value of "true", "false", "yes" or "no" (any
                                        // case) makes the item "bool"; anything else, including an
                                        // empty cell, leaves it "reflective". For example, "Yes"
                                        // gives bool and "12" gives reflective.
                                        string _type = "reflective"; // strings will be searchable, so type will be reflective
                                        if (!String.IsNullOrEmpty(_val))
                                        {
                                            string _type_chk = _val.ToLower();
                                            if (_type_chk == "true" || _type_chk == "false" || _type_chk == "yes" || _type_chk == "no") _type = "bool";
                                        }
                                        // Create new gmi of this type
                                        string _newKey = TextHelper.MakeMetaDataKey(_key);
                                        // gip is not refreshed after items are added, so this
                                        // lookup by the normalized key is what stops later rows
                                        // and later person types from creating the same item
                                        // twice.
                                        var gip_payload = MetaDataGroupItem.App.Get(gp.MetaDataGroupID, _newKey);
                                        if (gip_payload == null)
                                        {
                                            var gip_new = MetaDataGroupItem.App.New();
                                            gip_new.MetaDataGroupID = gp.MetaDataGroupID;
                                            gip_new.Key = _newKey;
                                            // The title is built from the raw header remainder,
                                            // while Key uses the MakeMetaDataKey form.
                                            gip_new.Title = TextHelper.ToCapitalizeWords(_key);
                                            gip_new.Type = _type;
                                            gip_new.Active = true;
                                            MetaDataGroupItem.App.Update(gip_new);
                                        }
                                    }
                                }
                                else if (type == TADSPersonMapEnum.Student)
                                {
                                    // Student-only prefixes, checked only when the column did not
                                    // match "StudentPersonMetaData_" above, so that prefix goes to
                                    // general person metadata and these go to their own buckets.
                                    const string STUDENTMETADATA_ = "StudentMetaData_";
                                    const string STUDENTALUMNUSMETADATA_ = "StudentAlumnusMetaData_";
                                    const string ENROLLMENTMETADATA_ = "EnrollmentMetaData_";
                                    const string HEALTHINFOMETADATA_ = "HealthInfoMetaData_";
                                    dbf = STUDENTMETADATA_.ToLower();
                                    // For example, "StudentMetaData_Locker" strips the
                                    // 16-character prefix to "Locker" and lands in
                                    // StudentPersonMetaData, which is later assigned to
                                    // _fp.StudentMetaData.
                                    if (key.ToLower().StartsWith(dbf))
                                    {
                                        string _key = data.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(STUDENTMETADATA_.Length);
                                        string _val = Convert.ToString(datalower[key]);
                                        if (!String.IsNullOrEmpty(_key) && !String.IsNullOrEmpty(_val))
                                        {
                                            StudentPersonMetaData[_key] = _val;
                                        }
                                    }
                                    else if (key.ToLower().StartsWith(STUDENTALUMNUSMETADATA_.ToLower()))
                                    {
                                        dbf = STUDENTALUMNUSMETADATA_.ToLower();
                                        if (key.ToLower().StartsWith(dbf))
                                        {
                                            // "StudentAlumnusMetaData_" is 23 characters; the
                                            // remainder goes into the alumnus bucket, which is
                                            // handed to ReconcileAlumnus at 743.
                                            string _key = data.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(STUDENTALUMNUSMETADATA_.Length);
                                            string _val = Convert.ToString(datalower[key]);
                                            if (!String.IsNullOrEmpty(_key) && !String.IsNullOrEmpty(_val))
                                            {
                                                TadsAlumnusMetadata[_key] = _val;
                                            }
                                        }
                                    }
                                    else if (key.ToLower().StartsWith(ENROLLMENTMETADATA_.ToLower()))
                                    {
                                        dbf = ENROLLMENTMETADATA_.ToLower();
                                        if (key.ToLower().StartsWith(dbf))
                                        {
                                            // "EnrollmentMetaData_" is 19 characters; the
                                            // remainder becomes a key of the enrollment metadata
                                            // attached to the student FindPerson.
                                            string _key = data.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(ENROLLMENTMETADATA_.Length);
                                            string _val = Convert.ToString(datalower[key]);
                                            if (!String.IsNullOrEmpty(_key) && !String.IsNullOrEmpty(_val))
                                            {
                                                JalmeVoEnrollMetadata[_key] = _val;
                                            }
                                        }
                                    }
                                    else if (key.ToLower().StartsWith(HEALTHINFOMETADATA_.ToLower()))
                                    {
                                        dbf = HEALTHINFOMETADATA_.ToLower();
                                        if (key.ToLower().StartsWith(dbf))
                                        {
                                            // "HealthInfoMetaData_" is also 19 characters; for
                                            // example, "HealthInfoMetaData_Allergies" stores its
                                            // value under "Allergies".
                                            string _key = data.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(HEALTHINFOMETADATA_.Length);
                                            string _val = Convert.ToString(datalower[key]);
                                            if (!String.IsNullOrEmpty(_key) && !String.IsNullOrEmpty(_val))
                                            {
                                                HealthInfoMetaData[_key] = _val;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Each FindPerson always gets all five dictionaries, which are empty when
                        // the row has no matching columns.
                        _fp.MetaData = TadsPersonMetadata;
                        _fp.StudentMetaData = StudentPersonMetaData;
                           _fp.EnrollmentMetaData = JalmeVoEnrollMetadata;
                         _fp.AlumnusMetaData = TadsAlumnusMetadata;
                        _fp.HealthInfoMetaData = HealthInfoMetaData;
                        _fp.ExternalDbName = String.IsNullOrEmpty(_fp.ExternalDbName) ? OutsideSystemName : _fp.ExternalDbName;

                        // Stored even when the person is blank, so TadsPersonList always holds all
                        // nine types.
                        TadsPersonList[type] = _fp;
                    }
                    // The whole set, including blank people, goes to each ReconcilePerson call, so
                    // a person can be matched with knowledge of the rest of the row.
                    List<Person.App.FindPerson> peopleList = TadsPersonList.Values.ToList();
                    foreach (var type_key in TadsPersonList.Keys)
                    {
                        // The int form is what the Student comparisons below use.
                        int key = (int)type_key;
                        var fp = TadsPersonList[(TADSPersonMapEnum)key];

                        // A person is skipped when there is no external ID and the first or last
                        // name is missing. For example, an empty Parent4 block is skipped here, is
                        // never added to TadsPersonByType and so takes part in no later step.
                        if (String.IsNullOrEmpty(fp.ExternalDbID) && (String.IsNullOrEmpty(fp.Firstname) || String.IsNullOrEmpty(fp.Lastname)))
                        {
                        }
                        else
                        {
                            // For non-students only, a scrubbed "true" in ReceiveMail is rewritten
                            // to "Yes" before reconciling.
                            if (key != (int)TADSPersonMapEnum.Student && GeneralImports.ScrubValue(fp.ReceiveMail) == "true") fp.ReceiveMail = "Yes";

                            Guid? _PersonID = null;
                            // Returns the matched or created person's ID through _PersonID, which
                            // is stored on the FindPerson so the relating steps below can use it.
                            GeneralImports.ReconcilePerson(fp, _row, TheRealDeal, out _PersonID, peopleList);
                            fp.PersonID = _PersonID;
                            TadsPersonByType[(TADSPersonMapEnum)key] = fp;


                            bool createStudent = true;
                            // Creating a student is on by default; only a CreateStudent value that
                            // scrubs to "false" turns it off, and an empty or unrecognized value
                            // leaves it on.
                            if (!String.IsNullOrEmpty(fp.CreateStudent) && GeneralImports.ScrubValue(fp.CreateStudent) == "false") createStudent = false;
                            // Requires the status text to equal "Enrolled" exactly, including
                            // case. The student record uses CommonTermID from the import metadata,
                            // which can be null.
                            if (key == (int)TADSPersonMapEnum.Student && fp.EnrollmentStatusName == "Enrolled" && createStudent)
                            {
                                GeneralImports.RestIfNecessary();
                                Guid? _StudentID = null;
                                GeneralImports.ReconcileStudent(fp, _PersonID, CommonTermID, _row, TheRealDeal, out _StudentID);
                            }

                            // Runs for any reconciled person with a class year. Only the Student
                            // and the four Parent maps have an AlumnusClassOf column.
                            if (!String.IsNullOrEmpty(fp.AlumnusClassOf))
                            {
                                GeneralImports.ReconcileAlumnus(fp.AlumnusClassOf, fp.Firstname, fp.Lastname, fp.AlumnusType, _PersonID, null, _row, TheRealDeal, fp.AlumnusMetaData);
                            }
                        }
                    }

                    // Now, relate everyone. Start with the student record, then process out from there.
                    Person.App.FindPerson studentRow = TadsPersonByType[TADSPersonMapEnum.Student];
                    // Indexing TadsPersonByType throws KeyNotFoundException when the student was
                    // skipped at 719. The catch block then logs the row as an exception, and no
                    // one on that row is related, though people already reconciled stay in place.
                    var relatedStudentGuardians = studentRow.PersonID == null ? null : Guardian.App.GetByGuardianOfPersonID(studentRow.PersonID.Value);
                    var relatedStudent = studentRow.PersonID == null ? null : PersonJoin.App.GetListBothSides(studentRow.PersonID.Value, false);
                    
                    // Walks every reconciled non-student person, relating each to the student and,
                    // for guardians, sharing the default address.
                    foreach (TADSPersonMapEnum key in TadsPersonByType.Keys)
                    {
                        if (key == TADSPersonMapEnum.Student) continue;
                        var row = TadsPersonByType[key];
                        // Parents are always guardians; others only when marked as emergency contact.
                        bool IsGuardian = (!String.IsNullOrEmpty(row.EmergencyContact) && row.EmergencyContact.ToLower() != "no") || key == TADSPersonMapEnum.Parent1 || key == TADSPersonMapEnum.Parent2 || key == TADSPersonMapEnum.Parent3 || key == TADSPersonMapEnum.Parent4;
                       // In preview runs, people without a PersonID still go on, so their
                       // relations and actions are logged.
                       if (TheRealDeal && row.PersonID == null) continue; // shouldn't happen, but safety first!
                        if (!String.IsNullOrEmpty(row.RelationType)) row.RelationType = row.RelationType.Replace("-", ""); // Don't want Step-Mother etc.

                        // True for all four parents, and for any other person whose
                        // EmergencyContact is set to something other than "no".
                        bool _RelateToStudent = IsGuardian || key == TADSPersonMapEnum.Parent1 || key == TADSPersonMapEnum.Parent2 || key == TADSPersonMapEnum.Parent3 || key == TADSPersonMapEnum.Parent4;

                        // Infer the gender from the relation type when it is not given:
                        string _gender = row.Gender;
                        // The order of the tests decides the result. For example, "Maternal
                        // Grandmother" contains "mother" and gives F, "Grandfather" gives M,
                        // "Stepson" gives M and "Daughter" gives F. If nothing matches, Gender
                        // stays empty.
                        if (String.IsNullOrEmpty(_gender) && !String.IsNullOrEmpty(row.RelationType))
                        {
                            string _test = row.RelationType.ToLower();
                            if (_test.Contains("mother")) _gender = "F";
                            else if (_test.Contains("father")) _gender = "M";
                            else if (_test.Contains("son")) _gender = "M";
                            else if (_test.Contains("daugh")) _gender = "F";
                            row.Gender = _gender;

                            // Saves the inferred gender straight to the stored person record, not
                            // only to the FindPerson.
                            if (!String.IsNullOrEmpty(row.Gender) && row.PersonID != null)
                            {
                                var person = Person.App.Get(row.PersonID.Value);
                                if (person != null)
                                {
                                    person.Gender = row.Gender;
                                    Person.App.Update(person);
                                }
                            }
                        }
                        // Before "maternal" or "paternal" is removed at 812, each grandparent is
                        // offered to all four parents; TryToRelateThesePeople decides which pairs
                        // match.
                        if (TheRealDeal && !String.IsNullOrEmpty(row.RelationType) && (key == TADSPersonMapEnum.Grandparent1 || key == TADSPersonMapEnum.Grandparent2 || key == TADSPersonMapEnum.Grandparent3 || key == TADSPersonMapEnum.Grandparent4))
                        {
                            string _gpRelationType = row.RelationType; // cached so we don't lose it if we call RelatePeople in this class
                          GeneralImports.RestIfNecessary();
                            // TadsPersonList holds every type, so each of these lookups finds a
                            // FindPerson even for a skipped parent. A skipped parent has no
                            // PersonID, which TryToRelateThesePeople checks.
                            var p1 = TadsPersonList.Where(x => x.Key == TADSPersonMapEnum.Parent1).Select(x => x.Value).FirstOrDefault();
                           if (p1 != null)
                            { 
                                TryToRelateThesePeople(TADSPersonMapEnum.Parent1, p1.RelationType, p1.PersonID, key, row.RelationType, row.PersonID);
                            }
                            var p2 = TadsPersonList.Where(x => x.Key == TADSPersonMapEnum.Parent2).Select(x => x.Value).FirstOrDefault();
                            if (p2 != null)
                            {
                                TryToRelateThesePeople(TADSPersonMapEnum.Parent2, p2.RelationType, p2.PersonID, key, row.RelationType, row.PersonID);
                            }
                            var p3 = TadsPersonList.Where(x => x.Key == TADSPersonMapEnum.Parent3).Select(x => x.Value).FirstOrDefault();
                            if (p3 != null)
                            {
                                TryToRelateThesePeople(TADSPersonMapEnum.Parent3, p3.RelationType, p3.PersonID, key, row.RelationType, row.PersonID);
                            }
                            var p4 = TadsPersonList.Where(x => x.Key == TADSPersonMapEnum.Parent4).Select(x => x.Value).FirstOrDefault();
                            if (p4 != null)
                            {
                                TryToRelateThesePeople(TADSPersonMapEnum.Parent4, p4.RelationType, p4.PersonID, key, row.RelationType, row.PersonID);
                            }
                        }


                        // This must come after the grandparent-to-parent linking, which needs
                        // these words. For example, "Maternal Grandmother" becomes "Grandmother".
                        // Because row is the same object stored in TadsPersonList, later lookups
                        // see the stripped value.
                        row.RelationType = row.RelationType.Replace("Maternal", "").Replace("maternal", "").Replace("Paternal", "").Replace("paternal", "").Trim();
                        // A grandparent left with no relation type after stripping is related to
                        // the student as "Grandparent".
                        if ((key == TADSPersonMapEnum.Grandparent1 || key == TADSPersonMapEnum.Grandparent2 || key == TADSPersonMapEnum.Grandparent3 || key == TADSPersonMapEnum.Grandparent4) && String.IsNullOrEmpty(row.RelationType))
                        {
                            row.RelationType = "Grandparent";
                        }

                        // _RelateToStudent sets both the guardian and the emergency-contact flags
                        // of the relation. The two full names are passed so RelatePeople can name
                        // the people in its logged actions.
                        GeneralImports.RelatePeople(row.PersonID, studentRow.PersonID, _RelateToStudent, _RelateToStudent, true, row.RelationType, _row, TheRealDeal, String.Format("{0} {1}", row.Firstname, row.Lastname), String.Format("{0} {1}", studentRow.Firstname, studentRow.Lastname));
                        GeneralImports.RestIfNecessary();
                        // Cleared only after RelatePeople, so a grandparent can still be related
                        // as a guardian but never has an address copied to the student below.
                        if (key == TADSPersonMapEnum.Grandparent1 || key == TADSPersonMapEnum.Grandparent2 || key == TADSPersonMapEnum.Grandparent3 || key == TADSPersonMapEnum.Grandparent4) IsGuardian = false;

                        // Ok, now, relate addresses
                        if (IsGuardian && row.PersonID != null && studentRow.PersonID != null)
                        {
                            // Only the guardian's default address is shared. A guardian with no
                            // default address adds nothing.
                            var composites = AddressJoin.App.SearchComposites(row.PersonID.Value);
                            if (composites != null)
                            {
                                var default_address = composites.Where(x => x.Default).FirstOrDefault();
                                if (default_address != null)
                                {
                                    bool _fixed = false;
                                    // Despite its name, this list holds the student's address
                                    // joins, which are checked for the guardian's default address.
                                    var ajGuardian = AddressJoin.App.GetByParentID(studentRow.PersonID.Value);
                                    if (ajGuardian != null)
                                    {
                                        // We could do this in one query, but then it wouldn't be very informative:
                                        var already_related_address = ajGuardian.Where(x => x.AddressID == default_address.AddressID).FirstOrDefault();

                                        // If the student already has that address, a resolved
                                        // action is logged and nothing is written.
                                        if (already_related_address != null)
                                        {
                                            var lia = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                            lia.ActionTaken = String.Format("Guardian address already tied to student {0} {1}.", studentRow.Firstname, studentRow.Lastname);
                                            lia.Resolved = true;
                                            ImportLogLineItemAction.App.Update(lia);
                                            _fixed = true;
                                        }
                                    }

                                    if (!_fixed)
                                    {
                                        // Logged as unresolved in both preview and commit, so a
                                        // preview shows the address change to be made.
                                        var lia_d = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                        lia_d.ActionTaken = String.Format("Attach Guardian address to student {0} {1}.", studentRow.Firstname, studentRow.Lastname);
                                        lia_d.Resolved = false;
                                        ImportLogLineItemAction.App.Update(lia_d);
                                        if (TheRealDeal)
                                        {
                                            bool _Reciprocate = true;
                                            // The new join may receive mail unless the student's
                                            // ReceiveMail was given and does not scrub to "true".
                                            // An empty student value leaves mailing on.
                                            if (!String.IsNullOrEmpty(studentRow.ReceiveMail)) _Reciprocate = GeneralImports.ScrubValue(studentRow.ReceiveMail) == "true";
                                            // Links the same address record to the student instead
                                            // of copying it, keeping the guardian's address type.
                                            var aj = AddressJoin.App.NewWithAddressID(default_address.AddressID);
                                            aj.ParentID = studentRow.PersonID.Value; // i.e., the student id
                                            aj.ParentSystemClassID = new Person().GetSystemClassId();
                                            aj.AddressTypeID = default_address.AddressTypeID;
                                            aj.Default = key == TADSPersonMapEnum.Parent1; // First parent gets it as the default address.
                                            aj.ReceiveMail = _Reciprocate; // Mailing address is going to mail it to them.
                                            aj.SendOfficialDocs = _Reciprocate;
                                            AddressJoin.App.Update(aj);
                                            GeneralImports.RestIfNecessary();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // POST relate actions. For example, spouses can only exist after both people exist, so we need to handle those here:
                    if (AutoRelateSpouses == true)
                    {
                        // Both parents of the first household must have been reconciled; a
                        // household with one listed guardian gets no spouse link.
                        if (TadsPersonByType.ContainsKey(TADSPersonMapEnum.Parent1) && TadsPersonByType.ContainsKey(TADSPersonMapEnum.Parent2))
                        {
                            var _p1 = TadsPersonByType[TADSPersonMapEnum.Parent1];
                            var _p2 = TadsPersonByType[TADSPersonMapEnum.Parent2];
                            string _p1rel = _p1.RelationType.ToLower();
                            string _p2rel = _p2.RelationType.ToLower();
                            if (_p1.PersonID != null && _p2.PersonID != null)
                            {
                                // A spouse join is created only if none is found for this pair, so
                                // rerunning a committed import does not duplicate the link.
                                var _pj = PersonJoin.App.Get(_p1.PersonID.Value, _p2.PersonID.Value);
                                if (_pj == null)
                                {
                                    _pj = PersonJoin.App.NewWithPersonID(_p1.PersonID.Value);
                                    // The relative type is looked up by the title "Spouse".
                                    _pj.RelativeTypeID = RelativeType.App.GetByAnyTitle("Spouse").RelativeTypeID;
                                    _pj.OtherPersonID = _p2.PersonID.Value;
                                    _pj.IsGuardian = false;
                                    _pj.IsEmergency = false;

                                    // Preview only logs the intended link, with a slightly
                                    // different wording; commit saves the join and then logs it.
                                    if (TheRealDeal)
                                    {
                                        PersonJoin.App.Update(_pj);

                                        var lia_m = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                        lia_m.ActionTaken = String.Format("Automatically related these two individuals as spouses because the auto relate spouses box was checked: {0} {1} and {2} {3}", _p1.Firstname, _p1.Lastname, _p2.Firstname, _p2.Lastname);
                                        lia_m.Resolved = false;
                                        ImportLogLineItemAction.App.Update(lia_m);
                                    }
                                    else
                                    {
                                        var lia_m = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                        lia_m.ActionTaken = String.Format("Relate these two individuals as spouses because the auto relate spouses box was checked: {0} {1} and {2} {3}", _p1.Firstname, _p1.Lastname, _p2.Firstname, _p2.Lastname);
                                        lia_m.Resolved = false;
                                        ImportLogLineItemAction.App.Update(lia_m);
                                    }
                                }
                            }
                        }
                        // And now for the spouses of the second household:
                        if (TadsPersonByType.ContainsKey(TADSPersonMapEnum.Parent3) && TadsPersonByType.ContainsKey(TADSPersonMapEnum.Parent4))
                        {
                            // The same steps as for the first household, reusing the _p1 and _p2
                            // names for Parent3 and Parent4.
                            var _p1 = TadsPersonByType[TADSPersonMapEnum.Parent3];
                            var _p2 = TadsPersonByType[TADSPersonMapEnum.Parent4];
                            string _p1rel = _p1.RelationType.ToLower();
                            string _p2rel = _p2.RelationType.ToLower();
                            if (_p1.PersonID != null && _p2.PersonID != null)
                            {
                                var _pj = PersonJoin.App.Get(_p1.PersonID.Value, _p2.PersonID.Value);
                                if (_pj == null)
                                {
                                    _pj = PersonJoin.App.NewWithPersonID(_p1.PersonID.Value);
                                    _pj.RelativeTypeID = RelativeType.App.GetByAnyTitle("Spouse").RelativeTypeID;
                                    _pj.OtherPersonID = _p2.PersonID.Value;
                                    _pj.IsGuardian = false;
                                    _pj.IsEmergency = false;

                                    if (TheRealDeal)
                                    {
                                        PersonJoin.App.Update(_pj);

                                        var lia_m = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                        lia_m.ActionTaken = String.Format("Automatically related these two individuals as spouses because the auto relate spouses box was checked: {0} {1} and {2} {3}", _p1.Firstname, _p1.Lastname, _p2.Firstname, _p2.Lastname);
                                        lia_m.Resolved = false;
                                        ImportLogLineItemAction.App.Update(lia_m);
                                    }
                                    else
                                    {
                                        var lia_m = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                                        lia_m.ActionTaken = String.Format("Relate these two individuals as spouses because the auto relate spouses box was checked: {0} {1} and {2} {3}", _p1.Firstname, _p1.Lastname, _p2.Firstname, _p2.Lastname);
                                        lia_m.Resolved = false;
                                        ImportLogLineItemAction.App.Update(lia_m);
                                    }
                                }
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    // Any failure in the row is recorded as an unresolved exception action on that
                    // row, and the loop goes on with the next line item.
                    var lia = ImportLogLineItemAction.App.NewWithImportLogLineItemID(_row.ImportLogLineItemID);
                    lia.ActionTaken = String.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", e.Message);
                    lia.Resolved = false;
                    lia.Exception = true;
                    ImportLogLineItemAction.App.Update(lia);
                }
            }
            // Always the Success value set at the start; row-level problems live only in the
            // logged actions.
            return result;
        }

        /// <summary>
        /// Only commit runs call this, from the grandparent step in DoImport. It links a
        /// grandparent to the parent whose side of the family the grandparent's relation names,
        /// writing the join straight away.
        /// </summary>
        private static void TryToRelateThesePeople(TADSPersonMapEnum ParentType, string ParentRelationToStudent, Guid? ParentPersonID, TADSPersonMapEnum GrandparentType, string GrandparentRelationToStudent, Guid? GrandparentPersonID)
        {
            // Relates a maternal or paternal grandparent to the matching parent.
            if (!String.IsNullOrEmpty(ParentRelationToStudent) && !String.IsNullOrEmpty(GrandparentRelationToStudent) && ParentPersonID.HasValue && GrandparentPersonID.HasValue)
            {
                // Lowercased so that "Mother" and "Maternal Grandmother" compare the same as their
                // lowercase forms.
                ParentRelationToStudent = ParentRelationToStudent.ToLower();
                GrandparentRelationToStudent = GrandparentRelationToStudent.ToLower();
                // The parent's relation must be exactly "father" or "mother". A value such as
                // "StepMother" (after the hyphen is removed in DoImport) gives "stepmother" and
                // links nothing.
                if ((ParentRelationToStudent == "father" || ParentRelationToStudent == "mother") && (GrandparentRelationToStudent.Contains("maternal") || GrandparentRelationToStudent.Contains("paternal")))
                {
                    // Side check. For example, parent "Mother" with grandparent "Maternal
                    // Grandfather" goes on, but parent "Father" with "Maternal Grandmother"
                    // returns here.
                    if (ParentRelationToStudent == "father" && GrandparentRelationToStudent.Contains("maternal")) return;
                    if (ParentRelationToStudent == "mother" && GrandparentRelationToStudent.Contains("paternal")) return;
                    // Only continue if relationship doesn't exist
                    var rels = PersonJoin.App.GetListBothSides(ParentPersonID.Value);
                    // Any existing join between the two, in either direction and of any type,
                    // stops a new one from being added.
                    bool _DoNotDuplicate = rels != null && rels.Count > 0 && rels.Where(x => x.PersonID == GrandparentPersonID.Value || x.OtherPersonID == GrandparentPersonID.Value).Count() > 0;
                    if (_DoNotDuplicate) return;

                    var parent = RelativeType.App.Get("Parent");
                    // The join is made from the grandparent's side with type "Parent", saying the
                    // grandparent is the parent of the student's parent.
                    var subj = PersonJoin.App.NewWithPersonID(GrandparentPersonID.Value);
                    subj.RelativeTypeID = parent.RelativeTypeID;
                    subj.OtherPersonID = ParentPersonID.Value;
                    subj.IsGuardian = false;
                    subj.IsEmergency = false;
                    PersonJoin.App.Update(subj);
                }
            }
        }

        /// <summary>
        /// Called per cell. When Key is one of the star pseudo-columns, it returns a one-entry
        /// dictionary whose key is the mapped prefix plus OriginalColumnName. For any other key it
        /// returns an empty dictionary. For example, ("* Health Info Meta Data", null, "Allergies")
        /// gives {"HealthInfoMetaData_Allergies": ""}.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary ret = new ParameterDictionary();
            // A null cell becomes an empty string, so the returned entry always has a string
            // value.
            Value = Value ?? ""; // try to avoid errors

            if (TransformColumnMap.Keys.Contains(Key)) // this won't exist for normal columns
            {
                string _newKey = String.Format("{0}{1}", TransformColumnMap[Key], OriginalColumnName);
                ret[_newKey] = Value;
            }

            return ret;
        }
        /// <summary>
        /// Star pseudo-columns come first, then each map's column names in map order, with
        /// duplicates dropped. Shared columns such as "ExternalDbName", "Household1AddressCity" or
        /// "RemoveAllOtherAddresses" appear once.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {
            List<string> ret = new List<string>() { TADSReconcile.StudentMetaData, TADSReconcile.StudentPersonMetaData, TADSReconcile.EnrollmentMetaData, TADSReconcile.HealthInfoMetaData, TADSReconcile.Parent1MetaData, TADSReconcile.Parent2MetaData, TADSReconcile.Parent3MetaData, TADSReconcile.Parent4MetaData, TADSReconcile.Grandparent1MetaData, TADSReconcile.Grandparent2MetaData, TADSReconcile.Grandparent3MetaData, TADSReconcile.Grandparent4MetaData };
            foreach (TADSPersonMapEnum key in TADSPersonsFieldMap.Keys)
            {
                var pm = TADSPersonsFieldMap[key];
                foreach (string k in pm.Keys)
                    if (!ret.Contains(k))ret.Add(k);
            }
            return ret;
        }
        /// <summary>
        /// Builds the header line of a blank template: every mapped column except the star
        /// pseudo-columns, plus one sample metadata column per prefix, with "YourKey" as the part
        /// users replace.
        /// </summary>
        public static string GetStarterFileCSV()
        {
            var csvheaders = GetAllMappedColumns();
            var nonstars = csvheaders.Where(x => !x.StartsWith("*")).ToList();
            // These sample prefixes match what DoImport scans for, for example
            // "Household2Guardian1MetaData_" for Parent3 and "StudentMetaData_" for student-only
            // metadata.
            nonstars.AddRange(new List<string> { "StudentMetaData_YourKey", "EnrollmentMetaData_YourKey", "StudentPersonMetaData_YourKey", "HealthInfoMetaData_YourKey", "Household1Guardian1MetaData_YourKey", "Household1Guardian2MetaData_YourKey", "Household2Guardian1MetaData_YourKey", "Household2Guardian2MetaData_YourKey", "Grandparent1MetaData_YourKey", "Grandparent2MetaData_YourKey", "Grandparent3MetaData_YourKey", "Grandparent4MetaData_YourKey" });
            var ret = CSV.MakeLine(nonstars.ToArray());
            return ret;
        }
        /// <summary>
        /// The same header list as GetStarterFileCSV, returned as the bytes of a one-row workbook
        /// named "TADS_Reconcile.xlsx".
        /// </summary>
        public static byte[] GetStarterFileExcel()
        {
            var csvheaders = GetAllMappedColumns();
            var nonstars = csvheaders.Where(x => !x.StartsWith("*")).ToList();
            nonstars.AddRange(new List<string> { "StudentMetaData_YourKey", "EnrollmentMetaData_YourKey", "StudentPersonMetaData_YourKey", "HealthInfoMetaData_YourKey", "Household1Guardian1MetaData_YourKey", "Household1Guardian2MetaData_YourKey", "Household2Guardian1MetaData_YourKey", "Household2Guardian2MetaData_YourKey", "Grandparent1MetaData_YourKey", "Grandparent2MetaData_YourKey", "Grandparent3MetaData_YourKey", "Grandparent4MetaData_YourKey" });
            return SimpleExcelCreator.CreateWithHeaders("TADS_Reconcile.xlsx", nonstars.ToArray());
        }
    }
}

/*
 * Imports people from an uploaded spreadsheet. Each row describes a primary person and,
 * optionally, a second person; the import reconciles them with existing records, along with
 * student, enrollment, relationship, alumnus, teacher and donor-profile data. The file is first
 * stored as import-log line items. The entry points then preview the import (DoImport with
 * TheRealDeal false), commit it (TheRealDeal true) or cancel it by deleting the log. The chosen
 * term travels from preview to commit as a "TermID" meta-data value on the import log.
 * PersonsFieldMap and TransformColumnMap define the accepted column names, Transform produces
 * those columns from user mappings, and the starter-file methods emit them as a header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Holds no per-import state of its own; every call works from the import log ID or file it is
    /// given plus the read-only lookup tables below.
    /// </summary>
    public static class PersonReconcile
    {
        public const string OutsideSystemName = "BASIC";
        /// <summary>
        /// Names starting with "*" are transform choices rather than real columns; the starter-file
        /// methods detect transforms by that prefix, so any new transform name must keep it.
        /// </summary>
        public const string SplitLastCommaFirst = "* Split Last, First";
        public const string SplitFirstSpaceLast = "* Split First Last";
        public const string SplitFirstAndFirst2Last = "* Split First and First2 Last";
        /// <summary>
        /// The meta-data transform names are keys of TransformColumnMap. Transform renames a column
        /// mapped to one of them with a prefix, and DoImport later sorts that prefixed column into
        /// the matching meta-data dictionary.
        /// </summary>
        public const string Person1MetaData = "* Person 1 Meta Data";
        public const string Person2MetaData = "* Person 2 Meta Data";
        public const string StudentMetaData = "* Student Meta Data";
        public const string EnrollmentMetaData = "* Enrollment Meta Data";
        public const string DonorProfileMetaData = "* Donor Profile Meta Data";
        public const string HealthInfoMetaData = "* Health Info Meta Data";
        public const string RelationshipMetaData = "* Relation Meta Data";
        public const string AlumnusMetaData = "* Alumnus Meta Data";

        /// <summary>
        /// Prefixes that Transform writes: mapping a column "Allergies" to Person1MetaData yields
        /// "MetaData_Allergies". DoImport compares these prefixes case-insensitively and strips
        /// them off, keeping only the original column name as the meta-data key.
        /// </summary>
        public static readonly Dictionary<string, string> TransformColumnMap = new Dictionary<string, string>()
        {
            {Person1MetaData, "MetaData_" },
            {Person2MetaData, "Person2MetaData_" },
            {EnrollmentMetaData, "EnrollmentMetaData_" },
            {StudentMetaData, "StudentMetaData_" },
            {DonorProfileMetaData, "DonorProfileMetaData_" },
            {HealthInfoMetaData, "HealthInfoMetaData_" },
            {RelationshipMetaData, "RelationshipMetaData_" },
            {AlumnusMetaData, "AlumnusMetaData_" }

        };


        /// <summary>
        /// For each person slot, maps spreadsheet column names (left, looked up case-insensitively
        /// by DoImport) to FindPerson property names (right, assigned through SetValue). The
        /// OtherPerson map reads its own Person2_ columns for personal fields but shares unprefixed
        /// household columns such as AddressLine1, City, HomePhone and ExternalDbName with Person,
        /// so both people get the same address and home phone. Every PersonMapEnum value needs an
        /// entry, because DoImport indexes this dictionary once per enum value.
        /// </summary>
        public static readonly Dictionary<PersonMapEnum, ParameterMap> PersonsFieldMap = new Dictionary<PersonMapEnum, ParameterMap>
        {
            {
                PersonMapEnum.Person, new ParameterMap
                {
                    { "ExternalDbID", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "ExternalDbID2", "ExternalDbID2" },
                    { "ExternalDbName2", "ExternalDbName2" },
                    { "ExternalDbID3", "ExternalDbID3" },
                    { "ExternalDbName3", "ExternalDbName3" },
                    { "FirstName", "Firstname" },
                    { "LastName", "Lastname" },
                    { "MiddleName", "MiddleName" },
                    { "Nickname", "Nickname" },
                    { "NamePrefix", "NamePrefix" },
                    { "NameSuffix", "NameSuffix" },
                    { "Gender", "Gender" },
                    { "Ethnicity", "Ethnicity" },
                    { "MaritalStatus", "MaritalStatus" },
                    { "BirthDate", "DateOfBirth"},
                    { "CreateStudent", "CreateStudent" },
                    { "CellPhone", "CellPhoneNumber" },
                    { "WorkPhone", "WorkPhoneNumber" },
                    { "WorkPhoneExtension", "WorkPhoneExtension" },
                    { "HomePhone", "HomePhoneNumber" },
                    { "PhoneOther", "PhoneOther" },
                    { "PhoneOtherType", "PhoneOtherType" },
                    {"EmailAddress", "EmailAddress1" },
                    { "EmailAddressType", "EmailAddress1Type" },
                    { "TagsList", "TagsList" },
                    { "Person2RelationshipName", "RelationType" },
                    { "AddressID", "HouseholdId" },
                    { "AddressLine1", "Address1" },
                    { "AddressLine2", "Address2" },
                    { "City", "City" },
                    { "State", "Region" },
                    { "Country", "Country" },
                    { "PostalCode", "PostalCode" },
                    { "StudentType", "StudentType" },
                    { "StudentIdentificationNumber", "StudentIdentificationNumber" },
                    { "GovernmentIdentificationNumber", "GovernmentIdentificationNumber" },
                    { "EnrollmentStatusName", "EnrollmentStatusName" },
                    { "EnrollmentDate", "EnrollmentDate" },
                    { "GradeAbbreviation", "GradeAbbreviation" },
                    { "GradeName", "ProgramTitle" },
                    { "ClassOf", "ClassOf" },
                    { "MatriculationStatus", "MatriculationStatus" },
                    { "AdmittedProgramAbbreviation", "AdmittedProgramAbbreviation" },
                    { "AdmittedTerm", "AdmittedTerm" },
                    { "AdmittedDate", "AdmittedDate" },
                    { "SchoolDistrict", "SchoolDistrict" },
                    { "GraduatedDate", "GraduatedDate" },
                    { "WithdrawnDate", "WithdrawnDate" },
                    { "WithdrawnReason", "WithdrawnReason" },
                    { "AdmissionTranscriptNotes", "AdmissionTranscriptNotes" },
                    { "TeacherRole", "TeacherRole" },
                    { "AlumnusClassOf", "AlumnusClassOf" },
                    { "AlumnusType", "AlumnusType" },
                    { "DonorProfileExternalID", "DonorProfileExternalID" },
                    { "CreateDonorProfile" , "CreateDonorProfile" },
                    { "DonorProfileGivingName", "DonorProfileGivingName" },
                    { "DonorProfileTagsList", "DonorProfileTagsList" },
                    { "DonorProfileNotes", "DonorProfileNotes" },
                    { "Company", "Company" },
                    { "Title", "Title" },
                    { "Active", "Active" },
                    { "Deceased", "Deceased" },
                    { "ReceiveMail", "ReceiveMail" },
                    { "DoNotSolicit", "DoNotSolicit" },
                    { "RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "RemoveAllOtherPhoneNumbers", "RemoveAllOtherPhoneNumbers" },
                    { "RemoveAllOtherEmailAddresses", "RemoveAllOtherEmailAddresses" },
                    { "CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    { "WorkPhoneDoNotPublish", "WorkPhoneNumberDoNotPublish" },
                    { "HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" },
                    { "AddressDoNotPublish", "AddressDoNotPublish" },
                    { "DonorProfileGreeting", "DonorProfileGreeting" },
                    { "SalutationFirstnameOverride", "SalutationFirstnameOverride" },
                    { "SalutationLastnameOverride", "SalutationLastnameOverride" },
                    { "FamilySalutationOverride", "FamilySalutationOverride" },
                    { "GreetingOverride", "GreetingOverride" },
                    { "EmailAddressDoNotPublish", "EmailAddress1DoNotPublish" },
                    { "EmailAddressDoNotEmail", "EmailAddress1DoNotEmail" },
                    { "EmailAddress2", "EmailAddress2" },
                    { "EmailAddress2Type", "EmailAddress2Type" },
                    { "EmailAddress2DoNotPublish", "EmailAddress2DoNotPublish" },
                    { "EmailAddress2DoNotEmail", "EmailAddress2DoNotEmail" },
                    { "HealthInsuranceCompany", "HealthInsuranceCompany" },
                    { "HealthInsurancePolicyNumber", "HealthInsurancePolicyNumber" },
                    { "HealthInsurancePolicyExpiration", "HealthInsurancePolicyExpiration" },
                    { "BloodType", "BloodType" },
                    { "Created", "Created" },
                    { "CreatedBy", "CreatedBy" },
                    { "Modified", "Modified" },
                    { "ModifiedBy", "ModifiedBy" }
                }
            },
            {
                PersonMapEnum.OtherPerson, new ParameterMap
                {
                    { "Person2_ExternalDbID", "ExternalDbID" },
                    { "ExternalDbName", "ExternalDbName" },
                    { "Person2_ExternalDbID2", "ExternalDbID2" },
                    { "ExternalDbName2", "ExternalDbName2" },
                    { "Person2_ExternalDbID3", "ExternalDbID3" },
                    { "ExternalDbName3", "ExternalDbName3" },
                    { "Person2_FirstName", "Firstname" },
                    { "Person2_MiddleName", "MiddleName" },
                    { "Person2_LastName", "Lastname" },
                    { "Person2_NamePrefix", "NamePrefix" },
                    { "Person2_NameSuffix", "NameSuffix" },
                    { "Person2_NickName", "Nickname" },
                    { "Person2_Gender", "Gender" },
                    { "Person2_Deceased", "Deceased" },
                    { "Person2_BirthDate", "DateOfBirth" },
                    { "Person2_Ethnicity", "Ethnicity" },
                    { "Person2_MaritalStatus", "MaritalStatus" },
                    { "Person2_EmailAddress", "EmailAddress1" },
                    { "Person2_EmailAddressType", "EmailAddress1Type" },
                    { "Person2_CellPhone", "CellPhoneNumber" },
                    { "Person2_WorkPhone", "WorkPhoneNumber" },
                    { "Person2_WorkPhoneExtension", "WorkPhoneExtension" },
                    { "Person2_TagsList", "TagsList" },
                    { "HomePhoneDoNotPublish", "HomePhoneNumberDoNotPublish" },
                    { "AddressDoNotPublish", "AddressDoNotPublish" },
                    { "HomePhone", "HomePhoneNumber" },
                    { "AddressLine1", "Address1" },
                    { "AddressLine2", "Address2" },
                    { "City", "City" },
                    { "State", "Region" },
                    { "Country", "Country" },
                    { "PostalCode", "PostalCode" },
                    { "Person2_Company", "Company" },
                    { "Person2_Title", "Title" },
                    { "Person2_Active", "Active" },
                    { "Person2_ReceiveMail", "ReceiveMail" },
                    { "Person2_IsGuardian", "IsGuardian" },
                    { "Person2_IsEmergency", "EmergencyContact" },
                    { "Person2_DoNotSolicit", "DoNotSolicit" },
                    { "Person2_EmailAddressDoNotPublish", "EmailAddress1DoNotPublish" },
                    { "Person2_EmailAddressDoNotEmail", "EmailAddress1DoNotEmail" },
                    { "Person2_EmailAddress2", "EmailAddress2" },
                    { "Person2_EmailAddress2Type", "EmailAddress2Type" },
                    { "Person2_EmailAddress2DoNotPublish", "EmailAddress2DoNotPublish" },
                    { "Person2_EmailAddress2DoNotEmail", "EmailAddress2DoNotEmail" },
                    { "Person2_RemoveAllOtherAddresses", "RemoveAllOtherAddresses" },
                    { "Person2_RemoveAllOtherPhoneNumbers", "Person2_RemoveAllOtherPhoneNumbers" },
                    { "Person2_RemoveAllOtherEmailAddresses", "Person2_RemoveAllOtherEmailAddresses" },
                    { "Person2_CellPhoneDoNotPublish", "CellPhoneNumberDoNotPublish" },
                    { "Person2_WorkPhoneDoNotPublish", "WorkPhoneNumberDoNotPublish" },
                    { "Person2_CanPickup", "CanPickup" },
                    { "Created", "Created" },
                    { "CreatedBy", "CreatedBy" },
                    { "Modified", "Modified" },
                    { "ModifiedBy", "ModifiedBy" }
                }
            }
        };

        /// <summary>
        /// One-step import: stores the file under the caller-supplied ImportLogID and, if that
        /// succeeds, commits straight away without a preview pass. Enroll and TermID are forwarded
        /// so the commit branch of UploadFile can record the term.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(System.Web.HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID)
        {
            // If storing fails, its result is returned as is and nothing is imported.
            ValidationResultCollection vrc = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.PersonReconcile, ImportLogID);
            if (!vrc.WasSuccessful) return vrc;
            return UploadFile(ImportFile, ImportLogID, true, Enroll, TermID);
        }

        /// <summary>
        /// Three-way entry point keyed on Confirmed: false cancels, true commits an existing import
        /// log, and null uploads a new file and previews it. Preview and commit both run DoImport
        /// and differ only in the TheRealDeal flag.
        /// </summary>
        public static ValidationResultCollection UploadFile(System.Web.HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed, bool? Enroll, Guid? TermID)
        {
            // Cancel: deleting the import log discards the preview; with no ID there is nothing to
            // delete, so success is returned.
            if (Confirmed == false)
            {
                if (ImportLogID.HasValue)
                {
                    return ImportLog.App.Delete(ImportLogID.Value);
                }
                return ValidationResultCollection.Success;
                
            } else if (Confirmed == true)
            {
                // Commit: ImportLogID must have a value because .Value is read unconditionally.
                // The term is added only when the log has no meta-data values at all, so a TermID
                // saved during preview takes precedence. When Enroll is true and nothing is stored
                // yet, TermID must be set, since TermID.Value is read.
                if (Enroll == true)
                {
                    var cmd = MetaDataValue.App.GetByParentID(ImportLogID.Value);
                    if (cmd == null || cmd.Count == 0)
                    {
                        MetaDataValue.App.QuickAddTextValue(ImportLogID.Value, new ImportLog().GetSystemClassId(), "TermID", TermID.Value.ToString());
                    }
                }
                // DoImport reads the term back from the log's "TermID" meta-data, not from the
                // TermID argument.
                return DoImport(ImportLogID.Value, true);
            }
            else
            {
                // Preview: stores the file as a new import log (no ID supplied); the generated ID
                // is read back from vrc.Data.
                var vrc = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.PersonReconcile);
                if (vrc.WasSuccessful)
                {
                    // This check runs after the file has already been stored, so throwing here
                    // leaves the new import log in place.
                    if (Enroll == true && !TermID.HasValue) throw new Exception("Please indicate the Term to Enroll these students into!");
                    ParameterDictionary pd = vrc.Data as ParameterDictionary;
                    // vrc.Data is expected to be a ParameterDictionary that holds "ImportLogID";
                    // the .Value reads below require it to be present.
                    Guid? ImportLogIDNullable = pd.GetValueOr<Guid?>("ImportLogID", null);
                    ParameterDictionary mdToPassAlong = new ParameterDictionary();
                    // Only an enrolling preview stores a TermID, and the presence of that value is
                    // what switches enrollment on inside DoImport.
                    if (Enroll == true && TermID.HasValue) mdToPassAlong["TermID"] = TermID.Value.ToString();
                    vrc += MetaDataValue.App.ReplaceForParentForSystemParents(ImportLogIDNullable.Value, new ImportLog().GetSystemClassId(), mdToPassAlong);
                    // Dry run: the preview's outcome is recorded as actions on each line item, and
                    // vrc combines the upload, meta-data and import results.
                    vrc += DoImport(ImportLogIDNullable.Value, false);
                }
                return vrc;
            }

            
        }

        /// <summary>
        /// Commits an import log that was previewed earlier. Enroll and TermID are null because any
        /// term was already stored on the log during preview.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true, null, null);
        }

        /// <summary>
        /// Processes every line item of the import log in row order. For each row it builds one
        /// FindPerson per PersonMapEnum value from the row's columns and reconciles those people,
        /// plus a student for the primary person. It then handles the relationship, alumnus,
        /// teacher and donor-profile steps, each of which records ImportLogLineItemActions
        /// describing what was or would be done. In this method, TheRealDeal false skips every
        /// create shown here and keeps only the action records; the reconcile helpers also receive
        /// the flag. A failure inside a row is logged on that row, and processing continues with
        /// the next one.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            // Only results from donor-profile tags, meta-data and notes are added here; other
            // per-row problems go into line-item actions instead.
            ValidationResultCollection toReturn = ValidationResultCollection.Success;
            var importLog = ImportLog.App.Get(ImportLogID);
            var lineItems = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID);
            // Sorting by RowNumber keeps both processing and progress reporting in spreadsheet
            // order.
            lineItems.PagedData = lineItems.PagedData.OrderBy(x => x.RowNumber).ToList();
            var termIDMetaData = MetaDataValue.App.GetSingle(ImportLogID, "TermID");

            // A stored TermID switches enrollment on for the whole import. new Guid throws a
            // FormatException if the stored value is not a GUID, and this happens before the row
            // loop, outside the per-row catch.
            Guid? termID = termIDMetaData == null ? (Guid?)null : new Guid(termIDMetaData.Value);
            bool enroll = termID.HasValue;
            int count = 0;
            DateTime startedAt = DateTime.Now;

            var jSerializer = new FrameworkJavascriptSerializer();
            foreach (var lineItem in lineItems)
            {
                // Progress is reported before count is incremented, so the first call reports 0 of
                // N done.
                ImportHelper.PutProgress(startedAt, lineItems.Count, count);
                count++;
                try
                {
                    // Removes actions left by an earlier pass, such as the preview, so a commit
                    // run leaves only its own actions on the row.
                    foreach (var err in ImportLogLineItemAction.App.GetByImportLogLineItemID(lineItem.ImportLogLineItemID)) ImportLogLineItemAction.App.Delete(err.ImportLogLineItemActionID);


                    // RowData holds the row serialized as JSON. Lower-casing the keys lets the
                    // lookups below ignore column-name case, while rowData keeps the original
                    // spelling needed for meta-data keys.
                    var rowData = jSerializer.Deserialize<ParameterDictionary>(lineItem.RowData);
                    var lowerCase = ParameterDictionary.ToLowerCase(rowData);

                    // cache ends up holding only the people that were actually reconciled; mapped
                    // holds every slot built from the row, empty ones included.
                    var cache = new Dictionary<PersonMapEnum, Person.App.FindPerson>();
                    var mapped = new Dictionary<PersonMapEnum, Person.App.FindPerson>();
                    // Enum.GetValues yields values in ascending order, so Person is built and
                    // reconciled before OtherPerson.
                    foreach (PersonMapEnum key in Enum.GetValues(typeof(PersonMapEnum)))
                    {
                        var temp = new Person.App.FindPerson();
                        ParameterMap pm = PersonsFieldMap[key];

                        foreach (string k in pm.Keys)
                        {
                            string normalizedKey = k.ToLower();
                            // A missing column gives null, which Convert.ToString turns into an
                            // empty string, so every mapped property is assigned, blank ones as
                            // "".
                            object val = lowerCase.GetValueOr<object>(normalizedKey, null);
                            string val2 = Convert.ToString(val);
                            // Only the exact text "Not Entered" is cleared; the comparison is
                            // case-sensitive.
                            if (val2 == "Not Entered") val2 = ""; //reset empty value
                            string valueMapped = pm[k];
                            temp.SetValue(valueMapped, val2);
                        }
                        // Meta-data columns are grouped by prefix. The prefixes are the
                        // lower-cased TransformColumnMap values, because the keys they are
                        // compared with are lower-case.
                        Dictionary<string, string> personMD = new Dictionary<string, string>();
                        const string metaDataKeyPerson = "metadata_";
                        Dictionary<string, string> studentMD = new Dictionary<string, string>();
                        const string metaDataKeyStudent = "studentmetadata_";
                        Dictionary<string, string> enrollmentMD = new Dictionary<string, string>();
                        const string metaDataKeyEnrollment = "enrollmentmetadata_";
                        Dictionary<string, string> donorProfileMD = new Dictionary<string, string>();
                        const string metaDataKeyDonorProfile = "donorprofilemetadata_";
                        Dictionary<string, string> healthInfoMD = new Dictionary<string, string>();
                        const string metaDataKeyHealthInfo = "healthinfometadata_";
                        const string metaDataKeyPerson2 = "person2metadata_";
                        Dictionary<string, string> relationshipMD = new Dictionary<string, string>();
                        const string metaDataKeyRelationship = "relationshipmetadata_";
                        Dictionary<string, string> alumnusMD = new Dictionary<string, string>();
                        const string metaDataKeyAlumnus = "alumnusmetadata_";
                        // Each column is tested against the prefixes in turn. Only Person collects
                        // student, enrollment, donor-profile, health-info, relationship and
                        // alumnus meta-data, and only OtherPerson collects person2 meta-data. No
                        // prefix is the start of another, so a column lands in at most one
                        // dictionary.
                        foreach (var key2 in lowerCase.Keys)
                        {
                            if (key2.ToLower().StartsWith(metaDataKeyPerson) && key == PersonMapEnum.Person)
                            {
                                // The suffix is cut from the column's original spelling, found
                                // again in rowData: "MetaData_Allergies" becomes the key
                                // "Allergies" once the 9-character "metadata_" is removed. Blank
                                // keys or values are skipped, and a repeated key overwrites the
                                // earlier value.
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyPerson.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    personMD[key3] = val2;
                                }
                            }
                            else if (key2.ToLower().StartsWith(metaDataKeyStudent) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyStudent.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    studentMD[key3] = val2;
                                }
                            }
                            else if (key2.ToLower().StartsWith(metaDataKeyEnrollment) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyEnrollment.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    enrollmentMD[key3] = val2;
                                }
                            }
                            else if (key2.ToLower().StartsWith(metaDataKeyPerson2) && key == PersonMapEnum.OtherPerson)
                            {
                                // Person2 meta-data goes into personMD because this temp is the
                                // OtherPerson record, whose MetaData property carries it.
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyPerson2.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    personMD[key3] = val2;
                                }
                            } else if (key2.ToLower().StartsWith(metaDataKeyDonorProfile) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyDonorProfile.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    donorProfileMD[key3] = val2;
                                }
                            } else if (key2.ToLower().StartsWith(metaDataKeyHealthInfo) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyHealthInfo.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    healthInfoMD[key3] = val2;
                                }
                            }
                            else if (key2.ToLower().StartsWith(metaDataKeyRelationship) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyRelationship.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    relationshipMD[key3] = val2;
                                }
                            } else if (key2.ToLower().StartsWith(metaDataKeyAlumnus) && key == PersonMapEnum.Person)
                            {
                                string key3 = rowData.Keys.Where(x => x.ToLower() == key2.ToLower()).FirstOrDefault().Substring(metaDataKeyAlumnus.Length);
                                string val2 = Convert.ToString(lowerCase[key2]);
                                if (!string.IsNullOrEmpty(key3) && !string.IsNullOrEmpty(val2))
                                {
                                    alumnusMD[key3] = val2;
                                }
                            }
                        }
                        // All seven dictionaries are assigned even when empty, so later code sees
                        // empty collections rather than null.
                        temp.MetaData = personMD;
                        temp.StudentMetaData = studentMD;
                        temp.EnrollmentMetaData = enrollmentMD;
                        temp.DonorProfileMetaData = donorProfileMD;
                        temp.HealthInfoMetaData = healthInfoMD;
                        temp.RelationMetaData = relationshipMD;
                        temp.AlumnusMetaData = alumnusMD;

                        mapped[key] = temp;
                    }

                    foreach (var key in mapped.Keys)
                    {
                        int k = (int)key;
                        var item = mapped[key];
                        // A slot with no first name, last name or ExternalDbID never enters cache,
                        // so a row without primary-person details ends after this loop.
                        if (string.IsNullOrEmpty(item.Firstname) && string.IsNullOrEmpty(item.Lastname) && string.IsNullOrEmpty(item.ExternalDbID)) continue; //nothing to do here
                        Guid? personID;
                        // ReconcilePerson receives the dry-run flag and returns the matched or
                        // created person's ID through personID, which may be null; the later
                        // teacher and donor steps check it before use.
                        GeneralImports.ReconcilePerson(item, lineItem, TheRealDeal, out personID, null);
                        item.PersonID = personID;
                        // cache holds the same object, so changes made to item after this line are
                        // visible later through p1 and p2.
                        cache[key] = item;
                        // When enrolling, a blank EnrollmentStatusName defaults to "Enrolled"; an
                        // explicit value such as "Withdrawn" is kept.
                        if (enroll && string.IsNullOrEmpty(item.EnrollmentStatusName)) item.EnrollmentStatusName = "Enrolled";
                        // Only a value whose ScrubValue result is exactly "true" counts; any other
                        // value, or a blank cell, means no.
                        bool createStudent = !string.IsNullOrEmpty(item.CreateStudent) && GeneralImports.ScrubValue(item.CreateStudent) == "true";
                        // k == 0 limits student records to the Person slot. A student is
                        // reconciled when CreateStudent is true or the status is "Enrolled",
                        // including the default set just above, so with a term set, a primary
                        // person with a blank status becomes a student. termID is passed along and
                        // is null when not enrolling.
                        if (k == 0 && (createStudent || item.EnrollmentStatusName == "Enrolled"))
                        {
                            Guid? studentID;
                            GeneralImports.ReconcileStudent(item, personID, termID, lineItem, TheRealDeal, out studentID);
                        }
                    }

                    var p1 = cache.ContainsKey(PersonMapEnum.Person) ? cache[PersonMapEnum.Person] : null;
                    var p2 = cache.ContainsKey(PersonMapEnum.OtherPerson) ? cache[PersonMapEnum.OtherPerson] : null;
                    // Skipping here also skips the alumnus, teacher and donor-profile steps for
                    // this row.
                    if (p1 == null)
                    {
                        continue; //the system will not relate people to each other if they don't exist as individuals
                    }
                    // A relationship needs both people plus a RelationType on the primary person,
                    // which is read from the Person2RelationshipName column.
                    if (p2 != null && !string.IsNullOrEmpty(p1.RelationType))
                    {
                        // Emergency contact and guardian default to false unless marked true.
                        // Pickup defaults to true unless marked false, so a blank CanPickup cell
                        // allows pickup.
                        bool emergencyContact = GeneralImports.ScrubValue(p2.EmergencyContact) == "true";
                        bool isGuardian = GeneralImports.ScrubValue(p2.IsGuardian) == "true";
                        bool canPickup = true;
                        if (GeneralImports.ScrubValue(p2.CanPickup) == "false") canPickup = false;
                        // The second person's ID is passed first. The "First Last" display names
                        // are used for action text, and the relationship meta-data comes from the
                        // primary person's RelationMetaData.
                        GeneralImports.RelatePeople(p2.PersonID, p1.PersonID, emergencyContact, isGuardian, canPickup,
                            p1.RelationType, lineItem, TheRealDeal, string.Format("{0} {1}", p2.Firstname, p2.Lastname), string.Format("{0} {1}", p1.Firstname, p1.Lastname), p1.RelationMetaData);
                    }
                    // Alumnus handling uses only primary-person fields, including GraduatedDate
                    // from the student columns.
                    if (!string.IsNullOrEmpty(p1.AlumnusClassOf))
                    {
                        GeneralImports.ReconcileAlumnus(p1.AlumnusClassOf, p1.Firstname, p1.Lastname, p1.AlumnusType, p1.PersonID, p1.GraduatedDate, lineItem, TheRealDeal, p1.AlumnusMetaData);
                    }
                    // An existing teacher record only produces a resolved note. Otherwise a record
                    // is created when TheRealDeal is true, and an unresolved action describing the
                    // creation is logged in both modes.
                    if (!string.IsNullOrEmpty(p1.TeacherRole))
                    {
                        if (p1.PersonID != null)
                        {
                            // Any teacher row for the person counts as existing, whatever its
                            // role.
                            var teachers = Teacher.App.GetByPersonID(p1.PersonID.Value);
                            if (teachers != null && teachers.Count > 0)
                            {
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("{0} {1} is already a teacher.", p1.Firstname, p1.Lastname);
                                lii.Resolved = true;
                                ImportLogLineItemAction.App.Update(lii);
                            } else
                            {
                                if (TheRealDeal)
                                {
                                    // The TeacherRole cell supplies the role name that GetOrCreate
                                    // looks up under "TEACHER".
                                    var role = ApplicationRoleType.App.GetOrCreate("TEACHER", p1.TeacherRole);
                                    var teacher = Teacher.App.New();
                                    teacher.ApplicationRoleTypeID = role.ApplicationRoleTypeID;
                                    teacher.PersonID = p1.PersonID.Value;
                                    teacher.Active = true;
                                    // When this returns true, continue skips the rest of the row,
                                    // the donor profile included, and moves on to the next line
                                    // item.
                                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(Teacher.App.Update(teacher), lineItem, "creating teacher record")) continue; //stop here and move on to the next person
                                }
                                // Logged after a successful create as well as in preview, so the
                                // row's actions read the same in both passes.
                                var lii2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii2.ActionTaken = string.Format("Create teacher record for {0} {1}.", p1.Firstname, p1.Lastname);
                                lii2.Resolved = false;
                                ImportLogLineItemAction.App.Update(lii2);
                            }
                        }
                        else
                        {
                            // Without a person ID no teacher lookup or creation is possible, so
                            // only an unresolved action is logged.
                            var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                            lii.ActionTaken = string.Format("Try to created teacher record for {0} {1}.", p1.Firstname, p1.Lastname);
                            lii.Resolved = false;
                            ImportLogLineItemAction.App.Update(lii);
                        }
                    }
                    // The profile is found by explicit external ID, or else by giving name; if
                    // missing it is created (real mode only), and then each reconciled person is
                    // joined to it.
                    string createDonorProfile = GeneralImports.ScrubValue(p1.CreateDonorProfile);
                    if (createDonorProfile == "true")
                    {
                        // Both DonorProfileExternalID and ExternalDbName must be present to
                        // consult the import map under "tw_DonorProfile"; otherwise the lookup
                        // falls through to the giving name below.
                        var importLogMap = (string.IsNullOrEmpty(p1.DonorProfileExternalID) || string.IsNullOrEmpty(p1.ExternalDbName)) ? null : ImportLogMap.App.Get(p1.DonorProfileExternalID, p1.ExternalDbName, "tw_DonorProfile"); //if external ID is explicit
                        string created = "";
                        // A map entry whose profile cannot be loaded also yields null and falls
                        // through to the name path.
                        var donorProfile = importLogMap == null ? null : DonorProfile.App.Get(importLogMap.OurID);
                        if (donorProfile == null)
                        {
                            // Giving-name precedence: an explicit DonorProfileGivingName wins;
                            // otherwise the name is built. For John Smith with Jane Smith it is
                            // "John and Jane Smith", with Jane Doe "John Smith and Jane Doe", and
                            // with no second first name "John Smith".
                            created = p1.DonorProfileGivingName;
                            if (string.IsNullOrEmpty(created))
                            {
                                if (p2 == null || string.IsNullOrEmpty(p2.Firstname))
                                {
                                    created = string.Format("{0} {1}", p1.Firstname, p1.Lastname);
                                }
                                else
                                {
                                    if (p1.Lastname == p2.Lastname) created = string.Format("{0} and {1} {2}", p1.Firstname, p2.Firstname, p1.Lastname);
                                    else created = string.Format("{0} {1} and {2} {3}", p1.Firstname, p1.Lastname, p2.Firstname, p2.Lastname);
                                }
                            }

                            // A profile with the same giving name is reused, so a later row that
                            // builds the same name does not create a second profile.
                            donorProfile = DonorProfile.App.GetByGivingName(created);
                            if (donorProfile != null)
                            {
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("Donor Profile {0} already exists.", created);
                                lii.Resolved = true;
                                ImportLogLineItemAction.App.Update(lii);
                            } else
                            {
                                // The create action is logged before any insert, so it also
                                // appears in preview.
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("Create Donor Profile {0}.", created);
                                lii.Resolved = false;
                                ImportLogLineItemAction.App.Update(lii);
                                if (TheRealDeal)
                                {
                                    // Tags, meta-data and notes are attached using the new
                                    // object's DonorProfileID before DonorProfile.App.Update saves
                                    // it. Their results go into toReturn rather than into the
                                    // row's actions.
                                    donorProfile = DonorProfile.App.New();
                                    donorProfile.CalculatedGivingName = created;
                                    donorProfile.CalculatedGreeting = p1.DonorProfileGreeting ?? "";
                                    if (!string.IsNullOrEmpty(p1.DonorProfileTagsList))
                                    {
                                        toReturn += GeneralImports.ReconcileTags(p1.DonorProfileTagsList, donorProfile.DonorProfileID, new DonorProfile().GetSystemClassId(), created, lineItem, true);
                                    }
                                    if (p1.DonorProfileMetaData != null && p1.DonorProfileMetaData.Count > 0)
                                    {
                                        toReturn += GeneralImports.ReconcileMetaData(p1.DonorProfileMetaData, donorProfile.DonorProfileID, new DonorProfile().GetSystemClassId(), donorProfile.CalculatedGivingName, lineItem, true);
                                    }
                                    if (!string.IsNullOrEmpty(p1.DonorProfileNotes))
                                    {
                                        // The note uses the default note type and is stored as
                                        // active, default and not private.
                                        var noteTypeID = NoteType.App.GetDefaultNoteTypeID();
                                        var note = Note.App.New();
                                        note.ParentID = donorProfile.DonorProfileID;
                                        note.ParentSystemClassID = donorProfile.GetSystemClassId();
                                        note.NoteText = p1.DonorProfileNotes;
                                        note.NoteTypeID = noteTypeID;
                                        note.Active = true;
                                        note.IsDefault = true;
                                        note.IsPrivate = false;
                                        var vrc = Note.App.Update(note);
                                        toReturn += vrc;
                                    }
                                    // A failed save ends the row here, so no external-ID mapping
                                    // or person joins are attempted.
                                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(DonorProfile.App.Update(donorProfile), lineItem, "creating donor profile")) continue;
                                    if (!string.IsNullOrEmpty(p1.DonorProfileExternalID) && !string.IsNullOrEmpty(p1.ExternalDbName))
                                    {
                                        // Recording the external ID against the new profile is
                                        // what the map lookup above consults on later rows or
                                        // imports that carry the same DonorProfileExternalID and
                                        // ExternalDbName.
                                        ImportLogMap.App.Force(p1.DonorProfileExternalID, p1.ExternalDbName, "tw_DonorProfile", donorProfile.DonorProfileID);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For an existing profile, the name shown in action text is
                            // ActualGivingName from the full record.
                            var dp2 = DonorProfile.App.GetFull(donorProfile.DonorProfileID);
                            created = dp2.ActualGivingName;
                        }
                        // Joins are checked per person. In preview, when the profile does not
                        // exist yet, donorProfile is null, so dpj is null and the join is reported
                        // as still to be added.
                        if (p1.PersonID != null)
                        {
                            var dpj = donorProfile == null ? null : DonorProfileJoin.App.Get(donorProfile.DonorProfileID, p1.PersonID.Value);
                            if (dpj != null)
                            {
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("{0} {1} is already part of the donor profile.", p1.Firstname, p1.Lastname);
                                lii.Resolved = true;
                                ImportLogLineItemAction.App.Update(lii);
                            } else
                            {
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("Add first person to Donor Profile {0}.", created);
                                lii.Resolved = false;
                                ImportLogLineItemAction.App.Update(lii);
                                // In real mode donorProfile is non-null here, because it was
                                // either found or just saved, and a failed save has already moved
                                // on to the next row.
                                if (TheRealDeal)
                                {
                                    var item = DonorProfileJoin.App.New();
                                    item.ParentID = p1.PersonID.Value;
                                    // The join stores the person's ID together with the Person
                                    // system class, the same parent pattern the note uses.
                                    item.ParentSystemClassID = new Person().GetSystemClassId();
                                    item.DonorProfileID = donorProfile.DonorProfileID;

                                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(DonorProfileJoin.App.Update(item), lineItem, "adding person to donor profile")) continue;
                                }
                            }
                        } else
                        {
                            var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                            lii.ActionTaken = string.Format("Try to add first person to Donor Profile {0}.", created);
                            lii.Resolved = false;
                            ImportLogLineItemAction.App.Update(lii);
                        }
                        // The second person is joined the same way, but only if it was reconciled
                        // into cache.
                        if (p2 != null)
                        {
                            if (p2.PersonID != null)
                            {
                                var dpj = donorProfile == null ? null : DonorProfileJoin.App.Get(donorProfile.DonorProfileID, p2.PersonID.Value);
                                if (dpj != null)
                                {
                                    var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                    lii.ActionTaken = string.Format("{0} {1} is already part of the donor profile.", p2.Firstname, p2.Lastname);
                                    lii.Resolved = true;
                                    ImportLogLineItemAction.App.Update(lii);
                                }
                                else
                                {
                                    var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                    lii.ActionTaken = string.Format("Add second person to Donor Profile {0}.", created);
                                    lii.Resolved = false;
                                    ImportLogLineItemAction.App.Update(lii);
                                    if (TheRealDeal)
                                    {
                                        var item = DonorProfileJoin.App.New();
                                        item.ParentID = p2.PersonID.Value;
                                        item.ParentSystemClassID = new Person().GetSystemClassId();
                                        item.DonorProfileID = donorProfile.DonorProfileID;

                                        // Failure here skips nothing further, since this is the
                                        // last step of the row.
                                        if (GeneralImports.EvaluateResultAndAddActionIfNecessary(DonorProfileJoin.App.Update(item), lineItem, "adding person to donor profile")) continue;
                                    }
                                }
                            }
                            else
                            {
                                // Unresolved reminder when the second person has no ID.
                                var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                                lii.ActionTaken = string.Format("Try to add second person to Donor Profile {0}.", created);
                                lii.Resolved = false;
                                ImportLogLineItemAction.App.Update(lii);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception in a row, including JSON errors in that row, is stored as an
                    // exception action with the message and stack trace as HTML. The loop then
                    // continues with the next row, and toReturn is not changed.
                    var lii = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                    lii.ActionTaken = string.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2><small>{1}</small>", e.Message, e.StackTrace);
                    lii.Resolved = false;
                    lii.Exception = true;
                    ImportLogLineItemAction.App.Update(lii);
                }
            }

            // Success unless a donor-profile tag, meta-data or note call reported a problem;
            // per-row failures are visible only in the line-item actions.
            return toReturn;
        }

        /// <summary>
        /// Turns one cell under a user-chosen transform into output columns. Meta-data transforms
        /// rename the column with a prefix, and the three split transforms break a name cell into
        /// FirstName and LastName (and Person2 names). Any other Key gives an empty dictionary, and
        /// RowData is never read.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary toReturn = new ParameterDictionary();
            // Null becomes empty so the splits below never see a null value.
            Value = Value ?? "";
            if (TransformColumnMap.Keys.Contains(Key))
            {
                // For example, Key HealthInfoMetaData with column "Allergies" gives
                // "HealthInfoMetaData_Allergies", holding the cell's value.
                string key = string.Format("{0}{1}", TransformColumnMap[Key], OriginalColumnName);
                toReturn[key] = Value;
            } else {

                switch (Key)
                {
                    case SplitLastCommaFirst:
                        {
                            // Split always returns at least one element, so LastName is always
                            // set. "Smith, John Paul" gives LastName "Smith" and FirstName "John
                            // Paul"; "Smith, Jr, John" gives FirstName "Jr John", because the
                            // extra parts are rejoined with spaces.
                            string[] values = Value.Split(',').Select(x => x.Trim()).ToArray();
                            if (values.Length >= 1) toReturn["LastName"] = values[0];
                            if (values.Length >= 2) toReturn["FirstName"] = string.Join(" ", values.Skip(1));
                        }
                        break;
                    case SplitFirstSpaceLast:
                        {
                            // The first word is the first name and the rest is the last name:
                            // "Mary Ann Lee" gives FirstName "Mary" and LastName "Ann Lee". A
                            // single word sets only FirstName.
                            string[] values = Value.Split(' ').Select(x => x.Trim()).ToArray();
                            if (values.Length >= 1) toReturn["FirstName"] = values[0];
                            if (values.Length >= 2) toReturn["LastName"] = string.Join(" ", values.Skip(1));
                        }
                        break;
                    case SplitFirstAndFirst2Last:
                        {
                            string[] values = Value.Split(' ').Select(x => x.Trim()).ToArray();
                            // Only exactly four words are handled, as in "John and Jane Smith":
                            // words 0, 2 and 3 give the two first names and the shared last name,
                            // and word 1 is not checked. Any other word count yields no columns.
                            if (values.Length == 4)
                            {
                                toReturn["FirstName"] = values[0];
                                toReturn["LastName"] = values[3];
                                toReturn["Person2_FirstName"] = values[2];
                                toReturn["Person2_LastName"] = values[3];
                            }
                        }
                        break;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Lists the column names the importer understands: the transform names first, then each
        /// map's source columns, with names shared by both maps (such as "City") listed once.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {
            var toReturn = new List<string>
            {
                PersonReconcile.SplitLastCommaFirst,
                PersonReconcile.SplitFirstSpaceLast,
                PersonReconcile.SplitFirstAndFirst2Last,
                PersonReconcile.Person1MetaData,
                PersonReconcile.Person2MetaData,
                PersonReconcile.StudentMetaData,
                PersonReconcile.EnrollmentMetaData,
                PersonReconcile.DonorProfileMetaData,
                PersonReconcile.HealthInfoMetaData,
                PersonReconcile.RelationshipMetaData
            };
            foreach (var key in PersonReconcile.PersonsFieldMap.Keys)
            {
                var map = PersonReconcile.PersonsFieldMap[key];
                foreach (var k in map.Keys)
                {
                    // Checking before adding keeps each name at its first position.
                    if (!toReturn.Contains(k)) toReturn.Add(k);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Header-only CSV. The split transforms are dropped because they produce ordinary columns
        /// already listed, and each remaining "*" transform is replaced by an example prefixed
        /// column, so Person1MetaData becomes "MetaData_YourKey".
        /// </summary>
        public static string GetStarterFileCSV()
        {
            var toCheck = GetAllMappedColumns();
            toCheck.Remove(SplitLastCommaFirst);
            toCheck.Remove(SplitFirstSpaceLast);
            toCheck.Remove(SplitFirstAndFirst2Last);
            // Transform is given a null RowData, which it never reads.
            var demo = toCheck.Select(x => !(x ?? "").StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault()); //replace transformation columns with demo column
            return Galsanex.Common.Lib.Serialization.BaseClasses.ValueSeparated<Galsanex.Common.Lib.Serialization.CSV>.MakeLine(demo.ToArray());
        }

        /// <summary>
        /// Same header list as GetStarterFileCSV, passed as the headers of an Excel workbook named
        /// "People_Reconcile.xlsx".
        /// </summary>
        public static byte[] GetStarterFileExcel()
        {
            var toCheck = GetAllMappedColumns();
            toCheck.Remove(SplitLastCommaFirst);
            toCheck.Remove(SplitFirstSpaceLast);
            toCheck.Remove(SplitFirstAndFirst2Last);
            var demo = toCheck.Select(x => !(x ?? "").StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault());
            return Common.Excel.Lib.SimpleExcelCreator.CreateWithHeaders("People_Reconcile.xlsx", demo.ToArray());
        }

        /// <summary>
        /// The person slots a row can describe. DoImport relies on Person being 0 (it tests the
        /// cast value) and on ascending iteration, so Person is handled first. Any new value needs
        /// its own PersonsFieldMap entry.
        /// </summary>
        public enum PersonMapEnum : int
        {
            Person = 0,
            OtherPerson = 1,
        }
    }
}

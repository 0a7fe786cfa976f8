/*
 * Full extends Student with a flat set of extra values, such as display titles, admission and
 * enrollment state, guardian, health, document, feedback and picture fields, so one object carries
 * a student together with related data. Apart from its constructors it has no logic. Every
 * property is an auto-property with no initializer, so reference types and nullable values start
 * as null, Guid properties as Guid.Empty, numbers as 0 and bools as false. Nothing here keeps
 * related properties in step, and each reads back exactly what was last set. The XmlType attribute
 * names its XmlSerializer type StudentFull under a fixed namespace, and the public parameterless
 * constructor is what XmlSerializer needs to create instances.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, tw_Student>
    {
        [XmlType("StudentFull", Namespace = "https://www.schoolsystem.example/schemas/StudentFull")]
        public partial class Full : Student,  IExtend<Student, Full>
        {
            //methods
            public Full() { }
            /// <summary>
            /// Overload resolution sends a single non-array argument here, as in new Full(x),
            /// because a normal-form match beats the params overload. No arguments picks the
            /// parameterless constructor.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Two or more arguments, or one object[] passed directly, land here and reach
            /// ApplicationCommon.Apply as a single array.
            /// </summary>
            public Full(params object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            //properties
            [DataField]
            [NiceName("Application Role Type")]

            public String ApplicationRoleTypeTitle
            {
                get;
                set;
            }
            /// <summary>
            /// MetaDataGroupTitle, ApplicationRoleTypeTitle above and PersonTitle below are the
            /// only properties here with DataField and NiceName attributes; none of the properties
            /// that follow carry either attribute.
            /// </summary>
            [DataField]
            [NiceName("Meta Data Group")]

            public String MetaDataGroupTitle
            {
                get;
                set;
            }
            [DataField]
            [NiceName("Person")]

            public String PersonTitle
            {
                get;
                set;
            }
            /// <summary>
            /// Nullable, so null for not set and 0 are different values to readers.
            /// </summary>
            public decimal? PercentageEntered
            {
                get;
                set;
            }

            public string AssessmentEntryType
            {
                get;
                set;
            }
            /// <summary>
            /// Both admission lists start null, not empty, so readers must check before iterating;
            /// nothing here splits one list from the other.
            /// </summary>
            public List<StudentAdmissionDescription> RecentAdmissions
            {
                get;
                set;
            }
            public List<StudentAdmissionDescription> RestAdmissions
            {
                get;
                set;
            }

            /// <summary>
            /// Active and ActiveDescription further down are independent, and setting one does not
            /// update the other.
            /// </summary>
            public bool Active
            {
                get;
                set;
            }

            public String StatusText
            {
                get;
                set;
            }

            public String AdmissionText
            {
                get;
                set;
            }

            /// <summary>
            /// AdmissionID is not tied to the Admission object property, so either may be set
            /// without the other.
            /// </summary>
            public Guid? AdmissionID
            {
                get;
                set;
            }

            public string EnrollState
            {
                get;
                set;
            }

            /// <summary>
            /// EnrollState, AdmissionState, StatusText and LeftStatus are free strings, and no set
            /// of allowed values is enforced here.
            /// </summary>
            public string AdmissionState
            {
                get;
                set;
            }

            public string EnrollmentText
            {
                get;
                set;
            }

            /// <summary>
            /// Left (a bool), LeftStatus and LeftDate are stored separately. LeftDate is a string,
            /// so its format is whatever the setter supplied.
            /// </summary>
            public string LeftStatus
            {
                get;
                set;
            }

            public string LeftDate
            {
                get;
                set;
            }

            public string SearchName
            {
                get;
                set;
            }

            /// <summary>
            /// DateOfBirth and StudentDateOfBirth are two separate string properties with no link
            /// between them.
            /// </summary>
            public string DateOfBirth
            {
                get;
                set;
            }

            /// <summary>
            /// An int, so an unset count reads as 0 rather than null.
            /// </summary>
            public int DuplicatesCount
            {

                get;
                set;
            }

            /// <summary>
            /// CourseID, RegistrationID and EnrollmentID are nullable, so each can be null when not
            /// set.
            /// </summary>
            public Guid? CourseID
            {
                get;
                set;
            }

            public Guid? RegistrationID
            {
                get;
                set;
            }

            public Guid? EnrollmentID
            {
                get;
                set;
            }

            public string FinalReport
            {
                get;
                set;
            }

            public string FinalAssessmentTitle
            {
                get;
                set;
            }

            public string DefaultAddressTitle
            {
                get;
                set;
            }

            public string DefaultEmailAddressTitle
            {
                get;
                set;
            }

            public string DefaultPhoneNumberTitle
            {
                get;
                set;
            }

            public string CurrentTermJoinProgramTitle
            {
                get;
                set;
            }

            public bool Left
            {
                get;
                set;
            }

            public bool ReadOnly
            {
                get;
                set;
            }

            public string CurrentProgramTitle
            {
                get;
                set;
            }

            public string CurrentProgram
            {
                get;
                set;
            }
            public string CurrentSuperTermTitle
            {
                get;
                set;
            }
            public Guid? CurrentSuperTermID
            {
                get;
                set;
            }
            /// <summary>
            /// Guardians reuses Student.Full, so each guardian can itself hold Guardians and nest
            /// further; the list starts null.
            /// </summary>
            public List<Student.Full> Guardians
            {
                get;
                set;
            }
            /// <summary>
            /// Not kept in step with PersonTitle or the name properties below; each keeps its own
            /// value.
            /// </summary>
            public Person.Full Person
            {
                get;
                set;
            }

            /// <summary>
            /// Firstname, Lastname, Middlename and Nickname are separate from FirstNameForExport,
            /// LastNameForExport and the Guardian name fields further down.
            /// </summary>
            public string Firstname
            {
                get;
                set;
            }

            public string Lastname
            {
                get;
                set;
            }

            public string Middlename
            {
                get;
                set;
            }

            public string Nickname
            {
                get;
                set;
            }

            public string AssessmentTitle
            {
                get;
                set;
            }

            public string AssessmentNarrativeText
            {
                get;
                set;
            }

            /// <summary>
            /// Nullable, unlike CourseJoinAssessmentPeriodID and RegistrationJoinAssessmentPeriodID
            /// further down, which read Guid.Empty when unset.
            /// </summary>
            public Guid? AssessmentPeriodID
            {
                get;
                set;
            }

            public string ActiveDescription
            {
                get;
                set;
            }

            public bool CanEdit
            {
                get;
                set;
            }

            /// <summary>
            /// Holds an Admission.Full apart from AdmissionID, AdmissionText and AdmissionState,
            /// none of which are derived from it.
            /// </summary>
            public Admission.Full Admission
            {
                get;
                set;
            }

            public string AddressLine1
            {
                get;
                set;
            }

            public string AddressLine2
            {
                get;
                set;
            }

            public string City
            {
                get;
                set;
            }

            public string Region
            {
                get;
                set;
            }

            public string PostalCode
            {
                get;
                set;
            }

            /// <summary>
            /// C# is case-sensitive, so NickName here and Nickname above, like MiddleName and
            /// Middlename, are distinct properties with their own values and their own XML
            /// elements.
            /// </summary>
            public string NickName
            {
                get;
                set;
            }

            public string MiddleName
            {
                get;
                set;
            }

            public string Gender
            {
                get;
                set;
            }
            /// <summary>
            /// The only property here marked DoNotExport.
            /// </summary>
            [DoNotExport]
            public List<Note.Full> NoteRecords
            {
                get;
                set;
            }

            public Guid? FeedbackReceiverID
            {
                get;
                set;
            }

            public Guid? ProgramFeedbackReceiverID
            {
                get;
                set;
            }

            public Guid? FeedbackProviderID
            {
                get;
                set;
            }

            /// <summary>
            /// A nullable bool, so feedback status has three states: true, false and null for not
            /// set. ProgramFeedbackStatus works the same way.
            /// </summary>
            public bool? FeedbackStatus
            {
                get;
                set;
            }

            public bool? ProgramFeedbackStatus
            {
                get;
                set;
            }
            /// <summary>
            /// HealthVaccinationID and HealthConditionID are nullable, unlike the non-nullable join
            /// IDs further down that read Guid.Empty when unset.
            /// </summary>
            public Guid? HealthVaccinationID
            {
                get;
                set;
            }

            public Guid? HealthConditionID
            {
                get;
                set;
            }
            public string DoseInfo
            {
                get;
                set;
            }
            public string VaccineTitle
            {
                get;
                set;
            }
            public string HealthConditionType
            {
                get;
                set;
            }
            public string HealthConditionDescription
            {
                get;
                set;
            }
            public string HealthConditionTitle
            {
                get;
                set;
            }
            /// <summary>
            /// The int severity and its Display string are stored independently, and nothing here
            /// formats one from the other.
            /// </summary>
            public int HealthConditionSeverity
            {
                get;
                set;
            }
            public string HealthConditionSeverityDisplay
            {
                get;
                set;
            }
            public string HealthConditionSymptoms
            {
                get;
                set;
            }
            public string HealthConditionTreatment
            {
                get;
                set;
            }
            /// <summary>
            /// Condition verification is held as a string, separate from the boolean IsVerified and
            /// AllVerified below.
            /// </summary>
            public string HealthConditionVerified
            {
                get;
                set;
            }
            public bool HealthConditionContactPhysician
            {
                get;
                set;
            }
            public bool HealthConditionContactGuardian
            {
                get;
                set;
            }
            public bool HealthConditionActive
            {
                get;
                set;
            }
            /// <summary>
            /// VaccinationComplete, Completed and VaccinationCompletedDate are independent, and
            /// none of them is computed from DoseInt or RequiredDoses.
            /// </summary>
            public bool VaccinationComplete
            {
                get;
                set;
            }
            /// <summary>
            /// A numeric dose count, held alongside the free-text DoseInfo above.
            /// </summary>
            public int DoseInt
            {
                get;
                set;
            }
            public int RequiredDoses
            {
                get;
                set;
            }
            public bool Completed
            {
                get;
                set;
            }
            public bool VaccinationRequired
            {
                get;
                set;
            }
            public string Verified
            {
                get;
                set;
            }
            public bool IsVerified
            {
                get;
                set;
            }
            /// <summary>
            /// VaccinatedDate, ExpirationDate and ExemptionDate are strings, unlike the DateTime?
            /// VaccinationCompletedDate below, so nothing here parses or checks them.
            /// </summary>
            public string VaccinatedDate
            {
                get;
                set;
            }
            public string ExpirationDate
            {
                get;
                set;
            }
            public string ExemptionDate
            {
                get;
                set;
            }
            /// <summary>
            /// Non-nullable Guid, so an unset value reads as Guid.Empty and cannot be told apart
            /// from an explicit empty value.
            /// </summary>
            public Guid HealthVaccinationJoinHealthInfoID
            {
                get;
                set;
            }
            public Guid HealthConditionJoinHealthInfoID
            {
                get;
                set;
            }
            public bool IsRequired
            {
                get;
                set;
            }
            public Guid? HealthInfoID
            {
                get;
                set;
            }

            /// <summary>
            /// DocumentTypeID, DocumentTemplateJoinID and DocumentTemplateID are non-nullable,
            /// while DocumentID is nullable.
            /// </summary>
            public Guid DocumentTypeID
            {
                get;
                set;
            }

            public string DefaultFileName
            {
                get;
                set;
            }

            public string DocumentTypeTitle
            {
                get;
                set;
            }

            public Guid DocumentTemplateJoinID
            {
                get;
                set;
            }

            public Guid DocumentTemplateID
            {

                get;
                set;
            }

            public string DocumentString
            {
                get;
                set;
            }

            public Guid? DocumentID
            {
                get;
                set;
            }

            /// <summary>
            /// DocumentIDs and DocumentInfo both start null, and DocumentInfo shares its name with
            /// its element type.
            /// </summary>
            public List<Guid> DocumentIDs
            {
                get;
                set;
            }

            public List<DocumentInfo> DocumentInfo
            {
                get;
                set;
            }

            public Guid CourseJoinAssessmentPeriodID
            {
                get;
                set;
            }

            /// <summary>
            /// IsFirst and IsLast are plain flags that default to false; nothing here computes a
            /// position.
            /// </summary>
            public bool IsFirst
            {
                get;
                set;
            }

            public bool IsLast
            {
                get;
                set;
            }

            public Guid RegistrationJoinAssessmentPeriodID
            {
                get;
                set;
            }
            public string UploadPrompt
            {
                get;
                set;
            }

            public bool TitleIsEditable
            {

                get;
                set;
            }

            /// <summary>
            /// Holds HealthVaccinationJoinHealthInfo.Full records, starts null until assigned, and
            /// is separate from DoseInt.
            /// </summary>
            public List<HealthVaccinationJoinHealthInfo.Full> Doses
            {
                get;
                set;
            }
            public string ExemptionType
            {
                get;
                set;
            }
            public string HealthVaccinationNotes
            {
                get;
                set;
            }
            public string HealthConditionNotes
            {
                get;
                set;
            }
            /// <summary>
            /// The only DateTime-typed date here; null means not set.
            /// </summary>
            public DateTime? VaccinationCompletedDate
            {
                get;
                set;
            }
            public bool AllVerified
            {
                get;
                set;
            }
            /// <summary>
            /// Flat guardian fields, separate from the Guardians list above; the address, email and
            /// phone are each a single string.
            /// </summary>
            public Guid? GuardianPersonID
            {
                get;
                set;
            }
            public string StudentDateOfBirth
            {
                get;
                set;
            }
            public string GuardianGender
            {
                get;
                set;
            }
            public string GuardianFirstname
            {
                get;
                set;
            }
            public string GuardianLastname
            {
                get;
                set;
            }
            public string GuardianEmailAddress
            {
                get;
                set;
            }
            public string GuardianAddress
            {
                get;
                set;
            }
            public string GuardianPhoneNumber
            {
                get;
                set;
            }

            /// <summary>
            /// The export name copies are their own properties, so setting Firstname does not fill
            /// FirstNameForExport.
            /// </summary>
            public String FirstNameForExport
            {
                get;
                set;
            }
            public String LastNameForExport
            {
                get;
                set;
            }
            public string DynamicHealthInfoEditCommand
            {
                get;
                set;
            }
            public string ViewNameForAction
            {
                get;
                set;
            }
            /// <summary>
            /// The medication category block uses non-nullable Guids, so unset IDs read as
            /// Guid.Empty; its dates are strings and its flags default to false.
            /// </summary>
            public Guid HealthMedicationCategoryJoinHealthInfoID
            {
                get;
                set;
            }
            public Guid HealthMedicationCategoryID
            {
                get;
                set;
            }
            public string HealthMedicationCategoryTitle
            {
                get;
                set;
            }
            public string HealthMedicationCategoryDescription
            {
                get;
                set;
            }
            public string HealthMedicationCategoryMedicationName
            {
                get;
                set;
            }
            public string HealthMedicationCategoryType
            {
                get;
                set;
            }
            public string HealthMedicationCategoryForm
            {
                get;
                set;
            }
            public string HealthMedicationCategoryVerified
            {
                get;
                set;
            }
            public string HealthMedicationCategoryInstructions
            {
                get;
                set;
            }
            public string HealthMedicationCategoryFrequency
            {
                get;
                set;
            }
            public string HealthMedicationCategoryWarnings
            {
                get;
                set;
            }
            public string HealthMedicationCategorySideEffects
            {
                get;
                set;
            }
            public string HealthMedicationCategoryPrescribedDate
            {
                get;
                set;
            }
            public string HealthMedicationCategoryExpirationDate
            {
                get;
                set;
            }
            public bool HealthMedicationCategoryRefridgerate
            {
                get;
                set;
            }
            public bool HealthMedicationCategoryActive
            {
                get;
                set;
            }
            /// <summary>
            /// Bitmap implements IDisposable, and this class does not dispose it. PictureByteArray
            /// is a separate Binary value that is not derived from Picture.
            /// </summary>
            public System.Drawing.Bitmap Picture
            {
                get;
                set;
            }
            public System.Data.Linq.Binary PictureByteArray
            {
                get;
                set;
            }

            /// <summary>
            /// CanvasUserId is a string, while CanvasUserID at the end is an int?. They differ only
            /// by case and hold separate values.
            /// </summary>
            public string CanvasUserId
            {
                get;
                set;
            }
            public string NameCanvas
            {
                get;
                set;
            }
            public string ProgramFeedbackInquiry
            {
                get;
                set;
            }
            public string ProgramFeedbackResponse
            {
                get;
                set;
            }
            public string ViewName
            {
                get;
                set;
            }
            public bool IsPublic
            {
                get;
                set;
            }
            /// <summary>
            /// TermID and ProgramID are non-nullable, so a Full with neither set reads Guid.Empty
            /// for both.
            /// </summary>
            public Guid TermID
            {
                get;
                set;
            }
            public Guid ProgramID
            {
                get;
                set;
            }

            /// <summary>
            /// The Canvas user a student is being added from (the add-from-Canvas form).
            /// </summary>
            public int? CanvasUserID { get; set; }

            /// <summary>
            /// The term of a course row in the student's course list.
            /// </summary>
            public string TermTitle { get; set; }
        }
    }
}

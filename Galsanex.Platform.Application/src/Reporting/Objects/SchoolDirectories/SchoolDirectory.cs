/*
 * Data shapes for school directory reports, with no logic. The DirectoryByLastName classes form a
 * tree: a household with address and salutation holds lists of students and parents, and each
 * parent holds email and phone lists whose entries are one Display string. StudentForFull and
 * FlatStudentParent share a long set of term, program, student and parent columns. StudentForFull
 * adds nested phone-and-email sub-items and left and right relative lists of its own type.
 * FlatStudentParent stays flat and adds do-not-publish flags. Empty constructors leave every list
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;
using Microsoft.VisualBasic;
using System.Diagnostics.Contracts;

namespace Galsanex.Platform.Application.Reporting.Objects.SchoolDirectories
{
    /// <summary>
    /// One line of contact text. Emails and phones share this type, so the list an entry sits in is
    /// the only sign of its kind.
    /// </summary>
    public class DirectoryByLastNameEmailOrPhone
    {
        public string Display { get; set; }
        public DirectoryByLastNameEmailOrPhone()
        {

        }
    }
    /// <summary>
    /// AddressID is a non-nullable Guid, so a household built without one shows Guid.Empty rather
    /// than null. FirstName sits beside LastName at household level, apart from the per-person
    /// names in the lists.
    /// </summary>
    public class DirectoryByLastNameHousehold
    {
        public string LastName { get; set; }
        public Guid AddressID { get; set; }
        public string AddressDisplay { get; set; }
        public string FamilySalutation { get; set; }
        public List<DirectoryByLastNameStudent> Students { get; set; }
        public List<DirectoryByLastNameParent> Parents { get; set; }
        public string FirstName { get; set; }
        public DirectoryByLastNameHousehold()
        {

        }
    }
    /// <summary>
    /// PersonID is non-nullable, and Emails and Phones stay null until assigned, so a parent with
    /// no contacts can have null rather than empty lists.
    /// </summary>
    public class DirectoryByLastNameParent
    {
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string NameDisplay { get; set; }
        public List<DirectoryByLastNameEmailOrPhone> Emails { get; set; }
        public List<DirectoryByLastNameEmailOrPhone> Phones { get; set; }
        public DirectoryByLastNameParent()
        {

        }
    }
    /// <summary>
    /// DateOfBirth is a string here, while StudentForFull keeps StudentDob as a nullable DateTime,
    /// so moving between them needs formatting or parsing.
    /// </summary>
    public class DirectoryByLastNameStudent
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string DateOfBirth { get; set; }
        public string ProgramTitle { get; set; }
        public DirectoryByLastNameStudent()
        {

        }
    }
    /// <summary>
    /// Almost every ID and date is nullable, so one row can hold a term, program, student or parent
    /// without the others. AddressID is the only non-nullable Guid.
    /// </summary>
    public class StudentForFull
    {
        public Guid? SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }
        public string TermCode { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public string ProgramAbbreviation { get; set; }
        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public Guid AddressID { get; set; }
        public string StudentAddressDisplay { get; set; }
        public string StudentAddress1 { get; set; }
        public string StudentAddress2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhonesDisplay { get; set; }
        public string StudentPrimaryPhone { get; set; }
        public string StudentPrimaryEmail { get; set; }
        public DateTime? StudentDob { get; set; }
        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }
        public string ParentAddressDisplay { get; set; }
        public string ParentAddress1 { get; set; }
        public string ParentAddress2 { get; set; }
        public string ParentCity { get; set; }
        public string ParentRegion { get; set; }
        public string ParentPostalCode { get; set; }
        public string ParentCountryCode { get; set; }
        public string ParentPrimaryPhone { get; set; }
        public string ParentPrimaryPhoneType { get; set; }
        public string ParentPrimaryEmail { get; set; }
        public DateTime? ParentDob { get; set; }
        public string ParentGuardianType { get; set; }
        public List<PhoneNumber.Full> StudentPhones { get; set; }
        public Guid? HouseholdAddressID { get; set; }
        public decimal? GiftAmount { get; set; }
        public decimal? PledgeAmount { get; set; }
        public decimal? GiftTotal { get; set; }
        public decimal? PledgeTotal { get; set; }
        public string DateDescription { get; set; }
        /// <summary>
        /// IsEmergency and CanPickup are strings here, unlike the bool flags of the same names on
        /// GuardianContact.
        /// </summary>
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }
        public List<StudentForFullSubItem> StudentPhoneAndEmails { get; set; }
        /// <summary>
        /// LeftRelatives and RightRelatives hold further StudentForFull objects, so the structure
        /// can nest to any depth. A recursive walk has to stop at null lists.
        /// </summary>
        public List<StudentForFull> LeftRelatives { get; set; }
        public List<StudentForFull> RightRelatives { get; set; }
        public StudentForFull()
        {

        }

    }
    /// <summary>
    /// One display line for a student's phone or email, kept as a single string.
    /// </summary>
    public class StudentForFullSubItem
    {
        public string DisplayTitle { get; set; }
        public StudentForFullSubItem()
        {

        }
    }
    /// <summary>
    /// Carries the same columns as StudentForFull, without AddressID, the sub-item list or the
    /// relative lists. StudentPhones is its only list, so the row stays flat for tabular output.
    /// </summary>
    public class FlatStudentParent
    {
        public Guid? SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }
        public string TermCode { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public string ProgramAbbreviation { get; set; }
        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string StudentAddressDisplay { get; set; }
        public string StudentAddress1 { get; set; }
        public string StudentAddress2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhonesDisplay { get; set; }
        public string StudentPrimaryPhone { get; set; }
        public string StudentPrimaryEmail { get; set; }
        public DateTime? StudentDob { get; set; }
        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }
        public string ParentAddressDisplay { get; set; }
        public string ParentAddress1 { get; set; }
        public string ParentAddress2 { get; set; }
        public string ParentCity { get; set; }
        public string ParentRegion { get; set; }
        public string ParentPostalCode { get; set; }
        public string ParentCountryCode { get; set; }
        public string ParentPrimaryPhone { get; set; }
        public string ParentPrimaryPhoneType { get; set; }
        public string ParentPrimaryEmail { get; set; }
        public DateTime? ParentDob { get; set; }
        public string ParentGuardianType { get; set; }
        public List<PhoneNumber.Full> StudentPhones { get; set; }
        public Guid? HouseholdAddressID { get; set; }
        public decimal? GiftAmount { get; set; }
        public decimal? PledgeAmount { get; set; }
        public decimal? GiftTotal { get; set; }
        public decimal? PledgeTotal { get; set; }
        public string DateDescription { get; set; }
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }
        /// <summary>
        /// Six flags for the parent's address, email and phone and the student's address, phone and
        /// email. They default to false when not set, so a row built without them carries no
        /// publish restriction.
        /// </summary>
        public bool ParentAddressDoNotPublish { get; set; }
        public bool ParentPrimaryEmailDoNotPublish { get; set; }
        public bool ParentPrimaryPhoneDoNotPublish { get; set; }
        public bool StudentAddressDoNotPublish { get; set; }
        public bool StudentPhoneDoNotPublish { get; set; }
        public bool StudentEmailAddressDoNotPublish { get; set; }

        public FlatStudentParent()
        {

        }
    }
}

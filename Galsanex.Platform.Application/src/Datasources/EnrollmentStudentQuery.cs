/*
 * Adds student details to the enrollment rows that the base datasource returns. GetRawData
 * collects the rows' EnrollmentIDs and, inside one data context, runs four batched queries: each
 * enrollment with its student and person, the persons' default address joins, their email
 * addresses, and their phone joins. It then matches each row to its student in memory and copies
 * names, identification, district, matriculation status, address, email and phone onto that row.
 * GetRawData leaves several declared properties untouched, such as the salutations, notes,
 * metadata, term and program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.SqlClient;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Datasource for EnrollmentView whose rows are keyed by EnrollmentID. The student fields are
    /// filled only by the GetRawData override below.
    /// </summary>
    public class EnrollmentStudentQuery : GalsanexDatasourceBase<Enrollment, EnrollmentStudentQuery, EnrollmentStudentQuery>
    {
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(EnrollmentView);
        }

        public override Guid DatasourceID()
        {
            // Returns the same constant on every call. Each datasource in this document returns
            // its own distinct ID.
            return new Guid("D2C7DB1D-14CA-43EE-AEED-8CB6F7C745A8");
        }
        public override string DatasourceTitle()
        {
            return "Enrollment Students";
        }

        public override string MetaDataParentPropertyName()
        {
            // Names the EnrollmentID property below by string. Renaming that property means
            // updating this string as well.
            return "EnrollmentID";
        }

        #endregion

        #region Properties

        public Guid EnrollmentID { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Dates are held as strings. DateOfBirth is copied straight from the person record.
        /// </summary>
        public string EnrollmentDate { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public string Nickname { get; set; }
        public string DateOfBirth { get; set; }
        public string Greeting { get; set; }
        public string Address { get; set; }
        public string AddressSalutation { get; set; }
        public string FamilySalutation { get; set; }
        public string SalutationFirstname { get; set; }
        public string SalutationLastname { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Gender { get; set; }
        public string StudentIdentification { get; set; }
        public string StudentSchoolDistrict { get; set; }
        /// <summary>
        /// NiceName supplies "Program" as the display label in place of the property name.
        /// </summary>
        [NiceName("Program")]
        public string ProgramTitle { get; set; }
        [NiceName("Term")]
        public string TermTitle { get; set; }
        public string MatriculationStatus { get; set; }
        public string WithdrawDate { get; set; }
        /// <summary>
        /// The members marked DoNotExport hold lists and nullable IDs rather than flat text values.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        [DoNotExport]
        public Guid? TermID { get; set; }
        [DoNotExport]
        public Guid? ProgramID { get; set; }
        [DoNotExport]
        public List<Note.Full> NoteRecords { get; set; }
        public string Notes { get; set; }
        public string TranscriptNotes { get; set; }
        public string AttendanceNotes { get; set; }
        public string LastEnrollment { get; set; }
        public decimal? CommunityServiceHours { get; set; }
        public string AttendanceTableCSV { get; set; }
        public string StudentGenderPronoun { get; set; }
        public string StudentSonDaughterChild { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The grid's enrollments (the base), each with its student: the person's names, birth
        /// date and gender, the student's identification, the enrollment's school district, the
        /// admission's matriculation status, the default address, and the first email and phone,
        /// defaults first.
        /// </summary>
        public override List<EnrollmentStudentQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Null or empty base results are returned as they are. This skips opening a data
            // context and querying with an empty ID list.
            var rows = base.GetRawData(Parameters, modifier, Selected);
            if (rows == null || rows.Count == 0)
                return rows;
            // Each ID becomes a parameter of the Contains filter. The IN list therefore grows with
            // the number of rows.
            var ids = rows.Select(x => x.EnrollmentID).ToList();
            // The cast requires GetDataContext to return a PlatformDataContext. The using block
            // disposes the context once every lookup has finished.
            using (PlatformDataContext dc = (PlatformDataContext)new Enrollment().GetDataContext())
            {
                // ToList runs one query for all rows and brings back the whole person entity. The
                // SchoolDistrict subquery returns the first matching title, or null when
                // SchoolDistrictID matches no district.
                var students = dc.tw_Enrollments.Where(e => ids.Contains(e.EnrollmentID))
                    .Select(e => new { e.EnrollmentID, e.AdmissionID, e.tw_Admission.tw_Student.StudentIdentification, SchoolDistrict = dc.tw_SchoolDistricts.Where(d => d.SchoolDistrictID == e.SchoolDistrictID).Select(d => d.Title).FirstOrDefault(), p = e.tw_Admission.tw_Student.tw_Person }).ToList();
                // A person enrolled more than once shows up here more than once. That only repeats
                // a value in the Contains list.
                var person_ids = students.Select(x => x.p.PersonID).ToList();
                // Only default address joins are loaded. If a person has several, the first one
                // returned wins when matched below.
                var addresses = dc.tw_AddressJoins.Where(j => j.Default && person_ids.Contains(j.ParentID)).Select(j => new { j.ParentID, j.tw_Address }).ToList();
                // Descending on the boolean Default puts true before false. FirstOrDefault then
                // prefers the default email, for example a default and a non-default email yield
                // the default one.
                var emails = dc.tw_EmailAddresses.Where(m => person_ids.Contains(m.ParentID)).OrderByDescending(m => m.Default).ToList();
                // Same ordering as the emails, so the default phone number is picked first when
                // one exists.
                var phones = dc.tw_PhoneNumberJoins.Where(j => person_ids.Contains(j.ParentID)).OrderByDescending(j => j.Default).Select(j => new { j.ParentID, j.tw_PhoneNumber.Number }).ToList();
                foreach (var row in rows)
                {
                    // Linear search per row. A row with no matching enrollment keeps its student
                    // fields at their defaults.
                    var student = students.FirstOrDefault(x => x.EnrollmentID == row.EnrollmentID);
                    if (student == null)
                        continue;
                    var p = student.p;
                    row.PersonID = p.PersonID;
                    row.Firstname = p.Firstname;
                    row.Middlename = p.MiddleName;
                    row.Lastname = p.Lastname;
                    row.Nickname = p.Nickname;
                    row.DateOfBirth = p.DateOfBirth;
                    row.Gender = p.Gender;
                    row.StudentIdentification = student.StudentIdentification;
                    row.StudentSchoolDistrict = student.SchoolDistrict;
                    // This makes a separate GetFull call for each row, outside the batched queries
                    // above.
                    row.MatriculationStatus = Admission.App.GetFull(student.AdmissionID).MatriculationStatusTitle;
                    var a = addresses.Where(x => x.ParentID == p.PersonID).Select(x => x.tw_Address).FirstOrDefault();
                    if (a != null)
                    {
                        row.AddressLine1 = a.Address1;
                        row.AddressLine2 = a.Address2;
                        row.City = a.City;
                        row.Region = a.Region;
                        row.PostalCode = a.PostalCode;
                        row.CountryCode = a.CountryCode;
                        // Empty parts are dropped before joining. For example, Address1 "12 Oak
                        // St", Address2 null, City "Leeds", Region "" and PostalCode "LS1" give
                        // "12 Oak St, Leeds, LS1". A null Region and a null PostalCode make " ",
                        // which trims to "" and is dropped.
                        row.Address = string.Join(", ", new[] { a.Address1, a.Address2, a.City, (a.Region + " " + a.PostalCode).Trim() }.Where(x => !string.IsNullOrEmpty(x)));
                    }
                    // Email and Phone end up null when the person has no entry.
                    row.Email = emails.Where(x => x.ParentID == p.PersonID).Select(x => x.Email).FirstOrDefault();
                    row.Phone = phones.Where(x => x.ParentID == p.PersonID).Select(x => x.Number).FirstOrDefault();
                }
            }
            // Returns the base list instance, mutated in place.
            return rows;
        }

        #endregion

    }
}

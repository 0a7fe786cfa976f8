/*
 * Builds one row per active guardian of each student that EnrollmentStudentQuery returns for the
 * same parameters, pairing the student's columns with the guardian's name, default address, and
 * first email and phone. GetRawData runs the student query first. Then, inside one data context,
 * it loads guardians, default address joins, emails and phones in batched queries keyed by the
 * collected IDs, and joins them in memory. A student with no active guardian yields no row, so the
 * result can hold fewer or more rows than the student query. The overrides in the abstract-members
 * region supply the view type, fixed ID, title and metadata parent property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Guardians per enrollment, over the same Enrollment entity and EnrollmentView as the student
    /// source, under its own ID.
    /// </summary>
    public class EnrollmentGuardianQuery : GalsanexDatasourceBase<Enrollment, EnrollmentGuardianQuery, EnrollmentGuardianQuery>
    {
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(EnrollmentView);
        }

        public override Guid DatasourceID()
        {
            // Keep this value fixed and different from the student source's ID, even though both
            // sources share a view and a parent property.
            return new Guid("B62F1C30-0196-4BF2-AA2A-F0F5AD835D40");
        }

        public override string DatasourceTitle()
        {
            return "Enrollment Guardians";
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match a property on this class. EnrollmentID is declared below.
            return "EnrollmentID";
        }

        #endregion
        #region Properties
        public Guid EnrollmentID { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Guardian columns use the Guardian prefix and student columns the Student prefix.
        /// PersonID, Greeting and Notes carry neither prefix.
        /// </summary>
        public Guid GuardianPersonID { get; set; }
        /// <summary>
        /// The grid shows these two columns under the labels Program and Term rather than the
        /// property names.
        /// </summary>
        [NiceName("Program")]
        public string ProgramTitle { get; set; }
        [NiceName("Term")]
        public string TermTitle { get; set; }
        public string MatriculationStatus { get; set; }
        public string GuardianFirstname { get; set; }
        public string GuardianLastname { get; set; }
        public string GuardianGender { get; set; }
        public string GuardianEmailType { get; set; }
        public string GuardianEmail { get; set; }
        public string Greeting { get; set; }
        public string GuardianAddressType { get; set; }
        public string GuardianAddress { get; set; }
        public string GuardianAddressLine1 { get; set; }
        public string GuardianAddressLine2 { get; set; }
        public string GuardianCity { get; set; }
        public string GuardianRegion { get; set; }
        public string GuardianPostalCode { get; set; }
        public string GuardianCountryCode { get; set; }
        public string GuardianPhoneType { get; set; }
        public string GuardianPhone { get; set; }
        public string EnrollmentDate { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentLastname { get; set; }
        public string StudentDateOfBirth { get; set; }
        public string StudentAddress { get; set; }
        public string StudentAddressLine1 { get; set; }
        public string StudentAddressLine2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhone { get; set; }
        public string StudentEmail { get; set; }
        public string StudentGender { get; set; }
        public string StudentIdentification { get; set; }
        public string StudentSchoolDistrict { get; set; }
        /// <summary>
        /// MetaDatas is the only member marked DoNotExport here. The Guid IDs above are not marked.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        public string Notes { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// The enrollments' students as EnrollmentStudentQuery gives them, a row for each active
        /// guardian of each one, in the guardians' order: the guardian's names and gender, the
        /// default address (its greeting as Greeting) and the first email and phone, defaults
        /// first, each with its type (looked up, so that one whose type is missing is still listed).
        /// </summary>
        public override List<EnrollmentGuardianQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The same Parameters, modifier and Selected are passed on, so filtering and selection
            // follow the student source exactly.
            var students = new EnrollmentStudentQuery().GetRawData(Parameters, modifier, Selected);
            // Null is passed on unchanged. An empty list does not return here: the batched queries
            // run with empty ID lists, and the method returns an empty list.
            if (students == null)
                return null;
            // If two enrollments share a student, that ID appears twice. This is harmless for
            // Contains, and each enrollment still gets its own guardian rows because the loop runs
            // per student row.
            var student_ids = students.Select(x => x.PersonID).ToList();
            var rows = new List<EnrollmentGuardianQuery>();
            using (PlatformDataContext dc = (PlatformDataContext)new Enrollment().GetDataContext())
            {
                // The Active filter and the Order sort run in the database. The later in-memory
                // Where keeps that order, which is why each student's guardians come out in Order.
                var guardians = dc.tw_Guardians.Where(g => g.Active && student_ids.Contains(g.GuardianOfPersonID)).OrderBy(g => g.Order).Select(g => new { g.GuardianOfPersonID, p = g.tw_Person }).ToList();
                // A person who is guardian to two students appears twice here, which does not
                // change the Contains results below.
                var person_ids = guardians.Select(x => x.p.PersonID).ToList();
                // There is no OrderBy, so if a person has more than one default address join, the
                // lookup at 145 takes whichever one the database returned first.
                var addresses = dc.tw_AddressJoins.Where(j => j.Default && person_ids.Contains(j.ParentID)).Select(j => new { j.ParentID, Type = dc.tw_AddressTypes.Where(t => t.AddressTypeID == j.AddressTypeID).Select(t => t.Title).FirstOrDefault(), a = j.tw_Address }).ToList();
                // OrderByDescending on Default puts true before false, so FirstOrDefault at 159
                // picks a default email whenever the person has one. Ties keep no defined order.
                var emails = dc.tw_EmailAddresses.Where(m => person_ids.Contains(m.ParentID)).OrderByDescending(m => m.Default).Select(m => new { m.ParentID, m.Email, Type = dc.tw_EmailTypes.Where(t => t.EmailTypeID == m.EmailTypeID).Select(t => t.Title).FirstOrDefault() }).ToList();
                // Phones are sorted the same way as emails. The number is read through the join's
                // tw_PhoneNumber, and the type title comes from a subquery.
                var phones = dc.tw_PhoneNumberJoins.Where(j => person_ids.Contains(j.ParentID)).OrderByDescending(j => j.Default).Select(j => new { j.ParentID, j.tw_PhoneNumber.Number, Type = dc.tw_PhoneNumberTypes.Where(t => t.PhoneNumberTypeID == j.PhoneNumberTypeID).Select(t => t.Title).FirstOrDefault() }).ToList();
                // The outer loop keeps the student query's row order, and the inner loop keeps
                // guardian Order within each student.
                foreach (var student in students)
                    foreach (var g in guardians.Where(x => x.GuardianOfPersonID == student.PersonID).Select(x => x.p))
                    {
                        // The enrollment's own columns, its PersonID (the student's) and StudentIdentification.
                        var row = new EnrollmentGuardianQuery();
                        row.CopyProperties(student);
                        // The student source uses unprefixed names such as Firstname and City, so
                        // each one is mapped here by hand to its Student-prefixed column. A new
                        // student column needs its own line here.
                        row.StudentFirstname = student.Firstname;
                        row.StudentLastname = student.Lastname;
                        row.StudentDateOfBirth = student.DateOfBirth;
                        row.StudentGender = student.Gender;
                        row.StudentAddress = student.Address;
                        row.StudentAddressLine1 = student.AddressLine1;
                        row.StudentAddressLine2 = student.AddressLine2;
                        row.StudentCity = student.City;
                        row.StudentRegion = student.Region;
                        row.StudentPostalCode = student.PostalCode;
                        row.StudentCountryCode = student.CountryCode;
                        row.StudentPhone = student.Phone;
                        row.StudentEmail = student.Email;
                        row.GuardianPersonID = g.PersonID;
                        row.GuardianFirstname = g.Firstname;
                        row.GuardianLastname = g.Lastname;
                        row.GuardianGender = g.Gender;
                        // When the guardian has no default address, every guardian address field
                        // and Greeting stay null.
                        var address = addresses.FirstOrDefault(x => x.ParentID == g.PersonID);
                        if (address != null)
                        {
                            var a = address.a;
                            row.GuardianAddressType = address.Type;
                            row.GuardianAddressLine1 = a.Address1;
                            row.GuardianAddressLine2 = a.Address2;
                            row.GuardianCity = a.City;
                            row.GuardianRegion = a.Region;
                            row.GuardianPostalCode = a.PostalCode;
                            row.GuardianCountryCode = a.CountryCode;
                            // For example, Address1 "12 Oak St", Address2 null, City
                            // "Springfield", Region "IL" and PostalCode "62701" give "12 Oak St,
                            // Springfield, IL 62701". If Region and PostalCode are both empty, the
                            // trimmed part is "" and the filter drops it.
                            row.GuardianAddress = string.Join(", ", new[] { a.Address1, a.Address2, a.City, (a.Region + " " + a.PostalCode).Trim() }.Where(x => !string.IsNullOrEmpty(x)));
                            // A non-empty GreetingOverride takes precedence over the address's own
                            // Greeting.
                            row.Greeting = string.IsNullOrEmpty(a.GreetingOverride) ? a.Greeting : a.GreetingOverride;
                        }
                        var email = emails.FirstOrDefault(x => x.ParentID == g.PersonID);
                        // If no email is found, both the address and its type stay null.
                        row.GuardianEmail = email == null ? null : email.Email;
                        row.GuardianEmailType = email == null ? null : email.Type;
                        var phone = phones.FirstOrDefault(x => x.ParentID == g.PersonID);
                        // If no phone is found, both the number and its type stay null.
                        row.GuardianPhone = phone == null ? null : phone.Number;
                        row.GuardianPhoneType = phone == null ? null : phone.Type;
                        rows.Add(row);
                    }
            }
            // Every query was materialized with ToList and read inside the using block, so the
            // rows stay usable after the context is disposed.
            return rows;
        }

        #endregion

    }
}

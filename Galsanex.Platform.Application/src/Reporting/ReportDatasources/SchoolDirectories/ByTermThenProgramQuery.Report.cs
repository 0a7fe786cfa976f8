/*
 * Builds the flat student and relative rows of a school directory. Run asks
 * Enrollment.App.CreateSuperTermAndTermLogicForEnrollments for the enrollment IDs of the chosen
 * terms and programs, narrows them, and outer-joins each student to their relatives. It then loads
 * default addresses, active phones and emails for all those people in three batched queries and
 * projects one FlatStudentParent per student and relative, numbering students within each program
 * at the end. ValidateParameters and Run both default an empty term type, so calling
 * ValidateParameters first decides which default Run sees. CopyTo copies same-named properties
 * between objects by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByTermThenProgramQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, FlatStudentParent>
    {
        public class Parameters
        {
            /// <summary>
            /// Required by ValidateParameters when ChooseTermType is anything other than "By Term";
            /// also passed to the enrollment helper.
            /// </summary>
            public Guid? SuperTermID { get; set; }
            /// <summary>
            /// Required when ChooseTermType is "By Term"; when the type is empty, Run picks "By
            /// Term" only if this has a value.
            /// </summary>
            public Guid? TermID { get; set; }
            public string RunOnDate { get; set; }
            /// <summary>
            /// Passed to the enrollment helper together with ProgramID, ProgramGroupID,
            /// StartProgramID and EndProgramID.
            /// </summary>
            public string ChooseProgramType { get; set; }
            /// <summary>
            /// Compared with the exact text "By Term"; ValidateParameters treats any other
            /// non-empty value as a school-year run.
            /// </summary>
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            /// <summary>
            /// When set, keeps only that enrollment, and only if the helper also returned it.
            /// </summary>
            public Guid? EnrollmentID { get; set; }
            public bool ShowAllPhones { get; set; }
            public bool ShowStudentBirthday { get; set; }
            public bool ShowAllPhoneAndEmail { get; set; }
            public string ReportTitle { get; set; }
            /// <summary>
            /// When set, keeps only enrollments whose admission is in this district.
            /// </summary>
            public Guid? SchoolDistrictID { get; set; }
            public Guid? FilterID { get; set; }
            public DateTime? BeginDate { get; set; }
            public DateTime? EndDate { get; set; }
            public Guid? CampaignID { get; set; }
            /// <summary>
            /// When false, students and relatives marked HideFromPublicDirectories are dropped. A
            /// student whose only relative is hidden still gets one row with empty parent fields.
            /// </summary>
            public bool IncludeDoNotPublish { get; set; }
            public string Month { get; set; }
            /// <summary>
            /// Null counts as false, because Run passes ShowAttritionStudents == true.
            /// </summary>
            public bool? ShowAttritionStudents { get; set; }

            /// <summary>
            /// These nine flags go to the enrollment helper in declaration order. Run sets
            /// StudentswhoCompletedAcademicYearandContinuedOn and
            /// StudentswhoCompletedTermandContinuedOn when no term type was chosen.
            /// </summary>
            public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
            public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
            public bool Inmiddleofaterm { get; set; }
            public bool Attheendofatermbutnotinnextterminacademic { get; set; }
            public bool StudentswhoCompletedTermandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTerm { get; set; }
            public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
            public bool InmiddleoftheTerm { get; set; }

            /// <summary>
            /// This only works for the Flat student parent
            /// </summary>
            public bool HideParentAddressIfIdenticalToStudentAddress { get; set; }
            public Guid? GraduationProgramOfStudyID { get; set; }
            public string HeaderType { get; set; }
            public string CertificateTitleSource { get; set; }
            public string CustomCertificateTitle { get; set; }
            public string ProgramTitleSource { get; set; }
            public string CustomProgramTitle { get; set; }
            public string AwardDateToUse { get; set; }
            public string CustomAwardDate { get; set; }
        }

        /// <summary>
        /// Fills an empty ChooseTermType on the Parameters object itself, then requires TermID for
        /// "By Term" or SuperTermID for any other type.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // Because this writes into Parameters, a later Run sees "By Term" and skips both its
            // own choice between term and school year and its continued-on flags.
            if (string.IsNullOrEmpty(Parameters.ChooseTermType))
                Parameters.ChooseTermType = "By Term";

            //Validate School Year or Term
            if (Parameters.ChooseTermType == "By Term")
            {
                if (!Parameters.TermID.HasValue)
                    Results.AddResult("TermID", "Please select a term!");
            }
            else
            {
                if (!Parameters.SuperTermID.HasValue)
                    Results.AddResult("SuperTermID", "Please select a school year!");
            }
            

            return Results;
        }

        /// <summary>
        /// One row per student and relative (a student with none gets one row without parent
        /// fields) for the enrollments of the chosen terms and programs
        /// (Enrollment.App.CreateSuperTermAndTermLogicForEnrollments; ShowAttritionStudents keeps
        /// every enrollment), ordered by program, student last and first name. With no term type
        /// chosen, the term is used when given, else the school year, with the students who
        /// completed it and continued on. People hidden from public directories are left out
        /// unless IncludeDoNotPublish; SchoolDistrictID keeps the students of that district.
        /// </summary>
        public override List<FlatStudentParent> Run(Parameters Parameters)
        {
            // Runs only when ValidateParameters has not already filled the type; the defaults are
            // written back into the caller's Parameters. Example: an empty TermID with SuperTermID
            // set gives "By Academic Year", with both continued-on flags true.
            if (string.IsNullOrEmpty(Parameters.ChooseTermType))
            {
                Parameters.ChooseTermType = Parameters.TermID.HasValue ? "By Term" : "By Academic Year";
                Parameters.StudentswhoCompletedTermandContinuedOn = Parameters.StudentswhoCompletedAcademicYearandContinuedOn = true;
            }
            // Every query below is turned into a list or lookup before this block ends, since the
            // context is disposed at its close.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Addresses, phones and emails are attached to an owner by ParentID and
                // ParentSystemClassID, so this class id keeps only those that belong to people.
                int person_class = new Person().GetSystemClassId();
                // Returns the enrollment IDs for the term or school year and the program
                // selection; the result is used inside the SQL below through Contains.
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, Parameters.RunOnDate,
                    Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
                    Parameters.StudentswhoCompletedAcademicYearandContinuedOn, Parameters.StudentswhoGraduatedatendofTermOrAcademicYear,
                    Parameters.StudentleftafterCompletingAcademicSchoolYearDidntGraduate, Parameters.Inmiddleofaterm,
                    Parameters.Attheendofatermbutnotinnextterminacademic, Parameters.StudentswhoCompletedTermandContinuedOn,
                    Parameters.StudentswhoGraduatedatendofTerm, Parameters.StudentleftaftercompletingTermDidntGraduate,
                    Parameters.InmiddleoftheTerm, Parameters.ShowAttritionStudents == true);
                // Still a deferred query. It is composed into the row query and, through students,
                // into the people set, so each filter here also limits whose contact details are
                // loaded.
                var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID) && (Parameters.EnrollmentID == null || e.EnrollmentID == Parameters.EnrollmentID)
                    && (Parameters.IncludeDoNotPublish || !e.tw_Admission.tw_Student.tw_Person.HideFromPublicDirectories)
                    && (Parameters.SchoolDistrictID == null || e.tw_Admission.SchoolDistrictID == Parameters.SchoolDistrictID));
                // Not j.tw_Person here: LINQ to SQL would reuse that join for pj.tw_Person below, without the outer join's null test.
                var relatives = ctx.tw_PersonJoins.Where(j => Parameters.IncludeDoNotPublish || !ctx.tw_Persons.Any(p => p.PersonID == j.PersonID && p.HideFromPublicDirectories));
                // DefaultIfEmpty makes this a left join: a student with two relatives gives two
                // rows, and one with none gives a single row whose pj, pp and rel are null. A
                // student with several enrollments is repeated once per enrollment.
                var rows = (from e in enrollments
                            let s = e.tw_Admission.tw_Student
                            from pj in relatives.Where(j => j.OtherPersonID == s.PersonID).DefaultIfEmpty()
                            select new
                            {
                                // st and rel are looked up by subquery, so a missing super term or
                                // relative type leaves them null instead of dropping the row.
                                t = e.tw_TermJoinProgram.tw_Term, pr = e.tw_TermJoinProgram.tw_Program, s, sp = s.tw_Person, pj, pp = pj.tw_Person,
                                st = ctx.tw_SuperTerms.FirstOrDefault(x => x.SuperTermID == e.tw_TermJoinProgram.tw_Term.SuperTermID),
                                rel = ctx.tw_RelativeTypes.FirstOrDefault(x => x.RelativeTypeID == pj.RelativeTypeID),
                                district = e.tw_Admission.tw_SchoolDistrict.Title
                            }).ToList();
                // Student person IDs of the kept enrollments, left as a query so it runs as part
                // of the people set.
                var students = enrollments.Select(e => e.tw_Admission.tw_Student.PersonID);
                // Students plus every kept relative of those students. Concat may repeat an ID,
                // which has no effect because the set is only tested with Contains.
                var people = students.Concat(relatives.Where(j => students.Contains(j.OtherPersonID)).Select(j => j.PersonID)).Inline();
                // Only default address joins are loaded. The lookup maps a person ID to their
                // addresses and gives an empty sequence for a person with none, so FirstOrDefault
                // below yields null.
                var addresses = ctx.tw_AddressJoins.Where(j => j.ParentSystemClassID == person_class && j.Default && people.Contains(j.ParentID)).Select(j => new { j.ParentID, j.tw_Address }).ToList().ToLookup(x => x.ParentID, x => x.tw_Address);
                // Only active numbers are loaded. Sorting on Default descending puts default
                // numbers first, and ToLookup keeps that order within each person, so the first
                // entry is the default number when there is one, else another active number.
                var phones = ctx.tw_PhoneNumberJoins.Where(j => j.ParentSystemClassID == person_class && j.tw_PhoneNumber.Active && people.Contains(j.ParentID)).OrderByDescending(j => j.Default)
                    .Select(j => new { j.ParentID, j.tw_PhoneNumber, Type = j.tw_PhoneNumberType.Title }).ToList().ToLookup(x => x.ParentID);
                // Default addresses are sorted first in the same way, so the first entry per
                // person is the primary email.
                var emails = ctx.tw_EmailAddresses.Where(m => m.ParentSystemClassID == person_class && people.Contains(m.ParentID)).OrderByDescending(m => m.Default).ToList().ToLookup(m => m.ParentID);
                // Example: number "555-0100" with extension "12" gives "555-0100 x12"; a null or
                // empty extension gives the number alone.
                Func<string, string, string> phone = (n, x) => string.IsNullOrEmpty(x) ? n : n + " x" + x;
                // Joins the non-empty parts with commas, with region and postal code sharing one
                // part. Example: "12 Main St", no Address2, "Springfield", "IL", "62701" gives "12
                // Main St, Springfield, IL 62701".
                Func<tw_Address, string> display = a => a == null ? null : string.Join(", ", new[] { a.Address1, a.Address2, a.City, (a.Region + " " + a.PostalCode).Trim() }.Where(x => !string.IsNullOrEmpty(x)));
                // Takes the first of the person's active phones whose type title matches exactly,
                // default numbers first, and returns null for the no-relative row. Used only for
                // the parent's home, cell and work numbers.
                Func<Guid?, string, string> phone_of_type = (id, type) => id == null ? null : phones[id.Value].Where(x => x.Type == type).Select(x => phone(x.tw_PhoneNumber.Number, x.tw_PhoneNumber.Extension)).FirstOrDefault();

                var result = new List<FlatStudentParent>();
                // Sorting happens in memory after the join. OrderBy is stable, so rows with equal
                // program order and name, such as one student's relatives, keep the order the
                // query returned.
                foreach (var r in rows.OrderBy(r => r.pr.Order).ThenBy(r => r.sp.Lastname).ThenBy(r => r.sp.Firstname))
                {
                    // Null on the row of a student without relatives; every parent lookup below
                    // checks it first.
                    Guid? parent_id = r.pp == null ? (Guid?)null : r.pp.PersonID;
                    var sa = addresses[r.sp.PersonID].FirstOrDefault();
                    var pa = parent_id == null ? null : addresses[parent_id.Value].FirstOrDefault();
                    // Taken before the hide rule below, so a shared address still fills
                    // HouseholdAddressID after the parent address is blanked.
                    var household = sa ?? pa;
                    // Compares address records, not text: when student and parent join the same
                    // AddressID, the parent's address fields come out empty on that row.
                    if (Parameters.HideParentAddressIfIdenticalToStudentAddress && sa != null && pa != null && sa.AddressID == pa.AddressID) pa = null;
                    // First in default-first order, so this is the default active number when
                    // there is one.
                    var sphone = phones[r.sp.PersonID].FirstOrDefault();
                    var pphone = parent_id == null ? null : phones[parent_id.Value].FirstOrDefault();
                    var semail = emails[r.sp.PersonID].FirstOrDefault();
                    var pemail = parent_id == null ? null : emails[parent_id.Value].FirstOrDefault();
                    // StudentPhonesDisplay lists every active student number as "Type: number",
                    // e.g. "Home: 555-0100, Cell: 555-0101 x2". CellPhoneNumber falls back to a
                    // "Mobile" number. ParentGuardianType and RelationTitle both take the relative
                    // type title. IsEmergency and CanPickup are "Yes" or "No", or null on the
                    // no-relative row. The DoNotPublish flags are only copied from the address,
                    // phone and email records; rows are not filtered on them.
                    result.Add(new FlatStudentParent
                    {
                        SuperTermID = r.t.SuperTermID, SuperTermTitle = r.st == null ? null : r.st.Title,
                        TermID = r.t.TermID, TermTitle = r.t.Title, TermCode = r.t.Code, TermBeginDate = r.t.BeginDate.ToDateTimeNullable(), TermEndDate = r.t.EndDate.ToDateTimeNullable(),
                        ProgramID = r.pr.ProgramID, ProgramTitle = r.pr.Title, ProgramAbbreviation = r.pr.Abbreviation, ProgramOrder = r.pr.Order,
                        StudentID = r.s.StudentID, StudentTitle = r.sp.Lastname + ", " + r.sp.Firstname, StudentFirstName = r.sp.Firstname, StudentLastName = r.sp.Lastname, StudentDob = r.sp.DateOfBirth.ToDateTimeNullable(),
                        StudentAddressDisplay = display(sa), StudentAddress1 = sa?.Address1, StudentAddress2 = sa?.Address2, StudentCity = sa?.City, StudentRegion = sa?.Region,
                        StudentPostalCode = sa?.PostalCode, StudentCountryCode = sa?.CountryCode, StudentAddressDoNotPublish = sa != null && sa.DoNotPublish,
                        StudentPhonesDisplay = string.Join(", ", phones[r.sp.PersonID].Select(x => x.Type + ": " + phone(x.tw_PhoneNumber.Number, x.tw_PhoneNumber.Extension))),
                        StudentPrimaryPhone = sphone == null ? null : phone(sphone.tw_PhoneNumber.Number, sphone.tw_PhoneNumber.Extension), StudentPhoneDoNotPublish = sphone != null && sphone.tw_PhoneNumber.DoNotPublish,
                        StudentPrimaryEmail = semail?.Email, StudentEmailAddressDoNotPublish = semail != null && semail.DoNotPublish,
                        ParentID = parent_id, ParentTitle = r.pp == null ? null : r.pp.Lastname + ", " + r.pp.Firstname, ParentFirstName = r.pp?.Firstname, ParentLastName = r.pp?.Lastname, ParentDob = r.pp?.DateOfBirth.ToDateTimeNullable(),
                        ParentAddressDisplay = display(pa), ParentAddress1 = pa?.Address1, ParentAddress2 = pa?.Address2, ParentCity = pa?.City, ParentRegion = pa?.Region,
                        ParentPostalCode = pa?.PostalCode, ParentCountryCode = pa?.CountryCode, ParentAddressDoNotPublish = pa != null && pa.DoNotPublish,
                        ParentPrimaryPhone = pphone == null ? null : phone(pphone.tw_PhoneNumber.Number, pphone.tw_PhoneNumber.Extension), ParentPrimaryPhoneType = pphone?.Type,
                        ParentPrimaryPhoneDoNotPublish = pphone != null && pphone.tw_PhoneNumber.DoNotPublish, ParentPrimaryEmail = pemail?.Email, ParentPrimaryEmailDoNotPublish = pemail != null && pemail.DoNotPublish,
                        HomePhoneNumber = phone_of_type(parent_id, "Home"), CellPhoneNumber = phone_of_type(parent_id, "Cell") ?? phone_of_type(parent_id, "Mobile"), WorkPhoneNumber = phone_of_type(parent_id, "Work"),
                        ParentGuardianType = r.rel?.Title, RelationTitle = r.rel?.Title, IsGuardian = r.pj != null && r.pj.IsGuardian,
                        IsEmergency = r.pj == null ? null : (r.pj.IsEmergency ? "Yes" : "No"), CanPickup = r.pj == null ? null : (r.pj.CanPickup ? "Yes" : "No"),
                        HouseholdAddressID = household?.AddressID, SchoolDistrictTitle = r.district
                    });
                }
                // Groups by ProgramID across all terms in the result, so a program that appears in
                // two terms is numbered as one list.
                foreach (var program in result.GroupBy(x => x.ProgramID))
                {
                    // All rows of one student share one number, starting at 1. Example: Ada with
                    // two relatives followed by Ben gives 1, 1, 2.
                    var program_students = program.Select(x => x.StudentID).Distinct().ToList();
                    foreach (var row in program) row.StudentProgramRowNumber = program_students.IndexOf(row.StudentID) + 1;
                }
                return result;
            }
        }

        /// <summary>
        /// A new T with each of its writable properties set from the property of the same name on
        /// From (the directory rows share their field names).
        /// </summary>
        internal static T CopyTo<T>(object From) where T : new()
        {
            var to = new T();
            // Only writable properties of T are filled; any without a match keep whatever new T()
            // gave them.
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                // Looked up by name on the runtime type of From, which must not be null.
                var f = From.GetType().GetProperty(p.Name);
                // The types must be assignable: a Guid source fills a Guid? target, but a Guid?
                // source is skipped for a Guid target.
                if (f != null && p.PropertyType.IsAssignableFrom(f.PropertyType)) p.SetValue(to, f.GetValue(From));
            }
            return to;
        }
    }

    /// <summary>
    /// One row per student and relative as built by Run; the student, term and program fields
    /// repeat on each relative's row.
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
        public int ProgramOrder { get; set; }

        /// <summary>
        /// Set after all rows are built: the student's 1-based place among the distinct students of
        /// the program.
        /// </summary>
        public int StudentProgramRowNumber { get; set; }

        public Guid? StudentID { get; set; }
        /// <summary>
        /// Written as "Lastname, Firstname"; ParentTitle uses the same form.
        /// </summary>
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
        /// <summary>
        /// The default active number, else another active one, with " x" and the extension appended
        /// when there is one.
        /// </summary>
        public string StudentPrimaryPhone { get; set; }
        public string StudentPrimaryEmail { get; set; }
        public DateTime? StudentDob { get; set; }

        /// <summary>
        /// Null, with every other parent field empty, on the row of a student without relatives.
        /// </summary>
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
        /// <summary>
        /// The student's default address, else the parent's, even when the parent address fields
        /// are blanked as duplicates.
        /// </summary>
        public Guid? HouseholdAddressID { get; set; }
        public decimal? GiftAmount { get; set; }
        public decimal? PledgeAmount { get; set; }
        public decimal? GiftTotal { get; set; }
        public decimal? PledgeTotal { get; set; }
        public string DateDescription { get; set; }
        /// <summary>
        /// "Yes" or "No" from the relationship record, or null when there is no relative; CanPickup
        /// follows the same rule.
        /// </summary>
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        /// <summary>
        /// Falls back to a number typed "Mobile" when the parent has no "Cell" number.
        /// </summary>
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        /// <summary>
        /// This comes from the flat relationship record.
        /// </summary>
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }

        public bool ParentAddressDoNotPublish { get; set; }
        public bool ParentPrimaryEmailDoNotPublish { get; set; }
        public bool ParentPrimaryPhoneDoNotPublish { get; set; }
        public bool StudentAddressDoNotPublish { get; set; }
        public bool StudentPhoneDoNotPublish { get; set; }
        public bool StudentEmailAddressDoNotPublish { get; set; }

        /// <summary>
        /// Title of the school district on the enrollment's admission.
        /// </summary>
        public string SchoolDistrictTitle { get; set; }
    }

    /// <summary>
    /// Has most of FlatStudentParent's property names and types, so CopyTo can fill it from a flat
    /// row. Copying drops ProgramOrder and StudentProgramRowNumber and leaves AddressID,
    /// AddressOrder and the relative lists at their defaults.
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
        public int AddressOrder { get; set; }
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
        /// <summary>
        /// This comes from the flat relationship record.
        /// </summary>
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }

        //This is not set in anything. It is here to satisfy the student full report as guardian/relationship to the current
        //student on the full report.
        public List<StudentForFullSubItem> StudentPhoneAndEmails { get; set; }

        //This is not set in anything. It is here to satisfy the student full report as guardian/relationship to the current
        //student on the full report.
        public string RightParentTitle { get; set; }

        /// <summary>
        /// Nested rows of this same type; CopyTo from a FlatStudentParent leaves them null, since
        /// the flat row has no such lists.
        /// </summary>
        public List<StudentForFull> Relatives { get; set; }
        public List<StudentForFull> LeftRelatives { get; set; }
        public List<StudentForFull> RightRelatives { get; set; }
    }

    public class StudentForFullSubItem
    {
        public string DisplayTitle { get; set; }
        public string RightDisplayTitle { get; set; }
    }
}

/*
 * Builds a family directory report from the rows returned by ByTermThenProgramQuery.
 * ValidateParameters fills in a default term choice and then demands either a term or a school
 * year. Run passes its parameters through CopyTo into that query and groups the rows by household.
 * It turns each household's rows into guardian and student lists and adds cross-reference groups.
 * It then sorts all groups by last name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;



using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    /// <summary>
    /// Takes Parameters as input and yields one MainGroup per directory entry, counting both
    /// household groups and "see also" entries.
    /// </summary>
    public class ByLastnameAndFamilyQuery : GalsanexReportDatasourceBase<ByLastnameAndFamilyQuery.Parameters, ByLastnameAndFamilyObjects.MainGroup>
    {
        public class Parameters
        {
            public Guid? SuperTermID { get; set; }
            public Guid? TermID { get; set; }
            public string RunOnDate { get; set; }
            public string ChooseProgramType { get; set; }
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public string ReportTitle { get; set; }
            public bool? ShowAttritionStudents { get; set; }
            public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
            public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
            public bool Inmiddleofaterm { get; set; }
            public bool Attheendofatermbutnotinnextterminacademic { get; set; }
            public bool StudentswhoCompletedTermandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTerm { get; set; }
            public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
            public bool InmiddleoftheTerm { get; set; }
            public bool ExceptionNumber2 { get; set; }
        }

        /// <summary>
        /// Writes the "By Term" default back into the passed object, so a Run on the same object
        /// afterwards sees that value too.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = ValidationResultCollection.Success;

            if (string.IsNullOrEmpty(Parameters.ChooseTermType))
                Parameters.ChooseTermType = "By Term";            

            // Only the exact, case-sensitive text "By Term" asks for a term; any other value
            // requires a school year instead.
            if (Parameters.ChooseTermType == "By Term")
            {
                if (!Parameters.TermID.HasValue)
                    result.AddResult("TermID", "Please select a term!");
            }
            else
            {
                if (!Parameters.SuperTermID.HasValue)
                    result.AddResult("SuperTermID", "Please select a school year!");
            }
             
            return result;
        }

        /// <summary>
        /// One group per household of the directory rows (ByTermThenProgramQuery, with this term
        /// choice and these attrition flags) under its students' last name: the students and the
        /// guardians with their phones and emails; the address stands once on the group when every
        /// guardian shares it. A guardian of another last name also gets a "see also" group under
        /// that name pointing at this one.
        /// </summary>
        public override List<ByLastnameAndFamilyObjects.MainGroup> Run(Parameters Parameters)
        {
            var rows = new ByTermThenProgramQuery().Run(ByTermThenProgramQuery.CopyTo<ByTermThenProgramQuery.Parameters>(Parameters));
            var groups = new List<ByLastnameAndFamilyObjects.MainGroup>();
            // Rows with no HouseholdAddressID are keyed by StudentID, so such a student gets a
            // household group of their own.
            foreach (var household in rows.GroupBy(x => x.HouseholdAddressID ?? x.StudentID))
            {
                // The group's last name comes from whichever row is first in the household, with
                // null turned into "" so sorting and the first-letter logic still work.
                string lastname = household.First().StudentLastName ?? "";
                // Guardian rows repeat once per student, so they are collapsed by ParentID,
                // keeping the first row. Order is the position after that collapse. Only non-empty
                // phones are kept: with just a home number set, the list holds one Phone whose
                // display reads "Home: " plus the number.
                var guardians = household.Where(x => x.ParentID.HasValue && x.IsGuardian).GroupBy(x => x.ParentID).Select(x => x.First()).Select((x, i) => new ByLastnameAndFamilyObjects.Guardian
                {
                    GuardianID = x.ParentID.Value, Fullname = x.ParentTitle, Lastname = x.ParentLastName, Firstname = x.ParentFirstName, Order = i, Address = x.ParentAddressDisplay,
                    Phones = new[] { new { Type = "Home", Number = x.HomePhoneNumber }, new { Type = "Cell", Number = x.CellPhoneNumber }, new { Type = "Work", Number = x.WorkPhoneNumber } }
                        .Where(p => !string.IsNullOrEmpty(p.Number)).Select(p => new ByLastnameAndFamilyObjects.Phone { Type = p.Type, Number = p.Number, PhoneNumberDisplay = p.Type + ": " + p.Number }).ToList(),
                    EmailAddresses = string.IsNullOrEmpty(x.ParentPrimaryEmail) ? new List<ByLastnameAndFamilyObjects.EmailAddress>()
                        : new List<ByLastnameAndFamilyObjects.EmailAddress> { new ByLastnameAndFamilyObjects.EmailAddress { Email = x.ParentPrimaryEmail, EmailDisplay = x.ParentPrimaryEmail } }
                }).ToList();
                // True when there is at least one guardian and every address equals the first one,
                // which includes all of them being null. Two guardians at one address give true.
                bool shared = guardians.Count > 0 && guardians.All(g => g.Address == guardians[0].Address);
                // When the address is shared it is shown once on the group, so each guardian hides
                // their own copy.
                guardians.ForEach(g => { g.ShowAddress = !shared && !string.IsNullOrEmpty(g.Address); g.ShowPhones = g.Phones.Count > 0; g.ShowEmailAddresses = g.EmailAddresses.Count > 0; });
                var group = new ByLastnameAndFamilyObjects.MainGroup
                {
                    GroupID = household.Key.ToString(), Lastname = lastname, FirstLetterOfLastName = lastname.Length > 0 ? lastname.Substring(0, 1).ToUpper() : "",
                    ShowNormal = true, ShowGroupAddress = shared && !string.IsNullOrEmpty(guardians[0].Address), GroupAddress = shared ? guardians[0].Address : null, Guardians = guardians,
                    Students = household.GroupBy(x => x.StudentID).Select(x => x.First()).Select(x => new ByLastnameAndFamilyObjects.Student
                    { StudentID = x.StudentID.Value, Firstname = x.StudentFirstName, Program = x.ProgramTitle, ProgramOrder = x.ProgramOrder }).ToList()
                };
                // Display is set after the list exists, using each student's first name and
                // program.
                group.Students.ForEach(s => s.Display = MakeStudentDisplay(s));
                groups.Add(group);
                // A guardian whose non-empty last name differs, by case-sensitive comparison, from
                // the household's name gets a cross-reference entry under their own name. The
                // entry reuses the household's GroupID. The empty check keeps Substring(0, 1) from
                // failing.
                groups.AddRange(guardians.Where(g => !string.IsNullOrEmpty(g.Lastname) && g.Lastname != lastname).Select(g => new ByLastnameAndFamilyObjects.MainGroup
                {
                    GroupID = household.Key.ToString(), Lastname = g.Lastname, FirstLetterOfLastName = g.Lastname.Substring(0, 1).ToUpper(),
                    ShowSeeAlso = true, SeeAlsoDescription = $"{g.Firstname} {g.Lastname}, see {lastname}"
                }));
            }
            // False sorts before true, so under the same last name the household groups come
            // before the "see also" entries.
            return groups.OrderBy(x => x.Lastname).ThenBy(x => x.ShowSeeAlso).ToList();
        }

        string MakeStudentDisplay(ByLastnameAndFamilyObjects.Student student)
        {
            // A student named Ann in a program titled "Grade 3" displays as "Ann (Grade 3)".
            return $"{student.Firstname} ({student.Program})";
        }
    }
}

/*
 * Nested, data-only classes describe a school directory arranged by last name, and the outer class
 * serves only as their namespace. A MainGroup collects the students and guardians under one last
 * name, and each Guardian in turn holds lists of Phone and EmailAddress entries. Boolean Show
 * flags sit beside the values they govern, so that whoever fills these objects decides what the
 * report displays. No shown code creates or fills them.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    /// <summary>
    /// Only the nested types carry data, and the empty constructor adds no state.
    /// </summary>
    public class ByLastnameAndFamilyObjects
    {
        public ByLastnameAndFamilyObjects()
        {
        }

        /// <summary>
        /// FirstLetterOfLastName and Lastname are separate strings that nothing here keeps
        /// consistent with each other.
        /// </summary>
        public class MainGroup
        {
            public string GroupID { get; set; }
            public string FirstLetterOfLastName { get; set; }
            public string Lastname { get; set; }
            public bool ShowGroupAddress { get; set; }
            public string GroupAddress { get; set; }
            public bool ShowNormal { get; set; }
            public bool ShowSeeAlso { get; set; }
            public string SeeAlsoDescription { get; set; }
            /// <summary>
            /// Neither list is initialized here, so both stay null until the filling code assigns
            /// them.
            /// </summary>
            public List<Student> Students { get; set; }
            public List<Guardian> Guardians { get; set; }
        }

        public class Student
        {
            /// <summary>
            /// Student has both StudentID and PersonID, while SeeAlsoStudent below has only
            /// StudentID and adds Lastname.
            /// </summary>
            public Guid StudentID { get; set; }
            public Guid PersonID { get; set; }
            public string Firstname { get; set; }
            public int ProgramOrder { get; set; }
            public string Program { get; set; }
            public string Display { get; set; }
        }

        public class SeeAlsoStudent
        {
            public Guid StudentID { get; set; }
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public int ProgramOrder { get; set; }
            public string Program { get; set; }
        }

        public class Guardian
        {
            public Guid GuardianID { get; set; }
            public string Fullname { get; set; }
            public string Lastname { get; set; }
            public string Firstname { get; set; }
            public int RelativeTypeOrder { get; set; }
            public string Gender { get; set; }
            public bool ShowAddress { get; set; }
            /// <summary>
            /// This is the one nullable ID in Guardian, so a guardian can lack a default address
            /// while Address holds text.
            /// </summary>
            public Guid? DefaultAddressID { get; set; }
            public string Address { get; set; }
            public bool ShowPhones { get; set; }
            /// <summary>
            /// Like EmailAddresses below, this list is null until assigned, whatever ShowPhones
            /// says.
            /// </summary>
            public List<Phone> Phones { get; set; }
            public bool ShowEmailAddresses { get; set; }
            public List<EmailAddress> EmailAddresses { get; set; }
            public int Order { get; set; }
        }

        public class Phone
        {
            /// <summary>
            /// The raw Number and its display form are stored separately, and nothing here derives
            /// one from the other.
            /// </summary>
            public string PhoneNumberDisplay { get; set; }
            public string Number { get; set; }
            public string Type { get; set; }
        }


        public class EmailAddress
        {
            public string Email { get; set; }
            public string Type { get; set; }
            public string EmailDisplay { get; set; }
        }

    }
}

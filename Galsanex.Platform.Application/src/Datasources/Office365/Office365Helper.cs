/*
 * Supplies configuration and row data for an Office365 roster export. Office365Helper reads the
 * export folder, the connection values (including an SSH host key fingerprint) and the port from
 * appSettings on every access, with no caching and no defaults.
 * Office365StudentEnrollmentDatasource builds one row per course registration in the configured
 * super term. When a client setting allows it, it then appends one row per program enrollment, and
 * every row carries the client's school ID. Office365TeacherRosterDatasource declares only its
 * columns and identity here and overrides no data method.
 */
using System;
using System.Configuration;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Enrollment = Galsanex.Platform.Application.Enrollment;

namespace Galsanex.Platform.Application.Datasources.Office365
{
    /// <summary>
    /// Static accessors over appSettings. A missing key gives null for each string property.
    /// </summary>
    public class Office365Helper
    {
        public const string _OFFICE365_OUTPUT_PATH_KEY = "Galsanex.Platform.Application.Office365.ExportLocation";

        public const string _OFFICE365_HOSTNAME_KEY = "Galsanex.Platform.Application.Office365.HostName";
        public const string _OFFICE365_USERNAME_KEY = "Galsanex.Platform.Application.Office365.UserName";
        public const string _OFFICE365_PASSWORD_KEY = "Galsanex.Platform.Application.Office365.Password";
        public const string _OFFICE365_HOSTKEY_KEY = "Galsanex.Platform.Application.Office365.SshHostKeyFingerprint";
        public const string _OFFICE365_PORT_KEY = "Galsanex.Platform.Application.Office365.Port";


        public static string Office365OutputPath
        {
            get
            {
                string path = ConfigurationManager.AppSettings[_OFFICE365_OUTPUT_PATH_KEY];

                return path;
            }

        }


        public static string Office365Hostname
        {
            get
            {
                string test = System.Configuration.ConfigurationManager.AppSettings[_OFFICE365_HOSTNAME_KEY];

                return test;
            }
        }


        public static string Office365UserName
        {
            get
            {
                string test = ConfigurationManager.AppSettings[_OFFICE365_USERNAME_KEY];

                return test;
            }
        }

        public static string Office365Password
        {
            get
            {
                string test = ConfigurationManager.AppSettings[_OFFICE365_PASSWORD_KEY];

                return test;
            }
        }

        public static string Office365HostKey
        {
            get
            {
                string test = ConfigurationManager.AppSettings[_OFFICE365_HOSTKEY_KEY];

                return test;
            }
        }

        public static int Office365Port
        {
            get
            {
                // Convert.ToInt32 turns a null (missing) setting into 0 and throws FormatException
                // on non-numeric text, so the port is 0 when the key is absent.
                int test = Convert.ToInt32(ConfigurationManager.AppSettings[_OFFICE365_PORT_KEY]);

                return test;
            }
        }
    }

    /// <summary>
    /// Describes the section-to-teacher columns. Its generic argument is Person, while its ViewName
    /// is StudentView.
    /// </summary>
    public class
        Office365TeacherRosterDatasource : GalsanexDatasourceBase<Galsanex.Platform.Application.Person,
            Office365TeacherRosterDatasource, Office365TeacherRosterDatasource>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("6E1889E7-91F5-4303-BDFB-201C6A89A02C");
        }

        public override string DatasourceTitle()
        {
            return "Office365: Sections";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        [NiceName("Section SIS ID")]
        public string section_id { get; set; }

        [NiceName("SIS ID")]
        public string teacher_id { get; set; }


        [NiceName("INFO: Course Title")]
        public string course_name { get; set; }

        [NiceName("INFO: Teacher First Name")]
        public string teacher_first_name { get; set; }

        [NiceName("INFO: Teacher Last Name")]
        public string teacher_last_name { get; set; }

        [NiceName("INFO: School SIS ID")]
        public string school_id { get; set; }


    }

    public class
        Office365StudentEnrollmentDatasource : GalsanexDatasourceBase<Student, Office365StudentEnrollmentDatasource,
            Office365StudentEnrollmentDatasource>
    {
        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        /// <summary>
        /// Runs two LINQ to SQL queries against one data context and merges them into one list. The
        /// course rows come first, and the program rows follow only when the client setting is on.
        /// Each part is sorted on its own, so program rows are never interleaved with course rows.
        /// </summary>
        public override System.Collections.Generic.List<Office365StudentEnrollmentDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, System.Collections.Generic.List<Guid> Selected)
        {
            // The client GUID is lowercased once and used as school_id on every row, so all rows
            // share one school.
            string jalmevo_school_id = ClientSettingBase<Guid, JalmeVoClientID>.GetValue().ToString().ToLower();
            Guid? supertermid = ClientSettingBase<Guid?, Office365SuperTermID>.GetValue();


            // Without a configured super term there is nothing to filter on, so the method returns
            // null rather than an empty list.
            if (supertermid == null)
                return null;

            string currentDate = ClientSettingsHelper.ClientNow().ToProperString();

            //Solve for Courses
            using (PlatformDataContext piDC = new Data.PlatformDataContext(Connection.GetConnectionString()))
            {

                // Builds the set of enrollment IDs used by both queries below. Only the super term
                // and the leading boolean flags are set, and every other filter is null.
                var enrollment_query = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(piDC,
                    "By Academic Year", null, supertermid, null, null, null, null, null, null,
                    true, true, true, false, false, false, false, false, false, false);

                // Yields one row per registration whose course's term belongs to the super term
                // and whose enrollment is in the set above. Nothing is deduplicated, so two
                // registrations for the same student and course give two rows. IDs are lowercased
                // to match the format of school_id.
                var course_query = from course in piDC.tw_Courses
                                   join reg in piDC.tw_Registrations
                                       on course.CourseID equals reg.CourseID
                                   where
                                       course.tw_Term.SuperTermID == supertermid.Value &&
                                        enrollment_query.Contains(reg.EnrollmentID)
                                   select new Office365StudentEnrollmentDatasource
                                   {
                                       section_id = course.CourseID.ToString().ToLower(),
                                       student_person_id = reg.tw_Enrollment.tw_Admission.tw_Student.PersonID.ToString().ToLower(),
                                       course_title = course.Title,
                                       student_first_name = reg.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname,
                                       student_last_name = reg.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname,
                                       explanation = "JalmeVo Course Registrations",
                                       school_id = jalmevo_school_id
                                   };

                // Rows are sorted by course title, then student last name, then first name. ToList
                // runs the query here, inside the using block, before the data context is
                // disposed.
                var course_list = course_query.OrderBy(x => x.course_title)
                                                    .ThenBy(x => x.student_last_name).ThenBy(x => x.student_first_name).ToList();

               // Program enrollments are exported as extra sections only when this client setting
               // is true.
               if (ClientSettingBase<bool, Office365IncludeProgramsAsCourses>.GetValue())
                {

                    // Programs
                    var enrollment_program_query = from enr in piDC.tw_Enrollments
                                                   where
                                                       enrollment_query.Contains(enr.EnrollmentID)
                                                   select new Office365StudentEnrollmentDatasource
                                                   {
                                                       // The program ID stands in as section_id, so a
                                                       // program appears as a section whose title is the
                                                       // program title. The rows come from the same
                                                       // enrollment set as the course rows.
                                                       section_id = enr.tw_TermJoinProgram.ProgramID.ToString().ToLower(),
                                                       student_person_id = enr.tw_Admission.tw_Student.PersonID.ToString().ToLower(),
                                                       course_title = enr.tw_TermJoinProgram.tw_Program.Title,
                                                       student_first_name = enr.tw_Admission.tw_Student.tw_Person.Firstname,
                                                       student_last_name = enr.tw_Admission.tw_Student.tw_Person.Lastname,
                                                       explanation = "JalmeVo Program Enrollments",
                                                       school_id = jalmevo_school_id
                                                   };

                    var enrollment_program_list = enrollment_program_query.OrderBy(x => x.course_title).ThenBy(x => x.student_last_name).ThenBy(x => x.student_first_name).ToList();

                    // Appended after all course rows. A student is therefore listed once under
                    // each course and once more under the program.
                    course_list.AddRange(enrollment_program_list);


                }

                return course_list;


            }
        }

        /// <summary>
        /// Hard-coded, so this datasource has the same ID on every call and every install.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("FA3C7A2E-2060-459E-A24C-90D32F496A01");
        }

        public override string DatasourceTitle()
        {
            return "Office365: Rosters";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// Section SIS ID pairs with section_id on Office365TeacherRosterDatasource, because both
        /// use the lowercased course ID.
        /// </summary>
        [NiceName("Section SIS ID")]
        public string section_id { get; set; }

        [NiceName("SIS ID")]
        public string student_person_id { get; set; }


        [NiceName("INFO: Course Title")]
        public string course_title { get; set; }

        [NiceName("INFO: Student First Name")]
        public string student_first_name { get; set; }

        [NiceName("INFO: Student Last Name")]
        public string student_last_name { get; set; }

        [NiceName("INFO: Explanation")]
        public string explanation { get; set; }

        [NiceName("INFO: School SIS ID")]
        public string school_id { get; set; }

    }
}

/*
 * Builds roster rows, each pairing a section with one student, for the super term set in client
 * settings. GetRawData reads the client ID and super term settings and returns null when no super
 * term is set. Otherwise it opens a data context, gets an enrollment query, and joins courses to
 * registrations filtered by that query. The course rows are sorted by title, last name and first
 * name, then copied into a list. If a setting allows it, program enrollment rows are sorted the
 * same way and appended after them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper;
using System.Linq.Expressions;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Datasources.ParentSquare {
	/// <summary>
	/// The class is both the datasource and its row model: GetRawData returns a list of instances
	/// of this same type, and each public property is an output column.
	/// </summary>
	public class ParentSquareRostersDatasource : GalsanexDatasourceBase<Student, ParentSquareRostersDatasource, ParentSquareRostersDatasource> {

        /// <summary>
        /// Every row gets the same value: the client ID setting as lowercased text.
        /// </summary>
        public string school_id { get; set; }
		/// <summary>
		/// Holds the course ID for registration rows and the program ID for program rows, both
		/// lowercased, so both kinds of row share one column.
		/// </summary>
		public string section_id { get; set; }
		public string info_course_title { get; set; }
		public string student_id { get; set; }
		public string info_student_first_name { get; set; }
		public string info_student_last_name { get; set; }
		/// <summary>
		/// A fixed label on each row that shows which of the two queries produced it.
		/// </summary>
		public string info_explanation { get; set; }

		public override List<ParentSquareRostersDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {

			var jalmevo_school_id = ClientSettingBase<Guid, ClientSettings.JalmeVoClientID>.GetValue().ToString().ToLower();
			var supertermid = ClientSettings.ParentSquareSuperTermID.GetValue();

			// With no super term configured the method returns null, not an empty list, so callers
			// must handle null.
			if (!supertermid.HasValue) {
				return null;
			}
			var dateNow = ClientNow().ToProperString();

            // The context is disposed when this block ends, so both queries are turned into lists
            // with ToList inside it.
            using (PlatformDataContext dc = new PlatformDataContext(Data.Connection.GetConnectionString())) {

                // Its result is used only as a filter on enrollment IDs, in both the course query
                // and the program query.
                var enrollment_query = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(dc, "By Academic Year", null, supertermid, null, null, null, null, null, null, true, true, true, false, false, false, false, false, false, false);

                // One row per registration that passes the filter, so a student registered in
                // three courses gives three rows.
                var prelim_rosters = from course in dc.tw_Courses
                                     join reg in dc.tw_Registrations on course.CourseID equals reg.CourseID
                                     where course.tw_Term.SuperTermID == supertermid.Value
                                           && enrollment_query.Contains(reg.EnrollmentID)
                                     select new ParentSquareRostersDatasource {
                                         school_id = jalmevo_school_id,
                                         section_id = course.CourseID.ToString().ToLower(),
                                         info_course_title = course.Title,
                                         student_id = reg.tw_Enrollment.tw_Admission.StudentID.ToString().ToLower(),
                                         info_student_first_name = reg.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname,
                                         info_student_last_name = reg.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname,
                                         info_explanation = "JalmeVo Course Registrations",
                                     };


                // ToList runs the query. Rows are ordered by course title first, then last name,
                // then first name, so in "Algebra", Adams comes before Baker.
                var sorted_prelim_list = (from x in prelim_rosters
                                          orderby x.info_course_title, x.info_student_last_name, x.info_student_first_name
                                          select x).ToList();

                // Program rows are added only when this setting is true; otherwise only course
                // rows are returned.
                if(ClientSettings.ParentSquareIncludeProgramsAsCourses.GetValue()) {

                    // One row per enrollment that passes the same filter, using the program linked
                    // through the enrollment's term-program join.
                    var additional_prelim_program_rosters = from e in dc.tw_Enrollments
                                                            where enrollment_query.Contains(e.EnrollmentID)
                                                            select new ParentSquareRostersDatasource {
                                                                school_id = jalmevo_school_id,
                                                                section_id = e.tw_TermJoinProgram.ProgramID.ToString().ToLower(),
                                                                info_course_title = e.tw_TermJoinProgram.tw_Program.Title,
                                                                student_id = e.tw_Admission.StudentID.ToString().ToLower(),
                                                                info_student_first_name = e.tw_Admission.tw_Student.tw_Person.Firstname,
                                                                info_student_last_name = e.tw_Admission.tw_Student.tw_Person.Lastname,
                                                                info_explanation = "JalmeVo Program Enrollments",
                                                            };



                    var additional_sorted_prelim_program_list = (from x in additional_prelim_program_rosters
                                                                orderby x.info_course_title, x.info_student_last_name, x.info_student_first_name
                                                                select x).ToList();

                    // The program rows are appended, not merged. The result is every course row
                    // followed by every program row, so a course titled "Zoology" still comes
                    // before a program titled "Art".
                    sorted_prelim_list.AddRange(additional_sorted_prelim_program_list);
                }


				return sorted_prelim_list;
			}
		}

		public override Type ViewName() {
			return typeof(StudentView);
		}

		/// <summary>
		/// Returns the same constant GUID on every call.
		/// </summary>
		public override Guid DatasourceID() {
			return Guid.Parse("26605991-2ED2-4069-A6C6-92D359027FFA");
		}
		public override string DatasourceTitle() {
			return "ParentSquare: Rosters";
		}

		/// <summary>
		/// Returns null for the parent property name.
		/// </summary>
		public override string MetaDataParentPropertyName() {
			return null;
		}
	}
}

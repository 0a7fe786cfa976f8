/*
 * Exports course feedback to Excel workbooks and reads edited workbooks back in. ExportTermFile
 * zips one workbook per course assessment period in a term, each built by ExportSingleFile from
 * the per-student rows that GetExportData assembles. On the way back, DoImport takes one workbook
 * and DoImportTerm a zip of them, and both hand the bytes to DoActualImport. DoActualImport reads
 * cells by column position, so the column order written in ExportSingleFile is the contract
 * between export and import. An import saves the matched assessment on the student's
 * registration-period record and the narrative text, and returns an HTML-formatted results
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;
using System.Data;
using LantaDex;

namespace Galsanex.Platform.Application {
	public static class CourseFeedbackImportExport {



		/// <summary>
		/// Throws when either id is null or when no course assessment periods are found for the
		/// pair.
		/// </summary>
		public static byte[] ExportTermFile(Guid? TermID, Guid? AssessmentPeriodID) {
			if (TermID == null)
				throw new Exception("Please provide a Term.");

			if (AssessmentPeriodID == null)
				throw new Exception("Please provide an Assessment Period.");


			//get all course assessment periods within this period.
			List<CourseJoinAssessmentPeriod.Full> cjaps = CourseJoinAssessmentPeriod.App.GetInTermWithAssessmentPeriod(TermID.Value, AssessmentPeriodID.Value);
			if (cjaps == null || cjaps.Count == 0)
				throw new Exception("There were no courses found for the Term and Assessment Period.");


			List<ZipFileEntry> entries = new List<ZipFileEntry>();

			foreach(var cjap in cjaps) {
				// A course whose export throws is left out of the zip rather than stopping the
				// term export, so the zip can hold fewer files than cjaps has items.
				try {
					byte[] result = ExportSingleFile(TermID, cjap.CourseID, cjap.CourseJoinAssessmentPeriodID);

					entries.Add(new ZipFileEntry { Filename = $"{cjap.CourseTitle}.xlsx", FileBytes = result });
				} catch (Exception e) { }
			}

			var file = ZipHelper.CreateFromStreams(entries);

			return file.ToArray();
			
		}


		/// <summary>
		/// All three ids must be non-null: GetExportData throws on a null id before the .Value
		/// calls below are reached.
		/// </summary>
		public static byte[] ExportSingleFile(Guid? TermID, Guid? CourseID, Guid? CourseJoinAssessmentPeriodID) {

			var data = GetExportData(TermID, CourseID, CourseJoinAssessmentPeriodID);
			if (data == null)
				return null;

			var cjap = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
			var ap = AssessmentPeriod.App.GetFull(cjap.AssessmentPeriodID);
			var course = Course.App.Get(CourseID.Value);
			var term = Term.App.Get(TermID.Value);

			// This order fixes the positions DoActualImport reads: 0 to 3 are the ids, 6 is the
			// assessment and 8 is the narrative. Title, name and reflection are only for the
			// reader and are ignored on import.
			var headers = new string[] { "CourseID", "StudentID", "AssessmentPeriodID", "RegistrationJoinAssessmentPeriodID", "Course Title", "Student Full Name", "Course Assessment", "Reflection Response", "Teacher Narrative" };

			List<string[]> sheet_data = new List<string[]>();
			sheet_data.Add(headers);


			foreach (var d in data) {
				// Course Assessment is written as the saved assessment title, or "Complete" when
				// none is saved. Re-importing an unedited sheet matches that value against
				// assessment abbreviations and titles.
				sheet_data.Add(new string[] { d.CourseID.ToString(), d.StudentID.ToString(), d.AssessmentPeriodID.ToString(), d.RegistrationJoinAssessmentPeriodID.ToString(), d.CourseTitle, d.StudentFullName, d.CourseAssessment ?? "Complete", d.ReflectionResponse, d.TeacherNarrative });

			}

			return SimpleExcelCreator.CreateFromPageOfStringArray(string.Format("{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx",
				term.Code,
				ap.AssessmentPeriodTypeTitle,
				ap.AssessmentDueDate.ToProperString(),
				course.Title
			), sheet_data.ToArray());

		}






		/// <summary>
		/// One sheet row per student, with fields in the same order as the header row.
		/// </summary>
		public class SingleRow{
			public System.Guid CourseID { get; set; }
			public System.Guid StudentID { get; set; }
			public System.Guid AssessmentPeriodID { get; set; }
			public System.Guid RegistrationJoinAssessmentPeriodID { get; set; }
			public string CourseTitle { get; set; }
			public string StudentFullName { get; set; }
			public string CourseAssessment { get; set; }
			public string ReflectionResponse { get; set; }
			public string TeacherNarrative { get; set; }
		}




		/// <summary>
		/// Ids are checked in the order Term, Course, then course assessment period. It also throws
		/// when the period has no students.
		/// </summary>
		private static List<SingleRow> GetExportData(Guid? TermID, Guid? CourseID, Guid? CourseJoinAssessmentPeriodID) {
			if (TermID == null)
				throw new Exception("Please provide a Term.");

			if (CourseID == null)
				throw new Exception("Please provide a Course.");

			if (CourseJoinAssessmentPeriodID == null)
				throw new Exception("Please select an Assessment Period for this Course");



			//Get all Students for course and Assessment Period
			List<Student.Full> students = Course.App.GetStudentsForFeedbackImportExport(CourseJoinAssessmentPeriodID.Value);
			if (students == null || students.Count == 0)
				throw new Exception("There were no students to export for this Course + Assessment Period.");



			var cjap = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
			var ap = AssessmentPeriod.App.GetFull(cjap.AssessmentPeriodID);
			var course = Course.App.Get(CourseID.Value);

			//Create our rows here
			List<SingleRow> rows = new List<SingleRow>();

			string ap_title = $"{ap.AssessmentPeriodTypeTitle} - {ap.AssessmentDueDate:mm-dd-yyyy}";

			// Students are sorted by last name and then first name, so repeated exports list rows
			// in the same order.
			foreach (var student in students.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname)) {

				RegistrationJoinAssessmentPeriod.Full rjap = RegistrationJoinAssessmentPeriod.App.GetFull(student.RegistrationJoinAssessmentPeriodID);
				// The AssessmentPeriodID goes in the third argument here. The import passes sheet
				// column 2 back in the same position, so it finds this same narrative. A null
				// result leaves TeacherNarrative null.
				var narrative = AssessmentNarrative.App.GetNewOrExistingForStudentInCourse(student.StudentID, course.CourseID, ap.AssessmentPeriodID, student.RegistrationJoinAssessmentPeriodID, false, "NARRATIVE");

				rows.Add(new SingleRow {
					CourseID = course.CourseID,
					StudentID = student.StudentID,
					AssessmentPeriodID = ap.AssessmentPeriodID,
					RegistrationJoinAssessmentPeriodID = student.RegistrationJoinAssessmentPeriodID,
					CourseAssessment = rjap.AssessmentTitle,
					CourseTitle = course.Title,
					ReflectionResponse = student.ProgramFeedbackResponse,
					TeacherNarrative = narrative?.NarrativeText,
					StudentFullName = $"{student.Firstname} {student.Lastname}"
				});
			}

			return rows;
		}






		/// <summary>
		/// Each zip entry is imported as its own workbook, and its results are appended under a
		/// header with the HTML-encoded entry name. An exception from one entry propagates and
		/// leaves later entries unprocessed, while entries already processed stay saved.
		/// </summary>
		public static ImportResult DoImportTerm(System.Web.HttpPostedFile ImportFile) {

			//Expect a better-than-average zip file
			StringBuilder sb = new StringBuilder();
			var results = ZipHelper.Unzip(ImportFile);

			foreach (var entry in results) {
				var stream = entry.Open();
				using (System.IO.MemoryStream destination = new System.IO.MemoryStream()) {
					stream.CopyTo(destination);
					var data = destination.ToArray();
					var import_result = DoActualImport(data);

					string header = $"<br />Results for File: {System.Web.HttpUtility.HtmlEncode(entry.Name)}";
					sb.AppendLine(header);
					sb.AppendLine(import_result.ResultsMessage);
				}
			}

			ImportResult rslt = new ImportResult {
				ResultsMessage = sb.ToString()
			};
			return rslt;

		}

			











		/// <summary>
		/// Single-workbook path; reads the posted bytes and shares DoActualImport with the zip
		/// path.
		/// </summary>
		public static ImportResult DoImport(System.Web.HttpPostedFile ImportFile) {


			var data = WebHelper.GetFileData(ImportFile);
			return DoActualImport(data);

		}



		/// <summary>
		/// The whole body sits in one try. Any failing row stops the remaining rows, for example a
		/// cell at 491 that is not a Guid. The error is rethrown with a hint about Excel
		/// formatting, and rows saved before it stay saved.
		/// </summary>
		private static ImportResult DoActualImport(byte[] data) {
			List<string> results = new List<string>();


			DataTable dt = null;
			try {
				dt = ExcelHelper.GetExcelFile(data, true);

				if (dt == null) {
					//No rows to import	
					ImportResult fail = new ImportResult {
						ResultsMessage = "There were no rows to import."
					};
					return fail;
				}

				//Caching
				var ag = AssessmentGroup.App.Search().PagedData;
				var default_ag = ag.Where(x => x.Default).FirstOrDefault();
				var assessments = Assessment.App.Search().PagedData;

				//Whew...
				int row = 1;
				// row starts at 1 for the first data row and is used only in result messages.
				foreach (DataRow dr in dt.Rows) {

					Guid course_id = new Guid(Convert.ToString(dr[0]));
					Guid student_id = new Guid(Convert.ToString(dr[1]));
					// Column 2 holds the AssessmentPeriodID written by the export.
					Guid cjap_id = new Guid(Convert.ToString(dr[2]));
					Guid rjap_id = new Guid(Convert.ToString(dr[3]));
					string assessment = Convert.ToString(dr[6]);
					bool passed = !string.IsNullOrEmpty(assessment);

					// An empty Course Assessment cell skips this block and leaves the saved
					// assessment unchanged.
					if (passed) {
						var rjap = RegistrationJoinAssessmentPeriod.App.Get(rjap_id);

						//Will need the Assessment Group
						if (string.IsNullOrEmpty(assessment)) {
							//Remove assessment
							rjap.AssessmentID = null;

							var update = RegistrationJoinAssessmentPeriod.App.Update(rjap);
							results.Add($"Row {row}: Removed existing Assessment.");

						} else {

							//First need assessment group
							string answer_lower = assessment.ToLower();
							var course = Course.App.Get(course_id);

							// The course's own assessment group is used when it has one; otherwise
							// the default group is used.
							Guid assessment_group_id = course.AssessmentGroupID ?? default_ag.AssessmentGroupID;
							// Matching is case-insensitive and limited to the group's assessments,
							// trying abbreviation first and then title. For example, an unedited
							// exported value of "Complete" matches an assessment titled "complete"
							// when no abbreviation in the group equals it.
							var override_ag = ag.Where(x => x.AssessmentGroupID == assessment_group_id).FirstOrDefault();

							//Now have group, select list of assessments by the group
							var filtered_assessments = assessments.Where(x => x.AssessmentGroupID == override_ag.AssessmentGroupID);

							//Now, try to match by abbreviation     
							var matched_assessment = filtered_assessments.Where(x => (x.Abbreviation ?? "").ToLower() == answer_lower).FirstOrDefault() ?? filtered_assessments.Where(x => (x.Title ?? "").ToLower() == answer_lower).FirstOrDefault();

							//Last check - it must have found it.
							if (matched_assessment == null) {

								//Could not map this, add a row, and add an issue to our validation collection
								results.Add($"<span style=\"color:red;\">Unable to match Assessment Value to Abbreviation for row {row}: The Assessment given was {System.Web.HttpUtility.HtmlEncode(assessment)}.</span>");
							} else {

								//We matched this assessment.


								rjap.AssessmentID = matched_assessment.AssessmentID;
								// A failed update reports only the first message in
								// ExceptionsWarningsAndFatals.
								var update = RegistrationJoinAssessmentPeriod.App.Update(rjap);
								if (!update.WasSuccessful)
									results.Add($"<span style=\"color:red;\">Unable to update the Assessment for row {row} because of an error: {update.ExceptionsWarningsAndFatals[0].Message}.</span>");
								else
									results.Add($"Row {row}: Assessment successfully saved.");
							}
						}

					}



					// The narrative is written whether or not the assessment matched. An empty or
					// missing cell converts to an empty string and overwrites any existing text.
					string narrative = Convert.ToString(dr[8]);
					// Same argument positions as the export call, so the narrative loaded here is
					// the one that was exported.
					var anew = AssessmentNarrative.App.GetNewOrExistingForStudentInCourse(student_id, course_id, cjap_id, rjap_id, false, "NARRATIVE");
					if (anew != null) {
						anew.NarrativeText = narrative;

						var  res = AssessmentNarrative.App.Update( anew);
						if (res.WasSuccessful)
							results.Add($"Row {row}: Assessment successfully saved.");
						else
							results.Add($"Row {row}: Error saving Assessment Narrative");
					} else
						results.Add($"Unable to find a narrative for row {row}");



					row++;

				}

			} catch (Exception e) {
				throw new Exception($"There was an issue loading the Excel file: {e.Message}<br/>This can be caused by columns which have an incorrect format (Dates that aren't dates, non-Date columns marked as Dates) or other issues.");
			}


			
			

			// Each message becomes its own HTML line; rows with both an assessment and a narrative
			// add two lines.
			ImportResult rslt = new ImportResult {
				ResultsMessage = string.Join("<br />", results)
			};
			
			return rslt;


		}



		private class ImportColumn {
			public System.Guid RegistrationJoinAssessmentPeriodID { get; set; }
			public string TeacherNarrative { get; set; }
		}



		/// <summary>
		/// Carries the HTML-formatted text that both import entry points return.
		/// </summary>
		public class ImportResult {
			public string ResultsMessage { get; set; }

		}
	}
}

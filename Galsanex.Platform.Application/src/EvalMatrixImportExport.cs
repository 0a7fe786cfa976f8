/*
 * Exports a course's evaluation-matrix answers, its course assessment and its assessment narrative
 * to spreadsheets, and imports filled-in spreadsheets back into those records. GetExportData
 * builds a flat list of SingleRow values for each student, with ProcessItem walking each matrix
 * item and its sub-items. The row-per-answer export writes one line per SingleRow, while the
 * columnar export pivots the same rows into one line per student with one column per answer. The
 * term-level methods run the course-level export for every course in a term and assessment period
 * and zip the results, or unzip an upload and import each entry. The two importers read back the
 * layouts written by their matching exporters, match scale and assessment answers by text, and
 * return an HTML report line for every row or cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using LantaDex;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// All members are static and keep no state between calls, so each import or export reloads the
    /// reference lists it needs.
    /// </summary>
    public static class EvalMatrixImportExport
    {
        /// <summary>
        /// Type labels are written into the Type column or header by the exporters and compared
        /// with == by the importers, so the text must stay identical on both sides. Assessment and
        /// AssessmentNarrative mark course-level rows that carry no matrix item ID.
        /// </summary>
        public const String Scale = "Scale";
        public const String Description = "Description";
        public const String Narrative = "Narrative";
        public const String Assessment = "Assessment";
        public const String AssessmentNarrative = "Assessment Narrative";

        /// <summary>
        /// Builds one row-per-answer workbook for each course in the term that has the given
        /// assessment period, and returns them together as the bytes of a single zip archive.
        /// </summary>
        public static byte[] ExportTermFile(Guid? TermID, Guid? AssessmentPeriodID)
        {
            // Both IDs are checked up front because the course query below needs their values.
            if (!TermID.HasValue)
                throw new Exception("Please provide a Term.");

            if (!AssessmentPeriodID.HasValue)
                throw new Exception("Please provide an Assessment Period.");

            List<CourseJoinAssessmentPeriod.Full> all_items = CourseJoinAssessmentPeriod.App.GetInTermWithAssessmentPeriod(TermID.Value, AssessmentPeriodID.Value);
            // A term with no matching courses is an error rather than an empty zip.
            if (all_items == null || all_items.Count == 0)
                throw new Exception("There were no courses found for the Term and Assessment Period.");

            List<ZipFileEntry> files = new List<ZipFileEntry>();

            foreach (CourseJoinAssessmentPeriod.Full item in all_items)
            {
                // A course whose export throws, for example one with no students for the period,
                // is left out of the archive, and the remaining courses still go in.
                try
                {
                    byte[] file = ExportSingleFile(TermID, item.CourseID, item.CourseJoinAssessmentPeriodID);
                    // Each entry is named after the course title with an .xlsx extension.
                    files.Add(new ZipFileEntry()
                    {
                        Filename = String.Format("{0}.xlsx", item.CourseTitle),
                        FileBytes = file
                    });
                }
                catch (Exception)
                {

                }
            }

            // ZipHelper turns the collected entries into a stream; ToArray copies the whole stream
            // content whatever its current position.
            MemoryStream zipFile = ZipHelper.CreateFromStreams(files);
            return zipFile.ToArray();
        }

        /// <summary>
        /// Produces a workbook with a header line and one line per SingleRow from GetExportData, in
        /// the order that method adds them: for each student, the assessment row, the narrative
        /// row, then each matrix answer.
        /// </summary>
        public static byte[] ExportSingleFile(Guid? TermID, Guid? CourseID, Guid? CourseJoinAssessmentPeriodID)
        {
            // GetExportData validates all three IDs and throws when any is missing, so the .Value
            // reads below rely on this call coming first.
            List<SingleRow> rows = GetExportData(TermID, CourseID, CourseJoinAssessmentPeriodID);
            if (rows == null)
                return null;

            CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
            AssessmentPeriod.Full assessment_period = AssessmentPeriod.App.GetFull(cjap.AssessmentPeriodID);
            Course course = Course.App.Get(CourseID.Value);
            Term term = Term.App.Get(TermID.Value);

            // Column positions here are the ones DoActualImport reads back: index 0 is the
            // RegistrationJoinAssessmentPeriodID, 1 the item ID, 9 the Type and 10 the answer.
            // Reordering these columns means changing the importer's indexes too.
            string[] header = new string[] {
                "RegistrationJoinAssessmentPeriodID",
                "EvaluationMatrixItemID",
                "Course Title",
                "Assessment Period",
                "Student First Name",
                "Student Last Name",
                "Student Last, First",
                "Matrix",
                "Item Title",
                "Type",
                "Enter Answer in this Column"
            };

            List<String[]> data = new List<String[]>();
            data.Add(header);

            foreach (SingleRow row in rows)
            {
                // A null EvaluationMatrixItemID, as on the assessment and narrative rows, turns
                // into an empty cell through Nullable ToString, and the importer treats an empty
                // cell as a course-level row.
                data.Add(new string[]
                {
                    row.RegistrationJoinAssessmentPeriodID.ToString(),
                    row.EvaluationMatrixItemID.ToString(),
                    row.CourseTitle,
                    row.AssessmentPeriod,
                    row.StudentFirstName,
                    row.StudentLastName,
                    String.Format("{0}, {1}", row.StudentLastName, row.StudentFirstName),
                    row.Matrix,
                    row.ItemTitle,
                    row.Type,
                    row.Answer,
                });
            }

            // The data array is handed over with the header line as its first element, followed by
            // one line per row.
            byte[] xlsx = SimpleExcelCreator.CreateFromPageOfStringArray(String.Format("{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx", term.Code, assessment_period.AssessmentPeriodTypeTitle, assessment_period.AssessmentDueDate.ToProperString(), course.Title), data.ToArray());
            return xlsx;
        }

        #region Export Columnar
        /// <summary>
        /// Follows the same flow as ExportTermFile, but each course file uses the columnar layout
        /// with one line per student.
        /// </summary>
        public static byte[] ExportTermFileColumnar(Guid? TermID, Guid? AssessmentPeriodID)
        {
            if (!TermID.HasValue)
                throw new Exception("Please provide a Term.");

            if (!AssessmentPeriodID.HasValue)
                throw new Exception("Please provide an Assessment Period.");

            List<CourseJoinAssessmentPeriod.Full> all_items = CourseJoinAssessmentPeriod.App.GetInTermWithAssessmentPeriod(TermID.Value, AssessmentPeriodID.Value);
            if (all_items == null || all_items.Count == 0)
                throw new Exception("There were no courses found for the Term and Assessment Period.");

            List<ZipFileEntry> files = new List<ZipFileEntry>();

            foreach (CourseJoinAssessmentPeriod.Full item in all_items)
            {
                try
                {
                    // Failures are dropped per course here just as in ExportTermFile, so a course
                    // with no students simply has no entry.
                    byte[] file = ExportSingleFileColumnar(TermID, item.CourseID, item.CourseJoinAssessmentPeriodID);
                    files.Add(new ZipFileEntry()
                    {
                        Filename = String.Format("{0}.xlsx", item.CourseTitle),
                        FileBytes = file
                    });
                }
                catch (Exception)
                {

                }
            }

            MemoryStream zipFile = ZipHelper.CreateFromStreams(files);
            return zipFile.ToArray();
        }

        /// <summary>
        /// Builds a workbook with one line per student. Three fixed columns (registration link ID,
        /// full name, student comment) are followed by one column per answer, and each answer
        /// header encodes the item ID and Type so DoActualImportColumnar can route each cell.
        /// </summary>
        public static byte[] ExportSingleFileColumnar(Guid? TermID, Guid? CourseID, Guid? CourseJoinAssessmentPeriodID)
        {
            if (!TermID.HasValue)
                throw new Exception("Please provide a Term.");

            if (!CourseID.HasValue)
                throw new Exception("Please provide a Course.");

            if (!CourseJoinAssessmentPeriodID.HasValue)
                throw new Exception("Please select an Assessment Period for this Course");
            // This repeats the student check in GetExportData, so the same message is raised
            // before the other lookups run.
            List<Student.Full> all_students = Course.App.GetStudentsForWriteReports(CourseJoinAssessmentPeriodID.Value, null);
            if (all_students == null || all_students.Count == 0)
                throw new Exception("There were no students to export for this Course + Assessment Period.");

            CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
            AssessmentPeriod.Full assessment_period = AssessmentPeriod.App.GetFull(cjap.AssessmentPeriodID);
            Course course = Course.App.Get(CourseID.Value);
            List<String[]> data = new List<string[]>();

            List<EvaluationMatrixScaleItem.Full> scale_items = EvaluationMatrixScaleItem.App.Search().PagedData;
            Term term = Term.App.Get(TermID.Value);

            // Load up all the FeedbackReceivers for this course, and also get the one for this AP
            List<FeedbackReceiver.Full> feedback_receivers = FeedbackReceiver.App.GetByCourseID(CourseID.Value, null).PagedData;
            // This is the course's feedback receiver for this assessment period, or null when the
            // course has none; in that case every student comment cell is empty.
            FeedbackReceiver.Full receiver = (feedback_receivers == null || feedback_receivers.Count == 0 ? null : feedback_receivers.Where(x => x.AssessmentPeriodID == assessment_period.AssessmentPeriodID).FirstOrDefault());

            // Get the actual data we need to generate the XLS for
            List<SingleRow> rows = GetExportData(TermID, CourseID, CourseJoinAssessmentPeriodID);

            // These three fixed columns are the ones that starter_column_amount in
            // DoActualImportColumnar skips.
            List<String> header = new List<string>()
            {
                "RegistrationJoinAssessmentPeriodID",
                "Student Full Name",
                "Student Comment"
            };
            // The header's answer columns are built only while the first student is written. Later
            // lines line up with the header only when every student yields the same items in the
            // same order.
            bool first = true;

            // Sorting before GroupBy keeps students alphabetical by last name, then first name,
            // because GroupBy emits groups in the order their first element appears. Each group
            // holds one student's rows for this registration link.
            foreach (IGrouping<Guid, SingleRow> rjap in rows.OrderBy(x => x.StudentLastName).ThenBy(x => x.StudentFirstName).GroupBy(x => x.RegistrationJoinAssessmentPeriodID))
            {
                List<String> current_row = new List<string>();
                // Every row in the group carries the same student fields, so the first row
                // supplies them.
                SingleRow student_row = rjap.FirstOrDefault();
                current_row.Add(student_row.RegistrationJoinAssessmentPeriodID.ToString());
                current_row.Add(String.Format("{0} {1}", student_row.StudentFirstName, student_row.StudentLastName));

                FeedbackProvider.Full feedback = (receiver == null ? null : FeedbackProvider.App.GetExistingReceiverIDStudentID(receiver.FeedbackReceiverID, student_row.StudentID));
                // A missing provider record and a null Feedback both become an empty cell.
                String current_feedback = (feedback == null ? "" : feedback.Feedback) ?? "";
                current_row.Add(current_feedback);

                // OverallOrder is -1 on the assessment and narrative rows, so they come first.
                // OrderBy is stable, so rows with equal order keep the order GetExportData
                // produced.
                foreach (SingleRow item_row in rjap.OrderBy(x => x.OverallOrder))
                {
                    if (first)
                    {
                        // The header is the title cut to 50 characters (with ... if it was
                        // longer), then -Parent when a parent title exists, then
                        // -Matrix__ItemID::Type. An item titled Reading in matrix Literacy with ID
                        // g and type Scale gives Reading-Literacy__g::Scale, and the importer
                        // splits on __ and :: to recover g and Scale. Course-level rows give
                        // Course Assessment-__::Assessment, which the importer recognises by its
                        // prefix instead.
                        header.Add(String.Format("{0}{1}{2}-{3}__{4}::{5}", item_row.ItemTitle.SubstringForgiving(0, 50), item_row.ItemTitle.Length > 50 ? "..." : "" , (String.IsNullOrEmpty(item_row.ParentTitle) ? "" : String.Format("-{0}",item_row.ParentTitle)), item_row.Matrix, item_row.EvaluationMatrixItemID, item_row.Type));
                    }

                    // Null answers are written as empty cells, which the importer reads as a
                    // request to clear the stored value.
                    current_row.Add(item_row.Answer ?? "");
                }

                // The header is added just before the first student's line, so it sits at index 0
                // of data.
                if (first)
                {
                    first = false;
                    data.Add(header.ToArray());
                }

                data.Add(current_row.ToArray());
            }

            byte[] xlsx = SimpleExcelCreator.CreateFromPageOfStringArray(String.Format("{{TermCode}} - {{AssessmentPeriodType}}:{{AssessmentPeriodDueDate}} - {{CourseTitle}}.xlsx", term.Code, assessment_period.AssessmentPeriodTypeTitle, assessment_period.AssessmentDueDate.ToProperString(), course.Title), data.ToArray());
            return xlsx;
        }
        #endregion
        /// <summary>
        /// Flattens everything one course and assessment period needs into SingleRows, ordered by
        /// student last name, then first name. Each student gets an Assessment row, a narrative row
        /// unless the course hides narratives, and then the rows ProcessItem yields for each matrix
        /// item. Throws with a user-facing message when an ID is missing or when the course has no
        /// students for the period, and otherwise returns a list, never null.
        /// </summary>
        private static List<SingleRow> GetExportData(Guid? TermID, Guid? CourseID, Guid? CourseJoinAssessmentPeriodID)
        {
            if (!TermID.HasValue)
                throw new Exception("Please provide a Term.");

            if (!CourseID.HasValue)
                throw new Exception("Please provide a Course.");

            if (!CourseJoinAssessmentPeriodID.HasValue)
                throw new Exception("Please select an Assessment Period for this Course");
            // This student list decides who appears in the export; a student whose shape returns
            // no joins still gets the course-level rows.
            List<Student.Full> all_students = Course.App.GetStudentsForWriteReports(CourseJoinAssessmentPeriodID.Value, null);
            if (all_students == null || all_students.Count == 0)
                throw new Exception("There were no students to export for this Course + Assessment Period.");

            CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.Get(CourseJoinAssessmentPeriodID.Value);
            AssessmentPeriod.Full assessment_period = AssessmentPeriod.App.GetFull(cjap.AssessmentPeriodID);
            Course course = Course.App.Get(CourseID.Value);
            List<SingleRow> rows = new List<SingleRow>();

            List<EvaluationMatrixScaleItem.Full> scale_items = EvaluationMatrixScaleItem.App.Search().PagedData;
            Term term = Term.App.Get(TermID.Value);

            // The label is the period type title, a dash, then the due date as two-digit month,
            // two-digit day and four-digit year joined by dashes.
            String AssessmentPeriodTitle = String.Format("{0} - {1:MM-dd-yyyy}", assessment_period.AssessmentPeriodTypeTitle, assessment_period.AssessmentDueDate);
            // This counter is passed by ref through ProcessItem into MakeNewRowForType, which
            // stamps its current value onto each item row.
            int OverallOrder = 0;

            foreach (Student.Full student in all_students.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname))
            {
                // The narrative record supplies the RegistrationJoinAssessmentPeriodID for both
                // course-level rows, and its AssessmentTitle and NarrativeText become their
                // answers.
                AssessmentNarrative.Full narrative = Galsanex.Platform.Application.AssessmentNarrative.App.GetNewOrExistingForStudentInCourse(student.StudentID, CourseID.Value, assessment_period.AssessmentPeriodID, null, false, "NARRATIVE");

                // OverallOrder -1 keeps this row ahead of the matrix rows when the columnar export
                // sorts, and the null item ID marks it as course-level on import.
                rows.Add(new SingleRow()
                {
                    EvaluationMatrixItemID = null,
                    RegistrationJoinAssessmentPeriodID = narrative.RegistrationJoinAssessmentPeriodID,
                    Type = EvalMatrixImportExport.Assessment,
                    ItemTitle = "Course Assessment",
                    AssessmentPeriod = AssessmentPeriodTitle,
                    CourseTitle = course.Title,
                    StudentID = student.StudentID,
                    StudentFirstName = student.Firstname,
                    StudentLastName = student.Lastname,
                    Matrix = "",
                    OverallOrder = -1,
                    ParentTitle = "",
                    Answer = narrative.AssessmentTitle
                });

                // When the course hides narratives no narrative row is written, so neither file
                // layout carries that line or column.
                if (!cjap.HideNarrative)
                {
                    rows.Add(new SingleRow()
                    {
                        EvaluationMatrixItemID = null,
                        RegistrationJoinAssessmentPeriodID = narrative.RegistrationJoinAssessmentPeriodID,
                        Type = EvalMatrixImportExport.AssessmentNarrative,
                        ItemTitle = "Course Narrative",
                        AssessmentPeriod = AssessmentPeriodTitle,
                        CourseTitle = course.Title,
                        StudentID = student.StudentID,
                        StudentFirstName = student.Firstname,
                        StudentLastName = student.Lastname,
                        Matrix = "",
                        OverallOrder = -1,
                        ParentTitle = "",
                        Answer = narrative.NarrativeText
                    });
                }

                // The assessment shape supplies the student's matrices for the period, with their
                // items and current answers.
                List<EvaluationMatrixJoin.Full> joins = EvaluationMatrixJoin.App.GetAssessmentShapeForCourse(CourseID.Value, student.StudentID, cjap.AssessmentPeriodID);
                foreach (EvaluationMatrixJoin.Full join in joins.OrderBy(x => x.Order))
                {
                    // Display-only matrices produce no rows, so they never appear in a file and
                    // cannot be imported.
                    if (join.IsForDisplayOnly)
                        continue;

                    // Only top-level items start here; ProcessItem reaches their children through
                    // SubItems.
                    foreach (var item in join.EvaluationMatrixItems.Where(x => !x.ParentEvaluationMatrixItemID.HasValue).OrderBy(x => x.Order))
                    {
                        String ParentItemTitle = (item.ParentEvaluationMatrixItemID == null ? null : join.EvaluationMatrixItems.Where(x => x.EvaluationMatrixItemID == item.ParentEvaluationMatrixItemID).Select(x => x.Title).FirstOrDefault());

                        // OverallOrder goes by ref, so one counter runs across all students and
                        // matrices.
                        rows.AddRange(ProcessItem(ref OverallOrder, scale_items, item, student.StudentID, course.Title, AssessmentPeriodTitle, student.Firstname, student.Lastname, join.EvaluationMatrixTitle, ParentItemTitle));
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Returns the rows for one item and, depth first, for all its sub-items. The order is a
        /// Scale row when the item uses a scale, then one Description or Narrative row (Description
        /// wins when both flags are set), then each sub-item's rows in Order. An item with UseScale
        /// and UseDescription and two scale-only sub-items yields Scale, Description, Scale, Scale.
        /// </summary>
        private static List<SingleRow> ProcessItem(ref int OverallOrder, List<EvaluationMatrixScaleItem.Full> AllScaleItems, EvaluationMatrixItem.Full item, Guid StudentID, String CourseTitle, String AssessmentPeriodTitle, String StudentFirstName, String StudentLastName, String MatrixTitle, String ParentTitle)
        {
            List<SingleRow> rows = new List<SingleRow>();
            // This template holds the fields common to every row for this item and is never added
            // itself, only copied by MakeNewRowForType. Reading
            // RegistrationJoinAssessmentPeriodID.Value throws if the shape left it null.
            SingleRow Row = new SingleRow()
            {
                StudentID = StudentID,
                RegistrationJoinAssessmentPeriodID = item.RegistrationJoinAssessmentPeriodID.Value,
                EvaluationMatrixItemID = item.EvaluationMatrixItemID,
                CourseTitle = CourseTitle,
                AssessmentPeriod = AssessmentPeriodTitle,
                StudentFirstName = StudentFirstName,
                StudentLastName = StudentLastName,
                Matrix = MatrixTitle,
                ItemTitle = item.Title,
                ParentTitle = ParentTitle
            };

            if (item.UseScale)
            {
                // The answer is stored as a scale item ID and exported as that item's
                // DisplayTitle, or its Title when DisplayTitle is empty. No stored answer, or no
                // scale list, gives an empty string, and an ID that isn't found in the list gives
                // null.
                String scale_item_title = (!item.AnswerEvaluationMatrixItemScaleID.HasValue || AllScaleItems == null) ? "" : AllScaleItems.Where(x => x.EvaluationMatrixScaleItemID == item.AnswerEvaluationMatrixItemScaleID).Select(x => String.IsNullOrEmpty(x.DisplayTitle) ? x.Title : x.DisplayTitle).FirstOrDefault();
                rows.Add(MakeNewRowForType(Row, ref OverallOrder, Scale, scale_item_title));
            }

            // Description and Narrative answers both come from AnswerDescription, and the
            // importers write both back to the same Description field, so the round trip stays
            // consistent.
            if (item.UseDescription)
                rows.Add(MakeNewRowForType(Row, ref OverallOrder, Description, item.AnswerDescription));
            else if (item.UseNarrative)
                rows.Add(MakeNewRowForType(Row, ref OverallOrder, Narrative, item.AnswerDescription));

            if (item.SubItems != null && item.SubItems.Count > 0)
            {
                // The recursion passes the same counter and the same student and matrix values
                // down to each child.
                foreach (var sub_item in item.SubItems.OrderBy(x => x.Order))
                    rows.AddRange(ProcessItem(ref OverallOrder, AllScaleItems, sub_item, StudentID, CourseTitle, AssessmentPeriodTitle, StudentFirstName, StudentLastName, MatrixTitle, ParentTitle));
            }

            return rows;
        }

        /// <summary>
        /// Creates a new SingleRow filled from the template through CopyProperties, then sets the
        /// type, the answer and the current OverallOrder. The template itself is left unchanged and
        /// can be reused for the next type.
        /// </summary>
        private static SingleRow MakeNewRowForType(SingleRow Row, ref int OverallOrder, String Type, String CurrentValue)
        {
            SingleRow rv = new SingleRow();
            rv.CopyProperties(Row);
            rv.Type = Type;
            rv.Answer = CurrentValue;
            rv.OverallOrder = OverallOrder;

            return rv;
        }

        /// <summary>
        /// Represents one answer cell for one student: the identity columns, where the cell sits in
        /// the matrix, its Type label and its answer text.
        /// </summary>
        public class SingleRow
        {
            public Guid StudentID { get; set; }
            /// <summary>
            /// Null for the course-level Assessment and Assessment Narrative rows.
            /// </summary>
            public Guid? EvaluationMatrixItemID { get; set; }
            public Guid RegistrationJoinAssessmentPeriodID { get; set; }
            public String CourseTitle { get; set; }
            public String AssessmentPeriod { get; set; }
            public String StudentFirstName { get; set; }
            public String StudentLastName { get; set; }
            public String Matrix { get; set; }
            public String ParentTitle { get; set; }
            public String ItemTitle { get; set; }
            /// <summary>
            /// Sort key used by the columnar export; it is -1 for course-level rows.
            /// </summary>
            public Int32 OverallOrder { get; set; }
            public String Type { get; set; }
            public String Answer { get; set; }
        }

        /// <summary>
        /// ResultsMessage is an HTML fragment, with &lt;br /&gt; separators between lines and
        /// colored spans for errors and removals.
        /// </summary>
        public class ImportResult
        {
            public String ResultsMessage { get; set; }
        }

        /// <summary>
        /// Imports a zip of row-per-answer workbooks, such as the one ExportTermFile produces, one
        /// entry at a time. Each file's report is appended under a heading with its entry name. An
        /// exception from any entry's import stops the loop and propagates.
        /// </summary>
        public static ImportResult DoImportTerm(HttpPostedFile ImportFile)
        {
            StringBuilder sbRV = new StringBuilder();

            List<ZipArchiveEntry> AllFiles = ZipHelper.Unzip(ImportFile);
            foreach (var FileEntry in AllFiles)
            {
                // Each entry is copied into memory because DoActualImport takes a byte array.
                var TestStream = FileEntry.Open();

                using (MemoryStream ms = new MemoryStream())
                {
                    TestStream.CopyTo(ms);
                    byte[] data = ms.ToArray();
                    ImportResult results = DoActualImport(data);
                    String Line = String.Format("<br />Results for File: {0}", FileEntry.Name);
                    sbRV.AppendLine(Line);
                    sbRV.AppendLine(results.ResultsMessage);
                }
            }

            ImportResult rv = new ImportResult()
            {
                ResultsMessage = sbRV.ToString()
            };
            return rv;
        }

        /// <summary>
        /// Imports a single row-per-answer workbook from an upload.
        /// </summary>
        public static ImportResult DoImport(HttpPostedFile ImportFile)
        {
            byte[] data = WebHelper.GetFileData(ImportFile);
            return DoActualImport(data);
        }

        /// <summary>
        /// Reads a row-per-answer workbook and writes each row's answer back. Rows without an item
        /// ID set the registration's assessment or narrative, and rows with one set a scale answer
        /// or a description on the item's join record. Reference lists are loaded once before the
        /// loop, and most rows add a line to the report. Any exception inside is rethrown with a
        /// message about loading the Excel file, and the partial report is discarded.
        /// </summary>
        private static ImportResult DoActualImport(byte[] data)
        {
            List<String> AllResults = new List<string>();
            DataTable dataTable = null;
            List<EvaluationMatrixScaleItem.Full> AllScaleItems;
            ImportResult rv;
                
            try
            {
                // A null table from the reader is reported as nothing to import.
                dataTable = ExcelHelper.GetExcelFile(data, true);
                if (dataTable == null)
                {
                    rv = new ImportResult()
                    {
                        ResultsMessage = "There were no rows to import."
                    };
                    return rv;
                }

                // These lists are loaded once per file so the per-row matching below runs in
                // memory.
                AllScaleItems = EvaluationMatrixScaleItem.App.Search().PagedData;
                List<EvaluationMatrix.Full> AllEvalMatrices = EvaluationMatrix.App.Search().PagedData;
                List<AssessmentGroup.Full> AllAssessmentGroups = AssessmentGroup.App.Search().PagedData;
                // This is the fallback group for courses that have no AssessmentGroupID.
                AssessmentGroup.Full DefaultAssessmentGroup = AllAssessmentGroups.Where(x => x.Default).FirstOrDefault();
                List<Assessment.Full> AllAssessments = Galsanex.Platform.Application.Assessment.App.Search().PagedData;

                // Counts data rows from 1 and must advance on every path, including the early
                // continues below.
                int LineCounter = 1;
                foreach (DataRow row in dataTable.Rows)
                {
                    // The column indexes match the header written by ExportSingleFile: 0, 1, 9 and
                    // 10.
                    String strRegistrationJoinAssessmentPeriodID = Convert.ToString(row[0]);
                    String strItemID = Convert.ToString(row[1]);
                    String strType = Convert.ToString(row[9]);
                    String strAnswer = Convert.ToString(row[10]);

                    // An empty answer means the stored value should be cleared.
                    Boolean WasAnswer = !String.IsNullOrEmpty(strAnswer);
                    Guid RegistrationJoinAssessmentPeriodID = Guid.Empty;
                    Guid? ItemID = null;
                    try
                    {
                        RegistrationJoinAssessmentPeriodID = new Guid(strRegistrationJoinAssessmentPeriodID);
                        // An empty item ID cell is valid and marks a course-level row; any other
                        // text that isn't a GUID lands in the catch, and the row is skipped.
                        ItemID = (String.IsNullOrEmpty(strItemID) ? (Guid?)null : new Guid(strItemID));
                    }
                    catch (Exception)
                    {
                        AllResults.Add(String.Format("<span style=\"color:red;\">Unable to parse either RegistrationJoinAssessmentPeriodID or EvaluationMatrixItemID on row {0}.  The row was ignored.</span>", LineCounter));
                        LineCounter++;
                        continue;
                    }

                    if (!ItemID.HasValue)
                    {
                        // Handle the ones which aren't evaluation matrices.
                        RegistrationJoinAssessmentPeriod rjap = RegistrationJoinAssessmentPeriod.App.Get(RegistrationJoinAssessmentPeriodID);
                        Registration reg = Registration.App.Get(rjap.RegistrationID);
                        Course crs = Course.App.Get(reg.CourseID);
                        CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.Get(reg.CourseID, rjap.AssessmentPeriodID);

                        // Assessment and AssessmentNarrative are matched exactly against the
                        // constants; a course-level row with any other Type adds no report line.
                        if (strType == Assessment)
                        {
                            // A blank answer clears the assessment. The update result isn't
                            // checked here, so the removal is reported either way.
                            if (String.IsNullOrEmpty(strAnswer))
                            {
                                // Remove existing assessment if there is one
                                rjap.AssessmentID = null;
                                var res_remove = RegistrationJoinAssessmentPeriod.App.Update(rjap);

                                AllResults.Add(String.Format("Row {0}: Removed existing Assessment.", LineCounter));
                            }
                            else
                            {
                                String answer_lower = strAnswer.ToLower();

                                // The candidates are assessments with no group plus those in the
                                // course's group, or in the default group when the course has
                                // none.
                                Guid assessment_group_id = crs.AssessmentGroupID ?? DefaultAssessmentGroup.AssessmentGroupID;
                                AssessmentGroup.Full ag = AllAssessmentGroups.Where(x => x.AssessmentGroupID == assessment_group_id).FirstOrDefault();
                                var all_possible_asssessments = AllAssessments.Where(x => x.AssessmentGroupID == null || x.AssessmentGroupID == ag.AssessmentGroupID);

                                // Matching is case-insensitive, abbreviation first and then title.
                                // An answer of PR matches an assessment abbreviated pr before any
                                // whose title is PR.
                                Assessment.Full assessment = all_possible_asssessments.Where(x => (x.Abbreviation ?? "").ToLower() == answer_lower).FirstOrDefault() ??
                                    all_possible_asssessments.Where(x => (x.Title ?? "").ToLower() == answer_lower).FirstOrDefault();

                                if (assessment == null)
                                {
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Unable to match Assessment Value to Abbreviation for row {0}: The Assessment given was {1}.</span>", LineCounter, strAnswer));
                                }
                                else
                                {
                                    rjap.AssessmentID = assessment.AssessmentID;

                                    var res_remove = RegistrationJoinAssessmentPeriod.App.Update(rjap);
                                    if (!res_remove.WasSuccessful)
                                        AllResults.Add(String.Format("<span style=\"color:red;\">Unable to update the Assessment for row {0} because of an error: {1}.</span>", LineCounter, res_remove.ExceptionsWarningsAndFatals[0].Message));
                                    else
                                        AllResults.Add(String.Format("Row {0}: Assessment successfully saved.", LineCounter));
                                }
                            }
                        }
                        else if (strType == AssessmentNarrative)
                        {
                            // Narratives for a course marked Hide Narrative are not saved; the row
                            // is reported in red instead.
                            if (cjap.HideNarrative)
                            {
                                AllResults.Add(String.Format("<span style=\"color:red;\">Row {0} for Course {1}: Assessment Narrative was provided but this course is marked as Hide Narrative!  These Assessment Narratives will now show on reports.</span>", LineCounter, crs.Title));
                            }
                            else
                            {
                                List<AssessmentNarrative.Full> narratives = Galsanex.Platform.Application.AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(RegistrationJoinAssessmentPeriodID, null).PagedData;
                                // Starts from the newest narrative by Modified, then switches to
                                // the newest one with non-empty text when one exists, so an empty
                                // newer record doesn't take the text over an older filled one.
                                AssessmentNarrative.Full narrative = narratives.OrderByDescending(x => x.Modified).FirstOrDefault();
                                if (narratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").Count() > 0)
                                    narrative = narratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified).FirstOrDefault();

                                narrative.NarrativeText = strAnswer;

                                var result_update = Galsanex.Platform.Application.AssessmentNarrative.App.Update(narrative);
                                if (!result_update.WasSuccessful)
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Unable to update the Assessment Narrative for row {0} because of an error: {1}.</span>", LineCounter, result_update.ExceptionsWarningsAndFatals[0].Message));
                                else
                                    AllResults.Add(String.Format("Row {0}: Assessment Narrative successfully saved.", LineCounter));
                            }
                        }

                    }
                    else
                    {
                        EvaluationMatrixItem matrix_item = EvaluationMatrixItem.App.Get(ItemID.Value);
                        // This is the existing answer record for this item and registration link,
                        // or null if no answer has been saved yet.
                        EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Get(ItemID.Value, RegistrationJoinAssessmentPeriodID);

                        // A blank cell clears only the scale answer on an existing record, so
                        // Description keeps its text; nothing is created when no record exists.
                        if (!WasAnswer)
                        {
                            AllResults.Add(String.Format("<span style=\"color:blue;\">Row {0}: Removed existing value.</span>", LineCounter));

                            if (item_reg_join != null)
                            {
                                item_reg_join.EvaluationMatrixScaleItemID = null;
                                var result_remove_1 = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);
                            }

                            // Advanced here because continue skips the increment at the end of the
                            // loop.
                            ++LineCounter;
                            continue;
                        }

                        // The item's matrix supplies the scale whose items the answer is matched
                        // against.
                        var matrix = AllEvalMatrices.Where(x => x.EvaluationMatrixID == matrix_item.EvaluationMatrixID).FirstOrDefault();
                        Boolean InScale = false;

                        // A scale answer needs the item to use a scale, the Type to read Scale,
                        // and the matrix to have a scale.
                        if (matrix_item.UseScale && strType == Scale && matrix.EvaluationMatrixScaleID != null)
                        {
                            String answer_to_lower = strAnswer.ToLower();
                            // Matches case-insensitively within that scale on DisplayTitle first;
                            // the Title match below runs only when no DisplayTitle matched.
                            Guid? ScaleItemID = AllScaleItems
                                .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
                                .Where(x => (x.DisplayTitle ?? "").ToLower() == answer_to_lower)
                                .Select(x => new Guid?(x.EvaluationMatrixScaleItemID)).FirstOrDefault();

                            ScaleItemID = (ScaleItemID != null ? ScaleItemID :
                                AllScaleItems
                                    .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
                                    .Where(x => (x.Title ?? "").ToLower() == answer_to_lower)
                                    .Select(x => new Guid?(x.EvaluationMatrixScaleItemID))
                                    .FirstOrDefault());

                            if (!ScaleItemID.HasValue)
                            {
                                AllResults.Add(String.Format("<span style=\"color:red;\">Unable to find the Scale Title provided on row {0}: {1} was the value.  The answer was not saved.</span>", LineCounter, strAnswer));
                            }
                            else
                            {
                                // A new join record is created the first time an answer is saved
                                // for this item and registration link.
                                if (item_reg_join == null)
                                {
                                    item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.New();
                                    item_reg_join.EvaluationMatrixItemID = ItemID.Value;
                                    item_reg_join.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID;
                                }

                                item_reg_join.EvaluationMatrixScaleItemID = ScaleItemID;
                                var item_result = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);

                                if (!item_result.WasSuccessful)
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}: Unable to save due to error: {1}</span>", LineCounter, item_result.ExceptionsWarningsAndFatals[0].Message));
                                else
                                    AllResults.Add(String.Format("Row {0}: Scale answer successfully saved.", LineCounter));
                            }

                            // Set even when the title wasn't found, so such a row gets only the
                            // not-found message and not the unknown-type one.
                            InScale = true;
                        }

                        // Description and Narrative types both save to Description, each only when
                        // the item enables that kind.
                        if ((matrix_item.UseDescription && strType == Description) || (matrix_item.UseNarrative && strType == Narrative))
                        {
                            if (item_reg_join == null)
                            {
                                item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.New();
                                item_reg_join.EvaluationMatrixItemID = ItemID.Value;
                                item_reg_join.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID;
                            }

                            item_reg_join.Description = strAnswer;
                            var item_result = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);

                            if (!item_result.WasSuccessful)
                                AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}: Unable to save due to error: {1}</span>", LineCounter, item_result.ExceptionsWarningsAndFatals[0].Message));
                            else
                                AllResults.Add(String.Format("Row {0}: {1} answer successfully saved.", LineCounter, strType));

                            // Marks the row as handled so the unknown-type message below is
                            // skipped.
                            InScale = true;
                        }

                        // Reached when the Type matches none of the kinds the item enables.
                        if (!InScale)
                        {
                            AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}: Unable to figure out which type.</span>", LineCounter));
                        }
                    }

                    LineCounter++;
                }
            }
            catch (Exception ex)
            {
                // Every exception in the block, including lookup and save failures, is rethrown
                // with this text, so the caller gets no ResultsMessage for the file.
                throw new Exception(String.Format("There was an issue loading the Excel file: {0}<br/>This can be caused by columns which have an incorrect format (Dates that aren't dates, non-Date columns marked as Dates) or other issues.", ex.Message));
            }

            rv = new ImportResult()
            {
                ResultsMessage = String.Join("<br />", AllResults)
            };
            return rv;
        }

        #region Import Columnar
        /// <summary>
        /// Maps a column index to the item and Type that its header encodes; course-level columns
        /// use Guid.Empty as the item.
        /// </summary>
        private class ImportColumn
        {
            public Guid EvaluationMatrixItemID { get; set; }
            public String Type { get; set; }
        }


        /// <summary>
        /// Imports a single columnar workbook from an upload.
        /// </summary>
        public static ImportResult DoImportColumnar(HttpPostedFile ImportFile)
        {
            byte[] data = WebHelper.GetFileData(ImportFile);
            return DoActualImportColumnar(data);
        }

        /// <summary>
        /// Imports a zip of columnar workbooks, such as the one ExportTermFileColumnar produces,
        /// entry by entry. Each file's report is collected under its entry name, and an exception
        /// from any entry stops the loop.
        /// </summary>
        public static ImportResult DoImportTermColumnar(HttpPostedFile ImportFile)
        {
            StringBuilder sbRV = new StringBuilder();

            List<ZipArchiveEntry> AllFiles = ZipHelper.Unzip(ImportFile);
            foreach (var FileEntry in AllFiles)
            {
                var TestStream = FileEntry.Open();

                using (MemoryStream ms = new MemoryStream())
                {
                    TestStream.CopyTo(ms);
                    byte[] data = ms.ToArray();
                    ImportResult results = DoActualImportColumnar(data);
                    String Line = String.Format("<br />Results for File: {0}", FileEntry.Name);
                    sbRV.AppendLine(Line);
                    sbRV.AppendLine(results.ResultsMessage);
                }
            }

            ImportResult rv = new ImportResult()
            {
                ResultsMessage = sbRV.ToString()
            };
            return rv;
        }

        /// <summary>
        /// Reads a columnar workbook. The header line is parsed once into columnDictionary; then,
        /// for each student line, the comment is saved as feedback and each answer column is saved
        /// the same way DoActualImport saves a row. Reference lists and the default narrative type
        /// are loaded once. The feedback receiver is found or created on the first comment and
        /// reused for the rest of the file.
        /// </summary>
        private static ImportResult DoActualImportColumnar(byte[] data)
        {
            List<String> AllResults = new List<string>();
            DataTable dataTable = null;
            List<EvaluationMatrixScaleItem.Full> AllScaleItems;
            ImportResult rv;

            try
            {
                // The table's first row holds the exported header texts read below, so at least
                // two rows are needed before there is any data.
                dataTable = ExcelHelper.GetExcelFile(data, false);
                if (dataTable == null || dataTable.Rows.Count < 2)
                {
                    rv = new ImportResult()
                    {
                        ResultsMessage = "There were no rows to import."
                    };
                    return rv;
                }

                AllScaleItems = EvaluationMatrixScaleItem.App.Search().PagedData;
                List<EvaluationMatrix.Full> AllEvalMatrices = EvaluationMatrix.App.Search().PagedData;
                List<AssessmentGroup.Full> AllAssessmentGroups = AssessmentGroup.App.Search().PagedData;
                AssessmentGroup.Full DefaultAssessmentGroup = AllAssessmentGroups.Where(x => x.Default).FirstOrDefault();
                List<Assessment.Full> AllAssessments = Galsanex.Platform.Application.Assessment.App.Search().PagedData;
                AssessmentNarrativeType DefaultNarrativeType = AssessmentNarrativeType.App.GetDefault();

                // This header row's cell texts define what each answer column holds.
                DataRow first_data = dataTable.Rows[0];
                int column_counter = 0;
                // These are the three fixed columns written by ExportSingleFileColumnar:
                // registration link ID, full name and student comment.
                int starter_column_amount = 3;
                Dictionary<int, ImportColumn> columnDictionary = new Dictionary<int, ImportColumn>();
                foreach (DataColumn column in dataTable.Columns)
                {
                    if (column_counter < starter_column_amount)
                    {
                        column_counter++;
                        continue;
                    }

                    String column_title = Convert.ToString(first_data[column]);
                    // Course-level headers are recognised by their prefix, since their encoded
                    // item ID is empty.
                    if (column_title.StartsWith("Course Assessment"))
                    {
                        columnDictionary.Add(column_counter, new ImportColumn()
                        {
                            EvaluationMatrixItemID = Guid.Empty,
                            Type = EvalMatrixImportExport.Assessment
                        });
                    }
                    else if (column_title.StartsWith("Course Narrative"))
                    {
                        columnDictionary.Add(column_counter, new ImportColumn()
                        {
                            EvaluationMatrixItemID = Guid.Empty,
                            Type = EvalMatrixImportExport.AssessmentNarrative
                        });
                    }
                    else 
                    {
                        // The text after the first __ holds ID::Type, so
                        // Reading-Literacy__g::Scale gives g and Scale. A header with no __ or ::
                        // throws here, so every column past the fixed three must carry an exported
                        // header.
                        String id_and_type = column_title.Split(new String[] { "__" }, StringSplitOptions.None)[1];
                        String[] parts = id_and_type.Split(new String[] { "::" }, StringSplitOptions.None);
                        Guid ItemID = new Guid(parts[0]);
                        String Type = parts[1];

                        columnDictionary.Add(column_counter, new ImportColumn()
                        {
                            EvaluationMatrixItemID = ItemID,
                            Type = Type
                        });
                    }

                    column_counter++;
                }

                // Cached across rows and looked up from the first student line with a comment, so
                // the file is expected to hold a single course and assessment period.
                FeedbackReceiver receiver = null;
                bool first = true;
                // Starts at 1 and the header bumps it to 2, so data rows are reported by their
                // spreadsheet line number.
                int LineCounter = 1;
                foreach (DataRow row in dataTable.Rows)
                {
                    if (first)
                    {
                        // We skip the first row as it is the header row
                        LineCounter++;
                        first = false;
                        continue;
                    }

                    Guid RegistrationJoinAssessmentPeriodID = Guid.Empty;
                    String strRegistrationJoinAssessmentPeriodID = Convert.ToString(row[0]);
                    String strStudentComment = Convert.ToString(row[2]);

                    try
                    {
                        RegistrationJoinAssessmentPeriodID = new Guid(strRegistrationJoinAssessmentPeriodID);
                    }
                    catch (Exception)
                    {
                        AllResults.Add(String.Format("<span style=\"color:red;\">Unable to parse RegistrationJoinAssessmentPeriodID on row {0}.  The row was ignored.</span>", LineCounter));
                        LineCounter++;
                        continue;
                    }

                    // A blank comment leaves any existing feedback untouched.
                    if (!String.IsNullOrEmpty(strStudentComment))
                    {
                        RegistrationJoinAssessmentPeriod rjap = RegistrationJoinAssessmentPeriod.App.Get(RegistrationJoinAssessmentPeriodID);
                        Registration reg = Registration.App.Get(rjap.RegistrationID);
                        Student.Full student = Student.App.GetStudentForRegistration(reg.RegistrationID);

                        if (receiver == null)
                        {
                            List<FeedbackReceiver.Full> feedback_receivers = FeedbackReceiver.App.GetByCourseID(reg.CourseID, null).PagedData;
                            receiver = (feedback_receivers == null || feedback_receivers.Count == 0 ? null : feedback_receivers.Where(x => x.AssessmentPeriodID == rjap.AssessmentPeriodID).FirstOrDefault());

                            // A course without a receiver for this period gets one created and
                            // saved, tied to the course and the period.
                            if (receiver == null)
                            {
                                receiver = FeedbackReceiver.App.New();
                                receiver.ParentID = reg.CourseID;
                                receiver.ParentSystemClassID = new Course().GetSystemClassId();
                                receiver.AssessmentPeriodID = rjap.AssessmentPeriodID;
                                FeedbackReceiver.App.Update(receiver);
                            }
                        }

                        FeedbackProvider.Full feedback = (receiver == null ? null : FeedbackProvider.App.GetExistingReceiverIDStudentID(receiver.FeedbackReceiverID, student.StudentID)) ;
                        // The first comment for this student under the receiver creates a provider
                        // record.
                        if (feedback == null)
                        {
                            feedback = new FeedbackProvider.Full(FeedbackProvider.App.New());
                            feedback.FeedbackReceiverID = receiver.FeedbackReceiverID;
                            feedback.StudentID = student.StudentID;
                        }
                        feedback.Feedback = strStudentComment;
                        var res = FeedbackProvider.App.Update(feedback);
                        // Only comment failures are reported; successful saves add no line.
                        if (!res.WasSuccessful)
                            AllResults.Add(String.Format("<span style=\"color:red;\">Unable to import Student Comment on row {0} because: {1}</span>", LineCounter, res.ExceptionsWarningsAndFatals[0].Message));
                    }

                    // This zero-based index is both the cell index in the row and the key into
                    // columnDictionary.
                    int position = 0;
                    foreach (var object_column in dataTable.Columns)
                    {
                        if (position < starter_column_amount)
                        {
                            position++; // since this is counting zero based, we need to increment the position ourselves
                            continue;
                        }

                        // Every column from index 3 on has an entry, because the header loop adds
                        // one for each column.
                        ImportColumn import_column = columnDictionary[position];
                        String Type = import_column.Type;
                        Guid ItemID = import_column.EvaluationMatrixItemID;
                        String strAnswer = Convert.ToString(row[position]);

                        // Set current known values
                        Boolean WasAnswer = !String.IsNullOrEmpty(strAnswer);
                        // These lookups repeat for each cell and supply the course group and the
                        // hide-narrative flag that the cases below need.
                        RegistrationJoinAssessmentPeriod rjap = RegistrationJoinAssessmentPeriod.App.Get(RegistrationJoinAssessmentPeriodID);
                        Registration reg = Registration.App.Get(rjap.RegistrationID);
                        Course course = Course.App.Get(reg.CourseID);
                        CourseJoinAssessmentPeriod cjap = CourseJoinAssessmentPeriod.App.Get(reg.CourseID, rjap.AssessmentPeriodID);

                        if (Type == EvalMatrixImportExport.Assessment)
                        {
                            // handle Assessments
                            if (String.IsNullOrEmpty(strAnswer))
                            {
                                // Remove existing assessment if there is one
                                rjap.AssessmentID = null;
                                var res_remove = RegistrationJoinAssessmentPeriod.App.Update(rjap);

                                AllResults.Add(String.Format("Row {0}: Removed existing Assessment.", LineCounter));
                            }
                            else
                            {
                                String answer_lower = strAnswer.ToLower();

                                // Uses the same group choice as DoActualImport: the course's
                                // group, or the default group when the course has none.
                                Guid assessment_group_id = course.AssessmentGroupID ?? DefaultAssessmentGroup.AssessmentGroupID;
                                AssessmentGroup.Full ag = AllAssessmentGroups.Where(x => x.AssessmentGroupID == assessment_group_id).FirstOrDefault();
                                var all_possible_asssessments = AllAssessments.Where(x => x.AssessmentGroupID == null || x.AssessmentGroupID == ag.AssessmentGroupID);

                                Assessment.Full assessment = all_possible_asssessments.Where(x => (x.Abbreviation ?? "").ToLower() == answer_lower).FirstOrDefault() ??
                                    all_possible_asssessments.Where(x => (x.Title ?? "").ToLower() == answer_lower).FirstOrDefault();

                                if (assessment == null)
                                {
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Unable to match Assessment Value to Abbreviation for row {0}: The Assessment given was {1}.</span>", LineCounter, strAnswer));
                                }
                                else
                                {
                                    rjap.AssessmentID = assessment.AssessmentID;

                                    var res_remove = RegistrationJoinAssessmentPeriod.App.Update(rjap);
                                    if (!res_remove.WasSuccessful)
                                        AllResults.Add(String.Format("<span style=\"color:red;\">Unable to update the Assessment for row {0} because of an error: {1}.</span>", LineCounter, res_remove.ExceptionsWarningsAndFatals[0].Message));
                                    else
                                        AllResults.Add(String.Format("Row {0}: Assessment successfully saved.", LineCounter));
                                }
                            }
                        }
                        else if (Type == EvalMatrixImportExport.AssessmentNarrative)
                        {
                            if (cjap.HideNarrative)
                            {
                                AllResults.Add(String.Format("<span style=\"color:red;\">Row {0} for Course {1}: Assessment Narrative was provided but this course is marked as Hide Narrative!  These Assessment Narratives will now show on reports.</span>", LineCounter, course.Title));
                            }
                            else
                            {
                                // The narrative picked is the newest one with text, otherwise the
                                // newest one overall.
                                List<AssessmentNarrative.Full> narratives = Galsanex.Platform.Application.AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(RegistrationJoinAssessmentPeriodID, null).PagedData;
                                AssessmentNarrative.Full narrative = narratives.OrderByDescending(x => x.Modified).FirstOrDefault();
                                if (narratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").Count() > 0)
                                    narrative = narratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified).FirstOrDefault();

                                // Unlike DoActualImport, a registration with no narrative gets a
                                // new one of the default narrative type.
                                if (narrative == null)
                                {
                                    narrative = new AssessmentNarrative.Full(Galsanex.Platform.Application.AssessmentNarrative.App.New());
                                    narrative.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID;
                                    narrative.AssessmentNarrativeTypeID = DefaultNarrativeType.AssessmentNarrativeTypeID;
                                }
                                narrative.NarrativeText = strAnswer;

                                var result_update = Galsanex.Platform.Application.AssessmentNarrative.App.Update(narrative);
                                if (!result_update.WasSuccessful)
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Unable to update the Assessment Narrative for row {0} because of an error: {1}.</span>", LineCounter, result_update.ExceptionsWarningsAndFatals[0].Message));
                                else
                                    AllResults.Add(String.Format("Row {0}: Assessment Narrative successfully saved.", LineCounter));
                            }
                        }
                        else
                        {
                            // Handle the rest of the types

                            EvaluationMatrixItem matrix_item = EvaluationMatrixItem.App.Get(ItemID);
                            // Existing answer record for this item and registration link, or null
                            // before the first save.
                            EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Get(ItemID, RegistrationJoinAssessmentPeriodID);

                            // A blank cell clears only the scale answer on an existing record and
                            // reports the zero-based column index.
                            if (!WasAnswer)
                            {
                                AllResults.Add(String.Format("<span style=\"color:blue;\">Row {0}, Column {1}: Removed existing value.</span>", LineCounter, position));

                                if (item_reg_join != null)
                                {
                                    item_reg_join.EvaluationMatrixScaleItemID = null;
                                    var result_remove_1 = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);
                                }

                                // Advanced here because continue skips the increment at the end of
                                // the column loop.
                                ++position;
                                continue;
                            }

                            var matrix = AllEvalMatrices.Where(x => x.EvaluationMatrixID == matrix_item.EvaluationMatrixID).FirstOrDefault();
                            Boolean InScale = false;

                            // Scale matching follows the same rules as DoActualImport: the item
                            // must use a scale, and the title is matched case-insensitively on
                            // DisplayTitle first, then on Title.
                            if (matrix_item.UseScale && Type == Scale && matrix.EvaluationMatrixScaleID != null)
                            {
                                String answer_to_lower = strAnswer.ToLower();
                                Guid? ScaleItemID = AllScaleItems
                                    .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
                                    .Where(x => (x.DisplayTitle ?? "").ToLower() == answer_to_lower)
                                    .Select(x => new Guid?(x.EvaluationMatrixScaleItemID)).FirstOrDefault();

                                ScaleItemID = (ScaleItemID != null ? ScaleItemID :
                                    AllScaleItems
                                        .Where(x => x.EvaluationMatrixScaleID == matrix.EvaluationMatrixScaleID)
                                        .Where(x => (x.Title ?? "").ToLower() == answer_to_lower)
                                        .Select(x => new Guid?(x.EvaluationMatrixScaleItemID))
                                        .FirstOrDefault());

                                if (!ScaleItemID.HasValue)
                                {
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Unable to find the Scale Title provided on row {0}, column {1}: {2} was the value.  The answer was not saved.</span>", LineCounter, position, strAnswer));
                                }
                                else
                                {
                                    if (item_reg_join == null)
                                    {
                                        item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.New();
                                        item_reg_join.EvaluationMatrixItemID = ItemID;
                                        item_reg_join.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID;
                                    }

                                    item_reg_join.EvaluationMatrixScaleItemID = ScaleItemID;
                                    var item_result = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);

                                    if (!item_result.WasSuccessful)
                                        AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}, column {1}: Unable to save due to error: {2}</span>", LineCounter, position, item_result.ExceptionsWarningsAndFatals[0].Message));
                                    else
                                        AllResults.Add(String.Format("Row {0}, column {1}: Scale answer successfully saved.", LineCounter, position));
                                }

                                // Set even when no title matched, so the cell gets only the
                                // not-found message.
                                InScale = true;
                            }

                            // Description and Narrative cells both save to Description, each only
                            // when the item enables that kind.
                            if ((matrix_item.UseDescription && Type == Description) || (matrix_item.UseNarrative && Type == Narrative))
                            {
                                if (item_reg_join == null)
                                {
                                    item_reg_join = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.New();
                                    item_reg_join.EvaluationMatrixItemID = ItemID;
                                    item_reg_join.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID;
                                }

                                item_reg_join.Description = strAnswer;
                                var item_result = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.Update(item_reg_join);

                                if (!item_result.WasSuccessful)
                                    AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}, column {1}: Unable to save due to error: {2}</span>", LineCounter, position, item_result.ExceptionsWarningsAndFatals[0].Message));
                                else
                                    AllResults.Add(String.Format("Row {0}, column {1}: {2} answer successfully saved.", LineCounter, position, Type));

                                InScale = true;
                            }

                            // Reached when the column's Type matches none of the kinds the item
                            // enables.
                            if (!InScale)
                            {
                                AllResults.Add(String.Format("<span style=\"color:red;\">Skipped row {0}, column {1}: Unable to figure out which type.</span>", LineCounter, position));
                            }
                        }

                        position++; // since this is counting zero based, we need to increment the position ourselves
                    }

                    LineCounter++;
                }
            }
            catch (Exception ex)
            {
                // As in DoActualImport, any exception here replaces the whole file's report with
                // this message.
                throw new Exception(String.Format("There was an issue loading the Excel file: {0}<br/>This can be caused by columns which have an incorrect format (Dates that aren't dates, non-Date columns marked as Dates) or other issues.", ex.Message));
            }

            rv = new ImportResult()
            {
                ResultsMessage = String.Join("<br />", AllResults)
            };
            return rv;
        }
        #endregion
    }
}

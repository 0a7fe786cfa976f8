/*
 * Builds one ID card row per student for the term and program directory. Run takes the rows from
 * ByTermThenProgramQuery, keeps each student's first row, then loads identification numbers and
 * one picture for all of those students in a single database query. It joins the two sets by
 * StudentID.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.StudentIdentification
{
    public class StudentIdentificationReportDatasource : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, StudentIDCard>
    {
        /// <summary>
        /// Needs a school year (SuperTermID) or a term (TermID); either one alone passes.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // With neither set, a single error is recorded, keyed to TermID.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue) results.AddResult("TermID", "Please select a school year or term.");

            return results;
        }

        /// <summary>
        /// One card per student of the directory rows (ByTermThenProgramQuery), in their order,
        /// with the student's picture (the oldest one) and identification numbers, each shown when
        /// the student has one.
        /// </summary>
        public override List<StudentIDCard> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            // GroupBy keeps groups in the order each key first appears, so the cards follow the
            // directory's row order.
            var students = new ByTermThenProgramQuery().Run(Parameters).GroupBy(x => x.StudentID).Select(x => x.First()).ToList();
            var ids = students.Select(x => x.StudentID.Value).ToList();
            // The context is disposed when this block ends, so ToDictionary and ToList force every
            // query to run inside it.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // ids.Contains becomes an IN filter in the query. The subquery takes the
                // earliest-created picture whose ParentID is the student's PersonID, and yields
                // null when the student has none.
                var details = ctx.tw_Students.Where(s => ids.Contains(s.StudentID)).Select(s => new
                {
                    s.StudentID, s.StudentIdentification, s.GovernmentIdentification,
                    Picture = ctx.tw_Pictures.Where(p => p.ParentID == s.PersonID).OrderBy(p => p.Created).Select(p => p.ImageData).FirstOrDefault()
                }).ToDictionary(x => x.StudentID);
                // The dictionary lookup throws KeyNotFoundException for a directory student with
                // no tw_Students row. When a student has no picture, both Picture and
                // PictureByteArray stay null. DateOfBirth is formatted with the current culture's
                // short date pattern.
                return students.Select(x => new { x, d = details[x.StudentID.Value] }).Select(x => new StudentIDCard
                {
                    FirstName = x.x.StudentFirstName, LastName = x.x.StudentLastName, Name = x.x.StudentFirstName + " " + x.x.StudentLastName,
                    Program = x.x.ProgramTitle, ProgramOrder = x.x.ProgramOrder, DateOfBirth = x.x.StudentDob.HasValue ? x.x.StudentDob.Value.ToShortDateString() : null,
                    PictureByteArray = x.d.Picture, Picture = x.d.Picture == null ? null : new Bitmap(new MemoryStream(x.d.Picture.ToArray())),
                    StudentIdentification = x.d.StudentIdentification, ShowStudentIdentification = !string.IsNullOrEmpty(x.d.StudentIdentification),
                    GovernmentIdentification = x.d.GovernmentIdentification, ShowGovernmentIdentification = !string.IsNullOrEmpty(x.d.GovernmentIdentification)
                }).ToList();
            }
        }
    }
}

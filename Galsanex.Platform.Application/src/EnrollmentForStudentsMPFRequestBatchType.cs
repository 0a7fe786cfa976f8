/*
 * Describes the enrollment request batch type sent to students, giving its fixed ID, title,
 * enrollment system class, student datasource and a visibility rule that limits each person to
 * their own requests.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Batch type for requests about enrollments sent to the students; a person sees only their own requests.
    /// </summary>
    public class EnrollmentForStudentsMPFRequestBatchType : MPFRequestBatchTypeBase
    {
        public override Guid MPFRequestBatchTypeID
        {
            get { return new Guid("02A218A0-EE99-4F54-B9A9-4EA7E64933ED"); }
        }

        public override string Title
        {
            get { return "Request about Enrollment from Students"; }
        }

        public override int SystemClassID
        {
            // A new Enrollment is built on each read only to ask it for its system class id.
            get { return new Enrollment().GetSystemClassId(); }
        }

        public override IGalsanexDatasource Datasource
        {
            get { return new EnrollmentStudentQuery(); }
        }

        public override IQueryable<Guid> CanViewPersonIDsWhereClause(DataContext Context, Guid PersonID)
        {
            // The result is an empty query when no tw_Person row has this ID.
            return Context.GetTable<tw_Person>().Where(p => p.PersonID == PersonID).Select(p => p.PersonID);
        }
    }
}

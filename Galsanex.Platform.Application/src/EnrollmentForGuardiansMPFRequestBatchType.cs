using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Batch type for requests about enrollments sent to the students' guardians; a person sees their own requests and those of the people they are a guardian of.
    /// </summary>
    public class EnrollmentForGuardiansMPFRequestBatchType : MPFRequestBatchTypeBase
    {
        public override Guid MPFRequestBatchTypeID
        {
            get { return new Guid("3D97E4B1-3380-4575-AA55-8AE777D729B7"); }
        }

        public override string Title
        {
            get { return "Request about Enrollment and Alert their Guardians"; }
        }

        public override int SystemClassID
        {
            get { return new Enrollment().GetSystemClassId(); }
        }

        public override IGalsanexDatasource Datasource
        {
            get { return new EnrollmentGuardianQuery(); }
        }

        public override IQueryable<Guid> CanViewPersonIDsWhereClause(DataContext Context, Guid PersonID)
        {
            // The person and those they are a guardian of (PersonJoin reads guardian PersonID to ward OtherPersonID).
            return Context.GetTable<tw_Person>().Where(p => p.PersonID == PersonID).Select(p => p.PersonID)
                .Union(Context.GetTable<tw_PersonJoin>().Where(pj => pj.IsGuardian && pj.PersonID == PersonID).Select(pj => pj.OtherPersonID));
        }
    }
}

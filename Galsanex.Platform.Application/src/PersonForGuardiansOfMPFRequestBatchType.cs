using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Batch type for requests about people whose guardians are alerted; a person sees their own requests and those of the people they are a guardian of.
    /// </summary>
    public class PersonForGuardiansOfMPFRequestBatchType : MPFRequestBatchTypeBase
    {
        public override Guid MPFRequestBatchTypeID
        {
            get { return new Guid("53DEF3A4-AB17-4803-B187-6A3A277CF6D5"); }
        }

        public override string Title
        {
            get { return "Request from Person and Alert their Guardians"; }
        }

        public override int SystemClassID
        {
            get { return new Person().GetSystemClassId(); }
        }

        public override IGalsanexDatasource Datasource
        {
            get { return new PersonStandardQueryBasic(); }
        }

        public override IQueryable<Guid> CanViewPersonIDsWhereClause(DataContext Context, Guid PersonID)
        {
            // The person and those they are a guardian of (PersonJoin reads guardian PersonID to ward OtherPersonID).
            return Context.GetTable<tw_Person>().Where(p => p.PersonID == PersonID).Select(p => p.PersonID)
                .Union(Context.GetTable<tw_PersonJoin>().Where(pj => pj.IsGuardian && pj.PersonID == PersonID).Select(pj => pj.OtherPersonID));
        }
    }
}

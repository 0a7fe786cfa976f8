/*
 * Describes a request batch type in which each person answers for themself. It supplies a fixed
 * ID, a title, a datasource, and a visibility query limited to the person's own ID.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Batch type for requests sent to people, each person answering for themself; a person sees only their own requests.
    /// </summary>
    public class PersonForPersonMPFRequestBatchType : MPFRequestBatchTypeBase
    {
        public override Guid MPFRequestBatchTypeID
        {
            get { return new Guid("4183A65B-83D1-475C-89E1-AC829FA9C37D"); }
        }

        public override string Title
        {
            get { return "Request from Person"; }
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
            // Yields PersonID only when a matching tw_Person row exists, and an empty set
            // otherwise. Unlike the guardian batch type, no tw_PersonJoin IDs are unioned in.
            return Context.GetTable<tw_Person>().Where(p => p.PersonID == PersonID).Select(p => p.PersonID);
        }
    }
}

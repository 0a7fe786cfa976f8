/*
 * Lists lead contracts with their lead's name, program and academic year, and the responsible
 * person's name. GetRawData filters the contracts by Selected and joins each one to its lead.
 * Per-row subqueries fill the remaining fields, all in one query that is read before the data
 * context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per lead contract: the lead, its program and academic year, and the responsible
    /// person. Selected holds lead contract IDs.
    /// </summary>
    public class LeadContractQuery : GalsanexDatasourceBase<LeadContract, LeadContractQuery, LeadContractQuery>
    {
        public Guid LeadContractID { get; set; }
        public Guid LeadID { get; set; }
        public string LeadFirstname { get; set; }
        public string LeadLastname { get; set; }
        public string Program { get; set; }
        public string AcademicYear { get; set; }
        public string ResponsiblePersonFirstname { get; set; }
        public string ResponsiblePersonLastname { get; set; }

        public override List<LeadContractQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new LeadContract()).GetDataContext())
            {
                var contracts = dc.GetTable<tw_LeadContract>().AsQueryable();
                // A null Selected keeps all contracts; an empty list keeps none.
                if (Selected != null)
                    contracts = contracts.Where(c => Selected.Contains(c.LeadContractID));
                // The inner join drops contracts whose lead row is missing. Sorting is by lead
                // name only, so several contracts of one lead sit next to each other in no set
                // order.
                return (from c in contracts
                        join l in dc.GetTable<tw_Lead>() on c.LeadID equals l.LeadID
                        orderby l.Lastname, l.Firstname
                        select new LeadContractQuery
                        {
                            // Program and AcademicYear are null when the lead's ID matches no row.
                            // The responsible person is looked up twice, once per name part, and a
                            // contract that names no matching person gets null names.
                            LeadContractID = c.LeadContractID,
                            LeadID = l.LeadID,
                            LeadFirstname = l.Firstname,
                            LeadLastname = l.Lastname,
                            Program = dc.GetTable<tw_Program>().Where(p => p.ProgramID == l.ProgramID).Select(p => p.Title).FirstOrDefault(),
                            AcademicYear = dc.GetTable<tw_SuperTerm>().Where(s => s.SuperTermID == l.SuperTermID).Select(s => s.Title).FirstOrDefault(),
                            ResponsiblePersonFirstname = dc.GetTable<tw_Person>().Where(p => (Guid?)p.PersonID == c.ResponsiblePersonID).Select(p => p.Firstname).FirstOrDefault(),
                            ResponsiblePersonLastname = dc.GetTable<tw_Person>().Where(p => (Guid?)p.PersonID == c.ResponsiblePersonID).Select(p => p.Lastname).FirstOrDefault()
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(LeadContractView);
        }

        public override Guid DatasourceID()
        {
            // A fixed ID, distinct from the other datasources' IDs.
            return new Guid("386D413B-909B-41F1-981D-304AA2647571");
        }

        public override string DatasourceTitle()
        {
            return "Lead Contract Query";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadContractID";
        }
    }
}

/*
 * Lists, for each lead contract, the people linked to the contract's lead as guardians, with each
 * person's default email. GetRawData builds one query on the LeadContract data context and reads
 * it into memory before the context is disposed; the other overrides return fixed values.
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
    /// One row per guardian of each contract's lead (the lead's relatives marked IsGuardian), with
    /// the guardian's default email address. Selected holds lead contract IDs.
    /// </summary>
    public class LeadContractGuardiansStandardQuery : GalsanexDatasourceBase<LeadContract, LeadContractGuardiansStandardQuery, LeadContractGuardiansStandardQuery>
    {
        public Guid LeadContractID { get; set; }
        public Guid LeadID { get; set; }
        public Guid PersonID { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }

        public override List<LeadContractGuardiansStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new LeadContract()).GetDataContext())
            {
                var contracts = dc.GetTable<tw_LeadContract>().AsQueryable();
                // A null Selected means all contracts; an empty list matches none and yields no
                // rows.
                if (Selected != null)
                    contracts = contracts.Where(c => Selected.Contains(c.LeadContractID));
                // Contracts whose lead has no guardian produce no row. A guardian of a lead with
                // two contracts gets two rows, and because sorting is by guardian name alone, the
                // rows of one contract are not grouped together.
                return (from c in contracts
                        join lj in dc.GetTable<tw_LeadJoinPerson>() on c.LeadID equals lj.LeadID
                        join p in dc.GetTable<tw_Person>() on lj.PersonID equals p.PersonID
                        where lj.IsGuardian
                        orderby p.Lastname, p.Firstname
                        select new LeadContractGuardiansStandardQuery
                        {
                            // PersonEmail is a subquery per row: the first default email found, or
                            // null when the person has none.
                            LeadContractID = c.LeadContractID,
                            LeadID = c.LeadID,
                            PersonID = p.PersonID,
                            PersonFirstname = p.Firstname,
                            PersonLastname = p.Lastname,
                            PersonEmail = dc.GetTable<tw_EmailAddress>().Where(e => e.Default && e.ParentID == p.PersonID).Select(e => e.Email).FirstOrDefault()
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(LeadContractView);
        }

        public override Guid DatasourceID()
        {
            // A fixed ID, distinct from those of the other datasources here.
            return new Guid("270BEA7B-CBE4-41CF-8AE4-0C05A1071A42");
        }

        public override string DatasourceTitle()
        {
            return "Lead Contract Guardians Standard";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadContractID";
        }
    }
}

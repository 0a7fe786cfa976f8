/*
 * Lists each lead contract's responsible person with the person's default email. GetRawData
 * filters contracts by Selected, joins them to people on the responsible-person ID and reads the
 * result before its data context is disposed.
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
    /// One row per lead contract that names a responsible person, with that person's default email
    /// address. Selected holds lead contract IDs.
    /// </summary>
    public class LeadContractResponsiblePersonQuery : GalsanexDatasourceBase<LeadContract, LeadContractResponsiblePersonQuery, LeadContractResponsiblePersonQuery>
    {
        public Guid LeadContractID { get; set; }
        public Guid LeadID { get; set; }
        public Guid PersonID { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }

        public override List<LeadContractResponsiblePersonQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new LeadContract()).GetDataContext())
            {
                var contracts = dc.GetTable<tw_LeadContract>().AsQueryable();
                // A null Selected keeps all contracts; an empty list keeps none.
                if (Selected != null)
                    contracts = contracts.Where(c => Selected.Contains(c.LeadContractID));
                // Join keys must share a type, hence the (Guid?) cast on PersonID. Contracts with
                // no responsible person, or with one that has no person row, drop out of this
                // inner join. A person who is responsible for several contracts gets one row per
                // contract.
                return (from c in contracts
                        join p in dc.GetTable<tw_Person>() on c.ResponsiblePersonID equals (Guid?)p.PersonID
                        orderby p.Lastname, p.Firstname
                        select new LeadContractResponsiblePersonQuery
                        {
                            // PersonEmail is the first default email found for the person, or null
                            // if there is none.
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
            // A fixed ID, distinct from the other datasources' IDs.
            return new Guid("74B3D386-F2F2-4A3C-B7EF-D966BBCAE080");
        }

        public override string DatasourceTitle()
        {
            return "Lead Contract Responsible Person";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadContractID";
        }
    }
}

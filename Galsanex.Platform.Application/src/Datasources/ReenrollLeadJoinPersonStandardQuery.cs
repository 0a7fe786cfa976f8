/*
 * Reads re-enrollment leads from the platform data context and joins each one through its
 * lead-person links to the linked people. It projects a row sorted by lead name and then by person
 * name. The person's email and the relationship title come from per-row subqueries. The overrides
 * below bind the rows to ReenrollLeadView, a fixed ID and title, and LeadID as the metadata
 * parent.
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
    /// One row per relative of a re-enrollment lead with the relationship itself: relative type,
    /// guardian and communication flags. Selected holds lead IDs.
    /// </summary>
    public class ReenrollLeadJoinPersonStandardQuery : GalsanexDatasourceBase<Lead, ReenrollLeadJoinPersonStandardQuery, ReenrollLeadJoinPersonStandardQuery>
    {
        public Guid LeadJoinPersonID { get; set; }
        public Guid LeadID { get; set; }
        public Guid PersonID { get; set; }
        public string LeadFirstname { get; set; }
        public string LeadLastname { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }
        public string Relationship { get; set; }
        public bool IsGuardian { get; set; }
        public bool ReceiveCommunication { get; set; }

        public override List<ReenrollLeadJoinPersonStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The context is disposed when the block ends, so ToList runs the query while the
            // context is still open rather than returning a deferred query.
            using (PlatformDataContext dc = (PlatformDataContext)(new Lead()).GetDataContext())
            {
                // The lead filter comes before the joins, so narrowing by Selected cuts the leads
                // before any link rows are produced.
                var leads = dc.GetTable<tw_Lead>().Where(l => l.IsReenrollment);
                // A null Selected keeps every re-enrollment lead. An empty list matches no lead,
                // so the result is empty.
                if (Selected != null)
                    leads = leads.Where(l => Selected.Contains(l.LeadID));
                // Both joins are inner joins. A lead with no links produces no rows, and a lead
                // with three links produces three rows.
                return (from l in leads
                        join lj in dc.GetTable<tw_LeadJoinPerson>() on l.LeadID equals lj.LeadID
                        join p in dc.GetTable<tw_Person>() on lj.PersonID equals p.PersonID
                        orderby l.Lastname, l.Firstname, p.Lastname, p.Firstname
                        select new ReenrollLeadJoinPersonStandardQuery
                        {
                            LeadJoinPersonID = lj.LeadJoinPersonID,
                            LeadID = l.LeadID,
                            PersonID = p.PersonID,
                            LeadFirstname = l.Firstname,
                            LeadLastname = l.Lastname,
                            PersonFirstname = p.Firstname,
                            PersonLastname = p.Lastname,
                            PersonEmail = dc.GetTable<tw_EmailAddress>().Where(e => e.Default && e.ParentID == p.PersonID).Select(e => e.Email).FirstOrDefault(),
                            Relationship = dc.GetTable<tw_RelativeType>().Where(r => r.RelativeTypeID == lj.RelativeTypeID).Select(r => r.Title).FirstOrDefault(),
                            IsGuardian = lj.IsGuardian,
                            ReceiveCommunication = lj.ReceiveCommunication
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(ReenrollLeadView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("D13BED77-006D-4C39-8D08-D49162F216A8");
        }

        public override string DatasourceTitle()
        {
            return "Re-enrollment Lead Relationships";
        }

        /// <summary>
        /// The string must match the LeadID property name above.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "LeadID";
        }
    }
}

/*
 * Lists every relative linked to a lead, one row per link, with the lead's name and the person's
 * name and default email. GetRawData takes its leads from the overridable LeadsFor and filters
 * them by Selected. It then joins through the lead-person links and reads the result before the
 * data context is disposed.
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
    /// One row per lead relative (LeadJoinPerson): the lead, the linked person and the person's
    /// default email address. Selected holds lead IDs.
    /// </summary>
    public class LeadStandardQuery : GalsanexDatasourceBase<Lead, LeadStandardQuery, LeadStandardQuery>
    {
        public Guid LeadJoinPersonID { get; set; }
        public Guid LeadID { get; set; }
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }

        public override List<LeadStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new Lead()).GetDataContext())
            {
                // A derived class can narrow the leads by overriding LeadsFor; the Selected filter
                // then applies on top, so a lead must pass both.
                var leads = LeadsFor(dc);
                // A null Selected keeps all leads; an empty list keeps none.
                if (Selected != null)
                    leads = leads.Where(l => Selected.Contains(l.LeadID));
                // Leads without relatives drop out of the inner joins. The sort groups rows by
                // lead and then by relative name.
                return (from l in leads
                        join lj in dc.GetTable<tw_LeadJoinPerson>() on l.LeadID equals lj.LeadID
                        join p in dc.GetTable<tw_Person>() on lj.PersonID equals p.PersonID
                        orderby l.Lastname, l.Firstname, p.Lastname, p.Firstname
                        select new LeadStandardQuery
                        {
                            // Firstname and Lastname are the lead's. The Person fields are the
                            // relative's, with the first default email found, or null.
                            LeadJoinPersonID = lj.LeadJoinPersonID,
                            LeadID = l.LeadID,
                            PersonID = p.PersonID,
                            Firstname = l.Firstname,
                            Lastname = l.Lastname,
                            PersonFirstname = p.Firstname,
                            PersonLastname = p.Lastname,
                            PersonEmail = dc.GetTable<tw_EmailAddress>().Where(e => e.Default && e.ParentID == p.PersonID).Select(e => e.Email).FirstOrDefault()
                        }).ToList();
            }
        }

        /// <summary>
        /// The leads whose relatives are listed: all of them here.
        /// </summary>
        protected virtual IQueryable<tw_Lead> LeadsFor(PlatformDataContext dc)
        {
            // Returning an IQueryable keeps any override's filtering inside the one composed
            // query.
            return dc.GetTable<tw_Lead>();
        }

        public override Type ViewName()
        {
            return typeof(LeadView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("48E48787-507A-408E-909C-41FA0E20BFF7");
        }

        public override string DatasourceTitle()
        {
            return "Lead Relatives Standard";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadID";
        }
    }
}

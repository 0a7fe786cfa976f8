/*
 * Lists leads sorted by last name and then first name, with each lead's program and academic year
 * titles looked up by ID. GetRawData runs a single query on the Lead data context and reads it
 * into memory before the context is disposed.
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
    /// One row per lead with its program and academic year. Selected holds lead IDs.
    /// </summary>
    public class LeadQuery : GalsanexDatasourceBase<Lead, LeadQuery, LeadQuery>
    {
        public Guid LeadID { get; set; }
        public string Firstname { get; set; }
        public string MiddleName { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        public string DateOfLead { get; set; }
        public string Program { get; set; }
        public string AcademicYear { get; set; }
        public bool IsReenrollment { get; set; }

        public override List<LeadQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The cast requires Lead's data context to be a PlatformDataContext; otherwise it
            // throws InvalidCastException.
            using (PlatformDataContext dc = (PlatformDataContext)(new Lead()).GetDataContext())
            {
                var leads = dc.GetTable<tw_Lead>().AsQueryable();
                // A null Selected keeps all leads; an empty list keeps none.
                if (Selected != null)
                    leads = leads.Where(l => Selected.Contains(l.LeadID));
                return (from l in leads
                        orderby l.Lastname, l.Firstname
                        select new LeadQuery
                        {
                            // DateOfBirth and DateOfLead are copied as strings without parsing.
                            // Program and AcademicYear come from per-row subqueries and are null
                            // when no program or super term has the lead's ID.
                            LeadID = l.LeadID,
                            Firstname = l.Firstname,
                            MiddleName = l.MiddleName,
                            Lastname = l.Lastname,
                            Gender = l.Gender,
                            DateOfBirth = l.DateOfBirth,
                            DateOfLead = l.DateOfLead,
                            Program = dc.GetTable<tw_Program>().Where(p => p.ProgramID == l.ProgramID).Select(p => p.Title).FirstOrDefault(),
                            AcademicYear = dc.GetTable<tw_SuperTerm>().Where(s => s.SuperTermID == l.SuperTermID).Select(s => s.Title).FirstOrDefault(),
                            IsReenrollment = l.IsReenrollment
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(LeadView);
        }

        public override Guid DatasourceID()
        {
            // A fixed ID, distinct from the other datasources' IDs.
            return new Guid("40AF4BDE-D5CD-4C8D-91A2-288C982B3859");
        }

        public override string DatasourceTitle()
        {
            return "Lead Query";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadID";
        }
    }
}

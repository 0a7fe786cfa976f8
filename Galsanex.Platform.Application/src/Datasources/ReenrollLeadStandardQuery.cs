/*
 * Builds the lead relatives rows by running LeadStandardQuery through a private subclass that
 * changes only which leads it starts from. GetRawData returns LeadStandardQuery objects, not
 * instances of this class. How Parameters, modifier and Selected are used is left to
 * LeadStandardQuery.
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
    /// The lead relatives rows of LeadStandardQuery, for re-enrollment leads only.
    /// </summary>
    public class ReenrollLeadStandardQuery : GalsanexDatasourceBase<Lead, LeadStandardQuery, ReenrollLeadStandardQuery>
    {
        public Guid LeadJoinPersonID { get; set; }
        public Guid LeadID { get; set; }
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }

        /// <summary>
        /// LeadsFor is its only override, so every other step of the row building stays as
        /// LeadStandardQuery defines it.
        /// </summary>
        private class ReenrollmentRelatives : LeadStandardQuery
        {
            protected override IQueryable<tw_Lead> LeadsFor(PlatformDataContext dc)
            {
                // Only leads with IsReenrollment set are passed on to the base query.
                return dc.GetTable<tw_Lead>().Where(l => l.IsReenrollment);
            }
        }

        public override List<LeadStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // A new instance is created on each call, so no state carries over between calls.
            return new ReenrollmentRelatives().GetRawData(Parameters, modifier, Selected);
        }

        public override Type ViewName()
        {
            return typeof(ReenrollLeadView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("CF4FB427-19AD-401F-9CD2-82E468374207");
        }

        public override string DatasourceTitle()
        {
            return "Re-enrollment Lead Relatives Standard";
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadID";
        }
    }
}

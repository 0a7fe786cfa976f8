/*
 * Reads reference requests from the platform data context and narrows them to Selected when given.
 * It sorts them by last name and then first name. Each request becomes a row whose PersonEmail is
 * the request's own EmailAddress column, not a looked-up person address. The overrides below bind
 * the rows to ReferenceRequestView, a fixed ID and title, and ReferenceRequestID as the metadata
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
    /// One row per reference request: the referee's name and the email address the request is
    /// sent to. Selected holds reference request IDs.
    /// </summary>
    public class ReferenceRequestStandardQuery : GalsanexDatasourceBase<ReferenceRequest, ReferenceRequestStandardQuery, ReferenceRequestStandardQuery>
    {
        public Guid ReferenceRequestID { get; set; }
        public Guid LeadID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PersonEmail { get; set; }

        public override List<ReferenceRequestStandardQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The context is disposed at the end of the block, so ToList inside it runs the query
            // while the context is open.
            using (PlatformDataContext dc = (PlatformDataContext)(new ReferenceRequest()).GetDataContext())
            {
                // AsQueryable types the variable as IQueryable, so the Where below can be assigned
                // back to it.
                var requests = dc.GetTable<tw_ReferenceRequest>().AsQueryable();
                // A null Selected returns every request, and an empty list returns none.
                if (Selected != null)
                    requests = requests.Where(r => Selected.Contains(r.ReferenceRequestID));
                // Requests with the same last and first name have no further fixed order.
                return requests.OrderBy(r => r.Lastname).ThenBy(r => r.Firstname)
                    .Select(r => new ReferenceRequestStandardQuery
                    {
                        ReferenceRequestID = r.ReferenceRequestID,
                        LeadID = r.LeadID,
                        Firstname = r.Firstname,
                        Lastname = r.Lastname,
                        PersonEmail = r.EmailAddress
                    }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(ReferenceRequestView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("51C89430-A7D5-45B9-8D80-688DA5973071");
        }

        public override string DatasourceTitle()
        {
            return "Reference Request Standard";
        }

        public override string MetaDataParentPropertyName()
        {
            // Points at this row's own key rather than LeadID, though LeadID is also carried. The
            // string must match the ReferenceRequestID property name.
            return "ReferenceRequestID";
        }
    }
}

/*
 * Lists multi-part form requests with their form title, batch title and instance dates, then
 * attaches each instance's answer data. GetRawData first reads the request rows in one query,
 * optionally limited by the parent system class from the ParentSystemClassID hook. Only after the
 * data context is disposed does it fetch the answers, one call per row. The same hook drives
 * GetExplicitMPFSystemClassIDs, so a derived class sets the parent class in one place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per form request with the answers of its form instance (InstanceDataQuery), for
    /// exporting form data. Selected holds multi-part form instance IDs.
    /// </summary>
    public class MPFFormRequestDataQuery : GalsanexDatasourceBase<MultiPartFormRequest, MPFFormRequestDataQuery, MPFFormRequestDataQuery>
    {
        public Guid MultiPartFormRequestID { get; set; }
        public Guid MultiPartFormInstanceID { get; set; }
        public Guid ParentID { get; set; }
        public string MultiPartFormTitle { get; set; }
        public string BatchTitle { get; set; }
        public string StartedOn { get; set; }
        public string CompletedOn { get; set; }
        /// <summary>
        /// Filled in after the main query, not by it.
        /// </summary>
        [DoNotExport]
        public List<MultiPartFormInstanceData.Full> InstanceDataQuery { get; set; }

        /// <summary>
        /// The system class of the requests' parents (person, enrollment ...); null for all.
        /// </summary>
        protected virtual int? ParentSystemClassID()
        {
            return null;
        }

        public override List<MPFFormRequestDataQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Read once; null skips the parent class filter.
            int? parentSystemClassID = ParentSystemClassID();
            List<MPFFormRequestDataQuery> rows;
            using (PlatformDataContext dc = (PlatformDataContext)(new MultiPartFormRequest()).GetDataContext())
            {
                var requests = dc.GetTable<tw_MultiPartFormRequest>().AsQueryable();
                if (parentSystemClassID.HasValue)
                    requests = requests.Where(r => r.ParentSystemClassID == parentSystemClassID.Value);
                // Selected is matched against instance IDs, not request IDs; null keeps all
                // requests, and an empty list keeps none. Several requests on one instance each
                // give a row.
                if (Selected != null)
                    requests = requests.Where(r => Selected.Contains(r.MultiPartFormInstanceID));
                // Inner joins drop requests whose instance or form row is missing. Rows sort by
                // form title, then by request creation time.
                rows = (from r in requests
                        join i in dc.GetTable<tw_MultiPartFormInstance>() on r.MultiPartFormInstanceID equals i.MultiPartFormInstanceID
                        join f in dc.GetTable<tw_MultiPartForm>() on i.MultiPartFormID equals f.MultiPartFormID
                        orderby f.Title, r.Created
                        select new MPFFormRequestDataQuery
                        {
                            // BatchTitle is null when no batch row matches the request's batch ID.
                            // StartedOn and CompletedOn are copied as given.
                            MultiPartFormRequestID = r.MultiPartFormRequestID,
                            MultiPartFormInstanceID = r.MultiPartFormInstanceID,
                            ParentID = r.ParentID,
                            MultiPartFormTitle = f.Title,
                            BatchTitle = dc.GetTable<tw_MultiPartFormRequestBatch>().Where(b => (Guid?)b.MultiPartFormRequestBatchID == r.MultiPartFormRequestBatchID).Select(b => b.Title).FirstOrDefault(),
                            StartedOn = i.StartedOn,
                            CompletedOn = i.CompletedOn
                        }).ToList();
            }
            // Runs outside the using block, with one lookup per row, so an export makes as many
            // calls as it has rows.
            foreach (var row in rows)
                row.InstanceDataQuery = MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID(row.MultiPartFormInstanceID).PagedData;
            return rows;
        }

        public override List<int> GetExplicitMPFSystemClassIDs()
        {
            int? parentSystemClassID = ParentSystemClassID();
            // With no parent class, the list names the person and enrollment classes, while
            // GetRawData then applies no class filter at all.
            return parentSystemClassID.HasValue
                ? new List<int>() { parentSystemClassID.Value }
                : new List<int>() { new Person().GetSystemClassId(), new Enrollment().GetSystemClassId() };
        }

        public override string ExplicitInstanceDataListPropertyName
        {
            get
            {
                // Must stay equal to the name of the InstanceDataQuery property above.
                return "InstanceDataQuery";
            }
            // Assignments are ignored, so the property always returns the fixed name.
            set
            {
            }
        }

        public override bool DontGetMetaDataForMe()
        {
            return true;
        }

        public override Type ViewName()
        {
            return typeof(MultiPartFormRequestView);
        }

        public override Guid DatasourceID()
        {
            // A fixed ID, distinct from the other datasources' IDs.
            return new Guid("CD0EB36B-36F8-4291-979B-802AAD8ECB50");
        }

        public override string DatasourceTitle()
        {
            return "Form Request Data";
        }

        public override string MetaDataParentPropertyName()
        {
            return "MultiPartFormInstanceID";
        }
    }
}

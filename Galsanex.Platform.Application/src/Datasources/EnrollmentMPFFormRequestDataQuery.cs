/*
 * Lists the form requests whose parent is an Enrollment by passing GetRawData on to a private
 * subclass of MPFFormRequestDataQuery whose only change is ParentSystemClassID. The base Run then
 * copies each returned row into this type, matching exported properties by name. It copies
 * InstanceDataQuery separately, because ExplicitInstanceDataListPropertyName names it. RunToCSV
 * reads that list from each record, and an answer whose page item ID string equals a column's
 * SourceName fills that cell.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The rows of MPFFormRequestDataQuery for requests made of a Enrollment.
    /// </summary>
    public class EnrollmentMPFFormRequestDataQuery : GalsanexDatasourceBase<MultiPartFormRequest, MPFFormRequestDataQuery, EnrollmentMPFFormRequestDataQuery>
    {
        public Guid MultiPartFormRequestID { get; set; }
        public Guid MultiPartFormInstanceID { get; set; }
        public Guid ParentID { get; set; }
        public string MultiPartFormTitle { get; set; }
        public string BatchTitle { get; set; }
        public string StartedOn { get; set; }
        public string CompletedOn { get; set; }
        /// <summary>
        /// Kept out of the export columns, so the by-name mapping skips it and it arrives only
        /// through the explicit copy. Its type must match the
        /// List&lt;MultiPartFormInstanceData.Full&gt; that RunToCSV casts to, or those cells stay
        /// blank.
        /// </summary>
        [DoNotExport]
        public List<MultiPartFormInstanceData.Full> InstanceDataQuery { get; set; }

        private class EnrollmentRequests : MPFFormRequestDataQuery
        {
            protected override int? ParentSystemClassID()
            {
                return new Enrollment().GetSystemClassId();
            }
        }

        public override List<MPFFormRequestDataQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            return new EnrollmentRequests().GetRawData(Parameters, modifier, Selected);
        }

        public override List<int> GetExplicitMPFSystemClassIDs()
        {
            return new List<int>() { new Enrollment().GetSystemClassId() };
        }

        public override string ExplicitInstanceDataListPropertyName
        {
            get
            {
                // Must stay equal to the name of the InstanceDataQuery property above.
                return "InstanceDataQuery";
            }
            // Assignments are ignored; the name is fixed.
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
            return typeof(MPFEnrollmentBatchRequestView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("3001A634-DFF3-4570-AC6E-235411B8C6E6");
        }

        public override string DatasourceTitle()
        {
            return "Enrollment Form Request Data";
        }

        public override string MetaDataParentPropertyName()
        {
            return "MultiPartFormInstanceID";
        }
    }
}

/*
 * Limits the general form request query to requests whose parent is a Person. It does this through
 * a private subclass that overrides ParentSystemClassID, and GetRawData hands all of its arguments
 * to that subclass. The class also reports Person as its only explicit form system class, points
 * the instance data list at InstanceDataQuery, and opts out of metadata loading.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The rows of MPFFormRequestDataQuery for requests made of a Person.
    /// </summary>
    public class PeopleMPFFormRequestDataQuery : GalsanexDatasourceBase<MultiPartFormRequest, MPFFormRequestDataQuery, PeopleMPFFormRequestDataQuery>
    {
        public Guid MultiPartFormRequestID { get; set; }
        public Guid MultiPartFormInstanceID { get; set; }
        public Guid ParentID { get; set; }
        public string MultiPartFormTitle { get; set; }
        public string BatchTitle { get; set; }
        public string StartedOn { get; set; }
        public string CompletedOn { get; set; }
        [DoNotExport]
        public List<MultiPartFormInstanceData.Full> InstanceDataQuery { get; set; }

        /// <summary>
        /// This subclass only supplies the Person system class ID. The inherited GetRawData does
        /// the rest of the work.
        /// </summary>
        private class PersonRequests : MPFFormRequestDataQuery
        {
            protected override int? ParentSystemClassID()
            {
                return new Person().GetSystemClassId();
            }
        }

        public override List<MPFFormRequestDataQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // A fresh subclass instance is created on each call, and Parameters, modifier and
            // Selected are passed through unchanged.
            return new PersonRequests().GetRawData(Parameters, modifier, Selected);
        }

        public override List<int> GetExplicitMPFSystemClassIDs()
        {
            return new List<int>() { new Person().GetSystemClassId() };
        }

        public override string ExplicitInstanceDataListPropertyName
        {
            get
            {
                // Must stay equal to the name of the InstanceDataQuery property above.
                return "InstanceDataQuery";
            }
            // Any assigned value is discarded, so the getter always returns the same name.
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
            return typeof(MPFPeopleBatchRequestView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("D6A5A253-553A-49E8-AEAC-6A512FA89B66");
        }

        public override string DatasourceTitle()
        {
            return "People Form Request Data";
        }

        public override string MetaDataParentPropertyName()
        {
            // This must name the MultiPartFormInstanceID property declared above.
            return "MultiPartFormInstanceID";
        }
    }
}

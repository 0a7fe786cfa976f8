/*
 * Full is the read shape of a link: the stored columns plus the related titles, the occurrence's
 * times and the resource's setup and teardown minutes, with IncludeResources carrying the
 * checklist that GetEditShape builds.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence 
    {
        [XmlType("ResourceJoinOccurrenceFull", Namespace = "https://www.vendor.example/schemas/ResourceJoinOccurrenceFull")]
        public class Full : ResourceJoinOccurrence, IExtend<ResourceJoinOccurrence, Full>
        {
            public Full() { }
            /// <summary>
            /// These constructors copy matching values from another object or an argument array
            /// through ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }
            [DataField]
            [NiceName("Resource")]
            public String ResourceTitle { get; set; }
            [DataField]
            [NiceName("Occurrence")]
            public String OccurrenceTitle { get; set; }
            /// <summary>
            /// These are minutes, filled from the resource's defaults through AdditionalSelections
            /// and used by CheckForConflicts to widen the occurrence's time.
            /// </summary>
            public Double SetupTime { get; set; }
            public Double TeardownTime { get; set; }
            public DateTime BeginDateTime { get; set; }
            public DateTime EndDateTime { get; set; }

            public List<Resource.Full> IncludeResources { get; set; }
        }
    }
}

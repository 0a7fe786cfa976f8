/*
 * Extended view of a provider that adds display fields for the owning health info title, person
 * id, person name and formatted address; the constructors copy values from one or more source
 * objects through ApplicationCommon.Apply.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    partial class HealthCareProvider
    {
        [XmlType("HealthCareProviderFull", Namespace="https://www.vendor.example/schemas/HealthCareProviderFull")]
        public class Full : HealthCareProvider, IExtend<HealthCareProvider, Full>
        {
            #region Properties

            [DataField]
            [NiceName("Health Info")]
            public string HealthInfoTitle { get; set; }
            [DataField]
            public Guid? PersonID { get; set; }
            /// <summary>
            /// PersonTitle and FullAddress carry no DataField attribute, unlike the two fields
            /// above.
            /// </summary>
            public string PersonTitle { get; set; }

            public string FullAddress { get; set; }

            #endregion

            #region Constructors
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion
        }
    }
}

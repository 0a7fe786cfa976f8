/*
 * Defines the Full view of a lead inquiry: the stored inquiry fields plus values taken from the
 * related lead, which App.AdditionalSelections in LeadInquiry.cs fills and which searches, the
 * pick list and FullSearch read or filter on.
 */
using System;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
namespace Galsanex.Platform.Application
{
    public partial class LeadInquiry
    {
        [XmlType("LeadInquiryFull", Namespace = "https://www.sis-vendor.example/schemas/LeadInquiryFull")]
        public class Full : Application.LeadInquiry, IExtend<LeadInquiry,Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			[DataField]
			[NiceName("Lead")]
			public string LeadTitle { get; set; }

            /// <summary>
            /// GridName, MetaDataGroupID, SuperTermID, ProgramID and IsReenrollment match the keys
            /// of App.AdditionalSelections; GridName holds the lead's "Lastname, Firstname".
            /// </summary>
            public string GridName { get; set; }

            public Guid? MetaDataGroupID { get; set; }

            public Guid? SuperTermID { get; set; }

            public Guid? ProgramID { get; set; }

            public bool IsReenrollment { get; set; }
        }
    }
}

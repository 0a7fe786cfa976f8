/*
 * Defines the row shape for a query over MultiPartFormRequest records, inheriting the shared
 * datasource base with this class as its own row type. Its overrides give a fixed view type,
 * identifier and title, and return null for the parent property name. The properties hold batch
 * and form titles, due, start and completion times as raw and formatted text, the parent record,
 * and the responsible person's contact details and ids.
 */
using System;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using TData = Galsanex.Platform.Application.Data;

// Query that matches the specified table schema(s) and creates new data transport class
namespace Galsanex.Platform.Application.Datasources
{
    public class MPFRequestResponsiblePersonQuery 
        : GalsanexDatasourceBase<MultiPartFormRequest, MPFRequestResponsiblePersonQuery, MPFRequestResponsiblePersonQuery>
    {
		/// <summary>
		/// The view type is named with its full namespace rather than through a using directive.
		/// </summary>
		public override Type ViewName() { return typeof(Galsanex.Platform.Application.Views.MultiPartFormRequestView); }
		public override Guid DatasourceID() { return new Guid("3E2D50C0-1FD4-4FDE-B98F-B15CCA5E324D"); }
		public override string DatasourceTitle() { return "Request for Information Responsible Person Query"; }
       /// <summary>
       /// Returns null instead of a property name, so this datasource names no parent property.
       /// </summary>
       public override string MetaDataParentPropertyName() { return null; }

        public String BatchTitle { get; set; }
        public String MultiPartFormTile { get; set; }
        /// <summary>
        /// Each time appears twice as text, raw and formatted, and neither is a date type.
        /// </summary>
        public String DueOn { get; set; }
        public String DueOnFormatted { get; set; }
        public String StartedOn { get; set; }
        public String StartedOnFormatted { get; set; }
        public String CompletedOn { get; set; }
        public String CompletedOnFormatted { get; set; }
        public String ParentTitle { get; set; }
        public String ParentSystemClassTitle { get; set; }
        public String ResponsiblePersonFirstname { get; set; }
        public String ResponsiblePersonLastname { get; set; }
        public String ResponsiblePersonEmail { get; set; }
        public String ResponsiblePersonPhoneNumber { get; set; }
        public String ResponsiblePersonAddress { get; set; }
        /// <summary>
        /// DoNotExport marks AddressQuery, the only property holding an object rather than text or
        /// a Guid.
        /// </summary>
        [Galsanex.Common.Admin.Views.DoNotExport]
        public Address AddressQuery { get; set; }
        /// <summary>
        /// These three ids are non-nullable Guids, so unlike the families query they can never be
        /// null.
        /// </summary>
        public Guid MultiPartFormRequestID { get; set; }
        public Guid ResponsbilePersonID { get; set; }
        public Guid ParentID { get; set; }


    }
}

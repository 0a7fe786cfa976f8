using System;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;

// Query that matches the specified table schema(s) and creates new data transport class
namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Report row for a multi-part form request sent for an enrollment, with its responsible
    /// person: the columns of MPFRequestResponsiblePersonQuery under its own datasource id and
    /// title (the enrollment request emails use it).
    /// </summary>
    public class EnrollmentMPFRequestResponsiblePersonQuery
        : GalsanexDatasourceBase<MultiPartFormRequest, EnrollmentMPFRequestResponsiblePersonQuery, EnrollmentMPFRequestResponsiblePersonQuery>
    {
        public override Type ViewName() { return typeof(Galsanex.Platform.Application.Views.MultiPartFormRequestView); }
        public override Guid DatasourceID() { return new Guid("A4453FFC-BB11-4B4D-B912-A787F59B9A30"); }
        public override string DatasourceTitle() { return "Enrollment Request for Information Responsible Person Query"; }
        public override string MetaDataParentPropertyName() { return null; }

        public String BatchTitle { get; set; }
        public String MultiPartFormTile { get; set; }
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
        [Galsanex.Common.Admin.Views.DoNotExport]
        public Address AddressQuery { get; set; }
        public Guid MultiPartFormRequestID { get; set; }
        public Guid ResponsbilePersonID { get; set; }
        public Guid ParentID { get; set; }
    }
}

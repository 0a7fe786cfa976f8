/*
 * Describes alumni as a datasource over the Alumnus entity, with this class as both the row type
 * and the query type. Besides identity and contact columns, it holds flattened address parts and
 * three entity-typed properties that are kept out of export.
 */
using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using System.Linq.Expressions;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Datasources
{
    public class AlumnusStandardQueryBasic : GalsanexDatasourceBase<Alumnus, AlumnusStandardQueryBasic, AlumnusStandardQueryBasic>
    {
        public override Type ViewName() { return typeof(Views.AlumnusView); }
        public override Guid DatasourceID() { return new Guid("E1054D20-D032-4707-83A2-B5055AE765EB"); }
        public override string DatasourceTitle() { return "Alumnus Basic"; }

        /// <summary>
        /// Must match the AlumnusID property name below, and the two are kept in step by hand.
        /// </summary>
        public override string MetaDataParentPropertyName() { return "AlumnusID"; }

        /// <summary>
        /// AlumnusID and PersonID are non-nullable, so an unset row carries Guid.Empty rather than
        /// null.
        /// </summary>
        public Guid AlumnusID { get; set; }
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string ApplicationRoleType { get; set; }
        public string ClassOf { get; set; }
        public string GraduationDate { get; set; }
        public bool Active { get; set; }

        /// <summary>
        /// NiceName gives a display label that differs from the property name, here for the
        /// combined address, email and phone columns.
        /// </summary>
        [NiceName("Address Full")]
        public string Address { get; set; }
        [NiceName("Email Address")]
        public string EmailAddress { get; set; }
        [NiceName("Phone Number")]
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Greeting { get; set; }

        /// <summary>
        /// DoNotExport marks these whole Address, EmailAddress and PhoneNumber objects, which sit
        /// beside the plain string columns above.
        /// </summary>
        [DoNotExport]
        public Address AddressQuery { get; set; }

        [DoNotExport]
        public EmailAddress EmailAddressQuery { get; set; }

        [DoNotExport]
        public PhoneNumber PhoneNumberQuery { get; set; }
    }
}

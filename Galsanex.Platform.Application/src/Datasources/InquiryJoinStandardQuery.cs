/*
 * Defines two inquiry datasources on the Inquiry entity. Both name InquiryID as the metadata
 * parent and use InquiryView. The join datasource post-processes base query results, copying
 * address fields and a greeting from an attached Address, and turning its metadata list into a
 * ParameterDictionary. The standard datasource relies on the base class for its data and only
 * declares its columns, ID and title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {

    public class InquiryJoinStandardQuery : GalsanexDatasourceBase<Inquiry, InquiryJoinStandardQuery, InquiryJoinStandardQuery> {
        /// <summary>
        /// Names InquiryID as the property that links metadata to its parent record, in both
        /// inquiry datasources.
        /// </summary>
        public override System.String MetaDataParentPropertyName() {
            return "InquiryID";
        }

        public Guid InquiryJoinID { get; set; }
        public Guid InquiryID { get; set; }
        [DoNotExport]
        public Guid PersonID { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }
        public string PersonPhoneNumber { get; set; }
        public string PersonAddress { get; set; }
        public string Greeting { get; set; }

        public string CountryCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }

        /// <summary>
        /// Filled in GetRawData only when MetaDataQuery has at least one entry; otherwise it keeps
        /// whatever value the base query left.
        /// </summary>
        public ParameterDictionary MetaData { get; set; }

        /// <summary>
        /// The source for the flat address columns and Greeting, and excluded from export. Rows
        /// where it is null keep their address fields as the base query set them.
        /// </summary>
        [DoNotExport]
        public Address AddressQuery { get; set; }

        [DoNotExport]
        public System.Collections.Generic.List<MetaDataValue> MetaDataQuery { get; set; }

        public override System.Type ViewName() {
            return typeof(Views.InquiryView);
        }

        public override System.Guid DatasourceID() {
            return new System.Guid("164AB368-5C81-466C-BDD4-45D014495B60");
        }

        public override System.String DatasourceTitle() {
            return "Inquiry Relatives Standard";
        }

        //overwrite method so we can set custom properties
        public override System.Collections.Generic.List<InquiryJoinStandardQuery> GetRawData(Galsanex.Common.Lib.ParameterDictionary Parameters, Galsanex.Common.Lib.QueryModifier modifier, System.Collections.Generic.List<System.Guid> Selected) {
            // The base class produces the rows. The projection below only fills derived columns on
            // those same objects.
            var x = base.GetRawData(Parameters, modifier, Selected);

            // Select mutates each row and returns that same instance. ToList forces the lazy
            // projection to run now, so every row is updated before the list is handed back.
            return x.Select(obj => {
                    var addr = obj.AddressQuery;
                    if (addr != null) {
                        obj.Address1 = addr.Address1;
                        obj.Address2 = addr.Address2;
                        obj.City = addr.City;
                        obj.Region = addr.Region;
                        obj.PostalCode = addr.PostalCode;
                        // Greeting takes the Address's ActualGreeting, not a stored greeting
                        // column on the inquiry.
                        obj.Greeting = addr.ActualGreeting;
                    }

                    var mods = obj.MetaDataQuery;
                    // An empty list is treated like null, so the conversion runs only when at
                    // least one metadata value exists.
                    if (mods != null && mods.Count > 0)
                        obj.MetaData = new ParameterDictionary(MetaDataValue.App.ConvertToDictionary(mods));

                    return obj;
                })
                .ToList();

        }

    }

    /// <summary>
    /// Has no GetRawData or ExplicitMetaDataListPropertyName override, so its rows come straight
    /// from the base query as declared.
    /// </summary>
    public class InquiryStandardQuery : GalsanexDatasourceBase<Inquiry, InquiryStandardQuery, InquiryStandardQuery> {
        public override System.String MetaDataParentPropertyName() {
            return "InquiryID";
        }

        public Guid InquiryID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Gender { get; set; }
        public string DateOfInquiry { get; set; }
        public string InquiryForTitle { get; set; }
        public string InquiryType { get; set; }
        public string InquiryMethod { get; set; }
        public string InquiryStatus { get; set; }
        public string TemplateTitle { get; set; }
        public string ParentWorkflowTitle { get; set; }
        public string HeardAboutTitle { get; set; }
        public string ClassOfTitle { get; set; }
        public string DateOfBirth { get; set; }
        public int RelatedInquiryCount { get; set; }
        public bool OverdueTasks { get; set; }

        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }
        public string Greeting { get; set; }

        /// <summary>
        /// This field contained a string version of the Address 
        /// </summary>
        public string PersonAddress { get; set; }
        
        public string PersonPhone { get; set; }

        /// <summary>
        /// Named MetaDatas rather than MetaDataQuery and excluded from export. Nothing in this
        /// class converts it into a dictionary.
        /// </summary>
        [DoNotExport]
        public System.Collections.Generic.List<MetaDataValue> MetaDatas { get; set; }

        public override System.Type ViewName() {
            return typeof(Views.InquiryView);
        }

        public override System.Guid DatasourceID() {
            return new System.Guid("6D0808C6-33C1-4A70-9FAF-37FB2C6739BD");
        }

        public override System.String DatasourceTitle() {
            return "Inquiry Standard";
        }

    }
}

/*
 * Turns loaded lead application rows into flat report columns for the lead, its address, notes,
 * metadata and guardians. PostProcessing reads the raw members marked [DoNotExport] (AddressQuery,
 * MetaDataQuery, NoteRecords, AllGuardians) and writes display text into the plain string columns
 * of the same row, rewriting date text in short-date form. The other overrides return the view
 * type, a fixed identifier and title, the system classes metadata is matched on, and the property
 * names "MetaDataQuery" and "LeadID" as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class LeadApplicationGuardianPersonQuery : GalsanexDatasourceBase<LeadApplication, LeadApplicationGuardianPersonQuery, LeadApplicationGuardianPersonQuery>
    {
        public Guid LeadApplicationID { get; set; }
        public Guid LeadID { get; set; }
        [DoNotExport]
        public Guid PersonID { get; set; }
        public string LeadFirstname { get; set; }
        public string LeadLastname { get; set; }
        public string LeadDefaultAddressGreeting { get; set; }
        public string LeadDefaultAddressLine1 { get; set; }
        public string LeadDefaultAddressLine2 { get; set; }
        public string LeadDefaultAddressCity { get; set; }
        public string LeadDefaultAddressRegion { get; set; }
        public string LeadDefaultAddressPostalCode { get; set; }
        public string LeadDefaultAddressCountryCode { get; set; }
        public string LeadProgram { get; set; }
        public string LeadSuperTerm { get; set; }
        public string LeadBirthday { get; set; }
        /// <summary>
        /// DateOfLead, DateOfInquiry and DateOfApplication hold date text as loaded, and short-date
        /// text once PostProcessing has run.
        /// </summary>
        public string DateOfLead { get; set; }
        public string DateOfInquiry { get; set; }
        public string DateOfApplication { get; set; }
        /// <summary>
        /// Filled from AllGuardians in PostProcessing; a row with no guardians keeps the value it
        /// was loaded with.
        /// </summary>
        public string LeadGuardianFirstNames { get; set; }
        public string RelativeFirstname { get; set; }
        public string RelativeLastname { get; set; }
        public string RelativeEmail { get; set; }
        public string RelativePhoneNumber { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PersonEmail { get; set; }
        public string PersonPhoneNumber { get; set; }
        public string PersonAddress { get; set; }
        public string Notes { get; set; }
        [DoNotExport]
        public List<tw_Note> NoteRecords { get; set; }
        public ParameterDictionary MetaData { get; set; }
        [DoNotExport]
        public Address AddressQuery { get; set; }
        [DoNotExport]
        public List<MetaDataValue> MetaDataQuery { get; set; }
        [DoNotExport]
        public List<RelatedPersonItem> AllGuardians { get; set; }

        /// <summary>
        /// Element type of AllGuardians; PostProcessing reads only FirstName, taking guardians in
        /// list order.
        /// </summary>
        public class RelatedPersonItem
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public Guid RelativeTypeID { get; set; }
            public string Relatiopnship { get; set; }
            public string Gender { get; set; }
        }

        /// <summary>
        /// The lambda changes each row and returns that same object, so the new list holds the
        /// input rows in their original order, already updated.
        /// </summary>
        public override List<LeadApplicationGuardianPersonQuery> PostProcessing(List<LeadApplicationGuardianPersonQuery> Datasource)
        {
            return Datasource.Select(obj =>
            {
                // A row without an address keeps its address columns and PersonAddress as loaded.
                Address Address = obj.AddressQuery;
                if (Address.IsNotNull())
                {
                    // Each address value is written twice: to the plain Address1 to PostalCode
                    // columns and to the matching LeadDefaultAddress columns. Neither CountryCode
                    // column is set; the country code is used only in building PersonAddress.
                    obj.Address1 = Address.Address1;
                    obj.Address2 = Address.Address2;
                    obj.City = Address.City;
                    obj.Region = Address.Region;
                    obj.PostalCode = Address.PostalCode;
                    obj.LeadDefaultAddressGreeting = Address.ActualGreeting;
                    obj.LeadDefaultAddressLine1 = Address.Address1;
                    obj.LeadDefaultAddressLine2 = Address.Address2;
                    obj.LeadDefaultAddressCity = Address.City;
                    obj.LeadDefaultAddressRegion = Address.Region;
                    obj.LeadDefaultAddressPostalCode = Address.PostalCode;
                    obj.PersonAddress = AddressHelper.MakeAddressForReportNoCrLf(Address.Address1, Address.Address2, Address.City, Address.Region, Address.PostalCode, Address.CountryCode);
                }

                List<MetaDataValue> metaDataQuery = obj.MetaDataQuery;
                // A null or empty list leaves MetaData as loaded instead of setting an empty
                // dictionary.
                if (metaDataQuery != null && metaDataQuery.Count > 0)
                {
                    obj.MetaData = MetaDataValue.App.ConvertToDictionary(metaDataQuery);
                }
                obj.Notes = DatasourceHelper.GetNotesField(obj.NoteRecords);

                //Format Date
                obj.DateOfApplication = string.Format("{0:d}", obj.DateOfApplication.ToDateTimeNullable());
                // The d format is the current culture's short date pattern. When
                // ToDateTimeNullable yields null, string.Format prints an empty string, so the
                // column ends up empty.
                obj.DateOfInquiry = string.Format("{0:d}", obj.DateOfInquiry.ToDateTimeNullable());
                obj.DateOfLead = string.Format("{0:d}", obj.DateOfLead.ToDateTimeNullable());

                // GURDIAN NAMES
                if (obj.AllGuardians.Count() == 1)
                {
                    obj.LeadGuardianFirstNames = string.Format("{0}", obj.AllGuardians[0].FirstName);
                }
                else if (obj.AllGuardians.Count() == 2)
                {
                    // Two guardians, such as Ann and Ben, give "Ann and Ben" with no comma; one
                    // guardian gives just "Ann".
                    obj.LeadGuardianFirstNames = string.Format("{0} and {1}", obj.AllGuardians[0].FirstName, obj.AllGuardians[1].FirstName);
                }
                else if (obj.AllGuardians.Count() > 2)
                {
                    // Three or more: every name but the last gets ", " after it and the last gets
                    // "and " before it, so Ann, Ben and Cal give "Ann, Ben, and Cal". Names are
                    // appended to the column's current value, with null counting as empty; zero
                    // guardians run no branch.
                    for (int i = 0; i < obj.AllGuardians.Count(); i++)
                    {
                        if (i == obj.AllGuardians.Count() - 1)
                            obj.LeadGuardianFirstNames += string.Format("and {0}", obj.AllGuardians[i].FirstName);
                        else
                            obj.LeadGuardianFirstNames += string.Format("{0}, ", obj.AllGuardians[i].FirstName);
                    }
                }

                return obj;
            }).ToList();
        }

        public override Type ViewName()
        {
            return typeof(LeadApplicationView);
        }

        public override Guid DatasourceID()
        {
            // Fixed identifier returned on every call; it differs from those of the other
            // datasources in these files.
            return new Guid("C7CB953F-6C14-463A-BD48-BD5AD8D4D995");
        }

        public override string DatasourceTitle()
        {
            return "Lead Application Guardian Person Query";
        }

        public override Dictionary<int, string> GetExplicitMetaDataParentSystemClassIDAndPropertyNames()
        {
            // A new entity of each type is created only to read its system class ID: Lead maps to
            // "LeadID" and LeadInquiry to "LeadInquiryID". Because the indexer assigns, a repeated
            // ID would keep only the last name.
            var result = new Dictionary<int, string>();
            result[new Lead().GetSystemClassId()] = "LeadID";
            result[new LeadInquiry().GetSystemClassId()] = "LeadInquiryID";
            return result;
        }

        public override string ExplicitMetaDataListPropertyName
        {
            get
            {
                // Names the MetaDataQuery property; the setter drops any value, so the getter
                // always returns this name.
                return "MetaDataQuery";
            }
            set
            {
                // do nothing
            }
        }

        public override string MetaDataParentPropertyName()
        {
            return "LeadID";
        }
    }
}

/*
 * Builds responsible-person report rows for lead applications, flattening the lead's address,
 * notes, metadata, dates and guardian first names into text columns. Its columns and
 * PostProcessing match those of the guardian person query in these files. PostProcessing takes the
 * raw AddressQuery, MetaDataQuery, NoteRecords and AllGuardians members and writes display strings
 * into the row's other columns. Besides the view, identifier and title, it overrides only
 * MetaDataParentPropertyName, not the explicit metadata class mapping or the metadata list
 * property name.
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
    public class LeadApplicationResponsiblePersonQuery : GalsanexDatasourceBase<LeadApplication, LeadApplicationResponsiblePersonQuery, LeadApplicationResponsiblePersonQuery>
    {
        public Guid LeadApplicationID { get; set; }
        public Guid LeadID { get; set; }
        /// <summary>
        /// Not exported and not touched by PostProcessing.
        /// </summary>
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
        public string DateOfLead { get; set; }
        public string DateOfInquiry { get; set; }
        public string DateOfApplication { get; set; }
        /// <summary>
        /// Joined from the first names in AllGuardians; stays as loaded when that list is empty.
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
        /// <summary>
        /// Single-line form of AddressQuery, built from its parts with the country code passed in
        /// as well.
        /// </summary>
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
        /// Guardian entry; only FirstName is used, in the order AllGuardians holds.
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
        /// Returns a new list of the same row objects, each updated in place, in input order.
        /// </summary>
        public override List<LeadApplicationResponsiblePersonQuery> PostProcessing(List<LeadApplicationResponsiblePersonQuery> Datasource)
        {
            return Datasource.Select(obj =>
            {
                Address Address = obj.AddressQuery;
                // Rows with no address skip every address assignment and keep the loaded values.
                if (Address.IsNotNull())
                {
                    obj.Address1 = Address.Address1;
                    obj.Address2 = Address.Address2;
                    obj.City = Address.City;
                    obj.Region = Address.Region;
                    obj.PostalCode = Address.PostalCode;
                    // The greeting comes from ActualGreeting, and the LeadDefaultAddress columns
                    // repeat the values just put in Address1 through PostalCode.
                    obj.LeadDefaultAddressGreeting = Address.ActualGreeting;
                    obj.LeadDefaultAddressLine1 = Address.Address1;
                    obj.LeadDefaultAddressLine2 = Address.Address2;
                    obj.LeadDefaultAddressCity = Address.City;
                    obj.LeadDefaultAddressRegion = Address.Region;
                    obj.LeadDefaultAddressPostalCode = Address.PostalCode;
                    obj.PersonAddress = AddressHelper.MakeAddressForReportNoCrLf(Address.Address1, Address.Address2, Address.City, Address.Region, Address.PostalCode, Address.CountryCode);
                }

                List<MetaDataValue> metaDataQuery = obj.MetaDataQuery;
                // MetaData is replaced only when there is at least one metadata value.
                if (metaDataQuery != null && metaDataQuery.Count > 0)
                {
                    obj.MetaData = MetaDataValue.App.ConvertToDictionary(metaDataQuery);
                }
                obj.Notes = DatasourceHelper.GetNotesField(obj.NoteRecords);

                //Format Date
                obj.DateOfApplication = string.Format("{0:d}", obj.DateOfApplication.ToDateTimeNullable());
                // Each date string is converted and printed with the current culture's short date
                // pattern; when ToDateTimeNullable returns null the column becomes an empty
                // string.
                obj.DateOfInquiry = string.Format("{0:d}", obj.DateOfInquiry.ToDateTimeNullable());
                obj.DateOfLead = string.Format("{0:d}", obj.DateOfLead.ToDateTimeNullable());

                // GURDIAN NAMES
                if (obj.AllGuardians.Count() == 1)
                {
                    obj.LeadGuardianFirstNames = string.Format("{0}", obj.AllGuardians[0].FirstName);
                }
                else if (obj.AllGuardians.Count() == 2)
                {
                    // With two guardians, Ann and Ben become "Ann and Ben"; with one, the column
                    // is just that guardian's first name.
                    obj.LeadGuardianFirstNames = string.Format("{0} and {1}", obj.AllGuardians[0].FirstName, obj.AllGuardians[1].FirstName);
                }
                else if (obj.AllGuardians.Count() > 2)
                {
                    // For three or more, names are appended one by one: "Ann, " then "Ben, " then
                    // "and Cal", giving "Ann, Ben, and Cal" when the column starts out null or
                    // empty.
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
            // Constant identifier for this datasource, distinct from the other three here.
            return new Guid("1FD805B6-61CB-4B3E-92C5-1143C90B3DA7");
        }

        public override string DatasourceTitle()
        {
            return "Lead Application Responsible Person Query";
        }

        public override string MetaDataParentPropertyName()
        {
            // Returns the LeadID property name as the metadata parent, as the guardian query does.
            return "LeadID";
        }
    }
}

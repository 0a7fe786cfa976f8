/*
 * Lists lead applications with the lead's details and up to two relatives flattened into numbered
 * columns. PostProcessing walks the rows in place, copying the first and second entries of
 * AllRelatives into the Relative1 and Relative2 columns. The overrides at the end tie metadata and
 * multi-part form data to the LeadApplication system class and return the property names
 * "MetaDataQuery" and "InstanceDataQuery" as strings. MetaDataParentPropertyName returns null.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class LeadApplicationQuery : GalsanexDatasourceBase<LeadApplication, LeadApplicationQuery, LeadApplicationQuery>
    {
        public string LeadFirstName { get; set; }
        public string LeadLastName { get; set; }
        public string DateOfBirth { get; set; }
        public string DateOfLead { get; set; }
        public string LeadType { get; set; }
        public string Program { get; set; }
        public string AcademicYear { get; set; }
        public string MPFTitle { get; set; }
        public string SignatureMethod { get; set; }
        public string Signed { get; set; }
        public string SubmittedBy { get; set; }
        public string ApplicationSubmitted { get; set; }
        public string LeadGender { get; set; }
        public string LeadHtmlNotes { get; set; }

        public string Relative1Firstname { get; set; }
        public string Relative1Lastname { get; set; }
        public string Relative1Address { get; set; }
        public string Relative1Email { get; set; }
        public string Relative1PhoneNumber { get; set; }
        public string Relative1Relationship { get; set; }
        /// <summary>
        /// Relative1IsGuardian and the other bool columns stay false when the row has no relative
        /// for that slot.
        /// </summary>
        public bool Relative1IsGuardian { get; set; }
        public bool Relative1CanReceiveCommunication { get; set; }

        public string Relative2Firstname { get; set; }
        public string Relative2Lastname { get; set; }
        public string Relative2Address { get; set; }
        public string Relative2Email { get; set; }
        public string Relative2PhoneNumber { get; set; }
        public string Relative2Relationship { get; set; }
        public bool Relative2IsGuardian { get; set; }
        public bool Relative2CanReceiveCommunication { get; set; }

        [DoNotExport]
        public ParameterDictionary MetaData { get; set; }
        [DoNotExport]
        public List<MetaDataValue> MetaDataQuery { get; set; }
        /// <summary>
        /// Not read by PostProcessing; ExplicitInstanceDataListPropertyName below returns this
        /// property's name.
        /// </summary>
        [DoNotExport]
        public List<MultiPartFormInstanceData.Full> InstanceDataQuery { get; set; }
        [DoNotExport]
        public List<RelatedPersonItem> AllRelatives { get; set; }

        /// <summary>
        /// Element type of AllRelatives. Created is not read in this file, so relatives fill the
        /// numbered columns in whatever order the list already has.
        /// </summary>
        public class RelatedPersonItem
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public Guid RelativeTypeID { get; set; }
            public string Relationship { get; set; }
            public string Gender { get; set; }

            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string City { get; set; }
            public string Region { get; set; }
            public string PostalCode { get; set; }
            public string DefaultEmailAddress { get; set; }
            public string DefaultPhoneNumber { get; set; }
            public bool CanReceiveCommunication { get; set; }
            public bool IsLegalGuardian { get; set; }
            public DateTime Created { get; set; }
        }

        /// <summary>
        /// Changes each row in place: the first two of AllRelatives fill the Relative1 and
        /// Relative2 columns. A row without relatives keeps them empty.
        /// </summary>
        public override List<LeadApplicationQuery> PostProcessing(List<LeadApplicationQuery> Datasource)
        {
            // Rows are changed in place, and the list returned is the same instance that was
            // passed in.
            foreach (var obj in Datasource)
            {
                // The rows of the view's grid carry no relatives, so the list may be null.
                var relatives = obj.AllRelatives ?? new List<RelatedPersonItem>();
                // Relatives beyond the second are dropped: with three relatives, the third appears
                // in no column.
                if (relatives.Count > 0)
                {
                    var r = relatives[0];
                    obj.Relative1Firstname = r.FirstName;
                    obj.Relative1Lastname = r.LastName;
                    // No country code is passed for relatives; RelatedPersonItem has no such
                    // member.
                    obj.Relative1Address = AddressHelper.MakeAddressForReportNoCrLf(r.Address1, r.Address2, r.City, r.Region, r.PostalCode, null);
                    obj.Relative1Email = r.DefaultEmailAddress;
                    obj.Relative1PhoneNumber = r.DefaultPhoneNumber;
                    obj.Relative1Relationship = r.Relationship;
                    obj.Relative1IsGuardian = r.IsLegalGuardian;
                    obj.Relative1CanReceiveCommunication = r.CanReceiveCommunication;
                }
                // Checked separately from the first block, so a single relative fills Relative1
                // and leaves every Relative2 column at its default, null or false.
                if (relatives.Count > 1)
                {
                    var r = relatives[1];
                    obj.Relative2Firstname = r.FirstName;
                    obj.Relative2Lastname = r.LastName;
                    obj.Relative2Address = AddressHelper.MakeAddressForReportNoCrLf(r.Address1, r.Address2, r.City, r.Region, r.PostalCode, null);
                    obj.Relative2Email = r.DefaultEmailAddress;
                    obj.Relative2PhoneNumber = r.DefaultPhoneNumber;
                    obj.Relative2Relationship = r.Relationship;
                    obj.Relative2IsGuardian = r.IsLegalGuardian;
                    obj.Relative2CanReceiveCommunication = r.CanReceiveCommunication;
                }
            }
            return Datasource;
        }

        public override Type ViewName()
        {
            return typeof(LeadApplicationView);
        }

        public override Guid DatasourceID()
        {
            // Fixed identifier, distinct from the other three datasources shown.
            return new Guid("4C805B4D-7F46-465C-A171-A287132A1232");
        }

        public override string DatasourceTitle()
        {
            return "Lead Application Query";
        }

        public override Dictionary<int, string> GetExplicitMetaDataParentSystemClassIDAndPropertyNames()
        {
            // Unlike the guardian query, which maps Lead and LeadInquiry, this maps only the
            // LeadApplication system class, to "LeadApplicationID".
            return new Dictionary<int, string>() { { new LeadApplication().GetSystemClassId(), "LeadApplicationID" } };
        }

        public override string ExplicitMetaDataListPropertyName
        {
            get
            {
                return "MetaDataQuery";
            }
            set
            {
                // do nothing
            }
        }

        public override string MetaDataParentPropertyName()
        {
            // Null here, where the guardian and responsible person queries return "LeadID".
            return null;
        }

        public override List<int> GetExplicitMPFSystemClassIDs()
        {
            // Only the LeadApplication system class is listed for multi-part form instance data.
            return new List<int>() { new LeadApplication().GetSystemClassId() };
        }

        public override string ExplicitInstanceDataListPropertyName
        {
            get
            {
                // Returns the name of InstanceDataQuery; the empty setter ignores any assignment.
                return "InstanceDataQuery";
            }
            set
            {

            }
        }
    }
}
